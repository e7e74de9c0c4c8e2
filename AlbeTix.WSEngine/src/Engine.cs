using AlbeTix.Core.Interfaces;
using System;
using System.Runtime;
using System.Threading;
using System.Threading.Tasks;
using BrideTo.Data;
using BrideTo.Core;
using BrideTo.OsInfo.Windows;
using AlbeTix.Logger;
using BrideTo.Logger.Windows;
using AlbeTix.Modularity;
using Microsoft.Extensions.Logging;
using static BrideTo.Core.Apl;
using AlbeTix.Common;
using System.Windows;
using AlbeTix.AplCmdLineArgs;
using AlbeTix.Cse;
using AlbeTix.Common.Session;
using AlbeTix.Modularity.WPF;
using AlbeTix.Common.Fakes;
using AlbeTix.Common.Modularity;
using AlbeTix.ExternalConfiguration;
using BrideTo.Base;
using AlbeTix.LibraryInfo;
using AlbeTix.XL;

namespace AlbeTix.WSEngine
{
    /// <summary>
    ///  This the engine for a single-engine, multiple instance ⎕WSE system var that handles Apl⇔Apl, Inter-Process (IPC) communications.
    ///  The engine class is used with public class WseManager that manages WSEngine instances through the following interface.
    ///  The corresponding instance method calls are in parenthesis.
    ///  
    ///     res ← '#' ⎕WSE 'AsyncCancelAll'
    ///     res ← '#' ⎕WSE 'AsyncHandler' aplFnName
    ///     res ← '#' ⎕WSE 'AsyncAnyTaskRunning'
    ///     res ← '#' ⎕WSE 'AsyncAvailableServerNames'
    ///     res ← '#' ⎕WSE 'AsyncTasksRunning'
    ///     res ← '#' ⎕WSE 'AsyncWait' waitLimit waitFor(0/AnyOne | 1/All) final(bool)
    ///     res ← '#' ⎕WSE 'Clear'
    ///     res ← '#' ⎕WSE 'Count'
    ///     res ← '#' ⎕WSE 'Create' instanceName(textVal)
    ///     res ← '#' ⎕WSE 'Instances'
    ///     res ← '#' ⎕WSE '?'
    ///     res ← '#' ⎕WSE 'Help'
    ///     res ← '#' ⎕WSE 'New' instanceName(textVal)
    ///     
    ///     res ← instanceName ⎕WSE 'AsyncCancel'
    ///     res ← instanceName ⎕WSE 'AsyncCall' context cFnName [rArg] [lArg]
    ///     res ← instanceName ⎕WSE 'AsyncStatus'
    ///     res ← instanceName ⎕WSE 'AsyncTaskIsRunning'
    ///     res ← instanceName ⎕WSE 'Call' cFnName [rArg] [lArg]
    ///     res ← instanceName ⎕WSE 'Call0' 'niladicFn']
    ///     res ← instanceName ⎕WSE 'Call1' 'monadicFn'  rArg
    ///     res ← instanceName ⎕WSE 'Delete'
    ///     res ← instanceName ⎕WSE 'Exec' 'Expression'
    ///     res ← instanceName ⎕WSE 'GetSysVariable' variableName
    ///     res ← instanceName ⎕WSE 'GetVariable' variableName
    ///     res ← instanceName ⎕WSE 'LoadWs' wsPath
    ///     res ← instanceName ⎕WSE 'MsgSvr' aplVar
    ///     res ← instanceName ⎕WSE 'MsgSvrEh' aplFnName
    ///     res ← instanceName ⎕WSE 'SetSysVariable' variableName variableValue
    ///     res ← instanceName ⎕WSE 'SetVariable' variableName variableValue
    ///     instanceName ⎕WSE 'SysCommand' 'sysCmdName Arg'
    ///     res ← instanceName ⎕WSE 'SysCall' cSysFnName [rArg] [lArg]
    ///     res ← instanceName ⎕WSE 'SysCall0' cSysFnName
    ///     res ← instanceName ⎕WSE 'Variable' variableName [value]
    ///     
    ///     
    ///  The actions in the first section are called with a '#' "engine name" to use the default engine, or if running multiple engines, the specific engine name specified to the right of '#'.
    ///     
    ///  The actions in the second and third sections are called by instance with instance names the first operand, and the actions.
    /// </summary>
    public class Engine : IWsEngine, IDisposable
    {
        /// <summary>
        /// Used as the first element of every async event vector, so it must be set before an async
        /// call's events are raised.
        /// </summary>
        public string instanceName { get; set; } = "";

