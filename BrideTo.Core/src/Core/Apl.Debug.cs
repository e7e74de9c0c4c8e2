using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// Apl: the debugger's watchpoints, latent stops (⎕STOP set before the function exists) and
    /// stepping.
    /// </summary>
    public partial class Apl
    {
        internal List<Watchpoint> Watchpoints { get; set; }
        private Dictionary<string, List<Watchpoint>> WatchedNames = new();

        /// <summary>Some active watchpoint exists, so assignments are checked.</summary>
        internal bool IsWatching { get; private set; }

        internal Dictionary<string, int[]> LatentStops { get; } = new();
        internal bool HaveLatentStops => LatentStops.Count > 0;
        internal int StptrSeq;

        /// <summary>Takes the active ones of Watchpoints as the ones assignments are checked against.</summary>
        internal void SetWatchpoints()
        {
            WatchedNames = (Watchpoints ?? []).Where(w => w.ActivateWatchpoint)
                .GroupBy(w => w.VariableName).ToDictionary(g => g.Key, g => g.ToList());
            IsWatching = WatchedNames.Count > 0;
        }

        /// <summary>
        /// The variable was assigned: its watchpoints test it, one after the other, each as ⍎ runs
        /// text; the first test whose value is 1 stops execution after the assignment (Watchpoint.Check).
        /// </summary>
        internal void CheckWatchpoint(Sym sym)
        {
            if (WatchedNames.TryGetValue(sym.Name, out List<Watchpoint> watchpoints))
                new Watchpoint.Check(watchpoints, 0, CurrCode).Start(this);
        }

        internal void CheckWatchpoints(Sym[] names)
        {
            foreach (Sym sym in names) CheckWatchpoint(sym);
        }

        internal void CheckWatchpoints(SiFrameForEachItem[] items)
        {
            foreach (SiFrameForEachItem item in items) CheckWatchpoint(item.Name);
        }

        /// <summary>The watchpoints for the session's dialog.</summary>
        internal ObservableCollection<Watchpoint> InternalLoadWatchpoints() => new(Watchpoints ?? []);

        /// <summary>The watchpoints from the session's dialog.</summary>
        internal bool InternalSaveWatchpoints(ObservableCollection<Watchpoint> watchpoints)
        {
            Watchpoints = watchpoints.ToList();
            SetWatchpoints();
            return true;
        }

        /// <summary>
        /// The debug event stops the session sets (SessToApl.DebugSetEventStops), the flag word of
        /// its Event Stops dialog: 0x1 enables them; each context has a bit (0x4 a line run while a
        /// function is suspended, 0x40 a local run, 0x400 a remote client's, 0x4000 a callback) and
        /// the three after it stop before handling an error, before the exit that signals it and
        /// before the branch from an error handler.
        /// </summary>
        internal int EventStops;

        /// <summary>Whether EventStops ask for a stop of this type in the context of the frame si.</summary>
        internal bool IsEventStopSet(Si si, EsType type)
        {
            Si below = si;
            while (below.Type != SiType.FNEOS && !below.IsSuspended && !below.Flags.HasFlag(SiFlags.SFCALLBK))
                below = below.PrevSi;
            int context = below.Flags.HasFlag(SiFlags.SFCALLBK) ? 0x4000 : below.IsSuspended ? 0x4
                : (Executor.ActiveTask?.Who & (Who.WSEngine | Who.Htls)) > 0 ? 0x400 : 0x40;
            int stop = type == EsType.esPreError ? context << 2 : 0;
            // A debugger run with event stops suppressed (DebugStep) stops at none until it ends.
            return stop != 0 && ExState.step != ExStepFlags.RunEventStopsSuppressed && (EventStops & (1 | context | stop)) == (1 | context | stop);
        }

        internal int[] GetLatentStops(string name) => LatentStops.TryGetValue(name, out int[] stops) ? stops : [];

        internal void SetLatentStops(string name, int[] stops)
        {
            if (stops.Length == 0) LatentStops.Remove(name);
            else LatentStops[name] = stops;
        }

        /// <summary>
        /// The steps the debugger can take in the current state: a suspended function can run on,
        /// step to its next statement or line, into the functions it calls, out of itself, run to
        /// a line, or be given its next line. The interpreter does not stop between primitives;
        /// running with event stops suppressed runs as Run does, stopping at no event stop.
        /// </summary>
        internal ExStepFlags DebugCanStep() => Si.IsSuspended && Si.Type == SiType.FNDEF
            ? ExStepFlags.Run | ExStepFlags.RunEventStopsSuppressed | ExStepFlags.StepToNextLine | ExStepFlags.StepToNextStatement
              | ExStepFlags.StepIntoFunction | ExStepFlags.StepOutOfFunction | ExStepFlags.RunToCursor | ExStepFlags.SetNextLine
            : ExStepFlags.None;

        /// <summary>
        /// Takes a debugger step that DebugCanStep offers. SetNextLine moves the suspended function
        /// to line toLineStart of SI level toSiLevel, which must be its own (0); it stays
        /// suspended. The other steps resume it (SuspendAfterError): the run steps unchecked, the
        /// others with ExState's step checks (CheckStep), RunToCursor until the function at SI
        /// level toSiLevel reaches a line from toLineStart to toLineEnd.
        /// </summary>
        internal void DebugStep(ExStepFlags step, int toSiLevel, int toLineStart, int toLineEnd)
        {
            if (step == ExStepFlags.None || (DebugCanStep() & step) != step)
                throw new DomainError("The debugger cannot take this step now");
            // The frame at SI level toSiLevel, counted from the top as SiBuilder.GetSiLevel counts.
            Si at = Si;
            for (int level = toSiLevel; level > 0 && at.Type != SiType.FNEOS; level--)
                at = at.PrevSi;
            if (step is ExStepFlags.SetNextLine or ExStepFlags.RunToCursor && (at.Type != SiType.FNDEF || step == ExStepFlags.SetNextLine && at != Si))
                throw new DomainError("The debugger cannot take this step at this SI level");
            if (step == ExStepFlags.SetNextLine)
            {
                while (StackIndex > Si.PrevVs)
                    PopFree();
                BranchToLine(toLineStart, EsAllow.denyPushES);
                // A ⎕STOP on that line lets the function go on when it resumes there.
                if (CurrCode.NextCode?.X == X.XSTOP)
                    Si.StoppedAt = CurrCode.StmtIndex;
                return;
            }
            ExState.step = step;
            ExState.IsRun = step is ExStepFlags.Run or ExStepFlags.RunEventStopsSuppressed or ExStepFlags.RunToCursor;
            ExState.stepfrom.siDepth = Si.Depth;
            ExState.runto = new ExState.RunTo { siDepth = at.Depth, line0 = toLineStart, line1 = toLineEnd };
            if (step is not (ExStepFlags.Run or ExStepFlags.RunEventStopsSuppressed))
                ExState.CheckOn(ExCheckFlags.Step);
            AxResume(ResumeReason.None, Si.CurrLine, null, null);
            // Not a → line: after a stop the function goes on where it stopped.
            axResume.nData2 = 1;
            Executor.Resume(ResumeReason.None);
        }

        /// <summary>
        /// Called between codes while a debugger step runs (ExState.check): when the code that
        /// comes next begins a statement of a defined function where the step ends, the
        /// interpreter stops before it as ⎕STOP stops a line (STOP_SI) and the checks end. Seen
        /// from the step's frame (stepfrom.siDepth): StepToNextStatement ends at a statement of
        /// that frame or a caller, StepToNextLine at the first statement of a line there,
        /// StepIntoFunction at the first statement of a line in any function (so a called one's
        /// first line), StepOutOfFunction at a statement of a caller. RunToCursor ends at its lines
        /// in the frame at runto.siDepth and, once that frame has returned, runs on unchecked.
        /// </summary>
        internal void CheckStep()
        {
            Si si = Si;
            Code next = CurrCode.NextCode;
            Code.XStmt[] stmts = si.Block?.Stmts;
            // A statement compiled on its first run (XStmt) goes on at its new code: no start of another.
            if (si.Type != SiType.FNDEF || next == null || next.StmtIndex >= stmts.Length || next != stmts[next.StmtIndex].GetExecCode()
                || CurrCode == stmts[next.StmtIndex])
                return;
            ExState ex = ExState;
            int line = si.Block.StmtToLine(next.StmtIndex);
            bool atLine = stmts[next.StmtIndex].LineNo >= 0;
            bool ends = ex.step switch
            {
                ExStepFlags.StepToNextStatement => si.Depth <= ex.stepfrom.siDepth,
                ExStepFlags.StepToNextLine => si.Depth <= ex.stepfrom.siDepth && atLine,
                ExStepFlags.StepIntoFunction => atLine,
                ExStepFlags.StepOutOfFunction => si.Depth < ex.stepfrom.siDepth,
                _ => si.Depth == ex.runto.siDepth && line >= ex.runto.line0 && line <= ex.runto.line1,
            };
            if (ends || ex.step == ExStepFlags.RunToCursor && si.Depth < ex.runto.siDepth)
                ex.CheckOff(ExCheckFlags.Step);
            if (!ends)
                return;
            Abend = E.STOP_SI;
            // As at a ⎕STOP: the statement runs when the function goes on, and a stop there lets it.
            if (next.X == X.XSTOP)
                si.StoppedAt = next.StmtIndex;
            CurrCode = next.Leader;
            ExRunning = false;
        }
    }
}
