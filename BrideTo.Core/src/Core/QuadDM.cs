/*
 * Reads and sets the diagnostic message held in apl.QuadDm.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
  internal partial class Quad
  {
    /// <summary>
    /// ⎕DM: Get diagnostic message
    /// </summary>
    [DevStatus(Q.DM, "CodeBy: Max", "Done", "TestBy: Sam")]
    internal static Aval DM(Apl apl)
    {
      return apl.QuadDm;
    }

    /// <summary>
    /// Setting accepts a string scalar as it is, or a one-element string vector unwrapped to its
    /// string. It also accepts a character scalar or vector, rebuilt from AsChar or AsZc. Other
    /// ranks raise RankError, and other types raise DomainError.
    /// </summary>
    internal static void DM(Apl apl, Aval av)
    {
      switch (av.Type)
      {
        case DT.String:
          if (av.Rank == 0)
          { apl.QuadDm = av; ; break; }
          else if (av.Rank == 1)
          {
            if (av.Nelm != 1)
              throw new LengthError();
            apl.QuadDm = new Aval(av.StringValues[0]);
          }
          else
            throw new RankError();
          break;
        case DT.Char:
          if (av.Rank > 1)
            throw new RankError();
          apl.QuadDm = new Aval(av.AsChar());
          break;
        case DT.Zc:
          if (av.Rank > 1)
            throw new RankError();
          apl.QuadDm = new Aval(av.AsZc());
          break;
        default:
          throw new DomainError();
      }
    }
  }
}
