/*
 * Provides helpers for system functions and the CharRepr class, which lays out character data as a
 * blank-padded matrix, one flat vector joined by linebreaks, or a nested vector with one item per
 * row. The ⎕NA helpers resolve a parsed name to its definition and report, define or test
 * native-function code blocks. GetStrings turns an argument into a list of strings. The Mark
 * helpers set flags in the zvals array of SsMarks or SsZcMarks at each start of a match. CharRepr
 * scans the same argument twice: while avRes is null, NextRow only counts rows, widths and total
 * length and returns -1; the public method then allocates the result and sets avRes, and in the
 * second Scan NextRow returns a non-negative width so rows are written.
 */
using System;
using System.Collections.Generic;

namespace BrideTo.Core
{
    partial class Quad
    {
        /// <summary>
        /// When repeat is set, returns an Int value built from the int array {0, 2} without reading
        /// apl. Otherwise both parts of the result are the index origin minus one: 0 when ⎕IO is 1,
        /// and -1 when ⎕IO is 0.
        /// </summary>
        static Data.Aval ShortCircuit(bool repeat, ref Apl apl)
        {
            if (repeat)
            {
                return new Data.Aval(Data.DT.Int, new int[] { 0, 2 });
            }

            int origin = apl.QuadIO - 1;
            return new Data.Aval(origin, origin);
        }
        /// <summary>
        /// Resolves the name in the right argument; a nonzero scope replaces sym.Def with the
        /// definition SymDefAtScope gives for that scope, and scope 0 keeps the current one.
        /// Variables, monads and ambivalent functions go on; any other kind yields NaInvalid. So
        /// does a definition without code, or code not flagged External. Only an External block
        /// returns its spec text as a character value.
        /// </summary>
        static Data.Aval NaSpecAtScope(int scope, ref NaArgs a) // ⎕NA returns spec of name in specified scope
        {
            Sym sym = a.apl.ParseName(a.right, ParseNameFlags.Normal);
            SymDef def = sym.Def;
            if (scope != 0)
            {
                def = a.apl.SymDefAtScope(sym, scope);
            }
            switch (def.Kind)
            {
                case SymKind.Var:
                case SymKind.Monad:
                case SymKind.Ambi:
                    break;
                default:
                    return Data.Aval.Const(Data.MC.NaInvalid);
            }
            if (def.HasCode)
            {
                CodeBlock cd = def.GetCodeBlock();
                if (cd.Flags.HasFlag(FnFlags.External))
                {
                    // The cast assumes that any External-flagged block is a CodeBlockNa; a block
                    // of another class with that flag would raise InvalidCastException here.
                    CodeBlockNa cdna = (CodeBlockNa)cd;
                    return Data.Aval.MakeChars(cdna.NaSpec.ToString(), true);
                }
            }
            return Data.Aval.Const(Data.MC.NaInvalid);
        }
        /// <summary>
        /// Defines a native function under the name in the right argument, taking its definition
        /// from the left argument; with the Throw flag, ParseName raises on a malformed name. Three
        /// failures share the NaWsConflict result: the name already has a value, NaDefine rejects
        /// the left argument, or SetCodeBlock raises TypeCheckError. Callers cannot tell these
        /// apart; only full success returns NaOk.
        /// </summary>
        static Data.Aval NaDefineInWs(ref NaArgs a) // ⎕NA define in workspace
        {
            Sym sym = a.apl.ParseName(a.right, ParseNameFlags.Throw);
            if (sym.HasValue)
            {
                // Cannot redefine an existing name
                return Data.Aval.Const(Data.MC.NaWsConflict);
            }
            else
            {
                // Set up a CodeBlockNa to the symbol
                CodeBlockNa cba = new(a.apl)
                {
                    BlockName = sym,
                    NaName = Data.Aval.MakeChars(sym.Name, true)
                };
                // The block is attached to the symbol only after NaDefine accepts the left
                // argument, so a rejected definition gives the name no code block.
                if (!cba.NaDefine(a.left, true))
                {
                    // Not a valid native function definition
                    return Data.Aval.Const(Data.MC.NaWsConflict);
                }
                try
                {
                    // This is the step that binds the new block to the name; a TypeCheckError from
                    // it is turned into the conflict code rather than propagated.
                    cba.BlockName.SetCodeBlock(cba);
                }
                catch (Data.TypeCheckError)
                {
                    return Data.Aval.Const(Data.MC.NaWsConflict);
                }
            }
            return Data.Aval.Const(Data.MC.NaOk);
        }
        /// <summary>
        /// Returns a boolean constant telling whether the named function's code block carries the
        /// External flag. Any kind other than monadic or ambivalent, variables included, gives
        /// NaWsConflict instead of false.
        /// </summary>
        static Data.Aval NaIsExternal(ref NaArgs a) // check if monad or ambivalent and external
        {
            Sym sym = a.apl.ParseName(a.right, ParseNameFlags.Throw);
            SymDef def = sym.Def;
            if (def.Kind != SymKind.Monad && def.Kind != SymKind.Ambi)
            {
                return Data.Aval.Const(Data.MC.NaWsConflict);
            }
            CodeBlock codeBlock = def.GetCodeBlock();
            return Data.Aval.Const(codeBlock.Flags.HasFlag(FnFlags.External));
        }
        /// <summary>
        /// Copies the requested profiling switch into the interpreter on every call. The 221-entry
        /// ProfileCodes table is allocated only while ProfileInit is still true, and clearing the
        /// flag keeps later calls from replacing the table.
        /// </summary>
        static void TxSession(ref ProfileArgs a) // Profiling on or off
        {
            a.apl.NoProfile = a.noprofile;
            if (a.apl.ProfileInit)
            {
                a.apl.ProfileCodes = new ProfileItem[221];
                a.apl.ProfileInit = false;
            }
        }
        static string UserStatus(ref ProfileArgs a)
        {
            // For example, a.was "ON" with noprofile true gives "WAS: ON NOW: OFF".
            string nowResult = a.noprofile ? "OFF" : "ON";
            return "WAS: " + a.was + " NOW: " + nowResult;
        }
        /// <summary>
        /// Marks execution as changed and no longer running before anything is returned. A null,
        /// empty or all-whitespace msg gives null, so the caller receives no result value; any
        /// other msg comes back as a character value.
        /// </summary>
        static Data.Aval Ok(string msg, ref ProfileArgs a) // prepare for exit
        {
            a.apl.ExChanged = true;
            a.apl.ExRunning = false;
            return string.IsNullOrWhiteSpace(msg) ? null : Data.Aval.MakeChars(msg, true);
        }
        /// <summary>
        /// Turns a scalar or vector argument into a list of strings. A String vector, and a nested
        /// vector of character items, are taken item by item as they stand. A String scalar and
        /// plain Char or Zchar vectors are instead split into blank-separated tokens, with quotes
        /// grouping. Rank above 1, in the argument or in any nested item, raises RankError;
        /// non-character data raises DomainError.
        /// </summary>
        internal static List<string> GetStrings(Data.Aval args)
        {
            if (args.Rank > 1)
            {
                throw new Data.RankError();
            }
            List<string> argsList = new();
            bool tokenize = false;
            switch (args.Type)
            {
                case Data.DT.String:
                    if (args.Rank == 0)
                    {
                        // A lone String scalar is rewritten as a character vector so the tokenizer
                        // below splits it like typed text.
                        args = Data.Aval.MakeChars(args.StringValues[0], true);
                        tokenize = true;
                        break;
                    }
                    foreach (string str in args.StringValues)
                    {
                        argsList.Add(str);
                    }
                    break;
                case Data.DT.Zchar:
                case Data.DT.Char:
                    tokenize = true;
                    break;
                case Data.DT.Nested:
                    foreach (Data.Aval aval in args.AvalValues)
                    {
                        if (aval.Rank > 1) throw new Data.RankError();
                        switch (aval.Type)
                        {
                            case Data.DT.Zchar:
                            case Data.DT.Char:
                            case Data.DT.String:
                                argsList.Add(aval.GetString());
                                break;
                            default:
                                throw new Data.DomainError();
                        }
                    }
                    break;
                default:
                    throw new Data.DomainError();
            }
            if (tokenize)
            {
                // The tokenizer treats a 0 char from the Chars indexer as the end of input.
                // Example: run 'a b' "c" gives the tokens run, a b and c. In a'b c the quote sits
                // inside an unquoted token, so the tokens are a'b and c.
                Data.Chars chars = args.GetChars(false, false);
                int pos = 0;
                while (true)
                {
                    chars.SkipWhite(ref pos);
                    char c = chars[pos];
                    if (c == 0)
                    {
                        break;
                    }
                    if (c == '\'' || c == '"')
                    {
                        // Either quote opens a token that only the same character closes, so
                        // "it's" keeps its apostrophe; quotes are dropped and '' adds an empty
                        // string.
                        int start = ++pos; // pos now points to content of single or double quote
                        for (; ; )
                        {
                            // Reaching the end before the closing quote raises an error instead of
                            // adding a partial token.
                            if (chars[pos] == 0)
                                throw new Data.ArgumentError("Unterminated quote");
                            if (chars[pos] == c)
                            {
                                argsList.Add(chars.Substring(start, pos - start));
                                pos++;
                                break;
                            }
                            pos++;
                        }
                    }
                    else
                    {
                        // Only a space or the 0 terminator ends an unquoted token, so other
                        // whitespace characters stay inside it.
                        int start = pos++;
                        for (; ; )
                        {
                            if (chars[pos] == ' ' || chars[pos] == 0)
                            {
                                argsList.Add(chars.Substring(start, pos - start));
                                pos++;
                                break;
                            }
                            pos++;
                        }
                    }
                }
            }
            return argsList;
        }
        /// <summary>
        /// Sets a.zvals[i] for each i where rvals begins at lvals[i], so zvals is indexed like
        /// lvals. A one-character pattern is a plain element compare. Longer patterns use repeated
        /// IndexOf and resume one position after each hit, so overlapping matches count: lvals aaaa
        /// with rvals aa marks 0, 1 and 2. A pattern longer than lvals makes last negative and
        /// marks nothing.
        /// </summary>
        static void MarkMatches(ReadOnlySpan<char> lvals, ReadOnlySpan<char> rvals, ref SsMarks a) // mark each position where rvals starts in lvals
        {
            if (rvals.Length == 1)
            {
                char c = rvals[0];
                for (int i = 0; i < lvals.Length; i++)
                {
                    if (lvals[i] == c) a.zvals[i] = true;
                }
            }
            else
            {
                int pos = 0;
                // last is the final start index at which rvals still fits; for lengths 4 and 2 it
                // is 2.
                int last = lvals.Length - rvals.Length;
                while (pos <= last)
                {
                    int found = lvals.Slice(pos).IndexOf(rvals);
                    if (found < 0)
                    {
                        break;
                    }
                    // found is relative to the slice, so it is added to pos to get an index into
                    // lvals.
                    pos += found;
                    a.zvals[pos] = true;
                    // Advancing by one rather than by rvals.Length is what lets overlapping
                    // matches be found.
                    pos++;
                }
            }
        }
        /// <summary>
        /// Follows the marking rules of MarkMatches for byte data on both sides.
        /// </summary>
        static void MarkMatchesZc(ReadOnlySpan<byte> lvals, ReadOnlySpan<byte> rvals, ref SsMarks a) // byte version
        {
            if (rvals.Length == 1)
            {
                byte c = rvals[0];
                for (int i = 0; i < lvals.Length; i++)
                {
                    if (lvals[i] == c) a.zvals[i] = true;
                }
            }
            else
            {
                int pos = 0;
                int last = lvals.Length - rvals.Length;
                while (pos <= last)
                {
                    int found = lvals.Slice(pos).IndexOf(rvals);
                    if (found < 0)
                    {
                        break;
                    }
                    pos += found;
                    a.zvals[pos] = true;
                    pos++;
                }
            }
        }
        /// <summary>
        /// Compares byte text with a char pattern by zero-extending each byte to the char with the
        /// same code and reusing MarkMatches. Marks land at byte positions, because the copy maps
        /// one to one. Up to 1024 elements the copy is on the stack; longer inputs use a heap
        /// array.
        /// </summary>
        static void MarkCharMatchesInZc(ReadOnlySpan<byte> lvals, ReadOnlySpan<char> rvals, ref SsMarks a) // widen bytes to chars
        {
            Span<char> chars = lvals.Length <= 1024 ? stackalloc char[lvals.Length] : new char[lvals.Length];
            for (int i = 0; i < lvals.Length; i++) chars[i] = (char)lvals[i];
            MarkMatches(chars, rvals, ref a);
        }
        /// <summary>
        /// Mirror of MarkCharMatchesInZc: only the byte pattern is widened, so marks are indexed by
        /// positions in the char text lvals.
        /// </summary>
        static void MarkZcMatchesInChars(ReadOnlySpan<char> lvals, ReadOnlySpan<byte> rvals, ref SsMarks a) // widen bytes to chars
        {
            Span<char> chars = rvals.Length <= 1024 ? stackalloc char[rvals.Length] : new char[rvals.Length];
            for (int i = 0; i < rvals.Length; i++) chars[i] = (char)rvals[i];
            MarkMatches(lvals, chars, ref a);
        }
        /// <summary>
        /// Same marking rules as MarkMatchesZc, writing into an SsZcMarks instead of an SsMarks.
        /// </summary>
        static void MarkMatchesZcOnly(ReadOnlySpan<byte> lvals, ReadOnlySpan<byte> rvals, ref SsZcMarks a) // byte version
        {
            if (rvals.Length == 1)
            {
                byte c = rvals[0];
                for (int i = 0; i < lvals.Length; i++)
                {
                    if (lvals[i] == c) a.zvals[i] = true;
                }
            }
            else
            {
                int pos = 0;
                int last = lvals.Length - rvals.Length;
                while (pos <= last)
                {
                    int found = lvals.Slice(pos).IndexOf(rvals);
                    if (found < 0)
                    {
                        break;
                    }
                    pos += found;
                    a.zvals[pos] = true;
                    pos++;
                }
            }
        }
        internal partial class CharRepr
        {
            /// <summary>
            /// avRes doubles as the pass marker: it is null during the measuring Scan and set
            /// before the filling Scan, and NextRow checks it to tell the two passes apart.
            /// </summary>
            private Data.Aval avArg,        // argument value to format
                              avRes;         // result value produced
            private Data.Chars charsArg;     // all chars of the argument
            /// <summary>
            /// Flat result buffer for VectorRepr, sized to nChars after the first pass; only the
            /// buffer matching the result type is allocated.
            /// </summary>
            private char[] charRes;
            private byte[] zcRes;
            /// <summary>
            /// Starts as Int, meaning no character data seen yet. Scan raises it to Zchar, Char or
            /// String and never turns Char or String back into Zchar, so one Char part makes the
            /// whole result Char.
            /// </summary>
            private Data.DT type;            // type of result elements
            /// <summary>
            /// Next write position in the second pass: a flat index into the matrix ravel, into
            /// charRes or zcRes, or into the nested result's items, depending on mode.
            /// </summary>
            private int indexWrite;        // write index to result
            /// <summary>
            /// Width of each row in nested mode, appended by NextRow in the first pass and used to
            /// size every item before the second pass.
            /// </summary>
            private List<int> listCols;
            private bool trimmed;            // removing trailing blanks
            private bool delimed;            // row may stay empty if not separated but given
            // separators.
            private bool sepNotR;            // set if IBM '\r' not a separator
            private bool sepNotN;            // set if IBM '\n' not a separator
            private bool sepNotRN;           // set if IBM '\r' '\n' not a separator
            private bool sepNotNR;           // set if IBM '\n' '\r' not a separator
            /// <summary>
            /// Each public Repr method sets this before scanning; NextRow and the empty-row branch
            /// of Scan branch on it.
            /// </summary>
            private Mode mode;
            /// <summary>
            /// First-pass totals: nRows and the widest width nCols size the matrix, and nChars
            /// sizes the flat vector, linebreaks included.
            /// </summary>
            private int nRows, nCols,      // number of rows and columns in result
                          nChars;          // number of chars emitted within vectors
            private bool charsAsVec;         // muto: push char array as atomic vector (⎕FMT
            // behavior) or decompose it (⌽⍤1 behavior)
            private bool emitLinebreak;
            /// <summary>
            /// In vector mode this is written between rows. Char and String results need it stored
            /// as chars and Zchar results as bytes, because the copy in Scan reads CharData or
            /// ZcsData accordingly.
            /// </summary>
            private Data.Chars linebreakChars;
            private int linebreakLen;
            private Data.Chars delimiters;    // for ⎕FMT
            private int delimiterLen;        // can be multiple chars, thus length variable

