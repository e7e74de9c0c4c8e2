namespace BrideTo.Core;

/// <summary>
/// The current directory remembered for one drive, and whether it was set since it was read.
/// </summary>
internal class Dir
{
    internal Dir(string path, bool updated)
    {
        Path = path;
        Updated = updated;
    }

    internal string Path { get; set; }

    internal bool Updated { get; set; }
}
