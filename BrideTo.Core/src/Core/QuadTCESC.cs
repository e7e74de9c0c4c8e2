/*
 * Returns the byte scalar 0x1B (27), built directly from a literal on each call.
 */
namespace BrideTo.Core
{
    using System.Diagnostics.CodeAnalysis;

    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.TCESC, "CodeBy: Sam",
                            "Done")]
        internal static Aval TCESC(Apl apl)
        {
            return new Aval((byte)0x1B);
        }
    }
}
