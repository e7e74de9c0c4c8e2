/*
 * Applies a user-defined function to one argument. It pops the right value and accepts a Monad or
 * Ambi definition; Dyad raises ValenceError and any other kind raises TypeCheckError. An external
 * block is then called with a null left argument and its result is pushed; otherwise an SI frame
 * with SFNORM is pushed and only RightName is bound. The popped value is released in finally.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Code
    {
        //--------------------------------------
        // XAUM : APPLY USER DEFINED MONADIC
        //--------------------------------------

        [DevStatus(X.XAUM, "CodeBy: Alex", "Done")]
        internal class XAUM(Sym sym) : Code()
        {
            internal override void Exec(Apl apl)
            {
                Aval _right = null;
                try
                {
                    _right = apl.PopKeep();

                    // Check left sym (if required).
                    var symDef = sym.Def;

                    // Method is not listed here, so a Method definition falls to the default case
                    // and raises TypeCheckError, not ValenceError.
                    switch (symDef.Kind)
                    {
                    case SymKind.Monad:
                    case SymKind.Ambi:
                        break;

                    case SymKind.Dyad:
                        throw new ValenceError("Expected '" + sym.Name + "' to be a Monadic Function");

                    default:
                        //  Non fn (ie. Niladic)
                        throw new TypeCheckError(symDef.Owner?.Name, "Monadic Function");
                    }

                    // The code block is fetched only after the kind is accepted.
                    var codeBlock = symDef.GetCodeBlock();

                    // Call function appropriately.
                    if (codeBlock.Flags.HasFlag(FnFlags.External))
                    {
                        // external.
                        Aval res = ((CodeBlockNa)codeBlock).NaCall(null, _right);
                        // NaCall gets null in the left position, and its result becomes the new
                        // top of the stack.
                        apl.Push(res);
                    }
                    else
                    {
                        // POLISH MAKES IT HARDER.
                        apl.PushSi(SiType.FNDEF, codeBlock, SiFlags.SFNORM);
                        // Only RightName is bound; the frame is pushed with SFNORM, not SFDYADIC.
                        codeBlock.RightName.SetAval(apl, _right); // Right
                    }
                }
                finally
                {
                    // This release balances the single PopKeep, even when a check throws.
                    _right?.ReleaseRef();
                }
            }
            internal override void GatherValenceChecks(XCHECK xcheck)
            {
                //   Valence checks
                xcheck.AddCheck(sym);
            }
            public override string ToString()
            {
                return $"{nameof(XAUM)}({sym.Name}) : Apply user defined function monadically";
            }
            internal override X X => X.XAUM;
        }
    }
}
