using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    /// <summary>
    /// Symbol Check: XNWREDGL - Generalized n-wise reduction loop
    /// </summary>
    [DevStatus(X.XNWREDGL, "CodeBy: Jordan", "Done")]
    internal class XNWREDGL : JumpBase
    {
        internal XNWREDGL() { }

        /// <summary>
        /// Runs one step of the n-wise reduction loop.
        /// </summary>
        internal override void Exec(Apl apl)
        {
            // The loop state and the jump back are handled in the interpreter, not here.
            apl.XNWREDGL();
        }

        public override string ToString()
        {
            return $"XNWREDGL({JumpOffset}) : Generalized N-Wise Reduction Loop";
        }

        internal override X X => X.XNWREDGL;
    }
}
