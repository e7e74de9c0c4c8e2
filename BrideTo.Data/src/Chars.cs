using System;

namespace BrideTo.Data;

/// <summary>
/// A window (start, length) on text held as a string, a char array or Zc bytes, read as chars.
/// Reading past either end gives '\0', which scanners use as the terminator. Drop and TrimWhite
/// narrow the window in place.
/// </summary>
public class Chars
{
    private readonly CharsType _type;
    private readonly string _str;
    private readonly char[] _chars;
    private readonly byte[] _zcs;
    private int _start;
    private int _length;

    public const char GUILLEMET_OPEN = '«';
    public const char GUILLEMET_CLOSE = '»';
    public const char BLOCK_OPEN = '{';
    public const char BLOCK_CLOSE = '}';
    public const char REMARK_LEFT = '‹';
    public const char REMARK_RIGHT = '›';
    public const char BACKSLASH = '\\';
    public const char CHAR_QUOTE = '\'';
    public const char VECTOR_QUOTE = '"';
    public const char COMMENT = '⍝';
    public const char CR = '\r';

    public Chars(string s) : this(s, 0, -1) { }

    public static implicit operator Chars(string s) => new Chars(s);

    /// <summary>A length of -1 takes the rest of the string.</summary>
    public Chars(string s, int start, int length)
    {
        _type = CharsType.String;
        _str = s;
        _start = start;
        _length = length < 0 ? s.Length - start : length;
    }

    public Chars(char[] chars, bool clone = false)
    {
        _type = CharsType.Chars;
        _chars = clone ? (char[])chars.Clone() : chars;
        _length = chars.Length;
    }

    public Chars(byte[] zcs, bool clone = false)
    {
        _type = CharsType.ZCs;
        _zcs = clone ? (byte[])zcs.Clone() : zcs;
        _length = zcs.Length;
    }

    /// <summary>The text of chars from start to its end, or length chars, sharing its buffer.</summary>
    public Chars(Chars chars, int start, int length = -1)
    {
        _type = chars._type;
        _str = chars._str;
        _chars = chars._chars;
        _zcs = chars._zcs;
        _start = chars._start + start;
        _length = length < 0 ? chars._length - start : length;
    }

    public int Length => _length;

    public char this[int index]
    {
        get
        {
            if ((uint)index >= (uint)_length) return '\0';
            int i = _start + index;
            return _type switch
            {
                CharsType.String => _str[i],
                CharsType.Chars => _chars[i],
                _ => ToChar(_zcs[i]),
            };
        }
    }

    /// <summary>The char array behind the text, or null when it is held otherwise.</summary>
    public char[] CharBuf => _chars;

    /// <summary>The Zc bytes behind the text, or null when it is held otherwise.</summary>
    public byte[] ZcsBuf => _zcs;

    /// <summary>The chars of the window, index 0 first; the buffer itself when it is exactly that.</summary>
    public char[] CharData
    {
        get
        {
            if (_chars != null && _start == 0 && _length == _chars.Length) return _chars;
            char[] cv = new char[_length];
            for (int i = 0; i < cv.Length; i++) cv[i] = this[i];
            return cv;
        }
    }

    /// <summary>The Zc bytes of the window, index 0 first; chars without a Zc code fail.</summary>
    public byte[] ZcsData
    {
        get
        {
            if (_zcs != null && _start == 0 && _length == _zcs.Length) return _zcs;
            if (_zcs != null) return _zcs.AsSpan(_start, _length).ToArray();
            byte[] zv = new byte[_length];
            for (int i = 0; i < zv.Length; i++) zv[i] = ToZcError(this[i]);
            return zv;
        }
    }

    public override string ToString() => _type == CharsType.String ? _str.Substring(_start, _length) : new string(CharData);

    public string Substring(int start) => Substring(start, _length - start);

    public string Substring(int start, int length) => new Chars(this, start, length).ToString();

    public Chars SubChars(int start) => new Chars(this, start);

