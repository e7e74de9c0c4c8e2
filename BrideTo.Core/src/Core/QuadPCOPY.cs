/*
 * Runs the shared QuadCopy routine with the Q.PCOPY selector and wraps what it returns in a new
 * Aval.
 */
using BrideTo.Data;

namespace BrideTo.Core {
    partial class Quad {

        [DevStatus(Q.PCOPY, "CodeBy: Max", "Done", "TestBy: Sam", null, null, null, null, null, null, 8)]
        internal static Aval PCOPY(Apl apl, Aval left, Aval right) {
            return new Aval(QuadCopy(apl, left, right, Q.PCOPY));
        }
    }
}
