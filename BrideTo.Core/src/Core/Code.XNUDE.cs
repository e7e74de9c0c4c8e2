using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    /// <summary>
    /// Symbol Check: XNUDE - The statement terminator (function end)
    /// </summary>
    [DevStatus(X.XNUDE, "CodeBy: Jordan", "XNUDE is done but apl.xnude() needs more work")]
    internal class XNUDE : Code
    {
        internal XNUDE() { }

        /// <summary>
        /// <see cref="XNUDE"/> handles function end: traces the exit when
        /// tracing is on, then lets the interpreter end the function.
        /// </summary>
        internal override void Exec(Apl apl)
        {
            // The trace arrow is written before xnude ends the function, so it appears while this
            // function is still current.
            if (apl.Si.IsTraced)
                apl.OnOutput("→");
            apl.xnude();
        }

        public override string ToString()
        {
            return $"{X}";
        }

        internal override X X => X.XNUDE;
    }
}