        /// <summary>
        /// Handler for WSE when using AsyncCall
        /// </summary>
        public string AsyncHandlerAplFnName { get; set; } = "";

        /// <summary>
        /// current context
        /// </summary>
        public Aval asyncContext { get; set; }

        /// <summary>
        /// APL engine for this session from the client system's session.
        /// </summary>
        internal Apl clientApl { get; set; }

        /// <summary>
        /// APL engine for this session.
        /// </summary>
        private Apl serverApl;

        /// <summary>
        /// Serverapl Logger
        /// </summary>
        private AplMemoryBoundLogger serverAplLogger;

        private ILoggerFactory _loggerFactory;

        public bool IsAsyncTaskRunning { get; set; }

        public CancellationTokenSource cancellationTokenSource { get; set; }

        public CancellationToken cancellationToken { get; set; }

        public Task asyncCallTask { get; set; }

        public String RcvMsgsEventEhFnName = "";

        /// <summary>
        /// Construction
        /// 
        /// Uses passed session as protected source for classes to access session state
        /// </summary>
        internal Engine(Object clientAplObject)
        {
            // Throws InvalidCastException if the object is not an Apl. It must be assigned before
            // StartApl, which copies clientApl.Logger into the new engine.
            clientApl = (BrideTo.Core.Apl)clientAplObject;

            // StartApl returns early if configuration fails, but serverApl already exists by then,
            // so the flag below can still be set.
            StartApl();

            serverApl.wseInfo.IsWse = true;
        }

        public (Task, string) AsyncCall(string instanceName, Aval context, string fnName, Aval rArg, Aval lArg)
        {
            // Only one async call can run per instance at a time. A second request returns a null
            // task with a message instead of queuing.
            if (IsAsyncTaskRunning)
            {
                return (null, "Already running a task");
            }

            // save context
            asyncContext = context;

            bool pendingAdded = false;

            try
            {
                // A fresh source is made for each call, because AsyncCancel disposes the previous
                // one and sets it to null.
                CancellationTokenSource source = cancellationTokenSource = new CancellationTokenSource();
                cancellationToken = cancellationTokenSource.Token;

                IsAsyncTaskRunning = true;
                // Each started call adds one to the client's pending count under SyncApl. Each
                // completion path in CallAsyncEventEH removes exactly one, including its failure
                // path.
                lock (clientApl.SyncApl)
                {
                    clientApl.AsyncCallCompletionPendingCount++;
                    pendingAdded = true;
                }

                // The callee takes the left argument before the right, while this method's
                // parameters are ordered right then left.
                asyncCallTask = serverApl.CallAsync(clientApl, fnName, lArg, rArg,
                (result, error) => CallAsyncCompletionEH(result, error, context, source),
                (progress) => CallAsyncProgressEH(progress, context),
                cancellationToken);

                return (asyncCallTask, "");
            }

            catch (Exception ex)
            {
                IsAsyncTaskRunning = false;

                if (pendingAdded)
                {
                    lock (clientApl.SyncApl)
                    {
                        clientApl.AsyncCallCompletionPendingCount--;
                        clientApl.AsyncCallCompletionPendingEvent.Set();
                    }
                }

                return (null, ex.Message);
            }
        }

        public Aval Call0(string functionName)
        {
            Aval r1 = serverApl.CallRes(functionName,
                                   null,           // left argument
                                   null,           // right argument),
                                   BrideTo.Core.Who.WSEngine,
                                   si => $"[WsEngine].[{functionName}]",
                                   null);
            return r1;
        }

        public Aval Call1(string functionName, Aval rightArgument)
        {
            Aval r1 = serverApl.CallRes(functionName,
                                   null,                                 // left argument,
                                   rightArgument,                        // right argument
                                   BrideTo.Core.Who.WSEngine,
                                   si => $"[WsEngine].[{functionName}]",
                                   null);
            return r1;
        }

        private void CallAsyncCompletionEH(Aval result, Exception error, Aval context, CancellationTokenSource source)
        {
            // Cleared before the event is delivered, so the handler can start the next async call
            // on this instance. A call cancelled and followed by a new one leaves the new call's
            // flag alone.
            if (source == cancellationTokenSource) IsAsyncTaskRunning = false;

            CallAsyncEventEH(result, error, null, context);
        }

