/*
 * Compares a double left argument with a right argument of booleans, integers or doubles. For each
 * group of consecutive left elements it stores one boolean that is true only when every pair in
 * the group passes the same sign test on Num.qctcomp with tolerance apl.QuadCT: a negative result
 * in ScexFn935 to ScexFn941, a positive one in ScexFn942 to ScexFn950. Every method loads its
 * cursors and strides from the three ScexFcs objects and its counts from ScexState, then walks
 * left downward one element at a time. The methods differ only in that test, the right array's
 * type, and how rp and zp step; each writes the px cursors back at the end and raises state.ipfnR
 * around each comparison.
 */
using AlbeTix.Common;
using AlbeTix.Core.Interfaces;
using BrideTo.Core;
using BrideTo.Data;
using BrideTo.Core.Scex;

namespace BrideTo.Scex;

public partial class ScexFns
{
  /// <summary>
  /// Boolean right argument read with a stride: each output bit is the AND of max(pcount0,1)+1
  /// comparisons whose qctcomp result must be negative, with right moving by inc1+1 per pair and
  /// the result by zfcs.inc1+1 per output bit.
  /// </summary>
  internal static void ScexFn935(ScexState state)
  {
    Apl apl=  state.Apl ;
    double qct = apl.QuadCT ;
    ScexFcs lfcs = state.lfcs ;
    ScexFcs rfcs = state.rfcs ;
    ScexFcs zfcs = state.zfcs ;
    int lp = lfcs.px ;
    int rp = rfcs.px ;
    int zp = zfcs.px ;
    // The step applied is inc1+1, so inc1 of 0 moves one element forward and -2 one backward; with
    // rp 10 and inc1 2, a three-pair group reads right[10], right[13] and right[16] and leaves rp
    // at 19.
    int rinc1 = rfcs.inc1+1;
    int zinc1 = zfcs.inc1+1;
    int rinc2 = rfcs.inc2;
    int zinc2 = zfcs.inc2;
    int linc3 = lfcs.inc3 ;
    int rinc3 = rfcs.inc3 ;
    double[] left = lfcs.d;
    BoolArray  right = rfcs.b ;
    BoolArray  zDat = zfcs.b ;
    bool bn, bn1 ;
    double leftData, rightData ;
    bool bool0 ;
    // A ref alias, so each write lands in state.ipfnR at once; it is true from each comparison
    // until that result is folded in, and if qctcomp throws midway the state keeps the true value.
    ref bool ipfnR = ref state.ipfnR;
    // The loops run pcount2 blocks of pcount1 output bits each; a zero or negative count skips the
    // loop and only writes the unchanged cursors back.
    for (int jrow =state.pcount2;jrow > 0;jrow --)
    {
      for (int nrows =state.pcount1;nrows > 0;nrows --)
      {
        // The first pair of each group primes bool0 outside the do loop, so a group always
        // consumes one more pair than the loop body runs.
        leftData = left[lp] ; lp -- ;
        rightData = Prim.ToDouble( right[rp] ) ; rp+=rinc1 ;
        ipfnR = true ;
        bool0 = Num.qctcomp( leftData,rightData,qct) < 0 ;
        int i =state.pcount0;
        // A do-while runs at least once, so pcount0 of 0 or 1 both give two pairs per output bit;
        // pcount0 of 3 gives four, and lp drops by four per output bit.
        do
        {
          // bn holds the result so far, which after the first pass is already the AND of every
          // earlier pair in the group, not just the previous one.
          bn = bool0 ;
              leftData = left[lp] ; lp -- ;
              rightData = Prim.ToDouble( right[rp] ) ; rp+=rinc1 ;
              ipfnR = true ;
              bool0 = Num.qctcomp( leftData,rightData,qct) < 0 ;
          bn1 = bool0 ;
          ipfnR = false ;
          // Non-short-circuit & on bools: qctcomp signs -1, -1, 0 make bool0 true, true, then
          // false, and once false it stays false, while every remaining pair is still read so the
          // cursors advance by the full group.
          bool0 = bn1 & bn;
        } while (--i > 0);
        // One bit per group, written only after all of its pairs have been compared.
        zDat[zp] =  bool0;
        zp += zinc1 ;
        // Checked once per output bit; returning here skips the write-back below, so lfcs.px,
        // rfcs.px and zfcs.px keep their entry values even though some zDat bits are already
        // stored.
        if (apl.DATTN()) return ;
        // Added after each output bit on top of the per-pair steps; lp gets no such step, so
        // consecutive groups in left sit next to each other.
        rp += rinc2 ;
      };
      // Per-block adjustments, added after pcount1 output bits; lp and rp use their inc3, while zp
      // uses its inc2.
      lp += linc3 ;
      rp += rinc3 ;
      zp += zinc2 ;
    };
    // The cursors stored here include the trailing inc2 and inc3 adjustments of the final output
    // bit and block.
    lfcs.px = lp ;
    rfcs.px = rp ;
    zfcs.px = zp ;
  }

