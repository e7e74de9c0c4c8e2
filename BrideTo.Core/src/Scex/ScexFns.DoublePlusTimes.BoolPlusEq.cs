/*
 * Kernels that fill a result array from a left and a right operand by moving three cursors, lfcs,
 * rfcs and zfcs, through nested loops. The loop sizes are state.pcount2 and pcount1, plus pcount0
 * in the kernels that reduce. ScexFn58, 60, 71 and 73 combine one element pair per output. The
 * other kernels build a term per step and add the terms into one sum per output: a product for
 * numbers, equality for booleans, or a choice between l and 0.0 for double-by-boolean. Each kernel
 * reads its start positions from the px fields and moves them by the inc1, inc2 and inc3 steps.
 * After every output it polls apl.DATTN() and returns at once if that is true; the px fields are
 * stored back only when all loops finish.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
{
    public partial class ScexFns
    {
        /// <summary>
        /// Sums double-by-int products. The left value at px1 is read again for every term and does
        /// not move inside the count1 loop; it moves only by linc3 per count2 pass. The right
        /// cursor steps by rinc per term, and linc2, which holds rfcs.inc2, is added to px2 after
        /// each output.
        /// </summary>
        internal static void ScexFn57(ScexState state)
        {
          Apl apl = state.Apl;
          ScexFcs lfcs = state.lfcs;
          ScexFcs rfcs = state.rfcs;
          ScexFcs zfcs = state.zfcs;
          int px1 = lfcs.px;
          int px2 = rfcs.px;
          int pz = zfcs.px;
          // rinc and zinc add one to inc1, so an inc1 of 0 gives a unit step and an inc1 of 2
          // reads every third element.
          int rinc = rfcs.inc1 + 1;
          int zinc = zfcs.inc1 + 1;
          int linc2 = rfcs.inc2;
          int zinc2 = zfcs.inc2;
          int linc3 = lfcs.inc3;
          int rinc3 = rfcs.inc3;
          double[] ld = lfcs.d;
          int[] ri = rfcs.i;
          double[] zd = zfcs.d;
          double l, r, z, zcz4;
          int count0, count1, count2;
          // ipfnR is a reference into state.ipfnR, so each write is seen by the caller at once. It
          // is true while a multiply runs and false while an add runs, so if Num.Check or checked
          // arithmetic throws, the caller can tell which of the two steps failed.
          ref bool ipfnR = ref state.ipfnR;

          // If pcount2 or pcount1 is zero or less, no loop body runs and the px fields are written
          // back unchanged.
          for (count2 = state.pcount2; count2 > 0; count2--, px1 += linc3, px2 += rinc3, pz += zinc2)
          {
            for (count1 = state.pcount1; count1 > 0; count1--, px2 += linc2)
            {
              // The first product seeds z, so the do-while below only adds. With pcount0 of 0 or 1
              // the body still runs once, so each output holds max(pcount0, 1) + 1 terms.
              l = ld[px1];  r = Prim.ToDouble(ri[px2]);  ipfnR = true;  z = Num.Check (l * r);
              px2 += rinc;

              count0 = state.pcount0;
              do
              {
                // zcz4 keeps the running sum while z is reused for the next product. The add puts
                // the new product on the left, so terms t0, t1, t2 give t2 + (t1 + t0).
                zcz4 = z;  l = ld[px1];  r = Prim.ToDouble(ri[px2]);  ipfnR = true;  z = Num.Check (l * r);
                px2 += rinc;
                l = z;  r = zcz4;  ipfnR = false;  z = Num.Check (l + r);
              } while (--count0 > 0);

              // pz moves by zinc per output here and by zinc2 after each count2 pass, in the for
              // header.
              zd[pz] = z;  pz += zinc;

              // An early return skips the write-back below, so lfcs.px, rfcs.px and zfcs.px keep
              // the values they had on entry.
              if (apl.DATTN())  return;
            }
          }

          // The advanced cursors are stored only here, after every loop has run to its end.
          lfcs.px = px1;  rfcs.px = px2;  zfcs.px = pz;
        }

        /// <summary>
        /// Multiplies element pairs with no reduction. The left, right and result cursors each move
        /// down by one per output. After each count1 pass the right cursor also adds rinc2, a net
        /// move of rinc2 - 1. The left cursor moves only by linc3 per count2 pass.
        /// </summary>
        internal static void ScexFn58(ScexState state)
        {
          Apl apl = state.Apl;
          ScexFcs lfcs = state.lfcs;
          ScexFcs rfcs = state.rfcs;
          ScexFcs zfcs = state.zfcs;
          int px1 = lfcs.px;
          int px2 = rfcs.px;
          int pz = zfcs.px;
          int rinc2 = rfcs.inc2;
          int zinc2 = zfcs.inc2;
          int linc3 = lfcs.inc3;
          int rinc3 = rfcs.inc3;
          double[] ld = lfcs.d;
          double[] rd = rfcs.d;
          double[] zd = zfcs.d;
          double l, r, z;
          int count1, count2;
          ref bool ipfnR = ref state.ipfnR;

          for (count2 = state.pcount2; count2 > 0; count2--, px1 += linc3, px2 += rinc3, pz += zinc2)
          {
            for (count1 = state.pcount1; count1 > 0; count1--, px2 += rinc2)
            {
              // The post-decrement reads the current index first. For example, px1 = 10 with
              // pcount1 = 3 reads 10, 9 and 8, and leaves px1 at 7 before linc3 is added.
              l = ld[px1--];  r = rd[px2--];  ipfnR = true;  z = Num.Check (l * r);
              zd[pz--] = z;

              if (apl.DATTN())  return;
            }
          }

          lfcs.px = px1;  rfcs.px = px2;  zfcs.px = pz;
        }

        /// <summary>
        /// Works like ScexFn57 with both operands double. The left value stays at px1 for a whole
        /// count2 pass, the right cursor moves down by one per term, and results are stored at
        /// descending pz.
        /// </summary>
        internal static void ScexFn59(ScexState state)
        {
          Apl apl = state.Apl;
          ScexFcs lfcs = state.lfcs;
          ScexFcs rfcs = state.rfcs;
          ScexFcs zfcs = state.zfcs;
          int px1 = lfcs.px;
          int px2 = rfcs.px;
          int pz = zfcs.px;
          int rinc2 = rfcs.inc2;
          int zinc2 = zfcs.inc2;
          int linc3 = lfcs.inc3;
          int rinc3 = rfcs.inc3;
          double[] ld = lfcs.d;
          double[] rd = rfcs.d;
          double[] zd = zfcs.d;
          double l, r, z, zcz4;
          int count0, count1, count2;
          ref bool ipfnR = ref state.ipfnR;

          for (count2 = state.pcount2; count2 > 0; count2--, px1 += linc3, px2 += rinc3, pz += zinc2)
          {
            for (count1 = state.pcount1; count1 > 0; count1--, px2 += rinc2)
            {
              // px2 is decremented after the read. With px2 = 8 and pcount0 = 2 the terms use
              // right indices 8, 7 and 6, and px2 ends at 5 before rinc2 is added.
              l = ld[px1];  r = rd[px2];  px2--;  ipfnR = true;  z = Num.Check (l * r);

              count0 = state.pcount0;
              do
              {
                zcz4 = z;  l = ld[px1];  r = rd[px2];  px2--;  ipfnR = true;  z = Num.Check (l * r);
                l = z;  r = zcz4;  ipfnR = false;  z = Num.Check (l + r);
              } while (--count0 > 0);

              // pz-- places consecutive outputs at descending positions; zinc2 is added after each
              // count2 pass.
              zd[pz--] = z;

              if (apl.DATTN())  return;
            }
          }

          lfcs.px = px1;  rfcs.px = px2;  zfcs.px = pz;
        }

        /// <summary>
        /// Elementwise double product with no reduction and mixed directions. The left cursor moves
        /// down by one per output, while the right and result cursors move up by rinc and zinc.
        /// </summary>
        internal static void ScexFn60(ScexState state)
        {
          Apl apl = state.Apl;
          ScexFcs lfcs = state.lfcs;
          ScexFcs rfcs = state.rfcs;
          ScexFcs zfcs = state.zfcs;
          int px1 = lfcs.px;
          int px2 = rfcs.px;
          int pz = zfcs.px;
          int rinc = rfcs.inc1 + 1;
          int zinc = zfcs.inc1 + 1;
          int rinc2 = rfcs.inc2;
          int zinc2 = zfcs.inc2;
          int linc3 = lfcs.inc3;
          int rinc3 = rfcs.inc3;
          double[] ld = lfcs.d;
          double[] rd = rfcs.d;
          double[] zd = zfcs.d;
          double l, r, z;
          int count1, count2;
          ref bool ipfnR = ref state.ipfnR;

          for (count2 = state.pcount2; count2 > 0; count2--, px1 += linc3, px2 += rinc3, pz += zinc2)
          {
            for (count1 = state.pcount1; count1 > 0; count1--, px2 += rinc2)
            {
              // Example: rfcs.inc1 = 1 gives rinc = 2. With px2 = 0, rinc2 = 0 and pcount1 = 3,
              // the right reads are 0, 2 and 4.
              l = ld[px1--];  r = rd[px2];  px2 += rinc;  ipfnR = true;  z = Num.Check (l * r);
              zd[pz] = z;
              pz += zinc;

              if (apl.DATTN())  return;
            }
          }

          lfcs.px = px1;  rfcs.px = px2;  zfcs.px = pz;
        }

        /// <summary>
        /// Sums double-by-double products. The left value is fixed for each count2 pass, and the
        /// right cursor steps forward by rinc per term. Each sum goes to zd[pz], and pz then steps
        /// forward by zinc.
        /// </summary>
        internal static void ScexFn61(ScexState state)
        {
          Apl apl = state.Apl;
          ScexFcs lfcs = state.lfcs;
          ScexFcs rfcs = state.rfcs;
          ScexFcs zfcs = state.zfcs;
          int px1 = lfcs.px;
          int px2 = rfcs.px;
          int pz = zfcs.px;
          int rinc = rfcs.inc1 + 1;
          int zinc = zfcs.inc1 + 1;
          int rinc2 = rfcs.inc2;
          int zinc2 = zfcs.inc2;
          int linc3 = lfcs.inc3;
          int rinc3 = rfcs.inc3;
          double[] ld = lfcs.d;
          double[] rd = rfcs.d;
          double[] zd = zfcs.d;
          double l, r, z, zcz4;
          int count0, count1, count2;
          ref bool ipfnR = ref state.ipfnR;

          for (count2 = state.pcount2; count2 > 0; count2--, px1 += linc3, px2 += rinc3, pz += zinc2)
          {
            for (count1 = state.pcount1; count1 > 0; count1--, px2 += rinc2)
            {
              l = ld[px1];  r = rd[px2];  px2 += rinc;  ipfnR = true;  z = Num.Check (l * r);

              count0 = state.pcount0;
              do
              {
                // Example: pcount0 = 2, rinc = 3 and px2 = 0 read right indices 0, 3 and 6. The
                // result is l*r[6] + (l*r[3] + l*r[0]), and px2 is left at 9 for the rinc2 step.
                zcz4 = z;  l = ld[px1];  r = rd[px2];  px2 += rinc;  ipfnR = true;  z = Num.Check (l * r);
                l = z;  r = zcz4;  ipfnR = false;  z = Num.Check (l + r);
              } while (--count0 > 0);

              zd[pz] = z;  pz += zinc;

              if (apl.DATTN())  return;
            }
          }

          lfcs.px = px1;  rfcs.px = px2;  zfcs.px = pz;
        }

        /// <summary>
        /// Double-by-boolean reduction. Each term is the left element when the right bit is set and
        /// 0.0 otherwise, so a cleared bit gives 0.0 even where the left value is infinite or NaN,
        /// unlike a product. The right bit is read at the same px2 for a whole output, while the
        /// left cursor moves down by one per term.
        /// </summary>
        internal static void ScexFn62(ScexState state)
        {
          Apl apl = state.Apl;
          ScexFcs lfcs = state.lfcs;
          ScexFcs rfcs = state.rfcs;
          ScexFcs zfcs = state.zfcs;
          int px1 = lfcs.px;
          int px2 = rfcs.px;
          int pz = zfcs.px;
          int rinc2 = rfcs.inc2;
          int zinc2 = zfcs.inc2;
          int linc3 = lfcs.inc3;
          int rinc3 = rfcs.inc3;
          double[] ld = lfcs.d;
          BoolArray rb = rfcs.b;
          double[] zd = zfcs.d;
          double l, z, zcz4;
          bool r;
          int count0, count1, count2;
          ref bool ipfnR = ref state.ipfnR;

          for (count2 = state.pcount2; count2 > 0; count2--, px1 += linc3, px2 += rinc3, pz += zinc2)
          {
            for (count1 = state.pcount1; count1 > 0; count1--, px2 += rinc2)
            {
              // The selection step makes no Num.Check call; only the sums below pass through it.
              l = ld[px1--];  r = rb[px2];  ipfnR = true;  z = r ? l : 0.0;

              count0 = state.pcount0;
              do
              {
                zcz4 = z;  l = ld[px1--];  r = rb[px2];  ipfnR = true;  z = r ? l : 0.0;
                // z is first set to the saved sum and then to the new total, so l carries the new
                // term and z carries the running sum into the add.
                l = z;  z = zcz4;  ipfnR = false;  z = Num.Check (l + z);
              } while (--count0 > 0);

              zd[pz--] = z;

              if (apl.DATTN())  return;
            }
          }

          lfcs.px = px1;  rfcs.px = px2;  zfcs.px = pz;
        }

        /// <summary>
        /// Same select-and-sum as ScexFn62, but the right bit cursor also moves down by one per
        /// term. Left and right elements are paired index by index in descending order.
        /// </summary>
        internal static void ScexFn63(ScexState state)
        {
          Apl apl = state.Apl;
          ScexFcs lfcs = state.lfcs;
          ScexFcs rfcs = state.rfcs;
          ScexFcs zfcs = state.zfcs;
          int px1 = lfcs.px;
          int px2 = rfcs.px;
          int pz = zfcs.px;
          int rinc2 = rfcs.inc2;
          int zinc2 = zfcs.inc2;
          int linc3 = lfcs.inc3;
          int rinc3 = rfcs.inc3;
          double[] ld = lfcs.d;
          BoolArray rb = rfcs.b;
          double[] zd = zfcs.d;
          double l, z, zcz4;
          bool r;
          int count0, count1, count2;
          ref bool ipfnR = ref state.ipfnR;

          for (count2 = state.pcount2; count2 > 0; count2--, px1 += linc3, px2 += rinc3, pz += zinc2)
          {
            for (count1 = state.pcount1; count1 > 0; count1--, px2 += rinc2)
            {
              // Both cursors fall by one per term, so pcount0 = 1 uses two left and two right
              // elements per output.
              l = ld[px1--];  r = rb[px2];  px2--;  ipfnR = true;  z = r ? l : 0.0;

              count0 = state.pcount0;
              do
              {
                zcz4 = z;  l = ld[px1--];  r = rb[px2];  px2--;  ipfnR = true;  z = r ? l : 0.0;
                l = z;  z = zcz4;  ipfnR = false;  z = Num.Check (l + z);
              } while (--count0 > 0);

              zd[pz--] = z;

              if (apl.DATTN())  return;
            }
          }

          lfcs.px = px1;  rfcs.px = px2;  zfcs.px = pz;
        }

        /// <summary>
        /// Select-and-sum with the left cursor moving down by one per term and the right bit cursor
        /// moving up by rinc per term. Each sum is stored at zd[pz], and pz then moves up by zinc.
        /// </summary>
        internal static void ScexFn64(ScexState state)
        {
          Apl apl = state.Apl;
          ScexFcs lfcs = state.lfcs;
          ScexFcs rfcs = state.rfcs;
          ScexFcs zfcs = state.zfcs;
          int px1 = lfcs.px;
          int px2 = rfcs.px;
          int pz = zfcs.px;
          int rinc = rfcs.inc1 + 1;
          int zinc = zfcs.inc1 + 1;
          int rinc2 = rfcs.inc2;
          int zinc2 = zfcs.inc2;
          int linc3 = lfcs.inc3;
          int rinc3 = rfcs.inc3;
          double[] ld = lfcs.d;
          BoolArray rb = rfcs.b;
          double[] zd = zfcs.d;
          double l, z, zcz4;
          bool r;
          int count0, count1, count2;
          ref bool ipfnR = ref state.ipfnR;

          for (count2 = state.pcount2; count2 > 0; count2--, px1 += linc3, px2 += rinc3, pz += zinc2)
          {
            for (count1 = state.pcount1; count1 > 0; count1--, px2 += rinc2)
            {
              // Example: rinc = 2 and pcount0 = 1 pair left px1 with right px2, then left px1 - 1
              // with right px2 + 2.
              l = ld[px1--];  r = rb[px2];  px2 += rinc;  ipfnR = true;  z = r ? l : 0.0;

              count0 = state.pcount0;
              do
              {
                zcz4 = z;  l = ld[px1--];  r = rb[px2];  px2 += rinc;  ipfnR = true;  z = r ? l : 0.0;
                l = z;  z = zcz4;  ipfnR = false;  z = Num.Check (l + z);
              } while (--count0 > 0);

              zd[pz] = z;  pz += zinc;

              if (apl.DATTN())  return;
            }
          }

          lfcs.px = px1;  rfcs.px = px2;  zfcs.px = pz;
        }

        internal static void ScexFn65(ScexState state)
        {
          Apl apl = state.Apl;
          ScexFcs lfcs = state.lfcs;
          ScexFcs rfcs = state.rfcs;
          ScexFcs zfcs = state.zfcs;
          int px1 = lfcs.px;
          int px2 = rfcs.px;
          int pz = zfcs.px;
          int rinc2 = rfcs.inc2;
          int zinc2 = zfcs.inc2;
          int linc3 = lfcs.inc3;
          int rinc3 = rfcs.inc3;
          double[] ld = lfcs.d;
          int[] ri = rfcs.i;
          double[] zd = zfcs.d;
          double l, r, z, zcz4;
          int count0, count1, count2;
          ref bool ipfnR = ref state.ipfnR;

          for (count2 = state.pcount2; count2 > 0; count2--, px1 += linc3, px2 += rinc3, pz += zinc2)
          {
            for (count1 = state.pcount1; count1 > 0; count1--, px2 += rinc2)
            {
              l = ld[px1--];  r = Prim.ToDouble(ri[px2]);  ipfnR = true;  z = Num.Check (l * r);

              count0 = state.pcount0;
              do
              {
                // Example: px1 = 5 with pcount0 = 2 uses left indices 5, 4 and 3 against the
                // single right value, leaving px1 at 2.
                zcz4 = z;  l = ld[px1--];  r = Prim.ToDouble (ri[px2]);  ipfnR = true;  z = Num.Check (l * r);
                l = z;  z = zcz4;  ipfnR = false;  z = Num.Check (l + z);
              } while (--count0 > 0);

              zd[pz--] = z;

              if (apl.DATTN())  return;
            }
          }

          lfcs.px = px1;  rfcs.px = px2;  zfcs.px = pz;
        }

        /// <summary>
        /// Sums double-by-int products with both cursors moving down by one per term, so left and
        /// right are used as parallel descending runs. Results go to descending pz.
        /// </summary>
        internal static void ScexFn66(ScexState state)
        {
          Apl apl = state.Apl;
          ScexFcs lfcs = state.lfcs;
          ScexFcs rfcs = state.rfcs;
          ScexFcs zfcs = state.zfcs;
          int px1 = lfcs.px;
          int px2 = rfcs.px;
          int pz = zfcs.px;
          int rinc2 = rfcs.inc2;
          int zinc2 = zfcs.inc2;
          int linc3 = lfcs.inc3;
          int rinc3 = rfcs.inc3;
          double[] ld = lfcs.d;
          int[] ri = rfcs.i;
          double[] zd = zfcs.d;
          double l, r, z, zcz4;
          int count0, count1, count2;
          ref bool ipfnR = ref state.ipfnR;

          for (count2 = state.pcount2; count2 > 0; count2--, px1 += linc3, px2 += rinc3, pz += zinc2)
          {
            for (count1 = state.pcount1; count1 > 0; count1--, px2 += rinc2)
            {
              l = ld[px1--];  r = Prim.ToDouble(ri[px2]);  px2--; ipfnR = true;  z = Num.Check (l * r);

              count0 = state.pcount0;
              do
              {
                zcz4 = z;  l = ld[px1--];  r = Prim.ToDouble(ri[px2]);  px2--; ipfnR = true;  z = Num.Check (l * r);
                l = z;  r = zcz4;  ipfnR = false;  z = Num.Check (l + r);
              } while (--count0 > 0);

              zd[pz--] = z;

              if (apl.DATTN())  return;
            }
          }

          lfcs.px = px1;  rfcs.px = px2;  zfcs.px = pz;
        }

        /// <summary>
        /// Sums double-by-int products with the left cursor falling by one and the right cursor
        /// rising by rinc per term. Sums are stored forward at zd[pz] with step zinc.
        /// </summary>
        internal static void ScexFn67(ScexState state)
        {
          Apl apl = state.Apl;
          ScexFcs lfcs = state.lfcs;
          ScexFcs rfcs = state.rfcs;
          ScexFcs zfcs = state.zfcs;
          int px1 = lfcs.px;
          int px2 = rfcs.px;
          int pz = zfcs.px;
          int rinc = rfcs.inc1 + 1;
          int zinc = zfcs.inc1 + 1;
          int rinc2 = rfcs.inc2;
          int zinc2 = zfcs.inc2;
          int linc3 = lfcs.inc3;
          int rinc3 = rfcs.inc3;
          double[] ld = lfcs.d;
          int[] ri = rfcs.i;
          double[] zd = zfcs.d;
          double l, r, z, zcz4;
          int count0, count1, count2;
          ref bool ipfnR = ref state.ipfnR;

          for (count2 = state.pcount2; count2 > 0; count2--, px1 += linc3, px2 += rinc3, pz += zinc2)
          {
            for (count1 = state.pcount1; count1 > 0; count1--, px2 += rinc2)
            {
              l = ld[px1--];  r = Prim.ToDouble(ri[px2]);  px2 += rinc;  ipfnR = true;  z = Num.Check (l * r);

              count0 = state.pcount0;
              do
              {
                // Example: px1 = 4, px2 = 0, rinc = 2 and pcount0 = 1 pair left 4 with right 0,
                // then left 3 with right 2.
                zcz4 = z;  l = ld[px1--];  r = Prim.ToDouble(ri[px2]);  px2 += rinc;  ipfnR = true;  z = Num.Check (l * r);
                l = z;  r = zcz4;  ipfnR = false;  z = Num.Check (l + r);
              } while (--count0 > 0);

              zd[pz] = z;  pz += zinc;

              if (apl.DATTN())  return;
            }
          }

          lfcs.px = px1;  rfcs.px = px2;  zfcs.px = pz;
        }

        /// <summary>
        /// Double-by-double form of ScexFn65. The right element stays fixed at px2 for the whole
        /// output, the left cursor moves down, and results go to descending pz.
        /// </summary>
        internal static void ScexFn68(ScexState state)
        {
          Apl apl = state.Apl;
          ScexFcs lfcs = state.lfcs;
          ScexFcs rfcs = state.rfcs;
          ScexFcs zfcs = state.zfcs;
          int px1 = lfcs.px;
          int px2 = rfcs.px;
          int pz = zfcs.px;
          int rinc2 = rfcs.inc2;
          int zinc2 = zfcs.inc2;
          int linc3 = lfcs.inc3;
          int rinc3 = rfcs.inc3;
          double[] ld = lfcs.d;
          double[] rd = rfcs.d;
          double[] zd = zfcs.d;
          double l, r, z, zcz4;
          int count0, count1, count2;
          ref bool ipfnR = ref state.ipfnR;

          for (count2 = state.pcount2; count2 > 0; count2--, px1 += linc3, px2 += rinc3, pz += zinc2)
          {
            for (count1 = state.pcount1; count1 > 0; count1--, px2 += rinc2)
            {
              l = ld[px1--];  r = rd[px2];  ipfnR = true;  z = Num.Check (l * r);

              count0 = state.pcount0;
              do
              {
                zcz4 = z;  l = ld[px1--];  r = rd[px2];  ipfnR = true;  z = Num.Check (l * r);
                l = z;  z = zcz4;  ipfnR = false;  z = Num.Check (l + z);
              } while (--count0 > 0);

              zd[pz--] = z;

              if (apl.DATTN())  return;
            }
          }

          lfcs.px = px1;  rfcs.px = px2;  zfcs.px = pz;
        }

        /// <summary>
        /// Double-by-double form of ScexFn66, with both cursors moving down by one per term and
        /// results at descending pz.
        /// </summary>
        internal static void ScexFn69(ScexState state)
        {
          Apl apl = state.Apl;
          ScexFcs lfcs = state.lfcs;
          ScexFcs rfcs = state.rfcs;
          ScexFcs zfcs = state.zfcs;
          int px1 = lfcs.px;
          int px2 = rfcs.px;
          int pz = zfcs.px;
          int rinc2 = rfcs.inc2;
          int zinc2 = zfcs.inc2;
          int linc3 = lfcs.inc3;
          int rinc3 = rfcs.inc3;
          double[] ld = lfcs.d;
          double[] rd = rfcs.d;
          double[] zd = zfcs.d;
          double l, r, z, zcz4;
          int count0, count1, count2;
          ref bool ipfnR = ref state.ipfnR;

          for (count2 = state.pcount2; count2 > 0; count2--, px1 += linc3, px2 += rinc3, pz += zinc2)
          {
            for (count1 = state.pcount1; count1 > 0; count1--, px2 += rinc2)
            {
              // The first term uses one element from each side, so each output uses max(pcount0,
              // 1) + 1 left elements and as many right ones.
              l = ld[px1--];  r = rd[px2--];  ipfnR = true;  z = Num.Check (l * r);

              count0 = state.pcount0;
              do
              {
                zcz4 = z;  l = ld[px1--];  r = rd[px2--];  ipfnR = true;  z = Num.Check (l * r);
                l = z;  z = zcz4;  ipfnR = false;  z = Num.Check (l + z);
              } while (--count0 > 0);

              zd[pz--] = z;

              if (apl.DATTN())  return;
            }
          }

          lfcs.px = px1;  rfcs.px = px2;  zfcs.px = pz;
        }

        /// <summary>
        /// Double-by-double form of ScexFn67. The left cursor falls by one per term, the right
        /// cursor rises by rinc, and the output rises by zinc.
        /// </summary>
        internal static void ScexFn70(ScexState state)
        {
          Apl apl = state.Apl;
          ScexFcs lfcs = state.lfcs;
          ScexFcs rfcs = state.rfcs;
          ScexFcs zfcs = state.zfcs;
          int px1 = lfcs.px;
          int px2 = rfcs.px;
          int pz = zfcs.px;
          int rinc = rfcs.inc1 + 1;
          int zinc = zfcs.inc1 + 1;
          int rinc2 = rfcs.inc2;
          int zinc2 = zfcs.inc2;
          int linc3 = lfcs.inc3;
          int rinc3 = rfcs.inc3;
          double[] ld = lfcs.d;
          double[] rd = rfcs.d;
          double[] zd = zfcs.d;
          double l, r, z, zcz4;
          int count0, count1, count2;
          ref bool ipfnR = ref state.ipfnR;

          for (count2 = state.pcount2; count2 > 0; count2--, px1 += linc3, px2 += rinc3, pz += zinc2)
          {
            for (count1 = state.pcount1; count1 > 0; count1--, px2 += rinc2)
            {
              l = ld[px1--];  r = rd[px2];  px2 += rinc;  ipfnR = true;  z = Num.Check (l * r);

              count0 = state.pcount0;
              do
              {
                zcz4 = z;  l = ld[px1--];  r = rd[px2];  px2 += rinc;  ipfnR = true;  z = Num.Check (l * r);
                l = z;  r = zcz4;  ipfnR = false;  z = Num.Check (l + r);
              } while (--count0 > 0);

              zd[pz] = z;  pz += zinc;

              if (apl.DATTN())  return;
            }
          }

          lfcs.px = px1;  rfcs.px = px2;  zfcs.px = pz;
        }

        /// <summary>
        /// Boolean equality per element with no reduction. No arithmetic can fail here, but ipfnR
        /// is still set to true for each comparison.
        /// </summary>
        internal static void ScexFn71(ScexState state)
        {
          Apl apl = state.Apl;
          ScexFcs lfcs = state.lfcs;
          ScexFcs rfcs = state.rfcs;
          ScexFcs zfcs = state.zfcs;
          int px1 = lfcs.px;
          int px2 = rfcs.px;
          int pz = zfcs.px;
          int rinc2 = rfcs.inc2;
          int zinc2 = zfcs.inc2;
          int linc3 = lfcs.inc3;
          int rinc3 = rfcs.inc3;
          BoolArray lb = lfcs.b;
          BoolArray rb = rfcs.b;
          BoolArray zb = zfcs.b;
          bool l, r, z;
          int count1, count2;
          ref bool ipfnR = ref state.ipfnR;

          for (count2 = state.pcount2; count2 > 0; count2--, px1 += linc3, px2 += rinc3, pz += zinc2)
          {
            for (count1 = state.pcount1; count1 > 0; count1--, px2 += rinc2)
            {
              // All three cursors move down by one per element, and each result is a bit stored in
              // zb.
              l = lb[px1--];  r = rb[px2--];  ipfnR = true;  z = l == r;
              zb[pz--] = z;

              if (apl.DATTN())  return;
            }
          }

          lfcs.px = px1;  rfcs.px = px2;  zfcs.px = pz;
        }

        /// <summary>
        /// Boolean equality followed by an int sum. Each comparison is mapped with Prim.ToInt, and
        /// the values are added in a checked context, which throws OverflowException instead of
        /// wrapping. The left bit stays at px1 for a count2 pass, the right cursor moves down by
        /// one per term, and results go to the int array at descending pz.
        /// </summary>
        internal static void ScexFn72(ScexState state)
        {
          Apl apl = state.Apl;
          ScexFcs lfcs = state.lfcs;
          ScexFcs rfcs = state.rfcs;
          ScexFcs zfcs = state.zfcs;
          int px1 = lfcs.px;
          int px2 = rfcs.px;
          int pz = zfcs.px;
          int rinc2 = rfcs.inc2;
          int zinc2 = zfcs.inc2;
          int linc3 = lfcs.inc3;
          int rinc3 = rfcs.inc3;
          BoolArray lb = lfcs.b;
          BoolArray rb = rfcs.b;
          int[] zi = zfcs.i;
          bool l, r, z;
          int z1, z2;
          int count0, count1, count2;
          ref bool ipfnR = ref state.ipfnR;

          for (count2 = state.pcount2; count2 > 0; count2--, px1 += linc3, px2 += rinc3, pz += zinc2)
          {
            for (count1 = state.pcount1; count1 > 0; count1--, px2 += rinc2)
            {
              l = lb[px1];  r = rb[px2];  px2--;  ipfnR = true;  z = l == r;
              z1 = Prim.ToInt(z);

              count0 = state.pcount0;
              do
              {
                z2 = z1;  l = lb[px1];  r = rb[px2];  px2--;  ipfnR = true;  z = l == r;
                z1 = Prim.ToInt(z);
                // z2 holds the running total and z1 the new term. The new term is again the left
                // operand of the add, as in the double kernels.
                ipfnR = false;  z1 = checked(z1 + z2);
              } while (--count0 > 0);

              zi[pz--] = z1;

              if (apl.DATTN()) return;
            }
          }

          lfcs.px = px1;  rfcs.px = px2;  zfcs.px = pz;
        }

        /// <summary>
        /// Boolean equality per element with no reduction. For each output the left cursor falls by
        /// one, the right cursor rises by rinc, and the result bit cursor rises by zinc.
        /// </summary>
        internal static void ScexFn73(ScexState state)
        {
          Apl apl = state.Apl;
          ScexFcs lfcs = state.lfcs;
          ScexFcs rfcs = state.rfcs;
          ScexFcs zfcs = state.zfcs;
          int px1 = lfcs.px;
          int px2 = rfcs.px;
          int pz = zfcs.px;
          int rinc = rfcs.inc1 + 1;
          int zinc = zfcs.inc1 + 1;
          int rinc2 = rfcs.inc2;
          int zinc2 = zfcs.inc2;
          int linc3 = lfcs.inc3;
          int rinc3 = rfcs.inc3;
          BoolArray lb = lfcs.b;
          BoolArray rb = rfcs.b;
          BoolArray zb = zfcs.b;
          bool l, r, z;
          int count1, count2;
          ref bool ipfnR = ref state.ipfnR;

          for (count2 = state.pcount2; count2 > 0; count2--, px1 += linc3, px2 += rinc3, pz += zinc2)
          {
            for (count1 = state.pcount1; count1 > 0; count1--, px2 += rinc2)
            {
              // rinc and zinc are both inc1 + 1 of their own cursors, so an inc1 of 0 on both
              // gives unit forward steps.
              l = lb[px1--];  r = rb[px2];  px2 += rinc;  ipfnR = true;  z = l == r;
              zb[pz] = z;
              pz += zinc;

              if (apl.DATTN())  return;
            }
          }

          lfcs.px = px1;  rfcs.px = px2;  zfcs.px = pz;
        }

        /// <summary>
        /// Equality-and-sum like ScexFn72, but the right cursor rises by rinc per term. The int
        /// results are stored forward at zi[pz] with step zinc, and the left bit stays fixed for
        /// each count2 pass.
        /// </summary>
        internal static void ScexFn74(ScexState state)
        {
          Apl apl = state.Apl;
          ScexFcs lfcs = state.lfcs;
          ScexFcs rfcs = state.rfcs;
          ScexFcs zfcs = state.zfcs;
          int px1 = lfcs.px;
          int px2 = rfcs.px;
          int pz = zfcs.px;
          int rinc = rfcs.inc1 + 1;
          int zinc = zfcs.inc1 + 1;
          int rinc2 = rfcs.inc2;
          int zinc2 = zfcs.inc2;
          int linc3 = lfcs.inc3;
          int rinc3 = rfcs.inc3;
          BoolArray lb = lfcs.b;
          BoolArray rb = rfcs.b;
          int[] zi = zfcs.i;
          bool l, r, z;
          int z1, z2;
          int count0, count1, count2;
          ref bool ipfnR = ref state.ipfnR;

          for (count2 = state.pcount2; count2 > 0; count2--, px1 += linc3, px2 += rinc3, pz += zinc2)
          {
            for (count1 = state.pcount1; count1 > 0; count1--, px2 += rinc2)
            {
              l = lb[px1];  r = rb[px2];  px2 += rinc;  ipfnR = true;  z = l == r;
              z1 = Prim.ToInt(z);

              count0 = state.pcount0;
              do
              {
                z2 = z1;  l = lb[px1];  r = rb[px2];  px2 += rinc;  ipfnR = true;  z = l == r;
                z1 = Prim.ToInt(z);
                ipfnR = false;  z1 = checked(z1 + z2);
              } while (--count0 > 0);

              // After the rinc steps taken inside the term loop, the count1 header still adds
              // rinc2 to px2 before the next output.
              zi[pz] = z1;  pz += zinc;

              if (apl.DATTN())  return;
            }
          }

          lfcs.px = px1;  rfcs.px = px2;  zfcs.px = pz;
        }
    }
}
