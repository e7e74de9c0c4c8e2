// Stand-in for the licensing client library (not served), written from its callers, 036's SkcLicense.cs. The
// services only carry the address and proxy the caller sets; License refuses every request made through them.
using System.Net;

namespace com.softwarekey.Client.WebService.XmlActivationService
{
  public class XmlActivationService
  {
    public string Url { get; set; }

    public IWebProxy Proxy { get; set; }
  }
}

namespace com.softwarekey.Client.WebService.XmlLicenseFileService
{
  public class XmlLicenseFileService
  {
    public string Url { get; set; }

    public IWebProxy Proxy { get; set; }
  }
}
