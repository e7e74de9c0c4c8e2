/*
 * Compares each double of the left operand with a double, BoolArray or int element on the right
 * and writes every outcome as one bit into the result BoolArray. Each method copies the px cursors
 * of state.lfcs, state.rfcs and state.zfcs into locals. It walks them through two counted loops,
 * state.pcount2 outer passes of state.pcount1 result bits, using the fcs inc fields as strides. It
 * then stores the cursors back so the next call starts at the advanced positions. Methods with a
 * do-while over state.pcount0 hold one left element and fold several comparisons into a single bit
 * with & or |. apl.DATTN() is polled after each stored bit, and a true answer ends the call at
 * once.
 */
using BrideTo.Core.Scex;
using BrideTo.Core;
using Microsoft.VisualBasic;
using BrideTo.Data;
using static BrideTo.Core.Prim;

namespace BrideTo.Scex;

public partial class ScexFns
{
    /// <summary>
    /// Double against double, folded with &amp;: a bit is true only if Num.qctcomp(left, right)
    /// &lt;= 0 for one left element and each right element of its group.
    /// </summary>
    internal static void ScexFn830(ScexState state)
    {
        Apl apl = state.Apl;
        // ct is read once, so every comparison in this call uses the same QuadCT value.
        double ct = apl.QuadCT; ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        // rigt2 and zigt2 are inc1 plus one, so inc1 = 0 gives a step of 1. rwth2 is added to the
        // right cursor after each bit, while zwth2, ligt3 and rigt3 are added once per outer pass.
        int rigt2 = rfcs.inc1 + 1, zigt2 = zfcs.inc1 + 1, rwth2 = rfcs.inc2, zwth2 = zfcs.inc2;
        int ligt3 = lfcs.inc3, rigt3 = rfcs.inc3; double[] lfd = lfcs.d, rfd = rfcs.d; BoolArray zfb = zfcs.b; double eld, erd; bool b1, erb, erbp; _ = state.ipfnR; int irC, irB, irA;
        // lpx does not move inside the do-while, so one left element meets every right element of
        // the group. The do-while body runs at least once, so pcount0 <= 0 still gives two
        // comparisons. For example, pcount0 = 2 runs three tests, and one positive qctcomp result
        // clears the bit. A true DATTN returns before the write-back, so the px fields keep their
        // entry values.
        for (irC = state.pcount2; irC > 0; irC--) { for (irB = state.pcount1; irB > 0; irB--) { eld = lfd[lpx]; erd = rfd[rpx]; rpx += rigt2; _ = state.ipfnR = true; erb = Num.qctcomp(eld, erd, ct) <= 0; irA = state.pcount0; do { erbp = erb; eld = lfd[lpx]; erd = rfd[rpx]; rpx += rigt2; _ = state.ipfnR = true; erb = Num.qctcomp(eld, erd, ct) <= 0; b1 = erb; _ = state.ipfnR = false; erb = b1 & erbp; } while (--irA > 0); zfb[zpx] = (erb); zpx += zigt2; if (apl.DATTN()) return; rpx += rwth2; } lpx += ligt3; rpx += rigt3; zpx += zwth2; }
        // When pcount1 or pcount2 is zero or less, no loop runs and the cursors are stored back
        // unchanged.
        lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

    internal static void ScexFn831(ScexState state)
    {
        Apl apl = state.Apl;
        double ct = apl.QuadCT; ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rwth2 = rfcs.inc2, zwth2 = zfcs.inc2;
        int digt2 = lfcs.inc3, digt3 = rfcs.inc3; double[] ldd = lfcs.d; BoolArray rfb = rfcs.b, zfb = zfcs.b; double edl, edr; _ = state.ipfnR; int drC, drB;
        // Each element lowers rpx by one and then adds rwth2, so the right cursor's net step is
        // rwth2 - 1. With rwth2 = 1 it stays on one bool for the whole row.
        for (drC = state.pcount2; drC > 0; drC--) { for (drB = state.pcount1; drB > 0; drB--) { edl = ldd[lpx]; lpx--; edr = ToDouble(rfb[rpx]); rpx--; _ = state.ipfnR = true; zfb[zpx] = (Num.qctcomp(edl, edr, ct) >= 0); zpx--; if (apl.DATTN()) return; rpx += rwth2; } lpx += digt2; rpx += digt3; zpx += zwth2; }
        lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

    /// <summary>
    /// Double against BoolArray, folded with &amp;, with right and result walking downward. The
    /// left cursor is never lowered inside the loops and changes only by digt2 after each outer
    /// pass.
    /// </summary>
    internal static void ScexFn832(ScexState state)
    {
        Apl apl = state.Apl;
        double ct = apl.QuadCT; ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rwth2 = rfcs.inc2, zwth2 = zfcs.inc2;
        int digt2 = lfcs.inc3, digt3 = rfcs.inc3; double[] ldd = lfcs.d; BoolArray rfb = rfcs.b, zfb = zfcs.b; bool b1; double erd, erp; bool b, bp; _ = state.ipfnR; int drC, drB, drA;
        // b is reused to hold the previous bp, so bp = b1 & b joins the newest test with the
        // earlier ones. For example, pcount0 = 1 makes two tests, and the bit is set only if both
        // give >= 0.
        for (drC = state.pcount2; drC > 0; drC--) { for (drB = state.pcount1; drB > 0; drB--) { erd = ldd[lpx]; erp = ToDouble(rfb[rpx]); rpx--; _ = state.ipfnR = true; bp = Num.qctcomp(erd, erp, ct) >= 0; drA = state.pcount0; do { erd = ldd[lpx]; erp = ToDouble(rfb[rpx]); rpx--; _ = state.ipfnR = true; b = Num.qctcomp(erd, erp, ct) >= 0; b1 = b; b = bp; _ = state.ipfnR = false; bp = b1 & b; } while (--drA > 0); zfb[zpx] = bp; zpx--; if (apl.DATTN()) return; rpx += rwth2; } lpx += digt2; rpx += digt3; zpx += zwth2; }
        lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

    /// <summary>
    /// Double against BoolArray with no folding, testing &gt;= 0. The left cursor falls by one per
    /// element while right and result rise by their inc1 + 1 strides.
    /// </summary>
    internal static void ScexFn833(ScexState state)
    {
        Apl apl = state.Apl;
        double ct = apl.QuadCT; ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rigt2 = rfcs.inc1 + 1, zigt2 = zfcs.inc1 + 1, rwth2 = rfcs.inc2, zwth2 = zfcs.inc2;
        int ligt3 = lfcs.inc3, rigt3 = rfcs.inc3; double[] lfd = lfcs.d; BoolArray rfb = rfcs.b, zfb = zfcs.b; double eld, erd; _ = state.ipfnR; int irC, irB;
        // Example: with rigt2 = 1, rwth2 = 0, zigt2 = 1 and lpx = 9, the first three bits compare
        // left 9, 8, 7 with right rpx, rpx + 1, rpx + 2.
        for (irC = state.pcount2; irC > 0; irC--) { for (irB = state.pcount1; irB > 0; irB--) { eld = lfd[lpx]; lpx--; erd = ToDouble(rfb[rpx]); rpx += rigt2; _ = state.ipfnR = true; zfb[zpx] = (Num.qctcomp(eld, erd, ct) >= 0); zpx += zigt2; if (apl.DATTN()) return; rpx += rwth2; } lpx += ligt3; rpx += rigt3; zpx += zwth2; }
        lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

    /// <summary>
    /// Double against BoolArray, folded with &amp; and walking forward. The left cursor stays fixed
    /// inside the inner loops, so one left element faces pcount1 groups per outer pass.
    /// </summary>
    internal static void ScexFn834(ScexState state)
    {
        Apl apl = state.Apl;
        double ct = apl.QuadCT; ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rigt2 = rfcs.inc1 + 1, zigt2 = zfcs.inc1 + 1, rwth2 = rfcs.inc2, zwth2 = zfcs.inc2;
        int ligt3 = lfcs.inc3, rigt3 = rfcs.inc3; double[] lfd = lfcs.d; BoolArray rfb = rfcs.b, zfb = zfcs.b; bool b1; double eld, erd; bool b, bp; _ = state.ipfnR; int irC, irB, irA;
        // Each bit consumes pcount0 + 1 right elements at stride rigt2, then rwth2 more. For
        // example, pcount0 = 3, rigt2 = 1 and rwth2 = 0 advance rpx by 4 per bit.
        for (irC = state.pcount2; irC > 0; irC--) { for (irB = state.pcount1; irB > 0; irB--) { eld = lfd[lpx]; erd = ToDouble(rfb[rpx]); rpx += rigt2; _ = state.ipfnR = true; bp = Num.qctcomp(eld, erd, ct) >= 0; irA = state.pcount0; do { eld = lfd[lpx]; erd = ToDouble(rfb[rpx]); rpx += rigt2; _ = state.ipfnR = true; b = Num.qctcomp(eld, erd, ct) >= 0; b1 = b; b = bp; _ = state.ipfnR = false; bp = b1 & b; } while (--irA > 0); zfb[zpx] = bp; zpx += zigt2; if (apl.DATTN()) return; rpx += rwth2; } lpx += ligt3; rpx += rigt3; zpx += zwth2; }
        lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

    internal static void ScexFn835(ScexState state)
    {
        Apl apl = state.Apl;
        double ct = apl.QuadCT; ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rwth2 = rfcs.inc2, zwth2 = zfcs.inc2;
        int digt2 = lfcs.inc3, digt3 = rfcs.inc3; double[] ldd = lfcs.d; int[] rid = rfcs.i; BoolArray zfb = zfcs.b; double edl, edr; _ = state.ipfnR; int drC, drB;
        // rpx gets rwth2 inside the inner loop, while lpx and zpx get their per-pass adjustments,
        // digt2 and zwth2, only in the outer loop.
        for (drC = state.pcount2; drC > 0; drC--) { for (drB = state.pcount1; drB > 0; drB--) { edl = ldd[lpx]; lpx--; edr = ToDouble(rid[rpx]); rpx--; _ = state.ipfnR = true; zfb[zpx] = (Num.qctcomp(edl, edr, ct) >= 0); zpx--; if (apl.DATTN()) return; rpx += rwth2; } lpx += digt2; rpx += digt3; zpx += zwth2; }
        lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

    /// <summary>
    /// Double against int array, folded with &amp;, walking downward with the left element held for
    /// the whole outer pass.
    /// </summary>
    internal static void ScexFn836(ScexState state)
    {
        Apl apl = state.Apl;
        double ct = apl.QuadCT; ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rwth2 = rfcs.inc2, zwth2 = zfcs.inc2;
        int digt2 = lfcs.inc3, digt3 = rfcs.inc3; double[] ldd = lfcs.d; int[] rid = rfcs.i; BoolArray zfb = zfcs.b; bool b1; double erd, erp; bool b, bp; _ = state.ipfnR; int drC, drB, drA;
        // ipfnR ends false after each fold, because the last write inside the do-while sets it
        // false. The unfolded kernels in this file only set it true.
        for (drC = state.pcount2; drC > 0; drC--) { for (drB = state.pcount1; drB > 0; drB--) { erd = ldd[lpx]; erp = ToDouble(rid[rpx]); rpx--; _ = state.ipfnR = true; bp = Num.qctcomp(erd, erp, ct) >= 0; drA = state.pcount0; do { erd = ldd[lpx]; erp = ToDouble(rid[rpx]); rpx--; _ = state.ipfnR = true; b = Num.qctcomp(erd, erp, ct) >= 0; b1 = b; b = bp; _ = state.ipfnR = false; bp = b1 & b; } while (--drA > 0); zfb[zpx] = bp; zpx--; if (apl.DATTN()) return; rpx += rwth2; } lpx += digt2; rpx += digt3; zpx += zwth2; }
        lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

    /// <summary>
    /// Double against int array, unfolded, with the left cursor falling by one per element while
    /// right and result rise by inc1 + 1.
    /// </summary>
    internal static void ScexFn837(ScexState state)
    {
        Apl apl = state.Apl;
        double ct = apl.QuadCT; ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rigt2 = rfcs.inc1 + 1, zigt2 = zfcs.inc1 + 1, rwth2 = rfcs.inc2, zwth2 = zfcs.inc2;
        int ligt3 = lfcs.inc3, rigt3 = rfcs.inc3; double[] lfd = lfcs.d; int[] rid = rfcs.i; BoolArray zfb = zfcs.b; double eld, erd; _ = state.ipfnR; int irC, irB;
        for (irC = state.pcount2; irC > 0; irC--) { for (irB = state.pcount1; irB > 0; irB--) { eld = lfd[lpx]; lpx--; erd = ToDouble(rid[rpx]); rpx += rigt2; _ = state.ipfnR = true; zfb[zpx] = (Num.qctcomp(eld, erd, ct) >= 0); zpx += zigt2; if (apl.DATTN()) return; rpx += rwth2; } lpx += ligt3; rpx += rigt3; zpx += zwth2; }
        lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

    /// <summary>
    /// Double against int array, folded with &amp; and walking forward. For example, pcount0 = 2
    /// gives three tests, and the bit is set only if all three qctcomp results are &gt;= 0.
    /// </summary>
    internal static void ScexFn838(ScexState state)
    {
        Apl apl = state.Apl;
        double ct = apl.QuadCT; ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rigt2 = rfcs.inc1 + 1, zigt2 = zfcs.inc1 + 1, rwth2 = rfcs.inc2, zwth2 = zfcs.inc2;
        int ligt3 = lfcs.inc3, rigt3 = rfcs.inc3; double[] lfd = lfcs.d; int[] rid = rfcs.i; BoolArray zfb = zfcs.b; bool b1; double eld, erd; bool b, bp; _ = state.ipfnR; int irC, irB, irA;
        // One bit is written per fold, so zpx steps zigt2 per group while rpx steps (pcount0 + 1)
        // * rigt2 + rwth2.
        for (irC = state.pcount2; irC > 0; irC--) { for (irB = state.pcount1; irB > 0; irB--) { eld = lfd[lpx]; erd = ToDouble(rid[rpx]); rpx += rigt2; _ = state.ipfnR = true; bp = Num.qctcomp(eld, erd, ct) >= 0; irA = state.pcount0; do { eld = lfd[lpx]; erd = ToDouble(rid[rpx]); rpx += rigt2; _ = state.ipfnR = true; b = Num.qctcomp(eld, erd, ct) >= 0; b1 = b; b = bp; _ = state.ipfnR = false; bp = b1 & b; } while (--irA > 0); zfb[zpx] = bp; zpx += zigt2; if (apl.DATTN()) return; rpx += rwth2; } lpx += ligt3; rpx += rigt3; zpx += zwth2; }
        lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

    /// <summary>
    /// Double against double, unfolded, with all three arrays walked downward and a &gt;= 0 test on
    /// each pair.
    /// </summary>
    internal static void ScexFn839(ScexState state)
    {
        Apl apl = state.Apl;
        double ct = apl.QuadCT; ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rwth2 = rfcs.inc2, zwth2 = zfcs.inc2;
        int digt2 = lfcs.inc3, digt3 = rfcs.inc3; double[] ldd = lfcs.d; double[] rdd = rfcs.d; BoolArray zfb = zfcs.b; double edl, edr; _ = state.ipfnR; int drC, drB;
        // DATTN is polled after every stored bit, so a true answer stops the call within one
        // element.
        for (drC = state.pcount2; drC > 0; drC--) { for (drB = state.pcount1; drB > 0; drB--) { edl = ldd[lpx]; lpx--; edr = rdd[rpx]; rpx--; _ = state.ipfnR = true; zfb[zpx] = (Num.qctcomp(edl, edr, ct) >= 0); zpx--; if (apl.DATTN()) return; rpx += rwth2; } lpx += digt2; rpx += digt3; zpx += zwth2; }
        lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

    /// <summary>
    /// Double against double, folded with &amp; and walking downward. The same left element serves
    /// every comparison in an outer pass.
    /// </summary>
    internal static void ScexFn840(ScexState state)
    {
        Apl apl = state.Apl;
        double ct = apl.QuadCT; ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rwth2 = rfcs.inc2, zwth2 = zfcs.inc2;
        int digt2 = lfcs.inc3, digt3 = rfcs.inc3; double[] ldd = lfcs.d; double[] rdd = rfcs.d; BoolArray zfb = zfcs.b; bool b1; double erd, erp; bool b, bp; _ = state.ipfnR; int drC, drB, drA;
        // ldd[lpx] is reloaded on each iteration, but lpx stays fixed here, so every test uses the
        // same left double.
        for (drC = state.pcount2; drC > 0; drC--) { for (drB = state.pcount1; drB > 0; drB--) { erd = ldd[lpx]; erp = rdd[rpx]; rpx--; _ = state.ipfnR = true; bp = Num.qctcomp(erd, erp, ct) >= 0; drA = state.pcount0; do { erd = ldd[lpx]; erp = rdd[rpx]; rpx--; _ = state.ipfnR = true; b = Num.qctcomp(erd, erp, ct) >= 0; b1 = b; b = bp; _ = state.ipfnR = false; bp = b1 & b; } while (--drA > 0); zfb[zpx] = bp; zpx--; if (apl.DATTN()) return; rpx += rwth2; } lpx += digt2; rpx += digt3; zpx += zwth2; }
        lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

    /// <summary>
    /// Double against double, unfolded, with the left cursor falling by one and right and result
    /// rising by inc1 + 1 per element.
    /// </summary>
    internal static void ScexFn841(ScexState state)
    {
        Apl apl = state.Apl;
        double ct = apl.QuadCT; ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rigt2 = rfcs.inc1 + 1, zigt2 = zfcs.inc1 + 1, rwth2 = rfcs.inc2, zwth2 = zfcs.inc2;
        int ligt3 = lfcs.inc3, rigt3 = rfcs.inc3; double[] lfd = lfcs.d; double[] rdd = rfcs.d; BoolArray zfb = zfcs.b; double eld, erd; _ = state.ipfnR; int irC, irB;
        // Example: with cursors 9, 0, 0, rigt2 = 2, rwth2 = 0 and zigt2 = 1, the first two bits
        // compare ldd[9] with rdd[0] and ldd[8] with rdd[2], and they land at result positions 0
        // and 1.
        for (irC = state.pcount2; irC > 0; irC--) { for (irB = state.pcount1; irB > 0; irB--) { eld = lfd[lpx]; lpx--; erd = rdd[rpx]; rpx += rigt2; _ = state.ipfnR = true; zfb[zpx] = (Num.qctcomp(eld, erd, ct) >= 0); zpx += zigt2; if (apl.DATTN()) return; rpx += rwth2; } lpx += ligt3; rpx += rigt3; zpx += zwth2; }
        lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

    /// <summary>
    /// Double against double, folded with &amp; and walking forward, with one left element per
    /// outer pass.
    /// </summary>
    internal static void ScexFn842(ScexState state)
    {
        Apl apl = state.Apl;
        double ct = apl.QuadCT; ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rigt2 = rfcs.inc1 + 1, zigt2 = zfcs.inc1 + 1, rwth2 = rfcs.inc2, zwth2 = zfcs.inc2;
        int ligt3 = lfcs.inc3, rigt3 = rfcs.inc3; double[] lfd = lfcs.d; double[] rdd = rfcs.d; BoolArray zfb = zfcs.b; bool b1; double eld, erd; bool b, bp; _ = state.ipfnR; int irC, irB, irA;
        // One false test makes the & fold false for the rest of the group, yet all pcount0 + 1
        // right elements are still read, so rpx ends in the same place either way.
        for (irC = state.pcount2; irC > 0; irC--) { for (irB = state.pcount1; irB > 0; irB--) { eld = lfd[lpx]; erd = rdd[rpx]; rpx += rigt2; _ = state.ipfnR = true; bp = Num.qctcomp(eld, erd, ct) >= 0; irA = state.pcount0; do { eld = lfd[lpx]; erd = rdd[rpx]; rpx += rigt2; _ = state.ipfnR = true; b = Num.qctcomp(eld, erd, ct) >= 0; b1 = b; b = bp; _ = state.ipfnR = false; bp = b1 & b; } while (--irA > 0); zfb[zpx] = bp; zpx += zigt2; if (apl.DATTN()) return; rpx += rwth2; } lpx += ligt3; rpx += rigt3; zpx += zwth2; }
        lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

    /// <summary>
    /// Double against BoolArray, unfolded and walking downward. Each bit is set when qctcomp
    /// returns exactly zero for the pair.
    /// </summary>
    internal static void ScexFn843(ScexState state)
    {
        Apl apl = state.Apl;
        double ct = apl.QuadCT; ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rwth2 = rfcs.inc2, zwth2 = zfcs.inc2;
        int digt2 = lfcs.inc3, digt3 = rfcs.inc3; double[] ldd = lfcs.d; BoolArray rfb = rfcs.b, zfb = zfcs.b; double edl, edr; _ = state.ipfnR; int drC, drB;
        for (drC = state.pcount2; drC > 0; drC--) { for (drB = state.pcount1; drB > 0; drB--) { edl = ldd[lpx]; lpx--; edr = ToDouble(rfb[rpx]); rpx--; _ = state.ipfnR = true; zfb[zpx] = (Num.qctcomp(edl, edr, ct) == 0); zpx--; if (apl.DATTN()) return; rpx += rwth2; } lpx += digt2; rpx += digt3; zpx += zwth2; }
        lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

    /// <summary>
    /// Double against BoolArray, with == 0 tests folded with |, so a bit is set if any right
    /// element in the group gives zero. Right and result walk downward, and the left cursor waits
    /// for the outer step.
    /// </summary>
    internal static void ScexFn844(ScexState state)
    {
        Apl apl = state.Apl;
        double ct = apl.QuadCT; ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rwth2 = rfcs.inc2, zwth2 = zfcs.inc2;
        int digt2 = lfcs.inc3, digt3 = rfcs.inc3; double[] ldd = lfcs.d; BoolArray rfb = rfcs.b, zfb = zfcs.b; bool b1; double erd, erp; bool b, bp; _ = state.ipfnR; int drC, drB, drA;
        // Example: pcount0 = 1 gives two tests. If the first qctcomp result is 0 and the second is
        // 1, bp stays true because the first test already matched.
        for (drC = state.pcount2; drC > 0; drC--) { for (drB = state.pcount1; drB > 0; drB--) { erd = ldd[lpx]; erp = ToDouble(rfb[rpx]); rpx--; _ = state.ipfnR = true; bp = Num.qctcomp(erd, erp, ct) == 0; drA = state.pcount0; do { erd = ldd[lpx]; erp = ToDouble(rfb[rpx]); rpx--; _ = state.ipfnR = true; b = Num.qctcomp(erd, erp, ct) == 0; b1 = b; b = bp; _ = state.ipfnR = false; bp = b1 | b; } while (--drA > 0); zfb[zpx] = bp; zpx--; if (apl.DATTN()) return; rpx += rwth2; } lpx += digt2; rpx += digt3; zpx += zwth2; }
        lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

    /// <summary>
    /// Double against BoolArray, testing == 0 per pair. The left cursor moves down by one while
    /// right and result move up by their inc1 + 1 strides.
    /// </summary>
    internal static void ScexFn845(ScexState state)
    {
        Apl apl = state.Apl;
        double ct = apl.QuadCT; ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rigt2 = rfcs.inc1 + 1, zigt2 = zfcs.inc1 + 1, rwth2 = rfcs.inc2, zwth2 = zfcs.inc2;
        int ligt3 = lfcs.inc3, rigt3 = rfcs.inc3; double[] lfd = lfcs.d; BoolArray rfb = rfcs.b, zfb = zfcs.b; double eld, erd; _ = state.ipfnR; int irC, irB;
        // For example, with pcount1 = 4, zigt2 = 1 and zwth2 = 2, the result cursor moves 6 per
        // outer pass.
        for (irC = state.pcount2; irC > 0; irC--) { for (irB = state.pcount1; irB > 0; irB--) { eld = lfd[lpx]; lpx--; erd = ToDouble(rfb[rpx]); rpx += rigt2; _ = state.ipfnR = true; zfb[zpx] = (Num.qctcomp(eld, erd, ct) == 0); zpx += zigt2; if (apl.DATTN()) return; rpx += rwth2; } lpx += ligt3; rpx += rigt3; zpx += zwth2; }
        lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

    /// <summary>
    /// Double against BoolArray, with == 0 tests folded with | and walking forward. Each bit tells
    /// whether any of the pcount0 + 1 right elements matched the held left element.
    /// </summary>
    internal static void ScexFn846(ScexState state)
    {
        Apl apl = state.Apl;
        double ct = apl.QuadCT; ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rigt2 = rfcs.inc1 + 1, zigt2 = zfcs.inc1 + 1, rwth2 = rfcs.inc2, zwth2 = zfcs.inc2;
        int ligt3 = lfcs.inc3, rigt3 = rfcs.inc3; double[] lfd = lfcs.d; BoolArray rfb = rfcs.b, zfb = zfcs.b; bool b1; double eld, erd; bool b, bp; _ = state.ipfnR; int irC, irB, irA;
        // The | fold starts from the first test's bp and can only switch from false to true within
        // a group.
        for (irC = state.pcount2; irC > 0; irC--) { for (irB = state.pcount1; irB > 0; irB--) { eld = lfd[lpx]; erd = ToDouble(rfb[rpx]); rpx += rigt2; _ = state.ipfnR = true; bp = Num.qctcomp(eld, erd, ct) == 0; irA = state.pcount0; do { eld = lfd[lpx]; erd = ToDouble(rfb[rpx]); rpx += rigt2; _ = state.ipfnR = true; b = Num.qctcomp(eld, erd, ct) == 0; b1 = b; b = bp; _ = state.ipfnR = false; bp = b1 | b; } while (--irA > 0); zfb[zpx] = bp; zpx += zigt2; if (apl.DATTN()) return; rpx += rwth2; } lpx += ligt3; rpx += rigt3; zpx += zwth2; }
        lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

    /// <summary>
    /// Double against int array, testing == 0 on each pair with all cursors walking downward, as
    /// ScexFn843 does for bools.
    /// </summary>
    internal static void ScexFn847(ScexState state)
    {
        Apl apl = state.Apl;
        double ct = apl.QuadCT; ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rwth2 = rfcs.inc2, zwth2 = zfcs.inc2;
        int digt2 = lfcs.inc3, digt3 = rfcs.inc3; double[] ldd = lfcs.d; int[] rid = rfcs.i; BoolArray zfb = zfcs.b; double edl, edr; _ = state.ipfnR; int drC, drB;
        // Per outer pass the left cursor drops by pcount1 and then gains digt2. For example,
        // pcount1 = 5 and digt2 = 5 bring lpx back to its start, so each pass rereads the same
        // left elements.
        for (drC = state.pcount2; drC > 0; drC--) { for (drB = state.pcount1; drB > 0; drB--) { edl = ldd[lpx]; lpx--; edr = ToDouble(rid[rpx]); rpx--; _ = state.ipfnR = true; zfb[zpx] = (Num.qctcomp(edl, edr, ct) == 0); zpx--; if (apl.DATTN()) return; rpx += rwth2; } lpx += digt2; rpx += digt3; zpx += zwth2; }
        lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }

}
