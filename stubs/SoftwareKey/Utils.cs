// Stand-in for the licensing client library (not served), written from its callers, 036's SkcLicense.cs and
// SkcLicenseConfiguration.cs.
using System.Net;
using System.Reflection;

namespace com.softwarekey.Client.Utils;

public static class IOHelper
{
  /// <summary>The assembly's file version, as its AssemblyFileVersion attribute gives it.</summary>
  public static string GetAssemblyFileVersion( Assembly assembly )
  {
    return assembly.GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version;
  }
}

/// <summary>
/// The connection to the licensing server at the given address. The stand-in has no server: no proxy is needed to
/// reach it, and a test request always fails.
/// </summary>
public class InternetConnectionInformation
{
  public InternetConnectionInformation( string url, int timeoutMilliseconds ) { }

  public bool ProxyRequired => false;

  public IWebProxy Proxy { get; set; }

  public bool RunTestRequest() => false;
}
