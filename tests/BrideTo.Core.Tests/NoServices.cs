using AlbeTix.Common;

namespace BrideTo.Core.Tests;

/// <summary>The service locator SessToApl makes its colouring interpreter with: it holds no services.</summary>
internal class NoServices : IServiceLocator
{
    public virtual TService Resolve<TService>() => default;
    public void Register<TService>(object service) { }
    public void RegisterAsTransient<TService>(object service) { }
    public void RegisterAsSingleton<TService>(object service) { }
    public void RegisterAsTransient<TService>(Type type) { }
    public void RegisterAsSingleton<TService>(Type type) { }
}
