/*
 * Defines the XSMSWPOVER instruction without operands. Its Exec raises a NonceError that mentions
 * X, and ToString reports the bare opcode name.
 */
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        internal class XSMSWPOVER : Code
        {
            internal XSMSWPOVER( )
            {
            }
            internal override void Exec(Apl apl)
            {
                throw new NonceError($"Code.{X} not yet implemented");
            }
            public override string ToString()
            {
                return "XSMSWPOVER";
            }

            internal override X X => X.XSMSWPOVER;
        }
    }
}
