/*
 * ⎕CARG takes no arguments and returns the CArg value held by the interpreter's CseTools object.
 */
using BrideTo.Data;
using aMC = BrideTo.Data.MC;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.CARG, "CodeBy: Morgan",
            "Done")]
        internal static Aval CARG(Apl apl)
        {
            return apl.CseTools.CArg;
        }
    }
}
