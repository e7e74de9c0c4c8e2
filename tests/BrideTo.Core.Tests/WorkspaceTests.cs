/*
 * Tests saving a workspace with WsMgr and getting it back by stream load, )COPY, ⎕COPY, Store,
 * )LOAD and the session's workspace commands. SavedWorkspace builds a small workspace in one
 * interpreter and saves it to a temporary file. It returns the file's bytes and deletes the file.
 * Tests then read those bytes from a MemoryStream or write them to a fresh .ws64 file. Session
 * runs lines through SessionTests.Run with a PortableAplSysState. Every temporary path carries a
 * GUID, and each test deletes its file in a finally block.
 */
using AlbeTix.Common;
using AlbeTix.Common.Modularity;
using AlbeTix.Common.Session;
using BrideTo.Data;

namespace BrideTo.Core.Tests;

/// <summary>Workspaces saved to a file and loaded back into another interpreter.</summary>
public class WorkspaceTests
{
    private static Apl NewApl() => new((IServiceLocator)null);

    /// <summary>Runs the lines as the session does and gives what it shows.</summary>
    private static List<string> Session(params string[] lines)
        => SessionTests.Run(null, s => s.Apl.aplSysState = new PortableAplSysState(), lines);

    /// <summary>
    /// Save takes a path without extension and writes path + ".ws64". The bytes are read before the
    /// file is deleted.
    /// </summary>
    private static byte[] SavedWorkspace()
    {
        var apl = NewApl();
        apl.SymTab["V"].SetAval(apl, new Aval(new[] { 1, 2, 3 }));
        apl.SymTab["T"].SetAval(apl, Aval.MakeChars("text"));
        apl.DefineFuncEx("R←F X\rR←X+1", out _, out _, out _);
        // ⎕LX and ⎕IO get set values here so the load test can check that both come back.
        apl.QuadLX = "V";
        apl.QuadIO = 0;
        string path = Path.Combine(Path.GetTempPath(), $"ws-{Guid.NewGuid():N}");
        try
        {
            Assert.StartsWith(path + " SAVED ", new WsMgr(apl).Save(path, WsMgr.SaveOpts.Normal));
            return File.ReadAllBytes(path + ".ws64");
        }
        finally
        {
            File.Delete(path + ".ws64");
        }
    }

    [Fact]
    public void Save_ThenLoadFromStream_GivesBackVariablesFunctionsLxAndWsid()
    {
        byte[] bytes = SavedWorkspace();
        var apl = NewApl();
        // "Old" exists only in the loading interpreter; it must lose its value, showing that a
        // load replaces the workspace rather than merging into it.
        apl.SymTab["Old"].SetAval(apl, new Aval(9));

        Assert.Equal(0, (int)apl.LoadWorkspaceFromStream(new MemoryStream(bytes), false));

        Assert.Equal(new[] { 1, 2, 3 }, apl.SymTab["V"].GetAval(apl).IntValues);
        Assert.Equal("text", apl.SymTab["T"].GetAval(apl).GetString());
        Assert.False(apl.SymTab["Old"].HasValue);
        CodeBlock f = apl.SymTab["F"].GetCodeBlock();
        Assert.Equal("R←F X\rR←X+1", f.Src.ToString());
        // The loaded function's local is the very symbol in the loading interpreter's table, not a
        // separate copy.
        Assert.Same(apl.SymTab["X"], f.Locals[1]);
        Assert.Equal("V", apl.QuadLX);
        Assert.Equal(0, apl.QuadIO);
        Assert.StartsWith(Path.GetTempPath(), apl.GetWsid(apl.GetWsname(), false));
        Assert.Same(apl, apl.SymTab.Apl);
    }

