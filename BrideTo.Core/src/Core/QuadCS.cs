/*
 * Builds a CharRepr of the right argument, passing the CharScalarAsCharVectInCmCnCvDefFx
 * system-state setting, and returns its VectorRepr for the left argument.
 */
using static BrideTo.Core.Q;

using BrideTo.Data;
using BrideTo.Base;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus
        (
            Q.CS,
            "CodeBy: Sam",
            "Done",
            null, null, null, null, null, null, null
        )]
        static internal Aval CS(Apl apl, Aval avLeft, Aval avRight)
        {
            CharRepr charRepr = new CharRepr(avRight, apl.aplSysState.CharScalarAsCharVectInCmCnCvDefFx);
            return charRepr.VectorRepr(avLeft);
        }
    }
}
