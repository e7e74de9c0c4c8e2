using Microsoft.CodeAnalysis.Scripting;
using Microsoft.CodeAnalysis.Scripting.Hosting;
using NuGet.Common;
using NuGet.Frameworks;
using NuGet.Packaging;
using NuGet.Protocol;
using NuGet.Protocol.Core.Types;
using NuGet.Versioning;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;

namespace AlbeTix.Cse.ScriptEngine
{
    /// <summary>
    /// The globals object of a script session: its public members are in scope for every
    /// submission that ScriptHost2 runs.
    /// </summary>
    public partial class ScriptHostObj
    {
        public Script HostCsEngine { get; set; }
        public ScriptState HostSession { get; set; }
        public ScriptOptions ScriptOptions { get; set; }
        public InteractiveAssemblyLoader AssemblyLoader { get; set; }
        public ScriptHost2 MyHost2 { get; set; }

        /// <summary>
        /// Values handed from the host to a script by name (see ScriptHost2.SetValue).
        /// </summary>
        public Dictionary<string, object> _dataProxy = new Dictionary<string, object>();

        /// <summary>
        /// Returns the type of the member called name from a list of "Type name" or
        /// "Type name(arguments)" entries, or an empty string when no entry has that name.
        /// </summary>
        public string _FindType(string name, string[] members)
        {
            foreach (string member in members)
            {
                string s = member.Split('(')[0].TrimEnd();
                int i = s.LastIndexOf(' ');
                if (i > 0 && s.Substring(i + 1) == name) return s.Substring(0, i);
            }
            return string.Empty;
        }

        /// <summary>
        /// Fetches a package from the NuGet feed, loads its dependencies first and then the
        /// assemblies of its lib folder that best fit this runtime. A null version takes the
        /// newest stable release; a version is read as a NuGet range, so "1.2" means 1.2 or newer.
        /// Returns the assemblies loaded by this call.
        /// </summary>
        public List<Assembly> _LoadNugetPackageWithDependencies(string packageName, string version, Dictionary<string, NuGetVersion> loadedPackages, Dictionary<string, Assembly> loadedAssemblies, HashSet<string> packagesBeingLoaded)
        {
            var loaded = new List<Assembly>();
            if (loadedPackages.ContainsKey(packageName) || !packagesBeingLoaded.Add(packageName)) return loaded;
            try
            {
                var cache = new SourceCacheContext();
                var feed = Repository.Factory.GetCoreV3("https://api.nuget.org/v3/index.json").GetResource<FindPackageByIdResource>();
                var versions = feed.GetAllVersionsAsync(packageName, cache, NullLogger.Instance, CancellationToken.None).Result;
                NuGetVersion found = version == null ? versions.Where(v => !v.IsPrerelease).Max() : VersionRange.Parse(version).FindBestMatch(versions);
                if (found == null) throw new ArgumentException("NuGet package " + packageName + " " + version + " not found");

                var nupkg = new MemoryStream();
                feed.CopyNupkgToStreamAsync(packageName, found, nupkg, cache, NullLogger.Instance, CancellationToken.None).Wait();
                using var reader = new PackageArchiveReader(nupkg);
                var framework = NuGetFramework.ParseFrameworkName(AppContext.TargetFrameworkName, DefaultFrameworkNameProvider.Instance);
                var reducer = new FrameworkReducer();

                var dependencies = reader.GetPackageDependencies().ToList();
                var depFramework = reducer.GetNearest(framework, dependencies.Select(g => g.TargetFramework));
                foreach (var dependency in dependencies.Where(g => g.TargetFramework == depFramework).SelectMany(g => g.Packages))
                    loaded.AddRange(_LoadNugetPackageWithDependencies(dependency.Id, dependency.VersionRange.ToNormalizedString(), loadedPackages, loadedAssemblies, packagesBeingLoaded));

                var libs = reader.GetLibItems().ToList();
                var libFramework = reducer.GetNearest(framework, libs.Select(g => g.TargetFramework));
                string folder = Path.Combine(Path.GetTempPath(), "AlbeTix.Cse.ScriptEngine", packageName.ToLowerInvariant(), found.ToNormalizedString());
                // Assemblies are loaded from files, because script references are built from an
                // assembly's location.
                var context = AssemblyLoadContext.GetLoadContext(GetType().Assembly);
                foreach (string item in libs.Where(g => g.TargetFramework == libFramework).SelectMany(g => g.Items).Where(f => f.EndsWith(".dll", StringComparison.OrdinalIgnoreCase)))
                {
                    string assemblyName = Path.GetFileNameWithoutExtension(item);
                    if (loadedAssemblies.ContainsKey(assemblyName)) continue;
                    string path = reader.ExtractFile(item, Path.Combine(folder, item), NullLogger.Instance);
                    Assembly assembly = context.Assemblies.FirstOrDefault(a => string.Equals(a.GetName().Name, assemblyName, StringComparison.OrdinalIgnoreCase)) ?? context.LoadFromAssemblyPath(path);
                    loadedAssemblies[assemblyName] = assembly;
                    loaded.Add(assembly);
                }
                loadedPackages[packageName] = found;
                return loaded;
            }
            finally
            {
                packagesBeingLoaded.Remove(packageName);
            }
        }
    }
}
