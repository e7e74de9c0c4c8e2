/*
 * Implements a group of APL primitives over Aval arrays: take and drop along chosen axes, monadic
 * and dyadic transpose, unique, without, format, type, the conformability test for dyadic scalar
 * functions, and scalar and bit-packed kernels for AND and CEILING. TakeAxis widens an
 * axis-limited left argument to full rank and hands it to Take. TakeInit describes each axis as
 * lead, copy and trail counts, and TakeCopy walks those records as nested loops over one source
 * cursor and one result cursor. Transpose works out the result shape and a source stride for each
 * result axis, and TransMove then fills the result in row-major order with an odometer of
 * counters. Unique and Without build a Boolean mask from Epsiota or an elementwise comparison and
 * pass it with the source to ReplicateLastAxis.
 */
using BrideTo.Data;
using BrideTo.Files;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;


namespace BrideTo.Core
{
    public partial class Prim
    {
        /// <summary>
        /// In TakeAxis, axis-map entries at or above this value mark axes named in the axis
        /// operand, and the entry minus CELLP indexes the left argument; ZipsANDbb passes it to
        /// BoolCs.Fill for runs of ones.
        /// </summary>
        internal const int CELLP = 0xff;


        /// <summary>
        /// Takes or drops along only the axes listed in axis by widening the left argument to one
        /// count per axis of rarg and reusing Take. Unlisted axes get their full length when taking
        /// and 0 when dropping, so they pass through unchanged. For example, taking 2 along the
        /// second axis of a 3 by 4 array gives the full left argument 3 2 and a 3 by 2 result.
        /// </summary>
        [DevStatus(DAF.DropAxis, "CodeBy: Morgan", "Done", null, null, null, null, null, null, null, 209)]
        [DevStatus(DAF.TakeAxis, "CodeBy: Morgan", "Done", null, null, null, null, null, null, null, 208)]
        internal static Aval TakeAxis(Apl apl, Aval larg, Aval rarg, Aval axis, bool take)
        {
            int i, j, raxis, laxis;
            int rrnk;
            int[] rshp;
            int lnelm;
            int[] lvals;
            int[] newLvals;
            int[] axisMap;

            rshp = rarg.Shape;
            // An axis operand is required here; a missing one is an axis error rather than a plain
            // take.
            if (axis == null) throw new AxisError();
            laxis = axis.Nelm;
            rrnk = rarg.Rank;
            if(laxis > rrnk) throw new AxisError();
            axisMap = MakeAxisMap(axis, rrnk - laxis, laxis, apl.QuadIO);  // Map the axes, filling in missing non-specified axes shunted to the right.
            lnelm = larg.Nelm;
            int lrnk = larg.Rank;
            // The left argument must be a scalar or vector holding exactly one count per named
            // axis, and there may be no more named axes than rarg has.
            if(lrnk > 1) throw new RankError();
            if(lnelm != laxis) throw new LengthError();
            if (laxis == 0)  // If nothing is being taken or dropped, result is always just a copy.
            {
                // Reached only when both the axis operand and the left argument are empty; the
                // same rarg object is returned.
                return rarg;
            }

            // Actually take or drop the elements.
            if (!larg.IsNum()) throw new DomainError();
            // Counts keep their sign; TakeInit treats a negative count as working from the end of
            // its axis.
            lvals = larg.AsInt();
            int[] newShape = new int[rrnk];
            rshp = rarg.Shape;
            for (int i_ = 0; i_ < rrnk; i_++)
            {
                int rIdx = axisMap[i_];
                // Entries below CELLP are axes not named in the operand; named ones carry CELLP
                // plus their position in the left argument.
                if (rIdx < CELLP)
                {
                    // A full-length take or a zero-length drop leaves an unnamed axis as it is.
                    if(take) newShape[i_] = rshp[i_];
                    else newShape[i_] = 0;
                }
                else
                {
                    newShape[i_] = lvals[rIdx - CELLP];
                }
            }
            // new(newShape) wraps the per-axis counts in an Aval that Take receives as its left
            // argument.
            return Take(apl, new(newShape), rarg, take);
        }

