/*
 * Comparison kernels that pair a BoolArray with another bool, int or double array and write the
 * bool results into a result BoolArray. Each method copies the left, right and result cursors
 * (ScexFcs) from the ScexState into locals. It then runs nested counted loops: pcount2 outer
 * passes, pcount1 result elements per pass and, in the reduced variants, pcount0 further
 * comparisons folded with OR or AND into each result. The left cursor moves down one element per
 * read. The right and result cursors step by -1 or by inc1+1, or the right cursor stays put,
 * depending on the method, with inc2 and inc3 added at loop boundaries. apl.DATTN() is polled
 * after every result element; on a normal exit the final positions are written back to the ScexFcs
 * objects.
 */
using System.Collections.Concurrent;
using BrideTo.Core;
using BrideTo.Data;
using BrideTo.Core.Scex;
using static BrideTo.Core.Prim;

namespace BrideTo.Scex;

public partial class ScexFns
{
    //********************   Scex Operator Methods   ********************

    // 506 BoolArray <= IntegerArray, or-reduced
    internal static void ScexFn506(ScexState state)
    {
        // The Apl instance is used here only for DATTN polling; this integer variant needs no
        // comparison tolerance.
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;

        // Positions are worked on as locals and copied back to the ScexFcs objects only when all
        // loops finish.
        int pxl = lfcs.px;
        int pxr = rfcs.px;
        int pxz = zfcs.px;

        // The step used is inc1 plus one: an inc1 of 0 moves the cursor forward one slot, and an
        // inc1 of -2 moves it back one.
        int inc1r = rfcs.inc1 + 1;
        int inc1z = zfcs.inc1 + 1;

        // inc2r is added to the right cursor after each result element; inc2z is added to the
        // result cursor after each full pcount1 pass.
        int inc2r = rfcs.inc2;
        int inc2z = zfcs.inc2;

        // inc3 moves the left and right cursors once per outer pass, after the pcount1 loop.
        int inc3l = lfcs.inc3;
        int inc3r = rfcs.inc3;

        BoolArray dl = lfcs.b;
        int[] dr = rfcs.i;
        BoolArray dz = zfcs.b;

        int pcount1;
        int pcount2;
        bool rc;
        int rlc;
        bool rb;
        int rr;
        int rt;

        // ipfnR is a ref to the field in state, so each assignment below is visible through state
        // while the loops run.
        ref bool ipfnR = ref state.ipfnR;
        pcount2 = state.pcount2;
        // With no outer passes nothing is read or written, and the ScexFcs positions stay as they
        // were.
        if (pcount2 <= 0)
            return;

        do
        {
            // pcount1 is reloaded on each outer pass because the middle do-while counts the local
            // copy down to zero.
            pcount1 = state.pcount1;
            if (pcount1 > 0)
            {
                do
                {
                    // The first comparison of a reduction is done before the inner loop and seeds
                    // rb. The left bit is widened with ToInt so it can be compared with the
                    // integer.
                    rlc = ToInt(dl[pxl]);
                    pxl--;
                    rr = dr[pxr];
                    pxr = pxr + inc1r;
                    ipfnR = true;
                    rb = rlc <= rr;
                    // rt counts the further comparisons. The do-while tests after its body, so it
                    // runs at least once: pcount0 = 3 gives four comparisons in total, and a
                    // pcount0 of 0 or less still gives two.
                    rt = state.pcount0;

                    do
                    {
                        // rc holds the result accumulated so far, so the new comparison can be
                        // merged into it.
                        rc = rb;
                        rlc = ToInt(dl[pxl]);
                        pxl--;
                        rr = dr[pxr];
                        pxr = pxr + inc1r;
                        ipfnR = true;
                        rb = rlc <= rr;
                        // ipfnR is set true before each comparison and cleared after it, before
                        // the results are combined.
                        ipfnR = false;
                        // OR fold: the element is true if any compared pair satisfies <=. For
                        // example, pairs 1<=0, 0<=0 and 1<=0 give false, true, false, which fold
                        // to true.
                        rb = rb | rc;
                    } while (--rt > 0);

                    // The folded result is stored at pxz, and the result cursor then moves by
                    // inc1+1.
                    dz[pxz] = rb;
                    pxz = pxz + inc1z;

                    // Returning here skips the write-back at the end, so lfcs, rfcs and zfcs keep
                    // the positions they had on entry.
                    if (apl.DATTN())
                        return;

                    // This is the extra right-cursor move between one reduction and the next.
                    pxr = pxr + inc2r;

                } while (--pcount1 > 0);
            }

            // After a full pcount1 pass, the left and right cursors move by inc3 and the result
            // cursor by inc2.
            pxl = pxl + inc3l;
            pxr = pxr + inc3r;
            pxz = pxz + inc2z;

        } while (--pcount2 > 0);

        // The final positions are stored in the shared ScexFcs objects so code that reads them
        // after the call sees where each stream stopped.
        lfcs.px = pxl;
        rfcs.px = pxr;
        zfcs.px = pxz;
    }   // end of ScexFn506.

