/*
 * Implements element-wise greater-than kernels that read a left and a right operand through the
 * cursor records in ScexState and write boolean flags into the result's BoolArray. Each method
 * copies the px positions and inc values from lfcs, rfcs and zfcs, then walks three nested counts:
 * pcount2 outer passes, pcount1 flags per pass, and, in the folding variants, pcount0 extra
 * comparisons per flag. The variants differ in operand element types (int, double, boolean), in
 * whether each cursor moves backward by one, forward by inc1+1, or not at all between elements,
 * and in whether several comparisons are folded into one flag. Pairs involving a double are
 * compared through Num.qctcomp with the tolerance from apl.QuadCT, while int and boolean pairs use
 * a plain int greater-than. After every stored flag apl.DATTN() is checked and can end the call
 * early; otherwise the advanced positions are written back to each px.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex;

public partial class ScexFns {
    /// <summary>
    /// Compares int with int and folds the results. The left position stays fixed for a whole pass
    /// while the right moves forward by rfcs.inc1+1 per comparison and the result by zfcs.inc1+1
    /// per flag. Each flag folds pcount0+1 comparisons of one left value against successive right
    /// values. Example: left 5 against rights 3, 4, 9 with pcount0=2 compares T, T, F; the fold
    /// gives T, then T&amp;!T=F, then F&amp;!F=F, so F is stored.
    /// </summary>
    internal static void ScexFn162(ScexState state) {
        Apl apl         = state.Apl;

        ScexFcs lfcs    = state.lfcs;
        ScexFcs rfcs    = state.rfcs;
        ScexFcs zfcs    = state.zfcs;

        // These local cursors are advanced inside the loops and are copied back to the px fields
        // only after every count has run out.
        int lpx         = lfcs.px;
        int rpx         = rfcs.px;
        int zpx         = zfcs.px;

        // The per-element step is inc1+1, so an inc1 of 0 moves to the adjacent element and an
        // inc1 of 2 skips two elements.
        int rpxinc1     = rfcs.inc1 + 1;
        int zpxinc1     = zfcs.inc1 + 1;

        // The right operand uses rfcs.inc2 once per flag, but the result uses zfcs.inc2 only once
        // per outer pass.
        int rpxinc2     = rfcs.inc2;
        int zpxinc2     = zfcs.inc2;

        // The left operand has no per-element or per-flag step in this kernel. Only lfcs.inc3
        // moves it, between outer passes.
        int lpxinc3     = lfcs.inc3;
        int rpxinc3     = rfcs.inc3;

        int[] li = lfcs.i;
        int[] ri = rfcs.i;
        BoolArray zb = zfcs.b;

        bool rv;

        // Each outer pass ends by shifting left and right by their inc3 values and the result by
        // zfcs.inc2.
        int pCount2  = state.pcount2;
        while (pCount2-- > 0) {
            int pCount1  = state.pcount1;
            while (pCount1-- > 0) {
                int lpVal       = li[lpx];
                int rpVal       = ri[rpx];

                // The first comparison seeds the fold. Moving the right cursor here means the loop
                // body starts on the next right element.
                rpx         = rpx + rpxinc1;
                // state.ipfnR is set true just before each comparison. Inside the fold it goes
                // back to false once a combine step finishes.
                state.ipfnR = true;

                bool pred       = lpVal > rpVal;
                int pCount0     = state.pcount0;
                // Because this is a do-while, the body runs pcount0 times but at least once, even
                // when pcount0 is 0 or negative. For example, pcount0=2 gives two body passes and
                // three comparisons per flag.
                do {
                    bool prev       = pred;

                    lpVal           = li[lpx];
                    rpVal           = ri[rpx];

                    rpx             = rpx + rpxinc1;
                    state.ipfnR     = true;

                    pred            = lpVal > rpVal;
                    rv              = pred;

                    bool ialsp      = prev;
                    state.ipfnR     = false;

                    // The running value becomes true only when the new comparison holds and the
                    // previous running value was false. prev carries the folded value, not the raw
                    // previous comparison.
                    pred            = rv & !ialsp;
                } while (--pCount0 > 0);

                // Only the final folded value is stored; the intermediate values of the fold are
                // discarded.
                zb[zpx]             = pred;
                zpx                 = zpx + zpxinc1;

                // When this check is true the method returns before the write-back at the end. The
                // flags already stored stay in zb, but lfcs, rfcs and zfcs keep the px values they
                // had on entry.
                if (apl.DATTN()) {
                    return;
                }

                // This extra right offset between flags is applied only when the check above lets
                // the loop continue.
                rpx             = rpx + rpxinc2;
            }
            lpx             = lpx + lpxinc3;
            rpx             = rpx + rpxinc3;
            zpx             = zpx + zpxinc2;
        }

        // Reached only after all pcount2 passes finish; the caller then sees where each cursor
        // stopped.
        lfcs.px         = lpx;
        rfcs.px         = rpx;
        zfcs.px         = zpx;
    }

    /// <summary>
    /// Compares int with double, one comparison per flag, with no fold and no use of pcount0. Left,
    /// right and result all step backward by one per element, so each run is walked from its last
    /// position down. The int is widened to double, and the pair goes through Num.qctcomp with
    /// tolerance ct.
    /// </summary>
    internal static void ScexFn163(ScexState state) {
        Apl apl         = state.Apl;
        // The tolerance is copied into a local once per call, so every comparison in this call
        // uses the same value.
        double ct       = apl.QuadCT;

        ScexFcs lfcs    = state.lfcs;
        ScexFcs rfcs    = state.rfcs;
        ScexFcs zfcs    = state.zfcs;

        int lpx         = lfcs.px;
        int rpx         = rfcs.px;
        int zpx         = zfcs.px;

        int rpxinc2     = rfcs.inc2;
        int zpxinc2     = zfcs.inc2;

        int lpxinc3     = lfcs.inc3;
        int rpxinc3     = rfcs.inc3;

        int[] li = lfcs.i;
        double[] rd = rfcs.d;
        BoolArray zb = zfcs.b;

        bool rv;
        double lpVal;
        double rpVal;

        int pCount2  = state.pcount2;
        while (pCount2-- > 0) {
            int pCount1  = state.pcount1;
            while (pCount1-- > 0) {
                lpVal             = Prim.ToDouble(li[lpx]);
                // Cursors move downward. For example, px 4 with pcount1 3 visits positions 4, 3
                // and 2 in one pass.
                lpx               = lpx - 1;
                rpVal             = rd[rpx];
                rpx               = rpx - 1;

                // With no fold step in this kernel to reset it, ipfnR is left true after the last
                // element.
                state.ipfnR       = true;

                // Only a positive qctcomp result sets the flag; zero and negative results store
                // false.
                rv                = Num.qctcomp(lpVal, rpVal, ct) > 0;

                zb[zpx]           = rv;
                zpx               = zpx - 1;

                if (apl.DATTN()) {
                    return;
                }

                // After the backward steps, rfcs.inc2 adds the offset between consecutive right
                // runs before the next flag.
                rpx               = rpx + rpxinc2;
            }
            lpx               = lpx + lpxinc3;
            rpx               = rpx + rpxinc3;
            zpx               = zpx + zpxinc2;
        }

        lfcs.px           = lpx;
        rfcs.px           = rpx;
        zfcs.px           = zpx;
    }

    /// <summary>
    /// Compares int with double and folds the results. The left position is held while the right
    /// steps back by one per comparison, and the result steps back by one per flag. Each flag folds
    /// pcount0+1 tolerant comparisons of one left value against a downward run of right values.
    /// </summary>
    internal static void ScexFn164(ScexState state) {
        Apl apl         = state.Apl;
        double ct       = apl.QuadCT;

        ScexFcs lfcs    = state.lfcs;
        ScexFcs rfcs    = state.rfcs;
        ScexFcs zfcs    = state.zfcs;

        int lpx         = lfcs.px;
        int rpx         = rfcs.px;
        int zpx         = zfcs.px;

        int rpxinc2     = rfcs.inc2;
        int zpxinc2     = zfcs.inc2;

        int lpxinc3     = lfcs.inc3;
        int rpxinc3     = rfcs.inc3;

        int[] li = lfcs.i;
        double[] rd = rfcs.d;
        BoolArray zb = zfcs.b;

        bool rv;
        double lpVal;
        double rpVal;

        int pCount2  = state.pcount2;
        while (pCount2-- > 0) {
            int pCount1  = state.pcount1;
            while (pCount1-- > 0) {
                // lpx is not decremented here or in the loop below. One left value serves every
                // comparison until lfcs.inc3 moves it at the end of the pass.
                lpVal             = Prim.ToDouble(li[lpx]);
                rpVal             = rd[rpx];
                rpx               = rpx - 1;

                state.ipfnR       = true;

                rv                = Num.qctcomp(lpVal, rpVal, ct) > 0;

                // A flag always consumes at least two right elements, because the do-while body
                // runs once even when pcount0 is not positive.
                int pCount0       = state.pcount0;
                do {
                    bool prev         = rv;

                    lpVal             = Prim.ToDouble(li[lpx]);
                    rpVal             = rd[rpx];
                    rpx               = rpx - 1;

                    state.ipfnR       = true;

                    rv                = Num.qctcomp(lpVal, rpVal, ct) > 0;
                    bool pred         = rv;

                    bool ialsp        = prev;
                    state.ipfnR       = false;

                    // For comparisons F, T, T the fold yields F, then T&!F=T, then T&!T=F.
                    rv                = pred & !ialsp;
                } while (--pCount0 > 0);

                // The result cursor moves back one slot per flag, independent of how many
                // comparisons were folded into it.
                zb[zpx]           = rv;
                zpx               = zpx - 1;

                if (apl.DATTN()) {
                    return;
                }

                rpx               = rpx + rpxinc2;
            }
            lpx               = lpx + lpxinc3;
            rpx               = rpx + rpxinc3;
            zpx               = zpx + zpxinc2;
        }

        lfcs.px           = lpx;
        rfcs.px           = rpx;
        zfcs.px           = zpx;
    }

    /// <summary>
    /// Compares int with double, one comparison per flag with no fold. The left operand steps back
    /// by one per element, while the right and the result step forward by their inc1+1 strides, so
    /// the left is read in reverse against a forward-moving right.
    /// </summary>
    internal static void ScexFn165(ScexState state) {
        Apl apl         = state.Apl;
        double ct       = apl.QuadCT;

        ScexFcs lfcs    = state.lfcs;
        ScexFcs rfcs    = state.rfcs;
        ScexFcs zfcs    = state.zfcs;

        int lpx         = lfcs.px;
        int rpx         = rfcs.px;
        int zpx         = zfcs.px;

        int rpxinc1     = rfcs.inc1 + 1;
        int zpxinc1     = zfcs.inc1 + 1;

        int rpxinc2     = rfcs.inc2;
        int zpxinc2     = zfcs.inc2;

        int lpxinc3     = lfcs.inc3;
        int rpxinc3     = rfcs.inc3;

        int[] li = lfcs.i;
        double[] rd = rfcs.d;
        BoolArray zb = zfcs.b;

        bool rv;
        double lpVal;
        double rpVal;

        int pCount2  = state.pcount2;
        while (pCount2-- > 0) {
            int pCount1  = state.pcount1;
            while (pCount1-- > 0) {
                lpVal       = Prim.ToDouble(li[lpx]);
                lpx         = lpx - 1;
                rpVal       = rd[rpx];
                // For example, with lpx 7, rpx 0 and rfcs.inc1 1, the first two pairs read are (7,
                // 0) and then (6, 2), assuming rfcs.inc2 is 0.
                rpx         = rpx +  rpxinc1;

                state.ipfnR = true;
                rv          = Num.qctcomp(lpVal, rpVal, ct) > 0;

                zb[zpx]     = rv;
                // The result advances by zfcs.inc1+1 per flag, so zfcs.inc1 controls the spacing
                // of the written flags.
                zpx         = zpx + zpxinc1;

                if (apl.DATTN()) {
                    return;
                }

                // rfcs.inc2 is added on top of the inc1+1 step, so any gap between runs comes in
                // addition to the per-element stride.
                rpx         = rpx + rpxinc2;
            }
            lpx         = lpx + lpxinc3;
            rpx         = rpx + rpxinc3;
            zpx         = zpx + zpxinc2;
        }
        lfcs.px     = lpx;
        rfcs.px     = rpx;
        zfcs.px     = zpx;
    }

    /// <summary>
    /// Compares int with double and folds the results. The left is held fixed for a pass, while the
    /// right moves forward by rfcs.inc1+1 per comparison and the result moves forward by
    /// zfcs.inc1+1 per flag.
    /// </summary>
    internal static void ScexFn166(ScexState state) {
        Apl apl         = state.Apl;
        double ct       = apl.QuadCT;

        ScexFcs lfcs    = state.lfcs;
        ScexFcs rfcs    = state.rfcs;
        ScexFcs zfcs    = state.zfcs;

        int lpx         = lfcs.px;
        int rpx         = rfcs.px;
        int zpx         = zfcs.px;

        int rpxinc1     = rfcs.inc1 + 1;
        int zpxinc1     = zfcs.inc1 + 1;

        int rpxinc2     = rfcs.inc2;
        int zpxinc2     = zfcs.inc2;

        int lpxinc3     = lfcs.inc3;
        int rpxinc3     = rfcs.inc3;

        int[] li = lfcs.i;
        double[] rd = rfcs.d;
        BoolArray zb = zfcs.b;

        bool rv;
        double lpVal;
        double rpVal;

        int pCount2  = state.pcount2;
        while (pCount2-- > 0) {
            int pCount1  = state.pcount1;
            while (pCount1-- > 0) {
                // The left index stays put, so all folded comparisons of a flag test the same left
                // value.
                lpVal           = Prim.ToDouble(li[lpx]);
                rpVal           = rd[rpx];
                rpx             = rpx +  rpxinc1;

                state.ipfnR     = true;

                rv              = Num.qctcomp(lpVal, rpVal, ct) > 0;

                // Even with pcount0 at 0 a flag folds two comparisons. Across one flag the right
                // cursor then moves by 2*(inc1+1) before rfcs.inc2 is added.
                int pCount0     = state.pcount0;
                do {
                    bool prev       = rv;

                    lpVal           = Prim.ToDouble(li[lpx]);
                    rpVal           = rd[rpx];
                    rpx             = rpx +  rpxinc1;

                    state.ipfnR     = true;

                    rv              = Num.qctcomp(lpVal, rpVal, ct) > 0;
                    bool pred       = rv;

                    bool ialsp      = prev;
                    state.ipfnR     = false;

                    rv              = pred & !ialsp;
                } while (--pCount0 > 0);

                // The folded value lands at zpx, and the next flag's slot is zfcs.inc1+1 further
                // on.
                zb[zpx]         = rv;
                zpx             = zpx +  zpxinc1;

                if (apl.DATTN()) {
                    return;
                }

                rpx             = rpx + rpxinc2;
            }
            lpx             = lpx +  lpxinc3;
            rpx             = rpx +  rpxinc3;
            zpx             = zpx +  zpxinc2;
        }
        lfcs.px             = lpx;
        rfcs.px             = rpx;
        zfcs.px             = zpx;
    }

    /// <summary>
    /// Compares int with boolean and folds the results. The left steps back by one per comparison,
    /// while the right stays on one element for all comparisons of a flag and moves only by
    /// rfcs.inc2 between flags. The boolean is converted with Prim.ToInt, so no tolerance is read.
    /// </summary>
    internal static void ScexFn167(ScexState state) {
        Apl apl         = state.Apl;

        ScexFcs lfcs    = state.lfcs;
        ScexFcs rfcs    = state.rfcs;
        ScexFcs zfcs    = state.zfcs;

        int lpx         = lfcs.px;
        int rpx         = rfcs.px;
        int zpx         = zfcs.px;

        int rpxinc2     = rfcs.inc2;
        int zpxinc2     = zfcs.inc2;

        int lpxinc3     = lfcs.inc3;
        int rpxinc3     = rfcs.inc3;

        int[] li = lfcs.i;
        BoolArray rb = rfcs.b;
        BoolArray zb = zfcs.b;

        bool rv;
        int lpVal;
        int rpVal;

        int pCount2  = state.pcount2;
        while (pCount2-- > 0) {
            int pCount1 = state.pcount1;
            while (pCount1-- > 0) {
                lpVal           = li[lpx];
                lpx             = lpx - 1;
                // rpx is not changed between comparisons, so every comparison for one flag uses
                // the same right element.
                rpVal           = Prim.ToInt(rb[rpx]);

                state.ipfnR     = true;

                // This is an exact int comparison; the kernel does not consult QuadCT.
                rv              = lpVal > rpVal;

                int pCount0     = state.pcount0;
                do {
                    bool prev       = rv;

                    lpVal           = li[lpx];
                    lpx             = lpx - 1;
                    rpVal           = Prim.ToInt(rb[rpx]);

                    state.ipfnR     = true;

                    rv              = lpVal > rpVal;
                    bool pred       = rv;

                    bool ialsp      = prev;
                    state.ipfnR     = false;

                    rv              = pred & !ialsp;
                } while (--pCount0 > 0);

                zb[zpx]         = rv;
                zpx             = zpx - 1;

                if (apl.DATTN()) {
                    return;
                }

                // This is the only movement of the right cursor inside a pass: once per flag.
                rpx             = rpx + rpxinc2;
            }
            lpx             = lpx + lpxinc3;
            rpx             = rpx + rpxinc3;
            zpx             = zpx + zpxinc2;
        }
        lfcs.px         = lpx;
        rfcs.px         = rpx;
        zfcs.px         = zpx;
    }

    /// <summary>
    /// Compares int with boolean and folds the results. Both operands step back by one per
    /// comparison, and the result steps back by one per flag, so each flag consumes pcount0+1
    /// elements from each side.
    /// </summary>
    internal static void ScexFn168(ScexState state) {
        Apl apl         = state.Apl;

        ScexFcs lfcs    = state.lfcs;
        ScexFcs rfcs    = state.rfcs;
        ScexFcs zfcs    = state.zfcs;

        int lpx         = lfcs.px;
        int rpx         = rfcs.px;
        int zpx         = zfcs.px;

        int rpxinc2     = rfcs.inc2;
        int zpxinc2     = zfcs.inc2;

        int lpxinc3     = lfcs.inc3;
        int rpxinc3     = rfcs.inc3;

        int[] li = lfcs.i;
        BoolArray rb = rfcs.b;
        BoolArray zb = zfcs.b;

        bool rv;
        int lpVal;
        int rpVal;

        int pCount2  = state.pcount2;
        while (pCount2-- > 0) {
            int pCount1  = state.pcount1;
            while (pCount1-- > 0) {
                // With pcount0=1 and pcount1=2, one outer pass reads four left and four right
                // elements and writes two flags before the inc3 and inc2 shifts.
                lpVal           = li[lpx];
                lpx             = lpx - 1;
                rpVal           = Prim.ToInt(rb[rpx]);
                rpx             = rpx - 1;

                state.ipfnR     = true;

                rv              = lpVal > rpVal;

                int pCount0     = state.pcount0;
                do {
                    bool prev       = rv;

                    lpVal           = li[lpx];
                    lpx             = lpx - 1;
                    rpVal           = Prim.ToInt(rb[rpx]);
                    rpx             = rpx - 1;

                    state.ipfnR     = true;

                    rv              = lpVal > rpVal;
                    bool pred       = rv;

                    bool ialsp      = prev;
                    state.ipfnR     = false;

                    // The fold is applied in the order the elements are visited, that is, from
                    // higher positions down.
                    rv              = pred & !ialsp;
                } while (--pCount0 > 0);

                zb[zpx]         = rv;
                zpx             = zpx - 1;

                if (apl.DATTN()) {
                    return;
                }

                rpx             = rpx + rpxinc2;
            }
            lpx             = lpx + lpxinc3;
            rpx             = rpx + rpxinc3;
            zpx             = zpx + zpxinc2;
        }
        lfcs.px         = lpx;
        rfcs.px         = rpx;
        zfcs.px         = zpx;
    }

    /// <summary>
    /// Compares int with boolean and folds the results. The left moves back by one per comparison,
    /// the right moves forward by rfcs.inc1+1, and the result moves forward by zfcs.inc1+1 per
    /// flag.
    /// </summary>
    internal static void ScexFn169(ScexState state) {
        Apl apl         = state.Apl;

        ScexFcs lfcs    = state.lfcs;
        ScexFcs rfcs    = state.rfcs;
        ScexFcs zfcs    = state.zfcs;

        int lpx         = lfcs.px;
        int rpx         = rfcs.px;
        int zpx         = zfcs.px;

        int rpxinc1     = rfcs.inc1 + 1;
        int zpxinc1     = zfcs.inc1 + 1;

        int rpxinc2     = rfcs.inc2;
        int zpxinc2     = zfcs.inc2;

        int lpxinc3     = lfcs.inc3;
        int rpxinc3     = rfcs.inc3;

        int[] li = lfcs.i;
        BoolArray rb = rfcs.b;
        BoolArray zb = zfcs.b;

        bool rv;
        int lpVal;
        int rpVal;

        int pCount2  = state.pcount2;
        while (pCount2-- > 0) {
            int pCount1  = state.pcount1;
            while (pCount1-- > 0) {
                lpVal           = li[lpx];
                lpx             = lpx - 1;
                rpVal           = Prim.ToInt(rb[rpx]);
                // The two operands travel in opposite directions: lpx decreases by one while rpx
                // grows by the inc1+1 stride.
                rpx             = rpx + rpxinc1;

                state.ipfnR     = true;

                rv              = lpVal > rpVal;

                int pCount0     = state.pcount0;
                do {
                    bool prev       = rv;

                    lpVal           = li[lpx];
                    lpx             = lpx - 1;
                    rpVal           = Prim.ToInt(rb[rpx]);
                    rpx             = rpx + rpxinc1;

                    state.ipfnR     = true;

                    rv              = lpVal > rpVal;
                    bool pred       = rv;

                    bool ialsp      = prev;
                    state.ipfnR     = false;

                    rv              = pred & !ialsp;
                } while (--pCount0 > 0);

                zb[zpx]         = rv;
                zpx             = zpx + zpxinc1;

                if (apl.DATTN()) {
                    return;
                }

                // Between flags the right cursor gets rfcs.inc2 on top of its per-comparison
                // strides.
                rpx             = rpx + rpxinc2;
            }
            lpx             = lpx + lpxinc3;
            rpx             = rpx + rpxinc3;
            zpx             = zpx + zpxinc2;
        }
        lfcs.px         = lpx;
        rfcs.px         = rpx;
        zfcs.px         = zpx;
    }

    /// <summary>
    /// Compares int with int and folds the results. The left steps back by one per comparison,
    /// while the right is held on one element for a whole flag and advances only by rfcs.inc2
    /// between flags. The result steps back by one per flag.
    /// </summary>
    internal static void ScexFn170(ScexState state) {
        Apl apl         = state.Apl;

        ScexFcs lfcs    = state.lfcs;
        ScexFcs rfcs    = state.rfcs;
        ScexFcs zfcs    = state.zfcs;

        int lpx         = lfcs.px;
        int rpx         = rfcs.px;
        int zpx         = zfcs.px;

        int rpxinc2     = rfcs.inc2;
        int zpxinc2     = zfcs.inc2;

        int lpxinc3     = lfcs.inc3;
        int rpxinc3     = rfcs.inc3;

        int[] li = lfcs.i;
        int[] ri = rfcs.i;
        BoolArray zb = zfcs.b;

        bool rv;
        int lpVal;
        int rpVal;

        int pCount2  = state.pcount2;
        while (pCount2-- > 0) {
            int pCount1  = state.pcount1;
            while (pCount1-- > 0) {
                lpVal           = li[lpx];
                lpx             = lpx - 1;
                // The right element is read at the same rpx for every comparison of a flag; only
                // lpx walks.
                rpVal           = ri[rpx];

                state.ipfnR     = true;

                rv              = lpVal > rpVal;

                int pCount0     = state.pcount0;
                do {
                    bool prev       = rv;

                    lpVal           = li[lpx];
                    lpx             = lpx - 1;
                    rpVal           = ri[rpx];

                    state.ipfnR     = true;

                    rv              = lpVal > rpVal;
                    bool pred       = rv;

                    bool ialsp      = prev;
                    state.ipfnR     = false;

                    // Each new comparison is kept only if the running value before it was false.
                    rv              = pred & !ialsp;
                } while (--pCount0 > 0);

                zb[zpx]         = rv;
                zpx             = zpx - 1;

                if (apl.DATTN()) {
                    return;
                }

                rpx             = rpx + rpxinc2;
            }
            lpx             = lpx + lpxinc3;
            rpx             = rpx + rpxinc3;
            zpx             = zpx + zpxinc2;
        }
        lfcs.px         = lpx;
        rfcs.px         = rpx;
        zfcs.px         = zpx;
    }

    /// <summary>
    /// Compares int with int and folds the results. The left and right operands both step back by
    /// one per comparison, and the result steps back by one per flag.
    /// </summary>
    internal static void ScexFn171(ScexState state) {
        Apl apl         = state.Apl;

        ScexFcs lfcs    = state.lfcs;
        ScexFcs rfcs    = state.rfcs;
        ScexFcs zfcs    = state.zfcs;

        int lpx         = lfcs.px;
        int rpx         = rfcs.px;
        int zpx         = zfcs.px;

        int rpxinc2     = rfcs.inc2;
        int zpxinc2     = zfcs.inc2;

        int lpxinc3     = lfcs.inc3;
        int rpxinc3     = rfcs.inc3;

        int[] li = lfcs.i;
        int[] ri = rfcs.i;
        BoolArray zb = zfcs.b;

        bool rv;
        int lpVal;
        int rpVal;

        int pCount2  = state.pcount2;
        while (pCount2-- > 0) {
            int pCount1  = state.pcount1;
            while (pCount1-- > 0) {
                lpVal           = li[lpx];
                lpx             = lpx - 1;
                rpVal           = ri[rpx];
                rpx             = rpx - 1;

                state.ipfnR     = true;

                rv              = lpVal > rpVal;

                int pCount0     = state.pcount0;
                do {
                    bool prev       = rv;

                    lpVal           = li[lpx];
                    lpx             = lpx - 1;
                    rpVal           = ri[rpx];
                    rpx             = rpx - 1;

                    state.ipfnR     = true;

                    rv              = lpVal > rpVal;
                    bool pred       = rv;

                    bool ialsp      = prev;
                    state.ipfnR     = false;

                    // Example: lefts 2, 9, 1 against rights 1, 1, 1 compare T, T, F and fold to T,
                    // F, F, so F is stored.
                    rv              = pred & !ialsp;
                } while (--pCount0 > 0);

                zb[zpx]         = rv;
                zpx             = zpx - 1;

                if (apl.DATTN()) {
                    return;
                }

                rpx             = rpx + rpxinc2;
            }
            lpx             = lpx + lpxinc3;
            rpx             = rpx + rpxinc3;
            zpx             = zpx + zpxinc2;
        }
        lfcs.px         = lpx;
        rfcs.px         = rpx;
        zfcs.px         = zpx;
    }

    /// <summary>
    /// Compares int with int and folds the results. The left steps back by one per comparison, the
    /// right advances by rfcs.inc1+1, and the result advances by zfcs.inc1+1 per flag.
    /// </summary>
    internal static void ScexFn172(ScexState state) {
        Apl apl         = state.Apl;

        ScexFcs lfcs    = state.lfcs;
        ScexFcs rfcs    = state.rfcs;
        ScexFcs zfcs    = state.zfcs;

        int lpx         = lfcs.px;
        int rpx         = rfcs.px;
        int zpx         = zfcs.px;

        int rpxinc1     = rfcs.inc1 + 1;
        int zpxinc1     = zfcs.inc1 + 1;

        int rpxinc2     = rfcs.inc2;
        int zpxinc2     = zfcs.inc2;

        int lpxinc3     = lfcs.inc3;
        int rpxinc3     = rfcs.inc3;

        int[] li = lfcs.i;
        int[] ri = rfcs.i;
        BoolArray zb = zfcs.b;

        bool rv;
        int lpVal;
        int rpVal;

        int pCount2  = state.pcount2;
        while (pCount2-- > 0) {
            int pCount1  = state.pcount1;
            while (pCount1-- > 0) {
                lpVal       = li[lpx];
                lpx         = lpx - 1;
                rpVal       = ri[rpx];
                // The stride applied here comes from rfcs.inc1, not from the left record; the left
                // always moves by exactly one.
                rpx         = rpx + rpxinc1;

                state.ipfnR = true;

                rv          = lpVal > rpVal;

                int pCount0 = state.pcount0;
                do {
                    bool prev       = rv;

                    lpVal           = li[lpx];
                    lpx             = lpx - 1;
                    rpVal           = ri[rpx];
                    rpx             = rpx + rpxinc1;

                    state.ipfnR     = true;

                    rv              = lpVal > rpVal;
                    bool pred       = rv;

                    bool ialsp      = prev;
                    state.ipfnR     = false;

                    rv              = pred & !ialsp;
                } while (--pCount0 > 0);

                zb[zpx]     = rv;
                zpx         = zpx + zpxinc1;

                if (apl.DATTN()) {
                    return;
                }

                rpx         = rpx + rpxinc2;
            }
            lpx         = lpx + lpxinc3;
            rpx         = rpx + rpxinc3;
            zpx         = zpx + zpxinc2;
        }
        lfcs.px         = lpx;
        rfcs.px         = rpx;
        zfcs.px         = zpx;
    }

    /// <summary>
    /// Compares int with double and folds the results. The left steps back by one per comparison,
    /// while one right element serves every comparison of a flag and moves only by rfcs.inc2
    /// between flags. The result steps back by one per flag.
    /// </summary>
    internal static void ScexFn173(ScexState state) {
        Apl apl         = state.Apl;
        double ct       = apl.QuadCT;

        ScexFcs lfcs    = state.lfcs;
        ScexFcs rfcs    = state.rfcs;
        ScexFcs zfcs    = state.zfcs;

        int lpx         = lfcs.px;
        int rpx         = rfcs.px;
        int zpx         = zfcs.px;

        int rpxinc2     = rfcs.inc2;
        int zpxinc2     = zfcs.inc2;

        int lpxinc3     = lfcs.inc3;
        int rpxinc3     = rfcs.inc3;

        int[] li = lfcs.i;
        double[] rd = rfcs.d;
        BoolArray zb = zfcs.b;

        bool rv;
        double lpVal;
        double rpVal;

        int pCount2  = state.pcount2;
        while (pCount2-- > 0) {
            int pCount1  = state.pcount1;
            while (pCount1-- > 0) {
                lpVal           = Prim.ToDouble(li[lpx]);
                lpx             = lpx - 1;
                // rpx is left unchanged, so the right double is reused across the folded
                // comparisons.
                rpVal           = rd[rpx];

                state.ipfnR     = true;

                rv              = Num.qctcomp(lpVal, rpVal, ct) > 0;

                int pCount0     = state.pcount0;
                do {
                    bool prev       = rv;

                    lpVal           = Prim.ToDouble(li[lpx]);
                    lpx             = lpx - 1;
                    rpVal           = rd[rpx];

                    state.ipfnR     = true;

                    // The tolerance ct is the same local copy for every comparison in the call.
                    rv              = Num.qctcomp(lpVal, rpVal, ct) > 0;
                    bool pred       = rv;

                    bool ialsp      = prev;
                    state.ipfnR     = false;

                    rv              = pred & !ialsp;
                } while (--pCount0 > 0);

                zb[zpx]         = rv;
                zpx             = zpx - 1;

                if (apl.DATTN()) {
                    return;
                }

                rpx             = rpx + rpxinc2;
            }
            lpx             = lpx + lpxinc3;
            rpx             = rpx + rpxinc3;
            zpx             = zpx + zpxinc2;
        }
        lfcs.px         = lpx;
        rfcs.px         = rpx;
        zfcs.px         = zpx;
    }

    /// <summary>
    /// Compares int with double and folds the results. Both operands step back by one per
    /// comparison, and the result steps back by one per flag, with each comparison made through
    /// Num.qctcomp.
    /// </summary>
    internal static void ScexFn174(ScexState state) {
        Apl apl         = state.Apl;
        double ct       = apl.QuadCT;

        ScexFcs lfcs    = state.lfcs;
        ScexFcs rfcs    = state.rfcs;
        ScexFcs zfcs    = state.zfcs;

        int lpx         = lfcs.px;
        int rpx         = rfcs.px;
        int zpx         = zfcs.px;

        int rpxinc2     = rfcs.inc2;
        int zpxinc2     = zfcs.inc2;

        int lpxinc3     = lfcs.inc3;
        int rpxinc3     = rfcs.inc3;

        int[] li = lfcs.i;
        double[] rd = rfcs.d;
        BoolArray zb = zfcs.b;

        bool rv;
        double lpVal;
        double rpVal;

        int pCount2  = state.pcount2;
        while (pCount2-- > 0) {
            int pCount1  = state.pcount1;
            while (pCount1-- > 0) {
                lpVal           = Prim.ToDouble(li[lpx]);
                lpx             = lpx - 1;
                rpVal           = rd[rpx];
                rpx             = rpx - 1;

                state.ipfnR     = true;

                // The seed comparison uses the elements at the entry positions; the fold then
                // continues at the next lower positions.
                rv              = Num.qctcomp(lpVal, rpVal, ct) > 0;

                int pCount0     = state.pcount0;
                do {
                    bool prev       = rv;

                    lpVal           = Prim.ToDouble(li[lpx]);
                    lpx             = lpx - 1;
                    rpVal           = rd[rpx];
                    rpx             = rpx - 1;

                    state.ipfnR     = true;

                    rv              = Num.qctcomp(lpVal, rpVal, ct) > 0;
                    bool pred       = rv;

                    bool ialsp      = prev;
                    state.ipfnR     = false;

                    rv              = pred & !ialsp;
                } while (--pCount0 > 0);

                zb[zpx]         = rv;
                zpx             = zpx - 1;

                if (apl.DATTN()) {
                    return;
                }

                rpx             = rpx + rpxinc2;
            }
            lpx             = lpx + lpxinc3;
            rpx             = rpx + rpxinc3;
            zpx             = zpx + zpxinc2;
        }
        lfcs.px         = lpx;
        rfcs.px         = rpx;
        zfcs.px         = zpx;
    }

    /// <summary>
    /// Compares int with double and folds the results. The left moves back by one per comparison,
    /// the right moves forward by rfcs.inc1+1, and the result moves forward by zfcs.inc1+1 per
    /// flag.
    /// </summary>
    internal static void ScexFn175(ScexState state) {
        Apl apl         = state.Apl;
        double ct       = apl.QuadCT;

        ScexFcs lfcs    = state.lfcs;
        ScexFcs rfcs    = state.rfcs;
        ScexFcs zfcs    = state.zfcs;

        int lpx         = lfcs.px;
        int rpx         = rfcs.px;
        int zpx         = zfcs.px;

        int rpxinc1     = rfcs.inc1 + 1;
        int zpxinc1     = zfcs.inc1 + 1;

        int rpxinc2     = rfcs.inc2;
        int zpxinc2     = zfcs.inc2;

        int lpxinc3     = lfcs.inc3;
        int rpxinc3     = rfcs.inc3;

        int[] li = lfcs.i;
        double[] rd = rfcs.d;
        BoolArray zb = zfcs.b;

        bool rv;
        double lpVal;
        double rpVal;

        int pCount2  = state.pcount2;
        while (pCount2-- > 0) {
            int pCount1  = state.pcount1;
            while (pCount1-- > 0) {
                lpVal           = Prim.ToDouble(li[lpx]);
                lpx             = lpx - 1;
                rpVal           = rd[rpx];
                // With rfcs.inc1 0 and pcount0 1, one flag reads right positions rpx and rpx+1
                // against left positions lpx and lpx-1.
                rpx             = rpx + rpxinc1;

                state.ipfnR     = true;

                rv              = Num.qctcomp(lpVal, rpVal, ct) > 0;

                int pCount0     = state.pcount0;
                do {
                    bool prev       = rv;

                    lpVal           = Prim.ToDouble(li[lpx]);
                    lpx             = lpx - 1;
                    rpVal           = rd[rpx];
                    rpx             = rpx + rpxinc1;

                    state.ipfnR     = true;

                    rv              = Num.qctcomp(lpVal, rpVal, ct) > 0;
                    bool pred       = rv;

                    bool ialsp      = prev;
                    state.ipfnR     = false;

                    rv              = pred & !ialsp;
                } while (--pCount0 > 0);

                zb[zpx]         = rv;
                zpx             = zpx + zpxinc1;

                if (apl.DATTN()) {
                    return;
                }

                rpx             = rpx + rpxinc2;
            }
            lpx             = lpx + lpxinc3;
            rpx             = rpx + rpxinc3;
            zpx             = zpx + zpxinc2;
        }
        lfcs.px         = lpx;
        rfcs.px         = rpx;
        zfcs.px         = zpx;
    }

    internal static void ScexFn176(ScexState state) {
        Apl apl         = state.Apl;
        double ct       = apl.QuadCT;

        ScexFcs lfcs    = state.lfcs;
        ScexFcs rfcs    = state.rfcs;
        ScexFcs zfcs    = state.zfcs;

        int lpx         = lfcs.px;
        int rpx         = rfcs.px;
        int zpx         = zfcs.px;

        int rpxinc2     = rfcs.inc2;
        int zpxinc2     = zfcs.inc2;

        int lpxinc3     = lfcs.inc3;
        int rpxinc3     = rfcs.inc3;

        double[] ld = lfcs.d;
        BoolArray rb = rfcs.b;
        BoolArray zb = zfcs.b;

        bool rv;
        double lpVal;
        double rpVal;

        int pCount2  = state.pcount2;
        while (pCount2-- > 0) {
            int pCount1  = state.pcount1;
            while (pCount1-- > 0) {
                // The left is already a double and is read directly; only the boolean side needs
                // converting.
                lpVal       = ld[lpx];
                lpx         = lpx - 1;
                rpVal       = Prim.ToDouble(rb[rpx]);
                rpx         = rpx - 1;

                state.ipfnR = true;

                // The comparison is tolerant even though one side comes from a boolean, since both
                // sides pass through qctcomp with ct.
                rv          = Num.qctcomp(lpVal, rpVal, ct) > 0;

                zb[zpx]     = rv;
                zpx         = zpx - 1;

                if (apl.DATTN()) {
                    return;
                }

                rpx         = rpx + rpxinc2;
            }
            lpx         = lpx + lpxinc3;
            rpx         = rpx + rpxinc3;
            zpx         = zpx + zpxinc2;
        }
        lfcs.px         = lpx;
        rfcs.px         = rpx;
        zfcs.px         = zpx;
    }

    /// <summary>
    /// Compares double with boolean and folds the results. The left is held for a whole pass, the
    /// right steps back by one per comparison, and the result steps back by one per flag.
    /// </summary>
    internal static void ScexFn177(ScexState state) {
        Apl apl         = state.Apl;
        double ct       = apl.QuadCT;

        ScexFcs lfcs    = state.lfcs;
        ScexFcs rfcs    = state.rfcs;
        ScexFcs zfcs    = state.zfcs;

        int lpx         = lfcs.px;
        int rpx         = rfcs.px;
        int zpx         = zfcs.px;

        int rpxinc2     = rfcs.inc2;
        int zpxinc2     = zfcs.inc2;

        int lpxinc3     = lfcs.inc3;
        int rpxinc3     = rfcs.inc3;

        double[] ld = lfcs.d;
        BoolArray rb = rfcs.b;
        BoolArray zb = zfcs.b;

        bool rv;
        double lpVal;
        double rpVal;

        int pCount2  = state.pcount2;
        while (pCount2-- > 0) {
            int pCount1  = state.pcount1;
            while (pCount1-- > 0) {
                // The left index is fixed inside the pass; only lfcs.inc3 moves it afterwards.
                lpVal           = ld[lpx];
                rpVal           = Prim.ToDouble(rb[rpx]);
                rpx             = rpx - 1;

                state.ipfnR     = true;

                rv              = Num.qctcomp(lpVal, rpVal, ct) > 0;

                int pCount0     = state.pcount0;
                do {
                    bool prev       = rv;

                    lpVal           = ld[lpx];
                    rpVal           = Prim.ToDouble(rb[rpx]);
                    rpx             = rpx - 1;

                    state.ipfnR     = true;

                    rv              = Num.qctcomp(lpVal, rpVal, ct) > 0;
                    bool pred       = rv;

                    bool ialsp      = prev;
                    state.ipfnR     = false;

                    // The running value is true only when this tolerant comparison is positive and
                    // the running value before it was false.
                    rv              = pred & !ialsp;
                } while (--pCount0 > 0);

                zb[zpx]         = rv;
                zpx             = zpx - 1;

                if (apl.DATTN()) {
                    return;
                }

                rpx             = rpx + rpxinc2;
            }
            lpx             = lpx + lpxinc3;
            rpx             = rpx + rpxinc3;
            zpx             = zpx + zpxinc2;
        }
        lfcs.px         = lpx;
        rfcs.px         = rpx;
        zfcs.px         = zpx;
    }

    /// <summary>
    /// Compares double with boolean, one comparison per flag with no fold. The left steps back by
    /// one per element, while the right and the result move forward by their inc1+1 strides.
    /// </summary>
    internal static void ScexFn178(ScexState state) {
        Apl apl         = state.Apl;
        double ct       = apl.QuadCT;

        ScexFcs lfcs    = state.lfcs;
        ScexFcs rfcs    = state.rfcs;
        ScexFcs zfcs    = state.zfcs;

        int lpx         = lfcs.px;
        int rpx         = rfcs.px;
        int zpx         = zfcs.px;

        int rpxinc1     = rfcs.inc1 + 1;
        int zpxinc1     = zfcs.inc1 + 1;

        int rpxinc2     = rfcs.inc2;
        int zpxinc2     = zfcs.inc2;

        int lpxinc3     = lfcs.inc3;
        int rpxinc3     = rfcs.inc3;

        double[] ld = lfcs.d;
        BoolArray rb = rfcs.b;
        BoolArray zb = zfcs.b;

        bool rv;
        double lpVal;
        double rpVal;

        int pCount2  = state.pcount2;
        while (pCount2-- > 0) {
            int pCount1  = state.pcount1;
            while (pCount1-- > 0) {
                lpVal           = ld[lpx];
                lpx             = lpx - 1;
                rpVal           = Prim.ToDouble(rb[rpx]);
                // The right advances by rfcs.inc1+1 per element, then rfcs.inc2 is added below
                // once the attention check passes.
                rpx             = rpx +  rpxinc1;

                state.ipfnR     = true;

                rv              = Num.qctcomp(lpVal, rpVal, ct) > 0;

                zb[zpx]         = rv;
                zpx             = zpx +  zpxinc1;

                if (apl.DATTN()) {
                    return;
                }

                rpx             = rpx + rpxinc2;
            }
            lpx             = lpx + lpxinc3;
            rpx             = rpx + rpxinc3;
            zpx             = zpx + zpxinc2;
        }
        // These positions are written back only when the loops complete without an early return.
        lfcs.px         = lpx;
        rfcs.px         = rpx;
        zfcs.px         = zpx;
    }
}
