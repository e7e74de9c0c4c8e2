/*
 * Applies a system (quad) function monadically through its QDef's Mon delegate. The operand stays
 * on the stack and is overwritten by the result, after which lafvek runs. FindProfile keeps one
 * profile slot per quad function number.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XAQD1, "CodeBy: Dana", "Done", "CheckBy: Robin", "TestBy: Robin")]
    internal class XAQD1 : Code
    {
        internal QDef qdef;

        internal XAQD1(QDef qdef)
        {
            this.qdef = qdef;
        }

        internal override void Exec(Apl apl)
        {
            var right = apl.Peek();

            // A StackManipulationException ends the step quietly and skips Replace and lafvek, so
            // the stack stays as the quad function left it.
            try
            {
                var valp = qdef.Mon!(apl, null, right);
                apl.Replace(valp);
                apl.lafvek();
            }
            catch (StackManipulationException)
            {
            }
        }
        
        internal override ProfileItem FindProfile(Apl apl)
        {
            // Profiles live in an array indexed by qnum, created on first use. Each slot is filled
            // the first time its function is profiled.
            ProfileItem[] items = base.FindProfile(apl).FindSource(() => new ProfileItem[473]);
            ProfileItem profile = items[(int)qdef.qnum];
            if (profile == null)
            {
                items[(int)qdef.qnum] = profile = new ProfileItem() { Name = $"{qdef.name} (Monadic)", Type = ProfileType.Op };
            }

            Aval right = apl.Peek();
            return profile.Args(null, right, null);
        }
        
        public override string ToString()
        {
            return $"XAQD1({qdef.name}) : Apply quad function monadically";
        }
        
        internal override X X => X.XAQD1;
    }
}