  internal static void ScexFn936(ScexState state)
  {
    Apl apl=  state.Apl ;
    double qct = apl.QuadCT ;
    ScexFcs lfcs = state.lfcs ;
    ScexFcs rfcs = state.rfcs ;
    ScexFcs zfcs = state.zfcs ;
    int lp = lfcs.px ;
    int rp = rfcs.px ;
    int zp = zfcs.px ;
    int rinc2 = rfcs.inc2;
    int zinc2 = zfcs.inc2;
    int linc3 = lfcs.inc3 ;
    int rinc3 = rfcs.inc3 ;
    double[] left = lfcs.d;
    int[] right = rfcs.i ;
    BoolArray  zDat = zfcs.b ;
    bool bn, bn1 ;
    double leftData, rightData ;
    bool bool0 ;
    ref bool ipfnR = ref state.ipfnR;
    for (int jrow =state.pcount2;jrow > 0;jrow --)
    {
      for (int nrows =state.pcount1;nrows > 0;nrows --)
      {
        leftData = left[lp] ; lp -- ;
        // No step here: rp moves only by rinc2 after the bit is stored, so with rinc2 of -1 the
        // k-th group of a block uses the element k places below the block's starting rp.
        rightData = Prim.ToDouble( right[rp] ) ;
        ipfnR = true ;
        bool0 = Num.qctcomp( leftData,rightData,qct) < 0 ;
        int i =state.pcount0;
        do
        {
          bn = bool0 ;
              leftData = left[lp] ; lp -- ;
              rightData = Prim.ToDouble( right[rp] );
              ipfnR = true ;
              bool0 = Num.qctcomp( leftData,rightData,qct) < 0 ;
          bn1 = bool0 ;
          ipfnR = false ;
          bool0 = bn1 & bn;
        } while (--i > 0);
        zDat[zp] =  bool0;
        zp -- ;
        if (apl.DATTN()) return ;
        rp += rinc2 ;
      };
      lp += linc3 ;
      rp += rinc3 ;
      zp += zinc2 ;
    };
    lfcs.px = lp ;
    rfcs.px = rp ;
    zfcs.px = zp ;
  }

  /// <summary>
  /// Integer right argument walked downward in step with left, one element per pair, so both arrays
  /// are read from high index to low, and result bits also fill downward.
  /// </summary>
  internal static void ScexFn937(ScexState state)
  {
    Apl apl=  state.Apl ;
    double qct = apl.QuadCT ;
    ScexFcs lfcs = state.lfcs ;
    ScexFcs rfcs = state.rfcs ;
    ScexFcs zfcs = state.zfcs ;
    int lp = lfcs.px ;
    int rp = rfcs.px ;
    int zp = zfcs.px ;
    int rinc2 = rfcs.inc2;
    int zinc2 = zfcs.inc2;
    int linc3 = lfcs.inc3 ;
    int rinc3 = rfcs.inc3 ;
    double[] left = lfcs.d;
    int[] right = rfcs.i ;
    BoolArray  zDat = zfcs.b ;
    bool bn, bn1 ;
    double leftData, rightData ;
    bool bool0 ;
    ref bool ipfnR = ref state.ipfnR;
    for (int jrow =state.pcount2;jrow > 0;jrow --)
    {
      for (int nrows =state.pcount1;nrows > 0;nrows --)
      {
        leftData = left[lp] ; lp -- ;
        // rp-- keeps right paired index for index with left: with lp 7, rp 4 and pcount0 2, the
        // group compares left 7, 6, 5 against right 4, 3, 2.
        rightData = Prim.ToDouble( right[rp] ) ; rp -- ;
        ipfnR = true ;
        bool0 = Num.qctcomp( leftData,rightData,qct) < 0 ;
        int i =state.pcount0;
        do
        {
          bn = bool0 ;
              leftData = left[lp] ; lp -- ;
              rightData = Prim.ToDouble( right[rp] ) ; rp -- ;
              ipfnR = true ;
              bool0 = Num.qctcomp( leftData,rightData,qct) < 0 ;
          bn1 = bool0 ;
          ipfnR = false ;
          bool0 = bn1 & bn;
        } while (--i > 0);
        zDat[zp] =  bool0;
        zp -- ;
        if (apl.DATTN()) return ;
        rp += rinc2 ;
      };
      lp += linc3 ;
      rp += rinc3 ;
      zp += zinc2 ;
    };
    lfcs.px = lp ;
    rfcs.px = rp ;
    zfcs.px = zp ;
  }

