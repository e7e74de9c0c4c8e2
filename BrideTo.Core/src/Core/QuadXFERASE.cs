using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// QuadXFERASE provides xquad erase functionality.
    /// </summary>
    internal partial class Quad
    {
        /// <summary>
        /// Erase is passed to the legacy file system without changes.
        /// </summary>
        [DevStatus(Q.XFERASE, "CodeBy: Drew", "Done")]
        internal static Aval XFERASE(Apl apl, Aval left, Aval right)
        {
            return apl.LegacyFiles.XFERASE(left, right);
        }
    }
}
