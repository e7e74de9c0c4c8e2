/*
 * Exposes ⎕FRESIZE by passing both arguments unchanged to apl.LegacyFiles.FRESIZE and returning
 * its result.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.FRESIZE, "CodeBy: Sam", "Done", dateOfCode: 8)]
        internal static Aval FRESIZE(Apl apl, Aval left, Aval right)
        {
            return apl.LegacyFiles.FRESIZE(left, right);
        }
    }
}
