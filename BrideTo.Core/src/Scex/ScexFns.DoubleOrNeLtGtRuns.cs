using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
  public partial class ScexFns
  {
    /// <summary>
    /// Right operand is an int array read with stride rfcs.inc1 + 1 inside a run, and the result
    /// cursor steps by zfcs.inc1 + 1. A run's bit is set when any of its pairs gives a nonzero
    /// qctcomp.
    /// </summary>
    internal static void ScexFn983(ScexState state)
    {
      Apl apl = state.Apl;
      // Read once into a local, so every comparison in this call uses the same tolerance value.
      double qct = apl.QuadCT;
      ScexFcs lSFcs = state.lfcs;
      ScexFcs rSFcs = state.rfcs;
      ScexFcs zSFcs = state.zfcs;
      // The cursors live in locals while the loops run and reach the descriptors only through the
      // store at the end.
      int lPx = lSFcs.px;
      int rPx = rSFcs.px;
      int zPx = zSFcs.px;
      // This is the step between successive right elements of a run. With inc1 = 2 and a run
      // starting at rPx = 5, the reads are 5, 8, 11 and so on.
      int inc11 = rSFcs.inc1 + 1;
      int inc12 = zSFcs.inc1 + 1;
      int inc2 = rSFcs.inc2;
      int inc21 = zSFcs.inc2;
      int inc3 = lSFcs.inc3;
      int inc31 = rSFcs.inc3;
      double[] ld = lSFcs.d;
      int[] rl = rSFcs.i;
      BoolArray zl = zSFcs.b;
      bool rb1;
      double rrd1;
      bool rb2;
      double rrd2;
      bool rb;
      int cz, ez, fz;
      // A ref alias, so each assignment to ipfnR below writes state.ipfnR itself rather than a
      // local copy.
      ref bool ipfnR = ref state.ipfnR;

      // Only a positive pcount2 enters the outer do-while. Otherwise nothing is compared and the
      // unchanged cursors are stored back.
      if ((fz = state.pcount2) > 0)
      {
        do
        {
          // With pcount1 at zero or less, this outer pass writes no bits, yet the inc3, inc31 and
          // inc21 adjustments below still apply.
          if ((ez = state.pcount1) > 0)
          {
            do
            {
              // The first pair of a run is tested outside the loop to seed the accumulator rb2.
              // Because lPx moves down after every read, the left run is taken from high index to
              // low.
              rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]); rPx += inc11; ipfnR = true;
              rb2 = Num.qctcomp(rrd1, rrd2, qct) != 0; cz = state.pcount0;
            // Each pass adds one test to rb2. rb1 keeps the running value while rb2 takes the new
            // test, then rb and rb1 swap them back before the OR. The body runs before --cz is
            // checked, so pcount0 = 3 gives 1 + 3 = 4 tests, and pcount0 of 1, 0 or less still
            // gives 2.
            LXDIR: rb1 = rb2; rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]);
              // ipfnR is true during each comparison and false after the looped one. The seeding
              // test leaves it true until this line clears it.
              rPx += inc11; ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) != 0; rb = rb2; rb2 = rb1; ipfnR = false;
              rb2 = rb | rb2; if (--cz > 0) goto LXDIR;
              // One bit per run holds the OR of all its tests: for example, tests false, false,
              // true, false store true.
              zl[zPx] = rb2; zPx += inc12;
              // DATTN is polled once per stored bit. Returning here skips the final store, so the
              // descriptors keep the cursor values they had on entry.
              if (apl.DATTN()) return;
              // inc2 is added on top of the in-run steps and takes the right cursor from just past
              // one run to the start of the next.
              rPx += inc2;
            } while (--ez > 0);
          }
          // After pcount1 runs, each cursor gets its own outer adjustment: inc3 for the left,
          // inc31 for the right and inc21 for the result.
          lPx += inc3; rPx += inc31; zPx += inc21;
        } while (--fz > 0);
      }
      // Storing the cursors is the only way this method reports how far left, right and result
      // have moved.
      lSFcs.px = lPx; rSFcs.px = rPx; zSFcs.px = zPx;
    }

    /// <summary>
    /// Right operand is a double array held at one index for a whole run, so every left element of
    /// the run is tested against the same right value. The result cursor steps down by one, and a
    /// bit is set on any nonzero qctcomp.
    /// </summary>
    internal static void ScexFn984(ScexState state)
    {
      Apl apl = state.Apl;
      double qct = apl.QuadCT;
      ScexFcs lSFcs = state.lfcs;
      ScexFcs rSFcs = state.rfcs;
      ScexFcs zSFcs = state.zfcs;
      int lPx = lSFcs.px;
      int rPx = rSFcs.px;
      int zPx = zSFcs.px;
      int inc2 = rSFcs.inc2;
      int inc21 = zSFcs.inc2;
      int inc3 = lSFcs.inc3;
      int inc31 = rSFcs.inc3;
      double[] ld = lSFcs.d;
      double[] rd = rSFcs.d;
      BoolArray zl = zSFcs.b;
      bool rb1;
      double rrd1;
      bool rb2;
      double rrd2;
      bool rb;
      int cz, ez, fz;
      ref bool ipfnR = ref state.ipfnR;

      if ((fz = state.pcount2) > 0)
      {
        do
        {
          if ((ez = state.pcount1) > 0)
          {
            do
            {
              // rPx does not move inside the run; only inc2 and inc31 advance it.
              rrd1 = ld[lPx]; lPx--; rrd2 = rd[rPx]; ipfnR = true;
              rb2 = Num.qctcomp(rrd1, rrd2, qct) != 0; cz = state.pcount0;
            LXDIR: rb1 = rb2; rrd1 = ld[lPx]; lPx--; rrd2 = rd[rPx];
              ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) != 0; rb = rb2; rb2 = rb1; ipfnR = false;
              rb2 = rb | rb2; if (--cz > 0) goto LXDIR;
              // Here the result position moves down by one per run instead of by a stride.
              zl[zPx] = rb2; zPx--;
              if (apl.DATTN()) return;
              rPx += inc2;
            } while (--ez > 0);
          }
          lPx += inc3; rPx += inc31; zPx += inc21;
        } while (--fz > 0);
      }
      lSFcs.px = lPx; rSFcs.px = rPx; zSFcs.px = zPx;
    }

    /// <summary>
    /// Both operands step down by one inside a run, pairing left and right elements index by index.
    /// A bit is set on any nonzero qctcomp, and the result cursor steps down.
    /// </summary>
    internal static void ScexFn985(ScexState state)
    {
      Apl apl = state.Apl;
      double qct = apl.QuadCT;
      ScexFcs lSFcs = state.lfcs;
      ScexFcs rSFcs = state.rfcs;
      ScexFcs zSFcs = state.zfcs;
      int lPx = lSFcs.px;
      int rPx = rSFcs.px;
      int zPx = zSFcs.px;
      int inc2 = rSFcs.inc2;
      int inc21 = zSFcs.inc2;
      int inc3 = lSFcs.inc3;
      int inc31 = rSFcs.inc3;
      double[] ld = lSFcs.d;
      double[] rd = rSFcs.d;
      BoolArray zl = zSFcs.b;
      bool rb1;
      double rrd1;
      bool rb2;
      double rrd2;
      bool rb;
      int cz, ez, fz;
      ref bool ipfnR = ref state.ipfnR;

      if ((fz = state.pcount2) > 0)
      {
        do
        {
          if ((ez = state.pcount1) > 0)
          {
            do
            {
              // With lPx = rPx = 9 and pcount0 = 2, the pairs (9,9), (8,8) and (7,7) are tested.
              // Both cursors end at 6 before inc2 is added to rPx.
              rrd1 = ld[lPx]; lPx--; rrd2 = rd[rPx]; rPx--; ipfnR = true;
              rb2 = Num.qctcomp(rrd1, rrd2, qct) != 0; cz = state.pcount0;
            LXDIR: rb1 = rb2; rrd1 = ld[lPx]; lPx--; rrd2 = rd[rPx]; rPx--;
              ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) != 0; rb = rb2; rb2 = rb1; ipfnR = false;
              rb2 = rb | rb2; if (--cz > 0) goto LXDIR;
              zl[zPx] = rb2; zPx--;
              if (apl.DATTN()) return;
              rPx += inc2;
            } while (--ez > 0);
          }
          lPx += inc3; rPx += inc31; zPx += inc21;
        } while (--fz > 0);
      }
      lSFcs.px = lPx; rSFcs.px = rPx; zSFcs.px = zPx;
    }

    /// <summary>
    /// Double counterpart of ScexFn983: right doubles are read with stride rfcs.inc1 + 1 and the
    /// result steps by zfcs.inc1 + 1. A bit is set on any nonzero qctcomp.
    /// </summary>
    internal static void ScexFn986(ScexState state)
    {
      Apl apl = state.Apl;
      double qct = apl.QuadCT;
      ScexFcs lSFcs = state.lfcs;
      ScexFcs rSFcs = state.rfcs;
      ScexFcs zSFcs = state.zfcs;
      int lPx = lSFcs.px;
      int rPx = rSFcs.px;
      int zPx = zSFcs.px;
      int inc11 = rSFcs.inc1 + 1;
      int inc12 = zSFcs.inc1 + 1;
      int inc2 = rSFcs.inc2;
      int inc21 = zSFcs.inc2;
      int inc3 = lSFcs.inc3;
      int inc31 = rSFcs.inc3;
      double[] ld = lSFcs.d;
      double[] rd = rSFcs.d;
      BoolArray zl = zSFcs.b;
      bool rb1;
      double rrd1;
      bool rb2;
      double rrd2;
      bool rb;
      int cz, ez, fz;
      ref bool ipfnR = ref state.ipfnR;

      if ((fz = state.pcount2) > 0)
      {
        do
        {
          if ((ez = state.pcount1) > 0)
          {
            do
            {
              rrd1 = ld[lPx]; lPx--; rrd2 = rd[rPx]; rPx += inc11; ipfnR = true;
              rb2 = Num.qctcomp(rrd1, rrd2, qct) != 0; cz = state.pcount0;
            LXDIR: rb1 = rb2; rrd1 = ld[lPx]; lPx--; rrd2 = rd[rPx];
              rPx += inc11; ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) != 0; rb = rb2; rb2 = rb1; ipfnR = false;
              rb2 = rb | rb2; if (--cz > 0) goto LXDIR;
              // inc12 comes from zfcs and inc11 from rfcs, so the result and right strides are set
              // independently.
              zl[zPx] = rb2; zPx += inc12;
              if (apl.DATTN()) return;
              rPx += inc2;
            } while (--ez > 0);
          }
          lPx += inc3; rPx += inc31; zPx += inc21;
        } while (--fz > 0);
      }
      lSFcs.px = lPx; rSFcs.px = rPx; zSFcs.px = zPx;
    }

    internal static void ScexFn987(ScexState state)
    {
      Apl apl = state.Apl;
      double qct = apl.QuadCT;
      ScexFcs lSFcs = state.lfcs;
      ScexFcs rSFcs = state.rfcs;
      ScexFcs zSFcs = state.zfcs;
      int lPx = lSFcs.px;
      int rPx = rSFcs.px;
      int zPx = zSFcs.px;
      int inc2 = rSFcs.inc2;
      int inc21 = zSFcs.inc2;
      int inc3 = lSFcs.inc3;
      int inc31 = rSFcs.inc3;
      double[] ld = lSFcs.d;
      BoolArray rl = rSFcs.b;
      BoolArray zl = zSFcs.b;
      bool rb1;
      double rrd1;
      bool rb2;
      double rrd2;
      bool rb;
      int cz, ez, fz;
      ref bool ipfnR = ref state.ipfnR;

      if ((fz = state.pcount2) > 0)
      {
        do
        {
          if ((ez = state.pcount1) > 0)
          {
            do
            {
              rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]); ipfnR = true;
              // The test is qctcomp < 0 rather than a nonzero result; the OR fold and cursor moves
              // match ScexFn984.
              rb2 = Num.qctcomp(rrd1, rrd2, qct) < 0; cz = state.pcount0;
            LXDIR: rb1 = rb2; rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]);
              ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) < 0; rb = rb2; rb2 = rb1; ipfnR = false;
              rb2 = rb | rb2; if (--cz > 0) goto LXDIR;
              zl[zPx] = rb2; zPx--;
              if (apl.DATTN()) return;
              rPx += inc2;
            } while (--ez > 0);
          }
          lPx += inc3; rPx += inc31; zPx += inc21;
        } while (--fz > 0);
      }
      lSFcs.px = lPx; rSFcs.px = rPx; zSFcs.px = zPx;
    }

    /// <summary>
    /// The boolean right operand steps down with the left one, using the negative qctcomp test. The
    /// result cursor steps down by one per run.
    /// </summary>
    internal static void ScexFn988(ScexState state)
    {
      Apl apl = state.Apl;
      double qct = apl.QuadCT;
      ScexFcs lSFcs = state.lfcs;
      ScexFcs rSFcs = state.rfcs;
      ScexFcs zSFcs = state.zfcs;
      int lPx = lSFcs.px;
      int rPx = rSFcs.px;
      int zPx = zSFcs.px;
      int inc2 = rSFcs.inc2;
      int inc21 = zSFcs.inc2;
      int inc3 = lSFcs.inc3;
      int inc31 = rSFcs.inc3;
      double[] ld = lSFcs.d;
      BoolArray rl = rSFcs.b;
      BoolArray zl = zSFcs.b;
      bool rb1;
      double rrd1;
      bool rb2;
      double rrd2;
      bool rb;
      int cz, ez, fz;
      ref bool ipfnR = ref state.ipfnR;

      if ((fz = state.pcount2) > 0)
      {
        do
        {
          if ((ez = state.pcount1) > 0)
          {
            do
            {
              // Both cursors drop by one per read, so a run of pcount0 + 1 elements moves each
              // back by that many before inc2 applies.
              rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]); rPx--;
              ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) < 0; cz = state.pcount0;
            LXDIR: rb1 = rb2; rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]);
              rPx--; ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) < 0; rb = rb2; rb2 = rb1; ipfnR = false;
              rb2 = rb | rb2; if (--cz > 0) goto LXDIR;
              zl[zPx] = rb2; zPx--;
              if (apl.DATTN()) return;
              rPx += inc2;
            } while (--ez > 0);
          }
          lPx += inc3; rPx += inc31; zPx += inc21;
        } while (--fz > 0);
      }
      lSFcs.px = lPx; rSFcs.px = rPx; zSFcs.px = zPx;
    }

    /// <summary>
    /// The boolean right operand is strided by rfcs.inc1 + 1 with the negative qctcomp test, and
    /// the result is strided by zfcs.inc1 + 1.
    /// </summary>
    internal static void ScexFn989(ScexState state)
    {
      Apl apl = state.Apl;
      double qct = apl.QuadCT;
      ScexFcs lSFcs = state.lfcs;
      ScexFcs rSFcs = state.rfcs;
      ScexFcs zSFcs = state.zfcs;
      int lPx = lSFcs.px;
      int rPx = rSFcs.px;
      int zPx = zSFcs.px;
      int inc11 = rSFcs.inc1 + 1;
      int inc12 = zSFcs.inc1 + 1;
      int inc2 = rSFcs.inc2;
      int inc21 = zSFcs.inc2;
      int inc3 = lSFcs.inc3;
      int inc31 = rSFcs.inc3;
      double[] ld = lSFcs.d;
      BoolArray rl = rSFcs.b;
      BoolArray zl = zSFcs.b;
      bool rb1;
      double rrd1;
      bool rb2;
      double rrd2;
      bool rb;
      int cz, ez, fz;
      ref bool ipfnR = ref state.ipfnR;

      if ((fz = state.pcount2) > 0)
      {
        do
        {
          if ((ez = state.pcount1) > 0)
          {
            do
            {
              rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]); rPx += inc11; ipfnR = true;
              rb2 = Num.qctcomp(rrd1, rrd2, qct) < 0; cz = state.pcount0;
            // rPx advances after the final test of a run as well. After n reads it sits n * inc11
            // past the run start, and only then is inc2 added.
            LXDIR: rb1 = rb2; rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]);
              rPx += inc11; ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) < 0; rb = rb2; rb2 = rb1; ipfnR = false;
              rb2 = rb | rb2; if (--cz > 0) goto LXDIR;
              zl[zPx] = rb2; zPx += inc12;
              if (apl.DATTN()) return;
              rPx += inc2;
            } while (--ez > 0);
          }
          lPx += inc3; rPx += inc31; zPx += inc21;
        } while (--fz > 0);
      }
      lSFcs.px = lPx; rSFcs.px = rPx; zSFcs.px = zPx;
    }

    internal static void ScexFn990(ScexState state)
    {
      Apl apl = state.Apl;
      double qct = apl.QuadCT;
      ScexFcs lSFcs = state.lfcs;
      ScexFcs rSFcs = state.rfcs;
      ScexFcs zSFcs = state.zfcs;
      int lPx = lSFcs.px;
      int rPx = rSFcs.px;
      int zPx = zSFcs.px;
      int inc2 = rSFcs.inc2;
      int inc21 = zSFcs.inc2;
      int inc3 = lSFcs.inc3;
      int inc31 = rSFcs.inc3;
      double[] ld = lSFcs.d;
      int[] rl = rSFcs.i;
      BoolArray zl = zSFcs.b;
      bool rb1;
      double rrd1;
      bool rb2;
      double rrd2;
      bool rb;
      int cz, ez, fz;
      ref bool ipfnR = ref state.ipfnR;

      if ((fz = state.pcount2) > 0)
      {
        do
        {
          if ((ez = state.pcount1) > 0)
          {
            do
            {
              rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]); ipfnR = true;
              rb2 = Num.qctcomp(rrd1, rrd2, qct) < 0; cz = state.pcount0;
            LXDIR: rb1 = rb2; rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]);
              ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) < 0; rb = rb2; rb2 = rb1; ipfnR = false;
              rb2 = rb | rb2; if (--cz > 0) goto LXDIR;
              zl[zPx] = rb2; zPx--;
              if (apl.DATTN()) return;
              rPx += inc2;
            } while (--ez > 0);
          }
          lPx += inc3; rPx += inc31; zPx += inc21;
        } while (--fz > 0);
      }
      lSFcs.px = lPx; rSFcs.px = rPx; zSFcs.px = zPx;
    }

    /// <summary>
    /// The int right operand steps down alongside the left one, with the negative qctcomp test and
    /// the result stepping down.
    /// </summary>
    internal static void ScexFn991(ScexState state)
    {
      Apl apl = state.Apl;
      double qct = apl.QuadCT;
      ScexFcs lSFcs = state.lfcs;
      ScexFcs rSFcs = state.rfcs;
      ScexFcs zSFcs = state.zfcs;
      int lPx = lSFcs.px;
      int rPx = rSFcs.px;
      int zPx = zSFcs.px;
      int inc2 = rSFcs.inc2;
      int inc21 = zSFcs.inc2;
      int inc3 = lSFcs.inc3;
      int inc31 = rSFcs.inc3;
      double[] ld = lSFcs.d;
      int[] rl = rSFcs.i;
      BoolArray zl = zSFcs.b;
      bool rb1;
      double rrd1;
      bool rb2;
      double rrd2;
      bool rb;
      int cz, ez, fz;
      ref bool ipfnR = ref state.ipfnR;

      if ((fz = state.pcount2) > 0)
      {
        do
        {
          if ((ez = state.pcount1) > 0)
          {
            do
            {
              rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]); rPx--;
              ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) < 0; cz = state.pcount0;
            LXDIR: rb1 = rb2; rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]);
              rPx--; ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) < 0; rb = rb2; rb2 = rb1; ipfnR = false;
              rb2 = rb | rb2; if (--cz > 0) goto LXDIR;
              zl[zPx] = rb2; zPx--;
              if (apl.DATTN()) return;
              rPx += inc2;
            } while (--ez > 0);
          }
          lPx += inc3; rPx += inc31; zPx += inc21;
        } while (--fz > 0);
      }
      lSFcs.px = lPx; rSFcs.px = rPx; zSFcs.px = zPx;
    }

    /// <summary>
    /// The int right operand is strided by rfcs.inc1 + 1 with the negative qctcomp test, and the
    /// result is strided by zfcs.inc1 + 1.
    /// </summary>
    internal static void ScexFn992(ScexState state)
    {
      Apl apl = state.Apl;
      double qct = apl.QuadCT;
      ScexFcs lSFcs = state.lfcs;
      ScexFcs rSFcs = state.rfcs;
      ScexFcs zSFcs = state.zfcs;
      int lPx = lSFcs.px;
      int rPx = rSFcs.px;
      int zPx = zSFcs.px;
      int inc11 = rSFcs.inc1 + 1;
      int inc12 = zSFcs.inc1 + 1;
      int inc2 = rSFcs.inc2;
      int inc21 = zSFcs.inc2;
      int inc3 = lSFcs.inc3;
      int inc31 = rSFcs.inc3;
      double[] ld = lSFcs.d;
      int[] rl = rSFcs.i;
      BoolArray zl = zSFcs.b;
      bool rb1;
      double rrd1;
      bool rb2;
      double rrd2;
      bool rb;
      int cz, ez, fz;
      ref bool ipfnR = ref state.ipfnR;

      if ((fz = state.pcount2) > 0)
      {
        do
        {
          if ((ez = state.pcount1) > 0)
          {
            do
            {
              rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]); rPx += inc11; ipfnR = true;
              rb2 = Num.qctcomp(rrd1, rrd2, qct) < 0; cz = state.pcount0;
            LXDIR: rb1 = rb2; rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]);
              rPx += inc11; ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) < 0; rb = rb2; rb2 = rb1; ipfnR = false;
              rb2 = rb | rb2; if (--cz > 0) goto LXDIR;
              zl[zPx] = rb2; zPx += inc12;
              if (apl.DATTN()) return;
              rPx += inc2;
            } while (--ez > 0);
          }
          lPx += inc3; rPx += inc31; zPx += inc21;
        } while (--fz > 0);
      }
      lSFcs.px = lPx; rSFcs.px = rPx; zSFcs.px = zPx;
    }

    /// <summary>
    /// The double right operand is held fixed for each run, with a bit set on any negative qctcomp.
    /// The result cursor steps down.
    /// </summary>
    internal static void ScexFn993(ScexState state)
    {
      Apl apl = state.Apl;
      double qct = apl.QuadCT;
      ScexFcs lSFcs = state.lfcs;
      ScexFcs rSFcs = state.rfcs;
      ScexFcs zSFcs = state.zfcs;
      int lPx = lSFcs.px;
      int rPx = rSFcs.px;
      int zPx = zSFcs.px;
      int inc2 = rSFcs.inc2;
      int inc21 = zSFcs.inc2;
      int inc3 = lSFcs.inc3;
      int inc31 = rSFcs.inc3;
      double[] ld = lSFcs.d;
      double[] rd = rSFcs.d;
      BoolArray zl = zSFcs.b;
      bool rb1;
      double rrd1;
      bool rb2;
      double rrd2;
      bool rb;
      int cz, ez, fz;
      ref bool ipfnR = ref state.ipfnR;

      if ((fz = state.pcount2) > 0)
      {
        do
        {
          if ((ez = state.pcount1) > 0)
          {
            do
            {
              rrd1 = ld[lPx]; lPx--; rrd2 = rd[rPx]; ipfnR = true;
              rb2 = Num.qctcomp(rrd1, rrd2, qct) < 0; cz = state.pcount0;
            LXDIR: rb1 = rb2; rrd1 = ld[lPx]; lPx--; rrd2 = rd[rPx];
              ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) < 0; rb = rb2; rb2 = rb1; ipfnR = false;
              rb2 = rb | rb2; if (--cz > 0) goto LXDIR;
              zl[zPx] = rb2; zPx--;
              if (apl.DATTN()) return;
              rPx += inc2;
            } while (--ez > 0);
          }
          lPx += inc3; rPx += inc31; zPx += inc21;
        } while (--fz > 0);
      }
      lSFcs.px = lPx; rSFcs.px = rPx; zSFcs.px = zPx;
    }

    /// <summary>
    /// The double right operand steps down with the left one, using the negative qctcomp test. The
    /// result steps down by one per run.
    /// </summary>
    internal static void ScexFn994(ScexState state)
    {
      Apl apl = state.Apl;
      double qct = apl.QuadCT;
      ScexFcs lSFcs = state.lfcs;
      ScexFcs rSFcs = state.rfcs;
      ScexFcs zSFcs = state.zfcs;
      int lPx = lSFcs.px;
      int rPx = rSFcs.px;
      int zPx = zSFcs.px;
      int inc2 = rSFcs.inc2;
      int inc21 = zSFcs.inc2;
      int inc3 = lSFcs.inc3;
      int inc31 = rSFcs.inc3;
      double[] ld = lSFcs.d;
      double[] rd = rSFcs.d;
      BoolArray zl = zSFcs.b;
      bool rb1;
      double rrd1;
      bool rb2;
      double rrd2;
      bool rb;
      int cz, ez, fz;
      ref bool ipfnR = ref state.ipfnR;

      if ((fz = state.pcount2) > 0)
      {
        do
        {
          if ((ez = state.pcount1) > 0)
          {
            do
            {
              rrd1 = ld[lPx]; lPx--; rrd2 = rd[rPx]; rPx--; ipfnR = true;
              rb2 = Num.qctcomp(rrd1, rrd2, qct) < 0; cz = state.pcount0;
            LXDIR: rb1 = rb2; rrd1 = ld[lPx]; lPx--; rrd2 = rd[rPx]; rPx--;
              ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) < 0; rb = rb2; rb2 = rb1; ipfnR = false;
              rb2 = rb | rb2; if (--cz > 0) goto LXDIR;
              zl[zPx] = rb2; zPx--;
              if (apl.DATTN()) return;
              rPx += inc2;
            } while (--ez > 0);
          }
          lPx += inc3; rPx += inc31; zPx += inc21;
        } while (--fz > 0);
      }
      lSFcs.px = lPx; rSFcs.px = rPx; zSFcs.px = zPx;
    }

    /// <summary>
    /// The double right operand is strided by rfcs.inc1 + 1 with the negative qctcomp test, and the
    /// result is strided by zfcs.inc1 + 1.
    /// </summary>
    internal static void ScexFn995(ScexState state)
    {
      Apl apl = state.Apl;
      double qct = apl.QuadCT;
      ScexFcs lSFcs = state.lfcs;
      ScexFcs rSFcs = state.rfcs;
      ScexFcs zSFcs = state.zfcs;
      int lPx = lSFcs.px;
      int rPx = rSFcs.px;
      int zPx = zSFcs.px;
      int inc11 = rSFcs.inc1 + 1;
      int inc12 = zSFcs.inc1 + 1;
      int inc2 = rSFcs.inc2;
      int inc21 = zSFcs.inc2;
      int inc3 = lSFcs.inc3;
      int inc31 = rSFcs.inc3;
      double[] ld = lSFcs.d;
      double[] rd = rSFcs.d;
      BoolArray zl = zSFcs.b;
      bool rb1;
      double rrd1;
      bool rb2;
      double rrd2;
      bool rb;
      int cz, ez, fz;
      ref bool ipfnR = ref state.ipfnR;

      if ((fz = state.pcount2) > 0)
      {
        do
        {
          if ((ez = state.pcount1) > 0)
          {
            do
            {
              rrd1 = ld[lPx]; lPx--; rrd2 = rd[rPx]; rPx += inc11; ipfnR = true;
              rb2 = Num.qctcomp(rrd1, rrd2, qct) < 0; cz = state.pcount0;
            LXDIR: rb1 = rb2; rrd1 = ld[lPx]; lPx--; rrd2 = rd[rPx];
              rPx += inc11; ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) < 0; rb = rb2; rb2 = rb1; ipfnR = false;
              rb2 = rb | rb2; if (--cz > 0) goto LXDIR;
              zl[zPx] = rb2; zPx += inc12;
              if (apl.DATTN()) return;
              rPx += inc2;
            } while (--ez > 0);
          }
          lPx += inc3; rPx += inc31; zPx += inc21;
        } while (--fz > 0);
      }
      lSFcs.px = lPx; rSFcs.px = rPx; zSFcs.px = zPx;
    }

    /// <summary>
    /// The boolean right operand is held fixed for each run. A bit is set on any positive qctcomp,
    /// and the result steps down.
    /// </summary>
    internal static void ScexFn996(ScexState state)
    {
      Apl apl = state.Apl;
      double qct = apl.QuadCT;
      ScexFcs lSFcs = state.lfcs;
      ScexFcs rSFcs = state.rfcs;
      ScexFcs zSFcs = state.zfcs;
      int lPx = lSFcs.px;
      int rPx = rSFcs.px;
      int zPx = zSFcs.px;
      int inc2 = rSFcs.inc2;
      int inc21 = zSFcs.inc2;
      int inc3 = lSFcs.inc3;
      int inc31 = rSFcs.inc3;
      double[] ld = lSFcs.d;
      BoolArray rl = rSFcs.b;
      BoolArray zl = zSFcs.b;
      bool rb1;
      double rrd1;
      bool rb2;
      double rrd2;
      bool rb;
      int cz, ez, fz;
      ref bool ipfnR = ref state.ipfnR;

      if ((fz = state.pcount2) > 0)
      {
        do
        {
          if ((ez = state.pcount1) > 0)
          {
            do
            {
              rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]); ipfnR = true;
              // Only the tested sign changes here: > 0, where ScexFn987 uses < 0, with the same
              // reads and cursor moves.
              rb2 = Num.qctcomp(rrd1, rrd2, qct) > 0; cz = state.pcount0;
            LXDIR: rb1 = rb2; rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]);
              ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) > 0; rb = rb2; rb2 = rb1; ipfnR = false;
              rb2 = rb | rb2; if (--cz > 0) goto LXDIR;
              zl[zPx] = rb2; zPx--;
              if (apl.DATTN()) return;
              rPx += inc2;
            } while (--ez > 0);
          }
          lPx += inc3; rPx += inc31; zPx += inc21;
        } while (--fz > 0);
      }
      lSFcs.px = lPx; rSFcs.px = rPx; zSFcs.px = zPx;
    }

    /// <summary>
    /// The boolean right operand steps down with the left one, with a bit set on any positive
    /// qctcomp. The result steps down.
    /// </summary>
    internal static void ScexFn997(ScexState state)
    {
      Apl apl = state.Apl;
      double qct = apl.QuadCT;
      ScexFcs lSFcs = state.lfcs;
      ScexFcs rSFcs = state.rfcs;
      ScexFcs zSFcs = state.zfcs;
      int lPx = lSFcs.px;
      int rPx = rSFcs.px;
      int zPx = zSFcs.px;
      int inc2 = rSFcs.inc2;
      int inc21 = zSFcs.inc2;
      int inc3 = lSFcs.inc3;
      int inc31 = rSFcs.inc3;
      double[] ld = lSFcs.d;
      BoolArray rl = rSFcs.b;
      BoolArray zl = zSFcs.b;
      bool rb1;
      double rrd1;
      bool rb2;
      double rrd2;
      bool rb;
      int cz, ez, fz;
      ref bool ipfnR = ref state.ipfnR;

      if ((fz = state.pcount2) > 0)
      {
        do
        {
          if ((ez = state.pcount1) > 0)
          {
            do
            {
              rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]); rPx--;
              ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) > 0; cz = state.pcount0;
            LXDIR: rb1 = rb2; rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]);
              rPx--; ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) > 0; rb = rb2; rb2 = rb1; ipfnR = false;
              rb2 = rb | rb2; if (--cz > 0) goto LXDIR;
              zl[zPx] = rb2; zPx--;
              if (apl.DATTN()) return;
              rPx += inc2;
            } while (--ez > 0);
          }
          lPx += inc3; rPx += inc31; zPx += inc21;
        } while (--fz > 0);
      }
      lSFcs.px = lPx; rSFcs.px = rPx; zSFcs.px = zPx;
    }

    /// <summary>
    /// The boolean right operand is strided by rfcs.inc1 + 1 with the positive qctcomp test, and
    /// the result is strided by zfcs.inc1 + 1.
    /// </summary>
    internal static void ScexFn998(ScexState state)
    {
      Apl apl = state.Apl;
      double qct = apl.QuadCT;
      ScexFcs lSFcs = state.lfcs;
      ScexFcs rSFcs = state.rfcs;
      ScexFcs zSFcs = state.zfcs;
      int lPx = lSFcs.px;
      int rPx = rSFcs.px;
      int zPx = zSFcs.px;
      int inc11 = rSFcs.inc1 + 1;
      int inc12 = zSFcs.inc1 + 1;
      int inc2 = rSFcs.inc2;
      int inc21 = zSFcs.inc2;
      int inc3 = lSFcs.inc3;
      int inc31 = rSFcs.inc3;
      double[] ld = lSFcs.d;
      BoolArray rl = rSFcs.b;
      BoolArray zl = zSFcs.b;
      bool rb1;
      double rrd1;
      bool rb2;
      double rrd2;
      bool rb;
      int cz, ez, fz;
      ref bool ipfnR = ref state.ipfnR;

      if ((fz = state.pcount2) > 0)
      {
        do
        {
          if ((ez = state.pcount1) > 0)
          {
            do
            {
              rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]); rPx += inc11; ipfnR = true;
              rb2 = Num.qctcomp(rrd1, rrd2, qct) > 0; cz = state.pcount0;
            LXDIR: rb1 = rb2; rrd1 = ld[lPx]; lPx--; rrd2 = Prim.ToDouble(rl[rPx]);
              rPx += inc11; ipfnR = true; rb2 = Num.qctcomp(rrd1, rrd2, qct) > 0; rb = rb2; rb2 = rb1; ipfnR = false;
              rb2 = rb | rb2; if (--cz > 0) goto LXDIR;
              // The result cursor moves by inc12 per run here, then by inc21 after each pcount1
              // runs.
              zl[zPx] = rb2; zPx += inc12;
              if (apl.DATTN()) return;
              rPx += inc2;
            } while (--ez > 0);
          }
          lPx += inc3; rPx += inc31; zPx += inc21;
        } while (--fz > 0);
      }
      // As in the other kernels, this store is reached only when DATTN never returned true during
      // the loops.
      lSFcs.px = lPx; rSFcs.px = rPx; zSFcs.px = zPx;
    }
  }
}
