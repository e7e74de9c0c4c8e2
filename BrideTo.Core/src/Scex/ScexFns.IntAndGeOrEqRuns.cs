/*
 * Reduces runs of int left-operand elements against a right operand, one boolean per run.
 * ScexFn708 to ScexFn716 compare with greater-or-equal and join a run with AND. ScexFn717 to
 * ScexFn724 compare with equality and join with OR. Every method takes its three cursors (lfcs,
 * rfcs, zfcs) and the counts pcount2, pcount1 and pcount0 from the shared ScexState, reads the
 * left int array backward one element at a time through three nested loops, and stores one result
 * per run into the z bool array. The methods differ in the right operand's type (bool, int, or
 * double compared through Num.qctcomp with QuadCT) and in how the right cursor moves per element:
 * held still, stepping back with the left, or stepping by inc1 + 1.
 */
using System;
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex;

public partial class ScexFns
{
    /// <summary>
    /// The right operand is a bool array held at one element for a whole run, so a run is true only
    /// if every left element in it is at least that bit as converted by Prim.ToInt.
    /// </summary>
    internal static void ScexFn708(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs s1f = state.lfcs;
        ScexFcs s2f = state.rfcs;
        ScexFcs zf = state.zfcs;

        int s1px = s1f.px;
        int s2px = s2f.px;
        int zpx = zf.px;

        // Only the right and result cursors get a jump after each stored result (s2inc2 below).
        // The left cursor keeps descending across runs within a pass, so consecutive runs read
        // adjacent descending left elements.
        int s2inc2 = s2f.inc2;
        int zinc2 = zf.inc2;

        int s1inc3 = s1f.inc3;
        int s2inc3 = s2f.inc3;


        int[] l1i = s1f.i;
        BoolArray r1b = s2f.b;
        BoolArray zb = zf.b;

        Boolean temp2; int temp3; int temp4;

        Boolean ltemp0;

        Boolean ltemp1;

        // ipfnR is a ref to state.ipfnR, so each assignment lands in state at once rather than at the
        // write-back. It is set before every comparison and cleared after every fold, and it is
        // false whenever a result is stored.
        ref bool ipfnR = ref state.ipfnR;

        // Each outer pass yields pcount1 results. A pcount2 or pcount1 of zero or less skips the
        // loops entirely and writes the entry cursors back unchanged.
        for (int pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (int pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                // The first comparison of a run is made outside the do-loop to seed temp2, so a
                // run covers pcount0 + 1 left elements.
                temp3 = l1i[s1px]; s1px--; temp4 = Prim.ToInt(r1b[s2px]); ipfnR = true; temp2 = temp3 >= temp4;
                int pc0 = state.pcount0;
                // The body runs at least once, because the count is tested only after --pc0. A
                // pcount0 of 3 runs it three times, for 4 compared elements; a pcount0 of 0 or
                // less still compares 2.
                do
                {
                    ltemp0 = temp2; temp3 = l1i[s1px]; s1px--; temp4 = Prim.ToInt(r1b[s2px]); ipfnR = true; temp2 = temp3 >= temp4;
                    ltemp1 = temp2;

                    ipfnR = false;
                    // Every comparison in the run is made before its fold, so a false early in the
                    // run does not stop later reads; the fold only decides the stored value.
                    // Example: left 4, 1, 2 against a bit converting to 1 gives T, T, T and stores
                    // true; left 4, 0, 2 gives F at the second step, and the result stays false.
                    temp2 = ltemp1 && ltemp0;
                } while (--pc0 > 0);
                zb[zpx] = temp2; zpx--;
                // Returning here skips the write-back at the end. The px fields keep their entry
                // values, while zb already holds the results stored so far.
                if (apl.DATTN()) return;
                // The right cursor moves only between runs, by s2inc2, so the next run compares
                // against a different right element.
                s2px += s2inc2;
            }
            // After pcount1 results, each cursor takes its per-pass jump: inc3 for the operands
            // and inc2 for z. The caller must set px and all increments so every index stays
            // inside its array.
            s1px += s1inc3;
            s2px += s2inc3;
            zpx += zinc2;
        }

        // The final positions go back into the shared cursor objects, where the caller can read
        // them after the call returns.
        s1f.px = s1px;
        s2f.px = s2px;
        zf.px = zpx;
    }

