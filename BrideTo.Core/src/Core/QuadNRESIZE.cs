/*
 * Forwards ⎕NRESIZE's arguments to NativeFiles.NRESIZE and returns its result unchanged.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NRESIZE, "CodeBy: Alex", "Done")]
    internal static Aval NRESIZE(Apl apl, Aval left, Aval right) {
        return apl.NativeFiles.NRESIZE(left, right);
        } // NRESIZE
}
