using BrideTo.Core.Scex;
using BrideTo.Data;
using static BrideTo.Core.Prim;

namespace BrideTo.Scex
{
    public partial class ScexFns
    {
        /// <summary>
        /// Compares left doubles with a Boolean right element that stays fixed for a whole run. A
        /// run's result is true only when qctcomp gives ≤ 0 for every left element in it against
        /// that one right value. Results are written down zfcs.b, one slot per run.
        /// </summary>
        internal static void ScexFn951(ScexState state)
        {
            // State is copied into locals here. Cursor positions go back to lfcs, rfcs and zfcs
            // only at the normal exit, so an early return after DATTN leaves the three px fields
            // as they were on entry.
            var Apl = state.Apl;
            // Read once on entry, so every comparison in this call uses the same tolerance.
            var QuadCT = Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px = lfcs.px;
            var qx = rfcs.px;
            var zx = zfcs.px;
            // inc2 is the right step between runs and inc20 the result step between blocks. inc30
            // and inc31 are the left and right steps between blocks. The left has no step between
            // runs because px keeps descending through them.
            var inc2 = rfcs.inc2;
            var inc20 = zfcs.inc2;
            var inc30 = lfcs.inc3;
            var inc31 = rfcs.inc3;
            var al = lfcs.d;
            var ar = rfcs.b;
            var az = zfcs.b;
            bool R1;
            double v1;
            bool B1;
            double x1;
            bool t0, u0;
            int dl, el, fl;
            // Because this is a ref, each assignment lands in state.ipfnR at once rather than at
            // exit.
            ref var ipfnR = ref state.ipfnR;
            // A pcount2 ≤ 0 skips all loops, and the unchanged positions are still written back.
            // The assignment inside the condition seeds the block counter.
            if ((fl = state.pcount2) > 0) do
            {
                // With pcount1 ≤ 0 no run happens, but the block-end strides below are still
                // applied once per block.
                if ((el = state.pcount1) > 0) do
                {
                    // The first element of the run is compared before the inner loop. Its outcome
                    // seeds the AND chain.
                    x1 = al[px];
                    --px;
                    // qx doesn't move here or in the inner loop, so every left element of the run
                    // meets this same right element.
                    v1 = ToDouble(ar[qx]);
                    ipfnR = true;
                    u0 = Num.qctcomp(x1, v1, QuadCT) <= 0;
                    // The inner do-while runs its body at least once, so a run reads 1 +
                    // max(pcount0, 1) left elements. For example, pcount0 = 3 with px = 10 reads
                    // al[10], al[9], al[8] and al[7] and leaves px = 6. A pcount0 of 0 or 1 still
                    // reads two elements.
                    dl = state.pcount0;
                    do
                    {
                        // t0 holds the AND of all earlier comparisons in the run. R1 and B1 just
                        // name the new side and the old side of the next AND.
                        t0 = u0;
                        x1 = al[px];
                        --px;
                        v1 = ToDouble(ar[qx]);
                        ipfnR = true;
                        u0 = Num.qctcomp(x1, v1, QuadCT) <= 0;
                        R1 = u0;
                        B1 = t0;
                        // Cleared before the AND, so the flag is false once each run ends. An
                        // exception out of qctcomp would leave it true.
                        ipfnR = false;
                        // A non-short-circuit AND of two values that are already computed. One
                        // false anywhere in the run makes the stored result false, but every
                        // comparison of the run still executes.
                        u0 = R1 & B1;
                    } while (--dl > 0);
                    // One result per run: it is stored, then zx moves down one slot. Results
                    // therefore fill zfcs.b backward, in step with the left reads.
                    az[zx] = u0;
                    --zx;
                    // Checked after the result is stored and before the right step. On
                    // interruption, the run's result is already in az but none of the cursors are
                    // saved.
                    if (Apl.DATTN())
                        return;
                    // Only here does the right index move, by rfcs.inc2, to the element that the
                    // next run will hold.
                    qx += inc2;
                } while (--el > 0);
                // Block-end strides: after pcount1 runs, each of the three cursors jumps by its
                // own stride.
                px += inc30;
                qx += inc31;
                zx += inc20;
            } while (--fl > 0);
            // The final positions stay in the cursor objects for whatever uses them next.
            lfcs.px = px;
            rfcs.px = qx;
            zfcs.px = zx;
        }

