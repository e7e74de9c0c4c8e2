/*
 * Carries the QDef of a conditional control statement. ToString names the statement through the
 * QDef's name, while executing it raises a NonceError.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSSTMT, "CodeBy: Dana", "Need to do implementation", null, null, null, null, null, null, null, 10)]
    internal class XCSSTMT : Code
    {
        private QDef _qdef;

        internal XCSSTMT(QDef qdef)
        {
            _qdef = qdef;
        }
        internal override void Exec(Apl apl)
        {
            throw new NonceError("");
        }

        public override string ToString() => "XCSSTMT : Implement conditional control statement (Q." + _qdef.name + ")";
        internal override X X => X.XCSSTMT;
    }
}
