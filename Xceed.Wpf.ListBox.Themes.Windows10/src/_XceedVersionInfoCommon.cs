/// <summary>
/// Holds the build, revision and public key constants shared by the version class; BuildRevision
/// prefixes each part with a dot, so Build 26322 and Revision 8434 give ".26322.8434" for
/// appending.
/// </summary>
internal static class _XceedVersionInfoCommon
{
  public const string Build = "26322";
  public const string Revision = "8434";
  public const string BuildRevision = "." + Build + "." + Revision;

  public const string PublicKey = "0024000004800000940000000602000000240000525341310004000001000100" +
      "71E9D3E8FB4B521B04EA8F76D94C5FE657793FF51E88DD9DD1AD6D056525454" +
      "770A74B63478A1B63ED2AD979E65BEE25DE44BA686242CE430F0C7DF1475C18" +
      "BEB5467555F740961A969E5E411CA4567C73B471F32815041356C9A106309D" +
      "46EF9F232CB4BB0B0746475B5DB8CE1D4FCF17D99A80A0F7205DFD03D43B1095" +
      "83C2";
}
