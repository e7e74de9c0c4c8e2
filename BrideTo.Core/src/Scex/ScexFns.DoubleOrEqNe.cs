using BrideTo.Base;
using BrideTo.Core;
using BrideTo.Data;
using BrideTo.Files;

namespace BrideTo.Scex
{
    public partial class ScexFns
    {
        /// <summary>
        /// Equality reduction with an int right operand; right and result cursors run downward. For
        /// each result, x stays at xvd[px1] while one right item is compared and then pcount0 more
        /// are compared and OR-ed in, so the result is true if any of them equals x. The do-while
        /// body runs before its test, so at least one extra item is always read. Example: pcount0 =
        /// 2 and px2 = 9 read right items 9, 8 and 7 and leave px2 at 6 before inc2 is added.
        /// </summary>
        internal static void ScexFn848(BrideTo.Core.Scex.ScexState state)
        {
            var aV = state.Apl;
            // A ref local, so each assignment lands directly in state.ipfnR; it is set true before
            // each comparison and reset to false after each OR step, so it ends false after a
            // reduction that ran.
            ref var ipfnR = ref state.ipfnR;
            var ct = state.Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px1 = lfcs.px;
            var px2 = rfcs.px;
            var pz = zfcs.px;
            var inc2 = rfcs.inc2;
            var incz = zfcs.inc2;
            var incr1 = lfcs.inc3;
            var incr2 = rfcs.inc3;
            var xvd = lfcs.d;
            var xvi = rfcs.i;
            var xvz = zfcs.b;
            var b = false;
            var x = 0.0;
            var y = 0.0;
            var z = false;
            var pcount2 = state.pcount2;
            // With pcount2 at zero nothing runs, and the starting cursors are written back
            // unchanged.
            while (pcount2 > 0)
            {
                var pcount1 = state.pcount1;
                while (pcount1 > 0)
                {
                    // px1 is read but not moved, so every result in this row compares the same
                    // left value; only the row step incr1 moves it.
                    x = xvd[px1];
                    y = Prim.ToDouble(xvi[px2--]);
                    ipfnR = true;
                    // z takes the first comparison of the group, so the loop below has a value to
                    // OR onto.
                    z = (Num.qctcomp(x, y, ct) == 0) ? true : false;
                    var pcount0 = state.pcount0;
                    do
                    {
                        // b keeps the running OR before z is overwritten by the next comparison.
                        b = z;
                        x = xvd[px1];
                        y = Prim.ToDouble(xvi[px2--]);
                        ipfnR = true;
                        z = (Num.qctcomp(x, y, ct) == 0) ? true : false;
                        z = z | b;
                        ipfnR = false;
                    }
                    while (--pcount0 > 0);
                    // The result goes to pz, and pz steps down one per result, so results are laid
                    // out from high index to low.
                    xvz[pz--] = z;
                    // Polled after each stored result. Returning here skips the write-back below,
                    // so lfcs.px, rfcs.px and zfcs.px keep their entry values even though earlier
                    // results are already stored.
                    if (aV.DATTN()) return;
                    // inc2 is an extra per-result skip on the right cursor, added after the
                    // group's own decrements.
                    px2 += inc2;
                    pcount1--;
                }
                // The row steps run even when pcount1 is zero, so an empty row still shifts all
                // three cursors by incr1, incr2 and incz.
                px1 += incr1;
                px2 += incr2;
                pz += incz;
                pcount2--;
            }
            // Reached only when both loops finish; these are the final cursor positions.
            lfcs.px = px1;
            rfcs.px = px2;
            zfcs.px = pz;
        }

