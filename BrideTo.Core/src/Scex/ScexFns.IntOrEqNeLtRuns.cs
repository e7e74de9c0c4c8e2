/*
 * Folds runs of comparisons into single Boolean results by OR-ing each run. The left operand is
 * always an integer array; the right operand is a Boolean, integer or double array. Each routine
 * copies the cursor positions and increments from ScexState into locals and walks three nested
 * loops: pcount2 outer passes, pcount1 runs per pass, and pcount0 + 1 pairs per run. It writes one
 * result per run and stores the moved positions back into lfcs, rfcs and zfcs at the end. The
 * routines differ only in the comparison and in how the right and result cursors move (held,
 * stepped down by one, or stepped forward by inc1 + 1). An attention check after every result can
 * end a routine early.
 */
using BrideTo.Core.Scex;
using BrideTo.Data;
using static BrideTo.Core.Prim;
namespace BrideTo.Scex;

public partial class ScexFns
{
  /// <summary>
  /// Tolerant-equality run. A result is true when any pair in the run compares equal under QuadCT.
  /// Left integers are widened to double first, and the right and result cursors both move forward
  /// by inc1 + 1.
  /// </summary>
  internal static void ScexFn725(ScexState state)
  {
    var apl = state.Apl;
    var qct = apl.QuadCT;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var lfcasx = lfcs.px;
    var rfcasx = rfcs.px;
    var zfcasx = zfcs.px;
    // The forward stride is inc1 + 1. With inc1 = 2 the right cursor moves 3 slots per pair, so a
    // run of three reads rd[p], rd[p+3] and rd[p+6].
    var rfcmdif = rfcs.inc1 + 1;
    var zfcmdif = zfcs.inc1 + 1;
    var rfcmnif = rfcs.inc2;
    var zfcmnif = zfcs.inc2;
    var lfcmdif = lfcs.inc3;
    var rfcmdifa = rfcs.inc3;
    var li = lfcs.i;
    var rd = rfcs.d;
    var zb = zfcs.b;
    bool lb;
    double ld;
    bool rb;
    double rd2;
    bool b, lb1;
    // A pcount2 or pcount1 of zero or less skips all work, and the positions are written back
    // unchanged.
    for (var outer = state.pcount2; outer > 0; outer--)
    {
      for (var middle = state.pcount1; middle > 0; middle--)
      {
        // The first pair is read ahead of the do loop, so a run holds pcount0 + 1 pairs. With
        // pcount0 = 2, a left cursor starting at 10 ends at 7 and the result is c0 | c1 | c2.
        ld = ToDouble(li[lfcasx--]);
        rd2 = rd[rfcasx];
        rfcasx += rfcmdif;
        // ipfnR is raised before every comparison but lowered only after the comparisons inside
        // the loop, so it is false whenever a run finishes.
        state.ipfnR = true;
        // qctcomp returning zero is what this routine counts as equal.
        b = Num.qctcomp(ld, rd2, qct) == 0;
        // This is a do-while, so the body runs once even when pcount0 is zero or negative, and a
        // run then still reads two pairs.
        var gcfirl = state.pcount0;
        do
        {
          // lb1 carries the OR of the earlier pairs so the new comparison can be folded into it.
          lb1 = b;
          ld = ToDouble(li[lfcasx--]);
          rd2 = rd[rfcasx];
          rfcasx += rfcmdif;
          state.ipfnR = true;
          lb = Num.qctcomp(ld, rd2, qct) == 0;
          rb = lb;
          state.ipfnR = false;
          // Once b is true it stays true, but the loop still reads every pair so the cursors reach
          // the end of the run.
          b = rb | lb1;
        } while (--gcfirl > 0);
        // One result is stored per run, not per pair.
        zb[zfcasx] = b;
        zfcasx += zfcmdif;
        // If DATTN reports true the routine returns at once. Results already stored stay in zb,
        // but lfcs, rfcs and zfcs keep the positions they had on entry.
        if (apl.DATTN()) return;
        // Each run's reads already moved the left cursor down. The right cursor only gets its inc2
        // step here.
        rfcasx += rfcmnif;
      }
      // After each pass of the middle loop, the left and right cursors take their inc3 step and
      // the result cursor takes its inc2 step.
      lfcasx += lfcmdif;
      rfcasx += rfcmdifa;
      zfcasx += zfcmnif;
    }
    // Storing the final positions leaves each cursor just past the elements this call consumed.
    lfcs.px = lfcasx;
    rfcs.px = rfcasx;
    zfcs.px = zfcasx;
  }

