using BrideTo.Data;
using BrideTo.Files;

namespace BrideTo.Core
{
    /// <summary>
    /// QuadWSLIB class.
    /// </summary>
    internal partial class Quad
    {
        /// <summary>
        /// Return the workspace library listing.
        /// </summary>
        /// <param name="apl">⍺</param>
        [DevStatus(Q.WSLIB, "CodeBy: Drew", "Done")]
        internal static Aval WSLIB(Apl apl, Aval left, Aval right)
        {
            // Workspace listing goes through the legacy file library listing, with 'w' selecting
            // workspaces; the left argument is not used.
            return apl.LegacyFiles.FLIB(right, 'w');
        }
    }
}
