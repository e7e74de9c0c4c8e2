using System.Linq;
using System;
using System.Text;

using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// Generates syntax for the text in one line. 
    /// </summary>
    internal class SynMap
    {
        /// <summary>
        /// Parses a string and sets the color syntax
        /// </summary>
        /// <param name="cLine">Line of text</param>
        /// <param name="cSyntax">Array to store color syntax</param>
        /// <param name="ControlStruct">As well as functions/operators also detect control structures</param>
        internal void SyntaxMap(StringBuilder cLine, char[] cSyntax, bool ControlStruct = true)
        {
            // symX holds the current token state and drives how the next character is read; symV
            // is the colour written for each character and can differ from symX, such as an error
            // digit inside a control word.
            SynClass.SymbolType symX = SynClass.SymbolType.WHITESPACE;
            SynClass.SymbolType symV = SynClass.SymbolType.WHITESPACE;
            SynClass.SymbolType symNext;
            // Indexing chars[n+1] on the last character relies on Chars returning a value past the
            // end rather than throwing.
            Chars chars =  new Chars(cLine.ToString(), 0, -1);
            int n = 0;
            while (n < chars.Length)
            {
                char c = chars[n];
                // Any character not in the class table is treated as a letter.
                SynClass.SymbolType symCurrent = SynClass.SyntaxClass.ContainsKey(c) ? SynClass.SyntaxClass[c] : SynClass.SymbolType.ALPHA;
                symNext = SynClass.SyntaxClass.ContainsKey(chars[n+1]) ? SynClass.SyntaxClass[chars[n+1]] : SynClass.SymbolType.ALPHA;
                switch (symCurrent)
                {
                    case SynClass.SymbolType.DQUOTE:
                    case SynClass.SymbolType.SQUOTE:
                        // Both quote kinds share one state; the quote's own kind is kept only as
                        // its colour.
                        symX = SynClass.SymbolType.SQUOTE;
                        symV = symCurrent;
                        break;
                    case SynClass.SymbolType.LPAREN:
                    case SynClass.SymbolType.RPAREN:
                    case SynClass.SymbolType.SEMICOLON:
                    case SynClass.SymbolType.LBRACKET:
                    case SynClass.SymbolType.RBRACKET:
                        // Brackets and separators share one state; each keeps its own colour so
                        // navigation treats them as single cells.
                        symX = SynClass.SymbolType.LPAREN;
                        symV = symCurrent;
                        break;
                    case SynClass.SymbolType.LAMP: //Lamp comment
                        symX = SynClass.SymbolType.LAMP;
                        symV = symCurrent;
                        break;
                    case SynClass.SymbolType.LARROW: //Left arrow
                        symX = SynClass.SymbolType.LARROW;
                        symV = symCurrent;
                        break;

                    // Digits continue a number, quad name, name or control word, and start a
                    // number only otherwise, so "a1" stays one name.
                    case SynClass.SymbolType.DIGIT:
                        switch (symX)
                        {
                            case SynClass.SymbolType.CONTROLWORD:
                                break;
                            // After a colon that did not start a control word, a following name
                            // character is coloured as a name while the state stays put.
                            case SynClass.SymbolType.S_CONTROLWORDx:
                                symV = SynClass.SymbolType.CWORD;
                                break;
                            case SynClass.SymbolType.NUMBER:
                                break;
                            case SynClass.SymbolType.QUAD: //Quad
                                break;
                            case SynClass.SymbolType.CWORD:
                                break;
                            default:
                                symX = SynClass.SymbolType.NUMBER;
                                symV = SynClass.SymbolType.NUMBER;
                                break;
                        } //switch (symX)
                        break;

                    case SynClass.SymbolType.NEGATE: //Negative number
                        switch (symX)
                        {
                            case SynClass.SymbolType.NUMBER:
                                break;
                            default:
                                symX = SynClass.SymbolType.NUMBER;
                                symV = SynClass.SymbolType.NUMBER;
                                break;
                        } //switch (symX)
                        break;

                    // A decimal point starts a number only when a digit follows, so ".5" is a
                    // number but a lone "." is not.
                    case SynClass.SymbolType.DECIMAL: //Numeric decimal
                        switch (symX)
                        {
                            case SynClass.SymbolType.NUMBER:
                                break;
                            case SynClass.SymbolType.OPERATION:
                            case SynClass.SymbolType.QUAD:
                            case SynClass.SymbolType.CWORD:
                                // After an operation, quad or name, a point with no digit after it
                                // is taken as an operator.
                                if (symNext == SynClass.SymbolType.DIGIT)
                                {
                                    symX = SynClass.SymbolType.NUMBER;
                                    symV = SynClass.SymbolType.NUMBER;
                                }
                                else
                                {
                                    symX = SynClass.SymbolType.OPERATION;
                                    symV = SynClass.SymbolType.OPERATION;
                                }
                                break;
                            default:
                                if (symNext == SynClass.SymbolType.DIGIT)
                                {
                                    symX = SynClass.SymbolType.NUMBER;
                                    symV = SynClass.SymbolType.NUMBER;
                                }
                                else
                                {
                                    // A stray point with no digit after it outside these states is
                                    // coloured unmatched but leaves the state unchanged.
                                    symV = SynClass.SymbolType.UNMATCHED;
                                }
                                break;
                        }
                        break;

                    case SynClass.SymbolType.ALPHANOTID: //anything that cannot be part of an identifier
                        symX = SynClass.SymbolType.CWORD;
                        symV = SynClass.SymbolType.CWORD;
                        break;

                    case SynClass.SymbolType.ALPHA:
                        switch (symX)
                        {
                            case SynClass.SymbolType.CONTROLWORD:
                                break;
                            case SynClass.SymbolType.S_CONTROLWORDx:
                                symV = SynClass.SymbolType.CWORD;
                                break;
                            // A letter right after a number is allowed only as a hex or binary
                            // literal; otherwise the rest of the name is marked as an error.
                            case SynClass.SymbolType.NUMBER:
                                if (!AllowHex(cLine, cSyntax, ref n))  //Hex number?
                                {
                                    symX = SynClass.SymbolType.CWORD;
                                    symV = SynClass.SymbolType.UNMATCHED;
                                    n = NameToError(cLine, cSyntax, n);
                                }
                                // continue skips the write and increment below, since AllowHex or
                                // NameToError has already coloured the span and moved n past it.
                                continue;
                            case SynClass.SymbolType.QUAD: //Quad
                                break;
                            default:
                                symX = SynClass.SymbolType.CWORD;
                                symV = SynClass.SymbolType.CWORD;
                                break;
                        } //switch (symX)
                        break;

                    case SynClass.SymbolType.QUAD: //Quad
                        // A quad followed by a letter starts a quad name; alone it is an operator.
                        if (symNext == SynClass.SymbolType.ALPHA || symNext == SynClass.SymbolType.EXPONENT)
                        {
                            symX = SynClass.SymbolType.QUAD;
                            symV = SynClass.SymbolType.QUAD;
                        } else
                        {
                            symX = SynClass.SymbolType.OPERATION;
                            symV = SynClass.SymbolType.OPERATION;
                        }
                        break;

                    case SynClass.SymbolType.COLON:
                        // The label test runs first because it rewrites already coloured cells
                        // before this colon.
                        if (CheckLabel(cSyntax, n))
                        {
                            symX = SynClass.SymbolType.OPERATION;
                            symV = SynClass.SymbolType.OPERATION;
                        }
                        else if (ControlStruct && (symNext == SynClass.SymbolType.ALPHA || symNext == SynClass.SymbolType.EXPONENT))
                        {   //control structures only apply to blocks loaded from files to fix lookahead hack
                            symX = SynClass.SymbolType.CONTROLWORD;
                            symV = SynClass.SymbolType.CONTROLWORD;
                        }
                        else
                        {
                            symX = SynClass.SymbolType.S_CONTROLWORDx;
                            symV = SynClass.SymbolType.OPERATION;
                        } //if (CheckLabel(cSyntax, n))
                        break;

                    case SynClass.SymbolType.UNDERSCORE:
                        switch (symX)
                        {
                            case SynClass.SymbolType.CONTROLWORD:
                                break;
                            case SynClass.SymbolType.S_CONTROLWORDx:
                                symV = SynClass.SymbolType.CWORD;
                                break;
                            case SynClass.SymbolType.OPERATION:
                            case SynClass.SymbolType.QUAD: //Quad
                            case SynClass.SymbolType.CWORD: //Function names
                                break;
                            default:
                                symX = SynClass.SymbolType.OPERATION;
                                symV = SynClass.SymbolType.OPERATION;
                                break;
                        }
                        break;
                    case SynClass.SymbolType.SYMBOL: //Function/operator symbols ( but not ∘ )
                        symX = SynClass.SymbolType.OPERATION;
                        symV = SynClass.SymbolType.OPERATION;
                        break;

                    // Embedded white space after an operation keeps the operation state, so it is
                    // coloured as part of it.
                    case SynClass.SymbolType.WHITECHARACTER: //Embedded white space
                        switch (symX)
                        {
                            case SynClass.SymbolType.OPERATION:
                                break;
                            default:
                                symX = SynClass.SymbolType.WHITESPACE;
                                symV = SynClass.SymbolType.WHITESPACE;
                                break;
                        } //switch (symX)
                        break;

                    case SynClass.SymbolType.EXPONENT: //Exponent??
                        switch (symX)
                        {
                            // In a number an exponent letter needs a sign or digit after it, such
                            // as "1E5" or "1E¯5"; otherwise it begins a name.
                            case SynClass.SymbolType.NUMBER: //Numeric exponent
                                if (symNext == SynClass.SymbolType.NEGATE || symNext == SynClass.SymbolType.DIGIT)
                                    break;
                                symX = SynClass.SymbolType.CWORD;
                                symV = SynClass.SymbolType.CWORD;
                                break;

                            case SynClass.SymbolType.CONTROLWORD:
                                break;
                            case SynClass.SymbolType.S_CONTROLWORDx:
                                symV = SynClass.SymbolType.CWORD;
                                break;
                            case SynClass.SymbolType.QUAD: //Quad
                                break;
                            default:
                                symX = SynClass.SymbolType.CWORD;
                                symV = SynClass.SymbolType.CWORD;
                                break;
                        }
                        break;
                } //switch (symCurrent)

                // The state enum values are used directly as colour characters, one cell per
                // source character.
                cSyntax[n] = (char)symV;
                n++;
            } // while (n < chars.Length)
        }


		/// <summary>
		/// Checks whether the colon at the given index ends a label: a single name
        /// preceded only by white space, optionally followed by white space before the colon.
		/// </summary>
		/// <param name="cSyntax">Array showing colors that code has been parsed for</param>
		/// <param name="iSyntaxIndex">Index of the colon</param>
		/// <returns>is label or not</returns>
		internal bool CheckLabel(char[] cSyntax, int iSyntaxIndex)
        {

            // Despite the name, iColonIndex ends up holding the start of the label name.
            int iColonIndex;
            int iIndex = iSyntaxIndex;
            
            //ensure bounds are never breached
            if (iIndex == 0) return false;



            //seek back over white space to the name
            while (iIndex > 0)//breaks when the name is found
            {
                iIndex--;
                // 'W' is matched literally as the name colour, so names must be coloured with that
                // character for labels to be found.
                if (cSyntax[iIndex] == 'W') break;
                if (cSyntax[iIndex] != (char)SynClass.SymbolType.WHITESPACE) return false;
            }

            //must find a name
            if (cSyntax[iIndex] != 'W') return false;

            //seek to the start of the name
            while (iIndex>0)
			{
				if (cSyntax[iIndex-1] != 'W') break;
                iIndex--;
			}
			iColonIndex = iIndex;//start of the name

			//only white space may precede the name
			while (iIndex>0)
			{
                // Anything other than white space before the name means the colon is not a label,
                // as in "x←a:b".
                if (cSyntax[iIndex-1] != (char)SynClass.SymbolType.WHITESPACE) return false;
                iIndex--;
            }

            //mark the name as a label and the colon as an operation

            iIndex = iSyntaxIndex; //start back at the colon

            // Walks back from the colon to the name start, turning name cells to 'L' and the colon
            // into an operation; white space between them keeps its colour.
            while (iIndex >= iColonIndex)
            {
                if (cSyntax[iIndex] == 'W') cSyntax[iIndex] = 'L'; //"Name"
                else if (cSyntax[iIndex] == ':') cSyntax[iIndex] = (char)SynClass.SymbolType.OPERATION; //Now Operation for node splitting
                iIndex--;
            }
            return true;
        }

        /// <summary>
        /// Marks the rest of an invalid name (letters, digits and underscores) as an error
        /// </summary>
        /// <param name="cLine">Line of text to convert adjacent values</param>
        /// <param name="cSyntax">Array showing colors that code has been parsed for</param>
        /// <param name="iSyntaxIndex">Index of the first character to mark</param>
        /// <returns>Index of the first character after the marked text</returns>
        internal int NameToError (StringBuilder cLine, char[] cSyntax, int iSyntaxIndex)
        {
            int iSuffix;

            //Find end of suffix
            iSuffix = iSyntaxIndex;
            // Relies on the line ending in a NUL character to stop; any character not in the
            // class table is treated as a letter.
            while (cLine[iSuffix] != 0)
            {
                char elem = cLine[iSuffix];
                SynClass.SymbolType current = SynClass.SyntaxClass.ContainsKey(elem) ? SynClass.SyntaxClass[elem] : SynClass.SymbolType.ALPHA;
                switch (current)
                {
                    case SynClass.SymbolType.ALPHA:
                    case SynClass.SymbolType.DIGIT:
                    case SynClass.SymbolType.UNDERSCORE:
                        // Marks letters, digits and underscores as errors and stops at the first
                        // other character, returning its index.
                        cSyntax[iSuffix] = '~';
                        break;
                    default:
                        return iSuffix;
                }
                iSuffix++;
            }
            return iSuffix;
        }


        /// <summary>
        /// Checks whether the text after a leading zero is a hexadecimal (X/R) or binary (B) literal
        /// and marks it as a number
        /// </summary>
        /// <param name="cLine">Line of text to convert adjacent values</param>
        /// <param name="cSyntax">Array showing colors that code has been parsed for</param>
        /// <param name="n">Position within text; moved past the literal when it is accepted</param>
        /// <returns>true if the text was accepted as a literal</returns>
        internal bool AllowHex(StringBuilder cLine, char[] cSyntax, ref int n)
        {
            if (n < 1) return false; //bounds protection
            // A literal needs exactly one leading zero: "0x1F" qualifies, "10x1F" does not because
            // of the check below.
            if (cLine[n-1] != '0') return false; //checks start
            if (n > 1 && cSyntax[n - 2] == (char)SynClass.SymbolType.NUMBER) return false;
            int digits = 0;
            int n2 = n;
            char c = cLine[n2];
            // X and R prefixes take hex digits and B takes binary digits, each only when enabled
            // in Limits.
            if ((Limits.EnableHexX && (c == 'X' || c == 'x')) || (Limits.EnableHexR && (c == 'R' || c == 'r')))
            {
                c = cLine[++n2];
                // Only upper-case hex digits are accepted, so "0xff" has no digits and is
                // rejected.
                while (c != 0 && SynNode.HexChars.Contains(c))
                {
                    ++digits;
                    c = cLine[++n2];
                }
                // At most 16 hex digits, so "0x" followed by 17 digits fails and falls back to the
                // error marking.
                if (digits == 0 || digits > 16) return false; 
                // Fills from the prefix letter up to the first non-digit; the zero before it is
                // already a number.
                cSyntax.AsSpan(n, n2 - n).Fill((char)SynClass.SymbolType.NUMBER);
                n = n2;
                return true;
            }
            else if (Limits.EnableHexX && (c == 'B' || c == 'b'))
            {
                c = cLine[++n2];
                while (c != 0 && SynNode.BoolChars.Contains(c))
                {
                    ++digits;
                    c = cLine[++n2];
                }
                // At most 64 binary digits.
                if (digits == 0 || digits > 64) return false;
                cSyntax.AsSpan(n, n2 - n).Fill((char)SynClass.SymbolType.NUMBER);
                n = n2;
                return true;
            }
            return false;
        }

    } // class SynMap 
} // namespace BrideTo.Core
