/*
 * Guards code that runs only in debug or test conditions. Exec either falls through into the
 * guarded code or jumps to codeFalse, the XLeader supplied through FixupFalse.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSIFDEBUG, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 7)]
    internal class XCSIFDEBUG : Code
    {
        private              Code                   codeFalse    = null;
        internal XCSIFDEBUG()
        {
        }
        internal override void Exec(Apl apl)
        {
            // Either debug mode or the SFTEST flag on apl.Si lets execution fall through. Only
            // when both are absent does Exec jump past the guarded code.
            if (apl.IsDebug  ||  apl.Si.Flags.HasFlag(SiFlags.SFTEST))
                return;

            System.Diagnostics.Debug.Assert(codeFalse is XLeader);
            apl.CurrCode = codeFalse;
        }
        public override string ToString() => "XCSIFDEBUG";
        internal override X X => X.XCSIFDEBUG;

        internal override void FixupFalse(Code target)
        {
            System.Diagnostics.Debug.Assert(target is XLeader);
            codeFalse = target;
        }
        internal override Code GetFalse() => codeFalse;
    }
}
