/*
 * A placeholder xcode that ends an ICS sequence. Exec leaves interpreter state, the value stack
 * and the current code untouched.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSEOS, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 5)]
    internal class XCSEOS : Code
    {
        internal XCSEOS()
        {
        }

        internal override void Exec(Apl apl)
        {
            // does nothing
        }

        public override string ToString() => "XCSEOS : ICS end of sequence (avoids VALUE ERROR if no result)";
        internal override X X => X.XCSEOS;
    }
}
