using BrideTo.Data;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace BrideTo.Core;

partial class Quad
{
    // ==================================== ⎕FIND ==================================

    // Left argument:  elements 0 (= ⎕IO) through -1 + ⍴ ⍵
    // Right argument: Left argument to search for that may cross row boundaries.

    internal static Aval Find(Apl apl, Aval left, Aval right, bool last)
    {
        // Both arguments must be scalars or vectors, because every search below works on a flat
        // span of the left argument.
        if (left.Rank > 1 || right.Rank > 1)
            throw new RankError();

        // Is the optional displacement part of left?
        bool displaceFlag = false;
        bool twoFlag = false;

        // Positions arrive in ⎕IO origin. They are made zero-based here and have origin added back
        // on return, so with ⎕IO=1 a user start of 3 becomes 2.
        int origin = apl.QuadIO;

        int start = -1;    // Search from
        int end = -1;    // to this position

        int rightFlags = 0;

        // A nested left argument is (data displacement) or (data start end). A nested left of any
        // other length is a LENGTH ERROR.
        if (left.Type == DT.Aval)
        {
            switch (left.Nelm)
            {
                case 2: // Displacement only
                    displaceFlag = true;
                    var start1 = left.Pick(1);
                    if (start1.Rank > 1)
                        throw new RankError();
                    switch (start1.Nelm)
                    {
                        case 1:
                            start = start1.PickInt(0) - origin;
                            break;
                        case 2:
                            twoFlag = true;
                            start = start1.PickInt(0) - origin;
                            end = start1.PickInt(1) - origin;
                            break;
                        default:
                            throw new LengthError();
                    }
                    // Left is replaced by its data only after the displacement has been read from
                    // it, so this must stay after the Pick(1) reads.
                    left = left.Pick(0);
                    break;
                case 3: // Displacement start and end
                    displaceFlag = twoFlag = true;
                    start = left.PickInt(1) - origin;
                    end = left.PickInt(2) - origin;
                    left = left.Pick(0);
                    break;
                default:
                    throw new LengthError();
            }
            if (left.Rank > 1)
                throw new RankError();
        }

        // Defaults
        bool wildMode = false;
        bool wildModeOn = false;
        bool wildEach = false;
        bool each = false;

        // A nested right argument is (pattern (mode [repeat])) or (pattern mode repeat). A plain
        // right argument keeps mode 0 and repeat 0.
        if (right.Type == DT.Aval)
        {
            int rightMode;
            switch (right.Nelm)
            {
                case 2:
                    // First element(s) is(are) [mode] and [repeat]
                    var opts = right.Pick(1);
                    if (opts.Rank > 1)
                        throw new RankError();
                    switch (opts.Nelm)
                    {
                        case 1:
                            rightMode = opts.PickInt(0);
                            rightFlags = 0;
                            break;
                        case 2:
                            rightMode = opts.PickInt(0);
                            rightFlags = opts.PickInt(1);
                            break;
                        default:
                            throw new LengthError();
                    }
                    break;

                case 3:
                    rightMode = right.PickInt(1);
                    rightFlags = right.PickInt(2);
                    break;

                default:
                    throw new LengthError();
            }
            // Right is replaced by its pattern only after the options have been read from it.
            right = right.Pick(0);
            if (right.Rank > 1)
                throw new RankError();

            // Repeat 1 steps past each match by its length. Repeat 2 steps by one, so matches may
            // overlap.
            switch (rightFlags)
            {
                case 0:
                    // Default - first match only
                    break;
                case 1:
                    wildEach = true; // non-overlapping each match, if match continue giving index and move next = match + length
                    break;
                case 2:
                    wildEach = each = true;  // overlapping each match, if match continue giving index and move next = match + 1
                    break;
                default:
                    throw new IndexError("repeat value must be 0, 1, or 2");
            }

            switch (rightMode)
            {
                case 0:
                    // Pattern is right argument matching is literal.
                    break;
                case 1:
                    wildMode = true; // Pattern is a regular expression.
                    break;
                case 2:
                    wildMode = wildModeOn = true; // Pattern is a wildcard.
                    break;
                default:
                    throw new IndexError("mode value must be 0, 1, or 2");
            }
        }

        // We will need to search through left argument, by offset.

        bool byteFlag = true;         // Start assuming both left and right are byte
        DT lType = left.Type;
        DT rType = right.Type;
        var lByte = ReadOnlySpan<byte>.Empty;
        var lChar = ReadOnlySpan<char>.Empty;
        var rByte = ReadOnlySpan<byte>.Empty;
        var rChar = ReadOnlySpan<char>.Empty;
        int lCount = 0;
        int rCount = 0;

        Regex? rightRegex = null;
        if (wildMode)
        {
            byteFlag = false;
            var pattern = right.GetString();
            // An empty pattern skips all searching and returns the empty result that ShortCircuit
            // builds.
            if (pattern.Length == 0)
                return ShortCircuit(wildEach, ref apl);

            if (wildModeOn)
                // Wildcard
                // Transform the wildcard into a regex. 
                // Evaluate the regex once and use as needed.
                pattern = WildcardToRegex(pattern);

            try
            {
                // When searching backwards the regex itself runs right to left, so the first match
                // enumerated is the last one in the text.
                rightRegex = new Regex(pattern, last ? RegexOptions.RightToLeft : RegexOptions.None);
            }
            catch (RegexParseException rpe)
            {
                // A bad pattern is reported as a DOMAIN ERROR rather than letting the parse
                // exception escape.
                throw new DomainError(rpe.Message);
            }

            // Regex needs chars, so 1-byte char left data is read as characters, and numeric left data
            // is a DOMAIN ERROR.
            lChar = lType switch
            {
                DT.Zc => left.AsChar(),
                DT.Char => left.CharValues,
                DT.String => left.GetString(),
                _ => throw new DomainError(),
            };
            lCount = lChar.Length;
        }
        else
        {
            switch (rType)
            {
                case DT.Zc:
                    {
                        // The byte path is taken only when both sides are 1-byte chars. A 1-byte
                        // pattern against char data is compared as chars.
                        if (lType == DT.Zc)
                        {
                            // bool -> bool
                            lByte = left.ZcValues;
                            rByte = right.ZcValues;
                            lCount = lByte.Length;
                            rCount = rByte.Length;
                        }
                        else
                        {
                            // char-bool
                            byteFlag = false;
                            rChar = right.AsChar();
                            lChar = lType switch
                            {
                                DT.Char => left.CharValues,
                                DT.String => left.GetString(),
                                _ => throw new DomainError(),
                            };
                            lCount = lChar.Length;
                            rCount = rChar.Length;
                        }
                    }
                    break;

                case DT.Char:
                case DT.String:
                    {
                        byteFlag = false;
                        rChar = rType == DT.Char ? right.CharValues : right.GetString();
                        rCount = rChar.Length;

                        lChar = lType switch
                        {
                            DT.Zc => left.AsChar(),
                            DT.Char => left.CharValues,
                            DT.String => left.GetString(),
                            _ => throw new DomainError(),
                        };
                        lCount = lChar.Length;
                    }
                    break;

                default:
                    throw new DomainError();
            }

            // An empty literal pattern returns early, before any displacement is applied.
            if (rCount == 0)
                return ShortCircuit(wildEach, ref apl);
        }


        if (displaceFlag)
        {
            // After this block 0 ≤ start and end ≤ lCount. The slices below depend on that bound.
            if (twoFlag)
            {
                // Left argument has a displacement.
                if (end < start)
                    // End is earlier than start. Return ∅
                    start = end = 0;
                else if (start < 0)
                    // Start < 0, 0 is the earliest position that ⎕FIND can start at
                    start = 0;
                else if (start >= lCount)
                    // Start is past the end. ⎕FIND can start after the last position.
                    start = lCount;

                if (end > lCount)
                    // ⎕FIND can search through the last position.
                    end = lCount;
                else if (end < start)
                    // End is before the earliest position. Return ∅
                    end = start;
            }
            else
            {
                // use last to determine search pattern
                if (last)
                {
                    // Scanning backwards with an auto displacement is it doesn't go past the end of the data.
                    if (start < lCount)
                    {
                        // If start is less than data length then
                        // it becomes end and
                        // start becomes zero 
                        end = Math.Max(start, 0);
                        // With a single displacement a backward search covers [0, start). For
                        // example, start 5 on 10 elements searches positions 0 to 4.
                        start = 0;
                    }
                    else
                    {
                        // Otherwise, start zero and end equal to the data length to search the entire data.
                        start = 0;
                        end = lCount;
                    }
                }
                else
                {
                    // Scanning forwards with an auto displacement so it doesn't go past the beginning of the data.
                    if (start <= 0)
                    {
                        // If start is zero or less then data length then
                        // start becomes zero.
                        // End becomes data length to search the entire data.
                        start = 0;
                        end = lCount;
                    }
                    else if (start >= lCount)
                    {
                        // If start is at or past the data length then
                        // return ∅.
                        start = end = lCount;
                    }
                    else
                    {
                        // Otherwise, end becomes data length to search the balance of the data.
                        end = lCount;
                    }
                }
            }
        }
        else
        {
            // No displacement, search the entire data.
            start = 0;
            end = lCount;
        }

        // Regex search that is not overlapping enumerates every match in one pass over the
        // displaced slice. Overlapping regex search falls through to the stepping loop below.
        if (wildMode && !each)
        {
            //Shortcut after displacement adjustments before conversion to a list.

            // We are in wildMode and only searching for one instance with offset adjustments.
            var foundData = new List<int> { };

            var matches = rightRegex.EnumerateMatches(lChar.Slice(start, end - start));
            if (wildEach)
            {
                // Returns each non-overlapping match and the position where it was found
                while (matches.MoveNext())
                {
                    var match = matches.Current;
                    int foundStart = match.Index;
                    int foundEnd = foundStart + match.Length;

                    // Match indexes are relative to the slice, so the slice start and origin are
                    // both added.
                    int originOffset = start + origin;
                    foundData.Add(foundStart + originOffset);
                    foundData.Add(foundEnd + originOffset);
                }

                // The result has one row of (start end) per match. Count >> 1 is the row count,
                // and no matches gives a 0×2 result.
                return new Aval(foundData, [foundData.Count >> 1, 2]);
            }
            else
            {
                if (matches.MoveNext())
                {
                    // Returns the first found match position.
                    var match = matches.Current;
                    int foundStart = match.Index + start + origin;
                    int foundEnd = foundStart + match.Length;

                    return new Aval(foundStart, foundEnd);
                }
                else
                {
                    // No match returns origin-1 twice, which is ¯1 ¯1 in zero-based terms and
                    // matches the literal path's (-1,-1)+origin.
                    int zilde = origin - 1;
                    return new Aval(zilde, zilde);
                }
            }
        }
        else
        {
            // We are not in wildMode or are searching for each occurrence without offset adjustments.
            if (wildEach)
            {
                var foundData = new List<int> { };

                while (start < end)
                {
                    // Loop to find matching range. If found, record data.
                    int foundStart;
                    int foundEnd;

                    if (byteFlag)
                    {
                        (foundStart, foundEnd) = Find(lByte, rByte, last, start, end);
                    }
                    else if (wildMode)
                    {
                        (foundStart, foundEnd) = Find(lChar, rightRegex, start, end);
                    }
                    else
                    {
                        (foundStart, foundEnd) = Find(lChar, rChar, last, start, end);
                    }
                    if (foundStart < 0)
                        // ⎕FIND reached the end of the left argument.
                        break;

                    foundData.Add(foundStart + origin);
                    foundData.Add(foundEnd + origin);
                    // A zero-length match always steps by one. Otherwise start would never advance
                    // and the loop would not end.
                    if (each || foundStart == foundEnd)
                    {
                        // Overlapping search
                        if (last)
                            end = foundEnd - 1;
                        else
                            start = foundStart + 1;
                    }
                    else
                    {
                        // Non overlapping search
                        if (last)
                            end = foundStart;
                        else
                            start = foundEnd;
                    }
                }

                // each flags is used when 'all' of the matches are requested
                return new Aval(foundData, [foundData.Count >> 1, 2]);
            }
            else
            {
                int foundStart;
                int foundEnd;

                if (byteFlag)
                {
                    (foundStart, foundEnd) = Find(lByte, rByte, last, start, end);
                }
                else
                {
                    (foundStart, foundEnd) = Find(lChar, rChar, last, start, end);
                }

                // A miss from Find is (-1,-1), so with origin added it reads origin-1 twice, the
                // same as the regex no-match result.
                return new Aval(foundStart + origin, foundEnd + origin);
            }
        }
    }