    /// <summary>
    /// Same shape as ScexFn708, except the right bool cursor steps back by one with each left
    /// element. A run therefore pairs l1i[p], l1i[p-1], … with r1b[q], r1b[q-1], … and is true only
    /// if every pair has left &gt;= right.
    /// </summary>
    internal static void ScexFn709(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs s1f = state.lfcs;
        ScexFcs s2f = state.rfcs;
        ScexFcs zf = state.zfcs;

        int s1px = s1f.px;
        int s2px = s2f.px;
        int zpx = zf.px;

        int s2inc2 = s2f.inc2;
        int zinc2 = zf.inc2;

        int s1inc3 = s1f.inc3;
        int s2inc3 = s2f.inc3;


        int[] l1i = s1f.i;
        BoolArray r1b = s2f.b;
        BoolArray zb = zf.b;

        Boolean temp2; int temp3; int temp4;

        Boolean ltemp0;

        Boolean ltemp1;



        ref bool ipfnR = ref state.ipfnR;

        for (int pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (int pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                // Both cursors decrement here, keeping the left and right positions in lockstep
                // for the whole run.
                temp3 = l1i[s1px]; s1px--; temp4 = Prim.ToInt(r1b[s2px]); s2px--; ipfnR = true; temp2 = temp3 >= temp4;
                int pc0 = state.pcount0;
                do
                {
                    ltemp0 = temp2; temp3 = l1i[s1px]; s1px--; temp4 = Prim.ToInt(r1b[s2px]); s2px--; ipfnR = true; temp2 = temp3 >= temp4;
                    ltemp1 = temp2;

                    ipfnR = false;
                    temp2 = ltemp1 && ltemp0;
                } while (--pc0 > 0);
                zb[zpx] = temp2; zpx--;
                if (apl.DATTN()) return;
                // On top of the per-element decrements, s2inc2 adds a further jump between runs.
                s2px += s2inc2;
            }
            s1px += s1inc3;
            s2px += s2inc3;
            zpx += zinc2;
        }

        s1f.px = s1px;
        s2f.px = s2px;
        zf.px = zpx;
    }

    /// <summary>
    /// Strided form of ScexFn708: the right bool cursor advances by s2f.inc1 + 1 per element, and
    /// the result cursor by zf.inc1 + 1 per stored value, instead of fixed steps.
    /// </summary>
    internal static void ScexFn710(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs s1f = state.lfcs;
        ScexFcs s2f = state.rfcs;
        ScexFcs zf = state.zfcs;

        int s1px = s1f.px;
        int s2px = s2f.px;
        int zpx = zf.px;

        // The stride is the stored inc1 plus one. With s2f.inc1 of 2, the right cursor visits
        // s2px, s2px + 3, s2px + 6; with an inc1 of -2, the step is -1, the same as a plain
        // decrement.
        int s2inc1 = s2f.inc1 + 1;
        // With zf.inc1 of -2, results are written at descending adjacent positions, exactly like
        // zpx-- in ScexFn708. Other values spread results across zb.
        int zinc1 = zf.inc1 + 1;

        int s2inc2 = s2f.inc2;
        int zinc2 = zf.inc2;

        int s1inc3 = s1f.inc3;
        int s2inc3 = s2f.inc3;


        int[] l1i = s1f.i;
        BoolArray r1b = s2f.b;
        BoolArray zb = zf.b;

        Boolean temp2; int temp3; int temp4;

        Boolean ltemp0;

        Boolean ltemp1;


        ref bool ipfnR = ref state.ipfnR;

        for (int pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (int pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                // The right index advances by the precomputed stride right after its read, so the
                // next comparison in the run already sees the next strided element.
                temp3 = l1i[s1px]; s1px--; temp4 = Prim.ToInt(r1b[s2px]); s2px += s2inc1; ipfnR = true; temp2 = temp3 >= temp4;
                int pc0 = state.pcount0;
                do
                {
                    ltemp0 = temp2; temp3 = l1i[s1px]; s1px--; temp4 = Prim.ToInt(r1b[s2px]); s2px += s2inc1; ipfnR = true; temp2 = temp3 >= temp4;
                    ltemp1 = temp2;

                    ipfnR = false;
                    temp2 = ltemp1 && ltemp0;
                } while (--pc0 > 0);
                // zinc1 replaces the zpx-- of ScexFn708, so stored results land at strided
                // positions.
                zb[zpx] = temp2; zpx += zinc1;
                if (apl.DATTN()) return;
                s2px += s2inc2;
            }
            s1px += s1inc3;
            s2px += s2inc3;
            zpx += zinc2;
        }

        s1f.px = s1px;
        s2f.px = s2px;
        zf.px = zpx;
    }

