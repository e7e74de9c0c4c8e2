/*
 * Wraps the licensing library's License base class so a WPF session can activate, validate,
 * refresh and deactivate a product license and bind to its state. Online work builds an XML
 * web-service client, gets a proxy from SkcGetWebProxy according to WebProxyType, and calls the
 * base operation. A successful call writes the returned content to the configured license file.
 * Validation loads that file back with LoadFile before any checks run. Results are returned as
 * bool with an errMsg, and are also collected in LicenseInvalidAddnlInfo through SetLicenseStatus,
 * which IsLicenseValid turns into the bindable LicenseStatus text. Manual activation must keep its
 * session code from building the request until the response is processed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Security;
using System.Net;
using System.Runtime.CompilerServices;

using System.Text;

using com.softwarekey.Client.Licensing;
using com.softwarekey.Client.WebService.XmlActivationService;
using com.softwarekey.Client.Utils;
using BrideTo.Data;
using AlbeTix.CpcTools;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Exposes only the base class's InstallationName plus change notification, so callers can set
    /// the installation name without depending on the concrete license type.
    /// </summary>
    public interface ISkcLicense : INotifyPropertyChanged
    {
        /// <summary>
        /// Represents InstallationName in base Class License
        /// </summary>
        string InstallationName { get; set; }
    }
    /// <summary>
    /// Every bindable property raises PropertyChanged from its setter. Proxy settings and status
    /// text are held here and are not reloaded from the license file.
    /// </summary>
    public class SkcLicense : com.softwarekey.Client.Licensing.License
    , ISkcLicense
    {
        /// <summary>
        /// Passes the configured encryption key, product ID, version and system-identifier
        /// algorithms to the base License. The two true flags turn on auto-saving of configuration
        /// and local offline validation.
        /// </summary>
        public SkcLicense()
            : base(
                SkcLicenseConfiguration.EncryptionKey,
                true, // auto-save configuration information to file
                true, // validate local offline, some validation is not possible if only offline, 
                // but this remains true to save a copy of the useful config info (locally) even if online
                SkcLicenseConfiguration.ThisProductID,
                SkcLicenseConfiguration.ThisProductVersion
                , SkcLicenseConfiguration.SystemIdentifierAlgorithms
            )
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills the name when it is omitted, but every setter here passes the
        /// property name explicitly.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Explicit implementation, so it is reachable only through an ISkcLicense reference. It
        /// reads and writes the base InstallationName directly and raises no PropertyChanged of its
        /// own.
        /// </summary>
        string ISkcLicense.InstallationName
        {
            get
            {
                return base.InstallationName;
            }
            set
            {
                base.InstallationName = value;
            }
        }

        private bool _LicenseFileExists;
        public bool LicenseFileExists
        {
            get
            {
                return _LicenseFileExists;
            }
            set
            {
                _LicenseFileExists = value;
                OnPropertyChanged("LicenseFileExists");
            }
        }
        /// <summary>
        /// True for the four time-limited option IDs that TotalNumberOfLicenseDays maps to 10, 30,
        /// 60 and 90 days. The option comes from the loaded license, so the result is only
        /// meaningful after LoadFile has succeeded.
        /// </summary>
        public bool IsEvaluation
        {
            get
            {
                int[] testLicenseOptionId = { 34360, 33502, 33501, 33498 };
                return testLicenseOptionId.Contains(ProductOption.ProdOptionID);
            }
        }
        /// <summary>
        /// Includes 33499, which IsPerpetual also matches, so a perpetual license is also a
        /// production license. 33500 maps to 365 days.
        /// </summary>
        public bool IsProduction
        {
            get
            {
                int[] productionLicenseOptionId = { 33500, 33499 };
                return productionLicenseOptionId.Contains(ProductOption.ProdOptionID);
            }
        }
        public bool IsPerpetual
        {
            get
            {
                return ProductOption.ProdOptionID == 33499;
            }
        }
        /// <summary>
        /// Maps the product option ID to its nominal length in days. For example, 33501 yields 60.
        /// The perpetual option yields int.MaxValue, so callers adding this to a date must handle
        /// overflow.
        /// </summary>
        public int TotalNumberOfLicenseDays
        {
            get
            {
                switch (ProductOption.ProdOptionID)
                {
                    case 34360: return 10;
                    case 33502: return 30;
                    case 33501: return 60;
                    case 33498: return 90;
                    case 33500: return 365;
                    case 33499: return int.MaxValue;
                    // Any option not listed throws an AplError instead of returning a default
                    // length.
                    default: throw new AplError($"Activation License Option {ProductOption.ProdOptionID} unknown");
                }
            }
        }
        /// <summary>
        /// Compares the warning period with the whole remaining days. With a warning period of 14
        /// and 14 days left this is true. Once the license has expired, the remaining days are
        /// clamped to 0, so it stays true.
        /// </summary>
        public bool IsRefreshLicenseWarningRequired
        {
            get
            {
                return LicenseValidationOptions.RefreshLicenseRequireWarningPeriod >= RemainingDaysInLicensePeriod;
            }
        }
        public int RemainingDaysInLicensePeriod
        {
            get
            {
                // TimeSpan.Days truncates toward zero, so 2 days 23 hours left gives 2. A past end
                // date gives a negative count, and Math.Max clamps it to 0.
                return Math.Max(0, EffectiveEndDate.Subtract(DateTime.UtcNow).Days);
            }
        }
        private bool IsRefreshLicenseRequired
        {
            get
            {
                // An expired effective end date forces a refresh no matter how recently the
                // license was signed.
                if (EffectiveEndDate <= DateTime.UtcNow)
                    return true;
                // Otherwise a refresh is due when whole days since the last signature exceed the
                // attempt frequency. With a frequency of 7, a license signed 8 days ago returns
                // true and one signed 7 days ago returns false.
                return DateTime.UtcNow.Subtract(SignatureDate).Days > LicenseValidationOptions.RefreshLicenseAttemptFrequency;
            }
        }

        /// <summary>
        /// Probes the licensing server on every read, so it can block for up to
        /// InternetConnectionInformationTimeout milliseconds. It is read only when building the
        /// online-deactivation failure text.
        /// </summary>
        private String ProxyErrMsg
        {
            get
            {
                return SkcIsProxyRequired()
                    ? $"Internet Proxy Information may be required."
                    : "";
            }
        }
        /// <summary>
        /// Starts as the invalid text, so bound UI shows it until a validation succeeds.
        /// </summary>
        private string _LicenseStatus = "License is Invalid, Expired, Corrupted, Deactivated or Not Found";
        public string LicenseStatus
        {
            get
            {
                return _LicenseStatus;
            }
            set
            {
                _LicenseStatus = value;
                OnPropertyChanged("LicenseStatus");
            }
        }
        private bool _IsLicenseValid;
        public bool IsLicenseValid
        {
            get
            {
                return _IsLicenseValid;
            }
            set
            {
                _IsLicenseValid = value;
                // A valid license clears the accumulated failure details, so earlier errors do not
                // leak into later invalid messages.
                if (_IsLicenseValid)
                {
                    LicenseInvalidAddnlInfo = new StringBuilder();
                    // Perpetual licenses show only the installation ID. Time-limited ones count
                    // days from today's UTC midnight, so the figure can be one higher than
                    // RemainingDaysInLicensePeriod, which counts from the current instant.
                    LicenseStatus = IsPerpetual
                        ? "License is Valid and Active" + Environment.NewLine +
                            $"Installation Id: {InstallationID}"
                        : $"License is Valid and Active with {EffectiveEndDate.Subtract(DateTime.UtcNow.Date).Days} days remaining after today" + Environment.NewLine
                    + $"License will expire on {EffectiveEndDate.ToShortDateString()}[UTC]" + Environment.NewLine
                    + $"Installation Id: {InstallationID}";
                }
                else
                {
                    // Rebuilds the status from the fixed invalid text plus every detail gathered
                    // since the last valid state. It is the only place those details become
                    // visible.
                    LicenseStatus = "License is Invalid, Expired, Corrupted, Deactivated or Not Found";
                    if (LicenseInvalidAddnlInfo.Length > 0)
                        LicenseStatus += Environment.NewLine + LicenseInvalidAddnlInfo.ToString();
                }
                OnPropertyChanged("IsLicenseValid");
            }
        }
        /// <summary>
        /// Holds error details between status changes. Callers only append to it, and it is
        /// replaced with a new builder each time IsLicenseValid is set to true.
        /// </summary>
        StringBuilder LicenseInvalidAddnlInfo = new StringBuilder();

        /// <summary>
        /// DoNotChangeStatus only records text. That text appears in LicenseStatus at the next
        /// SetFalse.
        /// </summary>
        private enum SetLicenseStatusOptions { SetFalse, SetTrue, DoNotChangeStatus }
        /// <summary>
        /// Defaults to SetFalse, so calling it with no arguments marks the license invalid.
        /// </summary>
        private void SetLicenseStatus(SetLicenseStatusOptions setLicenseStatusOption = SetLicenseStatusOptions.SetFalse, string optionalText = "")
        {
            if (!string.IsNullOrEmpty(optionalText))
            {
                // The Replace runs over the whole builder, not just the new line. Text that
                // already ends with a newline therefore does not leave blank lines: "a\n" appended
                // becomes "a\n\n", which is reduced back to "a\n".
                LicenseInvalidAddnlInfo.AppendLine(optionalText)
                    .Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            }

            // The text is appended before IsLicenseValid changes, because its false branch reads
            // the builder to compose LicenseStatus.
            if (setLicenseStatusOption == SetLicenseStatusOptions.SetFalse)
                IsLicenseValid = false;

            if (setLicenseStatusOption == SetLicenseStatusOptions.SetTrue)
                IsLicenseValid = true;
        }
        /// <summary>
        /// Formats the base class's LastError for messages. The extended number is included only
        /// when the configured SoloServer result-code table knows it, in the form "5017: text". The
        /// result is empty when neither number is set.
        /// </summary>
        private string LastErrorText
        {
            get
            {
                StringBuilder sb = new StringBuilder("");
                // A zero error number means no error, so nothing is added.
                if (LastError.ErrorNumber != 0) sb.AppendLine(LastError.ErrorString);
                if (  LastError.ExtendedErrorNumber != 0 
                   && SkcLicenseConfiguration.SoloServerResultCodes.ContainsKey(LastError.ExtendedErrorNumber)
                   ) sb.AppendLine($"{LastError.ExtendedErrorNumber}: {SkcLicenseConfiguration.SoloServerResultCodes[LastError.ExtendedErrorNumber]}");
                return sb.ToString();
            }
        }
        /// <summary>
        /// A failed delete does not throw. Its message is recorded as status detail without
        /// changing validity.
        /// </summary>
        private void DeleteLocalLicenseFile()
        {
            try
            {
                File.Delete(SkcLicenseConfiguration.LicenseFilePath);
            }
            catch (Exception e)
            {
                SetLicenseStatus(SetLicenseStatusOptions.DoNotChangeStatus, e.Message);
            }
        }
        /// <summary>
        /// Attempt to resolve any apparent proxy issues.
        /// If no proxy is required, WebProxyType is set to WebProxyTypes.None.
        /// If a proxy is required and checkDefaultProxy is set, the system default proxy is tried;
        /// on failure WebProxyType is set to WebProxyTypes.UserEntered and the calling program
        /// will need to pass web proxy information or handle manually.
        /// Reference: license file [.slf] must contain Web Service Section EnableWebServices="True"
        /// SkcIsProxyRequired is a licensing sever test (otherwise not necessary for Internet access).
        /// </summary>
        public bool SkcInitProxyServerRequirements(out string errMsg, bool checkDefaultProxy = false)
        {
            errMsg = string.Empty;
            InternetConnectionInformation ici = new InternetConnectionInformation("http://www.softwarekey.com", InternetConnectionInformationTimeout);
            // ProxyRequired comes from probing the licensing server's test address with the
            // configured timeout.
            if (ici.ProxyRequired)
            {
                // Without checkDefaultProxy the method returns false and leaves errMsg empty and
                // the proxy settings unchanged. The caller has to treat false with an empty
                // message as "proxy needed, nothing tried".
                if (checkDefaultProxy)
                {
                    // Tries the system proxy with the current user's default credentials. On
                    // success the choice is stored as WebProxyTypes.Default, so later
                    // SkcGetWebProxy calls rebuild the same proxy.
                    ici.Proxy = WebRequest.GetSystemWebProxy();
                    ici.Proxy.Credentials = CredentialCache.DefaultCredentials;
                    if(ici.RunTestRequest())
                    {
                        WebProxyType = WebProxyTypes.Default;
                        ProxyAddress = string.Empty;
                        ProxyUsername = string.Empty;
                        ProxyPassword = string.Empty;
                        return true;
                    }
                    // Failure switches to UserEntered with blank address and credentials. A later
                    // SkcGetWebProxy then needs ProxyAddress to have been filled in before it can
                    // build a proxy.
                    WebProxyType = WebProxyTypes.UserEntered;
                    ProxyAddress = String.Empty;
                    ProxyUsername = String.Empty;
                    ProxyPassword = String.Empty;
                    errMsg = 
                          $"License Error: Apparently proxy is required for Internet access to licensing server{System.Environment.NewLine}"
                        + $"Default user credentials were insufficient{System.Environment.NewLine}"
                        + $"User-provided proxy information or manual intervention is required{System.Environment.NewLine}"
                        + $"Contact support@vendor.example for assistance{System.Environment.NewLine}"
                        + $"{LastErrorText}";

                    return false;
                }
                return false;
            }
            else
            {
                // A direct connection works, so any earlier proxy details are cleared.
                WebProxyType = WebProxyTypes.None;
                ProxyAddress = string.Empty;
                ProxyUsername = string.Empty;
                ProxyPassword = string.Empty;
                return true;
            }
        }
        public enum WebProxyTypes { None = 0, Default = 1, UserEntered = 2 }
        private WebProxyTypes _WebProxyType;
        /// <summary>
        /// Selects which proxy SkcGetWebProxy builds for every web-service call. It defaults to
        /// None.
        /// </summary>
        public WebProxyTypes WebProxyType
        {
            get
            {
                return _WebProxyType;
            }
            set
            {
                _WebProxyType = value;
                OnPropertyChanged("WebProxyType");
            }
        }
        /// <summary>
        /// Converts the stored proxy choice into an IWebProxy for the web-service clients. It
        /// returns false only when a proxy cannot be built or the type is unknown.
        /// </summary>
        public bool SkcGetWebProxy(out IWebProxy webProxy, out string errMsg)
        {
            errMsg = string.Empty;
            webProxy = null;
            switch (WebProxyType)
            {
                // None gives true with a null proxy, and callers assign that null to the web
                // service as is.
                case WebProxyTypes.None:
                    return true;
                case WebProxyTypes.Default:
                    // A new system proxy object is built on each call, not cached.
                    webProxy = WebRequest.GetSystemWebProxy();
                    webProxy.Credentials = CredentialCache.DefaultCredentials;
                    return true;
                // The WebProxy constructor can throw for an empty or malformed ProxyAddress. That
                // is reported through errMsg instead of propagating.
                case WebProxyTypes.UserEntered:
                    try
                    {
                        webProxy = new WebProxy(ProxyAddress);
                        webProxy.Credentials = new NetworkCredential(ProxyUsername, ProxyPassword);
                        return true;
                    }
                    catch (Exception e)
                    {
                        webProxy = null;
                        errMsg = $"SkcGetWebProxy failed:{Environment.NewLine}" +
                            $"ould not create proxy with user-entered information{Environment.NewLine}" +
                            $"{e.Message}";
                        return false;
                    }
                default:
                    errMsg = "SkcGetWebProxy failed:{Environment.NewLine}" +
                    $"Unknown SkcLicenseConfiguration.WebProxyType";
                    return false;
            }
        }
        /// <summary>
        /// Runs one test request through the given proxy against the licensing server's test
        /// address. Connection errors and exceptions both come back as false with a message that
        /// includes the current WebProxyType.
        /// </summary>
        public bool SkcValidateProxy(IWebProxy webProxy, out string errMsg)
        {
            errMsg = string.Empty;
            try
            {
                InternetConnectionInformation ici = new InternetConnectionInformation("http://www.softwarekey.com", InternetConnectionInformationTimeout);
                ici.Proxy = webProxy;
                if (ici.RunTestRequest())
                    return true;
                errMsg = $"Validate Web Proxy failed:{Environment.NewLine}" +
                    $"Proxy type: {WebProxyType.ToString()}{Environment.NewLine}{LastErrorText}";
                return false;
            }
            catch (Exception e)
            {
                errMsg = $"Validate Web Proxy failed:{Environment.NewLine}" +
                    $"Proxy type: {WebProxyType.ToString()}{Environment.NewLine}{e.Message}";
                return false;
            }
        }
        /// <summary>
        /// Timeout in milliseconds used by every InternetConnectionInformation probe here. It
        /// defaults to 10000 from the backing field.
        /// </summary>
        public int InternetConnectionInformationTimeout
        {
            get
            {
                return _InternetConnectionInformationTimeout;
            }
            set
            {
                _InternetConnectionInformationTimeout = value;
                OnPropertyChanged("InternetConnectionInformationTimeout");
            }
        }
        private int _InternetConnectionInformationTimeout = 10000;
        /// <summary>
        /// Creates a fresh probe on each call, so repeated calls can each wait up to the timeout.
        /// </summary>
        public bool SkcIsProxyRequired()
        {
            return new InternetConnectionInformation("http://www.softwarekey.com", InternetConnectionInformationTimeout).ProxyRequired;
        }
        private string _ProxyAddress = string.Empty;
        public string ProxyAddress
        {
            get
            {
                return _ProxyAddress;
            }
            set
            {
                _ProxyAddress = value;
                OnPropertyChanged("ProxyAddress");
            }
        }
        private string _ProxyUsername = string.Empty;
        public string ProxyUsername
        {
            get
            {
                return _ProxyUsername;
            }
            set
            {
                _ProxyUsername = value;
                OnPropertyChanged("ProxyUsername");
            }
        }
        private string _ProxyPassword = string.Empty;
        /// <summary>
        /// The plain and SecureString forms of the password are kept in step from either side.
        /// </summary>
        public string ProxyPassword
        {
            get
            {
                return _ProxyPassword;
            }
            set
            {
                _ProxyPassword = value;
                // Writes the other backing field directly rather than the other property, so the
                // two setters do not call each other endlessly. Only ProxyPassword's change is
                // raised.
                _SecureStringProxyPassword = new NetworkCredential("", ProxyPassword).SecurePassword;
                OnPropertyChanged("ProxyPassword");
            }
        }
        SecureString _SecureStringProxyPassword;
        /// <summary>
        /// The mirror of ProxyPassword. Setting it rebuilds the plain-text password through
        /// NetworkCredential.
        /// </summary>
        public SecureString SecureStringProxyPassword
        {
            get
            {
                return _SecureStringProxyPassword;
            }
            set
            {
                _SecureStringProxyPassword = value;
                // As in ProxyPassword, the backing field is written directly, and no change is
                // raised for ProxyPassword.
                _ProxyPassword = new NetworkCredential("", SecureStringProxyPassword).Password;
                OnPropertyChanged("SecureStringProxyPassword");
            }
        }

        /// <summary>
        /// Overwrites the license file at the configured path. Write errors such as a missing
        /// directory or access denial are caught and returned with LastErrorText.
        /// </summary>
        public bool SkcSaveLicenseFile(string lfContent, out string errMsg)
        {
            errMsg = string.Empty;
            try
            {
                File.WriteAllText(SkcLicenseConfiguration.LicenseFilePath, lfContent);
                // Set only after the write succeeds.
                LicenseFileExists = true;
                return true;
            }
            catch (Exception e)
            {
                errMsg = $"Save License File failed:{Environment.NewLine}" +
                    $"{LastErrorText}{Environment.NewLine}" + $"{e.Message}";
                return false;
            }
        }

        /// <summary>
        /// Returns false only when the proxy cannot be built, a user-requested refresh fails, or
        /// the refreshed license cannot be saved. Server rejections and background connection
        /// failures return true after updating the status. SkcValidateLicense relies on that split.
        /// </summary>
        public bool SkcRefreshLicense(bool userClickedRefresh = false)
        {
            string errMsg = string.Empty;
            com.softwarekey.Client.WebService.XmlLicenseFileService.XmlLicenseFileService webService 
                = new com.softwarekey.Client.WebService.XmlLicenseFileService.XmlLicenseFileService();
            webService.Url = SkcLicenseConfiguration.LicenseFileServiceUrl;
            // Each call builds a new license-file service client at the configured URL.
            if (SkcGetWebProxy(out IWebProxy proxy, out errMsg))
            {
                webService.Proxy = proxy;
            }
            else
            {
                // A proxy problem leaves validity unchanged and only records the detail.
                SetLicenseStatus(SetLicenseStatusOptions.DoNotChangeStatus, $"Refresh License failed:{Environment.NewLine}{errMsg}");
                return false;
            }

            string updatedLicenseFileContents = string.Empty;
            // On success the base class fills updatedLicenseFileContents with the new license
            // text, which is saved below.
            if (!RefreshLicense(webService, ref updatedLicenseFileContents))
            {
                // The extended error number of the failed refresh chooses between invalidating the
                // license and tolerating the failure.
                switch (LastError.ExtendedErrorNumber)
                {
                    case 5007:
                    case 5015: // INVALID_INSTALLATION_GUID	                Invalid Installation Globally Unique Identifier
                    case 5016: // EXISTING_INSTALLATION_DETECTED	            Installation Already Active
                    case 5017: // MAX_ACTIVATIONS_REACHED	                    Activation Limit Reached
                    case 5019: // INVALID_MACHINE_GUID	                        Invalid Machine Globally Unique Identifier
                        // These server answers mean the installation is no longer usable, so the
                        // license is marked invalid and its local file is removed. It still
                        // returns true because the refresh itself completed.
                        SetLicenseStatus(SetLicenseStatusOptions.SetFalse, LastErrorText);
                        DeleteLocalLicenseFile();
                        return true;

                    default:
                        /* Connection failures for any reason are disregarded
                         * as long as the local license is still within its valid time period.
                         */
                        if (userClickedRefresh)
                        {
                            // An explicit user refresh reports failure and returns false, but does
                            // not invalidate a license that may still be within its period.
                            SetLicenseStatus(SetLicenseStatusOptions.DoNotChangeStatus, "Refresh License failed" + Environment.NewLine +
                                LastErrorText);
                            return false;
                        }
                        else if (RemainingDaysInLicensePeriod > 0)
                            SetLicenseStatus(SetLicenseStatusOptions.DoNotChangeStatus, LastErrorText);
                        else
                        {
                            // A background refresh with no days left invalidates the license and
                            // deletes the file. For example, when EffectiveEndDate has passed,
                            // RemainingDaysInLicensePeriod is 0 and this branch runs.
                            SetLicenseStatus(SetLicenseStatusOptions.SetFalse, $"Remaining Days in License Period {RemainingDaysInLicensePeriod}{Environment.NewLine}" +
                                LastErrorText);
                            DeleteLocalLicenseFile();
                        }
                        return true;
                }
            }
            else
            {
                // The server accepted the refresh, so a failure to write locally is the only error
                // left to report.
                if (!SkcSaveLicenseFile(updatedLicenseFileContents, out errMsg))
                {
                    SetLicenseStatus(SetLicenseStatusOptions.DoNotChangeStatus, 
                        "Refresh License failed: Refreshed license could not be saved:" + Environment.NewLine + errMsg);
                    return false;
                }
                // Records the success note without changing validity. Validity is decided by the
                // local validation that follows.
                SetLicenseStatus(SetLicenseStatusOptions.DoNotChangeStatus, "License refreshed from server");
                return true;
            }
        }



        /// <summary>
        /// Refreshes from the server first when IsRefreshLicenseRequired, then always finishes with
        /// SkcValidateLocalLicense. Whether the license is valid therefore rests on the file on
        /// disk after any refresh.
        /// </summary>
        public bool SkcValidateLicense(out string errMsg)
        {
            errMsg = string.Empty;
            // IsRefreshLicenseRequired reads EffectiveEndDate and SignatureDate from whatever
            // license data is currently loaded.
            if(IsRefreshLicenseRequired)
            {
                // Passing false makes background connection failures tolerable while days remain.
                // Only a false return stops validation here.
                if (!SkcRefreshLicense(false))
                {
                    errMsg = "Validate License failed" + Environment.NewLine + errMsg;
                    SetLicenseStatus(SetLicenseStatusOptions.SetFalse, errMsg);
                    return false;
                }

            }

            // Reloads and checks the local file, which picks up a refreshed license or fails if
            // the refresh deleted it.
            return SkcValidateLocalLicense(out errMsg);
        }

        /// <summary>
        /// Loads the license file, checks the perpetual version rule, then runs the system
        /// validations in order. The first failure marks the license invalid and stops; passing
        /// them all marks it valid.
        /// </summary>
        public bool SkcValidateLocalLicense(out string errMsg)
        {
            errMsg = string.Empty;
            // LoadFile fills the base properties that every later check uses, such as the product
            // option, dates, custom data and authorized identifiers.
            if (!LoadFile(SkcLicenseConfiguration.LicenseFilePath))
            {
                SetLicenseStatus(SetLicenseStatusOptions.SetFalse, LastErrorText);
                return false;
            }

            // Perpetual licenses carry the highest allowed version in LicenseCustomData and
            // compare it with ProductVersion.
            if (IsPerpetual)
            {
                // Either string must parse as System.Version, for example "3.2". An empty or
                // non-numeric value fails validation.
                if (!Version.TryParse(LicenseCustomData, out Version requiredApLibVersion))
                {
                    errMsg = "Validate License failed:" + Environment.NewLine
                   + " Invalid Required version " + LicenseCustomData;
                    SetLicenseStatus(SetLicenseStatusOptions.SetFalse, errMsg);
                    return false;
                }
                if (!Version.TryParse(ProductVersion, out Version licensedApLibVersion))
                {
                    errMsg = "Validate License failed:" + Environment.NewLine
                    + "Invalid Current version " + ProductVersion;
                    SetLicenseStatus(SetLicenseStatusOptions.SetFalse, errMsg);
                    return false;
                }

                // Only major numbers are compared. Required "3.0" with current "3.9" passes, while
                // current "4.0" fails because 4 > 3.
                if ( licensedApLibVersion.Major > requiredApLibVersion.Major)
                {
                    errMsg = $"Validate License failed:{Environment.NewLine}" +
                        $"Required version {requiredApLibVersion.Major} < Current version {licensedApLibVersion.Major}";
                    SetLicenseStatus(SetLicenseStatusOptions.SetFalse, errMsg);
                    return false;
                }
            }

            // The checks run in list order: system clock, product ID match, effective date, then
            // the system-identifier check added below.
            List<SystemValidation> LtsystemValidationList = new List<SystemValidation>
            {
                new SystemClockValidation(),
                new LicenseProductValidation(this, ThisProductID),
                new LicenseEffectiveDateValidation(this)
            };

            // current identifiers are obtained from this computer, along with the hard coded identifier list .. Use as is
            List<SystemIdentifier> currentIdentifiers = CurrentIdentifiers;
            // Compares the identifiers authorized in the license file with those read from this
            // computer.
            LtsystemValidationList.Add(new SystemIdentifierValidation(AuthorizedIdentifiers, currentIdentifiers, 1));

            // Stops at the first failing check and reports that check's own LastError text.
            foreach (SystemValidation systemValidation in LtsystemValidationList)
            {
                if (!systemValidation.Validate())
                {
                    errMsg = "Validate License failed:" + Environment.NewLine
                        + systemValidation.LastError.ErrorString;
                    SetLicenseStatus(SetLicenseStatusOptions.SetFalse, errMsg);
                    return false;
                }
            }
            // Only reached when every check passes. Setting valid rebuilds LicenseStatus and
            // clears the accumulated details.
            SetLicenseStatus(SetLicenseStatusOptions.SetTrue);
            return true;
        }
        /// <summary>
        /// Loads the file as a quick check before full validation, so a missing or unreadable file
        /// fails with the library's error text and no server contact.
        /// </summary>
        public bool SkcCheckLicense()
        {
            if (!LoadFile(SkcLicenseConfiguration.LicenseFilePath))
            {
                SetLicenseStatus(SetLicenseStatusOptions.SetFalse, LastErrorText);
                return false;
            }
            string errMsg = string.Empty;
            // Runs the refresh-aware validation, which loads the file again itself.
            if (!SkcValidateLicense(out errMsg))
            {
                SetLicenseStatus(SetLicenseStatusOptions.SetFalse, errMsg);
                return false;
            }
            SetLicenseStatus(SetLicenseStatusOptions.SetTrue);
            return true;
        }
        /// <summary>
        /// Activates online with a license ID and password, saves the returned license file, and
        /// then validates it locally. The return value is the local validation result.
        /// </summary>
        public bool SkcActivateOnline(int licenseId, string passWord, string installationName)
        {
            string errMsg = string.Empty;
            com.softwarekey.Client.WebService.XmlActivationService.XmlActivationService webService 
                = new com.softwarekey.Client.WebService.XmlActivationService.XmlActivationService();
            webService.Url = SkcLicenseConfiguration.OnLineActivationUrl;
            // Unlike refresh, a proxy failure here marks the license invalid.
            if (SkcGetWebProxy(out IWebProxy proxy, out errMsg))
            {
                webService.Proxy = proxy;
            }
            else
            {
                // The message is recorded as status detail, so the caller reads it from
                // LicenseStatus rather than from a returned errMsg.
                SetLicenseStatus(SetLicenseStatusOptions.SetFalse, $"Activate Online failed{Environment.NewLine}{errMsg}");
                return false;

            }

            string licenseFileContents = string.Empty;
            // If Installation Name is not set before calling ActivateInstallationLicenseFile, that is the installation ID is left empty,
            // the request will be assumed to be for a perpetual license and will fail.
            InstallationName = installationName;
            // licenseFileContents is filled by the base class only when activation succeeds.
            if (!ActivateInstallationLicenseFile(licenseId, passWord, webService, ref licenseFileContents))
            {
                errMsg = $"Activate Online failed" + System.Environment.NewLine + 
                    LastErrorText;
                SetLicenseStatus(SetLicenseStatusOptions.SetFalse, errMsg);
                return false;
            }
            // Activation has succeeded on the server at this point, but the license counts as
            // invalid until the file is written.
            if (!SkcSaveLicenseFile(licenseFileContents, out errMsg))
            {
                SetLicenseStatus(SetLicenseStatusOptions.SetFalse, $"Activate Online failed" + System.Environment.NewLine + errMsg);
                return false;
            }
            // Loads the file just written, so LicenseStatus shows the days remaining for the new
            // license.
            return SkcValidateLocalLicense(out errMsg);
        }

        /// <summary>
        /// Holds the session code between writing a manual activation request and processing its
        /// response, which happen in separate calls.
        /// </summary>
        private string manualActivationSessionCode = string.Empty;
        private string manualDeactivationSessionCode = string.Empty;

        /// <summary>
        /// Builds a manual activation request, asks the user where to save it as HTML, and writes
        /// it there. Returns false with errMsg when the user cancels or creation fails. License
        /// validity is not changed.
        /// </summary>
        public bool SkcSaveManualActivationRequest(int licenseId, string licensePassword, string ProductName,
            out string activationRequest, out string requestFilename, out string errMsg)
        {
            // A new session code is taken before the request is built and kept, so the later
            // response can be processed under the same code.
            ResetSessionCode();
            manualActivationSessionCode = CurrentSessionCode;
            errMsg = string.Empty;
            requestFilename = string.Empty;
            activationRequest = string.Empty;

            try
            {
                // If Installation Name is not set before calling GetActivationInstallationLicenseFileRequest, that is the installation ID is left empty,
                // the request will be assumed to be for a perpetual license and will fail.
                activationRequest = GetActivationInstallationLicenseFileRequest(licenseId, licensePassword);
                // Shows a WPF save dialog, so this must run on a UI thread.
                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog
                {
                    AddExtension = true,
                    DefaultExt = ".html",
                    FileName = $@"ManualActivation{ProductName}.html",
                    Filter = "Html file (*.html)|*.html",
                    OverwritePrompt = true,
                    RestoreDirectory = true,
                    Title = "Activate Manually: Save Activation Request File",
                    ValidateNames = true
                };
                // ShowDialog returns a nullable bool. Only an explicit true counts as
                // confirmation, and a closed or cancelled dialog takes the cancel branch.
                if (saveFileDialog.ShowDialog() == true)
                {                    
                    requestFilename = saveFileDialog.FileName;
                    ManualRequestFile requestFile = new ManualRequestFile(activationRequest, requestFilename);
                    try
                    {
                        requestFile.Save();
                        // Returns immediately after saving. The request must be taken to the
                        // server separately.
                        return true;
                    }
                    catch (Exception e)
                    {
                        errMsg = $"Manual Activation Request file could not be created{Environment.NewLine}{e.Message}";
                        return false;
                    }
                }
                else
                {
                    // Cancelling leaves requestFilename empty but still returns the built request
                    // in activationRequest.
                    errMsg = "Creation of Manual Activation Request file cancelled by user";
                    return false;
                }
            }
            catch (Exception e)
            {
                // Catches failures from building the request or showing the dialog. A save failure
                // is caught by the inner handler above.
                errMsg = $"Manual Activation Request file could not be created:" + Environment.NewLine
                    + e.Message;
                return false;
            }
        }
        /// <summary>
        /// Applies a manual activation response under the session code saved by
        /// SkcSaveManualActivationRequest, then saves and validates the license. True is returned
        /// once the file is saved. The local validation result reaches LicenseStatus and errMsg but
        /// not the return value.
        /// </summary>
        public bool SkcProcessActivateInstallationLicenseFileResponse(string activationResp, ref string licenseContent,  out string errMsg)
        {
            bool activationSuccessful = false;
            errMsg = string.Empty;
            try
            {
                // Resetting before restoring the saved code clears any session state from other
                // operations first.
                ResetSessionCode();
                // If no request was made in this instance, the saved code is still its empty
                // initial value.
                CurrentSessionCode = manualActivationSessionCode;
                licenseContent = string.Empty;
                if (!ProcessActivateInstallationLicenseFileResponse(activationResp, ref licenseContent))
                {
                    errMsg = $"Application of manual activation response failed:"
                        + Environment.NewLine + $"{LastErrorText}";
                    SetLicenseStatus(SetLicenseStatusOptions.SetFalse, errMsg);
                    return activationSuccessful;
                }
                if (!SkcSaveLicenseFile(licenseContent, out errMsg))
                {
                    errMsg = $"Application of manual activation response failed:{Environment.NewLine}{errMsg}";
                    SetLicenseStatus(SetLicenseStatusOptions.SetFalse, errMsg);
                    return activationSuccessful;
                }
                // Overwrites errMsg with the local validation result and sets LicenseStatus.
                SkcValidateLocalLicense(out errMsg);
                activationSuccessful = true;
                return activationSuccessful;
            }
            catch(Exception e)
            {
                errMsg = $"Application of manual activation response failed:" +
                  $"{Environment.NewLine}{e.Message}";
                return activationSuccessful;
            }
            finally
            {
                // Runs on every path, including exceptions, so the manual session code is not left
                // active for later operations.
                CurrentSessionCode = string.Empty;
                ResetSessionCode();
            }
        }

        /// <summary>
        /// Deactivates online and, on success or on any of the listed server answers, marks the
        /// license invalid and deletes the local file. Other failures leave validity unchanged.
        /// </summary>
        public bool SkcDeactivateOnline()
        {
            string errMsg = string.Empty;
            com.softwarekey.Client.WebService.XmlActivationService.XmlActivationService webService 
                = new com.softwarekey.Client.WebService.XmlActivationService.XmlActivationService();
            webService.Url = SkcLicenseConfiguration.OnLineActivationUrl;
            // A proxy failure leaves the license as it was, since nothing was deactivated.
            if (SkcGetWebProxy(out IWebProxy proxy, out errMsg))
            {
                webService.Proxy = proxy;
            }
            else
            {
                SetLicenseStatus(SetLicenseStatusOptions.DoNotChangeStatus, $"SkcDeactivate Online failed{Environment.NewLine}{errMsg}");
                return false;
            }

            /* Note: When deactivating, any file encoding error will show. 
             * Annoying, but there is no way around it. 
             * Manual deactivation will function since that processes the local file,
             * not the encoded server response.
             */
            if (DeactivateInstallation(webService) || LastError.ExtendedErrorNumber == 5010 // expired
                || LastError.ExtendedErrorNumber == 5011 // not activated
                || LastError.ExtendedErrorNumber == 5014 // suspended
                || LastError.ExtendedErrorNumber == 5015 // installation
                || LastError.ExtendedErrorNumber == 5016 // machine
                || LastError.ExtendedErrorNumber == 5017 // option
                || LastError.ExtendedErrorNumber == 5018 // install not found
                )
            {
                // These server answers count as deactivated, because the installation can no
                // longer be used there anyway. The local file is removed so the product cannot
                // keep running on it.
                SetLicenseStatus(SetLicenseStatusOptions.SetFalse, "License deactivated successfully");
                DeleteLocalLicenseFile();
                return true;
            }
            // Adds the proxy hint when the licensing server cannot be reached directly, which
            // means another probe of up to the configured timeout.
            SetLicenseStatus(SetLicenseStatusOptions.DoNotChangeStatus,
                    $"Deactivate Online failed{Environment.NewLine}" +
                    $"{LastErrorText}{Environment.NewLine}{ProxyErrMsg}");
            return false;
        }
        /// <summary>
        /// Builds a manual deactivation request, lets the user save it as HTML, and then
        /// invalidates the license and deletes the local file right away. This happens without
        /// waiting for the server to process the request.
        /// </summary>
        public bool SkcSaveManualDeactivationRequest(string ProductName, out string deactivationRequest, out string requestFilename, out string errMsg)
        {
            // Stores a fresh session code alongside the request, as for manual activation.
            ResetSessionCode();
            manualDeactivationSessionCode = CurrentSessionCode;
            errMsg = string.Empty;
            requestFilename = string.Empty;
            deactivationRequest = string.Empty;

            try
            {
                // The request is built from the currently loaded license data, before the file is
                // deleted below.
                deactivationRequest = GetDeactivateInstallationRequest();
                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog
                {
                    AddExtension = true,
                    DefaultExt = ".html",
                    FileName = $@"ManualDeactivation{ProductName}.html",
                    Filter = "Html file (*.html)|*.html",
                    OverwritePrompt = true,
                    RestoreDirectory = true,
                    Title = "Deactivate Manually: Save Deactivation Request File",
                    ValidateNames = true
                };
                if (saveFileDialog.ShowDialog() == true)
                {
                    requestFilename = saveFileDialog.FileName;
                    ManualRequestFile requestFile = new ManualRequestFile(deactivationRequest, requestFilename);
                    // An exception here goes to the outer catch, so a failed save leaves the
                    // license file and status untouched.
                    requestFile.Save();
                    // Validity is dropped as soon as the request file exists. Deleting the file
                    // afterwards means a later validation fails to load.
                    SetLicenseStatus(SetLicenseStatusOptions.SetFalse, "License Deactivated");
                    DeleteLocalLicenseFile();
                    return true;
                }
                else
                {
                    errMsg = "Creation of Manual deactivation Request file cancelled by user";
                    return false;
                }
            }
            catch (Exception e)
            {
                errMsg = $"Manual Deactivation Request file could not be created:" +
                        $"{Environment.NewLine}" +
                        $"{e.Message}";
                return false;
            }
        }
    }
}
