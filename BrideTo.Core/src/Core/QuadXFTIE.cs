using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// QuadXFTIE provides xquad tie functionality.
    /// </summary>
    internal partial class Quad
    {
        /// <summary>
        /// Exclusive tie is handled entirely by LegacyFiles.
        /// </summary>
        [DevStatus(Q.XFTIE, "CodeBy: Drew", "Done")]
        internal static Aval XFTIE(Apl apl, Aval left, Aval right)
        {
            return apl.LegacyFiles.XFTIE(left, right);
        }
    }
}
