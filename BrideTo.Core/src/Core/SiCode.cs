using System.Linq;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// The code of an SI entry as the debugger shows it: the lines of its function (from the header,
/// line 0) or of its expression (from line 1, as it has no header), each with its syntax nodes and
/// debug settings, and the line and statement the entry is at. A lambda shows the function it is
/// written in, whose lines it shares.
/// </summary>
public class SiCode
{
    internal SiCode(Si si, int stmtIndex)
    {
        CodeBlock block = si.Block;
        while (block?.Parent != null)
            block = block.Parent;
        Name = block?.Name ?? "";
        if (block == null)
            return;
        StartIndex = block.Type == CodeBlockType.Expr ? 1 : 0;
        ExecIndex = stmtIndex < 0 ? -1 : block.StmtToLine(stmtIndex);
        // A locked function shows none of its code.
        if (block.IsLocked)
            return;
        // Statement 0 is the exit point, where no code is pending.
        CurrStmt = stmtIndex > 0 ? block.Stmts[stmtIndex].GetSource() : "";
        string[] lines = block.GetLines(out FnLineInfo[] info).Skip(StartIndex).ToArray();
        Info = info.Skip(StartIndex).ToArray();
        // The text is coloured as a whole, as the editor colours it, then cut at its line ends.
        ISynContext syn = si.Apl.SessToApl?.CreateSynContext(false);
        if (syn == null || lines.Length == 0)
            return;
        Nodes = new SynNodes[lines.Length];
        int line = 0, start = 0;
        Nodes[0] = new SynNodes();
        foreach (SynNode node in syn.Parse(string.Join("\n", lines), StartIndex == 0))
        {
            if (node.Type == SynType.NewLine)
            {
                start = node.End;
                Nodes[++line] = new SynNodes();
                continue;
            }
            node.Position -= start;
            Nodes[line].Add(node);
        }
    }

    /// <summary>The function's name; empty for an expression.</summary>
    public string Name { get; } = "";

    /// <summary>The number of the first line shown.</summary>
    public int StartIndex { get; }

    /// <summary>The number of the line the entry is at, -1 when it is at none.</summary>
    public int ExecIndex { get; } = -1;

    /// <summary>The source of the statement the entry is at.</summary>
    public string CurrStmt { get; } = "";

    /// <summary>
    /// The syntax nodes of each line shown, their positions counted from the line's start; null
    /// when no code is shown.
    /// </summary>
    public SynNodes[] Nodes { get; }

    /// <summary>The stops and traces of each line shown.</summary>
    public FnLineInfo[] Info { get; } = [];
}
