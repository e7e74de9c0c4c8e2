/*
 * Seventeen kernels each test an integer left operand against a right operand (boolean, integer or
 * double), pair by pair, and fold each run of tests into one boolean with a logical AND, storing
 * one result per run. Each kernel copies the px cursors of the three ScexState cursor objects into
 * locals. It walks them through three nested counts: pcount2 blocks, pcount1 results per block,
 * and pcount0 extra pairs per run. It writes the cursors back only when every loop has finished.
 * The variants differ in the test (strictly greater, or at most; exact for integers, through
 * qctcomp with the QuadCT tolerance for doubles) and in how the right and result cursors move. A
 * true DATTN between results makes a kernel return at once, without saving its cursors.
 */
using BrideTo.Core.Scex;
using BrideTo.Data;
using static BrideTo.Core.Prim;
using static BrideTo.Data.Num;

namespace BrideTo.Scex
{
    public partial class ScexFns
    {
        /// <summary>
        /// Strictly-greater runs of an integer left against a boolean right. Left and right are
        /// both read backward, one element per pair, and the result is written backward one slot
        /// per run.
        /// </summary>
        internal static void ScexFn691(ScexState state)
        {
            // The cursor objects, their element stores and their step sizes are copied into locals
            // once. Only the three px values change during the loops, and only they are written
            // back.
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var pcl = lfcs.px;
            var pcr = rfcs.px;
            var pcz = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var Li = lfcs.i;
            var Rb = rfcs.b;
            var Zb = zfcs.b;
            bool b0, b1;
            int k0, k1, k2;
            ref var ipfnR = ref state.ipfnR;
            // With pcount2 at zero or below, nothing is read and each px is stored back unchanged.
            // With pcount1 at zero or below, only the block jumps below are applied, once per
            // block.
            for (k2 = state.pcount2; k2 > 0; k2--)
            {
                for (k1 = state.pcount1; k1 > 0; k1--)
                {
                    // The first pair of a run seeds the running value. The do-while then reads
                    // pcount0 more pairs, so a run covers pcount0 + 1 pairs when pcount0 is at
                    // least 1. With pcount0 = 2, pcl and pcr each drop by 3 and the stored bit is
                    // c0 & c1 & c2.
                    var ll = Li[pcl];
                    pcl--;
                    var rr = ToInt(Rb[pcr]);
                    pcr--;
                    // ipfnR is a ref to the field in state, so every write lands in state at once.
                    // It is set true before each comparison and cleared after the combine step.
                    ipfnR = true;
                    var f0 = ll > rr;
                    // k0 is reloaded from state for every run, so each result consumes the same
                    // number of pairs.
                    k0 = state.pcount0;
                    // A do-while runs its body at least once. A pcount0 of 0 or below still reads
                    // one more pair, because --k0 then yields 0 or less and ends the loop after
                    // one pass.
                    do
                    {
                        b1 = f0;
                        ll = Li[pcl];
                        pcl--;
                        rr = ToInt(Rb[pcr]);
                        pcr--;
                        ipfnR = true;
                        f0 = ll > rr;
                        b0 = f0;
                        // Because the loop body always runs, this clear is the last write to ipfnR
                        // in every run. The flag is therefore false whenever a result is stored
                        // and at the attention check.
                        ipfnR = false;
                        // b1 holds the AND of every earlier test in the run and b0 the newest
                        // test, so f0 stays true only while every pair has passed.
                        f0 = b0 & b1;
                    } while (--k0 > 0);
                    // One bit is stored per run. With the result cursor moving down by one, the
                    // pcount1 runs of a block fill consecutive slots going downward from the
                    // block's starting position.
                    Zb[pcz] = f0;
                    pcz--;
                    // The attention check comes after the store and before the right cursor's inc2
                    // step. Returning here skips the write-back, so lfcs, rfcs and zfcs keep their
                    // entry px values even though some bits may already be in Zb.
                    if (apl.DATTN()) return; pcr += rinc2;
                }
                // After a block, left and right jump by their inc3 and the result by its inc2. The
                // next block starts from those adjusted positions.
                pcl += linc3;
                pcr += rinc3;
                pcz += zinc2;
            }
            // The cursors are published only on normal completion. Each px then holds the position
            // left after the last block jump.
            lfcs.px = pcl;
            rfcs.px = pcr;
            zfcs.px = pcz;
        }