        /// <summary>
        /// Same as ScexFn951, except that the right Boolean index moves down together with the left
        /// one, so the elements are paired one to one. For example, pcount0 = 2 from px = 10 and qx
        /// = 4 pairs al[10] with ar[4], al[9] with ar[3] and al[8] with ar[2].
        /// </summary>
        internal static void ScexFn952(ScexState state)
        {
            var Apl = state.Apl;
            var QuadCT = Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px = lfcs.px;
            var qx = rfcs.px;
            var zx = zfcs.px;
            var inc2 = rfcs.inc2;
            var inc20 = zfcs.inc2;
            var inc30 = lfcs.inc3;
            var inc31 = rfcs.inc3;
            var al = lfcs.d;
            var ar = rfcs.b;
            var az = zfcs.b;
            bool R1;
            double v1;
            bool B1;
            double x1;
            bool t0, u0;
            int dl, el, fl;
            ref var ipfnR = ref state.ipfnR;
            if ((fl = state.pcount2) > 0) do
            {
                if ((el = state.pcount1) > 0) do
                {
                    x1 = al[px];
                    --px;
                    v1 = ToDouble(ar[qx]);
                    // The right cursor steps down once per element, in lockstep with px, so the
                    // k-th left element read meets the k-th right element read.
                    --qx;
                    ipfnR = true;
                    u0 = Num.qctcomp(x1, v1, QuadCT) <= 0;
                    dl = state.pcount0;
                    do
                    {
                        t0 = u0;
                        x1 = al[px];
                        --px;
                        v1 = ToDouble(ar[qx]);
                        --qx;
                        ipfnR = true;
                        u0 = Num.qctcomp(x1, v1, QuadCT) <= 0;
                        R1 = u0;
                        B1 = t0;
                        ipfnR = false;
                        u0 = R1 & B1;
                    } while (--dl > 0);
                    az[zx] = u0;
                    --zx;
                    if (Apl.DATTN())
                        return;
                    // qx has already moved down by the run length, so inc2 is a step from the end
                    // of the run, not from its start.
                    qx += inc2;
                } while (--el > 0);
                px += inc30;
                qx += inc31;
                zx += inc20;
            } while (--fl > 0);
            lfcs.px = px;
            rfcs.px = qx;
            zfcs.px = zx;
        }

        /// <summary>
        /// The right index advances by rfcs.inc1 + 1 per element and the result index by zfcs.inc1
        /// + 1 per run. The left still walks backward one element at a time, and the ≤ 0 test and
        /// loop structure match ScexFn951.
        /// </summary>
        internal static void ScexFn953(ScexState state)
        {
            var Apl = state.Apl;
            var QuadCT = Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px = lfcs.px;
            var qx = rfcs.px;
            var zx = zfcs.px;
            // The +1 is folded into a single stride. For example, with rfcs.inc1 = 3 and qx = 5, a
            // run with pcount0 = 2 reads ar[5], ar[9] and ar[13] and leaves qx = 17 before inc2 is
            // added.
            var inc10 = rfcs.inc1 + 1;
            // The result stride per run. With zfcs.inc1 = 0, results go to consecutive rising
            // slots, unlike the fixed downward step of ScexFn951.
            var inc11 = zfcs.inc1 + 1;
            var inc2 = rfcs.inc2;
            var inc20 = zfcs.inc2;
            var inc30 = lfcs.inc3;
            var inc31 = rfcs.inc3;
            var al = lfcs.d;
            var ar = rfcs.b;
            var az = zfcs.b;
            bool y;
            double zv;
            bool G;
            double Bv;
            bool D0, E0;
            int Hz, Iz, Jz;
            ref var ipfnR = ref state.ipfnR;
            if ((Jz = state.pcount2) > 0) do
            {
                if ((Iz = state.pcount1) > 0) do
                {
                    zv = al[px];
                    --px;
                    Bv = ToDouble(ar[qx]);
                    qx += inc10;
                    ipfnR = true;
                    // Same test as in ScexFn951. E0 carries the running result and D0 the previous
                    // one, in place of u0 and t0.
                    E0 = Num.qctcomp(zv, Bv, QuadCT) <= 0;
                    Hz = state.pcount0;
                    do
                    {
                        D0 = E0;
                        zv = al[px];
                        --px;
                        Bv = ToDouble(ar[qx]);
                        qx += inc10;
                        ipfnR = true;
                        E0 = Num.qctcomp(zv, Bv, QuadCT) <= 0;
                        y = E0;
                        G = D0;
                        ipfnR = false;
                        // This AND chain has the same shape as ScexFn951's, so one false
                        // comparison makes the stored value false.
                        E0 = y & G;
                    } while (--Hz > 0);
                    az[zx] = E0;
                    zx += inc11;
                    if (Apl.DATTN())
                        return;
                    // inc2 is added on top of the inc10 steps already taken within the run.
                    qx += inc2;
                } while (--Iz > 0);
                px += inc30;
                qx += inc31;
                zx += inc20;
            } while (--Jz > 0);
            // On a normal exit, qx and zx carry every strided step taken during the call.
            lfcs.px = px;
            rfcs.px = qx;
            zfcs.px = zx;
        }

