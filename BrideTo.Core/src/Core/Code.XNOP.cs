using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    /// <summary>
    /// Symbol Check: XNOP - No operation.
    /// </summary>
    [DevStatus(X.XNOP, "CodeBy: Jordan", "Done")]
    internal class XNOP : Code
    {
        /// <summary>
        /// This instruction has no state, and executing it changes nothing.
        /// </summary>
        internal XNOP() { }

        /// <summary>
        /// <see cref="XNOP"/> no operation.
        /// </summary>
        internal override void Exec(Apl apl)
        {
        }

        public override string ToString()
        {
            return $"{X}";
        }

        internal override X X => X.XNOP;
    }
}