  /// <summary>
  /// Inequality run with an integer left and a Boolean right; a result is true when any pair
  /// differs. The right cursor stays on one slot for the whole run, so one right value is compared
  /// with pcount0 + 1 left values.
  /// </summary>
  internal static void ScexFn726(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var lfcasx = lfcs.px;
    var rfcasx = rfcs.px;
    var zfcasx = zfcs.px;
    var rfcmnif = rfcs.inc2;
    var zfcmnif = zfcs.inc2;
    var lfcmdif = lfcs.inc3;
    var rfcmdifa = rfcs.inc3;
    var li = lfcs.i;
    var rb = rfcs.b;
    var zb = zfcs.b;
    bool lb;
    int li2;
    bool rb2;
    int ri;
    bool b, lb1;
    for (var outer = state.pcount2; outer > 0; outer--)
    {
      for (var middle = state.pcount1; middle > 0; middle--)
      {
        li2 = li[lfcasx--];
        // ToInt converts the Boolean so the comparison is integer against integer.
        ri = ToInt(rb[rfcasx]);
        state.ipfnR = true;
        // Plain integer inequality; no tolerance applies to integers.
        b = li2 != ri;
        var gcfirl = state.pcount0;
        do
        {
          lb1 = b;
          li2 = li[lfcasx--];
          ri = ToInt(rb[rfcasx]);
          state.ipfnR = true;
          lb = li2 != ri;
          rb2 = lb;
          state.ipfnR = false;
          b = rb2 | lb1;
        } while (--gcfirl > 0);
        zb[zfcasx] = b;
        // The result cursor steps down by one per run, following the left cursor's downward walk.
        zfcasx--;
        if (apl.DATTN()) return;
        // Nothing moved the right cursor during the run, so inc2 alone carries it to the value for
        // the next run.
        rfcasx += rfcmnif;
      }
      lfcasx += lfcmdif;
      rfcasx += rfcmdifa;
      zfcasx += zfcmnif;
    }
    lfcs.px = lfcasx;
    rfcs.px = rfcasx;
    zfcs.px = zfcasx;
  }

  /// <summary>
  /// Like ScexFn726, except the right cursor steps down together with the left cursor, so the two
  /// operands pair element by element within a run.
  /// </summary>
  internal static void ScexFn727(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var lfcasx = lfcs.px;
    var rfcasx = rfcs.px;
    var zfcasx = zfcs.px;
    var rfcmnif = rfcs.inc2;
    var zfcmnif = zfcs.inc2;
    var lfcmdif = lfcs.inc3;
    var rfcmdifa = rfcs.inc3;
    var li = lfcs.i;
    var rb = rfcs.b;
    var zb = zfcs.b;
    bool lb;
    int li2;
    bool rb2;
    int ri;
    bool b, lb1;
    for (var outer = state.pcount2; outer > 0; outer--)
    {
      for (var middle = state.pcount1; middle > 0; middle--)
      {
        li2 = li[lfcasx--];
        // Both cursors fall together. Starting at left 10 and right 5 with pcount0 = 1, the pairs
        // are (10, 5) and (9, 4).
        ri = ToInt(rb[rfcasx--]);
        state.ipfnR = true;
        b = li2 != ri;
        var gcfirl = state.pcount0;
        do
        {
          lb1 = b;
          li2 = li[lfcasx--];
          ri = ToInt(rb[rfcasx--]);
          state.ipfnR = true;
          lb = li2 != ri;
          rb2 = lb;
          state.ipfnR = false;
          b = rb2 | lb1;
        } while (--gcfirl > 0);
        // The result still goes one slot down per run, independent of how far the operands moved.
        zb[zfcasx] = b;
        zfcasx--;
        if (apl.DATTN()) return;
        rfcasx += rfcmnif;
      }
      lfcasx += lfcmdif;
      rfcasx += rfcmdifa;
      zfcasx += zfcmnif;
    }
    lfcs.px = lfcasx;
    rfcs.px = rfcasx;
    zfcs.px = zfcasx;
  }

