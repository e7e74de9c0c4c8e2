/*
 * Applies a user-defined function named by a compound name to two arguments. Only the last SymDef
 * in the chain is checked and called; the earlier ones are used only to build the text of
 * ToString. The flow is the same as for a simple name: pop left then right, check the kind, call
 * the external block or push an SI frame and bind both names. Both values are released in finally.
 * The owner Sym of the last definition is the one registered for valence checking.
 */
using System;
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Code
    {
        //--------------------------------------
        // XAUD : APPLY USER DEFINED DYADIC (COMPOUND NAME)
        //--------------------------------------

        [DevStatus(X.XAUDS, "CodeBy: Alex", "Done")]
        internal class XAUDS(SymDef[] syms) : Code()
        {
            /// <summary>
            /// The chain of definitions for a name such as a.b.c, in order; the last entry is the
            /// function to run.
            /// </summary>
            readonly SymDef[] Syms = syms;

            internal override void Exec(Apl apl)
            {
                Aval _right = null, _left = null;
                try
                {
                    _left = apl.PopKeep(); // Left argument
                    _right = apl.PopKeep(); // Right argument

                    // Check left sym (if required).
                    var symDef = Syms[^1];
                    // Here the code block is fetched before the kind is checked, so GetCodeBlock
                    // runs even for a definition that then throws.
                    var codeBlock = symDef.GetCodeBlock();

                    // Dyad and Ambi go on to the call, Monad and Method raise ValenceError, and
                    // any other kind raises TypeCheckError. The error messages use the owner's
                    // name, not the compound path.
                    switch (symDef.Kind)
                    {
                    case SymKind.Dyad:
                    case SymKind.Ambi:
                        break;

                    case SymKind.Monad:
                    case SymKind.Method:
                        throw new ValenceError("Expected '" + symDef.Owner.Name + "' to be a Dyadic Function");

                    default:
                        //  Non fn (ie. Niladic)
                        throw new TypeCheckError(symDef.Owner?.Name, "Dyadic Function");
                    }

                    // Call function appropriately.
                    if (codeBlock.Flags.HasFlag(FnFlags.External))
                    {
                        // external.
                        Aval res = ((CodeBlockNa)codeBlock).NaCall(_left, _right);
                        apl.Push(res);
                    }
                    else
                    {
                        // POLISH MAKES IT HARDER.
                        apl.PushSi(SiType.FNDEF, codeBlock, SiFlags.SFDYADIC);
                        codeBlock.LeftName.SetAval(apl, _left);  // Left
                        codeBlock.RightName.SetAval(apl, _right); // Right
                    }
                }
                finally
                {
                    // These releases balance the two PopKeep calls, including when the kind check
                    // throws.
                    _right?.ReleaseRef();
                    _left?.ReleaseRef();
                }
            }
            /// <summary>
            /// XCHECK tracks Syms, so the owner of the last definition is registered rather than
            /// the SymDef itself.
            /// </summary>
            internal override void GatherValenceChecks(XCHECK xcheck)
            {
                //   Valence checks
                xcheck.AddCheck(Syms[^1].Owner);
            }
            public override string ToString()
            {
                StringBuilder str = new();
                // SymAndDefs
                foreach (var def in Syms)
                {
                    // Each owner name is followed by a period; owners a, b and c give "a.b.c.",
                    // and the trailing period is cut off below.
                    str.Append($"{def.Owner.Name}.");
                }
                // Remove extra period.
                str.Length--;
                return $"{nameof(XAUDS)}({str}) : Apply user defined function for compound-name dyadically";
            }
            internal override X X => X.XAUDS;
        }
    }
}
