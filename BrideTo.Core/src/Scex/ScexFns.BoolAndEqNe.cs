/*
 * Element-wise equal and not-equal kernels that compare a boolean left operand with an int, double
 * or boolean right operand and store boolean results. Some kernels produce one result per pair of
 * elements; the others fold several right elements into each result with AND. Every kernel copies
 * the left, right and result cursors and their strides out of the ScexState, runs pcount2 outer
 * passes of pcount1 inner steps, and then writes the advanced positions back to the cursors' px
 * fields. After each result a kernel polls the Apl instance's DATTN and returns at once when it is
 * true. Double comparisons go through Num.qctcomp, using the QuadCT value read on entry.
 */
using System;
using BrideTo.Data;
using BType = BrideTo.Data.BoolArray;
using IType = int[];
using NType = double[];


using BrideTo.Core;
using BrideTo.Core.Arrays;
using BrideTo.Core.Scex;


namespace BrideTo.Scex
{
    public partial class ScexFns
    {
        /// <summary>
        /// Tests each left boolean against an int right element for equality and stores one boolean
        /// per pair. The left, right and result positions all step down by one per element.
        /// Example: pcount2 = 2 and pcount1 = 3 give six results, with the outer strides applied
        /// after the third and the sixth.
        /// </summary>
        internal static void ScexFn271(ScexState state)
        {
            Apl lapl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            // These positions are local copies, so the cursor objects see the new values only
            // through the write-back at the end of the method.
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            // ssx1 is added to the right position after each element, on top of its decrement.
            // With rfcs.inc2 = 1 the two cancel and every element in a row reads the same right
            // item; with 0 the reads run down through consecutive positions.
            int ssx1 = rfcs.inc2;
            int ssx2 = zfcs.inc2;
            // The sme strides and ssx2 are applied once per outer pass, after the row of pcount1
            // elements is done.
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            IType si1 = rfcs.i;
            BType sb2 = zfcs.b;

            int ldx;
            int lrx;
            bool lrz;
            int k, count;
            ref bool ipfnR = ref state.ipfnR;

            // A count of zero or below skips both loops, and the positions are written back
            // unchanged.
            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    // Prim.ToInt turns the left boolean into an int so that it can be compared
                    // with the int right element.
                    ldx = Prim.ToInt(sb0[spx0--]);
                    lrx = si1[spx1--];
                    // ipfnR is a ref into the shared state, so each assignment is seen by the
                    // state at once. In this kernel it is true when the method returns, provided
                    // at least one element was processed.
                    ipfnR = true;
                    lrz = ldx == lrx;
                    sb2[spx2--] = lrz;
                    // Returning here skips the write-back, so lfcs, rfcs and zfcs keep their
                    // starting px values even though some results are already stored.
                    if (lapl.DATTN())
                        return;
                    spx1 += ssx1;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx2;
                count--;
            }
            // The write-back runs only when both loops finish, leaving each cursor just past its
            // last element for the next caller.
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

        /// <summary>
        /// Forms each result from pcount0 + 1 int right elements, each compared with the same left
        /// boolean and folded with AND. The left position does not move inside a row; it changes
        /// only by lfcs.inc3 after each outer pass.
        /// </summary>
        internal static void ScexFn272(ScexState state)
        {
            Apl lapl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            int ssx1 = rfcs.inc2;
            int ssx2 = zfcs.inc2;
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            IType si1 = rfcs.i;
            BType sb2 = zfcs.b;

            bool lrz;
            int ldx;
            bool l;
            int lrx;
            bool r, r2;
            int k, j, count;
            ref bool ipfnR = ref state.ipfnR;

            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    // The left element is read without a decrement, so every comparison in this
                    // row uses it.
                    ldx = Prim.ToInt(sb0[spx0]);
                    lrx = si1[spx1--];
                    ipfnR = true;
                    l = ldx == lrx;
                    // The do-while tests its count after the body, so the body runs at least once
                    // even when pcount0 is zero or negative.
                    j = state.pcount0;
                    do
                    {
                        // Each pass keeps the previous comparison in lrz, compares the next right
                        // element, and ANDs the two. Example: pcount0 = 1 reads two right
                        // elements, and the result is the AND of their two comparisons.
                        lrz = l;
                        ldx = Prim.ToInt(sb0[spx0]);
                        lrx = si1[spx1--];
                        ipfnR = true;
                        l = ldx == lrx;
                        r = l;
                        r2 = lrz;
                        // ipfnR is false around the AND step, so after each stored result it holds
                        // false.
                        ipfnR = false;
                        lrz = r & r2;
                    }
                    while (--j > 0);
                    // One result is written per inner step, whatever the number of right elements
                    // that were folded into it.
                    sb2[spx2--] = lrz;
                    if (lapl.DATTN())
                        return;
                    // The right position has moved down pcount0 + 1 times by now, and rfcs.inc2 is
                    // added on top of that.
                    spx1 += ssx1;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx2;
                count--;
            }
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

