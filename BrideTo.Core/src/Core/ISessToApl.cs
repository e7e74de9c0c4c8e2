/*
 * Declares the interpreter's side of a session link: name and value lookups, function definition
 * and editing, value tips, stepping and line markers in the debugger, watchpoints, token queries
 * on source text, and pause or interrupt requests. Callers only see these signatures, so each
 * member's behaviour rests on the implementing class.
 */
using System;
using System.Collections.ObjectModel;
using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// What the session asks of the interpreter (implemented by SessToApl).
    /// </summary>
    public interface ISessToApl
    {
        event OnSessionModeChangedHandler OnSessionModeChanged;
        SessionNameClass GetNameClass(string name);
        string[] GetNameList(bool fns, bool vars = false);
        Aval GetVar(string name);
        string PutVar(string name, Aval value);
        /// <summary>
        /// The returned FnDefError comes with the failing line, statement, message and the defined
        /// name, all through out parameters; dceasInfo may be left null.
        /// </summary>
        FnDefError PutFn(string def, FnLineInfo[] info, FnDefError accept, out int errLine, out int errStmt, out string errMsg,
            out string name, DceasInfo dceasInfo = null);
        ISynContext CreateSynContext(bool isSession);
        bool Edit(string what, int offset, bool allowStuffing = false, bool throwLocked = true, bool srcIsOpenObjectNamedAtCaret = false);
        /// <summary>
        /// maxLength defaults to int.MaxValue when the caller gives no limit.
        /// </summary>
        string ValueTip(string what, int offset, int siLevel, int maxLength = int.MaxValue);
        ExStepFlags DebugCanStep();
        /// <summary>
        /// The three target arguments default to 0.
        /// </summary>
        void DebugStep(ExStepFlags step, int toSiLevel = 0, int toLineStart = 0, int toLineEnd = 0);
        bool SetLineInfo(FnLineInfo info, SiLevel siLevel, int line);
        (int, string, int, string) ToggleLocal(string code, int line, int column);
        bool IsValidWatchName(string name);
        ObservableCollection<Watchpoint> LoadWatchpoints();
        bool IsAplWord(string context, int offset, int length);
        bool IsAplToken(string context, int offset, int length);
        /// <summary>
        /// Searches forward unless searchForward is passed as false.
        /// </summary>
        Tuple<bool, int, string> FindNextToken(string context, int offset, bool searchForward = true);
        void Pause();
        void Interrupt(bool isStrong);
    }
}
