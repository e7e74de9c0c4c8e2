/*
 * Applies one dyadic scalar operation between a Boolean left array and a right array held as
 * Boolean, int or double data. Each method holds one left item per outer pass and pairs it with
 * pcount1 consecutive right items, writing the results in order into the result buffer. Start
 * positions come from the px cursors of lfcs, rfcs and zfcs. After each pass rfcs.inc2 is added to
 * the right cursor, apl.DATTN() is polled, and at the end the advanced cursors are stored back.
 * The methods differ only in the right and result storage (b, i, d) and in the per-item operation.
 */
namespace BrideTo.Scex;

using System;
using BrideTo.Data;
using BrideTo.Core;
using BrideTo.Core.Scex;
using static BrideTo.Core.Prim;

public partial class ScexFns
{
  internal static void ScexFn1176(ScexState state)
  {
// ScalarDiv:XbX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    // Added to rx once per outer pass, after the inner loop. A negative value rewinds the right
    // operand and zero lets it run on.
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    BoolArray rs = rfcs.b;
    // Receives pcount0 times pcount1 items in order, so the buffer needs that many slots from zx
    // on.
    double[] zs = zfcs.d;
    double lv, rv, zv;
    // Counts down from pcount0, so a zero or negative count runs no rows and the unchanged cursors
    // are stored back.
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      // The left cursor moves one item per row and never inside the inner loop, so one left value
      // is held for the whole row.
      lv = ToDouble(ls[lx]); lx += 1;
      // With pcount1 at zero or below no results are written, yet rx still shifts by inc2 below.
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = ToDouble(rs[rx]); rx += 1;
        zv = Prim.DIVIDEddd(lv, rv);
        zs[zx] = zv; zx += 1;
        }
      // Polled once per row rather than per item. When it returns true the method exits before the
      // store below, so the three px fields keep their entry values and this row's inc2 step is
      // not applied.
      if (apl.DATTN()) return;
      rx += inc2;
      }
    // Writes the advanced cursors into the shared ScexFcs objects, where the caller and later
    // kernels read them.
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Same row walk as the Boolean-by-Boolean divide, but the right items come from rfcs.i and are
  /// widened to double before DIVIDEddd. The result is stored as double.
  /// </summary>
  internal static void ScexFn1177(ScexState state)
  {
// ScalarDiv:XiX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    int[] rs = rfcs.i;
    double[] zs = zfcs.d;
    double lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToDouble(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = ToDouble(rs[rx]); rx += 1;
        zv = Prim.DIVIDEddd(lv, rv);
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Right items are already double and feed DIVIDEddd directly; only the left Boolean is
  /// converted.
  /// </summary>
  internal static void ScexFn1178(ScexState state)
  {
// ScalarDiv:XdX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    double[] rs = rfcs.d;
    double[] zs = zfcs.d;
    double lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToDouble(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = Prim.DIVIDEddd(lv, rv);
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Boolean result with no arithmetic: lv | !rv is false only for lv false and rv true. For
  /// example, lv false against right items true, false stores false, true.
  /// </summary>
  internal static void ScexFn1179(ScexState state)
  {
// ScalarImplies:XbX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    BoolArray rs = rfcs.b;
    BoolArray zs = zfcs.b;
    bool lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ls[lx]; lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = lv | ! rv;
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Power with an int base, int exponent and int result. The left Boolean becomes an int through
  /// ToInt, IntPow combines it with each int right item, and results go to zfcs.i.
  /// </summary>
  internal static void ScexFn1180(ScexState state)
  {
// ScalarStar:XiX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    int[] rs = rfcs.i;
    int[] zs = zfcs.i;
    int lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToInt(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = Prim.IntPow(lv, rv);
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Carries the same label as the method above but holds a double left value and writes zfcs.d.
  /// The IntPow overload taking a double base is called here. Which of the two runs decides whether
  /// results land in zfcs.i or zfcs.d.
  /// </summary>
  internal static void ScexFn1181(ScexState state)
  {
// ScalarStar:XiX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    int[] rs = rfcs.i;
    double[] zs = zfcs.d;
    double lv, zv;
    // The exponent stays int, so IntPow receives the integral right item unchanged.
    int rv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToDouble(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = Prim.IntPow(lv, rv);
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Double exponents go through System.Math.Pow, and each raw result passes through Num.Check
  /// before it is stored.
  /// </summary>
  internal static void ScexFn1182(ScexState state)
  {
// ScalarStar:XdX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    double[] rs = rfcs.d;
    double[] zs = zfcs.d;
    double lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToDouble(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = Num.Check(System.Math.Pow(lv, rv));
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// The left Boolean becomes an int selector through ToInt, while the right Boolean becomes a
  /// double. CIRCLEiddA also receives apl, and its double result goes to zfcs.d.
  /// </summary>
  internal static void ScexFn1183(ScexState state)
  {
// ScalarCircle:XbX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    BoolArray rs = rfcs.b;
    double[] zs = zfcs.d;
    int lv;
    double rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToInt(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = ToDouble(rs[rx]); rx += 1;
        zv = Prim.CIRCLEiddA(lv, rv, apl);
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Like the Boolean-right circle kernel, except the right items are ints widened to double before
  /// CIRCLEiddA.
  /// </summary>
  internal static void ScexFn1184(ScexState state)
  {
// ScalarCircle:XiX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    int[] rs = rfcs.i;
    double[] zs = zfcs.d;
    int lv;
    double rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToInt(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = ToDouble(rs[rx]); rx += 1;
        zv = Prim.CIRCLEiddA(lv, rv, apl);
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Right items are doubles used as read, while the left stays an int via ToInt.
  /// </summary>
  internal static void ScexFn1185(ScexState state)
  {
// ScalarCircle:XdX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    double[] rs = rfcs.d;
    double[] zs = zfcs.d;
    int lv;
    double rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToInt(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = Prim.CIRCLEiddA(lv, rv, apl);
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Both items are converted to double, and LOGddd takes the held left value as its first argument
  /// and the right item as its second on every call in the row.
  /// </summary>
  internal static void ScexFn1186(ScexState state)
  {
// ScalarLogarithm:XbX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    BoolArray rs = rfcs.b;
    double[] zs = zfcs.d;
    double lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToDouble(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = ToDouble(rs[rx]); rx += 1;
        zv = Prim.LOGddd(lv, rv);
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Int right items are widened to double for LOGddd, and the results are stored as double.
  /// </summary>
  internal static void ScexFn1187(ScexState state)
  {
// ScalarLogarithm:XiX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    int[] rs = rfcs.i;
    double[] zs = zfcs.d;
    double lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToDouble(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = ToDouble(rs[rx]); rx += 1;
        zv = Prim.LOGddd(lv, rv);
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Double right items go straight to LOGddd with the held left value.
  /// </summary>
  internal static void ScexFn1188(ScexState state)
  {
// ScalarLogarithm:XdX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    double[] rs = rfcs.d;
    double[] zs = zfcs.d;
    double lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToDouble(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = Prim.LOGddd(lv, rv);
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Boolean less-than as a logic formula: !lv &amp; rv is true only when lv is false and rv is
  /// true. A true left item therefore makes its whole row false.
  /// </summary>
  internal static void ScexFn1189(ScexState state)
  {
// ScalarLess:XbX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    BoolArray rs = rfcs.b;
    BoolArray zs = zfcs.b;
    bool lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ls[lx]; lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = ! lv & rv;
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Integer residue through RESIDUEiii. The left Boolean is turned into an int by ToInt, and the
  /// result is stored in zfcs.i.
  /// </summary>
  internal static void ScexFn1190(ScexState state)
  {
// ScalarResidue:XiX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    int[] rs = rfcs.i;
    int[] zs = zfcs.i;
    int lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToInt(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = Prim.RESIDUEiii(lv, rv);
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Double residue with a comparison tolerance. apl.QuadCT is read once into ct before any loop,
  /// so every item in this call uses the same tolerance.
  /// </summary>
  internal static void ScexFn1191(ScexState state)
  {
// ScalarResidue:XdX
    Apl apl = state.Apl;
    double ct = apl.QuadCT;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    double[] rs = rfcs.d;
    double[] zs = zfcs.d;
    double lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToDouble(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = Prim.RESIDUEdddT(lv, rv, ct);
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Boolean and: a false left item yields a false row whatever the right items hold.
  /// </summary>
  internal static void ScexFn1192(ScexState state)
  {
// ScalarAnd:XbX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    BoolArray rs = rfcs.b;
    BoolArray zs = zfcs.b;
    bool lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ls[lx]; lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = lv & rv;
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Int minimum of the converted left item and each right item. On a tie the conditional takes rv,
  /// which equals lv, so the shared value is stored.
  /// </summary>
  internal static void ScexFn1193(ScexState state)
  {
// ScalarMin:XiX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    int[] rs = rfcs.i;
    int[] zs = zfcs.i;
    int lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToInt(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = lv < rv ? lv : rv;
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Double minimum by the same conditional. lv &lt; rv is false when either side is NaN, so rv is
  /// stored in that case.
  /// </summary>
  internal static void ScexFn1194(ScexState state)
  {
// ScalarMin:XdX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    double[] rs = rfcs.d;
    double[] zs = zfcs.d;
    double lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToDouble(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = lv < rv ? lv : rv;
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Boolean or: a true left item yields a true row whatever the right items hold.
  /// </summary>
  internal static void ScexFn1195(ScexState state)
  {
// ScalarOr:XbX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    BoolArray rs = rfcs.b;
    BoolArray zs = zfcs.b;
    bool lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ls[lx]; lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = lv | rv;
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Int maximum: the Boolean left becomes an int through ToInt, and ties store rv.
  /// </summary>
  internal static void ScexFn1196(ScexState state)
  {
// ScalarMax:XiX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    int[] rs = rfcs.i;
    int[] zs = zfcs.i;
    int lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToInt(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = lv > rv ? lv : rv;
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Double maximum. lv &gt; rv is false when either side is NaN, so rv is stored in that case.
  /// </summary>
  internal static void ScexFn1197(ScexState state)
  {
// ScalarMax:XdX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    double[] rs = rfcs.d;
    double[] zs = zfcs.d;
    double lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToDouble(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = lv > rv ? lv : rv;
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Stores !lv | rv, which is false only for lv true and rv false. With lv true the row copies the
  /// right items, and with lv false every result is true.
  /// </summary>
  internal static void ScexFn1198(ScexState state)
  {
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    BoolArray rs = rfcs.b;
    BoolArray zs = zfcs.b;
    bool lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ls[lx]; lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = ! lv | rv;
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Each right double and the held left double go to SHRIEKdddA along with apl, and the double
  /// result is stored.
  /// </summary>
  internal static void ScexFn1213(ScexState state)
  {
// ScalarBinomial:XdX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    double[] rs = rfcs.d;
    double[] zs = zfcs.d;
    double lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToDouble(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = Prim.SHRIEKdddA(lv, rv, apl);
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Boolean equality: lv == rv holds when both match, so a true left item copies the right row and
  /// a false one inverts it.
  /// </summary>
  internal static void ScexFn1214(ScexState state)
  {
// ScalarEqu:XbX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    BoolArray rs = rfcs.b;
    BoolArray zs = zfcs.b;
    bool lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ls[lx]; lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = lv == rv;
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Compares exactly after ToInt converts the left Boolean, with no tolerance applied to the int
  /// data.
  /// </summary>
  internal static void ScexFn1215(ScexState state)
  {
// ScalarEqu:XiX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    int[] rs = rfcs.i;
    BoolArray zs = zfcs.b;
    int lv, rv;
    bool zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToInt(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = lv == rv;
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Equality under tolerance: qctcomp gets lv, rv and the ct read once from apl.QuadCT, and only a
  /// zero result counts as equal.
  /// </summary>
  internal static void ScexFn1216(ScexState state)
  {
// ScalarEqu:XdX
    Apl apl = state.Apl;
    double ct = apl.QuadCT;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    double[] rs = rfcs.d;
    BoolArray zs = zfcs.b;
    double lv, rv;
    bool zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToDouble(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = Num.qctcomp(lv, rv, ct) == 0;
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Boolean unequal as exclusive or: a false left item copies the right row and a true one inverts
  /// it.
  /// </summary>
  internal static void ScexFn1217(ScexState state)
  {
// ScalarNextu:XbX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    BoolArray rs = rfcs.b;
    BoolArray zs = zfcs.b;
    bool lv, rv, zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ls[lx]; lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = lv ^ rv;
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Exact int inequality after ToInt converts the left Boolean.
  /// </summary>
  internal static void ScexFn1218(ScexState state)
  {
// ScalarNextu:XiX
    Apl apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    int[] rs = rfcs.i;
    BoolArray zs = zfcs.b;
    int lv, rv;
    bool zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToInt(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = lv != rv;
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }

  /// <summary>
  /// Tolerant inequality, the negation of the tolerant equality test: any nonzero qctcomp result
  /// stores true, and ct is fixed for the whole call.
  /// </summary>
  internal static void ScexFn1219(ScexState state)
  {
// ScalarNextu:XdX
    Apl apl = state.Apl;
    double ct = apl.QuadCT;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lx = lfcs.px;
    int rx = rfcs.px;
    int zx = zfcs.px;
    int inc2 = rfcs.inc2;
    BoolArray ls = lfcs.b;
    double[] rs = rfcs.d;
    BoolArray zs = zfcs.b;
    double lv, rv;
    bool zv;
    for (int o0 = state.pcount0; 0 < o0; o0--)
      {
      lv = ToDouble(ls[lx]); lx += 1;
      for (int i1 = state.pcount1; 0 < i1; i1--)
        {
        rv = rs[rx]; rx += 1;
        zv = Num.qctcomp(lv, rv, ct) != 0;
        zs[zx] = zv; zx += 1;
        }
      if (apl.DATTN()) return;
      rx += inc2;
      }
    lfcs.px = lx; rfcs.px = rx; zfcs.px = zx;
  }
}
