/*
 * Applies a dyadic primitive, given by its character, to a location by passing that character and
 * the stored eil index to the interpreter's xssApdLoc. Construction reserves two slots in the
 * caller's running eil counter. FindProfile records calls under one dictionary entry per
 * character.
 */
using System.Collections.Generic;
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        [DevStatus(X.XSSAPDLOC, "CodeBy: Morgan", "Done")]
        internal class XSSAPDLOC : Code
        {
            internal char pfn;
            internal int eil;

            internal XSSAPDLOC(char pfn, ref int eil)
            {
                this.pfn = pfn;
                this.eil = eil;
                // Example: if the counter is 5 on entry, this instance keeps 5 and the next
                // instruction built from the same counter receives 7.
                eil += 2;                   // Apply and Location - two entries required.
            }
            internal override void Exec(Apl apl)
            {
                apl.xssApdLoc(pfn, eil);
            }

            internal override ProfileItem FindProfile(Apl apl)
            {
                var root = base.FindProfile(apl);
                var profileItemDictionary = root.FindSource(()=>new Dictionary<char,ProfileItem>());
                if (!profileItemDictionary.TryGetValue(pfn,out var item)) 
                    profileItemDictionary[pfn] = item 
                        = new ProfileItem() { Name = $"{pfn} (Dyadic)", Type = ProfileType.Op };
                // Alpha is read from the top of the stack and omega through PeekRight. Neither
                // read pops.
                var alpha = apl.Peek();
                var omega = apl.PeekRight();
                return item.Args(alpha,omega,null);
            }
            public override string ToString()
            {
                return $"XSSAPDLOC({pfn})@{eil} : Apply dyadic prim to location";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSAPDLOC;
        }
    }
}
