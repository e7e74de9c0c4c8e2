/*
 * Compares a left array of doubles with a right array of doubles, booleans or ints in runs, and
 * folds each run into one boolean of the result array. Every method reads cursors and strides from
 * state.lfcs, state.rfcs and state.zfcs and walks three nested counts taken from state.pcount2,
 * pcount1 and pcount0. When it runs to the end, it stores the cursors back into the px fields so
 * that a later call resumes from there. The pairs are tested for greater-or-equal joined by AND,
 * or for equal or not-equal joined by OR. The methods differ in that choice, in the right element
 * type, and in how the right cursor moves: held still, stepped down, or stepped by inc1 plus one.
 */
using System.Numerics;
using AlbeTix.Common;
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex;

#pragma warning disable CS0219  // Variable is assigned but its value is never used
#pragma warning disable CS0168  // Variable is declared but never used
#pragma warning disable CS1591  // Missing XML comment for publicly visible type or member
#pragma warning disable CS8632
#pragma warning disable CA1416  // Skip platform compatibility check.

public partial class ScexFns
{
    /// <summary>
    /// Greater-or-equal runs over two double arrays, both read downward, with each run ANDed, so a
    /// result bit is true only when every left element in the run is at least its right partner.
    /// </summary>
    internal static void ScexFn967 (ScexState state)
    {
        Apl apl = state.Apl;
        double qct = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        // Cursors are copied to locals and stored back into the px fields only at the end; an
        // early return leaves the px fields at their entry values, while bits already written to
        // zb remain.
        int l = lfcs.px;
        int r = rfcs.px;
        int z = zfcs.px;
        int rr_inc2 = rfcs.inc2;
        int zr_inc2 = zfcs.inc2;
        int l3_inc = lfcs.inc3;
        int r3_inc = rfcs.inc3;
        double[] ld = lfcs.d;
        double[] rd = rfcs.d;
        BoolArray zb = zfcs.b;
        bool b1;
        double ldi;
        // ipfn aliases state.ipfnR, so each assignment below shows through the shared state at
        // once; it is true while Num.qctcomp runs and false once a pair has been folded in.
        ref bool ipfn = ref state.ipfnR;
        double rdi;
        bool b1a;
        bool b2;
        // Loop counts come from the shared state and are never written back; a pcount2 or pcount1
        // of zero or less skips that loop entirely.
        int count2 = state.pcount2;
        while (count2 > 0)
        {
            int count1 = state.pcount1;
            while (count1 > 0)
            {
                // The first pair of a run is read before the inner loop to seed b2, so a run takes
                // at least two pairs: pcount0 of 2 reads three pairs, and pcount0 of 0 or less
                // still reads two, because the body runs once before the count is tested.
                ldi = ld[l--];
                rdi = rd[r--];
                ipfn = true;
                // A qctcomp result of zero or more is taken as left at least right under the
                // tolerance qct.
                b2 = Num.qctcomp (ldi, rdi, qct) >= 0;
                int count0 = state.pcount0;
                while (true)
                {
                    b1a = b2;
                    ldi = ld[l--];
                    rdi = rd[r--];
                    ipfn = true;
                    b2 = Num.qctcomp (ldi, rdi, qct) >= 0;
                    b1 = b2;
                    bool b1o = b1a;
                    ipfn = false;
                    // b2 carries the running AND, so one false pair makes the whole run false:
                    // left 5,4,1 against right 1,2,3 gives true, true, false and stores false.
                    b2 = b1 & b1o;
                    if (--count0 <= 0)
                        break;
                }

                // One bit per run, written downward through zb.
                zb[z--] = b2;
                // Checked once per stored bit, not once per pair; returning here skips the px
                // write-back below.
                if (apl.DATTN())
                    return;
                // Only the right cursor gets an adjustment per result; the left cursor carries
                // straight on from where the last run ended.
                r += rr_inc2;
                --count1;
            }

            // After pcount1 results, each cursor takes its own inc3 or inc2 jump to the next
            // block.
            l += l3_inc;
            r += r3_inc;
            z += zr_inc2;
            --count2;
        }

        lfcs.px = l;
        rfcs.px = r;
        zfcs.px = z;
    }

