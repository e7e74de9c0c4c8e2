/*
 * Closes each pass of a :FOREACH loop. After checking that the top frame is a SiFrameForEach at
 * the expected depth, it calls that frame's OnFor again. A false result leaves the current code
 * unchanged. A true result ends the loop by popping the frame and jumping to codeFalse, which
 * FixupFalse must set to an XLeader.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSFOREACHEND, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 5)]
    internal class XCSFOREACHEND : Code
    {
        private        Code        codeFalse    = null;

        internal XCSFOREACHEND()
        {
        }

        internal override void Exec(Apl apl)
        {
            apl.Si.CheckFrameDepth("XCSFOREACHEND", 0);
            apl.Si.CheckFrameType("XCSFOREACHEND", typeof(SiFrameForEach));
            // The cast relies on the CheckFrameType call above to establish the type of the top
            // frame.
            if (((SiFrameForEach)apl.Si.SiFrame).OnFor(apl))
            {
                apl.Si.PopFrame();
                System.Diagnostics.Debug.Assert(codeFalse is XLeader);
                apl.CurrCode = codeFalse;
            }
        }
        public override string ToString() => $"XCSFOREACHEND : End of :FOREACH loop";
        internal override X X                            => X.XCSFOREACHEND;
        internal override bool IsPersist                         => true;

        /// <summary>
        /// Only an XLeader is accepted as the exit target, matching the assertion made in Exec
        /// before the jump.
        /// </summary>
        internal override void FixupFalse(Code target)
        {
            System.Diagnostics.Debug.Assert(target is XLeader);
            codeFalse = target;
        }
        internal override Code GetFalse() => codeFalse;
    }
}