        private void CallAsyncProgressEH(Aval progress, Aval context)
        {
            CallAsyncEventEH(null, null, progress, context);
        }

        /// <summary>
        /// Builds a four-element nested vector of (instance name, context, event type, payload). It
        /// then either stores it into the client's FOFI_RESULT or passes it to the client's async
        /// handler function.
        /// </summary>
        private void CallAsyncEventEH(Aval result, Exception error, Aval progress, Aval context)
        {
            bool complete = false;

            try
            {
                // Index order matters: FOFI mode reads element 1 as the result slot and element 2
                // as the event type.
                Aval AsyncEventResult = new Aval(DT.Aval, 4);
                AsyncEventResult.UnPick(0, Aval.MakeChars(instanceName));

                // The context is the one its own call was started with. A null context is sent as
                // an empty character vector, so element 1 always holds a value.
                if (context == null)
                {
                    AsyncEventResult.UnPick(1, Aval.MakeChars(""));
                }
                else
                {
                    AsyncEventResult.UnPick(1, context);
                }

                string eventType;

                // A null progress marks a completion event. An error takes precedence over a
                // result, and cancellation is reported as Cancel rather than Error.
                if (progress == null)
                {
                    complete = true;

                    if (error != null)
                    {
                        if (error is OperationCanceledException)
                        {
                            AsyncEventResult.UnPick(2, Aval.MakeChars(eventType = "Cancel"));
                            AsyncEventResult.UnPick(3, Aval.MakeChars(""));
                        }
                        else
                        {
                            AsyncEventResult.UnPick(2, Aval.MakeChars(eventType = "Error"));
                            AsyncEventResult.UnPick(3, Aval.MakeChars(error.Message));
                        }
                    }
                    else if (result != null)
                    {
                        AsyncEventResult.UnPick(2, Aval.MakeChars(eventType = "CompleteWithResult"));
                        AsyncEventResult.UnPick(3, result);
                    }
                    else
                    {
                        AsyncEventResult.UnPick(2, Aval.MakeChars(eventType = "CompleteWithoutResult"));
                        // When there is no result, the payload is the constant Dqm0 rather than
                        // null, so element 3 is never empty.
                        AsyncEventResult.UnPick(3, Aval.Const(MC.MC0RHO0));
                    }
                }
                else
                {
                    AsyncEventResult.UnPick(2, Aval.MakeChars(eventType = "Progress"));
                    AsyncEventResult.UnPick(3, progress);
                }

                AsyncEventResult.IpDemote();

                // In FOFI mode no APL handler is called. Only completion events are recorded, and
                // progress events are dropped.
                if (clientApl.wseInfo.IsFOFI)
                {
                    if (complete)
                    {
                        Aval wseResult = new Aval(DT.Aval, 4);
                        wseResult.UnPick(0, AsyncEventResult.Pick(0));
                        wseResult.UnPick(1, AsyncEventResult.Pick(1));
                        wseResult.UnPick(2, AsyncEventResult.Pick(2));
                        // Rewrites the payload for the caller: cancel and no-result cases become
                        // fixed text, while results and error messages are copied as they are.
                        switch (AsyncEventResult.Pick(2).GetString())
                        {
                            case "Cancel":
                                wseResult.UnPick(3, Aval.MakeChars("Processing request cancelled"));
                                break;

                            case "CompleteWithResult":
                                wseResult.UnPick(3, AsyncEventResult.Pick(3));
                                break;

                            case "CompleteWithoutResult":
                                wseResult.UnPick(3, Aval.MakeChars("No result from processing request"));
                                break;

                            case "Error":
                                wseResult.UnPick(3, AsyncEventResult.Pick(3));
                                break;

                            case "Progress":
                                break;
                        }

                        wseResult.IpDemote();

                        // put msg into FOFI_RESULT
                        int index = AsyncEventResult.PickInt(1);
                        clientApl.wseInfo.FOFI_RESULT.UnPick(index, wseResult);

                        clientApl.wseInfo.FOFI_RESULT.IpDemote();   // fixup demote if neeed

                        // Decrements and signals under the same lock used for the increment, so a
                        // waiter on the pending event wakes and rechecks the count.
                        lock (clientApl.SyncApl)
                        {
                            clientApl.AsyncCallCompletionPendingCount--;
                            clientApl.AsyncCallCompletionPendingEvent.Set();
                        }
                    }
                }
                else
                {
                    // The handler runs in the client session. The pending count is decremented in
                    // its continuation, so a waiter is released only after the handler has
                    // finished with a completion event.
                    clientApl.CallAsync(AsyncHandlerAplFnName, null, AsyncEventResult, BrideTo.Core.Who.EventHandler,
                    si => $">[⎕WSE:{instanceName};{eventType}]",
                    () =>
                    {
                        if (complete)
                        {
                            // decrement count
                            lock (clientApl.SyncApl)
                            {
                                clientApl.AsyncCallCompletionPendingCount--;
                                clientApl.AsyncCallCompletionPendingEvent.Set();
                            }
                        }
                        return;
                    },
                    false);
                }
            }
            catch (Exception ex)
            {
                // Decremented here too, so a failure while building or delivering the event does
                // not leave a waiter blocked. The error is then raised as an AplError.
                if (complete)
                {
                    // decrement count
                    lock (clientApl.SyncApl)
                    {
                        clientApl.AsyncCallCompletionPendingCount--;
                        clientApl.AsyncCallCompletionPendingEvent.Set();
                    }
                }

                if (clientApl.wseInfo.IsFOFI)
                {
                    throw new AplError("⎕WSE: AsyncFoFi action: Cannot set FOFI_RESULT" + "\n" + ex.Message);
                }
                else
                {
                    throw new AplError("⎕WSE: Cannot run: " + AsyncHandlerAplFnName + "\n" + ex.Message);
                }
            }
        }

