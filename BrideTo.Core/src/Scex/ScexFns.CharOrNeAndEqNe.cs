/*
 * Each ScexFn here walks a char left operand and a right operand (a char array, or a byte array
 * read through Prim.Z2I) in nested counted loops driven by state.pcount2 and state.pcount1, plus
 * state.pcount0 in the reducing forms, and writes one Boolean per step into the result BoolArray.
 * Start positions come from the px cursors of state.lfcs, rfcs and zfcs; within a step each cursor
 * moves by -1, by its inc1+1, or not at all, and inc2 and inc3 add jumps after each result and
 * after each outer pass. Single-compare forms store L==R or L!=R directly, while reducing forms
 * fold pcount0+1 comparisons with OR of != (true if any pair differs) or AND of == or != (true
 * only if every pair passes). After each stored result ipplObj.DATTN() is polled, and a true
 * answer ends the method at once; otherwise the final cursors are written back to px so that a
 * later call resumes from them.
 */
#pragma warning disable RCS1060
#pragma warning disable RCS1225
#pragma warning disable 8618
#pragma warning disable IDE0090
#pragma warning disable RCS1032
#pragma warning disable RCS1020

namespace BrideTo.Scex;

using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

public partial class ScexFns
{
#region _dltt5  <-variant- !=    ia
    /// <summary>
    /// For each result, compares pcount0+1 successive pairs of a left char (walking down from Lx)
    /// and a right byte value (walking up from Rx with stride inc1+1), and stores true if any pair
    /// differs. With pcount0=2, left a,b,c against right values equal to a,x,c gives false, then
    /// true, then true, so the stored bit is true. Bits go to Z at Zx with stride inc1+1, pcount1
    /// results per outer pass and pcount2 passes.
    /// </summary>
    internal static void ScexFn1099(ScexState state)
    {
        Apl ipplObj = state.Apl;
        ScexFcs ipplLfcs = state.lfcs;
        ScexFcs ipplRfcs = state.rfcs;
        ScexFcs ipplZfcs = state.zfcs;

        int ipplLx = ipplLfcs.px;
        int ipplRx = ipplRfcs.px;
        int ipplZx = ipplZfcs.px;

        // A stride of inc1+1 means inc1 counts the positions skipped between elements: inc1=0
        // reads contiguous elements, inc1=2 reads every third one.
        int ipplIncrRX = ipplRfcs.inc1 + 1;
        int ipplIncrZX = ipplZfcs.inc1 + 1;

        int ipplInc2R = ipplRfcs.inc2;
        int ipplInc2Z = ipplZfcs.inc2;
        int ipplInc3L = ipplLfcs.inc3;
        int ipplInc3R = ipplRfcs.inc3;

        char[] ipplLv = ipplLfcs.c;
        // The right operand here is a byte array; Prim.Z2I turns its values into ints so they can
        // be compared with Prim.C2I of the left chars.
        byte[]  normalizedArgArray = ipplRfcs.z;
        BoolArray ipplZ = ipplZfcs.b;

        bool ipplResult;
        int ipplLchar;
        bool ipplRandlMatch;
        int ipplRightInt;
        bool ipplMatch, ipplOldMatch;

        int ipplX0, ipplY0, ipplZ0;
        // This is a ref alias, so each assignment below writes state.ipfnR directly and the value
        // stays visible through state after the loop or an early return.
        ref bool ipfnRunningAttemptedMarker = ref state.ipfnR;
        // A do-while runs its body before testing, so these if guards are what let a zero or
        // negative count skip the loop; with pcount2<=0 no bits are written and px is stored back
        // unchanged.
        ipplZ0 = state.pcount2;
        if (ipplZ0 > 0)
        {
            do
            {
                ipplY0 = state.pcount1;
                if (ipplY0 > 0)
                {
                    do
                    {
                        // The first pair seeds the reduction outside the inner loop, and the inner
                        // do-while always runs at least once, so each result consumes at least two
                        // pairs even when pcount0 is 0 or less.
                        ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                        ipplLx--;
                        ipplRightInt = Prim.Z2I(normalizedArgArray[ipplRx]);
                        ipplRx += ipplIncrRX;
                        ipfnRunningAttemptedMarker = true;
                        {
                            ipplMatch = ipplLchar != ipplRightInt;
                            // With pcount0=3 the inner loop runs three times, folding pairs 2 to 4
                            // into the seed from pair 1.
                            ipplX0 = state.pcount0;
                            do
                            {
                                ipplOldMatch = ipplMatch;
                                ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                                ipplLx--;
                                ipplRightInt = Prim.Z2I(normalizedArgArray[ipplRx]);
                                ipplRx += ipplIncrRX;
                                ipfnRunningAttemptedMarker = true;
                                ipplResult = ipplLchar != ipplRightInt;
                                ipplRandlMatch = ipplResult;
                                ipfnRunningAttemptedMarker = false;
                                // OR accumulation: once any pair differs the result stays true for
                                // the rest of the group; it is false only if every pair is equal.
                                ipplMatch = ipplRandlMatch | ipplOldMatch;
                            }
                            while (--ipplX0 > 0);
                        }
                        ipplZ[ipplZx] = ipplMatch;
                        ipplZx += ipplIncrZX;
                        // Polled after each stored result. On true the method returns before the
                        // px write-back at the end, so the fcs cursors keep the values they had on
                        // entry.
                        if (ipplObj.DATTN())
                        {
                            return;
                        }

                        // Extra right-side jump between results; the left cursor gets no such jump
                        // and continues down from where the last group ended. With inc1=0,
                        // pcount0=1 and inc2=5, Rx goes 10, then 12 after the two reads, then 17.
                        ipplRx += ipplInc2R;
                    }
                    while (--ipplY0 > 0);
                }

                // After each pcount1 block, inc3 shifts the left and right cursors and the result
                // cursor takes its own inc2 jump.
                ipplLx += ipplInc3L;
                ipplRx += ipplInc3R;
                ipplZx += ipplInc2Z;
            }
            while (--ipplZ0 > 0);
        }

        // Persisting the cursors lets a later call continue from where this one stopped.
        ipplLfcs.px = ipplLx;
        ipplRfcs.px = ipplRx;
        ipplZfcs.px = ipplZx;
        return;
    }
#endregion

#region _dlttl  <-variant- !=    aa
    /// <summary>
    /// Same OR-of-!= reduction over pcount0+1 pairs, but the right operand is a char array and the
    /// left, right and result cursors all step down by one per element.
    /// </summary>
    internal static void ScexFn1100(ScexState state)
    {
        Apl ipplObj = state.Apl;
        ScexFcs ipplLfcs = state.lfcs;
        ScexFcs ipplRfcs = state.rfcs;
        ScexFcs ipplZfcs = state.zfcs;

        int ipplLx = ipplLfcs.px;
        int ipplRx = ipplRfcs.px;
        int ipplZx = ipplZfcs.px;

        int ipplInc2R = ipplRfcs.inc2;
        int ipplInc2Z = ipplZfcs.inc2;

        int ipplInc3L = ipplLfcs.inc3;
        int ipplInc3R = ipplRfcs.inc3;

        char[] ipplLv = ipplLfcs.c;
        char[] ipplRv = ipplRfcs.c;
        BoolArray ipplZ = ipplZfcs.b;

        bool ipplResult;
        int ipplLchar;
        bool ipplRandlMatch;
        int ipplRightInt;
        bool ipplMatch, ipplOldMatch;

        int ipplX0, ipplY0, ipplZ0;

        ref bool ipfnRunningAttemptedMarker = ref state.ipfnR;
        ipplZ0 = state.pcount2;
        if (ipplZ0 > 0)
        {
            do
            {
                ipplY0 = state.pcount1;
                if (ipplY0 > 0)
                {
                    do
                    {
                        ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                        ipplLx--;
                        // Both sides go through Prim.C2I, so the comparison is between the int
                        // results of the same conversion.
                        ipplRightInt = Prim.C2I(ipplRv[ipplRx]);
                        ipplRx--;
                        ipfnRunningAttemptedMarker = true;
                        {
                            // Seed pair: if it already differs, the stored result will be true
                            // whatever the remaining pairs hold.
                            ipplMatch = ipplLchar != ipplRightInt;
                            ipplX0 = state.pcount0;
                            do
                            {
                                ipplOldMatch = ipplMatch;
                                ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                                ipplLx--;
                                ipplRightInt = Prim.C2I(ipplRv[ipplRx]);
                                ipplRx--;
                                ipfnRunningAttemptedMarker = true;
                                ipplResult = ipplLchar != ipplRightInt;
                                ipplRandlMatch = ipplResult;
                                ipfnRunningAttemptedMarker = false;
                                // With pcount0=1, left p,q against right p,q gives false OR false,
                                // so false is stored; change the second right char and the result
                                // becomes true.
                                ipplMatch = ipplRandlMatch | ipplOldMatch;
                            }
                            while (--ipplX0 > 0);
                        }
                        ipplZ[ipplZx] = ipplMatch;
                        // The result cursor moves down one per stored bit; with pcount1=4, each
                        // pass writes four adjacent bits before inc2 is added to Zx.
                        ipplZx--;
                        // An early return here skips the write-back, leaving the fcs cursors at
                        // their entry values.
                        if (ipplObj.DATTN())
                        {
                            return;
                        }

                        // Rx has already moved down by pcount0+1; inc2 adds any gap before the
                        // next group.
                        ipplRx += ipplInc2R;
                    }
                    while (--ipplY0 > 0);
                }

                // The left cursor is adjusted only here and by its per-element decrement.
                ipplLx += ipplInc3L;
                ipplRx += ipplInc3R;
                ipplZx += ipplInc2Z;
            }
            while (--ipplZ0 > 0);
        }

        // Final cursor positions are stored for the next call.
        ipplLfcs.px = ipplLx;
        ipplRfcs.px = ipplRx;
        ipplZfcs.px = ipplZx;
        return;
    }
#endregion

#region _dlttj  <-variant- !=    az
    /// <summary>
    /// OR-of-!= reduction in which the right cursor does not move while a group is read: pcount0+1
    /// left chars, walking down, are each compared with the same right char. Rx shifts only by inc2
    /// after each result and by inc3 after each pass, and the result cursor steps down by one.
    /// </summary>
    internal static void ScexFn1101(ScexState state)
    {
        Apl ipplObj = state.Apl;
        ScexFcs ipplLfcs = state.lfcs;
        ScexFcs ipplRfcs = state.rfcs;
        ScexFcs ipplZfcs = state.zfcs;

        int ipplLx = ipplLfcs.px;
        int ipplRx = ipplRfcs.px;
        int ipplZx = ipplZfcs.px;

        int ipplInc2R = ipplRfcs.inc2;
        int ipplInc2Z = ipplZfcs.inc2;

        int ipplInc3L = ipplLfcs.inc3;
        int ipplInc3R = ipplRfcs.inc3;

        char[] ipplLv = ipplLfcs.c;
        char[] ipplRv = ipplRfcs.c;
        BoolArray ipplZ = ipplZfcs.b;

        bool ipplResult;
        int ipplLchar;
        bool ipplRandlMatch;
        int ipplRightInt;
        bool ipplMatch, ipplOldMatch;

        int ipplX0, ipplY0, ipplZ0;

        ref bool ipfnRunningAttemptedMarker = ref state.ipfnR;
        ipplZ0 = state.pcount2;
        if (ipplZ0 > 0)
        {
            do
            {
                ipplY0 = state.pcount1;
                if (ipplY0 > 0)
                {
                    do
                    {
                        ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                        ipplLx--;
                        // Rx is not advanced here or in the inner loop, so every pair in the group
                        // reuses rv[Rx].
                        ipplRightInt = Prim.C2I(ipplRv[ipplRx]);
                        ipfnRunningAttemptedMarker = true;
                        {
                            ipplMatch = ipplLchar != ipplRightInt;
                            ipplX0 = state.pcount0;
                            do
                            {
                                ipplOldMatch = ipplMatch;
                                ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                                ipplLx--;
                                ipplRightInt = Prim.C2I(ipplRv[ipplRx]);
                                ipfnRunningAttemptedMarker = true;
                                ipplResult = ipplLchar != ipplRightInt;
                                ipplRandlMatch = ipplResult;
                                ipfnRunningAttemptedMarker = false;
                                // With pcount0=2, left k,k,m against a fixed right k gives false,
                                // false, true, so the stored bit is true.
                                ipplMatch = ipplRandlMatch | ipplOldMatch;
                            }
                            while (--ipplX0 > 0);
                        }
                        ipplZ[ipplZx] = ipplMatch;
                        ipplZx--;
                        // On a true return, the px fields are not updated.
                        if (ipplObj.DATTN())
                        {
                            return;
                        }

                        // This is the only movement of Rx between results within a pass; with
                        // inc2=0, every result of the pass compares against the same right char.
                        ipplRx += ipplInc2R;
                    }
                    while (--ipplY0 > 0);
                }

                // Per-pass adjustments: inc3 for the operands, inc2 for the result.
                ipplLx += ipplInc3L;
                ipplRx += ipplInc3R;
                ipplZx += ipplInc2Z;
            }
            while (--ipplZ0 > 0);
        }

        ipplLfcs.px = ipplLx;
        ipplRfcs.px = ipplRx;
        ipplZfcs.px = ipplZx;
        return;
    }
#endregion

#region _dltti  <-variant- !=    io
    /// <summary>
    /// OR-of-!= reduction with a char right operand read upward with stride inc1+1, while the left
    /// walks down by one; results are written upward with the result fcs's own inc1+1 stride.
    /// </summary>
    internal static void ScexFn1102(ScexState state)
    {
        Apl ipplObj = state.Apl;
        ScexFcs ipplLfcs = state.lfcs;
        ScexFcs ipplRfcs = state.rfcs;
        ScexFcs ipplZfcs = state.zfcs;

        int ipplLx = ipplLfcs.px;
        int ipplRx = ipplRfcs.px;
        int ipplZx = ipplZfcs.px;

        // The right and result strides come from their own inc1 values, so they can differ; e.g.
        // right inc1=1 reads every second char while result inc1=0 writes contiguous bits.
        int ipplIncrRX = ipplRfcs.inc1 + 1;
        int ipplIncrZX = ipplZfcs.inc1 + 1;

        int ipplInc2R = ipplRfcs.inc2;
        int ipplInc2Z = ipplZfcs.inc2;
        int ipplInc3L = ipplLfcs.inc3;
        int ipplInc3R = ipplRfcs.inc3;

        char[] ipplLv = ipplLfcs.c;
        char[] ipplRv = ipplRfcs.c;
        BoolArray ipplZ = ipplZfcs.b;

        bool ipplResult;
        int ipplLchar;
        bool ipplRandlMatch;
        int ipplRightInt;
        bool ipplMatch, ipplOldMatch;

        int ipplX0, ipplY0, ipplZ0;
        ref bool ipfnRunningAttemptedMarker = ref state.ipfnR;
        ipplZ0 = state.pcount2;
        if (ipplZ0 > 0)
        {
            do
            {
                ipplY0 = state.pcount1;
                if (ipplY0 > 0)
                {
                    do
                    {
                        ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                        ipplLx--;
                        ipplRightInt = Prim.C2I(ipplRv[ipplRx]);
                        ipplRx += ipplIncrRX;
                        ipfnRunningAttemptedMarker = true;
                        {
                            ipplMatch = ipplLchar != ipplRightInt;
                            ipplX0 = state.pcount0;
                            do
                            {
                                ipplOldMatch = ipplMatch;
                                ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                                ipplLx--;
                                ipplRightInt = Prim.C2I(ipplRv[ipplRx]);
                                // Each inner step advances the right cursor by the full stride, so
                                // a group of pcount0+1 pairs spans (pcount0+1)*(inc1+1) right
                                // positions.
                                ipplRx += ipplIncrRX;
                                ipfnRunningAttemptedMarker = true;
                                ipplResult = ipplLchar != ipplRightInt;
                                ipplRandlMatch = ipplResult;
                                ipfnRunningAttemptedMarker = false;
                                // Any differing pair makes the stored bit true.
                                ipplMatch = ipplRandlMatch | ipplOldMatch;
                            }
                            while (--ipplX0 > 0);
                        }
                        ipplZ[ipplZx] = ipplMatch;
                        // The result cursor advances by its stride only after a full group is
                        // folded.
                        ipplZx += ipplIncrZX;
                        // DATTN is checked once per result, not per pair, so a long group always
                        // completes before the check.
                        if (ipplObj.DATTN())
                        {
                            return;
                        }

                        // inc2 is added on top of the stride after each result.
                        ipplRx += ipplInc2R;
                    }
                    while (--ipplY0 > 0);
                }

                // Outer-pass adjustments: inc3 moves the left and right cursors and inc2 moves the
                // result cursor.
                ipplLx += ipplInc3L;
                ipplRx += ipplInc3R;
                ipplZx += ipplInc2Z;
            }
            while (--ipplZ0 > 0);
        }

        // Written back only on normal completion.
        ipplLfcs.px = ipplLx;
        ipplRfcs.px = ipplRx;
        ipplZfcs.px = ipplZx;
        return;
    }
#endregion

#region _dlttM  <-variant- !=    zo
    /// <summary>
    /// Single-compare form: for each result, one left char (down by one) is compared with one right
    /// byte value read via Prim.Z2I (down by one), and the stored bit is true when they are equal.
    /// No inner loop is involved, so state.pcount0 is not read.
    /// </summary>
    internal static void ScexFn1103(ScexState state)
    {
        Apl ipplObj = state.Apl;
        ScexFcs ipplLfcs = state.lfcs;
        ScexFcs ipplRfcs = state.rfcs;
        ScexFcs ipplZfcs = state.zfcs;

        int ipplLx = ipplLfcs.px;
        int ipplRx = ipplRfcs.px;
        int ipplZx = ipplZfcs.px;

        int ipplInc2R = ipplRfcs.inc2;
        int ipplInc2Z = ipplZfcs.inc2;

        int ipplInc3L = ipplLfcs.inc3;
        int ipplInc3R = ipplRfcs.inc3;

        char[] ipplLv = ipplLfcs.c;
        byte[] ipplRv = ipplRfcs.z;
        BoolArray ipplZ = ipplZfcs.b;

        bool ipplMatch;
        int ipplLchar;
        int ipplRightInt;

        int ipplY0, ipplZ0;
        ref bool ipfnRunningAttemptedMarker = ref state.ipfnR;
        ipplZ0 = state.pcount2;
        if (ipplZ0 > 0)
        {
            do
            {
                ipplY0 = state.pcount1;
                if (ipplY0 > 0)
                {
                    do
                    {
                        ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                        ipplLx--;
                        ipplRightInt = Prim.Z2I(ipplRv[ipplRx]);
                        ipplRx--;
                        // ipfnR is set true here, and this method never assigns false, so it stays
                        // true after the loop.
                        ipfnRunningAttemptedMarker = true;
                        // Only the int results of the two conversions are compared, so the chars
                        // and bytes count as equal when their converted values match.
                        ipplMatch = ipplLchar == ipplRightInt;
                        ipplZ[ipplZx] = ipplMatch;
                        // One bit per pair, written downward.
                        ipplZx--;
                        // On a true return, px keeps its entry value for all three fcs.
                        if (ipplObj.DATTN())
                        {
                            return;
                        }

                        // With inc2=0, consecutive results read adjacent right bytes going down.
                        ipplRx += ipplInc2R;
                    }
                    while (--ipplY0 > 0);
                }

                // Per-pass adjustments after pcount1 results.
                ipplLx += ipplInc3L;
                ipplRx += ipplInc3R;
                ipplZx += ipplInc2Z;
            }
            while (--ipplZ0 > 0);
        }

        // Cursors are stored for a later call.
        ipplLfcs.px = ipplLx;
        ipplRfcs.px = ipplRx;
        ipplZfcs.px = ipplZx;
        return;
    }
#endregion

#region _dlttm  <-variant- !=    al
    /// <summary>
    /// AND-of-== reduction with a fixed left element: pcount0+1 right byte values, walking down
    /// from Rx, are each compared with the same left char, and the stored bit is true only when all
    /// of them equal it. Lx changes only by inc3 after each pass, so every result in a pass uses
    /// the same left char.
    /// </summary>
    internal static void ScexFn1104(ScexState state)
    {
        Apl ipplObj = state.Apl;
        ScexFcs ipplLfcs = state.lfcs;
        ScexFcs ipplRfcs = state.rfcs;
        ScexFcs ipplZfcs = state.zfcs;

        int ipplLx = ipplLfcs.px;
        int ipplRx = ipplRfcs.px;
        int ipplZx = ipplZfcs.px;

        int ipplInc2R = ipplRfcs.inc2;
        int ipplInc2Z = ipplZfcs.inc2;

        int ipplInc3L = ipplLfcs.inc3;
        int ipplInc3R = ipplRfcs.inc3;

        char[] ipplLv = ipplLfcs.c;
        byte[] ipplRv = ipplRfcs.z;
        BoolArray ipplZ = ipplZfcs.b;

        bool ipplResult;
        int ipplLchar;
        bool ipplRandlMatch;
        int ipplRightInt;
        bool ipplMatch, ipplOldMatch;

        int ipplX0, ipplY0, ipplZ0;
        ref bool ipfnRunningAttemptedMarker = ref state.ipfnR;
        ipplZ0 = state.pcount2;
        if (ipplZ0 > 0)
        {
            do
            {
                ipplY0 = state.pcount1;
                if (ipplY0 > 0)
                {
                    do
                    {
                        // Lx is read but not decremented, unlike in the forms above.
                        ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                        ipplRightInt = Prim.Z2I(ipplRv[ipplRx]);
                        ipplRx--;
                        ipfnRunningAttemptedMarker = true;
                        {
                            // The seed is the first right byte's test; the inner loop folds the
                            // rest.
                            ipplMatch = ipplLchar == ipplRightInt;
                            ipplX0 = state.pcount0;
                            do
                            {
                                ipplOldMatch = ipplMatch;
                                ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                                ipplRightInt = Prim.Z2I(ipplRv[ipplRx]);
                                ipplRx--;
                                ipfnRunningAttemptedMarker = true;
                                ipplResult = ipplLchar == ipplRightInt;
                                ipplRandlMatch = ipplResult;
                                ipfnRunningAttemptedMarker = false;
                                // AND accumulation: a single unequal pair makes the group false.
                                // With pcount0=2, left s against right s,s,s gives true; against
                                // s,t,s it gives false.
                                ipplMatch = ipplRandlMatch & ipplOldMatch;
                            }
                            while (--ipplX0 > 0);
                        }
                        ipplZ[ipplZx] = ipplMatch;
                        // The result cursor steps down by one per group.
                        ipplZx--;
                        // An early return skips the write-back of px.
                        if (ipplObj.DATTN())
                        {
                            return;
                        }

                        // inc2 adds any gap between right groups.
                        ipplRx += ipplInc2R;
                    }
                    while (--ipplY0 > 0);
                }

                // This is the only change to Lx; with inc3L=-1, each pass moves the fixed left
                // char down one position.
                ipplLx += ipplInc3L;
                ipplRx += ipplInc3R;
                ipplZx += ipplInc2Z;
            }
            while (--ipplZ0 > 0);
        }

        // Stores the cursors for continuation.
        ipplLfcs.px = ipplLx;
        ipplRfcs.px = ipplRx;
        ipplZfcs.px = ipplZx;
        return;
    }
#endregion

#region _dlttw  <-variant- !=    Nw
    /// <summary>
    /// Single-compare equality form: a left char walking down by one is compared with a right byte
    /// value (via Prim.Z2I) walking up by inc1+1, and one result bit per pair is written upward
    /// with the result's inc1+1 stride.
    /// </summary>
    internal static void ScexFn1105(ScexState state)
    {
        Apl ipplObj = state.Apl;
        ScexFcs ipplLfcs = state.lfcs;
        ScexFcs ipplRfcs = state.rfcs;
        ScexFcs ipplZfcs = state.zfcs;

        int ipplLx = ipplLfcs.px;
        int ipplRx = ipplRfcs.px;
        int ipplZx = ipplZfcs.px;

        int ipplIncrRX = ipplRfcs.inc1 + 1;
        int ipplIncrZX = ipplZfcs.inc1 + 1;

        int ipplInc2R = ipplRfcs.inc2;
        int ipplInc2Z = ipplZfcs.inc2;
        int ipplInc3L = ipplLfcs.inc3;
        int ipplInc3R = ipplRfcs.inc3;

        char[] ipplLv = ipplLfcs.c;
        byte[] ipplRv = ipplRfcs.z;
        BoolArray ipplZ = ipplZfcs.b;

        bool ipplRandlMatch;
        int ipplLchar;
        int ipplRightInt;

        int ipplY0, ipplZ0;
        ref bool ipfnRunningAttemptedMarker = ref state.ipfnR;
        ipplZ0 = state.pcount2;
        if (ipplZ0 > 0)
        {
            do
            {
                ipplY0 = state.pcount1;
                if (ipplY0 > 0)
                {
                    do
                    {
                        ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                        ipplLx--;
                        ipplRightInt = Prim.Z2I(ipplRv[ipplRx]);
                        // Right stride plus the inc2 jump below: with inc1=0 and inc2=2, Rx goes
                        // 0, 1, 3 across one result.
                        ipplRx += ipplIncrRX;
                        ipfnRunningAttemptedMarker = true;
                        // True when equal. ipfnR stays true afterwards, since nothing in this
                        // method sets it back to false.
                        ipplRandlMatch = ipplLchar == ipplRightInt;
                        ipplZ[ipplZx] = ipplRandlMatch;
                        // The result cursor moves by its own stride, independent of the right one.
                        ipplZx += ipplIncrZX;
                        // On a true return, the cursors are not written back.
                        if (ipplObj.DATTN())
                        {
                            return;
                        }

                        // Gap added after each result.
                        ipplRx += ipplInc2R;
                    }
                    while (--ipplY0 > 0);
                }

                // Per-pass cursor adjustments.
                ipplLx += ipplInc3L;
                ipplRx += ipplInc3R;
                ipplZx += ipplInc2Z;
            }
            while (--ipplZ0 > 0);
        }

        // Stored for the next call.
        ipplLfcs.px = ipplLx;
        ipplRfcs.px = ipplRx;
        ipplZfcs.px = ipplZx;
        return;
    }
#endregion

#region _dlttx  <-variant- !=    AB
    /// <summary>
    /// AND-of-== reduction with a fixed left char and a right byte operand read upward with stride
    /// inc1+1; the stored bit is true only when all pcount0+1 right values equal the left char.
    /// Results are written upward with the result fcs's inc1+1 stride.
    /// </summary>
    internal static void ScexFn1106(ScexState state)
    {
        Apl ipplObj = state.Apl;
        ScexFcs ipplLfcs = state.lfcs;
        ScexFcs ipplRfcs = state.rfcs;
        ScexFcs ipplZfcs = state.zfcs;

        int ipplLx = ipplLfcs.px;
        int ipplRx = ipplRfcs.px;
        int ipplZx = ipplZfcs.px;

        int ipplIncrRX = ipplRfcs.inc1 + 1;
        int ipplIncrZX = ipplZfcs.inc1 + 1;

        int ipplInc2R = ipplRfcs.inc2;
        int ipplInc2Z = ipplZfcs.inc2;

        int ipplInc3L = ipplLfcs.inc3;
        int ipplInc3R = ipplRfcs.inc3;

        char[] ipplLv = ipplLfcs.c;
        byte[] ipplRv = ipplRfcs.z;
        BoolArray ipplZ = ipplZfcs.b;

        bool ipplResult;
        int ipplLchar;
        bool ipplRandlMatch;
        int ipplRightInt;
        bool ipplMatch, ipplOldMatch;

        int ipplX0, ipplY0, ipplZ0;
        ref bool ipfnRunningAttemptedMarker = ref state.ipfnR;
        ipplZ0 = state.pcount2;
        if (ipplZ0 > 0)
        {
            do
            {
                ipplY0 = state.pcount1;
                if (ipplY0 > 0)
                {
                    do
                    {
                        // Lx is not advanced within a pass; all groups in the pass test against
                        // this same left char.
                        ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                        ipplRightInt = Prim.Z2I(ipplRv[ipplRx]);
                        // The right cursor advances by the full stride for each pair read.
                        ipplRx += ipplIncrRX;
                        ipfnRunningAttemptedMarker = true;
                        {
                            ipplMatch = ipplLchar == ipplRightInt;
                            ipplX0 = state.pcount0;
                            do
                            {
                                ipplOldMatch = ipplMatch;
                                ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                                ipplRightInt = Prim.Z2I(ipplRv[ipplRx]);
                                ipplRx += ipplIncrRX;
                                ipfnRunningAttemptedMarker = true;
                                ipplResult = ipplLchar == ipplRightInt;
                                ipplRandlMatch = ipplResult;
                                ipfnRunningAttemptedMarker = false;
                                // With pcount0=1 and right values t,t equal to the left char, true
                                // AND true gives true; any mismatch gives false.
                                ipplMatch = ipplRandlMatch & ipplOldMatch;
                            }
                            while (--ipplX0 > 0);
                        }
                        ipplZ[ipplZx] = ipplMatch;
                        // The result stride is applied once per group.
                        ipplZx += ipplIncrZX;
                        // An early return leaves px at its entry values.
                        if (ipplObj.DATTN())
                        {
                            return;
                        }

                        // inc2 jump between groups on the right side.
                        ipplRx += ipplInc2R;
                    }
                    while (--ipplY0 > 0);
                }

                // inc3 is the only thing that moves the fixed left element.
                ipplLx += ipplInc3L;
                ipplRx += ipplInc3R;
                ipplZx += ipplInc2Z;
            }
            while (--ipplZ0 > 0);
        }

        // Stored for the next call.
        ipplLfcs.px = ipplLx;
        ipplRfcs.px = ipplRx;
        ipplZfcs.px = ipplZx;
        return;
    }
#endregion

#region _dlttz  <-variant- !=    AD
    /// <summary>
    /// AND-of-== reduction with a fixed left char and a char right operand walking down by one; the
    /// stored bit is true only when all pcount0+1 right chars equal the left char. The result
    /// cursor steps down by one.
    /// </summary>
    internal static void ScexFn1107(ScexState state)
    {
        Apl ipplObj = state.Apl;
        ScexFcs ipplLfcs = state.lfcs;
        ScexFcs ipplRfcs = state.rfcs;
        ScexFcs ipplZfcs = state.zfcs;

        int ipplLx = ipplLfcs.px;
        int ipplRx = ipplRfcs.px;
        int ipplZx = ipplZfcs.px;

        int ipplInc2R = ipplRfcs.inc2;
        int ipplInc2Z = ipplZfcs.inc2;

        int ipplInc3L = ipplLfcs.inc3;
        int ipplInc3R = ipplRfcs.inc3;

        char[] ipplLv = ipplLfcs.c;
        char[] ipplRv = ipplRfcs.c;
        BoolArray ipplZ = ipplZfcs.b;

        bool ipplResult;
        int ipplLchar;
        bool ipplRandlMatch;
        int ipplRightInt;
        bool ipplMatch, ipplOldMatch;

        int ipplX0, ipplY0, ipplZ0;
        ref bool ipfnRunningAttemptedMarker = ref state.ipfnR;
        ipplZ0 = state.pcount2;
        if (ipplZ0 > 0)
        {
            do
            {
                ipplY0 = state.pcount1;
                if (ipplY0 > 0)
                {
                    do
                    {
                        ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                        // Both sides go through Prim.C2I; Lx stays put while Rx moves.
                        ipplRightInt = Prim.C2I(ipplRv[ipplRx]);
                        ipplRx--;
                        ipfnRunningAttemptedMarker = true;
                        {
                            // Seed from the first right char.
                            ipplMatch = ipplLchar == ipplRightInt;
                            ipplX0 = state.pcount0;
                            do
                            {
                                ipplOldMatch = ipplMatch;
                                ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                                ipplRightInt = Prim.C2I(ipplRv[ipplRx]);
                                ipplRx--;
                                ipfnRunningAttemptedMarker = true;
                                ipplResult = ipplLchar == ipplRightInt;
                                ipplRandlMatch = ipplResult;
                                ipfnRunningAttemptedMarker = false;
                                // One mismatch anywhere in the group forces false; e.g. with
                                // pcount0=0 the loop still runs once, so two right chars must both
                                // match.
                                ipplMatch = ipplRandlMatch & ipplOldMatch;
                            }
                            while (--ipplX0 > 0);
                        }
                        ipplZ[ipplZx] = ipplMatch;
                        // One bit per group, written downward.
                        ipplZx--;
                        // A true return skips the write-back below.
                        if (ipplObj.DATTN())
                        {
                            return;
                        }

                        // Gap before the next right group.
                        ipplRx += ipplInc2R;
                    }
                    while (--ipplY0 > 0);
                }

                // Only inc3 moves the left cursor in this method.
                ipplLx += ipplInc3L;
                ipplRx += ipplInc3R;
                ipplZx += ipplInc2Z;
            }
            while (--ipplZ0 > 0);
        }

        // Persists the cursors.
        ipplLfcs.px = ipplLx;
        ipplRfcs.px = ipplRx;
        ipplZfcs.px = ipplZx;
        return;
    }
#endregion

#region _dlttt  <-variant- !=    Ao
    /// <summary>
    /// Single-compare equality of char against char: left, right and result cursors all step down
    /// by one per result, and the stored bit is true when C2I of both chars is equal.
    /// </summary>
    internal static void ScexFn1108(ScexState state)
    {
        Apl ipplObj = state.Apl;
        ScexFcs ipplLfcs = state.lfcs;
        ScexFcs ipplRfcs = state.rfcs;
        ScexFcs ipplZfcs = state.zfcs;

        int ipplLx = ipplLfcs.px;
        int ipplRx = ipplRfcs.px;
        int ipplZx = ipplZfcs.px;

        int ipplInc2R = ipplRfcs.inc2;
        int ipplInc2Z = ipplZfcs.inc2;

        int ipplInc3L = ipplLfcs.inc3;
        int ipplInc3R = ipplRfcs.inc3;

        char[] ipplLv = ipplLfcs.c;
        char[] ipplRv = ipplRfcs.c;
        BoolArray ipplZ = ipplZfcs.b;

        bool ipplMatch;
        int ipplLchar;
        int ipplRightInt;

        int ipplY0, ipplZ0;
        ref bool ipfnRunningAttemptedMarker = ref state.ipfnR;
        ipplZ0 = state.pcount2;
        if (ipplZ0 > 0)
        {
            do
            {
                ipplY0 = state.pcount1;
                if (ipplY0 > 0)
                {
                    do
                    {
                        ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                        ipplLx--;
                        ipplRightInt = Prim.C2I(ipplRv[ipplRx]);
                        ipplRx--;
                        // ipfnR is set true and is not reset here.
                        ipfnRunningAttemptedMarker = true;
                        // Direct equality; no reduction or pcount0 loop.
                        ipplMatch = ipplLchar == ipplRightInt;
                        ipplZ[ipplZx] = ipplMatch;
                        // Written downward one bit at a time.
                        ipplZx--;
                        // On a true return, px is not updated.
                        if (ipplObj.DATTN())
                        {
                            return;
                        }

                        // inc2 gap on the right between results.
                        ipplRx += ipplInc2R;
                    }
                    while (--ipplY0 > 0);
                }

                // Per-pass adjustments.
                ipplLx += ipplInc3L;
                ipplRx += ipplInc3R;
                ipplZx += ipplInc2Z;
            }
            while (--ipplZ0 > 0);
        }

        // Stored for continuation.
        ipplLfcs.px = ipplLx;
        ipplRfcs.px = ipplRx;
        ipplZfcs.px = ipplZx;
        return;
    }
#endregion

#region _dlttG  <-variant- !=    IE
    /// <summary>
    /// Single-compare equality of char against char, with the left walking down by one, the right
    /// walking up by inc1+1, and result bits written upward with the result's inc1+1 stride.
    /// </summary>
    internal static void ScexFn1109(ScexState state)
    {
        Apl ipplObj = state.Apl;
        ScexFcs ipplLfcs = state.lfcs;
        ScexFcs ipplRfcs = state.rfcs;
        ScexFcs ipplZfcs = state.zfcs;

        int ipplLx = ipplLfcs.px;
        int ipplRx = ipplRfcs.px;
        int ipplZx = ipplZfcs.px;

        // inc1=0 gives a stride of 1, i.e. adjacent elements.
        int ipplIncrRX = ipplRfcs.inc1 + 1;
        int ipplIncrZX = ipplZfcs.inc1 + 1;

        int ipplInc2R = ipplRfcs.inc2;
        int ipplInc2Z = ipplZfcs.inc2;

        int ipplInc3L = ipplLfcs.inc3;
        int ipplInc3R = ipplRfcs.inc3;

        char[] ipplLv = ipplLfcs.c;
        char[] ipplRv = ipplRfcs.c;
        BoolArray ipplZ = ipplZfcs.b;

        bool ipplRandlMatch;
        int ipplLchar;
        int ipplRightInt;

        int ipplY0, ipplZ0;
        ref bool ipfnRunningAttemptedMarker = ref state.ipfnR;
        ipplZ0 = state.pcount2;
        if (ipplZ0 > 0)
        {
            do
            {
                ipplY0 = state.pcount1;
                if (ipplY0 > 0)
                {
                    do
                    {
                        ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                        ipplLx--;
                        ipplRightInt = Prim.C2I(ipplRv[ipplRx]);
                        // Plus inc2 after each result: with inc1=1 and inc2=0, Rx advances 2 per
                        // result.
                        ipplRx += ipplIncrRX;
                        ipfnRunningAttemptedMarker = true;
                        // True when the converted chars are equal.
                        ipplRandlMatch = ipplLchar == ipplRightInt;
                        ipplZ[ipplZx] = ipplRandlMatch;
                        // The result cursor moves by its own stride.
                        ipplZx += ipplIncrZX;
                        // An early return skips the px write-back.
                        if (ipplObj.DATTN())
                        {
                            return;
                        }

                        // Gap between results on the right.
                        ipplRx += ipplInc2R;
                    }
                    while (--ipplY0 > 0);
                }

                // Per-pass adjustments.
                ipplLx += ipplInc3L;
                ipplRx += ipplInc3R;
                ipplZx += ipplInc2Z;
            }
            while (--ipplZ0 > 0);
        }

        // Stored for the next call.
        ipplLfcs.px = ipplLx;
        ipplRfcs.px = ipplRx;
        ipplZfcs.px = ipplZx;
        return;
    }
#endregion

#region _dltuC  <-variant- !=    iI
    /// <summary>
    /// AND-of-== reduction with a fixed left char and a char right operand read upward with stride
    /// inc1+1; the stored bit is true only when every one of the pcount0+1 right chars equals the
    /// left char. Results are written upward with the result's stride.
    /// </summary>
    internal static void ScexFn1110(ScexState state)
    {
        Apl ipplObj = state.Apl;
        ScexFcs ipplLfcs = state.lfcs;
        ScexFcs ipplRfcs = state.rfcs;
        ScexFcs ipplZfcs = state.zfcs;

        int ipplLx = ipplLfcs.px;
        int ipplRx = ipplRfcs.px;
        int ipplZx = ipplZfcs.px;

        int ipplIncrRX = ipplRfcs.inc1 + 1;
        int ipplIncrZX = ipplZfcs.inc1 + 1;

        int ipplInc2R = ipplRfcs.inc2;
        int ipplInc2Z = ipplZfcs.inc2;
        int ipplInc3L = ipplLfcs.inc3;
        int ipplInc3R = ipplRfcs.inc3;

        char[] ipplLv = ipplLfcs.c;
        char[] ipplRv = ipplRfcs.c;
        BoolArray ipplZ = ipplZfcs.b;

        bool ipplResult;
        int ipplLchar;
        bool ipplRandlMatch;
        int ipplRightInt;
        bool ipplMatch, ipplOldMatch;

        int ipplX0, ipplY0, ipplZ0;
        ref bool ipfnRunningAttemptedMarker = ref state.ipfnR;
        ipplZ0 = state.pcount2;
        if (ipplZ0 > 0)
        {
            do
            {
                ipplY0 = state.pcount1;
                if (ipplY0 > 0)
                {
                    do
                    {
                        // Lx is not advanced within a pass.
                        ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                        ipplRightInt = Prim.C2I(ipplRv[ipplRx]);
                        // Stride step per right char read.
                        ipplRx += ipplIncrRX;
                        ipfnRunningAttemptedMarker = true;
                        {
                            ipplMatch = ipplLchar == ipplRightInt;
                            ipplX0 = state.pcount0;
                            do
                            {
                                ipplOldMatch = ipplMatch;
                                ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                                ipplRightInt = Prim.C2I(ipplRv[ipplRx]);
                                ipplRx += ipplIncrRX;
                                ipfnRunningAttemptedMarker = true;
                                ipplResult = ipplLchar == ipplRightInt;
                                ipplRandlMatch = ipplResult;
                                ipfnRunningAttemptedMarker = false;
                                // With pcount0=2 and right chars u,u,v against left u, the result
                                // is true, true, false, so false is stored.
                                ipplMatch = ipplRandlMatch & ipplOldMatch;
                            }
                            while (--ipplX0 > 0);
                        }
                        ipplZ[ipplZx] = ipplMatch;
                        // One bit per group.
                        ipplZx += ipplIncrZX;
                        // A true return leaves px unchanged.
                        if (ipplObj.DATTN())
                        {
                            return;
                        }

                        // Gap added after each group.
                        ipplRx += ipplInc2R;
                    }
                    while (--ipplY0 > 0);
                }

                // inc3 is the only movement of Lx.
                ipplLx += ipplInc3L;
                ipplRx += ipplInc3R;
                ipplZx += ipplInc2Z;
            }
            while (--ipplZ0 > 0);
        }

        // Persists the cursors.
        ipplLfcs.px = ipplLx;
        ipplRfcs.px = ipplRx;
        ipplZfcs.px = ipplZx;
        return;
    }
#endregion

#region _dltuc  <-variant- !=    oI
    /// <summary>
    /// Single-compare inequality: a left char and a right byte value (via Prim.Z2I), both stepping
    /// down by one, with the stored bit true when they differ; the result cursor also steps down by
    /// one.
    /// </summary>
    internal static void ScexFn1111(ScexState state)
    {
        Apl ipplObj = state.Apl;
        ScexFcs ipplLfcs = state.lfcs;
        ScexFcs ipplRfcs = state.rfcs;
        ScexFcs ipplZfcs = state.zfcs;

        int ipplLx = ipplLfcs.px;
        int ipplRx = ipplRfcs.px;
        int ipplZx = ipplZfcs.px;

        int ipplInc2R = ipplRfcs.inc2;
        int ipplInc2Z = ipplZfcs.inc2;

        int ipplInc3L = ipplLfcs.inc3;
        int ipplInc3R = ipplRfcs.inc3;

        char[] ipplLv = ipplLfcs.c;
        byte[] ipplRv = ipplRfcs.z;
        BoolArray ipplZ = ipplZfcs.b;

        bool ipplMatch;
        int ipplLchar;
        int ipplRightInt;

        int ipplY0, ipplZ0;
        ref bool ipfnRunningAttemptedMarker = ref state.ipfnR;
        ipplZ0 = state.pcount2;
        if (ipplZ0 > 0)
        {
            do
            {
                ipplY0 = state.pcount1;
                if (ipplY0 > 0)
                {
                    do
                    {
                        ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                        ipplLx--;
                        ipplRightInt = Prim.Z2I(ipplRv[ipplRx]);
                        ipplRx--;
                        // ipfnR is set true and stays true in this method.
                        ipfnRunningAttemptedMarker = true;
                        // Negated equality, i.e. true for unequal converted values.
                        ipplMatch = !(ipplLchar == ipplRightInt);
                        ipplZ[ipplZx] = ipplMatch;
                        // Bits are written downward.
                        ipplZx--;
                        // On a true return, the cursors are not written back.
                        if (ipplObj.DATTN())
                        {
                            return;
                        }

                        // Gap after each result.
                        ipplRx += ipplInc2R;
                    }
                    while (--ipplY0 > 0);
                }

                // Per-pass adjustments.
                ipplLx += ipplInc3L;
                ipplRx += ipplInc3R;
                ipplZx += ipplInc2Z;
            }
            while (--ipplZ0 > 0);
        }

        // Stored for the next call.
        ipplLfcs.px = ipplLx;
        ipplRfcs.px = ipplRx;
        ipplZfcs.px = ipplZx;
        return;
    }
#endregion

#region _dltuo  <-variant- !=    Io
    /// <summary>
    /// AND-of-!= reduction with a fixed left char and right byte values walking down by one: the
    /// stored bit is true only when the left char differs from every one of the pcount0+1 right
    /// values.
    /// </summary>
    internal static void ScexFn1112(ScexState state)
    {
        Apl ipplObj = state.Apl;
        ScexFcs ipplLfcs = state.lfcs;
        ScexFcs ipplRfcs = state.rfcs;
        ScexFcs ipplZfcs = state.zfcs;

        int ipplLx = ipplLfcs.px;
        int ipplRx = ipplRfcs.px;
        int ipplZx = ipplZfcs.px;

        int ipplInc2R = ipplRfcs.inc2;
        int ipplInc2Z = ipplZfcs.inc2;

        int ipplInc3L = ipplLfcs.inc3;
        int ipplInc3R = ipplRfcs.inc3;

        char[] ipplLv = ipplLfcs.c;
        byte[] ipplRv = ipplRfcs.z;
        BoolArray ipplZ = ipplZfcs.b;

        bool ipplResult;
        int ipplLchar;
        bool ipplRandlMatch;
        int ipplRightInt;
        bool ipplMatch, ipplOldMatch;

        int ipplX0, ipplY0, ipplZ0;
        ref bool ipfnRunningAttemptedMarker = ref state.ipfnR;
        ipplZ0 = state.pcount2;
        if (ipplZ0 > 0)
        {
            do
            {
                ipplY0 = state.pcount1;
                if (ipplY0 > 0)
                {
                    do
                    {
                        // Lx stays fixed while the group is read.
                        ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                        ipplRightInt = Prim.Z2I(ipplRv[ipplRx]);
                        ipplRx--;
                        ipfnRunningAttemptedMarker = true;
                        {
                            // Seed is the inequality test on the first right value.
                            ipplMatch = !(ipplLchar == ipplRightInt);
                            ipplX0 = state.pcount0;
                            do
                            {
                                ipplOldMatch = ipplMatch;
                                ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                                ipplRightInt = Prim.Z2I(ipplRv[ipplRx]);
                                ipplRx--;
                                ipfnRunningAttemptedMarker = true;
                                ipplResult = !(ipplLchar == ipplRightInt);
                                ipplRandlMatch = ipplResult;
                                ipfnRunningAttemptedMarker = false;
                                // With pcount0=1, left g against right values h,g gives true then
                                // false, so false is stored; it is true only when the left value
                                // appears nowhere in the group.
                                ipplMatch = ipplRandlMatch & ipplOldMatch;
                            }
                            while (--ipplX0 > 0);
                        }
                        ipplZ[ipplZx] = ipplMatch;
                        // One bit per group, written downward.
                        ipplZx--;
                        // A true return skips the px write-back.
                        if (ipplObj.DATTN())
                        {
                            return;
                        }

                        // Gap between right groups.
                        ipplRx += ipplInc2R;
                    }
                    while (--ipplY0 > 0);
                }

                // inc3 alone moves the fixed left element.
                ipplLx += ipplInc3L;
                ipplRx += ipplInc3R;
                ipplZx += ipplInc2Z;
            }
            while (--ipplZ0 > 0);
        }

        // Persists the cursors.
        ipplLfcs.px = ipplLx;
        ipplRfcs.px = ipplRx;
        ipplZfcs.px = ipplZx;
        return;
    }
#endregion

#region _dltuO  <-variant- !=    Ow
    /// <summary>
    /// Single-compare inequality with the left char walking down by one, the right byte value (via
    /// Prim.Z2I) walking up by inc1+1, and result bits written upward with the result's inc1+1
    /// stride.
    /// </summary>
    internal static void ScexFn1113(ScexState state)
    {
        Apl ipplObj = state.Apl;
        ScexFcs ipplLfcs = state.lfcs;
        ScexFcs ipplRfcs = state.rfcs;
        ScexFcs ipplZfcs = state.zfcs;

        int ipplLx = ipplLfcs.px;
        int ipplRx = ipplRfcs.px;
        int ipplZx = ipplZfcs.px;

        int ipplIncrRX = ipplRfcs.inc1 + 1;
        int ipplIncrZX = ipplZfcs.inc1 + 1;

        int ipplInc2R = ipplRfcs.inc2;
        int ipplInc2Z = ipplZfcs.inc2;
        int ipplInc3L = ipplLfcs.inc3;
        int ipplInc3R = ipplRfcs.inc3;

        char[] ipplLv = ipplLfcs.c;
        byte[] ipplRv = ipplRfcs.z;
        BoolArray ipplZ = ipplZfcs.b;

        bool ipplRandlMatch;
        int ipplLchar;
        int ipplRightInt;

        int ipplY0, ipplZ0;
        ref bool ipfnRunningAttemptedMarker = ref state.ipfnR;
        ipplZ0 = state.pcount2;
        if (ipplZ0 > 0)
        {
            do
            {
                ipplY0 = state.pcount1;
                if (ipplY0 > 0)
                {
                    do
                    {
                        ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                        ipplLx--;
                        ipplRightInt = Prim.Z2I(ipplRv[ipplRx]);
                        // Right stride; inc2 is added after the result.
                        ipplRx += ipplIncrRX;
                        ipfnRunningAttemptedMarker = true;
                        // True when the converted values differ; ipfnR is left true.
                        ipplRandlMatch = !(ipplLchar == ipplRightInt);
                        ipplZ[ipplZx] = ipplRandlMatch;
                        // The result cursor uses its own stride.
                        ipplZx += ipplIncrZX;
                        // An early return leaves px as on entry.
                        if (ipplObj.DATTN())
                        {
                            return;
                        }

                        // Gap between results.
                        ipplRx += ipplInc2R;
                    }
                    while (--ipplY0 > 0);
                }

                // Per-pass adjustments.
                ipplLx += ipplInc3L;
                ipplRx += ipplInc3R;
                ipplZx += ipplInc2Z;
            }
            while (--ipplZ0 > 0);
        }

        // Stored for the next call.
        ipplLfcs.px = ipplLx;
        ipplRfcs.px = ipplRx;
        ipplZfcs.px = ipplZx;
        return;
    }
#endregion

#region _dltvH  <-variant- !=    oE
    /// <summary>
    /// AND-of-!= reduction with a fixed left char and right byte values read upward with stride
    /// inc1+1: the stored bit is true only when none of the pcount0+1 right values equals the left
    /// char. Results are written upward with the result's stride.
    /// </summary>
    internal static void ScexFn1114(ScexState state)
    {
        Apl ipplObj = state.Apl;
        ScexFcs ipplLfcs = state.lfcs;
        ScexFcs ipplRfcs = state.rfcs;
        ScexFcs ipplZfcs = state.zfcs;

        int ipplLx = ipplLfcs.px;
        int ipplRx = ipplRfcs.px;
        int ipplZx = ipplZfcs.px;

        int ipplIncrRX = ipplRfcs.inc1 + 1;
        int ipplIncrZX = ipplZfcs.inc1 + 1;

        int ipplInc2R = ipplRfcs.inc2;
        int ipplInc2Z = ipplZfcs.inc2;
        int ipplInc3L = ipplLfcs.inc3;
        int ipplInc3R = ipplRfcs.inc3;

        char[] ipplLv = ipplLfcs.c;
        byte[] ipplRv = ipplRfcs.z;
        BoolArray ipplZ = ipplZfcs.b;

        bool ipplResult;
        int ipplLchar;
        bool ipplRandlMatch;
        int ipplRightInt;
        bool ipplMatch, ipplOldMatch;

        int ipplX0, ipplY0, ipplZ0;

        ref bool ipfnRunningAttemptedMarker = ref state.ipfnR;
        ipplZ0 = state.pcount2;
        if (ipplZ0 > 0)
        {
            do
            {
                ipplY0 = state.pcount1;
                if (ipplY0 > 0)
                {
                    do
                    {
                        // Lx does not move within a pass.
                        ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                        ipplRightInt = Prim.Z2I(ipplRv[ipplRx]);
                        // The right cursor advances by the full stride per read.
                        ipplRx += ipplIncrRX;
                        ipfnRunningAttemptedMarker = true;
                        {
                            ipplMatch = !(ipplLchar == ipplRightInt);
                            ipplX0 = state.pcount0;
                            do
                            {
                                ipplOldMatch = ipplMatch;
                                ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                                ipplRightInt = Prim.Z2I(ipplRv[ipplRx]);
                                ipplRx += ipplIncrRX;
                                ipfnRunningAttemptedMarker = true;
                                ipplResult = !(ipplLchar == ipplRightInt);
                                ipplRandlMatch = ipplResult;
                                ipfnRunningAttemptedMarker = false;
                                // Any equal pair makes the group false; e.g. with pcount0=2 and
                                // right r,s,t against left q, all three differ and true is stored.
                                ipplMatch = ipplRandlMatch & ipplOldMatch;
                            }
                            while (--ipplX0 > 0);
                        }
                        ipplZ[ipplZx] = ipplMatch;
                        // One bit per group.
                        ipplZx += ipplIncrZX;
                        // A true return skips the write-back.
                        if (ipplObj.DATTN())
                        {
                            return;
                        }

                        // Gap between groups.
                        ipplRx += ipplInc2R;
                    }
                    while (--ipplY0 > 0);
                }

                // inc3 is the only movement of Lx.
                ipplLx += ipplInc3L;
                ipplRx += ipplInc3R;
                ipplZx += ipplInc2Z;
            }
            while (--ipplZ0 > 0);
        }

        // Persists the cursors.
        ipplLfcs.px = ipplLx;
        ipplRfcs.px = ipplRx;
        ipplZfcs.px = ipplZx;
        return;
    }
#endregion

#region _dltvI  <-variant- !=    eE
    /// <summary>
    /// AND-of-!= reduction with a fixed left char and a char right operand walking down by one: the
    /// stored bit is true only when the left char differs from all pcount0+1 right chars. The
    /// result cursor steps down by one.
    /// </summary>
    internal static void ScexFn1115(ScexState state)
    {
        Apl ipplObj = state.Apl;
        ScexFcs ipplLfcs = state.lfcs;
        ScexFcs ipplRfcs = state.rfcs;
        ScexFcs ipplZfcs = state.zfcs;

        int ipplLx = ipplLfcs.px;
        int ipplRx = ipplRfcs.px;
        int ipplZx = ipplZfcs.px;

        int ipplInc2R = ipplRfcs.inc2;
        int ipplInc2Z = ipplZfcs.inc2;

        int ipplInc3L = ipplLfcs.inc3;
        int ipplInc3R = ipplRfcs.inc3;

        char[] ipplLv = ipplLfcs.c;
        char[] ipplRv = ipplRfcs.c;
        BoolArray ipplZ = ipplZfcs.b;

        bool ipplResult;
        int ipplLchar;
        bool ipplRandlMatch;
        int ipplRightInt;
        bool ipplMatch, ipplOldMatch;

        int ipplX0, ipplY0, ipplZ0;
        ref bool ipfnRunningAttemptedMarker = ref state.ipfnR;
        ipplZ0 = state.pcount2;
        if (ipplZ0 > 0)
        {
            do
            {
                ipplY0 = state.pcount1;
                if (ipplY0 > 0)
                {
                    do
                    {
                        ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                        // Lx stays fixed; only Rx moves per pair.
                        ipplRightInt = Prim.C2I(ipplRv[ipplRx]);
                        ipplRx--;
                        ipfnRunningAttemptedMarker = true;
                        {
                            // Seed from the first right char.
                            ipplMatch = !(ipplLchar == ipplRightInt);
                            ipplX0 = state.pcount0;
                            do
                            {
                                ipplOldMatch = ipplMatch;
                                ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                                ipplRightInt = Prim.C2I(ipplRv[ipplRx]);
                                ipplRx--;
                                ipfnRunningAttemptedMarker = true;
                                ipplResult = !(ipplLchar == ipplRightInt);
                                ipplRandlMatch = ipplResult;
                                ipfnRunningAttemptedMarker = false;
                                // With pcount0 at 0 or less the loop still runs once, so two right
                                // chars must both differ for the result to be true.
                                ipplMatch = ipplRandlMatch & ipplOldMatch;
                            }
                            while (--ipplX0 > 0);
                        }
                        ipplZ[ipplZx] = ipplMatch;
                        // Written downward.
                        ipplZx--;
                        // On a true return, px is not updated.
                        if (ipplObj.DATTN())
                        {
                            return;
                        }

                        // Gap before the next right group.
                        ipplRx += ipplInc2R;
                    }
                    while (--ipplY0 > 0);
                }

                // Per-pass adjustments; inc3 alone moves Lx.
                ipplLx += ipplInc3L;
                ipplRx += ipplInc3R;
                ipplZx += ipplInc2Z;
            }
            while (--ipplZ0 > 0);
        }

        // Persists the cursors.
        ipplLfcs.px = ipplLx;
        ipplRfcs.px = ipplRx;
        ipplZfcs.px = ipplZx;
        return;
    }
#endregion

#region ScexFn1116
    /// <summary>
    /// Single-compare inequality of char against char: the left, right and result cursors all step
    /// down by one per result, and the stored bit is true when C2I of the two chars differ.
    /// </summary>
    internal static void ScexFn1116(ScexState state)
    {
        Apl ipplObj = state.Apl;
        ScexFcs ipplLfcs = state.lfcs;
        ScexFcs ipplRfcs = state.rfcs;
        ScexFcs ipplZfcs = state.zfcs;

        int ipplLx = ipplLfcs.px;
        int ipplRx = ipplRfcs.px;
        int ipplZx = ipplZfcs.px;

        int ipplInc2R = ipplRfcs.inc2;
        int ipplInc2Z = ipplZfcs.inc2;

        int ipplInc3L = ipplLfcs.inc3;
        int ipplInc3R = ipplRfcs.inc3;

        char[] ipplLv = ipplLfcs.c;
        char[] ipplRv = ipplRfcs.c;
        BoolArray ipplZ = ipplZfcs.b;

        bool ipplMatch;
        int ipplLchar;
        int ipplRightInt;

        int ipplY0, ipplZ0;
        ref bool ipfnRunningAttemptedMarker = ref state.ipfnR;
        ipplZ0 = state.pcount2;
        if (ipplZ0 > 0)
        {
            do
            {
                ipplY0 = state.pcount1;
                if (ipplY0 > 0)
                {
                    do
                    {
                        ipplLchar = Prim.C2I(ipplLv[ipplLx]);
                        ipplLx--;
                        ipplRightInt = Prim.C2I(ipplRv[ipplRx]);
                        ipplRx--;
                        // ipfnR is set true and not reset in this method.
                        ipfnRunningAttemptedMarker = true;
                        // Negated equality gives true for differing chars.
                        ipplMatch = !(ipplLchar == ipplRightInt);
                        ipplZ[ipplZx] = ipplMatch;
                        // One bit per pair, written downward.
                        ipplZx--;
                        // An early return leaves px at its entry values.
                        if (ipplObj.DATTN())
                        {
                            return;
                        }

                        // Gap after each result on the right.
                        ipplRx += ipplInc2R;
                    }
                    while (--ipplY0 > 0);
                }

                // Per-pass adjustments.
                ipplLx += ipplInc3L;
                ipplRx += ipplInc3R;
                ipplZx += ipplInc2Z;
            }
            while (--ipplZ0 > 0);
        }

        // Stores the final cursors so a later call resumes from them.
        ipplLfcs.px = ipplLx;
        ipplRfcs.px = ipplRx;
        ipplZfcs.px = ipplZx;
        return;
    }
#endregion

}