        /// <summary>
        /// Single-compare equality with an int right operand: the left cursor moves down one per
        /// result while the right and result cursors move up by strides. Example: rfcs.inc1 = 0 and
        /// zfcs.inc1 = 0 give strides of 1. With px1 = 4, px2 = 0, pz = 0, pcount1 = 3 and inc2 =
        /// 0, the pairs (4,0), (3,1) and (2,2) land in result slots 0, 1 and 2.
        /// </summary>
        internal static void ScexFn849(BrideTo.Core.Scex.ScexState state)
        {
            var aV = state.Apl;
            ref var ipfnR = ref state.ipfnR;
            var ct = state.Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px1 = lfcs.px;
            var px2 = rfcs.px;
            var pz = zfcs.px;
            // The +1 turns the stored inc1 field into the real per-read stride: a field of 0 steps
            // to the next item, and a field of -1 leaves the cursor in place.
            var inc1 = rfcs.inc1 + 1;
            var incz1 = zfcs.inc1 + 1;
            var inc2 = rfcs.inc2;
            var incz2 = zfcs.inc2;
            var incr1 = lfcs.inc3;
            var incr2 = rfcs.inc3;
            var xvd = lfcs.d;
            var xvi = rfcs.i;
            var xvz = zfcs.b;
            var b = false;
            var x = 0.0;
            var y = 0.0;
            var pcount2 = state.pcount2;
            while (pcount2 > 0)
            {
                var pcount1 = state.pcount1;
                while (pcount1 > 0)
                {
                    // px1-- reads the current left item and then moves down, so the left side is
                    // consumed in the opposite direction to the right and result cursors.
                    x = xvd[px1--];
                    y = Prim.ToDouble(xvi[px2]);
                    px2 += inc1;
                    // In this single-compare form ipfnR is set true and never reset, so it stays
                    // true once any element has been compared.
                    ipfnR = true;
                    b = (Num.qctcomp(x, y, ct) == 0) ? true : false;
                    xvz[pz] = b;
                    // incz1 moves the result cursor once per result; the row step incz2 comes from
                    // zfcs.inc2 and is applied once per row.
                    pz += incz1;
                    if (aV.DATTN()) return;
                    px2 += inc2;
                    pcount1--;
                }
                px1 += incr1;
                px2 += incr2;
                pz += incz2;
                pcount2--;
            }
            lfcs.px = px1;
            rfcs.px = px2;
            zfcs.px = pz;
        }

        /// <summary>
        /// Equality reduction with an int right operand using forward strides. Each result compares
        /// xvd[px1] against 1 + pcount0 right items, each read followed by a step of inc1, and
        /// stores their OR at pz before pz moves by incz1. Example: pcount0 = 1, inc1 = 2 and px2 =
        /// 0 read right items 0 and 2 and leave px2 at 4 before inc2 is added.
        /// </summary>
        internal static void ScexFn850(BrideTo.Core.Scex.ScexState state)
        {
            var aV = state.Apl;
            ref var ipfnR = ref state.ipfnR;
            var ct = state.Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px1 = lfcs.px;
            var px2 = rfcs.px;
            var pz = zfcs.px;
            var inc1 = rfcs.inc1 + 1;
            var incz1 = zfcs.inc1 + 1;
            var inc2 = rfcs.inc2;
            var incz2 = zfcs.inc2;
            var incr1 = lfcs.inc3;
            var incr2 = rfcs.inc3;
            var xvd = lfcs.d;
            var xvi = rfcs.i;
            var xvz = zfcs.b;
            var b = false;
            var x = 0.0;
            var y = 0.0;
            var z = false;
            var pcount2 = state.pcount2;
            while (pcount2 > 0)
            {
                var pcount1 = state.pcount1;
                while (pcount1 > 0)
                {
                    x = xvd[px1];
                    y = Prim.ToDouble(xvi[px2]);
                    px2 += inc1;
                    ipfnR = true;
                    z = (Num.qctcomp(x, y, ct) == 0) ? true : false;
                    // pcount0 is reloaded from state for every result, so every group uses the
                    // same count; a value of zero or less still runs the loop once.
                    var pcount0 = state.pcount0;
                    do
                    {
                        b = z;
                        x = xvd[px1];
                        y = Prim.ToDouble(xvi[px2]);
                        px2 += inc1;
                        ipfnR = true;
                        z = (Num.qctcomp(x, y, ct) == 0) ? true : false;
                        // OR with the previous running value b keeps the result true once any
                        // comparison in the group was equal.
                        z = z | b;
                        ipfnR = false;
                    }
                    while (--pcount0 > 0);
                    xvz[pz] = z;
                    pz += incz1;
                    if (aV.DATTN()) return;
                    px2 += inc2;
                    pcount1--;
                }
                px1 += incr1;
                px2 += incr2;
                pz += incz2;
                pcount2--;
            }
            lfcs.px = px1;
            rfcs.px = px2;
            zfcs.px = pz;
        }