    /// <summary>
    /// Int-by-int version of ScexFn708: the right int stays fixed for a whole run, and no
    /// conversion is needed, so each test is an exact integer &gt;=.
    /// </summary>
    internal static void ScexFn711(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs s1f = state.lfcs;
        ScexFcs s2f = state.rfcs;
        ScexFcs zf = state.zfcs;

        int s1px = s1f.px;
        int s2px = s2f.px;
        int zpx = zf.px;

        int s2inc2 = s2f.inc2;
        int zinc2 = zf.inc2;

        int s1inc3 = s1f.inc3;
        int s2inc3 = s2f.inc3;


        int[] l1i = s1f.i;
        int[] r1i = s2f.i;
        BoolArray zb = zf.b;

        Boolean temp2; int temp3; int temp4;


        Boolean ltemp0;

        Boolean ltemp1;


        ref bool ipfnR = ref state.ipfnR;

        for (int pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (int pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                // Example: left 5, 3, 9 against a fixed right 3 gives 5>=3, 3>=3 and 9>=3, all
                // true, so true is stored. A 2 anywhere in the run would make the stored value
                // false.
                temp3 = l1i[s1px]; s1px--; temp4 = r1i[s2px]; ipfnR = true; temp2 = temp3 >= temp4;
                int pc0 = state.pcount0;
                do
                {
                    ltemp0 = temp2; temp3 = l1i[s1px]; s1px--; temp4 = r1i[s2px]; ipfnR = true; temp2 = temp3 >= temp4;
                    ltemp1 = temp2;

                    ipfnR = false;
                    temp2 = ltemp1 && ltemp0;
                } while (--pc0 > 0);
                zb[zpx] = temp2; zpx--;
                // As in ScexFn708, returning here leaves the px fields at their entry values.
                if (apl.DATTN()) return;
                s2px += s2inc2;
            }
            s1px += s1inc3;
            s2px += s2inc3;
            zpx += zinc2;
        }

        s1f.px = s1px;
        s2f.px = s2px;
        zf.px = zpx;
    }

    /// <summary>
    /// Int-by-int lockstep version: both cursors decrement per element, so each left int meets its
    /// own right int.
    /// </summary>
    internal static void ScexFn712(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs s1f = state.lfcs;
        ScexFcs s2f = state.rfcs;
        ScexFcs zf = state.zfcs;

        int s1px = s1f.px;
        int s2px = s2f.px;
        int zpx = zf.px;

        int s2inc2 = s2f.inc2;
        int zinc2 = zf.inc2;

        int s1inc3 = s1f.inc3;
        int s2inc3 = s2f.inc3;


        int[] l1i = s1f.i;
        int[] r1i = s2f.i;
        BoolArray zb = zf.b;

        Boolean temp2; int temp3; int temp4;


        Boolean ltemp0;

        Boolean ltemp1;


        ref bool ipfnR = ref state.ipfnR;

        for (int pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (int pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                // Example: left 4, 2 against right 4, 3 gives 4>=4 true, then 2>=3 false, so the
                // run stores false.
                temp3 = l1i[s1px]; s1px--; temp4 = r1i[s2px]; s2px--; ipfnR = true; temp2 = temp3 >= temp4;
                int pc0 = state.pcount0;
                do
                {
                    ltemp0 = temp2; temp3 = l1i[s1px]; s1px--; temp4 = r1i[s2px]; s2px--; ipfnR = true; temp2 = temp3 >= temp4;
                    ltemp1 = temp2;

                    ipfnR = false;
                    temp2 = ltemp1 && ltemp0;
                } while (--pc0 > 0);
                zb[zpx] = temp2; zpx--;
                if (apl.DATTN()) return;
                s2px += s2inc2;
            }
            s1px += s1inc3;
            s2px += s2inc3;
            zpx += zinc2;
        }

        s1f.px = s1px;
        s2f.px = s2px;
        zf.px = zpx;
    }

    /// <summary>
    /// Int-by-int strided version: right advances by s2f.inc1 + 1 per element, and z by zf.inc1 + 1
    /// per stored result.
    /// </summary>
    internal static void ScexFn713(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs s1f = state.lfcs;
        ScexFcs s2f = state.rfcs;
        ScexFcs zf = state.zfcs;

        int s1px = s1f.px;
        int s2px = s2f.px;
        int zpx = zf.px;

        // With s2f.inc1 of 0 the stride is 1, so the right cursor walks forward while the left
        // walks backward.
        int s2inc1 = s2f.inc1 + 1;
        int zinc1 = zf.inc1 + 1;

        int s2inc2 = s2f.inc2;
        int zinc2 = zf.inc2;

        int s1inc3 = s1f.inc3;
        int s2inc3 = s2f.inc3;


        int[] l1i = s1f.i;
        int[] r1i = s2f.i;
        BoolArray zb = zf.b;



        Boolean temp2; int temp3; int temp4;

        Boolean ltemp0;

        Boolean ltemp1;


        ref bool ipfnR = ref state.ipfnR;

        for (int pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (int pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                temp3 = l1i[s1px]; s1px--; temp4 = r1i[s2px]; s2px += s2inc1; ipfnR = true; temp2 = temp3 >= temp4;
                int pc0 = state.pcount0;
                do
                {
                    ltemp0 = temp2; temp3 = l1i[s1px]; s1px--; temp4 = r1i[s2px]; s2px += s2inc1; ipfnR = true; temp2 = temp3 >= temp4;
                    ltemp1 = temp2;

                    ipfnR = false;
                    temp2 = ltemp1 && ltemp0;
                } while (--pc0 > 0);
                zb[zpx] = temp2; zpx += zinc1;
                if (apl.DATTN()) return;
                s2px += s2inc2;
            }
            s1px += s1inc3;
            s2px += s2inc3;
            zpx += zinc2;
        }

        s1f.px = s1px;
        s2f.px = s2px;
        zf.px = zpx;
    }

