/*
 * Performs an unconditional jump. SetJumpTarget stores the target's Leader and an offset, and Exec
 * makes that Leader the current code without touching the value stack.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSJUMP, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 8)]
    internal class XCSJUMP : Code
    {
        private Code   _jumpTarget;
        private int    _jumpOffset;

        internal XCSJUMP()
        {
        }

        internal override void Exec(Apl apl)
        {
            System.Diagnostics.Debug.Assert(_jumpTarget is XLeader);
            apl.CurrCode = _jumpTarget;
        }

        public override string ToString() => $"XCSJUMP({_jumpOffset}) : ICS Jump";

        internal override void SetJumpTarget(Code target, int offset)
        {
            System.Diagnostics.Debug.Assert(target != null);
            _jumpTarget = target.Leader;
            // The offset is kept only for display; for example, 12 prints as XCSJUMP(12).
            _jumpOffset = offset;
        }
        internal override X X => X.XCSJUMP;
    }
}
