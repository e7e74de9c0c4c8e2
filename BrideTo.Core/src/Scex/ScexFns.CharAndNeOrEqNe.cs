/*
 * Compares a character left operand (a byte one in ScexFn1135) with a character or byte right
 * operand, one pair at a time, and stores each equal or not-equal outcome in the result's
 * BoolArray. Each ScexFn copies px and the strides inc1, inc2 and inc3 from state.lfcs, state.rfcs
 * and state.zfcs into locals. It then walks state.pcount2 rows of state.pcount1 results and writes
 * the moved positions back to px, so a later call on the same state carries on from there. The
 * functions with a do-while in the inner loop fold further comparisons into each result, with AND
 * in ScexFn1118 and OR in the rest. Every comparison sets the shared state.ipfnR flag, and
 * apl.DATTN() is polled after each stored result.
 */
using BrideTo.Base;
using BrideTo.Data;
using BrideTo.Core;
using BrideTo.Core.Scex;

namespace BrideTo.Scex
{
    public partial class ScexFns
    {
        /// <summary>
        /// Stores lval != rval for char pairs. The left index falls by one per result, while the
        /// right and result indices rise by inc1 + 1 per result. Example with pcount1 = 3, lfcs.px
        /// = 10 and lfcs.inc3 = 5: the first row reads left 10, 9 and 8, leaving lpx1 at 7, and the
        /// row step moves it to 12 for the next row.
        /// </summary>
        internal static void ScexFn1117(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            // The cursors live in locals for the whole run and reach the ScexFcs objects only in
            // the write-back at the end; an early return leaves every px at its entry value.
            int lpx1 = lfcs.px;
            int rpx3 = rfcs.px;
            int zpx3 = zfcs.px;
            int rinc1, zinc1, rinc2, zinc2;
            int linc3, rinc3;
            char[] lc2 = lfcs.c;
            char[] rc2 = rfcs.c;
            BoolArray zb2 = zfcs.b;

            int lval;
            int rval;
            bool zval;

            int l11;
            int r11;
            ref bool ipfnR = ref state.ipfnR;

            // The + 1 is applied once here, so each read moves the index by inc1 + 1. With inc1 =
            // 0 successive reads are adjacent, and with inc1 = 2 every third element is read.
            rinc1 = rfcs.inc1 + 1;
            zinc1 = zfcs.inc1 + 1;
            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            // pcount2 rows of pcount1 results each. If pcount2 is zero or negative, neither loop
            // runs and the px fields are rewritten with their own values.
            for (r11 = state.pcount2; r11 > 0; r11--)
            {
                // If pcount1 is zero or negative, no element is read, but the row steps below
                // still move all three cursors once per row.
                for (l11 = state.pcount1; l11 > 0; l11--)
                {
                    lval = Prim.C2I(lc2[lpx1]); lpx1--;
                    rval = Prim.C2I(rc2[rpx3]); rpx3 += rinc1;
                    // ipfnR is a ref to state.ipfnR, so the caller sees this store at once, even
                    // when the method later returns early.
                    ipfnR = true;
                    zval = lval != rval;
                    zb2[zpx3] = zval; zpx3 += zinc1;
                    // Polled after the store, so when DATTN reports true the current result is
                    // already in zb2. The method then returns without copying the cursors back to
                    // lfcs, rfcs or zfcs.
                    if (apl.DATTN()) return;
                    // inc2 is added after each result, on top of the per-read step, so the right
                    // side can skip a gap between one result's element and the next.
                    rpx3 += rinc2;
                }
                // Row steps: the inc3 of each operand and the result's inc2 are added once per
                // row, after that row's pcount1 results.
                lpx1 += linc3;
                rpx3 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r11=state.pcount2;r11>0;r11--)
            // Storing the final positions lets the next call on this state resume from where this
            // one stopped.
            lfcs.px = lpx1;
            rfcs.px = rpx3;
            zfcs.px = zpx3;
        }	// end of void ScexFn1117 (ScexState state)


