/*
 * Hands ⎕NFE's arguments, along with the session, to NfeObject.QdNfe and returns its result.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NFE, "CodeBy: Sam", "Done")]
    internal static Aval NFE(Apl apl, Aval left, Aval right) {
        return apl.NfeObject.QdNfe(apl, left, right);
    } // NFE
}
