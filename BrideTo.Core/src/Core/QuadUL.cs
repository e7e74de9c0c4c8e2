/*
 * Always returns the integer scalar 1, regardless of interpreter state.
 */
using BrideTo.Data;

using OldAval = BrideTo.Data.Aval;

namespace BrideTo.Core;

internal partial class Quad
{
    [DevStatus(Q.UL, "CodeBy: Lee", "Done")]
    internal static Aval UL(Apl apl)
    {
        return new Aval(1);
    }
}
