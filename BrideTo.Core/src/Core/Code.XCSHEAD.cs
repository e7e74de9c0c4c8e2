/*
 * Ends an ICS sequence by delegating all of its work to apl.lafvek; the xcode holds no state of
 * its own.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSHEAD, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 5)]
    internal class XCSHEAD : Code
    {
        internal XCSHEAD()
        {
        }

        internal override void Exec(Apl apl)
        {
            apl.lafvek();
        }

        public override string ToString() => "XCSHEAD : Final xcode in any ICS sequence (handles VALUE ERROR issues)";
        internal override X X => X.XCSHEAD;
    }
}
