/*
 * Forwards ⎕NERASE's arguments to the session's NativeFiles handler and returns its result
 * unchanged.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NERASE, "CodeBy: Alex", "Done")]
    internal static Aval NERASE(Apl apl, Aval left, Aval right) {
        return apl.NativeFiles.NERASE(left, right);
    }

} // end NERASE
