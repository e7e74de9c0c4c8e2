/*
 * Forwards ⎕NCREATE's left and right arguments to NativeFiles.NCREATE and returns whatever it
 * gives back.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NCREATE, "CodeBy: Alex", "Done")]
    internal static Aval NCREATE(Apl apl, Aval left, Aval right) {
        return apl.NativeFiles.NCREATE(left, right);
    }
}
