/*
 * Turns the source in stmt, read from ssp, into tokens and syntax spans for quad names, quoted
 * character constants, guillemet strings and remarks. The static scanners walk a Chars buffer by a
 * ref index until the '\0' terminator. When given a Parser they record String, Escape, Comment,
 * White and Cont spans through SynAdd; without one they only skip, as ScanEOS does when it looks
 * for the end of a statement. ScanCont is the shared test for an & continuation or a line end,
 * used by strings, remarks, ScanAmp and ScanEOS. The ics helpers search token_stack backward for
 * the innermost inline control structure and append its closing tokens.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection.Emit;
using System.Text;

using AlbeTix.CseOptions;
using AlbeTix.Logger;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Parser
{
    /// <summary>
    /// Reads the name after the quad character at ssp and resolves it against the quad table. On
    /// success it fills the current token with its class, the QNUM situation and its definition,
    /// moves ssp past the name and adds a syntax node. An empty name yields the bare quad, while
    /// unknown or non-CS names produce a syntax error and leave ssp unchanged.
    /// </summary>
    internal void LexiQname()
    {
        // ssp points at the quad character, so the name starts one position later; after the call
        // i is just past the name.
        int i = ssp + 1;
        string qstr = ScanID(stmt, ref i);

        // For "new" only the quad character is consumed; the identifier stays in stmt for the
        // following scan step and no token data is set here.
        if (qstr == "new")
        {
            ssp += 1;
            return;
        }

        SynType synType;

        if (qstr.Length > 0)
        {
            // Lookup uses the upper-case form, so ⎕io and ⎕IO resolve to the same definition; the
            // error messages also show the upper-case form.
            QDef qDef = LookupQname(qstr.ToUpper());
            if (qDef == null)
            {
                SynError(SynType.QFn, i, $"⎕{qstr.ToUpper()} is not recognized");
                return;
            }
            else if ((qDef.sys & QS.CS) == 0)
            {
                // A definition that is found but whose sys flags lack QS.CS is still rejected, as
                // deprecated.
                SynError(SynType.QFn, i, $"⎕{qstr.ToUpper()} is a deprecated feature");
                return;
            }

            // Constants and special variables become variable-identifier tokens and functions
            // become V2FN tokens; any other QT value is reported as an error.
            switch (qDef.type)
            {
                case QT.Const:
                case QT.SpecVar:
                    token.tc = TC.VID;
                    synType = SynType.QVar;
                    break;

                case QT.Func:
                    token.tc = TC.V2FN;
                    synType = SynType.QFn;
                    break;

                default:
                    SynError(SynType.QFn, i, $"⎕{qstr.ToUpper()} invalid QT.{qDef.type}");
                    return;
            }

            token.data = qDef;
        }
        else // plain old quad
        {
            // An empty name means the quad character stands alone, so it is tokenised as the
            // variable qdefQUAD.
            token.tc = TC.VID;
            token.data = qdefQUAD;
            synType = SynType.QVar;
        }

        token.sit = SIT.QNUM;
        // ssp advances only here, after a successful lookup, so every error path above leaves ssp
        // at the quad character.
        ssp = i;

        SynAdd(synType);
    }

    /// <summary>
    /// Returns the identifier starting at index and leaves index just past it; if the first
    /// character fails IsID0 the result is empty and index is unchanged. This overload has no end
    /// limit and stops only at the first character that fails IsID. Example: "IO+1" from 0 gives
    /// "IO" with index 2.
    /// </summary>
    internal static string ScanID(Chars chars ,ref int index)
    {
        int start = index;

        if (Parser.IsID0(chars[index]))
        {
            index++;
            while (Parser.IsID(chars[index]))
            {
                index++;
            }

        }
        return chars.Substring(start, index - start);
    }
    /// <summary>
    /// Same scan bounded by end: positions at or after end are never read, so a name reaching end
    /// is cut there, and an index already at end gives an empty string.
    /// </summary>
    internal static string ScanID(Chars chars, ref int index, int end)
    {
        int start = index;

        if (index < end && Parser.IsID0(chars[index]))
        {
            index++;
            while (index < end && Parser.IsID(chars[index]))
            {
                index++;
            }
        }

        return chars.Substring(start, index - start);
    }

    /* Take a string with the delimiter embedded anywhere within it,
     * eg. 'what''s your''s', and replace the two contiguous delimiters
     * with a single delimiter.
    */
    private void LexiChars()
    {
        // stmt[ssp] is the opening quote and becomes the delimiter, so either quote character can
        // open a constant and only the same character closes it.
        int oi = ssp;
        char delim = stmt[oi];
        int start = ++oi;
        bool gotEnd = false;
        // noneAbove stays true while every non-delimiter character read passes Chars.IsZc, and it
        // selects the byte representation below.
        bool noneAbove = true;
        // nDelim counts doubled delimiters; each pair takes two source positions but yields one
        // character.
        int nDelim = 0;
        char c;

        for (; ; )
        {
            c = stmt[oi];

            // A line end before a closing delimiter leaves gotEnd false, which leads to the
            // missing-quote error.
            if (IsEOL(c))
            {
                break;
            }
            else if (c == delim)
            {
                // A delimiter followed by anything but a second delimiter closes the constant; a
                // pair is skipped as one embedded delimiter.
                if (stmt[oi + 1] != delim)
                {
                    gotEnd = true;
                    break;
                }

                oi += 2;
                ++nDelim;
                continue;
            }

            ++oi;

            if (noneAbove && !Data.Chars.IsZc(c))
                noneAbove = false;
        }

        // Example: for 'what''s' the body spans 7 positions with one pair, so n = 7 − 1 = 6
        // characters, giving what's.
        int n = oi - start - nDelim;

        // oi is at the closing delimiter, so ssp moves one beyond it.
        ssp = ++oi;
        if (gotEnd)
        {
            Aval val;

            // An empty constant becomes the shared MC0RHOC constant and a lone blank the shared
            // MCSPACE constant, instead of a new Aval.
            if (n == 0)
            {
                val = Aval.Const(MC.MC0RHOC);
            }
            else if (n == 1 && stmt[start] == ' ')
            {
                val = Aval.Const(MC.MCSPACE);
            }
            else if (n == 1)
            {
                // A single character is stored as a scalar: as a byte through Chars.ToZc when it
                // passed IsZc, otherwise as a char.
                if (noneAbove)
                {
                    val = new Aval(Chars.ToZc(stmt[start]));
                }
                else
                {
                    val = new Aval(stmt[start]);
                }
            }
            else if (noneAbove)
            {
                // Rereads the body from start. When it meets a delimiter it writes the next source
                // character, which is its pair, so each doubled delimiter becomes one element. The
                // loop runs exactly n times and never reaches the closing delimiter.
                byte[] sv = new byte[n];
                oi = start;

                int i = 0;
                while ( i < n )
                {
                    c = stmt[oi++];
                    if (c != delim)
                    {
                        sv[i++] = Chars.ToZc(c);
                    }
                    else
                    {
                        sv[i++] = Chars.ToZc(stmt[oi++]);
                    }
                }
                val = new Aval(sv);
            }
            else
            {
                // Same rewind-and-collapse copy, keeping full chars because some character failed
                // IsZc.
                char[] sv = new char[n];
                oi = start;

                int i = 0;
                while (i < n)
                {
                    c = stmt[oi++];
                    if (c != delim)
                    {
                        sv[i++] = c;
                    }
                    else
                    {
                        sv[i++] = stmt[oi++];
                    }
                }

                val = new Aval(sv);
            }

            token.tc = TC.V2CON;
            token.data = val;
            // Only n == 1 marks a scalar character; every other length, including the empty
            // constant, is tagged as chars.
            token.sit = (n == 1) ? SIT.CHAR : SIT.CHARS;
            SynAdd(SynType.Char);
        }
        else
        {
            // The missing-quote error is reported at SynEOS rather than at the opening quote.
            SynError(SynType.Char, SynEOS, "Did not find closing quote");
        }
    }

    /// <summary>
    /// Lets ScanString consume the guillemet string at ssp, advancing ssp through the ref argument.
    /// The parser itself is passed only when SynTok is set, so syntax spans are recorded only then.
    /// </summary>
    private void LexiString()
    {
        // The node count is taken before scanning and handed to SynError with the error, tying it
        // to the nodes that existed before this string.
        int nSynNodes = SynNodes?.Count ?? 0;
        int code = ScanString(stmt, ref ssp, out string s, out _, out string errMsg, apl, SynTok ? this : null);

        // ScanString returns 0 on success and a positive source position on error, so any positive
        // code is a failure, and then no token data is set.
        if (code is > 0)
        {
            SynError(SynType.String, ssp, errMsg, nSynNodes);
        }
        else
        {
            token.tc = TC.V2CON;
            token.data = new Aval(s);
            token.sit = SIT.CHARS;
        }
    }

    /// <summary>
    /// Same pattern for a remark: ScanRemark advances ssp past it, and no token is produced, only
    /// syntax spans when SynTok is set.
    /// </summary>
    private void LexiRemark()
    {
        int nSynNodes = SynNodes?.Count ?? 0;
        int code = ScanRemark(stmt, ref ssp, out _, out string errMsg, SynTok ? this : null);

        if (code is > 0)
        {
            SynError(SynType.Comment, ssp, errMsg, nSynNodes);
        }
    }

    /// <summary>
    /// Walks token_stack backward from the end, after skipping skipTail nodes, with n counting
    /// closing brackets still unmatched. At depth zero it stops at an inline control-structure quad
    /// (qcs set to its Q value), or at an unmatched '(' or '[' or a ';' (qcs 0). A goto keyword at
    /// any depth stops it with qcs set to the negated keyword. Otherwise qcs is −59 and First is
    /// returned; First itself is never examined.
    /// </summary>
    private LinkedListNode<Token> icsFindToken(out int qcs, int skipTail = 0)
    {
        // skipTail is used to suppress the evaluation of conditions at the tail of the list of tokens on the stack.
        // skipTail is used in the case where we know in advance that the tail of the list will not contain any '(' or '['.
        qcs = 0;
        int n = 0;
        LinkedListNode<Token> tok = token_stack.Last;

        // Each skipped step moves one node back, so skipTail must stay below the stack length;
        // stepping before First yields null.
        while (skipTail-- > 0)
        {
            tok = tok.Previous;
        }

        while (tok != token_stack.First)
        {
            Token t = tok.Value;
            // Example: reading ⎕CSTHEN x [ y ] backward, ']' raises n to 1, '[' lowers it to 0,
            // and ⎕CSTHEN is then met at depth 0 and returned with qcs set to its Q value.
            switch (t.sit)
            {
                case SIT.QNUM:
                    if (n == 0)
                    {
                        switch (t.QDef.qnum)
                        {
                            case Q.CSHEAD:
                            case Q.CSAND:
                            case Q.CSOR:
                            case Q.CSTHEN:
                            case Q.CSCASE:
                            case Q.CSCASETHEN:
                            case Q.CSELSE:
                            case Q.CSCHOOSE:
                            case Q.CSCHOOSETF:
                                qcs = (int)t.QDef.qnum;
                                return tok;
                        }
                    }
                    break;

                case SIT.KW:
                    if (t.tc == TC.VGOTO)
                    {
                        qcs = -(int)t.KW;
                        return tok;
                    }
                    break;

                case SIT.CC:
                    // End-of-statement character tokens, such as those icsInsertToken adds, are
                    // not treated as brackets or separators.
                    if (t.tc != TC.VEOS)
                    {
                        switch (t.CC)
                        {
                            // An opener with no pending closer is the innermost enclosing bracket,
                            // so the search stops there with qcs 0.
                            case '(':
                            case '[':
                                if (n == 0)
                                {
                                    return tok;
                                }
                                n--;
                                break;

                            case ')':
                            case ']':
                                n++;
                                break;

                            case ';':
                                if (n == 0)
                                {
                                    return tok;
                                }
                                break;
                        }
                    }
                    break;
            }

            tok = tok.Previous;
        }

        // −59 marks that the search reached the start of the stack without meeting any stopping
        // token.
        qcs = -59;

        return token_stack.First;
    }

    /// <summary>
    /// Adds a VEOS-class character token after tok and moves tok onto it, so successive calls build
    /// a sequence left to right; only this overload sets fixup_tok_class.
    /// </summary>
    private void icsInsertToken(ref LinkedListNode<Token> tok, char c)
    {
        tok = token_stack.AddAfter(tok, new Token(token.carpos, TC.VEOS, SIT.CC, c));
        fixup_tok_class = true;
    }

    /// <summary>
    /// Adds a quad token from qtab[qnum] after tok and moves tok onto it. The asserts require a
    /// positive qnum and a VID or V2FN class, and fixup_tok_class is left as it is.
    /// </summary>
    private void icsInsertToken(ref LinkedListNode<Token> tok, Q qnum, TC tc)
    {
        Debug.Assert((int)qnum > 0);
        Debug.Assert(tc == TC.VID || tc == TC.V2FN);
        tok = token_stack.AddAfter(tok, new Token(token.carpos, tc, SIT.QNUM, qtab[(int)qnum]));
    }

    /// <summary>
    /// When icsFindToken stops at a control-structure quad, depth_inline_cs drops by one and ") )
    /// ⎕CSTAIL ) )" is appended to token_stack. A goto keyword or a search that runs to the start
    /// reports a syntax error, and stopping at a bracket or ';' does nothing. Returns true only
    /// when the tail was appended.
    /// </summary>
    private bool icsClose(ref int depth_inline_cs)
    {
        int qcs;

        LinkedListNode<Token> tok = icsFindToken(out qcs);
        if (qcs != 0)
        {
            if (qcs < 0)
            {
                SynError(SynType.Error, ssp, null);
                return false;
            }
            depth_inline_cs--;
            // The tail goes after the current last node, not after the found token; each insert
            // moves tok forward, so the five tokens keep this order.
            tok = token_stack.Last;
            icsInsertToken(ref tok, ')');
            icsInsertToken(ref tok, ')');
            icsInsertToken(ref tok, Q.CSTAIL, TC.VID);
            icsInsertToken(ref tok, ')');
            icsInsertToken(ref tok, ')');
            return true;
        }
        return false;
    }

    /// <summary>
    /// Scans the guillemet string at src[i], builds its text in s and leaves i after the closing
    /// guillemet(s). Returns 0 on success, otherwise a positive position with errMsg set and s
    /// empty; after an error, scanning still runs on to the closing guillemet. An unterminated
    /// string returns the terminator's position. nNL counts line breaks inside the string, and with
    /// a parser the consumed source is split into String, Escape, White and Cont spans.
    /// </summary>
    internal static int ScanString(Chars src, ref int i, out string s, out int nNL, out string errMsg, Apl apl = null, Parser parser = null)
    {
        Debug.Assert(src[i] == Chars.GUILLEMET_OPEN);

        // startString is where the String span not yet recorded begins; it is −1 without a parser,
        // and each recorded span moves it to that span's end.
        int startString = -1;
        if (parser != null)
        {
            startString = parser.token.carpos;
        }

        nNL = 0;
        errMsg = null;
        i++;// Advance source pointer over opening guillemet

        // Opening with «« selects a raw string: backslashes, braces and single guillemets are
        // taken literally, and only »» ends it.
        bool doubleGuillemet = src[i] == Chars.GUILLEMET_OPEN;
        if (doubleGuillemet)
        {
            i++;// Advance source pointer over opening double guillemet
        }

        int errPos = 0;
        int unicodeHexDigits = 4;
        bool xForm = false;
        bool doneDigits = false;
        int unicodeHexTotal = 0;

        // add the escape sequence to the syntax tree
        void appendEscapeUni(int start, int end)
        {
            // Records the text before the escape as a String span and the escape itself as an
            // Escape span, then restarts the String span after it; without a parser it does
            // nothing.
            if (parser is not null)
            {
                parser.SynAdd(SynType.String, startString, start, false);
                parser.SynAdd(SynType.Escape, start, end, false);
                startString = end;
            }
        }

        try
        {
            StringBuilder o = new();

            for (; ; )
            {
                char c;

                switch (c = src[i])
                {
                    case Chars.GUILLEMET_CLOSE:
                        i++;
                        if (doubleGuillemet)
                        {
                            // In raw mode a single » is ordinary text and is kept; only a second »
                            // right after it ends the string.
                            if (src[i] == Chars.GUILLEMET_CLOSE)
                            {
                                // Double closing guillemet ends the string
                                if (errPos == 0)
                                {
                                    i++; // Advance source pointer over the closing guillemet
                                    s = o.ToString();

                                    if (startString >= 0)
                                    {
                                        parser.SynAdd(SynType.String, startString, i, false);
                                        startString = i;
                                    }
                                }
                                else
                                {
                                    s = "";
                                }
                                // errPos is 0 on success; otherwise it holds the first error
                                // position and s is empty.
                                return errPos; // if ok return at point after closing guillemet(s)
                            }
                            // output a closing guillemet if not quoting (as above)
                            o.Append('\u00bb');
                        }
                        else // ordinary closing guillemet, drop out of loop
                        {
                            if (errPos == 0)
                            {
                                s = o.ToString();
                                if (startString >= 0)
                                {
                                    parser?.SynAdd(SynType.String, startString, i, false);
                                    startString = i;
                                }
                            }
                            else
                            {
                                s = "";
                            }
                            return errPos;
                        }
                        break;

                    // double opening guillemet as delimiter, no escapes
                    case Chars.GUILLEMET_OPEN:
                        // In a normal string a « must be written \«; the first unescaped one is
                        // recorded as an error, but scanning continues.
                        if (doubleGuillemet)
                        {
                            o.Append('\u00ab');
                        }
                        else if (errPos == 0)
                        {
                            errMsg = $"Embedded '{c}' not escaped";
                            errPos = i;
                        }
                        i++;
                        break;

                    // escapes 
                    case Chars.BACKSLASH:
                        i++;
                        if (doubleGuillemet)
                        {
                            o.Append('\\');
                            break;
                        }

                        // After the escape letter is read, i is one past it, so bEsc (i − 2) is
                        // the backslash and aEsc is the end of the escape.
                        c = src[i++];
                        int aEsc = i;
                        int bEsc = aEsc - 2;

                        switch (c)
                        {
                            case '\\':
                            case Chars.GUILLEMET_OPEN:
                            case Chars.GUILLEMET_CLOSE:
                                o.Append(c);
                                break;
                            case '0':
                                o.Append('\0');
                                break;
                            case 'A':
                            case 'a':
                                o.Append('\a');
                                break;
                            case 'B':
                            case 'b':
                                o.Append('\b');
                                break;
                            case 'F':
                            case 'f':
                                o.Append('\f');
                                break;
                            case 'R':
                            case 'r':
                                o.Append('\r');
                                break;
                            case 'N':
                            case 'n':
                                o.Append('\n');
                                break;
                            case 'T':
                            case 't':
                                o.Append('\t');
                                break;
                            case 'V':
                            case 'v':
                                o.Append('\v');
                                break;
                            case 'x':
                                xForm = true;
                                goto case 'u';
                            case 'U':
                                unicodeHexDigits = 8;
                                goto case 'u';
                            case 'u':
                                // Block of hex digits
                                while (errMsg is null && unicodeHexDigits > 0)
                                {
                                    c = src[i];
                                    switch (c)
                                    {
                                        case '0':
                                        case '1':
                                        case '2':
                                        case '3':
                                        case '4':
                                        case '5':
                                        case '6':
                                        case '7':
                                        case '8':
                                        case '9':
                                            doneDigits = true;
                                            unicodeHexTotal = (unicodeHexTotal << 4) + (c - '0');
                                            i++;
                                            break;

                                        case 'A':
                                        case 'B':
                                        case 'C':
                                        case 'D':
                                        case 'E':
                                        case 'F':
                                            doneDigits = true;
                                            unicodeHexTotal = (unicodeHexTotal << 4) + (c - 'A' + 10);
                                            i++;
                                            break;

                                        case 'a':
                                        case 'b':
                                        case 'c':
                                        case 'd':
                                        case 'e':
                                        case 'f':
                                            doneDigits = true;
                                            unicodeHexTotal = (unicodeHexTotal << 4) + (c - 'a' + 10);
                                            i++;
                                            break;

                                        default: // stop
                                            unicodeHexDigits = 0;
                                            if (xForm)
                                            {
                                                if (!doneDigits)
                                                {
                                                    // if no digits following \x
                                                    errMsg = "At least one hex digit must follow \\x";
                                                    errPos = i;
                                                }
                                            }
                                            else
                                            {
                                                // if some but not enough
                                                errMsg = $"Invalid hex digit '{c}'";
                                                errPos = i;
                                            }
                                            break;
                                    }
                                    // After a stop the count drops below zero, which ends the
                                    // loop.
                                    unicodeHexDigits--;
                                }

                                // The escape span now ends after the last digit read.
                                aEsc = i;

                                if (errPos == 0)
                                {
                                    // Eight digits can overflow int: \UFFFFFFFF gives −1, which as
                                    // uint exceeds 0xFFFF. Such values go to
                                    // char.ConvertFromUtf32, which throws outside the Unicode
                                    // range, and the catch turns that into an error. \U0001F600 is
                                    // appended as a surrogate pair.
                                    if ((uint)unicodeHexTotal > 0xffff)
                                    {
                                        try
                                        {
                                            o.Append(char.ConvertFromUtf32(unicodeHexTotal));
                                        }
                                        catch
                                        {
                                            errMsg = $"Invalid Unicode code point 0x{unicodeHexTotal:X8} ({(uint)unicodeHexTotal})";
                                            errPos = i;
                                        }
                                    }
                                    else
                                    {
                                        // Values up to 0xFFFF are appended as a single UTF-16
                                        // char.
                                        o.Append((char)unicodeHexTotal);
                                    }
                                }

                                unicodeHexDigits = 4;
                                xForm = false;
                                doneDigits = false;
                                unicodeHexTotal = 0;

                                break;

                            default:
                                // Any other escaped character is an error positioned at that
                                // character, one past the backslash.
                                if (errPos == 0)
                                {
                                    errMsg = $"Unexpected escaped character '{c}'";
                                    errPos = i - 1;
                                }
                                break;
                        }

                        // Each escape in a normal string, valid or not, is recorded as an Escape
                        // span from the backslash to aEsc.
                        appendEscapeUni(bEsc, aEsc);
                        break;

                    // Exits with not found code
                    case '\0':
                        // Reaching the terminator means no closing guillemet; the returned
                        // position is positive and so signals the error.
                        errMsg = "Did not find closing '\u00bb'";
                        s = "";
                        return i;

                    // Linebreaks
                    case '\n':
                    case '\r':
                        // ScanCont measures the line break, also taking the next line's leading
                        // blanks and & when an & starts that line. The text gets one '\r' per
                        // break whatever the source line ending was, and i jumps to the end of
                        // that extent.
                        ScanCont(src, i, out int startCont, out int startEos, out int endEos, out int endCont);

                        nNL++;
                        o.Append('\r');
                        i = endCont;

                        if (parser is not null)
                        {
                            parser.SynAdd(SynType.String, startString, startCont, false);
                            parser.SynAdd(SynType.White, startCont, startEos, false);
                            parser.SynAdd(SynType.Cont, startEos, endEos, false);
                            parser.SynAdd(SynType.White, endEos, endCont, false);
                            startString = endCont;
                        }

                        break;

                    case Chars.BLOCK_OPEN:
                        if (doubleGuillemet)
                        {
                            o.Append('{');
                        }
                        else if (src[++i] == Chars.BLOCK_OPEN)
                        {
                            i++;
                            o.Append(c);
                            appendEscapeUni(i-2,i);
                            break;
                        }
                        else
                        {
                            o.Append(c);
                            if (errPos == 0)
                            {
                                errMsg = "String format notation not yet supported";
                                errPos = i;
                            }
                        }

                        i++;
                        s = "";
                        break;

                    case Chars.BLOCK_CLOSE:
                        if (doubleGuillemet)
                        {
                            o.Append('}');
                        }
                        else if (src[++i] == Chars.BLOCK_CLOSE)
                        {
                            i++;
                            o.Append(c);
                            appendEscapeUni(i - 2, i);
                            break;
                        }
                        else
                        {
                            o.Append(c);

                            if (errPos == 0)
                            {
                                errMsg = "Unexpected '}' encountered";
                                errPos = i;
                            }
                        }

                        i++;
                        s = "";
                        break;

                    // ampersand
                    case '&':
                        // An & followed only by blanks and a line end, or by the end of the
                        // source, is a continuation and is left out of the text; any other & is
                        // literal.
                        if (ScanCont(src, i, out startCont, out startEos, out endEos, out endCont))
                        {
                            // endEos equals startEos when the continuation ran into the terminator
                            // rather than a line break, so no '\r' is added; the loop then meets
                            // the terminator and reports the missing close.
                            if (endEos > startEos)
                            {
                                nNL++;
                                o.Append('\r');
                            }

                            i = endCont;

                            if (parser is not null)
                            {
                                parser.SynAdd(SynType.String, startString, startCont, false);
                                parser.SynAdd(SynType.White, startCont, startEos, false);
                                parser.SynAdd(SynType.Cont, startEos, endEos, false);
                                parser.SynAdd(SynType.White, endEos, endCont, false);
                                startString = endCont;
                            }
                        }
                        else
                        {
                            i++;
                            o.Append(c);
                        }

                        break;

                    default:
                        o.Append(c);
                        i++;
                        break;
                }

            }
        }
        catch (OutOfMemoryException)
        {
            // An out-of-memory while building the text is rethrown as a LimitError.
            throw new LimitError(Msg.AplcoreMsg.ALLOUTOFMEMORY);
        }
        finally
        {
            // Any tail not yet recorded, as after an error return, becomes a final String span;
            // success paths have already moved startString to i.
            if (parser is not null && i > startString)
            {
                parser.SynAdd(SynType.String, startString, i, false);
            }
        }
    }

    /*
   Consume remark
   Returns:
       i.     src pointer, 
       nl.   is the number of new lines encountered and is input and output.

   */
    internal static int ScanRemark(Chars src, ref int i, out int nl, out string errMsg, Parser parser = null)
    {
        // The opening run of REMARK_LEFT characters sets nLeft, and only a run of exactly nLeft
        // REMARK_RIGHT characters closes the remark; after two openers, a single closer or a run
        // of three stays part of the text.
        Debug.Assert(src[i] == Chars.REMARK_LEFT);

        // As in ScanString, startRemark marks the start of the Comment span not yet recorded.
        int startRemark = -1;
        if (parser != null)
        {
            startRemark = parser.token.carpos;
        }

        nl = 0;
        errMsg = null;
        int nLeft = 1;
        while (src[++i] == Chars.REMARK_LEFT)
        {
            nLeft++;
        }

        // A remark opened by one character ends at the line end; one opened by two or more may
        // span lines through ScanCont.
        bool interpretRemarks = nLeft > 1;
        int errPos = 0;

        try
        {
            for (; ; )
            {
                char c;

                switch (c = src[i])
                {
                    case Chars.REMARK_RIGHT:
                        i++;
                        int nRight = 1;

                        while (src[i] == Chars.REMARK_RIGHT)
                        {
                            i++;
                            nRight++;
                        }

                        // On a match i is already past the closers, so the caller resumes right
                        // after the remark.
                        if (nRight == nLeft)
                        {
                            parser?.SynAdd(SynType.Comment, startRemark, i, false);
                            startRemark = i;
                            return errPos;     // if ok return at point after closing guillemet(s)
                        }
                        break;

                    // Exits with not found code
                    case '\0':
                        // The end of the source closes the remark without setting an error
                        // position.
                        parser?.SynAdd(SynType.Comment, startRemark, i, false);
                        startRemark = i;
                        return errPos;

                    // Linebreaks
                    case '\n':
                    case '\r':
                        // A single-opener remark stops at the line break and leaves i on it, so
                        // the caller still sees the line end.
                        if (!interpretRemarks)
                        {
                            parser?.SynAdd(SynType.Comment, startRemark, i, false);
                            startRemark = i;
                            return errPos;
                        }

                        // In a multi-line remark the break, and an & starting the next line, are
                        // consumed and counted in nl.
                        ScanCont(src, i, out int startCont, out int startEos, out int endEos, out int endCont);
                        i = endCont;
                        nl++;
                        
                        if (parser is not null)
                        {
                            parser.SynAdd(SynType.Comment, startRemark, startCont, false);
                            parser.SynAdd(SynType.White, startCont, startEos, false);
                            parser.SynAdd(SynType.Cont, startEos, endEos, false);
                            parser.SynAdd(SynType.White, endEos, endCont, false);
                            startRemark = endCont;
                        }

                        break;

                    default:
                        i++;
                        break;
                }
            }
        }
        finally
        {
            if (parser is not null && i > startRemark)
            {
                parser.SynAdd(SynType.Comment, startRemark, i, false);
            }
        }
    }

    /*
    Finds end of dfn block
    Args:
      src.   the string that starts the dfn block
      i.     the index of the dfn block opening character, left one after the closing character

    Returns: 0, or the position where a closing character was missing
    */
    internal static int ScanBlock(Chars src, ref int i, out int nNL)
    {
        // Matches braces recursively: each nested opener is handled by a nested call that leaves i
        // after its closer, and all other characters, quotes included, are passed without
        // interpretation. nNL sums line breaks, counting CRLF once. Example: for {a{b with the
        // terminator at 4, the inner call returns 4, and the outer call keeps 4 as its result.
        Debug.Assert(src[i] == Chars.BLOCK_OPEN);

        nNL = 0;
        i++;

        int errPos = 0;

        for (; ; )
        {
            char c;

            switch (c = src[i])
            {
                case Chars.BLOCK_OPEN:
                    int start = ScanBlock(src, ref i, out int newNL);
                    nNL += newNL;
                    // Only the first missing closer is kept; later ones do not overwrite it.
                    if (start > 0)
                    {
                        if (errPos == 0)
                        {
                            errPos = start;
                        }
                    }
                    break;


                case Chars.BLOCK_CLOSE:
                    i++;
                    return errPos;

                // At the terminator i stays on it, so every enclosing call reaches the same
                // position and returns too.
                case '\0': // Not found
                    if (errPos == 0)
                    {
                        errPos = i;
                    }
                    return errPos;

                case '\n': // Linebreaks
                case '\r':
                    nNL++;

                    // A lone CR has already been passed by the ++i in this test; a CRLF pair or a
                    // lone LF is passed by the i++ below.
                    if (c == '\r' && src[++i] == '\n')
                    {
                        i++;
                    }
                    else if (c == '\n')
                    {
                        i++;
                    }

                    break;

                default:
                    i++;
                    break;
            }
        }
    }

    /*
    Scans a continuation & 
    Args:
      src.    The string in which to scan
      i.      The starting position of the & (must be)

    Returns:
      true and i advanced past the continuation if this was a continuation &,
      false and i unchanged otherwise
    */
    internal static bool ScanAmp(Chars src, ref int i, ref int nNL, Parser parser = null)
    {
        // Succeeds when ScanCont accepts the & as a continuation. With a parser the blanks and
        // break are recorded as White and Cont spans, and nNL grows only when a real line break,
        // not the end of the source, followed.
        Debug.Assert(src[i] == '&');

        if (ScanCont(src, i, out int startCont, out int startEos, out int endEos, out int endCont))
        {
            if (parser is not null)
            {
                parser.SynAdd(SynType.White, startCont, startEos, false);
                parser.SynAdd(SynType.Cont, startEos, endEos, false);
                parser.SynAdd(SynType.White, endEos, endCont, false); 
            }
            if (endEos > startEos)
                nNL++;

            // i moves to the end of the continuation, which includes an & starting the next line
            // if one is there.
            i = endCont;
            return true;
        }
        else
        {
            return false;
        }

    }

    /*
    Scans a line continuation
    Args:
        src.   The string to scan
        i.     The position of the & or of the white space before the line end

    Returns: 
        true if a line end or the end of the source follows
        startCont.  start of the continuation
        startEos.   first character of the newline character(s)
        endEos.     position one beyond the newline character(s)
        endCont.    position one beyond the continuation
    */
    internal static bool ScanCont(Chars src, int i, out int startCont, out int startEos, out int endEos, out int endCont)
    {
        char c;
        // All outputs start at i, so on a false result they all equal the starting position, and
        // startCont always does. Example: for "& \r\n  &x" with i at 0, the & and blank are
        // passed, startEos is 2, endEos is 4, and the & at 6 makes endCont 7.
        endCont = startEos = endEos = startCont = i;

        if (src[i] == '&')
            i++;

        // The character SkipWhite returns after passing blanks decides whether a line end follows.
        switch (c = src.SkipWhite(ref i))
        {
            case '\n':
            case '\r':
                startEos = i;

                if (c == '\r' && src[++i] == '\n')
                {
                        i++;
                }
                else if (c == '\n')
                {
                    i++;
                }

                endEos = i;

                // The next line is only peeked at: its leading blanks are consumed only when an &
                // follows them; otherwise endCont stays at endEos.
                int next = i;
                if ((c = src.SkipWhite(ref next)) == '&')
                {
                    i = next + 1;
                }

                endCont = i;

                return true;  
            case '\0':
                // The end of the source also counts as a line end, with an empty break, so
                // startEos equals endEos.
                endCont = endEos = startEos = i;
                return true;
            default:
                // Any other character means the & or blanks were not followed by a line end.
                break;
        }

        return false;
    }

    /*
    Scanning the source contained in mainstmt for an end to the statement.

    Args:
       src.                A String to scan this will always be stmt
       i.                  starting point in src to evaluate EOS characters this will always be ssp
       dontAdvanceOver.    if false advance the position over the EOS if true just stop at the EOS
       breakAtEmbedded0.   if true treat the embedded null terminator as EOS
    */
    internal static bool ScanEOS(Chars s, ref int i, out int next, out int nNL, bool dontAdvanceOver = false, bool breakAtEmbeddedNull = false, bool continueAfterNL = false)
    {
        // Returns true when the statement ends at a line end or at the end of the source, and
        // false when it ends at a diamond. next is where the following statement starts, or the
        // end position itself with dontAdvanceOver. nNL counts only breaks inside guillemet
        // strings, remarks and & continuations, not the final break or breaks passed through
        // continueAfterNL.
        nNL = 0;
        int a;
        string v, m;

        // Quote and comment state turn diamonds, guillemets, remark markers and & inside quoted
        // text, or after a comment character, into ordinary characters.
        bool inString = false;
        bool inComment = false;
        char delim = '\0';

        for (; ; )
        {
            switch (s[i])
            {
                case '\0':
                    // Without breakAtEmbeddedNull the terminator counts as the end of the whole
                    // source, so both i and next jump to s.Length.
                    if (!breakAtEmbeddedNull)
                    {
                        next = i = s.Length;
                    }
                    else
                    {
                        next = i;
                    }
                    return true;

                case Chars.CR:
                    if (dontAdvanceOver)
                    {
                        next = i;
                        return true;
                    }
                    else
                    {
                        // CR, or CR followed by LF, is one line end, and next skips both.
                        next = i + 1;
                        if (s[next] == '\n')
                        {
                            next++;
                        }
                        return true;
                    }
                case '\n':
                    if (dontAdvanceOver)
                    {
                        next = i;
                        return true;
                    }
                    else if (!continueAfterNL)
                    {
                        next = i + 1;
                        return true;
                    }
                    else
                    {
                        // With continueAfterNL a lone LF does not end the statement and scanning
                        // goes on to the next line; inComment is not cleared here.
                        next = ++i;
                    }
                    break;

                // Outside quotes and comments a diamond separates statements on one line, so it
                // yields false.
                case '⋄':
                    if (inString || inComment)
                    {
                        ++i;
                        break;
                    }
                    else if (dontAdvanceOver)
                    {
                        next = i;
                        return false;
                    }

                    next = i + 1;
                    return false;

                case Chars.CHAR_QUOTE:
                case Chars.VECTOR_QUOTE:
                    if (inComment)
                    {
                        ++i;
                        break;
                    }
                    else if (inString)
                    {
                        // Only the quote that opened the string closes it, and the other kind is
                        // ordinary text inside it; a doubled quote closes and reopens, which
                        // leaves the state correct.
                        if (s[i] == delim)
                        {
                            inString = false;
                        }
                    }
                    else
                    {
                        inString = true;
                        delim = s[i];
                    }
                    ++i;
                    break;

                case Chars.GUILLEMET_OPEN:
                    if (inString || inComment)
                    {
                        ++i;
                        break;
                    }

                    // Guillemet strings, which may span lines, are skipped with ScanString without
                    // a parser; its error code is not used here.
                    ScanString(s, ref i, out v, out a, out m);
                    nNL += a;
 
                    break;

                case Chars.REMARK_LEFT:
                    if (inString || inComment)
                    {
                        ++i;
                        break;
                    }

                    ScanRemark(s, ref i, out a, out m);
                    nNL += a;

                    break;

                case Chars.COMMENT:
                    if (inString || inComment)
                    {
                        ++i;
                        break;
                    }
                    // A comment character starts text that runs to the line end, so later markers
                    // on that line are skipped.
                    inComment = true;
                    ++i;
                    break;

                case '&':
                    if (inString || inComment)
                    {
                        ++i;
                        break;
                    }

                    // A continuation & moves i past the line break so the statement carries on;
                    // any other & is an ordinary character.
                    if (ScanAmp(s, ref i, ref nNL))
                    {
                        break;
                    }

                    ++i;
                    break;

                default:
                    ++i;
                    break;
            }
        }
    }
}
