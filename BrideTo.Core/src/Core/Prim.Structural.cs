using System.Numerics;
using System.Runtime.CompilerServices;
using MathNet.Numerics.LinearAlgebra;

namespace BrideTo.Core;

public partial class Prim
{
    // Glyphs of the scalar functions (the inverse of Code.ToChar); the keyboard's | is residue too.
    internal static readonly Dictionary<char, MSF> mmap = new(Enumerable.Range(0, nMS).ToDictionary(i => Code.ToChar((MSF)i), i => (MSF)i)) { ['|'] = MSF.RESIDUE };
    internal static readonly Dictionary<char, DSF> dmap = new(Enumerable.Range(0, nDS).ToDictionary(i => Code.ToChar((DSF)i), i => (DSF)i)) { ['|'] = DSF.RESIDUE };

    internal static bool LookupDS(char pfn, out DSF dsf) => dmap.TryGetValue(pfn, out dsf);

    /// <summary>
    /// The axis of a primitive: the value of axis (in ⎕IO), or without one the first axis when
    /// first is true and the last axis otherwise.
    /// </summary>
    internal static int FetchAxis(Aval arg, Aval axis, bool? first, int quadIO)
    {
        int rank = arg.Rank;
        if (axis == null)
        {
            return first == true || rank == 0 ? 0 : rank - 1;
        }
        if (axis.Rank > 1 || axis.Nelm != 1 || !axis.IsNum())
        {
            throw new AxisError();
        }
        int k;
        if (axis.Type == DT.Double)
        {
            if (!Num.isnearint(axis.DoubleValues[0], out k)) throw new AxisError();
        }
        else
        {
            k = axis.AsInt()[0];
        }
        k -= quadIO;
        if (k < 0 || k >= Math.Max(rank, 1))
        {
            throw new AxisError();
        }
        return k;
    }

    /// <summary>
    /// Maps the axes of an array of rank frameRank+cellRank: the axis named by item t of axis
    /// gets CELLP+t, the others get 0, 1, 2 … in order.
    /// </summary>
    internal static int[] MakeAxisMap(Aval axis, int frameRank, int cellRank, int quadIO)
    {
        int rank = frameRank + cellRank;
        if (axis.Rank > 1 || axis.Nelm != cellRank || (cellRank > 0 && !axis.IsNum()))
        {
            throw new AxisError();
        }
        int[] map = new int[rank];
        Array.Fill(map, -1);
        for (int t = 0; t < cellRank; t++)
        {
            int k = AxisItem(axis, t, quadIO);
            if (k < 0 || k >= rank || map[k] != -1)
            {
                throw new AxisError();
            }
            map[k] = CELLP + t;
        }
        int f = 0;
        for (int a = 0; a < rank; a++)
        {
            if (map[a] == -1) map[a] = f++;
        }
        return map;
    }

    private static int AxisItem(Aval axis, int t, int quadIO)
    {
        if (axis.Type == DT.Double)
        {
            if (!Num.isnearint(axis.DoubleValues[t], out int d)) throw new AxisError();
            return d - quadIO;
        }
        return axis.AsInt()[t] - quadIO;
    }

    /// <summary>
    /// The longest run from the current position of s that has one stride: the rest of its last
    /// axis.
    /// </summary>
    internal static void MaxStretch(SixStruct s, ref int count, ref int stride)
    {
        if (s.Rank == 0)
        {
            count = 1;
            stride = 1;
            return;
        }
        int r = s.Rank - 1;
        count = s.Dimension[r] - s.Index[r];
        stride = s.Weight[r];
    }

    /// <summary>
    /// Product of shape[from] … shape[to-1].
    /// </summary>
    private static int ShapeProduct(int[] shape, int from, int to)
    {
        int p = 1;
        for (int i = from; i < to; i++) p = Num.wmulle(p, shape[i]);
        return p;
    }

    /// <summary>
    /// Count of the one bits.
    /// </summary>
    internal static int SumBits(BoolArray bits)
    {
        byte[] bytes = bits.PackedBytes;
        int n = bits.Length;
        int full = n >> 3;
        int sum = 0;
        for (int i = 0; i < full; i++) sum += BitOperations.PopCount(bytes[i]);
        if ((n & 7) != 0) sum += BitOperations.PopCount((uint)(bytes[full] >> (8 - (n & 7))));
        return sum;
    }

