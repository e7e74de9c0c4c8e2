/*
 * Nineteen static kernels walk three strided buffers held by a shared ScexState: a left bool
 * buffer, a right buffer of bool, int or double, and a result buffer of bool, int or double. Each
 * kernel runs an outer loop of pcount2 passes around an inner loop of pcount1 result elements. Per
 * element it either stores one combined pair (AND of two bools, or a left bool choosing the right
 * value or zero) or sums a run of such pairs into one element. The px positions are copied in on
 * entry and written back only on normal exit. apl.DATTN() is polled after every store and can end
 * a kernel early.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex;
public partial class ScexFns
{
    /// <summary>
    /// Element-wise AND of two bool buffers into a bool result, with the left, right and result
    /// positions all stepping back by one per element.
    /// </summary>
    internal static void ScexFn1(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        // Positions live in locals for the whole call; the three px fields are not touched until
        // the write-back at the end.
        int lpxbool = lfcs.px, rpxbool = rfcs.px, zpxbool = zfcs.px;
        int rinc2bool = rfcs.inc2, zinc2bool = zfcs.inc2;
        int linc3bool = lfcs.inc3, rinc3bool = rfcs.inc3;
        var lbbool = lfcs.b;
        var rbbool = rfcs.b;
        var zbbool = zfcs.b;
        var pfcnt2bool = state.pcount2;
        // A pcount2 of zero or less skips both loops, and the px fields are rewritten with the
        // values they came in with.
        if (pfcnt2bool > 0) // AND bool to bool
        {
            do
            {
                // pcount1 is reloaded on every outer pass. When it is zero or less, the inner loop
                // is skipped but the per-pass corrections below still apply.
                var pfcnt1bool = state.pcount1;
                if (pfcnt1bool > 0)
                {
                    do
                    {
                        // Example with pcount2 = 1, pcount1 = 3, every px = 2 and rinc2 = 0: the
                        // stores are z[2] = l[2] & r[2], then z[1], then z[0], and each position
                        // ends at -1 before the per-pass corrections.
                        var tlbool = lbbool[lpxbool]; lpxbool--;
                        var trbool = rbbool[rpxbool]; rpxbool--;
                        // ipfnR is set to true before every combine, and this kernel never clears
                        // it.
                        state.ipfnR = true;
                        var tzbool = tlbool & trbool;
                        zbbool[zpxbool] = tzbool; zpxbool--;
                        // The stop check comes after the store, so the element just computed is
                        // kept. Returning here skips the write-back, so the px fields keep their
                        // entry values.
                        if (apl.DATTN()) return;
                        // Only the right position gets a per-element correction; an rinc2 of 0
                        // keeps it in step with the left.
                        rpxbool += rinc2bool;
                    } while (--pfcnt1bool > 0);
                }
                // Per-pass corrections run after all pcount1 elements of the pass: left and right
                // by inc3, result by inc2.
                lpxbool += linc3bool;
                rpxbool += rinc3bool;
                zpxbool += zinc2bool;
            } while (--pfcnt2bool > 0);
        }
        // Store the advanced positions back, so the descriptors record where this call stopped.
        lfcs.px = lpxbool;
        rfcs.px = rpxbool;
        zfcs.px = zpxbool;
    }
    /// <summary>
    /// Sums AND results of bool pairs into int results. Each result combines pcount0 + 1 pairs,
    /// with the left position held fixed through the run and the right stepping back by one per
    /// pair.
    /// </summary>
    internal static void ScexFn2(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        // The result position is read from zfcs.px, but results go to the int array zfcs.i rather
        // than a bool array.
        int lpxbool = lfcs.px, rpxbool = rfcs.px, zpxint = zfcs.px;
        int rinc2bool = rfcs.inc2, zinc2int = zfcs.inc2;
        int linc3bool = lfcs.inc3, rinc3bool = rfcs.inc3;
        var lbbool = lfcs.b;
        var rbbool = rfcs.b;
        var zbint = zfcs.i;
        var pfcnt2int = state.pcount2;
        if (pfcnt2int > 0) // AND bool to int
        {
            do
            {
                var pfcnt1int = state.pcount1;
                if (pfcnt1int > 0)
                {
                    do
                    {
                        // The left index is not moved here or inside the run, so one left value
                        // pairs with every right value of the run. It moves only by linc3 once per
                        // outer pass.
                        var tlbool = lbbool[lpxbool];
                        var trbool = rbbool[rpxbool]; rpxbool--;
                        state.ipfnR = true;
                        var tzbool = tlbool & trbool;
                        // The first pair seeds the running total before the reduction loop;
                        // Prim.ToInt turns the bool AND into the int being summed.
                        var tzint = Prim.ToInt (tzbool);
                        // ctr counts the extra pairs. The do-while body always runs at least once,
                        // so a pcount0 of zero or less still adds one more pair, two in total.
                        var ctr = state.pcount0;
                        do
                        {
                            // The running total is taken as tr and the new term as tl, so each
                            // step adds the new term to the total so far. Example with pcount0 = 2
                            // and terms a, b, c: after the seed the total is a, then b + a, then c
                            // + (b + a).
                            var tr = tzint;
                            tlbool = lbbool[lpxbool];
                            trbool = rbbool[rpxbool]; rpxbool--;
                            state.ipfnR = true;
                            tzbool = tlbool & trbool;
                            tzint = Prim.ToInt (tzbool);
                            var tl = tzint;
                            // ipfnR goes true before each AND and false before each add, so it is
                            // false once the run ends.
                            state.ipfnR = false;
                            // checked makes an int overflow, such as int.MaxValue + 1, throw
                            // OverflowException instead of wrapping. The throw comes before the
                            // store, and the px fields stay as they were on entry.
                            tzint = checked(tl + tr);
                        } while (--ctr > 0);
                        // Only the finished sum is stored: one result per pcount1 iteration,
                        // however many pairs were summed.
                        zbint[zpxint] = tzint; zpxint--;
                        if (apl.DATTN()) return;
                        rpxbool += rinc2bool;
                    } while (--pfcnt1int > 0);
                }
                lpxbool += linc3bool;
                rpxbool += rinc3bool;
                zpxint += zinc2int;
            } while (--pfcnt2int > 0);
        }
        lfcs.px = lpxbool;
        rfcs.px = rpxbool;
        zfcs.px = zpxint;
    }
    /// <summary>
    /// Element-wise AND into a bool result, with the left stepping back by one while the right and
    /// result move by inc1 + 1 strides. The locals carry int in their names but read the bool
    /// arrays lfcs.b and rfcs.b.
    /// </summary>
    internal static void ScexFn3(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lpxint = lfcs.px, rpxint = rfcs.px, zpxbool = zfcs.px;  // inner loop: rpxint, zpxbool
        // The strides are inc1 + 1. With inc1 = -2 the step is -1, like the plain decrement used
        // for the left; with inc1 = 0 it is +1.
        int rinc1int = rfcs.inc1 + 1, zinc1bool = zfcs.inc1 + 1; // inner loop: rinc1int, zinc1bool
        int rinc2int = rfcs.inc2, zinc2bool = zfcs.inc2;  // inner loop: inc2int, inc2bool
        int linc3int = lfcs.inc3, rinc3int = rfcs.inc3;
        var lbint = lfcs.b;
        var rbint = rfcs.b;
        var zbbool = zfcs.b;
        var pfcnt2bool = state.pcount2;
        if (pfcnt2bool > 0) // AND bool to bool
        {
            do
            {
                var pfcnt1bool = state.pcount1;
                if (pfcnt1bool > 0)
                {
                    do
                    {
                        var tlbool = lbint[lpxint]; lpxint--;
                        // The right position moves by its stride straight after the read, and
                        // again by rinc2 after the store.
                        var trbool = rbint[rpxint]; rpxint += rinc1int;
                        state.ipfnR = true;
                        var tzbool = tlbool & trbool;
                        // The result also moves by its own stride rather than by one, so results
                        // can be laid down in either direction or with gaps.
                        zbbool[zpxbool] = tzbool; zpxbool += zinc1bool;
                        if (apl.DATTN()) return;
                        rpxint += rinc2int;
                    } while (--pfcnt1bool > 0);
                }
                // The per-pass corrections come on top of the inner-loop strides already applied.
                lpxint += linc3int;
                rpxint += rinc3int;
                zpxbool += zinc2bool;
            } while (--pfcnt2bool > 0);
        }
        // Written back only if the loops ran to completion without a DATTN return.
        lfcs.px = lpxint;
        rfcs.px = rpxint;
        zfcs.px = zpxbool;
    }
    /// <summary>
    /// Sums bool AND results into int results like ScexFn2, but the right and result positions move
    /// by inc1 + 1 strides instead of by -1. The left value stays fixed across each run.
    /// </summary>
    internal static void ScexFn4(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lpxint = lfcs.px, rpxint = rfcs.px, zpxint = zfcs.px;  // inner loop: rpxint, zpxint
        // With these strides, one result's run of right reads covers pcount0 + 1 elements spaced
        // rinc1int apart.
        int rinc1int = rfcs.inc1 + 1, zinc1int = zfcs.inc1 + 1; // inner loop: rinc1int, zinc1int
        int rinc2int = rfcs.inc2, zinc2int = zfcs.inc2;  // inner loop: inc2int, inc2int
        int linc3int = lfcs.inc3, rinc3int = rfcs.inc3;
        var lbint = lfcs.b;
        var rbint = rfcs.b;
        var zbint = zfcs.i;
        var pfcnt2int = state.pcount2;
        if (pfcnt2int > 0) // AND bool to int
        {
            do
            {
                var pfcnt1int = state.pcount1;
                if (pfcnt1int > 0)
                {
                    do
                    {
                        // The left is read without moving, so every pair in the run uses this same
                        // left bool.
                        var tlbool = lbint[lpxint];
                        var trbool = rbint[rpxint]; rpxint += rinc1int;
                        state.ipfnR = true;
                        var tzbool = tlbool & trbool;
                        var tzint = Prim.ToInt(tzbool);
                        // pcount0 more pairs follow the seed pair. With pcount0 = 2 the right
                        // elements read are rpx, rpx + s and rpx + 2s, where s = rinc1int.
                        var ctr = state.pcount0;
                        do
                        {
                            var tr = tzint;
                            tlbool = lbint[lpxint];
                            trbool = rbint[rpxint]; rpxint += rinc1int;
                            state.ipfnR = true;
                            tzbool = tlbool & trbool;
                            tzint = Prim.ToInt(tzbool);
                            var tl = tzint;
                            state.ipfnR = false;
                            // Overflow in the int sum throws before the result is stored.
                            tzint = checked(tl + tr);
                        } while (--ctr > 0);
                        // The result position advances by its stride only after the whole run has
                        // been summed.
                        zbint[zpxint] = tzint; zpxint += zinc1int;
                        if (apl.DATTN()) return;
                        // rinc2 is applied once per result, after the run's strides have already
                        // moved the right position.
                        rpxint += rinc2int;
                    } while (--pfcnt1int > 0);
                }
                lpxint += linc3int;
                rpxint += rinc3int;
                zpxint += zinc2int;
            } while (--pfcnt2int > 0);
        }
        lfcs.px = lpxint;
        rfcs.px = rpxint;
        zfcs.px = zpxint;
    }
    /// <summary>
    /// Element-wise: each left bool picks the right int when true and 0 when false, with all three
    /// positions stepping back by one. Example: left true with right 7 stores 7; left false with
    /// right 7 stores 0.
    /// </summary>
    internal static void ScexFn5(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lpxbool = lfcs.px, rpxint = rfcs.px, zpxint = zfcs.px;
        int rinc2int = rfcs.inc2, zinc2int = zfcs.inc2;
        int linc3bool = lfcs.inc3, rinc3int = rfcs.inc3;
        var lbbool = lfcs.b;
        var rbint = rfcs.i;
        var zbint = zfcs.i;
        var pfcnt2int = state.pcount2;
        if (pfcnt2int > 0) // ZAP bool and int to int
        {
            do
            {
                var pfcnt1int = state.pcount1;
                if (pfcnt1int > 0)
                {
                    do
                    {
                        var tlbool = lbbool[lpxbool]; lpxbool--;
                        var trint = rbint[rpxint]; rpxint--;
                        state.ipfnR = true;
                        // A plain selection with no arithmetic, so this kernel needs no overflow
                        // check.
                        var tzint = tlbool ? trint : 0;
                        zbint[zpxint] = tzint; zpxint--;
                        // As elsewhere, a stop request after the store leaves the px fields at
                        // their entry values.
                        if (apl.DATTN()) return;
                        rpxint += rinc2int;
                    } while (--pfcnt1int > 0);
                }
                // The left moves by linc3 per pass but, unlike the right, gets no per-element inc2
                // correction.
                lpxbool += linc3bool;
                rpxint += rinc3int;
                zpxint += zinc2int;
            } while (--pfcnt2int > 0);
        }
        lfcs.px = lpxbool;
        rfcs.px = rpxint;
        zfcs.px = zpxint;
    }
    /// <summary>
    /// Sums bool-selected ints. Each result adds pcount0 + 1 terms, each the right int where the
    /// left bool is true and 0 otherwise. The left is fixed for each run and the right steps back
    /// by one.
    /// </summary>
    internal static void ScexFn6(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lpxbool = lfcs.px, rpxint = rfcs.px, zpxint = zfcs.px;
        int linc3bool = lfcs.inc3;
        int rinc2int = rfcs.inc2, zinc2int = zfcs.inc2;
        int rinc3int = rfcs.inc3;
        var lbbool = lfcs.b;
        var rbint = rfcs.i;
        var zbint = zfcs.i;
        var pfcnt2int = state.pcount2;
        if (pfcnt2int > 0) // ZAP bool to int
        {
            do
            {
                var pfcnt1int = state.pcount1;
                if (pfcnt1int > 0)
                {
                    do
                    {
                        // The left read does not move the left position, so the whole run shares
                        // one selector bit.
                        var tlbool = lbbool[lpxbool];
                        var trint = rbint[rpxint]; rpxint--;
                        state.ipfnR = true;
                        var tzint = tlbool ? trint : 0;
                        // Example with left true, pcount0 = 2 and right values 3, 4, 5 read in
                        // that order: the seed is 3, then 4 + 3 = 7, then 5 + 7 = 12 is stored.
                        // With left false, every term is 0 and 0 is stored.
                        var ctr = state.pcount0;
                        do
                        {
                            var tr = tzint;
                            tlbool = lbbool[lpxbool];
                            trint = rbint[rpxint]; rpxint--;
                            state.ipfnR = true;
                            tzint = tlbool ? trint : 0;
                            var tl = tzint;
                            state.ipfnR = false;
                            // The checked add throws OverflowException if the int total leaves the
                            // int range.
                            tzint = checked(tl + tr);
                        } while (--ctr > 0);
                        zbint[zpxint] = tzint; zpxint--;
                        if (apl.DATTN()) return;
                        // After the run, the right position has already moved back pcount0 + 1
                        // places; rinc2 adjusts from there.
                        rpxint += rinc2int;
                    } while (--pfcnt1int > 0);
                }
                lpxbool += linc3bool;
                rpxint += rinc3int;
                zpxint += zinc2int;
            } while (--pfcnt2int > 0);
        }
        lfcs.px = lpxbool;
        rfcs.px = rpxint;
        zfcs.px = zpxint;
    }
    /// <summary>
    /// Element-wise bool selection of right ints into int results. The left steps back by one,
    /// while the right and result move by their inc1 + 1 strides.
    /// </summary>
    internal static void ScexFn7(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lpxbool = lfcs.px, rpxint = rfcs.px, zpxint = zfcs.px; // innter loop: rpxint, zpxint
        int rinc1int = rfcs.inc1 + 1, zinc1int = zfcs.inc1 + 1; // inner loop: rinc1int, zinc1int
        int rinc2int = rfcs.inc2, zinc2int = zfcs.inc2;
        int linc3bool = lfcs.inc3, rinc3int = rfcs.inc3;
        var lbint = lfcs.b;
        var rbint = rfcs.i;
        var zbint = zfcs.i;
        var pfcnt2int = state.pcount2;
        if (pfcnt2int > 0) // ZAP bool to int
        {
            do
            {
                var pfcnt1int = state.pcount1;
                if (pfcnt1int > 0)
                {
                    do
                    {
                        // lbint holds lfcs.b, so the left value is a bool despite the name.
                        var tlbool = lbint[lpxbool]; lpxbool--;
                        var trint = rbint[rpxint]; rpxint += rinc1int;
                        state.ipfnR = true;
                        var tzint = tlbool ? trint : 0;
                        // The result moves by zinc1int, not by -1, so results follow the result
                        // descriptor's stride.
                        zbint[zpxint] = tzint; zpxint += zinc1int ;
                        if (apl.DATTN()) return;
                        rpxint += rinc2int;
                    } while (--pfcnt1int > 0);
                }
                // The left position here is corrected only once per outer pass.
                lpxbool += linc3bool;
                rpxint += rinc3int;
                zpxint += zinc2int;
            } while (--pfcnt2int > 0);
        }
        lfcs.px = lpxbool;
        rfcs.px = rpxint;
        zfcs.px = zpxint;
    }
    /// <summary>
    /// Sums bool-selected ints with the left fixed for each run and the right and result moving by
    /// inc1 + 1 strides. Apart from those strides, it follows ScexFn6.
    /// </summary>
    internal static void ScexFn8(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lpxbool = lfcs.px, rpxint = rfcs.px, zpxint = zfcs.px; // innter loop: rpxint, zpxint
        int rinc1int = rfcs.inc1 + 1, zinc1int = zfcs.inc1 + 1; // inner loop: rinc1int, zinc1int
        int rinc2int = rfcs.inc2, zinc2int = zfcs.inc2;
        int linc3bool = lfcs.inc3, rinc3int = rfcs.inc3;
        var lbint = lfcs.b;
        var rbint = rfcs.i;
        var zbint = zfcs.i;
        var pfcnt2int = state.pcount2;
        if (pfcnt2int > 0) // ZAP bool to int
        {
            do
            {
                var pfcnt1int = state.pcount1;
                if (pfcnt1int > 0)
                {
                    do
                    {
                        // Left read without a step, so one bool selects or zeroes every right int
                        // in the run.
                        var tlbool = lbint[lpxbool];
                        var trint = rbint[rpxint]; rpxint += rinc1int;
                        state.ipfnR = true;
                        var tzint = tlbool ? trint : 0;
                        // Seed plus pcount0 further terms; a pcount0 of zero or less still gives
                        // two terms, because the do-while runs once.
                        var ctr = state.pcount0;
                        do
                        {
                            var tr = tzint;
                            tlbool = lbint[lpxbool];
                            trint = rbint[rpxint]; rpxint += rinc1int ;
                            state.ipfnR = true;
                            tzint = tlbool ? trint : 0;
                            var tl = tzint;
                            state.ipfnR = false;
                            // Every partial sum is overflow-checked, not only the final total.
                            tzint = checked(tl + tr);
                        } while (--ctr > 0);
                        // The stride is applied once per stored sum, not per pair.
                        zbint[zpxint] = tzint; zpxint += zinc1int;
                        if (apl.DATTN()) return;
                        rpxint += rinc2int;
                    } while (--pfcnt1int > 0);
                }
                lpxbool += linc3bool;
                rpxint += rinc3int;
                zpxint += zinc2int;
            } while (--pfcnt2int > 0);
        }
        lfcs.px = lpxbool;
        rfcs.px = rpxint;
        zfcs.px = zpxint;
    }
    /// <summary>
    /// Element-wise bool selection of right doubles into double results, with all positions
    /// stepping back by one. A false left gives zero.
    /// </summary>
    internal static void ScexFn9(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lpxbool = lfcs.px, rpxdbl = rfcs.px, zpxdbl = zfcs.px;
        int rinc2dbl = rfcs.inc2, zinc2dbl = zfcs.inc2;
        int linc3bool = lfcs.inc3, rinc3dbl = rfcs.inc3;
        var lbbool = lfcs.b;
        var rbdbl = rfcs.d;
        var zbdbl = zfcs.d;
        var pfcnt2dbl = state.pcount2;
        if (pfcnt2dbl > 0) // ZAP bool to dbl
        {
            do
            {
                var pfcnt1dbl = state.pcount1;
                if (pfcnt1dbl > 0)
                {
                    do
                    {
                        var tlbool = lbbool[lpxbool]; lpxbool--;
                        var trdbl = rbdbl[rpxdbl]; rpxdbl--;
                        state.ipfnR = true;
                        // The int literal 0 is converted to double by the conditional, so a false
                        // left stores 0.0.
                        var tzdbl = tlbool ? trdbl : 0;
                        zbdbl[zpxdbl] = tzdbl; zpxdbl--;
                        // Stopping here keeps the stores already made but discards the position
                        // updates.
                        if (apl.DATTN()) return;
                        rpxdbl += rinc2dbl;
                    } while (--pfcnt1dbl > 0);
                }
                lpxbool += linc3bool;
                rpxdbl += rinc3dbl;
                zpxdbl += zinc2dbl;
            } while (--pfcnt2dbl > 0);
        }
        lfcs.px = lpxbool;
        rfcs.px = rpxdbl;
        zfcs.px = zpxdbl;
    }
    /// <summary>
    /// Sums bool-selected doubles, with the left fixed for each run and the right stepping back by
    /// one. The total goes through Num.Check after each add in place of an int overflow check.
    /// </summary>
    internal static void ScexFn10(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lpxbool = lfcs.px, rpxdbl = rfcs.px, zpxdbl = zfcs.px;
        int rinc2dbl = rfcs.inc2, zinc2dbl = zfcs.inc2;
        int linc3bool = lfcs.inc3, rinc3dbl = rfcs.inc3;
        var lbbool = lfcs.b;
        var rbdbl = rfcs.d;
        var zbdbl = zfcs.d;
        var pfcnt2dbl = state.pcount2;
        if (pfcnt2dbl > 0) // ZAP bool to dbl
        {
            do
            {
                var pfcnt1dbl = state.pcount1;
                if (pfcnt1dbl > 0)
                {
                    do
                    {
                        var tlbool = lbbool[lpxbool];
                        var trdbl = rbdbl[rpxdbl]; rpxdbl--;
                        state.ipfnR = true;
                        // The seed term is the right double or 0d, chosen by the one left bool
                        // used for the whole run.
                        var tzdbl = tlbool ? trdbl : 0d;
                        // The loop adds pcount0 more terms, and always at least one more, since it
                        // is a do-while.
                        var ctr = state.pcount0;
                        do
                        {
                            var tr = tzdbl;
                            tlbool = lbbool[lpxbool];
                            trdbl = rbdbl[rpxdbl]; rpxdbl--;
                            state.ipfnR = true;
                            tzdbl = tlbool ? trdbl : 0;
                            var tl = tzdbl;
                            state.ipfnR = false;
                            // Num.Check is applied to every partial sum, so it sees each
                            // intermediate total and not only the final one.
                            tzdbl = Num.Check(tl + tr);
                        } while (--ctr > 0);
                        // Only the finished, checked total is stored.
                        zbdbl[zpxdbl] = tzdbl; zpxdbl--;
                        if (apl.DATTN()) return;
                        rpxdbl += rinc2dbl;
                    } while (--pfcnt1dbl > 0);
                }
                lpxbool += linc3bool;
                rpxdbl += rinc3dbl;
                zpxdbl += zinc2dbl;
            } while (--pfcnt2dbl > 0);
        }
        lfcs.px = lpxbool;
        rfcs.px = rpxdbl;
        zfcs.px = zpxdbl;
    }
    /// <summary>
    /// Element-wise bool selection of right doubles, with the left stepping back by one and the
    /// right and result moving by inc1 + 1 strides. lbdbl holds the bool array lfcs.b.
    /// </summary>
    internal static void ScexFn11(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lpxbool = lfcs.px, rpxdbl = rfcs.px, zpxdbl = zfcs.px; // inner loop: rpxdbl, zpxdbl
        int rinc1dbl = rfcs.inc1 + 1, zinc1dbl = zfcs.inc1 + 1; // inner loop: rinc1dbl, zinc1dbl
        int rinc2dbl = rfcs.inc2, zinc2dbl = zfcs.inc2;
        int linc3bool = lfcs.inc3, rinc3dbl = rfcs.inc3;
        var lbdbl = lfcs.b;
        var rbdbl = rfcs.d;
        var zbdbl = zfcs.d;
        var pfcnt2dbl = state.pcount2;
        if (pfcnt2dbl > 0) // ZAP bool to dbl
        {
            do
            {
                var pfcnt1dbl = state.pcount1;
                if (pfcnt1dbl > 0)
                {
                    do
                    {
                        var tlbool = lbdbl[lpxbool]; lpxbool--;
                        // The stride is taken before the store, then rinc2 is added after it, so
                        // each element moves the right by rinc1dbl + rinc2dbl.
                        var trdbl = rbdbl[rpxdbl]; rpxdbl += rinc1dbl;
                        state.ipfnR = true;
                        var tzdbl = tlbool ? trdbl : 0d;
                        // The result position follows its own stride, independent of the left's
                        // step of -1.
                        zbdbl[zpxdbl] = tzdbl; zpxdbl += zinc1dbl;
                        if (apl.DATTN()) return;
                        rpxdbl += rinc2dbl;
                    } while (--pfcnt1dbl > 0);
                }
                lpxbool += linc3bool;
                rpxdbl += rinc3dbl;
                zpxdbl += zinc2dbl;
            } while (--pfcnt2dbl > 0);
        }
        lfcs.px = lpxbool;
        rfcs.px = rpxdbl;
        zfcs.px = zpxdbl;
    }
    /// <summary>
    /// Sums bool-selected doubles with the left fixed for each run and the right and result moving
    /// by inc1 + 1 strides.
    /// </summary>
    internal static void ScexFn12(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lpxbool = lfcs.px, rpxdbl = rfcs.px, zpxdbl = zfcs.px; // innter loop: rpxdbl, zpxdbl
        int rinc1dbl = rfcs.inc1 + 1, zinc1dbl = zfcs.inc1 + 1; // inner loop: rinc1dbl, zinc1dbl
        int rinc2dbl = rfcs.inc2, zinc2dbl = zfcs.inc2;
        int linc3bool = lfcs.inc3, rinc3dbl = rfcs.inc3;
        var lbbool = lfcs.b;
        var rbdbl = rfcs.d;
        var zbdbl = zfcs.d;
        var pfcnt2dbl = state.pcount2;
        if (pfcnt2dbl > 0) // ZAP bool to dbl
        {
            do
            {
                var pfcnt1dbl = state.pcount1;
                if (pfcnt1dbl > 0)
                {
                    do
                    {
                        // Unmoved left read; the same selector applies to all pcount0 + 1 right
                        // doubles of the run.
                        var tlbool = lbbool[lpxbool];
                        var trdbl = rbdbl[rpxdbl]; rpxdbl += rinc1dbl;
                        state.ipfnR = true;
                        var tzdbl = tlbool ? trdbl : 0d;
                        // Example with left true, pcount0 = 1 and right values 1.5 then 2.0: the
                        // seed is 1.5, and 2.0 + 1.5 = 3.5 goes through Num.Check and is stored.
                        var ctr = state.pcount0;
                        do
                        {
                            var tr = tzdbl;
                            tlbool = lbbool[lpxbool];
                            trdbl = rbdbl[rpxdbl]; rpxdbl += rinc1dbl;
                            state.ipfnR = true;
                            tzdbl = tlbool ? trdbl : 0;
                            var tl = tzdbl;
                            state.ipfnR = false;
                            // Num.Check wraps each partial double sum, as in ScexFn10.
                            tzdbl = Num.Check(tl + tr);
                        } while (--ctr > 0);
                        // One stored total per run; the result stride is applied once per total.
                        zbdbl[zpxdbl] = tzdbl; zpxdbl += zinc1dbl;
                        if (apl.DATTN()) return;
                        rpxdbl += rinc2dbl;
                    } while (--pfcnt1dbl > 0);
                }
                lpxbool += linc3bool;
                rpxdbl += rinc3dbl;
                zpxdbl += zinc2dbl;
            } while (--pfcnt2dbl > 0);
        }
        lfcs.px = lpxbool;
        rfcs.px = rpxdbl;
        zfcs.px = zpxdbl;
    }
    /// <summary>
    /// Sums bool AND results into ints with the roles of ScexFn2 swapped: the left steps back by
    /// one per pair, and the right stays fixed across each run.
    /// </summary>
    internal static void ScexFn13(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lpxbool = lfcs.px, rpxbool = rfcs.px, zpxint = zfcs.px;
        int rinc2bool = rfcs.inc2, zinc2int = zfcs.inc2;
        int linc3bool = lfcs.inc3, rinc3bool = rfcs.inc3;
        var lbbool = lfcs.b;
        var rbbool = rfcs.b;
        var zbint = zfcs.i;
        var pfcnt2int = state.pcount2;
        if (pfcnt2int > 0) // AND bool to int
        {
            do
            {
                var pfcnt1int = state.pcount1;
                if (pfcnt1int > 0)
                {
                    do
                    {
                        var tlbool = lbbool[lpxbool]; lpxbool--;
                        // The right read does not move the right position; it moves only by rinc2
                        // after each result and by rinc3 per pass.
                        var trbool = rbbool[rpxbool];
                        state.ipfnR = true;
                        var tzbool = tlbool & trbool;
                        var tzint = Prim.ToInt(tzbool);
                        var ctr = state.pcount0;
                        do
                        {
                            var tr = tzint;
                            // Each extra pair consumes one more left element, so a run reads
                            // pcount0 + 1 left elements, and at least two.
                            tlbool = lbbool[lpxbool]; lpxbool--;
                            trbool = rbbool[rpxbool];
                            state.ipfnR = true;
                            tzbool = tlbool & trbool;
                            tzint = Prim.ToInt(tzbool);
                            var tl = tzint;
                            state.ipfnR = false;
                            // The int total is overflow-checked at every step of the run.
                            tzint = checked(tl + tr);
                        } while (--ctr > 0);
                        zbint[zpxint] = tzint; zpxint--;
                        if (apl.DATTN()) return;
                        // Because the right did not move during the run, rinc2 is the only thing
                        // that moves it to the next result's right value.
                        rpxbool += rinc2bool;
                    } while (--pfcnt1int > 0);
                }
                lpxbool += linc3bool;
                rpxbool += rinc3bool;
                zpxint += zinc2int;
            } while (--pfcnt2int > 0);
        }
        lfcs.px = lpxbool;
        rfcs.px = rpxbool;
        zfcs.px = zpxint;
    }
    /// <summary>
    /// Sums bool AND results into ints, with the left and right both stepping back by one per pair,
    /// so each result sums pcount0 + 1 aligned pairs.
    /// </summary>
    internal static void ScexFn14(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lpxbool = lfcs.px, rpxbool = rfcs.px, zpxint = zfcs.px;
        int rinc2bool = rfcs.inc2, zinc2int = zfcs.inc2;
        int linc3bool = lfcs.inc3, rinc3bool = rfcs.inc3;
        var lbbool = lfcs.b;
        var rbbool = rfcs.b;
        var zbint = zfcs.i;
        var pfcnt2int = state.pcount2;
        if (pfcnt2int > 0) // AND bool to int
        {
            do
            {
                var pfcnt1int = state.pcount1;
                if (pfcnt1int > 0)
                {
                    do
                    {
                        var tlbool = lbbool[lpxbool]; lpxbool--;
                        var trbool = rbbool[rpxbool]; rpxbool--;
                        state.ipfnR = true;
                        var tzbool = tlbool & trbool;
                        var tzint = Prim.ToInt(tzbool);
                        // Example with lpx = rpx = 5 and pcount0 = 2: pairs (5,5), (4,4) and (3,3)
                        // are combined, and both positions end at 2.
                        var ctr = state.pcount0;
                        do
                        {
                            var tr = tzint;
                            tlbool = lbbool[lpxbool]; lpxbool--;
                            trbool = rbbool[rpxbool]; rpxbool--;
                            state.ipfnR = true;
                            tzbool = tlbool & trbool;
                            tzint = Prim.ToInt(tzbool);
                            var tl = tzint;
                            state.ipfnR = false;
                            // As the run advances, each new AND result is added to the total so
                            // far.
                            tzint = checked(tl + tr);
                        } while (--ctr > 0);
                        zbint[zpxint] = tzint; zpxint--;
                        if (apl.DATTN()) return;
                        // After the run, only the right gets a per-result correction; the left
                        // continues from where the run left it.
                        rpxbool += rinc2bool;
                    } while (--pfcnt1int > 0);
                }
                lpxbool += linc3bool;
                rpxbool += rinc3bool;
                zpxint += zinc2int;
            } while (--pfcnt2int > 0);
        }
        lfcs.px = lpxbool;
        rfcs.px = rpxbool;
        zfcs.px = zpxint;
    }
    /// <summary>
    /// Sums bool AND results into ints, with the left stepping back by one per pair and the right
    /// and result moving by inc1 + 1 strides.
    /// </summary>
    internal static void ScexFn15(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lpxbool = lfcs.px, rpxbool = rfcs.px, zpxint = zfcs.px; // innter loop: rpxbool, zpxint
        int rinc1bool = rfcs.inc1 + 1, zinc1int = zfcs.inc1 + 1; // inner loop: rinc1bool, zinc1int
        int rinc2bool = rfcs.inc2, zinc2int = zfcs.inc2;
        int linc3bool = lfcs.inc3, rinc3bool = rfcs.inc3;
        var lbbool = lfcs.b;
        var rbbool = rfcs.b;
        var zbint = zfcs.i;
        var pfcnt2int = state.pcount2;
        if (pfcnt2int > 0) // AND bool to int
        {
            do
            {
                var pfcnt1int = state.pcount1;
                if (pfcnt1int > 0)
                {
                    do
                    {
                        var tlbool = lbbool[lpxbool]; lpxbool--;
                        // Both the seed read and each extra read move the right by the same
                        // stride, so the run's right reads are evenly spaced.
                        var trbool = rbbool[rpxbool]; rpxbool += rinc1bool;
                        state.ipfnR = true;
                        var tzbool = tlbool & trbool;
                        var tzint = Prim.ToInt(tzbool);
                        var ctr = state.pcount0;
                        do
                        {
                            var tr = tzint;
                            tlbool = lbbool[lpxbool]; lpxbool--;
                            trbool = rbbool[rpxbool]; rpxbool += rinc1bool;
                            state.ipfnR = true;
                            tzbool = tlbool & trbool;
                            tzint = Prim.ToInt(tzbool);
                            var tl = tzint;
                            state.ipfnR = false;
                            tzint = checked(tl + tr);
                        } while (--ctr > 0);
                        // The result advances by its stride once the run is summed.
                        zbint[zpxint] = tzint; zpxint += zinc1int;
                        if (apl.DATTN()) return;
                        rpxbool += rinc2bool;
                    } while (--pfcnt1int > 0);
                }
                // Per-pass corrections follow the same pattern as the other kernels: inc3 for the
                // operands, inc2 for the result.
                lpxbool += linc3bool;
                rpxbool += rinc3bool;
                zpxint += zinc2int;
            } while (--pfcnt2int > 0);
        }
        lfcs.px = lpxbool;
        rfcs.px = rpxbool;
        zfcs.px = zpxint;
    }
    /// <summary>
    /// Sums bool-selected ints with the left stepping back by one per pair and the right held fixed
    /// across each run. One right int is therefore added once for each true left bool in the run.
    /// </summary>
    internal static void ScexFn16(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lpxbool = lfcs.px, rpxint = rfcs.px, zpxint = zfcs.px;
        int linc3bool = lfcs.inc3;
        int rinc2int = rfcs.inc2, zinc2int = zfcs.inc2;
        int rinc3int = rfcs.inc3;
        var lbbool = lfcs.b;
        var rbint = rfcs.i;
        var zbint = zfcs.i;
        var pfcnt2int = state.pcount2;
        if (pfcnt2int > 0)  // ZAP bool to int
        {
            do
            {
                var pfcnt1int = state.pcount1;
                if (pfcnt1int > 0)
                {
                    do
                    {
                        var tlbool = lbbool[lpxbool]; lpxbool--;
                        // The right index stays put for the whole run; only rinc2 and rinc3 move
                        // it.
                        var trint = rbint[rpxint];
                        state.ipfnR = true;
                        var tzint = tlbool ? trint : 0;
                        // Example with right 4, pcount0 = 2 and left true, false, true: 4 + 0 + 4
                        // = 8 is stored.
                        var ctr = state.pcount0;
                        do
                        {
                            var tr = tzint;
                            tlbool = lbbool[lpxbool]; lpxbool--;
                            trint = rbint[rpxint];
                            state.ipfnR = true;
                            tzint = tlbool ? trint : 0;
                            var tl = tzint;
                            state.ipfnR = false;
                            // A large right value with many true left bools can overflow the int
                            // sum, and checked turns that into an exception.
                            tzint = checked(tl + tr);
                        } while (--ctr > 0);
                        zbint[zpxint] = tzint; zpxint--;
                        if (apl.DATTN()) return;
                        rpxint += rinc2int;
                    } while (--pfcnt1int > 0);
                }
                lpxbool += linc3bool;
                rpxint += rinc3int;
                zpxint += zinc2int;
            } while (--pfcnt2int > 0);
        }
        lfcs.px = lpxbool;
        rfcs.px = rpxint;
        zfcs.px = zpxint;
    }
    /// <summary>
    /// Sums bool-selected ints, with the left and right both stepping back by one per pair and the
    /// result stepping back by one per sum.
    /// </summary>
    internal static void ScexFn17(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lpxbool = lfcs.px, rpxint = rfcs.px, zpxint = zfcs.px;
        int linc3bool = lfcs.inc3;
        int rinc2int = rfcs.inc2, zinc2int = zfcs.inc2;
        int rinc3int = rfcs.inc3;
        var lbbool = lfcs.b;
        var rbint = rfcs.i;
        var zbint = zfcs.i;
        var pfcnt2int = state.pcount2;
        if (pfcnt2int > 0) // ZAP bool to int
        {
            do
            {
                var pfcnt1int = state.pcount1;
                if (pfcnt1int > 0)
                {
                    do
                    {
                        var tlbool = lbbool[lpxbool]; lpxbool--;
                        var trint = rbint[rpxint]; rpxint--;
                        state.ipfnR = true;
                        var tzint = tlbool ? trint : 0;
                        // Example with pcount0 = 1, left true, true and right 2, 5: the seed is 2,
                        // then 5 + 2 = 7 is stored.
                        var ctr = state.pcount0;
                        do
                        {
                            var tr = tzint;
                            tlbool = lbbool[lpxbool]; lpxbool--;
                            trint = rbint[rpxint]; rpxint--;
                            state.ipfnR = true;
                            tzint = tlbool ? trint : 0;
                            var tl = tzint;
                            state.ipfnR = false;
                            // Each add is overflow-checked before the next pair is read.
                            tzint = checked(tl + tr);
                        } while (--ctr > 0);
                        zbint[zpxint] = tzint; zpxint--;
                        if (apl.DATTN()) return;
                        // Both operand positions have already moved back pcount0 + 1 places; only
                        // the right gets the rinc2 correction.
                        rpxint += rinc2int;
                    } while (--pfcnt1int > 0);
                }
                lpxbool += linc3bool;
                rpxint += rinc3int;
                zpxint += zinc2int;
            } while (--pfcnt2int > 0);
        }
        lfcs.px = lpxbool;
        rfcs.px = rpxint;
        zfcs.px = zpxint;
    }
    /// <summary>
    /// Sums bool-selected ints, with the left stepping back by one per pair and the right and
    /// result moving by inc1 + 1 strides.
    /// </summary>
    internal static void ScexFn18(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lpxbool = lfcs.px, rpxint = rfcs.px, zpxint = zfcs.px;
        int rinc1int = rfcs.inc1 + 1, zinc1int = zfcs.inc1 + 1;
        int rinc2int = rfcs.inc2, zinc2int = zfcs.inc2;
        int linc3bool = lfcs.inc3, rinc3int = rfcs.inc3;
        var lbbool = lfcs.b;
        var rbint = rfcs.i;
        var zbint = zfcs.i;
        var pfcnt2int = state.pcount2;
        if (pfcnt2int > 0)  // ZAP bool to int
        {
            do
            {
                var pfcnt1int = state.pcount1;
                if (pfcnt1int > 0)
                {
                    do
                    {
                        var tlbool = lbbool[lpxbool]; lpxbool--;
                        var trint = rbint[rpxint]; rpxint += rinc1int;
                        state.ipfnR = true;
                        var tzint = tlbool ? trint : 0;
                        var ctr = state.pcount0;
                        do
                        {
                            var tr = tzint;
                            tlbool = lbbool[lpxbool]; lpxbool--;
                            // The right position keeps its stride across every pair of the run.
                            trint = rbint[rpxint]; rpxint += rinc1int;
                            state.ipfnR = true;
                            tzint = tlbool ? trint : 0;
                            var tl = tzint;
                            state.ipfnR = false;
                            tzint = checked(tl + tr);
                        } while (--ctr > 0);
                        // One stored sum per pcount1 iteration, with the result position advanced
                        // by its stride.
                        zbint[zpxint] = tzint; zpxint += zinc1int;
                        if (apl.DATTN()) return;
                        rpxint += rinc2int;
                    } while (--pfcnt1int > 0);
                }
                // The left moves only by its own decrement and linc3; it has no per-result
                // correction.
                lpxbool += linc3bool;
                rpxint += rinc3int;
                zpxint += zinc2int;
            } while (--pfcnt2int > 0);
        }
        lfcs.px = lpxbool;
        rfcs.px = rpxint;
        zfcs.px = zpxint;
    }
    /// <summary>
    /// Sums bool-selected doubles with the left stepping back by one per pair and the right fixed
    /// across each run. The stored value is the right double added once per true left bool, passed
    /// through Num.Check after each add.
    /// </summary>
    internal static void ScexFn19(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lpxbool = lfcs.px, rpxdbl = rfcs.px, zpxdbl = zfcs.px;
        int rinc2dbl = rfcs.inc2, zinc2dbl = zfcs.inc2;
        int linc3bool = lfcs.inc3, rinc3dbl = rfcs.inc3;
        var lbbool = lfcs.b;
        var rbdbl = rfcs.d;
        var zbdbl = zfcs.d;
        var pfcnt2dbl = state.pcount2;
        if (pfcnt2dbl > 0)  // ZAP bool to dbl
        {
            do
            {
                var pfcnt1dbl = state.pcount1;
                if (pfcnt1dbl > 0)
                {
                    do
                    {
                        var tlbool = lbbool[lpxbool]; lpxbool--;
                        // The right read does not move the right position, so every term in the
                        // run is either this double or zero.
                        var trdbl = rbdbl[rpxdbl];
                        state.ipfnR = true;
                        // Example with right 2.5, pcount0 = 2 and left true, true, false: 2.5 +
                        // 2.5 + 0 = 5.0 is stored.
                        var tzdbl = tlbool ? trdbl : 0d;
                        var ctr = state.pcount0;
                        do
                        {
                            var tr = tzdbl;
                            tlbool = lbbool[lpxbool]; lpxbool--;
                            trdbl = rbdbl[rpxdbl];
                            state.ipfnR = true;
                            tzdbl = tlbool ? trdbl : 0;
                            var tl = tzdbl;
                            state.ipfnR = false;
                            // Num.Check sees every partial double total.
                            tzdbl = Num.Check(tl + tr);
                        } while (--ctr > 0);
                        // The result steps back by one per stored total.
                        zbdbl[zpxdbl] = tzdbl; zpxdbl--;
                        if (apl.DATTN()) return;
                        // rinc2dbl is the only per-result move of the right, because the run
                        // itself never moves it.
                        rpxdbl += rinc2dbl;
                    } while (--pfcnt1dbl > 0);
                }
                lpxbool += linc3bool;
                rpxdbl += rinc3dbl;
                zpxdbl += zinc2dbl;
            } while (--pfcnt2dbl > 0);
        }
        // Positions are stored back only after both loops have finished without a DATTN return.
        lfcs.px = lpxbool;
        rfcs.px = rpxdbl;
        zfcs.px = zpxdbl;
    }
}