        /// <summary>
        /// Equality of a left boolean with an int right element, where the right and result
        /// positions move upward by their inc1 + 1 strides while the left position still moves down
        /// by one.
        /// </summary>
        internal static void ScexFn273(ScexState state)
        {
            Apl lapl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            // With inc1 = 0 the step is 1 and the reads are contiguous. With inc1 = 2 each element
            // moves the right position by 3, before rfcs.inc2 is added.
            int ssx1 = rfcs.inc1 + 1;
            int ssx2 = zfcs.inc1 + 1;
            int ssx3 = rfcs.inc2;
            int ssx4 = zfcs.inc2;
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            IType si1 = rfcs.i;
            BType sb2 = zfcs.b;

            int ldx;
            int lrx;
            bool lrz;
            int k, count;
            ref bool ipfnR = ref state.ipfnR;

            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    ldx = Prim.ToInt(sb0[spx0--]);
                    lrx = si1[spx1];
                    // The element stride is added right after the read, and ssx3 is added
                    // separately at the end of the step.
                    spx1 += ssx1;
                    ipfnR = true;
                    lrz = ldx == lrx;
                    sb2[spx2] = lrz;
                    // The result position moves upward by zfcs.inc1 + 1 per element. After each
                    // outer pass zfcs.inc2 is added through ssx4.
                    spx2 += ssx2;
                    if (lapl.DATTN())
                        return;
                    spx1 += ssx3;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx4;
                count--;
            }
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

        /// <summary>
        /// AND-folded equality of one left boolean with pcount0 + 1 int right elements, with the
        /// right and result positions moving upward by their inc1 + 1 strides.
        /// </summary>
        internal static void ScexFn274(ScexState state)
        {
            Apl lapl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            int ssx1 = rfcs.inc1 + 1;
            int ssx2 = zfcs.inc1 + 1;
            int ssx3 = rfcs.inc2;
            int ssx4 = zfcs.inc2;
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            IType si1 = rfcs.i;
            BType sb2 = zfcs.b;

            bool lrz;
            int ldx;
            bool l;
            int lrx;
            bool r, r2;
            int k, j, count;
            ref bool ipfnR = ref state.ipfnR;

            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    ldx = Prim.ToInt(sb0[spx0]);
                    lrx = si1[spx1];
                    // This upward step matches the one inside the do-while, so each right element
                    // read for this result lies ssx1 beyond the previous one.
                    spx1 += ssx1;
                    ipfnR = true;
                    l = ldx == lrx;
                    // The body runs at least once, so each result reads at least two right
                    // elements.
                    j = state.pcount0;
                    do
                    {
                        lrz = l;
                        ldx = Prim.ToInt(sb0[spx0]);
                        lrx = si1[spx1];
                        // By the end of the fold the right position has moved pcount0 + 1 strides
                        // from where this step began.
                        spx1 += ssx1;
                        ipfnR = true;
                        l = ldx == lrx;
                        r = l;
                        r2 = lrz;
                        ipfnR = false;
                        lrz = r & r2;
                    }
                    while (--j > 0);
                    // The result is stored once per step, after the fold finishes.
                    sb2[spx2] = lrz;
                    spx2 += ssx2;
                    if (lapl.DATTN())
                        return;
                    spx1 += ssx3;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx4;
                count--;
            }
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

