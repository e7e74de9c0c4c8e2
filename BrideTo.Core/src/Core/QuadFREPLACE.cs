/*
 * Exposes ⎕FREPLACE by passing both arguments unchanged to apl.LegacyFiles.FREPLACE and returning
 * whatever it returns.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.FREPLACE, "CodeBy: Sam", "Done", dateOfCode: 8)]
        internal static Aval FREPLACE(Apl apl, Aval left, Aval right)
        {
            return apl.LegacyFiles.FREPLACE(left, right);
        }
    }
}
