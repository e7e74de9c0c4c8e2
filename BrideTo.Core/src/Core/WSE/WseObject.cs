/*
 * Implements the ⎕WSE system function. QuadWSE turns the right argument into an upper-cased action
 * name plus an optional vector of action arguments. ParseLeftArg resolves the target as "#" for
 * workspace-level actions or as an instance name, and WseAction dispatches both kinds to an
 * IWseManager. The async handler name and context held in the properties are handed to every
 * instance created here. ASYNCFOFI spreads a vector of arguments over temporary FOFI_ instances
 * and gathers per-request rows in the client's wseInfo.FOFI_RESULT. AsyncWaitProcess polls the
 * client's completion events until a condition holds, a deadline passes or the wait is cancelled.
 */
using System.Diagnostics;

using AlbeTix.Core.Interfaces;

using BrideTo.Data;
using static BrideTo.Core.Quad;

namespace BrideTo.Core.WSE;

internal class WseObject
{
    /// <summary>
    /// Manager that owns the instances; every action is forwarded to it by instance name.
    /// </summary>
    private IWseManager _wseManager;
    /// <summary>
    /// Client interpreter whose wseInfo, async events and counters are read and written during
    /// ASYNCFOFI and AsyncWaitProcess.
    /// </summary>
    private Apl clientApl;    

    /// <summary>
    /// Name of the APL function that handles the results of asynchronous calls
    /// </summary>
    public string AsyncHandlerAplFnName { get; set; } = "";

    /// <summary>
    /// Context object passed to the instances for asynchronous calls
    /// </summary>
    public Aval? AsyncContext { get; set; }

    /// <summary>
    /// Stores both collaborators; the async handler name starts empty, so ASYNCCALL is refused
    /// until ASYNCHANDLER sets one.
    /// </summary>
    public WseObject(IWseManager wseManager, Apl clientApl)
    {
        this.clientApl = clientApl;
        this._wseManager = wseManager;
    }

    /// <summary>
    /// Workspace Executable Zone (WSE)
    /// </summary>
    /// <param name="wseSelfParent"></param>
    /// <param name="leftArg"></param>
    /// <param name="rightArg"></param> 
    internal Aval? QuadWSE(string wseSelfParent, Aval? leftArg, Aval rightArg)
    {
        // get the object name from the leftArg
        var wseLeftArgText = ParseLeftArg(wseSelfParent, leftArg);
        // The action stays empty and the arguments stay null unless a case below fills them; a
        // nested vector such as ('CALL' 'fn' 5) yields action "CALL" and the two-element argument
        // vector ('fn' 5).
        var wseAction = string.Empty;
        Aval? wseActionArgs = null;

        // this must be a keyword
        switch (rightArg.Type)
        {
            // Character data of rank 0 or 1 is read whole as the action name, so 'count' works
            // with no arguments.
            case DT.Zc:
            case DT.Char:
                if (rightArg.Rank > 1) throw new RankError("WSE: Right argument");
                wseAction = rightArg.GetString();
                break;
            case DT.String:
                // A string must be a scalar to be read as an action name.
                if (rightArg.Rank != 0) throw new RankError("WSE: Right argument");
                wseAction = rightArg.GetString();
                break;
            // A nested scalar is read as a bare action name, while a nested vector carries the
            // action first and its arguments after it.
            case DT.Aval:
                switch (rightArg.Rank)
                {
                    case 0:
                        wseAction = rightArg.GetString();
                        break;
                    case 1:
                        var parms = rightArg.Pick(0);
                        if (!(parms.Type is DT.Zc or DT.Ucs or DT.String or DT.Char))
                        {
                            throw new DomainError("WSE Right argument: 1st element: WSE Action must be text data type");
                        }
                        wseAction = parms.GetString();

                        // Copies elements 1 onward into a new vector one shorter than the input,
                        // so a one-element vector gives an empty argument vector rather than null.
                        wseActionArgs = new Aval(DT.Aval, rightArg.Shape[0] - 1);
                        for (int n = 1; n < rightArg.Shape[0]; n++)
                        {
                            wseActionArgs.UnPick(n - 1, rightArg.Pick(n));
                        }
                        break;
                    default:
                        throw new DomainError("WSE: Invalid right argument rank");
                }
                break;
            default:
                throw new DomainError("WSE: Invalid right argument type");
        }

        // Trimming and upper-casing make " count" and "COUNT" select the same case in WseAction.
        wseLeftArgText = wseLeftArgText.Trim();
        wseAction = wseAction.Trim().ToUpperInvariant();

        return WseAction(clientApl, wseLeftArgText, wseAction, wseActionArgs);
    }