        /// <summary>
        /// Strictly-greater runs of an integer left against a boolean right. The right and result
        /// cursors step by inc1 + 1, while the left still moves down by one per pair.
        /// </summary>
        internal static void ScexFn692(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var pcl = lfcs.px;
            var pcr = rfcs.px;
            var pcz = zfcs.px;
            // The step is inc1 plus one. With rfcs.inc1 = -1 the step is 0 and one right element
            // serves the whole run. With inc1 = 2 the step is 3, so a run with pcount0 = 2 reads
            // right elements at px, px+3 and px+6 and leaves pcr at px+9 before the inc2 step.
            var rinc1 = rfcs.inc1 + 1;
            var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var Li = lfcs.i;
            var Rb = rfcs.b;
            var Zb = zfcs.b;
            bool b0, b1;
            int k0, k1, k2;
            ref var ipfnR = ref state.ipfnR;
            for (k2 = state.pcount2; k2 > 0; k2--)
            {
                for (k1 = state.pcount1; k1 > 0; k1--)
                {
                    var ll = Li[pcl];
                    pcl--;
                    var rr = ToInt(Rb[pcr]);
                    // rinc1 is added after every right read, including the first one of a run, so
                    // a run of n pairs moves pcr by n times rinc1.
                    pcr += rinc1;
                    ipfnR = true;
                    var f0 = ll > rr;
                    k0 = state.pcount0;
                    do
                    {
                        b1 = f0;
                        ll = Li[pcl];
                        pcl--;
                        rr = ToInt(Rb[pcr]);
                        pcr += rinc1;
                        ipfnR = true;
                        f0 = ll > rr;
                        b0 = f0;
                        ipfnR = false;
                        f0 = b0 & b1;
                    } while (--k0 > 0);
                    Zb[pcz] = f0;
                    // The result cursor moves by zfcs.inc1 + 1 rather than by minus one. With
                    // zfcs.inc1 = -2 this is again a step of -1.
                    pcz += zinc1;
                    if (apl.DATTN()) return; pcr += rinc2;
                }
                pcl += linc3;
                pcr += rinc3;
                pcz += zinc2;
            }
            lfcs.px = pcl;
            rfcs.px = pcr;
            zfcs.px = pcz;
        }

        /// <summary>
        /// Strictly-greater runs with integers on both sides. The right cursor does not move inside
        /// a run, so one right element is tested against every left element of the run. It moves
        /// only by inc2 after each result and by inc3 after each block.
        /// </summary>
        internal static void ScexFn693(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var pcl = lfcs.px;
            var pcr = rfcs.px;
            var pcz = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var Li = lfcs.i;
            var Ri = rfcs.i;
            var Zb = zfcs.b;
            bool b0, b1;
            int k0, k1, k2;
            ref var ipfnR = ref state.ipfnR;
            for (k2 = state.pcount2; k2 > 0; k2--)
            {
                for (k1 = state.pcount1; k1 > 0; k1--)
                {
                    var ll = Li[pcl];
                    pcl--;
                    // There is no pcr step here. With pcount0 = 3, the four left elements from pcl
                    // down to pcl-3 are all tested against the same Ri[pcr].
                    var rr = Ri[pcr];
                    ipfnR = true;
                    var f0 = ll > rr;
                    k0 = state.pcount0;
                    do
                    {
                        b1 = f0;
                        ll = Li[pcl];
                        pcl--;
                        rr = Ri[pcr];
                        ipfnR = true;
                        f0 = ll > rr;
                        b0 = f0;
                        ipfnR = false;
                        f0 = b0 & b1;
                    } while (--k0 > 0);
                    Zb[pcz] = f0;
                    pcz--;
                    if (apl.DATTN()) return; pcr += rinc2;
                }
                pcl += linc3;
                pcr += rinc3;
                pcz += zinc2;
            }
            lfcs.px = pcl;
            rfcs.px = pcr;
            zfcs.px = pcz;
        }

