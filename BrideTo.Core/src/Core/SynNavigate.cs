using System;

namespace BrideTo.Core
{
    /// <summary>
    /// Support provided for navigation of syntax cells
    /// </summary>
    internal class SynNavigate
    {
        /// <summary>
        /// Looks to the left for a change in identical colored cells
        /// </summary>
        /// <param name="cSyntax">Array of color syntax cells</param>
        /// <param name="iColumn">Cursor position at start of lookup</param>
        /// <param name="iLength">Maximum length to check in arrays</param>
        /// <returns>Cursor position after lookup</returns>
        internal static int LookLeftForNext(Char[] cSyntax, int iColumn, int iLength)
        {
            // Moves the cursor one cell left before searching, so from the start of a word it
            // lands on the previous word.
            if (iColumn > iLength) iColumn = iLength;
            iColumn--;
            if (iColumn <= 0) return 0;
            return LookLeftForChange(cSyntax, iColumn);
        }

        /// <summary>
        /// Looks to the left for a change in identical colored cells
        /// </summary>
        /// <param name="cSyntax">Array of color syntax cells</param>
        /// <param name="iColumn">Cursor position at start of lookup</param>
        /// <param name="iLength">Maximum length to check in arrays</param>
        /// <returns>Cursor position after lookup</returns>
        internal static int LookLeftForFirst(Char[] cSyntax, int iColumn, int iLength)
        {
            // Searches from the current cell, so inside a word it finds that word's start.
            if (iColumn >= iLength) iColumn = iLength-1;
            if (iColumn <= 0) return 0;
            return LookLeftForChange(cSyntax, iColumn);
        }

        internal static int LookLeftForChange(Char[] cSyntax, int iColumn)
        {
            if (iColumn <= 0) return 0;
            // Skips white space leftward first, so the cursor lands on the word before a gap.
            while (cSyntax[iColumn] == (char)SynClass.SymbolType.WHITESPACE) //Skip over white space
            {
                if (iColumn <= 0) return 0;
                iColumn--;
            }
            Char cCurr = cSyntax[iColumn]; //Set color to current color
            // Brackets, separators and operations are one-cell words, so the cell itself is
            // returned.
            switch (cCurr)
            {
                case (char)SynClass.SymbolType.LPAREN:
                case (char)SynClass.SymbolType.RPAREN:
                case (char)SynClass.SymbolType.SEMICOLON:
                case (char)SynClass.SymbolType.OPERATION:
                case (char)SynClass.SymbolType.LBRACKET:
                case (char)SynClass.SymbolType.RBRACKET:
                    return iColumn;
            }

            // Returns the first cell of the run of equal colour, or 0 when the run reaches the
            // line start.
            while (iColumn > 0)
            {
                iColumn--;
                if (cSyntax[iColumn] != cCurr) return iColumn+1;
            }

            return (iColumn);
        }

        internal static int LookRightForChange(Char[] cSyntax, int iColumn, int iLength)
        {
            Char cCurr = cSyntax[iColumn];
            iColumn++;
            // Returns iLength when the next cell is past the end.
            if (iColumn >= iLength) return (iLength);
            // Adjacent one-cell words of the same colour, such as "((", stop after each cell
            // instead of joining.
            if (cSyntax[iColumn] == cCurr)
            {
                switch (cCurr)  // single cells of these colors
                {
                    case (char)SynClass.SymbolType.LPAREN:
                    case (char)SynClass.SymbolType.RPAREN:
                    case (char)SynClass.SymbolType.SEMICOLON:
                    case (char)SynClass.SymbolType.OPERATION:
                    case (char)SynClass.SymbolType.LBRACKET:
                    case (char)SynClass.SymbolType.RBRACKET:
                        return iColumn;
                }
            }

            while (iColumn < iLength && cSyntax[iColumn] == cCurr)
            {
                iColumn++;
            }
            // Skips trailing white space so the cursor lands on the start of the next word.
            while (iColumn < iLength && cSyntax[iColumn] == (char)SynClass.SymbolType.WHITESPACE)  //Skip over any white space
                iColumn++;
            return (iColumn);
        }

        internal static int GetWordLength(char[] cSyntax, int index, int length)
        {
            // An index at or past length gives a word length of 0.
            if (index >= length) return 0;
            int elem = cSyntax[index];
            switch (elem)
            {
                case (char)SynClass.SymbolType.LPAREN:
                case (char)SynClass.SymbolType.RPAREN:
                case (char)SynClass.SymbolType.SEMICOLON:
                case (char)SynClass.SymbolType.OPERATION:
                case (char)SynClass.SymbolType.LBRACKET:
                case (char)SynClass.SymbolType.RBRACKET:
                    // Brackets, separators and operations always count as one-character words.
                    return 1;
            }
            int n = index;
            // Other words run to the end of the cells sharing the first cell's colour.
            while (n < length)
            {
                if (cSyntax[n] == elem)
                {
                    n++;
                } else
                {
                    break;
                }
            }
            return (n-index);
        }

    } // class SynNavigate
} // namespace BrideTo.Core
