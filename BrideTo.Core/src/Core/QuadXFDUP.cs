using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// QuadXFDUP provides xquad duplicate functionality.
    /// </summary>
    internal partial class Quad
    {
        /// <summary>
        /// Duplicate is passed to the legacy file system without changes.
        /// </summary>
        [DevStatus(Q.XFDUP, "CodeBy: Drew", "Done")]
        internal static Aval XFDUP(Apl apl, Aval left, Aval right)
        {
            return apl.LegacyFiles.XFDUP(left, right);
        }
    }
}
