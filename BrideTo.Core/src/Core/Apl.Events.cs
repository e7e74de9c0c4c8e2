using System;
using System.Collections.ObjectModel;
using System.Threading;
using AlbeTix.Common.Session;
using AlbeTix.LibraryInfo;
using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>The interpreter has failed; the host is told what happened.</summary>
    public delegate void OnInterpFailHandler(string message, string details);

    /// <summary>
    /// Apl: events and callbacks to the host session. With a session (SessToApl) they reach its
    /// events; without one the questions get no answer (null).
    /// </summary>
    public partial class Apl
    {
        public event OnInterpFailHandler OnInterpFail;
        public event EventHandler WinSplashShowEvent;
        public event EventHandler WinSplashHideEvent;

        public AutoResetEvent AsyncCallCompleteEvent { get; } = new(false);
        public AutoResetEvent AsyncCallCompletionPendingEvent { get; } = new(false);
        internal ManualResetEventSlim ResendInbufBufferEvent { get; } = new(false);
        internal ManualResetEventSlim OnSuspendEvent { get; set; }

        internal bool EnableCallbacks { get; set; }
        internal bool EnableOutput { get; set; } = true;
        internal bool IsImplicitOutputOn { get; set; }
        internal bool IsImplicitOutputError { get; set; }
        internal bool IsImplicitOutputStrict { get; set; }
        internal bool NoCallbackOutput { get; set; }
        public bool SuppressValueTips { get; set; }
        internal int OnExecCount { get; set; }

        public AplLibraries aplLibraries { get; set; }
        public IAplOutputBuffering aplOutputBuffering { get; set; }
        public ObservableCollection<IHostErrorMap> hostErrorMapsForOs { get; set; }

        internal OutCache OutCache { get; } = new();

        private WpfDialogsToApl _wpfDialogs;

        /// <summary>The link a host program that can show dialogs listens on.</summary>
        public WpfDialogsToApl InitWpfDialogs() => _wpfDialogs ??= new WpfDialogsToApl();

        internal Aval OnShowWpfDialog(string wpfDialogDesc, Aval avRight) => _wpfDialogs?.ShowWpfDialog(wpfDialogDesc, avRight);

        /// <summary>Writes a line to the session for the active task.</summary>
        internal void OnOutput(string text)
        {
            if (!EnableOutput) return;
            OutCache.Add(Executor.ActiveTask, new AplOutput(text));
            FlushAllBuffers();
        }

        /// <summary>Displays a value in the session.</summary>
        internal void OnOutput(Aval av) => OnOutput(av, QuadPW, false);

        /// <summary>
        /// Displays a value in the session within the width, as ⍞ output when noNewLine is set;
        /// the lines go as one output, split by '\r'.
        /// </summary>
        internal void OnOutput(Aval av, int width, bool noNewLine)
            => OnOutput(string.Join("\r", new Fmt(QuadPP, QuadCT, width).Display(av, noNewLine)));

        /// <summary>Hands the output not yet shown to the session.</summary>
        internal void FlushAllBuffers() => OutCache.Flush(SessToApl);

        internal Aval OnAsk(string caption, string prompt, string defaultValue, string userNote, bool selectDefaultResponse)
            => SessToApl?.FireOnAsk(caption, prompt, defaultValue, userNote, selectDefaultResponse);

        internal Aval OnAskL(string caption, string[] options, int defaultValue) => SessToApl?.FireOnAskL(caption, options, defaultValue);

        internal Aval OnAskN(string caption, string prompt, string defaultValue) => SessToApl?.FireOnAskN(caption, prompt, defaultValue);

        internal Aval OnEdSs(string avalName, Aval aval, string errPrefix) => SessToApl?.FireOnEdSs(avalName, aval, errPrefix);

        /// <summary>
        /// Opens the session's editor on the object named at the start of what: a variable, a
        /// function, or (Unknown) a name without a value. The text after the name goes along when
        /// stuffing is allowed; a locked function is refused when throwLocked is set.
        /// </summary>
        internal void OnEdit(Chars what, bool editModal, object[] modalEditSpec, double[] caretPos = null, bool allowStuffing = false,
            bool throwLocked = true, bool srcIsOpenObjectNamedAtCaret = false)
        {
            string text = what.ToString().Trim();
            int i = text.StartsWith('⎕') ? 1 : 0;
            while (i < text.Length && Parser.IsID(text[i])) i++;
            string name = text[..i], rest = text[i..].Trim();
            SessionNameClass nameClass = SessToApl?.GetNameClassImpl(name) ?? SessionNameClass.AS_NONEXISTENT;
            if (nameClass == SessionNameClass.AS_LOCKED && throwLocked)
                throw new DomainError($"{name} is locked");
            SessionEditTypes type = nameClass switch
            {
                SessionNameClass.AS_VARIABLE => SessionEditTypes.Variable,
                SessionNameClass.AS_FUNCTION or SessionNameClass.AS_LOCKED => SessionEditTypes.Function,
                _ => SessionEditTypes.Unknown,
            };
            Action fire = () => SessToApl?.FireOnEdit(name, type, 0, editModal, modalEditSpec, caretPos,
                allowStuffing && rest.Length > 0 ? rest : null, srcIsOpenObjectNamedAtCaret);
            // A modal editor holds the interpreter until it closes. The handler runs while the
            // interpreter waits, as in ⎕CMD or ⎕DL, so the editor's requests (GetFn, PutFn) run.
            if (editModal) Wait(Who.Session, Who.Session, si => "<[⎕EDIT]", fire, null);
            else fire();
        }

        /// <summary>The width of the session's history pane; without a session, ⎕PW.</summary>
        internal int OnGetHistoryResultsPaneWidth() => SessToApl?.FireOnGetHistoryResultsPaneWidth() ?? QuadPW;

        internal void OnTaskStart(AplExecTask task) => SessToApl?.FireOnTaskStart(task);

        /// <summary>Tells the session the task has ended, then ends it (continuation, completion, waiters).</summary>
        internal void OnTaskEnd(AplExecTask task)
        {
            try
            {
                SessToApl?.FireOnTaskEnd(task);
            }
            finally
            {
                task.Complete();
            }
        }

        /// <summary>
        /// Shows a message in the session. A failure is also reported to the host through
        /// OnInterpFail: the first line as the message, the rest as the details.
        /// </summary>
        internal void ShowMessage(string message, bool fail)
        {
            SessToApl?.FireShowMessage(message, fail);
            if (fail)
            {
                string[] parts = message.Split(["\r\n", "\n"], 2, StringSplitOptions.None);
                OnInterpFail?.Invoke(parts[0], parts.Length > 1 ? parts[1] : "");
            }
        }

        internal void ShowWinSplash() => WinSplashShowEvent?.Invoke(this, EventArgs.Empty);

        internal void HideWinSplash() => WinSplashHideEvent?.Invoke(this, EventArgs.Empty);

        /// <summary>The managed-code event of a ⎕WSE server instance (⎕WSEMC), for the code that hosts it.</summary>
        public event Action<Aval> OnWseMc;

        internal void FireWseMcEvent(Aval arg) => OnWseMc?.Invoke(arg);
    }
}
