/// ***********************************************************************************
///  WRE Interface Function:  SSSHAPE
///  Static System Function
/// ***********************************************************************************
using BrideTo.Data;
using System;

namespace BrideTo.Core
{
   internal partial class Quad
   {
      /// <summary>
      /// Counts the fields of a delimited string whose first character is the delimiter; the left
      /// argument is ignored. SSFIND calls it with a null left argument.
      /// </summary>
      [DevStatus(Q.SSSHAPE, "CodeBy: Sam", "Done", "TestBy: Sam", "CheckBy: Sam", "Need to do documentation")]
      internal static Aval SSSHAPE(Apl apl, Aval avLeft, Aval avRight)
      {
         string sR;
         switch( avRight.Type )
         {
         case DT.Char:
         case DT.Zc:
            if( avRight.Rank > 1 ) throw new RankError("⎕SSSHAPE: Right Arg (Char/Zc): Rank > 1");
            sR = avRight.GetString();
            break;
         case DT.String:
            sR = avRight.GetString();
            break;
         default:
            throw new DomainError("⎕SSSHAPE: Right Arg: Type not supported");
         }
         Aval avRet;
         // An empty string has no fields, so the result is 0.
         if( sR.Length == 0 )
            avRet = new Aval(0);
         else
         {
            string del = sR.Substring(0, 1);
            // Each delimiter starts one field, so the count is the length lost by removing every
            // delimiter: "/a//b" gives 5 − 2 = 3.
            avRet = new Aval(sR.Length - sR.Replace(del, "").Length);
         }
         avRet.IpDemote();
         return avRet;
      }
   }
}
