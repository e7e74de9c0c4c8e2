/*
 * Instruction for opcode XKOPGXI: running it always raises a NonceError that carries the opcode
 * name; it keeps no fields.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    internal class XKOPGXI : Code
    {
        internal XKOPGXI()
        {
        }
        internal override void Exec(Apl apl)
        {
            throw new NonceError($"Code.{X} not yet implemented");
        }
        public override string ToString()
        {
            return "XKOPGXI";
        }
        internal override X X => X.XKOPGXI;
    }
}
