using System;
using System.IO;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// The workspace as a whole: its name and identity, its time stamp, loading and saving, and the
/// end of the interpreter.
/// </summary>
public partial class Apl
{
    /// <summary>The workspace's name in raw form, as it was loaded or saved ("" for a clear workspace).</summary>
    public string WsName { get; set; }

    /// <summary>When the workspace was last saved.</summary>
    internal DateTime WsTs { get; set; }

    /// <summary>The name recorded at the last save, or set by )WSNAME or ⎕WSNAME until the next save.</summary>
    private string wsname;

    /// <summary>Set while a workspace is being loaded.</summary>
    internal bool IsLoading { get; set; }

    /// <summary>Set while a workspace of an earlier version is being converted.</summary>
    internal bool IsConvertWs { get; set; }

    /// <summary>What remains to do once the state indicator of a loaded workspace has been rebuilt.</summary>
    internal Action FinishLoad { get; set; }

    partial void InitWorkspace()
    {
        WsName = wsname = "";
    }

    public string GetWsname() => wsname;

    internal void SetWsname(string name) => wsname = name;

    /// <summary>The workspace id shown for the workspace at wsPath; the flag is true for )WSID and the @ forms of commands, false for ⎕WSID.</summary>
    internal string GetWsid(string wsPath, bool forCommand) => throw new NotImplementedException("Apl.GetWsid: issue 9");

    internal void SetWsid(string wsid) => throw new NotImplementedException("Apl.SetWsid: issue 9");

    /// <summary>The path of the workspace file that name stands for.</summary>
    internal string NormalizeWsName(string name, bool forRead, bool forCreate) => throw new NotImplementedException("Apl.NormalizeWsName: issue 9");

    /// <summary>Applies a new flow state ()CHECK, )DEBUG, )EVLEVEL) to every function of the workspace.</summary>
    internal void ReflowWs(FlowState flowState) => throw new NotImplementedException("Apl.ReflowWs: issue 7");

    /// <summary>Loads the workspace that the stream holds (the start-up workspace of a runtime); runLx runs its ⎕LX.</summary>
    public LoadStatus LoadWorkspaceFromStream(Stream stream, bool runLx) => throw new NotImplementedException("Apl.LoadWorkspaceFromStream: issue 9");

    internal void GetObjectData(Ser ser) => throw new NotImplementedException("Apl.GetObjectData: issue 9");

    /// <summary>Stops the interpreter's task and releases what it holds.</summary>
    public void Shutdown() => throw new NotImplementedException("Apl.Shutdown: issue 8");

    public void Dispose() => Shutdown();
}
