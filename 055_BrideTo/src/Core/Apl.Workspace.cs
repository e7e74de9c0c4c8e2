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

    /// <summary>The workspace id shown for the workspace at wsPath: its path without the extension; a clear workspace shows as CLEAR WS to )WSID and the @ forms of commands, as empty to ⎕WSID.</summary>
    internal string GetWsid(string wsPath, bool forCommand)
    {
        if (string.IsNullOrEmpty(wsPath))
            return forCommand ? "CLEAR WS" : "";
        return string.Equals(Path.GetExtension(wsPath), WsExtension, StringComparison.OrdinalIgnoreCase) ? wsPath[..^WsExtension.Length] : wsPath;
    }

    /// <summary>)WSID and ⎕WSID: the name becomes the effective id and the place a )SAVE without a name goes to.</summary>
    internal void SetWsid(string wsid)
    {
        wsid = wsid.Trim();
        WsName = NormalizeWsName(wsid, false, true);
        wsname = GetWsid(WsName, false);
    }

    private const string WsExtension = ".ws64";

    /// <summary>The path of the workspace file that name stands for: a name without an extension gets .ws64, a relative one is taken from the current directory; "" for no name. Reading a file that is not there is a WS NOT FOUND unless the caller may create it.</summary>
    internal string NormalizeWsName(string name, bool forRead, bool forCreate)
    {
        name = name.Trim();
        if (name.Length == 0)
            return "";
        if (Path.GetExtension(name).Length == 0)
            name += WsExtension;
        name = Path.GetFullPath(name);
        if (forRead && !forCreate && !File.Exists(name))
            throw new WsNotFound(name);
        return name;
    }

    /// <summary>Applies a new flow state ()CHECK, )DEBUG, )EVLEVEL) to every function of the workspace.</summary>
    internal void ReflowWs(FlowState flowState) => throw new NotImplementedException("Apl.ReflowWs: issue 7");

    /// <summary>Loads the workspace that the stream holds (the start-up workspace of a runtime); runLx runs its ⎕LX. A stream that holds no readable workspace gives Error.</summary>
    public LoadStatus LoadWorkspaceFromStream(Stream stream, bool runLx)
    {
        try
        {
            new WsMgr(this).Load(stream, out _, out _);
        }
        catch (AplError)
        {
            return LoadStatus.Error;
        }
        if (runLx)
            RunLx();
        return 0;
    }

    /// <summary>Starts ⎕LX as a task of its own, when there is one.</summary>
    internal void RunLx()
    {
        if (QuadLX.Length > 0)
            ExecAsync(QuadLX, Who.User, Guid.NewGuid());
    }

    /// <summary>What a workspace file keeps of the interpreter: the names with their values and functions, the recorded name and time of the save, and the system variables.</summary>
    internal void GetObjectData(Ser ser)
    {
        ser.AddValue("SymTab", SymTab);
        ser.AddValue("Wsname", wsname);
        ser.AddValue("WsTs", WsTs);
        ser.AddValue("LX", QuadLX);
        ser.AddInt32("IO", QuadIO);
        ser.AddDouble("CT", QuadCT);
        ser.AddInt32("PP", QuadPP);
        ser.AddInt32("PW", QuadPW);
    }

    /// <summary>The body of Apl(Ser): reads back what GetObjectData wrote. The symbol table is left without its interpreter until the workspace is taken over.</summary>
    private void ReadObjectData(Ser ser)
    {
        SymTab = ser.GetValue<SymTab>("SymTab");
        wsname = ser.GetString("Wsname");
        WsTs = (DateTime)ser.GetValue("WsTs", typeof(DateTime));
        QuadLX = ser.GetString("LX");
        QuadIO = ser.GetInt32("IO");
        QuadCT = ser.GetDouble("CT");
        QuadPP = ser.GetInt32("PP");
        QuadPW = ser.GetInt32("PW");
    }

    /// <summary>Takes over the names and settings of a workspace read from a file (or of a clear one).</summary>
    internal Apl TakeWorkspace(Apl ws)
    {
        SymTab = ws.SymTab;
        SymTab.Apl = this;
        wsname = ws.wsname;
        WsTs = ws.WsTs;
        QuadLX = ws.QuadLX;
        QuadIO = ws.QuadIO;
        QuadCT = ws.QuadCT;
        QuadPP = ws.QuadPP;
        QuadPW = ws.QuadPW;
        return this;
    }

    /// <summary>Stops the interpreter's task and releases what it holds.</summary>
    public void Shutdown() => throw new NotImplementedException("Apl.Shutdown: issue 8");

    public void Dispose() => Shutdown();
}
