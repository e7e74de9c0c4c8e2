/*
 * Comparison kernels that walk an int left operand against an int, double or bool right operand
 * and store each boolean outcome in the result's BoolArray. Each kernel copies the px cursors and
 * stride fields of lfcs, rfcs and zfcs into locals, runs pcount2 passes of pcount1 items, and
 * writes the advanced cursors back only when it finishes. Some kernels store one comparison per
 * result slot. The others fold at least two comparisons of a single left item into one result with
 * AND. Apl.DATTN() is polled after every stored result and ends the kernel at once when true.
 */
using BrideTo.Data;

using BrideTo.Core;
using BrideTo.Core.Scex;

namespace BrideTo.Scex
{
    public partial class ScexFns
    {

        /// <summary>
        /// Compares int left items with int right items using strict greater-than, one result per
        /// pair. The left cursor moves back one slot per item, while the right and result cursors
        /// move by their inc1 + 1 steps, so the operands can be walked in different directions.
        /// </summary>
        internal static void ScexFn561(ScexState state)
        {
            Apl Apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            // The step per item is the stored inc1 plus one. An inc1 of 0 advances one slot, and
            // an inc1 of -2 moves back one slot.
            int rstrd1 = rfcs.inc1 + 1;
            int zstrd1 = zfcs.inc1 + 1;
            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            int[] ri = rfcs.i;
            BoolArray zb = zfcs.b;

            int p;
            int q;


            int pcount1;
            int pcount2;
            // A ref to the state's own field, so every assignment below is visible to the caller
            // without a write-back. In this kernel it is true after each stored result.
            ref bool ipfnR = ref state.ipfnR;

            // Runs pcount2 passes of pcount1 items each. If either count is zero or less, no
            // comparisons run but the unchanged cursors are still written back. For example,
            // pcount2 = 2 and pcount1 = 3 store six results.
            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    p = li[lpx--];
                    q = ri[rpx];
                    rpx += rstrd1;
                    ipfnR = true;
                    bool t = p > q;
                    zb[zpx] = t;
                    zpx += zstrd1;

                    // Polled after the store, so the result just computed is kept. Returning here
                    // skips the write-back at the end, which leaves lfcs.px, rfcs.px and zfcs.px
                    // at their entry values.
                    if (Apl.DATTN()) return;

                    // An extra right-side adjustment, applied once per item after the rstrd1 step
                    // already taken.
                    rpx += rstrd2;
                }
                // Adjustments made at the end of each pass. The left operand has no inc2 term, so
                // between items it moves only by the post-decrement.
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            }

