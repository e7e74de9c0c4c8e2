using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    /// <summary>
    /// Symbol Check: XNOPP - Persistent no-op
    /// </summary>
    [DevStatus(X.XNOPP, "CodeBy: Jordan", "Done")]
    internal class XNOPP : Code
    {
        internal XNOPP() { }

        /// <summary>
        /// <see cref="XNOPP"/> no operation.
        /// </summary>
        internal override void Exec(Apl apl)
        {
        }

        public override string ToString()
        {
            return $"{X}";
        }

        internal override X X => X.XNOPP;

        /// <summary>
        /// It does nothing when run, but IsPersist marks it to be kept where other no-ops need not
        /// be.
        /// </summary>
        internal override bool IsPersist => true;
    }
}