  /// <summary>
  /// Integer counterpart of ScexFn935: right and the result both move by their inc1+1 strides, so
  /// either can run forward, backward or stand still (inc1 of -1 gives a step of 0) while left
  /// always runs backward.
  /// </summary>
  internal static void ScexFn938(ScexState state)
  {
    Apl apl=  state.Apl ;
    double qct = apl.QuadCT ;
    ScexFcs lfcs = state.lfcs ;
    ScexFcs rfcs = state.rfcs ;
    ScexFcs zfcs = state.zfcs ;
    int lp = lfcs.px ;
    int rp = rfcs.px ;
    int zp = zfcs.px ;
    int rinc1 = rfcs.inc1+1;
    int zinc1 = zfcs.inc1+1;
    int rinc2 = rfcs.inc2;
    int zinc2 = zfcs.inc2;
    int linc3 = lfcs.inc3 ;
    int rinc3 = rfcs.inc3 ;
    double[] left = lfcs.d;
    int[] right = rfcs.i ;
    BoolArray  zDat = zfcs.b ;
    bool bn, bn1 ;
    double leftData, rightData ;
    bool bool0 ;
    ref bool ipfnR = ref state.ipfnR;
    for (int jrow =state.pcount2;jrow > 0;jrow --)
    {
      for (int nrows =state.pcount1;nrows > 0;nrows --)
      {
        leftData = left[lp] ; lp -- ;
        rightData = Prim.ToDouble( right[rp] ) ; rp+=rinc1 ;
        ipfnR = true ;
        bool0 = Num.qctcomp( leftData,rightData,qct) < 0 ;
        int i =state.pcount0;
        do
        {
          bn = bool0 ;
              leftData = left[lp] ; lp -- ;
              rightData = Prim.ToDouble( right[rp] ) ; rp+=rinc1 ;
              ipfnR = true ;
              bool0 = Num.qctcomp( leftData,rightData,qct) < 0 ;
          bn1 = bool0 ;
          ipfnR = false ;
          bool0 = bn1 & bn;
        } while (--i > 0);
        zDat[zp] =  bool0;
        zp += zinc1 ;
        if (apl.DATTN()) return ;
        rp += rinc2 ;
      };
      lp += linc3 ;
      rp += rinc3 ;
      zp += zinc2 ;
    };
    lfcs.px = lp ;
    rfcs.px = rp ;
    zfcs.px = zp ;
  }

  /// <summary>
  /// Double right argument held fixed within each group, as ScexFn936 does for integers; no
  /// conversion is needed since both sides are double.
  /// </summary>
  internal static void ScexFn939(ScexState state)
  {
    Apl apl=  state.Apl ;
    double qct = apl.QuadCT ;
    ScexFcs lfcs = state.lfcs ;
    ScexFcs rfcs = state.rfcs ;
    ScexFcs zfcs = state.zfcs ;
    int lp = lfcs.px ;
    int rp = rfcs.px ;
    int zp = zfcs.px ;
    int rinc2 = rfcs.inc2;
    int zinc2 = zfcs.inc2;
    int linc3 = lfcs.inc3 ;
    int rinc3 = rfcs.inc3 ;
    double[] left = lfcs.d;
    double[] right = rfcs.d ;
    BoolArray  zDat = zfcs.b ;
    bool bn, bn1 ;
    double leftData, rightData ;
    bool bool0 ;
    ref bool ipfnR = ref state.ipfnR;
    for (int jrow =state.pcount2;jrow > 0;jrow --)
    {
      for (int nrows =state.pcount1;nrows > 0;nrows --)
      {
        leftData = left[lp] ; lp -- ;
        // The same right[rp] is read again for every pair of the group, because rp is untouched
        // until the rinc2 step.
        rightData = right[rp] ;
        ipfnR = true ;
        bool0 = Num.qctcomp( leftData,rightData,qct) < 0 ;
        int i =state.pcount0;
        do
        {
          bn = bool0 ;
              leftData = left[lp] ; lp -- ;
              rightData = right[rp] ;
              ipfnR = true ;
              bool0 = Num.qctcomp( leftData,rightData,qct) < 0 ;
          bn1 = bool0 ;
          ipfnR = false ;
          bool0 = bn1 & bn;
        } while (--i > 0);
        zDat[zp] =  bool0;
        zp -- ;
        if (apl.DATTN()) return ;
        rp += rinc2 ;
      };
      lp += linc3 ;
      rp += rinc3 ;
      zp += zinc2 ;
    };
    lfcs.px = lp ;
    rfcs.px = rp ;
    zfcs.px = zp ;
  }