        /// <summary>
        /// Each result is the AND of several != comparisons. Within a row the left index never
        /// moves, so one left char is tested against successive right chars. The stored value is
        /// true only when that left char differs from every right char read for it.
        /// </summary>
        internal static void ScexFn1118(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx1 = lfcs.px;
            int rpx3 = rfcs.px;
            int zpx3 = zfcs.px;
            int rinc1, zinc1, rinc2, zinc2;
            int linc3, rinc3;
            char[] lc2 = lfcs.c;
            char[] rc2 = rfcs.c;
            BoolArray zb2 = zfcs.b;

            bool zval;
            int l44;
            int lval;
            int rval;
            bool lval2;

            int r44;
            ref bool ipfnR = ref state.ipfnR;

            rinc1 = rfcs.inc1 + 1;
            zinc1 = zfcs.inc1 + 1;
            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            for (r44 = state.pcount2; r44 > 0; r44--)
            {
                for (l44 = state.pcount1; l44 > 0; l44--)
                {
                    // lpx1 is read but not advanced; every comparison in this row uses this same
                    // left element, and only the row step changes it.
                    lval = Prim.C2I(lc2[lpx1]);
                    rval = Prim.C2I(rc2[rpx3]); rpx3 += rinc1;
                    ipfnR = true;
                    // This first comparison seeds the fold that the do-while extends.
                    lval2 = (lval != rval);
                    {
                        int p; bool q; bool r; bool t;
                        // A do-while runs its body at least once. So pcount0 = 0 or 1 gives two
                        // comparisons and pcount0 = 3 gives four, each moving the right index by
                        // inc1 + 1.
                        p = state.pcount0;
                        do
                        {
                            q = lval2;
                            // Re-reads the same left element; only the right element differs
                            // between iterations.
                            lval = Prim.C2I(lc2[lpx1]);
                            rval = Prim.C2I(rc2[rpx3]); rpx3 += rinc1;
                            ipfnR = true;
                            lval2 = (lval != rval);
                            r = lval2;
                            t = q;	// x1
                            // Cleared before each combine, so after the fold ipfnR is left false
                            // even though every comparison set it true.
                            ipfnR = false;
                            // q holds the running value and r the newest comparison, so after n
                            // iterations lval2 is the AND of n + 1 outcomes. Example: left 'a'
                            // against right 'b', 'a', 'c' gives true & false & true = false.
                            lval2 = r & t;	// &/x2,x1
                        } while (--p > 0);
                    }
                    zval = lval2;
                    zb2[zpx3] = zval; zpx3 += zinc1;
                    if (apl.DATTN()) return;
                    // Added once per result, after all of the fold's reads of the right side.
                    rpx3 += rinc2;
                }
                lpx1 += linc3;
                rpx3 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r44=state.pcount2;r44>0;r44--)
            lfcs.px = lpx1;
            rfcs.px = rpx3;
            zfcs.px = zpx3;
        }	// end of void ScexFn1118 (ScexState state)


        /// <summary>
        /// Stores lval == rval for a left char and a right byte; Prim.Z2I gives the right byte's
        /// int and Prim.C2I the left char's. All three indices fall by one per result, and inc1 of
        /// the right and the result is not read here.
        /// </summary>
        internal static void ScexFn1119(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx3 = lfcs.px;
            int zpx3 = zfcs.px;
            // Example with all three px at 5, pcount1 = 3 and rinc2 = 0: the first row compares
            // the pairs at 5, 4 and 3 and writes results to 5, 4 and 3.
            int rpx1 = rfcs.px;
            int rinc2, zinc2;
            int linc3, rinc3;
            char[] lc2 = lfcs.c;
            byte[] rn2 = rfcs.z;
            BoolArray zb2 = zfcs.b;

            int lval;
            int rval;
            bool zval;

            int l11;
            int r11;
            ref bool ipfnR = ref state.ipfnR;

            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            for (r11 = state.pcount2; r11 > 0; r11--)
            {
                for (l11 = state.pcount1; l11 > 0; l11--)
                {
                    lval = Prim.C2I(lc2[lpx3]); lpx3--;
                    rval = Prim.Z2I(rn2[rpx1]); rpx1--;
                    ipfnR = true;
                    zval = lval == rval;
                    // The result index falls by exactly one per result, so consecutive results in
                    // a row are adjacent in zb2, going downward.
                    zb2[zpx3] = zval; zpx3--;
                    if (apl.DATTN()) return;
                    // Added after the fixed step of -1, so the right index moves by inc2 - 1 per
                    // result in all. With inc2 = 1 it stays put, and one right byte is compared
                    // with each left char of the row.
                    rpx1 += rinc2;
                }
                // Because left and result indices step by a fixed -1 inside the row, the inc3 and
                // inc2 row steps alone decide where each new row begins.
                lpx3 += linc3;
                rpx1 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r11=state.pcount2;r11>0;r11--)
            lfcs.px = lpx3;
            rfcs.px = rpx1;
            zfcs.px = zpx3;
        }	// end of void ScexFn1119 (ScexState state)


