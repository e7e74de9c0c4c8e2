/*
 * Represents the inverse step of a monadic quad function applied to a location. It takes no eil
 * index, so it reserves no counter slots. Exec raises a NonceError with an empty message.
 * FindProfile records calls under the quad function's name, reading an axis from the stack top and
 * a value just below it.
 */
using System.Collections.Generic;
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        [DevStatus(X.XSSAQD1INV, "CodeBy: Morgan", "Done")]
        internal class XSSAQD1INV : Code
        {
            QDef qdef;

            internal XSSAQD1INV(QDef qdef)
            {
                this.qdef = qdef;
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
                // The value one below the top is passed as omega, with null for alpha.
                var value = apl.Peek(apl.StackIndex-1);
                return item.Args(null,value,axis);;                
            }
            public override string ToString()
            {
                return "XSSAQD1INV(" +qdef.name+ ") : Apply inverse monadic quad function to location";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSAQD1INV;
        }
    }
}