        /// <summary>
        /// Tests each left boolean against a double right element, treating a zero result from
        /// Num.qctcomp as equal. All three positions step down by one per element.
        /// </summary>
        internal static void ScexFn275(ScexState state)
        {
            Apl lapl = state.Apl;

            // QuadCT is read once on entry, so a change to it during the loops does not affect
            // this call.
            double QuadCT = lapl.QuadCT;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            int ssx1 = rfcs.inc2;
            int ssx2 = zfcs.inc2;
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            NType sd1 = rfcs.d;
            BType sb2 = zfcs.b;

            double ldx;
            double lrx;
            bool lrz;
            int k, count;
            ref bool ipfnR = ref state.ipfnR;

            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    // The left boolean is converted to double so that both operands go through the
                    // same comparison.
                    ldx = Prim.ToDouble(sb0[spx0--]);
                    lrx = sd1[spx1--];
                    ipfnR = true;
                    // The comparison is counted as equal only when qctcomp returns exactly 0, and
                    // it is given the tolerance read on entry.
                    lrz = Num.qctcomp(ldx, lrx, QuadCT) == 0;
                    sb2[spx2--] = lrz;
                    if (lapl.DATTN())
                        return;
                    // rfcs.inc2 is added after the decrement; with inc2 = 1 the same right double
                    // is reused for a whole row.
                    spx1 += ssx1;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx2;
                count--;
            }
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

        /// <summary>
        /// AND-folded equality of one left boolean with pcount0 + 1 double right elements, using
        /// Num.qctcomp with QuadCT. The left position is fixed within a row.
        /// </summary>
        internal static void ScexFn276(ScexState state)
        {
            Apl lapl = state.Apl;

            double QuadCT = lapl.QuadCT;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            int ssx1 = rfcs.inc2;
            int ssx2 = zfcs.inc2;
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            NType sd1 = rfcs.d;
            BType sb2 = zfcs.b;

            bool lrz;
            double ldx;
            bool l;
            double lrx;
            bool r, r2;
            int k, j, count;
            ref bool ipfnR = ref state.ipfnR;

            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    ldx = Prim.ToDouble(sb0[spx0]);
                    lrx = sd1[spx1--];
                    ipfnR = true;
                    // This first comparison seeds the fold before the do-while, which then reads
                    // pcount0 more right elements.
                    l = Num.qctcomp(ldx, lrx, QuadCT) == 0;
                    j = state.pcount0;
                    do
                    {
                        lrz = l;
                        ldx = Prim.ToDouble(sb0[spx0]);
                        lrx = sd1[spx1--];
                        ipfnR = true;
                        // Each pass compares the next right double, and the AND below combines it
                        // with the comparison kept from the previous pass.
                        l = Num.qctcomp(ldx, lrx, QuadCT) == 0;
                        r = l;
                        r2 = lrz;
                        ipfnR = false;
                        lrz = r & r2;
                    }
                    while (--j > 0);
                    // One result is written after the fold, and the result position steps down by
                    // one.
                    sb2[spx2--] = lrz;
                    if (lapl.DATTN())
                        return;
                    spx1 += ssx1;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx2;
                count--;
            }
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

        /// <summary>
        /// Equality of a left boolean with a double right element via Num.qctcomp. The right and
        /// result positions move upward by inc1 + 1 and the left position moves down by one.
        /// </summary>
        internal static void ScexFn277(ScexState state)
        {
            Apl lapl = state.Apl;

            double QuadCT = lapl.QuadCT;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            int ssx1 = rfcs.inc1 + 1;
            int ssx2 = zfcs.inc1 + 1;
            int ssx3 = rfcs.inc2;
            int ssx4 = zfcs.inc2;
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            NType sd1 = rfcs.d;
            BType sb2 = zfcs.b;

            double ldx;
            double lrx;
            bool lrz;
            int k, count;
            ref bool ipfnR = ref state.ipfnR;

            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    ldx = Prim.ToDouble(sb0[spx0--]);
                    lrx = sd1[spx1];
                    // ssx1 is applied right after the read, and rfcs.inc2 follows at the end of
                    // the step.
                    spx1 += ssx1;
                    ipfnR = true;
                    lrz = Num.qctcomp(ldx, lrx, QuadCT) == 0;
                    sb2[spx2] = lrz;
                    spx2 += ssx2;
                    if (lapl.DATTN())
                        return;
                    spx1 += ssx3;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx4;
                count--;
            }
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

