using System;
using System.Linq;

namespace BrideTo.Core
{
    using BrideTo.Data;   
    /// <summary>
    /// SynParens is for the IDE.
    /// These routines find the matching start and end of ( ) and [ ] pairs for the text editor.
    /// </summary>
    internal class SynParens
    {
        /// <summary>
        /// Get APL (…) regions. This is used for matching parens highlighting.
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="pos"></param>
        /// <param name="startPos"></param>
        /// <param name="startLen"></param>
        /// <param name="endPos"></param>
        /// <param name="endLen"></param>
        /// <param name="lookLeft"></param>
        /// <returns></returns>
        internal static bool MatchParens(SynNodes nodes, int pos,
          ref int startPos, ref int startLen, ref int endPos, ref int endLen,
          bool lookLeft)
        {
            // Both parens and brackets are matched by one forward pass over the tokens, which ends
            // at the first token that settles the answer.
            int n;

            // classify parens, check paren match.
            int unclosedLeft = 0;       // how many extra left parens do we have?
            int n_left = -1;
            int count = nodes.Count;
            for (int i = 0; i < count; )
            {
                SynNode node = nodes[i];      // get the node and its text
                if (node.Type != SynType.Prim)
                {
                    // With lookLeft, a cursor at the start of the token right after an unflagged
                    // '(' belongs to that paren, so this token is skipped and not treated as a
                    // blocker.
                    if (lookLeft          // cursor just right of a left paren
                        && pos == node.Position
                        && i > 0
                        && nodes[i - 1].HasError == false
                        &&
                        (nodes[i - 1].Type == SynType.Prim
                        && nodes[i - 1].Text[0] == '('))
                    {
                        i++;
                        continue;
                    }
                    else
                    {
                        // A cursor anywhere inside a non-punctuation token means there is no pair
                        // to highlight, so the whole search stops with false.
                        if (pos >= node.Position && pos <= node.Position + node.Length - 1)
                        { // cursor in non-paren token (leftmost) - we don't match
                            return false;
                        }
                        else
                        {
                            i++;
                            continue;
                        }
                    }
                }// end of non-punctuation tokens

                char c = node.Text[0];
                if (c == '(' || c == ')')
                {
                    if (c == '(')
                    {
                        // This records that a '(' has been seen; only the sign of n_left is tested
                        // later, never the index.
                        n_left = i;
                        if (pos == node.Position)
                        {   // we are at the left parens
                            if (node.HasError == true)
                            { // unmatched left paren
                                return false; // nothing to match
                            }
                            i++;
                            continue;
                        }
                        else if (pos > node.Position)
                        { // we are to the right of the left parens
                            i++; // keep going to find the right.
                            continue;
                        }
                        else if (pos < node.Position)
                        { // we are to the left of the left parens
                            // n_left was just set to i, so this test always passes: every '('
                            // after the cursor raises the nest level.
                            if (n_left >= 0)
                            { // another left paren to the right of the cursor
                                unclosedLeft++; // add one to the nest level
                                i++;
                                continue;
                            }
                            return false; // nothing to match
                        }
                    }// end of left paren

                    if (c == ')')
                    {
                        if (node.HasError == true)
                        {
                            return false;
                        }

                        // find the nearest left paren to the left
                        n = MatchThisRightParen(nodes, i);
                        // MatchThisRightParen returns -1 when no '(' lies to the left, so this
                        // indexing assumes an unflagged ')' always has one.
                        if (nodes[n].Position < 0)     // invalid left paren
                        {
                            return false;
                        }
                        // This ')' is left of the cursor. With lookLeft and the cursor just past
                        // it, the pair is returned; otherwise its '(' is tagged Parens and the
                        // scan goes on.
                        if (pos > node.Position)
                        {
                            if (lookLeft && pos == node.End)
                            {
                                startPos = nodes[n].Position;
                                endPos = node.Position;
                                endLen = startLen = 1;
                                return true;
                            }

                            // Retyping the '(' to Parens hides it from later backward searches,
                            // which only look at PunctuationHighlight. This is how a later ')'
                            // skips the closed inner pair.
                            nodes[n].Type = SynType.Selected;
                            i++;
                            continue;
                        }
                        else if (pos == node.Position)
                        {
                            if (node.HasError == true)
                            {
                                return false;
                            }
                            // drop thru
                        }
                        else if (pos < node.Position)
                        {
                            // Each ')' after the cursor first closes one of the '(' counted after
                            // the cursor. Only the ')' that brings the count to zero pairs with
                            // the enclosing '('.
                            if (unclosedLeft > 0)
                            { 
                                unclosedLeft--; 
                                nodes[n].Type = SynType.Selected;
                                i++;
                                continue;
                            }
                            // drop thru
                        }

                        // got the nodes to match
                        startPos = nodes[n].Position;
                        endPos = node.Position;
                        endLen = startLen = 1;
                        return true;
                    } // end of right paren
                }
                else
                {
                    // A cursor on any other punctuation ends the search with no match.
                    if (pos == node.Position)
                    { // cursor on other punctuation
                        return false;
                    }
                    i++;
                }

            }// end of all nodes

            // else - no match, no change;
            return false;
        }

