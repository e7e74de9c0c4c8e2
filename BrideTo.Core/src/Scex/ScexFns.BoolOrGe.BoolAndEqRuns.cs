/*
 * Kernels that compare a Boolean left operand with a Boolean, integer or double right operand and
 * write Boolean results, either one result per comparison or by folding a run of comparisons with
 * OR or AND into a single result. Each method copies the left, right and result cursor positions
 * out of ScexState and walks them through nested loops counted by pcount2 (rows) and pcount1
 * (results per row), plus pcount0 for run lengths. Each cursor has its own strides, and the
 * advanced positions are written back at the end. The double variants compare through Num.qctcomp,
 * using the interpreter's QuadCT read once on entry. After every result element a.DATTN() is
 * polled, and a true answer returns at once, before the positions are saved.
 */
using BrideTo;   
using BrideTo.Core;  
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex;

// This class exists to allow usage of Apl in Scex() functions
// by declaring a local variable 'a' that refers to the active interpreter.
public partial class ScexFns
{
    /// <summary>
    /// For each result, one left Boolean is compared by &gt;= against a run of right integers read
    /// backwards, and the outcomes are ORed into one Boolean. The left position does not move
    /// inside a row; it moves only by lfcs.inc3 between rows.
    /// </summary>
    internal static void ScexFn404(ScexState state)
    {
        Apl a = state.Apl;
        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        // These locals carry the positions for the whole call and are copied back only at the very
        // end, so an early return leaves lfcs, rfcs and zfcs at their entry positions.
        int lfxp = lfcs.px, rfxp = rfcs.px, zfxp = zfcs.px;
        // The right cursor gets inc2 after each result; the result cursor gets inc2 after each
        // row; left and right both get inc3 after each row.
        int rfxi2 = rfcs.inc2, zfxi2 = zfcs.inc2, lfxi3 = lfcs.inc3, rfxi3 = rfcs.inc3;
        BrideTo.Data.BoolArray lfxb = lfcs.b;
        int[] rfxi = rfcs.i;
        BrideTo.Data.BoolArray zfxb = zfcs.b;
        bool ld;
        int li;
        bool rd;
        int ri;
        bool zd, stmp;
        int pcount0, pcount1, pcount2;

        for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
        {
            for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
            {
                // The first comparison of the run seeds stmp, so the loop below only has to OR
                // each later comparison into it.
                li = Prim.ToInt(lfxb[lfxp]);
                ri = rfxi[rfxp]; rfxp--;
                // pcount0 restarts for every result. The do-while runs at least once, so a result
                // always combines at least two comparisons. With pcount0 = 3 it makes four;
                // outcomes false, false, true, false give stmp false, false, true, true, so the
                // result is true.
                state.ipfnR = true; stmp = (li >= ri); pcount0 = state.pcount0;
                do
                { // following loop must not invoke Lfunc()
                    zd = stmp;
                    li = Prim.ToInt(lfxb[lfxp]);
                    ri = rfxi[rfxp]; rfxp--;
                    state.ipfnR = true; stmp = (li >= ri);
                    rd = stmp;
                    // ipfnR is true around each comparison and false around the combining step, so
                    // it is false when the run ends.
                    state.ipfnR = false; stmp = rd | zd;
                } while (--pcount0 > 0);
                zfxb[zfxp] = stmp; zfxp--;
                // Attention is polled once per result element; returning here skips the write-back
                // of positions below.
                if (a.DATTN()) return;
                // This inc2 step comes on top of the per-element decrements, which moves the right
                // cursor from the end of one run to the start of the next.
                rfxp += rfxi2;
            }
            // Row-level advance, taken once after all pcount1 results of a row. If pcount1 is zero
            // or less, only this step runs for each row.
            lfxp += lfxi3; rfxp += rfxi3; zfxp += zfxi2;
        }
        // The stored positions let a later call on the same state carry on from here.
        lfcs.px = lfxp; rfcs.px = rfxp; zfcs.px = zfxp;
    } // ipfnR()

