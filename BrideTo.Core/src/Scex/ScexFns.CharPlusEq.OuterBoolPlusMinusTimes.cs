/*
 * Strided loops over three cursor objects taken from ScexState: lfcs for the left operand, rfcs
 * for the right and zfcs for the result. Each reads the cursor positions (px) and increments
 * (inc1, inc2, inc3) once and works on local copies. It stores the positions back only after
 * finishing every loop; when apl.DATTN() returns true it returns early and leaves the px fields
 * unchanged. Functions 1153 to 1162 test char left elements for equality against char or byte
 * right elements. They store either one bool per row or a checked int sum of a run of converted
 * comparisons. Functions 1163 to 1175 pair each bool left element with a run of bool, int or
 * double right elements, and add, subtract, and-together or select into int, double or bool
 * results.
 */
using BrideTo.Core;
using BrideTo.Data;

namespace BrideTo.Scex;

public partial class ScexFns
{
    /// <summary>
    /// For each of pcount2 blocks and pcount1 rows per block, tests a backward run of left chars
    /// against the single right char at pxr. It adds up the Prim.ToInt values of the results with
    /// checked addition and stores one sum per row in iz, moving the result cursor back one slot
    /// per row.
    /// </summary>
    internal static void ScexFn1153(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc2;
        int incz1 = zfcs.inc2;
        int incl2 = lfcs.inc3;
        int incr2 = rfcs.inc3;
        char[]? cl = lfcs.c;
        char[]? cr = rfcs.c;
        int[]? iz = zfcs.i;
        int vlx;
        int vrx;
        bool vbx;
        int v33366;
        int vsx;
        int vnx;
        int v33370;
        int v33372;
        ref bool ipfnR = ref state.ipfnR;
        v33372 = state.pcount2;
        // A pcount2 of zero or less skips all work and only writes back the unchanged cursors. A
        // pcount1 of zero or less jumps straight to the block-end adjustments.
        if (!(v33372 > 0)) goto L33373;
        L33374:;
        v33370 = state.pcount1;
        if (!(v33370 > 0)) goto L33376;
        L33377:;
        // This first comparison seeds the sum before the loop, so pcount0 = 3 gives four
        // comparisons in a row: one here and three in the loop. pxl falls by 4 over that row while
        // pxr stays where it is.
        vlx = Prim.C2I(cl[pxl]);
        pxl--;
        vrx = Prim.C2I(cr[pxr]);
        // ipfnR is a ref into state, so it records which step ran last. It is true around the
        // equality test and false around the checked addition, so an OverflowException from the
        // addition leaves it false.
        ipfnR = true;
        vbx = (vlx == vrx);
        v33366 = Prim.ToInt(vbx);
        vnx = state.pcount0;
        // The counter is tested after the body, so the body runs once even when pcount0 is zero or
        // negative.
        L33378:;
        vsx = v33366;
        vlx = Prim.C2I(cl[pxl]);
        pxl--;
        vrx = Prim.C2I(cr[pxr]);
        ipfnR = true;
        vbx = (vlx == vrx);
        v33366 = Prim.ToInt(vbx);
        vlx = v33366;
        vrx = vsx;
        ipfnR = false;
        // With checked, an overflowing sum throws OverflowException instead of wrapping.
        v33366 = checked(vlx + vrx);
        if ((vnx = vnx - 1) > 0) goto L33378;
        iz[pxz] = v33366;
        pxz--;
        // The attention check runs once per stored result. Returning here skips the write-back at
        // the end, although the results already stored stay in iz.
        if (apl.DATTN()) return;
        // Within a block this is the only move of the right cursor, so every comparison in a row
        // reads the same right element.
        pxr = pxr + incr1;
        if ((v33370 = v33370 - 1) > 0) goto L33377;
        L33376:;
        // At block end the left and right cursors move by their inc3 and the result cursor by its
        // inc2. The result cursor has already stepped once per row.
        pxl = pxl + incl2;
        pxr = pxr + incr2;
        pxz = pxz + incz1;
        if ((v33372 = v33372 - 1) > 0) goto L33374;
        L33373:;
        // This point is reached only when no attention check fired, so the shared cursors get the
        // final positions.
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Same block, row and sum structure as ScexFn1153. Here the right cursor moves by rfcs.inc1 +
    /// 1 after every comparison, the result cursor moves by zfcs.inc1 + 1 after every row, and the
    /// left cursor still steps back by one.
    /// </summary>
    internal static void ScexFn1154(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        // Adding 1 turns the stored increment into a per-element stride. For example, inc1 = 4
        // gives a step of 5, inc1 = -2 a step of -1, and inc1 = -1 keeps the cursor in place.
        int incr1 = rfcs.inc1 + 1;
        int incz1 = zfcs.inc1 + 1;
        int incr2 = rfcs.inc2;
        int incz2 = zfcs.inc2;
        int incl2 = lfcs.inc3;
        int incr3 = rfcs.inc3;
        char[]? cl = lfcs.c;
        char[]? cr = rfcs.c;
        int[]? iz = zfcs.i;
        int vlx;
        int vrx;
        bool vbx;
        int v33376;
        int vsx;
        int vnx;
        int v33380;
        int v33382;
        ref bool ipfnR = ref state.ipfnR;
        v33382 = state.pcount2;
        if (!(v33382 > 0)) goto L33383;
        L33384:;
        v33380 = state.pcount1;
        if (!(v33380 > 0)) goto L33386;
        L33387:;
        vlx = Prim.C2I(cl[pxl]);
        pxl--;
        vrx = Prim.C2I(cr[pxr]);
        // With pcount0 = 2 and a stride of 5, a row reads right elements at pxr, pxr+5 and pxr+10.
        // It leaves pxr at pxr+15 before rfcs.inc2 is added.
        pxr = pxr + incr1;
        ipfnR = true;
        vbx = (vlx == vrx);
        v33376 = Prim.ToInt(vbx);
        vnx = state.pcount0;
        L33388:;
        vsx = v33376;
        vlx = Prim.C2I(cl[pxl]);
        pxl--;
        vrx = Prim.C2I(cr[pxr]);
        pxr = pxr + incr1;
        ipfnR = true;
        vbx = (vlx == vrx);
        v33376 = Prim.ToInt(vbx);
        vlx = v33376;
        vrx = vsx;
        ipfnR = false;
        // The new comparison value goes in vlx and the running sum in vrx before the checked
        // addition; it overflows only past int.MaxValue.
        v33376 = checked(vlx + vrx);
        if ((vnx = vnx - 1) > 0) goto L33388;
        iz[pxz] = v33376;
        pxz = pxz + incz1;
        if (apl.DATTN()) return;
        // The per-row right adjustment comes on top of the stride moves made during the row.
        pxr = pxr + incr2;
        if ((v33380 = v33380 - 1) > 0) goto L33387;
        L33386:;
        pxl = pxl + incl2;
        pxr = pxr + incr3;
        // The result cursor gets zfcs.inc2 here, not its per-row stride.
        pxz = pxz + incz2;
        if ((v33382 = v33382 - 1) > 0) goto L33384;
        L33383:;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Tests a char left element against a byte right element converted by Prim.Z2I, one pair per
    /// row, and stores the equality as a bool in bz. There is no summing, and all three cursors
    /// step back one place per row.
    /// </summary>
    internal static void ScexFn1155(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc2;
        int incz1 = zfcs.inc2;
        int incl2 = lfcs.inc3;
        int incr2 = rfcs.inc3;
        char[]? cl = lfcs.c;
        byte[]? zr = rfcs.z;
        BoolArray? bz = zfcs.b;
        int vlx;
        int vrx;
        bool vbx;
        int v33390;
        int v33392;
        ref bool ipfnR = ref state.ipfnR;
        v33392 = state.pcount2;
        if (!(v33392 > 0)) goto L33393;
        L33394:;
        v33390 = state.pcount1;
        if (!(v33390 > 0)) goto L33396;
        L33397:;
        vlx = Prim.C2I(cl[pxl]);
        pxl--;
        // The right cursor steps back here and then also moves by rfcs.inc2 at the end of the row.
        // Its net move per row is inc2 - 1.
        vrx = Prim.Z2I(zr[pxr]);
        pxr--;
        ipfnR = true;
        vbx = (vlx == vrx);
        // The raw bool goes straight into the BoolArray with no integer conversion.
        bz[pxz] = vbx;
        pxz--;
        // Returning here keeps the cursor fields at their entry values, although the bools already
        // written stay in bz.
        if (apl.DATTN()) return;
        pxr = pxr + incr1;
        if ((v33390 = v33390 - 1) > 0) goto L33397;
        L33396:;
        pxl = pxl + incl2;
        pxr = pxr + incr2;
        // zfcs.inc2 is applied once per block, after pcount1 single-slot steps.
        pxz = pxz + incz1;
        if ((v33392 = v33392 - 1) > 0) goto L33394;
        L33393:;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Sums equality results like ScexFn1153, but here the left cursor stays fixed during a row.
    /// The one char at pxl is tested against a backward run of pcount0 + 1 right bytes, with at
    /// least two comparisons.
    /// </summary>
    internal static void ScexFn1156(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc2;
        int incz1 = zfcs.inc2;
        int incl2 = lfcs.inc3;
        int incr2 = rfcs.inc3;
        char[]? cl = lfcs.c;
        byte[]? zr = rfcs.z;
        int[]? iz = zfcs.i;
        int vlx;
        int vrx;
        bool vbx;
        int v33400;
        int vsx;
        int vnx;
        int v33404;
        int v33406;
        ref bool ipfnR = ref state.ipfnR;
        v33406 = state.pcount2;
        if (!(v33406 > 0)) goto L33407;
        L33408:;
        v33404 = state.pcount1;
        if (!(v33404 > 0)) goto L33410;
        L33411:;
        // pxl is read but not moved here or in the loop. It changes only by lfcs.inc3 at block
        // end, so every row in a block uses the same left char.
        vlx = Prim.C2I(cl[pxl]);
        vrx = Prim.Z2I(zr[pxr]);
        pxr--;
        ipfnR = true;
        vbx = (vlx == vrx);
        v33400 = Prim.ToInt(vbx);
        vnx = state.pcount0;
        L33412:;
        vsx = v33400;
        vlx = Prim.C2I(cl[pxl]);
        vrx = Prim.Z2I(zr[pxr]);
        // Each comparison steps the byte cursor back one place, so pcount0 = 2 reads zr[pxr],
        // zr[pxr-1] and zr[pxr-2].
        pxr--;
        ipfnR = true;
        vbx = (vlx == vrx);
        v33400 = Prim.ToInt(vbx);
        vlx = v33400;
        vrx = vsx;
        ipfnR = false;
        v33400 = checked(vlx + vrx);
        if ((vnx = vnx - 1) > 0) goto L33412;
        iz[pxz] = v33400;
        pxz--;
        if (apl.DATTN()) return;
        // rfcs.inc2 then sets where the next row's backward run of bytes starts.
        pxr = pxr + incr1;
        if ((v33404 = v33404 - 1) > 0) goto L33411;
        L33410:;
        pxl = pxl + incl2;
        pxr = pxr + incr2;
        pxz = pxz + incz1;
        if ((v33406 = v33406 - 1) > 0) goto L33408;
        L33407:;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Stores one bool per row from a char and byte pair. The left cursor steps back one place, and
    /// the right and result cursors move by their inc1 + 1 strides.
    /// </summary>
    internal static void ScexFn1157(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc1 + 1;
        int incz1 = zfcs.inc1 + 1;
        int incr2 = rfcs.inc2;
        int incz2 = zfcs.inc2;
        int incl2 = lfcs.inc3;
        int incr3 = rfcs.inc3;
        char[]? cl = lfcs.c;
        byte[]? zr = rfcs.z;
        BoolArray? bz = zfcs.b;
        int vlx;
        int vrx;
        bool vbx;
        int v33414;
        int v33416;
        ref bool ipfnR = ref state.ipfnR;
        v33416 = state.pcount2;
        if (!(v33416 > 0)) goto L33417;
        L33418:;
        v33414 = state.pcount1;
        if (!(v33414 > 0)) goto L33420;
        L33421:;
        vlx = Prim.C2I(cl[pxl]);
        pxl--;
        vrx = Prim.Z2I(zr[pxr]);
        // With rfcs.inc1 = 0 the stride is 1, and with rfcs.inc2 = 2 the right cursor then lands 3
        // places further on for the next row.
        pxr = pxr + incr1;
        ipfnR = true;
        vbx = (vlx == vrx);
        bz[pxz] = vbx;
        // The result stride comes from zfcs.inc1 and does not depend on the right stride.
        pxz = pxz + incz1;
        if (apl.DATTN()) return;
        pxr = pxr + incr2;
        if ((v33414 = v33414 - 1) > 0) goto L33421;
        L33420:;
        pxl = pxl + incl2;
        pxr = pxr + incr3;
        pxz = pxz + incz2;
        if ((v33416 = v33416 - 1) > 0) goto L33418;
        L33417:;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Sums a row's comparisons of one fixed left char against pcount0 + 1 bytes read at a stride
    /// of rfcs.inc1 + 1. Each sum is written at a result stride of zfcs.inc1 + 1.
    /// </summary>
    internal static void ScexFn1158(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc1 + 1;
        int incz1 = zfcs.inc1 + 1;
        int incr2 = rfcs.inc2;
        int incz2 = zfcs.inc2;
        int incl2 = lfcs.inc3;
        int incr3 = rfcs.inc3;
        char[]? cl = lfcs.c;
        byte[]? zr = rfcs.z;
        int[]? iz = zfcs.i;
        int vlx;
        int vrx;
        bool vbx;
        int v33422;
        int vsx;
        int vnx;
        int v33426;
        int v33428;
        ref bool ipfnR = ref state.ipfnR;
        v33428 = state.pcount2;
        if (!(v33428 > 0)) goto L33429;
        L33430:;
        v33426 = state.pcount1;
        if (!(v33426 > 0)) goto L33432;
        L33433:;
        vlx = Prim.C2I(cl[pxl]);
        // pxl does not move within the row, so every byte in the run is tested against the same
        // char.
        vrx = Prim.Z2I(zr[pxr]);
        pxr = pxr + incr1;
        ipfnR = true;
        vbx = (vlx == vrx);
        v33422 = Prim.ToInt(vbx);
        vnx = state.pcount0;
        L33434:;
        vsx = v33422;
        vlx = Prim.C2I(cl[pxl]);
        vrx = Prim.Z2I(zr[pxr]);
        pxr = pxr + incr1;
        ipfnR = true;
        vbx = (vlx == vrx);
        v33422 = Prim.ToInt(vbx);
        vlx = v33422;
        vrx = vsx;
        ipfnR = false;
        // checked addition throws OverflowException past int.MaxValue, with ipfnR already set to
        // false.
        v33422 = checked(vlx + vrx);
        if ((vnx = vnx - 1) > 0) goto L33434;
        iz[pxz] = v33422;
        pxz = pxz + incz1;
        if (apl.DATTN()) return;
        pxr = pxr + incr2;
        if ((v33426 = v33426 - 1) > 0) goto L33433;
        L33432:;
        // lfcs.inc3 is the only left move, applied once per block.
        pxl = pxl + incl2;
        pxr = pxr + incr3;
        pxz = pxz + incz2;
        if ((v33428 = v33428 - 1) > 0) goto L33430;
        L33429:;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Char against char summing with a fixed left char and a right run that steps back one place
    /// per comparison. Each sum goes to iz, and the result cursor steps back one slot per row.
    /// </summary>
    internal static void ScexFn1159(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc2;
        int incz1 = zfcs.inc2;
        int incl2 = lfcs.inc3;
        int incr2 = rfcs.inc3;
        char[]? cl = lfcs.c;
        char[]? cr = rfcs.c;
        int[]? iz = zfcs.i;
        int vlx;
        int vrx;
        bool vbx;
        int v33436;
        int vsx;
        int vnx;
        int v33440;
        int v33442;
        ref bool ipfnR = ref state.ipfnR;
        v33442 = state.pcount2;
        if (!(v33442 > 0)) goto L33443;
        L33444:;
        v33440 = state.pcount1;
        if (!(v33440 > 0)) goto L33446;
        L33447:;
        vlx = Prim.C2I(cl[pxl]);
        vrx = Prim.C2I(cr[pxr]);
        // Only the right cursor moves during the row, so pcount0 = 1 reads cr[pxr] and cr[pxr-1]
        // against the same left char.
        pxr--;
        ipfnR = true;
        vbx = (vlx == vrx);
        v33436 = Prim.ToInt(vbx);
        vnx = state.pcount0;
        L33448:;
        vsx = v33436;
        vlx = Prim.C2I(cl[pxl]);
        vrx = Prim.C2I(cr[pxr]);
        pxr--;
        ipfnR = true;
        vbx = (vlx == vrx);
        v33436 = Prim.ToInt(vbx);
        vlx = v33436;
        vrx = vsx;
        ipfnR = false;
        // The checked sum combines the newest comparison with the running total kept in vsx.
        v33436 = checked(vlx + vrx);
        if ((vnx = vnx - 1) > 0) goto L33448;
        iz[pxz] = v33436;
        pxz--;
        if (apl.DATTN()) return;
        pxr = pxr + incr1;
        if ((v33440 = v33440 - 1) > 0) goto L33447;
        L33446:;
        // At block end the left cursor gets its only move, lfcs.inc3, and the result cursor gets
        // zfcs.inc2.
        pxl = pxl + incl2;
        pxr = pxr + incr2;
        pxz = pxz + incz1;
        if ((v33442 = v33442 - 1) > 0) goto L33444;
        L33443:;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Tests one char pair per row and stores a bool. The left, right and result cursors all step
    /// back one place per row.
    /// </summary>
    internal static void ScexFn1160(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc2;
        int incz1 = zfcs.inc2;
        int incl2 = lfcs.inc3;
        int incr2 = rfcs.inc3;
        char[]? cl = lfcs.c;
        char[]? cr = rfcs.c;
        BoolArray? bz = zfcs.b;
        int vlx;
        int vrx;
        bool vbx;
        int v33450;
        int v33452;
        ref bool ipfnR = ref state.ipfnR;
        v33452 = state.pcount2;
        if (!(v33452 > 0)) goto L33453;
        L33454:;
        v33450 = state.pcount1;
        if (!(v33450 > 0)) goto L33456;
        L33457:;
        vlx = Prim.C2I(cl[pxl]);
        pxl--;
        vrx = Prim.C2I(cr[pxr]);
        // After this step, adding rfcs.inc2 gives a net right move of inc2 - 1 per row.
        pxr--;
        ipfnR = true;
        vbx = (vlx == vrx);
        bz[pxz] = vbx;
        pxz--;
        // The attention check runs after each stored bool. Returning here skips the cursor
        // write-back.
        if (apl.DATTN()) return;
        pxr = pxr + incr1;
        if ((v33450 = v33450 - 1) > 0) goto L33457;
        L33456:;
        pxl = pxl + incl2;
        pxr = pxr + incr2;
        pxz = pxz + incz1;
        if ((v33452 = v33452 - 1) > 0) goto L33454;
        L33453:;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Tests one char pair per row and stores a bool. The left cursor steps back one place, and the
    /// right and result cursors use their inc1 + 1 strides.
    /// </summary>
    internal static void ScexFn1161(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc1 + 1;
        int incz1 = zfcs.inc1 + 1;
        int incr2 = rfcs.inc2;
        int incz2 = zfcs.inc2;
        int incl2 = lfcs.inc3;
        int incr3 = rfcs.inc3;
        char[]? cl = lfcs.c;
        char[]? cr = rfcs.c;
        BoolArray? bz = zfcs.b;
        int vlx;
        int vrx;
        bool vbx;
        int v33458;
        int v33460;
        ref bool ipfnR = ref state.ipfnR;
        v33460 = state.pcount2;
        if (!(v33460 > 0)) goto L33461;
        L33462:;
        v33458 = state.pcount1;
        if (!(v33458 > 0)) goto L33464;
        L33465:;
        vlx = Prim.C2I(cl[pxl]);
        pxl--;
        vrx = Prim.C2I(cr[pxr]);
        // The right cursor takes a stride step and then rfcs.inc2, so it moves inc1 + 1 + inc2 per
        // row.
        pxr = pxr + incr1;
        ipfnR = true;
        vbx = (vlx == vrx);
        bz[pxz] = vbx;
        pxz = pxz + incz1;
        if (apl.DATTN()) return;
        pxr = pxr + incr2;
        if ((v33458 = v33458 - 1) > 0) goto L33465;
        L33464:;
        pxl = pxl + incl2;
        pxr = pxr + incr3;
        // zfcs.inc2 is added once per block, after pcount1 stride steps.
        pxz = pxz + incz2;
        if ((v33460 = v33460 - 1) > 0) goto L33462;
        L33461:;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Sums a row of comparisons of the fixed left char against pcount0 + 1 right chars read at a
    /// stride of rfcs.inc1 + 1. Each sum is written at a stride of zfcs.inc1 + 1.
    /// </summary>
    internal static void ScexFn1162(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc1 + 1;
        int incz1 = zfcs.inc1 + 1;
        int incr2 = rfcs.inc2;
        int incz2 = zfcs.inc2;
        int incl2 = lfcs.inc3;
        int incr3 = rfcs.inc3;
        char[]? cl = lfcs.c;
        char[]? cr = rfcs.c;
        int[]? iz = zfcs.i;
        int vlx;
        int vrx;
        bool vbx;
        int v33466;
        int vsx;
        int vnx;
        int v33470;
        int v33472;
        ref bool ipfnR = ref state.ipfnR;
        v33472 = state.pcount2;
        if (!(v33472 > 0)) goto L33473;
        L33474:;
        v33470 = state.pcount1;
        if (!(v33470 > 0)) goto L33476;
        L33477:;
        vlx = Prim.C2I(cl[pxl]);
        vrx = Prim.C2I(cr[pxr]);
        // For example, inc1 = 1 gives a stride of 2, so pcount0 = 2 reads cr[pxr], cr[pxr+2] and
        // cr[pxr+4].
        pxr = pxr + incr1;
        ipfnR = true;
        vbx = (vlx == vrx);
        v33466 = Prim.ToInt(vbx);
        vnx = state.pcount0;
        L33478:;
        vsx = v33466;
        vlx = Prim.C2I(cl[pxl]);
        vrx = Prim.C2I(cr[pxr]);
        pxr = pxr + incr1;
        ipfnR = true;
        vbx = (vlx == vrx);
        v33466 = Prim.ToInt(vbx);
        vlx = v33466;
        vrx = vsx;
        ipfnR = false;
        // This throws OverflowException only if the running total passes int.MaxValue.
        v33466 = checked(vlx + vrx);
        if ((vnx = vnx - 1) > 0) goto L33478;
        iz[pxz] = v33466;
        pxz = pxz + incz1;
        if (apl.DATTN()) return;
        pxr = pxr + incr2;
        if ((v33470 = v33470 - 1) > 0) goto L33477;
        L33476:;
        // lfcs.inc3 moves the left char once per block, so every row in the block uses the same
        // one.
        pxl = pxl + incl2;
        pxr = pxr + incr3;
        pxz = pxz + incz2;
        if ((v33472 = v33472 - 1) > 0) goto L33474;
        L33473:;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Takes each of pcount0 left bools in turn and pairs it with a run of pcount1 consecutive
    /// right bools. It writes the checked sum of their Prim.ToInt values to consecutive iz slots,
    /// and pxz only ever moves forward by one.
    /// </summary>
    internal static void ScexFn1163(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc2;
        BoolArray? bl = lfcs.b;
        BoolArray? br = rfcs.b;
        int[]? iz = zfcs.i;
        int vlx;
        int vrx;
        int vsx;
        // Neither count is checked before use. Both loop tests follow their bodies, so each loop
        // runs at least once, and pcount0 = 2 with pcount1 = 3 writes six results at pxz through
        // pxz+5.
        int v33480 = state.pcount0;
        L33481:;
        // The left element is converted once per outer pass and reused for the whole inner run.
        vlx = Prim.ToInt(bl[pxl]);
        pxl++;
        int v33484 = state.pcount1;
        L33485:;
        vrx = Prim.ToInt(br[pxr]);
        pxr++;
        vsx = checked(vlx + vrx);
        iz[pxz] = vsx;
        pxz++;
        if ((v33484 = v33484 - 1) > 0) goto L33485;
        // The attention check runs once per left element, after its full run. An early return
        // keeps the px fields at their entry values.
        if (apl.DATTN()) return;
        // After the run pxr has moved forward by pcount1, and rfcs.inc2 sets the start of the next
        // run. With pcount1 = 3 and inc2 = -3, every left element meets the same three right
        // elements.
        pxr = pxr + incr1;
        if ((v33480 = v33480 - 1) > 0) goto L33481;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    internal static void ScexFn1164(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc2;
        BoolArray? bl = lfcs.b;
        BoolArray? br = rfcs.b;
        double[]? dz = zfcs.d;
        double dlx;
        double drx;
        double dox;
        int v33488 = state.pcount0;
        L33489:;
        dlx = Prim.ToDouble(bl[pxl]);
        pxl++;
        int v33492 = state.pcount1;
        L33493:;
        drx = Prim.ToDouble(br[pxr]);
        pxr++;
        // The double sum cannot throw like checked int addition. Num.Check gets the raw sum before
        // the store.
        dox = Num.Check(dlx + drx);
        dz[pxz] = dox;
        pxz++;
        if ((v33492 = v33492 - 1) > 0) goto L33493;
        if (apl.DATTN()) return;
        pxr = pxr + incr1;
        if ((v33488 = v33488 - 1) > 0) goto L33489;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Pairs left bools with runs of right ints and stores the checked int sums in iz.
    /// </summary>
    internal static void ScexFn1165(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc2;
        BoolArray? bl = lfcs.b;
        int[]? ir = rfcs.i;
        int[]? iz = zfcs.i;
        int vlx;
        int vrx;
        int vsx;
        int v33496 = state.pcount0;
        L33497:;
        vlx = Prim.ToInt(bl[pxl]);
        pxl++;
        int v33500 = state.pcount1;
        L33501:;
        vrx = ir[pxr];
        pxr++;
        // A right element of int.MaxValue makes this throw OverflowException whenever the
        // converted left value is positive.
        vsx = checked(vlx + vrx);
        iz[pxz] = vsx;
        pxz++;
        if ((v33500 = v33500 - 1) > 0) goto L33501;
        if (apl.DATTN()) return;
        // rfcs.inc2 repositions the right cursor once per left element.
        pxr = pxr + incr1;
        if ((v33496 = v33496 - 1) > 0) goto L33497;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Pairs left bools with runs of right ints but adds in double. Each sum goes through Num.Check
    /// into dz.
    /// </summary>
    internal static void ScexFn1166(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc2;
        BoolArray? bl = lfcs.b;
        int[]? ir = rfcs.i;
        double[]? dz = zfcs.d;
        double dlx;
        double drx;
        double dox;
        int v33504 = state.pcount0;
        L33505:;
        dlx = Prim.ToDouble(bl[pxl]);
        pxl++;
        int v33508 = state.pcount1;
        L33509:;
        drx = Prim.ToDouble(ir[pxr]);
        pxr++;
        // Converting the int to double first means int.MaxValue plus a positive left value gives a
        // larger double instead of throwing.
        dox = Num.Check(dlx + drx);
        dz[pxz] = dox;
        pxz++;
        if ((v33508 = v33508 - 1) > 0) goto L33509;
        if (apl.DATTN()) return;
        pxr = pxr + incr1;
        if ((v33504 = v33504 - 1) > 0) goto L33505;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Pairs left bools converted to double with runs of right doubles read directly. Each sum goes
    /// through Num.Check into dz.
    /// </summary>
    internal static void ScexFn1167(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc2;
        BoolArray? bl = lfcs.b;
        double[]? dr = rfcs.d;
        double[]? dz = zfcs.d;
        double dlx;
        double drx;
        double dox;
        int v33512 = state.pcount0;
        L33513:;
        dlx = Prim.ToDouble(bl[pxl]);
        pxl++;
        int v33516 = state.pcount1;
        L33517:;
        drx = dr[pxr];
        pxr++;
        // Only the left side needs converting; drx is already a double.
        dox = Num.Check(dlx + drx);
        dz[pxz] = dox;
        pxz++;
        if ((v33516 = v33516 - 1) > 0) goto L33517;
        if (apl.DATTN()) return;
        pxr = pxr + incr1;
        if ((v33512 = v33512 - 1) > 0) goto L33513;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Pairs left bools with runs of right bools and stores the checked difference, left minus
    /// right, of their Prim.ToInt values in iz.
    /// </summary>
    internal static void ScexFn1168(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc2;
        BoolArray? bl = lfcs.b;
        BoolArray? br = rfcs.b;
        int[]? iz = zfcs.i;
        int vlx;
        int vrx;
        int vsx;
        int v33520 = state.pcount0;
        L33521:;
        vlx = Prim.ToInt(bl[pxl]);
        pxl++;
        int v33524 = state.pcount1;
        L33525:;
        vrx = Prim.ToInt(br[pxr]);
        pxr++;
        // The operand order matters: vlx is the left element fixed for the run, and each right
        // element is subtracted from it.
        vsx = checked(vlx - vrx);
        iz[pxz] = vsx;
        pxz++;
        if ((v33524 = v33524 - 1) > 0) goto L33525;
        if (apl.DATTN()) return;
        pxr = pxr + incr1;
        if ((v33520 = v33520 - 1) > 0) goto L33521;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Same subtraction of right bools from left bools as ScexFn1168. Here it is done in double and
    /// passed through Num.Check into dz.
    /// </summary>
    internal static void ScexFn1169(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc2;
        BoolArray? bl = lfcs.b;
        BoolArray? br = rfcs.b;
        double[]? dz = zfcs.d;
        double dlx;
        double drx;
        double dox;
        int v33528 = state.pcount0;
        L33529:;
        dlx = Prim.ToDouble(bl[pxl]);
        pxl++;
        int v33532 = state.pcount1;
        L33533:;
        drx = Prim.ToDouble(br[pxr]);
        pxr++;
        // Num.Check gets the difference before it is stored.
        dox = Num.Check(dlx - drx);
        dz[pxz] = dox;
        pxz++;
        if ((v33532 = v33532 - 1) > 0) goto L33533;
        if (apl.DATTN()) return;
        pxr = pxr + incr1;
        if ((v33528 = v33528 - 1) > 0) goto L33529;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Pairs left bools with runs of right ints and stores the checked difference, left minus
    /// right, in iz.
    /// </summary>
    internal static void ScexFn1170(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc2;
        BoolArray? bl = lfcs.b;
        int[]? ir = rfcs.i;
        int[]? iz = zfcs.i;
        int vlx;
        int vrx;
        int vsx;
        int v33536 = state.pcount0;
        L33537:;
        vlx = Prim.ToInt(bl[pxl]);
        pxl++;
        int v33540 = state.pcount1;
        L33541:;
        vrx = ir[pxr];
        pxr++;
        // A right element of int.MinValue makes this throw OverflowException when the converted
        // left value is zero or positive.
        vsx = checked(vlx - vrx);
        iz[pxz] = vsx;
        pxz++;
        if ((v33540 = v33540 - 1) > 0) goto L33541;
        if (apl.DATTN()) return;
        pxr = pxr + incr1;
        if ((v33536 = v33536 - 1) > 0) goto L33537;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Subtracts runs of right ints from left bools in double and stores each result through
    /// Num.Check in dz.
    /// </summary>
    internal static void ScexFn1171(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc2;
        BoolArray? bl = lfcs.b;
        int[]? ir = rfcs.i;
        double[]? dz = zfcs.d;
        double dlx;
        double drx;
        double dox;
        int v33544 = state.pcount0;
        L33545:;
        dlx = Prim.ToDouble(bl[pxl]);
        pxl++;
        int v33548 = state.pcount1;
        L33549:;
        drx = Prim.ToDouble(ir[pxr]);
        pxr++;
        // Working in double means int.MinValue on the right gives a large positive double instead
        // of an exception.
        dox = Num.Check(dlx - drx);
        dz[pxz] = dox;
        pxz++;
        if ((v33548 = v33548 - 1) > 0) goto L33549;
        if (apl.DATTN()) return;
        pxr = pxr + incr1;
        if ((v33544 = v33544 - 1) > 0) goto L33545;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Subtracts runs of right doubles from left bools converted to double, through Num.Check into
    /// dz.
    /// </summary>
    internal static void ScexFn1172(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc2;
        BoolArray? bl = lfcs.b;
        double[]? dr = rfcs.d;
        double[]? dz = zfcs.d;
        double dlx;
        double drx;
        double dox;
        int v33552 = state.pcount0;
        L33553:;
        dlx = Prim.ToDouble(bl[pxl]);
        pxl++;
        int v33556 = state.pcount1;
        L33557:;
        drx = dr[pxr];
        pxr++;
        // The left value is fixed for the whole run, and each right double is subtracted from it
        // in turn.
        dox = Num.Check(dlx - drx);
        dz[pxz] = dox;
        pxz++;
        if ((v33556 = v33556 - 1) > 0) goto L33557;
        if (apl.DATTN()) return;
        pxr = pxr + incr1;
        if ((v33552 = v33552 - 1) > 0) goto L33553;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Pairs each left bool with a run of right bools and stores their logical and in bz, with no
    /// numeric conversion.
    /// </summary>
    internal static void ScexFn1173(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc2;
        BoolArray? bl = lfcs.b;
        BoolArray? br = rfcs.b;
        BoolArray? bz = zfcs.b;
        bool blx;
        bool brx;
        bool box;
        int v33560 = state.pcount0;
        L33561:;
        blx = bl[pxl];
        pxl++;
        int v33564 = state.pcount1;
        L33565:;
        brx = br[pxr];
        pxr++;
        // On bools, & evaluates both sides and gives true only when both are true. For example,
        // true & false stores false.
        box = blx & brx;
        bz[pxz] = box;
        pxz++;
        if ((v33564 = v33564 - 1) > 0) goto L33565;
        // The attention check and the rfcs.inc2 move happen once per left element, as in the
        // arithmetic variants.
        if (apl.DATTN()) return;
        pxr = pxr + incr1;
        if ((v33560 = v33560 - 1) > 0) goto L33561;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Pairs each left bool with a run of right ints and picks rather than multiplies. A true left
    /// element copies each right int and a false one writes 0.
    /// </summary>
    internal static void ScexFn1174(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc2;
        BoolArray? bl = lfcs.b;
        int[]? ir = rfcs.i;
        int[]? iz = zfcs.i;
        bool blx;
        int vrx;
        int vsx;
        int v33568 = state.pcount0;
        L33569:;
        blx = bl[pxl];
        pxl++;
        int v33572 = state.pcount1;
        L33573:;
        vrx = ir[pxr];
        pxr++;
        // For example, vrx = 7 stores 7 when blx is true and 0 when it is false. No arithmetic
        // happens, so this path cannot throw OverflowException.
        vsx = (blx ? vrx : 0);
        iz[pxz] = vsx;
        pxz++;
        if ((v33572 = v33572 - 1) > 0) goto L33573;
        // The attention check runs once per left element. Returning here leaves the cursor fields
        // at their entry values.
        if (apl.DATTN()) return;
        pxr = pxr + incr1;
        if ((v33568 = v33568 - 1) > 0) goto L33569;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

    /// <summary>
    /// Double form of the selection in ScexFn1174. A true left element copies each right double
    /// unchanged and a false one writes 0.0, with no Num.Check call.
    /// </summary>
    internal static void ScexFn1175(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs;
        BrideTo.Core.ScexFcs rfcs = state.rfcs;
        BrideTo.Core.ScexFcs zfcs = state.zfcs;
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;
        int incr1 = rfcs.inc2;
        BoolArray? bl = lfcs.b;
        double[]? dr = rfcs.d;
        double[]? dz = zfcs.d;
        bool blx;
        double drx;
        double dox;
        int v33576 = state.pcount0;
        L33577:;
        blx = bl[pxl];
        pxl++;
        int v33580 = state.pcount1;
        L33581:;
        drx = dr[pxr];
        pxr++;
        // A false left element gives 0.0 whatever drx holds, including infinity or NaN. A true one
        // keeps drx exactly, including its sign.
        dox = (blx ? drx : 0.0);
        dz[pxz] = dox;
        pxz++;
        if ((v33580 = v33580 - 1) > 0) goto L33581;
        if (apl.DATTN()) return;
        // rfcs.inc2 sets the start of the right run for the next left element. With pcount1 = 4
        // and inc2 = -4, every left element reuses the same four doubles.
        pxr = pxr + incr1;
        if ((v33576 = v33576 - 1) > 0) goto L33577;
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

}
