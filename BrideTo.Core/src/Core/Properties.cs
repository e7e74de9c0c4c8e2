namespace BrideTo.Core
{
    internal class Properties
    {
        public Apl Apl { get; set; }
        /// <summary>
        /// RelEvLevel, IndentDM and USEZIPFNS can be set per instance. The other settings are fixed
        /// when the instance is created.
        /// </summary>
        internal EvLevel RelEvLevel { get; set; } = EvLevel.Ev1;
        internal int MaxConstExtra { get; } = 20;

        public bool EnableValenceError { get; } = true;
       
        internal bool CatchCallbackErrors { get; } = true;
        public bool AllowLowMinus { get; } = true;

        /// <summary>
        /// If set, dictionaries are formatted in compact form e.g. [Tool: CX-100, Color: Red]
        /// Default is true, false is experimental formatting - see presentation calculus
        /// </summary>
        internal bool CompactDM { get; } = true;
        internal bool IndentDM { get; set; } = true;

        /// <summary>
        /// If set, monadic functions are sent ⍵ as a zip of the ravel of ⍺,
        /// in the same way that ambiguous functions are dya item scalar. ⎕ARBOUT is also fixed.
        /// </summary>
        internal bool USEZIPFNS { get; set; } = false;

        public Properties(Apl apl)
        {
            Apl = apl;
        }
    }
}
