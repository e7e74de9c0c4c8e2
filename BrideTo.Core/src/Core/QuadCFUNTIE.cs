/*
 * Relays ⎕CFUNTIE to the interpreter's ColossalFiles object after an optional debug trace of both
 * arguments under Apl.CfsCfsDebug. Only the right argument reaches ColossalFiles; the left
 * argument is traced and otherwise ignored.
 */
using BrideTo.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [ExcludeFromCodeCoverage]
        [DevStatus(Q.CFUNTIE, "CodeBy: Avery", "Done", "Implemented as APL32 proxy that needs to be ported to APL64", null, null, null, null, null, null)]
        internal static Aval CFUNTIE(Apl apl, Aval left, Aval right)
        {
            // Get debugger attention.
            Debug.WriteLineIf(Apl.CfsCfsDebug, $"CfsCfsDebug Quad.CFUNTIE: left {(left == null ? "null" : Qf.Format(left))} right {(right == null ? "null" : Qf.Format(right))}");

            return apl.ColossalFiles.CFUNTIE(right);
        }
    }
}