  /// <summary>
  /// Inequality run with a Boolean right. The right and result cursors move forward by inc1 + 1
  /// while the left cursor moves back by one.
  /// </summary>
  internal static void ScexFn728(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var lfcasx = lfcs.px;
    var rfcasx = rfcs.px;
    var zfcasx = zfcs.px;
    var rfcmdif = rfcs.inc1 + 1;
    var zfcmdif = zfcs.inc1 + 1;
    var rfcmnif = rfcs.inc2;
    var zfcmnif = zfcs.inc2;
    var lfcmdif = lfcs.inc3;
    var rfcmdifa = rfcs.inc3;
    var li = lfcs.i;
    var rb = rfcs.b;
    var zb = zfcs.b;
    bool lb;
    int li2;
    bool rb2;
    int ri;
    bool b, lb1;
    for (var outer = state.pcount2; outer > 0; outer--)
    {
      for (var middle = state.pcount1; middle > 0; middle--)
      {
        li2 = li[lfcasx--];
        ri = ToInt(rb[rfcasx]);
        // The right cursor advances after every read, including the read-ahead pair, so a run of n
        // pairs moves it n times the stride before the inc2 step.
        rfcasx += rfcmdif;
        state.ipfnR = true;
        b = li2 != ri;
        var gcfirl = state.pcount0;
        do
        {
          lb1 = b;
          li2 = li[lfcasx--];
          ri = ToInt(rb[rfcasx]);
          rfcasx += rfcmdif;
          state.ipfnR = true;
          lb = li2 != ri;
          rb2 = lb;
          state.ipfnR = false;
          b = rb2 | lb1;
        } while (--gcfirl > 0);
        zb[zfcasx] = b;
        // The result cursor uses its own inc1 + 1 stride, which can differ from the right
        // cursor's.
        zfcasx += zfcmdif;
        if (apl.DATTN()) return;
        rfcasx += rfcmnif;
      }
      lfcasx += lfcmdif;
      rfcasx += rfcmdifa;
      zfcasx += zfcmnif;
    }
    lfcs.px = lfcasx;
    rfcs.px = rfcasx;
    zfcs.px = zfcasx;
  }

  /// <summary>
  /// Inequality run with both operands integer and the right cursor held on one slot for the whole
  /// run.
  /// </summary>
  internal static void ScexFn729(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var lfcasx = lfcs.px;
    var rfcasx = rfcs.px;
    var zfcasx = zfcs.px;
    var rfcmnif = rfcs.inc2;
    var zfcmnif = zfcs.inc2;
    var lfcmdif = lfcs.inc3;
    var rfcmdifa = rfcs.inc3;
    var li = lfcs.i;
    var ri = rfcs.i;
    var zb = zfcs.b;
    bool lb;
    int li2;
    bool rb;
    int ri2;
    bool b, lb1;
    for (var outer = state.pcount2; outer > 0; outer--)
    {
      for (var middle = state.pcount1; middle > 0; middle--)
      {
        li2 = li[lfcasx--];
        ri2 = ri[rfcasx];
        state.ipfnR = true;
        // There is no conversion: both sides are read straight from the integer arrays.
        b = li2 != ri2;
        var gcfirl = state.pcount0;
        do
        {
          lb1 = b;
          li2 = li[lfcasx--];
          ri2 = ri[rfcasx];
          state.ipfnR = true;
          lb = li2 != ri2;
          rb = lb;
          state.ipfnR = false;
          b = rb | lb1;
        } while (--gcfirl > 0);
        zb[zfcasx] = b;
        zfcasx--;
        if (apl.DATTN()) return;
        // inc2 is the right cursor's only movement between runs in this variant.
        rfcasx += rfcmnif;
      }
      lfcasx += lfcmdif;
      rfcasx += rfcmdifa;
      zfcasx += zfcmnif;
    }
    lfcs.px = lfcasx;
    rfcs.px = rfcasx;
    zfcs.px = zfcasx;
  }

  /// <summary>
  /// Inequality run with both operands integer. Both cursors step down by one per pair, so elements
  /// pair one to one.
  /// </summary>
  internal static void ScexFn730(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var lfcasx = lfcs.px;
    var rfcasx = rfcs.px;
    var zfcasx = zfcs.px;
    var rfcmnif = rfcs.inc2;
    var zfcmnif = zfcs.inc2;
    var lfcmdif = lfcs.inc3;
    var rfcmdifa = rfcs.inc3;
    var li = lfcs.i;
    var ri = rfcs.i;
    var zb = zfcs.b;
    bool lb;
    int li2;
    bool rb;
    int ri2;
    bool b, lb1;
    for (var outer = state.pcount2; outer > 0; outer--)
    {
      for (var middle = state.pcount1; middle > 0; middle--)
      {
        li2 = li[lfcasx--];
        // The right cursor falls in step with the left. Over a run it moves pcount0 + 1 slots
        // before the inc2 step.
        ri2 = ri[rfcasx--];
        state.ipfnR = true;
        b = li2 != ri2;
        var gcfirl = state.pcount0;
        do
        {
          lb1 = b;
          li2 = li[lfcasx--];
          ri2 = ri[rfcasx--];
          state.ipfnR = true;
          lb = li2 != ri2;
          rb = lb;
          state.ipfnR = false;
          b = rb | lb1;
        } while (--gcfirl > 0);
        zb[zfcasx] = b;
        zfcasx--;
        if (apl.DATTN()) return;
        rfcasx += rfcmnif;
      }
      lfcasx += lfcmdif;
      rfcasx += rfcmdifa;
      zfcasx += zfcmnif;
    }
    lfcs.px = lfcasx;
    rfcs.px = rfcasx;
    zfcs.px = zfcasx;
  }

