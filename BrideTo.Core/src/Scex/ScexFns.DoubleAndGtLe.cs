/*
 * Compares a double left operand against an int, double or BoolArray right operand with
 * Num.qctcomp, passing apl.QuadCT as the third argument, and stores each boolean outcome into the
 * BoolArray of state.zfcs. Every method copies the cursors (px) and strides (inc1, inc2, inc3) of
 * the three ScexFcs in state into locals, drives them through a two-level loop sized by
 * state.pcount2 and state.pcount1, and writes the cursors back so the next call starts where this
 * one stopped. Nine methods have an inner frr0 loop that holds the left cursor still and folds
 * several right elements into one result with a running AND; the other nine pair one left element
 * with one right element per result. Within each group the methods differ only in the right
 * element type, in whether the test is qctcomp > 0 or <= 0, and in whether per-element steps are a
 * fixed -1 or inc1 plus one. Every result write is followed by an apl.DATTN() check that can end
 * the call early.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
    public partial class ScexFns //Required by Scex compiler
    {
        /// <summary>
        /// Folding kernel with an int right operand. For each result it compares the current left
        /// double with a run of right ints, each read one step lower. It stores true only if
        /// qctcomp returned a positive value for every pair. The left cursor moves only between
        /// outer iterations, so one left element is compared against all right runs of that
        /// iteration.
        /// </summary>
        internal static void ScexFn812 (ScexState state) {
            Apl apl = state.Apl;
            // Read once at entry, so every comparison in this call uses the same QuadCT value even
            // if the field changes while the loops run.
            double curCT = apl.QuadCT;
            ScexFcs fcs0 = state.lfcs;
            ScexFcs fcs1 = state.rfcs;
            ScexFcs fcs2 = state.zfcs;
            // Cursors live in locals during the loops and reach the ScexFcs objects only at the
            // write-back after the outer loop. An early DATTN return skips that write-back, so the
            // px fields are not advanced by this call.
            int p0 = fcs0.px;
            int p1 = fcs1.px;
            int p2 = fcs2.px;
            // Only the right operand's inc2 and both inc3 strides matter here. The left operand
            // has no per-element or per-run step, and the result uses its inc2 as its
            // outer-iteration step.
            int inc2_1 = fcs1.inc2;
            int inc2_2 = fcs2.inc2;
            int inc3_0 = fcs0.inc3;
            int inc3_1 = fcs1.inc3;
            double[] dat0 = fcs0.d; 
            int[] dat1 = fcs1.i; 
            BoolArray b = fcs2.b;
            bool tr;
            double cmpl; double cmpr;
            bool le, gt;
            int kr, cr1, frr0;
            // Bound by reference, so each assignment below lands in state.ipfnR at once rather
            // than at the end of the call.
            ref bool ipfnR = ref state.ipfnR;
            kr = state.pcount2;
            // With pcount2 zero or negative the do-while is skipped entirely, and the cursors are
            // written back unchanged.
            if (kr>0) do {
                cr1 = state.pcount1;
                // A non-positive pcount1 skips the middle loop for this outer iteration, but the
                // outer strides below are still applied.
                if (cr1>0) do {
                    // Seeds le with the first comparison of the run. p0 is not advanced, so the
                    // same left element is reused for every comparison in the run.
                    cmpl = dat0[p0];    cmpr = Prim.ToDouble(dat1[p1]); p1--;   ipfnR = true;
                    le = Num.qctcomp (cmpl, cmpr, curCT) > 0;
                    // The inner loop is a do-while, so it runs max(pcount0, 1) times, and each
                    // result consumes one more right element than that. With pcount0 = 3 it reads
                    // four right ints; with pcount0 = 0 it still reads two.
                    frr0 = state.pcount0;
                    do {
                        gt = le;        cmpl = dat0[p0];    cmpr = Prim.ToDouble(dat1[p1]); p1--;   ipfnR = true;
                        le = Num.qctcomp (cmpl, cmpr, curCT) > 0;
                        // Keeps a running AND: gt holds the previous accumulated value, and le
                        // becomes the newest comparison ANDed with gt. For outcomes true, true,
                        // false the steps give true, true, then false, and that false is what gets
                        // stored. ipfnR is set true before each comparison and cleared after each
                        // combine, so it is false when the inner loop ends.
                        tr = le;        ipfnR = false;  le = tr & gt;
                    } while(--frr0 > 0);
                    // The result cursor steps down one position per stored result, matching the
                    // fixed -1 steps of the right cursor.
                    b[p2] = le;           p2--;
                    // Returning here skips the cursor write-back; the result for this position has
                    // already been stored by this point.
                    if (apl.DATTN()) return;
                    // Added after the run, on top of the per-read -1 steps. For example, p1 = 10
                    // with pcount0 = 2 reads 10, 9 and 8, leaves p1 at 7, and then inc2_1 is
                    // added.
                    p1 += inc2_1;
                } while(--cr1 > 0);
                // Runs once per outer iteration. This is the only place p0 moves, and the result
                // cursor advances by its own inc2 rather than inc3.
                p0 += inc3_0;       p1 += inc3_1;       p2 += inc2_2;
            } while(--kr > 0);
            // Reached only when all loops complete, so the next call continues from these
            // positions.
            fcs0.px = p0;
            fcs1.px = p1;
            fcs2.px = p2;
        }
        /// <summary>
        /// Element-wise kernel with an int right operand. Each result compares one left double with
        /// one right int and stores whether qctcomp returned a positive value. The left cursor
        /// steps down by one per result, while the right and result cursors use their inc1 plus one
        /// strides.
        /// </summary>
        internal static void ScexFn813 (ScexState state) {
            Apl apl = state.Apl;
            double curCT = apl.QuadCT;
            ScexFcs fcs0 = state.lfcs;
            ScexFcs fcs1 = state.rfcs;
            ScexFcs fcs2 = state.zfcs;
            int p0 = fcs0.px;
            int p1 = fcs1.px;
            int p2 = fcs2.px;
            // The per-element step is inc1 plus one, so inc1 = -2 gives a step of -1 and inc1 = 0
            // gives a step of 1. The left operand has no such stride and moves by -1 per result.
            int inc1_1 = fcs1.inc1 + 1;
            int inc1_2 = fcs2.inc1 + 1;
            int inc2_1 = fcs1.inc2;
            int inc2_2 = fcs2.inc2;
            int inc3_0 = fcs0.inc3;
            int inc3_1 = fcs1.inc3;
            double[] dat0 = fcs0.d; 
            int[] dat1 = fcs1.i; 
            BoolArray b = fcs2.b;
            double cmpl; double cmpr;
            bool gt;
            int kr, cr1;
            ref bool ipfnR = ref state.ipfnR;
            kr = state.pcount2;
            if (kr>0) do {
                cr1 = state.pcount1;
                if (cr1>0) do {
                    // Here p0 moves on every result, unlike in the folding kernels, so both
                    // operands advance once per stored result.
                    cmpl = dat0[p0];    p0--;       cmpr = Prim.ToDouble(dat1[p1]); p1 += inc1_1;   ipfnR = true;
                    // ipfnR, set just before this, is never cleared in this method, so it stays
                    // true after any call that compared at least one pair.
                    gt = Num.qctcomp (cmpl, cmpr, curCT) > 0;
                    b[p2] = gt;           p2 += inc1_2;
                    if (apl.DATTN()) return;
                    // Applied after each result on top of the inc1 step, so the right cursor's
                    // total movement per result is inc1 + 1 + inc2.
                    p1 += inc2_1;
                } while(--cr1 > 0);
                // p0 has already taken its per-result -1 steps; inc3_0 is an extra adjustment
                // applied after the middle loop finishes.
                p0 += inc3_0;       p1 += inc3_1;       p2 += inc2_2;
            } while(--kr > 0);
            fcs0.px = p0;
            fcs1.px = p1;
            fcs2.px = p2;
        }
        /// <summary>
        /// Folding kernel with an int right operand, as in ScexFn812, except that the right cursor
        /// moves by inc1 plus one per read and the result cursor by its own inc1 plus one per
        /// stored result.
        /// </summary>
        internal static void ScexFn814 (ScexState state) {
            Apl apl = state.Apl;
            double curCT = apl.QuadCT;
            ScexFcs fcs0 = state.lfcs;
            ScexFcs fcs1 = state.rfcs;
            ScexFcs fcs2 = state.zfcs;
            int p0 = fcs0.px;
            int p1 = fcs1.px;
            int p2 = fcs2.px;
            int inc1_1 = fcs1.inc1 + 1;
            int inc1_2 = fcs2.inc1 + 1;
            int inc2_1 = fcs1.inc2;
            int inc2_2 = fcs2.inc2;
            int inc3_0 = fcs0.inc3;
            int inc3_1 = fcs1.inc3;
            double[] dat0 = fcs0.d; 
            int[] dat1 = fcs1.i; 
            BoolArray b = fcs2.b;
            bool tr;
            double cmpl; double cmpr;
            bool le, gt;
            int kr, cr1, frr0;
            ref bool ipfnR = ref state.ipfnR;
            kr = state.pcount2;
            if (kr>0) do {
                cr1 = state.pcount1;
                if (cr1>0) do {
                    cmpl = dat0[p0];    cmpr = Prim.ToDouble(dat1[p1]); p1 += inc1_1;   ipfnR = true;
                    le = Num.qctcomp (cmpl, cmpr, curCT) > 0;
                    // A run reads max(pcount0, 1) + 1 right elements spaced inc1_1 apart. For
                    // example, starting at p1 = 0 with inc1_1 = 3 and pcount0 = 2, it reads
                    // positions 0, 3 and 6 and leaves p1 at 9 before inc2_1 is added.
                    frr0 = state.pcount0;
                    do {
                        gt = le;        cmpl = dat0[p0];    cmpr = Prim.ToDouble(dat1[p1]); p1 += inc1_1;   ipfnR = true;
                        le = Num.qctcomp (cmpl, cmpr, curCT) > 0;
                        tr = le;        ipfnR = false;  le = tr & gt;
                    } while(--frr0 > 0);
                    b[p2] = le;           p2 += inc1_2;
                    if (apl.DATTN()) return;
                    p1 += inc2_1;
                } while(--cr1 > 0);
                p0 += inc3_0;       p1 += inc3_1;       p2 += inc2_2;
            } while(--kr > 0);
            fcs0.px = p0;
            fcs1.px = p1;
            fcs2.px = p2;
        }
        /// <summary>
        /// Element-wise kernel on two double arrays. It uses one left and one right element per
        /// result, reads both downward by one, and stores whether qctcomp returned a positive
        /// value.
        /// </summary>
        internal static void ScexFn815 (ScexState state) {
            Apl apl = state.Apl;
            double curCT = apl.QuadCT;
            ScexFcs fcs0 = state.lfcs;
            ScexFcs fcs1 = state.rfcs;
            ScexFcs fcs2 = state.zfcs;
            int p0 = fcs0.px;
            int p1 = fcs1.px;
            int p2 = fcs2.px;
            int inc2_1 = fcs1.inc2;
            int inc2_2 = fcs2.inc2;
            int inc3_0 = fcs0.inc3;
            int inc3_1 = fcs1.inc3;
            double[] dat0 = fcs0.d; 
            double[] dat1 = fcs1.d; 
            BoolArray b = fcs2.b;
            double cmpl; double cmpr;
            bool gt;
            int kr, cr1;
            ref bool ipfnR = ref state.ipfnR;
            kr = state.pcount2;
            if (kr>0) do {
                cr1 = state.pcount1;
                if (cr1>0) do {
                    cmpl = dat0[p0];    p0--;       cmpr = dat1[p1];    p1--;    ipfnR = true;
                    gt = Num.qctcomp (cmpl, cmpr, curCT) > 0;
                    b[p2] = gt;           p2--;
                    if (apl.DATTN()) return;
                    p1 += inc2_1;
                } while(--cr1 > 0);
                p0 += inc3_0;       p1 += inc3_1;       p2 += inc2_2;
            } while(--kr > 0);
            fcs0.px = p0;
            fcs1.px = p1;
            fcs2.px = p2;
        }
        /// <summary>
        /// Folding kernel on two double arrays with fixed -1 steps for the right and result
        /// cursors. A result is true only when every comparison in its run returned a positive
        /// qctcomp value.
        /// </summary>
        internal static void ScexFn816 (ScexState state) {
            Apl apl = state.Apl;
            double curCT = apl.QuadCT;
            ScexFcs fcs0 = state.lfcs;
            ScexFcs fcs1 = state.rfcs;
            ScexFcs fcs2 = state.zfcs;
            int p0 = fcs0.px;
            int p1 = fcs1.px;
            int p2 = fcs2.px;
            int inc2_1 = fcs1.inc2;
            int inc2_2 = fcs2.inc2;
            int inc3_0 = fcs0.inc3;
            int inc3_1 = fcs1.inc3;
            double[] dat0 = fcs0.d; 
            double[] dat1 = fcs1.d; 
            BoolArray b = fcs2.b;
            bool tr;
            double cmpl; double cmpr;
            bool le, gt;
            int kr, cr1, frr0;
            ref bool ipfnR = ref state.ipfnR;
            kr = state.pcount2;
            if (kr>0) do {
                cr1 = state.pcount1;
                if (cr1>0) do {
                    cmpl = dat0[p0];    cmpr = dat1[p1];    p1--;    ipfnR = true;
                    le = Num.qctcomp (cmpl, cmpr, curCT) > 0;
                    frr0 = state.pcount0;
                    do {
                        gt = le;        cmpl = dat0[p0];    cmpr = dat1[p1];    p1--;    ipfnR = true;
                        le = Num.qctcomp (cmpl, cmpr, curCT) > 0;
                        // Once any comparison in the run fails, le stays false for the rest of the
                        // run, because each later step ANDs with it.
                        tr = le;        ipfnR = false;  le = tr & gt;
                    } while(--frr0 > 0);
                    b[p2] = le;           p2--;
                    if (apl.DATTN()) return;
                    p1 += inc2_1;
                } while(--cr1 > 0);
                p0 += inc3_0;       p1 += inc3_1;       p2 += inc2_2;
            } while(--kr > 0);
            fcs0.px = p0;
            fcs1.px = p1;
            fcs2.px = p2;
        }
        /// <summary>
        /// Element-wise kernel on two double arrays. The left cursor steps by -1, and the right and
        /// result cursors use their inc1 plus one strides.
        /// </summary>
        internal static void ScexFn817 (ScexState state) {
            Apl apl = state.Apl;
            double curCT = apl.QuadCT;
            ScexFcs fcs0 = state.lfcs;
            ScexFcs fcs1 = state.rfcs;
            ScexFcs fcs2 = state.zfcs;
            int p0 = fcs0.px;
            int p1 = fcs1.px;
            int p2 = fcs2.px;
            int inc1_1 = fcs1.inc1 + 1;
            int inc1_2 = fcs2.inc1 + 1;
            int inc2_1 = fcs1.inc2;
            int inc2_2 = fcs2.inc2;
            int inc3_0 = fcs0.inc3;
            int inc3_1 = fcs1.inc3;
            double[] dat0 = fcs0.d; 
            double[] dat1 = fcs1.d; 
            BoolArray b = fcs2.b;
            double cmpl; double cmpr;
            bool gt;
            int kr, cr1;
            ref bool ipfnR = ref state.ipfnR;
            kr = state.pcount2;
            if (kr>0) do {
                cr1 = state.pcount1;
                if (cr1>0) do {
                    cmpl = dat0[p0];    p0--;       cmpr = dat1[p1];    p1 += inc1_1;   ipfnR = true;
                    gt = Num.qctcomp (cmpl, cmpr, curCT) > 0;
                    // The result cursor's step inc1_2 is independent of the right stride, so the
                    // two can walk their arrays at different spacings.
                    b[p2] = gt;           p2 += inc1_2;
                    if (apl.DATTN()) return;
                    p1 += inc2_1;
                } while(--cr1 > 0);
                p0 += inc3_0;       p1 += inc3_1;       p2 += inc2_2;
            } while(--kr > 0);
            fcs0.px = p0;
            fcs1.px = p1;
            fcs2.px = p2;
        }
        /// <summary>
        /// Folding kernel on two double arrays, using the inc1 plus one strides for right reads and
        /// result writes.
        /// </summary>
        internal static void ScexFn818 (ScexState state) {
            Apl apl = state.Apl;
            double curCT = apl.QuadCT;
            ScexFcs fcs0 = state.lfcs;
            ScexFcs fcs1 = state.rfcs;
            ScexFcs fcs2 = state.zfcs;
            int p0 = fcs0.px;
            int p1 = fcs1.px;
            int p2 = fcs2.px;
            int inc1_1 = fcs1.inc1 + 1;
            int inc1_2 = fcs2.inc1 + 1;
            int inc2_1 = fcs1.inc2;
            int inc2_2 = fcs2.inc2;
            int inc3_0 = fcs0.inc3;
            int inc3_1 = fcs1.inc3;
            double[] dat0 = fcs0.d; 
            double[] dat1 = fcs1.d; 
            BoolArray b = fcs2.b;
            bool tr;
            double cmpl; double cmpr;
            bool le, gt;
            int kr, cr1, frr0;
            ref bool ipfnR = ref state.ipfnR;
            kr = state.pcount2;
            if (kr>0) do {
                cr1 = state.pcount1;
                if (cr1>0) do {
                    cmpl = dat0[p0];    cmpr = dat1[p1];    p1 += inc1_1;   ipfnR = true;
                    le = Num.qctcomp (cmpl, cmpr, curCT) > 0;
                    frr0 = state.pcount0;
                    do {
                        gt = le;        cmpl = dat0[p0];    cmpr = dat1[p1];    p1 += inc1_1;   ipfnR = true;
                        le = Num.qctcomp (cmpl, cmpr, curCT) > 0;
                        tr = le;        ipfnR = false;  le = tr & gt;
                    } while(--frr0 > 0);
                    b[p2] = le;           p2 += inc1_2;
                    if (apl.DATTN()) return;
                    p1 += inc2_1;
                } while(--cr1 > 0);
                // p0 moves only here, so each outer iteration fixes the left element used for all
                // of its pcount1 results.
                p0 += inc3_0;       p1 += inc3_1;       p2 += inc2_2;
            } while(--kr > 0);
            fcs0.px = p0;
            fcs1.px = p1;
            fcs2.px = p2;
        }
        internal static void ScexFn819 (ScexState state) { // A<B
            Apl apl = state.Apl;
            double curCT = apl.QuadCT;
            ScexFcs fcs0 = state.lfcs;
            ScexFcs fcs1 = state.rfcs;
            ScexFcs fcs2 = state.zfcs;
            int p0 = fcs0.px;
            int p1 = fcs1.px;
            int p2 = fcs2.px;
            int inc2_1 = fcs1.inc2;
            int inc2_2 = fcs2.inc2;
            int inc3_0 = fcs0.inc3;
            int inc3_1 = fcs1.inc3;
            double[] dat0 = fcs0.d; 
            BoolArray b1 = fcs1.b;
            BoolArray b2 = fcs2.b;
            double cmpl; double cmpr;
            bool gt;
            int kr, cr1;
            ref bool ipfnR = ref state.ipfnR;
            kr = state.pcount2;
            if (kr>0) do {
                cr1 = state.pcount1;
                if (cr1>0) do {
                    cmpl = dat0[p0];    p0--;       cmpr = Prim.ToDouble(b1[p1]); p1--;    ipfnR = true;
                    // Zero counts as true here, so a pair for which qctcomp returns 0 stores true,
                    // whereas the > 0 kernels store false for it.
                    gt = Num.qctcomp (cmpl, cmpr, curCT) <= 0;
                    b2[p2] = gt;           p2--;
                    if (apl.DATTN()) return;
                    p1 += inc2_1;
                } while(--cr1 > 0);
                p0 += inc3_0;       p1 += inc3_1;       p2 += inc2_2;
            } while(--kr > 0);
            fcs0.px = p0;
            fcs1.px = p1;
            fcs2.px = p2;
        }
        /// <summary>
        /// Folding kernel with a BoolArray right operand. A result is true only when every
        /// comparison in its run returned zero or less; the right and result cursors step by -1.
        /// </summary>
        internal static void ScexFn820 (ScexState state) { // A>B
            Apl apl = state.Apl;
            double curCT = apl.QuadCT;
            ScexFcs fcs0 = state.lfcs;
            ScexFcs fcs1 = state.rfcs;
            ScexFcs fcs2 = state.zfcs;
            int p0 = fcs0.px;
            int p1 = fcs1.px;
            int p2 = fcs2.px;
            int inc2_1 = fcs1.inc2;
            int inc2_2 = fcs2.inc2;
            int inc3_0 = fcs0.inc3;
            int inc3_1 = fcs1.inc3;
            double[] dat0 = fcs0.d; 
            BoolArray b1 = fcs1.b;
            BoolArray b2 = fcs2.b;
            bool tr;
            double cmpl; double cmpr;
            bool le, gt;
            int kr, cr1, frr0;
            ref bool ipfnR = ref state.ipfnR;
            kr = state.pcount2;
            if (kr>0) do {
                cr1 = state.pcount1;
                if (cr1>0) do {
                    cmpl = dat0[p0];    cmpr = Prim.ToDouble(b1[p1]); p1--;   ipfnR = true;
                    le = Num.qctcomp (cmpl, cmpr, curCT) <= 0;
                    frr0 = state.pcount0;
                    do {
                        gt = le;        cmpl = dat0[p0];    cmpr = Prim.ToDouble(b1[p1]); p1--;   ipfnR = true;
                        le = Num.qctcomp (cmpl, cmpr, curCT) <= 0;
                        tr = le;        ipfnR = false;  le = tr & gt;
                    } while(--frr0 > 0);
                    // b1 reads come from state.rfcs, and b2 writes go to the BoolArray of
                    // state.zfcs.
                    b2[p2] = le;           p2--;
                    if (apl.DATTN()) return;
                    p1 += inc2_1;
                } while(--cr1 > 0);
                p0 += inc3_0;       p1 += inc3_1;       p2 += inc2_2;
            } while(--kr > 0);
            fcs0.px = p0;
            fcs1.px = p1;
            fcs2.px = p2;
        }
        /// <summary>
        /// Element-wise kernel with a BoolArray right operand and a zero-or-less test, using inc1
        /// plus one strides for the right and result cursors.
        /// </summary>
        internal static void ScexFn821 (ScexState state) { // A<¨B
            Apl apl = state.Apl;
            double curCT = apl.QuadCT;
            ScexFcs fcs0 = state.lfcs;
            ScexFcs fcs1 = state.rfcs;
            ScexFcs fcs2 = state.zfcs;
            int p0 = fcs0.px;
            int p1 = fcs1.px;
            int p2 = fcs2.px;
            int inc1_1 = fcs1.inc1 + 1;
            int inc1_2 = fcs2.inc1 + 1;
            int inc2_1 = fcs1.inc2;
            int inc2_2 = fcs2.inc2;
            int inc3_0 = fcs0.inc3;
            int inc3_1 = fcs1.inc3;
            double[] dat0 = fcs0.d; 
            BoolArray b1 = fcs1.b;
            BoolArray b2 = fcs2.b;
            double cmpl; double cmpr;
            bool gt;
            int kr, cr1;
            ref bool ipfnR = ref state.ipfnR;
            kr = state.pcount2;
            if (kr>0) do {
                cr1 = state.pcount1;
                if (cr1>0) do {
                    cmpl = dat0[p0];    p0--;       cmpr = Prim.ToDouble(b1[p1]); p1 += inc1_1;   ipfnR = true;
                    gt = Num.qctcomp (cmpl, cmpr, curCT) <= 0;
                    b2[p2] = gt;           p2 += inc1_2;
                    if (apl.DATTN()) return;
                    p1 += inc2_1;
                } while(--cr1 > 0);
                p0 += inc3_0;       p1 += inc3_1;       p2 += inc2_2;
            } while(--kr > 0);
            fcs0.px = p0;
            fcs1.px = p1;
            fcs2.px = p2;
        }
        /// <summary>
        /// Folding kernel with a BoolArray right operand, a zero-or-less test and inc1 plus one
        /// strides for the right and result cursors.
        /// </summary>
        internal static void ScexFn822 (ScexState state) { // A>¨B
            Apl apl = state.Apl;
            double curCT = apl.QuadCT;
            ScexFcs fcs0 = state.lfcs;
            ScexFcs fcs1 = state.rfcs;
            ScexFcs fcs2 = state.zfcs;
            int p0 = fcs0.px;
            int p1 = fcs1.px;
            int p2 = fcs2.px;
            int inc1_1 = fcs1.inc1 + 1;
            int inc1_2 = fcs2.inc1 + 1;
            int inc2_1 = fcs1.inc2;
            int inc2_2 = fcs2.inc2;
            int inc3_0 = fcs0.inc3;
            int inc3_1 = fcs1.inc3;
            double[] dat0 = fcs0.d; 
            BoolArray b1 = fcs1.b;
            BoolArray b2 = fcs2.b;
            bool tr;
            double cmpl; double cmpr;
            bool le, gt;
            int kr, cr1, frr0;
            ref bool ipfnR = ref state.ipfnR;
            kr = state.pcount2;
            if (kr>0) do {
                cr1 = state.pcount1;
                if (cr1>0) do {
                    cmpl = dat0[p0];    cmpr = Prim.ToDouble(b1[p1]); p1 += inc1_1;   ipfnR = true;
                    le = Num.qctcomp (cmpl, cmpr, curCT) <= 0;
                    frr0 = state.pcount0;
                    do {
                        gt = le;        cmpl = dat0[p0];    cmpr = Prim.ToDouble(b1[p1]); p1 += inc1_1;   ipfnR = true;
                        le = Num.qctcomp (cmpl, cmpr, curCT) <= 0;
                        // Uses the same running AND as the other folding kernels, here applied to
                        // the zero-or-less outcomes.
                        tr = le;        ipfnR = false;  le = tr & gt;
                    } while(--frr0 > 0);
                    b2[p2] = le;           p2 += inc1_2;
                    if (apl.DATTN()) return;
                    p1 += inc2_1;
                } while(--cr1 > 0);
                p0 += inc3_0;       p1 += inc3_1;       p2 += inc2_2;
            } while(--kr > 0);
            fcs0.px = p0;
            fcs1.px = p1;
            fcs2.px = p2;
        }
        /// <summary>
        /// Element-wise kernel with an int right operand and a zero-or-less test; all cursors move
        /// by -1 per result.
        /// </summary>
        internal static void ScexFn823 (ScexState state) { // A<I
            Apl apl = state.Apl;
            double curCT = apl.QuadCT;
            ScexFcs fcs0 = state.lfcs;
            ScexFcs fcs1 = state.rfcs;
            ScexFcs fcs2 = state.zfcs;
            int p0 = fcs0.px;
            int p1 = fcs1.px;
            int p2 = fcs2.px;
            int inc2_1 = fcs1.inc2;
            int inc2_2 = fcs2.inc2;
            int inc3_0 = fcs0.inc3;
            int inc3_1 = fcs1.inc3;
            double[] dat0 = fcs0.d; 
            int[] dat1 = fcs1.i; 
            BoolArray b = fcs2.b;
            double cmpl; double cmpr;
            bool gt;
            int kr, cr1;
            ref bool ipfnR = ref state.ipfnR;
            kr = state.pcount2;
            if (kr>0) do {
                cr1 = state.pcount1;
                if (cr1>0) do {
                    cmpl = dat0[p0];    p0--;       cmpr = Prim.ToDouble(dat1[p1]); p1--;    ipfnR = true;
                    gt = Num.qctcomp (cmpl, cmpr, curCT) <= 0;
                    b[p2] = gt;           p2--;
                    if (apl.DATTN()) return;
                    // Each result moves p1 by -1 and then by inc2_1, so the right cursor's net
                    // step per result is inc2_1 - 1.
                    p1 += inc2_1;
                } while(--cr1 > 0);
                p0 += inc3_0;       p1 += inc3_1;       p2 += inc2_2;
            } while(--kr > 0);
            fcs0.px = p0;
            fcs1.px = p1;
            fcs2.px = p2;
        }
        /// <summary>
        /// Folding kernel with an int right operand and a zero-or-less test, stepping the right and
        /// result cursors by -1.
        /// </summary>
        internal static void ScexFn824 (ScexState state) { // A>I
            Apl apl = state.Apl;
            double curCT = apl.QuadCT;
            ScexFcs fcs0 = state.lfcs;
            ScexFcs fcs1 = state.rfcs;
            ScexFcs fcs2 = state.zfcs;
            int p0 = fcs0.px;
            int p1 = fcs1.px;
            int p2 = fcs2.px;
            int inc2_1 = fcs1.inc2;
            int inc2_2 = fcs2.inc2;
            int inc3_0 = fcs0.inc3;
            int inc3_1 = fcs1.inc3;
            double[] dat0 = fcs0.d; 
            int[] dat1 = fcs1.i; 
            BoolArray b = fcs2.b;
            bool tr;
            double cmpl; double cmpr;
            bool le, gt;
            int kr, cr1, frr0;
            ref bool ipfnR = ref state.ipfnR;
            kr = state.pcount2;
            if (kr>0) do {
                cr1 = state.pcount1;
                if (cr1>0) do {
                    cmpl = dat0[p0];    cmpr = Prim.ToDouble(dat1[p1]); p1--;   ipfnR = true;
                    le = Num.qctcomp (cmpl, cmpr, curCT) <= 0;
                    // pcount0 is re-read from state at the start of each run rather than cached
                    // once per call.
                    frr0 = state.pcount0;
                    do {
                        gt = le;        cmpl = dat0[p0];    cmpr = Prim.ToDouble(dat1[p1]); p1--;   ipfnR = true;
                        le = Num.qctcomp (cmpl, cmpr, curCT) <= 0;
                        tr = le;        ipfnR = false;  le = tr & gt;
                    } while(--frr0 > 0);
                    b[p2] = le;           p2--;
                    if (apl.DATTN()) return;
                    p1 += inc2_1;
                } while(--cr1 > 0);
                p0 += inc3_0;       p1 += inc3_1;       p2 += inc2_2;
            } while(--kr > 0);
            fcs0.px = p0;
            fcs1.px = p1;
            fcs2.px = p2;
        }
        /// <summary>
        /// Element-wise kernel with an int right operand, a zero-or-less test and inc1 plus one
        /// strides for the right and result cursors.
        /// </summary>
        internal static void ScexFn825 (ScexState state) { // A<¨I
            Apl apl = state.Apl;
            double curCT = apl.QuadCT;
            ScexFcs fcs0 = state.lfcs;
            ScexFcs fcs1 = state.rfcs;
            ScexFcs fcs2 = state.zfcs;
            int p0 = fcs0.px;
            int p1 = fcs1.px;
            int p2 = fcs2.px;
            int inc1_1 = fcs1.inc1 + 1;
            int inc1_2 = fcs2.inc1 + 1;
            int inc2_1 = fcs1.inc2;
            int inc2_2 = fcs2.inc2;
            int inc3_0 = fcs0.inc3;
            int inc3_1 = fcs1.inc3;
            double[] dat0 = fcs0.d; 
            int[] dat1 = fcs1.i; 
            BoolArray b = fcs2.b;
            double cmpl; double cmpr;
            bool gt;
            int kr, cr1;
            ref bool ipfnR = ref state.ipfnR;
            kr = state.pcount2;
            if (kr>0) do {
                cr1 = state.pcount1;
                if (cr1>0) do {
                    cmpl = dat0[p0];    p0--;       cmpr = Prim.ToDouble(dat1[p1]); p1 += inc1_1;   ipfnR = true;
                    gt = Num.qctcomp (cmpl, cmpr, curCT) <= 0;
                    b[p2] = gt;           p2 += inc1_2;
                    if (apl.DATTN()) return;
                    p1 += inc2_1;
                } while(--cr1 > 0);
                // Outer step: the result cursor uses its inc2 here, while the right cursor uses
                // inc2 per result and inc3 per outer iteration.
                p0 += inc3_0;       p1 += inc3_1;       p2 += inc2_2;
            } while(--kr > 0);
            fcs0.px = p0;
            fcs1.px = p1;
            fcs2.px = p2;
        }
        /// <summary>
        /// Folding kernel with an int right operand, a zero-or-less test and inc1 plus one strides
        /// for the right and result cursors.
        /// </summary>
        internal static void ScexFn826 (ScexState state) { // A>¨I
            Apl apl = state.Apl;
            double curCT = apl.QuadCT;
            ScexFcs fcs0 = state.lfcs;
            ScexFcs fcs1 = state.rfcs;
            ScexFcs fcs2 = state.zfcs;
            int p0 = fcs0.px;
            int p1 = fcs1.px;
            int p2 = fcs2.px;
            int inc1_1 = fcs1.inc1 + 1;
            int inc1_2 = fcs2.inc1 + 1;
            int inc2_1 = fcs1.inc2;
            int inc2_2 = fcs2.inc2;
            int inc3_0 = fcs0.inc3;
            int inc3_1 = fcs1.inc3;
            double[] dat0 = fcs0.d; 
            int[] dat1 = fcs1.i; 
            BoolArray b = fcs2.b;
            bool tr;
            double cmpl; double cmpr;
            bool le, gt;
            int kr, cr1, frr0;
            ref bool ipfnR = ref state.ipfnR;
            kr = state.pcount2;
            if (kr>0) do {
                cr1 = state.pcount1;
                if (cr1>0) do {
                    cmpl = dat0[p0];    cmpr = Prim.ToDouble(dat1[p1]); p1 += inc1_1;   ipfnR = true;
                    le = Num.qctcomp (cmpl, cmpr, curCT) <= 0;
                    frr0 = state.pcount0;
                    do {
                        gt = le;        cmpl = dat0[p0];    cmpr = Prim.ToDouble(dat1[p1]); p1 += inc1_1;   ipfnR = true;
                        le = Num.qctcomp (cmpl, cmpr, curCT) <= 0;
                        tr = le;        ipfnR = false;  le = tr & gt;
                    } while(--frr0 > 0);
                    // One bit is written per run, so the result receives pcount1 bits per outer
                    // iteration while the right operand supplies several elements for each bit.
                    b[p2] = le;           p2 += inc1_2;
                    if (apl.DATTN()) return;
                    p1 += inc2_1;
                } while(--cr1 > 0);
                p0 += inc3_0;       p1 += inc3_1;       p2 += inc2_2;
            } while(--kr > 0);
            fcs0.px = p0;
            fcs1.px = p1;
            fcs2.px = p2;
        }
        /// <summary>
        /// Element-wise kernel on two double arrays with a zero-or-less test and -1 steps for every
        /// cursor.
        /// </summary>
        internal static void ScexFn827 (ScexState state) { // A<A
            Apl apl = state.Apl;
            double curCT = apl.QuadCT;
            ScexFcs fcs0 = state.lfcs;
            ScexFcs fcs1 = state.rfcs;
            ScexFcs fcs2 = state.zfcs;
            int p0 = fcs0.px;
            int p1 = fcs1.px;
            int p2 = fcs2.px;
            int inc2_1 = fcs1.inc2;
            int inc2_2 = fcs2.inc2;
            int inc3_0 = fcs0.inc3;
            int inc3_1 = fcs1.inc3;
            double[] dat0 = fcs0.d; 
            double[] dat1 = fcs1.d; 
            BoolArray b = fcs2.b;
            double cmpl; double cmpr;
            bool gt;
            int kr, cr1;
            ref bool ipfnR = ref state.ipfnR;
            kr = state.pcount2;
            if (kr>0) do {
                cr1 = state.pcount1;
                if (cr1>0) do {
                    cmpl = dat0[p0];    p0--;       cmpr = dat1[p1];    p1--;    ipfnR = true;
                    gt = Num.qctcomp (cmpl, cmpr, curCT) <= 0;
                    b[p2] = gt;           p2--;
                    if (apl.DATTN()) return;
                    p1 += inc2_1;
                } while(--cr1 > 0);
                p0 += inc3_0;       p1 += inc3_1;       p2 += inc2_2;
            } while(--kr > 0);
            // The write-back happens only after all pcount2 outer iterations finish; an earlier
            // DATTN return leaves all three px values as they were at entry.
            fcs0.px = p0;
            fcs1.px = p1;
            fcs2.px = p2;
        }
        /// <summary>
        /// Folding kernel on two double arrays with a zero-or-less test and -1 steps for the right
        /// and result cursors.
        /// </summary>
        internal static void ScexFn828 (ScexState state) { // A>A
            Apl apl = state.Apl;
            double curCT = apl.QuadCT;
            ScexFcs fcs0 = state.lfcs;
            ScexFcs fcs1 = state.rfcs;
            ScexFcs fcs2 = state.zfcs;
            int p0 = fcs0.px;
            int p1 = fcs1.px;
            int p2 = fcs2.px;
            int inc2_1 = fcs1.inc2;
            int inc2_2 = fcs2.inc2;
            int inc3_0 = fcs0.inc3;
            int inc3_1 = fcs1.inc3;
            double[] dat0 = fcs0.d; 
            double[] dat1 = fcs1.d; 
            BoolArray b = fcs2.b;
            bool tr;
            double cmpl; double cmpr;
            bool le, gt;
            int kr, cr1, frr0;
            ref bool ipfnR = ref state.ipfnR;
            kr = state.pcount2;
            if (kr>0) do {
                cr1 = state.pcount1;
                if (cr1>0) do {
                    cmpl = dat0[p0];    cmpr = dat1[p1];    p1--;    ipfnR = true;
                    le = Num.qctcomp (cmpl, cmpr, curCT) <= 0;
                    frr0 = state.pcount0;
                    do {
                        gt = le;        cmpl = dat0[p0];    cmpr = dat1[p1];    p1--;    ipfnR = true;
                        le = Num.qctcomp (cmpl, cmpr, curCT) <= 0;
                        tr = le;        ipfnR = false;  le = tr & gt;
                    } while(--frr0 > 0);
                    // As in the other folding kernels, p2 moves once per run rather than once per
                    // comparison.
                    b[p2] = le;           p2--;
                    if (apl.DATTN()) return;
                    p1 += inc2_1;
                } while(--cr1 > 0);
                p0 += inc3_0;       p1 += inc3_1;       p2 += inc2_2;
            } while(--kr > 0);
            fcs0.px = p0;
            fcs1.px = p1;
            fcs2.px = p2;
        }
        /// <summary>
        /// Element-wise kernel on two double arrays with a zero-or-less test. The left cursor steps
        /// by -1, and the right and result cursors use their inc1 plus one strides.
        /// </summary>
        internal static void ScexFn829 (ScexState state) { // A<¨A
            Apl apl = state.Apl;
            double curCT = apl.QuadCT;
            ScexFcs fcs0 = state.lfcs;
            ScexFcs fcs1 = state.rfcs;
            ScexFcs fcs2 = state.zfcs;
            int p0 = fcs0.px;
            int p1 = fcs1.px;
            int p2 = fcs2.px;
            int inc1_1 = fcs1.inc1 + 1;
            int inc1_2 = fcs2.inc1 + 1;
            int inc2_1 = fcs1.inc2;
            int inc2_2 = fcs2.inc2;
            int inc3_0 = fcs0.inc3;
            int inc3_1 = fcs1.inc3;
            double[] dat0 = fcs0.d; 
            double[] dat1 = fcs1.d; 
            BoolArray b = fcs2.b;
            double cmpl; double cmpr;
            bool gt;
            int kr, cr1;
            ref bool ipfnR = ref state.ipfnR;
            kr = state.pcount2;
            if (kr>0) do {
                cr1 = state.pcount1;
                if (cr1>0) do {
                    cmpl = dat0[p0];    p0--;       cmpr = dat1[p1];    p1 += inc1_1;   ipfnR = true;
                    gt = Num.qctcomp (cmpl, cmpr, curCT) <= 0;
                    b[p2] = gt;           p2 += inc1_2;
                    if (apl.DATTN()) return;
                    p1 += inc2_1;
                } while(--cr1 > 0);
                p0 += inc3_0;       p1 += inc3_1;       p2 += inc2_2;
            } while(--kr > 0);
            // Written back only on normal completion, as in every other kernel here, so the next
            // call resumes from these cursors.
            fcs0.px = p0;
            fcs1.px = p1;
            fcs2.px = p2;
        }
    }
}
