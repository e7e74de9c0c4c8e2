using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace AlbeTix.Common.Packaging
{
    /// <summary>
    /// In-memory model of an MSBuild `Directory.Packages.props` file.
    /// 
    /// The embedded default catalog (see <see cref="Default"/>) is itself the canonical
    /// `Directory.Packages.props` content. During code generation it is written verbatim
    /// as the central-package-management context file.
    /// </summary>
    public sealed class PackageCatalog
    {
        /// <summary>Manifest resource name.</summary>
        public const string EmbeddedResourceName = "AlbeTix.Common.Directory.Packages.props";

        /// <summary>
        /// Keyed case-insensitively, so lookups ignore the casing of package ids.
        /// </summary>
        readonly IReadOnlyDictionary<string, string> _versions;

        /// <summary>
        /// Lazy caches an exception thrown by LoadEmbedded, so a missing resource makes every later
        /// access to Default fail in the same way.
        /// </summary>
        static readonly Lazy<PackageCatalog> LazyDefault = new Lazy<PackageCatalog>(LoadEmbedded);

        private PackageCatalog(string rawXml, IReadOnlyDictionary<string, string> versions)
        {
            // The XML is kept as read rather than re-serialized, so written context files keep its
            // formatting and comments.
            RawXml = rawXml;
            _versions = versions;
        }

        /// <summary>Canonical `Directory.Packages.props` XML.</summary>
        public string RawXml { get; }

        /// <summary>The lazily-loaded embedded catalog.</summary>
        public static PackageCatalog Default => LazyDefault.Value;

        /// <summary>Loads the catalog from a `Directory.Packages.props` file on disk.</summary>
        public static PackageCatalog Load(string directoryPackagesPropsPath)
        {
            if (string.IsNullOrWhiteSpace(directoryPackagesPropsPath))
            {
                throw new ArgumentNullException(nameof(directoryPackagesPropsPath));
            }

            if (!File.Exists(directoryPackagesPropsPath))
            {
                throw new FileNotFoundException("Directory.Packages.props not found.", directoryPackagesPropsPath);
            }

            return Parse(File.ReadAllText(directoryPackagesPropsPath));
        }

        /// <summary>Parses a `Directory.Packages.props` XML document.</summary>
        public static PackageCatalog Parse(string propsXml)
        {
            if (string.IsNullOrWhiteSpace(propsXml))
            {
                throw new ArgumentNullException(nameof(propsXml));
            }

            // Matching on LocalName accepts PackageVersion elements in any namespace and at any
            // depth. Entries lacking Include or Version are skipped. Example: "Foo" 1.0 followed
            // by "foo" 2.0 gives the single key "Foo", the first casing seen, with version 2.0.
            var versions = XDocument.Parse(propsXml).Descendants()
                .Where(e => e.Name.LocalName == "PackageVersion")
                .Select(e => new
                {
                    Id = (string)e.Attribute("Include"),
                    Version = (string)e.Attribute("Version")
                })
                .Where(p => !string.IsNullOrWhiteSpace(p.Id) && !string.IsNullOrWhiteSpace(p.Version))
                // A later entry for the same package id overrides an earlier one.
                .GroupBy(p => p.Id, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.Last().Version, StringComparer.OrdinalIgnoreCase);

            // A file with no usable entry is rejected, so every catalog holds at least one
            // version.
            if (versions.Count == 0)
            {
                throw new InvalidOperationException("No <PackageVersion> entries were found in Directory.Packages.props.");
            }

            return new PackageCatalog(propsXml, versions);
        }

        static PackageCatalog LoadEmbedded()
        {
            var assembly = typeof(PackageCatalog).Assembly;
            // The name must match the manifest name of the embedded file exactly.
            using (var resourceStream = assembly.GetManifestResourceStream(EmbeddedResourceName)
                ?? throw new InvalidOperationException(
                    $"Embedded resource '{EmbeddedResourceName}' was not found in {assembly.GetName().Name}. " +
                    "Ensure Directory.Packages.props is embedded by AlbeTix.Common.csproj."))
            using (var reader = new StreamReader(resourceStream))
            {
                return Parse(reader.ReadToEnd());
            }
        }

        /// <summary>True if the catalog contains <paramref name="packageId"/>.</summary>
        public bool Contains(string packageId) => _versions.ContainsKey(packageId);

        /// <summary>The version of <paramref name="packageId"/>, or throws if not catalogued.</summary>
        public string GetVersion(string packageId)
        {
            // A null id throws ArgumentNullException from the dictionary instead of
            // KeyNotFoundException.
            if (_versions.TryGetValue(packageId, out var version))
            {
                return version;
            }

            throw new KeyNotFoundException(
                "Package '" + packageId + "' is not defined in Directory.Packages.props. " +
                "Add a <PackageVersion> entry there (the single source of truth) before referencing it.");
        }

        /// <summary>
        /// An `XElement` for a PackageReference relying upon central package management.
        /// </summary>
        public XElement Reference(string packageId)
        {
            GetVersion(packageId); // fail fast if the id is not catalogued
            // Version-free, so it resolves only where a central Directory.Packages.props applies
            // to the project.
            return new XElement("PackageReference", new XAttribute("Include", packageId));
        }

        /// <summary>An `XElement` pinning an explicit Version, for rare special cases.</summary>
        public XElement PinnedReference(string packageId)
        {
            // Copies the catalogued version into the element, so the reference does not rely on a
            // central props file.
            return new XElement(
                "PackageReference",
                new XAttribute("Include", packageId),
                new XAttribute("Version", GetVersion(packageId)));
        }

        /// <summary>An `ItemGroup` containing version-free references for the given ids.</summary>
        public XElement ReferenceItemGroup(IEnumerable<string> packageIds)
        {
            if (packageIds == null)
            {
                throw new ArgumentNullException(nameof(packageIds));
            }

            // Evaluated eagerly, so an uncatalogued id throws before any element is returned. An
            // empty sequence yields an empty ItemGroup.
            return new XElement("ItemGroup", packageIds.Select(Reference).Cast<object>().ToArray());
        }
    }
}
