/*
 * Each method compares a char left operand with a right operand, either char or a byte array
 * converted through Prim.Z2I, for equality or inequality, and folds each run of comparisons into
 * one bit with and or with or. All methods share one shape: the counts pcount2 (outer), pcount1
 * (middle) and pcount0 (inner) come from the ScexState and drive three cursors that start at the
 * px of the left, right and result ScexFcs. The cursors are stored back into px when the loops
 * finish. The methods differ only in the comparison, the fold operator, the right element type and
 * how the right and result cursors step. After each stored bit, apl.DATTN() is checked and a true
 * result ends the method at once.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex;

/// <summary>
/// ScexFn implementations for character equal / not-equal comparisons reduced with and / or.
/// </summary>
public partial class ScexFns
{

    /// <summary>
    /// Char against char equality folded with and, with the right cursor held still for a whole
    /// run, so every left char of a run is compared with one right char; the bit is true only when
    /// all of them match it.
    /// </summary>
    internal static void ScexFn1083(ScexState state)
    {
      Apl             apl   = state.Apl;
      ScexFcs       lfcs  = state.lfcs;
      ScexFcs       rfcs  = state.rfcs;
      ScexFcs       zfcs  = state.zfcs;
      // Cursors are copied into locals and stored back into the px fields only after every loop
      // has finished.
      var            lpn   = lfcs.px;
      var             rpn   = rfcs.px;
      var            zpn   = zfcs.px;
      // inc2 of the right side is added after each run, inc2 of the result after each middle
      // block, and inc3 of left and right after each middle block.
      var            rinc2 = rfcs.inc2;
      var            zinc2 = zfcs.inc2;
      var            linc3 = lfcs.inc3;
      var            rinc3 = rfcs.inc3;
      var          lac   = (char[])lfcs.c ;
      var          rac   = (char[])rfcs.c ;
      var           zac   = (BoolArray)zfcs.b ;
      bool            comp  ;
      int             lv    ;
      bool            res1  ;
      int             rv    ;
      bool b1, b2;
      int pcount0, pcount1, pcount2;
      // ipfnR is a ref to the state field, so each assignment below changes state.ipfnR directly.
      ref bool ipfnR = ref state.ipfnR;
      pcount2 = state.pcount2;
      // With pcount2 of zero or less no element is read and the px fields get back the values they
      // started with.
      if ((pcount2 > 0))
        for(; ;)
        {
          // pcount1 is reloaded on every outer pass because the middle loop counts its copy down
          // to zero.
          pcount1 = state.pcount1;
          if ((pcount1 > 0))
            for(; ;)
            {
              // The first comparison of a run is made before the fold loop, and the do loop runs
              // at least once, so a run always has at least two comparisons; pcount0 = 3 gives
              // four, c0 to c3, folded as c3 & (c2 & (c1 & c0)), and pcount0 of 0 or less still
              // gives two.
              lv = Prim.C2I( lac[lpn] ); lpn--;
              rv = Prim.C2I( rac[rpn] );
              // ipfnR is set true before each comparison and false after each fold, so it is false
              // once a run completes.
              ipfnR = true;
              comp = lv==rv;
              pcount0 = state.pcount0;
              do
              { b1 = comp;
                lv = Prim.C2I( lac[lpn] ); lpn--;
                rv = Prim.C2I( rac[rpn] );
              ipfnR = true;
              comp = lv==rv;
              b2 = comp;
              ipfnR = false;
              comp = b2 & b1;
              }while ((--pcount0) > 0);
              // One bit per run; zpn-- fills the result from higher to lower indexes.
              zac[zpn] = comp; zpn--;
              // Returning here skips the store of the cursors into the px fields at the end of the
              // method.
              if (apl.DATTN()) return;
              // The right cursor is still on the element used for this run, and rinc2 moves it to
              // the element for the next run.
              rpn += rinc2;
              if((--pcount1) <= 0)break;
            }
          // The left cursor has no step per run: after a run it already sits pcount0 + 1 chars
          // lower, where the next run begins, so only inc3 is added here to reach the next outer
          // block.
          lpn += linc3;
          rpn += rinc3;
          zpn += zinc2;
          if((--pcount2) <= 0)break;
        }
      lfcs.px = lpn;
      rfcs.px = rpn;
      zfcs.px = zpn;
    }

    /// <summary>
    /// Char against char equality folded with and, where the right cursor moves by og1 on every
    /// comparison and the result cursor moves by zinc1 on every stored bit.
    /// </summary>
    internal static void ScexFn1084(ScexState state)
    {
      Apl             apl  = state.Apl;
      ScexFcs       lfcs  = state.lfcs;
      ScexFcs       rfcs  = state.rfcs;
      ScexFcs       zfcs  = state.zfcs;
      var            lpn   = lfcs.px;
      var             rpn   = rfcs.px;
      var            zpn   = zfcs.px;
      // og1 is the right step plus one; with rfcs.inc1 = 2 it is 3, so a run starting at rpn = 10
      // with pcount0 = 1 reads rac[10] and rac[13] and leaves rpn at 16 before rinc2 is added.
      var og1   = rfcs.inc1+1;
      // The result step is also inc1 plus one, so zfcs.inc1 = 0 writes results to consecutive
      // rising indexes.
      var            zinc1 = zfcs.inc1+1;
      var            rinc2 = rfcs.inc2;
      var            zinc2 = zfcs.inc2;
      var            linc3 = lfcs.inc3;
      var            rinc3 = rfcs.inc3;
      var          lac   = (char[])lfcs.c ;
      var          rac   = (char[])rfcs.c ;
      var           zac   = (BoolArray)zfcs.b ;
      bool            comp  ;
      int             lv    ;
      bool            res1  ;
      int             rv    ;
      bool b1, b2;
      int pcount0, pcount1, pcount2;
      ref bool ipfnR = ref state.ipfnR;
      pcount2 = state.pcount2;
      if ((pcount2 > 0))
        for(; ;)
        {
          pcount1 = state.pcount1;
          if ((pcount1 > 0))
            for(; ;)
            {
              lv = Prim.C2I( lac[lpn] ); lpn--;
              // The right cursor moves with every read, unlike the fixed cursor of ScexFn1083, so
              // left and right advance together through the run.
              rv = Prim.C2I( rac[rpn] ); rpn+=og1;
              ipfnR = true;
              comp = lv==rv;
              pcount0 = state.pcount0;
              do
              { b1 = comp;
                lv = Prim.C2I( lac[lpn] ); lpn--;
                rv = Prim.C2I( rac[rpn] ); rpn+=og1;
              ipfnR = true;
              comp = lv==rv;
              b2 = comp;
              ipfnR = false;
              comp = b2 & b1;
              }while ((--pcount0) > 0);
              // Results go forward by zinc1 here rather than backward by one.
              zac[zpn] = comp; zpn+=zinc1;
              // An early return leaves the px fields with the values they had on entry.
              if (apl.DATTN()) return;
              rpn += rinc2;
              if((--pcount1) <= 0)break;
            }
          lpn += linc3;
          rpn += rinc3;
          zpn += zinc2;
          if((--pcount2) <= 0)break;
        }
      lfcs.px = lpn;
      rfcs.px = rpn;
      zfcs.px = zpn;
    }

    /// <summary>
    /// Char against byte inequality folded with and, with the right cursor fixed for each run; the
    /// bit is true only when every left char of the run differs from the one right value.
    /// </summary>
    internal static void ScexFn1085(ScexState state)
    {
      Apl             apl   = state.Apl;
      ScexFcs       lfcs  = state.lfcs;
      ScexFcs       rfcs  = state.rfcs;
      ScexFcs       zfcs  = state.zfcs;
      var            lpn   = lfcs.px;
      var             rpn   = rfcs.px;
      var            zpn   = zfcs.px;
      var            rinc2 = rfcs.inc2;
      var            zinc2 = zfcs.inc2;
      var            linc3 = lfcs.inc3;
      var            rinc3 = rfcs.inc3;
      var          lac   = (char[])lfcs.c ;
      // The right values come from the z field cast to byte[] and are read through Prim.Z2I, so
      // both sides are compared as int.
      var          rac   = (byte[])rfcs.z ;
      var           zac   = (BoolArray)zfcs.b ;
      bool            comp  ;
      int             lv    ;
      bool            res1  ;
      int             rv    ;
      bool b1, b2;
      int pcount0, pcount1, pcount2;
      ref bool ipfnR = ref state.ipfnR;
      pcount2 = state.pcount2;
      if ((pcount2 > 0))
        for(; ;)
        {
          pcount1 = state.pcount1;
          if ((pcount1 > 0))
            for(; ;)
            {
              lv = Prim.C2I( lac[lpn] ); lpn--;
              rv = Prim.Z2I( rac[rpn] );
              ipfnR = true;
              // With pcount0 = 1, left values 5 at lpn and 7 at lpn - 1, and a right value of 7,
              // c0 is true and c1 is false, so the stored bit is false & true, which is false.
              comp = lv!=rv;
              pcount0 = state.pcount0;
              do
              { b1 = comp;
                lv = Prim.C2I( lac[lpn] ); lpn--;
                rv = Prim.Z2I( rac[rpn] );
              ipfnR = true;
              comp = lv!=rv;
              b2 = comp;
              ipfnR = false;
              comp = b2 & b1;
              }while ((--pcount0) > 0);
              zac[zpn] = comp; zpn--;
              // A true result here returns before the cursors are stored into the px fields.
              if (apl.DATTN()) return;
              // rinc2 is the only move of the right cursor in this method, taking it to the next
              // run's value.
              rpn += rinc2;
              if((--pcount1) <= 0)break;
            }
          lpn += linc3;
          rpn += rinc3;
          zpn += zinc2;
          if((--pcount2) <= 0)break;
        }
      lfcs.px = lpn;
      rfcs.px = rpn;
      zfcs.px = zpn;
    }

    /// <summary>
    /// Char against byte inequality folded with and, where left and right cursors both step down by
    /// one, so each run pairs left and right elements position by position.
    /// </summary>
    internal static void ScexFn1086(ScexState state)
    {
      Apl             apl   = state.Apl;
      ScexFcs       lfcs  = state.lfcs;
      ScexFcs       rfcs  = state.rfcs;
      ScexFcs       zfcs  = state.zfcs;
      var            lpn   = lfcs.px;
      var             rpn   = rfcs.px;
      var            zpn   = zfcs.px;
      var            rinc2 = rfcs.inc2;
      var            zinc2 = zfcs.inc2;
      var            linc3 = lfcs.inc3;
      var            rinc3 = rfcs.inc3;
      var          lac   = (char[])lfcs.c ;
      var          rac   = (byte[])rfcs.z ;
      var           zac   = (BoolArray)zfcs.b ;
      bool            comp  ;
      int             lv    ;
      bool            res1  ;
      int             rv    ;
      bool b1, b2;
      int pcount0, pcount1, pcount2;
      ref bool ipfnR = ref state.ipfnR;
      pcount2 = state.pcount2;
      if ((pcount2 > 0))
        for(; ;)
        {
          pcount1 = state.pcount1;
          if ((pcount1 > 0))
            for(; ;)
            {
              lv = Prim.C2I( lac[lpn] ); lpn--;
              // Both cursors drop together, so the k-th comparison of a run pairs lac[lpn - k]
              // with rac[rpn - k] as they stood at the start of the run.
              rv = Prim.Z2I( rac[rpn] ); rpn--;
              ipfnR = true;
              comp = lv!=rv;
              pcount0 = state.pcount0;
              do
              { b1 = comp;
                lv = Prim.C2I( lac[lpn] ); lpn--;
                rv = Prim.Z2I( rac[rpn] ); rpn--;
              ipfnR = true;
              comp = lv!=rv;
              b2 = comp;
              ipfnR = false;
              comp = b2 & b1;
              }while ((--pcount0) > 0);
              zac[zpn] = comp; zpn--;
              if (apl.DATTN()) return;
              // After a run the right cursor is already pcount0 + 1 lower; rinc2 is added on top
              // of that.
              rpn += rinc2;
              if((--pcount1) <= 0)break;
            }
          lpn += linc3;
          rpn += rinc3;
          zpn += zinc2;
          if((--pcount2) <= 0)break;
        }
      lfcs.px = lpn;
      rfcs.px = rpn;
      zfcs.px = zpn;
    }

    /// <summary>
    /// Char against byte inequality folded with and, where the right cursor moves by og1 per
    /// comparison and the result cursor by zinc1 per bit.
    /// </summary>
    internal static void ScexFn1087(ScexState state)
    {
      Apl             apl   = state.Apl;
      ScexFcs       lfcs  = state.lfcs;
      ScexFcs       rfcs  = state.rfcs;
      ScexFcs       zfcs  = state.zfcs;
      var            lpn   = lfcs.px;
      var             rpn   = rfcs.px;
      var            zpn   = zfcs.px;
      // og1 and zinc1 add one to the inc1 steps, so an inc1 of -2 gives a step of -1.
      var og1   = rfcs.inc1+1;
      var            zinc1 = zfcs.inc1+1;
      var            rinc2 = rfcs.inc2;
      var            zinc2 = zfcs.inc2;
      var            linc3 = lfcs.inc3;
      var            rinc3 = rfcs.inc3;
      var          lac   = (char[])lfcs.c ;
      var          rac   = (byte[])rfcs.z ;
      var           zac   = (BoolArray)zfcs.b ;
      bool            comp  ;
      int             lv    ;
      bool            res1  ;
      int             rv    ;
      bool b1, b2;
      int pcount0, pcount1, pcount2;
      ref bool ipfnR = ref state.ipfnR;
      pcount2 = state.pcount2;
      if ((pcount2 > 0))
        for(; ;)
        {
          pcount1 = state.pcount1;
          if ((pcount1 > 0))
            for(; ;)
            {
              lv = Prim.C2I( lac[lpn] ); lpn--;
              // The right cursor moves after every byte it reads, including the first one of a
              // run.
              rv = Prim.Z2I( rac[rpn] ); rpn+=og1;
              ipfnR = true;
              comp = lv!=rv;
              pcount0 = state.pcount0;
              do
              { b1 = comp;
                lv = Prim.C2I( lac[lpn] ); lpn--;
                rv = Prim.Z2I( rac[rpn] ); rpn+=og1;
              ipfnR = true;
              comp = lv!=rv;
              b2 = comp;
              ipfnR = false;
              comp = b2 & b1;
              }while ((--pcount0) > 0);
              // The result moves by zinc1, so its direction follows the sign of zfcs.inc1 + 1.
              zac[zpn] = comp; zpn+=zinc1;
              if (apl.DATTN()) return;
              rpn += rinc2;
              if((--pcount1) <= 0)break;
            }
          lpn += linc3;
          rpn += rinc3;
          zpn += zinc2;
          if((--pcount2) <= 0)break;
        }
      lfcs.px = lpn;
      rfcs.px = rpn;
      zfcs.px = zpn;
    }

    /// <summary>
    /// Char against char inequality folded with and, with both cursors stepping down by one, so the
    /// bit is true only when every pair in the run differs.
    /// </summary>
    internal static void ScexFn1088(ScexState state)
    {
      Apl             apl   = state.Apl;
      ScexFcs       lfcs  = state.lfcs;
      ScexFcs       rfcs  = state.rfcs;
      ScexFcs       zfcs  = state.zfcs;
      var            lpn   = lfcs.px;
      var             rpn   = rfcs.px;
      var            zpn   = zfcs.px;
      var            rinc2 = rfcs.inc2;
      var            zinc2 = zfcs.inc2;
      var            linc3 = lfcs.inc3;
      var            rinc3 = rfcs.inc3;
      var          lac   = (char[])lfcs.c ;
      var          rac   = (char[])rfcs.c ;
      var           zac   = (BoolArray)zfcs.b ;
      bool            comp  ;
      int             lv    ;
      bool            res1  ;
      int             rv    ;
      bool b1, b2;
      int pcount0, pcount1, pcount2;
      ref bool ipfnR = ref state.ipfnR;
      pcount2 = state.pcount2;
      if ((pcount2 > 0))
        for(; ;)
        {
          pcount1 = state.pcount1;
          if ((pcount1 > 0))
            for(; ;)
            {
              lv = Prim.C2I( lac[lpn] ); lpn--;
              // Both operands move down together, making each run a pairwise comparison.
              rv = Prim.C2I( rac[rpn] ); rpn--;
              ipfnR = true;
              comp = lv!=rv;
              pcount0 = state.pcount0;
              do
              { b1 = comp;
                lv = Prim.C2I( lac[lpn] ); lpn--;
                rv = Prim.C2I( rac[rpn] ); rpn--;
              ipfnR = true;
              comp = lv!=rv;
              b2 = comp;
              ipfnR = false;
              // And keeps the bit true only while every pair so far has differed; one equal pair
              // fixes it at false for the rest of the run.
              comp = b2 & b1;
              }while ((--pcount0) > 0);
              zac[zpn] = comp; zpn--;
              if (apl.DATTN()) return;
              rpn += rinc2;
              if((--pcount1) <= 0)break;
            }
          lpn += linc3;
          rpn += rinc3;
          zpn += zinc2;
          if((--pcount2) <= 0)break;
        }
      lfcs.px = lpn;
      rfcs.px = rpn;
      zfcs.px = zpn;
    }

    /// <summary>
    /// Char against char inequality folded with and, with the right cursor fixed for each run, so
    /// the bit is true only when no left char of the run equals that right char.
    /// </summary>
    internal static void ScexFn1089(ScexState state)
    {
      Apl             apl   = state.Apl;
      ScexFcs       lfcs  = state.lfcs;
      ScexFcs       rfcs  = state.rfcs;
      ScexFcs       zfcs  = state.zfcs;
      var            lpn   = lfcs.px;
      var             rpn   = rfcs.px;
      var            zpn   = zfcs.px;
      var            rinc2 = rfcs.inc2;
      var            zinc2 = zfcs.inc2;
      var            linc3 = lfcs.inc3;
      var            rinc3 = rfcs.inc3;
      var          lac   = (char[])lfcs.c ;
      var          rac   = (char[])rfcs.c ;
      var           zac   = (BoolArray)zfcs.b ;
      bool            comp  ;
      int             lv    ;
      bool            res1  ;
      int             rv    ;
      bool b1, b2;
      int pcount0, pcount1, pcount2;
      ref bool ipfnR = ref state.ipfnR;
      pcount2 = state.pcount2;
      if ((pcount2 > 0))
        for(; ;)
        {
          pcount1 = state.pcount1;
          if ((pcount1 > 0))
            for(; ;)
            {
              lv = Prim.C2I( lac[lpn] ); lpn--;
              // The right cursor is not moved here; rinc2 after the run is its only step per run.
              rv = Prim.C2I( rac[rpn] );
              ipfnR = true;
              comp = lv!=rv;
              pcount0 = state.pcount0;
              do
              { b1 = comp;
                lv = Prim.C2I( lac[lpn] ); lpn--;
                rv = Prim.C2I( rac[rpn] );
              ipfnR = true;
              comp = lv!=rv;
              b2 = comp;
              ipfnR = false;
              comp = b2 & b1;
              }while ((--pcount0) > 0);
              // The result cursor moves down one per run and by zinc2 after each middle block.
              zac[zpn] = comp; zpn--;
              if (apl.DATTN()) return;
              rpn += rinc2;
              if((--pcount1) <= 0)break;
            }
          lpn += linc3;
          rpn += rinc3;
          zpn += zinc2;
          if((--pcount2) <= 0)break;
        }
      lfcs.px = lpn;
      rfcs.px = rpn;
      zfcs.px = zpn;
    }

    /// <summary>
    /// Char against char inequality folded with and, where the right cursor moves by og1 per
    /// comparison and results are written at steps of zinc1.
    /// </summary>
    internal static void ScexFn1090(ScexState state)
    {
      Apl             apl   = state.Apl;
      ScexFcs       lfcs  = state.lfcs;
      ScexFcs       rfcs  = state.rfcs;
      ScexFcs       zfcs  = state.zfcs;
      var            lpn   = lfcs.px;
      var             rpn   = rfcs.px;
      var            zpn   = zfcs.px;
      var og1   = rfcs.inc1+1;
      var            zinc1 = zfcs.inc1+1;
      var            rinc2 = rfcs.inc2;
      var            zinc2 = zfcs.inc2;
      var            linc3 = lfcs.inc3;
      var            rinc3 = rfcs.inc3;
      var          lac   = (char[])lfcs.c ;
      var          rac   = (char[])rfcs.c ;
      var           zac   = (BoolArray)zfcs.b ;
      bool            comp  ;
      int             lv    ;
      bool            res1  ;
      int             rv    ;
      bool b1, b2;
      int pcount0, pcount1, pcount2;
      ref bool ipfnR = ref state.ipfnR;
      pcount2 = state.pcount2;
      if ((pcount2 > 0))
        for(; ;)
        {
          pcount1 = state.pcount1;
          if ((pcount1 > 0))
            for(; ;)
            {
              lv = Prim.C2I( lac[lpn] ); lpn--;
              // With og1 = 1 (inc1 = 0) the right cursor rises while the left one falls, pairing
              // the run's left chars in reverse order against the right chars.
              rv = Prim.C2I( rac[rpn] ); rpn+=og1;
              ipfnR = true;
              comp = lv!=rv;
              pcount0 = state.pcount0;
              do
              { b1 = comp;
                lv = Prim.C2I( lac[lpn] ); lpn--;
                rv = Prim.C2I( rac[rpn] ); rpn+=og1;
              ipfnR = true;
              comp = lv!=rv;
              b2 = comp;
              ipfnR = false;
              comp = b2 & b1;
              }while ((--pcount0) > 0);
              // zinc1 is applied per result; zinc2 is added only after the whole middle loop.
              zac[zpn] = comp; zpn+=zinc1;
              if (apl.DATTN()) return;
              rpn += rinc2;
              if((--pcount1) <= 0)break;
            }
          lpn += linc3;
          rpn += rinc3;
          zpn += zinc2;
          if((--pcount2) <= 0)break;
        }
      lfcs.px = lpn;
      rfcs.px = rpn;
      zfcs.px = zpn;
    }

    /// <summary>
    /// Char against byte equality folded with or, with the right cursor fixed for each run, so the
    /// bit is true when any left char of the run equals the right value.
    /// </summary>
    internal static void ScexFn1091(ScexState state)
    {
      Apl             apl   = state.Apl;
      ScexFcs       lfcs  = state.lfcs;
      ScexFcs       rfcs  = state.rfcs;
      ScexFcs       zfcs  = state.zfcs;
      var            lpn   = lfcs.px;
      var             rpn   = rfcs.px;
      var            zpn   = zfcs.px;
      var            rinc2 = rfcs.inc2;
      var            zinc2 = zfcs.inc2;
      var            linc3 = lfcs.inc3;
      var            rinc3 = rfcs.inc3;
      var          lac   = (char[])lfcs.c ;
      var          rac   = (byte[])rfcs.z ;
      var           zac   = (BoolArray)zfcs.b ;
      bool            comp  ;
      int             lv    ;
      bool            res1  ;
      int             rv    ;
      bool b1, b2;
      int pcount0, pcount1, pcount2;
      ref bool ipfnR = ref state.ipfnR;
      pcount2 = state.pcount2;
      if ((pcount2 > 0))
        for(; ;)
        {
          pcount1 = state.pcount1;
          if ((pcount1 > 0))
            for(; ;)
            {
              lv = Prim.C2I( lac[lpn] ); lpn--;
              // The byte is converted with Prim.Z2I so it is compared as an int with the converted
              // left char.
              rv = Prim.Z2I( rac[rpn] );
              ipfnR = true;
              comp = lv==rv;
              pcount0 = state.pcount0;
              do
              { b1 = comp;
                lv = Prim.C2I( lac[lpn] ); lpn--;
                rv = Prim.Z2I( rac[rpn] );
              ipfnR = true;
              comp = lv==rv;
              b2 = comp;
              ipfnR = false;
              // Or keeps the bit true once any comparison is true; with comparisons false, true,
              // false the fold gives false | (true | false), which is true.
              comp = b2 | b1;
              }while ((--pcount0) > 0);
              zac[zpn] = comp; zpn--;
              // Returning here leaves the px fields unchanged, since the store into them comes
              // after the loops.
              if (apl.DATTN()) return;
              rpn += rinc2;
              if((--pcount1) <= 0)break;
            }
          lpn += linc3;
          rpn += rinc3;
          zpn += zinc2;
          if((--pcount2) <= 0)break;
        }
      lfcs.px = lpn;
      rfcs.px = rpn;
      zfcs.px = zpn;
    }

    /// <summary>
    /// Char against byte equality folded with or, with both cursors stepping down by one, so the
    /// bit is true when any aligned pair in the run matches.
    /// </summary>
    internal static void ScexFn1092(ScexState state)
    {
      Apl             apl   = state.Apl;
      ScexFcs       lfcs  = state.lfcs;
      ScexFcs       rfcs  = state.rfcs;
      ScexFcs       zfcs  = state.zfcs;
      var            lpn   = lfcs.px;
      var             rpn   = rfcs.px;
      var            zpn   = zfcs.px;
      var            rinc2 = rfcs.inc2;
      var            zinc2 = zfcs.inc2;
      var            linc3 = lfcs.inc3;
      var            rinc3 = rfcs.inc3;
      var          lac   = (char[])lfcs.c ;
      var          rac   = (byte[])rfcs.z ;
      var           zac   = (BoolArray)zfcs.b ;
      bool            comp  ;
      int             lv    ;
      bool            res1  ;
      int             rv    ;
      bool b1, b2;
      int pcount0, pcount1, pcount2;
      ref bool ipfnR = ref state.ipfnR;
      pcount2 = state.pcount2;
      if ((pcount2 > 0))
        for(; ;)
        {
          pcount1 = state.pcount1;
          if ((pcount1 > 0))
            for(; ;)
            {
              lv = Prim.C2I( lac[lpn] ); lpn--;
              // The right cursor falls with the left one, so each comparison is between elements
              // at the same offset from the start of the run.
              rv = Prim.Z2I( rac[rpn] ); rpn--;
              ipfnR = true;
              comp = lv==rv;
              pcount0 = state.pcount0;
              do
              { b1 = comp;
                lv = Prim.C2I( lac[lpn] ); lpn--;
                rv = Prim.Z2I( rac[rpn] ); rpn--;
              ipfnR = true;
              comp = lv==rv;
              b2 = comp;
              ipfnR = false;
              // Or folding means the first equal pair settles the bit as true, though every
              // comparison of the run is still made.
              comp = b2 | b1;
              }while ((--pcount0) > 0);
              zac[zpn] = comp; zpn--;
              if (apl.DATTN()) return;
              rpn += rinc2;
              if((--pcount1) <= 0)break;
            }
          lpn += linc3;
          rpn += rinc3;
          zpn += zinc2;
          if((--pcount2) <= 0)break;
        }
      lfcs.px = lpn;
      rfcs.px = rpn;
      zfcs.px = zpn;
    }

    /// <summary>
    /// Char against byte equality folded with or, where the right cursor moves by og1 per
    /// comparison and results are written at steps of zinc1.
    /// </summary>
    internal static void ScexFn1093(ScexState state)
    {
      Apl             apl   = state.Apl;
      ScexFcs       lfcs  = state.lfcs;
      ScexFcs       rfcs  = state.rfcs;
      ScexFcs       zfcs  = state.zfcs;
      var            lpn   = lfcs.px;
      var             rpn   = rfcs.px;
      var            zpn   = zfcs.px;
      var og1   = rfcs.inc1+1;
      var            zinc1 = zfcs.inc1+1;
      var            rinc2 = rfcs.inc2;
      var            zinc2 = zfcs.inc2;
      var            linc3 = lfcs.inc3;
      var            rinc3 = rfcs.inc3;
      var          lac   = (char[])lfcs.c ;
      var          rac   = (byte[])rfcs.z ;
      var           zac   = (BoolArray)zfcs.b ;
      bool            comp  ;
      int             lv    ;
      bool            res1  ;
      int             rv    ;
      bool b1, b2;
      int pcount0, pcount1, pcount2;
      ref bool ipfnR = ref state.ipfnR;
      pcount2 = state.pcount2;
      if ((pcount2 > 0))
        for(; ;)
        {
          pcount1 = state.pcount1;
          if ((pcount1 > 0))
            for(; ;)
            {
              lv = Prim.C2I( lac[lpn] ); lpn--;
              // og1 is fixed for the whole call, so every comparison in every run moves the right
              // cursor by the same amount.
              rv = Prim.Z2I( rac[rpn] ); rpn+=og1;
              ipfnR = true;
              comp = lv==rv;
              pcount0 = state.pcount0;
              do
              { b1 = comp;
                lv = Prim.C2I( lac[lpn] ); lpn--;
                rv = Prim.Z2I( rac[rpn] ); rpn+=og1;
              ipfnR = true;
              comp = lv==rv;
              b2 = comp;
              ipfnR = false;
              comp = b2 | b1;
              }while ((--pcount0) > 0);
              // Results step by zinc1, taken from zfcs.inc1 plus one when the method starts.
              zac[zpn] = comp; zpn+=zinc1;
              if (apl.DATTN()) return;
              rpn += rinc2;
              if((--pcount1) <= 0)break;
            }
          lpn += linc3;
          rpn += rinc3;
          zpn += zinc2;
          if((--pcount2) <= 0)break;
        }
      lfcs.px = lpn;
      rfcs.px = rpn;
      zfcs.px = zpn;
    }

    /// <summary>
    /// Char against char equality folded with or, both cursors stepping down by one; the bit is
    /// true when any pair in the run is equal.
    /// </summary>
    internal static void ScexFn1094(ScexState state)
    {
      Apl             apl   = state.Apl;
      ScexFcs       lfcs  = state.lfcs;
      ScexFcs       rfcs  = state.rfcs;
      ScexFcs       zfcs  = state.zfcs;
      var            lpn   = lfcs.px;
      var             rpn   = rfcs.px;
      var            zpn   = zfcs.px;
      var            rinc2 = rfcs.inc2;
      var            zinc2 = zfcs.inc2;
      var            linc3 = lfcs.inc3;
      var            rinc3 = rfcs.inc3;
      var          lac   = (char[])lfcs.c ;
      var          rac   = (char[])rfcs.c ;
      var           zac   = (BoolArray)zfcs.b ;
      bool            comp  ;
      int             lv    ;
      bool            res1  ;
      int             rv    ;
      bool b1, b2;
      int pcount0, pcount1, pcount2;
      ref bool ipfnR = ref state.ipfnR;
      pcount2 = state.pcount2;
      if ((pcount2 > 0))
        for(; ;)
        {
          pcount1 = state.pcount1;
          if ((pcount1 > 0))
            for(; ;)
            {
              lv = Prim.C2I( lac[lpn] ); lpn--;
              // Moving the right cursor here, unlike ScexFn1095, pairs each left char with its own
              // right char.
              rv = Prim.C2I( rac[rpn] ); rpn--;
              ipfnR = true;
              comp = lv==rv;
              pcount0 = state.pcount0;
              do
              { b1 = comp;
                lv = Prim.C2I( lac[lpn] ); lpn--;
                rv = Prim.C2I( rac[rpn] ); rpn--;
              ipfnR = true;
              comp = lv==rv;
              b2 = comp;
              ipfnR = false;
              // For pcount0 = 2 the run has three pairs and the bit is c2 | (c1 | c0).
              comp = b2 | b1;
              }while ((--pcount0) > 0);
              zac[zpn] = comp; zpn--;
              if (apl.DATTN()) return;
              rpn += rinc2;
              if((--pcount1) <= 0)break;
            }
          lpn += linc3;
          rpn += rinc3;
          zpn += zinc2;
          if((--pcount2) <= 0)break;
        }
      lfcs.px = lpn;
      rfcs.px = rpn;
      zfcs.px = zpn;
    }

    /// <summary>
    /// Char against char equality folded with or, with the right cursor fixed for each run, so the
    /// bit is true when the right char appears anywhere in the run of left chars.
    /// </summary>
    internal static void ScexFn1095(ScexState state)
    {
      Apl             apl   = state.Apl;
      ScexFcs       lfcs  = state.lfcs;
      ScexFcs       rfcs  = state.rfcs;
      ScexFcs       zfcs  = state.zfcs;
      var            lpn   = lfcs.px;
      var             rpn   = rfcs.px;
      var            zpn   = zfcs.px;
      var            rinc2 = rfcs.inc2;
      var            zinc2 = zfcs.inc2;
      var            linc3 = lfcs.inc3;
      var            rinc3 = rfcs.inc3;
      var          lac   = (char[])lfcs.c ;
      var          rac   = (char[])rfcs.c ;
      var           zac   = (BoolArray)zfcs.b ;
      bool            comp  ;
      int             lv    ;
      bool            res1  ;
      int             rv    ;
      bool b1, b2;
      int pcount0, pcount1, pcount2;
      ref bool ipfnR = ref state.ipfnR;
      pcount2 = state.pcount2;
      if ((pcount2 > 0))
        for(; ;)
        {
          pcount1 = state.pcount1;
          if ((pcount1 > 0))
            for(; ;)
            {
              lv = Prim.C2I( lac[lpn] ); lpn--;
              // The same right char is read again on every comparison, since rpn moves only by
              // rinc2 after each run.
              rv = Prim.C2I( rac[rpn] );
              ipfnR = true;
              comp = lv==rv;
              pcount0 = state.pcount0;
              do
              { b1 = comp;
                lv = Prim.C2I( lac[lpn] ); lpn--;
                rv = Prim.C2I( rac[rpn] );
              ipfnR = true;
              comp = lv==rv;
              b2 = comp;
              ipfnR = false;
              comp = b2 | b1;
              }while ((--pcount0) > 0);
              // One bit per run, written at falling indexes.
              zac[zpn] = comp; zpn--;
              if (apl.DATTN()) return;
              rpn += rinc2;
              if((--pcount1) <= 0)break;
            }
          lpn += linc3;
          rpn += rinc3;
          zpn += zinc2;
          if((--pcount2) <= 0)break;
        }
      lfcs.px = lpn;
      rfcs.px = rpn;
      zfcs.px = zpn;
    }

    /// <summary>
    /// Char against char equality folded with or, where the right cursor moves by og1 per
    /// comparison and the result cursor by zinc1 per bit.
    /// </summary>
    internal static void ScexFn1096(ScexState state)
    {
      Apl             apl   = state.Apl;
      ScexFcs       lfcs  = state.lfcs;
      ScexFcs       rfcs  = state.rfcs;
      ScexFcs       zfcs  = state.zfcs;
      var            lpn   = lfcs.px;
      var             rpn   = rfcs.px;
      var            zpn   = zfcs.px;
      var og1   = rfcs.inc1+1;
      var            zinc1 = zfcs.inc1+1;
      var            rinc2 = rfcs.inc2;
      var            zinc2 = zfcs.inc2;
      var            linc3 = lfcs.inc3;
      var            rinc3 = rfcs.inc3;
      var          lac   = (char[])lfcs.c ;
      var          rac   = (char[])rfcs.c ;
      var           zac   = (BoolArray)zfcs.b ;
      bool            comp  ;
      int             lv    ;
      bool            res1  ;
      int             rv    ;
      bool b1, b2;
      int pcount0, pcount1, pcount2;
      ref bool ipfnR = ref state.ipfnR;
      pcount2 = state.pcount2;
      if ((pcount2 > 0))
        for(; ;)
        {
          pcount1 = state.pcount1;
          if ((pcount1 > 0))
            for(; ;)
            {
              lv = Prim.C2I( lac[lpn] ); lpn--;
              // The first read of the run already moves the right cursor by og1, so the fold loop
              // starts on the next right element.
              rv = Prim.C2I( rac[rpn] ); rpn+=og1;
              ipfnR = true;
              comp = lv==rv;
              pcount0 = state.pcount0;
              do
              { b1 = comp;
                lv = Prim.C2I( lac[lpn] ); lpn--;
                rv = Prim.C2I( rac[rpn] ); rpn+=og1;
              ipfnR = true;
              comp = lv==rv;
              b2 = comp;
              ipfnR = false;
              comp = b2 | b1;
              }while ((--pcount0) > 0);
              // zinc1 moves the result cursor to the next bit; zinc2 is added only at the end of
              // each middle block.
              zac[zpn] = comp; zpn+=zinc1;
              if (apl.DATTN()) return;
              rpn += rinc2;
              if((--pcount1) <= 0)break;
            }
          lpn += linc3;
          rpn += rinc3;
          zpn += zinc2;
          if((--pcount2) <= 0)break;
        }
      lfcs.px = lpn;
      rfcs.px = rpn;
      zfcs.px = zpn;
    }

    /// <summary>
    /// Char against byte inequality folded with or, with the right cursor fixed for each run, so
    /// the bit is false only when every left char of the run equals the right value.
    /// </summary>
    internal static void ScexFn1097(ScexState state)
    {
      Apl             apl   = state.Apl;
      ScexFcs       lfcs  = state.lfcs;
      ScexFcs       rfcs  = state.rfcs;
      ScexFcs       zfcs  = state.zfcs;
      var            lpn   = lfcs.px;
      var             rpn   = rfcs.px;
      var            zpn   = zfcs.px;
      var            rinc2 = rfcs.inc2;
      var            zinc2 = zfcs.inc2;
      var            linc3 = lfcs.inc3;
      var            rinc3 = rfcs.inc3;
      var          lac   = (char[])lfcs.c ;
      var          rac   = (byte[])rfcs.z ;
      var           zac   = (BoolArray)zfcs.b ;
      bool            comp  ;
      int             lv    ;
      bool            res1  ;
      int             rv    ;
      bool b1, b2;
      int pcount0, pcount1, pcount2;
      ref bool ipfnR = ref state.ipfnR;
      pcount2 = state.pcount2;
      if ((pcount2 > 0))
        for(; ;)
        {
          pcount1 = state.pcount1;
          if ((pcount1 > 0))
            for(; ;)
            {
              lv = Prim.C2I( lac[lpn] ); lpn--;
              // Prim.Z2I converts the byte so the comparison with the converted left char is
              // between ints.
              rv = Prim.Z2I( rac[rpn] );
              ipfnR = true;
              comp = lv!=rv;
              pcount0 = state.pcount0;
              do
              { b1 = comp;
                lv = Prim.C2I( lac[lpn] ); lpn--;
                rv = Prim.Z2I( rac[rpn] );
              ipfnR = true;
              comp = lv!=rv;
              b2 = comp;
              ipfnR = false;
              // Or of inequalities: comparisons false, false, true give true, and the bit is false
              // only when all of them are false.
              comp = b2 | b1;
              }while ((--pcount0) > 0);
              zac[zpn] = comp; zpn--;
              if (apl.DATTN()) return;
              rpn += rinc2;
              if((--pcount1) <= 0)break;
            }
          lpn += linc3;
          rpn += rinc3;
          zpn += zinc2;
          if((--pcount2) <= 0)break;
        }
      lfcs.px = lpn;
      rfcs.px = rpn;
      zfcs.px = zpn;
    }

    /// <summary>
    /// Char against byte inequality folded with or, both cursors stepping down by one, so the bit
    /// is true when any aligned pair in the run differs.
    /// </summary>
    internal static void ScexFn1098(ScexState state)
    {
      Apl             apl   = state.Apl;
      ScexFcs       lfcs  = state.lfcs;
      ScexFcs       rfcs  = state.rfcs;
      ScexFcs       zfcs  = state.zfcs;
      var            lpn   = lfcs.px;
      var             rpn   = rfcs.px;
      var            zpn   = zfcs.px;
      var            rinc2 = rfcs.inc2;
      var            zinc2 = zfcs.inc2;
      var            linc3 = lfcs.inc3;
      var            rinc3 = rfcs.inc3;
      var          lac   = (char[])lfcs.c ;
      var          rac   = (byte[])rfcs.z ;
      var           zac   = (BoolArray)zfcs.b ;
      bool            comp  ;
      int             lv    ;
      bool            res1  ;
      int             rv    ;
      bool b1, b2;
      int pcount0, pcount1, pcount2;
      ref bool ipfnR = ref state.ipfnR;
      pcount2 = state.pcount2;
      if ((pcount2 > 0))
        for(; ;)
        {
          pcount1 = state.pcount1;
          if ((pcount1 > 0))
            for(; ;)
            {
              lv = Prim.C2I( lac[lpn] ); lpn--;
              // Both cursors drop by one per comparison, so a run consumes pcount0 + 1 elements
              // from each side.
              rv = Prim.Z2I( rac[rpn] ); rpn--;
              ipfnR = true;
              comp = lv!=rv;
              pcount0 = state.pcount0;
              do
              { b1 = comp;
                lv = Prim.C2I( lac[lpn] ); lpn--;
                rv = Prim.Z2I( rac[rpn] ); rpn--;
              ipfnR = true;
              comp = lv!=rv;
              b2 = comp;
              ipfnR = false;
              // The fold order is new | old, and for or this gives the same bit as old | new.
              comp = b2 | b1;
              }while ((--pcount0) > 0);
              zac[zpn] = comp; zpn--;
              // An early return here skips the store into the px fields below.
              if (apl.DATTN()) return;
              rpn += rinc2;
              if((--pcount1) <= 0)break;
            }
          lpn += linc3;
          rpn += rinc3;
          zpn += zinc2;
          if((--pcount2) <= 0)break;
        }
      // The final cursors are stored into the px fields so the positions reached by these loops
      // are kept in the ScexFcs objects.
      lfcs.px = lpn;
      rfcs.px = rpn;
      zfcs.px = zpn;
    }
}
