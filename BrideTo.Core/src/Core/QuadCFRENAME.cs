/*
 * ⎕CFRENAME passes both arguments unchanged to ColossalFiles, which validates them, performs the
 * rename and supplies the result returned here.
 */
using BrideTo.Data;
using aMC = BrideTo.Data.MC;
using System.Diagnostics.CodeAnalysis;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [ExcludeFromCodeCoverage]
        [DevStatus(Q.CFRENAME, "CodeBy: Riley",
        "Done", "Implemented as APL32 proxy that needs to be ported to APL64")]
        internal static Aval CFRENAME(Apl apl, Aval left, Aval right)
        {
            return apl.ColossalFiles.CFRENAME(left, right);
        }
    }
}
