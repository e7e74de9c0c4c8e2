using System.Runtime.InteropServices;
using BrideTo.Base;

namespace APL64.ClassLibraryServices.Fakes;

/// <summary>
/// Provides information (via runtime checks) about the operating system on which the application is running.
/// Note: there is difference between hosting operating system and operating system on which app is running on (simulatior).
/// </summary>
public class OsInfo : IOsInfo
{
    public bool IsWindows { get; } 

    public bool IsMacOs { get; }

    public bool IsLinux { get; }

    public ulong TotalVisibleMemory { get; }

    /// <summary>
    /// Not implemented
    /// </summary>
    public ulong GetFreePhysicalMemory()
    {
        // Always returns 0, so callers cannot tell free memory from an unknown value.
        return 0;
    }

    public OsInfo()
    {
        // The three checks are independent, and at most one is true on a given runtime.
        IsWindows = RuntimeInformation.IsOSPlatform(OSPlatform.Windows);

        IsMacOs = RuntimeInformation.IsOSPlatform(OSPlatform.OSX);

        IsLinux = RuntimeInformation.IsOSPlatform(OSPlatform.Linux);
    }
}
