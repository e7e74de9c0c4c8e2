/*
 * Acts as the session's gateway into one Apl interpreter, and the interpreter reaches the session
 * back through it. Most public queries and edits wrap a private *Impl method in ExecAction with
 * Who.Session, store the result in captured locals, and copy them into return and out values once
 * the action returns. Code is run through Apl.ExecAsync: Exec polls the returned task, while
 * ExecRes waits on it for a value. DoNameAction finds the name at a caret offset and is shared by
 * editing, token lookup, value tips, help topics, local toggling and nearest-name lookup. The
 * internal Fire* methods raise the public events, and DiagOptions sets two flags that change how
 * value tips are built.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

using BrideTo.Data;

namespace BrideTo.Core
{
    public class SessToApl : ISessToApl
    {
        internal Apl Apl { get; }   // Apl engine for this session
        /// <summary>
        /// Built in the constructor and given the session's SymTab, so each SynContext made from it
        /// resolves the same names as the session while running on its own Apl instance.
        /// </summary>
        private Apl SynApl { get; }  // Apl engine for SynContext

        private int _ExecCount = 0;
        /// <summary>
        /// Backing value for DiagOptions. The setter also derives _ConstValueTip and _SafeValueTip
        /// from it, so assign through the property to keep all three in step.
        /// </summary>
        private SessToAplDiagOptions _DiagOptions = SessToAplDiagOptions.None;
        /// <summary>
        /// When set, ValueTipImpl returns a fixed two-line text without parsing the name or reading
        /// any value.
        /// </summary>
        private bool _ConstValueTip = false;
        /// <summary>
        /// When set, value tips and help-topic tips read the symbol inside a nested ExecAction
        /// tagged Who.Interp instead of reading it directly.
        /// </summary>
        private bool _SafeValueTip = false;

        public SessToApl(Apl apl)
        {
            Apl = apl;
            // The first session made for an interpreter gets its output and questions.
            apl.SessToApl ??= this;

            // Create Apl context for SynContext and share SymTab with it.
            SynApl = new Apl(AlbeTix.Common.Modularity.ServiceLocator.Instance);
            // Sharing the same SymTab object means names defined through the session are visible
            // to SynApl without copying. The new Apl comes from the service locator, not from apl.
            SynApl.SymTab = apl.SymTab;
        }

        /// <summary>
        /// Reads and writes go straight to Apl.EnableOutput on the calling thread, without
        /// ExecAction.
        /// </summary>
        [DevStatus(S2A.EnableOutput, "CodeBy: Sam", "Done")]
        public bool EnableOutput
        { get => Apl.EnableOutput; set => Apl.EnableOutput = value; }

        [DevStatus(S2A.Exec, "CodeBy: Sam", "Done")]
        public void Exec(string expr, Who who = Who.User, SiReasonFunc reasonFunc = null)
        {
            // No result value is requested, so Exec returns nothing. Callers that need the value
            // use ExecRes.
            var task = ExecAsync(expr, who, context: Guid.NewGuid(), reasonFunc: reasonFunc);
            // Blocks the caller until the engine finishes, or has suspended the task for the
            // session's next lines. A fresh Guid context keeps this run apart from other callers'
            // contexts.
            while (!task.DoneEvent.Wait(10) && !task.IsSuspended) { }
        }

        [DevStatus(S2A.ExecAsync, "CodeBy: Sam", "Done")]
        public AplExecTask ExecAsync(string expression, Who who, object context, ExStepFlags step = ExStepFlags.None, bool startTask = true, SiReasonFunc reasonFunc = null, bool wantResultValue = false)
        {
            // startTask==false is no longer supported.
            if (!startTask)
                throw new SystemError("ExecAsync no longer supports startTask==false");

            // Returns the engine's task at once. Whether and how to wait is left to the caller, as
            // Exec and ExecRes show.
            return Apl.ExecAsync(expression, who, context, step, reasonFunc, null, false);
        }

        [DevStatus(S2A.ExecRes, "CodeBy: Sam", "Done")]
        public Aval ExecRes(string expression, Who who, object context, ExStepFlags step = ExStepFlags.None, SiReasonFunc reasonFunc = null)
        {
            Aval res;
            // Unlike Exec, this asks the engine for the result value and blocks inside the task's
            // Wait(out) call, which delivers the value into res.
            Apl.ExecAsync(expression, who, context, step, reasonFunc, null, wantResultValue: true).Wait(out res);
            return res;
        }

        [DevStatus(S2A.ExecAction, "CodeBy: Sam", "Done")]
        public void ExecAction(Action action, Who who)
        {
            // The wrappers in this class read their captured locals straight after this call, so
            // they depend on the action having finished when ExecAction returns.
            Apl.ExecAction(action, who);
        }

        /// <summary>
        /// Both pending-output checks read Apl.OutCache directly, without going through ExecAction.
        /// </summary>
        [DevStatus(S2A.IsOutputPending, "CodeBy: Sam", "Done")]
        public bool IsOutputPending => Apl.OutCache.IsPending;

        [DevStatus(S2A.IsOutputPendingFor, "CodeBy: Sam", "Done")]
        public bool IsOutputPendingFor(AplExecTask task) => Apl.OutCache.IsPendingFor(task);

        [DevStatus(S2A.GetNameClass, "CodeBy: Sam", "Done")]
        public SessionNameClass GetNameClass(string name)
        {
            // res starts as AS_BAD, so the caller gets AS_BAD rather than some other class if the
            // action never assigns it.
            var res = SessionNameClass.AS_BAD;
            ExecAction(() =>
            {
                res = GetNameClassImpl(name);
            }, Who.Session);
            return res;
        }

        /// <summary>
        /// Maps a name to a session class. A parse failure or any other exception gives
        /// AS_ILLFORMED. No definition, or an empty value or code block, gives AS_NONEXISTENT. A
        /// value gives AS_VARIABLE, code gives AS_FUNCTION or AS_LOCKED, and any SymKind not listed
        /// gives AS_ILLFORMED.
        /// </summary>
        internal SessionNameClass GetNameClassImpl(string name)
        {
            try
            {
                // Parse name - error as AS_ILLFORMED
                var sym = Apl.ParseName(name, ParseNameFlags.Throw);

                // Check SymDef exists - No: report as AS_NONEXISTENT - Yes: check ...
                var sd = sym.Def;
                // The name parsed but has nothing defined under it in the symbol table.
                if (sd == null)
                {
                    return SessionNameClass.AS_NONEXISTENT;
                }

                switch (sd.Kind)
                {
                    // Case of SK.Var: Get sym.aval - No: AS_NONEXISTENT - Yes: AS_VARIABLE
                    case SymKind.Var:
                        // A Var definition that holds no value yet is reported as nonexistent, not
                        // as a variable.
                        return sd.GetAval(Apl) != null
                            ? SessionNameClass.AS_VARIABLE
                            : SessionNameClass.AS_NONEXISTENT;

                    // Case of SK.Fn, SK.FnConst, SK.Op, SK.OpConst, SK.Deferred: Get fn - No: AS_NONEXISTENT - Yes: ...
                    case SymKind.Fn:
                    case SymKind.FnConst:
                    case SymKind.Op:
                    case SymKind.OpConst:
                    case SymKind.Deferred:
                    case SymKind.Nilad:
                    case SymKind.Monad:
                    case SymKind.Dyad:
                    case SymKind.Ambi:
                    case SymKind.Method:
                        // All code-bearing kinds share this check. A locked block reports
                        // AS_LOCKED even though the name exists and has code.
                        var fn = sd.GetCodeBlock();
                        return (fn != null)
                        // Check if locked     No: AS_FUNCTION    Yes: AS_LOCKED
                        ? (fn.IsLocked) ? SessionNameClass.AS_LOCKED
                                        : SessionNameClass.AS_FUNCTION
                        : SessionNameClass.AS_NONEXISTENT;

                    default:  // Unknown - report as AS_ILLFORMED
                        return SessionNameClass.AS_ILLFORMED;
                }

            }
            catch (Exception)  // Parse failure -> AS_ILLFORMED
            {
                return SessionNameClass.AS_ILLFORMED;
            }
        }

        [DevStatus(S2A.GetNameList, "CodeBy: Sam", "Done")]
        public string[] GetNameList(bool fns, bool vars)
        {
            string[] res = null;
            ExecAction(() =>
            {
                // fns and vars choose which kinds of names are listed. If the action never runs,
                // the caller gets null.
                res = Apl.SymTab.NameList(fns, vars, 0);
            }, Who.Session);
            return res;
        }

        [DevStatus(S2A.GetFn, "CodeBy: Sam", "Done")]
        public string[] GetFn(string name, out FnStmtFlags[] flags)
        {
            // Lambdas cannot capture out parameters, so the values go into locals inside the
            // action and are copied to the outs afterwards. Every wrapper with out or ref
            // parameters here uses this pattern.
            string[] res = null;
            FnStmtFlags[] f = null;
            ExecAction(() =>
            {
                (res, f) = GetFnImpl(name);
            }, Who.Session);
            flags = f;
            return res;
        }

        /// <summary>
        /// Has no null checks on the definition or the code block. A missing one raises an
        /// exception, which the catch turns into (null, null), the same result as an unparsable
        /// name.
        /// </summary>
        private (string[], FnStmtFlags[]) GetFnImpl(string name)
        {
            try
            {
                var sym = Apl.ParseName(name, ParseNameFlags.Throw);
                var sd = sym.Def;
                var fn = sd.GetCodeBlock();
                // Returns the function as separate lines, with one FnStmtFlags per line in flags.
                var res = fn.GetLines(out FnStmtFlags[] flags);
                return (res, flags);
            }
            catch
            {
                return (null, null);
            }
        }

        /// <summary>
        /// Same lookup as the flags overload, but GetCode returns the source as one string plus a
        /// FnLineInfo per line.
        /// </summary>
        public string GetFn(string name, out FnLineInfo[] info)
        {
            string s = null;
            FnLineInfo[] i = null;
            ExecAction(() =>
            {
                (s, i) = GetFnInfoImpl(name);
            }, Who.Session);
            info = i;
            return s;
        }

        /// <summary>
        /// Returns (found, current text, info). It gives (false, null, null) when the system state
        /// says change records are not considered, when the function is locked, when it has no
        /// DceasInfo, or when the lookup throws.
        /// </summary>
        private (bool, string, DceasInfo) GetDceasInfo(string fnName)
        {
            try
            {
                // Check if server is supposed to consider Dceas and return if not
                if (Apl.aplSysState.FunctionEditingChangeRecordsConsidered == false)
                    return (false, null, null);

                var sym = Apl.ParseName(fnName, ParseNameFlags.Throw);
                var sd = sym.Def;
                var fn = sd.GetCodeBlock();
                if (fn.IsLocked) return (false, null, null);

                // Get text of fn definition, removing the last pair of \r\n before returning
                var strBld = new System.Text.StringBuilder();
                // Each line gets AppendLine's terminator. If GetLines yields no lines, the builder
                // stays empty, shortening it throws, and the catch returns (false, null, null).
                foreach (var s in fn.GetLines())
                { strBld.AppendLine(s); }
                strBld.Length -= 2;  // remove the last pair of \r\n
                var fnText = strBld.ToString();

                var di = fn.DceasInfo;
                if (di == null) 
                { return (false, null, null); }

                // Writes the function's timestamp into the DceasInfo object held by the function
                // itself before returning that same object, so the change is visible through
                // fn.DceasInfo too.
                di.LastFixDate = fn.Timestamp;
                return (true, fnText, di);
            }
            catch
            {
                return (false, null, null);
            }
        }

        public bool GetDceasInfo(string fnName, out DceasInfo dceasInfo, out string currFnText)
        {
            // If nothing is found, the outs stay null and the result stays false.
            var f = false;
            string s = null;
            DceasInfo i = null;
            ExecAction(() =>
            {
                (f, s, i) = GetDceasInfo(fnName);
            }, Who.Session);
            currFnText = s;
            dceasInfo = i;
            return f;
        }

        private (string, FnLineInfo[]) GetFnInfoImpl(string name)
        {
            try
            {
                var sym = Apl.ParseName(name, ParseNameFlags.Throw);
                var sd = sym.Def;
                var fn = sd.GetCodeBlock();
                var res = fn.GetCode(out var info);
                return (res, info);
            }
            catch
            {
                return (null, null);
            }
        }

        /// <summary>
        /// Defines a function from its lines. The error line, statement, message and the defined
        /// name come back through out parameters. If the action never runs, they keep OK, 0, 0,
        /// null and null.
        /// </summary>
        [DevStatus(S2A.PutFn, "CodeBy: Sam", "Done")]
        public FnDefError PutFn(string[] def, FnStmtFlags[] flags, FnDefError accept,
                                out int errLine, out int errStmt, out string errMsg,
                                out string name,
                                DceasInfo dceasInfo = null)
        {
            var err = FnDefError.OK;
            int eLine = 0;
            int eStmt = 0;
            string eMsg = null;
            string n = null;
            ExecAction(() =>
            {
                (err, eLine, eStmt, eMsg, n) = PutFnImpl(def, flags, accept, dceasInfo);
            }, Who.Session);
            errLine = eLine;
            errStmt = eStmt;
            errMsg = eMsg;
            name = n;
            return err;
        }

        /// <summary>
        /// Same as the array overload, but takes the whole source as one string plus FnLineInfo per
        /// line instead of FnStmtFlags.
        /// </summary>
        public FnDefError PutFn(string def, FnLineInfo[] info, FnDefError accept,
                                out int errLine, out int errStmt, out string errMsg,
                                out string name,
                                DceasInfo dceasInfo = null)
        {
            var err = FnDefError.OK;
            int eLine = 0;
            int eStmt = 0;
            string eMsg = null;
            string n = null;
            ExecAction(() =>
            {
                (err, eLine, eStmt, eMsg, n) = PutFnImpl(def, info, accept, dceasInfo);
            }, Who.Session);
            errLine = eLine;
            errStmt = eStmt;
            errMsg = eMsg;
            name = n;
            return err;
        }

        /// <summary>
        /// Joins the lines with '\r' separators: {"Z←F X","Z←X"} becomes "Z←F X\rZ←X". An empty def
        /// array leaves the builder empty, so the shortening throws and the catch reports
        /// FnDefError.OTHER.
        /// </summary>
        private (FnDefError, int, int, string, string) PutFnImpl(string[] def, FnStmtFlags[] flags, FnDefError accept,
                                                                  DceasInfo dceasInfo = null)
        {
            try
            {
                var sb = new StringBuilder();
                foreach (var s in def) { sb.Append(s); sb.Append('\r'); }
                // Removes the '\r' added after the last line, so the text does not end with an
                // empty line.
                sb.Length -= 1;
                var res = Apl.FnDef(new Chars(sb.ToString()), flags, accept, out int l, out int st, out string msg, out string nam, dceasInfo);
                return (res, l, st, msg, nam);
            }
            catch
            {
                // Any exception becomes OTHER with zero positions and an empty name instead of
                // propagating to the session.
                return (FnDefError.OTHER, 0, 0, "Unexpected error occurred in SessToApl.PutFn", string.Empty);
            }
        }

        private (FnDefError, int, int, string, string) PutFnImpl(string def, FnLineInfo[] info, FnDefError accept,
                                                                  DceasInfo dceasInfo = null)
        {
            try
            {
                // The text is passed to FnDef unchanged. Line breaks and per-line info come from
                // the caller, not from joining.
                var res = Apl.FnDef(new Chars(def), info, accept, out int l, out int st, out string msg, out string nam, dceasInfo);
                return (res, l, st, msg, nam);
            }
            catch
            {
                return (FnDefError.OTHER, 0, 0, "Unexpected error occurred in SessToApl.PutFn", string.Empty);
            }
        }

        /// <summary>
        /// GetVar and PutVar call the Apl methods directly rather than through ExecAction, tagging
        /// the call Who.Session themselves.
        /// </summary>
        [DevStatus(S2A.GetVar, "CodeBy: Sam", "Done")]
        public Aval GetVar(string name) => Apl.GetVar(name, Who.Session);

        [DevStatus(S2A.PutVar, "CodeBy: Sam", "Done")]
        public string PutVar(string name, Aval value) => Apl.PutVar(name, value, Who.Session);

        [DevStatus(S2A.CreateSynContext, "CodeBy: Sam", "Done")]
        public ISynContext CreateSynContext(bool isSession)
        {
            // Each call makes a new SynContext on SynApl, not on the session's own Apl.
            return new SynContext(SynApl, isSession);
        }

        [DevStatus(S2A.Edit, "CodeBy: Sam", "CodeBy: Lee", "Done")]
        public bool Edit(string what, int offset, bool allowStuffing = false, bool throwLocked = true, bool srcIsOpenObjectNamedAtCaret = false)
        {
            bool res = false;
            ExecAction(() =>
            {
                res = EditImpl(what, offset, allowStuffing, throwLocked, srcIsOpenObjectNamedAtCaret);
            }, Who.Session);
            return res;
        }

        /// <summary>
        /// Uses DoNameAction with over false, so when no name is at the offset it may search back
        /// and then forward along the line. The result is true only if a name was found and OnEdit
        /// did not throw.
        /// </summary>
        private bool EditImpl(string what, int offset, bool allowStuffing = false, bool throwLocked = true, bool srcIsOpenObjectNamedAtCaret = false)
        {
            return DoNameAction(what, offset, 
                (Chars arg) => 
            {
                Apl.OnEdit(arg, false, null, null, allowStuffing, throwLocked, srcIsOpenObjectNamedAtCaret: srcIsOpenObjectNamedAtCaret);
            },
            false);
        }

        [DevStatus(S2A.FindToken, "CodeBy: Sam", "Done")]
        public string FindToken(string context, int offset)
        {
           string res = null;
           ExecAction(() =>
           {
                res = FindTokenImpl(context, offset);
           }, Who.Session);
           return res;
        }

        /// <summary>
        /// Cuts the text handed over by DoNameAction down to the name itself. For arg "ABC+1",
        /// where IsID accepts A, B and C but not +, i ends at 3 and res is "ABC".
        /// </summary>
        private string FindTokenImpl(string context, int offset)
        {
            string res = null;
            if (DoNameAction(context, offset, 
                (Chars arg) => 
                {
                    // arg always starts with a character known to be in the class IsQID
                    // We now need to chop it down to size
                    int i = 0;
                    // A leading ⎕ is part of the name, so skip it
                    if (arg[i] == '⎕') i++;

                    while (Parser.IsID(arg[i])) i++;

                    // Copy substring of arg based on test result (0 to i-1)
                    res = arg.Substring(0, i);
                },
                true))
            { return res; }
            // DoNameAction failed, either because no name was found or because the action threw.
            return null;
        }

        [DevStatus(S2A.ValueTip, "CodeBy: Sam", "Done")]
        public string ValueTip(string what, int offset, int siLevel, int maxLength)
        {
            string res = null;
            // When Apl.SuppressValueTips is set, returns null without touching the interpreter.
            if (!Apl.SuppressValueTips)
            {
                ExecAction(() =>
                {
                    res = ValueTipImpl(what, offset, siLevel, maxLength);
                }, Who.Session);
            }
            return res;
        }
        
        /// <summary>
        /// Public and callable outside ExecAction. The name is resolved with SymDefAtScope at
        /// siLevel, not in the global scope. over is true, so only a name under the caret or just
        /// before it counts.
        /// </summary>
        public string ValueTipImpl(string what, int offset, int siLevel, int maxLength, bool inclDataTypeText = true)
        {
            // Diagnostic constant tip: no parsing and no interpreter access.
            if(_ConstValueTip)
            { return "Constant Value Tip\r\nConstant Value"; }
            else
            {
                string tip = null;
                // The offset must lie inside what and point at a character that can occur in a
                // name. This also keeps what[offset] in range.
                if (offset >= 0 && offset < what.Length && Parser.IsQID(what[offset]))
                {
                    if ( DoNameAction(what, offset,
                        (Chars arg) => {
                        int i = 0;
                        // A leading ⎕ is part of the name, so skip it
                        if (arg[i] == '⎕') i++;
                        while (Parser.IsID(arg[i])) i++;
                        // Copy substring of arg based on test result (0 to i-1)
                        arg = arg.SubChars(0, i);
                        // AllowQuad lets system names such as ⎕IO through. An unparsable name
                        // leaves tip null, but DoNameAction still succeeds, so the caller gets
                        // null.
                        var sym = Apl.ParseName(arg, ParseNameFlags.AllowQuad);
                        if (sym == null)
                        {
                            return;
                        }

                        var name = sym.Name;
                        var def = Apl.SymDefAtScope(sym, siLevel);
                        // No definition visible at siLevel: no tip.
                        if (def == null) return;

                        // We have a symbol
                        if ( sym.IsDeprecated )
                        {
                            // Deprecated names get only a header line and no value.
                            tip = $"Deprecated feature {{{name}}}\r\n";
                        }
                        else if( _SafeValueTip )
                        {
                            // The _SafeValueTip path does the same work, but inside a nested
                            // ExecAction tagged Who.Interp.
                            ExecAction(() =>
                            {
                                AvalTipImpl(def, name, ref tip, maxLength, inclDataTypeText);
                            }, Who.Interp);
                        }
                        else
                        {
                            AvalTipImpl(def, name, ref tip, maxLength, inclDataTypeText);
                        }
                    },
                    true)
                    )
                    {
                        // We've been successful so pass results back to caller
                        return tip;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Builds the tip from a definition. System variables and user variables show a value grid,
        /// with maxLength floored at 0. System functions get one line, external functions their ⎕NA
        /// text, locked functions their calling syntax, and other functions their header. tip stays
        /// unchanged when def has no value or its kind is not listed.
        /// </summary>
        private void AvalTipImpl(SymDef def, string name, ref string tip, int maxLength, bool inclDataTypeText)
        {
            if (def.IsQuad)
            {
                // A system Var whose QDef type is QT.Fn0 is titled as a system function instead of
                // having its value read.
                if (def.Kind == SymKind.Var && def.GetQDef().type != QT.Fn0)
                {
                    var aval = def.GetAval(Apl);
                    tip = $"System variable {{{name}}}:\r\n{aval.GridString(Math.Max(0, maxLength), inclDataTypeText)}";
                }
                else
                {
                    tip = $"System function {{{name}}}\r\n";
                }
            }
            else if (def.HasValue)
            {
                switch (def.Kind)
                {
                    case SymKind.Var:
                        var aval = def.GetAval(Apl);
                        // A Var definition with a null value leaves tip unchanged.
                        if (aval != null)
                        {
                            tip = $"Variable {{{name}}}:\r\n{aval.GridString(Math.Max(0, maxLength), inclDataTypeText)}";
                        }
                        break;

                    case SymKind.Fn:
                    case SymKind.FnConst:
                    case SymKind.Op:
                    case SymKind.OpConst:
                    case SymKind.Deferred:
                    case SymKind.Nilad:
                    case SymKind.Monad:
                    case SymKind.Dyad:
                    case SymKind.Ambi:
                    case SymKind.Method:
                        var fn = def.GetCodeBlock();
                        if (fn != null)
                        {
                            if (fn.Flags.HasFlag(FnFlags.External))
                            {
                                // Asks Quad.NA for the name's external definition text. A tip is
                                // set only when that text is not empty.
                                var naText = Quad.NA(Apl, null, new Aval(name)).GetString();
                                if (naText.Length > 0)
                                {
                                    tip = $"⎕NA Function {{{name}}}:\r\n{naText}";
                                }
                            }
                            else if (fn.IsLocked)
                            {
                                // Show the calling syntax of the locked function
                                var syntax = name;
                                // Builds the calling syntax outward from the name. F with left,
                                // right and result names becomes "⍺ F", then "⍺ F ⍵", then "← ⍺ F
                                // ⍵", and the tip ends "⍫ ← ⍺ F ⍵".
                                if (fn.LeftName != null) syntax = $"⍺ {syntax}";
                                if (fn.RightName != null) syntax = $"{syntax} ⍵";
                                if (fn.ResName != null) syntax = $"← {syntax}";
                                tip = $"Function {{{name}}} is locked:\r\n⍫ {syntax}";
                            }
                            else
                            {
                                // Show the header statement without its locals
                                var src = fn.Src;
                                // SkipWhite moves start past leading white space and returns the
                                // first non-white character. ScanEOS then advances end past the
                                // first statement, which is the header.
                                int start = 0;
                                var first = src.SkipWhite(ref start);
                                int end = start;
                                Parser.ScanEOS(src, ref end, out _, out _, true, false, false);
                                var header = src.Substring(start, end - start);
                                // Drops everything from the first ';', so "Z←A F B;T;U" becomes
                                // "Z←A F B".
                                end = header.IndexOf(';');
                                if (end >= 0)
                                {
                                    header = header.Substring(0, end);
                                }
                                // A header starting with ':' is shown as it stands. Any other
                                // header gets "∇ " in front, e.g. "∇ Z←A F B".
                                if (first != ':')
                                {
                                    header = "∇ " + header;
                                }
                                tip = $"Function {{{name}}}:\r\n{header}";
                            }
                        }
                        break;
                }
            }
        }
       
        [DevStatus(S2A.HelpTopic, "CodeBy: Lee", "Done", "CheckBy: Sam")]
        public string HelpTopic(string what, int offset)
        {
            string res = null;
            ExecAction(() =>
            {
                res = HelpTopicImpl(what, offset);
            }, Who.Session);
            return res;
        }

        /// <summary>
        /// Returns "kind{topic}". A leading ')' or ']' after trimming is tried first and ignores
        /// offset. Next comes a primitive glyph at or just before the caret, and last the name
        /// under the caret. An empty or unmatched input can still reach the name search.
        /// </summary>
        private string HelpTopicImpl(string what, int offset)
        {
            string tip = null;
            string kindOfHelp = String.Empty;
            string specificTopic = String.Empty;

            var trimmedInput = what.TrimStart();
            if (trimmedInput.Length > 0)
            {
                // test if we have a system or user command
                if (")" == trimmedInput[0].ToString())
                {
                    kindOfHelp = "System Command";
                    // we have a system command, get the verb
                    if (trimmedInput.Contains(" "))
                    {
                        // The verb runs up to the first space and keeps its bracket: "  )load ws"
                        // gives "System Command{)load}".
                        specificTopic = trimmedInput.Substring(0, trimmedInput.IndexOf(" ")).Trim();
                    }
                    else
                    {
                        specificTopic = trimmedInput.Trim();
                    }
                    return kindOfHelp + "{" + specificTopic + "}";
                }
                else if ("]" == trimmedInput[0].ToString())
                {
                    kindOfHelp = "User Command";
                    // we have a user command, get the verb
                    if (trimmedInput.Contains(" "))
                    {
                        // Same verb rule for user commands: "]box on" gives "User Command{]box}".
                        specificTopic = trimmedInput.Substring(0, trimmedInput.IndexOf(" ")).Trim();
                    }
                    else
                    {
                        specificTopic = trimmedInput.Trim();
                    }
                    return kindOfHelp + "{" + specificTopic + "}";
                }
            }

            var APLPrims = "⍷⋄¨←⊂⊃⍟⍫⌶⍬↑↓→⊣⊢⍋⍒!\"'(*+,-./;<=>?[\\^_~≢≠⌈⌊×⍞⌹⍪⍨⍝⍀⌷«»⍳⍱⊥⊤⌽⊖⍲⌿∇⍉∊∩≡⍙≥≤⍕⍎÷∘○∨⍴∪¯∣";  // don't have to be in any special order
            bool foundHelpTopic = false;
            int primOffset = 0;

            // The character at the caret is tried first, then the one before it, so a caret just
            // after a glyph still finds it. For "1+2" with offset 2, what[2] is '2', so what[1]
            // '+' gives "APL Primitive{+}".
            if (offset < what.Length && APLPrims.Contains(what[offset]))
            {
                primOffset = offset;
                foundHelpTopic = true;
            }
            else if (0 < offset && offset - 1 < what.Length && APLPrims.Contains(what[offset - 1]))
            {
                primOffset = offset - 1;
                foundHelpTopic = true;
            }

            if (foundHelpTopic)
            {
                kindOfHelp = "APL Primitive";
                specificTopic = what[primOffset].ToString();

                return kindOfHelp + "{" + specificTopic + "}";
            }
            else
            // name under the caret
            if (DoNameAction(what, offset,
                (Chars arg) => {
                    int i = 0;
                    
                    if(arg[0] == ':')  // control structures start with a colon
                    {
                        ++i;
                        while (Parser.IsID(arg[i])) i++;
                        tip = $"Control Structure {{{arg.Substring(0, i)}}}";
                        return;
                    }

                    // A leading ⎕ is part of the name, so skip it
                    if (arg[i] == '⎕') i++;

                    while (Parser.IsID(arg[i])) i++;

                    // Copy substring of arg based on test result (0 to i-1)
                    arg = arg.SubChars(0, i);

                    var sym = Apl.ParseName(arg, ParseNameFlags.AllowQuad);
                    
                    if (sym == null)
                    {
                        return;
                    }

                    var name = sym.Name;

                    // Unlike ValueTipImpl, this does not look up a definition first. FnTipImpl
                    // itself reports a name with no value as undefined.
                    if (sym.IsDeprecated)
                    {
                        tip = $"Deprecated feature {{{name}}}:\r\n";
                    }
                    else if (_SafeValueTip)
                    {
                        ExecAction(() =>
                        {
                            FnTipImpl(sym, name, ref tip);
                        }, Who.Interp);
                    }
                    else
                    {
                        FnTipImpl(sym, name, ref tip);
                    }
                },
                true))
            { return tip; } // return the result
            return null;
        }

        /// <summary>
        /// Gives only a category title, never a value. System names go by QDef type (QT.Var means
        /// system variable), then come variables and function kinds. External functions are titled
        /// "System Function {⎕NA}" and locked ones "APL Primitive {⍫}". A non-system name with no
        /// value is reported as undefined.
        /// </summary>
        private void FnTipImpl(Sym sym, string name, ref string tip)
        {
            if (sym.IsQuad)
            {
                var sd = sym.Def;
                // A system name with no definition or no QDef leaves tip unchanged.
                if (sd != null)
                {
                    var qd = sd.GetQDef();
                    if (qd != null)
                    {
                        if (qd.type == QT.Var)
                        {
                            tip = $"System variable {{{name}}}:\r\n";
                        }
                        else
                        {
                            tip = $"System function {{{name}}}\r\n";
                        }
                    }
                }
            }
            else if (sym.HasValue)
            {
                switch (sym.Kind)
                {
                    case SymKind.Var:
                        tip = $"Variable {{{name}}}";
                        break;

                    case SymKind.Fn:
                    case SymKind.FnConst:
                    case SymKind.Op:
                    case SymKind.OpConst:
                    case SymKind.Deferred:
                    case SymKind.Nilad:
                    case SymKind.Monad:
                    case SymKind.Dyad:
                    case SymKind.Ambi:
                    case SymKind.Method:
                        var fn = sym.GetCodeBlock();
                        if (fn != null)
                        {
                            if (fn.Flags.HasFlag(FnFlags.External))
                            {
                                var naText = Quad.NA(Apl, null, new Aval(name)).GetString();
                                if (naText.Length > 0)
                                {
                                    tip = "System Function {⎕NA}";
                                }
                            }
                            else if (fn.IsLocked)
                            {
                                tip = "APL Primitive {⍫}";
                            }
                            else
                            {
                                tip = $"Function {{{name}}}";
                            }
                        }
                        break;
                }
            }
            else
            {
                tip = $"{{{name}}} is undefined\r\n";
            }
        }


        /// <summary>
        /// Calls Quad.SetPW directly on the calling thread rather than through ExecAction.
        /// </summary>
        [DevStatus(S2A.SetPW, "CodeBy: Sam", "Done")]
        public void SetPW(int pw) { Quad.SetPW(Apl, pw, true); }
        private delegate void NameActionDelegate(Chars what);
        /// <summary>
        /// Finds the name at or near offset and calls action with the text from the name's start to
        /// the end of its statement, which is why callers trim it with IsID. It returns true only
        /// if a name was found and action did not throw. With over, the caret must sit on or just
        /// after a name; without it, the search also walks back and then forward along the line.
        /// </summary>
        private bool DoNameAction(Chars what, int offset, NameActionDelegate action, bool over)
        {
            // Clamps offset into 0..what.Length. A negative offset becomes 0.
            if (offset > 0)
            {
                if (offset >= what.Length)
                    offset = what.Length;
            }
            else offset = 0;

            // if we're positioned on a colon, resolve it as a goto target
            if (what[offset] == ':')
            {
                // colon is goto target UNLESS it's part of a name
                if (offset == 0 || !Parser.IsQID(what[offset - 1]))
                {
                    // Check for label statement first
                    if (Test_Label(offset))
                    {
                        // The caret is on the colon that ends a label. With over this is not a
                        // name position. Otherwise step back onto the label text.
                        if (over) return false;
                        --offset;

                        if (offset <= 0) return false;
                    }
                    else if (Test_NameStart(offset + 1))
                    {
                        // The colon opens a keyword or name right after it, e.g. ":If". Step onto
                        // the name. DoNameActionAux then steps back so the colon is included.
                        ++offset;
                        return DoNameActionAux();
                    }
                }
            }

            if (Test_NameStart(offset))
            {
                return DoNameActionAux();
            }
            else
            {
                bool firstTime = true;
                bool overQid = over;
                // Walks left one character per pass, stopping at the line start or the previous
                // line end. The first pass also runs at offset 0, where Test_NameStart(-1) simply
                // fails.
                while ( Test_CodeLine(offset) || (firstTime && offset >= 0))
                { 
                    if ( overQid )
                    {
                        // This is for situations when non-QID-characters are holes in an identifier like 9 in GP9Q_____F
                        // We want to reflect entire identifier, not segment.
                        if (firstTime)
                        {
                            // The caret is just after a name character, so it is inside or at the
                            // end of a name. From then on, non-name characters are allowed while
                            // walking back.
                            if (offset > 0 && Parser.IsQID(what[offset - 1]))
                            {
                                // Only check QID stuff the first time through the loop
                                overQid = false;
                            }
                        }
                        // Still requiring name characters, and the caret is not on one, so with
                        // over there is no name here.
                        if (overQid && !Parser.IsQID(what[offset]))
                        { return false; } // We did not hit a 'holey' QID, so we never gave the go-ahead
                    }
                    firstTime = false;
                    // Trace for "GP9Q" with caret on '9': the character before it is 'P', so
                    // overQid turns off. 'P' at 1 is rejected because 'G' precedes it, and 'G' at
                    // 0 is a name start, so the whole identifier is used.
                    if (Test_NameStart(--offset)) 
                    { 
                        return DoNameActionAux(); 
                    }
                }
                if (over)
                { return false; } 
                else
                {
                    // Without over, scans forward from the caret to the end of the line and uses
                    // the first name start found.
                    while (!Parser.IsEOL(what[++offset])) { if (Test_NameStart(offset)) { return DoNameActionAux(); } }
                    return false;
                }
            }

            // True only for index above 0 on a non-end-of-line character, so backward walks stop
            // before index 0 and at line breaks.
            bool Test_CodeLine(int index)
            {
                return index > 0 && !Parser.IsEOL(what[index]);
            }

            // True if a name starts at index
            bool Test_NameStart(int index)
            {
                // Returns true at ⎕ or at a letter that follows no letter. Digits in between are
                // skipped. For "A1B", 'B' at 2 walks back over '1' to 'A' and is rejected, while
                // 'A' at 0 is accepted.
                if (index < 0)
                { return false; }
                var ch = what[index];
                if (ch == '⎕')
                { return true; }
                else if (Parser.IsLet(ch))
                {
                    // Skip back over digits; a preceding letter means we are inside a name
                    while (Test_CodeLine(index))
                    {
                        ch = what[--index];
                        if (Parser.IsLetQ(ch)) return false;
                        if (!Parser.IsDig(ch)) return true;
                    }
                    return true;
                }
                else
                { return false; }
            }

            // True if the colon at index ends a label at the start of the line
            bool Test_Label(int index) 
            {
                // True when the colon at index ends a label at the start of its line. It walks
                // back to the line start, skips white space and scans an identifier up to the
                // colon, then skips white space again. It fails if that does not reach the colon.
                // For "Lbl: X" with index 3, ScanID reads "Lbl" and stops at 3, so the result is
                // true.
                if (index < 1)
                { return false; }
                else if (what[index] != ':')
                { return false; }
                else
                {
                    var ix = index - 1; // one left of :
                    while (ix > 0 && !Parser.IsEOL(what[ix]))
                    {
                        --ix;
                    }
                    what.SkipWhite(ref ix);
                    string labelOpinion = Parser.ScanID(what, ref ix, index);
                    if (labelOpinion.Length == 0)
                    {
                        return false;
                    }

                    what.SkipWhite(ref ix);

                    if ((ix < index))
                    { return false; }
                    return true;
                }
            }

            bool DoNameActionAux()
            {
                // Rechecks the name start, because the callers above may have moved offset.
                if (Test_NameStart(offset))
                {
                    // Backup past colon if there is one that does not end a label
                    if (offset > 0 && what[offset - 1] == ':' && !Test_Label(offset - 1)) { --offset; }

                    // Skip past name characters from offset moving forward
                    var etCounter = offset;
                    // Advances etCounter to the end of the statement that starts at the name.
                    // Nothing is done if it does not move.
                    Parser.ScanEOS(what, ref etCounter, out _, out _, true, false, false);
                    // Do Action if we have something to do
                    if (etCounter > offset)
                    {
                        what = what.SubChars(offset, etCounter - offset);  // Set what as substring
                        // Exceptions from action are swallowed, so a failure inside a caller's
                        // lambda reports as no name found rather than propagating.
                        try { action(what); return true; } catch { }
                    }
                }
                return false;
            }
        }

        [DevStatus(S2A.DebugGetSiDepth, "CodeBy: Sam", "Done")]
        public int DebugGetSiDepth()
        {
            int res = 0;
            ExecAction(() =>
            {
                 // Reads the depth of the interpreter's state indicator inside ExecAction.
                 res = Apl.DebugState.GetSiDepth();
            }, Who.Session);
            return res;
        }

        [DevStatus(S2A.DebugGetSiLevel, "CodeBy: Sam", "Done")]
        public SiLevel DebugGetSiLevel(int level, int selection)
        {
            SiLevel res = null;
            // Calls Apl.ExecAction directly. This class's ExecAction forwards to the same method.
            Apl.ExecAction(() =>
            {
                res = Apl.DebugState.GetSiLevel(level);
            }, Who.Session);
            return res;
        }

        [DevStatus(S2A.DebugCanStep, "CodeBy: Sam", "Partially done but **MORE** to do")]
        public ExStepFlags DebugCanStep()
        {
            // Queried directly on the calling thread, without ExecAction.
            return Apl.DebugCanStep();
        }

        [DevStatus(S2A.DebugStep, "CodeBy: Sam", "Done")]
        public void DebugStep(ExStepFlags step, int toSiLevel = 0, int toLineStart = 0, int toLineEnd = 0)
        {
            ExecAction(() =>
            {
                // toSiLevel and the line range default to 0 and are passed to Apl.DebugStep
                // unchanged.
                Apl.DebugStep(step, toSiLevel, toLineStart, toLineEnd);
            }, Who.Session);
        }

        /// <summary>The debug event stops of the session's dialog: its flag word (Apl.EventStops).</summary>
        [DevStatus(S2A.DebugSetEventStops, "CodeBy: Sam", "Done")]
        public void DebugSetEventStops(int flags) => Apl.EventStops = flags;

        [DevStatus(S2A.Fetch, "CodeBy: Sam", "Done")]
        public string Fetch(string name, ref bool convert, out string error)
        {
            string res = null;
            bool c = convert;
            string e = null;
            ExecAction(() =>
            {
                (res, c, e) = FetchImpl(name, c);
            }, Who.Session);
            convert = c;
            error = e;
            return res;
        }

        /// <summary>
        /// Adapts the ref/out form to a tuple so the values can leave the lambda in Fetch.
        /// </summary>
        private (string, bool, string) FetchImpl(string name, bool convert)
        {
            var res = FetchImpl2(name, ref convert, out string err);
            return (res, convert, err);
        }

        private string FetchImpl2(string name, ref bool convert, out string error)
        {
            // MaxFetch is set in millions of characters. A setting of 2 gives a limit of 2,000,000
            // characters, compared with element or character counts.
            const double MB = 1e6;
            var MaxFetch = MB * Apl.aplSysState.MaxFetch;

            Aval aval = null;
            error = null;
            try
            {
                // The name is trimmed before parsing, and the trimmed form is what appears in
                // messages.
                name = name.Trim();
                var sym = Apl.ParseName(name, ParseNameFlags.Throw);
                var sd = sym.Def;
                // No definition jumps to the "undefined" message.
                if (sd == null) goto cannot;
                switch (sd.Kind)
                {

                    case SymKind.Var:
                        aval = sd.GetAval(Apl);
                        if (aval == null) goto cannot;
                        switch (aval.Type)
                        {
                            case DT.Char:
                            case DT.Zc:
                            case DT.Ucs:
                                // Character arrays above rank 2 cannot be fetched. A matrix is
                                // joined row by row by the array form of FetchAux, and null from
                                // it means the joined size exceeds the limit.
                                if (aval.Rank > 2) goto nc;
                                if (aval.Nelm > MaxFetch) goto tb;
                                string str;
                                if (aval.Rank == 2)
                                {
                                    str = FetchAux(aval.AsChar(), aval.Shape[0], aval.Shape[1], MaxFetch);
                                    if (str == null) goto tb;
                                }
                                else
                                {
                                    str = aval.GetString();
                                }
                                return FetchAux(str);

                            // Only a single string can be fetched: rank 0 or 1 with exactly one
                            // element.
                            case DT.String:
                                if (aval.Rank > 1) goto nc;
                                if (aval.Nelm != 1) goto nc;
                                str = aval.StringValues[0];
                                if (aval.Nelm > MaxFetch) goto tb;
                                return FetchAux(str);

                            case DT.Bool:
                            case DT.Int:
                            case DT.Double:
                                if (aval.Rank > 2) goto nc;
                                // Half the element count is tested before formatting. After Thorn
                                // formats the value, the character count of the result is tested
                                // again.
                                if (aval.Nelm / 2 > MaxFetch) goto tb;
                                if (convert)
                                {
                                    // Thorn formats the numbers as characters. A rank-2 result is
                                    // joined into rows just like a character matrix.
                                    var thorned = Prim.Thorn(Apl, null, aval);
                                    if (thorned.Nelm > MaxFetch) goto tb;
                                    if (thorned.Rank == 2) 
                                    { 
                                        str = FetchAux(thorned.AsChar(), thorned.Shape[0], thorned.Shape[1], MaxFetch);
                                        if (str == null) goto tb;
                                    }
                                    else
                                    {
                                        str = thorned.GetString();
                                    }
                                    return FetchAux(str);
                                }
                                else
                                {
                                    // First request for numeric data: nothing is fetched. convert
                                    // is set and error carries the question with the value shown,
                                    // so the caller can ask and call again.
                                    convert = true;
                                    error = $"Object is numeric; fetch character image?{Environment.NewLine}{Environment.NewLine}{name} ← {aval}";
                                    return null;
                                }

                            default: goto nc;
                        }

                    case SymKind.Fn:
                    case SymKind.FnConst:
                    case SymKind.Op:
                    case SymKind.OpConst:
                    case SymKind.Deferred:
                    case SymKind.Nilad:
                    case SymKind.Monad:
                    case SymKind.Dyad:
                    case SymKind.Ambi:
                    case SymKind.Method:
                        // Fetches a function's code from the symbol, not the definition read
                        // above.
                        var fn = sym.GetCodeBlock();
                        if (fn != null)
                        {
                            if (fn.IsLocked)
                            {
                                // A locked function that is not external is refused outright, and
                                // convert is cleared so no second request follows.
                                if (!fn.Flags.HasFlag(FnFlags.External))
                                {
                                    convert = false;
                                    error = $"Function '{name}' is locked";
                                    return null;
                                }
                                // A locked external function yields its ⎕NA text, using the same
                                // two-step confirmation as numeric data.
                                var avalFetch = Quad.NA(Apl, null, new Aval(name)).GetString();
                                if (!convert)
                                {
                                    convert = true;
                                    error = $"Fetch ⎕NA function '{name}'?{Environment.NewLine}{Environment.NewLine}{avalFetch}";
                                    return null;
                                }
                                else
                                {
                                    return FetchAux(avalFetch);
                                }
                            }
                            else
                            {
                                // An unlocked function returns its source with line ends changed
                                // to Environment.NewLine.
                                return FetchAux(fn.Src.ToString());
                            }
                        }
                        // A null code block, an unlisted kind and any caught exception all fall
                        // through to the nc label below.
                        break;

                }
            }
            catch { }

        // The message includes the value when one was read, e.g. for a rank-3 character array.
        // Otherwise it is generic.
        nc: error = (aval != null) ? $"Cannot fetch {name} ← {aval}" : $"'{name}' cannot be fetched";
            convert = false;
            return null;

        cannot: convert = false;
            error = $"'{name}' is undefined";
            return null;

        tb: convert = false;
            error = (aval != null) ? $"Cannot fetch {name} ← {aval}" : $"'{name}' cannot be fetched";
            // N0 formats the limit with group separators, e.g. 2,000,000, according to the current
            // culture.
            error += $"{Environment.NewLine}{Environment.NewLine}More than {MaxFetch:N0} characters in size.";
            return null;
        }

        [DevStatus(S2A.NavigateDirs, "CodeBy: Sam", "Done")]
        public void NavigateDirs(string filename)
        {
            ExecAction(() =>
            {
                Apl.NavigateDirs(filename);
            }, Who.Session);
        }

        [DevStatus(S2A.IsValidWatchName, "CodeBy: Sam", "Done")]
        public bool IsValidWatchName(string name)
        {
            var valid = false;
            ExecAction(() =>
            {
                valid = Apl.IsValidWatchName(name);
            }, Who.Session);
            return valid;
        }

        [DevStatus(S2A.LoadWatchpoints, "CodeBy: Sam", "Done")]
        public ObservableCollection<Watchpoint> LoadWatchpoints()
        {
            ObservableCollection<Watchpoint> wp = null;
            ExecAction(() =>
            {
                wp = Apl.InternalLoadWatchpoints();
            }, Who.Session);
            return wp;
        }

        [DevStatus(S2A.SaveWatchpoints, "CodeBy: Sam", "Done")]
        public bool SaveWatchpoints(ObservableCollection<Watchpoint> wp)
        {
            var ok = false;
            ExecAction(() =>
            {
                ok = Apl.InternalSaveWatchpoints(wp);
            }, Who.Session);
            return ok;
        }

        [DevStatus(S2A.LibSpecToPath, "CodeBy: Max", "Done")]
        public string LibSpecToPath(string libSpec)
        {
            // If the action does not assign fullPath, the caller gets an empty string rather than
            // null.
            String fullPath = "";
            ExecAction(() =>
            {
                fullPath = Apl.LegacyFiles.LibSpecToPath(libSpec);
            }, Who.Session);
            return fullPath;
        }


        public SessToAplDiagOptions DiagOptions
        {
            get { return _DiagOptions; }
            // Each assignment re-derives both flags from the new value, so clearing a flag turns
            // that tip behavior off again.
            set
            {
                _DiagOptions = value;
                _ConstValueTip = value.HasFlag(SessToAplDiagOptions.ConstValueTip);
                _SafeValueTip = value.HasFlag(SessToAplDiagOptions.SafeValueTip);
            }
        }

        public bool IsAplWord
            (string context, int offset, int length)
        {
            bool res = false;
            ExecAction(() =>
            {
                // SynSearch is called inside ExecAction, like the other session queries.
                res = SynSearch.IsAplWord(context, offset, length);
            }, Who.Session);
            return res;
        }

        public bool IsAplToken(string context, int offset, int length)
        {
            bool res = false;
            ExecAction(() =>
            {
                res = SynSearch.IsAplToken(context, offset, length);
            }, Who.Session);
            return res;
        }

        /// <summary>
        /// Returns found, the word's offset and its text as a tuple. searchForward chooses the
        /// direction.
        /// </summary>
        public Tuple<bool, int, string> FindNextWord(string context, int offset, bool searchForward = true)
        {
            bool found = false;
            int wdOffset = -1;
            string wdText = "";

            ExecAction(() =>
            {
                found = SynSearch.FindNextWord(context, offset, out wdOffset, out wdText, searchForward);
            }, Who.Session);

            return Tuple.Create(found, wdOffset, wdText);
        }

        public Tuple<bool, int, string> FindNextToken(string context, int offset, bool searchForward = true)
        {
            bool found = false;
            int tkOffset = -1;
            string tkText = "";

            ExecAction(() =>
            {
                found = SynSearch.FindNextToken(context, offset, out tkOffset, out tkText, searchForward);
            }, Who.Session);

            return Tuple.Create(found, tkOffset, tkText);
        }

        // The APL-level functions below make the APL-Thread
        // fire NOW-method events on the Session-Server Thread.

        internal void FireSessionModeChanged(SessionMode mode) { OnSessionModeChanged?.Invoke(mode); }
        /// <summary>
        /// Each internal Fire* method raises its event on the thread that calls it, and does
        /// nothing when no handler is attached.
        /// </summary>
        public event OnSessionModeChangedHandler OnSessionModeChanged;

        internal void FireOnFnSaved() { OnFnSaved?.Invoke(); }
        public event OnFnSavedHandler OnFnSaved;

        internal void FireWsidChanged(string wsid) { OnWsidChanged?.Invoke(wsid); }
        public event OnWsidChangedHandler OnWsidChanged;

        internal void FireDevCapChanged(string devcap) { OnDevCapChanged?.Invoke(devcap); }
        public event OnDevCapChangedHandler OnDevCapChanged;

        internal bool FireOnStop(SessionStopFlags flags)
        {
            // With no handler, stopping is allowed by returning true. With several handlers, the
            // last handler's return value is the result, as for any multicast delegate.
            if (HasOnStop)
                return OnStop(flags);
            else
                return true;
        }
        public event OnStopHandler OnStop;
        public bool HasOnStop => (OnStop != null);

        internal void FireShowMessage(string message, bool fail = false) { OnShowMessage?.Invoke(message, fail); }
        public event OnShowMessageHandler OnShowMessage;

        /// <summary>
        /// Returns null when no handler is attached. The same holds for each Fire* that returns an
        /// Aval.
        /// </summary>
        internal Aval FireEditInfoGet(string objectType, string objectEdId) { return OnEditInfoGet?.Invoke(objectType, objectEdId); }
        public event OnEditInfoGetHandler OnEditInfoGet;

        internal void FireEditInfoSet(string objectType, string objectEdId, string objectText, int[] segSels, bool caretAtEndOfSelection)
        { OnEditInfoSet?.Invoke(objectType, objectEdId, objectText, segSels, caretAtEndOfSelection); }
        public event OnEditInfoSetHandler OnEditInfoSet;

        internal Aval FireEditInfoIds(string objectType) { return OnEditInfoIds?.Invoke(objectType); }
        public event OnEditInfoIdsHandler OnEditInfoIds;

        /// <summary>
        /// Gives ResumeReason.None when no handler is attached.
        /// </summary>
        internal ResumeReason FireOnSuspend() { return (OnSuspend != null) ? OnSuspend() : ResumeReason.None; }
        public event OnSuspendHandler OnSuspend;
        public bool HasOnSuspend => (OnSuspend != null);



        internal void FireOnResume(ResumeReason reason) { OnResume?.Invoke(reason); }
        public event OnResumeHandler OnResume;
        public bool HasOnResume => (OnResume != null);


        internal int FireOnGetHistoryResultsPaneWidth()
        {
            // Falls back to the interpreter's ⎕PW when no handler is attached.
            return OnGetHistoryResultsPaneWidth?.Invoke() ?? Apl.QuadPW;
        }
        public event OnGetHistoryResultsPaneWidthHandler OnGetHistoryResultsPaneWidth;

        /// <summary>
        /// Returns null when no one handles the question. HasOnAsk lets callers check before
        /// asking.
        /// </summary>
        internal Aval FireOnAsk(string caption, string prompt, string defaultValue, string userNote, bool selectDefaultResponse)
        {
            return OnAsk?.Invoke(caption, prompt, defaultValue, userNote, selectDefaultResponse);
        }
        public event OnAskHandler OnAsk;
        public bool HasOnAsk => (OnAsk != null);

        internal Aval FireOnAskL(string caption, string[] options, int defaultValue)
        {
            return OnAskL?.Invoke(caption, options, defaultValue);
        }
        public event OnAskLHandler OnAskL;
        public bool HasOnAskL => (OnAskL != null);

        internal Aval FireOnAskN(string caption, string prompt, string defaultValue)
        {
            return OnAskN?.Invoke(caption, prompt, defaultValue);
        }
        public event OnAskNHandler OnAskN;
        public bool HasOnAskN => (OnAskN != null);

        internal Aval FireOnEdSs(string avalName, Aval aval, string errPrefix)
        {
            return OnEdSs?.Invoke(avalName, aval, errPrefix);
        }
        public event OnEdSsHandler OnEdSs;
        public bool HasOnEdss => (OnEdSs != null);

        internal void FireOnEdit(string name, SessionEditTypes type, int index,
                                 bool editModal = false, object[] modalEditSpec = null, double[] caretPos = null, string stuffing = null,
                                 bool srcIsOpenObjectNamedAtCaret = false)
        {
            OnEdit?.Invoke(name, type, index, editModal, modalEditSpec, caretPos, stuffing, srcIsOpenObjectNamedAtCaret);
        }

        public event OnEditHandler OnEdit;
        public bool HasOnEdit => (OnEdit != null);

        internal void FireOnOutput(AplExecTask task, AplOutput[] output)
        {
            OnOutput?.Invoke(task, output);
        }
        public event OnOutputHandler OnOutput;
        public bool HasOnOutput => (OnOutput != null);

        internal void FireOnBell(int nBell) { OnBell?.Invoke(nBell); }
        public event OnBellHandler OnBell;

        internal void FireOnArgBrowser(int pass, string what,
                                       Aval left, Aval right, Aval axis, Aval value, Aval subscript,
                                       Aval result)
        { OnArgBrowser?.Invoke(pass, what, left, right, axis, value, subscript, result); }
        public event OnArgBrowserHandler OnArgBrowser;

        internal void FireOnProfile(ObservableCollection<ProfileItem> profile)
        {
            OnProfile?.Invoke(profile);
        }
        internal bool HasOnProfile => (OnProfile != null);
        public event OnProfileHandler OnProfile;

        /// <summary>
        /// Raised at most once per task, guarded by FiredOnTaskStart. A task with IsLoaded raises
        /// OnTaskResume instead of OnTaskStart.
        /// </summary>
        internal void FireOnTaskStart(AplExecTask task)
        {
            if (!task.FiredOnTaskStart)
            {
                task.FiredOnTaskStart = true;
                if (task.IsLoaded)
                    OnTaskResume?.Invoke(task);
                else
                    OnTaskStart?.Invoke(task);
            }
        }

        /// <summary>
        /// Overloads taking only flags wrap them in a new FnLineInfo and forward. The function is
        /// chosen by name or by SiLevel.
        /// </summary>
        public bool SetLineInfo(FnStmtFlags flags, string name, int line)
        {
            var info = new FnLineInfo { Flags = flags };
            return SetLineInfo(info, name, line);
        }

        public bool SetLineInfo(FnLineInfo info, SiLevel siLevel, int line)
        {
            bool ok = false;
            ExecAction(() =>
            {
                ok = SetLineInfoImpl(info, siLevel, line);
            }, Who.Session);

            return ok;
        }

        public bool SetLineInfo(FnStmtFlags flags, SiLevel siLevel, int line)
        {
            var info = new FnLineInfo { Flags = flags };
            return SetLineInfo(info, siLevel, line);
        }

        [DevStatus(S2A.SetLineInfo, "CodeBy: Sam", "Done")]
        public bool SetLineInfo(FnLineInfo info, string name, int line)
        {
            bool ok = false;
            ExecAction(() =>
            {
                ok = SetLineInfoImpl(info, name, line);
            }, Who.Session);
            return ok;
        }

        private bool SetLineInfoImpl(FnLineInfo info, SiLevel siLevel, int line)
        {
            // Uses the block running at that stack level. If there is none, the result is false.
            var def = siLevel.Block;
            if (def != null)
            {
                return def.SetLineInfo(info, line);
            }
            return false;
        }

        private bool SetLineInfoImpl(FnLineInfo info, string name, int line)
        {
            // Normal flags do not throw, so an unparsable name gives null and the result is false.
            var sym = Apl.ParseName(name, ParseNameFlags.Normal);
            if (sym?.HasCode ?? false)
            {
                var cb = sym.GetCodeBlock();
                if (cb != null)
                {
                    return cb.SetLineInfo(info, line);
                }
            }
            return false;
        }

        [DevStatus(S2A.ToggleLocal, "CodeBy: Sam", "Done")]
        public (int, string, int, string) ToggleLocal(string code, int line, int column)
        {
            int headerLine = 0;
            string headerText = null;
            int headerCaret = -1;
            string message = string.Empty;
            ExecAction(() =>
            {
                (headerLine, headerText, headerCaret, message) = DoLocals(true, code, line, column);
            }, Who.Session);
            return (headerLine, headerText, headerCaret, message);
        }

        /// <summary>
        /// Rebuilds the header's local list for the block holding caretLine and returns (header
        /// line, new header text, caret, message). Failures return -1, null, -1 and a message. The
        /// header keeps its text up to HeadLocOffset, then the rebuilt locals, then its comment.
        /// With toggle, the name at the caret is added to the locals or removed from them.
        /// </summary>
        private (int, string, int, string) DoLocals(bool toggle, string code, int caretLine, int caretColumn)

        {
            var cb = new CodeBlock(Apl) { Src = new Chars(code) };
            try
            {
                // Compiles the text into a temporary CodeBlock just to learn its structure.
                // Definition errors and other failures end here with a message.
                Apl.ConStruct.DefineFunc(cb, isrc: 0, srcName: null, lineInfo: null);
            }
            catch (DefnError)
            {
                return (-1, null, -1, "Names cannot be localized due to definition error");
            }
            catch
            {
                return (-1, null, -1, "Names cannot be localized due to unexpected error");
            }

            if(cb.ErrorStatementIndex >= 0)
            { return (-1, null, -1, "Names cannot be localized due to outer syntax error"); }

            var lines = cb.GetLines(out FnLineInfo[] info);

            // Unsorted text for header line
            var fnUnsortedHeaderText = lines[caretLine];

            CodeBlock cb2 = null;
            try
            {
                // Finds the block, possibly a nested one, that owns the caret line. Any exception
                // leaves cb2 null, which reports an unexpected error.
                cb2 = cb.LineToBlock(caretLine);
            }
            catch
            {
            }
            if (cb2 == null) return (-1, null, -1, "Names cannot be localized due to unexpected error");

            var method = cb2.MethodDef;
            var localize = true;
            var verb = "localized";
            var headerLine = cb2.HeadLine;
            int headerCaret = -1;
            int headerCaretFromLoc = cb2.HeadLocOffset;
            var sb = new StringBuilder();
            var srcTxt = lines[headerLine];  // Source text of header line
            sb.Append(srcTxt.Substring(0, headerCaretFromLoc));
            var headerComOffset = cb2.HeadComOffset;
            // A negative comment offset means the header has no comment, so the comment part
            // becomes empty.
            if (headerComOffset < 0)
            { headerComOffset = srcTxt.Length; }
            var headerCom = srcTxt.Substring(headerComOffset);
            string name = null;
            Sym sym = null;

            if (toggle)
            {
                // The caret is inside the header's locals section, between the locals offset and
                // the comment. Only that substring is searched, with the caret column made
                // relative to it.
                if (caretLine == headerLine && caretColumn > headerCaretFromLoc && caretColumn <= headerComOffset)
                {
                    localize = false;
                    verb = "unlocalized";
                    // Check symbol at caret by getting a smaller sub-string and querying it
                    var queryCandidate = srcTxt.Substring(headerCaretFromLoc, headerComOffset - headerCaretFromLoc);
                    DoNameAction(queryCandidate, caretColumn - headerCaretFromLoc, (Chars arg) => 
                    {
                        int i = 0;
                        // A leading ⎕ is part of the name, so skip it
                        if (arg[i] == '⎕') i++;
                        while (Parser.IsID(arg[i])) i++;
                        // Copy substring of arg based on test result (0 to i-1)
                        arg = arg.SubChars(0, i);
                        sym = Apl.ParseName(arg, ParseNameFlags.AllowQuad);
                        if (sym == null)
                        {
                            return;
                        }
                        name = sym.Name;
                    }, over: true);
                }
                else
                {
                    // Otherwise the name is taken from the caret's own line, at the caret column.
                    DoNameAction(fnUnsortedHeaderText, caretColumn, (Chars arg) =>
                    {
                        int i = 0;
                        // A leading ⎕ is part of the name, so skip it
                        if (arg[i] == '⎕') i++;
                        while (Parser.IsID(arg[i])) i++;
                        // Copy substring of arg based on test result (0 to i-1)
                        arg = arg.SubChars(0, i);
                        sym = Apl.ParseName(arg, ParseNameFlags.AllowQuad);
                        if (sym == null)
                        {
                            return;
                        }
                        name = sym.Name;
                    }, over: true);
                }

                if (name == null)
                {
                    return (-1, null, -1, "Invalid target for localization");
                }

                if (sym.IsQuad)
                {
                    // A system name can be toggled only if its QDef has the QS.CS flag and it is a
                    // variable.
                    if (!sym.Def.GetQDef().sys.HasFlag(QS.CS))
                    {
                        return (-1, null, -1, "Invalid target for localization");
                    }
                    if (!sym.IsVar)
                    {
                        return (-1, null, -1, $"Quad function {{{name}}} cannot be {verb}");
                    }
                }
            }

            var list = new List<string>();
            var locals = cb2.Locals;
            int token = -1;
            for (int i = 0; i < locals.Length; i++)
            {
                var localsSymInst = locals[i];
                string localName = localsSymInst.Name;
                // Only the first local with the target name counts. Finding it means the toggle
                // will remove it.
                if (token < 0 && localName == name)
                {
                    token = list.Count;
                    // Initialized locals such as labels or :DEF methods cannot be toggled. The
                    // message names the kind.
                    if (localsSymInst.IsInit)
                    {
                        var sd = localsSymInst.Def;
                        if (sd is SymDefLabel)
                        {
                            return (-1, null, -1, $"Label {{{name}}} cannot be {verb}");
                        }
                        else if (sd is SymDefFuncConst)
                        {
                            return (-1, null, -1, $":DEF method {{{name}}} cannot be {verb}");
                        }
                        else
                        {
                            return (-1, null, -1, $"{{{name}}} cannot be {verb}");
                        }
                    }
                    else if (method != null)
                    { 
                        // A name that is the method's result or argument is refused, because the
                        // header already declares it.
                        foreach (var res in method.ResTokens)
                        {
                            if (localName == res.Sym.Name) { return (-1, null, -1, $"Result {{{name}}} cannot be {verb}"); }
                        }
                        foreach (var arg in method.ArgTokens)
                        {
                            if (localName == arg.Sym.Name) { return (-1, null, -1, $"Argument {{{name}}} cannot be {verb}"); }
                        }
                    }
                    else
                    {
                        if ( localName == cb2.ResName?.Name ) { return (-1, null, -1, $"Result {{{name}}} cannot be {verb}"); }
                        if ( localName == cb2.LeftName?.Name  || localName == cb2.RightName?.Name) { return (-1, null, -1, $"Argument {{{name}}} cannot be {verb}"); }
                    }

                    // The target is not added to list, so the rebuilt header drops it.
                    localize = false;
                    verb = "unlocalized";
                }
                else if (!localsSymInst.IsInit)
                {
                    // Non-target locals that are not initialized are copied, except result and
                    // argument names. Initialized locals are neither copied nor rejected.
                    if (method != null)
                    {
                        foreach (var res in method.ResTokens)
                        {
                            if (localName == res.Sym.Name) { goto skip; }
                        }
                        foreach (var arg in method.ArgTokens)
                        {
                            if (localName == arg.Sym.Name) { goto skip; }
                        }
                    }
                    else
                    {
                        if ((localName == cb2.ResName?.Name || localName == cb2.LeftName?.Name || localName == cb2.RightName?.Name)) goto skip;
                    }
                    list.Add(localName);
                skip:;
                }
            }

            if (toggle && localize)
            {
                // sym is not null here, because name is set only after sym is found.
                list.Add(sym.Name);
            }

            // For toggle or just sorting
            if (!toggle || Apl.SortLocals)
            {
                // Sort if actually adding or not on header line
                if ((localize || headerLine != caretLine) && list.Count > 1)
                {
                    list.Sort(StringComparer.Ordinal);
                    verb += " and locals sorted";
                }
            }

            // Delimit locals: a semicolon before the first, then a semicolon or a space for subsequent names
            var lastDelim = ";";
            // Example: locals A and B with WhiteSpaceLocals false give ";A;B", and with it true
            // give ";A B".
            var delim = this.Apl.WhiteSpaceLocals ? " " : ";";
            for ( int i = 0; i < list.Count; i++ )
            {
                sb.Append(lastDelim + list[i]);
                lastDelim = delim;
            }

            // Refresh the caret position for selection if header line is targeted
            if (caretLine == headerLine) 
            {
                // The caret is clamped to the rebuilt header before the comment is appended, so it
                // never lands inside the comment.
                if (caretColumn > sb.Length) headerCaret = sb.Length;
                else headerCaret = caretColumn;
            }

            sb.Append(headerCom);

            if (toggle)
            {
                return (headerLine, sb.ToString(), headerCaret, $"{{{name}}} has been {verb}");
            }
            else
            {
                return (headerLine, sb.ToString(), headerCaret, $"Locals have been sorted");
            }
        }


        [DevStatus(S2A.SortLocals, "CodeBy: Sam", "Done")]
        public (int, string, int, string) SortLocals(string code, int line, int column)
        {
            int headerLine = 0;
            string headerText = null;
            int headerCaret = -1;
            string message = string.Empty;
            ExecAction(() =>
            {
                (headerLine, headerText, headerCaret, message) = DoLocals(false, code, line, column);
            }, Who.Session);
            return (headerLine, headerText, headerCaret, message);
        }

        [DevStatus(S2A.Pause, "CodeBy: Sam", "Done")]
        public void Pause()
        {
            // Goes through Apl.Executor.ExecPause rather than ExecAction.
            Apl.Executor.ExecPause(() => { Apl.Pause(); }, Who.Session);
        }

        [DevStatus(S2A.Interrupt, "CodeBy: Sam", "Done", "Need to resolve some **FIXME** item(s)")]
        public void Interrupt(bool isStrong)
        {
            Pause();
        }

        [DevStatus(S2A.NearestName, "CodeBy: Sam", "Done")]
        public string NearestName(string line, int offset)
        {
            string res = null;
            ExecAction(() =>
            {
                res = NearestNameImpl(line, offset);
            }, Who.Session);
            return res;
        }

        /// <summary>
        /// Uses over false, so if no name is at the caret, the search walks back and then forward
        /// along the line. It returns the parsed symbol's Name, or null.
        /// </summary>
        private string NearestNameImpl(string line, int offset)
        {
            string name = null;
            Chars what = line;
            if (DoNameAction(what, offset,
                (Chars arg) => 
                {
                    int i = 0;
                    // A leading ⎕ is part of the name, so skip it
                    if (arg[i] == '⎕') i++;

                    while (Parser.IsID(arg[i])) i++;
                    
                    // Copy substring of arg based on test result (0 to i-1)
                    arg = arg.SubChars(0, i);

                    var sym = Apl.ParseName(arg, ParseNameFlags.AllowQuad);
                    
                    if (sym == null)
                    {
                        return;
                    }

                    name = sym.Name;
                }, 
                false))
            { return name; }
            return null;
        }

        public event OnTaskStartHandler OnTaskStart;
        public bool HasOnTaskStart => (OnTaskStart != null);

        public event OnTaskStartHandler OnTaskResume;

        /// <summary>
        /// Raised at most once per task, guarded by FiredOnTaskEnd.
        /// </summary>
        internal void FireOnTaskEnd(AplExecTask task)
        {
            if (!task.FiredOnTaskEnd)
            {
                task.FiredOnTaskEnd = true;
                OnTaskEnd?.Invoke(task);
            }
        }
        public event OnTaskEndHandler OnTaskEnd;
        public bool HasOnTaskEnd => (OnTaskEnd != null);

        /// <summary>
        /// Normalizes line ends in two steps. "\r\n" and a lone '\n' become '\r', then every '\r'
        /// becomes Environment.NewLine. "a\r\nb\nc" becomes "a\rb\rc" first.
        /// </summary>
        private static string FetchAux(string str) { return str.Replace("\r\n", "\r").Replace('\n', '\r').Replace("\r", Environment.NewLine); }
        /// <summary>
        /// Joins a character matrix row by row with '\r' between rows. It returns null when the
        /// joined size would exceed maxFetch, and an empty string for zero rows.
        /// </summary>
        private static string FetchAux(char[] chars, int rows, int cols, double maxFetch)
        {
            if (rows == 0)
            {
                return string.Empty;
            }
            else
            {
                // One '\r' goes between rows and none after the last. For 3 rows of 4 this is
                // 3·5−1 = 14 characters. The long multiply keeps large shapes from overflowing int
                // before the limit check.
                var save = rows * (cols + 1L) - 1;
                if (save > maxFetch) return null;
                var chr = new char[save];
                int d = 0, s = 0;
                while (rows-- > 0)
                {
                    Array.Copy(chars, s, chr, d, cols);
                    s += cols; d += cols;
                    if (rows > 0)
                    {
                        // A '\r' is written only while rows remain, so the buffer is filled
                        // exactly. 3 rows of 0 columns give "\r\r".
                        chr[d] = '\r';
                        ++d;
                    }
                }
                return new string(chr);
            }
        }
    }
}
