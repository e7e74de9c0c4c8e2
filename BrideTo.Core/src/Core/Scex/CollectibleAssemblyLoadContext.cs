using System;
using System.Reflection;
using System.Runtime.Loader;

namespace BrideTo.Core.Scex {
  internal class CollectibleAssemblyLoadContext :
    AssemblyLoadContext, IDisposable {

    /// <summary>
    /// Initializes a new instance of the <see cref="CollectibleAssemblyLoadContext" /> class.
    /// </summary>
    public CollectibleAssemblyLoadContext() : base(isCollectible: true) {}

    /// <summary>
    /// Handles a manual assembly probing operation.
    /// </summary>
    /// <param name="assemblyName">The name of the assembly being resolved.</param>
    /// <returns>The <see cref="Assembly" /> or null if the assembly cannot be resolved.</returns>
    protected override Assembly Load(AssemblyName assemblyName) {
      // Returning null defers every dependency to the default context, so only assemblies loaded
      // directly into this one are unloadable.
      return null;
    }

    /// <inheritdoc />
    public void Dispose() {
      // Unload only starts collection; the context goes away once no references to its assemblies,
      // types or delegates remain.
      Unload();
    }

  }
}
