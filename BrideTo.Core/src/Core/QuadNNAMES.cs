/*
 * Returns the session NativeFiles handler's NNAMES result; ⎕NNAMES takes no arguments.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NNAMES, "CodeBy: Alex", "Done")]
    internal static Aval NNAMES(Apl apl) {
        return apl.NativeFiles.NNAMES();
    }
}