    /// <summary>
    /// Picks the workspace-level switch when the target is exactly "#" and the instance switch
    /// otherwise. Each case either sets result, returns directly or throws. Any non-null result is
    /// demoted before it is returned.
    /// </summary>
    private Aval? WseAction(Apl clientApl, string wseLeftArgText, string wseAction, Aval? wseActionArgs)
    {
        var isWsElevel = wseLeftArgText.Equals("#");

        Aval? result = null;

        if (isWsElevel)
        {
            #region ⎕WSE

            switch (wseAction)
            {
                case "ASYNCCANCELALL":
                    _wseManager.AsyncCancelAll();
                    break;

                // With no arguments this only reports the current handler name; with exactly one
                // argument it also replaces it, and still returns the old name.
                case "ASYNCHANDLER":
                    var name = AsyncHandlerAplFnName;
                    result = Aval.MakeChars(name); // initialize the result in case this is the action

                    // this is a double duty function if args are present it is the set action
                    if (wseActionArgs is not null)
                    {
                        // The handler may not change while any asynchronous task runs, since
                        // running calls report to the handler name current when they finish.
                        if (wseActionArgs.Shape[0] == 1)
                        {
                            if (_wseManager.AsyncAnyTaskRunning())
                                throw new SequenceError("WSE: Asynchronous task(s) are running");

                            AsyncHandlerAplFnName = wseActionArgs.Pick(0).GetString();
                        }
                        else throw new LengthError();
                    }
                    break;

                case "ASYNCANYTASKRUNNING":
                    result = new Aval(_wseManager.AsyncAnyTaskRunning());
                    break;

                case "ASYNCAVAILABLESERVERNAMES":
                    result = Aval.MakeCharMat(_wseManager.AsyncAvailableServerNames());
                    break;

                case "ASYNCFOFI":
                    // New action for async call of an external function as parallel process
                    // Right function argument takes 6 arguments
                    //    ASYNCFOFI FofiArgs
                    // [0] nWseInstances      number of Instances to create
                    // [1] wsPath             path to plugin dll
                    // [2] fnName             name of function to run asynchronously
                    // [3] fnTimeout          function timeout
                    // [4] fnArgs             vector of argument values for ⎕WSE function calls
                    // [5] overallTimeout     timeout for all calls to complete

                    result = new Aval(DT.Aval, [2]);

                    // Any asynchronous activity already in progress would share the instance pool
                    // and completion counters that this action relies on.
                    if (_wseManager.AsyncAnyTaskRunning())
                        throw new SequenceError("WSE: Asynchronous task(s) are running");

                    if ((wseActionArgs?.Shape[0] ?? 0) != 6) throw new LengthError("WSE: There must be six or seven arguments");

                    // Each numeric argument is checked before any instance is created, so bad
                    // input fails without side effects.
                    int nServers =  wseActionArgs.PickInt(0);
                    if (nServers < 1) throw new DomainError("WSE: nServers must be at least 1");

                    string wsPath = wseActionArgs.PickString(1);
                    if (!File.Exists(wsPath)) throw new DomainError("WSE: Cannot access wsPath: " + wsPath);

                    string fnName = wseActionArgs.PickString(2);

                    int fnTimeOut = wseActionArgs.PickInt(3);
                    if (fnTimeOut < 1) throw new DomainError("WSE: fnTimeOut must be at least 1");

                    var fnArgs = wseActionArgs.Pick(4); // vector of arguments
                    if (fnArgs.Rank != 1) throw new RankError("WSE: fnArgs");
                    if (fnArgs.Shape[0] < 1) throw new DomainError("WSE: fnArgs must have at least one element");

                    int overallTimeout = wseActionArgs.PickInt(5);
                    if (overallTimeout < 1) throw new DomainError("WSE: overallTimeout must be at least 1");

                    try
                    {
                        // Pre-fills one four-element row per request with placeholder text and its
                        // index n, so requests that never finish still have a row in the result.
                        clientApl.wseInfo.FOFI_RESULT = new Aval(DT.Aval, fnArgs.Length);

                        for (int n = 0; n < fnArgs.Length; n++)
                        {
                            var nn = new Aval(DT.Aval, 4);
                            nn.UnPick(0, Aval.MakeChars("Not processed yet"));
                            nn.UnPick(1, new Aval(n));
                            nn.UnPick(2, Aval.MakeChars("Not processed yet"));
                            nn.UnPick(3, Aval.MakeChars("Not processed yet"));

                            nn.IpDemote();
                            clientApl.wseInfo.FOFI_RESULT.UnPick(n, nn);
                            clientApl.wseInfo.FOFI_RESULT.IpDemote();
                        }

                        // Creates instances FOFI_0 to FOFI_{nServers-1}, each loaded from wsPath.
                        // Then FOFI_0 evaluates 3≠⎕NC on the quoted function name, with embedded
                        // quotes doubled so a name like a'b becomes 'a''b'.
                        for (int n = 0; n < nServers; n++)
                        {
                            _wseManager.CreateInstance($"FOFI_{n}", AsyncHandlerAplFnName, AsyncContext, clientApl);
                            _wseManager.SysCall1($"FOFI_{n}", "LOAD", new Aval(wsPath));
                        }

                        // does the target fn exist in the workspace?
                        if (_wseManager.Exec("FOFI_0", "3≠⎕NC '" + fnName.Replace("'", "''") + "'").GetBool())
                        {
                            // Removes the instances just created before reporting the missing
                            // function.
                            AsyncFOFI_CleanUp();
                            throw new DomainError("WSE: Function " + fnName + " not found in workspace " + wsPath);
                        }

                        // Overwritten by each AsyncWaitProcess call; only the waits themselves
                        // matter here, not the counts they return.
                        int leftOver = 0;
                        int numberFinished = 0;
                        int numberFailed = 0;

                        // this on is picked up by the handler
                        clientApl.wseInfo.IsFOFI = true;

                        // Measures the overall timeout, which is compared against elapsed
                        // milliseconds, while fnTimeOut is passed to AsyncWaitProcess as seconds.
                        var watch2 = new System.Diagnostics.Stopwatch();
                        watch2.Start();

                        // Requests are sent in index order, one per free instance; the loop only
                        // blocks when every instance is busy.
                        for (var n = 0; n < fnArgs.Length; n++)
                        {
                            // have we exceeded the overall timeout
                            if (watch2.ElapsedMilliseconds > overallTimeout)
                            {
                                // Marks this request and every later one as cancelled by overall
                                // timeout, overwriting their placeholder rows.
                                for (var m = n; m < fnArgs.Length; m++)
                                {
                                    var nn = new Aval(DT.Aval, 4);
                                    nn.UnPick(0, Aval.MakeChars("No ⎕WSE Instance used"));
                                    nn.UnPick(1, new Aval(m));
                                    nn.UnPick(2, Aval.MakeChars("Cancelled"));
                                    nn.UnPick(3, Aval.MakeChars("Overall timeout expired"));

                                    nn.IpDemote();
                                    clientApl.wseInfo.FOFI_RESULT.UnPick(m, nn);
                                    clientApl.wseInfo.FOFI_RESULT.IpDemote();
                                }

                                // Setting n to the length ends the for loop after this pass.
                                n = fnArgs.Length; // get out of the loop
                            }
                            else
                            {
                                // get an available Instance for the AsyncCall
                                var instanceAvailable = _wseManager.AsyncAvailableServerNames();
                                // Takes the first free instance name if there is one. Otherwise it
                                // waits up to fnTimeOut seconds for pending completions, fails if
                                // all nServers are still busy, and takes the first free name after
                                // the wait. The request index n goes where ASYNCCALL puts its call
                                // arguments, and the nth fnArgs element goes in the context
                                // position.
                                string instance;

                                if (instanceAvailable.Length != 0)
                                {
                                    instance = instanceAvailable[0];
                                }
                                else
                                {
                                    // wait for something to happen
                                    (leftOver, numberFinished, numberFailed) = AsyncWaitProcess(fnTimeOut, true, true);

                                    // if none are available, there is a timeout error
                                    if (nServers == _wseManager.AsyncTasksRunning())
                                    {
                                        // With every instance still busy after a full fnTimeOut
                                        // wait, the whole batch is abandoned and its instances
                                        // cleared.
                                        AsyncFOFI_CleanUp();
                                        throw new DomainError($"WSE: No servers available for processing request #{n}: Consider increasing fnTimeout {fnTimeOut}");
                                    }

                                    // if after the wait, there is an available instance try again
                                    instance = _wseManager.AsyncAvailableServerNames()[0];
                                }

                                // send the request
                                _wseManager.AsyncCall(instance, new Aval(n), fnName, fnArgs.Pick(n), null);
                            }
                        } // for all requests

                        // ok, wait for everything to finish
                        (leftOver, numberFinished, numberFailed) = AsyncWaitProcess(fnTimeOut, true, true);

                        // The rows now hold whatever the handler wrote while IsFOFI was set, plus
                        // any placeholder or cancellation rows left.
                        result = clientApl.wseInfo.FOFI_RESULT;

                        // we need to pass a reference back to Apl/Hobbes to pick this up
                        result.IpDemote();

                        // Cleanup replaces wseInfo.FOFI_RESULT with a constant, so result must be
                        // captured before this call.
                        AsyncFOFI_CleanUp();
                    }
                    catch (Exception e)
                    {
                        // Every failure inside the try, including the DomainErrors raised above,
                        // clears the FOFI_ instances and is reported as an AplError carrying the
                        // original message.
                        AsyncFOFI_CleanUp();
                        throw new AplError("WSE: FOFI failed: " + e.Message);
                    }
                    break;

                case "ASYNCTASKSRUNNING":
                    result = new Aval(_wseManager.AsyncTasksRunning());
                    break;

                case "ASYNCWAIT":
                    // One to three arguments set delay in seconds, then all, then final; no
                    // arguments or more than three raise LengthError.
                    double delay = 0;
                    bool all = false;
                    bool final = false;

                    switch (wseActionArgs?.Nelm ?? 0)
                    {
                        case 1:
                            delay = wseActionArgs.PickDouble(0);
                            break;
                        case 2:
                            delay = wseActionArgs.PickDouble(0);
                            all = wseActionArgs.PickBool(1);
                            break;
                        case 3:
                            delay = wseActionArgs.PickDouble(0);
                            all = wseActionArgs.PickBool(1);
                            final = wseActionArgs.PickBool(2);
                            break;

                        default: throw new LengthError();
                    }

                    // this can block in a ⎕SC
                    (int waitLeftOver, int waitFinished, int waitFailed) = AsyncWaitProcess(delay, all, final);

                    // Returns the three counts from AsyncWaitProcess directly, in the order
                    // running, finished and pending completion, skipping the demotion at the end
                    // of WseAction.
                    return new Aval(waitLeftOver, waitFinished, waitFailed);

                case "CLEAR":
                    _wseManager.Clear();
                    break;

                case "COUNT":
                    result = new Aval(_wseManager.GetCount());
                    break;

                case "CREATE":
                    if (wseActionArgs is null) throw new DomainError($"WSE: Missing argument for action: {wseAction}");

                    // Only the first argument is used as the name. Unlike NEW, this does not
                    // reject a name that already exists, and the result is the name returned by
                    // CreateInstance.
                    string newInstance = wseActionArgs.Pick(0).GetString();

                    // The prefix is reserved because AsyncFOFI_CleanUp deletes every instance
                    // whose name starts with FOFI_.
                    if(newInstance.StartsWith("FOFI_"))  throw new DomainError("WSE: Instance names beginning with 'FOFI_' are reserved for the AsyncFOFI action");

                    result = Aval.MakeChars(_wseManager.CreateInstance(newInstance, AsyncHandlerAplFnName, AsyncContext, clientApl));
                    break;

                case "HELP":
                case "?":
                    result = Aval.MakeChars(_wseManager.GetDocSummary());
                    break;

                case "INSTANCES":
                    // Names are copied into a list first, so the count and the indexed reads below
                    // see the same snapshot.
                    List<string> names = _wseManager.GetInstances().ToList();
                    int count = names.Count;
                    // With no instances the empty result still holds its prototype, an empty name.
                    if (count == 0) { result = Aval.MakeEmpty([0], Aval.MakeChars("")); break; }
                    result = new Aval(DT.Aval, [count]);
                    for (int n = 0; n < count; n++)
                    {
                        result.UnPick(n, Aval.MakeChars(names[n]));
                    }
                    // Demotion turns the nested vector of names into whatever simpler form
                    // Aval.Demote gives.
                    result = Aval.Demote(result); // demote it
                    break;

                case "NEW":
                    if (wseActionArgs is null) throw new DomainError($"WSE: Missing argument for action: {wseAction}");

                    string newInstance2 = wseActionArgs.Pick(0).GetString();

                    // NEW refuses an existing name, unlike CREATE, then applies the same FOFI_
                    // reservation.
                    if (_wseManager.IsValidInstance(newInstance2))
                        throw new DomainError($"WSE: Instance {newInstance2} already exists");

                    if (newInstance2.StartsWith("FOFI_"))
                        throw new DomainError("WSE: Instance names beginning with 'FOFI_' are reserved for the AsyncFOFI action");

                    result = Aval.MakeChars(_wseManager.CreateInstance(newInstance2, AsyncHandlerAplFnName, AsyncContext, clientApl));
                    break;

                default:
                    throw new DomainError($"WSE: Unknown ⎕WSE object action: {wseAction}");
            }

            #endregion
        }
        else
        {

            #region ⎕INSTANCE

            // does it exist?
            if (!_wseManager.IsValidInstance(wseLeftArgText))
                throw new DomainError($"WSE: Instance {wseLeftArgText} not found");

            // Every action here targets the instance named by the left argument, whose existence
            // was just checked.
            switch (wseAction)
            {
                case "ASYNCCALL":
                    // An instance runs one asynchronous task at a time, so a second call is
                    // refused while the first is still running.
                    if (_wseManager.AsyncTaskIsRunning(wseLeftArgText))
                        throw new SequenceError("WSE: An asynchronous task is running");

                    if (string.IsNullOrWhiteSpace(AsyncHandlerAplFnName))
                    {
                        throw new SequenceError("WSE: AsyncHandler not set");
                    }

                    // Name class 3 means the handler name must refer to a function in the client
                    // workspace, not just be non-blank.
                    if(NC(clientApl, null!, Aval.MakeChars(AsyncHandlerAplFnName)).GetInt() != 3)
                    {
                        throw new SequenceError($"WSE: AsyncHandler function {AsyncHandlerAplFnName} not defined");
                    }

                    // Arguments are [0] call arguments, [1] function name, optional [2] context
                    // and optional [3] extra data; fewer than two elements fail on the Pick.
                    var argsAsync = (wseActionArgs ?? throw new LengthError()).Pick(0);
                    var nameAsync = wseActionArgs.Pick(1).GetString();
                    Aval? context = wseActionArgs.Shape[0] > 2 ? wseActionArgs.Pick(2) : null;
                    Aval? myData = wseActionArgs.Shape[0] > 3 ? wseActionArgs.Pick(3) : null;
                    (_, string err) = _wseManager.AsyncCall(wseLeftArgText, argsAsync, nameAsync, context, myData);
                    // Only the error text from AsyncCall is inspected; a non-blank text means the
                    // call was not started.
                    if (!string.IsNullOrWhiteSpace(err))
                    {
                        throw new SequenceError("WSE: AsyncCall failed: " + err);
                    }
                    return null; // cannot call to see if it fails because it hu is asynchronous

                case "ASYNCCANCEL":
                    // The result is whatever Aval the manager returns for the cancel.
                    result = _wseManager.AsyncCancel(wseLeftArgText);
                    break;

                case "ASYNCSTATUS":
                    result = Aval.MakeChars(_wseManager.AsyncStatus(wseLeftArgText));
                    break;

                case "ASYNCTASKISRUNNING":
                    // Like ASYNCCALL, this passes the instance name to AsyncTaskIsRunning.
                    result = new Aval(_wseManager.AsyncTaskIsRunning(wseLeftArgText));
                    break;

                case "CALL":
                    // CALL chooses Call0, Call1 or Call by argument count. For example, ('fn' 5)
                    // has two elements and goes to Call1 with 5 as the right argument.
                    if (_wseManager.AsyncTaskIsRunning(wseLeftArgText))
                        throw new SequenceError("WSE: An asynchronous task is running");

                    if (wseActionArgs is null) throw new DomainError($"WSE: Missing arguments for action: {wseAction}");

                    result = wseActionArgs.Shape[0] switch
                    {
                        1 => _wseManager.Call0(wseLeftArgText, wseActionArgs.Pick(0).GetString()),
                        2 => _wseManager.Call1(wseLeftArgText, wseActionArgs.Pick(0).GetString(), wseActionArgs.Pick(1)),
                        3 => _wseManager.Call(wseLeftArgText, wseActionArgs.Pick(0).GetString(), wseActionArgs.Pick(1), wseActionArgs.Pick(2)),
                        _ => throw new DomainError($"WSE: Invalid arguments for action: {wseAction}"),
                    };
                    break;

                case "CALLNOW":
                    // Like CALL but without the running-task check, and with one method that
                    // receives null for absent arguments.
                    if (wseActionArgs is null) throw new DomainError($"WSE: Missing arguments for action: {wseAction}");

                    result = wseActionArgs.Shape[0] switch
                    {
                        1 => _wseManager.CallNow(wseLeftArgText, wseActionArgs.Pick(0).GetString(), null, null),
                        2 => _wseManager.CallNow(wseLeftArgText, wseActionArgs.Pick(0).GetString(), wseActionArgs.Pick(1), null),
                        3 => _wseManager.CallNow(wseLeftArgText, wseActionArgs.Pick(0).GetString(), wseActionArgs.Pick(1), wseActionArgs.Pick(2)),
                        _ => throw new DomainError($"WSE: Invalid arguments for action: {wseAction}"),
                    };
                    break;

                case "DELETE":
                    // Returns the deleted instance's name so the caller can confirm which one was
                    // removed.
                    _wseManager.Clear(wseLeftArgText);
                    result = Aval.MakeChars(wseLeftArgText);
                    break;

                case "EXEC":
                    if (_wseManager.AsyncTaskIsRunning(wseLeftArgText))
                        throw new SequenceError("WSE: An asynchronous task is running");

                    if (wseActionArgs is null) throw new DomainError($"WSE: Missing argument for action: {wseAction}");

                    // Only the first argument is used, as the expression text run inside the
                    // instance.
                    result = _wseManager.Exec(wseLeftArgText, wseActionArgs.Pick(0).GetString());
                    break;

                case "GETSYSVARIABLE":
                case "GETSYSVAR":
                    if (wseActionArgs is null) throw new DomainError($"WSE: Missing argument for action: {wseAction}");
                    string sysVarName = wseActionArgs.Pick(0).GetString();
                    // The name is checked against the client parser's system-name table before the
                    // instance is asked for it.
                    CheckForValidSysVarName(sysVarName, wseAction);
                    result = _wseManager.GetSysVariable(wseLeftArgText, sysVarName);
                    break;

                case "GETVARIABLE":
                case "GETVAR":
                    if (wseActionArgs is null) throw new DomainError($"WSE: Missing argument for action: {wseAction}");
                    result = _wseManager.GetVariable(wseLeftArgText, wseActionArgs.Pick(0).GetString());
                    break;

                case "LOADWS":
                    if (_wseManager.AsyncTaskIsRunning(wseLeftArgText))
                        throw new SequenceError("WSE: An asynchronous task is running");
                    if (wseActionArgs is null) throw new DomainError($"WSE: Missing arguments for action: {wseAction}");

                    // Loads through the same LOAD system call that ASYNCFOFI uses for each FOFI_
                    // instance, passing the argument unchanged.
                    _wseManager.SysCall1(wseLeftArgText, "LOAD", wseActionArgs.Pick(0));
                    break;

                case "SETSYSVARIABLE":
                case "SETSYSVAR":
                    if (_wseManager.AsyncTaskIsRunning(wseLeftArgText))
                        throw new SequenceError("WSE: An asynchronous task is running");

                    if (wseActionArgs is null) throw new DomainError($"WSE: Missing arguments for action: {wseAction}");
                    // Exactly two arguments are required, the system variable name and its new
                    // value.
                    if (wseActionArgs.Shape[0] != 2) throw new LengthError($"WSE: Missing arguments for action: {wseAction}");
                    string sysVarName2 = wseActionArgs.Pick(0).GetString();
                    CheckForValidSysVarName(sysVarName2, wseAction);
                    _wseManager.SetSysVariable(wseLeftArgText, sysVarName2, wseActionArgs.Pick(1));
                    break;

                case "SETVARIABLE":
                case "SETVAR":
                    if (_wseManager.AsyncTaskIsRunning(wseLeftArgText))
                        throw new SequenceError("WSE: An asynchronous task is running");

                    if (wseActionArgs is null) throw new DomainError($"WSE: Missing arguments for action: {wseAction}");
                    if (wseActionArgs.Shape[0] != 2) throw new LengthError($"WSE: Missing arguments for action: {wseAction}");
                    _wseManager.SetVariable(wseLeftArgText, wseActionArgs.Pick(0).GetString(), wseActionArgs.Pick(1));
                    break;

                case "SYSCOMMAND":
                    if (_wseManager.AsyncTaskIsRunning(wseLeftArgText))
                        throw new SequenceError("WSE: An asynchronous task is running");

                    if (wseActionArgs is null) throw new DomainError($"WSE: Missing argument for action: {wseAction}");
                    _wseManager.SysCommand(wseLeftArgText, wseActionArgs.Pick(0).GetString());
                    break;

                case "SYSCALL":
                    if (_wseManager.AsyncTaskIsRunning(wseLeftArgText))
                        throw new SequenceError("WSE: An asynchronous task is running");

                    if (wseActionArgs is null) throw new DomainError($"WSE: Missing arguments for action: {wseAction}");

                    // Chooses SysCall0, SysCall1 or SysCall by argument count, in the same way
                    // CALL does.
                    result = wseActionArgs.Shape[0] switch
                    {
                        1 => _wseManager.SysCall0(wseLeftArgText, wseActionArgs.Pick(0).GetString()),
                        2 => _wseManager.SysCall1(wseLeftArgText, wseActionArgs.Pick(0).GetString(), wseActionArgs.Pick(1)),
                        3 => _wseManager.SysCall(wseLeftArgText, wseActionArgs.Pick(0).GetString(), wseActionArgs.Pick(1), wseActionArgs.Pick(2)),
                        _ => throw new DomainError($"WSE: Invalid arguments for action: {wseAction}"),
                    };
                    break;

                case "VARIABLE":
                    if (wseActionArgs is null) throw new DomainError($"WSE: Missing arguments for action: {wseAction}");

                    // One argument reads a variable and two set it; only the set is refused while
                    // a task runs, so reads work during asynchronous calls.
                    if (wseActionArgs.Shape[0] == 1) result = _wseManager.GetVariable(wseLeftArgText, wseActionArgs.Pick(0).GetString());
                    else if (wseActionArgs.Shape[0] == 2)
                    {
                        if (_wseManager.AsyncTaskIsRunning(wseLeftArgText))
                            throw new SequenceError("WSE: An asynchronous task is running");

                        _wseManager.SetVariable(wseLeftArgText, wseActionArgs.Pick(0).GetString(), wseActionArgs.Pick(1));
                    }
                    else throw new LengthError($"WSE: Invalid arguments for action: {wseAction}");

                    break;

                default:
                    throw new DomainError($"WSE: Unknown ⎕WSE instance action: {wseAction}");
            }

            #endregion
        }

        // Actions that produce no value return null rather than an empty array.
        if(result is null) return null;

        // Demotion is done in place on the result object, which for ASYNCFOFI is the same object
        // the client held as FOFI_RESULT.
        result.IpDemote();
        return result;
    }