    /// <summary>
    /// Elementwise version without a run: each result is one left Boolean &gt;= one right integer.
    /// Left walks backwards by one, while right and result walk forward by their inc1 plus one.
    /// </summary>
    internal static void ScexFn405(ScexState state)
    {
        Apl a = state.Apl;
        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lfxp = lfcs.px, rfxp = rfcs.px, zfxp = zfcs.px;
        // Each stride adds one to inc1, so inc1 = 0 gives a step of 1 and inc1 = 2 a step of 3.
        int rfxi1 = rfcs.inc1 + 1, zfxi1 = zfcs.inc1 + 1, rfxi2 = rfcs.inc2, zfxi2 = zfcs.inc2, lfxi3 = lfcs.inc3, rfxi3 = rfcs.inc3;
        BrideTo.Data.BoolArray lfxb = lfcs.b;
        int[] rfxi = rfcs.i;
        BrideTo.Data.BoolArray zfxb = zfcs.b;
        int l, r;
        bool zd;
        int pcount1, pcount2;

        for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
        {
            for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
            {
                l = Prim.ToInt(lfxb[lfxp]);
                lfxp--;
                r = rfxi[rfxp]; rfxp += rfxi1;
                // No combining step follows, so ipfnR is still true when each element is stored.
                state.ipfnR = true; zd = (l >= r);
                zfxb[zfxp] = zd; zfxp += zfxi1;
                if (a.DATTN()) return;
                // Applied after the forward stride, so per element the right cursor moves by inc1
                // + 1 + inc2 in total.
                rfxp += rfxi2;
            }
            lfxp += lfxi3; rfxp += rfxi3; zfxp += zfxi2;
        }
        lfcs.px = lfxp; rfcs.px = rfxp; zfcs.px = zfxp;
    } // ipfnR()

    /// <summary>
    /// Same OR-of-&gt;= run as ScexFn404, except that the right cursor advances by rfcs.inc1 + 1
    /// per element and the result by zfcs.inc1 + 1. The left element again stays fixed within a
    /// row.
    /// </summary>
    internal static void ScexFn406(ScexState state)
    {
        Apl a = state.Apl;
        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lfxp = lfcs.px, rfxp = rfcs.px, zfxp = zfcs.px;
        int rfxi1 = rfcs.inc1 + 1, zfxi1 = zfcs.inc1 + 1, rfxi2 = rfcs.inc2, zfxi2 = zfcs.inc2, lfxi3 = lfcs.inc3, rfxi3 = rfcs.inc3;
        BrideTo.Data.BoolArray lfxb = lfcs.b;
        int[] rfxi = rfcs.i;
        BrideTo.Data.BoolArray zfxb = zfcs.b;
        bool ld;
        int li;
        bool rd;
        int ri;
        bool zd, stmp;
        int pcount0, pcount1, pcount2;

        for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
        {
            for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
            {
                li = Prim.ToInt(lfxb[lfxp]);
                ri = rfxi[rfxp]; rfxp += rfxi1;
                // The seed comparison has already consumed one right element, so a run reads 1 +
                // max(pcount0, 1) right elements.
                state.ipfnR = true; stmp = (li >= ri); pcount0 = state.pcount0;
                do
                { // following loop must not invoke Lfunc()
                    zd = stmp;
                    li = Prim.ToInt(lfxb[lfxp]);
                    ri = rfxi[rfxp]; rfxp += rfxi1;
                    state.ipfnR = true; stmp = (li >= ri);
                    rd = stmp;
                    // Once a true has been ORed in, the result stays true for the rest of the run.
                    state.ipfnR = false; stmp = rd | zd;
                } while (--pcount0 > 0);
                // The result moves forward here, where ScexFn404 steps it back.
                zfxb[zfxp] = stmp; zfxp += zfxi1;
                if (a.DATTN()) return;
                rfxp += rfxi2;
            }
            lfxp += lfxi3; rfxp += rfxi3; zfxp += zfxi2;
        }
        lfcs.px = lfxp; rfcs.px = rfxp; zfcs.px = zfxp;
    } // ipfnR()

    internal static void ScexFn407(ScexState state)
    {
        Apl a = state.Apl;
        // The tolerance is read once and used for every comparison in this call.
        double quadct = a.QuadCT;
        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lfxp = lfcs.px, rfxp = rfcs.px, zfxp = zfcs.px;
        int rfxi2 = rfcs.inc2, zfxi2 = zfcs.inc2, lfxi3 = lfcs.inc3, rfxi3 = rfcs.inc3;
        BrideTo.Data.BoolArray lfxb = lfcs.b;
        double[] rfxd = rfcs.d;
        BrideTo.Data.BoolArray zfxb = zfcs.b;
        double ld, rd;
        bool zd;
        int pcount1, pcount2;

        for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
        {
            for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
            {
                ld = Prim.ToDouble(lfxb[lfxp]);
                lfxp--;
                rd = rfxd[rfxp]; rfxp--;
                // A zero from Num.qctcomp counts as true here, which makes this the >= case. The
                // equality kernels further down test for zero alone.
                state.ipfnR = true; zd = (Num.qctcomp(ld, rd, quadct) >= 0);
                zfxb[zfxp] = zd; zfxp--;
                if (a.DATTN()) return;
                rfxp += rfxi2;
            }
            lfxp += lfxi3; rfxp += rfxi3; zfxp += zfxi2;
        }
        lfcs.px = lfxp; rfcs.px = rfxp; zfcs.px = zfxp;
    } // ipfnR()

