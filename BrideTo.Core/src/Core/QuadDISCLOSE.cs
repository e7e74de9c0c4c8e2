using BrideTo.Data;
using static BrideTo.Data.DT;

namespace BrideTo.Core
{
  internal partial class Quad
  {
    /// <summary>
    /// <b>Variant⌷ of Pick</b> (Not supported in A+64, should be in APL standard)     
    /// </summary>
    [DevStatus(Q.DISCLOSE, "CodeBy: Lee", "Done", "TestBy: Kim")]
    internal static Aval DISCLOSE(Apl apl, Aval left, Aval right)
    {
      // Always raises a syntax error, whatever the arguments.
      throw new SyntaxError();
    }
  }
}
