/*
 * Represents applying a monadic quad function to a location. It holds the function's definition
 * and reserves one eil slot. Exec raises a NonceError with an empty message. FindProfile keys
 * entries by the quad function's name and passes the top stack value as the only argument.
 */
using System.Collections.Generic;
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        [DevStatus(X.XSSAQD1LOC, "CodeBy: Morgan", "Done")]
        internal class XSSAQD1LOC : Code
        {
            QDef qdef;
            int eil;

            internal XSSAQD1LOC(QDef qdef, ref int eil)
            {
                this.qdef = qdef;
                this.eil = eil;
                // Example: a counter at 1 is stored as 1 and left at 2.
                eil++;
            }
            internal override void Exec(Apl apl)
            {
                throw new NonceError("");
            }

            internal override ProfileItem FindProfile(Apl apl)
            {
                var root = base.FindProfile(apl);
                var profileItemDictionary = root.FindSource(()=>new Dictionary<string,ProfileItem>());
                // Entries are keyed by qdef.name, so every instance with the same name reaches one
                // shared item.
                if (!profileItemDictionary.TryGetValue(qdef.name,out var item)) 
                    profileItemDictionary[qdef.name] = item 
                        = new ProfileItem() { Name = qdef.name + " (Monadic)", Type = ProfileType.Op };
                var omega = apl.Peek();
                return item.Args(null,omega,null);;                
            }
            public override string ToString()
            {
                return $"XSSAQD1LOC({qdef.name})@{eil} : Apply monadic quad function to location";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSAQD1LOC;
        }
    }
}