    /// <summary>
    /// OR run of tolerant &gt;= comparisons. The left element stays fixed within a row, while the
    /// right doubles are read backwards one by one.
    /// </summary>
    internal static void ScexFn408(ScexState state)
    {
        Apl a = state.Apl;
        double quadct = a.QuadCT;
        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lfxp = lfcs.px, rfxp = rfcs.px, zfxp = zfcs.px;
        int rfxi2 = rfcs.inc2, zfxi2 = zfcs.inc2, lfxi3 = lfcs.inc3, rfxi3 = rfcs.inc3;
        BrideTo.Data.BoolArray lfxb = lfcs.b;
        double[] rfxd = rfcs.d;
        BrideTo.Data.BoolArray zfxb = zfcs.b;
        bool ld;
        double li;
        bool rd;
        double ri;
        bool zd, stmp;
        int pcount0, pcount1, pcount2;

        for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
        {
            for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
            {
                li = Prim.ToDouble(lfxb[lfxp]);
                ri = rfxd[rfxp]; rfxp--;
                // The seed comparison gives stmp its starting value. Each pass of the loop below
                // ORs one more comparison into it.
                state.ipfnR = true; stmp = (Num.qctcomp(li, ri, quadct) >= 0); pcount0 = state.pcount0;
                do
                { // following loop must not invoke Lfunc()
                    zd = stmp;
                    li = Prim.ToDouble(lfxb[lfxp]);
                    ri = rfxd[rfxp]; rfxp--;
                    state.ipfnR = true; stmp = (Num.qctcomp(li, ri, quadct) >= 0);
                    rd = stmp;
                    // The tolerant comparison is made first and only its Boolean outcome is ORed,
                    // so quadct affects each comparison and not the OR.
                    state.ipfnR = false; stmp = rd | zd;
                } while (--pcount0 > 0);
                zfxb[zfxp] = stmp; zfxp--;
                if (a.DATTN()) return;
                rfxp += rfxi2;
            }
            lfxp += lfxi3; rfxp += rfxi3; zfxp += zfxi2;
        }
        lfcs.px = lfxp; rfcs.px = rfxp; zfcs.px = zfxp;
    } // ipfnR()

    /// <summary>
    /// Elementwise tolerant &gt;=. The left Boolean walks backwards, while the right doubles and
    /// the results walk forward by inc1 + 1.
    /// </summary>
    internal static void ScexFn409(ScexState state)
    {
        Apl a = state.Apl;
        double quadct = a.QuadCT;
        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lfxp = lfcs.px, rfxp = rfcs.px, zfxp = zfcs.px;
        int rfxi1 = rfcs.inc1 + 1, zfxi1 = zfcs.inc1 + 1, rfxi2 = rfcs.inc2, zfxi2 = zfcs.inc2, lfxi3 = lfcs.inc3, rfxi3 = rfcs.inc3;
        BrideTo.Data.BoolArray lfxb = lfcs.b;
        double[] rfxd = rfcs.d;
        BrideTo.Data.BoolArray zfxb = zfcs.b;
        double ld, rd;
        bool zd;
        int pcount1, pcount2;

        for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
        {
            for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
            {
                ld = Prim.ToDouble(lfxb[lfxp]);
                lfxp--;
                // With rfcs.inc1 = 1 the right cursor takes every second double, followed by the
                // extra inc2 after the result is stored.
                rd = rfxd[rfxp]; rfxp += rfxi1;
                state.ipfnR = true; zd = (Num.qctcomp(ld, rd, quadct) >= 0);
                zfxb[zfxp] = zd; zfxp += zfxi1;
                if (a.DATTN()) return;
                rfxp += rfxi2;
            }
            lfxp += lfxi3; rfxp += rfxi3; zfxp += zfxi2;
        }
        lfcs.px = lfxp; rfcs.px = rfxp; zfcs.px = zfxp;
    } // ipfnR()

