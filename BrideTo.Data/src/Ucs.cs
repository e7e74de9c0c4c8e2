namespace BrideTo.Data.Extensions;

/// <summary>Case mapping of Unicode code points.</summary>
public static class Ucs
{
    public static uint ToUpper(uint ucs) => ucs <= char.MaxValue ? char.ToUpperInvariant((char)ucs) : ucs;
}
