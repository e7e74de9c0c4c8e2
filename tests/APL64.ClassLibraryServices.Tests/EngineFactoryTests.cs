using System.Text;
using AlbeTix.Common.Modularity;
using AlbeTix.Common.Session;
using AlbeTix.Core.Interfaces;
using AlbeTix.Core.Interfaces.Fakes;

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

    [Fact]
    public void BadConfigStopsTheStart()
    {
        var e = Assert.Throws<ApplicationException>(() =>
            new EngineFactory().CreateAplEngine(Text("not a workspace"), Text("<Other/>"), "T", new()));
        Assert.Equal("Unable to create application workspace.", e.Message);
    }
}
