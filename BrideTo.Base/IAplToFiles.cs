namespace BrideTo.Base;

/// <summary>
/// What the component file system reads from the interpreter that hosts it.
/// </summary>
public interface IAplToFiles
{
    /// <summary>True while an attention (interrupt) is pending, so long file waits can stop.</summary>
    bool Dattn { get; }

    /// <summary>The interpreter's file-synchronisation option.</summary>
    int FileSync { get; }
}
