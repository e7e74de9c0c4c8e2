/*
 * Compiled kernels that compare integer left items with integer, floating or boolean right items
 * and write boolean results, either one comparison per result or a run of comparisons folded into
 * one result. Every kernel copies the positions (px) of the left, right and result cursors from
 * the shared state into locals, then walks pcount2 groups of pcount1 results. After every result
 * and every group, each cursor adds its own stride. The greater-or-equal kernels fold a run with
 * OR, the equal and not-equal kernels with AND. The shared ipfnR flag is raised before each
 * comparison and lowered after each fold step, papl.DATTN() is polled after every result, and the
 * advanced positions are stored back only when the loops finish.
 */
using BrideTo.Data;
using BrideTo.Core;


namespace BrideTo.Scex
{
  #pragma warning disable CS8981

  public partial class ScexFns
  {
    /// <summary>
    /// Greater-or-equal of int against int, folded with OR, so a result is true when any compared
    /// pair has left &gt;= right. apx is not moved inside a group, so one left item is compared
    /// with a run walked backwards through the right array. With pcount0 = 3 a result comes from 1
    /// + 3 = 4 pairs. With pcount0 of 0 or 1 the do loop still runs once, giving 2 pairs.
    /// </summary>
    internal static void ScexFn656 (BrideTo.Core.Scex.ScexState state)
    {
      BrideTo.Core.Apl papl = state.Apl;

      BrideTo.Core.ScexFcs alfcs = state.lfcs;    int apx = alfcs.px;
      BrideTo.Core.ScexFcs arfcs = state.rfcs;    int bpx = arfcs.px;
      BrideTo.Core.ScexFcs azfcs = state.zfcs;    int cpx = azfcs.px;
      int arinc2 = arfcs.inc2,    cinc2 = azfcs.inc2,    alinc3 = alfcs.inc3,    rinc3 = arfcs.inc3;
      int[] ai = alfcs.i;
      int[] bi = arfcs.i;
      BoolArray cb = azfcs.b;
      bool bool1, odd;
      int int1, int2, c;

      ref bool ipfnR = ref state.ipfnR;
      c = state.pcount2;
      // Runs pcount2 groups; a count of zero or less skips straight to the write-back, which then
      // stores the entry positions unchanged.
      while (--c >= 0)
      {
        for (int a = state.pcount1; --a >= 0; )
        {
          // The first pair seeds bool1 before the run loop, so every result covers at least one
          // more pair after this one.
          int1 = ai[apx];
          int2 = bi[bpx];
          bpx--;
          ipfnR = true;
          bool1 = int1 >= int2;
          // pcount0 is re-read for each result, so every result in the call uses a run of the same
          // length.
          int z = state.pcount0;
          do
          {
            // odd carries the result so far; the new comparison is computed first and then ORed
            // with it, so every pair of the run is read even after a true result.
            odd = bool1;
            int1 = ai[apx];
            int2 = bi[bpx];
            bpx--;
            ipfnR = true;
            bool1 = int1 >= int2;
            // ipfnR is lowered after each fold step and raised again before the next comparison,
            // so it ends a run lowered.
            ipfnR = false;
            bool1 = bool1 || odd;
          }
          while (--z > 0);
          cb[cpx] = bool1;
          cpx--;

          // Polled after every stored result; returning here skips the write-back at the end, so
          // the three cursors keep the positions they had on entry.
          if (papl.DATTN ()) return;

          // Step between results of one group; the left position changes only between groups,
          // through alinc3 below.
          bpx += arinc2;
        }
        // Group strides: after pcount1 results the left and right cursors take their inc3 step and
        // the result cursor its inc2 step.
        apx += alinc3;
        bpx += rinc3;
        cpx += cinc2;
      }
      alfcs.px = apx;
      arfcs.px = bpx;
      azfcs.px = cpx;

    }

    /// <summary>
    /// Greater-or-equal of int against int with no fold: one pair per result. The left cursor moves
    /// back one item per result. The right and result cursors move forward by inc1 + 1; for inc1 =
    /// 2 that is 3 items. The right cursor also adds arinc2 after each result. ipfnR is raised
    /// before each comparison and is never lowered here.
    /// </summary>
    internal static void ScexFn657 (BrideTo.Core.Scex.ScexState state)
    {
      BrideTo.Core.Apl papl = state.Apl;

      BrideTo.Core.ScexFcs alfcs = state.lfcs;    int apx = alfcs.px;
      BrideTo.Core.ScexFcs arfcs = state.rfcs;    int bpx = arfcs.px;
      BrideTo.Core.ScexFcs azfcs = state.zfcs;    int cpx = azfcs.px;
      // The inc1 + 1 steps are computed once before the loops; they take the place of the single
      // backward step used by ScexFn656.
      int arinc1p = arfcs.inc1 + 1,    cinc1p = azfcs.inc1 + 1,    arinc2 = arfcs.inc2,    cinc2 = azfcs.inc2,    alinc3 = alfcs.inc3,    rinc3 = arfcs.inc3;
      int[] ai = alfcs.i;
      int[] bi = arfcs.i;
      BoolArray cb = azfcs.b;
      int int1, int2;
      bool bool1;
      int a, c;

      ref bool ipfnR = ref state.ipfnR;
      c = state.pcount2;
      while (--c >= 0)
      {
        for (a = state.pcount1; --a >= 0; )
        {
          int1 = ai[apx];
          apx--;
          int2 = bi[bpx];
          bpx += arinc1p;
          ipfnR = true;
          bool1 = int1 >= int2;
          cb[cpx] = bool1;
          cpx += cinc1p;

          // Same attention check as in ScexFn656: an early return leaves the cursor positions as
          // they were on entry.
          if (papl.DATTN ()) return;
          bpx += arinc2;
        }
        apx += alinc3;
        bpx += rinc3;
        cpx += cinc2;
      }
      alfcs.px = apx;
      arfcs.px = bpx;
      azfcs.px = cpx;

    }

