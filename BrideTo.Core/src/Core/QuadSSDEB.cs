/*
 * Applies DEB field by field to a delimited string whose first character is the delimiter and
 * whose later segments are the fields. The left argument supplies one character, a blank when
 * omitted. Each field is passed to DEB together with that character, and the returned text is
 * rejoined with the delimiter in front of every field. A String right argument gives a String
 * result; character vectors are rebuilt with Aval.MakeChars.
 */
using System;
using System.Linq;
using System.Text;
using BrideTo.Data;
// ***********************************************************************************
//  WRE Interface Function:  SSDEB
//  Static system function
// ***********************************************************************************
#pragma warning disable CA2211 //  Non-constant fields should not be visible

namespace BrideTo.Core
{
   internal partial class Quad
   {
      [DevStatus(Q.SSDEB, "CodeBy: Sam", "Done", "TestBy: Sam", "CheckBy: Sam", "Need to do documentation")]
      internal static Aval SSDEB(Apl apl, Aval avLeft, Aval avRight)
      {
         string sL;
         // A missing left argument means a blank. A String left argument must be a scalar, and a
         // character left argument may be at most a vector.
         if( avLeft == null ) sL = " ";
         else switch( avLeft.Type )
         {
         case DT.Char:
         case DT.Zc:
            if( avLeft.Rank > 1 ) throw new RankError("⎕SSDEB: Left Arg (Char/Zc): Rank > 1");
            sL = avLeft.GetString();
            break;
         case DT.String:
            if( avLeft.Rank > 0 ) throw new RankError("⎕SSDEB: Left Arg (String): Rank > 0");
            sL = avLeft.StringValues[ 0 ];
            break;
         default:
            throw new DomainError("⎕SSDEB: Left Arg: Type not supported.");
         }
         // At most one character is accepted, because it is passed to DEB as a one-character Aval
         // for each field.
         if( sL.Length > 1 ) throw new LengthError("⎕SSDEB: Left Arg: Length > 1");

         // Execute the primitive
         if( sL.Length == 0 )
            return avRight; // we are done
         string s;
         switch( avRight.Type )
         {
         case DT.Char:
         case DT.Zc:
            if( avRight.Rank > 1 ) throw new RankError("⎕SSDEB: Right Arg (Char/Zc): Rank > 1");
            s = avRight.GetString();
            break;
         case DT.String:
            s = avRight.GetString();
            break;
         default:
            throw new DomainError("⎕SSDEB: Right Arg: Type not supported");
         }
         // An empty right argument, or one holding only its delimiter, has no field text to change
         // and is returned as it is.
         if( s.Length <= 1 ) return avRight;
         // The left character may not equal the delimiter. For "/a/b" with a left "/", this raises
         // a DomainError.
         if( sL == s.Substring(0, 1) )
            throw new DomainError("⎕SSDEB: Left Arg is Right Arg delimiter");

         string del = s.Substring(0, 1); // 1st le4tter of RightArg is delimiter
         // Splitting what follows the delimiter keeps empty fields: "/a//b" gives "a", "", "b", so
         // the output keeps the same field count.
         string[] arr = s.Substring(1).Split(del);
         StringBuilder sb = new StringBuilder();
         foreach( string str in arr )
         {
            sb.Append(del);
            // DEB receives the left character and the field as separate Avals, and only the first
            // string of its result is appended.
            sb.Append(DEB(apl, new Aval(sL), new Aval(str)).StringValues[ 0 ]);
         }
         if( avRight.Type == DT.String )
            return new Aval(sb.ToString());
         return Aval.MakeChars(sb.ToString(), true);
      }
   }
}
