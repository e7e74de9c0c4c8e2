/*
 * Pushes a null onto the value stack through apl.PushNull, leaving the current code and the frames
 * unchanged; it takes no operands and holds no state.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSNULL, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 5)]
    internal class XCSNULL : Code
    {
        internal XCSNULL()
        {
        }

        internal override void Exec(Apl apl)
        {
            apl.PushNull();
        }

        public override string ToString() => "XCSNULL : Push NULL onto value stack";
        internal override X X          => X.XCSNULL;
    }
}
