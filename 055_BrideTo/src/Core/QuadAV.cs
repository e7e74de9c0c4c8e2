using BrideTo.Data;
using DevStatus = BrideTo.Data.Parse.DevStatus;
using aMC = BrideTo.Data.MC;
using Q = BrideTo.Data.Parse.QuadName;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.AV, "CodeBy: Riley",
            "Done", "CheckBy: Morgan", "TestBy: Casey")]
        internal static Aval AV(Apl apl)
        {
            return Aval.Const(aMC.MC_QUAD_AV);
        }
    }
}
