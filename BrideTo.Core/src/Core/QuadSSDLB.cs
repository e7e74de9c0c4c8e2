/*
 * Strips leading occurrences of chosen characters from every field of a delimited string whose
 * first character is the delimiter. The left argument lists the characters to strip, a blank when
 * omitted. No length limit is checked, because TrimStart treats the characters as a set. Each
 * trimmed field is rejoined with the delimiter in front. A String right argument yields a String,
 * while character vectors are rebuilt with Aval.MakeChars.
 */
using System;
using System.Linq;
using System.Text;
using BrideTo.Data;
// ***********************************************************************************
//  WRE Interface Function:  SSDLB
//  Static system function
// ***********************************************************************************
#pragma warning disable CA2211 //  Non-constant fields should not be visible

namespace BrideTo.Core
{
   internal partial class Quad
   {
      [DevStatus(Q.SSDLB, "CodeBy: Sam", "Done", "TestBy: Sam", "CheckBy: Sam", "Need to do documentation")]
      internal static Aval SSDLB(Apl apl, Aval avLeft, Aval avRight)
      {
         string sL;
         // An omitted left argument defaults to a single blank.
         if( avLeft == null ) sL = " ";
         else switch( avLeft.Type )
         {
         case DT.Char:
         case DT.Zc:
            if( avLeft.Rank > 1 ) throw new RankError("⎕SSDLB: Left Arg (Char/Zc): Rank > 1");
            sL = avLeft.GetString();
            break;
         case DT.String:
            if( avLeft.Rank > 0 ) throw new RankError("⎕SSDLB: Left Arg (String): Rank > 0");
            sL = avLeft.StringValues[ 0 ];
            break;
         default:
            throw new DomainError("⎕SSDLB: Left Arg: Type not supported.");
         }

         // Execute the primitive
         if( sL.Length == 0 )
            return avRight; // we are done
         string s;
         switch( avRight.Type )
         {
         case DT.Char:
         case DT.Zc:
            if( avRight.Rank > 1 ) throw new RankError("⎕SSDLB: Right Arg (Char/Zc): Rank > 1");
            s = avRight.GetString();
            break;
         case DT.String:
            s = avRight.GetString();
            break;
         default:
            throw new DomainError("⎕SSDLB: Right Arg: Type not supported");
         }
         // Empty input, or a lone delimiter, is returned unchanged.
         if( s.Length <= 1 ) return avRight;
         // The whole left string is compared, so this only fires when the left argument is exactly
         // the delimiter character.
         if( sL == s.Substring(0, 1) )
            throw new DomainError("⎕SSDLB: Left Arg is Right Arg delimiter");

         string del = s.Substring(0, 1); // 1st le4tter of RightArg is delimiter
         string[] arr = s.Substring(1).Split(del);
         StringBuilder sb = new StringBuilder();
         foreach( string str in arr )
         {
            sb.Append(del);
            // Example: right "/  ab/ c" with the default blank splits into "  ab" and " c" and
            // yields "/ab/c". Blanks inside or after the text are kept.
            sb.Append(str.TrimStart(sL.ToCharArray()));
         }
         if( avRight.Type == DT.String )
            return new Aval(sb.ToString());
         return Aval.MakeChars(sb.ToString(), true);
      }
   }
}
