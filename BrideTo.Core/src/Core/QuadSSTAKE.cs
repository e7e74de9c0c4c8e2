/*
 * Takes a given number of fields from a delimited string whose first character is the delimiter.
 * Positive counts take from the front and negative counts from the back. Counts larger than the
 * field count pad with empty fields. SSTAKE checks the arguments and picks the result kind,
 * SSTAKESUB1 works on the raw string, and SSTAKESUB2 locates the nth delimiter from either end;
 * SSDROP uses SSTAKESUB2 as well.
 */
using System;
using BrideTo.Data;

#pragma warning disable CA2211  //  Non-constant fields should not be visible

namespace BrideTo.Core
{
   internal partial class Quad
   {
      [DevStatus(Q.SSTAKE, "CodeBy: Sam", "Done", "TestBy: Sam", "CheckBy: Sam", "Need to do documentation")]
      internal static Aval SSTAKE(Apl apl, Aval avLeft, Aval avRight)
      {
         if( avLeft.Rank > 1 ) throw new RankError("⎕SSTAKE: Left Arg: Rank > 1");
         if( avLeft.Nelm != 1 ) throw new LengthError("⎕SSTAKE: Left Arg: #Elts must be 1");
         int lArg;
         string s;
         switch( avLeft.Type )
         {
         case DT.Int:
         case DT.Bool:
            lArg = avLeft.GetInt();
            break;
         case DT.Double: // from Execute()
            // A Double count is turned into an integer by Prim.FLOORdiT using apl.QuadCT.
            lArg = Prim.FLOORdiT(avLeft.DoubleValues[ 0 ], apl.QuadCT);
            break;
         default:
            throw new DomainError("⎕SSTAKE: Left Arg: Type not supported.");
         }

         switch( avRight.Type )
         {
         case DT.Char:
         case DT.Zc:
            if( avRight.Rank > 1 ) throw new RankError("⎕SSTAKE: Right Arg (Char/Zc): Rank > 1");
            // Taking zero fields returns the constant MC.MC0RHOC for character input and an empty
            // String for String input.
            if( lArg == 0 ) return Aval.Const(MC.MC0RHOC);
            s = avRight.GetString();

            return Aval.MakeChars(SSTAKESUB1(lArg, s), true);
         case DT.String:
            if( lArg == 0 ) return new Aval("");
            s = avRight.GetString();
            return new Aval(SSTAKESUB1(lArg, s));
         default:
            throw new DomainError("⎕SSTAKE: Right Arg: Type not supported");
         }
      }
      private static string SSTAKESUB1(int lArg, string rArg)
      {
         if( rArg.Length == 0 ) return rArg; // no fields to take
         string del = rArg.Substring(0, 1);
         int n = Math.Abs(lArg);
         // A lone delimiter is one empty field, so taking n gives n delimiters, that is, n empty
         // fields.
         if( rArg.Length == 1 ) return new string(rArg[ 0 ], n);

         if( lArg > 0 )
         {
            // Delimiter number lArg+1 is where the first unwanted field starts. For "/a/b/c" and
            // 2, it is at index 4, giving "/a/b".
            int ni = SSTAKESUB2(del[ 0 ], rArg, 1 + lArg);
            if( ni < 0 )
               return rArg + new string(del[ 0 ], lArg + ni);
            return rArg.Substring(0, ni);
         }
         else
         {
            // The |lArg|-th delimiter from the right starts the kept tail. For "/a/b/c", -2 finds
            // index 2 and gives "/b/c"; -5 pads two empty fields in front, giving "///a/b/c".
            int ni = SSTAKESUB2(del[ 0 ], rArg, lArg);
            if( ni < 0 )
               return new string(del[ 0 ], n + ni) + rArg;
            return rArg.Substring(ni);
         }
      }
      /// <summary>
      /// Returns the index of the nth occurrence of d, counting from the start when n is
      /// non-negative or the |n|-th from the end when n is negative. When there are fewer
      /// occurrences, it returns minus the number found. For "/a/b/c": n 2 gives 2, n -1 gives 4,
      /// and n 5 gives -3. With n 0 nothing matches, so the result is minus the total count.
      /// </summary>
      public static int SSTAKESUB2(char d, string s, int n)
      {
         int l = 0;
         if( n >= 0 )
         {
            for( int i = 0; i < s.Length; i++ )
            {
               if( s[ i ] == d )
               {
                  ++l;
                  if( l == n ) return i;
               }
            }
         }
         else
         {
            n = Math.Abs(n);
            for( int i = -1 + s.Length; i >= 0; i-- )
            {
               if( s[ i ] == d )
               {
                  ++l;
                  if( l == n ) return i;
               }
            }
         }
         return -l;
      }
   }
}
