using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    /// <summary>
    /// Symbol Check: XNWREDGIF - Generalized n-wise reduction init on first axis for monadic operator forms.
    /// </summary>
    [DevStatus(X.XNWREDGIF, "CodeBy: Jordan", "Done")]
    internal class XNWREDGIF : Code
    {
        internal XNWREDGIF() { }

        /// <summary>
        /// <see cref="XNWREDGIF"/> initializes the reduction on the first axis.
        /// </summary>
        internal override void Exec(Apl apl)
        {
            // true selects the first axis.
            apl.XNWREDGI(true);
        }

        public override string ToString()
        {
            return $"{X} : Generalized N-Wise Reduction Init on first axis";
        }

        internal override X X => X.XNWREDGIF;
    }
}
