/*
 * Kernels that fold a comparison between a boolean left operand and a boolean, integer or double
 * right operand with AND over runs of elements, writing one boolean per run. Each method copies
 * positions, step sizes and array references out of the ScexState descriptors lfcs, rfcs and zfcs,
 * then runs three nested loops: pcount2 outer passes, pcount1 middle passes, and an inner do-while
 * of pcount0 further reads. The advanced positions are stored back into the descriptors' px fields
 * once both loops finish. The tests are greater-than and less-than-or-equal, and the double forms
 * compare with the tolerance QuadCT through qctcomp. After every output each method polls
 * apl.DATTN() and returns at once when it reports true.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using static BrideTo.Core.Prim;
using static BrideTo.Data.Num;

namespace BrideTo.Scex
{
    public partial class ScexFns {
/// <summary>
/// Boolean left, boolean right, one fixed right element per output. Each output is the AND of left
/// &gt; right over pcount0+1 left elements, read backwards from lfcs.px. For booleans, l1 &amp; !r1
/// is true only for 1 &gt; 0. For example, with pcount0 = 2, left bits 1, 1, 0 in read order and
/// right bit 0, the tests give true, true and false, so the output is false.
/// </summary>
internal static void ScexFn438(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var pxl = lfcs.px;
        var pxr = rfcs.px;
        var pxz = zfcs.px;
        var incr2 = rfcs.inc2;
        var incz2 = zfcs.inc2;
        var incl3 = lfcs.inc3;
        var incr3 = rfcs.inc3;
        var ptl = lfcs.b;
        var ptr = rfcs.b;
        var ptz = zfcs.b;
        // ipfnR is a ref into state, so each write to it shows through state.ipfnR while the loops
        // run. It is true during a comparison and false during the AND that folds the comparison
        // into the running result.
        ref var ipfnR = ref state.ipfnR;
        // A pcount2 of zero or less skips both loops, so the px fields are written back unchanged.
        for (var j = state.pcount2; j > 0; j--)
        {
            for (var i = state.pcount1; i > 0; i--)
            {
                // The first pair is compared before the do-while so that the running result starts
                // from a real comparison rather than from true. The do-while then reads pcount0
                // more pairs.
                var l1 = ptl[pxl--];
                var r1 = ptr[pxr];
                ipfnR = true;
                bool l = l1 & !r1;
                bool r;
                // k counts the remaining reads. With pcount0 = 3 the do-while runs three times, so
                // 4 left elements are read and 3 ANDs are done. A do-while runs once even when
                // pcount0 is 0 or less, so each output reads at least two left elements.
                var k = state.pcount0;
                do
                {       
                    // r keeps the result so far while l is reused for the new comparison.
                    r = l;
                    l1 = ptl[pxl--];
                    r1 = ptr[pxr];
                    ipfnR = true;
                    l = l1 & !r1;
                    // l1 and r1 are bools here, so they are reused to hold the new test and the
                    // running result before the AND.
                    l1 = l;
                    r1 = r;
                    ipfnR = false;
                    l = l1 & r1;
                } while (--k > 0);
                // Results are written backwards, one slot per output, in step with pxl's backward
                // walk.
                ptz[pxz--] = l;
                // Returning here skips the write-back at the end, so lfcs.px, rfcs.px and zfcs.px
                // keep the values they had on entry.
                if (apl.DATTN()) return;
                // pxr did not move during the run, so this is the only step to the next right
                // element.
                pxr += incr2;
            }
            // At the end of a middle pass, the inc3 and inc2 steps reposition each pointer for the
            // next outer pass.
            pxl += incl3;
            pxr += incr3;
            pxz += incz2;
        }
        // The write-back is what lets a later call continue from where this one stopped.
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

/// <summary>
/// Same as ScexFn438 except that the right pointer is also decremented on every read. The right
/// operand is therefore a run walking backwards beside the left, not one element repeated.
/// </summary>
internal static void ScexFn439(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var pxl = lfcs.px;
        var pxr = rfcs.px;
        var pxz = zfcs.px;
        var incr2 = rfcs.inc2;
        var incz2 = zfcs.inc2;
        var incl3 = lfcs.inc3;
        var incr3 = rfcs.inc3;
        var ptl = lfcs.b;
        var ptr = rfcs.b;
        var ptz = zfcs.b;
        ref var ipfnR = ref state.ipfnR;
        for (var j = state.pcount2; j > 0; j--)
        {
            for (var i = state.pcount1; i > 0; i--)
            {
                var l1 = ptl[pxl--];
                // After the pcount0+1 paired reads, pxr sits pcount0+1 below where the run began,
                // and then incr2 is added to it.
                var r1 = ptr[pxr--];
                ipfnR = true;
                bool l = l1 & !r1;
                bool r;
                var k = state.pcount0;
                do
                {       
                    r = l;
                    l1 = ptl[pxl--];
                    r1 = ptr[pxr--];
                    ipfnR = true;
                    l = l1 & !r1;
                    l1 = l;
                    r1 = r;
                    ipfnR = false;
                    l = l1 & r1;
                } while (--k > 0);
                ptz[pxz--] = l;
                if (apl.DATTN()) return;
                // incr2 is added after the run's own decrements, so it is measured from the
                // element just below the last one read.
                pxr += incr2;
            }
            pxl += incl3;
            pxr += incr3;
            pxz += incz2;
        }
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
}

/// <summary>
/// Same boolean left &gt; right fold as ScexFn438, but the right operand and the result are
/// strided. pxr moves forward by rfcs.inc1 + 1 after every read and pxz by zfcs.inc1 + 1 after
/// every write, while the left still walks backwards by one.
/// </summary>
internal static void ScexFn440(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var pxl = lfcs.px;
        var pxr = rfcs.px;
        var pxz = zfcs.px;
        // The +1 is part of the step. For example, inc1 = 4 moves pxr 5 per read, so with pcount0
        // = 2 the three right elements read lie at offsets 0, 5 and 10 from the run's start.
        var incr1 = rfcs.inc1 + 1;
        var incz1 = zfcs.inc1 + 1;
        var incr2 = rfcs.inc2;
        var incz2 = zfcs.inc2;
        var incl3 = lfcs.inc3;
        var incr3 = rfcs.inc3;
        var ptl = lfcs.b;
        var ptr = rfcs.b;
        var ptz = zfcs.b;
        ref var ipfnR = ref state.ipfnR;
        for (var j = state.pcount2; j > 0; j--)
        {
            for (var i = state.pcount1; i > 0; i--)
            {
                var l1 = ptl[pxl--];
                var r1 = ptr[pxr];
                // The step is taken after the read, so pxr already points at the next element when
                // the do-while begins.
                pxr += incr1;
                ipfnR = true;
                bool l = l1 & !r1;
                bool r;
                var k = state.pcount0;
                do
                {       
                    r = l;
                    l1 = ptl[pxl--];
                    r1 = ptr[pxr];
                    pxr += incr1;
                    ipfnR = true;
                    l = l1 & !r1;
                    l1 = l;
                    r1 = r;
                    ipfnR = false;
                    l = l1 & r1;
                } while (--k > 0);
                // The result is written at pxz, which then moves forward by incz1, unlike the
                // backward one-slot writes of ScexFn438 and ScexFn439.
                ptz[pxz] = l;
                pxz += incz1;
                if (apl.DATTN()) return;
                // incr2 is added on top of the incr1 steps already taken during the run.
                pxr += incr2;
            }
            pxl += incl3;
            pxr += incr3;
            pxz += incz2;
        }
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

/// <summary>
/// Boolean left, integer right, one fixed right element per output. Each left bit goes through
/// ToInt before the &gt; test. The output is the AND of those tests over pcount0+1 left elements,
/// with the same stepping as ScexFn438.
/// </summary>
internal static void ScexFn441(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var pxl = lfcs.px;
        var pxr = rfcs.px;
        var pxz = zfcs.px;
        var incr2 = rfcs.inc2;
        var incz2 = zfcs.inc2;
        var incl3 = lfcs.inc3;
        var incr3 = rfcs.inc3;
        var ptl = lfcs.b;
        var ptr = rfcs.i;
        var ptz = zfcs.b;
        ref var ipfnR = ref state.ipfnR;
        for (var j = state.pcount2; j > 0; j--)
        {
            for (var i = state.pcount1; i > 0; i--)
            {
                // ToInt brings the left bit to the right operand's integer type so the > test
                // compares two ints.
                var l1 = ToInt(ptl[pxl--]);
                var r1 = ptr[pxr];
                ipfnR = true;
                bool l = l1 > r1;
                bool r;
                var k = state.pcount0;
                do
                {       
                    r = l;
                    l1 = ToInt(ptl[pxl--]);
                    r1 = ptr[pxr];
                    ipfnR = true;
                    l = l1 > r1;
                    // lb and rb carry the two bools because l1 and r1 are ints in this method and
                    // cannot hold them, as they do in ScexFn438.
                    var lb = l;
                    var rb = r;
                    ipfnR = false;
                    l = lb & rb;
                } while (--k > 0);
                // Only the folded bool is stored, so zfcs.b receives one element per pcount0+1
                // left elements consumed.
                ptz[pxz--] = l;
                if (apl.DATTN()) return;
                pxr += incr2;
            }
            pxl += incl3;
            pxr += incr3;
            pxz += incz2;
        }
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
}

/// <summary>
/// Integer-right counterpart of ScexFn439: left &gt; right is ANDed over a run in which both the
/// left and right pointers step back by one per read.
/// </summary>
internal static void ScexFn442(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var pxl = lfcs.px;
        var pxr = rfcs.px;
        var pxz = zfcs.px;
        var incr2 = rfcs.inc2;
        var incz2 = zfcs.inc2;
        var incl3 = lfcs.inc3;
        var incr3 = rfcs.inc3;
        var ptl = lfcs.b;
        var ptr = rfcs.i;
        var ptz = zfcs.b;
        ref var ipfnR = ref state.ipfnR;
        for (var j = state.pcount2; j > 0; j--)
        {
            for (var i = state.pcount1; i > 0; i--)
            {
                var l1 = ToInt(ptl[pxl--]);
                // The right integer moves with the left bit, so each left element meets its own
                // right element.
                var r1 = ptr[pxr--];
                ipfnR = true;
                bool l = l1 > r1;
                bool r;
                var k = state.pcount0;
                do
                {       
                    r = l;
                    l1 = ToInt(ptl[pxl--]);
                    r1 = ptr[pxr--];
                    ipfnR = true;
                    l = l1 > r1;
                    var lb = l;
                    var rb = r;
                    ipfnR = false;
                    l = lb & rb;
                } while (--k > 0);
                ptz[pxz--] = l;
                if (apl.DATTN()) return;
                pxr += incr2;
            }
            pxl += incl3;
            pxr += incr3;
            pxz += incz2;
        }
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
}

/// <summary>
/// Integer-right counterpart of ScexFn440: the right operand is read with stride rfcs.inc1 + 1 and
/// the result is written with stride zfcs.inc1 + 1.
/// </summary>
internal static void ScexFn443(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var pxl = lfcs.px;
        var pxr = rfcs.px;
        var pxz = zfcs.px;
        var incr1 = rfcs.inc1 + 1;
        var incz1 = zfcs.inc1 + 1;
        var incr2 = rfcs.inc2;
        var incz2 = zfcs.inc2;
        var incl3 = lfcs.inc3;
        var incr3 = rfcs.inc3;
        var ptl = lfcs.b;
        var ptr = rfcs.i;
        var ptz = zfcs.b;
        ref var ipfnR = ref state.ipfnR;
        for (var j = state.pcount2; j > 0; j--)
        {
            for (var i = state.pcount1; i > 0; i--)
            {
                var l1 = ToInt(ptl[pxl--]);
                var r1 = ptr[pxr];
                // The right operand moves forward while the left moves backward, so the two runs
                // are read in opposite directions.
                pxr += incr1;
                ipfnR = true;
                bool l = l1 > r1;
                bool r;
                var k = state.pcount0;
                do
                {       
                    r = l;
                    l1 = ToInt(ptl[pxl--]);
                    r1 = ptr[pxr];
                    pxr += incr1;
                    ipfnR = true;
                    l = l1 > r1;
                    var lb = l;
                    var rb = r;
                    ipfnR = false;
                    l = lb & rb;
                } while (--k > 0);
                ptz[pxz] = l;
                // zfcs.inc1 + 1 sets the gap between successive result slots. For example, inc1 =
                // 0 makes consecutive outputs adjacent.
                pxz += incz1;
                if (apl.DATTN()) return;
                pxr += incr2;
            }
            pxl += incl3;
            pxr += incr3;
            pxz += incz2;
        }
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

internal static void ScexFn444(ScexState state)
    {
        var apl = state.Apl;
        // QuadCT is read once, so every comparison in this call uses the same tolerance even if a
        // DATTN poll leads elsewhere.
        var qct = apl.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var pxl = lfcs.px;
        var pxr = rfcs.px;
        var pxz = zfcs.px;
        var incr2 = rfcs.inc2;
        var incz2 = zfcs.inc2;
        var incl3 = lfcs.inc3;
        var incr3 = rfcs.inc3;
        var ptl = lfcs.b;
        var ptr = rfcs.d;
        var ptz = zfcs.b;
        ref var ipfnR = ref state.ipfnR;
        for (var j = state.pcount2; j > 0; j--)
        {
            for (var i = state.pcount1; i > 0; i--)
            {
                var l1 = ToDouble(ptl[pxl--]);
                var r1 = ptr[pxr];
                ipfnR = true;
                // Only a positive qctcomp result counts as true here; a zero or negative result
                // gives false.
                bool l = qctcomp(l1, r1, qct) > 0;
                bool r;
                var k = state.pcount0;
                do
                {       
                    r = l;
                    l1 = ToDouble(ptl[pxl--]);
                    r1 = ptr[pxr];
                    ipfnR = true;
                    l = qctcomp(l1, r1, qct) > 0;
                    var lb = l;
                    var rb = r;
                    ipfnR = false;
                    l = lb & rb;
                } while (--k > 0);
                // As in the integer forms, one bool is stored per run and pxz steps back by one.
                ptz[pxz--] = l;
                if (apl.DATTN()) return;
                pxr += incr2;
            }
            pxl += incl3;
            pxr += incr3;
            pxz += incz2;
        }
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

/// <summary>
/// Double-right counterpart of ScexFn439: tolerant &gt; tests with both the left and right pointers
/// stepping back by one per read.
/// </summary>
internal static void ScexFn445(ScexState state)
    {
        var apl = state.Apl;
        var qct = apl.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var pxl = lfcs.px;
        var pxr = rfcs.px;
        var pxz = zfcs.px;
        var incr2 = rfcs.inc2;
        var incz2 = zfcs.inc2;
        var incl3 = lfcs.inc3;
        var incr3 = rfcs.inc3;
        var ptl = lfcs.b;
        var ptr = rfcs.d;
        var ptz = zfcs.b;
        ref var ipfnR = ref state.ipfnR;
        for (var j = state.pcount2; j > 0; j--)
        {
            for (var i = state.pcount1; i > 0; i--)
            {
                var l1 = ToDouble(ptl[pxl--]);
                // The right double is taken in step with the left bit, pairing the two runs
                // element by element.
                var r1 = ptr[pxr--];
                ipfnR = true;
                bool l = qctcomp(l1, r1, qct) > 0;
                bool r;
                var k = state.pcount0;
                do
                {       
                    r = l;
                    l1 = ToDouble(ptl[pxl--]);
                    r1 = ptr[pxr--];
                    ipfnR = true;
                    l = qctcomp(l1, r1, qct) > 0;
                    var lb = l;
                    var rb = r;
                    ipfnR = false;
                    l = lb & rb;
                } while (--k > 0);
                ptz[pxz--] = l;
                if (apl.DATTN()) return;
                pxr += incr2;
            }
            pxl += incl3;
            pxr += incr3;
            pxz += incz2;
        }
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

/// <summary>
/// Double-right counterpart of ScexFn440: tolerant &gt; tests with strided right reads and strided
/// result writes.
/// </summary>
internal static void ScexFn446(ScexState state)
    {
        var apl = state.Apl;
        var qct = apl.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var pxl = lfcs.px;
        var pxr = rfcs.px;
        var pxz = zfcs.px;
        var incr1 = rfcs.inc1 + 1;
        var incz1 = zfcs.inc1 + 1;
        var incr2 = rfcs.inc2;
        var incz2 = zfcs.inc2;
        var incl3 = lfcs.inc3;
        var incr3 = rfcs.inc3;
        var ptl = lfcs.b;
        var ptr = rfcs.d;
        var ptz = zfcs.b;
        ref var ipfnR = ref state.ipfnR;
        for (var j = state.pcount2; j > 0; j--)
        {
            for (var i = state.pcount1; i > 0; i--)
            {
                var l1 = ToDouble(ptl[pxl--]);
                var r1 = ptr[pxr];
                // With inc1 = 0 the +1 makes the right reads contiguous in forward order.
                pxr += incr1;
                ipfnR = true;
                bool l = qctcomp(l1, r1, qct) > 0;
                bool r;
                var k = state.pcount0;
                do
                {       
                    r = l;
                    l1 = ToDouble(ptl[pxl--]);
                    r1 = ptr[pxr];
                    pxr += incr1;
                    ipfnR = true;
                    l = qctcomp(l1, r1, qct) > 0;
                    var lb = l;
                    var rb = r;
                    ipfnR = false;
                    l = lb & rb;
                } while (--k > 0);
                // The result slot advances by incz1 after the store, not by a decrement.
                ptz[pxz] = l;
                pxz += incz1;
                if (apl.DATTN()) return;
                pxr += incr2;
            }
            pxl += incl3;
            pxr += incr3;
            pxz += incz2;
        }
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

/// <summary>
/// Boolean left &lt;= boolean right, one fixed right element per output. !l1 | r1 is false only for
/// 1 &lt;= 0, so a run's result is true unless some left 1 meets a right 0. With a fixed right bit
/// of 0, the output is true only when all pcount0+1 left bits are 0.
/// </summary>
internal static void ScexFn447(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var pxl = lfcs.px;
        var pxr = rfcs.px;
        var pxz = zfcs.px;
        var incr2 = rfcs.inc2;
        var incz2 = zfcs.inc2;
        var incl3 = lfcs.inc3;
        var incr3 = rfcs.inc3;
        var ptl = lfcs.b;
        var ptr = rfcs.b;
        var ptz = zfcs.b;
        ref var ipfnR = ref state.ipfnR;
        for (var j = state.pcount2; j > 0; j--)
        {
            for (var i = state.pcount1; i > 0; i--)
            {
                var l1 = ptl[pxl--];
                var r1 = ptr[pxr];
                ipfnR = true;
                // This is the boolean form of l1 <= r1, the complement of the l1 & !r1 test used
                // for > in ScexFn438.
                bool l = !l1 | r1;
                bool r;
                var k = state.pcount0;
                do
                {       
                    r = l;
                    l1 = ptl[pxl--];
                    r1 = ptr[pxr];
                    ipfnR = true;
                    l = !l1 | r1;
                    // The new test and the running result go through l1 and r1 before the AND, as
                    // in ScexFn438.
                    l1 = l;
                    r1 = r;
                    ipfnR = false;
                    l = l1 & r1;
                } while (--k > 0);
                ptz[pxz--] = l;
                if (apl.DATTN()) return;
                pxr += incr2;
            }
            pxl += incl3;
            pxr += incr3;
            pxz += incz2;
        }
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
}

/// <summary>
/// Same as ScexFn447 with the right pointer decremented on every read, pairing the left and right
/// runs element by element.
/// </summary>
internal static void ScexFn448(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var pxl = lfcs.px;
        var pxr = rfcs.px;
        var pxz = zfcs.px;
        var incr2 = rfcs.inc2;
        var incz2 = zfcs.inc2;
        var incl3 = lfcs.inc3;
        var incr3 = rfcs.inc3;
        var ptl = lfcs.b;
        var ptr = rfcs.b;
        var ptz = zfcs.b;
        ref var ipfnR = ref state.ipfnR;
        for (var j = state.pcount2; j > 0; j--)
        {
            for (var i = state.pcount1; i > 0; i--)
            {
                var l1 = ptl[pxl--];
                var r1 = ptr[pxr--];
                ipfnR = true;
                bool l = !l1 | r1;
                bool r;
                var k = state.pcount0;
                do
                {       
                    r = l;
                    l1 = ptl[pxl--];
                    r1 = ptr[pxr--];
                    ipfnR = true;
                    l = !l1 | r1;
                    l1 = l;
                    r1 = r;
                    ipfnR = false;
                    l = l1 & r1;
                } while (--k > 0);
                // A single false pair anywhere in the run makes this stored bit false.
                ptz[pxz--] = l;
                if (apl.DATTN()) return;
                pxr += incr2;
            }
            pxl += incl3;
            pxr += incr3;
            pxz += incz2;
        }
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
}

/// <summary>
/// Same as ScexFn447 with strided right reads (rfcs.inc1 + 1) and strided result writes (zfcs.inc1
/// + 1).
/// </summary>
internal static void ScexFn449(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var pxl = lfcs.px;
        var pxr = rfcs.px;
        var pxz = zfcs.px;
        var incr1 = rfcs.inc1 + 1;
        var incz1 = zfcs.inc1 + 1;
        var incr2 = rfcs.inc2;
        var incz2 = zfcs.inc2;
        var incl3 = lfcs.inc3;
        var incr3 = rfcs.inc3;
        var ptl = lfcs.b;
        var ptr = rfcs.b;
        var ptz = zfcs.b;
        ref var ipfnR = ref state.ipfnR;
        for (var j = state.pcount2; j > 0; j--)
        {
            for (var i = state.pcount1; i > 0; i--)
            {
                var l1 = ptl[pxl--];
                var r1 = ptr[pxr];
                pxr += incr1;
                ipfnR = true;
                bool l = !l1 | r1;
                bool r;
                var k = state.pcount0;
                do
                {       
                    r = l;
                    l1 = ptl[pxl--];
                    r1 = ptr[pxr];
                    pxr += incr1;
                    ipfnR = true;
                    l = !l1 | r1;
                    l1 = l;
                    r1 = r;
                    ipfnR = false;
                    l = l1 & r1;
                } while (--k > 0);
                ptz[pxz] = l;
                pxz += incz1;
                if (apl.DATTN()) return;
                // incr2 is applied after the in-run incr1 steps, as in ScexFn440.
                pxr += incr2;
            }
            pxl += incl3;
            pxr += incr3;
            pxz += incz2;
        }
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

/// <summary>
/// Boolean left converted with ToInt, integer right, test l1 &lt;= r1, one fixed right element per
/// output; the layout is otherwise that of ScexFn441.
/// </summary>
internal static void ScexFn450(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var pxl = lfcs.px;
        var pxr = rfcs.px;
        var pxz = zfcs.px;
        var incr2 = rfcs.inc2;
        var incz2 = zfcs.inc2;
        var incl3 = lfcs.inc3;
        var incr3 = rfcs.inc3;
        var ptl = lfcs.b;
        var ptr = rfcs.i;
        var ptz = zfcs.b;
        ref var ipfnR = ref state.ipfnR;
        for (var j = state.pcount2; j > 0; j--)
        {
            for (var i = state.pcount1; i > 0; i--)
            {
                var l1 = ToInt(ptl[pxl--]);
                var r1 = ptr[pxr];
                ipfnR = true;
                // An equal pair counts as true here, so a left 1 against a right 1 keeps the run
                // true.
                bool l = l1 <= r1;
                bool r;
                var k = state.pcount0;
                do
                {       
                    r = l;
                    l1 = ToInt(ptl[pxl--]);
                    r1 = ptr[pxr];
                    ipfnR = true;
                    l = l1 <= r1;
                    var lb = l;
                    var rb = r;
                    ipfnR = false;
                    l = lb & rb;
                } while (--k > 0);
                ptz[pxz--] = l;
                if (apl.DATTN()) return;
                pxr += incr2;
            }
            pxl += incl3;
            pxr += incr3;
            pxz += incz2;
        }
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
}

/// <summary>
/// Integer-right &lt;= fold with both the left and right pointers stepping back by one per read.
/// </summary>
internal static void ScexFn451(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var pxl = lfcs.px;
        var pxr = rfcs.px;
        var pxz = zfcs.px;
        var incr2 = rfcs.inc2;
        var incz2 = zfcs.inc2;
        var incl3 = lfcs.inc3;
        var incr3 = rfcs.inc3;
        var ptl = lfcs.b;
        var ptr = rfcs.i;
        var ptz = zfcs.b;
        ref var ipfnR = ref state.ipfnR;
        for (var j = state.pcount2; j > 0; j--)
        {
            for (var i = state.pcount1; i > 0; i--)
            {
                var l1 = ToInt(ptl[pxl--]);
                var r1 = ptr[pxr--];
                ipfnR = true;
                bool l = l1 <= r1;
                bool r;
                var k = state.pcount0;
                do
                {       
                    r = l;
                    l1 = ToInt(ptl[pxl--]);
                    r1 = ptr[pxr--];
                    ipfnR = true;
                    l = l1 <= r1;
                    var lb = l;
                    var rb = r;
                    ipfnR = false;
                    l = lb & rb;
                } while (--k > 0);
                // The output index moves back one per run regardless of pcount0.
                ptz[pxz--] = l;
                if (apl.DATTN()) return;
                pxr += incr2;
            }
            pxl += incl3;
            pxr += incr3;
            pxz += incz2;
        }
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
}

/// <summary>
/// Integer-right &lt;= fold with strided right reads and strided result writes, stepping as in
/// ScexFn443.
/// </summary>
internal static void ScexFn452(ScexState state)
    {
        var apl = state.Apl;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var pxl = lfcs.px;
        var pxr = rfcs.px;
        var pxz = zfcs.px;
        // For example, inc1 = 2 makes pxr advance 3 per read, and zfcs.inc1 = 2 puts consecutive
        // outputs 3 apart.
        var incr1 = rfcs.inc1 + 1;
        var incz1 = zfcs.inc1 + 1;
        var incr2 = rfcs.inc2;
        var incz2 = zfcs.inc2;
        var incl3 = lfcs.inc3;
        var incr3 = rfcs.inc3;
        var ptl = lfcs.b;
        var ptr = rfcs.i;
        var ptz = zfcs.b;
        ref var ipfnR = ref state.ipfnR;
        for (var j = state.pcount2; j > 0; j--)
        {
            for (var i = state.pcount1; i > 0; i--)
            {
                var l1 = ToInt(ptl[pxl--]);
                var r1 = ptr[pxr];
                pxr += incr1;
                ipfnR = true;
                bool l = l1 <= r1;
                bool r;
                var k = state.pcount0;
                do
                {       
                    r = l;
                    l1 = ToInt(ptl[pxl--]);
                    r1 = ptr[pxr];
                    pxr += incr1;
                    ipfnR = true;
                    l = l1 <= r1;
                    var lb = l;
                    var rb = r;
                    ipfnR = false;
                    l = lb & rb;
                } while (--k > 0);
                ptz[pxz] = l;
                pxz += incz1;
                if (apl.DATTN()) return;
                pxr += incr2;
            }
            pxl += incl3;
            pxr += incr3;
            pxz += incz2;
        }
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

/// <summary>
/// Double right with a tolerant &lt;= test, one fixed right element per output. qctcomp(l1, r1,
/// qct) &lt;= 0 counts zero as true and is the complement of the &gt; 0 test in ScexFn444.
/// </summary>
internal static void ScexFn453(ScexState state)
    {
        var apl = state.Apl;
        var qct = apl.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var pxl = lfcs.px;
        var pxr = rfcs.px;
        var pxz = zfcs.px;
        var incr2 = rfcs.inc2;
        var incz2 = zfcs.inc2;
        var incl3 = lfcs.inc3;
        var incr3 = rfcs.inc3;
        var ptl = lfcs.b;
        var ptr = rfcs.d;
        var ptz = zfcs.b;
        ref var ipfnR = ref state.ipfnR;
        for (var j = state.pcount2; j > 0; j--)
        {
            for (var i = state.pcount1; i > 0; i--)
            {
                var l1 = ToDouble(ptl[pxl--]);
                var r1 = ptr[pxr];
                ipfnR = true;
                // Zero and negative qctcomp results both give true; only a positive result makes
                // this pair false.
                bool l = qctcomp(l1, r1, qct) <= 0;
                bool r;
                var k = state.pcount0;
                do
                {       
                    r = l;
                    l1 = ToDouble(ptl[pxl--]);
                    r1 = ptr[pxr];
                    ipfnR = true;
                    l = qctcomp(l1, r1, qct) <= 0;
                    var lb = l;
                    var rb = r;
                    ipfnR = false;
                    l = lb & rb;
                } while (--k > 0);
                ptz[pxz--] = l;
                if (apl.DATTN()) return;
                pxr += incr2;
            }
            pxl += incl3;
            pxr += incr3;
            pxz += incz2;
        }
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }

/// <summary>
/// Tolerant &lt;= fold with both the left and right pointers stepping back by one per read,
/// otherwise as ScexFn453.
/// </summary>
internal static void ScexFn454(ScexState state)
    {
        var apl = state.Apl;
        var qct = apl.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var pxl = lfcs.px;
        var pxr = rfcs.px;
        var pxz = zfcs.px;
        var incr2 = rfcs.inc2;
        var incz2 = zfcs.inc2;
        var incl3 = lfcs.inc3;
        var incr3 = rfcs.inc3;
        var ptl = lfcs.b;
        var ptr = rfcs.d;
        var ptz = zfcs.b;
        ref var ipfnR = ref state.ipfnR;
        for (var j = state.pcount2; j > 0; j--)
        {
            for (var i = state.pcount1; i > 0; i--)
            {
                var l1 = ToDouble(ptl[pxl--]);
                // The right double moves with the left bit, so each pair is compared at matching
                // positions in the two backward runs.
                var r1 = ptr[pxr--];
                ipfnR = true;
                bool l = qctcomp(l1, r1, qct) <= 0;
                bool r;
                var k = state.pcount0;
                do
                {       
                    r = l;
                    l1 = ToDouble(ptl[pxl--]);
                    r1 = ptr[pxr--];
                    ipfnR = true;
                    l = qctcomp(l1, r1, qct) <= 0;
                    var lb = l;
                    var rb = r;
                    ipfnR = false;
                    l = lb & rb;
                } while (--k > 0);
                // One bool per run, stored backwards as in ScexFn445.
                ptz[pxz--] = l;
                if (apl.DATTN()) return;
                pxr += incr2;
            }
            pxl += incl3;
            pxr += incr3;
            pxz += incz2;
        }
        // The stored positions are where the next call on these descriptors would start.
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }


}
}
