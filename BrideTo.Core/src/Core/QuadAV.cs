/*
 * Returns the constant value that Aval.Const provides for MC_QUAD_AV, taking no argument and
 * checking nothing.
 */
using BrideTo.Data;
using aMC = BrideTo.Data.MC;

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
