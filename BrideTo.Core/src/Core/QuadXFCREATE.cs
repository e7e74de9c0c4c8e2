using AlbeTix.Core.Interfaces;
using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// QuadXCREATE provides xquad create functionality.
    /// </summary>
    internal partial class Quad
    {
        /// <param name="apl">⍺</param>
        /// <param name="left">z</param>
        /// <param name="right">⍵</param>
        [DevStatus(Q.XFCREATE, "CodeBy: Drew", "Done")]
        internal static Aval XFCREATE(Apl apl, Aval left, Aval right)
        {
            // Creation is handled entirely by the legacy file system, including argument checks.
            return apl.LegacyFiles.XFCREATE(left, right);
        }
    }
}