  /// <summary>
  /// Both arguments are double and both are read backward one element per pair; only inc2 and inc3
  /// are taken from the stride fields.
  /// </summary>
  internal static void ScexFn940(ScexState state)
  {
    Apl apl=  state.Apl ;
    double qct = apl.QuadCT ;
    ScexFcs lfcs = state.lfcs ;
    ScexFcs rfcs = state.rfcs ;
    ScexFcs zfcs = state.zfcs ;
    int lp = lfcs.px ;
    int rp = rfcs.px ;
    int zp = zfcs.px ;
    int rinc2 = rfcs.inc2;
    int zinc2 = zfcs.inc2;
    int linc3 = lfcs.inc3 ;
    int rinc3 = rfcs.inc3 ;
    double[] left = lfcs.d;
    double[] right = rfcs.d ;
    BoolArray  zDat = zfcs.b ;
    bool bn, bn1 ;
    double leftData, rightData ;
    bool bool0 ;
    ref bool ipfnR = ref state.ipfnR;
    for (int jrow =state.pcount2;jrow > 0;jrow --)
    {
      for (int nrows =state.pcount1;nrows > 0;nrows --)
      {
        leftData = left[lp] ; lp -- ;
        rightData = right[rp] ; rp -- ;
        ipfnR = true ;
        bool0 = Num.qctcomp( leftData,rightData,qct) < 0 ;
        int i =state.pcount0;
        do
        {
          bn = bool0 ;
              leftData = left[lp] ; lp -- ;
              rightData = right[rp] ; rp -- ;
              ipfnR = true ;
              bool0 = Num.qctcomp( leftData,rightData,qct) < 0 ;
          bn1 = bool0 ;
          ipfnR = false ;
          bool0 = bn1 & bn;
        } while (--i > 0);
        zDat[zp] =  bool0;
        zp -- ;
        if (apl.DATTN()) return ;
        rp += rinc2 ;
      };
      lp += linc3 ;
      rp += rinc3 ;
      zp += zinc2 ;
    };
    lfcs.px = lp ;
    rfcs.px = rp ;
    zfcs.px = zp ;
  }

  /// <summary>
  /// Double right argument with the inc1+1 stride for right and result; because zp advances by
  /// zinc1 rather than by one, zfcs.inc1 of -2 gives the same downward fill as ScexFn940.
  /// </summary>
  internal static void ScexFn941(ScexState state)
  {
    Apl apl=  state.Apl ;
    double qct = apl.QuadCT ;
    ScexFcs lfcs = state.lfcs ;
    ScexFcs rfcs = state.rfcs ;
    ScexFcs zfcs = state.zfcs ;
    int lp = lfcs.px ;
    int rp = rfcs.px ;
    int zp = zfcs.px ;
    int rinc1 = rfcs.inc1+1;
    int zinc1 = zfcs.inc1+1;
    int rinc2 = rfcs.inc2;
    int zinc2 = zfcs.inc2;
    int linc3 = lfcs.inc3 ;
    int rinc3 = rfcs.inc3 ;
    double[] left = lfcs.d;
    double[] right = rfcs.d ;
    BoolArray  zDat = zfcs.b ;
    bool bn, bn1 ;
    double leftData, rightData ;
    bool bool0 ;
    ref bool ipfnR = ref state.ipfnR;
    for (int jrow =state.pcount2;jrow > 0;jrow --)
    {
      for (int nrows =state.pcount1;nrows > 0;nrows --)
      {
        leftData = left[lp] ; lp -- ;
        rightData = right[rp] ; rp+=rinc1 ;
        ipfnR = true ;
        bool0 = Num.qctcomp( leftData,rightData,qct) < 0 ;
        int i =state.pcount0;
        do
        {
          bn = bool0 ;
              leftData = left[lp] ; lp -- ;
              rightData = right[rp] ; rp+=rinc1 ;
              ipfnR = true ;
              bool0 = Num.qctcomp( leftData,rightData,qct) < 0 ;
          bn1 = bool0 ;
          ipfnR = false ;
          bool0 = bn1 & bn;
        } while (--i > 0);
        zDat[zp] =  bool0;
        zp += zinc1 ;
        if (apl.DATTN()) return ;
        rp += rinc2 ;
      };
      lp += linc3 ;
      rp += rinc3 ;
      zp += zinc2 ;
    };
    lfcs.px = lp ;
    rfcs.px = rp ;
    zfcs.px = zp ;
  }

