/*
 * Compares double left values with right values (bool, int or double) using the tolerant
 * comparison Num.qctcomp under apl.QuadCT, and writes true into a BoolArray wherever the
 * comparison result is positive. Every method works the same way. It copies the px cursors out of
 * state.lfcs, rfcs and zfcs, and runs a pcount2 outer loop around a pcount1 loop that stores one
 * result bit per pass. Some methods also run an inner pcount0 loop that folds a run of comparison
 * results into one bit with acc = current & !acc. The methods differ in the right element type and
 * in how each cursor moves: back by one, by inc1 + 1, or not at all. Each method checks
 * apl.DATTN() after every stored bit and writes the cursors back into the ScexFcs objects only if
 * it finishes.
 */
using BrideTo.Core.Scex;
using BrideTo.Data;


namespace BrideTo.Scex;

using BrideTo.Core;

public partial class ScexFns
{

    /// <summary>
    /// Left is double and right is a bit array. Within one pcount2 pass the left cursor never
    /// moves, so every comparison in that pass uses the same left value. Each stored bit folds 1 +
    /// max(pcount0, 1) right bits, read at steps of inc1 + 1.
    /// </summary>
    internal static void ScexFn179(ScexState state)
    {

        Apl apl = state.Apl;
        // Read once per call, so a change to QuadCT during the loops does not affect this call.
        double ct = apl.QuadCT;

        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        // The right and result per-element steps are inc1 + 1, not inc1. For example, inc1 = 2
        // moves the cursor 3 slots after each read.
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px,
            rinc1 = rfcs.inc1 + 1, zinc1 = zfcs.inc1 + 1,
            rinc2 = rfcs.inc2, zinc2 = zfcs.inc2,
            linc3 = lfcs.inc3, rinc3 = rfcs.inc3;

        double[] lm = lfcs.d;
        // Despite its name, lb is the right operand's bit array. zb receives the results.
        BoolArray lb = rfcs.b, zb = zfcs.b;
        bool b, e;
        double lv, rv;
        bool lb1, rb;


        // ipfnR is a ref to the field in state, so each assignment below is visible in state at
        // once, including when the method leaves early.
        ref bool ipfnR = ref state.ipfnR;

        int pcount2, pcount1, pcount0;

        // The post-decrement test means a count of zero or less runs no passes. The same holds for
        // pcount1.
        pcount2 = state.pcount2; while (pcount2-- > 0)
        {
            pcount1 = state.pcount1; while (pcount1-- > 0)
            {
                // lpx is never changed inside the pcount1 loop. The left value is re-read each
                // time, but it is the same element until linc3 moves lpx after the pass.
                lv = lm[lpx];
                rv = Prim.ToDouble(lb[rpx]);
                rpx += rinc1;

                ipfnR = true;

                // A positive qctcomp result is taken as left greater than right within tolerance
                // ct. This first result seeds the fold.
                lb1 = Num.qctcomp(lv, rv, ct) > 0;
                // This is a do-while, so the body runs at least once: a pcount0 of 0 or 1 still
                // reads one more right value. Each pass over this loop starts from a fresh copy of
                // state.pcount0.
                pcount0 = state.pcount0; do
                {
                    // rb keeps the accumulated result from before this step, because lb is about
                    // to be overwritten by the new comparison.
                    rb = lb1;
                    lv = lm[lpx];
                    rv = Prim.ToDouble(lb[rpx]);
                    rpx += rinc1;

                    ipfnR = true;

                    lb1 = Num.qctcomp(lv, rv, ct) > 0;
                    b = lb1;
                    e = rb;

                    // ipfnR is true during each comparison and false once a fold step has run, so
                    // it is false after every completed group in this method.
                    ipfnR = false;

                    // Fold step acc = new & !acc. For comparisons true, false, true with pcount0 =
                    // 2: seed true, then false & !true = false, then true & !false = true, so true
                    // is stored.
                    lb1 = b & !e;

                } while (--pcount0 > 0);

                // One result bit is stored per pcount1 pass, then the result cursor moves by inc1
                // + 1.
                zb[zpx] = lb1;
                zpx += zinc1;


                // On this early return the write-back at the end is skipped. The px fields keep
                // their entry values, while the bits already stored in zb stay.
                if (apl.DATTN()) return;
                // After each stored bit the right cursor takes an extra inc2 step on top of its
                // per-read steps.
                rpx += rinc2;
            }
            // At the end of a pcount2 pass, left moves by its inc3, right by its inc3 and the
            // result by its inc2. These strides are set by whoever fills the ScexFcs objects.
            lpx += linc3;
            rpx += rinc3;
            zpx += zinc2;
        }

        // Storing the cursors back leaves each ScexFcs pointing just past the last element this
        // call used.
        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }



