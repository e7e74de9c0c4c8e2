namespace BrideTo.Core
{
    /// <summary>
    /// Kind of a state-indicator frame (Si.Type). Saved with the workspace (Si Ser constructor).
    /// </summary>
    internal enum SiType
    {
        NONE,
        FNEOS,
        FNDEF,
        FNIMM,
        FNEX,
        FNELX,
        FNALX,
        FNES,
        FNQUAD,
        FNUCMD,
        FNWOUT,
        FNTEST,
        FNCWPRIM,
        FNCWSUSP,
        FNQCONTINUE,
        FNQQCONTINUE,
        NEWSI,
        ExecFn = FNDEF,
        Eot = FNDEF,
    }

    /// <summary>
    /// State bits of a state-indicator frame (Si.Flags); SFNORM is none of them. Saved with the
    /// workspace.
    /// </summary>
    [Flags]
    internal enum SiFlags
    {
        SFNORM = 0,
        SFSUSP = 0x001,
        SFDAM = 0x002,
        SFTRACE = 0x004,
        SFWOUT = 0x008,
        SFCALLBK = 0x010,
        SFEXTRN = 0x020,
        SFTEST = 0x040,
        SFDYADIC = 0x080,
        SFNODISPLAY = 0x100,
        SFUNLOCAL = 0x200,
    }

    /// <summary>
    /// What SiBuilder.Build shows for each frame.
    /// </summary>
    [Flags]
    internal enum SiMode
    {
        Normal = 0,
        ShowNames = 0x01,
        ShowImm = 0x02,
        ShowCode = 0x04,
        ShowLocals = 0x08,
        ShowShadows = 0x10,
        ShowGlobals = 0x20,
    }

    /// <summary>
    /// The event stop a frame is held at (Si.EventStop). 0 means none: a frame that never stopped
    /// must not read as esPause (SiBuilder). Saved with the workspace.
    /// </summary>
    internal enum EsType
    {
        esPreCatch = 1,
        esPreTryAll,
        esPreELX,
        esPreError,
        esPreBranch,
        esTestFail,
        esTestSusp,
        esPause,
    }

    /// <summary>
    /// Whether a branch may push an event stop (Apl.BranchTo*).
    /// </summary>
    internal enum EsAllow
    {
        denyPushES,
    }

    /// <summary>
    /// How execution goes on after an event stop (Apl.ConditionallyPushEs).
    /// </summary>
    internal enum EsResume
    {
        esrThrow,
    }

    /// <summary>
    /// Debug state of a frame's current line as SiBuilder reports it.
    /// </summary>
    [Flags]
    public enum DebugFlags
    {
        Debug_None = 0,
        Debug_Susp = 0x01,
        Debug_Run = 0x02,
        Debug_Pend = 0x04,
        Debug_Exit = 0x08,
        Debug_SIDamage = 0x10,
        // The session's (AlbeTix.APL64WpfSession) names, and the flags of its editors' margins.
        None = Debug_None, Null = Debug_None, Ht2 = Debug_Susp, Ht3 = Debug_Run, Ht4 = Debug_Pend, Ht5 = Debug_Exit, SiDamage = Debug_SIDamage,
        Ht6 = 0x20, Ht7 = 0x40, Ht8 = 0x80, Ht9 = 0x100,
        Bookmark = 0x200, BookMark = Bookmark, Break = 0x400, Breakpoint = Break, BreakPoint = Break,
        Stop = 0x800, StopPoint = Stop, Trace = 0x1000, TracePoint = Trace,
        Edited = 0x2000, Exec = 0x4000, Mod = 0x8000,
        RegionOpen = 0x10000, RegionBody = 0x20000, RegionEnd = 0x40000, RegionOpenClosed = 0x80000,
        HalfParen = 0x100000, AplStmtDebugMark = 0x200000, AplStmtErrorMark = 0x400000,
        AplContinuingStmtLine = 0x800000, AplLastStmtLine = 0x1000000, SingleLogicalStatement = 0x2000000,
        OtherSegmentLogicalStatement = 0x4000000, MainWindowHadError = 0x8000000, SyntaxError = 0x10000000,
        Error = 0x40000000,
    }

    /// <summary>
    /// Workspace-wide switches that a reflow applies (Apl.FlowState, )CHECK and )DEBUG).
    /// </summary>
    [Flags]
    internal enum FlowState
    {
        EnableCheck = 0x1,
        EnableDebug = 0x2,
    }

    /// <summary>
    /// Where an event stop frame (SiFrameEs.Context) was pushed. Saved with the workspace as an
    /// int.
    /// </summary>
    internal enum EsContext
    {
    }
}
