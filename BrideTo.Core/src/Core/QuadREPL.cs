/*
 * Quad replicate, handed to Prim's replicate/expand code along the last coordinate or along a
 * given axis, with false as the final flag in both forms.
 */
namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.REPL, "CodeBy: Dana", "Done")]
        internal static Aval REPL(Apl apl, Aval avLeft, Aval avRight)
        {
            return Prim.ReplicateExpand(apl, avLeft, avRight, Prim.LastCoordinate(avRight), false);
        }
        
        internal static Aval REPL(Apl apl, Aval avLeft, Aval avRight, Aval avAxis)
        {
            return Prim.ReplicateExpandWithAxis(apl, avLeft, avRight, avAxis, false);
        }
        
    }
}
