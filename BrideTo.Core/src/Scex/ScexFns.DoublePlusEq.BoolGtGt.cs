/*
 * Runs the inner loops of operations over three strided buffers: left operand elements come from
 * state.lfcs, right elements from state.rfcs, and results go to state.zfcs, each reached through
 * its own px cursor. Every kernel produces state.pcount2 blocks of state.pcount1 outputs. The
 * reducing kernels fold state.pcount0 + 1 element results into each output, and never fewer than
 * two. The fold is either a checked integer count of tolerant equalities under apl.QuadCT or a
 * boolean chain acc = x & !acc; the other kernels write one boolean per element. The ref flag
 * state.ipfnR is true while an element step runs and false during a fold step, and apl.DATTN() is
 * checked after every output.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
    public partial class ScexFns
    {
        /// <summary>
        /// Counts, for each output, how many left doubles tolerantly equal right booleans read as
        /// 0.0 or 1.0. Left steps back one element per read, right moves by rfcs.inc1 + 1, and each
        /// integer count goes to zfcs.i, which moves by zfcs.inc1 + 1.
        /// </summary>
        internal static void ScexFn127(ScexState state)
        {
            Apl apl = state.Apl;
            double ct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            // The stored inc1 is one less than the step applied after each element: with inc1 = 3
            // the cursor moves 4 places per read.
            int rinc1 = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            double[] lclDoubleV = lfcs.d;
            BoolArray rclBoolV = rfcs.b;
            int[] zclIntV = zfcs.i;
            int rcount, count1, count2;
            double l, r;
            int t, z;
            // Aliases state.ipfnR, so each assignment below is seen through the state object at
            // once. If the comparison throws, the flag is true; if the checked addition throws, it
            // is false.
            ref bool ipfn_r = ref state.ipfnR;
            int count0;

            count2 = state.pcount2;

            for (; count2 > 0; count2--)
            {
                count1 = state.pcount1;

                for (; count1 > 0; count1--)
                {
                    // Seeds the total with the first pair: a zero result from Num.qctcomp under
                    // tolerance ct counts as equal, so t starts at 1 or 0.
                    l = lclDoubleV[lpx]; lpx--; r = Prim.ToDouble(rclBoolV[rpx]); rpx += rinc1; ipfn_r = true; t = Prim.ToInt(Num.qctcomp(l, r, ct) == 0);

                    count0 = state.pcount0;
                    // A do-while runs its body at least once, so two pairs are compared even when
                    // pcount0 is zero or negative. With pcount0 = 3 the total covers four pairs
                    // and lies in 0..4.
                    do
                    {
                        z = t; l = lclDoubleV[lpx]; lpx--; r = Prim.ToDouble(rclBoolV[rpx]); rpx += rinc1; ipfn_r = true; t = Prim.ToInt(Num.qctcomp(l, r, ct) == 0);
                        // z holds the total so far and t the newest 0 or 1. Because of checked, an
                        // overflow throws OverflowException instead of wrapping.
                        rcount = z; ipfn_r = false; t = checked(rcount + t);
                    } while (--count0 > 0);

                    zclIntV[zpx] = t; zpx += zinc1;
                    // Returning here skips the write-back at the end, so lfcs.px, rfcs.px and
                    // zfcs.px keep their entry values although some outputs are already written.
                    if (apl.DATTN()) return;

                    // rinc2 is added once per output, on top of the per-element steps taken inside
                    // the fold.
                    rpx += rinc2;
                }
                
                // At the end of each block of pcount1 outputs, every cursor takes its own block
                // adjustment. The left cursor has no per-output step, so linc3 is its only
                // adjustment besides the per-read decrement.
                lpx += linc3;
                rpx += rinc3;
                zpx += zinc2;
            }

            // Writes the advanced cursors back into the shared ScexFcs objects; only a run not cut
            // short by DATTN gets here.
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Counts tolerant equalities of left doubles against one right integer per output. rpx
        /// does not move between reads, so every pair in a fold reuses rclIntV[rpx], and the right
        /// cursor changes only through rinc2 and rinc3. The left and result cursors both step back
        /// by one.
        /// </summary>
        internal static void ScexFn128(ScexState state)
        {
            Apl apl = state.Apl;
            double ct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            double[] lclDoubleV = lfcs.d;
            int[] rclIntV = rfcs.i;
            int[] zclIntV = zfcs.i;
            int rcount, count1, count2;
            double l;
            int z;
            double r;
            ref bool ipfn_r = ref state.ipfnR;
            int count0;

            count2 = state.pcount2;

            for (; count2 > 0; count2--)
            {
                count1 = state.pcount1;

                for (; count1 > 0; count1--)
                {
                    // The right integer is converted to double so it can go through Num.qctcomp
                    // with tolerance ct. In this kernel z itself is the running total; there is no
                    // separate t.
                    l = lclDoubleV[lpx]; lpx--; r = Prim.ToDouble(rclIntV[rpx]); ipfn_r = true; z = Prim.ToInt(Num.qctcomp(l, r, ct) == 0);

                    count0 = state.pcount0;
                    do
                    {
                        // Example: left values 2.0, 3.0, 2.0, read in that order against a right
                        // value of 2, give totals 1, then 1 + 0, then 1 + 1, so 2 is stored.
                        rcount = z; l = lclDoubleV[lpx]; lpx--; r = Prim.ToDouble(rclIntV[rpx]); ipfn_r = true; z = Prim.ToInt(Num.qctcomp(l, r, ct) == 0);
                        ipfn_r = false; z = checked(rcount + z);
                    } while (--count0 > 0);

                    // Results are written backward, one int per output, and zinc2 adjusts the
                    // cursor at each block end.
                    zclIntV[zpx] = z; zpx--;
                    if (apl.DATTN()) return;

                    rpx += rinc2;
                }

                lpx += linc3;
                rpx += rinc3;
                zpx += zinc2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Counts tolerant equalities like ScexFn128, but the right integer cursor also steps back
        /// one place per read. Left and right are therefore paired element by element, with both
        /// moving downward together.
        /// </summary>
        internal static void ScexFn129(ScexState state)
        {
            Apl apl = state.Apl;
            double ct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            double[] lclDoubleV = lfcs.d;
            int[] rclIntV = rfcs.i;
            int[] zclIntV = zfcs.i;
            int rcount, count1, count2;
            double l;
            int z;
            double r;
            ref bool ipfn_r = ref state.ipfnR;
            int count0;

            count2 = state.pcount2;

            for (; count2 > 0; count2--)
            {
                count1 = state.pcount1;

                for (; count1 > 0; count1--)
                {
                    // Both cursors are read and moved before the comparison, so the fold below
                    // starts on the next pair.
                    l = lclDoubleV[lpx]; lpx--; r = Prim.ToDouble(rclIntV[rpx]); rpx--; ipfn_r = true; z = Prim.ToInt(Num.qctcomp(l, r, ct) == 0);

                    count0 = state.pcount0;
                    do
                    {
                        rcount = z; l = lclDoubleV[lpx]; lpx--; r = Prim.ToDouble(rclIntV[rpx]); rpx--; ipfn_r = true; z = Prim.ToInt(Num.qctcomp(l, r, ct) == 0);
                        // Adds the newest 0 or 1 to the total saved in rcount. With pcount0 = 1,
                        // the stored count covers exactly two pairs.
                        ipfn_r = false; z = checked(rcount + z);
                    } while (--count0 > 0);

                    zclIntV[zpx] = z; zpx--;
                    // An early return here leaves all three px fields unchanged, even though
                    // earlier outputs of this call are already in zfcs.i.
                    if (apl.DATTN()) return;

                    rpx += rinc2;
                }

                lpx += linc3;
                rpx += rinc3;
                zpx += zinc2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Works like ScexFn127 with the right operand in rfcs.i. Right moves by rfcs.inc1 + 1,
        /// left steps back by one, and counts go to zfcs.i, which moves by zfcs.inc1 + 1.
        /// </summary>
        internal static void ScexFn130(ScexState state)
        {
            Apl apl = state.Apl;
            double ct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int rinc1 = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            double[] lclDoubleV = lfcs.d;
            int[] rclIntV = rfcs.i;
            int[] zclIntV = zfcs.i;
            int rcount, count1, count2;
            double l;
            int t, z;
            double r;
            ref bool ipfn_r = ref state.ipfnR;
            int count0;

            count2 = state.pcount2;

            for (; count2 > 0; count2--)
            {
                count1 = state.pcount1;

                for (; count1 > 0; count1--)
                {
                    l = lclDoubleV[lpx]; lpx--; r = Prim.ToDouble(rclIntV[rpx]); rpx += rinc1; ipfn_r = true; t = Prim.ToInt(Num.qctcomp(l, r, ct) == 0);

                    count0 = state.pcount0;
                    do
                    {
                        // t carries the total between passes: it is saved in z, replaced by the
                        // newest 0 or 1, and then summed with the saved total.
                        z = t; l = lclDoubleV[lpx]; lpx--; r = Prim.ToDouble(rclIntV[rpx]); rpx += rinc1; ipfn_r = true; t = Prim.ToInt(Num.qctcomp(l, r, ct) == 0);
                        rcount = z; ipfn_r = false; t = checked(rcount + t);
                    } while (--count0 > 0);

                    // The result cursor moves by zinc1 per output and by zinc2 at the end of each
                    // block.
                    zclIntV[zpx] = t; zpx += zinc1;
                    if (apl.DATTN()) return;

                    rpx += rinc2;
                }
                
                lpx += linc3;
                rpx += rinc3;
                zpx += zinc2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Counts tolerant equalities with both operands double. The right cursor stays put inside
        /// each fold, so one right value is compared with pcount0 + 1 successive left values, read
        /// backward.
        /// </summary>
        internal static void ScexFn131(ScexState state)
        {
            Apl apl = state.Apl;
            double ct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            double[] lclDoubleV = lfcs.d;
            double[] rclDoubleV = rfcs.d;
            int[] zclIntV = zfcs.i;
            int rcount, count1, count2;
            double l, r;
            int z;
            ref bool ipfn_r = ref state.ipfnR;
            int count0;

            count2 = state.pcount2;

            for (; count2 > 0; count2--)
            {
                count1 = state.pcount1;

                for (; count1 > 0; count1--)
                {
                    // Both sides are already double, so no conversion is needed. A match means a
                    // zero result from Num.qctcomp under ct, not exact equality.
                    l = lclDoubleV[lpx]; lpx--; r = rclDoubleV[rpx]; ipfn_r = true; z = Prim.ToInt(Num.qctcomp(l, r, ct) == 0);

                    count0 = state.pcount0;
                    do
                    {
                        rcount = z; l = lclDoubleV[lpx]; lpx--; r = rclDoubleV[rpx]; ipfn_r = true; z = Prim.ToInt(Num.qctcomp(l, r, ct) == 0);
                        ipfn_r = false; z = checked(rcount + z);
                    } while (--count0 > 0);

                    zclIntV[zpx] = z; zpx--;
                    if (apl.DATTN()) return;

                    // Only here and at the block end does the right cursor move, so the next
                    // output uses a new right value.
                    rpx += rinc2;
                }

                lpx += linc3;
                rpx += rinc3;
                zpx += zinc2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Counts tolerant equalities of doubles where left and right both step back by one per
        /// read, so each int result is the number of matching pairs between two parallel runs.
        /// </summary>
        internal static void ScexFn132(ScexState state)
        {
            Apl apl = state.Apl;
            double ct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            double[] lclDoubleV = lfcs.d;
            double[] rclDoubleV = rfcs.d;
            int[] zclIntV = zfcs.i;
            int rcount, count1, count2;
            double l, r;
            int z;
            ref bool ipfn_r = ref state.ipfnR;
            int count0;

            count2 = state.pcount2;

            for (; count2 > 0; count2--)
            {
                count1 = state.pcount1;

                for (; count1 > 0; count1--)
                {
                    l = lclDoubleV[lpx]; lpx--; r = rclDoubleV[rpx]; rpx--; ipfn_r = true; z = Prim.ToInt(Num.qctcomp(l, r, ct) == 0);

                    count0 = state.pcount0;
                    do
                    {
                        rcount = z; l = lclDoubleV[lpx]; lpx--; r = rclDoubleV[rpx]; rpx--; ipfn_r = true; z = Prim.ToInt(Num.qctcomp(l, r, ct) == 0);
                        // The count grows by 0 or 1 per pair, so the checked addition could only
                        // overflow if a single fold held more than int.MaxValue matching pairs.
                        ipfn_r = false; z = checked(rcount + z);
                    } while (--count0 > 0);

                    zclIntV[zpx] = z; zpx--;
                    if (apl.DATTN()) return;

                    rpx += rinc2;
                }

                lpx += linc3;
                rpx += rinc3;
                zpx += zinc2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Counts tolerant equalities of doubles with strided right reads (rfcs.inc1 + 1) and
        /// strided result writes (zfcs.inc1 + 1), while left steps back by one.
        /// </summary>
        internal static void ScexFn133(ScexState state)
        {
            Apl apl = state.Apl;
            double ct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int rinc1 = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            double[] lclDoubleV = lfcs.d;
            double[] rclDoubleV = rfcs.d;
            int[] zclIntV = zfcs.i;
            int rcount, count1, count2;
            double l;
            int t, z;
            double r;
            ref bool ipfn_r = ref state.ipfnR;
            int count0;

            count2 = state.pcount2;

            for (; count2 > 0; count2--)
            {
                count1 = state.pcount1;

                for (; count1 > 0; count1--)
                {
                    l = lclDoubleV[lpx]; lpx--; r = rclDoubleV[rpx]; rpx += rinc1; ipfn_r = true; t = Prim.ToInt(Num.qctcomp(l, r, ct) == 0);

                    count0 = state.pcount0;
                    do
                    {
                        // Before the next pair is compared, the previous total moves to z; t then
                        // becomes the newest 0 or 1 and, after the addition, the new total.
                        z = t; l = lclDoubleV[lpx]; lpx--; r = rclDoubleV[rpx]; rpx += rinc1; ipfn_r = true; t = Prim.ToInt(Num.qctcomp(l, r, ct) == 0);
                        rcount = z; ipfn_r = false; t = checked(rcount + t);
                    } while (--count0 > 0);

                    // The finished total is written once per output; zpx then advances by the
                    // stride, not by one.
                    zclIntV[zpx] = t; zpx += zinc1;
                    if (apl.DATTN()) return;

                    rpx += rinc2;
                }
                
                lpx += linc3;
                rpx += rinc3;
                zpx += zinc2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Compares booleans element by element, with no fold: each output is l &amp; !r, true only
        /// for a left 1 against a right 0. All three cursors step back by one per element.
        /// </summary>
        internal static void ScexFn134(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lclBoolV = lfcs.b;
            BoolArray rclBoolV = rfcs.b;
            BoolArray zclBoolV = zfcs.b;
            int count1, count2;
            bool l, r, z;
            ref bool ipfn_r = ref state.ipfnR;

            count2 = state.pcount2;

            for (; count2 > 0; count2--)
            {
                count1 = state.pcount1;

                for (; count1 > 0; count1--)
                {
                    // ipfn_r is set true and never cleared in this kernel, since there is no fold
                    // step.
                    l = lclBoolV[lpx]; lpx--; r = rclBoolV[rpx]; rpx--; ipfn_r = true; z = l & !r;

                    zclBoolV[zpx] = z; zpx--;
                    if (apl.DATTN()) return;

                    // A per-output adjustment of the right cursor still applies even though each
                    // output consumed only one right element.
                    rpx += rinc2;
                }

                lpx += linc3;
                rpx += rinc3;
                zpx += zinc2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Folds a boolean chain with a fixed left bit. The bit at lpx is read fresh each time, but
        /// lpx never moves inside the loops, so one left bit serves every right element until the
        /// linc3 adjustment. Right steps back by one.
        /// </summary>
        internal static void ScexFn135(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lclBoolV = lfcs.b;
            BoolArray rclBoolV = rfcs.b;
            BoolArray zclBoolV = zfcs.b;
            int count1, count2;
            bool l, r;
            bool z, t;
            ref bool ipfn_r = ref state.ipfnR;
            int count0;

            count2 = state.pcount2;

            for (; count2 > 0; count2--)
            {
                count1 = state.pcount1;

                for (; count1 > 0; count1--)
                {
                    // Seeds the accumulator z with l & !r for the first right element.
                    l = lclBoolV[lpx]; r = rclBoolV[rpx]; rpx--; ipfn_r = true; z = l & !r;

                    count0 = state.pcount0;
                    do
                    {
                        // t keeps the accumulator, and z becomes l & !r for the newest element.
                        t = z; l = lclBoolV[lpx]; r = rclBoolV[rpx]; rpx--; ipfn_r = true; z = l & !r;
                        // Combines the values as newest & !accumulator, routed through l and r.
                        // Example: element results 1, 0, 1 in reading order give 1, then 0 & !1 =
                        // 0, then 1 & !0 = 1, so 1 is stored.
                        l = z; r = t; ipfn_r = false; z = l & !r;
                    } while (--count0 > 0);

                    zclBoolV[zpx] = z; zpx--;
                    if (apl.DATTN()) return;

                    rpx += rinc2;
                }

                // Only at this point does the left bit change for the next block.
                lpx += linc3;
                rpx += rinc3;
                zpx += zinc2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Computes l &amp; !r over booleans element by element, like ScexFn134. Right and result
        /// move by their inc1 + 1 strides, while left steps back by one.
        /// </summary>
        internal static void ScexFn136(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int rinc1 = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lclBoolV = lfcs.b;
            BoolArray rclBoolV = rfcs.b;
            BoolArray zclBoolV = zfcs.b;
            int count1, count2;
            bool l, r, z;
            ref bool ipfn_r = ref state.ipfnR;

            count2 = state.pcount2;

            for (; count2 > 0; count2--)
            {
                count1 = state.pcount1;

                for (; count1 > 0; count1--)
                {
                    l = lclBoolV[lpx]; lpx--; r = rclBoolV[rpx]; rpx += rinc1; ipfn_r = true; z = l & !r;

                    // One boolean is written per right element read, then the result cursor moves
                    // by its stride.
                    zclBoolV[zpx] = z; zpx += zinc1;
                    if (apl.DATTN()) return;

                    rpx += rinc2;
                }
                
                lpx += linc3;
                rpx += rinc3;
                zpx += zinc2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Uses the same l &amp; !r chain fold as ScexFn135 with a fixed left bit. Right advances
        /// by rfcs.inc1 + 1 per element, and results by zfcs.inc1 + 1.
        /// </summary>
        internal static void ScexFn137(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int rinc1 = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lclBoolV = lfcs.b;
            BoolArray rclBoolV = rfcs.b;
            BoolArray zclBoolV = zfcs.b;
            int count1, count2;
            bool l, r;
            bool z, t;
            ref bool ipfn_r = ref state.ipfnR;
            int count0;

            count2 = state.pcount2;

            for (; count2 > 0; count2--)
            {
                count1 = state.pcount1;

                for (; count1 > 0; count1--)
                {
                    l = lclBoolV[lpx]; r = rclBoolV[rpx]; rpx += rinc1; ipfn_r = true; z = l & !r;

                    count0 = state.pcount0;
                    do
                    {
                        t = z; l = lclBoolV[lpx]; r = rclBoolV[rpx]; rpx += rinc1; ipfn_r = true; z = l & !r;
                        // The accumulator must stay on the negated side. Example: left bit 1
                        // against right bits 0, 0, 0 gives element results 1, 1, 1, and the chain
                        // goes 1, 0, 1.
                        l = z; r = t; ipfn_r = false; z = l & !r;
                    } while (--count0 > 0);

                    zclBoolV[zpx] = z; zpx += zinc1;
                    if (apl.DATTN()) return;

                    rpx += rinc2;
                }
                
                lpx += linc3;
                rpx += rinc3;
                zpx += zinc2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Compares integers element by element: the left bit becomes 0 or 1 and is tested l &gt; r
        /// against each right integer. All cursors step back by one.
        /// </summary>
        internal static void ScexFn138(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lclBoolV = lfcs.b;
            int[] rclIntV = rfcs.i;
            BoolArray zclBoolV = zfcs.b;
            int l, r;
            bool z;
            int count1, count2;
            ref bool ipfn_r = ref state.ipfnR;

            count2 = state.pcount2;

            for (; count2 > 0; count2--)
            {
                count1 = state.pcount1;

                for (; count1 > 0; count1--)
                {
                    // Example: a left 1 against a right -3 gives true, and a left 0 against a
                    // right 0 gives false. The output is true only when the right value is below
                    // the left 0 or 1.
                    l = Prim.ToInt(lclBoolV[lpx]); lpx--; r = rclIntV[rpx]; rpx--; ipfn_r = true; z = l > r;

                    zclBoolV[zpx] = z; zpx--;
                    if (apl.DATTN()) return;

                    rpx += rinc2;
                }

                lpx += linc3;
                rpx += rinc3;
                zpx += zinc2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Folds l &gt; r results over right integers read backward, with the left bit held fixed.
        /// It uses the same newest &amp; !accumulator chain as ScexFn135, with the accumulator kept
        /// in rcount as a boolean.
        /// </summary>
        internal static void ScexFn139(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lclBoolV = lfcs.b;
            int[] rclIntV = rfcs.i;
            BoolArray zclBoolV = zfcs.b;
            bool z;
            int l;
            bool t;
            int r;
            bool rcount;
            int count1, count2;
            ref bool ipfn_r = ref state.ipfnR;
            int count0;

            count2 = state.pcount2;

            for (; count2 > 0; count2--)
            {
                count1 = state.pcount1;

                for (; count1 > 0; count1--)
                {
                    // rcount holds a boolean accumulator here, not a count.
                    l = Prim.ToInt(lclBoolV[lpx]); r = rclIntV[rpx]; rpx--; ipfn_r = true; rcount = l > r;

                    count0 = state.pcount0;
                    do
                    {
                        t = rcount; l = Prim.ToInt(lclBoolV[lpx]); r = rclIntV[rpx]; rpx--; ipfn_r = true; rcount = l > r;
                        // t is the previous accumulator, and the new value is the newest
                        // comparison and not t.
                        z = rcount; ipfn_r = false; rcount = z & !t;
                    } while (--count0 > 0);

                    // The stored value is the last chain state, after pcount0 + 1 comparisons.
                    zclBoolV[zpx] = rcount; zpx--;
                    if (apl.DATTN()) return;

                    rpx += rinc2;
                }

                lpx += linc3;
                rpx += rinc3;
                zpx += zinc2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Compares left bits against right integers element by element with l &gt; r, using
        /// strided right reads and result writes; left steps back by one.
        /// </summary>
        internal static void ScexFn140(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int rinc1 = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lclBoolV = lfcs.b;
            int[] rclIntV = rfcs.i;
            BoolArray zclBoolV = zfcs.b;
            int l, r;
            bool z;
            int count1, count2;
            ref bool ipfn_r = ref state.ipfnR;

            count2 = state.pcount2;

            for (; count2 > 0; count2--)
            {
                count1 = state.pcount1;

                for (; count1 > 0; count1--)
                {
                    // Reads and moves both cursors before comparing, so the result cursor alone
                    // decides where the boolean lands.
                    l = Prim.ToInt(lclBoolV[lpx]); lpx--; r = rclIntV[rpx]; rpx += rinc1; ipfn_r = true; z = l > r;

                    zclBoolV[zpx] = z; zpx += zinc1;
                    if (apl.DATTN()) return;

                    rpx += rinc2;
                }

                lpx += linc3;
                rpx += rinc3;
                zpx += zinc2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Works like ScexFn139 with strides: the fixed left bit is compared with right integers
        /// taken every rfcs.inc1 + 1 places, and chain results go out every zfcs.inc1 + 1 places.
        /// </summary>
        internal static void ScexFn141(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int rinc1 = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lclBoolV = lfcs.b;
            int[] rclIntV = rfcs.i;
            BoolArray zclBoolV = zfcs.b;
            bool z;
            int l;
            bool t;
            int r;
            bool rcount;
            int count1, count2;
            ref bool ipfn_r = ref state.ipfnR;
            int count0;

            count2 = state.pcount2;

            for (; count2 > 0; count2--)
            {
                count1 = state.pcount1;

                for (; count1 > 0; count1--)
                {
                    l = Prim.ToInt(lclBoolV[lpx]); r = rclIntV[rpx]; rpx += rinc1; ipfn_r = true; rcount = l > r;

                    count0 = state.pcount0;
                    do
                    {
                        t = rcount; l = Prim.ToInt(lclBoolV[lpx]); r = rclIntV[rpx]; rpx += rinc1; ipfn_r = true; rcount = l > r;
                        // Example: left bit 1 against right integers 0, 5, -2 gives element
                        // results 1, 0, 1, and the chain gives 1, then 0 & !1 = 0, then 1 & !0 =
                        // 1.
                        z = rcount; ipfn_r = false; rcount = z & !t;
                    } while (--count0 > 0);

                    zclBoolV[zpx] = rcount; zpx += zinc1;
                    if (apl.DATTN()) return;

                    rpx += rinc2;
                }

                lpx += linc3;
                rpx += rinc3;
                zpx += zinc2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Compares element by element with a tolerant greater-than: the left bit, read as 0.0 or
        /// 1.0, is tested against right doubles. An output is true where Num.qctcomp under
        /// apl.QuadCT returns a positive value, and all cursors step back by one.
        /// </summary>
        internal static void ScexFn142(ScexState state)
        {
            Apl apl = state.Apl;
            double ct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lclBoolV = lfcs.b;
            double[] rclDoubleV = rfcs.d;
            BoolArray zclBoolV = zfcs.b;
            double l, r;
            bool z;
            int count1, count2;
            ref bool ipfn_r = ref state.ipfnR;

            count2 = state.pcount2;

            for (; count2 > 0; count2--)
            {
                count1 = state.pcount1;

                for (; count1 > 0; count1--)
                {
                    // Here only a positive Num.qctcomp result matters, whereas the counting
                    // kernels test the result against zero.
                    l = Prim.ToDouble(lclBoolV[lpx]); lpx--; r = rclDoubleV[rpx]; rpx--; ipfn_r = true; z = Num.qctcomp(l, r, ct) > 0;

                    zclBoolV[zpx] = z; zpx--;
                    if (apl.DATTN()) return;

                    rpx += rinc2;
                }

                lpx += linc3;
                rpx += rinc3;
                zpx += zinc2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Folds tolerant greater-than results of a fixed left bit against right doubles read
        /// backward, using the newest &amp; !accumulator chain. In this kernel r is the boolean
        /// accumulator and t is the right double.
        /// </summary>
        internal static void ScexFn143(ScexState state)
        {
            Apl apl = state.Apl;
            double ct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray lclBoolV = lfcs.b;
            double[] rclDoubleV = rfcs.d;
            BoolArray zclBoolV = zfcs.b;
            bool z, r;
            double l, t;
            bool rcount;
            int count1, count2;
            ref bool ipfn_r = ref state.ipfnR;
            int count0;

            count2 = state.pcount2;

            for (; count2 > 0; count2--)
            {
                count1 = state.pcount1;

                for (; count1 > 0; count1--)
                {
                    l = Prim.ToDouble(lclBoolV[lpx]); t = rclDoubleV[rpx]; rpx--; ipfn_r = true; rcount = Num.qctcomp(l, t, ct) > 0;

                    count0 = state.pcount0;
                    do
                    {
                        // The previous accumulator is saved in r before rcount is overwritten by
                        // the newest comparison.
                        r = rcount; l = Prim.ToDouble(lclBoolV[lpx]); t = rclDoubleV[rpx]; rpx--; ipfn_r = true; rcount = Num.qctcomp(l, t, ct) > 0;
                        // Example: left bit 1 against right doubles 0.0, 2.0, 0.5 gives element
                        // results 1, 0, 1, and the chain gives 1, 0, 1.
                        z = rcount; ipfn_r = false; rcount = z & !r;
                    } while (--count0 > 0);

                    zclBoolV[zpx] = rcount; zpx--;
                    if (apl.DATTN()) return;

                    rpx += rinc2;
                }

                lpx += linc3;
                rpx += rinc3;
                zpx += zinc2;
            }

            // The cursors are written back only when no attention check cut the run short.
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;
        }
    }
}