        /// <summary>
        /// Builds a take or drop result by treating the first tcs_size records as nested loops,
        /// outermost first, that share one source cursor and one result cursor. Entering a level
        /// applies its lead: a negative lead pads the result with fill and a positive one skips
        /// source elements. The innermost level copies its copy count in one call to ydat; an outer
        /// level descends into the next level copy times, then applies its trail by the same sign
        /// rule before returning to its parent. Because every level moves the same cursors, the
        /// order of these steps is the order of the result.
        /// </summary>
        internal static void TakeCopy(TakeCs[] tcs_array, int tcs_size, Aval r, Aval z, FillCs fill)
        {
            CopyCs copyR = new CopyCs(r);
            CopyCs copyZ = new CopyCs(z);
            // The copy routine is chosen by the pair of source and result types.
            CopyFns.CopyFn ydat = CopyFns.For(r.Type, z.Type);

            int count = 0;
            // entering is false when control comes back up from a child level, so a level's lead
            // is applied once per pass of that level and not again after each child.
            bool entering = true;
            while (true)
            {
                if (entering)
                {
                    if (tcs_array[count].lead < 0)
                    {
                        fill.Fill(copyZ, -tcs_array[count].lead);
                    }
                    else if (tcs_array[count].lead > 0)
                    {
                        copyR.Inc(tcs_array[count].lead);
                    }
                }

                // The innermost level copies its whole run at once; the merging of trailing axes
                // in TakeInit makes this run as long as possible.
                if (count == tcs_size - 1)
                {
                    copyR.count = tcs_array[count].copy;
                    ydat(copyR, copyZ);
                }
                else if (tcs_array[count].copied < tcs_array[count].copy)
                {
                    // An outer level that still owes passes descends into the next level, which
                    // applies its own lead again.
                    count++;
                    entering = true;
                    continue;
                }

                // The trail runs after the last pass of this level, before control returns to the
                // parent.
                if (tcs_array[count].trail != 0)
                {
                    if (tcs_array[count].trail < 0)
                    {
                        fill.Fill(copyZ, -tcs_array[count].trail);
                    }
                    else
                    {
                        copyR.Inc(tcs_array[count].trail);
                    }
                }

                // Resetting copied lets this level start again from zero the next time its parent
                // descends.
                tcs_array[count].copied = 0;
                count--;
                // Popping past the outermost level means every pass is done.
                if (count < 0) return;
                // The parent counts one finished pass of its child.
                tcs_array[count].copied++;
                entering = false;
            }
        }

        /// <summary>
        /// Fills one control record per axis, from the last axis back, so each record can build its
        /// weights from the one after it. For a take, lead is where the kept part starts and trail
        /// is what follows it; a value that goes negative means the count exceeds the axis and that
        /// many fill elements are needed. For a drop, lead and trail are the dropped counts.
        /// Positive leads and trails are then scaled by the source weight and negative ones by the
        /// result weight, because they count source skips and result fills respectively.
        /// </summary>
        private static void TakeInit(TakeCs[] tcs, Aval larg, int[] lvals, Aval rarg, ref int count, bool take)
        {
            int lnelm = larg.Nelm;
            int rrnk = rarg.Rank;
            int[] rshp = rarg.Shape;
            int i = count;
            while (i-- > 0)
            {
                int lval = lvals[i];
                // A scalar right argument is treated as a single axis of length 1.
                int rlen = rrnk == 0 ? 1 : rshp[i];
                int alen = lval < 0 ? -lval : lval;
                // Taking ¯6 from an axis of length 4 gives lead 4+(¯6) = ¯2, copy 4 and trail 0:
                // two fill elements, then the four source elements.
                tcs[i].lead = take ? (lval < 0 ? rlen + lval : 0) : (lval > 0 ? lval : 0);
                tcs[i].copy = take ? Math.Min(alen, rlen) : Math.Max(0, rlen - alen);
                tcs[i].copied = 0;
                // Taking 2 from an axis of length 3 gives lead 0, copy 2 and trail 1, so one
                // source step is skipped after the copy.
                tcs[i].trail = take ? (lval > 0 ? rlen - lval : 0) : (lval < 0 ? -lval : 0);
                // The last axis steps by single elements in both arrays.
                if (i + 1 == lnelm)
                {
                    tcs[i].weight = 1;
                    tcs[i].zweight = 1;
                }
                else
                {
                    if (rshp.Length > 1)
                    {
                        tcs[i].weight = Math.Abs(rshp[i + 1] * tcs[i + 1].weight);
                    }
                    // zweight uses the absolute left-argument counts, which for a take are the
                    // result lengths of the later axes.
                    tcs[i].zweight = Math.Abs(lvals[i + 1] * tcs[i + 1].zweight);
                }
                // For a 3 by 4 source taken by 2 ¯6, the first axis has weight 4 and result weight
                // 6, so its trail of 1 becomes 4 skipped source elements, while the last axis
                // keeps lead ¯2 as two fill elements.
                if (tcs[i].lead > 0)
                {
                    tcs[i].lead *= tcs[i].weight;
                }
                else if (tcs[i].lead < 0)
                {
                    tcs[i].lead *= tcs[i].zweight;
                }
                if (tcs[i].trail > 0)
                {
                    tcs[i].trail *= tcs[i].weight;
                }
                else if (tcs[i].trail < 0)
                {
                    tcs[i].trail *= tcs[i].zweight;
                }
            }
            // Taking 2 4 from a 3 by 4 source folds the last axis into the first, leaving one
            // level that copies 8 and then skips 4; in the 2 ¯6 case nothing is folded because the
            // last axis has a lead.
            i = count;
            while (--i > 0)  // Merge trailing axes that are copied whole.
            {
                // Merging stops at the first axis that pads or skips, because from there the
                // copied elements are no longer one contiguous run.
                if (tcs[i].lead != 0 || tcs[i].trail != 0) return;
                tcs[i - 1].copy *= tcs[i].copy;
                count--;
            }
        }

