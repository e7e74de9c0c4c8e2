/*
 * Computes Boolean results by OR-ing comparisons of a left Boolean buffer against a right buffer
 * of doubles, Booleans or ints. Three nested counted loops, sized by state.pcount2, pcount1 and
 * pcount0, control the walk, and each result element combines one run of at least two left/right
 * pairs. The methods differ in two ways: the comparison used, and how the right and result cursors
 * move. The comparison is a match or mismatch through Num.qctcomp with a.QuadCT, XOR, int !=, !l &
 * r, or int <. The right cursor is held fixed during a run, stepped down with the left cursor, or
 * strided forward by inc1 + 1. Cursors start at the px fields of state.lfcs, rfcs and zfcs and are
 * stored back only after all loops finish, and a.DATTN() is polled after every result element. The
 * inc2 and inc3 fields add the extra jumps applied after each result element or each outer block.
 */
using BrideTo.Core;
using BrideTo.Data;
using BrideTo.Core.Scex;

namespace BrideTo.Scex
{
    public partial class ScexFns
    {
        /// <summary>
        /// Sets each result element true when any pair in its run matches, meaning Num.qctcomp
        /// returns zero with a.QuadCT as its third argument. The left, right and result cursors all
        /// step downward, so pairs line up element by element.
        /// </summary>
        internal static void ScexFn472(ScexState state)
        {
            var a = state.Apl;
            // Read once into a local, so every comparison in this call uses the same value even if
            // a.QuadCT changes meanwhile.
            double qct7 = a.QuadCT;
            var lfcs = state.lfcs; int phl7 = lfcs.px;
            var rfcs = state.rfcs; int phr7 = rfcs.px;
            var zfcs = state.zfcs; int phz = zfcs.px;
            // inc6 moves the right cursor after each result element, and inczz moves the result
            // cursor after each outer block. The left cursor gets no per-element jump, so
            // consecutive runs read adjacent left elements.
            int inc6 = rfcs.inc2, inczz = zfcs.inc2;
            // Added to the left and right cursors after each middle loop of pcount1 result
            // elements.
            int zrestinc7 = lfcs.inc3, pzrestinc7 = rfcs.inc3;
            var lp7 = lfcs.b;
            var rp7 = rfcs.d;
            var zpz = zfcs.b;
            for (int count2 = state.pcount2; count2 > 0; count2--)
            {
                for (int count1 = state.pcount1; count1 > 0; count1--)
                {
                    // The first pair seeds acc before the run loop. With pcount0 = 2 and phl7
                    // starting at 9, left elements 9, 8 and 7 are read and phl7 ends at 6.
                    double lv = Prim.ToDouble(lp7[phl7--]);
                    double rv = rp7[phr7--];
                    // ipfnR is set true before every comparison and cleared after each one inside
                    // the run loop, so it is false whenever a run ends.
                    state.ipfnR = true;
                    bool acc = Num.qctcomp(lv, rv, qct7) == 0;
                    int count0 = state.pcount0;
                    // A do-while runs its body at least once, so a pcount0 of 0 or below still
                    // reads two pairs, the same as pcount0 = 1.
                    do
                    {
                        lv = Prim.ToDouble(lp7[phl7--]);
                        rv = rp7[phr7--];
                        state.ipfnR = true;
                        bool cur = Num.qctcomp(lv, rv, qct7) == 0;
                        state.ipfnR = false;
                        // There is no early exit once acc turns true, so every run consumes the
                        // same number of left and right elements and the cursors stay aligned for
                        // the next run.
                        acc = cur | acc;
                    } while (--count0 > 0);
                    zpz[phz--] = acc;
                    // Polled once per result element. A true return exits before the write-back
                    // below, so the three px fields keep the values they had on entry.
                    if (a.DATTN()) return;
                    // The right cursor has already moved down by the run length; inc6 adds any
                    // further offset before the next run starts.
                    phr7 += inc6;
                }
                phl7 += zrestinc7;
                phr7 += pzrestinc7;
                phz += inczz;
            }
            // Stores the advanced cursors back into the shared state objects, which happens only
            // when every loop has completed.
            lfcs.px = phl7; rfcs.px = phr7; zfcs.px = phz;
        }

