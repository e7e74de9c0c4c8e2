using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Saves, loads, copies and clears the workspace of one interpreter: )SAVE, )LOAD, )XLOAD, )COPY,
/// )PCOPY, )STORE, )CLEAR and their ⎕ forms. Read opens a saved workspace as an interpreter of its
/// own, for commands that only look into it ()WSTS, )SYMBOLS, @ arguments).
/// </summary>
internal class WsMgr
{
    [Flags]
    internal enum LoadOpts
    {
        NoLx = 0,
        /// <summary>Runs the workspace's ⎕LX after loading.</summary>
        RunLx = 1,
        /// <summary>No message about the load (⎕QLOAD).</summary>
        Quiet = 2,
    }

    [Flags]
    internal enum SaveOpts
    {
        Normal = 0,
        Overwrite = 1,
        Protected = 2,
        Upgrade = 4,
        /// <summary>⎕SAVE passes save; the other callers of Quad.QuadSave pass load.</summary>
        save = 8,
        load = 16,
    }

    internal enum CopyOpts
    {
        /// <summary>)COPY and )PCOPY.</summary>
        Normal,
        Protected,
        /// <summary>⎕COPY and ⎕PCOPY.</summary>
        Copy,
        Pcopy,
    }

    private readonly Apl _apl;

    internal WsMgr(Apl apl) => _apl = apl;

    /// <summary>
    /// Returns the message to show. Without a name the workspace goes back where it came from; a
    /// file of another workspace is replaced only when opts allows it (the ⎕ forms always do).
    /// </summary>
    internal string Save(string path, SaveOpts opts, bool reset = false)
    {
        path = path.Length == 0 ? _apl.WsName : _apl.NormalizeWsName(path, false, true);
        if (path.Length == 0)
            throw new WsNameError("Name not specified");
        if (File.Exists(path) && path != _apl.WsName && (opts & (SaveOpts.Overwrite | SaveOpts.save | SaveOpts.load)) == 0)
            throw new WsFileError($"NOT SAVED, THIS WS IS {_apl.GetWsid(_apl.WsName, true)}");
        if (reset)
            _apl.CmdReset(-1);
        FileStream stream;
        try
        {
            stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
        }
        catch (Exception ex)
        {
            // A file that cannot be made (a missing folder) leaves ⎕WSID as it was.
            throw new WsFileError("Could not save workspace " + path + "\n" + ex.Message);
        }
        _apl.WsTs = DateTime.UtcNow;
        _apl.SetWsname(_apl.GetWsid(path, false));
        _apl.WsName = path;
        using (stream)
            Write(_apl, stream);
        if (opts.HasFlag(SaveOpts.Protected))
            Protect(path, null);
        return $"{_apl.GetWsid(path, true)} SAVED {_apl.FormatTs(_apl.WsTs)}";
    }