    /// <summary>
    /// The same greater-or-equal AND runs as ScexFn967, but the right cursor and the result cursor
    /// move by their inc1 plus one instead of by minus one.
    /// </summary>
    internal static void ScexFn968 (ScexState state)
    {
        Apl apl = state.Apl;
        double qct = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int l = lfcs.px;
        int r = rfcs.px;
        int z = zfcs.px;
        // The step is inc1 + 1: inc1 = -2 gives a step of -1, a plain downward walk, while inc1 =
        // 4 gives 5, so with pcount0 of 2 a run reads right positions 10, 15 and 20.
        int ri_inc1_p1 = rfcs.inc1 + 1;
        int zi_inc1_p1 = zfcs.inc1 + 1;
        int r2_inc = rfcs.inc2;
        int z2_inc = zfcs.inc2;
        int l3_inc = lfcs.inc3;
        int r3_inc = rfcs.inc3;
        double[] ld = lfcs.d;
        double[] rd = rfcs.d;
        BoolArray zb = zfcs.b;
        bool b1;
        double ldi;
        ref bool ipfn = ref state.ipfnR;
        double rdi;
        bool b1a;
        bool b2;
        int count2 = state.pcount2;
        while (count2 > 0)
        {
            int count1 = state.pcount1;
            while (count1 > 0)
            {
                ldi = ld[l--];
                rdi = rd[r];
                // The right cursor moves on after each read, so it points one stride past the
                // run's last element when the inner loop exits; r2_inc is then added on top of
                // that.
                r += ri_inc1_p1;
                ipfn = true;
                b2 = Num.qctcomp (ldi, rdi, qct) >= 0;
                int count0 = state.pcount0;
                while (true)
                {
                    b1a = b2;
                    ldi = ld[l--];
                    rdi = rd[r];
                    r += ri_inc1_p1;
                    ipfn = true;
                    b2 = Num.qctcomp (ldi, rdi, qct) >= 0;
                    b1 = b2;
                    bool b1o = b1a;
                    ipfn = false;
                    b2 = b1 & b1o;
                    if (--count0 <= 0)
                        break;
                }

                zb[z] = b2;
                // The result cursor also strides, by zfcs.inc1 + 1 per stored bit, rather than
                // stepping down by one.
                z += zi_inc1_p1;
                if (apl.DATTN())
                    return;
                r += r2_inc;
                --count1;
            }

            l += l3_inc;
            r += r3_inc;
            z += z2_inc;
            --count2;
        }

        lfcs.px = l;
        rfcs.px = r;
        zfcs.px = z;
    }

    /// <summary>
    /// Equality runs of doubles against a boolean right array, with each run ORed; the right cursor
    /// does not move inside a run, so one right element is compared with every left element of the
    /// run, and the bit is true if any of them matches.
    /// </summary>
    internal static void ScexFn969 (ScexState state)
    {
        Apl apl = state.Apl;
        double qct = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int l = lfcs.px;
        int r = rfcs.px;
        int z = zfcs.px;
        int rr_inc2 = rfcs.inc2;
        int zr_inc2 = zfcs.inc2;
        int l3_inc = lfcs.inc3;
        int r3_inc = rfcs.inc3;
        double[] ld = lfcs.d;
        BoolArray rb = rfcs.b;
        BoolArray zb = zfcs.b;
        bool b1;
        double ldi;
        ref bool ipfn = ref state.ipfnR;
        double rdi;
        bool b1a;
        bool b2;
        int count2 = state.pcount2;
        while (count2 > 0)
        {
            int count1 = state.pcount1;
            while (count1 > 0)
            {
                ldi = ld[l--];
                rdi = Prim.ToDouble(rb[r]);
                ipfn = true;
                // Only a qctcomp result of exactly zero counts as equal.
                b2 = Num.qctcomp (ldi, rdi, qct) == 0;
                int count0 = state.pcount0;
                while (true)
                {
                    b1a = b2;
                    ldi = ld[l--];
                    rdi = Prim.ToDouble(rb[r]);
                    ipfn = true;
                    b2 = Num.qctcomp (ldi, rdi, qct) == 0;
                    b1 = b2;
                    bool b1o = b1a;
                    ipfn = false;
                    // Running OR: left 2,1,0 against a right true, read as 1.0, gives false, true,
                    // false and stores true.
                    b2 = b1 | b1o;
                    if (--count0 <= 0)
                        break;
                }

                zb[z--] = b2;
                if (apl.DATTN())
                    return;
                // In this variant rr_inc2 is the only thing that moves the right cursor between
                // results, since reads inside a run leave r unchanged.
                r += rr_inc2;
                --count1;
            }

            l += l3_inc;
            r += r3_inc;
            z += zr_inc2;
            --count2;
        }

        lfcs.px = l;
        rfcs.px = r;
        zfcs.px = z;
    }

