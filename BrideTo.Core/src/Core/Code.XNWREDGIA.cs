using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    /// <summary>
    /// Symbol Check: XNWREDGIA - Generalized n-wise reduction init (with axis) for monadic operator forms.
    /// </summary>
    [DevStatus(X.XNWREDGIA, "CodeBy: Jordan", "Done")]
    internal class XNWREDGIA : Code
    {
        internal XNWREDGIA() { }

        /// <summary>
        /// <see cref="XNWREDGIA"/> initializes the reduction with an explicit axis.
        /// </summary>
        internal override void Exec(Apl apl)
        {
            // null means an explicit axis rather than the first or the last axis.
            apl.XNWREDGI(null);
        }

        public override string ToString()
        {
            return $"{X} : Generalized N-Wise Reduction Init with Axis";
        }

        internal override X X => X.XNWREDGIA;
    }
}
