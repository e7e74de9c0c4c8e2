using BrideTo.Data;

namespace BrideTo.Core
{
  internal partial class Quad
  {
    #region ⎕DEVCAP

    /// <summary>
    /// ⎕DEVCAP: devCap← Get capabilities of the current input/output device.
    ///      result ⎕DEVCAP ⍉ Not allowed
    /// </summary>
    [DevStatus(Q.DEVCAP, "CodeBy: Sam", "Done")]
    internal static Aval DEVCAP(Apl apl)
    {
      return Aval.MakeChars(apl.DevCap, true);
    }

    /// <summary>
    /// ⎕DEVCAP: ⍉ result ⎕DEVCAP capabilities Set input/output device capabilities.
    /// </summary>
    internal static void DEVCAP(Apl apl, Aval av)
    {
      string input = apl.DevCap;               // Defaults if rank 1 we're good to go..

      switch (av.Type)
      {
        case DT.String:
          switch (av.Rank)                                    // Right argument can be string scale or vector
          {
            case 0: apl.DevCap = av.StringValues[0]; ; break;
            case 1:
              if (av.Shape[0] > 1) throw new LengthError();
              apl.DevCap = av.StringValues[0]; ;
              break;
            default: throw new RankError();
          }
          break;

        // Character vectors and scalars set the value; matrices and higher ranks give a rank
        // error.
        case DT.Zc: case DT.Char:
          if (av.Rank > 1) throw new RankError();
          apl.DevCap = av.GetString(); ; break;

        default:
          throw new DomainError();                                // Throw rational for not allowing 
      }
    }

    #endregion
  }
}
