/*
 * Returns ⎕WSTS as the workspace timestamp's seconds after the fixed base date in the code, passed
 * through AplTime.Epoch to form the result.
 */
using System;
using BrideTo.Data;
using BrideTo.Files;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [DevStatus(Q.WSTS, "CodeBy: Drew", "Done", "TestBy: Casey")]
        internal static Aval WSTS(Apl apl)
        {
            double ts = (apl.WsTs - new DateTime(1980, 1, 1)).TotalSeconds;
            return new Aval(AplTime.Epoch(ts));
        }
    }
}
