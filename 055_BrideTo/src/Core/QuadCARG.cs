using BrideTo.Data;
using DevStatus = BrideTo.Data.Parse.DevStatus;
using aMC = BrideTo.Data.MC;
using Q = BrideTo.Data.Parse.QuadName;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.CARG, "CodeBy: Morgan",
            "Done")]
        internal static Aval CARG(Apl apl)
        {
            return apl.CseObject.CArg;
        }
    }
}