  /// <summary>
  /// Inequality run with both operands integer. The right and result cursors move forward by inc1 +
  /// 1 and the left cursor moves back.
  /// </summary>
  internal static void ScexFn731(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var lfcasx = lfcs.px;
    var rfcasx = rfcs.px;
    var zfcasx = zfcs.px;
    var rfcmdif = rfcs.inc1 + 1;
    var zfcmdif = zfcs.inc1 + 1;
    var rfcmnif = rfcs.inc2;
    var zfcmnif = zfcs.inc2;
    var lfcmdif = lfcs.inc3;
    var rfcmdifa = rfcs.inc3;
    var li = lfcs.i;
    var ri = rfcs.i;
    var zb = zfcs.b;
    bool lb;
    int li2;
    bool rb;
    int ri2;
    bool b, lb1;
    for (var outer = state.pcount2; outer > 0; outer--)
    {
      for (var middle = state.pcount1; middle > 0; middle--)
      {
        li2 = li[lfcasx--];
        ri2 = ri[rfcasx];
        // With inc1 = 0 the stride is 1, so the right operand is read left to right while the left
        // operand is read right to left.
        rfcasx += rfcmdif;
        state.ipfnR = true;
        b = li2 != ri2;
        var gcfirl = state.pcount0;
        do
        {
          lb1 = b;
          li2 = li[lfcasx--];
          ri2 = ri[rfcasx];
          rfcasx += rfcmdif;
          state.ipfnR = true;
          lb = li2 != ri2;
          rb = lb;
          state.ipfnR = false;
          b = rb | lb1;
        } while (--gcfirl > 0);
        zb[zfcasx] = b;
        // The result moves forward here, unlike the held and descending variants, which step it
        // down.
        zfcasx += zfcmdif;
        if (apl.DATTN()) return;
        rfcasx += rfcmnif;
      }
      lfcasx += lfcmdif;
      rfcasx += rfcmdifa;
      zfcasx += zfcmnif;
    }
    lfcs.px = lfcasx;
    rfcs.px = rfcasx;
    zfcs.px = zfcasx;
  }

  /// <summary>
  /// Tolerant-inequality run with an integer left and a double right. A pair counts as different
  /// when qctcomp gives anything but zero, and the right cursor is held for the run.
  /// </summary>
  internal static void ScexFn732(ScexState state)
  {
    var apl = state.Apl;
    var qct = apl.QuadCT;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var lfcasx = lfcs.px;
    var rfcasx = rfcs.px;
    var zfcasx = zfcs.px;
    var rfcmnif = rfcs.inc2;
    var zfcmnif = zfcs.inc2;
    var lfcmdif = lfcs.inc3;
    var rfcmdifa = rfcs.inc3;
    var li = lfcs.i;
    var rd = rfcs.d;
    var zb = zfcs.b;
    bool lb;
    double ld;
    bool rb;
    double rd2;
    bool b, lb1;
    for (var outer = state.pcount2; outer > 0; outer--)
    {
      for (var middle = state.pcount1; middle > 0; middle--)
      {
        // The left integer is widened to double so it can be passed to qctcomp with QuadCT.
        ld = ToDouble(li[lfcasx--]);
        rd2 = rd[rfcasx];
        state.ipfnR = true;
        // This is the complement of the test in ScexFn725. Pairs that one calls equal, this one
        // calls not different.
        b = Num.qctcomp(ld, rd2, qct) != 0;
        var gcfirl = state.pcount0;
        do
        {
          lb1 = b;
          ld = ToDouble(li[lfcasx--]);
          rd2 = rd[rfcasx];
          state.ipfnR = true;
          lb = Num.qctcomp(ld, rd2, qct) != 0;
          rb = lb;
          state.ipfnR = false;
          b = rb | lb1;
        } while (--gcfirl > 0);
        zb[zfcasx] = b;
        zfcasx--;
        if (apl.DATTN()) return;
        rfcasx += rfcmnif;
      }
      lfcasx += lfcmdif;
      rfcasx += rfcmdifa;
      zfcasx += zfcmnif;
    }
    lfcs.px = lfcasx;
    rfcs.px = rfcasx;
    zfcs.px = zfcasx;
  }

