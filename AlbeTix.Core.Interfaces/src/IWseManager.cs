/*
 * Declares a contract for working with named instances, most of whose members take an instance
 * name first. CreateInstance returns a string, and GetInstances, GetCount and IsValidInstance
 * report on what exists. The Async members pair a call that yields a Task with status, cancel and
 * running checks by instance name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BrideTo.Data;

namespace AlbeTix.Core.Interfaces;

public interface IWseManager
{
    bool AsyncAnyTaskRunning();
    string[] AsyncAvailableServerNames();
    (Task, string) AsyncCall(string instanceName, Aval context, string fnName, Aval rArg, Aval lArg);
    Aval AsyncCancel(string instanceName);
    void AsyncCancelAll();
    Aval AsyncContext { get; set; }
    string AsyncHandlerAplFnName { get; set; }
    string AsyncStatus(string instanceName);
    bool AsyncTaskIsRunning(string instanceName);
    int AsyncTasksRunning();
    Aval Call(string instanceName, string functionName, Aval rightArgument, Aval leftArgument);
    /// <summary>
    /// Call0 passes no argument and Call1 only a right one; Call and CallNow take the right
    /// argument before the left.
    /// </summary>
    Aval Call0(string instanceName, string functionName);
    Aval Call1(string instanceName, string functionName, Aval rightArgument);
    Aval CallNow(string instanceName, string functionName, Aval rightArgument, Aval leftArgument);
    void Clear();
    void Clear(string instanceName);
    string CreateInstance(string instanceName, string AsyncHandlerAplFnName, Aval AsyncContext, object clientApl);
    Aval Exec(string instanceName, string command);
    int GetCount();
    string GetDocSummary();
    IEnumerable<string> GetInstances();
    Aval GetSysVariable(string instanceName, string variableName);
    Aval GetVariable(string instanceName, string variableName);
    bool IsValidInstance(string instanceName);
    Aval MsgSvr(string instanceName, Aval msg);
    Aval MsgSvrEh(string instanceName, string RcvMsgsEventEhFnName);
    string SetSysVariable(string instanceName, string variableName, Aval variableValue);
    void SetVariable(string instanceName, string variableName, Aval variableValue);
    /// <summary>
    /// The Sys members mirror Call, Call0, Call1, GetVariable and SetVariable.
    /// </summary>
    Aval SysCall(string instanceName, string functionName, Aval rightArgument, Aval leftArgument);
    Aval SysCall0(string instanceName, string functionName);
    Aval SysCall1(string instanceName, string functionName, Aval rightArgument);
    void SysCommand(string instanceName, string systemCommand);
}
