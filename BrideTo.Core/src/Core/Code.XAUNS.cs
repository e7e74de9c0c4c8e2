/*
 * Calls a niladic user-defined function named by a compound name. Only the last SymDef in the
 * chain is checked: a Nilad pushes an SI frame for its code block, and any other kind raises
 * TypeCheckError with the owner's name. The full path appears only in ToString.
 */
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Code
    {
        //--------------------------------------
        // XAUN : APPLY USER DEFINED NILADIC
        // Version for compound nane a.b.c.d...
        //--------------------------------------

        [DevStatus(X.XAUNS, "CodeBy: Alex", "Done")]
        internal class XAUNS(SymDef[] syms) : Code()
        {
            /// <summary>
            /// The definitions along the compound name, in order; only the last one is called.
            /// </summary>
            public SymDef[] Syms { get; } = syms;
            internal override void Exec(Apl apl)
            {
                // Uses the definition stored when the instruction was built, not a fresh lookup
                // through the path.
                var symDef = Syms[^1];
                if (symDef.Kind == SymKind.Nilad)
                {
                    var codeBlock = symDef.GetCodeBlock();
                    apl.PushSi(SiType.FNDEF, codeBlock, SiFlags.SFNORM);
                }
                else
                {
                    // Owner may be null here, and then the error is built with a null name.
                    throw new TypeCheckError(symDef.Owner?.Name, "Niladic Function");
                }
            }
            internal override void GatherValenceChecks(XCHECK xcheck)
            {
                //   Valence checks
                xcheck.AddCheck(Syms[^1].Owner);
            }
            /// <summary>
            /// Joins the owner names with periods and cuts the trailing one, so a chain a, b, c
            /// prints as a.b.c.
            /// </summary>
            public override string ToString()
            {
                StringBuilder str = new();
                // SymAndDefs
                foreach (var def in Syms)
                {
                    str.Append($"{def.Owner.Name}.");
                }
                // Remove extra period.
                str.Length--;
                return $"{nameof(XAUNS)}({str}) : Apply user defined function for compound-name niladically";
            }
            internal override X X => X.XAUNS;
        }
    }
}