            /// <summary>
            /// Only records the argument and resets counters; nothing is scanned until a Repr
            /// method runs. Counters are reset only here, so an instance serves one Repr call.
            /// charScalarAsCharVec decides whether Scan splits a heterogeneous nested array item by
            /// item or scans each item as its own unit.
            /// </summary>
            public CharRepr(Data.Aval av, bool charScalarAsCharVec)
            {
                mode = Mode.CharMatrix;
                nChars = 0;
                nRows = nCols = 0;
                avArg = av;
                avRes = null;
                charRes = null;
                zcRes = null;
                indexWrite = 0;
                type = Data.DT.Int;
                charsAsVec = charScalarAsCharVec;
            }

            /// <summary>
            /// Builds a character matrix with one row per scanned line, padded with blanks to the
            /// widest line: ab\rcde gives rows 2 and 3 wide, so a 2 by 3 matrix. avDlms, when
            /// given, is a set of separator chars; any one of them ends a row and replaces the \r
            /// and \n handling. A String set must be a scalar, a Char or Zchar set at most a
            /// vector, and none may be empty; other types raise NonceError.
            /// </summary>
            public Data.Aval MatrixRepr(Data.Aval avDlms)
            {
                mode = Mode.CharMatrix;
                delimiterLen = 0;
                if (avDlms != null)
                {
                    switch (avDlms.Type)
                    {
                        case Data.DT.String:
                            if (avDlms.Rank > 0)
                            {
                                throw new Data.RankError();
                            }
                            delimiters = new Data.Chars(avDlms.StringValues[0], 0, -1); // manually set length to chars present in string string
                            delimiterLen = avDlms.StringValues[0].Length;
                            if (delimiterLen < 1)
                            {
                                throw new Data.LengthError();
                            }
                            break;
                        case Data.DT.Char:
                            if (avDlms.Rank > 1)
                            {
                                throw new Data.RankError();
                            }
                            delimiters = new Data.Chars(avDlms.CharValues);
                            delimiterLen = avDlms.Nelm;
                            if (delimiterLen < 1)
                            {
                                throw new Data.LengthError();
                            }
                            break;
                        case Data.DT.Zchar:
                            if (avDlms.Rank > 1)
                            {
                                throw new Data.RankError();
                            }
                            delimiters = new Data.Chars(avDlms.ZcValues);
                            delimiterLen = avDlms.Nelm;
                            if (delimiterLen < 1)
                            {
                                throw new Data.LengthError();
                            }
                            break;
                        default:
                            throw new Data.NonceError();
                    }
                }
                // First pass: avRes is still null, so NextRow only counts rows and keeps the
                // widest width in nCols, while Scan settles type.
                Scan(avArg);
                // The matrix is Char if any Char or String part was seen, otherwise Zchar. Blank
                // prefill means short and empty rows need no padding writes.
                switch (type)
                {
                    case Data.DT.Char:
                    case Data.DT.String:
                        avRes = new Data.Aval(Data.DT.Char, nRows, nCols); // result is matrix
                        for (int i = 0; i < avRes.Nelm; i++)
                        {
                            avRes.CharValues[i] = ' '; // clear result
                        }
                        break;
                    default:
                        avRes = new Data.Aval(Data.DT.Zchar, nRows, nCols); // result is matrix
                        for (int i = 0; i < avRes.Nelm; i++)
                        {
                            avRes.ZcValues[i] = Data.Chars.ToZc(' '); // clear result
                        }
                        break;
                }
                // Second pass with avRes set: NextRow now returns nCols, and because type is
                // fixed, the Zchar branch of Scan reads bytes as chars when the matrix is Char.
                Scan(avArg);
                return avRes;
            }

