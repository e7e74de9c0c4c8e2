using System.Threading;

namespace BrideTo.Core
{
    /// <summary>
    /// A thread of the interpreter (the execution thread and the session-mode thread of Executor).
    /// It is a background thread, so it does not keep the process alive.
    /// </summary>
    internal class AplTask
    {
        internal Thread Thread { get; }

        internal AplTask(ThreadStart start)
        {
            Thread = new Thread(start) { IsBackground = true };
        }

        internal string Name
        {
            get => Thread.Name;
            set => Thread.Name = value;
        }

        internal void Start() => Thread.Start();
    }
}
