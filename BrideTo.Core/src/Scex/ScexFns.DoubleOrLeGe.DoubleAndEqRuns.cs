/*
 * Compares a double left operand, under the tolerance read from apl.QuadCT, against a double,
 * boolean or integer right operand and writes boolean results into zfcs.b. Each routine copies
 * positions and increments out of the three ScexFcs descriptors held in state, walks pcount2 outer
 * passes of pcount1 inner lines, and stores the advanced positions back into the descriptors at
 * the end. Some routines produce one bit per compared pair; others fold a run of comparisons into
 * one bit, with OR for the <= and >= tests and with AND for the == tests. Every inner line polls
 * apl.DATTN and returns at once if it reports true. The shared flag state.ipfnR is set to true
 * before each comparison and, in the folding routines, cleared after each comparison inside the
 * run.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex;

public partial class ScexFns
{
    
    /// <summary>
    /// For each inner line the left element at lpx stays fixed while the right position steps by
    /// inc1+1, so one left value is tested with a tolerant &lt;= (qctcomp result at most 0) against
    /// a run of right values, and the OR of those tests is stored as one bit.
    /// </summary>
    internal static void ScexFn902(ScexState state) // qct =, vector/vector, boolean result
    { double[] ld, rd; BoolArray zb;

      Apl apl = state.Apl; double qct = apl.QuadCT;
      ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;

      int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;

      // Only the right and result per-element steps add 1 to inc1, so inc1 = 0 means consecutive
      // elements; rinc2 is added per line and zinc2, linc3 and rinc3 per outer pass.
      int rinc1 = rfcs.inc1+1, zinc1 = zfcs.inc1+1, rinc2 = rfcs.inc2, zinc2 = zfcs.inc2, linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      
      ld = lfcs.d; rd = rfcs.d; zb = zfcs.b;

      double r, l; bool left, result; int lines1, lines2, ipfn;

      ref bool ipfnR = ref state.ipfnR;

      for (lines2 = state.pcount2 ; lines2 > 0 ; lines2--)
      {
          for (lines1 = state.pcount1 ; lines1 > 0 ; lines1--)
          { l = ld[lpx]; r = rd[rpx]; rpx += rinc1;
              ipfnR = true;
              // ipfn counts the comparisons left in the run; because the do-while tests after its
              // body, a pcount0 of 0 or less still runs it once, so every line makes at least two
              // comparisons.
              result = Num.qctcomp(l, r, qct) <= 0; ipfn=state.pcount0;
            
              // With pcount0 = 2, lpx = 0, rpx = 0 and inc1 = 0, the line tests ld[0] against
              // rd[0], rd[1] and rd[2], leaves rpx at 3 before rinc2 is added, and stores true if
              // any test holds.
              do
              {
                  left = result; l = ld[lpx]; r = rd[rpx]; rpx += rinc1;
                  ipfnR = true;
                  result = Num.qctcomp(l, r, qct) <= 0;
                  // Cleared after each comparison in the run, so ipfnR is true only around a
                  // comparison and after the first one before the loop starts.
                  ipfnR = false;
                  result = result | left;
              } while (--ipfn>0);
            
            zb[zpx] = result; zpx += zinc1;
            // Returning here skips the write-back at the end of the method, so the descriptors
            // keep the positions they had on entry.
            if (apl.DATTN()) // deal with interrupts
                                return;
            rpx += rinc2;
          } lpx += linc3; rpx += rinc3; zpx += zinc2;
      }

      // The advanced positions go back into the descriptors that state shares with the caller.
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    } //ScexFn902

    internal static void ScexFn903(ScexState state) // vector/vector, boolean result
    { double[] ld; BoolArray rb, zb;

        Apl apl = state.Apl; double qct = apl.QuadCT;
      ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;

      int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;

      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2, linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      
      ld = lfcs.d; rb = rfcs.b; zb = zfcs.b;

      double l, r; bool bresult; int lines1, lines2;

      ref bool ipfnR = ref state.ipfnR;

      for (lines2 = state.pcount2 ; lines2 > 0 ; lines2--)
      {
          for (lines1 = state.pcount1 ; lines1 > 0 ; lines1--)
          { l = ld[lpx]; lpx--; r = Prim.ToDouble(rb[rpx]); rpx--;
                  // ipfnR is set before the comparison and never cleared in this routine, so it
                  // stays true after each line.
                  ipfnR = true;
                  bresult = Num.qctcomp(l, r, qct) >= 0;
                  zb[zpx] = bresult; zpx--;
            
            if (apl.DATTN()) // deal with interrupts on every line
                                return;
            // Only the right position takes a per-line increment; left and result move by their
            // per-element decrement until the outer step adds linc3 and zinc2.
            rpx += rinc2;
          } lpx += linc3; rpx += rinc3; zpx += zinc2;
      }

      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    } //ScexFn903

    /// <summary>
    /// Holds the left double at lpx for the whole inner line and ORs tolerant &gt;= tests against
    /// converted right booleans read backwards one by one, storing one bit per line into a result
    /// that also moves backwards.
    /// </summary>
    internal static void ScexFn904(ScexState state) // vector/vector, boolean result
    { double[] ld; BoolArray rb, zb;

      Apl apl = state.Apl; double qct = apl.QuadCT;
      ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;

      int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;

      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2, linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      
      ld = lfcs.d; rb = rfcs.b; zb = zfcs.b;

      double r, l; bool left, result; int lines1, lines2, ipfn;

      ref bool ipfnR = ref state.ipfnR;

      for (lines2 = state.pcount2 ; lines2 > 0 ; lines2--)
      {
          for (lines1 = state.pcount1 ; lines1 > 0 ; lines1--)
          { l = ld[lpx]; r = Prim.ToDouble(rb[rpx]); rpx--;
              ipfnR = true;
              result = Num.qctcomp(l, r, qct) >= 0; ipfn=state.pcount0;
            
              do
              {
                  left = result; l = ld[lpx]; r = Prim.ToDouble(rb[rpx]); rpx--;
                  ipfnR = true;
                  result = Num.qctcomp(l, r, qct) >= 0;
                  ipfnR = false;
                  // OR makes the stored bit true once any comparison in the run is true; the
                  // remaining comparisons still run and still raise ipfnR.
                  result = result | left;
              } while (--ipfn>0);
            
            zb[zpx] = result; zpx--;
            if (apl.DATTN()) // deal with interrupts
                                return;
            rpx += rinc2;
          } lpx += linc3; rpx += rinc3; zpx += zinc2;
      }

      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    } //ScexFn904

    /// <summary>
    /// One tolerant &gt;= per pair: the left position steps back by one while the right boolean and
    /// result positions step forward by inc1+1, so the two operands are walked in opposite
    /// directions.
    /// </summary>
    internal static void ScexFn905(ScexState state) // qct =, vector/vector, boolean result
    { double[] ld; BoolArray rb, zb;

      Apl apl = state.Apl; double qct = apl.QuadCT;
      ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;

      int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;

      int rinc1 = rfcs.inc1+1, zinc1 = zfcs.inc1+1, rinc2 = rfcs.inc2, zinc2 = zfcs.inc2, linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      
      ld = lfcs.d; rb = rfcs.b; zb = zfcs.b;

      double r, l; bool result; int lines1, lines2;

      ref bool ipfnR = ref state.ipfnR;

      for (lines2 = state.pcount2 ; lines2 > 0 ; lines2--)
      {
          for (lines1 = state.pcount1 ; lines1 > 0 ; lines1--)
          { l = ld[lpx]; lpx--; r = Prim.ToDouble(rb[rpx]); rpx += rinc1;
              ipfnR = true;
              result = Num.qctcomp(l, r, qct) >= 0; 
            
            zb[zpx] = result; zpx += zinc1;
            if (apl.DATTN()) // deal with interrupts
                                return;
            rpx += rinc2;
          } lpx += linc3; rpx += rinc3; zpx += zinc2;
      }

      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    } //ScexFn905

    /// <summary>
    /// Holds the left double fixed per inner line and ORs tolerant &gt;= tests against converted
    /// right booleans read forwards with stride inc1+1; the folded bit is stored with the result
    /// moving forward by inc1+1.
    /// </summary>
    internal static void ScexFn906(ScexState state) // qct =, vector/vector, boolean result
    { double[] ld; BoolArray rb, zb;

      Apl apl = state.Apl; double qct = apl.QuadCT;
      ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;

      int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;

      int rinc1 = rfcs.inc1+1, zinc1 = zfcs.inc1+1, rinc2 = rfcs.inc2, zinc2 = zfcs.inc2, linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      
      ld = lfcs.d; rb = rfcs.b; zb = zfcs.b;

      double r, l; bool left, result; int lines1, lines2, ipfn;

      ref bool ipfnR = ref state.ipfnR;

      for (lines2 = state.pcount2 ; lines2 > 0 ; lines2--)
      {
          for (lines1 = state.pcount1 ; lines1 > 0 ; lines1--)
          { l = ld[lpx]; r = Prim.ToDouble(rb[rpx]); rpx += rinc1;
              ipfnR = true;
              // The run covers pcount0+1 right elements, or two when pcount0 is 0 or less, so rpx
              // moves by that many strides of rinc1 per line before rinc2.
              result = Num.qctcomp(l, r, qct) >= 0; ipfn=state.pcount0;
            
              do
              {
                  left = result; l = ld[lpx]; r = Prim.ToDouble(rb[rpx]); rpx += rinc1;
                  ipfnR = true;
                  result = Num.qctcomp(l, r, qct) >= 0;
                  ipfnR = false;
                  result = result | left;
              } while (--ipfn>0);
            
            zb[zpx] = result; zpx += zinc1;
            if (apl.DATTN()) // deal with interrupts
                                return;
            rpx += rinc2;
          } lpx += linc3; rpx += rinc3; zpx += zinc2;
      }

      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    } //ScexFn906

    internal static void ScexFn907(ScexState state) // vector/vector, boolean result
    { double[] ld; int[] ri; BoolArray zb;

        Apl apl = state.Apl; double qct = apl.QuadCT;
      ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;

      int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;

      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2, linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      
      ld = lfcs.d; ri = rfcs.i; zb = zfcs.b;

      double l, r; bool result; int lines1, lines2;

      ref bool ipfnR = ref state.ipfnR;

      for (lines2 = state.pcount2 ; lines2 > 0 ; lines2--)
      {
          for (lines1 = state.pcount1 ; lines1 > 0 ; lines1--)
          { l = ld[lpx]; lpx--; r = Prim.ToDouble(ri[rpx]); rpx--;
                  ipfnR = true;
                  result = Num.qctcomp(l, r, qct) >= 0;
                  zb[zpx] = result; zpx--;
            
            if (apl.DATTN()) // deal with interrupts on every line
                                return;
            rpx += rinc2;
          } lpx += linc3; rpx += rinc3; zpx += zinc2;
      }

      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    } //ScexFn907

    /// <summary>
    /// Holds the left double fixed per inner line and ORs tolerant &gt;= tests against converted
    /// integers read backwards one by one, storing the folded bit with the result moving backwards.
    /// </summary>
    internal static void ScexFn908(ScexState state) // vector/vector, boolean result
    { double[] ld; int[] ri; BoolArray zb;

      Apl apl = state.Apl; double qct = apl.QuadCT;
      ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;

      int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;

      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2, linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      
      ld = lfcs.d; ri = rfcs.i; zb = zfcs.b;

      double r, l; bool left, result; int lines1, lines2, ipfn;

      ref bool ipfnR = ref state.ipfnR;

      for (lines2 = state.pcount2 ; lines2 > 0 ; lines2--)
      {
          for (lines1 = state.pcount1 ; lines1 > 0 ; lines1--)
          { l = ld[lpx]; r = Prim.ToDouble(ri[rpx]); rpx--;
              ipfnR = true;
              // The first comparison seeds result so that each pass of the loop only has to OR one
              // new test into it.
              result = Num.qctcomp(l, r, qct) >= 0; ipfn=state.pcount0;
            
              do
              {
                  left = result; l = ld[lpx]; r = Prim.ToDouble(ri[rpx]); rpx--;
                  ipfnR = true;
                  result = Num.qctcomp(l, r, qct) >= 0;
                  ipfnR = false;
                  result = result | left;
              } while (--ipfn>0);
            
            zb[zpx] = result; zpx--;
            if (apl.DATTN()) // deal with interrupts
                                return;
            rpx += rinc2;
          } lpx += linc3; rpx += rinc3; zpx += zinc2;
      }

      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    } //ScexFn908

    /// <summary>
    /// One tolerant &gt;= per pair between a left double walked backwards by one and a converted
    /// integer walked forwards by inc1+1, with the result also moving forward by inc1+1.
    /// </summary>
    internal static void ScexFn909(ScexState state) // qct =, vector/vector, boolean result
    { double[] ld; int[] ri; BoolArray zb;

      Apl apl = state.Apl; double qct = apl.QuadCT;
      ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;

      int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;

      int rinc1 = rfcs.inc1+1, zinc1 = zfcs.inc1+1, rinc2 = rfcs.inc2, zinc2 = zfcs.inc2, linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      
      ld = lfcs.d; ri = rfcs.i; zb = zfcs.b;

      double r, l; bool result; int lines1, lines2;

      ref bool ipfnR = ref state.ipfnR;

      for (lines2 = state.pcount2 ; lines2 > 0 ; lines2--)
      {
          for (lines1 = state.pcount1 ; lines1 > 0 ; lines1--)
          { l = ld[lpx]; lpx--; r = Prim.ToDouble(ri[rpx]); rpx += rinc1;
              ipfnR = true;
              result = Num.qctcomp(l, r, qct) >= 0; 
            
            zb[zpx] = result; zpx += zinc1;
            if (apl.DATTN()) // deal with interrupts
                                return;
            rpx += rinc2;
          } lpx += linc3; rpx += rinc3; zpx += zinc2;
      }

      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    } //ScexFn909

    /// <summary>
    /// Holds the left double fixed per inner line and ORs tolerant &gt;= tests against converted
    /// integers read forwards with stride inc1+1, storing one bit per line.
    /// </summary>
    internal static void ScexFn910(ScexState state) // qct =, vector/vector, boolean result
    { double[] ld; int[] ri; BoolArray zb;

      Apl apl = state.Apl; double qct = apl.QuadCT;
      ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;

      int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;

      int rinc1 = rfcs.inc1+1, zinc1 = zfcs.inc1+1, rinc2 = rfcs.inc2, zinc2 = zfcs.inc2, linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      
      ld = lfcs.d; ri = rfcs.i; zb = zfcs.b;

      double r, l; bool left, result; int lines1, lines2, ipfn;

      ref bool ipfnR = ref state.ipfnR;

      for (lines2 = state.pcount2 ; lines2 > 0 ; lines2--)
      {
          for (lines1 = state.pcount1 ; lines1 > 0 ; lines1--)
          { l = ld[lpx]; r = Prim.ToDouble(ri[rpx]); rpx += rinc1;
              ipfnR = true;
              result = Num.qctcomp(l, r, qct) >= 0; ipfn=state.pcount0;
            
              do
              {
                  // left carries the OR so far, so after the run the stored bit is true if any
                  // integer in it compared as not less than the fixed left value.
                  left = result; l = ld[lpx]; r = Prim.ToDouble(ri[rpx]); rpx += rinc1;
                  ipfnR = true;
                  result = Num.qctcomp(l, r, qct) >= 0;
                  ipfnR = false;
                  result = result | left;
              } while (--ipfn>0);
            
            zb[zpx] = result; zpx += zinc1;
            if (apl.DATTN()) // deal with interrupts
                                return;
            rpx += rinc2;
          } lpx += linc3; rpx += rinc3; zpx += zinc2;
      }

      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    } //ScexFn910

    /// <summary>
    /// Double-to-double version of the backward walk: each pair is tested with a tolerant &gt;= and
    /// one bit is stored, all three positions stepping back by one per line.
    /// </summary>
    internal static void ScexFn911(ScexState state) // vector/vector
    { double[] ld, rd; BoolArray zb;

      Apl apl = state.Apl; double qct = apl.QuadCT;
      ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;

      int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;

      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2, linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      
      ld = lfcs.d; rd = rfcs.d; zb = zfcs.b;

      double l, r; bool bresult; int lines1, lines2;

      ref bool ipfnR = ref state.ipfnR;

      for (lines2 = state.pcount2 ; lines2 > 0 ; lines2--)
      {
          for (lines1 = state.pcount1 ; lines1 > 0 ; lines1--)
          { l = ld[lpx]; lpx--; r = rd[rpx]; rpx--;
                  ipfnR = true;
                  // No conversion is needed here because both operands are read directly from
                  // double arrays.
                  bresult = Num.qctcomp(l, r, qct) >= 0;
                  zb[zpx] = bresult; zpx--;
            
            if (apl.DATTN()) // deal with interrupts on every line
                                return;
            rpx += rinc2;
          } lpx += linc3; rpx += rinc3; zpx += zinc2;
      }

      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    } //ScexFn911

    /// <summary>
    /// Holds the left double fixed per inner line and ORs tolerant &gt;= tests against right
    /// doubles read backwards one by one.
    /// </summary>
    internal static void ScexFn912(ScexState state) // vector/vector
    { double[] ld, rd; BoolArray zb;

      Apl apl = state.Apl; double qct = apl.QuadCT;
      ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;

      int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;

      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2, linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      
      ld = lfcs.d; rd = rfcs.d; zb = zfcs.b;

      double r, l; bool left, result; int lines1, lines2, ipfn;

      ref bool ipfnR = ref state.ipfnR;

      for (lines2 = state.pcount2 ; lines2 > 0 ; lines2--)
      {
          for (lines1 = state.pcount1 ; lines1 > 0 ; lines1--)
          { l = ld[lpx]; r = rd[rpx]; rpx--;
              ipfnR = true;
              result = Num.qctcomp(l, r, qct) >= 0; ipfn=state.pcount0;
            
              do
              {
                  // With pcount0 = 1 and rpx = 6, the line compares the fixed left value with
                  // rd[6] and rd[5] and leaves rpx at 4 before rinc2 is added.
                  left = result; l = ld[lpx]; r = rd[rpx]; rpx--;
                  ipfnR = true;
                  result = Num.qctcomp(l, r, qct) >= 0;
                  ipfnR = false;
                  result = result | left;
              } while (--ipfn>0);
            
            zb[zpx] = result; zpx--;
            if (apl.DATTN()) // deal with interrupts
                                return;
            rpx += rinc2;
          } lpx += linc3; rpx += rinc3; zpx += zinc2;
      }

      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    } //ScexFn912

    /// <summary>
    /// One tolerant &gt;= per pair of doubles, with the left walked backwards by one while the
    /// right and result walk forwards by inc1+1.
    /// </summary>
    internal static void ScexFn913(ScexState state) // qct =, vector/vector
    { double[] ld, rd; BoolArray zb;

      Apl apl = state.Apl; double qct = apl.QuadCT;
      ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;

      int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;

      int rinc1 = rfcs.inc1+1, zinc1 = zfcs.inc1+1, rinc2 = rfcs.inc2, zinc2 = zfcs.inc2, linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      
      ld = lfcs.d; rd = rfcs.d; zb = zfcs.b;

      double r, l; bool result; int lines1, lines2;

      ref bool ipfnR = ref state.ipfnR;

      for (lines2 = state.pcount2 ; lines2 > 0 ; lines2--)
      {
          for (lines1 = state.pcount1 ; lines1 > 0 ; lines1--)
          { l = ld[lpx]; lpx--; r = rd[rpx]; rpx += rinc1;
              ipfnR = true;
              result = Num.qctcomp(l, r, qct) >= 0; 
            
            zb[zpx] = result; zpx += zinc1;
            if (apl.DATTN()) // deal with interrupts
                                return;
            rpx += rinc2;
          } lpx += linc3; rpx += rinc3; zpx += zinc2;
      }

      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    } //ScexFn913

    /// <summary>
    /// Holds the left double fixed per inner line and ORs tolerant &gt;= tests against right
    /// doubles read forwards with stride inc1+1.
    /// </summary>
    internal static void ScexFn914(ScexState state) // qct =, vector/vector
    { double[] ld, rd; BoolArray zb;

      Apl apl = state.Apl; double qct = apl.QuadCT;
      ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;

      int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;

      int rinc1 = rfcs.inc1+1, zinc1 = zfcs.inc1+1, rinc2 = rfcs.inc2, zinc2 = zfcs.inc2, linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      
      ld = lfcs.d; rd = rfcs.d; zb = zfcs.b;

      double r, l; bool left, result; int lines1, lines2, ipfn;

      ref bool ipfnR = ref state.ipfnR;

      for (lines2 = state.pcount2 ; lines2 > 0 ; lines2--)
      {
          for (lines1 = state.pcount1 ; lines1 > 0 ; lines1--)
          { l = ld[lpx]; r = rd[rpx]; rpx += rinc1;
              ipfnR = true;
              result = Num.qctcomp(l, r, qct) >= 0; ipfn=state.pcount0;
            
              do
              {
                  left = result; l = ld[lpx]; r = rd[rpx]; rpx += rinc1;
                  ipfnR = true;
                  result = Num.qctcomp(l, r, qct) >= 0;
                  ipfnR = false;
                  // The OR runs even after result is already true, so rpx always advances by the
                  // full run length and stays in step with the next line.
                  result = result | left;
              } while (--ipfn>0);
            
            zb[zpx] = result; zpx += zinc1;
            if (apl.DATTN()) // deal with interrupts
                                return;
            rpx += rinc2;
          } lpx += linc3; rpx += rinc3; zpx += zinc2;
      }

      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    } //ScexFn914

    /// <summary>
    /// ANDs tolerant equality tests (qctcomp result 0) of left doubles read backwards one by one
    /// against a single right boolean: rpx is not moved inside the line, so the same right element
    /// is used for the whole run.
    /// </summary>
    internal static void ScexFn915(ScexState state) // qct =, vector/vector, boolean result
    { double[] ld; BoolArray rb, zb;

        Apl apl = state.Apl; double qct = apl.QuadCT;
      ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;

      int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;

      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2, linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      
      ld = lfcs.d; rb = rfcs.b; zb = zfcs.b;

      double r, l; bool left, result; int lines1, lines2, ipfn;

      ref bool ipfnR = ref state.ipfnR;

      for (lines2 = state.pcount2 ; lines2 > 0 ; lines2--)
      {
          for (lines1 = state.pcount1 ; lines1 > 0 ; lines1--)
          { l = ld[lpx]; lpx--; r = Prim.ToDouble(rb[rpx]);
              ipfnR = true;
              result = Num.qctcomp(l, r, qct) == 0; ipfn=state.pcount0;
            
              do
              {
                  left = result; l = ld[lpx]; lpx--; r = Prim.ToDouble(rb[rpx]);
                  ipfnR = true;
                  result = Num.qctcomp(l, r, qct) == 0;
                  ipfnR = false;
                  // AND lets one mismatch clear the bit for the whole run; the loop does not stop
                  // early.
                  result = result & left;
              } while (--ipfn>0);
            
            zb[zpx] = result; zpx--;
            if (apl.DATTN()) // deal with interrupts
                                return;
            // Because the right position is fixed within the run, rinc2 and rinc3 are its only
            // movements.
            rpx += rinc2;
          } lpx += linc3; rpx += rinc3; zpx += zinc2;
      }

      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    } //ScexFn915

    /// <summary>
    /// ANDs tolerant equality tests with both the left doubles and right booleans read backwards
    /// one by one, so the stored bit is true only if every pair in the run matches.
    /// </summary>
    internal static void ScexFn916(ScexState state) // vector/vector, boolean result
    { double[] ld; BoolArray rb, zb;

      Apl apl = state.Apl; double qct = apl.QuadCT;
      ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;

      int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;

      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2, linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      
      ld = lfcs.d; rb = rfcs.b; zb = zfcs.b;

      double r, l; bool left, result; int lines1, lines2, ipfn;

      ref bool ipfnR = ref state.ipfnR;

      for (lines2 = state.pcount2 ; lines2 > 0 ; lines2--)
      {
          for (lines1 = state.pcount1 ; lines1 > 0 ; lines1--)
          { l = ld[lpx]; lpx--; r = Prim.ToDouble(rb[rpx]); rpx--;
              ipfnR = true;
              result = Num.qctcomp(l, r, qct) == 0; ipfn=state.pcount0;
            
              do
              {
                  // Left and right step together, so a run of pcount0+1 pairs, or two when pcount0
                  // is 0 or less, moves both positions back by that count.
                  left = result; l = ld[lpx]; lpx--; r = Prim.ToDouble(rb[rpx]); rpx--;
                  ipfnR = true;
                  result = Num.qctcomp(l, r, qct) == 0;
                  ipfnR = false;
                  result = result & left;
              } while (--ipfn>0);
            
            zb[zpx] = result; zpx--;
            if (apl.DATTN()) // deal with interrupts
                                return;
            rpx += rinc2;
          } lpx += linc3; rpx += rinc3; zpx += zinc2;
      }

      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    } //ScexFn916

    /// <summary>
    /// ANDs tolerant equality tests of left doubles read backwards by one against right booleans
    /// read forwards with stride inc1+1, storing the folded bit with the result moving forward by
    /// inc1+1.
    /// </summary>
    internal static void ScexFn917(ScexState state) // qct =, vector/vector, boolean result
    { double[] ld; BoolArray rb, zb;

      Apl apl = state.Apl; double qct = apl.QuadCT;
      ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;

      int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;

      int rinc1 = rfcs.inc1+1, zinc1 = zfcs.inc1+1, rinc2 = rfcs.inc2, zinc2 = zfcs.inc2, linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      
      ld = lfcs.d; rb = rfcs.b; zb = zfcs.b;

      double r, l; bool left, result; int lines1, lines2, ipfn;

      ref bool ipfnR = ref state.ipfnR;

      for (lines2 = state.pcount2 ; lines2 > 0 ; lines2--)
      {
          for (lines1 = state.pcount1 ; lines1 > 0 ; lines1--)
          { l = ld[lpx]; lpx--; r = Prim.ToDouble(rb[rpx]); rpx += rinc1;
              ipfnR = true;
              result = Num.qctcomp(l, r, qct) == 0; ipfn=state.pcount0;
            
              do
              {
                  // The two operands move in opposite directions, so each comparison pairs an
                  // earlier left element with a later right element.
                  left = result; l = ld[lpx]; lpx--; r = Prim.ToDouble(rb[rpx]); rpx += rinc1;
                  ipfnR = true;
                  result = Num.qctcomp(l, r, qct) == 0;
                  ipfnR = false;
                  result = result & left;
              } while (--ipfn>0);
            
            zb[zpx] = result; zpx += zinc1;
            if (apl.DATTN()) // deal with interrupts
                                return;
            rpx += rinc2;
          } lpx += linc3; rpx += rinc3; zpx += zinc2;
      }

      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    } //ScexFn917

    /// <summary>
    /// Integer-right version of the fixed-right equality run: left doubles are read backwards one
    /// by one, the integer at rpx is reused for the whole line, and the tests are combined with
    /// AND.
    /// </summary>
    internal static void ScexFn918(ScexState state) // qct =, vector/vector, boolean result
    { double[] ld; int[] ri; BoolArray zb;

      Apl apl = state.Apl; double qct = apl.QuadCT;
      ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;

      int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;

      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2, linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      
      ld = lfcs.d; ri = rfcs.i; zb = zfcs.b;

      double r, l; bool left, result; int lines1, lines2, ipfn;

      ref bool ipfnR = ref state.ipfnR;

      for (lines2 = state.pcount2 ; lines2 > 0 ; lines2--)
      {
          for (lines1 = state.pcount1 ; lines1 > 0 ; lines1--)
          { l = ld[lpx]; lpx--; r = Prim.ToDouble(ri[rpx]);
              ipfnR = true;
              result = Num.qctcomp(l, r, qct) == 0; ipfn=state.pcount0;
            
              do
              {
                  left = result; l = ld[lpx]; lpx--; r = Prim.ToDouble(ri[rpx]);
                  ipfnR = true;
                  result = Num.qctcomp(l, r, qct) == 0;
                  ipfnR = false;
                  // The bit stays true only while every left element in the run tolerantly equals
                  // that integer.
                  result = result & left;
              } while (--ipfn>0);
            
            zb[zpx] = result; zpx--;
            if (apl.DATTN()) // deal with interrupts
                                return;
            rpx += rinc2;
          } lpx += linc3; rpx += rinc3; zpx += zinc2;
      }

      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    } //ScexFn918
}
