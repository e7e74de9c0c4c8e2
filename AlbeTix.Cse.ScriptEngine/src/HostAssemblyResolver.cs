using System.Globalization;
using System.Reflection;
using System.Runtime.Loader;

namespace AlbeTix.Cse.ScriptEngine;

/// <summary>
/// Resolves script assembly lookups against the load context that holds the component.
/// While installed, it acts as a fallback on <see cref="AssemblyLoadContext.Default"/>'s
/// <c>Resolving</c> event. That event is raised when a lookup in the default context
/// fails, and the fallback answers it with an assembly already loaded in the
/// component's context.
/// </summary>
internal sealed class HostAssemblyResolver : IDisposable
{
    private readonly AssemblyLoadContext _componentContext;
    private bool _disposed;

    private HostAssemblyResolver(AssemblyLoadContext componentContext)
    {
        _componentContext = componentContext;
        // Subscribing here means every instance must be disposed, or the default context keeps a
        // handler pointing at this instance.
        AssemblyLoadContext.Default.Resolving += Resolve;
    }

    /// <summary>
    /// Captures the component's load context and installs the
    /// <c>AssemblyLoadContext.Default.Resolving</c> fallback.
    /// </summary>
    public static HostAssemblyResolver Install() => new(ComponentContext);

    /// <summary>
    /// The load context that holds the component itself. If no such context is found,
    /// this is <see cref="AssemblyLoadContext.Default"/>.
    /// </summary>
    internal static AssemblyLoadContext ComponentContext =>
        AssemblyLoadContext.GetLoadContext(typeof(HostAssemblyResolver).Assembly)
        ?? AssemblyLoadContext.Default;

    /// <summary>
    /// The reason the component cannot run when it is loaded into a collectible context.
    /// Null when the context is null or not collectible.
    /// </summary>
    internal static string UnsupportedContextReason(AssemblyLoadContext componentContext)
    {
        // A null context is treated as supported here, leaving the decision to whoever supplied
        // it.
        if (componentContext is null || !componentContext.IsCollectible)
        {
            return null;
        }

        return $"⎕CSE cannot run in this host: {typeof(HostAssemblyResolver).Assembly.GetName().Name} is loaded " +
               $"in a collectible load context ('{componentContext.Name ?? componentContext.ToString()}'). " +
               "The C# scripting engine compiles every statement into an assembly that .NET loads non-collectibly, " +
               "and a non-collectible assembly may not reference a collectible one, so no script can reach ⎕CSE's types." +
               Environment.NewLine +
               "The host has to load this component into a non-collectible load context. An Excel-DNA add-in does " +
               "that with DisableAssemblyContextUnload=\"true\" on the DnaLibrary element of its .dna file, or by " +
               "setting the MSBuild property ExcelAddInDisableAssemblyContextUnload to true in the add-in project.";
    }

    /// <summary>
    /// The highest-versioned assembly in the component's context that matches
    /// <paramref name="name"/>, or null.
    /// </summary>
    internal Assembly FindLoaded(AssemblyName name)
    {
        if (name is null)
        {
            return null;
        }

        return _componentContext.Assemblies
            .Where(candidate => Matches(name, candidate.GetName()))
            .OrderByDescending(candidate => candidate.GetName().Version)
            .FirstOrDefault();
    }

    /// <summary>
    /// Returns an already loaded match from the component's context. If there is none,
    /// the component's context is asked to load the assembly. Null when that fails.
    /// </summary>
    internal Assembly LoadFromComponentContext(AssemblyName name)
    {
        Assembly loaded = FindLoaded(name);
        if (loaded is not null)
        {
            return loaded;
        }

        try
        {
            return _componentContext.LoadFromAssemblyName(name);
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Only assemblies that are already loaded are handed back; this handler never loads anything,
    /// so it cannot start a nested load from within the default context's resolution.
    /// </summary>
    private Assembly Resolve(AssemblyLoadContext requestingContext, AssemblyName name) =>
        FindLoaded(name);

    private static bool Matches(AssemblyName requested, AssemblyName candidate)
    {
        if (!string.Equals(requested.Name, candidate.Name, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        if (!CultureEquals(requested.CultureName, candidate.CultureName))
        {
            return false;
        }

        byte[] requestedToken = requested.GetPublicKeyToken();
        // A request without a public key token matches signed and unsigned candidates alike; a
        // token on the request must equal the candidate's byte for byte.
        if (requestedToken is { Length: > 0 } && !requestedToken.SequenceEqual(candidate.GetPublicKeyToken() ?? []))
        {
            return false;
        }

        // A missing version on either side matches anything; otherwise a newer candidate is
        // accepted, so a request for 1.0 can bind to a loaded 2.0.
        return requested.Version is null || candidate.Version is null || candidate.Version >= requested.Version;
    }

    /// <summary>
    /// Null culture is treated as the invariant culture name, so a null culture and a neutral
    /// culture compare equal.
    /// </summary>
    private static bool CultureEquals(string left, string right) =>
        string.Equals(left ?? CultureInfo.InvariantCulture.Name, right ?? CultureInfo.InvariantCulture.Name, StringComparison.OrdinalIgnoreCase);

    public void Dispose()
    {
        if (_disposed)
        {
            return;
        }

        // Setting the flag before unsubscribing makes a repeated Dispose a no-op.
        _disposed = true;
        AssemblyLoadContext.Default.Resolving -= Resolve;
    }
}
