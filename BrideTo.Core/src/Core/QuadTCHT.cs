/*
 * Returns the byte scalar 9, built directly from a literal on each call.
 */
namespace BrideTo.Core
{
    using System.Diagnostics.CodeAnalysis;

    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.TCHT, "CodeBy: Sam",
                           "Done")]
        internal static Aval TCHT(Apl apl)
        {
            return new Aval((byte)9);
        }
    }
}
