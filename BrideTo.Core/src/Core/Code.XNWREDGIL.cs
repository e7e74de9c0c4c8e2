using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    /// <summary>
    /// Symbol Check: XNWREDGIL - Generalized n-wise reduction init on last axis for monadic operator forms.
    /// </summary>
    [DevStatus(X.XNWREDGIL, "CodeBy: Jordan", "Done")]
    internal class XNWREDGIL : Code
    {
        internal XNWREDGIL() { }

        /// <summary>
        /// <see cref="XNWREDGIL"/> initializes the reduction on the last axis.
        /// </summary>
        internal override void Exec(Apl apl)
        {
            // false selects the last axis.
            apl.XNWREDGI(false);
        }

        public override string ToString()
        {
            return $"{X} : Generalized N-Wise Reduction Init on last axis";
        }

        internal override X X => X.XNWREDGIL;
    }
}
