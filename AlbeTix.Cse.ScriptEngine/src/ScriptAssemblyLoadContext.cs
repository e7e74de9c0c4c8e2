using System.Reflection;
using System.Runtime.Loader;

namespace AlbeTix.Cse.ScriptEngine;

/// <summary>
/// The load context that a compiled script assembly opens into. An assembly request is
/// first bound through <see cref="HostAssemblyResolver.LoadFromComponentContext"/>, so
/// scripts share the assemblies of the component's context. A request that cannot be
/// bound there falls back to <see cref="AssemblyDependencyResolver"/>.
/// </summary>
internal class ScriptAssemblyLoadContext : AssemblyLoadContext
{
    private readonly AssemblyDependencyResolver _resolver;
    private readonly HostAssemblyResolver _hostResolver;

    /// <summary>
    /// Creates a collectible context that can be unloaded.
    /// </summary>
    public ScriptAssemblyLoadContext(HostAssemblyResolver hostResolver, string mainAssemblyToLoadPath)
        : base("AlbeTix.Cse.ScriptEngine scripts", isCollectible: true) =>
        (_hostResolver, _resolver) = (hostResolver, new AssemblyDependencyResolver(mainAssemblyToLoadPath));

    protected override Assembly Load(AssemblyName name)
    {
        // The component's context is tried first, so a script sees the component's own types
        // rather than a second copy of them that would not compare equal.
        Assembly loaded = _hostResolver.LoadFromComponentContext(name);
        if (loaded is not null)
        {
            return loaded;
        }

        // Only reached when the component's context could neither find nor load the name; null
        // leaves the request to the default binding rules.
        string assemblyPath = _resolver.ResolveAssemblyToPath(name);
        return assemblyPath is null ? null : LoadFromAssemblyPath(assemblyPath);
    }
}
