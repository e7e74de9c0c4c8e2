/*
 * Applies a quad function dyadically with an axis to a location, reserving three eil slots as the
 * primitive-with-axis form does. Exec maps replicate to slash and expand to backslash and forwards
 * them with the stored index to xssApdaLoc. Any other quad number raises a NonceError. Profiling
 * keys entries by name and reads the axis, alpha and omega from the top three stack entries.
 */
using System.Collections.Generic;
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        [DevStatus(X.XSSAQD2ALOC, "CodeBy: Morgan", "Done")]
        internal class XSSAQD2ALOC : Code
        {
            QDef qdef;
            int eil;

            internal XSSAQD2ALOC(QDef qdef, ref int eil)
            {
                this.qdef = qdef;
                this.eil = eil;
                // A counter of 5 is stored as 5 and left at 8.
                eil += 3;
            }
            internal override void Exec(Apl apl)
            {
                switch (qdef.qnum)
                {
                    case Q.REPL: 
                        apl.xssApdaLoc('/', eil);
                        break;
                    case Q.EXPAND: 
                        apl.xssApdaLoc('\\', eil);
                        break;
                    default:
                        throw new NonceError("");
                }
            }
            internal override ProfileItem FindProfile(Apl apl)
            {

                var root = base.FindProfile(apl);
                var profileItemDictionary = root.FindSource(()=>new Dictionary<string,ProfileItem>());
                if (!profileItemDictionary.TryGetValue(qdef.name,out var item)) 
                    profileItemDictionary[qdef.name] = item 
                        = new ProfileItem() { Name = qdef.name + "[...] (Dyadic)", Type = ProfileType.Op };
                // The top of the stack is the axis, one below is alpha and two below is omega.
                // None of them is popped.
                var axis = apl.Peek();
                var alpha = apl.Peek(apl.StackIndex-1);
                var omega = apl.Peek(apl.StackIndex-2);
                return item.Args(alpha,omega,axis);
            }
            public override string ToString()
            {
                return $"XSSAQD2ALOC({qdef.name})@{eil} : Apply dyadic quad function with axis to location";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSAQD2ALOC;
        }
    }
}
