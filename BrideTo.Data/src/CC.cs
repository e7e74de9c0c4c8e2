namespace BrideTo.Data;

/// <summary>
/// Character constants of APL text.
/// </summary>
public static class CC
{
    /// <summary>The APL high minus that marks a negative number.</summary>
    public const string NEG_STRING = "\u00AF";
}
