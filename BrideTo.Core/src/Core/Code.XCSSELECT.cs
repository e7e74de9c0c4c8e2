/*
 * Opens a :SELECT block. Exec pops the selector value and pushes a SiFrameSelect holding it;
 * XCSLIKE cases read that value as frame.Arg, and XCSSELEND pops the frame.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSSELECT, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 5)]
    internal class XCSSELECT : Code
    {
        internal XCSSELECT()
        {
        }

        internal override void Exec(Apl apl)
        {
            apl.Si.CheckFrameDepth("XCSSELECT", -1);
            // The popped reference is released in the finally even if the frame push fails, so the
            // frame must hold its own reference to the value.
            Aval   first  = apl.PopKeep();
            try
            {
                var    frame  = new SiFrameSelect(first);
                apl.Si.PushFrame(frame);
            }
            finally
            {
                first?.ReleaseRef();
            }
        }
        public override string ToString() => "XCSSELECT";
        internal override X X          => X.XCSSELECT;
    }
}
