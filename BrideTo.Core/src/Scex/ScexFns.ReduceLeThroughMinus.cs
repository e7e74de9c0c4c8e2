/*
 * Pops operands from the typed arrays of state.lfcs and pushes results onto state.zfcs. The
 * kernels cover less-or-equal, greater, greater-or-equal, and, or, nand and nor reductions,
 * running sums, and a subtracting reduction, each over boolean, int or double data. Each kernel
 * copies the two px pointers into locals, moves them while reading and writing, and stores them
 * back only at the end. Reductions walk downward from lfcs.px and fold right to left, so each
 * lower element is the left operand of the accumulated result, and they push one value. Scans walk
 * upward and push one partial sum per element. The looping kernels take their counts from
 * state.pcount0.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;
using static BrideTo.Core.Prim;

namespace BrideTo.Scex
{
    public partial class ScexFns
    {
        // less or equal
        internal static void ScexFn2051(ScexState state)
        {
            // Pairwise less-or-equal on two booleans. The element at lfcs.px is the right operand
            // and the one below it is the left, and one result is pushed. For booleans, rd <= ld
            // fails only when the left is true and the right false, which is exactly what !rd | ld
            // computes.
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            BoolArray ilstd = lfcs.b;
            BoolArray izstd = zfcs.b;
            bool rd = ilstd[ilpx];
            ilpx--;
            // The first value read moves into ld so that rd can take the next one down; from here
            // on ld is the right operand.
            bool ld = rd;
            rd = ilstd[ilpx];
            ilpx--;
            bool z = !rd | ld;
            izstd[izpx] = z;
            izpx++;
            // lfcs.px ends two below its start, under both consumed operands, and zfcs.px points
            // past the pushed result, so a following kernel carries on from there.
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Right-to-left &lt;= reduction of booleans: the accumulator starts at the top element and
        /// each lower element rd gives ld = rd &lt;= ld. Example, bottom to top 1 1 0: ld=0; rd=1
        /// gives !1|0=0; rd=1 gives 0, so false is pushed.
        /// </summary>
        internal static void ScexFn2052(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            BoolArray ilstd = lfcs.b;
            BoolArray izstd = zfcs.b;
            bool rd;
            bool ld;
            bool z;
            // Here pcount0 counts loop passes, not elements. The do-while runs pcount0 times when
            // it is at least 1, and once when it is 0 or less, so at least two elements are
            // popped.
            int rcount = state.pcount0;
            rd = ilstd[ilpx];
            ilpx--;
            ld = rd;
            do
            {
                rd = ilstd[ilpx];
                ilpx--;
                ld = !rd | ld;
            } while ((rcount = rcount - 1) > 0);
            z = ld;
            izstd[izpx] = z;
            izpx++;
            // lfcs.px now sits just below the lowest element read, max(pcount0,1)+1 slots under
            // where it started.
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Same pairwise &lt;= but on int operands from lfcs.i. The result still goes to zfcs.b, so
        /// input and output use different typed arrays while each frame keeps a single px.
        /// </summary>
        internal static void ScexFn2053(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            int[] ilstd = lfcs.i;
            BoolArray izstd = zfcs.b;
            int rd = ilstd[ilpx];
            ilpx--;
            int ld = rd;
            rd = ilstd[ilpx];
            ilpx--;
            bool z = rd <= ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Int reduction where only the first step compares two original elements. Every later step
        /// compares the next lower element with the previous boolean result passed through
        /// Prim.ToInt, and the last comparison is what gets pushed.
        /// </summary>
        internal static void ScexFn2054(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            int[] ilstd = lfcs.i;
            BoolArray izstd = zfcs.b;
            int rd;
            int ld;
            bool z;
            int rcount = state.pcount0;
            rd = ilstd[ilpx];
            ilpx--;
            ld = rd;
            do
            {
                rd = ilstd[ilpx];
                ilpx--;
                // z is assigned on each pass and the do-while runs at least once, so z is defined
                // when it is stored after the loop.
                z = rd <= ld;
                ld = Prim.ToInt(z);
            } while ((rcount = rcount - 1) > 0);
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Double operands are compared through Num.qctcomp with QuadCT read from state.Apl. Its
        /// result is tested against zero, so &lt;= 0 means less-or-equal under that comparison.
        /// </summary>
        internal static void ScexFn2055(ScexState state)
        {
            // QuadCT is read once per call, before any element is touched, and the same value
            // serves every comparison.
            Apl gs = state.Apl;
            double qct = gs.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            double[] ilstd = lfcs.d;
            BoolArray izstd = zfcs.b;
            double rd = ilstd[ilpx];
            ilpx--;
            double ld = rd;
            rd = ilstd[ilpx];
            ilpx--;
            bool z = Num.qctcomp(rd, ld, qct) <= 0;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        internal static void ScexFn2056(ScexState state)
        {
            Apl gs = state.Apl;
            double qct = gs.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            double[] ilstd = lfcs.d;
            BoolArray izstd = zfcs.b;
            double rd;
            double ld;
            bool z;
            int rcount = state.pcount0;
            rd = ilstd[ilpx];
            ilpx--;
            ld = rd;
            do
            {
                rd = ilstd[ilpx];
                ilpx--;
                z = Num.qctcomp(rd, ld, qct) <= 0;
                ld = Prim.ToDouble(z);
            } while ((rcount = rcount - 1) > 0);
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        //greater than
        internal static void ScexFn2057(ScexState state)
        {
            // Pairwise greater-than on booleans. rd > ld only when the left is true and the right
            // false, hence rd & !ld; left 1 with right 0 gives true, and left 1 with right 1 gives
            // false.
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            BoolArray ilstd = lfcs.b;
            BoolArray izstd = zfcs.b;
            bool rd = ilstd[ilpx];
            ilpx--;
            bool ld = rd;
            rd = ilstd[ilpx];
            ilpx--;
            bool z = rd & !(ld);
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Right-to-left &gt; reduction of booleans. Example, bottom to top 1 1 0: ld=0; rd=1 gives
        /// 1&amp;!0=1; rd=1 gives 1&amp;!1=0, so false is pushed.
        /// </summary>
        internal static void ScexFn2058(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            BoolArray ilstd = lfcs.b;
            BoolArray izstd = zfcs.b;
            bool rd;
            bool ld;
            bool z;
            // The same count rule as the other do-while reductions applies: max(pcount0,1) passes,
            // one element each after the top.
            int rcount = state.pcount0;
            rd = ilstd[ilpx];
            ilpx--;
            ld = rd;
            do
            {
                rd = ilstd[ilpx];
                ilpx--;
                ld = rd & !(ld);
            } while ((rcount = rcount - 1) > 0);
            z = ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Pairwise int greater-than read from lfcs.i. The top element is the right operand, and
        /// the boolean result is pushed onto zfcs.b.
        /// </summary>
        internal static void ScexFn2059(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            int[] ilstd = lfcs.i;
            BoolArray izstd = zfcs.b;
            int rd = ilstd[ilpx];
            ilpx--;
            int ld = rd;
            rd = ilstd[ilpx];
            ilpx--;
            bool z = rd > ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Int &gt; reduction: after the first step each lower element is compared with Prim.ToInt
        /// of the previous boolean, not with the original top value.
        /// </summary>
        internal static void ScexFn2060(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            int[] ilstd = lfcs.i;
            BoolArray izstd = zfcs.b;
            int rd;
            int ld;
            bool z;
            int rcount = state.pcount0;
            rd = ilstd[ilpx];
            ilpx--;
            ld = rd;
            do
            {
                rd = ilstd[ilpx];
                ilpx--;
                z = rd > ld;
                ld = Prim.ToInt(z);
            } while ((rcount = rcount - 1) > 0);
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Double greater-than through Num.qctcomp with QuadCT; a result above zero counts as
        /// greater.
        /// </summary>
        internal static void ScexFn2061(ScexState state)
        {
            Apl gs = state.Apl;
            double qct = gs.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            double[] ilstd = lfcs.d;
            BoolArray izstd = zfcs.b;
            double rd = ilstd[ilpx];
            ilpx--;
            double ld = rd;
            rd = ilstd[ilpx];
            ilpx--;
            bool z = Num.qctcomp(rd, ld, qct) > 0;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        internal static void ScexFn2062(ScexState state)
        {
            Apl gs = state.Apl;
            double qct = gs.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            double[] ilstd = lfcs.d;
            BoolArray izstd = zfcs.b;
            double rd;
            double ld;
            bool z;
            int rcount = state.pcount0;
            rd = ilstd[ilpx];
            ilpx--;
            ld = rd;
            do
            {
                rd = ilstd[ilpx];
                ilpx--;
                z = Num.qctcomp(rd, ld, qct) > 0;
                ld = Prim.ToDouble(z);
            } while ((rcount = rcount - 1) > 0);
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        //ge
        internal static void ScexFn2063(ScexState state)
        {
            // Pairwise greater-or-equal on booleans. rd >= ld fails only for left false and right
            // true, so rd | !ld; left 0 with right 1 gives false.
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            BoolArray ilstd = lfcs.b;
            BoolArray izstd = zfcs.b;
            bool rd = ilstd[ilpx];
            ilpx--;
            bool ld = rd;
            rd = ilstd[ilpx];
            ilpx--;
            bool z = rd | (!ld);
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Right-to-left &gt;= reduction of booleans. Example, bottom to top 0 1 1: ld=1; rd=1
        /// gives 1|!1=1; rd=0 gives 0|!1=0, so false is pushed.
        /// </summary>
        internal static void ScexFn2064(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            BoolArray ilstd = lfcs.b;
            BoolArray izstd = zfcs.b;
            bool rd;
            bool ld;
            bool z;
            int rcount = state.pcount0;
            rd = ilstd[ilpx];
            ilpx--;
            ld = rd;
            do
            {
                rd = ilstd[ilpx];
                ilpx--;
                ld = rd | (!ld);
            } while ((rcount = rcount - 1) > 0);
            z = ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        //ge
        internal static void ScexFn2065(ScexState state)
        {
            // Pairwise int >= from lfcs.i, pushing one boolean onto zfcs.b.
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            int[] ilstd = lfcs.i;
            BoolArray izstd = zfcs.b;
            int rd = ilstd[ilpx];
            ilpx--;
            int ld = rd;
            rd = ilstd[ilpx];
            ilpx--;
            bool z = rd >= ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Int &gt;= reduction that compares each lower element against Prim.ToInt of the previous
        /// result; the last z is pushed.
        /// </summary>
        internal static void ScexFn2066(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            int[] ilstd = lfcs.i;
            BoolArray izstd = zfcs.b;
            int rd;
            int ld;
            bool z;
            int rcount = state.pcount0;
            rd = ilstd[ilpx];
            ilpx--;
            ld = rd;
            do
            {
                rd = ilstd[ilpx];
                ilpx--;
                z = rd >= ld;
                ld = Prim.ToInt(z);
            } while ((rcount = rcount - 1) > 0);
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Double &gt;= via Num.qctcomp with QuadCT; a result at or above zero gives true.
        /// </summary>
        internal static void ScexFn2067(ScexState state)
        {
            Apl gs = state.Apl;
            double qct = gs.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            double[] ilstd = lfcs.d;
            BoolArray izstd = zfcs.b;
            double rd = ilstd[ilpx];
            ilpx--;
            double ld = rd;
            rd = ilstd[ilpx];
            ilpx--;
            bool z = Num.qctcomp(rd, ld, qct) >= 0;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        internal static void ScexFn2068(ScexState state)
        {
            Apl gs = state.Apl;
            double qct = gs.QuadCT;
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            double[] ilstd = lfcs.d;
            BoolArray izstd = zfcs.b;
            double rd;
            double ld;
            bool z;
            int rcount = state.pcount0;
            rd = ilstd[ilpx];
            ilpx--;
            ld = rd;
            do
            {
                rd = ilstd[ilpx];
                ilpx--;
                z = Num.qctcomp(rd, ld, qct) >= 0;
                ld = Prim.ToDouble(z);
            } while ((rcount = rcount - 1) > 0);
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        //and for booleans
        internal static void ScexFn2069(ScexState state)
        {
            // The operands come from the int array, and each is passed through Prim.ToBool as it
            // is read, so & combines two converted booleans and a boolean is pushed.
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            int[] ilstd = lfcs.i;
            BoolArray izstd = zfcs.b;
            bool rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            bool ld = rb;
            rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            bool z = rb & ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// And-reduction of at least two int elements. &amp; is not short-circuiting and the loop
        /// has no early exit, so each element is read and converted, and lfcs.px moves past all of
        /// them even after the accumulator turns false.
        /// </summary>
        internal static void ScexFn2070(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            int[] ilstd = lfcs.i;
            BoolArray izstd = zfcs.b;
            bool rb;
            bool ld;
            bool z;
            int rcount = state.pcount0;
            rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            ld = rb;
            do
            {
                rb = Prim.ToBool(ilstd[ilpx]);
                ilpx--;
                ld = rb & ld;
            } while ((rcount = rcount - 1) > 0);
            z = ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Same pairwise and, but the operands are read from lfcs.d and each double is passed
        /// through Prim.ToBool.
        /// </summary>
        internal static void ScexFn2071(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            double[] ilstd = lfcs.d;
            BoolArray izstd = zfcs.b;
            bool rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            bool ld = rb;
            rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            bool z = rb & ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// And-reduction over doubles; like the int form it reads and converts each element
        /// regardless of the running value.
        /// </summary>
        internal static void ScexFn2072(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            double[] ilstd = lfcs.d;
            BoolArray izstd = zfcs.b;
            bool rb;
            bool ld;
            bool z;
            int rcount = state.pcount0;
            rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            ld = rb;
            do
            {
                rb = Prim.ToBool(ilstd[ilpx]);
                ilpx--;
                ld = rb & ld;
            } while ((rcount = rcount - 1) > 0);
            z = ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        //or
        internal static void ScexFn2073(ScexState state)
        {
            // Pairwise or on int operands, each converted through Prim.ToBool before combining.
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            int[] ilstd = lfcs.i;
            BoolArray izstd = zfcs.b;
            bool rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            bool ld = rb;
            rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            bool z = rb | ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Or-reduction over ints; | does not stop at the first true, so the pointer still advances
        /// over every remaining element.
        /// </summary>
        internal static void ScexFn2074(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            int[] ilstd = lfcs.i;
            BoolArray izstd = zfcs.b;
            bool rb;
            bool ld;
            bool z;
            int rcount = state.pcount0;
            rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            ld = rb;
            do
            {
                rb = Prim.ToBool(ilstd[ilpx]);
                ilpx--;
                ld = rb | ld;
            } while ((rcount = rcount - 1) > 0);
            z = ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Pairwise or on doubles, each converted through Prim.ToBool.
        /// </summary>
        internal static void ScexFn2075(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            double[] ilstd = lfcs.d;
            BoolArray izstd = zfcs.b;
            bool rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            bool ld = rb;
            rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            bool z = rb | ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Or-reduction over doubles, with the same full traversal as the int form.
        /// </summary>
        internal static void ScexFn2076(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            double[] ilstd = lfcs.d;
            BoolArray izstd = zfcs.b;
            bool rb;
            bool ld;
            bool z;
            int rcount = state.pcount0;
            rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            ld = rb;
            do
            {
                rb = Prim.ToBool(ilstd[ilpx]);
                ilpx--;
                ld = rb | ld;
            } while ((rcount = rcount - 1) > 0);
            z = ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        //nand
        internal static void ScexFn2077(ScexState state)
        {
            // Pairwise nand on booleans: the result is true unless both operands are true.
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            BoolArray ilstd = lfcs.b;
            BoolArray izstd = zfcs.b;
            bool rd = ilstd[ilpx];
            ilpx--;
            bool ld = rd;
            rd = ilstd[ilpx];
            ilpx--;
            bool z = !(rd & ld);
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Nand is not associative, so the right-to-left order matters. Bottom to top 0 1 1 gives
        /// ld=1, then !(1&amp;1)=0, then !(0&amp;0)=1, so true is pushed; grouping the lower two
        /// first would give false.
        /// </summary>
        internal static void ScexFn2078(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            BoolArray ilstd = lfcs.b;
            BoolArray izstd = zfcs.b;
            bool rd;
            bool ld;
            bool z;
            int rcount = state.pcount0;
            rd = ilstd[ilpx];
            ilpx--;
            ld = rd;
            do
            {
                rd = ilstd[ilpx];
                ilpx--;
                ld = !(rd & ld);
            } while ((rcount = rcount - 1) > 0);
            z = ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        //nand for booleans
        internal static void ScexFn2079(ScexState state)
        {
            // Pairwise nand on int operands, each turned into a boolean by Prim.ToBool first.
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            int[] ilstd = lfcs.i;
            BoolArray izstd = zfcs.b;
            bool rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            bool ld = rb;
            rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            bool z = !(rb & ld);
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Nand reduction over converted ints, folded right to left like the boolean form.
        /// </summary>
        internal static void ScexFn2080(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            int[] ilstd = lfcs.i;
            BoolArray izstd = zfcs.b;
            bool rb;
            bool ld;
            bool z;
            int rcount = state.pcount0;
            rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            ld = rb;
            do
            {
                rb = Prim.ToBool(ilstd[ilpx]);
                ilpx--;
                ld = !(rb & ld);
            } while ((rcount = rcount - 1) > 0);
            z = ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Pairwise nand on double operands converted through Prim.ToBool.
        /// </summary>
        internal static void ScexFn2081(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            double[] ilstd = lfcs.d;
            BoolArray izstd = zfcs.b;
            bool rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            bool ld = rb;
            rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            bool z = !(rb & ld);
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Nand reduction over converted doubles, in the same right-to-left order.
        /// </summary>
        internal static void ScexFn2082(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            double[] ilstd = lfcs.d;
            BoolArray izstd = zfcs.b;
            bool rb;
            bool ld;
            bool z;
            int rcount = state.pcount0;
            rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            ld = rb;
            do
            {
                rb = Prim.ToBool(ilstd[ilpx]);
                ilpx--;
                ld = !(rb & ld);
            } while ((rcount = rcount - 1) > 0);
            z = ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        //nor
        internal static void ScexFn2083(ScexState state)
        {
            // Pairwise nor on booleans: true only when both operands are false.
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            BoolArray ilstd = lfcs.b;
            BoolArray izstd = zfcs.b;
            bool rd = ilstd[ilpx];
            ilpx--;
            bool ld = rd;
            rd = ilstd[ilpx];
            ilpx--;
            bool z = !(rd | ld);
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Right-to-left nor reduction. Example, bottom to top 0 0 0: ld=0; !(0|0)=1; !(0|1)=0, so
        /// false is pushed even though all inputs are false.
        /// </summary>
        internal static void ScexFn2084(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            BoolArray ilstd = lfcs.b;
            BoolArray izstd = zfcs.b;
            bool rd;
            bool ld;
            bool z;
            int rcount = state.pcount0;
            rd = ilstd[ilpx];
            ilpx--;
            ld = rd;
            do
            {
                rd = ilstd[ilpx];
                ilpx--;
                ld = !(rd | ld);
            } while ((rcount = rcount - 1) > 0);
            z = ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        //nor for booleans
        internal static void ScexFn2085(ScexState state)
        {
            // Pairwise nor on int operands after Prim.ToBool conversion.
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            int[] ilstd = lfcs.i;
            BoolArray izstd = zfcs.b;
            bool rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            bool ld = rb;
            rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            bool z = !(rb | ld);
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Nor reduction over converted ints; the accumulator flips meaning at each step, so the
        /// element count affects the result.
        /// </summary>
        internal static void ScexFn2086(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            int[] ilstd = lfcs.i;
            BoolArray izstd = zfcs.b;
            bool rb;
            bool ld;
            bool z;
            int rcount = state.pcount0;
            rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            ld = rb;
            do
            {
                rb = Prim.ToBool(ilstd[ilpx]);
                ilpx--;
                ld = !(rb | ld);
            } while ((rcount = rcount - 1) > 0);
            z = ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Pairwise nor on double operands after Prim.ToBool conversion.
        /// </summary>
        internal static void ScexFn2087(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            double[] ilstd = lfcs.d;
            BoolArray izstd = zfcs.b;
            bool rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            bool ld = rb;
            rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            bool z = !(rb | ld);
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Nor reduction over converted doubles, folded right to left.
        /// </summary>
        internal static void ScexFn2088(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            double[] ilstd = lfcs.d;
            BoolArray izstd = zfcs.b;
            bool rb;
            bool ld;
            bool z;
            int rcount = state.pcount0;
            rb = Prim.ToBool(ilstd[ilpx]);
            ilpx--;
            ld = rb;
            do
            {
                rb = Prim.ToBool(ilstd[ilpx]);
                ilpx--;
                ld = !(rb | ld);
            } while ((rcount = rcount - 1) > 0);
            z = ld;
            izstd[izpx] = z;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        //add scan
        internal static void ScexFn2089(ScexState state)
        {
            // Plus scan from booleans to ints. Unlike the reductions, it reads upward from
            // lfcs.px, which marks the first element, and pushes each running total. Example, 1 0
            // 1 1 with pcount0=4 pushes 1 1 2 3.
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            BoolArray ilstd = lfcs.b;
            int[] izstd = zfcs.i;
            int rd;
            int ld;
            int d;
            // Here pcount0 is the element count. The first element is always read and written, and
            // the pre-decrementing loop then runs pcount0-1 times, so with pcount0 of 1 or less
            // one value is copied through.
            int rcount = state.pcount0;
            rd = Prim.ToInt(ilstd[ilpx]);
            ilpx++;
            ld = rd;
            izstd[izpx] = ld;
            izpx++;
            for (; (rcount = rcount - 1) > 0;)
            {
                rd = Prim.ToInt(ilstd[ilpx]);
                ilpx++;
                // checked makes an int overflow throw OverflowException. Because the px write-back
                // comes after the loop, a throw leaves both pointers at their entry values while
                // sums already stored in zfcs.i stay there.
                d = checked(rd + ld);
                ld = d;
                izstd[izpx] = ld;
                izpx++;
            }
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Boolean-to-double plus scan. Each partial sum passes through Num.Check before it is
        /// stored and carried forward.
        /// </summary>
        internal static void ScexFn2090(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            BoolArray ilstd = lfcs.b;
            double[] izstd = zfcs.d;
            double rd;
            double ld;
            double d;
            int rcount = state.pcount0;
            rd = Prim.ToDouble(ilstd[ilpx]);
            ilpx++;
            ld = rd;
            izstd[izpx] = ld;
            izpx++;
            for (; (rcount = rcount - 1) > 0;)
            {
                rd = Prim.ToDouble(ilstd[ilpx]);
                ilpx++;
                d = Num.Check(rd + ld);
                ld = d;
                izstd[izpx] = ld;
                izpx++;
            }
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Int plus scan with checked addition; for example 2147483647 followed by 1 throws on the
        /// second element.
        /// </summary>
        internal static void ScexFn2091(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            int[] ilstd = lfcs.i;
            int[] izstd = zfcs.i;
            int rd;
            int ld;
            int d;
            int rcount = state.pcount0;
            rd = ilstd[ilpx];
            ilpx++;
            ld = rd;
            izstd[izpx] = ld;
            izpx++;
            for (; (rcount = rcount - 1) > 0;)
            {
                rd = ilstd[ilpx];
                ilpx++;
                d = checked(rd + ld);
                ld = d;
                izstd[izpx] = ld;
                izpx++;
            }
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        internal static void ScexFn2092(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            int[] ilstd = lfcs.i;
            double[] izstd = zfcs.d;
            double rd;
            double ld;
            double d;
            int rcount = state.pcount0;
            rd = Prim.ToDouble(ilstd[ilpx]);
            ilpx++;
            ld = rd;
            izstd[izpx] = ld;
            izpx++;
            for (; (rcount = rcount - 1) > 0;)
            {
                rd = Prim.ToDouble(ilstd[ilpx]);
                ilpx++;
                d = Num.Check(rd + ld);
                ld = d;
                izstd[izpx] = ld;
                izpx++;
            }
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Double plus scan. It reads and writes in the same upward order, one output per input,
        /// with each sum passed through Num.Check.
        /// </summary>
        internal static void ScexFn2093(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            double[] ilstd = lfcs.d;
            double[] izstd = zfcs.d;
            double rd;
            double ld;
            double d;
            int rcount = state.pcount0;
            rd = ilstd[ilpx];
            ilpx++;
            ld = rd;
            izstd[izpx] = ld;
            izpx++;
            for (; (rcount = rcount - 1) > 0;)
            {
                rd = ilstd[ilpx];
                ilpx++;
                d = Num.Check(rd + ld);
                ld = d;
                izstd[izpx] = ld;
                izpx++;
            }
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        //subtract
        internal static void ScexFn2094(ScexState state)
        {
            // Minus reduction from booleans to an int. It reads downward like the comparison
            // reductions, and ld = rd - ld folds right to left into an alternating sum: bottom to
            // top 1 1 0 gives ld=0, then 1-0=1, then 1-1=0.
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            BoolArray ilstd = lfcs.b;
            int[] izstd = zfcs.i;
            int rd;
            int ld;
            int d;
            // Unlike the do-while reductions, pcount0 is the element count here. The loop runs
            // pcount0-1 times, and with pcount0 of 1 or less only the top element is read and
            // pushed unchanged.
            int rcount = state.pcount0;
            rd = Prim.ToInt(ilstd[ilpx]);
            ilpx--;
            ld = rd;
            for (; (rcount = rcount - 1) > 0;)
            {
                rd = Prim.ToInt(ilstd[ilpx]);
                ilpx--;
                d = checked(rd - ld);
                ld = d;
            }
            izstd[izpx] = ld;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Boolean minus reduction into a double result; each difference passes through Num.Check.
        /// </summary>
        internal static void ScexFn2095(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            BoolArray ilstd = lfcs.b;
            double[] izstd = zfcs.d;
            double rd;
            double ld;
            double d;
            int rcount = state.pcount0;
            rd = Prim.ToDouble(ilstd[ilpx]);
            ilpx--;
            ld = rd;
            for (; (rcount = rcount - 1) > 0;)
            {
                rd = Prim.ToDouble(ilstd[ilpx]);
                ilpx--;
                d = Num.Check(rd - ld);
                ld = d;
            }
            izstd[izpx] = ld;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        /// <summary>
        /// Int minus reduction. Example, bottom to top 10 4 3: ld=3; 4-3=1; 10-1=9, which is
        /// 10-(4-3).
        /// </summary>
        internal static void ScexFn2096(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            int[] ilstd = lfcs.i;
            int[] izstd = zfcs.i;
            int rd;
            int ld;
            int d;
            int rcount = state.pcount0;
            rd = ilstd[ilpx];
            ilpx--;
            ld = rd;
            for (; (rcount = rcount - 1) > 0;)
            {
                rd = ilstd[ilpx];
                ilpx--;
                // If the checked subtraction overflows, for instance -2147483648 minus 1, it
                // throws before either px is written back.
                d = checked(rd - ld);
                ld = d;
            }
            izstd[izpx] = ld;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }

        internal static void ScexFn2097(ScexState state)
        {
            ScexFcs lfcs = state.lfcs;
            ScexFcs zfcs = state.zfcs;
            int ilpx = lfcs.px;
            int izpx = zfcs.px;
            int[] ilstd = lfcs.i;
            double[] izstd = zfcs.d;
            double rd;
            double ld;
            double d;
            int rcount = state.pcount0;
            rd = Prim.ToDouble(ilstd[ilpx]);
            ilpx--;
            ld = rd;
            for (; (rcount = rcount - 1) > 0;)
            {
                rd = Prim.ToDouble(ilstd[ilpx]);
                ilpx--;
                d = Num.Check(rd - ld);
                ld = d;
            }
            izstd[izpx] = ld;
            izpx++;
            lfcs.px = ilpx;
            zfcs.px = izpx;
        }
    }
}
