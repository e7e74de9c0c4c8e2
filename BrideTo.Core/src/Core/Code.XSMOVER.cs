/*
 * Defines the operand-free XSMOVER instruction. Executing it raises a NonceError that names its X
 * value, and ToString returns the plain opcode name.
 */
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        internal class XSMOVER : Code
        {
            internal XSMOVER( )
            {
            }
            internal override void Exec(Apl apl)
            {
                throw new NonceError($"Code.{X} not yet implemented");
            }
            public override string ToString()
            {
                return "XSMOVER";
            }

            internal override X X => X.XSMOVER;
        }
    }
}