    /// <summary>
    /// Equality runs with OR as in ScexFn969, but the left and right arrays are both read downward,
    /// pair by pair.
    /// </summary>
    internal static void ScexFn970 (ScexState state)
    {
        Apl apl = state.Apl;
        double qct = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int l = lfcs.px;
        int r = rfcs.px;
        int z = zfcs.px;
        int rr_inc2 = rfcs.inc2;
        int zr_inc2 = zfcs.inc2;
        int l3_inc = lfcs.inc3;
        int r3_inc = rfcs.inc3;
        double[] ld = lfcs.d;
        BoolArray rb = rfcs.b;
        BoolArray zb = zfcs.b;
        bool b1;
        double ldi;
        ref bool ipfn = ref state.ipfnR;
        double rdi;
        bool b1a;
        bool b2;
        int count2 = state.pcount2;
        while (count2 > 0)
        {
            int count1 = state.pcount1;
            while (count1 > 0)
            {
                ldi = ld[l--];
                // Right steps down together with left, so pair k of a run matches left position
                // l-k with right position r-k.
                rdi = Prim.ToDouble(rb[r--]);
                ipfn = true;
                b2 = Num.qctcomp (ldi, rdi, qct) == 0;
                int count0 = state.pcount0;
                while (true)
                {
                    b1a = b2;
                    ldi = ld[l--];
                    rdi = Prim.ToDouble(rb[r--]);
                    ipfn = true;
                    b2 = Num.qctcomp (ldi, rdi, qct) == 0;
                    b1 = b2;
                    bool b1o = b1a;
                    ipfn = false;
                    b2 = b1 | b1o;
                    if (--count0 <= 0)
                        break;
                }

                zb[z--] = b2;
                if (apl.DATTN())
                    return;
                r += rr_inc2;
                --count1;
            }

            l += l3_inc;
            r += r3_inc;
            z += zr_inc2;
            --count2;
        }

        lfcs.px = l;
        rfcs.px = r;
        zfcs.px = z;
    }

    /// <summary>
    /// Equality OR runs against a boolean right array whose cursor moves by rfcs.inc1 + 1 per
    /// element, with the result cursor striding by zfcs.inc1 + 1.
    /// </summary>
    internal static void ScexFn971 (ScexState state)
    {
        Apl apl = state.Apl;
        double qct = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int l = lfcs.px;
        int r = rfcs.px;
        int z = zfcs.px;
        int ri_inc1_p1 = rfcs.inc1 + 1;
        int zi_inc1_p1 = zfcs.inc1 + 1;
        int r2_inc = rfcs.inc2;
        int z2_inc = zfcs.inc2;
        int l3_inc = lfcs.inc3;
        int r3_inc = rfcs.inc3;
        double[] ld = lfcs.d;
        BoolArray rb = rfcs.b;
        BoolArray zb = zfcs.b;
        bool b1;
        double ldi;
        ref bool ipfn = ref state.ipfnR;
        double rdi;
        bool b1a;
        bool b2;
        int count2 = state.pcount2;
        while (count2 > 0)
        {
            int count1 = state.pcount1;
            while (count1 > 0)
            {
                ldi = ld[l--];
                rdi = Prim.ToDouble(rb[r]);
                r += ri_inc1_p1;
                ipfn = true;
                b2 = Num.qctcomp (ldi, rdi, qct) == 0;
                int count0 = state.pcount0;
                while (true)
                {
                    b1a = b2;
                    ldi = ld[l--];
                    // The read comes before the stride is added, so the first pair of each run
                    // uses the cursor value carried over from the previous result.
                    rdi = Prim.ToDouble(rb[r]);
                    r += ri_inc1_p1;
                    ipfn = true;
                    b2 = Num.qctcomp (ldi, rdi, qct) == 0;
                    b1 = b2;
                    bool b1o = b1a;
                    ipfn = false;
                    b2 = b1 | b1o;
                    if (--count0 <= 0)
                        break;
                }

                zb[z] = b2;
                z += zi_inc1_p1;
                if (apl.DATTN())
                    return;
                r += r2_inc;
                --count1;
            }

            l += l3_inc;
            r += r3_inc;
            z += z2_inc;
            --count2;
        }

        lfcs.px = l;
        rfcs.px = r;
        zfcs.px = z;
    }