    /// <summary>
    /// OR run of tolerant &gt;= like ScexFn408, but the right cursor moves forward by rfcs.inc1 + 1
    /// and the result by zfcs.inc1 + 1. The left element is fixed within a row.
    /// </summary>
    internal static void ScexFn410(ScexState state)
    {
        Apl a = state.Apl;
        double quadct = a.QuadCT;
        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lfxp = lfcs.px, rfxp = rfcs.px, zfxp = zfcs.px;
        int rfxi1 = rfcs.inc1 + 1, zfxi1 = zfcs.inc1 + 1, rfxi2 = rfcs.inc2, zfxi2 = zfcs.inc2, lfxi3 = lfcs.inc3, rfxi3 = rfcs.inc3;
        BrideTo.Data.BoolArray lfxb = lfcs.b;
        double[] rfxd = rfcs.d;
        BrideTo.Data.BoolArray zfxb = zfcs.b;
        bool ld;
        double li;
        bool rd;
        double ri;
        bool zd, stmp;
        int pcount0, pcount1, pcount2;

        for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
        {
            for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
            {
                li = Prim.ToDouble(lfxb[lfxp]);
                ri = rfxd[rfxp]; rfxp += rfxi1;
                // pcount0 is reloaded for every result, so every result in the row covers a run of
                // the same length.
                state.ipfnR = true; stmp = (Num.qctcomp(li, ri, quadct) >= 0); pcount0 = state.pcount0;
                do
                { // following loop must not invoke Lfunc()
                    zd = stmp;
                    li = Prim.ToDouble(lfxb[lfxp]);
                    ri = rfxd[rfxp]; rfxp += rfxi1;
                    state.ipfnR = true; stmp = (Num.qctcomp(li, ri, quadct) >= 0);
                    rd = stmp;
                    state.ipfnR = false; stmp = rd | zd;
                } while (--pcount0 > 0);
                zfxb[zfxp] = stmp; zfxp += zfxi1;
                if (a.DATTN()) return;
                rfxp += rfxi2;
            }
            lfxp += lfxi3; rfxp += rfxi3; zfxp += zfxi2;
        }
        lfcs.px = lfxp; rfcs.px = rfxp; zfcs.px = zfxp;
    } // ipfnR()

    /// <summary>
    /// Boolean against Boolean: the equality of each pair is ANDed over a run, so a result is true
    /// only if every compared pair matches. Here the left cursor moves backwards per element while
    /// the right element stays fixed within a row, the opposite of the &gt;= kernels above.
    /// </summary>
    internal static void ScexFn411(ScexState state)
    {
        Apl a = state.Apl;
        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lfxp = lfcs.px, rfxp = rfcs.px, zfxp = zfcs.px;
        int rfxi2 = rfcs.inc2, zfxi2 = zfcs.inc2, lfxi3 = lfcs.inc3, rfxi3 = rfcs.inc3;
        BrideTo.Data.BoolArray lfxb = lfcs.b;
        BrideTo.Data.BoolArray rfxb = rfcs.b;
        BrideTo.Data.BoolArray zfxb = zfcs.b;
        bool ld, rd, zd, stmp;
        int pcount0, pcount1, pcount2;

        for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
        {
            for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
            {
                ld = lfxb[lfxp]; lfxp--;
                rd = rfxb[rfxp];
                // The first pair's equality seeds stmp. The right value read here is read again on
                // every pass of the loop, because rfxp does not change inside the row.
                state.ipfnR = true; stmp = ld == rd; pcount0 = state.pcount0;
                do
                { // following loop must not invoke Lfunc()
                    zd = stmp;
                    ld = lfxb[lfxp]; lfxp--;
                    rd = rfxb[rfxp];
                    state.ipfnR = true; stmp = ld == rd;
                    // ld is reused to hold the comparison outcome before it is ANDed into the
                    // running value. Outcomes true, true, false give stmp true, true, false.
                    ld = stmp;
                    state.ipfnR = false; stmp = ld & zd;
                } while (--pcount0 > 0);
                zfxb[zfxp] = stmp; zfxp--;
                if (a.DATTN()) return;
                rfxp += rfxi2;
            }
            lfxp += lfxi3; rfxp += rfxi3; zfxp += zfxi2;
        }
        lfcs.px = lfxp; rfcs.px = rfxp; zfcs.px = zfxp;
    } // ipfnR()