        /// <summary>
        /// Uses the same match test as ScexFn472. Here the right and result cursors move forward by
        /// their inc1 + 1 strides, while the left cursor still moves down one element per read.
        /// </summary>
        internal static void ScexFn473(ScexState state)
        {
            var a = state.Apl;
            double qct = a.QuadCT;
            var lfcs = state.lfcs; int li = lfcs.px;
            var rfcs = state.rfcs; int ri = rfcs.px;
            var zfcs = state.zfcs; int zi = zfcs.px;
            // With rfcs.inc1 = 3 the step is 4. A run starting at ri = 0 with pcount0 = 2 reads
            // right elements 0, 4 and 8 and leaves ri at 12. zstep spaces results zfcs.inc1 + 1
            // apart in the same way.
            int rstep = rfcs.inc1 + 1, zstep = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
            var lp = lfcs.b;
            var rp = rfcs.d;
            var zp = zfcs.b;
            for (int count2 = state.pcount2; count2 > 0; count2--)
            {
                for (int count1 = state.pcount1; count1 > 0; count1--)
                {
                    double lv = Prim.ToDouble(lp[li--]);
                    // The cursor is advanced right after each read, so at the end of a run it
                    // already points one stride past the last element used.
                    double rv = rp[ri]; ri += rstep;
                    state.ipfnR = true;
                    bool acc = Num.qctcomp(lv, rv, qct) == 0;
                    int count0 = state.pcount0;
                    do
                    {
                        lv = Prim.ToDouble(lp[li--]);
                        rv = rp[ri]; ri += rstep;
                        state.ipfnR = true;
                        bool cur = Num.qctcomp(lv, rv, qct) == 0;
                        state.ipfnR = false;
                        acc = cur | acc;
                    } while (--count0 > 0);
                    // Results are written forward by zstep, unlike the downward result cursor of
                    // ScexFn472.
                    zp[zi] = acc; zi += zstep;
                    if (a.DATTN()) return;
                    // rinc2 is added on top of the strides already taken during the run.
                    ri += rinc2;
                }
                li += linc3;
                ri += rinc3;
                zi += zinc2;
            }
            lfcs.px = li; rfcs.px = ri; zfcs.px = zi;
        }

        /// <summary>
        /// Sets each result element true when any left/right Boolean pair in its run differs, using
        /// XOR. The right cursor stays put during a run, so one right element is compared against
        /// every left element of that run.
        /// </summary>
        internal static void ScexFn474(ScexState state)
        {
            var a = state.Apl;
            var lfcs = state.lfcs; int li = lfcs.px;
            var rfcs = state.rfcs; int ri = rfcs.px;
            var zfcs = state.zfcs; int zi = zfcs.px;
            int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
            var lp = lfcs.b;
            var rp = rfcs.b;
            var zp = zfcs.b;
            for (int count2 = state.pcount2; count2 > 0; count2--)
            {
                for (int count1 = state.pcount1; count1 > 0; count1--)
                {
                    bool lv = lp[li--];
                    // ri is not changed here. With pcount0 = 2, left values true, true, false
                    // against a right value of true give XORs false, false, true, so acc ends
                    // true.
                    bool rv = rp[ri];
                    state.ipfnR = true;
                    bool acc = lv ^ rv;
                    int count0 = state.pcount0;
                    do
                    {
                        lv = lp[li--];
                        rv = rp[ri];
                        state.ipfnR = true;
                        bool cur = lv ^ rv;
                        state.ipfnR = false;
                        // Non-short-circuit OR, applied after the XOR is computed. Each pass
                        // therefore reads and compares a pair no matter what acc already holds.
                        acc = cur | acc;
                    } while (--count0 > 0);
                    zp[zi--] = acc;
                    if (a.DATTN()) return;
                    // This is the only per-element move of the right cursor; when rinc2 is 0 the
                    // next run compares against the same right element again.
                    ri += rinc2;
                }
                li += linc3;
                ri += rinc3;
                zi += zinc2;
            }
            lfcs.px = li; rfcs.px = ri; zfcs.px = zi;
        }

