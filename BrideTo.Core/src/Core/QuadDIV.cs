/*
 * Divides, giving 0 wherever the right argument is 0. Zeros in ⍵ are turned into 1 before
 * dividing, and the quotient is then masked by 0≠⍵.
 */
using static BrideTo.Core.Prim;
using BrideTo.Data;

namespace BrideTo.Core
{
  internal partial class Quad
  {
    /// <summary>
    /// Divide
    /// http://docs.dyalog.com/15.0/Dyalog%20APL%20Language%20Reference.pdf page 294
    /// </summary>
    [DevStatus(Q.DIV, "CodeBy: Sam", "Done", "TestBy: Lee")]
    internal static Aval DIV(Apl apl, Aval avLeft, Aval avRight)
    {
      //Dyalog: (0≠⍵)×⍺÷⍵+0=⍵

      Aval o1 = Dyadic(apl, DSF.EQUAL, avRight, new Aval(0), true); // Dyalog: 0=⍵
      o1 = Dyadic(apl, DSF.PLUS, avRight, o1, true);                // Dyalog: ⍵+0=⍵
      o1 = Dyadic(apl, DSF.DIVIDE, avLeft, o1, true);               // Dyalog: ⍺÷⍵+0=⍵

      // Example: 6 DIV 0 divides 6 by 1, then ×0 gives 0; 6 DIV 3 gives 2×1, which is 2.
      Aval o2 = Dyadic(apl, DSF.NEQUAL, avRight, new Aval(0), true); // Dyalog:    0≠⍵
      o1 = Dyadic(apl, DSF.TIMES, o1, o2, true);               // Dyalog: (⍺÷⍵+0=⍵)×0≠⍵

      return o1;
    }
  }
}
