/*
 * Calls a niladic user-defined function. If the symbol's current definition is Nilad, an SI frame
 * for its code block is pushed without touching the value stack; any other kind raises
 * TypeCheckError.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Code
    {
        //--------------------------------------
        // XAUN : APPLY USER DEFINED NILADIC
        //--------------------------------------

        [DevStatus(X.XAUN, "CodeBy: Alex", "Done")]
        internal class XAUN(Sym sym) : Code()
        {
            public Sym Sym { get; } = sym;
            internal override void Exec(Apl apl)
            {
                var symDef = Sym.Def;
                // The definition is read when the instruction runs, so a redefinition after
                // parsing is seen here.
                if (symDef.Kind == SymKind.Nilad)
                {
                    var codeBlock = symDef.GetCodeBlock();
                    // No arguments are bound; the frame only starts the function body.
                    apl.PushSi(SiType.FNDEF, codeBlock, SiFlags.SFNORM);
                }
                else
                {
                    throw new TypeCheckError(Sym.Name, "Niladic Function");
                }
            }
            internal override void GatherValenceChecks(XCHECK xcheck)
            {
                //   Valence checks
                xcheck.AddCheck(Sym);
            }
            public override string ToString()
            {
                return $"{nameof(XAUN)}({Sym.Name}) : Apply user defined function niladically";
            }
            internal override X X => X.XAUN;
        }
    }
}
