/*
 * Multiplies double left values by double, integer or boolean right values, and compares booleans
 * for equality, across three array cursors held in a ScexState. Each method copies the cursors'
 * positions and steps into locals. It then runs pcount2 outer passes of pcount1 results each, and
 * the reducing variants also fold further terms per result by maximum or by logical and. The
 * cursors carry all state between calls: each px is written back when the loops finish, an
 * attention poll can return before that write-back, and ipfnR is written through a ref into the
 * state.
 */
namespace BrideTo.Scex
{
    using BrideTo.Core;
    using BrideTo.Core.Scex;
    using BrideTo.Data;

    /// <content>
    /// Scex callback implementations for elementwise multiply and equality variants,
    /// some folded with a running maximum or logical and.
    /// </content>
    public partial class ScexFns
    {
        /// <summary>
        /// Multiplies each left double by a right integer converted to double and stores each
        /// checked product. The left cursor walks backwards one slot per result, while the right
        /// and result cursors step forward by their own increments.
        /// </summary>
        internal static void ScexFn252(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            // Positions are copied into locals so the loops can step them cheaply. They reach the
            // cursors again only through the write-back at the end.
            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            // The inner step is inc1 plus one, so an inc1 of 0 moves to the very next slot. In
            // this method linc1 only moves rp.
            int linc1 = rfcs.inc1 +1;
            int zinc1 = zfcs.inc1 +1;
            // linc2 is added to rp after each result, and linc3, rinc3 and zinc2 apply once per
            // outer pass. With inc1 = 0 and inc2 = 2 the right position advances 1 + 2 = 3 per
            // result.
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            double[] lhsDoubles = lfcs.d;
            int[]    rhsNums    = rfcs.i;
            double[]  resDoubles  = zfcs.d;

            // This is a ref local, so each assignment lands in state.ipfnR at once and stays there
            // even when the method returns early.
            ref bool ipfnR = ref state.ipfnR;

            // The guard skips all work when pcount2 is zero or negative, and the do-while then
            // counts it down. A non-positive pcount1 skips only the inner results; each outer pass
            // still applies its steps.
            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                // Post-decrement reads the current left slot and then moves one back, so left
                // values are taken from descending positions.
                var lhsD = lhsDoubles[lp--];
                var rhsD = Prim.ToDouble(rhsNums[rp]);
                rp += linc1; ipfnR=true;
                // Num.Check receives the raw product, and the value it returns is the one that is
                // stored.
                double temp = Num.Check(lhsD * rhsD);
                resDoubles[zp] = temp; zp += zinc1;
                // Attention is polled after every stored result. Returning here skips the
                // write-back below, so the cursors keep the positions they had on entry, while
                // results already stored stay in the shared double array.
                if( Apl.DATTN() ) return;
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            // The write-back leaves each cursor at the position where the walk stopped, for
            // whatever uses the cursors next.
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }

        // max reduction of Mul(num × int), left held, right stepping by inc1
        internal static void ScexFn253(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            int linc1 = rfcs.inc1 +1;
            int zinc1 = zfcs.inc1 +1;
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            double[] lhsDoubles = lfcs.d;
            int[]    rhsNums    = rfcs.i;
            double[]  resDoubles  = zfcs.d;

            ref bool ipfnR = ref state.ipfnR;

            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                // lp is read but is not moved here or in the fold, so one left value multiplies a
                // whole run of right values. lp moves only by linc3 between outer passes.
                var lhsD = lhsDoubles[lp];
                var rhsD = Prim.ToDouble(rhsNums[rp]);
                rp += linc1; ipfnR=true;
                // The first product seeds the running maximum before the fold loop starts.
                var temp = Num.Check(lhsD * rhsD);
                // This do-while has no guard, so its body runs once even when pcount0 is zero or
                // less. For pcount0 = 2 each result combines three products.
                int d2 = state.pcount0;
                do {
                    double ld=temp;
                    lhsD = lhsDoubles[lp];
                    rhsD = Prim.ToDouble(rhsNums[rp]);
                    rp += linc1; ipfnR=true;
                    var rd = Num.Check(lhsD * rhsD);
                    // ipfnR is raised before each product and cleared once that product is
                    // checked, so it reads false after a fold. The non-reducing methods leave it
                    // true.
                    ipfnR=false;
                    // Ties keep the earlier value. For example, products 3, 7, 5 give 3, then 7
                    // because 7 > 3, then still 7 because 5 > 7 fails.
                    temp = rd>ld?rd:ld;
                } while( --d2 > 0 );
                resDoubles[zp] = temp; zp += zinc1;
                if( Apl.DATTN() ) return;
                // During the fold rp took pcount0 + 1 steps of linc1, and linc2 then moves it on.
                // With inc1 = 0, inc2 = 0 and pcount0 = 2, that is 3 slots per result.
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }

        // Mul(num-- × num--)
        internal static void ScexFn254(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            double[] lhsDoubles = lfcs.d;
            double[] rhsDoubles = rfcs.d;
            double[]  resDoubles  = zfcs.d;

            ref bool ipfnR = ref state.ipfnR;

            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                // All three positions post-decrement, so left, right and result walk backwards
                // together, one slot per result.
                var lhsD = lhsDoubles[lp--];
                var rhsD = rhsDoubles[rp--];
                ipfnR=true;
                double temp = Num.Check(lhsD * rhsD);
                resDoubles[zp--] = temp;
                if( Apl.DATTN() ) return;
                // The right position moves linc2 - 1 per result. With inc2 = 0 it walks back
                // beside the left; with inc2 = 1 it returns to the same slot, so one right value
                // is reused for every result of the pass.
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }

        // max reduction of Mul(num × num--), left held
        internal static void ScexFn255(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            double[] lhsDoubles = lfcs.d;
            double[] rhsDoubles = rfcs.d;
            double[]  resDoubles  = zfcs.d;

            ref bool ipfnR = ref state.ipfnR;

            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                // The left value is held at lp while the right and result walk backwards. For a
                // positive pcount0, each stored value is the maximum of 1 + pcount0 products.
                var lhsD = lhsDoubles[lp];
                var rhsD = rhsDoubles[rp--];
                ipfnR=true;
                var temp = Num.Check(lhsD * rhsD);
                int d2 = state.pcount0;
                do {
                    double ld=temp;
                    lhsD = lhsDoubles[lp];
                    rhsD = rhsDoubles[rp--];
                    ipfnR=true;
                    var rd = Num.Check(lhsD * rhsD);
                    ipfnR=false;
                    temp = rd>ld?rd:ld;
                } while( --d2 > 0 );
                resDoubles[zp--] = temp;
                if( Apl.DATTN() ) return;
                // The fold moved rp back pcount0 + 1 slots, and linc2 then adjusts it. For pcount0
                // = 3 and inc2 = 4, rp ends where this result began.
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }

        // Mul(num-- × num), right stepping by inc1
        internal static void ScexFn256(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            int linc1 = rfcs.inc1 +1;
            int zinc1 = zfcs.inc1 +1;
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            double[] lhsDoubles = lfcs.d;
            double[] rhsDoubles = rfcs.d;
            double[]  resDoubles  = zfcs.d;

            ref bool ipfnR = ref state.ipfnR;

            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                // The left descends one slot per result while the right ascends by linc1 and then
                // linc2. The two arguments are therefore traversed in opposite directions.
                var lhsD = lhsDoubles[lp--];
                var rhsD = rhsDoubles[rp];
                rp += linc1; ipfnR=true;
                double temp = Num.Check(lhsD * rhsD);
                // Results step forward by zinc1, and zinc2 is applied only between outer passes.
                resDoubles[zp] = temp; zp += zinc1;
                if( Apl.DATTN() ) return;
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }

