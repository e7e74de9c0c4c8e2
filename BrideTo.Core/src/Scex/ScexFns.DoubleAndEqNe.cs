/*
 * Kernels that compare a double left operand with a right operand held as int, double or boolean
 * values, and write one boolean per result position into the zb array of zfcs. Each method copies
 * the px cursors and the inc1, inc2 and inc3 strides out of the three ScexFcs descriptors in
 * state. It then walks pcount2 rows of pcount1 results and stores the advanced cursors back into
 * px, so a later call resumes where this one stopped. Methods that read pcount0 fold a run of
 * comparisons into one result with a logical AND while holding the left value fixed; the others
 * store one comparison per result. The test is whether Num.qctcomp under tolerance apl.QuadCT
 * returns zero: methods up to ScexFn782 store that test as it is, and from ScexFn783 on they store
 * its negation.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
    public partial class ScexFns
    {
        /*-----------------------------------------------------------------*/
        /* ScexLaqR1RE                                                     */
        /*-----------------------------------------------------------------*/
        internal static void ScexFn776(ScexState state)
        {
        /* a{<>=}[ra/z,]ib                                                 */
        /*-----------------------------------------------------------------*/
            Apl  apl  = state.Apl;
            // Reduction form with an int right operand. The left double at lptr is compared with a
            // run of right elements read one slot at a time going backwards, the run is ANDed into
            // one boolean, and that boolean is written backwards into zb. lptr moves only by ls3
            // between rows, so one left value serves every result of a row.
            double  ctol  = apl.QuadCT; /* info already in caller's frame */
            ScexFcs  lfcs = state.lfcs;
            ScexFcs  rfcs = state.rfcs;
            ScexFcs  zfcs = state.zfcs;
            // Local working copies of the three cursors. They reach px again only through the
            // write-back at the end of the method.
            int  lptr = lfcs.px;
            int  rptr = rfcs.px;
            int  zptr = zfcs.px;
            int  rs2  = rfcs.inc2;
            int  zs2  = zfcs.inc2;
            int  ls3  = lfcs.inc3;
            int  rs3  = rfcs.inc3;
            // Casts fix the storage kinds this method accepts: doubles on the left, ints on the
            // right, booleans for the result. A descriptor holding another kind fails here with an
            // invalid cast before any result is written.
            double[]  ld = (double[]) lfcs.d;
            int[]  ri = (int[]) rfcs.i;
            BoolArray  zb = (BoolArray) zfcs.b;

            bool  comp, pair_and;
            double  a1, a2;
            bool  e1b, e2b;
            int  count0, count1, count2;

            // The loops run pcount2 rows of pcount1 results each. A count of zero or below skips
            // its loop entirely, so nothing is written and the cursors are stored back unchanged.
            for (count2 = state.pcount2;
                    count2 > 0; count2--) {
                for (count1 = state.pcount1;
                        count1 > 0; count1--) {
                    a1 = ld[lptr];

                    // This comparison happens before the do loop and seeds pair_and, so it belongs
                    // to the same run as the comparisons inside the loop.
                    a2 = Prim.ToDouble (ri[rptr]);
                    rptr--;
                    state.ipfnR = true;
                    comp = (Num.qctcomp (a1, a2, ctol) == 0);
                    // The do-while body always runs at least once, so each result consumes 1 +
                    // max(pcount0, 1) right elements. With pcount0 = 3 that is four comparisons,
                    // reading rptr, rptr - 1, rptr - 2 and rptr - 3, after which rptr sits one
                    // slot below the last element read.
                    count0 = state.pcount0;
                    do {
                        pair_and = comp;

                        a1 = ld[lptr];

                        a2 = Prim.ToDouble (ri[rptr]);
                        rptr--;
                        state.ipfnR = true;
                        comp = (Num.qctcomp (a1, a2, ctol) == 0);
                        e1b = comp;
                        e2b = pair_and;
                        state.ipfnR = false;
                        // The non-short-circuit & means every comparison in the run is made, and
                        // sets ipfnR, even after a false one. ipfnR is left false at the end of
                        // each run.
                        comp = e1b & e2b;
                    } while (--count0 > 0);
                    zb[zptr] = comp;
                    zptr--;
    
                    // If DATTN reports true, the method returns before the write-back at the end.
                    // lfcs.px, rfcs.px and zfcs.px then still hold their entry values, although zb
                    // may already contain some results.
                    if (apl.DATTN ()) return;
                    // An extra right-hand skip of rs2 is added after every result. After each full
                    // row, ls3, rs3 and zs2 move the left, right and result cursors once more.
                    rptr += rs2;
                } /* for count1 */
                lptr += ls3;
                rptr += rs3;
                zptr += zs2;
            } /* for count2 */

            /* restore pointers */
            lfcs.px = lptr;
            rfcs.px = rptr;
            zfcs.px = zptr;
            return;
        } /* end of ScexLaqR1RE                                            */


        /*-----------------------------------------------------------------*/
        /* ScexLaqBRE                                                      */
        /*-----------------------------------------------------------------*/
        internal static void ScexFn777(ScexState state)
        {
            // Element form: one comparison per result, with no pcount0 run. The left cursor steps
            // back one slot per result, while the right and result cursors move by strides built
            // from inc1.
            Apl  apl  = state.Apl;
            double  ctol  = apl.QuadCT; /* info already in caller's frame */
            ScexFcs  lfcs = state.lfcs;
            ScexFcs  rfcs = state.rfcs;
            ScexFcs  zfcs = state.zfcs;
            int  lptr = lfcs.px;
            int  rptr = rfcs.px;
            int  zptr = zfcs.px;
            // The per-element step is inc1 + 1. With inc1 = 2, rs1 is 3, so after each result the
            // right cursor has moved 3 + rs2 slots and the result cursor zs1 = zfcs.inc1 + 1
            // slots.
            int  rs1  = rfcs.inc1 + 1;
            int  zs1  = zfcs.inc1 + 1;
            int  rs2  = rfcs.inc2;
            int  zs2  = zfcs.inc2;
            int  ls3  = lfcs.inc3;
            int  rs3  = rfcs.inc3;
            double[]  ld  = (double[])  lfcs.d;
            int[]     ri  = (int[])     rfcs.i;
            BoolArray zb  = (BoolArray) zfcs.b;

            double  a1;
            double  a2;
            bool  eval;

            // Despite the variable names, the outer loop counts state.pcount2 and the inner loop
            // counts state.pcount1, the same as in the other methods.
            for (int count1 = state.pcount2;
                    count1 > 0; count1--) {
                for (int count0 = state.pcount1;
                        count0 > 0; count0--) {
                    a1 = ld[lptr];       
                    lptr--;              

                    a2 = Prim.ToDouble (ri[rptr]);
                    rptr += rs1;

                    // This method never clears ipfnR, so after any comparison it is left true.
                    state.ipfnR = true;
                    // A true result means qctcomp returned zero for the pair under tolerance ctol.
                    eval = (Num.qctcomp (a1, a2, ctol) == 0);

                    zb[zptr] = eval;    
                    zptr    += zs1;

                    // A true DATTN stops the method without storing the cursors back, so a resumed
                    // call would restart from the entry positions.
                    if (apl.DATTN ()) return;
                    rptr += rs2;
                } 

                lptr  += ls3;
                rptr  += rs3;
                zptr  += zs2;
            } 
            lfcs.px = lptr;
            rfcs.px = rptr;
            zfcs.px = zptr;
            return;
        } /* end of ScexLaqBRE                                             */

        /*-----------------------------------------------------------------*/
        /* ScexLaqBSE                                                      */
        /*-----------------------------------------------------------------*/
        internal static void ScexFn778(ScexState state)
        {
            // Reduction form with an int right operand, like ScexFn776, except that the right
            // cursor advances by rs1 per comparison and each ANDed result is written forward by
            // zs1. The left value at lptr is fixed for a whole row and moves only by ls3.
            Apl  apl  = state.Apl;

            double  ctol;

            double a1, a2;

            bool  comp, pair_and, eval;

            ScexFcs  lfcs = state.lfcs;
            ScexFcs  rfcs = state.rfcs;
            ScexFcs  zfcs = state.zfcs;
            int  lptr = lfcs.px;
            int  rptr = rfcs.px;
            int  zptr = zfcs.px;
            // rs1 is applied once per comparison inside a run, and zs1 once per stored result. rs2
            // is added after each result and rs3 after each row.
            int  rs1  = rfcs.inc1 + 1;
            int  zs1  = zfcs.inc1 + 1;
            int  rs2  = rfcs.inc2;
            int  zs2  = zfcs.inc2;
            int  ls3  = lfcs.inc3;
            int  rs3  = rfcs.inc3;
            double[]  ld = (double[]) lfcs.d;
            int[]     ri  = (int[])     rfcs.i;
            BoolArray zb  = (BoolArray) zfcs.b;

            int  array3, array2, array0;
            ctol = apl.QuadCT; /* get this from caller's frame */

            for (array3 = state.pcount2; 
                    array3 > 0; array3--) {
                for (array2 = state.pcount1;
                        array2 > 0; array2--) {
                    a1 = ld[lptr];

                    // The seed comparison uses the first right element of the run. Each pass of
                    // the do loop then reads the next element at a further rs1.
                    a2 = Prim.ToDouble (ri[rptr]);
                    rptr += rs1;
                    state.ipfnR = true;
                    comp = (Num.qctcomp (a1, a2, ctol) == 0);
                    // Because this is a do-while, a pcount0 of zero or below still makes one more
                    // comparison, giving two per result.
                    array0 = state.pcount0;
                    do {
                        pair_and = comp;

                        a1 = ld[lptr];

                        a2 = Prim.ToDouble (ri[rptr]);
                        rptr += rs1;
                        state.ipfnR = true;
                        comp = (Num.qctcomp (a1, a2, ctol) == 0);
                        eval = comp;
                        state.ipfnR = false;
                        // eval & pair_and keeps a running AND, so the stored value is true only
                        // when every pair in the run returned zero from qctcomp.
                        comp = eval & pair_and;
                    } while (--array0 > 0);
                    zb[zptr] = comp;
                    zptr += zs1;
    
                    // An early return here leaves the three px fields at their entry values.
                    if (apl.DATTN()) return;
                    rptr += rs2;
                }
                lptr += ls3;
                rptr += rs3;
                zptr += zs2;
            }
            lfcs.px = lptr;
            rfcs.px = rptr;
            zfcs.px = zptr;
            return;
        } /* end of ScexLaqBSE                                   */

        /*-----------------------------------------------------------------*/
        /* ScexLaqR1DE                                                     */
        /*-----------------------------------------------------------------*/
        internal static void ScexFn779(ScexState state)
        {
        /* a{<>=}[radb/z,]i;                                               */
        /*-----------------------------------------------------------------*/
            Apl  apl  = state.Apl;
            // Element form with double arrays on both sides. Left, right and result cursors each
            // step back one slot per result, and rs2 adds an extra right skip after every result.
            double  ctol  = apl.QuadCT; /* info already in caller's frame */
            ScexFcs  lfcs = state.lfcs;
            ScexFcs  rfcs = state.rfcs;
            ScexFcs  zfcs = state.zfcs;
            int  lptr = lfcs.px;
            int  rptr = rfcs.px;
            int  zptr = zfcs.px;
            int  rs2  = rfcs.inc2;
            int  zs2  = zfcs.inc2;
            int  ls3  = lfcs.inc3;
            int  rs3  = rfcs.inc3;
            double[]  ld = (double[]) lfcs.d;
            double[]  rd  = (double[]) rfcs.d;
            BoolArray  zb = (BoolArray) zfcs.b;

            bool  comp;
            double  a1, a2;
            int  count1, count2;

            for (count2 = state.pcount2;
                    count2 > 0; count2--) {
                for (count1 = state.pcount1;
                        count1 > 0; count1--) {
                    a1 = ld[lptr];
                    lptr--;

                    a2 = rd[rptr];
                    rptr--;
                    state.ipfnR = true;
                    // Both operands are already doubles, so no conversion is needed before the
                    // tolerant comparison.
                    comp = (Num.qctcomp (a1, a2, ctol) == 0);
                    zb[zptr] = comp;
                    zptr--;
    
                    // This poll happens after the store, so a result is written before the method
                    // can stop.
                    if (apl.DATTN ()) return;
                    rptr += rs2;
                } /* for count1 */
                // After each row of pcount1 results, the row strides are added to all three
                // cursors. With pcount1 = 4, the left cursor has moved -4 + ls3 over the row.
                lptr += ls3;
                rptr += rs3;
                zptr += zs2;
            } /* for count2 */

            /* restore pointers */
            lfcs.px = lptr;
            rfcs.px = rptr;
            zfcs.px = zptr;

            return;
        } /* end of ScexLaqR1DE                                            */


        /*-----------------------------------------------------------------*/
        /* ScexLaqBDE                                                      */
        /*-----------------------------------------------------------------*/
        internal static void ScexFn780(ScexState state)
        {
            Apl  apl  = state.Apl;
            // Reduction form with double arrays on both sides, read backwards. A run of right
            // elements is compared against the single left value at lptr, and the ANDed result is
            // written backwards into zb.
            double  ctol  = apl.QuadCT; /* info already in caller's frame */
            ScexFcs  lfcs = state.lfcs;
            ScexFcs  rfcs = state.rfcs;
            ScexFcs  zfcs = state.zfcs;
            int  lptr = lfcs.px;
            int  rptr = rfcs.px;
            int  zptr = zfcs.px;
            int  rs2  = rfcs.inc2;
            int  zs2  = zfcs.inc2;
            int  ls3  = lfcs.inc3;
            int  rs3  = rfcs.inc3;
            double[]  ld  = (double[])  lfcs.d;
            double[]  rd  = (double[])  rfcs.d;
            BoolArray zb  = (BoolArray) zfcs.b;

            bool  comp, pair_and;
            double  a1, a2;
            bool e1b, e2b;
            int  count0, count1, count2;

            for (count2 = state.pcount2;
                    count2 > 0; count2--) {
                for (count1 = state.pcount1;
                        count1 > 0; count1--) {
                    // lptr is not changed in the inner loops, so this read and the one inside the
                    // do loop return the same value throughout the row.
                    a1 = ld[lptr];       

                    a2 = rd[rptr];
                    rptr--;
                    state.ipfnR = true;
                    comp = (Num.qctcomp (a1, a2, ctol) == 0);
                    // Each result uses 1 + max(pcount0, 1) right doubles, read downward from the
                    // current rptr.
                    count0 = state.pcount0;
                    do {
                        pair_and = comp;

                        a1 = ld[lptr];       

                        a2 = rd[rptr];
                        rptr--;
                        state.ipfnR = true;
                        comp = (Num.qctcomp (a1, a2, ctol) == 0);
                        e1b = comp;
                        e2b = pair_and;
                        state.ipfnR = false;
                        // Once a pair differs, comp stays false for the rest of the run, but the
                        // remaining pairs are still compared.
                        comp = e1b & e2b;
                    } while (--count0 > 0);
                    zb[zptr] = comp;
                    zptr--;

                    // Returning here skips the px write-back, so the descriptors do not record how
                    // far the method got.
                    if (apl.DATTN ()) return;
                    rptr += rs2;
                } /* for pcount1 */

                lptr += ls3;
                rptr += rs3;
                zptr += zs2;
            } /* for pcount2 */

            lfcs.px = lptr;
            rfcs.px = rptr;
            zfcs.px = zptr;
            return;
        } /* end of ScexLaqBDE                                             */


        /*-----------------------------------------------------------------*/
        /* ScexLaqBDSE                                                     */
        /*-----------------------------------------------------------------*/
        internal static void ScexFn781(ScexState state)
        {
            // Element form with double arrays on both sides. The left value is read backwards one
            // slot per result, and the right and result cursors move forward by inc1 + 1 per
            // result, plus inc2 per result and inc3 per row.
            Apl  apl  = state.Apl;

            double  ctol;

            double a1, a2;

            bool  comp;

            ScexFcs  lfcs = state.lfcs;
            ScexFcs  rfcs = state.rfcs;
            ScexFcs  zfcs = state.zfcs;
            int  lptr = lfcs.px;
            int  rptr = rfcs.px;
            int  zptr = zfcs.px;
            int  rs1  = rfcs.inc1 + 1;
            int  zs1  = zfcs.inc1 + 1;
            int  rs2  = rfcs.inc2;
            int  zs2  = zfcs.inc2;
            int  ls3  = lfcs.inc3;
            int  rs3  = rfcs.inc3;
            double[]  ld = (double[]) lfcs.d;
            double[]  rd  = (double[])  rfcs.d;
            BoolArray zb  = (BoolArray) zfcs.b;

            int  array3, array2;
            
            // The tolerance is read once, before the loops, and used unchanged for every
            // comparison.
            ctol = apl.QuadCT; /* get this from caller's frame */

            for (array3 = state.pcount2; 
                    array3 > 0; array3--) {
                for (array2 = state.pcount1;
                        array2 > 0; array2--) {
                    a1 = ld[lptr];
                    lptr--;

                    // After this read, rptr moves by rs1 and then by rs2 before the next result.
                    // With rs1 = 1 and rs2 = 0, consecutive right elements are read.
                    a2 = rd[rptr];
                    rptr += rs1;
                    state.ipfnR = true;
                    comp = (Num.qctcomp (a1, a2, ctol) == 0);
                    // The boolean is written at zptr, which then moves by zs1 to the next result
                    // position.
                    zb[zptr] = comp;
                    zptr += zs1;
    
                    if (apl.DATTN ()) return;
                    rptr += rs2;
                }
                lptr += ls3;
                rptr += rs3;
                zptr += zs2;
            }
            lfcs.px = lptr;
            rfcs.px = rptr;
            zfcs.px = zptr;
            return;
        } /* end of ScexLaqBDSE                                            */
 
        /*-----------------------------------------------------------------*/
        /* ScexLaqC1RE                                                     */
        /*-----------------------------------------------------------------*/
        internal static void ScexFn782(ScexState state)
        {
        /* a{<>=}[ra/z,]ic                                                 */
        /*-----------------------------------------------------------------*/
            Apl  apl  = state.Apl;
            // Reduction form with double arrays on both sides and strided right access. The left
            // value at lptr stays fixed over each row, while each run of right elements is read at
            // steps of rs1, ANDed, and written forward by zs1.
            double  ctol  = apl.QuadCT; /* info already in caller's frame */
            ScexFcs  lfcs = state.lfcs;
            ScexFcs  rfcs = state.rfcs;
            ScexFcs  zfcs = state.zfcs;
            int  lptr = lfcs.px;
            int  rptr = rfcs.px;
            int  zptr = zfcs.px;
            int  rs1  = rfcs.inc1 + 1;
            int  zs1  = zfcs.inc1 + 1;
            int  rs2  = rfcs.inc2;
            int  zs2  = zfcs.inc2;
            int  ls3  = lfcs.inc3;
            int  rs3  = rfcs.inc3;
            double[]  ld = (double[]) lfcs.d;
            double[]  rd = (double[]) rfcs.d;
            BoolArray   zb = (BoolArray) zfcs.b;

            bool  comp, pair_and;
            double  a1, a2;
            bool  e1b, e2b;
            int  count0, count1, count2;

            for (count2 = state.pcount2;
                    count2 > 0; count2--) {
                for (count1 = state.pcount1;
                        count1 > 0; count1--) {
                    a1 = ld[lptr];

                    // The seed comparison for the run. Together with the do loop it reads 1 +
                    // max(pcount0, 1) right elements spaced rs1 apart.
                    a2 = rd[rptr];
                    rptr += rs1;
                    state.ipfnR = true;
                    comp = (Num.qctcomp (a1, a2, ctol) == 0);
                    count0 = state.pcount0;
                    do {
                        pair_and = comp;

                        a1 = ld[lptr];

                        a2 = rd[rptr];
                        rptr += rs1;
                        state.ipfnR = true;
                        comp = (Num.qctcomp (a1, a2, ctol) == 0);
                        e1b = comp;
                        e2b = pair_and;
                        state.ipfnR = false;
                        // The running AND of the equality tests becomes the single stored value
                        // for this result.
                        comp = e1b & e2b;
                    } while (--count0 > 0);
                    zb[zptr] = comp;
                    zptr += zs1;
    
                    // If DATTN reports true, the partial results stay in zb and the px fields are
                    // not updated.
                    if (apl.DATTN ()) return;
                    rptr += rs2;
                } /* for count1 */
                lptr += ls3;
                rptr += rs3;
                zptr += zs2;
            } /* for count2 */

            /* restore pointers */
            lfcs.px = lptr;
            rfcs.px = rptr;
            zfcs.px = zptr;

            return;
        } /* end of ScexLaqC1RE                                            */

        /*-----------------------------------------------------------------*/
        /* ScexLaqR1IE                                                     */
        /*-----------------------------------------------------------------*/
        internal static void ScexFn783(ScexState state)
        {
            /* a{<>=}[ra/z,]ib                                             */
            /*-------------------------------------------------------------*/
               Apl  apl  = state.Apl;
               // Element form with a boolean right operand read backwards. Here the stored value
               // is the negation of the zero test, so a result is true when qctcomp returns
               // nonzero for the pair.
               double  ctol  = apl.QuadCT; /* info already in caller frame */
                                           /* memory */
               ScexFcs  lfcs = state.lfcs;
               ScexFcs  rfcs = state.rfcs;
               ScexFcs  zfcs = state.zfcs;
               int  lptr = lfcs.px;
               int  rptr = rfcs.px;
               int  zptr = zfcs.px;
               int  rs2  = rfcs.inc2;
               int  zs2  = zfcs.inc2;
               int  ls3  = lfcs.inc3;
               int  rs3  = rfcs.inc3;
               double[]  ld = (double[]) lfcs.d;
               BoolArray   rb = (BoolArray) rfcs.b;
               BoolArray   zb = (BoolArray) zfcs.b;

               bool  comp;
               double  a1;
               int  count1, count2;

               for (count2 = state.pcount2;
                       count2 > 0; count2--) {
                   for (count1 = state.pcount1;
                           count1 > 0; count1--) {
                       a1 = ld[lptr];
                       lptr--;

                       state.ipfnR = true;
                       comp = (Num.qctcomp (a1, 
                               Prim.ToDouble (rb[rptr]), ctol) != 0); 
                       // The right cursor moves after the comparison because the comparison reads
                       // rb[rptr] inline.
                       rptr--;
                       zb[zptr] = comp;
                       zptr--;
    
                       // The poll comes after the result is stored; returning here leaves the
                       // three px fields at their entry values.
                       if (apl.DATTN ()) return;
                       rptr += rs2;
                   } /* for count1 */
                   lptr += ls3;
                   rptr += rs3;
                   zptr += zs2;
               } /* for count2 */
    
               /* restore pointers */
               lfcs.px = lptr;
               rfcs.px = rptr;
               zfcs.px = zptr;

               return;
        } /* end of ScexLaqR1IE                                            */

        /*-----------------------------------------------------------------*/
        /* ScexLaqBIE                                                      */
        /*-----------------------------------------------------------------*/
        internal static void ScexFn784(ScexState state)
        {
            /* Boolean relops rinq handler */

            Apl  apl  = state.Apl;
            // Reduction form with a boolean right operand read backwards. Each stored value is the
            // AND of the nonzero tests over a run, so it is true only when qctcomp returns nonzero
            // for every right element of the run against the fixed left value.
            double  ctol  = apl.QuadCT; /* info already in caller frame */
                                        /* memory */
            ScexFcs  lfcs = state.lfcs;
            ScexFcs  rfcs = state.rfcs;
            ScexFcs  zfcs = state.zfcs;
            int  lptr = lfcs.px;
            int  rptr = rfcs.px;
            int  zptr = zfcs.px;
            int  rs2  = rfcs.inc2;
            int  zs2  = zfcs.inc2;
            int  ls3  = lfcs.inc3;
            int  rs3  = rfcs.inc3;
            double[]  ld  = (double[])  lfcs.d;
            BoolArray rb  = (BoolArray) rfcs.b;
            BoolArray zb  = (BoolArray) zfcs.b;

            bool  comp, pair_and;
            double  a1;
            bool e1b, e2b;
            int  count0, count1, count2;
        
            for (count2 = state.pcount2;
                    count2 > 0; count2--) {
                for (count1 = state.pcount1;
                        count1 > 0; count1--) {
                    // lptr is not moved in the inner loops, so every run in this row compares
                    // against the same left double.
                    a1 = ld[lptr];       

                    state.ipfnR = true;
                    comp = (Num.qctcomp (a1, 
                                Prim.ToDouble (rb[rptr]), ctol) != 0); 
                    rptr--;
                    // The do loop executes at least once, so a run always covers at least two
                    // right elements, even when pcount0 is zero or below.
                    count0 = state.pcount0;
                    do {
                        pair_and = comp;

                        a1 = ld[lptr];       

                        state.ipfnR = true;
                        comp = (Num.qctcomp (a1, 
                                    Prim.ToDouble (rb[rptr]), ctol) != 0); 
                        rptr--;
                        e1b = comp;
                        e2b = pair_and;
                        state.ipfnR = false;
                        // Every nonzero test in the run is evaluated before the AND is complete,
                        // and ipfnR ends each run as false.
                        comp = e1b & e2b;
                    } while (--count0 > 0);

                    zb[zptr] = comp;
                    zptr--;
    
                    if (apl.DATTN()) return;
                    rptr += rs2;
                } /* for pcount1 */
                // Only the row strides move the left cursor in this method.
                lptr += ls3;
                rptr += rs3;
                zptr += zs2;
            } /* for pcount2 */

            lfcs.px = lptr;
            rfcs.px = rptr;
            zfcs.px = zptr;

            return;
        } /* end of ScexLaqBIE                                             */

        /*-----------------------------------------------------------------*/
        /* ScexLaqBISE                                                     */
        /*-----------------------------------------------------------------*/
        internal static void ScexFn785(ScexState state)
        {
            // Element form with a boolean right operand and strided right and result cursors. The
            // left value is read backwards one slot per result, and each stored value is true when
            // qctcomp returns nonzero.
            Apl  apl  = state.Apl;

            double  ctol;
            double a1;
            bool  comp;

            ScexFcs  lfcs = state.lfcs;
            ScexFcs  rfcs = state.rfcs;
            ScexFcs  zfcs = state.zfcs;
            int  lptr = lfcs.px;
            int  rptr = rfcs.px;
            int  zptr = zfcs.px;
            int  rs1  = rfcs.inc1 + 1;
            int  zs1  = zfcs.inc1 + 1;
            int  rs2  = rfcs.inc2;
            int  zs2  = zfcs.inc2;
            int  ls3  = lfcs.inc3;
            int  rs3  = rfcs.inc3;
            double[]  ld = (double[]) lfcs.d;
            BoolArray rb  = (BoolArray) rfcs.b;
            BoolArray zb  = (BoolArray) zfcs.b;

            int  array3, array2;

            // The tolerance is read after the locals are set up and before any comparison, and is
            // used unchanged for the whole call.
            ctol = apl.QuadCT; /* get this from caller frame */

            for (array3 = state.pcount2; 
                    array3 > 0; array3--) {
                for (array2 = state.pcount1;
                        array2 > 0; array2--) {
                    a1 = ld[lptr];
                    lptr--;

                    state.ipfnR = true;
                    comp = (Num.qctcomp (a1, 
                            Prim.ToDouble (rb[rptr]), ctol) != 0);
                    rptr += rs1;
                    zb[zptr] = comp;
                    zptr += zs1;
    
                    // A true DATTN ends the call with results possibly written to zb but with the
                    // px fields unchanged.
                    if (apl.DATTN ()) return;
                    rptr += rs2;
                }
                lptr += ls3;
                rptr += rs3;
                zptr += zs2;
            }
            lfcs.px = lptr;
            rfcs.px = rptr;
            zfcs.px = zptr;
            return;
        } /* end of ScexLaqBISE                                            */
 
        /*-----------------------------------------------------------------*/
        /* ScexLaqR1DE                                                     */
        /*-----------------------------------------------------------------*/
        internal static void ScexFn786(ScexState state)
        {
        /* a{<>=}[ra/z,]ic                                                 */
        /*-----------------------------------------------------------------*/
            Apl  apl  = state.Apl;
            // Reduction form with a boolean right operand and strided right and result cursors.
            // Each run of right elements spaced rs1 apart is tested for a nonzero qctcomp result
            // against the fixed left value, ANDed, and written forward by zs1.
            double  ctol  = apl.QuadCT; /* info already in caller's frame */
            ScexFcs  lfcs = state.lfcs;
            ScexFcs  rfcs = state.rfcs;
            ScexFcs  zfcs = state.zfcs;
            int  lptr = lfcs.px;
            int  rptr = rfcs.px;
            int  zptr = zfcs.px;
            int  rs1  = rfcs.inc1 + 1;
            int  zs1  = zfcs.inc1 + 1;
            int  rs2  = rfcs.inc2;
            int  zs2  = zfcs.inc2;
            int  ls3  = lfcs.inc3;
            int  rs3  = rfcs.inc3;
            double[]  ld = (double[]) lfcs.d;
            BoolArray   rb = (BoolArray) rfcs.b;
            BoolArray   zb = (BoolArray) zfcs.b;

            bool  comp, pair_and;
            double  a1, a2;
            bool  e1b, e2b;
            int  count0, count1, count2;

            for (count2 = state.pcount2;
                    count2 > 0; count2--) {
                for (count1 = state.pcount1;
                        count1 > 0; count1--) {
                    a1 = ld[lptr];

                    // The seed of the run, using the first right boolean after conversion to
                    // double.
                    a2 = Prim.ToDouble (rb[rptr]);
                    rptr += rs1;
                    state.ipfnR = true;
                    comp = (Num.qctcomp (a1, a2, ctol) != 0);
                    // With pcount0 = 2 the run makes three comparisons, and rptr moves 3 × rs1
                    // before the rs2 skip.
                    count0 = state.pcount0;
                    do {
                        pair_and = comp;

                        a1 = ld[lptr];

                        a2 = Prim.ToDouble (rb[rptr]);
                        rptr += rs1;
                        state.ipfnR = true;
                        comp = (Num.qctcomp (a1, a2, ctol) != 0);
                        e1b = comp;
                        e2b = pair_and;
                        state.ipfnR = false;
                        // The stored value is true only if all comparisons in the run returned
                        // nonzero.
                        comp = e1b & e2b;
                    } while (--count0 > 0);
                    zb[zptr] = comp;
                    zptr += zs1;
    
                    if (apl.DATTN ()) return;
                    rptr += rs2;
                } /* for count1 */
                lptr += ls3;
                rptr += rs3;
                zptr += zs2;
            } /* for count2 */

            /* restore pointers */
            lfcs.px = lptr;
            rfcs.px = rptr;
            zfcs.px = zptr;

            return;
        } /* end of ScexLaqR1DE                                            */

        /*-----------------------------------------------------------------*/
        /* ScexLaqBI1E                                                     */
        /*-----------------------------------------------------------------*/
        internal static void ScexFn787(ScexState state)
        {
            Apl  apl  = state.Apl;
            // Element form with an int right operand, all cursors stepping backwards. Each stored
            // value is true when qctcomp returns nonzero for the left double and the converted
            // int.
            double  ctol  = apl.QuadCT; /* info already in caller frame */
                                        /* memory */
            ScexFcs  lfcs = state.lfcs;
            ScexFcs  rfcs = state.rfcs;
            ScexFcs  zfcs = state.zfcs;
            int  lptr = lfcs.px;
            int  rptr = rfcs.px;
            int  zptr = zfcs.px;
            int  rs2  = rfcs.inc2;
            int  zs2  = zfcs.inc2;
            int  ls3  = lfcs.inc3;
            int  rs3  = rfcs.inc3;
            double[]  ld  = (double[])  lfcs.d;
            int[]     ri  = (int[])     rfcs.i;
            BoolArray zb  = (BoolArray) zfcs.b;

            bool  comp;
            double  a1;
            int  count1, count2;
        
            for (count2 = state.pcount2;
                    count2 > 0; count2--) {
                for (count1 = state.pcount1;
                        count1 > 0; count1--) {
                    a1 = ld[lptr];       
                    lptr--;              

                    state.ipfnR = true;
                    comp = (Num.qctcomp (a1, 
                                Prim.ToDouble (ri[rptr]), ctol) != 0); 
                    rptr--;

                    zb[zptr] = comp;
                    zptr--;
    
                    // DATTN is polled once per stored result. Returning here skips the px
                    // write-back.
                    if (apl.DATTN()) return;
                    rptr += rs2;
                } /* for pcount1 */
                // After pcount1 results the left cursor has moved back pcount1 slots, and ls3 then
                // adds the row step.
                lptr += ls3;
                rptr += rs3;
                zptr += zs2;
            } /* for pcount2 */

            lfcs.px = lptr;
            rfcs.px = rptr;
            zfcs.px = zptr;

            return;
        } /* end of ScexLaqBI1E                                            */

        /*-----------------------------------------------------------------*/
        /* ScexLaqBI1SE                                                    */
        /*-----------------------------------------------------------------*/
        internal static void ScexFn788(ScexState state)
        {
            // Reduction form with an int right operand read backwards. Each result is the AND of
            // nonzero tests over a run of 1 + max(pcount0, 1) right ints against the left value at
            // lptr, which stays fixed for the whole row.
            Apl  apl  = state.Apl;

            double  ctol;
            double a1;
            bool  comp, pair_and, eval;

            ScexFcs  lfcs = state.lfcs;
            ScexFcs  rfcs = state.rfcs;
            ScexFcs  zfcs = state.zfcs;
            int  lptr = lfcs.px;
            int  rptr = rfcs.px;
            int  zptr = zfcs.px;
            int  rs2  = rfcs.inc2;
            int  zs2  = zfcs.inc2;
            int  ls3  = lfcs.inc3;
            int  rs3  = rfcs.inc3;
            double[]  ld = (double[]) lfcs.d;
            int[]     ri  = (int[])     rfcs.i;
            BoolArray zb  = (BoolArray) zfcs.b;

            int  array3, array2, array0;

            ctol = apl.QuadCT; /* get this from caller frame */

            for (array3 = state.pcount2; 
                    array3 > 0; array3--) {
                for (array2 = state.pcount1;
                        array2 > 0; array2--) {
                    a1 = ld[lptr];

                    // This seed comparison decrements rptr after reading, so the first pass of the
                    // do loop reads the next lower int.
                    state.ipfnR = true;
                    comp = (Num.qctcomp (a1, 
                            Prim.ToDouble (ri[rptr]), ctol) != 0);
                    rptr--;
                    array0 = state.pcount0;
                    do {
                        pair_and = comp;

                        a1 = ld[lptr];

                        state.ipfnR = true;
                        comp = (Num.qctcomp (a1, 
                                    Prim.ToDouble (ri[rptr]), ctol) != 0);
                        eval = comp;
                        state.ipfnR = false;
                        comp = eval & pair_and;
                        // The decrement comes after the AND rather than after the read. The cursor
                        // still moves one slot per comparison, the same as in ScexFn776.
                        rptr--;
                    } while (--array0 > 0);
                    zb[zptr] = comp;
                    zptr--;
    
                    // An early return leaves all three px fields as they were on entry.
                    if (apl.DATTN ()) return;
                    rptr += rs2;
                }
                lptr += ls3;
                rptr += rs3;
                zptr += zs2;
            }
            lfcs.px = lptr;
            rfcs.px = rptr;
            zfcs.px = zptr;
            return;
        } /* end of ScexLaqBI1SE                                            */

        /// <summary>
        /// Element form with an int right operand and strided cursors. The left double is read
        /// backwards one slot per result; the right cursor moves by inc1 + 1 and then inc2 per
        /// result, and the result cursor by inc1 + 1 per result, plus inc3 and inc2 per row. Each
        /// stored value is true when qctcomp returns nonzero. If DATTN reports true after a store,
        /// the method returns without updating any px field.
        /// </summary>
        internal static void ScexFn789(ScexState state)
        {
            Apl  apl  = state.Apl;
            double  ctol  = apl.QuadCT; /* info already in caller's frame */
            ScexFcs  lfcs = state.lfcs;
            ScexFcs  rfcs = state.rfcs;
            ScexFcs  zfcs = state.zfcs;
            int  lptr = lfcs.px;
            int  rptr = rfcs.px;
            int  zptr = zfcs.px;
            int  rs1  = rfcs.inc1 + 1;
            int  zs1  = zfcs.inc1 + 1;
            int  rs2  = rfcs.inc2;
            int  zs2  = zfcs.inc2;
            int  ls3  = lfcs.inc3;
            int  rs3  = rfcs.inc3;
            double[]  ld  = (double[])  lfcs.d;
            int[]     ri  = (int[])     rfcs.i;
            BoolArray zb  = (BoolArray) zfcs.b;

            double  a1, a2;
            bool  comp;
            int  count1, count2;

            for (count2 = state.pcount2;
                    count2 > 0; count2--) {
                for (count1 = state.pcount1;
                        count1 > 0; count1--) {
                    a1 = ld[lptr];
                    lptr--;

                    // The int element is converted to double before the comparison. rs1 then moves
                    // the cursor to the next element's slot.
                    a2 = Prim.ToDouble (ri[rptr]);
                    rptr += rs1;
                    state.ipfnR = true;
                    comp = (Num.qctcomp (a1, a2, ctol) != 0);
                    zb[zptr] = comp;
                    zptr += zs1;

                    // The poll follows the store, so every completed comparison is already in zb
                    // when the method stops.
                    if (apl.DATTN ()) return;
                    rptr += rs2;
                } /* for count1 */
                lptr += ls3;
                rptr += rs3;
                zptr += zs2;
            } /* for count2 */

            lfcs.px = lptr;
            rfcs.px = rptr;
            zfcs.px = zptr;
            return;
        }

        /// <summary>
        /// Reduction form with an int right operand and strided cursors. For each result, a run of
        /// 1 + max(pcount0, 1) ints spaced rs1 apart is compared against the single left value at
        /// lptr, which stays fixed for the row. The stored value is the AND of the nonzero tests,
        /// written forward by zs1. ipfnR is set before each comparison and cleared after each AND
        /// step.
        /// </summary>
        internal static void ScexFn790(ScexState state)
        {
            Apl  apl  = state.Apl;
            double  ctol  = apl.QuadCT; /* info already in caller's frame */
            ScexFcs  lfcs = state.lfcs;
            ScexFcs  rfcs = state.rfcs;
            ScexFcs  zfcs = state.zfcs;
            int  lptr = lfcs.px;
            int  rptr = rfcs.px;
            int  zptr = zfcs.px;
            int  rs1  = rfcs.inc1 + 1;
            int  zs1  = zfcs.inc1 + 1;
            int  rs2  = rfcs.inc2;
            int  zs2  = zfcs.inc2;
            int  ls3  = lfcs.inc3;
            int  rs3  = rfcs.inc3;
            double[]  ld  = (double[])  lfcs.d;
            int[]     ri  = (int[])     rfcs.i;
            BoolArray zb  = (BoolArray) zfcs.b;

            bool  comp, pair_and, eval;
            double  a1, a2;
            int  count0, count1, count2;

            for (count2 = state.pcount2;
                    count2 > 0; count2--) {
                for (count1 = state.pcount1;
                        count1 > 0; count1--) {
                    a1 = ld[lptr];

                    // The seed of the run. The do loop below adds at least one more comparison.
                    a2 = Prim.ToDouble (ri[rptr]);
                    rptr += rs1;
                    state.ipfnR = true;
                    comp = (Num.qctcomp (a1, a2, ctol) != 0);
                    count0 = state.pcount0;
                    do {
                        pair_and = comp;

                        a1 = ld[lptr];

                        a2 = Prim.ToDouble (ri[rptr]);
                        rptr += rs1;
                        state.ipfnR = true;
                        comp = (Num.qctcomp (a1, a2, ctol) != 0);
                        eval = comp;
                        state.ipfnR = false;
                        // The non-short-circuit & keeps evaluating the run after a false result.
                        comp = eval & pair_and;
                    } while (--count0 > 0);
                    zb[zptr] = comp;
                    zptr += zs1;

                    if (apl.DATTN ()) return;
                    rptr += rs2;
                } /* for count1 */
                // These row strides are the only moves of lptr in this method.
                lptr += ls3;
                rptr += rs3;
                zptr += zs2;
            } /* for count2 */

            lfcs.px = lptr;
            rfcs.px = rptr;
            zfcs.px = zptr;
            return;
        }

        /// <summary>
        /// Element form with double arrays on both sides, all cursors stepping backwards one slot
        /// per result, plus rs2 on the right after each result and the row strides after each row.
        /// A stored true means qctcomp returned nonzero for the pair under ctol. A true DATTN after
        /// a store ends the call without writing the cursors back.
        /// </summary>
        internal static void ScexFn791(ScexState state)
        {
            Apl  apl  = state.Apl;
            double  ctol  = apl.QuadCT; /* info already in caller's frame */
            ScexFcs  lfcs = state.lfcs;
            ScexFcs  rfcs = state.rfcs;
            ScexFcs  zfcs = state.zfcs;
            int  lptr = lfcs.px;
            int  rptr = rfcs.px;
            int  zptr = zfcs.px;
            int  rs2  = rfcs.inc2;
            int  zs2  = zfcs.inc2;
            int  ls3  = lfcs.inc3;
            int  rs3  = rfcs.inc3;
            double[]  ld  = (double[])  lfcs.d;
            double[]  rd  = (double[])  rfcs.d;
            BoolArray zb  = (BoolArray) zfcs.b;

            bool  comp;
            double  a1, a2;
            int  count1, count2;

            for (count2 = state.pcount2;
                    count2 > 0; count2--) {
                for (count1 = state.pcount1;
                        count1 > 0; count1--) {
                    a1 = ld[lptr];
                    lptr--;

                    a2 = rd[rptr];
                    rptr--;
                    state.ipfnR = true;
                    // Both operands are already doubles, so the comparison runs without
                    // conversion.
                    comp = (Num.qctcomp (a1, a2, ctol) != 0);
                    zb[zptr] = comp;
                    zptr--;

                    if (apl.DATTN ()) return;
                    rptr += rs2;
                } /* for count1 */
                // With pcount1 = 3 and rs2 = 0, the right cursor ends a row 3 slots lower and then
                // moves by rs3.
                lptr += ls3;
                rptr += rs3;
                zptr += zs2;
            } /* for count2 */

            lfcs.px = lptr;
            rfcs.px = rptr;
            zfcs.px = zptr;
            return;
        }

        /// <summary>
        /// Reduction form with double arrays on both sides, read backwards. Each result ANDs the
        /// nonzero tests of 1 + max(pcount0, 1) right doubles against the left value at lptr, which
        /// does not move within a row. The result is written backwards into zb, and DATTN is polled
        /// after each store.
        /// </summary>
        internal static void ScexFn792(ScexState state)
        {
            Apl  apl  = state.Apl;
            double  ctol  = apl.QuadCT; /* info already in caller's frame */
            ScexFcs  lfcs = state.lfcs;
            ScexFcs  rfcs = state.rfcs;
            ScexFcs  zfcs = state.zfcs;
            int  lptr = lfcs.px;
            int  rptr = rfcs.px;
            int  zptr = zfcs.px;
            int  rs2  = rfcs.inc2;
            int  zs2  = zfcs.inc2;
            int  ls3  = lfcs.inc3;
            int  rs3  = rfcs.inc3;
            double[]  ld  = (double[])  lfcs.d;
            double[]  rd  = (double[])  rfcs.d;
            BoolArray zb  = (BoolArray) zfcs.b;

            bool  comp, pair_and;
            double  a1, a2;
            bool e1b, e2b;
            int  count0, count1, count2;

            for (count2 = state.pcount2;
                    count2 > 0; count2--) {
                for (count1 = state.pcount1;
                        count1 > 0; count1--) {
                    a1 = ld[lptr];

                    a2 = rd[rptr];
                    rptr--;
                    state.ipfnR = true;
                    comp = (Num.qctcomp (a1, a2, ctol) != 0);
                    // Like the other reductions, the do-while runs once even when pcount0 is zero
                    // or below.
                    count0 = state.pcount0;
                    do {
                        pair_and = comp;

                        a1 = ld[lptr];

                        a2 = rd[rptr];
                        rptr--;
                        state.ipfnR = true;
                        comp = (Num.qctcomp (a1, a2, ctol) != 0);
                        e1b = comp;
                        e2b = pair_and;
                        state.ipfnR = false;
                        // The AND leaves a stored true only when no pair in the run returned zero
                        // from qctcomp.
                        comp = e1b & e2b;
                    } while (--count0 > 0);
                    zb[zptr] = comp;
                    zptr--;

                    // An early return here leaves the px fields at their entry values although zb
                    // has been partly written.
                    if (apl.DATTN ()) return;
                    rptr += rs2;
                } /* for count1 */
                lptr += ls3;
                rptr += rs3;
                zptr += zs2;
            } /* for count2 */

            lfcs.px = lptr;
            rfcs.px = rptr;
            zfcs.px = zptr;
            return;
        }

        /// <summary>
        /// Element form with double arrays on both sides and strided right and result cursors. The
        /// left double is read backwards one slot per result; the right cursor moves by inc1 + 1
        /// and inc2 per result, and the result cursor by inc1 + 1 per result. Each stored value is
        /// true when qctcomp returns nonzero. After the rows, the cursors are written back to px
        /// unless DATTN stopped the call earlier.
        /// </summary>
        internal static void ScexFn793(ScexState state)
        {
            Apl  apl  = state.Apl;
            double  ctol  = apl.QuadCT; /* info already in caller's frame */
            ScexFcs  lfcs = state.lfcs;
            ScexFcs  rfcs = state.rfcs;
            ScexFcs  zfcs = state.zfcs;
            int  lptr = lfcs.px;
            int  rptr = rfcs.px;
            int  zptr = zfcs.px;
            int  rs1  = rfcs.inc1 + 1;
            int  zs1  = zfcs.inc1 + 1;
            int  rs2  = rfcs.inc2;
            int  zs2  = zfcs.inc2;
            int  ls3  = lfcs.inc3;
            int  rs3  = rfcs.inc3;
            double[]  ld  = (double[])  lfcs.d;
            double[]  rd  = (double[])  rfcs.d;
            BoolArray zb  = (BoolArray) zfcs.b;

            double  a1, a2;
            bool  comp;
            int  count1, count2;

            for (count2 = state.pcount2;
                    count2 > 0; count2--) {
                for (count1 = state.pcount1;
                        count1 > 0; count1--) {
                    a1 = ld[lptr];
                    lptr--;

                    a2 = rd[rptr];
                    // With inc1 = 0, rs1 is 1, so the right elements are read in consecutive
                    // ascending slots, apart from any rs2 skip.
                    rptr += rs1;
                    state.ipfnR = true;
                    comp = (Num.qctcomp (a1, a2, ctol) != 0);
                    zb[zptr] = comp;
                    zptr += zs1;

                    // DATTN is checked once per result, after the store.
                    if (apl.DATTN ()) return;
                    rptr += rs2;
                } /* for count1 */
                lptr += ls3;
                rptr += rs3;
                // The row step for the result cursor is zs2, added after the pcount1 forward moves
                // of zs1.
                zptr += zs2;
            } /* for count2 */

            lfcs.px = lptr;
            rfcs.px = rptr;
            zfcs.px = zptr;
            return;
        }
    }
}
