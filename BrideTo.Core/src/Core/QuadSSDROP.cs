// ***********************************************************************************
//  WRE Interface Function:  SSDROP
//  Static System Function
// ***********************************************************************************
using System;
using System.Linq;
using BrideTo.Data;


namespace BrideTo.Core
{
   internal partial class Quad
   {
      /// <summary>
      /// Drops whole fields from a delimited string whose first character is the delimiter. A
      /// positive left count drops from the front and a negative one from the back. The left
      /// argument must hold exactly one number, and the result keeps the right argument's kind.
      /// </summary>
      [DevStatus(Q.SSDROP, "CodeBy: Sam", "Done", "TestBy: Sam", "CheckBy: Sam", "Need to do documentation")]
      internal static Aval SSDROP(Apl apl, Aval avLeft, Aval avRight)
      {
         if( avLeft.Rank > 1 ) throw new RankError("⎕SSDROP: Left Arg: Rank > 1");
         if( avLeft.Nelm != 1 ) throw new LengthError("⎕SSDROP: Left Arg: #Elts must be 1");
         int lArg;
         string s;
         switch( avLeft.Type )
         {
         case DT.Int:
         case DT.Bool:
            lArg = avLeft.GetInt();
            break;
         case DT.Double: // from Execute()
            // A Double count is turned into an integer by Prim.FLOORdiT using the comparison
            // tolerance apl.QuadCT.
            lArg = Prim.FLOORdiT(avLeft.DoubleValues[ 0 ], apl.QuadCT);
            break;
         default:
            throw new DomainError("⎕SSDROP: Left Arg: Type not supported.");
         }
         // Dropping zero fields leaves the right argument as it is.
         if( lArg == 0 ) return avRight;
         switch( avRight.Type )
         {
         case DT.Char:
         case DT.Zc:
            if( avRight.Rank > 1 ) throw new RankError("⎕SSDROP: Right Arg (Char/Zc): Rank > 1");
            s = avRight.GetString();
            string rval = SSDROPSUB1(lArg, s);
            return Aval.MakeChars(rval, true);
         case DT.String:
            s = avRight.GetString();
            return new Aval(SSDROPSUB1(lArg, s));
         default:
            throw new DomainError("⎕SSDROP: Right Arg: Type not supported");
         }
      }

      /// <summary>
      /// Finds a delimiter with SSTAKESUB2 and cuts the raw string there, so each kept field keeps
      /// its leading delimiter.
      /// </summary>
      private static string SSDROPSUB1(int lArg, string rArg)
      {
         if( rArg.Length == 0 ) return rArg; // no fields to drop
         string del = rArg.Substring(0, 1);
         int n = Math.Abs(lArg);
         if( rArg.Length == 1 ) return new string(rArg[ 0 ], n);

         if( lArg > 0 )
         {
            // The first kept field starts at delimiter number lArg+1. For "/a/b/c" and 1, that is
            // index 2, giving "/b/c". If there are too few delimiters, every field is dropped.
            int ni = SSTAKESUB2(del[ 0 ], rArg, 1 + lArg);
            if( ni < 0 )
               return "";
            return rArg.Substring(ni);
         }
         else
         {
            // Counting |lArg| delimiters from the right marks where the dropped tail begins. For
            // "/a/b/c" and -1, the last '/' is at 4, leaving "/a/b"; -4 finds none and gives "".
            int ni = SSTAKESUB2(del[ 0 ], rArg, lArg);
            if( ni < 0 )
               return "";
            return rArg.Substring(0, ni);
         }
      }
   }
}