        /// <summary>
        /// Strictly-greater runs with integers on both sides. Left and right are read backward in
        /// step, and the result is written backward.
        /// </summary>
        internal static void ScexFn694(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var pcl = lfcs.px;
            var pcr = rfcs.px;
            var pcz = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var Li = lfcs.i;
            var Ri = rfcs.i;
            var Zb = zfcs.b;
            bool b0, b1;
            int k0, k1, k2;
            ref var ipfnR = ref state.ipfnR;
            for (k2 = state.pcount2; k2 > 0; k2--)
            {
                for (k1 = state.pcount1; k1 > 0; k1--)
                {
                    var ll = Li[pcl];
                    pcl--;
                    // Both operands step down together, so the k-th left element of a run pairs
                    // with the k-th right element. With pcount0 = 1 the pairs are (pcl, pcr) and
                    // (pcl-1, pcr-1).
                    var rr = Ri[pcr];
                    pcr--;
                    ipfnR = true;
                    var f0 = ll > rr;
                    k0 = state.pcount0;
                    do
                    {
                        b1 = f0;
                        ll = Li[pcl];
                        pcl--;
                        rr = Ri[pcr];
                        pcr--;
                        ipfnR = true;
                        f0 = ll > rr;
                        b0 = f0;
                        ipfnR = false;
                        f0 = b0 & b1;
                    } while (--k0 > 0);
                    Zb[pcz] = f0;
                    pcz--;
                    if (apl.DATTN()) return; pcr += rinc2;
                }
                pcl += linc3;
                pcr += rinc3;
                pcz += zinc2;
            }
            lfcs.px = pcl;
            rfcs.px = pcr;
            zfcs.px = pcz;
        }

        /// <summary>
        /// Strictly-greater runs with integers on both sides. The right and result cursors step by
        /// their inc1 + 1, and the left moves down by one per pair.
        /// </summary>
        internal static void ScexFn695(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var pcl = lfcs.px;
            var pcr = rfcs.px;
            var pcz = zfcs.px;
            var rinc1 = rfcs.inc1 + 1;
            var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var Li = lfcs.i;
            var Ri = rfcs.i;
            var Zb = zfcs.b;
            bool b0, b1;
            int k0, k1, k2;
            ref var ipfnR = ref state.ipfnR;
            for (k2 = state.pcount2; k2 > 0; k2--)
            {
                for (k1 = state.pcount1; k1 > 0; k1--)
                {
                    var ll = Li[pcl];
                    pcl--;
                    var rr = Ri[pcr];
                    pcr += rinc1;
                    ipfnR = true;
                    var f0 = ll > rr;
                    k0 = state.pcount0;
                    do
                    {
                        b1 = f0;
                        ll = Li[pcl];
                        pcl--;
                        rr = Ri[pcr];
                        pcr += rinc1;
                        ipfnR = true;
                        f0 = ll > rr;
                        b0 = f0;
                        ipfnR = false;
                        f0 = b0 & b1;
                    } while (--k0 > 0);
                    Zb[pcz] = f0;
                    pcz += zinc1;
                    // The inc2 step is applied to the right cursor only. The result cursor's own
                    // per-block jump comes from zfcs.inc2 after the block.
                    if (apl.DATTN()) return; pcr += rinc2;
                }
                pcl += linc3;
                pcr += rinc3;
                pcz += zinc2;
            }
            lfcs.px = pcl;
            rfcs.px = pcr;
            zfcs.px = pcz;
        }

