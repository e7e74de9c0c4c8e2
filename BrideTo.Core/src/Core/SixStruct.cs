/*
 * Walks every position of a multi-axis array in row-major order while keeping a running flat
 * offset in Composite. CompWeights fills Weight, DimWeight and Nelm from Dimension and Rank.
 * Collapse can then fold adjacent axes whose strides line up. Reset starts a walk, and Advance or
 * AdvanceN step it. Index, Composite and NotComplete are the walk state those three share, so the
 * stride arrays must be filled before Reset.
 */
using System.Runtime.CompilerServices;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal class SixStruct
    {
        internal int Rank;
        internal bool NotComplete;
        /// <summary>
        /// Equals the sum of Index[k]*Weight[k] over the live axes; Advance and AdvanceN keep it in
        /// step as Index changes.
        /// </summary>
        internal int Composite;
        internal int Nelm;
        internal int[] Dimension;
        internal int[] Weight;
        internal int[] Index;
        /// <summary>
        /// Holds Dimension[k]*Weight[k], which is how far Composite falls when axis k wraps back to
        /// 0.
        /// </summary>
        internal int[] DimWeight;

        public SixStruct() 
        { 
            // All four arrays are sized to the maximum rank, so Rank alone says how many entries
            // are live.
            Dimension = new int[Aval.MaxRank];
            Weight = new int[Aval.MaxRank];
            Index = new int[Aval.MaxRank];
            DimWeight = new int[Aval.MaxRank];
            Rank = 0; NotComplete = false; Composite = 0; Nelm = 0;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal void CompWeights()
        {
            int lCr = Rank;

            // Goes from the last axis to the first: each axis takes the running product as its
            // weight, then the product grows by its length. If Num.wmulle returns the plain
            // product, Dimension [2,3,4] gives Weight [12,4,1], DimWeight [24,12,4] and Nelm 24.
            int w = 1;
            while (lCr > 0)
            {
                lCr--;
                Weight[lCr] = w;
                w = Num.wmulle(w, Dimension[lCr]);
                DimWeight[lCr] = w;
            }

            Nelm = w;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal void Collapse()
        {
            {
                if (Rank > 1)
                {
                    int i = 1;
                    int j = 0;
                    while (i < Rank)
                    {
                        // Axis i joins merged axis j when running through all of axis i moves the
                        // offset by exactly one step of j. With Weight [12,4,1] and DimWeight
                        // [24,12,4], both inner axes fold into axis 0, leaving Rank 1, Dimension
                        // 24 and Weight 1.
                        if (DimWeight[i] == Weight[j])
                        {
                            Dimension[j] = Dimension[j] * Dimension[i];
                            Weight[j] = Weight[i];
                            DimWeight[j] = Dimension[j] * Weight[j];
                        }
                        else
                        {
                            // Otherwise axis i starts a new merged axis, moved down to slot j if
                            // earlier merges left a gap.
                            j++;
                            if (j < i)
                            {
                                Dimension[j] = Dimension[i];
                                Weight[j] = Weight[i];
                                DimWeight[j] = DimWeight[i];
                            }
                        }
                        i++;
                    }
                    Rank = j + 1;
                }
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal void Reset()
        {
            Composite = 0;
            // A zero-length axis means there are no positions, so the walk ends before it starts;
            // with Rank 0 the walk stays open for a single position.
            NotComplete = true;
            for (int i = 0; i < Rank; i++)
            {
                Index[i] = 0;
                if (Dimension[i] == 0)
                {
                    NotComplete = false;
                }
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal void Advance()
        {
            int r = Rank - 1;
            // Odometer step: bump the last axis, and on overflow reset it and carry into the axis
            // before. A full cycle of an axis adds Weight[r] Dimension[r] times and then removes
            // DimWeight[r], netting to zero.
            while (r >= 0)
            {
                Index[r]++;
                Composite += Weight[r];
                if (Index[r] < Dimension[r])
                {
                    break;
                }
                Index[r] = 0;
                Composite -= DimWeight[r];
                r--;
            }
            // Carrying past axis 0 means every position has been visited.
            if (r < 0)
            {
                NotComplete = false;
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal void AdvanceN(int n)
        {
            int r = Rank - 1;

            // With no axes there is only one position, so any step ends the walk.
            if (r < 0)
            {
                NotComplete = false;
            }
            else
            {
                System.Diagnostics.Debug.Assert(n <= Dimension[r] - Index[r]);
                // Under the assertion this case needs Index at 0; skipping the whole row leaves
                // Composite unchanged, and the step only carries.
                if (n == Dimension[r])
                {
                    Index[r] = 0;
                }
                else
                {
                    Index[r] += n;
                    Composite += n * Weight[r];
                    // Example: with Dimension 4, Index 1 and n 3, Index reaches 4, so the axis
                    // resets and Composite nets 3W−4W, back to the row start, before carrying.
                    if (Index[r] < Dimension[r])
                    {
                        return;
                    }
                    Index[r] = 0;
                    Composite -= DimWeight[r];
                }
                r--;
                while (r >= 0)
                {
                    Index[r]++;
                    Composite += Weight[r];
                    if (Index[r] < Dimension[r])
                    {
                        break;
                    }
                    Index[r] = 0;
                    Composite -= DimWeight[r];
                    r--;
                }
                if (r < 0)
                {
                    NotComplete = false;
                }
            }
        }
    }

}
