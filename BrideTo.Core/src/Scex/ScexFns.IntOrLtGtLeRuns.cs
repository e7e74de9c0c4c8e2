/*
 * Computes a boolean result array where each element is the OR of a run of element-wise
 * comparisons between an integer left operand and a right operand that is double, boolean or
 * integer. Double right operands are compared through Num.qctcomp with the tolerance QuadCT, and
 * boolean and integer ones with plain integer operators. Each method copies the current positions
 * and step sizes out of state.lfcs, state.rfcs and state.zfcs. It walks three nested counts taken
 * from state.pcount2, pcount1 and pcount0, and on normal completion stores the advanced positions
 * back into the same px fields. The methods differ only in the comparison (less than, greater
 * than, less than or equal) and in how the right and result positions move within a run: held
 * fixed, stepped down by one, or stepped by inc1 + 1. After every result bit apl.DATTN() is
 * polled, and a true answer ends the method at once.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex;

public partial class ScexFns
{
    // ---------------------------------------------------------------
    // Functions 742-758
    // ---------------------------------------------------------------

    internal static void ScexFn742(ScexState state)
    {
        // Less-than reduction with an integer left and a double right. Left and right both step
        // down by one element per comparison, and the result steps down by one per bit.
        Apl apl = state.Apl;
        // QuadCT is copied into a local once, so every comparison in this call uses the same
        // tolerance.
        double QuadCT = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;

        // Positions live in locals for the whole run and are stored back only at the end, so until
        // then the fcs objects still show their entry values.
        int lpx = lfcs.px;
        int rpx = rfcs.px;
        int zpx = zfcs.px;

        // rinc2 is added to the right position after every result bit. rinc3, linc3 and zinc2 are
        // added once per block of pcount1 bits, and left gets no per-bit step besides its own
        // decrements.
        int rinc2 = rfcs.inc2;
        int zinc2 = zfcs.inc2;
        int linc3 = lfcs.inc3;
        int rinc3 = rfcs.inc3;

        int[] li = lfcs.i;
        double[] rd = rfcs.d;
        BoolArray zb = zfcs.b;

        // ipfnR aliases the field in state, so each assignment below is visible through state at
        // once rather than only after the method returns.
        ref bool ipfnR = ref state.ipfnR;

        // If pcount2 is zero or less, nothing is read or written and the positions go back
        // unchanged. If only pcount1 is, no bits are written, but the block-end steps are still
        // added pcount2 times.
        for (int pc3 = state.pcount2 - 1; pc3 >= 0; pc3--)
        {
            for (int pc2 = state.pcount1 - 1; pc2 >= 0; pc2--)
            {
                // The first pair of each run seeds r1 outside the do-while, so a run compares one
                // more pair than the loop count. With pcount0 = 3, each result bit is the OR of 4
                // comparisons and left drops by 4.
                double lv = Prim.ToDouble(li[lpx]);
                lpx--;
                double rv = rd[rpx];
                rpx--;
                // ipfnR is set before each comparison and cleared only after a looped comparison
                // has been folded into r1, so it is still true when control enters the do-while.
                ipfnR = true;
                // The left int has already been widened to double. Only the sign of qctcomp is
                // used here, and a negative value counts as left below right.
                bool r1 = Num.qctcomp(lv, rv, QuadCT) < 0;

                // The do-while body runs at least once, so pcount0 = 0 and pcount0 = 1 both give 2
                // comparisons per bit.
                int pc1 = state.pcount0;
                do
                {
                    bool r2;
                    lv = Prim.ToDouble(li[lpx]);
                    lpx--;
                    rv = rd[rpx];
                    rpx--;
                    ipfnR = true;
                    bool rr = Num.qctcomp(lv, rv, QuadCT) < 0;
                    r2 = rr;
                    bool r1s = r1;
                    ipfnR = false;
                    // The non-short-circuit | means every pair is still read, and every position
                    // still moves, after r1 is already true. The positions after a run therefore
                    // never depend on the data.
                    bool res = r2 | r1s;
                    r1 = res;
                }
                while (--pc1 > 0);

                // Worked example with pcount0 = 1, rpx = 10 and rinc2 = 5: the run reads rd[10]
                // and rd[9], rpx ends at 8, and the step below makes it 13 before the next run.
                zb[zpx] = r1;
                zpx--;

                // Returning here skips the write-back at the end. lfcs, rfcs and zfcs keep their
                // entry positions, while zb already holds the bits written so far.
                if (apl.DATTN())
                    return;

                rpx += rinc2;
            }
            // At the end of a block, left and right add their own inc3, but the result adds zinc2.
            lpx += linc3;
            rpx += rinc3;
            zpx += zinc2;
        }

        // These stores are the only place the advanced positions leave the method.
        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    internal static void ScexFn743(ScexState state)
    {
        // Same less-than reduction as ScexFn742, except that the right position moves by inc1 + 1
        // per comparison and the result by inc1 + 1 per bit.
        Apl apl = state.Apl;
        double QuadCT = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;

        int lpx = lfcs.px;
        int rpx = rfcs.px;
        int zpx = zfcs.px;

        // The + 1 is folded in once here. With rfcs.inc1 = 2 the right position moves 3 per
        // comparison, with inc1 = -1 it stays on one element, and with inc1 = -2 it steps down
        // like ScexFn742.
        int rinc1 = rfcs.inc1 + 1;
        int zinc1 = zfcs.inc1 + 1;
        int rinc2 = rfcs.inc2;
        int zinc2 = zfcs.inc2;
        int linc3 = lfcs.inc3;
        int rinc3 = rfcs.inc3;

        int[] li = lfcs.i;
        double[] rd = rfcs.d;
        BoolArray zb = zfcs.b;

        ref bool ipfnR = ref state.ipfnR;

        for (int pc3 = state.pcount2 - 1; pc3 >= 0; pc3--)
        {
            for (int pc2 = state.pcount1 - 1; pc2 >= 0; pc2--)
            {
                double lv = Prim.ToDouble(li[lpx]);
                lpx--;
                double rv = rd[rpx];
                // The seeding comparison advances right too, so with pcount0 = 2 a run moves it by
                // 3 × rinc1 before rinc2 is added.
                rpx += rinc1;
                ipfnR = true;
                bool r1 = Num.qctcomp(lv, rv, QuadCT) < 0;

                int pc1 = state.pcount0;
                do
                {
                    bool r2;
                    lv = Prim.ToDouble(li[lpx]);
                    lpx--;
                    rv = rd[rpx];
                    rpx += rinc1;
                    ipfnR = true;
                    bool rr = Num.qctcomp(lv, rv, QuadCT) < 0;
                    r2 = rr;
                    bool r1s = r1;
                    ipfnR = false;
                    bool res = r2 | r1s;
                    r1 = res;
                }
                while (--pc1 > 0);

                zb[zpx] = r1;
                // Within a block the result moves by zinc1 between bits. zinc2 is added only after
                // pcount1 bits.
                zpx += zinc1;

                // As in ScexFn742, an early return leaves all three px fields at their entry
                // values.
                if (apl.DATTN())
                    return;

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

    internal static void ScexFn744(ScexState state)
    {
        // Greater-than reduction with an integer left and a boolean right. No QuadCT is read
        // because both sides are compared as plain ints.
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

        int[] li = lfcs.i;
        BoolArray rb = rfcs.b;
        BoolArray zb = zfcs.b;

        ref bool ipfnR = ref state.ipfnR;

        for (int pc3 = state.pcount2 - 1; pc3 >= 0; pc3--)
        {
            for (int pc2 = state.pcount1 - 1; pc2 >= 0; pc2--)
            {
                int lv = li[lpx];
                lpx--;
                // The right position does not move inside the run, so one boolean is compared
                // against pcount0 + 1 left elements (at least 2). Only rinc2 moves it to the next
                // element.
                int rv = Prim.ToInt(rb[rpx]);
                ipfnR = true;
                // Prim.ToInt turns the boolean element into an int, so this is an exact integer
                // comparison with no tolerance.
                bool r1 = lv > rv;

                int pc1 = state.pcount0;
                do
                {
                    bool r2;
                    lv = li[lpx];
                    lpx--;
                    rv = Prim.ToInt(rb[rpx]);
                    ipfnR = true;
                    bool rr = lv > rv;
                    r2 = rr;
                    bool r1s = r1;
                    ipfnR = false;
                    bool res = r2 | r1s;
                    r1 = res;
                }
                while (--pc1 > 0);

                zb[zpx] = r1;
                zpx--;

                if (apl.DATTN())
                    return;

                // Because right stayed put during the run, rinc2 here is the full distance to the
                // right element used by the next bit.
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

    internal static void ScexFn745(ScexState state)
    {
        // Same greater-than reduction with a boolean right as ScexFn744, but the right position
        // steps down by one alongside left, so the pairs line up element by element.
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

        int[] li = lfcs.i;
        BoolArray rb = rfcs.b;
        BoolArray zb = zfcs.b;

        ref bool ipfnR = ref state.ipfnR;

        for (int pc3 = state.pcount2 - 1; pc3 >= 0; pc3--)
        {
            for (int pc2 = state.pcount1 - 1; pc2 >= 0; pc2--)
            {
                int lv = li[lpx];
                lpx--;
                int rv = Prim.ToInt(rb[rpx]);
                // Right moves down in step with left, so each looped comparison reads a fresh
                // boolean.
                rpx--;
                ipfnR = true;
                bool r1 = lv > rv;

                int pc1 = state.pcount0;
                do
                {
                    bool r2;
                    lv = li[lpx];
                    lpx--;
                    rv = Prim.ToInt(rb[rpx]);
                    rpx--;
                    ipfnR = true;
                    bool rr = lv > rv;
                    r2 = rr;
                    bool r1s = r1;
                    ipfnR = false;
                    bool res = r2 | r1s;
                    r1 = res;
                }
                while (--pc1 > 0);

                zb[zpx] = r1;
                zpx--;

                if (apl.DATTN())
                    return;

                // After a run with pcount0 = 2, right has already dropped by 3, and rinc2 is added
                // to that lowered position, not to where the run began.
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

    internal static void ScexFn746(ScexState state)
    {
        // Greater-than with a boolean right whose position moves by inc1 + 1 per comparison; the
        // result also moves by inc1 + 1 per bit.
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;

        int lpx = lfcs.px;
        int rpx = rfcs.px;
        int zpx = zfcs.px;

        // rinc1 and zinc1 take the raw inc1 values plus one. For example, zfcs.inc1 = 0 makes the
        // result advance one bit upward per run.
        int rinc1 = rfcs.inc1 + 1;
        int zinc1 = zfcs.inc1 + 1;
        int rinc2 = rfcs.inc2;
        int zinc2 = zfcs.inc2;
        int linc3 = lfcs.inc3;
        int rinc3 = rfcs.inc3;

        int[] li = lfcs.i;
        BoolArray rb = rfcs.b;
        BoolArray zb = zfcs.b;

        ref bool ipfnR = ref state.ipfnR;

        for (int pc3 = state.pcount2 - 1; pc3 >= 0; pc3--)
        {
            for (int pc2 = state.pcount1 - 1; pc2 >= 0; pc2--)
            {
                int lv = li[lpx];
                lpx--;
                int rv = Prim.ToInt(rb[rpx]);
                rpx += rinc1;
                ipfnR = true;
                bool r1 = lv > rv;

                int pc1 = state.pcount0;
                do
                {
                    bool r2;
                    lv = li[lpx];
                    lpx--;
                    rv = Prim.ToInt(rb[rpx]);
                    rpx += rinc1;
                    ipfnR = true;
                    bool rr = lv > rv;
                    r2 = rr;
                    bool r1s = r1;
                    ipfnR = false;
                    bool res = r2 | r1s;
                    r1 = res;
                }
                while (--pc1 > 0);

                zb[zpx] = r1;
                // The result moves by zinc1 here instead of stepping down, so the order in which
                // bits fill zb follows zfcs.inc1.
                zpx += zinc1;

                if (apl.DATTN())
                    return;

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

    internal static void ScexFn747(ScexState state)
    {
        // Greater-than reduction with both sides integer, read straight from lfcs.i and rfcs.i;
        // right is held on one element per run.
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

        int[] li = lfcs.i;
        int[] ri = rfcs.i;
        BoolArray zb = zfcs.b;

        ref bool ipfnR = ref state.ipfnR;

        for (int pc3 = state.pcount2 - 1; pc3 >= 0; pc3--)
        {
            for (int pc2 = state.pcount1 - 1; pc2 >= 0; pc2--)
            {
                int lv = li[lpx];
                lpx--;
                // The same ri element is reread on every comparison of the run, because nothing
                // inside the run moves rpx.
                int rv = ri[rpx];
                ipfnR = true;
                // Worked example with a fixed rv of 3 and left values 1 and 5: 1 > 3 is false, 5 >
                // 3 is true, so the bit is true.
                bool r1 = lv > rv;

                int pc1 = state.pcount0;
                do
                {
                    bool r2;
                    lv = li[lpx];
                    lpx--;
                    rv = ri[rpx];
                    ipfnR = true;
                    bool rr = lv > rv;
                    r2 = rr;
                    bool r1s = r1;
                    ipfnR = false;
                    bool res = r2 | r1s;
                    r1 = res;
                }
                while (--pc1 > 0);

                zb[zpx] = r1;
                zpx--;

                if (apl.DATTN())
                    return;

                // rinc2 is the whole per-bit move for right in this fixed-right form.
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

    internal static void ScexFn748(ScexState state)
    {
        // Greater-than with both sides integer, where the right position steps down by one
        // together with left.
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

        int[] li = lfcs.i;
        int[] ri = rfcs.i;
        BoolArray zb = zfcs.b;

        ref bool ipfnR = ref state.ipfnR;

        for (int pc3 = state.pcount2 - 1; pc3 >= 0; pc3--)
        {
            for (int pc2 = state.pcount1 - 1; pc2 >= 0; pc2--)
            {
                int lv = li[lpx];
                lpx--;
                int rv = ri[rpx];
                // Both positions now drop by one per comparison, so with pcount0 = 1 each falls by
                // 2 during the run.
                rpx--;
                ipfnR = true;
                bool r1 = lv > rv;

                int pc1 = state.pcount0;
                do
                {
                    bool r2;
                    lv = li[lpx];
                    lpx--;
                    rv = ri[rpx];
                    rpx--;
                    ipfnR = true;
                    bool rr = lv > rv;
                    r2 = rr;
                    bool r1s = r1;
                    ipfnR = false;
                    bool res = r2 | r1s;
                    r1 = res;
                }
                while (--pc1 > 0);

                zb[zpx] = r1;
                zpx--;

                if (apl.DATTN())
                    return;

                // The next run starts from the lowered right position plus rinc2.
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

    internal static void ScexFn749(ScexState state)
    {
        // Greater-than with both sides integer, where right moves by inc1 + 1 per comparison and
        // the result by inc1 + 1 per bit.
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;

        int lpx = lfcs.px;
        int rpx = rfcs.px;
        int zpx = zfcs.px;

        // With rfcs.inc1 = 4, each comparison moves right by 5, while left still moves down by
        // one.
        int rinc1 = rfcs.inc1 + 1;
        int zinc1 = zfcs.inc1 + 1;
        int rinc2 = rfcs.inc2;
        int zinc2 = zfcs.inc2;
        int linc3 = lfcs.inc3;
        int rinc3 = rfcs.inc3;

        int[] li = lfcs.i;
        int[] ri = rfcs.i;
        BoolArray zb = zfcs.b;

        ref bool ipfnR = ref state.ipfnR;

        for (int pc3 = state.pcount2 - 1; pc3 >= 0; pc3--)
        {
            for (int pc2 = state.pcount1 - 1; pc2 >= 0; pc2--)
            {
                int lv = li[lpx];
                lpx--;
                int rv = ri[rpx];
                // The seeding read also applies rinc1, so a run of pcount0 + 1 comparisons moves
                // right by that many rinc1 steps.
                rpx += rinc1;
                ipfnR = true;
                bool r1 = lv > rv;

                int pc1 = state.pcount0;
                do
                {
                    bool r2;
                    lv = li[lpx];
                    lpx--;
                    rv = ri[rpx];
                    rpx += rinc1;
                    ipfnR = true;
                    bool rr = lv > rv;
                    r2 = rr;
                    bool r1s = r1;
                    ipfnR = false;
                    bool res = r2 | r1s;
                    r1 = res;
                }
                while (--pc1 > 0);

                zb[zpx] = r1;
                // The result steps by zinc1 per bit; zinc2 is added only at block end.
                zpx += zinc1;

                if (apl.DATTN())
                    return;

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

    internal static void ScexFn750(ScexState state)
    {
        // Tolerant greater-than reduction with an integer left and a double right; the right
        // element is held fixed within each run.
        Apl apl = state.Apl;
        double QuadCT = apl.QuadCT;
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

        int[] li = lfcs.i;
        double[] rd = rfcs.d;
        BoolArray zb = zfcs.b;

        ref bool ipfnR = ref state.ipfnR;

        for (int pc3 = state.pcount2 - 1; pc3 >= 0; pc3--)
        {
            for (int pc2 = state.pcount1 - 1; pc2 >= 0; pc2--)
            {
                double lv = Prim.ToDouble(li[lpx]);
                lpx--;
                double rv = rd[rpx];
                ipfnR = true;
                // Only a positive sign from qctcomp counts as true. The left int is widened to
                // double first, as in the less-than forms.
                bool r1 = Num.qctcomp(lv, rv, QuadCT) > 0;

                int pc1 = state.pcount0;
                do
                {
                    bool r2;
                    lv = Prim.ToDouble(li[lpx]);
                    lpx--;
                    rv = rd[rpx];
                    ipfnR = true;
                    bool rr = Num.qctcomp(lv, rv, QuadCT) > 0;
                    r2 = rr;
                    bool r1s = r1;
                    ipfnR = false;
                    bool res = r2 | r1s;
                    r1 = res;
                }
                while (--pc1 > 0);

                zb[zpx] = r1;
                zpx--;

                if (apl.DATTN())
                    return;

                // Right did not move during the run, so rinc2 alone carries it to the next bit's
                // element.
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

    internal static void ScexFn751(ScexState state)
    {
        // Tolerant greater-than with a double right that steps down by one along with left.
        Apl apl = state.Apl;
        double QuadCT = apl.QuadCT;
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

        int[] li = lfcs.i;
        double[] rd = rfcs.d;
        BoolArray zb = zfcs.b;

        ref bool ipfnR = ref state.ipfnR;

        for (int pc3 = state.pcount2 - 1; pc3 >= 0; pc3--)
        {
            for (int pc2 = state.pcount1 - 1; pc2 >= 0; pc2--)
            {
                double lv = Prim.ToDouble(li[lpx]);
                lpx--;
                double rv = rd[rpx];
                // Each seeding and looped comparison lowers rpx, so a run of 3 pairs leaves it 3
                // below its start.
                rpx--;
                ipfnR = true;
                bool r1 = Num.qctcomp(lv, rv, QuadCT) > 0;

                int pc1 = state.pcount0;
                do
                {
                    bool r2;
                    lv = Prim.ToDouble(li[lpx]);
                    lpx--;
                    rv = rd[rpx];
                    rpx--;
                    ipfnR = true;
                    bool rr = Num.qctcomp(lv, rv, QuadCT) > 0;
                    r2 = rr;
                    bool r1s = r1;
                    ipfnR = false;
                    bool res = r2 | r1s;
                    r1 = res;
                }
                while (--pc1 > 0);

                zb[zpx] = r1;
                zpx--;

                if (apl.DATTN())
                    return;

                // rinc2 is added after that drop, as in ScexFn742.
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

    internal static void ScexFn752(ScexState state)
    {
        // Tolerant greater-than with a double right moving by inc1 + 1 per comparison and the
        // result moving by inc1 + 1 per bit.
        Apl apl = state.Apl;
        double QuadCT = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;

        int lpx = lfcs.px;
        int rpx = rfcs.px;
        int zpx = zfcs.px;

        // The + 1 turns inc1 into the actual move. inc1 = -1 gives a move of 0, which reads the
        // same rd element for the whole run.
        int rinc1 = rfcs.inc1 + 1;
        int zinc1 = zfcs.inc1 + 1;
        int rinc2 = rfcs.inc2;
        int zinc2 = zfcs.inc2;
        int linc3 = lfcs.inc3;
        int rinc3 = rfcs.inc3;

        int[] li = lfcs.i;
        double[] rd = rfcs.d;
        BoolArray zb = zfcs.b;

        ref bool ipfnR = ref state.ipfnR;

        for (int pc3 = state.pcount2 - 1; pc3 >= 0; pc3--)
        {
            for (int pc2 = state.pcount1 - 1; pc2 >= 0; pc2--)
            {
                double lv = Prim.ToDouble(li[lpx]);
                lpx--;
                double rv = rd[rpx];
                // The seeding comparison applies rinc1 as well, so no pair is skipped between the
                // seed and the loop.
                rpx += rinc1;
                ipfnR = true;
                bool r1 = Num.qctcomp(lv, rv, QuadCT) > 0;

                int pc1 = state.pcount0;
                do
                {
                    bool r2;
                    lv = Prim.ToDouble(li[lpx]);
                    lpx--;
                    rv = rd[rpx];
                    rpx += rinc1;
                    ipfnR = true;
                    bool rr = Num.qctcomp(lv, rv, QuadCT) > 0;
                    r2 = rr;
                    bool r1s = r1;
                    ipfnR = false;
                    bool res = r2 | r1s;
                    r1 = res;
                }
                while (--pc1 > 0);

                zb[zpx] = r1;
                // The result moves by zinc1 per bit rather than one down.
                zpx += zinc1;

                if (apl.DATTN())
                    return;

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

    internal static void ScexFn753(ScexState state)
    {
        // Less-or-equal reduction with an integer left and a boolean right held fixed within a
        // run.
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

        int[] li = lfcs.i;
        BoolArray rb = rfcs.b;
        BoolArray zb = zfcs.b;

        ref bool ipfnR = ref state.ipfnR;

        for (int pc3 = state.pcount2 - 1; pc3 >= 0; pc3--)
        {
            for (int pc2 = state.pcount1 - 1; pc2 >= 0; pc2--)
            {
                int lv = li[lpx];
                lpx--;
                int rv = Prim.ToInt(rb[rpx]);
                ipfnR = true;
                // Worked example with left 0 and a true right element, which Prim.ToInt makes 1: 0
                // <= 1, so the seed is true and the bit ends true whatever the other pairs give.
                bool r1 = lv <= rv;

                int pc1 = state.pcount0;
                do
                {
                    bool r2;
                    lv = li[lpx];
                    lpx--;
                    rv = Prim.ToInt(rb[rpx]);
                    ipfnR = true;
                    bool rr = lv <= rv;
                    r2 = rr;
                    bool r1s = r1;
                    ipfnR = false;
                    bool res = r2 | r1s;
                    r1 = res;
                }
                while (--pc1 > 0);

                zb[zpx] = r1;
                zpx--;

                if (apl.DATTN())
                    return;

                // rinc2 moves the fixed right element on to the next bit's element.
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

    internal static void ScexFn754(ScexState state)
    {
        // Less-or-equal with a boolean right that steps down by one with left.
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

        int[] li = lfcs.i;
        BoolArray rb = rfcs.b;
        BoolArray zb = zfcs.b;

        ref bool ipfnR = ref state.ipfnR;

        for (int pc3 = state.pcount2 - 1; pc3 >= 0; pc3--)
        {
            for (int pc2 = state.pcount1 - 1; pc2 >= 0; pc2--)
            {
                int lv = li[lpx];
                lpx--;
                int rv = Prim.ToInt(rb[rpx]);
                // Right moves down per comparison, pairing each left element with its own boolean.
                rpx--;
                ipfnR = true;
                bool r1 = lv <= rv;

                int pc1 = state.pcount0;
                do
                {
                    bool r2;
                    lv = li[lpx];
                    lpx--;
                    rv = Prim.ToInt(rb[rpx]);
                    rpx--;
                    ipfnR = true;
                    bool rr = lv <= rv;
                    r2 = rr;
                    bool r1s = r1;
                    ipfnR = false;
                    bool res = r2 | r1s;
                    r1 = res;
                }
                while (--pc1 > 0);

                zb[zpx] = r1;
                zpx--;

                if (apl.DATTN())
                    return;

                // rinc2 is added to the right position left after the run's decrements.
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

    internal static void ScexFn755(ScexState state)
    {
        // Less-or-equal with a boolean right moving by inc1 + 1 per comparison and the result
        // moving by inc1 + 1 per bit.
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;

        int lpx = lfcs.px;
        int rpx = rfcs.px;
        int zpx = zfcs.px;

        // rinc1 = inc1 + 1. For example, rfcs.inc1 = 1 gives 2, so every other boolean is read.
        int rinc1 = rfcs.inc1 + 1;
        int zinc1 = zfcs.inc1 + 1;
        int rinc2 = rfcs.inc2;
        int zinc2 = zfcs.inc2;
        int linc3 = lfcs.inc3;
        int rinc3 = rfcs.inc3;

        int[] li = lfcs.i;
        BoolArray rb = rfcs.b;
        BoolArray zb = zfcs.b;

        ref bool ipfnR = ref state.ipfnR;

        for (int pc3 = state.pcount2 - 1; pc3 >= 0; pc3--)
        {
            for (int pc2 = state.pcount1 - 1; pc2 >= 0; pc2--)
            {
                int lv = li[lpx];
                lpx--;
                int rv = Prim.ToInt(rb[rpx]);
                rpx += rinc1;
                ipfnR = true;
                // Exact integer comparison after Prim.ToInt, with no tolerance involved.
                bool r1 = lv <= rv;

                int pc1 = state.pcount0;
                do
                {
                    bool r2;
                    lv = li[lpx];
                    lpx--;
                    rv = Prim.ToInt(rb[rpx]);
                    rpx += rinc1;
                    ipfnR = true;
                    bool rr = lv <= rv;
                    r2 = rr;
                    bool r1s = r1;
                    ipfnR = false;
                    bool res = r2 | r1s;
                    r1 = res;
                }
                while (--pc1 > 0);

                zb[zpx] = r1;
                // The result advances by zinc1 between bits of a block.
                zpx += zinc1;

                if (apl.DATTN())
                    return;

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

    internal static void ScexFn756(ScexState state)
    {
        // Less-or-equal reduction with both sides integer, with right held on one element per run.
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

        int[] li = lfcs.i;
        int[] ri = rfcs.i;
        BoolArray zb = zfcs.b;

        ref bool ipfnR = ref state.ipfnR;

        for (int pc3 = state.pcount2 - 1; pc3 >= 0; pc3--)
        {
            for (int pc2 = state.pcount1 - 1; pc2 >= 0; pc2--)
            {
                int lv = li[lpx];
                lpx--;
                // rpx does not change inside the run, so the same right int is compared against
                // every left element of the run.
                int rv = ri[rpx];
                ipfnR = true;
                bool r1 = lv <= rv;

                int pc1 = state.pcount0;
                do
                {
                    bool r2;
                    lv = li[lpx];
                    lpx--;
                    rv = ri[rpx];
                    ipfnR = true;
                    bool rr = lv <= rv;
                    r2 = rr;
                    bool r1s = r1;
                    ipfnR = false;
                    bool res = r2 | r1s;
                    r1 = res;
                }
                while (--pc1 > 0);

                zb[zpx] = r1;
                zpx--;

                if (apl.DATTN())
                    return;

                // rinc2 alone moves right between bits here.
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

    internal static void ScexFn757(ScexState state)
    {
        // Less-or-equal with both sides integer, with right stepping down by one alongside left.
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

        int[] li = lfcs.i;
        int[] ri = rfcs.i;
        BoolArray zb = zfcs.b;

        ref bool ipfnR = ref state.ipfnR;

        for (int pc3 = state.pcount2 - 1; pc3 >= 0; pc3--)
        {
            for (int pc2 = state.pcount1 - 1; pc2 >= 0; pc2--)
            {
                int lv = li[lpx];
                lpx--;
                int rv = ri[rpx];
                // Right drops by one per comparison, so with pcount0 = 0 it falls by 2 per run,
                // because the do-while always runs once.
                rpx--;
                ipfnR = true;
                bool r1 = lv <= rv;

                int pc1 = state.pcount0;
                do
                {
                    bool r2;
                    lv = li[lpx];
                    lpx--;
                    rv = ri[rpx];
                    rpx--;
                    ipfnR = true;
                    bool rr = lv <= rv;
                    r2 = rr;
                    bool r1s = r1;
                    ipfnR = false;
                    bool res = r2 | r1s;
                    r1 = res;
                }
                while (--pc1 > 0);

                zb[zpx] = r1;
                zpx--;

                if (apl.DATTN())
                    return;

                // rinc2 is applied to the lowered right position.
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

    internal static void ScexFn758(ScexState state)
    {
        // Less-or-equal with both sides integer, with right moving by inc1 + 1 per comparison and
        // the result by inc1 + 1 per bit.
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;

        int lpx = lfcs.px;
        int rpx = rfcs.px;
        int zpx = zfcs.px;

        // The raw inc1 values get + 1 here, so inc1 = -2 reproduces the step-down-by-one movement
        // of ScexFn757.
        int rinc1 = rfcs.inc1 + 1;
        int zinc1 = zfcs.inc1 + 1;
        int rinc2 = rfcs.inc2;
        int zinc2 = zfcs.inc2;
        int linc3 = lfcs.inc3;
        int rinc3 = rfcs.inc3;

        int[] li = lfcs.i;
        int[] ri = rfcs.i;
        BoolArray zb = zfcs.b;

        ref bool ipfnR = ref state.ipfnR;

        for (int pc3 = state.pcount2 - 1; pc3 >= 0; pc3--)
        {
            for (int pc2 = state.pcount1 - 1; pc2 >= 0; pc2--)
            {
                int lv = li[lpx];
                lpx--;
                int rv = ri[rpx];
                // The seeding read advances right by rinc1 before the do-while begins.
                rpx += rinc1;
                ipfnR = true;
                bool r1 = lv <= rv;

                int pc1 = state.pcount0;
                do
                {
                    bool r2;
                    lv = li[lpx];
                    lpx--;
                    rv = ri[rpx];
                    rpx += rinc1;
                    ipfnR = true;
                    bool rr = lv <= rv;
                    r2 = rr;
                    bool r1s = r1;
                    ipfnR = false;
                    bool res = r2 | r1s;
                    r1 = res;
                }
                while (--pc1 > 0);

                zb[zpx] = r1;
                // The result moves by zinc1 per bit; zinc2 comes only at block end.
                zpx += zinc1;

                if (apl.DATTN())
                    return;

                rpx += rinc2;
            }
            lpx += linc3;
            rpx += rinc3;
            zpx += zinc2;
        }

        // Reached only when DATTN never returned true; the positions stored here are the ones
        // after the last block.
        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }
}
