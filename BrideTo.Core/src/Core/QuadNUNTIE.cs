/*
 * Forwards ⎕NUNTIE's arguments to NativeFiles.NUNTIE and returns its result.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NUNTIE, "CodeBy: Alex", "Done")]
    internal static Aval NUNTIE(Apl apl, Aval left, Aval right) {
        return apl.NativeFiles.NUNTIE(left, right);
    }
}