    /// <summary>
    /// Equality OR runs of doubles against an int right array held at one position per run, so one
    /// int is matched against each left element.
    /// </summary>
    internal static void ScexFn972 (ScexState state)
    {
        Apl apl = state.Apl;
        double qct = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int l = lfcs.px;
        int r = rfcs.px;
        int z = zfcs.px;
        int rr_inc2 = rfcs.inc2;
        int zr_inc2 = zfcs.inc2;
        int l3_inc = lfcs.inc3;
        int r3_inc = rfcs.inc3;
        double[] ld = lfcs.d;
        int[] ri = rfcs.i;
        BoolArray zb = zfcs.b;
        bool b1;
        double ldi;
        ref bool ipfn = ref state.ipfnR;
        double rdi;
        bool b1a;
        bool b2;
        int count2 = state.pcount2;
        while (count2 > 0)
        {
            int count1 = state.pcount1;
            while (count1 > 0)
            {
                ldi = ld[l--];
                // The int is widened to double before the comparison, so an int 3 is compared as
                // 3.0.
                rdi = Prim.ToDouble(ri[r]);
                ipfn = true;
                b2 = Num.qctcomp (ldi, rdi, qct) == 0;
                int count0 = state.pcount0;
                while (true)
                {
                    b1a = b2;
                    ldi = ld[l--];
                    rdi = Prim.ToDouble(ri[r]);
                    ipfn = true;
                    b2 = Num.qctcomp (ldi, rdi, qct) == 0;
                    b1 = b2;
                    bool b1o = b1a;
                    ipfn = false;
                    b2 = b1 | b1o;
                    if (--count0 <= 0)
                        break;
                }

                zb[z--] = b2;
                if (apl.DATTN())
                    return;
                r += rr_inc2;
                --count1;
            }

            l += l3_inc;
            r += r3_inc;
            z += zr_inc2;
            --count2;
        }

        lfcs.px = l;
        rfcs.px = r;
        zfcs.px = z;
    }

    /// <summary>
    /// Equality OR runs of doubles against ints, with both arrays read downward in step.
    /// </summary>
    internal static void ScexFn973 (ScexState state)
    {
        Apl apl = state.Apl;
        double qct = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int l = lfcs.px;
        int r = rfcs.px;
        int z = zfcs.px;
        int rr_inc2 = rfcs.inc2;
        int zr_inc2 = zfcs.inc2;
        int l3_inc = lfcs.inc3;
        int r3_inc = rfcs.inc3;
        double[] ld = lfcs.d;
        int[] ri = rfcs.i;
        BoolArray zb = zfcs.b;
        bool b1;
        double ldi;
        ref bool ipfn = ref state.ipfnR;
        double rdi;
        bool b1a;
        bool b2;
        int count2 = state.pcount2;
        while (count2 > 0)
        {
            int count1 = state.pcount1;
            while (count1 > 0)
            {
                ldi = ld[l--];
                // Each right read also steps r down, so the r += rr_inc2 below starts one below
                // the run's lowest right element.
                rdi = Prim.ToDouble(ri[r--]);
                ipfn = true;
                b2 = Num.qctcomp (ldi, rdi, qct) == 0;
                int count0 = state.pcount0;
                while (true)
                {
                    b1a = b2;
                    ldi = ld[l--];
                    rdi = Prim.ToDouble(ri[r--]);
                    ipfn = true;
                    b2 = Num.qctcomp (ldi, rdi, qct) == 0;
                    b1 = b2;
                    bool b1o = b1a;
                    ipfn = false;
                    b2 = b1 | b1o;
                    if (--count0 <= 0)
                        break;
                }

                zb[z--] = b2;
                if (apl.DATTN())
                    return;
                r += rr_inc2;
                --count1;
            }

            l += l3_inc;
            r += r3_inc;
            z += zr_inc2;
            --count2;
        }

        lfcs.px = l;
        rfcs.px = r;
        zfcs.px = z;
    }