        /// <summary>
        /// Formats the arguments with the workspace print precision and comparison tolerance, with
        /// Int32.MaxValue as the third Fmt value, then demotes a character result with
        /// DemoteCharToZc.
        /// </summary>
        [DevStatus(MNF.Thorn, "CodeBy: Morgan", "Done", "TestBy: Quinn", "TestBy: Riley", null, null, null, null, null, 19)]
        [DevStatus(DNF.Thorn, "CodeBy: Morgan", "Done", "TestBy: Quinn", "TestBy: Riley", null, null, null, null, null, 20)]
        internal static Aval Thorn(Apl apl, Aval left, Aval right)
        {
            return new Fmt(apl.QuadPP, apl.QuadCT, Int32.MaxValue).Thorn(left, right, false).DemoteCharToZc();
        }

        /// <summary>
        /// With no left argument, reverses the order of all axes. With a left argument, each
        /// element names the result axis that the matching axis of rarg moves to; several source
        /// axes may share one result axis, which then runs along their diagonal with the smallest
        /// of their lengths. Both paths produce the result shape zshp and a source stride zweights
        /// for each result axis, which TransMove uses to fill z. Arrays of rank 0 or 1 are returned
        /// as they are.
        /// </summary>
        [DevStatus(DNF.Transpose, "CodeBy: Morgan", "Done", null, null, null, null, null, null, null, 17)]
        [DevStatus(MNF.Transpose, "CodeBy: Morgan", "Done", null, null, null, null, null, null, null, 18)]
        internal static Aval Transpose(Apl apl, Aval larg, Aval rarg)
        {
            int qio = apl.QuadIO;
            int i, j, k;
            int rrnk = rarg.Rank;
            int[] rshp, weights, limits, zweights;
            Aval z;
            int[] zshp;

            rshp = new int[rrnk];
            weights = new int[rrnk];
            limits = new int[rrnk];
            zweights = new int[rrnk];
            rshp = rarg.Shape;

            if (larg != null)
            {
                // It is more complex if client decided to supply values for the left arg.
                if (larg.Rank > 1) throw new RankError();
                if (larg.Nelm != rrnk) throw new LengthError();  // We must be given a trans spec for each axis of right arg.
                if (!larg.IsNum()) throw new DomainError();
                int[] lvals = larg.AsInt();
                int newrrnk = rrnk + qio - 1;  // Convert to a number scale more conducive to checking for bad values.
                int maxAxis = -1;
                for (i = 0; i < rrnk; i++)     // Examine the left arg to see if it seems well-behaved.
                {
                    // With ⎕IO 1 and a rank 3 argument, each axis number must lie from 1 to 3.
                    if (lvals[i] < qio || lvals[i] > newrrnk) throw new DomainError();
                    int work = lvals[i] - qio;
                    if (work > maxAxis) maxAxis = work;  // Keep track of highest axis mentioned in left arg.
                }
                for (i = maxAxis - 1; i >= 0; i--)      // Check to see all axes of right arg are mentioned in left arg.
                {
                    // Every axis below the highest one named must also appear, so the result axes
                    // have no gaps; 1 1 3 on a rank 3 array fails here because axis 2 is never
                    // named.
                    bool found = false;
                    for (j = 0; j < rrnk; j++)
                    {
                        if (lvals[j] - qio == i)
                        {
                            found = true;
                        }
                    }
                    if (!found) throw new DomainError();  // If not found, left arg is not well-behaved.
                 }
                if (rrnk < 2) return rarg;  // Noop over all axes of right arg.  We did do some checking, though.
                i = rrnk;
                // weights are the row-major strides of rarg: the last axis steps by 1 and each
                // earlier axis by the product of the later lengths, so a 3 by 4 array has weights
                // 4 1.
                weights[i-1] = 1;
                while (--i > 0)
                {
                   weights[i-1] = weights[i]*rshp[i];  // Compute weights.
                }
                for (i = 0; i <= maxAxis; i++)  // For each axis of the result:
                {
                    limits[i] = -1;       // Set its limit to -1 to indicate initial undefined state.
                    zweights[i] = 0;        // And clear the result weight so we can count intervening arg values.
                }
                for (i = 0; i < rrnk; i++)  // For each request to move a right arg axis to a new one:
                {
                    j = lvals[i] - qio;  // Get the new axis number and convert to 0 origin.
                    if (limits[j] == -1)      // If this is the first request for this axis:
                    {
                        limits[j] = rshp[i];  // Use the right arg axis size.
                    }
                    else
                    {
                        limits[j] = Math.Min(limits[j], rshp[i]);  // Else use the min of prior and this size.
                    }
                    zweights[j] += weights[i];  // Sum the weights of intervening right arg axes.
                }
                int tnelm = 1;
                for (i = 0; i <= maxAxis; i++)
                {
                    if (limits[i] != -1)  // Count the total of all axes that were actually mentioned in the left arg.
                    {
                        tnelm *= limits[i];
                    }
                }
                // For a 3 by 4 array with ⎕IO 1, left argument 2 1 gives limits 4 3 and strides 1
                // 4, an ordinary transpose; 1 1 gives one axis of length min(3,4) = 3 with stride
                // 4+1 = 5, visiting source offsets 0 5 10, the diagonal.
                zshp = new int[maxAxis + 1];
                for (i = 0; i <= maxAxis; i++)
                {
                    zshp[i] = limits[i];
                }
                z = new Aval(rarg.TypeEx, zshp);
                // tnelm is computed only for this debug check against the allocated element count.
                Debug.Assert(z.Nelm == tnelm, "Transpose encountered znelm != z.Nelm");
                // From here rrnk is the result rank, which is what TransMove iterates over.
                rrnk = maxAxis + 1;
            }
            else
            {
                // Conventional transpose is reverse all axes.
                if (rrnk < 2) return rarg;
                i = 0;
                j = rrnk;
                // zweights[i] is the source stride of result axis i, the product of the last i
                // source lengths; a 3 by 4 source gives strides 1 4 and result shape 4 3.
                zweights[0] = 1;
                while (++i < rrnk)
                {
                    zweights[i] = rshp[--j] * zweights[i - 1];
                }
                zshp = new int[rrnk];
                j = 0;
                i = rrnk;
                while (--i >= 0)
                {
                    zshp[j++] = rshp[i];
                }
                z = new Aval(rarg.TypeCat, zshp);
            }
            // An empty nested result has no elements to move, so its prototype is taken from rarg.
            if (z.Nelm == 0 && z.Type == DT.Aval)
            {
                if (z.SetProto(rarg.GetProto())) // There's only one way to avoid nulls getting into a 0-length ⍉.
                {
                    z = Aval.Demote(z);  // We did the best we could.
                }
            }
            else
            {
                TransMove(rarg, z, rrnk, zweights, zshp);
            }
            if (z.Type == DT.Aval)
            {
                z = Aval.Demote(z);
            }
            return z;  
        }

