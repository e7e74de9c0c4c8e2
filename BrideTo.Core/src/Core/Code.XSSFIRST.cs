/*
 * Defines forward and inverse instructions for first applied to a location. Both hand their stored
 * eil to the interpreter, through xssFirstLoc and xssFirstInv respectively. Building the forward
 * instruction consumes the caller's counter: it records the current value and sets the counter
 * back to zero.
 */
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        internal class XSSFIRSTLOC : Code
        {
            int eil;

            internal XSSFIRSTLOC(ref int eil)
            {
                this.eil = eil;
                // With a counter of 4, this instance keeps 4 and the caller continues from 0.
                eil = 0;
            }
            internal override void Exec(Apl apl)
            {
                apl.xssFirstLoc(eil);
            }

            public override string ToString()
            {
                return $"XSSFIRSTLOC@{eil} : Apply FIRST to location";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSFIRSTLOC;
        }

        internal class XSSFIRSTINV : Code
        {
            int eil;

            /// <summary>
            /// The eil arrives by value, so no counter is advanced or reset.
            /// </summary>
            internal XSSFIRSTINV(int eil)
            {
                this.eil = eil;
            }
            internal override void Exec(Apl apl)
            {
                apl.xssFirstInv(eil);
            }

            public override string ToString()
            {
                return $"XSSFIRSTINV@{eil} : Apply inverse FIRST to location";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSFIRSTINV;
        }
    }
}
