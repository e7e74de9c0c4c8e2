/*
 * Forwards both arguments to the four-parameter PENCLOSE overload, passing null as the fourth.
 */
using BrideTo.Data;

namespace BrideTo.Core {
    partial class Quad {

        [DevStatus(Q.PENCLOSE, "CodeBy: Max", "Done", null, null, null, null, null, null, null, 9)]
        internal static Aval PENCLOSE(Apl apl, Aval left, Aval right) {
            return PENCLOSE(apl,left,right,null);
        }
    }
}