    /// <summary>
    /// AND-of-equality run in which the left and right cursors both move backwards one element per
    /// comparison, so pairs are matched position by position.
    /// </summary>
    internal static void ScexFn412(ScexState state)
    {
        Apl a = state.Apl;
        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lfxp = lfcs.px, rfxp = rfcs.px, zfxp = zfcs.px;
        int rfxi2 = rfcs.inc2, zfxi2 = zfcs.inc2, lfxi3 = lfcs.inc3, rfxi3 = rfcs.inc3;
        BrideTo.Data.BoolArray lfxb = lfcs.b;
        BrideTo.Data.BoolArray rfxb = rfcs.b;
        BrideTo.Data.BoolArray zfxb = zfcs.b;
        bool ld, rd, zd, stmp;
        int pcount0, pcount1, pcount2;

        for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
        {
            for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
            {
                ld = lfxb[lfxp]; lfxp--;
                rd = rfxb[rfxp]; rfxp--;
                // The first pair's equality seeds the running AND.
                state.ipfnR = true; stmp = ld == rd; pcount0 = state.pcount0;
                do
                { // following loop must not invoke Lfunc()
                    zd = stmp;
                    ld = lfxb[lfxp]; lfxp--;
                    rd = rfxb[rfxp]; rfxp--;
                    state.ipfnR = true; stmp = ld == rd;
                    ld = stmp;
                    // Once any pair differs, the result stays false for the rest of the run.
                    state.ipfnR = false; stmp = ld & zd;
                } while (--pcount0 > 0);
                zfxb[zfxp] = stmp; zfxp--;
                if (a.DATTN()) return;
                rfxp += rfxi2;
            }
            lfxp += lfxi3; rfxp += rfxi3; zfxp += zfxi2;
        }
        lfcs.px = lfxp; rfcs.px = rfxp; zfcs.px = zfxp;
    } // ipfnR()

    /// <summary>
    /// AND-of-equality run. The left Boolean walks backwards, while the right Booleans and the
    /// results walk forward by their inc1 plus one.
    /// </summary>
    internal static void ScexFn413(ScexState state)
    {
        Apl a = state.Apl;
        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lfxp = lfcs.px, rfxp = rfcs.px, zfxp = zfcs.px;
        int rfxi1 = rfcs.inc1 + 1, zfxi1 = zfcs.inc1 + 1, rfxi2 = rfcs.inc2, zfxi2 = zfcs.inc2, lfxi3 = lfcs.inc3, rfxi3 = rfcs.inc3;
        BrideTo.Data.BoolArray lfxb = lfcs.b;
        BrideTo.Data.BoolArray rfxb = rfcs.b;
        BrideTo.Data.BoolArray zfxb = zfcs.b;
        bool ld, rd, zd, stmp;
        int pcount0, pcount1, pcount2;

        for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
        {
            for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
            {
                ld = lfxb[lfxp]; lfxp--;
                rd = rfxb[rfxp]; rfxp += rfxi1;
                // This seed comparison reads one left and one right element, so each result reads
                // 1 + max(pcount0, 1) elements from each side.
                state.ipfnR = true; stmp = ld == rd; pcount0 = state.pcount0;
                do
                { // following loop must not invoke Lfunc()
                    zd = stmp;
                    ld = lfxb[lfxp]; lfxp--;
                    rd = rfxb[rfxp]; rfxp += rfxi1;
                    state.ipfnR = true; stmp = ld == rd;
                    ld = stmp;
                    state.ipfnR = false; stmp = ld & zd;
                } while (--pcount0 > 0);
                zfxb[zfxp] = stmp; zfxp += zfxi1;
                if (a.DATTN()) return;
                rfxp += rfxi2;
            }
            lfxp += lfxi3; rfxp += rfxi3; zfxp += zfxi2;
        }
        lfcs.px = lfxp; rfcs.px = rfxp; zfcs.px = zfxp;
    } // ipfnR()