        /// <summary>
        /// Copies rarg into z in z's row-major order, keeping an odometer of counters over the rrnk
        /// result axes and a running source offset. Stepping along result axis i adds weights[i] to
        /// the offset; when counter i reaches limits[i] it goes back to zero, the offset is pulled
        /// back by resets[i], and the next outer axis steps. For strides 1 4 and limits 4 3, the
        /// offsets run 0 4 8, then 12 - 12 + 1 gives 1, then 5 9 2 and so on.
        /// </summary>
        private static void TransMove(Aval rarg, Aval z, int rrnk, int[] weights, int[] limits)
        {
            {
                int roffset;
                int zoffset, znelm, i;
                int[] counters;
                int[] resets;
                roffset = zoffset = 0;
                znelm = z.Nelm;
                counters = new int[rrnk];
                resets = new int[rrnk];
                for (i = 0; i < rrnk; i++)
                {
                    // resets[i] is how far the source offset moves during one full pass along
                    // result axis i.
                    resets[i] = weights[i] * limits[i];
                }
                MoveCs mcs = new MoveCs(rarg, z);  // Grab an instance of move control instance.
                // Int, double, Zc, char and string data go through TransMoveFlat, which receives
                // the first element of each control array by reference; any other type is moved
                // one element at a time through MoveCs.
                switch (z.Type)
                {
                    case DT.Int:
                        TransMoveFlat<int>(rarg.IntValues, z.IntValues, ref rrnk, ref roffset, ref zoffset, ref znelm, ref weights[0], ref counters[0], ref limits[0], ref resets[0]);
                        break;
                    case DT.Double:
                        TransMoveFlat<double>(rarg.DoubleValues, z.DoubleValues, ref rrnk, ref roffset, ref zoffset, ref znelm, ref weights[0], ref counters[0], ref limits[0], ref resets[0]);
                        break;
                    case DT.Zc:
                        TransMoveFlat<byte>(rarg.ZcValues, z.ZcValues, ref rrnk, ref roffset, ref zoffset, ref znelm, ref weights[0], ref counters[0], ref limits[0], ref resets[0]);
                        break;
                    case DT.Char:
                        TransMoveFlat<Char>(rarg.CharValues, z.CharValues, ref rrnk, ref roffset, ref zoffset, ref znelm, ref weights[0], ref counters[0], ref limits[0], ref resets[0]);
                        break;
                    case DT.String:
                        TransMoveFlat<string>(rarg.StringValues, z.StringValues, ref rrnk, ref roffset, ref zoffset, ref znelm, ref weights[0], ref counters[0], ref limits[0], ref resets[0]);
                        break;
                    default:
                        // Each step moves one element and advances the innermost counter; the
                        // inner while carries into outer axes while a counter has reached its
                        // limit and an outer axis remains.
                        while (zoffset < znelm)
                        {
                            mcs.Move(roffset, zoffset++);
                            i = rrnk - 1;
                            int i1 = i;
                            int p = i;
                            int p1 = i;
                            int q = i;
                            roffset += weights[p];
                            counters[i1]++;
                            while (counters[i1] >= limits[p1--] && --i >= 0)
                            {
                                counters[i1--] = 0;
                                counters[i1]++;
                                roffset -= resets[q--];
                                roffset += weights[--p];
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Returns what Aval.PrimType computes for arg; apl is not consulted.
        /// </summary>
        [DevStatus(MNF.Type, "CodeBy: Morgan", "Done", null, null, null, null, null, null, null, 23)]
        internal static Aval Type(Apl apl, Aval arg)
        {
            return Aval.PrimType(arg);
        }

        /// <summary>
        /// Keeps each element whose first occurrence is at its own position, so later duplicates
        /// are removed and order is kept. A one-element vector is returned as it is, a scalar is
        /// ravelled into a one-element vector, and a one-element array of higher rank is a rank
        /// error. Otherwise, with ⎕IO 1, right 5 3 5 gives positions 1 2 3, first-occurrence
        /// indices 1 2 1, the mask 1 1 0 and the result 5 3.
        /// </summary>
        [DevStatus(MNF.Unique, "CodeBy: Quinn", "Done", "Need to resolve some **FIXME** item(s)", null, null, null, null, null, null, 12)]
        internal static Aval Unique(Apl apl, Aval right)
        {
            if (right.Nelm == 1)
            {
                int rk = right.Rank;
                if (rk == 1) return right;
                if (rk > 1) throw new RankError();
                return Ravel(apl, right);
            }
            int smallRank = right.Shape.Length;

            int[] smallShape = new int[smallRank];
            // Buffer.BlockCopy counts bytes, hence the sizeof(int) factor.
            Buffer.BlockCopy(right.Shape, 0, smallShape, 0, smallRank * sizeof(int));

            // Monadic iota of the shape gives each element its own position, to compare with the
            // first-occurrence index from Epsiota.
            Aval z = new(smallShape);
            z = MonIota(apl, z);
            // A null from any step is passed straight back to the caller.
            if (z == null) return null;

            Aval y = Epsiota(apl, right, right, '⍳');
            if (y == null) return null;

            z = Dyadic(apl, DSF.EQUAL, y, z, true);
            if (z == null) return null;

            z = ReplicateLastAxis(apl, z, right);
            return z;
        }

        /// <summary>
        /// Returns the elements of leftAval that do not occur in rightAval, in their original
        /// order; leftAval is the second parameter. When both are numeric or character and
        /// rightAval is a scalar, the mask is an elementwise not-equal; otherwise it is membership
        /// from Epsiota with every packed bit inverted.
        /// </summary>
        [DevStatus(DNF.Without, "CodeBy: Sasha", "Done", "TestBy: Quinn", "TestBy: Riley", null, null, null, null, null, 20)]
        internal static Aval Without(Apl apl, Aval rightAval, Aval leftAval)
        {
            Aval epsei;
            Aval boolAval;
            if ((leftAval.IsNum() || leftAval.IsChar()) && (rightAval.IsNum() || rightAval.IsChar()) && rightAval.Rank == 0)
            {
                epsei = Dyadic(apl, DSF.NEQUAL, leftAval, rightAval, true);
            }
            else
            {
                //  Elm's on left that are not in right 
                epsei = Epsiota(apl, rightAval, leftAval, '∊');
                Span<ulong> epseiPackedLongs = epsei.BoolValues.PackedLongs;
                for (int i = 0; i < epseiPackedLongs.Length; i++)
                    epseiPackedLongs[i] = ~epseiPackedLongs[i];
            }

            // ReplicateLastAxis keeps the elements of leftAval whose mask bit is 1.
            boolAval = ReplicateLastAxis(apl, epsei, leftAval);
            return boolAval;
        }

        /// <summary>
        /// Decides how the two arguments of a dyadic scalar function line up and reports the result
        /// shape and element count. A one-element argument is extended against a larger one (Extend
        /// with OneLeft or OneRight). When both have one element, the result takes the shape of the
        /// higher-rank one, so a 1 by 1 matrix against a scalar gives shape 1 1. Otherwise the
        /// ranks and then the shapes must match, or a rank or length error is thrown; SameLeft and
        /// SameRight mark whose shape the result shares.
        /// </summary>
        internal static Conf extconf(Aval avLeft, Aval avRight, out int[] resShape, out int resNelm)
        {

            if (avLeft.Nelm == 1)
            {
                if (avRight.Nelm == 1)
                {
                    if (avLeft.Rank == avRight.Rank)
                    {
                        resShape = avRight.Shape;
                        resNelm = avRight.Nelm;
                        return Conf.OneLeft | Conf.OneRight | Conf.SameLeft | Conf.SameRight;
                    }
                    else if (avLeft.Rank > avRight.Rank)
                    {
                        resShape = avLeft.Shape;
                        resNelm = avLeft.Nelm;
                        return Conf.OneLeft | Conf.OneRight | Conf.SameLeft;
                    }
                    else
                    {
                        resShape = avRight.Shape;
                        resNelm = avRight.Nelm;
                        return Conf.OneLeft | Conf.OneRight | Conf.SameRight;
                    }
                }
                else
                {
                    resShape = avRight.Shape;
                    resNelm = avRight.Nelm;
                    return Conf.Extend | Conf.OneLeft | Conf.SameRight;
                }
            }
            else if (avRight.Nelm == 1)
            {
                resShape = avLeft.Shape;
                resNelm = avLeft.Nelm;
                return Conf.Extend | Conf.OneRight | Conf.SameLeft;
            }
            else
            {
                if (avLeft.Rank != avRight.Rank) throw new RankError();
                if (!Aval.IsSameShape(avLeft, avRight)) throw new LengthError();
                resShape = avRight.Shape; // They're the same.
                resNelm = avRight.Nelm;
                return (Conf.SameLeft | Conf.SameRight);
            }
        }

        /// <summary>
        /// Scalar kernels for AND over bool, int and double operands; for two bools the
        /// non-short-circuit &amp; gives the same value as &amp;&amp;.
        /// </summary>
        [PrimAttribute(40)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool ANDbbb(bool left, bool right) { return left & right; }

        /// <summary>
        /// Non-bool operands are turned into truth values by ToBool before they are combined.
        /// </summary>
        [PrimAttribute(47)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static bool ANDbib(bool left, int right) { return left && ToBool(right); }

        [PrimAttribute(54)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static bool ANDbdb(bool left, double right) { return left && ToBool(right); }

        /// <summary>
        /// An Aval operand is not handled here: the scalar side is wrapped by Aval.Const and the
        /// pair goes to Dyadic as an ordinary AND.
        /// </summary>
        [PrimAttribute(61)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static Aval ANDbaaA(bool left, Aval right, Apl apl)
        { return Dyadic(apl, DSF.AND, Aval.Const(left), right, true); }

        [PrimAttribute(72)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static bool ANDibb(int left, bool right) { return ToBool(left) & right; }

        [PrimAttribute(79)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static bool ANDiib(int left, int right) { return ToBool(left) && ToBool(right); }

        [PrimAttribute(86)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static bool ANDidb(int left, double right) { return ToBool(left) && ToBool(right); }

        /// <summary>
        /// The int is turned into a bool before wrapping, so Dyadic receives a Boolean constant.
        /// </summary>
        [PrimAttribute(93)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static Aval ANDiaaA(int left, Aval right, Apl apl)
        { return Dyadic(apl, DSF.AND, Aval.Const(ToBool(left)), right, true); }

        [PrimAttribute(104)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static bool ANDdbb(double left, bool right) { return ToBool(left) & right; }

        [PrimAttribute(111)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static bool ANDdib(double left, int right) { return ToBool(left) && ToBool(right); }

        [PrimAttribute(118)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static bool ANDddb(double left, double right) { return ToBool(left) && ToBool(right); }

        [PrimAttribute(125)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static Aval ANDdaaA(double left, Aval right, Apl apl)
        { return Dyadic(apl, DSF.AND, Aval.Const(ToBool(left)), right, true); }

        [PrimAttribute(136)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static Aval ANDabaA(Aval left, bool right, Apl apl)
        { return Dyadic(apl, DSF.AND, left, Aval.Const(right), true); }

        [PrimAttribute(143)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static Aval ANDaiaA(Aval left, int right, Apl apl)
        { return Dyadic(apl, DSF.AND, left, Aval.Const(ToBool(right)), true); }

        /// <summary>
        /// As with the int overload, the double is reduced to a bool before it is wrapped.
        /// </summary>
        [PrimAttribute(150)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static Aval ANDadaA(Aval left, double right, Apl apl)
        { return Dyadic(apl, DSF.AND, left, Aval.Const(ToBool(right)), true); }

        [PrimAttribute(157)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static Aval ANDaaaA(Aval left, Aval right, Apl apl)
        { return Dyadic(apl, DSF.AND, left, right, true); }

        /// <summary>
        /// ANDs two packed Boolean arrays one 64-bit word at a time. Without Extend both are the
        /// same size and are combined word by word. With Extend the one-element side, the right one
        /// when SameLeft is set, becomes a word of all ones or all zeros that is ANDed into every
        /// word of the other. A single 1 on the right therefore leaves the left words as they are,
        /// and a single 0 clears them.
        /// </summary>
        internal static void Fast_Dyadic_AND_Bool_Bool_Bool(object vLeft, object vRight, object vRes, Conf conf, Apl apl)
        {
            var res = _Bool(vRes).PackedLongs;

            if ((conf & Conf.Extend) == 0)
            {
                var left = _Bool(vLeft).PackedLongs;
                var right = _Bool(vRight).PackedLongs;

                for (int i = 0; i < res.Length; i++)
                    res[i] = left[i] & right[i];
            }
            else if ((conf & Conf.SameLeft) != 0)
            {
                var left = _Bool(vLeft).PackedLongs;
                ulong rmask = _Bool(vRight)[0] ? unchecked(~0ul) : 0ul;

                for (int i = 0; i < res.Length; i++)
                    res[i] = left[i] & rmask;
            }
            else
            {
                ulong lmask = _Bool(vLeft)[0] ? unchecked(~0ul) : 0ul;
                var right = _Bool(vRight).PackedLongs;

                for (int i = 0; i < res.Length; i++)
                    res[i] = lmask & right[i];
            }
        }

        /// <summary>
        /// Reduces a Boolean array by AND along the middle axis of an nLeading by nScan by
        /// nTrailing view: result bit zi is set only if all nScan bits along that axis are 1.
        /// Results are written in row-major order over leading and then trailing positions.
        /// </summary>
        internal static void Fast_ZiprANDbb(Aval r, Aval z, int nLeading, int nScan, int nTrailing)
        {
            BoolArray rBits = r.BoolValues;
            BoolWriter zw = new(z.BoolValues);
            int zi = 0;

            // With nTrailing 1 each run of nScan bits is contiguous, so one ScanOnes call per run
            // decides its result bit.
            if (nTrailing == 1)
            {
                // SIMD path: use BoolCs.ScanOnes for count-only detection
                var cs = new BoolCs(rBits);
                int baseOffset = 0;
                while (nLeading-- > 0)
                {
                    cs.ArgIndex = baseOffset;
                    int ones = cs.ScanOnes(nScan);
                    if (ones == nScan) zw.Set(zi);
                    zi++;
                    baseOffset += nScan;
                }
            }
            else
            {
                // Scalar strided fallback
                int dMidrot = (nScan - 1) * nTrailing;
                // Bits along the scan axis are nTrailing apart. After each column rOffset returns
                // to its start plus one, and after all nTrailing columns adding dMidrot reaches
                // the next leading block: with nScan 3 and nTrailing 4 the block is 12 bits, and 4
                // + 8 = 12.
                int rOffset = 0;

                for (int cnLeading = nLeading; cnLeading-- > 0;)
                {
                    for (int cnTrailing = nTrailing; cnTrailing-- > 0;)
                    {
                        int j = rOffset;
                        bool all = true;
                        for (int cnScan = nScan; cnScan-- > 0;)
                        {
                            // The first 0 settles the column, so the loop stops reading early.
                            if (rBits.GetInt(rOffset) == 0) { all = false; break; }
                            rOffset += nTrailing;
                        }
                        if (all) zw.Set(zi);
                        zi++;
                        rOffset = j + 1;
                    }
                    rOffset += dMidrot;
                }
            }
        }

        /// <summary>
        /// Scans a Boolean array by AND along the middle axis of the same nLeading by nScan by
        /// nTrailing view: a result bit is 1 only while every bit up to and including it along that
        /// axis is 1, so 1 1 0 1 becomes 1 1 0 0. The contiguous path writes z in order through a
        /// BoolCs and calls FinishRes once at the end. The strided path writes each result bit at
        /// the same offset in z as the bit it read from r.
        /// </summary>
        internal static void ZipsANDbb(Aval r, Aval z, int nLeading, int nScan, int nTrailing)
        {
            BoolArray rBits = r.BoolValues;
            BoolArray zBits = z.BoolValues;

            if (nTrailing == 1)
            {
                // SIMD path: find leading ones run length, fill runs in bulk
                var cs = new BoolCs(rBits);
                var zw = new BoolCs(zBits);
                int baseOffset = 0;
                while (nLeading-- > 0)
                {
                    cs.ArgIndex = baseOffset;
                    // Past the leading run of ones every result bit along this run is 0.
                    int ones = cs.ScanOnes(nScan);
                    if (ones < nScan)
                    {
                        zw.Fill(CELLP, ones);
                        zw.Fill(0, nScan - ones);
                    }
                    else
                    {
                        zw.Fill(CELLP, nScan);
                    }
                    baseOffset += nScan;
                }
                zw.FinishRes();
            }
            else
            {
                // Scalar strided fallback
                int dMidrot = (nScan - 1) * nTrailing;
                int rOffset = 0;

                for (int cnLeading = nLeading; cnLeading-- > 0;)
                {
                    for (int cnTrailing = nTrailing; cnTrailing-- > 0;)
                    {
                        int j = rOffset;
                        int cnScan = nScan;

                        for (; cnScan > 0; cnScan--)
                        {
                            if (rBits[rOffset]) zBits.SetBit(rOffset);
                            else break;
                            rOffset += nTrailing;
                        }

                        // Once a 0 is met, the rest of this column is cleared without reading r.
                        for (; cnScan > 0; cnScan--)
                        {
                            zBits.ClearBit(rOffset);
                            rOffset += nTrailing;
                        }

                        rOffset = j + 1;
                    }
                    rOffset += dMidrot;
                }
            }
        }

        [PrimAttribute(37)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static bool CEILINGbbb(bool left, bool right) { return left | right; }

        [PrimAttribute(43)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int CEILINGbii(bool left, int right) { return Submax(ToInt(left), right); }

        [PrimAttribute(49)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double CEILINGbdd(bool left, double right) { return Submax(ToDouble(left), right); }

        /// <summary>
        /// An Aval operand is passed to Dyadic with the bool wrapped as a constant.
        /// </summary>
        [PrimAttribute(55)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static Aval CEILINGbaaA(bool left, Aval right, Apl apl)
        { return Dyadic(apl, DSF.CEILING, Aval.Const(left), right, true); }

        [PrimAttribute(64)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int CEILINGibi(int left, bool right) { return Submax(left, ToInt(right)); }

        [PrimAttribute(70)]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int CEILINGiii(int left, int right) { return Submax(left, right); }
    }
}
