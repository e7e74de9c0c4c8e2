/*
 * Opens a finalizer block by pushing a new SiFrameFinal onto apl.Si after a frame-depth check. The
 * matching XCSFINALEND pops that frame and runs its end handling.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSFINAL, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 5)]
    internal class XCSFINAL : Code
    {
        internal XCSFINAL()
        {
        }

        internal override void Exec(Apl apl)
        {
            apl.Si.CheckFrameDepth("XCSFINAL", -1);
            SiFrameFinal frame = new SiFrameFinal();
            apl.Si.PushFrame(frame);
        }
        public override string ToString() => "XCSFINAL";
        internal override X X          => X.XCSFINAL;
    }
}
