/*
 * Compares a Boolean left operand with a Boolean, integer or double right operand item by item,
 * and folds each run of comparisons into one Boolean result: with AND for the less-or-equal and
 * greater-or-equal kernels, and with OR for the equality kernels. Each method copies the left,
 * right and result cursors out of the ScexFcs objects held by ScexState. It walks three nested
 * counts, pcount2, pcount1 and pcount0, and on normal exit writes the cursors back so a later call
 * continues from them. The left cursor steps back by one per item. The right cursor either stays
 * on one item for a whole run, steps back by one, or moves by inc1 plus one. The result cursor
 * steps back by one or by zfcs.inc1 plus one, and apl.DATTN is polled after every stored result.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
    public partial class ScexFns
    {
        /// <summary>
        /// Boolean left against double right, with both the right cursor and the result cursor
        /// strided by inc1 plus one. Each result is true only if every left item in its run is
        /// tolerantly less than or equal to the matching right item.
        /// </summary>
        internal static void ScexFn455(ScexState state)
        {
            Apl apl = state.Apl;
            // The tolerance is read once, so every comparison in this call uses the same QuadCT
            // value even if it changes during the loops.
            double qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            // The cursors are worked on as locals and copied back to the fcs objects only at the
            // end. An early return on attention therefore leaves lfcs.px, rfcs.px and zfcs.px at
            // the values they had on entry.
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            // The right cursor moves by inc1 plus one after each item. For example, inc1 = 2 gives
            // a step of 3, inc1 = 0 gives 1, and inc1 = -2 gives -1.
            int right_col_inc = rfcs.inc1 + 1;
            // The result cursor uses the same inc1-plus-one rule, but from zfcs. With zfcs.inc1 =
            // 4, successive results land 5 slots apart.
            int zinc1 = zfcs.inc1 + 1;
            // The row increment is added once per result, after the run's per-item steps. It moves
            // the right cursor from the end of one run to the start of the next.
            int right_row_inc = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            // The plane increments are applied once per pass of the outer loop, after all pcount1
            // results of that pass.
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lv = lfcs.b;
            double[] rv = rfcs.d;
            BoolArray zv = zfcs.b;
            bool cur;
            double l;
            bool acc;
            double r;
            bool res, prev;
            int s2 = 0;
            int s3 = 0;
            int s4 = 0;
            // A ref into state, so each assignment below is visible in state.ipfnR immediately. It
            // is true while a comparison runs and false while the fold runs, and it ends false
            // after any finished run.
            ref bool ipfnR = ref state.ipfnR;
            s4 = state.pcount2 + 0;
            // If pcount2 is zero or negative nothing is read or written, and the cursors are
            // written back unchanged.
            if (s4 > 0)
            {
                do
                {
                    s3 = state.pcount1 + 0;
                    // If pcount1 is zero or negative no results are made in this pass, but the
                    // plane increments below are still applied once per outer pass.
                    if (s3 > 0)
                    {
                        do
                        {
                            // The first pair of the run primes res before the fold loop. The left
                            // bit is widened to double so it can go through the tolerant
                            // comparison.
                            l = Prim.ToDouble(lv[lpx]); lpx--;
                            r = rv[rpx]; rpx = rpx + right_col_inc;
                            ipfnR = true;
                            // qctcomp yields a three-way result whose sign is tested here: zero or
                            // below counts as left less than or equal to right.
                            res = Num.qctcomp(l, r, qct) <= 0;
                            // This is a do-while, so the fold body runs at least once even when
                            // pcount0 is zero or negative, and a run holds max(pcount0,1) plus one
                            // items. For example, pcount0 = 3 reads four left items, moving lpx
                            // from 20 down to 16.
                            s2 = state.pcount0 + 0;
                            do
                            {
                                prev = res;
                                l = Prim.ToDouble(lv[lpx]); lpx--;
                                r = rv[rpx]; rpx = rpx + right_col_inc;
                                ipfnR = true;
                                res = Num.qctcomp(l, r, qct) <= 0;
                                cur = res;
                                acc = prev;
                                ipfnR = false;
                                // The AND fold makes the result false as soon as any pair fails. A
                                // run of comparisons 1, 1, 0, 1 stores 0.
                                res = cur & acc;
                            } while ((s2 = s2 - 1) > 0);
                            // One Boolean is stored per run, then the result cursor moves to its
                            // next slot.
                            zv[zpx] = res; zpx = zpx + zinc1;
                            // Attention is polled after every stored result. A true return exits
                            // at once, skipping the plane increments and the write-back below.
                            if (apl.DATTN()) return;
                            rpx = rpx + right_row_inc;
                        } while ((s3 = s3 - 1) > 0);
                    }
                    // The left cursor gets no row step of its own. Between runs it simply
                    // continues downward, and only this plane step adjusts it.
                    lpx = lpx + linc3;
                    rpx = rpx + rinc3;
                    zpx = zpx + zinc2;
                } while ((s4 = s4 - 1) > 0);
            }
            // The final cursor positions are published so the caller, or a following kernel, can
            // resume from where this pass ended.
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
            return;
        }

        /// <summary>
        /// Boolean left against Boolean right. The right item stays fixed for each run, the result
        /// steps back by one, and the fold is AND. Each result is true only if every left bit in
        /// the run is at least the right bit.
        /// </summary>
        internal static void ScexFn456(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int right_row_inc = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lv = lfcs.b;
            BoolArray rv = rfcs.b;
            BoolArray zv = zfcs.b;
            bool lval, rval, res, prev;
            int s2 = 0;
            int s3 = 0;
            int s4 = 0;
            ref bool ipfnR = ref state.ipfnR;
            s4 = state.pcount2 + 0;
            if (s4 > 0)
            {
                do
                {
                    s3 = state.pcount1 + 0;
                    if (s3 > 0)
                    {
                        do
                        {
                            lval = lv[lpx]; lpx--;
                            // The right cursor is not advanced inside the run, so every left bit
                            // in a run is compared with this one right bit. Only right_row_inc and
                            // rinc3 move it.
                            rval = rv[rpx];
                            ipfnR = true;
                            // For bits, lval | !rval is false only for left 0 and right 1, which
                            // makes it the left-greater-or-equal test. The pairs 0,0, 1,0 and 1,1
                            // all give true.
                            res = lval | !rval;
                            s2 = state.pcount0 + 0;
                            do
                            {
                                prev = res;
                                lval = lv[lpx]; lpx--;
                                rval = rv[rpx];
                                ipfnR = true;
                                res = lval | !rval;
                                // lval and rval are reused to hold the new comparison and the
                                // running result before the AND. With a fixed right bit of 1 and
                                // left bits 1, 1, 0, the run gives 1, 1, 0 and stores 0.
                                lval = res;
                                rval = prev;
                                ipfnR = false;
                                res = lval & rval;
                            } while ((s2 = s2 - 1) > 0);
                            // The result cursor always steps back by one here. zfcs.inc1 is not
                            // read by this kernel.
                            zv[zpx] = res; zpx = zpx + -1;
                            if (apl.DATTN()) return;
                            // With a fixed right cursor, this row increment alone decides which
                            // right bit the next run is compared against.
                            rpx = rpx + right_row_inc;
                        } while ((s3 = s3 - 1) > 0);
                    }
                    lpx = lpx + linc3;
                    rpx = rpx + rinc3;
                    zpx = zpx + zinc2;
                } while ((s4 = s4 - 1) > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
            return;
        }

        /// <summary>
        /// Boolean left against Boolean right, with the left and right cursors both stepping back
        /// by one. Items are paired position for position, and each run is folded with AND into one
        /// greater-or-equal result.
        /// </summary>
        internal static void ScexFn457(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int right_row_inc = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lv = lfcs.b;
            BoolArray rv = rfcs.b;
            BoolArray zv = zfcs.b;
            bool lval, rval, res, prev;
            int s2 = 0;
            int s3 = 0;
            int s4 = 0;
            ref bool ipfnR = ref state.ipfnR;
            s4 = state.pcount2 + 0;
            if (s4 > 0)
            {
                do
                {
                    s3 = state.pcount1 + 0;
                    if (s3 > 0)
                    {
                        do
                        {
                            lval = lv[lpx]; lpx--;
                            // The right cursor moves back in step with the left. After a run of n
                            // items both cursors sit n slots below where the run started, before
                            // the row increment is added.
                            rval = rv[rpx]; rpx--;
                            ipfnR = true;
                            // The bit test lval | !rval is true unless the left bit is 0 and the
                            // right bit is 1.
                            res = lval | !rval;
                            s2 = state.pcount0 + 0;
                            do
                            {
                                prev = res;
                                lval = lv[lpx]; lpx--;
                                rval = rv[rpx]; rpx--;
                                ipfnR = true;
                                res = lval | !rval;
                                lval = res;
                                rval = prev;
                                ipfnR = false;
                                // Any failing pair clears the result. Left 1, 0 against right 0, 1
                                // gives 1 then 0, so 0 is stored.
                                res = lval & rval;
                            } while ((s2 = s2 - 1) > 0);
                            zv[zpx] = res; zpx = zpx + -1;
                            if (apl.DATTN()) return;
                            // The row increment is added on top of the backward movement already
                            // made during the run.
                            rpx = rpx + right_row_inc;
                        } while ((s3 = s3 - 1) > 0);
                    }
                    lpx = lpx + linc3;
                    rpx = rpx + rinc3;
                    zpx = zpx + zinc2;
                } while ((s4 = s4 - 1) > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
            return;
        }

        /// <summary>
        /// Boolean left against Boolean right, with the right and result cursors strided by inc1
        /// plus one. Each result is the AND of the bitwise greater-or-equal tests over its run.
        /// </summary>
        internal static void ScexFn458(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            // The right stride is inc1 plus one. For example, rfcs.inc1 = -1 makes the step 0,
            // which keeps the right item fixed within the run.
            int right_col_inc = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int right_row_inc = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lv = lfcs.b;
            BoolArray rv = rfcs.b;
            BoolArray zv = zfcs.b;
            bool lval, rval, res, prev;
            int s2 = 0;
            int s3 = 0;
            int s4 = 0;
            ref bool ipfnR = ref state.ipfnR;
            s4 = state.pcount2 + 0;
            if (s4 > 0)
            {
                do
                {
                    s3 = state.pcount1 + 0;
                    if (s3 > 0)
                    {
                        do
                        {
                            lval = lv[lpx]; lpx--;
                            // The first right item is read before the stride is applied, so the
                            // run reads rpx, rpx+step, rpx+2·step, and so on.
                            rval = rv[rpx]; rpx = rpx + right_col_inc;
                            ipfnR = true;
                            res = lval | !rval;
                            s2 = state.pcount0 + 0;
                            do
                            {
                                prev = res;
                                lval = lv[lpx]; lpx--;
                                rval = rv[rpx]; rpx = rpx + right_col_inc;
                                ipfnR = true;
                                res = lval | !rval;
                                lval = res;
                                rval = prev;
                                ipfnR = false;
                                // The AND fold keeps true only while every pair has the left bit
                                // greater than or equal to the right bit.
                                res = lval & rval;
                            } while ((s2 = s2 - 1) > 0);
                            // Results are placed zfcs.inc1 plus one apart. With zfcs.inc1 = -2
                            // this becomes the same step-back-by-one used by the unstrided
                            // kernels.
                            zv[zpx] = res; zpx = zpx + zinc1;
                            if (apl.DATTN()) return;
                            rpx = rpx + right_row_inc;
                        } while ((s3 = s3 - 1) > 0);
                    }
                    lpx = lpx + linc3;
                    rpx = rpx + rinc3;
                    zpx = zpx + zinc2;
                } while ((s4 = s4 - 1) > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
            return;
        }

        /// <summary>
        /// Boolean left against an integer right item that is fixed for each run, with an AND fold.
        /// Each result is true when every left bit, taken as an integer, is at least the right
        /// integer.
        /// </summary>
        internal static void ScexFn459(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int right_row_inc = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lv = lfcs.b;
            // The right operand is read from the int array of rfcs, while the left and result stay
            // Boolean arrays.
            int[] rv = rfcs.i;
            BoolArray zv = zfcs.b;
            bool cur;
            int l;
            bool acc;
            int r;
            bool res, prev;
            int s2 = 0;
            int s3 = 0;
            int s4 = 0;
            ref bool ipfnR = ref state.ipfnR;
            s4 = state.pcount2 + 0;
            if (s4 > 0)
            {
                do
                {
                    s3 = state.pcount1 + 0;
                    if (s3 > 0)
                    {
                        do
                        {
                            // The left bit is widened to int so the comparison is a plain integer
                            // compare, with no tolerance involved.
                            l = Prim.ToInt(lv[lpx]); lpx--;
                            r = rv[rpx];
                            ipfnR = true;
                            // For example, a left bit 1 against r = 1 is true, against r = 2 is
                            // false, and a left bit 0 against any negative r is true.
                            res = l >= r;
                            s2 = state.pcount0 + 0;
                            do
                            {
                                prev = res;
                                l = Prim.ToInt(lv[lpx]); lpx--;
                                r = rv[rpx];
                                ipfnR = true;
                                res = l >= r;
                                cur = res;
                                acc = prev;
                                ipfnR = false;
                                // The AND fold means one right value above a left bit anywhere in
                                // the run makes the stored result false.
                                res = cur & acc;
                            } while ((s2 = s2 - 1) > 0);
                            zv[zpx] = res; zpx = zpx + -1;
                            if (apl.DATTN()) return;
                            rpx = rpx + right_row_inc;
                        } while ((s3 = s3 - 1) > 0);
                    }
                    lpx = lpx + linc3;
                    rpx = rpx + rinc3;
                    zpx = zpx + zinc2;
                } while ((s4 = s4 - 1) > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
            return;
        }

        /// <summary>
        /// Boolean left against integer right, with both cursors stepping back by one. Each run of
        /// integer greater-or-equal tests is folded with AND into one result.
        /// </summary>
        internal static void ScexFn460(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int right_row_inc = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lv = lfcs.b;
            int[] rv = rfcs.i;
            BoolArray zv = zfcs.b;
            bool cur;
            int l;
            bool acc;
            int r;
            bool res, prev;
            int s2 = 0;
            int s3 = 0;
            int s4 = 0;
            ref bool ipfnR = ref state.ipfnR;
            s4 = state.pcount2 + 0;
            if (s4 > 0)
            {
                do
                {
                    s3 = state.pcount1 + 0;
                    if (s3 > 0)
                    {
                        do
                        {
                            l = Prim.ToInt(lv[lpx]); lpx--;
                            // The integer right cursor decrements together with the left, so the
                            // k-th left item of the run meets the k-th right item counting
                            // backward.
                            r = rv[rpx]; rpx--;
                            ipfnR = true;
                            res = l >= r;
                            s2 = state.pcount0 + 0;
                            do
                            {
                                prev = res;
                                l = Prim.ToInt(lv[lpx]); lpx--;
                                r = rv[rpx]; rpx--;
                                ipfnR = true;
                                res = l >= r;
                                cur = res;
                                acc = prev;
                                ipfnR = false;
                                // cur and acc hold the newest test and the running result. With
                                // tests 1, 1, 1 the stored result is 1, and with 1, 0, 1 it is 0.
                                res = cur & acc;
                            } while ((s2 = s2 - 1) > 0);
                            zv[zpx] = res; zpx = zpx + -1;
                            if (apl.DATTN()) return;
                            rpx = rpx + right_row_inc;
                        } while ((s3 = s3 - 1) > 0);
                    }
                    lpx = lpx + linc3;
                    rpx = rpx + rinc3;
                    zpx = zpx + zinc2;
                } while ((s4 = s4 - 1) > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
            return;
        }

        /// <summary>
        /// Boolean left against integer right, with the right and result cursors strided by inc1
        /// plus one. Greater-or-equal tests are folded with AND over each run.
        /// </summary>
        internal static void ScexFn461(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            // The stride is computed from rfcs.inc1 once at entry, so all items in all runs use
            // the same right step.
            int right_col_inc = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int right_row_inc = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lv = lfcs.b;
            int[] rv = rfcs.i;
            BoolArray zv = zfcs.b;
            bool cur;
            int l;
            bool acc;
            int r;
            bool res, prev;
            int s2 = 0;
            int s3 = 0;
            int s4 = 0;
            ref bool ipfnR = ref state.ipfnR;
            s4 = state.pcount2 + 0;
            if (s4 > 0)
            {
                do
                {
                    s3 = state.pcount1 + 0;
                    if (s3 > 0)
                    {
                        do
                        {
                            l = Prim.ToInt(lv[lpx]); lpx--;
                            // The stride is applied after each read, including the priming read
                            // before the fold loop.
                            r = rv[rpx]; rpx = rpx + right_col_inc;
                            ipfnR = true;
                            res = l >= r;
                            s2 = state.pcount0 + 0;
                            do
                            {
                                prev = res;
                                l = Prim.ToInt(lv[lpx]); lpx--;
                                r = rv[rpx]; rpx = rpx + right_col_inc;
                                ipfnR = true;
                                res = l >= r;
                                cur = res;
                                acc = prev;
                                ipfnR = false;
                                res = cur & acc;
                            } while ((s2 = s2 - 1) > 0);
                            // Each result advances by zfcs.inc1 plus one rather than by one.
                            zv[zpx] = res; zpx = zpx + zinc1;
                            if (apl.DATTN()) return;
                            rpx = rpx + right_row_inc;
                        } while ((s3 = s3 - 1) > 0);
                    }
                    lpx = lpx + linc3;
                    rpx = rpx + rinc3;
                    zpx = zpx + zinc2;
                } while ((s4 = s4 - 1) > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
            return;
        }

        /// <summary>
        /// Boolean left against a double right item that is fixed for each run, with a tolerant
        /// greater-or-equal test and an AND fold.
        /// </summary>
        internal static void ScexFn462(ScexState state)
        {
            Apl apl = state.Apl;
            // The tolerance for the comparisons below is read once at entry.
            double qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int right_row_inc = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lv = lfcs.b;
            double[] rv = rfcs.d;
            BoolArray zv = zfcs.b;
            bool cur;
            double l;
            bool acc;
            double r;
            bool res, prev;
            int s2 = 0;
            int s3 = 0;
            int s4 = 0;
            ref bool ipfnR = ref state.ipfnR;
            s4 = state.pcount2 + 0;
            if (s4 > 0)
            {
                do
                {
                    s3 = state.pcount1 + 0;
                    if (s3 > 0)
                    {
                        do
                        {
                            l = Prim.ToDouble(lv[lpx]); lpx--;
                            r = rv[rpx];
                            ipfnR = true;
                            // A zero-or-positive three-way result counts as left greater than or
                            // equal to right under the tolerance, so a near-equal pair passes.
                            res = Num.qctcomp(l, r, qct) >= 0;
                            s2 = state.pcount0 + 0;
                            do
                            {
                                prev = res;
                                l = Prim.ToDouble(lv[lpx]); lpx--;
                                r = rv[rpx];
                                ipfnR = true;
                                res = Num.qctcomp(l, r, qct) >= 0;
                                cur = res;
                                acc = prev;
                                ipfnR = false;
                                // The AND fold stores false if any left bit in the run falls
                                // tolerantly below the fixed double.
                                res = cur & acc;
                            } while ((s2 = s2 - 1) > 0);
                            zv[zpx] = res; zpx = zpx + -1;
                            if (apl.DATTN()) return;
                            rpx = rpx + right_row_inc;
                        } while ((s3 = s3 - 1) > 0);
                    }
                    lpx = lpx + linc3;
                    rpx = rpx + rinc3;
                    zpx = zpx + zinc2;
                } while ((s4 = s4 - 1) > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
            return;
        }

        /// <summary>
        /// Boolean left against double right, with both cursors stepping back by one. The tolerant
        /// greater-or-equal tests are folded with AND.
        /// </summary>
        internal static void ScexFn463(ScexState state)
        {
            Apl apl = state.Apl;
            double qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int right_row_inc = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lv = lfcs.b;
            double[] rv = rfcs.d;
            BoolArray zv = zfcs.b;
            bool cur;
            double l;
            bool acc;
            double r;
            bool res, prev;
            int s2 = 0;
            int s3 = 0;
            int s4 = 0;
            ref bool ipfnR = ref state.ipfnR;
            s4 = state.pcount2 + 0;
            if (s4 > 0)
            {
                do
                {
                    s3 = state.pcount1 + 0;
                    if (s3 > 0)
                    {
                        do
                        {
                            l = Prim.ToDouble(lv[lpx]); lpx--;
                            // The double cursor moves back by one per item, matching the left
                            // cursor's movement.
                            r = rv[rpx]; rpx--;
                            ipfnR = true;
                            // The sign of qctcomp is tested, not its size, so any zero-or-positive
                            // value passes.
                            res = Num.qctcomp(l, r, qct) >= 0;
                            s2 = state.pcount0 + 0;
                            do
                            {
                                prev = res;
                                l = Prim.ToDouble(lv[lpx]); lpx--;
                                r = rv[rpx]; rpx--;
                                ipfnR = true;
                                res = Num.qctcomp(l, r, qct) >= 0;
                                cur = res;
                                acc = prev;
                                ipfnR = false;
                                res = cur & acc;
                            } while ((s2 = s2 - 1) > 0);
                            // The result cursor steps back by one per stored run.
                            zv[zpx] = res; zpx = zpx + -1;
                            if (apl.DATTN()) return;
                            rpx = rpx + right_row_inc;
                        } while ((s3 = s3 - 1) > 0);
                    }
                    lpx = lpx + linc3;
                    rpx = rpx + rinc3;
                    zpx = zpx + zinc2;
                } while ((s4 = s4 - 1) > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
            return;
        }

        /// <summary>
        /// Boolean left against double right, with the right and result cursors strided. Each run's
        /// tolerant greater-or-equal tests are folded with AND.
        /// </summary>
        internal static void ScexFn464(ScexState state)
        {
            Apl apl = state.Apl;
            double qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            // inc1 plus one gives the per-item step through the double array. For example, inc1 =
            // 3 reads every fourth double.
            int right_col_inc = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int right_row_inc = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lv = lfcs.b;
            double[] rv = rfcs.d;
            BoolArray zv = zfcs.b;
            bool cur;
            double l;
            bool acc;
            double r;
            bool res, prev;
            int s2 = 0;
            int s3 = 0;
            int s4 = 0;
            ref bool ipfnR = ref state.ipfnR;
            s4 = state.pcount2 + 0;
            if (s4 > 0)
            {
                do
                {
                    s3 = state.pcount1 + 0;
                    if (s3 > 0)
                    {
                        do
                        {
                            l = Prim.ToDouble(lv[lpx]); lpx--;
                            // The strided step happens after each read, so a run of n items moves
                            // the right cursor by n times the stride before right_row_inc is
                            // added.
                            r = rv[rpx]; rpx = rpx + right_col_inc;
                            ipfnR = true;
                            res = Num.qctcomp(l, r, qct) >= 0;
                            s2 = state.pcount0 + 0;
                            do
                            {
                                prev = res;
                                l = Prim.ToDouble(lv[lpx]); lpx--;
                                r = rv[rpx]; rpx = rpx + right_col_inc;
                                ipfnR = true;
                                res = Num.qctcomp(l, r, qct) >= 0;
                                cur = res;
                                acc = prev;
                                ipfnR = false;
                                res = cur & acc;
                            } while ((s2 = s2 - 1) > 0);
                            // Results are written zfcs.inc1 plus one apart.
                            zv[zpx] = res; zpx = zpx + zinc1;
                            if (apl.DATTN()) return;
                            rpx = rpx + right_row_inc;
                        } while ((s3 = s3 - 1) > 0);
                    }
                    lpx = lpx + linc3;
                    rpx = rpx + rinc3;
                    zpx = zpx + zinc2;
                } while ((s4 = s4 - 1) > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
            return;
        }

        /// <summary>
        /// Boolean left against a Boolean right bit that is fixed for each run. The equality tests
        /// are folded with OR, so a result is true when at least one left bit in the run equals the
        /// right bit.
        /// </summary>
        internal static void ScexFn465(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int right_row_inc = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lv = lfcs.b;
            BoolArray rv = rfcs.b;
            BoolArray zv = zfcs.b;
            bool lval, rval, res, prev;
            int s2 = 0;
            int s3 = 0;
            int s4 = 0;
            ref bool ipfnR = ref state.ipfnR;
            s4 = state.pcount2 + 0;
            if (s4 > 0)
            {
                do
                {
                    s3 = state.pcount1 + 0;
                    if (s3 > 0)
                    {
                        do
                        {
                            lval = lv[lpx]; lpx--;
                            rval = rv[rpx];
                            ipfnR = true;
                            // A bit equality test, which is true for the pairs 0,0 and 1,1.
                            res = lval == rval;
                            s2 = state.pcount0 + 0;
                            do
                            {
                                prev = res;
                                lval = lv[lpx]; lpx--;
                                rval = rv[rpx];
                                ipfnR = true;
                                res = lval == rval;
                                lval = res;
                                rval = prev;
                                ipfnR = false;
                                // The OR fold sets the result as soon as one pair matches. With
                                // the right bit 1 and left bits 0, 0, 1 the stored result is 1.
                                res = lval | rval;
                            } while ((s2 = s2 - 1) > 0);
                            // The result cursor steps back by one per run.
                            zv[zpx] = res; zpx = zpx + -1;
                            if (apl.DATTN()) return;
                            rpx = rpx + right_row_inc;
                        } while ((s3 = s3 - 1) > 0);
                    }
                    lpx = lpx + linc3;
                    rpx = rpx + rinc3;
                    zpx = zpx + zinc2;
                } while ((s4 = s4 - 1) > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
            return;
        }

        /// <summary>
        /// Boolean left against Boolean right, with both cursors stepping back by one. The equality
        /// tests are folded with OR into one result per run.
        /// </summary>
        internal static void ScexFn466(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int right_row_inc = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lv = lfcs.b;
            BoolArray rv = rfcs.b;
            BoolArray zv = zfcs.b;
            bool lval, rval, res, prev;
            int s2 = 0;
            int s3 = 0;
            int s4 = 0;
            ref bool ipfnR = ref state.ipfnR;
            s4 = state.pcount2 + 0;
            if (s4 > 0)
            {
                do
                {
                    s3 = state.pcount1 + 0;
                    if (s3 > 0)
                    {
                        do
                        {
                            lval = lv[lpx]; lpx--;
                            // Both bit cursors move back together, so the pairs are matched
                            // position for position.
                            rval = rv[rpx]; rpx--;
                            ipfnR = true;
                            res = lval == rval;
                            s2 = state.pcount0 + 0;
                            do
                            {
                                prev = res;
                                lval = lv[lpx]; lpx--;
                                rval = rv[rpx]; rpx--;
                                ipfnR = true;
                                res = lval == rval;
                                lval = res;
                                rval = prev;
                                ipfnR = false;
                                // The stored result is false only if every pair in the run
                                // differs. Left 1, 0 against right 0, 1 gives 0.
                                res = lval | rval;
                            } while ((s2 = s2 - 1) > 0);
                            zv[zpx] = res; zpx = zpx + -1;
                            if (apl.DATTN()) return;
                            rpx = rpx + right_row_inc;
                        } while ((s3 = s3 - 1) > 0);
                    }
                    lpx = lpx + linc3;
                    rpx = rpx + rinc3;
                    zpx = zpx + zinc2;
                } while ((s4 = s4 - 1) > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
            return;
        }

        /// <summary>
        /// Boolean left against Boolean right, with the right and result cursors strided by inc1
        /// plus one. The equality tests are folded with OR.
        /// </summary>
        internal static void ScexFn467(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int right_col_inc = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int right_row_inc = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lv = lfcs.b;
            BoolArray rv = rfcs.b;
            BoolArray zv = zfcs.b;
            bool lval, rval, res, prev;
            int s2 = 0;
            int s3 = 0;
            int s4 = 0;
            ref bool ipfnR = ref state.ipfnR;
            s4 = state.pcount2 + 0;
            if (s4 > 0)
            {
                do
                {
                    s3 = state.pcount1 + 0;
                    if (s3 > 0)
                    {
                        do
                        {
                            lval = lv[lpx]; lpx--;
                            // The right bit is read, then the right cursor moves by the stride.
                            rval = rv[rpx]; rpx = rpx + right_col_inc;
                            ipfnR = true;
                            res = lval == rval;
                            s2 = state.pcount0 + 0;
                            do
                            {
                                prev = res;
                                lval = lv[lpx]; lpx--;
                                rval = rv[rpx]; rpx = rpx + right_col_inc;
                                ipfnR = true;
                                res = lval == rval;
                                lval = res;
                                rval = prev;
                                ipfnR = false;
                                res = lval | rval;
                            } while ((s2 = s2 - 1) > 0);
                            // Results are placed zfcs.inc1 plus one apart.
                            zv[zpx] = res; zpx = zpx + zinc1;
                            if (apl.DATTN()) return;
                            rpx = rpx + right_row_inc;
                        } while ((s3 = s3 - 1) > 0);
                    }
                    lpx = lpx + linc3;
                    rpx = rpx + rinc3;
                    zpx = zpx + zinc2;
                } while ((s4 = s4 - 1) > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
            return;
        }

        /// <summary>
        /// Boolean left against an integer right item that is fixed for each run. Exact integer
        /// equality tests are folded with OR.
        /// </summary>
        internal static void ScexFn468(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int right_row_inc = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lv = lfcs.b;
            int[] rv = rfcs.i;
            BoolArray zv = zfcs.b;
            bool cur;
            int l;
            bool acc;
            int r;
            bool res, prev;
            int s2 = 0;
            int s3 = 0;
            int s4 = 0;
            ref bool ipfnR = ref state.ipfnR;
            s4 = state.pcount2 + 0;
            if (s4 > 0)
            {
                do
                {
                    s3 = state.pcount1 + 0;
                    if (s3 > 0)
                    {
                        do
                        {
                            l = Prim.ToInt(lv[lpx]); lpx--;
                            r = rv[rpx];
                            ipfnR = true;
                            // The left bit widened to int can only be 0 or 1, so any run against a
                            // fixed right integer outside 0 and 1 stores false.
                            res = l == r;
                            s2 = state.pcount0 + 0;
                            do
                            {
                                prev = res;
                                l = Prim.ToInt(lv[lpx]); lpx--;
                                r = rv[rpx];
                                ipfnR = true;
                                res = l == r;
                                cur = res;
                                acc = prev;
                                ipfnR = false;
                                // The OR fold stores true when any left bit in the run equals the
                                // right integer.
                                res = cur | acc;
                            } while ((s2 = s2 - 1) > 0);
                            zv[zpx] = res; zpx = zpx + -1;
                            if (apl.DATTN()) return;
                            rpx = rpx + right_row_inc;
                        } while ((s3 = s3 - 1) > 0);
                    }
                    lpx = lpx + linc3;
                    rpx = rpx + rinc3;
                    zpx = zpx + zinc2;
                } while ((s4 = s4 - 1) > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
            return;
        }

        /// <summary>
        /// Boolean left against integer right, with both cursors stepping back by one. The equality
        /// tests are folded with OR.
        /// </summary>
        internal static void ScexFn469(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int right_row_inc = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lv = lfcs.b;
            int[] rv = rfcs.i;
            BoolArray zv = zfcs.b;
            bool cur;
            int l;
            bool acc;
            int r;
            bool res, prev;
            int s2 = 0;
            int s3 = 0;
            int s4 = 0;
            ref bool ipfnR = ref state.ipfnR;
            s4 = state.pcount2 + 0;
            if (s4 > 0)
            {
                do
                {
                    s3 = state.pcount1 + 0;
                    if (s3 > 0)
                    {
                        do
                        {
                            l = Prim.ToInt(lv[lpx]); lpx--;
                            // The right integer cursor decrements alongside the left.
                            r = rv[rpx]; rpx--;
                            ipfnR = true;
                            res = l == r;
                            s2 = state.pcount0 + 0;
                            do
                            {
                                prev = res;
                                l = Prim.ToInt(lv[lpx]); lpx--;
                                r = rv[rpx]; rpx--;
                                ipfnR = true;
                                res = l == r;
                                cur = res;
                                acc = prev;
                                ipfnR = false;
                                // For example, left 1, 0, 1 against right 2, 0, 5 gives the tests
                                // 0, 1, 0, so 1 is stored.
                                res = cur | acc;
                            } while ((s2 = s2 - 1) > 0);
                            zv[zpx] = res; zpx = zpx + -1;
                            if (apl.DATTN()) return;
                            rpx = rpx + right_row_inc;
                        } while ((s3 = s3 - 1) > 0);
                    }
                    lpx = lpx + linc3;
                    rpx = rpx + rinc3;
                    zpx = zpx + zinc2;
                } while ((s4 = s4 - 1) > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
            return;
        }

        /// <summary>
        /// Boolean left against integer right, with the right and result cursors strided by inc1
        /// plus one. The equality tests are folded with OR.
        /// </summary>
        internal static void ScexFn470(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int right_col_inc = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int right_row_inc = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lv = lfcs.b;
            int[] rv = rfcs.i;
            BoolArray zv = zfcs.b;
            bool cur;
            int l;
            bool acc;
            int r;
            bool res, prev;
            int s2 = 0;
            int s3 = 0;
            int s4 = 0;
            ref bool ipfnR = ref state.ipfnR;
            s4 = state.pcount2 + 0;
            if (s4 > 0)
            {
                do
                {
                    s3 = state.pcount1 + 0;
                    if (s3 > 0)
                    {
                        do
                        {
                            l = Prim.ToInt(lv[lpx]); lpx--;
                            // The strided right read; each run moves the cursor by its length
                            // times the stride.
                            r = rv[rpx]; rpx = rpx + right_col_inc;
                            ipfnR = true;
                            res = l == r;
                            s2 = state.pcount0 + 0;
                            do
                            {
                                prev = res;
                                l = Prim.ToInt(lv[lpx]); lpx--;
                                r = rv[rpx]; rpx = rpx + right_col_inc;
                                ipfnR = true;
                                res = l == r;
                                cur = res;
                                acc = prev;
                                ipfnR = false;
                                res = cur | acc;
                            } while ((s2 = s2 - 1) > 0);
                            // The result cursor advances by zfcs.inc1 plus one.
                            zv[zpx] = res; zpx = zpx + zinc1;
                            if (apl.DATTN()) return;
                            rpx = rpx + right_row_inc;
                        } while ((s3 = s3 - 1) > 0);
                    }
                    lpx = lpx + linc3;
                    rpx = rpx + rinc3;
                    zpx = zpx + zinc2;
                } while ((s4 = s4 - 1) > 0);
            }
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
            return;
        }

        /// <summary>
        /// Boolean left against a double right item that is fixed for each run. Tolerant equality
        /// tests are folded with OR.
        /// </summary>
        internal static void ScexFn471(ScexState state)
        {
            Apl apl = state.Apl;
            double qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int right_row_inc = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lv = lfcs.b;
            double[] rv = rfcs.d;
            BoolArray zv = zfcs.b;
            bool cur;
            double l;
            bool acc;
            double r;
            bool res, prev;
            int s2 = 0;
            int s3 = 0;
            int s4 = 0;
            ref bool ipfnR = ref state.ipfnR;
            s4 = state.pcount2 + 0;
            if (s4 > 0)
            {
                do
                {
                    s3 = state.pcount1 + 0;
                    if (s3 > 0)
                    {
                        do
                        {
                            l = Prim.ToDouble(lv[lpx]); lpx--;
                            r = rv[rpx];
                            ipfnR = true;
                            // Equality here means a three-way result of exactly zero, so under the
                            // tolerance a right double near 1 can match a left bit of 1.
                            res = Num.qctcomp(l, r, qct) == 0;
                            s2 = state.pcount0 + 0;
                            do
                            {
                                prev = res;
                                l = Prim.ToDouble(lv[lpx]); lpx--;
                                r = rv[rpx];
                                ipfnR = true;
                                res = Num.qctcomp(l, r, qct) == 0;
                                cur = res;
                                acc = prev;
                                ipfnR = false;
                                // The OR fold makes the result true if any left bit in the run
                                // tolerantly equals the fixed right double.
                                res = cur | acc;
                            } while ((s2 = s2 - 1) > 0);
                            zv[zpx] = res; zpx = zpx + -1;
                            // As in every kernel here, a true attention poll returns before the
                            // cursors are written back.
                            if (apl.DATTN()) return;
                            rpx = rpx + right_row_inc;
                        } while ((s3 = s3 - 1) > 0);
                    }
                    lpx = lpx + linc3;
                    rpx = rpx + rinc3;
                    zpx = zpx + zinc2;
                } while ((s4 = s4 - 1) > 0);
            }
            // The cursors are written back only when all pcount2 passes have finished.
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
            return;
        }
    }
}
