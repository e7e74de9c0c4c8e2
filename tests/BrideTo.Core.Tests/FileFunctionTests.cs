/*
 * Runs APL file and directory functions as session lines against a fresh temp folder for each
 * test, keeping the first line of each output. Each run puts its own service locator in the
 * process-wide slot before building the interpreter, because the file systems read the system
 * state from it when they are made. For that reason the collection never runs beside other tests.
 * A run can subscribe to the session before any line executes; the suspension test uses this to
 * define a function and answer suspensions.
 */
using AlbeTix.Common;
using AlbeTix.Common.Modularity;
using AlbeTix.Common.Session;
using BrideTo.Base;

namespace BrideTo.Core.Tests;

/// <summary>
/// The file systems read the system state from the process-wide service locator when they are made,
/// so these tests run alone, not beside tests that set a locator without it.
/// </summary>
[CollectionDefinition(nameof(FileFunctionTests), DisableParallelization = true)]
public class FileFunctionCollection { }

/// <summary>Component, native and colossal files and the directory functions, run as session lines on a temp folder.</summary>
[Collection(nameof(FileFunctionTests))]
public class FileFunctionTests : IDisposable
{
    /// <summary>The service locator the interpreter reads its system state (user number, path case) from.</summary>
    private sealed class Services : IServiceLocator
    {
        /// <summary>
        /// One portable system state per locator, so every Resolve in a run sees the same instance.
        /// </summary>
        readonly IAplSysState _state = new PortableAplSysState();
        /// <summary>
        /// Only services the state implements resolve; any other request gets the default, and the
        /// Register methods do nothing.
        /// </summary>
        public TService Resolve<TService>() => _state is TService s ? s : default;
        public void Register<TService>(object service) { }
        public void RegisterAsTransient<TService>(object service) { }
        public void RegisterAsSingleton<TService>(object service) { }
        public void RegisterAsTransient<TService>(Type type) { }
        public void RegisterAsSingleton<TService>(Type type) { }
    }

    /// <summary>What the host hands the file systems: no attention pending, no forced flush.</summary>
    private sealed class Host : IAplToFiles
    {
        public bool Dattn => false;
        public int FileSync => 0;
    }

    /// <summary>
    /// Each test instance gets its own folder, made at construction and deleted with its contents
    /// in Dispose.
    /// </summary>
    readonly string _dir = Directory.CreateTempSubdirectory("aplfiles").FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    /// <summary>Runs the lines in one interpreter, '@' standing for the temp folder; gives the first line of each output.</summary>
    private List<string> Run(params string[] lines) => Run(null, lines);

    private List<string> Run(Action<SessToApl> subscribe, params string[] lines)
    {
        var services = new Services();
        ServiceLocator.SetInstance(services);
        var session = new SessToApl(new Apl(services) { AplToFiles = new Host() });
        var output = new List<string>();
        // Only the first '\r'-separated line of each item is kept, so an error shows without its
        // line and caret.
        session.OnOutput += (task, items) => output.AddRange(items.Select(o => o.Text.Split('\r')[0]));
        subscribe?.Invoke(session);
        foreach (string line in lines)
            session.Exec(line.Replace("@", _dir));
        return output;
    }

    [Fact]
    public void ComponentFile_IsCreatedAppendedReadReplacedDroppedAndErased()
    {
        List<string> output = Run("'@/book' ⎕XFCREATE 1", "(1 2 3) ⎕FAPPEND 1", "'text' ⎕FAPPEND 1", "⎕FREAD 1 1",
            "'abc' ⎕FREPLACE 1 1", "⎕FREAD 1 1", "⎕FDROP 1 1", "2↑⎕FSIZE 1", "⎕FUNTIE 1",
            "'@/book' ⎕XFTIE 2", "⎕FREAD 2 2", "'@/book' ⎕XFERASE 2");
        // Trace: the appends give components 1 and 2, and component 1 reads 1 2 3, then 'abc'
        // after the replace. Dropping component 1 makes the first two ⎕FSIZE numbers 2 3, and the
        // file tied again as 2 still reads 'text' from component 2.
        Assert.Equal(["1", "2", "1 2 3", "abc", "2 3", "text"], output);
        Assert.False(File.Exists(Path.Combine(_dir, "book")));
    }

    [Fact]
    public void ComponentFile_AccessMatrixIsSetAndReadBackAsIntegers()
    {
        // The 1×3 matrix of 0 ¯1 7 keeps its shape and comes back as integers, negative value
        // included.
        Assert.Equal(["1 3", "0 ¯1 7"], Run("'@/acc' ⎕XFCREATE 1", "(1 3⍴0 ¯1 7) ⎕FSTAC 1", "⍴⎕FRDAC 1", ",⎕FRDAC 1",
            "⎕FUNTIE 1"));
    }

    [Fact]
    public void NativeFile_IsWrittenReplacedInPlaceAndReadBack()
    {
        List<string> output = Run("'@/raw' ⎕XNCREATE ¯1", "(7 8 9) ⎕NAPPEND ¯1", "⎕NSIZE ¯1", "(⍳2) ⎕NREPLACE ¯1 4",
            "⎕NUNTIE ¯1", "'@/raw' ⎕XNTIE ¯2", "⎕NREAD ¯2 323 3 0", "'@/raw' ⎕XNERASE ¯2");
        // The three integers take 12 bytes, so each is written as 4. Replacing at byte offset 4
        // overwrites the last two with 1 2, and reading three items from offset 0 gives 7 1 2.
        Assert.Equal(["12", "7 1 2"], output);
        Assert.False(File.Exists(Path.Combine(_dir, "raw")));
    }

