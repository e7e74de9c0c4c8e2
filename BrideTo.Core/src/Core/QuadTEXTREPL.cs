namespace BrideTo.Core
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;

    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.TEXTREPL, "CodeBy: Alex",
                               "Done",
                               "CheckBy: Alex",
                               "TestBy: Alex")]
        internal static Aval TEXTREPL(Apl apl, Aval avLeft, Aval avRight)
        {
            // Extract the left argument text
            string leftValue;
            switch (avLeft.Type)
            {
                case DT.Zc:
                case DT.Char:
                    if (avLeft.Rank != 1)
                        throw new RankError("⎕TEXTREPL: Left Argument: Char type: Rank ≠ 1");

                    leftValue = avLeft.GetString();
                    break;

                case DT.String:
                    if (avLeft.Rank != 0)
                        throw new RankError("⎕TEXTREPL: Left Argument: String type: Rank ≠ 0");
                    leftValue = avLeft.StringValues[0];
                    break;

                default:
                    throw new DomainError("⎕TEXTREPL: Left Argument: Type not supported");
            }

            Aval avOut;
            // *** IMPLEMENTATION-DEFINED for NO-OP cases: #no-op
            // Not defined by ISO for a zero-length vector, but returns input unchanged here
            if (leftValue == "")
            {
                // NO-OP (explicit): empty left argument. 
                // Returns the Right Argument unmodified.
                avOut = avRight;
            }
            else
            {
                // Extract the target replacement pairs list from the Left Arg
                if (!(leftValue.Length > 1))
                    throw new LengthError("⎕TEXTREPL: Left Argument");

                char repChar = leftValue[0];
                // A delimiter followed by nothing splits into fewer than 2 parts and is rejected,
                // as is an odd count.
                string[] targetPairs = leftValue[1..].Split(repChar);
                if (targetPairs.Length < 2)
                    throw new LengthError("⎕TEXTREPL: Left Argument");

                if (targetPairs.Length % 2 != 0)
                    throw new LengthError("⎕TEXTREPL: Left Argument: Unpaired elements");
                
                // Case-split to pick up target value from Right Argument
                switch (avRight.Type)
                {
                    // ISO:  STRING (1.2 string types)
                    case DT.String:
                        if (avRight.Rank > 0)
                            throw new RankError("⎕TEXTREPL: Right Argument: String type: Rank > 0");
                        // Process the string scalar
                        // avRight is STRING
                        string rarg0 = avRight.GetString();
                        // Process the Left Argument pairs to do the replacements
                        rarg0 = TextReplPreventOverlap(repChar, targetPairs, rarg0);
                        avOut = new Aval(rarg0);
                        break;

                    // ISO 'CHAR'
                    case DT.Zc:
                    case DT.Char:
                    case DT.Ucs:
                        if (avRight.Rank > 1)
                            throw new RankError("⎕TEXTREPL: Right Argument: Char Type: Rank > 1");
                        // Process the Right Argument char vector
                        // Process avRight as CHAR
                        string char0v = avRight.GetString();
                        // Release the Right Argument
                        avRight = Aval.Const(MC.MCQTCNUL);
                        // Process the Left Argument pairs to do the replacements
                        char0v = TextReplPreventOverlap(repChar, targetPairs, char0v);
                        avOut = Aval.MakeChars(char0v);
                        break;

                    // Ext: Nested
                    case DT.Aval:
                        // Check input shape
                        if (avRight.Rank != 1)
                            throw new RankError("");

                        // Check input shape
                        if (avRight.Shape[0] != 2)
                            throw new LengthError("");

                        // Unpick the Right Argument elements
                        string rargStr = avRight.PickString(0);
                        // The second item selects chained replacement, where later pairs may match
                        // text that earlier pairs inserted. When it is false, each replacement is
                        // protected from the later pairs.
                        bool rargBool = avRight.PickBool(1);

                        if (rargBool)
                        {
                            rargStr = TextReplPermitOverlap(targetPairs, rargStr);
                        }
                        else
                        {
                            rargStr = TextReplPreventOverlap(repChar, targetPairs, rargStr);
                        }

                        // The result keeps the first item's kind, either a string scalar or a
                        // character vector.
                        if (avRight.Pick(0).Type == DT.String)
                            avOut = new Aval(rargStr);
                        else
                            avOut = Aval.MakeChars(rargStr);
                        break;

                    default:
                        throw new DomainError("⎕TEXTREPL: Right Argument: Unsupported type");
                }
            }

            return avOut;
        }

        #region TEXTREPL Helper Functions 

        /// <summary>
        /// Applies each pair in turn to the whole text, so output from one pair can be rewritten by
        /// the next. Both branches give the same result. Above 6 pairs a StringBuilder is used to
        /// avoid a new string for every pair.
        /// </summary>
        private static string TextReplPermitOverlap(string[] lArgs, string rArg)
        {
            int t;
            if (lArgs.Length <= 12)
            {
                // Original chain-replacement work, with overlap permitted
                string result = rArg;
                for (int i = 0; i < lArgs.Length / 2; ++i)
                {
                    t = 2 * i;
                    if (lArgs[t].Length == 0)
                        continue; // #no-op, as in TextReplPreventOverlap
                    result = result.Replace(lArgs[t], (lArgs[t + 1]));
                }

                return result;
            }
            else
            {
                // Alternative with better performance for longer arrays
                StringBuilder sb = new(rArg);
                for (int i = 0; i < lArgs.Length / 2; ++i)
                {
                    t = 2 * i;
                    if (lArgs[t].Length == 0)
                        continue; // #no-op, as in TextReplPreventOverlap
                    sb.Replace(lArgs[t], lArgs[t + 1]);
                }
                return sb.ToString();
            }
        }

        private static string TextReplPreventOverlap(char d, string[] lArgs, string rArg)
        {
            // This is a more thorough segmented-replace that doesn't permit
            // replacement text to overlap with an already-replaced region.

            string currentDataRegion = rArg;
            // The meta copy tracks the same text with every replaced span overwritten by the
            // delimiter. Later pairs search only the meta copy, so they cannot match inside
            // inserted text, unless a search string contains the delimiter.
            string currentMetaRegion = rArg;
            int matchCount;
            for (int i = 0; i < lArgs.Length/2; ++i)
            {
                int t = 2 * i;
                string toChange = lArgs[t];
                string toBeSet = lArgs[t + 1];
                int lToChange = toChange.Length;

                if (toChange.Length == 0)
                {
                    // #no-op
                    // NO-OP: We don't support insertion and have no way to meaningfully represent it.
                    // See the TEXTREPL spec for more discussion on the ambiguity of this case
                    continue;
                }

                // Collect all match indices in a single pass
                matchCount = 0;
                int searchStart = 0;
                int idx = currentMetaRegion.IndexOf(toChange, StringComparison.Ordinal);
                if (idx < 0)
                    continue; // No matches for this pair

                // Matches do not overlap, because the search resumes after each whole match. In
                // "aaa" with "aa", only position 0 matches.
                int[] matchIdxs = new int[16];
                do
                {
                    if (matchCount == matchIdxs.Length)
                        Array.Resize(ref matchIdxs, matchIdxs.Length * 2);
                    matchIdxs[matchCount++] = idx;
                    searchStart = idx + lToChange;
                    idx = currentMetaRegion.IndexOf(toChange, searchStart, StringComparison.Ordinal);
                } while (idx >= 0);

                // The filler has the length of the replacement, so data and meta stay the same
                // length and the match positions line up in both.
                string fillData = new(d, toBeSet.Length);
                int lenDelta = toBeSet.Length - lToChange;

                // Build new strings in one linear pass
                StringBuilder dataBuilder = new(currentDataRegion.Length + matchCount * lenDelta);
                StringBuilder metaBuilder = new(currentMetaRegion.Length + matchCount * lenDelta);

                int readStart = 0;
                for (int m = 0; m < matchCount; ++m)
                {
                    int pos = matchIdxs[m];
                    // Copy up to match
                    dataBuilder.Append(currentDataRegion, readStart, pos - readStart);
                    metaBuilder.Append(currentMetaRegion, readStart, pos - readStart);
                    // Append replacement
                    dataBuilder.Append(toBeSet);
                    metaBuilder.Append(fillData);
                    readStart = pos + lToChange;
                }
                // Append the tail
                dataBuilder.Append(currentDataRegion, readStart, currentDataRegion.Length - readStart);
                metaBuilder.Append(currentMetaRegion, readStart, currentMetaRegion.Length - readStart);

                currentDataRegion = dataBuilder.ToString();
                currentMetaRegion = metaBuilder.ToString();

            }
            return currentDataRegion;
        }


        #endregion TEXTREPL Helper Functions 



    }
}
