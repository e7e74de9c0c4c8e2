/*
 * Sixteen kernels that each reduce runs of a double left argument against a right argument of int,
 * double or BoolArray type, storing one bit per run into Z. Each bit is the AND of a tolerant
 * comparison over every pair in the run: equal, not equal or less than, judged by Num.qctcomp with
 * the interpreter's QuadCT. Every kernel reads its cursors, strides and the counts pcount0 to
 * pcount2 from the shared ScexState, walks L downward one element at a time, and writes the
 * advanced cursors back into the ScexFcs px fields. The kernels differ only in three things: the
 * right element type, the comparison, and how the right cursor moves (in step with L, held fixed
 * for a whole run, or stepped by inc1 + 1). apl.DATTN() is checked after each stored bit, and a
 * true result ends the call early.
 */
#pragma warning disable CS0219

#pragma warning disable
// ReSharper disable CheckNamespace

namespace BrideTo.Scex
{
    public partial class ScexFns
    {
        /// <summary>
        /// Tolerant-equality kernel for an int[] right argument stepped backward with L, so the
        /// k-th pair of a run is L and R at the same offset from their start. Example with pcount0
        /// = 2 and a run starting at L[9] and R[4]: the stored bit is eq(L9,R4) &amp; eq(L8,R3)
        /// &amp; eq(L7,R2).
        /// </summary>
        internal static void ScexFn919(BrideTo.Core.Scex.ScexState state)
        {
            BrideTo.Core.Apl apl = state.Apl;
            // QuadCT is copied once, so the tolerance stays fixed for the whole call.
            double dQuadCT = apl.QuadCT;
            BrideTo.Core.ScexFcs fcsL = state.lfcs;
            BrideTo.Core.ScexFcs fcsR = state.rfcs;
            BrideTo.Core.ScexFcs fcsZ = state.zfcs;
            // The cursors move only in these locals until the final write-back, so the px fields
            // keep their entry values while the loops run.
            int xL = fcsL.px;
            int xR = fcsR.px;
            int xZ = fcsZ.px;
            // R2 realigns R after each run, and L3, R3 and Z2 after each pcount2 block. L gets no
            // per-run adjustment, so consecutive runs come from consecutive descending positions
            // of L.
            int R2 = fcsR.inc2;
            int Z2 = fcsZ.inc2;
            int L3 = fcsL.inc3;
            int R3 = fcsR.inc3;
            double[] L = fcsL.d;
            int[] R = fcsR.i;
            BrideTo.Data.BoolArray Z = fcsZ.b;
            bool Ib;
            double L0, R0;
            bool lb, rb;
            double L1;
            bool fixup, q;
            int w, pcount0, pcount1, pcount2;
            ref bool ipfnR = ref state.ipfnR;

            // If pcount2 is zero or less, nothing is read and the px fields are written back
            // unchanged. If only pcount1 is zero or less, no bits are stored, but L3, R3 and Z2
            // are still added once per block.
            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {
                    // The first pair of a run is read before the loop so that the running result
                    // fixup starts as that pair's comparison rather than as a neutral true. ipfnR
                    // in the shared state is raised while a right element is fetched and compared.
                    L1 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); xR--; ipfnR = true;
                    // A qctcomp result of 0 counts as tolerantly equal. pcount0 is reloaded for
                    // every run because the loop below counts it down.
                    fixup = BrideTo.Data.Num.qctcomp(L1, R0, dQuadCT) == 0; pcount0 = state.pcount0;
                    // The body runs before the count is tested, so it executes at least once. A
                    // run therefore consumes 1 + max(pcount0, 1) pairs: pcount0 = 3 consumes 4
                    // pairs, and pcount0 = 0 or 1 still consumes 2.
                    while (true)
                    {
                        q = fixup; L1 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); xR--; ipfnR = true;
                        fixup = BrideTo.Data.Num.qctcomp(L1, R0, dQuadCT) == 0;
                        // q holds the previous running result and reaches rb through Ib, so fixup
                        // &= rb ANDs the new comparison into it. After the last pass the bit is
                        // true only if every pair compared equal. ipfnR is cleared here, so it is
                        // false whenever a bit is stored or DATTN is checked.
                        Ib = q; lb = q; rb = Ib; ipfnR = false; fixup &= rb;
                        if (--pcount0 <= 0) break;
                    }
                    // One bit is stored per run, and Z is filled backward, one position per run.
                    Z[xZ] = fixup; xZ--;
                    // Returning here skips the write-back at the end. The px fields then keep
                    // their entry values even though some bits of Z have already been stored.
                    if (apl.DATTN()) return;
                    // xR already moved back by one per pair inside the run; R2 is added on top of
                    // that to reach the next run's first element.
                    xR += R2;
                }
                xL += L3;
                xR += R3;
                xZ += Z2;
            }
            // This write-back is reached only when every block completes, and it leaves each
            // cursor just past the last element it consumed.
            fcsL.px = xL;
            fcsR.px = xR;
            fcsZ.px = xZ;
        }

        /// <summary>
        /// Tolerant-equality kernel for an int[] right argument in which R and Z move by inc1 + 1
        /// instead of by -1. With inc1 = -2 the step is -1 and R keeps pace with L; with inc1 = -1
        /// the step is 0, and every pair in a run uses the same R element.
        /// </summary>
        internal static void ScexFn920(BrideTo.Core.Scex.ScexState state)
        {
            BrideTo.Core.Apl apl = state.Apl;
            double dQuadCT = apl.QuadCT;
            BrideTo.Core.ScexFcs fcsL = state.lfcs;
            BrideTo.Core.ScexFcs fcsR = state.rfcs;
            BrideTo.Core.ScexFcs fcsZ = state.zfcs;
            int xL = fcsL.px;
            int xR = fcsR.px;
            int xZ = fcsZ.px;
            // R1 and Z1 are computed once from the inc1 fields and reused for every element and
            // every stored bit.
            int R1 = fcsR.inc1 + 1;
            int Z1 = fcsZ.inc1 + 1;
            int R2 = fcsR.inc2;
            int Z2 = fcsZ.inc2;
            int L3 = fcsL.inc3;
            int R3 = fcsR.inc3;
            double[] L = fcsL.d;
            int[] R = fcsR.i;
            BrideTo.Data.BoolArray Z = fcsZ.b;
            bool Ib;
            double L0;
            bool lb, rb;
            double R0;
            bool fixup, q;
            int w, pcount0, pcount1, pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {
                    L0 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); xR += R1; ipfnR = true;
                    fixup = BrideTo.Data.Num.qctcomp(L0, R0, dQuadCT) == 0; pcount0 = state.pcount0;
                    while (true)
                    {
                        // This has the same pair-and-AND step as ScexFn919, with only the right
                        // cursor's stride differing.
                        q = fixup; L0 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); xR += R1; ipfnR = true;
                        fixup = BrideTo.Data.Num.qctcomp(L0, R0, dQuadCT) == 0;
                        Ib = q; lb = q; rb = Ib; ipfnR = false; fixup &= rb;
                        if (--pcount0 <= 0) break;
                    }
                    // Z advances by Z1 rather than by -1, so with a Z inc1 of -2 the bits land at
                    // descending positions as in ScexFn919.
                    Z[xZ] = fixup; xZ += Z1;
                    // An early return leaves the px fields at their entry values.
                    if (apl.DATTN()) return;
                    xR += R2;
                }
                xL += L3;
                xR += R3;
                xZ += Z2;
            }
            // This write-back runs only after every block completes.
            fcsL.px = xL;
            fcsR.px = xR;
            fcsZ.px = xZ;
        }

        /// <summary>
        /// Tolerant-equality kernel for a double[] right argument that is held at one element for a
        /// whole run. xR does not move inside the run, so every L element of the run is compared
        /// with the same R[xR]. Example with pcount0 = 1: the bit is eq(L[xL], R[xR]) &amp;
        /// eq(L[xL-1], R[xR]).
        /// </summary>
        internal static void ScexFn921(BrideTo.Core.Scex.ScexState state)
        {
            BrideTo.Core.Apl apl = state.Apl;
            double dQuadCT = apl.QuadCT;
            BrideTo.Core.ScexFcs fcsL = state.lfcs;
            BrideTo.Core.ScexFcs fcsR = state.rfcs;
            BrideTo.Core.ScexFcs fcsZ = state.zfcs;
            int xL = fcsL.px;
            int xR = fcsR.px;
            int xZ = fcsZ.px;
            int R2 = fcsR.inc2;
            int Z2 = fcsZ.inc2;
            int L3 = fcsL.inc3;
            int R3 = fcsR.inc3;
            double[] L = fcsL.d;
            double[] R = fcsR.d;
            BrideTo.Data.BoolArray Z = fcsZ.b;
            bool Ib;
            double L0, R0;
            bool lb, rb;
            double L1;
            bool fixup, q;
            int w, pcount0, pcount1, pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {
                    // R is already double, so no conversion is made. xR is read but not advanced.
                    L1 = L[xL]; xL--; R0 = R[xR]; ipfnR = true;
                    fixup = BrideTo.Data.Num.qctcomp(L1, R0, dQuadCT) == 0; pcount0 = state.pcount0;
                    while (true)
                    {
                        // q carries the earlier pairs' AND into this pass through Ib and rb.
                        q = fixup; L1 = L[xL]; xL--; R0 = R[xR]; ipfnR = true;
                        fixup = BrideTo.Data.Num.qctcomp(L1, R0, dQuadCT) == 0;
                        Ib = q; lb = q; rb = Ib; ipfnR = false; fixup &= rb;
                        if (--pcount0 <= 0) break;
                    }
                    // Z still steps back by one per run even though R stayed in place.
                    Z[xZ] = fixup; xZ--;
                    if (apl.DATTN()) return;
                    // R2 is the only movement xR gets between runs, because nothing stepped it
                    // inside the run.
                    xR += R2;
                }
                xL += L3;
                // Block-level strides are added after pcount1 runs.
                xR += R3;
                xZ += Z2;
            }
            fcsL.px = xL;
            fcsR.px = xR;
            fcsZ.px = xZ;
        }

        /// <summary>
        /// Tolerant-equality kernel for a double[] right argument walked backward in step with L.
        /// It has the same structure as ScexFn919 without the int-to-double conversion.
        /// </summary>
        internal static void ScexFn922(BrideTo.Core.Scex.ScexState state)
        {
            BrideTo.Core.Apl apl = state.Apl;
            double dQuadCT = apl.QuadCT;
            BrideTo.Core.ScexFcs fcsL = state.lfcs;
            BrideTo.Core.ScexFcs fcsR = state.rfcs;
            BrideTo.Core.ScexFcs fcsZ = state.zfcs;
            int xL = fcsL.px;
            int xR = fcsR.px;
            int xZ = fcsZ.px;
            int R2 = fcsR.inc2;
            int Z2 = fcsZ.inc2;
            int L3 = fcsL.inc3;
            int R3 = fcsR.inc3;
            double[] L = fcsL.d;
            double[] R = fcsR.d;
            BrideTo.Data.BoolArray Z = fcsZ.b;
            bool Ib;
            double L0, R0;
            bool lb, rb;
            double L1;
            bool fixup, q;
            int w, pcount0, pcount1, pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {
                    // Both cursors drop by one per pair, so L and R are consumed at the same rate
                    // within a run.
                    L1 = L[xL]; xL--; R0 = R[xR]; xR--; ipfnR = true;
                    fixup = BrideTo.Data.Num.qctcomp(L1, R0, dQuadCT) == 0; pcount0 = state.pcount0;
                    while (true)
                    {
                        // A single unequal pair clears the running result, and the AND keeps it
                        // false for the rest of the run.
                        q = fixup; L1 = L[xL]; xL--; R0 = R[xR]; xR--; ipfnR = true;
                        fixup = BrideTo.Data.Num.qctcomp(L1, R0, dQuadCT) == 0;
                        Ib = q; lb = q; rb = Ib; ipfnR = false; fixup &= rb;
                        if (--pcount0 <= 0) break;
                    }
                    Z[xZ] = fixup; xZ--;
                    // An early return here skips the px write-back.
                    if (apl.DATTN()) return;
                    // R2 is added on top of the per-pair decrements to reach the next run.
                    xR += R2;
                }
                xL += L3;
                xR += R3;
                xZ += Z2;
            }
            fcsL.px = xL;
            fcsR.px = xR;
            fcsZ.px = xZ;
        }

        /// <summary>
        /// Tolerant-equality kernel for a double[] right argument in which R and Z move by inc1 +
        /// 1, as in ScexFn920, with no conversion of R.
        /// </summary>
        internal static void ScexFn923(BrideTo.Core.Scex.ScexState state)
        {
            BrideTo.Core.Apl apl = state.Apl;
            double dQuadCT = apl.QuadCT;
            BrideTo.Core.ScexFcs fcsL = state.lfcs;
            BrideTo.Core.ScexFcs fcsR = state.rfcs;
            BrideTo.Core.ScexFcs fcsZ = state.zfcs;
            int xL = fcsL.px;
            int xR = fcsR.px;
            int xZ = fcsZ.px;
            int R1 = fcsR.inc1 + 1;
            int Z1 = fcsZ.inc1 + 1;
            int R2 = fcsR.inc2;
            int Z2 = fcsZ.inc2;
            int L3 = fcsL.inc3;
            int R3 = fcsR.inc3;
            double[] L = fcsL.d;
            double[] R = fcsR.d;
            BrideTo.Data.BoolArray Z = fcsZ.b;
            bool Ib;
            double L0;
            bool lb, rb;
            double R0;
            bool fixup, q;
            int w, pcount0, pcount1, pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {
                    // xR moves by R1 after each read. With R1 = 0 this compares the whole run
                    // against one R element, as ScexFn921 does.
                    L0 = L[xL]; xL--; R0 = R[xR]; xR += R1; ipfnR = true;
                    fixup = BrideTo.Data.Num.qctcomp(L0, R0, dQuadCT) == 0; pcount0 = state.pcount0;
                    while (true)
                    {
                        q = fixup; L0 = L[xL]; xL--; R0 = R[xR]; xR += R1; ipfnR = true;
                        fixup = BrideTo.Data.Num.qctcomp(L0, R0, dQuadCT) == 0;
                        Ib = q; lb = q; rb = Ib; ipfnR = false; fixup &= rb;
                        if (--pcount0 <= 0) break;
                    }
                    // Z advances by Z1 per stored bit.
                    Z[xZ] = fixup; xZ += Z1;
                    if (apl.DATTN()) return;
                    xR += R2;
                }
                xL += L3;
                xR += R3;
                xZ += Z2;
            }
            // The write-back is reached only after all blocks complete.
            fcsL.px = xL;
            fcsR.px = xR;
            fcsZ.px = xZ;
        }

        internal static void ScexFn924(BrideTo.Core.Scex.ScexState state)
        {
            BrideTo.Core.Apl apl = state.Apl;
            double dQuadCT = apl.QuadCT;
            BrideTo.Core.ScexFcs fcsL = state.lfcs;
            BrideTo.Core.ScexFcs fcsR = state.rfcs;
            BrideTo.Core.ScexFcs fcsZ = state.zfcs;
            int xL = fcsL.px;
            int xR = fcsR.px;
            int xZ = fcsZ.px;
            int R2 = fcsR.inc2;
            int Z2 = fcsZ.inc2;
            int L3 = fcsL.inc3;
            int R3 = fcsR.inc3;
            double[] L = fcsL.d;
            BrideTo.Data.BoolArray R = fcsR.b;
            BrideTo.Data.BoolArray Z = fcsZ.b;
            bool Ib;
            double L0, R0;
            bool lb, rb;
            double L1;
            bool fixup, q;
            int w, pcount0, pcount1, pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {
                    // The BoolArray element is converted to double so that qctcomp compares two
                    // doubles. xR does not move inside the run.
                    L1 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); ipfnR = true;
                    // Not equal means a nonzero qctcomp result. The first pair seeds the running
                    // result before the loop.
                    fixup = BrideTo.Data.Num.qctcomp(L1, R0, dQuadCT) != 0; pcount0 = state.pcount0;
                    while (true)
                    {
                        q = fixup; L1 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); ipfnR = true;
                        fixup = BrideTo.Data.Num.qctcomp(L1, R0, dQuadCT) != 0;
                        // The AND with the previous result makes the bit true only if no pair in
                        // the run was tolerantly equal.
                        Ib = q; lb = q; rb = Ib; ipfnR = false; fixup &= rb;
                        if (--pcount0 <= 0) break;
                    }
                    Z[xZ] = fixup; xZ--;
                    if (apl.DATTN()) return;
                    // The held right element is left behind only here, by R2.
                    xR += R2;
                }
                xL += L3;
                xR += R3;
                xZ += Z2;
            }
            fcsL.px = xL;
            fcsR.px = xR;
            fcsZ.px = xZ;
        }

        /// <summary>
        /// Not-equal kernel for a BoolArray right argument walked backward one element per pair
        /// alongside L.
        /// </summary>
        internal static void ScexFn925(BrideTo.Core.Scex.ScexState state)
        {
            BrideTo.Core.Apl apl = state.Apl;
            double dQuadCT = apl.QuadCT;
            BrideTo.Core.ScexFcs fcsL = state.lfcs;
            BrideTo.Core.ScexFcs fcsR = state.rfcs;
            BrideTo.Core.ScexFcs fcsZ = state.zfcs;
            int xL = fcsL.px;
            int xR = fcsR.px;
            int xZ = fcsZ.px;
            int R2 = fcsR.inc2;
            int Z2 = fcsZ.inc2;
            int L3 = fcsL.inc3;
            int R3 = fcsR.inc3;
            double[] L = fcsL.d;
            BrideTo.Data.BoolArray R = fcsR.b;
            BrideTo.Data.BoolArray Z = fcsZ.b;
            bool Ib;
            double L0, R0;
            bool lb, rb;
            double L1;
            bool fixup, q;
            int w, pcount0, pcount1, pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {
                    // Both cursors step back by one, and each bool is converted to double before
                    // the tolerant comparison.
                    L1 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); xR--; ipfnR = true;
                    fixup = BrideTo.Data.Num.qctcomp(L1, R0, dQuadCT) != 0; pcount0 = state.pcount0;
                    while (true)
                    {
                        q = fixup; L1 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); xR--; ipfnR = true;
                        // This pass's inequality is ANDed into the result carried from earlier
                        // pairs.
                        fixup = BrideTo.Data.Num.qctcomp(L1, R0, dQuadCT) != 0;
                        Ib = q; lb = q; rb = Ib; ipfnR = false; fixup &= rb;
                        if (--pcount0 <= 0) break;
                    }
                    // One bit is stored per run, at descending positions of Z.
                    Z[xZ] = fixup; xZ--;
                    // An early return leaves the px fields unchanged from entry.
                    if (apl.DATTN()) return;
                    xR += R2;
                }
                xL += L3;
                xR += R3;
                xZ += Z2;
            }
            fcsL.px = xL;
            fcsR.px = xR;
            fcsZ.px = xZ;
        }

        /// <summary>
        /// Not-equal kernel for a BoolArray right argument in which R and Z step by inc1 + 1, as in
        /// ScexFn920.
        /// </summary>
        internal static void ScexFn926(BrideTo.Core.Scex.ScexState state)
        {
            BrideTo.Core.Apl apl = state.Apl;
            double dQuadCT = apl.QuadCT;
            BrideTo.Core.ScexFcs fcsL = state.lfcs;
            BrideTo.Core.ScexFcs fcsR = state.rfcs;
            BrideTo.Core.ScexFcs fcsZ = state.zfcs;
            int xL = fcsL.px;
            int xR = fcsR.px;
            int xZ = fcsZ.px;
            int R1 = fcsR.inc1 + 1;
            int Z1 = fcsZ.inc1 + 1;
            int R2 = fcsR.inc2;
            int Z2 = fcsZ.inc2;
            int L3 = fcsL.inc3;
            int R3 = fcsR.inc3;
            double[] L = fcsL.d;
            BrideTo.Data.BoolArray R = fcsR.b;
            BrideTo.Data.BoolArray Z = fcsZ.b;
            bool Ib;
            double L0;
            bool lb, rb;
            double R0;
            bool fixup, q;
            int w, pcount0, pcount1, pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {
                    // R moves by R1 per pair. Because R1 comes from the right side's own inc1, R's
                    // pace can differ from L's fixed -1.
                    L0 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); xR += R1; ipfnR = true;
                    fixup = BrideTo.Data.Num.qctcomp(L0, R0, dQuadCT) != 0; pcount0 = state.pcount0;
                    while (true)
                    {
                        q = fixup; L0 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); xR += R1; ipfnR = true;
                        fixup = BrideTo.Data.Num.qctcomp(L0, R0, dQuadCT) != 0;
                        Ib = q; lb = q; rb = Ib; ipfnR = false; fixup &= rb;
                        if (--pcount0 <= 0) break;
                    }
                    // Z moves by Z1, derived from Z's own inc1, per stored bit.
                    Z[xZ] = fixup; xZ += Z1;
                    if (apl.DATTN()) return;
                    xR += R2;
                }
                xL += L3;
                xR += R3;
                xZ += Z2;
            }
            // These are the cursor positions after the last block.
            fcsL.px = xL;
            fcsR.px = xR;
            fcsZ.px = xZ;
        }

        /// <summary>
        /// Not-equal kernel for an int[] right argument held at one element per run.
        /// </summary>
        internal static void ScexFn927(BrideTo.Core.Scex.ScexState state)
        {
            BrideTo.Core.Apl apl = state.Apl;
            double dQuadCT = apl.QuadCT;
            BrideTo.Core.ScexFcs fcsL = state.lfcs;
            BrideTo.Core.ScexFcs fcsR = state.rfcs;
            BrideTo.Core.ScexFcs fcsZ = state.zfcs;
            int xL = fcsL.px;
            int xR = fcsR.px;
            int xZ = fcsZ.px;
            int R2 = fcsR.inc2;
            int Z2 = fcsZ.inc2;
            int L3 = fcsL.inc3;
            int R3 = fcsR.inc3;
            double[] L = fcsL.d;
            int[] R = fcsR.i;
            BrideTo.Data.BoolArray Z = fcsZ.b;
            bool Ib;
            double L0;
            bool lb, rb;
            double R0;
            bool fixup, q;
            int w, pcount0, pcount1, pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {
                    // xR stays put for the whole run, so the converted int is compared with each L
                    // element in turn.
                    L0 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); ipfnR = true;
                    fixup = BrideTo.Data.Num.qctcomp(L0, R0, dQuadCT) != 0; pcount0 = state.pcount0;
                    while (true)
                    {
                        q = fixup; L0 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); ipfnR = true;
                        // A nonzero qctcomp result counts as not equal, and the result is ANDed
                        // into the running bit below.
                        fixup = BrideTo.Data.Num.qctcomp(L0, R0, dQuadCT) != 0;
                        Ib = q; lb = q; rb = Ib; ipfnR = false; fixup &= rb;
                        if (--pcount0 <= 0) break;
                    }
                    Z[xZ] = fixup; xZ--;
                    if (apl.DATTN()) return;
                    // R2 moves the held element on to the next run.
                    xR += R2;
                }
                xL += L3;
                xR += R3;
                xZ += Z2;
            }
            fcsL.px = xL;
            fcsR.px = xR;
            fcsZ.px = xZ;
        }

        /// <summary>
        /// Not-equal kernel for an int[] right argument stepped backward in step with L.
        /// </summary>
        internal static void ScexFn928(BrideTo.Core.Scex.ScexState state)
        {
            BrideTo.Core.Apl apl = state.Apl;
            double dQuadCT = apl.QuadCT;
            BrideTo.Core.ScexFcs fcsL = state.lfcs;
            BrideTo.Core.ScexFcs fcsR = state.rfcs;
            BrideTo.Core.ScexFcs fcsZ = state.zfcs;
            int xL = fcsL.px;
            int xR = fcsR.px;
            int xZ = fcsZ.px;
            int R2 = fcsR.inc2;
            int Z2 = fcsZ.inc2;
            int L3 = fcsL.inc3;
            int R3 = fcsR.inc3;
            double[] L = fcsL.d;
            int[] R = fcsR.i;
            BrideTo.Data.BoolArray Z = fcsZ.b;
            bool Ib;
            double L0;
            bool lb, rb;
            double R0;
            bool fixup, q;
            int w, pcount0, pcount1, pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {
                    // Each pair consumes one int from R and one double from L, both moving
                    // downward.
                    L0 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); xR--; ipfnR = true;
                    fixup = BrideTo.Data.Num.qctcomp(L0, R0, dQuadCT) != 0; pcount0 = state.pcount0;
                    while (true)
                    {
                        q = fixup; L0 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); xR--; ipfnR = true;
                        fixup = BrideTo.Data.Num.qctcomp(L0, R0, dQuadCT) != 0;
                        Ib = q; lb = q; rb = Ib; ipfnR = false; fixup &= rb;
                        if (--pcount0 <= 0) break;
                    }
                    // The AND over the run is stored as one bit.
                    Z[xZ] = fixup; xZ--;
                    if (apl.DATTN()) return;
                    // R2 is added after the per-pair decrements.
                    xR += R2;
                }
                xL += L3;
                xR += R3;
                xZ += Z2;
            }
            fcsL.px = xL;
            fcsR.px = xR;
            fcsZ.px = xZ;
        }

        /// <summary>
        /// Not-equal kernel for an int[] right argument with R and Z stepped by inc1 + 1.
        /// </summary>
        internal static void ScexFn929(BrideTo.Core.Scex.ScexState state)
        {
            BrideTo.Core.Apl apl = state.Apl;
            double dQuadCT = apl.QuadCT;
            BrideTo.Core.ScexFcs fcsL = state.lfcs;
            BrideTo.Core.ScexFcs fcsR = state.rfcs;
            BrideTo.Core.ScexFcs fcsZ = state.zfcs;
            int xL = fcsL.px;
            int xR = fcsR.px;
            int xZ = fcsZ.px;
            int R1 = fcsR.inc1 + 1;
            int Z1 = fcsZ.inc1 + 1;
            int R2 = fcsR.inc2;
            int Z2 = fcsZ.inc2;
            int L3 = fcsL.inc3;
            int R3 = fcsR.inc3;
            double[] L = fcsL.d;
            int[] R = fcsR.i;
            BrideTo.Data.BoolArray Z = fcsZ.b;
            bool Ib;
            double L0;
            bool lb, rb;
            double R0;
            bool fixup, q;
            int w, pcount0, pcount1, pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {
                    // With R1 = 0 the run is compared against a single int; other R1 values stride
                    // through R.
                    L0 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); xR += R1; ipfnR = true;
                    fixup = BrideTo.Data.Num.qctcomp(L0, R0, dQuadCT) != 0; pcount0 = state.pcount0;
                    while (true)
                    {
                        q = fixup; L0 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); xR += R1; ipfnR = true;
                        fixup = BrideTo.Data.Num.qctcomp(L0, R0, dQuadCT) != 0;
                        Ib = q; lb = q; rb = Ib; ipfnR = false; fixup &= rb;
                        if (--pcount0 <= 0) break;
                    }
                    // Z advances by Z1, not by -1.
                    Z[xZ] = fixup; xZ += Z1;
                    if (apl.DATTN()) return;
                    // R2 is applied after the run, in addition to the per-pair R1 steps.
                    xR += R2;
                }
                xL += L3;
                xR += R3;
                xZ += Z2;
            }
            fcsL.px = xL;
            fcsR.px = xR;
            fcsZ.px = xZ;
        }

        /// <summary>
        /// Not-equal kernel for a double[] right argument held at one element per run. Example with
        /// pcount0 = 1: the bit is ne(L[xL], R[xR]) &amp; ne(L[xL-1], R[xR]).
        /// </summary>
        internal static void ScexFn930(BrideTo.Core.Scex.ScexState state)
        {
            BrideTo.Core.Apl apl = state.Apl;
            double dQuadCT = apl.QuadCT;
            BrideTo.Core.ScexFcs fcsL = state.lfcs;
            BrideTo.Core.ScexFcs fcsR = state.rfcs;
            BrideTo.Core.ScexFcs fcsZ = state.zfcs;
            int xL = fcsL.px;
            int xR = fcsR.px;
            int xZ = fcsZ.px;
            int R2 = fcsR.inc2;
            int Z2 = fcsZ.inc2;
            int L3 = fcsL.inc3;
            int R3 = fcsR.inc3;
            double[] L = fcsL.d;
            double[] R = fcsR.d;
            BrideTo.Data.BoolArray Z = fcsZ.b;
            bool Ib;
            double L0, R0;
            bool lb, rb;
            double L1;
            bool fixup, q;
            int w, pcount0, pcount1, pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {
                    // No conversion is made, and xR is not advanced inside the run.
                    L1 = L[xL]; xL--; R0 = R[xR]; ipfnR = true;
                    fixup = BrideTo.Data.Num.qctcomp(L1, R0, dQuadCT) != 0; pcount0 = state.pcount0;
                    while (true)
                    {
                        q = fixup; L1 = L[xL]; xL--; R0 = R[xR]; ipfnR = true;
                        fixup = BrideTo.Data.Num.qctcomp(L1, R0, dQuadCT) != 0;
                        Ib = q; lb = q; rb = Ib; ipfnR = false; fixup &= rb;
                        if (--pcount0 <= 0) break;
                    }
                    // One bit is stored per run.
                    Z[xZ] = fixup; xZ--;
                    if (apl.DATTN()) return;
                    // This is the only step for xR between runs.
                    xR += R2;
                }
                xL += L3;
                xR += R3;
                xZ += Z2;
            }
            fcsL.px = xL;
            fcsR.px = xR;
            fcsZ.px = xZ;
        }

        /// <summary>
        /// Not-equal kernel for a double[] right argument walked backward alongside L.
        /// </summary>
        internal static void ScexFn931(BrideTo.Core.Scex.ScexState state)
        {
            BrideTo.Core.Apl apl = state.Apl;
            double dQuadCT = apl.QuadCT;
            BrideTo.Core.ScexFcs fcsL = state.lfcs;
            BrideTo.Core.ScexFcs fcsR = state.rfcs;
            BrideTo.Core.ScexFcs fcsZ = state.zfcs;
            int xL = fcsL.px;
            int xR = fcsR.px;
            int xZ = fcsZ.px;
            int R2 = fcsR.inc2;
            int Z2 = fcsZ.inc2;
            int L3 = fcsL.inc3;
            int R3 = fcsR.inc3;
            double[] L = fcsL.d;
            double[] R = fcsR.d;
            BrideTo.Data.BoolArray Z = fcsZ.b;
            bool Ib;
            double L0;
            bool lb, rb;
            double R0;
            bool fixup, q;
            int w, pcount0, pcount1, pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {
                    // Both arrays are double, and both cursors drop by one per pair.
                    L0 = L[xL]; xL--; R0 = R[xR]; xR--; ipfnR = true;
                    fixup = BrideTo.Data.Num.qctcomp(L0, R0, dQuadCT) != 0; pcount0 = state.pcount0;
                    while (true)
                    {
                        q = fixup; L0 = L[xL]; xL--; R0 = R[xR]; xR--; ipfnR = true;
                        fixup = BrideTo.Data.Num.qctcomp(L0, R0, dQuadCT) != 0;
                        Ib = q; lb = q; rb = Ib; ipfnR = false; fixup &= rb;
                        if (--pcount0 <= 0) break;
                    }
                    // An early return after this store leaves the px fields at their entry values.
                    Z[xZ] = fixup; xZ--;
                    if (apl.DATTN()) return;
                    // R2 is added beyond the per-pair decrements.
                    xR += R2;
                }
                xL += L3;
                xR += R3;
                xZ += Z2;
            }
            fcsL.px = xL;
            fcsR.px = xR;
            fcsZ.px = xZ;
        }

        /// <summary>
        /// Not-equal kernel for a double[] right argument with R and Z stepped by inc1 + 1.
        /// </summary>
        internal static void ScexFn932(BrideTo.Core.Scex.ScexState state)
        {
            BrideTo.Core.Apl apl = state.Apl;
            double dQuadCT = apl.QuadCT;
            BrideTo.Core.ScexFcs fcsL = state.lfcs;
            BrideTo.Core.ScexFcs fcsR = state.rfcs;
            BrideTo.Core.ScexFcs fcsZ = state.zfcs;
            int xL = fcsL.px;
            int xR = fcsR.px;
            int xZ = fcsZ.px;
            int R1 = fcsR.inc1 + 1;
            int Z1 = fcsZ.inc1 + 1;
            int R2 = fcsR.inc2;
            int Z2 = fcsZ.inc2;
            int L3 = fcsL.inc3;
            int R3 = fcsR.inc3;
            double[] L = fcsL.d;
            double[] R = fcsR.d;
            BrideTo.Data.BoolArray Z = fcsZ.b;
            bool Ib;
            double L0;
            bool lb, rb;
            double R0;
            bool fixup, q;
            int w, pcount0, pcount1, pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {
                    // R moves by R1 after each read; R1 = 0 repeats one element for the whole run.
                    L0 = L[xL]; xL--; R0 = R[xR]; xR += R1; ipfnR = true;
                    fixup = BrideTo.Data.Num.qctcomp(L0, R0, dQuadCT) != 0; pcount0 = state.pcount0;
                    while (true)
                    {
                        q = fixup; L0 = L[xL]; xL--; R0 = R[xR]; xR += R1; ipfnR = true;
                        fixup = BrideTo.Data.Num.qctcomp(L0, R0, dQuadCT) != 0;
                        Ib = q; lb = q; rb = Ib; ipfnR = false; fixup &= rb;
                        if (--pcount0 <= 0) break;
                    }
                    // Z moves by Z1 per stored bit.
                    Z[xZ] = fixup; xZ += Z1;
                    if (apl.DATTN()) return;
                    xR += R2;
                }
                xL += L3;
                xR += R3;
                xZ += Z2;
            }
            // The write-back is reached only when every block completes.
            fcsL.px = xL;
            fcsR.px = xR;
            fcsZ.px = xZ;
        }

        /// <summary>
        /// Less-than kernel for a BoolArray right argument held fixed for the run. The bit is true
        /// only if qctcomp returns a negative value, taken here as L below R within tolerance, for
        /// every L element of the run against the same converted bool.
        /// </summary>
        internal static void ScexFn933(BrideTo.Core.Scex.ScexState state)
        {
            BrideTo.Core.Apl apl = state.Apl;
            double dQuadCT = apl.QuadCT;
            BrideTo.Core.ScexFcs fcsL = state.lfcs;
            BrideTo.Core.ScexFcs fcsR = state.rfcs;
            BrideTo.Core.ScexFcs fcsZ = state.zfcs;
            int xL = fcsL.px;
            int xR = fcsR.px;
            int xZ = fcsZ.px;
            int R2 = fcsR.inc2;
            int Z2 = fcsZ.inc2;
            int L3 = fcsL.inc3;
            int R3 = fcsR.inc3;
            double[] L = fcsL.d;
            BrideTo.Data.BoolArray R = fcsR.b;
            BrideTo.Data.BoolArray Z = fcsZ.b;
            bool Ib;
            double L0, R0;
            bool lb, rb;
            double L1;
            bool fixup, q;
            int w, pcount0, pcount1, pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {
                    L1 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); ipfnR = true;
                    // A negative result counts as less than. Zero, meaning tolerantly equal, or
                    // positive makes the pair false.
                    fixup = BrideTo.Data.Num.qctcomp(L1, R0, dQuadCT) < 0; pcount0 = state.pcount0;
                    while (true)
                    {
                        q = fixup; L1 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); ipfnR = true;
                        fixup = BrideTo.Data.Num.qctcomp(L1, R0, dQuadCT) < 0;
                        // A single pair that is not less than clears the run's bit, and the AND
                        // keeps it clear.
                        Ib = q; lb = q; rb = Ib; ipfnR = false; fixup &= rb;
                        if (--pcount0 <= 0) break;
                    }
                    Z[xZ] = fixup; xZ--;
                    if (apl.DATTN()) return;
                    // R2 moves the held element on to the next run.
                    xR += R2;
                }
                xL += L3;
                xR += R3;
                xZ += Z2;
            }
            fcsL.px = xL;
            fcsR.px = xR;
            fcsZ.px = xZ;
        }

        /// <summary>
        /// Less-than kernel for a BoolArray right argument walked backward one element per pair
        /// with L. Example with pcount0 = 1: the bit is lt(L[xL], R[xR]) &amp; lt(L[xL-1],
        /// R[xR-1]).
        /// </summary>
        internal static void ScexFn934(BrideTo.Core.Scex.ScexState state)
        {
            BrideTo.Core.Apl apl = state.Apl;
            double dQuadCT = apl.QuadCT;
            BrideTo.Core.ScexFcs fcsL = state.lfcs;
            BrideTo.Core.ScexFcs fcsR = state.rfcs;
            BrideTo.Core.ScexFcs fcsZ = state.zfcs;
            int xL = fcsL.px;
            int xR = fcsR.px;
            int xZ = fcsZ.px;
            int R2 = fcsR.inc2;
            int Z2 = fcsZ.inc2;
            int L3 = fcsL.inc3;
            int R3 = fcsR.inc3;
            double[] L = fcsL.d;
            BrideTo.Data.BoolArray R = fcsR.b;
            BrideTo.Data.BoolArray Z = fcsZ.b;
            bool Ib;
            double L0, R0;
            bool lb, rb;
            double L1;
            bool fixup, q;
            int w, pcount0, pcount1, pcount2;
            ref bool ipfnR = ref state.ipfnR;

            for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
            {
                for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
                {
                    // Each bool is converted to double before qctcomp, and both cursors step down
                    // by one.
                    L1 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); xR--; ipfnR = true;
                    fixup = BrideTo.Data.Num.qctcomp(L1, R0, dQuadCT) < 0; pcount0 = state.pcount0;
                    while (true)
                    {
                        q = fixup; L1 = L[xL]; xL--; R0 = BrideTo.Core.Prim.ToDouble(R[xR]); xR--; ipfnR = true;
                        // The new pair's less-than result is ANDed into the result of the earlier
                        // pairs.
                        fixup = BrideTo.Data.Num.qctcomp(L1, R0, dQuadCT) < 0;
                        Ib = q; lb = q; rb = Ib; ipfnR = false; fixup &= rb;
                        if (--pcount0 <= 0) break;
                    }
                    // One bit is stored per run, at descending positions of Z.
                    Z[xZ] = fixup; xZ--;
                    // An early return skips the write-back below.
                    if (apl.DATTN()) return;
                    xR += R2;
                }
                xL += L3;
                xR += R3;
                xZ += Z2;
            }
            // These are the cursor positions after the last block.
            fcsL.px = xL;
            fcsR.px = xR;
            fcsZ.px = xZ;
        }
    }
}