        /// <summary>
        /// Single-compare equality of two double arrays, with all three cursors moving down one per
        /// result. Both sides are read as doubles, so no conversion is needed. Example: with inc2
        /// at 0 and px1 = px2 = pz = 7, three results compare items 7, 6 and 5 on both sides and
        /// fill result slots 7, 6 and 5.
        /// </summary>
        internal static void ScexFn851(BrideTo.Core.Scex.ScexState state)
        {
            var aV = state.Apl;
            ref var ipfnR = ref state.ipfnR;
            var ct = state.Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px1 = lfcs.px;
            var px2 = rfcs.px;
            var pz = zfcs.px;
            var inc2 = rfcs.inc2;
            var incz = zfcs.inc2;
            var incr1 = lfcs.inc3;
            var incr2 = rfcs.inc3;
            var xvd1 = lfcs.d;
            var xvd2 = rfcs.d;
            var xvz = zfcs.b;
            var b = false;
            var x = 0.0;
            var y = 0.0;
            var pcount2 = state.pcount2;
            while (pcount2 > 0)
            {
                var pcount1 = state.pcount1;
                while (pcount1 > 0)
                {
                    x = xvd1[px1--];
                    // Post-decrement: the item at the starting px2 is the first one used, and the
                    // cursor moves afterwards.
                    y = xvd2[px2--];
                    ipfnR = true;
                    // Only a zero result from Num.qctcomp is stored as true; any other return
                    // value, positive or negative, gives false.
                    b = (Num.qctcomp(x, y, ct) == 0) ? true : false;
                    xvz[pz--] = b;
                    // The check comes after the store, so an interrupted run still leaves this
                    // result written.
                    if (aV.DATTN()) return;
                    px2 += inc2;
                    pcount1--;
                }
                px1 += incr1;
                px2 += incr2;
                pz += incz;
                pcount2--;
            }
            lfcs.px = px1;
            rfcs.px = px2;
            zfcs.px = pz;
        }

        /// <summary>
        /// Equality reduction over two double arrays, with right and result cursors running
        /// downward. The left value is fixed for the whole row and is replaced only when incr1 is
        /// added after pcount1 results. A result is true when at least one of its 1 + pcount0 right
        /// items compares equal, for pcount0 of one or more.
        /// </summary>
        internal static void ScexFn852(BrideTo.Core.Scex.ScexState state)
        {
            var aV = state.Apl;
            ref var ipfnR = ref state.ipfnR;
            var ct = state.Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px1 = lfcs.px;
            var px2 = rfcs.px;
            var pz = zfcs.px;
            var inc2 = rfcs.inc2;
            var incz = zfcs.inc2;
            var incr1 = lfcs.inc3;
            var incr2 = rfcs.inc3;
            var xvd1 = lfcs.d;
            var xvd2 = rfcs.d;
            var xvz = zfcs.b;
            var b = false;
            var x = 0.0;
            var y = 0.0;
            var z = false;
            var pcount2 = state.pcount2;
            while (pcount2 > 0)
            {
                var pcount1 = state.pcount1;
                while (pcount1 > 0)
                {
                    x = xvd1[px1];
                    y = xvd2[px2--];
                    ipfnR = true;
                    z = (Num.qctcomp(x, y, ct) == 0) ? true : false;
                    var pcount0 = state.pcount0;
                    do
                    {
                        b = z;
                        x = xvd1[px1];
                        y = xvd2[px2--];
                        ipfnR = true;
                        z = (Num.qctcomp(x, y, ct) == 0) ? true : false;
                        z = z | b;
                        ipfnR = false;
                    }
                    while (--pcount0 > 0);
                    xvz[pz--] = z;
                    if (aV.DATTN()) return;
                    px2 += inc2;
                    pcount1--;
                }
                px1 += incr1;
                px2 += incr2;
                pz += incz;
                pcount2--;
            }
            lfcs.px = px1;
            rfcs.px = px2;
            zfcs.px = pz;
        }

        /// <summary>
        /// Single-compare equality of two double arrays. The left cursor moves down by one while
        /// the right and result cursors move forward by rfcs.inc1 + 1 and zfcs.inc1 + 1. The right
        /// cursor gets inc1 after the read and inc2 after the store, so its total step per result
        /// is rfcs.inc1 + 1 + rfcs.inc2.
        /// </summary>
        internal static void ScexFn853(BrideTo.Core.Scex.ScexState state)
        {
            var aV = state.Apl;
            ref var ipfnR = ref state.ipfnR;
            var ct = state.Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px1 = lfcs.px;
            var px2 = rfcs.px;
            var pz = zfcs.px;
            var inc1 = rfcs.inc1 + 1;
            var incz1 = zfcs.inc1 + 1;
            var inc2 = rfcs.inc2;
            var incz2 = zfcs.inc2;
            var incr1 = lfcs.inc3;
            var incr2 = rfcs.inc3;
            var xvd1 = lfcs.d;
            var xvd2 = rfcs.d;
            var xvz = zfcs.b;
            var b = false;
            var x = 0.0;
            var y = 0.0;
            var pcount2 = state.pcount2;
            while (pcount2 > 0)
            {
                var pcount1 = state.pcount1;
                while (pcount1 > 0)
                {
                    x = xvd1[px1--];
                    y = xvd2[px2];
                    px2 += inc1;
                    ipfnR = true;
                    b = (Num.qctcomp(x, y, ct) == 0) ? true : false;
                    xvz[pz] = b;
                    pz += incz1;
                    if (aV.DATTN()) return;
                    // Added on top of inc1: with an inc1 field of 0 and inc2 = 1, the right cursor
                    // moves by 2 per result and skips every other item.
                    px2 += inc2;
                    pcount1--;
                }
                px1 += incr1;
                px2 += incr2;
                pz += incz2;
                pcount2--;
            }
            lfcs.px = px1;
            rfcs.px = px2;
            zfcs.px = pz;
        }

