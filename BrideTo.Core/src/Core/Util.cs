namespace BrideTo.Core;

using BrideTo.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Pattern matching for :CaseLike and :Catch, and the name patterns of )FNS, )VARS and )NAMES.
/// </summary>
internal static class Util
{
    /// <summary>
    /// Matches text against a Like pattern: * any characters, ? one character, # one digit,
    /// [list] one character of the list.
    /// </summary>
    internal static bool MatchPattern(Aval text, Aval pattern)
    {
        return LikeOperator.LikeString(text.GetString(), pattern.GetString(), CompareMethod.Binary);
    }

    internal static bool IsMatch(string name, List<Regex> patterns)
    {
        return patterns.Any(pattern => pattern.IsMatch(name));
    }

    /// <summary>
    /// One pattern per blank-separated word, matching whole names: a word with * or ? and no other
    /// regex character is a wildcard, a word with other regex characters a regex, anything else an
    /// exact name. Null when there are no words.
    /// </summary>
    internal static List<Regex> ParseNamePatterns(string text, out bool hasWildCardOrRegex)
    {
        hasWildCardOrRegex = false;
        var words = text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return null!;
        }
        var patterns = new List<Regex>();
        foreach (var word in words)
        {
            string escaped = Regex.Escape(word);
            string pattern = escaped;
            if (escaped.Replace(@"\*", "").Replace(@"\?", "").Contains('\\'))
            {
                pattern = word;
            }
            else if (word.IndexOfAny(new[] { '*', '?' }) >= 0)
            {
                pattern = escaped.Replace(@"\*", ".*").Replace(@"\?", ".");
            }
            hasWildCardOrRegex |= pattern != escaped;
            patterns.Add(new Regex("^(?:" + pattern + ")$"));
        }
        return patterns;
    }
}
