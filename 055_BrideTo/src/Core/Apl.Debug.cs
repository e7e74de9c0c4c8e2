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

        internal int[] GetLatentStops(string name) => LatentStops.TryGetValue(name, out int[] stops) ? stops : [];

        internal void SetLatentStops(string name, int[] stops)
        {
            if (stops.Length == 0) LatentStops.Remove(name);
            else LatentStops[name] = stops;
        }

        /// <summary>
        /// The steps the debugger can take in the current state: a suspended function can run on
        /// from its line; the interpreter stops at no line of its own, so no other step is offered.
        /// </summary>
        internal ExStepFlags DebugCanStep() => Si.IsSuspended && Si.Type == SiType.FNDEF ? ExStepFlags.Run : ExStepFlags.None;

        /// <summary>Takes a debugger step that DebugCanStep offers: Run resumes the suspended function at its line.</summary>
        internal void DebugStep(ExStepFlags step, int toSiLevel, int toLineStart, int toLineEnd)
        {
            if (step != ExStepFlags.Run || DebugCanStep() != ExStepFlags.Run)
                throw new DomainError("The debugger cannot take this step now");
            AxResume(ResumeReason.None, Si.CurrLine, null, null);
            Executor.Resume(ResumeReason.None);
        }
    }
}