    // 507 BoolArray <= DoubleArray, or-reduced
    internal static void ScexFn507(ScexState state)
    { Apl apl=state.Apl; double qct=apl.QuadCT;
    ScexFcs lfcs=state.lfcs; ScexFcs rfcs=state.rfcs; ScexFcs zfcs=state.zfcs;
    int pxl=lfcs.px; int pxr=rfcs.px; int pxz=zfcs.px;
    // There is no inc1 here because the right cursor does not move inside a reduction; only inc2r
    // and inc3r advance it.
    int inc2r=rfcs.inc2; int inc2z=zfcs.inc2;
    int inc3l=lfcs.inc3; int inc3r=rfcs.inc3;
    BoolArray dl=lfcs.b; double[] dr=rfcs.d; BoolArray dz=zfcs.b;
    int pcount1; int pcount2; bool rc; double rlc; bool rb; double rr; int rt;

    ref bool ipfnR=ref state.ipfnR; pcount2=state.pcount2;
    if (pcount2<=0) { return; }

    do{ pcount1=state.pcount1;
        if (pcount1>0)
        {
            // pxr is left unchanged, so every comparison for one result element pairs a new left
            // bit with the same dr[pxr].
            do{ rlc=ToDouble(dl[pxl]); pxl--; rr=dr[pxr];
                // qctcomp's signed result is tested against zero. qct is read once from apl.QuadCT
                // before the loops, so the tolerance is fixed for the whole call.
                ipfnR=true; rb=BrideTo.Data.Num.qctcomp(rlc,rr,qct)<=0; rt=state.pcount0;
                do{ rc=rb; rlc=ToDouble(dl[pxl]); pxl--; rr=dr[pxr];
                    ipfnR=true; rb=BrideTo.Data.Num.qctcomp(rlc,rr,qct)<=0; ipfnR=false; rb=rb|rc;
                } while(--rt>0);
                // The result cursor steps down by one per element, not by an inc1-based stride.
                dz[pxz]=rb; pxz--;

            // inc2r moves the right cursor to its position for the next reduction.
            if(apl.DATTN()) return; pxr += inc2r;
            } while(--pcount1>0);
        }

        pxl += inc3l; pxr += inc3r; pxz += inc2z;
    } while(--pcount2>0);

    lfcs.px=pxl; rfcs.px=pxr; zfcs.px=pxz; }   // end of ScexFn507

    //---

    // 508 BoolArray <= DoubleArray, or-reduced
    internal static void ScexFn508(ScexState state)
    { Apl apl=state.Apl; double qct=apl.QuadCT;
    ScexFcs lfcs=state.lfcs; ScexFcs rfcs=state.rfcs; ScexFcs zfcs=state.zfcs;
    int pxl=lfcs.px; int pxr=rfcs.px; int pxz=zfcs.px;
    // As in 507, only inc2 and inc3 are loaded, because every per-element step in this method is a
    // fixed decrement.
    int inc2r=rfcs.inc2; int inc2z=zfcs.inc2;
    int inc3l=lfcs.inc3; int inc3r=rfcs.inc3;
    BoolArray dl=lfcs.b; double[] dr=rfcs.d; BoolArray dz=zfcs.b;
    int pcount1; int pcount2; bool rc; double rlc; bool rb; double rr; int rt;

    ref bool ipfnR=ref state.ipfnR; pcount2=state.pcount2;
    if (pcount2<=0) { return; }

    do{ pcount1=state.pcount1;
        if (pcount1>0)
        {
            // Both the left and right cursors step down by one per comparison, so a reduction
            // walks pcount0+1 consecutive doubles backward, paired with as many left bits.
            do{ rlc=ToDouble(dl[pxl]); pxl--; rr=dr[pxr]; pxr--;
                ipfnR=true; rb=BrideTo.Data.Num.qctcomp(rlc,rr,qct)<=0; rt=state.pcount0;
                do{ rc=rb; rlc=ToDouble(dl[pxl]); pxl--; rr=dr[pxr]; pxr--;
                    // OR fold with a <= test under the tolerance, as in 507.
                    ipfnR=true; rb=BrideTo.Data.Num.qctcomp(rlc,rr,qct)<=0; ipfnR=false; rb=rb|rc;
                } while(--rt>0);
                dz[pxz]=rb; pxz--;

            // inc2r is added on top of the per-comparison decrements before the next reduction
            // starts.
            if(apl.DATTN()) return; pxr += inc2r;
            } while(--pcount1>0);
        }

        pxl += inc3l; pxr += inc3r; pxz += inc2z;
    } while(--pcount2>0);

    lfcs.px=pxl; rfcs.px=pxr; zfcs.px=pxz; }   // end of ScexFn508