        /// <summary>
        /// Tolerant strictly-greater runs of an integer left against a double right, with one right
        /// element held for each run. A pair passes when qctcomp, given the tolerance ct, returns a
        /// positive value.
        /// </summary>
        internal static void ScexFn696(ScexState state)
        {
            var apl = state.Apl;
            // QuadCT is read once per call, so every comparison in the call uses the same
            // tolerance.
            var ct = apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var pcl = lfcs.px;
            var pcr = rfcs.px;
            var pcz = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var Li = lfcs.i;
            var Rd = rfcs.d;
            var Zb = zfcs.b;
            bool b0, b1;
            double rv;
            int k0, k1, k2;
            ref var ipfnR = ref state.ipfnR;
            for (k2 = state.pcount2; k2 > 0; k2--)
            {
                for (k1 = state.pcount1; k1 > 0; k1--)
                {
                    var ll = ToDouble(Li[pcl]);
                    pcl--;
                    rv = Rd[pcr];
                    ipfnR = true;
                    var f0 = qctcomp(ll, rv, ct) > 0;
                    k0 = state.pcount0;
                    do
                    {
                        b1 = f0;
                        ll = ToDouble(Li[pcl]);
                        pcl--;
                        rv = Rd[pcr];
                        ipfnR = true;
                        f0 = qctcomp(ll, rv, ct) > 0;
                        b0 = f0;
                        ipfnR = false;
                        f0 = b0 & b1;
                    } while (--k0 > 0);
                    Zb[pcz] = f0;
                    pcz--;
                    // An early return here leaves every px as it was on entry, as in the integer
                    // kernels.
                    if (apl.DATTN()) return; pcr += rinc2;
                }
                pcl += linc3;
                pcr += rinc3;
                pcz += zinc2;
            }
            lfcs.px = pcl;
            rfcs.px = pcr;
            zfcs.px = pcz;
        }

        /// <summary>
        /// Tolerant strictly-greater runs of an integer left against a double right. Both operands
        /// move down one element per pair, and the result moves down one slot per run.
        /// </summary>
        internal static void ScexFn697(ScexState state)
        {
            var apl = state.Apl;
            var ct = apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var pcl = lfcs.px;
            var pcr = rfcs.px;
            var pcz = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var Li = lfcs.i;
            var Rd = rfcs.d;
            var Zb = zfcs.b;
            bool b0, b1;
            double rv;
            int k0, k1, k2;
            ref var ipfnR = ref state.ipfnR;
            for (k2 = state.pcount2; k2 > 0; k2--)
            {
                for (k1 = state.pcount1; k1 > 0; k1--)
                {
                    var ll = ToDouble(Li[pcl]);
                    pcl--;
                    rv = Rd[pcr];
                    // The right cursor falls by one after each read. With pcount0 = 2, three right
                    // doubles from pcr down to pcr-2 are tested.
                    pcr--;
                    ipfnR = true;
                    var f0 = qctcomp(ll, rv, ct) > 0;
                    k0 = state.pcount0;
                    do
                    {
                        b1 = f0;
                        ll = ToDouble(Li[pcl]);
                        pcl--;
                        rv = Rd[pcr];
                        pcr--;
                        ipfnR = true;
                        f0 = qctcomp(ll, rv, ct) > 0;
                        b0 = f0;
                        ipfnR = false;
                        f0 = b0 & b1;
                    } while (--k0 > 0);
                    Zb[pcz] = f0;
                    pcz--;
                    if (apl.DATTN()) return; pcr += rinc2;
                }
                pcl += linc3;
                pcr += rinc3;
                pcz += zinc2;
            }
            lfcs.px = pcl;
            rfcs.px = pcr;
            zfcs.px = pcz;
        }

        /// <summary>
        /// Tolerant strictly-greater runs of an integer left against a double right. The right and
        /// result cursors step by inc1 + 1.
        /// </summary>
        internal static void ScexFn698(ScexState state)
        {
            var apl = state.Apl;
            var ct = apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var pcl = lfcs.px;
            var pcr = rfcs.px;
            var pcz = zfcs.px;
            var rinc1 = rfcs.inc1 + 1;
            var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var Li = lfcs.i;
            var Rd = rfcs.d;
            var Zb = zfcs.b;
            bool b0, b1;
            double rv;
            int k0, k1, k2;
            ref var ipfnR = ref state.ipfnR;
            for (k2 = state.pcount2; k2 > 0; k2--)
            {
                for (k1 = state.pcount1; k1 > 0; k1--)
                {
                    var ll = ToDouble(Li[pcl]);
                    pcl--;
                    rv = Rd[pcr];
                    // With rfcs.inc1 = 0 the right cursor steps by 1 while the left steps by -1,
                    // so the two operands are walked in opposite directions.
                    pcr += rinc1;
                    ipfnR = true;
                    var f0 = qctcomp(ll, rv, ct) > 0;
                    k0 = state.pcount0;
                    do
                    {
                        b1 = f0;
                        ll = ToDouble(Li[pcl]);
                        pcl--;
                        rv = Rd[pcr];
                        pcr += rinc1;
                        ipfnR = true;
                        f0 = qctcomp(ll, rv, ct) > 0;
                        b0 = f0;
                        ipfnR = false;
                        f0 = b0 & b1;
                    } while (--k0 > 0);
                    Zb[pcz] = f0;
                    pcz += zinc1;
                    if (apl.DATTN()) return; pcr += rinc2;
                }
                pcl += linc3;
                pcr += rinc3;
                pcz += zinc2;
            }
            lfcs.px = pcl;
            rfcs.px = pcr;
            zfcs.px = pcz;
        }

