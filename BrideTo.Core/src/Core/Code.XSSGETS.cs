/*
 * Performs the selective specification assignment to a target symbol through the interpreter's
 * xssgets. The symbol is also registered with the valence-check gatherer. Profiling records calls
 * under the symbol's name followed by a left arrow, with the top stack value as the only argument.
 */
using System.Collections.Generic;
using BrideTo.Data;
namespace BrideTo.Core
{
    internal abstract partial class Code
    {
        [DevStatus(X.XSSGETS, "CodeBy: Morgan", "Done")]
        internal class XSSGETS : Code
        {
            private Sym sym;

            internal XSSGETS(Sym sym)
            {
                this.sym = sym;
            }
            internal override void Exec(Apl apl)
            {
                apl.xssgets(sym );
            }
            internal override ProfileItem FindProfile(Apl apl)
            {
                var root = base.FindProfile(apl);
                var profileItemDictionary = root.FindSource(()=>new Dictionary<string,ProfileItem>());
                // There is one entry per symbol name, and its display name appends the assignment
                // arrow, so a symbol named x is recorded as "x←".
                if (!profileItemDictionary.TryGetValue(sym.Name,out var item)) 
                    profileItemDictionary[sym.Name] = item 
                        = new ProfileItem() { Name = sym.Name + "←", Type = ProfileType.Op };
                var omega = apl.Peek();
                return item.Args(null,omega,null);;
            }
            internal override void GatherValenceChecks(XCHECK xcheck )
            {
                // Registers the target symbol with the XCHECK instance that collects the checks.
                xcheck.AddCheck(sym);
            }
            public override string ToString()
            {
                return "XSSGETS("+sym.Name+") : Assign selective specification target";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSSGETS;
        }
    }
}
