/*
 * Forwards ⎕NRENAME's arguments to NativeFiles.NRENAME and returns its result unchanged.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NRENAME, "CodeBy: Alex", "Done")]   
    internal static Aval NRENAME(Apl apl, Aval left, Aval right) {
        return apl.NativeFiles.NRENAME(left, right);
    }
}