  internal static void ScexFn942(ScexState state)
  {
    Apl apl=  state.Apl ;
    double qct = apl.QuadCT ;
    ScexFcs lfcs = state.lfcs ;
    ScexFcs rfcs = state.rfcs ;
    ScexFcs zfcs = state.zfcs ;
    int lp = lfcs.px ;
    int rp = rfcs.px ;
    int zp = zfcs.px ;
    int rinc2 = rfcs.inc2;
    int zinc2 = zfcs.inc2;
    int linc3 = lfcs.inc3 ;
    int rinc3 = rfcs.inc3 ;
    double[] left = lfcs.d;
    BoolArray  right = rfcs.b ;
    BoolArray  zDat = zfcs.b ;
    bool bn, bn1 ;
    double leftData, rightData ;
    bool bool0 ;
    ref bool ipfnR = ref state.ipfnR;
    for (int jrow =state.pcount2;jrow > 0;jrow --)
    {
      for (int nrows =state.pcount1;nrows > 0;nrows --)
      {
        leftData = left[lp] ; lp -- ;
        rightData = Prim.ToDouble( right[rp] );
        ipfnR = true ;
        // Only the sign test differs from the negative-result methods above; a zero qctcomp result
        // fails both the < 0 and > 0 tests, so such a pair clears the group's bit in every method
        // here.
        bool0 = Num.qctcomp( leftData,rightData,qct) > 0 ;
        int i =state.pcount0;
        do
        {
          bn = bool0 ;
              leftData = left[lp] ; lp -- ;
              rightData = Prim.ToDouble( right[rp] );
              ipfnR = true ;
              bool0 = Num.qctcomp( leftData,rightData,qct) > 0 ;
          bn1 = bool0 ;
          ipfnR = false ;
          bool0 = bn1 & bn;
        } while (--i > 0);
        zDat[zp] =  bool0;
        zp -- ;
        if (apl.DATTN()) return ;
        rp += rinc2 ;
      };
      lp += linc3 ;
      rp += rinc3 ;
      zp += zinc2 ;
    };
    lfcs.px = lp ;
    rfcs.px = rp ;
    zfcs.px = zp ;
  }

  /// <summary>
  /// Positive-result test with a boolean right argument read backward alongside left, one element
  /// per pair.
  /// </summary>
  internal static void ScexFn943(ScexState state)
  {
    Apl apl=  state.Apl ;
    double qct = apl.QuadCT ;
    ScexFcs lfcs = state.lfcs ;
    ScexFcs rfcs = state.rfcs ;
    ScexFcs zfcs = state.zfcs ;
    int lp = lfcs.px ;
    int rp = rfcs.px ;
    int zp = zfcs.px ;
    int rinc2 = rfcs.inc2;
    int zinc2 = zfcs.inc2;
    int linc3 = lfcs.inc3 ;
    int rinc3 = rfcs.inc3 ;
    double[] left = lfcs.d;
    BoolArray  right = rfcs.b ;
    BoolArray  zDat = zfcs.b ;
    bool bn, bn1 ;
    double leftData, rightData ;
    bool bool0 ;
    ref bool ipfnR = ref state.ipfnR;
    for (int jrow =state.pcount2;jrow > 0;jrow --)
    {
      for (int nrows =state.pcount1;nrows > 0;nrows --)
      {
        leftData = left[lp] ; lp -- ;
        rightData = Prim.ToDouble( right[rp] ) ; rp -- ;
        ipfnR = true ;
        bool0 = Num.qctcomp( leftData,rightData,qct) > 0 ;
        int i =state.pcount0;
        do
        {
          bn = bool0 ;
              leftData = left[lp] ; lp -- ;
              rightData = Prim.ToDouble( right[rp] ) ; rp -- ;
              ipfnR = true ;
              bool0 = Num.qctcomp( leftData,rightData,qct) > 0 ;
          bn1 = bool0 ;
          ipfnR = false ;
          bool0 = bn1 & bn;
        } while (--i > 0);
        zDat[zp] =  bool0;
        zp -- ;
        if (apl.DATTN()) return ;
        rp += rinc2 ;
      };
      lp += linc3 ;
      rp += rinc3 ;
      zp += zinc2 ;
    };
    lfcs.px = lp ;
    rfcs.px = rp ;
    zfcs.px = zp ;
  }