        /// <summary>
        /// At-most runs of an integer left against a boolean right, with the right element held for
        /// each run. A stored bit is true only when every left element of the run is less than or
        /// equal to that value.
        /// </summary>
        internal static void ScexFn699(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var pcl = lfcs.px;
            var pcr = rfcs.px;
            var pcz = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var Li = lfcs.i;
            var Rb = rfcs.b;
            var Zb = zfcs.b;
            bool b0, b1;
            int k0, k1, k2;
            ref var ipfnR = ref state.ipfnR;
            for (k2 = state.pcount2; k2 > 0; k2--)
            {
                for (k1 = state.pcount1; k1 > 0; k1--)
                {
                    var ll = Li[pcl];
                    pcl--;
                    // The boolean goes through ToInt so that the integer <= applies.
                    var rr = ToInt(Rb[pcr]);
                    ipfnR = true;
                    var f0 = ll <= rr;
                    k0 = state.pcount0;
                    do
                    {
                        b1 = f0;
                        ll = Li[pcl];
                        pcl--;
                        rr = ToInt(Rb[pcr]);
                        ipfnR = true;
                        // The <= test is the complement of the strictly-greater kernels' test. For
                        // example, left 1 against right 1 passes here and fails there.
                        f0 = ll <= rr;
                        b0 = f0;
                        ipfnR = false;
                        f0 = b0 & b1;
                    } while (--k0 > 0);
                    Zb[pcz] = f0;
                    pcz--;
                    if (apl.DATTN()) return; pcr += rinc2;
                }
                pcl += linc3;
                pcr += rinc3;
                pcz += zinc2;
            }
            lfcs.px = pcl;
            rfcs.px = pcr;
            zfcs.px = pcz;
        }

        /// <summary>
        /// At-most runs of an integer left against a boolean right. Both are read backward in step,
        /// and results are written backward.
        /// </summary>
        internal static void ScexFn700(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var pcl = lfcs.px;
            var pcr = rfcs.px;
            var pcz = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var Li = lfcs.i;
            var Rb = rfcs.b;
            var Zb = zfcs.b;
            bool b0, b1;
            int k0, k1, k2;
            ref var ipfnR = ref state.ipfnR;
            for (k2 = state.pcount2; k2 > 0; k2--)
            {
                for (k1 = state.pcount1; k1 > 0; k1--)
                {
                    var ll = Li[pcl];
                    pcl--;
                    var rr = ToInt(Rb[pcr]);
                    // The right pointer falls by one per read, matching the left.
                    pcr--;
                    ipfnR = true;
                    var f0 = ll <= rr;
                    k0 = state.pcount0;
                    do
                    {
                        b1 = f0;
                        ll = Li[pcl];
                        pcl--;
                        rr = ToInt(Rb[pcr]);
                        pcr--;
                        ipfnR = true;
                        f0 = ll <= rr;
                        b0 = f0;
                        ipfnR = false;
                        f0 = b0 & b1;
                    } while (--k0 > 0);
                    Zb[pcz] = f0;
                    pcz--;
                    if (apl.DATTN()) return; pcr += rinc2;
                }
                pcl += linc3;
                pcr += rinc3;
                pcz += zinc2;
            }
            lfcs.px = pcl;
            rfcs.px = pcr;
            zfcs.px = pcz;
        }

