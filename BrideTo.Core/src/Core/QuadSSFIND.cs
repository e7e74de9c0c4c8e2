/*
 * Looks up each field of the right argument among the fields of the left argument. Both are
 * delimited strings, and each uses its own first character as its delimiter. The result is an
 * integer vector with one element per right field. Each element is the ⎕IO-based position of the
 * first equal left field, or 0 when there is none. When the left argument is empty and the right
 * is not, the result is a zero for each right field, counted with SSSHAPE.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using BrideTo.Data;
//**-------------------------------------------------
// https://aplwiki.com/wiki/Mixed_search
// ***********************************************************************************
//  WRE Interface Function:  SSFIND
//  Static system function
// ***********************************************************************************
#pragma warning disable CA2211 //  Non-constant fields should not be visible

namespace BrideTo.Core
{
   internal partial class Quad
   {
      [DevStatus(Q.SSFIND, "CodeBy: Sam", "Done", "TestBy: Sam", "CheckBy: Sam", "Need to do documentation")]
      internal static Aval SSFIND(Apl apl, Aval avLeft, Aval avRight)
      {
         // Convert left arg to string
         string lArg;
         switch( avLeft.Type )
         {
         case DT.Char:
         case DT.Zc:
            if( avLeft.Rank > 1 ) throw new RankError("⎕SSFIND: Left Arg (Char/Zc): Rank > 1");
            lArg = avLeft.GetString();
            break;
         case DT.String:
            if( avLeft.Rank > 0 ) throw new RankError("⎕SSFIND: Left Arg (String): Rank > 0");
            lArg = avLeft.StringValues[ 0 ];
            break;
         default:
            throw new DomainError("⎕SSFIND: Left Arg: Type not supported");
         }

         // right convert right arg to string
         string rArg;
         switch( avRight.Type )
         {
         case DT.Char:
         case DT.Zc:
            if( avRight.Rank > 1 ) throw new RankError("⎕SSFIND: Right Arg (Char/Zc): Rank > 1");
            rArg = avRight.GetString();
            break;
         case DT.String:
            rArg = avRight.GetString();
            break;
         default:
            throw new DomainError("⎕SSFIND: Right Arg: Type not supported");
         }

         // Execute the primitive
         if( lArg.Length == 0 && rArg.Length == 0 )
         {
            // With both arguments empty, the result is an empty integer vector.
            return new Aval(new int[0]);
         }
         if( lArg.Length == 0 )
         {
            // SSSHAPE counts the delimiter occurrences in the right argument, which is its field
            // count, so "/a/b" gives two zeros.
            int n = SSSHAPE(apl, null, avRight).GetInt();
            int[] iarrr = new int[ n ];
            Array.Fill(iarrr, 0);
            return new Aval(iarrr);
         }
         if( rArg.Length == 0 )
         {
            // With no right fields there is nothing to look up.
            return new Aval(new int[0]);
         }
         string del = lArg.Substring(0, 1);
         // Here rarr holds the left argument's fields and larr the right's. Because each string is
         // split on its own first character, "/a/b" and ",b" can be compared.
         var rarr = lArg.Substring(1).Split(del).ToList();
         del = rArg.Substring(0, 1);
         var larr = rArg.Substring(1).Split(del).ToList();
         List<int> ret = new List<int>();
         foreach( string str in larr )
         {
            // IndexOf finds the first match, so duplicates in the left argument report their
            // earliest position. Example with ⎕IO 1: left "/a/b/c" and right ",c,x,a" give 3 0 1.
            int n = rarr.IndexOf(str);
            ret.Add(n == -1 ? 0 : n + apl.QuadIO);
         }
         return new Aval(ret);
      }
   }
}
