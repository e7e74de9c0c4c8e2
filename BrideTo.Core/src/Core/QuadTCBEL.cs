/*
 * Returns the byte scalar 7, built directly from a literal on each call.
 */
namespace BrideTo.Core
{
    using System.Diagnostics.CodeAnalysis;

    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.TCBEL, "CodeBy: Sam",
                            "Done")]
        internal static Aval TCBEL(Apl apl)
        {
            return new Aval((byte)7);
        }
    }
}
