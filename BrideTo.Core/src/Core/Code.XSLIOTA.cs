/*
 * Defines the XSLIOTA instruction, which holds no operands. Its Exec raises a NonceError whose
 * message is built from X, and ToString returns the bare name.
 */
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        internal class XSLIOTA : Code
        {
            internal XSLIOTA( )
            {
            }
            internal override void Exec(Apl apl)
            {
                throw new NonceError($"Code.{X} not yet implemented");
            }
            public override string ToString()
            {
                return "XSLIOTA";
            }

            internal override X X => X.XSLIOTA;
        }
    }
}
