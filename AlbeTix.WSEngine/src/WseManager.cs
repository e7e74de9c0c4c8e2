/*
 * Keeps a name-to-engine table of ⎕WSE instances, each an Engine with its own server APL
 * interpreter, and routes instance actions to the engine stored under the given name.
 * CreateInstance must run first: it builds the engine, hands it the async handler function name,
 * and keeps the client interpreter that CallNow later waits on. Most instance actions check
 * IsValidInstance and answer an unknown name with null, an empty string, false or nothing rather
 * than an exception. The async queries read each engine's IsAsyncTaskRunning flag, which the
 * engine sets when an AsyncCall starts and clears on completion or cancel.
 */
using AlbeTix.Common;
using AlbeTix.Core.Interfaces;
using BrideTo.Core;
using BrideTo.Data;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace AlbeTix.WSEngine
{
    /// <summary>
    /// This is a manager class for single engine (for multiple instance) implementation of APL WSE Service
    /// This code implement manager interface
    /// </summary>

    [RegisterAs(Lifespan.Singleton)]
    public class WseManager : IWseManager
    {
        /// <summary>
        /// Keyed by instance name with the default string comparer, so names match case-sensitively
        /// and exactly: "Srv1" and "srv1" are two instances.
        /// </summary>
        internal Dictionary<string, Engine> _engineInstances = new Dictionary<string, Engine>();
        /// <summary>
        /// Set by the latest CreateInstance call; CallNow is only reached after that, because it
        /// first requires a valid instance name.
        /// </summary>
        internal Apl clientApl;

        // ===

        public string AsyncHandlerAplFnName { get; set; } = "";

        public Aval AsyncContext { get; set; } = Aval.MakeChars("");

        // ===

        public bool AsyncAnyTaskRunning()
        {
            // Returns on the first engine found busy, so the scan stops early; with no engines it
            // answers false.
            foreach (var item in _engineInstances)
            {
                if (item.Value.IsAsyncTaskRunning)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Lists the names of idle engines; with instances A, B, C and only B running an async
        /// call, the result is A and C.
        /// </summary>
        public string[] AsyncAvailableServerNames()
        {
            List<string> available = new List<string>();

            foreach (var item in _engineInstances)
            {
                if (!item.Value.IsAsyncTaskRunning)
                {
                    available.Add(item.Key);
                }
            }

            return available.ToArray();
        }

        /// <summary>
        /// The engine itself refuses a second call while its flag is set, returning a null task
        /// with the message "Already running a task"; an unknown name yields a null task with an
        /// empty message.
        /// </summary>
        public (Task, String) AsyncCall(string instanceName, Aval asyncContext, string fnName, Aval rArg, Aval lArg)
        {
            if (IsValidInstance(instanceName))
            {
                return _engineInstances[instanceName].AsyncCall(instanceName, asyncContext, fnName, rArg, lArg);
            }
            else
            {
                return (null, "");
            }
        }

        /// <summary>
        /// Wraps the engine's answer as an APL boolean; it stays false for an unknown name or when
        /// the engine has no task or token source to cancel.
        /// </summary>
        public Aval AsyncCancel(String instanceName)
        {
            bool cancelled = false;

            if (IsValidInstance(instanceName))
            {
                cancelled = _engineInstances[instanceName].AsyncCancel();
            }

            return new Aval(cancelled);
        }

        /// <summary>
        /// Asks every engine to cancel, idle ones included; an idle engine with no task simply
        /// returns false, and the results are discarded.
        /// </summary>
        public void AsyncCancelAll()
        {
            foreach (var engine in _engineInstances.Values)
            {
                engine.AsyncCancel();
            }
        }

        /// <summary>
        /// Gives the name of the engine's Task.Status, such as "Running" or "RanToCompletion"; an
        /// empty string means either an unknown name or no async call yet on that engine.
        /// </summary>
        public string AsyncStatus(string instanceName)
        {
            if (IsValidInstance(instanceName))
            {
                return _engineInstances[instanceName].AsyncStatus();
            }
            else
            {
                return "";
            }
        }

        public bool AsyncTaskIsRunning(string instanceName)
        {
            // Short-circuits, so the dictionary indexer is only reached for a name already known
            // to exist.
            return IsValidInstance(instanceName) && _engineInstances[instanceName].IsAsyncTaskRunning;
        }

        /// <summary>
        /// Counts busy engines; with three instances and two async calls in flight the result is 2.
        /// </summary>
        public int AsyncTasksRunning()
        {
            int count = 0;

            foreach (var item in _engineInstances)
            {
                if (item.Value.IsAsyncTaskRunning)
                {
                    count += 1;
                }
            }

            return count;
        }

        /// <summary>
        /// The null result for an unknown name is distinct from any APL value the server function
        /// could return, so callers can tell the two apart.
        /// </summary>
        public Aval Call(string instanceName, string functionName, Aval rightArgument, Aval leftArgument)
        {
            if (IsValidInstance(instanceName))
            {
                return _engineInstances[instanceName].Call(functionName, rightArgument, leftArgument);
            }

            return null;
        }

        public Aval Call0(string instanceName, string functionName)
        {
            if (IsValidInstance(instanceName))
            {
                return _engineInstances[instanceName].Call0(functionName);
            }

            return null;
        }

        public Aval Call1(string instanceName, string functionName, Aval rightArgument)
        {
            if (IsValidInstance(instanceName))
            {
                return _engineInstances[instanceName].Call1(functionName, rightArgument);
            }

            return null;
        }

        /// <summary>
        /// Runs the engine's CallNow inside the client interpreter's Wait, so the request is made
        /// from a task that Wait manages rather than directly on this thread.
        /// </summary>
        public Aval CallNow(string instanceName, string functionName, Aval rightArgument, Aval leftArgument)
        {
            if (IsValidInstance(instanceName))
            {
                var instance = _engineInstances[instanceName];

                Aval res = null;

                // The -1 limit waits for the task; res is read only after Wait returns, and the
                // empty continuation adds no further work.
                clientApl.Wait(
                    BrideTo.Core.Who.WSEngine,

                    -1,     // -1 - wait until task completes

                    si => $"<[CallNow;{functionName}]",

                    // This is the task
                    () =>
                    {
                        // Assigns through the closure into the outer res, which is how the server
                        // result leaves the task.
                        res = instance.CallNow(functionName, rightArgument, leftArgument);
                    },

                    // This is the Continuation
                    () =>
                    {
                        return;
                    }
                    );

                return res;
            }

            return null;
        }

        /// <summary>
        /// Walks the live key collection of the same dictionary that the per-name Clear removes
        /// from.
        /// </summary>
        public void Clear()
        {
            var ks = _engineInstances.Keys;

            foreach (string instanceName in ks)
            {
                Clear(instanceName);
            }
        }

        /// <summary>
        /// The name must already be present: the dictionary indexer throws KeyNotFoundException for
        /// an unknown name, since this member does not call IsValidInstance.
        /// </summary>
        public void Clear(string instanceName)
        {
            var instance = _engineInstances[instanceName];

            // Cancelling before removal clears the engine's running flag and signals its token
            // before the interpreter is shut down.
            if (instance.IsAsyncTaskRunning)
            {
                instance.AsyncCancel();
            }

            // The out overload hands back the removed engine, or null if the key vanished, so
            // Close is only called on an engine actually taken out.
            _engineInstances.Remove(instanceName, out Engine engine);
            engine?.Close();

            return;
        }

        /// <summary>
        /// Creating under an existing name first clears that instance, cancelling any async call
        /// and shutting its interpreter down, so the name always maps to a fresh engine.
        /// </summary>
        public string CreateInstance(string instanceName, string AsyncHandlerAplFnName, Aval AsyncContext, object clientApl)
        {
            if (IsValidInstance(instanceName))
            {
                Clear(instanceName);
            }

            // Each Engine starts its own server interpreter in its constructor, so this line
            // carries the full start-up cost.
            _engineInstances[instanceName] = new Engine(clientApl);
            _engineInstances[instanceName].instanceName = instanceName;
            // The handler name is given to the new engine only; the manager's own
            // AsyncHandlerAplFnName property is left as it was.
            _engineInstances[instanceName].AsyncHandlerAplFnName = AsyncHandlerAplFnName;

            this.clientApl = (Apl)clientApl;
            
            return instanceName;
        }

        public Aval Exec(string instanceName, string command)
        {
            if (IsValidInstance(instanceName))
            {
                return _engineInstances[instanceName].Exec(command);
            }

            return null;
        }

        public int GetCount()
        {
            return _engineInstances.Count;
        }

        /// <summary>
        /// Returns the dictionary's live key view, not a copy, so later creates and clears show
        /// through in it.
        /// </summary>
        public IEnumerable<string> GetInstances()
        {
            return _engineInstances.Keys;
        }

        /// <summary>
        /// Builds the fixed help text for the 'Help' and '?' actions: result shape on the left,
        /// call form on the right, engine-level actions first, then per-instance actions and notes.
        /// </summary>
        public string GetDocSummary()
        {
            var sb = new StringBuilder();

            sb.AppendLine("⎕WSE Object Actions:");

            sb.AppendLine("⎕WSE Summary Documentation");

            sb.AppendLine("                            '#' ⎕WSE 'AsyncCancelAll'");

            sb.AppendLine("priorFnName                ←'#' ⎕WSE 'AsyncHandler' [aplFnName]");

            sb.AppendLine("bool                       ←'#' ⎕WSE 'AsyncAnyTaskRunning'");

            sb.AppendLine("Rank2TextArray             ←'#' ⎕WSE 'AsyncAvailableServerNames'");

            sb.AppendLine("Int32                      ←'#' ⎕WSE 'AsyncTasksRunning'");

            sb.AppendLine("fnResultsVector[]          ←'#' ⎕WSE 'AsyncFoFi' nServers wsPath fnName fnTimeOut fnArgsVector[] overallTimeout");

            sb.AppendLine("(nRunning nAvail nPending) ←'#' ⎕WSE 'AsyncWait' waitLimit [waitFor(0/AnyOne 1/All)] [final(bool]");

            sb.AppendLine("                            '#' ⎕WSE 'Clear'");

            sb.AppendLine("Int32                      ←'#' ⎕WSE 'Count'");

            sb.AppendLine("instanceName(charVec)      ←'#' ⎕WSE 'Create' instanceName(textVal)");

            sb.AppendLine("vector of charVec          ←'#' ⎕WSE 'Instances'");

            sb.AppendLine("charVec                    ←'#' ⎕WSE 'Help'");

            sb.AppendLine("charVec                    ←'#' ⎕WSE '?'");

            sb.AppendLine("instanceName(charVec)      ←'#' ⎕WSE 'New' instanceName(textVal)");

            sb.AppendLine("⎕WSE Instance Actions:");

            sb.AppendLine("                             instanceName ⎕WSE 'AsyncCall' context fnName [RightArg] [LeftArg]");

            sb.AppendLine("bool                       ← instanceName ⎕WSE 'AsyncCancel'");

            sb.AppendLine("char[]                     ← instanceName ⎕WSE 'AsyncStatus'");

            sb.AppendLine("bool                       ← instanceName ⎕WSE 'AsyncTaskIsRunning'");

            sb.AppendLine("res                        ← instanceName ⎕WSE 'Call' 'NiladicFn'");

            sb.AppendLine("res                        ← instanceName ⎕WSE 'Call' 'MonadicFn' RightArg");

            sb.AppendLine("res                        ← instanceName ⎕WSE 'Call' 'DyadicFn' RightArg LeftArg");

            sb.AppendLine("char[]                     ← instanceName ⎕WSE 'Delete'");

            sb.AppendLine("res                        ← instanceName ⎕WSE 'Exec' 'Expression'");

            sb.AppendLine("res                        ← instanceName ⎕WSE 'GetSysVariable' 'variableName'");

            sb.AppendLine("res                        ← instanceName ⎕WSE 'GetVariable' 'variableName'");

            sb.AppendLine("                             instanceName ⎕WSE 'LoadWs' wsPath");

            sb.AppendLine("(hasError charVec)         ← instanceName ⎕WSE 'MsgSvr' aplVar");

            sb.AppendLine("priorFnName                ← instanceName ⎕WSE 'MsgSvrEh' fnName");

            sb.AppendLine("res                        ← instanceName ⎕WSE 'SysCall' 'NiladicSystemFn'");

            sb.AppendLine("res                        ← instanceName ⎕WSE 'SysCall' 'MonadicSystemFn' RightArg");

            sb.AppendLine("res                        ← instanceName ⎕WSE 'SysCall' 'DyadicSystemFn' RightArg LeftArg");

            sb.AppendLine("                             instanceName ⎕WSE 'SetSysVariable' 'variableName' variableValue");

            sb.AppendLine("                             instanceName ⎕WSE 'SetVariable' 'variableName' variableValue");

            sb.AppendLine("                             instanceName ⎕WSE 'SysCommand' 'sysCmdName Arg'");

            sb.AppendLine("res                        ← instanceName ⎕WSE 'Variable' 'variableName'");

            sb.AppendLine("                             instanceName ⎕WSE 'Variable' 'variableName' variableValue");

            sb.AppendLine("");

            sb.AppendLine("Notes:");

            sb.AppendLine(" (1) textVal is an APL64 string scalar, character scalar or character vector");

            sb.AppendLine(" (2) Expression is an APL64 executable statement (textVal)");

            sb.AppendLine(" (3) fnName (textval)");

            sb.AppendLine(" (4) context");

            sb.AppendLine(" (5) LeftArg");

            sb.AppendLine(" (6) RightArg");

            sb.AppendLine(" (7) variableName (textval)");

            sb.AppendLine(" (7) wsPath: Full path to workspace (textval)");

            return sb.ToString();
        }

        public Aval GetSysVariable(string instanceName, string variableName)
        {
            if (IsValidInstance(instanceName))
            {
                return _engineInstances[instanceName].GetSysVariable(variableName);
            }
            else
            {
                return null;
            }
        }

        public Aval GetVariable(string instanceName, string variableName)
        {
            if (IsValidInstance(instanceName))
            {
                return _engineInstances[instanceName].GetVariable(variableName);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Dictionary.ContainsKey throws ArgumentNullException for a null name, so every guarded
        /// member also rejects null that way.
        /// </summary>
        public bool IsValidInstance(string instanceName)
        {
            return _engineInstances.ContainsKey(instanceName);
        }

        /// <summary>
        /// The engine answers with a two-item (hasError message) vector; null here means only that
        /// the instance name is unknown.
        /// </summary>
        public Aval MsgSvr(string instanceName, Aval msg)
        {
            if (IsValidInstance(instanceName))
            {
                return _engineInstances[instanceName].MsgSvr(msg);
            }

            return null;
        }

        /// <summary>
        /// The engine returns the previous handler name and keeps it when the new name is blank, so
        /// a blank argument just queries it.
        /// </summary>
        public Aval MsgSvrEh(string instanceName, string RcvMsgsEventEhFnName)
        {
            if (IsValidInstance(instanceName))
            {
                return _engineInstances[instanceName].MsgSvrEh(RcvMsgsEventEhFnName);
            }

            return null;
        }

        /// <summary>
        /// The engine prefixes ⎕ to the name and returns the string from PutVar; null stands for an
        /// unknown instance.
        /// </summary>
        public string SetSysVariable(string instanceName, string variableName, Aval variableValue)
        {
            if (IsValidInstance(instanceName))
            {
                return _engineInstances[instanceName].SetSysVariable(variableName, variableValue);
            }

            return null;
        }

        public void SetVariable(string instanceName, string variableName, Aval variableValue)
        {
            if (IsValidInstance(instanceName))
            {
                _engineInstances[instanceName].SetVariable(variableName, variableValue);
            }
        }

        /// <summary>
        /// The engine trims leading blanks and prefixes ⎕, so ' NL' is called as ⎕NL through the
        /// ordinary Call path.
        /// </summary>
        public Aval SysCall(string instanceName, string functionName, Aval rightArgument, Aval leftArgument)
        {
            if (IsValidInstance(instanceName))
            {
                return _engineInstances[instanceName].SysCall(functionName, rightArgument, leftArgument);
            }

            return null;
        }

        public Aval SysCall0(string instanceName, string functionName)
        {
            if (IsValidInstance(instanceName))
            {
                return _engineInstances[instanceName].SysCall0(functionName);
            }

            return null;
        }

        public Aval SysCall1(string instanceName, string functionName, Aval rightArgument)
        {
            if (IsValidInstance(instanceName))
            {
                return _engineInstances[instanceName].SysCall1(functionName, rightArgument);
            }

            return null;
        }

        /// <summary>
        /// The engine prefixes a closing parenthesis and runs the text through Exec, so 'LOAD ws'
        /// becomes )LOAD ws; an unknown name does nothing and reports nothing.
        /// </summary>
        public void SysCommand(string instanceName, string command)
        {
            if (IsValidInstance(instanceName))
            {
                _engineInstances[instanceName].SysCommand(command);
            }
        }
    }
}
