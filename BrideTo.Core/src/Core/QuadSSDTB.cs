/*
 * Strips chosen characters from the end of every field of a delimited string whose first character
 * is the delimiter. The left argument lists the characters, a blank when omitted. TrimEnd treats
 * them as a set, so no length limit applies. Fields are rejoined with the delimiter in front. The
 * result is a String for a String right argument, otherwise a character vector from
 * Aval.MakeChars.
 */
using System;
using System.Linq;
using System.Text;
using BrideTo.Data;
// ***********************************************************************************
//  WRE Interface Function:  SSDTB
//  Static system function
// ***********************************************************************************
#pragma warning disable CA2211 //  Non-constant fields should not be visible

namespace BrideTo.Core
{
   internal partial class Quad
   {
      [DevStatus(Q.SSDTB, "CodeBy: Sam", "Done", "TestBy: Sam", "CheckBy: Sam", "Need to do documentation")]
      internal static Aval SSDTB(Apl apl, Aval avLeft, Aval avRight)
      {
         string sL;
         // An omitted left argument defaults to a single blank.
         if( avLeft == null ) sL = " ";
         else switch( avLeft.Type )
         {
         case DT.Char:
         case DT.Zc:
            if( avLeft.Rank > 1 ) throw new RankError("⎕SSDTB: Left Arg (Char/Zc): Rank > 1");
            sL = avLeft.GetString();
            break;
         case DT.String:
            if( avLeft.Rank > 0 ) throw new RankError("⎕SSDTB: Left Arg (String): Rank > 0");
            sL = avLeft.StringValues[ 0 ];
            break;
         default:
            throw new DomainError("⎕SSDTB: Left Arg: Type not supported.");
         }

         // Execute the primitive
         if( sL.Length == 0 )
            return avRight; // we are done
         string s;
         switch( avRight.Type )
         {
         case DT.Char:
         case DT.Zc:
            if( avRight.Rank > 1 ) throw new RankError("⎕SSDTB: Right Arg (Char/Zc): Rank > 1");
            s = avRight.GetString();
            break;
         case DT.String:
            s = avRight.GetString();
            break;
         default:
            throw new DomainError("⎕SSDTB: Right Arg: Type not supported");
         }
         // Empty input, or a lone delimiter, is returned unchanged.
         if( s.Length <= 1 ) return avRight;
         // The whole left string is compared, so only a left argument that is exactly the
         // delimiter character is rejected.
         if( sL == s.Substring(0, 1) )
            throw new DomainError("⎕SSDTB: Left Arg is Right Arg delimiter");

         string del = s.Substring(0, 1); // 1st le4tter of RightArg is delimiter
         string[] arr = s.Substring(1).Split(del[ 0 ]);
         StringBuilder sb = new StringBuilder();
         // The character set is built once, outside the loop, and reused for every field.
         char[] sLArr = sL.ToCharArray();
         foreach( string str in arr )
         {
            sb.Append(del);
            // Example: "/ab  /c " with the default blank gives fields "ab  " and "c ", which
            // become "/ab/c". Leading blanks are kept.
            sb.Append(str.TrimEnd(sLArr));
         }
         if( avRight.Type == DT.String )
            return new Aval(sb.ToString());
         return Aval.MakeChars(sb.ToString(), true);
      }
   }
}
