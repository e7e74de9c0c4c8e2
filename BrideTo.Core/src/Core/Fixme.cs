namespace BrideTo.Core
{
    internal class Fixme
    {
        public Apl Apl { get; }

        /// <summary>
        /// Some features are non-standard it this presumably temporary setting is true then
        /// exceptions are thrown otherwise it's silently ignored. For instance attempts to define
        /// a specific label for an in-line function abort with a NONCE error if true, otherwise the label
        /// is simply ignored.
        /// </summary>
        public bool ThrowEmitNonce { get; } = false;

        /// <summary>
        /// ThrowEmitNonce is fixed at false, so the non-standard cases it covers are ignored rather
        /// than raised.
        /// </summary>
        public Fixme(Apl apl)
        {
            Apl = apl;
        }
    }
}
