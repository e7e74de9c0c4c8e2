/*
 * Kernels that each take a ScexState, read from the input cursor state.lfcs and write to the
 * output cursor state.zfcs. Every kernel copies the cursor positions and backing arrays into
 * locals, steps through the input by inc1+1, and stores the positions back at the end so the next
 * call on the same cursors resumes where this one stopped. One group reduces a run of input to a
 * single stored value: a tolerance comparison, AND, OR, NAND, NOR, subtraction. The other group
 * writes every running sum or running product. state.pcount0 sets the run length, but the chained
 * reductions read pcount0+1 elements while the subtraction, plain-AND and scan kernels read
 * pcount0.
 */
namespace BrideTo.Scex
{
  using AlbeTix.Cse.ScriptEngine;
  using BrideTo;
  using BrideTo.Base;
  using BrideTo.Core;
  using BrideTo.Core.Scex;
  using BrideTo.Data;
  using BrideTo.Files;

  public partial class ScexFns
  {

    /// <summary>
    /// Compares exactly two doubles, the one at px and the one a stride later, and writes true when
    /// Num.qctcomp of the second against the first, given QuadCT, is zero or positive. The input
    /// cursor ends two strides on and the output cursor one element on.
    /// </summary>
    internal static void ScexFn2293
    (ScexState state)
    {
      var apl = state.Apl;
      var ct = apl.QuadCT;
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      // The stored inc1 is one below the distance between consecutive elements; adding 1 gives the
      // step used for every input read, here and in each kernel below.
      var SFB1inc1 = SFB1.inc1+1;
      double[]
        SFB1d = SFB1.d;
      BoolArray
        SFB2b = SFB2.b;
      // The second initializer advances px inside the indexer, so the second read lands one stride
      // past the first; the statement that follows moves px a further stride past the second
      // element.
      double
        SFB1_db_4 = SFB1d[SFB1px],
        SFB1_db_5 = SFB1d[SFB1px += SFB1inc1];
      SFB1px += SFB1inc1;
      bool
        SFB2_cr_3 = (Num.qctcomp( SFB1_db_5 , SFB1_db_4 , ct) >= 0);
      // Single-result kernels advance the output position by exactly one element with ++, never by
      // the output cursor's inc1.
      SFB2b[SFB2px] = SFB2_cr_3;
      SFB2px++;
      // Positions are written back only here, after all reads and writes have succeeded, so if an
      // index or arithmetic exception occurs earlier, both cursors keep their positions from
      // before the call.
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    internal static void ScexFn2294
    (ScexState state)
    {
      var apl = state.Apl;
      var ct = apl.QuadCT;
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      double[]
        SFB1d = SFB1.d;
      BoolArray
        SFB2b = SFB2.b;
      // ScanFl loop
      var SFz_est_2 = state.pcount0;
      // The first element seeds the running left operand before the loop, so the loop reads only
      // the remaining elements.
      var
        SFB1_db_4 = SFB1d[SFB1px] /* Fill the buffer */;
      SFB1px += SFB1inc1;
      var
        SFz_lft_5 = SFB1_db_4;
      bool SFz_rt_2;
      // The body runs before the count test, so a pcount0 of 0 or 1 still performs one comparison
      // over two elements. With pcount0 = 3 the counter falls 2, 1, 0, breaking after the third
      // comparison, with four doubles read.
      while (true)
      {
        var
          SFB1_db_5 = SFB1d[SFB1px];
        SFB1px += SFB1inc1;
        SFz_rt_2 = (Num.qctcomp( SFB1_db_5 , SFz_lft_5 , ct) >= 0);
        if (--SFz_est_2 <= 0) break;
        var
          SFz_nw_3 = Prim.ToDouble(SFz_rt_2);
        SFz_lft_5 = SFz_nw_3;
      }
      SFB2b[SFB2px] = SFz_rt_2;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Converts two ints with Prim.ToBool and stores their AND as one bool; the input moves two
    /// strides.
    /// </summary>
    internal static void ScexFn2295
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      int[]
        SFB1i = SFB1.i;
      BoolArray
        SFB2b = SFB2.b;
      bool
        SFB1_ii_4 = Prim.ToBool(SFB1i[SFB1px]),
        SFB1_ii_5 = Prim.ToBool(SFB1i[SFB1px += SFB1inc1]),
        SFB2_cr_3 = SFB1_ii_5 & SFB1_ii_4 ;
      SFB1px += SFB1inc1;
      SFB2b[SFB2px] = SFB2_cr_3;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// ANDs pcount0+1 ints, each converted with Prim.ToBool, feeding the running bool straight back
    /// as the next step's right operand. With pcount0 = 2 and converted inputs true, true, false,
    /// the steps give true, then false.
    /// </summary>
    internal static void ScexFn2296
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      int[]
        SFB1i = SFB1.i;
      BoolArray
        SFB2b = SFB2.b;
      // ScanStr loop
      var SFz_est_2 = state.pcount0;
      bool
        SFB1_ii_4 = Prim.ToBool(SFB1i[SFB1px]),
        SFz_lft_5 = SFB1_ii_4,
        SFz_rt_2;
      SFB1px += SFB1inc1;
      // As in the comparison chain, the test follows the first pass, so pcount0 below 1 still
      // reads two elements and performs one AND.
      while (true)
      {
        var
          SFB1_ii_5 = Prim.ToBool(SFB1i[SFB1px]);
        SFB1px += SFB1inc1;
        SFz_rt_2 = SFB1_ii_5 & SFz_lft_5 ;
        if (--SFz_est_2 <= 0) break;
        SFz_lft_5 = SFz_rt_2;
      }
      SFB2b[SFB2px] = SFz_rt_2;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Same as the two-int AND but reads doubles, converting each with Prim.ToBool before
    /// combining.
    /// </summary>
    internal static void ScexFn2297
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      double[]
        SFB1d = SFB1.d;
      BoolArray
        SFB2b = SFB2.b;
      bool
        SFB1_db_4 = Prim.ToBool(SFB1d[SFB1px]),
        SFB1_db_5 = Prim.ToBool(SFB1d[SFB1px += SFB1inc1]),
        SFB2_cr_3 = SFB1_db_5 & SFB1_db_4 ;
      SFB1px += SFB1inc1;
      SFB2b[SFB2px] = SFB2_cr_3;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// AND chain over pcount0+1 doubles converted with Prim.ToBool; the loop shape and element
    /// count match the int version above.
    /// </summary>
    internal static void ScexFn2298
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      double[]
        SFB1d = SFB1.d;
      BoolArray
        SFB2b = SFB2.b;
      // ScanStr loop
      var SFz_est_2 = state.pcount0;
      bool
        SFB1_db_4 = Prim.ToBool(SFB1d[SFB1px]),
        SFz_lft_5 = SFB1_db_4,
        SFz_rt_2;
      SFB1px += SFB1inc1;
      while (true)
      {
        var
          SFB1_db_5 = Prim.ToBool(SFB1d[SFB1px]);
        SFB1px += SFB1inc1;
        SFz_rt_2 = SFB1_db_5 & SFz_lft_5 ;
        if (--SFz_est_2 <= 0) break;
        SFz_lft_5 = SFz_rt_2;
      }
      SFB2b[SFB2px] = SFz_rt_2;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Converts two ints with Prim.ToBool and stores their OR.
    /// </summary>
    internal static void ScexFn2299
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      int[]
        SFB1i = SFB1.i;
      BoolArray
        SFB2b = SFB2.b;
      bool
        SFB1_ii_4 = Prim.ToBool(SFB1i[SFB1px]),
        SFB1_ii_5 = Prim.ToBool(SFB1i[SFB1px += SFB1inc1]),
        SFB2_cr_3 = SFB1_ii_5 | SFB1_ii_4 ;
      SFB1px += SFB1inc1;
      SFB2b[SFB2px] = SFB2_cr_3;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// OR chain over pcount0+1 converted ints; once the running value is true every later step
    /// keeps it true, but every element is still read so the input cursor always ends pcount0+1
    /// strides on.
    /// </summary>
    internal static void ScexFn2300
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      int[]
        SFB1i = SFB1.i;
      BoolArray
        SFB2b = SFB2.b;
      // ScanStr loop
      var SFz_est_2 = state.pcount0;
      bool
        SFB1_ii_4 = Prim.ToBool(SFB1i[SFB1px]),
        SFz_lft_5 = SFB1_ii_4,
        SFz_rt_2;
      SFB1px += SFB1inc1;
      while (true)
      {
        var
          SFB1_ii_5 = Prim.ToBool(SFB1i[SFB1px]);
        SFB1px += SFB1inc1;
        SFz_rt_2 = SFB1_ii_5 | SFz_lft_5 ;
        if (--SFz_est_2 <= 0) break;
        SFz_lft_5 = SFz_rt_2;
      }
      SFB2b[SFB2px] = SFz_rt_2;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// OR of two doubles after each passes through Prim.ToBool.
    /// </summary>
    internal static void ScexFn2301
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      double[]
        SFB1d = SFB1.d;
      BoolArray
        SFB2b = SFB2.b;
      bool
        SFB1_db_4 = Prim.ToBool(SFB1d[SFB1px]),
        SFB1_db_5 = Prim.ToBool(SFB1d[SFB1px += SFB1inc1]),
        SFB2_cr_3 = SFB1_db_5 | SFB1_db_4 ;
      SFB1px += SFB1inc1;
      SFB2b[SFB2px] = SFB2_cr_3;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// OR chain over pcount0+1 converted doubles, same loop form as the int version.
    /// </summary>
    internal static void ScexFn2302
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      double[]
        SFB1d = SFB1.d;
      BoolArray
        SFB2b = SFB2.b;
      // ScanStr loop
      var SFz_est_2 = state.pcount0;
      bool
        SFB1_db_4 = Prim.ToBool(SFB1d[SFB1px]),
        SFz_lft_5 = SFB1_db_4,
        SFz_rt_2;
      SFB1px += SFB1inc1;
      while (true)
      {
        var
          SFB1_db_5 = Prim.ToBool(SFB1d[SFB1px]);
        SFB1px += SFB1inc1;
        SFz_rt_2 = SFB1_db_5 | SFz_lft_5 ;
        if (--SFz_est_2 <= 0) break;
        SFz_lft_5 = SFz_rt_2;
      }
      SFB2b[SFB2px] = SFz_rt_2;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Reads two bools straight from the input BoolArray, with no conversion, and stores the
    /// negation of their AND.
    /// </summary>
    internal static void ScexFn2303
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      BoolArray
        SFB1b = SFB1.b,
        SFB2b = SFB2.b;
      bool
        SFB1_bb_4 = SFB1b[SFB1px],
        SFB1_bb_5 = SFB1b[SFB1px += SFB1inc1],
        SFB2_cr_3 = !( SFB1_bb_5 & SFB1_bb_4);
      SFB1px += SFB1inc1;
      SFB2b[SFB2px] = SFB2_cr_3;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Chains NAND over pcount0+1 bools, each step negating the AND of the new element and the
    /// running result. NAND does not regroup freely: true, true, true with pcount0 = 2 gives false
    /// after the first step and true after the second, not the false a single three-way NAND would
    /// give.
    /// </summary>
    internal static void ScexFn2304
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      BoolArray
        SFB1b = SFB1.b,
        SFB2b = SFB2.b;
      // ScanStr loop
      var SFz_est_2 = state.pcount0;
      bool
        SFB1_bb_4 = SFB1b[SFB1px],
        SFz_lft_5 = SFB1_bb_4,
        SFz_rt_2;
      SFB1px += SFB1inc1;
      while (true)
      {
        var
          SFB1_bb_5 = SFB1b[SFB1px];
        SFB1px += SFB1inc1;
        // The running result, not the original previous element, is the second operand, so every
        // element's effect depends on all the steps before it.
        SFz_rt_2 = !( SFB1_bb_5 & SFz_lft_5) ;
        if (--SFz_est_2 <= 0) break;
        SFz_lft_5 = SFz_rt_2;
      }
      SFB2b[SFB2px] = SFz_rt_2;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// NAND of two ints after Prim.ToBool.
    /// </summary>
    internal static void ScexFn2305
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      int[]
        SFB1i = SFB1.i;
      BoolArray
        SFB2b = SFB2.b;
      bool
        SFB1_ii_4 = Prim.ToBool(SFB1i[SFB1px]),
        SFB1_ii_5 = Prim.ToBool(SFB1i[SFB1px += SFB1inc1]),
        SFB2_cr_3 = !( SFB1_ii_5 & SFB1_ii_4);
      SFB1px += SFB1inc1;
      SFB2b[SFB2px] = SFB2_cr_3;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// NAND chain over pcount0+1 converted ints, with the same step-by-step dependence as the bool
    /// version.
    /// </summary>
    internal static void ScexFn2306
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      int[]
        SFB1i = SFB1.i;
      BoolArray
        SFB2b = SFB2.b;
      // ScanStr loop
      var SFz_est_2 = state.pcount0;
      bool
        SFB1_ii_4 = Prim.ToBool(SFB1i[SFB1px]),
        SFz_lft_5 = SFB1_ii_4,
        SFz_rt_2;
      SFB1px += SFB1inc1;
      while (true)
      {
        var
          SFB1_ii_5 = Prim.ToBool(SFB1i[SFB1px]);
        SFB1px += SFB1inc1;
        SFz_rt_2 = !( SFB1_ii_5 & SFz_lft_5) ;
        if (--SFz_est_2 <= 0) break;
        SFz_lft_5 = SFz_rt_2;
      }
      SFB2b[SFB2px] = SFz_rt_2;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// NAND of two doubles after Prim.ToBool.
    /// </summary>
    internal static void ScexFn2307
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      double[]
        SFB1d = SFB1.d;
      BoolArray
        SFB2b = SFB2.b;
      bool
        SFB1_db_4 = Prim.ToBool(SFB1d[SFB1px]),
        SFB1_db_5 = Prim.ToBool(SFB1d[SFB1px += SFB1inc1]),
        SFB2_cr_3 = !( SFB1_db_5 & SFB1_db_4);
      SFB1px += SFB1inc1;
      SFB2b[SFB2px] = SFB2_cr_3;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// NAND chain over pcount0+1 converted doubles.
    /// </summary>
    internal static void ScexFn2308
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      double[]
        SFB1d = SFB1.d;
      BoolArray
        SFB2b = SFB2.b;
      // ScanStr loop
      var SFz_est_2 = state.pcount0;
      bool
        SFB1_db_4 = Prim.ToBool(SFB1d[SFB1px]),
        SFz_lft_5 = SFB1_db_4,
        SFz_rt_2;
      SFB1px += SFB1inc1;
      while (true)
      {
        var
          SFB1_db_5 = Prim.ToBool(SFB1d[SFB1px]);
        SFB1px += SFB1inc1;
        SFz_rt_2 = !( SFB1_db_5 & SFz_lft_5) ;
        if (--SFz_est_2 <= 0) break;
        SFz_lft_5 = SFz_rt_2;
      }
      SFB2b[SFB2px] = SFz_rt_2;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Reads two bools and stores the negation of their OR.
    /// </summary>
    internal static void ScexFn2309
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      BoolArray
        SFB1b = SFB1.b,
        SFB2b = SFB2.b;
      bool
        SFB1_bb_4 = SFB1b[SFB1px],
        SFB1_bb_5 = SFB1b[SFB1px += SFB1inc1],
        SFB2_cr_3 = !( SFB1_bb_5 | SFB1_bb_4);
      SFB1px += SFB1inc1;
      SFB2b[SFB2px] = SFB2_cr_3;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Chains NOR over pcount0+1 bools. With pcount0 = 2 and inputs false, false, false, the first
    /// step yields true and the second yields false, because the running true feeds the next OR.
    /// </summary>
    internal static void ScexFn2310
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      BoolArray
        SFB1b = SFB1.b,
        SFB2b = SFB2.b;
      // ScanStr loop
      var SFz_est_2 = state.pcount0;
      bool
        SFB1_bb_4 = SFB1b[SFB1px],
        SFz_lft_5 = SFB1_bb_4,
        SFz_rt_2;
      SFB1px += SFB1inc1;
      while (true)
      {
        var
          SFB1_bb_5 = SFB1b[SFB1px];
        SFB1px += SFB1inc1;
        SFz_rt_2 = !( SFB1_bb_5 | SFz_lft_5) ;
        if (--SFz_est_2 <= 0) break;
        SFz_lft_5 = SFz_rt_2;
      }
      SFB2b[SFB2px] = SFz_rt_2;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// NOR of two ints after Prim.ToBool.
    /// </summary>
    internal static void ScexFn2311
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      int[]
        SFB1i = SFB1.i;
      BoolArray
        SFB2b = SFB2.b;
      bool
        SFB1_ii_4 = Prim.ToBool(SFB1i[SFB1px]),
        SFB1_ii_5 = Prim.ToBool(SFB1i[SFB1px += SFB1inc1]),
        SFB2_cr_3 = !( SFB1_ii_5 | SFB1_ii_4);
      SFB1px += SFB1inc1;
      SFB2b[SFB2px] = SFB2_cr_3;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// NOR chain over pcount0+1 converted ints.
    /// </summary>
    internal static void ScexFn2312
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      int[]
        SFB1i = SFB1.i;
      BoolArray
        SFB2b = SFB2.b;
      // ScanStr loop
      var SFz_est_2 = state.pcount0;
      bool
        SFB1_ii_4 = Prim.ToBool(SFB1i[SFB1px]),
        SFz_lft_5 = SFB1_ii_4,
        SFz_rt_2;
      SFB1px += SFB1inc1;
      while (true)
      {
        var
          SFB1_ii_5 = Prim.ToBool(SFB1i[SFB1px]);
        SFB1px += SFB1inc1;
        SFz_rt_2 = !( SFB1_ii_5 | SFz_lft_5) ;
        if (--SFz_est_2 <= 0) break;
        SFz_lft_5 = SFz_rt_2;
      }
      SFB2b[SFB2px] = SFz_rt_2;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// NOR of two doubles after Prim.ToBool.
    /// </summary>
    internal static void ScexFn2313
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      double[]
        SFB1d = SFB1.d;
      BoolArray
        SFB2b = SFB2.b;
      bool
        SFB1_db_4 = Prim.ToBool(SFB1d[SFB1px]),
        SFB1_db_5 = Prim.ToBool(SFB1d[SFB1px += SFB1inc1]),
        SFB2_cr_3 = !( SFB1_db_5 | SFB1_db_4);
      SFB1px += SFB1inc1;
      SFB2b[SFB2px] = SFB2_cr_3;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// NOR chain over pcount0+1 converted doubles.
    /// </summary>
    internal static void ScexFn2314
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      double[]
        SFB1d = SFB1.d;
      BoolArray
        SFB2b = SFB2.b;
      // ScanStr loop
      var SFz_est_2 = state.pcount0;
      bool
        SFB1_db_4 = Prim.ToBool(SFB1d[SFB1px]),
        SFz_lft_5 = SFB1_db_4,
        SFz_rt_2;
      SFB1px += SFB1inc1;
      while (true)
      {
        var
          SFB1_db_5 = Prim.ToBool(SFB1d[SFB1px]);
        SFB1px += SFB1inc1;
        SFz_rt_2 = !( SFB1_db_5 | SFz_lft_5) ;
        if (--SFz_est_2 <= 0) break;
        SFz_lft_5 = SFz_rt_2;
      }
      SFB2b[SFB2px] = SFz_rt_2;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Writes the running sum of bools converted with Prim.ToInt, one output per input, stepping
    /// the output by its own inc1+1. Here pcount0 counts elements, not steps: if the converted
    /// values of four inputs are 1, 0, 1, 1, the outputs are 1, 1, 2, 3.
    /// </summary>
    internal static void ScexFn2315
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      var SFB2inc1 = SFB2.inc1+1;
      BoolArray
        SFB1b = SFB1.b;
      int[]
        SFB2i = SFB2.i;
      // ScanIf loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_gk_4 = Prim.ToInt(SFB1b[SFB1px]);
      SFB1px += SFB1inc1;
      // Each pass writes before testing the count, and the next input is read only after the test,
      // so the kernel reads and writes the larger of pcount0 and 1 elements; pcount0 of 0 copies
      // the first element only.
      while (true)
      {
        SFB2i[SFB2px] = SFz_gk_4;
        SFB2px += SFB2inc1;
        if (--SFz_est_2 <= 0) break;
        var
          SFB1_bb_5 = Prim.ToInt(SFB1b[SFB1px]);
        SFB1px += SFB1inc1;
        // checked makes an int overflow raise OverflowException; outputs already written stay in
        // place, while the cursor positions are left unchanged because the write-back comes after
        // the loop.
        SFz_gk_4 = checked ( SFB1_bb_5 + SFz_gk_4 ) ;
      }
      // ScanIf: done
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    internal static void ScexFn2316
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      var SFB2inc1 = SFB2.inc1+1;
      BoolArray
        SFB1b = SFB1.b;
      double[]
        SFB2d = SFB2.d;
      // ScanIf loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_gk_4 = Prim.ToDouble(SFB1b[SFB1px]);
      SFB1px += SFB1inc1;
      while (true)
      {
        SFB2d[SFB2px] = SFz_gk_4;
        SFB2px += SFB2inc1;
        if (--SFz_est_2 <= 0) break;
        var
          SFB1_bb_5 = Prim.ToDouble(SFB1b[SFB1px]);
        SFB1px += SFB1inc1;
        SFz_gk_4 = Num.Check(SFB1_bb_5 + SFz_gk_4);
      }
      // ScanIf: done
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Same body as the first bool-to-int running sum: converted bools summed with checked int
    /// addition, every prefix written.
    /// </summary>
    internal static void ScexFn2317
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      var SFB2inc1 = SFB2.inc1+1;
      BoolArray
        SFB1b = SFB1.b;
      int[]
        SFB2i = SFB2.i;
      // ScanIf loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_gk_4 = Prim.ToInt(SFB1b[SFB1px]);
      SFB1px += SFB1inc1;
      while (true)
      {
        SFB2i[SFB2px] = SFz_gk_4;
        SFB2px += SFB2inc1;
        if (--SFz_est_2 <= 0) break;
        var
          SFB1_bb_5 = Prim.ToInt(SFB1b[SFB1px]);
        SFB1px += SFB1inc1;
        SFz_gk_4 = checked ( SFB1_bb_5 + SFz_gk_4 ) ;
      }
      // ScanIf: done
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Same body as the bool-to-double running sum, with each sum passed through Num.Check.
    /// </summary>
    internal static void ScexFn2318
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      var SFB2inc1 = SFB2.inc1+1;
      BoolArray
        SFB1b = SFB1.b;
      double[]
        SFB2d = SFB2.d;
      // ScanIf loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_gk_4 = Prim.ToDouble(SFB1b[SFB1px]);
      SFB1px += SFB1inc1;
      while (true)
      {
        SFB2d[SFB2px] = SFz_gk_4;
        SFB2px += SFB2inc1;
        if (--SFz_est_2 <= 0) break;
        var
          SFB1_bb_5 = Prim.ToDouble(SFB1b[SFB1px]);
        SFB1px += SFB1inc1;
        SFz_gk_4 = Num.Check(SFB1_bb_5 + SFz_gk_4);
      }
      // ScanIf: done
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Running sum of ints into an int output, reading values directly without conversion; checked
    /// addition throws on overflow.
    /// </summary>
    internal static void ScexFn2319
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      var SFB2inc1 = SFB2.inc1+1;
      int[]
        SFB1i = SFB1.i;
      int[]
        SFB2i = SFB2.i;
      // ScanIf loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_gk_4 = SFB1i[SFB1px];
      SFB1px += SFB1inc1;
      while (true)
      {
        SFB2i[SFB2px] = SFz_gk_4;
        SFB2px += SFB2inc1;
        if (--SFz_est_2 <= 0) break;
        var
          SFB1_ii_5 = SFB1i[SFB1px];
        SFB1px += SFB1inc1;
        SFz_gk_4 = checked ( SFB1_ii_5 + SFz_gk_4 ) ;
      }
      // ScanIf: done
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    internal static void ScexFn2320
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      var SFB2inc1 = SFB2.inc1+1;
      int[]
        SFB1i = SFB1.i;
      double[]
        SFB2d = SFB2.d;
      // ScanIf loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_gk_4 = Prim.ToDouble(SFB1i[SFB1px]);
      SFB1px += SFB1inc1;
      while (true)
      {
        SFB2d[SFB2px] = SFz_gk_4;
        SFB2px += SFB2inc1;
        if (--SFz_est_2 <= 0) break;
        var
          SFB1_ii_5 = Prim.ToDouble(SFB1i[SFB1px]);
        SFB1px += SFB1inc1;
        SFz_gk_4 = Num.Check(SFB1_ii_5 + SFz_gk_4);
      }
      // ScanIf: done
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Same body as the int-to-int running sum above.
    /// </summary>
    internal static void ScexFn2321
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      var SFB2inc1 = SFB2.inc1+1;
      int[]
        SFB1i = SFB1.i;
      int[]
        SFB2i = SFB2.i;
      // ScanIf loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_gk_4 = SFB1i[SFB1px];
      SFB1px += SFB1inc1;
      while (true)
      {
        SFB2i[SFB2px] = SFz_gk_4;
        SFB2px += SFB2inc1;
        if (--SFz_est_2 <= 0) break;
        var
          SFB1_ii_5 = SFB1i[SFB1px];
        SFB1px += SFB1inc1;
        SFz_gk_4 = checked ( SFB1_ii_5 + SFz_gk_4 ) ;
      }
      // ScanIf: done
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Same body as the int-to-double running sum above.
    /// </summary>
    internal static void ScexFn2322
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      var SFB2inc1 = SFB2.inc1+1;
      int[]
        SFB1i = SFB1.i;
      double[]
        SFB2d = SFB2.d;
      // ScanIf loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_gk_4 = Prim.ToDouble(SFB1i[SFB1px]);
      SFB1px += SFB1inc1;
      while (true)
      {
        SFB2d[SFB2px] = SFz_gk_4;
        SFB2px += SFB2inc1;
        if (--SFz_est_2 <= 0) break;
        var
          SFB1_ii_5 = Prim.ToDouble(SFB1i[SFB1px]);
        SFB1px += SFB1inc1;
        SFz_gk_4 = Num.Check(SFB1_ii_5 + SFz_gk_4);
      }
      // ScanIf: done
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Running sum of doubles, each new sum passed through Num.Check before it is written and
    /// carried forward.
    /// </summary>
    internal static void ScexFn2323
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      var SFB2inc1 = SFB2.inc1+1;
      double[]
        SFB1d = SFB1.d;
      double[]
        SFB2d = SFB2.d;
      // ScanIf loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_gk_4 = SFB1d[SFB1px];
      SFB1px += SFB1inc1;
      while (true)
      {
        SFB2d[SFB2px] = SFz_gk_4;
        SFB2px += SFB2inc1;
        if (--SFz_est_2 <= 0) break;
        var
          SFB1_db_5 = SFB1d[SFB1px];
        SFB1px += SFB1inc1;
        SFz_gk_4 = Num.Check(SFB1_db_5 + SFz_gk_4);
      }
      // ScanIf: done
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Same body as the double running sum just above.
    /// </summary>
    internal static void ScexFn2324
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      var SFB2inc1 = SFB2.inc1+1;
      double[]
        SFB1d = SFB1.d;
      double[]
        SFB2d = SFB2.d;
      // ScanIf loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_gk_4 = SFB1d[SFB1px];
      SFB1px += SFB1inc1;
      while (true)
      {
        SFB2d[SFB2px] = SFz_gk_4;
        SFB2px += SFB2inc1;
        if (--SFz_est_2 <= 0) break;
        var
          SFB1_db_5 = SFB1d[SFB1px];
        SFB1px += SFB1inc1;
        SFz_gk_4 = Num.Check(SFB1_db_5 + SFz_gk_4);
      }
      // ScanIf: done
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Reduces pcount0 bools, converted with Prim.ToInt, by taking each new element minus the
    /// running result, and writes one int. With pcount0 = 3 and converted values 1, 1, 0 the steps
    /// give 1, then 0, then 0.
    /// </summary>
    internal static void ScexFn2325
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      BoolArray
        SFB1b = SFB1.b;
      int[]
        SFB2i = SFB2.i;
      // Scan- loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_rt_2 = Prim.ToInt(SFB1b[SFB1px]);
      SFB1px += SFB1inc1;
      // The pre-decrement test means pcount0 of 1 or less skips the loop and outputs the first
      // element unchanged; unlike the chained reductions, only pcount0 elements are read.
      while (--SFz_est_2 > 0)
      {
        var
          SFB1_bb_5 = Prim.ToInt(SFB1b[SFB1px]);
        SFB1px += SFB1inc1;
        // The new element is the minuend and the running result the subtrahend; swapping them
        // changes the sign pattern of the whole result.
        SFz_rt_2 = checked ( SFB1_bb_5 - SFz_rt_2 ) ;
      }
      SFB2i[SFB2px] = SFz_rt_2;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    internal static void ScexFn2326
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      BoolArray
        SFB1b = SFB1.b;
      double[]
        SFB2d = SFB2.d;
      // Scan- loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_rt_2 = Prim.ToDouble(SFB1b[SFB1px]);
      SFB1px += SFB1inc1;
      while (--SFz_est_2 > 0)
      {
        var
          SFB1_bb_5 = Prim.ToDouble(SFB1b[SFB1px]);
        SFB1px += SFB1inc1;
        SFz_rt_2 = Num.Check(SFB1_bb_5 - SFz_rt_2);
      }
      SFB2d[SFB2px] = SFz_rt_2;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Subtraction reduction over ints with checked arithmetic. With pcount0 = 3 and inputs 5, 3, 2
    /// the running value goes 5, then 3 − 5 = −2, then 2 − (−2) = 4, which is stored.
    /// </summary>
    internal static void ScexFn2327
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      int[]
        SFB1i = SFB1.i;
      int[]
        SFB2i = SFB2.i;
      // Scan- loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_rt_2 = SFB1i[SFB1px];
      SFB1px += SFB1inc1;
      while (--SFz_est_2 > 0)
      {
        var
          SFB1_ii_5 = SFB1i[SFB1px];
        SFB1px += SFB1inc1;
        SFz_rt_2 = checked ( SFB1_ii_5 - SFz_rt_2 ) ;
      }
      SFB2i[SFB2px] = SFz_rt_2;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Subtraction reduction reading ints but converting each to double first, so the differences
    /// and the stored result are doubles.
    /// </summary>
    internal static void ScexFn2328
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      int[]
        SFB1i = SFB1.i;
      double[]
        SFB2d = SFB2.d;
      // Scan- loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_rt_2 = Prim.ToDouble(SFB1i[SFB1px]);
      SFB1px += SFB1inc1;
      while (--SFz_est_2 > 0)
      {
        var
          SFB1_ii_5 = Prim.ToDouble(SFB1i[SFB1px]);
        SFB1px += SFB1inc1;
        SFz_rt_2 = Num.Check(SFB1_ii_5 - SFz_rt_2);
      }
      SFB2d[SFB2px] = SFz_rt_2;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Subtraction reduction over doubles, each difference passed through Num.Check before the next
    /// step.
    /// </summary>
    internal static void ScexFn2329
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      double[]
        SFB1d = SFB1.d;
      double[]
        SFB2d = SFB2.d;
      // Scan- loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_rt_2 = SFB1d[SFB1px];
      SFB1px += SFB1inc1;
      while (--SFz_est_2 > 0)
      {
        var
          SFB1_db_5 = SFB1d[SFB1px];
        SFB1px += SFB1inc1;
        SFz_rt_2 = Num.Check(SFB1_db_5 - SFz_rt_2);
      }
      SFB2d[SFB2px] = SFz_rt_2;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// ANDs pcount0 bools with the same loop form as the subtraction kernels, so it reads pcount0
    /// elements rather than pcount0+1, and pcount0 of 1 or less stores the first bool unchanged.
    /// </summary>
    internal static void ScexFn2330
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      BoolArray
        SFB1b = SFB1.b,
        SFB2b = SFB2.b;
      var SFz_est_2 = state.pcount0;
      var
        SFz_rt_2 = SFB1b[SFB1px];
      SFB1px += SFB1inc1;
      while (--SFz_est_2 > 0)
      {
        var
          SFB1_bb_5 = SFB1b[SFB1px];
        SFB1px += SFB1inc1;
        SFz_rt_2 = SFB1_bb_5 & SFz_rt_2 ;
      }
      SFB2b[SFB2px] = SFz_rt_2;
      SFB2px++;
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Writes the running product of ints, one output per input, with checked multiplication.
    /// Inputs 2, 3, 4 with pcount0 = 3 give outputs 2, 6, 24; a product beyond int range throws
    /// before the positions are stored back.
    /// </summary>
    internal static void ScexFn2331
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      var SFB2inc1 = SFB2.inc1+1;
      int[]
        SFB1i = SFB1.i;
      int[]
        SFB2i = SFB2.i;
      // ScanPr loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_gk_4 = SFB1i[SFB1px];
      SFB1px += SFB1inc1;
      while (true)
      {
        SFB2i[SFB2px] = SFz_gk_4;
        SFB2px += SFB2inc1;
        if (--SFz_est_2 <= 0) break;
        var
          SFB1_ii_5 = SFB1i[SFB1px];
        SFB1px += SFB1inc1;
        SFz_gk_4 = checked ( SFB1_ii_5 * SFz_gk_4 ) ;
      }
      // ScanPr: done
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    internal static void ScexFn2332
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      var SFB2inc1 = SFB2.inc1+1;
      int[]
        SFB1i = SFB1.i;
      double[]
        SFB2d = SFB2.d;
      // ScanPr loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_gk_4 = Prim.ToDouble(SFB1i[SFB1px]);
      SFB1px += SFB1inc1;
      while (true)
      {
        SFB2d[SFB2px] = SFz_gk_4;
        SFB2px += SFB2inc1;
        if (--SFz_est_2 <= 0) break;
        var
          SFB1_ii_5 = Prim.ToDouble(SFB1i[SFB1px]);
        SFB1px += SFB1inc1;
        SFz_gk_4 = Num.Check(SFB1_ii_5 * SFz_gk_4);
      }
      // ScanPr: done
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Same body as the first int running product: checked multiplication, every prefix written.
    /// </summary>
    internal static void ScexFn2333
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      var SFB2inc1 = SFB2.inc1+1;
      int[]
        SFB1i = SFB1.i;
      int[]
        SFB2i = SFB2.i;
      // ScanPr loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_gk_4 = SFB1i[SFB1px];
      SFB1px += SFB1inc1;
      while (true)
      {
        SFB2i[SFB2px] = SFz_gk_4;
        SFB2px += SFB2inc1;
        if (--SFz_est_2 <= 0) break;
        var
          SFB1_ii_5 = SFB1i[SFB1px];
        SFB1px += SFB1inc1;
        SFz_gk_4 = checked ( SFB1_ii_5 * SFz_gk_4 ) ;
      }
      // ScanPr: done
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
    /// <summary>
    /// Same body as the int-to-double running product above.
    /// </summary>
    internal static void ScexFn2334
    (ScexState state)
    {
      ScexFcs 
        SFB1 = state.lfcs,
        SFB2 = state.zfcs;
      int 
        SFB1px = SFB1.px,
        SFB2px = SFB2.px;
      var SFB1inc1 = SFB1.inc1+1;
      var SFB2inc1 = SFB2.inc1+1;
      int[]
        SFB1i = SFB1.i;
      double[]
        SFB2d = SFB2.d;
      // ScanPr loop
      var SFz_est_2 = state.pcount0;
      var
        SFz_gk_4 = Prim.ToDouble(SFB1i[SFB1px]);
      SFB1px += SFB1inc1;
      while (true)
      {
        SFB2d[SFB2px] = SFz_gk_4;
        SFB2px += SFB2inc1;
        if (--SFz_est_2 <= 0) break;
        var
          SFB1_ii_5 = Prim.ToDouble(SFB1i[SFB1px]);
        SFB1px += SFB1inc1;
        SFz_gk_4 = Num.Check(SFB1_ii_5 * SFz_gk_4);
      }
      // ScanPr: done
      SFB1.px = SFB1px;
      SFB2.px = SFB2px;
    }
  }
}