        /// <summary>
        /// Same as ScexFn951 with an int right operand (rfcs.i). The right element is held for the
        /// whole run, and each left element must give a qctcomp result ≤ 0 against it.
        /// </summary>
        internal static void ScexFn954(ScexState state)
        {
            var Apl = state.Apl;
            var QuadCT = Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px = lfcs.px;
            var qx = rfcs.px;
            var zx = zfcs.px;
            var inc2 = rfcs.inc2;
            var inc20 = zfcs.inc2;
            var inc30 = lfcs.inc3;
            var inc31 = rfcs.inc3;
            var al = lfcs.d;
            var ar = rfcs.i;
            var az = zfcs.b;
            bool R1;
            double v1;
            bool B1;
            double x1;
            bool t0, u0;
            int dl, el, fl;
            ref var ipfnR = ref state.ipfnR;
            if ((fl = state.pcount2) > 0) do
            {
                if ((el = state.pcount1) > 0) do
                {
                    x1 = al[px];
                    --px;
                    // The right element is held, so the same conversion is repeated for each left
                    // element of the run.
                    v1 = ToDouble(ar[qx]);
                    ipfnR = true;
                    u0 = Num.qctcomp(x1, v1, QuadCT) <= 0;
                    dl = state.pcount0;
                    do
                    {
                        t0 = u0;
                        x1 = al[px];
                        --px;
                        v1 = ToDouble(ar[qx]);
                        ipfnR = true;
                        u0 = Num.qctcomp(x1, v1, QuadCT) <= 0;
                        R1 = u0;
                        B1 = t0;
                        ipfnR = false;
                        u0 = R1 & B1;
                    } while (--dl > 0);
                    // One Boolean per run, with zx stepping down one slot as in ScexFn951.
                    az[zx] = u0;
                    --zx;
                    if (Apl.DATTN())
                        return;
                    qx += inc2;
                } while (--el > 0);
                px += inc30;
                qx += inc31;
                zx += inc20;
            } while (--fl > 0);
            lfcs.px = px;
            rfcs.px = qx;
            zfcs.px = zx;
        }

        /// <summary>
        /// Int right operand paired one to one with the left. Both cursors step down together, as
        /// in ScexFn952, and the test is ≤ 0.
        /// </summary>
        internal static void ScexFn955(ScexState state)
        {
            var Apl = state.Apl;
            var QuadCT = Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px = lfcs.px;
            var qx = rfcs.px;
            var zx = zfcs.px;
            var inc2 = rfcs.inc2;
            var inc20 = zfcs.inc2;
            var inc30 = lfcs.inc3;
            var inc31 = rfcs.inc3;
            var al = lfcs.d;
            var ar = rfcs.i;
            var az = zfcs.b;
            bool R1;
            double v1;
            bool B1;
            double x1;
            bool t0, u0;
            int dl, el, fl;
            ref var ipfnR = ref state.ipfnR;
            if ((fl = state.pcount2) > 0) do
            {
                if ((el = state.pcount1) > 0) do
                {
                    x1 = al[px];
                    --px;
                    v1 = ToDouble(ar[qx]);
                    // Stepping down here keeps the pairing exact. A run that starts at qx = 7 with
                    // pcount0 = 2 reads ar[7], ar[6] and ar[5].
                    --qx;
                    ipfnR = true;
                    u0 = Num.qctcomp(x1, v1, QuadCT) <= 0;
                    dl = state.pcount0;
                    do
                    {
                        t0 = u0;
                        x1 = al[px];
                        --px;
                        v1 = ToDouble(ar[qx]);
                        --qx;
                        ipfnR = true;
                        u0 = Num.qctcomp(x1, v1, QuadCT) <= 0;
                        R1 = u0;
                        B1 = t0;
                        ipfnR = false;
                        u0 = R1 & B1;
                    } while (--dl > 0);
                    az[zx] = u0;
                    --zx;
                    if (Apl.DATTN())
                        return;
                    // Applied from the position where the run's downward steps ended.
                    qx += inc2;
                } while (--el > 0);
                px += inc30;
                qx += inc31;
                zx += inc20;
            } while (--fl > 0);
            lfcs.px = px;
            rfcs.px = qx;
            zfcs.px = zx;
        }

