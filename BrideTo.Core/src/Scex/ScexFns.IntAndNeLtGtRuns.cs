/*
 * Each routine here walks an int left operand backward and a right operand of bool, int or double,
 * compares paired elements with not-equal, less-than or greater-than, and folds each run of
 * comparisons with a non-short-circuit and into one bool stored in the result. Cursors and strides
 * come from the three ScexFcs descriptors held in ScexState, while pcount2, pcount1 and pcount0
 * give the outer count, the middle count and the run length. The routines differ mainly in how the
 * right cursor moves inside a run: held still, stepped back by one, or stepped forward by its inc1
 * plus one. Cursors are written back into the descriptors only after all loops finish, and
 * apl.DATTN() is polled after each stored result; an early return leaves the descriptors
 * unchanged. The double variants compare through Num.qctcomp with apl.QuadCT.
 */
using BrideTo.Core;
using BrideTo.Data;

namespace BrideTo.Scex {
public partial class ScexFns {

///////////////////////////////////////////
internal static void ScexFn674 (Core.Scex.ScexState state) {
 // Left ints against right bools under not-equal: a stored result is true only when every pair in
 // its run differs. Both the right and result cursors stride by their own inc1 plus one.
 Core.Apl apl = state.Apl;
 Core.ScexFcs lfcs = state.lfcs ;
 Core.ScexFcs rfcs = state.rfcs ;
 Core.ScexFcs zfcs = state.zfcs ;
 int              px =lfcs.px;
 int              py =rfcs.px;
 int              pz =zfcs.px;
 // Right stride inside a run; with rfcs.inc1 = 2 the reads land at py, py+3, py+6.
 int              inc2 =rfcs.inc1+1;
 // Result stride between stored bools; the left cursor never uses a stride inside a run and always
 // steps back by one.
 int              inc5 =zfcs.inc1+1;
 int              inc3 =rfcs.inc2;
 int              inc6 =zfcs.inc2;
 // The left cursor gets an extra jump only once per outer pass, by lfcs.inc3.
 int              inc1 =lfcs.inc3;
 int              inc4 =rfcs.inc3;
 int[]            li =lfcs.i;
 BoolArray       rb =rfcs.b;
 BoolArray       zb =zfcs.b;
 int                 i2;
 bool              t1;
 int                 i1;
 bool              b;
 bool              b1;
 int                 cnt;
 int                 cnt1;
 // A ref into the state, so each assignment below is seen through state.ipfnR: it is true around
 // each comparison and false by the time a result is stored.
 ref bool               ipfnR =ref state.ipfnR;
 for (cnt1=state.pcount2;cnt1>0;cnt1--) {
   for (cnt=state.pcount1;cnt>0;cnt--) {
     // The first pair seeds t1, so a run covers one more pair than the do loop handles.
     i2 =li[px];
     px--;
     i1 =Prim.ToInt( rb[py]);
     py+=inc2;
     ipfnR=true;
     t1 =!(i2==i1);
     int pcount0 =state.pcount0;
     // A do loop runs at least once: pcount0 of 1, 0 or below all give two pairs per run, while
     // pcount0 = 3 gives four pairs, reading px 9 down to 6 and leaving px at 5.
     do {
       i2 =li[px];
       px--;
       i1 =Prim.ToInt( rb[py]);
       py+=inc2;
       ipfnR=true;
       b =!(i2==i1);
       b1 =t1;
       ipfnR=false;
       // Non-short-circuit and: once t1 is false it stays false, but every remaining pair is still
       // read, so the cursors advance by the same amount for every run.
       t1 =b & b1;
     } while (--pcount0 >0);
     // The result is stored before the DATTN check, so an early return still keeps this run's bool
     // but skips the write-back of px, py and pz at the end.
     zb[pz]=t1;
     pz+=inc5;
     if (apl.DATTN() ) return;
     // Extra right advance after each run, added on top of the in-run strides.
     py+=inc3;
   }
   // End of a middle pass: each cursor gets its own descriptor jump before the next pass.
   px+=inc1;
   py+=inc4;
   pz+=inc6;
 }
 // Reached only on normal completion, so the descriptors then hold the positions just past the
 // last element consumed.
 lfcs.px =px;
 rfcs.px =py;
 zfcs.px =pz;
}
///////////////////////////////////////////
internal static void ScexFn675 (Core.Scex.ScexState state) {
 // Int against int under not-equal with the right cursor held inside a run, so ri[py] is compared
 // with every left element of the run; results are written backward one slot at a time.
 Core.Apl apl = state.Apl;
 Core.ScexFcs lfcs = state.lfcs ;
 Core.ScexFcs rfcs = state.rfcs ;
 Core.ScexFcs zfcs = state.zfcs ;
 int              px =lfcs.px;
 int              py =rfcs.px;
 int              pz =zfcs.px;
 int              inc3 =rfcs.inc2;
 int              inc6 =zfcs.inc2;
 int              inc1 =lfcs.inc3;
 int              inc4 =rfcs.inc3;
 int[]            li =lfcs.i;
 int[]            ri =rfcs.i;
 BoolArray       zb =zfcs.b;
 int                 i2;
 int               i0;
 bool              t1;
 bool              b;
 bool              b1;
 int                 cnt;
 int                 cnt1;
 ref bool               ipfnR =ref state.ipfnR;
 for (cnt1=state.pcount2;cnt1>0;cnt1--) {
   for (cnt=state.pcount1;cnt>0;cnt--) {
     i2 =li[px];
     px--;
     // py is not advanced here; only inc3 after the run and inc4 after the middle pass move it.
     i0 =ri[py];
     ipfnR=true;
     t1 =!(i2==i0);
     int pcount0 =state.pcount0;
     do {
       i2 =li[px];
       px--;
       i0 =ri[py];
       ipfnR=true;
       b =!(i2==i0);
       b1 =t1;
       ipfnR=false;
       t1 =b & b1;
     } while (--pcount0 >0);
     zb[pz]=t1;
     // Results fill downward: with pcount1 = 2 a middle pass writes pz and pz-1 before inc6 is
     // added.
     pz--;
     if (apl.DATTN() ) return;
     py+=inc3;
   }
   px+=inc1;
   py+=inc4;
   pz+=inc6;
 }
 lfcs.px =px;
 rfcs.px =py;
 zfcs.px =pz;
}
///////////////////////////////////////////
internal static void ScexFn676 (Core.Scex.ScexState state) {
 // Both operands walk backward in lockstep, so li[px-k] meets ri[py-k]; with pcount0 = 2 and px =
 // py = 7 the pairs are (7,7), (6,6), (5,5), and the result is true only if all three pairs
 // differ.
 Core.Apl apl = state.Apl;
 Core.ScexFcs lfcs = state.lfcs ;
 Core.ScexFcs rfcs = state.rfcs ;
 Core.ScexFcs zfcs = state.zfcs ;
 int              px =lfcs.px;
 int              py =rfcs.px;
 int              pz =zfcs.px;
 int              inc3 =rfcs.inc2;
 int              inc6 =zfcs.inc2;
 int              inc1 =lfcs.inc3;
 int              inc4 =rfcs.inc3;
 int[]            li =lfcs.i;
 int[]            ri =rfcs.i;
 BoolArray       zb =zfcs.b;
 int                 i2;
 int               i0;
 int               cnt0;
 int               cnt;
 int               cnt2;
 ref bool               ipfnR =ref state.ipfnR;
 for (cnt2=state.pcount2;cnt2>0;cnt2--) {
   for (cnt=state.pcount1;cnt>0;cnt--) {
     i2 =li[px];
     px--;
     i0 =ri[py];
     py--;
     ipfnR=true;
     bool t1 =!(i2==i0);
     cnt0 =state.pcount0;
     do {
       i2 =li[px];
       px--;
       i0 =ri[py];
       py--;
       ipfnR=true;
       bool b =!(i2==i0);
       bool b1 =t1;
       ipfnR=false;
       t1 =b & b1;
     } while (--cnt0 >0);
     zb[pz]=t1;
     pz--;
     if (apl.DATTN() ) return;
     // inc3 is applied after a backward run too; with inc3 = 0 the next run starts just below the
     // elements this run consumed.
     py+=inc3;
   }
   px+=inc1;
   py+=inc4;
   pz+=inc6;
 }
 lfcs.px =px;
 rfcs.px =py;
 zfcs.px =pz;
}
///////////////////////////////////////////
internal static void ScexFn677 (Core.Scex.ScexState state) {
 // Like ScexFn674, but the right operand is already int, so no conversion precedes the not-equal
 // test.
 Core.Apl apl = state.Apl;
 Core.ScexFcs lfcs = state.lfcs ;
 Core.ScexFcs rfcs = state.rfcs ;
 Core.ScexFcs zfcs = state.zfcs ;
 int              px =lfcs.px;
 int              py =rfcs.px;
 int              pz =zfcs.px;
 int              inc2 =rfcs.inc1+1;
 int              inc5 =zfcs.inc1+1;
 int              inc3 =rfcs.inc2;
 int              inc6 =zfcs.inc2;
 int              inc1 =lfcs.inc3;
 int              inc4 =rfcs.inc3;
 int[]            li =lfcs.i;
 int[]            ri =rfcs.i;
 BoolArray       zb =zfcs.b;
 int                 i2;
 bool              t1;
 int                 i1;
 bool              b;
 bool              b1;
 int                 cnt;
 int                 cnt1;
 ref bool               ipfnR =ref state.ipfnR;
 for (cnt1=state.pcount2;cnt1>0;cnt1--) {
   for (cnt=state.pcount1;cnt>0;cnt--) {
     i2 =li[px];
     px--;
     i1 =ri[py];
     // inc2 is rfcs.inc1 plus one, so rfcs.inc1 = 0 makes this a unit forward step while the left
     // cursor moves backward.
     py+=inc2;
     ipfnR=true;
     t1 =!(i2==i1);
     int pcount0 =state.pcount0;
     do {
       i2 =li[px];
       px--;
       i1 =ri[py];
       py+=inc2;
       ipfnR=true;
       b =!(i2==i1);
       b1 =t1;
       ipfnR=false;
       t1 =b & b1;
     } while (--pcount0 >0);
     zb[pz]=t1;
     pz+=inc5;
     if (apl.DATTN() ) return;
     py+=inc3;
   }
   px+=inc1;
   py+=inc4;
   pz+=inc6;
 }
 lfcs.px =px;
 rfcs.px =py;
 zfcs.px =pz;
}
///////////////////////////////////////////
internal static void ScexFn678 (Core.Scex.ScexState state) {
 Core.Apl apl = state.Apl;
 // Read once into a local; every comparison in this call uses the same value.
 double        ct=apl.QuadCT;
 Core.ScexFcs lfcs = state.lfcs ;
 Core.ScexFcs rfcs = state.rfcs ;
 Core.ScexFcs zfcs = state.zfcs ;
 int              px =lfcs.px;
 int              py =rfcs.px;
 int              pz =zfcs.px;
 int              inc3 =rfcs.inc2;
 int              inc6 =zfcs.inc2;
 int              inc1 =lfcs.inc3;
 int              inc4 =rfcs.inc3;
 int[]            li =lfcs.i;
 double[]            rd =rfcs.d;
 BoolArray       zb =zfcs.b;
 double                 d2;
 double               d0;
 bool              t1;
 bool              b;
 bool              b1;
 int                 cnt;
 int                 cnt1;
 ref bool               ipfnR =ref state.ipfnR;
 for (cnt1=state.pcount2;cnt1>0;cnt1--) {
   for (cnt=state.pcount1;cnt>0;cnt--) {
     d2 =Prim.ToDouble( li[px]);
     px--;
     // Right cursor held, so one double serves the whole run.
     d0 =rd[py];
     ipfnR=true;
     t1 =Num.qctcomp( d2, d0,  ct)!=0;
     int pcount0 =state.pcount0;
     do {
       d2 =Prim.ToDouble( li[px]);
       px--;
       d0 =rd[py];
       ipfnR=true;
       b =Num.qctcomp( d2, d0,  ct)!=0;
       b1 =t1;
       ipfnR=false;
       t1 =b & b1;
     } while (--pcount0 >0);
     zb[pz]=t1;
     pz--;
     if (apl.DATTN() ) return;
     py+=inc3;
   }
   px+=inc1;
   py+=inc4;
   pz+=inc6;
 }
 lfcs.px =px;
 rfcs.px =py;
 zfcs.px =pz;
}
///////////////////////////////////////////
internal static void ScexFn679 (Core.Scex.ScexState state) {
 // Double not-equal with both cursors stepping back by one per pair and results written backward.
 Core.Apl apl = state.Apl;
 double        ct=apl.QuadCT;
 Core.ScexFcs lfcs = state.lfcs ;
 Core.ScexFcs rfcs = state.rfcs ;
 Core.ScexFcs zfcs = state.zfcs ;
 int              px =lfcs.px;
 int              py =rfcs.px;
 int              pz =zfcs.px;
 int              inc3 =rfcs.inc2;
 int              inc6 =zfcs.inc2;
 int              inc1 =lfcs.inc3;
 int              inc4 =rfcs.inc3;
 int[]            li =lfcs.i;
 double[]            rd =rfcs.d;
 BoolArray       zb =zfcs.b;
 double                 d2;
 double               d0;
 bool              t1;
 bool              b;
 bool              b1;
 int                 cnt;
 int                 cnt1;
 ref bool               ipfnR =ref state.ipfnR;
 for (cnt1=state.pcount2;cnt1>0;cnt1--) {
   for (cnt=state.pcount1;cnt>0;cnt--) {
     d2 =Prim.ToDouble( li[px]);
     px--;
     d0 =rd[py];
     py--;
     ipfnR=true;
     // Zero from qctcomp makes this pair false, and through the and makes the whole run false.
     t1 =Num.qctcomp( d2, d0,  ct)!=0;
     int pcount0 =state.pcount0;
     do {
       d2 =Prim.ToDouble( li[px]);
       px--;
       d0 =rd[py];
       py--;
       ipfnR=true;
       b =Num.qctcomp( d2, d0,  ct)!=0;
       b1 =t1;
       ipfnR=false;
       t1 =b & b1;
     } while (--pcount0 >0);
     zb[pz]=t1;
     pz--;
     if (apl.DATTN() ) return;
     py+=inc3;
   }
   px+=inc1;
   py+=inc4;
   pz+=inc6;
 }
 lfcs.px =px;
 rfcs.px =py;
 zfcs.px =pz;
}
///////////////////////////////////////////
internal static void ScexFn680 (Core.Scex.ScexState state) {
 // Double not-equal with strided right reads and strided result writes, each stride being its
 // descriptor's inc1 plus one.
 Core.Apl apl = state.Apl;
 double        ct=apl.QuadCT;
 Core.ScexFcs lfcs = state.lfcs ;
 Core.ScexFcs rfcs = state.rfcs ;
 Core.ScexFcs zfcs = state.zfcs ;
 int              px =lfcs.px;
 int              py =rfcs.px;
 int              pz =zfcs.px;
 int              inc2 =rfcs.inc1+1;
 int              inc5 =zfcs.inc1+1;
 int              inc3 =rfcs.inc2;
 int              inc6 =zfcs.inc2;
 int              inc1 =lfcs.inc3;
 int              inc4 =rfcs.inc3;
 int[]            li =lfcs.i;
 double[]            rd =rfcs.d;
 BoolArray       zb =zfcs.b;
 double                 d2;
 double               d0;
 bool              t1;
 bool              b;
 bool              b1;
 int                 cnt;
 int                 cnt1;
 ref bool               ipfnR =ref state.ipfnR;
 for (cnt1=state.pcount2;cnt1>0;cnt1--) {
   for (cnt=state.pcount1;cnt>0;cnt--) {
     d2 =Prim.ToDouble( li[px]);
     px--;
     d0 =rd[py];
     py+=inc2;
     ipfnR=true;
     t1 =Num.qctcomp( d2, d0,  ct)!=0;
     int pcount0 =state.pcount0;
     do {
       d2 =Prim.ToDouble( li[px]);
       px--;
       d0 =rd[py];
       py+=inc2;
       ipfnR=true;
       b =Num.qctcomp( d2, d0,  ct)!=0;
       b1 =t1;
       ipfnR=false;
       t1 =b & b1;
     } while (--pcount0 >0);
     zb[pz]=t1;
     // The result stride applies after each run, so with zfcs.inc1 = 1 successive results land two
     // slots apart.
     pz+=inc5;
     if (apl.DATTN() ) return;
     py+=inc3;
   }
   px+=inc1;
   py+=inc4;
   pz+=inc6;
 }
 lfcs.px =px;
 rfcs.px =py;
 zfcs.px =pz;
}
///////////////////////////////////////////
internal static void ScexFn681 (Core.Scex.ScexState state) {
 // Less-than: a result is true only when every left int in the run is below the single held right
 // bool, taken as an int through Prim.ToInt.
 Core.Apl apl = state.Apl;
 Core.ScexFcs lfcs = state.lfcs ;
 Core.ScexFcs rfcs = state.rfcs ;
 Core.ScexFcs zfcs = state.zfcs ;
 int              px =lfcs.px;
 int              py =rfcs.px;
 int              pz =zfcs.px;
 int              inc3 =rfcs.inc2;
 int              inc6 =zfcs.inc2;
 int              inc1 =lfcs.inc3;
 int              inc4 =rfcs.inc3;
 int[]            li =lfcs.i;
 BoolArray       rb =rfcs.b;
 BoolArray       zb =zfcs.b;
 int                 i2;
 int               i0;
 bool              t1;
 bool              b;
 bool              b1;
 int                 cnt;
 int                 cnt1;
 ref bool               ipfnR =ref state.ipfnR;
 for (cnt1=state.pcount2;cnt1>0;cnt1--) {
   for (cnt=state.pcount1;cnt>0;cnt--) {
     i2 =li[px];
     px--;
     i0 =Prim.ToInt( rb[py]);
     ipfnR=true;
     // Strict comparison, so a pair of equal values makes the whole run false.
     t1 =i2<i0;
     int pcount0 =state.pcount0;
     do {
       i2 =li[px];
       px--;
       i0 =Prim.ToInt( rb[py]);
       ipfnR=true;
       b =i2<i0;
       b1 =t1;
       ipfnR=false;
       t1 =b & b1;
     } while (--pcount0 >0);
     zb[pz]=t1;
     pz--;
     if (apl.DATTN() ) return;
     py+=inc3;
   }
   px+=inc1;
   py+=inc4;
   pz+=inc6;
 }
 lfcs.px =px;
 rfcs.px =py;
 zfcs.px =pz;
}
///////////////////////////////////////////
internal static void ScexFn682 (Core.Scex.ScexState state) {
 // Less-than over backward pairs of left int and right bool, both cursors dropping by one per
 // pair.
 Core.Apl apl = state.Apl;
 Core.ScexFcs lfcs = state.lfcs ;
 Core.ScexFcs rfcs = state.rfcs ;
 Core.ScexFcs zfcs = state.zfcs ;
 int              px =lfcs.px;
 int              py =rfcs.px;
 int              pz =zfcs.px;
 int              inc3 =rfcs.inc2;
 int              inc6 =zfcs.inc2;
 int              inc1 =lfcs.inc3;
 int              inc4 =rfcs.inc3;
 int[]            li =lfcs.i;
 BoolArray       rb =rfcs.b;
 BoolArray       zb =zfcs.b;
 int                 i2;
 int               i0;
 bool              t1;
 bool              b;
 bool              b1;
 int                 cnt;
 int                 cnt1;
 ref bool               ipfnR =ref state.ipfnR;
 for (cnt1=state.pcount2;cnt1>0;cnt1--) {
   for (cnt=state.pcount1;cnt>0;cnt--) {
     i2 =li[px];
     px--;
     i0 =Prim.ToInt( rb[py]);
     py--;
     ipfnR=true;
     t1 =i2<i0;
     int pcount0 =state.pcount0;
     do {
       i2 =li[px];
       px--;
       i0 =Prim.ToInt( rb[py]);
       py--;
       ipfnR=true;
       b =i2<i0;
       b1 =t1;
       ipfnR=false;
       t1 =b & b1;
     } while (--pcount0 >0);
     zb[pz]=t1;
     pz--;
     if (apl.DATTN() ) return;
     py+=inc3;
   }
   px+=inc1;
   py+=inc4;
   pz+=inc6;
 }
 lfcs.px =px;
 rfcs.px =py;
 zfcs.px =pz;
}
///////////////////////////////////////////
internal static void ScexFn683 (Core.Scex.ScexState state) {
 // Less-than with right bools read at stride rfcs.inc1 plus one and results stored at stride
 // zfcs.inc1 plus one rather than stepping back.
 Core.Apl apl = state.Apl;
 Core.ScexFcs lfcs = state.lfcs ;
 Core.ScexFcs rfcs = state.rfcs ;
 Core.ScexFcs zfcs = state.zfcs ;
 int              px =lfcs.px;
 int              py =rfcs.px;
 int              pz =zfcs.px;
 int              inc2 =rfcs.inc1+1;
 int              inc5 =zfcs.inc1+1;
 int              inc3 =rfcs.inc2;
 int              inc6 =zfcs.inc2;
 int              inc1 =lfcs.inc3;
 int              inc4 =rfcs.inc3;
 int[]            li =lfcs.i;
 BoolArray       rb =rfcs.b;
 BoolArray       zb =zfcs.b;
 int                 i2;
 bool              t1;
 int                 i0;
 bool              b;
 bool              b1;
 int                 cnt;
 int                 cnt1;
 ref bool               ipfnR =ref state.ipfnR;
 for (cnt1=state.pcount2;cnt1>0;cnt1--) {
   for (cnt=state.pcount1;cnt>0;cnt--) {
     i2 =li[px];
     px--;
     i0 =Prim.ToInt( rb[py]);
     py+=inc2;
     ipfnR=true;
     t1 =i2<i0;
     int pcount0 =state.pcount0;
     do {
       i2 =li[px];
       px--;
       i0 =Prim.ToInt( rb[py]);
       py+=inc2;
       ipfnR=true;
       b =i2<i0;
       b1 =t1;
       ipfnR=false;
       t1 =b & b1;
     } while (--pcount0 >0);
     zb[pz]=t1;
     pz+=inc5;
     if (apl.DATTN() ) return;
     py+=inc3;
   }
   px+=inc1;
   py+=inc4;
   pz+=inc6;
 }
 lfcs.px =px;
 rfcs.px =py;
 zfcs.px =pz;
}
///////////////////////////////////////////
internal static void ScexFn684 (Core.Scex.ScexState state) {
 // Int-int less-than against one held right element; for example, left 1, 2, 3 against right 4
 // gives true, but a 4 anywhere in the left run gives false.
 Core.Apl apl = state.Apl;
 Core.ScexFcs lfcs = state.lfcs ;
 Core.ScexFcs rfcs = state.rfcs ;
 Core.ScexFcs zfcs = state.zfcs ;
 int              px =lfcs.px;
 int              py =rfcs.px;
 int              pz =zfcs.px;
 int              inc3 =rfcs.inc2;
 int              inc6 =zfcs.inc2;
 int              inc1 =lfcs.inc3;
 int              inc4 =rfcs.inc3;
 int[]            li =lfcs.i;
 int[]            ri =rfcs.i;
 BoolArray       zb =zfcs.b;
 int                 i2;
 int               i0;
 bool              t1;
 bool              b;
 bool              b1;
 int                 cnt;
 int                 cnt1;
 ref bool               ipfnR =ref state.ipfnR;
 for (cnt1=state.pcount2;cnt1>0;cnt1--) {
   for (cnt=state.pcount1;cnt>0;cnt--) {
     i2 =li[px];
     px--;
     i0 =ri[py];
     ipfnR=true;
     t1 =i2<i0;
     int pcount0 =state.pcount0;
     do {
       i2 =li[px];
       px--;
       i0 =ri[py];
       ipfnR=true;
       b =i2<i0;
       b1 =t1;
       ipfnR=false;
       t1 =b & b1;
     } while (--pcount0 >0);
     zb[pz]=t1;
     pz--;
     if (apl.DATTN() ) return;
     py+=inc3;
   }
   px+=inc1;
   py+=inc4;
   pz+=inc6;
 }
 lfcs.px =px;
 rfcs.px =py;
 zfcs.px =pz;
}
///////////////////////////////////////////
internal static void ScexFn685 (Core.Scex.ScexState state) {
 // Int-int less-than with both cursors moving back together.
 Core.Apl apl = state.Apl;
 Core.ScexFcs lfcs = state.lfcs ;
 Core.ScexFcs rfcs = state.rfcs ;
 Core.ScexFcs zfcs = state.zfcs ;
 int              px =lfcs.px;
 int              py =rfcs.px;
 int              pz =zfcs.px;
 int              inc3 =rfcs.inc2;
 int              inc6 =zfcs.inc2;
 int              inc1 =lfcs.inc3;
 int              inc4 =rfcs.inc3;
 int[]            li =lfcs.i;
 int[]            ri =rfcs.i;
 BoolArray       zb =zfcs.b;
 int                 i2;
 int               i0;
 bool              t1;
 bool              b;
 bool              b1;
 int                 cnt;
 int                 cnt1;
 ref bool               ipfnR =ref state.ipfnR;
 for (cnt1=state.pcount2;cnt1>0;cnt1--) {
   for (cnt=state.pcount1;cnt>0;cnt--) {
     i2 =li[px];
     px--;
     // Both cursors step back here, so runs consume matching spans of left and right.
     i0 =ri[py];
     py--;
     ipfnR=true;
     t1 =i2<i0;
     int pcount0 =state.pcount0;
     do {
       i2 =li[px];
       px--;
       i0 =ri[py];
       py--;
       ipfnR=true;
       b =i2<i0;
       b1 =t1;
       ipfnR=false;
       t1 =b & b1;
     } while (--pcount0 >0);
     zb[pz]=t1;
     pz--;
     if (apl.DATTN() ) return;
     py+=inc3;
   }
   px+=inc1;
   py+=inc4;
   pz+=inc6;
 }
 lfcs.px =px;
 rfcs.px =py;
 zfcs.px =pz;
}
///////////////////////////////////////////
internal static void ScexFn686 (Core.Scex.ScexState state) {
 // Int-int less-than with strided right reads and strided result writes.
 Core.Apl apl = state.Apl;
 Core.ScexFcs lfcs = state.lfcs ;
 Core.ScexFcs rfcs = state.rfcs ;
 Core.ScexFcs zfcs = state.zfcs ;
 int              px =lfcs.px;
 int              py =rfcs.px;
 int              pz =zfcs.px;
 int              inc2 =rfcs.inc1+1;
 int              inc5 =zfcs.inc1+1;
 int              inc3 =rfcs.inc2;
 int              inc6 =zfcs.inc2;
 int              inc1 =lfcs.inc3;
 int              inc4 =rfcs.inc3;
 int[]            li =lfcs.i;
 int[]            ri =rfcs.i;
 BoolArray       zb =zfcs.b;
 int                 i2;
 int               i0;
 bool              t1;
 bool              b;
 bool              b1;
 int                 cnt;
 int                 cnt1;
 ref bool               ipfnR =ref state.ipfnR;
 for (cnt1=state.pcount2;cnt1>0;cnt1--) {
   for (cnt=state.pcount1;cnt>0;cnt--) {
     i2 =li[px];
     px--;
     i0 =ri[py];
     py+=inc2;
     ipfnR=true;
     t1 =i2<i0;
     int pcount0 =state.pcount0;
     do {
       i2 =li[px];
       px--;
       i0 =ri[py];
       py+=inc2;
       ipfnR=true;
       b =i2<i0;
       b1 =t1;
       ipfnR=false;
       t1 =b & b1;
     } while (--pcount0 >0);
     zb[pz]=t1;
     pz+=inc5;
     if (apl.DATTN() ) return;
     py+=inc3;
   }
   px+=inc1;
   py+=inc4;
   pz+=inc6;
 }
 lfcs.px =px;
 rfcs.px =py;
 zfcs.px =pz;
}
///////////////////////////////////////////
internal static void ScexFn687 (Core.Scex.ScexState state) {
 // Less-than through the sign of Num.qctcomp: a negative value means the widened left is below the
 // right double, and zero or positive makes the run false.
 Core.Apl apl = state.Apl;
 double        ct=apl.QuadCT;
 Core.ScexFcs lfcs = state.lfcs ;
 Core.ScexFcs rfcs = state.rfcs ;
 Core.ScexFcs zfcs = state.zfcs ;
 int              px =lfcs.px;
 int              py =rfcs.px;
 int              pz =zfcs.px;
 int              inc3 =rfcs.inc2;
 int              inc6 =zfcs.inc2;
 int              inc1 =lfcs.inc3;
 int              inc4 =rfcs.inc3;
 int[]            li =lfcs.i;
 double[]            rd =rfcs.d;
 BoolArray       zb =zfcs.b;
 double                 d2;
 double               d0;
 bool              t1;
 bool              b;
 bool              b1;
 int                 cnt;
 int                 cnt1;
 ref bool               ipfnR =ref state.ipfnR;
 for (cnt1=state.pcount2;cnt1>0;cnt1--) {
   for (cnt=state.pcount1;cnt>0;cnt--) {
     // Widening to double lets the int be passed to qctcomp alongside the double right element.
     d2 =Prim.ToDouble( li[px]);
     px--;
     d0 =rd[py];
     ipfnR=true;
     t1 =Num.qctcomp( d2, d0,  ct)<0;
     int pcount0 =state.pcount0;
     do {
       d2 =Prim.ToDouble( li[px]);
       px--;
       d0 =rd[py];
       ipfnR=true;
       b =Num.qctcomp( d2, d0,  ct)<0;
       b1 =t1;
       ipfnR=false;
       t1 =b & b1;
     } while (--pcount0 >0);
     zb[pz]=t1;
     pz--;
     if (apl.DATTN() ) return;
     py+=inc3;
   }
   px+=inc1;
   py+=inc4;
   pz+=inc6;
 }
 lfcs.px =px;
 rfcs.px =py;
 zfcs.px =pz;
}
///////////////////////////////////////////
internal static void ScexFn688 (Core.Scex.ScexState state) {
 // Double less-than with both cursors stepping back by one per pair and results written backward.
 Core.Apl apl = state.Apl;
 double        ct=apl.QuadCT;
 Core.ScexFcs lfcs = state.lfcs ;
 Core.ScexFcs rfcs = state.rfcs ;
 Core.ScexFcs zfcs = state.zfcs ;
 int              px =lfcs.px;
 int              py =rfcs.px;
 int              pz =zfcs.px;
 int              inc3 =rfcs.inc2;
 int              inc6 =zfcs.inc2;
 int              inc1 =lfcs.inc3;
 int              inc4 =rfcs.inc3;
 int[]            li =lfcs.i;
 double[]            rd =rfcs.d;
 BoolArray       zb =zfcs.b;
 double                 d2;
 double               d0;
 bool              t1;
 bool              b;
 bool              b1;
 int                 cnt;
 int                 cnt1;
 ref bool               ipfnR =ref state.ipfnR;
 for (cnt1=state.pcount2;cnt1>0;cnt1--) {
   for (cnt=state.pcount1;cnt>0;cnt--) {
     d2 =Prim.ToDouble( li[px]);
     px--;
     d0 =rd[py];
     py--;
     ipfnR=true;
     t1 =Num.qctcomp( d2, d0,  ct)<0;
     int pcount0 =state.pcount0;
     do {
       d2 =Prim.ToDouble( li[px]);
       px--;
       d0 =rd[py];
       py--;
       ipfnR=true;
       b =Num.qctcomp( d2, d0,  ct)<0;
       b1 =t1;
       ipfnR=false;
       t1 =b & b1;
     } while (--pcount0 >0);
     zb[pz]=t1;
     pz--;
     if (apl.DATTN() ) return;
     py+=inc3;
   }
   px+=inc1;
   py+=inc4;
   pz+=inc6;
 }
 lfcs.px =px;
 rfcs.px =py;
 zfcs.px =pz;
}
///////////////////////////////////////////
internal static void ScexFn689 (Core.Scex.ScexState state) {
 // Double less-than with the right cursor striding forward by rfcs.inc1 plus one while the left
 // steps back.
 Core.Apl apl = state.Apl;
 double        ct=apl.QuadCT;
 Core.ScexFcs lfcs = state.lfcs ;
 Core.ScexFcs rfcs = state.rfcs ;
 Core.ScexFcs zfcs = state.zfcs ;
 int              px =lfcs.px;
 int              py =rfcs.px;
 int              pz =zfcs.px;
 int              inc2 =rfcs.inc1+1;
 int              inc5 =zfcs.inc1+1;
 int              inc3 =rfcs.inc2;
 int              inc6 =zfcs.inc2;
 int              inc1 =lfcs.inc3;
 int              inc4 =rfcs.inc3;
 int[]            li =lfcs.i;
 double[]            rd =rfcs.d;
 BoolArray       zb =zfcs.b;
 double                 d2;
 double               d0;
 bool              t1;
 bool              b;
 bool              b1;
 int                 cnt;
 int                 cnt1;
 ref bool               ipfnR =ref state.ipfnR;
 for (cnt1=state.pcount2;cnt1>0;cnt1--) {
   for (cnt=state.pcount1;cnt>0;cnt--) {
     d2 =Prim.ToDouble( li[px]);
     px--;
     d0 =rd[py];
     py+=inc2;
     ipfnR=true;
     t1 =Num.qctcomp( d2, d0,  ct)<0;
     int pcount0 =state.pcount0;
     do {
       d2 =Prim.ToDouble( li[px]);
       px--;
       d0 =rd[py];
       py+=inc2;
       ipfnR=true;
       b =Num.qctcomp( d2, d0,  ct)<0;
       b1 =t1;
       ipfnR=false;
       t1 =b & b1;
     } while (--pcount0 >0);
     zb[pz]=t1;
     pz+=inc5;
     // Polled once per result, not per pair, so a run always finishes before an early return.
     if (apl.DATTN() ) return;
     py+=inc3;
   }
   px+=inc1;
   py+=inc4;
   pz+=inc6;
 }
 lfcs.px =px;
 rfcs.px =py;
 zfcs.px =pz;
}
///////////////////////////////////////////
internal static void ScexFn690 (Core.Scex.ScexState state) {
 // Greater-than of left ints against one held right bool converted by Prim.ToInt; a run is true
 // only when each left int exceeds that value.
 Core.Apl apl = state.Apl;
 Core.ScexFcs lfcs = state.lfcs ;
 Core.ScexFcs rfcs = state.rfcs ;
 Core.ScexFcs zfcs = state.zfcs ;
 int              px =lfcs.px;
 int              py =rfcs.px;
 int              pz =zfcs.px;
 int              inc3 =rfcs.inc2;
 int              inc6 =zfcs.inc2;
 int              inc1 =lfcs.inc3;
 int              inc4 =rfcs.inc3;
 int[]            li =lfcs.i;
 BoolArray       rb =rfcs.b;
 BoolArray       zb =zfcs.b;
 int                 i2;
 int               i0;
 bool              t1;
 bool              b;
 bool              b1;
 int                 cnt;
 int                 cnt1;
 ref bool               ipfnR =ref state.ipfnR;
 for (cnt1=state.pcount2;cnt1>0;cnt1--) {
   for (cnt=state.pcount1;cnt>0;cnt--) {
     i2 =li[px];
     px--;
     i0 =Prim.ToInt( rb[py]);
     ipfnR=true;
     // Strict greater-than, so equality in any pair makes the stored result false.
     t1 =i2>i0;
     int pcount0 =state.pcount0;
     do {
       i2 =li[px];
       px--;
       i0 =Prim.ToInt( rb[py]);
       ipfnR=true;
       b =i2>i0;
       b1 =t1;
       ipfnR=false;
       t1 =b & b1;
     } while (--pcount0 >0);
     zb[pz]=t1;
     pz--;
     if (apl.DATTN() ) return;
     py+=inc3;
   }
   px+=inc1;
   py+=inc4;
   pz+=inc6;
 }
 // Saving the final cursors lets the descriptors continue from the point these loops reached.
 lfcs.px =px;
 rfcs.px =py;
 zfcs.px =pz;
}
}
}