  /// <summary>
  /// Tolerant-inequality run in which the left and right cursors both step down by one per pair.
  /// </summary>
  internal static void ScexFn733(ScexState state)
  {
    var apl = state.Apl;
    var qct = apl.QuadCT;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var lfcasx = lfcs.px;
    var rfcasx = rfcs.px;
    var zfcasx = zfcs.px;
    var rfcmnif = rfcs.inc2;
    var zfcmnif = zfcs.inc2;
    var lfcmdif = lfcs.inc3;
    var rfcmdifa = rfcs.inc3;
    var li = lfcs.i;
    var rd = rfcs.d;
    var zb = zfcs.b;
    bool lb;
    double ld;
    bool rb;
    double rd2;
    bool b, lb1;
    for (var outer = state.pcount2; outer > 0; outer--)
    {
      for (var middle = state.pcount1; middle > 0; middle--)
      {
        ld = ToDouble(li[lfcasx--]);
        // The right double cursor falls with the left, so each pair uses matching positions.
        rd2 = rd[rfcasx--];
        state.ipfnR = true;
        b = Num.qctcomp(ld, rd2, qct) != 0;
        var gcfirl = state.pcount0;
        do
        {
          lb1 = b;
          ld = ToDouble(li[lfcasx--]);
          rd2 = rd[rfcasx--];
          state.ipfnR = true;
          lb = Num.qctcomp(ld, rd2, qct) != 0;
          rb = lb;
          state.ipfnR = false;
          b = rb | lb1;
        } while (--gcfirl > 0);
        zb[zfcasx] = b;
        zfcasx--;
        if (apl.DATTN()) return;
        rfcasx += rfcmnif;
      }
      lfcasx += lfcmdif;
      rfcasx += rfcmdifa;
      zfcasx += zfcmnif;
    }
    lfcs.px = lfcasx;
    rfcs.px = rfcasx;
    zfcs.px = zfcasx;
  }

  /// <summary>
  /// Tolerant-inequality run in which the right and result cursors move forward by inc1 + 1.
  /// </summary>
  internal static void ScexFn734(ScexState state)
  {
    var apl = state.Apl;
    var qct = apl.QuadCT;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var lfcasx = lfcs.px;
    var rfcasx = rfcs.px;
    var zfcasx = zfcs.px;
    var rfcmdif = rfcs.inc1 + 1;
    var zfcmdif = zfcs.inc1 + 1;
    var rfcmnif = rfcs.inc2;
    var zfcmnif = zfcs.inc2;
    var lfcmdif = lfcs.inc3;
    var rfcmdifa = rfcs.inc3;
    var li = lfcs.i;
    var rd = rfcs.d;
    var zb = zfcs.b;
    bool lb;
    double ld;
    bool rb;
    double rd2;
    bool b, lb1;
    for (var outer = state.pcount2; outer > 0; outer--)
    {
      for (var middle = state.pcount1; middle > 0; middle--)
      {
        ld = ToDouble(li[lfcasx--]);
        rd2 = rd[rfcasx];
        // The right cursor moves after every read, so the last pair of a run leaves it one stride
        // past its last element before the inc2 step.
        rfcasx += rfcmdif;
        state.ipfnR = true;
        b = Num.qctcomp(ld, rd2, qct) != 0;
        var gcfirl = state.pcount0;
        do
        {
          lb1 = b;
          ld = ToDouble(li[lfcasx--]);
          rd2 = rd[rfcasx];
          rfcasx += rfcmdif;
          state.ipfnR = true;
          lb = Num.qctcomp(ld, rd2, qct) != 0;
          rb = lb;
          state.ipfnR = false;
          b = rb | lb1;
        } while (--gcfirl > 0);
        zb[zfcasx] = b;
        zfcasx += zfcmdif;
        if (apl.DATTN()) return;
        rfcasx += rfcmnif;
      }
      lfcasx += lfcmdif;
      rfcasx += rfcmdifa;
      zfcasx += zfcmnif;
    }
    lfcs.px = lfcasx;
    rfcs.px = rfcasx;
    zfcs.px = zfcasx;
  }