    /// <summary>
    /// The protected forms ()PSAVE, ⎕PSAVE, )PSTORE): the functions of the workspace file at path
    /// (those named, or all) are locked there; the functions of this workspace stay as they are.
    /// </summary>
    private static void Protect(string path, string[] names)
    {
        Apl ws;
        using (var stream = File.OpenRead(path))
            ws = Read(stream, lib => { lib.SymTab.Apl = lib; return lib; }, out _, out _);
        foreach (var sym in ws.SymTab.Table.Values)
            if (sym.HasCode && (names == null || names.Contains(sym.Name)))
                sym.GetCodeBlock()?.Lock(true);
        using (var stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
            Write(ws, stream);
    }

    /// <summary>The workspace file: the signature and versions (Ser.WriteSigVer), then the interpreter's object graph.</summary>
    internal static void Write(Apl apl, Stream stream)
    {
        var ser = new Ser(typeof(Apl).Assembly, stream);
        ser.WriteSigVer(typeof(Apl).Assembly.GetName().Version);
        ser.Save(apl);
    }

    /// <summary>
    /// Reads a workspace file. install, when given, puts the workspace's names where they go and
    /// returns the interpreter its functions are then defined in (the fixups).
    /// </summary>
    private static Apl Read(Stream stream, Func<Apl, Apl> install, out SerVersion version, out string versionString)
    {
        var ser = new Ser(typeof(Apl).Assembly, stream);
        ser.ReadSigVer();
        var ws = ser.Load<Apl>();
        version = ser.SerVersion;
        versionString = ser.AplVersion;
        if (install != null)
            ser.DoFixups(install(ws));
        return ws;
    }

    /// <summary>Replaces the workspace with the one the stream holds, once it has been read.</summary>
    internal void Load(Stream stream, out SerVersion version, out string versionString)
    {
        Read(stream, ws => { Clear(); return _apl.TakeWorkspace(ws); }, out version, out versionString);
    }

    internal void Load(string path, LoadOpts opts, out SerVersion version, out string versionString, bool doLoad)
    {
        path = _apl.NormalizeWsName(path, true, false);
        if (path.Length == 0)
            throw new WsNameError("Name not specified");
        using (var stream = File.OpenRead(path))
        {
            if (!doLoad)
            {
                Read(stream, null, out version, out versionString);
                return;
            }
            Load(stream, out version, out versionString);
        }
        _apl.WsName = path;
        if (!opts.HasFlag(LoadOpts.Quiet))
            _apl.OnOutput($"SAVED {_apl.FormatTs(_apl.WsTs)}");
        if (opts.HasFlag(LoadOpts.RunLx))
            _apl.RunLx();
    }

    /// <summary>
    /// Copies the named objects (all when none are named) of the workspace that namesAndPath
    /// starts with ("ws name name ...; options"); with doCopy a name that has a value here is
    /// left alone, without it (the w forms) it is replaced. The ⎕STPTR numbers of the names copied
    /// go to copiedIds. Returns the message to show.
    /// </summary>
    internal string Copy(string namesAndPath, CopyOpts opts, Q ops, List<int> copiedIds, bool doCopy)
    {
        var words = namesAndPath.Split(';')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            throw new WsNameError("Name not specified");
        Apl ws;
        using (var stream = File.OpenRead(_apl.NormalizeWsName(words[0], true, false)))
            ws = Read(stream, _ => _apl, out _, out _);
        // A name localized in the saved state indicator gets back its value outside the functions, as )LOAD gives it.
        for (Si si = ws.LoadedSi; si != null; si = si.PrevSi)
            foreach (var def in si.Locs ?? [])
                def?.UnLocalize(ws);
        var names = words.Length > 1 ? words[1..] : ws.SymTab.Table.Keys.ToArray();
        var notFound = new List<string>();
        var notCopied = new List<string>();
        foreach (var name in names)
        {
            if (!ws.SymTab.Table.TryGetValue(name, out var from) || !from.HasValue)
            {
                // Without names, the names that have no value there (a function's locals) are skipped.
                if (words.Length > 1)
                    notFound.Add(name);
                continue;
            }
            var to = _apl.SymTab[name];
            if (doCopy && to.HasValue || !to.Erase())
                notCopied.Add(name);
            else
            {
                Take(to, _apl, from, ws);
                copiedIds?.Add(to.Stptr == 0 ? to.Stptr = ++_apl.StptrSeq : to.Stptr);
                // The protected forms copy functions locked.
                if (opts is CopyOpts.Protected or CopyOpts.Pcopy && to.HasCode)
                    to.GetCodeBlock()?.Lock(true);
            }
        }
        return $"SAVED {_apl.FormatTs(ws.WsTs)}" + Names("NOT COPIED", notCopied) + Names("NOT FOUND", notFound);
    }

    /// <summary>Gives to the function or value that from has.</summary>
    private static void Take(Sym to, Apl toApl, Sym from, Apl fromApl)
    {
        if (from.HasCode)
            to.SetCodeBlock(from.GetCodeBlock());
        else
            to.SetAval(toApl, from.GetAval(fromApl));
    }

    private static string Names(string title, List<string> names) => names.Count == 0 ? "" : $"\r{title}: {string.Join(" ", names)}";

    /// <summary>
    /// Writes the named objects of this workspace into the workspace file that path starts with
    /// ("ws name name ..."), over those of the same names there. Returns the message to show.
    /// </summary>
    internal string Store(string path, CopyOpts opts)
    {
        var words = path.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 2)
            throw new WsNameError("Name not specified");
        path = _apl.NormalizeWsName(words[0], true, false);
        Apl ws;
        using (var stream = File.OpenRead(path))
            ws = Read(stream, lib => { lib.SymTab.Apl = lib; return lib; }, out _, out _);
        var notFound = new List<string>();
        foreach (var name in words[1..])
        {
            if (!_apl.SymTab.Table.TryGetValue(name, out var from) || !from.HasValue)
            {
                notFound.Add(name);
                continue;
            }
            var to = ws.SymTab[name];
            to.Erase();
            Take(to, ws, from, _apl);
        }
        ws.WsTs = DateTime.UtcNow;
        using (var stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
            Write(ws, stream);
        if (opts == CopyOpts.Protected)
            Protect(path, words[1..]);
        return $"{_apl.GetWsid(path, true)} SAVED {_apl.FormatTs(ws.WsTs)}" + Names("NOT FOUND", notFound);
    }

    /// <summary>Resets the state indicator and gives the interpreter the names and settings of a clear workspace.</summary>
    internal void Clear()
    {
        _apl.CmdReset(-1);
        foreach (var sym in _apl.SymTab.Table.Values)
            sym.Def.ReleaseRef();
        _apl.TakeWorkspace(new Apl(_apl.ServiceLocator));
        _apl.WsName = "";
        // ⎕RL is a setting of the workspace too: a clear one starts the generator afresh.
        _apl.PseudorandomGen = new PseudorandomNumGen();
    }

    internal static Apl Read(string path) => Read(path, out _);

    /// <summary>Reads the workspace at path as an interpreter of its own; errors names the values that could not be read, or is null.</summary>
    internal static Apl Read(string path, out string errors)
    {
        using var stream = File.OpenRead(path);
        var ws = Read(stream, null, out _, out _);
        ws.WsName = path;
        var damaged = ws.SymTab.Table.Values.Where(sym => sym.Def.IsDamaged).Select(sym => sym.Name).ToArray();
        errors = damaged.Length == 0 ? null : string.Join(" ", damaged);
        return ws;
    }
}