        /// <summary>
        /// AND-folded equality of one left boolean with pcount0 + 1 double right elements, with the
        /// right and result positions stepping upward by their inc1 + 1 strides.
        /// </summary>
        internal static void ScexFn278(ScexState state)
        {
            Apl lapl = state.Apl;

            double QuadCT = lapl.QuadCT;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            int ssx1 = rfcs.inc1 + 1;
            int ssx2 = zfcs.inc1 + 1;
            int ssx3 = rfcs.inc2;
            int ssx4 = zfcs.inc2;
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            NType sd1 = rfcs.d;
            BType sb2 = zfcs.b;

            bool lrz;
            double ldx;
            bool l;
            double lrx;
            bool r, r2;
            int k, j, count;
            ref bool ipfnR = ref state.ipfnR;

            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    ldx = Prim.ToDouble(sb0[spx0]);
                    lrx = sd1[spx1];
                    // The right position moves by inc1 + 1 after every read, both here and in the
                    // fold, so the elements of one result are evenly spaced.
                    spx1 += ssx1;
                    ipfnR = true;
                    l = Num.qctcomp(ldx, lrx, QuadCT) == 0;
                    j = state.pcount0;
                    do
                    {
                        lrz = l;
                        ldx = Prim.ToDouble(sb0[spx0]);
                        lrx = sd1[spx1];
                        spx1 += ssx1;
                        ipfnR = true;
                        l = Num.qctcomp(ldx, lrx, QuadCT) == 0;
                        r = l;
                        r2 = lrz;
                        // ipfnR is set false before the AND, so it holds false after each result
                        // in this kernel.
                        ipfnR = false;
                        lrz = r & r2;
                    }
                    while (--j > 0);
                    sb2[spx2] = lrz;
                    // The result stride is added once per stored result. zfcs.inc2 is added per
                    // outer pass.
                    spx2 += ssx2;
                    if (lapl.DATTN())
                        return;
                    spx1 += ssx3;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx4;
                count--;
            }
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

        /// <summary>
        /// Not-equal on two boolean operands, computed as XOR with no conversion. Example: true and
        /// false give true; true and true give false. All positions step down by one per element.
        /// </summary>
        internal static void ScexFn279(ScexState state)
        {
            Apl lapl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            int ssx1 = rfcs.inc2;
            int ssx2 = zfcs.inc2;
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            BType sb1 = rfcs.b;
            BType sb2 = zfcs.b;

            bool ldx;
            bool lrx;
            bool lrz;
            int k, count;
            ref bool ipfnR = ref state.ipfnR;

            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    ldx = sb0[spx0--];
                    lrx = sb1[spx1--];
                    ipfnR = true;
                    // XOR of two booleans is true exactly when they differ, which is the not-equal
                    // result.
                    lrz = ldx ^ lrx;
                    sb2[spx2--] = lrz;
                    if (lapl.DATTN())
                        return;
                    // Adding rfcs.inc2 = 1 cancels the decrement and reuses one right boolean
                    // across the row.
                    spx1 += ssx1;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx2;
                count--;
            }
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

        /// <summary>
        /// Forms each result from pcount0 + 1 boolean right elements, each XORed with the same left
        /// boolean and folded with AND. The left position moves only between outer passes.
        /// </summary>
        internal static void ScexFn280(ScexState state)
        {
            Apl lapl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            int ssx1 = rfcs.inc2;
            int ssx2 = zfcs.inc2;
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            BType sb1 = rfcs.b;
            BType sb2 = zfcs.b;

            bool ldx;
            bool lrx;
            bool lrz;
            bool l;
            bool r;
            int k, lp, j, count;
            ref bool ipfnR = ref state.ipfnR;

            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    ldx = sb0[spx0];
                    lrx = sb1[spx1--];
                    ipfnR = true;
                    l = ldx ^ lrx;
                    // lp counts the passes of the fold; like the other folds it runs at least
                    // once.
                    lp = state.pcount0;
                    do
                    {
                        lrz = l;
                        ldx = sb0[spx0];
                        lrx = sb1[spx1--];
                        ipfnR = true;
                        // r first holds the new XOR. It is then copied to l and replaced by the
                        // previous value, so the AND below combines the new comparison with the
                        // previous one.
                        r = ldx ^ lrx;
                        l = r;
                        r = lrz;
                        ipfnR = false;
                        lrz = l & r;
                    }
                    while (--lp > 0);
                    // The folded value is stored, and the result position steps down by one.
                    sb2[spx2--] = lrz;
                    if (lapl.DATTN())
                        return;
                    spx1 += ssx1;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx2;
                count--;
            }
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

