/*
 * ⎕CFLOCK sends the right argument alone to ColossalFiles; the locking work and the returned value
 * both come from that object.
 */
using BrideTo.Data;
using aMC = BrideTo.Data.MC;
using System.Diagnostics.CodeAnalysis;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [ExcludeFromCodeCoverage]
        [DevStatus(Q.CFLOCK, "CodeBy: Morgan",
        "Done", "TestBy: Morgan")]
        internal static Aval CFLOCK(Apl apl, Aval left, Aval right)
        {
            return apl.ColossalFiles.CFLOCK(right);
        }
    }
}
