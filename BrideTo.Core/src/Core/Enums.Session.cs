using System.Collections.ObjectModel;

namespace BrideTo.Core
{
    /// <summary>
    /// Who asked for a piece of work (AplExecTask.Who), also used as a mask of those that may run
    /// while a task waits (Executor: WhoCanRunWhileWaiting &amp; PendingTask.Who). All is every bit,
    /// so (Who)(-1) (AlbeTix.RNet) is All.
    /// </summary>
    [Flags]
    public enum Who
    {
        None = 0,
        Session = 0x0001,
        User = 0x0002,
        Interp = 0x0004,
        Apx = 0x0008,
        Cse = 0x0010,
        Htls = 0x0020,
        WSEngine = 0x0040,
        HostCommand = 0x0080,
        Inbuf = 0x0100,
        InbufNoOp = 0x0200,
        Inject = 0x0400,
        EventHandler = 0x0800,
        DYALOG = 0x1000,
        Any = Session | User | Interp | Apx | Cse | Htls | WSEngine | HostCommand | Inbuf | InbufNoOp | Inject | EventHandler | DYALOG,
        All = -1,
    }

    /// <summary>
    /// Stepping requested for a task (AplExecTask.Step, ExState.step).
    /// </summary>
    [Flags]
    public enum ExStepFlags
    {
        None = 0,
        Quad = 0x1,
        SAME_CTX = 0x2,
        Run = 0x4,
        RunEventStopsSuppressed = 0x8,
        StepToNextLine = 0x10,
        StepToNextStatement = 0x20,
        StepOverByPrimitive = 0x40,
        StepIntoFunction = 0x80,
        StepOutOfFunction = 0x100,
        StepIntoByPrimitive = 0x200,
        RunToCursor = 0x400,
        SetNextLine = 0x800,
        // The session's other names for the same steps.
        RunResume = Run, StepNextLine = StepToNextLine, StepNextStatement = StepToNextStatement, RunCursorOrBelow = RunToCursor,
    }

    /// <summary>
    /// Checks the executor makes between statements (ExState.check).
    /// </summary>
    [Flags]
    internal enum ExCheckFlags
    {
        Step = 0x1,
    }

    /// <summary>
    /// Stop conditions of the executor (ExState.stop).
    /// </summary>
    [Flags]
    internal enum ExStopFlags
    {
    }

    /// <summary>
    /// The session-to-interpreter entry points, as tags for their [DevStatus] entries in SessToApl.
    /// </summary>
    internal enum S2A
    {
        CreateSynContext,
        DebugCanStep,
        DebugGetSiDepth,
        DebugGetSiLevel,
        DebugSetEventStops,
        DebugStep,
        Edit,
        EnableOutput,
        Exec,
        ExecAction,
        ExecAsync,
        ExecRes,
        Fetch,
        FindToken,
        GetFn,
        GetNameClass,
        GetNameList,
        GetVar,
        HelpTopic,
        Interrupt,
        IsOutputPending,
        IsOutputPendingFor,
        IsValidWatchName,
        LibSpecToPath,
        LoadWatchpoints,
        NavigateDirs,
        NearestName,
        Pause,
        PutFn,
        PutVar,
        SaveWatchpoints,
        SetLineInfo,
        SetPW,
        SortLocals,
        ToggleLocal,
        ValueTip,
    }

    /// <summary>
    /// State of the interpreter as the session shows it (OnSessionModeChanged).
    /// </summary>
    public enum SessionMode
    {
        Ready,
        Running,
        Suspended,
        Debugging,
    }

    /// <summary>
    /// Why a suspended task goes on (OnSuspend/OnResume, Executor).
    /// </summary>
    public enum ResumeReason
    {
        None,
        AXR_ERROR,
        AXR_NUDE,
        AXR_RESET,
        TK_AXR_DOINPUT,
        TK_AXR_RESET,
    }

    /// <summary>
    /// What a name is, as ISessToApl.GetNameClass reports it.
    /// </summary>
    public enum SessionNameClass
    {
        AS_BAD,
        AS_NONEXISTENT,
        AS_ILLFORMED,
        AS_VARIABLE,
        AS_FUNCTION,
        AS_LOCKED,
    }

