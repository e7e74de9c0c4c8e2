using BrideTo.Data;
using System;

namespace BrideTo.Core
{
    /// <summary>
    /// Primitive implementations. A Primitive work on items (Avals). It has no
    /// knowledge of the stack, nor tokens. It has no knowledge of nets.
    /// </summary>
    public partial class Prim
    {
        /// <summary>
        /// Job: Perform indexing with and Indexing Expression Vector
        /// </summary>
        [DevStatus(DNF.Squad, "CodeBy: Casey", "Done", "TestBy: Casey", "TestBy: Quinn")]
        [DevStatus(DAF.SquadAxis, "CodeBy: Casey", "Done", "TestBy: Casey", "TestBy: Quinn")]
        internal static Aval Squad(Apl apl, Aval left, Aval right, Aval axis)
        {
            int lrank = left.Rank;
            int lok = left.Nelm;    // really is the number of left coordinates

            int rrank = right.Rank;
            if(lrank > 1)
            {
                throw new RankError();
            }

            Aval rslt;

            if(axis != null)
            {
                // Axis positions not named by the axis map back to a negative k. A null pushed for
                // them selects the whole of that axis.
                int[] lft = MakeAxisMap(axis, rrank - lok, lok, apl.QuadIO);
                int k;
                // Indices are pushed in reverse axis order so that the first axis ends up on the
                // top of the stack read by Index.
                for(int r = rrank - 1; r >= 0; r--)
                {
                    k = lft[r] - CELLP;
                    if(k < 0)
                    {
                        apl.Push(null);
                    }
                    else
                    {
                        Aval ixp;					// An index in the left argument
                        ixp = ipick(left, k);
                        apl.Push(ixp);
                    }
                }
            }
            else
            {
                // NOTE: array must have no axis, but needs as many indices as there are dimensions of right argument
                if(lok != rrank)
                {
                    throw new LengthError();
                }

                // we push rindx on our stack so we can use it in the merge call
                for(int rix = rrank - 1; rix >= 0; rix--)
                {
                    Aval tmp = ipick(left, rix);
                    apl.Push(tmp);
                }
            }
            rslt = null;

            // An empty left argument selects everything, so the right argument is returned. The
            // pushed indices are still popped below on this path.
            if(left.Nelm > 0)
            {
                rslt = IndexFns.Index(apl, right, apl.StackIndex, rrank, apl.QuadIO);
            }
            else
            {
                rslt = right;
            }

            // One stack entry is popped for each axis pushed above.
            for(int x = 0; x < rrank; x++)
            {
                apl.PopFree();
            }
            return rslt;
        }
    }
}