    //---

    // 509 BoolArray <= DoubleArray, or-reduced
    internal static void ScexFn509(ScexState state)
    { Apl apl=state.Apl; double qct=apl.QuadCT;
    ScexFcs lfcs=state.lfcs; ScexFcs rfcs=state.rfcs; ScexFcs zfcs=state.zfcs;
    int pxl=lfcs.px; int pxr=rfcs.px; int pxz=zfcs.px;
    // Both inc1 values are turned into steps by adding one, as in 506.
    int inc1r=rfcs.inc1 + 1; int inc1z=zfcs.inc1 + 1; int inc2r=rfcs.inc2; int inc2z=zfcs.inc2;
    int inc3l=lfcs.inc3; int inc3r=rfcs.inc3;
    BoolArray dl=lfcs.b; double[] dr=rfcs.d; BoolArray dz=zfcs.b;
    int pcount1; int pcount2; bool rc; double rlc; bool rb; double rr; int rt;

    ref bool ipfnR=ref state.ipfnR; pcount2=state.pcount2;
    if (pcount2<=0) { return; }

    do{ pcount1=state.pcount1;
        if (pcount1>0)
        {
            // The left cursor moves down by one while the right cursor strides by inc1r, so the
            // two operands can be walked at different spacing.
            do{ rlc=ToDouble(dl[pxl]); pxl--; rr=dr[pxr]; pxr += inc1r;
                ipfnR=true; rb=BrideTo.Data.Num.qctcomp(rlc,rr,qct)<=0; rt=state.pcount0;
                do{ rc=rb; rlc=ToDouble(dl[pxl]); pxl--; rr=dr[pxr]; pxr += inc1r;
                    ipfnR=true; rb=BrideTo.Data.Num.qctcomp(rlc,rr,qct)<=0; ipfnR=false; rb=rb|rc;
                } while(--rt>0);
                // The result cursor strides by inc1z instead of decrementing.
                dz[pxz]=rb; pxz += inc1z;

            if(apl.DATTN()) return; pxr += inc2r;
            } while(--pcount1>0);
        }

        pxl += inc3l; pxr += inc3r; pxz += inc2z;
    } while(--pcount2>0);

    lfcs.px=pxl; rfcs.px=pxr; zfcs.px=pxz; }   // end of ScexFn509

    //---

    // 510 BoolArray >= BoolArray, or-reduced
    internal static void ScexFn510(ScexState state)
    { Apl apl=state.Apl;
    ScexFcs lfcs=state.lfcs; ScexFcs rfcs=state.rfcs; ScexFcs zfcs=state.zfcs;
    int pxl=lfcs.px; int pxr=rfcs.px; int pxz=zfcs.px;
    int inc2r=rfcs.inc2; int inc2z=zfcs.inc2;
    int inc3l=lfcs.inc3; int inc3r=rfcs.inc3;
    BoolArray dl=lfcs.b; BoolArray dr=rfcs.b; BoolArray dz=zfcs.b;
    // All three operands are BoolArrays, so no conversion or tolerance is involved.
    int pcount1; int pcount2; bool rc; bool rlc; bool rb; bool rr; int rt;

    ref bool ipfnR=ref state.ipfnR; pcount2=state.pcount2;
    if (pcount2<=0) { return; }

    do{ pcount1=state.pcount1;
        if (pcount1>0)
        {
            // rlc|!rr is the >= test for bits: it is false only for left false and right true, and
            // every other pair gives true.
            do{ rlc=dl[pxl]; pxl--; rr=dr[pxr]; ipfnR=true; rb=rlc|!rr; rt=state.pcount0;
                // The right cursor is held for the whole reduction, as in 507, so one right bit is
                // tested against a run of left bits.
                do{ rc=rb; rlc=dl[pxl]; pxl--; rr=dr[pxr]; ipfnR=true; rb=rlc|!rr; ipfnR=false; rb=rb|rc;
                } while(--rt>0);
                dz[pxz]=rb; pxz--;
            if(apl.DATTN()) return; pxr += inc2r;
            } while(--pcount1>0);
        }

        pxl += inc3l; pxr += inc3r; pxz += inc2z;
    } while(--pcount2>0);

    // The positions are written back only when no DATTN return happened.
    lfcs.px=pxl; rfcs.px=pxr; zfcs.px=pxz; }   // end of ScexFn510.

