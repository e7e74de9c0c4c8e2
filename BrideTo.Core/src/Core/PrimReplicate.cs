using System;
using System.Diagnostics;
using BrideTo.Data;
using static BrideTo.Data.Num;
namespace BrideTo.Core
{
    public partial class Prim
    {
        [DevStatus(DNF.ReplicateLastAxis, "CodeBy: Devon", "Done", "TestBy: Morgan", "TestBy: Riley")]
        internal static Aval ReplicateLastAxis(Apl apl, Aval left, Aval right)
        {
            // Replicate along the last axis. A scalar right argument has rank 0, so LastCoordinate
            // gives axis 0.
            return ReplicateExpand(apl, left, right, LastCoordinate(right), false);
        }

        [DevStatus(DNF.ReplicateFirstAxis, "CodeBy: Devon", "Done", "TestBy: Morgan", "TestBy: Riley")]
        internal static Aval ReplicateFirstAxis(Apl apl, Aval left, Aval right)
        {
            return ReplicateExpand(apl, left, right, 0, false);
        }

        [DevStatus(DNF.ExpandLastAxis, "CodeBy: Devon", "Done", "TestBy: Morgan", "TestBy: Riley")]
        internal static Aval ExpandLastAxis(Apl apl, Aval left, Aval right)
        {
            return ReplicateExpand(apl, left, right, LastCoordinate(right), true);
        }

        [DevStatus(DNF.ExpandFirstAxis, "CodeBy: Devon", "Done", "TestBy: Morgan", "TestBy: Riley")]
        internal static Aval ExpandFirstAxis(Apl apl, Aval left, Aval right)
        {
            return ReplicateExpand(apl, left, right, 0, true);
        }

        /// <summary>Return index of last axis in a, with a min value of 0</summary>
        internal static int LastCoordinate(Aval a)
        {
            int c = a.Rank - 1;
            if (c < 0) c = 0;
            return c;
        }

        /// <summary>
        /// Calculate the C/ operator workfunction.
        /// </summary>
        /// <param name="right">Right arg to operator.</param>
        /// <param name="left">Left arg to operator.</param>
        /// <param name="axisArg">(k) Axis element of operator.</param>
        /// <param name="expand">True for C\</param>
        /// <returns>Result of operator.</returns>
        internal static Aval ReplicateExpandWithAxis(
          Apl apl,
          Aval left,
          Aval right,
          Aval axisArg,
          bool expand)
        {
            int axis = FetchAxis(right,axisArg,null,apl.QuadIO);
            return ReplicateExpand(apl, left, right, axis, expand);
        }

