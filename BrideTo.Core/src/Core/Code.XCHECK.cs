/*
 * Guards code that was emitted assuming a certain valence for user functions. Apply instructions
 * register their symbols here through GatherValenceChecks, and each registration records the
 * symbol's kind at that moment. When Exec runs, the first symbol whose live Kind differs from its
 * recorded kind causes a full ParseAndEmit(true, -1), and the remaining checks are skipped. Null
 * and quad symbols are ignored, and each Sym is stored at most once, compared by reference.
 */
using static BrideTo.Core.Code.XCHECK;
using System.Collections.Generic;
using System.Text;
using BrideTo.Data;
using BrideTo.Files;

namespace BrideTo.Core
{
    internal partial class Code
    {
        //--------------------------------------
        // XCHECK : CHECK FNS DEFD SINCE PARSE
        //--------------------------------------

        [DevStatus(X.XCHECK, "CodeBy: Alex", "Done")]
        internal class XCHECK() : Code()
        {
            internal class ValenceCheck(Sym sym)
            {
                internal Sym sym = sym;
                /// <summary>
                /// The kind is captured when the check is created, that is, when AddCheck first
                /// sees the symbol.
                /// </summary>
                internal SymKind kind = sym.Kind;
                /// <summary>
                /// Compares the live Kind with that snapshot; for example, a function redefined
                /// from Monad to Dyad reports a change.
                /// </summary>
                internal bool HasChanged() => sym.Kind != kind;
                public override string ToString()
                {
                    return $"{sym.Name}@{kind}";
                }
            }

            private List<ValenceCheck> checks = [];

            internal override void Exec(Apl apl)
            {
                foreach (ValenceCheck kvp in checks)
                {
                    // One change is enough: the whole file is reparsed and the loop stops.
                    if (kvp.HasChanged())
                    {
                        // Calling recompile might have assigned variables based on the old valence of the function.
                        // Therefore, we must recompile for the entire file. (Defect 492)
                        apl.ParseAndEmit(true, -1);
                        return;
                    }
                }
            }
            internal override bool IsCheck => true;
            internal int Count => checks.Count;
            internal void AddCheck(Sym sym)
            {
                // Null symbols and quad names are never tracked.
                if (sym != null && !sym.IsQuad)
                {
                    // Check first.
                    foreach (var kvp in checks)
                    {
                        // Duplicates are found by a linear scan on reference identity, so the same
                        // Sym registered by several instructions is checked once.
                        if (ReferenceEquals(kvp.sym, sym))
                            return;
                    }
                    // Add
                    checks.Add(new(sym));
                }
            }
            public override string ToString()
            {
                StringBuilder str = new();
                str.Append($"{nameof(XCHECK)}(");
                if (this.Count > 0)
                {
                    foreach (var item in checks)
                    {
                        str.Append($"{item.sym.Name}@{item.kind} ");
                    }
                    // Removes the space after the last entry; with no entries the text is just
                    // "XCHECK()".
                    str.Length -= 1;
                }
                str.Append(") : Check valence of symbols");
                return str.ToString();
            }
            internal override X X => X.XCHECK;
        }
    }
}
