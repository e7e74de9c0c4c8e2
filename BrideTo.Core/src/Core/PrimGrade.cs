/*
 * Grades arrays up or down, returning the indices that sort the right argument's major cells,
 * offset by ⎕IO. Character and String data go through Quad.STRING with a SortIndex request. An Int
 * vector uses a bound native method when NativeMethodLookup finds one, and otherwise the radix
 * sort in Igrade. Other cases fill a Gcs with a comparator and the link array SubScripts, then run
 * the merge sort WruSort built from NewChain and Lmerge. Rankv then turns the sorted chain into
 * ranks, and Ip inverts those ranks into the grade.
 */
namespace BrideTo.Core;

using Data;
using System.Runtime.CompilerServices;
using static Aval;

public partial class Prim
{
    #region Grade
    [DevStatus(MNF.GradeUp, "CodeBy: Casey", "Done")]
    [DevStatus(MNF.GradeDown, "CodeBy: Casey", "Done")]
    [DevStatus(DNF.GradeUp, "CodeBy: Casey", "Done")]
    [DevStatus(DNF.GradeDown, "CodeBy: Casey", "Done")]
    internal static Aval? Grade(Apl apl, Aval? left, Aval right, char op)
    {
        // Any empty argument grades to an index vector of its first axis length; shape 3 0 gives
        // three indices.
        if (right.Nelm == 0)
        {
            var count = new Aval(right.Shape[0]);
            return MonIota(apl, count);
        }

        if (right.Rank == 0) throw new RankError();
        var type = right.Type;
        // Any op other than ASC grades down.
        string vdir = op == ASC ? "A" : "D";

        if (type == DT.Char)
        {
            // Higher-rank characters are folded to a matrix so each row is one item.
            if (right.Rank > 2)
            {
                right = ReshapeWhenRankOver2(apl, right, out _);
            }

            // A character vector becomes an n by 1 matrix, so each character is its own row and is
            // graded as a separate item.
            if (right.Rank == 1) right = new Aval(DT.Char, right.Shape[0], 1)
            {
                CharValues = right.CharValues
            };

            // Rows are split into separate strings for Quad.STRING.
            right = EnString(apl, Quad.SPLIT(apl, null, right));
            var pair = new Aval(DT.Aval, 3);
            pair.UnPick(0, new Aval("SortIndex"));
            pair.UnPick(1, new Aval(vdir));
            // With no left argument, an empty string is passed and left is set to it.
            pair.UnPick(2, left ?? (left = new Aval("")));
            var resultCStringArray = Quad.STRING(apl, right, pair);
            // Quad.STRING gives a lone row's index as a scalar; a grade is a vector.
            return resultCStringArray.Rank == 0 ? new Aval(new[] { resultCStringArray.GetInt() }) : resultCStringArray;
        }
        else if (type == DT.String)
        {
            var pair = new Aval(DT.Aval, 3);
            pair.UnPick(0, new Aval("SortIndex"));
            pair.UnPick(1, new Aval(vdir));
            pair.UnPick(2, left ?? (left = new Aval("")));
            var resultCStringArray = Quad.STRING(apl, right, pair);
            return resultCStringArray;
        }

        Gcs gg = new Gcs();
        if (left is not null)
        {
            var lefttype = left.Type;
            if (lefttype == DT.Char || lefttype == DT.String)
            {
                throw new NonceError();
            }

            // A left argument needs both sides to be Zc; any other left type is a domain error.
            if (lefttype != DT.Zc || type != DT.Zc)
            {
                throw new DomainError();
            }
            gg.Cgrade = 1;
            // use collation to sort
            if (BuildRM(
            left,
            gg
            ) == 0)
            {
                return null;
            }
        }
        else
        {
            gg.Cgrade = 0;
            switch (right.Type)
            {
                case DT.Aval: throw new DomainError();
                case DT.Zc:
                    // Without a left argument, Zc data is collated with the constant MCQAV table.
                    left = Const(MC.MCQAV);   // use collation to sort
                    gg.Cgrade = 1;
                    if (BuildRM(left,
                    gg
                    ) == 0) return null;
                    break;
                case DT.Int: break;
                case DT.Double: break;         // built-in
                case DT.Bool:                    // for speed
                    // Booleans are graded as Int.
                    right = Coercion.Coerce(apl, right, DT.Int, ConvFlag.ERR);
                    break;
                default:
                    throw new NonceError();
            }
        }

        // calc major stride
        if (gg.Cgrade != 0 || right.Rank > 1)
        {
            gg.Mgrade = 1;
            int wt = 1;
            for (int i = 1; i < right.Rank; i++)
            {
                wt *= right.Shape[i];
            }
            gg.Wt = wt;
        }
        else
        {
            gg.Mgrade = 0;
            gg.Wt = 1;
        }
        gg.Count = right.Shape[0];

        #region I4
        // An Int vector never reaches the merge sort below.
        if (right.Type == DT.Int && right.Rank == 1)
        {
            if (right.Rank == 1)
            {
                var monNativeMethod = NativeMethodLookup(DT.Int, op);
                if (monNativeMethod is not null)
                {
                    Aval monResult = new Aval(DT.Int, gg.Count);
                    // The native method receives the values and fills the result vector in place.
                    monNativeMethod.method(apl, right.IntValues, monResult.IntValues);
                    return monResult;
                }
                return Igrade(right.IntValues, gg.Count, op, apl.QuadIO);
            }
        }
        #endregion I4

        switch (right.Type)
        {
            case DT.Int:
                gg.IntVals = right.IntValues;
                if (op == ASC) gg.CompFn = gg.IvComp;
                else gg.CompFn = gg.IvCompn;
                break;
            case DT.Double:
                gg.DoubleVals = right.DoubleValues;
                if (op == ASC) gg.CompFn = gg.FvComp;
                else gg.CompFn = gg.FvCompn;
                break;
            case DT.Zc:
                gg.ZcVals = right.ZcValues;
                if (op == ASC) gg.CompFn = gg.CvComp;
                else gg.CompFn = gg.CvCompn;
                break;
            default: throw new NonceError();
        }

        // The result's buffer serves as the link array SubScripts during the sort, so z holds the
        // answer once Ip finishes.
        var z = new Aval(DT.Int, gg.Count);
        gg.SubScripts = z.IntValues;
        int y = 0;
        int x = 0;

        // call the sort
        // initialise subscripts to an identity permutation
        y = 0; x = 1;
        // Each entry first points to the next index; NewChain later ends each run by pointing its
        // last entry at itself.
        while (y < gg.Count)
        {
            gg.SubScripts[y] = x;
            y = x++;
        }

        gg.SubScripts[y - 1] = y;

        // actual sort (inplace)
        int z1 = WruSort(gg);
        // do rankv
        Rankv(z1, gg);
        // convert inplace to unsigned ints
        Ip(gg.SubScripts, gg.Count, apl.QuadIO);

        return z;
    }

