/*
 * Compares bytes from a left operand against bytes or chars from a right operand, and writes one
 * Boolean per result position into a BoolArray. Each variant walks the three operands through
 * three nested counts taken from the shared ScexState. It reads its start positions from the px
 * fields of lfcs, rfcs and zfcs, steps them by fixed amounts or by the inc1, inc2 and inc3
 * strides, and stores the moved positions back into px when the counts run out. Most variants fold
 * a run of comparisons into each result cell, using OR over inequality, AND over equality or AND
 * over inequality, while ScexFn1052 and ScexFn1053 store one comparison per cell. Every variant
 * polls apl.DATTN() after each stored cell and returns at once when it reports true.
 */
namespace BrideTo.Scex;

public partial class ScexFns
{
    /// <summary>
    /// The result cell is true when the fixed left byte differs from at least one of pcount0 + 1
    /// right bytes read at stride rfcs.inc1 + 1, so this is an OR over inequality. The left
    /// position stays put for every cell of one outer pass and moves only by lfcs.inc3 between
    /// passes. The right position gains rfcs.inc2 after each cell and rfcs.inc3 after each pass.
    /// The result steps by zfcs.inc1 + 1 per cell and zfcs.inc2 per pass.
    /// </summary>
    internal static void ScexFn1050(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        // Adding one to inc1 gives the step actually used: inc1 = 0 walks adjacent items, and inc1
        // = -2 walks backwards one item at a time.
        int rInc = rfcs.inc1 + 1, zInc = zfcs.inc1 + 1;
        int rInc2 = rfcs.inc2;
        int zInc2 = zfcs.inc2;
        int lInc3 = lfcs.inc3, rInc3 = rfcs.inc3;
        byte[] lz = lfcs.z;
        byte[] rz = rfcs.z;
        BrideTo.Data.BoolArray zb = zfcs.b;
        bool dyop;
        int lv, rv;
        Boolean unequal, bres, nres;
        int pcount0, pcount1, pcount2;
        ref bool ipfnR = ref state.ipfnR;

        pcount2 = state.pcount2;
        // With no outer passes the function leaves before touching anything, so all three px
        // fields keep their entry values.
        if (pcount2 <= 0) return;

        do
        {
            pcount1 = state.pcount1;
            if (pcount1 > 0)
            {
                do
                {
                    // The first pair seeds the cell's value before the inner loop folds in the
                    // rest. lpx is not advanced here or in the inner loop, so every comparison in
                    // this pass reuses the same left byte.
                    lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                    rv = BrideTo.Core.Prim.Z2I(rz[rpx]);
                    // ipfnR is a reference to the ipfnR field of the state passed in, so each
                    // write lands there. It is true from each right fetch until the combine step
                    // clears it.
                    rpx += rInc; ipfnR = true;
                    unequal = (lv != rv);
                    pcount0 = state.pcount0;
                    // This is a do-while, so it runs at least once, and pcount0 = 0 still folds in
                    // a second pair. With pcount0 = 2 and left value 5 against right values 5, 5,
                    // 7, the cell goes false, false, then true.
                    do
                    {
                        bres = unequal;
                        lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                        rv = BrideTo.Core.Prim.Z2I(rz[rpx]);
                        rpx += rInc; ipfnR = true;
                        unequal = (lv != rv);
                        nres = unequal;
                        // bres holds the value accumulated so far and nres the newest comparison.
                        // OR makes the cell true once any pair differs, and ipfnR drops back to
                        // false after each fold.
                        dyop = bres; ipfnR = false;
                        unequal = nres | dyop;
                    } while (--pcount0 > 0);
                    // zb is indexed directly by zpx, so every index reached through the starting
                    // px and the strides must lie inside the BoolArray.
                    zb[zpx] = unequal;
                    zpx += zInc;
                    // DATTN is checked once per stored cell. A true return leaves at once and
                    // skips the write-back below, so the px fields still hold their entry
                    // positions while zb already holds the cells written so far.
                    if (apl.DATTN()) return;
                    // After the cell's run, the right position skips a further rfcs.inc2. For
                    // example, rInc 1, pcount0 2 and inc2 4 move rpx by 3 + 4 = 7 per cell.
                    rpx += rInc2;
                } while (--pcount1 > 0);
            }

            // Between outer passes each operand moves by its own stride: inc3 for left and right,
            // and inc2 for the result.
            lpx += lInc3;
            rpx += rInc3;
            zpx += zInc2;
        }
        while (--pcount2 > 0);

        // The final positions go back into the descriptors held by the state, so state.lfcs,
        // state.rfcs and state.zfcs now show where the last pass stopped.
        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// This is the same OR-over-inequality fold as ScexFn1050, but the right operand is a char
    /// array read through C2I and walked downward one item at a time. Each cell is written at a
    /// decrementing result index. The left byte again stays fixed within an outer pass and moves
    /// only by lfcs.inc3.
    /// </summary>
    internal static void ScexFn1051(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rInc = rfcs.inc2;
        int zInc = zfcs.inc2;
        int lInc3 = lfcs.inc3, rInc3 = rfcs.inc3;
        byte[] lz = lfcs.z;
        char[] rz = rfcs.c;
        BrideTo.Data.BoolArray zb = zfcs.b;
        bool dyop, bres, nres;
        int lv, rv;
        Boolean unequal;
        int pcount0, pcount1, pcount2;
        ref bool ipfnR = ref state.ipfnR;

        pcount2 = state.pcount2;
        if (pcount2 <= 0) return;

        do
        {
            pcount1 = state.pcount1;
            if (pcount1 > 0)
            {
                do
                {
                    lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                    // C2I turns the char into an int so it can be compared with the converted left
                    // byte; whether a pair matches depends on both conversions.
                    rv = BrideTo.Core.Prim.C2I(rz[rpx]);
                    // rpx steps down by one per item. With pcount0 = 1 and rpx = 9, the cell
                    // compares against rz[9] and rz[8], leaving rpx at 7 before rfcs.inc2 is
                    // added.
                    rpx--; ipfnR = true;
                    unequal = (lv != rv);
                    pcount0 = state.pcount0;
                    do
                    {
                        bres = unequal;
                        lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                        rv = BrideTo.Core.Prim.C2I(rz[rpx]);
                        rpx--; ipfnR = true;
                        unequal = (lv != rv);
                        nres = unequal;
                        dyop = bres; ipfnR = false;
                        unequal = nres | dyop;
                    } while (--pcount0 > 0);
                    zb[zpx] = unequal;
                    // The result is filled downward; zfcs.inc2 is added only between outer passes,
                    // not per cell.
                    zpx--;
                    if (apl.DATTN()) return;
                    // Here rInc is rfcs.inc2, not an item step, and it is applied once per stored
                    // cell.
                    rpx += rInc;
                } while (--pcount1 > 0);
            }

            lpx += lInc3;
            rpx += rInc3;
            zpx += zInc;
        }
        while (--pcount2 > 0);

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// This variant computes element-wise inequality with no reduction: each cell is the converted
    /// lz[lpx] compared with the converted rz[rpx] for one pair. The left, right and result
    /// positions all step down by one per cell. pcount0 is never read, so each outer pass writes
    /// exactly pcount1 cells.
    /// </summary>
    internal static void ScexFn1052(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rInc = rfcs.inc2;
        int zInc = zfcs.inc2;
        int lInc3 = lfcs.inc3, rInc3 = rfcs.inc3;
        byte[] lz = lfcs.z;
        char[] rz = rfcs.c;
        BrideTo.Data.BoolArray zb = zfcs.b;
        int lv, rv;
        Boolean unequal;
        int pcount1, pcount2;
        ref bool ipfnR = ref state.ipfnR;

        pcount2 = state.pcount2;
        if (pcount2 <= 0) return;

        do
        {
            pcount1 = state.pcount1;
            if (pcount1 > 0)
            {
                do
                {
                    lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                    lpx--;
                    rv = BrideTo.Core.Prim.C2I(rz[rpx]);
                    // ipfnR is set true and never cleared in this variant, so once any pair has
                    // been read it stays true after the function ends.
                    rpx--; ipfnR = true;
                    unequal = (lv != rv);
                    zb[zpx] = unequal;
                    zpx--;
                    if (apl.DATTN()) return;
                    // rfcs.inc2 is added after every cell. With inc2 = 0 the right position moves
                    // only by the decrement, reading rpx 9, 8, 7 for three cells.
                    rpx += rInc;
                } while (--pcount1 > 0);
            }

            lpx += lInc3;
            rpx += rInc3;
            // Only zfcs.inc2 is added between passes; within a pass the result index falls by one
            // per cell.
            zpx += zInc;
        }
        while (--pcount2 > 0);

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// This variant computes element-wise inequality like ScexFn1052, with the left bytes still
    /// read downward. The right chars and the result cells instead step by inc1 + 1 of their own
    /// descriptors. The right position gets an extra rfcs.inc2 per cell, and the result gets
    /// zfcs.inc2 per outer pass.
    /// </summary>
    internal static void ScexFn1053(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rInc = rfcs.inc1 + 1, zInc = zfcs.inc1 + 1;
        int rInc2 = rfcs.inc2;
        int zInc2 = zfcs.inc2;
        int lInc3 = lfcs.inc3, rInc3 = rfcs.inc3;
        byte[] lz = lfcs.z;
        char[] rz = rfcs.c;
        BrideTo.Data.BoolArray zb = zfcs.b;
        int lv, rv;
        Boolean unequal;
        int pcount1, pcount2;
        ref bool ipfnR = ref state.ipfnR;

        pcount2 = state.pcount2;
        if (pcount2 <= 0) return;

        do
        {
            pcount1 = state.pcount1;
            if (pcount1 > 0)
            {
                do
                {
                    lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                    lpx--;
                    rv = BrideTo.Core.Prim.C2I(rz[rpx]);
                    // With rfcs.inc1 = 2 and rfcs.inc2 = 1, each cell moves the right position 3 +
                    // 1 = 4 items.
                    rpx += rInc; ipfnR = true;
                    unequal = (lv != rv);
                    zb[zpx] = unequal;
                    // The result advances by zfcs.inc1 + 1 per cell, so inc1 = 0 writes adjacent
                    // cells.
                    zpx += zInc;
                    if (apl.DATTN()) return;
                    rpx += rInc2;
                } while (--pcount1 > 0);
            }

            lpx += lInc3;
            rpx += rInc3;
            zpx += zInc2;
        }
        while (--pcount2 > 0);

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// This is an OR over inequality with a fixed left byte per outer pass, like ScexFn1050, but
    /// the right operand is a char array. The right and result positions advance by inc1 + 1 of
    /// their descriptors.
    /// </summary>
    internal static void ScexFn1054(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rInc = rfcs.inc1 + 1, zInc = zfcs.inc1 + 1;
        int rInc2 = rfcs.inc2;
        int zInc2 = zfcs.inc2;
        int lInc3 = lfcs.inc3, rInc3 = rfcs.inc3;
        byte[] lz = lfcs.z;
        char[] rz = rfcs.c;
        BrideTo.Data.BoolArray zb = zfcs.b;
        bool dyop;
        int lv, rv;
        Boolean unequal, bres, nres;
        int pcount0, pcount1, pcount2;
        ref bool ipfnR = ref state.ipfnR;

        pcount2 = state.pcount2;
        if (pcount2 <= 0) return;

        do
        {
            pcount1 = state.pcount1;
            if (pcount1 > 0)
            {
                do
                {
                    lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                    rv = BrideTo.Core.Prim.C2I(rz[rpx]);
                    // The right position moves pcount0 + 1 times per cell by rInc, then once more
                    // by rfcs.inc2.
                    rpx += rInc; ipfnR = true;
                    unequal = (lv != rv);
                    pcount0 = state.pcount0;
                    do
                    {
                        bres = unequal;
                        lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                        rv = BrideTo.Core.Prim.C2I(rz[rpx]);
                        rpx += rInc; ipfnR = true;
                        unequal = (lv != rv);
                        nres = unequal;
                        dyop = bres; ipfnR = false;
                        // Once any right char differs from the left byte, the cell stays true for
                        // the rest of its run.
                        unequal = nres | dyop;
                    } while (--pcount0 > 0);
                    zb[zpx] = unequal;
                    zpx += zInc;
                    if (apl.DATTN()) return;
                    rpx += rInc2;
                } while (--pcount1 > 0);
            }

            lpx += lInc3;
            rpx += rInc3;
            zpx += zInc2;
        }
        while (--pcount2 > 0);

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// This is an AND over equality: the cell is true only when every one of pcount0 + 1 left
    /// bytes, read downward, equals the same right byte. rpx is not advanced inside a cell, so the
    /// right operand supplies one value per cell and moves by rfcs.inc2 between cells.
    /// </summary>
    internal static void ScexFn1055(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rInc = rfcs.inc2;
        int zInc = zfcs.inc2;
        int lInc3 = lfcs.inc3, rInc3 = rfcs.inc3;
        byte[] lz = lfcs.z;
        byte[] rz = rfcs.z;
        BrideTo.Data.BoolArray zb = zfcs.b;
        bool dyop;
        int lv, rv;
        Boolean same, bres, nres;
        int pcount0, pcount1, pcount2;
        ref bool ipfnR = ref state.ipfnR;

        pcount2 = state.pcount2;
        if (pcount2 <= 0) return;

        do
        {
            pcount1 = state.pcount1;
            if (pcount1 > 0)
            {
                do
                {
                    lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                    lpx--;
                    rv = BrideTo.Core.Prim.Z2I(rz[rpx]);
                    // rpx is left in place here, so the inner loop compares each following left
                    // byte with this same right byte.
                    ipfnR = true;
                    same = (lv == rv);
                    pcount0 = state.pcount0;
                    do
                    {
                        bres = same;
                        lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                        lpx--;
                        rv = BrideTo.Core.Prim.Z2I(rz[rpx]);
                        ipfnR = true;
                        same = (lv == rv);
                        nres = same;
                        dyop = bres; ipfnR = false;
                        // With left bytes 4, 4, 3 against right byte 4, the cell goes true, true,
                        // then false, and AND keeps it false.
                        same = nres & dyop;
                    } while (--pcount0 > 0);
                    zb[zpx] = same;
                    // Cells are written downward from zfcs.px; zfcs.inc2 is added between outer
                    // passes.
                    zpx--;
                    if (apl.DATTN()) return;
                    rpx += rInc;
                } while (--pcount1 > 0);
            }

            // lpx has already stepped down pcount0 + 1 times per cell before lfcs.inc3 is added
            // here. For example, two cells with pcount0 = 1 move it down 4 first.
            lpx += lInc3;
            rpx += rInc3;
            zpx += zInc;
        }
        while (--pcount2 > 0);

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// This is an AND over equality with both byte operands read downward in step, so a cell is
    /// true only when pcount0 + 1 consecutive pairs match item for item.
    /// </summary>
    internal static void ScexFn1056(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rInc = rfcs.inc2;
        int zInc = zfcs.inc2;
        int lInc3 = lfcs.inc3, rInc3 = rfcs.inc3;
        byte[] lz = lfcs.z;
        byte[] rz = rfcs.z;
        BrideTo.Data.BoolArray zb = zfcs.b;
        bool dyop;
        int lv, rv;
        Boolean same, bres, nres;
        int pcount0, pcount1, pcount2;
        ref bool ipfnR = ref state.ipfnR;

        pcount2 = state.pcount2;
        if (pcount2 <= 0) return;

        do
        {
            pcount1 = state.pcount1;
            if (pcount1 > 0)
            {
                do
                {
                    lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                    lpx--;
                    rv = BrideTo.Core.Prim.Z2I(rz[rpx]);
                    // Decrementing both positions together pairs lz[p - k] with rz[q - k] for k =
                    // 0 through pcount0.
                    rpx--;
                    ipfnR = true;
                    same = (lv == rv);
                    pcount0 = state.pcount0;
                    do
                    {
                        bres = same;
                        lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                        lpx--;
                        rv = BrideTo.Core.Prim.Z2I(rz[rpx]);
                        rpx--;
                        ipfnR = true;
                        same = (lv == rv);
                        nres = same;
                        dyop = bres; ipfnR = false;
                        same = nres & dyop;
                    } while (--pcount0 > 0);
                    zb[zpx] = same;
                    zpx--;
                    if (apl.DATTN()) return;
                    // rfcs.inc2 is added after each cell, while the left position gets its only
                    // extra stride, lfcs.inc3, between outer passes.
                    rpx += rInc;
                } while (--pcount1 > 0);
            }

            lpx += lInc3;
            rpx += rInc3;
            zpx += zInc;
        }
        while (--pcount2 > 0);

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// This is an AND over equality with left bytes read downward and right bytes stepped by
    /// rfcs.inc1 + 1. Result cells step by zfcs.inc1 + 1 per cell and by zfcs.inc2 per outer pass.
    /// </summary>
    internal static void ScexFn1057(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rInc = rfcs.inc1 + 1, zInc = zfcs.inc1 + 1;
        int rInc2 = rfcs.inc2;
        int zInc2 = zfcs.inc2;
        int lInc3 = lfcs.inc3, rInc3 = rfcs.inc3;
        byte[] lz = lfcs.z;
        byte[] rz = rfcs.z;
        BrideTo.Data.BoolArray zb = zfcs.b;
        bool dyop;
        int lv, rv;
        Boolean same, bres, nres;
        int pcount0, pcount1, pcount2;
        ref bool ipfnR = ref state.ipfnR;

        pcount2 = state.pcount2;
        if (pcount2 <= 0) return;

        do
        {
            pcount1 = state.pcount1;
            if (pcount1 > 0)
            {
                do
                {
                    lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                    lpx--;
                    rv = BrideTo.Core.Prim.Z2I(rz[rpx]);
                    // With rfcs.inc1 = 1 the right step is 2, so left items p and p - 1 are
                    // compared with right items q and q + 2.
                    rpx += rInc; ipfnR = true;
                    same = (lv == rv);
                    pcount0 = state.pcount0;
                    do
                    {
                        bres = same;
                        lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                        lpx--;
                        rv = BrideTo.Core.Prim.Z2I(rz[rpx]);
                        rpx += rInc; ipfnR = true;
                        same = (lv == rv);
                        nres = same;
                        dyop = bres; ipfnR = false;
                        same = nres & dyop;
                    } while (--pcount0 > 0);
                    zb[zpx] = same;
                    zpx += zInc;
                    if (apl.DATTN()) return;
                    // The right position gets rfcs.inc2 after each cell, on top of its pcount0 + 1
                    // item steps.
                    rpx += rInc2;
                } while (--pcount1 > 0);
            }

            lpx += lInc3;
            rpx += rInc3;
            zpx += zInc2;
        }
        while (--pcount2 > 0);

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// This is an AND over equality between left bytes and right chars, both read downward in step,
    /// with the result written downward one cell at a time.
    /// </summary>
    internal static void ScexFn1058(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rInc = rfcs.inc2;
        int zInc = zfcs.inc2;
        int lInc3 = lfcs.inc3, rInc3 = rfcs.inc3;
        byte[] lz = lfcs.z;
        char[] rz = rfcs.c;
        BrideTo.Data.BoolArray zb = zfcs.b;
        bool dyop;
        int lv, rv;
        Boolean same, bres, nres;
        int pcount0, pcount1, pcount2;
        ref bool ipfnR = ref state.ipfnR;

        pcount2 = state.pcount2;
        if (pcount2 <= 0) return;

        do
        {
            pcount1 = state.pcount1;
            if (pcount1 > 0)
            {
                do
                {
                    lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                    lpx--;
                    // Equality is decided on the int values returned by Z2I and C2I, not on the
                    // raw byte and char.
                    rv = BrideTo.Core.Prim.C2I(rz[rpx]);
                    rpx--;
                    ipfnR = true;
                    same = (lv == rv);
                    pcount0 = state.pcount0;
                    do
                    {
                        bres = same;
                        lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                        lpx--;
                        rv = BrideTo.Core.Prim.C2I(rz[rpx]);
                        rpx--;
                        ipfnR = true;
                        same = (lv == rv);
                        nres = same;
                        dyop = bres; ipfnR = false;
                        same = nres & dyop;
                    } while (--pcount0 > 0);
                    zb[zpx] = same;
                    zpx--;
                    if (apl.DATTN()) return;
                    // After a cell of pcount0 + 1 pairs, rpx has dropped by pcount0 + 1 and then
                    // shifts by rfcs.inc2.
                    rpx += rInc;
                } while (--pcount1 > 0);
            }

            lpx += lInc3;
            rpx += rInc3;
            zpx += zInc;
        }
        while (--pcount2 > 0);

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// This is an AND over equality of a run of left bytes, read downward, against a single right
    /// char per cell. The right position moves only by rfcs.inc2 after each cell and by rfcs.inc3
    /// after each pass.
    /// </summary>
    internal static void ScexFn1059(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rInc = rfcs.inc2;
        int zInc = zfcs.inc2;
        int lInc3 = lfcs.inc3, rInc3 = rfcs.inc3;
        byte[] lz = lfcs.z;
        char[] rz = rfcs.c;
        BrideTo.Data.BoolArray zb = zfcs.b;
        bool dyop;
        int lv, rv;
        Boolean same, bres, nres;
        int pcount0, pcount1, pcount2;
        ref bool ipfnR = ref state.ipfnR;

        pcount2 = state.pcount2;
        if (pcount2 <= 0) return;

        do
        {
            pcount1 = state.pcount1;
            if (pcount1 > 0)
            {
                do
                {
                    lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                    lpx--;
                    rv = BrideTo.Core.Prim.C2I(rz[rpx]);
                    // There is no right step here, so every pair in the run reuses rz[rpx].
                    ipfnR = true;
                    same = (lv == rv);
                    pcount0 = state.pcount0;
                    do
                    {
                        bres = same;
                        lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                        lpx--;
                        rv = BrideTo.Core.Prim.C2I(rz[rpx]);
                        ipfnR = true;
                        same = (lv == rv);
                        nres = same;
                        dyop = bres; ipfnR = false;
                        // With pcount0 = 0 the do-while still runs once, so the cell checks two
                        // left bytes against the one char.
                        same = nres & dyop;
                    } while (--pcount0 > 0);
                    zb[zpx] = same;
                    zpx--;
                    if (apl.DATTN()) return;
                    rpx += rInc;
                } while (--pcount1 > 0);
            }

            lpx += lInc3;
            rpx += rInc3;
            zpx += zInc;
        }
        while (--pcount2 > 0);

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// This is an AND over equality with left bytes read downward and right chars stepped by
    /// rfcs.inc1 + 1; it is the char counterpart of ScexFn1057.
    /// </summary>
    internal static void ScexFn1060(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rInc = rfcs.inc1 + 1, zInc = zfcs.inc1 + 1;
        int rInc2 = rfcs.inc2;
        int zInc2 = zfcs.inc2;
        int lInc3 = lfcs.inc3, rInc3 = rfcs.inc3;
        byte[] lz = lfcs.z;
        char[] rz = rfcs.c;
        BrideTo.Data.BoolArray zb = zfcs.b;
        bool dyop;
        int lv, rv;
        Boolean same, bres, nres;
        int pcount0, pcount1, pcount2;
        ref bool ipfnR = ref state.ipfnR;

        pcount2 = state.pcount2;
        if (pcount2 <= 0) return;

        do
        {
            pcount1 = state.pcount1;
            if (pcount1 > 0)
            {
                do
                {
                    lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                    lpx--;
                    rv = BrideTo.Core.Prim.C2I(rz[rpx]);
                    // Each cell consumes pcount0 + 1 right items at stride rInc before rfcs.inc2
                    // is added.
                    rpx += rInc; ipfnR = true;
                    same = (lv == rv);
                    pcount0 = state.pcount0;
                    do
                    {
                        bres = same;
                        lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                        lpx--;
                        rv = BrideTo.Core.Prim.C2I(rz[rpx]);
                        rpx += rInc; ipfnR = true;
                        same = (lv == rv);
                        nres = same;
                        dyop = bres; ipfnR = false;
                        same = nres & dyop;
                    } while (--pcount0 > 0);
                    zb[zpx] = same;
                    // zInc is zfcs.inc1 + 1, so result cells need not be adjacent; zfcs.inc2 adds
                    // a further jump only between outer passes.
                    zpx += zInc;
                    if (apl.DATTN()) return;
                    rpx += rInc2;
                } while (--pcount1 > 0);
            }

            lpx += lInc3;
            rpx += rInc3;
            zpx += zInc2;
        }
        while (--pcount2 > 0);

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// This is an AND over inequality: a cell is true only when every one of pcount0 + 1 left
    /// bytes, read downward, differs from the one right byte held for that cell. Unlike the OR
    /// variants, a single matching pair makes the cell false.
    /// </summary>
    internal static void ScexFn1061(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rInc = rfcs.inc2;
        int zInc = zfcs.inc2;
        int lInc3 = lfcs.inc3, rInc3 = rfcs.inc3;
        byte[] lz = lfcs.z;
        byte[] rz = rfcs.z;
        BrideTo.Data.BoolArray zb = zfcs.b;
        bool dyop;
        int lv, rv;
        Boolean unequal, bres, nres;
        int pcount0, pcount1, pcount2;
        ref bool ipfnR = ref state.ipfnR;

        pcount2 = state.pcount2;
        if (pcount2 <= 0) return;

        do
        {
            pcount1 = state.pcount1;
            if (pcount1 > 0)
            {
                do
                {
                    lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                    lpx--;
                    rv = BrideTo.Core.Prim.Z2I(rz[rpx]);
                    // rpx does not move inside the cell; it shifts only by rfcs.inc2 after the
                    // cell is stored.
                    ipfnR = true;
                    unequal = (lv != rv);
                    pcount0 = state.pcount0;
                    do
                    {
                        bres = unequal;
                        lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                        lpx--;
                        rv = BrideTo.Core.Prim.Z2I(rz[rpx]);
                        ipfnR = true;
                        unequal = (lv != rv);
                        nres = unequal;
                        dyop = bres; ipfnR = false;
                        // Left bytes 1, 2 against right byte 2 give true then false, so the stored
                        // cell is false.
                        unequal = nres & dyop;
                    } while (--pcount0 > 0);
                    zb[zpx] = unequal;
                    zpx--;
                    if (apl.DATTN()) return;
                    rpx += rInc;
                } while (--pcount1 > 0);
            }

            lpx += lInc3;
            rpx += rInc3;
            zpx += zInc;
        }
        while (--pcount2 > 0);

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// This is an AND over inequality with both byte operands read downward in step; a cell is true
    /// only when no pair in its run matches.
    /// </summary>
    internal static void ScexFn1062(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rInc = rfcs.inc2;
        int zInc = zfcs.inc2;
        int lInc3 = lfcs.inc3, rInc3 = rfcs.inc3;
        byte[] lz = lfcs.z;
        byte[] rz = rfcs.z;
        BrideTo.Data.BoolArray zb = zfcs.b;
        bool dyop;
        int lv, rv;
        Boolean unequal, bres, nres;
        int pcount0, pcount1, pcount2;
        ref bool ipfnR = ref state.ipfnR;

        pcount2 = state.pcount2;
        if (pcount2 <= 0) return;

        do
        {
            pcount1 = state.pcount1;
            if (pcount1 > 0)
            {
                do
                {
                    lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                    lpx--;
                    rv = BrideTo.Core.Prim.Z2I(rz[rpx]);
                    // Both positions fall together, so left item p - k always meets right item q -
                    // k.
                    rpx--;
                    ipfnR = true;
                    unequal = (lv != rv);
                    pcount0 = state.pcount0;
                    do
                    {
                        bres = unequal;
                        lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                        lpx--;
                        rv = BrideTo.Core.Prim.Z2I(rz[rpx]);
                        rpx--;
                        ipfnR = true;
                        unequal = (lv != rv);
                        nres = unequal;
                        dyop = bres; ipfnR = false;
                        unequal = nres & dyop;
                    } while (--pcount0 > 0);
                    zb[zpx] = unequal;
                    zpx--;
                    if (apl.DATTN()) return;
                    // The right position then shifts by rfcs.inc2 before the next cell's run
                    // starts.
                    rpx += rInc;
                } while (--pcount1 > 0);
            }

            lpx += lInc3;
            rpx += rInc3;
            zpx += zInc;
        }
        while (--pcount2 > 0);

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// This is an AND over inequality with left bytes read downward and right bytes stepped by
    /// rfcs.inc1 + 1. Result cells step by zfcs.inc1 + 1.
    /// </summary>
    internal static void ScexFn1063(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rInc = rfcs.inc1 + 1, zInc = zfcs.inc1 + 1;
        int rInc2 = rfcs.inc2;
        int zInc2 = zfcs.inc2;
        int lInc3 = lfcs.inc3, rInc3 = rfcs.inc3;
        byte[] lz = lfcs.z;
        byte[] rz = rfcs.z;
        BrideTo.Data.BoolArray zb = zfcs.b;
        bool dyop;
        int lv, rv;
        Boolean unequal, bres, nres;
        int pcount0, pcount1, pcount2;
        ref bool ipfnR = ref state.ipfnR;

        pcount2 = state.pcount2;
        if (pcount2 <= 0) return;

        do
        {
            pcount1 = state.pcount1;
            if (pcount1 > 0)
            {
                do
                {
                    lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                    lpx--;
                    rv = BrideTo.Core.Prim.Z2I(rz[rpx]);
                    // With rfcs.inc1 = -2 the step is -1, which matches the downward left walk
                    // item for item.
                    rpx += rInc; ipfnR = true;
                    unequal = (lv != rv);
                    pcount0 = state.pcount0;
                    do
                    {
                        bres = unequal;
                        lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                        lpx--;
                        rv = BrideTo.Core.Prim.Z2I(rz[rpx]);
                        rpx += rInc; ipfnR = true;
                        unequal = (lv != rv);
                        nres = unequal;
                        dyop = bres; ipfnR = false;
                        unequal = nres & dyop;
                    } while (--pcount0 > 0);
                    zb[zpx] = unequal;
                    zpx += zInc;
                    if (apl.DATTN()) return;
                    // rfcs.inc2 is added after each run; rfcs.inc3 is added only between outer
                    // passes.
                    rpx += rInc2;
                } while (--pcount1 > 0);
            }

            lpx += lInc3;
            rpx += rInc3;
            zpx += zInc2;
        }
        while (--pcount2 > 0);

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// This is an AND over inequality between left bytes and right chars, both read downward in
    /// step, with the result written downward.
    /// </summary>
    internal static void ScexFn1064(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rInc = rfcs.inc2;
        int zInc = zfcs.inc2;
        int lInc3 = lfcs.inc3, rInc3 = rfcs.inc3;
        byte[] lz = lfcs.z;
        char[] rz = rfcs.c;
        BrideTo.Data.BoolArray zb = zfcs.b;
        bool dyop;
        int lv, rv;
        Boolean unequal, bres, nres;
        int pcount0, pcount1, pcount2;
        ref bool ipfnR = ref state.ipfnR;

        pcount2 = state.pcount2;
        if (pcount2 <= 0) return;

        do
        {
            pcount1 = state.pcount1;
            if (pcount1 > 0)
            {
                do
                {
                    lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                    lpx--;
                    // The char passes through C2I before the comparison, so a pair counts as
                    // matching whenever the two converted ints are equal.
                    rv = BrideTo.Core.Prim.C2I(rz[rpx]);
                    rpx--;
                    ipfnR = true;
                    unequal = (lv != rv);
                    pcount0 = state.pcount0;
                    do
                    {
                        bres = unequal;
                        lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                        lpx--;
                        rv = BrideTo.Core.Prim.C2I(rz[rpx]);
                        rpx--;
                        ipfnR = true;
                        unequal = (lv != rv);
                        nres = unequal;
                        dyop = bres; ipfnR = false;
                        unequal = nres & dyop;
                    } while (--pcount0 > 0);
                    zb[zpx] = unequal;
                    zpx--;
                    if (apl.DATTN()) return;
                    // rInc is rfcs.inc2 here and is applied once per stored cell.
                    rpx += rInc;
                } while (--pcount1 > 0);
            }

            lpx += lInc3;
            rpx += rInc3;
            zpx += zInc;
        }
        while (--pcount2 > 0);

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// This is an AND over inequality of a downward run of left bytes against one right char per
    /// cell; the right position moves by rfcs.inc2 per cell.
    /// </summary>
    internal static void ScexFn1065(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rInc = rfcs.inc2;
        int zInc = zfcs.inc2;
        int lInc3 = lfcs.inc3, rInc3 = rfcs.inc3;
        byte[] lz = lfcs.z;
        char[] rz = rfcs.c;
        BrideTo.Data.BoolArray zb = zfcs.b;
        bool dyop;
        int lv, rv;
        Boolean unequal, bres, nres;
        int pcount0, pcount1, pcount2;
        ref bool ipfnR = ref state.ipfnR;

        pcount2 = state.pcount2;
        if (pcount2 <= 0) return;

        do
        {
            pcount1 = state.pcount1;
            if (pcount1 > 0)
            {
                do
                {
                    lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                    lpx--;
                    rv = BrideTo.Core.Prim.C2I(rz[rpx]);
                    // The right char is fetched without stepping rpx, so the whole run is checked
                    // against it.
                    ipfnR = true;
                    unequal = (lv != rv);
                    pcount0 = state.pcount0;
                    do
                    {
                        bres = unequal;
                        lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                        lpx--;
                        rv = BrideTo.Core.Prim.C2I(rz[rpx]);
                        ipfnR = true;
                        unequal = (lv != rv);
                        nres = unequal;
                        dyop = bres; ipfnR = false;
                        // Once a left byte equals the char, the cell stays false for the rest of
                        // the run.
                        unequal = nres & dyop;
                    } while (--pcount0 > 0);
                    zb[zpx] = unequal;
                    zpx--;
                    if (apl.DATTN()) return;
                    rpx += rInc;
                } while (--pcount1 > 0);
            }

            lpx += lInc3;
            rpx += rInc3;
            zpx += zInc;
        }
        while (--pcount2 > 0);

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// This is an AND over inequality between left bytes read downward and right chars stepped by
    /// rfcs.inc1 + 1. Result cells step by zfcs.inc1 + 1 per cell and by zfcs.inc2 per outer pass.
    /// </summary>
    internal static void ScexFn1066(BrideTo.Core.Scex.ScexState state)
    {
        BrideTo.Core.Apl apl = state.Apl;
        BrideTo.Core.ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lpx = lfcs.px, rpx = rfcs.px, zpx = zfcs.px;
        int rInc = rfcs.inc1 + 1, zInc = zfcs.inc1 + 1;
        int rInc2 = rfcs.inc2;
        int zInc2 = zfcs.inc2;
        int lInc3 = lfcs.inc3, rInc3 = rfcs.inc3;
        byte[] lz = lfcs.z;
        char[] rz = rfcs.c;
        BrideTo.Data.BoolArray zb = zfcs.b;
        bool dyop;
        int lv, rv;
        Boolean unequal, bres, nres;
        int pcount0, pcount1, pcount2;
        ref bool ipfnR = ref state.ipfnR;

        pcount2 = state.pcount2;
        if (pcount2 <= 0) return;

        do
        {
            pcount1 = state.pcount1;
            if (pcount1 > 0)
            {
                do
                {
                    lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                    lpx--;
                    rv = BrideTo.Core.Prim.C2I(rz[rpx]);
                    // Each of the pcount0 + 1 right reads in a cell advances rpx by rInc, so a run
                    // spans (pcount0 + 1) * rInc items.
                    rpx += rInc; ipfnR = true;
                    unequal = (lv != rv);
                    pcount0 = state.pcount0;
                    do
                    {
                        bres = unequal;
                        lv = BrideTo.Core.Prim.Z2I(lz[lpx]);
                        lpx--;
                        rv = BrideTo.Core.Prim.C2I(rz[rpx]);
                        rpx += rInc; ipfnR = true;
                        unequal = (lv != rv);
                        nres = unequal;
                        dyop = bres; ipfnR = false;
                        unequal = nres & dyop;
                    } while (--pcount0 > 0);
                    zb[zpx] = unequal;
                    zpx += zInc;
                    // As in every variant, a true DATTN result returns before the px write-back.
                    if (apl.DATTN()) return;
                    rpx += rInc2;
                } while (--pcount1 > 0);
            }

            lpx += lInc3;
            rpx += rInc3;
            zpx += zInc2;
        }
        while (--pcount2 > 0);

        // The positions are written back only after all pcount2 passes finish.
        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }
}
