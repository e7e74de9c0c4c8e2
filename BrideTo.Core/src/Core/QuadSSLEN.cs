/*
 * Returns the length of every field in a delimited string whose first character is the delimiter;
 * the left argument is ignored. The right argument is reduced to a string, split after its first
 * character on that character, and the field lengths are collected into an integer Aval.
 */
using System;
using System.Linq;
using BrideTo.Data;
//**-------------------------------------------------
// https://aplwiki.com/wiki/Mixed_length
// ***********************************************************************************
//  WRE Interface Function:  SSLEN
//  Static system function
// ***********************************************************************************
#pragma warning disable CA2211 //  Non-constant fields should not be visible

namespace BrideTo.Core
{
   internal partial class Quad
   {
      [DevStatus(Q.SSLEN, "CodeBy: Sam", "Done", "TestBy: Sam", "CheckBy: Sam", "Need to do documentation")]
      internal static Aval SSLEN(Apl apl, Aval avLeft, Aval avRight)
      {
         string sRight;
         switch( avRight.Type )
         {
         case DT.Char:
         case DT.Zc:
            if( avRight.Rank > 1 ) throw new RankError("⎕SSLEN: Right Arg (Char/Zc): Rank > 1");
            sRight = avRight.GetString();
            break;
         case DT.String:
            sRight = avRight.GetString();
            break;
         default:
            throw new DomainError("⎕SSLEN: Right Arg: Type not supported");
         }

         Aval avRet;
         switch( sRight.Length )
         {
         case 0:
            // An empty string has no delimiter and is rejected.
            throw new LengthError("⎕SSLEN: Right Arg");
         case 1:
            // A lone delimiter yields the scalar 0.
            avRet = new Aval(0);
            break;
         default:
            string sDelim = sRight.Substring(0, 1);
            string[] arr = sRight.Substring(1).Split(sDelim);
            // Empty fields count as length 0, so "/ab//c" gives 2 0 1.
            var ret = arr.Select(s => s.Length).ToList();
            avRet = new Aval(ret);
            avRet.IpDemote();
            break;
         }
         avRet.IpDemote();
         return avRet;
      }
   }
}
