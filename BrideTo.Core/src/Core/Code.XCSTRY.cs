/*
 * Enters a try block. Exec pushes a SiFrameTry built from the current apl.QuadElx, then pops the
 * mode value and applies it with Quad.ELX.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSTRY, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 5)]
    internal class XCSTRY : Code
    {
        internal XCSTRY()
        {
        }

        internal override void Exec(Apl apl)
        {
            apl.Si.CheckFrameDepth("XCSTRY", -1);
            // The frame is pushed first, so it captures QuadElx as it was before Quad.ELX runs
            // with the new mode.
            apl.Si.PushFrame(new SiFrameTry(apl.QuadElx));
            Aval?  mode  = apl.PopKeep();
            try
            {
                Quad.ELX(apl, mode);
            }
            finally
            {
                // The mode reference is released even if Quad.ELX throws.
                mode?.ReleaseRef();
            }
        }
        public override string ToString() => "XCSTRY";
        internal override X X          => X.XCSTRY;
    }
}
