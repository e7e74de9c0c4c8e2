/*
 * Instruction for opcode XKMRNKYI: running it always raises a NonceError that carries the opcode
 * name; it keeps no fields.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    internal class XKMRNKYI : Code
    {
        internal XKMRNKYI()
        {
        }
        internal override void Exec(Apl apl)
        {
            throw new NonceError($"Code.{X} not yet implemented");
        }
        public override string ToString()
        {
            return "XKMRNKYI";
        }
        internal override X X => X.XKMRNKYI;
    }
}
