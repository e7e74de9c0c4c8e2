/*
 * Exposes ⎕FREAD by passing both arguments unchanged to apl.LegacyFiles.FREAD and returning its
 * result.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.FREAD, "CodeBy: Sam", "Done", dateOfCode: 9)]
        internal static Aval FREAD(Apl apl, Aval left, Aval right)
        {
            return apl.LegacyFiles.FREAD(left, right);
        }
    }
}
