/*
 * Resource loader whose two loading methods do nothing, so any argument, even null, has no effect.
 */
using System.Collections.Generic;
using System.Reflection;

namespace AlbeTix.Common.Fakes
{
    public class FakeResourceLoader : IResourceLoader
    {
        public void LoadAssemblyResources(Assembly assembly)
        {
        }

        public void LoadResources(IEnumerable<Assembly> assemblies)
        {
        }
    }
}