        // max reduction of Mul(num × num), left held, right stepping by inc1
        internal static void ScexFn257(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            int linc1 = rfcs.inc1 +1;
            int zinc1 = zfcs.inc1 +1;
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            double[] lhsDoubles = lfcs.d;
            double[] rhsDoubles = rfcs.d;
            double[]  resDoubles  = zfcs.d;

            ref bool ipfnR = ref state.ipfnR;

            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                // The right values are already doubles, so they enter the product without
                // conversion. The fold otherwise matches the held-left integer version.
                var lhsD = lhsDoubles[lp];
                var rhsD = rhsDoubles[rp];
                rp += linc1; ipfnR=true;
                var temp = Num.Check(lhsD * rhsD);
                int d2 = state.pcount0;
                do {
                    double ld=temp;
                    lhsD = lhsDoubles[lp];
                    rhsD = rhsDoubles[rp];
                    rp += linc1; ipfnR=true;
                    var rd = Num.Check(lhsD * rhsD);
                    ipfnR=false;
                    // Because NaN compares false, a NaN product in rd is passed over, while a NaN
                    // already held in ld is kept to the end of the fold.
                    temp = rd>ld?rd:ld;
                } while( --d2 > 0 );
                resDoubles[zp] = temp; zp += zinc1;
                if( Apl.DATTN() ) return;
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }

        // max reduction of Mul(num-- × bool)
        internal static void ScexFn258(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            double[] lhsDoubles = lfcs.d;
            BoolArray rhsBools = rfcs.b;
            double[]  resDoubles  = zfcs.d;

            ref bool ipfnR = ref state.ipfnR;

            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                // Here lp post-decrements on every term, so each result consumes pcount0 + 1 left
                // values, unlike the held-left folds.
                var lhsD = lhsDoubles[lp--];
                // rp is not moved inside the fold, so one right boolean gates every term of a
                // result. It advances only by linc2 afterwards.
                var rhsB = rhsBools[rp];
                ipfnR=true;
                // Multiplying by a boolean is done by selection, with no Num.Check: true yields
                // the left value and false yields 0.0. For example, lhsD = -4 with false gives
                // 0.0, which beats any negative product in the maximum.
                double rhsD=rhsB?lhsD:0.0;
                var temp = rhsD;
                int d2 = state.pcount0;
                do {
                    double ld=temp;
                    lhsD = lhsDoubles[lp--];
                    rhsB = rhsBools[rp];
                    ipfnR=true;
                    rhsD=rhsB?lhsD:0.0;
                    var rd = rhsD;
                    ipfnR=false;
                    temp = rd>ld?rd:ld;
                } while( --d2 > 0 );
                resDoubles[zp--] = temp;
                if( Apl.DATTN() ) return;
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }

        // max reduction of Mul(num-- × bool--)
        internal static void ScexFn259(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            double[] lhsDoubles = lfcs.d;
            BoolArray rhsBools = rfcs.b;
            double[]  resDoubles  = zfcs.d;

            ref bool ipfnR = ref state.ipfnR;

            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                var lhsD = lhsDoubles[lp--];
                // Left and right both post-decrement inside the fold, so each term pairs a fresh
                // left value with a fresh boolean.
                var rhsB = rhsBools[rp--];
                ipfnR=true;
                double rhsD=rhsB?lhsD:0.0;
                var temp = rhsD;
                int d2 = state.pcount0;
                do {
                    double ld=temp;
                    lhsD = lhsDoubles[lp--];
                    rhsB = rhsBools[rp--];
                    ipfnR=true;
                    rhsD=rhsB?lhsD:0.0;
                    var rd = rhsD;
                    ipfnR=false;
                    temp = rd>ld?rd:ld;
                } while( --d2 > 0 );
                // The result position moves back one slot per result, whatever the value of
                // pcount0.
                resDoubles[zp--] = temp;
                if( Apl.DATTN() ) return;
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }

