namespace BrideTo.Core;

/// <summary>
/// One entry of the state indicator as the debugger shows it: the frame, its display line, its
/// debug state, the statement it is at and that statement's indent in its source line.
/// </summary>
public class SiLevel
{
    internal SiLevel(Si si, string text, DebugFlags debugFlags, int stmtIndex, int indent)
    {
        Si = si;
        Text = text;
        DebugFlags = debugFlags;
        StmtIndex = stmtIndex;
        Indent = indent;
        Code = new SiCode(si, stmtIndex);
    }

    internal Si Si { get; }

    public string Text { get; }

    public DebugFlags DebugFlags { get; }

    public int StmtIndex { get; }

    public int Indent { get; }

    internal CodeBlock? Block => Si.Block;

    /// <summary>The line the debugger lists for the entry.</summary>
    public string Display => Text;

    public bool IsLocked => Si.IsLocked;

    /// <summary>The number of the line the entry is at.</summary>
    public int Stmt => Code.ExecIndex;

    public SiCode Code { get; }

    public override string ToString()
    {
        return Text;
    }
}
