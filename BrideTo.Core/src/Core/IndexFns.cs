namespace BrideTo.Core
{
    /// <summary>
    /// Bracket indexing A[I;J;…], indexed assignment, first (↑) and one step of pick (⊃). An index
    /// list holds one entry per axis of A; a null entry is an elided axis (all of it).
    /// </summary>
    internal static class IndexFns
    {
        /// <summary>
        /// Indexes root with the indices on the value stack: the index of axis k is at
        /// stackIndex - k (the first axis is on top).
        /// </summary>
        internal static Aval Index(Apl apl, Aval root, int stackIndex, int rank, int quadIO)
        {
            Aval[] axes = new Aval[rank];
            for (int k = 0; k < rank; k++)
            {
                axes[k] = apl.Peek(stackIndex - k);
            }
            return Index(root, axes, quadIO);
        }

        internal static Aval Index(Aval root, Aval[] axes, int quadIO)
        {
            int[][] pos = Positions(root, axes, quadIO, out int[] shape);
            Aval z = root.Type == DT.Aval && Aval.ProdShape(shape) == 0
                ? Aval.MakeEmpty(shape, root.GetProto())
                : new Aval(root.Type, shape);
            if (z.Nelm == 0)
            {
                return z;
            }
            MoveCs m = new MoveCs(root, z);
            int to = 0;
            Walk(root.Shape, pos, from => m.Move(from, to++));
            if (z.Type == DT.Aval)
            {
                z.IpDemote();
            }
            return z;
        }

        /// <summary>
        /// root[axes] ← value, in place; a single value is assigned to every indexed position.
        /// </summary>
        internal static void IndexInto(Aval root, Aval[] axes, Aval value, int quadIO)
        {
            int[][] pos = Positions(root, axes, quadIO, out int[] shape);
            bool single = value.Nelm == 1;
            if (!single && !SameShape(shape, value.Shape))
            {
                if (value.Rank != shape.Length)
                {
                    throw new RankError();
                }
                throw new LengthError();
            }
            Aval item = single ? value.Pick(0) : null;
            int k = 0;
            Walk(root.Shape, pos, to => root.UnPick(to, single ? item : value.Pick(k++)));
            // Simple values put into a nested array may leave it with only simple scalars.
            if (root.Type == DT.Aval && value.Type != DT.Aval)
            {
                root.IpDemote();
            }
        }

        /// <summary>
        /// ↑R: the first item of R, disclosed; the prototype when R is empty.
        /// </summary>
        internal static Aval FirstDisclose(Aval right)
        {
            if (right.Nelm == 0)
            {
                return right.GetProto();
            }
            return right.Pick(0);
        }

        /// <summary>
        /// One step of pick: the item of right at the coordinates in b (a scalar for a vector).
        /// </summary>
        internal static Aval SimplePick(Aval b, Aval right, int quadIO)
        {
            if (b.Rank > 1 || b.IsNested)
            {
                throw new RankError();
            }
            if (b.Nelm != right.Rank)
            {
                throw right.Rank == 0 && b.Nelm == 0 ? new IndexError() : new RankError();
            }
            int[] ix = Ints(b);
            int[] shape = right.Shape;
            int flat = 0;
            for (int k = 0; k < ix.Length; k++)
            {
                int p = ix[k] - quadIO;
                if (p < 0 || p >= shape[k])
                {
                    throw new IndexError();
                }
                flat = flat * shape[k] + p;
            }
            return right.Pick(flat);
        }

        /// <summary>
        /// The positions selected along each axis (origin 0) and the shape of the selection.
        /// </summary>
        private static int[][] Positions(Aval root, Aval[] axes, int quadIO, out int[] shape)
        {
            int rank = root.Rank;
            if (axes.Length != rank)
            {
                throw new RankError();
            }
            int[] rshape = root.Shape;
            int[][] pos = new int[rank][];
            List<int> zshape = new List<int>();
            for (int k = 0; k < rank; k++)
            {
                Aval ix = axes[k];
                if (ix == null)
                {
                    pos[k] = new int[rshape[k]];
                    for (int i = 0; i < pos[k].Length; i++) pos[k][i] = i;
                    zshape.Add(rshape[k]);
                    continue;
                }
                if (ix.IsNested)
                {
                    throw new DomainError();
                }
                int[] v = (int[])Ints(ix).Clone();
                for (int i = 0; i < v.Length; i++)
                {
                    v[i] -= quadIO;
                    if (v[i] < 0 || v[i] >= rshape[k])
                    {
                        throw new IndexError();
                    }
                }
                pos[k] = v;
                zshape.AddRange(ix.Shape);
            }
            shape = zshape.ToArray();
            return pos;
        }

        /// <summary>
        /// Calls visit with the flat position in an array of shape rshape of every combination of
        /// the selected positions, in row-major order of the selection.
        /// </summary>
        private static void Walk(int[] rshape, int[][] pos, Action<int> visit)
        {
            int rank = pos.Length;
            foreach (int[] p in pos)
            {
                if (p.Length == 0) return;
            }
            int[] weight = new int[rank];
            int w = 1;
            for (int k = rank - 1; k >= 0; k--)
            {
                weight[k] = w;
                w *= rshape[k];
            }
            int[] at = new int[rank];
            while (true)
            {
                int flat = 0;
                for (int k = 0; k < rank; k++) flat += pos[k][at[k]] * weight[k];
                visit(flat);
                int r = rank - 1;
                while (r >= 0 && ++at[r] == pos[r].Length)
                {
                    at[r--] = 0;
                }
                if (r < 0) return;
            }
        }

        private static int[] Ints(Aval ix)
        {
            if (!ix.IsNum() && ix.Nelm != 0)
            {
                throw new DomainError();
            }
            return ix.AsInt();
        }

        private static bool SameShape(int[] a, int[] b)
        {
            // Axes of length one do not count, so a 3-item vector fits a 1 by 3 selection.
            int i = 0, j = 0;
            while (true)
            {
                while (i < a.Length && a[i] == 1) i++;
                while (j < b.Length && b[j] == 1) j++;
                if (i == a.Length || j == b.Length) return i == a.Length && j == b.Length;
                if (a[i++] != b[j++]) return false;
            }
        }
    }
}
