/*
 * Forwards ⎕NREPLACE's left and right arguments to NativeFiles.NREPLACE and returns its result
 * unchanged.
 */
using BrideTo.Data;
using BrideTo.Base;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NREPLACE, "CodeBy: Alex", "Done")]
    internal static Aval NREPLACE(Apl apl, Aval left, Aval right) {
        return apl.NativeFiles.NREPLACE(left, right);
    }
}