        /// <summary>
        /// Computes the same XOR-then-OR as ScexFn474, but the right cursor steps down in lockstep
        /// with the left. Each left element therefore meets its own right element.
        /// </summary>
        internal static void ScexFn475(ScexState state)
        {
            var a = state.Apl;
            var lfcs = state.lfcs; int li = lfcs.px;
            var rfcs = state.rfcs; int ri = rfcs.px;
            var zfcs = state.zfcs; int zi = zfcs.px;
            int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
            var lp = lfcs.b;
            var rp = rfcs.b;
            var zp = zfcs.b;
            for (int count2 = state.pcount2; count2 > 0; count2--)
            {
                for (int count1 = state.pcount1; count1 > 0; count1--)
                {
                    bool lv = lp[li--];
                    // With li starting at 5 and ri at 7, the pairs are (5,7), (4,6) and so on,
                    // keeping a constant offset through the run.
                    bool rv = rp[ri--];
                    state.ipfnR = true;
                    bool acc = lv ^ rv;
                    int count0 = state.pcount0;
                    do
                    {
                        lv = lp[li--];
                        rv = rp[ri--];
                        state.ipfnR = true;
                        bool cur = lv ^ rv;
                        state.ipfnR = false;
                        acc = cur | acc;
                    } while (--count0 > 0);
                    zp[zi--] = acc;
                    if (a.DATTN()) return;
                    // Added after the run's own downward movement, so the right cursor's net move
                    // per result is rinc2 minus the number of pairs read.
                    ri += rinc2;
                }
                li += linc3;
                ri += rinc3;
                zi += zinc2;
            }
            lfcs.px = li; rfcs.px = ri; zfcs.px = zi;
        }

        /// <summary>
        /// Computes the same XOR-then-OR as ScexFn474, with the right cursor striding forward by
        /// rfcs.inc1 + 1 and the result cursor by zfcs.inc1 + 1. The left cursor still moves down.
        /// </summary>
        internal static void ScexFn476(ScexState state)
        {
            var a = state.Apl;
            var lfcs = state.lfcs; int li = lfcs.px;
            var rfcs = state.rfcs; int ri = rfcs.px;
            var zfcs = state.zfcs; int zi = zfcs.px;
            // With inc1 = 0 the stride is 1, a plain forward scan. Larger values skip inc1
            // elements between reads.
            int rstep = rfcs.inc1 + 1, zstep = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
            var lp = lfcs.b;
            var rp = rfcs.b;
            var zp = zfcs.b;
            for (int count2 = state.pcount2; count2 > 0; count2--)
            {
                for (int count1 = state.pcount1; count1 > 0; count1--)
                {
                    bool lv = lp[li--];
                    bool rv = rp[ri]; ri += rstep;
                    state.ipfnR = true;
                    bool acc = lv ^ rv;
                    int count0 = state.pcount0;
                    do
                    {
                        lv = lp[li--];
                        rv = rp[ri]; ri += rstep;
                        state.ipfnR = true;
                        bool cur = lv ^ rv;
                        state.ipfnR = false;
                        acc = cur | acc;
                    } while (--count0 > 0);
                    // Forward result writes here, where ScexFn474 and ScexFn475 write downward.
                    zp[zi] = acc; zi += zstep;
                    if (a.DATTN()) return;
                    ri += rinc2;
                }
                li += linc3;
                ri += rinc3;
                zi += zinc2;
            }
            lfcs.px = li; rfcs.px = ri; zfcs.px = zi;
        }

