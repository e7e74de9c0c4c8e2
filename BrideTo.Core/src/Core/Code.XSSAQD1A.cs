/*
 * Represents applying a monadic quad function with an axis to a location, and each instance
 * reserves two eil slots. Exec raises a NonceError with an empty message. FindProfile keys its
 * dictionary by the quad function's name and peeks the axis on top of the stack and the argument
 * just beneath it.
 */
using System.Collections.Generic;
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        [DevStatus(X.XSSAQD1ALOC, "CodeBy: Morgan", "Done")]
        internal class XSSAQD1ALOC : Code
        {
            QDef qdef;
            int eil;

            internal XSSAQD1ALOC(QDef qdef, ref int eil)
            {
                this.qdef = qdef;
                this.eil = eil;
                // A counter of 4 on entry is kept as 4 and becomes 6.
                eil += 2;
            }
            internal override void Exec(Apl apl)
            {
                throw new NonceError("");
            }

            internal override ProfileItem FindProfile(Apl apl)
            {
                var root = base.FindProfile(apl);
                var profileItemDictionary = root.FindSource(()=>new Dictionary<string,ProfileItem>());
                if (!profileItemDictionary.TryGetValue(qdef.name,out var item)) 
                    profileItemDictionary[qdef.name] = item 
                        = new ProfileItem() { Name = qdef.name +"[...] (Monadic)", Type = ProfileType.Op };
                var axis = apl.Peek();
                var omega = apl.Peek(apl.StackIndex-1);
                // Alpha is null because the function is applied monadically.
                return item.Args(null,omega,axis);;  
            }
            public override string ToString()
            {
                return $"XSSAQD1ALOC({qdef.name})@{eil} : Apply monadic quad function with axis to location";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSAQD1ALOC;
        }
    }
}
