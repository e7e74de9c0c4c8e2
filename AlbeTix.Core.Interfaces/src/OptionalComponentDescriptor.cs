namespace AlbeTix.Core.Interfaces
{
    /// <summary>
    /// A DLL assembly that belongs to an optional component.
    /// </summary>
    public sealed class ComponentAssembly
    {
        public ComponentAssembly(string name, string fileName)
        {
            Name = name;
            FileName = fileName;
        }

        public string Name { get; }

        public string FileName { get; }
    }

    /// <summary>
    /// Describes one optional component: its enum value, display name, assemblies,
    /// and the 'Fake' class a WRE project substitutes when it is excluded.
    /// </summary>
    public sealed class OptionalComponentDescriptor
    {
        public OptionalComponentDescriptor(OptionalComponentWre component,
            string displayName,
            IReadOnlyList<ComponentAssembly> assemblies,
            string realTypeFullName,
            string fakeTypeFullName,
            IReadOnlyList<string> packageIds)
        {
            Component = component;
            DisplayName = displayName;
            Assemblies = assemblies;
            RealTypeFullName = realTypeFullName;
            FakeTypeFullName = fakeTypeFullName;
            PackageIds = packageIds;
        }

        public OptionalComponentWre Component { get; }

        /// <summary>Name shown in the WRE configure grid.</summary>
        public string DisplayName { get; }

        public IReadOnlyList<ComponentAssembly> Assemblies { get; }

        public string RealTypeFullName { get; }

        public string FakeTypeFullName { get; }

        /// <summary>
        /// NuGet packages that belong to the real tools class.
        /// </summary>
        public IReadOnlyList<string> PackageIds { get; }

        /// <summary>
        /// One C# registration statement that adds the real or, when excluded,
        /// the fake type of this component to the named list.
        /// </summary>
        public string RegistrationSourceLine(string listVariableName, bool excluded)
        {
            // Builds a line such as "
            // list.Add((AlbeTix.Core.Interfaces.OptionalComponentWre.Excel,
            // typeof(AlbeTix.Core.Interfaces.Fakes.XLToolsFake)));" when excluded. The type names
            // are inserted verbatim into generated C# source, so they must be full names that
            // compile.
            return $"  {listVariableName}.Add((AlbeTix.Core.Interfaces.OptionalComponentWre.{Component}, " +
                $"typeof({(excluded ? FakeTypeFullName : RealTypeFullName)})));";
        }
    }

    /// <summary>
    /// The single list of optional AlbeTix components.
    /// </summary>
    public static class OptionalComponentCatalog
    {
        /// <summary>
        /// Each enum value needs exactly one entry here, or Get throws for it. The order of entries
        /// sets the order of Synchronize additions and of Included results. The sizes in the
        /// display names are fixed text and are never computed.
        /// </summary>
        public static readonly IReadOnlyList<OptionalComponentDescriptor> All = new OptionalComponentDescriptor[]
        {
            new OptionalComponentDescriptor(
                OptionalComponentWre.Excel,
                "⎕XL (5.769MB)",
                new[] { new ComponentAssembly("AlbeTix.XL", "AlbeTix.XL.dll") },
                "AlbeTix.XL.XLTools",
                "AlbeTix.Core.Interfaces.Fakes.XLToolsFake",
                new[] { "SpreadsheetGear" }),
            new OptionalComponentDescriptor(
                OptionalComponentWre.RNet,
                "⎕RNet (0.194MB)",
                new[] { new ComponentAssembly("AlbeTix.RNet", "AlbeTix.RNet.dll") },
                "AlbeTix.RNet.RNetTools",
                "AlbeTix.Core.Interfaces.Fakes.RNetToolsFake",
                new[] { "R.NET" }),
            new OptionalComponentDescriptor(
                OptionalComponentWre.Sql,
                "⎕SQLx/⎕ODBC (103.369MB)",
                new[] { new ComponentAssembly("AlbeTix.SqlTools", "AlbeTix.SqlTools.dll") },
                "AlbeTix.SqlTools.SqlTools",
                "AlbeTix.Core.Interfaces.Fakes.SqlToolsFake",
                new[] { "Microsoft.Data.SqlClient", "Microsoft.Data.Sqlite", "SQLitePCLRaw.bundle_e_sqlite3", "System.Data.Odbc",
                    "System.Data.SqlClient", "System.Data.SQLite", "Net.IBM.Data.Db2", "MySql.Data" }),
            new OptionalComponentDescriptor(
                OptionalComponentWre.Cse,
                "⎕CSE (2.263MB)",
                new[] { new ComponentAssembly("AlbeTix.Cse", "AlbeTix.Cse.dll"),
                        new ComponentAssembly("AlbeTix.Cse.ScriptEngine", "AlbeTix.Cse.ScriptEngine.dll") },
                "AlbeTix.Cse.CseTools",
                "AlbeTix.Core.Interfaces.Fakes.CseToolsFake",
                new[] { "Microsoft.CodeAnalysis.CSharp.Scripting", "Microsoft.CodeAnalysis.Scripting.Common",
                        "NuGet.Packaging", "NuGet.Protocol", "NuGet.Versioning" })
        };

        /// <summary>
        /// Returns the first matching descriptor. Throws rather than returning null when the
        /// component is missing.
        /// </summary>
        public static OptionalComponentDescriptor Get(OptionalComponentWre component)
        {
            return All.FirstOrDefault(d => d.Component == component)
                   ?? throw new ArgumentOutOfRangeException(nameof(component), component,
                       "Optional component is not described in the OptionalComponentCatalog.");
        }
    }
}
