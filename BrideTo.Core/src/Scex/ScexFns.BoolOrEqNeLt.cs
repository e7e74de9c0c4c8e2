/*
 * Kernels that compare a boolean left operand with a boolean, integer or double right operand and
 * write boolean results. Each kernel takes its arrays, cursors and strides from the three ScexFcs
 * records in ScexState and runs a pcount2 × pcount1 double loop. After each stored result it
 * checks apl.DATTN, and on normal completion it writes the moved cursors back into each px.
 * Kernels differ in the test (tolerant equality, XOR, integer inequality, tolerant inequality, !l
 * & r), in whether right and result cursors step down by one or by inc1 + 1, and in whether a
 * result ORs several right elements against one left element, counted by pcount0.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
    public partial class ScexFns
    {
        internal static void ScexFn347(ScexState state)
        {
            Apl? apl = state.Apl;
            // QuadCT is read once at entry, so the same tolerance governs every comparison in this
            // call.
            double qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            // Cursors are copied into locals and stored back only at the end; the outer step adds
            // inc3 to left, inc3r to right and inc2z to the result, on top of the movement made
            // inside the pass.
            int ppx0 = lfcs.px,
                ppx1 = rfcs.px,
                ppz0 = zfcs.px,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3 = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l0 = lfcs.b;
            double[] r0 = rfcs.d;
            BoolArray z0 = zfcs.b;
            double l, r;
            bool t;
            int i3, i2;

            // inuse aliases state.ipfnR by reference, so each assignment writes the state field
            // directly; once any element has been processed it is left true.
            ref bool inuse = ref state.ipfnR;

            // Example: pcount2 = 2, pcount1 = 3, inc2 = 1, inc3r = 5, right cursor at 20. The
            // first pass reads index 20 three times, because each step adds 1 and then subtracts
            // 1. The outer step moves the cursor to 25, and the second pass reads index 25 three
            // times.
            for (i2 = state.pcount2; i2 > 0; i2--, ppx0 += inc3,
                     ppx1 += inc3r, ppz0 += inc2z)
            {
                for (i3 = state.pcount1; i3 > 0; i3--, ppx0--, ppx1--, ppz0--)
                {
                    l = l0[ppx0].ToDouble();
                    r = r0[ppx1];
                    inuse = true;
                    // A zero result from Num.qctcomp is taken as equal within qct; any other
                    // result gives false.
                    t = Num.qctcomp(l, r, qct) == 0;
                    z0[ppz0] = t;
                    // On attention the method returns at once and skips the write-back below.
                    // lfcs, rfcs and zfcs keep the px values they had on entry, while results
                    // already stored in z0 remain.
                    if (apl.DATTN())
                        return;
                    // Added before the for-clause decrement, which gives the net inc2 − 1 move of
                    // the right cursor per element.
                    ppx1 += inc2;
                }
            }

            // Reached only when all pcount2 × pcount1 results were stored, so px then reflects the
            // position each cursor ended at.
            lfcs.px = ppx0;
            rfcs.px = ppx1;
            zfcs.px = ppz0;
        }

        /// <summary>
        /// Reducing tolerant equality: each result is the OR of several comparisons between one
        /// fixed left element and consecutive right elements read downward. The left cursor does
        /// not move inside a pass and advances only by inc3 between passes. The result cursor steps
        /// down by one per result.
        /// </summary>
        internal static void ScexFn348(ScexState state)
        {
            Apl? apl = state.Apl;
            double qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            int ppx0 = lfcs.px,
                ppx1 = rfcs.px,
                ppz0 = zfcs.px,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3 = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l0 = lfcs.b;
            double[] r0 = rfcs.d;
            BoolArray z0 = zfcs.b;
            bool b0;
            double l, r;
            bool t;
            bool t2;
            int i3, i2;

            ref bool inuse = ref state.ipfnR;

            for (i2 = state.pcount2; i2 > 0; i2--, ppx0 += inc3,
                     ppx1 += inc3r, ppz0 += inc2z)
            {
                // ppx0 is absent from the for-clause, so every comparison in a pass reuses the
                // same left element.
                for (i3 = state.pcount1; i3 > 0; i3--, ppz0--)
                {
                    // The first pair is compared before the do loop, so each result covers at
                    // least two right elements.
                    l = l0[ppx0].ToDouble();
                    r = r0[ppx1];
                    ppx1--;

                    inuse = true;
                    t = Num.qctcomp(l, r, qct) == 0;
                    // The do…while body runs once when pcount0 is 1 or less and pcount0 times
                    // otherwise, so a result reads 1 + max(pcount0, 1) right elements. With
                    // pcount0 = 3 and the right cursor at 10, it reads 10, 9, 8, 7 and leaves the
                    // cursor at 6 before inc2 is added.
                    int j = state.pcount0;
                    do
                    {
                        // b0 keeps the OR so far; the new comparison is ORed into it, so t becomes
                        // true as soon as any pair compares equal and stays true.
                        b0 = t;
                        l = l0[ppx0].ToDouble();
                        r = r0[ppx1];
                        ppx1--;
                        inuse = true;
                        t = Num.qctcomp(l, r, qct) == 0;
                        t2 = b0;
                        // inuse is cleared after each comparison in the group, so after a
                        // completed result it is false, unlike in the elementwise kernels.
                        inuse = false;
                        t = t | t2;
                    } while (--j > 0);

                    z0[ppz0] = t;
                    if (apl.DATTN())
                        return;
                    // With pcount0 = 3, an inc2 of 4 gives a net move of 0 per result (10 down to
                    // 6, then back to 10), so every result rereads the same four right elements.
                    ppx1 += inc2;
                }
            }

            lfcs.px = ppx0;
            rfcs.px = ppx1;
            zfcs.px = ppz0;
        }

        /// <summary>
        /// Elementwise tolerant equality where the right and result cursors move by inc1 + 1 per
        /// element instead of down by one; the left cursor still steps down by one.
        /// </summary>
        internal static void ScexFn349(ScexState state)
        {
            Apl? apl = state.Apl;
            double qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            // inc1r and inc1z are inc1 + 1: inc1 = −2 gives a step of −1, inc1 = −1 holds the
            // cursor in place, and inc1 = 2 steps forward by three.
            int ppx0 = lfcs.px,
                ppx1 = rfcs.px,
                ppz0 = zfcs.px,
                inc1r = rfcs.inc1 + 1,
                inc1z = zfcs.inc1 + 1,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3 = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l0 = lfcs.b;
            double[] r0 = rfcs.d;
            BoolArray z0 = zfcs.b;
            double l, r;
            bool t;
            int i3, i2;

            ref bool inuse = ref state.ipfnR;

            for (i2 = state.pcount2; i2 > 0; i2--, ppx0 += inc3,
                     ppx1 += inc3r, ppz0 += inc2z)
            {
                // Per element the right cursor moves inc1r + inc2 in total; with inc1 = 0 and inc2
                // = 0 it walks forward by one while the left walks back by one.
                for (i3 = state.pcount1; i3 > 0; i3--, ppx0--, ppx1 += inc1r, ppz0 += inc1z)
                {
                    l = l0[ppx0].ToDouble();
                    r = r0[ppx1];
                    inuse = true;
                    t = Num.qctcomp(l, r, qct) == 0;
                    z0[ppz0] = t;
                    if (apl.DATTN())
                        return;
                    // Added after the read, so the first element of each pass is read at the
                    // cursor's incoming position.
                    ppx1 += inc2;
                }
            }

            lfcs.px = ppx0;
            rfcs.px = ppx1;
            zfcs.px = ppz0;
        }

        /// <summary>
        /// Reducing tolerant equality in which each right read and each result write move by inc1 +
        /// 1. The left element is fixed for all reads of a pass.
        /// </summary>
        internal static void ScexFn350(ScexState state)
        {
            Apl? apl = state.Apl;
            double qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            int ppx0 = lfcs.px,
                ppx1 = rfcs.px,
                ppz0 = zfcs.px,
                inc1r = rfcs.inc1 + 1,
                inc1z = zfcs.inc1 + 1,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3 = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l0 = lfcs.b;
            double[] r0 = rfcs.d;
            BoolArray z0 = zfcs.b;
            bool b0;
            double l, r;
            bool t;
            bool t2;
            int i3, i2;

            ref bool inuse = ref state.ipfnR;

            for (i2 = state.pcount2; i2 > 0; i2--, ppx0 += inc3,
                     ppx1 += inc3r, ppz0 += inc2z)
            {
                for (i3 = state.pcount1; i3 > 0; i3--, ppz0 += inc1z)
                {
                    l = l0[ppx0].ToDouble();
                    r = r0[ppx1];
                    // Every read in the group, this first one included, advances by inc1r. With
                    // inc1 = 1, pcount0 = 2 and the right cursor at 0, one result reads indices 0,
                    // 2 and 4 and leaves the cursor at 6 before inc2 is added.
                    ppx1 += inc1r;

                    inuse = true;
                    t = Num.qctcomp(l, r, qct) == 0;
                    // Same count rule as the downward reducing kernel: at least one extra read
                    // happens even when pcount0 is zero.
                    int j = state.pcount0;
                    do
                    {
                        b0 = t;
                        l = l0[ppx0].ToDouble();
                        r = r0[ppx1];
                        ppx1 += inc1r;
                        inuse = true;
                        t = Num.qctcomp(l, r, qct) == 0;
                        t2 = b0;
                        inuse = false;
                        t = t | t2;
                    } while (--j > 0);

                    // The stored value is true if any pair in the group was equal within qct.
                    z0[ppz0] = t;
                    if (apl.DATTN())
                        return;
                    ppx1 += inc2;
                }
            }

            lfcs.px = ppx0;
            rfcs.px = ppx1;
            zfcs.px = ppz0;
        }

        /// <summary>
        /// Elementwise exclusive-or of two boolean operands, true exactly where left and right
        /// differ. Cursors move down by one, and the right cursor's net step per element is inc2 −
        /// 1. No tolerance is read, since bool values compare exactly.
        /// </summary>
        internal static void ScexFn351(ScexState state)
        {
            Apl? apl = state.Apl;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            int ppl = lfcs.px,
                ppr = rfcs.px,
                ppz = zfcs.px,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3l = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l = lfcs.b;
            BoolArray r = rfcs.b;
            BoolArray z = zfcs.b;
            bool l0, r0, t;
            int i3, i2;

            ref bool inuse = ref state.ipfnR;

            for (i2 = state.pcount2; i2 > 0; i2--, ppl += inc3l, ppr += inc3r, ppz += inc2z)
            {
                for (i3 = state.pcount1; i3 > 0; i3--, ppl--, ppr--, ppz--)
                {
                    l0 = l[ppl];
                    r0 = r[ppr];
                    inuse = true;
                    // XOR gives true for (false, true) and (true, false) and false for matching
                    // pairs.
                    t = (l0 ^ r0);
                    z[ppz] = t;
                    // An attention exit here also skips the px write-back, leaving all three
                    // cursors at their entry values.
                    if (apl.DATTN())
                        return;
                    ppr += inc2;
                }
            }

            lfcs.px = ppl;
            rfcs.px = ppr;
            zfcs.px = ppz;
        }

        /// <summary>
        /// Reducing exclusive-or: each result ORs the XOR of one fixed left bit with 1 +
        /// max(pcount0, 1) consecutive right bits read downward. It is true if any right bit in the
        /// group differs from the left bit, and false only when all of them equal it.
        /// </summary>
        internal static void ScexFn352(ScexState state)
        {
            Apl? apl = state.Apl;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            int ppl = lfcs.px,
                ppr = rfcs.px,
                ppz = zfcs.px,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3l = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l = lfcs.b;
            BoolArray r = rfcs.b;
            BoolArray z = zfcs.b;
            bool b0;
            bool l0, r0, t;
            bool t2;
            int i3, i2;

            ref bool inuse = ref state.ipfnR;

            for (i2 = state.pcount2; i2 > 0; i2--, ppl += inc3l, ppr += inc3r, ppz += inc2z)
            {
                for (i3 = state.pcount1; i3 > 0; i3--, ppz--)
                {
                    l0 = l[ppl];
                    r0 = r[ppr];
                    // Only the right cursor moves per read; ppl stays fixed until the outer step
                    // adds inc3l.
                    ppr--;
                    inuse = true;
                    t = (l0 ^ r0);

                    int j = state.pcount0;
                    do
                    {
                        b0 = t;
                        l0 = l[ppl];
                        r0 = r[ppr];
                        ppr--;
                        inuse = true;
                        t = (l0 ^ r0);
                        t2 = b0;
                        inuse = false;
                        // Once t is true it stays true for the rest of the group, because each
                        // step ORs in the previous value.
                        t = t | t2;
                    } while (--j > 0);

                    z[ppz] = t;
                    if (apl.DATTN())
                        return;
                    // inc2 is added once per result, after all the group's decrements.
                    ppr += inc2;
                }
            }

            lfcs.px = ppl;
            rfcs.px = ppr;
            zfcs.px = ppz;
        }

        /// <summary>
        /// Elementwise exclusive-or in which the right and result cursors stride by inc1 + 1 and
        /// the left cursor steps down by one; the right cursor also adds inc2 after each element.
        /// </summary>
        internal static void ScexFn353(ScexState state)
        {
            Apl? apl = state.Apl;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            int ppl = lfcs.px,
                ppr = rfcs.px,
                ppz = zfcs.px,
                inc1r = rfcs.inc1 + 1,
                inc1z = zfcs.inc1 + 1,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3l = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l = lfcs.b;
            BoolArray r = rfcs.b;
            BoolArray z = zfcs.b;
            bool l0, r0, t;
            int i3, i2;

            ref bool inuse = ref state.ipfnR;

            for (i2 = state.pcount2; i2 > 0; i2--, ppl += inc3l, ppr += inc3r, ppz += inc2z)
            {
                // Example: inc1 = 0, inc2 = 1, right cursor at 0. Three elements read indices 0, 2
                // and 4, since each element moves the cursor by inc1r + inc2 = 2.
                for (i3 = state.pcount1; i3 > 0; i3--, ppl--, ppr += inc1r, ppz += inc1z)
                {
                    l0 = l[ppl];
                    r0 = r[ppr];
                    inuse = true;
                    t = (l0 ^ r0);
                    z[ppz] = t;
                    if (apl.DATTN())
                        return;
                    ppr += inc2;
                }
            }

            lfcs.px = ppl;
            rfcs.px = ppr;
            zfcs.px = ppz;
        }

        /// <summary>
        /// Reducing exclusive-or with right reads and result writes striding by inc1 + 1. The left
        /// bit is fixed for each pass, and the OR covers every right bit read for one result.
        /// </summary>
        internal static void ScexFn354(ScexState state)
        {
            Apl? apl = state.Apl;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            int ppl = lfcs.px,
                ppr = rfcs.px,
                ppz = zfcs.px,
                inc1r = rfcs.inc1 + 1,
                inc1z = zfcs.inc1 + 1,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3l = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l = lfcs.b;
            BoolArray r = rfcs.b;
            BoolArray z = zfcs.b;
            bool b0;
            bool l0, r0, t;
            bool t2;
            int i3, i2;

            ref bool inuse = ref state.ipfnR;

            for (i2 = state.pcount2; i2 > 0; i2--, ppl += inc3l, ppr += inc3r, ppz += inc2z)
            {
                for (i3 = state.pcount1; i3 > 0; i3--, ppz += inc1z)
                {
                    l0 = l[ppl];
                    r0 = r[ppr];
                    // All right reads for one result are inc1r apart; inc2 is added once the group
                    // is done.
                    ppr += inc1r;
                    inuse = true;
                    t = (l0 ^ r0);

                    int j = state.pcount0;
                    do
                    {
                        b0 = t;
                        l0 = l[ppl];
                        r0 = r[ppr];
                        ppr += inc1r;
                        inuse = true;
                        t = (l0 ^ r0);
                        t2 = b0;
                        inuse = false;
                        t = t | t2;
                    } while (--j > 0);

                    // After this store the for-clause moves ppz by inc1z, so consecutive results
                    // are inc1 + 1 apart.
                    z[ppz] = t;
                    if (apl.DATTN())
                        return;
                    ppr += inc2;
                }
            }

            lfcs.px = ppl;
            rfcs.px = ppr;
            zfcs.px = ppz;
        }

        // ≠ integer
        internal static void ScexFn355(ScexState state)
        {
            // Elementwise inequality of a boolean left element, converted with ToInt, against an
            // int right element. The test is exact integer equality negated, with no tolerance;
            // cursor movement matches the down-by-one elementwise kernels.
            Apl? apl = state.Apl;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            int ppl = lfcs.px,
                ppr = rfcs.px,
                ppz = zfcs.px,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3l = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l = lfcs.b;
            int[] r = rfcs.i;
            BoolArray z = zfcs.b;
            int l0, r0;
            bool t;
            int i3, i2;

            ref bool inuse = ref state.ipfnR;

            for (i2 = state.pcount2; i2 > 0; i2--, ppl += inc3l, ppr += inc3r, ppz += inc2z)
            {
                for (i3 = state.pcount1; i3 > 0; i3--, ppl--, ppr--, ppz--)
                {
                    // Both sides are compared as int; t is true only when they differ.
                    l0 = l[ppl].ToInt();
                    r0 = r[ppr];
                    inuse = true;
                    t = !(l0 == r0);
                    z[ppz] = t;
                    if (apl.DATTN())
                        return;
                    // The net right movement per element is inc2 − 1, so inc2 = 1 compares a
                    // single right integer with every left element of the pass.
                    ppr += inc2;
                }
            }

            lfcs.px = ppl;
            rfcs.px = ppr;
            zfcs.px = ppz;
        }

        /// <summary>
        /// Reducing integer inequality: a result is true if the fixed left value differs from any
        /// of the 1 + max(pcount0, 1) right integers read downward from the right cursor.
        /// </summary>
        internal static void ScexFn356(ScexState state)
        {
            Apl? apl = state.Apl;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            int ppl = lfcs.px,
                ppr = rfcs.px,
                ppz = zfcs.px,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3l = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l = lfcs.b;
            int[] r = rfcs.i;
            BoolArray z = zfcs.b;
            bool b0;
            int l0, r0;
            bool t;
            bool t2;
            int i3, i2;

            ref bool inuse = ref state.ipfnR;

            for (i2 = state.pcount2; i2 > 0; i2--, ppl += inc3l, ppr += inc3r, ppz += inc2z)
            {
                for (i3 = state.pcount1; i3 > 0; i3--, ppz--)
                {
                    l0 = l[ppl].ToInt();
                    r0 = r[ppr];
                    ppr--;
                    inuse = true;
                    t = !(l0 == r0);

                    // Example: ToInt gives 1 for the left element, pcount0 = 2, and the right
                    // values read are 1, 1, 0. The comparisons yield false, false, true, so the
                    // stored result is true.
                    int j = state.pcount0;
                    do
                    {
                        b0 = t;
                        l0 = l[ppl].ToInt();
                        r0 = r[ppr];
                        ppr--;
                        inuse = true;
                        t = !(l0 == r0);
                        t2 = b0;
                        inuse = false;
                        // The previous OR, held in t2, is merged with the latest comparison.
                        t = t | t2;
                    } while (--j > 0);

                    z[ppz] = t;
                    if (apl.DATTN())
                        return;
                    // The right cursor has already moved down once per read, so inc2 is applied on
                    // top of that total.
                    ppr += inc2;
                }
            }

            lfcs.px = ppl;
            rfcs.px = ppr;
            zfcs.px = ppz;
        }

        /// <summary>
        /// Elementwise integer inequality in which the right and result cursors stride by inc1 + 1
        /// and the left cursor steps down by one.
        /// </summary>
        internal static void ScexFn357(ScexState state)
        {
            Apl? apl = state.Apl;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            int ppl = lfcs.px,
                ppr = rfcs.px,
                ppz = zfcs.px,
                inc1r = rfcs.inc1 + 1,
                inc1z = zfcs.inc1 + 1,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3l = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l = lfcs.b;
            int[] r = rfcs.i;
            BoolArray z = zfcs.b;
            int l0, r0;
            bool t;
            int i3, i2;

            ref bool inuse = ref state.ipfnR;

            for (i2 = state.pcount2; i2 > 0; i2--, ppl += inc3l, ppr += inc3r, ppz += inc2z)
            {
                // Per element the right cursor moves inc1r + inc2 and the result cursor inc1z,
                // while the left cursor ignores inc1 and moves by −1.
                for (i3 = state.pcount1; i3 > 0; i3--, ppl--, ppr += inc1r, ppz += inc1z)
                {
                    l0 = l[ppl].ToInt();
                    r0 = r[ppr];
                    inuse = true;
                    t = !(l0 == r0);
                    z[ppz] = t;
                    if (apl.DATTN())
                        return;
                    ppr += inc2;
                }
            }

            lfcs.px = ppl;
            rfcs.px = ppr;
            zfcs.px = ppz;
        }

        /// <summary>
        /// Reducing integer inequality with inc1 + 1 strides for right reads and result writes. The
        /// left value is reread from the same index for every comparison in a pass.
        /// </summary>
        internal static void ScexFn358(ScexState state)
        {
            Apl? apl = state.Apl;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            int ppl = lfcs.px,
                ppr = rfcs.px,
                ppz = zfcs.px,
                inc1r = rfcs.inc1 + 1,
                inc1z = zfcs.inc1 + 1,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3l = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l = lfcs.b;
            int[] r = rfcs.i;
            BoolArray z = zfcs.b;
            bool b0;
            int l0, r0;
            bool t;
            bool t2;
            int i3, i2;

            ref bool inuse = ref state.ipfnR;

            for (i2 = state.pcount2; i2 > 0; i2--, ppl += inc3l, ppr += inc3r, ppz += inc2z)
            {
                for (i3 = state.pcount1; i3 > 0; i3--, ppz += inc1z)
                {
                    l0 = l[ppl].ToInt();
                    r0 = r[ppr];
                    // Each of the 1 + max(pcount0, 1) reads for a result advances the right cursor
                    // by inc1r.
                    ppr += inc1r;
                    inuse = true;
                    t = !(l0 == r0);

                    int j = state.pcount0;
                    do
                    {
                        b0 = t;
                        l0 = l[ppl].ToInt();
                        r0 = r[ppr];
                        ppr += inc1r;
                        inuse = true;
                        t = !(l0 == r0);
                        t2 = b0;
                        inuse = false;
                        t = t | t2;
                    } while (--j > 0);

                    // The group's OR is stored, then attention is checked before inc2 and the
                    // inc1z step are applied.
                    z[ppz] = t;
                    if (apl.DATTN())
                        return;
                    ppr += inc2;
                }
            }

            lfcs.px = ppl;
            rfcs.px = ppr;
            zfcs.px = ppz;
        }

        // ≠ floating point
        internal static void ScexFn359(ScexState state)
        {
            // Elementwise tolerant inequality: true where Num.qctcomp returns nonzero for the left
            // value as a double and the right double. Values within QuadCT of each other count as
            // equal and give false. Cursors step down by one, with the right cursor's net step
            // inc2 − 1.
            Apl? apl = state.Apl;
            double qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            int ppx0 = lfcs.px,
                ppx1 = rfcs.px,
                ppz0 = zfcs.px,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3 = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l0 = lfcs.b;
            double[] r0 = rfcs.d;
            BoolArray z0 = zfcs.b;
            double l, r;
            bool t;
            int i3, i2;

            ref bool inuse = ref state.ipfnR;

            for (i2 = state.pcount2; i2 > 0; i2--, ppx0 += inc3,
                     ppx1 += inc3r, ppz0 += inc2z)
            {
                for (i3 = state.pcount1; i3 > 0; i3--, ppx0--, ppx1--, ppz0--)
                {
                    l = l0[ppx0].ToDouble();
                    r = r0[ppx1];
                    inuse = true;
                    // The negation of the tolerant equality test, so for the same operands and
                    // tolerance this is the complement of the equality kernel's result.
                    t = Num.qctcomp(l, r, qct) != 0;
                    z0[ppz0] = t;
                    if (apl.DATTN())
                        return;
                    ppx1 += inc2;
                }
            }

            lfcs.px = ppx0;
            rfcs.px = ppx1;
            zfcs.px = ppz0;
        }

        /// <summary>
        /// Reducing tolerant inequality: a result is true if the fixed left value differs beyond
        /// tolerance from any right value in the group read downward. It is false only when every
        /// value in the group is tolerantly equal to it.
        /// </summary>
        internal static void ScexFn360(ScexState state)
        {
            Apl? apl = state.Apl;
            double qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            int ppx0 = lfcs.px,
                ppx1 = rfcs.px,
                ppz0 = zfcs.px,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3 = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l0 = lfcs.b;
            double[] r0 = rfcs.d;
            BoolArray z0 = zfcs.b;
            bool b0;
            double l, r;
            bool t;
            bool t2;
            int i3, i2;

            ref bool inuse = ref state.ipfnR;

            for (i2 = state.pcount2; i2 > 0; i2--, ppx0 += inc3,
                     ppx1 += inc3r, ppz0 += inc2z)
            {
                for (i3 = state.pcount1; i3 > 0; i3--, ppz0--)
                {
                    l = l0[ppx0].ToDouble();
                    r = r0[ppx1];
                    ppx1--;

                    inuse = true;
                    t = Num.qctcomp(l, r, qct) != 0;
                    // Because of the do…while, pcount0 = 0 still reads two right values for each
                    // result.
                    int j = state.pcount0;
                    do
                    {
                        b0 = t;
                        l = l0[ppx0].ToDouble();
                        r = r0[ppx1];
                        ppx1--;
                        inuse = true;
                        t = Num.qctcomp(l, r, qct) != 0;
                        t2 = b0;
                        inuse = false;
                        t = t | t2;
                    } while (--j > 0);

                    z0[ppz0] = t;
                    if (apl.DATTN())
                        return;
                    ppx1 += inc2;
                }
            }

            lfcs.px = ppx0;
            rfcs.px = ppx1;
            zfcs.px = ppz0;
        }

        /// <summary>
        /// Elementwise tolerant inequality with right and result cursors striding by inc1 + 1 and
        /// the left cursor stepping down by one.
        /// </summary>
        internal static void ScexFn361(ScexState state)
        {
            Apl? apl = state.Apl;
            double qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            int ppx0 = lfcs.px,
                ppx1 = rfcs.px,
                ppz0 = zfcs.px,
                inc1r = rfcs.inc1 + 1,
                inc1z = zfcs.inc1 + 1,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3 = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l0 = lfcs.b;
            double[] r0 = rfcs.d;
            BoolArray z0 = zfcs.b;
            double l, r;
            bool t;
            int i3, i2;

            ref bool inuse = ref state.ipfnR;

            for (i2 = state.pcount2; i2 > 0; i2--, ppx0 += inc3,
                     ppx1 += inc3r, ppz0 += inc2z)
            {
                // With inc1 = −1 both inc1r and inc1z are zero, so only inc2 moves the right
                // cursor and every result of the pass lands on the same z index.
                for (i3 = state.pcount1; i3 > 0; i3--, ppx0--, ppx1 += inc1r, ppz0 += inc1z)
                {
                    l = l0[ppx0].ToDouble();
                    r = r0[ppx1];
                    inuse = true;
                    t = Num.qctcomp(l, r, qct) != 0;
                    z0[ppz0] = t;
                    if (apl.DATTN())
                        return;
                    ppx1 += inc2;
                }
            }

            lfcs.px = ppx0;
            rfcs.px = ppx1;
            zfcs.px = ppz0;
        }

        /// <summary>
        /// Reducing tolerant inequality with inc1 + 1 strides for right reads and result writes and
        /// a fixed left value per pass.
        /// </summary>
        internal static void ScexFn362(ScexState state)
        {
            Apl? apl = state.Apl;
            double qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            int ppx0 = lfcs.px,
                ppx1 = rfcs.px,
                ppz0 = zfcs.px,
                inc1r = rfcs.inc1 + 1,
                inc1z = zfcs.inc1 + 1,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3 = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l0 = lfcs.b;
            double[] r0 = rfcs.d;
            BoolArray z0 = zfcs.b;
            bool b0;
            double l, r;
            bool t;
            bool t2;
            int i3, i2;

            ref bool inuse = ref state.ipfnR;

            for (i2 = state.pcount2; i2 > 0; i2--, ppx0 += inc3,
                     ppx1 += inc3r, ppz0 += inc2z)
            {
                for (i3 = state.pcount1; i3 > 0; i3--, ppz0 += inc1z)
                {
                    l = l0[ppx0].ToDouble();
                    r = r0[ppx1];
                    // Strided reads: the group for one result spans indices ppx1, ppx1 + inc1r,
                    // and so on, before inc2 is added.
                    ppx1 += inc1r;

                    inuse = true;
                    t = Num.qctcomp(l, r, qct) != 0;
                    int j = state.pcount0;
                    do
                    {
                        b0 = t;
                        l = l0[ppx0].ToDouble();
                        r = r0[ppx1];
                        ppx1 += inc1r;
                        inuse = true;
                        t = Num.qctcomp(l, r, qct) != 0;
                        t2 = b0;
                        inuse = false;
                        t = t | t2;
                    } while (--j > 0);

                    // True if any comparison in the group found a difference beyond qct.
                    z0[ppz0] = t;
                    if (apl.DATTN())
                        return;
                    ppx1 += inc2;
                }
            }

            lfcs.px = ppx0;
            rfcs.px = ppx1;
            zfcs.px = ppz0;
        }

        // < boolean
        internal static void ScexFn363(ScexState state)
        {
            // Elementwise boolean less-than computed as !l & r: true only for left false and right
            // true, and false for the other three pairs. Cursors step down by one, and the right
            // cursor's net step per element is inc2 − 1.
            Apl? apl = state.Apl;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            int ppl = lfcs.px,
                ppr = rfcs.px,
                ppz = zfcs.px,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3l = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l = lfcs.b;
            BoolArray r = rfcs.b;
            BoolArray z = zfcs.b;
            bool l0, r0, t;
            int i3, i2;

            ref bool inuse = ref state.ipfnR;

            for (i2 = state.pcount2; i2 > 0; i2--, ppl += inc3l, ppr += inc3r, ppz += inc2z)
            {
                for (i3 = state.pcount1; i3 > 0; i3--, ppl--, ppr--, ppz--)
                {
                    l0 = l[ppl];
                    r0 = r[ppr];
                    inuse = true;
                    // Non-short-circuit & on bool; both operands are already read, so the result
                    // depends only on the two bits.
                    t = (!l0 & r0);
                    z[ppz] = t;
                    if (apl.DATTN())
                        return;
                    ppr += inc2;
                }
            }

            lfcs.px = ppl;
            rfcs.px = ppr;
            zfcs.px = ppz;
        }

        /// <summary>
        /// Reducing less-than: a result is true if any right bit in the group is true while the
        /// fixed left bit is false. When the left bit is true, every term is false and so is the
        /// result.
        /// </summary>
        internal static void ScexFn364(ScexState state)
        {
            Apl? apl = state.Apl;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            int ppl = lfcs.px,
                ppr = rfcs.px,
                ppz = zfcs.px,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3l = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l = lfcs.b;
            BoolArray r = rfcs.b;
            BoolArray z = zfcs.b;
            bool b0;
            bool l0, r0, t;
            bool t2;
            int i3, i2;

            ref bool inuse = ref state.ipfnR;

            for (i2 = state.pcount2; i2 > 0; i2--, ppl += inc3l, ppr += inc3r, ppz += inc2z)
            {
                for (i3 = state.pcount1; i3 > 0; i3--, ppz--)
                {
                    l0 = l[ppl];
                    r0 = r[ppr];
                    // The left index ppl is not decremented inside the pass, so !l0 has the same
                    // value for every read of the group.
                    ppr--;
                    inuse = true;
                    t = (!l0 & r0);

                    int j = state.pcount0;
                    do
                    {
                        b0 = t;
                        l0 = l[ppl];
                        r0 = r[ppr];
                        ppr--;
                        inuse = true;
                        t = (!l0 & r0);
                        t2 = b0;
                        inuse = false;
                        // OR with the running value; the group's result is true once any right bit
                        // is true against a false left bit.
                        t = t | t2;
                    } while (--j > 0);

                    z[ppz] = t;
                    if (apl.DATTN())
                        return;
                    ppr += inc2;
                }
            }

            lfcs.px = ppl;
            rfcs.px = ppr;
            zfcs.px = ppz;
        }

        /// <summary>
        /// Elementwise less-than in which the right and result cursors stride by inc1 + 1 and the
        /// left cursor steps down by one.
        /// </summary>
        internal static void ScexFn365(ScexState state)
        {
            Apl? apl = state.Apl;
            ScexFcs lfcs = state.lfcs,
                rfcs = state.rfcs,
                zfcs = state.zfcs;
            int ppl = lfcs.px,
                ppr = rfcs.px,
                ppz = zfcs.px,
                inc1r = rfcs.inc1 + 1,
                inc1z = zfcs.inc1 + 1,
                inc2 = rfcs.inc2,
                inc2z = zfcs.inc2,
                inc3l = lfcs.inc3,
                inc3r = rfcs.inc3;
            BoolArray l = lfcs.b;
            BoolArray r = rfcs.b;
            BoolArray z = zfcs.b;
            bool l0, r0, t;
            int i3, i2;

            ref bool inuse = ref state.ipfnR;

            for (i2 = state.pcount2; i2 > 0; i2--, ppl += inc3l, ppr += inc3r, ppz += inc2z)
            {
                // Per element the right cursor moves inc1r + inc2 and the result cursor inc1z, as
                // in the other strided elementwise kernels.
                for (i3 = state.pcount1; i3 > 0; i3--, ppl--, ppr += inc1r, ppz += inc1z)
                {
                    l0 = l[ppl];
                    r0 = r[ppr];
                    inuse = true;
                    t = (!l0 & r0);
                    z[ppz] = t;
                    if (apl.DATTN())
                        return;
                    ppr += inc2;
                }
            }

            // Written back only after every element was stored; an attention return leaves the
            // entry px values in place.
            lfcs.px = ppl;
            rfcs.px = ppr;
            zfcs.px = ppz;
        }
    }
}