        /// <summary>
        /// Equality reduction over two double arrays, with forward strides on the right and result
        /// cursors. Each result ORs 1 + pcount0 comparisons against one fixed left item, so for
        /// pcount0 of at least 1 the right cursor advances by (pcount0 + 1) times inc1, plus inc2,
        /// per result.
        /// </summary>
        internal static void ScexFn854(BrideTo.Core.Scex.ScexState state)
        {
            var aV = state.Apl;
            ref var ipfnR = ref state.ipfnR;
            var ct = state.Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px1 = lfcs.px;
            var px2 = rfcs.px;
            var pz = zfcs.px;
            var inc1 = rfcs.inc1 + 1;
            var incz1 = zfcs.inc1 + 1;
            var inc2 = rfcs.inc2;
            var incz2 = zfcs.inc2;
            var incr1 = lfcs.inc3;
            var incr2 = rfcs.inc3;
            var xvd1 = lfcs.d;
            var xvd2 = rfcs.d;
            var xvz = zfcs.b;
            var b = false;
            var x = 0.0;
            var y = 0.0;
            var z = false;
            var pcount2 = state.pcount2;
            while (pcount2 > 0)
            {
                var pcount1 = state.pcount1;
                while (pcount1 > 0)
                {
                    x = xvd1[px1];
                    y = xvd2[px2];
                    px2 += inc1;
                    ipfnR = true;
                    z = (Num.qctcomp(x, y, ct) == 0) ? true : false;
                    var pcount0 = state.pcount0;
                    do
                    {
                        b = z;
                        x = xvd1[px1];
                        y = xvd2[px2];
                        px2 += inc1;
                        ipfnR = true;
                        z = (Num.qctcomp(x, y, ct) == 0) ? true : false;
                        z = z | b;
                        // Reset after every OR step, so after a normal finish ipfnR is false
                        // whenever any row produced results.
                        ipfnR = false;
                    }
                    while (--pcount0 > 0);
                    // Stored before DATTN is checked, so an interrupted call leaves completed
                    // results in place while the cursors are not saved.
                    xvz[pz] = z;
                    pz += incz1;
                    if (aV.DATTN()) return;
                    px2 += inc2;
                    pcount1--;
                }
                px1 += incr1;
                px2 += incr2;
                pz += incz2;
                pcount2--;
            }
            lfcs.px = px1;
            rfcs.px = px2;
            zfcs.px = pz;
        }

        internal static void ScexFn855(BrideTo.Core.Scex.ScexState state)
        {
            var aV = state.Apl;
            ref var ipfnR = ref state.ipfnR;
            var ct = state.Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px1 = lfcs.px;
            var px2 = rfcs.px;
            var pz = zfcs.px;
            var inc2 = rfcs.inc2;
            var incz = zfcs.inc2;
            var incr1 = lfcs.inc3;
            var incr2 = rfcs.inc3;
            var xvd1 = lfcs.d;
            var xvd2 = rfcs.b;
            var xvz = zfcs.b;
            var b = false;
            var x = 0.0;
            var y = 0.0;
            var pcount2 = state.pcount2;
            while (pcount2 > 0)
            {
                var pcount1 = state.pcount1;
                while (pcount1 > 0)
                {
                    x = xvd1[px1--];
                    y = Prim.ToDouble(xvd2[px2--]);
                    ipfnR = true;
                    // The test is != 0, the reverse of ScexFn848 to ScexFn854, so pairs that
                    // compare equal store false here.
                    b = (Num.qctcomp(x, y, ct) != 0) ? true : false;
                    xvz[pz--] = b;
                    if (aV.DATTN()) return;
                    px2 += inc2;
                    pcount1--;
                }
                px1 += incr1;
                px2 += incr2;
                pz += incz;
                pcount2--;
            }
            lfcs.px = px1;
            rfcs.px = px2;
            zfcs.px = pz;
        }

