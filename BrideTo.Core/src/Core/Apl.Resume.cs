namespace BrideTo.Core;

using BrideTo.Data;

/// <summary>
/// Apl: a defined function stopped by an error, by ⎕STOP, a watchpoint or a debugger step stays
/// suspended for a session that handles suspension (it subscribes SessToApl.OnSuspend); the
/// session's lines then run on top of it until → resumes it at a line, or a naked → or )RESET
/// cuts it back.
/// </summary>
public partial class Apl
{
    /// <summary>
    /// Called once the error or stop of a line run by task has been reported, before its frames
    /// down to baseSi are cut back. A defined function the error or stop (STOP_SI) halted in is
    /// suspended; when the session resumes it at a line, it runs on from there (an error or a
    /// stop there is reported and suspends it again); a debugger step (DebugStep) goes on where a
    /// stop left it, after an error at the line. A reset or a naked branch leaves the frames to
    /// be cut back. ⎕SA may act on an error instead (ApplyStopAction).
    /// </summary>
    internal void SuspendAfterError(AplExecTask task, Si baseSi)
    {
        bool suspended = false;
        ApplyStopAction(baseSi);
        while ((AbendException != null || Abend == E.STOP_SI) && Si != baseSi && Si.Type == SiType.FNDEF
               && !task.WantResultValue && SessToApl?.HasOnSuspend == true)
        {
            suspended = true;
            bool stopped = AbendException == null;
            ResumeReason answer = SessToApl.FireOnSuspend();
            if (answer != ResumeReason.None)
                AxResume(answer, -1, null, null);
            else
                Executor.Suspend();
            if (axResume.nResume != ResumeReason.None || !axResume.nPending)
                break;
            // → line (a debugger step after an error: its line): the values the failed statement
            // left are dropped and the function goes on there. A step, or → at the stopped line,
            // after a stop goes on where the stop left it, so a watchpoint's assignment is not run again.
            axResume.nPending = false;
            if (!stopped || axResume.nData2 == 0 && axResume.nData != Si.CurrLine)
            {
                while (StackIndex > Si.PrevVs)
                    PopFree();
                BranchToLine(axResume.nData, EsAllow.denyPushES);
            }
            axResume.nData2 = 0;
            Interpret(task.Who);
            ExState.CheckOff(ExCheckFlags.Step);
            ExState.StepOff(ExStepFlags.RunEventStopsSuppressed);
            ReportAbend(task);
            ApplyStopAction(baseSi);
        }
        if (suspended)
            EndResume();
    }

    /// <summary>The error of the running line ran ⎕ELX, which took the place of its display.</summary>
    private bool elxShown;

    /// <summary>
    /// The error loop: an error in a defined function runs ⎕ELX, when it is set, in a frame of its
    /// own (FNELX, ⍎⎕ELX in )SI) over the function. A branch there leaves it and goes on in the
    /// function at that line (BranchToLine): true, Interpret runs on. Without one the error stands
    /// and the function is suspended, ⎕ELX having taken the place of its display; an error in
    /// ⎕ELX is the line's error. A suspended function under a session line whose frame its error
    /// left (⎕ERROR on the line) did not fail.
    /// </summary>
    private bool RunElx(Who who)
    {
        if (Si.Type != SiType.FNDEF || Si.IsSuspended || QuadElx.Nelm == 0)
            return false;
        Si fn = Si;
        (Exception error, E abend, string message) = (AbendException, Abend, AbendMessage);
        if (Abend != E.UNCAUGHT)
            QuadDm = Aval.MakeChars(FormDM(true, AbendMessage));
        PushSi(SiType.FNELX, ConStruct.DefineExpr(new Chars(QuadElx.GetString())), SiFlags.SFNORM);
        Interpret(who);
        if (Si == fn && AbendException == null)
            return true;
        if (Si.Type == SiType.FNELX && Si.PrevSi == fn && AbendException == null && Abend != E.STOP_SI)
        {
            StripSi();
            (AbendException, Abend, AbendMessage) = (error, abend, message);
            elxShown = true;
        }
        return false;
    }

    /// <summary>
    /// ⎕SA, the stop action of an error that would suspend a defined function: EXIT leaves the
    /// functions up to the one that localised it, CLEAR clears the workspace and OFF ends the
    /// session, each after the line's frames are cut back; '' (or none) suspends.
    /// </summary>
    private void ApplyStopAction(Si baseSi)
    {
        if (AbendException == null || Si == baseSi || Si.Type != SiType.FNDEF)
            return;
        if (QuadSa == QuadSa.Exit)
            while (QuadSa == QuadSa.Exit && Si != baseSi && Si.Type == SiType.FNDEF)
                StripSi();
        else if (QuadSa is QuadSa.Clear or QuadSa.Off)
        {
            bool off = QuadSa == QuadSa.Off;
            while (Si != baseSi)
                StripSi();
            if (off)
                SessToApl?.FireOnStop(SessionStopFlags.eDoStop);
            else
                Cmds.OnClear();
        }
    }

    /// <summary>
    /// Reports how the line of task halted: an error as ReportError does; a stop in a defined
    /// function shows the function's name and line (F[2]) unless the caller wants the value.
    /// </summary>
    private void ReportAbend(AplExecTask task, bool lineLeft = false)
    {
        // An error no :Catch matched keeps the ⎕DM of the failing statement, caret and all, as
        // does one that left the session line's frame (⎕ERROR on the line, lineLeft); one
        // that ran ⎕ELX is not shown again.
        if (AbendException != null)
            ReportError(task, Abend == E.UNCAUGHT || lineLeft ? QuadDm.GetString() : FormDM(true, AbendMessage), elxShown);
        else if (Abend == E.STOP_SI && Si.Type == SiType.FNDEF && !task.WantResultValue)
            OnOutput(FormatFnLn(false));
    }

    /// <summary>
    /// → typed in the session while a function is suspended right below: a naked → (target null)
    /// or an empty target cuts it back, else it goes on at the target's line. The rest of the
    /// session's line is not run. False when no function is suspended there.
    /// </summary>
    internal bool ResumeFromSession(Aval target)
    {
        if (Si.Type != SiType.FNIMM || Si.PrevSi?.IsSuspended != true)
            return false;
        if (target == null || target.Nelm == 0)
            AxResume(ResumeReason.AXR_NUDE, 1, null, null);
        else
            AxResume(ResumeReason.None, target.Pick(0).GetInt(), target, null);
        Executor.Resume(axResume.nResume);
        xhalt();
        return true;
    }

    /// <summary>
    /// The recorded )RESET of n levels (nData, -1: all) goes on to the next suspended task below;
    /// when it is done, or the resume was another one, the record is cleared and the action of
    /// )WRESET runs.
    /// </summary>
    private void EndResume()
    {
        if (axResume.nResume == ResumeReason.AXR_RESET && axResume.nData != 1)
        {
            for (AplExecTask below = Executor.ActiveTask?.Next; below != null; below = below.Next)
                if (below.IsSuspended)
                {
                    if (axResume.nData > 1)
                        axResume.nData--;
                    Executor.Resume(ResumeReason.AXR_RESET);
                    return;
                }
        }
        bool wasReset = axResume.nResume == ResumeReason.AXR_RESET;
        AxResume(ResumeReason.None, 0, null, null);
        axResume.nPending = false;
        if (wasReset)
        {
            System.Action action = ResetAction;
            ResetAction = null;
            action?.Invoke();
        }
    }
}