    /// <summary>
    /// Builds in gg.Rm one 256-entry table per axis of the collating array, followed by counter,
    /// limit and range rows of Rank ints each. Each table maps a byte to its first index along that
    /// axis in ravel order, or to int.MaxValue if the byte is absent. Returns 1 on success; a
    /// scalar collating array is a rank error.
    /// </summary>
    private static int BuildRM(Aval left, Gcs gg)
    {
        int rank;
        int ii;
        int[] shape;
        int size;
        int counters;
        int xshape;
        int limits;
        int ranges;
        byte[] bytes;

        gg.Rank = rank = left.Rank;
        if (rank == 0) throw new RankError();

        size = 256 * rank;

        ii = size + 3 * gg.Rank;
        int length = 0;
        if (gg.Rm is not null) length = gg.Rm!.Length;
        // Rm is reallocated only when its length differs from the one needed.
        if (length == 0 || length != ii)
        {
            if (gg.Rm is not null) Free(gg.Rm);
            gg.Rm = New<int>(ii);
        }

        counters = size;
        limits = counters + gg.Rank;
        ranges = limits + gg.Rank;
        bytes = left.ZcValues;
        ii = left.Nelm;
        shape = left.Shape;
        int i = 0;
        for (i = 0; i < gg.Rank; i++)
        {
            gg.Rm[counters + i] = 0;
            gg.Rm[limits + i] = 0;
        }
        gg.Rm[ranges] = 1;

        i = 1;
        while (i < gg.Rank)
        {
            // ranges[k] is the product of the last k axis lengths, so level k's counter moves
            // every ranges[k] elements; shape 2 3 gives ranges 1 and 3.
            gg.Rm[ranges + i] = gg.Rm[ranges + i - 1] * shape[gg.Rank - i];
            i++;
        }

        i = 0;
        while (i < size)
        {
            gg.Rm[i] = int.MaxValue;
            i++;
        }

        for (int j = 0; j < ii; j++)
        {
            size = 0;
            while (size < gg.Rank)
            {
                int z = gg.Rm[256 * size + bytes[j]];
                // Only the first occurrence of a byte on an axis is recorded.
                if (z == int.MaxValue)
                {
                    gg.Rm[256 * size + bytes[j]] = gg.Rm[counters + size];
                }
                gg.Rm[limits + size]++;
                // Level k tracks the index along axis Rank-1-k and wraps at that axis length,
                // except the first axis, which has no wrap check; in a 2 by 3 array the element at
                // ravel 4 is in row 1, column 1.
                if (gg.Rm[limits + size] >= gg.Rm[ranges + size])
                {
                    gg.Rm[counters + size]++;
                    if (size < gg.Rank - 1 && gg.Rm[counters + size] == shape[gg.Rank - 1 - size])
                    {
                        gg.Rm[counters + size] = 0;
                    }
                    gg.Rm[limits + size] = 0;
                }
                size++;
            }
        }
        return 1;
    }