        /// <summary>
        /// Boolean not-equal via XOR, with the right and result positions moving upward by inc1 + 1
        /// and the left position moving down by one.
        /// </summary>
        internal static void ScexFn281(ScexState state)
        {
            Apl lapl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            int ssx1 = rfcs.inc1 + 1;
            int ssx2 = zfcs.inc1 + 1;
            int ssx3 = rfcs.inc2;
            int ssx4 = zfcs.inc2;
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            BType sb1 = rfcs.b;
            BType sb2 = zfcs.b;

            bool ldx;
            bool lrx;
            bool lrz;
            int k, count;
            ref bool ipfnR = ref state.ipfnR;

            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    ldx = sb0[spx0--];
                    lrx = sb1[spx1];
                    // The element stride is added immediately after the read; rfcs.inc2 is added
                    // after the result is stored.
                    spx1 += ssx1;
                    ipfnR = true;
                    lrz = ldx ^ lrx;
                    sb2[spx2] = lrz;
                    spx2 += ssx2;
                    if (lapl.DATTN())
                        return;
                    spx1 += ssx3;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx4;
                count--;
            }
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

        /// <summary>
        /// AND-folded boolean not-equal of one left boolean with pcount0 + 1 right booleans, with
        /// the right and result positions stepping upward by their inc1 + 1 strides.
        /// </summary>
        internal static void ScexFn282(ScexState state)
        {
            Apl lapl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            int ssx1 = rfcs.inc1 + 1;
            int ssx2 = zfcs.inc1 + 1;
            int ssx3 = rfcs.inc2;
            int ssx4 = zfcs.inc2;
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            BType sb1 = rfcs.b;
            BType sb2 = zfcs.b;

            bool ldx;
            bool lrx;
            bool lrz;
            bool l;
            bool r;
            int k, lp, j, count;
            ref bool ipfnR = ref state.ipfnR;

            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    ldx = sb0[spx0];
                    lrx = sb1[spx1];
                    spx1 += ssx1;
                    ipfnR = true;
                    l = ldx ^ lrx;
                    lp = state.pcount0;
                    do
                    {
                        lrz = l;
                        ldx = sb0[spx0];
                        lrx = sb1[spx1];
                        // Each pass moves the right position by inc1 + 1, so pcount0 = 2 advances
                        // it by three strides per result, counting the seed read.
                        spx1 += ssx1;
                        ipfnR = true;
                        r = ldx ^ lrx;
                        l = r;
                        r = lrz;
                        ipfnR = false;
                        // The AND combines the newest XOR with the one kept from the previous
                        // pass, and ipfnR has just been set false.
                        lrz = l & r;
                    }
                    while (--lp > 0);
                    sb2[spx2] = lrz;
                    spx2 += ssx2;
                    if (lapl.DATTN())
                        return;
                    spx1 += ssx3;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx4;
                count--;
            }
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

        /// <summary>
        /// Tests each left boolean against an int right element for inequality. All positions step
        /// down by one per element.
        /// </summary>
        internal static void ScexFn283(ScexState state)
        {
            Apl lapl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            int ssx1 = rfcs.inc2;
            int ssx2 = zfcs.inc2;
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            IType si1 = rfcs.i;
            BType sb2 = zfcs.b;

            int ldx;
            int lrx;
            bool lrz;
            int k, count;
            ref bool ipfnR = ref state.ipfnR;

            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    // The left boolean is converted with Prim.ToInt so that the comparison is done
                    // between ints.
                    ldx = Prim.ToInt(sb0[spx0--]);
                    lrx = si1[spx1--];
                    ipfnR = true;
                    // The result is true when the converted left value and the right int differ.
                    lrz = ldx != lrx;
                    sb2[spx2--] = lrz;
                    if (lapl.DATTN())
                        return;
                    spx1 += ssx1;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx2;
                count--;
            }
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

