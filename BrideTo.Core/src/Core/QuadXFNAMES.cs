/*
 * Returns ⎕XFNAMES by forwarding directly to the interpreter's LegacyFiles component.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.XFNAMES, "CodeBy: Drew", "Done")]
        internal static Aval XFNAMES(Apl apl)
        {
            return apl.LegacyFiles.XFNAMES();
        }
    }
}
