using System;
using System.Threading;
using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// One piece of work for the interpreter's execution thread (Executor): an expression, a call of
    /// a function, an action, a pause or a give. The executor links tasks through Next and changes
    /// the state flags under Apl.SyncApl; Wait blocks the caller until the task has ended.
    /// </summary>
    [Ser]
    public class AplExecTask
    {
        private static long LastSequence;

        internal Apl Apl;
        private readonly string Expression;
        private readonly string Function;
        private readonly Aval Left;
        private readonly Aval Right;
        private readonly Action TaskAction;
        private readonly Action CallbackAction;
        private readonly Apl.CallAsyncCompletionDelegate CompletionCallback;
        internal readonly Apl.CallAsyncProgressDelegate progressCallback;
        internal readonly CancellationToken cancellationToken;
        internal readonly SiReasonFunc ReasonFunc;
        internal readonly bool IgnoreOnOutput;

        internal AplExecTask Next;
        internal Aval Value;
        internal bool ValueIsError;
        internal bool IsPending = true;
        internal bool IsWaiting;
        internal bool IsSending;
        internal bool IsSuspended;
        internal Si SuspendedSi;
        internal bool IsImmediate;
        internal bool IsPause { get; init; }
        internal bool IsNow { get; init; }
        internal bool IsDone;
        internal bool IsLoading;
        internal bool IsLoaded { get; }
        internal bool IsGiveTask { get; }
        internal bool FiredOnTaskStart;
        internal bool FiredOnTaskEnd;
        internal GiveMode GiveMode;
        internal int GiveRate;
        internal int GiveCount;
        internal Who Who { get; }
        internal Who WhoIsBeingWaitedOn;
        internal Who WhoCanRunWhileWaiting;
        internal Who WhoCanRunWhileWaitingBase;
        internal Action CancelAction;
        internal object Context { get; }
        internal ExStepFlags Step { get; }
        internal bool WantResultValue { get; }
        internal long Sequence { get; } = Interlocked.Increment(ref LastSequence);
        internal ManualResetEventSlim DoneEvent { get; } = new(false);

        /// <summary>A task that runs with a reason for its SI entry was called back into the interpreter.</summary>
        internal bool IsCallback => ReasonFunc != null;

        /// <summary>Hands the interpreter to the pending tasks once (⎕DL and waits in ⎕-functions).</summary>
        internal AplExecTask(Apl apl, GiveMode giveMode)
        {
            Apl = apl;
            Who = Who.Interp;
            GiveMode = giveMode;
            IsGiveTask = true;
        }

        internal AplExecTask(Apl apl, string expression, Who who, object context, ExStepFlags step, SiReasonFunc reasonFunc,
            Action callbackAction, bool wantResultValue, bool ignoreOnOutput)
        {
            Apl = apl;
            Expression = expression;
            Who = who;
            Context = context;
            Step = step;
            ReasonFunc = reasonFunc;
            CallbackAction = callbackAction;
            WantResultValue = wantResultValue;
            IgnoreOnOutput = ignoreOnOutput;
        }

        internal AplExecTask(Apl apl, string function, Aval left, Aval right, Who who, SiReasonFunc reasonFunc,
            Action callbackAction, bool wantResultValue)
        {
            Apl = apl;
            Function = function;
            Left = left;
            Right = right;
            Who = who;
            ReasonFunc = reasonFunc;
            CallbackAction = callbackAction;
            WantResultValue = wantResultValue;
        }

        internal AplExecTask(Apl apl, string function, Aval left, Aval right, Apl.CallAsyncCompletionDelegate completionCallback,
            Apl.CallAsyncProgressDelegate progressCallback, CancellationToken cancellationToken)
        {
            Apl = apl;
            Function = function;
            Left = left;
            Right = right;
            Who = Who.WSEngine;
            CompletionCallback = completionCallback;
            this.progressCallback = progressCallback;
            this.cancellationToken = cancellationToken;
            WantResultValue = true;
        }

        /// <summary>An action runs at once, between the statements of a running task.</summary>
        internal AplExecTask(Apl apl, Action action, Who who)
        {
            Apl = apl;
            TaskAction = action;
            Who = who;
            IsImmediate = true;
        }

        /// <summary>A task read back with a workspace's state indicator; Patch binds it to its interpreter.</summary>
        internal AplExecTask(Ser ser)
        {
            Who = (Who)ser.GetInt32("Who");
            Step = (ExStepFlags)ser.GetInt32("Step");
            Expression = ser.GetString("Expression");
            IsLoaded = true;
        }

        internal void GetObjectData(Ser ser)
        {
            ser.AddInt32("Who", (int)Who);
            ser.AddInt32("Step", (int)Step);
            ser.AddString("Expression", Expression ?? Function);
        }

        internal void Patch(Apl apl) => Apl = apl;

        /// <summary>Runs the work of the task on the execution thread.</summary>
        internal void Action()
        {
            if (IsGiveTask)
            {
                try { Apl.Executor.StartGive(); }
                finally { Apl.Executor.EndGive(); }
            }
            else if (TaskAction != null) TaskAction();
            else if (Expression == null) Call();
            else if (Expression.TrimStart().StartsWith(')')) Apl.RunCommand(Expression.TrimStart(), this);
            else Apl.RunImmediate(Apl.ConStruct.DefineExpr(new Chars(Expression)), this);
        }

        /// <summary>
        /// Calls the function by name: niladic without arguments, else monadic or dyadic; the
        /// arguments go on the value stack, the right one first.
        /// </summary>
        private void Call()
        {
            Sym sym = Apl.ParseName(Function, ParseNameFlags.AllowQuad | ParseNameFlags.Throw);
            CodeBlock block = Apl.ConStruct.DefineCall(sym, Right == null ? 0 : Left == null ? 1 : 2);
            if (Right != null) Apl.Push(Right);
            if (Left != null) Apl.Push(Left);
            Apl.RunImmediate(block, this);
        }

        /// <summary>
        /// Ends the task: runs its continuation and completion callback and releases the waiters.
        /// </summary>
        internal void Complete()
        {
            IsDone = true;
            try
            {
                CallbackAction?.Invoke();
                CompletionCallback?.Invoke(ValueIsError ? null : Value, ValueIsError ? new GenericError(Value?.GetString()) : null);
            }
            finally
            {
                DoneEvent.Set();
            }
        }

        internal void Wait() => DoneEvent.Wait();

        /// <summary>Waits for the task and gives its value; a failed task throws its message.</summary>
        internal void Wait(out Aval value)
        {
            DoneEvent.Wait();
            value = Value;
            if (ValueIsError)
                throw new GenericError(value?.GetString());
        }

        public override string ToString() => $"AplExecTask #{Sequence} {Who} {Expression ?? Function}";
    }
}