        /// <summary>
        /// Inequality reduction against a bool right operand, running downward. Each result is true
        /// when at least one of its 1 + pcount0 right items differs from the row's fixed left item,
        /// and false only when all of them compare equal. Example: pcount0 = 2 with all three
        /// converted right items equal to x gives false.
        /// </summary>
        internal static void ScexFn856(BrideTo.Core.Scex.ScexState state)
        {
            var aV = state.Apl;
            ref var ipfnR = ref state.ipfnR;
            var ct = state.Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px1 = lfcs.px;
            var px2 = rfcs.px;
            var pz = zfcs.px;
            var inc2 = rfcs.inc2;
            var incz = zfcs.inc2;
            var incr1 = lfcs.inc3;
            var incr2 = rfcs.inc3;
            var xvd1 = lfcs.d;
            var xvd2 = rfcs.b;
            var xvz = zfcs.b;
            var b = false;
            var x = 0.0;
            var y = 0.0;
            var z = false;
            var pcount2 = state.pcount2;
            while (pcount2 > 0)
            {
                var pcount1 = state.pcount1;
                while (pcount1 > 0)
                {
                    x = xvd1[px1];
                    y = Prim.ToDouble(xvd2[px2--]);
                    ipfnR = true;
                    z = (Num.qctcomp(x, y, ct) != 0) ? true : false;
                    var pcount0 = state.pcount0;
                    do
                    {
                        b = z;
                        x = xvd1[px1];
                        y = Prim.ToDouble(xvd2[px2--]);
                        ipfnR = true;
                        z = (Num.qctcomp(x, y, ct) != 0) ? true : false;
                        // OR here gives any-unequal. No step inverts it, so an all-equal group is
                        // the only way to get false.
                        z = z | b;
                        ipfnR = false;
                    }
                    while (--pcount0 > 0);
                    xvz[pz--] = z;
                    if (aV.DATTN()) return;
                    px2 += inc2;
                    pcount1--;
                }
                px1 += incr1;
                px2 += incr2;
                pz += incz;
                pcount2--;
            }
            lfcs.px = px1;
            rfcs.px = px2;
            zfcs.px = pz;
        }

        /// <summary>
        /// Single-compare inequality against a bool right operand. The left cursor moves down one
        /// while the right and result cursors move forward by rfcs.inc1 + 1 and zfcs.inc1 + 1.
        /// Example: zfcs.inc1 = 1 makes incz1 equal 2, so results from pz = 0 land in every second
        /// slot: 0, 2, 4.
        /// </summary>
        internal static void ScexFn857(BrideTo.Core.Scex.ScexState state)
        {
            var aV = state.Apl;
            ref var ipfnR = ref state.ipfnR;
            var ct = state.Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px1 = lfcs.px;
            var px2 = rfcs.px;
            var pz = zfcs.px;
            var inc1 = rfcs.inc1 + 1;
            var incz1 = zfcs.inc1 + 1;
            var inc2 = rfcs.inc2;
            var incz2 = zfcs.inc2;
            var incr1 = lfcs.inc3;
            var incr2 = rfcs.inc3;
            var xvd1 = lfcs.d;
            var xvd2 = rfcs.b;
            var xvz = zfcs.b;
            var b = false;
            var x = 0.0;
            var y = 0.0;
            var pcount2 = state.pcount2;
            while (pcount2 > 0)
            {
                var pcount1 = state.pcount1;
                while (pcount1 > 0)
                {
                    x = xvd1[px1--];
                    y = Prim.ToDouble(xvd2[px2]);
                    px2 += inc1;
                    ipfnR = true;
                    b = (Num.qctcomp(x, y, ct) != 0) ? true : false;
                    xvz[pz] = b;
                    pz += incz1;
                    if (aV.DATTN()) return;
                    px2 += inc2;
                    pcount1--;
                }
                px1 += incr1;
                px2 += incr2;
                // Applied once per row, after pcount1 results. With pcount1 = 3, incz1 = 1 and
                // zfcs.inc2 = 0, row two starts at pz + 3.
                pz += incz2;
                pcount2--;
            }
            lfcs.px = px1;
            rfcs.px = px2;
            zfcs.px = pz;
        }

