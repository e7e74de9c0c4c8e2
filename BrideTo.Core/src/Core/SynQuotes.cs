using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// This is for the editor pattern matching on quoted nouns using SynQuotes.MatchQuotes for quoted Identifiers (not string literals)
    /// Pattern matching on APL string literals uses SynQuotes.MatchStringQuotes.
    /// </summary>
    internal class SynQuotes
    {
        // for quoted nouns
        /// <summary>
        /// pattern matching for the editor.
        /// MatchQuotes works on quoted nouns.
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="pos"></param>
        /// <param name="startPos"></param>
        /// <param name="startLen"></param>
        /// <param name="endPos"></param>
        /// <param name="endLen"></param>
        /// <param name="lookLeft"></param>
        /// <returns></returns>
        internal static bool MatchQuotes(SynNodes nodes, int pos,
          ref int startPos, ref int startLen, ref int endPos, ref int endLen,
          bool lookLeft)
        {
            int count = nodes.Count;
            for (int i = 0; i < count; )
            {
                SynNode node = nodes[i];      // get the node and its text
                // end is the offset of the last character; node.End is compared as the offset just
                // past it.
                int end = node.Position + node.Length - 1;
                if (node.Type != SynType.Var)
                {
                    i++;
                    continue;
                }
                // With lookLeft, a cursor right after the token still counts, so end moves one
                // further.
                if (pos > (lookLeft == true ? node.End : end))
                {
                    i++;
                    continue;
                }

                if (node.HasError)
                {
                    return false;
                }

                // from inside quotes, either side
                if ((pos > node.Position && pos < end)
                    || pos < node.Position)
                {
                    if (lookLeft == true && pos == node.Position + 1)
                    {
                        startPos = node.Position;
                        endPos = end;
                        endLen = startLen = 1;
                        return true;
                    }
                    return false;   // cannot match starting quote
                }

                if (pos > end)
                {
                    if (lookLeft == true && pos == node.End)
                    {
                        startPos = node.Position;
                        endPos = end;
                        endLen = startLen = 1;
                        return true;
                    }
                    i++;
                    continue;
                }

                // The cursor is on the first or last quote character, so both quotes are
                // highlighted, each one character wide.
                startPos = node.Position;
                endPos = end;
                endLen = startLen = 1;
                return true;

            }
            // else - no match, no change;
            return false;
        }


        // for '' string literals
        /// <summary>
        /// MatchStringQuotes uses « » and startPos to match quote bars of string literals.
        /// The rest is specific behavior on the quote char itself.
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="pos"></param>
        /// <param name="startPos"></param>
        /// <param name="startLen"></param>
        /// <param name="endPos"></param>
        /// <param name="endLen"></param>
        /// <param name="lookLeft"></param>
        /// <returns></returns>
        internal static bool MatchStringQuotes(SynNodes nodes, int pos,
          ref int startPos, ref int startLen, ref int endPos, ref int endLen,
          bool lookLeft)
        {
            // startPos is read as state here: -1 means no « quote bar is open. The caller must
            // seed it, since it is tested before this method writes it.
            int count = nodes.Count;
            int jumpOverQuoteBar = 0;   // width of an inner « quote bar
            for (int i = 0; i < count; )
            {
                SynNode node = nodes[i];      // get the node and its text
                int end = node.Position + node.Length - 1;
                if (node.Type != SynType.String)
                {
                    // Without lookLeft, a cursor inside a CHINT2 token blocks any string match.
                    if (node.Type == SynType.Char
                        && lookLeft == false  // not for intellisense
                        && pos >= node.Position
                        && pos < node.End)
                    {
                        return false;   // cannot highlight inside this token
                    }
                    i++;
                    continue;
                }
                if (node.HasError)
                {
                    // A flagged string is skipped, but a flagged last token ends the search.
                    if(i == count -1)
                    {
                        return false;
                    }
                    i++;
                    continue;
                }
                if (pos > (lookLeft == true ? node.End : end))
                {
                    // For strings left of the cursor, a « opens a span and a » closes it, so
                    // startPos holds the start of the innermost open quote bar.
                    if (startPos == -1 && node.Text[0] == '«')
                    {
                        startPos = node.Position;    // open quote bar found
                    }
                    if(node.Text[node.Length - 1] == '»')
                    {
                        startPos = -1;
                        if (pos == node.End)
                        {
                            if (i == count - 1)
                            {
                                return false;
                            }
                            i++;
                            continue;
                        }
                    }
                    i++;
                    continue;
                }

                // When the second character is «, each quote edge is two characters wide, which
                // widens the inner range and the lengths below.
                if (node.Length > 1 && node.Text[1] == '«')
                {
                    jumpOverQuoteBar = 1;
                }
                if (pos > node.Position + jumpOverQuoteBar && pos < (end - jumpOverQuoteBar)
                    || pos < node.Position)
                {
                    if (lookLeft == true && pos == node.Position + 1 + jumpOverQuoteBar)
                    {   
                        if (node.Text[0] == '«')
                        {
                            startPos = node.Position; // seed start position for matching the closing quote bar
                        }
                        if (node.Text[node.Length - 1] == '»')
                        {
                            if(pos == end)
                            {
                                endPos = end - jumpOverQuoteBar;
                                // For a token with an inner quote bar, both highlights are two
                                // characters wide. For example, the end is end-1 with length 2.
                                endLen = startLen = 1 + jumpOverQuoteBar;
                                return true;
                            }
                        }
                        else
                        {
                            i++;
                            continue;
                        }

                    }

                    // A span opened earlier is still pending, so this token may hold its closing
                    // ».
                    if(startPos != -1)
                    { // we seeded the start position of a search
                        if(node.Text[node.Length - 1] == '»')
                        {
                            
                            if(lookLeft == false)
                            {                            
                                if(pos < node.Position
                                    || (pos == node.End - 1))
                                {
                                    // Only the » character is highlighted, even if the quote bar
                                    // is wider.
                                    endPos = node.End - 1; // select only the »
                                    endLen = startLen = 1; // of the quote bar
                                    return true;
                                }
                            }
                            else 
                            {
                                if(pos == startPos + 1 + jumpOverQuoteBar)
                                {
                                    endPos = node.End - 1 - jumpOverQuoteBar;
                                    endLen = startLen = 1 + jumpOverQuoteBar;
                                    return true;
                                }
                                return false; // can't match before the closing character.
                            }
                            // drop thru
                        }
                        if (pos < node.Position)
                        {
                            i++;
                            continue;
                        }
                    }
                    return false;
                }
                if (pos > end)
                {
                    if (lookLeft == true && pos == node.End)
                    {
                        if (node.Text[0] == '«')
                        {
                            startPos = node.Position;
                        }
                        if (node.Text[node.Length - 1] == '»')
                        {
                            endPos = end - jumpOverQuoteBar;
                            endLen = startLen = 1 + jumpOverQuoteBar;
                            return true;
                        }
                        else
                        {
                            i++;
                            continue;
                        }
                    }
                    i++;
                    continue;
                }

                // from here on the cursor is at least on an edge
                if (jumpOverQuoteBar == 0)
                {
                    if (node.Text[0] == '«' && node.Text[node.Length - 1] == '»')
                    {   // both are there
                        startPos = node.Position;
                        endPos = end - jumpOverQuoteBar;
                        endLen = startLen = 1 + jumpOverQuoteBar;
                        return true;
                    }
                    else if (node.Text[0] == '«')
                    { // opening quote bar only
                        // A string starting with « opens a span whose closing » comes in a later
                        // token, so the scan goes on.
                        startPos = node.Position;
                        if (!lookLeft)
                        {
                            if (pos > node.Position)
                            {
                                return false;
                            }
                            i++;
                            continue;
                        }
                        i++;
                        continue;
                    }
                    else if (node.Text[node.Length - 1] == '»')
                    {  // closing quote bar only
                        if (pos == node.End - 1)
                        {
                            endPos = node.End - 1;
                            endLen = startLen = 1;
                            return true;
                        }
                        return false;
                    }
                    else
                    {   // neither : we can be in the middle
                        if (pos >= node.Position && pos < node.End)
                        {
                            return false;
                        }
                        i++;
                        continue;
                        
                    }
                }

                // This is reached only with an inner quote bar: both edges are two characters wide
                // from the token start.
                startPos = node.Position;
                endPos = end - jumpOverQuoteBar; // we don't select the closing quote char '
                endLen = startLen = 1 + jumpOverQuoteBar;   // so that it is not highlighted
                return true;

            }
            // else - no match, no change;
            return false;
        }

    }
}
