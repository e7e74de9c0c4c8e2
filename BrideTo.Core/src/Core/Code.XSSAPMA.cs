/*
 * Applies a monadic primitive with an axis to a location through xssApmaLoc, passing the function
 * character and the stored index. Each instance reserves two eil slots. FindProfile reads the axis
 * on top of the stack and the argument just below it.
 */
using System.Collections.Generic;
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        [DevStatus(X.XSSAPMALOC, "CodeBy: Morgan", "Done")]
        internal class XSSAPMALOC : Code
        {
            char Pfn { get; }
            int Eil { get; }

            internal XSSAPMALOC(char pfn, ref int eil)
            {
                Pfn = pfn;
                Eil = eil;
                // A counter of 6 on entry is stored as 6 and advanced to 8.
                eil += 2;
            }
            internal override void Exec(Apl apl)
            {
                apl.xssApmaLoc(Pfn,Eil);
            }

            internal override ProfileItem FindProfile(Apl apl)
            {
                var root = base.FindProfile(apl);
                var profileItemDictionary = root.FindSource(()=>new Dictionary<char,ProfileItem>());
                if (!profileItemDictionary.TryGetValue(Pfn,out var item)) 
                    profileItemDictionary[Pfn] = item 
                        = new ProfileItem() { Name = $"{Pfn}[...] (Monadic)", Type = ProfileType.Op };
                // Both reads are peeks, so the stack is unchanged. Null stands in for alpha
                // because there is no left argument.
                var axis = apl.Peek();
                var omega = apl.Peek(apl.StackIndex-1);
                return item.Args(null,omega,axis);;                
            }

            public override string ToString()
            {
                return $"XSSAPMALOC({Pfn})@{Eil} : Apply monadic prim with axis to location";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSAPMALOC;
        }
    }
}