        /// <summary>
        /// Inequality reduction against a bool right operand with forward strides. The left item is
        /// fixed for the row, and each result ORs 1 + pcount0 converted right items read at steps
        /// of inc1.
        /// </summary>
        internal static void ScexFn858(BrideTo.Core.Scex.ScexState state)
        {
            var aV = state.Apl;
            ref var ipfnR = ref state.ipfnR;
            var ct = state.Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px1 = lfcs.px;
            var px2 = rfcs.px;
            var pz = zfcs.px;
            var inc1 = rfcs.inc1 + 1;
            var incz1 = zfcs.inc1 + 1;
            var inc2 = rfcs.inc2;
            var incz2 = zfcs.inc2;
            var incr1 = lfcs.inc3;
            var incr2 = rfcs.inc3;
            var xvd1 = lfcs.d;
            var xvd2 = rfcs.b;
            var xvz = zfcs.b;
            var b = false;
            var x = 0.0;
            var y = 0.0;
            var z = false;
            var pcount2 = state.pcount2;
            while (pcount2 > 0)
            {
                var pcount1 = state.pcount1;
                while (pcount1 > 0)
                {
                    x = xvd1[px1];
                    y = Prim.ToDouble(xvd2[px2]);
                    px2 += inc1;
                    ipfnR = true;
                    z = (Num.qctcomp(x, y, ct) != 0) ? true : false;
                    // Re-read for each result so the countdown below does not carry over from one
                    // group to the next.
                    var pcount0 = state.pcount0;
                    do
                    {
                        b = z;
                        x = xvd1[px1];
                        y = Prim.ToDouble(xvd2[px2]);
                        px2 += inc1;
                        ipfnR = true;
                        z = (Num.qctcomp(x, y, ct) != 0) ? true : false;
                        z = z | b;
                        ipfnR = false;
                    }
                    while (--pcount0 > 0);
                    xvz[pz] = z;
                    pz += incz1;
                    if (aV.DATTN()) return;
                    px2 += inc2;
                    pcount1--;
                }
                px1 += incr1;
                px2 += incr2;
                pz += incz2;
                pcount2--;
            }
            lfcs.px = px1;
            rfcs.px = px2;
            zfcs.px = pz;
        }

        internal static void ScexFn859(BrideTo.Core.Scex.ScexState state)
        {
            var aV = state.Apl;
            ref var ipfnR = ref state.ipfnR;
            var ct = state.Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px1 = lfcs.px;
            var px2 = rfcs.px;
            var pz = zfcs.px;
            var inc2 = rfcs.inc2;
            var incz = zfcs.inc2;
            var incr1 = lfcs.inc3;
            var incr2 = rfcs.inc3;
            var xvd1 = lfcs.d;
            var xvd2 = rfcs.i;
            var xvz = zfcs.b;
            var b = false;
            var x = 0.0;
            var y = 0.0;
            var pcount2 = state.pcount2;
            while (pcount2 > 0)
            {
                var pcount1 = state.pcount1;
                while (pcount1 > 0)
                {
                    x = xvd1[px1--];
                    y = Prim.ToDouble(xvd2[px2--]);
                    ipfnR = true;
                    b = (Num.qctcomp(x, y, ct) != 0) ? true : false;
                    xvz[pz--] = b;
                    if (aV.DATTN()) return;
                    px2 += inc2;
                    pcount1--;
                }
                px1 += incr1;
                px2 += incr2;
                pz += incz;
                pcount2--;
            }
            // With the example above and zero row steps, -1 is what each descriptor's px receives.
            lfcs.px = px1;
            rfcs.px = px2;
            zfcs.px = pz;
        }

        /// <summary>
        /// Inequality reduction against an int right operand, with right and result cursors moving
        /// down. Each result is the OR of 1 + pcount0 inequality tests against the row's fixed left
        /// item.
        /// </summary>
        internal static void ScexFn860(BrideTo.Core.Scex.ScexState state)
        {
            var aV = state.Apl;
            ref var ipfnR = ref state.ipfnR;
            var ct = state.Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px1 = lfcs.px;
            var px2 = rfcs.px;
            var pz = zfcs.px;
            var inc2 = rfcs.inc2;
            var incz = zfcs.inc2;
            var incr1 = lfcs.inc3;
            var incr2 = rfcs.inc3;
            var xvd1 = lfcs.d;
            var xvd2 = rfcs.i;
            var xvz = zfcs.b;
            var b = false;
            var x = 0.0;
            var y = 0.0;
            var z = false;
            var pcount2 = state.pcount2;
            while (pcount2 > 0)
            {
                var pcount1 = state.pcount1;
                while (pcount1 > 0)
                {
                    x = xvd1[px1];
                    y = Prim.ToDouble(xvd2[px2--]);
                    ipfnR = true;
                    z = (Num.qctcomp(x, y, ct) != 0) ? true : false;
                    var pcount0 = state.pcount0;
                    do
                    {
                        b = z;
                        x = xvd1[px1];
                        y = Prim.ToDouble(xvd2[px2--]);
                        ipfnR = true;
                        z = (Num.qctcomp(x, y, ct) != 0) ? true : false;
                        z = z | b;
                        ipfnR = false;
                    }
                    while (--pcount0 > 0);
                    xvz[pz--] = z;
                    if (aV.DATTN()) return;
                    px2 += inc2;
                    pcount1--;
                }
                px1 += incr1;
                px2 += incr2;
                pz += incz;
                pcount2--;
            }
            lfcs.px = px1;
            rfcs.px = px2;
            zfcs.px = pz;
        }

