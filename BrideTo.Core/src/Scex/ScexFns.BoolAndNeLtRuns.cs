/*
 * Reduces runs of element-wise comparisons to single result bits. Each method reads a boolean left
 * operand and a boolean, int or double right operand, and tests each pair with a not-equal or
 * less-than test (for doubles through Num.qctcomp with apl.QuadCT). It ANDs each run of test
 * results into one bit of zfcs.b. Positions and strides come from the three ScexFcs descriptors
 * held in ScexState, and the counts pcount0, pcount1 and pcount2 there set the run length, the
 * results per row and the number of rows. The methods differ only in element type, in the test,
 * and in whether the right index stays put, falls by one or jumps by a stride during a run. The
 * caller sets pointers and counts before the call, and the advanced pointers are written back at
 * the end so a later call can continue, except after apl.DATTN reports true, which returns early
 * without storing them.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
    public partial class ScexFns
    {
        /// <summary>
        /// ANDs the inequality of two boolean operands over each run. The left and right indices
        /// both fall by one per element, and each result bit is stored at an output index that also
        /// falls by one.
        /// </summary>
        internal static void ScexFn421(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            // Local working copies of the three positions; they go back into the descriptors only
            // after every loop has finished.
            int px0 = lfcs.px;
            int px1 = rfcs.px;
            int px2 = zfcs.px;
            // inc2 values are added after each result and inc3 values after each row. The left
            // operand has no per-result adjustment, so its index keeps falling by one per element
            // across a whole row.
            int inc21 = rfcs.inc2;
            int inc22 = zfcs.inc2;
            int inc31 = lfcs.inc3;
            int inc32 = rfcs.inc3;
            BoolArray F0 = lfcs.b;
            BoolArray F1 = rfcs.b;
            BoolArray FZ = zfcs.b;
            bool bx0, bx1, ipfnL;
            int pcount0, pcount1, pcount2;

            // ipfnR aliases state.ipfnR, so every assignment below lands directly in the shared
            // state rather than in a local copy. After each completed reduction step it holds
            // false.
            ref bool ipfnR = ref state.ipfnR;

            pcount2 = state.pcount2;
            // A pcount2 or pcount1 of zero or less skips all work, and the pointers are then
            // written back unchanged.
            while (0 < pcount2)
            {
                pcount1 = state.pcount1;
                while (0 < pcount1)
                {
                    // The first element of the run seeds the accumulator. The post-decrement moves
                    // toward lower indices, so a run is read from its highest index downward.
                    bx0 = F0[px0--];
                    bx1 = F1[px1--];
                    ipfnR = true;
                    // XOR of two booleans is true exactly when they differ, which gives the
                    // not-equal test.
                    ipfnL = bx0 ^ bx1;
                    pcount0 = state.pcount0;
                    // A do-while runs its body at least once, so a run consumes pcount0 + 1
                    // elements when pcount0 is one or more, and still two elements when it is zero
                    // or negative. Example: px0 = 5 with pcount0 = 2 reads left indices 5, 4 and 3
                    // and leaves px0 at 2 for the next run.
                    do
                    {
                        // Holds the result accumulated so far; ANDing it with the new test keeps
                        // the result true only while every pair in the run differs.
                        bool ipfnL0 = ipfnL;
                        bx0 = F0[px0--];
                        bx1 = F1[px1--];
                        ipfnR = true;
                        ipfnL = bx0 ^ bx1;
                        bool bx2 = ipfnL;
                        bool bx3 = ipfnL0;
                        ipfnR = false;
                        // Example: left bits 1,0,1 against right bits 0,1,1 give tests true, true,
                        // false, so the run stores false.
                        ipfnL = bx2 & bx3;
                    } while (0 < --pcount0);
                    // Stores one result bit per run, then moves the output index down one place.
                    FZ[px2--] = ipfnL;
                    // Checked once per stored result. Returning here skips the write-back, so
                    // lfcs, rfcs and zfcs keep their entry positions while FZ already holds the
                    // bits written so far.
                    if (apl.DATTN())
                    {
                        return;
                    }
                    // The right index has already dropped by the run length; inc21 is added on top
                    // of that before the next run.
                    px1 += inc21;
                    --pcount1;
                }
                // At each row end every index gets its own row increment, and the counters restart
                // from state for the next row.
                px0 += inc31;
                px1 += inc32;
                px2 += inc22;
                --pcount2;
            }
            // Stores the advanced positions so a following call continues from where this one
            // stopped.
            lfcs.px = px0;
            rfcs.px = px1;
            zfcs.px = px2;
        }

        /// <summary>
        /// Uses the same inequality reduction as ScexFn421, except that the right index and the
        /// output index move by a stride instead of falling by one.
        /// </summary>
        internal static void ScexFn422(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int px0 = lfcs.px;
            int px1 = rfcs.px;
            int px2 = zfcs.px;
            // Each stride is the descriptor's inc1 plus one. For example, an inc1 of 2 steps the
            // index by 3, and an inc1 of -1 gives a step of 0.
            int inc11 = rfcs.inc1 + 1;
            int inc12 = zfcs.inc1 + 1;
            int inc21 = rfcs.inc2;
            int inc22 = zfcs.inc2;
            int inc31 = lfcs.inc3;
            int inc32 = rfcs.inc3;
            BoolArray F0 = lfcs.b;
            BoolArray F1 = rfcs.b;
            BoolArray FZ = zfcs.b;
            bool bx0, bx1, ipfnL;
            int pcount0, pcount1, pcount2;

            ref bool ipfnR = ref state.ipfnR;

            pcount2 = state.pcount2;
            while (0 < pcount2)
            {
                pcount1 = state.pcount1;
                while (0 < pcount1)
                {
                    bx0 = F0[px0--];
                    // The right element is read before the stride is added, so the first read is
                    // at rfcs.px itself.
                    bx1 = F1[px1];
                    px1 += inc11;
                    ipfnR = true;
                    ipfnL = bx0 ^ bx1;
                    pcount0 = state.pcount0;
                    do
                    {
                        bool ipfnL0 = ipfnL;
                        bx0 = F0[px0--];
                        bx1 = F1[px1];
                        px1 += inc11;
                        ipfnR = true;
                        ipfnL = bx0 ^ bx1;
                        bool bx2 = ipfnL;
                        bool bx3 = ipfnL0;
                        ipfnR = false;
                        ipfnL = bx2 & bx3;
                    } while (0 < --pcount0);
                    // After the store the output index moves by inc12 rather than down by one as
                    // in ScexFn421.
                    FZ[px2] = ipfnL;
                    px2 += inc12;
                    // An early return leaves every descriptor position at its entry value.
                    if (apl.DATTN())
                    {
                        return;
                    }
                    // inc21 is added after the pcount0 + 1 strides already taken during the run.
                    px1 += inc21;
                    --pcount1;
                }
                px0 += inc31;
                px1 += inc32;
                px2 += inc22;
                --pcount2;
            }
            lfcs.px = px0;
            rfcs.px = px1;
            zfcs.px = px2;
        }

        /// <summary>
        /// Compares a boolean left operand with an int right operand and is true where the
        /// converted left value differs from the right value. The right index stays fixed for a
        /// whole run, so one right element is compared with every left element of that run.
        /// </summary>
        internal static void ScexFn423(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int px0 = lfcs.px;
            int px1 = rfcs.px;
            int px2 = zfcs.px;
            int inc21 = rfcs.inc2;
            int inc22 = zfcs.inc2;
            int inc31 = lfcs.inc3;
            int inc32 = rfcs.inc3;
            BoolArray F0 = lfcs.b;
            int[] F1 = rfcs.i;
            BoolArray FZ = zfcs.b;
            bool B_I;
            int blt00;
            bool ipfnL;
            int pcount0, pcount1, pcount2;

            ref bool ipfnR = ref state.ipfnR;

            pcount2 = state.pcount2;
            while (0 < pcount2)
            {
                pcount1 = state.pcount1;
                while (0 < pcount1)
                {
                    // Prim.ToInt turns the left bit into an int so it can be compared with the int
                    // right operand.
                    blt00 = Prim.ToInt(F0[px0--]);
                    B_I = blt00 == F1[px1];
                    ipfnR = true;
                    // Negating the equality gives the not-equal test that seeds the run.
                    ipfnL = !B_I;
                    pcount0 = state.pcount0;
                    do
                    {
                        bool ipfnL0 = ipfnL;
                        blt00 = Prim.ToInt(F0[px0--]);
                        // px1 does not change inside the run, so every left element is tested
                        // against the same F1[px1].
                        B_I = blt00 == F1[px1];
                        ipfnR = true;
                        ipfnL = !B_I;
                        bool bx2_2 = ipfnL;
                        bool ipfnL2 = ipfnL0;
                        ipfnR = false;
                        ipfnL = bx2_2 & ipfnL2;
                    } while (0 < --pcount0);
                    FZ[px2--] = ipfnL;
                    if (apl.DATTN())
                    {
                        return;
                    }
                    // The right index moves only here, once per result, by inc21; with inc21 = 1
                    // consecutive results use consecutive right elements.
                    px1 += inc21;
                    --pcount1;
                }
                px0 += inc31;
                px1 += inc32;
                px2 += inc22;
                --pcount2;
            }
            lfcs.px = px0;
            rfcs.px = px1;
            zfcs.px = px2;
        }

        /// <summary>
        /// Not-equal reduction of a boolean left operand against an int right operand, where the
        /// left and right indices both fall by one per element and so pair the elements position by
        /// position.
        /// </summary>
        internal static void ScexFn424(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int px0 = lfcs.px;
            int px1 = rfcs.px;
            int px2 = zfcs.px;
            int inc21 = rfcs.inc2;
            int inc22 = zfcs.inc2;
            int inc31 = lfcs.inc3;
            int inc32 = rfcs.inc3;
            BoolArray F0 = lfcs.b;
            int[] F1 = rfcs.i;
            BoolArray FZ = zfcs.b;
            bool B_I;
            int blt00;
            bool ipfnL;
            int pcount0, pcount1, pcount2;

            ref bool ipfnR = ref state.ipfnR;

            pcount2 = state.pcount2;
            while (0 < pcount2)
            {
                pcount1 = state.pcount1;
                while (0 < pcount1)
                {
                    blt00 = Prim.ToInt(F0[px0--]);
                    // The post-decrements pair F0[px0] with F1[px1] at the same step. Each run
                    // therefore needs pcount0 + 1 readable elements at and below both start
                    // indices.
                    B_I = blt00 == F1[px1--];
                    ipfnR = true;
                    ipfnL = !B_I;
                    pcount0 = state.pcount0;
                    do
                    {
                        bool ipfnL0 = ipfnL;
                        blt00 = Prim.ToInt(F0[px0--]);
                        B_I = blt00 == F1[px1--];
                        ipfnR = true;
                        ipfnL = !B_I;
                        bool bx2_2 = ipfnL;
                        bool ipfnL2 = ipfnL0;
                        ipfnR = false;
                        // The run result stays true only if every converted left value differs
                        // from its paired right int.
                        ipfnL = bx2_2 & ipfnL2;
                    } while (0 < --pcount0);
                    FZ[px2--] = ipfnL;
                    if (apl.DATTN())
                    {
                        return;
                    }
                    // With pcount0 = 2, px1 has already dropped by 3 here, so an inc21 of 0 makes
                    // the next run begin at the next lower right element.
                    px1 += inc21;
                    --pcount1;
                }
                px0 += inc31;
                px1 += inc32;
                px2 += inc22;
                --pcount2;
            }
            lfcs.px = px0;
            rfcs.px = px1;
            zfcs.px = px2;
        }

        /// <summary>
        /// The int counterpart of ScexFn422: not-equal tests of boolean against int, with strided
        /// right and output indices.
        /// </summary>
        internal static void ScexFn425(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int px0 = lfcs.px;
            int px1 = rfcs.px;
            int px2 = zfcs.px;
            // The right and output strides are each one more than the stored inc1.
            int inc11 = rfcs.inc1 + 1;
            int inc12 = zfcs.inc1 + 1;
            int inc21 = rfcs.inc2;
            int inc22 = zfcs.inc2;
            int inc31 = lfcs.inc3;
            int inc32 = rfcs.inc3;
            BoolArray F0 = lfcs.b;
            int[] F1 = rfcs.i;
            BoolArray FZ = zfcs.b;
            bool B_I;
            int blt00;
            bool ipfnL;
            int pcount0, pcount1, pcount2;

            ref bool ipfnR = ref state.ipfnR;

            pcount2 = state.pcount2;
            while (0 < pcount2)
            {
                pcount1 = state.pcount1;
                while (0 < pcount1)
                {
                    blt00 = Prim.ToInt(F0[px0--]);
                    B_I = blt00 == F1[px1];
                    // The stride is added once per element, the seed element included, so a run
                    // advances px1 by (pcount0 + 1) × inc11.
                    px1 += inc11;
                    ipfnR = true;
                    ipfnL = !B_I;
                    pcount0 = state.pcount0;
                    do
                    {
                        bool ipfnL0 = ipfnL;
                        blt00 = Prim.ToInt(F0[px0--]);
                        B_I = blt00 == F1[px1];
                        px1 += inc11;
                        ipfnR = true;
                        ipfnL = !B_I;
                        bool bx2_2 = ipfnL;
                        bool ipfnL2 = ipfnL0;
                        ipfnR = false;
                        ipfnL = bx2_2 & ipfnL2;
                    } while (0 < --pcount0);
                    // The result is written at px2 before the output stride moves it.
                    FZ[px2] = ipfnL;
                    px2 += inc12;
                    // On an early return the position moved by the stride is not saved to zfcs.
                    if (apl.DATTN())
                    {
                        return;
                    }
                    px1 += inc21;
                    --pcount1;
                }
                px0 += inc31;
                px1 += inc32;
                px2 += inc22;
                --pcount2;
            }
            lfcs.px = px0;
            rfcs.px = px1;
            zfcs.px = px2;
        }

        /// <summary>
        /// Compares boolean left values with a double right value held fixed for each run. A run is
        /// true only when every comparison through Num.qctcomp gives a nonzero result.
        /// </summary>
        internal static void ScexFn426(ScexState state)
        {
            Apl apl = state.Apl;
            // QuadCT is read once on entry, so every comparison in this call uses the same value
            // even if the setting changes during the loops.
            double apl_qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int px0 = lfcs.px;
            int px1 = rfcs.px;
            int px2 = zfcs.px;
            int inc21 = rfcs.inc2;
            int inc22 = zfcs.inc2;
            int inc31 = lfcs.inc3;
            int inc32 = rfcs.inc3;
            BoolArray F0 = lfcs.b;
            double[] F1 = rfcs.d;
            BoolArray FZ = zfcs.b;
            double dlt0, dlt1;
            bool ipfnL;
            int pcount0, pcount1, pcount2;

            ref bool ipfnR = ref state.ipfnR;

            pcount2 = state.pcount2;
            while (0 < pcount2)
            {
                pcount1 = state.pcount1;
                while (0 < pcount1)
                {
                    dlt0 = Prim.ToDouble(F0[px0--]);
                    // The right double stays at px1 for the whole run.
                    dlt1 = F1[px1];
                    ipfnR = true;
                    // The qctcomp result is tested only against zero, so any nonzero value counts
                    // as not equal.
                    ipfnL = Num.qctcomp(dlt0, dlt1, apl_qct) != 0;
                    pcount0 = state.pcount0;
                    do
                    {
                        bool ipfnL0 = ipfnL;
                        dlt0 = Prim.ToDouble(F0[px0--]);
                        dlt1 = F1[px1];
                        ipfnR = true;
                        ipfnL = Num.qctcomp(dlt0, dlt1, apl_qct) != 0;
                        bool bx2_2 = ipfnL;
                        bool ipfnL2 = ipfnL0;
                        ipfnR = false;
                        ipfnL = bx2_2 & ipfnL2;
                    } while (0 < --pcount0);
                    FZ[px2--] = ipfnL;
                    if (apl.DATTN())
                    {
                        return;
                    }
                    // The right index moves by inc21 once per result, after the run is stored.
                    px1 += inc21;
                    --pcount1;
                }
                px0 += inc31;
                px1 += inc32;
                px2 += inc22;
                --pcount2;
            }
            lfcs.px = px0;
            rfcs.px = px1;
            zfcs.px = px2;
        }

        /// <summary>
        /// The double counterpart of ScexFn424: each left bit is compared with its paired right
        /// double through qctcomp, and both indices fall by one per element.
        /// </summary>
        internal static void ScexFn427(ScexState state)
        {
            Apl apl = state.Apl;
            double apl_qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int px0 = lfcs.px;
            int px1 = rfcs.px;
            int px2 = zfcs.px;
            int inc21 = rfcs.inc2;
            int inc22 = zfcs.inc2;
            int inc31 = lfcs.inc3;
            int inc32 = rfcs.inc3;
            BoolArray F0 = lfcs.b;
            double[] F1 = rfcs.d;
            BoolArray FZ = zfcs.b;
            double dlt0, dlt1;
            bool ipfnL;
            int pcount0, pcount1, pcount2;

            ref bool ipfnR = ref state.ipfnR;

            pcount2 = state.pcount2;
            while (0 < pcount2)
            {
                pcount1 = state.pcount1;
                while (0 < pcount1)
                {
                    dlt0 = Prim.ToDouble(F0[px0--]);
                    // The right index falls together with the left index, so the k-th left element
                    // of a run is compared with the k-th right element.
                    dlt1 = F1[px1--];
                    ipfnR = true;
                    ipfnL = Num.qctcomp(dlt0, dlt1, apl_qct) != 0;
                    pcount0 = state.pcount0;
                    do
                    {
                        bool ipfnL0 = ipfnL;
                        dlt0 = Prim.ToDouble(F0[px0--]);
                        dlt1 = F1[px1--];
                        ipfnR = true;
                        // Any pair that qctcomp treats as zero, meaning not different, forces the
                        // whole run to false once it is ANDed in.
                        ipfnL = Num.qctcomp(dlt0, dlt1, apl_qct) != 0;
                        bool bx2_2 = ipfnL;
                        bool ipfnL2 = ipfnL0;
                        ipfnR = false;
                        ipfnL = bx2_2 & ipfnL2;
                    } while (0 < --pcount0);
                    FZ[px2--] = ipfnL;
                    if (apl.DATTN())
                    {
                        return;
                    }
                    // inc21 is added after the run has already lowered px1 by pcount0 + 1.
                    px1 += inc21;
                    --pcount1;
                }
                px0 += inc31;
                px1 += inc32;
                px2 += inc22;
                --pcount2;
            }
            lfcs.px = px0;
            rfcs.px = px1;
            zfcs.px = px2;
        }

        /// <summary>
        /// The double counterpart of ScexFn425: not-equal tests of boolean against double, with the
        /// right index and the output index stepping by inc1 + 1.
        /// </summary>
        internal static void ScexFn428(ScexState state)
        {
            Apl apl = state.Apl;
            double apl_qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int px0 = lfcs.px;
            int px1 = rfcs.px;
            int px2 = zfcs.px;
            // Right and output strides, each one more than the stored inc1.
            int inc11 = rfcs.inc1 + 1;
            int inc12 = zfcs.inc1 + 1;
            int inc21 = rfcs.inc2;
            int inc22 = zfcs.inc2;
            int inc31 = lfcs.inc3;
            int inc32 = rfcs.inc3;
            BoolArray F0 = lfcs.b;
            double[] F1 = rfcs.d;
            BoolArray FZ = zfcs.b;
            double dlt0, dlt1;
            bool ipfnL;
            int pcount0, pcount1, pcount2;

            ref bool ipfnR = ref state.ipfnR;

            pcount2 = state.pcount2;
            while (0 < pcount2)
            {
                pcount1 = state.pcount1;
                while (0 < pcount1)
                {
                    dlt0 = Prim.ToDouble(F0[px0--]);
                    dlt1 = F1[px1];
                    // Reads first and then adds the stride, so the run covers rfcs.px, rfcs.px +
                    // inc11, and so on.
                    px1 += inc11;
                    ipfnR = true;
                    ipfnL = Num.qctcomp(dlt0, dlt1, apl_qct) != 0;
                    pcount0 = state.pcount0;
                    do
                    {
                        bool ipfnL0 = ipfnL;
                        dlt0 = Prim.ToDouble(F0[px0--]);
                        dlt1 = F1[px1];
                        px1 += inc11;
                        ipfnR = true;
                        ipfnL = Num.qctcomp(dlt0, dlt1, apl_qct) != 0;
                        bool bx2_2 = ipfnL;
                        bool ipfnL2 = ipfnL0;
                        ipfnR = false;
                        ipfnL = bx2_2 & ipfnL2;
                    } while (0 < --pcount0);
                    // The output index moves by its own stride instead of falling by one.
                    FZ[px2] = ipfnL;
                    px2 += inc12;
                    if (apl.DATTN())
                    {
                        return;
                    }
                    px1 += inc21;
                    --pcount1;
                }
                px0 += inc31;
                px1 += inc32;
                px2 += inc22;
                --pcount2;
            }
            lfcs.px = px0;
            rfcs.px = px1;
            zfcs.px = px2;
        }

        /// <summary>
        /// Less-than reduction of boolean left bits against a fixed right bit. A run is true only
        /// if every left bit is 0 while the right bit is 1.
        /// </summary>
        internal static void ScexFn429(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int px0 = lfcs.px;
            int px1 = rfcs.px;
            int px2 = zfcs.px;
            int inc21 = rfcs.inc2;
            int inc22 = zfcs.inc2;
            int inc31 = lfcs.inc3;
            int inc32 = rfcs.inc3;
            BoolArray F0 = lfcs.b;
            BoolArray F1 = rfcs.b;
            BoolArray FZ = zfcs.b;
            bool bx0, bx1, ipfnL;
            int pcount0, pcount1, pcount2;

            ref bool ipfnR = ref state.ipfnR;

            pcount2 = state.pcount2;
            while (0 < pcount2)
            {
                pcount1 = state.pcount1;
                while (0 < pcount1)
                {
                    bx0 = F0[px0--];
                    bx1 = F1[px1];
                    ipfnR = true;
                    // For booleans, !bx0 & bx1 is true only for a left of 0 and a right of 1,
                    // which is the left < right test.
                    ipfnL = !bx0 & bx1;
                    pcount0 = state.pcount0;
                    // Because the right bit is fixed for the run, a right bit of 0 makes the
                    // result false whatever the left bits are.
                    do
                    {
                        bool ipfnL0 = ipfnL;
                        bx0 = F0[px0--];
                        bx1 = F1[px1];
                        ipfnR = true;
                        ipfnL = !bx0 & bx1;
                        bool bx2 = ipfnL;
                        bool bx3 = ipfnL0;
                        ipfnR = false;
                        ipfnL = bx2 & bx3;
                    } while (0 < --pcount0);
                    // One result bit per run, stored at a falling output index.
                    FZ[px2--] = ipfnL;
                    if (apl.DATTN())
                    {
                        return;
                    }
                    // The right index advances only between runs, by inc21.
                    px1 += inc21;
                    --pcount1;
                }
                px0 += inc31;
                px1 += inc32;
                px2 += inc22;
                --pcount2;
            }
            lfcs.px = px0;
            rfcs.px = px1;
            zfcs.px = px2;
        }

        /// <summary>
        /// Less-than reduction of boolean left bits against boolean right bits, with the left and
        /// right indices falling together, one pair per element.
        /// </summary>
        internal static void ScexFn430(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int px0 = lfcs.px;
            int px1 = rfcs.px;
            int px2 = zfcs.px;
            int inc21 = rfcs.inc2;
            int inc22 = zfcs.inc2;
            int inc31 = lfcs.inc3;
            int inc32 = rfcs.inc3;
            BoolArray F0 = lfcs.b;
            BoolArray F1 = rfcs.b;
            BoolArray FZ = zfcs.b;
            bool bx0, bx1, ipfnL;
            int pcount0, pcount1, pcount2;

            ref bool ipfnR = ref state.ipfnR;

            pcount2 = state.pcount2;
            while (0 < pcount2)
            {
                pcount1 = state.pcount1;
                while (0 < pcount1)
                {
                    bx0 = F0[px0--];
                    bx1 = F1[px1--];
                    ipfnR = true;
                    // Seeds the run with the test of the first pair, read at the current left and
                    // right indices.
                    ipfnL = !bx0 & bx1;
                    pcount0 = state.pcount0;
                    do
                    {
                        bool ipfnL0 = ipfnL;
                        bx0 = F0[px0--];
                        bx1 = F1[px1--];
                        ipfnR = true;
                        // Example with pcount0 = 1: left 0,0 against right 1,1 gives true, while
                        // left 0,1 against right 1,1 gives false because the second pair fails.
                        ipfnL = !bx0 & bx1;
                        bool bx2 = ipfnL;
                        bool bx3 = ipfnL0;
                        ipfnR = false;
                        ipfnL = bx2 & bx3;
                    } while (0 < --pcount0);
                    // Stores the run result and lowers the output index by one.
                    FZ[px2--] = ipfnL;
                    if (apl.DATTN())
                    {
                        return;
                    }
                    // inc21 is added after the run has already lowered px1 by pcount0 + 1.
                    px1 += inc21;
                    --pcount1;
                }
                px0 += inc31;
                px1 += inc32;
                px2 += inc22;
                --pcount2;
            }
            lfcs.px = px0;
            rfcs.px = px1;
            zfcs.px = px2;
        }

        /// <summary>
        /// Less-than reduction of boolean left bits against boolean right bits, with the right and
        /// output indices stepping by a stride of inc1 + 1.
        /// </summary>
        internal static void ScexFn431(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int px0 = lfcs.px;
            int px1 = rfcs.px;
            int px2 = zfcs.px;
            // Right and output strides, each one more than the stored inc1.
            int inc11 = rfcs.inc1 + 1;
            int inc12 = zfcs.inc1 + 1;
            int inc21 = rfcs.inc2;
            int inc22 = zfcs.inc2;
            int inc31 = lfcs.inc3;
            int inc32 = rfcs.inc3;
            BoolArray F0 = lfcs.b;
            BoolArray F1 = rfcs.b;
            BoolArray FZ = zfcs.b;
            bool bx0, bx1, ipfnL;
            int pcount0, pcount1, pcount2;

            ref bool ipfnR = ref state.ipfnR;

            pcount2 = state.pcount2;
            while (0 < pcount2)
            {
                pcount1 = state.pcount1;
                while (0 < pcount1)
                {
                    bx0 = F0[px0--];
                    bx1 = F1[px1];
                    // Each element adds the stride after its read, so the next right bit comes
                    // from px1 + inc11.
                    px1 += inc11;
                    ipfnR = true;
                    ipfnL = !bx0 & bx1;
                    pcount0 = state.pcount0;
                    do
                    {
                        bool ipfnL0 = ipfnL;
                        bx0 = F0[px0--];
                        bx1 = F1[px1];
                        px1 += inc11;
                        ipfnR = true;
                        ipfnL = !bx0 & bx1;
                        bool bx2 = ipfnL;
                        bool bx3 = ipfnL0;
                        ipfnR = false;
                        ipfnL = bx2 & bx3;
                    } while (0 < --pcount0);
                    // The output index also moves by a stride, not by -1.
                    FZ[px2] = ipfnL;
                    px2 += inc12;
                    if (apl.DATTN())
                    {
                        return;
                    }
                    px1 += inc21;
                    --pcount1;
                }
                px0 += inc31;
                px1 += inc32;
                px2 += inc22;
                --pcount2;
            }
            lfcs.px = px0;
            rfcs.px = px1;
            zfcs.px = px2;
        }

        /// <summary>
        /// Less-than reduction of a boolean left operand against one right int per run; the run is
        /// true only when every converted left value is below that int.
        /// </summary>
        internal static void ScexFn432(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int px0 = lfcs.px;
            int px1 = rfcs.px;
            int px2 = zfcs.px;
            int inc21 = rfcs.inc2;
            int inc22 = zfcs.inc2;
            int inc31 = lfcs.inc3;
            int inc32 = rfcs.inc3;
            BoolArray F0 = lfcs.b;
            int[] F1 = rfcs.i;
            BoolArray FZ = zfcs.b;
            bool B_I;
            int blt00;
            bool ipfnL;
            int pcount0, pcount1, pcount2;

            ref bool ipfnR = ref state.ipfnR;

            pcount2 = state.pcount2;
            while (0 < pcount2)
            {
                pcount1 = state.pcount1;
                while (0 < pcount1)
                {
                    // Prim.ToInt converts the left bit so the < comparison is done on ints.
                    blt00 = Prim.ToInt(F0[px0--]);
                    B_I = blt00 < F1[px1];
                    ipfnR = true;
                    // B_I already is the less-than result, so it seeds the accumulator without
                    // negation.
                    ipfnL = B_I;
                    pcount0 = state.pcount0;
                    do
                    {
                        bool ipfnL0 = ipfnL;
                        blt00 = Prim.ToInt(F0[px0--]);
                        // px1 does not move inside the run, so the whole run is compared with one
                        // right int.
                        B_I = blt00 < F1[px1];
                        ipfnR = true;
                        ipfnL = B_I;
                        bool bx2_2 = ipfnL;
                        bool ipfnL2 = ipfnL0;
                        ipfnR = false;
                        ipfnL = bx2_2 & ipfnL2;
                    } while (0 < --pcount0);
                    FZ[px2--] = ipfnL;
                    if (apl.DATTN())
                    {
                        return;
                    }
                    // The right index moves to the next element used for comparison only here, by
                    // inc21.
                    px1 += inc21;
                    --pcount1;
                }
                px0 += inc31;
                px1 += inc32;
                px2 += inc22;
                --pcount2;
            }
            lfcs.px = px0;
            rfcs.px = px1;
            zfcs.px = px2;
        }

        /// <summary>
        /// Int less-than reduction with the left and right indices both falling by one per element.
        /// </summary>
        internal static void ScexFn433(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int px0 = lfcs.px;
            int px1 = rfcs.px;
            int px2 = zfcs.px;
            int inc21 = rfcs.inc2;
            int inc22 = zfcs.inc2;
            int inc31 = lfcs.inc3;
            int inc32 = rfcs.inc3;
            BoolArray F0 = lfcs.b;
            int[] F1 = rfcs.i;
            BoolArray FZ = zfcs.b;
            bool B_I;
            int blt00;
            bool ipfnL;
            int pcount0, pcount1, pcount2;

            ref bool ipfnR = ref state.ipfnR;

            pcount2 = state.pcount2;
            while (0 < pcount2)
            {
                pcount1 = state.pcount1;
                while (0 < pcount1)
                {
                    blt00 = Prim.ToInt(F0[px0--]);
                    // The post-decrement on px1 pairs each left element with the right element at
                    // the same step of the run.
                    B_I = blt00 < F1[px1--];
                    ipfnR = true;
                    ipfnL = B_I;
                    pcount0 = state.pcount0;
                    do
                    {
                        bool ipfnL0 = ipfnL;
                        blt00 = Prim.ToInt(F0[px0--]);
                        B_I = blt00 < F1[px1--];
                        ipfnR = true;
                        ipfnL = B_I;
                        bool bx2_2 = ipfnL;
                        bool ipfnL2 = ipfnL0;
                        ipfnR = false;
                        // A single pair whose left value is not below its right value makes the
                        // run false.
                        ipfnL = bx2_2 & ipfnL2;
                    } while (0 < --pcount0);
                    FZ[px2--] = ipfnL;
                    if (apl.DATTN())
                    {
                        return;
                    }
                    // inc21 is added after px1 has already dropped by pcount0 + 1 during the run.
                    px1 += inc21;
                    --pcount1;
                }
                px0 += inc31;
                px1 += inc32;
                px2 += inc22;
                --pcount2;
            }
            lfcs.px = px0;
            rfcs.px = px1;
            zfcs.px = px2;
        }

        /// <summary>
        /// Int less-than reduction with the right and output indices stepping by a stride of inc1 +
        /// 1.
        /// </summary>
        internal static void ScexFn434(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int px0 = lfcs.px;
            int px1 = rfcs.px;
            int px2 = zfcs.px;
            // Right and output strides, each one more than the stored inc1.
            int inc11 = rfcs.inc1 + 1;
            int inc12 = zfcs.inc1 + 1;
            int inc21 = rfcs.inc2;
            int inc22 = zfcs.inc2;
            int inc31 = lfcs.inc3;
            int inc32 = rfcs.inc3;
            BoolArray F0 = lfcs.b;
            int[] F1 = rfcs.i;
            BoolArray FZ = zfcs.b;
            bool B_I;
            int blt00;
            bool ipfnL;
            int pcount0, pcount1, pcount2;

            ref bool ipfnR = ref state.ipfnR;

            pcount2 = state.pcount2;
            while (0 < pcount2)
            {
                pcount1 = state.pcount1;
                while (0 < pcount1)
                {
                    blt00 = Prim.ToInt(F0[px0--]);
                    B_I = blt00 < F1[px1];
                    // The stride is added after each read, the seed element included.
                    px1 += inc11;
                    ipfnR = true;
                    ipfnL = B_I;
                    pcount0 = state.pcount0;
                    do
                    {
                        bool ipfnL0 = ipfnL;
                        blt00 = Prim.ToInt(F0[px0--]);
                        B_I = blt00 < F1[px1];
                        px1 += inc11;
                        ipfnR = true;
                        ipfnL = B_I;
                        bool bx2_2 = ipfnL;
                        bool ipfnL2 = ipfnL0;
                        ipfnR = false;
                        ipfnL = bx2_2 & ipfnL2;
                    } while (0 < --pcount0);
                    // The output index moves by inc12 after the store.
                    FZ[px2] = ipfnL;
                    px2 += inc12;
                    // An early return discards the local positions, so the descriptors still show
                    // their entry values.
                    if (apl.DATTN())
                    {
                        return;
                    }
                    px1 += inc21;
                    --pcount1;
                }
                px0 += inc31;
                px1 += inc32;
                px2 += inc22;
                --pcount2;
            }
            lfcs.px = px0;
            rfcs.px = px1;
            zfcs.px = px2;
        }

        /// <summary>
        /// Less-than reduction of boolean left values against one fixed right double per run, using
        /// Num.qctcomp with the QuadCT value read at entry.
        /// </summary>
        internal static void ScexFn435(ScexState state)
        {
            Apl apl = state.Apl;
            // The QuadCT value is captured once, so every comparison in the call uses the same
            // value.
            double apl_qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int px0 = lfcs.px;
            int px1 = rfcs.px;
            int px2 = zfcs.px;
            int inc21 = rfcs.inc2;
            int inc22 = zfcs.inc2;
            int inc31 = lfcs.inc3;
            int inc32 = rfcs.inc3;
            BoolArray F0 = lfcs.b;
            double[] F1 = rfcs.d;
            BoolArray FZ = zfcs.b;
            double dlt0, dlt1;
            bool ipfnL;
            int pcount0, pcount1, pcount2;

            ref bool ipfnR = ref state.ipfnR;

            pcount2 = state.pcount2;
            while (0 < pcount2)
            {
                pcount1 = state.pcount1;
                while (0 < pcount1)
                {
                    dlt0 = Prim.ToDouble(F0[px0--]);
                    dlt1 = F1[px1];
                    ipfnR = true;
                    // Only a negative qctcomp result counts as left below right; zero and positive
                    // results both give false.
                    ipfnL = Num.qctcomp(dlt0, dlt1, apl_qct) < 0;
                    pcount0 = state.pcount0;
                    do
                    {
                        bool ipfnL0 = ipfnL;
                        dlt0 = Prim.ToDouble(F0[px0--]);
                        dlt1 = F1[px1];
                        ipfnR = true;
                        ipfnL = Num.qctcomp(dlt0, dlt1, apl_qct) < 0;
                        bool bx2_2 = ipfnL;
                        bool ipfnL2 = ipfnL0;
                        ipfnR = false;
                        ipfnL = bx2_2 & ipfnL2;
                    } while (0 < --pcount0);
                    FZ[px2--] = ipfnL;
                    if (apl.DATTN())
                    {
                        return;
                    }
                    // The fixed right index moves only between runs, by inc21.
                    px1 += inc21;
                    --pcount1;
                }
                px0 += inc31;
                px1 += inc32;
                px2 += inc22;
                --pcount2;
            }
            lfcs.px = px0;
            rfcs.px = px1;
            zfcs.px = px2;
        }

        /// <summary>
        /// Less-than reduction through qctcomp of boolean left values against double right values,
        /// with both indices falling by one per element.
        /// </summary>
        internal static void ScexFn436(ScexState state)
        {
            Apl apl = state.Apl;
            double apl_qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int px0 = lfcs.px;
            int px1 = rfcs.px;
            int px2 = zfcs.px;
            int inc21 = rfcs.inc2;
            int inc22 = zfcs.inc2;
            int inc31 = lfcs.inc3;
            int inc32 = rfcs.inc3;
            BoolArray F0 = lfcs.b;
            double[] F1 = rfcs.d;
            BoolArray FZ = zfcs.b;
            double dlt0, dlt1;
            bool ipfnL;
            int pcount0, pcount1, pcount2;

            ref bool ipfnR = ref state.ipfnR;

            pcount2 = state.pcount2;
            while (0 < pcount2)
            {
                pcount1 = state.pcount1;
                while (0 < pcount1)
                {
                    dlt0 = Prim.ToDouble(F0[px0--]);
                    // The right double is read at the same step as its paired left value, and both
                    // indices then drop by one.
                    dlt1 = F1[px1--];
                    ipfnR = true;
                    ipfnL = Num.qctcomp(dlt0, dlt1, apl_qct) < 0;
                    pcount0 = state.pcount0;
                    do
                    {
                        bool ipfnL0 = ipfnL;
                        dlt0 = Prim.ToDouble(F0[px0--]);
                        dlt1 = F1[px1--];
                        ipfnR = true;
                        ipfnL = Num.qctcomp(dlt0, dlt1, apl_qct) < 0;
                        bool bx2_2 = ipfnL;
                        bool ipfnL2 = ipfnL0;
                        ipfnR = false;
                        // The run result stays true only while every pair compares negative.
                        ipfnL = bx2_2 & ipfnL2;
                    } while (0 < --pcount0);
                    // The output index falls by one per stored result.
                    FZ[px2--] = ipfnL;
                    // The interrupt is checked once per result, not once per element, so a long
                    // run always completes before an early return.
                    if (apl.DATTN())
                    {
                        return;
                    }
                    px1 += inc21;
                    --pcount1;
                }
                px0 += inc31;
                px1 += inc32;
                px2 += inc22;
                --pcount2;
            }
            lfcs.px = px0;
            rfcs.px = px1;
            zfcs.px = px2;
        }

        /// <summary>
        /// Less-than reduction through qctcomp of boolean left values against double right values,
        /// with the right and output indices stepping by a stride of inc1 + 1.
        /// </summary>
        internal static void ScexFn437(ScexState state)
        {
            Apl apl = state.Apl;
            double apl_qct = apl.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int px0 = lfcs.px;
            int px1 = rfcs.px;
            int px2 = zfcs.px;
            // Right and output strides, each one more than the stored inc1.
            int inc11 = rfcs.inc1 + 1;
            int inc12 = zfcs.inc1 + 1;
            int inc21 = rfcs.inc2;
            int inc22 = zfcs.inc2;
            int inc31 = lfcs.inc3;
            int inc32 = rfcs.inc3;
            BoolArray F0 = lfcs.b;
            double[] F1 = rfcs.d;
            BoolArray FZ = zfcs.b;
            double dlt0, dlt1;
            bool ipfnL;
            int pcount0, pcount1, pcount2;

            ref bool ipfnR = ref state.ipfnR;

            pcount2 = state.pcount2;
            while (0 < pcount2)
            {
                pcount1 = state.pcount1;
                while (0 < pcount1)
                {
                    dlt0 = Prim.ToDouble(F0[px0--]);
                    dlt1 = F1[px1];
                    // Reads first and then adds the stride, so a run covers rfcs.px, rfcs.px +
                    // inc11, and so on.
                    px1 += inc11;
                    ipfnR = true;
                    ipfnL = Num.qctcomp(dlt0, dlt1, apl_qct) < 0;
                    pcount0 = state.pcount0;
                    do
                    {
                        bool ipfnL0 = ipfnL;
                        dlt0 = Prim.ToDouble(F0[px0--]);
                        dlt1 = F1[px1];
                        px1 += inc11;
                        ipfnR = true;
                        ipfnL = Num.qctcomp(dlt0, dlt1, apl_qct) < 0;
                        bool bx2_2 = ipfnL;
                        bool ipfnL2 = ipfnL0;
                        ipfnR = false;
                        ipfnL = bx2_2 & ipfnL2;
                    } while (0 < --pcount0);
                    // The result is written at px2 before the output stride moves it.
                    FZ[px2] = ipfnL;
                    px2 += inc12;
                    if (apl.DATTN())
                    {
                        return;
                    }
                    px1 += inc21;
                    --pcount1;
                }
                px0 += inc31;
                px1 += inc32;
                px2 += inc22;
                --pcount2;
            }
            // The write-back happens only after every row is finished, so it records where the
            // next call should resume.
            lfcs.px = px0;
            rfcs.px = px1;
            zfcs.px = px2;
        }
    }
}
