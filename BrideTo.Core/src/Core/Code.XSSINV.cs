/*
 * Runs the generic location inverse by passing a stored count to the interpreter's xssInv. The
 * count is fixed at construction, and the instruction does nothing else.
 */
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        [DevStatus(X.XSSINV, "CodeBy: Morgan", "Done")]
        internal class XSSINV : Code
        {
            /// <summary>
            /// This count is handed to xssInv exactly as given, with no range check here.
            /// </summary>
            internal int nPop;

            internal XSSINV(int nPop)
            {
                this.nPop = nPop;
            }
            internal override void Exec(Apl apl)
            {
                apl.xssInv(nPop );
            }
            public override string ToString()
            {
                return $"XSSINV({nPop}) : Generic location inverse : Pop topmost value stack entry down nPop levels";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSINV;
        }
    }
}
