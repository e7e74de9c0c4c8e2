/*
 * Forwards both ⎕XFRENAME arguments unchanged to LegacyFiles.XFRENAME and returns its result.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.XFRENAME, "CodeBy: Drew", "Done")]
        internal static Aval XFRENAME(Apl apl, Aval left, Aval right)
        {
            return apl.LegacyFiles.XFRENAME(left, right);
        }
    }
}
