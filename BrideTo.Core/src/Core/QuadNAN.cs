/*
 * Returns the shared constant MC.MC_NAN as the value of ⎕NAN, taking no arguments.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NAN, "CodeBy: Chris", "Done", "Experimental feature", "Need to do documentation")]
    internal static Aval NAN(Apl apl) {
        return Aval.Const(MC.MC_NAN);
    }
} //.NAN
