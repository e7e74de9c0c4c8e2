/*
 * Forwards ⎕NSIZE's left and right arguments to NativeFiles.NSIZE and returns its result, with no
 * checks here.
 */
using BrideTo.Data;
using BrideTo.Core;

namespace BrideTo.Core;

internal partial class Quad {

    /// <summary>
    /// quad nsize
    /// </summary>
    [DevStatus(Q.NSIZE, "CodeBy: Alex", "Done")]
    internal static Aval NSIZE(Apl apl, Aval left, Aval right) {
        return apl.NativeFiles.NSIZE(left, right);
    } // NSIZE
}