    // 511 BoolArray >= BoolArray, or-reduced
    internal static void ScexFn511(ScexState state)
    { Apl apl=state.Apl;
    ScexFcs lfcs=state.lfcs; ScexFcs rfcs=state.rfcs; ScexFcs zfcs=state.zfcs;
    int pxl=lfcs.px; int pxr=rfcs.px; int pxz=zfcs.px;
    int inc2r=rfcs.inc2; int inc2z=zfcs.inc2;
    int inc3l=lfcs.inc3; int inc3r=rfcs.inc3;
    BoolArray dl=lfcs.b; BoolArray dr=rfcs.b; BoolArray dz=zfcs.b;
    int pcount1; int pcount2; bool rc; bool rlc; bool rb; bool rr; int rt;

    ref bool ipfnR=ref state.ipfnR; pcount2=state.pcount2;
    if (pcount2<=0) { return; }

    do{ pcount1=state.pcount1;
        if (pcount1>0)
        {
            // Both cursors step down by one, so consecutive left and right bits are paired.
            do{ rlc=dl[pxl]; pxl--; rr=dr[pxr]; pxr--; ipfnR=true; rb=rlc|!rr; rt=state.pcount0;
                do{ rc=rb; rlc=dl[pxl]; pxl--; rr=dr[pxr]; pxr--; ipfnR=true; rb=rlc|!rr; ipfnR=false; rb=rb|rc;
                } while(--rt>0);
                dz[pxz]=rb; pxz--;
            // The per-element right adjustment is applied after the DATTN check, as in every
            // method here.
            if(apl.DATTN()) return; pxr += inc2r;
            } while(--pcount1>0);
        }

        pxl += inc3l; pxr += inc3r; pxz += inc2z;
    } while(--pcount2>0);

    lfcs.px=pxl; rfcs.px=pxr; zfcs.px=pxz; }   // end of ScexFn511.

    // 512 BoolArray >= BoolArray, or-reduced
    internal static void ScexFn512(ScexState state)
    { Apl apl=state.Apl;
    ScexFcs lfcs=state.lfcs; ScexFcs rfcs=state.rfcs; ScexFcs zfcs=state.zfcs;
    int pxl=lfcs.px; int pxr=rfcs.px; int pxz=zfcs.px;
    int inc1r=rfcs.inc1 + 1; int inc1z=zfcs.inc1 + 1; int inc2r=rfcs.inc2; int inc2z=zfcs.inc2;
    int inc3l=lfcs.inc3; int inc3r=rfcs.inc3;
    BoolArray dl=lfcs.b; BoolArray dr=rfcs.b; BoolArray dz=zfcs.b;
    int pcount1; int pcount2; bool rc; bool rlc; bool rb; bool rr; int rt;

    ref bool ipfnR=ref state.ipfnR; pcount2=state.pcount2;
    if (pcount2<=0) { return; }

    do{ pcount1=state.pcount1;
        if (pcount1>0)
        {
            // The right cursor strides by inc1r (inc1 plus one) while the left cursor decrements.
            do{ rlc=dl[pxl]; pxl--; rr=dr[pxr]; pxr += inc1r; ipfnR=true; rb=rlc|!rr; rt=state.pcount0;
                do{ rc=rb; rlc=dl[pxl]; pxl--; rr=dr[pxr]; pxr += inc1r; ipfnR=true; rb=rlc|!rr; ipfnR=false; rb=rb|rc;
                } while(--rt>0);
                // The result is stored at a stride of inc1z.
                dz[pxz]=rb; pxz += inc1z;
            if(apl.DATTN()) return; pxr += inc2r;
            } while(--pcount1>0);
        }

        pxl += inc3l; pxr += inc3r; pxz += inc2z;
    } while(--pcount2>0);

    lfcs.px=pxl; rfcs.px=pxr; zfcs.px=pxz; }   // end of ScexFn512.

    // 513 BoolArray >= IntegerArray, or-reduced
    internal static void ScexFn513(ScexState state)
    { Apl apl=state.Apl;
    ScexFcs lfcs=state.lfcs; ScexFcs rfcs=state.rfcs; ScexFcs zfcs=state.zfcs;
    int pxl=lfcs.px; int pxr=rfcs.px; int pxz=zfcs.px;
    int inc2r=rfcs.inc2; int inc2z=zfcs.inc2;
    int inc3l=lfcs.inc3; int inc3r=rfcs.inc3;
    BoolArray dl=lfcs.b; int[] dr=rfcs.i; BoolArray dz=zfcs.b;
    int pcount1; int pcount2; bool rc; int rlc; bool rb; int rr; int rt;

    ref bool ipfnR=ref state.ipfnR; pcount2=state.pcount2;
    if (pcount2<=0) { return; }

    do{ pcount1=state.pcount1;
        if (pcount1>0)
        {
            // The left bit is widened with ToInt and compared with >= against a right integer that
            // stays fixed for the reduction. For example, a left bit of 1 against a right value of
            // 2 gives false.
            do{ rlc=ToInt(dl[pxl]); pxl--; rr=dr[pxr]; ipfnR=true; rb=rlc>=rr; rt=state.pcount0;
                // Any pair satisfying >= makes the element true.
                do{ rc=rb; rlc=ToInt(dl[pxl]); pxl--; rr=dr[pxr]; ipfnR=true; rb=rlc>=rr; ipfnR=false; rb=rb|rc;
                } while(--rt>0);
                dz[pxz]=rb; pxz--;

            if(apl.DATTN()) return; pxr += inc2r;
            } while(--pcount1>0);
        }

        pxl += inc3l; pxr += inc3r; pxz += inc2z;
    } while(--pcount2>0);

    lfcs.px=pxl; rfcs.px=pxr; zfcs.px=pxz; }   // end of ScexFn513

