/*
 * Exposes ⎕FRDCI by passing both arguments unchanged to apl.LegacyFiles.FRDCI and returning its
 * result.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.FRDCI, "CodeBy: Sam", "Done", dateOfCode: 8)]
        internal static Aval FRDCI(Apl apl, Aval left, Aval right)
        {
            return apl.LegacyFiles.FRDCI(left, right);
        }
    }
}
