using System.Text;
using AlbeTix.Common;
using AlbeTix.Common.Modularity;
using AlbeTix.Common.Session;
using AlbeTix.Core.Interfaces;
using AlbeTix.Core.Interfaces.Fakes;
using BrideTo.Core;

namespace APL64.ClassLibraryServices.Tests;

// Runs without a workspace: the load in the background fails and is only logged, so an engine
// comes back; the registry the factory sets up stays in ServiceLocator.
public class EngineFactoryTests
{
    static MemoryStream Text(string s) => new(Encoding.UTF8.GetBytes(s));

    [Fact]
    public void GeneratedFormAppliesConfigAndListedComponents()
    {
        var components = new List<(OptionalComponentWre, Type)> { (OptionalComponentWre.Excel, typeof(XLToolsFake)) };
        var engine = new EngineFactory().CreateAplEngine(Text("not a workspace"),
            Text("<APL64Config><AplSysState><MaxDiscard>5</MaxDiscard></AplSysState></APL64Config>"), "T", components);

        Assert.NotNull(engine);
        Assert.IsType<XLToolsFake>(ServiceLocator.Instance.Resolve<IXLTools>());   // AlbeTix.XL's XLTools otherwise
        Assert.Equal(5u, ServiceLocator.Instance.Resolve<IAplSysState>().MaxDiscard);
    }

    /// <summary>⎕LOG writes through the logger service the factory hands its interpreter (examples/Session hands on the same).</summary>
    [Fact]
    public void LogEntriesAreWrittenToTheLogFile()
    {
        string dir = Directory.CreateTempSubdirectory("apllog").FullName;
        var session = new SessToApl(new Apl((IServiceLocator)null) { LoggerService = new Fakes.LoggerService() });
        session.Exec($"'config' ⎕LOG 'LogFilePath' '{dir}'");
        session.Exec("'config' ⎕LOG 'LogFileName' '.x.log'");
        session.Exec("⎕LOG 'hello'");
        string file = session.ExecRes("'?' ⎕LOG ''", Who.User, null).GetString();
        Assert.StartsWith(dir, file);
        Assert.EndsWith("###\rhello", File.ReadAllText(file));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void BadConfigStopsTheStart()
    {
        var e = Assert.Throws<ApplicationException>(() =>
            new EngineFactory().CreateAplEngine(Text("not a workspace"), Text("<Other/>"), "T", new()));
        Assert.Equal("Unable to create application workspace.", e.Message);
    }
}