    /// <summary>
    /// Same OR-folded greater-or-equal as ScexFn656, except the right cursor walks forward by
    /// arinc1p per pair instead of back by one, and the result cursor moves by cinc1p per result.
    /// The left item again stays fixed within a group.
    /// </summary>
    internal static void ScexFn658 (BrideTo.Core.Scex.ScexState state)
    {
      BrideTo.Core.Apl papl = state.Apl;

      BrideTo.Core.ScexFcs alfcs = state.lfcs;    int apx = alfcs.px;
      BrideTo.Core.ScexFcs arfcs = state.rfcs;    int bpx = arfcs.px;
      BrideTo.Core.ScexFcs azfcs = state.zfcs;    int cpx = azfcs.px;
      int arinc1p = arfcs.inc1 + 1,    cinc1p = azfcs.inc1 + 1,    arinc2 = arfcs.inc2,    cinc2 = azfcs.inc2,    alinc3 = alfcs.inc3,    rinc3 = arfcs.inc3;
      int[] ai = alfcs.i;
      int[] bi = arfcs.i;
      BoolArray cb = azfcs.b;
      bool bool1, odd;
      int int1, int2, c;

      ref bool ipfnR = ref state.ipfnR;
      c = state.pcount2;
      while (--c >= 0)
      {
        for (int a = state.pcount1; --a >= 0; )
        {
          int1 = ai[apx];
          int2 = bi[bpx];
          bpx += arinc1p;
          ipfnR = true;
          bool1 = int1 >= int2;
          int z = state.pcount0;
          do
          {
            odd = bool1;
            int1 = ai[apx];
            int2 = bi[bpx];
            bpx += arinc1p;
            ipfnR = true;
            bool1 = int1 >= int2;
            ipfnR = false;
            // OR fold: the result becomes true once any pair of the run has int1 >= int2, and
            // stays true for the rest of the run.
            bool1 = bool1 || odd;
          }
          while (--z > 0);
          cb[cpx] = bool1;
          cpx += cinc1p;

          if (papl.DATTN ()) return;

          // arinc2 is added on top of the per-pair arinc1p steps before the next result starts its
          // run.
          bpx += arinc2;
        }
        apx += alinc3;
        bpx += rinc3;
        cpx += cinc2;
      }
      alfcs.px = apx;
      arfcs.px = bpx;
      azfcs.px = cpx;

    }

    internal static void ScexFn659 (BrideTo.Core.Scex.ScexState state)
    {
      BrideTo.Core.Apl papl = state.Apl;

      // QuadCT is read once into ct, so every comparison in this call uses the same tolerance.
      double ct = papl.QuadCT;
      BrideTo.Core.ScexFcs alfcs = state.lfcs;    int apx = alfcs.px;
      BrideTo.Core.ScexFcs arfcs = state.rfcs;    int bpx = arfcs.px;
      BrideTo.Core.ScexFcs azfcs = state.zfcs;    int cpx = azfcs.px;
      int arinc2 = arfcs.inc2,    cinc2 = azfcs.inc2,    alinc3 = alfcs.inc3,    rinc3 = arfcs.inc3;
      int[] ai = alfcs.i;
      double[] bd = arfcs.d;
      BoolArray cb = azfcs.b;
      double double1, double2;
      bool bool1;
      int a, c;

      ref bool ipfnR = ref state.ipfnR;
      c = state.pcount2;
      while (--c >= 0)
      {
        for (a = state.pcount1; --a >= 0; )
        {
          double1 = Prim.ToDouble(ai[apx]);
          apx--;
          double2 = bd[bpx];
          bpx--;
          ipfnR = true;
          bool1 = Num.qctcomp (double1, double2, ct) >= 0;
          cb[cpx] = bool1;
          cpx--;

          // After each result: the attention check, then the right cursor's arinc2 step.
          if (papl.DATTN ()) return;

          bpx += arinc2;
        }
        apx += alinc3;
        bpx += rinc3;
        cpx += cinc2;
      }
      alfcs.px = apx;
      arfcs.px = bpx;
      azfcs.px = cpx;

    }

