// Stand-in for the licensing client library (not served), written from its callers, 036's SkcLicense.cs and
// SkcLicenseConfiguration.cs. There is no licensing server and no key: every operation and check fails with a plain
// reason, so no licence is ever loaded or valid.
using System.Net.NetworkInformation;
using com.softwarekey.Client.WebService.XmlActivationService;
using com.softwarekey.Client.WebService.XmlLicenseFileService;

namespace com.softwarekey.Client.Licensing;

/// <summary>Why a licence operation or check failed; ErrorNumber 0 is no error.</summary>
public class LicenseError
{
  internal static readonly LicenseError None = new LicenseError( 0, string.Empty );

  internal LicenseError( int errorNumber, string errorString )
  {
    ErrorNumber = errorNumber;
    ErrorString = errorString;
  }

  public int ErrorNumber { get; }

  /// <summary>The licensing server's result code; always 0, as no server is reached.</summary>
  public int ExtendedErrorNumber => 0;

  public string ErrorString { get; }

  internal static LicenseError Refused( string reason ) => new LicenseError( 1, reason );
}

/// <summary>The licence's product option; none is loaded, so its id is 0.</summary>
public class ProductOption
{
  public int ProdOptionID { get; }
}

/// <summary>How often a refresh is tried and how early its warning starts, in days.</summary>
public class LicenseValidationOptions
{
  public int RefreshLicenseAttemptFrequency { get; set; }

  public int RefreshLicenseRequireWarningPeriod { get; set; }
}

/// <summary>The encryption key the server traffic would use; the stand-in talks to no server and keeps none.</summary>
public class AuthorEncryptionKey
{
  public AuthorEncryptionKey( string key, string envelope ) { }
}

/// <summary>
/// The licence of this installation. Nothing is ever loaded: the licence data keeps its empty values, its end date is
/// long past, and every operation fails, recording why in LastError.
/// </summary>
public class License
{
  private readonly List<SystemIdentifierAlgorithm> _identifierAlgorithms;

  protected License( AuthorEncryptionKey encryptionKey, bool saveConfiguration, bool validateLocally, int thisProductID,
    string productVersion, List<SystemIdentifierAlgorithm> identifierAlgorithms )
  {
    ThisProductID = thisProductID;
    ProductVersion = productVersion;
    _identifierAlgorithms = identifierAlgorithms;
  }

  public int ThisProductID { get; }

  public string ProductVersion { get; }

  public string InstallationName { get; set; }

  public string InstallationID { get; }

  public string LicenseCustomData { get; }

  public ProductOption ProductOption { get; } = new ProductOption();

  public LicenseValidationOptions LicenseValidationOptions { get; } = new LicenseValidationOptions();

  public DateTime EffectiveEndDate => DateTime.MinValue;

  public DateTime SignatureDate => DateTime.MinValue;

  public LicenseError LastError { get; private set; } = LicenseError.None;

  public string CurrentSessionCode { get; set; }

  /// <summary>No identifiers are authorised: none come from a licence.</summary>
  public List<SystemIdentifier> AuthorizedIdentifiers { get; } = new List<SystemIdentifier>();

  /// <summary>This computer's identifiers, as the algorithms given at construction read them.</summary>
  public List<SystemIdentifier> CurrentIdentifiers => _identifierAlgorithms.SelectMany( a => a.GetIdentifiers() ).ToList();

  /// <summary>Starts a new session with a fresh random code.</summary>
  public void ResetSessionCode()
  {
    CurrentSessionCode = Guid.NewGuid().ToString( "N" );
  }

  public bool LoadFile( string path )
  {
    return Refuse( File.Exists( path )
      ? $"The license file {path} cannot be verified: no licensing server or key is available."
      : $"The license file {path} was not found." );
  }

  public bool ActivateInstallationLicenseFile( int licenseID, string password, XmlActivationService service, ref string licenseFileContents )
  {
    return Refuse( "Activation refused: no licensing server is available." );
  }

