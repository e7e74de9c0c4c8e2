/*
 * Forwards ⎕NTIE's arguments to NativeFiles.NTIE and returns its result.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NTIE, "CodeBy: Alex", "Done")]
    internal static Aval NTIE(Apl apl, Aval left, Aval right) {
        return apl.NativeFiles.NTIE(left, right);
    }
}