            // Stores the advanced positions so the ScexFcs objects point past the last item
            // processed.
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;
        }


        /// <summary>
        /// Reduction form of the int greater-than kernel. Each result is the AND of one left item
        /// compared with a run of right items spaced rstrd1 apart. lpx is never changed inside a
        /// pass, so every result in a pass reuses the same left item until lstrd3 is added.
        /// </summary>
        internal static void ScexFn562(ScexState state)
        {
            Apl Apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            int rstrd1 = rfcs.inc1 + 1;
            int zstrd1 = zfcs.inc1 + 1;
            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            int[] ri = rfcs.i;
            BoolArray zb = zfcs.b;

            bool t;
            int p;
            bool r;
            int q;

            bool w;
            bool s;
            int pcount1;
            int pcount2;
            ref bool ipfnR = ref state.ipfnR;


            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    // The first comparison seeds the running value w before the loop folds in the
                    // rest.
                    p = li[lpx];
                    q = ri[rpx];
                    rpx += rstrd1;
                    ipfnR = true;
                    w = p > q;
                    // The do-while body runs at least once, so a pcount0 of 0 or 1 still gives two
                    // comparisons. For example, pcount0 = 3 compares the left item with four right
                    // items.
                    int pcount0 = state.pcount0;
                    do
                    {
                        // s keeps the previous running value. The new comparison goes to w, is
                        // copied to r, and the two are then ANDed. For example, comparisons true,
                        // true, false leave w false.
                        s = w;
                        p = li[lpx];
                        q = ri[rpx];
                        rpx += rstrd1;
                        ipfnR = true;
                        w = p > q;
                        r = w;
                        t = s;
                        // Cleared before the combining step, so after each stored result ipfnR is
                        // false, unlike in the single-comparison kernels.
                        ipfnR = false;
                        w = r & t;
                    } while (--pcount0 > 0);
                    // Only the folded value is stored, giving one result slot for each run of
                    // right items.
                    zb[zpx] = w;
                    zpx += zstrd1;

                    if (Apl.DATTN()) return;

                    // After the run has consumed its right items, rstrd2 moves the right cursor on
                    // before the next result.
                    rpx += rstrd2;
                }
                // The left cursor moves only here, once per pass, by lstrd3.
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            }


            // Writes back the cursors, including lpx, which changed only by the per-pass lstrd3
            // steps.
            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;


        }//ScexFn562



        /// <summary>
        /// Compares int left items with double right items. A result is true where Num.qctcomp
        /// under QuadCT returns a positive value. All three cursors step back one slot per item,
        /// and inc1 is not read.
        /// </summary>
        internal static void ScexFn563(ScexState state)
        {
            Apl Apl = state.Apl;
            // Read once at entry, so every comparison in this call uses the same QuadCT value.
            double QUADCT = Apl.QuadCT;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            double[] rd = rfcs.d;
            BoolArray zb = zfcs.b;

            double d;
            double e;

            int pcount1;
            int pcount2;
            ref bool ipfnR = ref state.ipfnR;


            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    d = Prim.ToDouble(li[lpx--]);
                    e = rd[rpx--];
                    ipfnR = true;
                    // Only a positive qctcomp result counts as greater. A zero or negative result
                    // stores false.
                    bool t = Num.qctcomp(d, e, QUADCT) > 0;
                    zb[zpx--] = t;

                    // Stopping here keeps the result just stored but leaves the three px fields
                    // unchanged.
                    if (Apl.DATTN()) return;

                    // The right cursor gets inc2 after its one-slot decrement. The result cursor
                    // has no per-item extra step and is adjusted only by zstrd2 at the end of a
                    // pass.
                    rpx += rstrd2;
                } //for i
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            } //for j

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;

        }//ScexFn563



        /// <summary>
        /// Reduction form of the int-versus-double greater-than kernel with backward steps. One
        /// left item is held for the whole pass, and each result is the AND of its comparisons with
        /// consecutive right items read downward.
        /// </summary>
        internal static void ScexFn564(ScexState state)
        {
            Apl Apl = state.Apl;
            double QUADCT = Apl.QuadCT;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            double[] rd = rfcs.d;
            BoolArray zb = zfcs.b;

            bool t;
            double d;
            bool s;
            double e;

            bool w;
            bool r;
            int pcount1;
            int pcount2;
            ref bool ipfnR = ref state.ipfnR;


            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    // lpx is read without moving. Only rpx and zpx decrement within a pass.
                    d = Prim.ToDouble(li[lpx]);
                    e = rd[rpx--];
                    ipfnR = true;
                    bool u = Num.qctcomp(d, e, QUADCT) > 0;
                    w = u;
                    // Copied fresh for each result, so every result folds the same number of
                    // comparisons: pcount0 + 1, or two when pcount0 is 1 or less.
                    int pcount0 = state.pcount0;
                    do
                    {
                        r = w;
                        d = Prim.ToDouble(li[lpx]);
                        e = rd[rpx--];
                        ipfnR = true;
                        bool u2 = Num.qctcomp(d, e, QUADCT) > 0;
                        s = u2;
                        t = r;

                        // The flag is false after each AND step, and that is the value the caller
                        // sees once the result is stored.
                        ipfnR = false;
                        bool w0 = s & t;
                        w = w0;
                    } while (--pcount0 > 0);
                    // The result cursor decrements once per folded result, not once per
                    // comparison.
                    zb[zpx--] = w;

                    if (Apl.DATTN()) return;

                    // Applied after the whole run of right items has been read for this result.
                    rpx += rstrd2;
                } //for i
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            } //for j

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;

        }//ScexFn564



        /// <summary>
        /// Same int-versus-double greater-than test as the backward kernel above. Here the right
        /// and result cursors move forward by inc1 + 1, while the left cursor still steps back one
        /// slot per item.
        /// </summary>
        internal static void ScexFn565(ScexState state)
        {
            Apl Apl = state.Apl;
            double QUADCT = Apl.QuadCT;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            // Step sizes are one more than the stored increments. For example, inc1 = 1 reads
            // every second right item.
            int rstrd1 = rfcs.inc1 + 1;
            int zstrd1 = zfcs.inc1 + 1;
            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            double[] rd = rfcs.d;
            BoolArray zb = zfcs.b;

            double d;
            double e;

            int pcount1;
            int pcount2;
            ref bool ipfnR = ref state.ipfnR;


            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    // The left cursor post-decrements even though the right and result cursors
                    // move by their rstrd1 and zstrd1 steps.
                    d = Prim.ToDouble(li[lpx--]);
                    e = rd[rpx];
                    rpx += rstrd1;
                    ipfnR = true;
                    // QuadCT is passed on every call, but its value was captured at entry.
                    bool t = Num.qctcomp(d, e, QUADCT) > 0;
                    zb[zpx] = t;
                    zpx += zstrd1;

                    // The stop check happens after zpx has already advanced for this result, and
                    // the advanced value is not saved on return.
                    if (Apl.DATTN()) return;

                    rpx += rstrd2;
                } //for i
                // Pass-end adjustments, added to cursors that have already moved through pcount1
                // items.
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            } //for j

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;
        }//ScexFn565


        /// <summary>
        /// Reduction form of the forward int-versus-double greater-than kernel. Each result ANDs
        /// one fixed left item against a run of right items spaced rstrd1 apart, and results are
        /// stored zstrd1 apart.
        /// </summary>
        internal static void ScexFn566(ScexState state)
        {
            Apl Apl = state.Apl;
            double QUADCT = Apl.QuadCT;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            int rstrd1 = rfcs.inc1 + 1;
            int zstrd1 = zfcs.inc1 + 1;
            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            double[] rd = rfcs.d;
            BoolArray zb = zfcs.b;

            bool t;
            double d;
            bool s;
            double e;
            bool w;
            bool r;
            int pcount1;
            int pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    // This left value is reread unchanged on every loop iteration, since lpx does
                    // not move until lstrd3 is added.
                    d = Prim.ToDouble(li[lpx]);
                    e = rd[rpx];
                    rpx += rstrd1;
                    ipfnR = true;
                    bool u = Num.qctcomp(d, e, QUADCT) > 0;
                    w = u;
                    // For example, pcount0 = 2 compares the left item with three right items: one
                    // before the loop and two inside it.
                    int pcount0 = state.pcount0;
                    do
                    {
                        r = w;
                        d = Prim.ToDouble(li[lpx]);
                        e = rd[rpx];
                        rpx += rstrd1;
                        ipfnR = true;
                        bool u2 = Num.qctcomp(d, e, QUADCT) > 0;
                        s = u2;
                        t = r;

                        // Set false before the AND, so the flag ends false for each folded result.
                        ipfnR = false;
                        bool w0 = s & t;
                        w = w0;
                    } while (--pcount0 > 0);
                    // Any false comparison in the run makes this stored value false.
                    zb[zpx] = w;
                    zpx += zstrd1;

                    if (Apl.DATTN()) return;

                    // Moves the right cursor from the end of this run to the start of the next.
                    rpx += rstrd2;
                } //for i
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            } //for j

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;
        }//ScexFn566


        /// <summary>
        /// Compares int left items with bool right items using less-than-or-equal. All three
        /// cursors step back one slot per item, and there is no inc1 term.
        /// </summary>
        internal static void ScexFn567(ScexState state)
        {
            Apl Apl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            BoolArray rb = rfcs.b;
            BoolArray zb = zfcs.b;

            int d;
            int e;

            int pcount1;
            int pcount2;
            ref bool ipfnR = ref state.ipfnR;


            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    d = li[lpx--];
                    // The right bit is converted with Prim.ToInt so the test is an integer
                    // comparison.
                    e = Prim.ToInt(rb[rpx--]);
                    ipfnR = true;
                    bool t = d <= e;
                    // Each comparison fills exactly one result slot, and the slot cursor moves
                    // back by one.
                    zb[zpx--] = t;

                    // Returning here leaves the state's cursors at their entry positions, although
                    // results up to this point have already been written.
                    if (Apl.DATTN()) return;

                    // Extra right adjustment per item, on top of the one-slot decrement.
                    rpx += rstrd2;
                } //for i
                // End-of-pass adjustments, added to cursors that have moved back pcount1 slots
                // during the pass.
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            } //for j

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;
        }//ScexFn567



        /// <summary>
        /// Reduction form of the int-versus-bool less-than-or-equal kernel, reading right bits
        /// backward. Each result is true only if the fixed left item is at most every right value
        /// in its run.
        /// </summary>
        internal static void ScexFn568(ScexState state)
        {
            Apl Apl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            BoolArray rb = rfcs.b;
            BoolArray zb = zfcs.b;

            bool t;
            int d;
            bool s;
            int e;

            bool w;
            bool r;
            int pcount1;
            int pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    d = li[lpx];
                    // Only the right cursor moves while a result is being folded.
                    e = Prim.ToInt(rb[rpx--]);
                    ipfnR = true;
                    bool u = d <= e;
                    // The seed comparison becomes the running value. pcount0 is then reloaded, so
                    // every result folds the same count of extra comparisons.
                    w = u; int pcount0 = state.pcount0;
                    do
                    {
                        r = w;
                        d = li[lpx];
                        e = Prim.ToInt(rb[rpx--]);
                        ipfnR = true;
                        bool u2 = d <= e;
                        s = u2;
                        t = r;

                        // Cleared before combining, so ipfnR is false after each stored result.
                        ipfnR = false;
                        bool w0 = s & t;
                        w = w0;
                    } while (--pcount0 > 0);
                    // For example, with left 1 and right bits converted to 1 and 0, the test 1 <=
                    // 0 fails and false is stored.
                    zb[zpx--] = w;

                    if (Apl.DATTN()) return;

                    // The next result's run starts rstrd2 beyond the end of this one.
                    rpx += rstrd2;
                } //for i
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            } //for j

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;
        }//ScexFn568



        /// <summary>
        /// Int-versus-bool less-than-or-equal with the right and result cursors stepping forward by
        /// inc1 + 1. The left cursor steps back one slot per item.
        /// </summary>
        internal static void ScexFn569(ScexState state)
        {
            Apl Apl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            // The stored increments are one less than the per-item step, so inc1 = 0 walks
            // adjacent slots.
            int rstrd1 = rfcs.inc1 + 1;
            int zstrd1 = zfcs.inc1 + 1;
            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            BoolArray rb = rfcs.b;
            BoolArray zb = zfcs.b;

            int d;
            int e;

            int pcount1;
            int pcount2;
            ref bool ipfnR = ref state.ipfnR;


            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    // The left read post-decrements, while the right cursor moves by its own
                    // stride on the following line.
                    d = li[lpx--];
                    e = Prim.ToInt(rb[rpx]);
                    rpx += rstrd1;
                    ipfnR = true;
                    // Pairwise test with no folding: one comparison per stored bit.
                    bool t = d <= e;
                    zb[zpx] = t;
                    zpx += zstrd1;

                    // The stop check comes after the store and the zpx step, before the per-item
                    // rstrd2 adjustment.
                    if (Apl.DATTN()) return;

                    rpx += rstrd2;
                } //for i
                // Per-pass strides, added after the whole pass of pcount1 items.
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            } //for j

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;
        }//ScexFn569



        /// <summary>
        /// Reduction form of the forward int-versus-bool less-than-or-equal kernel. One left item
        /// is compared with a run of right bits spaced rstrd1 apart, and the comparisons are
        /// combined with AND.
        /// </summary>
        internal static void ScexFn570(ScexState state)
        {
            Apl Apl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            int rstrd1 = rfcs.inc1 + 1;
            int zstrd1 = zfcs.inc1 + 1;
            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            BoolArray rb = rfcs.b;
            BoolArray zb = zfcs.b;

            bool t;
            int d;
            bool s;
            int e;

            bool w;
            bool r;
            int pcount1;
            int pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    // Seed comparison for the run. lpx will not move until the pass ends.
                    d = li[lpx];
                    e = Prim.ToInt(rb[rpx]);
                    rpx += rstrd1;
                    ipfnR = true;
                    bool u = d <= e;
                    w = u;
                    // The loop runs pcount0 times, with a minimum of one, so a run covers at least
                    // two right bits.
                    int pcount0 = state.pcount0;
                    do
                    {
                        r = w;
                        d = li[lpx];
                        e = Prim.ToInt(rb[rpx]);
                        rpx += rstrd1;
                        ipfnR = true;
                        bool u2 = d <= e;
                        s = u2;
                        t = r;

                        // The flag is false once the AND is done, and it stays that way after the
                        // result is stored.
                        ipfnR = false;
                        bool w0 = s & t;
                        w = w0;
                    } while (--pcount0 > 0);
                    // The result cursor advances by zstrd1 once per folded value.
                    zb[zpx] = w;
                    zpx += zstrd1;

                    if (Apl.DATTN()) return;

                    // Extra right-side step between runs, after rstrd1 has already moved past the
                    // run's last bit.
                    rpx += rstrd2;
                } //for i
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            } //for j

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;
        }//ScexFn570


        /// <summary>
        /// Int-versus-int less-than-or-equal, with all three cursors stepping back one slot per
        /// item. It is one comparison per result, and inc1 is not read.
        /// </summary>
        internal static void ScexFn571(ScexState state)
        {
            Apl Apl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            int[] ri = rfcs.i;
            BoolArray zb = zfcs.b;

            int d;
            int e;

            int pcount1;
            int pcount2;
            ref bool ipfnR = ref state.ipfnR;


            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    d = li[lpx--];
                    // Both operands post-decrement, so pairs are taken in lockstep going backward.
                    e = ri[rpx--];
                    ipfnR = true;
                    // For example, d = 3 and e = 3 give true, and d = 4 and e = 3 give false.
                    bool t = d <= e;
                    zb[zpx--] = t;

                    // On a stop, results already written stay in zb, but the px fields keep their
                    // entry values.
                    if (Apl.DATTN()) return;

                    rpx += rstrd2;
                } //for i
                // Per-pass jumps. Because every cursor moves by exactly one slot per item, these
                // set where the next pass begins.
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            } //for j

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;
        }//ScexFn571



        /// <summary>
        /// Reduction form of the backward int-versus-int less-than-or-equal kernel. A result is
        /// true only if the fixed left item is at most every right item in its run.
        /// </summary>
        internal static void ScexFn572(ScexState state)
        {
            Apl Apl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            int[] ri = rfcs.i;
            BoolArray zb = zfcs.b;

            bool t;
            int d;
            bool s;
            int e;
            bool w;
            bool r;
            int pcount1;
            int pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    d = li[lpx];
                    // The right cursor decrements for each comparison in the run, starting from
                    // this seed read.
                    e = ri[rpx--];
                    ipfnR = true;
                    bool u = d <= e;
                    w = u;
                    // Reloaded for each result, so runs have equal length: pcount0 + 1
                    // comparisons, or two when pcount0 is 1 or less.
                    int pcount0 = state.pcount0;
                    do
                    {
                        r = w;
                        d = li[lpx];
                        e = ri[rpx--];
                        ipfnR = true;
                        bool u2 = d <= e;
                        s = u2;
                        t = r;
                        // Cleared between comparison and combining, as in the other folding
                        // kernels.
                        ipfnR = false;
                        bool w0 = s & t;
                        w = w0;
                    } while (--pcount0 > 0);
                    // For example, left 2 against right 5, 2, 1 folds to true & true & false,
                    // which is false.
                    zb[zpx--] = w;

                    if (Apl.DATTN()) return;

                    // Moves past the gap between consecutive runs of right items.
                    rpx += rstrd2;
                } //for i
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            } //for j

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;
        }//ScexFn572



        /// <summary>
        /// Int-versus-int less-than-or-equal with right and result cursors moving forward by inc1 +
        /// 1. The left cursor moves back one slot per item.
        /// </summary>
        internal static void ScexFn573(ScexState state)
        {
            Apl Apl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            int rstrd1 = rfcs.inc1 + 1;
            int zstrd1 = zfcs.inc1 + 1;
            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            int[] ri = rfcs.i;
            BoolArray zb = zfcs.b;

            int d;
            int e;

            int pcount1;
            int pcount2;
            ref bool ipfnR = ref state.ipfnR;


            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    // The left item is read and the cursor stepped in one expression. The right
                    // stride is applied separately below.
                    d = li[lpx--];
                    e = ri[rpx];
                    rpx += rstrd1;
                    ipfnR = true;
                    // Pairwise test, with one comparison per stored result.
                    bool t = d <= e;
                    zb[zpx] = t;
                    zpx += zstrd1;

                    // The result slot has already been filled and zpx advanced when this check can
                    // end the call.
                    if (Apl.DATTN()) return;

                    rpx += rstrd2;
                } //for i
                // Applied once per pass of pcount1 items.
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            } //for j

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;
        }//ScexFn573



        /// <summary>
        /// Reduction form of the forward int-versus-int less-than-or-equal kernel. The left item
        /// stays fixed for a pass, while each result ANDs comparisons over right items spaced
        /// rstrd1 apart.
        /// </summary>
        internal static void ScexFn574(ScexState state)
        {
            Apl Apl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            int rstrd1 = rfcs.inc1 + 1;
            int zstrd1 = zfcs.inc1 + 1;
            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            int[] ri = rfcs.i;
            BoolArray zb = zfcs.b;

            bool t;
            int d;
            bool s;
            int e;

            bool w;
            bool r;
            int pcount1;
            int pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    // The seed read uses the same lpx that every later comparison in this pass
                    // uses.
                    d = li[lpx];
                    e = ri[rpx];
                    rpx += rstrd1;
                    ipfnR = true;
                    bool u = d <= e;
                    w = u;
                    // With pcount0 = 1, the body runs once, so the seed plus one more comparison
                    // make each result.
                    int pcount0 = state.pcount0;
                    do
                    {
                        r = w;
                        d = li[lpx];
                        e = ri[rpx];
                        rpx += rstrd1;
                        ipfnR = true;
                        bool u2 = d <= e;
                        s = u2;
                        t = r;

                        // Cleared before the AND step, so a folded result leaves the flag false.
                        ipfnR = false;
                        bool w0 = s & t;
                        w = w0;
                    } while (--pcount0 > 0);
                    // The result cursor moves forward once per run, not once per right item.
                    zb[zpx] = w;
                    zpx += zstrd1;

                    if (Apl.DATTN()) return;

                    // Steps to the first right item of the next run.
                    rpx += rstrd2;
                } //for i
                // The only place the left cursor advances.
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            } //for j

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;
        }//ScexFn574





        /// <summary>
        /// Int-versus-double less-than-or-equal under QuadCT, true where Num.qctcomp returns zero
        /// or less. All three cursors step back one slot per item.
        /// </summary>
        internal static void ScexFn575(ScexState state)
        {
            Apl Apl = state.Apl;
            // Captured once, so a change to QuadCT during the call does not affect later
            // comparisons.
            double QUADCT = Apl.QuadCT;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            double[] rd = rfcs.d;
            BoolArray zb = zfcs.b;

            double d;
            double e;

            int pcount1;
            int pcount2;
            ref bool ipfnR = ref state.ipfnR;


            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    // The widened left value is compared through qctcomp rather than with a plain
                    // double operator.
                    d = Prim.ToDouble(li[lpx--]);
                    e = rd[rpx--];
                    ipfnR = true;
                    // The <= 0 test is the exact complement of the > 0 test in the earlier double
                    // kernels. The same pair gets the opposite answer under the same tolerance.
                    bool t = Num.qctcomp(d, e, QUADCT) <= 0;
                    zb[zpx--] = t;

                    // The stop check follows the store and decrement, so any stored bits remain
                    // even though the cursors are not written back.
                    if (Apl.DATTN()) return;

                    // Right-only extra step per item. The left and result cursors have none.
                    rpx += rstrd2;
                }//for i
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;
        }//ScexFn575


        /// <summary>
        /// Reduction form of the backward int-versus-double less-than-or-equal kernel. One left
        /// item is held per pass, and each result ANDs its qctcomp tests against consecutive right
        /// items read downward.
        /// </summary>
        internal static void ScexFn576(ScexState state)
        {
            Apl Apl = state.Apl;
            double QUADCT = Apl.QuadCT;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            double[] rd = rfcs.d;
            BoolArray zb = zfcs.b;

            bool t;
            double d;
            bool s;
            double e;

            bool w;
            bool r;
            int pcount1;
            int pcount2;
            ref bool ipfnR = ref state.ipfnR;


            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    // The left value is read without moving lpx, and it is reread in each
                    // iteration of the loop.
                    d = Prim.ToDouble(li[lpx]);
                    e = rd[rpx--];
                    ipfnR = true;
                    bool u = Num.qctcomp(d, e, QUADCT) <= 0;
                    w = u;
                    // Sets how many further right items join the seed comparison, with a minimum
                    // of one.
                    int pcount0 = state.pcount0;
                    do
                    {
                        r = w;
                        d = Prim.ToDouble(li[lpx]);
                        e = rd[rpx--];
                        ipfnR = true;
                        bool u2 = Num.qctcomp(d, e, QUADCT) <= 0;
                        s = u2;
                        t = r;

                        // False after each combining step, and therefore false whenever a result
                        // is stored.
                        ipfnR = false;
                        bool w0 = s & t;
                        w = w0;
                    } while (--pcount0 > 0);
                    // For example, qctcomp results of -1, 0 and 1 give true, true and false, so
                    // false is stored.
                    zb[zpx--] = w;

                    if (Apl.DATTN()) return;

                    // Moves the right cursor to the next run after rpx has already stepped down
                    // past this one.
                    rpx += rstrd2;
                }//for i
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;
        }//ScexFn576


        /// <summary>
        /// Forward-walking form of the int-versus-double less-than-or-equal test. Right and result
        /// cursors step by inc1 + 1, and the left cursor steps back one slot.
        /// </summary>
        internal static void ScexFn577(ScexState state)
        {
            Apl Apl = state.Apl;
            double QUADCT = Apl.QuadCT;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            // As in the other forward kernels, the per-item step is inc1 + 1.
            int rstrd1 = rfcs.inc1 + 1;
            int zstrd1 = zfcs.inc1 + 1;
            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            double[] rd = rfcs.d;
            BoolArray zb = zfcs.b;

            double d;
            double e;

            int pcount1;
            int pcount2;
            ref bool ipfnR = ref state.ipfnR;


            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    // The left cursor decrements here, independently of the right and result
                    // strides.
                    d = Prim.ToDouble(li[lpx--]);
                    e = rd[rpx];
                    rpx += rstrd1;
                    ipfnR = true;
                    // A zero result from qctcomp counts as less-or-equal and stores true.
                    bool t = Num.qctcomp(d, e, QUADCT) <= 0;
                    zb[zpx] = t;
                    zpx += zstrd1;

                    // Results stored before this point remain in zb if the call ends here.
                    if (Apl.DATTN()) return;

                    rpx += rstrd2;
                }//for i
                // End-of-pass adjustments for all three cursors.
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;
        }//ScexFn577


        /// <summary>
        /// Reduction form of the forward int-versus-double less-than-or-equal kernel. The left item
        /// is fixed for the pass, and each result ANDs the qctcomp tests over a run of right items
        /// spaced rstrd1 apart.
        /// </summary>
        internal static void ScexFn578(ScexState state)
        {
            Apl Apl = state.Apl;
            double QUADCT = Apl.QuadCT;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            int rstrd1 = rfcs.inc1 + 1;
            int zstrd1 = zfcs.inc1 + 1;
            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            double[] rd = rfcs.d;
            BoolArray zb = zfcs.b;

            bool t;
            double d;
            bool s;
            double e;

            bool w;
            bool r;
            int pcount1;
            int pcount2;
            ref bool ipfnR = ref state.ipfnR;


            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    // The seed comparison is computed the same way as each one inside the loop.
                    d = Prim.ToDouble(li[lpx]);
                    e = rd[rpx];
                    rpx += rstrd1;
                    ipfnR = true;
                    bool u = Num.qctcomp(d, e, QUADCT) <= 0;
                    w = u;
                    // For example, pcount0 = 4 folds five comparisons into each stored result.
                    int pcount0 = state.pcount0;
                    do
                    {
                        r = w;
                        d = Prim.ToDouble(li[lpx]);
                        e = rd[rpx];
                        rpx += rstrd1;
                        ipfnR = true;
                        bool u2 = Num.qctcomp(d, e, QUADCT) <= 0;
                        s = u2;
                        t = r;

                        // Cleared before the AND, so the caller sees false after each completed
                        // result.
                        ipfnR = false;
                        bool w0 = s & t;
                        w = w0;
                    } while (--pcount0 > 0);
                    // One stored value per run, after which zpx steps forward by zstrd1.
                    zb[zpx] = w;
                    zpx += zstrd1;

                    if (Apl.DATTN()) return;

                    // Moves the right cursor from the end of this run to the start of the next.
                    rpx += rstrd2;
                }//for i
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            }

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;
        }//ScexFn578



        /// <summary>
        /// Compares int left items with bool right items using greater-than-or-equal, one result
        /// per pair. All three cursors step back one slot per item.
        /// </summary>
        internal static void ScexFn579(ScexState state)
        {
            Apl Apl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx = lfcs.px;
            int rpx = rfcs.px;
            int zpx = zfcs.px;

            int rstrd2 = rfcs.inc2;
            int zstrd2 = zfcs.inc2;
            int lstrd3 = lfcs.inc3;
            int rstrd3 = rfcs.inc3;

            int[] li = lfcs.i;
            BoolArray rb = rfcs.b;
            BoolArray zb = zfcs.b;

            int d;
            int e;

            int pcount1;
            int pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {

                    d = li[lpx--];
                    // The right bit is converted with Prim.ToInt before the integer comparison.
                    e = Prim.ToInt(rb[rpx--]);
                    ipfnR = true;
                    // The reverse of the <= test in the int-versus-bool kernels above. The two
                    // agree only where d equals e.
                    bool t = d >= e;
                    zb[zpx--] = t;

                    // Returning here leaves the state's px fields unchanged, while results already
                    // written stay in zb.
                    if (Apl.DATTN()) return;

                    rpx += rstrd2;
                } //for i
                // Per-pass strides, applied after pcount1 single-slot steps.
                lpx += lstrd3;
                rpx += rstrd3;
                zpx += zstrd2;
            } //for j

            lfcs.px = lpx;
            rfcs.px = rpx;
            zfcs.px = zpx;

            return;
        }//ScexFn579

    }
}
