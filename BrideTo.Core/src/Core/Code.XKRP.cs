/*
 * Instruction for opcode XKRP: running it always raises a NonceError that carries the opcode name;
 * it keeps no fields.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    internal class XKRP : Code
    {
        internal XKRP()
        {
        }
        internal override void Exec(Apl apl)
        {
            throw new NonceError($"Code.{X} not yet implemented");
        }
        public override string ToString()
        {
            return "XKRP";
        }
        internal override X X => X.XKRP;
    }
}
