/// ***********************************************************************************
///  WRE Interface Function:  SSTOMAT
///  Static system function
/// ***********************************************************************************
using System;
using System.Collections.Generic;
using BrideTo.Data;
using System.Linq;


namespace BrideTo.Core
{
   internal partial class Quad
   {
      /// <summary>
      /// Turns a delimited string, whose first character is the delimiter, into a character matrix
      /// with one row per field. The left argument is only passed on in recursive calls.
      /// </summary>
      [DevStatus(Q.SSTOMAT, "CodeBy: Sam", "Done", "TestBy: Sam", "CheckBy: Sam")]
      internal static Aval SSTOMAT(Apl apl, Aval avLeft, Aval avRight)
      {
         switch( avRight.Type )
         {
         case DT.Zc:
         case DT.Char:
         case DT.Ucs:
            // Arguments that are already matrices, or non-scalar Strings, are returned unchanged
            // rather than rejected.
            if( avRight.Rank > 1 ) return avRight;
            break;
         case DT.String:
            if( avRight.Rank > 0 ) return avRight;
            break;
         case DT.Aval:
            var av = new Aval(DT.Aval, avRight.Shape);
            for( int i = 0; i < avRight.AvalValues.Length; i++ )
            {
               // Nested arrays are converted element by element into an array of the same shape,
               // and DemoteCharToZc is then applied to the result.
               av.AvalValues[ i ] = SSTOMAT(apl, avLeft, avRight.AvalValues[ i ]);
            }
            return av.DemoteCharToZc();
         default:
            // Any other type is passed through untouched.
            return avRight;
         }

         string sr = avRight.GetString();
         switch( sr.Length )
         {
         case 0:
            // Empty input gives a 0×0 matrix, and a lone delimiter gives one row of width 0.
            return new Aval(DT.Zc, new int[] { 0, 0 });
         case 1:
            return new Aval(DT.Zc, new int[] { 1, 0 });
         }
         // Execute the primitive
         string[] arr = SplitSpan(sr.AsSpan(1), sr[ 0 ]);
         return Aval.MakeCharMat(arr, true);
      }

      /// <summary>
      /// Splits at each delimiter and keeps every empty field, including a trailing one, so n
      /// delimiters give n+1 parts: "a//b/" gives "a", "", "b", "".
      /// </summary>
      private static string[] SplitSpan(ReadOnlySpan<char> span, char delimiter)
      {
         List<string> parts = new List<string>();
         int start = 0;
         for( int i = 0; i < span.Length; i++ )
         {
            if( span[ i ] == delimiter )
            {
               parts.Add(span.Slice(start, i - start).ToString());
               start = i + 1;
            }
         }
         parts.Add(span.Slice(start).ToString());
         return parts.ToArray();
      }
   }
}
