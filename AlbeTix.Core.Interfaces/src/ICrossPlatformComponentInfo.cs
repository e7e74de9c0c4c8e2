using AlbeTix.Core.Interfaces.Tools;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Versioning;

namespace AlbeTix.Core.Interfaces
{
    /// <summary>
    /// Settings for building a cross-platform component; it mirrors IWindowsRuntimeExecutableInfo
    /// but has no signing, BrideTo32 files or output type.
    /// </summary>
    public interface ICrossPlatformComponentInfo
    {
        string CpcPath { get; set; }
        /// <summary>
        /// When true, the component name follows the workspace name rather than CpcNameNoExt.
        /// </summary>
        bool CpcNameSameAsWs { get; set; }
        string CpcNameNoExt { get; set; }
        bool IncludeAPL64XmlFile { get; set; }
        string APL64ConfigFilePath { get; set; }
        ObservableCollection<AddnlAppFile> AddnlAppFiles { get; set; }
        /// <summary>
        /// Assembly Information; Legal copyright
        /// </summary>
        string FileDescription { get; set; }
        string ProductName { get; set; }
        string Copyright { get; set; }
        string FileVersion { get; set; }
        string Version { get; set; }
        bool VersionSameAsFileVersion { get; set; }
        string CompanyName { get; set; }
        /// <summary>
        /// Package Information:
        /// </summary>
        string AppDescription { get; set; }
        bool AssemblyApplicationDescriptionSameAsFileDescription { get; set; }
        string AssemblyVersion { get; set; }
        bool AssemblyVersionSameAsFileVersion { get; set; }
        string NeutralLanguage { get; set; }
        /// <summary>
        /// Cross-Platform Component (Publish Info): Other Information:
        /// </summary>
        string Description { get; set; }
        bool AssemblyDescriptionSameAsFileDescription { get; set; }
        /// <summary>
        /// Other Information (no header for this one)
        /// </summary>
        string AppIconSourcePath { get; set; }
        string ClassName { get; set; }
        string NugetPkgGuid { get; set; }
        string CpcLicenseFilePath { get; set; }
        string CpcReadMeFilePath { get; set; }
        string PackageId { get; set; }
        /// <summary>
        /// When true, PackageId is derived from CompanyName and the component name.
        /// </summary>
        bool PackageIdFromCompanyNameAndComponentName { get; set; }
        string NuGetPackages { get; set; }
        /// <summary>
        /// One row per optional component; a selected row means that component is left out.
        /// </summary>
        ObservableCollection<OptionalExcludedItems> ExcludedItems { get; set; }
        /// <summary>
        /// This is the ⎕CSE entry in ExcludedItems, for easy access/manipulation in the code-behind.
        /// </summary>
        OptionalExcludedItems CseExclusion { get; }
        /// <summary>
        /// Reapplies the *SameAs* flags after a load, so that dependent values follow their
        /// sources.
        /// </summary>
        void ApplySameAsOptionsAfterLoad();

        event PropertyChangedEventHandler PropertyChanged;
    }
}