  /// <summary>
  /// Positive-result form of ScexFn935: boolean right stepped by inc1+1, results stored by
  /// zfcs.inc1+1.
  /// </summary>
  internal static void ScexFn944(ScexState state)
  {
    Apl apl=  state.Apl ;
    double qct = apl.QuadCT ;
    ScexFcs lfcs = state.lfcs ;
    ScexFcs rfcs = state.rfcs ;
    ScexFcs zfcs = state.zfcs ;
    int lp = lfcs.px ;
    int rp = rfcs.px ;
    int zp = zfcs.px ;
    int rinc1 = rfcs.inc1+1;
    int zinc1 = zfcs.inc1+1;
    int rinc2 = rfcs.inc2;
    int zinc2 = zfcs.inc2;
    int linc3 = lfcs.inc3 ;
    int rinc3 = rfcs.inc3 ;
    double[] left = lfcs.d;
    BoolArray  right = rfcs.b ;
    BoolArray  zDat = zfcs.b ;
    bool bn, bn1 ;
    double leftData, rightData ;
    bool bool0 ;
    ref bool ipfnR = ref state.ipfnR;
    for (int jrow =state.pcount2;jrow > 0;jrow --)
    {
      for (int nrows =state.pcount1;nrows > 0;nrows --)
      {
        leftData = left[lp] ; lp -- ;
        rightData = Prim.ToDouble( right[rp] ) ; rp+=rinc1 ;
        ipfnR = true ;
        bool0 = Num.qctcomp( leftData,rightData,qct) > 0 ;
        int i =state.pcount0;
        do
        {
          bn = bool0 ;
              leftData = left[lp] ; lp -- ;
              rightData = Prim.ToDouble( right[rp] ) ; rp+=rinc1 ;
              ipfnR = true ;
              bool0 = Num.qctcomp( leftData,rightData,qct) > 0 ;
          bn1 = bool0 ;
          ipfnR = false ;
          bool0 = bn1 & bn;
        } while (--i > 0);
        zDat[zp] =  bool0;
        zp += zinc1 ;
        if (apl.DATTN()) return ;
        rp += rinc2 ;
      };
      lp += linc3 ;
      rp += rinc3 ;
      zp += zinc2 ;
    };
    lfcs.px = lp ;
    rfcs.px = rp ;
    zfcs.px = zp ;
  }

  /// <summary>
  /// Positive-result test with one fixed integer right element per group, result bits stored
  /// downward.
  /// </summary>
  internal static void ScexFn945(ScexState state)
  {
    Apl apl=  state.Apl ;
    double qct = apl.QuadCT ;
    ScexFcs lfcs = state.lfcs ;
    ScexFcs rfcs = state.rfcs ;
    ScexFcs zfcs = state.zfcs ;
    int lp = lfcs.px ;
    int rp = rfcs.px ;
    int zp = zfcs.px ;
    int rinc2 = rfcs.inc2;
    int zinc2 = zfcs.inc2;
    int linc3 = lfcs.inc3 ;
    int rinc3 = rfcs.inc3 ;
    double[] left = lfcs.d;
    int[] right = rfcs.i ;
    BoolArray  zDat = zfcs.b ;
    bool bn, bn1 ;
    double leftData, rightData ;
    bool bool0 ;
    ref bool ipfnR = ref state.ipfnR;
    for (int jrow =state.pcount2;jrow > 0;jrow --)
    {
      for (int nrows =state.pcount1;nrows > 0;nrows --)
      {
        leftData = left[lp] ; lp -- ;
        // Converted once for the primer pair and again for each loop pass, always from the same
        // right[rp].
        rightData = Prim.ToDouble( right[rp] ) ;
        ipfnR = true ;
        bool0 = Num.qctcomp( leftData,rightData,qct) > 0 ;
        int i =state.pcount0;
        do
        {
          bn = bool0 ;
              leftData = left[lp] ; lp -- ;
              rightData = Prim.ToDouble( right[rp] );
              ipfnR = true ;
              bool0 = Num.qctcomp( leftData,rightData,qct) > 0 ;
          bn1 = bool0 ;
          ipfnR = false ;
          bool0 = bn1 & bn;
        } while (--i > 0);
        zDat[zp] =  bool0;
        zp -- ;
        if (apl.DATTN()) return ;
        rp += rinc2 ;
      };
      lp += linc3 ;
      rp += rinc3 ;
      zp += zinc2 ;
    };
    lfcs.px = lp ;
    rfcs.px = rp ;
    zfcs.px = zp ;
  }

  /// <summary>
  /// Positive-result test with an integer right argument read backward in lockstep with left.
  /// </summary>
  internal static void ScexFn946(ScexState state)
  {
    Apl apl=  state.Apl ;
    double qct = apl.QuadCT ;
    ScexFcs lfcs = state.lfcs ;
    ScexFcs rfcs = state.rfcs ;
    ScexFcs zfcs = state.zfcs ;
    int lp = lfcs.px ;
    int rp = rfcs.px ;
    int zp = zfcs.px ;
    int rinc2 = rfcs.inc2;
    int zinc2 = zfcs.inc2;
    int linc3 = lfcs.inc3 ;
    int rinc3 = rfcs.inc3 ;
    double[] left = lfcs.d;
    int[] right = rfcs.i ;
    BoolArray  zDat = zfcs.b ;
    bool bn, bn1 ;
    double leftData, rightData ;
    bool bool0 ;
    ref bool ipfnR = ref state.ipfnR;
    for (int jrow =state.pcount2;jrow > 0;jrow --)
    {
      for (int nrows =state.pcount1;nrows > 0;nrows --)
      {
        leftData = left[lp] ; lp -- ;
        rightData = Prim.ToDouble( right[rp] ) ; rp -- ;
        ipfnR = true ;
        bool0 = Num.qctcomp( leftData,rightData,qct) > 0 ;
        int i =state.pcount0;
        do
        {
          bn = bool0 ;
              leftData = left[lp] ; lp -- ;
              rightData = Prim.ToDouble( right[rp] ) ; rp -- ;
              ipfnR = true ;
              bool0 = Num.qctcomp( leftData,rightData,qct) > 0 ;
          bn1 = bool0 ;
          ipfnR = false ;
          bool0 = bn1 & bn;
        } while (--i > 0);
        zDat[zp] =  bool0;
        zp -- ;
        if (apl.DATTN()) return ;
        rp += rinc2 ;
      };
      lp += linc3 ;
      rp += rinc3 ;
      zp += zinc2 ;
    };
    lfcs.px = lp ;
    rfcs.px = rp ;
    zfcs.px = zp ;
  }

