/*
 * Runs the interpreter's queued execution tasks on one dedicated thread, with a second thread that
 * reports session-mode changes. Callers build tasks and hand them to QueueTask, which links them
 * into the PendingTask queue by kind. The run thread wakes on RunEvent, and ExecPending moves the
 * queue head onto the ActiveTask stack, runs its action, then pops it and sets the session mode
 * from what remains. A task that must wait or is suspended blocks inside WaitCore, which keeps
 * running newly pending tasks nested on the same thread until EndWait or Resume clears its waiting
 * state. The queue, the stack and task flags are mostly changed under the SyncApl lock, and
 * ExitEvent stops both threads.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BrideTo.Data;
using BrideTo.Base;
using BrideTo.Core;
using BrideTo.Files;
using Microsoft.VisualBasic;


namespace BrideTo.Core
{
    internal class Executor
    {
        private readonly Apl Apl;
        /// <summary>
        /// The lock shared with the Apl instance; the queue, the stack and most task flags are read
        /// and changed under it.
        /// </summary>
        private readonly object SyncApl;
        /// <summary>
        /// Set by Resume and returned by Suspend once its WaitCore loop returns.
        /// </summary>
        private ResumeReason ResumeReason;
        private AplTask ModeTask;

        /// <summary>
        /// Top of the stack of running tasks: each task's Next points to the task it interrupted,
        /// so nested tasks run above a waiting or suspended one on the same thread.
        /// </summary>
        public AplExecTask ActiveTask { get; private set; }

        public AplExecTask TopTask
        {
            get
            {
                // Walks down past immediate tasks that are not pauses, yielding the first pause or
                // non-immediate task, or null if there is none.
                AplExecTask task = Apl.Executor.ActiveTask;
                while (task != null && task.IsImmediate && !task.IsPause) task = task.Next;
                return task;
            }
        }
        /// <summary>
        /// Queue of tasks not yet started, linked through Next; ExecPending always takes the head.
        /// </summary>
        public AplExecTask PendingTask = null;
        internal AplTask RunTask;
        /// <summary>
        /// Manual-reset, so once set it stays set and both the run thread and the mode thread see
        /// it and exit.
        /// </summary>
        internal ManualResetEventSlim ExitEvent = new ManualResetEventSlim(false);
        /// <summary>
        /// Wakes the run thread, or a task blocked in WaitCore, when a pending task can run or a
        /// waiting task's state changed.
        /// </summary>
        internal ManualResetEventSlim RunEvent = new ManualResetEventSlim(false);
        /// <summary>
        /// Auto-reset: each set releases exactly one ModeProc wait.
        /// </summary>
        private AutoResetEvent SessionModeEvent = new AutoResetEvent(false);
        internal SessionMode SessionMode = SessionMode.Ready;
        /// <summary>
        /// Exit is at index 0, so when both events are set WaitAny reports exit first.
        /// </summary>
        private WaitHandle[] Events_Exit_Run;
        /// <summary>
        /// Keeps DoGiveDL from queueing a second give task until StartGive clears it.
        /// </summary>
        private bool GivePending = false;
        private int GiveRunning = 0;
        /// <summary>
        /// Volatile because the run thread sets it and EnsureThreads reads it on a caller's thread.
        /// </summary>
        private volatile bool RunFaulted = false;

        internal Executor(Apl apl)
        {
            Apl = apl;
            SyncApl = apl.SyncApl;
            ResumeReason = ResumeReason.None;
            Events_Exit_Run = new WaitHandle[] { ExitEvent.WaitHandle, RunEvent.WaitHandle };
        }

        /// <summary>
        /// Body of the run thread: it runs pending tasks each time RunEvent is set, until ExitEvent
        /// is set or an exception escapes.
        /// </summary>
        private void Run()
        {
            // Poll interval in milliseconds; a timeout only loops back to wait again.
            const int ticksPending = 500;
            try
            {
                while(true) switch(WaitHandle.WaitAny(Events_Exit_Run, ticksPending)) {
                    case 0:
                        OnExit();
                        return;
                    case 1:
                        // Reset before running, so a RunEvent set while ExecPending runs is kept
                        // for the next pass instead of being lost.
                        RunEvent.Reset();
                        ExecPending();
                        break;
                    case WaitHandle.WaitTimeout:
                        break;
                    default:
                        throw new SystemError("Executor.Run unexpected wait result");
                }
            }
            catch (Exception exc)
            {
                // Marks the fault so EnsureThreads resets ExitEvent before starting a new run
                // thread.
                RunFaulted = true;
                Apl.ShowMessage($"Executor.Run unhandled exception:\r\n{exc}", true);
            }
            finally
            {
                // Setting ExitEvent also ends ModeProc; clearing RunTask lets EnsureThreads see
                // that no run thread is alive.
                ExitEvent?.Set();
                RunTask = null;
            }
        }

        /// <summary>
        /// Links a new task into PendingTask by kind, then may wake the run thread and makes sure
        /// the threads are started; canRunPending is passed on as forceGive.
        /// </summary>
        internal void QueueTask(AplExecTask task, bool canRunPending = false)
        {
            Log.Assert(task.Next == null, "Executor.QueueTask expected task.Next == null");
            Log.Assert(task.IsPending || task.IsLoading, "Executor.QueueTask expected task.IsPending == true");
            lock(SyncApl)
            {
                // A callback that arrives while the top task is suspended (and is not a give, load
                // or session task) is marked done, so ExecPending skips its action but still
                // starts and ends it.
                if (task.IsCallback && !task.IsGiveTask && (TopTask?.IsSuspended ?? false) && !task.IsLoading && task.Who != Who.Session) task.IsDone = true;
                // A pause is pointless with no non-immediate task on the stack, or when a pause
                // already sits among the leading immediate pending tasks; in both cases it
                // completes at once without being queued.
                if (task.IsPause)
                {
                    AplExecTask at = ActiveTask;
                    while (at != null && at.IsImmediate == true) at = at.Next;
                    if (at == null) {
                        task.DoneEvent.Set();
                        return;
                    }
                    // Otherwise the pause goes right after the leading immediate tasks, e.g.
                    // pending I1->I2->N1 becomes I1->I2->P->N1.
                    AplExecTask prev = null;
                    AplExecTask p = PendingTask;
                    while (p != null && p.IsImmediate == true) 
                    {
                        if (p.IsPause) {
                            task.DoneEvent.Set();
                            return;
                        }
                        prev = p;
                        p = p.Next;
                    }
                    if (prev != null) {
                        Debug.Assert(prev.Next == p, "Executor.QueueTask expected prev.Next == pend");
                        prev.Next = task;
                        task.Next = p;
                    } else {
                        Debug.Assert(p == PendingTask, "Executor.QueueTask expected pend == PendingTask");
                        task.Next = PendingTask;
                        PendingTask = task;
                    }
                }
                else if (!(task.IsImmediate || task.IsLoading) && task.Who != Who.Inject)
                {
                    // A step-Quad task jumps to the head of the queue and is offered with
                    // forceGive, so it can run even when the active task is not in give mode.
                    if (task.Step.HasFlag(ExStepFlags.Quad))
                    {
                        // Sharing the active task's context marks both fired flags on the new
                        // task.
                        if (ActiveTask.Context == task.Context) task.FiredOnTaskStart = task.FiredOnTaskEnd = true;
                        task.Next = PendingTask;
                        PendingTask = task;

                        OnPending(true);
                        EnsureThreads();
                        return;
                    }
                    else if (PendingTask == null) PendingTask = task;
                    else
                    {
                        // Ordinary tasks are appended at the tail, so they run in arrival order.
                        AplExecTask last = PendingTask;
                        while (last.Next != null) last = last.Next;
                        last.Next = task;
                    }
                }
                else
                {
                    // Immediate, loading and inject tasks are pushed at the head, so they run
                    // next, the latest first.
                    task.Next = PendingTask;
                    PendingTask = task;
                }
                OnPending(canRunPending);
                EnsureThreads();
            }
        }

        internal void DoGiveDL()
        {
            // GivePending stays true from here until StartGive runs, so repeated calls queue only
            // one give task.
            if (GivePending) return;
            AplExecTask task = new AplExecTask(Apl, GiveMode.DL);
            GivePending = true;
            // Queued with forceGive so it can start even while the active task is not in give
            // mode; the caller then waits on it.
            QueueTask(task, true);
            task.Wait();
        }

        internal void StartGive()
        {
            // GiveRunning counts nested gives; EndGive decrements it.
            ++GiveRunning;
            GivePending = false;
            Apl.DoGive();
        }

        internal void EndGive()
        {
            --GiveRunning;
        }

        internal bool IsPending => PendingTask != null;

        internal bool IsNotImm()
        {
            lock (SyncApl)
            {
                // True when a non-immediate task is running (not suspended) or any pending task is
                // not immediate.
                if (ActiveTask != null && ActiveTask.SuspendedSi == null && !ActiveTask.IsImmediate) return true;
                for (AplExecTask pend = PendingTask; pend != null; pend = pend.Next)
                    if (!pend.IsImmediate) return true;
            }
            return false;
        }

        /// <summary>
        /// Runs on the run thread: pushes the head of PendingTask onto the stack, runs its action,
        /// pops it, then either wakes the loop for the next pending task or sets the session mode
        /// from the task now on top.
        /// </summary>
        internal void ExecPending(bool wasWaiting = false, bool forceGive=false)
        {
            Log.Assert(RunTask?.Thread == Thread.CurrentThread, "Executor.ExecPending expected RunTask.Thread == Thread.CurrentThread");
            AplExecTask task;
            bool notImmediate = true;
            bool callClean; //call A32.ReleaseRootFrame
            bool setDebugging = false;
            SessionMode setSessionMode;
            bool canRunPending;
            AplExecTask saveActiveTask;

            lock (SyncApl)
            {
                Log.Assert(ActiveTask?.IsPending != true, "Executor.ActivatePending expected ActiveTask.IsPending != true");
                // forceGive, or a step-Quad head, lets the head run even when the active task is
                // not in give mode.
                canRunPending = PendingTask != null && (forceGive || PendingTask.Step.HasFlag(ExStepFlags.Quad));
                if (!CanRunPending(canRunPending, wasWaiting)) return;
                // Push: with Active=A and Pending=B->C the result is Active=B->A and Pending=C.
                saveActiveTask = ActiveTask;
                ActiveTask = PendingTask;
                PendingTask = PendingTask.Next;
                ActiveTask.Next = saveActiveTask;
            }
            task = ActiveTask;
            task.IsPending = false;

            // Pause and Now tasks lose their immediate flag here and are treated as normal; other
            // immediate tasks run with callbacks off and without switching the mode to Running.
            if (task.IsImmediate) {
                if (task.IsPause || task.IsNow) task.IsImmediate = false;
                else notImmediate = false;
            }
            // Cancelling the token clears ExRunning and flags the async call as cancelled.
            if (task.cancellationToken.CanBeCanceled)
                task.cancellationToken.Register(() => { lock (SyncApl) { Apl.callAsyncCancelled = true; Apl.ExRunning = false; } });
            // Releasing the root frame applies only to an outermost normal task, one with nothing
            // below it on the stack, that is not a callback.
            callClean = notImmediate && task.Next == null && !task.IsCallback;

            Apl.OnTaskStart(task);
            if (notImmediate && !task.IsGiveTask) UpdateSessionMode(SessionMode.Running);

            // A task already marked done skips its action but still goes through start, end and
            // pop.
            if (!task.IsDone)
            {
                bool saveEnableCallbacks = Apl.EnableCallbacks;
                try
                {
                    // Callbacks are enabled only during a non-immediate task; the old value is
                    // restored because tasks nest.
                    Apl.EnableCallbacks = notImmediate;
                    task.Action();
                }
                catch (Exception exc)
                {
                    // Failures become the task's error value instead of ending the run thread; an
                    // AplError keeps just its message, others keep the full exception text.
                    task.ValueIsError = true;
                    if (exc is AplError) Aval.Replace(ref task.Value, new Aval(exc.Message));
                    else Aval.Replace(ref task.Value, new Aval($"Unhandled exception: {exc}"));
                }
                finally
                {
                    Apl.EnableCallbacks = saveEnableCallbacks;
                }
            }

            // Skipped when A32 is not running or is damaged; any failure here is ignored so the
            // task still ends and pops.
            if (callClean && Apl.IsA32Running && !Apl.IsA32Damaged)
            {
                try
                {
                    Apl.A32.ReleaseRootFrame();
                }
                catch { }
            }

            Apl.OnTaskEnd(task);
            setSessionMode = SessionMode;
            lock (SyncApl)
            {
                Log.Assert(task == ActiveTask, "Executor.ExecPending expected task == ActiveTask");
                ActiveTask = ActiveTask.Next;
                // The interrupted task below continues: a pending resume reason halts it through
                // xhalt, otherwise it is marked running again.
                if (ActiveTask != null && !ActiveTask.IsSuspended) {
                    if (Apl.axResume.nResume != ResumeReason.None) Apl.xhalt();
                    else {
                        Apl.ExRunning = true;
                        Apl.ExPending = false;
                        setDebugging = true;
                        setSessionMode = SessionMode.Running;
                    }
                } else {
                    // With nothing running below, a runnable pending task is started by waking the
                    // loop, and the mode is left for that task to set.
                    if (IsPending && OnPending(false)) return;
                    if (ActiveTask != null && ActiveTask.IsSuspended) {
                        setDebugging = notImmediate;
                        setSessionMode = SessionMode.Suspended;
                    } else {
                        Apl.ExRunning = Apl.ExPending = false;
                        setDebugging = true;
                        setSessionMode = SessionMode.Ready;
                    }
                }
            }
            // The mode is not changed while an immediate task that is not a pause is on top.
            if (setDebugging && (ActiveTask == null || ActiveTask.IsImmediate == false || ActiveTask.IsPause == true)) UpdateSessionMode(setSessionMode);
        }

        /// <summary>
        /// Under the lock, signals the run loop if the head may run now, setting ExPending and
        /// clearing ExRunning; returns whether it did.
        /// </summary>
        private bool OnPending(bool forceGive = false)
        {
            lock (SyncApl)
            {
                if (CanRunPending(forceGive)) {
                    Apl.ExPending = true;
                    Apl.ExRunning = false;
                    RunEvent.Set();
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Decides whether the head of PendingTask may run over the current ActiveTask; the checks
        /// are ordered and the first one that applies wins.
        /// </summary>
        private bool CanRunPending(bool forceGive = false, bool wasWaiting = false)
        {
            if (PendingTask == null) return false;
            if (ActiveTask == null) return true;
            // A callback while callbacks are disabled (and not Now) runs only if already done,
            // that is, only to be discarded.
            if (PendingTask.IsCallback && !Apl.EnableCallbacks && !PendingTask.IsNow) return PendingTask.IsDone;
            // Over a waiting task, a suspended task lets anything run; otherwise the pending
            // task's Who must be in the waiter's WhoCanRunWhileWaiting mask.
            if (ActiveTask.IsWaiting || wasWaiting) {
                if (ActiveTask.IsSuspended) return true;
                if ((ActiveTask.WhoCanRunWhileWaiting & PendingTask.Who) != 0) return true;
            }
            // e.g. an ordinary pending task over an active task with GiveMode None and no
            // forceGive waits; a Now or immediate pending task gets past this check.
            if (!PendingTask.IsNow && ActiveTask.GiveMode == GiveMode.None && !forceGive && !PendingTask.IsImmediate) return false;
            // An immediate active task that is not Now blocks everything the checks above did not
            // already admit.
            if (ActiveTask.IsImmediate && !ActiveTask.IsNow) return false;
            return true;
        }

        /// <summary>
        /// give &gt; 0 turns Quad give on with that rate, 0 turns it off and still forces a give,
        /// -1 turns it off without one; anything lower is a DomainError.
        /// </summary>
        internal void QuadGive(int give)
        {
            bool forceGive = false;
            int give0;
            lock (SyncApl)
            {
                give0 = ActiveTask.GiveRate;
                if (give >= 0) {
                    if (give > 0) {
                        ActiveTask.GiveMode |= GiveMode.Quad;
                        ActiveTask.GiveRate = ActiveTask.GiveCount = give;
                    } else {
                        ActiveTask.GiveMode &= ~GiveMode.Quad;
                        ActiveTask.GiveRate = ActiveTask.GiveCount = 0;
                    }
                    forceGive = true;
                } else if (give == -1) {
                    ActiveTask.GiveMode &= ~GiveMode.Quad;
                    ActiveTask.GiveRate = ActiveTask.GiveCount = 0;
                } else {
                    throw new DomainError("");
                }
            }
            // e.g. give=5 from rate 0 sets rate and count to 5, sets ExChanged, clears ExRunning
            // and then calls DoGive.
            if (ActiveTask.GiveRate != give0) {
                Apl.ExChanged = true;
                Apl.ExRunning = false;
            }
            if (forceGive) Apl.DoGive();
        }
        //-------------------------------------------------------------------------
        private void ModeProc()
        {
            // Index 0 is exit, 1 a mode change and 2 a request to resend the input buffer.
            WaitHandle[] HandlesMode = new WaitHandle[] { ExitEvent.WaitHandle, SessionModeEvent, Apl.ResendInbufBufferEvent.WaitHandle };
            // Back-off for retries: the first retry waits 0 ms, then Math.Max gives 100, 101, 102
            // and so on.
            const int ticksPendingMin = 100;
            const int ticksPendingInc = 1;

            bool isLocked = false;
            try
            {
                int waitTimeout = 0;
                while (true) switch (WaitHandle.WaitAny(HandlesMode))
                    {
                        case 0:
                            OnExit();
                            return;
                        case 1:
                            waitTimeout = 0;
                            // A Ready mode is reported only once the input buffer can be sent or
                            // is locked; otherwise the resend event is set so case 2 retries.
                            if ((SessionMode != SessionMode.Ready) || Apl.CanSendInbufBuffer(out isLocked) || isLocked) {
                                Apl.ResendInbufBufferEvent.Reset();
                                Apl.SessToApl?.FireSessionModeChanged(SessionMode);
                            } else Apl.ResendInbufBufferEvent.Set();
                            break;
                        case 2:
                            if (Apl.CanSendInbufBuffer(out isLocked)) {
                                waitTimeout = 0;
                                // Wait(0) only tests the event, so a resend request is reported
                                // once and not again until the event is set again.
                                if (Apl.ResendInbufBufferEvent.Wait(0)) {
                                    Apl.ResendInbufBufferEvent.Reset();
                                    Apl.SessToApl?.FireSessionModeChanged(SessionMode);
                                }
                            } else if (isLocked) {
                                waitTimeout = 0;
                                Apl.ResendInbufBufferEvent.Reset();
                                Apl.SessToApl?.FireSessionModeChanged(SessionMode);
                            } else {
                                // Waiting on ExitEvent doubles as a sleep that ends early on exit;
                                // the next WaitAny then sees exit at index 0.
                                ExitEvent.Wait(waitTimeout);
                                waitTimeout = Math.Max(ticksPendingMin, waitTimeout + ticksPendingInc);
                            }
                            break;
                        case WaitHandle.WaitTimeout:
                            break;
                        default:
                            throw new SystemError("Executor.ModeProc unexpected wait result");
                    }
            }
            catch (Exception)
            {
                // Any exception ends the mode thread quietly; the finally clears ModeTask so
                // EnsureThreads can start a new one.
                return;
            }
            finally
            {
                ModeTask = null;
            }
        }

        private void OnExit()
        {
            lock (SyncApl)
            {

            }
        }

        /// <summary>
        /// Blocks the run thread while the top task waits or is suspended, running newly pending
        /// tasks nested on this thread, and returns when the waiting task is released; an exit
        /// request throws AplStopException to unwind it.
        /// </summary>
        private void WaitCore()
        {
            // Polls every 1000 ms for a waiting task, otherwise with a 0 ms timeout.
            int waitLimit = (ActiveTask?.IsWaiting ?? false) ? 1000 : 0;
            int waitResult;
            while (true) switch (waitResult = WaitHandle.WaitAny(Events_Exit_Run, waitLimit))
            {
                    case 0:
                        throw new AplStopException();
                    case 1:
                    case WaitHandle.WaitTimeout:
                        lock(SyncApl)
                        {
                            if (1 == waitResult) {
                                RunEvent.Reset();
                                // After a RunEvent the poll drops to 10 ms; each timeout adds 10
                                // up to 1000, e.g. 10, 20, 30, … 1000.
                                waitLimit = 10;
                            }
                            else if (waitLimit < 1000) waitLimit = Math.Min(1000, waitLimit + 10);
                            // Damage to A32 noted elsewhere is applied to the tasks here, on the
                            // run thread.
                            if (Apl.IsA32DamagePending) Apl.InflictA32DamageOnTasks();
                            if (ActiveTask != null && ActiveTask.IsWaiting)
                            {
                                // A reset or do-input resume reason cancels the waited-on work
                                // through the task's CancelAction.
                                switch(Apl.axResume.nResume)
                                {
                                    case ResumeReason.AXR_RESET:
                                    case ResumeReason.TK_AXR_DOINPUT:
                                    case ResumeReason.TK_AXR_RESET:
                                        if (ActiveTask.CancelAction != null) ActiveTask.CancelAction();
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else if (ActiveTask != null && !ActiveTask.IsWaiting)
                            {
                                // Once the top task is no longer waiting, the wait is over; a
                                // pending resume reason is acted on by xhalt before returning to
                                // the waiter.
                                if (Apl.axResume.nResume != ResumeReason.None) Apl.xhalt();
                                return;
                            }
                        }
                        if (PendingTask != null)
                        {
                            // Work found pending on a timeout instead of through RunEvent is
                            // logged and the poll is shortened to 10 ms.
                            if(1 != waitResult)
                            {
                                waitLimit = 10;
                                Debug.WriteLine($"***WARNING*** Executor.WaitCore found PendingTask={PendingTask} without ReadyEvent; Setting waitLimit={waitLimit}");
                            }
                            // wasWaiting lets the waiting-task rules of CanRunPending admit the
                            // pending task.
                            ExecPending(true);
                        }
                        // A loaded task that is not suspended needs no more waiting.
                        if (ActiveTask.IsLoaded == true && !ActiveTask.IsSuspended) return;
                        break;
                    default:
                        Log.Assert(false, "Executor.WaitCore unexpected wait result");
                        break;
                }
        }

        /// <summary>
        /// True only on the run thread.
        /// </summary>
        internal bool IsRunThread()
        {
            return Thread.CurrentThread == RunTask?.Thread;
        }

        /// <summary>
        /// Suspends the top task with the current frame, either hands control to a queued SiLoad
        /// task or reports the Suspended mode, then waits in WaitCore until Resume releases it and
        /// returns the reason Resume gave.
        /// </summary>
        internal ResumeReason Suspend()
        {
            Apl.OnSuspendEvent?.Set();
            AplExecTask task = null;
            bool isLoading = false;
            lock (SyncApl)
            {
                task = ActiveTask;
                Log.Assert(task != null, "Executor.Suspend expected ActiveTasks != null");
                Log.Assert(Thread.CurrentThread == RunTask?.Thread, "Executor.Suspend expected Thread.CurrentThread == RunTask.Thread");
                Log.Assert(Apl.ExRunning == false, "Executor.Suspend expected ExRunning == false");
                // A loading task may already be marked suspended, so the checks that it is not are
                // skipped for it.
                if (task.IsLoading)
                    isLoading = true;
                else {
                    Log.Assert(task.IsSuspended != true, "Executor.Suspend expected task.IsSuspended != true");
                    Log.Assert(Apl.Si.IsSuspended == false, "Executor.Suspend expected Apl.Si.IsSuspended == false");
                    Log.Assert(task.SuspendedSi == null, "Executor.Suspend expected task.SuspendedSi == null");
                }
                // The frame and the task are both marked, and the frame is saved so Resume can
                // clear it.
                Apl.Si.IsSuspended = true;
                task.IsSuspended = true;
                task.SuspendedSi = Apl.Si;

                task.IsWaiting = true;

                Apl.DebugState.Reset();
                // With SiLoad set, its task is patched and queued to run next; otherwise a pending
                // load is finished with the frame flagged SFSUSP, and the mode becomes Suspended.
                if (Apl.SiLoad != null) {
                    Apl.SiLoad.SiTask.Patch(Apl);
                    QueueTask(Apl.SiLoad.SiTask);
                } else {
                    if (isLoading && Apl.FinishLoad != null)
                    {
                        Apl.Si.Flags |= SiFlags.SFSUSP;
                        Apl.FinishLoad();
                    }
                    UpdateSessionMode(SessionMode.Suspended);
                }
                RunEvent.Reset();
            } // lock(SyncApl)
            // With no session, or when a result value is wanted and no listen URL is set, nobody
            // can resume: the ⎕DM text becomes the task's error value, is raised, and AXR_ERROR is
            // returned.
            if (Apl.IsConvertWs) { }
            else if (Apl.SessToApl == null || (ActiveTask.WantResultValue && Apl.aplSysState.HtlListenUrl.Length == 0))
            {
                task.ValueIsError = true;
                task.Value = Aval.MakeChars(Apl.QuadDm.GetString(), true);
                Apl.Push(Apl.QuadDm);
                Quad.ErrorOrThrow(Apl, Apl.QuadDm, true, false);
                return ResumeReason.AXR_ERROR;
            }
            UpdateEnableMessages();
            WaitCore();
            lock(SyncApl) { Apl.DebugState.Reset(); }
            // Reports Running, because the task continues after being resumed.
            UpdateSessionMode(true, false);
            return ResumeReason;
        }

        /// <summary>
        /// Releases only the topmost suspended task on the stack: clears the task's and its frame's
        /// suspended state, reports Running and wakes the run thread; the reason is kept for
        /// Suspend to return.
        /// </summary>
        internal void Resume(ResumeReason nResume)
        {
            lock (SyncApl)
            {
                ResumeReason = nResume;
                for (AplExecTask task = ActiveTask; task != null; task = task.Next)
                    if (task.IsSuspended)
                    {
                        Log.Assert(task.SuspendedSi != null, "Executor.Resume expected task.SuspendedSi != null");
                        Log.Assert(task.SuspendedSi.IsSuspended == true, "Executor.Resume expected task.SuspendedSi.IsSuspended == true");
                        task.SuspendedSi.IsSuspended = false;
                        task.SuspendedSi = null;
                        task.IsSuspended = false;
                        task.IsWaiting = false;
                        UpdateSessionMode(SessionMode.Running);
                        RunEvent.Set();
                        return;
                    }
            }
        }

        /// <summary>
        /// Waits for a loading task to be resumed and returns the resume reason; only a reset, nude
        /// or error reason is accepted, and any other reason prints a sequence error and suspends
        /// again.
        /// </summary>
        internal ResumeReason ResumeWait()
        {
            AplExecTask task;
            lock (SyncApl)
            {
                Log.Assert(RunTask.Thread == Thread.CurrentThread, "Executor.ResumeWait expected RunTask.Thread == Thread.CurrentThread");
                Log.Assert(ActiveTask != null, "Executor.ResumeWait expected ActiveTask != null");
                ActiveTask.IsWaiting = true;
                RunEvent.Reset();
                task = ActiveTask;
            }
            // With SiLoad set, its task is queued and run nested through WaitCore; otherwise the
            // load is finished and the task suspended.
            Log.Assert(task.IsLoading, "Executor.ResumeWait expected task.IsLoading == true");
            if (Apl.SiLoad != null) {
                Apl.SiLoad.SiTask.Patch(Apl);
                QueueTask(Apl.SiLoad.SiTask);
                RunEvent.Set();
                WaitCore();
            } else {
                if (Apl.FinishLoad != null)
                    Apl.FinishLoad();
                Si si = Apl.Si;
                Apl.axResume.nResume = Suspend();
                // A changed current frame means the suspension was ended from elsewhere; a
                // wait-output frame on top is stripped before returning.
                if (si != Apl.Si) {
                    if (Apl.Si.Type == SiType.FNWOUT) Apl.StripSi();
                    return Apl.axResume.nResume;
                }
            }
            while (true) {
                lock (SyncApl) { Apl.DebugState.Reset(); }
                UpdateSessionMode(false, false);
                // The test is true when the reason is AXR_RESET, AXR_NUDE or AXR_ERROR.
                if (!(Apl.axResume.nResume != ResumeReason.AXR_RESET && Apl.axResume.nResume != ResumeReason.AXR_NUDE) || Apl.axResume.nResume == ResumeReason.AXR_ERROR) {
                    if (Apl.Si.Type == SiType.FNWOUT) Apl.StripSi();
                    return Apl.axResume.nResume;
                } else {
                    // e.g. a resume with any other reason clears the run flags, prints the
                    // sequence error, and the loop tests the next reason from a new Suspend.
                    Apl.ExChanged = Apl.ExRunning = Apl.ExPending = false;
                    Apl.OnOutput(Apl.FormDM(true, "SEQUENCE ERROR: Cannot resume this operation in reloaded workspace"));
                    Si si = Apl.Si;
                    Apl.axResume.nResume = Suspend();
                    if (si != Apl.Si) {
                        if (Apl.Si.Type == SiType.FNWOUT) Apl.StripSi();
                        return Apl.axResume.nResume;
                    } else if (!(Apl.axResume.nResume != ResumeReason.AXR_RESET && Apl.axResume.nResume != ResumeReason.AXR_NUDE) || Apl.axResume.nResume == ResumeReason.AXR_ERROR) {
                        if (Apl.Si.Type == SiType.FNWOUT) Apl.StripSi();
                        return Apl.axResume.nResume;
                    }
                }
            }
        }
        /// <summary>
        /// Marks the top task waiting, starts the work through waitAction, runs nested tasks in
        /// WaitCore until EndWait supplies the result, then returns it or throws GenericError with
        /// its text.
        /// </summary>
        internal Aval BeginWait(Who whoIsBeingWaitedOn, Who whoCanRunWhileWaiting, Action waitAction, Action cancelAction)
        {
            Log.Assert(RunTask.Thread == Thread.CurrentThread, "Executor.Wait expected RunTask.Thread == Thread.CurrentThread");
            // change task to waiting...
            bool doReset = false;
            Action saveCancelAction = null;
            AplExecTask task=null;
            try
            {
                lock (SyncApl)
                {
                    task = ActiveTask;
                    Log.Assert(task != null, "Executor.Wait expected ActiveTask != null");
                    // A task already waiting is an error unless it is sending or a workspace load
                    // is in progress; a sending task is not marked waiting.
                    if (task.IsWaiting)
                    {
                        if (task.IsSending) { }
                        else if (Apl.IsLoading == false) throw new SystemError("Executor.Wait expected ActiveTask.IsWaiting == false");
                    } else
                    {
                        if (task.IsSending) { }
                        else task.IsWaiting = true;
                    }
                    task.WhoIsBeingWaitedOn = whoIsBeingWaitedOn;
                    // The base copy of the mask is kept with the working mask.
                    task.WhoCanRunWhileWaiting = task.WhoCanRunWhileWaitingBase = whoCanRunWhileWaiting;
                    // The previous CancelAction is saved and doReset set, so the finally restores
                    // it only if it was swapped.
                    saveCancelAction = task.CancelAction;
                    doReset = true;
                    task.CancelAction = cancelAction;
                }
                // call function to start asynch work
                waitAction();
                // Returns once EndWait (or a cancel) has cleared IsWaiting.
                WaitCore();   // back where original task was running
                Aval value;
                bool isError;
                lock (SyncApl)
                {
                    Log.Assert(ActiveTask == task, "Executor.WaitCore resumed with ActiveTasks != task");
                    Log.Assert(task.IsWaiting == false, "Executor.WaitCore resumed with IsWaiting == true");
                    value = task.Value;
                    isError = task.ValueIsError;
                    // Value and error flag are cleared so the next wait on this task starts empty.
                    task.Value = null;
                    task.ValueIsError = false;
                }
                // if function failed throw error
                if (isError)
                    throw new GenericError(value.GetString());
                return value;
            }
            finally
            {
                // Runs on the way out even after a throw, so the task never stays marked waiting
                // or sending.
                task.IsWaiting = task.IsSending = false;
                if (doReset) task.CancelAction = saveCancelAction;
            }
        }

        /// <summary>
        /// Delivers the result of a wait to the task with that sequence, wherever it is on the
        /// stack.
        /// </summary>
        internal void EndWait(long sequence, Aval value, bool isError=false)
        {
            lock(SyncApl)
            {
                for (AplExecTask task = ActiveTask; task != null; task = task.Next)
                    if (task.Sequence == sequence)
                    {
                        if (task.IsWaiting) {
                            task.IsWaiting = false;
                            Aval.Replace(ref task.Value, value);
                            task.ValueIsError = isError;
                            // The run thread is woken only if the task is on top; a task lower
                            // down is released when the tasks above it pop and WaitCore sees it no
                            // longer waiting.
                            if (task == ActiveTask) RunEvent.Set();
                            return;
                        } else Debug.WriteLine("EndWait received call for non-Waiting task");
                        break;
                    }
                Log.Assert(false, $"Executor.Resume didn't find sequence #{sequence} waiting on ActiveTasks list");
            }
        }

        internal void Wait(Who whoIsBeingWaitedOn, Who whoCanCallback, SiReasonFunc reason, Action waitAction, Action cancelAction)
        {
            // The sequence is captured before waiting, so the completion reaches this task even
            // after others are pushed above it.
            long seq = ActiveTask.Sequence;
            using (new SiRestore(Apl))
            {
                Apl.PushWout(reason);
                BeginWait(whoIsBeingWaitedOn, whoCanCallback, () => {
                    // The work runs on the thread pool; success ends the wait with a null value,
                    // and an exception ends it with its message as an error.
                    Task.Run(() => {
                        try
                        {
                            waitAction();
                            EndWait(seq, null);
                        }
                        catch (Exception exc)
                        {
                            EndWait(seq, new Aval(exc.Message), true);
                        }
                    });
                },
                cancelAction);
            }
        }

        /// <summary>
        /// The wait above, from the frame on top: where isDependent takes that frame for a dependent, the work of
        /// whoCanCallback may run while it waits; elsewhere only the work it waits on.
        /// </summary>
        internal void Wait(Who whoIsBeingWaitedOn, Who whoCanCallback, Func<Apl, Si, bool> isDependent, Action waitAction, SiReasonFunc reason)
            => Wait(whoIsBeingWaitedOn, isDependent(Apl, Apl.Si) ? whoCanCallback : whoIsBeingWaitedOn, reason, waitAction, null);

        /// <summary>
        /// The frames (state-indicator entries) that depend on the session: those of work that the session, the user
        /// or the interpreter started (the first three, 0..2, of Who).
        /// </summary>
        internal static class OutputLogEtx
        {
            /// <summary>
            /// e.g. a frame of a User task is dependent; a frame with no task counts as Who.None
            /// and is not.
            /// </summary>
            internal static bool IsDependent(Si si) => ((si.Task?.Who ?? Who.None) & (Who.Session | Who.User | Who.Interp)) != 0;
        }

        //-------------------------------------------------------------------------
        public AplExecTask ExecAsync(string expression, Who who, object context, ExStepFlags step = ExStepFlags.None, 
            SiReasonFunc reasonFunc = null, Action callbackAction = null, bool wantResultValue = false, bool ignoreOnOutput = false)
        {
            // Queued without forceGive; the task is returned at once for the caller to follow.
            AplExecTask task = new AplExecTask(Apl, expression, who, context, step, reasonFunc, callbackAction, wantResultValue, ignoreOnOutput);
            QueueTask(task);
            return task;
        }

        public AplExecTask ExecCallback(string expression, Who who, SiReasonFunc reasonFunc, Action callbackAction)
        {
            // A fresh Guid makes the context differ from any other task's; queued with forceGive.
            AplExecTask task = new AplExecTask(Apl, expression, who, Guid.NewGuid(), ExStepFlags.None, reasonFunc, callbackAction, false, false);
            QueueTask(task, true);
            return task;
        }

        public void ExecAction(Action action, Who who)
        {
            // Blocks the caller until the action's task is done.
            AplExecTask task = new AplExecTask(Apl, action, who);
            QueueTask(task);
            task.Wait();
        }

        public void ExecPause(Action action, Who who)
        {
            // Goes through the pause placement in QueueTask and is not waited on.
            AplExecTask task = new AplExecTask(Apl, action, who) { IsPause=true };
            QueueTask(task);
        }

        /// <summary>
        /// function must be a monadic or dyadic ambivalent function.
        /// left must be non-null if dyadic, or null if not dyadic.
        /// right must be non-null if monadic or dyadic.
        /// </summary>
        /// <param name="function"></param>
        /// <param name="right"></param>
        /// <param name="left"></param>
        /// <returns></returns>
        public AplExecTask CallAsync(string function, Aval left, Aval right, Who who, SiReasonFunc reasonFunc, Action callbackAction = null, bool wantResultValue = false)
        {
            // Queued without waiting; the caller gets the task back.
            AplExecTask task = new AplExecTask(Apl, function, left, right, who, reasonFunc, callbackAction, wantResultValue);
            QueueTask(task);
            return task;
        }
        /// <summary>
        /// function must be a monadic or dyadic ambivalent function.
        /// left must be non-null if dyadic, or null if not dyadic.
        /// right must be non-null if monadic or dyadic.
        /// </summary>
        /// <param name="function"></param>
        /// <param name="right"></param>
        /// <param name="left"></param>
        /// <returns></returns>
        internal Aval CallAsync(string function, Aval left, Aval right, Apl.CallAsyncCompletionDelegate completionCallback=null, Apl.CallAsyncProgressDelegate progressCallback=null, CancellationToken cancellationToken = default)
        {
            AplExecTask task = new AplExecTask(Apl, function, left, right, completionCallback, progressCallback, cancellationToken);
            QueueTask(task);
            // Blocks the caller until the call completes and returns its value.
            task.Wait(out Aval value);
            return value;
        }
        //-------------------------------------------------------------------------
        internal void UpdateSessionMode(SessionMode mode)
        {
            // Suspended is not reported when nobody can resume, the same test Suspend uses before
            // raising ⎕DM.
            if (mode == SessionMode.Suspended && (Apl.SessToApl == null || ((ActiveTask?.WantResultValue ?? false) && Apl.aplSysState.HtlListenUrl.Length == 0))) return;
            bool changed;
            lock (SyncApl)
            {
                // With step checking on, Running becomes Debugging unless a run was asked for.
                if (mode == SessionMode.Running && Apl.ExState.check.HasFlag(ExCheckFlags.Step)) {
                    if (!Apl.ExState.IsRun) mode = SessionMode.Debugging;
                } else if (mode == SessionMode.Ready || mode == SessionMode.Suspended) {
                    // On reaching Ready or Suspended, the next buffered input statement is queued
                    // as Inbuf or InbufNoOp.
                    if (Apl.GetNextInbufStmt(out string stmt, out bool runInbuf)) {
                        if (runInbuf) ExecAsync(stmt, Who.Inbuf, Guid.NewGuid());
                        else ExecAsync(stmt, Who.InbufNoOp, Guid.NewGuid());
                    }
                }
                // Suspended always counts as a change, so each suspension signals ModeProc again.
                changed = mode == SessionMode.Suspended || mode != SessionMode;
                SessionMode = mode;
            }
            if (changed)
            {
                SessionModeEvent.Set();
                UpdateEnableMessages();
            }
        }

        /// <summary>
        /// A32 messages are enabled only in Ready and Suspended modes.
        /// </summary>
        internal void UpdateEnableMessages()
        {
            if (Apl.IsA32Running)
            switch(SessionMode) {
                case SessionMode.Ready:
                case SessionMode.Suspended:
                    Apl.A32.EnableMessages(true);
                    break;
                default:
                    Apl.A32.EnableMessages(false);
                    break;
            }
        }


        internal void FireOnFnSaved()
        {
            // Fires only while suspended.
            if (SessionMode == SessionMode.Suspended)
                Apl?.SessToApl.FireOnFnSaved();
        }

        private void UpdateSessionMode(bool IsRunning, bool IsSuspended)
        {
            // IsRunning wins over IsSuspended; neither gives Ready.
            if (IsRunning) UpdateSessionMode(SessionMode.Running);
            else if (IsSuspended) UpdateSessionMode(SessionMode.Suspended);
            else UpdateSessionMode(SessionMode.Ready);
        }

        private void EnsureThreads() // new thread
        {
            // Starts a run thread only when none is alive; after a fault ExitEvent is reset first,
            // since Run's finally set it and the new thread would exit at once.
            if (RunTask?.Thread.IsAlive != true)
            {
                if (RunFaulted)
                {
                    RunFaulted = false;
                    ExitEvent.Reset();
                }
                RunTask = new AplTask(Run);
                RunTask.Name = "APL64 Interpreter Execution Thread";
                RunTask.Start();
                // The mode thread is restarted only together with a new run thread.
                if (ModeTask?.Thread.IsAlive != true)
                {
                    ModeTask = new AplTask(ModeProc);
                    ModeTask.Name = "APL64 ModeProc";
                    ModeTask.Start();
                }
            }
        }

        private void CancelCallAsync() // cancel
        {
            // Same effect as the token callback registered in ExecPending: flags the async call
            // cancelled and clears ExRunning.
            lock (SyncApl) { Apl.callAsyncCancelled = true; Apl.ExRunning = false; }
        }
    }
}
