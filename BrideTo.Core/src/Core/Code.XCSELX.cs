/*
 * Marks the interpreter as ended by an uncaught exception. Exec sets Abend to E.UNCAUGHT and
 * clears both ExRunning and ExChanged in one chained assignment.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSELX, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 7)]
    internal class XCSELX : Code
    {
        internal override void Exec(Apl apl)
        {
            apl.Abend         = E.UNCAUGHT;
            apl.ExRunning     = apl.ExChanged = false;
        }

        internal XCSELX()
        {
        }
        public override string ToString() => $"{X} : Invoke ELX to handle uncaught exception";
        internal override X X => X.XCSELX;
    }
}
