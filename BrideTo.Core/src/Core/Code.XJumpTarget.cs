using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    /// <summary>
    /// Symbol Check: XJumpTarget - Placeholder instruction used as a stable jump target for inner-statement control
    /// flow (conditionals/branches).
    /// </summary>
    [DevStatus(X.XJumpTarget, "CodeBy: Jordan", "Done")]
    internal class XJumpTarget : Code
    {
        /// <summary>
        /// This instruction has no state. It exists so that branches have a fixed instruction to
        /// land on.
        /// </summary>
        internal XJumpTarget() { }

        /// <summary>
        /// Executes a no-op.
        /// </summary>
        /// <param name="apl">Running interpreter.</param>
        internal override void Exec(Apl apl)
        {
            // Placeholder intentionally executes as no-op.
        }

        public override string ToString()
        {
            return "XJumpTarget : Fixup placeholder for inner-statement branching";
        }

        internal override X X => X.XJumpTarget;
    }
}
