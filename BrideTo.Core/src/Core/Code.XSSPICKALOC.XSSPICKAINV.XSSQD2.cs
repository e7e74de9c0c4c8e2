/*
 * Defines three code nodes whose Exec never does any work. The two location variants always raise
 * NonceError, and XSSQD2 raises a SystemError that names XSSGETS as its replacement. Each node
 * reports its own X value, and the two that keep a location number include it in their ToString
 * text.
 */
using BrideTo.Data;

namespace BrideTo.Core;

partial class Code
{
    [DevStatus(X.XSSPICKALOC, "CodeBy: Alex", "Done")]
    internal class XSSPICKALOC : Code
    {
        internal int eil;

        /// <summary>
        /// Copies the caller's location counter into eil, then sets the caller's variable to 0
        /// through the ref parameter. A counter of 4 is stored here and left as 0 for the caller.
        /// </summary>
        internal XSSPICKALOC(ref int eil)
        {
            this.eil = eil;
            eil = 0;
        }
        internal override void Exec(Apl apl)
        {
            throw new NonceError();
        }
        public override string ToString()
        {
            return $"XSSPICKALOC@{eil} : Apply PICK-with-axis to location";
        }

        internal override X X
        {
            get { return X.XSSPICKALOC; }
        }
    }

    [DevStatus(X.XSSPICKAINV, "CodeBy: Alex", "Done")]
    internal class XSSPICKAINV : Code
    {
        private readonly int eil;

        internal XSSPICKAINV(int eil)
        {
            this.eil = eil;
        }
        internal override void Exec(Apl apl)
        {
            throw new NonceError();
        }

        public override string ToString()
        {
            return $"XSSPICKAINV@{eil} : Apply inverse PICK-with-axis to location";
        }

        internal override X X
        {
            get { return X.XSSPICKAINV; }
        }
    }

    internal class XSSQD2 : Code
    {
        internal XSSQD2() { }
        internal override void Exec(Apl apl)
        {
            throw new SystemError("Obsolete: XSSQD2 replaced by XSSGETS");
        }
        public override string ToString()
        {
            return "XSSQD2";
        }
        internal override X X
        {
            get { return X.XSSQD2; }
        }
    }
}