  /// <summary>
  /// Positive-result form of ScexFn938, with strided integer right and strided result.
  /// </summary>
  internal static void ScexFn947(ScexState state)
  {
    Apl apl=  state.Apl ;
    double qct = apl.QuadCT ;
    ScexFcs lfcs = state.lfcs ;
    ScexFcs rfcs = state.rfcs ;
    ScexFcs zfcs = state.zfcs ;
    int lp = lfcs.px ;
    int rp = rfcs.px ;
    int zp = zfcs.px ;
    int rinc1 = rfcs.inc1+1;
    int zinc1 = zfcs.inc1+1;
    int rinc2 = rfcs.inc2;
    int zinc2 = zfcs.inc2;
    int linc3 = lfcs.inc3 ;
    int rinc3 = rfcs.inc3 ;
    double[] left = lfcs.d;
    int[] right = rfcs.i ;
    BoolArray  zDat = zfcs.b ;
    bool bn, bn1 ;
    double leftData, rightData ;
    bool bool0 ;
    ref bool ipfnR = ref state.ipfnR;
    for (int jrow =state.pcount2;jrow > 0;jrow --)
    {
      for (int nrows =state.pcount1;nrows > 0;nrows --)
      {
        leftData = left[lp] ; lp -- ;
        rightData = Prim.ToDouble( right[rp] ) ; rp+=rinc1 ;
        ipfnR = true ;
        bool0 = Num.qctcomp( leftData,rightData,qct) > 0 ;
        int i =state.pcount0;
        do
        {
          bn = bool0 ;
              leftData = left[lp] ; lp -- ;
              rightData = Prim.ToDouble( right[rp] ) ; rp+=rinc1 ;
              ipfnR = true ;
              bool0 = Num.qctcomp( leftData,rightData,qct) > 0 ;
          bn1 = bool0 ;
          ipfnR = false ;
          bool0 = bn1 & bn;
        } while (--i > 0);
        zDat[zp] =  bool0;
        zp += zinc1 ;
        if (apl.DATTN()) return ;
        rp += rinc2 ;
      };
      lp += linc3 ;
      rp += rinc3 ;
      zp += zinc2 ;
    };
    lfcs.px = lp ;
    rfcs.px = rp ;
    zfcs.px = zp ;
  }

  /// <summary>
  /// Positive-result form of ScexFn939: one fixed double right element per group.
  /// </summary>
  internal static void ScexFn948(ScexState state)
  {
    Apl apl=  state.Apl ;
    double qct = apl.QuadCT ;
    ScexFcs lfcs = state.lfcs ;
    ScexFcs rfcs = state.rfcs ;
    ScexFcs zfcs = state.zfcs ;
    int lp = lfcs.px ;
    int rp = rfcs.px ;
    int zp = zfcs.px ;
    int rinc2 = rfcs.inc2;
    int zinc2 = zfcs.inc2;
    int linc3 = lfcs.inc3 ;
    int rinc3 = rfcs.inc3 ;
    double[] left = lfcs.d;
    double[] right = rfcs.d ;
    BoolArray  zDat = zfcs.b ;
    bool bn, bn1 ;
    double leftData, rightData ;
    bool bool0 ;
    ref bool ipfnR = ref state.ipfnR;
    for (int jrow =state.pcount2;jrow > 0;jrow --)
    {
      for (int nrows =state.pcount1;nrows > 0;nrows --)
      {
        leftData = left[lp] ; lp -- ;
        rightData = right[rp] ;
        ipfnR = true ;
        bool0 = Num.qctcomp( leftData,rightData,qct) > 0 ;
        int i =state.pcount0;
        do
        {
          bn = bool0 ;
              leftData = left[lp] ; lp -- ;
              rightData = right[rp] ;
              ipfnR = true ;
              bool0 = Num.qctcomp( leftData,rightData,qct) > 0 ;
          bn1 = bool0 ;
          ipfnR = false ;
          bool0 = bn1 & bn;
        } while (--i > 0);
        zDat[zp] =  bool0;
        zp -- ;
        if (apl.DATTN()) return ;
        rp += rinc2 ;
      };
      lp += linc3 ;
      rp += rinc3 ;
      zp += zinc2 ;
    };
    lfcs.px = lp ;
    rfcs.px = rp ;
    zfcs.px = zp ;
  }

