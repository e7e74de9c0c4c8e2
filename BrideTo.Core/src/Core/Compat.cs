namespace BrideTo.Core
{
    internal class Compat
    {
        internal Apl Apl { get; set; }

        /// <summary>
        /// V14 and V18 behaviour. False for V16/V17.
        /// If true a list assigned to a variable is formatted as a strand like 1 2 3, false [1 2 3]
        /// </summary>
        public bool FmtListAsStrand { get; } = false;

        public bool BreakWaitOnError { get; } = false;

        /// <summary>
        /// Both settings are fixed at false; Apl is kept only as a back-reference.
        /// </summary>
        public Compat(Apl apl)
        {
            Apl = apl;
        }
    }
}
