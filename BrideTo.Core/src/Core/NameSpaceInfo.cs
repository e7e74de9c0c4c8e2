namespace BrideTo.Core;

using System.Xml.Linq;

/// <summary>
/// One row of the namespace matrix given to ⎕XML when it creates an element: the key of the
/// namespace item, its prefix and the namespace.
/// </summary>
internal class NameSpaceInfo
{
    internal string? xKeyNs;
    internal string? nsPrefix;
    internal XNamespace? xNs;
}
