/*
 * Implements a two-way conditional jump. Exec tests the top value on the stack, sets CurrCode to
 * the true or the false target, and then frees that value. SetJumpTarget fills the two targets by
 * index, storing each target's Leader and its offset; the offsets only feed ToString.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSJTF, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 8)]
    internal class XCSJTF : Code
    {
        private Code   _trueTarget;
        private int    _trueOffset;
        private Code   _falseTarget;
        private int    _falseOffset;

        internal XCSJTF()
        {
        }

        internal override void Exec(Apl apl)
        {
            // Peek leaves the value on the stack during the test. PopFree removes and frees it
            // only after the branch is chosen, so either path drops exactly one value.
            Aval arg = apl.Peek();
            if (arg.IsConditionTrue())
            {
                System.Diagnostics.Debug.Assert(_trueTarget is XLeader);
                apl.CurrCode = _trueTarget;
            }
            else
            {
                System.Diagnostics.Debug.Assert(_falseTarget is XLeader);
                apl.CurrCode = _falseTarget;
            }

            apl.PopFree();
        }

        public override string ToString() => $"XCSJTF({_trueOffset}/{_falseOffset}) : ICS Jump True/False";

        internal override void SetJumpTarget(Code target, int offset, int index)
        {
            System.Diagnostics.Debug.Assert(target != null);
            System.Diagnostics.Debug.Assert(index == 1  ||  index == 0);
            // Index 1 sets the true branch and index 0 the false branch. For example, offsets 3
            // and 9 print as XCSJTF(3/9).
            if (index == 1)
            {
                _trueTarget = target.Leader;
                _trueOffset = offset;
            }
            else
            {
                _falseTarget = target.Leader;
                _falseOffset = offset;
            }
        }
        internal override X X => X.XCSJTF;
    }
}