        // max reduction of Mul(num-- × bool), right stepping by inc1
        internal static void ScexFn260(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            int linc1 = rfcs.inc1 +1;
            int zinc1 = zfcs.inc1 +1;
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            double[] lhsDoubles = lfcs.d;
            BoolArray rhsBools = rfcs.b;
            double[]  resDoubles  = zfcs.d;

            ref bool ipfnR = ref state.ipfnR;

            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                var lhsD = lhsDoubles[lp--];
                // Booleans are read at rp and stepped by inc1 + 1, so inc1 = 1 takes every other
                // boolean.
                var rhsB = rhsBools[rp];
                rp += linc1; ipfnR=true;
                double rhsD=rhsB?lhsD:0.0;
                var temp = rhsD;
                int d2 = state.pcount0;
                do {
                    double ld=temp;
                    lhsD = lhsDoubles[lp--];
                    rhsB = rhsBools[rp];
                    rp += linc1; ipfnR=true;
                    rhsD=rhsB?lhsD:0.0;
                    var rd = rhsD;
                    ipfnR=false;
                    temp = rd>ld?rd:ld;
                } while( --d2 > 0 );
                // Each result is stored forward at zp, while the left values feeding it were read
                // in descending order.
                resDoubles[zp] = temp; zp += zinc1;
                if( Apl.DATTN() ) return;
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }

        // max reduction of Mul(num-- × int)
        internal static void ScexFn261(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            double[] lhsDoubles = lfcs.d;
            int[]    rhsNums    = rfcs.i;
            double[]  resDoubles  = zfcs.d;

            ref bool ipfnR = ref state.ipfnR;

            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                var lhsD = lhsDoubles[lp--];
                // rp stays put within the fold, so the same integer is converted again for every
                // term. That factor then multiplies a run of descending left values.
                var rhsD = Prim.ToDouble(rhsNums[rp]);
                ipfnR=true;
                var temp = Num.Check(lhsD * rhsD);
                int d2 = state.pcount0;
                do {
                    double ld=temp;
                    lhsD = lhsDoubles[lp--];
                    rhsD = Prim.ToDouble(rhsNums[rp]);
                    ipfnR=true;
                    var rd = Num.Check(lhsD * rhsD);
                    ipfnR=false;
                    temp = rd>ld?rd:ld;
                } while( --d2 > 0 );
                resDoubles[zp--] = temp;
                if( Apl.DATTN() ) return;
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }

        // max reduction of Mul(num-- × int--)
        internal static void ScexFn262(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            double[] lhsDoubles = lfcs.d;
            int[]    rhsNums    = rfcs.i;
            double[]  resDoubles  = zfcs.d;

            ref bool ipfnR = ref state.ipfnR;

            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                var lhsD = lhsDoubles[lp--];
                // Both cursors descend inside the fold, so each term pairs left and right values
                // at equal offsets back from where the result began.
                var rhsD = Prim.ToDouble(rhsNums[rp--]);
                ipfnR=true;
                var temp = Num.Check(lhsD * rhsD);
                int d2 = state.pcount0;
                do {
                    double ld=temp;
                    lhsD = lhsDoubles[lp--];
                    rhsD = Prim.ToDouble(rhsNums[rp--]);
                    ipfnR=true;
                    var rd = Num.Check(lhsD * rhsD);
                    ipfnR=false;
                    temp = rd>ld?rd:ld;
                } while( --d2 > 0 );
                resDoubles[zp--] = temp;
                if( Apl.DATTN() ) return;
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }

        // max reduction of Mul(num-- × int), right stepping by inc1
        internal static void ScexFn263(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            int linc1 = rfcs.inc1 +1;
            int zinc1 = zfcs.inc1 +1;
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            double[] lhsDoubles = lfcs.d;
            int[]    rhsNums    = rfcs.i;
            double[]  resDoubles  = zfcs.d;

            ref bool ipfnR = ref state.ipfnR;

            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                var lhsD = lhsDoubles[lp--];
                var rhsD = Prim.ToDouble(rhsNums[rp]);
                rp += linc1; ipfnR=true;
                var temp = Num.Check(lhsD * rhsD);
                int d2 = state.pcount0;
                do {
                    double ld=temp;
                    lhsD = lhsDoubles[lp--];
                    rhsD = Prim.ToDouble(rhsNums[rp]);
                    // The right steps forward by linc1 on every term, while the left steps back by
                    // one. For pcount0 = 1 each result pairs two left slots going down with two
                    // right slots going up.
                    rp += linc1; ipfnR=true;
                    var rd = Num.Check(lhsD * rhsD);
                    ipfnR=false;
                    temp = rd>ld?rd:ld;
                } while( --d2 > 0 );
                resDoubles[zp] = temp; zp += zinc1;
                if( Apl.DATTN() ) return;
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }

        // max reduction of Mul(num-- × num)
        internal static void ScexFn264(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            double[] lhsDoubles = lfcs.d;
            double[] rhsDoubles = rfcs.d;
            double[]  resDoubles  = zfcs.d;

            ref bool ipfnR = ref state.ipfnR;

            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                var lhsD = lhsDoubles[lp--];
                // The right double is held at rp across the fold while the left descends, so the
                // maximum runs over left values scaled by one factor.
                var rhsD = rhsDoubles[rp];
                ipfnR=true;
                var temp = Num.Check(lhsD * rhsD);
                int d2 = state.pcount0;
                do {
                    double ld=temp;
                    lhsD = lhsDoubles[lp--];
                    rhsD = rhsDoubles[rp];
                    ipfnR=true;
                    var rd = Num.Check(lhsD * rhsD);
                    ipfnR=false;
                    temp = rd>ld?rd:ld;
                } while( --d2 > 0 );
                resDoubles[zp--] = temp;
                if( Apl.DATTN() ) return;
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }

        // max reduction of Mul(num-- × num--)
        internal static void ScexFn265(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            double[] lhsDoubles = lfcs.d;
            double[] rhsDoubles = rfcs.d;
            double[]  resDoubles  = zfcs.d;

            ref bool ipfnR = ref state.ipfnR;

            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                // Left and right double values both step back one slot per term. Each result uses
                // pcount0 + 1 fresh pairs when pcount0 is positive.
                var lhsD = lhsDoubles[lp--];
                var rhsD = rhsDoubles[rp--];
                ipfnR=true;
                var temp = Num.Check(lhsD * rhsD);
                int d2 = state.pcount0;
                do {
                    double ld=temp;
                    lhsD = lhsDoubles[lp--];
                    rhsD = rhsDoubles[rp--];
                    ipfnR=true;
                    var rd = Num.Check(lhsD * rhsD);
                    ipfnR=false;
                    temp = rd>ld?rd:ld;
                } while( --d2 > 0 );
                resDoubles[zp--] = temp;
                if( Apl.DATTN() ) return;
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }

        // max reduction of Mul(num-- × num), right stepping by inc1
        internal static void ScexFn266(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            int linc1 = rfcs.inc1 +1;
            int zinc1 = zfcs.inc1 +1;
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            double[] lhsDoubles = lfcs.d;
            double[] rhsDoubles = rfcs.d;
            double[]  resDoubles  = zfcs.d;

            ref bool ipfnR = ref state.ipfnR;

            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                var lhsD = lhsDoubles[lp--];
                // The right advances by linc1 as the left descends, and the result goes forward by
                // zinc1. This matches the integer version without conversion.
                var rhsD = rhsDoubles[rp];
                rp += linc1; ipfnR=true;
                var temp = Num.Check(lhsD * rhsD);
                int d2 = state.pcount0;
                do {
                    double ld=temp;
                    lhsD = lhsDoubles[lp--];
                    rhsD = rhsDoubles[rp];
                    rp += linc1; ipfnR=true;
                    var rd = Num.Check(lhsD * rhsD);
                    ipfnR=false;
                    temp = rd>ld?rd:ld;
                } while( --d2 > 0 );
                resDoubles[zp] = temp; zp += zinc1;
                if( Apl.DATTN() ) return;
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }

        // Equal(bool-- × bool--)
        internal static void ScexFn267(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            BoolArray lhsBools = lfcs.b;
            BoolArray rhsBools = rfcs.b;
            BoolArray resBools  = zfcs.b;

            ref bool ipfnR = ref state.ipfnR;

            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                var lhsB = lhsBools[lp--];
                var rhsB = rhsBools[rp--];
                ipfnR=true;
                // Boolean equality is true when both bits match: false==false and true==true give
                // true, while mixed pairs give false.
                bool temp = lhsB==rhsB;
                // No Num.Check is applied to boolean output. Left, right and result all descend
                // one slot per result.
                resBools[zp--] = temp;
                if( Apl.DATTN() ) return;
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }

        // and reduction of Equal(bool × bool--), left held
        internal static void ScexFn268(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            BoolArray lhsBools = lfcs.b;
            BoolArray rhsBools = rfcs.b;
            BoolArray resBools  = zfcs.b;

            ref bool ipfnR = ref state.ipfnR;

            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                // The left boolean is held at lp, and the fold compares it with a run of
                // descending right booleans.
                var lhsB = lhsBools[lp];
                var rhsB = rhsBools[rp--];
                ipfnR=true;
                bool temp = lhsB==rhsB;
                int d2 = state.pcount0;
                do {
                    bool lb=temp;
                    lhsB = lhsBools[lp];
                    rhsB = rhsBools[rp--];
                    ipfnR=true;
                    var rb = lhsB==rhsB;
                    ipfnR=false;
                    // The non-short-circuit & turns the running result false at the first
                    // mismatch, and it stays false. For example, left true against right true,
                    // false, true gives true, then false, then false.
                    temp = rb&lb;
                } while( --d2 > 0 );
                resBools[zp--] = temp;
                if( Apl.DATTN() ) return;
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }

        // Equal(bool-- × bool), right stepping by inc1
        internal static void ScexFn269(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            int linc1 = rfcs.inc1 +1;
            int zinc1 = zfcs.inc1 +1;
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            BoolArray lhsBools = lfcs.b;
            BoolArray rhsBools = rfcs.b;
            BoolArray resBools  = zfcs.b;

            ref bool ipfnR = ref state.ipfnR;

            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                // The left descends while the right ascends by linc1, and output positions step
                // forward by zinc1 rather than backwards.
                var lhsB = lhsBools[lp--];
                var rhsB = rhsBools[rp];
                rp += linc1; ipfnR=true;
                bool temp = lhsB==rhsB;
                resBools[zp] = temp; zp += zinc1;
                if( Apl.DATTN() ) return;
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }

        // and reduction of Equal(bool × bool), left held, right stepping by inc1
        internal static void ScexFn270(ScexState state)
        {
            BrideTo.Core.Apl Apl = state.Apl;
            var lfcs = state.lfcs;
            var rfcs = state.rfcs;
            var zfcs = state.zfcs;

            int lp = lfcs.px;
            int rp = rfcs.px;
            int zp = zfcs.px;
            int linc1 = rfcs.inc1 +1;
            int zinc1 = zfcs.inc1 +1;
            int linc2 = rfcs.inc2;
            int zinc2 = zfcs.inc2;
            int linc3 = lfcs.inc3;
            int rinc3 = rfcs.inc3;

            BoolArray lhsBools = lfcs.b;
            BoolArray rhsBools = rfcs.b;
            BoolArray resBools  = zfcs.b;

            ref bool ipfnR = ref state.ipfnR;

            int d0 = state.pcount2;
            if (d0 > 0) do {
            int d1 = state.pcount1;
            if (d1 > 0) do {
                // The left is held and the right steps forward, so the stored boolean is true only
                // when every compared pair matched.
                var lhsB = lhsBools[lp];
                var rhsB = rhsBools[rp];
                rp += linc1; ipfnR=true;
                bool temp = lhsB==rhsB;
                int d2 = state.pcount0;
                do {
                    bool lb=temp;
                    lhsB = lhsBools[lp];
                    rhsB = rhsBools[rp];
                    rp += linc1; ipfnR=true;
                    var rb = lhsB==rhsB;
                    ipfnR=false;
                    temp = rb&lb;
                } while( --d2 > 0 );
                // Results are written forward at zp, and attention is polled only after a whole
                // fold, never between its terms.
                resBools[zp] = temp; zp += zinc1;
                if( Apl.DATTN() ) return;
                rp += linc2;
            } while( --d1 > 0 );
            lp +=linc3; rp += rinc3; zp +=zinc2;
            } while( --d0 > 0 );
            lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;
        }
    }
}
