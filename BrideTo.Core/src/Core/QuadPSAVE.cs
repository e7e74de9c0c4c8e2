/*
 * Hands its arguments to QuadSave, tagged with Q.PSAVE, and returns that result.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.PSAVE, "CodeBy: Alden", "Done", "Need to resolve some **FIXME** item(s)")]
        internal static Aval PSAVE(Apl apl, Aval left, Aval right)
        {
            return QuadSave(apl, left, right, Q.PSAVE);
        }
    }
}