        /// <summary>
        /// Single-compare inequality against an int right operand. The left cursor moves down one
        /// while the right and result cursors follow the rfcs.inc1 + 1 and zfcs.inc1 + 1 strides.
        /// </summary>
        internal static void ScexFn861(BrideTo.Core.Scex.ScexState state)
        {
            var aV = state.Apl;
            ref var ipfnR = ref state.ipfnR;
            var ct = state.Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px1 = lfcs.px;
            var px2 = rfcs.px;
            var pz = zfcs.px;
            // With rfcs.inc1 = -1 the stride is 0, so every result in a row reads the same right
            // item and only inc2 then moves the right cursor.
            var inc1 = rfcs.inc1 + 1;
            var incz1 = zfcs.inc1 + 1;
            var inc2 = rfcs.inc2;
            var incz2 = zfcs.inc2;
            var incr1 = lfcs.inc3;
            var incr2 = rfcs.inc3;
            var xvd1 = lfcs.d;
            var xvd2 = rfcs.i;
            var xvz = zfcs.b;
            var b = false;
            var x = 0.0;
            var y = 0.0;
            var pcount2 = state.pcount2;
            while (pcount2 > 0)
            {
                var pcount1 = state.pcount1;
                while (pcount1 > 0)
                {
                    x = xvd1[px1--];
                    y = Prim.ToDouble(xvd2[px2]);
                    px2 += inc1;
                    ipfnR = true;
                    b = (Num.qctcomp(x, y, ct) != 0) ? true : false;
                    xvz[pz] = b;
                    pz += incz1;
                    if (aV.DATTN()) return;
                    px2 += inc2;
                    pcount1--;
                }
                px1 += incr1;
                px2 += incr2;
                pz += incz2;
                pcount2--;
            }
            lfcs.px = px1;
            rfcs.px = px2;
            zfcs.px = pz;
        }

        /// <summary>
        /// Inequality reduction against an int right operand with forward strides. Its stepping
        /// matches ScexFn858, with rfcs.i read in place of rfcs.b.
        /// </summary>
        internal static void ScexFn862(BrideTo.Core.Scex.ScexState state)
        {
            var aV = state.Apl;
            ref var ipfnR = ref state.ipfnR;
            var ct = state.Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px1 = lfcs.px;
            var px2 = rfcs.px;
            var pz = zfcs.px;
            var inc1 = rfcs.inc1 + 1;
            var incz1 = zfcs.inc1 + 1;
            var inc2 = rfcs.inc2;
            var incz2 = zfcs.inc2;
            var incr1 = lfcs.inc3;
            var incr2 = rfcs.inc3;
            var xvd1 = lfcs.d;
            var xvd2 = rfcs.i;
            var xvz = zfcs.b;
            var b = false;
            var x = 0.0;
            var y = 0.0;
            var z = false;
            var pcount2 = state.pcount2;
            while (pcount2 > 0)
            {
                var pcount1 = state.pcount1;
                while (pcount1 > 0)
                {
                    x = xvd1[px1];
                    y = Prim.ToDouble(xvd2[px2]);
                    px2 += inc1;
                    ipfnR = true;
                    z = (Num.qctcomp(x, y, ct) != 0) ? true : false;
                    var pcount0 = state.pcount0;
                    do
                    {
                        b = z;
                        x = xvd1[px1];
                        y = Prim.ToDouble(xvd2[px2]);
                        px2 += inc1;
                        ipfnR = true;
                        z = (Num.qctcomp(x, y, ct) != 0) ? true : false;
                        z = z | b;
                        ipfnR = false;
                    }
                    while (--pcount0 > 0);
                    // The result goes to pz before pz moves by incz1, so where results are placed
                    // depends only on the zfcs strides, not on how many right items the group
                    // consumed.
                    xvz[pz] = z;
                    pz += incz1;
                    if (aV.DATTN()) return;
                    px2 += inc2;
                    pcount1--;
                }
                px1 += incr1;
                px2 += incr2;
                pz += incz2;
                pcount2--;
            }
            lfcs.px = px1;
            rfcs.px = px2;
            zfcs.px = pz;
        }