    /// <summary>
    /// OR-folded form of ScexFn659: one left item per group is compared against backward runs of
    /// doubles, each pair tested with Num.qctcomp and ct and ORed into the result.
    /// </summary>
    internal static void ScexFn660 (BrideTo.Core.Scex.ScexState state)
    {
      BrideTo.Core.Apl papl = state.Apl;

      double ct = papl.QuadCT;
      BrideTo.Core.ScexFcs alfcs = state.lfcs;    int apx = alfcs.px;
      BrideTo.Core.ScexFcs arfcs = state.rfcs;    int bpx = arfcs.px;
      BrideTo.Core.ScexFcs azfcs = state.zfcs;    int cpx = azfcs.px;
      int arinc2 = arfcs.inc2,    cinc2 = azfcs.inc2,    alinc3 = alfcs.inc3,    rinc3 = arfcs.inc3;
      int[] ai = alfcs.i;
      double[] bd = arfcs.d;
      BoolArray cb = azfcs.b;
      bool bool1, odd;
      double double1, double2;
      int c;

      ref bool ipfnR = ref state.ipfnR;
      c = state.pcount2;
      while (--c >= 0)
      {
        for (int a = state.pcount1; --a >= 0; )
        {
          double1 = Prim.ToDouble(ai[apx]);
          double2 = bd[bpx];
          bpx--;
          ipfnR = true;
          // Seed pair of the run; a qctcomp result of zero or more marks it true.
          bool1 = Num.qctcomp (double1, double2, ct) >= 0;
          int z = state.pcount0;
          do
          {
            odd = bool1;
            double1 = Prim.ToDouble(ai[apx]);
            double2 = bd[bpx];
            bpx--;
            ipfnR = true;
            bool1 = Num.qctcomp (double1, double2, ct) >= 0;
            ipfnR = false;
            // OR fold as in ScexFn656: the tolerant test is done for every pair, then combined
            // with the result so far.
            bool1 = bool1 || odd;
          }
          while (--z > 0);
          cb[cpx] = bool1;
          cpx--;

          if (papl.DATTN ()) return;

          bpx += arinc2;
        }
        apx += alinc3;
        bpx += rinc3;
        cpx += cinc2;
      }
      alfcs.px = apx;
      arfcs.px = bpx;
      azfcs.px = cpx;

    }

    /// <summary>
    /// Tolerant int-against-double greater-or-equal, one pair per result. The left cursor moves
    /// back one item, and the right and result cursors move forward by inc1 + 1.
    /// </summary>
    internal static void ScexFn661 (BrideTo.Core.Scex.ScexState state)
    {
      BrideTo.Core.Apl papl = state.Apl;

      double ct = papl.QuadCT;
      BrideTo.Core.ScexFcs alfcs = state.lfcs;    int apx = alfcs.px;
      BrideTo.Core.ScexFcs arfcs = state.rfcs;    int bpx = arfcs.px;
      BrideTo.Core.ScexFcs azfcs = state.zfcs;    int cpx = azfcs.px;
      int arinc1p = arfcs.inc1 + 1,    cinc1p = azfcs.inc1 + 1,    arinc2 = arfcs.inc2,    cinc2 = azfcs.inc2,    alinc3 = alfcs.inc3,    rinc3 = arfcs.inc3;
      int[] ai = alfcs.i;
      double[] bd = arfcs.d;
      BoolArray cb = azfcs.b;
      double double1, double2;
      bool bool1;
      int a, c;

      ref bool ipfnR = ref state.ipfnR;
      c = state.pcount2;
      while (--c >= 0)
      {
        for (a = state.pcount1; --a >= 0; )
        {
          double1 = Prim.ToDouble(ai[apx]);
          apx--;
          double2 = bd[bpx];
          bpx += arinc1p;
          ipfnR = true;
          bool1 = Num.qctcomp (double1, double2, ct) >= 0;
          cb[cpx] = bool1;
          cpx += cinc1p;

          // Returns before the write-back when attention is signalled, as in the other kernels.
          if (papl.DATTN ()) return;

          bpx += arinc2;
        }
        apx += alinc3;
        bpx += rinc3;
        cpx += cinc2;
      }
      alfcs.px = apx;
      arfcs.px = bpx;
      azfcs.px = cpx;

    }

