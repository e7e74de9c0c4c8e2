/*
 * Applies a quad function dyadically with an axis. The stack holds the axis on top, then left,
 * then right. The axis and left are popped and released in the finally block, while right is
 * overwritten by DyAx's result and lafvek follows.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XAQD2A, "CodeBy: Dana", "Done", "CheckBy: Robin", "TestBy: Robin")]
    internal class XAQD2A : Code
    {
        private QDef qdef;

        internal XAQD2A(QDef qdef)
        {
            this.qdef = qdef;
        }

        internal override void Exec(Apl apl)
        {
            Aval axis  = apl.PopKeep();
            Aval left  = apl.PopKeep();
            Aval right = apl.Peek();
            
            try
            {
                // A null axis is a syntax error, raised before DyAx is called.
                if (axis == null)
                {
                    throw new SyntaxError("");
                }

                var val = qdef.DyAx!(apl, left, right, axis);
                apl.Replace(val);
                apl.lafvek();
            }
            finally
            {
                axis?.ReleaseRef();
                left?.ReleaseRef();
            }
        }

        public override string ToString()
        {
            return $"XAQD2A({qdef.name})";
        }

        internal override X X => X.XAQD2A;
    }
}
