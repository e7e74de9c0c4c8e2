/*
 * ⎕CFSIZE gives only its right argument to the ColossalFiles object, which validates it, works out
 * the result and returns it unchanged.
 */
using BrideTo.Data;
using aMC = BrideTo.Data.MC;
using System.Diagnostics.CodeAnalysis;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [ExcludeFromCodeCoverage]
        [DevStatus(Q.CFSIZE, "CodeBy: Riley",
        "Done", "Implemented as APL32 proxy that needs to be ported to APL64")]
        internal static Aval CFSIZE(Apl apl, Aval left, Aval right)
        {
            return apl.ColossalFiles.CFSIZE(right);
        }
    }
}