    /// <summary>
    /// The question put to the session's OnStop handler: may the interpreter stop, or stop now.
    /// </summary>
    [Flags]
    public enum SessionStopFlags
    {
        eQueryStop = 0x1,
        eDoStop = 0x2,
    }

    /// <summary>
    /// Diagnostic switches of SessToApl (value tips).
    /// </summary>
    [Flags]
    public enum SessToAplDiagOptions
    {
        None = 0,
        ConstValueTip = 0x1,
        SafeValueTip = 0x2,
    }

    /// <summary>
    /// Moves between control-structure keywords in the editor (SynContext).
    /// </summary>
    public enum NavKeywordOp
    {
        TopCurr,
        BottomCurr,
        PrevCurr,
        NextCurr,
        UpNext,
        DownNext,
    }

    /// <summary>
    /// State of a syntax-colouring node (SynNode.Flags).
    /// </summary>
    [Flags]
    public enum SynFlags
    {
        Error = 0x1,
        InlineCommentResultIndicator = 0x2,
    }

    /// <summary>
    /// Why a task may hand the interpreter to a pending task (AplExecTask.GiveMode): ⎕DL waits and
    /// tasks that wait in a ⎕-function.
    /// </summary>
    [Flags]
    internal enum GiveMode
    {
        None = 0,
        Quad = 0x1,
        DL = 0x2,
    }

    /// <summary>
    /// Result of Apl.LoadWorkspaceFromStream. 0 and 1 are the two success values (AlbeTix.WinRuntime
    /// accepts exactly those), the members below are the failures.
    /// </summary>
    public enum LoadStatus
    {
        Error = 2,
        NamespaceExists,
        NamespaceRequired,
        InterpretedFileError,
        NamespacesNotSupported,
    }

    /// <summary>
    /// Evaluation level set by )EVLEVEL, which accepts 0 to 2.
    /// </summary>
    internal enum EvLevel
    {
        Ev1 = 1,
    }

    /// <summary>Text for the state indicator entry of a task or callback, made when it is shown.</summary>
    public delegate string SiReasonFunc(object si);

    public delegate void OnSessionModeChangedHandler(SessionMode mode);
    public delegate void OnFnSavedHandler();
    public delegate void OnWsidChangedHandler(string wsid);
    public delegate void OnDevCapChangedHandler(string devcap);
    public delegate bool OnStopHandler(SessionStopFlags flags);
    public delegate void OnShowMessageHandler(string message, bool fail);
    public delegate Aval OnEditInfoGetHandler(string objectType, string objectEdId);
    public delegate void OnEditInfoSetHandler(string objectType, string objectEdId, string objectText, int[] segSels, bool caretAtEndOfSelection);
    public delegate Aval OnEditInfoIdsHandler(string objectType);
    public delegate ResumeReason OnSuspendHandler();
    public delegate void OnResumeHandler(ResumeReason reason);
    public delegate int OnGetHistoryResultsPaneWidthHandler();
    public delegate Aval OnAskHandler(string caption, string prompt, string defaultValue, string userNote, bool selectDefaultResponse);
    public delegate Aval OnAskLHandler(string caption, string[] options, int defaultValue);
    public delegate Aval OnAskNHandler(string caption, string prompt, string defaultValue);
    public delegate Aval OnEdSsHandler(string avalName, Aval aval, string errPrefix);
    public delegate void OnEditHandler(string name, SessionEditTypes type, int index, bool editModal, object[] modalEditSpec, double[] caretPos, string stuffing, bool srcIsOpenObjectNamedAtCaret);
    public delegate void OnOutputHandler(AplExecTask task, AplOutput[] output);
    public delegate void OnBellHandler(int nBell);
    public delegate void OnArgBrowserHandler(int pass, string what, Aval left, Aval right, Aval axis, Aval value, Aval subscript, Aval result);
    public delegate void OnProfileHandler(ObservableCollection<ProfileItem> profile);
    public delegate void OnTaskStartHandler(AplExecTask task);
    public delegate void OnTaskEndHandler(AplExecTask task);
    public delegate void OnColoringDoneHandler();
}