        /// <summary>
        /// Converts each left Boolean with Prim.ToInt and compares it to an int right element with
        /// !=. The right cursor is held fixed for the whole run, as in ScexFn474.
        /// </summary>
        internal static void ScexFn477(ScexState state)
        {
            var a = state.Apl;
            var lfcs = state.lfcs; int li = lfcs.px;
            var rfcs = state.rfcs; int ri = rfcs.px;
            var zfcs = state.zfcs; int zi = zfcs.px;
            int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
            var lp = lfcs.b;
            var rp = rfcs.i;
            var zp = zfcs.b;
            for (int count2 = state.pcount2; count2 > 0; count2--)
            {
                for (int count1 = state.pcount1; count1 > 0; count1--)
                {
                    // The int comparison is exact; unlike the double variants, no QuadCT value
                    // takes part.
                    int lv = Prim.ToInt(lp[li--]);
                    int rv = rp[ri];
                    state.ipfnR = true;
                    bool acc = lv != rv;
                    int count0 = state.pcount0;
                    do
                    {
                        lv = Prim.ToInt(lp[li--]);
                        rv = rp[ri];
                        state.ipfnR = true;
                        bool cur = lv != rv;
                        state.ipfnR = false;
                        acc = cur | acc;
                    } while (--count0 > 0);
                    zp[zi--] = acc;
                    if (a.DATTN()) return;
                    // Moves the fixed right cursor to the element used by the next run.
                    ri += rinc2;
                }
                li += linc3;
                ri += rinc3;
                zi += zinc2;
            }
            lfcs.px = li; rfcs.px = ri; zfcs.px = zi;
        }

        /// <summary>
        /// Performs the int != test of ScexFn477 with the right cursor stepping down together with
        /// the left. Consecutive left and right elements are paired one to one.
        /// </summary>
        internal static void ScexFn478(ScexState state)
        {
            var a = state.Apl;
            var lfcs = state.lfcs; int li = lfcs.px;
            var rfcs = state.rfcs; int ri = rfcs.px;
            var zfcs = state.zfcs; int zi = zfcs.px;
            int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
            var lp = lfcs.b;
            var rp = rfcs.i;
            var zp = zfcs.b;
            for (int count2 = state.pcount2; count2 > 0; count2--)
            {
                for (int count1 = state.pcount1; count1 > 0; count1--)
                {
                    int lv = Prim.ToInt(lp[li--]);
                    // Both cursors drop by one per pair, so after a run of three pairs each is
                    // three lower.
                    int rv = rp[ri--];
                    state.ipfnR = true;
                    bool acc = lv != rv;
                    int count0 = state.pcount0;
                    do
                    {
                        lv = Prim.ToInt(lp[li--]);
                        rv = rp[ri--];
                        state.ipfnR = true;
                        bool cur = lv != rv;
                        state.ipfnR = false;
                        acc = cur | acc;
                    } while (--count0 > 0);
                    zp[zi--] = acc;
                    if (a.DATTN()) return;
                    ri += rinc2;
                }
                li += linc3;
                ri += rinc3;
                zi += zinc2;
            }
            lfcs.px = li; rfcs.px = ri; zfcs.px = zi;
        }

        /// <summary>
        /// Performs the int != test of ScexFn477 with the right cursor striding forward by
        /// rfcs.inc1 + 1. Results are written forward by zfcs.inc1 + 1.
        /// </summary>
        internal static void ScexFn479(ScexState state)
        {
            var a = state.Apl;
            var lfcs = state.lfcs; int li = lfcs.px;
            var rfcs = state.rfcs; int ri = rfcs.px;
            var zfcs = state.zfcs; int zi = zfcs.px;
            int rstep = rfcs.inc1 + 1, zstep = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
            var lp = lfcs.b;
            var rp = rfcs.i;
            var zp = zfcs.b;
            for (int count2 = state.pcount2; count2 > 0; count2--)
            {
                for (int count1 = state.pcount1; count1 > 0; count1--)
                {
                    int lv = Prim.ToInt(lp[li--]);
                    // The stride is applied after each read, so a run of n pairs moves ri by n
                    // times rstep before rinc2 is added.
                    int rv = rp[ri]; ri += rstep;
                    state.ipfnR = true;
                    bool acc = lv != rv;
                    int count0 = state.pcount0;
                    do
                    {
                        lv = Prim.ToInt(lp[li--]);
                        rv = rp[ri]; ri += rstep;
                        state.ipfnR = true;
                        bool cur = lv != rv;
                        state.ipfnR = false;
                        acc = cur | acc;
                    } while (--count0 > 0);
                    zp[zi] = acc; zi += zstep;
                    if (a.DATTN()) return;
                    ri += rinc2;
                }
                li += linc3;
                ri += rinc3;
                zi += zinc2;
            }
            lfcs.px = li; rfcs.px = ri; zfcs.px = zi;
        }