    /// <summary>
    /// Grades an Int vector with a least-significant-bit radix sort over two index buffers. Each
    /// pass over an interesting bit splits indices stably by that bit. One group is written forward
    /// from the front and the other backward from the end, so the next pass reads the front part
    /// forward and the back part in reverse to keep earlier order.
    /// </summary>
    private static Aval Igrade(int[] x, int n, char op, int quadio)
    {
        var perm = New<int>(n);
        var work = New<int>(n);

        // init
        bool sort_signbits = (op == ASC);   // minor sort sign bits ascending
        uint ffs_pool = (uint)n;            // count of non-trailing items still to go in ffs order
        uint lfs_pool = 0;                  // count of                trailing items still to go in lfs order
        int ll = 0;                         // input ptr from the front
        int hh = 0;                         // output ptr from the front
        int lr = n - 1;                     // input ptr from the end
        int hr = n - 1;                     // output ptr from the end

        int[] p = work;
        int[] q = perm;

        // u is the OR of all values; a bit clear in u is clear in every value, so its pass would
        // not change order and is skipped.
        uint u = 0;      // copy of building indices with bits above the last set "interesting" bit
        // form reverse index with bits above last interesting bit set
        for (int j = 0; j < n; j++)
        {
            p[j] = j;
            u |= (uint)x[j];     // could shortcut out when u becomes eaf
        }

        // log-slow radix sort
        uint minor = 1;
        while (u != 0)
        {
            if ((u & 1) == 0)
            {
                minor <<= 1;    // nothing interesting at this minor digit; just move to next
            }
            else
            {
                // if there are already killer fixed bits or the zxtnt is only one wide we could shortcut things below with bitwise operations
                // have to consider trailing direction, also
                if (sort_signbits)     // pass over interesting stuff in p; any permutation will most likely stomp on us at some point, hence qreg indirect writing
                {
                    // For ascending order, items with the current bit set go to the back;
                    // descending does the reverse.
                    while (ffs_pool-- > 0)
                    {
                        if ((minor & x[p[ll]]) != 0)
                            q[hr--] = p[ll++];
                        else
                            q[hh++] = p[ll++];
                    }
                    while (lfs_pool-- > 0)
                    {
                        if ((minor & x[p[lr]]) != 0)
                            q[hr--] = p[lr--];
                        else
                            q[hh++] = p[lr--];
                    }
                }
                else
                {
                    while (ffs_pool-- > 0)
                    {
                        if ((minor & x[p[ll]]) == 0)
                            q[hr--] = p[ll++];
                        else
                            q[hh++] = p[ll++];
                    }
                    while (lfs_pool-- > 0)
                    {
                        if ((minor & x[p[lr]]) == 0)
                            q[hr--] = p[lr--];
                        else
                            q[hh++] = p[lr--];
                    }
                }
                // setup for next go round
                ffs_pool = (uint)hh;
                // The back group holds n-1-hr items, written in reverse order.
                lfs_pool = (uint)(n - 1 - hr);
                hh = 0;
                int[] s = p; p = q; q = s;      // swap perm/work
                ll = 0;
                lr = n - 1;
                hr = n - 1;
                minor <<= 1;
            }
            // Once minor reaches bit 31, the direction flips before that bit's pass, so negative
            // values, whose sign bit is set, sort before non-negative ones in ascending order.
            if (minor == 0x8000_0000L) sort_signbits = !sort_signbits;
            u >>= 1;        // everything pending fits in this mantissa
        }
        // The final copy adds ⎕IO and lands in whichever buffer q is after the last swap; 3 1 2
        // ascending with ⎕IO 1 grades to 2 3 1.
        while (ffs_pool-- > 0)
            q[hh++] = p[ll++] + quadio;

        while (lfs_pool-- > 0)
            q[hh++] = p[lr--] + quadio;

        // the final bit of fanciness is knowing where the sorted vector has ended; a final copy can then occur into the appropriate aval type
        if (q == perm)
        {
            Free(work);
            return new Aval(perm);
        }

        Free(perm);
        return new Aval(work);
    }

