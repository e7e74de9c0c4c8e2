using AlbeTix.Common;
using AlbeTix.Common.Modularity;
using AlbeTix.Common.Session;
using BrideTo.Base;
using BrideTo.Data;
using BrideTo.Files;

namespace BrideTo.Files.Tests;

/// <summary>What the interpreter gives the file system: no attention pending, no forced flush.</summary>
class AplToFiles : IAplToFiles
{
    public bool Dattn => false;
    public int FileSync => 0;
}

/// <summary>The service locator the file classes read their system state from.</summary>
class Services : IServiceLocator
{
    readonly Dictionary<Type, object> _services = new() { [typeof(IAplSysState)] = new PortableAplSysState() };
    public TService Resolve<TService>() => (TService)_services[typeof(TService)];
    public void Register<TService>(object service) => _services[typeof(TService)] = service;
    public void RegisterAsTransient<TService>(object service) => Register<TService>(service);
    public void RegisterAsSingleton<TService>(object service) => Register<TService>(service);
    public void RegisterAsTransient<TService>(Type type) => Register<TService>(Activator.CreateInstance(type));
    public void RegisterAsSingleton<TService>(Type type) => Register<TService>(Activator.CreateInstance(type));
}

public class FileTests : IDisposable
{
    readonly string _dir = Directory.CreateTempSubdirectory("files").FullName;
    readonly LegacyFiles _f;

    public FileTests()
    {
        ServiceLocator.SetInstance(new Services());
        _f = new LegacyFiles(new AplToFiles(), 1, true);
    }

    public void Dispose() => Directory.Delete(_dir, true);

    string Name(string n) => Path.Combine(_dir, n);

    static Aval V(params int[] a) => new(a);

    static Aval C(string s) => Aval.MakeChars(s);

    static void Same(Aval expected, Aval actual)
    {
        Assert.Equal(expected.Shape, actual.Shape);
        if (expected.Type == DT.Aval)
            for (int i = 0; i < expected.Nelm; i++) Same(expected.AvalValues[i], actual.AvalValues[i]);
        else if (expected.IsChars()) Assert.Equal(expected.GetString(), actual.GetString());
        else Assert.Equal(expected.ToString(), actual.ToString());
    }

    static readonly Aval Nested = new(new[] { C("ab"), new Aval(new[] { 1.5, 2.5 }), new Aval(7) });

    [Fact]
    public void ComponentFileIsCreatedAppendedReadAndErased()
    {
        var name = C(Name("book"));
        _f.XFCREATE(name, V(1));
        Assert.Equal(1, _f.FAPPEND(V(1, 2, 3), V(1)).GetInt());
        Assert.Equal(2, _f.FAPPEND(C("text"), V(1)).GetInt());
        Assert.Equal(3, _f.FAPPEND(Nested, V(1)).GetInt());

        Same(V(1, 2, 3), _f.FREAD(null, V(1, 1)));
        Same(C("text"), _f.FREAD(null, V(1, 2)));
        Same(Nested, _f.FREAD(null, V(1, 3)));

        _f.FUNTIE(null, V(1));
        _f.XFTIE(name, V(1));
        _f.XFERASE(name, V(1));
        Assert.False(File.Exists(Name("book")));
        Assert.Throws<FileTieError>(() => _f.FREAD(null, V(1, 1)));
    }

    [Fact]
    public void TieRules()
    {
        _f.XFCREATE(C(Name("a")), V(1));
        Assert.Throws<FileTieError>(() => _f.XFCREATE(C(Name("b")), V(1)));
        Assert.Throws<DomainError>(() => _f.FAPPEND(V(1), V(-1)));
        Assert.Throws<FileIndexError>(() => _f.FREAD(null, V(1, 1)));
        _f.FUNTIE(null, V(1, 5));
        Assert.Throws<FileTieError>(() => _f.FAPPEND(V(1), V(1)));
        Assert.ThrowsAny<HostError>(() => _f.XFTIE(C(Name("none")), V(2)));
    }

    [Fact]
    public void ReplaceGrowsAndShrinksInPlaceOfTheOldValue()
    {
        _f.XFCREATE(C(Name("r")), V(1));
        _f.FAPPEND(V(1), V(1));
        _f.FAPPEND(V(2), V(1));
        _f.FREPLACE(Nested, V(1, 1));
        Same(Nested, _f.FREAD(null, V(1, 1)));
        _f.FREPLACE(V(9), V(1, 1));
        Same(V(9), _f.FREAD(null, V(1, 1)));
        Same(V(2), _f.FREAD(null, V(1, 2)));
    }

    [Fact]
    public void DropRemovesComponentsFromTheFront()
    {
        _f.XFCREATE(C(Name("d")), V(1));
        foreach (int i in new[] { 10, 20, 30 })
            _f.FAPPEND(V(i), V(1));
        _f.FDROP(null, V(1, 2));
        Assert.Equal([3, 4], _f.FSIZE(null, V(1)).IntValues[..2]);
        Assert.Throws<FileIndexError>(() => _f.FREAD(null, V(1, 2)));
        Same(V(30), _f.FREAD(null, V(1, 3)));
    }

    [Fact]
    public void NativeFileRoundTrip()
    {
        var nf = new NativeFiles();
        nf.NCREATE(C(Name("raw")), V(-1));
        nf.NAPPEND(V(7, 8, 9), V(-1));
        Same(V(8, 9), nf.NREAD(null, V(-1, 323, 2, 4)));
        nf.NUNTIE(null, V(-1));
        Assert.Equal(12, new FileInfo(Name("raw")).Length);
    }

    [Fact]
    public void ColossalFileRoundTrip()
    {
        var cf = new ColossalFiles(new AplToFiles(), 1, true);
        var name = C(Name("big"));
        cf.CFCREATE(name, V(1));
        Assert.Equal(1, cf.CFAPPEND(Nested, V(1)).GetInt());
        Assert.Equal(2, cf.CFAPPEND(new Aval(5), V(1)).GetInt());
        cf.CFREPLACE(C("new"), V(1, 1));
        Same(C("new"), cf.CFREAD(V(1, 1)));
        Same(new Aval(5), cf.CFREAD(V(1, 2)));
        cf.CFUNTIE(V(1));
        cf.CFTIE(name, V(1));
        cf.CFERASE(name, V(1));
        Assert.False(File.Exists(Name("big")));
    }
}