        /// <summary>
        /// At-most runs of an integer left against a boolean right. The right and result cursors
        /// advance by inc1 + 1.
        /// </summary>
        internal static void ScexFn701(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var pcl = lfcs.px;
            var pcr = rfcs.px;
            var pcz = zfcs.px;
            var rinc1 = rfcs.inc1 + 1;
            var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var Li = lfcs.i;
            var Rb = rfcs.b;
            var Zb = zfcs.b;
            bool b0, b1;
            int k0, k1, k2;
            ref var ipfnR = ref state.ipfnR;
            for (k2 = state.pcount2; k2 > 0; k2--)
            {
                for (k1 = state.pcount1; k1 > 0; k1--)
                {
                    var ll = Li[pcl];
                    pcl--;
                    var rr = ToInt(Rb[pcr]);
                    pcr += rinc1;
                    ipfnR = true;
                    var f0 = ll <= rr;
                    k0 = state.pcount0;
                    do
                    {
                        b1 = f0;
                        ll = Li[pcl];
                        pcl--;
                        rr = ToInt(Rb[pcr]);
                        pcr += rinc1;
                        ipfnR = true;
                        f0 = ll <= rr;
                        b0 = f0;
                        ipfnR = false;
                        f0 = b0 & b1;
                    } while (--k0 > 0);
                    Zb[pcz] = f0;
                    // With zfcs.inc1 = 0 the result cursor moves up one slot per run instead of
                    // down.
                    pcz += zinc1;
                    if (apl.DATTN()) return; pcr += rinc2;
                }
                pcl += linc3;
                pcr += rinc3;
                pcz += zinc2;
            }
            lfcs.px = pcl;
            rfcs.px = pcr;
            zfcs.px = pcz;
        }

        /// <summary>
        /// At-most runs with integers on both sides. Each left element of a run is compared with
        /// one right element that is held until the run ends.
        /// </summary>
        internal static void ScexFn702(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var pcl = lfcs.px;
            var pcr = rfcs.px;
            var pcz = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var Li = lfcs.i;
            var Ri = rfcs.i;
            var Zb = zfcs.b;
            bool b0, b1;
            int k0, k1, k2;
            ref var ipfnR = ref state.ipfnR;
            for (k2 = state.pcount2; k2 > 0; k2--)
            {
                for (k1 = state.pcount1; k1 > 0; k1--)
                {
                    var ll = Li[pcl];
                    pcl--;
                    // The same Ri[pcr] is reused for every pair until the inc2 step after the
                    // store.
                    var rr = Ri[pcr];
                    ipfnR = true;
                    var f0 = ll <= rr;
                    k0 = state.pcount0;
                    do
                    {
                        b1 = f0;
                        ll = Li[pcl];
                        pcl--;
                        rr = Ri[pcr];
                        ipfnR = true;
                        f0 = ll <= rr;
                        b0 = f0;
                        ipfnR = false;
                        f0 = b0 & b1;
                    } while (--k0 > 0);
                    Zb[pcz] = f0;
                    pcz--;
                    if (apl.DATTN()) return; pcr += rinc2;
                }
                pcl += linc3;
                pcr += rinc3;
                pcz += zinc2;
            }
            lfcs.px = pcl;
            rfcs.px = pcr;
            zfcs.px = pcz;
        }

        /// <summary>
        /// At-most runs with integers on both sides. Both operands walk down one element per pair.
        /// </summary>
        internal static void ScexFn703(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var pcl = lfcs.px;
            var pcr = rfcs.px;
            var pcz = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var Li = lfcs.i;
            var Ri = rfcs.i;
            var Zb = zfcs.b;
            bool b0, b1;
            int k0, k1, k2;
            ref var ipfnR = ref state.ipfnR;
            for (k2 = state.pcount2; k2 > 0; k2--)
            {
                for (k1 = state.pcount1; k1 > 0; k1--)
                {
                    var ll = Li[pcl];
                    pcl--;
                    var rr = Ri[pcr];
                    pcr--;
                    ipfnR = true;
                    var f0 = ll <= rr;
                    k0 = state.pcount0;
                    do
                    {
                        b1 = f0;
                        ll = Li[pcl];
                        pcl--;
                        rr = Ri[pcr];
                        pcr--;
                        ipfnR = true;
                        f0 = ll <= rr;
                        b0 = f0;
                        ipfnR = false;
                        f0 = b0 & b1;
                    } while (--k0 > 0);
                    Zb[pcz] = f0;
                    pcz--;
                    if (apl.DATTN()) return; pcr += rinc2;
                }
                // The block jump is added after pcount1 runs. With pcount1 = 4 and pcount0 = 1,
                // pcl has already dropped by 8 before linc3 is added.
                pcl += linc3;
                pcr += rinc3;
                pcz += zinc2;
            }
            lfcs.px = pcl;
            rfcs.px = pcr;
            zfcs.px = pcz;
        }

