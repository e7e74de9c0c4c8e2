/*
 * Defines a pair of instructions that apply enlist to a location and its inverse, each passing a
 * stored eil value to the interpreter. The forward form captures the caller's counter and then
 * resets it to zero. The inverse receives its eil by value and changes no counter.
 */
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        [DevStatus(X.XSSENLISTLOC, "CodeBy: Morgan", "Done")]
        internal class XSSENLISTLOC : Code
        {
            int eil;

            internal XSSENLISTLOC(ref int eil)
            {
                this.eil = eil;
                // Resetting the caller's counter means the next instruction built from the same
                // variable starts from 0. For example, a counter of 3 is stored here and then
                // becomes 0.
                eil = 0;
            }
            internal override void Exec(Apl apl)
            {
                apl.xssEnlistLoc(eil);
            }

            public override string ToString()
            {
                return $"XSSENLISTLOC@{eil} : Apply ENLIST to location";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSENLISTLOC;
        }

        [DevStatus(X.XSSENLISTINV, "CodeBy: Morgan", "Done")]
        internal class XSSENLISTINV : Code
        {
            int eil;

            internal XSSENLISTINV(int eil)
            {
                // The eil is taken by value, so building the inverse leaves the caller's variable
                // untouched.
                this.eil = eil;
            }
            internal override void Exec(Apl apl)
            {
                apl.xssEnlistInv(eil);
            }

            public override string ToString()
            {
                return $"XSSENLISTINV@{eil}  : Apply inverse ENLIST to location";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSENLISTINV;
        }
    }
}
