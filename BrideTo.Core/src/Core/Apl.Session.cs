using System;
using System.Text.RegularExpressions;
using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// Apl: session input, ⎕ and ⍞ input, the ask dialogs and the input buffers of ⎕INBUF and
    /// ⎕QQDEFAULT. The buffers hold lines ended by \n and are changed under SyncApl.
    /// </summary>
    public partial class Apl
    {
        /// <summary>Which kind of input the ask dialog is showing (⎕ASK, ⎕ASKEX, ⎕ and ⍞ input).</summary>
        public enum AskSources
        {
            Other,
            Askex,
            QuadInput,
            QuoteQuadInput,
            ASK_SOURCE_PROMPT,
            ASK_SOURCE_PROMPTANDEXLINE,
        }

        public AskSources AskSource { get; set; }
        internal string AskErrPrefix { get; set; } = "";
        internal bool InAskEx { get; set; }
        internal string InbufBuffer { get; private set; } = "";
        internal string QQDefaultBuffer { get; private set; } = "";

        /// <summary>Replaces every line end in input (CR LF, CR or LF) by newLine.</summary>
        public string NormalizeNewLine(string input, string newLine = "\r\n") => Regex.Replace(input, "\r\n|\r|\n", newLine);

        /// <summary>⎕INBUF: 1 appends the text to the buffer, 0 replaces the buffer, -1 puts the text in front.</summary>
        internal void UpdateInbufBuffer(int mode, string text)
        {
            lock (SyncApl) InbufBuffer = UpdateBuffer(InbufBuffer, mode, text);
        }

        /// <summary>⎕QQDEFAULT: 1 appends the text to the buffer, 0 replaces the buffer, -1 puts the text in front.</summary>
        internal void UpdateQQDefaultBuffer(int mode, string text)
        {
            lock (SyncApl) QQDefaultBuffer = UpdateBuffer(QQDefaultBuffer, mode, text);
        }

        private string UpdateBuffer(string buffer, int mode, string text)
        {
            text = NormalizeNewLine(text, "\n");
            return mode switch { 1 => buffer + text, 0 => text, _ => text + buffer };
        }

        internal void ClearInbufBuffer()
        {
            lock (SyncApl) InbufBuffer = "";
        }

        /// <summary>
        /// Takes the next complete line of ⎕INBUF. It is to be run unless it is blank.
        /// </summary>
        internal bool GetNextInbufStmt(out string stmt, out bool runInbuf)
        {
            lock (SyncApl)
            {
                int end = InbufBuffer.IndexOf('\n');
                if (end < 0)
                {
                    stmt = null;
                    runInbuf = false;
                    return false;
                }
                stmt = InbufBuffer[..end];
                InbufBuffer = InbufBuffer[(end + 1)..];
                runInbuf = stmt.Trim().Length > 0;
                return true;
            }
        }

        /// <summary>Whether ⎕INBUF holds text for the session.</summary>
        internal bool CanSendInbufBuffer(out bool isLocked)
        {
            isLocked = false;
            lock (SyncApl) return InbufBuffer.Length > 0;
        }

        /// <summary>
        /// Gives false with the response when ⎕QQDEFAULT supplies one for ⎕ or ⍞ input (its next
        /// complete line), else true with the prompt to ask with: the text of an unfinished line,
        /// which is used up.
        /// </summary>
        internal bool GetQuadOrQuoteQuadInputDefaultResponse(out string prompt)
        {
            lock (SyncApl)
            {
                int end = QQDefaultBuffer.IndexOf('\n');
                prompt = end < 0 ? QQDefaultBuffer : QQDefaultBuffer[..end];
                QQDefaultBuffer = end < 0 ? "" : QQDefaultBuffer[(end + 1)..];
                return end < 0;
            }
        }

        /// <summary>Refuses a system command while ⎕ input is pending.</summary>
        internal void CheckNotQuadInput()
        {
            for (Si si = Si; si != null && si.Type != SiType.FNEOS; si = si.PrevSi)
                if (si.Type == SiType.FNQUAD)
                    throw new DomainError("Not allowed during quad input");
        }

        /// <summary>
        /// Forms the ⎕DM text of the message, with the current line when withLine is set. The rows
        /// are split by '\r': the message, the statement (after the function's name and line, or
        /// six blanks) and a caret under the place the error was found; a locked function's statement
        /// shows as ⍫, with no caret.
        /// </summary>
        internal string FormDM(bool withLine, string message)
        {
            CodeBlock block = Si.Block;
            if (!withLine || block?.Stmts == null || CurrCode == null || CurrCode.StmtIndex >= block.Stmts.Length) return message;
            Code.XStmt stmt = block.Stmts[CurrCode.StmtIndex];
            string source = stmt.GetSource();
            string prefix = Si.Type == SiType.FNDEF ? $"{block.Name}[{block.StmtToLine(CurrCode.StmtIndex)}] " : "      ";
            if (block.IsLocked) return message + "\r" + prefix + "⍫";   // none of its code, as in )SI
            // A statement that failed to compile has the caret of the parser; a run-time error is
            // found again by parsing the statement for the failing code.
            if (stmt.NextCode != null && CurrCode != stmt)
            {
                try
                {
                    AplParser.ParseAndEmit(new Chars(source), false, true);
                }
                catch (Exception) { }
            }
            int caret = ptw.cardisp[0];
            string dm = message + "\r" + prefix + source;
            return caret < 0 ? dm : dm + "\r" + new string(' ', prefix.Length + caret) + "∧";
        }

        internal Aval EditInfoGet(string objectType, string objectEdId) => SessToApl?.FireEditInfoGet(objectType, objectEdId);

        internal Aval EditInfoIds(string objectType) => SessToApl?.FireEditInfoIds(objectType);

        internal void EditInfoSet(string objectType, string objectEdId, string objectText, int[] segSels, bool caretAtEndOfSelection)
            => SessToApl?.FireEditInfoSet(objectType, objectEdId, objectText, segSels, caretAtEndOfSelection);
    }
}