    /// <summary>
    /// Returns "#" or a validated instance name. An absent or empty left argument falls back to
    /// wseSelfParent, and if that is also empty a ValenceError is raised.
    /// </summary>
    private string ParseLeftArg(string wseSelfParent, Aval? leftArg)
    {
        // A supplied left argument must be character data of rank 0 or 1, mirroring the checks on
        // a character right argument.
        if (leftArg is not null)
        {
            if (leftArg.Type is not (DT.Char or DT.Zc or DT.Ucs or DT.String))
                throw new DomainError("WSE left argument");

            if (leftArg.Rank > 1) throw new RankError("WSE left argument");
        }
        else leftArg = new Aval(""); // no left arg

        // A null left argument was replaced with an empty string above, so this always reads text.
        var wseLeftArgText = leftArg.GetString();

        // if empty it could be a function trying to create a Zone
        if (string.IsNullOrEmpty(wseLeftArgText))
        {
            // An empty left argument is allowed only when the caller runs inside an instance that
            // supplied its own name.
            if (string.IsNullOrEmpty(wseSelfParent)) throw new ValenceError("No ⎕WSE left argument and ⎕WseSelf is empty");

            wseLeftArgText = wseSelfParent;
        }

        // validate it is a name
        if (wseLeftArgText != "#" && string.IsNullOrEmpty(Apl.CheckName(wseLeftArgText))) throw new SyntaxError("WSE left argument");

        // The name is returned untrimmed; QuadWSE trims it before dispatch.
        return wseLeftArgText;
    }