  /// <summary>
  /// Less-than run with an integer left and a Boolean right held on one slot. A result is true when
  /// any left value is below the converted right value.
  /// </summary>
  internal static void ScexFn735(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var lfcasx = lfcs.px;
    var rfcasx = rfcs.px;
    var zfcasx = zfcs.px;
    var rfcmnif = rfcs.inc2;
    var zfcmnif = zfcs.inc2;
    var lfcmdif = lfcs.inc3;
    var rfcmdifa = rfcs.inc3;
    var li = lfcs.i;
    var rb = rfcs.b;
    var zb = zfcs.b;
    bool lb;
    int li2;
    bool rb2;
    int ri;
    bool b, lb1;
    for (var outer = state.pcount2; outer > 0; outer--)
    {
      for (var middle = state.pcount1; middle > 0; middle--)
      {
        li2 = li[lfcasx--];
        ri = ToInt(rb[rfcasx]);
        state.ipfnR = true;
        // This is strict less-than, so equal values give false.
        b = li2 < ri;
        var gcfirl = state.pcount0;
        do
        {
          lb1 = b;
          li2 = li[lfcasx--];
          ri = ToInt(rb[rfcasx]);
          state.ipfnR = true;
          lb = li2 < ri;
          rb2 = lb;
          state.ipfnR = false;
          b = rb2 | lb1;
        } while (--gcfirl > 0);
        zb[zfcasx] = b;
        zfcasx--;
        if (apl.DATTN()) return;
        rfcasx += rfcmnif;
      }
      lfcasx += lfcmdif;
      rfcasx += rfcmdifa;
      zfcasx += zfcmnif;
    }
    lfcs.px = lfcasx;
    rfcs.px = rfcasx;
    zfcs.px = zfcasx;
  }

  /// <summary>
  /// Less-than run with an integer left and a Boolean right, both cursors stepping down one per
  /// pair.
  /// </summary>
  internal static void ScexFn736(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var lfcasx = lfcs.px;
    var rfcasx = rfcs.px;
    var zfcasx = zfcs.px;
    var rfcmnif = rfcs.inc2;
    var zfcmnif = zfcs.inc2;
    var lfcmdif = lfcs.inc3;
    var rfcmdifa = rfcs.inc3;
    var li = lfcs.i;
    var rb = rfcs.b;
    var zb = zfcs.b;
    bool lb;
    int li2;
    bool rb2;
    int ri;
    bool b, lb1;
    for (var outer = state.pcount2; outer > 0; outer--)
    {
      for (var middle = state.pcount1; middle > 0; middle--)
      {
        li2 = li[lfcasx--];
        // The right Boolean is read and its cursor decremented in the same expression.
        ri = ToInt(rb[rfcasx--]);
        state.ipfnR = true;
        b = li2 < ri;
        var gcfirl = state.pcount0;
        do
        {
          lb1 = b;
          li2 = li[lfcasx--];
          ri = ToInt(rb[rfcasx--]);
          state.ipfnR = true;
          lb = li2 < ri;
          rb2 = lb;
          state.ipfnR = false;
          b = rb2 | lb1;
        } while (--gcfirl > 0);
        zb[zfcasx] = b;
        zfcasx--;
        if (apl.DATTN()) return;
        rfcasx += rfcmnif;
      }
      lfcasx += lfcmdif;
      rfcasx += rfcmdifa;
      zfcasx += zfcmnif;
    }
    lfcs.px = lfcasx;
    rfcs.px = rfcasx;
    zfcs.px = zfcasx;
  }

