/*
 * Compares the elements of two operands held in state.lfcs and state.rfcs pair by pair. It folds
 * each run of comparisons with OR or AND into one entry of zfcs.b. Both elements are turned into
 * ints first, through Prim.Z2I for bytes or Prim.C2I for chars. Every method walks three counts
 * from ScexState: pcount2 blocks, pcount1 results per block, and a run of pcount0 plus one pairs
 * per result (never fewer than two), reading the left operand backward one element at a time. The
 * methods differ in the element type on each side, in the test (equal or not equal), in the fold,
 * and in how the right index moves during a run: held still, stepped by -1, or stepped by
 * rfcs.inc1+1. Each starts from the three px fields and stores the moved positions back at the
 * end, but it returns at once when apl.DATTN() reports true after a result.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;
namespace BrideTo.Scex
{
public partial class ScexFns
{
    /// <summary>
    /// Byte against byte with the right element held for a whole run: pcount0+1 left bytes are each
    /// compared with the same z1[pr1] and ORed, so an entry is true when any of them converts to
    /// the same int. Example: pcount0=2, left bytes at 8, 7, 6 give tests false, true, false, and
    /// the fold yields true.
    /// </summary>
    internal static void ScexFn1067( ScexState state )
    {
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        // Working copies of the three positions; they are the only indices that move, and they
        // reach the px fields again only after every block has finished.
        int pr0 = lfcs.px;
        int pr1 = rfcs.px;
        int pr2 = zfcs.px;
        // rfcs.inc2 is added to pr1 after each result, zfcs.inc2 to pr2 after each block, and the
        // two inc3 values to pr0 and pr1 after each block; the left side has no per-result step
        // because pr0-- already moves it.
        int p1i2 = rfcs.inc2;
        int p2i2 = zfcs.inc2;
        int p0i3 = lfcs.inc3;
        int p1i3 = rfcs.inc3;
        byte[]    z0 = lfcs.z;
        byte[]    z1 = rfcs.z;
        // One result entry is written per run of comparisons, at position pr2.
        BoolArray z2 = zfcs.b;
        bool t;
        int  t0;
        bool t1;
        int  t1i;
        bool t2, t3;
        int  t5, t6, t7;
        // ipfnR is a ref to state.ipfnR, so each write below changes the shared state at once; it
        // is true while a comparison is made, false while results are folded, and false when a run
        // ends.
        ref bool ipfnR = ref state.ipfnR;

        // A pcount2 of zero or less skips all work except the px write-back, which then stores the
        // entry values unchanged.
        for
        (
            t7 = state.pcount2;
            t7 > 0;
            t7--
        )
        {
            // A pcount1 of zero or less leaves each block doing only its inc3 and inc2 steps.
            for
            (
                t6 = state.pcount1;
                t6 > 0;
                t6--
            )
            {
                // The first pair is tested before the loop so the loop body only has to read, test
                // and fold; with pcount0=3 a run reads four left elements.
                t0 = Prim.Z2I( z0[ pr0 ] );        // R ← N=N
                pr0--;
                t1i = Prim.Z2I( z1[ pr1 ] );
                ipfnR = true;
                t2 = t0 == t1i;
                t5 = state.pcount0;
                // A do-while runs its body at least once, so a pcount0 of zero or less still folds
                // one more pair.
                do
                {
                    // t3 keeps the fold so far; after the swap t is the new test and t1 the fold,
                    // and ORing them carries any true forward.
                    t3 = t2;
                    t0 = Prim.Z2I( z0[ pr0 ] );
                    pr0--;
                    t1i = Prim.Z2I( z1[ pr1 ] );
                    ipfnR = true;
                    t2 = t0 == t1i;
                    t = t2; t1 = t3;
                    ipfnR = false;
                    t2 = t | t1;
                }
                while( --t5 > 0 );
                // Within a block, pr2 moves down one entry per result.
                z2[ pr2 ] = t2;
                pr2--;

                // Checked once per result entry, not per element; a true answer returns with the
                // entries already written left in z2 and skips the write-back, so lfcs, rfcs and
                // zfcs keep the positions they had on entry.
                if( apl.DATTN() )
                    return;

                // pr1 did not move during the run, so inc2 alone picks the next right element;
                // with pr1=2 and inc2=-1 the results of a block use right elements 2, 1, 0.
                pr1 += p1i2;
            }
            // pr0 has already gone back by the total length of the block's runs; inc3 adds any
            // further offset before the next block.
            pr0 += p0i3;
            pr1 += p1i3;
            pr2 += p2i2;
        }

        // Storing the positions lets a later call on the same states continue where this one
        // stopped.
        lfcs.px = pr0;
        rfcs.px = pr1;
        zfcs.px = pr2;
    }

    /// <summary>
    /// Byte equality folded with OR, but the right side walks back with the left (pr1-- after each
    /// read), so a run compares two backward runs of equal length and an entry is true when any
    /// pair matches.
    /// </summary>
    internal static void ScexFn1068( ScexState state )
    {
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int pr0 = lfcs.px;
        int pr1 = rfcs.px;
        int pr2 = zfcs.px;
        int p1i2 = rfcs.inc2;
        int p2i2 = zfcs.inc2;
        int p0i3 = lfcs.inc3;
        int p1i3 = rfcs.inc3;
        byte[]    z0 = lfcs.z;
        byte[]    z1 = rfcs.z;
        BoolArray z2 = zfcs.b;
        bool t;
        int  t0;
        bool t1;
        int  t1i;
        bool t2, t3;
        int  t5, t6, t7;
        ref bool ipfnR = ref state.ipfnR;

        for
        (
            t7 = state.pcount2;
            t7 > 0;
            t7--
        )
        {
            for
            (
                t6 = state.pcount1;
                t6 > 0;
                t6--
            )
            {
                t0 = Prim.Z2I( z0[ pr0 ] );        // R ← N=N
                pr0--;
                // With pcount0=2 and pr1 starting at 5, the run reads right elements 5, 4, 3 and
                // leaves pr1 at 2.
                t1i = Prim.Z2I( z1[ pr1 ] );
                pr1--;
                ipfnR = true;
                t2 = t0 == t1i;
                t5 = state.pcount0;
                do
                {
                    t3 = t2;
                    t0 = Prim.Z2I( z0[ pr0 ] );
                    pr0--;
                    t1i = Prim.Z2I( z1[ pr1 ] );
                    pr1--;
                    ipfnR = true;
                    t2 = t0 == t1i;
                    t = t2; t1 = t3;
                    ipfnR = false;
                    t2 = t | t1;
                }
                while( --t5 > 0 );
                z2[ pr2 ] = t2;
                pr2--;

                if( apl.DATTN() )
                    return;

                // inc2 is added after pr1 has already moved back by the run length, so inc2=0
                // makes the next run start directly below the last element read.
                pr1 += p1i2;
            }
            pr0 += p0i3;
            pr1 += p1i3;
            pr2 += p2i2;
        }

        lfcs.px = pr0;
        rfcs.px = pr1;
        zfcs.px = pr2;
    }

    /// <summary>
    /// Byte equality folded with OR, where the right index moves by rfcs.inc1+1 per element read
    /// and the result index moves by zfcs.inc1+1 per result instead of by -1.
    /// </summary>
    internal static void ScexFn1069( ScexState state )
    {
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int pr0 = lfcs.px;
        int pr1 = rfcs.px;
        int pr2 = zfcs.px;
        // Both steps are inc1 plus one; with rfcs.inc1=-4 the right index moves by -3 per read, so
        // z1 is read at a stride while z0 is read element by element.
        int p1i1 = rfcs.inc1+1;
        int p2i1 = zfcs.inc1+1;
        int p1i2 = rfcs.inc2;
        int p2i2 = zfcs.inc2;
        int p0i3 = lfcs.inc3;
        int p1i3 = rfcs.inc3;
        byte[]    z0 = lfcs.z;
        byte[]    z1 = rfcs.z;
        BoolArray z2 = zfcs.b;
        bool t;
        int  t0;
        bool t1;
        int  t1i;
        bool t2, t3;
        int  t5, t6, t7;
        ref bool ipfnR = ref state.ipfnR;

        for
        (
            t7 = state.pcount2;
            t7 > 0;
            t7--
        )
        {
            for
            (
                t6 = state.pcount1;
                t6 > 0;
                t6--
            )
            {
                t0 = Prim.Z2I( z0[ pr0 ] );        // R ← N=N
                pr0--;
                t1i = Prim.Z2I( z1[ pr1 ] );
                // The step follows the read before the loop as well, so a run of pcount0+1 reads
                // leaves pr1 one stride past the last element it read.
                pr1 += p1i1;
                ipfnR = true;
                t2 = t0 == t1i;
                t5 = state.pcount0;
                do
                {
                    t3 = t2;
                    t0 = Prim.Z2I( z0[ pr0 ] );
                    pr0--;
                    t1i = Prim.Z2I( z1[ pr1 ] );
                    pr1 += p1i1;
                    ipfnR = true;
                    t2 = t0 == t1i;
                    t = t2; t1 = t3;
                    ipfnR = false;
                    t2 = t | t1;
                }
                while( --t5 > 0 );
                z2[ pr2 ] = t2;
                // With zfcs.inc1=-3 the step is -2, so the entries of a block land on every other
                // position going down.
                pr2 += p2i1;

                if( apl.DATTN() )
                    return;

                // inc2 is added on top of the position one stride past the run, not on top of the
                // run's first element.
                pr1 += p1i2;
            }
            pr0 += p0i3;
            pr1 += p1i3;
            pr2 += p2i2;
        }

        lfcs.px = pr0;
        rfcs.px = pr1;
        zfcs.px = pr2;
    }

    /// <summary>
    /// Left bytes against right chars, both walking back one element per read; the byte goes
    /// through Prim.Z2I and the char through Prim.C2I, and any pair with equal ints makes the entry
    /// true.
    /// </summary>
    internal static void ScexFn1070( ScexState state )
    {
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int pr0 = lfcs.px;
        int pr1 = rfcs.px;
        int pr2 = zfcs.px;
        int p1i2 = rfcs.inc2;
        int p2i2 = zfcs.inc2;
        int p0i3 = lfcs.inc3;
        int p1i3 = rfcs.inc3;
        byte[]    z0 = lfcs.z;
        // The right data is taken from rfcs.c, so this method needs rfcs to hold its elements in
        // the char array.
        char[]    z1 = rfcs.c;
        BoolArray z2 = zfcs.b;
        bool t;
        int  t0;
        bool t1;
        int  t1i;
        bool t2, t3;
        int  t5, t6, t7;
        ref bool ipfnR = ref state.ipfnR;

        for
        (
            t7 = state.pcount2;
            t7 > 0;
            t7--
        )
        {
            for
            (
                t6 = state.pcount1;
                t6 > 0;
                t6--
            )
            {
                t0 = Prim.Z2I( z0[ pr0 ] );        // R ← N=N
                pr0--;
                // The two types meet only as ints, so equality here is whatever makes the results
                // of these two conversions equal.
                t1i = Prim.C2I( z1[ pr1 ] );
                pr1--;
                ipfnR = true;
                t2 = t0 == t1i;
                t5 = state.pcount0;
                do
                {
                    t3 = t2;
                    t0 = Prim.Z2I( z0[ pr0 ] );
                    pr0--;
                    t1i = Prim.C2I( z1[ pr1 ] );
                    pr1--;
                    ipfnR = true;
                    t2 = t0 == t1i;
                    t = t2; t1 = t3;
                    ipfnR = false;
                    t2 = t | t1;
                }
                while( --t5 > 0 );
                z2[ pr2 ] = t2;
                pr2--;

                if( apl.DATTN() )
                    return;

                pr1 += p1i2;
            }
            pr0 += p0i3;
            pr1 += p1i3;
            pr2 += p2i2;
        }

        lfcs.px = pr0;
        rfcs.px = pr1;
        zfcs.px = pr2;
    }

    /// <summary>
    /// Left bytes against one held right char per result, with equality folded by OR; pr1 changes
    /// only through inc2 after each result and inc3 after each block.
    /// </summary>
    internal static void ScexFn1071( ScexState state )
    {
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int pr0 = lfcs.px;
        int pr1 = rfcs.px;
        int pr2 = zfcs.px;
        int p1i2 = rfcs.inc2;
        int p2i2 = zfcs.inc2;
        int p0i3 = lfcs.inc3;
        int p1i3 = rfcs.inc3;
        byte[]    z0 = lfcs.z;
        char[]    z1 = rfcs.c;
        BoolArray z2 = zfcs.b;
        bool t;
        int  t0;
        bool t1;
        int  t1i;
        bool t2, t3;
        int  t5, t6, t7;
        ref bool ipfnR = ref state.ipfnR;

        for
        (
            t7 = state.pcount2;
            t7 > 0;
            t7--
        )
        {
            for
            (
                t6 = state.pcount1;
                t6 > 0;
                t6--
            )
            {
                t0 = Prim.Z2I( z0[ pr0 ] );        // R ← N=N
                pr0--;
                // pr1 does not move within the run, so this same char is compared with each left
                // byte of the run.
                t1i = Prim.C2I( z1[ pr1 ] );
                ipfnR = true;
                t2 = t0 == t1i;
                t5 = state.pcount0;
                do
                {
                    t3 = t2;
                    t0 = Prim.Z2I( z0[ pr0 ] );
                    pr0--;
                    t1i = Prim.C2I( z1[ pr1 ] );
                    ipfnR = true;
                    t2 = t0 == t1i;
                    t = t2; t1 = t3;
                    ipfnR = false;
                    t2 = t | t1;
                }
                while( --t5 > 0 );
                z2[ pr2 ] = t2;
                pr2--;

                if( apl.DATTN() )
                    return;

                // With pcount1=3, pr1=7 and inc2=1, the three results of a block use right chars
                // 7, 8 and 9.
                pr1 += p1i2;
            }
            pr0 += p0i3;
            pr1 += p1i3;
            pr2 += p2i2;
        }

        lfcs.px = pr0;
        rfcs.px = pr1;
        zfcs.px = pr2;
    }

    /// <summary>
    /// Left bytes against right chars read at a stride of rfcs.inc1+1, with entries stored at a
    /// stride of zfcs.inc1+1 and equality folded by OR.
    /// </summary>
    internal static void ScexFn1072( ScexState state )
    {
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int pr0 = lfcs.px;
        int pr1 = rfcs.px;
        int pr2 = zfcs.px;
        int p1i1 = rfcs.inc1+1;
        int p2i1 = zfcs.inc1+1;
        int p1i2 = rfcs.inc2;
        int p2i2 = zfcs.inc2;
        int p0i3 = lfcs.inc3;
        int p1i3 = rfcs.inc3;
        byte[]    z0 = lfcs.z;
        char[]    z1 = rfcs.c;
        BoolArray z2 = zfcs.b;
        bool t;
        int  t0;
        bool t1;
        int  t1i;
        bool t2, t3;
        int  t5, t6, t7;
        ref bool ipfnR = ref state.ipfnR;

        for
        (
            t7 = state.pcount2;
            t7 > 0;
            t7--
        )
        {
            for
            (
                t6 = state.pcount1;
                t6 > 0;
                t6--
            )
            {
                t0 = Prim.Z2I( z0[ pr0 ] );        // R ← N=N
                pr0--;
                t1i = Prim.C2I( z1[ pr1 ] );
                // Each read, including the one before the loop, moves pr1 by one stride, so a run
                // of three reads with a stride of 2 moves it by 6.
                pr1 += p1i1;
                ipfnR = true;
                t2 = t0 == t1i;
                t5 = state.pcount0;
                do
                {
                    t3 = t2;
                    t0 = Prim.Z2I( z0[ pr0 ] );
                    pr0--;
                    t1i = Prim.C2I( z1[ pr1 ] );
                    pr1 += p1i1;
                    ipfnR = true;
                    t2 = t0 == t1i;
                    t = t2; t1 = t3;
                    ipfnR = false;
                    t2 = t | t1;
                }
                while( --t5 > 0 );
                z2[ pr2 ] = t2;
                // With pcount1=2 and zfcs.inc1=-5, the two entries of a block go to the starting
                // pr2 and four positions below it.
                pr2 += p2i1;

                if( apl.DATTN() )
                    return;

                pr1 += p1i2;
            }
            pr0 += p0i3;
            pr1 += p1i3;
            pr2 += p2i2;
        }

        lfcs.px = pr0;
        rfcs.px = pr1;
        zfcs.px = pr2;
    }

    /// <summary>
    /// Not-equal on bytes with OR and the right element held: an entry is false only when every
    /// left byte of the run converts to the same int as z1[pr1].
    /// </summary>
    internal static void ScexFn1073( ScexState state )
    {
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int pr0 = lfcs.px;
        int pr1 = rfcs.px;
        int pr2 = zfcs.px;
        int p1i2 = rfcs.inc2;
        int p2i2 = zfcs.inc2;
        int p0i3 = lfcs.inc3;
        int p1i3 = rfcs.inc3;
        byte[]    z0 = lfcs.z;
        byte[]    z1 = rfcs.z;
        BoolArray z2 = zfcs.b;
        bool t;
        int  t0;
        bool t1;
        int  t1i;
        bool t2, t3;
        int  t5, t6, t7;
        ref bool ipfnR = ref state.ipfnR;

        for
        (
            t7 = state.pcount2;
            t7 > 0;
            t7--
        )
        {
            for
            (
                t6 = state.pcount1;
                t6 > 0;
                t6--
            )
            {
                t0 = Prim.Z2I( z0[ pr0 ] );        // R ← N≠N
                pr0--;
                t1i = Prim.Z2I( z1[ pr1 ] );
                ipfnR = true;
                // Example: if the run converts to 4, 4, 4 and the right element to 4, all tests
                // are false and the entry is false; one 5 in the run makes it true.
                t2 = t0 != t1i;
                t5 = state.pcount0;
                do
                {
                    t3 = t2;
                    t0 = Prim.Z2I( z0[ pr0 ] );
                    pr0--;
                    t1i = Prim.Z2I( z1[ pr1 ] );
                    ipfnR = true;
                    t2 = t0 != t1i;
                    t = t2; t1 = t3;
                    ipfnR = false;
                    t2 = t | t1;
                }
                while( --t5 > 0 );
                z2[ pr2 ] = t2;
                pr2--;

                if( apl.DATTN() )
                    return;

                // As in the equal form, the held right element moves only here and by inc3 between
                // blocks.
                pr1 += p1i2;
            }
            pr0 += p0i3;
            pr1 += p1i3;
            pr2 += p2i2;
        }

        lfcs.px = pr0;
        rfcs.px = pr1;
        zfcs.px = pr2;
    }

    /// <summary>
    /// Not-equal with OR on two backward byte runs that move together: an entry is false only when
    /// each pair of the run converts to the same int.
    /// </summary>
    internal static void ScexFn1074( ScexState state )
    {
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int pr0 = lfcs.px;
        int pr1 = rfcs.px;
        int pr2 = zfcs.px;
        int p1i2 = rfcs.inc2;
        int p2i2 = zfcs.inc2;
        int p0i3 = lfcs.inc3;
        int p1i3 = rfcs.inc3;
        byte[]    z0 = lfcs.z;
        byte[]    z1 = rfcs.z;
        BoolArray z2 = zfcs.b;
        bool t;
        int  t0;
        bool t1;
        int  t1i;
        bool t2, t3;
        int  t5, t6, t7;
        ref bool ipfnR = ref state.ipfnR;

        for
        (
            t7 = state.pcount2;
            t7 > 0;
            t7--
        )
        {
            for
            (
                t6 = state.pcount1;
                t6 > 0;
                t6--
            )
            {
                t0 = Prim.Z2I( z0[ pr0 ] );        // R ← N≠N
                pr0--;
                t1i = Prim.Z2I( z1[ pr1 ] );
                // pr1 moves with pr0, so the k-th pair of a run is the element k below each side's
                // start position.
                pr1--;
                ipfnR = true;
                t2 = t0 != t1i;
                t5 = state.pcount0;
                do
                {
                    t3 = t2;
                    t0 = Prim.Z2I( z0[ pr0 ] );
                    pr0--;
                    t1i = Prim.Z2I( z1[ pr1 ] );
                    pr1--;
                    ipfnR = true;
                    t2 = t0 != t1i;
                    t = t2; t1 = t3;
                    ipfnR = false;
                    t2 = t | t1;
                }
                while( --t5 > 0 );
                z2[ pr2 ] = t2;
                pr2--;

                if( apl.DATTN() )
                    return;

                // inc2 is added after the run has moved pr1 back by pcount0+1 (for pcount0 of one
                // or more), which it must allow for when it places the next run.
                pr1 += p1i2;
            }
            pr0 += p0i3;
            pr1 += p1i3;
            pr2 += p2i2;
        }

        lfcs.px = pr0;
        rfcs.px = pr1;
        zfcs.px = pr2;
    }

    /// <summary>
    /// Not-equal on bytes with OR, the right index moving by rfcs.inc1+1 per read and the result
    /// index by zfcs.inc1+1 per entry.
    /// </summary>
    internal static void ScexFn1075( ScexState state )
    {
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int pr0 = lfcs.px;
        int pr1 = rfcs.px;
        int pr2 = zfcs.px;
        // With rfcs.inc1=0 the step is 1, so the right run is read upward while the left run is
        // read downward.
        int p1i1 = rfcs.inc1+1;
        int p2i1 = zfcs.inc1+1;
        int p1i2 = rfcs.inc2;
        int p2i2 = zfcs.inc2;
        int p0i3 = lfcs.inc3;
        int p1i3 = rfcs.inc3;
        byte[]    z0 = lfcs.z;
        byte[]    z1 = rfcs.z;
        BoolArray z2 = zfcs.b;
        bool t;
        int  t0;
        bool t1;
        int  t1i;
        bool t2, t3;
        int  t5, t6, t7;
        ref bool ipfnR = ref state.ipfnR;

        for
        (
            t7 = state.pcount2;
            t7 > 0;
            t7--
        )
        {
            for
            (
                t6 = state.pcount1;
                t6 > 0;
                t6--
            )
            {
                t0 = Prim.Z2I( z0[ pr0 ] );        // R ← N≠N
                pr0--;
                t1i = Prim.Z2I( z1[ pr1 ] );
                pr1 += p1i1;
                ipfnR = true;
                t2 = t0 != t1i;
                t5 = state.pcount0;
                do
                {
                    t3 = t2;
                    t0 = Prim.Z2I( z0[ pr0 ] );
                    pr0--;
                    t1i = Prim.Z2I( z1[ pr1 ] );
                    pr1 += p1i1;
                    ipfnR = true;
                    t2 = t0 != t1i;
                    t = t2; t1 = t3;
                    ipfnR = false;
                    t2 = t | t1;
                }
                while( --t5 > 0 );
                z2[ pr2 ] = t2;
                // The result stride is independent of the right stride; each comes from its own
                // operand state.
                pr2 += p2i1;

                if( apl.DATTN() )
                    return;

                pr1 += p1i2;
            }
            pr0 += p0i3;
            pr1 += p1i3;
            pr2 += p2i2;
        }

        lfcs.px = pr0;
        rfcs.px = pr1;
        zfcs.px = pr2;
    }

    /// <summary>
    /// Not-equal with OR between left bytes and right chars, both stepping back one per read; an
    /// entry is true when any converted pair differs.
    /// </summary>
    internal static void ScexFn1076( ScexState state )
    {
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int pr0 = lfcs.px;
        int pr1 = rfcs.px;
        int pr2 = zfcs.px;
        int p1i2 = rfcs.inc2;
        int p2i2 = zfcs.inc2;
        int p0i3 = lfcs.inc3;
        int p1i3 = rfcs.inc3;
        byte[]    z0 = lfcs.z;
        char[]    z1 = rfcs.c;
        BoolArray z2 = zfcs.b;
        bool t;
        int  t0;
        bool t1;
        int  t1i;
        bool t2, t3;
        int  t5, t6, t7;
        ref bool ipfnR = ref state.ipfnR;

        for
        (
            t7 = state.pcount2;
            t7 > 0;
            t7--
        )
        {
            for
            (
                t6 = state.pcount1;
                t6 > 0;
                t6--
            )
            {
                t0 = Prim.Z2I( z0[ pr0 ] );        // R ← N≠N
                pr0--;
                t1i = Prim.C2I( z1[ pr1 ] );
                // Moving pr1 down with pr0 gives each left byte its own right char rather than a
                // shared one.
                pr1--;
                ipfnR = true;
                t2 = t0 != t1i;
                t5 = state.pcount0;
                do
                {
                    t3 = t2;
                    t0 = Prim.Z2I( z0[ pr0 ] );
                    pr0--;
                    t1i = Prim.C2I( z1[ pr1 ] );
                    pr1--;
                    ipfnR = true;
                    t2 = t0 != t1i;
                    t = t2; t1 = t3;
                    ipfnR = false;
                    t2 = t | t1;
                }
                while( --t5 > 0 );
                z2[ pr2 ] = t2;
                pr2--;

                if( apl.DATTN() )
                    return;

                pr1 += p1i2;
            }
            pr0 += p0i3;
            pr1 += p1i3;
            pr2 += p2i2;
        }

        lfcs.px = pr0;
        rfcs.px = pr1;
        zfcs.px = pr2;
    }

    /// <summary>
    /// Left bytes against one held right char, not-equal folded with OR: an entry is false only
    /// when each converted byte of the run equals the converted char.
    /// </summary>
    internal static void ScexFn1077( ScexState state )
    {
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int pr0 = lfcs.px;
        int pr1 = rfcs.px;
        int pr2 = zfcs.px;
        int p1i2 = rfcs.inc2;
        int p2i2 = zfcs.inc2;
        int p0i3 = lfcs.inc3;
        int p1i3 = rfcs.inc3;
        byte[]    z0 = lfcs.z;
        char[]    z1 = rfcs.c;
        BoolArray z2 = zfcs.b;
        bool t;
        int  t0;
        bool t1;
        int  t1i;
        bool t2, t3;
        int  t5, t6, t7;
        ref bool ipfnR = ref state.ipfnR;

        for
        (
            t7 = state.pcount2;
            t7 > 0;
            t7--
        )
        {
            for
            (
                t6 = state.pcount1;
                t6 > 0;
                t6--
            )
            {
                t0 = Prim.Z2I( z0[ pr0 ] );        // R ← N≠N
                pr0--;
                t1i = Prim.C2I( z1[ pr1 ] );
                ipfnR = true;
                t2 = t0 != t1i;
                t5 = state.pcount0;
                do
                {
                    t3 = t2;
                    t0 = Prim.Z2I( z0[ pr0 ] );
                    pr0--;
                    t1i = Prim.C2I( z1[ pr1 ] );
                    ipfnR = true;
                    t2 = t0 != t1i;
                    t = t2; t1 = t3;
                    ipfnR = false;
                    t2 = t | t1;
                }
                while( --t5 > 0 );
                z2[ pr2 ] = t2;
                pr2--;

                if( apl.DATTN() )
                    return;

                // With pcount1=2 and inc2=-1, the two results of a block test against the char at
                // pr1 and then the one below it.
                pr1 += p1i2;
            }
            pr0 += p0i3;
            pr1 += p1i3;
            pr2 += p2i2;
        }

        lfcs.px = pr0;
        rfcs.px = pr1;
        zfcs.px = pr2;
    }

    /// <summary>
    /// Not-equal with OR between left bytes and right chars read at a stride of rfcs.inc1+1, with
    /// entries stored at a stride of zfcs.inc1+1.
    /// </summary>
    internal static void ScexFn1078( ScexState state )
    {
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int pr0 = lfcs.px;
        int pr1 = rfcs.px;
        int pr2 = zfcs.px;
        int p1i1 = rfcs.inc1+1;
        int p2i1 = zfcs.inc1+1;
        int p1i2 = rfcs.inc2;
        int p2i2 = zfcs.inc2;
        int p0i3 = lfcs.inc3;
        int p1i3 = rfcs.inc3;
        byte[]    z0 = lfcs.z;
        char[]    z1 = rfcs.c;
        BoolArray z2 = zfcs.b;
        bool t;
        int  t0;
        bool t1;
        int  t1i;
        bool t2, t3;
        int  t5, t6, t7;
        ref bool ipfnR = ref state.ipfnR;

        for
        (
            t7 = state.pcount2;
            t7 > 0;
            t7--
        )
        {
            for
            (
                t6 = state.pcount1;
                t6 > 0;
                t6--
            )
            {
                t0 = Prim.Z2I( z0[ pr0 ] );        // R ← N≠N
                pr0--;
                t1i = Prim.C2I( z1[ pr1 ] );
                // The char index moves by inc1+1 while the byte index moves by -1, so the two runs
                // can cover different spans of their arrays.
                pr1 += p1i1;
                ipfnR = true;
                t2 = t0 != t1i;
                t5 = state.pcount0;
                do
                {
                    t3 = t2;
                    t0 = Prim.Z2I( z0[ pr0 ] );
                    pr0--;
                    t1i = Prim.C2I( z1[ pr1 ] );
                    pr1 += p1i1;
                    ipfnR = true;
                    t2 = t0 != t1i;
                    t = t2; t1 = t3;
                    ipfnR = false;
                    t2 = t | t1;
                }
                while( --t5 > 0 );
                z2[ pr2 ] = t2;
                pr2 += p2i1;

                if( apl.DATTN() )
                    return;

                pr1 += p1i2;
            }
            pr0 += p0i3;
            pr1 += p1i3;
            pr2 += p2i2;
        }

        lfcs.px = pr0;
        rfcs.px = pr1;
        zfcs.px = pr2;
    }

    /// <summary>
    /// Equality folded with AND: left chars against one held right byte, and an entry is true only
    /// when every char of the run converts to the same int as z1[pr1].
    /// </summary>
    internal static void ScexFn1079( ScexState state )
    {
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int pr0 = lfcs.px;
        int pr1 = rfcs.px;
        int pr2 = zfcs.px;
        int p1i2 = rfcs.inc2;
        int p2i2 = zfcs.inc2;
        int p0i3 = lfcs.inc3;
        int p1i3 = rfcs.inc3;
        // Here the chars are on the left (lfcs.c) and the bytes on the right (rfcs.z), the reverse
        // of the byte-left methods.
        char[]    z0 = lfcs.c;
        byte[]    z1 = rfcs.z;
        BoolArray z2 = zfcs.b;
        bool t;
        int  t0;
        bool t1;
        int  t1i;
        bool t2, t3;
        int  t5, t6, t7;
        ref bool ipfnR = ref state.ipfnR;

        for
        (
            t7 = state.pcount2;
            t7 > 0;
            t7--
        )
        {
            for
            (
                t6 = state.pcount1;
                t6 > 0;
                t6--
            )
            {
                t0 = Prim.C2I( z0[ pr0 ] );        // R ← N=N
                pr0--;
                t1i = Prim.Z2I( z1[ pr1 ] );
                ipfnR = true;
                t2 = t0 == t1i;
                t5 = state.pcount0;
                do
                {
                    t3 = t2;
                    t0 = Prim.C2I( z0[ pr0 ] );
                    pr0--;
                    t1i = Prim.Z2I( z1[ pr1 ] );
                    ipfnR = true;
                    t2 = t0 == t1i;
                    t = t2; t1 = t3;
                    ipfnR = false;
                    // & instead of | makes a single false test stick: tests true, false, true fold
                    // to false.
                    t2 = t & t1;
                }
                while( --t5 > 0 );
                z2[ pr2 ] = t2;
                pr2--;

                if( apl.DATTN() )
                    return;

                pr1 += p1i2;
            }
            pr0 += p0i3;
            pr1 += p1i3;
            pr2 += p2i2;
        }

        lfcs.px = pr0;
        rfcs.px = pr1;
        zfcs.px = pr2;
    }

    /// <summary>
    /// Equality folded with AND between backward runs of left chars and right bytes; an entry is
    /// true only when every pair of the run matches.
    /// </summary>
    internal static void ScexFn1080( ScexState state )
    {
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int pr0 = lfcs.px;
        int pr1 = rfcs.px;
        int pr2 = zfcs.px;
        int p1i2 = rfcs.inc2;
        int p2i2 = zfcs.inc2;
        int p0i3 = lfcs.inc3;
        int p1i3 = rfcs.inc3;
        char[]    z0 = lfcs.c;
        byte[]    z1 = rfcs.z;
        BoolArray z2 = zfcs.b;
        bool t;
        int  t0;
        bool t1;
        int  t1i;
        bool t2, t3;
        int  t5, t6, t7;
        ref bool ipfnR = ref state.ipfnR;

        for
        (
            t7 = state.pcount2;
            t7 > 0;
            t7--
        )
        {
            for
            (
                t6 = state.pcount1;
                t6 > 0;
                t6--
            )
            {
                t0 = Prim.C2I( z0[ pr0 ] );        // R ← N=N
                pr0--;
                t1i = Prim.Z2I( z1[ pr1 ] );
                // Both indices drop by one per read, so pairs stay aligned element by element
                // across the run.
                pr1--;
                ipfnR = true;
                t2 = t0 == t1i;
                t5 = state.pcount0;
                do
                {
                    t3 = t2;
                    t0 = Prim.C2I( z0[ pr0 ] );
                    pr0--;
                    t1i = Prim.Z2I( z1[ pr1 ] );
                    pr1--;
                    ipfnR = true;
                    t2 = t0 == t1i;
                    t = t2; t1 = t3;
                    ipfnR = false;
                    // With AND, one mismatch anywhere in the run sets the entry false, however
                    // long pcount0 makes the run.
                    t2 = t & t1;
                }
                while( --t5 > 0 );
                z2[ pr2 ] = t2;
                pr2--;

                if( apl.DATTN() )
                    return;

                pr1 += p1i2;
            }
            pr0 += p0i3;
            pr1 += p1i3;
            pr2 += p2i2;
        }

        lfcs.px = pr0;
        rfcs.px = pr1;
        zfcs.px = pr2;
    }

    /// <summary>
    /// Equality folded with AND between left chars and right bytes read at a stride of rfcs.inc1+1,
    /// with entries stored at a stride of zfcs.inc1+1.
    /// </summary>
    internal static void ScexFn1081( ScexState state )
    {
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int pr0 = lfcs.px;
        int pr1 = rfcs.px;
        int pr2 = zfcs.px;
        int p1i1 = rfcs.inc1+1;
        int p2i1 = zfcs.inc1+1;
        int p1i2 = rfcs.inc2;
        int p2i2 = zfcs.inc2;
        int p0i3 = lfcs.inc3;
        int p1i3 = rfcs.inc3;
        char[]    z0 = lfcs.c;
        byte[]    z1 = rfcs.z;
        BoolArray z2 = zfcs.b;
        bool t;
        int  t0;
        bool t1;
        int  t1i;
        bool t2, t3;
        int  t5, t6, t7;
        ref bool ipfnR = ref state.ipfnR;

        for
        (
            t7 = state.pcount2;
            t7 > 0;
            t7--
        )
        {
            for
            (
                t6 = state.pcount1;
                t6 > 0;
                t6--
            )
            {
                t0 = Prim.C2I( z0[ pr0 ] );        // R ← N=N
                pr0--;
                t1i = Prim.Z2I( z1[ pr1 ] );
                // With rfcs.inc1=-1 the step is zero and the right byte stays put across the run,
                // as in the held form.
                pr1 += p1i1;
                ipfnR = true;
                t2 = t0 == t1i;
                t5 = state.pcount0;
                do
                {
                    t3 = t2;
                    t0 = Prim.C2I( z0[ pr0 ] );
                    pr0--;
                    t1i = Prim.Z2I( z1[ pr1 ] );
                    pr1 += p1i1;
                    ipfnR = true;
                    t2 = t0 == t1i;
                    t = t2; t1 = t3;
                    ipfnR = false;
                    t2 = t & t1;
                }
                while( --t5 > 0 );
                z2[ pr2 ] = t2;
                pr2 += p2i1;

                if( apl.DATTN() )
                    return;

                pr1 += p1i2;
            }
            pr0 += p0i3;
            pr1 += p1i3;
            pr2 += p2i2;
        }

        lfcs.px = pr0;
        rfcs.px = pr1;
        zfcs.px = pr2;
    }

    /// <summary>
    /// Both operands are chars read through Prim.C2I and walking back together; the AND fold makes
    /// an entry true only when the two runs agree at every position.
    /// </summary>
    internal static void ScexFn1082( ScexState state )
    {
        Apl apl = state.Apl;
        ScexFcs lfcs = state.lfcs;
        ScexFcs rfcs = state.rfcs;
        ScexFcs zfcs = state.zfcs;
        int pr0 = lfcs.px;
        int pr1 = rfcs.px;
        int pr2 = zfcs.px;
        int p1i2 = rfcs.inc2;
        int p2i2 = zfcs.inc2;
        int p0i3 = lfcs.inc3;
        int p1i3 = rfcs.inc3;
        char[]    z0 = lfcs.c;
        // Both data arrays come from the c fields, so each side must hold chars for this method.
        char[]    z1 = rfcs.c;
        BoolArray z2 = zfcs.b;
        bool t;
        int  t0;
        bool t1;
        int  t1i;
        bool t2, t3;
        int  t5, t6, t7;
        ref bool ipfnR = ref state.ipfnR;

        for
        (
            t7 = state.pcount2;
            t7 > 0;
            t7--
        )
        {
            for
            (
                t6 = state.pcount1;
                t6 > 0;
                t6--
            )
            {
                t0 = Prim.C2I( z0[ pr0 ] );        // R ← N=N
                pr0--;
                t1i = Prim.C2I( z1[ pr1 ] );
                pr1--;
                ipfnR = true;
                t2 = t0 == t1i;
                t5 = state.pcount0;
                do
                {
                    t3 = t2;
                    t0 = Prim.C2I( z0[ pr0 ] );
                    pr0--;
                    t1i = Prim.C2I( z1[ pr1 ] );
                    pr1--;
                    ipfnR = true;
                    t2 = t0 == t1i;
                    t = t2; t1 = t3;
                    ipfnR = false;
                    t2 = t & t1;
                }
                while( --t5 > 0 );
                z2[ pr2 ] = t2;
                pr2--;

                if( apl.DATTN() )
                    return;

                // inc2 is added after the run has moved pr1 back, so it is measured from just
                // below the last right char read.
                pr1 += p1i2;
            }
            pr0 += p0i3;
            pr1 += p1i3;
            pr2 += p2i2;
        }

        // As in every method here, these stores happen only when all blocks finish without a true
        // answer from apl.DATTN().
        lfcs.px = pr0;
        rfcs.px = pr1;
        zfcs.px = pr2;
    }
}
}
