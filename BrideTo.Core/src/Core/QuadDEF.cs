/*
 * Defines functions for ⎕DEF, from either a serialized change record or definition text. DEF first
 * tries a JSON or XML record and takes the function name and lines from the resulting DceasInfo.
 * Otherwise ParseQuadDefArg turns the argument into definition text, using WScanStmt to split
 * statements and Defrlj to check the [n] line prefixes. DEF passes that text to apl.DefineFuncEx,
 * together with an optional ⎕TS-style timestamp from the left argument. Failures detected here
 * come back as the two-element result built by DefErr rather than as exceptions.
 */
using System.Text;
using System.Xml;
using BrideTo.Data;
using BrideTo.Data.Extensions;
using BrideTo.Files;
using Newtonsoft.Json;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// Defines a function from its text representation, or from a serialized (JSON or XML) change record.
        /// </summary>
        /// <param name="apl"></param>
        /// <param name="avLeft">EXPT</param>
        /// <param name="avRight">EXPR</param> 
        /// <returns></returns>
        [DevStatus(Q.DEF, "CodeBy: Blake", "Done")]
        internal static Aval DEF(Apl apl, Aval avLeft, Aval avRight)
        {
            // check for DCEAS serialized JSON or XML
            if (avRight.Type == DT.String && avRight.Rank == 0 || 
                (avRight.Type == DT.Zc || avRight.Type == DT.Char || avRight.Type == DT.Ucs)
                    && (avRight.Rank == 0 || avRight.Rank == 1))
            {
                DceasInfo dceasInfo = null;
                var json = avRight.GetString();
                // Text from a string scalar, or from a character scalar or vector, is read as JSON
                // when it opens with { and as XML when it opens with <. Any other text falls
                // through to the definition-text path below.
                if (json.StartsWith("{") || json.StartsWith("<"))   // {JSON, <=XML
                {
                    try
                    {
                        if (json.StartsWith("{"))
                        {
                            // Newtonsoft turns the JSON into an XmlDocument, so both formats go
                            // through the one XML deserializer.
                            XmlDocument xd = JsonConvert.DeserializeXmlNode(json);  // convert JSON to XML
                            var xml = xd.InnerXml;
                            dceasInfo = DceasInfo.DeSerializeFromXML(xml);  // deserialize XML

                        }
                        else
                            dceasInfo = DceasInfo.DeSerializeFromXML(json);  // deserialize XML
                        // A record that fails to deserialize, or that names no function, is
                        // rejected with the bare ⎕IO offset.
                        if (dceasInfo is null)
                            return DefErr(2, apl.QuadIO);
                        if (String.IsNullOrWhiteSpace(dceasInfo.FnName))
                            return DefErr(2, apl.QuadIO);
                        // The stored function lines are joined with Dceas.WinNL into the single
                        // text that DefineFuncEx parses.
                        var dEpr = String.Join(Dceas.WinNL, dceasInfo.VrFnText);  // convert to single string
                        var newdef = GetTimeStamp(avLeft);

                        // ParseName may return null for a new name, and then there is nothing to
                        // check.
                        Sym s = apl.ParseName(dceasInfo.FnName);
                        if (s is not null && s.HasValue)
                        {
                            var c = s.Def.GetCodeBlock();
                            // An existing locked function must not be replaced, so its definition
                            // stops here with an error result.
                            if (c.IsLocked)   // can not define a locked fn.
                                return DefErr(2, apl.QuadIO);
                        }

                        // On failure DefineFuncEx returns null and puts an offset in cnErr, which
                        // is added to ⎕IO. For example, ⎕IO 1 and cnErr 3 give the result 2 4.
                        string fnDefined = apl.DefineFuncEx(dEpr, out int cnErr, out int cnEdited, out string imbeddedLines, 0, newdef);
                        if (fnDefined == null)
                            return DefErr(2, apl.QuadIO + cnErr);
                        // update the dceas record.
                        s = apl.ParseName(fnDefined);
                        if (s is not null)
                        {
                            var c = s.GetCodeBlock();
                            // When change records are kept, the record is attached to the newly
                            // defined code block, with LastFixDate taken from that block's
                            // timestamp. Otherwise any record the block carries is cleared.
                            if (apl.aplSysState.FunctionEditingChangeRecordsConsidered)
                            {
                                dceasInfo.VrFnText = null;  // Att: saving only changes to keep the Serialization TransportPayload as small as possible.
                                dceasInfo.LastFixDate = c.Timestamp;
                                c.DceasInfo = dceasInfo;
                            }
                            else
                                c.DceasInfo = null;
                        }
                        // Returns the name DefineFuncEx reports, as characters demoted to Zc where
                        // possible.
                        return Aval.MakeChars(fnDefined).DemoteCharToZc();                           
                    }
                    catch
                    {
                        // Any exception raised in the serialized path, whether from parsing,
                        // lookup or definition, becomes the result 2 ⎕IO instead of propagating.
                        return DefErr(2, apl.QuadIO);
                    }
                }
            }
            // For plain definition text, ParseQuadDefArg either returns the text or sets avErr,
            // which is returned unchanged.
            string defExpr = ParseQuadDefArg(apl, avRight, out bool flocked, out Aval avErr);  // may throw
            if (avErr is not null)
                return avErr;
            // A left argument is read as a ⎕TS-style timestamp for the definition; without one,
            // null is passed on.
            var timeStamp = GetTimeStamp(avLeft);

            // flocked is set when the text uses ⍫, and is passed through to DefineFuncEx.
            string defined = apl.DefineFuncEx(defExpr, out int errLine, out _, out _, 0, timeStamp, flocked);

            // A failed definition reports 2 followed by ⎕IO plus errLine.
            if (defined == null)
                return DefErr(2, apl.QuadIO + errLine);
            return Aval.MakeChars(defined);
        }

        /// <summary>
        /// Builds the error result of ⎕DEF: a two-element integer vector i j. Callers pass 2 as i
        /// and ⎕IO plus an offset as j.
        /// </summary>
        internal static Aval DefErr(int i, int j)
        {
            return new Aval(new int[] { i, j });
        }

        /// <summary>
        /// Convert the argument to the text of a function definition.
        /// A char vector (or string scalar) starting with ∇ or ⍫ is taken statement by statement,
        /// lines optionally prefixed by [n], up to the closing ∇; ⍫ marks the function as locked.
        /// Any other argument is converted through its character representation.
        /// </summary>
        /// <param name="apl"></param>
        /// <param name="avArg"></param>
        /// <param name="flocked"></param>
        /// <param name="avErr"></param>
        /// <returns></returns>
        internal static string ParseQuadDefArg(Apl apl, Aval avArg, out bool flocked, out Aval avErr)
        {
            avErr = null;
            flocked = false;
            bool badargument = false;
            int nCols = 0;
            int i = 0, k = 0;
            int n = 0;
            int nError = 0;
            // Only a string scalar, or a Zc or Char vector, can be parsed as ∇ text here. Any
            // other type or rank goes to the character-representation route.
            if (avArg.Type != DT.Char && avArg.Type != DT.Zc && avArg.Type != DT.String)
            {
                badargument = true;
            }
            else if (!(avArg.Type == DT.String || avArg.Rank == 1)
                || (avArg.Type == DT.String && avArg.Rank > 0))
            {
                badargument = true;
            }
            else  // might be a vector with ∇, so do bit of 'lookahead'.
            {
                int nChrs = 0;
                var Larg = avArg.GetChars();
                nChrs = Larg.Length;
                for (i = 0; i < nChrs; i++)
                {
                    if ((Larg[i] != ' ') && (Larg[i] != '\t'))
                    {
                        nCols = i;
                        break;
                    }
                }
                // Looks past leading blanks and tabs. If the argument is all blank, or its first
                // other char is neither ∇ nor ⍫, it is not ∇ text either. For example, "  ∇F"
                // passes with nCols 2.
                if ((i >= nChrs) || ((Larg[nCols] != '∇') && (Larg[nCols] != '⍫')))
                {
                    badargument = true;
                }
            }
            if (badargument)
            {
                try
                {
                    // Non-∇ arguments are converted through CharRepr.VectorRepr and returned as
                    // text. Any exception there sets avErr to 2 ⎕IO and returns an empty string.
                    CharRepr cr = new CharRepr(avArg, apl.aplSysState.CharScalarAsCharVectInCmCnCvDefFx);
                    var av = cr.VectorRepr(null, true);
                    return av.GetString();
                }
                catch
                {
                    avErr = DefErr(2, apl.QuadIO);
                    return String.Empty;
                }
            }

            int rows = avArg.Rank;
            if (rows > 2)
                RankError.Throw();
            if (avArg.Type != DT.String && rows == 0)
            {
                avErr = DefErr(2, apl.QuadIO);
                return String.Empty;
            }

            int rowt = 0, cst = 0;
            bool matinp = false;
            if (rows == 2)
            {
                matinp = true;
                rowt = avArg.Shape[0];
                cst = avArg.Shape[1];
                if (rowt == 0 || cst == 0 || rowt > 9999) // check for (0,n), (n,0) or 9999+
                {
                    avErr = DefErr(2, apl.QuadIO + nError);
                    return String.Empty;
                }
            }
            else
                matinp = false;
            switch (avArg.Type)
            {                
                case DT.Char:
                case DT.Zc:
                case DT.String: break;
                default:
                    DomainError.Throw();
                    break;
            }
            // m is the character count: the length of the text for a string scalar, otherwise the
            // element count.
            int m = avArg.Type == DT.String ? avArg.GetString().Length : avArg.Nelm;
            n = m;
            var arg = avArg.GetChars();

            StringBuilder sb = new StringBuilder();

            // fundef counts the lines handled so far. It is 0 while on the header, and afterwards
            // equals the number the next [n] prefix must carry.
            int fundef = 0;
            int s = 0;
            k = 0;
            while (k < n)
            {
                if (matinp)
                {
                    s = k + cst;   // one row of input
                }
                else
                {
                    s = n;
                    for (; k < n; k++)
                    {
                        if (arg[k] != ' ') break;
                    }
                    // Running out of text before the closing ∇ is an error. It is positioned at
                    // nError, the offset just past the last line end seen.
                    if (k >= n)          // eol or trailer
                    {
                        avErr = DefErr(2, apl.QuadIO + nError);
                        return String.Empty;
                    }
                    // After the header, a line may start with an [n] prefix whose n equals fundef.
                    // Defrlj checks this and returns the index where the statement begins.
                    if (fundef != 0 && (arg[k] == '['))    // line number prefix
                    {
                        if ((k = Defrlj(arg, k, n, fundef)) == -1)
                        {
                            avErr = DefErr(2, apl.QuadIO + nError);
                            return String.Empty;
                        }
                    }
                    else
                    {
                        // Otherwise the line must start with ∇ or ⍫; ⍫ sets flocked. One blank
                        // after it is skipped.
                        if (arg[k] == '⍫')
                            flocked = true;
                        else if (arg[k] != '∇')
                        {
                            avErr = DefErr(2, apl.QuadIO + nError);
                            return String.Empty;
                        }
                        k++;
                        if (k < n && arg[k] == ' ') k++;
                        // A ∇ after the header closes the definition, and trailing blanks and one
                        // \r may follow it. When nothing else remains, the last char is dropped;
                        // that char is the separator appended after the final statement. If other
                        // text follows, the text collected so far is returned as it stands.
                        if (fundef != 0)   // closing ∇
                        {
                            for (; k < n; k++)
                            {
                                if (arg[k] != ' ') break;
                            }
                            if (k < n && arg[k] == '\r') k++;
                            if (k != n)
                                return sb.ToString();
                            if (sb.Length > 1)
                                sb.UnAppend(1);
                            return sb.ToString();
                        }
                    }
                }
                int ct = 0;
                while (k < s)
                {
                    ct = k - 1;
                    do
                    {
                        // WScanStmt returns the index of the char that ends the statement. That is
                        // a ⋄, ∇ or ⍫ outside quotes and comments, a \r, or s.
                        ct = WScanStmt(arg, ct + 1, s, true);
                    } while (matinp && (ct < s) && ((arg[ct] == '∇') || (arg[ct] == '⍫')));

                    // i marks the end of the statement text. At a ⋄ it is the ⋄ itself; otherwise
                    // trailing blanks are trimmed and i ends one past the last non-blank. For
                    // example, 'Z←X  ' followed by \r gives m = 3.
                    i = ((ct < s) && (arg[ct] == '⋄')) ? ct : ct - 1;
                    if (ct >= s || arg[ct] != '⋄')
                    {
                        for (; k <= i; i--) if (arg[i] != ' ') break;
                        i++;
                    }
                    m = i - k;
                    sb.Append(arg.Substring(k, m));
                    if (ct < s)
                    {
                        // A statement ending at a line end or a ∇ is followed by a line separator.
                        // A ⋄ is kept as written, so diamond-separated statements stay on one
                        // line.
                        if (arg[ct] != '⋄') sb.AppendNL();
                        else sb.Append('⋄');
                    }
                    k = ct;
                    if (k < s)
                    {
                        if (arg[k] == '⋄')
                        {
                            k++;
                            // A ⋄ in the header line is an error. After the header, scanning
                            // continues with the next statement on the same line.
                            if (fundef == 0)
                            {
                                avErr = DefErr(2, apl.QuadIO + (matinp ? fundef : nError));
                                return String.Empty;
                            }
                            continue;
                        }
                        if (arg[k] == '\r')
                        {
                            k++;
                            if (matinp)
                            {
                                avErr = DefErr(2, apl.QuadIO + nError);
                                return String.Empty;
                            }
                            // At a \r the scan moves past it and records that offset in nError,
                            // the position later errors report.
                            nError = k;
                        }
                        break;
                    }
                }
                // One more line has been handled, so the next [n] prefix must carry this count.
                fundef += 1;
            }
            // Reaching the end of the text with no closing ∇ is an error at nError. For example,
            // '∇R←F\r' ends after the header and gives 2 followed by ⎕IO+5.
            if (!matinp)
            {
                avErr = new Aval(new int[] { 2, apl.QuadIO + nError});
                return String.Empty;
            }
            if (sb.Length > 1)
                sb.UnAppend(1);
            return sb.ToString();  
        }

        /// <summary>
        /// Scan with lookahead for properly spelled row number. Return index of last char of [n]
        /// </summary>
        /// <param name="arg"></param>
        /// <param name="s"></param>
        /// <param name="t"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        internal static int Defrlj(Chars arg, int s, int t, int num)
        {
            int nums;
            // limit caps how far blanks after the ] are skipped: six chars past the [, or seven
            // once num exceeds 999. Blanks beyond that are left in the statement text.
            int limit = s + 6;
            if(num > 999)
            {
                limit++;
            }
            s++;
            while (s < t)
            {
                if (arg[s] != ' ') break;
                s++;
            }
            int idx = s;
            nums = 0;
            while (s < t)
            {
                if (!Parser.IsDig(arg[s])) break;
                // For ASCII digits the low four bits give the value; for example, '7' (0x37) gives
                // 7.
                nums = nums * 10 + (Convert.ToInt32(arg[s]) & 0xf);
                s++;
            }
            // One to four digits are required. Having none, or more than four, fails with -1.
            if (s == idx || s - idx > 4)
            {
                return -1;
            }
            // After optional blanks, the number must be closed by ] and must equal num, the
            // expected line count; otherwise the result is -1.
            while (s < t)
            {
                if (arg[s] != ' ') break;
                s++;
            }
            // nums cant be more than 9999.

            if (s >= t || arg[s] != ']' || nums != num)
            {
                return -1;
            }
            s++;
            if (limit > t) limit = t;

            while (s < limit)
            {
                if (arg[s] != ' ') break;
                s++;
            }
            // Returns the index just past the ] and the skipped blanks, where the statement
            // begins. For example, '[1] Z←X' scanned from index 0 with num 1 gives 4.
            return s;
        }

        /// <summary>
        /// States of WScanStmt: ordinary text, inside '…', inside "…", and after ⍝ up to the end of
        /// the line.
        /// </summary>
        enum QDefScanState
        {
            ORD,
            INQUOTE,
            INDQUOTE,
            INLAMP,
            EXIT
        };

        /// <summary>
        /// Scan defined function char vector for next complete statement, provided.
        /// </summary>
        /// <param name="arg"></param>
        /// <param name="idx"></param>
        /// <param name="len"></param>
        /// <param name="doDel"></param>
        /// <returns></returns>
        internal static int WScanStmt(Chars arg, int idx, int len, bool doDel)
        {
            char sc;
            var state = QDefScanState.ORD;
            // The \r test runs in every state, so quotes and comments never span lines. Only in
            // the ordinary state does a ⋄ end the statement, and so do ∇ and ⍫ when doDel is set.
            while ((idx < len) && ((sc = arg[idx]) != '\r'))
            {
                if (state == QDefScanState.INQUOTE && sc == '\'')
                    state = QDefScanState.ORD;
                else if  (state == QDefScanState.INDQUOTE && sc == '"')
                    state = QDefScanState.ORD;
                else if (state == QDefScanState.ORD)
                {
                    if ((sc == '⋄') || ((doDel && ((sc == '∇') || (sc == '⍫')))))
                        break;
                    // Once in INLAMP, nothing but a \r ends the scan, so a ⋄ or ∇ inside a comment
                    // is ignored.
                    if (sc == '⍝') state = QDefScanState.INLAMP;
                    else if (sc == '\'') state = QDefScanState.INQUOTE;
                    else if (sc == '"') state = QDefScanState.INDQUOTE;
                }
                idx++;
            }
            return idx;
        }

        /// <summary>
        /// Convert ⎕TS style input to a timestamp
        /// </summary>
        /// <param name="avLeft"></param>
        /// <returns></returns>
        private static DateTime? GetTimeStamp(Aval avLeft)
        {
            // Null when the left argument is omitted; otherwise AplTime.QTS_to_Time converts it.
            DateTime? newdef = null;
            if (avLeft is not null)
                newdef = AplTime.QTS_to_Time(avLeft);
            return newdef;
        }
    }
}
