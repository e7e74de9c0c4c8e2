/*
 * Kernels that compare a left operand stored as booleans with a right operand of booleans, ints or
 * doubles, and write boolean results. Each kernel copies the px position and the inc1, inc2 and
 * inc3 steps of the lfcs, rfcs and zfcs cursors in ScexState into locals. It then runs pcount2
 * outer passes of pcount1 results each and stores the final positions back into px. Some kernels
 * store one comparison per result; the others AND a run of pcount0+1 comparisons against one fixed
 * left item into each result. After every stored result the kernel polls apl.DATTN(), and a true
 * answer ends the call before px is stored back.
 */
using BrideTo.Core.Scex;
using BrideTo.Data;
using BrideTo.Core;
using static BrideTo.Data.Num;
using static BrideTo.Core.Prim;

namespace BrideTo.Scex
{
    public partial class ScexFns    
    {
        internal static void ScexFn290(ScexState state)
        {
            var apl = state.Apl;
            // The tolerance is fetched once, before any loop, and every qctcomp call in this
            // kernel receives that same value.
            var ct = apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            // The stride actually used is inc1+1, so an inc1 of 0 steps to the adjacent item and
            // an inc1 of 2 skips two items.
            var rinc1 = rfcs.inc1 + 1;
            var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var rd = rfcs.d;
            var zb = zfcs.b;
            bool z, lz, p1, p0;
            double ld, rd2;
            // ipfnR aliases state.ipfnR, so each assignment below is visible in state at once, not
            // only when the call ends; it is set true just before each comparison and false just
            // before each AND.
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            // A pcount2 or pcount1 of zero or less skips its loop entirely; otherwise the do-while
            // runs exactly that many times.
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            // This first comparison seeds z. lpx is not moved here or in the inner
                            // loop, so the whole fold compares against one left item.
                            ld = ToDouble(lb[lpx]);
                            rd2 = rd[rpx];
                            rpx += rinc1;
                            ipfnR = true;
                            z = (qctcomp(ld, rd2, ct)) != 0;
                            var pc0 = state.pcount0;
                            // Each inner pass ANDs one more comparison into z. As a do-while it
                            // runs at least once, so a pcount0 of 0, 1 or below gives the same two
                            // comparisons.
                            do
                            {
                                p1 = z;
                                ld = ToDouble(lb[lpx]);
                                rd2 = rd[rpx];
                                rpx += rinc1;
                                ipfnR = true;
                                var rt = (qctcomp(ld, rd2, ct)) != 0;
                                z = rt;
                                lz = p1;
                                p0 = z;
                                // Because ipfnR is set true before the comparison, an exception
                                // thrown by qctcomp leaves it true in state.
                                ipfnR = false;
                                z = lz & p0;
                            } while (--pc0 > 0);
                            zb[zpx] = z;
                            zpx += zinc1;

                            // A true DATTN returns before the write-back, so the three px fields
                            // keep their entry values even though some zb items have already been
                            // written.
                            if (apl.DATTN())
                                return;
                            // rinc2 is added once per result, on top of the pcount0+1 rinc1 steps
                            // taken during the fold.
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    // Only here does lpx change in this kernel, so every result in one pcount2
                    // pass uses the same left item. The right and result cursors then add their
                    // own outer steps.
                    lpx += linc3;
                    rpx += rinc3;
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            // px is the only cursor field assigned; the inc fields and arrays (apart from zb
            // items) are left as they were.
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
        /// <summary>
        /// Element-wise boolean less-than: !lz &amp; rz is true only when lz is false and rz is
        /// true, ordering false below true. Left, right and result positions each step back by 1
        /// per result. Worked: starting all three at 5 with pcount1 = 3, it reads lb[5], lb[4],
        /// lb[3], writes zb[5], zb[4], zb[3], and leaves lpx at 2 before linc3 is added.
        /// </summary>
        internal static void ScexFn291(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var rb = rfcs.b;
            var zb = zfcs.b;
            bool z, lz, rz;
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            lz = lb[lpx];
                            lpx -= 1;
                            rz = rb[rpx];
                            rpx -= 1;
                            ipfnR = true;
                            // With plain bools the non-short-circuit & gives the same value as &&;
                            // rb[rpx] has already been read either way.
                            z = (!lz & rz);
                            zb[zpx] = z;
                            zpx -= 1;

                            // Polled once per stored result, so an early stop happens between
                            // results, never in the middle of one.
                            if (apl.DATTN())
                                return;
                            // The right position moves by -1 and then by rinc2, so the net move
                            // per result is rinc2 - 1; for example, rinc2 = 2 nets +1.
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    // In this kernel lpx falls by pcount1 during a pass and then adds linc3; with
                    // pcount1 = 3 and linc3 = 3 the left position ends the pass where it began.
                    lpx += linc3;
                    rpx += rinc3;
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
        /// <summary>
        /// AND-fold of boolean less-than against a fixed left item. The right position steps back
        /// by 1 per comparison and the result by 1 per stored value. Since the left item never
        /// changes inside a fold, the result is true only when lb[lpx] is false and every right
        /// item read is true. Worked: with rpx = 8 and pcount0 = 1, it reads rb[8] and rb[7] and
        /// leaves rpx at 6.
        /// </summary>
        internal static void ScexFn292(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var rb = rfcs.b;
            var zb = zfcs.b;
            bool z, lz, rz;
            bool p1, p0;
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            lz = lb[lpx];
                            rz = rb[rpx];
                            rpx -= 1;
                            ipfnR = true;
                            // Seed comparison; the inner loop then reads the same lb[lpx] again
                            // each time.
                            z = !lz & rz;
                            var pc0 = state.pcount0;
                            do
                            {
                                p1 = z;
                                lz = lb[lpx];
                                rz = rb[rpx];
                                rpx -= 1;
                                ipfnR = true;
                                var rt = !lz & rz;
                                z = rt;
                                p0 = z;
                                // lz is reused here to carry the running result, not a left item,
                                // into the AND on the next line.
                                lz = p1;
                                ipfnR = false;
                                z = p0 & lz;
                            } while (--pc0 > 0);
                            // One value is written per fold, so zb receives pcount1 values per
                            // outer pass whatever pcount0 holds.
                            zb[zpx] = z;
                            zpx -= 1;

                            if (apl.DATTN())
                                return;
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    lpx += linc3;
                    rpx += rinc3;
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
        /// <summary>
        /// Boolean less-than with one result per pair. The left position steps back by 1, while the
        /// right and result positions step forward by their inc1+1 strides. Worked: with rfcs.inc1
        /// = 1 and rpx starting at 0, the right items read are rb[0], rb[2], rb[4].
        /// </summary>
        internal static void ScexFn293(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            // Only the right and result cursors have an inc1 stride; the left one is read with a
            // fixed -1 step and its inc1 is never consulted.
            var rinc1 = rfcs.inc1 + 1;
            var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var rb = rfcs.b;
            var zb = zfcs.b;
            bool z, lz, rz;
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            lz = lb[lpx];
                            lpx -= 1;
                            rz = rb[rpx];
                            rpx += rinc1;
                            ipfnR = true;
                            z = (!lz & rz);
                            zb[zpx] = z;
                            zpx += zinc1;

                            if (apl.DATTN())
                                return;
                            // After the rinc1 step taken during the read, rinc2 adds a further
                            // offset before the next result.
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    lpx += linc3;
                    rpx += rinc3;
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
        /// <summary>
        /// AND-fold of boolean less-than, walking the right operand forward by rfcs.inc1+1 per
        /// comparison and the result forward by zfcs.inc1+1 per fold. Worked: with rfcs.inc1 = 2
        /// and pcount0 = 1, it reads rb[rpx] and rb[rpx+3] and advances rpx by 6 before rinc2.
        /// </summary>
        internal static void ScexFn294(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var rinc1 = rfcs.inc1 + 1;
            var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var rb = rfcs.b;
            var zb = zfcs.b;
            bool z, lz, rz;
            bool p1, p0;
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            lz = lb[lpx];
                            rz = rb[rpx];
                            rpx += rinc1;
                            ipfnR = true;
                            // Seed comparison, followed by at least one more inside the do-while.
                            z = !lz & rz;
                            var pc0 = state.pcount0;
                            do
                            {
                                p1 = z;
                                lz = lb[lpx];
                                rz = rb[rpx];
                                rpx += rinc1;
                                ipfnR = true;
                                var rt = !lz & rz;
                                z = rt;
                                p0 = z;
                                lz = p1;
                                ipfnR = false;
                                z = p0 & lz;
                            } while (--pc0 > 0);
                            zb[zpx] = z;
                            // zinc1 is applied once per fold, not per comparison, so the result
                            // stride is independent of how many right items each fold consumed.
                            zpx += zinc1;

                            if (apl.DATTN())
                                return;
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    lpx += linc3;
                    rpx += rinc3;
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
        /// <summary>
        /// Integer less-than: each left bool is converted by ToInt and compared with the right int
        /// by a strict &lt;, with no tolerance involved. All three positions step back by 1 per
        /// result. Worked: if ToInt yields 1 and ri[rpx] is 1, z is false; it becomes true only
        /// when ri[rpx] is 2 or more.
        /// </summary>
        internal static void ScexFn295(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var ri = rfcs.i;
            var zb = zfcs.b;
            int li, ri2;
            bool z;
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            // The conversion happens on every read, since lb holds bools and the
                            // comparison is done on ints.
                            li = ToInt(lb[lpx]);
                            lpx -= 1;
                            ri2 = ri[rpx];
                            rpx -= 1;
                            ipfnR = true;
                            z = (li < ri2);
                            zb[zpx] = z;
                            zpx -= 1;

                            if (apl.DATTN())
                                return;
                            // rinc2 follows the -1 right step, giving the same net-per-result
                            // arithmetic as in the boolean kernel with this traversal.
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    lpx += linc3;
                    rpx += rinc3;
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
        /// <summary>
        /// AND-fold of integer less-than against one left item, with the right position stepping
        /// back by 1 per comparison. Worked: with ToInt(lb[lpx]) = 0 and right ints 3, 1, -2 read
        /// in turn (pcount0 = 2), the first two comparisons are true and the third is false, so the
        /// stored result is false.
        /// </summary>
        internal static void ScexFn296(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var ri = rfcs.i;
            var zb = zfcs.b;
            bool z;
            int li, ri2;
            bool p1, p0;
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            li = ToInt(lb[lpx]);
                            ri2 = ri[rpx];
                            rpx -= 1;
                            ipfnR = true;
                            // The seed compares the same left item that every inner pass will use,
                            // because lpx is only moved by linc3.
                            z = (li < ri2);
                            var pc0 = state.pcount0;
                            do
                            {
                                p1 = z;
                                li = ToInt(lb[lpx]);
                                ri2 = ri[rpx];
                                rpx -= 1;
                                ipfnR = true;
                                var rt = (li < ri2);
                                z = rt;
                                p0 = z;
                                ipfnR = false;
                                // Here the running value p1 is ANDed directly with the newest
                                // comparison p0, without the lz copy used by the boolean folds;
                                // the result is the same.
                                z = p0 & p1;
                            } while (--pc0 > 0);
                            zb[zpx] = z;
                            // The result moves back by 1 per fold, not per right item.
                            zpx -= 1;

                            if (apl.DATTN())
                                return;
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    lpx += linc3;
                    rpx += rinc3;
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
        /// <summary>
        /// Integer less-than with one result per pair. The left position steps back by 1, while the
        /// right and result positions step forward by inc1+1. Worked: with zfcs.inc1 = 0 and
        /// rfcs.inc1 = 1, three results land in adjacent zb slots while the right reads skip every
        /// other int.
        /// </summary>
        internal static void ScexFn297(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var rinc1 = rfcs.inc1 + 1;
            var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var ri = rfcs.i;
            var zb = zfcs.b;
            int li, ri2;
            bool z;
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            li = ToInt(lb[lpx]);
                            lpx -= 1;
                            ri2 = ri[rpx];
                            // The right stride comes from rfcs alone; it need not match the left's
                            // fixed -1 step or the result stride.
                            rpx += rinc1;
                            ipfnR = true;
                            z = (li < ri2);
                            zb[zpx] = z;
                            zpx += zinc1;

                            if (apl.DATTN())
                                return;
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    lpx += linc3;
                    rpx += rinc3;
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
        /// <summary>
        /// AND-fold of integer less-than with forward right and result strides. Each fold consumes
        /// (pcount0+1)·(rfcs.inc1+1) right positions before rinc2 is added. Worked: with rfcs.inc1
        /// = 0 and pcount0 = 3, four ints are compared and rpx moves by 4.
        /// </summary>
        internal static void ScexFn298(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var rinc1 = rfcs.inc1 + 1;
            var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var ri = rfcs.i;
            var zb = zfcs.b;
            bool z;
            int li, ri2;
            bool p1, p0;
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            li = ToInt(lb[lpx]);
                            ri2 = ri[rpx];
                            rpx += rinc1;
                            ipfnR = true;
                            z = (li < ri2);
                            var pc0 = state.pcount0;
                            do
                            {
                                p1 = z;
                                li = ToInt(lb[lpx]);
                                ri2 = ri[rpx];
                                rpx += rinc1;
                                ipfnR = true;
                                var rt = (li < ri2);
                                z = rt;
                                p0 = z;
                                ipfnR = false;
                                // The fold stays true only while every right int read exceeds the
                                // converted left item.
                                z = p0 & p1;
                            } while (--pc0 > 0);
                            zb[zpx] = z;
                            zpx += zinc1;

                            if (apl.DATTN())
                                return;
                            // rinc2 moves the right position between folds, so consecutive folds
                            // can start at non-adjacent right items.
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    lpx += linc3;
                    rpx += rinc3;
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
        /// <summary>
        /// Double less-than under tolerance: z is true when qctcomp returns a negative value for
        /// the widened left bool and the right double. All three positions step back by 1 per
        /// result. The ct passed in is the same for every pair in the call.
        /// </summary>
        internal static void ScexFn299(ScexState state)
        {
            var apl = state.Apl;
            var ct = apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var rd = rfcs.d;
            var zb = zfcs.b;
            double ld, rd2;
            bool z;
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            ld = ToDouble(lb[lpx]);
                            lpx -= 1;
                            rd2 = rd[rpx];
                            rpx -= 1;
                            ipfnR = true;
                            // Only the sign of qctcomp is used: negative gives true, and zero or
                            // positive gives false.
                            z = (qctcomp(ld, rd2, ct)) < 0;
                            zb[zpx] = z;
                            zpx -= 1;

                            if (apl.DATTN())
                                return;
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    // As in the other single-comparison backward kernels, the left position falls
                    // by pcount1 per pass before linc3 is applied.
                    lpx += linc3;
                    rpx += rinc3;
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
        /// <summary>
        /// AND-fold of tolerant less-than against one left item, with the right position stepping
        /// back by 1 per comparison and the result by 1 per fold. Worked: with rpx = 20 and pcount0
        /// = 2, it reads rd[20], rd[19] and rd[18], and rpx ends at 17 before rinc2.
        /// </summary>
        internal static void ScexFn300(ScexState state)
        {
            var apl = state.Apl;
            var ct = apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var rd = rfcs.d;
            var zb = zfcs.b;
            bool z, lz, p1, p0;
            double ld, rd2;
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            ld = ToDouble(lb[lpx]);
                            rd2 = rd[rpx];
                            rpx -= 1;
                            ipfnR = true;
                            // The seed comparison is made with ipfnR already true, the same as
                            // each inner comparison.
                            z = (qctcomp(ld, rd2, ct)) < 0;
                            var pc0 = state.pcount0;
                            do
                            {
                                p1 = z;
                                ld = ToDouble(lb[lpx]);
                                rd2 = rd[rpx];
                                rpx -= 1;
                                ipfnR = true;
                                var rt = (qctcomp(ld, rd2, ct)) < 0;
                                z = rt;
                                lz = p1;
                                p0 = z;
                                ipfnR = false;
                                // lz holds the running result copied from p1; no left item is read
                                // into it here.
                                z = lz & p0;
                            } while (--pc0 > 0);
                            zb[zpx] = z;
                            zpx -= 1;

                            if (apl.DATTN())
                                return;
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    lpx += linc3;
                    rpx += rinc3;
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
        /// <summary>
        /// Tolerant double less-than with one result per pair. The left position steps back by 1,
        /// while the right and result positions step forward by their inc1+1 strides. Worked: with
        /// rfcs.inc1 = 0 and zfcs.inc1 = 1, successive pairs read adjacent doubles and write every
        /// second zb slot.
        /// </summary>
        internal static void ScexFn301(ScexState state)
        {
            var apl = state.Apl;
            var ct = apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var rinc1 = rfcs.inc1 + 1;
            var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var rd = rfcs.d;
            var zb = zfcs.b;
            double ld, rd2;
            bool z;
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            ld = ToDouble(lb[lpx]);
                            lpx -= 1;
                            rd2 = rd[rpx];
                            rpx += rinc1;
                            ipfnR = true;
                            // Each pair is judged independently; no earlier result affects z here.
                            z = (qctcomp(ld, rd2, ct)) < 0;
                            zb[zpx] = z;
                            zpx += zinc1;

                            if (apl.DATTN())
                                return;
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    lpx += linc3;
                    rpx += rinc3;
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
        /// <summary>
        /// AND-fold of tolerant less-than with forward strides. The right position advances by
        /// rfcs.inc1+1 per comparison and the result by zfcs.inc1+1 per fold. Worked: with
        /// rfcs.inc1 = 1 and pcount0 = 1, it reads rd[rpx] and rd[rpx+2] and advances rpx by 4
        /// before rinc2.
        /// </summary>
        internal static void ScexFn302(ScexState state)
        {
            var apl = state.Apl;
            var ct = apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var rinc1 = rfcs.inc1 + 1;
            var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var rd = rfcs.d;
            var zb = zfcs.b;
            double ld, rd2;
            bool z, lz, p0, p1;
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            ld = ToDouble(lb[lpx]);
                            rd2 = rd[rpx];
                            rpx += rinc1;
                            ipfnR = true;
                            z = (qctcomp(ld, rd2, ct)) < 0;
                            var pc0 = state.pcount0;
                            do
                            {
                                p1 = z;
                                ld = ToDouble(lb[lpx]);
                                rd2 = rd[rpx];
                                rpx += rinc1;
                                ipfnR = true;
                                var rt = (qctcomp(ld, rd2, ct)) < 0;
                                z = rt;
                                lz = p1;
                                p0 = z;
                                ipfnR = false;
                                // A single false comparison anywhere in the run keeps z false for
                                // the rest of the fold, since later passes only AND into it.
                                z = lz & p0;
                            } while (--pc0 > 0);
                            zb[zpx] = z;
                            zpx += zinc1;

                            if (apl.DATTN())
                                return;
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    lpx += linc3;
                    rpx += rinc3;
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
        /// <summary>
        /// Element-wise boolean greater-than: lz &amp; !rz is true only when lz is true and rz is
        /// false. All three positions step back by 1 per result. Worked: with pairs (true,false),
        /// (true,true) and (false,false), the stored values are true, false and false.
        /// </summary>
        internal static void ScexFn303(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var rb = rfcs.b;
            var zb = zfcs.b;
            bool z, lz, rz;
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            lz = lb[lpx];
                            lpx -= 1;
                            rz = rb[rpx];
                            rpx -= 1;
                            ipfnR = true;
                            // This mirrors the less-than kernels with the negation moved to the
                            // right operand.
                            z = (lz & !rz);
                            zb[zpx] = z;
                            zpx -= 1;

                            if (apl.DATTN())
                                return;
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    lpx += linc3;
                    rpx += rinc3;
                    // The result cursor's outer step zinc2 is added once per pcount2 pass, after
                    // pcount1 results have each moved it back by 1.
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
        /// <summary>
        /// AND-fold of boolean greater-than against one left item, with the right position stepping
        /// back by 1 per comparison. Since the left item is fixed, the stored value is true only
        /// when lb[lpx] is true and every right item read is false.
        /// </summary>
        internal static void ScexFn304(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var rb = rfcs.b;
            var zb = zfcs.b;
            bool z, lz, rz;
            bool p1, p0;
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            lz = lb[lpx];
                            rz = rb[rpx];
                            rpx -= 1;
                            ipfnR = true;
                            // The seed uses the same left item and the first right item of the
                            // run.
                            z = (lz & !rz);
                            var pc0 = state.pcount0;
                            do
                            {
                                p1 = z;
                                lz = lb[lpx];
                                rz = rb[rpx];
                                rpx -= 1;
                                ipfnR = true;
                                var rt = (lz & !rz);
                                z = rt;
                                p0 = z;
                                lz = p1;
                                ipfnR = false;
                                z = p0 & lz;
                            } while (--pc0 > 0);
                            // Written once per fold; zpx then steps back by 1.
                            zb[zpx] = z;
                            zpx -= 1;

                            if (apl.DATTN())
                                return;
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    lpx += linc3;
                    rpx += rinc3;
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
        /// <summary>
        /// Boolean greater-than with one result per pair. The left position steps back by 1, while
        /// the right and result positions step forward by inc1+1. Worked: with rfcs.inc1 = 0 and
        /// pcount1 = 2, rb[rpx] and rb[rpx+1] are read, and rpx gains 2 plus 2·rinc2 over the pass.
        /// </summary>
        internal static void ScexFn305(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var rinc1 = rfcs.inc1 + 1;
            var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var rb = rfcs.b;
            var zb = zfcs.b;
            bool z, lz, rz;
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            lz = lb[lpx];
                            lpx -= 1;
                            rz = rb[rpx];
                            rpx += rinc1;
                            ipfnR = true;
                            z = (lz & !rz);
                            zb[zpx] = z;
                            zpx += zinc1;

                            if (apl.DATTN())
                                return;
                            // The rinc2 step is added after each result, so the worked pass above
                            // depends on rinc2 as well as inc1.
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    lpx += linc3;
                    rpx += rinc3;
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
        /// <summary>
        /// AND-fold of boolean greater-than with forward right and result strides; each fold reads
        /// at least two right items, spaced rfcs.inc1+1 apart.
        /// </summary>
        internal static void ScexFn306(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var rinc1 = rfcs.inc1 + 1;
            var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var rb = rfcs.b;
            var zb = zfcs.b;
            bool z, lz, rz;
            bool p1, p0;
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            lz = lb[lpx];
                            rz = rb[rpx];
                            rpx += rinc1;
                            ipfnR = true;
                            z = (lz & !rz);
                            var pc0 = state.pcount0;
                            do
                            {
                                p1 = z;
                                lz = lb[lpx];
                                rz = rb[rpx];
                                rpx += rinc1;
                                ipfnR = true;
                                var rt = (lz & !rz);
                                z = rt;
                                p0 = z;
                                lz = p1;
                                ipfnR = false;
                                // Combining with & keeps z true only while every right item read
                                // is false and the fixed left item is true.
                                z = p0 & lz;
                            } while (--pc0 > 0);
                            zb[zpx] = z;
                            zpx += zinc1;

                            if (apl.DATTN())
                                return;
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    lpx += linc3;
                    rpx += rinc3;
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
        /// <summary>
        /// Integer greater-than: ToInt of each left bool is compared with the right int by a strict
        /// &gt;. All three positions step back by 1 per result. Worked: if ToInt yields 0 and
        /// ri[rpx] is -1, z is true; it is false for 0 and above.
        /// </summary>
        internal static void ScexFn307(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var ri = rfcs.i;
            var zb = zfcs.b;
            int li, ri2;
            bool z;
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            li = ToInt(lb[lpx]);
                            lpx -= 1;
                            ri2 = ri[rpx];
                            rpx -= 1;
                            ipfnR = true;
                            // Being strict, equal values give false, and no tolerance is applied
                            // to ints.
                            z = (li > ri2);
                            zb[zpx] = z;
                            zpx -= 1;

                            if (apl.DATTN())
                                return;
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    lpx += linc3;
                    rpx += rinc3;
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
        /// <summary>
        /// AND-fold of integer greater-than against one left item, with the right position stepping
        /// back by 1 per comparison and the result by 1 per fold. Worked: with ToInt(lb[lpx]) = 1
        /// and right ints 0, 0, 1 read in turn (pcount0 = 2), the last comparison is false, so the
        /// stored result is false.
        /// </summary>
        internal static void ScexFn308(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var rpx = rfcs.px;
            var zpx = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var lb = lfcs.b;
            var ri = rfcs.i;
            var zb = zfcs.b;
            bool z;
            int li, ri2;
            bool p1, p0;
            ref var ipfnR = ref state.ipfnR;
            var pc2 = state.pcount2;
            if (pc2 > 0)
            {
                do
                {
                    var pc1 = state.pcount1;
                    if (pc1 > 0)
                    {
                        do
                        {
                            li = ToInt(lb[lpx]);
                            ri2 = ri[rpx];
                            rpx -= 1;
                            ipfnR = true;
                            z = (li > ri2);
                            var pc0 = state.pcount0;
                            do
                            {
                                p1 = z;
                                li = ToInt(lb[lpx]);
                                ri2 = ri[rpx];
                                rpx -= 1;
                                ipfnR = true;
                                var rt = (li > ri2);
                                z = rt;
                                p0 = z;
                                ipfnR = false;
                                // p1 carries the running result from the previous pass, and p0 is
                                // the comparison just made.
                                z = p0 & p1;
                            } while (--pc0 > 0);
                            zb[zpx] = z;
                            zpx -= 1;

                            if (apl.DATTN())
                                return;
                            rpx += rinc2;
                        } while (--pc1 > 0);
                    }
                    lpx += linc3;
                    rpx += rinc3;
                    zpx += zinc2;
                } while (--pc2 > 0);
            }
            // The positions are stored back only on a full run; an early DATTN return leaves the
            // entry values in place.
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }

    }
}
