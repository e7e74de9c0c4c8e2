/*
 * Returns ⎕XFNUMS directly from the interpreter's LegacyFiles component; it takes no argument.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.XFNUMS, "CodeBy: Drew", "Done")]
        internal static Aval XFNUMS(Apl apl)
        {
            return apl.LegacyFiles.XFNUMS();
        }
    }
}
