using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// The ⎕WSE state of an interpreter: whether it runs as a ⎕WSE instance, and whether a call to
/// several instances (FOFI) is gathering its results in FOFI_RESULT.
/// </summary>
public class WseInfo
{
    public bool IsWse { get; set; }

    public bool IsFOFI { get; set; }

    public Aval FOFI_RESULT { get; set; }
}
