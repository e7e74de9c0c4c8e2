using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using AlbeTix.Common;

namespace AlbeTix.Modularity
{
    /// <summary>
    /// Handles loading plugins from disk.
    /// </summary>
    internal class PluginLoader
    {
        private readonly IAplLogger _logger;

        public PluginLoader(IAplLogger logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Loads plugins.
        /// </summary>
        public void Load()
        {
            // Any failure is logged and swallowed, so plugin loading never stops startup.
            try
            {
                LoadFromPaths(PluginAssemblyPaths());
                // Runs after the folder loads so folder copies win and the closure only fills in
                // references the folder did not supply.
                LoadAplReferenceClosure();
            }
            catch (Exception e)
            {
                _logger.Error("Failed loading assemblies. Message: " + e.Message);
            }
        }

        /// <summary>
        /// Loads the transitive closure of assemblies referenced by AlbeTix.*/BrideTo.* but not
        /// provided by the app/plugin directory (e.g. AplPluginContract). Loaded into the Default
        /// ALC so every assembly sees the same type universe.
        /// </summary>
        private void LoadAplReferenceClosure()
        {
            var attempted = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Terminates because each name is tried at most once; a failed load stays in attempted
            // and is not retried.
            while (true)
            {
                var loadedAssemblies = LoadedAssemblyNames();
                var candidates = ReflectionUtils.AplReferencedAssemblies()
                    .Where(an => !loadedAssemblies.Contains(an.Name) && !attempted.Contains(an.Name))
                    .ToArray();
                if (candidates.Length == 0) return;
                foreach (var an in candidates)
                {
                    attempted.Add(an.Name);
                    try
                    {
                        Assembly.Load(an);
                    }
                    catch (Exception e)
                    {
                        _logger.Error($"Failed loading assembly '{an}'. Message: {e.Message}");
                    }
                }
                // loading a reference may reveal further references; repeat until stable
            }
        }

        /// <summary>
        /// Loads the assemblies at the given paths.
        /// </summary>
        /// <param name="paths">The paths.</param>
        private void LoadFromPaths(IEnumerable<string> paths)
        {
            foreach (var filePath in paths)
            {
                try
                {
                    // Loads into the Default context so plugins share type identity with the host.
                    AssemblyLoadContext.Default.LoadFromAssemblyPath(filePath);

                }
                catch (Exception e)
                {
                    _logger.Error("Failed loading assembly from '" + filePath + "'. Message: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Gets the paths to plugin DLLs in the deployment directory that are not loaded yet.
        /// </summary>
        /// <returns>Paths.</returns>
        private IEnumerable<string> PluginAssemblyPaths()
        {
            var deploymentDirectory = DeploymentDirectory();
            if (string.IsNullOrEmpty(deploymentDirectory) || !Directory.Exists(deploymentDirectory))
            {
                _logger.Error("Could not determine the deployment directory; skipping plugin discovery");
                return Array.Empty<string>();
            }

            // Files whose name matches an already-loaded assembly are skipped, so rescans do not
            // load the same plugin twice.
            var loadedAssemblies = LoadedAssemblyNames();
            _logger.Trace("Getting Plugin Assembly Paths from '" + deploymentDirectory + "'");

            var results = Directory.EnumerateFiles(deploymentDirectory)
                .Where(f => IsPlugInFile(f) && !loadedAssemblies.Contains(Path.GetFileNameWithoutExtension(f)))
                .ToArray();

            _logger.Trace($"{results.Length} Plugin Assemblies found");
            return results;
        }

        // Where to look for plugins: the directory this app's main assembly lives in, so it works for
        // the dotnet run, the installer layout and the old NuGet package layout alike, without any
        // knowledge of the host repository (design 3.3, resolved q-2). Falls back to the app base
        // directory when the location is unknown (eg the assembly was loaded from a byte array).
        private static string DeploymentDirectory()
        {
            var location = Assembly.GetExecutingAssembly().Location;
            // Location is empty for assemblies without a file, for example in single-file publish.
            return string.IsNullOrEmpty(location) ? AppContext.BaseDirectory : Path.GetDirectoryName(location)!;
        }

        /// <summary>
        /// Whether or not the file is a plugin
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>Whether or not the file is an brideto features assembly.</returns>
        private bool IsPlugInFile(string filePath)
        {
            var assemblyFileName = AssemblyFileName(filePath);
            if (assemblyFileName == null)
            {
                return false;
            }

            // Any assembly whose name starts with AlbeTix.Features. (or legacy BrideTo.Features.) is a
            // plugin; anything else in the folder is assumed to be app dependency (type-identity is by
            // contract, so sharing one implementation is deliberate).
            return assemblyFileName.StartsWith("AlbeTix.Features.", StringComparison.InvariantCultureIgnoreCase)
                || assemblyFileName.StartsWith("BrideTo.Features.", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Gets the assembly file name.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>The assembly file name.</returns>
        private string AssemblyFileName(string filePath)
        {
            var fileName = Path.GetFileName(filePath);
            if (string.IsNullOrWhiteSpace(fileName))
            {
                _logger.Error("Invalid Assembly FilePath: '" + filePath + "'");
                return null;
            }

            // Only .dll files count; .exe and other files are ignored.
            if (!fileName.EndsWith(".dll", StringComparison.InvariantCultureIgnoreCase))
            {
                return null;
            }

            return fileName;
        }

        /// <summary>
        /// Gets the file names of all loaded assemblies.
        /// </summary>
        /// <returns>File names.</returns>
        private HashSet<string> LoadedAssemblyNames()
        {
            // Dynamic assemblies are excluded because they have no file behind them; the
            // comparison ignores case to match file names.
            return new HashSet<string>(
                AppDomain.CurrentDomain.GetAssemblies()
                    .Where(ass => !ass.IsDynamic)
                    .Select(ass => ass.GetName().Name),
                StringComparer.OrdinalIgnoreCase);
        }
    }
}