    /// <summary>
    /// Int left against a double right that stays fixed for a run, compared with tolerance instead
    /// of exact &gt;=.
    /// </summary>
    internal static void ScexFn714(ScexState state)
    {
        Apl apl = state.Apl;
        // QuadCT is read once per call, so one tolerance applies to every comparison made in this
        // call.
        double QuadCT = apl.QuadCT;

        ScexFcs s1f = state.lfcs;
        ScexFcs s2f = state.rfcs;
        ScexFcs zf = state.zfcs;

        int s1px = s1f.px;
        int s2px = s2f.px;
        int zpx = zf.px;

        int s2inc2 = s2f.inc2;
        int zinc2 = zf.inc2;

        int s1inc3 = s1f.inc3;
        int s2inc3 = s2f.inc3;


        int[] l1i = s1f.i;
        double[] r1d = s2f.d;
        BoolArray zb = zf.b;

        Boolean temp2; double temp3; double temp4;

        Boolean ltemp0;

        Boolean ltemp1;

        ref bool ipfnR = ref state.ipfnR;

        for (int pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (int pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                temp3 = Prim.ToDouble(l1i[s1px]); s1px--; temp4 = r1d[s2px]; ipfnR = true; temp2 = Num.qctcomp(temp3, temp4, QuadCT) >= 0;
                int pc0 = state.pcount0;
                do
                {
                    ltemp0 = temp2; temp3 = Prim.ToDouble(l1i[s1px]); s1px--; temp4 = r1d[s2px]; ipfnR = true; temp2 = Num.qctcomp(temp3, temp4, QuadCT) >= 0;
                    ltemp1 = temp2;

                    ipfnR = false;
                    temp2 = ltemp1 && ltemp0;
                } while (--pc0 > 0);
                zb[zpx] = temp2; zpx--;
                if (apl.DATTN()) return;
                s2px += s2inc2;
            }
            s1px += s1inc3;
            s2px += s2inc3;
            zpx += zinc2;
        }

        s1f.px = s1px;
        s2f.px = s2px;
        zf.px = zpx;
    }

    /// <summary>
    /// Tolerant int-against-double version with the right cursor decrementing in lockstep with the
    /// left.
    /// </summary>
    internal static void ScexFn715(ScexState state)
    {
        Apl apl = state.Apl;
        double QuadCT = apl.QuadCT;

        ScexFcs s1f = state.lfcs;
        ScexFcs s2f = state.rfcs;
        ScexFcs zf = state.zfcs;

        int s1px = s1f.px;
        int s2px = s2f.px;
        int zpx = zf.px;

        int s2inc2 = s2f.inc2;
        int zinc2 = zf.inc2;

        int s1inc3 = s1f.inc3;
        int s2inc3 = s2f.inc3;


        int[] l1i = s1f.i;
        double[] r1d = s2f.d;
        BoolArray zb = zf.b;


        Boolean temp2; double temp3; double temp4;

        Boolean ltemp0;

        Boolean ltemp1;


        ref bool ipfnR = ref state.ipfnR;

        for (int pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (int pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                // Both cursors decrement, so l1i[p - k] is paired with r1d[q - k] for k from 0 to
                // pcount0.
                temp3 = Prim.ToDouble(l1i[s1px]); s1px--; temp4 = r1d[s2px]; s2px--; ipfnR = true; temp2 = Num.qctcomp(temp3, temp4, QuadCT) >= 0;
                int pc0 = state.pcount0;
                do
                {
                    ltemp0 = temp2; temp3 = Prim.ToDouble(l1i[s1px]); s1px--; temp4 = r1d[s2px]; s2px--; ipfnR = true; temp2 = Num.qctcomp(temp3, temp4, QuadCT) >= 0;
                    ltemp1 = temp2;

                    ipfnR = false;
                    temp2 = ltemp1 && ltemp0;
                } while (--pc0 > 0);
                zb[zpx] = temp2; zpx--;
                if (apl.DATTN()) return;
                s2px += s2inc2;
            }
            s1px += s1inc3;
            s2px += s2inc3;
            zpx += zinc2;
        }

        s1f.px = s1px;
        s2f.px = s2px;
        zf.px = zpx;
    }

