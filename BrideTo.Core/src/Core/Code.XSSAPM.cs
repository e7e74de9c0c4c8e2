/*
 * Applies a monadic primitive to a location by handing its character and stored index to the
 * interpreter's xssApmLoc. Each instance reserves one eil slot. Profiling files calls under a
 * per-character entry named as monadic, with the top stack value as the only argument.
 */
using System.Collections.Generic;
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        [DevStatus(X.XSSAPMLOC, "CodeBy: Morgan", "Done")]
        internal class XSSAPMLOC : Code
        {
            char   pfn;
            int eil;

            internal XSSAPMLOC(char pfn, ref int eil)
            {
                this.pfn = pfn;
                this.eil = eil;
                // Example: a counter of 3 is stored as 3 and left at 4 for the next instruction.
                eil++;
            }
            internal override void Exec(Apl apl)
            {
                apl.xssApmLoc(pfn, eil);
            }

            internal override ProfileItem FindProfile(Apl apl)
            {
                var root = base.FindProfile(apl);
                var profileItemDictionary = root.FindSource(()=>new Dictionary<char,ProfileItem>());
                // An entry is created once per character and then reused, so repeat calls with the
                // same character reach the same item.
                if (!profileItemDictionary.TryGetValue(pfn,out var item)) 
                    profileItemDictionary[pfn] = item 
                        = new ProfileItem() { Name = $"{pfn} (Monadic)", Type = ProfileType.Op };
                var omega = apl.Peek();
                return item.Args(null,omega,null);;
            }
            public override string ToString()
            {
                return $"XSSAPMLOC({pfn})@{eil} : Apply monadic prim to location";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSAPMLOC;
        }
    }
}