  public bool ProcessActivateInstallationLicenseFileResponse( string response, ref string licenseFileContents )
  {
    return Refuse( "The activation response is invalid: no licensing server signed it." );
  }

  public bool DeactivateInstallation( XmlActivationService service )
  {
    return Refuse( "Deactivation refused: no licensing server is available." );
  }

  public bool RefreshLicense( XmlLicenseFileService service, ref string licenseFileContents )
  {
    return Refuse( "Refresh refused: no licensing server is available." );
  }

  public string GetActivationInstallationLicenseFileRequest( int licenseID, string password )
  {
    Refuse( "No activation request can be made: no licensing server is available." );
    throw new InvalidOperationException( LastError.ErrorString );
  }

  public string GetDeactivateInstallationRequest()
  {
    Refuse( "No deactivation request can be made: no licensing server is available." );
    throw new InvalidOperationException( LastError.ErrorString );
  }

  private bool Refuse( string reason )
  {
    LastError = LicenseError.Refused( reason );
    return false;
  }
}

/// <summary>A request file the user takes to the licensing server by hand.</summary>
public class ManualRequestFile
{
  private readonly string _request;
  private readonly string _path;

  public ManualRequestFile( string request, string path )
  {
    _request = request;
    _path = path;
  }

  public void Save()
  {
    File.WriteAllText( _path, _request );
  }
}

/// <summary>One identifier of a computer, such as a network card's address.</summary>
public class SystemIdentifier
{
  internal SystemIdentifier( string value )
  {
    Value = value;
  }

  internal string Value { get; }
}

/// <summary>Reads one kind of identifier of this computer.</summary>
public abstract class SystemIdentifierAlgorithm
{
  internal abstract IEnumerable<SystemIdentifier> GetIdentifiers();
}

/// <summary>The physical addresses of the network cards.</summary>
public class NicIdentifierAlgorithm : SystemIdentifierAlgorithm
{
  internal override IEnumerable<SystemIdentifier> GetIdentifiers()
  {
    return NetworkInterface.GetAllNetworkInterfaces()
      .Where( n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback )
      .Select( n => n.GetPhysicalAddress().ToString() )
      .Where( a => a.Length > 0 )
      .Select( a => new SystemIdentifier( a ) );
  }
}

/// <summary>The computer's name.</summary>
public class ComputerNameIdentifierAlgorithm : SystemIdentifierAlgorithm
{
  internal override IEnumerable<SystemIdentifier> GetIdentifiers()
  {
    yield return new SystemIdentifier( Environment.MachineName );
  }
}

/// <summary>One check of a licence or of this system; every check here fails, recording why in LastError.</summary>
public abstract class SystemValidation
{
  public LicenseError LastError { get; private set; } = LicenseError.None;

  public abstract bool Validate();

  protected bool Refuse( string reason )
  {
    LastError = LicenseError.Refused( reason );
    return false;
  }
}

public class SystemClockValidation : SystemValidation
{
  public override bool Validate() => Refuse( "The system clock cannot be checked: no licensing server is available." );
}

public class LicenseProductValidation : SystemValidation
{
  private readonly int _productID;

  public LicenseProductValidation( License license, int productID )
  {
    _productID = productID;
  }

  public override bool Validate() => Refuse( $"No license for product {_productID} is loaded." );
}

public class LicenseEffectiveDateValidation : SystemValidation
{
  public LicenseEffectiveDateValidation( License license ) { }

  public override bool Validate() => Refuse( "The license has expired." );
}

public class SystemIdentifierValidation : SystemValidation
{
  public SystemIdentifierValidation( List<SystemIdentifier> authorizedIdentifiers, List<SystemIdentifier> currentIdentifiers, int minimumMatches ) { }

  public override bool Validate() => Refuse( "This computer is not authorized: the license names no identifiers." );
}
