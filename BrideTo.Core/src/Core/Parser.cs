/*
 * Turns APL source text into VM code. Tokenize fills token_stack, Parse runs a table-driven
 * shift/reduce loop over it and leaves the tree root on parse_stack, and wae.WalkTree turns that
 * root into Code, so the three must run in that order. While tokenizing, LexiNum reads a run of
 * numeric literals at stmt[ssp] into the shared token field. Static helpers build and query the
 * quad-name map from qtab and the keyword map. Small wrappers around Num.ParseNum report failure
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrideTo.Data;

using Value = BrideTo.Data.Aval;
using DT = BrideTo.Data.DT;

namespace BrideTo.Core
{
    internal partial class Parser
    {
        /// <summary>
        /// Any exception from Num.ParseNum is reported as failure with num 0 and DT.None, so
        /// callers never see a parse exception.
        /// </summary>
        public static bool TryParseNum(Chars chars, out double num, out DT dt)
        {
            try { dt = Num.ParseNum(chars, out num); return true; }
            catch { }
            num = 0;
            dt = DT.None;
            return false;
        }

        /// <summary>
        /// Works like the three-argument overload but discards the type ParseNum reports; on any
        /// exception num is 0 and the result is false.
        /// </summary>
        public static bool TryParseNum(Chars chars, out double num)
        {
            try { Num.ParseNum(chars, out num); return true; }
            catch { }
            num = 0;
            return false;
        }

        /// <summary>
        /// An empty key maps to KW.COLON without a lookup. Other keys are lowercased first, so
        /// kwmap must be keyed in lowercase: "IF" and "if" find the same entry. An unknown key
        /// returns und, which defaults to KW.Undefined.
        /// </summary>
        internal static KW LookupKW(string key, KW und = KW.Undefined)
        {
            if (key.Length == 0)
                return KW.COLON;

            if (kwmap.TryGetValue(key.ToLower(), out var kw))
                return kw;

            return und;
        }

        /// <summary>
        /// Builds the name-to-QDef map from qtab. Each entry gets its own index as qnum and a
        /// symbol in q.sym. The map key is the full name without its first character.
        /// </summary>
        private static Dictionary<string, QDef> Init_qmap()
        {
            Quad.Init(); // force static

            Dictionary<string, QDef> map = new Dictionary<string, QDef>(qtab.Length);

            // Starts at 1, so qtab[0] is never registered or given a symbol.
            for (int qnum = 1;
                qnum < qtab.Length;
                ++qnum)
            {
                QDef q = qtab[qnum];
                // Stores the table index so a QDef can report its own Q value.
                q.qnum = (Q)qnum;
                string fullname = q.name;
                string name = fullname.Substring(1);
                // Only names already added can collide, and names skipped at the end of the loop
                // are never added, so they are never checked for duplicates.
                if (map.TryGetValue(name, out QDef other))
                {
                    throw new SystemError("Parser.Init_qmap: Duplicate deprecated name: " + fullname);
                }

                // Entries without the QS.CS flag have every handler for their type replaced by
                // Quad.DEPRECATED and are wrapped in SymQuadDEPRECATED, so calling them reaches
                // the deprecated handler rather than a real one.
                if (!q.sys.HasFlag(QS.CS))
                {
                    SymDef def = null;
                    switch (q.type)
                    {
                        case QT.Func: q.Mon = Quad.DEPRECATED; q.MonAx = Quad.DEPRECATED; q.Dy = Quad.DEPRECATED; q.DyAx = Quad.DEPRECATED; def = new SymDefQuadFunc(q); break;
                        case QT.Fn0: q.Get = Quad.DEPRECATED; def = new SymDefQuadFn0(q); break;
                        case QT.Var: q.Get = Quad.DEPRECATED; q.Set = Quad.DEPRECATED; def = new SymDefQuadVar(q); break;
                        default: throw new SystemError("Parser.Init_qmap: unknown QT");
                    }
                    q.sym = new SymQuadDEPRECATED(fullname, def);
                }
                else if (q.CustomSym != null)
                {
                    // For QS.CS entries, a CustomSym factory takes precedence over the standard
                    // SymQuad built by type.
                    q.sym = q.CustomSym(fullname, q);
                }
                else
                {
                    switch (q.type)
                    {
                        case QT.Func: q.sym = new SymQuad(fullname, new SymDefQuadFunc(q)); break;
                        case QT.Fn0: q.sym = new SymQuad(fullname, new SymDefQuadFn0(q)); break;
                        case QT.Var: q.sym = new SymQuad(fullname, new SymDefQuadVar(q)); break;
                        default:
                            // Inline entries whose type is not Func, Fn0 or Var get no symbol here
                            // and do not throw.
                            if (q.sys.HasFlag(QS.Inline))// Handled elsewhere
                                break;
                            throw new SystemError("Parser.Init_qmap: unknown QT");
                    }
                }

                // Entries whose key starts with a space or '#' still get q.sym but stay out of the
                // map, so LookupQname cannot find them.
                var ch = name[0];
                if (ch != ' ' && ch != '#')
                    map.Add(name, q);
            }

            return map;
        }

        private void LexiNum()                                          // Lexical Number .. parses the next numeric element into token.data
        {
            int id, @if, @in, io;
            // ".5" is read as a number, while the dot in "+.×" is emitted as the dyadic operator
            // token and ssp moves past it.
            if (stmt[ssp] == '.' && !IsDig(stmt[ssp + 1]))           // if the dot is not part of a number, but the n'th prod operator
            {
                token.data = '.';
                token.tc = TC.V2DOPR;
                token.sit = SIT.CC;
                ++ssp;
                SynAdd(SynType.Prim);                           // Add syntax element
            }
            else
            {
                // The else branch scans one or more literals separated by blanks into nums and
                // keeps in dt the widest type seen. It then builds one constant token. Errors
                // found while scanning call SynError and return; exceptions reset ssp and
                // token.carpos and are rethrown.
                double val = 0;
                var nums = new List<double>();
                // dt starts at Bool, the lowest rank, and is only ever raised.
                DT dt = DT.Bool;
                int pos = ssp;
                // start marks where the current run of numbers begins; it is moved forward after
                // each continuation. numEnd is the position just after the last number parsed.
                int start = pos;
                int numEnd = pos;
                try
                {
                    for (; ; )
                    {
                        // nd_spos is the start of this one number, including any high minus, and
                        // is the text later passed to ParseNum.
                        int nd_spos = pos;
                        DT nd_dt = DT.None;
                        char cur_ch = stmt[pos];

                        if (cur_ch == '¯')                                        // Skip optional high minus
                            ++pos;

                        int dot_cnt = 0;
                        int s0 = pos;                                        // Starting position of part of number before the DP
                        // Digits and dots are scanned together and the dots counted, so "1.2.3"
                        // ends with dot_cnt 2.
                        for (; ; pos++)
                        {
                            cur_ch = stmt[pos];
                            if (IsDig(cur_ch))                                       // Scan the integer part
                                continue;
                            if (cur_ch == '.')
                                dot_cnt++;
                            else
                                break;
                        }
                        // True when nothing but dots followed, as in a lone "¯" or "¯.".
                        if (pos == s0 + dot_cnt)
                        {          // No digits found
                            SynError(SynType.Num, pos);                    // signal the error
                            return;
                        }
                        else if (dot_cnt > 1)
                        {
                            SynError(SynType.Num, pos, "More than one dot in number");
                            return;
                        }
                        else if ('E' == stmt[pos])
                        {                                         // Scan the exponent
                            pos++;
                            if ('¯' == stmt[pos]) ++pos;
                            s0 = pos;
                            while (IsDig(stmt[pos]))
                                pos++;
                            if (!(s0 < pos))
                            {                                   // No digits found
                                SynError(SynType.Num, pos, "No digits following exponent");           // signal the error
                                return;
                            }
                        }
                        else
                        {
                            // Hex and binary forms are checked only when no exponent was found;
                            // each form is gated by its Limits flag.
                            bool hex32 = cur_ch == 'X' || cur_ch == 'x';
                            bool hex64 = (cur_ch == 'R' || cur_ch == 'r');
                            if ((hex32 && Limits.EnableHexX) || (hex64 && Limits.EnableHexR))
                            {
                                // Exactly one character, a '0', may come before the letter. "0x1F"
                                // passes, but "10x1" and "¯0x1" fail because pos is not nd_spos +
                                // 1.
                                if (!(pos == nd_spos + 1 && stmt[pos - 1] == '0'))
                                {                                   // Requires '0' prefix
                                    SynError(SynType.Num, pos, "The prefix must be 0x or 0r");      // signal the error
                                    return;
                                }
                                long n = 0;
                                cur_ch = stmt[++pos];              // Skip the X or R (code relies on digits going into LSBs
                                int hexCount = 0;
                                bool loop = true;
                                while (loop)
                                {
                                    switch (cur_ch)
                                    {
                                        case '0': case '1': case '2': case '3': case '4':
                                        case '5': case '6': case '7': case '8': case '9':
                                            // Each hex digit shifts the total left by four bits:
                                            // "0x1F" gives 1, then 16 + 15 = 31.
                                            n = (n << 4) + (cur_ch - '0');
                                            cur_ch = stmt[++pos];
                                            ++hexCount;
                                            break;

                                        case 'a': case 'b': case 'c':
                                        case 'd': case 'e': case 'f':
                                            n = (n << 4) + 10 + (cur_ch - 'a');
                                            cur_ch = stmt[++pos];
                                            ++hexCount;
                                            break;

                                        case 'A': case 'B': case 'C':
                                        case 'D': case 'E': case 'F':
                                            n = (n << 4) + 10 + (cur_ch - 'A');
                                            cur_ch = stmt[++pos];
                                            ++hexCount;
                                            break;

                                        default:
                                            loop = false;
                                            break;
                                    }
                                }

                                // For example "0x" followed by a blank. The --pos moves the error
                                // pointer back onto the prefix.
                                if (hexCount == 0)
                                {
                                    --pos;
                                    SynError(SynType.Num, pos, "No hex digits following 0x or 0r");
                                    return;
                                }
                                // More than 16 hex digits would not fit in 64 bits.
                                if (hexCount > 16)
                                {
                                    --pos;
                                    SynError(SynType.Num, pos, "Too many hex digits following 0x or 0r");
                                    return;
                                }

                                if (hex32)
                                {
                                    // 0xXXXXXXXX
                                    if (hexCount > 8)
                                    {
                                        // More than eight hex digits do not fit an int, so the
                                        // value is kept as a double of DT.Double.
                                        nd_dt = DT.Double;
                                        val = n;
                                    }
                                    else
                                    {
                                        nd_dt = DT.Int;
                                        // Up to eight digits fit 32 bits and are cast to int, so
                                        // "0x7FFFFFFF" gives 2147483647 of DT.Int.
                                        val = (int)n;
                                    }
                                }
                                else
                                {
                                    // 0rXXXX
                                    nd_dt = DT.Double;
                                    // The digits of 0r are left-aligned in the 64-bit pattern by
                                    // shifting (16 - hexCount) * 4 bits. "0r3FF" has three digits,
                                    // so 0x3FF is shifted by 52 to 0x3FF0000000000000.
                                    n <<= (16 - hexCount) << 2;
                                    val = BitConverter.ToDouble(BitConverter.GetBytes(n), 0);
                                }

                            }
                            else if ((cur_ch == 'B' || cur_ch == 'b') && Limits.EnableHexX)
                            {
                                if (!(pos == nd_spos + 1 && stmt[pos - 1] == '0'))
                                {                                   // Requires '0' prefix
                                    SynError(SynType.Num, pos, "The prefix must be 0b");      // signal the error
                                    return;
                                }
                                long n = 0;
                                cur_ch = stmt[++pos];              // Skip the B (code relies on digits going into LSBs
                                int boolCount = 0;
                                while (cur_ch == '0' || cur_ch == '1')
                                {
                                    // Each bit shifts the total left by one: "0b101" gives 1, 2,
                                    // then 5.
                                    n = (n << 1) + (cur_ch - '0');
                                    cur_ch = stmt[++pos];
                                    ++boolCount;
                                }

                                if (boolCount == 0)
                                {
                                    --pos;
                                    SynError(SynType.Num, pos, "No boolean digits following 0b");
                                    return;
                                }
                                if (boolCount > 64)
                                {
                                    --pos;
                                    SynError(SynType.Num, pos, "Too many boolean digits following 0b");
                                    return;
                                }

                                // Like 0x, values of more than 32 digits stay doubles of
                                // DT.Double, and shorter ones become DT.Int.
                                if (boolCount > 32)
                                {
                                    nd_dt = DT.Double;
                                    val = n;
                                }
                                else
                                {
                                    nd_dt = DT.Int;
                                    val = (int)n;
                                }

                            }
                        }


                        try
                        {
                            // A DT of None means a decimal literal was scanned, so its text from
                            // nd_spos to pos is parsed by Num.ParseNum, which also sets val.
                            if (nd_dt == DT.None)
                                nd_dt = Num.ParseNum(new Chars(stmt, nd_spos, pos - nd_spos), out val);
                            // dt is raised by the rank Bool < Int < Double. "1 0 1" stays Bool, "1
                            // 0 3" becomes Int, and "1 3 2.5" becomes Double.
                            switch (nd_dt)
                            {
                                default:
                                    SynError(SynType.Num, pos, $"Number parses to unknown type {nameof(DT)}.{nd_dt}");
                                    return;
                                case DT.Bool:
                                    break;                       // lowest priority
                                case DT.Int:
                                    if (dt == DT.Bool)
                                        dt = DT.Int;
                                    break;
                                case DT.Double:
                                    dt = DT.Double;         // higher priority
                                    break;
                            }
                        }
                        catch (LimitError)
                        {
                            // An overflowing value becomes a syntax error at pos rather than a
                            // LimitError.
                            SynError(SynType.Num, pos, "Number parses to LIMIT ERROR");
                            return;
                        }
                        catch { --pos; throw; }

                        nums.Add(val);
                        numEnd = pos;
                        cur_ch = stmt[pos];

                        if (IsWhite(cur_ch))                          // If we hit a white space, it may be one of several ways to continue
                        {
                            do
                            {
                                cur_ch = stmt[++pos];
                            }
                            while (IsWhite(cur_ch));

                            // Each '&' continuation is consumed. When SynNodes is set, the spans
                            // start..id, id..if, if..in and in..io are recorded as Num, String,
                            // Diamond and String nodes. Scanning then resumes after io with start
                            // reset.
                            while (cur_ch == '&' && ScanCont(stmt, pos, out id, out @if, out @in, out io))
                            {
                                if (SynNodes != null)
                                {
                                    SynAdd(SynType.Num, start, id, false);
                                    SynAdd(SynType.String, id, @if, false);
                                    SynAdd(SynType.Diamond, @if, @in, false);
                                    SynAdd(SynType.String, @in, io, false);
                                }
                                pos = io;
                                cur_ch = stmt.SkipWhite(ref pos);
                                start = pos;
                            }

                            // The run continues only when the next character can begin a number: a
                            // digit, a high minus, or a dot followed by a digit.
                            if (IsDig(cur_ch) || '¯' == cur_ch || (cur_ch == '.' && IsDig(stmt[pos + 1])))
                                continue;
                        }
                        else if (cur_ch == '&' && ScanCont(stmt, pos, out var kw, out var ld, out var lo, out var lx))
                        {
                            pos = lx;
                            if (SynNodes != null)
                            {
                                SynAdd(SynType.Num, start, kw, false);
                                SynAdd(SynType.String, kw, ld, false);
                                SynAdd(SynType.Diamond, ld, lo, false);
                                SynAdd(SynType.String, lo, lx, false);
                                pos = lx;
                            }
                            cur_ch = stmt.SkipWhite(ref pos);
                            start = pos;
                            if (IsDig(cur_ch) || '¯' == cur_ch || (cur_ch == '.' && IsDig(stmt[pos + 1])))
                                continue;
                        }
                        else if (cur_ch == '¯' || cur_ch == '.' || IsLet(cur_ch))
                        {
                            SynError(SynType.Num, pos);                  // signal the error
                            return;
                        }
                        // Anything else ends the run of numbers.
                        break;
                    }
                    // ssp moves past the whole run, including trailing blanks.
                    ssp = pos;

                    {
                        // Handling of special constants

                        MC ismc = unchecked((MC)(-1));
                        char chFirstOfList = stmt[start];

                        // A single character "0", "1" or "2", or "¯1" or "¯2", is mapped to a
                        // shared MC constant. "2" gives MC.MCTWO, but "2.0" is three characters
                        // and is not.
                        if (numEnd - start == 1)
                        {
                            if (chFirstOfList == '0') ismc = MC.MCZERO;
                            else if (chFirstOfList == '1') ismc = MC.MCONE;
                            else if (chFirstOfList == '2') ismc = MC.MCTWO;
                        }
                        else if (numEnd - start == 2 && chFirstOfList == '¯')
                        {
                            chFirstOfList = stmt[start + 1];
                            if (chFirstOfList == '1') ismc = MC.MCNEGONE;
                            else if (chFirstOfList == '2') ismc = MC.MCNEGTWO;
                        }


                        int count = nums.Count;

                        // The shared constant is used only for a single number; a vector such as
                        // "1 2" is built normally even though its last element would match.
                        if (count == 1 && ismc >= 0)
                        {
                            token.data = Value.Const(ismc);
                        }
                        else
                        {
                            switch (dt)
                            {
                                // Every element parsed as Bool, so each value is 0 or 1. A single
                                // value becomes a boolean constant and several are packed into a
                                // BoolArray.
                                case DT.Bool:                          // Shortest possible
                                    if (nums.Count == 1)
                                    {
                                        token.data = Value.Const(nums.First() == 1.0);
                                    }
                                    else
                                    {
                                        BoolArray bits = BoolArray.New(count);
                                        for (int i = 0; i < count; ++i) bits[i] = nums[i] == 1;

                                        token.data = new Value(bits);
                                    }
                                    break;
                                case DT.Int:                         // Integer
                                    if (nums.Count == 1)
                                    {
                                        // Every element parsed as Bool or Int, so casting the
                                        // stored doubles back to int recovers the whole numbers.
                                        token.data = new Value((int)nums.First());
                                    }
                                    else
                                    {
                                        int[] array = Value.New<int>(count);
                                        for (int i = 0; i < count; ++i) array[i] = (int)nums[i];
                                        token.data = new Value(array);
                                    }
                                    break;
                                case DT.Double:
                                    if (nums.Count == 1)
                                    {
                                        token.data = new Value(nums.First());
                                    }
                                    else
                                    {
                                        token.data = new Value((IEnumerable<double>)nums);
                                    }
                                    break;
                                default:
                                    SynError(SynType.Num, ssp, $"Parse.LexiNum unknown value type {nameof(DT)}.{dt}");
                                    return;
                            }
                        }

                        // The token class records whether one number or a vector was read; this
                        // holds even when a shared constant was used.
                        token.sit = nums.Count == 1 ? SIT.NUM : SIT.NUMS;
                        token.tc = TC.V2CON;
                        // The Num node covers only the text from the last continuation, or from
                        // the first number, up to ssp.
                        SynAdd(SynType.Num, start, ssp, false);  // Add syntax element

                    }
                }
                catch
                {
                    // Errors thrown after partial scanning leave ssp and the caret at the failing
                    // character for the error display.
                    ssp = pos;                  // Back up to error point
                    token.carpos = ssp;                        // Set the error pointer 
                    throw;
                }
            }
        }


        internal void TestExec(string stmt, bool throwException = true)
        {
            TestExec(new Chars(stmt), throwException);
        }

        /// <summary>
        /// Runs a statement end to end: tokenize, parse, walk the tree as a last statement, print
        /// every code from the leader, then interpret. An abend is rethrown only when
        /// throwException is true.
        /// </summary>
        internal void TestExec(Chars src, bool throwException = true)
        {
            ptw.Reset();
            apl.PopAllVs();
            Tokenize(src);
            Parse();
            var code = wae.WalkTree(parse_stack.Peek(), true);

            apl.CurrCode = code.Leader;
            // ShowCode advances code by ref, so this loop prints each code until the chain ends.
            while (code != null)
                apl.ShowCode(ref code);

            apl.PopAllVs();

            apl.Interpret(Who.None);
            if (apl.AbendException != null && throwException)
                throw apl.AbendException;
        }

        bool SynTok { get; set; } = false;
        /// <summary>
        /// When non-null, LexiNum records the parts of a continuation as syntax nodes.
        /// </summary>
        SynNodes SynNodes { get; set; } = null;
        int SynStart { get; set; } = 0;
        int SynEOS { get; set; } = 0;

        /// <summary>Parse the current line or lines and generate APL VM code</summary>
        internal Code ParseAndEmit(Chars src, bool is_last_statement = false, bool findCaretPos = false)
        {
            // Returns null when the tokenizer leaves one token or none, because there is nothing
            // to parse.
            try
            {
                ptw.Reset();
                Tokenize(src);
                // The Count is read through a cast to LinkedList<Parser.Token>, so token_stack
                // must be of that type at run time.
                if (((System.Collections.Generic.LinkedList<Parser.Token>)token_stack).Count > 1)
                {
                    Parse();
                    // errorCodes is cleared before the optional caret search; the finally block
                    // clears it again so it never carries over to a later call.
                    wae.errorCodes = null;

                    // When findCaretPos is set, the codes of the current statement that ran up to
                    // the current code are gathered for WalkTree. If none can be gathered, null is
                    // returned and no code is emitted.
                    if (findCaretPos)
                    {
                        Code currLeader = apl.CurrCode?.UnLeader;

                        if (currLeader != null)
                        {
                            var stmtIndex = currLeader.StmtIndex;
                            var si = apl.Si;

                            if (si != null)
                            {
                                var cb = si.Block;

                                if (cb != null && cb.Stmts != null && stmtIndex < cb.Stmts.Length)
                                {
                                    var xstmt = cb.Stmts[stmtIndex];

                                    // The object cast forces a reference comparison, so the search
                                    // is skipped when the current code is the statement's own
                                    // stored entry.
                                    if (xstmt != null && (object)currLeader != xstmt)
                                    {
                                        var c = xstmt.NextCode;
                                        var codes = new System.Collections.Generic.List<Code>();

                                        // Walks forward while the codes belong to the same
                                        // statement, skipping prefix, check and leader codes. Each
                                        // kept code is inserted at the front, so the latest one
                                        // comes first.
                                        while (c != null && c.StmtIndex == stmtIndex)
                                        {
                                            if (!c.IsPrefix && !c.IsCheck && !c.IsLeader)
                                                codes.Insert(0, c);           // "Call stack" is inverted!

                                            if (c == currLeader) break;
                                            c = c.NextCode;
                                        }

                                        // The list is used only if the walk actually reached the
                                        // current code and kept at least one code.
                                        if (c == currLeader && codes.Count > 0)
                                            wae.errorCodes = codes;
                                    }
                                }
                            }

                            // If currLeader is null the search is skipped entirely, and the
                            // statement is emitted normally.
                            if (wae.errorCodes == null)
                                return null;
                        }
                    }

                    return wae.WalkTree(parse_stack.Peek(), is_last_statement);
                }
                return null;
            }
            finally
            {
                wae.errorCodes = null;
            }
        }


        /// <summary>
        /// LR parse driven by the actions table. A negative entry shifts to state -action, a
        /// positive one reduces by rule action, and zero is a syntax error. Reduced nonterminals
        /// are pushed back onto token_stack and shifted on the next pass, so goto steps reuse the
        /// shift path. On exit the root is on top of parse_stack.
        /// </summary>
        internal void Parse()
        {
            // Fresh stacks each call; the start node has state 1.
            parse_stack = new StackQueue<Node>();     // Initialize the stacks
            Node parse_node = new Node(1);
            parse_stack.Push(parse_node);         // Stack the start symbol number 1
            wae.icsInit();

            for (; ; )
            {
                parse_node = parse_stack.Peek();
                int state = parse_node.state;              // Parser's state
                token = token_stack.Peek();          // Get the next token (peeking)
                int tokenType = (int)token.tc;              // It's type
                // States and token classes are 1-based, so both are shifted down by one to index
                // the table.
                int action = Parser.actions[state - 1, tokenType - 1];

                if (action < 0)                               // Shift to new state (any terminal left?)
                {
                    int newState = -action;
                    // Reaching STOPSTATE leaves the finished tree on top of parse_stack, where
                    // callers Peek it.
                    if (newState == STOPSTATE) break;            // Parsing is done when shifted to STOPSTATE
                    if (tokenType <= NTVOC) // A terminal: shift the next token
                    {
                        parse_node = new Node(newState);            // Stack a new Node  on the node stack
                        parse_stack.Push(parse_node);
                        parse_node.carpos = token.carpos;                // Copy some token fields to use in error message
                        parse_node.token = token;
                    }
                    else                                        // A non-terminal: move the subtree to the node
                    {
                        // A shifted nonterminal brings its subtree Node with it; only that node's
                        // state is changed.
                        parse_node = token.Node;                // The Node lives in the token between tokenizer and parser
                        parse_node.state = newState;                // Modify the Node state
                        parse_stack.Push(parse_node);                // Place the node back on the node stack
                    }
                    token_stack.Pop();                       // Discard the current token,
                }
                else if (action > 0)                          // Reduce by rule
                {
                    var tc = Parser.lhs[action - 1];           // TC of non terminal on lhs
                    var nrhs = Parser.nrhs[action - 1];         // Number of items in rule's rhs
                    {
                        token = new Token(0, (TC)tc, SIT.OTHER);        // Make the nonterminal
                        token_stack.Push(token);                 // Push it on the token stack

                        // isElideable is indexed by the rule number itself, not action - 1. A
                        // single-symbol rule marked elideable passes its child through without
                        // adding a wrapper node.
                        if (nrhs == 1 && isElideable[action])
                        {
                            token.sit = SIT.NODE;
                            token.Node = parse_stack.Peek();     // Put the top of the stack into the token
                            parse_stack.Pop();                  // Drop the lhs state too
                        }
                        else
                        {
                            token.sit = SIT.NODE;
                            parse_node = new Node((int)tc);            // Make the Node
                            parse_node.pn = (PN)action;
                            token.Node = parse_node;
                            // xa receives the right-hand side in pop order, so the last symbol of
                            // the rule goes into xa[0]. For A -> B C D, xa is {D, C, B}.
                            parse_node.xa = new Node[nrhs];        // Make a new subtree array
                            for (int i = 0; i < nrhs; ++i)               // Pop all that symbols
                                parse_node.xa[i] = parse_stack.Pop(); // Move them all to lhs node subtree
                        }
                    }
                }
                else        // There is a syntax error
                {
                    // Nonterminal tokens are dropped so the caret points at a real input token;
                    // then cardisp is set and a SyntaxError with an empty message is thrown.
                    while ((int)token_stack.Peek().tc > NTVOC)                             // For error reporting, delete the nonterminal tokens
                        token_stack.Pop();
                    ptw.cardisp[0] = ptw.cardisp[1] = token_stack.Peek().carpos; // Point cursor at error token
                    throw new SyntaxError("");                                         // And signal the error
                }
            }
        }



        /// <summary>
        /// Branches on whether the node is null, a terminal or a production; for a production it
        /// reads the rule number as len.
        /// </summary>
        private void ShowNode(Node node, bool full = false)
        {
            if (node == null)
            {
            }
            else if (node.IsTerm)
            {
            }
            else if (node.IsProd)
            {
                var len = (int)node.pn;
                if (full)
                {
                }
                else
                {
                }
            }
        }

        /// <summary>
        /// Visits a node and then each of its children recursively, taking the child count from
        /// nrhs for the node's rule and adding indent to depth at each level.
        /// </summary>
        private void ShowTree(Node node, int index, int depth = 4, int indent = 2)
        {
            ShowNode(node, true);

            if (node.xa != null)
            {
                var len = nrhs[(int)node.pn - 1];
                for (var ii = 0; ii < len; ++ii)
                {
                    ShowTree(node.xa[ii], ii, depth + indent, indent);
                }
            }
        }

        /// <summary>
        /// The name is uppercased before lookup, unlike LookupKW, which lowercases, so qmap keys
        /// must be uppercase. Returns null when the name is absent.
        /// </summary>
        internal static QDef LookupQname(string name)
        {
            if (qmap.TryGetValue(name.ToUpper(), out var qdef))
                return qdef;
            return null;
        }

        /// <summary>
        /// For items not marked to skip, the description becomes the keyword uppercased after a
        /// colon, then its flags. A key "if" gives "`:IF`" followed by the flags.
        /// </summary>
        internal static void DevComp_KW_Filter(DevItemAttribute item, int value)
        {
            if (item.Skip == DevSkip.None)
            {
                KW kw = (KW)value;
                KWDef kwdef = kwtab[value];
                item.Description = $"`:{kwdef.key.ToUpper()}` {kwdef.flags}";
            }
        }

        /// <summary>
        /// Q.qname gets a placeholder description. Every other item is shown with its type, trimmed
        /// name and sys flags. Entries without QS.CS are marked DevSkip.This, which matches the
        /// entries Init_qmap treats as deprecated.
        /// </summary>
        internal static void DevComp_Q_Filter(DevItemAttribute item, int value)
        {
            Q q = (Q)value;
            if (q == Q.qname)
                item.Description = "This is a dummy placeholder entry";
            else
            {
                var qdef = qtab[value];
                item.DisplayName = null;
                item.DisplayName = $"{item.ItemName} {qdef.type} **`{qdef.name.Trim()}`** {qdef.sys}";
                if (!qdef.sys.HasFlag(QS.CS))
                {
                    item.Skip = DevSkip.This;
                }

            }

        }
    }
}
