/*
 * Pushes a null entry onto the value stack when executed. The instruction holds no operands and
 * reads nothing from the stack before pushing.
 */
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        [DevStatus(X.XSNSUB, "CodeBy: Morgan", "Done")]
        internal class XSNSUB : Code
        {
            internal XSNSUB()
            {
            }
            internal override void Exec(Apl apl)
            {
                apl.Push(null);
            }
            public override string ToString()
            {
                return "XSNSUB : Push null on stack";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSNSUB;
        }
    }
}
