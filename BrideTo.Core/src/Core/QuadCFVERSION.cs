/*
 * Niladic ⎕CFVERSION returns whatever the interpreter's ColossalFiles object reports from
 * CFVERSION, with no argument checks and no debug trace.
 */
using BrideTo.Data;
using System.Diagnostics.CodeAnalysis;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [ExcludeFromCodeCoverage]
        [DevStatus(Q.CFVERSION, "CodeBy: Avery", "Done", "Implemented as APL32 proxy that needs to be ported to APL64", null, null, null, null, null, null)]
        internal static Aval CFVERSION(Apl apl)
        {
            return apl.ColossalFiles.CFVERSION();
        }
    }
}