        /// <summary>
        /// Int right operand read at stride rfcs.inc1 + 1, with results written at stride zfcs.inc1
        /// + 1, as in ScexFn953. The test is ≤ 0.
        /// </summary>
        internal static void ScexFn956(ScexState state)
        {
            var Apl = state.Apl;
            var QuadCT = Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px = lfcs.px;
            var qx = rfcs.px;
            var zx = zfcs.px;
            // With rfcs.inc1 = 0 the stride is 1, so the right is read forward while the left is
            // read backward.
            var inc10 = rfcs.inc1 + 1;
            var inc11 = zfcs.inc1 + 1;
            var inc2 = rfcs.inc2;
            var inc20 = zfcs.inc2;
            var inc30 = lfcs.inc3;
            var inc31 = rfcs.inc3;
            var al = lfcs.d;
            var ar = rfcs.i;
            var az = zfcs.b;
            bool y;
            double zv;
            bool G;
            double Bv;
            bool D0, E0;
            int Hz, Iz, Jz;
            ref var ipfnR = ref state.ipfnR;
            if ((Jz = state.pcount2) > 0) do
            {
                if ((Iz = state.pcount1) > 0) do
                {
                    zv = al[px];
                    --px;
                    Bv = ToDouble(ar[qx]);
                    qx += inc10;
                    ipfnR = true;
                    E0 = Num.qctcomp(zv, Bv, QuadCT) <= 0;
                    Hz = state.pcount0;
                    do
                    {
                        D0 = E0;
                        zv = al[px];
                        --px;
                        Bv = ToDouble(ar[qx]);
                        qx += inc10;
                        ipfnR = true;
                        E0 = Num.qctcomp(zv, Bv, QuadCT) <= 0;
                        y = E0;
                        G = D0;
                        ipfnR = false;
                        E0 = y & G;
                    } while (--Hz > 0);
                    az[zx] = E0;
                    // The result cursor moves by the computed stride rather than by a fixed
                    // decrement.
                    zx += inc11;
                    if (Apl.DATTN())
                        return;
                    qx += inc2;
                } while (--Iz > 0);
                px += inc30;
                qx += inc31;
                zx += inc20;
            } while (--Jz > 0);
            lfcs.px = px;
            rfcs.px = qx;
            zfcs.px = zx;
        }

        internal static void ScexFn957(ScexState state)
        {
            var Apl = state.Apl;
            var QuadCT = Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px = lfcs.px;
            var qx = rfcs.px;
            var zx = zfcs.px;
            var inc2 = rfcs.inc2;
            var inc20 = zfcs.inc2;
            var inc30 = lfcs.inc3;
            var inc31 = rfcs.inc3;
            var al = lfcs.d;
            var ar = rfcs.d;
            var az = zfcs.b;
            bool R1;
            double v1;
            bool B1;
            double x1;
            bool t0, u0;
            int dl, el, fl;
            ref var ipfnR = ref state.ipfnR;
            if ((fl = state.pcount2) > 0) do
            {
                if ((el = state.pcount1) > 0) do
                {
                    x1 = al[px];
                    --px;
                    // Direct read, because ar is rfcs.d.
                    v1 = ar[qx];
                    ipfnR = true;
                    u0 = Num.qctcomp(x1, v1, QuadCT) <= 0;
                    dl = state.pcount0;
                    do
                    {
                        t0 = u0;
                        x1 = al[px];
                        --px;
                        v1 = ar[qx];
                        ipfnR = true;
                        u0 = Num.qctcomp(x1, v1, QuadCT) <= 0;
                        R1 = u0;
                        B1 = t0;
                        ipfnR = false;
                        u0 = R1 & B1;
                    } while (--dl > 0);
                    // Same per-run store and downward step as the Boolean and int variants.
                    az[zx] = u0;
                    --zx;
                    if (Apl.DATTN())
                        return;
                    qx += inc2;
                } while (--el > 0);
                px += inc30;
                qx += inc31;
                zx += inc20;
            } while (--fl > 0);
            lfcs.px = px;
            rfcs.px = qx;
            zfcs.px = zx;
        }