            /// <summary>
            /// Joins all rows into one flat vector, or a string scalar when asStringScalar is set,
            /// with a linebreak between rows and none after the last. Here avDlms is the linebreak
            /// text, not a separator set, so delimiterLen stays 0 and rows still split on \r and
            /// \n. With the default linebreak, rows ab, empty and cde give nChars 2 + (1+0) + (1+3)
            /// = 7.
            /// </summary>
            public Data.Aval VectorRepr(Data.Aval avDlms, bool asStringScalar = false)
            {
                mode = Mode.CharVector;
                trimmed = false;
                delimed = false;
                sepNotR = true;
                sepNotN = true;
                sepNotRN = true;
                sepNotNR = true;
                emitLinebreak = false;
                delimiterLen = 0;
                // The byte default is replaced after the first pass when no avDlms is given.
                linebreakChars = new Data.Chars(new byte[] { 13 });
                linebreakLen = 1;
                if (avDlms != null)
                {
                    switch (avDlms.Type)
                    {
                        case Data.DT.String:
                            if (avDlms.Rank > 0)
                            {
                                throw new Data.RankError();
                            }
                            linebreakChars = new Data.Chars(avDlms.StringValues[0], 0, -1); // manually set length to chars present in string
                            linebreakLen = avDlms.StringValues[0].Length;
                            if (linebreakLen < 1)
                            {
                                throw new Data.LengthError();
                            }
                            break;
                        case Data.DT.Char:
                            if (avDlms.Rank > 1)
                            {
                                throw new Data.RankError();
                            }
                            linebreakChars = new Data.Chars(avDlms.CharValues);
                            linebreakLen = avDlms.Nelm;
                            if (linebreakLen < 1)
                            {
                                throw new Data.LengthError();
                            }
                            break;
                        case Data.DT.Zchar:
                            if (avDlms.Rank > 1)
                            {
                                throw new Data.RankError();
                            }
                            linebreakChars = new Data.Chars(avDlms.ZcValues);
                            linebreakLen = avDlms.Nelm;
                            if (linebreakLen < 1)
                            {
                                throw new Data.LengthError();
                            }
                            break;
                        default:
                            throw new Data.NonceError();
                    }
                    // Recognize linebreak existing in IBM Classic
                    if (linebreakLen == 2)
                    {
                        // A two-character linebreak of \r\n or \n\r clears the matching sepNot
                        // flag, which ScanChars ORs into delimed when it meets that break; other
                        // pairs leave the flags set.
                        if (linebreakChars[0] == '\r' && linebreakChars[1] == '\n')
                        {
                            sepNotRN = false;
                        }
                        else if (linebreakChars[0] == '\n' && linebreakChars[1] == '\r')
                        {
                            sepNotNR = false;
                        }
                    }
                    else if (linebreakLen == 1)
                    {
                        // A one-character \r or \n linebreak clears sepNotR or sepNotN
                        // respectively.
                        if (linebreakChars[0] == '\r')
                        {
                            sepNotR = false;
                        }
                        else if (linebreakChars[0] == '\n')
                        {
                            sepNotN = false;
                        }
                    }
                }
                else
                {
                    sepNotR = false; // default linebreak now simple '\r'
                }
                // First pass: counts nChars and settles the result type.
                Scan(avArg);
                if (avDlms == null) // use default '\r' as linebreak only if not specified
                {
                    // Rebuilding the default linebreak now stores it in the form the result type
                    // needs, char for Char and String results and byte otherwise, so the copy in
                    // Scan reads the right array.
                    switch (type)
                    {
                        case Data.DT.Char:
                        case Data.DT.String:
                            linebreakChars = new Data.Chars(new char[] { '\r' });
                            linebreakLen = 1;
                            break;
                        default:
                            linebreakChars = new Data.Chars(new byte[] { 13 });
                            linebreakLen = 1;
                            break;
                    }
                }
                switch (type)
                {
                    case Data.DT.Char:
                    case Data.DT.String:
                        // Sized exactly to the first-pass total, so the second pass fills it
                        // completely.
                        charRes = new char[nChars];
                        break;
                    default:
                    zcRes = new byte[nChars];
                        break;
                }
                // emitLinebreak is reset so the second pass starts again at the first row. The
                // placeholder avRes puts NextRow into its writing mode and is replaced after the
                // scan.
                emitLinebreak = false;
                avRes = new Data.Aval(0);
                Scan(avArg);
                switch (type)
                {
                    case Data.DT.Char:
                    case Data.DT.String:
                        avRes = asStringScalar ?
                            new Data.Aval(new string(charRes)) : new Data.Aval(charRes);
                        break;
                    default:
                        // Zchar bytes go through Data.Chars.ToChar before the string scalar is
                        // built.
                        avRes = asStringScalar ?
                            new Data.Aval(new string(Data.Chars.ToChar(zcRes)))
                            : new Data.Aval(zcRes);
                        break;
                }
                return avRes;
            }