    /// <summary>
    /// The move loop of transpose (TransMove) for flat arrays: z in order, r by the odometer of
    /// weights, counters, limits and resets (each the first of rrnk items).
    /// </summary>
    private static void TransMoveFlat<T>(T[] r, T[] z, ref int rrnk, ref int roffset, ref int zoffset, ref int znelm,
        ref int weights, ref int counters, ref int limits, ref int resets)
    {
        while (zoffset < znelm)
        {
            z[zoffset++] = r[roffset];
            int k = rrnk - 1;
            roffset += Unsafe.Add(ref weights, k);
            Unsafe.Add(ref counters, k)++;
            while (Unsafe.Add(ref counters, k) >= Unsafe.Add(ref limits, k) && k > 0)
            {
                Unsafe.Add(ref counters, k) = 0;
                Unsafe.Add(ref counters, k - 1)++;
                roffset -= Unsafe.Add(ref resets, k);
                k--;
                roffset += Unsafe.Add(ref weights, k);
            }
        }
    }

    /// <summary>
    /// Integer power; a result outside the int range, or a fraction, throws OverflowException so
    /// that the caller redoes it in floating point.
    /// </summary>
    internal static int IntPow(int left, int right)
    {
        if (right < 0)
        {
            if (left == 1) return 1;
            if (left == -1) return (right & 1) == 0 ? 1 : -1;
            if (left == 0) throw new DomainError("");
            throw new OverflowException();
        }
        long r = 1;
        long x = left;
        while (true)
        {
            if ((right & 1) != 0)
            {
                r *= x;
                if (r > int.MaxValue || r < int.MinValue) throw new OverflowException();
            }
            right >>= 1;
            if (right == 0) return (int)r;
            x *= x;
            if (x > int.MaxValue || x < int.MinValue) throw new OverflowException();
        }
    }

    internal static double IntPow(double left, int right) => Num.Check(Math.Pow(left, right));

    /// <summary>
    /// ⊂R
    /// </summary>
    internal static Aval Enclose(Apl apl, Aval right) => new Aval(right);

    /// <summary>
    /// ≡R: 0 for a simple scalar, 1 for a simple array, else one more than the deepest item.
    /// </summary>
    internal static Aval Depth(Apl apl, Aval right) => new Aval(DepthOf(right));

    private static int DepthOf(Aval a)
    {
        if (a.Type != DT.Aval)
        {
            return a.Rank == 0 ? 0 : 1;
        }
        AvalArray items = a.AvalValues;
        int d = 0;
        for (int i = 0; i < items.Length; i++) d = Math.Max(d, DepthOf(items[i]));
        return d + 1;
    }

    /// <summary>
    /// ⊃R: the items of R as an array whose last axes are those of the items; items of lower rank
    /// or shorter axes are padded with their prototype.
    /// </summary>
    internal static Aval DiscloseT(Apl apl, Aval right)
    {
        if (right.Type != DT.Aval)
        {
            return right;
        }
        if (right.Rank == 0)
        {
            return right.Pick(0);
        }
        AvalArray items = right.AvalValues;
        int n = right.Nelm;
        int q = 0;
        for (int i = 0; i < items.Length; i++) q = Math.Max(q, items[i].Rank);
        int[] cell = new int[q];
        for (int i = 0; i < items.Length; i++)
        {
            int[] s = items[i].Shape;
            for (int k = 0; k < q; k++) cell[k] = Math.Max(cell[k], k < q - s.Length ? 1 : s[k - q + s.Length]);
        }
        int[] shape = [.. right.Shape, .. cell];
        if (n == 0 || Aval.ProdShape(cell) == 0)
        {
            return Aval.MakeEmpty(shape, items[0].GetProto());
        }
        int cellNelm = Aval.ProdShape(cell);
        Aval z = new Aval(DT.Aval, shape);
        AvalArray zv = z.AvalValues;
        int[] at = new int[q];
        for (int i = 0; i < n; i++)
        {
            Aval item = items[i];
            int[] s = item.Shape;
            Aval fill = Aval.PrimType(item.Nelm > 0 ? item.Pick(0) : item.GetProto());
            Array.Clear(at);
            for (int c = 0; c < cellNelm; c++)
            {
                // at is the position in the cell; it lies in the item when every axis fits.
                int flat = 0;
                bool inside = true;
                for (int k = 0; k < q; k++)
                {
                    int ik = k - (q - s.Length);
                    int len = ik < 0 ? 1 : s[ik];
                    if (at[k] >= len) { inside = false; break; }
                    if (ik >= 0) flat = flat * len + at[k];
                }
                zv[i * cellNelm + c] = inside ? item.Pick(flat) : fill;
                for (int k = q - 1; k >= 0 && ++at[k] == cell[k]; k--) at[k] = 0;
            }
        }
        z.IpDemote();
        return z;
    }