    /// <summary>
    /// OR-folded tolerant greater-or-equal with forward right runs: like ScexFn660, but bpx moves
    /// by arinc1p per pair and cpx by cinc1p per result. The left item stays fixed within a group.
    /// </summary>
    internal static void ScexFn662 (BrideTo.Core.Scex.ScexState state)
    {
      BrideTo.Core.Apl papl = state.Apl;

      double ct = papl.QuadCT;
      BrideTo.Core.ScexFcs alfcs = state.lfcs;    int apx = alfcs.px;
      BrideTo.Core.ScexFcs arfcs = state.rfcs;    int bpx = arfcs.px;
      BrideTo.Core.ScexFcs azfcs = state.zfcs;    int cpx = azfcs.px;
      int arinc1p = arfcs.inc1 + 1,    cinc1p = azfcs.inc1 + 1,    arinc2 = arfcs.inc2,    cinc2 = azfcs.inc2,    alinc3 = alfcs.inc3,    rinc3 = arfcs.inc3;
      int[] ai = alfcs.i;
      double[] bd = arfcs.d;
      BoolArray cb = azfcs.b;
      bool bool1, odd;
      double double1, double2;
      int a, c;

      ref bool ipfnR = ref state.ipfnR;
      c = state.pcount2;
      while (--c >= 0)
      {
        for (a = state.pcount1; --a >= 0; )
        {
          double1 = Prim.ToDouble(ai[apx]);
          double2 = bd[bpx];
          bpx += arinc1p;
          ipfnR = true;
          bool1 = Num.qctcomp (double1, double2, ct) >= 0;
          int z = state.pcount0;
          do
          {
            odd = bool1;
            double1 = Prim.ToDouble(ai[apx]);
            double2 = bd[bpx];
            bpx += arinc1p;
            ipfnR = true;
            bool1 = Num.qctcomp (double1, double2, ct) >= 0;
            // ipfnR is lowered before the fold and raised again by the next pair.
            ipfnR = false;
            bool1 = bool1 || odd;
          }
          while (--z > 0);
          cb[cpx] = bool1;
          cpx += cinc1p;

          if (papl.DATTN ()) return;

          bpx += arinc2;
        }
        apx += alinc3;
        bpx += rinc3;
        cpx += cinc2;
      }
      alfcs.px = apx;
      arfcs.px = bpx;
      azfcs.px = cpx;

    }

    /// <summary>
    /// Equality of int against boolean folded with AND: each result is true only when every pair of
    /// its run is equal. Here the roles flip. The left cursor moves back one item per pair, while
    /// bpx stays put inside the run. So one right item, converted with Prim.ToInt, is compared with
    /// a run of left items, and bpx moves only by arinc2 after each result.
    /// </summary>
    internal static void ScexFn663 (BrideTo.Core.Scex.ScexState state)
    {
      BrideTo.Core.Apl papl = state.Apl;

      BrideTo.Core.ScexFcs alfcs = state.lfcs;    int apx = alfcs.px;
      BrideTo.Core.ScexFcs arfcs = state.rfcs;    int bpx = arfcs.px;
      BrideTo.Core.ScexFcs azfcs = state.zfcs;    int cpx = azfcs.px;
      int arinc2 = arfcs.inc2,    cinc2 = azfcs.inc2,    alinc3 = alfcs.inc3,    rinc3 = arfcs.inc3;
      int[] ai = alfcs.i;
      BoolArray bb = arfcs.b;
      BoolArray cb = azfcs.b;
      bool bool1, odd;
      int int1, int2, c;

      ref bool ipfnR = ref state.ipfnR;
      c = state.pcount2;
      while (--c >= 0)
      {
        for (int a = state.pcount1; --a >= 0; )
        {
          int1 = ai[apx];
          apx--;
          // bb[bpx] is read at the same position for every pair of this run.
          int2 = Prim.ToInt(bb[bpx]);
          ipfnR = true;
          bool1 = int1 == int2;
          int z = state.pcount0;
          do
          {
            odd = bool1;
            int1 = ai[apx];
            apx--;
            int2 = Prim.ToInt(bb[bpx]);
            ipfnR = true;
            bool1 = int1 == int2;
            ipfnR = false;
            // AND fold: one unequal pair makes the result false. Later pairs are still compared,
            // and apx still moves back for each of them.
            bool1 = bool1 && odd;
          }
          while (--z > 0);
          cb[cpx] = bool1;
          cpx--;

          if (papl.DATTN ()) return;

          bpx += arinc2;
        }
        apx += alinc3;
        bpx += rinc3;
        cpx += cinc2;
      }
      alfcs.px = apx;
      arfcs.px = bpx;
      azfcs.px = cpx;

    }

    /// <summary>
    /// AND-folded int-against-boolean equality where both cursors step back one item per pair, so a
    /// run of left items is matched pairwise with a run of right items. For pcount0 = 2, each
    /// result checks three pairs and takes three items from each side.
    /// </summary>
    internal static void ScexFn664 (BrideTo.Core.Scex.ScexState state)
    {
      BrideTo.Core.Apl papl = state.Apl;

      BrideTo.Core.ScexFcs alfcs = state.lfcs;    int apx = alfcs.px;
      BrideTo.Core.ScexFcs arfcs = state.rfcs;    int bpx = arfcs.px;
      BrideTo.Core.ScexFcs azfcs = state.zfcs;    int cpx = azfcs.px;
      int arinc2 = arfcs.inc2,    cinc2 = azfcs.inc2,    alinc3 = alfcs.inc3,    rinc3 = arfcs.inc3;
      int[] ai = alfcs.i;
      BoolArray bb = arfcs.b;
      BoolArray cb = azfcs.b;
      bool bool1, odd;
      int int1, int2, c;

      ref bool ipfnR = ref state.ipfnR;
      c = state.pcount2;
      while (--c >= 0)
      {
        for (int a = state.pcount1; --a >= 0; )
        {
          int1 = ai[apx];
          apx--;
          int2 = Prim.ToInt(bb[bpx]);
          bpx--;
          ipfnR = true;
          bool1 = int1 == int2;
          int z = state.pcount0;
          do
          {
            odd = bool1;
            int1 = ai[apx];
            apx--;
            int2 = Prim.ToInt(bb[bpx]);
            bpx--;
            ipfnR = true;
            bool1 = int1 == int2;
            ipfnR = false;
            bool1 = bool1 && odd;
          }
          while (--z > 0);
          // One result per run; cpx moves back one, independent of the run length.
          cb[cpx] = bool1;
          cpx--;

          if (papl.DATTN ()) return;

          bpx += arinc2;
        }
        apx += alinc3;
        bpx += rinc3;
        cpx += cinc2;
      }
      alfcs.px = apx;
      arfcs.px = bpx;
      azfcs.px = cpx;

    }

