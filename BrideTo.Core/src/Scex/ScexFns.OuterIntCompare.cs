/*
 * Element-wise kernels that pair each item of a left int run with a run of right items and write
 * one result per pair. The comparison and boolean kernels write into a bool result; the last
 * kernel adds into a double result. Each kernel copies the px cursors of the left, right and
 * result slots of the ScexState into locals. It then runs an outer loop over pcount0 left items
 * and an inner loop over pcount1 right items, and stores the advanced cursors back at the end.
 * After each inner run the Apl instance's DATTN is polled; when it returns true the kernel returns
 * at once without storing the cursors. Otherwise the right cursor moves by the right slot's inc2.
 * Variants differ only in which right array (b, i or d) they read, how items are converted, and
 * the operator applied.
 */
namespace BrideTo.Scex;
using static BrideTo.Data.Num;
using static BrideTo.Core.Prim;
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

public partial class ScexFns
{
/// <summary>
/// Compares each left int with pcount1 right items from the bool array b and stores la_ == ra_ for
/// each pair. Worked trace with pcount0 = 2, pcount1 = 3 and inc2 = -3: left items L0 and L1 each
/// meet right items R0, R1 and R2. The result receives six values in the order L0R0, L0R1, L0R2,
/// L1R0, L1R1, L1R2. On return lfcs.px has grown by 2, rfcs.px by 0 and zfcs.px by 6.
/// </summary>
internal static void ScexFn1492(ScexState state) // Relational operator: =
 {
  // The Apl instance is used only to poll DATTN between left items.
  Apl cdot  = state.Apl;
  var lfcs  = state.lfcs;
  var rfcs  = state.rfcs;
  var zfcs  = state.zfcs;

  // Cursors are copied to locals so the loops work on plain ints. They are written back only when
  // both loops finish, so the state keeps its entry positions if the run is cut short.
  var lpx_   = lfcs.px;
  var rpx_   = rfcs.px;
  var zpx_   = zfcs.px;
  // inc2 is added to the right cursor once per left item, after pcount1 single steps. With inc2 =
  // -pcount1 every left item reuses the same right run; with inc2 = 0 the right run carries on
  // where the previous left item stopped.
  var rinc2_ = rfcs.inc2;

  var li_    = lfcs.i;
  var rb_    = rfcs.b;
  var zb_    = zfcs.b;

  // A do-while runs its body before testing, so a pcount0 or pcount1 of zero or less still
  // processes one item. For example, a count of 0 runs once, is decremented to -1, and then the
  // loop stops.
  var pcount0_     = state.pcount0;
  do {
       // The left item is read once and held for the whole inner run, so lpx_ moves by exactly one
       // per outer step.
       var la_ = li_[lpx_];                                     lpx_ += 1;
  // The inner count is reloaded from the state for every left item because the inner loop counts
  // its local copy down to zero.
  int  pcount1_   = state.pcount1;
  do {
  // The bool right item goes through ToInt so that both sides of == are ints.
  int  ra_    = ToInt(rb_[rpx_]);                               rpx_ += 1;
       var za_     = (la_ == ra_);
                     zb_[zpx_] = za_;                            zpx_ += 1;
  } while (--pcount1_ > 0);
  // The poll comes only after a full inner run, so an attention request is seen after at most
  // pcount1 more results. Results already written to zb_ stay there while the three px fields keep
  // their entry values.
  if (cdot.DATTN())                                         return;
                                                              rpx_ += rinc2_;
  } while (--pcount0_ > 0);
                            // Storing the local cursors back means any code that reads px
                            // afterwards sees the positions just past the items consumed here.
                            lfcs.px = lpx_;
                            rfcs.px = rpx_;
                            zfcs.px = zpx_;
    return;
}

// Relational operator: |  =  immediate |
internal static void ScexFn1493(ScexState state)
{
    // Same pairing and cursor handling as ScexFn1492, but the right items come from the int array
    // i, so both sides are compared as ints with no conversion.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_  = lfcs.px;
    var rpx_  = rfcs.px;
    var zpx_  = zfcs.px;
    var rinc2 = rfcs.inc2;
    var li_   = lfcs.i;
    var ri_   = rfcs.i;
    var zb_   = zfcs.b;

    int pcount0_;
    int pcount1_;
    int la_;
    int ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
        la_ = li_[lpx_];
lpx_ += 1;
pcount1_ = state.pcount1;
do {
        // The right item is read from ri_ directly; this variant does not touch the right slot's b
        // array.
        ra_ = ri_[rpx_];
rpx_ += 1;
za_ = (la_ == ra_);
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    // Applied only after the DATTN poll returns false, so a stopped run never applies this step.
    rpx_ += rinc2;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1494(ScexState state) // Relational operator: 0 =
 {
    Apl cdot  = state.Apl;
    // QuadCT is read into a local once, before the loops, so every pair in this call is judged
    // with that single value.
    double  ct    = cdot.QuadCT;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;

    var lpx_  = lfcs.px;
    var rpx_  = rfcs.px;
    var zpx_  = zfcs.px;
    var rinc2 = rfcs.inc2;

    var li_   = lfcs.i;
    var rd_   = rfcs.d;
    var zb_   = zfcs.b;

         double   la_;
         double   ra_;
         bool za_;
    int  pcount0_   = state.pcount0;
    do {
         // Widening happens once per left item, not once per pair.
         la_ = ToDouble(li_[lpx_]);                            lpx_ += 1;
    int  pcount1_   = state.pcount1;
    do {
         ra_ = rd_[rpx_];                                      rpx_ += 1;
         // Only the sign of qctcomp's result is used. The sibling tolerant kernels below make the
         // same call and test it against 0 with !=, <, <=, > and >=, so for the same inputs and ct
         // their answers stay consistent with each other.
         za_ = qctcomp(la_, ra_, ct)==0;
                                                               zb_[zpx_] = za_;
                                                               zpx_ += 1;
    } while (--pcount1_ >  0);
    // A run stopped here leaves the cursors unchanged, just as in the exact kernels.
    if   (cdot.DATTN())                                         return;
                                                               rpx_ += rinc2;
    } while (--pcount0_ >  0);

                             lfcs.px = lpx_;
                             rfcs.px = rpx_;
                             zfcs.px = zpx_;
    return;
}

internal static void ScexFn1495(ScexState state) // Relational operator: !=
 {
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_   = lfcs.px;
    var rpx_   = rfcs.px;
    var zpx_   = zfcs.px;
    var rinc2_ = rfcs.inc2;
    var li_    = lfcs.i;
    var rb_    = rfcs.b;
    var zb_    = zfcs.b;

    int pcount0_;
    int pcount1_;
    int la_;
    int ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = li_[lpx_];
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = ToInt(rb_[rpx_]);
rpx_ += 1;
         // Negating == keeps this kernel tied to the equality test; for la_ = 4 and ra_ = 4 it
         // writes false, and for la_ = 4 and ra_ = 5 it writes true.
         za_ = !(la_ == ra_);
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2_;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1496(ScexState state) // Relational operator: |  !=  immediate |
 {
    // Not-equal with int right items from the array i. Pair by pair it writes the complement of
    // ScexFn1493.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_  = lfcs.px;
    var rpx_  = rfcs.px;
    var zpx_  = zfcs.px;
    var rinc2 = rfcs.inc2;
    var li_   = lfcs.i;
    var ri_   = rfcs.i;
    var zb_   = zfcs.b;

    int pcount0_;
    int pcount1_;
    int la_;
    int ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = li_[lpx_];
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = ri_[rpx_];
rpx_ += 1;
         za_ = !(la_ == ra_);
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1497(ScexState state) // Relational operator: 0 !=
 {
    // Tolerant not-equal: a pair is true whenever qctcomp returns anything other than 0. For the
    // same ct and inputs it is the complement of ScexFn1494.
    Apl cdot  = state.Apl;
    double  ct    = cdot.QuadCT;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;

    var lpx_  = lfcs.px;
    var rpx_  = rfcs.px;
    var zpx_  = zfcs.px;
    var rinc2 = rfcs.inc2;

    var li_   = lfcs.i;
    var rd_   = rfcs.d;
    var zb_   = zfcs.b;

         double   la_;
         double   ra_;
         bool za_;
    int  pcount0_   = state.pcount0;
    do {
         la_ = ToDouble(li_[lpx_]);                            lpx_ += 1;
    int  pcount1_   = state.pcount1;
    do {
         ra_ = rd_[rpx_];                                      rpx_ += 1;
         // Values that differ only within the tolerance give a qctcomp result of 0 and therefore
         // false here.
         za_ = qctcomp(la_, ra_, ct)!=0;
                                                               zb_[zpx_] = za_;
                                                               zpx_ += 1;
    } while (--pcount1_ >  0);
    if   (cdot.DATTN())                                         return;
                                                               rpx_ += rinc2;
    } while (--pcount0_ >  0);
                             lfcs.px = lpx_;
                             rfcs.px = rpx_;
                             zfcs.px = zpx_;
    return;
}



internal static void ScexFn1498(ScexState state) // Relational operator: <
 {
    // Less-than with an int left item and a bool right item converted by ToInt. The left item
    // stays on the left of <, so la_ = 2 against ra_ = 5 writes true and la_ = 5 against ra_ = 2
    // writes false.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_   = lfcs.px;
    var rpx_   = rfcs.px;
    var zpx_   = zfcs.px;
    var rinc2_ = rfcs.inc2;
    var li_    = lfcs.i;
    var rb_    = rfcs.b;
    var zb_    = zfcs.b;

    int pcount0_;
    int pcount1_;
    int la_;
    int ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = li_[lpx_];
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = ToInt(rb_[rpx_]);
rpx_ += 1;
         // Equal operands write false; that one case is what separates this kernel from
         // ScexFn1501.
         za_ = (la_ < ra_);
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2_;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1499(ScexState state) // Relational operator: |  <  immediate |
 {
    // Less-than with both operands as ints, the right side read from the array i.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_  = lfcs.px;
    var rpx_  = rfcs.px;
    var zpx_  = zfcs.px;
    var rinc2 = rfcs.inc2;
    var li_   = lfcs.i;
    var ri_   = rfcs.i;
    var zb_   = zfcs.b;

    int pcount0_;
    int pcount1_;
    int la_;
    int ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = li_[lpx_];
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = ri_[rpx_];
rpx_ += 1;
         za_ = (la_ < ra_);
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1500(ScexState state) // Relational operator: 0 <
 {
    Apl cdot  = state.Apl;
    double  ct    = cdot.QuadCT;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;

    var lpx_  = lfcs.px;
    var rpx_  = rfcs.px;
    var zpx_  = zfcs.px;
    var rinc2 = rfcs.inc2;

    var li_   = lfcs.i;
    var rd_   = rfcs.d;
    var zb_   = zfcs.b;

         double   la_;
         double   ra_;
         bool za_;
    int  pcount0_   = state.pcount0;
    do {
         la_ = ToDouble(li_[lpx_]);                            lpx_ += 1;
    int  pcount1_   = state.pcount1;
    do {
         ra_ = rd_[rpx_];                                      rpx_ += 1;
         // A pair that qctcomp reports as 0 under ct writes false here, whatever the exact
         // difference between la_ and ra_.
         za_ = qctcomp(la_, ra_, ct)<0;
                                                               zb_[zpx_] = za_;
                                                               zpx_ += 1;
    } while (--pcount1_ >  0);
    if   (cdot.DATTN())                                   return;
                                                               rpx_ += rinc2;
    } while (--pcount0_ >  0);
                             lfcs.px = lpx_;
                             rfcs.px = rpx_;
                             zfcs.px = zpx_;
    return;
}

internal static void ScexFn1501(ScexState state) // Relational operator: <=
 {
    // Less-or-equal with an int left item and a bool right item converted by ToInt. For example,
    // la_ = 3 against ra_ = 3 writes true and la_ = 4 against ra_ = 3 writes false.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_   = lfcs.px;
    var rpx_   = rfcs.px;
    var zpx_   = zfcs.px;
    var rinc2_ = rfcs.inc2;
    var li_    = lfcs.i;
    var rb_    = rfcs.b;
    var zb_    = zfcs.b;

    int pcount0_;
    int pcount1_;
    int la_;
    int ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = li_[lpx_];
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = ToInt(rb_[rpx_]);
rpx_ += 1;
         za_ = (la_ <= ra_);
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2_;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1502(ScexState state) // Relational operator: |  <=  immediate |
 {
    // Less-or-equal with int right items from the array i.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_  = lfcs.px;
    var rpx_  = rfcs.px;
    var zpx_  = zfcs.px;
    var rinc2 = rfcs.inc2;
    var li_   = lfcs.i;
    var ri_   = rfcs.i;
    var zb_   = zfcs.b;

    int pcount0_;
    int pcount1_;
    int la_;
    int ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = li_[lpx_];
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = ri_[rpx_];
rpx_ += 1;
         za_ = (la_ <= ra_);
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1503(ScexState state) // Relational operator: 0 <=
 {
    // Tolerant less-or-equal: a pair is true when qctcomp's result is 0 or negative. It therefore
    // writes true exactly where ScexFn1494 or ScexFn1500 would.
    Apl cdot  = state.Apl;
    double  ct    = cdot.QuadCT;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;

    var lpx_  = lfcs.px;
    var rpx_  = rfcs.px;
    var zpx_  = zfcs.px;
    var rinc2 = rfcs.inc2;

    var li_   = lfcs.i;
    var rd_   = rfcs.d;
    var zb_   = zfcs.b;

         double   la_;
         double   ra_;
         bool za_;
    int  pcount0_   = state.pcount0;
    do {
         la_ = ToDouble(li_[lpx_]);                            lpx_ += 1;
    int  pcount1_   = state.pcount1;
    do {
         ra_ = rd_[rpx_];                                      rpx_ += 1;
         za_ = qctcomp(la_, ra_, ct)<=0;
                                                               zb_[zpx_] = za_;
                                                               zpx_ += 1;
    } while (--pcount1_ >  0);
    if   (cdot.DATTN())                                        return;
                                                               rpx_ += rinc2;
    } while (--pcount0_ >  0);
                             lfcs.px = lpx_;
                             rfcs.px = rpx_;
                             zfcs.px = zpx_;
    return;
}

internal static void ScexFn1504(ScexState state) // Relational operator: >
 {
    // Greater-than with an int left item and a bool right item via ToInt. It mirrors ScexFn1498:
    // la_ = 5 against ra_ = 2 writes true.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_   = lfcs.px;
    var rpx_   = rfcs.px;
    var zpx_   = zfcs.px;
    var rinc2_ = rfcs.inc2;
    var li_    = lfcs.i;
    var rb_    = rfcs.b;
    var zb_    = zfcs.b;

    int pcount0_;
    int pcount1_;
    int la_;
    int ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = li_[lpx_];
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = ToInt(rb_[rpx_]);
rpx_ += 1;
         za_ = (la_ > ra_);
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2_;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1505(ScexState state) // Relational operator: |  >  immediate |
 {
    // Greater-than with both operands as ints, the right side from the array i.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_  = lfcs.px;
    var rpx_  = rfcs.px;
    var zpx_  = zfcs.px;
    var rinc2 = rfcs.inc2;
    var li_   = lfcs.i;
    var ri_   = rfcs.i;
    var zb_   = zfcs.b;

    int pcount0_;
    int pcount1_;
    int la_;
    int ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = li_[lpx_];
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = ri_[rpx_];
rpx_ += 1;
         za_ = (la_ > ra_);
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1506(ScexState state) // Relational operator: 0 >
 {
    // Tolerant greater-than: a pair is true only when qctcomp's result is positive. A pair judged
    // equal within ct writes false.
    Apl cdot  = state.Apl;
    double ct = cdot.QuadCT;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;

    var lpx_  = lfcs.px;
    var rpx_  = rfcs.px;
    var zpx_  = zfcs.px;
    var rinc2 = rfcs.inc2;

    var li_   = lfcs.i;
    var rd_   = rfcs.d;
    var zb_   = zfcs.b;

         double   la_;
         double   ra_;
         bool za_;
    int  pcount0_   = state.pcount0;
    do {
         la_ = ToDouble(li_[lpx_]);                            lpx_ += 1;
    int  pcount1_   = state.pcount1;
    do {
         ra_ = rd_[rpx_];                                      rpx_ += 1;
         za_ = qctcomp(la_, ra_, ct)>0;
                                                               zb_[zpx_] = za_;
                                                               zpx_ += 1;
    } while (--pcount1_ >  0);
    if   (cdot.DATTN())                                         return;
                                                               rpx_ += rinc2;
    } while (--pcount0_ >  0);
                             lfcs.px = lpx_;
                             rfcs.px = rpx_;
                             zfcs.px = zpx_;
    return;
}

internal static void ScexFn1507(ScexState state) // Relational operator: >=
 {
    // Greater-or-equal with an int left item and a bool right item via ToInt. For any pair it is
    // the complement of ScexFn1498.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_   = lfcs.px;
    var rpx_   = rfcs.px;
    var zpx_   = zfcs.px;
    var rinc2_ = rfcs.inc2;
    var li_    = lfcs.i;
    var rb_    = rfcs.b;
    var zb_    = zfcs.b;

    int pcount0_;
    int pcount1_;
    int la_;
    int ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = li_[lpx_];
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = ToInt(rb_[rpx_]);
rpx_ += 1;
         za_ = (la_ >= ra_);
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2_;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1508(ScexState state) // Relational operator: |  >=  immediate |
 {
    // Greater-or-equal with int right items from the array i; the complement of ScexFn1499 pair by
    // pair.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_  = lfcs.px;
    var rpx_  = rfcs.px;
    var zpx_  = zfcs.px;
    var rinc2 = rfcs.inc2;
    var li_   = lfcs.i;
    var ri_   = rfcs.i;
    var zb_   = zfcs.b;

    int pcount0_;
    int pcount1_;
    int la_;
    int ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = li_[lpx_];
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = ri_[rpx_];
rpx_ += 1;
         za_ = (la_ >= ra_);
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1509(ScexState state) // Relational operator: 0 >=
 {
    // Tolerant greater-or-equal: a pair is true when qctcomp's result is 0 or positive. For the
    // same inputs and ct it is the complement of ScexFn1500.
    Apl cdot  = state.Apl;
    double  ct    = cdot.QuadCT;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;

    var lpx_  = lfcs.px;
    var rpx_  = rfcs.px;
    var zpx_  = zfcs.px;
    var rinc2 = rfcs.inc2;

    var li_   = lfcs.i;
    var rd_   = rfcs.d;
    var zb_   = zfcs.b;

         double   la_;
         double   ra_;
         bool za_;
    int  pcount0_   = state.pcount0;
    do {
         la_ = ToDouble(li_[lpx_]);                            lpx_ += 1;
    int  pcount1_   = state.pcount1;
    do {
         ra_ = rd_[rpx_];                                      rpx_ += 1;
         za_ = qctcomp(la_, ra_, ct)>=0;
                                                               zb_[zpx_] = za_;
                                                               zpx_ += 1;
    } while (--pcount1_ >  0);
    if   (cdot.DATTN())                                         return;
                                                               rpx_ += rinc2;
    } while (--pcount0_ >  0);
                             lfcs.px = lpx_;
                             rfcs.px = rpx_;
                             zfcs.px = zpx_;
    return;
}

internal static void ScexFn1510(ScexState state) // Boolean: and
 {
    // Boolean and. The left int is narrowed with ToBool and the right item is taken straight from
    // the bool array b. The & operator on bools evaluates both operands with no short circuit and
    // is true only when both are true.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_   = lfcs.px;
    var rpx_   = rfcs.px;
    var zpx_   = zfcs.px;
    var rinc2_ = rfcs.inc2;
    var li_    = lfcs.i;
    var rb_    = rfcs.b;
    var zb_    = zfcs.b;

    int pcount0_;
    int pcount1_;
    bool la_;
    bool ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         // ToBool runs once per left item, and the result is then reused against the whole right
         // run.
         la_ = ToBool(li_[lpx_]);
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = rb_[rpx_];
rpx_ += 1;
         za_ = la_ & ra_;
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2_;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1511(ScexState state) // Boolean: |  and  immediate |
 {
    // Boolean and where both sides are int runs; each side is narrowed with ToBool before the & is
    // applied.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_  = lfcs.px;
    var rpx_  = rfcs.px;
    var zpx_  = zfcs.px;
    var rinc2 = rfcs.inc2;
    var li_   = lfcs.i;
    var ri_   = rfcs.i;
    var zb_   = zfcs.b;

    int pcount0_;
    int pcount1_;
    bool la_;
    bool ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = ToBool(li_[lpx_]);
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = ToBool(ri_[rpx_]);
rpx_ += 1;
         za_ = la_ & ra_;
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1512(ScexState state) // Boolean: 0 and
 {
    // Boolean and with right items from the double array d. Each right double goes through ToBool
    // before the & is applied.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_   = lfcs.px;
    var rpx_   = rfcs.px;
    var zpx_   = zfcs.px;
    var rinc2_ = rfcs.inc2;
    var li_    = lfcs.i;
    var rd_    = rfcs.d;
    var zb_    = zfcs.b;

    int pcount0_;
    int pcount1_;
    bool la_;
    bool ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = ToBool(li_[lpx_]);
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = ToBool(rd_[rpx_]);
rpx_ += 1;
         za_ = la_ & ra_;
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2_;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1513(ScexState state) // Boolean: or
 {
    // Boolean or with the left int narrowed by ToBool and the right item read from b. The |
    // operator on bools evaluates both operands and is false only when both are false.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_   = lfcs.px;
    var rpx_   = rfcs.px;
    var zpx_   = zfcs.px;
    var rinc2_ = rfcs.inc2;
    var li_    = lfcs.i;
    var rb_    = rfcs.b;
    var zb_    = zfcs.b;

    int pcount0_;
    int pcount1_;
    bool la_;
    bool ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = ToBool(li_[lpx_]);
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = rb_[rpx_];
rpx_ += 1;
         za_ = la_ | ra_;
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2_;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1514(ScexState state) // Boolean: |  or  immediate |
 {
    // Boolean or over two int runs, each narrowed with ToBool.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_  = lfcs.px;
    var rpx_  = rfcs.px;
    var zpx_  = zfcs.px;
    var rinc2 = rfcs.inc2;
    var li_   = lfcs.i;
    var ri_   = rfcs.i;
    var zb_   = zfcs.b;

    int pcount0_;
    int pcount1_;
    bool la_;
    bool ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = ToBool(li_[lpx_]);
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = ToBool(ri_[rpx_]);
rpx_ += 1;
         za_ = la_ | ra_;
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1515(ScexState state) // Boolean: 0 or
 {
    // Boolean or with right items from the double array d, narrowed with ToBool.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_   = lfcs.px;
    var rpx_   = rfcs.px;
    var zpx_   = zfcs.px;
    var rinc2_ = rfcs.inc2;
    var li_    = lfcs.i;
    var rd_    = rfcs.d;
    var zb_    = zfcs.b;

    int pcount0_;
    int pcount1_;
    bool la_;
    bool ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = ToBool(li_[lpx_]);
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = ToBool(rd_[rpx_]);
rpx_ += 1;
         za_ = la_ | ra_;
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2_;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1516(ScexState state) // Boolean: nand
 {
    // Boolean nand from an int left item and a bool right item. The negated & makes a pair false
    // only when both inputs are true.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_   = lfcs.px;
    var rpx_   = rfcs.px;
    var zpx_   = zfcs.px;
    var rinc2_ = rfcs.inc2;
    var li_    = lfcs.i;
    var rb_    = rfcs.b;
    var zb_    = zfcs.b;

    int pcount0_;
    int pcount1_;
    bool la_;
    bool ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = ToBool(li_[lpx_]);
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = rb_[rpx_];
rpx_ += 1;
         za_ = !(la_ & ra_);
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2_;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1517(ScexState state) // Boolean: |  nand  immediate |
 {
    // Nand over two int runs, each narrowed with ToBool.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_  = lfcs.px;
    var rpx_  = rfcs.px;
    var zpx_  = zfcs.px;
    var rinc2 = rfcs.inc2;
    var li_   = lfcs.i;
    var ri_   = rfcs.i;
    var zb_   = zfcs.b;

    int pcount0_;
    int pcount1_;
    bool la_;
    bool ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = ToBool(li_[lpx_]);
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = ToBool(ri_[rpx_]);
rpx_ += 1;
         za_ = !(la_ & ra_);
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1518(ScexState state) // Boolean: 0 nand
 {
    // Nand with right items from the double array d, narrowed with ToBool.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_   = lfcs.px;
    var rpx_   = rfcs.px;
    var zpx_   = zfcs.px;
    var rinc2_ = rfcs.inc2;
    var li_    = lfcs.i;
    var rd_    = rfcs.d;
    var zb_    = zfcs.b;

    int pcount0_;
    int pcount1_;
    bool la_;
    bool ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = ToBool(li_[lpx_]);
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = ToBool(rd_[rpx_]);
rpx_ += 1;
         za_ = !(la_ & ra_);
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2_;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1519(ScexState state) // Boolean: nor
 {
    // Boolean nor from an int left item and a bool right item. The negated | makes a pair true
    // only when both inputs are false.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_   = lfcs.px;
    var rpx_   = rfcs.px;
    var zpx_   = zfcs.px;
    var rinc2_ = rfcs.inc2;
    var li_    = lfcs.i;
    var rb_    = rfcs.b;
    var zb_    = zfcs.b;

    int pcount0_;
    int pcount1_;
    bool la_;
    bool ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = ToBool(li_[lpx_]);
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = rb_[rpx_];
rpx_ += 1;
         za_ = !(la_ | ra_);
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2_;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1520(ScexState state) // Boolean: |  nor  immediate |
 {
    // Nor over two int runs, each narrowed with ToBool.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_  = lfcs.px;
    var rpx_  = rfcs.px;
    var zpx_  = zfcs.px;
    var rinc2 = rfcs.inc2;
    var li_   = lfcs.i;
    var ri_   = rfcs.i;
    var zb_   = zfcs.b;

    int pcount0_;
    int pcount1_;
    bool la_;
    bool ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = ToBool(li_[lpx_]);
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = ToBool(ri_[rpx_]);
rpx_ += 1;
         za_ = !(la_ | ra_);
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1521(ScexState state) // Boolean: 0 nor
 {
    // Nor with right items from the double array d, narrowed with ToBool.
    var cdot  = state.Apl;
    var lfcs  = state.lfcs;
    var rfcs  = state.rfcs;
    var zfcs  = state.zfcs;
    var lpx_   = lfcs.px;
    var rpx_   = rfcs.px;
    var zpx_   = zfcs.px;
    var rinc2_ = rfcs.inc2;
    var li_    = lfcs.i;
    var rd_    = rfcs.d;
    var zb_    = zfcs.b;

    int pcount0_;
    int pcount1_;
    bool la_;
    bool ra_;
    bool za_;
    pcount0_ = state.pcount0;
    do {
         la_ = ToBool(li_[lpx_]);
lpx_ += 1;
pcount1_ = state.pcount1;
do {
         ra_ = ToBool(rd_[rpx_]);
rpx_ += 1;
         za_ = !(la_ | ra_);
zb_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    if (cdot.DATTN())
        return;
    rpx_ += rinc2_;
    } while (--pcount0_ > 0);
    lfcs.px = lpx_;
    rfcs.px = rpx_;
    zfcs.px = zpx_;
    return;
}

internal static void ScexFn1886(ScexState state) // Arithmetic: +
 {
    Apl cdot        = state.Apl;
    var lfcsState   = state.lfcs;
    var rfcsState   = state.rfcs;
    var zfcsState   = state.zfcs;
    var lpx_        = lfcsState.px;
    var rpx_        = rfcsState.px;
    var zpx_        = zfcsState.px;
    var rinc2       = rfcsState.inc2;
    var li_         = lfcsState.d;
    var rb_         = rfcsState.b;
    var zd_         = zfcsState.d;

    double la_;
    double ra_;
    double za_;

int pcount0_, pcount1_;
pcount0_ = state.pcount0;
    do {
    la_ = li_[lpx_];
lpx_ += 1;
pcount1_ = state.pcount1;
do {
    // Widening is done per pair, because the right item changes on every inner step.
    ra_ = ToDouble(rb_[rpx_]);
rpx_ += 1;
    // The value stored is Check's return value, not the raw sum.
    za_ = Check(la_ + ra_);
    zd_[zpx_] = za_;
zpx_ += 1;
    } while (--pcount1_ > 0);
    // As in the comparison kernels, stopping here leaves all three px fields at their entry values
    // while the sums already written remain in zd_.
    if (cdot.DATTN())
        return;
    rpx_ += rinc2;
    } while (--pcount0_ > 0);
    
    // Local names differ from the other kernels, but the write-back order and meaning are the
    // same: each slot's cursor ends just past what this call consumed or produced.
    lfcsState.px = lpx_;
    rfcsState.px = rpx_;
    zfcsState.px = zpx_;
    return;
}
}