    //---

    // 514 BoolArray >= IntegerArray, or-reduced

    internal static void ScexFn514(ScexState state)
    { Apl apl=state.Apl;
    ScexFcs lfcs=state.lfcs; ScexFcs rfcs=state.rfcs; ScexFcs zfcs=state.zfcs;
    int pxl=lfcs.px; int pxr=rfcs.px; int pxz=zfcs.px;
    int inc2r=rfcs.inc2; int inc2z=zfcs.inc2;
    int inc3l=lfcs.inc3; int inc3r=rfcs.inc3;
    BoolArray dl=lfcs.b; int[] dr=rfcs.i; BoolArray dz=zfcs.b;
    int pcount1; int pcount2; bool rc; int rlc; bool rb; int rr; int rt;

    ref bool ipfnR=ref state.ipfnR; pcount2=state.pcount2;
    if (pcount2<=0) { return; }

    do{ pcount1=state.pcount1;
        if (pcount1>0)
        {
            // Both cursors decrement per comparison, pairing consecutive left bits with
            // consecutive integers going backward.
            do{ rlc=ToInt(dl[pxl]); pxl--; rr=dr[pxr]; pxr--; ipfnR=true; rb=rlc>=rr; rt=state.pcount0;
                do{ rc=rb; rlc=ToInt(dl[pxl]); pxl--; rr=dr[pxr]; pxr--; ipfnR=true; rb=rlc>=rr; ipfnR=false; rb=rb|rc;
                } while(--rt>0);
                dz[pxz]=rb; pxz--;

            if(apl.DATTN()) return; pxr += inc2r;
            } while(--pcount1>0);
        }

        pxl += inc3l; pxr += inc3r; pxz += inc2z;
    } while(--pcount2>0);

    lfcs.px=pxl; rfcs.px=pxr; zfcs.px=pxz; }   // end of ScexFn514.

    // 515 BoolArray >= IntegerArray, or-reduced
    internal static void ScexFn515(ScexState state)
    { Apl apl=state.Apl;
    ScexFcs lfcs=state.lfcs; ScexFcs rfcs=state.rfcs; ScexFcs zfcs=state.zfcs;
    int pxl=lfcs.px; int pxr=rfcs.px; int pxz=zfcs.px;
    int inc1r=rfcs.inc1 + 1; int inc1z=zfcs.inc1 + 1; int inc2r=rfcs.inc2; int inc2z=zfcs.inc2;
    int inc3l=lfcs.inc3; int inc3r=rfcs.inc3;
    BoolArray dl=lfcs.b; int[] dr=rfcs.i; BoolArray dz=zfcs.b;
    int pcount1; int pcount2; bool rc; int rlc; bool rb; int rr; int rt;

    ref bool ipfnR=ref state.ipfnR; pcount2=state.pcount2;
    if (pcount2<=0) { return; }

    do{ pcount1=state.pcount1;
        if (pcount1>0)
        {
            // The right integers are read at a stride of inc1r.
            do{ rlc=ToInt(dl[pxl]); pxl--; rr=dr[pxr]; pxr += inc1r; ipfnR=true; rb=rlc>=rr; rt=state.pcount0;
                do{ rc=rb; rlc=ToInt(dl[pxl]); pxl--; rr=dr[pxr]; pxr += inc1r; ipfnR=true; rb=rlc>=rr; ipfnR=false; rb=rb|rc;
                } while(--rt>0);
                // The result cursor uses the inc1z stride.
                dz[pxz]=rb; pxz += inc1z;

            if(apl.DATTN()) return; pxr += inc2r;
            } while(--pcount1>0);
        }

        pxl += inc3l; pxr += inc3r; pxz += inc2z;
    } while(--pcount2>0);

    lfcs.px=pxl; rfcs.px=pxr; zfcs.px=pxz; }   // end of ScexFn515

