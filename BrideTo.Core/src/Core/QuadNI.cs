/*
 * Runs ⎕NI through the APL32 host returned by StartA32, passing right before left, after pushing a
 * callout reason inside a SiRestore scope.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NI, "CodeBy: Alex", "Done", "Implemented as APL32 proxy that needs to be ported to APL64")]
    internal static Aval NI(Apl apl, Aval left, Aval right) {
        using (new SiRestore(apl)) {
            apl.PushWout(Apl32CalloutReason);
            return apl.StartA32().QuadCall(Q32.QNI, right, left);
        }
    }
}
