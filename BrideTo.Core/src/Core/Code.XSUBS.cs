/*
 * Selects an indexed subset of an array whose root and Rank subscripts are on the stack, and
 * leaves a single result in their place.
 */
using BrideTo.Data;

namespace BrideTo.Core;

partial class Code
{
    [DevStatus(X.XSUBS, "CodeBy: Alex", "Done")]
    internal class XSUBS(int jns, int rank) : Code
    {
        private int Jns { get; } = jns;
        private int Rank { get; } = rank;

        internal override void Exec(Apl apl)
        {
            Aval? root = null;
            try
            {
                if (Jns == 1)
                {
                    root = apl.PopKeep();
                }
                else
                {
                    root = new Aval(DT.Aval, Jns).AddRef();
                    AvalArray a = root.AvalValues;
                    for (int i = 0; i < Jns; i++)
                    {
                        Aval item = apl.PopKeep();
                        a[i] = item;
                        item?.ReleaseRef();
                    }
                    root.IpDemote();
                }
                Aval result = IndexFns.Index(apl, root, apl.StackIndex, Rank, apl.QuadIO);
                // The subscripts stay on the stack through Index. With Rank 3, the loop pops two
                // of them and Replace overwrites the third with the result.
                for (int i = 1; i < Rank; i++)
                {
                    apl.PopFree();
                }
                apl.Replace(result);

            }
            finally
            {
                if (root != null)
                {
                    root.ReleaseRef();
                }
            }
        }

        internal override int GetIndexRank()
        {
            return Rank;
        }

        public override string ToString()
        {
            return $"XSUBS Jns={Jns} Rank={Rank} : Indexed subset of array (A[x1;x2])";
        }

        internal override X X { get { return X.XSUBS; } }
    }
}
