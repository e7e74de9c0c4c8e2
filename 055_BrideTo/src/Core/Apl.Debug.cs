using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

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

        /// <summary>The variable was assigned: its watchpoints test it.</summary>
        internal void CheckWatchpoint(Sym sym)
        {
            if (WatchedNames.ContainsKey(sym.Name))
                throw new NotImplementedException("Stopping at a watchpoint (issue 11)");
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

        /// <summary>The steps the debugger can take in the current state.</summary>
        internal ExStepFlags DebugCanStep() => throw new NotImplementedException("Apl.DebugCanStep (issue 8)");

        /// <summary>Takes a debugger step: into, over, out of a line, or to a line of an SI level.</summary>
        internal void DebugStep(ExStepFlags step, int toSiLevel, int toLineStart, int toLineEnd)
            => throw new NotImplementedException("Apl.DebugStep (issue 8)");
    }
}
