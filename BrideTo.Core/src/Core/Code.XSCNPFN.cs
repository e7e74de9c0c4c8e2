/*
 * Scans a primitive scalar function along the last axis of the value on top of the stack and
 * records profiling calls under one entry per function. Exec peeks its argument and leaves the
 * result in its place. FindProfile looks at the same top value without changing the stack.
 */
using BrideTo.Data;
namespace BrideTo.Core
{
	internal abstract partial class Code
    {
        [DevStatus(X.XSCNPFN, "CodeBy: Morgan", "Need to resolve some **FIXME** item(s)")]
        internal class XSCNPFN : Code
        {
            Prim.DSF Pfn { get; }
            internal XSCNPFN(Prim.DSF pfn)
            {
                Pfn = pfn;
            }
            internal override void Exec(Apl apl)
            {
                var omega = apl.Peek();
                // The last axis counts from zero, so a rank-2 matrix gives axis 1 and a rank-3
                // array gives axis 2.
                var axis = omega.Rank - 1;
                var result = apl.Scex.scnpfnc(Pfn,omega,axis);
                apl.Replace(result);  // Pop the argument and push the result
            }

            internal override ProfileItem FindProfile(Apl apl)
            {
                var root = base.FindProfile(apl);
                // Profile entries for these scans live in a 21-slot array indexed by the function
                // value cast to int. The factory creates the array on first use.
                var profileArray = root.FindSource(()=>new ProfileItem[21]);
                // A slot is filled once, with an entry named by the function's character and a
                // backslash, and later calls reuse it.
                if (profileArray[(int) Pfn] is not  {} entry) 
                    profileArray[(int) Pfn] = entry 
                        = new ProfileItem() { Name = $"{Code.ToChar(Pfn)}\\ (Monadic)", Type = ProfileType.Op };
                var omega = apl.Peek();
                return entry.Args(null, omega, null);;
            }

            public override string ToString()
            {
                return $"XSCNPFN({Pfn}) : Scan primitive scalar function";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSCNPFN;
        }
    }
}