  /// <summary>
  /// Less-than run with a Boolean right. The right and result cursors move forward by inc1 + 1.
  /// </summary>
  internal static void ScexFn737(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var lfcasx = lfcs.px;
    var rfcasx = rfcs.px;
    var zfcasx = zfcs.px;
    var rfcmdif = rfcs.inc1 + 1;
    var zfcmdif = zfcs.inc1 + 1;
    var rfcmnif = rfcs.inc2;
    var zfcmnif = zfcs.inc2;
    var lfcmdif = lfcs.inc3;
    var rfcmdifa = rfcs.inc3;
    var li = lfcs.i;
    var rb = rfcs.b;
    var zb = zfcs.b;
    bool lb;
    int li2;
    bool rb2;
    int ri;
    bool b, lb1;
    for (var outer = state.pcount2; outer > 0; outer--)
    {
      for (var middle = state.pcount1; middle > 0; middle--)
      {
        li2 = li[lfcasx--];
        ri = ToInt(rb[rfcasx]);
        // The read-ahead pair also advances the right cursor, so the do loop starts on the next
        // strided element.
        rfcasx += rfcmdif;
        state.ipfnR = true;
        b = li2 < ri;
        var gcfirl = state.pcount0;
        do
        {
          lb1 = b;
          li2 = li[lfcasx--];
          ri = ToInt(rb[rfcasx]);
          rfcasx += rfcmdif;
          state.ipfnR = true;
          lb = li2 < ri;
          rb2 = lb;
          state.ipfnR = false;
          b = rb2 | lb1;
        } while (--gcfirl > 0);
        zb[zfcasx] = b;
        zfcasx += zfcmdif;
        if (apl.DATTN()) return;
        rfcasx += rfcmnif;
      }
      lfcasx += lfcmdif;
      rfcasx += rfcmdifa;
      zfcasx += zfcmnif;
    }
    lfcs.px = lfcasx;
    rfcs.px = rfcasx;
    zfcs.px = zfcasx;
  }

  /// <summary>
  /// Less-than run with both operands integer and the right cursor held for the run.
  /// </summary>
  internal static void ScexFn738(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var lfcasx = lfcs.px;
    var rfcasx = rfcs.px;
    var zfcasx = zfcs.px;
    var rfcmnif = rfcs.inc2;
    var zfcmnif = zfcs.inc2;
    var lfcmdif = lfcs.inc3;
    var rfcmdifa = rfcs.inc3;
    var li = lfcs.i;
    var ri = rfcs.i;
    var zb = zfcs.b;
    bool lb;
    int li2;
    bool rb;
    int ri2;
    bool b, lb1;
    for (var outer = state.pcount2; outer > 0; outer--)
    {
      for (var middle = state.pcount1; middle > 0; middle--)
      {
        li2 = li[lfcasx--];
        ri2 = ri[rfcasx];
        state.ipfnR = true;
        // Integer less-than with no tolerance.
        b = li2 < ri2;
        var gcfirl = state.pcount0;
        do
        {
          lb1 = b;
          li2 = li[lfcasx--];
          ri2 = ri[rfcasx];
          state.ipfnR = true;
          lb = li2 < ri2;
          rb = lb;
          state.ipfnR = false;
          b = rb | lb1;
        } while (--gcfirl > 0);
        zb[zfcasx] = b;
        zfcasx--;
        if (apl.DATTN()) return;
        rfcasx += rfcmnif;
      }
      lfcasx += lfcmdif;
      rfcasx += rfcmdifa;
      zfcasx += zfcmnif;
    }
    lfcs.px = lfcasx;
    rfcs.px = rfcasx;
    zfcs.px = zfcasx;
  }

  /// <summary>
  /// Less-than run with both operands integer, each stepping down by one per pair.
  /// </summary>
  internal static void ScexFn739(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var lfcasx = lfcs.px;
    var rfcasx = rfcs.px;
    var zfcasx = zfcs.px;
    var rfcmnif = rfcs.inc2;
    var zfcmnif = zfcs.inc2;
    var lfcmdif = lfcs.inc3;
    var rfcmdifa = rfcs.inc3;
    var li = lfcs.i;
    var ri = rfcs.i;
    var zb = zfcs.b;
    bool lb;
    int li2;
    bool rb;
    int ri2;
    bool b, lb1;
    for (var outer = state.pcount2; outer > 0; outer--)
    {
      for (var middle = state.pcount1; middle > 0; middle--)
      {
        li2 = li[lfcasx--];
        // Both sides fall together. Starting at left 4 and right 8 with pcount0 = 0, the pairs are
        // (4, 8) and (3, 7).
        ri2 = ri[rfcasx--];
        state.ipfnR = true;
        b = li2 < ri2;
        var gcfirl = state.pcount0;
        do
        {
          lb1 = b;
          li2 = li[lfcasx--];
          ri2 = ri[rfcasx--];
          state.ipfnR = true;
          lb = li2 < ri2;
          rb = lb;
          state.ipfnR = false;
          b = rb | lb1;
        } while (--gcfirl > 0);
        zb[zfcasx] = b;
        zfcasx--;
        if (apl.DATTN()) return;
        rfcasx += rfcmnif;
      }
      lfcasx += lfcmdif;
      rfcasx += rfcmdifa;
      zfcasx += zfcmnif;
    }
    lfcs.px = lfcasx;
    rfcs.px = rfcasx;
    zfcs.px = zfcasx;
  }

