/*
 * Reads and assigns ⎕HT: the niladic form returns apl.QuadHT, and the other overload stores its
 * right argument there unchanged.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.HT, "CodeBy: Sam", "Done", dateOfCode: 8)]
        internal static Aval HT(Apl apl)
        {
            return apl.QuadHT;
        }
        internal static void HT(Apl apl, Aval right)
        {
            apl.QuadHT = right;
        }
    }
}