    /// <summary>
    /// Equality OR runs against ints whose cursor strides by rfcs.inc1 + 1, with results striding
    /// by zfcs.inc1 + 1.
    /// </summary>
    internal static void ScexFn974 (ScexState state)
    {
        Apl apl = state.Apl;
        double qct = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int l = lfcs.px;
        int r = rfcs.px;
        int z = zfcs.px;
        int ri_inc1_p1 = rfcs.inc1 + 1;
        int zi_inc1_p1 = zfcs.inc1 + 1;
        int r2_inc = rfcs.inc2;
        int z2_inc = zfcs.inc2;
        int l3_inc = lfcs.inc3;
        int r3_inc = rfcs.inc3;
        double[] ld = lfcs.d;
        int[] ri = rfcs.i;
        BoolArray zb = zfcs.b;
        bool b1;
        double ldi;
        ref bool ipfn = ref state.ipfnR;
        double rdi;
        bool b1a;
        bool b2;
        int count2 = state.pcount2;
        while (count2 > 0)
        {
            int count1 = state.pcount1;
            while (count1 > 0)
            {
                ldi = ld[l--];
                rdi = Prim.ToDouble(ri[r]);
                // With inc1 = 0 the stride is 1, so the right ints are read upward while the left
                // doubles are read downward.
                r += ri_inc1_p1;
                ipfn = true;
                b2 = Num.qctcomp (ldi, rdi, qct) == 0;
                int count0 = state.pcount0;
                while (true)
                {
                    b1a = b2;
                    ldi = ld[l--];
                    rdi = Prim.ToDouble(ri[r]);
                    r += ri_inc1_p1;
                    ipfn = true;
                    b2 = Num.qctcomp (ldi, rdi, qct) == 0;
                    b1 = b2;
                    bool b1o = b1a;
                    ipfn = false;
                    b2 = b1 | b1o;
                    if (--count0 <= 0)
                        break;
                }

                zb[z] = b2;
                z += zi_inc1_p1;
                if (apl.DATTN())
                    return;
                r += r2_inc;
                --count1;
            }

            l += l3_inc;
            r += r3_inc;
            z += z2_inc;
            --count2;
        }

        lfcs.px = l;
        rfcs.px = r;
        zfcs.px = z;
    }

    /// <summary>
    /// Equality OR runs of two double arrays, with the right cursor held at one position per run.
    /// </summary>
    internal static void ScexFn975 (ScexState state)
    {
        Apl apl = state.Apl;
        double qct = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int l = lfcs.px;
        int r = rfcs.px;
        int z = zfcs.px;
        int rr_inc2 = rfcs.inc2;
        int zr_inc2 = zfcs.inc2;
        int l3_inc = lfcs.inc3;
        int r3_inc = rfcs.inc3;
        double[] ld = lfcs.d;
        double[] rd = rfcs.d;
        BoolArray zb = zfcs.b;
        bool b1;
        double ldi;
        ref bool ipfn = ref state.ipfnR;
        double rdi;
        bool b1a;
        bool b2;
        int count2 = state.pcount2;
        while (count2 > 0)
        {
            int count1 = state.pcount1;
            while (count1 > 0)
            {
                ldi = ld[l--];
                // There is no decrement here, so every pair in the run reuses rd[r]; right 4.0
                // against left 1,4,9 stores true.
                rdi = rd[r];
                ipfn = true;
                b2 = Num.qctcomp (ldi, rdi, qct) == 0;
                int count0 = state.pcount0;
                while (true)
                {
                    b1a = b2;
                    ldi = ld[l--];
                    rdi = rd[r];
                    ipfn = true;
                    b2 = Num.qctcomp (ldi, rdi, qct) == 0;
                    b1 = b2;
                    bool b1o = b1a;
                    ipfn = false;
                    b2 = b1 | b1o;
                    if (--count0 <= 0)
                        break;
                }

                zb[z--] = b2;
                if (apl.DATTN())
                    return;
                r += rr_inc2;
                --count1;
            }

            l += l3_inc;
            r += r3_inc;
            z += zr_inc2;
            --count2;
        }

        lfcs.px = l;
        rfcs.px = r;
        zfcs.px = z;
    }

    /// <summary>
    /// Equality OR runs of two double arrays, both read downward; a bit is true when any aligned
    /// pair in the run matches.
    /// </summary>
    internal static void ScexFn976 (ScexState state)
    {
        Apl apl = state.Apl;
        double qct = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int l = lfcs.px;
        int r = rfcs.px;
        int z = zfcs.px;
        int rr_inc2 = rfcs.inc2;
        int zr_inc2 = zfcs.inc2;
        int l3_inc = lfcs.inc3;
        int r3_inc = rfcs.inc3;
        double[] ld = lfcs.d;
        double[] rd = rfcs.d;
        BoolArray zb = zfcs.b;
        bool b1;
        double ldi;
        ref bool ipfn = ref state.ipfnR;
        double rdi;
        bool b1a;
        bool b2;
        int count2 = state.pcount2;
        while (count2 > 0)
        {
            int count1 = state.pcount1;
            while (count1 > 0)
            {
                ldi = ld[l--];
                rdi = rd[r--];
                ipfn = true;
                // Left 1,2,3 against right 3,2,1 matches only in the middle pair, and the OR still
                // makes the stored bit true.
                b2 = Num.qctcomp (ldi, rdi, qct) == 0;
                int count0 = state.pcount0;
                while (true)
                {
                    b1a = b2;
                    ldi = ld[l--];
                    rdi = rd[r--];
                    ipfn = true;
                    b2 = Num.qctcomp (ldi, rdi, qct) == 0;
                    b1 = b2;
                    bool b1o = b1a;
                    ipfn = false;
                    b2 = b1 | b1o;
                    if (--count0 <= 0)
                        break;
                }

                zb[z--] = b2;
                if (apl.DATTN())
                    return;
                r += rr_inc2;
                --count1;
            }

            l += l3_inc;
            r += r3_inc;
            z += zr_inc2;
            --count2;
        }

        lfcs.px = l;
        rfcs.px = r;
        zfcs.px = z;
    }

