namespace BrideTo.Data;

/// <summary>
/// One token of a ⎕FMT picture: its kind, its value (number, option letter, or index of text in
/// the picture) and, for text, its length.
/// </summary>
internal struct FmtToken
{
    internal FmtTokenType type;
    internal FmtTokenValue val;
    internal int stl;

    /// <summary>True when the token is the option or punctuation character c.</summary>
    internal bool ctokenis(char c) => type == FmtTokenType.CH && val.ch == c;
}
