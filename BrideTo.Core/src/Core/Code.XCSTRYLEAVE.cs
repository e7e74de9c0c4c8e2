/*
 * Leaves a try block by delegating entirely to apl.xcstryleave; the xcode holds no state of its
 * own.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSTRYLEAVE, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 5)]
    internal class XCSTRYLEAVE : Code
    {
        internal XCSTRYLEAVE()
        {
        }

        internal override void Exec(Apl apl)
        {
            apl.xcstryleave();
        }
        public override string ToString() => "XCSTRYLEAVE";
        internal override X X          => X.XCSTRYLEAVE;
    }
}