    /// <summary>
    /// Boolean left, taken as an integer through Prim.ToInt, compared for equality with a right
    /// integer, and ANDed over a run. The left cursor moves backwards, while the right integer
    /// stays fixed within a row.
    /// </summary>
    internal static void ScexFn414(ScexState state)
    {
        Apl a = state.Apl;
        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lfxp = lfcs.px, rfxp = rfcs.px, zfxp = zfcs.px;
        int rfxi2 = rfcs.inc2, zfxi2 = zfcs.inc2, lfxi3 = lfcs.inc3, rfxi3 = rfcs.inc3;
        BrideTo.Data.BoolArray lfxb = lfcs.b;
        int[] rfxi = rfcs.i;
        BrideTo.Data.BoolArray zfxb = zfcs.b;
        bool ld;
        int li;
        bool rd;
        int ri;
        bool zd, stmp;
        int pcount0, pcount1, pcount2;

        for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
        {
            for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
            {
                li = Prim.ToInt(lfxb[lfxp]);
                lfxp--;
                ri = rfxi[rfxp];
                // The seed equality test gives the running AND its starting value.
                state.ipfnR = true; stmp = li == ri; pcount0 = state.pcount0;
                do
                { // following loop must not invoke Lfunc()
                    zd = stmp;
                    li = Prim.ToInt(lfxb[lfxp]);
                    lfxp--;
                    ri = rfxi[rfxp];
                    state.ipfnR = true; stmp = li == ri;
                    rd = stmp;
                    // The running AND stays true only while every left value equals the fixed
                    // right integer.
                    state.ipfnR = false; stmp = rd & zd;
                } while (--pcount0 > 0);
                zfxb[zfxp] = stmp; zfxp--;
                if (a.DATTN()) return;
                rfxp += rfxi2;
            }
            lfxp += lfxi3; rfxp += rfxi3; zfxp += zfxi2;
        }
        lfcs.px = lfxp; rfcs.px = rfxp; zfcs.px = zfxp;
    } // ipfnR()

    /// <summary>
    /// AND run of integer equality with the left and right cursors both stepping backwards, so each
    /// left Boolean is paired with the right integer at the matching step.
    /// </summary>
    internal static void ScexFn415(ScexState state)
    {
        Apl a = state.Apl;
        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lfxp = lfcs.px, rfxp = rfcs.px, zfxp = zfcs.px;
        int rfxi2 = rfcs.inc2, zfxi2 = zfcs.inc2, lfxi3 = lfcs.inc3, rfxi3 = rfcs.inc3;
        BrideTo.Data.BoolArray lfxb = lfcs.b;
        int[] rfxi = rfcs.i;
        BrideTo.Data.BoolArray zfxb = zfcs.b;
        bool ld;
        int li;
        bool rd;
        int ri;
        bool zd, stmp;
        int pcount0, pcount1, pcount2;

        for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
        {
            for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
            {
                li = Prim.ToInt(lfxb[lfxp]);
                lfxp--;
                ri = rfxi[rfxp]; rfxp--;
                // The seed comparison is the first of the run's pairs.
                state.ipfnR = true; stmp = li == ri; pcount0 = state.pcount0;
                do
                { // following loop must not invoke Lfunc()
                    zd = stmp;
                    li = Prim.ToInt(lfxb[lfxp]);
                    lfxp--;
                    ri = rfxi[rfxp]; rfxp--;
                    state.ipfnR = true; stmp = li == ri;
                    rd = stmp;
                    state.ipfnR = false; stmp = rd & zd;
                } while (--pcount0 > 0);
                zfxb[zfxp] = stmp; zfxp--;
                if (a.DATTN()) return;
                rfxp += rfxi2;
            }
            lfxp += lfxi3; rfxp += rfxi3; zfxp += zfxi2;
        }
        lfcs.px = lfxp; rfcs.px = rfxp; zfcs.px = zfxp;
    } // ipfnR()

    /// <summary>
    /// AND run of integer equality. Left moves backwards, while right and result move forward by
    /// their inc1 plus one.
    /// </summary>
    internal static void ScexFn416(ScexState state)
    {
        Apl a = state.Apl;
        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lfxp = lfcs.px, rfxp = rfcs.px, zfxp = zfcs.px;
        int rfxi1 = rfcs.inc1 + 1, zfxi1 = zfcs.inc1 + 1, rfxi2 = rfcs.inc2, zfxi2 = zfcs.inc2, lfxi3 = lfcs.inc3, rfxi3 = rfcs.inc3;
        BrideTo.Data.BoolArray lfxb = lfcs.b;
        int[] rfxi = rfcs.i;
        BrideTo.Data.BoolArray zfxb = zfcs.b;
        bool ld;
        int li;
        bool rd;
        int ri;
        bool zd, stmp;
        int pcount0, pcount1, pcount2;

        for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
        {
            for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
            {
                li = Prim.ToInt(lfxb[lfxp]);
                lfxp--;
                ri = rfxi[rfxp]; rfxp += rfxi1;
                // pcount0 is reset per result, so each result covers a run of the same length.
                state.ipfnR = true; stmp = li == ri; pcount0 = state.pcount0;
                do
                { // following loop must not invoke Lfunc()
                    zd = stmp;
                    li = Prim.ToInt(lfxb[lfxp]);
                    lfxp--;
                    ri = rfxi[rfxp]; rfxp += rfxi1;
                    state.ipfnR = true; stmp = li == ri;
                    rd = stmp;
                    state.ipfnR = false; stmp = rd & zd;
                } while (--pcount0 > 0);
                zfxb[zfxp] = stmp; zfxp += zfxi1;
                if (a.DATTN()) return;
                rfxp += rfxi2;
            }
            lfxp += lfxi3; rfxp += rfxi3; zfxp += zfxi2;
        }
        lfcs.px = lfxp; rfcs.px = rfxp; zfcs.px = zfxp;
    } // ipfnR()

