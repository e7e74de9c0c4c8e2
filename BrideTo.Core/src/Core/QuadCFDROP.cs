/*
 * ⎕CFDROP gives ColossalFiles only its right argument; all validation and file work happen there,
 * and that result is returned as it is.
 */
using BrideTo.Data;
using System.Diagnostics.CodeAnalysis;
using aMC = BrideTo.Data.MC;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [ExcludeFromCodeCoverage]
        [DevStatus(Q.CFDROP, "CodeBy: Riley",
        "Done", "Implemented as APL32 proxy that needs to be ported to APL64")]
        internal static Aval CFDROP(Apl apl, Aval left, Aval right)
        {
            return apl.ColossalFiles.CFDROP(right);
        }
    }
}