    /// <summary>
    /// Same AND-folded equality as ScexFn664, except the right cursor moves forward by arinc1p per
    /// pair and the result cursor by cinc1p per result. The left cursor still moves back one per
    /// pair.
    /// </summary>
    internal static void ScexFn665 (BrideTo.Core.Scex.ScexState state)
    {
      BrideTo.Core.Apl papl = state.Apl;

      BrideTo.Core.ScexFcs alfcs = state.lfcs;    int apx = alfcs.px;
      BrideTo.Core.ScexFcs arfcs = state.rfcs;    int bpx = arfcs.px;
      BrideTo.Core.ScexFcs azfcs = state.zfcs;    int cpx = azfcs.px;
      int arinc1p = arfcs.inc1 + 1,    cinc1p = azfcs.inc1 + 1,    arinc2 = arfcs.inc2,    cinc2 = azfcs.inc2,    alinc3 = alfcs.inc3,    rinc3 = arfcs.inc3;
      int[] ai = alfcs.i;
      BoolArray bb = arfcs.b;
      BoolArray cb = azfcs.b;
      bool bool1, odd;
      int int1, int2, c;

      ref bool ipfnR = ref state.ipfnR;
      c = state.pcount2;
      while (--c >= 0)
      {
        for (int a = state.pcount1; --a >= 0; )
        {
          int1 = ai[apx];
          apx--;
          int2 = Prim.ToInt(bb[bpx]);
          bpx += arinc1p;
          ipfnR = true;
          bool1 = int1 == int2;
          int z = state.pcount0;
          do
          {
            odd = bool1;
            int1 = ai[apx];
            apx--;
            int2 = Prim.ToInt(bb[bpx]);
            bpx += arinc1p;
            ipfnR = true;
            bool1 = int1 == int2;
            ipfnR = false;
            bool1 = bool1 && odd;
          }
          while (--z > 0);
          cb[cpx] = bool1;
          cpx += cinc1p;

          if (papl.DATTN ()) return;

          // arinc2 is added after the whole run, so the right position for the next result is the
          // run's end plus arinc2.
          bpx += arinc2;
        }
        apx += alinc3;
        bpx += rinc3;
        cpx += cinc2;
      }
      alfcs.px = apx;
      arfcs.px = bpx;
      azfcs.px = cpx;

    }

    /// <summary>
    /// AND-folded equality of int against int with one right item held per result. bpx does not
    /// move inside the run and advances by arinc2 only afterwards, while apx moves back once per
    /// pair.
    /// </summary>
    internal static void ScexFn666 (BrideTo.Core.Scex.ScexState state)
    {
      BrideTo.Core.Apl papl = state.Apl;

      BrideTo.Core.ScexFcs alfcs = state.lfcs;    int apx = alfcs.px;
      BrideTo.Core.ScexFcs arfcs = state.rfcs;    int bpx = arfcs.px;
      BrideTo.Core.ScexFcs azfcs = state.zfcs;    int cpx = azfcs.px;
      int arinc2 = arfcs.inc2,    cinc2 = azfcs.inc2,    alinc3 = alfcs.inc3,    rinc3 = arfcs.inc3;
      int[] ai = alfcs.i;
      int[] bi = arfcs.i;
      BoolArray cb = azfcs.b;
      bool bool1, odd;
      int int1, int2, c;

      ref bool ipfnR = ref state.ipfnR;
      c = state.pcount2;
      while (--c >= 0)
      {
        for (int a = state.pcount1; --a >= 0; )
        {
          int1 = ai[apx];
          apx--;
          int2 = bi[bpx];
          ipfnR = true;
          bool1 = int1 == int2;
          int z = state.pcount0;
          do
          {
            odd = bool1;
            int1 = ai[apx];
            apx--;
            int2 = bi[bpx];
            ipfnR = true;
            bool1 = int1 == int2;
            ipfnR = false;
            // True only while every left item of the run has equalled bi[bpx] so far.
            bool1 = bool1 && odd;
          }
          while (--z > 0);
          cb[cpx] = bool1;
          cpx--;

          if (papl.DATTN ()) return;

          bpx += arinc2;
        }
        apx += alinc3;
        bpx += rinc3;
        cpx += cinc2;
      }
      alfcs.px = apx;
      arfcs.px = bpx;
      azfcs.px = cpx;

    }

