/*
 * ⎕FNAMES takes no arguments and returns whatever the session's LegacyFiles.FNAMES produces.
 */
using BrideTo.Data;

namespace BrideTo.Core;

partial class Quad
{
    #region ⎕FNAMES
    [DevStatus(Q.FNAMES, "CodeBy: Alex", "Done")]
    internal static Aval FNAMES(Apl apl) { return apl.LegacyFiles.FNAMES(); }  // QuadFNames
    #endregion ⎕FNAMES
}
