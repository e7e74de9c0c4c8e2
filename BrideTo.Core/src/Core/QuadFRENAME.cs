/*
 * Exposes ⎕FRENAME by passing both arguments unchanged to apl.LegacyFiles.FRENAME and returning
 * its result.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.FRENAME, "CodeBy: Sam", "Done", dateOfCode: 8)]
        internal static Aval FRENAME(Apl apl, Aval left, Aval right)
        {
            return apl.LegacyFiles.FRENAME(left, right);
        }
    }
}
