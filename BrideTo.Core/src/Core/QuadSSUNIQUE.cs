/*
 * Marks the first occurrence of each distinct field in a delimited string whose first character is
 * the delimiter; no left argument is used. The result is a Boolean vector with one element per
 * field, 1 where the field has not appeared earlier and 0 for repeats.
 */
using System;
using System.Linq;
using System.Text;
using BrideTo.Data;
//**-------------------------------------------------
// https://aplwiki.com/index.php?search=SSUNIQUE&title=Special%3ASearch
// ***********************************************************************************
//  WRE Interface Function:  SSUNIQUE
//  Static system function
// ***********************************************************************************
#pragma warning disable CA2211 //  Non-constant fields should not be visible

namespace BrideTo.Core
{
   internal partial class Quad
   {
      [DevStatus(Q.SSUNIQUE, "CodeBy: Sam", "Done", "TestBy: Sam", "CheckBy: Sam", "Need to do documentation")]
      internal static Aval SSUNIQUE(Apl apl, Aval avLeft, Aval avRight)
      {
         string s;
         switch( avRight.Type )
         {
         case DT.Char:
         case DT.Zc:
            if( avRight.Rank > 1 ) throw new RankError("⎕SSUNIQUE: Right Arg (Char/Zc): Rank > 1");
            s = avRight.GetString();
            break;
         case DT.String:
            s = avRight.GetString();
            break;
         default:
            throw new DomainError("⎕SSUNIQUE: Right Arg: Type not supported");
         }
         switch( s.Length )
         {
         case 0:
            // Empty input returns the constant MC.MCZERO. A lone delimiter is one empty field,
            // which counts as unique.
            return Aval.Const(MC.MCZERO);
         case 1:
            return new Aval(new[] { true });
         }

         string del = s.Substring(0, 1);
         var arr = s.Substring(1).Split(del).ToList();
         var ret = BrideTo.Data.BoolArray.New(arr.Count);
         for( int i = 0; i < arr.Count; i++ )
         {
            // A field is a first occurrence when IndexOf finds it at its own position: "/a/b/a"
            // gives 1 1 0, and "//" gives 1 0.
            ret[ i ] = i == arr.IndexOf(arr[ i ]);
         }
         return new Aval(ret);
      }
   }
}
