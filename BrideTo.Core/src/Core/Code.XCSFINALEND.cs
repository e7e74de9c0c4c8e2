/*
 * Closes a finalizer block. It requires the top frame to be the SiFrameFinal pushed by XCSFINAL,
 * pops that frame, and then runs its OnEnd.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSFINALEND, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 7)]
    internal class XCSFINALEND : Code
    {
        internal XCSFINALEND()
        {
        }

        internal override void Exec(Apl apl)
        {
            apl.Si.CheckFrameDepth("XCSFINALEND", 0);
            // Any other top frame means the start and end of the block are out of step, which is
            // reported as a SequenceError.
            if (apl.Si.SiFrame is SiFrameFinal frame)
            {
                // The frame is popped before OnEnd runs, so OnEnd sees the frame stack without it.
                apl.Si.PopFrame();
                frame.OnEnd(apl);
            }
            else
            {
                throw new SequenceError("");
            }
        }
        internal override bool IsPersist => true;
        public override string ToString() => "XCSFINALEND";
        internal override X X          => X.XCSFINALEND;
    }
}
