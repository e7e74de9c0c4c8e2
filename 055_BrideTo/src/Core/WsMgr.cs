using System;
using System.Collections.Generic;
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

    /// <summary>Returns the message to show.</summary>
    internal string Save(string path, SaveOpts opts, bool reset = false) =>
        throw new NotImplementedException("WsMgr.Save: issue 9");

    internal void Load(string path, LoadOpts opts, out SerVersion version, out string versionString, bool doLoad) =>
        throw new NotImplementedException("WsMgr.Load: issue 9");

    /// <summary>Copies the named objects (all when none are named); the ids copied are added to copiedIds. Returns the message to show.</summary>
    internal string Copy(string namesAndPath, CopyOpts opts, Q ops, List<int> copiedIds, bool doCopy) =>
        throw new NotImplementedException("WsMgr.Copy: issue 9");

    internal string Store(string path, CopyOpts opts) =>
        throw new NotImplementedException("WsMgr.Store: issue 9");

    internal void Clear() =>
        throw new NotImplementedException("WsMgr.Clear: issue 9");

    internal static Apl Read(string path) => Read(path, out _);

    internal static Apl Read(string path, out string errors) =>
        throw new NotImplementedException("WsMgr.Read: issue 9");
}
