/*
 * Tests the component-file and native-file classes against real files in a temporary directory.
 * xUnit builds a new FileTests object for each test, so each test gets its own directory, a fresh
 * service locator and a fresh LegacyFiles tied under the constructor's settings. Dispose removes
 * the directory afterwards. The Same helper compares results recursively, so nested values read
 * back from a file can be checked element by element.
 */
using AlbeTix.Common;
using AlbeTix.Common.Modularity;
using AlbeTix.Common.Session;
using BrideTo.Base;
using BrideTo.Data;
using BrideTo.Files;

namespace BrideTo.Files.Tests;

/// <summary>What the interpreter gives the file system: no attention pending unless set, no forced flush.</summary>
class AplToFiles : IAplToFiles
{
    /// <summary>
    /// Settable so a test can raise an attention before calling a file operation.
    /// </summary>
    public bool Dattn { get; set; }
    public int FileSync => 0;
}

/// <summary>The service locator the file classes read their system state from.</summary>
class Services : IServiceLocator
{
    /// <summary>
    /// Preloaded with the system state; Resolve of any type never registered throws
    /// KeyNotFoundException from the dictionary indexer.
    /// </summary>
    readonly Dictionary<Type, object> _services = new() { [typeof(IAplSysState)] = new PortableAplSysState() };
    public TService Resolve<TService>() => (TService)_services[typeof(TService)];
    /// <summary>
    /// Overwrites an earlier registration, so the last service registered for a type wins.
    /// </summary>
    public void Register<TService>(object service) => _services[typeof(TService)] = service;
    public void RegisterAsTransient<TService>(object service) => Register<TService>(service);
    public void RegisterAsSingleton<TService>(object service) => Register<TService>(service);
    /// <summary>
    /// Needs a public parameterless constructor; transient and singleton registrations both store
    /// one instance.
    /// </summary>
    public void RegisterAsTransient<TService>(Type type) => Register<TService>(Activator.CreateInstance(type));
    public void RegisterAsSingleton<TService>(Type type) => Register<TService>(Activator.CreateInstance(type));
}

public class FileTests : IDisposable
{
    readonly string _dir = Directory.CreateTempSubdirectory("files").FullName;
    readonly LegacyFiles _f;

    public FileTests()
    {
        // Installed before LegacyFiles is built, so the file objects read their state from this
        // locator.
        ServiceLocator.SetInstance(new Services());
        _f = new LegacyFiles(new AplToFiles(), 1, true);
    }

    public void Dispose() => Directory.Delete(_dir, true);

    string Name(string n) => Path.Combine(_dir, n);

    static Aval V(params int[] a) => new(a);

    static Aval C(string s) => Aval.MakeChars(s);

    /// <summary>
    /// Shapes must match first; nested values recurse per item, character values compare as
    /// strings, and all others compare by their text form.
    /// </summary>
    static void Same(Aval expected, Aval actual)
    {
        Assert.Equal(expected.Shape, actual.Shape);
        if (expected.Type == DT.Aval)
            for (int i = 0; i < expected.Nelm; i++) Same(expected.AvalValues[i], actual.AvalValues[i]);
        else if (expected.IsChars()) Assert.Equal(expected.GetString(), actual.GetString());
        else Assert.Equal(expected.ToString(), actual.ToString());
    }

    /// <summary>
    /// A three-item nested value: a character vector, a float vector and a scalar.
    /// </summary>
    static readonly Aval Nested = new(new[] { C("ab"), new Aval(new[] { 1.5, 2.5 }), new Aval(7) });

    [Fact]
    public void ReplaceGrowsAndShrinksInPlaceOfTheOldValue()
    {
        // Tie 1 gets components 1 and 2; V(1, 1) then addresses component 1 of tie 1.
        _f.XFCREATE(C(Name("r")), V(1));
        _f.FAPPEND(V(1), V(1));
        _f.FAPPEND(V(2), V(1));
        _f.FREPLACE(Nested, V(1, 1));
        Same(Nested, _f.FREAD(null, V(1, 1)));
        // Shrinking back to a scalar must still leave component 2 reading 2.
        _f.FREPLACE(V(9), V(1, 1));
        Same(V(9), _f.FREAD(null, V(1, 1)));
        Same(V(2), _f.FREAD(null, V(1, 2)));
    }

    [Fact]
    public void DuplicateStoppedByAnAttentionLeavesNoTargetFile()
    {
        var attn = new AplToFiles();
        var f = new LegacyFiles(attn, 1, true);
        f.FCREATE(C(Name("s")), V(1));
        f.FAPPEND(V(1), V(1));
        // Raised before the duplicate runs, so the copy to "t" is abandoned and only the source
        // file stays.
        attn.Dattn = true;
        f.FDUP(C(Name("t")), V(1));
        Assert.Single(Directory.GetFiles(_dir));
    }

    [Fact]
    public void HistoryByDateTimeGivesTheLastChangeAndAccessTimes()
    {
        using var lf = LegacyFile.CreateEx(Name("h"), FileShare.None, 1);
        lf.FileHistory(out _, out DateTime created, out _, out DateTime changed, out _, out DateTime accessSet);
        // On a newly created file, the last-change and access-set times equal the creation time.
        Assert.Equal(created, changed);
        Assert.Equal(created, accessSet);
    }

    [Fact]
    public void CreatingAgainTheNameOfADeletedTiedFileMovesItsTieToTheNewNumber()
    {
        var n = new NativeFiles();
        n.NCREATE(C(Name("n")), V(-1));
        // The file is removed behind the tie's back; re-creating the name under -2 leaves only -2
        // listed.
        File.Delete(Name("n"));
        n.NCREATE(C(Name("n")), V(-2));
        Assert.Equal([-2], n.NNUMS().IntValues);
        _f.FCREATE(C(Name("C")), V(1));
        // Component files get the .sf extension, so that is the name on disk.
        File.Delete(Name("C.sf"));
        _f.FCREATE(C(Name("C")), V(2));
        Assert.Equal([2], _f.FNUMS().IntValues);
    }

    [Fact]
    public void TyingAReadOnlyNativeFileWithoutAModeTiesItForReading()
    {
        var n = new NativeFiles();
        File.WriteAllText(Name("ro"), "abc");
        File.SetAttributes(Name("ro"), FileAttributes.ReadOnly);
        n.NTIE(C(Name("ro")), V(-1));
        // The tie was made without a mode; the size is 3, the bytes of "abc".
        Assert.Equal(3, n.NSIZE(null, V(-1)).GetInt());
        n.NUNTIE(null, V(-1));
    }

    [Fact]
    public void ExtendedTieOfAFileKeepsItsNativeTie()
    {
        var n = new NativeFiles();
        File.WriteAllText(Name("x"), "");
        n.NTIE(C(Name("x")), V(-1, 66));
        n.XNTIE(C(Name("x")), V(-2, 66));
        // A second extended tie of the same file does not add -2 to the list.
        Assert.Equal([-1], n.NNUMS().IntValues);
    }
}