        /// <summary>
        /// Both operands are double and paired one to one, with both cursors stepping down. The
        /// test is ≤ 0.
        /// </summary>
        internal static void ScexFn958(ScexState state)
        {
            var Apl = state.Apl;
            var QuadCT = Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px = lfcs.px;
            var qx = rfcs.px;
            var zx = zfcs.px;
            var inc2 = rfcs.inc2;
            var inc20 = zfcs.inc2;
            var inc30 = lfcs.inc3;
            var inc31 = rfcs.inc3;
            var al = lfcs.d;
            var ar = rfcs.d;
            var az = zfcs.b;
            bool R1;
            double v1;
            bool B1;
            double x1;
            bool t0, u0;
            int dl, el, fl;
            ref var ipfnR = ref state.ipfnR;
            if ((fl = state.pcount2) > 0) do
            {
                if ((el = state.pcount1) > 0) do
                {
                    x1 = al[px];
                    --px;
                    v1 = ar[qx];
                    // In lockstep with px, as in ScexFn952.
                    --qx;
                    ipfnR = true;
                    u0 = Num.qctcomp(x1, v1, QuadCT) <= 0;
                    dl = state.pcount0;
                    do
                    {
                        t0 = u0;
                        x1 = al[px];
                        --px;
                        v1 = ar[qx];
                        --qx;
                        ipfnR = true;
                        u0 = Num.qctcomp(x1, v1, QuadCT) <= 0;
                        R1 = u0;
                        B1 = t0;
                        ipfnR = false;
                        u0 = R1 & B1;
                    } while (--dl > 0);
                    az[zx] = u0;
                    --zx;
                    if (Apl.DATTN())
                        return;
                    qx += inc2;
                } while (--el > 0);
                px += inc30;
                qx += inc31;
                zx += inc20;
            } while (--fl > 0);
            lfcs.px = px;
            rfcs.px = qx;
            zfcs.px = zx;
        }

        /// <summary>
        /// Both operands are double. The right is read at stride rfcs.inc1 + 1 and results are
        /// written at stride zfcs.inc1 + 1. The test is ≤ 0.
        /// </summary>
        internal static void ScexFn959(ScexState state)
        {
            var Apl = state.Apl;
            var QuadCT = Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px = lfcs.px;
            var qx = rfcs.px;
            var zx = zfcs.px;
            var inc10 = rfcs.inc1 + 1;
            var inc11 = zfcs.inc1 + 1;
            var inc2 = rfcs.inc2;
            var inc20 = zfcs.inc2;
            var inc30 = lfcs.inc3;
            var inc31 = rfcs.inc3;
            var al = lfcs.d;
            var ar = rfcs.d;
            var az = zfcs.b;
            bool y;
            double zv;
            bool G;
            double Bv;
            bool D0, E0;
            int Hz, Iz, Jz;
            ref var ipfnR = ref state.ipfnR;
            if ((Jz = state.pcount2) > 0) do
            {
                if ((Iz = state.pcount1) > 0) do
                {
                    zv = al[px];
                    --px;
                    Bv = ar[qx];
                    // The strided step comes straight after the read, so the next element is
                    // already addressed for the inner loop.
                    qx += inc10;
                    ipfnR = true;
                    E0 = Num.qctcomp(zv, Bv, QuadCT) <= 0;
                    Hz = state.pcount0;
                    do
                    {
                        D0 = E0;
                        zv = al[px];
                        --px;
                        Bv = ar[qx];
                        qx += inc10;
                        ipfnR = true;
                        E0 = Num.qctcomp(zv, Bv, QuadCT) <= 0;
                        y = E0;
                        G = D0;
                        ipfnR = false;
                        E0 = y & G;
                    } while (--Hz > 0);
                    az[zx] = E0;
                    zx += inc11;
                    // The interruption check comes once per run, not once per element, so a long
                    // run always completes first.
                    if (Apl.DATTN())
                        return;
                    qx += inc2;
                } while (--Iz > 0);
                px += inc30;
                qx += inc31;
                zx += inc20;
            } while (--Jz > 0);
            lfcs.px = px;
            rfcs.px = qx;
            zfcs.px = zx;
        }

