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
    }

    internal Si Si { get; }

    public string Text { get; }

    public DebugFlags DebugFlags { get; }

    public int StmtIndex { get; }

    public int Indent { get; }

    internal CodeBlock? Block => Si.Block;

    public override string ToString()
    {
        return Text;
    }
}