        /// <summary>
        /// At-most runs with integers on both sides. The right and result cursors step by inc1 + 1,
        /// and the left steps by minus one.
        /// </summary>
        internal static void ScexFn704(ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var pcl = lfcs.px;
            var pcr = rfcs.px;
            var pcz = zfcs.px;
            var rinc1 = rfcs.inc1 + 1;
            var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var Li = lfcs.i;
            var Ri = rfcs.i;
            var Zb = zfcs.b;
            bool b0, b1;
            int k0, k1, k2;
            ref var ipfnR = ref state.ipfnR;
            for (k2 = state.pcount2; k2 > 0; k2--)
            {
                for (k1 = state.pcount1; k1 > 0; k1--)
                {
                    var ll = Li[pcl];
                    pcl--;
                    var rr = Ri[pcr];
                    pcr += rinc1;
                    ipfnR = true;
                    var f0 = ll <= rr;
                    k0 = state.pcount0;
                    do
                    {
                        b1 = f0;
                        ll = Li[pcl];
                        pcl--;
                        rr = Ri[pcr];
                        pcr += rinc1;
                        ipfnR = true;
                        f0 = ll <= rr;
                        b0 = f0;
                        ipfnR = false;
                        f0 = b0 & b1;
                    } while (--k0 > 0);
                    Zb[pcz] = f0;
                    // Results advance by the precomputed zinc1, which is fixed for the whole call.
                    pcz += zinc1;
                    if (apl.DATTN()) return; pcr += rinc2;
                }
                pcl += linc3;
                pcr += rinc3;
                pcz += zinc2;
            }
            lfcs.px = pcl;
            rfcs.px = pcr;
            zfcs.px = pcz;
        }

        /// <summary>
        /// Tolerant at-most runs of an integer left against a double right that is held for each
        /// run. A pair passes when qctcomp returns zero or a negative value.
        /// </summary>
        internal static void ScexFn705(ScexState state)
        {
            var apl = state.Apl;
            var ct = apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var pcl = lfcs.px;
            var pcr = rfcs.px;
            var pcz = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var Li = lfcs.i;
            var Rd = rfcs.d;
            var Zb = zfcs.b;
            bool b0, b1;
            double rv;
            int k0, k1, k2;
            ref var ipfnR = ref state.ipfnR;
            for (k2 = state.pcount2; k2 > 0; k2--)
            {
                for (k1 = state.pcount1; k1 > 0; k1--)
                {
                    var ll = ToDouble(Li[pcl]);
                    pcl--;
                    rv = Rd[pcr];
                    ipfnR = true;
                    // This uses the same qctcomp call as the tolerant strictly-greater kernels,
                    // with the sign test reversed, so for a given pair exactly one of the two
                    // tests is true.
                    var f0 = qctcomp(ll, rv, ct) <= 0;
                    k0 = state.pcount0;
                    do
                    {
                        b1 = f0;
                        ll = ToDouble(Li[pcl]);
                        pcl--;
                        rv = Rd[pcr];
                        ipfnR = true;
                        f0 = qctcomp(ll, rv, ct) <= 0;
                        b0 = f0;
                        ipfnR = false;
                        f0 = b0 & b1;
                    } while (--k0 > 0);
                    Zb[pcz] = f0;
                    pcz--;
                    if (apl.DATTN()) return; pcr += rinc2;
                }
                pcl += linc3;
                pcr += rinc3;
                pcz += zinc2;
            }
            lfcs.px = pcl;
            rfcs.px = pcr;
            zfcs.px = pcz;
        }

