namespace BrideTo.Core;

internal partial class Parser
{
    // The scanner's and the LR driver's state: the statement being read (stmt, ssp), the token being
    // built, the token and node stacks, and the walk-and-emit back end.
    internal Apl apl;
    internal PTW ptw;
    internal Wae wae;
    internal Chars stmt;
    internal int ssp;
    internal Token token;
    internal StackQueue<Token> token_stack;
    internal StackQueue<Node> parse_stack;
    /// <summary>Set when inserted tokens need their class taken from toktab after the scan.</summary>
    internal bool fixup_tok_class;
    /// <summary>Colouring: inside the name list of a ':DEF' header.</summary>
    internal bool locfninit;

    /// <summary>What Tokenize locks: the interpreter's lock, or its own for a second colouring parser.</summary>
    internal object SyncApl { get; set; }
    /// <summary>Set by the colouring context to stop a scan in progress.</summary>
    internal bool IsColoringCancelled { get; set; }

    internal Parser(Apl apl)
    {
        this.apl = apl;
        SyncApl = apl.SyncApl;
        ptw = apl.ptw;
        wae = new Wae(apl);
    }

    /// <summary>LexiName's hook: folds a dotted name (A.B) into one token, updating its kind.</summary>
    private static void FixupCompoundName(ref LexiNameState b) => b.parser.FixupCompoundName(ref b.kind);
}