        /// <summary>
        /// Uses a double mismatch test: a pair counts when Num.qctcomp with a.QuadCT returns
        /// non-zero, the negation of ScexFn472's test. The right cursor is fixed during a run and
        /// the result cursor moves down.
        /// </summary>
        internal static void ScexFn480(ScexState state)
        {
            var a = state.Apl;
            double qct = a.QuadCT;
            var lfcs = state.lfcs; int li = lfcs.px;
            var rfcs = state.rfcs; int ri = rfcs.px;
            var zfcs = state.zfcs; int zi = zfcs.px;
            int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
            var lp = lfcs.b;
            var rp = rfcs.d;
            var zp = zfcs.b;
            for (int count2 = state.pcount2; count2 > 0; count2--)
            {
                for (int count1 = state.pcount1; count1 > 0; count1--)
                {
                    double lv = Prim.ToDouble(lp[li--]);
                    double rv = rp[ri];
                    state.ipfnR = true;
                    // A result is false only if every pair in the run gives zero from Num.qctcomp.
                    bool acc = Num.qctcomp(lv, rv, qct) != 0;
                    int count0 = state.pcount0;
                    do
                    {
                        lv = Prim.ToDouble(lp[li--]);
                        rv = rp[ri];
                        state.ipfnR = true;
                        bool cur = Num.qctcomp(lv, rv, qct) != 0;
                        state.ipfnR = false;
                        acc = cur | acc;
                    } while (--count0 > 0);
                    zp[zi--] = acc;
                    if (a.DATTN()) return;
                    // Only this jump moves the right cursor between runs, since reads inside the
                    // run leave ri unchanged.
                    ri += rinc2;
                }
                li += linc3;
                ri += rinc3;
                zi += zinc2;
            }
            lfcs.px = li; rfcs.px = ri; zfcs.px = zi;
        }

        /// <summary>
        /// Performs the non-zero qctcomp test of ScexFn480 with left, right and result cursors all
        /// stepping downward. This is the mismatch counterpart of ScexFn472.
        /// </summary>
        internal static void ScexFn481(ScexState state)
        {
            var a = state.Apl;
            double qct = a.QuadCT;
            var lfcs = state.lfcs; int li = lfcs.px;
            var rfcs = state.rfcs; int ri = rfcs.px;
            var zfcs = state.zfcs; int zi = zfcs.px;
            int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
            var lp = lfcs.b;
            var rp = rfcs.d;
            var zp = zfcs.b;
            for (int count2 = state.pcount2; count2 > 0; count2--)
            {
                for (int count1 = state.pcount1; count1 > 0; count1--)
                {
                    double lv = Prim.ToDouble(lp[li--]);
                    // The right index is post-decremented exactly as the left one is, so the two
                    // stay a fixed distance apart within a run.
                    double rv = rp[ri--];
                    state.ipfnR = true;
                    bool acc = Num.qctcomp(lv, rv, qct) != 0;
                    int count0 = state.pcount0;
                    do
                    {
                        lv = Prim.ToDouble(lp[li--]);
                        rv = rp[ri--];
                        state.ipfnR = true;
                        bool cur = Num.qctcomp(lv, rv, qct) != 0;
                        state.ipfnR = false;
                        acc = cur | acc;
                    } while (--count0 > 0);
                    zp[zi--] = acc;
                    if (a.DATTN()) return;
                    ri += rinc2;
                }
                li += linc3;
                ri += rinc3;
                zi += zinc2;
            }
            lfcs.px = li; rfcs.px = ri; zfcs.px = zi;
        }

