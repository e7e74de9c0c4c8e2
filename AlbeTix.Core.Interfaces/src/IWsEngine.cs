using System.Threading.Tasks;
using BrideTo.Data;

namespace AlbeTix.Core.Interfaces
{
    /// <summary>
    /// Workspace engine interface, internal to this assembly.
    /// </summary>
    internal interface IWsEngine
    {
        /// <summary>
        /// Names the APL function used as the handler for async calls.
        /// </summary>
        string AsyncHandlerAplFnName { get; set; }
        (Task result, string error) AsyncCall(string instanceName, Aval context, string fnName, Aval rArg, Aval lArg);
        bool AsyncCancel();
        string AsyncStatus();
        Aval Exec(string expression);
        Aval Call(string functionName, Aval rightArgument, Aval leftArgument); // blocking, returns result
        /// <summary>
        /// Calling this off the Dispatcher thread is not allowed.
        /// </summary>
        Aval CallNow(string functionName, Aval rightArgument, Aval leftArgument); // for Dispatcher thread use ONLY
        /// <summary>
        /// Call0 and Call1 are Call with no left argument, and Call0 also has no right argument.
        /// </summary>
        Aval Call0(string functionName); // blocking, returns result
        Aval Call1(string functionName, Aval rightArgument); // blocking, returns result
        void Close();
        bool IsAsyncTaskRunning { get; set; }
        Aval GetSysVariable(string variableName);
        Aval GetVariable(string variableName); // non-blocking
        void SetVariable(string variableName, Aval value); // non-blocking
        /// <summary>
        /// Returns a string, unlike SetVariable; its meaning is not defined here.
        /// </summary>
        string SetSysVariable(string variableName, Aval value); // non-blocking
        Aval SysCall(string command, Aval rightArgument, Aval leftArgument);
        Aval SysCall0(string command);
        Aval SysCall1(string command, Aval rightArgument);
        void SysCommand(string command);
    }
}
