/*
 * Holds the session system-state settings as properties with change notification, each backed by a
 * field whose initializer gives its default. Every setter stores the value and then calls
 * OnPropertyChanged, which raises PropertyChanged with the property's name. XmlSerializer fills an
 * instance from the AplSysState element. It builds the instance through the implicit parameterless
 * constructor, so settings absent from the XML keep their field defaults. Members marked XmlIgnore
 * are never read from or written to XML. UserPath is computed once per process and shared by all
 * instances that do not override it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace AlbeTix.Common.Session
{
    /// <summary>
    /// Contract for the session settings. UserPath is read-only, and the event is declared here
    /// directly; the class adds INotifyPropertyChanged separately.
    /// </summary>
    public interface IAplSysState
    {
        int ActivationLicenseId { get; set; }
        string ActivationLicensePassword { get; set; }
        string ActivationProxyServerUserName { get; set; }
        string ActivationProxyServerUserPassword { get; set; }
        string ActivationProxyServerUrl { get; set; }
        string ActivationWebProxyType { get; set; }
        string Apl32ConfigPath { get; set; }
        bool CharScalarAsCharVectInCmCnCvDefFx { get; set; }
        bool CheckComponentFile { get; set; }
        ComponentFileCommitSyncOpts ComponentFileCommitSync { get; set; }
        bool EmitBellGlyphInOutput { get; set; }
        bool EmitLongDateFormat { get; set; }
        bool FunctionEditingChangeRecordsConsidered { get; set; }
        uint MaxDiscard { get; set; }
        int MaxFetch { get; set; }
        bool NavigateDirs { get; set; }
        bool PathCase { get; set; }
        bool SplashImageCenter { get; set; }
        string SplashImagePath { get; set; }
        bool SplashImageTop { get; set; }
        bool StripTrailingBlanks { get; set; }
        bool SuppressUnassignedHistoryOutputFromQuoteQuadOutput { get; set; }
        string Ucmdfile { get; set; }
        bool UcmdInitialize { get; set; }
        int UserNo { get; set; }
        string UserPath { get; }
        string WsToLoad { get; set; }
	    string HtlListenUrl { get; set; }
	    string HtlClientId { get; set; }
        event PropertyChangedEventHandler PropertyChanged;
	}

    /// <summary>
    /// Numeric values are pinned; XmlSerializer writes the member names, while code that casts to
    /// numbers sees stable values.
    /// </summary>
    public enum ComponentFileCommitSyncOpts
    {
        Buffer = 0,
        Commit1 = 1,
        Commit2 = 2
    }

    /// <summary>
    /// Session system-state property set with change notification, serializable
    /// as the AplSysState element of an APL64 configuration.
    /// </summary>
    public class PortableAplSysState : IAplSysState, INotifyPropertyChanged
    {
        /// <summary>
        /// Computed on first access from any thread and then reused. UserPath has no setter, so
        /// XmlSerializer neither writes nor reads it.
        /// </summary>
        static readonly Lazy<string> DefaultUserPath = new Lazy<string>(ResolveUserPath);

        /// <summary>
        /// Field initializers are the defaults that a new or partly described instance keeps: a
        /// document setting only MaxFetch still has UcmdInitialize true and UserNo 1.
        /// </summary>
        int _MaxFetch = 1;
        /// <summary>
        /// Starts at the largest uint value, 4294967295.
        /// </summary>
        uint _MaxDiscard = 0xffffffff;
        /// <summary>
        /// Apl32ConfigPath and WsToLoad start empty rather than null, and both are XmlIgnore, so a
        /// deserialized instance keeps them empty until code assigns them.
        /// </summary>
        string _Apl32ConfigPath = string.Empty;
        string _WsToLoad = string.Empty;
        int _UserNo = 1;
        string _UcmdFile = string.Empty;
        bool _UcmdInitialize = true;
        string _ActivationLicensePassword = string.Empty;
        string _ActivationProxyServerUserName = string.Empty;
        string _ActivationProxyServerUserPassword = string.Empty;
        string _ActivationProxyServerUrl = string.Empty;
        /// <summary>
        /// The proxy type is kept as text and starts as "None" rather than empty.
        /// </summary>
        string _ActivationWebProxyType = "None";
        bool _SuppressUnassignedHistoryOutputFromQuoteQuadOutput = false;
        int _ActivationLicenseId = 0;
        string _SplashImagePath = string.Empty;
        bool _SplashImageCenter = false;
        bool _SplashImageTop = false;
        bool _CharScalarAsCharVectInCmCnCvDefFx = false;
        bool _CheckComponentFile = true;
        bool _StripTrailingBlanks = false;
        /// <summary>
        /// The default is Commit2 rather than the enum's zero member, Buffer.
        /// </summary>
        ComponentFileCommitSyncOpts _ComponentFileCommitSync = ComponentFileCommitSyncOpts.Commit2;
        bool _NavigateDirs = false;
        bool _EmitLongDateFormat = false;
        bool _EmitBellGlyphInOutput = false;
        bool _PathCase = false;
        bool _FunctionEditingChangeRecordsConsidered = true;
        /// <summary>
        /// Both start empty and are XmlIgnore, so after deserialization they stay empty until code
        /// sets them.
        /// </summary>
        string _HtlListenUrl = "";
        string _HtlClientId = "";

        public bool SuppressUnassignedHistoryOutputFromQuoteQuadOutput
        {
            get => _SuppressUnassignedHistoryOutputFromQuoteQuadOutput;
            // Setters raise the event even when the new value equals the old one; there is no
            // equality check.
            set { _SuppressUnassignedHistoryOutputFromQuoteQuadOutput = value; OnPropertyChanged(); }
        }

        public int MaxFetch
        {
            get => _MaxFetch;
            // Each setter stores the value first and notifies second, so a handler that reads the
            // property sees the new value.
            set { _MaxFetch = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Path to user folder under the application-data folder, named after the
        /// entry assembly's company and product.
        /// </summary>
        public virtual string UserPath => DefaultUserPath.Value;

        public uint MaxDiscard
        {
            get => _MaxDiscard;
            set { _MaxDiscard = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Path to the APL32 config file, if any. Not serialized.
        /// </summary>
        [XmlIgnore]
        public string Apl32ConfigPath
        {
            get => _Apl32ConfigPath;
            set { _Apl32ConfigPath = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Workspace to load at session start, if any. Not serialized.
        /// </summary>
        [XmlIgnore]
        public string WsToLoad
        {
            get => _WsToLoad;
            set { _WsToLoad = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Not serialized.
        /// </summary>
        [XmlIgnore]
        public int UserNo
        {
            get => _UserNo;
            set { _UserNo = value; OnPropertyChanged(); }
        }

        public string Ucmdfile
        {
            get => _UcmdFile;
            set { _UcmdFile = value; OnPropertyChanged(); }
        }

        public bool UcmdInitialize
        {
            get => _UcmdInitialize;
            set { _UcmdInitialize = value; OnPropertyChanged(); }
        }

        public int ActivationLicenseId
        {
            get => _ActivationLicenseId;
            set { _ActivationLicenseId = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Not serialized.
        /// </summary>
        [XmlIgnore]
        public string ActivationLicensePassword
        {
            get => _ActivationLicensePassword;
            set { _ActivationLicensePassword = value; OnPropertyChanged(); }
        }

        public string ActivationProxyServerUserName
        {
            get => _ActivationProxyServerUserName;
            set { _ActivationProxyServerUserName = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Not serialized.
        /// </summary>
        [XmlIgnore]
        public string ActivationProxyServerUserPassword
        {
            get => _ActivationProxyServerUserPassword;
            set { _ActivationProxyServerUserPassword = value; OnPropertyChanged(); }
        }

        public string ActivationProxyServerUrl
        {
            get => _ActivationProxyServerUrl;
            set { _ActivationProxyServerUrl = value; OnPropertyChanged(); }
        }

        public string ActivationWebProxyType
        {
            get => _ActivationWebProxyType;
            set { _ActivationWebProxyType = value; OnPropertyChanged(); }
        }

        public string SplashImagePath
        {
            get => _SplashImagePath;
            set { _SplashImagePath = value; OnPropertyChanged(); }
        }

        public bool SplashImageCenter
        {
            get => _SplashImageCenter;
            set { _SplashImageCenter = value; OnPropertyChanged(); }
        }

        public bool SplashImageTop
        {
            get => _SplashImageTop;
            set { _SplashImageTop = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Not serialized.
        /// </summary>
        [XmlIgnore]
        public bool CharScalarAsCharVectInCmCnCvDefFx
        {
            get => _CharScalarAsCharVectInCmCnCvDefFx;
            set { _CharScalarAsCharVectInCmCnCvDefFx = value; OnPropertyChanged(); }
        }

        public bool CheckComponentFile
        {
            get => _CheckComponentFile;
            set { _CheckComponentFile = value; OnPropertyChanged(); }
        }

        public bool StripTrailingBlanks
        {
            get => _StripTrailingBlanks;
            set { _StripTrailingBlanks = value; OnPropertyChanged(); }
        }

        public ComponentFileCommitSyncOpts ComponentFileCommitSync
        {
            get => _ComponentFileCommitSync;
            set { _ComponentFileCommitSync = value; OnPropertyChanged(); }
        }

        public bool NavigateDirs
        {
            get => _NavigateDirs;
            set { _NavigateDirs = value; OnPropertyChanged(); }
        }

        public bool EmitLongDateFormat
        {
            get => _EmitLongDateFormat;
            set { _EmitLongDateFormat = value; OnPropertyChanged(); }
        }

        public bool EmitBellGlyphInOutput
        {
            get => _EmitBellGlyphInOutput;
            set { _EmitBellGlyphInOutput = value; OnPropertyChanged(); }
        }

        public bool PathCase
        {
            get => _PathCase;
            set { _PathCase = value; OnPropertyChanged(); }
        }

        public bool FunctionEditingChangeRecordsConsidered
        {
            get => _FunctionEditingChangeRecordsConsidered;
            set { _FunctionEditingChangeRecordsConsidered = value; OnPropertyChanged(); }
        }

	    /// <summary>
	    /// Not serialized.
	    /// </summary>
	    [XmlIgnore]
	    public string HtlListenUrl
	    {
		    get => _HtlListenUrl;
		    set { _HtlListenUrl = value; OnPropertyChanged(); }
	    }

	    /// <summary>
	    /// Not serialized.
	    /// </summary>
	    [XmlIgnore]
	    public string HtlClientId
	    {
		    get => _HtlClientId;
		    set { _HtlClientId = value; OnPropertyChanged(); }
	    }

	    /// <summary>
	    /// This single event satisfies both IAplSysState and INotifyPropertyChanged; it is null
	    /// until someone subscribes.
	    /// </summary>
	    public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so setting MaxFetch raises the
        /// event with "MaxFetch". With no subscribers, the null-conditional call does nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        /// <summary>
        /// Combines the application-data folder with the entry assembly's company and product:
        /// company C and product P give the ApplicationData folder, then C, then P.
        /// </summary>
        private static string ResolveUserPath()
        {
            // This is null when the process has no managed entry point, for example when called
            // from unmanaged code; the null-conditional chain then leaves both names null.
            var entryAssembly = Assembly.GetEntryAssembly();
            var company = entryAssembly?.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company;
            var product = entryAssembly?.GetCustomAttribute<AssemblyProductAttribute>()?.Product;

            // A null, empty or blank company or product falls back to a fixed folder name for that
            // part, so the path always has two segments below ApplicationData.
            return Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
                string.IsNullOrWhiteSpace(company) ? "ElveNo" : company,
                string.IsNullOrWhiteSpace(product) ? "APL64" : product);
        }
    }
}