    /// <summary>
    /// Tolerant int-against-double version where the right cursor advances by s2f.inc1 + 1 per
    /// element and z by zf.inc1 + 1 per result.
    /// </summary>
    internal static void ScexFn716(ScexState state)
    {
        Apl apl = state.Apl;
        double QuadCT = apl.QuadCT;

        ScexFcs s1f = state.lfcs;
        ScexFcs s2f = state.rfcs;
        ScexFcs zf = state.zfcs;

        int s1px = s1f.px;
        int s2px = s2f.px;
        int zpx = zf.px;

        int s2inc1 = s2f.inc1 + 1;
        int zinc1 = zf.inc1 + 1;

        int s2inc2 = s2f.inc2;
        int zinc2 = zf.inc2;

        int s1inc3 = s1f.inc3;
        int s2inc3 = s2f.inc3;


        int[] l1i = s1f.i;
        double[] r1d = s2f.d;
        BoolArray zb = zf.b;


        Boolean temp2; double temp3; double temp4;

        Boolean ltemp0;

        Boolean ltemp1;


        ref bool ipfnR = ref state.ipfnR;

        for (int pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (int pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                temp3 = Prim.ToDouble(l1i[s1px]); s1px--; temp4 = r1d[s2px]; s2px += s2inc1; ipfnR = true; temp2 = Num.qctcomp(temp3, temp4, QuadCT) >= 0;
                int pc0 = state.pcount0;
                do
                {
                    ltemp0 = temp2; temp3 = Prim.ToDouble(l1i[s1px]); s1px--; temp4 = r1d[s2px]; s2px += s2inc1; ipfnR = true; temp2 = Num.qctcomp(temp3, temp4, QuadCT) >= 0;
                    ltemp1 = temp2;

                    ipfnR = false;
                    temp2 = ltemp1 && ltemp0;
                } while (--pc0 > 0);
                // The z stride comes from zf.inc1 + 1, as in ScexFn710, so results need not sit at
                // adjacent positions.
                zb[zpx] = temp2; zpx += zinc1;
                if (apl.DATTN()) return;
                s2px += s2inc2;
            }
            s1px += s1inc3;
            s2px += s2inc3;
            zpx += zinc2;
        }

        s1f.px = s1px;
        s2f.px = s2px;
        zf.px = zpx;
    }

    /// <summary>
    /// Equality counterpart of ScexFn708 with an OR fold: a run is true if any of its left elements
    /// equals the fixed right bit as converted by Prim.ToInt.
    /// </summary>
    internal static void ScexFn717(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs s1f = state.lfcs;
        ScexFcs s2f = state.rfcs;
        ScexFcs zf = state.zfcs;

        int s1px = s1f.px;
        int s2px = s2f.px;
        int zpx = zf.px;

        int s2inc2 = s2f.inc2;
        int zinc2 = zf.inc2;

        int s1inc3 = s1f.inc3;
        int s2inc3 = s2f.inc3;


        int[] l1i = s1f.i;
        BoolArray r1b = s2f.b;
        BoolArray zb = zf.b;

        Boolean temp2; int temp3; int temp4;

        Boolean ltemp0;

        Boolean ltemp1;


        ref bool ipfnR = ref state.ipfnR;

        for (int pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (int pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                // The seed comparison is made outside the loop, so a run again covers pcount0 + 1
                // left elements.
                temp3 = l1i[s1px]; s1px--; temp4 = Prim.ToInt(r1b[s2px]); ipfnR = true; temp2 = temp3 == temp4;
                int pc0 = state.pcount0;
                do
                {
                    ltemp0 = temp2; temp3 = l1i[s1px]; s1px--; temp4 = Prim.ToInt(r1b[s2px]); ipfnR = true; temp2 = temp3 == temp4;
                    ltemp1 = temp2;

                    ipfnR = false;
                    // OR fold: one equal pair anywhere in the run makes the stored value true, yet
                    // every comparison still runs. Example: left 3, 7, 5 against a right
                    // converting to 7 gives F, T, F and stores true.
                    temp2 = ltemp1 || ltemp0;
                } while (--pc0 > 0);
                zb[zpx] = temp2; zpx--;
                if (apl.DATTN()) return;
                s2px += s2inc2;
            }
            s1px += s1inc3;
            s2px += s2inc3;
            zpx += zinc2;
        }

        s1f.px = s1px;
        s2f.px = s2px;
        zf.px = zpx;
    }