        /// <summary>
        /// Each result is the OR of == tests between one left char, fixed for the row, and right
        /// bytes read downward. It is true when the left char equals any of those bytes.
        /// </summary>
        internal static void ScexFn1120(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx3 = lfcs.px;
            int zpx3 = zfcs.px;
            int rpx1 = rfcs.px;
            int rinc2, zinc2;
            int linc3, rinc3;
            char[] lc2 = lfcs.c;
            byte[] rn2 = rfcs.z;
            BoolArray zb2 = zfcs.b;

            bool zval;
            int l44;
            int lval;
            int rval;
            bool lval2;

            int r44;
            ref bool ipfnR = ref state.ipfnR;

            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            for (r44 = state.pcount2; r44 > 0; r44--)
            {
                for (l44 = state.pcount1; l44 > 0; l44--)
                {
                    // Unlike ScexFn1119, the left index is not decremented here, so each result
                    // reuses the same left char.
                    lval = Prim.C2I(lc2[lpx3]);
                    rval = Prim.Z2I(rn2[rpx1]); rpx1--;
                    ipfnR = true;
                    lval2 = (lval == rval);
                    {
                        int p; bool q; bool r; bool t;
                        // With pcount0 = 2 the body runs twice, so right bytes at rpx1, rpx1 - 1
                        // and rpx1 - 2 are compared. rpx1 ends three below its start before inc2
                        // is added.
                        p = state.pcount0;
                        do
                        {
                            q = lval2;
                            lval = Prim.C2I(lc2[lpx3]);
                            rval = Prim.Z2I(rn2[rpx1]); rpx1--;
                            ipfnR = true;
                            lval2 = (lval == rval);
                            r = lval2;
                            t = q;	// x1
                            ipfnR = false;
                            // r | t keeps any earlier match; once a pair is equal, the result
                            // stays true through the rest of the fold.
                            lval2 = r | t;	// /x2,x1
                        } while (--p > 0);
                    }
                    zval = lval2;
                    // One result is written per fold, so the result index falls by one per result
                    // however many right bytes were read.
                    zb2[zpx3] = zval; zpx3--;
                    if (apl.DATTN()) return;
                    rpx1 += rinc2;
                }
                lpx3 += linc3;
                rpx1 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r44=state.pcount2;r44>0;r44--)
            lfcs.px = lpx3;
            rfcs.px = rpx1;
            zfcs.px = zpx3;
        }	// end of void ScexFn1120 (ScexState state)


        /// <summary>
        /// Stores lval == rval for left chars read downward and right bytes read with step
        /// rfcs.inc1 + 1. The result index moves by zfcs.inc1 + 1 in the same way.
        /// </summary>
        internal static void ScexFn1121(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx1 = lfcs.px;
            int rpx3 = rfcs.px;
            int zpx3 = zfcs.px;
            int rinc1, zinc1, rinc2, zinc2;
            int linc3, rinc3;
            char[] lc2 = lfcs.c;
            byte[] rn2 = rfcs.z;
            BoolArray zb2 = zfcs.b;

            int lval;
            int rval;
            bool zval;

            int l11;
            int r11;
            ref bool ipfnR = ref state.ipfnR;

            // Each step adds one to the stored inc1: inc1 = 0 steps up by one, and inc1 = -2 steps
            // down by one.
            rinc1 = rfcs.inc1 + 1;
            zinc1 = zfcs.inc1 + 1;
            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            for (r11 = state.pcount2; r11 > 0; r11--)
            {
                for (l11 = state.pcount1; l11 > 0; l11--)
                {
                    lval = Prim.C2I(lc2[lpx1]); lpx1--;
                    // The right index moves by inc1 + 1 here and then by inc2 below, for a total
                    // of inc1 + 1 + inc2 per result.
                    rval = Prim.Z2I(rn2[rpx3]); rpx3 += rinc1;
                    ipfnR = true;
                    zval = lval == rval;
                    zb2[zpx3] = zval; zpx3 += zinc1;
                    if (apl.DATTN()) return;
                    rpx3 += rinc2;
                }
                lpx1 += linc3;
                rpx3 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r11=state.pcount2;r11>0;r11--)
            // Whatever the strides, the three px values hold where reading would continue, one
            // step past the last element used.
            lfcs.px = lpx1;
            rfcs.px = rpx3;
            zfcs.px = zpx3;
        }	// end of void ScexFn1121 (ScexState state)


        /// <summary>
        /// Each result is the OR of == tests between the row's fixed left char and right bytes read
        /// with step inc1 + 1. The result index moves by zfcs.inc1 + 1 per result.
        /// </summary>
        internal static void ScexFn1122(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx1 = lfcs.px;
            int rpx3 = rfcs.px;
            int zpx3 = zfcs.px;
            int rinc1, zinc1, rinc2, zinc2;
            int linc3, rinc3;
            char[] lc2 = lfcs.c;
            byte[] rn2 = rfcs.z;
            BoolArray zb2 = zfcs.b;

            bool zval;
            int l44;
            int lval;
            int rval;
            bool lval2;

            int r44;
            ref bool ipfnR = ref state.ipfnR;

            rinc1 = rfcs.inc1 + 1;
            zinc1 = zfcs.inc1 + 1;
            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            for (r44 = state.pcount2; r44 > 0; r44--)
            {
                for (l44 = state.pcount1; l44 > 0; l44--)
                {
                    lval = Prim.C2I(lc2[lpx1]);
                    rval = Prim.Z2I(rn2[rpx3]); rpx3 += rinc1;
                    ipfnR = true;
                    lval2 = (lval == rval);
                    {
                        int p; bool q; bool r; bool t;
                        // With pcount0 = 2 and inc1 = 0, three right bytes are read, so rpx3 moves
                        // three before inc2 is added. With inc1 = 1 it moves six.
                        p = state.pcount0;
                        do
                        {
                            q = lval2;
                            lval = Prim.C2I(lc2[lpx1]);
                            rval = Prim.Z2I(rn2[rpx3]); rpx3 += rinc1;
                            ipfnR = true;
                            lval2 = (lval == rval);
                            r = lval2;
                            t = q;	// x1
                            ipfnR = false;
                            // One matching byte among those read makes the stored result true.
                            lval2 = r | t;	// /x2,x1
                        } while (--p > 0);
                    }
                    zval = lval2;
                    zb2[zpx3] = zval; zpx3 += zinc1;
                    if (apl.DATTN()) return;
                    rpx3 += rinc2;
                }
                lpx1 += linc3;
                rpx3 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r44=state.pcount2;r44>0;r44--)
            lfcs.px = lpx1;
            rfcs.px = rpx3;
            zfcs.px = zpx3;
        }	// end of void ScexFn1122 (ScexState state)


