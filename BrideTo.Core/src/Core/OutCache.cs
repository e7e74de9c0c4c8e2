using System.Collections.Generic;
using System.Linq;

namespace BrideTo.Core
{
    /// <summary>
    /// Session output not yet handed to the session, in the order written, with the task that wrote
    /// it. Flush hands it over grouped by task; the output of a task that ignores output is dropped.
    /// </summary>
    internal class OutCache
    {
        private readonly List<(AplExecTask Task, AplOutput Output)> Pending = new();

        internal bool IsPending
        {
            get { lock (Pending) return Pending.Count > 0; }
        }

        internal bool IsPendingFor(AplExecTask task)
        {
            lock (Pending) return Pending.Any(p => p.Task == task);
        }

        internal void Add(AplExecTask task, AplOutput output)
        {
            lock (Pending) Pending.Add((task, output));
        }

        internal void Flush(SessToApl sessToApl)
        {
            List<(AplExecTask Task, AplOutput Output)> pending;
            lock (Pending)
            {
                pending = new(Pending);
                Pending.Clear();
            }
            int i = 0;
            while (i < pending.Count)
            {
                AplExecTask task = pending[i].Task;
                int n = 1;
                while (i + n < pending.Count && pending[i + n].Task == task) n++;
                if (task?.IgnoreOnOutput != true)
                    sessToApl?.FireOnOutput(task, pending.Skip(i).Take(n).Select(p => p.Output).ToArray());
                i += n;
            }
        }
    }
}