        /// <summary>
        /// Single-compare inequality of two double arrays, with all cursors moving down one per
        /// result. Neither side is converted, so a pair stores false only when Num.qctcomp returns
        /// zero for it.
        /// </summary>
        internal static void ScexFn863(BrideTo.Core.Scex.ScexState state)
        {
            var aV = state.Apl;
            ref var ipfnR = ref state.ipfnR;
            var ct = state.Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px1 = lfcs.px;
            var px2 = rfcs.px;
            var pz = zfcs.px;
            var inc2 = rfcs.inc2;
            var incz = zfcs.inc2;
            var incr1 = lfcs.inc3;
            var incr2 = rfcs.inc3;
            var xvd1 = lfcs.d;
            var xvd2 = rfcs.d;
            var xvz = zfcs.b;
            var b = false;
            var x = 0.0;
            var y = 0.0;
            var pcount2 = state.pcount2;
            while (pcount2 > 0)
            {
                var pcount1 = state.pcount1;
                while (pcount1 > 0)
                {
                    x = xvd1[px1--];
                    y = xvd2[px2--];
                    ipfnR = true;
                    b = (Num.qctcomp(x, y, ct) != 0) ? true : false;
                    xvz[pz--] = b;
                    if (aV.DATTN()) return;
                    px2 += inc2;
                    pcount1--;
                }
                px1 += incr1;
                px2 += incr2;
                pz += incz;
                pcount2--;
            }
            lfcs.px = px1;
            rfcs.px = px2;
            zfcs.px = pz;
        }

        /// <summary>
        /// Inequality reduction over two double arrays, running downward. A result is true when any
        /// of the 1 + pcount0 right items read from px2 downward differs from the fixed left item.
        /// </summary>
        internal static void ScexFn864(BrideTo.Core.Scex.ScexState state)
        {
            var aV = state.Apl;
            ref var ipfnR = ref state.ipfnR;
            var ct = state.Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px1 = lfcs.px;
            var px2 = rfcs.px;
            var pz = zfcs.px;
            var inc2 = rfcs.inc2;
            var incz = zfcs.inc2;
            var incr1 = lfcs.inc3;
            var incr2 = rfcs.inc3;
            var xvd1 = lfcs.d;
            var xvd2 = rfcs.d;
            var xvz = zfcs.b;
            var b = false;
            var x = 0.0;
            var y = 0.0;
            var z = false;
            var pcount2 = state.pcount2;
            while (pcount2 > 0)
            {
                var pcount1 = state.pcount1;
                while (pcount1 > 0)
                {
                    x = xvd1[px1];
                    y = xvd2[px2--];
                    ipfnR = true;
                    z = (Num.qctcomp(x, y, ct) != 0) ? true : false;
                    var pcount0 = state.pcount0;
                    do
                    {
                        b = z;
                        x = xvd1[px1];
                        y = xvd2[px2--];
                        ipfnR = true;
                        z = (Num.qctcomp(x, y, ct) != 0) ? true : false;
                        z = z | b;
                        ipfnR = false;
                    }
                    while (--pcount0 > 0);
                    xvz[pz--] = z;
                    if (aV.DATTN()) return;
                    px2 += inc2;
                    pcount1--;
                }
                px1 += incr1;
                px2 += incr2;
                pz += incz;
                pcount2--;
            }
            lfcs.px = px1;
            rfcs.px = px2;
            zfcs.px = pz;
        }

        /// <summary>
        /// Single-compare inequality of two double arrays. The left cursor moves down one while the
        /// right and result cursors move forward by rfcs.inc1 + 1 and zfcs.inc1 + 1. The right
        /// cursor also gets inc2 per result, and the result cursor gets incz2 per row.
        /// </summary>
        internal static void ScexFn865(BrideTo.Core.Scex.ScexState state)
        {
            var aV = state.Apl;
            ref var ipfnR = ref state.ipfnR;
            var ct = state.Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px1 = lfcs.px;
            var px2 = rfcs.px;
            var pz = zfcs.px;
            var inc1 = rfcs.inc1 + 1;
            var incz1 = zfcs.inc1 + 1;
            var inc2 = rfcs.inc2;
            var incz2 = zfcs.inc2;
            var incr1 = lfcs.inc3;
            var incr2 = rfcs.inc3;
            var xvd1 = lfcs.d;
            var xvd2 = rfcs.d;
            var xvz = zfcs.b;
            var b = false;
            var x = 0.0;
            var y = 0.0;
            var pcount2 = state.pcount2;
            while (pcount2 > 0)
            {
                var pcount1 = state.pcount1;
                while (pcount1 > 0)
                {
                    x = xvd1[px1--];
                    y = xvd2[px2];
                    px2 += inc1;
                    ipfnR = true;
                    b = (Num.qctcomp(x, y, ct) != 0) ? true : false;
                    xvz[pz] = b;
                    pz += incz1;
                    // An early return leaves lfcs.px, rfcs.px and zfcs.px at their entry values,
                    // so the stored cursors do not reflect the results already written.
                    if (aV.DATTN()) return;
                    px2 += inc2;
                    pcount1--;
                }
                px1 += incr1;
                px2 += incr2;
                pz += incz2;
                pcount2--;
            }
            lfcs.px = px1;
            rfcs.px = px2;
            zfcs.px = pz;
        }
    }
}
