/*
 * Compares a double left operand against an int, double or Boolean right operand element by
 * element, using the comparison tolerance from the Apl instance, and writes each outcome into the
 * result's BoolArray. Every method copies three cursors (px), their step sizes and the loop counts
 * pcount2, pcount1 and pcount0 from ScexState into locals. It then runs an outer pcount2 loop
 * around a middle pcount1 loop, and stores the cursors back into lfcs, rfcs and zfcs only when
 * both loops finish. Some methods step the right and result cursors down by one per bit, while
 * others step them by inc1 plus one. The methods with a third loop OR a group of comparisons into
 * one result bit.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;
using App = BrideTo.Core.Apl;

namespace BrideTo.Scex;

public partial class ScexFns
{
    /// <summary>
    /// Greater-than for a double left and an int right, folding a group into each bit. The left
    /// element at px1 stays fixed while px2 walks down, and the bit is true if any comparison in
    /// the group is. With pcount0 = 3 and px2 = 20, one bit compares dp1[px1] with ip2[20],
    /// ip2[19], ip2[18] and ip2[17], leaving px2 at 16 before inc2 is added.
    /// </summary>
    internal static void ScexFn884(ScexState state)
    {
        //
        //      B←A>B         ⍝ A DYAD 30, AA = BA
        //      Z←(PX1)>(PX2)
        //

        App     apl;
        double  QuadCT;
        ScexFcs lfcs,
                rfcs,
                zfcs;
        int     px1,
                px2,
                pz,
                inc2,
                inc2z,
                inc3_1,
                inc3_2;
        double[] dp1;
        int[] ip2;
        BoolArray bp2;
        bool   result1,
               result2;
        int    L2,
               L1;

        apl     = state.Apl;
        // Read once on entry, so a change to apl.QuadCT while the loops run is not seen by this
        // call.
        QuadCT  = apl.QuadCT;
        lfcs    = state.lfcs;
        rfcs    = state.rfcs;
        zfcs    = state.zfcs;
        px1     = lfcs.px;
        px2     = rfcs.px;
        pz      = zfcs.px;
        inc2    = rfcs.inc2;
        inc2z   = zfcs.inc2;
        inc3_1  = lfcs.inc3;
        inc3_2  = rfcs.inc3;
        dp1     = lfcs.d;
        ip2     = rfcs.i;
        bp2     = zfcs.b;
        // A ref local, so each write to ipfn lands directly in state.ipfnR and is visible through
        // the state even after an early return.
        ref bool ipfn = ref state.ipfnR;
        L2      = state.pcount2;
        // A pcount2 of zero or less skips all work, but the unchanged cursors are still written
        // back at the end.
        if (L2 > 0)
        {
            do
            {
                // Reloaded on every outer pass because the middle loop counts L1 down to zero.
                L1 = state.pcount1;
                if (L1 > 0)
                {
                    do
                    {
                        ipfn    = true;
                        // The first comparison of a group reads ip2[px2] and moves px2 down by
                        // one. px1 is not changed inside the middle loop, so every bit in this
                        // pass uses the same left element.
                        result1 = Num.qctcomp(dp1[px1],
                                              Prim.ToDouble(ip2[px2--]),
                                              QuadCT) > 0;
                        // The inner loop is a do-while, so it runs at least once even when pcount0
                        // is zero or negative. A group therefore always holds at least two
                        // comparisons.
                        var L3 = state.pcount0;
                        do
                        {
                            ipfn    = true;
                            result2 = Num.qctcomp(dp1[px1],
                                                  Prim.ToDouble(ip2[px2--]),
                                                  QuadCT) > 0;
                            // Cleared after each inner comparison and set again before the next,
                            // so the flag ends false once the group is folded.
                            ipfn    = false;
                            // The group bit becomes true as soon as any comparison in it is true.
                            // Later comparisons in the group still run and still move px2.
                            result1 = result1 | result2;
                        } while (--L3 > 0);
                        // The result cursor moves down one per stored bit, however many right
                        // elements the group consumed.
                        bp2[pz--] = result1;
                        // DATTN is polled after each stored bit. Returning here skips the
                        // write-back, so lfcs.px, rfcs.px and zfcs.px keep their entry values
                        // while the bits already stored remain.
                        if (apl.DATTN())
                        {
                            return;
                        }
                        // Added after the group's own decrements. The net move of px2 per bit is
                        // inc2 minus the group size.
                        px2 += inc2;
                    } while (--L1 > 0);
                }
                // Outer-pass steps: inc3_1 is the only change px1 gets. inc3_2 moves the right
                // cursor and zfcs.inc2 moves the result cursor, even when pcount1 was zero and no
                // bits were stored.
                px1 += inc3_1;
                px2 += inc3_2;
                pz  += inc2z;
            } while (--L2 > 0);
        }
        // Besides the result bits and ipfnR, these stores are the method's only output.
        lfcs.px = px1;
        rfcs.px = px2;
        zfcs.px = pz;
    }
    /// <summary>
    /// Greater-than for a double left and an int right, one bit per comparison. The left cursor
    /// steps down by one, while the right and result cursors step by strides derived from their
    /// inc1 fields.
    /// </summary>
    internal static void ScexFn885(ScexState state)
    {
        //
        //      B←A>B         ⍝ A DYAD 32, PA = SA
        //      Z←(PX1) > (PX2)
        //

        App     apl;
        double  QuadCT;
        ScexFcs lfcs,
                rfcs,
                zfcs;
        int     px1,
                px2,
                pz,
                inc1,
                inc1z,
                inc2,
                inc2z,
                inc3_1,
                inc3_2;
        double[] dp1;
        int[] ip2;
        BoolArray bp2;
        bool   result;
        int    L2,
               L1;

        apl     = state.Apl;
        QuadCT  = apl.QuadCT;
        lfcs    = state.lfcs;
        rfcs    = state.rfcs;
        zfcs    = state.zfcs;
        px1     = lfcs.px;
        px2     = rfcs.px;
        pz      = zfcs.px;
        // The stride is inc1 plus one. With rfcs.inc1 = 4 the right cursor moves 5 per comparison,
        // and inc2 is added after the bit is stored, so px2 moves 5 + inc2 per result.
        inc1    = rfcs.inc1 + 1;
        // The same plus-one rule applies to the result: a zfcs.inc1 of 0 stores bits at
        // consecutive positions.
        inc1z   = zfcs.inc1 + 1;
        inc2    = rfcs.inc2;
        inc2z   = zfcs.inc2;
        inc3_1  = lfcs.inc3;
        inc3_2  = rfcs.inc3;
        dp1     = lfcs.d;
        ip2     = rfcs.i;
        bp2     = zfcs.b;
        ref bool ipfn = ref state.ipfnR;
        L2      = state.pcount2;
        if (L2 > 0)
        {
            do
            {
                L1 = state.pcount1;
                if (L1 > 0)
                {
                    do
                    {
                        ipfn   = true;
                        // px1 is post-decremented, so each bit uses a new left element. px2 is
                        // read before it is moved by inc1 below.
                        result = Num.qctcomp(dp1[px1--],
                                             Prim.ToDouble(ip2[px2]),
                                             QuadCT) > 0;
                        px2             += inc1;
                        // Stored at pz before pz moves, so the first bit lands at the entry value
                        // of zfcs.px.
                        bp2[pz]          = result;
                        pz              += inc1z;
                        if (apl.DATTN())
                        {
                            return;
                        }
                        px2             += inc2;
                    } while (--L1 > 0);
                }
                px1 += inc3_1;
                px2 += inc3_2;
                pz  += inc2z;
            } while (--L2 > 0);
        }
        lfcs.px = px1;
        rfcs.px = px2;
        zfcs.px = pz;
    }
    /// <summary>
    /// Greater-than for a double left and an int right, strided and grouped. Each bit ORs the
    /// comparisons of the fixed dp1[px1] with right elements spaced rfcs.inc1 + 1 apart. With
    /// rfcs.inc1 = 1, pcount0 = 2 and px2 = 10, the group reads ip2[10], ip2[12] and ip2[14], and
    /// px2 ends at 16 before inc2 is added.
    /// </summary>
    internal static void ScexFn886(ScexState state)
    {
        //
        //      B←A>B         ⍝ A DYAD 34, PA = BA
        //      Z←(PX1)>(PX2)
        //

        App     apl;
        double  QuadCT;
        ScexFcs lfcs,
                rfcs,
                zfcs;
        int     px1,
                px2,
                pz,
                inc1,
                inc1z,
                inc2,
                inc2z,
                inc3_1,
                inc3_2;
        double[] dp1;
        int[] ip2;
        BoolArray bp2;
        bool   result1,
               result2;
        int    L2,
               L1;

        apl     = state.Apl;
        QuadCT  = apl.QuadCT;
        lfcs    = state.lfcs;
        rfcs    = state.rfcs;
        zfcs    = state.zfcs;
        px1     = lfcs.px;
        px2     = rfcs.px;
        pz      = zfcs.px;
        inc1    = rfcs.inc1 + 1;
        inc1z   = zfcs.inc1 + 1;
        inc2    = rfcs.inc2;
        inc2z   = zfcs.inc2;
        inc3_1  = lfcs.inc3;
        inc3_2  = rfcs.inc3;
        dp1     = lfcs.d;
        ip2     = rfcs.i;
        bp2     = zfcs.b;
        ref bool ipfn = ref state.ipfnR;
        L2      = state.pcount2;
        if (L2 > 0)
        {
            do
            {
                L1 = state.pcount1;
                if (L1 > 0)
                {
                    do
                    {
                        ipfn    = true;
                        // Seeds result1 with the group's first comparison. px1 does not move
                        // inside the middle loop.
                        result1 = Num.qctcomp(dp1[px1], Prim.ToDouble(ip2[px2]), QuadCT) > 0;
                        px2 += inc1;
                        var L3 = state.pcount0;
                        do
                        {
                            ipfn    = true;
                            result2 = Num.qctcomp(dp1[px1],
                                                  Prim.ToDouble(ip2[px2]),
                                                  QuadCT) > 0;
                            px2 += inc1;
                            ipfn    = false;
                            result1 = result1 | result2;
                        } while (--L3 > 0);
                        // Stored once per group, and pz then moves by zfcs.inc1 + 1 rather than
                        // once per comparison.
                        bp2[pz] = result1;
                        pz     += inc1z;
                        if (apl.DATTN())
                        {
                            return;
                        }
                        px2    += inc2;
                    } while (--L1 > 0);
                }
                // The only change to px1, so all pcount1 bits of one pass share a left element.
                px1 += inc3_1;
                px2 += inc3_2;
                pz  += inc2z;
            } while (--L2 > 0);
        }
        lfcs.px = px1;
        rfcs.px = px2;
        zfcs.px = pz;
    }
    /// <summary>
    /// Greater-than with both operands double, one bit per element. All three cursors step down by
    /// one together, so per bit px2 moves inc2 - 1 in total and pz moves down one.
    /// </summary>
    internal static void ScexFn887(ScexState state)
    {
        //
        //      B←A>B         ⍝ A DYAD 33, AP = sp
        //      Z←(PX1)>(PX2)
        //

        App     apl;
        double  QuadCT;
        ScexFcs lfcs,
                rfcs,
                zfcs;
        int     px1,
                px2,
                pz,
                inc2,
                inc2z,
                inc3_1,
                inc3_2;
        double[] dp1,
                 dp2;
        BoolArray bp2;
        bool   result;
        int    L2,
               L1;

        apl     = state.Apl;
        QuadCT  = apl.QuadCT;
        lfcs    = state.lfcs;
        rfcs    = state.rfcs;
        zfcs    = state.zfcs;
        px1     = lfcs.px;
        px2     = rfcs.px;
        pz      = zfcs.px;
        inc2    = rfcs.inc2;
        inc2z   = zfcs.inc2;
        inc3_1  = lfcs.inc3;
        inc3_2  = rfcs.inc3;
        dp1     = lfcs.d;
        dp2     = rfcs.d;
        bp2     = zfcs.b;
        ref bool ipfn = ref state.ipfnR;
        L2      = state.pcount2;
        if (L2 > 0)
        {
            do
            {
                L1 = state.pcount1;
                if (L1 > 0)
                {
                    do
                    {
                        ipfn   = true;
                        // Both cursors are post-decremented inside the call, so dp1 and dp2 are
                        // read at their current positions before moving.
                        result =
                            Num.qctcomp(dp1[px1--], dp2[px2--], QuadCT) > 0;
                        bp2[pz--] = result;
                        if (apl.DATTN())
                        {
                            return;
                        }
                        // Runs after the attention check, so an early return drops this step along
                        // with the rest of the local cursor state.
                        px2    += inc2;
                    } while(--L1 > 0);
                }
                // When pcount1 is zero, only these outer steps run, so pcount2 passes can move the
                // cursors without writing any bits.
                px1 += inc3_1;
                px2 += inc3_2;
                pz  += inc2z;
            } while (--L2 > 0);
        }
        lfcs.px = px1;
        rfcs.px = px2;
        zfcs.px = pz;
    }
    /// <summary>
    /// Greater-than with both operands double, grouped. Each bit is true when any comparison of
    /// dp1[px1] with a run of right elements, read downward from px2, is positive. The run length
    /// is one plus max(pcount0, 1).
    /// </summary>
    internal static void ScexFn888(ScexState state)
    {
        //
        //      B←A>B         ⍝ A DYAD 35, AP = bp
        //      Z←(PX1)>(PX2)
        //

        App     apl;
        double  QuadCT;
        ScexFcs lfcs,
                rfcs,
                zfcs;
        int     px1,
                px2,
                pz,
                inc2,
                inc2z,
                inc3_1,
                inc3_2;
        double[] dp1,
                 dp2;
        BoolArray bp2;
        bool   result1,
               result2;
        int    L2,
               L1;

        apl     = state.Apl;
        QuadCT  = apl.QuadCT;
        lfcs    = state.lfcs;
        rfcs    = state.rfcs;
        zfcs    = state.zfcs;
        px1     = lfcs.px;
        px2     = rfcs.px;
        pz      = zfcs.px;
        inc2    = rfcs.inc2;
        inc2z   = zfcs.inc2;
        inc3_1  = lfcs.inc3;
        inc3_2  = rfcs.inc3;
        dp1     = lfcs.d;
        dp2     = rfcs.d;
        bp2     = zfcs.b;
        ref bool ipfn = ref state.ipfnR;
        L2      = state.pcount2;
        if (L2 > 0)
        {
            do
            {
                L1 = state.pcount1;
                if (L1 > 0)
                {
                    do
                    {
                        ipfn    = true;
                        // Seeds the group. With pcount0 = 1 the group compares dp1[px1] against
                        // two right elements, at px2 and px2 - 1.
                        result1 =
                            Num.qctcomp(dp1[px1], dp2[px2--], QuadCT) > 0;
                        var L3 = state.pcount0;
                        do
                        {
                            ipfn    = true;
                            result2 =
                                Num.qctcomp(dp1[px1], dp2[px2--], QuadCT) > 0;
                            ipfn    = false;
                            result1 = result1 | result2;
                        } while (--L3 > 0);
                        // One result slot per group while px2 moves once per comparison, so the
                        // two cursors drift apart by the group size minus one per bit.
                        bp2[pz--] = result1;
                        if (apl.DATTN())
                        {
                            return;
                        }
                        px2    += inc2;
                    } while (--L1 > 0);
                }
                // px1 advances only here, once per outer pass.
                px1 += inc3_1;
                px2 += inc3_2;
                pz  += inc2z;
            } while (--L2 > 0);
        }
        lfcs.px = px1;
        rfcs.px = px2;
        zfcs.px = pz;
    }
    /// <summary>
    /// Greater-than with both operands double, strided, one bit per comparison. The left cursor
    /// steps down by one per bit, while the right and result cursors advance by their inc1 + 1
    /// strides, and px2 also takes inc2 after each stored bit.
    /// </summary>
    internal static void ScexFn889(ScexState state)
    {
        //
        //      B←A>B         ⍝ A DYAD 37, PA = sP
        //      Z←(PX1)>PX2
        //

        App     apl;
        double  QuadCT;
        ScexFcs lfcs,
                rfcs,
                zfcs;
        int     px1,
                px2,
                pz,
                inc1,
                inc1z,
                inc2,
                inc2z,
                inc3_1,
                inc3_2;
        double[] dp1,
                 dp2;
        BoolArray bp2;
        bool   result;
        int    L2,
               L1;

        apl     = state.Apl;
        QuadCT  = apl.QuadCT;
        lfcs    = state.lfcs;
        rfcs    = state.rfcs;
        zfcs    = state.zfcs;
        px1     = lfcs.px;
        px2     = rfcs.px;
        pz      = zfcs.px;
        inc1    = rfcs.inc1 + 1;
        inc1z   = zfcs.inc1 + 1;
        inc2    = rfcs.inc2;
        inc2z   = zfcs.inc2;
        inc3_1  = lfcs.inc3;
        inc3_2  = rfcs.inc3;
        dp1     = lfcs.d;
        dp2     = rfcs.d;
        bp2     = zfcs.b;
        ref bool ipfn = ref state.ipfnR;
        L2      = state.pcount2;
        if (L2 > 0)
        {
            do
            {
                L1 = state.pcount1;
                if (L1 > 0)
                {
                    do
                    {
                        ipfn   = true;
                        // With rfcs.inc1 = -2 the stride is -1, so the right cursor walks down one
                        // element per comparison, like the left.
                        result =
                            Num.qctcomp(dp1[px1--], dp2[px2], QuadCT) > 0;
                        px2                                   += inc1;
                        bp2[pz]                                = result;
                        pz                                    += inc1z;
                        if (apl.DATTN())
                        {
                            return;
                        }
                        // Combined with the stride above, px2 moves rfcs.inc1 + 1 + inc2 per bit.
                        // For example, 0 + 1 + 2 gives 3.
                        px2                                   += inc2;
                    } while (--L1 > 0);
                }
                px1 += inc3_1;
                px2 += inc3_2;
                pz  += inc2z;
            } while (--L2 > 0);
        }
        lfcs.px = px1;
        rfcs.px = px2;
        zfcs.px = pz;
    }
    /// <summary>
    /// Greater-than with both operands double, strided and grouped. It has the same cursor pattern
    /// as ScexFn886, but reads the right elements straight from a double array.
    /// </summary>
    internal static void ScexFn890(ScexState state)
    {
        //
        //      B←A>B         ⍝ A DYAD 39, Pp = Sp
        //      Z←(PX1)>(PX2)
        //

        App     apl;
        double  QuadCT;
        ScexFcs lfcs,
                rfcs,
                zfcs;
        int     px1,
                px2,
                pz,
                inc1,
                inc1z,
                inc2,
                inc2z,
                inc3_1,
                inc3_2;
        double[] dp1,
                 dp2;
        BoolArray bp2;
        bool   result1,
               result2;
        int    L2,
               L1;
        apl     = state.Apl;
        QuadCT  = apl.QuadCT;
        lfcs    = state.lfcs;
        rfcs    = state.rfcs;
        zfcs    = state.zfcs;
        px1     = lfcs.px;
        px2     = rfcs.px;
        pz      = zfcs.px;
        inc1    = rfcs.inc1 + 1;
        inc1z   = zfcs.inc1 + 1;
        inc2    = rfcs.inc2;
        inc2z   = zfcs.inc2;
        inc3_1  = lfcs.inc3;
        inc3_2  = rfcs.inc3;
        dp1     = lfcs.d;
        dp2     = rfcs.d;
        bp2     = zfcs.b;
        ref bool ipfn = ref state.ipfnR;
        L2      = state.pcount2;
        if (L2 > 0)
        {
            do
            {
                L1 = state.pcount1;
                if (L1 > 0)
                {
                    do
                    {
                        ipfn    = true;
                        // Seeds the group from the element at px2 before the first stride is
                        // applied.
                        result1 = Num.qctcomp(dp1[px1],
                                              dp2[px2],
                                              QuadCT) > 0;
                        px2 += inc1;
                        var L3 = state.pcount0;
                        do
                        {
                            ipfn    = true;
                            result2 = Num.qctcomp(dp1[px1],
                                                  dp2[px2],
                                                  QuadCT) > 0;
                            // Each inner step reads, then strides. After a group of g comparisons,
                            // px2 has moved g × (rfcs.inc1 + 1); with g = 3 and rfcs.inc1 = 0 that
                            // is 3.
                            px2 += inc1;
                            ipfn    = false;
                            result1 = result1 | result2;
                        } while (--L3 > 0);
                        // The group bit is written at pz, which then moves by zfcs.inc1 + 1.
                        bp2[pz] = result1;
                        pz     += inc1z;
                        if (apl.DATTN())
                        {
                            return;
                        }
                        px2    += inc2;
                    } while (--L1 > 0);
                }
                px1 += inc3_1;
                px2 += inc3_2;
                pz  += inc2z;
            } while (--L2 > 0);
        }
        lfcs.px = px1;
        rfcs.px = px2;
        zfcs.px = pz;
    }
    internal static void ScexFn891(ScexState state)
    {
        //
        //      B←A≤B         ⍝ A DYAD 40, AA = BA
        //      Z←(PX1)≤(PX2)
        //

        App     apl;
        double  QuadCT;
        ScexFcs lfcs,
                rfcs,
                zfcs;
        int     px1,
                px2,
                pz,
                inc2,
                inc2z,
                inc3_1,
                inc3_2;
        double[] dp1;
        BoolArray bp2,
                  bp3;
        bool   result;
        int    L2,
               L1;

        apl     = state.Apl;
        QuadCT  = apl.QuadCT;
        lfcs    = state.lfcs;
        rfcs    = state.rfcs;
        zfcs    = state.zfcs;
        px1     = lfcs.px;
        px2     = rfcs.px;
        pz      = zfcs.px;
        inc2    = rfcs.inc2;
        inc2z   = zfcs.inc2;
        inc3_1  = lfcs.inc3;
        inc3_2  = rfcs.inc3;
        dp1     = lfcs.d;
        // The right operand comes from rfcs.b and the result goes to zfcs.b. Both are BoolArray,
        // so bp2 and bp3 tell them apart.
        bp2     = rfcs.b;
        bp3     = zfcs.b;
        ref bool ipfn = ref state.ipfnR;
        L2      = state.pcount2;
        if (L2 > 0)
        {
            do
            {
                L1 = state.pcount1;
                if (L1 > 0)
                {
                    do
                    {
                        ipfn   = true;
                        // The test is <= 0, the negation of the > 0 test in the greater-than
                        // methods. A pair that qctcomp scores as zero stores true here and false
                        // there.
                        result =
                            Num.qctcomp(dp1[px1--],
                                        Prim.ToDouble(bp2[px2--]),
                                        QuadCT) <= 0;
                        bp3[pz--] = result;
                        if (apl.DATTN())
                        {
                            return;
                        }
                        px2    += inc2;
                    } while (--L1 > 0);
                }
                // The outer steps still apply when pcount1 is zero.
                px1 += inc3_1;
                px2 += inc3_2;
                pz  += inc2z;
            } while (--L2 > 0);
        }
        lfcs.px = px1;
        rfcs.px = px2;
        zfcs.px = pz;
    }
    /// <summary>
    /// Less-or-equal for a double left and a Boolean right, grouped. Each bit ORs the tests of the
    /// fixed dp1[px1] against a downward run of Boolean elements, so the bit is true if any test in
    /// the run gives a comparison of zero or less.
    /// </summary>
    internal static void ScexFn892(ScexState state)
    {
        //
        //      B←A≤B         ⍝ A DYAD 42, AC = BC
        //      Z←(PX1)≤(PX2)
        //

        App     apl;
        double  QuadCT;
        ScexFcs lfcs,
                rfcs,
                zfcs;
        int     px1,
                px2,
                pz,
                inc2,
                inc2z,
                inc3_1,
                inc3_2;
        double[] dp1;
        BoolArray bp2,
                  bp3;
        bool   result1,
               result2;
        int    L2,
               L1;

        apl     = state.Apl;
        QuadCT  = apl.QuadCT;
        lfcs    = state.lfcs;
        rfcs    = state.rfcs;
        zfcs    = state.zfcs;
        px1     = lfcs.px;
        px2     = rfcs.px;
        pz      = zfcs.px;
        inc2    = rfcs.inc2;
        inc2z   = zfcs.inc2;
        inc3_1  = lfcs.inc3;
        inc3_2  = rfcs.inc3;
        dp1     = lfcs.d;
        bp2     = rfcs.b;
        bp3     = zfcs.b;
        ref bool ipfn = ref state.ipfnR;
        L2      = state.pcount2;
        if (L2 > 0)
        {
            do
            {
                L1 = state.pcount1;
                if (L1 > 0)
                {
                    do
                    {
                        ipfn    = true;
                        result1 =
                            Num.qctcomp(dp1[px1],
                                        Prim.ToDouble(bp2[px2--]),
                                        QuadCT) <= 0;
                        // Declared fresh for each group and reloaded from pcount0, so every bit in
                        // the call uses the same group size.
                        var L3 = state.pcount0;
                        do
                        {
                            ipfn    = true;
                            result2 = Num.qctcomp(dp1[px1],
                                                  Prim.ToDouble(bp2[px2--]),
                                                  QuadCT) <= 0;
                            ipfn    = false;
                            result1 = result1 | result2;
                        } while (--L3 > 0);
                        // One slot per group, written downward.
                        bp3[pz--] = result1;
                        if (apl.DATTN())
                        {
                            return;
                        }
                        px2    += inc2;
                    } while (--L1 > 0);
                }
                px1 += inc3_1;
                px2 += inc3_2;
                pz  += inc2z;
            } while (--L2 > 0);
        }
        lfcs.px = px1;
        rfcs.px = px2;
        zfcs.px = pz;
    }
    /// <summary>
    /// Less-or-equal for a double left and a Boolean right, strided, one bit per comparison. The
    /// left cursor steps down by one, the right reads bp2 at px2 and then moves by rfcs.inc1 + 1
    /// and later by inc2, and the result moves by zfcs.inc1 + 1.
    /// </summary>
    internal static void ScexFn893(ScexState state)
    {
        //
        //      B←A≤B       ⍝ A DYAD 46, PA = BC
        //      Z←PX1≤PX2
        //

        App     apl;
        double  QuadCT;
        ScexFcs lfcs,
                rfcs,
                zfcs;
        int     px1,
                px2,
                pz,
                inc1,
                inc1z,
                inc2,
                inc2z,
                inc3_1,
                inc3_2;
        double[] dp1;
        BoolArray bp2,
                  bp3;
        bool   result;
        int    L2,
               L1;

        apl     = state.Apl;
        QuadCT  = apl.QuadCT;
        lfcs    = state.lfcs;
        rfcs    = state.rfcs;
        zfcs    = state.zfcs;
        px1     = lfcs.px;
        px2     = rfcs.px;
        pz      = zfcs.px;
        inc1    = rfcs.inc1 + 1;
        inc1z   = zfcs.inc1 + 1;
        inc2    = rfcs.inc2;
        inc2z   = zfcs.inc2;
        inc3_1  = lfcs.inc3;
        inc3_2  = rfcs.inc3;
        dp1     = lfcs.d;
        bp2     = rfcs.b;
        bp3     = zfcs.b;
        ref bool ipfn = ref state.ipfnR;
        L2      = state.pcount2;
        if (L2 > 0)
        {
            do
            {
                L1 = state.pcount1;
                if (L1 > 0)
                {
                    do
                    {
                        ipfn   = true;
                        result = Num.qctcomp(dp1[px1--],
                                             Prim.ToDouble(bp2[px2]),
                                             QuadCT) <= 0;
                        // Only the total step per bit matters to later reads. With rfcs.inc1 = 0
                        // and rfcs.inc2 = 3 the right cursor moves 4 per bit.
                        px2    += inc1;
                        bp3[pz] = result;
                        pz     += inc1z;
                        if (apl.DATTN())
                        {
                            return;
                        }
                        px2    += inc2;
                    } while (--L1 > 0);
                }
                px1 += inc3_1;
                px2 += inc3_2;
                pz  += inc2z;
            } while (--L2 > 0);
        }
        lfcs.px = px1;
        rfcs.px = px2;
        zfcs.px = pz;
    }
    /// <summary>
    /// Less-or-equal for a double left and a Boolean right, strided and grouped. With pcount0 = 1
    /// and rfcs.inc1 = 2, a group reads bp2 at px2 and px2 + 3, and px2 ends six past its start
    /// before inc2 is added.
    /// </summary>
    internal static void ScexFn894(ScexState state)
    {
        //
        //      B←A≤B         ⍝ A DYAD 44, PA = BP
        //      Z←PX1≤PX2
        //

        App     apl;
        double  QuadCT;
        ScexFcs lfcs,
                rfcs,
                zfcs;
        int     px1,
                px2,
                pz,
                inc1,
                inc1z,
                inc2,
                inc2z,
                inc3_1,
                inc3_2;
        double[] dp1;
        BoolArray bp2,
                  bp3;
        bool   result1,
               result2;
        int    L2,
               L1;

        apl     = state.Apl;
        QuadCT  = apl.QuadCT;
        lfcs    = state.lfcs;
        rfcs    = state.rfcs;
        zfcs    = state.zfcs;
        px1     = lfcs.px;
        px2     = rfcs.px;
        pz      = zfcs.px;
        inc1    = rfcs.inc1 + 1;
        inc1z   = zfcs.inc1 + 1;
        inc2    = rfcs.inc2;
        inc2z   = zfcs.inc2;
        inc3_1  = lfcs.inc3;
        inc3_2  = rfcs.inc3;
        dp1     = lfcs.d;
        bp2     = rfcs.b;
        bp3     = zfcs.b;
        ref bool ipfn = ref state.ipfnR;
        L2      = state.pcount2;
        if (L2 > 0)
        {
            do
            {
                L1 = state.pcount1;
                if (L1 > 0)
                {
                    do
                    {
                        ipfn    = true;
                        result1 =
                            Num.qctcomp(dp1[px1],
                                        Prim.ToDouble(bp2[px2]),
                                        QuadCT) <= 0;
                        px2 += inc1;
                        var L3 = state.pcount0;
                        do
                        {
                            ipfn    = true;
                            result2 = Num.qctcomp(dp1[px1],
                                                  Prim.ToDouble(bp2[px2]),
                                                  QuadCT) <= 0;
                            px2 += inc1;
                            ipfn    = false;
                            result1 = result1 | result2;
                        } while (--L3 > 0);
                        // Written once the whole run has been tested, then the result cursor takes
                        // its stride.
                        bp3[pz] = result1;
                        pz     += inc1z;
                        if (apl.DATTN())
                        {
                            return;
                        }
                        px2    += inc2;
                    } while (--L1 > 0);
                }
                px1 += inc3_1;
                px2 += inc3_2;
                pz  += inc2z;
            } while (--L2 > 0);
        }
        lfcs.px = px1;
        rfcs.px = px2;
        zfcs.px = pz;
    }
    internal static void ScexFn895(ScexState state)
    {
        //
        //      B←A≤B         ⍝ A DYAD 45, AA = BP
        //      Z←(PX1)≤(PX2)
        //

        App     apl;
        double  QuadCT;
        ScexFcs lfcs,
                rfcs,
                zfcs;
        int     px1,
                px2,
                pz,
                inc2,
                inc2z,
                inc3_1,
                inc3_2;
        double[] dp1;
        int[] ip2;
        BoolArray bp2;
        bool   result;
        int    L2,
               L1;

        apl     = state.Apl;
        QuadCT  = apl.QuadCT;
        lfcs    = state.lfcs;
        rfcs    = state.rfcs;
        zfcs    = state.zfcs;
        px1     = lfcs.px;
        px2     = rfcs.px;
        pz      = zfcs.px;
        inc2    = rfcs.inc2;
        inc2z   = zfcs.inc2;
        inc3_1  = lfcs.inc3;
        inc3_2  = rfcs.inc3;
        dp1     = lfcs.d;
        ip2     = rfcs.i;
        bp2     = zfcs.b;
        ref bool ipfn = ref state.ipfnR;
        L2      = state.pcount2;
        if (L2 > 0)
        {
            do
            {
                L1 = state.pcount1;
                if (L1 > 0)
                {
                    do
                    {
                        ipfn   = true;
                        result = Num.qctcomp(dp1[px1--],
                                             Prim.ToDouble(ip2[px2--]),
                                             QuadCT) <= 0;
                        bp2[pz--]        = result;
                        if (apl.DATTN())
                        {
                            return;
                        }
                        // Applied after the post-decrement, so the net move of px2 per bit is inc2
                        // - 1.
                        px2             += inc2;
                    } while (--L1 > 0);
                }
                px1 += inc3_1;
                px2 += inc3_2;
                pz  += inc2z;
            } while (--L2 > 0);
        }
        lfcs.px = px1;
        rfcs.px = px2;
        zfcs.px = pz;
    }
    /// <summary>
    /// Less-or-equal for a double left and an int right, grouped downward. Even with pcount0 = 0 a
    /// group makes two comparisons, against ip2[px2] and ip2[px2 - 1], because the inner do-while
    /// runs once.
    /// </summary>
    internal static void ScexFn896(ScexState state)
    {
        //
        //      B←A≤B          ⍝ A DYAD 47, AA = BP
        //      Z←(PX1)≤(PX2)
        //

        App     apl;
        double  QuadCT;
        ScexFcs lfcs,
                rfcs,
                zfcs;
        int     px1,
                px2,
                pz,
                inc2,
                inc2z,
                inc3_1,
                inc3_2;
        double[] dp1;
        int[] ip2;
        BoolArray bp2;
        bool   result1,
               result2;
        int    L2,
               L1;

        apl     = state.Apl;
        QuadCT  = apl.QuadCT;
        lfcs    = state.lfcs;
        rfcs    = state.rfcs;
        zfcs    = state.zfcs;
        px1     = lfcs.px;
        px2     = rfcs.px;
        pz      = zfcs.px;
        inc2    = rfcs.inc2;
        inc2z   = zfcs.inc2;
        inc3_1  = lfcs.inc3;
        inc3_2  = rfcs.inc3;
        dp1     = lfcs.d;
        ip2     = rfcs.i;
        bp2     = zfcs.b;
        ref bool ipfn = ref state.ipfnR;
        L2      = state.pcount2;
        if (L2 > 0)
        {
            do
            {
                L1 = state.pcount1;
                if (L1 > 0)
                {
                    do
                    {
                        ipfn    = true;
                        result1 =
                            Num.qctcomp(dp1[px1],
                                        Prim.ToDouble(ip2[px2--]),
                                        QuadCT) <= 0;
                        var L3 = state.pcount0;
                        do
                        {
                            ipfn    = true;
                            result2 = Num.qctcomp(dp1[px1],
                                                  Prim.ToDouble(ip2[px2--]),
                                                  QuadCT) <= 0;
                            // Left false after each inner comparison. Only the seeding comparison
                            // above and each inner one set it true first.
                            ipfn    = false;
                            result1 = result1 | result2;
                        } while (--L3 > 0);
                        bp2[pz--] = result1;
                        if (apl.DATTN())
                        {
                            return;
                        }
                        px2    += inc2;
                    } while (--L1 > 0);
                }
                px1 += inc3_1;
                px2 += inc3_2;
                pz  += inc2z;
            } while (--L2 > 0);
        }
        lfcs.px = px1;
        rfcs.px = px2;
        zfcs.px = pz;
    }
    /// <summary>
    /// Less-or-equal for a double left and an int right, strided, one bit per comparison. It uses
    /// the cursor pattern of ScexFn885 with the &lt;= 0 test.
    /// </summary>
    internal static void ScexFn897(ScexState state)
    {
        //
        //      B←A≤B          ⍝ A DYAD 48, AA = PB
        //      Z←(PX1)≤(PX2)
        //

        App     apl;
        double  QuadCT;
        ScexFcs lfcs,
                rfcs,
                zfcs;
        int     px1,
                px2,
                pz,
                inc1,
                inc1z,
                inc2,
                inc2z,
                inc3_1,
                inc3_2;
        double[] dp1;
        int[] ip2;
        BoolArray bp2;
        bool   result;
        int    L2,
               L1;

        apl     = state.Apl;
        QuadCT  = apl.QuadCT;
        lfcs    = state.lfcs;
        rfcs    = state.rfcs;
        zfcs    = state.zfcs;
        px1     = lfcs.px;
        px2     = rfcs.px;
        pz      = zfcs.px;
        inc1    = rfcs.inc1 + 1;
        inc1z   = zfcs.inc1 + 1;
        inc2    = rfcs.inc2;
        inc2z   = zfcs.inc2;
        inc3_1  = lfcs.inc3;
        inc3_2  = rfcs.inc3;
        dp1     = lfcs.d;
        ip2     = rfcs.i;
        bp2     = zfcs.b;
        ref bool ipfn = ref state.ipfnR;
        L2      = state.pcount2;
        if (L2 > 0)
        {
            do
            {
                L1 = state.pcount1;
                if (L1 > 0)
                {
                    do
                    {
                        ipfn   = true;
                        result = Num.qctcomp(dp1[px1--],
                                             Prim.ToDouble(ip2[px2]),
                                             QuadCT) <= 0;
                        // Moves px2 by rfcs.inc1 + 1 after the read. inc2 follows once the bit is
                        // stored and the attention check passes.
                        px2             += inc1;
                        bp2[pz]          = result;
                        pz              += inc1z;
                        if (apl.DATTN())
                        {
                            return;
                        }
                        px2             += inc2;
                    } while (--L1 > 0);
                }
                px1 += inc3_1;
                px2 += inc3_2;
                pz  += inc2z;
            } while (--L2 > 0);
        }
        lfcs.px = px1;
        rfcs.px = px2;
        zfcs.px = pz;
    }
    /// <summary>
    /// Less-or-equal for a double left and an int right, strided and grouped. Each bit ORs the
    /// tests of dp1[px1] against right elements spaced rfcs.inc1 + 1 apart, and the group size
    /// follows the same pcount0 rule as the other grouped methods.
    /// </summary>
    internal static void ScexFn898(ScexState state)
    {
        //
        //      B←A≤B         ⍝ A DYAD 50, AP = SP
        //      Z←(PX1)≤(PX2)
        //

        App     apl;
        double  QuadCT;
        ScexFcs lfcs,
                rfcs,
                zfcs;
        int     px1,
                px2,
                pz,
                inc1,
                inc1z,
                inc2,
                inc2z,
                inc3_1,
                inc3_2;
        double[] dp1;
        int[] ip2;
        BoolArray bp2;
        bool   result1,
               result2;
        int    L2,
               L1;
        apl     = state.Apl;
        QuadCT  = apl.QuadCT;
        lfcs    = state.lfcs;
        rfcs    = state.rfcs;
        zfcs    = state.zfcs;
        px1     = lfcs.px;
        px2     = rfcs.px;
        pz      = zfcs.px;
        inc1    = rfcs.inc1 + 1;
        inc1z   = zfcs.inc1 + 1;
        inc2    = rfcs.inc2;
        inc2z   = zfcs.inc2;
        inc3_1  = lfcs.inc3;
        inc3_2  = rfcs.inc3;
        dp1     = lfcs.d;
        ip2     = rfcs.i;
        bp2     = zfcs.b;
        ref bool ipfn = ref state.ipfnR;
        L2      = state.pcount2;
        if (L2 > 0)
        {
            do
            {
                L1 = state.pcount1;
                if (L1 > 0)
                {
                    do
                    {
                        ipfn    = true;
                        result1 =
                            Num.qctcomp(dp1[px1],
                                        Prim.ToDouble(ip2[px2]),
                                        QuadCT) <= 0;
                        // Strides past the seeding element so the inner loop starts at the next
                        // one in the run.
                        px2 += inc1;
                        var L3 = state.pcount0;
                        do
                        {
                            ipfn    = true;
                            result2 = Num.qctcomp(dp1[px1],
                                                  Prim.ToDouble(ip2[px2]),
                                                  QuadCT) <= 0;
                            px2 += inc1;
                            ipfn    = false;
                            result1 = result1 | result2;
                        } while (--L3 > 0);
                        bp2[pz] = result1;
                        pz     += inc1z;
                        if (apl.DATTN())
                        {
                            return;
                        }
                        px2    += inc2;
                    } while (--L1 > 0);
                }
                px1 += inc3_1;
                px2 += inc3_2;
                pz  += inc2z;
            } while (--L2 > 0);
        }
        lfcs.px = px1;
        rfcs.px = px2;
        zfcs.px = pz;
    }
    /// <summary>
    /// Less-or-equal with both operands double, one bit per element. The left, right and result
    /// cursors all step down by one, and then inc2 is added to px2.
    /// </summary>
    internal static void ScexFn899(ScexState state)
    {
        //
        //      B←A≤B         ⍝ A DYAD 51, AP = PP
        //      Z←(PX1)≤(PX2)
        //

        App     apl;
        double  QuadCT;
        ScexFcs lfcs,
                rfcs,
                zfcs;
        int     px1,
                px2,
                pz,
                inc2,
                inc2z,
                inc3_1,
                inc3_2;
        double[] dp1,
                 dp2;
        BoolArray bp2;
        bool   result;
        int L2,
            L1;

        apl     = state.Apl;
        QuadCT  = apl.QuadCT;
        lfcs    = state.lfcs;
        rfcs    = state.rfcs;
        zfcs    = state.zfcs;
        px1     = lfcs.px;
        px2     = rfcs.px;
        pz      = zfcs.px;
        inc2    = rfcs.inc2;
        inc2z   = zfcs.inc2;
        inc3_1  = lfcs.inc3;
        inc3_2  = rfcs.inc3;
        dp1     = lfcs.d;
        dp2     = rfcs.d;
        bp2     = zfcs.b;
        ref bool ipfn = ref state.ipfnR;
        L2      = state.pcount2;
        if (L2 > 0)
        {
            do
            {
                L1 = state.pcount1;
                if (L1 > 0)
                {
                    do
                    {
                        ipfn   = true;
                        // Both arrays are read at the current cursors, which then move down by one
                        // each.
                        result = Num.qctcomp(dp1[px1--],
                                             dp2[px2--],
                                             QuadCT) <= 0;
                        bp2[pz--] = result;
                        if (apl.DATTN())
                        {
                            return;
                        }
                        px2    += inc2;
                    } while (--L1 > 0);
                }
                px1 += inc3_1;
                px2 += inc3_2;
                pz  += inc2z;
            } while (--L2 > 0);
        }
        lfcs.px = px1;
        rfcs.px = px2;
        zfcs.px = pz;
    }
    /// <summary>
    /// Less-or-equal with both operands double, grouped downward. A bit is true when any test of
    /// dp1[px1] against the run starting at dp2[px2] gives zero or less. With pcount0 = 2 and px2 =
    /// 9, the run reads dp2[9], dp2[8] and dp2[7].
    /// </summary>
    internal static void ScexFn900(ScexState state)
    {
        //
        //      B←A≤B         ⍝ A DYAD 49, AA = PA
        //      Z←(PX1)≤(PX2)
        //

        App     apl;
        double  QuadCT;
        ScexFcs lfcs,
                rfcs,
                zfcs;
        int     px1,
                px2,
                pz,
                inc2,
                inc2z,
                inc3_1,
                inc3_2;
        double[] dp1,
                 dp2;
        BoolArray bp2;
        bool   result1,
               result2;
        int    L2,
               L1;

        apl     = state.Apl;
        QuadCT  = apl.QuadCT;
        lfcs    = state.lfcs;
        rfcs    = state.rfcs;
        zfcs    = state.zfcs;
        px1     = lfcs.px;
        px2     = rfcs.px;
        pz      = zfcs.px;
        inc2    = rfcs.inc2;
        inc2z   = zfcs.inc2;
        inc3_1  = lfcs.inc3;
        inc3_2  = rfcs.inc3;
        dp1     = lfcs.d;
        dp2     = rfcs.d;
        bp2     = zfcs.b;
        ref bool ipfn = ref state.ipfnR;
        L2      = state.pcount2;
        if (L2 > 0)
        {
            do
            {
                L1 = state.pcount1;
                if (L1 > 0)
                {
                    do
                    {
                        ipfn    = true;
                        result1 = Num.qctcomp(dp1[px1],
                                              dp2[px2--],
                                              QuadCT) <= 0;
                        var L3 = state.pcount0;
                        do
                        {
                            ipfn    = true;
                            result2 = Num.qctcomp(dp1[px1],
                                                  dp2[px2--],
                                                  QuadCT) <= 0;
                            ipfn    = false;
                            result1 = result1 | result2;
                        } while (--L3 > 0);
                        // The result cursor moves down one per group, and px2 moved three in the
                        // example above.
                        bp2[pz--] = result1;
                        if (apl.DATTN())
                        {
                            return;
                        }
                        px2    += inc2;
                    } while (--L1 > 0);
                }
                px1 += inc3_1;
                px2 += inc3_2;
                pz  += inc2z;
            } while (--L2 > 0);
        }
        lfcs.px = px1;
        rfcs.px = px2;
        zfcs.px = pz;
    }
    /// <summary>
    /// Less-or-equal with both operands double, strided, one bit per comparison. The left cursor
    /// steps down by one, the right by rfcs.inc1 + 1 plus inc2, and the result by zfcs.inc1 + 1.
    /// </summary>
    internal static void ScexFn901(ScexState state)
    {
        //
        //      B←A≤B       ⍝ A DYAD 53, PA = SA
        //      Z←PX1≤PX2
        //

        App     apl;
        double  QuadCT;
        ScexFcs lfcs,
                rfcs,
                zfcs;
        int     px1,
                px2,
                pz,
                inc1,
                inc1z,
                inc2,
                inc2z,
                inc3_1,
                inc3_2;
        double[] dp1,
                 dp2;
        BoolArray bp3;
        bool   result;
        int    L2,
               L1;

        apl     = state.Apl;
        QuadCT  = apl.QuadCT;
        lfcs    = state.lfcs;
        rfcs    = state.rfcs;
        zfcs    = state.zfcs;
        px1     = lfcs.px;
        px2     = rfcs.px;
        pz      = zfcs.px;
        inc1    = rfcs.inc1 + 1;
        inc1z   = zfcs.inc1 + 1;
        inc2    = rfcs.inc2;
        inc2z   = zfcs.inc2;
        inc3_1  = lfcs.inc3;
        inc3_2  = rfcs.inc3;
        dp1     = lfcs.d;
        dp2     = rfcs.d;
        bp3     = zfcs.b;
        ref bool ipfn = ref state.ipfnR;
        L2      = state.pcount2;
        if (L2 > 0)
        {
            do
            {
                L1 = state.pcount1;
                if (L1 > 0)
                {
                    do
                    {
                        ipfn   = true;
                        result = Num.qctcomp(dp1[px1--],
                                             dp2[px2],
                                             QuadCT) <= 0;
                        // With rfcs.inc1 = 1 and inc2 = 0, consecutive bits read dp2 at px2, px2 +
                        // 2, px2 + 4 and so on.
                        px2    += inc1;
                        bp3[pz] = result;
                        pz     += inc1z;
                        if (apl.DATTN())
                        {
                            return;
                        }
                        px2    += inc2;
                    } while (--L1 > 0);
                }
                px1 += inc3_1;
                px2 += inc3_2;
                pz  += inc2z;
            } while (--L2 > 0);
        }
        // Reached only when no attention return happened. The stored cursors then point one step
        // past the last element each array used.
        lfcs.px = px1;
        rfcs.px = px2;
        zfcs.px = pz;
    }
}
