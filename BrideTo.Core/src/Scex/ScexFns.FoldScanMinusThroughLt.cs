/*
 * Scalar kernels that combine one run of items from the left operand's cursor (ScexState.lfcs)
 * into the result's cursor (ScexState.zfcs). Each kernel handles one element type (BoolArray,
 * int[] or double[]) and one scalar operation. There are two loop shapes. A backward fold reads
 * pcount0 items downward from lfcs.px, combines them right to left and writes one item. A forward
 * scan reads pcount0 items upward and writes one running item for each item read. Every kernel
 * copies both cursors into locals and stores them back at the end, so the next call on the same
 * state carries on where this one stopped; each step passes the new item as the left operand and
 * the accumulated value as the right.
 */
namespace BrideTo.Scex {
using System;
using System.Reflection.Emit;
using System.Text;

using BrideTo.Core.Scex;
using BrideTo.Data;

using Apl = BrideTo.Core.Apl;
using Prim = BrideTo.Core.Prim;
using ScexFcs = BrideTo.Core.ScexFcs;


public partial class ScexFns: System.Object {
  /// <summary>
  /// Backward fold by minus over doubles, with each difference passed through Num.Check. With 5 3 1
  /// at px-2, px-1 and px, the seed is 1, then 3-1 gives 2, then 5-2 gives 3, which is 5-(3-1).
  /// </summary>
  static internal void ScexFn2098 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    double[] ld = lfcs.d;
    double[] zd = zfcs.d;
    double ldx, temp, newtemp;
    int count = state.pcount0;
    // The item at lfcs.px is the rightmost of the run and seeds the accumulator. lx moves down, so
    // each later item lies to its left.
    ldx = ld[lx];
    lx--;
    temp = ldx;
    // Jumping straight to the count test means a count of 1 performs no operation and writes the
    // seed item as it is.
    goto setup1;
    loop1:;
    ldx = ld[lx];
    lx--;
    newtemp = Num.Check(ldx - temp);
    temp = newtemp;
    setup1:;
    // Pre-decrement: the first item was consumed before this test, so the body runs pcount0-1
    // times.
    if (--count > 0) goto loop1;
    // Only one result item is written per call, after the whole run is folded.
    zd[zx] = temp;
    zx++;
    // For pcount0 ≥ 1, lfcs.px ends pcount0 places below where it started and zfcs.px one place
    // above, ready for the next run.
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Backward fold over booleans with item AND accumulated. The result is true only when every item
  /// of the run is true, so 1 1 0 gives 0.
  /// </summary>
  static internal void ScexFn2099 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    BoolArray zb = zfcs.b;
    bool lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = lb[lx];
    lx--;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = lb[lx];
    lx--;
    newtemp = lbx & temp;
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zb[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Same loop and operation as ScexFn2099: boolean AND folded right to left into one item.
  /// </summary>
  static internal void ScexFn2100 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    BoolArray zb = zfcs.b;
    bool lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = lb[lx];
    lx--;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = lb[lx];
    lx--;
    newtemp = lbx & temp;
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zb[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Forward scan by integer product: reads pcount0 items upward from lfcs.px and writes a running
  /// product for each, so 2 3 4 gives 2 6 24. The multiply is checked, so an int overflow throws
  /// OverflowException rather than wrapping.
  /// </summary>
  static internal void ScexFn2101 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    int[] li = lfcs.i;
    int[] zi = zfcs.i;
    int lix, temp, newtemp;
    int count = state.pcount0;
    lix = li[lx];
    // lx moves up here, unlike in the folds, because a scan accumulates from the leftmost item.
    lx++;
    temp = lix;
    goto setup1;
    loop1:;
    lix = li[lx];
    lx++;
    newtemp = checked(lix * temp);
    temp = newtemp;
    setup1:;
    // setup1 stores before the count test, so the seed is written too; for pcount0 ≥ 1 exactly
    // pcount0 items go to zi.
    zi[zx] = temp;
    zx++;
    // Tested after the store, so the last running value is written before the loop exits.
    if (--count > 0) goto loop1;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  static internal void ScexFn2102 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    int[] li = lfcs.i;
    double[] zd = zfcs.d;
    double lix, temp, newtemp;
    int count = state.pcount0;
    lix = Prim.ToDouble(li[lx]);
    lx++;
    temp = lix;
    goto setup1;
    loop1:;
    lix = Prim.ToDouble(li[lx]);
    lx++;
    newtemp = Num.Check(lix * temp);
    temp = newtemp;
    setup1:;
    zd[zx] = temp;
    zx++;
    if (--count > 0) goto loop1;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Forward product scan over doubles; each running product goes through Num.Check before it is
  /// stored.
  /// </summary>
  static internal void ScexFn2103 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    double[] ld = lfcs.d;
    double[] zd = zfcs.d;
    double ldx, temp, newtemp;
    int count = state.pcount0;
    ldx = ld[lx];
    lx++;
    temp = ldx;
    goto setup1;
    loop1:;
    ldx = ld[lx];
    lx++;
    newtemp = Num.Check(ldx * temp);
    temp = newtemp;
    setup1:;
    zd[zx] = temp;
    zx++;
    if (--count > 0) goto loop1;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Backward fold of booleans widened to double, using Prim.DIVIDEddd(item, accumulated). The
  /// result column is double, so even a one-item run is written as 0.0 or 1.0.
  /// </summary>
  static internal void ScexFn2104 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    double[] zd = zfcs.d;
    double lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = Prim.ToDouble(lb[lx]);
    lx--;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = Prim.ToDouble(lb[lx]);
    lx--;
    newtemp = Prim.DIVIDEddd(lbx, temp);
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zd[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  static internal void ScexFn2105 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    int[] li = lfcs.i;
    double[] zd = zfcs.d;
    double lix, temp, newtemp;
    int count = state.pcount0;
    lix = Prim.ToDouble(li[lx]);
    lx--;
    temp = lix;
    goto setup1;
    loop1:;
    lix = Prim.ToDouble(li[lx]);
    lx--;
    newtemp = Prim.DIVIDEddd(lix, temp);
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zd[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Backward fold of doubles by Prim.DIVIDEddd, right to left. For 8 4 2 ending at lfcs.px, the
  /// calls are DIVIDEddd(4,2) and then DIVIDEddd(8, that result).
  /// </summary>
  static internal void ScexFn2106 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    double[] ld = lfcs.d;
    double[] zd = zfcs.d;
    double ldx, temp, newtemp;
    int count = state.pcount0;
    ldx = ld[lx];
    lx--;
    temp = ldx;
    goto setup1;
    loop1:;
    ldx = ld[lx];
    lx--;
    newtemp = Prim.DIVIDEddd(ldx, temp);
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zd[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Backward fold of booleans with item OR NOT accumulated. For 0 1 1 ending at lfcs.px, the seed
  /// is 1, then 1 | !1 gives 1, then 0 | !1 gives 0.
  /// </summary>
  static internal void ScexFn2107 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    BoolArray zb = zfcs.b;
    bool lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = lb[lx];
    lx--;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = lb[lx];
    lx--;
    newtemp = lbx | !temp;
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zb[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Same loop and operation as ScexFn2107.
  /// </summary>
  static internal void ScexFn2108 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    BoolArray zb = zfcs.b;
    bool lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = lb[lx];
    lx--;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = lb[lx];
    lx--;
    newtemp = lbx | !temp;
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zb[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Backward fold of ints by Prim.IntPow(item, accumulated), so 2 3 2 ending at lfcs.px becomes
  /// IntPow(2, IntPow(3, 2)). The result stays in the int column.
  /// </summary>
  static internal void ScexFn2109 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    int[] li = lfcs.i;
    int[] zi = zfcs.i;
    int lix, temp, newtemp;
    int count = state.pcount0;
    lix = li[lx];
    lx--;
    temp = lix;
    goto setup1;
    loop1:;
    lix = li[lx];
    lx--;
    newtemp = Prim.IntPow(lix, temp);
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zi[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Power fold of ints widened to double: Math.Pow(item, accumulated) applied right to left, each
  /// result passed through Num.Check.
  /// </summary>
  static internal void ScexFn2110 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    int[] li = lfcs.i;
    double[] zd = zfcs.d;
    double lix, temp, newtemp;
    int count = state.pcount0;
    lix = Prim.ToDouble(li[lx]);
    lx--;
    temp = lix;
    goto setup1;
    loop1:;
    lix = Prim.ToDouble(li[lx]);
    lx--;
    newtemp = Num.Check(Math.Pow(lix, temp));
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zd[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Same steps as ScexFn2110, reading doubles directly with no widening.
  /// </summary>
  static internal void ScexFn2111 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    double[] ld = lfcs.d;
    double[] zd = zfcs.d;
    double ldx, temp, newtemp;
    int count = state.pcount0;
    ldx = ld[lx];
    lx--;
    temp = ldx;
    goto setup1;
    loop1:;
    ldx = ld[lx];
    lx--;
    newtemp = Num.Check(Math.Pow(ldx, temp));
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zd[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Backward fold with Prim.CIRCLEiddA, also passed the interpreter from state.Apl. Each new
  /// boolean item is widened and passed through Num.CheckInt to form the left argument; the
  /// accumulated double is the right argument. The seed never goes through Num.CheckInt, since it
  /// only ever serves as a right argument.
  /// </summary>
  static internal void ScexFn2112 (ScexState state) {
    Apl apl = state.Apl;
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    double[] zd = zfcs.d;
    double lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = Prim.ToDouble(lb[lx]);
    lx--;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = Prim.ToDouble(lb[lx]);
    lx--;
    newtemp = Prim.CIRCLEiddA(Num.CheckInt(lbx), temp, apl);
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zd[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Same as ScexFn2112 with int items: each item is widened, then Num.CheckInt yields the integer
  /// left argument of CIRCLEiddA.
  /// </summary>
  static internal void ScexFn2113 (ScexState state) {
    Apl apl = state.Apl;
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    int[] li = lfcs.i;
    double[] zd = zfcs.d;
    double lix, temp, newtemp;
    int count = state.pcount0;
    lix = Prim.ToDouble(li[lx]);
    lx--;
    temp = lix;
    goto setup1;
    loop1:;
    lix = Prim.ToDouble(li[lx]);
    lx--;
    newtemp = Prim.CIRCLEiddA(Num.CheckInt(lix), temp, apl);
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zd[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Same as ScexFn2112 with double items: Num.CheckInt turns each non-seed item into the int that
  /// CIRCLEiddA takes as its left argument.
  /// </summary>
  static internal void ScexFn2114 (ScexState state) {
    Apl apl = state.Apl;
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    double[] ld = lfcs.d;
    double[] zd = zfcs.d;
    double ldx, temp, newtemp;
    int count = state.pcount0;
    ldx = ld[lx];
    lx--;
    temp = ldx;
    goto setup1;
    loop1:;
    ldx = ld[lx];
    lx--;
    newtemp = Prim.CIRCLEiddA(Num.CheckInt(ldx), temp, apl);
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zd[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Backward fold by Prim.LOGddd(item, accumulated) of booleans widened to double.
  /// </summary>
  static internal void ScexFn2115 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    double[] zd = zfcs.d;
    double lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = Prim.ToDouble(lb[lx]);
    lx--;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = Prim.ToDouble(lb[lx]);
    lx--;
    newtemp = Prim.LOGddd(lbx, temp);
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zd[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// LOGddd fold of int items widened to double, right to left.
  /// </summary>
  static internal void ScexFn2116 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    int[] li = lfcs.i;
    double[] zd = zfcs.d;
    double lix, temp, newtemp;
    int count = state.pcount0;
    lix = Prim.ToDouble(li[lx]);
    lx--;
    temp = lix;
    goto setup1;
    loop1:;
    lix = Prim.ToDouble(li[lx]);
    lx--;
    newtemp = Prim.LOGddd(lix, temp);
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zd[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// LOGddd fold over doubles: 2 8 ending at lfcs.px becomes LOGddd(2, 8).
  /// </summary>
  static internal void ScexFn2117 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    double[] ld = lfcs.d;
    double[] zd = zfcs.d;
    double ldx, temp, newtemp;
    int count = state.pcount0;
    ldx = ld[lx];
    lx--;
    temp = ldx;
    goto setup1;
    loop1:;
    ldx = ld[lx];
    lx--;
    newtemp = Prim.LOGddd(ldx, temp);
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zd[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Backward fold of booleans with NOT item AND accumulated. Any 1 before the last item zeroes the
  /// running value for good; 0 1 ending at lfcs.px gives !0 &amp; 1, which is 1.
  /// </summary>
  static internal void ScexFn2118 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    BoolArray zb = zfcs.b;
    bool lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = lb[lx];
    lx--;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = lb[lx];
    lx--;
    newtemp = !lbx & temp;
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zb[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Same loop and operation as ScexFn2118.
  /// </summary>
  static internal void ScexFn2119 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    BoolArray zb = zfcs.b;
    bool lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = lb[lx];
    lx--;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = lb[lx];
    lx--;
    newtemp = !lbx & temp;
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zb[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Backward fold of ints by Prim.RESIDUEiii(item, accumulated): for 3 10 ending at lfcs.px, the
  /// single step is RESIDUEiii(3, 10).
  /// </summary>
  static internal void ScexFn2120 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    int[] li = lfcs.i;
    int[] zi = zfcs.i;
    int lix, temp, newtemp;
    int count = state.pcount0;
    lix = li[lx];
    lx--;
    temp = lix;
    goto setup1;
    loop1:;
    lix = li[lx];
    lx--;
    newtemp = Prim.RESIDUEiii(lix, temp);
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zi[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Backward fold of doubles by Prim.RESIDUEdddT with apl.QuadCT. QuadCT is read once before the
  /// loop, so every step of the run uses the same tolerance.
  /// </summary>
  static internal void ScexFn2121 (ScexState state) {
    Apl apl = state.Apl;
    double qct = apl.QuadCT;
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    double[] ld = lfcs.d;
    double[] zd = zfcs.d;
    double ldx, temp, newtemp;
    int count = state.pcount0;
    ldx = ld[lx];
    lx--;
    temp = ldx;
    goto setup1;
    loop1:;
    ldx = ld[lx];
    lx--;
    newtemp = Prim.RESIDUEdddT(ldx, temp, qct);
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zd[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Boolean AND fold, the same loop as ScexFn2099.
  /// </summary>
  static internal void ScexFn2122 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    BoolArray zb = zfcs.b;
    bool lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = lb[lx];
    lx--;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = lb[lx];
    lx--;
    newtemp = lbx & temp;
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zb[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Boolean AND fold, the same loop as ScexFn2099.
  /// </summary>
  static internal void ScexFn2123 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    BoolArray zb = zfcs.b;
    bool lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = lb[lx];
    lx--;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = lb[lx];
    lx--;
    newtemp = lbx & temp;
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zb[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Forward scan of ints keeping the running minimum. The comparison is strict, so on a tie the
  /// accumulated value is kept; 5 3 4 gives 5 3 3.
  /// </summary>
  static internal void ScexFn2124 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    int[] li = lfcs.i;
    int[] zi = zfcs.i;
    int lix, temp, newtemp;
    int count = state.pcount0;
    lix = li[lx];
    lx++;
    temp = lix;
    goto setup1;
    loop1:;
    lix = li[lx];
    lx++;
    newtemp = lix < temp ? lix: temp;
    temp = newtemp;
    setup1:;
    zi[zx] = temp;
    zx++;
    if (--count > 0) goto loop1;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Forward running-minimum scan over doubles. Because &lt; is false whenever NaN is involved, a
  /// NaN item is never taken once the accumulator holds a number, while a NaN seed is carried to
  /// the end.
  /// </summary>
  static internal void ScexFn2125 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    double[] ld = lfcs.d;
    double[] zd = zfcs.d;
    double ldx, temp, newtemp;
    int count = state.pcount0;
    ldx = ld[lx];
    lx++;
    temp = ldx;
    goto setup1;
    loop1:;
    ldx = ld[lx];
    lx++;
    newtemp = ldx < temp ? ldx: temp;
    temp = newtemp;
    setup1:;
    zd[zx] = temp;
    zx++;
    if (--count > 0) goto loop1;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Backward fold of booleans by OR: the result is true as soon as any item of the run is true.
  /// </summary>
  static internal void ScexFn2126 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    BoolArray zb = zfcs.b;
    bool lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = lb[lx];
    lx--;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = lb[lx];
    lx--;
    newtemp = lbx | temp;
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zb[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Same loop and operation as ScexFn2126.
  /// </summary>
  static internal void ScexFn2127 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    BoolArray zb = zfcs.b;
    bool lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = lb[lx];
    lx--;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = lb[lx];
    lx--;
    newtemp = lbx | temp;
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zb[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Forward scan of ints keeping the running maximum; 1 4 2 gives 1 4 4.
  /// </summary>
  static internal void ScexFn2128 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    int[] li = lfcs.i;
    int[] zi = zfcs.i;
    int lix, temp, newtemp;
    int count = state.pcount0;
    lix = li[lx];
    lx++;
    temp = lix;
    goto setup1;
    loop1:;
    lix = li[lx];
    lx++;
    newtemp = lix > temp ? lix: temp;
    temp = newtemp;
    setup1:;
    zi[zx] = temp;
    zx++;
    if (--count > 0) goto loop1;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Forward running-maximum scan over doubles, with the same strict comparison as ScexFn2125 in
  /// the opposite direction.
  /// </summary>
  static internal void ScexFn2129 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    double[] ld = lfcs.d;
    double[] zd = zfcs.d;
    double ldx, temp, newtemp;
    int count = state.pcount0;
    ldx = ld[lx];
    lx++;
    temp = ldx;
    goto setup1;
    loop1:;
    ldx = ld[lx];
    lx++;
    newtemp = ldx > temp ? ldx: temp;
    temp = newtemp;
    setup1:;
    zd[zx] = temp;
    zx++;
    if (--count > 0) goto loop1;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Backward fold of booleans with NOT item OR accumulated. For 1 0 ending at lfcs.px, the seed is
  /// 0, giving !1 | 0, which is 0.
  /// </summary>
  static internal void ScexFn2130 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    BoolArray zb = zfcs.b;
    bool lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = lb[lx];
    lx--;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = lb[lx];
    lx--;
    newtemp = !lbx | temp;
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zb[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Same loop and operation as ScexFn2130.
  /// </summary>
  static internal void ScexFn2131 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    BoolArray zb = zfcs.b;
    bool lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = lb[lx];
    lx--;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = lb[lx];
    lx--;
    newtemp = !lbx | temp;
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zb[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Backward fold of doubles by Prim.SHRIEKdddA(item, accumulated), passing the interpreter from
  /// state.Apl to each call.
  /// </summary>
  static internal void ScexFn2140 (ScexState state) {
    Apl apl = state.Apl;
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    double[] ld = lfcs.d;
    double[] zd = zfcs.d;
    double ldx, temp, newtemp;
    int count = state.pcount0;
    ldx = ld[lx];
    lx--;
    temp = ldx;
    goto setup1;
    loop1:;
    ldx = ld[lx];
    lx--;
    newtemp = Prim.SHRIEKdddA(ldx, temp, apl);
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zd[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Forward boolean scan with item equals accumulated. Each output is 1 exactly when an even
  /// number of zeros has been read so far, so 1 0 0 gives 1 0 1.
  /// </summary>
  static internal void ScexFn2141 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    BoolArray zb = zfcs.b;
    bool lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = lb[lx];
    lx++;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = lb[lx];
    lx++;
    newtemp = lbx == temp;
    temp = newtemp;
    setup1:;
    zb[zx] = temp;
    zx++;
    if (--count > 0) goto loop1;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Backward fold of ints by equality, converted to 0 or 1 by Prim.ToInt at each step. For 2 2 2
  /// ending at lfcs.px, the first step gives 1 and the second compares 2 with 1, giving 0.
  /// </summary>
  static internal void ScexFn2142 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    int[] li = lfcs.i;
    int[] zi = zfcs.i;
    int lix, temp;
    bool newtemp;
    int newtemp_1;
    int count = state.pcount0;
    lix = li[lx];
    lx--;
    temp = lix;
    goto setup1;
    loop1:;
    lix = li[lx];
    lx--;
    // After the first step the accumulator can only be 0 or 1, so later items are compared with
    // that flag, not with the original values.
    newtemp = (lix == temp);
    newtemp_1 = Prim.ToInt(newtemp);
    temp = newtemp_1;
    setup1:;
    if (--count > 0) goto loop1;
    zi[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Tolerant equality fold of doubles. A step is true when Num.qctcomp with apl.QuadCT returns 0;
  /// the flag is stored as 0.0 or 1.0 and becomes the right operand of the next comparison.
  /// </summary>
  static internal void ScexFn2143 (ScexState state) {
    Apl apl = state.Apl;
    double qct = apl.QuadCT;
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    double[] ld = lfcs.d;
    double[] zd = zfcs.d;
    double ldx, temp;
    bool newtemp;
    double newtemp_1;
    int count = state.pcount0;
    ldx = ld[lx];
    lx--;
    temp = ldx;
    goto setup1;
    loop1:;
    ldx = ld[lx];
    lx--;
    newtemp = (Num.qctcomp(ldx, temp, qct) == 0);
    newtemp_1 = Prim.ToDouble(newtemp);
    temp = newtemp_1;
    setup1:;
    if (--count > 0) goto loop1;
    zd[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Forward boolean scan by exclusive OR. Each output is 1 when the items read so far hold an odd
  /// number of ones, so 1 1 0 1 gives 1 0 0 1.
  /// </summary>
  static internal void ScexFn2144 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    BoolArray zb = zfcs.b;
    bool lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = lb[lx];
    lx++;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = lb[lx];
    lx++;
    newtemp = lbx ^ temp;
    temp = newtemp;
    setup1:;
    zb[zx] = temp;
    zx++;
    if (--count > 0) goto loop1;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Backward fold of ints by not-equal, converted to 0 or 1 at each step. 3 3 ending at lfcs.px
  /// gives 0, and 5 3 3 then compares 5 with 0, giving 1.
  /// </summary>
  static internal void ScexFn2145 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    int[] li = lfcs.i;
    int[] zi = zfcs.i;
    int lix, temp;
    bool newtemp;
    int newtemp_1;
    int count = state.pcount0;
    lix = li[lx];
    lx--;
    temp = lix;
    goto setup1;
    loop1:;
    lix = li[lx];
    lx--;
    newtemp = !(lix == temp);
    newtemp_1 = Prim.ToInt(newtemp);
    temp = newtemp_1;
    setup1:;
    if (--count > 0) goto loop1;
    zi[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Tolerant not-equal fold of doubles. A step is true when Num.qctcomp with apl.QuadCT is
  /// nonzero; the flag is stored as 0.0 or 1.0 and carried as the right operand of the next step.
  /// </summary>
  static internal void ScexFn2146 (ScexState state) {
    Apl apl = state.Apl;
    double qct = apl.QuadCT;
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    double[] ld = lfcs.d;
    double[] zd = zfcs.d;
    double ldx, temp;
    bool newtemp;
    double newtemp_1;
    int count = state.pcount0;
    ldx = ld[lx];
    lx--;
    temp = ldx;
    goto setup1;
    loop1:;
    ldx = ld[lx];
    lx--;
    newtemp = (Num.qctcomp(ldx, temp, qct) != 0);
    newtemp_1 = Prim.ToDouble(newtemp);
    temp = newtemp_1;
    setup1:;
    if (--count > 0) goto loop1;
    zd[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Backward fold of booleans with NOT item AND accumulated, the same operation as ScexFn2118.
  /// </summary>
  static internal void ScexFn2147 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    BoolArray zb = zfcs.b;
    bool lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = lb[lx];
    lx--;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = lb[lx];
    lx--;
    newtemp = !lbx & temp;
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zb[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Same loop and operation as ScexFn2118.
  /// </summary>
  static internal void ScexFn2148 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    BoolArray lb = lfcs.b;
    BoolArray zb = zfcs.b;
    bool lbx, temp, newtemp;
    int count = state.pcount0;
    lbx = lb[lx];
    lx--;
    temp = lbx;
    goto setup1;
    loop1:;
    lbx = lb[lx];
    lx--;
    newtemp = !lbx & temp;
    temp = newtemp;
    setup1:;
    if (--count > 0) goto loop1;
    zb[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

  /// <summary>
  /// Backward fold of ints by less-than, turned into 0 or 1 at each step. For 0 1 5 ending at
  /// lfcs.px, 1 &lt; 5 gives 1, then 0 &lt; 1 gives 1.
  /// </summary>
  static internal void ScexFn2149 (ScexState state) {
    ScexFcs zfcs = state.zfcs;
    ScexFcs lfcs = state.lfcs;
    int lx = lfcs.px;
    int zx = zfcs.px;
    int[] li = lfcs.i;
    int[] zi = zfcs.i;
    int lix, temp;
    bool newtemp;
    int newtemp_1;
    int count = state.pcount0;
    lix = li[lx];
    lx--;
    temp = lix;
    goto setup1;
    loop1:;
    lix = li[lx];
    lx--;
    newtemp = (lix < temp);
    newtemp_1 = Prim.ToInt(newtemp);
    temp = newtemp_1;
    setup1:;
    if (--count > 0) goto loop1;
    zi[zx] = temp;
    zx++;
    lfcs.px = lx;
    zfcs.px = zx;
  }

};
}
