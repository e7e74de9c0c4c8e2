/*
 * ⎕CFFLUSH sends only its right argument to ColossalFiles, which does the work and produces the
 * value returned here unchanged.
 */
using BrideTo.Data;
using aMC = BrideTo.Data.MC;
using System.Diagnostics.CodeAnalysis;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [ExcludeFromCodeCoverage]
        [DevStatus(Q.CFFLUSH, "CodeBy: Morgan",
        "Done", "TestBy: Morgan")]
        internal static Aval CFFLUSH(Apl apl, Aval left, Aval right)
        {
            return apl.ColossalFiles.CFFLUSH(right);
         }
    }
}
