/*
 * Walks three cursors taken from the ScexState (left, right and result), each holding a position
 * px, step fields inc1 to inc3 and typed arrays b, i and d, through pcount2 outer passes of
 * pcount1 results each. Each result is one boolean stored in the result cursor's b array, and
 * apl.DATTN() is polled after every store; when it returns true the method exits at once and the
 * local positions are never copied back to px. When the loops finish, the final positions are
 * written back so a following call continues from there. Consecutive methods mostly pair an
 * element-wise form with a reduction form of the same stepping, where right and result step by one
 * downwards or by inc1+1. Each method also writes the shared state.ipfnR flag through a ref alias:
 * it is set before every comparison and, in reduction forms, cleared after each folded one.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex;

/// <summary>
/// C# SCEX fn bodies comparing a boolean left argument with a boolean,
/// Int32 or Double right argument. Result is boolean.
///
/// Float comparisons use ⎕CT through Num.qctcomp. The reduction forms read
/// the first pair, then fold pcount0 further pairs into it with OR before
/// storing the result.
/// </summary>
public partial class ScexFns
{
    // ── Bool > Double → Bool ─────────────────────────────────────────

    internal static void ScexFn385(ScexState state)
    {
        // Element-wise form. Per result the left position falls by one, the right moves by rim1
        // and then rim2, and the result moves by zim1; after pcount1 results, lim3, rim3 and zim2
        // are added. Example with lp=5, rp=0, zp=0, both inc1 zero, rim2 zero, pcount1=3: lb[5]
        // with rd[0] goes to zb[0], lb[4] with rd[1] to zb[1], lb[3] with rd[2] to zb[2], leaving
        // lp=2 before lim3.
        var apl = state.Apl;
        double ct = apl.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        // The +1 turns inc1 into the per-element stride: an inc1 of 0 gives a step of 1, an inc1
        // of -2 gives a step of -1.
        int rim1 = rfcs.inc1 + 1,
            zim1 = zfcs.inc1 + 1;
        // Right adds its inc2 after every result, while the result cursor adds its inc2 only once
        // per outer pass.
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        // Left and right add inc3 between outer passes; the result cursor uses zim2 there instead,
        // and the left cursor has no per-element stride beyond its fixed step.
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        double[] rd = rfcs.d;
        var zb = zfcs.b;
        double lv, rv;
        bool lz;
        int pc1, pc2;
        // A ref alias, so each assignment below lands directly in state.ipfnR and stays visible to
        // the caller even after an early return.
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                // The left boolean is widened so it can go through the same tolerant comparison as
                // the double on the right.
                lv = Prim.ToDouble(lb[lp]);
                lp--;
                rv = rd[rp];
                rp += rim1;
                ipfnR = true;
                // Only a positive qctcomp result counts as greater; zero or negative yields false.
                lz = Num.qctcomp(lv, rv, ct) > 0;
                zb[zp] = lz;
                zp += zim1;
                // Polled after the store, so on attention the value just computed is already in
                // zb, but px is not updated and this element's rim2 step is skipped.
                if (apl.DATTN())
                    return;
                // Applied after the attention check, so it only positions the next element's read.
                rp += rim2;
            }

            // Pass boundary: with pcount1 results done, each cursor jumps by its own pass stride.
            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        // Reached only when no attention was seen. If pcount1 or pcount2 is zero or negative the
        // loops never run and the entry positions are stored back unchanged.
        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }

    /// <summary>
    /// Reduction form. lp is not moved inside a pass, so every pair in the pass compares lb[lp]
    /// against consecutive right elements; only rp steps, by rim1 per pair and rim2 per result.
    /// </summary>
    internal static void ScexFn386(ScexState state)
    {
        var apl = state.Apl;
        double ct = apl.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        int rim1 = rfcs.inc1 + 1,
            zim1 = zfcs.inc1 + 1;
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        double[] rd = rfcs.d;
        var zb = zfcs.b;
        double lv, rv;
        bool lz, acc;
        int pc0, pc1, pc2;
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                // Read without moving lp, and read again at the same index in every fold step.
                lv = Prim.ToDouble(lb[lp]);
                rv = rd[rp];
                rp += rim1;
                ipfnR = true;
                lz = Num.qctcomp(lv, rv, ct) > 0;
                // Because the loop is do-while, the fold runs at least once: pcount0 of 3 folds
                // three more pairs (four in total), while pcount0 of 1, 0 or a negative value
                // still folds exactly one, for two pairs.
                pc0 = state.pcount0;
                do
                {
                    // acc keeps the OR of everything so far; the new comparison replaces lz before
                    // being merged back.
                    acc = lz;
                    lv = Prim.ToDouble(lb[lp]);
                    rv = rd[rp];
                    rp += rim1;
                    ipfnR = true;
                    lz = Num.qctcomp(lv, rv, ct) > 0;
                    // Cleared after each folded comparison, so when a reduced result is stored the
                    // flag is false, whereas the element-wise forms leave it true.
                    ipfnR = false;
                    // Non-short-circuit OR of two bools; once any pair is true the result stays
                    // true, but every remaining pair is still read, so rp ends past the whole
                    // group.
                    lz = lz | acc;
                } while (--pc0 > 0);
                // Example with rim1=1, rp=0, pcount0=2: pairs use rd[0], rd[1] and rd[2]; the
                // result is true if lb[lp] exceeds any of them, and rp is 3 before rim2 is added.
                zb[zp] = lz;
                zp += zim1;
                if (apl.DATTN())
                    return;
                rp += rim2;
            }

            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }

    // ── Bool ≤ Bool → Bool ───────────────────────────────────────────

    internal static void ScexFn387(ScexState state)
    {
        // Element-wise form with all three positions stepping down by one per result; inc1 is not
        // read. This equals the inc1 stepping form with inc1 of -2 on both right and result.
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        var rb = rfcs.b;
        var zb = zfcs.b;
        bool lv, rv, lz;
        int pc1, pc2;
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                lv = lb[lp];
                lp--;
                rv = rb[rp];
                rp--;
                ipfnR = true;
                // Boolean ≤ as implication: false only when left is true and right is false; the
                // combinations (0,0), (0,1) and (1,1) give true.
                lz = !lv | rv;
                zb[zp] = lz;
                zp--;
                if (apl.DATTN())
                    return;
                // Since rp already fell by one, the net right step per result is rim2-1; a rim2 of
                // 1 keeps the right position fixed, so one right element meets successive left
                // values.
                rp += rim2;
            }

            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }

    /// <summary>
    /// Reduction form with unit downward steps for right and result; the left position is again
    /// fixed for the pass, so each pair reads lb[lp].
    /// </summary>
    internal static void ScexFn388(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        var rb = rfcs.b;
        var zb = zfcs.b;
        bool lv, rv, lz, acc;
        int pc0, pc1, pc2;
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                lv = lb[lp];
                rv = rb[rp];
                rp--;
                ipfnR = true;
                lz = !lv | rv;
                pc0 = state.pcount0;
                do
                {
                    acc = lz;
                    lv = lb[lp];
                    rv = rb[rp];
                    rp--;
                    ipfnR = true;
                    // With the left value fixed, the OR over a group is true if lb[lp] is false or
                    // any right element in the group is true.
                    lz = !lv | rv;
                    ipfnR = false;
                    lz = lz | acc;
                } while (--pc0 > 0);
                zb[zp] = lz;
                // One result per group, so zp falls by one for every pcount0+1 right elements
                // read, and at least two.
                zp--;
                if (apl.DATTN())
                    return;
                rp += rim2;
            }

            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }

    /// <summary>
    /// Element-wise form stepping right and result by inc1+1 and left by -1. Example with
    /// rfcs.inc1=1, zfcs.inc1=0 and rim2 zero: right reads rp, rp+2, rp+4 while results fill
    /// consecutive slots.
    /// </summary>
    internal static void ScexFn389(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        int rim1 = rfcs.inc1 + 1,
            zim1 = zfcs.inc1 + 1;
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        var rb = rfcs.b;
        var zb = zfcs.b;
        bool lv, rv, lz;
        int pc1, pc2;
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                lv = lb[lp];
                lp--;
                rv = rb[rp];
                rp += rim1;
                ipfnR = true;
                lz = !lv | rv;
                zb[zp] = lz;
                zp += zim1;
                if (apl.DATTN())
                    return;
                rp += rim2;
            }

            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }

    /// <summary>
    /// Reduction form with inc1+1 strides and lp fixed within the pass. Example with pcount0=1,
    /// rim1=3, rp=0, rim2=0: pairs read rb[0] and rb[3], rp ends at 6, and the result is !lb[lp] |
    /// rb[0] | rb[3].
    /// </summary>
    internal static void ScexFn390(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        int rim1 = rfcs.inc1 + 1,
            zim1 = zfcs.inc1 + 1;
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        var rb = rfcs.b;
        var zb = zfcs.b;
        bool lv, rv, lz, acc;
        int pc0, pc1, pc2;
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                lv = lb[lp];
                rv = rb[rp];
                rp += rim1;
                ipfnR = true;
                lz = !lv | rv;
                pc0 = state.pcount0;
                do
                {
                    acc = lz;
                    lv = lb[lp];
                    rv = rb[rp];
                    rp += rim1;
                    ipfnR = true;
                    lz = !lv | rv;
                    ipfnR = false;
                    lz = lz | acc;
                } while (--pc0 > 0);
                zb[zp] = lz;
                zp += zim1;
                if (apl.DATTN())
                    return;
                rp += rim2;
            }

            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }

    // ── Bool ≤ Int32 → Bool ──────────────────────────────────────────

    internal static void ScexFn391(ScexState state)
    {
        // Element-wise form: the left boolean is converted with Prim.ToInt and compared as an
        // integer with ri[rp], using the same unit downward steps as the boolean-right form.
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        int[] ri = rfcs.i;
        var zb = zfcs.b;
        int lv, rv, pc1, pc2;
        bool lz;
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                lv = Prim.ToInt(lb[lp]);
                lp--;
                rv = ri[rp];
                rp--;
                ipfnR = true;
                // Plain integer comparison with no tolerance; with lv=1, rv of 0 or -3 gives false
                // and rv of 1 or 5 gives true.
                lz = lv <= rv;
                zb[zp] = lz;
                zp--;
                if (apl.DATTN())
                    return;
                rp += rim2;
            }

            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }

    /// <summary>
    /// Reduction form with unit steps; with lp fixed, a group result is true when any right element
    /// in the group is at least the converted lb[lp].
    /// </summary>
    internal static void ScexFn392(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        int[] ri = rfcs.i;
        var zb = zfcs.b;
        int lv, rv, pc0, pc1, pc2;
        bool lz, acc;
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                lv = Prim.ToInt(lb[lp]);
                rv = ri[rp];
                rp--;
                ipfnR = true;
                lz = lv <= rv;
                pc0 = state.pcount0;
                do
                {
                    acc = lz;
                    // Reconverted on every pair though lp does not move, so each pair sees the
                    // same lv.
                    lv = Prim.ToInt(lb[lp]);
                    rv = ri[rp];
                    rp--;
                    ipfnR = true;
                    lz = lv <= rv;
                    ipfnR = false;
                    lz = lz | acc;
                } while (--pc0 > 0);
                zb[zp] = lz;
                zp--;
                if (apl.DATTN())
                    return;
                rp += rim2;
            }

            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }

    /// <summary>
    /// Element-wise form with inc1+1 strides on right and result.
    /// </summary>
    internal static void ScexFn393(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        int rim1 = rfcs.inc1 + 1,
            zim1 = zfcs.inc1 + 1;
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        int[] ri = rfcs.i;
        var zb = zfcs.b;
        int lv, rv, pc1, pc2;
        bool lz;
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                lv = Prim.ToInt(lb[lp]);
                lp--;
                rv = ri[rp];
                // An rfcs.inc1 of -1 gives rim1 of 0, so the right read position then moves only
                // by rim2.
                rp += rim1;
                ipfnR = true;
                lz = lv <= rv;
                zb[zp] = lz;
                zp += zim1;
                if (apl.DATTN())
                    return;
                rp += rim2;
            }

            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }

    /// <summary>
    /// Reduction form with inc1+1 strides. Right movement per result is pairs×rim1 + rim2:
    /// pcount0=4 gives 5 pairs, so with rim1=2 and rim2=-1 rp advances by 9.
    /// </summary>
    internal static void ScexFn394(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        int rim1 = rfcs.inc1 + 1,
            zim1 = zfcs.inc1 + 1;
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        int[] ri = rfcs.i;
        var zb = zfcs.b;
        int lv, rv, pc0, pc1, pc2;
        bool lz, acc;
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                lv = Prim.ToInt(lb[lp]);
                rv = ri[rp];
                rp += rim1;
                ipfnR = true;
                lz = lv <= rv;
                pc0 = state.pcount0;
                do
                {
                    acc = lz;
                    lv = Prim.ToInt(lb[lp]);
                    rv = ri[rp];
                    rp += rim1;
                    ipfnR = true;
                    lz = lv <= rv;
                    ipfnR = false;
                    lz = lz | acc;
                } while (--pc0 > 0);
                zb[zp] = lz;
                zp += zim1;
                if (apl.DATTN())
                    return;
                rp += rim2;
            }

            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }

    // ── Bool ≤ Double → Bool ─────────────────────────────────────────

    internal static void ScexFn395(ScexState state)
    {
        // Element-wise form using qctcomp with a zero or negative result counted as less or equal;
        // unit downward steps on right and result.
        var apl = state.Apl;
        double ct = apl.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        double[] rd = rfcs.d;
        var zb = zfcs.b;
        double lv, rv;
        bool lz;
        int pc1, pc2;
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                lv = Prim.ToDouble(lb[lp]);
                lp--;
                rv = rd[rp];
                rp--;
                ipfnR = true;
                // Complement of the greater-than test on the same qctcomp value, so for one pair
                // exactly one of the two forms yields true.
                lz = Num.qctcomp(lv, rv, ct) <= 0;
                zb[zp] = lz;
                zp--;
                if (apl.DATTN())
                    return;
                rp += rim2;
            }

            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }

    /// <summary>
    /// Reduction form with unit downward steps; ct is read from QuadCT once at entry, so every pair
    /// in this call uses that single value.
    /// </summary>
    internal static void ScexFn396(ScexState state)
    {
        var apl = state.Apl;
        double ct = apl.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        double[] rd = rfcs.d;
        var zb = zfcs.b;
        double lv, rv;
        bool lz, acc;
        int pc0, pc1, pc2;
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                lv = Prim.ToDouble(lb[lp]);
                rv = rd[rp];
                rp--;
                ipfnR = true;
                lz = Num.qctcomp(lv, rv, ct) <= 0;
                pc0 = state.pcount0;
                do
                {
                    acc = lz;
                    lv = Prim.ToDouble(lb[lp]);
                    rv = rd[rp];
                    rp--;
                    ipfnR = true;
                    lz = Num.qctcomp(lv, rv, ct) <= 0;
                    ipfnR = false;
                    lz = lz | acc;
                } while (--pc0 > 0);
                zb[zp] = lz;
                zp--;
                if (apl.DATTN())
                    return;
                rp += rim2;
            }

            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }

    /// <summary>
    /// Element-wise form with inc1+1 strides; stepping is the same as the first method here, and
    /// only the comparison differs.
    /// </summary>
    internal static void ScexFn397(ScexState state)
    {
        var apl = state.Apl;
        double ct = apl.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        int rim1 = rfcs.inc1 + 1,
            zim1 = zfcs.inc1 + 1;
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        double[] rd = rfcs.d;
        var zb = zfcs.b;
        double lv, rv;
        bool lz;
        int pc1, pc2;
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                lv = Prim.ToDouble(lb[lp]);
                lp--;
                rv = rd[rp];
                rp += rim1;
                ipfnR = true;
                lz = Num.qctcomp(lv, rv, ct) <= 0;
                zb[zp] = lz;
                zp += zim1;
                if (apl.DATTN())
                    return;
                rp += rim2;
            }

            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }

    /// <summary>
    /// Reduction form with inc1+1 strides. Example with pcount1=2, pcount0=1, rim1=1, rim2=0, rp=0:
    /// the first result folds rd[0] and rd[1], the second folds rd[2] and rd[3], and both use the
    /// same lb[lp].
    /// </summary>
    internal static void ScexFn398(ScexState state)
    {
        var apl = state.Apl;
        double ct = apl.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        int rim1 = rfcs.inc1 + 1,
            zim1 = zfcs.inc1 + 1;
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        double[] rd = rfcs.d;
        var zb = zfcs.b;
        double lv, rv;
        bool lz, acc;
        int pc0, pc1, pc2;
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                lv = Prim.ToDouble(lb[lp]);
                rv = rd[rp];
                rp += rim1;
                ipfnR = true;
                lz = Num.qctcomp(lv, rv, ct) <= 0;
                pc0 = state.pcount0;
                do
                {
                    acc = lz;
                    lv = Prim.ToDouble(lb[lp]);
                    rv = rd[rp];
                    rp += rim1;
                    ipfnR = true;
                    lz = Num.qctcomp(lv, rv, ct) <= 0;
                    ipfnR = false;
                    lz = lz | acc;
                } while (--pc0 > 0);
                zb[zp] = lz;
                zp += zim1;
                if (apl.DATTN())
                    return;
                rp += rim2;
            }

            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }

    // ── Bool ≥ Bool → Bool ───────────────────────────────────────────

    internal static void ScexFn399(ScexState state)
    {
        // Element-wise form with all three positions stepping down by one; inc1 is not read.
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        var rb = rfcs.b;
        var zb = zfcs.b;
        bool lv, rv, lz;
        int pc1, pc2;
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                lv = lb[lp];
                lp--;
                rv = rb[rp];
                rp--;
                ipfnR = true;
                // False only for left false and right true; (1,0), (1,1) and (0,0) all give true.
                lz = lv | !rv;
                zb[zp] = lz;
                zp--;
                if (apl.DATTN())
                    return;
                rp += rim2;
            }

            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }

    /// <summary>
    /// Reduction form; with lp fixed for the pass, a group result is true if lb[lp] is true or any
    /// right element in the group is false.
    /// </summary>
    internal static void ScexFn400(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        var rb = rfcs.b;
        var zb = zfcs.b;
        bool lv, rv, lz, acc;
        int pc0, pc1, pc2;
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                lv = lb[lp];
                rv = rb[rp];
                rp--;
                ipfnR = true;
                lz = lv | !rv;
                pc0 = state.pcount0;
                do
                {
                    acc = lz;
                    lv = lb[lp];
                    rv = rb[rp];
                    rp--;
                    ipfnR = true;
                    lz = lv | !rv;
                    ipfnR = false;
                    lz = lz | acc;
                } while (--pc0 > 0);
                zb[zp] = lz;
                zp--;
                if (apl.DATTN())
                    return;
                rp += rim2;
            }

            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }

    /// <summary>
    /// Element-wise form with inc1+1 strides on right and result.
    /// </summary>
    internal static void ScexFn401(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        int rim1 = rfcs.inc1 + 1,
            zim1 = zfcs.inc1 + 1;
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        var rb = rfcs.b;
        var zb = zfcs.b;
        bool lv, rv, lz;
        int pc1, pc2;
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                lv = lb[lp];
                lp--;
                rv = rb[rp];
                // With rfcs.inc1 of 0 and rim2 zero the right position rises by one per element
                // while the left falls by one, so the two run in opposite directions.
                rp += rim1;
                ipfnR = true;
                lz = lv | !rv;
                zb[zp] = lz;
                zp += zim1;
                if (apl.DATTN())
                    return;
                rp += rim2;
            }

            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }

    /// <summary>
    /// Reduction form with inc1+1 strides and a fixed left position within each pass.
    /// </summary>
    internal static void ScexFn402(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        int rim1 = rfcs.inc1 + 1,
            zim1 = zfcs.inc1 + 1;
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        var rb = rfcs.b;
        var zb = zfcs.b;
        bool lv, rv, lz, acc;
        int pc0, pc1, pc2;
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                lv = lb[lp];
                rv = rb[rp];
                rp += rim1;
                ipfnR = true;
                lz = lv | !rv;
                pc0 = state.pcount0;
                do
                {
                    acc = lz;
                    lv = lb[lp];
                    rv = rb[rp];
                    rp += rim1;
                    ipfnR = true;
                    lz = lv | !rv;
                    ipfnR = false;
                    lz = lz | acc;
                } while (--pc0 > 0);
                zb[zp] = lz;
                zp += zim1;
                if (apl.DATTN())
                    return;
                rp += rim2;
            }

            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }

    // ── Bool ≥ Int32 → Bool ──────────────────────────────────────────

    internal static void ScexFn403(ScexState state)
    {
        // Element-wise form with unit downward steps; the left boolean is converted by Prim.ToInt
        // before an integer comparison.
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        int lp = lfcs.px,
            rp = rfcs.px,
            zp = zfcs.px;
        int rim2 = rfcs.inc2,
            zim2 = zfcs.inc2;
        int lim3 = lfcs.inc3,
            rim3 = rfcs.inc3;
        var lb = lfcs.b;
        int[] ri = rfcs.i;
        var zb = zfcs.b;
        int lv, rv, pc1, pc2;
        bool lz;
        ref bool ipfnR = ref state.ipfnR;
        for (pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                lv = Prim.ToInt(lb[lp]);
                lp--;
                rv = ri[rp];
                rp--;
                ipfnR = true;
                // Integer comparison without tolerance; with lv=0, rv=0 gives true, rv=1 gives
                // false and rv=-4 gives true.
                lz = lv >= rv;
                zb[zp] = lz;
                zp--;
                if (apl.DATTN())
                    return;
                rp += rim2;
            }

            lp += lim3;
            rp += rim3;
            zp += zim2;
        }

        // As in the other forms, written back only when the loops finish without attention.
        lfcs.px = lp;
        rfcs.px = rp;
        zfcs.px = zp;
    }
}