    public Chars SubChars(int start, int length) => new Chars(this, start, length);

    /// <summary>Drops n chars from the front, in place.</summary>
    public Chars Drop(int n)
    {
        n = Math.Min(n, _length);
        _start += n;
        _length -= n;
        return this;
    }

    /// <summary>Removes leading and trailing blanks and tabs, in place.</summary>
    public Chars TrimWhite()
    {
        int i = SkipWhite(0);
        Drop(i);
        while (_length > 0 && IsWhite(this[_length - 1])) _length--;
        return this;
    }

    /// <summary>Moves i past blanks and tabs and returns the char found there.</summary>
    public char SkipWhite(ref int i)
    {
        while (IsWhite(this[i])) i++;
        return this[i];
    }

    /// <summary>The index of the first char at or after i that is not a blank or tab.</summary>
    public int SkipWhite(int i)
    {
        SkipWhite(ref i);
        return i;
    }

    /// <summary>The index of the first char from i, below end, that is not a blank.</summary>
    public int SkipLeadingBlanks(int i, int end)
    {
        while (i < end && this[i] == ' ') i++;
        return i;
    }

    public static bool IsWhite(char c) => c == ' ' || c == '\t';

    /// <summary>True for a hex digit, whose value is stored in value.</summary>
    public static bool IsHex(char c, ref int value)
    {
        int v = c >= '0' && c <= '9' ? c - '0' : c >= 'a' && c <= 'f' ? c - 'a' + 10 : c >= 'A' && c <= 'F' ? c - 'A' + 10 : -1;
        if (v < 0) return false;
        value = v;
        return true;
    }

    // ── Zc: one byte per char. Bytes 0-127 are ASCII, 149 is ⎕, the other bytes from 128 are the
    //    chars of the same number (Latin-1).

    private const byte ZcQuad = 149;
    private const char Quad = '⎕';

    public static char ToChar(byte zc) => zc == ZcQuad ? Quad : (char)zc;

    public static char[] ToChar(byte[] zcs)
    {
        char[] cv = new char[zcs.Length];
        for (int i = 0; i < cv.Length; i++) cv[i] = ToChar(zcs[i]);
        return cv;
    }

    public static bool ToZc(char c, out byte zc)
    {
        zc = c == Quad ? ZcQuad : (byte)c;
        return c == Quad || c < 256 && c != ZcQuad;
    }

    public static bool IsZc(char c) => ToZc(c, out _);

    /// <summary>The Zc code of c, or 0 when c has none.</summary>
    public static byte ToZc(char c) => ToZc(c, out byte zc) ? zc : (byte)0;

    /// <summary>The Zc code of c; a char without one is a DOMAIN ERROR.</summary>
    public static byte ToZcError(char c)
    {
        if (!ToZc(c, out byte zc)) throw new DomainError("");
        return zc;
    }

    public static uint ToUcs(byte zc) => ToChar(zc);

    public static uint ToUcs(char c) => c;

    /// <summary>Code points above 16 bits become the replacement char.</summary>
    public static char UcsToChar(uint ucs) => ucs <= char.MaxValue ? (char)ucs : '\uFFFD';

    public static char[] UcsToChar(uint[] ucs)
    {
        char[] cv = new char[ucs.Length];
        for (int i = 0; i < cv.Length; i++) cv[i] = UcsToChar(ucs[i]);
        return cv;
    }

    /// <summary>Code points above 16 bits become a surrogate pair; invalid ones the replacement char.</summary>
    public static string UcsToString(uint ucs) =>
        ucs <= char.MaxValue ? ((char)ucs).ToString() : ucs <= 0x10FFFF ? char.ConvertFromUtf32((int)ucs) : "\uFFFD";

    public static string UcsToString(uint[] ucs)
    {
        var sb = new System.Text.StringBuilder(ucs.Length);
        foreach (uint u in ucs) sb.Append(UcsToString(u));
        return sb.ToString();
    }
}
