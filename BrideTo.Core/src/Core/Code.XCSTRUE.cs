/*
 * Pushes the constant one and, as the debug assertion requires, moves CurrCode to the XCSFALSE
 * that follows. The next step therefore runs past that xcode's push of zero, leaving only the one
 * on the stack.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSTRUE, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 19)]
    internal class XCSTRUE : Code
    {
        internal XCSTRUE()
        {
        }

        internal override void Exec(Apl apl)
        {
            apl.Push(Aval.Const(MC.MCONE));
            System.Diagnostics.Debug.Assert(apl.NextCode?.X == X.XCSFALSE,
                "XCSTRUE expected apl.NextCode.X == X.XCSFALSE");
            apl.CurrCode = apl.NextCode;
        }

        public override string ToString() => "XCSTRUE : Push 1 onto value stack and skip over next xcode (which should be an XCSFALSE)";
        internal override X X          => X.XCSTRUE;
    }
}
