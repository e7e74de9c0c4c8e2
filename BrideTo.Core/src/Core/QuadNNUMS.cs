/*
 * Returns the session NativeFiles handler's NNUMS result; ⎕NNUMS takes no arguments.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NNUMS, "CodeBy: Alex", "Done")]
    internal static Aval NNUMS(Apl apl) {
        return apl.NativeFiles.NNUMS();
    }
}
