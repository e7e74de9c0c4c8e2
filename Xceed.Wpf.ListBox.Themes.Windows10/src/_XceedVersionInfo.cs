/// <summary>
/// Holds assembly version constants; Version appends the shared build and revision suffix to
/// BaseVersion, giving 5.2.26322.8434.
/// </summary>
internal static class _XceedVersionInfo
{
  public const string BaseVersion = "5.2";  
  public const string Version = BaseVersion + _XceedVersionInfoCommon.BuildRevision;
  public const string PublicKeyToken = "ba83ff368b7563c6";
  public const string PublicKey = _XceedVersionInfoCommon.PublicKey;
}
