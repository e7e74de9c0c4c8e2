/*
 * Holds the settings for one cross-platform component as an object that can be data-bound and
 * stored as XML. Each public property keeps a backing field and raises PropertyChanged on every
 * set. Several bool flags pair with a string: CpcNameSameAsWs with CpcNameNoExt,
 * VersionSameAsFileVersion with Version, and so on. ApplySameAsOptionsAfterLoad blanks the paired
 * string when its flag says the value is derived or left out. Both directions of XML conversion go
 * through XMLTools.Tools, and DeSerializeFromXML does not call ApplySameAsOptionsAfterLoad, so a
 * caller that wants those strings cleared must call it after loading.
 */
using AlbeTix.Core.Interfaces;
using AlbeTix.Core.Interfaces.Tools;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using AlbeTix.XMLTools;

namespace AlbeTix.CpcTools
{
    /// <summary>
    /// Implements INotifyPropertyChanged, so a bound view refreshes when any property below is
    /// assigned through its setter.
    /// </summary>
    public class CrossPlatformComponentInfo : INotifyPropertyChanged, ICrossPlatformComponentInfo
    {
        /// <summary>
        /// Starts false, unlike the other SameAs flags, which start true, so a fresh instance keeps
        /// its own AppDescription when ApplySameAsOptionsAfterLoad runs.
        /// </summary>
        bool _AssemblyApplicationDescriptionSameAsFileDescription = false;
        string _CpcPath = string.Empty;
        bool _CpcNameSameAsWs = true;
        string _CpcNameNoExt = string.Empty;
        bool _IncludeAPL64XmlFile = true;
        string _APL64ConfigFilePath = string.Empty;
        bool _IncludeBrideTo32Adf = true;
        /// <summary>
        /// Created here so AddnlAppFiles is not null on a new instance before anything is assigned.
        /// </summary>
        ObservableCollection<AddnlAppFile> _AddnlAppFiles = new ObservableCollection<AddnlAppFile>();

        string _FileDescription = string.Empty;
        string _ProductName = string.Empty;
        string _Copyright = "©";
        string _FileVersion = string.Empty;
        string _Version = string.Empty;
        bool _VersionSameAsFileVersion = true;

        string _CompanyName = string.Empty;
        string _AppDescription = string.Empty;
        string _AssemblyVersion = string.Empty;
        bool _AssemblyVersionSameAsFileVersion = true;

        string _NeutralLanguage = string.Empty;

        string _Description = string.Empty;
        bool _AssemblyDescriptionSameAsFileDescription = true;

        string _AppIconSourcePath = string.Empty;

        string _ClassName = string.Empty;

        string _NugetPkgGuid = string.Empty;

        string _CpcLicenseFilePath = string.Empty;
        string _CpcReadMeFilePath = string.Empty;

        string _PackageId = string.Empty;
        bool _PackageIdFromCompanyNameAndComponentName = true;
        string _NuGetPackages = string.Empty;

        /// <summary>
        /// Filled through the ExcludedItems property; CseExclusion reads this field directly.
        /// </summary>
        ObservableCollection<OptionalExcludedItems> _ExcludedItems = new();

        /// <summary>
        /// XmlSerializer, whose attributes this class uses, needs a public parameterless
        /// constructor to create the object before it sets the properties.
        /// </summary>
        public CrossPlatformComponentInfo() { }

        public string CpcPath
        {
            get { return _CpcPath; }
            // Like every setter here, it fires PropertyChanged on each assignment, even when the
            // stored value is unchanged. The name is a string literal, so renaming the property
            // means changing this string as well.
            set
            {
                _CpcPath = value;
                OnPropertyChanged("CpcPath");
            }

        }
        /// <summary>
        /// When true, ApplySameAsOptionsAfterLoad clears CpcNameNoExt.
        /// </summary>
        public bool CpcNameSameAsWs
        {
            get { return _CpcNameSameAsWs; }
            set
            {
                _CpcNameSameAsWs = value;
                OnPropertyChanged("CpcNameSameAsWs");
            }
        }
        public string CpcNameNoExt
        {
            get { return _CpcNameNoExt; }
            set
            {
                _CpcNameNoExt = value;
                OnPropertyChanged("CpcNameNoExt");
            }
        }
        /// <summary>
        /// Works the opposite way to the SameAs flags: ApplySameAsOptionsAfterLoad clears
        /// APL64ConfigFilePath when this is false.
        /// </summary>
        public bool IncludeAPL64XmlFile
        {
            get { return _IncludeAPL64XmlFile; }
            set
            {
                _IncludeAPL64XmlFile = value;
                OnPropertyChanged("IncludeAPL64XmlFile");
            }
        }
        public string APL64ConfigFilePath
        {
            get { return _APL64ConfigFilePath; }
            set
            {
                _APL64ConfigFilePath = value;
                OnPropertyChanged("APL64ConfigFilePath");
            }
        }