        /// <summary>
        /// Performs the non-zero qctcomp test of ScexFn480 with forward strides of inc1 + 1 on the
        /// right and result cursors. This is the mismatch counterpart of ScexFn473.
        /// </summary>
        internal static void ScexFn482(ScexState state)
        {
            var a = state.Apl;
            double qct = a.QuadCT;
            var lfcs = state.lfcs; int li = lfcs.px;
            var rfcs = state.rfcs; int ri = rfcs.px;
            var zfcs = state.zfcs; int zi = zfcs.px;
            int rstep = rfcs.inc1 + 1, zstep = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
            var lp = lfcs.b;
            var rp = rfcs.d;
            var zp = zfcs.b;
            for (int count2 = state.pcount2; count2 > 0; count2--)
            {
                for (int count1 = state.pcount1; count1 > 0; count1--)
                {
                    double lv = Prim.ToDouble(lp[li--]);
                    double rv = rp[ri]; ri += rstep;
                    state.ipfnR = true;
                    bool acc = Num.qctcomp(lv, rv, qct) != 0;
                    int count0 = state.pcount0;
                    do
                    {
                        lv = Prim.ToDouble(lp[li--]);
                        rv = rp[ri]; ri += rstep;
                        state.ipfnR = true;
                        bool cur = Num.qctcomp(lv, rv, qct) != 0;
                        state.ipfnR = false;
                        acc = cur | acc;
                    } while (--count0 > 0);
                    // Result elements are spaced zfcs.inc1 + 1 apart going forward; zinc2 adds any
                    // further jump after each outer block.
                    zp[zi] = acc; zi += zstep;
                    if (a.DATTN()) return;
                    ri += rinc2;
                }
                li += linc3;
                ri += rinc3;
                zi += zinc2;
            }
            lfcs.px = li; rfcs.px = ri; zfcs.px = zi;
        }

        /// <summary>
        /// Tests each Boolean pair with !lv &amp; rv and ORs the results across the run. The right
        /// cursor is held fixed per run.
        /// </summary>
        internal static void ScexFn483(ScexState state)
        {
            var a = state.Apl;
            var lfcs = state.lfcs; int li = lfcs.px;
            var rfcs = state.rfcs; int ri = rfcs.px;
            var zfcs = state.zfcs; int zi = zfcs.px;
            int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
            var lp = lfcs.b;
            var rp = rfcs.b;
            var zp = zfcs.b;
            for (int count2 = state.pcount2; count2 > 0; count2--)
            {
                for (int count1 = state.pcount1; count1 > 0; count1--)
                {
                    bool lv = lp[li--];
                    bool rv = rp[ri];
                    state.ipfnR = true;
                    // Of the four Boolean combinations, only left false with right true yields
                    // true. A run is true when any left element is false while the fixed right
                    // element is true.
                    bool acc = !lv & rv;
                    int count0 = state.pcount0;
                    do
                    {
                        lv = lp[li--];
                        rv = rp[ri];
                        state.ipfnR = true;
                        bool cur = !lv & rv;
                        state.ipfnR = false;
                        acc = cur | acc;
                    } while (--count0 > 0);
                    zp[zi--] = acc;
                    if (a.DATTN()) return;
                    // Moves the fixed right cursor to the element the next run compares against.
                    ri += rinc2;
                }
                li += linc3;
                ri += rinc3;
                zi += zinc2;
            }
            lfcs.px = li; rfcs.px = ri; zfcs.px = zi;
        }