    /// <summary>
    /// AND-folded int equality with both cursors stepping back one item per pair, like ScexFn664
    /// but reading the right operand from the int array without conversion.
    /// </summary>
    internal static void ScexFn667 (BrideTo.Core.Scex.ScexState state)
    {
      BrideTo.Core.Apl papl = state.Apl;

      BrideTo.Core.ScexFcs alfcs = state.lfcs;    int apx = alfcs.px;
      BrideTo.Core.ScexFcs arfcs = state.rfcs;    int bpx = arfcs.px;
      BrideTo.Core.ScexFcs azfcs = state.zfcs;    int cpx = azfcs.px;
      int arinc2 = arfcs.inc2,    cinc2 = azfcs.inc2,    alinc3 = alfcs.inc3,    rinc3 = arfcs.inc3;
      int[] ai = alfcs.i;
      int[] bi = arfcs.i;
      BoolArray cb = azfcs.b;
      bool bool1, odd;
      int int1, int2, c;

      ref bool ipfnR = ref state.ipfnR;
      c = state.pcount2;
      while (--c >= 0)
      {
        for (int a = state.pcount1; --a >= 0; )
        {
          int1 = ai[apx];
          apx--;
          int2 = bi[bpx];
          bpx--;
          ipfnR = true;
          bool1 = int1 == int2;
          int z = state.pcount0;
          do
          {
            odd = bool1;
            int1 = ai[apx];
            apx--;
            int2 = bi[bpx];
            bpx--;
            ipfnR = true;
            bool1 = int1 == int2;
            ipfnR = false;
            bool1 = bool1 && odd;
          }
          while (--z > 0);
          cb[cpx] = bool1;
          cpx--;

          // Attention check after each result; the pending arinc2 step and the write-back are
          // skipped on return.
          if (papl.DATTN ()) return;

          bpx += arinc2;
        }
        apx += alinc3;
        bpx += rinc3;
        cpx += cinc2;
      }
      alfcs.px = apx;
      arfcs.px = bpx;
      azfcs.px = cpx;

    }

    /// <summary>
    /// AND-folded int equality with the right cursor stepping forward by inc1 + 1 per pair and the
    /// result cursor by inc1 + 1 per result. The left cursor moves back one per pair.
    /// </summary>
    internal static void ScexFn668 (BrideTo.Core.Scex.ScexState state)
    {
      BrideTo.Core.Apl papl = state.Apl;

      BrideTo.Core.ScexFcs alfcs = state.lfcs;    int apx = alfcs.px;
      BrideTo.Core.ScexFcs arfcs = state.rfcs;    int bpx = arfcs.px;
      BrideTo.Core.ScexFcs azfcs = state.zfcs;    int cpx = azfcs.px;
      int arinc1p = arfcs.inc1 + 1,    cinc1p = azfcs.inc1 + 1,    arinc2 = arfcs.inc2,    cinc2 = azfcs.inc2,    alinc3 = alfcs.inc3,    rinc3 = arfcs.inc3;
      int[] ai = alfcs.i;
      int[] bi = arfcs.i;
      BoolArray cb = azfcs.b;
      bool bool1, odd;
      int int1, int2, c;

      ref bool ipfnR = ref state.ipfnR;
      c = state.pcount2;
      while (--c >= 0)
      {
        for (int a = state.pcount1; --a >= 0; )
        {
          int1 = ai[apx];
          apx--;
          int2 = bi[bpx];
          bpx += arinc1p;
          ipfnR = true;
          bool1 = int1 == int2;
          int z = state.pcount0;
          do
          {
            odd = bool1;
            int1 = ai[apx];
            apx--;
            int2 = bi[bpx];
            bpx += arinc1p;
            ipfnR = true;
            bool1 = int1 == int2;
            ipfnR = false;
            bool1 = bool1 && odd;
          }
          while (--z > 0);
          cb[cpx] = bool1;
          cpx += cinc1p;

          if (papl.DATTN ()) return;

          bpx += arinc2;
        }
        apx += alinc3;
        bpx += rinc3;
        cpx += cinc2;
      }
      alfcs.px = apx;
      arfcs.px = bpx;
      azfcs.px = cpx;

    }