  /// <summary>
  /// Positive-result form of ScexFn940: both double arguments read backward one element per pair.
  /// </summary>
  internal static void ScexFn949(ScexState state)
  {
    Apl apl=  state.Apl ;
    double qct = apl.QuadCT ;
    ScexFcs lfcs = state.lfcs ;
    ScexFcs rfcs = state.rfcs ;
    ScexFcs zfcs = state.zfcs ;
    int lp = lfcs.px ;
    int rp = rfcs.px ;
    int zp = zfcs.px ;
    int rinc2 = rfcs.inc2;
    int zinc2 = zfcs.inc2;
    int linc3 = lfcs.inc3 ;
    int rinc3 = rfcs.inc3 ;
    double[] left = lfcs.d;
    double[] right = rfcs.d ;
    BoolArray  zDat = zfcs.b ;
    bool bn, bn1 ;
    double leftData, rightData ;
    bool bool0 ;
    ref bool ipfnR = ref state.ipfnR;
    for (int jrow =state.pcount2;jrow > 0;jrow --)
    {
      for (int nrows =state.pcount1;nrows > 0;nrows --)
      {
        leftData = left[lp] ; lp -- ;
        rightData = right[rp] ; rp -- ;
        ipfnR = true ;
        bool0 = Num.qctcomp( leftData,rightData,qct) > 0 ;
        int i =state.pcount0;
        do
        {
          bn = bool0 ;
              leftData = left[lp] ; lp -- ;
              rightData = right[rp] ; rp -- ;
              ipfnR = true ;
              bool0 = Num.qctcomp( leftData,rightData,qct) > 0 ;
          bn1 = bool0 ;
          ipfnR = false ;
          bool0 = bn1 & bn;
        } while (--i > 0);
        zDat[zp] =  bool0;
        zp -- ;
        if (apl.DATTN()) return ;
        rp += rinc2 ;
      };
      lp += linc3 ;
      rp += rinc3 ;
      zp += zinc2 ;
    };
    lfcs.px = lp ;
    rfcs.px = rp ;
    zfcs.px = zp ;
  }

  /// <summary>
  /// Positive-result form of ScexFn941: double right and result both stepped by their inc1+1
  /// strides.
  /// </summary>
  internal static void ScexFn950(ScexState state)
  {
    Apl apl=  state.Apl ;
    double qct = apl.QuadCT ;
    ScexFcs lfcs = state.lfcs ;
    ScexFcs rfcs = state.rfcs ;
    ScexFcs zfcs = state.zfcs ;
    int lp = lfcs.px ;
    int rp = rfcs.px ;
    int zp = zfcs.px ;
    int rinc1 = rfcs.inc1+1;
    int zinc1 = zfcs.inc1+1;
    int rinc2 = rfcs.inc2;
    int zinc2 = zfcs.inc2;
    int linc3 = lfcs.inc3 ;
    int rinc3 = rfcs.inc3 ;
    double[] left = lfcs.d;
    double[] right = rfcs.d ;
    BoolArray  zDat = zfcs.b ;
    bool bn, bn1 ;
    double leftData, rightData ;
    bool bool0 ;
    ref bool ipfnR = ref state.ipfnR;
    for (int jrow =state.pcount2;jrow > 0;jrow --)
    {
      for (int nrows =state.pcount1;nrows > 0;nrows --)
      {
        leftData = left[lp] ; lp -- ;
        // With pcount0 of 1 and rinc1 of 2, a group reads right[rp] and right[rp+2], then rp gets
        // a further rinc2, so the next group starts at rp+4+rinc2.
        rightData = right[rp] ; rp+=rinc1 ;
        ipfnR = true ;
        bool0 = Num.qctcomp( leftData,rightData,qct) > 0 ;
        int i =state.pcount0;
        do
        {
          bn = bool0 ;
              leftData = left[lp] ; lp -- ;
              rightData = right[rp] ; rp+=rinc1 ;
              ipfnR = true ;
              bool0 = Num.qctcomp( leftData,rightData,qct) > 0 ;
          bn1 = bool0 ;
          ipfnR = false ;
          bool0 = bn1 & bn;
        } while (--i > 0);
        zDat[zp] =  bool0;
        zp += zinc1 ;
        if (apl.DATTN()) return ;
        rp += rinc2 ;
      };
      lp += linc3 ;
      rp += rinc3 ;
      zp += zinc2 ;
    };
    lfcs.px = lp ;
    rfcs.px = rp ;
    zfcs.px = zp ;
  }
}
