/*
 * Kernels that pair each double from the left cursor with a run of right-hand elements and write
 * one result per pair to the result cursor. Every method copies the three cursor positions from
 * ScexState into locals and runs an outer loop of pcount0 left elements around an inner loop of
 * pcount1 right elements. After each inner run the Apl object's DATTN is polled, the right
 * position moves by the right cursor's inc2, and at the end the advanced positions are stored
 * back. The right operand may come from bool, int or double storage. The first kernel writes
 * doubles through Prim.SHRIEKdddA; the comparison and logical kernels write bools.
 */
using System.Runtime.CompilerServices;
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;
// ReSharper disable InconsistentNaming

namespace BrideTo.Scex;

public partial class ScexFns
{
#pragma warning disable CA1822 // Mark members as static
    /// <summary>
    /// Fills the double result array with Prim.SHRIEKdddA applied to each left double and each
    /// right double in the run, with the Apl object passed as the third argument. Trace with
    /// pcount0 = 2, pcount1 = 3, inc2 = -3 and all positions 0: left[0] meets right[0..2] and the
    /// right position reaches 3, then inc2 brings it back to 0, so left[1] meets right[0..2] again.
    /// Six results land in z[0..5], and the stored positions end as 2, 0 and 6.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1918(ScexState state)
    {
        // PRIM_SCIEX_DbNotDb
        var __a = state.Apl;
        // The cursors are objects taken from the state, and their px fields change only at the
        // very end of the method.
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        // Positions are advanced in locals, so each cursor field gets a single write once the
        // loops finish.
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        // Here all three arrays are double: left and right are read from d and results go into d.
        var __la = __lfcs.d;
        var __ra = __rfcs.d;
        var __z = __zfcs.d;
        // Both loops are do-while, so each body runs at least once. A count of 0 or below still
        // gives one pass, because the decrement takes it to zero or less only after the body has
        // run.
        var polylen0 = state.pcount0;
        double __rav;
        do
        {
            // One left element is fetched per outer pass and held for the whole inner run, so the
            // left position rises by exactly pcount0 on a full call.
            var __lavb0 = __la[__lpx++];
            // The inner count is reloaded from the state on every outer pass, because the inner
            // loop's decrement uses it up.
            var polylen1 = state.pcount1;
            do
            {
                // Right elements are read one after another with no stride. Any jump between runs
                // comes only from inc2 after the run.
                __rav = __ra[__rpx++];
                var __zv = Prim.SHRIEKdddA(__lavb0, __rav, __a);
                // Result slots fill in strict order, one per pair, so a full call raises the
                // result position by pcount0 times pcount1.
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            // Reached only when DATTN reported false. On the early return above, the three px
            // fields keep their values from entry, even though the result slots written so far
            // keep their values. The step is applied after every run, including the last, so the
            // stored right position already includes the final inc2.
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        // Writing back the right position makes its px reflect the last inc2 step as well as the
        // elements read.
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1919(ScexState state)
    {
        // PRIM_SCIEX_C_EqualDb
        var __a = state.Apl;
        // QuadCT is read once before the loops, so the whole call compares with a single value.
        var qct = __a.QuadCT;
        //
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        // Right is read from the bool array b and results go into the bool array b, while left
        // stays in d.
        var __ra = __rfcs.b;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        double __rav;
        bool __zv;
        do
        {
            var __lavb0 = __la[__lpx++];
            var polylen1 = state.pcount1;
            do
            {
                // Widening happens inside the inner loop, because the right value changes on every
                // step.
                __rav = Prim.ToDouble(__ra[__rpx++]);
                // Only the zero test matters for equality; the sign of a nonzero result is
                // ignored.
                __zv = (Num.qctcomp(__lavb0, __rav, qct) == 0);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            // As in every kernel here, pcount1 right elements are used up, and then inc2 is added
            // before the next left element is taken.
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1920(ScexState state)
    {
        // PRIM_SCIEX_C_EqualDi
        var __a = state.Apl;
        var qct = __a.QuadCT;
        //
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        // The right operand is int storage, while the result is still the bool array b.
        var __ra = __rfcs.i;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        double __rav;
        bool __zv;
        do
        {
            var __lavb0 = __la[__lpx++];
            var polylen1 = state.pcount1;
            do
            {
                __rav = Prim.ToDouble(__ra[__rpx++]);
                __zv = (Num.qctcomp(__lavb0, __rav, qct) == 0);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            // When DATTN stopped the call, this step was never reached; otherwise it comes after
            // the DATTN poll.
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// Tolerant equality of double against double, with no conversion on either side before
    /// qctcomp.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1921(ScexState state)
    {
        // PRIM_SCIEX_C_EqualDd
        var __a = state.Apl;
        var qct = __a.QuadCT;
        //
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.d;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        double __rav;
        bool __zv;
        do
        {
            var __lavb0 = __la[__lpx++];
            var polylen1 = state.pcount1;
            do
            {
                __rav = __ra[__rpx++];
                // For the same pair and QuadCT, this test and the one in ScexFn1924 always give
                // opposite results.
                __zv = (Num.qctcomp(__lavb0, __rav, qct) == 0);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// Tolerant inequality of a left double against a widened right bool: true wherever qctcomp
    /// returns anything other than zero.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1922(ScexState state)
    {
        // PRIM_SCIEX_C_NequalDb
        var __a = state.Apl;
        var qct = __a.QuadCT;
        //
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.b;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        double __rav;
        bool __zv;
        do
        {
            var __lavb0 = __la[__lpx++];
            var polylen1 = state.pcount1;
            do
            {
                __rav = Prim.ToDouble(__ra[__rpx++]);
                // Any nonzero result, positive or negative, counts as unequal, so this is the
                // exact negation of the test in ScexFn1919.
                __zv = (Num.qctcomp(__lavb0, __rav, qct) != 0);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            // The right position advances by pcount1 during the run and then by inc2, the same
            // pattern as the equality kernels.
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1923(ScexState state)
    {
        // PRIM_SCIEX_C_NequalDi
        var __a = state.Apl;
        var qct = __a.QuadCT;
        //
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.i;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        double __rav;
        bool __zv;
        do
        {
            var __lavb0 = __la[__lpx++];
            var polylen1 = state.pcount1;
            do
            {
                __rav = Prim.ToDouble(__ra[__rpx++]);
                // A nonzero qctcomp result stores true, the negation of the test in ScexFn1920.
                __zv = (Num.qctcomp(__lavb0, __rav, qct) != 0);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            // The early return above leaves all three px fields as they were on entry.
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// Tolerant inequality of double against double, reading both sides directly from d.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1924(ScexState state)
    {
        // PRIM_SCIEX_C_NequalDd
        var __a = state.Apl;
        var qct = __a.QuadCT;
        //
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.d;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        double __rav;
        bool __zv;
        do
        {
            var __lavb0 = __la[__lpx++];
            var polylen1 = state.pcount1;
            do
            {
                __rav = __ra[__rpx++];
                // For the same pair and QuadCT, this gives the opposite of the equality test in
                // ScexFn1921.
                __zv = (Num.qctcomp(__lavb0, __rav, qct) != 0);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// Stores true where qctcomp of the left double against the widened right bool is negative.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1925(ScexState state)
    {
        // PRIM_SCIEX_C_LessDb
        var __a = state.Apl;
        // QuadCT is fetched once and passed to every qctcomp call in this call.
        var qct = __a.QuadCT;
        //
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.b;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        double __rav;
        bool __zv;
        do
        {
            var __lavb0 = __la[__lpx++];
            var polylen1 = state.pcount1;
            do
            {
                __rav = Prim.ToDouble(__ra[__rpx++]);
                // A strictly negative result is required, so a pair that qctcomp scores as zero
                // stores false here.
                __zv = (Num.qctcomp(__lavb0, __rav, qct) < 0);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            // The stride is applied only after DATTN has been checked, so a stopped call does not
            // record a partial step.
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1926(ScexState state)
    {
        // PRIM_SCIEX_C_LessDi
        var __a = state.Apl;
        var qct = __a.QuadCT;
        //
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.i;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        double __rav;
        bool __zv;
        do
        {
            var __lavb0 = __la[__lpx++];
            var polylen1 = state.pcount1;
            do
            {
                __rav = Prim.ToDouble(__ra[__rpx++]);
                // For any pair, this result and the one from ScexFn1935 are opposites, since >= 0
                // is the exact negation of < 0.
                __zv = (Num.qctcomp(__lavb0, __rav, qct) < 0);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// The negative-result test for double against double, with no widening on either side.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1927(ScexState state)
    {
        // PRIM_SCIEX_C_LessDd
        var __a = state.Apl;
        var qct = __a.QuadCT;
        //
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.d;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        double __rav;
        bool __zv;
        do
        {
            var __lavb0 = __la[__lpx++];
            var polylen1 = state.pcount1;
            do
            {
                __rav = __ra[__rpx++];
                // Both sides come straight from d. The left value was fetched once for this outer
                // pass and is reused for every element in the run.
                __zv = (Num.qctcomp(__lavb0, __rav, qct) < 0);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            // Added once per outer pass, so over a full call the right position moves by pcount0
            // times pcount1 plus pcount0 times inc2.
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// Stores true where qctcomp of the left double against the widened right bool is zero or
    /// negative.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1928(ScexState state)
    {
        // PRIM_SCIEX_C_LeqDb
        var __a = state.Apl;
        var qct = __a.QuadCT;
        //
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.b;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        double __rav;
        bool __zv;
        do
        {
            var __lavb0 = __la[__lpx++];
            var polylen1 = state.pcount1;
            do
            {
                __rav = Prim.ToDouble(__ra[__rpx++]);
                // The result is the union of the equal and negative cases, so it is true exactly
                // where either ScexFn1919 or ScexFn1925 would store true.
                __zv = (Num.qctcomp(__lavb0, __rav, qct) <= 0);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            // Skipped on an early return; the left, right and result px fields are then not
            // updated either.
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1929(ScexState state)
    {
        // PRIM_SCIEX_C_LeqDi
        var __a = state.Apl;
        var qct = __a.QuadCT;
        //
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.i;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        double __rav;
        bool __zv;
        do
        {
            var __lavb0 = __la[__lpx++];
            var polylen1 = state.pcount1;
            do
            {
                __rav = Prim.ToDouble(__ra[__rpx++]);
                // The opposite of the greater test in ScexFn1932 for the same pair, since <= 0
                // negates > 0.
                __zv = (Num.qctcomp(__lavb0, __rav, qct) <= 0);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// The zero-or-negative test for double against double, reading both sides from d.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1930(ScexState state)
    {
        // PRIM_SCIEX_C_LeqDd
        var __a = state.Apl;
        var qct = __a.QuadCT;
        //
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.d;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        double __rav;
        bool __zv;
        do
        {
            var __lavb0 = __la[__lpx++];
            var polylen1 = state.pcount1;
            do
            {
                __rav = __ra[__rpx++];
                // No conversion happens here; the only per-element work is the qctcomp call and
                // the store.
                __zv = (Num.qctcomp(__lavb0, __rav, qct) <= 0);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// Stores true where qctcomp of the left double against the widened right bool is strictly
    /// positive.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1931(ScexState state)
    {
        // PRIM_SCIEX_C_GreaterDb
        var __a = state.Apl;
        var qct = __a.QuadCT;
        //
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.b;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        double __rav;
        bool __zv;
        do
        {
            var __lavb0 = __la[__lpx++];
            var polylen1 = state.pcount1;
            do
            {
                __rav = Prim.ToDouble(__ra[__rpx++]);
                // A zero result stores false, so pairs that count as equal under QuadCT are never
                // reported as greater.
                __zv = (Num.qctcomp(__lavb0, __rav, qct) > 0);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            // The same stepping as the other kernels: the inner run, the DATTN poll, then inc2.
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1932(ScexState state)
    {
        // PRIM_SCIEX_C_GreaterDi
        var __a = state.Apl;
        var qct = __a.QuadCT;
        //
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.i;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        double __rav;
        bool __zv;
        do
        {
            var __lavb0 = __la[__lpx++];
            var polylen1 = state.pcount1;
            do
            {
                __rav = Prim.ToDouble(__ra[__rpx++]);
                // For the same pair and QuadCT, this is the negation of the test in ScexFn1929.
                __zv = (Num.qctcomp(__lavb0, __rav, qct) > 0);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// The strictly positive test for double against double, reading both sides from d.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1933(ScexState state)
    {
        // PRIM_SCIEX_C_GreaterDd
        var __a = state.Apl;
        var qct = __a.QuadCT;
        //
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.d;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        double __rav;
        bool __zv;
        do
        {
            var __lavb0 = __la[__lpx++];
            var polylen1 = state.pcount1;
            do
            {
                __rav = __ra[__rpx++];
                // This is the opposite of ScexFn1930 on the same inputs, because > 0 and <= 0
                // split every result.
                __zv = (Num.qctcomp(__lavb0, __rav, qct) > 0);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// Stores true where qctcomp of the left double against the widened right bool is zero or
    /// positive.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1934(ScexState state)
    {
        // PRIM_SCIEX_C_GeqDb
        var __a = state.Apl;
        var qct = __a.QuadCT;
        //
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.b;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        double __rav;
        bool __zv;
        do
        {
            var __lavb0 = __la[__lpx++];
            var polylen1 = state.pcount1;
            do
            {
                __rav = Prim.ToDouble(__ra[__rpx++]);
                // The union of the equal and positive cases, and the exact negation of the test in
                // ScexFn1925.
                __zv = (Num.qctcomp(__lavb0, __rav, qct) >= 0);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            // A full call leaves the result position advanced by pcount0 times pcount1, whatever
            // inc2 is.
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1935(ScexState state)
    {
        // PRIM_SCIEX_C_GeqDi
        var __a = state.Apl;
        var qct = __a.QuadCT;
        //
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.i;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        double __rav;
        bool __zv;
        do
        {
            var __lavb0 = __la[__lpx++];
            var polylen1 = state.pcount1;
            do
            {
                __rav = Prim.ToDouble(__ra[__rpx++]);
                // Equal pairs store true here, unlike in ScexFn1932, which needs a strictly
                // positive result.
                __zv = (Num.qctcomp(__lavb0, __rav, qct) >= 0);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// The zero-or-positive test for double against double, reading both sides from d.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1936(ScexState state)
    {
        // PRIM_SCIEX_C_GeqDd
        var __a = state.Apl;
        var qct = __a.QuadCT;
        //
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.d;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        double __rav;
        bool __zv;
        do
        {
            var __lavb0 = __la[__lpx++];
            var polylen1 = state.pcount1;
            do
            {
                __rav = __ra[__rpx++];
                // For the same pair, this result and the one from ScexFn1927 are opposites.
                __zv = (Num.qctcomp(__lavb0, __rav, qct) >= 0);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// Logical and of the left double, turned into a bool by Prim.ToBool, against right bools used
    /// as stored. QuadCT is not read, and the Apl object is used only for the DATTN poll.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1937(ScexState state)
    {
        // PRIM_SCIEX_AndBb
        var __a = state.Apl;
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        // The right operand is the bool array b, so no conversion is needed inside the inner loop.
        var __ra = __rfcs.b;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        bool __rav, __zv;
        do
        {
            // The left conversion happens once per outer pass, because the left value is fixed
            // across the run.
            var __lavb0 = Prim.ToBool(__la[__lpx++]);
            var polylen1 = state.pcount1;
            do
            {
                __rav = __ra[__rpx++];
                // True only when both the converted left value and the right value are true.
                __zv = __lavb0 & __rav;
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            // Here, as in every kernel, DATTN is polled once per outer pass and not per element,
            // so a run of pcount1 elements always finishes before a stop can take effect.
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// Logical and with the right operand read from the int array i and turned into a bool by
    /// Prim.ToBool on each inner step.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1938(ScexState state)
    {
        // PRIM_SCIEX_AndBi
        var __a = state.Apl;
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.i;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        bool __rav, __zv;
        do
        {
            var __lavb0 = Prim.ToBool(__la[__lpx++]);
            var polylen1 = state.pcount1;
            do
            {
                // Each right int is converted separately, while the left bool was converted once
                // for the whole run.
                __rav = Prim.ToBool(__ra[__rpx++]);
                __zv = __lavb0 & __rav;
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// Logical and with the right operand read from the double array d and turned into a bool by
    /// Prim.ToBool.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1939(ScexState state)
    {
        // PRIM_SCIEX_AndBd
        var __a = state.Apl;
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.d;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        bool __rav, __zv;
        do
        {
            var __lavb0 = Prim.ToBool(__la[__lpx++]);
            var polylen1 = state.pcount1;
            do
            {
                // Both operands pass through Prim.ToBool, so the stored result depends only on how
                // that call maps each double.
                __rav = Prim.ToBool(__ra[__rpx++]);
                __zv = __lavb0 & __rav;
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// Logical or of the left double, turned into a bool by Prim.ToBool, against right bools read
    /// directly from b.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1940(ScexState state)
    {
        // PRIM_SCIEX_OrBb
        var __a = state.Apl;
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.b;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        bool __rav, __zv;
        do
        {
            var __lavb0 = Prim.ToBool(__la[__lpx++]);
            var polylen1 = state.pcount1;
            do
            {
                __rav = __ra[__rpx++];
                // False only when both the converted left value and the right value are false.
                __zv = __lavb0 | __rav;
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            // The stride step follows the DATTN poll, the same as in the comparison kernels.
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// Logical or with the right operand read from the int array i and converted by Prim.ToBool.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1941(ScexState state)
    {
        // PRIM_SCIEX_OrBi
        var __a = state.Apl;
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.i;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        bool __rav, __zv;
        do
        {
            var __lavb0 = Prim.ToBool(__la[__lpx++]);
            var polylen1 = state.pcount1;
            do
            {
                __rav = Prim.ToBool(__ra[__rpx++]);
                // If the converted left value is true, every result in this run is true, although
                // the right elements are still read and the right position still advances.
                __zv = __lavb0 | __rav;
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// Logical or with the right operand read from the double array d and converted by Prim.ToBool.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1942(ScexState state)
    {
        // PRIM_SCIEX_OrBd
        var __a = state.Apl;
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.d;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        bool __rav, __zv;
        do
        {
            var __lavb0 = Prim.ToBool(__la[__lpx++]);
            var polylen1 = state.pcount1;
            do
            {
                __rav = Prim.ToBool(__ra[__rpx++]);
                // The result is written in order into the bool array b, one slot per pair.
                __zv = __lavb0 | __rav;
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// Negated and: the left double is turned into a bool by Prim.ToBool, and the right bools are
    /// read as stored.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1943(ScexState state)
    {
        // PRIM_SCIEX_NandBb
        var __a = state.Apl;
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.b;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        bool __rav, __zv;
        do
        {
            var __lavb0 = Prim.ToBool(__la[__lpx++]);
            var polylen1 = state.pcount1;
            do
            {
                __rav = __ra[__rpx++];
                // False only when both operands are true, and true in the other three cases.
                __zv = !(__lavb0 & __rav);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            // On a full call the left position rises by pcount0, the result position by pcount0
            // times pcount1, and the right position by both the elements read and every inc2.
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// Negated and with the right operand read from the int array i and converted by Prim.ToBool.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1944(ScexState state)
    {
        // PRIM_SCIEX_NandBi
        var __a = state.Apl;
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.i;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        bool __rav, __zv;
        do
        {
            var __lavb0 = Prim.ToBool(__la[__lpx++]);
            var polylen1 = state.pcount1;
            do
            {
                __rav = Prim.ToBool(__ra[__rpx++]);
                // Each result is the exact negation of what ScexFn1938 stores for the same pair.
                __zv = !(__lavb0 & __rav);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// Negated and with the right operand read from the double array d and converted by
    /// Prim.ToBool.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1945(ScexState state)
    {
        // PRIM_SCIEX_NandBd
        var __a = state.Apl;
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.d;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        bool __rav, __zv;
        do
        {
            var __lavb0 = Prim.ToBool(__la[__lpx++]);
            var polylen1 = state.pcount1;
            do
            {
                __rav = Prim.ToBool(__ra[__rpx++]);
                // Each result is the exact negation of what ScexFn1939 stores for the same pair.
                __zv = !(__lavb0 & __rav);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// Negated or: the left double is turned into a bool by Prim.ToBool, and the right bools are
    /// read as stored.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1946(ScexState state)
    {
        // PRIM_SCIEX_NorBb
        var __a = state.Apl;
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.b;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        bool __rav, __zv;
        do
        {
            var __lavb0 = Prim.ToBool(__la[__lpx++]);
            var polylen1 = state.pcount1;
            do
            {
                __rav = __ra[__rpx++];
                // True only when both operands are false.
                __zv = !(__lavb0 | __rav);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            // Skipped when DATTN stops the call, so the cursors then keep their entry positions.
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++

    /// <summary>
    /// Negated or with the right operand read from the int array i and converted by Prim.ToBool.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] // Aggressive Inlining
    internal static void ScexFn1947(ScexState state)
    {
        // PRIM_SCIEX_NorBi
        var __a = state.Apl;
        var __lfcs = state.lfcs;
        var __rfcs = state.rfcs;
        var __zfcs = state.zfcs;
        var __lpx = __lfcs.px;
        var __rpx = __rfcs.px;
        var __zpx = __zfcs.px;
        //
        var __rinc2 = __rfcs.inc2;
        var __la = __lfcs.d;
        var __ra = __rfcs.i;
        var __z = __zfcs.b;
        var polylen0 = state.pcount0;
        bool __rav, __zv;
        do
        {
            var __lavb0 = Prim.ToBool(__la[__lpx++]);
            var polylen1 = state.pcount1;
            do
            {
                __rav = Prim.ToBool(__ra[__rpx++]);
                // If the converted left value is true, every result in this run is false.
                __zv = !(__lavb0 | __rav);
                __z[__zpx++] = __zv;
            }
            while (--polylen1 > 0); // r1 loop 
            //
            if (__a.DATTN()) // should we break out?
                return;
            __rpx += __rinc2;
        }
        while (--polylen0 > 0); // r0 loop 	
        //
        __lfcs.px = __lpx;
        // Written back together with the left and result positions, which happens only when both
        // loops ran to completion.
        __rfcs.px = __rpx;
        __zfcs.px = __zpx;
    } // APL_SINGLE_++
#pragma warning restore CA1822 // Mark members as static
}
