/*
 * Closes a :SELECT block by popping the SiFrameSelect that XCSSELECT pushed. It first checks both
 * the type and the depth of the top frame, and it leaves the value stack alone.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSSELEND, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 5)]
    internal class XCSSELEND : Code
    {
        internal XCSSELEND()
        {
        }

        internal override void Exec(Apl apl)
        {
            apl.Si.CheckFrameType("XCSSELEND", typeof(SiFrameSelect));
            apl.Si.CheckFrameDepth("XCSSELEND", 0);
            apl.Si.PopFrame();
        }
        public override string ToString() => "XCSSELEND";
        internal override X X          => X.XCSSELEND;
        internal override bool IsPersist       => true;
    }
}
