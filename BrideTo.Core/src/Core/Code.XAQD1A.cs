/*
 * Applies a quad function monadically with an axis. The axis is popped from the top of the stack,
 * and the operand below it is overwritten by the result of MonAx, followed by lafvek.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XAQD1A, "CodeBy: Dana", "Done", "CheckBy: Robin", "TestBy: Robin")]
    internal class XAQD1A : Code
    {
        private QDef qdef;

        internal XAQD1A(QDef qdef)
        {
            this.qdef = qdef;
        }

        internal override void Exec(Apl apl)
        {
            Aval axis  = apl.PopKeep();
            Aval right = apl.Peek();

            try
            {
                // A missing axis is a syntax error. The finally block still runs, and its null
                // check skips the release.
                if (axis == null)
                {
                    throw new SyntaxError("");
                }

                var val = qdef.MonAx!(apl, null, right, axis);
                apl.Replace(val);
                apl.lafvek();
            }
            finally
            {
                axis?.ReleaseRef();
            }
        }

        public override string ToString()
        {
            return $"XAQD1A({qdef.name})";
        }

        internal override X X => X.XAQD1A;
    }
}
