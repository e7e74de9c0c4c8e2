/*
 * Builds a service registry through the bootstrapper from the configuration assembly, with no
 * plugin list, and checks what each lifespan gives. System state resolves anew on each call, and
 * the configuration stays one instance throughout. The per-workspace probe is shared until the
 * registry takes a later registration.
 */
using AlbeTix.Common;
using AlbeTix.Common.Fakes;
using AlbeTix.Common.Session;
using AlbeTix.ExternalConfiguration;
using AlbeTix.Modularity;

namespace AlbeTix.Tests;

/// <summary>
/// Marked per-workspace so the test can watch that lifespan: the same instance twice, then a new
/// one after the registry changes.
/// </summary>
[RegisterAs(Lifespan.PerWorkspace)]
public class PerWorkspaceProbe
{
}

public class ModularityTests
{
    [Fact]
    public void BootstrapperRegistersRegisterAsClassesWithTheirLifespans()
    {
        var registry = new ServiceRegistry();
        var bootstrapper = new Bootstrapper(new AplMemoryBoundLogger(false), registry, new FakeResourceLoader());
        bootstrapper.RegisterPreStartUp([typeof(IExternalConfiguration).Assembly]);
        bootstrapper.RegisterPluginsAndFeatures(null);

        var config = registry.Resolve<IExternalConfiguration>();
        Assert.NotEqual(string.Empty, config.GetProvider(Sources.SpreadsheetGear));
        Assert.NotSame(registry.Resolve<IAplSysState>(), registry.Resolve<IAplSysState>());
        var probe = registry.Resolve<PerWorkspaceProbe>();
        Assert.Same(probe, registry.Resolve<PerWorkspaceProbe>());

        // Registering anything, even an empty callback, makes the next per-workspace resolve give
        // a fresh probe, while the configuration keeps its instance.
        registry.Register(_ => { });
        Assert.Same(config, registry.Resolve<IExternalConfiguration>());
        Assert.NotSame(probe, registry.Resolve<PerWorkspaceProbe>());
    }
}
