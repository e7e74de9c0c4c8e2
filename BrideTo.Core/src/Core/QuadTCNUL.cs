/*
 * Returns the constant MC.MCQTCNUL through Aval.Const, rather than building a byte value from a
 * literal as the sibling functions do.
 */
namespace BrideTo.Core
{
    using System.Diagnostics.CodeAnalysis;

    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.TCNUL, "CodeBy: Sam",
                            "CheckBy: Chris",
                           "Done")]
        internal static Aval TCNUL(Apl apl)
        {
            return Aval.Const(MC.MCQTCNUL);
        }
    }
}