    //---

    // 516 BoolArray >= DoubleArray, or-reduced
    internal static void ScexFn516(ScexState state)
    { Apl apl=state.Apl; double qct=apl.QuadCT;
    ScexFcs lfcs=state.lfcs; ScexFcs rfcs=state.rfcs; ScexFcs zfcs=state.zfcs;
    int pxl=lfcs.px; int pxr=rfcs.px; int pxz=zfcs.px;
    int inc2r=rfcs.inc2; int inc2z=zfcs.inc2;
    int inc3l=lfcs.inc3; int inc3r=rfcs.inc3;
    BoolArray dl=lfcs.b; double[] dr=rfcs.d; BoolArray dz=zfcs.b;
    int pcount1; int pcount2; bool rc; double rlc; bool rb; double rr; int rt;

    ref bool ipfnR=ref state.ipfnR; pcount2=state.pcount2;
    if (pcount2<=0) { return; }

    do{ pcount1=state.pcount1;
        if (pcount1>0)
        {
            // A >= test through qctcomp's sign with tolerance qct; the right double is held for
            // the whole reduction.
            do{ rlc=ToDouble(dl[pxl]); pxl--; rr=dr[pxr]; ipfnR=true; rb=BrideTo.Data.Num.qctcomp(rlc,rr,qct)>=0; rt=state.pcount0;
                do{ rc=rb; rlc=ToDouble(dl[pxl]); pxl--; rr=dr[pxr]; ipfnR=true; rb=BrideTo.Data.Num.qctcomp(rlc,rr,qct)>=0; ipfnR=false; rb=rb|rc;
                } while(--rt>0);
                // One bool is stored per reduction, and pxz moves down by one.
                dz[pxz]=rb; pxz--;

            if(apl.DATTN()) return; pxr += inc2r;
            } while(--pcount1>0);
        }

        pxl += inc3l; pxr += inc3r; pxz += inc2z;
    } while(--pcount2>0);

    lfcs.px=pxl; rfcs.px=pxr; zfcs.px=pxz; }   // end of ScexFn516

    //---

    // 517 BoolArray >= DoubleArray, or-reduced
    internal static void ScexFn517(ScexState state)
    { Apl apl=state.Apl; double qct=apl.QuadCT;
    ScexFcs lfcs=state.lfcs; ScexFcs rfcs=state.rfcs; ScexFcs zfcs=state.zfcs;
    int pxl=lfcs.px; int pxr=rfcs.px; int pxz=zfcs.px;
    int inc2r=rfcs.inc2; int inc2z=zfcs.inc2;
    int inc3l=lfcs.inc3; int inc3r=rfcs.inc3;
    BoolArray dl=lfcs.b; double[] dr=rfcs.d; BoolArray dz=zfcs.b;
    int pcount1; int pcount2; bool rc; double rlc; bool rb; double rr; int rt;

    ref bool ipfnR=ref state.ipfnR; pcount2=state.pcount2;
    if (pcount2<=0) { return; }

    do{ pcount1=state.pcount1;
        if (pcount1>0)
        {
            // Both cursors decrement, as in 508, but the test here is >=.
            do{ rlc=ToDouble(dl[pxl]); pxl--; rr=dr[pxr]; pxr--;
                ipfnR=true; rb=BrideTo.Data.Num.qctcomp(rlc,rr,qct)>=0; rt=state.pcount0;
                do{ rc=rb; rlc=ToDouble(dl[pxl]); pxl--; rr=dr[pxr]; pxr--;
                    // The OR fold uses the same clearing of ipfnR between comparison and
                    // combination as the other reduced variants.
                    ipfnR=true; rb=BrideTo.Data.Num.qctcomp(rlc,rr,qct)>=0; ipfnR=false; rb=rb|rc;
                } while(--rt>0);
                dz[pxz]=rb; pxz--;

            if(apl.DATTN()) return; pxr += inc2r;
            } while(--pcount1>0);
        }

        pxl += inc3l; pxr += inc3r; pxz += inc2z;
    } while(--pcount2>0);

    lfcs.px=pxl; rfcs.px=pxr; zfcs.px=pxz; }   // end of ScexFn517.