    [Fact]
    public void Copy_TakesNamedObjectsLeavingThoseWithAValueHere()
    {
        string path = Path.Combine(Path.GetTempPath(), $"ws-{Guid.NewGuid():N}.ws64");
        File.WriteAllBytes(path, SavedWorkspace());
        var apl = NewApl();
        apl.SymTab["V"].SetAval(apl, new Aval(9));
        try
        {
            // V already has a value here, so it is reported as not copied, and Missing is absent
            // from the file. Report lines are joined with \r.
            Assert.EndsWith("\rNOT COPIED: V\rNOT FOUND: Missing", new WsMgr(apl).Copy($"{path} V F T Missing", WsMgr.CopyOpts.Normal, Q.Undefined, null, true));
        }
        finally
        {
            File.Delete(path);
        }
        // The refused V keeps the value it had before the copy.
        Assert.Equal(9, apl.SymTab["V"].GetAval(apl).GetInt());
        Assert.Equal("text", apl.SymTab["T"].GetAval(apl).GetString());
        Assert.Same(apl.SymTab["X"], apl.SymTab["F"].GetCodeBlock().Locals[1]);
    }

    /// <summary>)COPY without names takes no function's locals; ⎕COPY gives the ⎕STPTR numbers of the names it copied.</summary>
    [Fact]
    public void CopyCommandWithoutNames_SkipsNamesWithoutValue_AndQuadCopyGivesTheCopiedNames()
    {
        string path = Path.Combine(Path.GetTempPath(), $"ws-{Guid.NewGuid():N}.ws64");
        File.WriteAllBytes(path, SavedWorkspace());
        try
        {
            // The last line compares ⎕COPY's result with ⎕STPTR of the same names; a match shows
            // as "1".
            List<string> output = Session($")COPY {path}", ")CLEAR", $"(⎕COPY '{path} V F')≡⎕STPTR 'V F'");
            Assert.Equal([false, true], [output[0].Contains('\r'), output[1] == "1"]);
        }
        finally
        {
            File.Delete(path);
        }
    }

    /// <summary>)COPY of a workspace saved with a function suspended (its localised ⎕RL saved too) takes the names' values outside the function.</summary>
    [Fact]
    public void CopyFromWorkspaceWithSuspendedFunction_TakesGlobalValuesNotLocals()
    {
        string path = Path.Combine(Path.GetTempPath(), $"ws-{Guid.NewGuid():N}");
        try
        {
            // H localises L and ⎕RL, sets L←5 and then fails. With OnSuspend returning None it
            // stays suspended, so the saved workspace holds its locals.
            List<string> output = SessionTests.Run(null, s => { s.Apl.aplSysState = new PortableAplSysState(); s.OnSuspend += () => ResumeReason.None; },
                "L←1", "⎕FX 'H X;L;⎕RL' 'L←5' '÷0'", "H 2", $")SAVE {path}", ")CLEAR", $")COPY {path}", "L", "⎕NC 'X'");
            Assert.Equal(["1", "3"], output[^2..]);   // X, H's argument, is not copied (3: no value)
        }
        finally
        {
            File.Delete(path + ".ws64");
        }
    }

    /// <summary>A ⎕RL localised by a function suspended when the workspace was saved comes back with the engine's own parameters: the draws go on as before.</summary>
    [Theory]
    [InlineData("¯3 42")]
    [InlineData("¯2 42")]
    public void LoadedLocalisedRandomLink_DrawsAsTheSavedEngine(string rl)
    {
        string path = Path.Combine(Path.GetTempPath(), $"ws-{Guid.NewGuid():N}");
        try
        {
            // "→" after the load ends the suspended H. The draws that follow are then compared
            // with draws after ⎕RL is set to the same value again.
            List<string> output = SessionTests.Run(null, s => { s.Apl.aplSysState = new PortableAplSysState(); s.OnSuspend += () => ResumeReason.None; },
                $"⎕RL←{rl}", "⎕FX 'H;⎕RL' '÷0'", "H", $")SAVE {path}", ")CLEAR", $")LOAD {path}", "→", "?1000 1000 1000", $"⎕RL←{rl}", "?1000 1000 1000");
            Assert.Equal(output[^1], output[^2]);
        }
        finally
        {
            File.Delete(path + ".ws64");
        }
    }