    /// <summary>
    /// AND-folded tolerant equality of int against double: a pair counts as equal when Num.qctcomp
    /// with ct returns exactly zero. The right item stays fixed within the run, while the left
    /// cursor moves back one item per pair.
    /// </summary>
    internal static void ScexFn669 (BrideTo.Core.Scex.ScexState state)
    {
      BrideTo.Core.Apl papl = state.Apl;

      double ct = papl.QuadCT;
      BrideTo.Core.ScexFcs alfcs = state.lfcs;    int apx = alfcs.px;
      BrideTo.Core.ScexFcs arfcs = state.rfcs;    int bpx = arfcs.px;
      BrideTo.Core.ScexFcs azfcs = state.zfcs;    int cpx = azfcs.px;
      int arinc2 = arfcs.inc2,    cinc2 = azfcs.inc2,    alinc3 = alfcs.inc3,    rinc3 = arfcs.inc3;
      int[] ai = alfcs.i;
      double[] bd = arfcs.d;
      BoolArray cb = azfcs.b;
      bool bool1, odd;
      double double1, double2;
      int a, c;

      ref bool ipfnR = ref state.ipfnR;
      c = state.pcount2;
      while (--c >= 0)
      {
        for (a = state.pcount1; --a >= 0; )
        {
          double1 = Prim.ToDouble(ai[apx]);
          apx--;
          double2 = bd[bpx];
          ipfnR = true;
          bool1 = Num.qctcomp (double1, double2, ct) == 0;
          int z = state.pcount0;
          do
          {
            odd = bool1;
            double1 = Prim.ToDouble(ai[apx]);
            apx--;
            double2 = bd[bpx];
            ipfnR = true;
            bool1 = Num.qctcomp (double1, double2, ct) == 0;
            ipfnR = false;
            // AND fold over the tolerant equality tests; a single nonzero qctcomp result in the
            // run makes the stored result false.
            bool1 = bool1 && odd;
          }
          while (--z > 0);
          cb[cpx] = bool1;
          cpx--;

          if (papl.DATTN ()) return;

          bpx += arinc2;
        }
        apx += alinc3;
        bpx += rinc3;
        cpx += cinc2;
      }
      alfcs.px = apx;
      arfcs.px = bpx;
      azfcs.px = cpx;

    }

    /// <summary>
    /// Tolerant int-against-double equality folded with AND, with both cursors stepping back one
    /// item per pair, so runs of left and right items are matched pairwise.
    /// </summary>
    internal static void ScexFn670 (BrideTo.Core.Scex.ScexState state)
    {
      BrideTo.Core.Apl papl = state.Apl;

      double ct = papl.QuadCT;
      BrideTo.Core.ScexFcs alfcs = state.lfcs;    int apx = alfcs.px;
      BrideTo.Core.ScexFcs arfcs = state.rfcs;    int bpx = arfcs.px;
      BrideTo.Core.ScexFcs azfcs = state.zfcs;    int cpx = azfcs.px;
      int arinc2 = arfcs.inc2,    cinc2 = azfcs.inc2,    alinc3 = alfcs.inc3,    rinc3 = arfcs.inc3;
      int[] ai = alfcs.i;
      double[] bd = arfcs.d;
      BoolArray cb = azfcs.b;
      bool bool1, odd;
      double double1, double2;
      int a, c;

      ref bool ipfnR = ref state.ipfnR;
      c = state.pcount2;
      while (--c >= 0)
      {
        for (a = state.pcount1; --a >= 0; )
        {
          double1 = Prim.ToDouble(ai[apx]);
          apx--;
          double2 = bd[bpx];
          bpx--;
          ipfnR = true;
          bool1 = Num.qctcomp (double1, double2, ct) == 0;
          int z = state.pcount0;
          do
          {
            odd = bool1;
            double1 = Prim.ToDouble(ai[apx]);
            apx--;
            double2 = bd[bpx];
            bpx--;
            ipfnR = true;
            bool1 = Num.qctcomp (double1, double2, ct) == 0;
            ipfnR = false;
            bool1 = bool1 && odd;
          }
          while (--z > 0);
          cb[cpx] = bool1;
          cpx--;

          if (papl.DATTN ()) return;

          bpx += arinc2;
        }
        apx += alinc3;
        bpx += rinc3;
        cpx += cinc2;
      }
      alfcs.px = apx;
      arfcs.px = bpx;
      azfcs.px = cpx;

    }

    /// <summary>
    /// Tolerant int-against-double equality folded with AND, with the left cursor stepping back one
    /// item per pair and the right cursor stepping forward by inc1 + 1. The result cursor also
    /// moves by inc1 + 1 per result.
    /// </summary>
    internal static void ScexFn671 (BrideTo.Core.Scex.ScexState state)
    {
      BrideTo.Core.Apl papl = state.Apl;

      double ct = papl.QuadCT;
      BrideTo.Core.ScexFcs alfcs = state.lfcs;    int apx = alfcs.px;
      BrideTo.Core.ScexFcs arfcs = state.rfcs;    int bpx = arfcs.px;
      BrideTo.Core.ScexFcs azfcs = state.zfcs;    int cpx = azfcs.px;
      int arinc1p = arfcs.inc1 + 1,    cinc1p = azfcs.inc1 + 1,    arinc2 = arfcs.inc2,    cinc2 = azfcs.inc2,    alinc3 = alfcs.inc3,    rinc3 = arfcs.inc3;
      int[] ai = alfcs.i;
      double[] bd = arfcs.d;
      BoolArray cb = azfcs.b;
      double double1, double2;
      bool bool1, odd;
      int a, c;

      ref bool ipfnR = ref state.ipfnR;
      c = state.pcount2;
      while (--c >= 0)
      {
        for (a = state.pcount1; --a >= 0; )
        {
          double1 = Prim.ToDouble(ai[apx]);
          apx--;
          double2 = bd[bpx];
          bpx += arinc1p;
          ipfnR = true;
          bool1 = Num.qctcomp (double1, double2, ct) == 0;
          int z = state.pcount0;
          do
          {
            odd = bool1;
            double1 = Prim.ToDouble(ai[apx]);
            apx--;
            double2 = bd[bpx];
            bpx += arinc1p;
            ipfnR = true;
            bool1 = Num.qctcomp (double1, double2, ct) == 0;
            ipfnR = false;
            bool1 = bool1 && odd;
          }
          while (--z > 0);
          cb[cpx] = bool1;
          cpx += cinc1p;

          if (papl.DATTN ()) return;

          bpx += arinc2;
        }
        apx += alinc3;
        bpx += rinc3;
        cpx += cinc2;
      }
      alfcs.px = apx;
      arfcs.px = bpx;
      azfcs.px = cpx;

    }

