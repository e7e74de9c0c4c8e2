/*
 * Passes both ⎕NAPPEND arguments unchanged to the session's NativeFiles handler and returns its
 * result.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NAPPEND, "CodeBy: Alex", "Done")]
    internal static Aval NAPPEND(Apl apl, Aval left, Aval right) {
        return apl.NativeFiles.NAPPEND(left, right);
    } // NAPPEND
}