            /// <summary>
            /// Returns a nested vector with one character vector per scanned row, each exactly as
            /// long as its row, so no padding is added. avDlms is a separator set under the same
            /// type, rank and length rules as in MatrixRepr. The first pass records every row width
            /// in listCols; items are allocated from those widths and filled in the second pass.
            /// </summary>
            public Data.Aval NestedArrayRepr(Data.Aval avDlms)
            {
                mode = Mode.NestedCharVector;
                trimmed = false;
                delimed = false;
                sepNotR = true;
                sepNotN = true;
                sepNotRN = true;
                sepNotNR = true;
                emitLinebreak = false;
                // Of the four sepNot flags only sepNotR ends up cleared.
                sepNotR = false;
                delimiterLen = 0;
                if (avDlms != null)
                {
                    switch (avDlms.Type)
                    {
                        case Data.DT.String:
                            if (avDlms.Rank > 0)
                            {
                                throw new Data.RankError();
                            }
                            delimiters = new Data.Chars(avDlms.StringValues[0], 0, -1); // manually set length to chars present in string
                            delimiterLen = avDlms.StringValues[0].Length;
                            if (delimiterLen < 1)
                            {
                                throw new Data.LengthError();
                            }
                            break;
                        case Data.DT.Char:
                            if (avDlms.Rank > 1)
                            {
                                throw new Data.RankError();
                            }
                            delimiters = new Data.Chars(avDlms.CharValues);
                            delimiterLen = avDlms.Nelm;
                            if (delimiterLen < 1)
                            {
                                throw new Data.LengthError();
                            }
                            break;
                        case Data.DT.Zchar:
                            if (avDlms.Rank > 1)
                            {
                                throw new Data.RankError();
                            }
                            delimiters = new Data.Chars(avDlms.ZcValues);
                            delimiterLen = avDlms.Nelm;
                            if (delimiterLen < 1)
                            {
                                throw new Data.LengthError();
                            }
                            break;
                        default:
                            throw new Data.NonceError();
                    }
                }
                listCols = new List<int>();
                Scan(avArg);
                Data.Aval[] avsRes = new Data.Aval[listCols.Count];
                int i = 0;
                // When no row was recorded, the result is an empty nested vector built with one
                // empty Zchar vector in its value array, then IpDemote is applied and the second
                // pass is skipped.
                if (listCols.Count < 1)
                {
                    avRes = new Data.Aval(Data.DT.Nested, new int[1] { 0 }, new Data.Aval[1] { new Data.Aval(Data.DT.Zchar, 0) });
                    avRes.IpDemote();
                    return avRes;
                }
                // Item type follows the result type: char vectors for Char or String, byte vectors
                // otherwise.
                switch (type)
                {
                    case Data.DT.Char:
                    case Data.DT.String:
                        foreach (int n in listCols)
                        {
                            avsRes[i++] = new Data.Aval(new char[n]);
                        }
                        break;
                    default:
                        foreach (int n in listCols)
                        {
                            avsRes[i++] = new Data.Aval(new byte[n]);
                        }
                        break;
                }
                avRes = new Data.Aval(avsRes);
                // Second pass with avRes set; indexWrite steps through the items in row order.
                Scan(avArg);
                return avRes;
            }