        /// <summary>
        /// MatchBrackets: cloned from MatchParens, except [ ] are different.
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="pos"></param>
        /// <param name="startPos"></param>
        /// <param name="startLen"></param>
        /// <param name="endPos"></param>
        /// <param name="endLen"></param>
        /// <param name="lookLeft"></param>
        /// <returns></returns>
        internal static bool MatchBrackets(SynNodes nodes, int pos,
          ref int startPos, ref int startLen, ref int endPos, ref int endLen,
          bool lookLeft)
        {
            // This is the same pass as MatchParens but for '[' and ']'. Matched '[' are still
            // retyped to Parens, so they drop out of later backward searches.
            int n;

            // classify brackets, check bracket match.
            int unclosedLeft = 0;       // how many extra left brackets do we have?
            int n_left = -1;
            int count = nodes.Count;
            for (int i = 0; i < count; )
            {
                SynNode node = nodes[i];      // get the node and its text
                if (node.Type != SynType.Prim)
                {
                    // With lookLeft, a cursor right after an unflagged '[' counts as being on that
                    // bracket.
                    if (lookLeft          // cursor just right of a left bracket
                        && pos == node.Position
                        && i > 0
                        && nodes[i - 1].HasError == false
                        &&
                        (nodes[i - 1].Type == SynType.Prim
                        && nodes[i - 1].Text[0] == '['))
                        {
                        i++;
                        continue;
                    }
                    else
                    {
                        if (pos >= node.Position 
                            && pos <= node.Position + node.Length - 1)
                        { // cursor in non-bracket token (leftmost) - we don't match
                            return false;
                        }
                        else
                        {
                            i++;
                            continue;
                        }
                    }
                }// end of non-punctuation tokens

                char c = node.Text[0];
                if (c == '[' || c == ']')
                {
                    if (c == '[')
                    {
                        n_left = i;
                        if (pos == node.Position)
                        {   // we are at the left bracket
                            if (node.HasError == true)
                            { // unmatched left bracket
                                return false; // nothing to match
                            }
                            i++;
                            continue;
                        }
                        else if (pos > node.Position)
                        { // we are to the right of the left brackets
                            i++; // keep going to find the right.
                            continue;
                        }
                        else if (pos < node.Position)
                        { // we are to the left of the left brackets
                            // n_left was just set, so every '[' past the cursor raises the nest
                            // level.
                            if (n_left >= 0)
                            { // another left bracket to the right of the cursor
                                unclosedLeft++; // add one to the nest level
                                i++;
                                continue;
                            }
                            return false; // nothing to match
                        }
                    }// end of left bracket

                    if (c == ']')
                    {
                        if (node.HasError == true)
                        {
                            return false;
                        }

                        // find the nearest left bracket to the left
                        n = MatchThisRightBracket(nodes, i);
                        // MatchThisRightBracket returns -1 when no '[' lies to the left, so this
                        // indexing assumes an unflagged ']' always has one.
                        if (nodes[n].Position < 0)     // invalid left bracket
                        {
                            return false;
                        }
                        if (pos > node.Position)
                        {
                            if (lookLeft && pos == node.End)
                            {
                                startPos = nodes[n].Position;
                                endPos = node.Position;
                                endLen = startLen = 1;
                                return true;
                            }

                            // Retyping the matched '[' to Parens keeps nested pairs from pairing
                            // with it again.
                            nodes[n].Type = SynType.Selected;
                            i++;
                            continue;
                        }
                        else if (pos == node.Position)
                        {
                            if (node.HasError == true)
                            {
                                return false;
                            }
                            // drop thru
                        }
                        else if (pos < node.Position)
                        {
                            // A ']' after the cursor first closes the '[' counted after the
                            // cursor, one per level.
                            if (unclosedLeft > 0)
                            {
                                unclosedLeft--;
                                nodes[n].Type = SynType.Selected;
                                i++;
                                continue;
                            }
                            // drop thru
                        }

                        // got the nodes to match
                        startPos = nodes[n].Position;
                        endPos = node.Position;
                        endLen = startLen = 1;
                        return true;
                    } // end of right bracket
                }
                else
                {
                    if (pos == node.Position)
                    { // cursor on other punctuation
                        return false;
                    }
                    i++;
                }

            }// end of all nodes

            // else - no match, no change;
            return false;
        }

        /// <summary>
        /// helper function for MatchParens
        /// used for out of place right parens
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        private static int MatchThisRightParen(SynNodes nodes, int n)
        {
            // Scan backward from n itself for the nearest '[' or '(' still typed
            // PunctuationHighlight; -1 if none.
            int j = n;
            while (j >= 0)
            {
                SynNode node = nodes[j];
                if (node.Type != SynType.Prim)
                {
                    j--;
                    continue;
                }

                char c = node.Text[0];
                if (c == '(')
                {
                    return j;
                }
                else
                {
                    j--;
                    continue;
                }
            }
            // not found
            return -1;
        }


        /// <summary>
        /// helper funcion for MatchBrackets
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        private static int MatchThisRightBracket(SynNodes nodes, int n)
        {
            // Only '[' tokens still typed PunctuationHighlight count; ones already matched were
            // retyped to Parens.
            int j = n;
            while (j >= 0)
            {
                SynNode node = nodes[j];
                if (node.Type != SynType.Prim)
                {
                    j--;
                    continue;
                }

                char c = node.Text[0];
                if (c == '[')
                {
                    return j;
                }
                else
                {
                    j--;
                    continue;
                }
            }
            // not found
            return -1;
        }

    }
}