        public bool AsyncCancel()
        {
            // Returns false if no async call was ever started on this instance, or if it was
            // already cancelled.
            if (asyncCallTask != null && cancellationTokenSource != null)
            {
                if (cancellationToken.CanBeCanceled)
                {
                    // The source is cancelled, then disposed and nulled. The running flag is
                    // cleared at once, and the completion callback still arrives later as a Cancel
                    // event.
                    cancellationTokenSource.Cancel();

                    cancellationTokenSource.Dispose();
                    cancellationTokenSource = null;

                    IsAsyncTaskRunning = false;

                    return true;
                }
            }

            return false;
        }

        public string AsyncStatus()
        {
            if (asyncCallTask != null)
            {
                // The TaskStatus name, such as "Running" or "RanToCompletion". An empty string
                // means no async call was started.
                return asyncCallTask.Status.ToString();
            }
            else
            {
                return "";
            }
        }

        public Aval Call(string functionName, Aval rightArgument, Aval leftArgument)
        {
            Aval r1 = serverApl.CallRes(functionName,
                                leftArgument,           // left argument
                                rightArgument,          // right argument),
                                BrideTo.Core.Who.WSEngine,
                                si => $">[⎕WSE@Call;{functionName}]",
                                null);
            return r1;
        }

        /// <summary>
        /// CallNow
        /// 
        /// This is the same as the Embedded Srv CallNow, but in a Wse environment.  The normal Call mechanism queues the invocation to be
        /// excuted when the engine is idle; however CallNow attempts to execute the request immediately.
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="rightArgument"></param>
        /// <param name="leftArgument"></param>
        /// <returns></returns>
        public Aval CallNow(string functionName, Aval rightArgument, Aval leftArgument)
        {
            Aval r1 = serverApl.CallNow(functionName,
                                leftArgument,           // left argument
                                rightArgument,          // right argument),
                                BrideTo.Core.Who.WSEngine,
                                si => $">[⎕WSE@CallNow;{functionName}]",
                                null);
            return r1;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Logger factory and logger are released before the APL engine that uses them.
            _loggerFactory?.Dispose();
            serverAplLogger?.Dispose();
            serverApl?.Dispose();
        }

        /// <summary>
        /// Exec
        /// </summary>
        public Aval Exec(string expression)
        {
            Aval r1 = serverApl.ExecRes(expression,
                                   Who.WSEngine,
                                   Guid.NewGuid(),
                                   ExStepFlags.None,
                                   si => $"[WsEngine].[Expr]",
                                 null,
                                 false);
            return r1;
        }

