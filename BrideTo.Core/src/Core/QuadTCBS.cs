/*
 * Returns the byte scalar 8, built directly from a literal on each call.
 */
namespace BrideTo.Core
{
    using System.Diagnostics.CodeAnalysis;

    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.TCBS, "CodeBy: Sam",
                           "Done")]
        internal static Aval TCBS(Apl apl)
        {
            return new Aval((byte)8);
        }
    }
}