    /// <summary>
    /// Scans one identifier from the start of the text and requires the parser to find it among
    /// system names; otherwise the action fails with a DomainError naming the text.
    /// </summary>
    private void CheckForValidSysVarName(string sysVarName, string wseAction)
    {
        int s = 0;
        if(Parser.LookupQname(Parser.ScanID(new Chars(sysVarName, 0, -1), ref s, sysVarName.Length)) is null)
        {
            throw new DomainError("WSE: " + sysVarName + " not recognized for action: " + wseAction);
        }
    }

    /// <summary>
    /// Restores the client to its non-FOFI state and deletes every FOFI_ instance. It runs on
    /// success, on the missing-function path and on any exception.
    /// </summary>
    private void AsyncFOFI_CleanUp()
    {
        clientApl.wseInfo.IsFOFI = false;
        // Resets the shared result to a fixed constant so a later batch starts without old rows.
        clientApl.wseInfo.FOFI_RESULT = Aval.Const(MC.MC0RHO0);
        var names = _wseManager.GetInstances().ToList();

        foreach (string name in names)
        {
            // Instance names are snapshotted into a list before the loop, so clearing instances
            // does not disturb the iteration.
            if (name.StartsWith("FOFI_")) _wseManager.Clear(name);
        }
    }

    /// <summary>
    /// Wait for asynchronous process to end
    /// </summary>
    /// <param name="delay">Time in seconds to wait</param>
    /// <param name="all">Wait for all of them to be finished</param>
    /// <param name="final">wait for completion fn to finish</param>
    /// <returns></returns>
    private (int leftOver, int numberFinished, int numberFailed) AsyncWaitProcess(double delay = 0, bool all = false, bool final = false)
    {
        // Converts delay in seconds to a Stopwatch tick deadline. With a frequency of 10,000,000
        // and a delay of 2.5, end is now plus 25,000,000 ticks.
        long f = Stopwatch.Frequency;
        // Caps delay at the largest number of seconds whose tick count fits in a long, so the
        // multiplication cannot exceed the long range.
        double f2 = Convert.ToDouble(long.MaxValue / f);
        long now = Stopwatch.GetTimestamp();
        long end = Math.Min(long.MaxValue, (long)(now + (f * (Math.Min(delay, f2)))));

        // we should notify ⎕SC or ⎕DQ that someone wants to cancel
        bool cancel = false;

        // The polling loop runs as a callback of clientApl.Wait, together with a label for the
        // wait and a cancel callback that sets the cancel flag.
        clientApl.Wait(Who.Interp, Who.Any,
            si =>"<[⎕WSE;AsyncWait]",
            () => 
        {
            // A do-while always polls at least once, so a zero delay still checks the events a
            // single time before returning.
            do
            {
                // run in 32-bit ⎕DQ for a "bit" if we're supporting a 32-bit process
                if(clientApl.IsA32Running)
                {
                    // When the 32-bit process is running, each pass first gives it a turn through
                    // DoGiveDL.
                    if (cancel) return;
                    clientApl.Executor.DoGiveDL();
                }

                // escape first, if we're canceling
                if (cancel) return;

                // final waits on the completion-pending event and count, so it tracks handler
                // runs. Otherwise the loop waits on the call-complete event and running count.
                if (final)
                {
                    // A missing event leaves nothing to wait on, so the wait ends at once and the
                    // counts below are still returned.
                    if (clientApl.AsyncCallCompletionPendingEvent == null) return;

                    // Each signal ends the wait when all is false; when all is true it ends only
                    // once the pending completion count, read under SyncApl, reaches zero.
                    if (clientApl.AsyncCallCompletionPendingEvent.WaitOne(1)) // 1 millisecond delay to allow ⎕DQ to work at the same time
                    {
                        if (all)
                        {
                            // are any tasks still running
                            lock (clientApl.SyncApl)
                            {
                                if (clientApl.AsyncCallCompletionPendingCount == 0)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // ok, one of them ended, return to the caller
                            break;
                        }
                    }
                }
                else
                {
                    // Same structure as the final branch, but it reads the call-complete event and
                    // the running count instead.
                    if (clientApl.AsyncCallCompleteEvent == null) return;

                    if (clientApl.AsyncCallCompleteEvent.WaitOne(1)) // 1 millisecond delay to allow ⎕DQ to work at the same time
                    {
                        if (all)
                        {
                            // are any tasks still running
                            lock (clientApl.SyncApl)
                            {
                                if (clientApl.AsyncCallRunningCount == 0)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // ok, one of them ended, return to the caller
                            break;
                        }
                    }
                }
            } while (Stopwatch.GetTimestamp() < end) ;
        },
        () => { cancel = true;}
        );

        // Counts are read together under SyncApl so they describe one moment, even though tasks
        // may finish in the background.
        int running = 0;
        int finished = 0;
        int pending = 0;

        lock(clientApl.SyncApl)
        {
            running = clientApl.AsyncCallRunningCount;
            // Finished is derived as every instance not running; with 4 instances and 1 running
            // the result is (1, 3, pending).
            finished = _wseManager.GetCount() - running;
            pending = clientApl.AsyncCallCompletionPendingCount;
        }

        // The tuple names say leftOver, numberFinished and numberFailed, but the values are the
        // running count, the derived finished count and the pending completion count.
        return (running, finished, pending);
    }
}