        public void SysCommand(string command)
        {
            // The command is prefixed with ")" so it runs as a system command. For example, "
            // LOAD ws" becomes ")LOAD ws".
            Exec(")" + command.TrimStart());

            return;
        }

        public Aval MsgSvr(Aval msg)
        {
            // Returns (hasError message). A 0 only means the handler was queued on the server, not
            // that it finished.
            Aval r1 = new Aval(DT.Aval, [2]);

            // Without a handler name set through MsgSvrEh, no message can be delivered, so an
            // error pair is returned.
            if (string.IsNullOrWhiteSpace(RcvMsgsEventEhFnName))
            {
                r1.UnPick(0, new Aval(1));

                r1.UnPick(1, Aval.MakeChars("Server: " + instanceName + ": RcvMsgs event handler function name not set"));

                r1.IpDemote();

                return r1;
            }

            try
            {
                // Not awaited, so exceptions raised later inside the handler do not reach this
                // catch.
                serverApl.CallAsync(RcvMsgsEventEhFnName,
                                                null,
                                                msg,
                                                Who.WSEngine,
                                                si => $"[WsEngine].[{RcvMsgsEventEhFnName}]",
                                                null,
                                                false);

                r1.UnPick(0, new Aval(0));

                r1.UnPick(1, Aval.MakeChars(""));
            }
            catch (Exception ex)
            {
                r1.UnPick(0, new Aval(1));

                r1.UnPick(1, Aval.MakeChars("Server: " + instanceName + ": Cannot run RcvMsgs event handler function: " + RcvMsgsEventEhFnName + ": " + ex.Message));
            }

            r1.IpDemote();

            return r1;
        }

        public Aval MsgSvrEh(string rcvMsgsEventEhFnName)
        {
            // Returns the previous handler name. A blank or null argument only queries it and
            // leaves it unchanged.
            Aval r1 = Aval.MakeChars(RcvMsgsEventEhFnName);

            if (!string.IsNullOrWhiteSpace(rcvMsgsEventEhFnName))
            {
                RcvMsgsEventEhFnName = rcvMsgsEventEhFnName;
            }

            r1.IpDemote();

            return r1;
        }

        public Aval SysCall(string command, Aval rightArgument, Aval leftArgument)
        {
            // The system-function name is formed by prefixing "⎕" to the trimmed text. For
            // example, " DL" becomes "⎕DL".
            Aval r = Call("⎕" + command.TrimStart(), rightArgument, leftArgument);

            return r;
        }

        public Aval GetVariable(string variableName)
        {
            Aval r = serverApl.GetVar(variableName, Who.WSEngine);

            return r;
        }

        public void SetVariable(string variableName, Aval value)
        {
            serverApl.PutVar(variableName, value, Who.WSEngine);

            return;
        }

        public Aval GetSysVariable(string variableName)
        {
            Aval r = serverApl.GetVar("⎕" + variableName, Who.WSEngine);

            return r;
        }

        public string SetSysVariable(string variableName, Aval value)
        {
            // Returns whatever text the engine's PutVar reports for the assignment.
            string r = serverApl.PutVar("⎕" + variableName, value, Who.WSEngine);

            return r;
        }

        public void Close()
        {
            serverApl.Shutdown();

            return;
        }

        public Aval SysCall0(string command)
        {
            Aval r = Call0("⎕" + command);

            return r;
        }

        public Aval SysCall1(string command, Aval rightArgument)
        {
            Aval r = Call1("⎕" + command, rightArgument);

            return r;
        }

