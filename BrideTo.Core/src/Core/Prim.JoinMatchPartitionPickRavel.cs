/*
 * Implements APL array primitives on Aval values: catenation and lamination along an axis, match
 * and not-match, partitioning, pick, and ravel with and without an axis. Join finds its axis
 * directly or through JoinAxis, has JoinChk check the shapes and count the result, then fills the
 * result by copying runs from each argument in turn. IsMatch compares count, rank and shape first,
 * then dispatches on the pair of storage types to typed element loops, recursing for nested arrays
 * and comparing prototypes when both are empty. Partition works through frame and cell descriptors
 * kept on the Apl instance and overwrites them on each call. Pick drills into nested values one
 * selection at a time, and RavelAxis builds a new shape before copying the elements in their
 * existing order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrideTo.Core;
using BrideTo.Data;
using System.Diagnostics;
using System.Security.Cryptography;

namespace BrideTo.Core
{
    public partial class Prim
    {
        /// <summary>
        /// Catenates or laminates larg and rarg. The axis comes from karg when given, otherwise the
        /// first axis when first is set, otherwise the last axis of the higher-ranked argument. For
        /// example, a 2×3 and a 2×4 matrix with no axis join on axis 1 into a 2×7 matrix. When into
        /// is set, the result's storage is sized by SymDefVarCat.NextBufferSize rather than the
        /// exact count, and the final demotion is skipped.
        /// </summary>
        [DevStatus(DNF.Join, "CodeBy: Dana", "Done")]
        [DevStatus(DNF.JoinFirst, "CodeBy: Dana", "Done")]
        [DevStatus(DAF.JoinAxis, "CodeBy: Dana", "Done")]
        internal static Aval Join(Apl apl, Aval larg, Aval rarg, Aval karg = null, bool first = false, bool into = false)
        {
            // length
            DT ltype = larg.Type;
            DT rtype = rarg.Type;
            int lrank = larg.Rank;
            int rrank = rarg.Rank;
            int axis;
            bool laminate = false;
            // An explicit axis may be fractional, which JoinAxis reports as lamination at the
            // ceiling position.
            if (karg != null)
            {
                JoinAxis(apl, karg, out axis, out laminate);
            }
            else if (first)
            {
                axis = 0;
                if (lrank == 0 && rrank == 0)
                {
                    // ⍬,⍬ → ,⍬ by laminating
                    laminate = true;
                }
            }
            else
            {
                // The default is the last axis of the higher-ranked argument, so a scalar joined
                // with a vector uses axis 0.
                axis = Math.Max(lrank, rrank);
                axis--;
                if (axis == -1)
                {
                    // ⍬,⍬ → ,⍬ by laminating
                    laminate = true;
                    axis = 0;
                }
            }

            // Without this check, an axis beyond CELLP would surface as AxisError at the later
            // range test instead of LimitError.
            if (axis > CELLP)
            {
                throw new LimitError();
            }

            // The result has the rank of the higher-ranked argument, plus one when lamination
            // inserts a new axis.
            int zrank = Math.Max(lrank, rrank);
            if (laminate)
            {
                zrank++;
            }

            if (zrank > CELLP)
            {
                throw new LimitError();
            }

            // Axis must name an existing result axis; when laminating, the inserted axis counts,
            // so two vectors may laminate at axis 0 or axis 1 of the rank-2 result.
            if ((axis < 0) ||
                (axis >= zrank))
            {
                throw new AxisError();
            }

            // JoinChk checks that the shapes fit together and returns the result element count; it
            // raises LimitError if that count overflows.
            int znelm = JoinChk(larg, rarg, axis, laminate);
            int[] zshape = new int[zrank];

            int[] lshape, rshape;

            // lshape is made to hold the higher-ranked shape because the result shape is copied
            // from it; JoinChk has already ensured that the other argument has equal rank, rank
            // one lower, or is a scalar.
            if (lrank < rrank)
            {
                lshape = rarg.Shape;
                rshape = larg.Shape;
            }
            else
            {
                lshape = larg.Shape;
                rshape = rarg.Shape;
            }

            for (int zn = 0; zn < zrank; zn++)
            {
                if (laminate)
                {
                    // Lamination puts a length of 2 at the new axis and takes the other lengths
                    // from the higher-ranked argument, shifting the index back by one after the
                    // new axis. Two 3-vectors laminated at axis 0 give shape 2 3.
                    zshape[zn] = zn == axis ? 2 : lshape[zn - (zn > axis ? 1 : 0)];
                }
                else
                {
                    if (lrank == rrank)
                    {
                        // Equal ranks add the two lengths along the axis. Otherwise the
                        // lower-ranked argument contributes a single slice, so a 2×3 matrix joined
                        // with a 2-vector on the last axis gives 2×4.
                        zshape[zn] = lshape[zn] + (zn == axis ? rshape[zn] : 0);
                    }
                    else
                    {
                        zshape[zn] = lshape[zn] + (zn == axis ? 1 : 0);
                    }
                }
            }

            // The result storage type is derived from both arguments by DTX.JoinType, and each
            // argument is converted to it while being copied.
            DT ztype = DTX.JoinType(larg, rarg).Type;
            Aval z;
			if(into)
			{// used for building list
                // Storage is sized by NextBufferSize, then Nelm and Shape are set to the real
                // count and shape.
                z = new Aval(ztype, SymDefVarCat.NextBufferSize(znelm));
                z.Nelm = znelm;
                z.Shape = zshape;
			}
			else
			{
				z = new Aval(ztype, zshape);
			}

            Debug.Assert(
                z.Nelm == znelm,
                "Prim.Join encountered z.Nelm != znelm");

            // Each argument's own shape is restored, because the count loop below indexes an
            // argument's shape at the axis only when that argument has the axis.
            lshape = larg.Shape;
            rshape = rarg.Shape;

            // Each cursor's count becomes the number of consecutive result elements that its
            // argument supplies before the other argument's turn. It starts at 1 and is multiplied
            // up below.
            CopyCs lcs = new CopyCs(larg);
            lcs.count = 1;
            CopyCs rcs = new CopyCs(rarg);
            rcs.count = 1;
            CopyCs zcs = new CopyCs(z);

            // make sure only one catenation takes place
            int zn2 = axis + (laminate ? 1 : 0);

            // Runs cover the join axis and every later axis in row-major order. When laminating,
            // the loop starts after the new length-2 axis. Example: 2×3 joined with 2×4 on axis 1
            // gives runs of 3 and 4, repeated twice to fill 14 elements. A scalar joined to a 2×3
            // matrix on axis 1 gives runs of 1 and 3.
            for (int zn = zn2; zn < zrank; zn++)
            {
                if (zn == axis)
                {
                    if (lrank == rrank)
                    {
                        lcs.count *= lshape[zn];
                        rcs.count *= rshape[zn];
                    }
                    else if (lrank < rrank)
                    {
                        // Only the higher-ranked argument has a length along the axis; the
                        // lower-ranked one supplies one slice there, so its count is not
                        // multiplied.
                        rcs.count *= rshape[zn];
                    }
                    else
                    {
                        lcs.count *= lshape[zn];
                    }
                }
                else
                {
                    // Axes after the join axis are shared, so both runs scale by the result length
                    // there.
                    lcs.count *= zshape[zn];
                    rcs.count *= zshape[zn];
                }
            }

            // An empty nested result still needs a prototype, which is taken from the arguments
            // because no elements get copied.
            if (znelm == 0 && ztype == DT.Aval)
            {
                if (larg.Nelm == 0)
                {
                    if (rarg.Nelm == 0)
                    {
                        // With both arguments empty, the copy loop below runs for one element. It
                        // takes one stored item from rarg and none from larg, placing it in z's
                        // first slot.
                        znelm = 1;
                        rcs.count = 1;
                        lcs.count = 0;
                    }
                    else
                    {
                        // Only larg is empty, so rarg's prototype is set on z, and z is replaced
                        // by Aval.Demote(z) when SetProto returns true.
                        if (z.SetProto(rarg.GetProto()))
                        {
                            z = Aval.Demote(z);
                        }
                        return z;
                    }
                }
                else
                {
                    // larg has elements even though the result is empty, so its prototype is given
                    // to z.
                    if (z.SetProto(larg.GetProto()))
                    {
                        z = Aval.Demote(z);
                    }
                    return z;
                }
            }

            // scalext is set only for a scalar argument, whose run can be longer than its one
            // element. A scalar joined to a 2×3 matrix on axis 0 has a run of 3.
            lcs.scalext = lrank == 0;
            rcs.scalext = rrank == 0;

            // Each copy function converts from that argument's storage type to the result type.
            CopyFns.CopyFn lcf = CopyFns.For(ltype, ztype);
            CopyFns.CopyFn rcf = CopyFns.For(rtype, ztype);
			// Each pass writes one run from larg, then one from rarg. The loop relies on the copy
			// functions advancing zcs.x, and it ends once all znelm elements are written.
			while(zcs.x < znelm)
            {
				  lcf(lcs, zcs);
				  rcf(rcs, zcs);
			}

			// don't demote inside Parse.List
            if (ztype == DT.Aval && !into)
            {
                z.IpDemote();
            }

            return z;
        }

        /// <summary>
        /// Turns the axis operand into a 0-origin axis and a laminate flag. Boolean and integer
        /// values are used as they are. A double that Num.isnearint accepts uses the integer it
        /// yields; any other double within int range means lamination at its ceiling. With ⎕IO 1,
        /// 1.5 gives ceiling 2, laminate true and axis 1, while 0.5 gives axis 0, a new leading
        /// axis. Range checks are left to Join.
        /// </summary>
        internal static void JoinAxis(Apl apl, Aval karg, out int axis, out bool laminate)
        {
            laminate = false;
            if (karg == null)
            {
                throw new SyntaxError();
            }
            // The axis operand must be a single item of rank 0 or 1.
            if (karg.Rank > 1)
            {
                throw new RankError();
            }
            if (karg.Nelm != 1)
            {
                throw new LengthError();
            }
            switch (karg.Type)
            {
                case DT.Bool:
                    axis = karg.GetBool() ? 1 : 0;
                    break;
                case DT.Int:
                    axis = karg.GetInt();
                    break;
                case DT.Double:
                    double axisD = karg.GetDouble();
                    if (Num.isnearint(axisD, out axis))
                    {
                    }
                    else if (axis <= int.MinValue)
                    {
                        // Extreme values are pinned to the int limits before the origin
                        // adjustment.
                        axis = int.MinValue;
                    }
                    else if (axisD >= int.MaxValue)
                    {
                        axis = int.MaxValue;
                    }
                    else
                    {
                        laminate = true;
                        axis = (int)Math.Ceiling(axisD);
                    }
                    break;
                default:
                    throw new DomainError();
            }
            // Origin is applied last, after any ceiling, so a lamination position also follows
            // ⎕IO.
            axis -= apl.QuadIO;
        }

        /// <summary>
        /// Checks that two shapes can be joined along axis and returns the result element count. A
        /// scalar joins with anything. Lamination needs equal shapes. Otherwise the ranks may
        /// differ by at most one, and all non-axis lengths must agree. Counts use checked
        /// arithmetic, and overflow becomes LimitError. Example: 2×3 with 2×4 on axis 1 gives 2×7 =
        /// 14; 2×3 with a scalar on axis 1 gives 2×4 = 8.
        /// </summary>
        internal static int JoinChk(Aval larg, Aval rarg, int axis, bool laminate)
        {
            int lrank = larg.Rank;
            int rrank = rarg.Rank;
            // Two scalars always make a two-element result.
            if (lrank == 0 && rrank == 0) return 2;
            try
            {
                int[] lshape = larg.Shape;
                int[] rshape = rarg.Shape;
                // A scalar on the left is moved to the right, so the branch below only has to
                // handle a scalar rarg.
                if (lrank == 0)
                {
                    lrank = rrank;
                    rrank = 0;
                    larg = rarg;
                    lshape = larg.Shape;
                }
                int znelm = 1;
                int li, ri;
                if (rrank == 0)
                {
                    if (laminate)
                    {
                        // Laminating with a scalar doubles the other argument's count, because the
                        // scalar fills the second layer.
                        return checked(2 * (larg.Nelm));
                    }
                    else
                    {
                        for (int ln = 0; ln < lrank; ln++)
                        {
                            // Catenating a scalar adds one slice along the axis.
                            znelm = checked(znelm * (lshape[ln] + (ln == axis ? 1 : 0)));
                        }
                        return znelm;
                    }
                }
                if (laminate)
                {
                    if (lrank != rrank)
                    {
                        throw new RankError();
                    }
                    if (Aval.IsSameShape(larg, rarg))
                    {
                        return checked(2 * larg.Nelm);
                    }
                    else
                    {
                        throw new LengthError();
                    }
                }
                else
                {
                    // larg is made the higher-ranked argument so that its shape drives the loop.
                    if (lrank < rrank)
                    {
                        Aval targ = larg;
                        larg = rarg;
                        rarg = targ;
                        lrank = larg.Rank;
                        rrank = rarg.Rank;
                        lshape = larg.Shape;
                        rshape = rarg.Shape;
                    }
                    if (lrank - rrank > 1)
                    {
                        throw new RankError();
                    }
                    // li walks larg's axes and ri walks rarg's. When the ranks differ, ri does not
                    // advance at the join axis, because the lower-ranked argument has no axis
                    // there. Example: 2×3×4 with 2×4 on axis 1 compares 2 with 2 and 4 with 4,
                    // giving 2×4×4 = 32.
                    li = ri = 0;
                    for (int zn = 0; zn < lrank; zn++)
                    {
                        if (zn == axis)
                        {
                            if (lrank == rrank)
                            {
                                znelm = checked(znelm * (lshape[li++] + rshape[ri++]));
                            }
                            else
                            {
                                znelm = checked(znelm * (lshape[li++] + 1));
                            }
                        }
                        else
                        {
                            if (lshape[li] != rshape[ri])
                            {
                                throw new LengthError();
                            }
                            znelm = checked(znelm * lshape[li++]);
                            ri++;
                        }
                    }
                    return znelm;
                }
            }
            catch (OverflowException)
            {
                throw new LimitError();
            }
        }

        /// <summary>
        /// Returns the shared constant one or zero according to IsMatch.
        /// </summary>
        internal static Aval Match(Apl apl, Aval left, Aval right)
        {
            return Aval.Const(IsMatch(apl, left, right) ? MC.MCONE : MC.MCZERO);
        }

        /// <summary>
        /// Inverts IsMatch, giving the constant zero when the arguments match.
        /// </summary>
        internal static Aval NotMatch(Apl apl, Aval left, Aval right)
        {
            return Aval.Const(IsMatch(apl, left, right) ? MC.MCZERO : MC.MCONE);
        }

        /// <summary>
        /// Tests whether two values have the same rank, shape and elements. Character storage types
        /// compare with each other, as do the numeric types Bool, Int and Double. Strings compare
        /// only with strings, and nested arrays only with nested arrays; any other pairing is
        /// false. Comparisons involving a double pass the Apl instance, and pairs of doubles use
        /// ⎕CT. Empty arrays match when their types fall in the same family, and empty nested
        /// arrays compare their prototypes.
        /// </summary>
        [DevStatus(DNF.Match, "CodeBy: Dana", "Done", "TestBy: Dana")]
        [DevStatus(DNF.NotMatch, "CodeBy: Dana", "Done")]
        internal static bool IsMatch(Apl apl, Aval left, Aval right)
        {
            // The same object, including two nulls, matches without further work.
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            if (left == null || right == null)
            {
                return false;
            }

            // Element count is compared first as a cheap test before the per-axis shape
            // comparison.
            int nelm = left.Nelm;
            if (nelm != right.Nelm)
            {
                return false;
            }

            int[] lshape = left.Shape;
            int[] rshape = right.Shape;
            int rank = lshape.Length;
            if (rank != rshape.Length)
            {
                return false;
            }

            for (int i = 0; i < rank; i++)
            {
                if (lshape[i] != rshape[i])
                {
                    return false;
                }
            }

            // Count and shape are already equal here, so non-empty values go to a typed loop
            // chosen by both storage types.
            if (nelm > 0)
            {
                switch (left.Type)
                {
                    case DT.Zc:
                        switch (right.Type)
                        {
                            case DT.Zc:
                                return IsMatchzz(left.ZcValues, right.ZcValues, nelm);
                            case DT.Char:
                                return IsMatch(apl, nelm, left.ZcValues, right.CharValues);
                            case DT.Ucs:
                                return IsMatch(apl, nelm, left.ZcValues, right.UcsValues);
                            default:
                                return false;
                        }
                    case DT.Char:
                        switch (right.Type)
                        {
                            case DT.Zc:
                                return IsMatch(apl, nelm, left.CharValues, right.ZcValues);
                            case DT.Char:
                                return IsMatchcc(left.CharValues, right.CharValues, nelm);
                            case DT.Ucs:
                                return IsMatch(apl, nelm, left.CharValues, right.UcsValues);
                            default:
                                return false;
                        }
                    case DT.Ucs:
                        switch (right.Type)
                        {
                            case DT.Zc:
                                return IsMatch(apl, nelm, left.UcsValues, right.ZcValues);
                            case DT.Char:
                                return IsMatch(apl, nelm, left.UcsValues, right.CharValues);
                            case DT.Ucs:
                                return IsMatchuu(left.UcsValues, right.UcsValues, nelm);
                            default:
                                return false;
                        }
                    case DT.String:
                        return right.Type == DT.String && IsMatch(apl, nelm, left.StringValues, right.StringValues);
                    case DT.Bool:
                        switch (right.Type)
                        {
                            case DT.Bool:
                                return IsMatchbb(left.BoolValues, right.BoolValues, nelm);
                            case DT.Int:
                                return IsMatch(apl, nelm, left.BoolValues, right.IntValues);
                            case DT.Double:
                                return IsMatch(apl, nelm, left.BoolValues, right.DoubleValues);
                            default:
                                return false;
                        }
                    case DT.Int:
                        switch (right.Type)
                        {
                            case DT.Bool:
                                return IsMatch(apl, nelm, left.IntValues, right.BoolValues);
                            case DT.Int:
                                return IsMatchii(left.IntValues, right.IntValues, nelm);
                            case DT.Double:
                                return IsMatch(apl, nelm, left.IntValues, right.DoubleValues);
                            default:
                                return false;
                        }
                    case DT.Double:
                        switch (right.Type)
                        {
                            case DT.Bool:
                                return IsMatch(apl, nelm, left.DoubleValues, right.BoolValues);
                            case DT.Int:
                                return IsMatch(apl, nelm, left.DoubleValues, right.IntValues);
                            case DT.Double:
                                return IsMatch(apl, nelm, left.DoubleValues, right.DoubleValues);
                            default:
                                return false;
                        }
                    case DT.Aval:
                        return right.Type == DT.Aval && IsMatch(apl, nelm, left.AvalValues, right.AvalValues);
                    default:
                        return false;
                }
            }

            // Empty arrays have no elements to compare, so only the type family decides, except
            // for nested arrays, whose prototypes are compared recursively.
            switch (left.Type)
            {
                case DT.Zc:
                case DT.Char:
                case DT.Ucs:
                    switch (right.Type)
                    {
                        case DT.Zc:
                        case DT.Char:
                        case DT.Ucs:
                            return true;
                        default:
                            return false;
                    }
                case DT.String:
                    return right.Type == DT.String;
                case DT.Bool:
                case DT.Int:
                case DT.Double:
                    switch (right.Type)
                    {
                        case DT.Bool:
                        case DT.Int:
                        case DT.Double:
                            return true;
                        default:
                            return false;
                    }
                case DT.Aval:
                    return right.Type == DT.Aval && IsMatch(apl, left.GetProto(), right.GetProto());
                default:
                    return false;
            }
        }

        #region IsMatch & NotMatch handlers with ILGen
        /// <summary>
        /// Compares two Zc buffers item by item over the first nelm items; callers have already
        /// made the counts and shapes agree.
        /// </summary>
        internal static bool Fast_IsMatchzz(byte[] left, byte[] right, int nelm)
        {
            for (int i = 0; i < nelm; i++)
            {
                if (NEQUALzzb(left[i], right[i])) return false;
            }
            return true;
        }

        /// <summary>
        /// Mixed character pairs use the NEQUAL helper for that pair of storage types and stop at
        /// the first difference; apl is not used by the character loops.
        /// </summary>
        internal static bool IsMatch(Apl apl, int nelm, byte[] left, char[] right)
        {
            for (int i = 0; i < nelm; i++)
            {
                if (NEQUALzcb(left[i], right[i])) return false;
            }
            return true;
        }

        internal static bool IsMatch(Apl apl, int nelm, byte[] left, uint[] right)
        {
            for (int i = 0; i < nelm; i++)
            {
                if (NEQUALzub(left[i], right[i])) return false;
            }
            return true;
        }

        internal static bool IsMatch(Apl apl, int nelm, char[] left, byte[] right)
        {
            for (int i = 0; i < nelm; i++)
            {
                if (NEQUALczb(left[i], right[i])) return false;
            }
            return true;
        }

        internal static bool Fast_IsMatchcc(char[] left, char[] right, int nelm)
        {
            for (int i = 0; i < nelm; i++)
            {
                if (NEQUALccb(left[i], right[i])) return false;
            }
            return true;
        }

        internal static bool IsMatch(Apl apl, int nelm, char[] left, uint[] right)
        {
            for (int i = 0; i < nelm; i++)
            {
                if (NEQUALcub(left[i], right[i])) return false;
            }
            return true;
        }

        internal static bool IsMatch(Apl apl, int nelm, uint[] left, byte[] right)
        {
            for (int i = 0; i < nelm; i++)
            {
                if (NEQUALuzb(left[i], right[i])) return false;
            }
            return true;
        }

        internal static bool IsMatch(Apl apl, int nelm, uint[] left, char[] right)
        {
            for (int i = 0; i < nelm; i++)
            {
                if (NEQUALucb(left[i], right[i])) return false;
            }
            return true;
        }

        internal static bool Fast_IsMatchuu(uint[] left, uint[] right, int nelm)
        {
            for (int i = 0; i < nelm; i++)
            {
                if (NEQUALuub(left[i], right[i])) return false;
            }
            return true;
        }

        /// <summary>
        /// String arrays match only if every element pair passes NEQUALssb.
        /// </summary>
        internal static bool IsMatch(Apl apl, int nelm, string[] left, string[] right)
        {
            for (int i = 0; i < nelm; i++)
            {
                if (NEQUALssb(left[i], right[i])) return false;
            }
            return true;
        }

        /// <summary>
        /// Compares bit-packed boolean arrays without unpacking them. Unused bits in the last byte
        /// or word are masked so that stored padding cannot affect the result. Arrays of fewer than
        /// 64 items compare byte by byte; larger ones compare 64-bit words.
        /// </summary>
        internal static bool Fast_IsMatchbb(BoolArray left, BoolArray right, int nelm)
        {
            if (nelm < 64)
            {
                byte[] lBytes = left.PackedBytes;
                byte[] rBytes = right.PackedBytes;
                int i = 0;
                while (nelm >= 8)
                {
                    if (lBytes[i] != rBytes[i])
                    {
                        return false;
                    }
                    i++;
                    nelm -= 8;
                }
                if (nelm > 0)
                {
                    // 0xFF00 >> nelm keeps the top nelm bits after the cast to byte, so items are
                    // read from the high end of each byte. With 3 items left the mask is 0xE0.
                    // With 13 items, one full byte is compared and then 5 bits under mask 0xF8.
                    byte tailMask = (byte)(0xFF00 >> nelm);
                    if ((lBytes[i] & tailMask) != (rBytes[i] & tailMask))
                    {
                        return false;
                    }
                }
                return true;
            }

            var lhs = left.PackedLongs;
            var rhs = right.PackedLongs;
            // tail counts the items in a partly used final word. For 100 items, one full word is
            // compared and 36 bits of the last word are masked with TailMask64.
            int tail = nelm & 63;
            if (tail != 0)
            {
                int last = left.LongCount - 1;
                for (int i = 0; i < last; i++)
                {
                    if (lhs[i] != rhs[i])
                    {
                        return false;
                    }
                }

                ulong tailMask = BoolArray.TailMask64(tail);
                return (lhs[last] & tailMask) == (rhs[last] & tailMask);
            }

            // With no tail, every word holds only live bits, so all are compared directly.
            for (int i = 0; i < lhs.Length; i++)
            {
                if (lhs[i] != rhs[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Bool and Int items compare as integers through GetInt, so a true item matches the
        /// integer 1.
        /// </summary>
        internal static bool IsMatch(Apl apl, int nelm, BoolArray left, int[] right)
        {
            for (int i = 0; i < nelm; i++)
            {
                if (NEQUALiib(left.GetInt(i), right[i])) return false;
            }
            return true;
        }

        /// <summary>
        /// Comparisons against doubles pass the Apl instance to the NEQUAL helper, unlike the exact
        /// integer comparisons.
        /// </summary>
        internal static bool IsMatch(Apl apl, int nelm, BoolArray left, double[] right)
        {
            for (int i = 0; i < nelm; i++)
            {
                if (NEQUALidbA(left.GetInt(i), right[i], apl)) return false;
            }
            return true;
        }

        internal static bool IsMatch(Apl apl, int nelm, int[] left, BoolArray right)
        {
            for (int i = 0; i < nelm; i++)
            {
                if (NEQUALiib(left[i], right.GetInt(i))) return false;
            }
            return true;
        }

        internal static bool Fast_IsMatchii(int[] left, int[] right, int nelm)
        {
            for (int i = 0; i < nelm; i++)
            {
                if (NEQUALiib(left[i], right[i])) return false;
            }
            return true;
        }

        internal static bool IsMatch(Apl apl, int nelm, int[] left, double[] right)
        {
            for (int i = 0; i < nelm; i++)
            {
                if (NEQUALidbA(left[i], right[i], apl)) return false;
            }
            return true;
        }

        internal static bool IsMatch(Apl apl, int nelm, double[] left, BoolArray right)
        {
            for (int i = 0; i < nelm; i++)
            {
                if (NEQUALdibA(left[i], right.GetInt(i), apl)) return false;
            }
            return true;
        }

        internal static bool IsMatch(Apl apl, int nelm, double[] left, int[] right)
        {
            for (int i = 0; i < nelm; i++)
            {
                if (NEQUALdibA(left[i], right[i], apl)) return false;
            }
            return true;
        }

        /// <summary>
        /// Double pairs are compared with ⎕CT, read once before the loop.
        /// </summary>
        internal static bool IsMatch(Apl apl, int nelm, double[] left, double[] right)
        {
            var ct = apl.QuadCT;
            for (int i = 0; i < nelm; i++)
            {
                if (NEQUALddbT(left[i], right[i], ct)) return false;
            }
            return true;
        }

        /// <summary>
        /// Nested items recurse into IsMatch, so each sub-array must match in shape, type family
        /// and content.
        /// </summary>
        internal static bool IsMatch(Apl apl, int nelm, AvalArray left, AvalArray right)
        {
            for (int i = 0; i < nelm; i++)
            {
                if (!IsMatch(apl, left[i], right[i])) return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Splits right along an axis into a nested result, using left as keys. A left of the axis
        /// length partitions: a new item starts wherever a key is greater than the key before it,
        /// and positions with key 0 are dropped. A single left value selects: 0 gives no items, and
        /// a positive value gives the whole axis as one item. Negative keys raise DomainError. The
        /// result keeps right's shape, with the axis length replaced by the item count.
        /// </summary>
        [DevStatus(DNF.Partition, "CodeBy: Robin", "CheckBy: Dana", "Done")]
        [DevStatus(DAF.PartitionAxis, "CodeBy: Robin", "CheckBy: Dana", "Done")]
        internal static Aval Partition(Apl apl, Aval left, Aval right, Aval karg)
        {
            // Scratch descriptors held on apl are overwritten here. sr and sz describe right and
            // the result, fr and fz their frames without the axis, and cr and cz the axis alone.
            SixStruct cz = apl.sixZCell;
            SixStruct cr = apl.sixRCell;
            SixStruct fz = apl.sixZFrame;
            SixStruct fr = apl.sixRFrame;
            SixStruct sz = apl.sixZ;
            SixStruct sr = apl.sixR;

            sr.Rank = right.Rank;
            Num.copyLongs(sr.Dimension, 0, right.Shape, 0, sr.Rank);
            sr.CompWeights();
            DT rightType = right.Type;
            if (sr.Rank == 0)
                throw new RankError();
            int leftLength = left.Nelm;
            if (left.Rank > 1)
                throw new RankError();
            // FetchAxis resolves karg against right with ⎕IO, giving an index into sr.Dimension.
            int axis = FetchAxis(right, karg, false, apl.QuadIO);
            int axisLength = sr.Dimension[axis];
            int option = 0;
            // Length is checked before the single-value case, so a one-element left against an
            // axis of length 1 partitions rather than selects; both give the same items.
            if (axisLength == leftLength)
                option = 1;             // partitioning
            else if (leftLength == 1)
                option = 0;             // selection
            else
                throw new LengthError();

            int[] leftValues = left.AsInt();        // left may be a stranded variable, in which case it cannot be accessed directly

            int newAxisLength = 0;
            if (option == 0)
            {
                // no dependency between iterations
                if (leftValues[0] == 0)
                {
                    newAxisLength = 0;
                }
                else if (leftValues[0] > 0)
                {
                    newAxisLength = 1;
                }
                else
                {
                    throw new DomainError();
                }
            }
            else
            {
                // new partition starts every time left value go higher than 0
                newAxisLength = 0;
                int previousLeftValue = 0;
                int leftValue = 0;
                // Counts rises from the previous key, which starts at 0. Keys 1 1 2 0 3 3 rise at
                // positions 0, 2 and 4, giving 3 items.
                for (int i = 0; i < leftValues.Length; i++)
                {
                    leftValue = leftValues[i];
                    if (leftValue < 0)
                    {
                        throw new DomainError();
                    }
                    if (leftValue > previousLeftValue)
                    {
                        newAxisLength++;
                    }
                    previousLeftValue = leftValue;
                }
            }

            // setup output sixStruct sz and its boundary fz
            // sz:  result Dimension
            sz.Rank = sr.Rank;
            // The result shape equals right's, with the axis length replaced by the item count.
            Num.copyLongs(sz.Dimension, 0, sr.Dimension, 0, sr.Rank);
            sz.Dimension[axis] = newAxisLength;
            sz.CompWeights();

            // remove the partitioned axis
            fr.Rank = sr.Rank - 1;
            fz.Rank = fr.Rank;
            cr.Rank = 1;
            cz.Rank = 1;
            int ind = 0;
            // Each axis's dimension and weights go to the cell descriptor when it is the partition
            // axis, or to the next frame slot otherwise. The copy can then step along the axis by
            // its weight while the frames walk every other position.
            for (int i = 0; i < sr.Rank; i++)
            {
                if (i == axis)
                {
                    // fields of the partitioned axis
                    cr.Dimension[0] = sr.Dimension[i];
                    cr.Weight[0] = sr.Weight[i];
                    cr.DimWeight[0] = sr.DimWeight[i];
                    cz.Dimension[0] = sz.Dimension[i];
                    cz.Weight[0] = sz.Weight[i];
                    cz.DimWeight[0] = sz.DimWeight[i];
                }
                else
                {
                    // fields for everything else
                    fr.Dimension[ind] = sr.Dimension[i];
                    fr.Weight[ind] = sr.Weight[i];
                    fr.DimWeight[ind] = sr.DimWeight[i];
                    fz.Dimension[ind] = sz.Dimension[i];
                    fz.Weight[ind] = sz.Weight[i];
                    fz.DimWeight[ind] = sz.DimWeight[i];
                    // advance variables
                    ind += 1;
                }
            }
            
            fr.Collapse();
            fz.Collapse();
            int[] newZ = new int[sz.Rank];
            Num.copyLongs(newZ, 0, sz.Dimension, 0, sz.Rank);
            Aval z = new Aval(DTX.IsNested, newZ);
            // An empty result still stores a prototype in its first slot, built by PartitionProto
            // from right's type.
            if (sz.Nelm == 0)
            {
                // some partition dimension length is 0
                Aval proto = PartitionProto(apl, right);
                z.AvalValues[0] = proto;
                return z;
            }

            // select or partition out the left values
            int sBegin = 0;     // index of section in the left value array
            int sPos = 0;       // position of the section in the right value array
            int leftLen = leftLength;       // end position of the section in left value array
            int sLen = 0;       // section length
            // Each pass finds the next item's start sPos and length sLen along the axis, then
            // copies that section for every frame position.
            for (int i = 0; i < newAxisLength; i++)
            {
                // setup index for next left and right value array section
                if (option == 0)
                {
                    // sPos not used, skip
                    sBegin = 0;
                    sLen = axisLength;
                }
                else
                {
                    // Zero keys are skipped, and the next key starts the item, which extends while
                    // keys are nonzero and not greater than the one before. For keys 1 1 2 0 3 3
                    // this yields (sPos,sLen) of (0,2), (2,1) and (4,2).
                    while (sBegin < leftLen && leftValues[sBegin] == 0)
                    {
                        sBegin += 1;            // skip left zero
                    }
                    sPos = sBegin;
                    sBegin += 1;            // skip first value in the section
                    while (sBegin < leftLen && leftValues[sBegin] != 0 && leftValues[sBegin - 1] >= leftValues[sBegin])
                    {
                        sBegin += 1;        // skip section left values
                    }
                    sLen = sBegin - sPos;
                }
                // left(right)[sz]
                fz.Reset();
                fr.Reset();
                // Weights act as strides along the axis: a section starts at fr.Composite + sPos ×
                // axisRWeight in right and lands at fz.Composite + i × axisZWeight in the result.
                int axisRWeight = cr.Weight[0];
                int axisZWeight = cz.Weight[0];
                while (fz.NotComplete)
                {
                    Aval v = new Aval(rightType, new int[] { sLen });
                    // An empty item arises only when selecting along a zero-length axis, because
                    // every partition item has at least one element.
                    if (sLen == 0)
                    {
                        // An empty nested item needs a prototype in its first slot: right's stored
                        // prototype when right is empty, otherwise Type(apl, right).
                        if (right.HasNested)
                        {
                            // prototype for each empty nested array dimension
                            Aval protoElement = null;
                            if (right.Nelm == 0)
                            {
                                // need to go deeper to find prototype
                                protoElement = right.AvalValues[0];
                            }
                            else
                            {
                                // proto elements have the same TC
                                protoElement = Type(apl, right);
                            }
                            v.AvalValues[0] = protoElement;
                        }
                    }
                    else
                    {
                        // Copies sLen elements from right, stepping by the axis stride, into v
                        // contiguously.
                        CopyStretch.WCopyStretch(v, 0, 1, right, fr.Composite + sPos * axisRWeight, axisRWeight, sLen);
                    }
                    if (right.Type == DT.Aval)
                    {
                        // Fill the storage type of the fill element
                        v.IpDemote();
                    }
                    // Both frames advance together, which keeps their Composite offsets aligned
                    // for the next item.
                    z.AvalValues[fz.Composite + i * axisZWeight] = v;
                    // advance variables
                    fz.Advance();
                    fr.Advance();
                }
            }
            return z;
        }

        /// <summary>
        /// Builds the prototype for an empty partition result. Character and string data get the
        /// constant MC.MC0RHOC, and numeric data gets MC.MC0RHO0. Nested data gets an empty nested
        /// vector whose stored prototype is right's first slot, passed through Type when right has
        /// elements.
        /// </summary>
        private static Aval PartitionProto(Apl apl, Aval right)
        {
            DT tc = right.Type;
            Aval proto = null;
            switch (tc)
            {
                case DT.Zc:
                case DT.Char:
                case DT.Ucs:
                case DT.String:
                    return Aval.Const(MC.MC0RHOC);
                case DT.Bool:
                case DT.Int:
                case DT.Double:
                    return Aval.Const(MC.MC0RHO0);
                case DT.Aval:
                    proto = right.AvalValues[0];
                    if (right.Nelm != 0)
                    {
                        // proto elements have the same TC
                        proto = Type(apl, proto);
                    }
                    Aval outVal = new Aval(DT.Aval, 0);
                    outVal.AvalValues[0] = proto;
                    outVal.IpDemote();
                    return outVal;
                default:
                    Debug.Assert(false);
                    return null;
            }
        }

		/// <summary>
		/// Delegates to left.Pick with the given index.
		/// </summary>
		internal static Aval ipick(Aval left, int index)
		{
			return left.Pick(index);
		}

        /// <summary>
        /// Picks from right along a path. Each item of left selects, through IndexFns.SimplePick
        /// and ⎕IO, within the result of the previous selection. With a two-item left, the first
        /// item selects within right and the second within that result. An empty left returns right
        /// itself. A null from either step ends the walk with null.
        /// </summary>
        [DevStatus(DNF.Pick, "CodeBy: Robin", "Done", "TestBy: Robin", "TestBy: Casey")]
		internal static Aval Pick(Apl apl, Aval left, Aval right)
		{
		    if (left.Rank > 1)
		    {
		        throw new RankError();
		    }

		    int n = left.Nelm;
			if (n == 0)
			{
			    return right;
			}
			Aval output = null;

		    for (int i = 0; i < n; i++)
		    {
		        Aval b = left.Pick(i);
		        if (b == null)
		        {
		            return null;
		        }

		        output = IndexFns.SimplePick(b, right, apl.QuadIO);
		        if (output == null)
		        {
		            return null;
		        }

		        // The selection becomes the source for the next level.
		        right = output;
		    }

		    return output;
		}

        /// <summary>
        /// Ravels right according to the axes in karg. An empty karg appends a length-1 trailing
        /// axis. A single non-integral number inserts a length-1 axis at its ceiling. Otherwise
        /// karg lists consecutive axes, which merge into one axis whose length is their product.
        /// Element order never changes, so only the shape is rebuilt and the values are copied
        /// straight across.
        /// </summary>
        [DevStatus(MAF.RavelAxis, "CodeBy: Robin", "Done")]
        internal static Aval RavelAxis(Apl apl, Aval right, Aval karg)
        {
            if (karg == null) throw new AxisError();
            int rrank = right.Rank;

            DT rtc = right.Type;
            int rnelm = right.Nelm;

            DT ltc = karg.Type;
            int lnelm = karg.Nelm;

            // The axis operand must have rank 0 or 1.
            if (karg.Rank >= 2) throw new AxisError();
            int n = 0;
            int axis = 0;
            double axisD;
            int[] axisList = null;
            if (lnelm == 0)
            {
                // ,[]x OR ,[]scalar
                n = 1;
                // An axis equal to the rank puts the new length-1 axis after all existing ones, so
                // 2×3 becomes 2×3×1.
                axis = rrank;
            }
            else if (ltc == DT.Double && lnelm == 1
                 && !Num.isnearint(karg.DoubleValues[0], out axis))
            {
                // singleton float
                axisD = karg.DoubleValues[0];
                if ((axisD < -10.0) ||
                    (axisD > 510.0))
                {
                    throw new AxisError();
                }
                // With ⎕IO 1 on a 2×3 array, 1.5 gives axis 1 and shape 2×1×3, while 0.5 gives
                // axis 0 and shape 1×2×3.
                axis = (int)System.Math.Ceiling(axisD) - apl.QuadIO;
                if ((axis < 0) ||
                    (axis > rrank))
                {
                    throw new AxisError();
                }
                n = 1;
            }
            else
            {
                // axis can be a consecutive list of axes for Ravel
                axisList = (ltc == DT.Int)
                    ? karg.IntValues
                    : karg.AsInt();
                // Axes must be consecutive and ascending: 2 3 passes, while 3 2 or 1 3 raise
                // AxisError.
                axis = axisList[0];
                for (int i = 1; i < lnelm; i++)
                {
                    if (axisList[i] != axis + i)
                    {
                        throw new AxisError();
                    }
                }
                axis -= apl.QuadIO;
                if ((axis < 0) ||
                    (rrank < axis + lnelm))
                {
                    throw new AxisError();
                }
                // n is the rank change. Merging lnelm axes removes lnelm−1 of them, and a single
                // integer axis leaves the shape as it was.
                n = 1 - lnelm;
            }

            if (rrank + n > Prim.CELLP)
            {
                throw new LimitError();
            }

            int[] newShape = new int[rrank + n];

            int neachElem = 0;
            // An empty nested right still copies one element, so its prototype is carried into the
            // output.
            if (rnelm == 0 && right.HasNested)
            {
                neachElem = 1;
            }
            else
            {
                neachElem = rnelm;
            }

            int[] oldShape = right.Shape;
            int cur = 0;
            int oldIndex = 0;
            int newIndex = 0;

            // Axes before the ravelled one are copied unchanged.
            while (cur < axis)
            {
                newShape[newIndex++] = oldShape[oldIndex++];
                cur += 1;
            }
            if (n > 0)
            {
                newShape[newIndex++] = 1;
            }
            else
            {
                // Merged lengths multiply through Num.wmulle, and a negative product is reported
                // as LimitError. With ⎕IO 1, a 2×3×4 array ravelled on 2 3 gives shape 2×12.
                int shp = oldShape[oldIndex++];
                cur += 1;
                int end = axis + lnelm;
                while (cur < end)
                {
                    shp = Num.wmulle(shp, oldShape[oldIndex++]);
                    cur += 1;
                }
                if (shp < 0)
                {
                    throw new LimitError();
                }
                newShape[newIndex++] = shp;
            }

            while (cur < rrank)
            {
                newShape[newIndex++] = oldShape[oldIndex++];
                cur += 1;
            }

            Aval output = new Aval(rtc, newShape);
            // Row-major order is the same before and after, so neachElem elements copy with stride
            // 1 on both sides.
            CopyStretch.WCopyStretch(output, 0, 1, right, 0, 1, neachElem);
            output.Flags = right.CatFlags;
            return output;
        }

		/// <summary>
		/// Returns a one-axis value holding all elements. A vector argument is returned as the same
		/// object; any other rank, including a scalar, gets a new value with cloned storage and
		/// length Nelm.
		/// </summary>
		[DevStatus(MNF.Ravel, "CodeBy: Dana", "Done")]
		internal static Aval Ravel(Apl apl, Aval right)
		{
			if (right.Rank == 1)
				return right;
			return new Aval(right.Type, new int[]{right.Nelm}, right.CloneValues());
		}
    }
}