        public ObservableCollection<AddnlAppFile> AddnlAppFiles
        {
            get { return _AddnlAppFiles; }
            // Only replacing the whole collection raises this event. Adding or removing items is
            // reported by the collection's own CollectionChanged event.
            set
            {
                _AddnlAppFiles = value;

                OnPropertyChanged("AddnlAppFiles");
            }
        }

        // Manifest version
        public string FileDescription
        {
            get { return _FileDescription; }
            set
            {
                _FileDescription = value;
                OnPropertyChanged("FileDescription");
            }
        }

        public string ProductName
        {
            get { return _ProductName; }
            set
            {
                _ProductName = value;
                OnPropertyChanged("ProductName");
            }
        }

        public string Copyright
        {
            get { return _Copyright; }
            set
            {
                _Copyright = value;
                OnPropertyChanged("Copyright");
            }
        }
        public string FileVersion
        {
            get { return _FileVersion; }
            set
            {
                _FileVersion = value;
                OnPropertyChanged("FileVersion");
            }
        }

        public string Version
        {
            get { return _Version; }
            set
            {
                _Version = value;
                OnPropertyChanged("Version");
            }
        }

        /// <summary>
        /// When true, Version is treated as coming from FileVersion, and
        /// ApplySameAsOptionsAfterLoad blanks Version.
        /// </summary>
        public bool VersionSameAsFileVersion
        {
            get { return _VersionSameAsFileVersion; }
            set
            {
                _VersionSameAsFileVersion = value;
                OnPropertyChanged("VersionSameAsFileVersion");
            }
        }

        public string CompanyName
        {
            get { return _CompanyName; }
            set
            {
                _CompanyName = value;
                OnPropertyChanged("CompanyName");
            }
        }

        public string AppDescription
        {
            get { return _AppDescription; }
            set
            {
                _AppDescription = value;
                OnPropertyChanged("AppDescription");
            }
        }

        /// <summary>
        /// When true, ApplySameAsOptionsAfterLoad blanks AppDescription.
        /// </summary>
        public bool AssemblyApplicationDescriptionSameAsFileDescription
        {
            get { return _AssemblyApplicationDescriptionSameAsFileDescription; }
            set
            {
                _AssemblyApplicationDescriptionSameAsFileDescription = value;
                OnPropertyChanged("AssemblyApplicationDescriptionSameAsFileDescription");
            }
        }
        public string AssemblyVersion
        {
            get { return _AssemblyVersion; }
            set
            {
                _AssemblyVersion = value;
                OnPropertyChanged("AssemblyVersion");
            }
        }
        /// <summary>
        /// When true, ApplySameAsOptionsAfterLoad blanks AssemblyVersion.
        /// </summary>
        public bool AssemblyVersionSameAsFileVersion
        {
            get { return _AssemblyVersionSameAsFileVersion; }
            set
            {
                _AssemblyVersionSameAsFileVersion = value;
                OnPropertyChanged("AssemblyVersionSameAsFileVersion");
            }
        }

        // Assembly
        public string NeutralLanguage
        {
            get { return _NeutralLanguage; }
            set
            {
                _NeutralLanguage = value;
                OnPropertyChanged("NeutralLanguage");
            }
        }

        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// When true, ApplySameAsOptionsAfterLoad blanks Description.
        /// </summary>
        public bool AssemblyDescriptionSameAsFileDescription
        {
            get { return _AssemblyDescriptionSameAsFileDescription; }
            set
            {
                _AssemblyDescriptionSameAsFileDescription = value;
                OnPropertyChanged("AssemblyDescriptionSameAsFileDescription");
            }
        }

