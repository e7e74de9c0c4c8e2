/*
 * Kernels that fill a Boolean result array from two source arrays, moving three cursors through
 * them under loop counts taken from ScexState. The double-left kernels compare each left value
 * with a Boolean, int or double right value using Num.qctcomp and the tolerance apl.QuadCT, and OR
 * a run of these comparisons into one result bit. The byte-left kernels test a byte against a byte
 * or a char for equality or inequality. They give one bit per pair, or, for equality, a bit AND-ed
 * over a run. Every kernel takes its starting cursors from state.lfcs, state.rfcs and state.zfcs
 * and steps them by those objects' inc1, inc2 and inc3 fields. It stores the final cursors back
 * into them, unless apl.DATTN() turns true, in which case it returns at once.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;

using BrideTo.Data;
namespace BrideTo.Scex
{
    public partial class ScexFns
    {
          /// <summary>
          /// Each result bit is the OR, over a run of element pairs, of whether qctcomp of a double
          /// left value and a Boolean right value is zero or more. The left, right and result
          /// cursors each move down one per element. The loops nest as pcount2 groups, then pcount1
          /// results per group, then the run inside each result. Example with pcount2 = 1, pcount1
          /// = 2 and pcount0 = 1: px drops by four, two runs of two comparisons are made, and two
          /// result bits are written.
          /// </summary>
          internal static void ScexFn1015(ScexState state)
          {
               Apl apl = state.Apl;
               // This tolerance is passed to every qctcomp call. It is copied into a local once,
               // so a change to QuadCT made while the loops run does not reach them.
               double ct = apl.QuadCT;
               ScexFcs lfcs = state.lfcs;
               ScexFcs rfcs = state.rfcs;
               ScexFcs zfcs = state.zfcs;
               // These are working copies of the three cursors. The loops index through the locals
               // and write them back to the ScexFcs objects only after all groups finish.
               int px = lfcs.px;
               int px2 = rfcs.px;
               int pz = zfcs.px;
               // Per-result step of the right cursor, added after each result bit. With pcount0 =
               // 1 the right cursor drops by 2 per result, so an inc of 2 rewinds it and every
               // result reuses the same two Boolean elements.
               int inc = rfcs.inc2;
               // num moves the result cursor, inc2 the left cursor and num2 the right cursor. All
               // three are added only once a whole group of pcount1 results is done, on top of
               // wherever the element steps left each cursor.
               int num = zfcs.inc2;
               int inc2 = lfcs.inc3;
               int num2 = rfcs.inc3;
               double[] d = lfcs.d;
               BoolArray b = rfcs.b;
               BoolArray b2 = zfcs.b;
               // With flag22 false, the enclosing do-while body runs exactly once.
               bool flag22 = false;
               do
               {
                    int pcount0 = state.pcount2;
                    // A group count of zero or less skips all comparisons, but the cursors are
                    // still written back, unchanged.
                    if (pcount0 > 0)
                    {
                         do
                         {
                              int pcount2 = state.pcount1;
                              // A result count of zero or less skips the results of this group,
                              // but the group steps below are still added to the cursors.
                              if (pcount2 > 0)
                              {
                                   do
                                   {
                                        // The first pair of the run is compared before the inner
                                        // loop, so flag23 already holds a value for the running OR
                                        // to build on.
                                        double left = d[px];
                                        px--;
                                        double right = Prim.ToDouble(b[px2]);
                                        px2--;
                                        // ipfnR is set true just before every qctcomp call and set
                                        // false after each inner-loop comparison, so it is false
                                        // once the run ends.
                                        state.ipfnR = true;
                                        // Any qctcomp result of zero or more counts as true; only
                                        // a negative result gives false.
                                        bool flag23 = Num.qctcomp(left, right, ct) >= 0;
                                        // The inner do-while body runs at least once whatever
                                        // pcount0 holds, so a run is never shorter than two
                                        // comparisons. With pcount0 = 2 there are three
                                        // comparisons in all.
                                        int pcount3 = state.pcount0;
                                        bool flag24;
                                        bool flag25;
                                        do
                                        {
                                             // flag24 and flag25 only carry the running value past
                                             // the new comparison; the net effect of the loop body
                                             // is flag23 = previous OR new.
                                             flag24 = flag23;
                                             left = d[px];
                                             px--;
                                             right = Prim.ToDouble(b[px2]);
                                             px2--;
                                             state.ipfnR = true;
                                             flag23 = Num.qctcomp(left, right, ct) >= 0;
                                             flag25 = flag24;
                                             state.ipfnR = false;
                                             // Example: comparisons false, true, false give
                                             // running values false, true, true. One true
                                             // comparison anywhere in the run therefore sets the
                                             // result bit.
                                             flag23 = (flag23 || flag25);
                                        }
                                        while (--pcount3 > 0);
                                        // One bit is stored per run at the result cursor, which
                                        // then moves down one.
                                        b2[pz] = flag23;
                                        pz--;
                                        // Attention is polled after every result bit. Returning
                                        // here skips the write-back below, so lfcs.px, rfcs.px and
                                        // zfcs.px keep their entry values while the bits already
                                        // stored stay in zfcs.b.
                                        if (apl.DATTN())
                                        {
                                             return;
                                        }
                                        // This step comes after the attention check, so it is
                                        // applied only when the loop goes on to another result.
                                        px2 += inc;
                                   }
                                   while (--pcount2 > 0);
                              }
                              // Group steps: left by lfcs.inc3, right by rfcs.inc3 and result by
                              // zfcs.inc2.
                              px += inc2;
                              px2 += num2;
                              pz += num;
                         }
                         while (--pcount0 > 0);
                    }
                    // The final cursors are stored so that each ScexFcs holds the position just
                    // past the last element this call used.
                    lfcs.px = px;
                    rfcs.px = px2;
                    zfcs.px = pz;
               }
               while (flag22);
          }
          /// <summary>
          /// This is the ScexFn1015 OR-of-comparisons kernel, double left against Boolean right,
          /// but with the right and result cursors moved by strides. The right cursor moves by
          /// rfcs.inc1 + 1 per element and the result cursor by zfcs.inc1 + 1 per bit, while the
          /// left cursor still moves down one per element.
          /// </summary>
          internal static void ScexFn1016(ScexState state)
          {
               Apl apl = state.Apl;
               double ct = apl.QuadCT;
               ScexFcs lfcs = state.lfcs;
               ScexFcs rfcs = state.rfcs;
               ScexFcs zfcs = state.zfcs;
               int px = lfcs.px;
               int px2 = rfcs.px;
               int pz = zfcs.px;
               // The + 1 turns the stored increment into the actual step. For example, rfcs.inc1 =
               // -1 gives 0, keeping the right cursor on one element through the run, and
               // rfcs.inc1 = -4 gives -3.
               int inc = rfcs.inc1 + 1;
               // The result step per bit is derived the same way. zfcs.inc1 = -2 gives -1,
               // matching the fixed pz-- of ScexFn1015.
               int num = zfcs.inc1 + 1;
               // inc2 is added to the right cursor after each result. num2, inc3 and num3 are
               // added to the result, left and right cursors after each group.
               int inc2 = rfcs.inc2;
               int num2 = zfcs.inc2;
               int inc3 = lfcs.inc3;
               int num3 = rfcs.inc3;
               double[] d = lfcs.d;
               BoolArray b = rfcs.b;
               BoolArray b2 = zfcs.b;
               bool flag22 = false;
               do
               {
                    // Group, result and run counts come from pcount2, pcount1 and pcount0, as in
                    // ScexFn1015.
                    int pcount0 = state.pcount2;
                    if (pcount0 > 0)
                    {
                         do
                         {
                              int pcount2 = state.pcount1;
                              if (pcount2 > 0)
                              {
                                   do
                                   {
                                        // The left cursor still moves down by exactly one; only
                                        // the right and result cursors use the derived strides.
                                        double left = d[px];
                                        px--;
                                        double right = Prim.ToDouble(b[px2]);
                                        // The stride is applied per element read. With pcount0 = 1
                                        // a run moves px2 by 2 * inc before the per-result step
                                        // inc2 is added.
                                        px2 += inc;
                                        state.ipfnR = true;
                                        bool flag23 = Num.qctcomp(left, right, ct) >= 0;
                                        // The run is pcount0 + 1 comparisons, and never fewer than
                                        // two, because the do-while body runs once even when
                                        // pcount0 is zero or less.
                                        int pcount3 = state.pcount0;
                                        bool flag24;
                                        bool flag25;
                                        do
                                        {
                                             flag24 = flag23;
                                             left = d[px];
                                             px--;
                                             right = Prim.ToDouble(b[px2]);
                                             px2 += inc;
                                             state.ipfnR = true;
                                             flag23 = Num.qctcomp(left, right, ct) >= 0;
                                             flag25 = flag24;
                                             // ipfnR is cleared after each inner comparison, so it
                                             // is false when the bit is stored.
                                             state.ipfnR = false;
                                             // Running OR: once any comparison in the run gives a
                                             // qctcomp result of zero or more, the bit stays true
                                             // for the rest of the run.
                                             flag23 = (flag23 || flag25);
                                        }
                                        while (--pcount3 > 0);
                                        b2[pz] = flag23;
                                        // The result cursor moves by the derived stride. zfcs.inc1
                                        // = -1 gives 0, so each new bit lands on the same slot and
                                        // overwrites the previous one.
                                        pz += num;
                                        // Returning on attention leaves the ScexFcs cursors at
                                        // their entry values, because the write-back happens only
                                        // after the loops.
                                        if (apl.DATTN())
                                        {
                                             return;
                                        }
                                        px2 += inc2;
                                   }
                                   while (--pcount2 > 0);
                              }
                              // Group steps are added last, after the per-element strides and the
                              // per-result step inc2.
                              px += inc3;
                              px2 += num3;
                              pz += num2;
                         }
                         while (--pcount0 > 0);
                    }
                    // Storing the cursors back records how far each one moved.
                    lfcs.px = px;
                    rfcs.px = px2;
                    zfcs.px = pz;
               }
               while (flag22);
          }
          /// <summary>
          /// OR-of-comparisons kernel for a double left against an int right, where the right
          /// cursor stays put through a whole run. One int from rfcs.i is compared with pcount0 + 1
          /// successive left doubles, and px2 moves only by rfcs.inc2 per result and rfcs.inc3 per
          /// group. Example with pcount0 = 1 and pcount1 = 3: six left doubles are used, and px2
          /// moves by 3 * rfcs.inc2 before the group step.
          /// </summary>
          internal static void ScexFn1017(ScexState state)
          {
               Apl apl = state.Apl;
               double ct = apl.QuadCT;
               ScexFcs lfcs = state.lfcs;
               ScexFcs rfcs = state.rfcs;
               ScexFcs zfcs = state.zfcs;
               int px = lfcs.px;
               int px2 = rfcs.px;
               int pz = zfcs.px;
               int inc = rfcs.inc2;
               int num = zfcs.inc2;
               int inc2 = lfcs.inc3;
               int num2 = rfcs.inc3;
               double[] d = lfcs.d;
               int[] array = rfcs.i;
               BoolArray b = zfcs.b;
               bool flag22 = false;
               do
               {
                    int pcount0 = state.pcount2;
                    if (pcount0 > 0)
                    {
                         do
                         {
                              int pcount2 = state.pcount1;
                              if (pcount2 > 0)
                              {
                                   do
                                   {
                                        double left = d[px];
                                        px--;
                                        // The right value is read without moving px2, so the same
                                        // int is converted and compared at every step of the run.
                                        double right = Prim.ToDouble(array[px2]);
                                        state.ipfnR = true;
                                        // The first comparison seeds flag23 before the run loop
                                        // ORs in the rest.
                                        bool flag23 = Num.qctcomp(left, right, ct) >= 0;
                                        int pcount3 = state.pcount0;
                                        bool flag24;
                                        bool flag25;
                                        do
                                        {
                                             flag24 = flag23;
                                             left = d[px];
                                             px--;
                                             // This read gets the same element as before the loop,
                                             // because nothing between the two reads changes px2.
                                             right = Prim.ToDouble(array[px2]);
                                             state.ipfnR = true;
                                             flag23 = Num.qctcomp(left, right, ct) >= 0;
                                             flag25 = flag24;
                                             state.ipfnR = false;
                                             // Running OR over the run. The bit is true when any
                                             // of the left doubles gives a qctcomp result of zero
                                             // or more against the fixed int.
                                             flag23 = (flag23 || flag25);
                                        }
                                        while (--pcount3 > 0);
                                        // The bit is stored, and the result cursor moves down one
                                        // per result.
                                        b[pz] = flag23;
                                        pz--;
                                        // On attention the kernel stops before storing cursors,
                                        // leaving the ScexFcs positions unchanged.
                                        if (apl.DATTN())
                                        {
                                             return;
                                        }
                                        // This is the only per-result move of px2. With rfcs.inc2
                                        // = -1, successive results use successive int elements
                                        // going down.
                                        px2 += inc;
                                   }
                                   while (--pcount2 > 0);
                              }
                              // After each group, left, right and result cursors take their group
                              // steps lfcs.inc3, rfcs.inc3 and zfcs.inc2.
                              px += inc2;
                              px2 += num2;
                              pz += num;
                         }
                         while (--pcount0 > 0);
                    }
                    // The final cursors are written back once the groups finish.
                    lfcs.px = px;
                    rfcs.px = px2;
                    zfcs.px = pz;
               }
               while (flag22);
          }
          /// <summary>
          /// Same as ScexFn1017 except that both cursors move down together, so d[px] and
          /// array[px2] pair up one to one within each run. The bit is the OR over the run of
          /// qctcomp results of zero or more.
          /// </summary>
          internal static void ScexFn1018(ScexState state)
          {
               Apl apl = state.Apl;
               double ct = apl.QuadCT;
               ScexFcs lfcs = state.lfcs;
               ScexFcs rfcs = state.rfcs;
               ScexFcs zfcs = state.zfcs;
               int px = lfcs.px;
               int px2 = rfcs.px;
               int pz = zfcs.px;
               int inc = rfcs.inc2;
               int num = zfcs.inc2;
               int inc2 = lfcs.inc3;
               int num2 = rfcs.inc3;
               double[] d = lfcs.d;
               // The int right operand is read from rfcs.i and converted to double for each
               // comparison.
               int[] array = rfcs.i;
               BoolArray b = zfcs.b;
               bool flag22 = false;
               do
               {
                    int pcount0 = state.pcount2;
                    if (pcount0 > 0)
                    {
                         do
                         {
                              int pcount2 = state.pcount1;
                              if (pcount2 > 0)
                              {
                                   do
                                   {
                                        double left = d[px];
                                        px--;
                                        double right = Prim.ToDouble(array[px2]);
                                        // The right cursor moves down one per element, in step
                                        // with the left cursor.
                                        px2--;
                                        state.ipfnR = true;
                                        bool flag23 = Num.qctcomp(left, right, ct) >= 0;
                                        // The run length is pcount0 + 1 pairs, or two when pcount0
                                        // is zero or less, because the inner body always runs
                                        // once.
                                        int pcount3 = state.pcount0;
                                        bool flag24;
                                        bool flag25;
                                        do
                                        {
                                             flag24 = flag23;
                                             left = d[px];
                                             px--;
                                             right = Prim.ToDouble(array[px2]);
                                             px2--;
                                             state.ipfnR = true;
                                             flag23 = Num.qctcomp(left, right, ct) >= 0;
                                             flag25 = flag24;
                                             state.ipfnR = false;
                                             // One true comparison in the run makes the result bit
                                             // true.
                                             flag23 = (flag23 || flag25);
                                        }
                                        while (--pcount3 > 0);
                                        // One bit is stored per run at pz, which then moves down
                                        // one.
                                        b[pz] = flag23;
                                        pz--;
                                        // The attention check comes after the store, so the bit
                                        // just computed is kept even when the kernel returns.
                                        if (apl.DATTN())
                                        {
                                             return;
                                        }
                                        // With pcount0 = 1, px2 has dropped by 2 during the run.
                                        // An inc of 2 brings it back, so every result of the group
                                        // compares against the same two ints.
                                        px2 += inc;
                                   }
                                   while (--pcount2 > 0);
                              }
                              // Group steps are applied after all pcount1 results of the group.
                              px += inc2;
                              px2 += num2;
                              pz += num;
                         }
                         while (--pcount0 > 0);
                    }
                    // The cursors are written back only on normal completion.
                    lfcs.px = px;
                    rfcs.px = px2;
                    zfcs.px = pz;
               }
               while (flag22);
          }
          /// <summary>
          /// Strided variant of ScexFn1018, double left against int right. The right cursor moves
          /// by rfcs.inc1 + 1 per element and the result cursor by zfcs.inc1 + 1 per bit, while the
          /// left cursor moves down one. Each bit ORs pcount0 + 1 comparisons whose qctcomp result
          /// is zero or more.
          /// </summary>
          internal static void ScexFn1019(ScexState state)
          {
               Apl apl = state.Apl;
               double ct = apl.QuadCT;
               ScexFcs lfcs = state.lfcs;
               ScexFcs rfcs = state.rfcs;
               ScexFcs zfcs = state.zfcs;
               int px = lfcs.px;
               int px2 = rfcs.px;
               int pz = zfcs.px;
               // The actual per-element right step is one more than the stored increment.
               // rfcs.inc1 = 0 gives a step of 1, walking the int array upward.
               int inc = rfcs.inc1 + 1;
               // The per-bit result step is derived the same way from zfcs.inc1.
               int num = zfcs.inc1 + 1;
               // inc2 is the per-result right step. num2, inc3 and num3 are the per-group steps
               // for the result, left and right cursors.
               int inc2 = rfcs.inc2;
               int num2 = zfcs.inc2;
               int inc3 = lfcs.inc3;
               int num3 = rfcs.inc3;
               double[] d = lfcs.d;
               int[] array = rfcs.i;
               BoolArray b = zfcs.b;
               bool flag22 = false;
               do
               {
                    int pcount0 = state.pcount2;
                    if (pcount0 > 0)
                    {
                         do
                         {
                              int pcount2 = state.pcount1;
                              if (pcount2 > 0)
                              {
                                   do
                                   {
                                        double left = d[px];
                                        px--;
                                        // Each int is converted to double before comparison, and
                                        // the right cursor then moves by its stride.
                                        double right = Prim.ToDouble(array[px2]);
                                        px2 += inc;
                                        state.ipfnR = true;
                                        bool flag23 = Num.qctcomp(left, right, ct) >= 0;
                                        // pcount0 is read afresh for each result, so every run has
                                        // the same length.
                                        int pcount3 = state.pcount0;
                                        bool flag24;
                                        bool flag25;
                                        do
                                        {
                                             flag24 = flag23;
                                             left = d[px];
                                             px--;
                                             right = Prim.ToDouble(array[px2]);
                                             // The stride is applied after every read. With
                                             // pcount0 = 2 the run moves px2 by 3 * inc.
                                             px2 += inc;
                                             state.ipfnR = true;
                                             flag23 = Num.qctcomp(left, right, ct) >= 0;
                                             flag25 = flag24;
                                             state.ipfnR = false;
                                             // The running OR keeps the bit true once any
                                             // comparison gives zero or more.
                                             flag23 = (flag23 || flag25);
                                        }
                                        while (--pcount3 > 0);
                                        // The bit is stored, and the result cursor moves by its
                                        // derived stride.
                                        b[pz] = flag23;
                                        pz += num;
                                        // Attention aborts the kernel without storing the cursor
                                        // positions back.
                                        if (apl.DATTN())
                                        {
                                             return;
                                        }
                                        // This per-result step is added on top of the strides
                                        // already taken during the run.
                                        px2 += inc2;
                                   }
                                   while (--pcount2 > 0);
                              }
                              // Group steps for left, right and result.
                              px += inc3;
                              px2 += num3;
                              pz += num2;
                         }
                         while (--pcount0 > 0);
                    }
                    // Final cursors are written back for the caller to read.
                    lfcs.px = px;
                    rfcs.px = px2;
                    zfcs.px = pz;
               }
               while (flag22);
          }
          /// <summary>
          /// OR-of-comparisons kernel for a double left against a double right, holding the right
          /// cursor still through each run. One value from rfcs.d is compared with pcount0 + 1
          /// successive left doubles through qctcomp and the QuadCT tolerance, and the bit is true
          /// if any comparison gives zero or more.
          /// </summary>
          internal static void ScexFn1020(ScexState state)
          {
               Apl apl = state.Apl;
               double ct = apl.QuadCT;
               ScexFcs lfcs = state.lfcs;
               ScexFcs rfcs = state.rfcs;
               ScexFcs zfcs = state.zfcs;
               int px = lfcs.px;
               int px2 = rfcs.px;
               int pz = zfcs.px;
               int inc = rfcs.inc2;
               int num = zfcs.inc2;
               int inc2 = lfcs.inc3;
               int num2 = rfcs.inc3;
               double[] d = lfcs.d;
               // Both operands are double arrays here, so no conversion is needed before qctcomp.
               double[] d2 = rfcs.d;
               BoolArray b = zfcs.b;
               bool flag22 = false;
               do
               {
                    int pcount0 = state.pcount2;
                    if (pcount0 > 0)
                    {
                         do
                         {
                              int pcount2 = state.pcount1;
                              if (pcount2 > 0)
                              {
                                   do
                                   {
                                        double left = d[px];
                                        px--;
                                        // px2 is not stepped here, so the whole run uses this one
                                        // right value.
                                        double right = d2[px2];
                                        state.ipfnR = true;
                                        bool flag23 = Num.qctcomp(left, right, ct) >= 0;
                                        int pcount3 = state.pcount0;
                                        bool flag24;
                                        bool flag25;
                                        do
                                        {
                                             flag24 = flag23;
                                             left = d[px];
                                             px--;
                                             // This reads the same right element as the first
                                             // comparison, because px2 is unchanged inside the
                                             // run.
                                             right = d2[px2];
                                             state.ipfnR = true;
                                             flag23 = Num.qctcomp(left, right, ct) >= 0;
                                             flag25 = flag24;
                                             state.ipfnR = false;
                                             // Example: comparisons true, false, false give true,
                                             // true, true, so a true first comparison fixes the
                                             // bit.
                                             flag23 = (flag23 || flag25);
                                        }
                                        while (--pcount3 > 0);
                                        // One bit per result, stored at the result cursor, which
                                        // then moves down one.
                                        b[pz] = flag23;
                                        pz--;
                                        // On attention the kernel returns without writing cursors
                                        // back.
                                        if (apl.DATTN())
                                        {
                                             return;
                                        }
                                        // The right cursor moves only here and at the group step.
                                        // With rfcs.inc2 = 0, every result of a group compares
                                        // against the same right double.
                                        px2 += inc;
                                   }
                                   while (--pcount2 > 0);
                              }
                              // Group steps for the three cursors.
                              px += inc2;
                              px2 += num2;
                              pz += num;
                         }
                         while (--pcount0 > 0);
                    }
                    // The final positions are written back to the ScexFcs objects.
                    lfcs.px = px;
                    rfcs.px = px2;
                    zfcs.px = pz;
               }
               while (flag22);
          }
          /// <summary>
          /// Double-against-double OR kernel where left and right cursors both move down one per
          /// element. Each bit is therefore the OR over pcount0 + 1 aligned pairs of whether
          /// qctcomp gives zero or more.
          /// </summary>
          internal static void ScexFn1021(ScexState state)
          {
               Apl apl = state.Apl;
               double ct = apl.QuadCT;
               ScexFcs lfcs = state.lfcs;
               ScexFcs rfcs = state.rfcs;
               ScexFcs zfcs = state.zfcs;
               int px = lfcs.px;
               int px2 = rfcs.px;
               int pz = zfcs.px;
               int inc = rfcs.inc2;
               int num = zfcs.inc2;
               int inc2 = lfcs.inc3;
               int num2 = rfcs.inc3;
               double[] d = lfcs.d;
               // The right doubles are taken from rfcs.d.
               double[] d2 = rfcs.d;
               BoolArray b = zfcs.b;
               bool flag22 = false;
               do
               {
                    int pcount0 = state.pcount2;
                    if (pcount0 > 0)
                    {
                         do
                         {
                              int pcount2 = state.pcount1;
                              if (pcount2 > 0)
                              {
                                   do
                                   {
                                        double left = d[px];
                                        px--;
                                        double right = d2[px2];
                                        // The right cursor moves down in step with the left
                                        // cursor.
                                        px2--;
                                        state.ipfnR = true;
                                        bool flag23 = Num.qctcomp(left, right, ct) >= 0;
                                        // The run length is pcount0 + 1, never below two, because
                                        // the inner do-while body runs once regardless.
                                        int pcount3 = state.pcount0;
                                        bool flag24;
                                        bool flag25;
                                        do
                                        {
                                             flag24 = flag23;
                                             left = d[px];
                                             px--;
                                             right = d2[px2];
                                             px2--;
                                             state.ipfnR = true;
                                             flag23 = Num.qctcomp(left, right, ct) >= 0;
                                             flag25 = flag24;
                                             state.ipfnR = false;
                                             // Running OR across the run's comparisons.
                                             flag23 = (flag23 || flag25);
                                        }
                                        while (--pcount3 > 0);
                                        // The bit is stored at pz, which then moves down one.
                                        b[pz] = flag23;
                                        pz--;
                                        // Attention return, with cursors not stored back.
                                        if (apl.DATTN())
                                        {
                                             return;
                                        }
                                        // The per-result step rewinds or moves the right cursor
                                        // relative to where the run left it.
                                        px2 += inc;
                                   }
                                   while (--pcount2 > 0);
                              }
                              // Group steps are added after pcount1 results.
                              px += inc2;
                              px2 += num2;
                              pz += num;
                         }
                         while (--pcount0 > 0);
                    }
                    // Cursor write-back on normal completion.
                    lfcs.px = px;
                    rfcs.px = px2;
                    zfcs.px = pz;
               }
               while (flag22);
          }
          /// <summary>
          /// Strided double-against-double OR kernel. The right cursor moves by rfcs.inc1 + 1 per
          /// element and the result cursor by zfcs.inc1 + 1 per bit; the left cursor moves down one
          /// per element.
          /// </summary>
          internal static void ScexFn1022(ScexState state)
          {
               Apl apl = state.Apl;
               double ct = apl.QuadCT;
               ScexFcs lfcs = state.lfcs;
               ScexFcs rfcs = state.rfcs;
               ScexFcs zfcs = state.zfcs;
               int px = lfcs.px;
               int px2 = rfcs.px;
               int pz = zfcs.px;
               // The per-element right stride is derived from the stored increment plus one. For
               // example, rfcs.inc1 = -1 yields 0 and holds the right value fixed, like
               // ScexFn1020.
               int inc = rfcs.inc1 + 1;
               // The per-bit result stride is derived the same way. zfcs.inc1 = 2 gives 3, so bits
               // land every third slot going up.
               int num = zfcs.inc1 + 1;
               // inc2 is the per-result right step. num2, inc3 and num3 are the group steps for
               // result, left and right.
               int inc2 = rfcs.inc2;
               int num2 = zfcs.inc2;
               int inc3 = lfcs.inc3;
               int num3 = rfcs.inc3;
               double[] d = lfcs.d;
               double[] d2 = rfcs.d;
               BoolArray b = zfcs.b;
               bool flag22 = false;
               do
               {
                    int pcount0 = state.pcount2;
                    if (pcount0 > 0)
                    {
                         do
                         {
                              int pcount2 = state.pcount1;
                              if (pcount2 > 0)
                              {
                                   do
                                   {
                                        double left = d[px];
                                        px--;
                                        double right = d2[px2];
                                        // The right cursor moves by its stride after each read.
                                        px2 += inc;
                                        state.ipfnR = true;
                                        bool flag23 = Num.qctcomp(left, right, ct) >= 0;
                                        // The run has pcount0 + 1 comparisons, or two when pcount0
                                        // is zero or less.
                                        int pcount3 = state.pcount0;
                                        bool flag24;
                                        bool flag25;
                                        do
                                        {
                                             flag24 = flag23;
                                             left = d[px];
                                             px--;
                                             right = d2[px2];
                                             px2 += inc;
                                             state.ipfnR = true;
                                             flag23 = Num.qctcomp(left, right, ct) >= 0;
                                             flag25 = flag24;
                                             state.ipfnR = false;
                                             // The bit becomes true once any comparison in the run
                                             // gives zero or more.
                                             flag23 = (flag23 || flag25);
                                        }
                                        while (--pcount3 > 0);
                                        // The bit is stored, then the result cursor moves by its
                                        // stride.
                                        b[pz] = flag23;
                                        pz += num;
                                        // Returning here leaves the stored cursors at their entry
                                        // values.
                                        if (apl.DATTN())
                                        {
                                             return;
                                        }
                                        // Per-result right step.
                                        px2 += inc2;
                                   }
                                   while (--pcount2 > 0);
                              }
                              // Group steps.
                              px += inc3;
                              px2 += num3;
                              pz += num2;
                         }
                         while (--pcount0 > 0);
                    }
                    // Write-back of final cursor positions.
                    lfcs.px = px;
                    rfcs.px = px2;
                    zfcs.px = pz;
               }
               while (flag22);
          }
          /// <summary>
          /// Byte-equality kernel with one result bit per pair and no run. Each left byte from
          /// lfcs.z and right byte from rfcs.z are turned into ints with Prim.Z2I and tested for
          /// equality. All three cursors move down one per pair, and pcount0 is not read, so each
          /// group gives pcount1 bits from pcount1 pairs.
          /// </summary>
          internal static void ScexFn1023(ScexState state)
          {
               Apl apl = state.Apl;
               ScexFcs lfcs = state.lfcs;
               ScexFcs rfcs = state.rfcs;
               ScexFcs zfcs = state.zfcs;
               int px = lfcs.px;
               int px2 = rfcs.px;
               int pz = zfcs.px;
               int inc = rfcs.inc2;
               int num = zfcs.inc2;
               int inc2 = lfcs.inc3;
               int num2 = rfcs.inc3;
               // Both operands are byte arrays. No tolerance is read, because the values are
               // compared as exact ints.
               byte[] z = lfcs.z;
               byte[] z2 = rfcs.z;
               BoolArray b = zfcs.b;
               bool flag22 = false;
               do
               {
                    int pcount0 = state.pcount2;
                    if (pcount0 > 0)
                    {
                         do
                         {
                              int pcount2 = state.pcount1;
                              if (pcount2 > 0)
                              {
                                   do
                                   {
                                        // The left cursor moves down one per bit.
                                        int num3 = Prim.Z2I(z[px]);
                                        px--;
                                        int num4 = Prim.Z2I(z2[px2]);
                                        px2--;
                                        // ipfnR is set true and, with no inner loop to clear it,
                                        // stays true after the kernel finishes.
                                        state.ipfnR = true;
                                        // The result is a plain int equality; a bit is true only
                                        // when both converted bytes match.
                                        bool flag23 = num3 == num4;
                                        b[pz] = flag23;
                                        pz--;
                                        // Attention is checked after each bit. An early return
                                        // keeps the bits already written but not the cursor
                                        // positions.
                                        if (apl.DATTN())
                                        {
                                             return;
                                        }
                                        // Per-result right step, added after the right cursor has
                                        // moved down one.
                                        px2 += inc;
                                   }
                                   while (--pcount2 > 0);
                              }
                              // Group steps for left, right and result cursors.
                              px += inc2;
                              px2 += num2;
                              pz += num;
                         }
                         while (--pcount0 > 0);
                    }
                    // Final cursors are written back after all groups.
                    lfcs.px = px;
                    rfcs.px = px2;
                    zfcs.px = pz;
               }
               while (flag22);
          }
          /// <summary>
          /// Byte-equality kernel AND-ed over a run. Within each group the left cursor is never
          /// stepped, so one left byte z[px] is tested against pcount0 + 1 successive right bytes
          /// for every result. A bit is true only when every right byte in its run equals that left
          /// byte. px moves only by lfcs.inc3 after each group.
          /// </summary>
          internal static void ScexFn1024(ScexState state)
          {
               Apl apl = state.Apl;
               ScexFcs lfcs = state.lfcs;
               ScexFcs rfcs = state.rfcs;
               ScexFcs zfcs = state.zfcs;
               int px = lfcs.px;
               int px2 = rfcs.px;
               int pz = zfcs.px;
               int inc = rfcs.inc2;
               int num = zfcs.inc2;
               int inc2 = lfcs.inc3;
               int num2 = rfcs.inc3;
               byte[] z = lfcs.z;
               byte[] z2 = rfcs.z;
               BoolArray b = zfcs.b;
               bool flag22 = false;
               do
               {
                    int pcount0 = state.pcount2;
                    if (pcount0 > 0)
                    {
                         do
                         {
                              int pcount2 = state.pcount1;
                              if (pcount2 > 0)
                              {
                                   do
                                   {
                                        // px is read but not stepped, so this left byte stays the
                                        // same through the run and through all results of the
                                        // group.
                                        int num3 = Prim.Z2I(z[px]);
                                        // The right cursor moves down one per byte in the run.
                                        int num4 = Prim.Z2I(z2[px2]);
                                        px2--;
                                        state.ipfnR = true;
                                        // The first test seeds flag23 before the AND loop.
                                        bool flag23 = num3 == num4;
                                        // The run has pcount0 + 1 tests, and at least two, because
                                        // the do-while body always runs once.
                                        int pcount3 = state.pcount0;
                                        bool flag24;
                                        bool flag25;
                                        do
                                        {
                                             flag24 = flag23;
                                             num3 = Prim.Z2I(z[px]);
                                             num4 = Prim.Z2I(z2[px2]);
                                             px2--;
                                             state.ipfnR = true;
                                             flag23 = num3 == num4;
                                             flag25 = flag24;
                                             state.ipfnR = false;
                                             // Running AND: one mismatch makes the bit false for
                                             // the rest of the run. Example: tests true, true,
                                             // false give running values true, true, false.
                                             flag23 = (flag23 && flag25);
                                        }
                                        while (--pcount3 > 0);
                                        // One bit is stored per run, and the result cursor moves
                                        // down one.
                                        b[pz] = flag23;
                                        pz--;
                                        // Return on attention without storing cursor positions.
                                        if (apl.DATTN())
                                        {
                                             return;
                                        }
                                        // Moves the right cursor to the start of the next result's
                                        // run.
                                        px2 += inc;
                                   }
                                   while (--pcount2 > 0);
                              }
                              // The left cursor changes only here, so the next group tests a
                              // different left byte.
                              px += inc2;
                              px2 += num2;
                              pz += num;
                         }
                         while (--pcount0 > 0);
                    }
                    // The cursors are written back, including the left cursor, which moved only by
                    // group steps.
                    lfcs.px = px;
                    rfcs.px = px2;
                    zfcs.px = pz;
               }
               while (flag22);
          }
          /// <summary>
          /// Byte-equality kernel with one bit per pair and strided right and result cursors. The
          /// right cursor moves by rfcs.inc1 + 1 per pair plus rfcs.inc2 per result, the result
          /// cursor by zfcs.inc1 + 1 per bit, and the left cursor down one per pair. Example:
          /// rfcs.inc1 = -2 and rfcs.inc2 = 0 give a right step of -1 per bit.
          /// </summary>
          internal static void ScexFn1025(ScexState state)
          {
               Apl apl = state.Apl;
               ScexFcs lfcs = state.lfcs;
               ScexFcs rfcs = state.rfcs;
               ScexFcs zfcs = state.zfcs;
               int px = lfcs.px;
               int px2 = rfcs.px;
               int pz = zfcs.px;
               // The stored increment plus one gives the actual per-pair right step.
               int inc = rfcs.inc1 + 1;
               // The per-bit result step is derived the same way.
               int num = zfcs.inc1 + 1;
               // inc2 is the per-result right step. num2, inc3 and num3 are the group steps.
               int inc2 = rfcs.inc2;
               int num2 = zfcs.inc2;
               int inc3 = lfcs.inc3;
               int num3 = rfcs.inc3;
               byte[] z = lfcs.z;
               byte[] z2 = rfcs.z;
               BoolArray b = zfcs.b;
               bool flag22 = false;
               do
               {
                    int pcount0 = state.pcount2;
                    if (pcount0 > 0)
                    {
                         do
                         {
                              int pcount2 = state.pcount1;
                              if (pcount2 > 0)
                              {
                                   do
                                   {
                                        int num4 = Prim.Z2I(z[px]);
                                        px--;
                                        int num5 = Prim.Z2I(z2[px2]);
                                        px2 += inc;
                                        state.ipfnR = true;
                                        // The bit is true only when the two converted bytes are
                                        // equal; there is no run to combine.
                                        bool flag23 = num4 == num5;
                                        b[pz] = flag23;
                                        // The result cursor moves by its derived stride.
                                        pz += num;
                                        // Attention aborts the kernel before the cursors are
                                        // written back.
                                        if (apl.DATTN())
                                        {
                                             return;
                                        }
                                        // The right cursor takes a second step per result on top
                                        // of its stride.
                                        px2 += inc2;
                                   }
                                   while (--pcount2 > 0);
                              }
                              // Group steps for left, right and result.
                              px += inc3;
                              px2 += num3;
                              pz += num2;
                         }
                         while (--pcount0 > 0);
                    }
                    // Final cursor write-back.
                    lfcs.px = px;
                    rfcs.px = px2;
                    zfcs.px = pz;
               }
               while (flag22);
          }
          /// <summary>
          /// Strided byte-equality kernel AND-ed over a run, with the left byte held still. z[px]
          /// is tested against pcount0 + 1 right bytes taken every rfcs.inc1 + 1 positions. A bit
          /// is true only if all of them equal it, and bits are placed every zfcs.inc1 + 1
          /// positions.
          /// </summary>
          internal static void ScexFn1026(ScexState state)
          {
               Apl apl = state.Apl;
               ScexFcs lfcs = state.lfcs;
               ScexFcs rfcs = state.rfcs;
               ScexFcs zfcs = state.zfcs;
               int px = lfcs.px;
               int px2 = rfcs.px;
               int pz = zfcs.px;
               // The right stride is one more than the stored increment. For example, rfcs.inc1 =
               // 2 gives 3, testing every third right byte.
               int inc = rfcs.inc1 + 1;
               // The result stride per bit is derived the same way from zfcs.inc1.
               int num = zfcs.inc1 + 1;
               int inc2 = rfcs.inc2;
               int num2 = zfcs.inc2;
               int inc3 = lfcs.inc3;
               int num3 = rfcs.inc3;
               byte[] z = lfcs.z;
               byte[] z2 = rfcs.z;
               BoolArray b = zfcs.b;
               bool flag22 = false;
               do
               {
                    int pcount0 = state.pcount2;
                    if (pcount0 > 0)
                    {
                         do
                         {
                              int pcount2 = state.pcount1;
                              if (pcount2 > 0)
                              {
                                   do
                                   {
                                        // px is not stepped inside the group, so the left byte is
                                        // the same for every run in it.
                                        int num4 = Prim.Z2I(z[px]);
                                        int num5 = Prim.Z2I(z2[px2]);
                                        px2 += inc;
                                        state.ipfnR = true;
                                        bool flag23 = num4 == num5;
                                        // Each run has pcount0 + 1 tests, or two when pcount0 is
                                        // zero or less.
                                        int pcount3 = state.pcount0;
                                        bool flag24;
                                        bool flag25;
                                        do
                                        {
                                             flag24 = flag23;
                                             num4 = Prim.Z2I(z[px]);
                                             num5 = Prim.Z2I(z2[px2]);
                                             px2 += inc;
                                             state.ipfnR = true;
                                             flag23 = num4 == num5;
                                             flag25 = flag24;
                                             state.ipfnR = false;
                                             // Running AND over the run's equality tests.
                                             flag23 = (flag23 && flag25);
                                        }
                                        while (--pcount3 > 0);
                                        // The bit is stored, and the result cursor moves by its
                                        // stride.
                                        b[pz] = flag23;
                                        pz += num;
                                        // Return on attention, leaving the ScexFcs cursors
                                        // unchanged.
                                        if (apl.DATTN())
                                        {
                                             return;
                                        }
                                        // Per-result right step, after the run's strides.
                                        px2 += inc2;
                                   }
                                   while (--pcount2 > 0);
                              }
                              // Only the group step moves the left cursor.
                              px += inc3;
                              px2 += num3;
                              pz += num2;
                         }
                         while (--pcount0 > 0);
                    }
                    // Final cursor write-back.
                    lfcs.px = px;
                    rfcs.px = px2;
                    zfcs.px = pz;
               }
               while (flag22);
          }
          /// <summary>
          /// Byte-against-char equality kernel AND-ed over a run, with the left byte held still.
          /// The right chars come from rfcs.c and are turned into ints by Prim.C2I, the left byte
          /// by Prim.Z2I. A bit is true only when all pcount0 + 1 chars of the run match the one
          /// byte. The right cursor moves down one per char.
          /// </summary>
          internal static void ScexFn1027(ScexState state)
          {
               Apl apl = state.Apl;
               ScexFcs lfcs = state.lfcs;
               ScexFcs rfcs = state.rfcs;
               ScexFcs zfcs = state.zfcs;
               int px = lfcs.px;
               int px2 = rfcs.px;
               int pz = zfcs.px;
               int inc = rfcs.inc2;
               int num = zfcs.inc2;
               int inc2 = lfcs.inc3;
               int num2 = rfcs.inc3;
               byte[] z = lfcs.z;
               // The right operand is a char array, so its values go through Prim.C2I rather than
               // Prim.Z2I.
               char[] c = rfcs.c;
               BoolArray b = zfcs.b;
               bool flag22 = false;
               do
               {
                    int pcount0 = state.pcount2;
                    if (pcount0 > 0)
                    {
                         do
                         {
                              int pcount2 = state.pcount1;
                              if (pcount2 > 0)
                              {
                                   do
                                   {
                                        // The left byte at px is read without stepping px, so it
                                        // stays fixed for the whole group.
                                        int num3 = Prim.Z2I(z[px]);
                                        // Prim.C2I gives an int for the char so that it can be
                                        // compared with the byte's Prim.Z2I value.
                                        int num4 = Prim.C2I(c[px2]);
                                        px2--;
                                        state.ipfnR = true;
                                        bool flag23 = num3 == num4;
                                        // The run has pcount0 + 1 tests, and never fewer than two.
                                        int pcount3 = state.pcount0;
                                        bool flag24;
                                        bool flag25;
                                        do
                                        {
                                             flag24 = flag23;
                                             num3 = Prim.Z2I(z[px]);
                                             num4 = Prim.C2I(c[px2]);
                                             px2--;
                                             state.ipfnR = true;
                                             flag23 = num3 == num4;
                                             flag25 = flag24;
                                             state.ipfnR = false;
                                             // Example: tests true, false, true give running
                                             // values true, false, false. A single mismatch clears
                                             // the bit.
                                             flag23 = (flag23 && flag25);
                                        }
                                        while (--pcount3 > 0);
                                        // One bit per run, and the result cursor moves down one.
                                        b[pz] = flag23;
                                        pz--;
                                        // Attention return before cursor write-back.
                                        if (apl.DATTN())
                                        {
                                             return;
                                        }
                                        // Per-result right step.
                                        px2 += inc;
                                   }
                                   while (--pcount2 > 0);
                              }
                              // The left cursor moves only by this group step.
                              px += inc2;
                              px2 += num2;
                              pz += num;
                         }
                         while (--pcount0 > 0);
                    }
                    // Final cursors are written back.
                    lfcs.px = px;
                    rfcs.px = px2;
                    zfcs.px = pz;
               }
               while (flag22);
          }
          /// <summary>
          /// Byte-against-char equality with one bit per pair and no run. Left byte, right char and
          /// result cursors all move down one per pair, and pcount0 is not read.
          /// </summary>
          internal static void ScexFn1028(ScexState state)
          {
               Apl apl = state.Apl;
               ScexFcs lfcs = state.lfcs;
               ScexFcs rfcs = state.rfcs;
               ScexFcs zfcs = state.zfcs;
               int px = lfcs.px;
               int px2 = rfcs.px;
               int pz = zfcs.px;
               int inc = rfcs.inc2;
               int num = zfcs.inc2;
               int inc2 = lfcs.inc3;
               int num2 = rfcs.inc3;
               byte[] z = lfcs.z;
               char[] c = rfcs.c;
               BoolArray b = zfcs.b;
               bool flag22 = false;
               do
               {
                    int pcount0 = state.pcount2;
                    if (pcount0 > 0)
                    {
                         do
                         {
                              int pcount2 = state.pcount1;
                              if (pcount2 > 0)
                              {
                                   do
                                   {
                                        int num3 = Prim.Z2I(z[px]);
                                        px--;
                                        // The char is converted with Prim.C2I, and the right
                                        // cursor moves down in step with the left.
                                        int num4 = Prim.C2I(c[px2]);
                                        px2--;
                                        // ipfnR is set true and is not cleared here, since there
                                        // is no inner loop.
                                        state.ipfnR = true;
                                        // The bit is true only when the byte and char convert to
                                        // the same int.
                                        bool flag23 = num3 == num4;
                                        b[pz] = flag23;
                                        pz--;
                                        // Checked after each bit. Returning keeps the bits written
                                        // but not the cursor positions.
                                        if (apl.DATTN())
                                        {
                                             return;
                                        }
                                        // Per-result right step.
                                        px2 += inc;
                                   }
                                   while (--pcount2 > 0);
                              }
                              // Group steps.
                              px += inc2;
                              px2 += num2;
                              pz += num;
                         }
                         while (--pcount0 > 0);
                    }
                    // Cursor write-back.
                    lfcs.px = px;
                    rfcs.px = px2;
                    zfcs.px = pz;
               }
               while (flag22);
          }
          /// <summary>
          /// Strided byte-against-char equality with one bit per pair. The left cursor moves down
          /// one, the right cursor by rfcs.inc1 + 1 per pair plus rfcs.inc2 per result, and the
          /// result cursor by zfcs.inc1 + 1 per bit.
          /// </summary>
          internal static void ScexFn1029(ScexState state)
          {
               Apl apl = state.Apl;
               ScexFcs lfcs = state.lfcs;
               ScexFcs rfcs = state.rfcs;
               ScexFcs zfcs = state.zfcs;
               int px = lfcs.px;
               int px2 = rfcs.px;
               int pz = zfcs.px;
               // The stored increment plus one gives the per-pair right step.
               int inc = rfcs.inc1 + 1;
               // The stored increment plus one gives the per-bit result step.
               int num = zfcs.inc1 + 1;
               int inc2 = rfcs.inc2;
               int num2 = zfcs.inc2;
               int inc3 = lfcs.inc3;
               int num3 = rfcs.inc3;
               byte[] z = lfcs.z;
               char[] c = rfcs.c;
               BoolArray b = zfcs.b;
               bool flag22 = false;
               do
               {
                    int pcount0 = state.pcount2;
                    if (pcount0 > 0)
                    {
                         do
                         {
                              int pcount2 = state.pcount1;
                              if (pcount2 > 0)
                              {
                                   do
                                   {
                                        int num4 = Prim.Z2I(z[px]);
                                        px--;
                                        // The char is converted and the right cursor moves by its
                                        // stride.
                                        int num5 = Prim.C2I(c[px2]);
                                        px2 += inc;
                                        state.ipfnR = true;
                                        // Equality of the two converted ints decides the bit.
                                        bool flag23 = num4 == num5;
                                        b[pz] = flag23;
                                        // The result cursor moves by its derived stride.
                                        pz += num;
                                        // Attention return without write-back.
                                        if (apl.DATTN())
                                        {
                                             return;
                                        }
                                        // Second per-result step of the right cursor.
                                        px2 += inc2;
                                   }
                                   while (--pcount2 > 0);
                              }
                              // Group steps for all three cursors.
                              px += inc3;
                              px2 += num3;
                              pz += num2;
                         }
                         while (--pcount0 > 0);
                    }
                    // Final cursors stored.
                    lfcs.px = px;
                    rfcs.px = px2;
                    zfcs.px = pz;
               }
               while (flag22);
          }
          /// <summary>
          /// Strided byte-against-char equality AND-ed over a run, with the left byte held still.
          /// The one byte z[px] is tested against pcount0 + 1 chars taken every rfcs.inc1 + 1
          /// positions. A bit is true only if every char matches, and bits are placed every
          /// zfcs.inc1 + 1 positions.
          /// </summary>
          internal static void ScexFn1030(ScexState state)
          {
               Apl apl = state.Apl;
               ScexFcs lfcs = state.lfcs;
               ScexFcs rfcs = state.rfcs;
               ScexFcs zfcs = state.zfcs;
               int px = lfcs.px;
               int px2 = rfcs.px;
               int pz = zfcs.px;
               // The per-char right stride is one more than the stored increment. For example,
               // rfcs.inc1 = -1 gives 0, so the run tests the same char repeatedly.
               int inc = rfcs.inc1 + 1;
               // The result stride is derived the same way.
               int num = zfcs.inc1 + 1;
               int inc2 = rfcs.inc2;
               int num2 = zfcs.inc2;
               int inc3 = lfcs.inc3;
               int num3 = rfcs.inc3;
               byte[] z = lfcs.z;
               char[] c = rfcs.c;
               BoolArray b = zfcs.b;
               bool flag22 = false;
               do
               {
                    int pcount0 = state.pcount2;
                    if (pcount0 > 0)
                    {
                         do
                         {
                              int pcount2 = state.pcount1;
                              if (pcount2 > 0)
                              {
                                   do
                                   {
                                        // px is not stepped within the group, so the left byte is
                                        // shared by all its runs.
                                        int num4 = Prim.Z2I(z[px]);
                                        int num5 = Prim.C2I(c[px2]);
                                        px2 += inc;
                                        state.ipfnR = true;
                                        bool flag23 = num4 == num5;
                                        // Each run has pcount0 + 1 tests, or two when pcount0 is
                                        // zero or less.
                                        int pcount3 = state.pcount0;
                                        bool flag24;
                                        bool flag25;
                                        do
                                        {
                                             flag24 = flag23;
                                             num4 = Prim.Z2I(z[px]);
                                             num5 = Prim.C2I(c[px2]);
                                             px2 += inc;
                                             state.ipfnR = true;
                                             flag23 = num4 == num5;
                                             flag25 = flag24;
                                             state.ipfnR = false;
                                             // Running AND: the bit ends true only if every test
                                             // in the run matched.
                                             flag23 = (flag23 && flag25);
                                        }
                                        while (--pcount3 > 0);
                                        // The bit is stored, and the result cursor moves by its
                                        // stride.
                                        b[pz] = flag23;
                                        pz += num;
                                        // Return on attention with the ScexFcs cursors left at
                                        // their entry values.
                                        if (apl.DATTN())
                                        {
                                             return;
                                        }
                                        // Per-result right step after the run's strides.
                                        px2 += inc2;
                                   }
                                   while (--pcount2 > 0);
                              }
                              // Only this group step moves the left cursor.
                              px += inc3;
                              px2 += num3;
                              pz += num2;
                         }
                         while (--pcount0 > 0);
                    }
                    // Final cursor write-back.
                    lfcs.px = px;
                    rfcs.px = px2;
                    zfcs.px = pz;
               }
               while (flag22);
          }
          /// <summary>
          /// Byte-inequality kernel with one bit per pair and no run. Each left and right byte is
          /// converted by Prim.Z2I, and the bit is true when they differ. All three cursors move
          /// down one per pair.
          /// </summary>
          internal static void ScexFn1031(ScexState state)
          {
               Apl apl = state.Apl;
               ScexFcs lfcs = state.lfcs;
               ScexFcs rfcs = state.rfcs;
               ScexFcs zfcs = state.zfcs;
               int px = lfcs.px;
               int px2 = rfcs.px;
               int pz = zfcs.px;
               int inc = rfcs.inc2;
               int num = zfcs.inc2;
               int inc2 = lfcs.inc3;
               int num2 = rfcs.inc3;
               byte[] z = lfcs.z;
               byte[] z2 = rfcs.z;
               BoolArray b = zfcs.b;
               bool flag22 = false;
               do
               {
                    int pcount0 = state.pcount2;
                    if (pcount0 > 0)
                    {
                         do
                         {
                              int pcount2 = state.pcount1;
                              if (pcount2 > 0)
                              {
                                   do
                                   {
                                        // The left byte is read, and the left cursor moves down
                                        // one.
                                        int num3 = Prim.Z2I(z[px]);
                                        px--;
                                        int num4 = Prim.Z2I(z2[px2]);
                                        px2--;
                                        // ipfnR stays true after this kernel, since no inner loop
                                        // clears it.
                                        state.ipfnR = true;
                                        // The bit is the inverse of the equality test used in
                                        // ScexFn1023: true exactly when the converted bytes
                                        // differ.
                                        bool flag23 = num3 != num4;
                                        b[pz] = flag23;
                                        pz--;
                                        // Attention return keeps the bits written so far but not
                                        // the cursor positions.
                                        if (apl.DATTN())
                                        {
                                             return;
                                        }
                                        // Per-result right step.
                                        px2 += inc;
                                   }
                                   while (--pcount2 > 0);
                              }
                              // Group steps for left, right and result.
                              px += inc2;
                              px2 += num2;
                              pz += num;
                         }
                         while (--pcount0 > 0);
                    }
                    // Final cursors are written back on normal completion.
                    lfcs.px = px;
                    rfcs.px = px2;
                    zfcs.px = pz;
               }
               while (flag22);
          }
     }
}
