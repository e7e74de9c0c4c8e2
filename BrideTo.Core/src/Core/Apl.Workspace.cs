using System;
using System.IO;
using System.Linq;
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
    internal void ReflowWs(FlowState flowState)
    {
        FlowState = flowState;
        // The switches decide where the jumps around debug and test statements go: each function's jumps are
        // recomputed the way a stop or trace prefix change does it.
        foreach (var (_, sym) in SymTab.Table)
            if (sym.Def is { HasCode: true } def && def.GetCodeBlock() is { } cb)
                cb.ReflowFlow();
    }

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
        ser.AddValue("Si", SuspendedSi() ?? loadedSi);
    }

    /// <summary>The state indicator of a workspace read from a file, until it is taken over.</summary>
    private Si loadedSi;

    internal Si LoadedSi => loadedSi;

    /// <summary>The state indicator a workspace keeps: the frames from the topmost suspended one down, or null.</summary>
    private Si SuspendedSi()
    {
        Si si = Si;
        while (si != SiRoot && !si.IsSuspended)
            si = si.PrevSi;
        return si == SiRoot ? null : si;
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
        loadedSi = ser.GetValue<Si>("Si");
        for (Si si = loadedSi; si != null; si = si.PrevSi)
            si.Fixup(this);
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
        if (ws.loadedSi != null)
        {
            for (Si si = ws.loadedSi; si != null; si = si.PrevSi)
            {
                si.Patch(this);
                si.Fixup(this);
            }
            Si top = ws.loadedSi;
            Executor.QueueTask(new AplExecTask(this, () => ResumeLoaded(top), Who.User) { IsImmediate = false, IsLoading = true });
        }
        return this;
    }

    /// <summary>
    /// The state indicator of a loaded workspace goes back on top of this one, its functions
    /// suspended: a session that handles suspension cuts it back with a naked → (a level) or
    /// )RESET (the levels it names); → to a line is refused. For another host it is cut back at
    /// once, which gives the names their values outside the functions.
    /// </summary>
    private void ResumeLoaded(Si top)
    {
        Si baseSi = Si, bottom = top;
        while (bottom.PrevSi != null)
            bottom = bottom.PrevSi;
        bottom.PrevSi = baseSi;
        baseSi.PendCurrCode = CurrCode;
        // The saved places of the frames become codes again (a statement recompiled in its frame).
        for (Si si = top; si != baseSi; si = si.PrevSi)
        {
            Si = si;
            si.StoreSaveProxy();
        }
        Si = top;
        CurrCode = top.PendCurrCode;
        top.PendCurrCode = null;
        while (Si != baseSi && SessToApl?.HasOnSuspend == true)
        {
            Si.IsSuspended = ExRunning = false;
            Executor.Suspend();
            ResumeReason reason = axResume.nResume;
            int levels = reason == ResumeReason.AXR_RESET ? axResume.nData : 1;
            AxResume(ResumeReason.None, 0, null, null);
            axResume.nPending = false;
            if (reason is not (ResumeReason.AXR_RESET or ResumeReason.AXR_NUDE or ResumeReason.AXR_ERROR))
            {
                OnOutput(FormDM(true, "SEQUENCE ERROR: Cannot resume this operation in reloaded workspace"));
                continue;
            }
            // A level is a suspended function with the frames above it, down to the session's line.
            for (; levels != 0 && Si != baseSi; levels--)
                for (Si si = null; si?.Type != SiType.FNIMM && Si != baseSi;)
                {
                    si = Si;
                    StripSi();
                }
        }
        while (Si != baseSi)
            StripSi();
    }

    /// <summary>Stops the interpreter's task and releases what it holds.</summary>
    public void Shutdown()
    {
        ExRunning = false;
        Executor.ExitEvent.Set();
        if (!Executor.IsRunThread())
            Executor.RunTask?.Thread.Join();
        // The tied files are untied, so what they hold is written and they are free for others.
        legacyFiles?.FUNTIE(null, new Aval(legacyFiles.TieTable.Table.Keys.Cast<int>().ToArray()));
        colossalFiles?.CFUNTIE(colossalFiles.CFNUMS());
        nativeFiles?.NUNTIE(null, new Aval(nativeFiles.TieTable.Table.Keys.Cast<int>().ToArray()));
    }

    public void Dispose() => Shutdown();
}