        /// <summary>
        /// Starts the ≥ 0 group. The Boolean right element is held for the run, as in ScexFn951,
        /// but each comparison must give a qctcomp result ≥ 0. The stored value is true only if no
        /// comparison in the run came out negative.
        /// </summary>
        internal static void ScexFn960(ScexState state)
        {
            var Apl = state.Apl;
            var QuadCT = Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px = lfcs.px;
            var qx = rfcs.px;
            var zx = zfcs.px;
            var inc2 = rfcs.inc2;
            var inc20 = zfcs.inc2;
            var inc30 = lfcs.inc3;
            var inc31 = rfcs.inc3;
            var al = lfcs.d;
            var ar = rfcs.b;
            var az = zfcs.b;
            bool R1;
            double v1;
            bool B1;
            double x1;
            bool t0, u0;
            int dl, el, fl;
            ref var ipfnR = ref state.ipfnR;
            if ((fl = state.pcount2) > 0) do
            {
                if ((el = state.pcount1) > 0) do
                {
                    x1 = al[px];
                    --px;
                    v1 = ToDouble(ar[qx]);
                    ipfnR = true;
                    // A qctcomp result of exactly 0 passes both this test and the ≤ 0 test used by
                    // ScexFn951 through ScexFn959.
                    u0 = Num.qctcomp(x1, v1, QuadCT) >= 0;
                    dl = state.pcount0;
                    do
                    {
                        t0 = u0;
                        x1 = al[px];
                        --px;
                        v1 = ToDouble(ar[qx]);
                        ipfnR = true;
                        u0 = Num.qctcomp(x1, v1, QuadCT) >= 0;
                        R1 = u0;
                        B1 = t0;
                        ipfnR = false;
                        // Same AND chain, so a single negative result decides the run.
                        u0 = R1 & B1;
                    } while (--dl > 0);
                    az[zx] = u0;
                    --zx;
                    if (Apl.DATTN())
                        return;
                    qx += inc2;
                } while (--el > 0);
                px += inc30;
                qx += inc31;
                zx += inc20;
            } while (--fl > 0);
            lfcs.px = px;
            rfcs.px = qx;
            zfcs.px = zx;
        }

        /// <summary>
        /// ≥ 0 test with the Boolean right paired one to one with the left, both cursors stepping
        /// down as in ScexFn952.
        /// </summary>
        internal static void ScexFn961(ScexState state)
        {
            var Apl = state.Apl;
            var QuadCT = Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px = lfcs.px;
            var qx = rfcs.px;
            var zx = zfcs.px;
            var inc2 = rfcs.inc2;
            var inc20 = zfcs.inc2;
            var inc30 = lfcs.inc3;
            var inc31 = rfcs.inc3;
            var al = lfcs.d;
            var ar = rfcs.b;
            var az = zfcs.b;
            bool R1;
            double v1;
            bool B1;
            double x1;
            bool t0, u0;
            int dl, el, fl;
            ref var ipfnR = ref state.ipfnR;
            if ((fl = state.pcount2) > 0) do
            {
                if ((el = state.pcount1) > 0) do
                {
                    x1 = al[px];
                    --px;
                    v1 = ToDouble(ar[qx]);
                    // Keeps right and left paired within the run.
                    --qx;
                    ipfnR = true;
                    u0 = Num.qctcomp(x1, v1, QuadCT) >= 0;
                    dl = state.pcount0;
                    do
                    {
                        t0 = u0;
                        x1 = al[px];
                        --px;
                        v1 = ToDouble(ar[qx]);
                        --qx;
                        ipfnR = true;
                        u0 = Num.qctcomp(x1, v1, QuadCT) >= 0;
                        R1 = u0;
                        B1 = t0;
                        ipfnR = false;
                        u0 = R1 & B1;
                    } while (--dl > 0);
                    az[zx] = u0;
                    --zx;
                    if (Apl.DATTN())
                        return;
                    qx += inc2;
                } while (--el > 0);
                px += inc30;
                qx += inc31;
                zx += inc20;
            } while (--fl > 0);
            lfcs.px = px;
            rfcs.px = qx;
            zfcs.px = zx;
        }

        /// <summary>
        /// ≥ 0 test, with the Boolean right read at stride rfcs.inc1 + 1 and results written at
        /// stride zfcs.inc1 + 1.
        /// </summary>
        internal static void ScexFn962(ScexState state)
        {
            var Apl = state.Apl;
            var QuadCT = Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px = lfcs.px;
            var qx = rfcs.px;
            var zx = zfcs.px;
            var inc10 = rfcs.inc1 + 1;
            var inc11 = zfcs.inc1 + 1;
            var inc2 = rfcs.inc2;
            var inc20 = zfcs.inc2;
            var inc30 = lfcs.inc3;
            var inc31 = rfcs.inc3;
            var al = lfcs.d;
            var ar = rfcs.b;
            var az = zfcs.b;
            bool y;
            double zv;
            bool G;
            double Bv;
            bool D0, E0;
            int Hz, Iz, Jz;
            ref var ipfnR = ref state.ipfnR;
            if ((Jz = state.pcount2) > 0) do
            {
                if ((Iz = state.pcount1) > 0) do
                {
                    zv = al[px];
                    --px;
                    Bv = ToDouble(ar[qx]);
                    qx += inc10;
                    ipfnR = true;
                    // Same stride handling as ScexFn953; only the sign test differs.
                    E0 = Num.qctcomp(zv, Bv, QuadCT) >= 0;
                    Hz = state.pcount0;
                    do
                    {
                        D0 = E0;
                        zv = al[px];
                        --px;
                        Bv = ToDouble(ar[qx]);
                        qx += inc10;
                        ipfnR = true;
                        E0 = Num.qctcomp(zv, Bv, QuadCT) >= 0;
                        y = E0;
                        G = D0;
                        ipfnR = false;
                        E0 = y & G;
                    } while (--Hz > 0);
                    az[zx] = E0;
                    zx += inc11;
                    if (Apl.DATTN())
                        return;
                    qx += inc2;
                } while (--Iz > 0);
                px += inc30;
                qx += inc31;
                zx += inc20;
            } while (--Jz > 0);
            lfcs.px = px;
            rfcs.px = qx;
            zfcs.px = zx;
        }