        public string AppIconSourcePath
        {
            get { return _AppIconSourcePath; }
            set
            {
                _AppIconSourcePath = value;
                OnPropertyChanged("AppIconSourcePath");
            }
        }
        public string ClassName
        {
            get { return _ClassName; }
            set
            {
                _ClassName = value;
                OnPropertyChanged("ClassName");
            }
        }
        public string NugetPkgGuid
        {
            get { return _NugetPkgGuid; }
            set
            {
                _NugetPkgGuid = value;
                OnPropertyChanged("NugetPkgGuid");
            }
        }
        public string CpcLicenseFilePath
        {
            get { return _CpcLicenseFilePath; }
            set
            {
                _CpcLicenseFilePath = value;
                OnPropertyChanged("CpcLicenseFilePath");
            }
        }
        public string CpcReadMeFilePath
        {
            get { return _CpcReadMeFilePath; }
            set
            {
                _CpcReadMeFilePath = value;
                OnPropertyChanged("CpcReadMeFilePath");
            }
        }

        public string PackageId
        {
            get { return _PackageId; }
            set
            {
                _PackageId = value;
                OnPropertyChanged("PackageId");
            }
        }

        /// <summary>
        /// When true, ApplySameAsOptionsAfterLoad blanks PackageId.
        /// </summary>
        public bool PackageIdFromCompanyNameAndComponentName
        {
            get { return _PackageIdFromCompanyNameAndComponentName; }
            set
            {
                _PackageIdFromCompanyNameAndComponentName = value;
                OnPropertyChanged("PackageIdFromCompanyNameAndComponentName");
            }
        }
        public string NuGetPackages
        {
            get { return _NuGetPackages; }
            set
            {
                _NuGetPackages = value;
                OnPropertyChanged("NuGetPackages");
            }
        }

        public ObservableCollection<OptionalExcludedItems> ExcludedItems
        {
            get { return _ExcludedItems; }
            // Assigning a new collection also raises CseExclusion, because that getter reads this
            // field. Adding or removing items in the existing collection does not raise
            // CseExclusion, so a binding to it will not refresh on those changes.
            set
            {
                _ExcludedItems = value;
                OnPropertyChanged("ExcludedItems");
                OnPropertyChanged("CseExclusion");
            }
        }

        /// <summary>
        /// Computed from ExcludedItems and has no setter. XmlIgnore keeps it out of the XML, so it
        /// is never written or read back.
        /// </summary>
        [XmlIgnore]
        public OptionalExcludedItems? CseExclusion
        {
            get
            {
                // Returns null when no item has the Cse component. If several
                // match, the first in collection order wins.
                return _ExcludedItems.FirstOrDefault(e => e.WreComponent == OptionalComponentWre.Cse);
            }
        }


        /// <summary>
        /// Applies seven flag rules one after another. Each rule blanks a string only when its flag
        /// matches and never changes the flag, so calling it twice gives the same result. For
        /// example, with VersionSameAsFileVersion true and Version "1.2", Version becomes "" and
        /// PropertyChanged fires for "Version". The assignments go through the setters, so a
        /// matching flag raises an event even if the string was already empty.
        /// </summary>
        public void ApplySameAsOptionsAfterLoad()
        {
            if (this.CpcNameSameAsWs == true) this.CpcNameNoExt = "";
            // The test is for false here: leaving the APL64 XML file out makes its config path
            // irrelevant, so the path is cleared.
            if (this.IncludeAPL64XmlFile == false) this.APL64ConfigFilePath = "";
            if (this.VersionSameAsFileVersion == true) this.Version = "";
            if (this.AssemblyApplicationDescriptionSameAsFileDescription == true) this.AppDescription = "";
            if (this.AssemblyVersionSameAsFileVersion == true) this.AssemblyVersion = "";
            if (this.AssemblyDescriptionSameAsFileDescription == true) this.Description = "";
            if (this.PackageIdFromCompanyNameAndComponentName == true) this.PackageId = "";
        }

        /// <summary>
        /// Passes the whole object to XMLTools.Tools.SerializeToXML. Properties marked XmlIgnore,
        /// such as CseExclusion, are left out of the result.
        /// </summary>
        public static string SerializeToXML(CrossPlatformComponentInfo info)
        {
            return XMLTools.Tools.SerializeToXML(info);
        }

        /// <summary>
        /// The result can be null, so callers must check it before use. The flag-based clearing
        /// done by ApplySameAsOptionsAfterLoad is not applied here.
        /// </summary>
        public static CrossPlatformComponentInfo? DeSerializeFromXML(string s)
        {
            return XMLTools.Tools.DeSerializeFromXML<CrossPlatformComponentInfo>(s);
        }       

        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// CallerMemberName fills name with the calling member's name only when no argument is
        /// given. Every setter here passes its name explicitly, so the literal is what listeners
        /// see.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            // The null-conditional call lets setters run when nothing has subscribed to
            // PropertyChanged.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

    }
}