        /// <summary>
        /// Performs the !lv &amp; rv test of ScexFn483 with the right cursor stepping down
        /// alongside the left, pairing elements one to one.
        /// </summary>
        internal static void ScexFn484(ScexState state)
        {
            var a = state.Apl;
            var lfcs = state.lfcs; int li = lfcs.px;
            var rfcs = state.rfcs; int ri = rfcs.px;
            var zfcs = state.zfcs; int zi = zfcs.px;
            int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
            var lp = lfcs.b;
            var rp = rfcs.b;
            var zp = zfcs.b;
            for (int count2 = state.pcount2; count2 > 0; count2--)
            {
                for (int count1 = state.pcount1; count1 > 0; count1--)
                {
                    bool lv = lp[li--];
                    // Paired reads: if left is false at li and right is true at ri, this pass
                    // alone makes the result true.
                    bool rv = rp[ri--];
                    state.ipfnR = true;
                    bool acc = !lv & rv;
                    int count0 = state.pcount0;
                    do
                    {
                        lv = lp[li--];
                        rv = rp[ri--];
                        state.ipfnR = true;
                        bool cur = !lv & rv;
                        state.ipfnR = false;
                        acc = cur | acc;
                    } while (--count0 > 0);
                    zp[zi--] = acc;
                    if (a.DATTN()) return;
                    ri += rinc2;
                }
                li += linc3;
                ri += rinc3;
                zi += zinc2;
            }
            lfcs.px = li; rfcs.px = ri; zfcs.px = zi;
        }

        /// <summary>
        /// Performs the !lv &amp; rv test of ScexFn483 with the right cursor striding forward by
        /// rfcs.inc1 + 1. The result cursor strides forward by zfcs.inc1 + 1.
        /// </summary>
        internal static void ScexFn485(ScexState state)
        {
            var a = state.Apl;
            var lfcs = state.lfcs; int li = lfcs.px;
            var rfcs = state.rfcs; int ri = rfcs.px;
            var zfcs = state.zfcs; int zi = zfcs.px;
            int rstep = rfcs.inc1 + 1, zstep = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
            var lp = lfcs.b;
            var rp = rfcs.b;
            var zp = zfcs.b;
            for (int count2 = state.pcount2; count2 > 0; count2--)
            {
                for (int count1 = state.pcount1; count1 > 0; count1--)
                {
                    bool lv = lp[li--];
                    bool rv = rp[ri]; ri += rstep;
                    state.ipfnR = true;
                    bool acc = !lv & rv;
                    int count0 = state.pcount0;
                    do
                    {
                        lv = lp[li--];
                        rv = rp[ri]; ri += rstep;
                        state.ipfnR = true;
                        bool cur = !lv & rv;
                        state.ipfnR = false;
                        acc = cur | acc;
                    } while (--count0 > 0);
                    // Forward result write, matching the forward stride pattern of the right
                    // cursor.
                    zp[zi] = acc; zi += zstep;
                    if (a.DATTN()) return;
                    ri += rinc2;
                }
                li += linc3;
                ri += rinc3;
                zi += zinc2;
            }
            lfcs.px = li; rfcs.px = ri; zfcs.px = zi;
        }

        /// <summary>
        /// Converts each left Boolean with Prim.ToInt and compares it to an int right element with
        /// &lt;. The right cursor is fixed per run, as in ScexFn477.
        /// </summary>
        internal static void ScexFn486(ScexState state)
        {
            var a = state.Apl;
            var lfcs = state.lfcs; int li = lfcs.px;
            var rfcs = state.rfcs; int ri = rfcs.px;
            var zfcs = state.zfcs; int zi = zfcs.px;
            int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
            var lp = lfcs.b;
            var rp = rfcs.i;
            var zp = zfcs.b;
            for (int count2 = state.pcount2; count2 > 0; count2--)
            {
                for (int count1 = state.pcount1; count1 > 0; count1--)
                {
                    int lv = Prim.ToInt(lp[li--]);
                    int rv = rp[ri];
                    state.ipfnR = true;
                    // The comparison is exact integer less-than, so no tolerance value takes part.
                    // Any left value below the fixed right value makes the run's result true.
                    bool acc = lv < rv;
                    int count0 = state.pcount0;
                    do
                    {
                        lv = Prim.ToInt(lp[li--]);
                        rv = rp[ri];
                        state.ipfnR = true;
                        bool cur = lv < rv;
                        state.ipfnR = false;
                        acc = cur | acc;
                    } while (--count0 > 0);
                    zp[zi--] = acc;
                    if (a.DATTN()) return;
                    ri += rinc2;
                }
                li += linc3;
                ri += rinc3;
                zi += zinc2;
            }
            lfcs.px = li; rfcs.px = ri; zfcs.px = zi;
        }

