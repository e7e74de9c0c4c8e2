/*
 * Defines code nodes that pass subscript-to-location work to Apl. XSSSUBTLOC hands its two counts
 * and its location number to xssSubtLoc, and XSSSUBTINV hands its two counts to xssSubtInv.
 */
using BrideTo.Data;

namespace BrideTo.Core;

partial class Code
{
    [DevStatus(X.XSSSUBTLOC, "CodeBy: Alex", "Done")]
    internal class XSSSUBTLOC(int n, int m, ref int eil) : Code
    {
        private readonly int n = n;
        private readonly int m = m;
        /// <summary>
        /// Takes the caller's current location number and advances the caller's counter through the
        /// ref parameter. A counter of 3 gives eil 3 and leaves the caller with 4.
        /// </summary>
        private readonly int eil = eil++;

        internal override void Exec(Apl apl)
        {
            apl.xssSubtLoc(n, m, eil);
        }

        internal override int FetchVarIndex(Q type)
        {
            switch (type)
            {
                // Only a CWSUB query gets a real index, m; every other query type gets -1.
                case Q.CWSUB:
                    return m;
                default:
                    return -1;
            }
        }

        internal override int GetIndexRank()
        {
            return n;
        }

        public override string ToString()
        {
            return $"XSSSUBTLOC({n},{m})@{eil} : Apply subscript to location";
        }

        internal override X X
        {
            get { return X.XSSSUBTLOC; }
        }
    }

    [DevStatus(X.XSSSUBTINV, "CodeBy: Alex", "Done")]
    internal class XSSSUBTINV(int n, int m) : Code
    {
        private readonly int n = n;
        private readonly int m = m;

        internal override void Exec(Apl apl)
        {
            apl.xssSubtInv(n, m);
        }

        public override string ToString()
        {
            return $"XSSSUBTINV({n},{m}) : Apply inverse subscript to location";
        }

        internal override X X
        {
            get { return X.XSSSUBTINV; }
        }
    }
}
