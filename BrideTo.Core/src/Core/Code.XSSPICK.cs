/*
 * Defines forward and inverse instructions for pick applied to a location, which delegate to
 * xssPickLoc and xssPickInv with their stored eil. Only the forward form takes the counter by
 * reference. It keeps the current value and resets the counter to zero, while the inverse just
 * stores the number it is given.
 */
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        [DevStatus(X.XSSPICKLOC, "CodeBy: Morgan", "Done")]
        internal class XSSPICKLOC : Code
        {
            internal int eil;

            internal XSSPICKLOC(ref int eil)
            {
                this.eil = eil;
                // For instance, a counter of 2 is recorded here and the caller's variable becomes
                // 0.
                eil = 0;
            }
            internal override void Exec(Apl apl)
            {
                apl.xssPickLoc(eil);
            }

            public override string ToString()
            {
                return $"XSSPICKLOC@{eil} : Apply PICK to location";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSPICKLOC;
        }

        [DevStatus(X.XSSPICKINV, "CodeBy: Morgan", "Done")]
        internal class XSSPICKINV : Code
        {
            int eil;

            /// <summary>
            /// There is no ref parameter, so constructing the inverse does not change the caller's
            /// counter.
            /// </summary>
            internal XSSPICKINV(int eil)
            {
                this.eil = eil;
            }
            internal override void Exec(Apl apl)
            {
                apl.xssPickInv(eil);
            }

            public override string ToString()
            {
                return $"XSSPICKINV@{eil} : Apply inverse PICK to location";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSPICKINV;
        }
    }
}
