/*
 * Returns the byte scalar 0x7F (127), built directly from a literal on each call.
 */
namespace BrideTo.Core
{
    using System.Diagnostics.CodeAnalysis;

    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.TCDEL, "CodeBy: Sam",
                            "Done")]
        internal static Aval TCDEL(Apl apl)
        {
            return new Aval((byte)0x7F);
        }
    }
}
