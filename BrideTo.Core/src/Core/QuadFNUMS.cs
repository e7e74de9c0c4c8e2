/*
 * Exposes ⎕FNUMS by returning whatever apl.LegacyFiles.FNUMS produces, with no argument handling
 * here.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.FNUMS, "CodeBy: Sam", "Done", dateOfCode: 8)]
        internal static Aval FNUMS(Apl apl)
        {
            return apl.LegacyFiles.FNUMS();
        }
    }
}