    // 518 BoolArray >= DoubleArray, or-reduced
    internal static void ScexFn518(ScexState state)
    { Apl apl=state.Apl; double qct=apl.QuadCT;
    ScexFcs lfcs=state.lfcs; ScexFcs rfcs=state.rfcs; ScexFcs zfcs=state.zfcs;
    int pxl=lfcs.px; int pxr=rfcs.px; int pxz=zfcs.px;
    int inc1r=rfcs.inc1 + 1; int inc1z=zfcs.inc1 + 1; int inc2r=rfcs.inc2; int inc2z=zfcs.inc2;
    int inc3l=lfcs.inc3; int inc3r=rfcs.inc3;
    BoolArray dl=lfcs.b; double[] dr=rfcs.d; BoolArray dz=zfcs.b;
    int pcount1; int pcount2; bool rc; double rlc; bool rb; double rr; int rt;

    ref bool ipfnR=ref state.ipfnR; pcount2=state.pcount2;
    if (pcount2<=0) { return; }

    do{ pcount1=state.pcount1;
        if (pcount1>0)
        {
            // The right doubles are strided by inc1r while the left bits are read downward.
            do{ rlc=ToDouble(dl[pxl]); pxl--; rr=dr[pxr]; pxr += inc1r;
                ipfnR=true; rb=BrideTo.Data.Num.qctcomp(rlc,rr,qct)>=0; rt=state.pcount0;
                do{ rc=rb; rlc=ToDouble(dl[pxl]); pxl--; rr=dr[pxr]; pxr += inc1r;
                    ipfnR=true; rb=BrideTo.Data.Num.qctcomp(rlc,rr,qct)>=0; ipfnR=false; rb=rb|rc;
                } while(--rt>0);
                // The result stride is inc1z.
                dz[pxz]=rb; pxz += inc1z;

            if(apl.DATTN()) return; pxr += inc2r;
            } while(--pcount1>0);
        }

        pxl += inc3l; pxr += inc3r; pxz += inc2z;
    } while(--pcount2>0);

    lfcs.px=pxl; rfcs.px=pxr; zfcs.px=pxz; }   // end of ScexFn518

    //---

    // 519 IntegerArray = BoolArray
    internal static void ScexFn519(ScexState state)
    { Apl apl=state.Apl;
    ScexFcs lfcs=state.lfcs; ScexFcs rfcs=state.rfcs; ScexFcs zfcs=state.zfcs;
    int pxl=lfcs.px; int pxr=rfcs.px; int pxz=zfcs.px;
    int inc2r=rfcs.inc2; int inc2z=zfcs.inc2;
    int inc3l=lfcs.inc3; int inc3r=rfcs.inc3;
    int[] dl=lfcs.i; BoolArray dr=rfcs.b; BoolArray dz=zfcs.b;
    // There are no reduction variables here: each result element comes from exactly one
    // comparison, and pcount0 is not read.
    int pcount1; int pcount2; int rlc; int rrc; bool rb;

    ref bool ipfnR=ref state.ipfnR;
    pcount2=state.pcount2;
    if (pcount2<=0) { return; }

    do{ pcount1=state.pcount1;
        if (pcount1>0)
        {
            // The integer on the left is compared for equality with the right bit widened by
            // ToInt, and both cursors move down one. ipfnR is set true but not cleared in this
            // method.
            do{ rlc=dl[pxl]; pxl--; rrc=ToInt(dr[pxr]); pxr--; ipfnR=true; rb=rlc==rrc;
                // Each comparison result is stored directly, with no folding.
                dz[pxz]=rb; pxz--;

            // inc2r is added after each element even though each element uses only one right
            // value.
            if(apl.DATTN()) return; pxr += inc2r;
            } while(--pcount1>0);
        }

        pxl += inc3l; pxr += inc3r; pxz += inc2z;
    } while(--pcount2>0);

    lfcs.px=pxl; rfcs.px=pxr; zfcs.px=pxz; }   // end of ScexFn519

    //---

    // 520 IntegerArray = BoolArray, and-reduced
    internal static void ScexFn520(ScexState state)
    { Apl apl=state.Apl;
    ScexFcs lfcs=state.lfcs; ScexFcs rfcs=state.rfcs; ScexFcs zfcs=state.zfcs;
    int pxl=lfcs.px; int pxr=rfcs.px; int pxz=zfcs.px;
    int inc2r=rfcs.inc2; int inc2z=zfcs.inc2;
    int inc3l=lfcs.inc3; int inc3r=rfcs.inc3;
    int[] dl=lfcs.i; BoolArray dr=rfcs.b; BoolArray dz=zfcs.b;
    int pcount1; int pcount2; bool rc; int rlc; bool rb; int rr; int rt;

    ref bool ipfnR=ref state.ipfnR;
    pcount2=state.pcount2;
    if (pcount2<=0) { return; }

    do{ pcount1=state.pcount1;
        if (pcount1>0)
        {
            // pxl is not changed inside this reduction, so every comparison for one result element
            // reads the same dl[pxl]. The left cursor moves only by inc3l after each pcount1 pass.
            do{ rlc=dl[pxl]; rr=ToInt(dr[pxr]); pxr--; ipfnR=true; rb=rlc==rr; rt=state.pcount0;
                // AND fold: the element is true only if every pair is equal. For example, a left 1
                // against bits 1, 1, 0 gives true, true, false, which fold to false.
                do{ rc=rb; rlc=dl[pxl]; rr=ToInt(dr[pxr]); pxr--; ipfnR=true; rb=rlc==rr; ipfnR=false; rb=rb&rc;
                } while(--rt>0);
                // The result cursor steps down by one per reduction.
                dz[pxz]=rb; pxz--;

            if(apl.DATTN()) return; pxr += inc2r;
            } while(--pcount1>0);
        }

        pxl += inc3l; pxr += inc3r; pxz += inc2z;
    } while(--pcount2>0);

    lfcs.px=pxl; rfcs.px=pxr; zfcs.px=pxz; }   // end of ScexFn520.