    // Find matching search item
    static (int, int) Find(ReadOnlySpan<byte> left, ReadOnlySpan<byte> right, bool last, int offset, int endOffset)
    {
        // The offsets are zero-based and need 0 ≤ offset ≤ endOffset ≤ left.Length. The found
        // index is shifted back by offset into whole-span terms.
        left = left.Slice(offset, endOffset - offset); // Get the correct slice of data based on the search range.

        int start = last
            ? left.LastIndexOf(right)
            : left.IndexOf(right);

        if (start >= 0)
        {
            start += offset;
            return (start, start + right.Length);
        }

        return (-1, -1);
    }

    static (int, int) Find(ReadOnlySpan<char> left, ReadOnlySpan<char> right, bool last, int offset, int endOffset)
    {
        left = left.Slice(offset, endOffset - offset);
        int start = last
            ? left.LastIndexOf(right)
            : left.IndexOf(right);

        if (start >= 0)
        {
            start += offset;
            return (start, start + right.Length);
        }

        return (-1, -1);
    }

    /// <summary>
    /// This path only finds forward. A backward search depends on the regex having been built with
    /// RightToLeft.
    /// </summary>
    static (int, int) Find(ReadOnlySpan<char> left, Regex regex, int offset, int endOffset)
    {
        // RegExp doesn't take a start or endOffset. So pass in a trimmed slice of what we are looking for.
        var matches = regex.EnumerateMatches(left.Slice(offset, endOffset - offset));

        if (matches.MoveNext())
        {
            var match = matches.Current;
            int foundStart = match.Index + offset;
            int foundEnd = foundStart + match.Length;

            return (foundStart, foundEnd);
        }

        return (-1, -1);
    }

    /// <summary>
    /// Converts a simple wildcard pattern to a .NET regex pattern.
    /// Handles ? and * as wildcards, escapes other regex metacharacters.
    /// </summary>
    /// <param name="pattern">The wildcard pattern (e.g. "*.txt" or "file?.log")</param>
    /// <returns>A regex pattern string equivalent to the wildcard</returns>
    static string WildcardToRegex(string pattern)
    {
        var sb = new StringBuilder();

        foreach (char c in pattern)
        {
            switch (c)
            {
                case '*':
                    sb.Append(".*");   // zero or more characters
                    break;
                case '?':
                    sb.Append('.');    // exactly one character
                    break;
                // Escape regex metacharacters
                case '\\':
                case '^':
                case '$':
                case '{':
                case '(':
                case ')':
                case '[':
                case '.':
                case '+':
                case '|':
                    sb.Append('\\').Append(c);
                    break;
                default:
                    sb.Append(c);      // all other chars are safe as-is
                    break;
            }
        }

        return sb.ToString();
    }

}
