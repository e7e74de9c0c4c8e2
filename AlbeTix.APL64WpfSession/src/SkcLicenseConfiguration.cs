/*
 * Holds the fixed settings a licensing client library needs, all as static members that are read
 * without creating an instance: server endpoint addresses, a table turning server result codes
 * into readable messages, encryption key material, product identity and version, local file
 * locations, and the algorithms used to identify the machine. Most properties build a new value on
 * each read instead of caching it, so each read yields a new key object or list. The only mutable
 * state that is read back is the license file path, which a caller may assign before other code
 * reads it. Until then, a default path under the shared application data folder is computed on
 * every read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using com.softwarekey.Client.Licensing;
using com.softwarekey.Client.Utils;

namespace AlbeTix.APL64WpfSession
{
    /* These are customized for this product as entered into SoftwareKey.com. */
    public class SkcLicenseConfiguration
    {
        #region Constants
        /// <summary>
        /// These three addresses are public static fields rather than constants, so any code can
        /// reassign them at run time. The first is a web page (.aspx), and the other two are XML
        /// web service endpoints (.asmx).
        /// </summary>
        public static string ManualActivationUrl = "https://secure.softwarekey.com/solo/customers/ManualRequest.aspx";
        public static string OnLineActivationUrl = "https://secure.softwarekey.com/solo/webservices/XmlActivationService.asmx";
        public static string LicenseFileServiceUrl = "https://secure.softwarekey.com/solo/webservices/XmlLicenseFileService.asmx";
        #endregion

        #region Properties\Fields
        /// <summary>
        /// Each message holds a short title, then a newline, then an explanation, although 5031,
        /// 5032 and 5037 have no newline. Keys run from 5000 to 5037. Reading a code outside that
        /// range through the indexer throws KeyNotFoundException, while TryGetValue returns false.
        /// The dictionary is a mutable public static field, so entries can be added or replaced at
        /// run time.
        /// </summary>
        public static Dictionary<int, string> SoloServerResultCodes = new Dictionary<int, string>()
        {
            { 5000, "Invalid EncryptionKeyID\nFor security purposes the Licensing and Activation server uses public-private key encryption and digital signatures.  The EncryptionKeyID XML element containing the unique EncryptionKeyID is either missing or invalid."},
            { 5001, "Encryption Required\nFor security purposes the Licensing and Activation server requires that all XML content aside from the EncryptionKeyID be encrypted and include a digital signature of the encrypted portion by the keys corresponding to the EncryptionKeyID."},
            { 5002, "Signature Required\nFor security purposes the Licensing and Activation server requires that all XML content aside from the EncryptionKeyID be encrypted and include a digital signature of the encrypted portion by the keys corresponding to the EncryptionKeyID." },
            { 5003, "Decryption Failure\nFor security purposes the Licensing and Activation server requires that all XML content aside from the EncryptionKeyID be encrypted and include a digital signature of the encrypted portion by the keys corresponding to the EncryptionKeyID."},
            { 5004, "Verification Failure\nFor security purposes the Licensing and Activation server requires that all XML content aside from the EncryptionKeyID be encrypted and include a digital signature of the encrypted portion by the keys corresponding to the EncryptionKeyID."},
            { 5005, "Invalid Parameters\nEach Web method has optional and required input content.This Return Code is generated when one or more required input elements are missing."},
            { 5006, "Security Check Failure\nToo many failed activation attempts were made in a short period of time, suggesting the possibility of a 'brute force attack' to acquire a successful activation. Try again later."},
            { 5007, "Invalid ComputerID\nThe UserCode2 (ComputerID) value in the request XML is either an invalid numeric value or 0 (zero)."},
            { 5008, "Invalid Activation Data\nThe License ID and/or Password could not be validated by the Licensing and Activation server."},
            { 5009, "Unregistered Customer\nIf the RequireRegistration XML element is included and specified as True for an activation request, the system will verify that the customer is registered and reject the activation if the customer is indeed not registered.This Return Code is generated when this condition occurs."},
            { 5010, "Invalid ProductID\nIf the ProductID XML element is included and populated for an activation request, the system will verify that this value matches the ProductID associated with the License ID.This Return Code is generated when this check fails."},
            { 5011, "Invalid ProdOptionID\nIf the ProdOption XML element is included and populated for an activation request, the system will verify that this value matches the ProdOption associated with the License ID.This Return Code is generated when this check fails."},
            { 5012, "Invalid Product Version\nThe version of the application is less than the Minimum Activation Version specified on the Product Option."},
            { 5013, "Invalid Option Type\nThe user has consumed the maximum number of activations allocated to the License ID."},
            { 5014, "Invalid Option Type\nAn invalid Product Option Type has been specified for the associated License ID. You must select one of the PLUS Option Types to be able to use the license for activation."},
            { 5015, "Invalid InstallationID\nThe InstallationID in the request XML is invalid."},
            { 5016, "Deactivated Installation\nThe Installation ID has been deactivated within Licensing and Activation server."},
            { 5017, "Invalid License Status\nThe License ID status is not 'OK'"},
            { 5018, "No Remaining Deactivations\nDeactivation failed due to the absence of remaining deactivations for the License ID."},
            { 5019, "License Expired\nThe specified expiration date of the License ID is now in the past."},
            { 5020, "Internal Authentication Failed\nAuthentication failed for an internal call to a Web method."},
            { 5021, "Invalid IP Address\nThe IP address of the activating machine is not among the Allowed Activation IP addresses."},
            { 5022, "Invalid System Time\nThe date/time as displayed by the system clock is not within the threshold specified by the Licensing and Activation server. The user must correct the system clock to be able to continue."},
            { 5023, "PLUSNative Access Not Enabled\nA call to a web service method which requires access to SoftwareKey PLUSNative failed"},
            { 5024, "Invalid XML Document\nThe XML document is not properly formatted and cannot be loaded."},
            { 5025, "Plug-in Failed\nWhen a pre-activation plug-in is configured on a Product Option, this Return Code is generated during activation when there is an error loading or executing the plug-in not handled by the plug-in itself."},
            { 5026, "Plug-in Processing Failed\nWhen a pre-activation plug-in is configured on a Product Option, this Return Code is generated during activation when the plug-in processing indicates that the activation should be rejected."},
            { 5027, "Invalid Network Session\nThe Network Session has been closed or has expired."},
            { 5028, "No Network Seats Remaining\nNo more network seats are currently free. This error will continue to be returned for the LicenseID until another network session is closed or expires."},
            { 5029, "Invalid Trigger Code Data\nInvalid Trigger Code data was provided during activation."},
            { 5030, "Protection PLUS 5 SDK evaluation expired\nThe Protection PLUS 5 SDK evaluation has expired."},
            { 5031, "Licensing and Activation server evaluation period expired."},
            { 5032, "Network Floating Access Not Enabled on the Licensing and Activation server by the server administrator."},
            { 5033, "Account Closed\nThe Licensing and Activation server must reenable the server account."},
            { 5034, "Network Floating Access Invalid Domain\nAll Cloud-Controlled Network Floating Licensing webservice requests must be done through an custom Licensing and Activation server URL."},
            { 5035, "InvalidLicenseCounter\nThe License Counter value is not set or less than 0."},
            { 5036, "InvalidLicenseCounterType\nThe License Counter type in the Product Option is not set correctly." },
            { 5037, "LicenseCounterOverrage: The License Counter value could not be decremented further." }
        };

        /// <summary>
        /// Backing field for LicenseFilePath. It stays null until a caller assigns it, and the
        /// getter treats an empty string the same as null.
        /// </summary>
        static string _LicenseFilePath;

        #endregion

        #region Properties

        // Returns the author encryption key used to communicate with the Licensing and Activation server.
        public static AuthorEncryptionKey EncryptionKey
        {
            get
            {
                // A new AuthorEncryptionKey is built from these two literal strings on every read,
                // so two reads never return the same object.
                string Key = @"<ENCRYPTION_KEY>";

                string IV = @"<ENCRYPTION_KEY_ENVELOPE>";

                return new AuthorEncryptionKey(Key, IV);
            }
        }

        /// <summary>
        /// Returns a fixed literal on every read with no processing. It pairs by name with
        /// ManualActionKey below.
        /// </summary>
        public static string ManualActionIV
        {
            get
            {
                return @"<MANUAL_ACTION_IV>";
            }
        }

        public static string ManualActionKey
        {
            get
            {
                return @"<MANUAL_ACTION_KEY>";
            }
        }

        public static string ApplicationDirectory
        {
            get
            {
                // Derived from the file location of the assembly that contains this class, so it
                // can differ from the process's current working directory.
                return Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            }
        }

        // This is the ProductID associated with this product in the Licensing and Activation server.
        public static int ThisProductID
        {
            get
            {
                return 0;
            }
        }

        // This is the version of the current executing assembly.        
        public static string ThisProductVersion
        {
            get
            {
                // Evaluated on every read by asking the helper for the version of the assembly
                // that contains this class.
                return IOHelper.GetAssemblyFileVersion(Assembly.GetExecutingAssembly());
            }
        }

        // Returns the complete local path to the License File. 
        public static string LicenseFilePath
        {
            get
            {
                // Null and empty both fall back to the default. The default is rebuilt on every
                // read and never stored in _LicenseFilePath, so setting the field later takes
                // effect at once.
                if (string.IsNullOrEmpty(_LicenseFilePath))
                {
                    // The shared data folder is machine-wide rather than per-user. On a typical
                    // Windows install it is C:\ProgramData, and two fixed subfolders are appended
                    // below it.
                    string dirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BrideToLLC", "APL64");
                    // CreateDirectory makes any missing folders and does nothing if they already
                    // exist. This guarantees the folder is present before a caller writes the
                    // file. It runs as a side effect of every default read and can throw if the
                    // process may not create folders there.
                    Directory.CreateDirectory(dirPath);
                    return Path.Combine(dirPath, "APL64LicenseFile.lfx");
                }
                else
                {
                    // A path that was set explicitly is returned as is, and its folder is not
                    // created here.
                    return _LicenseFilePath;
                }
            }
            set
            {
                // Assigning null or an empty string restores the default path on the next read.
                _LicenseFilePath = value;
            }
        }

        // Returns the complete local path to the manual action session state file. 
        public static string ManualActionSessionStateFilePath
        {
            get
            {
                // The file sits in the per-user local data folder. Its name is the executing
                // assembly's file name without extension, joined directly to the suffix with no
                // separator: Foo.dll gives FooAPL64ManualAction.xml. Unlike LicenseFilePath, the
                // folder is not created here.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location) + "APL64ManualAction.xml");
            }
        }

        // Returns the list of system identifier algorithm used in this product.
        public static List<SystemIdentifierAlgorithm> SystemIdentifierAlgorithms
        {
            // A new list is built on every read, with the network adapter algorithm first and the
            // computer name algorithm second.
            get
            {
                // This list returns system info for nic card info or machine name.
                return new List<SystemIdentifierAlgorithm>(
                    new SystemIdentifierAlgorithm[] {
                        new NicIdentifierAlgorithm(), 
                        new ComputerNameIdentifierAlgorithm()
                });
            }
        }

        #endregion
    }
}
