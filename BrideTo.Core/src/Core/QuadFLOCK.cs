/*
 * ⎕FLOCK hands both arguments unchanged to the session's LegacyFiles.FLOCK and returns its result.
 */
using BrideTo.Data;

namespace BrideTo.Core;

partial class Quad
{
    #region ⎕FLOCK
    [DevStatus(Q.FLOCK, "CodeBy: Alex", "Done", "TestBy: Alex")]
    internal static Aval FLOCK(Apl apl, Aval avLeft, Aval avRight) { return apl.LegacyFiles.FLOCK(avLeft, avRight); }
    #endregion ⎕FLOCK
}
