using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using AlbeTix.Common.Session;
using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// Apl: execution, tasks, threads and attention. The work is queued as AplExecTask on the
    /// Executor, which runs it on the interpreter's execution thread.
    /// </summary>
    public partial class Apl
    {
        public delegate void CallAsyncCompletionDelegate(Aval result, Exception error);
        public delegate void CallAsyncProgressDelegate(Aval progress);

        /// <summary>Lock of the executor's task lists and of the counters of asynchronous calls.</summary>
        public object SyncApl { get; } = new();

        internal Executor Executor { get; private set; }
        internal SessToApl SessToApl { get; set; }
        public ISessionVisibility SessionVisibility { get; set; }
        internal ExecuteCache ExecuteCache { get; private set; }
        internal ExecuteCache CallbackCache { get; private set; }
        internal Scex.Scex Scex { get; private set; }
        internal Prim.GenScex GenScex { get; set; }

        internal bool ExRunning;
        internal bool ExPending;
        internal bool ExChanged;
        internal bool callAsyncCancelled;
        internal int AttnCount;

        public int AsyncCallCompletionPendingCount;
        internal int AsyncCallRunningCount;

        internal int StartTick { get; } = Environment.TickCount;
        internal long StartTime { get; } = Stopwatch.GetTimestamp();

        // The optional native assembly BrideTo.X64.dll, probed once per process (Prim.BindMethod).
        internal static bool X64Check = true;
        internal static readonly object X64Sync = new();
        internal static string X64State = "";
        internal static Assembly X64Asm;
        internal static Type X64Type;

        partial void InitExecution()
        {
            Executor = new Executor(this);
            ExecuteCache = new ExecuteCache(this);
            CallbackCache = new ExecuteCache(this);
            Scex = new BrideTo.Core.Scex.Scex(this);
        }

        /// <summary>Attention: an interrupt or an error is pending, so long loops stop.</summary>
        public bool DATTN() => Abend != 0 || AttnCount > 0;

        /// <summary>Interrupt: the running code stops at the next check.</summary>
        internal void Pause()
        {
            Interlocked.Increment(ref AttnCount);
            ExRunning = false;
        }

        /// <summary>Tolerant comparison with ⎕CT: 0 when equal within ⎕CT, else -1 or 1.</summary>
        internal int Comp(double left, double right)
        {
            if (left == right) return 0;
            if (Math.Abs(left - right) <= QuadCT * Math.Max(Math.Abs(left), Math.Abs(right))) return 0;
            return left < right ? -1 : 1;
        }

        internal AplExecTask ExecAsync(string expression, Who who, object context, ExStepFlags step = ExStepFlags.None,
            SiReasonFunc reasonFunc = null, Action callbackAction = null, bool wantResultValue = false, bool ignoreOnOutput = false)
            => Executor.ExecAsync(expression, who, context, step, reasonFunc, callbackAction, wantResultValue, ignoreOnOutput);

        /// <summary>Runs the expression as a task of its own and waits for it.</summary>
        internal void Exec(string expression, Who who = Who.User) => ExecAsync(expression, who, Guid.NewGuid()).Wait();

        /// <summary>Runs the expression for a host command that waits on the interpreter (⎕RNET's APL: lines).</summary>
        internal void Execute(string expression) => Exec(expression, Who.HostCommand);

        internal void ExecAction(Action action, Who who) => Executor.ExecAction(action, who);

        internal AplExecTask CallAsync(string function, Aval left, Aval right, Who who, SiReasonFunc reasonFunc,
            Action callbackAction = null, bool wantResultValue = false)
            => Executor.CallAsync(function, left, right, who, reasonFunc, callbackAction, wantResultValue);

        /// <summary>Calls the function as a task of its own and waits for it.</summary>
        internal void Call(string function, Aval left, Aval right, Who who, SiReasonFunc reasonFunc)
            => CallAsync(function, left, right, who, reasonFunc).Wait();

        /// <summary>Calls the function at once, ahead of the queued tasks, and gives its result.</summary>
        internal Aval CallNow(string function, Aval left, Aval right, Who who, SiReasonFunc reasonFunc, Action callbackAction)
        {
            var task = new AplExecTask(this, function, left, right, who, reasonFunc, callbackAction, true) { IsImmediate = true, IsNow = true };
            Executor.QueueTask(task);
            task.Wait(out Aval value);
            return value;
        }

        /// <summary>
        /// Calls the function in this (server) interpreter for the client interpreter; the client
        /// counts the call as running until it ends and is signalled when it does.
        /// </summary>
        public Task CallAsync(Apl clientApl, string function, Aval left, Aval right, CallAsyncCompletionDelegate completionCallback,
            CallAsyncProgressDelegate progressCallback, CancellationToken cancellationToken)
        {
            lock (clientApl.SyncApl) clientApl.AsyncCallRunningCount++;
            return Task.Run(() =>
            {
                try
                {
                    Executor.CallAsync(function, left, right, completionCallback, progressCallback, cancellationToken);
                }
                finally
                {
                    lock (clientApl.SyncApl) clientApl.AsyncCallRunningCount--;
                    clientApl.AsyncCallCompleteEvent.Set();
                }
            });
        }

        internal void Wait(Who whoIsBeingWaitedOn, Who whoCanCallback, SiReasonFunc reason, Action waitAction, Action cancelAction)
            => Executor.Wait(whoIsBeingWaitedOn, whoCanCallback, reason, waitAction, cancelAction);

        /// <summary>Runs the task while the interpreter waits at most timeout milliseconds (-1: until it ends), then the continuation.</summary>
        internal void Wait(Who whoIsBeingWaitedOn, int timeout, SiReasonFunc reason, Action task, Action continuation)
        {
            Executor.Wait(whoIsBeingWaitedOn, Who.Any, reason, () => Task.Run(task).Wait(timeout), null);
            continuation?.Invoke();
        }

        /// <summary>Lets the pending tasks that may run now run (⎕WGIVE, ⎕DL).</summary>
        internal void DoGive() => Executor.ExecPending(false, true);

        internal void ClearExecuteCache()
        {
            ExecuteCache.ClearExecuteCache();
            CallbackCache.ClearExecuteCache();
        }

        /// <summary>
        /// The interpreter's loop: runs the code after CurrCode until a code halts it (ExRunning
        /// false). A task queued meanwhile (ExPending) runs in between, and a changed state
        /// (ExChanged) goes on; an interrupt then is an INTERRUPT error. An error stops it with
        /// Abend and AbendException set; CurrCode stays on the failing code. An error in a defined
        /// function runs ⎕ELX first (RunElx).
        /// </summary>
        internal void Interpret(Who who)
        {
            // A failed statement leaves the fill count its each or outer product raised.
            int snark = Snark;
            do
            {
                Abend = E.NOERROR;
                AbendException = null;
                elxShown = false;
                // The flag may still be up from queueing the task that runs this.
                ExPending = false;
                ExRunning = true;
                // Going on after a watchpoint's assignment (not at a statement's leader), a debugger step may end at the code after it.
                if (ExState.check.HasFlag(ExCheckFlags.Step) && !CurrCode.IsLeader) CheckStep();
                try
                {
                    while (true)
                    {
                        while (ExRunning)
                        {
                            CurrCode = CurrCode.NextCode;
                            try { if (NoProfile) CurrCode.Exec(this); else Profiled(CurrCode); }
                            // The code redirected execution itself (ExRunning tells whether to go on).
                            catch (StackManipulationException) when (Abend == E.NOERROR) { }
                            catch (Exception exc) when (exc is not AplStopException && CatchStmt() > 0) { GoToCatch(exc is StackManipulationException ? new GenericError(Abend, AbendMessage) : exc); }
                            // An error a code signalled through Abend (⎕ERROR) stopped the loop without an exception.
                            if (!ExRunning && AbendException == null && Abend is not (E.NOERROR or E.STOP_SI))
                            {
                                AbendException = new GenericError(Abend, AbendMessage);
                                if (CatchStmt() > 0) GoToCatch(AbendException);
                            }
                            // A debugger step under way may end before the code that comes next (Apl.Debug.cs).
                            if (ExRunning && ExState.check.HasFlag(ExCheckFlags.Step)) CheckStep();
                        }
                        if (Abend != E.NOERROR || !(ExPending || ExChanged)) break;
                        if (ExPending)
                        {
                            ExPending = false;
                            Executor.ExecPending();
                        }
                        if (Interlocked.Exchange(ref AttnCount, 0) > 0) throw new InterruptError();
                        ExChanged = false;
                        ExRunning = true;
                    }
                }
                catch (Exception exc) when (exc is not AplStopException)
                {
                    // A code that left the error it signals in Abend (⎕ERROR) has thrown StackManipulationException.
                    AbendException = exc is StackManipulationException ? new GenericError(Abend, AbendMessage) : exc;
                    Abend = AbendException is AplError aplError ? aplError.ErrNo : E.SYSTEM_ERROR;
                    AbendMessage = ErrorMessage(AbendException);
                }
                finally
                {
                    ExRunning = false;
                    if (AbendException != null) Snark = snark;
                }
            }
            // An error in a defined function runs ⎕ELX; a branch there goes on in the function (Apl.Resume.cs).
            while (AbendException != null && RunElx(who));
        }

        /// <summary>Runs a code under ⎕PROFILE: its time goes to its profile item, as an error's when it fails.</summary>
        private void Profiled(Code code)
        {
            ProfileItem item = code.FindProfile(this);
            long start = Stopwatch.GetTimestamp();
            try
            {
                code.Exec(this);
            }
            catch
            {
                item?.Error(Stopwatch.GetTimestamp() - start, this);
                throw;
            }
            item?.Record(Stopwatch.GetTimestamp() - start, this);
        }

        /// <summary>
        /// Runs a session line or a call as an immediate frame. An error is kept in ⎕DM, shown
        /// unless the caller wants the value, given to the task, and the frames it left are cut
        /// back; a stop shows where it stopped (Apl.Resume.cs).
        /// </summary>
        internal void RunImmediate(CodeBlock block, AplExecTask task)
        {
            Si baseSi = Si;
            bool saveWantResult = WantResultButNotError;
            WantResultButNotError = task.WantResultValue;
            try
            {
                PushSi(SiType.FNIMM, block, SiFlags.SFEXTRN);
                Interpret(task.Who);
            }
            finally
            {
                WantResultButNotError = saveWantResult;
            }
            ReportAbend(task, Si == baseSi);
            SuspendAfterError(task, baseSi);
            while (Si != baseSi) StripSi();
        }

        /// <summary>Runs a system command line (")name args").</summary>
        internal void RunCommand(string line, AplExecTask task)
        {
            try
            {
                Cmds.Exec(new Chars(line, 1, -1));
            }
            catch (Exception exc) when (exc is not AplStopException)
            {
                ReportError(task, ErrorMessage(exc));
            }
        }

        private static string ErrorMessage(Exception exc) => exc is AplError ? exc.Message : $"SYSTEM ERROR: {exc.Message}";

        private void ReportError(AplExecTask task, string dm, bool shown = false)
        {
            QuadDm = Aval.MakeChars(dm);
            task.ValueIsError = true;
            Aval.Replace(ref task.Value, QuadDm);
            if (!task.WantResultValue && !shown) OnOutput(dm);
        }

        /// <summary>The parser that compiles the statements this interpreter runs.</summary>
        internal Parser AplParser => aplParser ??= new Parser(this);
        private Parser aplParser;

        /// <summary>The system commands (lines beginning with ')').</summary>
        internal Cmd Cmds => cmds ??= new Cmd(this);
        private Cmd cmds;

        /// <summary>Shows one emitted code on the debug output and moves to the next.</summary>
        internal void ShowCode(ref Code code)
        {
            Debug.WriteLine(code);
            code = code.NextCode;
        }

        /// <summary>Compiles the current statement.</summary>
        internal void ParseAndEmit() => ParseAndEmit(false, -1);

        /// <summary>
        /// Compiles a statement of the current block (-1: the current one, which then goes on at
        /// the new code) and attaches the code to it; the :Check and :Stop prefixes are kept.
        /// </summary>
        internal void ParseAndEmit(bool isCheck, int stmtIndex)
        {
            CodeBlock block = Si.Block;
            bool isCurrent = stmtIndex < 0;
            if (isCurrent) stmtIndex = CurrCode.StmtIndex;
            Code.XStmt stmt = block.Stmts[stmtIndex];
            Code code = AplParser.ParseAndEmit(new Chars(stmt.GetSource()), stmtIndex == block.TailStmt && Si.Type != SiType.FNDEF);
            block.AttachCode(stmtIndex, code, true, true);
            if (isCurrent) CurrCode = stmt.FindLastPrefixCode() ?? stmt;
        }

        /// <summary>The session wants the value of the statement (var←{...}) but not its error.</summary>
        internal bool WantResultButNotError { get; set; }

        /// <summary>Wraps and unwraps values (⎕DR, zipped data).</summary>
        internal Wrapl Wrapl { get; } = new();

        /// <summary>Traces the calls of the colossal-file functions on the debug output.</summary>
        internal static bool CfsCfsDebug = false;

        /// <summary>
        /// Whether a :Finally block can be reached from the statement of the block; rc is then
        /// above 0.
        /// The block's nodes are walked out from the statement's as BranchTo walks them for a branch
        /// out of the function: a :Try left from its :Try or :Catch part has its :Finally run.
        /// </summary>
        internal static void CheckBranchGraph(Si si, CodeBlock block, int stmtIndex, int depth, out int rc)
        {
            rc = 0;
            FnNode[] nodes = block.Nodes;
            int passedFinal = 0;
            for (int n = nodes == null ? 0 : block.Stmts[stmtIndex].NodeIndex; n > 0 && rc == 0; n = nodes[n].OwnerNode)
            {
                if ((nodes[n].Flags & FnNodeFlags.nfTypeMask) == FnNodeFlags.ntFinal)
                    passedFinal = nodes[n].FinalStmt;
                else if (nodes[n].FinalStmt > 0 && nodes[n].FinalStmt != passedFinal)
                    rc = depth + 1;
            }
        }

        /// <summary>
        /// Stops before the event when the debug event stops ask for it (IsEventStopSet), and then gives true.
        /// The stop is kept on the defined function's frame (si.EventStop), and its code (EsStop) halts
        /// the function as ⎕STOP halts a line (STOP_SI), so the session suspends it; going on from there
        /// (→ at its line or a debugger step) signals the error it stopped before (esrThrow), the
        /// argument still on the stack.
        /// </summary>
        internal bool ConditionallyPushEs(Si si, EsType type, Aval arg, int code, EsResume resume)
        {
            if (CurrCode is EsStop || si.Type != SiType.FNDEF || !IsEventStopSet(si, type))
                return false;
            si.EventStop = type;
            CurrCode = new EsStop(CurrCode);
            return true;
        }

        /// <summary>The event stop's code: it halts once, and when the function goes on it signals the error.</summary>
        private sealed class EsStop : Code
        {
            private bool stopped;

            internal EsStop(Code at)
            {
                NextCode = this;
                StmtIndex = at.StmtIndex;
            }

            internal override void Exec(Apl apl)
            {
                if (!stopped)
                {
                    stopped = true;
                    apl.Abend = E.STOP_SI;
                    apl.ExRunning = false;
                    return;
                }
                apl.Si.EventStop = 0;
                Quad.ErrorOrThrow(apl, apl.Peek(), true, false);
            }

            internal override X X => X.XHALT;
        }

        /// <summary>Pauses the ⎕HTLS listener: the PAUSE a client asks for, the same as the server's own action.</summary>
        internal Task HTL_Pause() => Task.Run(() => Quad.HTLS(this, null, Aval.MakeChars("Pause")));

        /// <summary>Resumes the ⎕HTLS listener: the RESUME a client asks for, the same as the server's own action.</summary>
        internal Task HTL_Resume() => Task.Run(() => Quad.HTLS(this, null, Aval.MakeChars("Resume")));
    }
}
