using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    /// <summary>
    /// Symbol Check: XNonce - Stands in for a construct that is not implemented.
    /// </summary>
    [DevStatus(X.XNonce, "CodeBy: Jordan", "Done")]
    internal class XNonce : Code
    {
        private string waeFn;

        internal XNonce(string waeFn)
        {
            this.waeFn = waeFn;
        }

        /// <summary>
        /// <see cref="XNonce"/> always raises a NONCE ERROR.
        /// </summary>
        internal override void Exec(Apl apl)
        {
            // The message is empty. The waeFn name appears only in ToString, in listings.
            throw new NonceError("");
        }

        public override string ToString()
        {
            // waeFn names the construct that produced this placeholder, which helps when reading a
            // listing.
            return $"{X} : Code.Wae.{waeFn} not implemented";
        }

        internal override X X => X.XNonce;
    }
}
