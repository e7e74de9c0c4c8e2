/*
 * Computes, for each result cell, either a sum of pairwise products or a single product of items
 * from two source arrays, and stores it in a result array, with one method per mix of item types
 * (int, bool, double) and stepping pattern. Every method copies its three cursors (state.lfcs,
 * state.rfcs, state.zfcs) and their positions into locals, then runs pcount2 outer passes of
 * pcount1 cells. The summing methods take their term count from pcount0. Each writes the moved
 * positions back to the cursors' px only after all passes finish, so a thrown overflow or an early
 * return after apl.DATTN() leaves px as it was on entry. state.ipfnR is updated before each
 * product and each sum so a caller that catches a failure can tell which kind of step was running.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
    public partial class ScexFns
    {
        #region ScexFn39 — inner: multiply-sum, int∘bool
        /// <summary>
        /// Sums the products of int left items and bool right items, with both the left and right
        /// positions moving down one item per term and the output moving down one cell per stored
        /// result. Multiplying by a bool is done by picking the int or 0, so only the additions are
        /// checked.
        /// </summary>
        internal static void ScexFn39(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lf = state.lfcs;
            ScexFcs rf = state.rfcs;
            ScexFcs of = state.zfcs;
            int lOfs = lf.px;
            int rOfs = rf.px;
            int oOfs = of.px;
            int ri2 = rf.inc2, oi2 = of.inc2;
            int li3 = lf.inc3, ri3 = rf.inc3;
            int[] od = lf.i;
            var pr = rf.b;
            int[] od2 = of.i;
            // cOff holds the newest term and then the running sum after it is added; accv holds
            // the total from before the newest term.
            int mulv; bool ib; int cOff, accv, ccnt, grow, psize;
            // ipfnR aliases state.ipfnR, so every write here is seen by the caller. It is set true
            // before the product and false before the sum. If a checked step throws, it shows
            // whether a product (true) or a sum (false) was in progress.
            ref bool ipfnR = ref state.ipfnR;
            // grow counts outer passes and psize counts cells within a pass; both count down to
            // zero, so a pcount2 or pcount1 of zero or less stores nothing but still writes the
            // unchanged positions back.
            grow = state.pcount2;
            while (grow > 0)
            {
                // psize is reloaded from pcount1 at the start of every pass, while the positions
                // carry on from where the previous pass left them plus the inc3 and inc2 shifts.
                psize = state.pcount1;
                while (psize > 0)
                {
                    // The first term seeds the sum and ccnt is loaded here, once per cell.
                    // Example: a left item of 7 with a true bool gives 7, and with a false bool
                    // gives 0.
                    mulv = od[lOfs]; --lOfs; ib = pr[rOfs]; --rOfs; ipfnR = true; cOff = ib ? mulv : 0; ccnt = state.pcount0;
                    accv = cOff;
                    // The second term is read before ccnt is tested, so every cell takes at least
                    // two terms whatever pcount0 holds.
                    mulv = od[lOfs]; --lOfs; ib = pr[rOfs]; --rOfs; ipfnR = true; cOff = ib ? mulv : 0;
                    // Clearing ipfnR before the add lets an overflow here be told apart from one in
                    // the product above.
                    ipfnR = false; cOff = checked(cOff + accv);
                    // Term count trace: with pcount0 = 3, two terms come before the loop, then
                    // --ccnt yields 2 and 1, adding two more, and 0 ends it, giving four terms. A
                    // pcount0 of 1, 0 or below still gives two terms.
                    while (--ccnt > 0)
                    {
                        accv = cOff;
                        mulv = od[lOfs]; --lOfs; ib = pr[rOfs]; --rOfs; ipfnR = true; cOff = ib ? mulv : 0;
                        ipfnR = false; cOff = checked(cOff + accv);
                    }
                    // The output position moves down one cell after each store.
                    od2[oOfs] = cOff; --oOfs;
                    // On a true result from DATTN the method returns at once: cells already stored
                    // stay in the output, but the px write-back below is skipped.
                    if (apl.DATTN()) return;
                    // The right position has already moved down one per term and is then shifted
                    // by rf.inc2. The left position gets no shift between cells, so the next cell
                    // reads left items from where this cell stopped.
                    rOfs += ri2;
                    --psize;
                }
                // After pcount1 cells, the left and right positions move by their own inc3 and the
                // output position by of.inc2.
                lOfs += li3;
                rOfs += ri3;
                oOfs += oi2;
                --grow;
            }
            // Any later kernel given these cursors reads px on entry, so it starts from the
            // positions stored here.
            lf.px = lOfs;
            rf.px = rOfs;
            of.px = oOfs;
        }
        #endregion
        #region ScexFn40 — inner: multiply-sum, int∘bool, strided
        /// <summary>
        /// Works like ScexFn39, but the right position moves by rf.inc1 + 1 per term and the output
        /// by of.inc1 + 1 per cell, while the left position still moves down one per term.
        /// </summary>
        internal static void ScexFn40(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lf = state.lfcs;
            ScexFcs rf = state.rfcs;
            ScexFcs of = state.zfcs;
            int lOfs = lf.px;
            int rOfs = rf.px;
            int oOfs = of.px;
            // inc1 holds the step minus one: inc1 = 4 moves five items per term, and inc1 = -2
            // moves back one item, the same as the decrement in ScexFn39.
            int ri1 = rf.inc1 + 1;
            // The output step is found the same way from of.inc1, so of.inc1 = -2 stores cells one
            // below another as the plain kernels do.
            int oi1 = of.inc1 + 1;
            int ri2 = rf.inc2, oi2 = of.inc2;
            int li3 = lf.inc3, ri3 = rf.inc3;
            int[] od = lf.i;
            var pr = rf.b;
            int[] od2 = of.i;
            int mulv; bool ib; int cOff, accv, ccnt, grow, psize;
            ref bool ipfnR = ref state.ipfnR;
            grow = state.pcount2;
            while (grow > 0)
            {
                psize = state.pcount1;
                while (psize > 0)
                {
                    // The left and right positions move apart at different rates: the k-th term
                    // reads the left item k below the start and the right item k times ri1 from
                    // the start.
                    mulv = od[lOfs]; --lOfs; ib = pr[rOfs]; rOfs += ri1; ipfnR = true; cOff = ib ? mulv : 0; ccnt = state.pcount0;
                    accv = cOff;
                    mulv = od[lOfs]; --lOfs; ib = pr[rOfs]; rOfs += ri1; ipfnR = true; cOff = ib ? mulv : 0;
                    ipfnR = false; cOff = checked(cOff + accv);
                    while (--ccnt > 0)
                    {
                        accv = cOff;
                        mulv = od[lOfs]; --lOfs; ib = pr[rOfs]; rOfs += ri1; ipfnR = true; cOff = ib ? mulv : 0;
                        ipfnR = false; cOff = checked(cOff + accv);
                    }
                    // The output moves by oi1 rather than down one cell.
                    od2[oOfs] = cOff; oOfs += oi1;
                    if (apl.DATTN()) return;
                    // Before inc2 is added, the right position has already moved by the term count
                    // times ri1. Example: three terms with ri1 = 5 leave it 15 past the cell's
                    // first item.
                    rOfs += ri2;
                    --psize;
                }
                lOfs += li3;
                rOfs += ri3;
                oOfs += oi2;
                --grow;
            }
            lf.px = lOfs;
            rf.px = rOfs;
            of.px = oOfs;
        }
        #endregion
        #region ScexFn41 — inner: multiply-sum, int∘int
        /// <summary>
        /// Sums checked int products. The right position does not move per term, so every term of a
        /// cell multiplies a new left item by the same right item. Example: left items 3, 2, 1 with
        /// right item 4 and pcount0 = 2 give 12 + 8 + 4 = 24.
        /// </summary>
        internal static void ScexFn41(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lf = state.lfcs;
            ScexFcs rf = state.rfcs;
            ScexFcs of = state.zfcs;
            int lOfs = lf.px;
            int rOfs = rf.px;
            int oOfs = of.px;
            int ri2 = rf.inc2, oi2 = of.inc2;
            int li3 = lf.inc3, ri3 = rf.inc3;
            int[] od = lf.i;
            int[] od2 = rf.i;
            int[] od3 = of.i;
            int mulv, rv2, accv, ccnt, grow, psize;
            ref bool ipfnR = ref state.ipfnR;
            grow = state.pcount2;
            while (grow > 0)
            {
                psize = state.pcount1;
                while (psize > 0)
                {
                    // checked makes int overflow in the product throw OverflowException instead of
                    // wrapping. The ipfnR value left set tells the caller which step failed.
                    mulv = od[lOfs]; --lOfs; rv2 = od2[rOfs]; ipfnR = true; rv2 = checked(mulv * rv2); ccnt = state.pcount0;
                    // accv keeps the first product so the second product can be added to it on the
                    // next line.
                    accv = rv2;
                    mulv = od[lOfs]; --lOfs; rv2 = od2[rOfs]; ipfnR = true; rv2 = checked(mulv * rv2);
                    // Each product can fit in an int and the sum still overflow. Example:
                    // 2,000,000,000 + 2,000,000,000 throws here with ipfnR false.
                    ipfnR = false; rv2 = checked(rv2 + accv);
                    while (--ccnt > 0)
                    {
                        accv = rv2;
                        mulv = od[lOfs]; --lOfs; rv2 = od2[rOfs]; ipfnR = true; rv2 = checked(mulv * rv2);
                        ipfnR = false; rv2 = checked(rv2 + accv);
                    }
                    // The result is written to the int output and the output position moves down
                    // one cell.
                    od3[oOfs] = rv2; --oOfs;
                    if (apl.DATTN()) return;
                    // Because terms leave rOfs alone, rf.inc2 alone sets the step from one cell's
                    // right item to the next.
                    rOfs += ri2;
                    --psize;
                }
                lOfs += li3;
                rOfs += ri3;
                oOfs += oi2;
                --grow;
            }
            lf.px = lOfs;
            rf.px = rOfs;
            of.px = oOfs;
        }
        #endregion
        #region ScexFn42 — inner: multiply-sum, int∘int, double result
        internal static void ScexFn42(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lf = state.lfcs;
            ScexFcs rf = state.rfcs;
            ScexFcs of = state.zfcs;
            int lOfs = lf.px;
            int rOfs = rf.px;
            int oOfs = of.px;
            int ri2 = rf.inc2, oi2 = of.inc2;
            int li3 = lf.inc3, ri3 = rf.inc3;
            int[] od = lf.i;
            int[] od2 = rf.i;
            double[] od3 = of.d;
            // The working values are doubles, so no checked int arithmetic appears in this method.
            double mulv, rv2, accv; int ccnt, grow, psize;
            ref bool ipfnR = ref state.ipfnR;
            grow = state.pcount2;
            while (grow > 0)
            {
                psize = state.pcount1;
                while (psize > 0)
                {
                    // Each left and right int is converted before the multiply, so the product is
                    // formed in double.
                    mulv = Prim.ToDouble(od[lOfs]); --lOfs; rv2 = Prim.ToDouble(od2[rOfs]); ipfnR = true; rv2 = Num.Check(mulv * rv2); ccnt = state.pcount0;
                    accv = rv2;
                    mulv = Prim.ToDouble(od[lOfs]); --lOfs; rv2 = Prim.ToDouble(od2[rOfs]); ipfnR = true; rv2 = Num.Check(mulv * rv2);
                    // With ipfnR cleared, a failing Num.Check on the sum is marked as a sum step
                    // and not a product step.
                    ipfnR = false; rv2 = Num.Check(rv2 + accv);
                    while (--ccnt > 0)
                    {
                        accv = rv2;
                        mulv = Prim.ToDouble(od[lOfs]); --lOfs; rv2 = Prim.ToDouble(od2[rOfs]); ipfnR = true; rv2 = Num.Check(mulv * rv2);
                        ipfnR = false; rv2 = Num.Check(rv2 + accv);
                    }
                    // The double sum goes to the output's double array of.d, not its int array.
                    od3[oOfs] = rv2; --oOfs;
                    if (apl.DATTN()) return;
                    rOfs += ri2;
                    --psize;
                }
                lOfs += li3;
                rOfs += ri3;
                oOfs += oi2;
                --grow;
            }
            lf.px = lOfs;
            rf.px = rOfs;
            of.px = oOfs;
        }
        #endregion
        #region ScexFn43 — inner: multiply-sum, int∘int
        /// <summary>
        /// Sums checked int products with the left and right positions both moving down one per
        /// term, so the k-th left item below the start is paired with the k-th right item below the
        /// start. Example: left 3, 2, 1 paired with right 6, 5, 4 gives 18 + 10 + 4 = 32.
        /// </summary>
        internal static void ScexFn43(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lf = state.lfcs;
            ScexFcs rf = state.rfcs;
            ScexFcs of = state.zfcs;
            int lOfs = lf.px;
            int rOfs = rf.px;
            int oOfs = of.px;
            int ri2 = rf.inc2, oi2 = of.inc2;
            int li3 = lf.inc3, ri3 = rf.inc3;
            int[] od = lf.i;
            int[] od2 = rf.i;
            int[] od3 = of.i;
            int mulv, rv2, accv, ccnt, grow, psize;
            ref bool ipfnR = ref state.ipfnR;
            grow = state.pcount2;
            while (grow > 0)
            {
                psize = state.pcount1;
                while (psize > 0)
                {
                    // Unlike ScexFn41, rOfs moves down here with each term.
                    mulv = od[lOfs]; --lOfs; rv2 = od2[rOfs]; --rOfs; ipfnR = true; rv2 = checked(mulv * rv2); ccnt = state.pcount0;
                    accv = rv2;
                    mulv = od[lOfs]; --lOfs; rv2 = od2[rOfs]; --rOfs; ipfnR = true; rv2 = checked(mulv * rv2);
                    ipfnR = false; rv2 = checked(rv2 + accv);
                    while (--ccnt > 0)
                    {
                        accv = rv2;
                        mulv = od[lOfs]; --lOfs; rv2 = od2[rOfs]; --rOfs; ipfnR = true; rv2 = checked(mulv * rv2);
                        ipfnR = false; rv2 = checked(rv2 + accv);
                    }
                    od3[oOfs] = rv2; --oOfs;
                    if (apl.DATTN()) return;
                    // The net move of the right position between cells is rf.inc2 minus the term
                    // count. Example: starting at 10, three terms leave it at 7, and inc2 = 5
                    // brings it to 12.
                    rOfs += ri2;
                    --psize;
                }
                lOfs += li3;
                rOfs += ri3;
                oOfs += oi2;
                --grow;
            }
            lf.px = lOfs;
            rf.px = rOfs;
            of.px = oOfs;
        }
        #endregion
        #region ScexFn44 — inner: multiply-sum, int∘int, double result
        internal static void ScexFn44(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lf = state.lfcs;
            ScexFcs rf = state.rfcs;
            ScexFcs of = state.zfcs;
            int lOfs = lf.px;
            int rOfs = rf.px;
            int oOfs = of.px;
            int ri2 = rf.inc2, oi2 = of.inc2;
            int li3 = lf.inc3, ri3 = rf.inc3;
            int[] od = lf.i;
            int[] od2 = rf.i;
            double[] od3 = of.d;
            double mulv, rv2, accv; int ccnt, grow, psize;
            ref bool ipfnR = ref state.ipfnR;
            grow = state.pcount2;
            while (grow > 0)
            {
                psize = state.pcount1;
                while (psize > 0)
                {
                    // The left and right reads both move down one here, keeping the items paired
                    // as in ScexFn43.
                    mulv = Prim.ToDouble(od[lOfs]); --lOfs; rv2 = Prim.ToDouble(od2[rOfs]); --rOfs; ipfnR = true; rv2 = Num.Check(mulv * rv2); ccnt = state.pcount0;
                    accv = rv2;
                    mulv = Prim.ToDouble(od[lOfs]); --lOfs; rv2 = Prim.ToDouble(od2[rOfs]); --rOfs; ipfnR = true; rv2 = Num.Check(mulv * rv2);
                    ipfnR = false; rv2 = Num.Check(rv2 + accv);
                    while (--ccnt > 0)
                    {
                        accv = rv2;
                        mulv = Prim.ToDouble(od[lOfs]); --lOfs; rv2 = Prim.ToDouble(od2[rOfs]); --rOfs; ipfnR = true; rv2 = Num.Check(mulv * rv2);
                        ipfnR = false; rv2 = Num.Check(rv2 + accv);
                    }
                    // The result goes to the double output array and the output position moves
                    // down one cell.
                    od3[oOfs] = rv2; --oOfs;
                    if (apl.DATTN()) return;
                    rOfs += ri2;
                    --psize;
                }
                lOfs += li3;
                rOfs += ri3;
                oOfs += oi2;
                --grow;
            }
            lf.px = lOfs;
            rf.px = rOfs;
            of.px = oOfs;
        }
        #endregion
        #region ScexFn45 — inner: multiply-sum, int∘int, strided
        /// <summary>
        /// Checked int multiply-sum in which the left position moves down one per term, the right
        /// moves by rf.inc1 + 1 per term and the output moves by of.inc1 + 1 per cell.
        /// </summary>
        internal static void ScexFn45(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lf = state.lfcs;
            ScexFcs rf = state.rfcs;
            ScexFcs of = state.zfcs;
            int lOfs = lf.px;
            int rOfs = rf.px;
            int oOfs = of.px;
            int ri1 = rf.inc1 + 1;
            int oi1 = of.inc1 + 1;
            int ri2 = rf.inc2, oi2 = of.inc2;
            int li3 = lf.inc3, ri3 = rf.inc3;
            int[] od = lf.i;
            int[] od2 = rf.i;
            int[] od3 = of.i;
            int mulv, rv2, accv, ccnt, grow, psize;
            ref bool ipfnR = ref state.ipfnR;
            grow = state.pcount2;
            while (grow > 0)
            {
                psize = state.pcount1;
                while (psize > 0)
                {
                    // The right position moves by ri1 after each read, so the right items of a
                    // cell are spaced inc1 + 1 apart.
                    mulv = od[lOfs]; --lOfs; rv2 = od2[rOfs]; rOfs += ri1; ipfnR = true; rv2 = checked(mulv * rv2); ccnt = state.pcount0;
                    accv = rv2;
                    mulv = od[lOfs]; --lOfs; rv2 = od2[rOfs]; rOfs += ri1; ipfnR = true; rv2 = checked(mulv * rv2);
                    ipfnR = false; rv2 = checked(rv2 + accv);
                    while (--ccnt > 0)
                    {
                        accv = rv2;
                        mulv = od[lOfs]; --lOfs; rv2 = od2[rOfs]; rOfs += ri1; ipfnR = true; rv2 = checked(mulv * rv2);
                        // As in the other int kernels, a sum that overflows throws with ipfnR
                        // false and the px write-back never runs.
                        ipfnR = false; rv2 = checked(rv2 + accv);
                    }
                    // Strided store: consecutive cells are oi1 apart in the output, not adjacent.
                    od3[oOfs] = rv2; oOfs += oi1;
                    if (apl.DATTN()) return;
                    rOfs += ri2;
                    --psize;
                }
                lOfs += li3;
                rOfs += ri3;
                oOfs += oi2;
                --grow;
            }
            lf.px = lOfs;
            rf.px = rOfs;
            of.px = oOfs;
        }
        #endregion
        #region ScexFn46 — inner: multiply-sum, int∘int, double result, strided
        internal static void ScexFn46(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lf = state.lfcs;
            ScexFcs rf = state.rfcs;
            ScexFcs of = state.zfcs;
            int lOfs = lf.px;
            int rOfs = rf.px;
            int oOfs = of.px;
            int ri1 = rf.inc1 + 1;
            int oi1 = of.inc1 + 1;
            int ri2 = rf.inc2, oi2 = of.inc2;
            int li3 = lf.inc3, ri3 = rf.inc3;
            int[] od = lf.i;
            int[] od2 = rf.i;
            double[] od3 = of.d;
            double mulv, rv2, accv; int ccnt, grow, psize;
            ref bool ipfnR = ref state.ipfnR;
            grow = state.pcount2;
            while (grow > 0)
            {
                psize = state.pcount1;
                while (psize > 0)
                {
                    // The left position moves down one per term while the right moves by ri1, the
                    // same pairing as ScexFn45.
                    mulv = Prim.ToDouble(od[lOfs]); --lOfs; rv2 = Prim.ToDouble(od2[rOfs]); rOfs += ri1; ipfnR = true; rv2 = Num.Check(mulv * rv2); ccnt = state.pcount0;
                    accv = rv2;
                    mulv = Prim.ToDouble(od[lOfs]); --lOfs; rv2 = Prim.ToDouble(od2[rOfs]); rOfs += ri1; ipfnR = true; rv2 = Num.Check(mulv * rv2);
                    ipfnR = false; rv2 = Num.Check(rv2 + accv);
                    while (--ccnt > 0)
                    {
                        accv = rv2;
                        mulv = Prim.ToDouble(od[lOfs]); --lOfs; rv2 = Prim.ToDouble(od2[rOfs]); rOfs += ri1; ipfnR = true; rv2 = Num.Check(mulv * rv2);
                        ipfnR = false; rv2 = Num.Check(rv2 + accv);
                    }
                    // The double result is stored at the strided output position.
                    od3[oOfs] = rv2; oOfs += oi1;
                    if (apl.DATTN()) return;
                    rOfs += ri2;
                    --psize;
                }
                lOfs += li3;
                rOfs += ri3;
                oOfs += oi2;
                --grow;
            }
            lf.px = lOfs;
            rf.px = rOfs;
            of.px = oOfs;
        }
        #endregion
        #region ScexFn47 — inner: multiply-sum, int∘dbl
        /// <summary>
        /// Multiply-sum of int left items with double right items into a double output. As in
        /// ScexFn41, the right position stays put across a cell's terms, so the same right item
        /// scales every left item in the cell.
        /// </summary>
        internal static void ScexFn47(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lf = state.lfcs;
            ScexFcs rf = state.rfcs;
            ScexFcs of = state.zfcs;
            int lOfs = lf.px;
            int rOfs = rf.px;
            int oOfs = of.px;
            int ri2 = rf.inc2, oi2 = of.inc2;
            int li3 = lf.inc3, ri3 = rf.inc3;
            int[] od = lf.i;
            double[] od2 = rf.d;
            double[] od3 = of.d;
            double mulv, rv2, accv; int ccnt, grow, psize;
            ref bool ipfnR = ref state.ipfnR;
            grow = state.pcount2;
            while (grow > 0)
            {
                psize = state.pcount1;
                while (psize > 0)
                {
                    mulv = Prim.ToDouble(od[lOfs]); --lOfs; rv2 = od2[rOfs]; ipfnR = true; rv2 = Num.Check(mulv * rv2); ccnt = state.pcount0;
                    accv = rv2;
                    mulv = Prim.ToDouble(od[lOfs]); --lOfs; rv2 = od2[rOfs]; ipfnR = true; rv2 = Num.Check(mulv * rv2);
                    ipfnR = false; rv2 = Num.Check(rv2 + accv);
                    while (--ccnt > 0)
                    {
                        accv = rv2;
                        mulv = Prim.ToDouble(od[lOfs]); --lOfs; rv2 = od2[rOfs]; ipfnR = true; rv2 = Num.Check(mulv * rv2);
                        ipfnR = false; rv2 = Num.Check(rv2 + accv);
                    }
                    // The right position moves only by rf.inc2 after this store, since the terms
                    // did not move it.
                    od3[oOfs] = rv2; --oOfs;
                    if (apl.DATTN()) return;
                    rOfs += ri2;
                    --psize;
                }
                lOfs += li3;
                rOfs += ri3;
                oOfs += oi2;
                --grow;
            }
            lf.px = lOfs;
            rf.px = rOfs;
            of.px = oOfs;
        }
        #endregion
        #region ScexFn48 — inner: multiply-sum, int∘dbl
        /// <summary>
        /// Int-by-double multiply-sum with both positions moving down one per term, so left and
        /// right items are paired item by item as in ScexFn43, and the result goes to of.d.
        /// </summary>
        internal static void ScexFn48(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lf = state.lfcs;
            ScexFcs rf = state.rfcs;
            ScexFcs of = state.zfcs;
            int lOfs = lf.px;
            int rOfs = rf.px;
            int oOfs = of.px;
            int ri2 = rf.inc2, oi2 = of.inc2;
            int li3 = lf.inc3, ri3 = rf.inc3;
            int[] od = lf.i;
            double[] od2 = rf.d;
            double[] od3 = of.d;
            double mulv, rv2, accv; int ccnt, grow, psize;
            ref bool ipfnR = ref state.ipfnR;
            grow = state.pcount2;
            while (grow > 0)
            {
                psize = state.pcount1;
                while (psize > 0)
                {
                    // Here rOfs moves down with each term, unlike ScexFn47.
                    mulv = Prim.ToDouble(od[lOfs]); --lOfs; rv2 = od2[rOfs]; --rOfs; ipfnR = true; rv2 = Num.Check(mulv * rv2); ccnt = state.pcount0;
                    accv = rv2;
                    mulv = Prim.ToDouble(od[lOfs]); --lOfs; rv2 = od2[rOfs]; --rOfs; ipfnR = true; rv2 = Num.Check(mulv * rv2);
                    ipfnR = false; rv2 = Num.Check(rv2 + accv);
                    while (--ccnt > 0)
                    {
                        accv = rv2;
                        mulv = Prim.ToDouble(od[lOfs]); --lOfs; rv2 = od2[rOfs]; --rOfs; ipfnR = true; rv2 = Num.Check(mulv * rv2);
                        ipfnR = false; rv2 = Num.Check(rv2 + accv);
                    }
                    od3[oOfs] = rv2; --oOfs;
                    if (apl.DATTN()) return;
                    rOfs += ri2;
                    --psize;
                }
                lOfs += li3;
                rOfs += ri3;
                oOfs += oi2;
                --grow;
            }
            lf.px = lOfs;
            rf.px = rOfs;
            of.px = oOfs;
        }
        #endregion
        #region ScexFn49 — inner: multiply-sum, int∘dbl, strided
        /// <summary>
        /// Int-by-double multiply-sum with the right position stepping rf.inc1 + 1 per term and the
        /// output stepping of.inc1 + 1 per cell.
        /// </summary>
        internal static void ScexFn49(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lf = state.lfcs;
            ScexFcs rf = state.rfcs;
            ScexFcs of = state.zfcs;
            int lOfs = lf.px;
            int rOfs = rf.px;
            int oOfs = of.px;
            int ri1 = rf.inc1 + 1;
            int oi1 = of.inc1 + 1;
            int ri2 = rf.inc2, oi2 = of.inc2;
            int li3 = lf.inc3, ri3 = rf.inc3;
            int[] od = lf.i;
            double[] od2 = rf.d;
            double[] od3 = of.d;
            double mulv, rv2, accv; int ccnt, grow, psize;
            ref bool ipfnR = ref state.ipfnR;
            grow = state.pcount2;
            while (grow > 0)
            {
                psize = state.pcount1;
                while (psize > 0)
                {
                    // The left moves down one, the right by ri1, and the product is passed through
                    // Num.Check with ipfnR set.
                    mulv = Prim.ToDouble(od[lOfs]); --lOfs; rv2 = od2[rOfs]; rOfs += ri1; ipfnR = true; rv2 = Num.Check(mulv * rv2); ccnt = state.pcount0;
                    accv = rv2;
                    mulv = Prim.ToDouble(od[lOfs]); --lOfs; rv2 = od2[rOfs]; rOfs += ri1; ipfnR = true; rv2 = Num.Check(mulv * rv2);
                    ipfnR = false; rv2 = Num.Check(rv2 + accv);
                    while (--ccnt > 0)
                    {
                        accv = rv2;
                        mulv = Prim.ToDouble(od[lOfs]); --lOfs; rv2 = od2[rOfs]; rOfs += ri1; ipfnR = true; rv2 = Num.Check(mulv * rv2);
                        ipfnR = false; rv2 = Num.Check(rv2 + accv);
                    }
                    // Results are stored oi1 apart in the double output.
                    od3[oOfs] = rv2; oOfs += oi1;
                    if (apl.DATTN()) return;
                    rOfs += ri2;
                    --psize;
                }
                lOfs += li3;
                rOfs += ri3;
                oOfs += oi2;
                --grow;
            }
            lf.px = lOfs;
            rf.px = rOfs;
            of.px = oOfs;
        }
        #endregion
        #region ScexFn50 — inner: multiply, dbl∘bool, single term
        /// <summary>
        /// Stores one term per cell with no sum: a double left item, or 0.0 when the bool right
        /// item is false. Both positions move down one per cell, and pcount0 is never read.
        /// </summary>
        internal static void ScexFn50(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lf = state.lfcs;
            ScexFcs rf = state.rfcs;
            ScexFcs of = state.zfcs;
            int lOfs = lf.px;
            int rOfs = rf.px;
            int oOfs = of.px;
            int ri2 = rf.inc2, oi2 = of.inc2;
            int li3 = lf.inc3, ri3 = rf.inc3;
            double[] od = lf.d;
            var pr = rf.b;
            double[] od2 = of.d;
            double mulv; bool ib; double cOff; int grow, psize;
            ref bool ipfnR = ref state.ipfnR;
            grow = state.pcount2;
            while (grow > 0)
            {
                psize = state.pcount1;
                while (psize > 0)
                {
                    // Selecting by the bool replaces the multiply, so no overflow check is
                    // applied. ipfnR is still set true as in the other kernels.
                    mulv = od[lOfs]; --lOfs; ib = pr[rOfs]; --rOfs; ipfnR = true; cOff = ib ? mulv : 0.0;
                    // The term is stored directly; there is no accumulator.
                    od2[oOfs] = cOff; --oOfs;
                    if (apl.DATTN()) return;
                    // The right position has moved down one for the single term and is then
                    // shifted by rf.inc2.
                    rOfs += ri2;
                    --psize;
                }
                lOfs += li3;
                rOfs += ri3;
                oOfs += oi2;
                --grow;
            }
            // ipfnR is only ever set true in this method, so it is true on return whenever at
            // least one cell was processed.
            lf.px = lOfs;
            rf.px = rOfs;
            of.px = oOfs;
        }
        #endregion
        #region ScexFn51 — inner: multiply-sum, dbl∘bool, fixed left item
        /// <summary>
        /// Sums a double left item chosen by bool right items. lOfs is not moved by terms or by
        /// cells, so every cell in a pass uses the same left item, and the sum equals that item
        /// times the count of true bools. Example: 2.5 with bools true, false, true, true (pcount0
        /// = 3) gives 7.5.
        /// </summary>
        internal static void ScexFn51(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lf = state.lfcs;
            ScexFcs rf = state.rfcs;
            ScexFcs of = state.zfcs;
            int lOfs = lf.px;
            int rOfs = rf.px;
            int oOfs = of.px;
            int ri2 = rf.inc2, oi2 = of.inc2;
            int li3 = lf.inc3, ri3 = rf.inc3;
            double[] od = lf.d;
            var pr = rf.b;
            double[] od2 = of.d;
            double mulv, accv; bool ib; double cOff; int ccnt, grow, psize;
            ref bool ipfnR = ref state.ipfnR;
            grow = state.pcount2;
            while (grow > 0)
            {
                psize = state.pcount1;
                while (psize > 0)
                {
                    // No --lOfs follows this read, which is what keeps the left item fixed.
                    mulv = od[lOfs]; ib = pr[rOfs]; --rOfs; ipfnR = true; cOff = ib ? mulv : 0.0; ccnt = state.pcount0;
                    accv = cOff;
                    mulv = od[lOfs]; ib = pr[rOfs]; --rOfs; ipfnR = true; cOff = ib ? mulv : 0.0;
                    // Only the sum goes through Num.Check; the selected term needs no check.
                    ipfnR = false; cOff = Num.Check(cOff + accv);
                    while (--ccnt > 0)
                    {
                        accv = cOff;
                        mulv = od[lOfs]; ib = pr[rOfs]; --rOfs; ipfnR = true; cOff = ib ? mulv : 0.0;
                        ipfnR = false; cOff = Num.Check(cOff + accv);
                    }
                    od2[oOfs] = cOff; --oOfs;
                    if (apl.DATTN()) return;
                    rOfs += ri2;
                    --psize;
                }
                // This per-pass shift is the only point where the left position moves, so
                // consecutive passes can use different left items.
                lOfs += li3;
                rOfs += ri3;
                oOfs += oi2;
                --grow;
            }
            lf.px = lOfs;
            rf.px = rOfs;
            of.px = oOfs;
        }
        #endregion
        #region ScexFn52 — inner: multiply, dbl∘bool, single term, strided
        /// <summary>
        /// The strided single-term form of ScexFn50: one selected double per cell, with the left
        /// position moving down one, the right by rf.inc1 + 1 and the output by of.inc1 + 1.
        /// </summary>
        internal static void ScexFn52(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lf = state.lfcs;
            ScexFcs rf = state.rfcs;
            ScexFcs of = state.zfcs;
            int lOfs = lf.px;
            int rOfs = rf.px;
            int oOfs = of.px;
            int ri1 = rf.inc1 + 1;
            int oi1 = of.inc1 + 1;
            int ri2 = rf.inc2, oi2 = of.inc2;
            int li3 = lf.inc3, ri3 = rf.inc3;
            double[] od = lf.d;
            var pr = rf.b;
            double[] od2 = of.d;
            double mulv; bool ib; double cOff; int grow, psize;
            ref bool ipfnR = ref state.ipfnR;
            grow = state.pcount2;
            while (grow > 0)
            {
                psize = state.pcount1;
                while (psize > 0)
                {
                    // One read from each side per cell, followed by a strided store on the next
                    // line.
                    mulv = od[lOfs]; --lOfs; ib = pr[rOfs]; rOfs += ri1; ipfnR = true; cOff = ib ? mulv : 0.0;
                    od2[oOfs] = cOff; oOfs += oi1;
                    if (apl.DATTN()) return;
                    rOfs += ri2;
                    --psize;
                }
                lOfs += li3;
                rOfs += ri3;
                oOfs += oi2;
                --grow;
            }
            lf.px = lOfs;
            rf.px = rOfs;
            of.px = oOfs;
        }
        #endregion
        #region ScexFn53 — inner: multiply-sum, dbl∘bool, fixed left item, strided
        /// <summary>
        /// The strided form of ScexFn51: the left item stays fixed for the whole pass, right bools
        /// are read ri1 apart, and results are stored oi1 apart.
        /// </summary>
        internal static void ScexFn53(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lf = state.lfcs;
            ScexFcs rf = state.rfcs;
            ScexFcs of = state.zfcs;
            int lOfs = lf.px;
            int rOfs = rf.px;
            int oOfs = of.px;
            int ri1 = rf.inc1 + 1;
            int oi1 = of.inc1 + 1;
            int ri2 = rf.inc2, oi2 = of.inc2;
            int li3 = lf.inc3, ri3 = rf.inc3;
            double[] od = lf.d;
            var pr = rf.b;
            double[] od2 = of.d;
            double mulv, accv; bool ib; double cOff; int ccnt, grow, psize;
            ref bool ipfnR = ref state.ipfnR;
            grow = state.pcount2;
            while (grow > 0)
            {
                psize = state.pcount1;
                while (psize > 0)
                {
                    // The left position is not moved, so each term selects the same double.
                    mulv = od[lOfs]; ib = pr[rOfs]; rOfs += ri1; ipfnR = true; cOff = ib ? mulv : 0.0; ccnt = state.pcount0;
                    accv = cOff;
                    mulv = od[lOfs]; ib = pr[rOfs]; rOfs += ri1; ipfnR = true; cOff = ib ? mulv : 0.0;
                    // The bool-selected terms are summed through Num.Check with ipfnR false.
                    ipfnR = false; cOff = Num.Check(cOff + accv);
                    while (--ccnt > 0)
                    {
                        accv = cOff;
                        mulv = od[lOfs]; ib = pr[rOfs]; rOfs += ri1; ipfnR = true; cOff = ib ? mulv : 0.0;
                        ipfnR = false; cOff = Num.Check(cOff + accv);
                    }
                    od2[oOfs] = cOff; oOfs += oi1;
                    if (apl.DATTN()) return;
                    rOfs += ri2;
                    --psize;
                }
                lOfs += li3;
                rOfs += ri3;
                oOfs += oi2;
                --grow;
            }
            lf.px = lOfs;
            rf.px = rOfs;
            of.px = oOfs;
        }
        #endregion
        #region ScexFn54 — inner: multiply, dbl∘int, single term
        internal static void ScexFn54(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lf = state.lfcs;
            ScexFcs rf = state.rfcs;
            ScexFcs of = state.zfcs;
            int lOfs = lf.px;
            int rOfs = rf.px;
            int oOfs = of.px;
            int ri2 = rf.inc2, oi2 = of.inc2;
            int li3 = lf.inc3, ri3 = rf.inc3;
            double[] od = lf.d;
            int[] od2 = rf.i;
            double[] od3 = of.d;
            double mulv, rv2; int grow, psize;
            ref bool ipfnR = ref state.ipfnR;
            grow = state.pcount2;
            while (grow > 0)
            {
                psize = state.pcount1;
                while (psize > 0)
                {
                    // Both positions move down one per cell. Because there is no sum step, ipfnR
                    // is true at every return once a cell has been processed.
                    mulv = od[lOfs]; --lOfs; rv2 = Prim.ToDouble(od2[rOfs]); --rOfs; ipfnR = true; rv2 = Num.Check(mulv * rv2);
                    od3[oOfs] = rv2; --oOfs;
                    if (apl.DATTN()) return;
                    rOfs += ri2;
                    --psize;
                }
                lOfs += li3;
                rOfs += ri3;
                oOfs += oi2;
                --grow;
            }
            lf.px = lOfs;
            rf.px = rOfs;
            of.px = oOfs;
        }
        #endregion
        #region ScexFn55 — inner: multiply-sum, dbl∘int, fixed left item
        /// <summary>
        /// Multiply-sum of a fixed double left item with int right items that move down one per
        /// term, so each cell gives the left item times the sum of its right ints. Example: 0.5
        /// with right ints 4, 6 (pcount0 = 1) gives 2 + 3 = 5.
        /// </summary>
        internal static void ScexFn55(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lf = state.lfcs;
            ScexFcs rf = state.rfcs;
            ScexFcs of = state.zfcs;
            int lOfs = lf.px;
            int rOfs = rf.px;
            int oOfs = of.px;
            int ri2 = rf.inc2, oi2 = of.inc2;
            int li3 = lf.inc3, ri3 = rf.inc3;
            double[] od = lf.d;
            int[] od2 = rf.i;
            double[] od3 = of.d;
            double mulv, rv2, accv; int ccnt, grow, psize;
            ref bool ipfnR = ref state.ipfnR;
            grow = state.pcount2;
            while (grow > 0)
            {
                psize = state.pcount1;
                while (psize > 0)
                {
                    // The left position is not decremented here or after the store; it changes
                    // only by lf.inc3 after each pass.
                    mulv = od[lOfs]; rv2 = Prim.ToDouble(od2[rOfs]); --rOfs; ipfnR = true; rv2 = Num.Check(mulv * rv2); ccnt = state.pcount0;
                    accv = rv2;
                    mulv = od[lOfs]; rv2 = Prim.ToDouble(od2[rOfs]); --rOfs; ipfnR = true; rv2 = Num.Check(mulv * rv2);
                    // Each sum of the double products passes through Num.Check with ipfnR cleared
                    // beforehand.
                    ipfnR = false; rv2 = Num.Check(rv2 + accv);
                    while (--ccnt > 0)
                    {
                        accv = rv2;
                        mulv = od[lOfs]; rv2 = Prim.ToDouble(od2[rOfs]); --rOfs; ipfnR = true; rv2 = Num.Check(mulv * rv2);
                        ipfnR = false; rv2 = Num.Check(rv2 + accv);
                    }
                    od3[oOfs] = rv2; --oOfs;
                    if (apl.DATTN()) return;
                    rOfs += ri2;
                    --psize;
                }
                lOfs += li3;
                rOfs += ri3;
                oOfs += oi2;
                --grow;
            }
            lf.px = lOfs;
            rf.px = rOfs;
            of.px = oOfs;
        }
        #endregion
        #region ScexFn56 — inner: multiply, dbl∘int, single term, strided
        /// <summary>
        /// The strided single-product form of ScexFn54: the left position moves down one per cell,
        /// the right by rf.inc1 + 1 and the output by of.inc1 + 1, and each product passes through
        /// Num.Check.
        /// </summary>
        internal static void ScexFn56(ScexState state)
        {
            Apl apl = state.Apl;
            ScexFcs lf = state.lfcs;
            ScexFcs rf = state.rfcs;
            ScexFcs of = state.zfcs;
            int lOfs = lf.px;
            int rOfs = rf.px;
            int oOfs = of.px;
            int ri1 = rf.inc1 + 1;
            int oi1 = of.inc1 + 1;
            int ri2 = rf.inc2, oi2 = of.inc2;
            int li3 = lf.inc3, ri3 = rf.inc3;
            double[] od = lf.d;
            int[] od2 = rf.i;
            double[] od3 = of.d;
            double mulv, rv2; int grow, psize;
            ref bool ipfnR = ref state.ipfnR;
            grow = state.pcount2;
            while (grow > 0)
            {
                psize = state.pcount1;
                while (psize > 0)
                {
                    // The product is formed in double after the int is converted, then checked
                    // with ipfnR true.
                    mulv = od[lOfs]; --lOfs; rv2 = Prim.ToDouble(od2[rOfs]); rOfs += ri1; ipfnR = true; rv2 = Num.Check(mulv * rv2);
                    od3[oOfs] = rv2; oOfs += oi1;
                    if (apl.DATTN()) return;
                    rOfs += ri2;
                    --psize;
                }
                lOfs += li3;
                rOfs += ri3;
                oOfs += oi2;
                --grow;
            }
            // As in every kernel here, the positions are written back only when all pcount2 passes
            // finish without an early return.
            lf.px = lOfs;
            rf.px = rOfs;
            of.px = oOfs;
        }
        #endregion
    }
}
