/*
 * Rejects every use of ⎕MSELF by throwing DeprecatedFeature; nothing else runs.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.MSELF, "CodeBy: Chris", "Done", "CheckBy: Alex", "TestBy: Alex")]
    internal static Aval MSELF(Apl apl) {
        throw new DeprecatedFeature("⎕MSELF");
    } //.MSELF
}
