/*
 * Implements ⎕CRLPC as Qcrl with the flag false, so only the line's trailing comment beginning ⍝∇
 * is returned.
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
            Q.CRLPC,
            "CodeBy: Sam",
            "Done",
            null, null, null, null, null, null, null
        )]
        static internal Aval CRLPC(Apl apl, Aval left, Aval right)
        {
            return Qcrl(apl, left, right, false);
        }
    }
}
