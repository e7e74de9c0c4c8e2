/*
 * Returns the byte scalar 12, built directly from a literal on each call.
 */
namespace BrideTo.Core
{
    using System.Diagnostics.CodeAnalysis;

    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.TCFF, "CodeBy: Sam",
                           "Done")]
        internal static Aval TCFF(Apl apl)
        {
            return new Aval((byte)12);
        }
    }
}