        /// <summary>
        /// AND-folded inequality of one left boolean with pcount0 + 1 int right elements. The left
        /// position is fixed within a row and moves only by lfcs.inc3.
        /// </summary>
        internal static void ScexFn284(ScexState state)
        {
            Apl lapl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            int ssx1 = rfcs.inc2;
            int ssx2 = zfcs.inc2;
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            IType si1 = rfcs.i;
            BType sb2 = zfcs.b;

            bool lrz;
            int ldx;
            bool l;
            int lrx;
            bool r, r2;
            int k, j, count;
            ref bool ipfnR = ref state.ipfnR;

            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    ldx = Prim.ToInt(sb0[spx0]);
                    lrx = si1[spx1--];
                    ipfnR = true;
                    // The seed comparison before the fold. Example: pcount0 = 1 reads two right
                    // ints and stores the AND of their two inequality tests.
                    l = ldx != lrx;
                    j = state.pcount0;
                    do
                    {
                        lrz = l;
                        ldx = Prim.ToInt(sb0[spx0]);
                        lrx = si1[spx1--];
                        ipfnR = true;
                        l = ldx != lrx;
                        r = l;
                        r2 = lrz;
                        ipfnR = false;
                        lrz = r & r2;
                    }
                    while (--j > 0);
                    sb2[spx2--] = lrz;
                    if (lapl.DATTN())
                        return;
                    // Added after the fold has stepped the right position down pcount0 + 1 times.
                    spx1 += ssx1;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx2;
                count--;
            }
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

        /// <summary>
        /// Inequality of a left boolean with an int right element, with the right and result
        /// positions moving upward by inc1 + 1 and the left position moving down by one.
        /// </summary>
        internal static void ScexFn285(ScexState state)
        {
            Apl lapl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            int ssx1 = rfcs.inc1 + 1;
            int ssx2 = zfcs.inc1 + 1;
            int ssx3 = rfcs.inc2;
            int ssx4 = zfcs.inc2;
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            IType si1 = rfcs.i;
            BType sb2 = zfcs.b;

            int ldx;
            int lrx;
            bool lrz;
            int k, count;
            ref bool ipfnR = ref state.ipfnR;

            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    ldx = Prim.ToInt(sb0[spx0--]);
                    lrx = si1[spx1];
                    // ssx1 is added after the read, and ssx3 at the end of each step; both move
                    // the right position upward when positive.
                    spx1 += ssx1;
                    ipfnR = true;
                    lrz = ldx != lrx;
                    sb2[spx2] = lrz;
                    spx2 += ssx2;
                    if (lapl.DATTN())
                        return;
                    spx1 += ssx3;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx4;
                count--;
            }
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

        /// <summary>
        /// AND-folded inequality of one left boolean with pcount0 + 1 int right elements, with the
        /// right and result positions stepping upward by their inc1 + 1 strides.
        /// </summary>
        internal static void ScexFn286(ScexState state)
        {
            Apl lapl = state.Apl;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            int ssx1 = rfcs.inc1 + 1;
            int ssx2 = zfcs.inc1 + 1;
            int ssx3 = rfcs.inc2;
            int ssx4 = zfcs.inc2;
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            IType si1 = rfcs.i;
            BType sb2 = zfcs.b;

            bool lrz;
            int ldx;
            bool l;
            int lrx;
            bool r, r2;
            int k, j, count;
            ref bool ipfnR = ref state.ipfnR;

            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    ldx = Prim.ToInt(sb0[spx0]);
                    lrx = si1[spx1];
                    spx1 += ssx1;
                    ipfnR = true;
                    l = ldx != lrx;
                    // The do-while checks its count after the body, so at least one extra right
                    // element is read even when pcount0 is zero or below.
                    j = state.pcount0;
                    do
                    {
                        lrz = l;
                        ldx = Prim.ToInt(sb0[spx0]);
                        lrx = si1[spx1];
                        spx1 += ssx1;
                        ipfnR = true;
                        l = ldx != lrx;
                        r = l;
                        r2 = lrz;
                        ipfnR = false;
                        lrz = r & r2;
                    }
                    while (--j > 0);
                    // The result is stored once per step, then the result position moves by
                    // zfcs.inc1 + 1.
                    sb2[spx2] = lrz;
                    spx2 += ssx2;
                    if (lapl.DATTN())
                        return;
                    spx1 += ssx3;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx4;
                count--;
            }
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

