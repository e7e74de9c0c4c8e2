/*
 * Applies a quad function dyadically through its QDef's Dy delegate. The left operand is popped
 * from the top of the stack, and the right operand below it is overwritten by the result, then
 * lafvek runs. The left reference is released in the finally block.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XAQD2, "CodeBy: Dana", "Done", "CheckBy: Robin", "TestBy: Robin")]
    internal class XAQD2 : Code
    {
        private QDef qdef;

        internal XAQD2(QDef qdef)
        {
            this.qdef = qdef;
        }

        internal override void Exec(Apl apl)
        {
            Aval left  = apl.PopKeep();
            Aval right = apl.Peek();

            // A StackManipulationException is swallowed, skipping Replace and lafvek, but left is
            // still released.
            try
            {
                var valp = qdef.Dy!(apl, left, right);
                apl.Replace(valp);
                apl.lafvek();
            }
            catch (StackManipulationException)
            {
            }
            finally
            {
                left?.ReleaseRef();
            }
        }
        
        internal override ProfileItem FindProfile(Apl apl)
        {
            // This uses the same profile layout as XAQD1, an array indexed by qnum, but names the
            // entry as dyadic.
            ProfileItem[] items = base.FindProfile(apl).FindSource(() => new ProfileItem[473]);
            ProfileItem profile = items[(int)qdef.qnum];
            if (profile == null)
            {
                items[(int)qdef.qnum] = profile = new ProfileItem() { Name = $"{qdef.name} (Dyadic)", Type = ProfileType.Op };
            }

            // Left is read from the top of the stack and right through PeekRight.
            Aval left  = apl.Peek();
            Aval right = apl.PeekRight();
            return profile.Args(left, right, null);
        }

        public override string ToString()
        {
            return $"XAQD2({qdef.name}) : Apply quad function dyadically";
        }

        internal override X X => X.XAQD2;
    }
}