    /// <summary>
    /// Comparison with no fold, with an int right operand. Left, right and result cursors all step
    /// back by one per element, so each pcount1 pass stores the bit for one pair.
    /// </summary>
    internal static void ScexFn180(ScexState state)
    {

        Apl apl = state.Apl;
        double ct = apl.QuadCT;

        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px,
            rinc2 = rfcs.inc2, zinc2 = zfcs.inc2,
            linc3 = lfcs.inc3, rinc3 = rfcs.inc3;

        double[] lm = lfcs.d;
        int[] rm = rfcs.i;
        BoolArray zb = zfcs.b;
        double lv, rv;
        bool b;

        ref bool ipfnR = ref state.ipfnR;

        int pcount2, pcount1;

        pcount2 = state.pcount2; while (pcount2-- > 0)
        {
            pcount1 = state.pcount1; while (pcount1-- > 0)
            {
                lv = lm[lpx];
                // Unlike the folding variants, the left cursor moves here too, so each left
                // element is used once.
                lpx--;
                // The int is widened to double before the tolerant comparison.
                rv = Prim.ToDouble(rm[rpx]);
                rpx--;

                // This method never resets ipfnR to false, so it is still true after the last
                // comparison.
                ipfnR = true;

                b = Num.qctcomp(lv, rv, ct) > 0;

                zb[zpx] = b;
                zpx--;

                // Early return leaves the px fields unchanged, as in ScexFn179.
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
    /// Folding variant with an int right operand walked backward by one. As in ScexFn179, the left
    /// value stays fixed through each pcount2 pass. Each stored bit folds 1 + max(pcount0, 1)
    /// comparisons.
    /// </summary>
    internal static void ScexFn181(ScexState state)
    {

        Apl apl = state.Apl;
        double ct = apl.QuadCT;

        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px,
            rinc2 = rfcs.inc2, zinc2 = zfcs.inc2,
            linc3 = lfcs.inc3, rinc3 = rfcs.inc3;

        double[] lm = lfcs.d;
        int[] rm = rfcs.i;
        BoolArray zb = zfcs.b;
        double lv, rv;
        bool lb, rb;

        ref bool ipfnR = ref state.ipfnR;

        int pcount2, pcount1, pcount0;

        pcount2 = state.pcount2; while (pcount2-- > 0)
        {
            pcount1 = state.pcount1; while (pcount1-- > 0)
            {
                // lpx does not move here or in the inner loop. Only linc3 advances it.
                lv = lm[lpx];
                rv = Prim.ToDouble(rm[rpx]);
                rpx--;

                ipfnR = true;

                lb = Num.qctcomp(lv, rv, ct) > 0;
                pcount0 = state.pcount0; do
                {
                    // rb holds the accumulated result before the next comparison replaces lb.
                    rb = lb;
                    lv = lm[lpx];
                    rv = Prim.ToDouble(rm[rpx]);
                    rpx--;

                    ipfnR = true;

                    lb = Num.qctcomp(lv, rv, ct) > 0;
                    bool be = lb;
                    bool e = rb;

                    ipfnR = false;

                    // Same fold as ScexFn179, acc = new & !acc, with be as the new comparison and
                    // e as the old accumulator.
                    lb = be & !e;

                } while (--pcount0 > 0);

                // The result cursor steps back by one per stored bit.
                zb[zpx] = lb;
                zpx--;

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
    /// Comparison with no fold: left steps back by one, while the int right and the result step by
    /// inc1 + 1. For example, with inc1 = 0 both move forward by one while left moves back.
    /// </summary>
    internal static void ScexFn182(ScexState state)
    {

        Apl apl = state.Apl;
        double ct = apl.QuadCT;

        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px,
            rinc1 = rfcs.inc1 + 1, zinc1 = zfcs.inc1 + 1,
            rinc2 = rfcs.inc2, zinc2 = zfcs.inc2,
            linc3 = lfcs.inc3, rinc3 = rfcs.inc3;

        double[] lm = lfcs.d;
        int[] rm = rfcs.i;
        BoolArray zb = zfcs.b;
        double lv, rv;
        bool b;


        ref bool ipfnR = ref state.ipfnR;

        int pcount2, pcount1;

        pcount2 = state.pcount2; while (pcount2-- > 0)
        {
            pcount1 = state.pcount1; while (pcount1-- > 0)
            {
                lv = lm[lpx];
                // Left moves back one per element even though right and result move by their own
                // inc1 + 1 steps.
                lpx--;
                rv = Prim.ToDouble(rm[rpx]);
                rpx += rinc1;

                ipfnR = true;

                b = Num.qctcomp(lv, rv, ct) > 0;

                // One bit is stored per element pair, and the result cursor then advances by
                // zinc1.
                zb[zpx] = b;
                zpx += zinc1;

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
    /// Folding variant: left is fixed per pcount2 pass, and the int right is read at steps of inc1
    /// + 1. Each fold result goes to the result cursor, which advances by inc1 + 1.
    /// </summary>
    internal static void ScexFn183(ScexState state)
    {

        Apl apl = state.Apl;
        double ct = apl.QuadCT;

        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px,
            rinc1 = rfcs.inc1 + 1, zinc1 = zfcs.inc1 + 1,
            rinc2 = rfcs.inc2, zinc2 = zfcs.inc2,
            linc3 = lfcs.inc3, rinc3 = rfcs.inc3;

        double[] lm = lfcs.d;
        int[] rm = rfcs.i;
        BoolArray zb = zfcs.b;
        double lv, rv;
        bool lb, rb;

        ref bool ipfnR = ref state.ipfnR;

        int pcount2, pcount1, pcount0;

        pcount2 = state.pcount2; while (pcount2-- > 0)
        {
            pcount1 = state.pcount1; while (pcount1-- > 0)
            {
                // The left value read here is reused for the whole group, because lpx does not
                // change until linc3.
                lv = lm[lpx];
                rv = Prim.ToDouble(rm[rpx]);
                rpx += rinc1;

                ipfnR = true;

                lb = Num.qctcomp(lv, rv, ct) > 0;
                pcount0 = state.pcount0; do
                {
                    rb = lb;
                    lv = lm[lpx];
                    rv = Prim.ToDouble(rm[rpx]);
                    rpx += rinc1;

                    ipfnR = true;

                    lb = Num.qctcomp(lv, rv, ct) > 0;
                    bool e = lb;
                    bool b = rb;

                    ipfnR = false;

                    // Fold step acc = new & !acc. Here e is the new comparison and b is the
                    // previous accumulator.
                    lb = e & !b;

                } while (--pcount0 > 0);

                // The result is stored only after the whole group has been folded.
                zb[zpx] = lb;
                zpx += zinc1;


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
    /// Comparison of two double operands with no fold. All three cursors step back by one per
    /// element, and no conversion is needed on the right.
    /// </summary>
    internal static void ScexFn184(ScexState state)
    {

        Apl apl = state.Apl;
        double ct = apl.QuadCT;

        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px,
            rinc2 = rfcs.inc2, zinc2 = zfcs.inc2,
            linc3 = lfcs.inc3, rinc3 = rfcs.inc3;

        double[] lm = lfcs.d;
        double[] rm = rfcs.d;
        BoolArray zb = zfcs.b;
        double lv, rv;
        bool b;

        ref bool ipfnR = ref state.ipfnR;

        int pcount2, pcount1;

        pcount2 = state.pcount2; while (pcount2-- > 0)
        {
            pcount1 = state.pcount1; while (pcount1-- > 0)
            {
                lv = lm[lpx];
                lpx--;
                // Both operands are already double, so rv is read directly.
                rv = rm[rpx];
                rpx--;

                ipfnR = true;

                // Each bit records whether this left element tolerantly exceeds this right
                // element.
                b = Num.qctcomp(lv, rv, ct) > 0;

                zb[zpx] = b;
                zpx--;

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
    /// Folding variant for two double operands. Left is fixed per pcount2 pass, while right steps
    /// back by one per read. Each stored bit folds 1 + max(pcount0, 1) comparisons.
    /// </summary>
    internal static void ScexFn185(ScexState state)
    {

        Apl apl = state.Apl;
        double ct = apl.QuadCT;

        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px,
            rinc2 = rfcs.inc2, zinc2 = zfcs.inc2,
            linc3 = lfcs.inc3, rinc3 = rfcs.inc3;

        double[] lm = lfcs.d;
        double[] rm = rfcs.d;
        BoolArray zb = zfcs.b;
        double lv, rv;
        bool lb, rb;

        ref bool ipfnR = ref state.ipfnR;

        int pcount2, pcount1, pcount0;

        pcount2 = state.pcount2; while (pcount2-- > 0)
        {
            pcount1 = state.pcount1; while (pcount1-- > 0)
            {
                // lpx stays put for the whole pass. Only the right cursor moves inside the loops.
                lv = lm[lpx];
                rv = rm[rpx];
                rpx--;

                ipfnR = true;

                lb = Num.qctcomp(lv, rv, ct) > 0;
                pcount0 = state.pcount0; do
                {
                    rb = lb;
                    lv = lm[lpx];
                    rv = rm[rpx];
                    rpx--;

                    ipfnR = true;

                    lb = Num.qctcomp(lv, rv, ct) > 0;
                    bool e = lb;
                    bool b = rb;

                    ipfnR = false;

                    // Fold step acc = new & !acc, as in ScexFn179.
                    lb = e & !b;

                } while (--pcount0 > 0);

                zb[zpx] = lb;
                zpx--;

                // An early return here leaves the cursors in the ScexFcs objects as they were on
                // entry.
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
    /// Two double operands with no fold: left steps back by one, while right and result step by
    /// inc1 + 1.
    /// </summary>
    internal static void ScexFn186(ScexState state)
    {

        Apl apl = state.Apl;
        double ct = apl.QuadCT;

        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px,
            rinc1 = rfcs.inc1 + 1, zinc1 = zfcs.inc1 + 1,
            rinc2 = rfcs.inc2, zinc2 = zfcs.inc2,
            linc3 = lfcs.inc3, rinc3 = rfcs.inc3;

        double[] lm = lfcs.d;
        double[] rm = rfcs.d;
        BoolArray zb = zfcs.b;
        double lv, rv;
        bool b;


        ref bool ipfnR = ref state.ipfnR;

        int pcount2, pcount1;

        pcount2 = state.pcount2; while (pcount2-- > 0)
        {
            pcount1 = state.pcount1; while (pcount1-- > 0)
            {
                lv = lm[lpx];
                // The left cursor moves independently of the right, always back by one.
                lpx--;
                rv = rm[rpx];
                rpx += rinc1;

                ipfnR = true;

                b = Num.qctcomp(lv, rv, ct) > 0;

                // One bit is stored per element pair, then the result cursor moves by zinc1.
                zb[zpx] = b;
                zpx += zinc1;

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
    /// Folding variant for two double operands: left is fixed per pcount2 pass, and right and
    /// result step by inc1 + 1.
    /// </summary>
    internal static void ScexFn187(ScexState state)
    {

        Apl apl = state.Apl;
        double ct = apl.QuadCT;

        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px,
            rinc1 = rfcs.inc1 + 1, zinc1 = zfcs.inc1 + 1,
            rinc2 = rfcs.inc2, zinc2 = zfcs.inc2,
            linc3 = lfcs.inc3, rinc3 = rfcs.inc3;

        double[] lm = lfcs.d;
        double[] rm = rfcs.d;
        BoolArray zb = zfcs.b;
        double lv, rv;
        bool lb, rb;

        ref bool ipfnR = ref state.ipfnR;

        int pcount2, pcount1, pcount0;

        pcount2 = state.pcount2; while (pcount2-- > 0)
        {
            pcount1 = state.pcount1; while (pcount1-- > 0)
            {
                // The left value read here is repeated for every comparison in the group.
                lv = lm[lpx];
                rv = rm[rpx];
                rpx += rinc1;

                ipfnR = true;

                lb = Num.qctcomp(lv, rv, ct) > 0;
                pcount0 = state.pcount0; do
                {
                    rb = lb;
                    lv = lm[lpx];
                    rv = rm[rpx];
                    rpx += rinc1;

                    ipfnR = true;

                    lb = Num.qctcomp(lv, rv, ct) > 0;
                    bool e = lb;
                    bool b = rb;

                    ipfnR = false;

                    // Fold step acc = new & !acc. With comparisons false, true and pcount0 = 1:
                    // seed false, then true & !false = true is stored.
                    lb = e & !b;

                } while (--pcount0 > 0);

                zb[zpx] = lb;
                zpx += zinc1;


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
    /// Folding variant with a bit array on the right. Here the left cursor steps back by one per
    /// read, while the right cursor is not moved inside the group, so the same right bit is
    /// compared with each left value in turn.
    /// </summary>
    internal static void ScexFn188(ScexState state)
    {

        Apl apl = state.Apl;
        double ct = apl.QuadCT;

        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px,
            rinc2 = rfcs.inc2, zinc2 = zfcs.inc2,
            linc3 = lfcs.inc3, rinc3 = rfcs.inc3;

        double[] lm = lfcs.d;
        // Despite its name, rb is the right operand's bit array. rb1 below carries the fold
        // accumulator.
        BoolArray rb = rfcs.b, zb = zfcs.b;
        double lv, rv;
        bool lb, rb1;

        ref bool ipfnR = ref state.ipfnR;

        int pcount2, pcount1, pcount0;

        pcount2 = state.pcount2; while (pcount2-- > 0)
        {
            pcount1 = state.pcount1; while (pcount1-- > 0)
            {
                lv = lm[lpx];
                lpx--;
                // rpx is not advanced per read. It moves only by rinc2 after each stored bit and
                // by rinc3 after each pcount2 pass.
                rv = Prim.ToDouble(rb[rpx]);

                ipfnR = true;

                lb = Num.qctcomp(lv, rv, ct) > 0;
                pcount0 = state.pcount0; do
                {
                    // rb1 saves the previous accumulated result before lb is recomputed.
                    rb1 = lb;
                    lv = lm[lpx];
                    lpx--;
                    rv = Prim.ToDouble(rb[rpx]);

                    ipfnR = true;

                    lb = Num.qctcomp(lv, rv, ct) > 0;
                    bool e = lb;
                    bool b = rb1;

                    ipfnR = false;

                    // Fold step acc = new & !acc, where e is the new comparison and b is the
                    // previous accumulator.
                    lb = e & !b;

                } while (--pcount0 > 0);

                // The result cursor steps back by one per stored bit.
                zb[zpx] = lb;
                zpx--;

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
    /// Folding variant with a bit array on the right: left and right both step back by one per
    /// read. Each stored bit therefore folds 1 + max(pcount0, 1) element pairs.
    /// </summary>
    internal static void ScexFn189(ScexState state)
    {

        Apl apl = state.Apl;
        double ct = apl.QuadCT;

        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px,
            rinc2 = rfcs.inc2, zinc2 = zfcs.inc2,
            linc3 = lfcs.inc3, rinc3 = rfcs.inc3;

        double[] lm = lfcs.d;
        BoolArray rb = rfcs.b, zb = zfcs.b;
        double lv, rv;
        bool b;
        bool lb, rb1;

        ref bool ipfnR = ref state.ipfnR;

        int pcount2, pcount1, pcount0;

        pcount2 = state.pcount2; while (pcount2-- > 0)
        {
            pcount1 = state.pcount1; while (pcount1-- > 0)
            {
                lv = lm[lpx];
                lpx--;
                // The bit is converted to double so that qctcomp compares two numbers.
                rv = Prim.ToDouble(rb[rpx]);
                rpx--;

                ipfnR = true;

                lb = Num.qctcomp(lv, rv, ct) > 0;
                pcount0 = state.pcount0; do
                {
                    rb1 = lb;
                    lv = lm[lpx];
                    lpx--;
                    rv = Prim.ToDouble(rb[rpx]);
                    rpx--;

                    ipfnR = true;

                    lb = Num.qctcomp(lv, rv, ct) > 0;
                    b = lb;
                    bool e = rb1;

                    ipfnR = false;

                    // Fold step acc = new & !acc. Here b is the new comparison and e is the
                    // previous accumulator.
                    lb = b & !e;

                } while (--pcount0 > 0);

                // Early exit after this store skips the cursor write-back, as in the other
                // methods.
                zb[zpx] = lb;
                zpx--;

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
    /// Folding variant with a bit array on the right: left steps back by one, while right and
    /// result step by inc1 + 1.
    /// </summary>
    internal static void ScexFn190(ScexState state)
    {

        Apl apl = state.Apl;
        double ct = apl.QuadCT;

        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px,
            rinc1 = rfcs.inc1 + 1, zinc1 = zfcs.inc1 + 1,
            rinc2 = rfcs.inc2, zinc2 = zfcs.inc2,
            linc3 = lfcs.inc3, rinc3 = rfcs.inc3;

        double[] lm = lfcs.d;
        BoolArray rb = rfcs.b, zb = zfcs.b;
        double lv, rv;
        bool lb, rb1;

        ref bool ipfnR = ref state.ipfnR;

        int pcount2, pcount1, pcount0;

        pcount2 = state.pcount2; while (pcount2-- > 0)
        {
            pcount1 = state.pcount1; while (pcount1-- > 0)
            {
                // Left and right move by different steps, so they can walk in opposite directions
                // through their arrays.
                lv = lm[lpx];
                lpx--;
                rv = Prim.ToDouble(rb[rpx]);
                rpx += rinc1;

                ipfnR = true;

                lb = Num.qctcomp(lv, rv, ct) > 0;
                pcount0 = state.pcount0; do
                {
                    rb1 = lb;
                    lv = lm[lpx];
                    lpx--;
                    rv = Prim.ToDouble(rb[rpx]);
                    rpx += rinc1;

                    ipfnR = true;

                    lb = Num.qctcomp(lv, rv, ct) > 0;
                    bool e = lb;
                    bool b = rb1;

                    ipfnR = false;

                    // Fold step acc = new & !acc, as in ScexFn179.
                    lb = e & !b;

                } while (--pcount0 > 0);

                // The result cursor advances by inc1 + 1 per stored bit.
                zb[zpx] = lb;
                zpx += zinc1;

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
    /// Folding variant with an int right operand: left steps back by one per read, while the right
    /// cursor stays fixed within each group. It moves only by inc2 and inc3.
    /// </summary>
    internal static void ScexFn191(ScexState state)
    {

        Apl apl = state.Apl;
        double ct = apl.QuadCT;

        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px,
            rinc2 = rfcs.inc2, zinc2 = zfcs.inc2,
            linc3 = lfcs.inc3, rinc3 = rfcs.inc3;

        double[] lm = lfcs.d;
        int[] rm = rfcs.i;
        BoolArray zb = zfcs.b;
        double lv, rv;
        bool lb, rb;

        ref bool ipfnR = ref state.ipfnR;

        int pcount2, pcount1, pcount0;

        pcount2 = state.pcount2; while (pcount2-- > 0)
        {
            pcount1 = state.pcount1; while (pcount1-- > 0)
            {
                lv = lm[lpx];
                lpx--;
                // rpx is not advanced here or in the inner loop, so the same int is compared with
                // each successive left value.
                rv = Prim.ToDouble(rm[rpx]);

                ipfnR = true;

                lb = Num.qctcomp(lv, rv, ct) > 0;
                pcount0 = state.pcount0; do
                {
                    rb = lb;
                    lv = lm[lpx];
                    lpx--;
                    rv = Prim.ToDouble(rm[rpx]);

                    ipfnR = true;

                    lb = Num.qctcomp(lv, rv, ct) > 0;
                    bool be = lb;
                    bool e = rb;

                    ipfnR = false;

                    // Fold step acc = new & !acc, where be is the new comparison and e is the
                    // previous accumulator.
                    lb = be & !e;

                } while (--pcount0 > 0);

                zb[zpx] = lb;
                zpx--;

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
    /// Folding variant with an int right operand: left and right both step back by one per read,
    /// and the result steps back by one per stored bit.
    /// </summary>
    internal static void ScexFn192(ScexState state)
    {

        Apl apl = state.Apl;
        double ct = apl.QuadCT;

        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px,
            rinc2 = rfcs.inc2, zinc2 = zfcs.inc2,
            linc3 = lfcs.inc3, rinc3 = rfcs.inc3;

        double[] lm = lfcs.d;
        int[] rm = rfcs.i;
        BoolArray zb = zfcs.b;
        double lv, rv;
        bool lb, rb;

        ref bool ipfnR = ref state.ipfnR;

        int pcount2, pcount1, pcount0;

        pcount2 = state.pcount2; while (pcount2-- > 0)
        {
            pcount1 = state.pcount1; while (pcount1-- > 0)
            {
                lv = lm[lpx];
                lpx--;
                rv = Prim.ToDouble(rm[rpx]);
                rpx--;

                ipfnR = true;

                lb = Num.qctcomp(lv, rv, ct) > 0;
                pcount0 = state.pcount0; do
                {
                    rb = lb;
                    lv = lm[lpx];
                    lpx--;
                    // Each inner step consumes one new element from both operands.
                    rv = Prim.ToDouble(rm[rpx]);
                    rpx--;

                    ipfnR = true;

                    lb = Num.qctcomp(lv, rv, ct) > 0;
                    bool be = lb;
                    bool e = rb;

                    ipfnR = false;

                    // Fold step acc = new & !acc, as in ScexFn179.
                    lb = be & !e;

                } while (--pcount0 > 0);

                zb[zpx] = lb;
                zpx--;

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
    /// Folding variant with an int right operand: left steps back by one, while right and result
    /// move by inc1 + 1.
    /// </summary>
    internal static void ScexFn193(ScexState state)
    {

        Apl apl = state.Apl;
        double ct = apl.QuadCT;

        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px,
            rinc1 = rfcs.inc1 + 1, zinc1 = zfcs.inc1 + 1,
            rinc2 = rfcs.inc2, zinc2 = zfcs.inc2,
            linc3 = lfcs.inc3, rinc3 = rfcs.inc3;

        double[] lm = lfcs.d;
        int[] rm = rfcs.i;
        BoolArray zb = zfcs.b;
        double lv, rv;
        bool lb, rb;


        ref bool ipfnR = ref state.ipfnR;
        int pcount2, pcount1, pcount0;

        pcount2 = state.pcount2; while (pcount2-- > 0)
        {
            pcount1 = state.pcount1; while (pcount1-- > 0)
            {
                lv = lm[lpx];
                lpx--;
                rv = Prim.ToDouble(rm[rpx]);
                // The right cursor takes inc1 + 1 per read here and in the loop, plus inc2 after
                // each stored bit.
                rpx += rinc1;

                ipfnR = true;

                lb = Num.qctcomp(lv, rv, ct) > 0;
                pcount0 = state.pcount0; do
                {
                    rb = lb;
                    lv = lm[lpx];
                    lpx--;
                    rv = Prim.ToDouble(rm[rpx]);
                    rpx += rinc1;

                    ipfnR = true;

                    lb = Num.qctcomp(lv, rv, ct) > 0;
                    bool e = lb;
                    bool b = rb;

                    ipfnR = false;

                    // Fold step acc = new & !acc. With comparisons true, true and pcount0 = 1:
                    // seed true, then true & !true = false is stored.
                    lb = e & !b;

                } while (--pcount0 > 0);

                zb[zpx] = lb;
                zpx += zinc1;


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
    /// Folding variant for two double operands: left steps back by one per read, while the right
    /// cursor stays fixed within each group.
    /// </summary>
    internal static void ScexFn194(ScexState state)
    {

        Apl apl = state.Apl;
        double ct = apl.QuadCT;

        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px,
            rinc2 = rfcs.inc2, zinc2 = zfcs.inc2,
            linc3 = lfcs.inc3, rinc3 = rfcs.inc3;

        double[] lm = lfcs.d;
        double[] rm = rfcs.d;
        BoolArray zb = zfcs.b;
        double lv, rv;
        bool lb, rb;

        ref bool ipfnR = ref state.ipfnR;

        int pcount2, pcount1, pcount0;

        pcount2 = state.pcount2; while (pcount2-- > 0)
        {
            pcount1 = state.pcount1; while (pcount1-- > 0)
            {
                lv = lm[lpx];
                lpx--;
                // rpx does not move within the group, so every comparison in it uses this same
                // right value.
                rv = rm[rpx];

                ipfnR = true;

                lb = Num.qctcomp(lv, rv, ct) > 0;
                pcount0 = state.pcount0; do
                {
                    rb = lb;
                    lv = lm[lpx];
                    lpx--;
                    rv = rm[rpx];

                    ipfnR = true;

                    lb = Num.qctcomp(lv, rv, ct) > 0;
                    bool e = lb;
                    bool b = rb;

                    ipfnR = false;

                    // Fold step acc = new & !acc, where e is the new comparison and b is the
                    // previous accumulator.
                    lb = e & !b;

                } while (--pcount0 > 0);

                zb[zpx] = lb;
                zpx--;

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
    /// Folding variant for two double operands: both cursors step back by one per read, and the
    /// result cursor steps back by one per stored bit.
    /// </summary>
    internal static void ScexFn195(ScexState state)
    {

        Apl apl = state.Apl;
        double ct = apl.QuadCT;

        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px,
            rinc2 = rfcs.inc2, zinc2 = zfcs.inc2,
            linc3 = lfcs.inc3, rinc3 = rfcs.inc3;

        double[] lm = lfcs.d;
        double[] rm = rfcs.d;
        BoolArray zb = zfcs.b;
        double lv, rv;
        bool lb, rb;

        ref bool ipfnR = ref state.ipfnR;

        int pcount2, pcount1, pcount0;

        pcount2 = state.pcount2; while (pcount2-- > 0)
        {
            pcount1 = state.pcount1; while (pcount1-- > 0)
            {
                lv = lm[lpx];
                lpx--;
                rv = rm[rpx];
                rpx--;

                ipfnR = true;

                lb = Num.qctcomp(lv, rv, ct) > 0;
                pcount0 = state.pcount0; do
                {
                    rb = lb;
                    lv = lm[lpx];
                    lpx--;
                    rv = rm[rpx];
                    rpx--;

                    ipfnR = true;

                    lb = Num.qctcomp(lv, rv, ct) > 0;
                    bool be = lb;
                    bool e = rb;

                    ipfnR = false;

                    // Fold step acc = new & !acc, as in ScexFn179.
                    lb = be & !e;

                } while (--pcount0 > 0);

                zb[zpx] = lb;
                zpx--;

                // An early return here leaves lfcs, rfcs and zfcs with their entry px values.
                if (apl.DATTN()) return;
                rpx += rinc2;
            }
            lpx += linc3;
            rpx += rinc3;
            zpx += zinc2;
        }

        // After a full run, the cursors are written back so that the ScexFcs objects point past
        // the elements this call used.
        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }



};
