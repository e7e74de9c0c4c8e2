namespace BrideTo.Core
{
    /// <summary>
    /// Grade control of Prim.Grade: the subscript chains of the merge sort, the values graded and
    /// the comparison in use. A major cell is Wt items long when Mgrade is set; with a collation
    /// (Cgrade) Rm holds one 256-entry byte map per collation axis, the one of the last axis first.
    /// </summary>
    internal class Gcs
    {
        internal int[] Rm;
        internal int[] SubScripts;
        /// <summary>
        /// Compares the major cells i and j: 1 when i must come after j, -1 when before, 0 when
        /// equal (equal cells keep their order).
        /// </summary>
        internal Func<int, int, int> CompFn;
        internal int Rank;
        internal int Count;
        internal int Cgrade;
        internal int Mgrade;
        internal int Wt;
        internal int Done;
        internal int EndofData;
        internal int NextItem;
        internal int[] IntVals;
        internal double[] DoubleVals;
        internal byte[] ZcVals;

        internal int IvComp(int i, int j) => Cells(i, j, (a, b) => IntVals[a].CompareTo(IntVals[b]));
        internal int IvCompn(int i, int j) => -IvComp(i, j);
        internal int FvComp(int i, int j) => Cells(i, j, (a, b) => DoubleVals[a].CompareTo(DoubleVals[b]));
        internal int FvCompn(int i, int j) => -FvComp(i, j);
        internal int CvComp(int i, int j) => Cells(i, j, Collate);
        internal int CvCompn(int i, int j) => -CvComp(i, j);

        /// <summary>
        /// Compares two major cells item by item; the first unequal item decides.
        /// </summary>
        private int Cells(int i, int j, Func<int, int, int> item)
        {
            int a = i * Wt;
            int b = j * Wt;
            for (int k = 0; k < Wt; k++)
            {
                int c = item(a + k, b + k);
                if (c != 0) return c < 0 ? -1 : 1;
            }
            return 0;
        }

        /// <summary>
        /// Orders two characters by their positions in the collation, axis map by axis map.
        /// </summary>
        private int Collate(int a, int b)
        {
            for (int r = 0; r < Rank; r++)
            {
                int c = Rm[256 * r + ZcVals[a]].CompareTo(Rm[256 * r + ZcVals[b]]);
                if (c != 0) return c;
            }
            return 0;
        }
    }
}
