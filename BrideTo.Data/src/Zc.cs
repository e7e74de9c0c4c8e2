namespace BrideTo.Data.Extensions;

/// <summary>Case mapping of Zc bytes, through their chars.</summary>
public static class Zc
{
    public static byte ToUpper(byte zc) => Chars.ToZc(char.ToUpperInvariant(Chars.ToChar(zc)), out byte up) ? up : zc;
}
