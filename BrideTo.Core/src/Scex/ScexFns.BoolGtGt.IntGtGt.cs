/*
 * Computes Boolean results of a greater-than comparison between a left and a right operand, for
 * mixed Boolean, int and double element types, writing one bit per result position into the result
 * BoolArray. Each routine copies positions (px) and steps (inc1, inc2, inc3) out of the left,
 * right and result ScexFcs held by ScexState. It then runs an outer loop of pcount2 passes around
 * an inner loop of pcount1 results, and stores the advanced positions back into px on normal exit
 * so a later call resumes there. Some routines compare one pair per result; the others fold a run
 * of comparisons into each result through a do-while bounded by pcount0. apl.DATTN() is polled
 * after each result, and a true answer returns at once without the write-back.
 */
using System;
using BrideTo.Base;
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
    /// <summary>
    /// Implementations for Scalar Extension Functions
    /// </summary>
    public partial class ScexFns
    {
        /// <summary>
        /// Element-wise form with a Boolean left read as a double and a double right. Each result
        /// bit is true when Num.qctcomp(lv, rv, CT) returns a positive value, using the tolerance
        /// from apl.QuadCT. The left cursor walks backward one element per result, while the right
        /// and result cursors walk forward by their inc1 plus one.
        /// </summary>
        internal static void ScexFn144(ScexState state)
        {
            Apl apl = state.Apl;
            // Read once per call, so the same tolerance applies to every comparison in this pass.
            double CT = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lxa = lfcs.px;
            int rxa = rfcs.px;
            int zxa = zfcs.px;
            // The per-read step is inc1 plus one: inc1 = 0 gives a step of 1 to the next element,
            // and inc1 = -1 gives 0, so the same element is read for every result.
            int rinc1 = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray la = lfcs.b;
            double[] rd = rfcs.d;
            BoolArray za = zfcs.b;
            double lv;
            double rv;
            bool b;
            // A ref alias, so every assignment lands directly in state.ipfnR and the last value
            // written is what the caller sees, including after an early return.
            ref bool ipfnR = ref state.ipfnR;
            // The loops count down and do not run when pcount2 or pcount1 is zero or negative; the
            // positions are then written back unchanged.
            for (int count2 = state.pcount2; count2 > 0; --count2) 
            {
                for (int count1 = state.pcount1; count1 > 0; --count1) 
                {
                    // Scalar extension d
                    lv = Prim.ToDouble(la[lxa]);
                    // Example: with pcount1 = 3 and lxa entering at 5, the left bits at 5, 4 and 3
                    // are read and lxa leaves the inner loop at 2, before linc3 is added.
                    --lxa;
                    rv = rd[rxa];
                    rxa += rinc1;
                    // Set true just before each comparison; this element-wise form never clears
                    // it, so it stays true once any element has been processed.
                    ipfnR = true;
                    b = Num.qctcomp(lv, rv, CT) > 0;
                    za[zxa] = b;
                    zxa += zinc1; // Result 
                    // Polled after the result bit is stored, so the current element is already in
                    // za. The return skips the px write-back at the end, leaving all three ScexFcs
                    // positions at their entry values.
                    if (apl.DATTN())
                        return;
                    // The right cursor takes a second step after each result, so it advances by
                    // rinc1 plus inc2 in total per result.
                    rxa += rinc2;
                }// count1
                // Between outer passes the left, right and result cursors jump by linc3, rinc3 and
                // zinc2; the result uses its inc2 here, whereas the right used its inc2 inside the
                // inner loop.
                lxa += linc3;
                rxa += rinc3;
                zxa += zinc2;
            }// count2
            // Written back only on normal completion, so the next call over the same ScexFcs
            // continues from these positions.
            lfcs.px = lxa;
            rfcs.px = rxa;
            zfcs.px = zxa;
        }

        /// <summary>
        /// Folded form over a Boolean left read as a double and a double right. lxa is never
        /// changed inside the inner loop, so the same left bit is compared against a run of right
        /// values stepping forward by rinc1. Each comparison is tolerant, through Num.qctcomp with
        /// apl.QuadCT.
        /// </summary>
        internal static void ScexFn145(ScexState state)
        {
            Apl apl = state.Apl;
            double CT = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lxa = lfcs.px;
            int rxa = rfcs.px;
            int zxa = zfcs.px;
            int rinc1 = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray la = lfcs.b;
            double[] rd = rfcs.d;
            BoolArray za = zfcs.b;
            // Always assigned the previous running result before it is read, so this initial false
            // never reaches a result.
            bool ease1 = false;
            double lv;
            double rv;
            bool b;
            ref bool ipfnR = ref state.ipfnR;
            for (int count2 = state.pcount2; count2 > 0; --count2) 
            {
                for (int count1 = state.pcount1; count1 > 0; --count1) 
                {
                    // Scalar extension d
                    lv = Prim.ToDouble(la[lxa]);
                    rv = rd[rxa];
                    rxa += rinc1;
                    ipfnR = true;

                    // The first pair seeds the running result before the do-while consumes further
                    // pairs.
                    b = Num.qctcomp(lv, rv, CT) > 0;
                    // c counts down from pcount0, but a do-while runs its body at least once, so
                    // pcount0 of 0 or 1 both fold exactly one more pair; in general 1 +
                    // max(pcount0, 1) pairs feed one result.
                    int c = state.pcount0;
                    do
                    {
                        // Keeps the running result so the new comparison can be combined with it.
                        ease1 = b;
                        lv = Prim.ToDouble(la[lxa]);
                        rv = rd[rxa];
                        rxa += rinc1;
                        ipfnR = true;

                        b = Num.qctcomp(lv, rv, CT) > 0;
                        bool ease2 = b;
                        bool ease3 = ease1;
                        // Cleared around the combining step, so after a completed fold the flag is
                        // false.
                        ipfnR = false;
                        // Fold step: the new comparison and not the previous running value, the
                        // Boolean greater-than with the new value on the left. Example with
                        // comparisons 1, 1, 0, 1 and pcount0 = 3: the seed is 1, then 1&!1 = 0,
                        // 0&!0 = 0, 1&!0 = 1, so the stored bit is 1.
                        b = ease2 & !ease3;
                    } while (--c > 0);

                    za[zxa] = b;
                    zxa += zinc1; // Result 
                    if (apl.DATTN())
                        return;
                    // Added after each result, on top of the rinc1 steps taken inside the fold.
                    rxa += rinc2;
                }// count1
                lxa += linc3;
                rxa += rinc3;
                zxa += zinc2;
            }// count2
            lfcs.px = lxa;
            rfcs.px = rxa;
            zfcs.px = zxa;
        }

        /// <summary>
        /// Folded form with Boolean operands on both sides, where one comparison is b4 &amp; !b5,
        /// true only for a 1 on the left and a 0 on the right. The left cursor steps back once per
        /// pair, and the right cursor stays put through the fold, so one right bit meets every left
        /// bit of the run. The result cursor steps back once per result.
        /// </summary>
        internal static void ScexFn146(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lxa = lfcs.px;
            int rxa = rfcs.px;
            int zxa = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray la = lfcs.b;
            BoolArray ra = rfcs.b;
            BoolArray za = zfcs.b;
            bool ease1 = false;
            bool b4;
            bool b5;
            bool b;
            ref bool ipfnR = ref state.ipfnR;
            for (int count2 = state.pcount2; count2 > 0; --count2) 
            {
                for (int count1 = state.pcount1; count1 > 0; --count1) 
                {
                    // Scalar extension B
                    b4 = la[lxa];
                    // The seed pair moves the left cursor, so the first fold pair reads the next
                    // bit down.
                    --lxa;
                    // rxa is not moved until rinc2 is added after the result, so every pair in
                    // this fold reads the same right bit.
                    b5 = ra[rxa];
                    ipfnR = true;
                    b = b4 & !b5;

                    int c = state.pcount0;
                    do
                    {
                        ease1 = b;
                        // Each fold pair consumes one more left bit; with pcount0 = 3, four left
                        // bits are read for one result.
                        b4 = la[lxa];
                        --lxa;
                        b5 = ra[rxa];
                        ipfnR = true;
                        b = b4 & !b5;
                        // b4 and b5 are reused to carry the new comparison and the previous
                        // running value into the same b4 & !b5 expression.
                        b4 = b;
                        b5 = ease1;
                        ipfnR = false;
                        b = b4 & !b5;
                    } while (--c > 0);
                    
                    za[zxa] = b;
                    // The result cursor moves back by exactly one per result; zfcs.inc1 is not
                    // used here.
                    --zxa; // Result
                    if (apl.DATTN()) return;
                    rxa += rinc2;
                }// count1
                lxa += linc3;
                rxa += rinc3;
                zxa += zinc2;
            }// count2
            lfcs.px = lxa;
            rfcs.px = rxa;
            zfcs.px = zxa;
        }

        /// <summary>
        /// Folded Boolean form in which the right cursor also steps back once per pair, so left and
        /// right runs are walked in lockstep toward lower indexes. Each fold reads 1 + max(pcount0,
        /// 1) bits from each side; with pcount0 = 2 and lxa and rxa entering at 9, bits 9, 8 and 7
        /// are read and both cursors leave at 6.
        /// </summary>
        internal static void ScexFn147(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lxa = lfcs.px;
            int rxa = rfcs.px;
            int zxa = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray la = lfcs.b;
            BoolArray ra = rfcs.b;
            BoolArray za = zfcs.b;
            bool ease1 = false;
            bool b4;
            bool b5;
            bool b;
            ref bool ipfnR = ref state.ipfnR;
            for (int count2 = state.pcount2; count2 > 0; --count2) 
            {
                for (int count1 = state.pcount1; count1 > 0; --count1) 
                {
                    // Scalar extension B
                    b4 = la[lxa];
                    --lxa;
                    b5 = ra[rxa];
                    --rxa;
                    ipfnR = true;
                    b = b4 & !b5;
                    int c = state.pcount0;
                    do
                    {
                        ease1 = b;
                        b4 = la[lxa];
                        --lxa;
                        b5 = ra[rxa];
                        --rxa;
                        ipfnR = true;
                        b = b4 & !b5;
                        b4 = b;
                        b5 = ease1;
                        ipfnR = false;
                        b = b4 & !b5;
                    } while (--c > 0);
                    za[zxa] = b;
                    --zxa; // Result
                    if (apl.DATTN())
                        return;
                    // Added after the fold, so the right cursor ends each result at its backward
                    // position plus inc2.
                    rxa += rinc2;
                }// count1
                lxa += linc3;
                rxa += rinc3;
                zxa += zinc2;
            }// count2
            lfcs.px = lxa;
            rfcs.px = rxa;
            zfcs.px = zxa;
        }

        /// <summary>
        /// Folded Boolean form where the left cursor steps back one bit per pair, the right cursor
        /// steps forward by rinc1 per pair, and the result cursor steps forward by zinc1 per
        /// result.
        /// </summary>
        internal static void ScexFn148(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lxa = lfcs.px;
            int rxa = rfcs.px;
            int zxa = zfcs.px;
            // With rfcs.inc1 = -1 the step is 0 and the right bit is held fixed across the fold.
            int rinc1 = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray la = lfcs.b;
            BoolArray ra = rfcs.b;
            BoolArray za = zfcs.b;
            bool ease1 = false;
            bool b4;
            bool b5;
            bool b;
            ref bool ipfnR = ref state.ipfnR;
            for (int count2 = state.pcount2; count2 > 0; --count2) 
            {
                for (int count1 = state.pcount1; count1 > 0; --count1) 
                {
                    // Scalar extension B
                    b4 = la[lxa];
                    --lxa;
                    b5 = ra[rxa];
                    rxa += rinc1;
                    ipfnR = true;
                    b = b4 & !b5;
                    int c = state.pcount0;
                    do
                    {
                        ease1 = b;
                        b4 = la[lxa];
                        --lxa;
                        b5 = ra[rxa];
                        rxa += rinc1;
                        ipfnR = true;
                        b = b4 & !b5;

                        b4 = b;
                        b5 = ease1;
                        ipfnR = false;
                        b = b4 & !b5;
                    } while (--c > 0);
                    // Only the final running value is stored; the intermediate fold values are
                    // never written to za.
                    za[zxa] = b;
                    zxa += zinc1; // Result
                    if (apl.DATTN())
                        return;
                    rxa += rinc2;
                }// count1
                lxa += linc3;
                rxa += rinc3;
                zxa += zinc2;
            }// count2
            lfcs.px = lxa;
            rfcs.px = rxa;
            zfcs.px = zxa;
        }

        /// <summary>
        /// Folded form with a Boolean left converted by Prim.ToInt and an int right, compared
        /// exactly with &gt;. The right cursor is not moved inside the fold, so one int is compared
        /// against a run of left bits read at falling indexes.
        /// </summary>
        internal static void ScexFn149(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lxa = lfcs.px;
            int rxa = rfcs.px;
            int zxa = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray la = lfcs.b;
            int[] ri = rfcs.i;
            BoolArray za = zfcs.b;
            bool b4;
            int l5;
            bool r5;
            int a5;
            bool b;
            ref bool ipfnR = ref state.ipfnR;
            for (int count2 = state.pcount2; count2 > 0; --count2) 
            {
                for (int count1 = state.pcount1; count1 > 0; --count1) 
                {
                    // Scalar extension Boolean-int
                    l5 = Prim.ToInt(la[lxa]);
                    --lxa;
                    a5 = ri[rxa];
                    ipfnR = true;

                    // Exact integer comparison; the Boolean and int routines read no tolerance.
                    b = l5 > a5;
                    int c = state.pcount0;
                    do
                    {
                        l5 = Prim.ToInt(la[lxa]);
                        --lxa;
                        a5 = ri[rxa];

                        // r5 takes the running result before it is replaced, the same role ease1
                        // has in the double routines.
                        r5 = b;
                        ipfnR = true;
                        b4 = l5 > a5;
                        ipfnR = false;
                        // The same fold as in the other routines, with its operands written in the
                        // other order: true only when the new comparison holds and the running
                        // value was false.
                        b = !r5 & b4;
                    } while (--c > 0);

                    za[zxa] = b;
                    --zxa; // Result
                    if (apl.DATTN())
                        return;
                    // The right cursor advances only here, by inc2, once per result.
                    rxa += rinc2;
                }// count1
                lxa += linc3;
                rxa += rinc3;
                zxa += zinc2;
            }// count2
            lfcs.px = lxa;
            rfcs.px = rxa;
            zfcs.px = zxa;
        }

        /// <summary>
        /// Folded Boolean-left, int-right form in which the left, right and result cursors all step
        /// back by one: once per pair for the operands and once per result for za.
        /// </summary>
        internal static void ScexFn150(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lxa = lfcs.px;
            int rxa = rfcs.px;
            int zxa = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray la = lfcs.b;
            int[] ri = rfcs.i;
            BoolArray za = zfcs.b;
            bool b4;
            int l5;
            bool r5;
            int a5; 
            bool b;
            ref bool ipfnR = ref state.ipfnR;
            for (int count2 = state.pcount2; count2 > 0; --count2) 
            {
                for (int count1 = state.pcount1; count1 > 0; --count1) 
                {
                    // Scalar extension Boolean-int
                    l5 = Prim.ToInt(la[lxa]);
                    --lxa;
                    a5 = ri[rxa];
                    --rxa;
                    ipfnR = true;
                    // Seed comparison for the fold; it has already consumed one element from each
                    // side.
                    b = l5 > a5;
                    int c = state.pcount0;
                    do
                    {
                        l5 = Prim.ToInt(la[lxa]);
                        --lxa;
                        a5 = ri[rxa];
                        --rxa;
                        r5 = b;
                        ipfnR = true;
                        b4 = l5 > a5;
                        ipfnR = false;
                        b = !r5 & b4;
                    } while (--c > 0);
                    za[zxa] = b;
                    --zxa; // Result
                    if (apl.DATTN())
                        return;
                    rxa += rinc2;
                }// count1
                lxa += linc3;
                rxa += rinc3;
                zxa += zinc2;
            }// count2
            lfcs.px = lxa;
            rfcs.px = rxa;
            zfcs.px = zxa;
        }

        /// <summary>
        /// Folded Boolean-left, int-right form with the left stepping back one per pair, the right
        /// stepping forward by rinc1 per pair, and the result stepping forward by zinc1 per result.
        /// </summary>
        internal static void ScexFn151(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lxa = lfcs.px;
            int rxa = rfcs.px;
            int zxa = zfcs.px;
            int rinc1 = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray la = lfcs.b;
            int[] ri = rfcs.i;
            BoolArray za = zfcs.b;
            bool b4;
            int l5;
            bool r5;
            int a5;
            bool b;
            ref bool ipfnR = ref state.ipfnR;
            for (int count2 = state.pcount2; count2 > 0; --count2) 
            {
                for (int count1 = state.pcount1; count1 > 0; --count1) 
                {
                    // Scalar extension Boolean-int
                    l5 = Prim.ToInt(la[lxa]);
                    --lxa;
                    a5 = ri[rxa];
                    rxa += rinc1;
                    ipfnR = true;
                    b = l5 > a5;
                    int c = state.pcount0;
                    do
                    {
                        l5 = Prim.ToInt(la[lxa]);
                        --lxa;
                        a5 = ri[rxa];
                        rxa += rinc1;
                        r5 = b;
                        ipfnR = true;
                        b4 = l5 > a5;
                        ipfnR = false;
                        b = !r5 & b4;
                    } while (--c > 0);
                    za[zxa] = b;
                    zxa += zinc1; // Result
                    if (apl.DATTN())
                        return;
                    // Second right step per result, after the 1 + max(pcount0, 1) steps of rinc1
                    // made by the seed and the fold.
                    rxa += rinc2;
                }// count1
                lxa += linc3;
                rxa += rinc3;
                zxa += zinc2;
            }// count2
            lfcs.px = lxa;
            rfcs.px = rxa;
            zfcs.px = zxa;
        }

        /// <summary>
        /// Folded form with a Boolean left read as a double and a double right held at one position
        /// through each fold, while the left cursor steps back per pair. A result bit is true when
        /// the last comparison of the fold is positive and the running value before it was false.
        /// </summary>
        internal static void ScexFn152(ScexState state)
        {
            Apl apl = state.Apl;
            double CT = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lxa = lfcs.px;
            int rxa = rfcs.px;
            int zxa = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray la = lfcs.b;
            double[] rd = rfcs.d;
            BoolArray za = zfcs.b;
            bool ease1 = false;
            double lv;
            double rv;
            bool b;
            ref bool ipfnR = ref state.ipfnR;
            for (int count2 = state.pcount2; count2 > 0; --count2) 
            {
                for (int count1 = state.pcount1; count1 > 0; --count1) 
                {
                    // Scalar extension d
                    lv = Prim.ToDouble(la[lxa]);
                    --lxa;
                    rv = rd[rxa];
                    ipfnR = true;

                    // Only a positive return from Num.qctcomp gives true; zero and negative
                    // returns both give false.
                    b = Num.qctcomp(lv, rv, CT) > 0;
                    int c = state.pcount0;
                    do
                    {
                        ease1 = b;
                        lv = Prim.ToDouble(la[lxa]);
                        --lxa;
                        rv = rd[rxa];
                        ipfnR = true;

                        b = Num.qctcomp(lv, rv, CT) > 0;
                        bool ease2 = b;
                        bool ease3 = ease1;
                        ipfnR = false;
                        b = ease2 & !ease3;
                    } while (--c > 0);

                    za[zxa] = b;
                    --zxa; // Result 
                    if (apl.DATTN())
                        return;
                    rxa += rinc2;
                }// count1
                lxa += linc3;
                rxa += rinc3;
                zxa += zinc2;
            }// count2
            lfcs.px = lxa;
            rfcs.px = rxa;
            zfcs.px = zxa;
        }

        /// <summary>
        /// Folded double form with every cursor stepping back by one: left and right once per pair,
        /// and the result once per result. It walks like ScexFn147 and ScexFn150, but each
        /// comparison goes through the tolerant Num.qctcomp.
        /// </summary>
        internal static void ScexFn153(ScexState state)
        {
            Apl apl = state.Apl;
            double CT = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lxa = lfcs.px;
            int rxa = rfcs.px;
            int zxa = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray la = lfcs.b;
            double[] rd = rfcs.d;
            BoolArray za = zfcs.b;
            bool ease1 = false;
            double lv;
            double rv;
            bool b;
            ref bool ipfnR = ref state.ipfnR;
            for (int count2 = state.pcount2; count2 > 0; --count2) 
            {
                for (int count1 = state.pcount1; count1 > 0; --count1) 
                {
                    // Scalar extension d
                    lv = Prim.ToDouble(la[lxa]);
                    --lxa;
                    rv = rd[rxa];
                    --rxa;
                    ipfnR = true;

                    b = Num.qctcomp(lv, rv, CT) > 0;
                    int c = state.pcount0;
                    do
                    {
                        ease1 = b;
                        lv = Prim.ToDouble(la[lxa]);
                        --lxa;
                        rv = rd[rxa];
                        --rxa;
                        ipfnR = true;

                        // The tolerance CT was captured before the loops, so every pair in every
                        // fold uses the same value.
                        b = Num.qctcomp(lv, rv, CT) > 0;
                        bool ease2 = b;
                        bool ease3 = ease1;
                        ipfnR = false;
                        b = ease2 & !ease3;
                    } while (--c > 0);

                    za[zxa] = b;
                    --zxa; // Result 
                    if (apl.DATTN())
                        return;
                    rxa += rinc2;
                }// count1
                lxa += linc3;
                rxa += rinc3;
                zxa += zinc2;
            }// count2
            lfcs.px = lxa;
            rfcs.px = rxa;
            zfcs.px = zxa;
        }

        /// <summary>
        /// Folded double form with the left stepping back one per pair, the right stepping forward
        /// by rinc1 per pair, and the result stepping forward by zinc1 per result.
        /// </summary>
        internal static void ScexFn154(ScexState state)
        {
            Apl apl = state.Apl;
            double CT = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lxa = lfcs.px;
            int rxa = rfcs.px;
            int zxa = zfcs.px;
            // Example: rfcs.inc1 = 2 gives a step of 3 between the right elements read in one
            // fold.
            int rinc1 = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            BoolArray la = lfcs.b;
            double[] rd = rfcs.d;
            BoolArray za = zfcs.b;
            bool ease1 = false;
            double lv;
            double rv;
            bool b;
            ref bool ipfnR = ref state.ipfnR;
            for (int count2 = state.pcount2; count2 > 0; --count2) 
            {
                for (int count1 = state.pcount1; count1 > 0; --count1) 
                {
                    // Scalar extension d
                    lv = Prim.ToDouble(la[lxa]);
                    --lxa;
                    rv = rd[rxa];
                    rxa += rinc1;
                    ipfnR = true;

                    b = Num.qctcomp(lv, rv, CT) > 0;
                    int c = state.pcount0;
                    do
                    {
                        ease1 = b;
                        lv = Prim.ToDouble(la[lxa]);
                        --lxa;
                        rv = rd[rxa];
                        rxa += rinc1;
                        ipfnR = true;

                        b = Num.qctcomp(lv, rv, CT) > 0;
                        bool ease2 = b;
                        bool ease3 = ease1;
                        ipfnR = false;
                        b = ease2 & !ease3;
                    } while (--c > 0);

                    za[zxa] = b;
                    zxa += zinc1; // Result 
                    if (apl.DATTN())
                        return;
                    rxa += rinc2;
                }// count1
                lxa += linc3;
                rxa += rinc3;
                zxa += zinc2;
            }// count2
            lfcs.px = lxa;
            rfcs.px = rxa;
            zfcs.px = zxa;
        }

        /// <summary>
        /// Element-wise form with an int left and a Boolean right converted by Prim.ToInt, compared
        /// exactly with &gt;. All three cursors step back by one per result, and no fold is done.
        /// </summary>
        internal static void ScexFn155(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lxa = lfcs.px;
            int rxa = rfcs.px;
            int zxa = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            int[] li = lfcs.i;
            BoolArray ra = rfcs.b;
            BoolArray za = zfcs.b;
            int lv;
            int rv;
            bool b;
            ref bool ipfnR = ref state.ipfnR;
            for (int count2 = state.pcount2; count2 > 0; --count2) 
            {
                for (int count1 = state.pcount1; count1 > 0; --count1) 
                {
                    // Scalar extension Int-bool
                    lv = li[lxa];
                    --lxa;
                    rv = Prim.ToInt(ra[rxa]);
                    --rxa;
                    ipfnR = true;
                    // Each result depends on one pair only, so ipfnR is set true here and never
                    // cleared.
                    b = lv > rv;
                    za[zxa] = b;
                    --zxa; // Result
                    if (apl.DATTN())
                        return;
                    rxa += rinc2;
                }// count1
                lxa += linc3;
                rxa += rinc3;
                zxa += zinc2;
            }// count2
            lfcs.px = lxa;
            rfcs.px = rxa;
            zfcs.px = zxa;
        }

        /// <summary>
        /// Folded int-left, Boolean-right form. lxa is not moved inside the inner loop, so one left
        /// int is compared against a run of right bits read at falling indexes; lxa changes only by
        /// linc3 between outer passes.
        /// </summary>
        internal static void ScexFn156(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lxa = lfcs.px;
            int rxa = rfcs.px;
            int zxa = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            int[] li = lfcs.i;
            BoolArray ra = rfcs.b;
            BoolArray za = zfcs.b;
            bool ease1 = false;
            int lv;
            int rv;
            bool b;
            ref bool ipfnR = ref state.ipfnR;
            for (int count2 = state.pcount2; count2 > 0; --count2) 
            {
                for (int count1 = state.pcount1; count1 > 0; --count1) 
                {
                    // Scalar extension Int-bool
                    lv = li[lxa];
                    rv = Prim.ToInt(ra[rxa]);
                    --rxa;
                    ipfnR = true;
                    b = lv > rv;
                    int c = state.pcount0;
                    do
                    {
                        ease1 = b;
                        // The same lxa is used on every pass, so only the right side changes
                        // within the fold.
                        lv = li[lxa];
                        rv = Prim.ToInt(ra[rxa]);
                        --rxa;
                        ipfnR = true;
                        b = lv > rv;
                        ipfnR = false;
                        // Fold step written as new & !previous, matching the b4 & !b5 form of the
                        // Boolean routines.
                        b = b & !ease1;
                    } while (--c > 0);
                    za[zxa] = b;
                    --zxa; // Result
                    if (apl.DATTN())
                        return;
                    rxa += rinc2;
                }// count1
                lxa += linc3;
                rxa += rinc3;
                zxa += zinc2;
            }// count2
            lfcs.px = lxa;
            rfcs.px = rxa;
            zfcs.px = zxa;
        }

        /// <summary>
        /// Element-wise int-left, Boolean-right form with the left stepping back one per result,
        /// and the right and result stepping forward by rinc1 and zinc1.
        /// </summary>
        internal static void ScexFn157(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lxa = lfcs.px;
            int rxa = rfcs.px;
            int zxa = zfcs.px;
            int rinc1 = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            int[] li = lfcs.i;
            BoolArray ra = rfcs.b;
            BoolArray za = zfcs.b;
            int lv;
            int rv;
            bool b;
            ref bool ipfnR = ref state.ipfnR;
            for (int count2 = state.pcount2; count2 > 0; --count2) 
            {
                for (int count1 = state.pcount1; count1 > 0; --count1) 
                {
                    // Scalar extension Int-bool
                    lv = li[lxa];
                    --lxa;
                    rv = Prim.ToInt(ra[rxa]);
                    rxa += rinc1;
                    ipfnR = true;
                    b = lv > rv;
                    za[zxa] = b;
                    zxa += zinc1; // Result
                    if (apl.DATTN())
                        return;
                    // The right cursor advances twice per result, by rinc1 after the read and by
                    // inc2 here; with inc1 = 0 and inc2 = 2 that is 3 elements per result.
                    rxa += rinc2;
                }// count1
                lxa += linc3;
                rxa += rinc3;
                zxa += zinc2;
            }// count2
            lfcs.px = lxa;
            rfcs.px = rxa;
            zfcs.px = zxa;
        }

        /// <summary>
        /// Folded int-left, Boolean-right form in which the left int is held fixed through the
        /// inner loop, while the right bits advance by rinc1 per pair and the result by zinc1 per
        /// result.
        /// </summary>
        internal static void ScexFn158(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lxa = lfcs.px;
            int rxa = rfcs.px;
            int zxa = zfcs.px;
            int rinc1 = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            int[] li = lfcs.i;
            BoolArray ra = rfcs.b;
            BoolArray za = zfcs.b;
            bool ease1 = false;
            int lv;
            int rv;
            bool b;
            ref bool ipfnR = ref state.ipfnR;
            for (int count2 = state.pcount2; count2 > 0; --count2) 
            {
                for (int count1 = state.pcount1; count1 > 0; --count1) 
                {
                    // Scalar extension Int-bool
                    lv = li[lxa];
                    rv = Prim.ToInt(ra[rxa]);
                    rxa += rinc1;
                    ipfnR = true;
                    b = lv > rv;
                    int c = state.pcount0;
                    do
                    {
                        ease1 = b;
                        lv = li[lxa];
                        rv = Prim.ToInt(ra[rxa]);
                        rxa += rinc1;
                        ipfnR = true;
                        b = lv > rv;
                        ipfnR = false;
                        b = b & !ease1;
                    } while (--c > 0);
                    za[zxa] = b;
                    zxa += zinc1; // Result
                    if (apl.DATTN())
                        return;
                    rxa += rinc2;
                }// count1
                lxa += linc3;
                rxa += rinc3;
                zxa += zinc2;
            }// count2
            lfcs.px = lxa;
            rfcs.px = rxa;
            zfcs.px = zxa;
        }

        /// <summary>
        /// Element-wise int-int form with an exact &gt; comparison, where the left, right and
        /// result cursors each step back one position per result.
        /// </summary>
        internal static void ScexFn159(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lxa = lfcs.px;
            int rxa = rfcs.px;
            int zxa = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            int[] li = lfcs.i;
            int[] ri = rfcs.i;
            BoolArray za = zfcs.b;
            int lv;
            int rv;
            bool b;
            ref bool ipfnR = ref state.ipfnR;
            for (int count2 = state.pcount2; count2 > 0; --count2) 
            {
                for (int count1 = state.pcount1; count1 > 0; --count1) 
                {
                    // Scalar extension Int-int
                    lv = li[lxa];
                    --lxa;
                    rv = ri[rxa];
                    --rxa;
                    ipfnR = true;
                    // No tolerance applies, so 3 > 3 gives false and 4 > 3 gives true.
                    b = lv > rv;
                    za[zxa] = b;
                    --zxa; // Result
                    if (apl.DATTN())
                        return;
                    rxa += rinc2;
                }// count1
                lxa += linc3;
                rxa += rinc3;
                zxa += zinc2;
            }// count2
            lfcs.px = lxa;
            rfcs.px = rxa;
            zfcs.px = zxa;
        }

        /// <summary>
        /// Folded int-int form with the left held at one position through the inner loop and the
        /// right walking back one per pair; the result walks back one per result.
        /// </summary>
        internal static void ScexFn160(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lxa = lfcs.px;
            int rxa = rfcs.px;
            int zxa = zfcs.px;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            int[] li = lfcs.i;
            int[] ri = rfcs.i;
            BoolArray za = zfcs.b;
            bool ease1 = false;
            int lv;
            int rv;
            bool b;
            ref bool ipfnR = ref state.ipfnR;
            for (int count2 = state.pcount2; count2 > 0; --count2) 
            {
                for (int count1 = state.pcount1; count1 > 0; --count1) 
                {
                    // Scalar extension Int-int
                    lv = li[lxa];
                    rv = ri[rxa];
                    --rxa;
                    ipfnR = true;
                    b = lv > rv;
                    int c = state.pcount0;
                    do
                    {
                        ease1 = b;
                        lv = li[lxa];
                        rv = ri[rxa];
                        --rxa;
                        ipfnR = true;
                        b = lv > rv;
                        ipfnR = false;
                        // Example with pcount0 = 1, a seed of false and a new comparison of true:
                        // true & !false stores true.
                        b = b & !ease1;
                    } while (--c > 0);
                    za[zxa] = b;
                    --zxa; // Result
                    if (apl.DATTN())
                        return;
                    rxa += rinc2;
                }// count1
                lxa += linc3;
                rxa += rinc3;
                zxa += zinc2;
            }// count2
            lfcs.px = lxa;
            rfcs.px = rxa;
            zfcs.px = zxa;
        }

        /// <summary>
        /// Element-wise int-int form with the left stepping back one per result, the right stepping
        /// forward by rinc1 and then by inc2, and the result stepping forward by zinc1.
        /// </summary>
        internal static void ScexFn161(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int lxa = lfcs.px;
            int rxa = rfcs.px;
            int zxa = zfcs.px;
            int rinc1 = rfcs.inc1 + 1;
            int zinc1 = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;
            int[] li = lfcs.i;
            int[] ri = rfcs.i;
            BoolArray za = zfcs.b;
            int lv;
            int rv;
            bool b;
            ref bool ipfnR = ref state.ipfnR;
            for (int count2 = state.pcount2; count2 > 0; --count2) 
            {
                for (int count1 = state.pcount1; count1 > 0; --count1) 
                {
                    // Scalar extension Int-int
                    lv = li[lxa];
                    --lxa;
                    rv = ri[rxa];
                    rxa += rinc1;
                    ipfnR = true;
                    b = lv > rv;
                    za[zxa] = b;
                    zxa += zinc1; // Result
                    if (apl.DATTN())
                        return;
                    rxa += rinc2;
                }// count1
                lxa += linc3;
                rxa += rinc3;
                zxa += zinc2;
            }// count2
            // Stored only when both loops finish; a return through apl.DATTN() leaves px at the
            // values read on entry.
            lfcs.px = lxa;
            rfcs.px = rxa;
            zfcs.px = zxa;
        }
    }
}
