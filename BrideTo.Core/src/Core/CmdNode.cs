/*
 * Bundles a name, an AltIndex and a Cmd.Action, all fixed once constructed.
 */
namespace BrideTo.Core;

internal class CmdNode
{
    internal string Name { get; }
    internal int AltIndex { get; }
    internal Cmd.Action Action { get; }

    /// <summary>
    /// Stores arguments unchecked, so null or negative values pass straight through.
    /// </summary>
    internal CmdNode(string name, int altIndex, Cmd.Action action)
    {
        Name = name;
        AltIndex = altIndex;
        Action = action;
    }
}
