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
        if (si.MonCurr != null)
            mfreturn(si);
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

    /// <summary>Stops the interpreter loop after the instruction that is running.</summary>
    internal void xhalt()
    {
        ExRunning = false;
    }

    /// <summary>
    /// )RESET: depth suspended levels (-1: all) are to be cleared. A suspended task is resumed
    /// with the reset for the executor to unwind; with none suspended only ResetAction is left.
    /// </summary>
    internal void CmdReset(int depth)
    {
        bool suspended = false;
        for (Si si = Si; si.Type != SiType.FNEOS; si = si.PrevSi)
            suspended |= si.IsSuspended;
        if (suspended)
        {
            AxResume(ResumeReason.AXR_RESET, depth, null, null);
            Executor.Resume(ResumeReason.AXR_RESET);
        }
        else
        {
            Action action = ResetAction;
            ResetAction = null;
            action?.Invoke();
        }
    }

    /// <summary>An interpreter failure ()CRASH, ⎕IT 'Crash'): shown in the session as a failure, the details after the message.</summary>
    internal void InterpFail(string message, string details)
    {
        ShowMessage($"{message}\r\n{details}", true);
    }

    /// <summary>
    /// Records the error of the running statement: Abend and its message for the executor, and
    /// ⎕DM, the message followed by the statement it was found in; the interpreter loop stops.
    /// </summary>
    internal void SetError(E error, string message)
    {
        Abend = error;
        AbendMessage = message;
        QuadDm = Aval.MakeChars(FormDM(true, message));
        xhalt();
    }

    internal void RecordException(Exception exception)
    {
        SetError(exception is AplError error ? error.ErrNo : E.SYSTEM_ERROR, exception.Message);
        AbendException = exception;
    }

    /// <summary>Leaves the reason execution is to go on with (and its data) for the executor to act on.</summary>
    internal void AxResume(ResumeReason reason, int data, Aval anchor, string text)
    {
        axResume.nResume = reason;
        axResume.nData = data;
        Aval.Replace(ref axResume.pAnchor, anchor);
        axResume.pString = text;
        axResume.nPending = true;
    }

    /// <summary>
    /// Branches within the top frame's block to a line or statement. The control structures left
    /// drop their frames; one left from its :Try or :Catch part runs its :Finally block first,
    /// with the branch (or the error value, then raised again) kept in the frame that ends it.
    /// An error value only goes to a :Finally block. True when control went on at the target.
    /// </summary>
    internal bool BranchTo(EsAllow allow, bool isLine, int target, Aval value)
    {
        Si si = Si;
        CodeBlock block = si.Block;
        int stmt = isLine ? block.LineToStmt(target) : target;
        FnNode[] nodes = block.Nodes;
        int to = block.Stmts[stmt].NodeIndex;
        int passedFinal = 0;
        for (int n = nodes == null ? 0 : block.Stmts[CurrCode.StmtIndex].NodeIndex; n > 0 && !IsOwnerNode(nodes, n, to); n = nodes[n].OwnerNode)
        {
            FnNode node = nodes[n];
            if ((node.Flags & FnNodeFlags.nfTypeMask) == FnNodeFlags.ntFinal)
                passedFinal = node.FinalStmt;
            else if (node.FinalStmt > 0 && node.FinalStmt != passedFinal)
            {
                PopFramesTo(si, nodes[block.Stmts[node.FinalStmt].NodeIndex].Depth - 1);
                si.PushFrame(value == null ? new SiFrameFinalGoto(stmt) : new SiFrameFinalError(value));
                // Go on after the :Finally statement's XCSFINAL: the frame that ends the block is pushed here.
                if (block.Stmts[node.FinalStmt].NextCode == null)
                    ParseAndEmit(false, node.FinalStmt);
                Code code = block.Stmts[node.FinalStmt].GetExecCode();
                while (code.X != X.XCSFINAL && code.NextCode?.StmtIndex == node.FinalStmt)
                    code = code.NextCode;
                CurrCode = code.X == X.XCSFINAL ? code : code.Leader;
                return true;
            }
        }
        if (value != null)
            return false;
        FnNode toNode = nodes?[to];
        int depth = toNode == null ? 0 : toNode.Depth;
        // The first statement of a :For, :Try, :Finally or :Select block is run before its frame is pushed.
        if (toNode != null && toNode.PopCount > 0 && toNode.FirstStmt == stmt && (toNode.Flags & FnNodeFlags.nfTypeMask) is FnNodeFlags.ntFor
                or FnNodeFlags.ntTry or FnNodeFlags.ntFinal or FnNodeFlags.ntSel)
            depth--;
        PopFramesTo(si, depth);
        CurrCode = block.Stmts[stmt].GetExecCode().Leader;
        return true;
    }

    private static bool IsOwnerNode(FnNode[] nodes, int owner, int node)
    {
        for (; node >= 0; node = nodes[node].OwnerNode)
            if (node == owner)
                return true;
        return false;
    }

    private static void PopFramesTo(Si si, int depth)
    {
        while (si.SiFrame != null && si.FrameDepth > depth)
            si.PopFrame();
    }

    /// <summary>→ in a defined function: an empty target goes on with the next statement, else its first item is the line; in ⎕ELX it goes to the function the error halted; typed in the session it goes to a suspended function (ResumeFromSession).</summary>
    internal void BranchToLine(Aval target)
    {
        if (target == null)
            throw new ValueError();
        if (!target.IsNum() && target.Nelm > 0)
            throw new DomainError();
        if (Si.Type == SiType.FNELX && target.Nelm > 0)
        {
            // → in ⎕ELX: the function the error halted goes on at the line, without the failed
            // statement's values; the error loop runs it on (RunElx).
            StripSi();
            while (StackIndex > Si.PrevVs)
                PopFree();
            BranchTo(EsAllow.denyPushES, true, target.Pick(0).GetInt(), null);
            xhalt();
        }
        else if (Si.Type != SiType.FNDEF)
            ResumeFromSession(target);
        else if (target.Nelm > 0)
            BranchTo(EsAllow.denyPushES, true, target.Pick(0).GetInt(), null);
    }

    internal void BranchToLine(int line, EsAllow allow)
    {
        BranchTo(allow, true, line, null);
    }

    internal void BranchToStmt(int stmt, EsAllow allow)
    {
        BranchTo(allow, false, stmt, null);
    }

    /// <summary>True when the statement being compiled lies in a :Try whose node pushes a frame (the old form with ⎕ELX).</summary>
    internal bool csTryNodeElxParent()
    {
        FnNode[] nodes = Si.Block.Nodes;
        for (int n = nodes == null ? 0 : nodes[Si.Block.Stmts[Si.CurrStmt].NodeIndex].OwnerNode; n > 0 && (nodes[n].Flags & FnNodeFlags.ntTry) != 0; n = nodes[n].OwnerNode)
            if ((nodes[n].Flags & FnNodeFlags.nfTryHasELX) != 0)
                return true;
        return false;
    }

    /// <summary>The :Catch statement bound to the running statement's node, or 0.</summary>
    internal int CatchStmt()
    {
        FnNode[] nodes = Si.Type is SiType.FNDEF or SiType.FNIMM ? Si.Block.Nodes : null;
        return nodes == null ? 0 : nodes[Si.Block.Stmts[Si.CurrStmt].NodeIndex].CatchStmt;
    }

    /// <summary>An error in a :Try part: kept in ⎕DM, the statement's values dropped, and control goes on at its :Catch.</summary>
    internal void GoToCatch(Exception exception)
    {
        int stmt = CatchStmt();
        // An error an inner :Try's :Catch left uncaught (E203) keeps the ⎕DM of where it happened.
        if (Abend != E.UNCAUGHT)
            RecordException(exception);
        Abend = E.NOERROR;
        AbendException = null;
        ExRunning = true;
        while (StackIndex > Si.PrevVs)
            PopFree();
        Snark = Si.PrevSnark;
        BranchTo(EsAllow.denyPushES, false, stmt, null);
        // A :TryAll statement is its own catch: it goes on at the XCSFALSE after its XCSTRUE, which branches to :EndTryAll.
        if ((Si.Block.Nodes[Si.Block.Stmts[stmt].NodeIndex].Flags & FnNodeFlags.nfTryAll) == 0)
            return;
        if (Si.Block.Stmts[stmt].NextCode == null)
            ParseAndEmit(false, stmt);
        for (Code code = Si.Block.Stmts[stmt].GetExecCode(); code?.StmtIndex == stmt; code = code.NextCode)
            if (code.X == X.XCSTRUE)
                CurrCode = code;
    }
}
