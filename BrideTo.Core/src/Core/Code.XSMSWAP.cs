/*
 * Defines the XSMSWAP instruction, which carries no data. Exec throws a NonceError whose message
 * is built from X, and ToString yields only the name.
 */
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        internal class XSMSWAP : Code
        {
            internal XSMSWAP( )
            {
            }
            internal override void Exec(Apl apl)
            {
                throw new NonceError($"Code.{X} not yet implemented");
            }
            public override string ToString()
            {
                return "XSMSWAP";
            }

            internal override X X => X.XSMSWAP;
        }
    }
}
