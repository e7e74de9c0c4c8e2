namespace BrideTo.Core;

/// <summary>
/// The state indicator: a chain of Si frames from Si (the top) down to SiRoot (FNEOS). The top
/// frame's position is CurrCode; every lower frame keeps its own in Si.PendCurrCode.
/// </summary>
public partial class Apl
{
    internal Si Si { get; set; }

    internal Si SiRoot { get; }

    /// <summary>The instruction being executed; the interpreter goes on with CurrCode.NextCode.</summary>
    internal Code CurrCode;

    internal Code NextCode => CurrCode?.NextCode;

    /// <summary>Frames deeper than this are refused (⎕SILIMIT, at least 1000).</summary>
    internal int SiLimit { get; set; } = 1000;

    /// <summary>The frames of a loaded workspace that are still to be rebuilt.</summary>
    internal Si SiLoad { get; set; }

    internal SiBuilder DebugState => debugState ??= new SiBuilder(this);
    private SiBuilder debugState;

    internal ExState ExState { get; } = new ExState();

    internal ResumeState axResume = new ResumeState();

    /// <summary>The pending error of the running statement (0, E.NOERROR, when there is none).</summary>
    internal E Abend;

    internal string AbendMessage;

    internal Exception AbendException;

    /// <summary>Set by an integer kernel whose result does not fit, so it is redone in floating point.</summary>
    internal bool blowup;

    /// <summary>Count of the each/outer-product loops that are computing a fill (prototype) item.</summary>
    internal int Snark;

    /// <summary>Runs once after the next )RESET ()WRESET).</summary>
    internal Action ResetAction { get; set; }

    /// <summary>
    /// The evolution level ()EVLEVEL 0 to 2): from Ev1 on, monadic ↑ is First and ∊ Enlist and
    /// dyadic ⊂ partitions; at 0 the older meanings hold (↑ Mix, ⊃ First, ∊ Type, ↓ Split).
    /// </summary>
    internal EvLevel EvLevel
    {
        get => Properties.RelEvLevel;
        set => Properties.RelEvLevel = value;
    }

    internal bool EvolNew() => EvLevel >= EvLevel.Ev1;

    internal bool EvolOld() => EvLevel < EvLevel.Ev1;

    /// <summary>The )CHECK and )DEBUG switches; ReflowWs applies a new value to the workspace.</summary>
    internal FlowState FlowState { get; set; }

    private readonly List<string> damagedNames = [];

    /// <summary>Notes a name whose saved def could not be restored when a workspace was loaded.</summary>
    internal void AddDamagedName(string name) => damagedNames.Add(name);

    /// <summary>
    /// Enters a function, ⍎ or immediate block: the caller's position is kept in its frame, the
    /// block's locals are localized, and execution goes on at the block's start.
    /// </summary>
    internal void PushSi(SiType type, CodeBlock block, SiFlags flags)
    {
        Si caller = Si;
        Si si = new(this, type, flags) { Block = block };
        caller.PendCurrCode = CurrCode;
        si.Localize(block.Locals);
        Si = si;
        CurrCode = block.StartCode;
    }

    /// <summary>
    /// Leaves the top frame: the values it stacked are released, its locals restored, its frames
    /// popped, and execution goes back to the caller's position.
    /// </summary>
    internal void PopSi() => StripSi();

    /// <summary>Removes the top frame without running further code of it (error unwinding).</summary>
    internal void StripSi()
    {
        Si si = Si;
        while (StackIndex > si.PrevVs)
            PopFree();
        try
        {
            si.UnLocAndFreeFrames();
        }
        finally
        {
            Si = si.PrevSi;
            CurrCode = Si.PendCurrCode;
            Si.PendCurrCode = null;
        }
    }

    /// <summary>Pushes the frame that stands for a wait on something outside the interpreter.</summary>
    internal void PushWout(SiReasonFunc reason)
    {
        Si.PendCurrCode = CurrCode;
        Si = new Si(this, SiType.FNWOUT) { Reason = reason };
        CurrCode = null;
    }

    internal void xhalt()
    {
        throw new NotImplementedException("Apl.xhalt: issue 6");
    }

    internal void CmdReset(int depth)
    {
        throw new NotImplementedException("Apl.CmdReset: issue 6");
    }

    internal void InterpFail(string message, string details)
    {
        throw new NotImplementedException("Apl.InterpFail: issue 8");
    }

    internal void SetError(E error, string message)
    {
        throw new NotImplementedException("Apl.SetError: issue 6");
    }

    internal void RecordException(Exception exception)
    {
        throw new NotImplementedException("Apl.RecordException: issue 6");
    }

    internal void AxResume(ResumeReason reason, int data, Aval anchor, string text)
    {
        throw new NotImplementedException("Apl.AxResume: issue 6");
    }

    internal bool BranchTo(EsAllow allow, bool isLine, int target, Aval value)
    {
        throw new NotImplementedException("Apl.BranchTo: issue 6");
    }

    internal void BranchToLine(Aval target)
    {
        throw new NotImplementedException("Apl.BranchToLine: issue 6");
    }

    internal void BranchToLine(int line, EsAllow allow)
    {
        throw new NotImplementedException("Apl.BranchToLine: issue 6");
    }

    internal void BranchToStmt(int stmt, EsAllow allow)
    {
        throw new NotImplementedException("Apl.BranchToStmt: issue 6");
    }

    internal bool csTryNodeElxParent()
    {
        throw new NotImplementedException("Apl.csTryNodeElxParent: issue 7");
    }
}