        /// <summary>
        /// Inequality of a left boolean with a double right element, true when Num.qctcomp returns
        /// any nonzero value. All positions step down by one per element.
        /// </summary>
        internal static void ScexFn287(ScexState state)
        {
            Apl lapl = state.Apl;

            // Read once, so every comparison in this call uses the same tolerance.
            double QuadCT = lapl.QuadCT;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            int ssx1 = rfcs.inc2;
            int ssx2 = zfcs.inc2;
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            NType sd1 = rfcs.d;
            BType sb2 = zfcs.b;

            double ldx;
            double lrx;
            bool lrz;
            int k, count;
            ref bool ipfnR = ref state.ipfnR;

            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    ldx = Prim.ToDouble(sb0[spx0--]);
                    lrx = sd1[spx1--];
                    ipfnR = true;
                    // Any nonzero result from qctcomp counts as unequal.
                    lrz = Num.qctcomp(ldx, lrx, QuadCT) != 0;
                    sb2[spx2--] = lrz;
                    if (lapl.DATTN())
                        return;
                    spx1 += ssx1;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx2;
                count--;
            }
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

        /// <summary>
        /// AND-folded inequality of one left boolean with pcount0 + 1 double right elements,
        /// comparing through Num.qctcomp against the QuadCT value read on entry.
        /// </summary>
        internal static void ScexFn288(ScexState state)
        {
            Apl lapl = state.Apl;

            double QuadCT = lapl.QuadCT;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            int ssx1 = rfcs.inc2;
            int ssx2 = zfcs.inc2;
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            NType sd1 = rfcs.d;
            BType sb2 = zfcs.b;

            bool lrz;
            double ldx;
            bool l;
            double lrx;
            bool r, r2;
            int k, j, count;
            ref bool ipfnR = ref state.ipfnR;

            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    ldx = Prim.ToDouble(sb0[spx0]);
                    lrx = sd1[spx1--];
                    ipfnR = true;
                    l = Num.qctcomp(ldx, lrx, QuadCT) != 0;
                    j = state.pcount0;
                    do
                    {
                        lrz = l;
                        ldx = Prim.ToDouble(sb0[spx0]);
                        lrx = sd1[spx1--];
                        ipfnR = true;
                        // Each pass tests the next right double for inequality and combines it by
                        // AND with the test kept from the previous pass.
                        l = Num.qctcomp(ldx, lrx, QuadCT) != 0;
                        r = l;
                        r2 = lrz;
                        ipfnR = false;
                        lrz = r & r2;
                    }
                    while (--j > 0);
                    // One boolean is written per step, and the result position steps down by one.
                    sb2[spx2--] = lrz;
                    if (lapl.DATTN())
                        return;
                    spx1 += ssx1;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx2;
                count--;
            }
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

        /// <summary>
        /// Inequality of a left boolean with a double right element through Num.qctcomp. The right
        /// and result positions move upward by inc1 + 1 and the left position moves down by one.
        /// </summary>
        internal static void ScexFn289(ScexState state)
        {
            Apl lapl = state.Apl;

            double QuadCT = lapl.QuadCT;

            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int spx0 = lfcs.px;
            int spx1 = rfcs.px;
            int spx2 = zfcs.px;
            int ssx1 = rfcs.inc1 + 1;
            int ssx2 = zfcs.inc1 + 1;
            int ssx3 = rfcs.inc2;
            int ssx4 = zfcs.inc2;
            int sme0 = lfcs.inc3;
            int sme1 = rfcs.inc3;

            BType sb0 = lfcs.b;
            NType sd1 = rfcs.d;
            BType sb2 = zfcs.b;

            double ldx;
            double lrx;
            bool lrz;
            int k, count;
            ref bool ipfnR = ref state.ipfnR;

            count = state.pcount2;

            while (count > 0)
            {
                k = state.pcount1;
                while (k > 0)
                {
                    ldx = Prim.ToDouble(sb0[spx0--]);
                    lrx = sd1[spx1];
                    // The right position moves by the element stride right after the read, then by
                    // rfcs.inc2 at the end of the step.
                    spx1 += ssx1;
                    ipfnR = true;
                    lrz = Num.qctcomp(ldx, lrx, QuadCT) != 0;
                    sb2[spx2] = lrz;
                    spx2 += ssx2;
                    // An early return here leaves the already-written results in place but skips
                    // the px write-back below.
                    if (lapl.DATTN())
                        return;
                    spx1 += ssx3;
                    k--;
                }
                spx0 += sme0;
                spx1 += sme1;
                spx2 += ssx4;
                count--;
            }
            lfcs.px = spx0; rfcs.px = spx1; zfcs.px = spx2;
            return;
        }

    }
}
