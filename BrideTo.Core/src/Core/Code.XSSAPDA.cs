/*
 * Applies a dyadic primitive with an axis to a location by passing the function character and the
 * stored index to xssApdaLoc. Each instance reserves three eil slots, one more than the dyadic
 * form without an axis. Its profiling reads the axis, alpha and omega from the top three stack
 * entries.
 */
using System.Collections.Generic;
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        [DevStatus(X.XSSAPDALOC, "CodeBy: Morgan", "Done")]
        internal class XSSAPDALOC : Code
        {
            char Pfn { get; }
            int Eil { get; }

            internal XSSAPDALOC(char pfn, ref int eil)
            {
                Pfn = pfn;
                Eil = eil;
                // If the counter is 2 on entry, this instance stores 2 and the caller's counter
                // becomes 5.
                eil += 3;
            }
            internal override void Exec(Apl apl)
            {
                apl.xssApdaLoc(Pfn,Eil);
            }

            internal override ProfileItem FindProfile(Apl apl)
            {

                

                var root = base.FindProfile(apl);
                var profileItemDictionary = root.FindSource(()=>new Dictionary<char,ProfileItem>());
                if (!profileItemDictionary.TryGetValue(Pfn,out var item)) 
                    profileItemDictionary[Pfn] = item 
                        = new ProfileItem() { Name = $"{Pfn}[...] (Dyadic)", Type = ProfileType.Op };
                // From the top, the stack holds the axis, then alpha one below, then omega two
                // below. These are peeks, so all three entries stay in place.
                var axis = apl.Peek();
                var alpha = apl.Peek(apl.StackIndex-1);
                var omega = apl.Peek(apl.StackIndex-2);
                return item.Args(alpha,omega,axis);
            }

            public override string ToString()
            {
                return $"XSSAPDALOC({Pfn})@{Eil} : Apply dyadic prim with axis to location";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSAPDALOC;
        }
    }
}