            /// <summary>
            /// Walks one argument value, cutting its ravel into chunks for ScanRow. The value
            /// GetShape stores in rows is the chunk length, and nelm is the total element count.
            /// String values and nested items are scanned recursively, so all parts of a mixed
            /// argument feed the same counters. Other types, and Nested values with neither
            /// heterogeneous nor nested items, raise NonceError.
            /// </summary>
            private void Scan(Data.Aval av) // scans arguments to determine shapes
            {
                int len = 0, rows = 0;
                int nelm = GetShape(av, ref len, ref rows);
                if (nelm > 0)
                {
                    switch (av.Type)
                    {
                        case Data.DT.Zchar:
                            int row = 0;
                            int end = row + rows;
                            int stop = row + nelm;
                            // Once the result is Char or String, Zchar bytes are read through
                            // GetChars as chars, so in the second pass they are written into the
                            // char result; otherwise the raw bytes are used.
                            if (type != Data.DT.String && type != Data.DT.Char)
                            {
                                charsArg = new Data.Chars(av.ZcValues);
                            }
                            else
                            {
                                charsArg = av.GetChars(false, false);
                            }
                            // Example: 6 elements in chunks of 3 make ScanRow run on 0 to 3 and
                            // then 3 to 6.
                            while (row < stop)
                            {
                                end = row + rows;
                                ScanRow(row, end);
                                row = end;
                            }
                            // if possible, leave at Char
                            if (type != Data.DT.String && type != Data.DT.Char)
                            {
                                type = Data.DT.Zchar;
                            }
                            break;
                        case Data.DT.Char:
                            row = 0;
                            end = row + rows;
                            stop = row + nelm;
                            charsArg = new Data.Chars(av.CharValues);
                            while (row < stop)
                            {
                                end = row + rows;
                                ScanRow(row, end);
                                row = end;
                            }
                            // A Char part raises the type to Char but leaves String in place.
                            if (type != Data.DT.String)
                            {
                            type = Data.DT.Char;
                            }
                            break;
                        case Data.DT.String:
                            row = 0;
                            stop = nelm;
                            while (row < stop)
                            {
                                // Each string is scanned as its own char vector, so it starts on a
                                // new row.
                                Scan(new Data.Aval(av.StringValues[row++].ToCharArray()));
                            }
                            // Set after the strings regardless of earlier parts, so String
                            // outranks Char and Zchar.
                            type = Data.DT.String;
                            break;
                        case Data.DT.Nested:
                            // Even if mixedChars data is Nested and contains only chars (i.e.
                            // "print simulating ⌽⍤1"), keep Nested type and decompose it by
                            // recursion.
                            if (!charsAsVec && av.HasHet)
                            {
                                // With charsAsVec off and heterogeneous items, the AV ScanRow goes
                                // through the items element by element, so character scalars are
                                // joined into rows.
                                row = 0;
                                end = row + rows;
                                stop = row + nelm;
                                while (row < stop)
                                {
                                    end = row + rows;
                                    ScanRow(av.AvalValues, row, end);
                                    row = end;
                                }
                            }
                            else if (av.HasHet || av.HasNested)
                            {
                                // Otherwise every item is scanned on its own as a separate unit.
                                row = 0;
                                stop = nelm;
                                while (row < stop)
                                {
                                    Scan(av.AvalValues[row++]);
                                }
                            }
                            else
                            {
                                throw new Data.NonceError();
                            }
                            break;
                        default:
                            throw new Data.NonceError();
                    }
                }
                else // shape without elements
                {
                    // Without elements the argument's own type is used so an empty Zchar or Char
                    // input does not clash with the other type.
                    // An empty part after char parts leaves the result Char, as Zchar parts do.
                    if (type != Data.DT.String && type != Data.DT.Char)
                        type = av.Type; // avoid Zchar/Char clash for e.g. 'abc'⎕FMT(2 0⍴'x')
                    // With no elements, len gives the number of empty rows to emit, each counted
                    // by NextRow(0) in the first pass. A non-negative result only comes in the
                    // second pass, where the row is written.
                    while (len-- > 0)
                    {
                        int result = NextRow(0); // add one empty row
                        if (result >= 0)
                        {
                            if (mode == Mode.CharMatrix)
                            {
                                // The matrix is already blank-filled, so an empty row only skips
                                // nCols positions.
                                indexWrite += nCols; // matrix line is empty
                            }
                            else if (mode == Mode.CharVector || mode == Mode.CharString) // CharVectors simply get empty strings
                            {
                                // In vector modes an empty row adds only a linebreak, copied from
                                // the array that matches the result type.
                                if (emitLinebreak)
                                {
                                    switch (type)
                                    {
                                        case Data.DT.Zchar:
                                            Array.Copy(linebreakChars.ZcsData, 0, zcRes, indexWrite, linebreakLen);
                                            indexWrite += linebreakLen;
                                            break;
                                        case Data.DT.Char:
                                        case Data.DT.String:
                                            Array.Copy(linebreakChars.CharData, 0, charRes, indexWrite, linebreakLen);
                                            indexWrite += linebreakLen;
                                            break;
                                    }
                                }
                            }
                            else // NestedCharVector
                            {
                                // In nested mode the empty row gets a new Zchar or Char item built
                                // with a one-element zero array, matching the zero width
                                // NextRow(0) recorded in listCols.
                                switch (type)
                                {
                                    case Data.DT.Zchar:
                                        avRes.AvalValues[indexWrite++] = new Data.Aval(Data.DT.Zchar, new int[1]);
                                        break;
                                    case Data.DT.Char:
                                    case Data.DT.String:
                                        avRes.AvalValues[indexWrite++] = new Data.Aval(Data.DT.Char, new int[1]);
                                        break;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Calls ScanChars until the chunk is used up; each call ends one line. If the chunk
            /// ends right after a break, one extra empty row follows. So ab then \r gives the rows
            /// ab and an empty one, while plain ab gives a single row.
            /// </summary>
            private void ScanRow(int start, int end) // this method scans one row and parses it into uniformly long lines
            {
                bool newline = false;
                while (start < end)
                {
                    newline = ScanChars(ref start, end);
                }
                if (newline)
                {
                    NextRow(0); // framing non-space when linebreak occurs, but empty row
                }
            }
            /// <summary>
            /// Same loop for chunks of nested items; each call's result is passed on so ScanChars
            /// knows that a break came just before.
            /// </summary>
            private void ScanRow(Data.AvalArray avs, int start, int end) // AV version
            {
                bool newline = false;
                while (start < end)
                {
                    newline = ScanChars(avs, ref start, end, newline);
                }
                if (newline)
                {
                    NextRow(0);
                }
            }

            /// <summary>
            /// Reads chars from start up to a row break and hands the span rowStart to start, with
            /// spaceCount, to the three-argument NextRow. It leaves start just past the break and
            /// returns true if it stopped on one, false at end. With a delimiter set, any listed
            /// char breaks and \r and \n are ordinary; without one, \r and \n break, and \r\n or
            /// \n\r counts once. spaceCount marks where the current run of spaces began, or -1: ab
            /// plus two spaces ends at 2, a b at -1.
            /// </summary>
            private bool ScanChars(ref int start, int end) // Fixed-width version
            {
                int rowStart = start;
                int spaceCount = -1;                       // -1 is spaceCount value "not found"
                int i = 0;
                for (; start < end; start++)
                {
                    char ch = charsArg[start];
                    if (delimiterLen > 0) // delimiter spec present
                    {
                        i = 0;
                        while (i < delimiterLen)
                        {
                            if (ch == delimiters[i])
                            {
                                break;
                            }
                            i++;
                        }
                        if (i < delimiterLen)
                        {
                            // The delimiter char itself is consumed and belongs to neither row.
                            NextRow(rowStart, start, spaceCount);
                            start++;
                            return true;
                        }
                    }
                    else
                    {
                        switch (ch)
                        {
                            case ' ':
                                if (spaceCount == -1) // table of space start positions
                                {
                                    spaceCount = start; // skip backwards, storing start pointer
                                }
                                break;
                            case '\n':
                                NextRow(rowStart, start, spaceCount);
                                start++;
                                // A \r right after \n is consumed with it, so the pair yields one
                                // break.
                                if (start < end && charsArg[start] == '\r')
                                {
                                    start++;
                                    delimed |= sepNotNR;
                                }
                                else
                                {
                                    delimed |= sepNotNR;
                                }
                                return true;
                            case '\r':
                                NextRow(rowStart, start, spaceCount);
                                start++;
                                if (start < end && charsArg[start] == '\n')
                                {
                                    start++;
                                    delimed |= sepNotRN;
                                }
                                else
                                {
                                    delimed |= sepNotRN;
                                }
                                return true;
                            default:
                                if (spaceCount != -1) // Entering new non-space context
                                {
                                    spaceCount = -1; // "not found" indicator
                                }
                                break;
                        }
                    }
                }
                // End of chunk without a break: the remaining span is the final row of this call.
                NextRow(rowStart, start, spaceCount);
                return false;
            }

            /// <summary>
            /// Like the fixed-width version, but each item of avs is taken as one unit. A Char or
            /// Zchar scalar is tested as a single character, and a String scalar is scanned
            /// recursively as its own text. A non-scalar simple or nested item first closes the
            /// current row if it has content or follows a break, then is scanned recursively as one
            /// unit. Any other item raises NonceError.
            /// </summary>
            private bool ScanChars(Data.AvalArray avs, ref int start, int end, bool newline) // AV version
            {
                int rowStart = start;
                int spaceCount = -1;                       // -1 is spaceCount value "not found"
                int i = 0; // delimiter loop
                Data.DT avType = Data.DT.Undefined;
                for (; start < end; start++)
                {
                    Data.Aval av = avs[start];
                    avType = av.Type;
                    // Allow string scalars
                    if (av.IsSimple && av.IsSimpleScalar && (avType == Data.DT.Zchar ||
                                                             avType == Data.DT.Char ||
                                                             avType == Data.DT.String))
                    {
                        // We got an av simple scalar of the right type:
                        if (avType == Data.DT.String)
                        {
                            Scan(new Data.Aval(av.GetString().ToCharArray()));
                        }
                        else
                        {
                            if (avType != Data.DT.Char)
                            {
                                // charsArg is repointed to the current item alone, so index 0
                                // holds its character.
                                charsArg = new Data.Chars(av.ZcValues);
                                if (type != Data.DT.String && type != Data.DT.Char)
                                {
                                    type = Data.DT.Zchar;
                                }
                            }
                            else
                            {
                                // A Char item sets type to Char directly, whatever type held
                                // before.
                                charsArg = av.GetChars(false, false);
                                type = Data.DT.Char;
                            }
                            char ch = charsArg[0];
                            if (delimiterLen > 0) // delimiter spec present
                            {
                                i = 0;
                                while (i < delimiterLen)
                                {
                                    if (ch == delimiters[i])
                                    {
                                        break;
                                    }
                                    i++;
                                }
                                if (i < delimiterLen)
                                {
                                    NextRow(avs, rowStart, start, spaceCount);
                                    start++;
                                    return true;
                                }
                            }
                            else
                            {
                                switch (ch)
                                {
                                    case ' ':
                                        if (spaceCount == -1) // table of space start positions
                                        {
                                            spaceCount = start; // skip backwards, storing start pointer
                                        }
                                        break;
                                    case '\n':
                                        NextRow(avs, rowStart, start, spaceCount);
                                        start++;
                                        if (start < end && charsArg[start] == '\r') // skip over for \n\r
                                        {
                                            start++;
                                            delimed |= sepNotNR;
                                        }
                                        else
                                        {
                                            delimed |= sepNotNR;
                                        }
                                        return true;
                                    case '\r':
                                        NextRow(avs, rowStart, start, spaceCount);
                                        start++;
                                        if (start < end && charsArg[start] == '\n') // skip over for \r\n
                                        {
                                            start++;
                                            delimed |= sepNotRN;
                                        }
                                        else
                                        {
                                            delimed |= sepNotRN;
                                        }
                                        return true;
                                    default:
                                        spaceCount = -1; // "not found" indicator
                                        break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Fallback for non-string content detected in AV char vector
                        if ((av.IsSimple && !av.IsSimpleScalar) || av.HasNested)
                        {
                            // Closing the pending row first puts the unit on a row of its own.
                            if ((newline || rowStart < start) && av.Type != Data.DT.String)
                            {
                                NextRow(avs, rowStart, start, spaceCount); // next row if on new line
                            }
                            Scan(av); // scans are done sequentially to make sure the unit fits into
                                      // the current row and is atomic when in vector mode
                            start++;
                            // Returning false ends this call; ScanRow resumes with the next item
                            // in a new call.
                            return false;
                        }
                        throw new Data.NonceError();
                    }
                }
                // If the last item examined was a String, the recursive Scan already made its
                // rows, so no extra row is closed.
                if (avType != Data.DT.String)
                {
                    NextRow(avs, rowStart, start, spaceCount); // go to next row
                }
                return false;
            }

            /// <summary>
            /// Books one row of width cols. In the first pass (avRes null) it updates the counters
            /// of the current mode and returns -1. In the second pass it changes nothing and
            /// returns the width to write: nCols in matrix mode, since every row spans the full
            /// width, and cols in the vector and nested modes. Counter overflow raises LimitError.
            /// </summary>
            private int NextRow(int cols)
            {
                if (mode == Mode.CharMatrix)
                {
                    if (avRes != null)// second time run
                    {
                        return nCols;
                    }
                    try
                    {
                        nRows = checked(nRows + 1);
                        if (cols > nCols)
                        {
                            nCols = cols;
                        }
                    }
                    catch (OverflowException)
                    {
                        throw new Data.LimitError(); // rare exception: string length > int31 bit
                    }
                }
                else if (mode == Mode.CharVector || mode == Mode.CharString)
                {
                    if (avRes != null)
                    {
                        return cols;
                    }
                    try
                    {
                        // The first row adds no linebreak and only sets emitLinebreak; each later
                        // row adds linebreakLen before its own cols.
                        if (emitLinebreak)
                        {
                            nChars = checked(nChars + linebreakLen); // add linebreak chars
                        }
                        else
                        {
                            emitLinebreak = true;
                        }
                        nChars = checked(nChars + cols);
                    }
                    catch (OverflowException)
                    {
                        throw new Data.LimitError(); // rare exception: string length > int31 bit
                    }
                }
                else // NestedCharVector
                {
                    if (avRes != null)
                    {
                        return cols;
                    }
                    try
                    {
                        nRows = checked(nRows + 1);
                        // listCols keeps row order, which is the order indexWrite follows when the
                        // items are filled.
                        listCols.Add(cols);
                        if (cols > nCols)
                        {
                            nCols = cols;
                        }
                    }
                    catch (OverflowException)
                    {
                        throw new Data.LimitError(); // rare exception: string length > int31 bit
                    }
                }
                // -1 tells callers such as the empty-row branch of Scan that nothing is written
                // yet.
                return -1;
            }
        }
    }
}
