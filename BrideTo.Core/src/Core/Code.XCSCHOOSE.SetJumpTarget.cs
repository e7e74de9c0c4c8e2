/*
 * Records one branch target of a multi-way choice xcode: SetJumpTarget stores the target's
 * UnLeader and its offset at the given case index.
 */
namespace BrideTo.Core;

internal partial class Code
{
    internal partial class XCSCHOOSE : Code
    {
        internal override void SetJumpTarget(Code target, int offset, int index)
        {
            System.Diagnostics.Debug.Assert(target != null);
            // The assertion admits index equal to _cases, so _targets and _offsets must each hold
            // _cases + 1 entries.
            System.Diagnostics.Debug.Assert(index >= 0  &&  index <= _cases);
            _targets[index] = target.UnLeader;
            _offsets[index] = offset;
        }

        internal override X X => X.XCSCHOOSE;
    }
}