        /// <summary>
        /// Each result is the OR of == tests between the row's fixed left char and right chars read
        /// downward; results are written downward, one per fold.
        /// </summary>
        internal static void ScexFn1123(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx3 = lfcs.px;
            int zpx3 = zfcs.px;
            int rpx3 = rfcs.px;
            int rinc2, zinc2;
            int linc3, rinc3;
            char[] lc2 = lfcs.c;
            char[] rc2 = rfcs.c;
            BoolArray zb2 = zfcs.b;

            bool zval;
            int l44;
            int lval;
            int rval;
            bool lval2;

            int r44;
            ref bool ipfnR = ref state.ipfnR;

            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            for (r44 = state.pcount2; r44 > 0; r44--)
            {
                for (l44 = state.pcount1; l44 > 0; l44--)
                {
                    lval = Prim.C2I(lc2[lpx3]);
                    // Only the right index moves during the fold, one element down per comparison.
                    rval = Prim.C2I(rc2[rpx3]); rpx3--;
                    ipfnR = true;
                    lval2 = (lval == rval);
                    {
                        int p; bool q; bool r; bool t;
                        p = state.pcount0;
                        do
                        {
                            q = lval2;
                            lval = Prim.C2I(lc2[lpx3]);
                            rval = Prim.C2I(rc2[rpx3]); rpx3--;
                            ipfnR = true;
                            lval2 = (lval == rval);
                            r = lval2;
                            t = q;	// x1
                            ipfnR = false;
                            // The fold is true when the left char equals any right char read for
                            // it. Example: left 'x' against 'a', 'x' gives false | true = true.
                            lval2 = r | t;	// /x2,x1
                        } while (--p > 0);
                    }
                    zval = lval2;
                    zb2[zpx3] = zval; zpx3--;
                    if (apl.DATTN()) return;
                    // With pcount0 = 1 two right chars are read per result, so inc2 = 2 makes the
                    // next result start where the fold stopped less two more, with no overlap
                    // between results.
                    rpx3 += rinc2;
                }
                lpx3 += linc3;
                rpx3 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r44=state.pcount2;r44>0;r44--)
            lfcs.px = lpx3;
            rfcs.px = rpx3;
            zfcs.px = zpx3;
        }	// end of void ScexFn1123 (ScexState state)


        /// <summary>
        /// Stores lval == rval for left and right chars. All three indices fall by one per result,
        /// and the right side also adds inc2 after each result.
        /// </summary>
        internal static void ScexFn1124(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx3 = lfcs.px;
            int zpx3 = zfcs.px;
            int rpx3 = rfcs.px;
            int rinc2, zinc2;
            int linc3, rinc3;
            char[] lc2 = lfcs.c;
            char[] rc2 = rfcs.c;
            BoolArray zb2 = zfcs.b;

            int lval;
            int rval;
            bool zval;

            int l11;
            int r11;
            ref bool ipfnR = ref state.ipfnR;

            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            for (r11 = state.pcount2; r11 > 0; r11--)
            {
                for (l11 = state.pcount1; l11 > 0; l11--)
                {
                    lval = Prim.C2I(lc2[lpx3]); lpx3--;
                    rval = Prim.C2I(rc2[rpx3]); rpx3--;
                    ipfnR = true;
                    zval = lval == rval;
                    zb2[zpx3] = zval; zpx3--;
                    if (apl.DATTN()) return;
                    // With inc2 = 1 the right index stays fixed across the row while the left
                    // walks down, so one right char is compared with each left char.
                    rpx3 += rinc2;
                }
                lpx3 += linc3;
                rpx3 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r11=state.pcount2;r11>0;r11--)
            lfcs.px = lpx3;
            rfcs.px = rpx3;
            zfcs.px = zpx3;
        }	// end of void ScexFn1124 (ScexState state)


