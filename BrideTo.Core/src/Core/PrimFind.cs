/*
 * Implements dyadic find: for each position of the right array, it reports whether the left array,
 * laid as a block with its first corner there, equals the right array's cells. Both arguments are
 * first coerced to a common type taken from Findtab. A scratch int array holds per-axis weights,
 * limits and counters. OdoMw steps two odometers over it: an outer one over every start position
 * and an inner one over the cells of the left block relative to that start. Element compares
 * depend on type, with tolerant compare for Double and StMatch for nested items.
 */
namespace BrideTo.Core;

using Data;
using System.Runtime.CompilerServices;
using static Aval;

public partial class Prim
{
    [DevStatus(DNF.Find, "CodeBy: Casey", "Done", "TestBy: Jordan")]
    internal static Aval Find(Apl apl, Aval left, Aval right)
    {
        int leftNelm = left.Nelm;
        int nelm = right.Nelm;

        // The result is Boolean with right's shape, so an empty right returns an empty Boolean
        // array at once.
        var bools = MakeLike(right, DT.Bool);
        if (nelm == 0)
        {
            return bools;
        }

        var res = bools.BoolValues;
        // rank (acc to IBM, Left Rank > Right Rank -> return 0)
        if (left.Rank > right.Rank)
        {
            res.Fill(false);
            return bools;
        }

        DT comt = Findtab[(byte)left.Type, (byte)right.Type];

        // nMS in Findtab marks a type pair with no common type; then only an empty left matches,
        // and it matches at every position.
        if (comt == (DT)nMS)
        {
            res.Fill(leftNelm == 0);
            return bools;
        }

        // clear result
        res.Fill(false);

        if (left.Type != comt)
        {
            // With NOERR, a failed coercion yields null and the all-false result is returned.
            left = Coercion.Coerce(apl, left, comt, ConvFlag.NOERR);
            if (left is null)
            {
                return bools;
            }
        }
        if (right.Type != comt)
        {
            right = Coercion.Coerce(apl, right, comt, ConvFlag.NOERR);
            if (right is null)
            {
                return bools;
            }
        }

        int[] rshape = right.Shape;
        int rrank = right.Rank;
        // Six segments of rrank ints: weights at 0, counters at rrank, limits at 2*rrank, result
        // at 3*rrank, zcounters at 4*rrank, and left's padded shape at 5*rrank.
        int[] scr = New<int>(rrank * 6);
        int s_weights = 0;
        int s_limits = rrank * 2;
        int s_counters = rrank;
        int s_result = rrank * 3;
        int s_zcounters = rrank * 4;
        int s_shape = rrank * 5;

        // fill leading right-rank left-shape with 1
        int ii = rrank - left.Rank;
        int i = 0;
        // Left's shape is padded with leading 1s to right's rank; left shape 2 against right shape
        // 3 4 becomes 1 2.
        while (--ii >= 0)
        {
            scr[s_shape + i] = 1;
            i++;
        }
        ii = 0;

        // maintain side-by-side left shape
        while (i < rrank)
        {
            scr[s_shape + i] = left.Shape[ii++];
            i++;
        }

        // set up weights and limits
        int nitems = 1;
        if (rrank >= 1)
        {
            scr[s_weights + rrank - 1] = 1;
        }
        i = rrank - 1;
        // Runs from the last axis backwards so each weight is built from the one after it, giving
        // row-major strides of right.
        while (i >= 0)
        {
            scr[s_counters + i] = 0;

            // set limit
            if (scr[s_shape + i] > 0)
            {
                // The limit is the last start index on this axis; right 3 4 with padded left 1 2
                // gives limits 2 and 2, and nitems 3×3 = 9 start positions.
                scr[s_limits + i] = rshape[i] - scr[s_shape + i];
            }
            else
            {
                scr[s_limits + i] = rshape[i] - 1;
            }
            // A negative limit means left is longer than right on this axis, so no start position
            // exists and the result stays all false.
            if (scr[s_limits + i] < 0)
            {
                Free(scr);

                return bools;
            }

            // calc weights
            if (i > 0)
            {
                scr[s_weights + i - 1] = scr[s_weights + i] * rshape[i];
            }

            // get nitems in space
            nitems *= (1 + scr[s_limits + i]);

            // final scaling
            scr[s_limits + i] *= scr[s_weights + i];

            // final locs correspoding to left-shapes of -1
            scr[s_result + i] = (scr[s_shape + i] - 1) * scr[s_weights + i];
            i--;
        }

        // outer loop: each subspace of right
        bool match = false;
        byte[] left_zcvals = null!;
        byte[] right_zcvals = null!;
        char[] left_cvals = null!;
        char[] right_cvals = null!;
        uint[] left_uvals = null!;
        uint[] right_uvals = null!;
        string[] left_svals = null!;
        string[] right_svals = null!;
        BoolArray left_bvals = null!;
        BoolArray right_bvals = null!;
        int[] left_ivals = null!;
        int[] right_ivals = null!;
        double[] left_fvals = null!;
        double[] right_fvals = null!;
        AvalArray left_avals = null!;
        AvalArray right_avals = null!;
        // Typed arrays are fetched once before the loop so the inner compare only indexes them.
        switch (comt)
        {
            case DT.Zc: left_zcvals = left.ZcValues; right_zcvals = right.ZcValues; break;
            case DT.Char: left_cvals = left.CharValues; right_cvals = right.CharValues; break;
            case DT.Ucs: left_uvals = left.UcsValues; right_uvals = right.UcsValues; break;
            case DT.String: left_svals = left.StringValues; right_svals = right.StringValues; break;
            case DT.Bool: left_bvals = left.BoolValues; right_bvals = right.BoolValues; break;
            case DT.Int: left_ivals = left.IntValues; right_ivals = right.IntValues; break;
            case DT.Double: left_fvals = left.DoubleValues; right_fvals = right.DoubleValues; break;
            case DT.Aval: left_avals = left.AvalValues; right_avals = right.AvalValues; break;
            default:
                Free(scr);
                throw new NonceError();
        }

        while (--nitems >= 0)
        {
            // Returns the ravel offset of the current start and advances the outer odometer; the
            // example yields 0 1 2 4 5 6 8 9 10.
            int weights_ravel = OdoMw(scr, s_counters, s_limits, s_weights, rrank);
            for (i = 0; i < rrank; i++)
            {
                // The inner odometer restarts at left's first cell for each start position.
                scr[s_zcounters + i] = 0;
            }

            match = true;
            int tt = weights_ravel;
            // Stops at the first mismatch; with an empty left no compare runs, match stays true,
            // and every start is marked.
            for (i = 0; match && i < leftNelm; i++)
            {
                // compare
                tt = weights_ravel + OdoMw(scr, s_zcounters, s_result, s_weights, rrank);
                switch (comt)
                {
                    case DT.Zc:
                        if (left_zcvals[i] != right_zcvals[tt])
                            match = false;
                        break;
                    case DT.Char:
                        if (left_cvals[i] != right_cvals[tt])
                            match = false;
                        break;
                    case DT.String:
                        if (left_svals[i] != right_svals[tt])
                            match = false;
                        break;
                    case DT.Ucs:
                        if (left_uvals[i] != right_uvals[tt])
                            match = false;
                        break;
                    case DT.Bool:
                        if (left_bvals[i] != right_bvals[tt])
                            match = false;
                        break;
                    case DT.Int:
                        if (left_ivals[i] != right_ivals[tt])
                            match = false;
                        break;
                    case DT.Double:
                        // Doubles are compared with tolerance ⎕CT via qctcomp; the other scalar
                        // types need exact equality.
                        if (Num.qctcomp(left_fvals[i], right_fvals[tt], apl.QuadCT) != 0)
                            match = false;
                        break;
                    case DT.Aval:
                        Aval? elm1 = left_avals[i];
                        Aval? elm2 = right_avals[tt];
                        // A null nested item ends the search and returns the result filled so far.
                        if (elm1 is null || elm2 is null)
                        {
                            Free(scr);
                            return bools;
                        }
                        match = StMatch(apl, elm1, elm2);
                        break;
                    default:
                        Free(scr);
                        throw new NonceError();
                }
            }

            // saving the result
            if (match)
            {
                // A match is recorded at the block's first corner.
                res[weights_ravel] = true;
            }
        }
        Free(scr);

        return bools;
    }

