/*
 * Passes ⎕NLOCK's left and right arguments to NativeFiles.NLOCK and returns its result.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NLOCK, "CodeBy: Alex", "Done", "TestBy: Alex")]
    internal static Aval NLOCK(Apl apl, Aval avLeft, Aval avRight) {
        return apl.NativeFiles.NLOCK(avLeft, avRight);
    }
}
