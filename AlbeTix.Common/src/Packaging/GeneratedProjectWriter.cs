using System;
using System.IO;

namespace AlbeTix.Common.Packaging
{
    /// <summary>
    /// Central-package-management context files written into a project-generation
    /// folder. The `Directory.Packages.props` content is copied verbatim from
    /// <see cref="PackageCatalog"/>.
    /// </summary>
    public static class GeneratedProjectWriter
    {
        const string EmptyProject = "<Project>\r\n</Project>\r\n";

        /// <summary>
        /// Must list every file that WriteCentralPackageManagementContext writes, so that deletion
        /// removes all of them.
        /// </summary>
        static readonly string[] ContextFileNames =
        {
            "Directory.Packages.props",
            "Directory.Build.props",
            "Directory.Build.targets",
        };

        /// <summary>
        /// Writes the central-package-management context files for a generated
        /// project: the canonical `Directory.Packages.props`, an empty
        /// `Directory.Build.props` and an empty `Directory.Build.targets`.
        /// </summary>
        /// <param name="projectDirectory">The generation folder being created.</param>
        /// <param name="catalog">The catalog whose raw props XML is installed verbatim.</param>
        public static void WriteCentralPackageManagementContext(string projectDirectory, PackageCatalog catalog)
        {
            if (string.IsNullOrWhiteSpace(projectDirectory))
            {
                throw new ArgumentNullException(nameof(projectDirectory));
            }
            if (catalog == null)
            {
                throw new ArgumentNullException(nameof(catalog));
            }

            // Does nothing if the folder already exists. Any existing context files are
            // overwritten.
            Directory.CreateDirectory(projectDirectory);

            File.WriteAllText(Path.Combine(projectDirectory, "Directory.Packages.props"), catalog.RawXml);
            // MSBuild imports the nearest such file found by walking up from a project, so these
            // empty files stop any in enclosing folders from applying.
            File.WriteAllText(Path.Combine(projectDirectory, "Directory.Build.props"), EmptyProject);
            File.WriteAllText(Path.Combine(projectDirectory, "Directory.Build.targets"), EmptyProject);
        }

        /// <summary>
        /// Inserts an `&lt;ItemGroup&gt;` of PackageReference elements into an existing
        /// csproj file, just before its first existing ItemGroup.
        /// </summary>
        /// <param name="csprojPath">The csproj path to rewrite.</param>
        /// <param name="packageReferencesXml">Raw XML of one or more `&lt;PackageReference&gt;` elements.</param>
        public static void InjectUserPackageReferences(string csprojPath, string packageReferencesXml)
        {
            // Returns before the csproj is opened, so the file is left untouched.
            if (string.IsNullOrEmpty(packageReferencesXml))
            {
                return; // nothing to do
            }

            // The references are inserted exactly as given. Only the closing tag gets a fixed
            // two-space indent.
            var newBlock = "<ItemGroup>"
                + Environment.NewLine
                + packageReferencesXml
                + Environment.NewLine
                + "  </ItemGroup>";

            var content = File.ReadAllText(csprojPath);
            // A case-insensitive match on the tag prefix, so an ItemGroup that carries attributes
            // also matches.
            var itemGroupIndex = content.IndexOf("<ItemGroup", StringComparison.OrdinalIgnoreCase);
            if (itemGroupIndex < 0)
            {
                throw new InvalidOperationException("No <ItemGroup> element found.");
            }

            // Compute the indentation of the line that contains the existing ItemGroup
            // and re-indent that ItemGroup after the inserted block.
            var lineStart = content.LastIndexOf('\n', itemGroupIndex) + 1;
            // LastIndexOf returns -1 when the tag is on the first line, which makes lineStart 0.
            // Example: for "  <ItemGroup>" the indent is two spaces. The new block starts where
            // the old tag stood, and the old tag follows on a new line after the same two spaces.
            var indent = content.Substring(lineStart, itemGroupIndex - lineStart);
            var injected = content.Insert(itemGroupIndex, newBlock + Environment.NewLine + indent);

            File.WriteAllText(csprojPath, injected);
        }

        /// <summary>
        /// Removes the central-package-management context
        /// (<see cref="ContextFileNames"/>) written by
        /// <see cref="WriteCentralPackageManagementContext"/> from a project folder.
        /// Absent files are tolerated; any other I/O failure propagates to the caller.
        /// </summary>
        public static void DeleteCentralPackageManagementContext(string projectDirectory)
        {
            // Unlike the write method, this silently ignores a blank folder instead of throwing.
            if (string.IsNullOrWhiteSpace(projectDirectory))
            {
                return;
            }

            foreach (var name in ContextFileNames)
            {
                var path = Path.Combine(projectDirectory, name);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }
    }
}
