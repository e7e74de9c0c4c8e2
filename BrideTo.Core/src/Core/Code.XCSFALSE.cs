/*
 * Pushes the constant zero onto the value stack. XCSTRUE pushes one and then moves past this
 * xcode, so each path leaves exactly one value.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSFALSE, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 18)]
    internal class XCSFALSE : Code
    {
        internal XCSFALSE()
        {
        }

        internal override void Exec(Apl apl)
        {
            apl.Push(Aval.Const(MC.MCZERO));
        }

        public override string ToString() => "XCSFALSE : Push 0 onto value stack";
        internal override X X => X.XCSFALSE;
    }
}
