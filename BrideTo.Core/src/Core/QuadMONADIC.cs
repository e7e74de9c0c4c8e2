/*
 * Returns 1 when the calling function's valence, read from the state indicator, is 1, else 0.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.MONADIC, "CodeBy: Alex", "Done")]
    internal static Aval MONADIC(Apl apl) {
        return (GetCallingValence(apl.Si) == 1 ? Aval.Const(MC.MCONE) : Aval.Const(MC.MCZERO));
    }
} //.MONADIC