    /// <summary>
    /// Merges linked runs using heads as a binary counter: while runs are still being read, slot p
    /// holds a chain of 2^p runs. A new chain is merged with each occupied slot from 0 upward, then
    /// placed in the first free slot. After the data ends, NewChain hands back stored chains lowest
    /// slot first so they are merged together, and the last chain built threads every index.
    /// </summary>
    private static int WruSort(Gcs gg)
    {

        var heads = New<int>(NHEADS);

        int highp = 0;
        int p;

        gg.Done = 0;
        gg.EndofData = 0;
        gg.NextItem = 0;

        p = 0;
        while (p < NHEADS)
        {
            heads[p] = -1;
            p++;
        }

        // collect initial runs
        int newh = NewChain(ref p, highp, heads, gg);
        while (gg.Done == 0)
        {
            while (heads[p] != -1)
            {
                // merge new chain into the head we just extracted
                newh = Lmerge(heads[p], newh, gg);
                heads[p++] = -1;
            }

            // tiddle new chain into this slot
            heads[p] = newh;
            highp = System.Math.Max(highp, p);
            newh = NewChain(ref p, highp, heads, gg);
        }

        Free(heads);

        // return run belonging to biggest (last) head
        return newh;
    }

    /// <summary>
    /// Merges two chains that each end at an entry linking to itself and returns the merged head.
    /// CompFn returning 1 means the first index sorts after the second; on any other result the
    /// left item goes first, so equal items keep left-chain order. When one chain's last entry is
    /// taken, the rest of the other chain is linked after it.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static int Lmerge(int left, int right, Gcs gg)
    {
        int z, q;
        // work out merge order
        if (gg.CompFn(left, right) == 1)
        {
            z = right;
            right = gg.SubScripts[right];
        }
        else
        {
            z = left;
            left = gg.SubScripts[left];
        }

        q = z;

        while (true)
        {
            if (gg.CompFn(left, right) == 1)
            {
                gg.SubScripts[q] = right;
                q = right;
                right = gg.SubScripts[right];
                if (right == q)
                {
                    gg.SubScripts[q] = left;
                    return z;
                }
            }
            else
            {
                gg.SubScripts[q] = left;
                q = left;
                left = gg.SubScripts[left];
                if (left == q)
                {
                    gg.SubScripts[q] = right;
                    return z;
                }
            }
        }
    }

    /// <summary>
    /// While data remains, takes the longest run from NextItem in which no item sorts after its
    /// successor, ends it with a self-link, and sets p to 0 so WruSort merges from slot 0. For
    /// example, keys 1 3 2 give runs 0 1 and then 2. After the data end, it instead removes and
    /// returns the lowest occupied head, setting Done when that slot is highp.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static int NewChain(ref int p, int highp, int[] heads, Gcs gg)
    {
        if (gg.EndofData != 0)
        {
            // extract next head with entries
            p = 0;
            while (p < NHEADS)
            {
                if (heads[p] != -1)
                    break;

                p++;
            }
            if (p == highp)
                gg.Done = 1;

            int head = heads[p];
            p++;
            heads[p - 1] = -1;
            return head;
        }

        p = 0;      // no heads

        // pick up next run at data
        int newh = gg.NextItem;
        int i = newh, z;
        z = 1 + i;
        while (z < gg.Count)
        {
            if (1 == gg.CompFn(i, z))
                break;

            i = z++;
        }

        gg.SubScripts[i] = i;
        if (z == gg.Count)
            gg.EndofData = 1;

        gg.NextItem = z;
        return newh;
    }

    /// <summary>
    /// Walks the chain from its head z and replaces each link with a running count, so each index
    /// receives its 0-based position in sorted order; the self-linked last entry gets Count-1.
    /// </summary>
    private static void Rankv(int z, Gcs gg)
    {
        int q = 0, x = 0;

        while ((q = gg.SubScripts[z]) != z)
        {
            gg.SubScripts[z] = x;
            x++;
            z = q;
        }

        gg.SubScripts[z] = x;
    }

    /// <summary>
    /// Inverts the rank vector in place. Entries are complemented to negative to mark them
    /// unvisited, then each permutation cycle is followed, writing the item's index plus ⎕IO into
    /// the slot of its rank. With ⎕IO 0, ranks 2 0 1 become 1 2 0.
    /// </summary>
    private static void Ip(int[] p, int i, int quadio)
    {
        int z = 0;
        // invert first
        for (; z < i; z++)
        {
            p[z] = ~p[z];
        }

        // permute back to unsigned range
        while (true)
        {
            int j = --i;
            if (0 > j)
                return;

            z = p[i];
            if (0 <= z)
            {
                continue;
            }
            do
            {
                z = ~z;
                int v = p[z];
                p[z] = j + quadio;
                j = z;
                z = v;
            } while (z < 0);
        }
    }
    #endregion Grade
}
