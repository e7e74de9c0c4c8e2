/*
 * Passes both ⎕NFLUSH arguments straight to NativeFiles.NFLUSH and returns its result without
 * further checks.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    // ⎕NFLUSH  -- Enforce disk commitment

    [DevStatus(Q.NFLUSH, "CodeBy: Alex", "Done", "TestBy: Alex")]
    internal static Aval NFLUSH(Apl apl, Aval avLeft, Aval avRight) {

        return apl.NativeFiles.NFLUSH(avLeft, avRight);
    } // end NFLUSH
}
