/*
 * Exposes ⎕FSIZE by passing both arguments unchanged to apl.LegacyFiles.FSIZE and returning its
 * result.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.FSIZE, "CodeBy: Sam", "Done", dateOfCode: 9)]
        internal static Aval FSIZE(Apl apl, Aval left, Aval right)
        {
            return apl.LegacyFiles.FSIZE(left, right);
        }
    }
}
