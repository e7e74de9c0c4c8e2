namespace BrideTo.Core;

/// <summary>
/// Word and token search in APL text for the session's find. A word is a run of name characters
/// (letters, digits, ∆, ⍙, _ and ⎕); a token is a word or any other single non-blank character.
/// </summary>
internal static class SynSearch
{
    private static bool IsWordChar(string text, int i)
    {
        return i >= 0 && i < text.Length && Parser.IsQID(text[i]);
    }

    private static bool IsTokenChar(string text, int i)
    {
        return i >= 0 && i < text.Length && !char.IsWhiteSpace(text[i]);
    }

    /// <summary>
    /// True when the text at offset is a whole word: no name character touches it on either side.
    /// </summary>
    internal static bool IsAplWord(string context, int offset, int length)
    {
        return length > 0 && !IsWordChar(context, offset - 1) && !IsWordChar(context, offset + length);
    }

    /// <summary>
    /// True when the text at offset begins and ends on token boundaries: a word edge may not touch
    /// another name character.
    /// </summary>
    internal static bool IsAplToken(string context, int offset, int length)
    {
        if (length <= 0)
        {
            return false;
        }
        int end = offset + length;
        return !(IsWordChar(context, offset) && IsWordChar(context, offset - 1))
            && !(IsWordChar(context, end - 1) && IsWordChar(context, end));
    }

    internal static bool FindNextWord(string context, int offset, out int wdOffset, out string wdText, bool searchForward)
    {
        return Find(context, offset, out wdOffset, out wdText, searchForward, false);
    }

    internal static bool FindNextToken(string context, int offset, out int tkOffset, out string tkText, bool searchForward)
    {
        return Find(context, offset, out tkOffset, out tkText, searchForward, true);
    }

    /// <summary>
    /// Forward: the first word (or token) that starts after offset. Backward: the last one that
    /// starts before offset.
    /// </summary>
    private static bool Find(string text, int offset, out int start, out string found, bool forward, bool tokens)
    {
        int step = forward ? 1 : -1;
        for (int i = offset + step; i >= 0 && i < text.Length; i += step)
        {
            bool word = IsWordChar(text, i);
            if (word ? !IsWordChar(text, i - 1) : tokens && IsTokenChar(text, i))
            {
                int end = i + 1;
                while (word && IsWordChar(text, end))
                {
                    end++;
                }
                start = i;
                found = text.Substring(i, end - i);
                return true;
            }
        }
        start = -1;
        found = "";
        return false;
    }
}