        internal static void ScexFn963(ScexState state)
        {
            var Apl = state.Apl;
            var QuadCT = Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px = lfcs.px;
            var qx = rfcs.px;
            var zx = zfcs.px;
            var inc2 = rfcs.inc2;
            var inc20 = zfcs.inc2;
            var inc30 = lfcs.inc3;
            var inc31 = rfcs.inc3;
            var al = lfcs.d;
            var ar = rfcs.i;
            var az = zfcs.b;
            bool R1;
            double v1;
            bool B1;
            double x1;
            bool t0, u0;
            int dl, el, fl;
            ref var ipfnR = ref state.ipfnR;
            if ((fl = state.pcount2) > 0) do
            {
                if ((el = state.pcount1) > 0) do
                {
                    x1 = al[px];
                    --px;
                    // qx is not stepped, so each left element meets the same converted right
                    // value.
                    v1 = ToDouble(ar[qx]);
                    ipfnR = true;
                    u0 = Num.qctcomp(x1, v1, QuadCT) >= 0;
                    dl = state.pcount0;
                    do
                    {
                        t0 = u0;
                        x1 = al[px];
                        --px;
                        v1 = ToDouble(ar[qx]);
                        ipfnR = true;
                        u0 = Num.qctcomp(x1, v1, QuadCT) >= 0;
                        R1 = u0;
                        B1 = t0;
                        ipfnR = false;
                        u0 = R1 & B1;
                    } while (--dl > 0);
                    az[zx] = u0;
                    --zx;
                    if (Apl.DATTN())
                        return;
                    qx += inc2;
                } while (--el > 0);
                px += inc30;
                qx += inc31;
                zx += inc20;
            } while (--fl > 0);
            lfcs.px = px;
            rfcs.px = qx;
            zfcs.px = zx;
        }

        /// <summary>
        /// ≥ 0 test with the int right paired one to one with the left, both cursors stepping down.
        /// </summary>
        internal static void ScexFn964(ScexState state)
        {
            var Apl = state.Apl;
            var QuadCT = Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px = lfcs.px;
            var qx = rfcs.px;
            var zx = zfcs.px;
            var inc2 = rfcs.inc2;
            var inc20 = zfcs.inc2;
            var inc30 = lfcs.inc3;
            var inc31 = rfcs.inc3;
            var al = lfcs.d;
            var ar = rfcs.i;
            var az = zfcs.b;
            bool R1;
            double v1;
            bool B1;
            double x1;
            bool t0, u0;
            int dl, el, fl;
            ref var ipfnR = ref state.ipfnR;
            if ((fl = state.pcount2) > 0) do
            {
                if ((el = state.pcount1) > 0) do
                {
                    x1 = al[px];
                    --px;
                    v1 = ToDouble(ar[qx]);
                    // Steps down alongside px.
                    --qx;
                    ipfnR = true;
                    u0 = Num.qctcomp(x1, v1, QuadCT) >= 0;
                    dl = state.pcount0;
                    do
                    {
                        t0 = u0;
                        x1 = al[px];
                        --px;
                        v1 = ToDouble(ar[qx]);
                        --qx;
                        ipfnR = true;
                        u0 = Num.qctcomp(x1, v1, QuadCT) >= 0;
                        R1 = u0;
                        B1 = t0;
                        ipfnR = false;
                        u0 = R1 & B1;
                    } while (--dl > 0);
                    az[zx] = u0;
                    --zx;
                    if (Apl.DATTN())
                        return;
                    qx += inc2;
                } while (--el > 0);
                px += inc30;
                qx += inc31;
                zx += inc20;
            } while (--fl > 0);
            lfcs.px = px;
            rfcs.px = qx;
            zfcs.px = zx;
        }

