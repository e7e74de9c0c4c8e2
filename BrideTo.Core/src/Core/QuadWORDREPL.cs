/*
 * Implements ⎕WORDREPL, which applies find/replace pairs to text and replaces only matches that
 * pass a word-boundary test against the characters in ⎕WORDREPLA. The left argument is a delimited
 * list whose first character separates the entries, read as old/new pairs. The right argument is a
 * string, a character vector, or a two-item nested vector of text and a flag that allows
 * overlapping matches. WordReplPreventOverlap and WordReplPermitOverlap apply the pairs in order,
 * each scanning matches right to left and calling IsWord before each replacement.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.VisualBasic;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.WORDREPL,
            "CodeBy: Sam",
            "Done",
            null, null, null, null, null,
            null, null,
            15)]
        internal static Aval WORDREPL(Apl apl, Aval avLeft, Aval avRight)
        {
            if (avLeft == null)
                throw new ValenceError("'VALENCE ERROR: Left argument required");

            string A;
            string[] I = new string[] { };
            switch (avLeft.Type)
            {
                case DT.Char:
                case DT.Zc:
                {
                    if (avLeft.Rank != 1)
                        throw new RankError("⎕WORDREPL: Left Argument: Char type: Rank ≠ 1");
                    A = avLeft.GetString();
                    break;
                }
                    
                case DT.String:
                {
                    if (avLeft.Rank != 0)
                        throw new RankError("⎕WORDREPL: Left Argument: String type: Rank ≠ 0");
                    A = avLeft.StringValues[0];
                    break;
                }
                default:
                    throw new DomainError("⎕WORDREPL: Left Argument: Type not supported");
            }

            Aval Z;
            // An empty left list replaces nothing and returns the right argument itself.
            if (A == "")
                Z = avRight;
            else
            {
                if (A.Length <= 1)
                    throw new LengthError("⎕WORDREPL: Left Argument");

                // The first character is the delimiter, so '/cat/dog/a/b' splits into cat, dog, a
                // and b, giving the pairs cat→dog and a→b. '/cat' yields a single entry and
                // '/cat/dog/a' an odd count; both raise LengthError.
                var c = A.Substring(0, 1);
                I = A.Substring(1).Split(c);
                if (I.Length < 2)
                    throw new LengthError("⎕WORDREPL: Left Argument");
                if (I.Length % 2 != 0)
                    throw new LengthError("⎕WORDREPL: Left Argument: Unpaired elements");

                // The ⎕WORDREPLA characters decide word boundaries in IsWord.
                var d0 = apl.QuadWORDREPLA.GetString();

                switch (avRight.Type)
                {
                    // The result keeps the right argument's kind: a string scalar stays a string,
                    // and character data comes back as a character vector.
                    case DT.String:
                    {
                        if (avRight.Rank > 0)
                            throw new RankError("⎕WORDREPL: Right Argument: String type: Rank > 0");
                        var y = WordReplPreventOverlap(d0, c[0], I, avRight.GetString());
                        Z = new Aval(y);
                        break;
                    }
                    
                    case DT.Ucs:
                    case DT.Zc:
                    case DT.Char:
                    {
                        if (avRight.Rank > 1)
                            throw new RankError("⎕WORDREPL: Right Argument: Char Type: Rank > 1");
                        var y = WordReplPreventOverlap(d0, c[0], I, avRight.GetString());
                        Z = Aval.MakeChars(y, true);
                        break;
                    }
                    
                    // A nested right argument must be exactly (text flag). A true flag selects the
                    // overlapping scan, and the result type follows the type of the text item.
                    case DT.Aval:
                    {
                        if (avRight.Rank != 1)
                            throw new RankError("");
                        if (avRight.Shape[0] != 2)
                            throw new LengthError("");
                        var b = avRight.PickBool(1);
                        string y;
                        if (b)
                            y = WordReplPermitOverlap(d0, c[0], I, avRight.PickString(0));
                        else
                            y = WordReplPreventOverlap(d0, c[0], I, avRight.PickString(0));

                        if (avRight.Pick(0).Type == DT.String)
                            Z = new Aval(y);
                        else
                            Z = Aval.MakeChars(y, true);
                        break;
                    }
                    default:
                        throw new DomainError("⎕WORDREPL: Right Argument: Unsupported type");
                }
            }

            return Z;
        }

        /// <summary>
        /// Decides whether the match of srcWord at start in sb may be replaced. If the word has no
        /// ⎕WORDREPLA characters, or has neither end in the set, any match is accepted. Otherwise
        /// the match is rejected when the character after it is in the set, or when its first
        /// character and the one before it are both in the set. With a set holding the letters but
        /// not the space, cat matches in 'the cat' but not in 'cats'.
        /// </summary>
        private static bool IsWord(string srcWord,
            StringBuilder sb, int start, int length, string wordReplA)
        {
            // An empty word is never replaced.
            if (length == 0)
                return false;
            
            bool hasLeftRight = false;
            
            for (int i = 0; i < srcWord.Length; i++)
                if (wordReplA.Contains(srcWord[i]))
                {
                    hasLeftRight = true;
                    break;
                }

            if (!hasLeftRight)
                return true;
            
            bool samlb = false;
            
            if (wordReplA.Contains(srcWord[0]))
                samlb = true;
            if (wordReplA.Contains(srcWord[length - 1]))
                samlb = true;
            
            if (!samlb)
                return true;
            
            var lengthSb = sb.Length;
            bool preceding;
            
            if (start == 0 || !wordReplA.Contains(sb[start]))
                preceding = true;
            else
                preceding = !wordReplA.Contains(sb[start - 1]);
            
            if (lengthSb == start + length || !wordReplA.Contains(sb[start + length]) ) 
                return preceding;

            return preceding && !wordReplA.Contains(sb[start + length]);

        }
        
        /// <summary>
        /// Allows/Permits Overlapping
        /// </summary>
       private static string WordReplPermitOverlap(string wordReplA, char d, string [] lArgs, string rArg)
        {
            // Each pair works on the output of the previous pair, so later pairs can match text
            // just inserted.
            string Z = rArg;

            for (int i = 0; i < lArgs.Length / 2; i++)
            {
                int j = 2 * i;
                var word = lArgs[j];
                var newWord = lArgs[j + 1];
                var wordLen = word.Length;

                List<int> list = new List<int>();
                // Advancing by one also finds overlapping occurrences: 'aa' in 'aaa' is found at 0
                // and at 1.
                for (int k = 0; k <= Z.Length - wordLen; )
                {
                    k = Z.IndexOf(word, k, System.StringComparison.Ordinal);
                    if (k == -1)
                    {
                        break;
                    }
                    list.Add(k);
                    k++;
                }
                // Replacing from the rightmost match leftward keeps the earlier positions valid
                // when the new word has a different length. StringBuilder.Replace over a range
                // changes nothing if an earlier edit already altered the text there.
                list.Reverse();
                var sb = new StringBuilder(Z);
                foreach (var I9 in list)
                {
                    // The boundary test sees the partly edited text, including replacements
                    // already made further right.
                    if (IsWord(word,sb,I9, wordLen, wordReplA))
                        sb.Replace(word, newWord, I9, wordLen);
                }
                Z = sb.ToString();
            }

            return Z;
        }
        /// <summary>
        /// Prevents/Doesn't Permit Overlapping
        /// </summary>
       private static string WordReplPreventOverlap(string wordReplA, char d, string [] lArgs, string rArg)
        {
            // Z1 collects the output, while rArg becomes a shadow copy in which each replacement
            // is written as a delimiter run of the new word's length. Both keep the same length,
            // so positions found in the shadow line up with Z1. Later pairs cannot match inside
            // inserted text, since the delimiter never occurs in a pair word.
            var Z1 = new StringBuilder(rArg);

            for (int i = 0; i < lArgs.Length / 2; i++)
            {
                int j = 2 * i;
                var word = lArgs[j];
                var newWord = lArgs[j + 1];
                var wordLen = word.Length;
                var newWordRdb = new string(d, newWord.Length);

                var list = new List<int>();
                // Stepping past each match finds only non-overlapping occurrences, and the minimum
                // step of 1 lets an empty word still reach the end.
                for (int k = 0; k <= rArg.Length - wordLen; )
                {
                    k = rArg.IndexOf(word, k, System.StringComparison.Ordinal);
                    if (k == -1)
                    {
                        break;
                    }
                    list.Add(k);
                    k += System.Math.Max(wordLen, 1);
                }
                // Matches are handled from right to left so earlier positions stay valid in Z1
                // after a length change.
                list.Reverse();
                var sb = new StringBuilder(rArg);

                // Take pairs a→b then b→c on 'a b' with delimiter /, assuming each match passes
                // IsWord. The first pair leaves 'b b' with shadow '/ b', so the second pair
                // matches only at index 2 and the result is 'b c'.
                foreach (var I9 in list)
                {
                    if (IsWord(word,Z1,I9, wordLen, wordReplA))
                    {
                        Z1.Replace(word, newWord, I9, wordLen);
                        sb.Replace(word, newWordRdb, I9, wordLen);
                    }
                }
                rArg = sb.ToString();
            }
            return Z1.ToString();
        }
    }
}
