/*
 * Applies a user-defined function to two arguments. It pops the left and right values and checks
 * that the symbol's current definition accepts two arguments. An external code block is then
 * called directly and its result is pushed; otherwise an SI frame is pushed and the arguments are
 * bound to the function's left and right names. The popped values are released in finally, whether
 * the call returns or throws. GatherValenceChecks registers the symbol with XCHECK so that a later
 * change in its kind can be detected.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Code
    {
        //--------------------------------------
        // XAUD : APPLY USER DEFINED DYADIC
        //--------------------------------------

        [DevStatus(X.XAUD, "CodeBy: Alex", "Done")]
        internal class XAUD(Sym sym) : Code()
        {
            internal override void Exec(Apl apl)
            {
                Aval _right = null, _left = null;
                try
                {
                    // The left argument is popped first, so it must sit above the right argument
                    // on the stack.
                    _left = apl.PopKeep(); // Left argument
                    _right = apl.PopKeep(); // Right argument

                    // Check left sym (if required).
                    var symDef = sym.Def;
                    // Dyad and Ambi go on to the call, Monad and Method raise ValenceError, and
                    // any other kind, such as a niladic function, raises TypeCheckError.
                    switch (symDef.Kind)
                    {
                    case SymKind.Dyad:
                    case SymKind.Ambi:
                        break;

                    case SymKind.Monad:
                    case SymKind.Method:
                        throw new ValenceError("Expected '" + sym.Name + "' to be a Dyadic Function");

                    default:
                        //  Non fn (ie. Niladic)
                        throw new TypeCheckError(sym.Name, "Dyadic Function");
                    }

                    // The code block is looked up only after the kind check has passed.
                    var codeBlock = symDef.GetCodeBlock();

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
                        // The bindings run after PushSi, so the arguments are set once the
                        // function's frame exists.
                        codeBlock.LeftName.SetAval(apl, _left);  // Left
                        codeBlock.RightName.SetAval(apl, _right); // Right
                    }
                }
                finally
                {
                    // These releases balance the two PopKeep calls on every path. The null checks
                    // cover an exception thrown before both pops have finished.
                    _right?.ReleaseRef();
                    _left?.ReleaseRef();
                }
            }
            internal override void GatherValenceChecks(XCHECK xcheck)
            {
                //   Valence checks
                xcheck.AddCheck(sym);
            }
            public override string ToString()
            {
                return $"{nameof(XAUD)}({sym.Name}) : Apply user defined function dyadically";
            }
            internal override X X => X.XAUD;
        }
    }
}