        /// <summary>
        /// ≥ 0 test with the int right read at stride rfcs.inc1 + 1 and results written at stride
        /// zfcs.inc1 + 1.
        /// </summary>
        internal static void ScexFn965(ScexState state)
        {
            var Apl = state.Apl;
            var QuadCT = Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px = lfcs.px;
            var qx = rfcs.px;
            var zx = zfcs.px;
            var inc10 = rfcs.inc1 + 1;
            var inc11 = zfcs.inc1 + 1;
            var inc2 = rfcs.inc2;
            var inc20 = zfcs.inc2;
            var inc30 = lfcs.inc3;
            var inc31 = rfcs.inc3;
            var al = lfcs.d;
            var ar = rfcs.i;
            var az = zfcs.b;
            bool y;
            double zv;
            bool G;
            double Bv;
            bool D0, E0;
            int Hz, Iz, Jz;
            ref var ipfnR = ref state.ipfnR;
            if ((Jz = state.pcount2) > 0) do
            {
                if ((Iz = state.pcount1) > 0) do
                {
                    zv = al[px];
                    --px;
                    Bv = ToDouble(ar[qx]);
                    // Advances by the folded stride from the cursor's inc1.
                    qx += inc10;
                    ipfnR = true;
                    E0 = Num.qctcomp(zv, Bv, QuadCT) >= 0;
                    Hz = state.pcount0;
                    do
                    {
                        D0 = E0;
                        zv = al[px];
                        --px;
                        Bv = ToDouble(ar[qx]);
                        qx += inc10;
                        ipfnR = true;
                        E0 = Num.qctcomp(zv, Bv, QuadCT) >= 0;
                        y = E0;
                        G = D0;
                        ipfnR = false;
                        E0 = y & G;
                    } while (--Hz > 0);
                    az[zx] = E0;
                    zx += inc11;
                    if (Apl.DATTN())
                        return;
                    qx += inc2;
                } while (--Iz > 0);
                px += inc30;
                qx += inc31;
                zx += inc20;
            } while (--Jz > 0);
            lfcs.px = px;
            rfcs.px = qx;
            zfcs.px = zx;
        }

        /// <summary>
        /// ≥ 0 test with the double right element held for the whole run and no conversion.
        /// Otherwise it matches ScexFn960.
        /// </summary>
        internal static void ScexFn966(ScexState state)
        {
            var Apl = state.Apl;
            var QuadCT = Apl.QuadCT;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;
            var px = lfcs.px;
            var qx = rfcs.px;
            var zx = zfcs.px;
            var inc2 = rfcs.inc2;
            var inc20 = zfcs.inc2;
            var inc30 = lfcs.inc3;
            var inc31 = rfcs.inc3;
            var al = lfcs.d;
            var ar = rfcs.d;
            var az = zfcs.b;
            bool R1;
            double v1;
            bool B1;
            double x1;
            bool t0, u0;
            int dl, el, fl;
            ref var ipfnR = ref state.ipfnR;
            if ((fl = state.pcount2) > 0) do
            {
                if ((el = state.pcount1) > 0) do
                {
                    x1 = al[px];
                    --px;
                    // Direct read from rfcs.d. qx stays put until the run ends.
                    v1 = ar[qx];
                    ipfnR = true;
                    u0 = Num.qctcomp(x1, v1, QuadCT) >= 0;
                    dl = state.pcount0;
                    do
                    {
                        t0 = u0;
                        x1 = al[px];
                        --px;
                        v1 = ar[qx];
                        ipfnR = true;
                        u0 = Num.qctcomp(x1, v1, QuadCT) >= 0;
                        R1 = u0;
                        B1 = t0;
                        ipfnR = false;
                        u0 = R1 & B1;
                    } while (--dl > 0);
                    // One Boolean per run, stored before the downward step of zx.
                    az[zx] = u0;
                    --zx;
                    // An early return here skips the write-back below, so the cursor fields keep
                    // their entry values.
                    if (Apl.DATTN())
                        return;
                    qx += inc2;
                } while (--el > 0);
                px += inc30;
                qx += inc31;
                zx += inc20;
            } while (--fl > 0);
            // A normal exit stores the advanced positions for the next user of these cursors.
            lfcs.px = px;
            rfcs.px = qx;
            zfcs.px = zx;
        }
    }
}
