/*
 * Element-wise comparison kernels that fill the boolean result array zfcs.b. The left operand is
 * the boolean array lfcs.b, and the right operand is int (i), double (d) or bool (b) data. The
 * tests are greater-than, less-or-equal, or the matching logical form for two booleans. Each
 * method copies the three cursors' positions and steps from ScexState into locals, walks pcount2
 * outer rows of pcount1 elements, and writes the positions back at the end. Paired variants AND a
 * run of comparisons into one result. Double kernels compare through Num.qctcomp with apl.QuadCT,
 * and apl.DATTN() is checked after every result.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
    public partial class ScexFns
    {
        /// <summary>
        /// Compares the left element, converted by Prim.ToInt, with an int right element using
        /// &gt;. The right and result positions move forward by inc1 + 1 per element.
        /// </summary>
        internal static void ScexFn309(ScexState state)
        {
            var apl = state.Apl; var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            // The stored inc1 is one less than the actual step. An inc1 of 0 walks consecutive
            // elements, and an inc1 of 2 from rpx = 0 reads 0, 3, 6. The inc2 value is added once
            // per element after that step, and inc3 once per outer row.
            var rinc1 = rfcs.inc1 + 1; var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var ri = rfcs.i; var zb = zfcs.b;
            // ipfnR aliases state.ipfnR, so each assignment to it is written straight into the
            // shared state, not into a local.
            var lv = 0; var rv = 0; ref var ipfnR = ref state.ipfnR;
            // The method writes pcount2 × pcount1 results: pcount2 = 2 and pcount1 = 3 give six
            // booleans. A count of zero or less writes nothing, and the positions are stored back
            // unchanged.
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    // The comparison is a plain integer >, with no tolerance. A converted left of
                    // 1 against a right of 0 stores true, and 1 against 1 stores false.
                    lv = Prim.ToInt(lb[lpx]); --lpx; rv = ri[rpx]; rpx += rinc1; ipfnR = true; zb[zpx] = lv > rv; zpx += zinc1;
                    // The result for this element is already in zb when apl.DATTN() is tested.
                    // Returning here skips the rinc2 step and the write-back at the end, so the
                    // cursors in state keep their entry positions. The result array and ipfnR
                    // already show the elements done.
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                // These row-end adjustments come after the per-element steps of the row's last
                // element. The left and right positions take inc3, while the result position takes
                // its inc2.
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            // The positions were copied into locals, so without this write-back every move made in
            // the loops would be lost to the next kernel using the same cursors.
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
        /// <summary>
        /// This is the reduction form of ScexFn309. For each output element it compares pcount0 + 1
        /// pairs with &gt; and ANDs them, writing one boolean per run.
        /// </summary>
        internal static void ScexFn310(ScexState state)
        {
            var apl = state.Apl; var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            var rinc1 = rfcs.inc1 + 1; var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var ri = rfcs.i; var zb = zfcs.b;
            var g1 = false; var v1 = 0; var v2 = false; var v3 = 0; ref var ipfnR = ref state.ipfnR; var gs1 = false;
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    // The first comparison of a run seeds v2, and the inner loop then folds in the
                    // rest.
                    v1 = Prim.ToInt(lb[lpx]); v3 = ri[rpx]; rpx += rinc1; ipfnR = true; v2 = v1 > v3;
                    // The counter is tested only at the bottom, so the body always runs at least
                    // once. With pcount0 = 3 a run has four comparisons, and a pcount0 of zero or
                    // less still gives two.
                    for (var p0 = state.pcount0;;)
                    {
                        // The fold needs three variables. gs1 keeps the result so far, v2 is
                        // reused for the new comparison, and g1 holds that comparison for the AND
                        // below. Comparisons of true, true, false fold to true, then true, then
                        // false.
                        gs1 = v2; v1 = Prim.ToInt(lb[lpx]); v3 = ri[rpx]; rpx += rinc1; ipfnR = true; v2 = v1 > v3; g1 = v2;
                        // ipfnR is set to false once a result has been folded in. It is set back to
                        // true just before each new comparison.
                        v2 = gs1; ipfnR = false; v2 = v2 & g1; --p0; if (p0 <= 0) break;
                    }
                    // Only the folded value reaches zb. The result position therefore moves once
                    // per run, while the right position has moved once per comparison.
                    zb[zpx] = v2; zpx += zinc1;
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
        internal static void ScexFn311(ScexState state)
        {
            var apl = state.Apl; var qct = apl.QuadCT;
            var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var rdd = rfcs.d; var zb = zfcs.b;
            var lv = 0.0; var rv = 0.0; ref var ipfnR = ref state.ipfnR;
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    // Only the sign of qctcomp's result is used: a positive value stores true, and
                    // zero or negative stores false.
                    lv = Prim.ToDouble(lb[lpx]); --lpx; rv = rdd[rpx]; --rpx; ipfnR = true; zb[zpx] = Num.qctcomp(lv, rv, qct) > 0; --zpx;
                    // The rinc2 step follows the unit step down, so the two combine. From rpx = 5,
                    // the step down gives 4, and an inc2 of 1 brings it back to 5, so that right
                    // element is read again for the next element.
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
        /// <summary>
        /// This is the reduction counterpart of ScexFn311. Each run of pcount0 + 1 tolerant &gt;
        /// comparisons, taken with the right position stepping down by one, is ANDed into a single
        /// result.
        /// </summary>
        internal static void ScexFn312(ScexState state)
        {
            var apl = state.Apl; var qct = apl.QuadCT;
            var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var rdd = rfcs.d; var zb = zfcs.b;
            var lv1 = 0.0; var rv1 = false; var v2 = false; var v3 = 0.0; ref var ipfnR = ref state.ipfnR; var gs1 = false;
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    lv1 = Prim.ToDouble(lb[lpx]); v3 = rdd[rpx]; --rpx; ipfnR = true; v2 = Num.qctcomp(lv1, v3, qct) > 0;
                    for (var p0 = state.pcount0;;)
                    {
                        gs1 = v2; lv1 = Prim.ToDouble(lb[lpx]); v3 = rdd[rpx]; --rpx; ipfnR = true; v2 = Num.qctcomp(lv1, v3, qct) > 0; rv1 = v2;
                        // A false anywhere in the run makes the stored result false. Later
                        // comparisons in the run are still made, so the right position always
                        // moves by the full run length.
                        v2 = gs1; ipfnR = false; v2 = v2 & rv1; --p0; if (p0 <= 0) break;
                    }
                    // The result position steps down once per run, not once per comparison.
                    zb[zpx] = v2; --zpx;
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
        /// <summary>
        /// Same as ScexFn311, except the right and result positions advance by inc1 + 1 per element
        /// instead of stepping down by one.
        /// </summary>
        internal static void ScexFn313(ScexState state)
        {
            var apl = state.Apl; var qct = apl.QuadCT;
            var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            var rinc1 = rfcs.inc1 + 1; var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var rdd = rfcs.d; var zb = zfcs.b;
            var lv = 0.0; var rv = 0.0; ref var ipfnR = ref state.ipfnR;
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    lv = Prim.ToDouble(lb[lpx]); --lpx; rv = rdd[rpx]; rpx += rinc1; ipfnR = true; zb[zpx] = Num.qctcomp(lv, rv, qct) > 0; zpx += zinc1;
                    // The right position takes rinc2 on top of the rinc1 step taken above. With
                    // inc1 = 0 and inc2 = 2, it moves three places per element.
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
        /// <summary>
        /// This is the reduction counterpart of ScexFn313. It ANDs pcount0 + 1 tolerant &gt;
        /// comparisons per output, with the right position advancing by inc1 + 1 at each
        /// comparison.
        /// </summary>
        internal static void ScexFn314(ScexState state)
        {
            var apl = state.Apl; var qct = apl.QuadCT;
            var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            var rinc1 = rfcs.inc1 + 1; var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var rdd = rfcs.d; var zb = zfcs.b;
            var lv1 = 0.0; var rv1 = false; var v2 = false; var v3 = 0.0; ref var ipfnR = ref state.ipfnR; var gs1 = false;
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    lv1 = Prim.ToDouble(lb[lpx]); v3 = rdd[rpx]; rpx += rinc1; ipfnR = true; v2 = Num.qctcomp(lv1, v3, qct) > 0;
                    for (var p0 = state.pcount0;;)
                    {
                        gs1 = v2; lv1 = Prim.ToDouble(lb[lpx]); v3 = rdd[rpx]; rpx += rinc1; ipfnR = true; v2 = Num.qctcomp(lv1, v3, qct) > 0; rv1 = v2;
                        v2 = gs1; ipfnR = false; v2 = v2 & rv1; --p0; if (p0 <= 0) break;
                    }
                    // The right position advances per comparison, so with inc1 = 1 and pcount0 = 2
                    // a run of three comparisons moves it by 6 before rinc2 is added. The result
                    // position moves by only inc1 + 1.
                    zb[zpx] = v2; zpx += zinc1;
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
        /// <summary>
        /// Tests less-or-equal for two boolean operands, written as !lv | rv with no numeric
        /// conversion. All positions step down by one.
        /// </summary>
        internal static void ScexFn315(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var rb = rfcs.b; var zb = zfcs.b;
            var lv = false; var rv = false; ref var ipfnR = ref state.ipfnR;
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    // The expression !lv | rv is false only when lv is true and rv is false. That
                    // is the single pair where lv <= rv fails if false ranks below true.
                    lv = lb[lpx]; --lpx; rv = rb[rpx]; --rpx; ipfnR = true; zb[zpx] = !lv | rv; --zpx;
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
        /// <summary>
        /// This is the reduction counterpart of ScexFn315. It ANDs pcount0 + 1 values of !lv | rv
        /// per output.
        /// </summary>
        internal static void ScexFn316(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var rb = rfcs.b; var zb = zfcs.b;
            var lv1 = false; var rv1 = false; var v2 = false; var v3 = false; ref var ipfnR = ref state.ipfnR; var gs1 = false;
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    lv1 = lb[lpx]; rv1 = rb[rpx]; --rpx; ipfnR = true; v2 = !lv1 | rv1;
                    for (var p0 = state.pcount0;;)
                    {
                        gs1 = v2; lv1 = lb[lpx]; rv1 = rb[rpx]; --rpx; ipfnR = true; v2 = !lv1 | rv1; v3 = v2;
                        // With pcount0 = 1, the pairs (true, false) and then (false, true) give
                        // false and true, and false & true stores false.
                        v2 = gs1; ipfnR = false; v2 = v2 & v3; --p0; if (p0 <= 0) break;
                    }
                    zb[zpx] = v2; --zpx;
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
        /// <summary>
        /// Same as ScexFn315, except the right and result positions advance by inc1 + 1 per
        /// element.
        /// </summary>
        internal static void ScexFn317(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            var rinc1 = rfcs.inc1 + 1; var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var rb = rfcs.b; var zb = zfcs.b;
            var lv = false; var rv = false; ref var ipfnR = ref state.ipfnR;
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    // Each stored value is !lv | rv for one pair. Left true with right true stores
                    // true.
                    lv = lb[lpx]; --lpx; rv = rb[rpx]; rpx += rinc1; ipfnR = true; zb[zpx] = !lv | rv; zpx += zinc1;
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
        /// <summary>
        /// This is the reduction counterpart of ScexFn317. Each output ANDs pcount0 + 1 values of
        /// !lv | rv, with the right position advancing by inc1 + 1 at each one.
        /// </summary>
        internal static void ScexFn318(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            var rinc1 = rfcs.inc1 + 1; var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var rb = rfcs.b; var zb = zfcs.b;
            var lv1 = false; var rv1 = false; var v2 = false; var v3 = false; ref var ipfnR = ref state.ipfnR; var gs1 = false;
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    lv1 = lb[lpx]; rv1 = rb[rpx]; rpx += rinc1; ipfnR = true; v2 = !lv1 | rv1;
                    for (var p0 = state.pcount0;;)
                    {
                        // The new value is copied to v3 because the next line overwrites v2 with
                        // the result so far before ANDing.
                        gs1 = v2; lv1 = lb[lpx]; rv1 = rb[rpx]; rpx += rinc1; ipfnR = true; v2 = !lv1 | rv1; v3 = v2;
                        v2 = gs1; ipfnR = false; v2 = v2 & v3; --p0; if (p0 <= 0) break;
                    }
                    zb[zpx] = v2; zpx += zinc1;
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
        /// <summary>
        /// Integer less-or-equal, using the left bool through Prim.ToInt and the int right data.
        /// All positions step down by one, matching the step pattern of ScexFn311.
        /// </summary>
        internal static void ScexFn319(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var ri = rfcs.i; var zb = zfcs.b;
            var lv = 0; var rv = 0; ref var ipfnR = ref state.ipfnR;
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    // This is a plain integer <= with no tolerance, unlike the double kernels. A
                    // converted left of 1 against a right of 1 stores true.
                    lv = Prim.ToInt(lb[lpx]); --lpx; rv = ri[rpx]; --rpx; ipfnR = true; zb[zpx] = lv <= rv; --zpx;
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
        /// <summary>
        /// This is the reduction counterpart of ScexFn319. Each output ANDs pcount0 + 1 integer
        /// &lt;= comparisons, taken with the right position stepping down by one.
        /// </summary>
        internal static void ScexFn320(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var ri = rfcs.i; var zb = zfcs.b;
            var lv1 = 0; var rv1 = false; var v2 = false; var v3 = 0; ref var ipfnR = ref state.ipfnR; var gs1 = false;
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    lv1 = Prim.ToInt(lb[lpx]); v3 = ri[rpx]; --rpx; ipfnR = true; v2 = lv1 <= v3;
                    for (var p0 = state.pcount0;;)
                    {
                        gs1 = v2; lv1 = Prim.ToInt(lb[lpx]); v3 = ri[rpx]; --rpx; ipfnR = true; v2 = lv1 <= v3; rv1 = v2;
                        // The stored value is true only if every comparison in the run held. Left
                        // 0 against rights 3 and then −1 gives true, then false.
                        v2 = gs1; ipfnR = false; v2 = v2 & rv1; --p0; if (p0 <= 0) break;
                    }
                    zb[zpx] = v2; --zpx;
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
        /// <summary>
        /// Same as ScexFn319, except the right and result positions advance by inc1 + 1 per
        /// element.
        /// </summary>
        internal static void ScexFn321(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            var rinc1 = rfcs.inc1 + 1; var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var ri = rfcs.i; var zb = zfcs.b;
            var lv = 0; var rv = 0; ref var ipfnR = ref state.ipfnR;
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    lv = Prim.ToInt(lb[lpx]); --lpx; rv = ri[rpx]; rpx += rinc1; ipfnR = true; zb[zpx] = lv <= rv; zpx += zinc1;
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
        /// <summary>
        /// This is the reduction counterpart of ScexFn321. Each output ANDs pcount0 + 1 integer
        /// &lt;= comparisons, with the right position advancing by inc1 + 1 at each one.
        /// </summary>
        internal static void ScexFn322(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            var rinc1 = rfcs.inc1 + 1; var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var ri = rfcs.i; var zb = zfcs.b;
            var lv1 = 0; var rv1 = false; var v2 = false; var v3 = 0; ref var ipfnR = ref state.ipfnR; var gs1 = false;
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    lv1 = Prim.ToInt(lb[lpx]); v3 = ri[rpx]; rpx += rinc1; ipfnR = true; v2 = lv1 <= v3;
                    for (var p0 = state.pcount0;;)
                    {
                        gs1 = v2; lv1 = Prim.ToInt(lb[lpx]); v3 = ri[rpx]; rpx += rinc1; ipfnR = true; v2 = lv1 <= v3; rv1 = v2;
                        v2 = gs1; ipfnR = false; v2 = v2 & rv1; --p0; if (p0 <= 0) break;
                    }
                    // One boolean is written per run, so the result position advances by inc1 + 1
                    // once per run.
                    zb[zpx] = v2; zpx += zinc1;
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
        /// <summary>
        /// Tolerant less-or-equal on doubles, stepping all positions down by one. The test qctcomp
        /// &lt;= 0 is the exact complement of the &gt; 0 test in ScexFn311, so for the same inputs
        /// the two kernels store opposite booleans.
        /// </summary>
        internal static void ScexFn323(ScexState state)
        {
            var apl = state.Apl; var qct = apl.QuadCT;
            var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var rdd = rfcs.d; var zb = zfcs.b;
            var lv = 0.0; var rv = 0.0; ref var ipfnR = ref state.ipfnR;
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    lv = Prim.ToDouble(lb[lpx]); --lpx; rv = rdd[rpx]; --rpx; ipfnR = true; zb[zpx] = Num.qctcomp(lv, rv, qct) <= 0; --zpx;
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
        /// <summary>
        /// This is the reduction counterpart of ScexFn323. Each output ANDs pcount0 + 1 tolerant
        /// &lt;= comparisons, taken with the right position stepping down by one.
        /// </summary>
        internal static void ScexFn324(ScexState state)
        {
            var apl = state.Apl; var qct = apl.QuadCT;
            var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var rdd = rfcs.d; var zb = zfcs.b;
            var lv1 = 0.0; var rv1 = false; var v2 = false; var v3 = 0.0; ref var ipfnR = ref state.ipfnR; var gs1 = false;
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    lv1 = Prim.ToDouble(lb[lpx]); v3 = rdd[rpx]; --rpx; ipfnR = true; v2 = Num.qctcomp(lv1, v3, qct) <= 0;
                    for (var p0 = state.pcount0;;)
                    {
                        gs1 = v2; lv1 = Prim.ToDouble(lb[lpx]); v3 = rdd[rpx]; --rpx; ipfnR = true; v2 = Num.qctcomp(lv1, v3, qct) <= 0; rv1 = v2;
                        // The fold ends with ipfnR false whenever the run completes, whereas the
                        // single-comparison kernels leave it true.
                        v2 = gs1; ipfnR = false; v2 = v2 & rv1; --p0; if (p0 <= 0) break;
                    }
                    zb[zpx] = v2; --zpx;
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
        /// <summary>
        /// Same as ScexFn323, except the right and result positions advance by inc1 + 1 per
        /// element.
        /// </summary>
        internal static void ScexFn325(ScexState state)
        {
            var apl = state.Apl; var qct = apl.QuadCT;
            var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            var rinc1 = rfcs.inc1 + 1; var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var rdd = rfcs.d; var zb = zfcs.b;
            var lv = 0.0; var rv = 0.0; ref var ipfnR = ref state.ipfnR;
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    lv = Prim.ToDouble(lb[lpx]); --lpx; rv = rdd[rpx]; rpx += rinc1; ipfnR = true; zb[zpx] = Num.qctcomp(lv, rv, qct) <= 0; zpx += zinc1;
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
        /// <summary>
        /// This is the reduction counterpart of ScexFn325. Each output ANDs pcount0 + 1 tolerant
        /// &lt;= comparisons, with the right position advancing by inc1 + 1 at each one.
        /// </summary>
        internal static void ScexFn326(ScexState state)
        {
            var apl = state.Apl; var qct = apl.QuadCT;
            var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            var rinc1 = rfcs.inc1 + 1; var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var rdd = rfcs.d; var zb = zfcs.b;
            var lv1 = 0.0; var rv1 = false; var v2 = false; var v3 = 0.0; ref var ipfnR = ref state.ipfnR; var gs1 = false;
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    lv1 = Prim.ToDouble(lb[lpx]); v3 = rdd[rpx]; rpx += rinc1; ipfnR = true; v2 = Num.qctcomp(lv1, v3, qct) <= 0;
                    for (var p0 = state.pcount0;;)
                    {
                        gs1 = v2; lv1 = Prim.ToDouble(lb[lpx]); v3 = rdd[rpx]; rpx += rinc1; ipfnR = true; v2 = Num.qctcomp(lv1, v3, qct) <= 0; rv1 = v2;
                        v2 = gs1; ipfnR = false; v2 = v2 & rv1; --p0; if (p0 <= 0) break;
                    }
                    zb[zpx] = v2; zpx += zinc1;
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
        /// <summary>
        /// Tests greater-or-equal for two boolean operands, written as lv | !rv, stepping all
        /// positions down by one like ScexFn315.
        /// </summary>
        internal static void ScexFn327(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
            var lpx = lfcs.px; var rpx = rfcs.px; var zpx = zfcs.px;
            var rinc2 = rfcs.inc2; var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3; var rinc3 = rfcs.inc3;
            var lb = lfcs.b; var rb = rfcs.b; var zb = zfcs.b;
            var lv = false; var rv = false; ref var ipfnR = ref state.ipfnR;
            for (var p2 = state.pcount2; p2 > 0; p2--)
            {
                for (var p1 = state.pcount1; p1 > 0; p1--)
                {
                    // The expression lv | !rv is false only when lv is false and rv is true, the
                    // mirror of the pair excluded in ScexFn315.
                    lv = lb[lpx]; --lpx; rv = rb[rpx]; --rpx; ipfnR = true; zb[zpx] = lv | !rv; --zpx;
                    if (apl.DATTN()) return; rpx += rinc2;
                }
                lpx += linc3; rpx += rinc3; zpx += zinc2;
            }
            lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
        }
    }
}
