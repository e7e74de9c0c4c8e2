/*
 * Relays ⎕CFSTIE to the interpreter's ColossalFiles object, passing both arguments through
 * unchanged and returning its result. When Apl.CfsCfsDebug is set, both arguments are first
 * written to debug output, with an absent left argument shown as "null".
 */
using BrideTo.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [ExcludeFromCodeCoverage]
        [DevStatus(Q.CFSTIE, "CodeBy: Avery", "Done", "Implemented as APL32 proxy that needs to be ported to APL64", null, null, null, null, null, null)]
        internal static Aval CFSTIE(Apl apl, Aval left, Aval right)
        {
            // Get debugger attention.
            Debug.WriteLineIf(Apl.CfsCfsDebug, $"CfsCfsDebug Quad.CFSTIE: left {(left == null ? "null" : Qf.Format(left))} right {(right == null ? "null" : Qf.Format(right))}");

            return apl.ColossalFiles.CFSTIE(left, right);
        }
    }
}