        /// <summary>
        /// Stores lval == rval for char pairs. The left index falls by one, while the right and
        /// result indices move by their inc1 + 1 per result.
        /// </summary>
        internal static void ScexFn1125(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx1 = lfcs.px;
            int rpx3 = rfcs.px;
            int zpx3 = zfcs.px;
            int rinc1, zinc1, rinc2, zinc2;
            int linc3, rinc3;
            char[] lc2 = lfcs.c;
            char[] rc2 = rfcs.c;
            BoolArray zb2 = zfcs.b;

            int lval;
            int rval;
            bool zval;

            int l11;
            int r11;
            ref bool ipfnR = ref state.ipfnR;

            rinc1 = rfcs.inc1 + 1;
            zinc1 = zfcs.inc1 + 1;
            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            for (r11 = state.pcount2; r11 > 0; r11--)
            {
                for (l11 = state.pcount1; l11 > 0; l11--)
                {
                    lval = Prim.C2I(lc2[lpx1]); lpx1--;
                    // The right step comes from rfcs.inc1 and the result step from zfcs.inc1, so
                    // the two sides can stride differently; the left always steps by -1.
                    rval = Prim.C2I(rc2[rpx3]); rpx3 += rinc1;
                    ipfnR = true;
                    zval = lval == rval;
                    zb2[zpx3] = zval; zpx3 += zinc1;
                    if (apl.DATTN()) return;
                    rpx3 += rinc2;
                }
                lpx1 += linc3;
                rpx3 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r11=state.pcount2;r11>0;r11--)
            lfcs.px = lpx1;
            rfcs.px = rpx3;
            zfcs.px = zpx3;
        }	// end of void ScexFn1125 (ScexState state)


        /// <summary>
        /// Each result is the OR of == tests between the row's fixed left char and right chars read
        /// with step inc1 + 1; the result index moves by zfcs.inc1 + 1.
        /// </summary>
        internal static void ScexFn1126(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx1 = lfcs.px;
            int rpx3 = rfcs.px;
            int zpx3 = zfcs.px;
            int rinc1, zinc1, rinc2, zinc2;
            int linc3, rinc3;
            char[] lc2 = lfcs.c;
            char[] rc2 = rfcs.c;
            BoolArray zb2 = zfcs.b;

            bool zval;
            int l44;
            int lval;
            int rval;
            bool lval2;

            int r44;
            ref bool ipfnR = ref state.ipfnR;

            rinc1 = rfcs.inc1 + 1;
            zinc1 = zfcs.inc1 + 1;
            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            for (r44 = state.pcount2; r44 > 0; r44--)
            {
                for (l44 = state.pcount1; l44 > 0; l44--)
                {
                    lval = Prim.C2I(lc2[lpx1]);
                    rval = Prim.C2I(rc2[rpx3]); rpx3 += rinc1;
                    ipfnR = true;
                    lval2 = (lval == rval);
                    {
                        int p; bool q; bool r; bool t;
                        // pcount0 sets the number of extra right chars; each one adds inc1 + 1 to
                        // rpx3 before the per-result inc2.
                        p = state.pcount0;
                        do
                        {
                            q = lval2;
                            lval = Prim.C2I(lc2[lpx1]);
                            rval = Prim.C2I(rc2[rpx3]); rpx3 += rinc1;
                            ipfnR = true;
                            lval2 = (lval == rval);
                            r = lval2;
                            t = q;	// x1
                            ipfnR = false;
                            // Any equal pair makes the stored result true.
                            lval2 = r | t;	// /x2,x1
                        } while (--p > 0);
                    }
                    zval = lval2;
                    zb2[zpx3] = zval; zpx3 += zinc1;
                    if (apl.DATTN()) return;
                    rpx3 += rinc2;
                }
                lpx1 += linc3;
                rpx3 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r44=state.pcount2;r44>0;r44--)
            lfcs.px = lpx1;
            rfcs.px = rpx3;
            zfcs.px = zpx3;
        }	// end of void ScexFn1126 (ScexState state)


        /// <summary>
        /// Stores lval != rval for a left char and a right byte, with all three indices falling by
        /// one per result and the right also adding inc2.
        /// </summary>
        internal static void ScexFn1127(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx3 = lfcs.px;
            int zpx3 = zfcs.px;
            int rpx1 = rfcs.px;
            int rinc2, zinc2;
            int linc3, rinc3;
            char[] lc2 = lfcs.c;
            byte[] rn2 = rfcs.z;
            BoolArray zb2 = zfcs.b;

            int lval;
            int rval;
            bool zval;

            int l11;
            int r11;
            ref bool ipfnR = ref state.ipfnR;

            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            for (r11 = state.pcount2; r11 > 0; r11--)
            {
                for (l11 = state.pcount1; l11 > 0; l11--)
                {
                    lval = Prim.C2I(lc2[lpx3]); lpx3--;
                    rval = Prim.Z2I(rn2[rpx1]); rpx1--;
                    ipfnR = true;
                    // The values compared are Prim.C2I of the char and Prim.Z2I of the byte, so
                    // the outcome follows those two conversions.
                    zval = lval != rval;
                    zb2[zpx3] = zval; zpx3--;
                    if (apl.DATTN()) return;
                    rpx1 += rinc2;
                }
                lpx3 += linc3;
                rpx1 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r11=state.pcount2;r11>0;r11--)
            lfcs.px = lpx3;
            rfcs.px = rpx1;
            zfcs.px = zpx3;
        }	// end of void ScexFn1127 (ScexState state)