    /// <summary>
    /// Tolerant equality between the left Boolean as a double and a right double, ANDed over a run.
    /// The right element stays fixed within a row while the left moves backwards.
    /// </summary>
    internal static void ScexFn417(ScexState state)
    {
        Apl a = state.Apl;
        double quadct = a.QuadCT;
        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lfxp = lfcs.px, rfxp = rfcs.px, zfxp = zfcs.px;
        int rfxi2 = rfcs.inc2, zfxi2 = zfcs.inc2, lfxi3 = lfcs.inc3, rfxi3 = rfcs.inc3;
        BrideTo.Data.BoolArray lfxb = lfcs.b;
        double[] rfxd = rfcs.d;
        BrideTo.Data.BoolArray zfxb = zfcs.b;
        bool ld;
        double li;
        bool rd;
        double ri;
        bool zd, stmp;
        int pcount0, pcount1, pcount2;

        for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
        {
            for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
            {
                li = Prim.ToDouble(lfxb[lfxp]);
                lfxp--;
                ri = rfxd[rfxp];
                // Only a zero from Num.qctcomp counts as equal; positive or negative results count
                // as not equal.
                state.ipfnR = true; stmp = (Num.qctcomp(li, ri, quadct) == 0); pcount0 = state.pcount0;
                do
                { // following loop must not invoke Lfunc()
                    zd = stmp;
                    li = Prim.ToDouble(lfxb[lfxp]);
                    lfxp--;
                    ri = rfxd[rfxp];
                    state.ipfnR = true; stmp = (Num.qctcomp(li, ri, quadct) == 0);
                    rd = stmp;
                    state.ipfnR = false; stmp = rd & zd;
                } while (--pcount0 > 0);
                zfxb[zfxp] = stmp; zfxp--;
                if (a.DATTN()) return;
                rfxp += rfxi2;
            }
            lfxp += lfxi3; rfxp += rfxi3; zfxp += zfxi2;
        }
        lfcs.px = lfxp; rfcs.px = rfxp; zfcs.px = zfxp;
    } // ipfnR()

    /// <summary>
    /// AND run of tolerant equality, with the left and right cursors both moving backwards one
    /// element per comparison.
    /// </summary>
    internal static void ScexFn418(ScexState state)
    {
        Apl a = state.Apl;
        double quadct = a.QuadCT;
        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lfxp = lfcs.px, rfxp = rfcs.px, zfxp = zfcs.px;
        int rfxi2 = rfcs.inc2, zfxi2 = zfcs.inc2, lfxi3 = lfcs.inc3, rfxi3 = rfcs.inc3;
        BrideTo.Data.BoolArray lfxb = lfcs.b;
        double[] rfxd = rfcs.d;
        BrideTo.Data.BoolArray zfxb = zfcs.b;
        bool ld;
        double li;
        bool rd;
        double ri;
        bool zd, stmp;
        int pcount0, pcount1, pcount2;

        for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
        {
            for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
            {
                li = Prim.ToDouble(lfxb[lfxp]);
                lfxp--;
                ri = rfxd[rfxp]; rfxp--;
                // The first comparison seeds stmp before the loop folds in the remaining pairs.
                state.ipfnR = true; stmp = (Num.qctcomp(li, ri, quadct) == 0); pcount0 = state.pcount0;
                do
                { // following loop must not invoke Lfunc()
                    zd = stmp;
                    li = Prim.ToDouble(lfxb[lfxp]);
                    lfxp--;
                    ri = rfxd[rfxp]; rfxp--;
                    state.ipfnR = true; stmp = (Num.qctcomp(li, ri, quadct) == 0);
                    rd = stmp;
                    state.ipfnR = false; stmp = rd & zd;
                } while (--pcount0 > 0);
                zfxb[zfxp] = stmp; zfxp--;
                if (a.DATTN()) return;
                rfxp += rfxi2;
            }
            lfxp += lfxi3; rfxp += rfxi3; zfxp += zfxi2;
        }
        lfcs.px = lfxp; rfcs.px = rfxp; zfcs.px = zfxp;
    } // ipfnR()