    /// <summary>
    /// Equality OR runs of two double arrays, with the right cursor striding by rfcs.inc1 + 1 and
    /// the result cursor by zfcs.inc1 + 1.
    /// </summary>
    internal static void ScexFn977 (ScexState state)
    {
        Apl apl = state.Apl;
        double qct = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int l = lfcs.px;
        int r = rfcs.px;
        int z = zfcs.px;
        int ri_inc1_p1 = rfcs.inc1 + 1;
        int zi_inc1_p1 = zfcs.inc1 + 1;
        int r2_inc = rfcs.inc2;
        int z2_inc = zfcs.inc2;
        int l3_inc = lfcs.inc3;
        int r3_inc = rfcs.inc3;
        double[] ld = lfcs.d;
        double[] rd = rfcs.d;
        BoolArray zb = zfcs.b;
        bool b1;
        double ldi;
        ref bool ipfn = ref state.ipfnR;
        double rdi;
        bool b1a;
        bool b2;
        int count2 = state.pcount2;
        while (count2 > 0)
        {
            int count1 = state.pcount1;
            while (count1 > 0)
            {
                ldi = ld[l--];
                rdi = rd[r];
                r += ri_inc1_p1;
                ipfn = true;
                b2 = Num.qctcomp (ldi, rdi, qct) == 0;
                int count0 = state.pcount0;
                while (true)
                {
                    b1a = b2;
                    ldi = ld[l--];
                    rdi = rd[r];
                    r += ri_inc1_p1;
                    ipfn = true;
                    b2 = Num.qctcomp (ldi, rdi, qct) == 0;
                    b1 = b2;
                    bool b1o = b1a;
                    ipfn = false;
                    b2 = b1 | b1o;
                    if (--count0 <= 0)
                        break;
                }

                // The bit is stored before the result stride is added, so the first result lands
                // at the entry value of zfcs.px.
                zb[z] = b2;
                z += zi_inc1_p1;
                if (apl.DATTN())
                    return;
                r += r2_inc;
                --count1;
            }

            l += l3_inc;
            r += r3_inc;
            z += z2_inc;
            --count2;
        }

        lfcs.px = l;
        rfcs.px = r;
        zfcs.px = z;
    }

    /// <summary>
    /// Not-equal runs against a boolean right held still per run, with each run ORed, so a bit is
    /// false only when every left element in the run matches that one right value.
    /// </summary>
    internal static void ScexFn978 (ScexState state)
    {
        Apl apl = state.Apl;
        double qct = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int l = lfcs.px;
        int r = rfcs.px;
        int z = zfcs.px;
        int rr_inc2 = rfcs.inc2;
        int zr_inc2 = zfcs.inc2;
        int l3_inc = lfcs.inc3;
        int r3_inc = rfcs.inc3;
        double[] ld = lfcs.d;
        BoolArray rb = rfcs.b;
        BoolArray zb = zfcs.b;
        bool b1;
        double ldi;
        ref bool ipfn = ref state.ipfnR;
        double rdi;
        bool b1a;
        bool b2;
        int count2 = state.pcount2;
        while (count2 > 0)
        {
            int count1 = state.pcount1;
            while (count1 > 0)
            {
                ldi = ld[l--];
                rdi = Prim.ToDouble(rb[r]);
                ipfn = true;
                // Any nonzero qctcomp result counts as different, whichever side is larger.
                b2 = Num.qctcomp (ldi, rdi, qct) != 0;
                int count0 = state.pcount0;
                while (true)
                {
                    b1a = b2;
                    ldi = ld[l--];
                    rdi = Prim.ToDouble(rb[r]);
                    ipfn = true;
                    b2 = Num.qctcomp (ldi, rdi, qct) != 0;
                    b1 = b2;
                    bool b1o = b1a;
                    ipfn = false;
                    // Left 1,1,1 against a right true gives false throughout and stores false; a
                    // single 0 among them makes the bit true.
                    b2 = b1 | b1o;
                    if (--count0 <= 0)
                        break;
                }

                zb[z--] = b2;
                if (apl.DATTN())
                    return;
                r += rr_inc2;
                --count1;
            }

            l += l3_inc;
            r += r3_inc;
            z += zr_inc2;
            --count2;
        }

        lfcs.px = l;
        rfcs.px = r;
        zfcs.px = z;
    }