        /// <summary>
        /// Each result is the OR of != tests between the row's fixed left char and right bytes read
        /// downward. It is false only when every byte read for it equals the left char.
        /// </summary>
        internal static void ScexFn1128(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx3 = lfcs.px;
            int zpx3 = zfcs.px;
            int rpx1 = rfcs.px;
            int rinc2, zinc2;
            int linc3, rinc3;
            char[] lc2 = lfcs.c;
            byte[] rn2 = rfcs.z;
            BoolArray zb2 = zfcs.b;

            bool zval;
            int l44;
            int lval;
            int rval;
            bool lval2;

            int r44;
            ref bool ipfnR = ref state.ipfnR;

            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            for (r44 = state.pcount2; r44 > 0; r44--)
            {
                for (l44 = state.pcount1; l44 > 0; l44--)
                {
                    lval = Prim.C2I(lc2[lpx3]);
                    rval = Prim.Z2I(rn2[rpx1]); rpx1--;
                    ipfnR = true;
                    // The first test seeds the fold; the do-while always adds at least one more.
                    lval2 = (lval != rval);
                    {
                        int p; bool q; bool r; bool t;
                        p = state.pcount0;
                        do
                        {
                            q = lval2;
                            lval = Prim.C2I(lc2[lpx3]);
                            rval = Prim.Z2I(rn2[rpx1]); rpx1--;
                            ipfnR = true;
                            lval2 = (lval != rval);
                            r = lval2;
                            t = q;	// x1
                            ipfnR = false;
                            // Example: left value 7 against right values 7, 7, 9 gives false |
                            // false | true = true.
                            lval2 = r | t;	// /x2,x1
                        } while (--p > 0);
                    }
                    zval = lval2;
                    zb2[zpx3] = zval; zpx3--;
                    if (apl.DATTN()) return;
                    rpx1 += rinc2;
                }
                lpx3 += linc3;
                rpx1 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r44=state.pcount2;r44>0;r44--)
            lfcs.px = lpx3;
            rfcs.px = rpx1;
            zfcs.px = zpx3;
        }	// end of void ScexFn1128 (ScexState state)


        /// <summary>
        /// Stores lval != rval for left chars read downward and right bytes read with step inc1 +
        /// 1; the result index moves by zfcs.inc1 + 1.
        /// </summary>
        internal static void ScexFn1129(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx1 = lfcs.px;
            int rpx3 = rfcs.px;
            int zpx3 = zfcs.px;
            int rinc1, zinc1, rinc2, zinc2;
            int linc3, rinc3;
            char[] lc2 = lfcs.c;
            byte[] rn2 = rfcs.z;
            BoolArray zb2 = zfcs.b;

            int lval;
            int rval;
            bool zval;

            int l11;
            int r11;
            ref bool ipfnR = ref state.ipfnR;

            rinc1 = rfcs.inc1 + 1;
            zinc1 = zfcs.inc1 + 1;
            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            for (r11 = state.pcount2; r11 > 0; r11--)
            {
                for (l11 = state.pcount1; l11 > 0; l11--)
                {
                    lval = Prim.C2I(lc2[lpx1]); lpx1--;
                    // The right step is inc1 + 1 per read plus inc2 per result; with inc1 = 0 and
                    // inc2 = 0, right bytes are read at consecutive rising positions.
                    rval = Prim.Z2I(rn2[rpx3]); rpx3 += rinc1;
                    ipfnR = true;
                    zval = lval != rval;
                    zb2[zpx3] = zval; zpx3 += zinc1;
                    if (apl.DATTN()) return;
                    rpx3 += rinc2;
                }
                lpx1 += linc3;
                rpx3 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r11=state.pcount2;r11>0;r11--)
            lfcs.px = lpx1;
            rfcs.px = rpx3;
            zfcs.px = zpx3;
        }	// end of void ScexFn1129 (ScexState state)


        /// <summary>
        /// Each result is the OR of != tests between the row's fixed left char and right bytes read
        /// with step inc1 + 1; the result index moves by zfcs.inc1 + 1.
        /// </summary>
        internal static void ScexFn1130(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx1 = lfcs.px;
            int rpx3 = rfcs.px;
            int zpx3 = zfcs.px;
            int rinc1, zinc1, rinc2, zinc2;
            int linc3, rinc3;
            char[] lc2 = lfcs.c;
            byte[] rn2 = rfcs.z;
            BoolArray zb2 = zfcs.b;

            bool zval;
            int l44;
            int lval;
            int rval;
            bool lval2;

            int r44;
            ref bool ipfnR = ref state.ipfnR;

            rinc1 = rfcs.inc1 + 1;
            zinc1 = zfcs.inc1 + 1;
            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            for (r44 = state.pcount2; r44 > 0; r44--)
            {
                for (l44 = state.pcount1; l44 > 0; l44--)
                {
                    lval = Prim.C2I(lc2[lpx1]);
                    rval = Prim.Z2I(rn2[rpx3]); rpx3 += rinc1;
                    ipfnR = true;
                    lval2 = (lval != rval);
                    {
                        int p; bool q; bool r; bool t;
                        // With pcount0 = 3, four right bytes are read per result, so rpx3 moves 4
                        // × (inc1 + 1) before inc2 is added.
                        p = state.pcount0;
                        do
                        {
                            q = lval2;
                            lval = Prim.C2I(lc2[lpx1]);
                            rval = Prim.Z2I(rn2[rpx3]); rpx3 += rinc1;
                            ipfnR = true;
                            lval2 = (lval != rval);
                            r = lval2;
                            t = q;	// x1
                            ipfnR = false;
                            // A single differing byte makes the stored result true.
                            lval2 = r | t;	// /x2,x1
                        } while (--p > 0);
                    }
                    zval = lval2;
                    zb2[zpx3] = zval; zpx3 += zinc1;
                    if (apl.DATTN()) return;
                    rpx3 += rinc2;
                }
                lpx1 += linc3;
                rpx3 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r44=state.pcount2;r44>0;r44--)
            lfcs.px = lpx1;
            rfcs.px = rpx3;
            zfcs.px = zpx3;
        }	// end of void ScexFn1130 (ScexState state)