    [Fact]
    public void ColossalFile_IsCreatedAppendedReplacedReadAndErased()
    {
        List<string> output = Run("'@/big' ⎕CFCREATE 1", "(1 2 3) ⎕CFAPPEND 1", "'hi' ⎕CFAPPEND 1", "'new' ⎕CFREPLACE 1 1",
            "⎕CFUNTIE 1", "'@/big' ⎕CFTIE 1", "⎕CFREAD 1 1", "⎕CFREAD 1 2", "⍴⎕CFSIZE 1", "'@/big' ⎕CFERASE 1");
        // The reads after untying and tying again show that both the replace and the second append
        // reached the file.
        Assert.Equal(["1", "1", "2", "1", "new", "hi", "6"], output);
        Assert.False(File.Exists(Path.Combine(_dir, "big")));
    }

    [Fact]
    public void Mkdir_MakesAFolderThatXlibListsAndRmdirRemoves()
    {
        Assert.Equal(["sub/"], Run("⎕MKDIR '@/sub'", "⎕XLIB '@'"));       // the folder named without a trailing /
        Assert.Empty(Run("⎕RMDIR '@/sub'"));
        Assert.False(Directory.Exists(Path.Combine(_dir, "sub")));
    }

    [Fact]
    public void LegacyComponentFile_ByShortName_IsMadeInTheCurrentFolder()
    {
        // ⎕CHDIR changes the process's current directory, so it is saved here and restored even if
        // the run fails.
        string cwd = Directory.GetCurrentDirectory();
        try
        {
            // ⎕FNAMES shows the full path with the short name upper-cased, and tying by the full
            // lowercase path reaches the same file.
            Assert.Equal([_dir + "/BOOK", "1", "1 2"], Run("x←⎕CHDIR '@'", "'book' ⎕FCREATE 1", "⎕FNAMES", "⎕FUNTIE 1",
                "'@/book' ⎕FTIE 2", "(1 2) ⎕FAPPEND 2", "⎕FREAD 2 1", "'book' ⎕FERASE 2"));
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
        }
        // Erasing by short name, while the folder change is still in effect, leaves the temp
        // folder empty.
        Assert.Empty(Directory.GetFiles(_dir));
    }

    [Fact]
    public void Flib_ListsTheComponentFilesOfAFolder()
    {
        Assert.Equal(["BOOK"], Run("'@/book' ⎕FCREATE 1", "⎕FLIB '@'"));
    }

    [Fact]
    public void Lib_ListsASavedWorkspaceUntilItIsDropped()
    {
        List<string> output = Run(")SAVE @/ws", ")LIB @", "x←⎕DROP '@/ws'", ")LIB @", "'end'");
        // The )SAVE message is skipped; the first )LIB lists ws.ws64, and after ⎕DROP the second
        // )LIB shows nothing before 'end'.
        Assert.Equal(["ws.ws64", "end"], output[1..].Select(o => o.Trim()));
    }

    [Fact]
    public void ProtectedSave_LocksTheFunctionsOfTheFileOnly()
    {
        List<string> output = Run("⎕FX 'z←f' 'z←1'", ")PSAVE @/ws", "⍴⎕CR 'f'", ")LOAD @/ws", "⍴⎕CR 'f'", "f");
        // ⍴⎕CR of the two-line function is 2 3 before the protected save and 0 after reloading,
        // yet f still runs and gives 1. Save messages and outputs equal to f are filtered out.
        Assert.Equal(["2 3", "0", "1"], output.Where(o => !o.Contains("SAVED") && o != "f"));
    }

    [Fact]
    public void SuspendedFunction_IsSavedWithTheWorkspaceAndOnlyCutBackAfterLoading()
    {
        // Answering None keeps f suspended after its DOMAIN ERROR. After )SAVE, )CLEAR and )LOAD,
        // )SI still lists f[1] over the immediate line, and →1 is refused. The bare → then shows
        // nothing, and so does the second )SI.
        List<string> output = Run(s =>
        {
            s.OnSuspend += () => ResumeReason.None;
            s.Apl.DefineFuncEx("z←f x\rz←1÷x\rz←z+1\r→0", out _, out _, out _);
        }, "f 0", ")SAVE @/ws", ")CLEAR", ")LOAD @/ws", ")SI", "→1", "→", ")SI", "'end'");
        Assert.Equal(["DOMAIN ERROR", "f[1]   z←1÷x" + Environment.NewLine + "[Imm]  f 0",
            "SEQUENCE ERROR: Cannot resume this operation in reloaded workspace", "end"], output.Where(o => !o.Contains("SAVED")));
    }

    [Theory]
    [InlineData("FILE TIE ERROR", "'@/f' ⎕XFCREATE 1", "⎕FUNTIE 1", "⎕FREAD 1 1")]
    [InlineData("FILE INDEX ERROR", "'@/f' ⎕XFCREATE 1", "⎕FREAD 1 1")]
    [InlineData("Could not find file", "'@/none' ⎕XFTIE 1")]      // a host error, shown by its message
    [InlineData("Could not find file", "'@/none' ⎕XNTIE ¯1")]
    [InlineData("FILE TIE ERROR", "'@/f' ⎕NERASE ¯1")]             // no file tied to the number
    [InlineData("FILE NOT FOUND", "'@/none' ⎕CFTIE 1")]
    [InlineData("DOMAIN ERROR", "⎕MKDIR '@'")]                    // the folder is there already
    [InlineData("The value cannot be an empty string", ")MKDIR")]  // no name: the host's error, as ⎕MKDIR ''
    [InlineData("LIBRARY NOT FOUND", "⎕XLIB '@/none/'")]
    public void FileFunction_ReportsTheErrorOfAMissingOrWrongFile(string expected, params string[] lines)
    {
        // Only the last output is checked, since earlier lines such as a create show results of
        // their own.
        Assert.StartsWith(expected, Run(lines)[^1]);
    }
}
