/*
 * Computes tolerant equality between a left operand read through state.lfcs and a right operand
 * read through state.rfcs, with one method for each pairing of element types and index pattern.
 * Results go to state.zfcs. Each method copies the cursors' positions, strides and storage arrays
 * into locals, then runs pcount2 blocks of pcount1 results each. Methods that write a BoolArray
 * store one comparison per result, and methods that write an int array add up pcount0 + 1
 * converted comparisons per result. DATTN is polled after every stored result, and the positions
 * are written back into the cursors only when all loops finish.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
 

    public partial class ScexFns
    {
        /// <summary>
        /// Adds up equality results between int left items and double right items. Inside a group,
        /// mfcx moves down one place per read while rfcx stays put, so pcount0 + 1 consecutive left
        /// items are each compared with the same right item. The right item then moves on by
        /// rfcinc2.
        /// </summary>
        internal static void ScexFn110(ScexState state)
        {
            Apl __EvalSE = state.Apl;
            // QuadCT is read once here, so every comparison in the call uses the same tolerance
            // even if the interpreter's value changes before the call ends.
            double QuadCT = __EvalSE.QuadCT;
            ScexFcs mfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            // All work is done on these local copies. The ScexFcs objects see the new positions
            // only through the three stores at the end of the method.
            int mfcx = mfcs.px;
            int rfcx = rfcs.px;
            int zfcx = zfcs.px;
            // There are three steps: rfcinc2 after each stored result, mfcinc3 and rfcinc3 after
            // each block, and zfcinc2 for the result after each block. The left cursor has no
            // per-result step; between results it moves only through its reads.
            int rfcinc2 = rfcs.inc2;
            int zfcinc2 = zfcs.inc2;
            int mfcinc3 = mfcs.inc3;
            int rfcinc3 = rfcs.inc3;
            int[] mI = mfcs.i;
            double[] rD = rfcs.d;
            int[] zI = zfcs.i;
            int retn;
            double d1, d2;
            int n1, n2;
            bool cb;
            int i0, i1, i2;
            // The ref makes ipfnR an alias of state.ipfnR, so every assignment to ipfnR writes the state
            // field directly. It is raised before each comparison and lowered after each tally
            // step.
            ref bool ipfnR  = ref state.ipfnR;
            // If pcount2 is zero or negative, no element is touched, and the unchanged positions
            // are still stored back at the end.
            i2 = state.pcount2;
            if (i2 > 0)
                {
            do
            {
                // pcount1 is read again at the start of every block, and a value of zero or less
                // skips straight to the block steps.
                i1 = state.pcount1;
                if (i1 > 0)
                {
                do {
                    // The first comparison of a group is done outside the inner loop to seed n1.
                    // The int item widens to double exactly, since every 32-bit int is
                    // representable as a double.
                    d1 = mI [mfcx--];
                    d2 = rD [rfcx];
                    ipfnR = true;
                    cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                    n1 = Prim.ToInt(cb);
                    // The inner do-while runs at least once, so a group always holds at least two
                    // comparisons. With pcount0 = 2 it makes comparisons c1 and c2 after the seed
                    // c0, leaving retn = c0 + c1 + c2. With pcount0 = 0 it still runs once, giving
                    // c0 + c1.
                    i0 = state.pcount0;
                    do {
                        n2 = n1;
                        d1 = mI [mfcx--];
                        d2 = rD [rfcx];
                        ipfnR = true;
                        cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                        n1 = Prim.ToInt(cb);
                        // Because the addition is checked, a sum past int.MaxValue throws
                        // OverflowException rather than wrapping. n1 carries the running total
                        // into the next pass, where it becomes n2.
                        retn = checked(n1 + n2); n1 = retn; ipfnR = false;
                    } while (--i0 > 0);
                    // retn here is the total for the whole group, and the result index moves down
                    // one place per stored value.
                    zI[zfcx--] = retn;
			// An early return skips the write-back below, so the cursor objects keep the positions
			// they had on entry, while results already stored in zI stay there.
			if (__EvalSE.DATTN())
                            {
                            return;
                            }
                    // This is the only way rfcx moves in this method, so each group uses the next
                    // right item, rfcinc2 places away.
                    rfcx += rfcinc2;
                } while (--i1 > 0);
                }
            // The block steps are applied after the pcount1 results of a block. The result cursor
            // uses its inc2 here, while both operands use inc3.
            mfcx += mfcinc3;
            rfcx += rfcinc3;
            zfcx += zfcinc2;
            } while (--i2 > 0);
                }
            // These three stores are the only place the final positions reach the cursor objects.
            // Apart from the result array and ipfnR, they are the method's only output.
            mfcs.px = mfcx;
            rfcs.px = rfcx;
            zfcs.px = zfcx;
            return ;
        }

        /// <summary>
        /// Works like ScexFn110, but the double right index moves down together with the int left
        /// index. Each result therefore adds up pcount0 + 1 pairwise comparisons of two runs walked
        /// downward side by side.
        /// </summary>
        internal static void ScexFn111(ScexState state)
        {
            Apl __EvalSE = state.Apl;
            double QuadCT = __EvalSE.QuadCT;
            ScexFcs mfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int mfcx = mfcs.px;
            int rfcx = rfcs.px;
            int zfcx = zfcs.px;
            int rfcinc2 = rfcs.inc2;
            int zfcinc2 = zfcs.inc2;
            int mfcinc3 = mfcs.inc3;
            int rfcinc3 = rfcs.inc3;
            int[] mI = mfcs.i;
            double[] rD = rfcs.d;
            int[] zI = zfcs.i;
            int retn;
            double d1, d2;
            int n1, n2;
            bool cb;
            int i0, i1, i2;
            ref bool ipfnR  = ref state.ipfnR;
            i2 = state.pcount2;
            if (i2 > 0)
                {
            do
            {
                i1 = state.pcount1;
                if (i1 > 0)
                {
                do {
                    d1 = mI [mfcx--];
                    // rfcx moves down here on every read, and rfcinc2 is added on top after each
                    // result. Example: starting at 20 with pcount0 = 2, reads touch 20, 19 and 18,
                    // leaving 17, and with rfcinc2 = 0 the next group starts at 17.
                    d2 = rD [rfcx--];
                    ipfnR = true;
                    cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                    n1 = Prim.ToInt(cb);
                    i0 = state.pcount0;
                    do {
                        n2 = n1;
                        d1 = mI [mfcx--];
                        d2 = rD [rfcx--];
                        ipfnR = true;
                        cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                        n1 = Prim.ToInt(cb);
                        retn = checked(n1 + n2); n1 = retn; ipfnR = false;
                    } while (--i0 > 0);
                    zI[zfcx--] = retn;
			// The early return again leaves mfcs, rfcs and zfcs at their entry positions.
			if (__EvalSE.DATTN())
                            {
                            return;
                            }
                    rfcx += rfcinc2;
                } while (--i1 > 0);
                }
            mfcx += mfcinc3;
            rfcx += rfcinc3;
            zfcx += zfcinc2;
            } while (--i2 > 0);
                }
            mfcs.px = mfcx;
            rfcs.px = rfcx;
            zfcs.px = zfcx;
            return ;
        }

        /// <summary>
        /// Adds up int-left against double-right equality, with the left index moving down by one
        /// per read. The right and result indices instead move by strides derived from their
        /// cursors' inc1.
        /// </summary>
        internal static void ScexFn112(ScexState state)
        {
            Apl __EvalSE = state.Apl;
            double QuadCT = __EvalSE.QuadCT;
            ScexFcs mfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int mfcx = mfcs.px;
            int rfcx = rfcs.px;
            int zfcx = zfcs.px;
            // The stride per read is inc1 plus one. With inc1 = 2 and pcount0 = 2, a group
            // starting at 10 reads 10, 13 and 16, leaving rfcx at 19 before rfcinc2 is added.
            int rfcinc1 = rfcs.inc1 + 1;
            // The result stride is also inc1 plus one, so zfcs.inc1 = -2 gives a step of -1, the
            // same movement as a decrement.
            int zfcinc1 = zfcs.inc1 + 1;
            int rfcinc2 = rfcs.inc2;
            int zfcinc2 = zfcs.inc2;
            int mfcinc3 = mfcs.inc3;
            int rfcinc3 = rfcs.inc3;
            int[] mI = mfcs.i;
            double[] rD = rfcs.d;
            int[] zI = zfcs.i;
            int retn;
            double d1, d2;
            int n1, n2;
            bool cb;
            int i0, i1, i2;
            ref bool ipfnR  = ref state.ipfnR;
            i2 = state.pcount2;
            if (i2 > 0)
                {
            do
            {
                i1 = state.pcount1;
                if (i1 > 0)
                {
                do {
                    d1 = mI [mfcx--];
                    d2 = rD [rfcx];
                    // The right index advances after the read, so the element at the entry
                    // position is used first.
                    rfcx += rfcinc1;
                    ipfnR = true;
                    cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                    n1 = Prim.ToInt(cb);
                    i0 = state.pcount0;
                    do {
                        n2 = n1;
                        d1 = mI [mfcx--];
                        d2 = rD [rfcx];
                        rfcx += rfcinc1;
                        ipfnR = true;
                        cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                        n1 = Prim.ToInt(cb);
                        retn = checked(n1 + n2); n1 = retn; ipfnR = false;
                    } while (--i0 > 0);
                    // The store uses the current zfcx and only then moves by zfcinc1, unlike the
                    // decrementing variants that move inside the index expression.
                    zI[zfcx] = retn;
                    zfcx += zfcinc1;
			if (__EvalSE.DATTN())
                            {
                            return;
                            }
                    // After each result the right index has moved rfcinc1 per read plus rfcinc2, a
                    // total of (pcount0 + 1) × rfcinc1 + rfcinc2.
                    rfcx += rfcinc2;
                } while (--i1 > 0);
                }
            mfcx += mfcinc3;
            rfcx += rfcinc3;
            zfcx += zfcinc2;
            } while (--i2 > 0);
                }
            mfcs.px = mfcx;
            rfcs.px = rfcx;
            zfcs.px = zfcx;
            return ;
        }

        /// <summary>
        /// Compares double left items with Boolean right items one pair at a time, storing each
        /// outcome directly in a BoolArray. All three indices move down together, and pcount0 is
        /// not used here.
        /// </summary>
        internal static void ScexFn113(ScexState state)
        {
            Apl __EvalSE = state.Apl;
            double QuadCT = __EvalSE.QuadCT;
            ScexFcs mfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int mfcx = mfcs.px;
            int rfcx = rfcs.px;
            int zfcx = zfcs.px;
            int rfcinc2 = rfcs.inc2;
            int zfcinc2 = zfcs.inc2;
            int mfcinc3 = mfcs.inc3;
            int rfcinc3 = rfcs.inc3;
            double[] mD = mfcs.d;
            BoolArray rB = rfcs.b;
            BoolArray zB = zfcs.b;
            double d1, d2;
            bool retn;
            int i1, i2;
            ref bool ipfnR  = ref state.ipfnR;
            i2 = state.pcount2;
            if (i2 > 0)
                {
            do
            {
                i1 = state.pcount1;
                if (i1 > 0)
                {
                do {
                    d1 = mD [mfcx--];
                    d2 = Prim.ToDouble(rB [rfcx--]);
                    // In the one-comparison-per-result methods ipfnR is raised here and not
                    // lowered again, so once any comparison runs it is left true when the method
                    // returns.
                    ipfnR = true;
                    // The result is the equality test itself: a zero from qctcomp means equal
                    // within QuadCT.
                    retn = Num.qctcomp(d1, d2, QuadCT) == 0;
                    zB[zfcx--] = retn;
			if (__EvalSE.DATTN())
                            {
                            return;
                            }
                    rfcx += rfcinc2;
                } while (--i1 > 0);
                }
            mfcx += mfcinc3;
            rfcx += rfcinc3;
            zfcx += zfcinc2;
            } while (--i2 > 0);
                }
            mfcs.px = mfcx;
            rfcs.px = rfcx;
            zfcs.px = zfcx;
            return ;
        }

        /// <summary>
        /// Adds up equality results between one double left item and a run of Boolean right items.
        /// mfcx is not changed by reads, so the same left item is used for every result of a block,
        /// and it moves on only by mfcinc3.
        /// </summary>
        internal static void ScexFn114(ScexState state)
        {
            Apl __EvalSE = state.Apl;
            double QuadCT = __EvalSE.QuadCT;
            ScexFcs mfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int mfcx = mfcs.px;
            int rfcx = rfcs.px;
            int zfcx = zfcs.px;
            int rfcinc2 = rfcs.inc2;
            int zfcinc2 = zfcs.inc2;
            int mfcinc3 = mfcs.inc3;
            int rfcinc3 = rfcs.inc3;
            double[] mD = mfcs.d;
            BoolArray rB = rfcs.b;
            int[] zI = zfcs.i;
            int retn;
            double d1, d2;
            int n1, n2;
            bool cb;
            int i0, i1, i2;
            ref bool ipfnR  = ref state.ipfnR;
            i2 = state.pcount2;
            if (i2 > 0)
                {
            do
            {
                i1 = state.pcount1;
                if (i1 > 0)
                {
                do {
                    // Reading mD[mfcx] without moving the index is what keeps the left item fixed
                    // across the group and across the pcount1 results that follow.
                    d1 = mD [mfcx];
                    d2 = Prim.ToDouble(rB [rfcx--]);
                    ipfnR = true;
                    cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                    n1 = Prim.ToInt(cb);
                    i0 = state.pcount0;
                    do {
                        n2 = n1;
                        d1 = mD [mfcx];
                        d2 = Prim.ToDouble(rB [rfcx--]);
                        ipfnR = true;
                        cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                        n1 = Prim.ToInt(cb);
                        retn = checked(n1 + n2); n1 = retn; ipfnR = false;
                    } while (--i0 > 0);
                    // Each stored count covers pcount0 + 1 right items walked downward, and
                    // rfcinc2 then adjusts the start of the next group.
                    zI[zfcx--] = retn;
			if (__EvalSE.DATTN())
                            {
                            return;
                            }
                    rfcx += rfcinc2;
                } while (--i1 > 0);
                }
            // This block step is the only movement of the left index in this method.
            mfcx += mfcinc3;
            rfcx += rfcinc3;
            zfcx += zfcinc2;
            } while (--i2 > 0);
                }
            mfcs.px = mfcx;
            rfcs.px = rfcx;
            zfcs.px = zfcx;
            return ;
        }

        /// <summary>
        /// Compares double left items, read downward, with Boolean right items read at stride
        /// rfcs.inc1 + 1. Each Boolean outcome is stored at stride zfcs.inc1 + 1.
        /// </summary>
        internal static void ScexFn115(ScexState state)
        {
            Apl __EvalSE = state.Apl;
            double QuadCT = __EvalSE.QuadCT;
            ScexFcs mfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int mfcx = mfcs.px;
            int rfcx = rfcs.px;
            int zfcx = zfcs.px;
            int rfcinc1 = rfcs.inc1 + 1;
            int zfcinc1 = zfcs.inc1 + 1;
            int rfcinc2 = rfcs.inc2;
            int zfcinc2 = zfcs.inc2;
            int mfcinc3 = mfcs.inc3;
            int rfcinc3 = rfcs.inc3;
            double[] mD = mfcs.d;
            BoolArray rB = rfcs.b;
            BoolArray zB = zfcs.b;
            double d1, d2;
            bool retn;
            int i1, i2;
            ref bool ipfnR  = ref state.ipfnR;
            i2 = state.pcount2;
            if (i2 > 0)
                {
            do
            {
                i1 = state.pcount1;
                if (i1 > 0)
                {
                do {
                    d1 = mD [mfcx--];
                    d2 = Prim.ToDouble(rB [rfcx]);
                    // Per result, the right index moves rfcinc1 here and then rfcinc2 below. With
                    // inc1 = 0 (a stride of 1) and rfcinc2 = 4, it advances 5 places per result.
                    rfcx += rfcinc1;
                    ipfnR = true;
                    retn = Num.qctcomp(d1, d2, QuadCT) == 0;
                    zB[zfcx] = retn;
                    // The result index moves only through this stride within a block, and through
                    // zfcinc2 between blocks.
                    zfcx += zfcinc1;
			if (__EvalSE.DATTN())
                            {
                            return;
                            }
                    rfcx += rfcinc2;
                } while (--i1 > 0);
                }
            mfcx += mfcinc3;
            rfcx += rfcinc3;
            zfcx += zfcinc2;
            } while (--i2 > 0);
                }
            mfcs.px = mfcx;
            rfcs.px = rfcx;
            zfcs.px = zfcx;
            return ;
        }

        /// <summary>
        /// Adds up equality results between a fixed double left item and Boolean right items read
        /// at stride rfcs.inc1 + 1. Each group total is stored in an int array at stride zfcs.inc1
        /// + 1.
        /// </summary>
        internal static void ScexFn116(ScexState state)
        {
            Apl __EvalSE = state.Apl;
            double QuadCT = __EvalSE.QuadCT;
            ScexFcs mfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int mfcx = mfcs.px;
            int rfcx = rfcs.px;
            int zfcx = zfcs.px;
            int rfcinc1 = rfcs.inc1 + 1;
            int zfcinc1 = zfcs.inc1 + 1;
            int rfcinc2 = rfcs.inc2;
            int zfcinc2 = zfcs.inc2;
            int mfcinc3 = mfcs.inc3;
            int rfcinc3 = rfcs.inc3;
            double[] mD = mfcs.d;
            BoolArray rB = rfcs.b;
            int[] zI = zfcs.i;
            int retn;
            double d1, d2;
            int n1, n2;
            bool cb;
            int i0, i1, i2;
            ref bool ipfnR  = ref state.ipfnR;
            i2 = state.pcount2;
            if (i2 > 0)
                {
            do
            {
                i1 = state.pcount1;
                if (i1 > 0)
                {
                do {
                    // The left index is only read here, not changed, so the same left item serves
                    // the whole block.
                    d1 = mD [mfcx];
                    d2 = Prim.ToDouble(rB [rfcx]);
                    rfcx += rfcinc1;
                    ipfnR = true;
                    cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                    n1 = Prim.ToInt(cb);
                    i0 = state.pcount0;
                    do {
                        n2 = n1;
                        d1 = mD [mfcx];
                        d2 = Prim.ToDouble(rB [rfcx]);
                        rfcx += rfcinc1;
                        ipfnR = true;
                        cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                        n1 = Prim.ToInt(cb);
                        // The group total is the sum of pcount0 + 1 converted comparisons. With
                        // pcount0 = 3, four Boolean right items are compared against the one left
                        // item.
                        retn = checked(n1 + n2); n1 = retn; ipfnR = false;
                    } while (--i0 > 0);
                    zI[zfcx] = retn;
                    zfcx += zfcinc1;
			if (__EvalSE.DATTN())
                            {
                            return;
                            }
                    // rfcinc2 is added after the strided reads, so it sets the gap between the
                    // last item of one group and the first item of the next.
                    rfcx += rfcinc2;
                } while (--i1 > 0);
                }
            mfcx += mfcinc3;
            rfcx += rfcinc3;
            zfcx += zfcinc2;
            } while (--i2 > 0);
                }
            mfcs.px = mfcx;
            rfcs.px = rfcx;
            zfcs.px = zfcx;
            return ;
        }

        /// <summary>
        /// Compares double left items with int right items pairwise, all three indices moving down
        /// together, and stores each outcome in a BoolArray.
        /// </summary>
        internal static void ScexFn117(ScexState state)
        {
            Apl __EvalSE = state.Apl;
            double QuadCT = __EvalSE.QuadCT;
            ScexFcs mfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int mfcx = mfcs.px;
            int rfcx = rfcs.px;
            int zfcx = zfcs.px;
            int rfcinc2 = rfcs.inc2;
            int zfcinc2 = zfcs.inc2;
            int mfcinc3 = mfcs.inc3;
            int rfcinc3 = rfcs.inc3;
            double[] mD = mfcs.d;
            int[] rI = rfcs.i;
            BoolArray zB = zfcs.b;
            double d1, d2;
            bool retn;
            int i1, i2;
            ref bool ipfnR  = ref state.ipfnR;
            i2 = state.pcount2;
            if (i2 > 0)
                {
            do
            {
                i1 = state.pcount1;
                if (i1 > 0)
                {
                do {
                    d1 = mD [mfcx--];
                    // The int right item widens to double exactly before the tolerant comparison.
                    d2 = rI [rfcx--];
                    ipfnR = true;
                    retn = Num.qctcomp(d1, d2, QuadCT) == 0;
                    zB[zfcx--] = retn;
			if (__EvalSE.DATTN())
                            {
                            return;
                            }
                    // With all indices decrementing, rfcinc2 is the only per-result adjustment,
                    // and it applies only to the right operand.
                    rfcx += rfcinc2;
                } while (--i1 > 0);
                }
            mfcx += mfcinc3;
            rfcx += rfcinc3;
            zfcx += zfcinc2;
            } while (--i2 > 0);
                }
            mfcs.px = mfcx;
            rfcs.px = rfcx;
            zfcs.px = zfcx;
            return ;
        }

        /// <summary>
        /// Adds up equality results between a fixed double left item and int right items walked
        /// downward, storing one int total per group.
        /// </summary>
        internal static void ScexFn118(ScexState state)
        {
            Apl __EvalSE = state.Apl;
            double QuadCT = __EvalSE.QuadCT;
            ScexFcs mfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int mfcx = mfcs.px;
            int rfcx = rfcs.px;
            int zfcx = zfcs.px;
            int rfcinc2 = rfcs.inc2;
            int zfcinc2 = zfcs.inc2;
            int mfcinc3 = mfcs.inc3;
            int rfcinc3 = rfcs.inc3;
            double[] mD = mfcs.d;
            int[] rI = rfcs.i;
            int[] zI = zfcs.i;
            int retn;
            double d1, d2;
            int n1, n2;
            bool cb;
            int i0, i1, i2;
            ref bool ipfnR  = ref state.ipfnR;
            i2 = state.pcount2;
            if (i2 > 0)
                {
            do
            {
                i1 = state.pcount1;
                if (i1 > 0)
                {
                do {
                    // mfcx is left unchanged, so every comparison in the block uses the same left
                    // item.
                    d1 = mD [mfcx];
                    d2 = rI [rfcx--];
                    ipfnR = true;
                    cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                    n1 = Prim.ToInt(cb);
                    i0 = state.pcount0;
                    do {
                        n2 = n1;
                        d1 = mD [mfcx];
                        d2 = rI [rfcx--];
                        ipfnR = true;
                        cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                        n1 = Prim.ToInt(cb);
                        retn = checked(n1 + n2); n1 = retn; ipfnR = false;
                    } while (--i0 > 0);
                    // The stored total covers pcount0 + 1 right items, and rfcx then shifts by
                    // rfcinc2 for the next group.
                    zI[zfcx--] = retn;
			if (__EvalSE.DATTN())
                            {
                            return;
                            }
                    rfcx += rfcinc2;
                } while (--i1 > 0);
                }
            mfcx += mfcinc3;
            rfcx += rfcinc3;
            zfcx += zfcinc2;
            } while (--i2 > 0);
                }
            mfcs.px = mfcx;
            rfcs.px = rfcx;
            zfcs.px = zfcx;
            return ;
        }

        /// <summary>
        /// Compares double left items walked downward with int right items read at stride rfcs.inc1
        /// + 1, storing each outcome at stride zfcs.inc1 + 1.
        /// </summary>
        internal static void ScexFn119(ScexState state)
        {
            Apl __EvalSE = state.Apl;
            double QuadCT = __EvalSE.QuadCT;
            ScexFcs mfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int mfcx = mfcs.px;
            int rfcx = rfcs.px;
            int zfcx = zfcs.px;
            int rfcinc1 = rfcs.inc1 + 1;
            int zfcinc1 = zfcs.inc1 + 1;
            int rfcinc2 = rfcs.inc2;
            int zfcinc2 = zfcs.inc2;
            int mfcinc3 = mfcs.inc3;
            int rfcinc3 = rfcs.inc3;
            double[] mD = mfcs.d;
            int[] rI = rfcs.i;
            BoolArray zB = zfcs.b;
            double d1, d2;
            bool retn;
            int i1, i2;
            ref bool ipfnR  = ref state.ipfnR;
            i2 = state.pcount2;
            if (i2 > 0)
                {
            do
            {
                i1 = state.pcount1;
                if (i1 > 0)
                {
                do {
                    d1 = mD [mfcx--];
                    d2 = rI [rfcx];
                    // Advancing after the read means the first comparison uses the right element
                    // at the entry position.
                    rfcx += rfcinc1;
                    ipfnR = true;
                    retn = Num.qctcomp(d1, d2, QuadCT) == 0;
                    zB[zfcx] = retn;
                    // The Boolean result is written before the DATTN check, so an early return
                    // still keeps this result in zB.
                    zfcx += zfcinc1;
			if (__EvalSE.DATTN())
                            {
                            return;
                            }
                    rfcx += rfcinc2;
                } while (--i1 > 0);
                }
            mfcx += mfcinc3;
            rfcx += rfcinc3;
            zfcx += zfcinc2;
            } while (--i2 > 0);
                }
            mfcs.px = mfcx;
            rfcs.px = rfcx;
            zfcs.px = zfcx;
            return ;
        }

        /// <summary>
        /// Adds up equality results between a fixed double left item and int right items at stride
        /// rfcs.inc1 + 1, storing one int total per group at stride zfcs.inc1 + 1.
        /// </summary>
        internal static void ScexFn120(ScexState state)
        {
            Apl __EvalSE = state.Apl;
            double QuadCT = __EvalSE.QuadCT;
            ScexFcs mfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int mfcx = mfcs.px;
            int rfcx = rfcs.px;
            int zfcx = zfcs.px;
            int rfcinc1 = rfcs.inc1 + 1;
            int zfcinc1 = zfcs.inc1 + 1;
            int rfcinc2 = rfcs.inc2;
            int zfcinc2 = zfcs.inc2;
            int mfcinc3 = mfcs.inc3;
            int rfcinc3 = rfcs.inc3;
            double[] mD = mfcs.d;
            int[] rI = rfcs.i;
            int[] zI = zfcs.i;
            int retn;
            double d1, d2;
            int n1, n2;
            bool cb;
            int i0, i1, i2;
            ref bool ipfnR  = ref state.ipfnR;
            i2 = state.pcount2;
            if (i2 > 0)
                {
            do
            {
                i1 = state.pcount1;
                if (i1 > 0)
                {
                do {
                    d1 = mD [mfcx];
                    d2 = rI [rfcx];
                    rfcx += rfcinc1;
                    ipfnR = true;
                    cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                    n1 = Prim.ToInt(cb);
                    i0 = state.pcount0;
                    do {
                        n2 = n1;
                        d1 = mD [mfcx];
                        d2 = rI [rfcx];
                        // Each pass moves the right index by the stride, so a group spans (pcount0
                        // + 1) × rfcinc1 places before rfcinc2 is added.
                        rfcx += rfcinc1;
                        ipfnR = true;
                        cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                        n1 = Prim.ToInt(cb);
                        retn = checked(n1 + n2); n1 = retn; ipfnR = false;
                    } while (--i0 > 0);
                    // The total goes to the current result slot, and zfcx then moves by its stride
                    // rather than by one.
                    zI[zfcx] = retn;
                    zfcx += zfcinc1;
			if (__EvalSE.DATTN())
                            {
                            return;
                            }
                    rfcx += rfcinc2;
                } while (--i1 > 0);
                }
            mfcx += mfcinc3;
            rfcx += rfcinc3;
            zfcx += zfcinc2;
            } while (--i2 > 0);
                }
            mfcs.px = mfcx;
            rfcs.px = rfcx;
            zfcs.px = zfcx;
            return ;
        }

        /// <summary>
        /// Compares two double operands pairwise, all indices moving down together, and stores each
        /// outcome in a BoolArray.
        /// </summary>
        internal static void ScexFn121(ScexState state)
        {
            Apl __EvalSE = state.Apl;
            double QuadCT = __EvalSE.QuadCT;
            ScexFcs mfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int mfcx = mfcs.px;
            int rfcx = rfcs.px;
            int zfcx = zfcs.px;
            int rfcinc2 = rfcs.inc2;
            int zfcinc2 = zfcs.inc2;
            int mfcinc3 = mfcs.inc3;
            int rfcinc3 = rfcs.inc3;
            double[] mD = mfcs.d;
            double[] rD = rfcs.d;
            BoolArray zB = zfcs.b;
            double d1, d2;
            bool retn;
            int i1, i2;
            ref bool ipfnR  = ref state.ipfnR;
            i2 = state.pcount2;
            if (i2 > 0)
                {
            do
            {
                i1 = state.pcount1;
                if (i1 > 0)
                {
                do {
                    d1 = mD [mfcx--];
                    d2 = rD [rfcx--];
                    ipfnR = true;
                    // Both sides are already doubles, so the only tolerance applied is QuadCT
                    // inside qctcomp.
                    retn = Num.qctcomp(d1, d2, QuadCT) == 0;
                    zB[zfcx--] = retn;
			if (__EvalSE.DATTN())
                            {
                            return;
                            }
                    rfcx += rfcinc2;
                } while (--i1 > 0);
                }
            mfcx += mfcinc3;
            rfcx += rfcinc3;
            zfcx += zfcinc2;
            } while (--i2 > 0);
                }
            mfcs.px = mfcx;
            rfcs.px = rfcx;
            zfcs.px = zfcx;
            return ;
        }

        /// <summary>
        /// Adds up equality results between a fixed double left item and double right items walked
        /// downward, storing one int total per group.
        /// </summary>
        internal static void ScexFn122(ScexState state)
        {
            Apl __EvalSE = state.Apl;
            double QuadCT = __EvalSE.QuadCT;
            ScexFcs mfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int mfcx = mfcs.px;
            int rfcx = rfcs.px;
            int zfcx = zfcs.px;
            int rfcinc2 = rfcs.inc2;
            int zfcinc2 = zfcs.inc2;
            int mfcinc3 = mfcs.inc3;
            int rfcinc3 = rfcs.inc3;
            double[] mD = mfcs.d;
            double[] rD = rfcs.d;
            int[] zI = zfcs.i;
            int retn;
            double d1, d2;
            int n1, n2;
            bool cb;
            int i0, i1, i2;
            ref bool ipfnR  = ref state.ipfnR;
            i2 = state.pcount2;
            if (i2 > 0)
                {
            do
            {
                i1 = state.pcount1;
                if (i1 > 0)
                {
                do {
                    // Keeping mfcx fixed means every group in the block is compared against the
                    // same left item.
                    d1 = mD [mfcx];
                    d2 = rD [rfcx--];
                    ipfnR = true;
                    cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                    n1 = Prim.ToInt(cb);
                    i0 = state.pcount0;
                    do {
                        n2 = n1;
                        d1 = mD [mfcx];
                        d2 = rD [rfcx--];
                        ipfnR = true;
                        cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                        n1 = Prim.ToInt(cb);
                        // The checked addition throws if the running total passes int.MaxValue,
                        // and ipfnR is lowered after each step.
                        retn = checked(n1 + n2); n1 = retn; ipfnR = false;
                    } while (--i0 > 0);
                    zI[zfcx--] = retn;
			if (__EvalSE.DATTN())
                            {
                            return;
                            }
                    rfcx += rfcinc2;
                } while (--i1 > 0);
                }
            mfcx += mfcinc3;
            rfcx += rfcinc3;
            zfcx += zfcinc2;
            } while (--i2 > 0);
                }
            mfcs.px = mfcx;
            rfcs.px = rfcx;
            zfcs.px = zfcx;
            return ;
        }

        /// <summary>
        /// Compares double left items walked downward with double right items at stride rfcs.inc1 +
        /// 1, storing each outcome at stride zfcs.inc1 + 1.
        /// </summary>
        internal static void ScexFn123(ScexState state)
        {
            Apl __EvalSE = state.Apl;
            double QuadCT = __EvalSE.QuadCT;
            ScexFcs mfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int mfcx = mfcs.px;
            int rfcx = rfcs.px;
            int zfcx = zfcs.px;
            int rfcinc1 = rfcs.inc1 + 1;
            int zfcinc1 = zfcs.inc1 + 1;
            int rfcinc2 = rfcs.inc2;
            int zfcinc2 = zfcs.inc2;
            int mfcinc3 = mfcs.inc3;
            int rfcinc3 = rfcs.inc3;
            double[] mD = mfcs.d;
            double[] rD = rfcs.d;
            BoolArray zB = zfcs.b;
            double d1, d2;
            bool retn;
            int i1, i2;
            ref bool ipfnR  = ref state.ipfnR;
            i2 = state.pcount2;
            if (i2 > 0)
                {
            do
            {
                i1 = state.pcount1;
                if (i1 > 0)
                {
                do {
                    d1 = mD [mfcx--];
                    d2 = rD [rfcx];
                    // With rfcs.inc1 = 0 this steps one place forward, the opposite direction to
                    // the left index's decrement.
                    rfcx += rfcinc1;
                    ipfnR = true;
                    retn = Num.qctcomp(d1, d2, QuadCT) == 0;
                    zB[zfcx] = retn;
                    zfcx += zfcinc1;
			if (__EvalSE.DATTN())
                            {
                            return;
                            }
                    rfcx += rfcinc2;
                } while (--i1 > 0);
                }
            mfcx += mfcinc3;
            rfcx += rfcinc3;
            zfcx += zfcinc2;
            } while (--i2 > 0);
                }
            mfcs.px = mfcx;
            rfcs.px = rfcx;
            zfcs.px = zfcx;
            return ;
        }

        /// <summary>
        /// Adds up equality results between a fixed double left item and double right items at
        /// stride rfcs.inc1 + 1, with int totals stored at stride zfcs.inc1 + 1.
        /// </summary>
        internal static void ScexFn124(ScexState state)
        {
            Apl __EvalSE = state.Apl;
            double QuadCT = __EvalSE.QuadCT;
            ScexFcs mfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int mfcx = mfcs.px;
            int rfcx = rfcs.px;
            int zfcx = zfcs.px;
            int rfcinc1 = rfcs.inc1 + 1;
            int zfcinc1 = zfcs.inc1 + 1;
            int rfcinc2 = rfcs.inc2;
            int zfcinc2 = zfcs.inc2;
            int mfcinc3 = mfcs.inc3;
            int rfcinc3 = rfcs.inc3;
            double[] mD = mfcs.d;
            double[] rD = rfcs.d;
            int[] zI = zfcs.i;
            int retn;
            double d1, d2;
            int n1, n2;
            bool cb;
            int i0, i1, i2;
            ref bool ipfnR  = ref state.ipfnR;
            i2 = state.pcount2;
            if (i2 > 0)
                {
            do
            {
                i1 = state.pcount1;
                if (i1 > 0)
                {
                do {
                    d1 = mD [mfcx];
                    d2 = rD [rfcx];
                    // The stride is applied on every read, including the seed read before the
                    // inner loop.
                    rfcx += rfcinc1;
                    ipfnR = true;
                    cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                    n1 = Prim.ToInt(cb);
                    i0 = state.pcount0;
                    do {
                        n2 = n1;
                        d1 = mD [mfcx];
                        d2 = rD [rfcx];
                        rfcx += rfcinc1;
                        ipfnR = true;
                        cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                        n1 = Prim.ToInt(cb);
                        retn = checked(n1 + n2); n1 = retn; ipfnR = false;
                    } while (--i0 > 0);
                    zI[zfcx] = retn;
                    zfcx += zfcinc1;
			if (__EvalSE.DATTN())
                            {
                            return;
                            }
                    rfcx += rfcinc2;
                } while (--i1 > 0);
                }
            mfcx += mfcinc3;
            rfcx += rfcinc3;
            zfcx += zfcinc2;
            } while (--i2 > 0);
                }
            mfcs.px = mfcx;
            rfcs.px = rfcx;
            zfcs.px = zfcx;
            return ;
        }

        /// <summary>
        /// Adds up equality results between double left items walked downward and a single Boolean
        /// right item. rfcx stays put inside a group and moves only by rfcinc2 after each result,
        /// and by rfcinc3 between blocks.
        /// </summary>
        internal static void ScexFn125(ScexState state)
        {
            Apl __EvalSE = state.Apl;
            double QuadCT = __EvalSE.QuadCT;
            ScexFcs mfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int mfcx = mfcs.px;
            int rfcx = rfcs.px;
            int zfcx = zfcs.px;
            int rfcinc2 = rfcs.inc2;
            int zfcinc2 = zfcs.inc2;
            int mfcinc3 = mfcs.inc3;
            int rfcinc3 = rfcs.inc3;
            double[] mD = mfcs.d;
            BoolArray rB = rfcs.b;
            int[] zI = zfcs.i;
            int retn;
            double d1, d2;
            int n1, n2;
            bool cb;
            int i0, i1, i2;
            ref bool ipfnR  = ref state.ipfnR;
            i2 = state.pcount2;
            if (i2 > 0)
                {
            do
            {
                i1 = state.pcount1;
                if (i1 > 0)
                {
                do {
                    d1 = mD [mfcx--];
                    // The right index is read but not moved, so all pcount0 + 1 left items of the
                    // group are compared against this one converted Boolean.
                    d2 = Prim.ToDouble(rB [rfcx]);
                    ipfnR = true;
                    cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                    n1 = Prim.ToInt(cb);
                    i0 = state.pcount0;
                    do {
                        n2 = n1;
                        d1 = mD [mfcx--];
                        d2 = Prim.ToDouble(rB [rfcx]);
                        ipfnR = true;
                        cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                        n1 = Prim.ToInt(cb);
                        retn = checked(n1 + n2); n1 = retn; ipfnR = false;
                    } while (--i0 > 0);
                    zI[zfcx--] = retn;
			if (__EvalSE.DATTN())
                            {
                            return;
                            }
                    // This per-result step picks the Boolean right item for the next group.
                    rfcx += rfcinc2;
                } while (--i1 > 0);
                }
            mfcx += mfcinc3;
            rfcx += rfcinc3;
            zfcx += zfcinc2;
            } while (--i2 > 0);
                }
            mfcs.px = mfcx;
            rfcs.px = rfcx;
            zfcs.px = zfcx;
            return ;
        }

        /// <summary>
        /// Adds up equality results between double left items and Boolean right items, both walked
        /// downward together, storing one int total per group.
        /// </summary>
        internal static void ScexFn126(ScexState state)
        {
            Apl __EvalSE = state.Apl;
            double QuadCT = __EvalSE.QuadCT;
            ScexFcs mfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;
            int mfcx = mfcs.px;
            int rfcx = rfcs.px;
            int zfcx = zfcs.px;
            int rfcinc2 = rfcs.inc2;
            int zfcinc2 = zfcs.inc2;
            int mfcinc3 = mfcs.inc3;
            int rfcinc3 = rfcs.inc3;
            double[] mD = mfcs.d;
            BoolArray rB = rfcs.b;
            int[] zI = zfcs.i;
            int retn;
            double d1, d2;
            int n1, n2;
            bool cb;
            int i0, i1, i2;
            ref bool ipfnR  = ref state.ipfnR;
            i2 = state.pcount2;
            if (i2 > 0)
                {
            do
            {
                i1 = state.pcount1;
                if (i1 > 0)
                {
                do {
                    d1 = mD [mfcx--];
                    // Both indices move down on each read, so a group pairs pcount0 + 1
                    // consecutive left items with pcount0 + 1 consecutive right items.
                    d2 = Prim.ToDouble(rB [rfcx--]);
                    ipfnR = true;
                    cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                    n1 = Prim.ToInt(cb);
                    i0 = state.pcount0;
                    do {
                        n2 = n1;
                        d1 = mD [mfcx--];
                        d2 = Prim.ToDouble(rB [rfcx--]);
                        ipfnR = true;
                        cb = Num.qctcomp(d1, d2, QuadCT) == 0;
                        n1 = Prim.ToInt(cb);
                        retn = checked(n1 + n2); n1 = retn; ipfnR = false;
                    } while (--i0 > 0);
                    // The total is stored and zfcx moves down, and after the DATTN check rfcinc2
                    // adjusts only the right index.
                    zI[zfcx--] = retn;
			if (__EvalSE.DATTN())
                            {
                            return;
                            }
                    rfcx += rfcinc2;
                } while (--i1 > 0);
                }
            mfcx += mfcinc3;
            rfcx += rfcinc3;
            zfcx += zfcinc2;
            } while (--i2 > 0);
                }
            mfcs.px = mfcx;
            rfcs.px = rfcx;
            zfcs.px = zfcx;
            return ;
        }
    }
} // End namespace