        /// <summary>
        /// Tolerant at-most runs of an integer left against a double right, with both cursors
        /// stepping down together.
        /// </summary>
        internal static void ScexFn706(ScexState state)
        {
            var apl = state.Apl;
            var ct = apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var pcl = lfcs.px;
            var pcr = rfcs.px;
            var pcz = zfcs.px;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var Li = lfcs.i;
            var Rd = rfcs.d;
            var Zb = zfcs.b;
            bool b0, b1;
            double rv;
            int k0, k1, k2;
            ref var ipfnR = ref state.ipfnR;
            for (k2 = state.pcount2; k2 > 0; k2--)
            {
                for (k1 = state.pcount1; k1 > 0; k1--)
                {
                    var ll = ToDouble(Li[pcl]);
                    pcl--;
                    rv = Rd[pcr];
                    // Like the left cursor, the right cursor falls by one per pair. The run then
                    // ends rinc2 away after the store.
                    pcr--;
                    ipfnR = true;
                    var f0 = qctcomp(ll, rv, ct) <= 0;
                    k0 = state.pcount0;
                    do
                    {
                        b1 = f0;
                        ll = ToDouble(Li[pcl]);
                        pcl--;
                        rv = Rd[pcr];
                        pcr--;
                        ipfnR = true;
                        f0 = qctcomp(ll, rv, ct) <= 0;
                        b0 = f0;
                        ipfnR = false;
                        f0 = b0 & b1;
                    } while (--k0 > 0);
                    Zb[pcz] = f0;
                    pcz--;
                    if (apl.DATTN()) return; pcr += rinc2;
                }
                pcl += linc3;
                pcr += rinc3;
                pcz += zinc2;
            }
            lfcs.px = pcl;
            rfcs.px = pcr;
            zfcs.px = pcz;
        }

        /// <summary>
        /// Tolerant at-most runs of an integer left against a double right. The right and result
        /// cursors step by inc1 + 1.
        /// </summary>
        internal static void ScexFn707(ScexState state)
        {
            var apl = state.Apl;
            var ct = apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var pcl = lfcs.px;
            var pcr = rfcs.px;
            var pcz = zfcs.px;
            var rinc1 = rfcs.inc1 + 1;
            var zinc1 = zfcs.inc1 + 1;
            var rinc2 = rfcs.inc2;
            var zinc2 = zfcs.inc2;
            var linc3 = lfcs.inc3;
            var rinc3 = rfcs.inc3;
            var Li = lfcs.i;
            var Rd = rfcs.d;
            var Zb = zfcs.b;
            bool b0, b1;
            double rv;
            int k0, k1, k2;
            ref var ipfnR = ref state.ipfnR;
            for (k2 = state.pcount2; k2 > 0; k2--)
            {
                for (k1 = state.pcount1; k1 > 0; k1--)
                {
                    var ll = ToDouble(Li[pcl]);
                    pcl--;
                    rv = Rd[pcr];
                    // The right cursor moves by rfcs.inc1 + 1 after each read, so a run of n pairs
                    // advances it n times that step before rinc2 is added.
                    pcr += rinc1;
                    ipfnR = true;
                    var f0 = qctcomp(ll, rv, ct) <= 0;
                    k0 = state.pcount0;
                    do
                    {
                        b1 = f0;
                        ll = ToDouble(Li[pcl]);
                        pcl--;
                        rv = Rd[pcr];
                        pcr += rinc1;
                        ipfnR = true;
                        f0 = qctcomp(ll, rv, ct) <= 0;
                        b0 = f0;
                        ipfnR = false;
                        f0 = b0 & b1;
                    } while (--k0 > 0);
                    Zb[pcz] = f0;
                    pcz += zinc1;
                    if (apl.DATTN()) return; pcr += rinc2;
                }
                pcl += linc3;
                pcr += rinc3;
                pcz += zinc2;
            }
            // Written back only after all pcount2 blocks finish, these px values carry the final
            // cursor positions to the cursor objects.
            lfcs.px = pcl;
            rfcs.px = pcr;
            zfcs.px = pcz;
        }
    }
}