        /// <summary>
        /// Each result is the OR of != tests between the row's fixed left char and right chars read
        /// downward; results are written downward, one per fold.
        /// </summary>
        internal static void ScexFn1131(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx3 = lfcs.px;
            int zpx3 = zfcs.px;
            int rpx3 = rfcs.px;
            int rinc2, zinc2;
            int linc3, rinc3;
            char[] lc2 = lfcs.c;
            char[] rc2 = rfcs.c;
            BoolArray zb2 = zfcs.b;

            bool zval;
            int l44;
            int lval;
            int rval;
            bool lval2;

            int r44;
            ref bool ipfnR = ref state.ipfnR;

            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            for (r44 = state.pcount2; r44 > 0; r44--)
            {
                for (l44 = state.pcount1; l44 > 0; l44--)
                {
                    lval = Prim.C2I(lc2[lpx3]);
                    rval = Prim.C2I(rc2[rpx3]); rpx3--;
                    ipfnR = true;
                    lval2 = (lval != rval);
                    {
                        int p; bool q; bool r; bool t;
                        p = state.pcount0;
                        do
                        {
                            q = lval2;
                            lval = Prim.C2I(lc2[lpx3]);
                            rval = Prim.C2I(rc2[rpx3]); rpx3--;
                            ipfnR = true;
                            lval2 = (lval != rval);
                            r = lval2;
                            t = q;	// x1
                            ipfnR = false;
                            // The result is false only when all right chars read for it equal the
                            // left char; otherwise it is true.
                            lval2 = r | t;	// /x2,x1
                        } while (--p > 0);
                    }
                    zval = lval2;
                    zb2[zpx3] = zval; zpx3--;
                    if (apl.DATTN()) return;
                    rpx3 += rinc2;
                }
                lpx3 += linc3;
                rpx3 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r44=state.pcount2;r44>0;r44--)
            lfcs.px = lpx3;
            rfcs.px = rpx3;
            zfcs.px = zpx3;
        }	// end of void ScexFn1131 (ScexState state)


        /// <summary>
        /// Stores lval != rval for char pairs, with all three indices falling by one per result and
        /// the right also adding inc2.
        /// </summary>
        internal static void ScexFn1132(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx3 = lfcs.px;
            int zpx3 = zfcs.px;
            int rpx3 = rfcs.px;
            int rinc2, zinc2;
            int linc3, rinc3;
            char[] lc2 = lfcs.c;
            char[] rc2 = rfcs.c;
            BoolArray zb2 = zfcs.b;

            int lval;
            int rval;
            bool zval;

            int l11;
            int r11;
            ref bool ipfnR = ref state.ipfnR;

            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            for (r11 = state.pcount2; r11 > 0; r11--)
            {
                for (l11 = state.pcount1; l11 > 0; l11--)
                {
                    lval = Prim.C2I(lc2[lpx3]); lpx3--;
                    rval = Prim.C2I(rc2[rpx3]); rpx3--;
                    ipfnR = true;
                    zval = lval != rval;
                    zb2[zpx3] = zval; zpx3--;
                    if (apl.DATTN()) return;
                    // As in ScexFn1124, inc2 = 1 holds the right index still across a row.
                    rpx3 += rinc2;
                }
                lpx3 += linc3;
                rpx3 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r11=state.pcount2;r11>0;r11--)
            lfcs.px = lpx3;
            rfcs.px = rpx3;
            zfcs.px = zpx3;
        }	// end of void ScexFn1132 (ScexState state)