    /// <summary>
    /// ⊃[K]R: disclose with the axes of the items placed at the result axes K.
    /// </summary>
    internal static Aval DiscAxis(Apl apl, Aval right, Aval axis)
    {
        Aval z = DiscloseT(apl, right);
        int r = right.Rank;
        int zr = z.Rank;
        int q = zr - r;
        if (axis.Rank > 1 || axis.Nelm != q || (q > 0 && !axis.IsNum()))
        {
            throw new AxisError();
        }
        int[] perm = new int[zr];
        bool[] taken = new bool[zr];
        for (int t = 0; t < q; t++)
        {
            int k = AxisItem(axis, t, apl.QuadIO);
            if (k < 0 || k >= zr || taken[k]) throw new AxisError();
            taken[k] = true;
            perm[r + t] = k;
        }
        int f = 0;
        for (int a = 0; a < r; a++)
        {
            while (taken[f]) f++;
            perm[a] = f++;
        }
        return Transpose(apl, Origin(perm, apl.QuadIO), z);
    }

    /// <summary>
    /// ⊂[K]R: each item is the subarray of R along the axes K (in the order of K).
    /// </summary>
    internal static Aval Enclaxis(Apl apl, Aval right, Aval axis)
    {
        int r = right.Rank;
        if (axis.Rank > 1 || axis.Nelm > r || (axis.Nelm > 0 && !axis.IsNum()))
        {
            throw new AxisError();
        }
        int q = axis.Nelm;
        if (q == 0)
        {
            // Each item is then a scalar: a simple array stays as it is, a nested one is ⊂¨R.
            if (right.Type != DT.Aval) return right;
            if (right.Nelm == 0) return Aval.MakeEmpty(right.Shape, new Aval(right.GetProto()));
            Aval each = new Aval(DT.Aval, right.Shape);
            for (int j = 0; j < right.Nelm; j++) each.UnPick(j, new Aval(right.Pick(j)));
            return each;
        }
        int[] perm = new int[r];
        Array.Fill(perm, -1);
        for (int t = 0; t < q; t++)
        {
            int k = AxisItem(axis, t, apl.QuadIO);
            if (k < 0 || k >= r || perm[k] != -1) throw new AxisError();
            perm[k] = r - q + t;
        }
        int f = 0;
        for (int a = 0; a < r; a++)
        {
            if (perm[a] == -1) perm[a] = f++;
        }
        Aval t2 = Transpose(apl, Origin(perm, apl.QuadIO), right);
        int[] outer = t2.Shape[..(r - q)];
        int[] inner = t2.Shape[(r - q)..];
        int innerNelm = Aval.ProdShape(inner);
        Aval item0Proto = t2.Nelm > 0 ? t2.Pick(0) : t2.GetProto();
        if (Aval.ProdShape(outer) == 0)
        {
            return Aval.MakeEmpty(outer, Reshape(apl, new Aval(inner), new Aval(Aval.PrimType(item0Proto))));
        }
        Aval z = new Aval(DT.Aval, outer);
        AvalArray zv = z.AvalValues;
        for (int j = 0; j < z.Nelm; j++)
        {
            Aval item;
            if (innerNelm == 0)
            {
                item = t2.Type == DT.Aval ? Aval.MakeEmpty(inner, t2.GetProto()) : new Aval(t2.Type, inner);
            }
            else
            {
                item = new Aval(t2.Type, inner);
                MoveCs m = new MoveCs(t2, item);
                for (int k = 0; k < innerNelm; k++) m.Move(j * innerNelm + k, k);
                // A row of a mixed array may hold only simple scalars.
                if (item.Type == DT.Aval) item.IpDemote();
            }
            zv[j] = item;
        }
        return z;
    }

    private static Aval Origin(int[] axes, int quadIO)
    {
        int[] v = new int[axes.Length];
        for (int i = 0; i < v.Length; i++) v[i] = axes[i] + quadIO;
        return new Aval(v);
    }

    /// <summary>
    /// &gt;R: each string becomes a row of characters (padded with blanks) along a new last axis;
    /// nested items are converted one by one, anything else is returned as it is.
    /// </summary>
    internal static Aval DeString(Apl apl, Aval right)
    {
        switch (right.Type)
        {
            case DT.String:
                return Aval.MakeChars([.. right.Shape, -1], right.StringValues);
            case DT.Aval:
                var result = new Aval(DT.Aval, right.Shape);
                for (int x = 0; x < right.Nelm; x++) result.UnPick(x, DeString(apl, right.Pick(x)));
                result.IpDemote();
                return result;
        }
        return right;
    }

