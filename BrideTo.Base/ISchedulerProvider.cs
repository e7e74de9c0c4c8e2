using System;

namespace BrideTo.Base;

/// <summary>
/// Runs work on the host's dispatcher (UI) thread for ⎕CSE.
/// </summary>
public interface ISchedulerProvider
{
    /// <summary>Runs action on the dispatcher thread and returns when it has finished.</summary>
    void DispatcherInvoke(Action action);
}
