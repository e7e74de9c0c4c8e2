/*
 * Element-wise comparison kernels that test an int left operand against a double, bool or int
 * right operand and write a bool result, with some kernels folding runs of comparisons together
 * with AND. Each kernel takes a ScexState holding three cursors: left lfcs, right rfcs and result
 * zfcs. It copies their positions px and steps inc1, inc2 and inc3 into locals, walks nested
 * counters pcount2, pcount1 and, when folding, pcount0, then stores the advanced positions back
 * into px so a later call resumes there. Folding kernels hold the left position fixed through each
 * run, while the others step it down by one per element, and the result cursor always moves the
 * way the right cursor does. apl.DATTN() is polled after every result element, and a true answer
 * returns at once, which skips the write-back.
 */
using BrideTo.Core;

namespace BrideTo.Scex;

public partial class ScexFns
{
/// <summary>
/// Tolerant not-equal of int left against double right, ANDed over each run: a stored bit is true
/// only if every pair in its run differs under apl.QuadCT. The left element is re-read for each
/// pair, while right and result advance by inc1+1.
/// </summary>
internal static void ScexFn542(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    // Copied once, so every comparison in this call uses the same tolerance.
    var quadCT = apl.QuadCT;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    // The step is inc1 plus one, so an inc1 of 0 walks the right and result arrays upward one slot
    // at a time.
    var rpx2 = rfs.inc1 + 1;
    var zpx2 = zfs.inc1 + 1;
    // rpx1 is added to the right position after each result element, whereas zpx1 and all the inc3
    // steps are applied only at the end of an outer pass.
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var rd = rfs.d;
    var zb = zfs.b;
    double lx;
    double rx;
    bool r;
    bool rxa;
    bool rb, ra;
    int pc0, pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                // The first pair is read before the inner loop to seed rb, so the loop body only
                // has to read one more pair and combine it.
                lx = Prim.ToDouble(li[lpx0]);
                rx = rd[rpx0];
                rpx0 += rpx2;
                ipfn = true;
                // The int is widened to double so both sides go through the same tolerant
                // comparison, and any nonzero qctcomp result is taken as not equal.
                rb = BrideTo.Data.Num.qctcomp(lx, rx, quadCT) != 0;
                // The break test sits at the bottom, so the body always runs at least once: a
                // pcount0 of 3 folds 1+3 = 4 pairs, and a pcount0 of 0 or less still folds 2.
                for (pc0 = state.pcount0; ; )
                {
                    ra = rb;
                    lx = Prim.ToDouble(li[lpx0]);
                    rx = rd[rpx0];
                    rpx0 += rpx2;
                    ipfn = true;
                    rb = BrideTo.Data.Num.qctcomp(lx, rx, quadCT) != 0;
                    r = rb;
                    rxa = ra;
                    // ipfnR stays true from the comparison until the AND fold has been done.
                    ipfn = false;
                    // Accumulates with AND, so pairs giving true, true, false leave false for the
                    // run.
                    rb = r & rxa;
                    if (--pc0 <= 0) break;
                }
                zb[zpx0] = rb;
                zpx0 += zpx2;
                // Polled once per result element rather than once per pair, so a run is always
                // finished before the check.
                if (apl.DATTN())
                    return;
                // This jump comes on top of the per-pair steps already taken during the run.
                rpx0 += rpx1;
            }
            // The left position moves only here in this kernel, and the result position takes
            // zfs.inc2 rather than inc3.
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

/// <summary>
/// Int less-than against a bool right operand, with one pair per result and all three cursors
/// stepping down by one. For example, a left px of 5 with pcount1 of 3 reads positions 5, 4 and 3,
/// leaving px at 2 before inc3 is added.
/// </summary>
internal static void ScexFn543(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var rb = rfs.b;
    var zb = zfs.b;
    int lix, rix;
    bool rb1;
    int pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                lix = li[lpx0]; --lpx0;
                // Prim.ToInt turns the bool into an int, so the test is a plain integer less-than.
                rix = Prim.ToInt(rb[rpx0]); --rpx0;
                ipfn = true;
                rb1 = lix < rix;
                zb[zpx0] = rb1; --zpx0;
                if (apl.DATTN())
                    return;
                // Only the right cursor gets an inc2 jump per element; left and result move just
                // by their decrement.
                rpx0 += rpx1;
            }
            // Each outer pass adds inc3 to left and right but inc2 to the result.
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

/// <summary>
/// Int less-than against bool, ANDed over runs: the left element stays put for a whole run while
/// the right steps down by one per pair, and each run gives one bit written downward.
/// </summary>
internal static void ScexFn544(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var rb = rfs.b;
    var zb = zfs.b;
    int lix, rix;
    bool r;
    bool ra, rb1;
    int pc0, pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                // Seeds r with the run's first pair, which is why the right position has already
                // moved by one when the loop starts.
                lix = li[lpx0];
                rix = Prim.ToInt(rb[rpx0]); --rpx0;
                ipfn = true;
                r = lix < rix;
                for (pc0 = state.pcount0; ; )
                {
                    rb1 = r;
                    lix = li[lpx0];
                    rix = Prim.ToInt(rb[rpx0]); --rpx0;
                    ipfn = true;
                    r = lix < rix;
                    ra = r;
                    ipfn = false;
                    // r stays true only while this pair and every earlier pair of the run are
                    // true.
                    r = ra & rb1;
                    if (--pc0 <= 0) break;
                }
                // One bit per run; the result position steps down once per run, not once per pair.
                zb[zpx0] = r; --zpx0;
                if (apl.DATTN())
                    return;
                rpx0 += rpx1;
            }
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

/// <summary>
/// Int less-than against bool, one pair per result: left steps down by one while right and result
/// move by their own inc1+1, which is upward when inc1 is 0.
/// </summary>
internal static void ScexFn545(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    var rpx2 = rfs.inc1 + 1;
    var zpx2 = zfs.inc1 + 1;
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var rb = rfs.b;
    var zb = zfs.b;
    int lix, rix;
    bool rb1;
    int pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                lix = li[lpx0]; --lpx0;
                rix = Prim.ToInt(rb[rpx0]);
                // With an inc1 of 2, consecutive elements read right positions p, p+3 and p+6,
                // before the inc2 jump.
                rpx0 += rpx2;
                ipfn = true;
                rb1 = lix < rix;
                zb[zpx0] = rb1;
                zpx0 += zpx2;
                if (apl.DATTN())
                    return;
                rpx0 += rpx1;
            }
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

/// <summary>
/// Int less-than against bool, ANDed over runs read with right stride inc1+1. For example, an inc1
/// of 1 with pcount0 of 2 compares right positions p, p+2 and p+4 against the same left element.
/// </summary>
internal static void ScexFn546(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    var rpx2 = rfs.inc1 + 1;
    var zpx2 = zfs.inc1 + 1;
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var rb = rfs.b;
    var zb = zfs.b;
    bool r;
    int ix, rix;
    bool rb1;
    bool ra, rb2;
    int pc0, pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                ix = li[lpx0];
                rix = Prim.ToInt(rb[rpx0]);
                rpx0 += rpx2;
                ipfn = true;
                // The seed pair for the run; the inner loop always adds at least one more pair.
                rb2 = ix < rix;
                for (pc0 = state.pcount0; ; )
                {
                    ra = rb2;
                    ix = li[lpx0];
                    rix = Prim.ToInt(rb[rpx0]);
                    rpx0 += rpx2;
                    ipfn = true;
                    rb2 = ix < rix;
                    r = rb2;
                    rb1 = ra;
                    ipfn = false;
                    // r holds the newest pair and rb1 the fold so far, so their AND is the fold
                    // including this pair.
                    rb2 = r & rb1;
                    if (--pc0 <= 0) break;
                }
                // The result steps by zfs.inc1+1, so results can be spaced apart in zb when inc1
                // is above 0.
                zb[zpx0] = rb2;
                zpx0 += zpx2;
                if (apl.DATTN())
                    return;
                // After the run the right position has already moved by (1+runs) times rpx2, and
                // inc2 is added on top.
                rpx0 += rpx1;
            }
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

/// <summary>
/// Int less-than against int, one pair per result, with every cursor stepping down by one; both
/// sides are int, so no conversion is done.
/// </summary>
internal static void ScexFn547(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var ri = rfs.i;
    var zb = zfs.b;
    int lix, rix;
    bool r;
    int pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                lix = li[lpx0]; --lpx0;
                rix = ri[rpx0]; --rpx0;
                ipfn = true;
                // This is an exact integer comparison, with no tolerance applied.
                r = lix < rix;
                zb[zpx0] = r; --zpx0;
                if (apl.DATTN())
                    return;
                // Only the right cursor takes inc2 here; the result takes its inc2 once per outer
                // pass.
                rpx0 += rpx1;
            }
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

/// <summary>
/// Int less-than against int, ANDed over runs: the left element is fixed per run, and the right and
/// result cursors step down by one.
/// </summary>
internal static void ScexFn548(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var ri = rfs.i;
    var zb = zfs.b;
    int lix, rix;
    bool r;
    bool ra, rb;
    int pc0, pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                lix = li[lpx0];
                rix = ri[rpx0]; --rpx0;
                ipfn = true;
                // Seeds r from the first pair before the loop combines the rest.
                r = lix < rix;
                for (pc0 = state.pcount0; ; )
                {
                    rb = r;
                    lix = li[lpx0];
                    rix = ri[rpx0]; --rpx0;
                    ipfn = true;
                    r = lix < rix;
                    ra = r;
                    ipfn = false;
                    // The AND keeps r false from the first failing pair to the end of the run.
                    r = ra & rb;
                    if (--pc0 <= 0) break;
                }
                // One bit per run, written downward.
                zb[zpx0] = r; --zpx0;
                if (apl.DATTN())
                    return;
                rpx0 += rpx1;
            }
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

/// <summary>
/// Int less-than against int, one pair per result: left walks down by one, while right and result
/// walk by inc1+1.
/// </summary>
internal static void ScexFn549(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    var rpx2 = rfs.inc1 + 1;
    var zpx2 = zfs.inc1 + 1;
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var ri = rfs.i;
    var zb = zfs.b;
    int lix, rix;
    bool r;
    int pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                lix = li[lpx0]; --lpx0;
                rix = ri[rpx0];
                // The right position advances by its own inc1, independent of the left decrement.
                rpx0 += rpx2;
                ipfn = true;
                r = lix < rix;
                // The result uses zfs.inc1, which can differ from the right step.
                zb[zpx0] = r;
                zpx0 += zpx2;
                if (apl.DATTN())
                    return;
                rpx0 += rpx1;
            }
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

/// <summary>
/// Int less-than against int, ANDed over runs with right stride inc1+1. For example, a left of 4
/// against rights of 5, 6 and 3 gives true, true and false, so the stored bit is false.
/// </summary>
internal static void ScexFn550(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    var rpx2 = rfs.inc1 + 1;
    var zpx2 = zfs.inc1 + 1;
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var ri = rfs.i;
    var zb = zfs.b;
    bool r;
    int ix, rix;
    bool rb, ra;
    int pc0, pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                ix = li[lpx0];
                rix = ri[rpx0];
                rpx0 += rpx2;
                ipfn = true;
                // Seeds rb from the run's first pair.
                rb = ix < rix;
                for (pc0 = state.pcount0; ; )
                {
                    ra = rb;
                    ix = li[lpx0];
                    rix = ri[rpx0];
                    rpx0 += rpx2;
                    ipfn = true;
                    rb = ix < rix;
                    r = rb;
                    ipfn = false;
                    // ra keeps the earlier fold while rb and r hold the new pair, and their AND
                    // becomes the new fold.
                    rb = r & ra;
                    if (--pc0 <= 0) break;
                }
                zb[zpx0] = rb;
                zpx0 += zpx2;
                if (apl.DATTN())
                    return;
                rpx0 += rpx1;
            }
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

/// <summary>
/// Tolerant less-than of int left against double right, one pair per result, with all cursors
/// stepping down by one.
/// </summary>
internal static void ScexFn551(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    var quadCT = apl.QuadCT;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var rd = rfs.d;
    var zb = zfs.b;
    double lx;
    double rx;
    bool rb;
    int pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                // The int is widened to double so it can go through qctcomp with apl.QuadCT.
                lx = Prim.ToDouble(li[lpx0]); --lpx0;
                rx = rd[rpx0]; --rpx0;
                ipfn = true;
                // Only a negative qctcomp result counts as less-than; zero and positive results
                // both give false.
                rb = BrideTo.Data.Num.qctcomp(lx, rx, quadCT) < 0;
                zb[zpx0] = rb; --zpx0;
                if (apl.DATTN())
                    return;
                rpx0 += rpx1;
            }
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

/// <summary>
/// Tolerant less-than, int against double, ANDed over runs: the left element is fixed per run, and
/// the right and result cursors step down.
/// </summary>
internal static void ScexFn552(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    var quadCT = apl.QuadCT;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var rd = rfs.d;
    var zb = zfs.b;
    bool r;
    double lx;
    double rx;
    bool ra, rb;
    int pc0, pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                lx = Prim.ToDouble(li[lpx0]);
                rx = rd[rpx0]; --rpx0;
                ipfn = true;
                // Seeds rb with the first tolerant comparison of the run.
                rb = BrideTo.Data.Num.qctcomp(lx, rx, quadCT) < 0;
                for (pc0 = state.pcount0; ; )
                {
                    ra = rb;
                    lx = Prim.ToDouble(li[lpx0]);
                    rx = rd[rpx0]; --rpx0;
                    ipfn = true;
                    rb = BrideTo.Data.Num.qctcomp(lx, rx, quadCT) < 0;
                    r = rb;
                    ipfn = false;
                    // ra carries the fold so far, so any pair that is not less makes the run's bit
                    // false.
                    rb = r & ra;
                    if (--pc0 <= 0) break;
                }
                zb[zpx0] = rb; --zpx0;
                if (apl.DATTN())
                    return;
                rpx0 += rpx1;
            }
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

/// <summary>
/// Tolerant less-than, int against double, one pair per result: left steps down by one, while right
/// and result move by inc1+1.
/// </summary>
internal static void ScexFn553(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    var quadCT = apl.QuadCT;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    var rpx2 = rfs.inc1 + 1;
    var zpx2 = zfs.inc1 + 1;
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var rd = rfs.d;
    var zb = zfs.b;
    double lx;
    double rx;
    bool r;
    int pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                lx = Prim.ToDouble(li[lpx0]); --lpx0;
                rx = rd[rpx0];
                rpx0 += rpx2;
                ipfn = true;
                // Same sign test as the other tolerant less-than kernels: a negative result means
                // less.
                r = BrideTo.Data.Num.qctcomp(lx, rx, quadCT) < 0;
                zb[zpx0] = r;
                zpx0 += zpx2;
                if (apl.DATTN())
                    return;
                rpx0 += rpx1;
            }
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

/// <summary>
/// Tolerant less-than, int against double, ANDed over runs with right stride inc1+1; the left
/// element moves only when an outer pass adds lfs.inc3.
/// </summary>
internal static void ScexFn554(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    var quadCT = apl.QuadCT;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    var rpx2 = rfs.inc1 + 1;
    var zpx2 = zfs.inc1 + 1;
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var rd = rfs.d;
    var zb = zfs.b;
    bool r;
    double lx;
    double rx;
    bool rb, ra;
    int pc0, pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                lx = Prim.ToDouble(li[lpx0]);
                rx = rd[rpx0];
                rpx0 += rpx2;
                ipfn = true;
                // Seeds rb with the run's first pair; the loop folds in at least one more.
                rb = BrideTo.Data.Num.qctcomp(lx, rx, quadCT) < 0;
                for (pc0 = state.pcount0; ; )
                {
                    ra = rb;
                    lx = Prim.ToDouble(li[lpx0]);
                    rx = rd[rpx0];
                    rpx0 += rpx2;
                    ipfn = true;
                    rb = BrideTo.Data.Num.qctcomp(lx, rx, quadCT) < 0;
                    r = rb;
                    ipfn = false;
                    // Folds the newest pair into ra with AND.
                    rb = r & ra;
                    if (--pc0 <= 0) break;
                }
                zb[zpx0] = rb;
                zpx0 += zpx2;
                if (apl.DATTN())
                    return;
                rpx0 += rpx1;
            }
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

/// <summary>
/// Int greater-than against bool, one pair per result, with all cursors stepping down by one; the
/// same walk as ScexFn543 with &gt; in place of &lt;.
/// </summary>
internal static void ScexFn555(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var rb = rfs.b;
    var zb = zfs.b;
    int lix, rix;
    bool rb1;
    int pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                lix = li[lpx0]; --lpx0;
                // Prim.ToInt makes the bool comparable as an int.
                rix = Prim.ToInt(rb[rpx0]); --rpx0;
                ipfn = true;
                rb1 = lix > rix;
                zb[zpx0] = rb1; --zpx0;
                if (apl.DATTN())
                    return;
                rpx0 += rpx1;
            }
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

/// <summary>
/// Int greater-than against bool, ANDed over runs: the left element is fixed per run, and the right
/// and result cursors step down, as in ScexFn544 with the comparison reversed.
/// </summary>
internal static void ScexFn556(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var rb = rfs.b;
    var zb = zfs.b;
    int lix, rix;
    bool r;
    bool ra, rb1;
    int pc0, pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                lix = li[lpx0];
                rix = Prim.ToInt(rb[rpx0]); --rpx0;
                ipfn = true;
                r = lix > rix;
                for (pc0 = state.pcount0; ; )
                {
                    rb1 = r;
                    lix = li[lpx0];
                    rix = Prim.ToInt(rb[rpx0]); --rpx0;
                    ipfn = true;
                    r = lix > rix;
                    ra = r;
                    ipfn = false;
                    // rb1 holds the fold so far and ra the newest pair, so one false pair makes
                    // the run false.
                    r = ra & rb1;
                    if (--pc0 <= 0) break;
                }
                zb[zpx0] = r; --zpx0;
                if (apl.DATTN())
                    return;
                rpx0 += rpx1;
            }
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

/// <summary>
/// Int greater-than against bool, one pair per result: left steps down by one, while right and
/// result move by inc1+1.
/// </summary>
internal static void ScexFn557(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    var rpx2 = rfs.inc1 + 1;
    var zpx2 = zfs.inc1 + 1;
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var rb = rfs.b;
    var zb = zfs.b;
    int lix, rix;
    bool rb1;
    int pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                lix = li[lpx0]; --lpx0;
                rix = Prim.ToInt(rb[rpx0]);
                rpx0 += rpx2;
                ipfn = true;
                // A strict greater-than, so equal values give false.
                rb1 = lix > rix;
                zb[zpx0] = rb1;
                zpx0 += zpx2;
                if (apl.DATTN())
                    return;
                rpx0 += rpx1;
            }
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

/// <summary>
/// Int greater-than against bool, ANDed over runs with right and result stride inc1+1 and the left
/// element held fixed per run.
/// </summary>
internal static void ScexFn558(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    var rpx2 = rfs.inc1 + 1;
    var zpx2 = zfs.inc1 + 1;
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var rb = rfs.b;
    var zb = zfs.b;
    bool r;
    int ix, rix;
    bool ra, rb2;
    int pc0, pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                ix = li[lpx0];
                rix = Prim.ToInt(rb[rpx0]);
                rpx0 += rpx2;
                ipfn = true;
                rb2 = ix > rix;
                for (pc0 = state.pcount0; ; )
                {
                    ra = rb2;
                    ix = li[lpx0];
                    rix = Prim.ToInt(rb[rpx0]);
                    rpx0 += rpx2;
                    ipfn = true;
                    rb2 = ix > rix;
                    r = rb2;
                    ipfn = false;
                    // ra is the fold before this pair; ANDing keeps the bit true only if every
                    // pair so far was greater.
                    rb2 = r & ra;
                    if (--pc0 <= 0) break;
                }
                zb[zpx0] = rb2;
                zpx0 += zpx2;
                if (apl.DATTN())
                    return;
                rpx0 += rpx1;
            }
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

/// <summary>
/// Int greater-than against int, one pair per result, with every cursor stepping down by one and no
/// conversion.
/// </summary>
internal static void ScexFn559(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var ri = rfs.i;
    var zb = zfs.b;
    int lix, rix;
    bool r;
    int pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                lix = li[lpx0]; --lpx0;
                rix = ri[rpx0]; --rpx0;
                ipfn = true;
                r = lix > rix;
                zb[zpx0] = r; --zpx0;
                if (apl.DATTN())
                    return;
                // Only the right cursor takes its inc2 jump per element.
                rpx0 += rpx1;
            }
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

/// <summary>
/// Int greater-than against int, ANDed over runs: the left element is fixed per run, and the right
/// and result cursors step down. For example, a left of 7 against rights of 2, 5 and 9 folds true,
/// true, false to false.
/// </summary>
internal static void ScexFn560(BrideTo.Core.Scex.ScexState state)
{
    BrideTo.Core.Apl apl = state.Apl;
    var lfs = state.lfcs;
    var rfs = state.rfcs;
    var zfs = state.zfcs;
    var lpx0 = lfs.px;
    var rpx0 = rfs.px;
    var zpx0 = zfs.px;
    var rpx1 = rfs.inc2;
    var zpx1 = zfs.inc2;
    var lpx3 = lfs.inc3;
    var rpx3 = rfs.inc3;
    var li = lfs.i;
    var ri = rfs.i;
    var zb = zfs.b;
    bool r;
    int lix, rix;
    bool rb1, rb;
    int pc0, pc1, pc2;
    ref var ipfn = ref state.ipfnR;
    for (pc2 = state.pcount2; pc2 > 0; --pc2)
        {
            for (pc1 = state.pcount1; pc1 > 0; --pc1)
            {
                lix = li[lpx0];
                rix = ri[rpx0]; --rpx0;
                ipfn = true;
                // Seeds rb1 from the run's first pair.
                rb1 = lix > rix;
                for (pc0 = state.pcount0; ; )
                {
                    rb = rb1;
                    lix = li[lpx0];
                    rix = ri[rpx0]; --rpx0;
                    ipfn = true;
                    rb1 = lix > rix;
                    r = rb1;
                    ipfn = false;
                    // rb is the earlier fold, so rb1 becomes true only if every pair in the run so
                    // far is greater.
                    rb1 = r & rb;
                    if (--pc0 <= 0) break;
                }
                zb[zpx0] = rb1; --zpx0;
                if (apl.DATTN())
                    return;
                rpx0 += rpx1;
            }
            lpx0 += lpx3;
            rpx0 += rpx3;
            zpx0 += zpx1;
        }
    
    lfs.px = lpx0; rfs.px = rpx0; zfs.px = zpx0;
}

}
