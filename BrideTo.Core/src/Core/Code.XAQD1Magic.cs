/*
 * Calls a quad function's magic handler with only a right operand. The operand is popped, not
 * peeked, and nothing is pushed here, so placing any result is left to CallMagicFunc. The popped
 * reference is released afterwards even if the call throws.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XAQD1Magic, "CodeBy: Dana", "Done")]
    internal class XAQD1Magic : Code
    {
        private QDef qdef;

        internal XAQD1Magic(QDef qdef)
        {
            this.qdef = qdef;
        }

        internal override void Exec(Apl apl)
        {
            Aval right = apl.PopKeep();
            try
            {
                qdef.CallMagicFunc(apl, null, right);
            }
            finally
            {
                right?.ReleaseRef();
            }
        }

        public override string ToString()
        {
            return $$"""
                     XAQD1Magic({{qdef.name}}) : Apply magic function monadically
                     """;
        }

        internal override X X => X.XAQD1Magic;
    }
}