    /// <summary>
    /// Not-equal OR runs against booleans read downward alongside the left doubles.
    /// </summary>
    internal static void ScexFn979 (ScexState state)
    {
        Apl apl = state.Apl;
        double qct = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int l = lfcs.px;
        int r = rfcs.px;
        int z = zfcs.px;
        int rr_inc2 = rfcs.inc2;
        int zr_inc2 = zfcs.inc2;
        int l3_inc = lfcs.inc3;
        int r3_inc = rfcs.inc3;
        double[] ld = lfcs.d;
        BoolArray rb = rfcs.b;
        BoolArray zb = zfcs.b;
        bool b1;
        double ldi;
        ref bool ipfn = ref state.ipfnR;
        double rdi;
        bool b1a;
        bool b2;
        int count2 = state.pcount2;
        while (count2 > 0)
        {
            int count1 = state.pcount1;
            while (count1 > 0)
            {
                ldi = ld[l--];
                rdi = Prim.ToDouble(rb[r--]);
                ipfn = true;
                b2 = Num.qctcomp (ldi, rdi, qct) != 0;
                int count0 = state.pcount0;
                while (true)
                {
                    b1a = b2;
                    ldi = ld[l--];
                    rdi = Prim.ToDouble(rb[r--]);
                    ipfn = true;
                    b2 = Num.qctcomp (ldi, rdi, qct) != 0;
                    b1 = b2;
                    bool b1o = b1a;
                    ipfn = false;
                    b2 = b1 | b1o;
                    if (--count0 <= 0)
                        break;
                }

                zb[z--] = b2;
                if (apl.DATTN())
                    return;
                r += rr_inc2;
                --count1;
            }

            // By this point the right cursor has dropped by the pairs read in each run and risen
            // by rr_inc2 per result, and r3_inc is added on top.
            l += l3_inc;
            r += r3_inc;
            z += zr_inc2;
            --count2;
        }

        lfcs.px = l;
        rfcs.px = r;
        zfcs.px = z;
    }

    /// <summary>
    /// Not-equal OR runs against booleans, with strided right and result cursors.
    /// </summary>
    internal static void ScexFn980 (ScexState state)
    {
        Apl apl = state.Apl;
        double qct = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int l = lfcs.px;
        int r = rfcs.px;
        int z = zfcs.px;
        int ri_inc1_p1 = rfcs.inc1 + 1;
        int zi_inc1_p1 = zfcs.inc1 + 1;
        int r2_inc = rfcs.inc2;
        int z2_inc = zfcs.inc2;
        int l3_inc = lfcs.inc3;
        int r3_inc = rfcs.inc3;
        double[] ld = lfcs.d;
        BoolArray rb = rfcs.b;
        BoolArray zb = zfcs.b;
        bool b1;
        double ldi;
        ref bool ipfn = ref state.ipfnR;
        double rdi;
        bool b1a;
        bool b2;
        int count2 = state.pcount2;
        while (count2 > 0)
        {
            int count1 = state.pcount1;
            while (count1 > 0)
            {
                ldi = ld[l--];
                rdi = Prim.ToDouble(rb[r]);
                r += ri_inc1_p1;
                ipfn = true;
                b2 = Num.qctcomp (ldi, rdi, qct) != 0;
                int count0 = state.pcount0;
                while (true)
                {
                    b1a = b2;
                    ldi = ld[l--];
                    rdi = Prim.ToDouble(rb[r]);
                    r += ri_inc1_p1;
                    ipfn = true;
                    b2 = Num.qctcomp (ldi, rdi, qct) != 0;
                    b1 = b2;
                    bool b1o = b1a;
                    ipfn = false;
                    b2 = b1 | b1o;
                    if (--count0 <= 0)
                        break;
                }

                zb[z] = b2;
                // Over a block z moves pcount1 times by zfcs.inc1 + 1, and z2_inc is then added;
                // with inc1 = 0, pcount1 = 4 and z2_inc = 6 the cursor moves 10 in total.
                z += zi_inc1_p1;
                if (apl.DATTN())
                    return;
                r += r2_inc;
                --count1;
            }

            l += l3_inc;
            r += r3_inc;
            z += z2_inc;
            --count2;
        }

        lfcs.px = l;
        rfcs.px = r;
        zfcs.px = z;
    }

