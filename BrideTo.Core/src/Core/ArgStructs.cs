namespace BrideTo.Core
{
    // Argument bundles passed by ref to the helper routines of Quad (⎕NA, ⎕PROFILE) and of
    // Parser.LexiName.

    /// <summary>⎕NA: the call's arguments.</summary>
    internal struct NaArgs
    {
        internal Apl apl;
        internal Aval left;
        internal Aval right;
    }

    /// <summary>⎕PROFILE on/off: the new state and the text of the old one.</summary>
    internal struct ProfileArgs
    {
        internal Apl apl;
        internal bool noprofile;
        internal string was;
    }

    /// <summary>The interpreter instance alone.</summary>
    internal struct bn
    {
        internal Apl apl;
    }

    /// <summary>Parser.LexiName: the parser and the kind of the name read.</summary>
    internal struct LexiNameState
    {
        internal Parser parser;
        internal SymKind kind;
    }
}
