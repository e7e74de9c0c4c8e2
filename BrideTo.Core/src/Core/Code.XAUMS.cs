/*
 * Applies a user-defined function named by a compound name to one argument. Only the last SymDef
 * in the chain is checked and run; its owner Sym is registered for valence checks, and the full
 * path is used only in ToString. The flow matches the simple-name case: pop the right value,
 * accept Monad or Ambi, then call externally with a null left argument or push an SI frame and
 * bind RightName. The popped value is released in finally.
 */
using System;
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Code
    {
        //--------------------------------------
        // XAUM : APPLY USER DEFINED MONADIC (COMPOUND NAME)
        //--------------------------------------

        [DevStatus(X.XAUMS, "CodeBy: Alex", "Done")]
        internal class XAUMS(SymDef[] syms) : Code()
        {
            /// <summary>
            /// The chain of definitions for the compound name; the last entry is the function that
            /// runs.
            /// </summary>
            readonly SymDef[] Syms = syms;

            internal override void Exec(Apl apl)
            {
                Aval _right = null;
                try
                {
                    _right = apl.PopKeep();

                    // Check left sym (if required).
                    var symDef = Syms[^1];

                    // Monad and Ambi go on to the call, Dyad raises ValenceError, and Method or
                    // any other kind raises TypeCheckError.
                    switch (symDef.Kind)
                    {
                    case SymKind.Monad:
                    case SymKind.Ambi:
                        break;

                    case SymKind.Dyad:
                        throw new ValenceError("Expected '" + symDef.Owner.Name + "' to be a Monadic Function");

                    default:
                        //  Non fn (ie. Niladic)
                        throw new TypeCheckError(symDef.Owner?.Name, "Monadic Function");
                    }

                    // The code block is fetched only after the kind check has passed.
                    var codeBlock = symDef.GetCodeBlock();

                    // Call function appropriately.
                    if (codeBlock.Flags.HasFlag(FnFlags.External))
                    {
                        // external.
                        Aval res = ((CodeBlockNa)codeBlock).NaCall(null, _right);
                        apl.Push(res);
                    }
                    else
                    {
                        // POLISH MAKES IT HARDER.
                        apl.PushSi(SiType.FNDEF, codeBlock, SiFlags.SFNORM);
                        codeBlock.RightName.SetAval(apl, _right); // Right
                    }
                }
                finally
                {
                    // This release balances the single PopKeep on every path.
                    _right?.ReleaseRef();
                }
            }
            /// <summary>
            /// The owner Sym of the last definition is registered, because XCHECK compares Sym
            /// kinds.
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
                    // Builds "a.b.c." from the owner names; the final period is removed below.
                    str.Append($"{def.Owner.Name}.");
                }
                // Remove extra period.
                str.Length--;
                return $"{nameof(XAUMS)}({str}) : Apply user defined function for compound-name monadically";
            }
            internal override X X => X.XAUMS;
        }
    }
}
