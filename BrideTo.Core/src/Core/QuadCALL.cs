/*
 * ⎕CALL is no longer supported: any call, whatever its arguments, raises a DeprecatedFeature error
 * naming ⎕CALL.
 */
using BrideTo.Data;
using aMC = BrideTo.Data.MC;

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
