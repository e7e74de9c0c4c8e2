// ***********************************************************************
// Assembly         : AlbeTix.Modularity
// File           : ReflectionUtils.cs
// ***********************************************************************
// <summary>
//   ReflectionUtils
// </summary>
// ***********************************************************************
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace AlbeTix.Modularity
{
    public class ReflectionUtils
    {
        /// <summary>
        /// Whether an assembly full name belongs to this application: it starts with "AlbeTix" (the
        /// current brand) or "BrideTo" (the historical one). One matcher shared by the main assembly
        /// list and the plugin-loading closure walk.
        /// </summary>
        public static bool IsAplAssemblyName(string fullName)
        {
            // Case-sensitive prefix test, unlike the case-insensitive feature-prefix checks
            // elsewhere.
            return !string.IsNullOrEmpty(fullName)
                && (fullName.StartsWith("AlbeTix", StringComparison.Ordinal)
                    || fullName.StartsWith("BrideTo", StringComparison.Ordinal));
        }

        public static IEnumerable<Assembly> AplAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(ass => IsAplAssemblyName(ass.FullName));
        }

        /// <summary>
        /// Gets the distinct assemblies referenced by loaded/AppDomain-visible assemblies whose
        /// names start with AlbeTix or BrideTo (the historical name).
        ///
        /// This is used to close over shared APL assemblies that are not present in the
        /// app/plugin directory, for example AlbeTix.AplPluginContract, while preserving
        /// the existing rule that plugin folder assemblies are loaded first.
        /// </summary>
        /// <returns>Distinct AlbeTix/BrideTo referenced assembly names.</returns>
        public static IEnumerable<AssemblyName> AplReferencedAssemblies()
        {
            var assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());

            // In single-file publish, the entry assembly's GetReferencedAssemblies() is the only
            // reliable source of metadata (e.g. Wpf* references on the WPF GUI path,
            // design 4.11(d)). Union it with the AppDomain list.
            var entry = Assembly.GetEntryAssembly();
            if (entry != null && !assemblies.Contains(entry))
            {
                assemblies.Add(entry);
            }

            return assemblies
                .SelectMany(SafeGetReferencedAssemblies)
                .Where(an => IsAplAssemblyName(an.FullName))
                .GroupBy(an => an.FullName)
                .Select(group => group.First());
        }

        private static IEnumerable<AssemblyName> SafeGetReferencedAssemblies(Assembly assembly)
        {
            try
            {
                return assembly.GetReferencedAssemblies();
            }
            catch
            {
                return Array.Empty<AssemblyName>();
            }
        }
    }
}
