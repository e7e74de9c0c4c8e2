/*
 * ⎕CFRDCI forwards both arguments together with the current index origin ⎕IO to ColossalFiles,
 * which does the read and supplies the result.
 */
using BrideTo.Data;
using aMC = BrideTo.Data.MC;
using System.Diagnostics.CodeAnalysis;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [ExcludeFromCodeCoverage]
        [DevStatus(Q.CFRDCI, "CodeBy: Riley",
        "Done", "Implemented as APL32 proxy that needs to be ported to APL64")]
        internal static Aval CFRDCI(Apl apl, Aval left, Aval right)
        {
            return apl.ColossalFiles.CFRDCI(left, right, apl.QuadIO);
        }
    }
}
