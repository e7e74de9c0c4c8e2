using System;
using BrideTo.Data;
using BrideTo.Core;

#pragma warning disable 1591

namespace BrideTo.Core;

internal partial class Quad {

    #region Name class return codes
    // Note that this order is important to the functionality of the qNC return value
    internal enum NcTypes {
        /// <summary>
        /// The numeric values are returned to APL code, so they must not change.
        /// </summary>
        Var = 1,      // Name is used by a variable
        Fn,           // Name is used by a function
        NoValue = 3,  // Name used by an unassigned variable
        Other = 4,    // Quad functions and other things... 
        Label = 5,    // Name is a label
        Cmd = 6       // Name belongs to a session command
    }                                   
    #endregion

    /// <summary>
    /// ⎕NC Name Class
    /// </summary>
    [DevStatus(Q.NC, "CodeBy: Chris", "CodeBy: Alex", "Done")]
    public static Aval NC(Apl apl, Aval avLeft, Aval avRight) {
        // The scope comes from the left argument.
        int scope = ParseScope(apl, avLeft);

        var names = apl.ParseNames(avRight, ParseNameFlags.AllowQuad);
        // No names yields scalar 0, not an empty vector.
        if (names.Count == 0) {
            return Aval.Const(MC.MCZERO);
        }

        var result = new Aval(DT.Int, names.Count);
        var resultValues = result.IntValues;
        int i = 0;
        foreach (Sym sym in names) {
            var sd = apl.SymDefAtScope(sym, scope);
            // Names missing from the symbol table, and quad names, report Other.
            NcTypes y = NcTypes.Other; // We're assuming y is not one of the names unless we can confirm it is below.

            if (sd != null) {  // name must be in the symbol table...
                // A label is tested first, so a label is never reported as anything else.
                if (sd.IsLabel)
                    y = NcTypes.Label;
                else if (sym.IsQuad)
                    y = NcTypes.Other; // Quad functions and other things...
                else if (sd.HasCode) {
                    CodeBlock cb = sd.GetCodeBlock();
                    // A name with code is a variable or a function according to the kind of its
                    // code block.
                    y = cb.Kind == SymKind.Var
                            ? NcTypes.Var 
                            : NcTypes.Fn;
                }
                else if (sd.IsVar) {
                    // A variable without a value reports NoValue.
                    if (sd.GetAval(apl) == null)
                        y = NcTypes.NoValue;
                    else
                        y = NcTypes.Var;  // The symbol is confirmed to be a variable
                }
            }
            resultValues[i++] = (int) y;
        }
        return result;
    } // NC
}
