/*
 * Exposes ⎕FSTIE by passing both arguments unchanged to apl.LegacyFiles.FSTIE and returning its
 * result.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.FSTIE, "CodeBy: Sam", "Done", dateOfCode: 8)]
        internal static Aval FSTIE(Apl apl, Aval left, Aval right)
        {
            return apl.LegacyFiles.FSTIE(left, right);
        }
    }
}
