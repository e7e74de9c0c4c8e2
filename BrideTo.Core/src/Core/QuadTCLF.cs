/*
 * Returns the constant MC.MCQTCLF through Aval.Const, rather than building a byte value from a
 * literal as the sibling functions do.
 */
namespace BrideTo.Core
{
    using System.Diagnostics.CodeAnalysis;

    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.TCLF, "CodeBy: Sam",
                           "CheckBy: Chris",
                           "Done")]
        internal static Aval TCLF(Apl apl)
        {
            return Aval.Const(MC.MCQTCLF);
        }
    }
}
