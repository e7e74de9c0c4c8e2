namespace BrideTo.Base;

/// <summary>
/// The operating system the interpreter runs on and its memory, in kilobytes.
/// </summary>
public interface IOsInfo
{
    bool IsWindows { get; }
    bool IsMacOs { get; }
    bool IsLinux { get; }
    ulong TotalVisibleMemory { get; }
    ulong GetFreePhysicalMemory();
}
