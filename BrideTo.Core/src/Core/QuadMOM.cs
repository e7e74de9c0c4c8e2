/*
 * Keeps ⎕MOM callable but always rejects it by throwing DeprecatedFeature with the name ⎕MOM.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.MOM, "CodeBy: Chris", "Done", "CheckBy: Alex", "TestBy: Alex")]
    internal static Aval MOM(Apl apl, Aval left, Aval right) {
        throw new DeprecatedFeature("⎕MOM");
    } //.MOM
}