    /// <summary>
    /// Equality-OR version with the right bool cursor stepping back by one alongside the left
    /// cursor.
    /// </summary>
    internal static void ScexFn718(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs s1f = state.lfcs;
        ScexFcs s2f = state.rfcs;
        ScexFcs zf = state.zfcs;

        int s1px = s1f.px;
        int s2px = s2f.px;
        int zpx = zf.px;

        int s2inc2 = s2f.inc2;
        int zinc2 = zf.inc2;

        int s1inc3 = s1f.inc3;
        int s2inc3 = s2f.inc3;


        int[] l1i = s1f.i;
        BoolArray r1b = s2f.b;
        BoolArray zb = zf.b;

        Boolean temp2; int temp3; int temp4;

        Boolean ltemp0;

        Boolean ltemp1;


        ref bool ipfnR = ref state.ipfnR;

        for (int pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (int pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                // The right cursor decrements per element, so each left int is compared with its
                // own converted bit.
                temp3 = l1i[s1px]; s1px--; temp4 = Prim.ToInt(r1b[s2px]); s2px--; ipfnR = true; temp2 = temp3 == temp4;
                int pc0 = state.pcount0;
                do
                {
                    ltemp0 = temp2; temp3 = l1i[s1px]; s1px--; temp4 = Prim.ToInt(r1b[s2px]); s2px--; ipfnR = true; temp2 = temp3 == temp4;
                    ltemp1 = temp2;

                    ipfnR = false;
                    temp2 = ltemp1 || ltemp0;
                } while (--pc0 > 0);
                zb[zpx] = temp2; zpx--;
                if (apl.DATTN()) return;
                s2px += s2inc2;
            }
            s1px += s1inc3;
            s2px += s2inc3;
            zpx += zinc2;
        }

        s1f.px = s1px;
        s2f.px = s2px;
        zf.px = zpx;
    }

    /// <summary>
    /// Equality-OR version where the right bool cursor strides by s2f.inc1 + 1 and z by zf.inc1 +
    /// 1.
    /// </summary>
    internal static void ScexFn719(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs s1f = state.lfcs;
        ScexFcs s2f = state.rfcs;
        ScexFcs zf = state.zfcs;

        int s1px = s1f.px;
        int s2px = s2f.px;
        int zpx = zf.px;

        // As in ScexFn710, an inc1 of -2 gives a step of -1, and an inc1 of 0 walks forward by
        // one.
        int s2inc1 = s2f.inc1 + 1;
        int zinc1 = zf.inc1 + 1;

        int s2inc2 = s2f.inc2;
        int zinc2 = zf.inc2;

        int s1inc3 = s1f.inc3;
        int s2inc3 = s2f.inc3;


        int[] l1i = s1f.i;
        BoolArray r1b = s2f.b;
        BoolArray zb = zf.b;


        Boolean temp2; int temp3; int temp4;

        Boolean ltemp0;

        Boolean ltemp1;


        ref bool ipfnR = ref state.ipfnR;

        for (int pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (int pc1 = state.pcount1; pc1 > 0; pc1--)
            {

                temp3 = l1i[s1px]; s1px--; temp4 = Prim.ToInt(r1b[s2px]); s2px += s2inc1; ipfnR = true; temp2 = temp3 == temp4;
                int pc0 = state.pcount0;
                do
                {
                    ltemp0 = temp2; temp3 = l1i[s1px]; s1px--; temp4 = Prim.ToInt(r1b[s2px]); s2px += s2inc1; ipfnR = true; temp2 = temp3 == temp4;
                    ltemp1 = temp2;

                    ipfnR = false;
                    temp2 = ltemp1 || ltemp0;
                } while (--pc0 > 0);
                zb[zpx] = temp2; zpx += zinc1;
                if (apl.DATTN()) return;
                s2px += s2inc2;
            }
            s1px += s1inc3;
            s2px += s2inc3;
            zpx += zinc2;
        }

        s1f.px = s1px;
        s2f.px = s2px;
        zf.px = zpx;
    }

