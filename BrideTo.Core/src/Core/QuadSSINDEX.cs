/// ***********************************************************************************
///  WRE Interface Function:  SSINDEX
///  Static system function
/// ***********************************************************************************
//**-------------------------------------------------
// https://aplwiki.com/wiki/Mixed_index
using System;
using System.Linq;
using System.Text;

using BrideTo.Data;

#pragma warning disable CA2211 //  Non-constant fields should not be visible

namespace BrideTo.Core
{
   internal partial class Quad
   {
      /// <summary>
      /// Selects fields of the left delimited string by the indices in the right argument and joins
      /// them, each with the delimiter in front, so indices may repeat or reorder fields. The
      /// result is a String when the left argument is one, otherwise a character vector.
      /// </summary>
      [DevStatus(Q.SSINDEX, "CodeBy: Sam", "Done", "TestBy: Sam", "CheckBy: Sam", "Need to do documentation")]
      internal static Aval SSINDEX(Apl apl, Aval avLeft, Aval avRight)
      {
         string sL;
         switch( avLeft.Type )
         {
         case DT.Char:
         case DT.Zc:
            if( avLeft.Rank > 1 ) throw new RankError("⎕SSINDEX: Left Arg (Char/Zc): Rank > 1");
            sL = avLeft.GetString();
            break;
         case DT.String:
            if( avLeft.Rank > 0 ) throw new RankError("⎕SSINDEX: Left Arg (String): Rank > 0");
            sL = avLeft.StringValues[ 0 ];
            break;
         default:
            throw new DomainError("⎕SSINDEX: Left Arg: Type not supported");
         }

         // Execute the function
         int[] arrineg = avRight.AsInt();
         // An empty left argument with no indices gives an empty integer vector; with indices, it
         // raises IndexError.
         if( sL.Length == 0 && arrineg.Length == 0 ) return new Aval(new int[0]);

         if( sL.Length == 0 ) throw new IndexError("⎕SSINDEX: Right Arg");
         if( sL.Length == 1 ) throw new RankError("⎕SSINDEX: Left Arg");

         StringBuilder sb = new StringBuilder();
         string sDelim = sL.Substring(0, 1);
         // Fields are taken after the first character and split on it, keeping empty ones, so
         // "/a//c" has three fields.
         string[] arrstr = sL.Substring(1).Split(sDelim);
         if( arrstr.Length == 0 )
            return Aval.MakeChars(sDelim, true);
         foreach( int item in arrineg )
         {
            int n = item - apl.QuadIO;
            // Indices are shifted by ⎕IO and must name an existing field. Example with ⎕IO 1: left
            // "/a/bb/c" and right 3 1 give "/c/a", while an index of 4 raises IndexError.
            if( n < 0 || n > -1 + arrstr.Length ) throw new IndexError($"⎕SSINDEX: Right Arg: Element: {item} out of bounds.");

            sb.Append(sDelim);
            sb.Append(arrstr[ n ]);
         }
         // An empty index list on a non-empty left argument gives an empty string.
         string s = sb.ToString();
         if( avLeft.Type == DT.String )
            return new Aval(s);
         return Aval.MakeChars(s, true);
      }
   }
}
