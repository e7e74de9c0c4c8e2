/*
 * Holds the settings for building a runtime executable as a bindable object. Each property setter
 * stores into a backing field and raises PropertyChanged under its own name, so a bound UI
 * refreshes. Settings go to and from XML through the two static helpers, which pass the work to
 * Tools. After loading, ApplySameAsOptionsAfterLoad empties values that their paired flags make
 * redundant. ExcludedItems feeds the computed CseExclusion, so replacing that collection raises
 * change events for both.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using AlbeTix.Core.Interfaces;
using AlbeTix.Core.Interfaces.Tools;
using AlbeTix.XMLTools;

namespace AlbeTix.WreTools;

public class WindowsRuntimeExecutableInfo : INotifyPropertyChanged, IWindowsRuntimeExecutableInfo
{
    /// <summary>
    /// String fields start as string.Empty rather than null, so a fresh instance returns no null
    /// from these getters until a caller assigns one.
    /// </summary>
    private string _RuntimeWorkspacePath = string.Empty;
    private string _RuntimeExePath = string.Empty;
    /// <summary>
    /// The flag defaults decide what a new instance means. The name follows the workspace, the
    /// listed files are included, version and assembly description follow the file values, and
    /// application description and signing start off.
    /// </summary>
    private bool _RuntimeExecutableNameSameAsWs = true;
    private string _RuntimeExecutableNameNoExt = string.Empty;
    private bool _IncludeAPL64XmlFile = true;
    private string _APL64ConfigFilePath = string.Empty;
    private bool _IncludeBrideTo32Adf = true;
    private string _BrideTo32AdfFilePath = string.Empty;
    private bool _IncludeBrideTo32Ini = true;
    private bool _IncludeBrideTo32Manifest = true;
    private string _BrideTo32ConfigFilePath = string.Empty;
    private string _BrideTo32ManifestFilePath = string.Empty;
    private ObservableCollection<AddnlAppFile> _AddnlAppFiles = new ObservableCollection<AddnlAppFile>();
    private string _FileDescription = string.Empty;
    private string _ProductName = string.Empty;
    private string _Copyright = "©";
    private string _FileVersion = string.Empty;
    private string _Version = string.Empty;
    private bool _VersionSameAsFileVersion = true;
    private string _CompanyName = string.Empty;
    private string _AppDescription = string.Empty;
    private bool _AssemblyApplicationDescriptionSameAsFileDescription = false;
    private string _AssemblyVersion = string.Empty;
    private bool _AssemblyVersionSameAsFileVersion = true;
    private string _NeutralLanguage = string.Empty;
    private string _Description = string.Empty;
    private bool _AssemblyDescriptionSameAsFileDescription = true;
    private string _AppIconSourcePath = string.Empty;
    private bool _signWre = false;
    private string _signCommand = string.Empty;
    /// <summary>
    /// Left uninitialised, so it holds the enum's zero value until set.
    /// </summary>
    private WreOutputTypes _WreOutputType;
    private string _NuGetPackages = string.Empty;
    /// <summary>
    /// Both collections exist from construction. Adding or removing items raises the collection's
    /// own CollectionChanged, not this class's PropertyChanged.
    /// </summary>
    private ObservableCollection<OptionalExcludedItems> _ExcludedItems = new ObservableCollection<OptionalExcludedItems>();

    /// <summary>
    /// Creates an object holding every default listed above.
    /// </summary>
    public WindowsRuntimeExecutableInfo() { }

    /// <summary>
    /// Every setter follows one pattern: assign, then notify using the property's name as a
    /// literal. There is no equality check, so assigning the current value still raises the event.
    /// A literal that stops matching its property silently breaks bindings to it.
    /// </summary>
    public string RuntimeWorkspacePath { get => _RuntimeWorkspacePath; set { _RuntimeWorkspacePath = value; OnPropertyChanged("RuntimeWorkspacePath"); } }
    public string RuntimeExePath { get => _RuntimeExePath; set { _RuntimeExePath = value; OnPropertyChanged("RuntimeExePath"); } }
    public bool RuntimeExecutableNameSameAsWs { get => _RuntimeExecutableNameSameAsWs; set { _RuntimeExecutableNameSameAsWs = value; OnPropertyChanged("RuntimeExecutableNameSameAsWs"); } }
    public string RuntimeExecutableNameNoExt { get => _RuntimeExecutableNameNoExt; set { _RuntimeExecutableNameNoExt = value; OnPropertyChanged("RuntimeExecutableNameNoExt"); } }
    public bool IncludeAPL64XmlFile { get => _IncludeAPL64XmlFile; set { _IncludeAPL64XmlFile = value; OnPropertyChanged("IncludeAPL64XmlFile"); } }
    public string APL64ConfigFilePath { get => _APL64ConfigFilePath; set { _APL64ConfigFilePath = value; OnPropertyChanged("APL64ConfigFilePath"); } }
    public bool IncludeBrideTo32Adf { get => _IncludeBrideTo32Adf; set { _IncludeBrideTo32Adf = value; OnPropertyChanged("IncludeBrideTo32Adf"); } }
    public string BrideTo32AdfFilePath { get => _BrideTo32AdfFilePath; set { _BrideTo32AdfFilePath = value; OnPropertyChanged("BrideTo32AdfFilePath"); } }
    public bool IncludeBrideTo32Ini { get => _IncludeBrideTo32Ini; set { _IncludeBrideTo32Ini = value; OnPropertyChanged("IncludeBrideTo32Ini"); } }
    public bool IncludeBrideTo32Manifest { get => _IncludeBrideTo32Manifest; set { _IncludeBrideTo32Manifest = value; OnPropertyChanged("IncludeBrideTo32Manifest"); } }
    public string BrideTo32ConfigFilePath { get => _BrideTo32ConfigFilePath; set { _BrideTo32ConfigFilePath = value; OnPropertyChanged("BrideTo32ConfigFilePath"); } }
    public string BrideTo32ManifestFilePath { get => _BrideTo32ManifestFilePath; set { _BrideTo32ManifestFilePath = value; OnPropertyChanged("BrideTo32ManifestFilePath"); } }
    /// <summary>
    /// Unlike most setters here, this one uses nameof, so renaming the property keeps the event
    /// name in step.
    /// </summary>
    public ObservableCollection<AddnlAppFile> AddnlAppFiles
    {
        get => _AddnlAppFiles;
        set { _AddnlAppFiles = value; OnPropertyChanged(nameof(AddnlAppFiles)); }
    }
    public string FileDescription { get => _FileDescription; set { _FileDescription = value; OnPropertyChanged("FileDescription"); } }
    public string ProductName { get => _ProductName; set { _ProductName = value; OnPropertyChanged("ProductName"); } }
    public string Copyright { get => _Copyright; set { _Copyright = value; OnPropertyChanged("Copyright"); } }
    public string FileVersion { get => _FileVersion; set { _FileVersion = value; OnPropertyChanged("FileVersion"); } }
    public string Version { get => _Version; set { _Version = value; OnPropertyChanged("Version"); } }
    public bool VersionSameAsFileVersion { get => _VersionSameAsFileVersion; set { _VersionSameAsFileVersion = value; OnPropertyChanged("VersionSameAsFileVersion"); } }
    public string CompanyName { get => _CompanyName; set { _CompanyName = value; OnPropertyChanged("CompanyName"); } }
    public string AppDescription { get => _AppDescription; set { _AppDescription = value; OnPropertyChanged("AppDescription"); } }
    public bool AssemblyApplicationDescriptionSameAsFileDescription { get => _AssemblyApplicationDescriptionSameAsFileDescription; set { _AssemblyApplicationDescriptionSameAsFileDescription = value; OnPropertyChanged("AssemblyApplicationDescriptionSameAsFileDescription"); } }
    public string AssemblyVersion { get => _AssemblyVersion; set { _AssemblyVersion = value; OnPropertyChanged("AssemblyVersion"); } }
    public bool AssemblyVersionSameAsFileVersion { get => _AssemblyVersionSameAsFileVersion; set { _AssemblyVersionSameAsFileVersion = value; OnPropertyChanged("AssemblyVersionSameAsFileVersion"); } }
    public string NeutralLanguage { get => _NeutralLanguage; set { _NeutralLanguage = value; OnPropertyChanged("NeutralLanguage"); } }
    public string Description { get => _Description; set { _Description = value; OnPropertyChanged("Description"); } }
    public bool AssemblyDescriptionSameAsFileDescription { get => _AssemblyDescriptionSameAsFileDescription; set { _AssemblyDescriptionSameAsFileDescription = value; OnPropertyChanged("AssemblyDescriptionSameAsFileDescription"); } }
    public string AppIconSourcePath { get => _AppIconSourcePath; set { _AppIconSourcePath = value; OnPropertyChanged("AppIconSourcePath"); } }
    public bool SignWre { get => _signWre; set { _signWre = value; OnPropertyChanged("SignWre"); } }
    public string SignCommand { get => _signCommand; set { _signCommand = value; OnPropertyChanged("SignCommand"); } }
    public WreOutputTypes WreOutputType { get => _WreOutputType; set { _WreOutputType = value; OnPropertyChanged("WreOutputType"); } }
    public string NuGetPackages { get => _NuGetPackages; set { _NuGetPackages = value; OnPropertyChanged("NuGetPackages"); } }

    /// <summary>
    /// Empties fields made redundant by their flags. It is meant for use after loading. It does not
    /// copy FileVersion or FileDescription into anything; it only clears. For example, with
    /// VersionSameAsFileVersion true and Version loaded as "1.2", Version becomes "" and
    /// PropertyChanged fires for "Version". A field whose flag does not call for clearing keeps its
    /// loaded value.
    /// </summary>
    public void ApplySameAsOptionsAfterLoad()
    {
        // The flags work in opposite senses. A "SameAs" flag clears its field when true, while an
        // "Include" flag clears its path when false.
        if (RuntimeExecutableNameSameAsWs) RuntimeExecutableNameNoExt = "";
        if (!IncludeAPL64XmlFile) APL64ConfigFilePath = "";
        if (!IncludeBrideTo32Adf) BrideTo32AdfFilePath = "";
        if (!IncludeBrideTo32Ini) BrideTo32ConfigFilePath = "";
        if (!IncludeBrideTo32Manifest) BrideTo32ManifestFilePath = "";
        if (VersionSameAsFileVersion) Version = "";
        if (AssemblyApplicationDescriptionSameAsFileDescription) AppDescription = "";
        if (AssemblyVersionSameAsFileVersion) AssemblyVersion = "";
        if (AssemblyDescriptionSameAsFileDescription) Description = "";
    }

    /// <summary>
    /// Replacing the collection also announces CseExclusion, because that value is computed from
    /// this collection. Adding or removing items inside the collection raises no CseExclusion
    /// event.
    /// </summary>
    public ObservableCollection<OptionalExcludedItems> ExcludedItems { get => _ExcludedItems; set { _ExcludedItems = value; OnPropertyChanged("ExcludedItems"); OnPropertyChanged("CseExclusion"); } }

    /// <summary>
    /// Computed and get-only, so it is kept out of XML. It returns the first Cse
    /// entry, or null when there is none.
    /// </summary>
    [XmlIgnore]
    public OptionalExcludedItems? CseExclusion => _ExcludedItems.FirstOrDefault(e => e.WreComponent == OptionalComponentWre.Cse);

    /// <summary>
    /// A static wrapper, so a caller serialises a given instance without needing one of its own.
    /// </summary>
    public static string SerializeToXML(WindowsRuntimeExecutableInfo info) =>
        Tools.SerializeToXML(info);

    /// <summary>
    /// The result is nullable, so callers check it before use. ApplySameAsOptionsAfterLoad is not
    /// called here, so callers run it on the returned instance.
    /// </summary>
    public static WindowsRuntimeExecutableInfo? DeSerializeFromXML(string s) =>
        Tools.DeSerializeFromXML<WindowsRuntimeExecutableInfo>(s);

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Every call in this class passes the name explicitly. Called with no argument from inside a
    /// property setter, CallerMemberName would supply that property's name. With no subscribers,
    /// the null-conditional Invoke does nothing.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string name = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}
