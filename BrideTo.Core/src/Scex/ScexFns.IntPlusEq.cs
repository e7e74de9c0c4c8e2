/*
 * Element-by-element integer equality kernels that share one ScexState: a left int operand from
 * lfcs.i, a right operand from rfcs (BoolArray, int[] or double[]), and a result in zfcs. Each
 * kernel walks cursor indices px through an outer count pcount2 and an inner count pcount1, moving
 * each cursor by its inc fields. It stores either one bool per compared pair or, in the int-result
 * variants, the number of equal pairs in a group read through a third count pcount0. Double right
 * operands are compared through Num.qctcomp with apl.QuadCT instead of ==. Every inner step polls
 * apl.DATTN() and returns at once if it is true; otherwise the final cursors are written back to
 * lfcs.px, rfcs.px and zfcs.px.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex;

public partial class ScexFns
{
    /// <summary>
    /// Compares each int in lfcs.i with a Boolean in rfcs.b and stores the bool outcome in zfcs.b;
    /// left, right and result each step back one element per pair.
    /// </summary>
    internal static void
      ScexFn92(ScexState state)
    {
      Apl apl = state.Apl;
      ScexFcs lfcs = state.lfcs;
      ScexFcs rfcs = state.rfcs;
      ScexFcs zfcs = state.zfcs;
      int pxl = lfcs.px;
      int pxr = rfcs.px;
      int pxz = zfcs.px;
      // NRIXR is added to pxr after each pair, on top of the decrement. With pxl=5, pxr=7, pxz=3,
      // rfcs.inc2=1 and pcount1=2, the first pair compares Ltl[5] with Ltr[7] into Ltz[3]. Then
      // pxl=4, pxr=6+1=7 and pxz=2, so the second pair compares Ltl[4] with Ltr[7] again into
      // Ltz[2]. With rfcs.inc2=0 the right cursor instead moves back one element per pair.
      int NRIXR = rfcs.inc2;
      int NRIXZ = zfcs.inc2;
      int NLOOPTOIXL = lfcs.inc3;
      int NLOOPTOIXR = rfcs.inc3;
      int[] Ltl = lfcs.i;
      BoolArray Ltr = rfcs.b;
      BoolArray Ltz = zfcs.b;
      int l, r;
      bool t1;
      int L2, L1;
      ref bool ipfnR = ref state.ipfnR;

      // If pcount2 is 0 or less, nothing is read and the px fields are written back unchanged. If
      // only pcount1 is 0 or less, each outer pass applies just the three outer increments.
      L2 = state.pcount2;
      if (L2 > 0)
      {
        do ////   loop
        {
          L1 = state.pcount1;
          if (L1 > 0)
          {
            do ////   loop2
            {
              l = Ltl[pxl--];
              r = Prim.ToInt(Ltr[pxr--]);
              // ipfnR is set before each comparison, and in this kernel nothing clears it again
              // before exit.
              ipfnR = true;
              t1 = l == r;
              Ltz[pxz--] = t1;

              // The result of this pair is already stored. Returning here skips the write-back at
              // the end, so lfcs.px, rfcs.px and zfcs.px keep their entry values while the result
              // array holds the pairs finished so far.
              if (apl.DATTN())
                  return;
              pxr += NRIXR;
            } while (--L1 > 0);
          }
          pxl += NLOOPTOIXL;
          pxr += NLOOPTOIXR;
          // After each outer pass the result cursor moves by zfcs.inc2, while left and right move
          // by their inc3 fields.
          pxz += NRIXZ;
        } while (--L2 > 0);
      }

      lfcs.px = pxl;
      rfcs.px = pxr;
      zfcs.px = pxz;
    }


    /// <summary>
    /// Counts equal pairs between lfcs.i and rfcs.b and stores each count as an int in zfcs.i, with
    /// right and result stepping back one element.
    /// </summary>
    internal static void
      ScexFn93(ScexState state)
    {
      Apl apl = state.Apl;
      ScexFcs lfcs = state.lfcs;
      ScexFcs rfcs = state.rfcs;
      ScexFcs zfcs = state.zfcs;
      int pxl = lfcs.px;
      int pxr = rfcs.px;
      int pxz = zfcs.px;
      int NRIXR = rfcs.inc2;
      int NRIXZ = zfcs.inc2;
      int NLOOPTOIXL = lfcs.inc3;
      int NLOOPTOIXR = rfcs.inc3;
      int[] Ltl = lfcs.i;
      BoolArray Ltr = rfcs.b;
      int[] Ltz = zfcs.i;
      int l, r;
      bool b;
      int t, t1;
      int L2, L1, L0;
      ref bool ipfnR = ref state.ipfnR;

      L2 = state.pcount2;
      if (L2 > 0)
      {
        do ////   loop
        {
          L1 = state.pcount1;
          if (L1 > 0)
          {
            do ////   loop2
            {
              // pxl is read but never decremented inside either inner loop. One left element is
              // therefore compared with every right element of all inner passes, until lfcs.inc3
              // moves it after the pass.
              l = Ltl[pxl];
              r = Prim.ToInt(Ltr[pxr--]);
              ipfnR = true;
              b = l == r;
              t = Prim.ToInt(b);
              // The do-while body always runs at least once. With pcount0=2 the group has three
              // pairs (one before the loop and two in it); with pcount0 of 0 or less it still has
              // two.
              L0 = state.pcount0;
              do
              {
                t1 = t;
                l = Ltl[pxl];
                r = Prim.ToInt(Ltr[pxr--]);
                ipfnR = true;
                b = l == r;
                t = Prim.ToInt(b);
                // ipfnR is true while a pair is read and compared and false during the checked
                // addition. An OverflowException from the addition leaves it false, while anything
                // thrown by the comparison leaves it true.
                ipfnR = false;
                // Worked example: equal, unequal, equal gives t=1; then t1=1, t=0+1=1; then t1=1,
                // t=1+1=2, so 2 is stored. The checked addition throws OverflowException only if a
                // count would pass int.MaxValue.
                t = checked(t + t1);
              } while (--L0 > 0);
              Ltz[pxz--] = t;

              if (apl.DATTN())
                  return;
              // After a group, pxr has been decremented once per pair and then gets rfcs.inc2,
              // which sets where the next group's right elements begin.
              pxr += NRIXR;
            } while (--L1 > 0);
          }
          pxl += NLOOPTOIXL;
          pxr += NLOOPTOIXR;
          pxz += NRIXZ;
        } while (--L2 > 0);
      }

      lfcs.px = pxl;
      rfcs.px = pxr;
      zfcs.px = pxz;
    }


    /// <summary>
    /// Like ScexFn92, but the right and result cursors move forward with a stride, while the left
    /// cursor still steps back one element per pair.
    /// </summary>
    internal static void
      ScexFn94(ScexState state)
    {
      Apl apl = state.Apl;
      ScexFcs lfcs = state.lfcs;
      ScexFcs rfcs = state.rfcs;
      ScexFcs zfcs = state.zfcs;
      int pxl = lfcs.px;
      int pxr = rfcs.px;
      int pxz = zfcs.px;
      // The right stride is rfcs.inc1 + 1 and the result stride is zfcs.inc1 + 1, so an inc1 of 0
      // means adjacent elements. The right stride is held in NRIXL although it is taken from rfcs.
      int NRIXL = rfcs.inc1 + 1;
      int NRIXZ = zfcs.inc1 + 1;
      int NRIXR = rfcs.inc2;
      int NRIXZ1 = zfcs.inc2;
      int NLOOPTOIXL = lfcs.inc3;
      int NLOOPTOIXL1 = rfcs.inc3;
      int[] Ltl = lfcs.i;
      BoolArray Ltr = rfcs.b;
      BoolArray Ltz = zfcs.b;
      int l, r;
      bool t1;
      int L2, L1;
      ref bool ipfnR = ref state.ipfnR;

      L2 = state.pcount2;
      if (L2 > 0)
      {
        do ////   loop
        {
          L1 = state.pcount1;
          if (L1 > 0)
          {
            do ////   loop2
            {
              l = Ltl[pxl--];
              r = Prim.ToInt(Ltr[pxr]);
              // Each pair moves pxr by rfcs.inc1+1 and then by rfcs.inc2. For example, pxr=0,
              // inc1=2 and inc2=-3 read Ltr[0] and return pxr to 0, so the same right element is
              // reused for every pair.
              pxr += NRIXL;
              ipfnR = true;
              t1 = l == r;
              Ltz[pxz] = t1;
              pxz += NRIXZ;

              if (apl.DATTN())
                  return;
              pxr += NRIXR;
            } while (--L1 > 0);
          }
          pxl += NLOOPTOIXL;
          pxr += NLOOPTOIXL1;
          // NRIXZ1 (zfcs.inc2) moves the result cursor once per outer pass, after pcount1 strided
          // stores.
          pxz += NRIXZ1;
        } while (--L2 > 0);
      }

      lfcs.px = pxl;
      rfcs.px = pxr;
      zfcs.px = pxz;
    }

    /// <summary>
    /// Counting form of ScexFn94: it sums equal pairs into zfcs.i, reading right elements forward
    /// at stride rfcs.inc1 + 1 and storing results forward at stride zfcs.inc1 + 1.
    /// </summary>
    internal static void
      ScexFn95(ScexState state)
    {
      Apl apl = state.Apl;
      ScexFcs lfcs = state.lfcs;
      ScexFcs rfcs = state.rfcs;
      ScexFcs zfcs = state.zfcs;
      int pxl = lfcs.px;
      int pxr = rfcs.px;
      int pxz = zfcs.px;
      int NRIXL = rfcs.inc1 + 1;
      int NRIXZ = zfcs.inc1 + 1;
      int NRIXR = rfcs.inc2;
      int NRIXZ1 = zfcs.inc2;
      int NLOOPTOIXL = lfcs.inc3;
      int NLOOPTOIXL1 = rfcs.inc3;
      int[] Ltl = lfcs.i;
      BoolArray Ltr = rfcs.b;
      int[] Ltz = zfcs.i;
      int l, r;
      bool b;
      int t, t1;
      int L2, L1, L0;
      ref bool ipfnR = ref state.ipfnR;

      L2 = state.pcount2;
      if (L2 > 0)
      {
        do ////   loop
        {
          L1 = state.pcount1;
          if (L1 > 0)
          {
            do ////   loop2
            {
              // As in ScexFn93, the left index stays put for the whole group and inner pass; only
              // lfcs.inc3 moves it.
              l = Ltl[pxl];
              r = Prim.ToInt(Ltr[pxr]);
              pxr += NRIXL;
              ipfnR = true;
              b = l == r;
              t = Prim.ToInt(b);
              L0 = state.pcount0;
              do
              {
                t1 = t;
                l = Ltl[pxl];
                r = Prim.ToInt(Ltr[pxr]);
                pxr += NRIXL;
                ipfnR = true;
                b = l == r;
                t = Prim.ToInt(b);
                ipfnR = false;
                t = checked(t + t1);
              } while (--L0 > 0);
              // One count is stored per group, so the result advances one stride per group while
              // the right cursor has advanced one stride per pair.
              Ltz[pxz] = t;
              pxz += NRIXZ;

              if (apl.DATTN())
                  return;
              pxr += NRIXR;
            } while (--L1 > 0);
          }
          pxl += NLOOPTOIXL;
          pxr += NLOOPTOIXL1;
          pxz += NRIXZ1;
        } while (--L2 > 0);
      }

      lfcs.px = pxl;
      rfcs.px = pxr;
      zfcs.px = pxz;
    }

    /// <summary>
    /// Compares two int arrays element by element into zfcs.b, with all three cursors stepping back
    /// one element per pair. Because both sides are int, no conversion comes before ==.
    /// </summary>
    internal static void
      ScexFn96(ScexState state)
    {
      Apl apl = state.Apl;
      ScexFcs lfcs = state.lfcs;
      ScexFcs rfcs = state.rfcs;
      ScexFcs zfcs = state.zfcs;
      int pxl = lfcs.px;
      int pxr = rfcs.px;
      int pxz = zfcs.px;
      int NRIXR = rfcs.inc2;
      int NRIXZ = zfcs.inc2;
      int NLOOPTOIXL = lfcs.inc3;
      int NLOOPTOIXR = rfcs.inc3;
      int[] Ltl = lfcs.i;
      int[] Ltr = rfcs.i;
      BoolArray Ltz = zfcs.b;
      int l, r;
      bool t;
      int L2, L1;
      ref bool ipfnR = ref state.ipfnR;

      L2 = state.pcount2;
      if (L2 > 0)
      {
        do ////   loop
        {
          L1 = state.pcount1;
          if (L1 > 0)
          {
            do ////   loop2
            {
              l = Ltl[pxl--];
              // NRIXR is added to pxr after each pair, so an rfcs.inc2 of 1 pins the right side to
              // one element, as in ScexFn92.
              r = Ltr[pxr--];
              ipfnR = true;
              t = l == r;
              Ltz[pxz--] = t;

              if (apl.DATTN())
                  return;
              pxr += NRIXR;
            } while (--L1 > 0);
          }
          pxl += NLOOPTOIXL;
          pxr += NLOOPTOIXR;
          pxz += NRIXZ;
        } while (--L2 > 0);
      }

      lfcs.px = pxl;
      rfcs.px = pxr;
      zfcs.px = pxz;
    }


    /// <summary>
    /// Counts equal pairs between two int arrays into zfcs.i. The left element is fixed per pass,
    /// and right and result step back.
    /// </summary>
    internal static void
      ScexFn97(ScexState state)
    {
      Apl apl = state.Apl;
      ScexFcs lfcs = state.lfcs;
      ScexFcs rfcs = state.rfcs;
      ScexFcs zfcs = state.zfcs;
      int pxl = lfcs.px;
      int pxr = rfcs.px;
      int pxz = zfcs.px;
      int NRIXR = rfcs.inc2;
      int NRIXZ = zfcs.inc2;
      int NLOOPTOIXL = lfcs.inc3;
      int NLOOPTOIXR = rfcs.inc3;
      int[] Ltl = lfcs.i;
      int[] Ltr = rfcs.i;
      int[] Ltz = zfcs.i;
      int l, r;
      bool b;
      int t, t1;
      int L2, L1, L0;
      ref bool ipfnR = ref state.ipfnR;

      L2 = state.pcount2;
      if (L2 > 0)
      {
        do ////   loop
        {
          L1 = state.pcount1;
          if (L1 > 0)
          {
            do ////   loop2
            {
              // pxl does not move within the pass; every right element in the group is compared
              // with Ltl[pxl].
              l = Ltl[pxl];
              r = Ltr[pxr--];
              ipfnR = true;
              b = l == r;
              t = Prim.ToInt(b);
              L0 = state.pcount0;
              do
              {
                t1 = t;
                l = Ltl[pxl];
                r = Ltr[pxr--];
                ipfnR = true;
                b = l == r;
                t = Prim.ToInt(b);
                ipfnR = false;
                // The count stays within 0 to the group size, and the checked addition throws if
                // it would pass int.MaxValue.
                t = checked(t + t1);
              } while (--L0 > 0);
              Ltz[pxz--] = t;

              if (apl.DATTN())
                  return;
              pxr += NRIXR;
            } while (--L1 > 0);
          }
          pxl += NLOOPTOIXL;
          pxr += NLOOPTOIXR;
          pxz += NRIXZ;
        } while (--L2 > 0);
      }

      lfcs.px = pxl;
      rfcs.px = pxr;
      zfcs.px = pxz;
    }


    /// <summary>
    /// Compares two int arrays into zfcs.b. The left cursor steps back by one, while the right and
    /// result cursors move forward at strides rfcs.inc1 + 1 and zfcs.inc1 + 1.
    /// </summary>
    internal static void
      ScexFn98(ScexState state)
    {
      Apl apl = state.Apl;
      ScexFcs lfcs = state.lfcs;
      ScexFcs rfcs = state.rfcs;
      ScexFcs zfcs = state.zfcs;
      int pxl = lfcs.px;
      int pxr = rfcs.px;
      int pxz = zfcs.px;
      int NRIXL = rfcs.inc1 + 1;
      int NRIXZ = zfcs.inc1 + 1;
      int NRIXR = rfcs.inc2;
      int NRIXZ1 = zfcs.inc2;
      int NLOOPTOIXL = lfcs.inc3;
      int NLOOPTOIXL1 = rfcs.inc3;
      int[] Ltl = lfcs.i;
      int[] Ltr = rfcs.i;
      BoolArray Ltz = zfcs.b;
      int l, r;
      bool t1;
      int L2, L1;
      ref bool ipfnR = ref state.ipfnR;

      L2 = state.pcount2;
      if (L2 > 0)
      {
        do ////   loop
        {
          L1 = state.pcount1;
          if (L1 > 0)
          {
            do ////   loop2
            {
              l = Ltl[pxl--];
              r = Ltr[pxr];
              // Per pair, pxr moves by the stride and then by rfcs.inc2; the result moves by its
              // stride only.
              pxr += NRIXL;
              ipfnR = true;
              t1 = l == r;
              Ltz[pxz] = t1;
              pxz += NRIXZ;

              if (apl.DATTN())
                  return;
              pxr += NRIXR;
            } while (--L1 > 0);
          }
          pxl += NLOOPTOIXL;
          pxr += NLOOPTOIXL1;
          pxz += NRIXZ1;
        } while (--L2 > 0);
      }

      lfcs.px = pxl;
      rfcs.px = pxr;
      zfcs.px = pxz;
    }

    /// <summary>
    /// Counts equal pairs between two int arrays into zfcs.i. The left element is fixed per pass,
    /// and the right and result cursors move forward at their inc1 + 1 strides.
    /// </summary>
    internal static void
      ScexFn99(ScexState state)
    {
      Apl apl = state.Apl;
      ScexFcs lfcs = state.lfcs;
      ScexFcs rfcs = state.rfcs;
      ScexFcs zfcs = state.zfcs;
      int pxl = lfcs.px;
      int pxr = rfcs.px;
      int pxz = zfcs.px;
      int NRIXL = rfcs.inc1 + 1;
      int NRIXZ = zfcs.inc1 + 1;
      int NRIXR = rfcs.inc2;
      int NRIXZ1 = zfcs.inc2;
      int NLOOPTOIXL = lfcs.inc3;
      int NLOOPTOIXL1 = rfcs.inc3;
      int[] Ltl = lfcs.i;
      int[] Ltr = rfcs.i;
      int[] Ltz = zfcs.i;
      int l, r;
      bool b;
      int t, t1;
      int L2, L1, L0;
      ref bool ipfnR = ref state.ipfnR;

      L2 = state.pcount2;
      if (L2 > 0)
      {
        do ////   loop
        {
          L1 = state.pcount1;
          if (L1 > 0)
          {
            do ////   loop2
            {
              // Each of the pcount0+1 (or two) pairs in a group compares the same Ltl[pxl] against
              // successive strided right elements.
              l = Ltl[pxl];
              r = Ltr[pxr];
              pxr += NRIXL;
              ipfnR = true;
              b = l == r;
              t = Prim.ToInt(b);
              L0 = state.pcount0;
              do
              {
                t1 = t;
                l = Ltl[pxl];
                r = Ltr[pxr];
                pxr += NRIXL;
                ipfnR = true;
                b = l == r;
                t = Prim.ToInt(b);
                ipfnR = false;
                t = checked(t + t1);
              } while (--L0 > 0);
              Ltz[pxz] = t;
              // pxz advances only after the group's sum is stored, one result stride per group.
              pxz += NRIXZ;

              if (apl.DATTN())
                  return;
              pxr += NRIXR;
            } while (--L1 > 0);
          }
          pxl += NLOOPTOIXL;
          pxr += NLOOPTOIXL1;
          pxz += NRIXZ1;
        } while (--L2 > 0);
      }

      lfcs.px = pxl;
      rfcs.px = pxr;
      zfcs.px = pxz;
    }

    /// <summary>
    /// Tolerant form of ScexFn92 for a double right operand. Each left int is converted to double
    /// and the pair counts as equal when Num.qctcomp returns 0, with the result stored as a bool in
    /// zfcs.b.
    /// </summary>
    internal static void
      ScexFn100(ScexState state)
    {
      Apl apl = state.Apl;
      // QuadCT is read once before the loops, so every pair in this call uses the same tolerance.
      double QuadCT = apl.QuadCT;
      ScexFcs lfcs = state.lfcs;
      ScexFcs rfcs = state.rfcs;
      ScexFcs zfcs = state.zfcs;
      int pxl = lfcs.px;
      int pxr = rfcs.px;
      int pxz = zfcs.px;
      int NRIXR = rfcs.inc2;
      int NRIXZ = zfcs.inc2;
      int NLOOPTOIXL = lfcs.inc3;
      int NLOOPTOIXR = rfcs.inc3;
      int[] Ltl = lfcs.i;
      double[] Ltr = rfcs.d;
      BoolArray Ltz = zfcs.b;
      double t, t1;
      int L2, L1;
      ref bool ipfnR = ref state.ipfnR;

      L2 = state.pcount2;
      if (L2 > 0)
      {
        do ////   loop
        {
          L1 = state.pcount1;
          if (L1 > 0)
          {
            do ////   loop2
            {
              t = Prim.ToDouble(Ltl[pxl--]);
              t1 = Ltr[pxr--];
              ipfnR = true;
              Ltz[pxz--] = Num.qctcomp(t, t1, QuadCT) == 0;

              if (apl.DATTN())
                  return;
              pxr += NRIXR;
            } while (--L1 > 0);
          }
          pxl += NLOOPTOIXL;
          pxr += NLOOPTOIXR;
          pxz += NRIXZ;
        } while (--L2 > 0);
      }

      lfcs.px = pxl;
      rfcs.px = pxr;
      zfcs.px = pxz;
    }


    /// <summary>
    /// Counting form of ScexFn100: it sums the pairs that Num.qctcomp reports as equal (result 0)
    /// into zfcs.i. The left element is fixed per pass, and right and result step back.
    /// </summary>
    internal static void
      ScexFn101(ScexState state)
    {
      Apl apl = state.Apl;
      double QuadCT = apl.QuadCT;
      ScexFcs lfcs = state.lfcs;
      ScexFcs rfcs = state.rfcs;
      ScexFcs zfcs = state.zfcs;
      int pxl = lfcs.px;
      int pxr = rfcs.px;
      int pxz = zfcs.px;
      int NRIXR = rfcs.inc2;
      int NRIXZ = zfcs.inc2;
      int NLOOPTOIXL = lfcs.inc3;
      int NLOOPTOIXR = rfcs.inc3;
      int[] Ltl = lfcs.i;
      double[] Ltr = rfcs.d;
      int[] Ltz = zfcs.i;
      int z, z1;
      double t, t1;
      bool b;
      int L2, L1, L0;
      ref bool ipfnR = ref state.ipfnR;

      L2 = state.pcount2;
      if (L2 > 0)
      {
        do ////   loop
        {
          L1 = state.pcount1;
          if (L1 > 0)
          {
            do ////   loop2
            {
              // pxl does not move inside the group or the pass; each double on the right is
              // compared with the same converted left value.
              t = Prim.ToDouble(Ltl[pxl]);
              t1 = Ltr[pxr--];
              ipfnR = true;
              b = Num.qctcomp(t, t1, QuadCT) == 0;
              z = Prim.ToInt(b);
              L0 = state.pcount0;
              do
              {
                z1 = z;
                t = Prim.ToDouble(Ltl[pxl]);
                t1 = Ltr[pxr--];
                ipfnR = true;
                b = Num.qctcomp(t, t1, QuadCT) == 0;
                z = Prim.ToInt(b);
                ipfnR = false;
                // z holds the running count as an int, and only the comparison step uses doubles;
                // ipfnR is false while this checked addition runs.
                z = checked(z + z1);
              } while (--L0 > 0);
              Ltz[pxz--] = z;

              if (apl.DATTN())
                  return;
              pxr += NRIXR;
            } while (--L1 > 0);
          }
          pxl += NLOOPTOIXL;
          pxr += NLOOPTOIXR;
          pxz += NRIXZ;
        } while (--L2 > 0);
      }

      lfcs.px = pxl;
      rfcs.px = pxr;
      zfcs.px = pxz;
    }


    /// <summary>
    /// Tolerant comparison of lfcs.i with rfcs.d into zfcs.b. The left cursor steps back, while the
    /// right and result cursors move forward at their inc1 + 1 strides.
    /// </summary>
    internal static void
      ScexFn102(ScexState state)
    {
      Apl apl = state.Apl;
      double QuadCT = apl.QuadCT;
      ScexFcs lfcs = state.lfcs;
      ScexFcs rfcs = state.rfcs;
      ScexFcs zfcs = state.zfcs;
      int pxl = lfcs.px;
      int pxr = rfcs.px;
      int pxz = zfcs.px;
      int NRIXL = rfcs.inc1 + 1;
      int NRIXZ = zfcs.inc1 + 1;
      int NRIXR = rfcs.inc2;
      int NRIXZ1 = zfcs.inc2;
      int NLOOPTOIXL = lfcs.inc3;
      int NLOOPTOIXL1 = rfcs.inc3;
      int[] Ltl = lfcs.i;
      double[] Ltr = rfcs.d;
      BoolArray Ltz = zfcs.b;
      double t, t1;
      int L2, L1;
      ref bool ipfnR = ref state.ipfnR;

      L2 = state.pcount2;
      if (L2 > 0)
      {
        do ////   loop
        {
          L1 = state.pcount1;
          if (L1 > 0)
          {
            do ////   loop2
            {
              t = Prim.ToDouble(Ltl[pxl--]);
              t1 = Ltr[pxr];
              pxr += NRIXL;
              ipfnR = true;
              // A pair is stored as true only when Num.qctcomp returns exactly 0 under QuadCT; any
              // other return value stores false.
              Ltz[pxz] = Num.qctcomp(t, t1, QuadCT) == 0;
              pxz += NRIXZ;

              if (apl.DATTN())
                  return;
              pxr += NRIXR;
            } while (--L1 > 0);
          }
          pxl += NLOOPTOIXL;
          pxr += NLOOPTOIXL1;
          pxz += NRIXZ1;
        } while (--L2 > 0);
      }

      lfcs.px = pxl;
      rfcs.px = pxr;
      zfcs.px = pxz;
    }

    /// <summary>
    /// Counts tolerant equalities between lfcs.i and rfcs.d into zfcs.i. The left element is fixed
    /// per pass, and the right and result cursors move forward at their strides.
    /// </summary>
    internal static void
      ScexFn103(ScexState state)
    {
      Apl apl = state.Apl;
      double QuadCT = apl.QuadCT;
      ScexFcs lfcs = state.lfcs;
      ScexFcs rfcs = state.rfcs;
      ScexFcs zfcs = state.zfcs;
      int pxl = lfcs.px;
      int pxr = rfcs.px;
      int pxz = zfcs.px;
      int NRIXL = rfcs.inc1 + 1;
      int NRIXZ = zfcs.inc1 + 1;
      int NRIXR = rfcs.inc2;
      int NRIXZ1 = zfcs.inc2;
      int NLOOPTOIXL = lfcs.inc3;
      int NLOOPTOIXL1 = rfcs.inc3;
      int[] Ltl = lfcs.i;
      double[] Ltr = rfcs.d;
      int[] Ltz = zfcs.i;
      int z, z1;
      double t, t1;
      bool b;
      int L2, L1, L0;
      ref bool ipfnR = ref state.ipfnR;

      L2 = state.pcount2;
      if (L2 > 0)
      {
        do ////   loop
        {
          L1 = state.pcount1;
          if (L1 > 0)
          {
            do ////   loop2
            {
              t = Prim.ToDouble(Ltl[pxl]);
              t1 = Ltr[pxr];
              pxr += NRIXL;
              ipfnR = true;
              b = Num.qctcomp(t, t1, QuadCT) == 0;
              z = Prim.ToInt(b);
              L0 = state.pcount0;
              do
              {
                z1 = z;
                t = Prim.ToDouble(Ltl[pxl]);
                t1 = Ltr[pxr];
                pxr += NRIXL;
                ipfnR = true;
                b = Num.qctcomp(t, t1, QuadCT) == 0;
                z = Prim.ToInt(b);
                ipfnR = false;
                // Worked example: with pcount0=1 a group has two pairs; if both are equal under
                // QuadCT, z becomes 1 then 1+1=2.
                z = checked(z + z1);
              } while (--L0 > 0);
              Ltz[pxz] = z;
              pxz += NRIXZ;

              if (apl.DATTN())
                  return;
              pxr += NRIXR;
            } while (--L1 > 0);
          }
          pxl += NLOOPTOIXL;
          pxr += NLOOPTOIXL1;
          pxz += NRIXZ1;
        } while (--L2 > 0);
      }

      lfcs.px = pxl;
      rfcs.px = pxr;
      zfcs.px = pxz;
    }

    /// <summary>
    /// Counts equal pairs between lfcs.i and rfcs.b into zfcs.i. Here the left cursor steps back
    /// every pair while the right index stays fixed for the group.
    /// </summary>
    internal static void
      ScexFn104(ScexState state)
    {
      Apl apl = state.Apl;
      ScexFcs lfcs = state.lfcs;
      ScexFcs rfcs = state.rfcs;
      ScexFcs zfcs = state.zfcs;
      int pxl = lfcs.px;
      int pxr = rfcs.px;
      int pxz = zfcs.px;
      int NRIXR = rfcs.inc2;
      int NRIXZ = zfcs.inc2;
      int NLOOPTOIXL = lfcs.inc3;
      int NLOOPTOIXR = rfcs.inc3;
      int[] Ltl = lfcs.i;
      BoolArray Ltr = rfcs.b;
      int[] Ltz = zfcs.i;
      int l, r;
      bool t;
      int t1, t2;
      int L2, L1, L0;
      ref bool ipfnR = ref state.ipfnR;

      L2 = state.pcount2;
      if (L2 > 0)
      {
        do ////   loop
        {
          L1 = state.pcount1;
          if (L1 > 0)
          {
            do ////   loop2
            {
              l = Ltl[pxl--];
              // pxr is not changed inside the group, so all pcount0+1 (or two) left elements are
              // compared with the single Boolean Ltr[pxr].
              r = Prim.ToInt(Ltr[pxr]);
              ipfnR = true;
              t = l == r;
              t1 = Prim.ToInt(t);
              L0 = state.pcount0;
              do
              {
                t2 = t1;
                l = Ltl[pxl--];
                r = Prim.ToInt(Ltr[pxr]);
                ipfnR = true;
                t = l == r;
                t1 = Prim.ToInt(t);
                ipfnR = false;
                t1 = checked(t1 + t2);
              } while (--L0 > 0);
              Ltz[pxz--] = t1;

              if (apl.DATTN())
                  return;
              // The right cursor moves only here, by rfcs.inc2 per group, and by rfcs.inc3 per
              // outer pass.
              pxr += NRIXR;
            } while (--L1 > 0);
          }
          pxl += NLOOPTOIXL;
          pxr += NLOOPTOIXR;
          pxz += NRIXZ;
        } while (--L2 > 0);
      }

      lfcs.px = pxl;
      rfcs.px = pxr;
      zfcs.px = pxz;
    }


    /// <summary>
    /// Counts equal pairs between lfcs.i and rfcs.b into zfcs.i, with left, right and result all
    /// stepping back one element per pair or store.
    /// </summary>
    internal static void
      ScexFn105(ScexState state)
    {
      Apl apl = state.Apl;
      ScexFcs lfcs = state.lfcs;
      ScexFcs rfcs = state.rfcs;
      ScexFcs zfcs = state.zfcs;
      int pxl = lfcs.px;
      int pxr = rfcs.px;
      int pxz = zfcs.px;
      int NRIXR = rfcs.inc2;
      int NRIXZ = zfcs.inc2;
      int NLOOPTOIXL = lfcs.inc3;
      int NLOOPTOIXR = rfcs.inc3;
      int[] Ltl = lfcs.i;
      BoolArray Ltr = rfcs.b;
      int[] Ltz = zfcs.i;
      int l, r;
      bool t;
      int t1, t2;
      int L2, L1, L0;
      ref bool ipfnR = ref state.ipfnR;

      L2 = state.pcount2;
      if (L2 > 0)
      {
        do ////   loop
        {
          L1 = state.pcount1;
          if (L1 > 0)
          {
            do ////   loop2
            {
              l = Ltl[pxl--];
              // Both cursors advance together, so a group compares pcount0+1 (or two) consecutive
              // left elements with the same number of consecutive right Booleans, walking
              // downward.
              r = Prim.ToInt(Ltr[pxr--]);
              ipfnR = true;
              t = l == r;
              t1 = Prim.ToInt(t);
              L0 = state.pcount0;
              do
              {
                t2 = t1;
                l = Ltl[pxl--];
                r = Prim.ToInt(Ltr[pxr--]);
                ipfnR = true;
                t = l == r;
                t1 = Prim.ToInt(t);
                ipfnR = false;
                t1 = checked(t1 + t2);
              } while (--L0 > 0);
              Ltz[pxz--] = t1;

              if (apl.DATTN())
                  return;
              pxr += NRIXR;
            } while (--L1 > 0);
          }
          pxl += NLOOPTOIXL;
          pxr += NLOOPTOIXR;
          pxz += NRIXZ;
        } while (--L2 > 0);
      }

      lfcs.px = pxl;
      rfcs.px = pxr;
      zfcs.px = pxz;
    }


    /// <summary>
    /// Counts equal pairs between lfcs.i and rfcs.b into zfcs.i. The left cursor steps back, while
    /// the right and result cursors move forward at their inc1 + 1 strides.
    /// </summary>
    internal static void
      ScexFn106(ScexState state)
    {
      Apl apl = state.Apl;
      ScexFcs lfcs = state.lfcs;
      ScexFcs rfcs = state.rfcs;
      ScexFcs zfcs = state.zfcs;
      int pxl = lfcs.px;
      int pxr = rfcs.px;
      int pxz = zfcs.px;
      int NRIXL = rfcs.inc1 + 1;
      int NRIXZ = zfcs.inc1 + 1;
      int NRIXR = rfcs.inc2;
      int NRIXZ1 = zfcs.inc2;
      int NLOOPTOIXL = lfcs.inc3;
      int NLOOPTOIXL1 = rfcs.inc3;
      int[] Ltl = lfcs.i;
      BoolArray Ltr = rfcs.b;
      int[] Ltz = zfcs.i;
      int l, r;
      bool t;
      int t1, t2;
      int L2, L1, L0;
      ref bool ipfnR = ref state.ipfnR;

      L2 = state.pcount2;
      if (L2 > 0)
      {
        do ////   loop
        {
          L1 = state.pcount1;
          if (L1 > 0)
          {
            do ////   loop2
            {
              l = Ltl[pxl--];
              // Within a group, left reads go downward by one and right reads go upward by
              // rfcs.inc1 + 1, so the two operands are traversed in opposite directions.
              r = Prim.ToInt(Ltr[pxr]);
              pxr += NRIXL;
              ipfnR = true;
              t = l == r;
              t1 = Prim.ToInt(t);
              L0 = state.pcount0;
              do
              {
                t2 = t1;
                l = Ltl[pxl--];
                r = Prim.ToInt(Ltr[pxr]);
                pxr += NRIXL;
                ipfnR = true;
                t = l == r;
                t1 = Prim.ToInt(t);
                ipfnR = false;
                t1 = checked(t1 + t2);
              } while (--L0 > 0);
              Ltz[pxz] = t1;
              pxz += NRIXZ;

              if (apl.DATTN())
                  return;
              pxr += NRIXR;
            } while (--L1 > 0);
          }
          pxl += NLOOPTOIXL;
          pxr += NLOOPTOIXL1;
          pxz += NRIXZ1;
        } while (--L2 > 0);
      }

      lfcs.px = pxl;
      rfcs.px = pxr;
      zfcs.px = pxz;
    }

    /// <summary>
    /// Counts equal pairs between two int arrays into zfcs.i. The left cursor steps back every
    /// pair, while the right index is fixed for the group.
    /// </summary>
    internal static void
      ScexFn107(ScexState state)
    {
      Apl apl = state.Apl;
      ScexFcs lfcs = state.lfcs;
      ScexFcs rfcs = state.rfcs;
      ScexFcs zfcs = state.zfcs;
      int pxl = lfcs.px;
      int pxr = rfcs.px;
      int pxz = zfcs.px;
      int NRIXR = rfcs.inc2;
      int NRIXZ = zfcs.inc2;
      int NLOOPTOIXL = lfcs.inc3;
      int NLOOPTOIXR = rfcs.inc3;
      int[] Ltl = lfcs.i;
      int[] Ltr = rfcs.i;
      int[] Ltz = zfcs.i;
      int l, r;
      bool t;
      int t1, t2;
      int L2, L1, L0;
      ref bool ipfnR = ref state.ipfnR;

      L2 = state.pcount2;
      if (L2 > 0)
      {
        do ////   loop
        {
          L1 = state.pcount1;
          if (L1 > 0)
          {
            do ////   loop2
            {
              l = Ltl[pxl--];
              // Ltr[pxr] is reread unchanged in each pair; pxr moves only by rfcs.inc2 after the
              // group and by rfcs.inc3 after the pass.
              r = Ltr[pxr];
              ipfnR = true;
              t = l == r;
              t1 = Prim.ToInt(t);
              L0 = state.pcount0;
              do
              {
                t2 = t1;
                l = Ltl[pxl--];
                r = Ltr[pxr];
                ipfnR = true;
                t = l == r;
                t1 = Prim.ToInt(t);
                ipfnR = false;
                t1 = checked(t1 + t2);
              } while (--L0 > 0);
              Ltz[pxz--] = t1;

              if (apl.DATTN())
                  return;
              pxr += NRIXR;
            } while (--L1 > 0);
          }
          pxl += NLOOPTOIXL;
          pxr += NLOOPTOIXR;
          pxz += NRIXZ;
        } while (--L2 > 0);
      }

      lfcs.px = pxl;
      rfcs.px = pxr;
      zfcs.px = pxz;
    }


    /// <summary>
    /// Counts equal pairs between two int arrays into zfcs.i, with left, right and result all
    /// stepping back one element per pair or store.
    /// </summary>
    internal static void
      ScexFn108(ScexState state)
    {
      Apl apl = state.Apl;
      ScexFcs lfcs = state.lfcs;
      ScexFcs rfcs = state.rfcs;
      ScexFcs zfcs = state.zfcs;
      int pxl = lfcs.px;
      int pxr = rfcs.px;
      int pxz = zfcs.px;
      int NRIXR = rfcs.inc2;
      int NRIXZ = zfcs.inc2;
      int NLOOPTOIXL = lfcs.inc3;
      int NLOOPTOIXR = rfcs.inc3;
      int[] Ltl = lfcs.i;
      int[] Ltr = rfcs.i;
      int[] Ltz = zfcs.i;
      int l, r;
      bool t;
      int t1, t2;
      int L2, L1, L0;
      ref bool ipfnR = ref state.ipfnR;

      L2 = state.pcount2;
      if (L2 > 0)
      {
        do ////   loop
        {
          L1 = state.pcount1;
          if (L1 > 0)
          {
            do ////   loop2
            {
              l = Ltl[pxl--];
              r = Ltr[pxr--];
              ipfnR = true;
              t = l == r;
              t1 = Prim.ToInt(t);
              L0 = state.pcount0;
              do
              {
                t2 = t1;
                l = Ltl[pxl--];
                r = Ltr[pxr--];
                ipfnR = true;
                t = l == r;
                t1 = Prim.ToInt(t);
                ipfnR = false;
                t1 = checked(t1 + t2);
              } while (--L0 > 0);
              // pxz steps back once per group, while pxl and pxr have each stepped back pcount0+1
              // times (or twice when pcount0 is 0 or less).
              Ltz[pxz--] = t1;

              if (apl.DATTN())
                  return;
              pxr += NRIXR;
            } while (--L1 > 0);
          }
          pxl += NLOOPTOIXL;
          pxr += NLOOPTOIXR;
          pxz += NRIXZ;
        } while (--L2 > 0);
      }

      lfcs.px = pxl;
      rfcs.px = pxr;
      zfcs.px = pxz;
    }


    /// <summary>
    /// Counts equal pairs between two int arrays into zfcs.i. The left cursor steps back, while the
    /// right and result cursors move forward at their inc1 + 1 strides.
    /// </summary>
    internal static void
      ScexFn109(ScexState state)
    {
      Apl apl = state.Apl;
      ScexFcs lfcs = state.lfcs;
      ScexFcs rfcs = state.rfcs;
      ScexFcs zfcs = state.zfcs;
      int pxl = lfcs.px;
      int pxr = rfcs.px;
      int pxz = zfcs.px;
      int NRIXL = rfcs.inc1 + 1;
      int NRIXZ = zfcs.inc1 + 1;
      int NRIXR = rfcs.inc2;
      int NRIXZ1 = zfcs.inc2;
      int NLOOPTOIXL = lfcs.inc3;
      int NLOOPTOIXL1 = rfcs.inc3;
      int[] Ltl = lfcs.i;
      int[] Ltr = rfcs.i;
      int[] Ltz = zfcs.i;
      int l, r;
      bool t;
      int t1, t2;
      int L2, L1, L0;
      ref bool ipfnR = ref state.ipfnR;

      L2 = state.pcount2;
      if (L2 > 0)
      {
        do ////   loop
        {
          L1 = state.pcount1;
          if (L1 > 0)
          {
            do ////   loop2
            {
              l = Ltl[pxl--];
              // Left moves down by one and right moves up by rfcs.inc1 + 1 per pair, as in
              // ScexFn106 but without the Boolean conversion.
              r = Ltr[pxr];
              pxr += NRIXL;
              ipfnR = true;
              t = l == r;
              t1 = Prim.ToInt(t);
              L0 = state.pcount0;
              do
              {
                t2 = t1;
                l = Ltl[pxl--];
                r = Ltr[pxr];
                pxr += NRIXL;
                ipfnR = true;
                t = l == r;
                t1 = Prim.ToInt(t);
                ipfnR = false;
                t1 = checked(t1 + t2);
              } while (--L0 > 0);
              Ltz[pxz] = t1;
              pxz += NRIXZ;

              if (apl.DATTN())
                  return;
              pxr += NRIXR;
            } while (--L1 > 0);
          }
          pxl += NLOOPTOIXL;
          pxr += NLOOPTOIXL1;
          pxz += NRIXZ1;
        } while (--L2 > 0);
      }

      // This write-back runs only if DATTN never returned true, so an interrupted call leaves the
      // px fields at their starting values.
      lfcs.px = pxl;
      rfcs.px = pxr;
      zfcs.px = pxz;
    }
}