  /// <summary>
  /// Less-than run with both operands integer. The right and result cursors move forward by inc1 +
  /// 1.
  /// </summary>
  internal static void ScexFn740(ScexState state)
  {
    var apl = state.Apl;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var lfcasx = lfcs.px;
    var rfcasx = rfcs.px;
    var zfcasx = zfcs.px;
    var rfcmdif = rfcs.inc1 + 1;
    var zfcmdif = zfcs.inc1 + 1;
    var rfcmnif = rfcs.inc2;
    var zfcmnif = zfcs.inc2;
    var lfcmdif = lfcs.inc3;
    var rfcmdifa = rfcs.inc3;
    var li = lfcs.i;
    var ri = rfcs.i;
    var zb = zfcs.b;
    bool lb;
    int li2;
    bool rb;
    int ri2;
    bool b, lb1;
    for (var outer = state.pcount2; outer > 0; outer--)
    {
      for (var middle = state.pcount1; middle > 0; middle--)
      {
        li2 = li[lfcasx--];
        ri2 = ri[rfcasx];
        rfcasx += rfcmdif;
        state.ipfnR = true;
        b = li2 < ri2;
        var gcfirl = state.pcount0;
        do
        {
          lb1 = b;
          li2 = li[lfcasx--];
          ri2 = ri[rfcasx];
          rfcasx += rfcmdif;
          state.ipfnR = true;
          lb = li2 < ri2;
          rb = lb;
          state.ipfnR = false;
          b = rb | lb1;
        } while (--gcfirl > 0);
        zb[zfcasx] = b;
        // The result advances by the result cursor's own stride before the attention check.
        zfcasx += zfcmdif;
        if (apl.DATTN()) return;
        rfcasx += rfcmnif;
      }
      lfcasx += lfcmdif;
      rfcasx += rfcmdifa;
      zfcasx += zfcmnif;
    }
    lfcs.px = lfcasx;
    rfcs.px = rfcasx;
    zfcs.px = zfcasx;
  }

  /// <summary>
  /// Tolerant less-than run with an integer left and a double right held on one slot. A negative
  /// qctcomp result counts as less.
  /// </summary>
  internal static void ScexFn741(ScexState state)
  {
    var apl = state.Apl;
    var qct = apl.QuadCT;
    var lfcs = state.lfcs;
    var rfcs = state.rfcs;
    var zfcs = state.zfcs;
    var lfcasx = lfcs.px;
    var rfcasx = rfcs.px;
    var zfcasx = zfcs.px;
    var rfcmnif = rfcs.inc2;
    var zfcmnif = zfcs.inc2;
    var lfcmdif = lfcs.inc3;
    var rfcmdifa = rfcs.inc3;
    var li = lfcs.i;
    var rd = rfcs.d;
    var zb = zfcs.b;
    bool lb;
    double ld;
    bool rb;
    double rd2;
    bool b, lb1;
    for (var outer = state.pcount2; outer > 0; outer--)
    {
      for (var middle = state.pcount1; middle > 0; middle--)
      {
        ld = ToDouble(li[lfcasx--]);
        rd2 = rd[rfcasx];
        state.ipfnR = true;
        // A pair for which qctcomp gives zero, which ScexFn725 treats as equal, does not count as
        // less here.
        b = Num.qctcomp(ld, rd2, qct) < 0;
        var gcfirl = state.pcount0;
        do
        {
          lb1 = b;
          ld = ToDouble(li[lfcasx--]);
          rd2 = rd[rfcasx];
          state.ipfnR = true;
          lb = Num.qctcomp(ld, rd2, qct) < 0;
          rb = lb;
          state.ipfnR = false;
          b = rb | lb1;
        } while (--gcfirl > 0);
        zb[zfcasx] = b;
        zfcasx--;
        // On attention the positions are not stored, as in the other routines.
        if (apl.DATTN()) return;
        rfcasx += rfcmnif;
      }
      lfcasx += lfcmdif;
      rfcasx += rfcmdifa;
      zfcasx += zfcmnif;
    }
    // Storing the final positions leaves the left cursor below, and the result cursor past,
    // everything this call handled.
    lfcs.px = lfcasx;
    rfcs.px = rfcasx;
    zfcs.px = zfcasx;
  }
}