        /// <summary>
        /// Shared work for replicate (C/) and expand (C\) along one axis. The left argument must be
        /// a scalar or vector. Expand needs a boolean mask, and replicate takes integer counts,
        /// where a negative count inserts that many fill items.
        /// </summary>
        internal static Aval ReplicateExpand(
            Apl apl,
            Aval left,
            Aval right,
            int axis,
            bool expand)
        {
            if (1 < left.Rank) {
                // LEFTRANKERROR
                throw new RankError();
            }


            // rest records the type the left argument has after coercion, and the later branches
            // choose their loops by it.
            DT rest = left.Type;
            // lRank holds the element count of the left argument, not its rank.
            int lRank = left.Nelm;

            if (DT.Bool == left.Type) {  // no need to change type
            } else if (DT.Int == left.Type && !expand) {
            } else {
                // Expand needs 0/1 values and replicate needs integers. FUZZERR makes a value that
                // cannot be converted within fuzz an error, so it is never truncated.
                rest = (expand ? DT.Bool : DT.Int);
                left = Coercion.Coerce(apl, left, rest, ConvFlag.FUZZERR);
            }
            int rRank = right.Rank;
            int rNelm = right.Nelm;
            int[] rShape = right.Shape;
            // A scalar right argument is treated as having one item along the axis, which lets the
            // one-to-many paths spread it.
            int rAxisDimension = rRank > 0 ? rShape[axis] : 1;

            int sumPositive;
            int countNegative;
            int sumNegative;
            int zAxisDimension;
            int prod1;
            int prod2;
            int zNelm;
            bool oneToMany;

            if (1 == lRank) {
                int lv = ftchis(left);
                if (expand)
                {
                    if (1 == lv)  // single-element left arg
                    {
                        if (rRank == 0) {
                            // With a scalar right argument the result is still a one-element
                            // vector, so 1\ s gives ,s and not s.
                            return Ravel(apl,right); // 1\ s -> ,s
                        }
                        if (1 == rAxisDimension) {
                            return right;  // 1\ s -> s
                        }
                        if (rNelm != 0) {
                            // A mask of 1 that matches a non-empty axis leaves the array
                            // unchanged.
                            return right;
                        }
                        // 1\ s ; s is empty
                        throw new LengthError();
                    }
                } else {
                    if (1 == lv)  // single-element left arg
                    {
                        if (rRank == 0) {
                            return Ravel(apl,right);  // 1/ s -> ,s
                        }
                        return right;         // 1/s -> s
                    }
                    if (0 == lv) {
                        // Keeps every other dimension of right and sets the axis length to 0, so
                        // 0/A has shape (…,0,…).
                        return BuildZ(
                          apl,
                          0,
                          0,
                          right,
                          axis);  // 0/ always results in an empty z
                    }
                }

                // Resolve a discrepancy with the right argument. Subsequently,
                // the two shall conform.
                if (((0 == lv && expand) || (1 < lv && !expand))
                    && 0 != rAxisDimension) {
                    // A single count is extended to the axis length. For example, 2/ on an axis of
                    // length 3 becomes 2 2 2, giving a result axis of length 6.
                    left = Coercion.slcoerce(apl,left,rAxisDimension);
                    lRank = left.Nelm;
                }
            }

            // Measure some statistics on the left argument vector.

            sumPositive = 0;
            countNegative = 0;
            sumNegative = 0;
            if (DT.Bool == rest)  /* left.type */
            {
                sumPositive = SumBits(left.BoolValues);
                // An all-ones mask that matches the axis length copies nothing, so right is
                // returned as it is.
                if (sumPositive == lRank && rRank > 0
                    && rAxisDimension == lRank) {
                    return right;
                }

            } else {
                AnalyzeReplicateLeftArg(
                    left.IntValues,
                    lRank,
                    out sumNegative,
                    out countNegative,
                    out sumPositive);
            }

            if (expand) {
                // In expand, the result axis length equals the mask length. The number of 1s must
                // equal the source axis length, unless the source axis has length 1.
                zAxisDimension = lRank;
                oneToMany = false;
                // Some size errors can be diagnosed early on
                if (rAxisDimension != sumPositive) {
                    if (rAxisDimension == 1) {
                        // Expand one item to many
                        oneToMany = true;
                    } else {
                        // LENGTHERROR
                        throw new LengthError();
                    }
                }
            } else {
                // spo counts the non-negative entries. Only these consume source items, because
                // negative entries add fill and do not step through the source.
                long spo = lRank - countNegative;
                // sumNegative is negative or zero, so this adds the fill counts. For example, with
                // 2 ¯1 3, zAxisDimension is 5+1=6.
                zAxisDimension = sumPositive - sumNegative;
                oneToMany = false;
                // Some size errors can be diagnosed early on
                if (rAxisDimension != spo) {
                    // A one-element left argument applied to an empty axis gives an empty result
                    // axis.
                    if (0 == rAxisDimension && 1 == lRank) {
                        if (1 == spo) {
                            zAxisDimension = 0;
                        }
                    } else if (rAxisDimension == 1) {
                        // Distribute one item to many
                        oneToMany = true;
                    } else {
                        // LENGTHERROR
                        throw new LengthError();
                    }
                }
            }

            // prod1 is the number of blocks before the axis, and prod2 is the number of elements
            // in one item after the axis. For shape 2 3 4 and axis 1, prod1=2 and prod2=4.
            prod1 = ShapeProduct(rShape, 0, axis);
            prod2 = ShapeProduct(rShape, axis + 1, rRank);

            // wmulle multiplies the three factors to get the result element count.
            zNelm = wmulle(wmulle(prod1, zAxisDimension), prod2);

            Aval z = BuildZ(apl, zNelm, zAxisDimension, right, axis);

            // NOTE: At this point and until the
            // computing loops below has filled in a value, z is not yet
            // a consistent array.
            if (0 == zNelm) {
                // An empty result returns early, before any cursors are set up. BuildZ has already
                // given it a prototype when that applies.
                return z;
            }

            FillCs zi = null;
            // Used to write out fill elements

            if (expand || 0 < countNegative) {
                // A fill cursor is needed only where fill items are written: zeros in expand, or
                // negative counts in replicate.
                zi = FillCs.Init(right);
            }
            DT rType = z.Type;
            CopyFns.CopyFn cpyfn = CopyFns.For(rType, rType);

            CopyCs copy1 = new CopyCs(right);
            // source of copying values
            CopyCs copy2 = new CopyCs(z);
            // destination of those copies

            copy1.count = prod2;

            if (DT.Bool == rest)  /* left.type */
            {
                BoolCs bs1 = new BoolCs(left.BoolValues);

                if (expand) {
                    // left is a binary 1(s) and 0(s) list,
                    // with no -amounts
                    if (oneToMany) {  // 1 == rAxisDimension
                        while (0 < prod1--) {
                            // In one-to-many mode the single source item is read again for every 1
                            // in the mask. Its start is saved so copy1.x can be rewound before
                            // each copy.
                            int rx = copy1.x;  // this offset resets for each prod1
                            copy1.count = prod2;
                            bs1.ResetArg();
                            int k = lRank;
                            while (k > 0) {
                                /* Each one copies the single item again */
                                int len = bs1.ScanOnes(k);
                                k -= len;
                                while (len-- > 0) {
                                    copy1.x = rx;
                                    cpyfn(copy1, copy2);
                                        // operates on all prod2 elements
                                }
                                len = bs1.ScanZeros(k);
                                if (len > 0) {
                                    k -= len;
                                    // Each 0 in the mask writes prod2 fill elements.
                                    zi.Fill(copy2, prod2 * len);
                                }
                            }
                        }
                    } else {
                        while (0 < prod1--) {
                            bs1.ResetArg();
                            int k = lRank;  // number of elements in left arg
                            while (k > 0) {
                                /* Pick off as long runs as possible
                                 * (non-recurring). */
                                int len = bs1.ScanOnes(k);
                                if (len > 0) {
                                    k -= len;
                                    // A run of len 1s copies len consecutive items in one call.
                                    copy1.count = prod2 * len;
                                        // how much to copy at a time
                                    cpyfn(copy1,copy2);
                                        // perform operation on prod2 elements
                                }
                                len = bs1.ScanZeros(k);
                                if (len > 0) {
                                    k -= len;
                                    zi.Fill(copy2, prod2*len);
                                }
                            }
                        }
                    }
                } else {  // NOT expand
                    // left is a binary 1(s) and 0(s) list
                    if (oneToMany) {  // 1 == rAxisDimension
                        copy1.count = prod2;
                        while (0 < prod1--) {
                            int rx = copy1.x;  /* prod1 resets the offset */
                            // Every 1 in the mask repeats the single source item, so the run
                            // structure of the mask does not matter here.
                            int times = sumPositive;
                            while (times-- > 0) {
                                copy1.x = rx;
                                cpyfn(copy1, copy2);
                                // operates on all prod2 elements
                            }
                        }
                    } else {
                        while (0 < prod1--) {
                            bs1.ResetArg();
                            int k = lRank;
                            while (k > 0) {
                                /* Pick off as long runs as possible
                                 * (non-recurring). */
                                int len = bs1.ScanOnes(k);
                                if (len > 0) {
                                    k -= len;
                                    copy1.count = prod2 * len;  // bounded block
                                    cpyfn(copy1, copy2);
                                    // operates on all prod2 elements
                                }
                                len = bs1.ScanZeros(k);
                                if (len > 0) {
                                    k -= len;
                                    // A 0 in replicate drops the item by advancing the source
                                    // cursor past it, without writing anything.
                                    copy1.x += prod2*len;  // bounded block, skipped
                                }
                            }
                        }
                    }
                }
            } else {  // left is INT
                int[] rset = left.IntValues;

                Debug.Assert(rest == DT.Int);
                while (0 < prod1--) {
                    int ix = 0;  // left linear
                    int rx = copy1.x;  // right linear

                    while (ix < lRank) {
                        int val = rset[ix++];
                        if (oneToMany) {  /* 1 == rAxisDimension */
                            // In one-to-many mode each left entry reuses the same single source
                            // item.
                            copy1.x = rx;
                        }
                        if (0 == val) {
                            // A zero count skips one source item of prod2 elements.
                            copy1.Inc(prod2);
                        } else if (0 < val) {
                            int cx = copy1.x;
                            long times = val;
                            while (0 < times--) {
                                // Each repeat rewinds to the same item, so it is copied val times.
                                copy1.x = cx;
                                cpyfn(copy1, copy2);
                                // operates on all prod2 elements
                            }
                        } else {
                            // A negative count writes |val| fill items and does not advance the
                            // source.
                            zi.Fill(copy2, -val * prod2);
                        }
                    }
                    if (oneToMany) {
                        // The next block starts after the single source item.
                        copy1.x = rx + prod2;
                    }
                }
            }

            // Update demote status:
            if (rType == DT.Aval) {
                // A nested result may hold only simple items, and IpDemote can then change it to a
                // simpler storage type.
                z.IpDemote();
            }
            return z;
        }