        /// <summary>
        /// StartApl
        /// 
        /// Starts the APL engine for this user.
        /// </summary>
        private void StartApl()
        {
            string username = "APL64WsEngine";

            // Init Logger
            serverAplLogger = new AplMemoryBoundLogger(false);

            // Initialize APL64 Modularity
            ServiceRegistry serviceRegistry = new ServiceRegistry();
            ResourceLoader resourceLoader = new ResourceLoader();
            Bootstrapper bootstrapper = new Bootstrapper(serverAplLogger, serviceRegistry, resourceLoader);
            // This sets the process-wide service locator, so each new engine replaces the registry
            // set by the previous one.
            ServiceLocator.SetInstance(serviceRegistry);

            bootstrapper.RegisterPreStartUp(
                [
                    typeof(OsInfo).Assembly,
                    typeof(LoggerServiceWindows).Assembly,
                    typeof(XLTools).Assembly,
                    typeof(CseTools).Assembly,
                ]);
            bootstrapper.RegisterPluginsAndFeatures(null);

            IExternalConfiguration _externalConfiguration = serviceRegistry.Resolve<IExternalConfiguration>();

            // Initialize APL64
            serverApl = new Apl(serviceRegistry);
            serverApl.ProductName = username;
            serverApl.OsInfo = serviceRegistry.Resolve<BrideTo.Base.IOsInfo>();
            serverApl.LoggerService = serviceRegistry.Resolve<AlbeTix.Logger.ILoggerService>();

            // The server engine writes to the client session's logger, so its output appears
            // alongside the client's log.
            serverApl.Logger = clientApl.Logger;

            AplToFiles AplToFiles = new AplToFiles();
            AplToFiles.SetApl(serverApl);
            serverApl.AplToFiles = AplToFiles;

            serverApl.XLTools = serviceRegistry.Resolve<IXLTools>();
            serverApl.CseTools = serviceRegistry.Resolve<ICseTools>();

            serverApl.IsRunTime = false;

            // Session visibility is registered before configuration so that services resolving
            // ISessionVisibility get this instance.
            FakeSessionVisibility sessionVisibility = new FakeSessionVisibility();
            serviceRegistry.Register<ISessionVisibility>(sessionVisibility);
            serverApl.SessionVisibility = sessionVisibility;

            var args = new AlbeTix.AplCmdLineArgs.AplCmdLineArgs();

            String configError = string.Empty;

            var baseDir = AppContext.BaseDirectory;
            
            args.ConfigureAplInstance(
                baseDir,                              // Base path
                out configError,                      // Return any error here
                serverApl.IsRunTime,                  // This APL Instance is not a RunTime
                null                                  // Session output archive
                );

            // On configuration failure the remaining setup is skipped, and the engine is left
            // without host error maps, libraries or system state.
            if (!string.IsNullOrEmpty(configError))
            {
                MessageBox.Show("Configuration initialization failed:\r\n" + configError, username, MessageBoxButton.OK, MessageBoxImage.Error);

                return;
            }

            // Linux is checked first, then macOS. Any other platform is treated as Windows.
            var os = serverApl.OsInfo.IsLinux ? HostTypes.Unix : serverApl.OsInfo.IsMacOs ? HostTypes.MacOs : HostTypes.Windows;

            serverApl.hostErrorMapsForOs = args.hostErrorMappings.GetHostErrorMaps(os);

            serverApl.aplOutputBuffering = args.aplSessionOptions.aplOutputBuffering;

            serverApl.aplSysState = args.aplSysState;

            serverApl.OnInterpFail += serverApl_OnInterpFail;

            serverApl.CseTools.CseObjectOptions = args.cseObjectOptions;
            serverApl.CseTools.DefaultCseInstanceOptions = args.cseInstanceOptions;

            serverApl.aplLibraries = args.aplLibraries;

            // set other stuff

            serverApl.SuppressValueTips = args.aplEditorOptions.SuppressValueTips;

            serverApl.Apl64ConfigPath = args.Apl64ConfigPath;

            serverApl.AplA32CmdLineArgs = args.BrideTo32CmdLineArgs.ToString();

            serverApl.SortLocals = args.aplEditorOptions.FnEdSortLocals;
            serverApl.WhiteSpaceLocals = args.aplEditorOptions.FnEdWhiteSpaceLocals;

            // UcmdInitialize is cleared after use, so the same system state does not trigger a
            // second initialization.
            serverApl.InitializeUcmdFiles(((PortableAplSysState)args.aplSysState).UcmdInitialize);

            ((PortableAplSysState)args.aplSysState).UcmdInitialize = false;

            // Copies the commit-sync setting into SysOpts[1], which AplToFiles.FileSync reads.
            serverApl.SysOpts[1].val = (int)serverApl.aplSysState.ComponentFileCommitSync;
        }

        private void serverApl_OnInterpFail(string message, string details)
        {
            try
            {
                MessageBox.Show(message + "\n" + details, "Interpreter Information", MessageBoxButton.OK, MessageBoxImage.Information);
                // An interpreter failure ends the whole process with code 99, not just this
                // instance. If the message box itself throws, the process still exits, with -1.
                Environment.Exit(99);
            }
            catch // try hard to exit
            {
                Environment.Exit(-1);
            }
        }
    }
}
