/*
 * Closes each pass of a :FOR loop by calling OnFor again on the SiFrameFor at the top of apl.Si.
 * When OnFor returns true, the frame is popped and control jumps to the XLeader stored by
 * FixupFalse. Otherwise execution continues with the current code.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSFOREND, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 5)]
    internal class XCSFOREND : Code
    {
        internal override void Exec(Apl apl)
        {
            // The frame type is checked before the depth here; the cast on the next test depends
            // on this type check.
            apl.Si.CheckFrameType("XCSFOREND", typeof(SiFrameFor));
            apl.Si.CheckFrameDepth("XCSFOREND", 0);
            if (((SiFrameFor)apl.Si.SiFrame).OnFor(apl))
            {
                apl.Si.PopFrame();
                System.Diagnostics.Debug.Assert(codeFalse is XLeader);
                apl.CurrCode = codeFalse;
            }
        }

        private        Code        codeFalse    = null;
        internal override void FixupFalse(Code target)
        {
            System.Diagnostics.Debug.Assert(target is XLeader);
            codeFalse = target;
        }
        internal override Code GetFalse() => codeFalse;

        public override string ToString() => $"XCSFOREND : End of :FOR loop";
        internal override X X           => X.XCSFOREND;
        internal override bool IsPersist        => true;

    }
}