        // Build z APL array based in arg z metrics
        internal static Aval BuildZ(
            Apl apl,
            int zNelm,
            int zAxisDimension,
            Aval r,
            int axis)
        {
            int[] rShape = r.Shape;
            DT rType = r.Type;
            int rRank = r.Rank;
            if (rRank == 0) {
                rRank = 1;
            }

            int[] zShape = new int[rRank];
            Num.copyLongs(zShape, 0, rShape, 0, axis);
            zShape[axis] = zAxisDimension;
            Num.copyLongs(
                zShape,
                axis + 1,
                rShape,
                axis + 1,
                rRank - (axis + 1));

            Aval z = new Aval(rType, zShape);

            // An empty nested result still needs a prototype, taken from r, so that fill and later
            // operations see the right item type.
            if (zNelm == 0 && rType == DT.Aval && z.SetProto(r.GetProto())) {
                z.IpDemote();
            }

            return z;
        }

        /// <summary>
        /// Totals the positive and negative counts separately. A sum that overflows int becomes an
        /// APL LIMIT ERROR instead of wrapping.
        /// </summary>
        private static void AnalyzeReplicateLeftArg(
            int[] x,
            int n,
            out int sumOfNegatives,
            out int countOfNegatives,
            out int sumOfPositives)
        {
            int sum_negatives = 0;
            int number_of_negatives = 0;
            int sum_positives = 0;

            try {
                for (int j = 0; j < n; j++) {
                    int v = x[j];

                    if (0 < v) {
                        sum_positives = checked(sum_positives + v);
                    } else if (0 == v) {
                        continue;
                    } else {
                        sum_negatives = checked(sum_negatives + v);
                        number_of_negatives++;
                    }
                }
            } catch (OverflowException) {
                // LIMIT ERROR
                throw new LimitError();
            }

            sumOfNegatives = sum_negatives;
            countOfNegatives = number_of_negatives;
            sumOfPositives = sum_positives;
        }
    }
}
