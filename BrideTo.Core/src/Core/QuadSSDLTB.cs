/*
 * Strips chosen characters from both ends of every field of a delimited string whose first
 * character is the delimiter. The left argument lists the characters, a blank when omitted, and
 * Trim treats them as a set, so more than one may be given. Fields are rejoined with the delimiter
 * in front of each. A String right argument gives a String, and character vectors go back through
 * Aval.MakeChars.
 */
using System;
using System.Linq;
using System.Text;
using BrideTo.Data;
// ***********************************************************************************
//  WRE Interface Function:  SSDLTB
//  Static system function
// ***********************************************************************************
#pragma warning disable CA2211 //  Non-constant fields should not be visible

namespace BrideTo.Core
{
   internal partial class Quad
   {
      [DevStatus(Q.SSDLTB, "CodeBy: Sam", "Done", "TestBy: Sam", "CheckBy: Sam", "Need to do documentation")]
      internal static Aval SSDLTB(Apl apl, Aval avLeft, Aval avRight)
      {
         string sL;
         // An omitted left argument defaults to a single blank.
         if( avLeft == null ) sL = " ";
         else switch( avLeft.Type )
         {
         case DT.Char:
         case DT.Zc:
            if( avLeft.Rank > 1 ) throw new RankError("⎕SSDLTB: Left Arg (Char/Zc): Rank > 1");
            sL = avLeft.GetString();
            break;
         case DT.String:
            if( avLeft.Rank > 0 ) throw new RankError("⎕SSDLTB: Left Arg (String): Rank > 0");
            sL = avLeft.StringValues[ 0 ];
            break;
         default:
            throw new DomainError("⎕SSDLTB: Left Arg: Type not supported.");
         }

         // Execute the primitive
         if( sL.Length == 0 )
            return avRight; // we are done
         string s;
         switch( avRight.Type )
         {
         case DT.Char:
         case DT.Zc:
            if( avRight.Rank > 1 ) throw new RankError("⎕SSDLTB: Right Arg (Char/Zc): Rank > 1");
            s = avRight.GetString();
            break;
         case DT.String:
            s = avRight.GetString();
            break;
         default:
            throw new DomainError("⎕SSDLTB: Right Arg: Type not supported");
         }
         // Empty input, or a lone delimiter, is returned unchanged.
         if( s.Length <= 1 ) return avRight;
         // The whole left string is compared, so only a left argument that is exactly the
         // delimiter character is rejected.
         if( sL == s.Substring(0, 1) )
            throw new DomainError("⎕SSDLTB: Left Arg is Right Arg delimiter");

         string del = s.Substring(0, 1); // 1st le4tter of RightArg is delimiter
         string[] arr = s.Substring(1).Split(del);
         StringBuilder sb = new StringBuilder();
         foreach( string str in arr )
         {
            sb.Append(del);
            // Example: "/ ab / c " with the default blank gives fields " ab " and " c ", which
            // become "/ab/c". Inner blanks such as in "a b" stay.
            sb.Append(str.Trim(sL.ToCharArray()));
         }
         if( avRight.Type == DT.String )
            return new Aval(sb.ToString());
         return Aval.MakeChars(sb.ToString(), true);
      }
   }
}
