using AlbeTix.Core.Interfaces.Tools;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace AlbeTix.Core.Interfaces
{
    /// <summary>
    /// Settings for building a standalone Windows executable; it is saved and loaded by ⎕WRE.
    /// </summary>
    public interface IWindowsRuntimeExecutableInfo
    {
        string RuntimeWorkspacePath { get; set; }
        string RuntimeExePath { get; set; }
        /// <summary>
        /// When true, the executable name follows the workspace name rather than
        /// RuntimeExecutableNameNoExt.
        /// </summary>
        bool RuntimeExecutableNameSameAsWs { get; set; }
        string RuntimeExecutableNameNoExt { get; set; }
        bool IncludeAPL64XmlFile { get; set; }
        string APL64ConfigFilePath { get; set; }
        /// <summary>
        /// Each BrideTo32 Include flag selects whether its matching file path is packaged.
        /// </summary>
        bool IncludeBrideTo32Adf { get; set; }
        string BrideTo32AdfFilePath { get; set; }
        bool IncludeBrideTo32Ini { get; set; }
        bool IncludeBrideTo32Manifest { get; set; }
        string BrideTo32ConfigFilePath { get; set; }
        string BrideTo32ManifestFilePath { get; set; }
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
        /// Assembly Information: Application Information
        /// </summary>
        string AppDescription { get; set; }
        bool AssemblyApplicationDescriptionSameAsFileDescription { get; set; }
        /// <summary>
        /// Assembly Information; Other information
        /// </summary>
        string AssemblyVersion { get; set; }
        bool AssemblyVersionSameAsFileVersion { get; set; }
        string NeutralLanguage { get; set; }
        /// <summary>
        /// Assembly Information; Other information
        /// </summary>
        string Description { get; set; }
        bool AssemblyDescriptionSameAsFileDescription { get; set; }
        /// <summary>
        /// Other Information (no header for this one)
        /// </summary>
        string AppIconSourcePath { get; set; }
        /// <summary>
        /// Post Build Signing
        /// </summary>
        bool SignWre { get; set; }
        string SignCommand { get; set; }
        WreOutputTypes WreOutputType { get; set; }
        string NuGetPackages { get; set; }
        /// <summary>
        /// Reapplies the *SameAs* flags after a load, so that derived fields match their sources
        /// again.
        /// </summary>
        void ApplySameAsOptionsAfterLoad();
        /// <summary>
        /// One row per optional component; a selected row swaps in that component's fake type in
        /// the generated registration code.
        /// </summary>
        ObservableCollection<OptionalExcludedItems> ExcludedItems { get; set; }
        /// <summary>
        /// This is the ⎕CSE entry in ExcludedItems, for easy access/manipulation in the code-behind.
        /// </summary>
        OptionalExcludedItems CseExclusion { get; }

        event PropertyChangedEventHandler PropertyChanged;
    }
}