    /// <summary>
    /// Sums the counter segment to get the current offset, then adds each axis weight starting at
    /// the last axis. An axis that passes its limit resets to 0 and carries into the axis before
    /// it. The value returned is the offset before the step, and when every axis carries, all
    /// counters are 0 again.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static int OdoMw(int[] arrays, int counters, int limits, int weights, int n)
    {
        // return value: sum of the counters
        int ii;
        int retSum = 0;
        for (ii = 0; ii < n; ii++)
        {
            retSum += arrays[counters + ii];
        }

        // update counters and weight
        ii = n - 1;
        while (ii >= 0)
        {
            arrays[counters + ii] += arrays[weights + ii];
            if (arrays[counters + ii] > arrays[limits + ii])
            {
                arrays[counters + ii] = 0;
                ii--;
            }
            else
                break;
        }

        return retSum;
    }
    #region StMatch

    /// <summary>
    /// Compares two arrays as wholes, checking shapes with RsComp before values.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static bool StMatch(Apl apl, Aval left, Aval right)
    {
        // Arrays of different rank or shape never match, so values are compared only after RsComp
        // passes.
        if (!RsComp(left, right)) return false;

        // The match function is chosen from both types and compares Nelm items of each side, using
        // ⎕CT for tolerance.
        MatchFns.MatchFn matchFn = MatchFns.For(left.Type, right.Type, 0);
        var rightCs = new CopyCs(right) { count = right.Nelm };
        var leftCs = new CopyCs(left) { count = left.Nelm };

        return matchFn(leftCs, rightCs, apl.QuadCT);
    }

    #region RsComp

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static bool RsComp(Aval left, Aval right)
    {
        // Rank is checked first so the loop can index both shapes by the same axis.
        int LeftRank = left.Rank;
        if (LeftRank != right.Rank) return false;         // shape compare false

        int[] leftShape = left.Shape;
        int[] rightShape = right.Shape;
        for (int ii = 0; ii < LeftRank; ++ii)
        {
            if (leftShape[ii] != rightShape[ii]) return false;    // sape compare false
        }

        return true;                 // shape compare is true
    }
    #endregion RsComp
    #endregion StMatch
}
