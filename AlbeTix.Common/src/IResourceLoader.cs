/*
 * Contract for loading resources from one assembly or from a sequence of assemblies.
 */
using System.Collections.Generic;
using System.Reflection;

namespace AlbeTix.Common
{
    public interface IResourceLoader
    {
        void LoadAssemblyResources(Assembly assembly);
        void LoadResources(IEnumerable<Assembly> assemblies);
    }
}