    /// <summary>
    /// L?R: L distinct integers drawn at random from ⍳R.
    /// </summary>
    internal static Aval Deal(Apl apl, Aval left, Aval right)
    {
        int count = ScalarInt(left);
        int range = ScalarInt(right);
        if (count < 0 || range < 0 || count > range)
        {
            throw new DomainError("");
        }
        // A partial shuffle of ⍳range that keeps only the positions it has swapped.
        Dictionary<int, int> swapped = new Dictionary<int, int>();
        int[] z = new int[count];
        for (int i = 0; i < count; i++)
        {
            int j = i + apl.PseudorandomGen.GenInt(range - i);
            int vj = swapped.TryGetValue(j, out int sj) ? sj : j;
            swapped[j] = swapped.TryGetValue(i, out int si) ? si : i;
            z[i] = vj + apl.QuadIO;
        }
        return new Aval(z);
    }

    private static int ScalarInt(Aval a)
    {
        if (a.Rank > 1)
        {
            throw new RankError();
        }
        if (a.Nelm != 1)
        {
            throw new LengthError();
        }
        if (!a.IsNum())
        {
            throw new DomainError("");
        }
        return a.AsInt()[0];
    }

    /// <summary>
    /// L⊥R: the values of the digits along the first axis of R in the number system whose radices
    /// are along the last axis of L.
    /// </summary>
    internal static Aval Baseval(Apl apl, Aval left, Aval right)
    {
        if (!left.IsNum() || !right.IsNum())
        {
            throw new DomainError("");
        }
        int ln = left.Rank == 0 ? 1 : left.Shape[^1];
        int rn = right.Rank == 0 ? 1 : right.Shape[0];
        int n = ln == rn ? ln : ln == 1 ? rn : rn == 1 ? ln : throw new LengthError();
        int[] lshape = left.Rank == 0 ? [] : left.Shape[..^1];
        int[] rshape = right.Rank == 0 ? [] : right.Shape[1..];
        int rows = Aval.ProdShape(lshape);
        int cols = Aval.ProdShape(rshape);
        double[] l = left.AsDouble();
        double[] r = right.AsDouble();
        double[] z = new double[rows * cols];
        bool ints = true;
        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < cols; j++)
            {
                double acc = 0;
                for (int k = 0; k < n; k++)
                {
                    double radix = l[i * ln + (ln == 1 ? 0 : k)];
                    double digit = r[(rn == 1 ? 0 : k) * cols + j];
                    acc = Num.Check(acc * radix + digit);
                }
                z[i * cols + j] = acc;
                ints &= acc == Math.Floor(acc) && acc >= int.MinValue && acc <= int.MaxValue;
            }
        }
        int[] shape = [.. lshape, .. rshape];
        if (ints)
        {
            return new Aval(DT.Int, shape, Array.ConvertAll(z, d => (int)d));
        }
        return new Aval(DT.Double, shape, z);
    }

    /// <summary>
    /// ⌹R: the inverse of a square matrix, the left pseudo-inverse of a tall one.
    /// </summary>
    internal static Aval MonDomino(Apl apl, Aval right)
    {
        if (right.Rank > 2)
        {
            throw new RankError();
        }
        if (!right.IsNum())
        {
            throw new DomainError("");
        }
        if (right.Rank == 0)
        {
            double d = right.AsDouble()[0];
            if (d == 0) throw new DomainError("");
            return new Aval(1 / d);
        }
        Matrix<double> m = AsMatrix(right);
        Aval z = Solve(m, Matrix<double>.Build.DenseIdentity(m.RowCount));
        if (right.Rank == 1)
        {
            z.Shape = [m.RowCount];
        }
        return z;
    }

    /// <summary>
    /// L⌹R, called as DyDomino(apl, R, L): the least-squares solution X of R+.×X = L.
    /// </summary>
    internal static Aval DyDomino(Apl apl, Aval right, Aval left)
    {
        if (right.Rank > 2 || left.Rank > 2)
        {
            throw new RankError();
        }
        if (!right.IsNum() || !left.IsNum())
        {
            throw new DomainError("");
        }
        Matrix<double> b = AsMatrix(right);
        Matrix<double> a = AsMatrix(left);
        if (a.RowCount != b.RowCount)
        {
            throw new LengthError();
        }
        Aval z = Solve(b, a);
        z.Shape = [.. right.Rank == 0 ? [] : right.Shape[1..], .. left.Rank == 0 ? [] : left.Shape[1..]];
        return z;
    }

    /// <summary>
    /// A scalar is a 1 by 1 matrix and a vector a one-column matrix.
    /// </summary>
    private static Matrix<double> AsMatrix(Aval a)
    {
        double[] v = a.AsDouble();
        int rows = a.Rank == 0 ? 1 : a.Shape[0];
        int cols = a.Rank == 2 ? a.Shape[1] : 1;
        return Matrix<double>.Build.Dense(rows, cols, (i, j) => v[i * cols + j]);
    }

    /// <summary>
    /// X with m×X = rhs in the least-squares sense; m must have at least as many rows as columns
    /// and full rank.
    /// </summary>
    private static Aval Solve(Matrix<double> m, Matrix<double> rhs)
    {
        if (m.RowCount < m.ColumnCount)
        {
            throw new LengthError();
        }
        if (m.ColumnCount == 0 || rhs.ColumnCount == 0)
        {
            return new Aval(DT.Double, [m.ColumnCount, rhs.ColumnCount]);
        }
        var qr = m.QR();
        if (!qr.IsFullRank)
        {
            throw new DomainError("");
        }
        Matrix<double> x = qr.Solve(rhs);
        double[] z = new double[x.RowCount * x.ColumnCount];
        for (int i = 0; i < x.RowCount; i++)
            for (int j = 0; j < x.ColumnCount; j++)
                z[i * x.ColumnCount + j] = Num.Check(x[i, j]);
        return new Aval(DT.Double, [x.RowCount, x.ColumnCount], z);
    }

    /// <summary>
    /// The rows of the character array top above those of bottom, padded with blanks to the
    /// wider of the two.
    /// </summary>
    internal static Aval OVER(Apl apl, Aval top, Aval bottom)
    {
        return Aval.MakeCharMat(Rows(top).Concat(Rows(bottom)));
    }

    private static IEnumerable<string> Rows(Aval a)
    {
        char[] c = a.AsChar();
        int width = a.Rank == 0 ? 1 : a.Shape[^1];
        int rows = a.Rank < 2 ? 1 : Aval.ProdShape(a.Shape[..^1]);
        for (int i = 0; i < rows; i++)
        {
            yield return new string(c, i * width, width);
        }
    }

    /// <summary>
    /// ⍳ and ∊ of an Int array searched through a hash table: epsiTab holds epsitsize×4 ints, that
    /// is epsitsize×2 slots of (value, index+1); 0 marks a free slot.
    /// </summary>
    private static void intepsi(Apl apl, Aval leftAval, Aval rightAval, Aval resAval, bool isEpsilon, int[] epsiTab, int epsitsize)
    {
        Aval keys = isEpsilon ? rightAval : leftAval;
        Aval probes = isEpsilon ? leftAval : rightAval;
        int[] kv = keys.IntValues;
        int slots = epsitsize * 2;
        int mask = slots - 1;
        Array.Clear(epsiTab, 0, slots * 2);
        for (int i = 0; i < kv.Length; i++)
        {
            int s = Slot(kv[i], mask, epsiTab);
            if (epsiTab[2 * s + 1] == 0)
            {
                epsiTab[2 * s] = kv[i];
                epsiTab[2 * s + 1] = i + 1;
            }
        }
        double ct = apl.QuadCT;
        int quadIO = apl.QuadIO;
        BoolArray zb = isEpsilon ? resAval.BoolValues : null;
        int[] zi = isEpsilon ? null : resAval.IntValues;
        for (int i = 0; i < probes.Nelm; i++)
        {
            int found = -1;
            bool whole = true;
            int key;
            switch (probes.Type)
            {
                case DT.Int: key = probes.IntValues[i]; break;
                case DT.Bool: key = probes.BoolValues[i] ? 1 : 0; break;
                default:
                    double d = probes.DoubleValues[i];
                    double near = Math.Round(d);
                    whole = near >= int.MinValue && near <= int.MaxValue && Num.qctcomp(d, near, ct) == 0;
                    key = whole ? (int)near : 0;
                    break;
            }
            if (whole)
            {
                int s = Slot(key, mask, epsiTab);
                if (epsiTab[2 * s + 1] != 0) found = epsiTab[2 * s + 1] - 1;
            }
            if (isEpsilon) zb[i] = found >= 0;
            else zi[i] = quadIO + (found >= 0 ? found : kv.Length);
        }
    }

    /// <summary>
    /// The slot that holds key, or the free slot where it belongs.
    /// </summary>
    private static int Slot(int key, int mask, int[] tab)
    {
        int s = (int)(((uint)key * 0x9E3779B1u) >> 7) & mask;
        while (tab[2 * s + 1] != 0 && tab[2 * s] != key)
        {
            s = (s + HASHINC) & mask;
        }
        return s;
    }
}