    /// <summary>
    /// AND run of tolerant equality. Left moves backwards, while right and result advance by their
    /// inc1 plus one.
    /// </summary>
    internal static void ScexFn419(ScexState state)
    {
        Apl a = state.Apl;
        double quadct = a.QuadCT;
        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lfxp = lfcs.px, rfxp = rfcs.px, zfxp = zfcs.px;
        int rfxi1 = rfcs.inc1 + 1, zfxi1 = zfcs.inc1 + 1, rfxi2 = rfcs.inc2, zfxi2 = zfcs.inc2, lfxi3 = lfcs.inc3, rfxi3 = rfcs.inc3;
        BrideTo.Data.BoolArray lfxb = lfcs.b;
        double[] rfxd = rfcs.d;
        BrideTo.Data.BoolArray zfxb = zfcs.b;
        bool ld;
        double li;
        bool rd;
        double ri;
        bool zd, stmp;
        int pcount0, pcount1, pcount2;

        for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
        {
            for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
            {
                li = Prim.ToDouble(lfxb[lfxp]);
                lfxp--;
                // The forward stride inc1 + 1 is taken after every right read, including this seed
                // read.
                ri = rfxd[rfxp]; rfxp += rfxi1;
                state.ipfnR = true; stmp = (Num.qctcomp(li, ri, quadct) == 0); pcount0 = state.pcount0;
                do
                { // following loop must not invoke Lfunc()
                    zd = stmp;
                    li = Prim.ToDouble(lfxb[lfxp]);
                    lfxp--;
                    ri = rfxd[rfxp]; rfxp += rfxi1;
                    state.ipfnR = true; stmp = (Num.qctcomp(li, ri, quadct) == 0);
                    rd = stmp;
                    state.ipfnR = false; stmp = rd & zd;
                } while (--pcount0 > 0);
                zfxb[zfxp] = stmp; zfxp += zfxi1;
                if (a.DATTN()) return;
                rfxp += rfxi2;
            }
            lfxp += lfxi3; rfxp += rfxi3; zfxp += zfxi2;
        }
        lfcs.px = lfxp; rfcs.px = rfxp; zfcs.px = zfxp;
    } // ipfnR()

    /// <summary>
    /// Exclusive or of two Booleans is true exactly when they differ, so ANDing it over a run
    /// yields true only when every pair differs. The right element is fixed within a row and the
    /// left moves backwards.
    /// </summary>
    internal static void ScexFn420(ScexState state)
    {
        Apl a = state.Apl;
        ScexFcs lfcs = state.lfcs, rfcs = state.rfcs, zfcs = state.zfcs;
        int lfxp = lfcs.px, rfxp = rfcs.px, zfxp = zfcs.px;
        int rfxi2 = rfcs.inc2, zfxi2 = zfcs.inc2, lfxi3 = lfcs.inc3, rfxi3 = rfcs.inc3;
        BrideTo.Data.BoolArray lfxb = lfcs.b;
        BrideTo.Data.BoolArray rfxb = rfcs.b;
        BrideTo.Data.BoolArray zfxb = zfcs.b;
        bool ld, rd, zd, stmp;
        int pcount0, pcount1, pcount2;

        for (pcount2 = state.pcount2; pcount2 > 0; pcount2--)
        {
            for (pcount1 = state.pcount1; pcount1 > 0; pcount1--)
            {
                ld = lfxb[lfxp]; lfxp--;
                rd = rfxb[rfxp];
                // For example, ld true and rd false give true, and two equal values give false.
                state.ipfnR = true; stmp = ld ^ rd; pcount0 = state.pcount0;
                do
                { // following loop must not invoke Lfunc()
                    zd = stmp;
                    ld = lfxb[lfxp]; lfxp--;
                    rd = rfxb[rfxp];
                    state.ipfnR = true; stmp = ld ^ rd;
                    ld = stmp;
                    // A single matching pair turns the result false for the whole run.
                    state.ipfnR = false; stmp = ld & zd;
                } while (--pcount0 > 0);
                zfxb[zfxp] = stmp; zfxp--;
                if (a.DATTN()) return;
                rfxp += rfxi2;
            }
            lfxp += lfxi3; rfxp += rfxi3; zfxp += zfxi2;
        }
        lfcs.px = lfxp; rfcs.px = rfxp; zfcs.px = zfxp;
    } // ipfnR()

}
