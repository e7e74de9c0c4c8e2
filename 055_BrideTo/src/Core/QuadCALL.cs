using BrideTo.Data;
using DevStatus = BrideTo.Data.Parse.DevStatus;
using aMC = BrideTo.Data.MC;
using Q = BrideTo.Data.Parse.QuadName;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.CALL, "CodeBy: Riley",
        "Done", "TestBy: Alex", "CheckBy: Alex")]
        internal static Aval CALL(Apl apl, Aval avLeft, Aval avRight)
        {
            throw new DeprecatedFeature("⎕CALL");
        }
    }
}
