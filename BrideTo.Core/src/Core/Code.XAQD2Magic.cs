/*
 * Calls a quad function's magic handler with two operands. Both are popped, the top one first, and
 * passed to CallMagicFunc in that popped order. Nothing is pushed here, and both references are
 * released in the finally block even if the call throws.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XAQD2Magic, "CodeBy: Dana", "Done")]
    internal class XAQD2Magic : Code
    {
        private QDef qdef;

        internal XAQD2Magic(QDef qdef)
        {
            this.qdef = qdef;
        }

        internal override void Exec(Apl apl)
        {
            Aval right = apl.PopKeep();
            Aval left  = apl.PopKeep();

            try
            {
                qdef.CallMagicFunc(apl, right, left);
            }
            finally
            {
                right?.ReleaseRef();
                left?.ReleaseRef();
            }
        }
        
        public override string ToString()
        {
            return $$"""
                     XAQD2Magic({{qdef.name}}) : Apply magic function dyadically
                     """;
        }

        internal override X X => X.XAQD2Magic;
    }
}
