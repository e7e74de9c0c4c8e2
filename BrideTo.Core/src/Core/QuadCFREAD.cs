/*
 * ⎕CFREAD hands only its right argument to ColossalFiles; that object checks it, reads the file
 * and returns the value passed back here.
 */
using BrideTo.Data;
using BrideTo.Files;
using System.Diagnostics.CodeAnalysis;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [ExcludeFromCodeCoverage]
        [DevStatus(Q.CFREAD, "CodeBy: Riley",
        "Done", "Implemented as APL32 proxy that needs to be ported to APL64")]
        internal static Aval CFREAD(Apl apl, Aval left, Aval right)
        {
            return apl.ColossalFiles.CFREAD(right);
        }
    }
}