        /// <summary>
        /// Stores lval != rval for char pairs. The left index falls by one, while the right and
        /// result indices move by their inc1 + 1 per result.
        /// </summary>
        internal static void ScexFn1133(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx1 = lfcs.px;
            int rpx3 = rfcs.px;
            int zpx3 = zfcs.px;
            int rinc1, zinc1, rinc2, zinc2;
            int linc3, rinc3;
            char[] lc2 = lfcs.c;
            char[] rc2 = rfcs.c;
            BoolArray zb2 = zfcs.b;

            int lval;
            int rval;
            bool zval;

            int l11;
            int r11;
            ref bool ipfnR = ref state.ipfnR;

            rinc1 = rfcs.inc1 + 1;
            zinc1 = zfcs.inc1 + 1;
            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            for (r11 = state.pcount2; r11 > 0; r11--)
            {
                for (l11 = state.pcount1; l11 > 0; l11--)
                {
                    lval = Prim.C2I(lc2[lpx1]); lpx1--;
                    // Right and result steps come from separate inc1 values, so results can be
                    // written with a different spacing from the right chars read.
                    rval = Prim.C2I(rc2[rpx3]); rpx3 += rinc1;
                    ipfnR = true;
                    zval = lval != rval;
                    zb2[zpx3] = zval; zpx3 += zinc1;
                    if (apl.DATTN()) return;
                    rpx3 += rinc2;
                }
                lpx1 += linc3;
                rpx3 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r11=state.pcount2;r11>0;r11--)
            lfcs.px = lpx1;
            rfcs.px = rpx3;
            zfcs.px = zpx3;
        }	// end of void ScexFn1133 (ScexState state)


        /// <summary>
        /// Each result is the OR of != tests between the row's fixed left char and right chars read
        /// with step inc1 + 1; the result index moves by zfcs.inc1 + 1.
        /// </summary>
        internal static void ScexFn1134(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx1 = lfcs.px;
            int rpx3 = rfcs.px;
            int zpx3 = zfcs.px;
            int rinc1, zinc1, rinc2, zinc2;
            int linc3, rinc3;
            char[] lc2 = lfcs.c;
            char[] rc2 = rfcs.c;
            BoolArray zb2 = zfcs.b;

            bool zval;
            int l44;
            int lval;
            int rval;
            bool lval2;

            int r44;
            ref bool ipfnR = ref state.ipfnR;

            rinc1 = rfcs.inc1 + 1;
            zinc1 = zfcs.inc1 + 1;
            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            for (r44 = state.pcount2; r44 > 0; r44--)
            {
                for (l44 = state.pcount1; l44 > 0; l44--)
                {
                    lval = Prim.C2I(lc2[lpx1]);
                    rval = Prim.C2I(rc2[rpx3]); rpx3 += rinc1;
                    ipfnR = true;
                    lval2 = (lval != rval);
                    {
                        int p; bool q; bool r; bool t;
                        // With pcount0 = 0 the do-while still runs once, so each result reads two
                        // right chars.
                        p = state.pcount0;
                        do
                        {
                            q = lval2;
                            lval = Prim.C2I(lc2[lpx1]);
                            rval = Prim.C2I(rc2[rpx3]); rpx3 += rinc1;
                            ipfnR = true;
                            lval2 = (lval != rval);
                            r = lval2;
                            t = q;	// x1
                            ipfnR = false;
                            // Example: left 'q' against 'q', 'r' gives false | true = true.
                            lval2 = r | t;	// /x2,x1
                        } while (--p > 0);
                    }
                    zval = lval2;
                    zb2[zpx3] = zval; zpx3 += zinc1;
                    if (apl.DATTN()) return;
                    rpx3 += rinc2;
                }
                lpx1 += linc3;
                rpx3 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r44=state.pcount2;r44>0;r44--)
            lfcs.px = lpx1;
            rfcs.px = rpx3;
            zfcs.px = zpx3;
        }	// end of void ScexFn1134 (ScexState state)


        /// <summary>
        /// Stores lval == rval where both sides are byte arrays turned into ints with Prim.Z2I. All
        /// three indices fall by one per result, and the right also adds inc2.
        /// </summary>
        internal static void ScexFn1135(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lfcs = state.lfcs;
            ScexFcs rfcs = state.rfcs;
            ScexFcs zfcs = state.zfcs;

            int lpx3 = lfcs.px;
            int zpx3 = zfcs.px;
            int rpx3 = rfcs.px;
            int rinc2, zinc2;
            int linc3, rinc3;
            byte[] lz2 = lfcs.z;
            byte[] rz2 = rfcs.z;
            BoolArray zb2 = zfcs.b;

            int lval;
            int rval;
            bool zval;

            int l11;
            int r11;
            ref bool ipfnR = ref state.ipfnR;

            rinc2 = rfcs.inc2;
            zinc2 = zfcs.inc2;
            linc3 = lfcs.inc3;
            rinc3 = rfcs.inc3;

            for (r11 = state.pcount2; r11 > 0; r11--)
            {
                for (l11 = state.pcount1; l11 > 0; l11--)
                {
                    // Both operands are read from the z arrays of their ScexFcs, not the c arrays
                    // used by the other functions.
                    lval = Prim.Z2I(lz2[lpx3]); lpx3--;
                    rval = Prim.Z2I(rz2[rpx3]); rpx3--;
                    ipfnR = true;
                    zval = lval == rval;
                    zb2[zpx3] = zval; zpx3--;
                    if (apl.DATTN()) return;
                    rpx3 += rinc2;
                }
                lpx3 += linc3;
                rpx3 += rinc3;
                zpx3 += zinc2;
            }	// end of for (r11=state.pcount2;r11>0;r11--)
            lfcs.px = lpx3;
            rfcs.px = rpx3;
            zfcs.px = zpx3;
        }	// end of void ScexFn1135 (ScexState state)
    }
}
