using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// QuadXFSTIE provides xquad tie functionality.
    /// </summary>
    internal partial class Quad
    {
        /// <summary>
        /// Shared tie is handled entirely by LegacyFiles.
        /// </summary>
        [DevStatus(Q.XFSTIE, "CodeBy: Drew", "Done")]
        internal static Aval XFSTIE(Apl apl, Aval left, Aval right)
        {
            return apl.LegacyFiles.XFSTIE(left, right);
        }
    }
}