    /// <summary>
    /// Int-by-int equality with an OR fold; the right int stays fixed for the run.
    /// </summary>
    internal static void ScexFn720(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs s1f = state.lfcs;
        ScexFcs s2f = state.rfcs;
        ScexFcs zf = state.zfcs;

        int s1px = s1f.px;
        int s2px = s2f.px;
        int zpx = zf.px;

        int s2inc2 = s2f.inc2;
        int zinc2 = zf.inc2;

        int s1inc3 = s1f.inc3;
        int s2inc3 = s2f.inc3;


        int[] l1i = s1f.i;
        int[] r1i = s2f.i;
        BoolArray zb = zf.b;

        Boolean temp2; int temp3; int temp4;


        Boolean ltemp0;

        Boolean ltemp1;


        ref bool ipfnR = ref state.ipfnR;

        for (int pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (int pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                // Example: left 1, 2, 3 against a fixed 4 never matches, so false is stored. Any 4
                // among the left elements would store true.
                temp3 = l1i[s1px]; s1px--; temp4 = r1i[s2px]; ipfnR = true; temp2 = temp3 == temp4;
                int pc0 = state.pcount0;
                do
                {
                    ltemp0 = temp2; temp3 = l1i[s1px]; s1px--; temp4 = r1i[s2px]; ipfnR = true; temp2 = temp3 == temp4;
                    ltemp1 = temp2;

                    ipfnR = false;
                    temp2 = ltemp1 || ltemp0;
                } while (--pc0 > 0);
                zb[zpx] = temp2; zpx--;
                if (apl.DATTN()) return;
                s2px += s2inc2;
            }
            s1px += s1inc3;
            s2px += s2inc3;
            zpx += zinc2;
        }

        s1f.px = s1px;
        s2f.px = s2px;
        zf.px = zpx;
    }

    /// <summary>
    /// Int-by-int equality with an OR fold, both cursors descending together.
    /// </summary>
    internal static void ScexFn721(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs s1f = state.lfcs;
        ScexFcs s2f = state.rfcs;
        ScexFcs zf = state.zfcs;

        int s1px = s1f.px;
        int s2px = s2f.px;
        int zpx = zf.px;

        int s2inc2 = s2f.inc2;
        int zinc2 = zf.inc2;

        int s1inc3 = s1f.inc3;
        int s2inc3 = s2f.inc3;


        int[] l1i = s1f.i;
        int[] r1i = s2f.i;
        BoolArray zb = zf.b;

        Boolean temp2; int temp3; int temp4;


        Boolean ltemp0;

        Boolean ltemp1;


        ref bool ipfnR = ref state.ipfnR;

        for (int pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (int pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                // Example: left 2, 6 against right 5, 6 gives F, then T, so the run stores true.
                temp3 = l1i[s1px]; s1px--; temp4 = r1i[s2px]; s2px--; ipfnR = true; temp2 = temp3 == temp4;
                int pc0 = state.pcount0;
                do
                {
                    ltemp0 = temp2; temp3 = l1i[s1px]; s1px--; temp4 = r1i[s2px]; s2px--; ipfnR = true; temp2 = temp3 == temp4;
                    ltemp1 = temp2;

                    ipfnR = false;
                    temp2 = ltemp1 || ltemp0;
                } while (--pc0 > 0);
                zb[zpx] = temp2; zpx--;
                if (apl.DATTN()) return;
                s2px += s2inc2;
            }
            s1px += s1inc3;
            s2px += s2inc3;
            zpx += zinc2;
        }

        s1f.px = s1px;
        s2f.px = s2px;
        zf.px = zpx;
    }

    /// <summary>
    /// Int-by-int equality with an OR fold, right striding by s2f.inc1 + 1 and z by zf.inc1 + 1.
    /// </summary>
    internal static void ScexFn722(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs s1f = state.lfcs;
        ScexFcs s2f = state.rfcs;
        ScexFcs zf = state.zfcs;

        int s1px = s1f.px;
        int s2px = s2f.px;
        int zpx = zf.px;

        int s2inc1 = s2f.inc1 + 1;
        int zinc1 = zf.inc1 + 1;

        int s2inc2 = s2f.inc2;
        int zinc2 = zf.inc2;

        int s1inc3 = s1f.inc3;
        int s2inc3 = s2f.inc3;


        int[] l1i = s1f.i;
        int[] r1i = s2f.i;
        BoolArray zb = zf.b;


        Boolean temp2; int temp3; int temp4;

        Boolean ltemp0;

        Boolean ltemp1;


        ref bool ipfnR = ref state.ipfnR;

        for (int pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (int pc1 = state.pcount1; pc1 > 0; pc1--)
            {

                // The stride is applied right after each right read, as in ScexFn713.
                temp3 = l1i[s1px]; s1px--; temp4 = r1i[s2px]; s2px += s2inc1; ipfnR = true; temp2 = temp3 == temp4;
                int pc0 = state.pcount0;
                do
                {
                    ltemp0 = temp2; temp3 = l1i[s1px]; s1px--; temp4 = r1i[s2px]; s2px += s2inc1; ipfnR = true; temp2 = temp3 == temp4;
                    ltemp1 = temp2;

                    ipfnR = false;
                    temp2 = ltemp1 || ltemp0;
                } while (--pc0 > 0);
                zb[zpx] = temp2; zpx += zinc1;
                if (apl.DATTN()) return;
                s2px += s2inc2;
            }
            s1px += s1inc3;
            s2px += s2inc3;
            zpx += zinc2;
        }

        s1f.px = s1px;
        s2f.px = s2px;
        zf.px = zpx;
    }

