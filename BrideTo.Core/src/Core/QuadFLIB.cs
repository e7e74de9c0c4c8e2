/*
 * ⎕FLIB forwards only the right argument, plus the 'f' code, to the session's LegacyFiles.FLIB.
 */
using BrideTo.Data;

namespace BrideTo.Core;

partial class Quad
{
    #region ⎕FLIB
    [DevStatus(Q.FLIB, "CodeBy: Alex", "Done")]
    internal static Aval FLIB(Apl apl, Aval left, Aval right) { return apl.LegacyFiles.FLIB(right, 'f'); }
    #endregion ⎕FLIB
}