        /// <summary>
        /// Performs the int &lt; test of ScexFn486 with the right cursor stepping down together
        /// with the left, one right element per left element.
        /// </summary>
        internal static void ScexFn487(ScexState state)
        {
            var a = state.Apl;
            var lfcs = state.lfcs; int li = lfcs.px;
            var rfcs = state.rfcs; int ri = rfcs.px;
            var zfcs = state.zfcs; int zi = zfcs.px;
            int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
            var lp = lfcs.b;
            var rp = rfcs.i;
            var zp = zfcs.b;
            for (int count2 = state.pcount2; count2 > 0; count2--)
            {
                for (int count1 = state.pcount1; count1 > 0; count1--)
                {
                    int lv = Prim.ToInt(lp[li--]);
                    // Both cursors are post-decremented, so the pair at li and ri is compared
                    // before either moves.
                    int rv = rp[ri--];
                    state.ipfnR = true;
                    bool acc = lv < rv;
                    int count0 = state.pcount0;
                    do
                    {
                        lv = Prim.ToInt(lp[li--]);
                        rv = rp[ri--];
                        state.ipfnR = true;
                        bool cur = lv < rv;
                        state.ipfnR = false;
                        acc = cur | acc;
                    } while (--count0 > 0);
                    zp[zi--] = acc;
                    if (a.DATTN()) return;
                    ri += rinc2;
                }
                li += linc3;
                ri += rinc3;
                zi += zinc2;
            }
            lfcs.px = li; rfcs.px = ri; zfcs.px = zi;
        }

        /// <summary>
        /// Performs the int &lt; test of ScexFn486 with forward strides of inc1 + 1 on the right
        /// and result cursors. The left cursor keeps moving down.
        /// </summary>
        internal static void ScexFn488(ScexState state)
        {
            var a = state.Apl;
            var lfcs = state.lfcs; int li = lfcs.px;
            var rfcs = state.rfcs; int ri = rfcs.px;
            var zfcs = state.zfcs; int zi = zfcs.px;
            int rstep = rfcs.inc1 + 1, zstep = zfcs.inc1 + 1;
            int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
            var lp = lfcs.b;
            var rp = rfcs.i;
            var zp = zfcs.b;
            for (int count2 = state.pcount2; count2 > 0; count2--)
            {
                for (int count1 = state.pcount1; count1 > 0; count1--)
                {
                    int lv = Prim.ToInt(lp[li--]);
                    int rv = rp[ri]; ri += rstep;
                    state.ipfnR = true;
                    bool acc = lv < rv;
                    int count0 = state.pcount0;
                    do
                    {
                        lv = Prim.ToInt(lp[li--]);
                        rv = rp[ri]; ri += rstep;
                        state.ipfnR = true;
                        bool cur = lv < rv;
                        state.ipfnR = false;
                        acc = cur | acc;
                    } while (--count0 > 0);
                    zp[zi] = acc; zi += zstep;
                    if (a.DATTN()) return;
                    // rinc2 is added after the run's strides, giving the right cursor's start
                    // position for the next result element.
                    ri += rinc2;
                }
                li += linc3;
                ri += rinc3;
                zi += zinc2;
            }
            // Written back only after every loop finishes; an early return on a.DATTN() skips this
            // line.
            lfcs.px = li; rfcs.px = ri; zfcs.px = zi;
        }
    }
}