    /// <summary>
    /// Tolerant equality of int left against a double right fixed for the run, folded with OR.
    /// </summary>
    internal static void ScexFn723(ScexState state)
    {
        Apl apl = state.Apl;
        double QuadCT = apl.QuadCT;

        ScexFcs s1f = state.lfcs;
        ScexFcs s2f = state.rfcs;
        ScexFcs zf = state.zfcs;

        int s1px = s1f.px;
        int s2px = s2f.px;
        int zpx = zf.px;

        int s2inc2 = s2f.inc2;
        int zinc2 = zf.inc2;

        int s1inc3 = s1f.inc3;
        int s2inc3 = s2f.inc3;


        int[] l1i = s1f.i;
        double[] r1d = s2f.d;
        BoolArray zb = zf.b;

        Boolean temp2; double temp3; double temp4;

        Boolean ltemp0;

        Boolean ltemp1;

        ref bool ipfnR = ref state.ipfnR;

        for (int pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (int pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                // qctcomp returning exactly 0 counts as equal under the QuadCT tolerance. Any
                // other result counts as unequal.
                temp3 = Prim.ToDouble(l1i[s1px]); s1px--; temp4 = r1d[s2px]; ipfnR = true; temp2 = Num.qctcomp(temp3, temp4, QuadCT) == 0;
                int pc0 = state.pcount0;
                do
                {
                    ltemp0 = temp2; temp3 = Prim.ToDouble(l1i[s1px]); s1px--; temp4 = r1d[s2px]; ipfnR = true; temp2 = Num.qctcomp(temp3, temp4, QuadCT) == 0;
                    ltemp1 = temp2;

                    ipfnR = false;
                    temp2 = ltemp1 || ltemp0;
                } while (--pc0 > 0);
                zb[zpx] = temp2; zpx--;
                if (apl.DATTN()) return;
                s2px += s2inc2;
            }
            s1px += s1inc3;
            s2px += s2inc3;
            zpx += zinc2;
        }

        s1f.px = s1px;
        s2f.px = s2px;
        zf.px = zpx;
    }

    /// <summary>
    /// Tolerant equality of int left against double right, both cursors descending in lockstep,
    /// folded with OR.
    /// </summary>
    internal static void ScexFn724(ScexState state)
    {
        Apl apl = state.Apl;
        double QuadCT = apl.QuadCT;

        ScexFcs s1f = state.lfcs;
        ScexFcs s2f = state.rfcs;
        ScexFcs zf = state.zfcs;

        int s1px = s1f.px;
        int s2px = s2f.px;
        int zpx = zf.px;

        int s2inc2 = s2f.inc2;
        int zinc2 = zf.inc2;

        int s1inc3 = s1f.inc3;
        int s2inc3 = s2f.inc3;


        int[] l1i = s1f.i;
        double[] r1d = s2f.d;
        BoolArray zb = zf.b;


        Boolean temp2; double temp3; double temp4;

        Boolean ltemp0;

        Boolean ltemp1;


        ref bool ipfnR = ref state.ipfnR;

        for (int pc2 = state.pcount2; pc2 > 0; pc2--)
        {
            for (int pc1 = state.pcount1; pc1 > 0; pc1--)
            {
                temp3 = Prim.ToDouble(l1i[s1px]); s1px--; temp4 = r1d[s2px]; s2px--; ipfnR = true; temp2 = Num.qctcomp(temp3, temp4, QuadCT) == 0;
                int pc0 = state.pcount0;
                do
                {
                    // Each left int is widened to double before the tolerant comparison with its
                    // paired right element.
                    ltemp0 = temp2; temp3 = Prim.ToDouble(l1i[s1px]); s1px--; temp4 = r1d[s2px]; s2px--; ipfnR = true; temp2 = Num.qctcomp(temp3, temp4, QuadCT) == 0;
                    ltemp1 = temp2;

                    ipfnR = false;
                    temp2 = ltemp1 || ltemp0;
                } while (--pc0 > 0);
                zb[zpx] = temp2; zpx--;
                if (apl.DATTN()) return;
                s2px += s2inc2;
            }
            s1px += s1inc3;
            s2px += s2inc3;
            zpx += zinc2;
        }

        // Written back only on a normal exit; an early return at the DATTN check leaves these px
        // fields unchanged.
        s1f.px = s1px;
        s2f.px = s2px;
        zf.px = zpx;
    }
}