    /// <summary>
    /// Not-equal of int against boolean folded with AND. A result is true only when every left item
    /// of the run differs from the one right item held for that run. As in ScexFn663, bpx is fixed
    /// within the run.
    /// </summary>
    internal static void ScexFn672 (BrideTo.Core.Scex.ScexState state)
    {
      BrideTo.Core.Apl papl = state.Apl;

      BrideTo.Core.ScexFcs alfcs = state.lfcs;    int apx = alfcs.px;
      BrideTo.Core.ScexFcs arfcs = state.rfcs;    int bpx = arfcs.px;
      BrideTo.Core.ScexFcs azfcs = state.zfcs;    int cpx = azfcs.px;
      int arinc2 = arfcs.inc2,    cinc2 = azfcs.inc2,    alinc3 = alfcs.inc3,    rinc3 = arfcs.inc3;
      int[] ai = alfcs.i;
      BoolArray bb = arfcs.b;
      BoolArray cb = azfcs.b;
      bool bool1, odd;
      int int1, int2, c;

      ref bool ipfnR = ref state.ipfnR;
      c = state.pcount2;
      while (--c >= 0)
      {
        for (int a = state.pcount1; --a >= 0; )
        {
          int1 = ai[apx];
          apx--;
          int2 = Prim.ToInt(bb[bpx]);
          ipfnR = true;
          bool1 = int1 != int2;
          int z = state.pcount0;
          do
          {
            odd = bool1;
            int1 = ai[apx];
            apx--;
            int2 = Prim.ToInt(bb[bpx]);
            ipfnR = true;
            bool1 = int1 != int2;
            ipfnR = false;
            // The AND fold turns a run of not-equal tests into an all-differ test: any equal pair
            // makes the result false.
            bool1 = bool1 && odd;
          }
          while (--z > 0);
          cb[cpx] = bool1;
          cpx--;

          if (papl.DATTN ()) return;

          bpx += arinc2;
        }
        apx += alinc3;
        bpx += rinc3;
        cpx += cinc2;
      }
      alfcs.px = apx;
      arfcs.px = bpx;
      azfcs.px = cpx;

    }

    /// <summary>
    /// AND-folded not-equal with both cursors stepping back one item per pair. For pcount0 = 1 a
    /// result is true only if both of its two pairs differ.
    /// </summary>
    internal static void ScexFn673 (BrideTo.Core.Scex.ScexState state)
    {
      BrideTo.Core.Apl papl = state.Apl;

      BrideTo.Core.ScexFcs alfcs = state.lfcs;    int apx = alfcs.px;
      BrideTo.Core.ScexFcs arfcs = state.rfcs;    int bpx = arfcs.px;
      BrideTo.Core.ScexFcs azfcs = state.zfcs;    int cpx = azfcs.px;
      int arinc2 = arfcs.inc2,    cinc2 = azfcs.inc2,    alinc3 = alfcs.inc3,    rinc3 = arfcs.inc3;
      int[] ai = alfcs.i;
      BoolArray bb = arfcs.b;
      BoolArray cb = azfcs.b;
      bool bool1, odd;
      int int1, int2, c;

      ref bool ipfnR = ref state.ipfnR;
      c = state.pcount2;
      while (--c >= 0)
      {
        for (int a = state.pcount1; --a >= 0; )
        {
          int1 = ai[apx];
          apx--;
          int2 = Prim.ToInt(bb[bpx]);
          bpx--;
          ipfnR = true;
          bool1 = int1 != int2;
          int z = state.pcount0;
          do
          {
            odd = bool1;
            int1 = ai[apx];
            apx--;
            int2 = Prim.ToInt(bb[bpx]);
            bpx--;
            ipfnR = true;
            bool1 = int1 != int2;
            ipfnR = false;
            bool1 = bool1 && odd;
          }
          while (--z > 0);
          cb[cpx] = bool1;
          cpx--;

          if (papl.DATTN ()) return;

          bpx += arinc2;
        }
        apx += alinc3;
        bpx += rinc3;
        cpx += cinc2;
      }
      // Reached only when no attention was seen; stores the advanced positions so the cursors in
      // the shared state continue from where this kernel stopped.
      alfcs.px = apx;
      arfcs.px = bpx;
      azfcs.px = cpx;

    }


  }

  #pragma warning restore CS8981

}