    //---

    // 521 IntegerArray = BoolArray
    internal static void ScexFn521(ScexState state)
    { Apl apl=state.Apl;
    ScexFcs lfcs=state.lfcs; ScexFcs rfcs=state.rfcs; ScexFcs zfcs=state.zfcs;
    int pxl=lfcs.px; int pxr=rfcs.px; int pxz=zfcs.px;
    // inc1+1 steps are used for the right and result cursors, as in 506.
    int inc1r=rfcs.inc1 + 1; int inc1z=zfcs.inc1 + 1; int inc2r=rfcs.inc2; int inc2z=zfcs.inc2;
    int inc3l=lfcs.inc3; int inc3r=rfcs.inc3;
    int[] dl=lfcs.i; BoolArray dr=rfcs.b; BoolArray dz=zfcs.b;
    int pcount1; int pcount2; int rlc; int rrc; bool rb;

    ref bool ipfnR=ref state.ipfnR;
    pcount2=state.pcount2;
    if (pcount2<=0) { return; }

    do{ pcount1=state.pcount1;
        if (pcount1>0)
        {
            // A single equality test per element, with the left cursor decrementing and the right
            // cursor striding by inc1r.
            do{ rlc=dl[pxl]; pxl--; rrc=ToInt(dr[pxr]); pxr += inc1r; ipfnR=true; rb=rlc==rrc;
                // The result is stored at a stride of inc1z.
                dz[pxz]=rb; pxz += inc1z;

            if(apl.DATTN()) return; pxr += inc2r;
            } while(--pcount1>0);
        }

        pxl += inc3l; pxr += inc3r; pxz += inc2z;
    } while(--pcount2>0);

    // The positions are written back after the last outer pass.
    lfcs.px=pxl; rfcs.px=pxr; zfcs.px=pxz; }   // end of ScexFn521

    //---

    // 522 IntegerArray = BoolArray, and-reduced
    internal static void ScexFn522(ScexState state)
    { Apl apl=state.Apl;
    ScexFcs lfcs=state.lfcs; ScexFcs rfcs=state.rfcs; ScexFcs zfcs=state.zfcs;
    int pxl=lfcs.px; int pxr=rfcs.px; int pxz=zfcs.px;
    int inc1r=rfcs.inc1 + 1; int inc1z=zfcs.inc1 + 1; int inc2r=rfcs.inc2; int inc2z=zfcs.inc2;
    int inc3l=lfcs.inc3; int inc3r=rfcs.inc3;
    int[] dl=lfcs.i; BoolArray dr=rfcs.b; BoolArray dz=zfcs.b;
    int pcount1; int pcount2; bool rc; int rlc; bool rb; int rr; int rt;

    ref bool ipfnR=ref state.ipfnR;
    pcount2=state.pcount2;
    if (pcount2<=0) { return; }

    do{ pcount1=state.pcount1;
        if (pcount1>0)
        {
            // As in 520, the left index is held across the reduction, while the right bits are
            // read at a stride of inc1r.
            do{ rlc=dl[pxl]; rr=ToInt(dr[pxr]); pxr += inc1r; ipfnR=true; rb=rlc==rr; rt=state.pcount0;
                // The AND fold means a single unequal pair makes the stored element false.
                do{ rc=rb; rlc=dl[pxl]; rr=ToInt(dr[pxr]); pxr += inc1r; ipfnR=true; rb=rlc==rr; ipfnR=false; rb=rb&rc;
                } while(--rt>0);
                // The result cursor advances by inc1z.
                dz[pxz]=rb; pxz += inc1z;

            if(apl.DATTN()) return; pxr += inc2r;
            } while(--pcount1>0);
        }

        pxl += inc3l; pxr += inc3r; pxz += inc2z;
    } while(--pcount2>0);

    // The final cursor positions are copied back to the ScexFcs objects, as in the other methods.
    lfcs.px=pxl; rfcs.px=pxr; zfcs.px=pxz; }   // end of ScexFn522.
}