    /// <summary>
    /// Not-equal OR runs of doubles against an int right held still per run.
    /// </summary>
    internal static void ScexFn981 (ScexState state)
    {
        Apl apl = state.Apl;
        double qct = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int l = lfcs.px;
        int r = rfcs.px;
        int z = zfcs.px;
        int rr_inc2 = rfcs.inc2;
        int zr_inc2 = zfcs.inc2;
        int l3_inc = lfcs.inc3;
        int r3_inc = rfcs.inc3;
        double[] ld = lfcs.d;
        int[] ri = rfcs.i;
        BoolArray zb = zfcs.b;
        bool b1;
        double ldi;
        ref bool ipfn = ref state.ipfnR;
        double rdi;
        bool b1a;
        bool b2;
        int count2 = state.pcount2;
        while (count2 > 0)
        {
            int count1 = state.pcount1;
            while (count1 > 0)
            {
                ldi = ld[l--];
                // The same int is widened for every pair of the run, since r is not stepped on
                // read.
                rdi = Prim.ToDouble(ri[r]);
                ipfn = true;
                b2 = Num.qctcomp (ldi, rdi, qct) != 0;
                int count0 = state.pcount0;
                while (true)
                {
                    b1a = b2;
                    ldi = ld[l--];
                    rdi = Prim.ToDouble(ri[r]);
                    ipfn = true;
                    b2 = Num.qctcomp (ldi, rdi, qct) != 0;
                    b1 = b2;
                    bool b1o = b1a;
                    ipfn = false;
                    b2 = b1 | b1o;
                    if (--count0 <= 0)
                        break;
                }

                zb[z--] = b2;
                if (apl.DATTN())
                    return;
                r += rr_inc2;
                --count1;
            }

            l += l3_inc;
            r += r3_inc;
            z += zr_inc2;
            --count2;
        }

        lfcs.px = l;
        rfcs.px = r;
        zfcs.px = z;
    }

    /// <summary>
    /// Not-equal OR runs of doubles against ints, with both arrays read downward in step.
    /// </summary>
    internal static void ScexFn982 (ScexState state)
    {
        Apl apl = state.Apl;
        double qct = apl.QuadCT;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int l = lfcs.px;
        int r = rfcs.px;
        int z = zfcs.px;
        int rr_inc2 = rfcs.inc2;
        int zr_inc2 = zfcs.inc2;
        int l3_inc = lfcs.inc3;
        int r3_inc = rfcs.inc3;
        double[] ld = lfcs.d;
        int[] ri = rfcs.i;
        BoolArray zb = zfcs.b;
        bool b1;
        double ldi;
        ref bool ipfn = ref state.ipfnR;
        double rdi;
        bool b1a;
        bool b2;
        int count2 = state.pcount2;
        while (count2 > 0)
        {
            int count1 = state.pcount1;
            while (count1 > 0)
            {
                ldi = ld[l--];
                rdi = Prim.ToDouble(ri[r--]);
                ipfn = true;
                b2 = Num.qctcomp (ldi, rdi, qct) != 0;
                int count0 = state.pcount0;
                while (true)
                {
                    b1a = b2;
                    ldi = ld[l--];
                    rdi = Prim.ToDouble(ri[r--]);
                    ipfn = true;
                    b2 = Num.qctcomp (ldi, rdi, qct) != 0;
                    b1 = b2;
                    bool b1o = b1a;
                    ipfn = false;
                    b2 = b1 | b1o;
                    if (--count0 <= 0)
                        break;
                }

                zb[z--] = b2;
                if (apl.DATTN())
                    return;
                r += rr_inc2;
                --count1;
            }

            l += l3_inc;
            r += r3_inc;
            z += zr_inc2;
            --count2;
        }

        // These stores carry the progress out of the method; a later call on the same lfcs, rfcs
        // and zfcs starts reading from these positions.
        lfcs.px = l;
        rfcs.px = r;
        zfcs.px = z;
    }
}
