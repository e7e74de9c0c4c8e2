/*
 * Returns MC.MCONE when GetCallingValence(apl.Si) is 2, and MC.MCZERO otherwise.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.DYADIC, "CodeBy: Lee", "Done")]
        internal static Aval DYADIC(Apl apl)
        {
            return Aval.Const(GetCallingValence(apl.Si) == 2 ? MC.MCONE : MC.MCZERO);
        }
    }
}
