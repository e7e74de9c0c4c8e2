/*
 * Reparses and re-emits code with ParseAndEmit(true, -1), the same call XCHECK makes when a
 * symbol's valence has changed.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Code
    {
        //--------------------------------------
        // XCOMPILE : COMPILE SI STACK
        //--------------------------------------

        [DevStatus(X.XCOMPILE, "CodeBy: Alex", "Done")]
        internal class XCOMPILE : Code
        {
            public override string ToString()
            {
                return "XCOMPILE : Compile APL statement to xcode";
            }
            internal override X X => X.XCOMPILE;
            internal override void Exec(Apl apl)
            {
                // The arguments match the call in XCHECK.
                apl.ParseAndEmit(true, -1);
            }
        }
    }
}