    [Fact]
    public void Clear_GivesTheRandomLinkOfAClearWorkspace()
    {
        // The draw changes ⎕RL, and )CLEAR must give back the clear-workspace value; only ⎕RL's
        // line shows anything.
        Assert.Equal(["16807"], Session("X←?100", ")CLEAR", "⎕RL"));
    }

    [Fact]
    public void SaveIntoAMissingFolder_GivesAFileErrorAndKeepsTheWsid()
    {
        // The GUID folder is never created, so the save cannot write its file.
        string path = Path.Combine(Path.GetTempPath(), $"ws-{Guid.NewGuid():N}", "w");
        // Only the text before the first ':' is compared. The failed save leaves the workspace
        // identity unchanged.
        Assert.Equal(["WS FILE ERROR", "IS CLEAR WS"], Session($")SAVE {path}", ")WSID").Select(o => o.Split(':')[0]));
    }

    [Fact]
    public void Store_WritesNamedObjectsIntoTheFileOverItsOwn()
    {
        string path = Path.Combine(Path.GetTempPath(), $"ws-{Guid.NewGuid():N}.ws64");
        File.WriteAllBytes(path, SavedWorkspace());
        var apl = NewApl();
        apl.SymTab["T"].SetAval(apl, new Aval(7));
        // Defines a function G that has only a header.
        apl.DefineFuncEx("G", out _, out _, out _);
        try
        {
            // Store merges into the existing file: T is replaced by 7, G is added, and the file's
            // own V stays.
            Assert.EndsWith("\rNOT FOUND: Missing", new WsMgr(apl).Store($"{path} T G Missing", WsMgr.CopyOpts.Normal));
            var ws = WsMgr.Read(path);
            Assert.Equal(7, ws.SymTab["T"].GetAval(ws).GetInt());
            Assert.True(ws.SymTab["G"].HasCode);
            Assert.Equal(new[] { 1, 2, 3 }, ws.SymTab["V"].GetAval(ws).IntValues);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Theory]
    [InlineData(0)]      // the signature: not a workspace
    [InlineData(200)]    // the object graph: the hash no longer matches
    public void LoadFromStream_DamagedByteGivesError(int at)
    {
        byte[] bytes = SavedWorkspace();
        // XOR with 0xFF flips every bit of one byte; the load must report LoadStatus.Error rather
        // than throw.
        bytes[at] ^= 0xFF;
        var apl = NewApl();
        Assert.Equal(LoadStatus.Error, apl.LoadWorkspaceFromStream(new MemoryStream(bytes), false));
    }

    [Fact]
    public void SaveOverAnotherWorkspaceWithoutOverwrite_IsRefusedAndLoadOfAMissingOneIsWsNotFound()
    {
        string path = Path.Combine(Path.GetTempPath(), $"ws-{Guid.NewGuid():N}.ws64");
        try
        {
            new WsMgr(NewApl()).Save(path, WsMgr.SaveOpts.Normal);
            var other = NewApl();
            // A second interpreter saving over another workspace's file is refused unless
            // Overwrite is given.
            Assert.Throws<WsFileError>(() => new WsMgr(other).Save(path, WsMgr.SaveOpts.Normal));
            new WsMgr(other).Save(path, WsMgr.SaveOpts.Overwrite);
        }
        finally
        {
            File.Delete(path);
        }
        // Once the file is deleted, WsMgr.Load throws WsNotFound. The session commands show that
        // error as output, and a blank name throws WsNameError.
        Assert.Throws<WsNotFound>(() => new WsMgr(NewApl()).Load(path, WsMgr.LoadOpts.NoLx, out _, out _, true));
        Assert.Equal([$"WS NOT FOUND: {path}"], Session($")WSTS @ {path}"));
        Assert.Equal([$"WS NOT FOUND: {path}"], Session($")SYMBOLS @ {path}"));
        Assert.Throws<WsNameError>(() => new WsMgr(NewApl()).Load(" ", WsMgr.LoadOpts.NoLx, out _, out _, true));
    }
}
