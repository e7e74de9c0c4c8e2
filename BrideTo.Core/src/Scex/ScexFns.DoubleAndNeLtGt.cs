/*
 * Element-wise comparison kernels that compare a double left operand against a double, BoolArray
 * or int right operand and write Boolean results into the result cursor's BoolArray. Each kernel
 * copies the cursor positions and strides from ScexState into locals. It then walks nested loops
 * whose trip counts come from pcount2, pcount1 and, in the reducing kernels, pcount0. The advanced
 * positions go back into lfcs.px, rfcs.px and zfcs.px only when the kernel runs to completion. The
 * tests are not-equal, less-than or greater-than on the sign of Num.qctcomp, using the tolerance
 * from lapl.QuadCT, and the reducing kernels AND a run of such tests against one left value into a
 * single result bit.
 */
using System.Security.Cryptography;
using System.IO.Pipes;

using BrideTo.Data;
using BrideTo.Symbols;
using BrideTo.CharProcessing;
using BrideTo.Classes;
using BrideTo.Core;
using BrideTo.Core.Scex;
using AlbeTix.Core.Interfaces;
using AlbeTix.CseOptions;


namespace BrideTo.Scex
{
  public partial class ScexFns
  {
    /// <summary>
    /// Reducing kernel. For each of pcount2 outer passes and pcount1 results per pass, it tests one
    /// left double against pcount0+1 consecutive right doubles, and always at least two, since the
    /// inner body runs once even for small counts. It stores true only when Num.qctcomp is nonzero
    /// for every pair. Right and result advance by inc1+1 per read or store, and lpx moves only by
    /// linc3 per outer pass.
    /// </summary>
    static internal void ScexFn794(ScexState state)
    {
      Apl lapl = state.Apl;
      // The tolerance is read once per call, so every comparison in this call uses the same value.
      double ct = lapl.QuadCT;
      ScexFcs@lfcs = state.lfcs;
      ScexFcs@rfcs = state.rfcs;
      ScexFcs@zfcs = state.zfcs;
      int lpx = lfcs.px;
      int rpx = rfcs.px;
      int zpx = zfcs.px;
      // inc1 is stored one less than the step actually taken: rfcs.inc1 = 0 moves the right cursor
      // forward by 1 per read, and -2 moves it back by 1.
      int rinc1 = rfcs.inc1+1, zinc1 = zfcs.inc1+1;
      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
      int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      double[] ld = lfcs.d;
      double[] rd = rfcs.d;
      BoolArray zb = zfcs.b;
      bool vbool1;
      double vdouble2, vdouble3;
      bool vbool4, vbool5;
  double vdouble74, vdouble75;
  bool vbool76, vbool77;
      int j1, j2, j3;
      // A ref local, so each assignment to ipfnR below writes straight into state.ipfnR.
      ref bool ipfnR = ref state.ipfnR;
      // A j-->0 loop runs exactly pcount2 (or pcount1) times and is skipped entirely when the
      // count is zero or negative; the positions are then written back unchanged.
      for (j3 = state.pcount2; j3-->0;)
      {
        for (j2 = state.pcount1; j2-->0;)
        {
          // The first pair is compared before the inner loop, so the loop only has to AND each
          // further test into vbool4. lpx is not advanced, so ld[lpx] reads the same left value
          // again inside the loop.
          vdouble2 = ld[lpx];
          vdouble3 = rd[rpx]; rpx+=rinc1; ipfnR = true;
          vbool4 = Num.qctcomp(vdouble2, vdouble3, ct) != 0;
          // Exit is tested at the bottom of the body. Worked example: pcount0 = 2, rpx = 0, rinc1
          // = 1 and lpx = 7 compare ld[7] with rd[0], rd[1] and rd[2], leave rpx at 3 and store
          // the AND of the three tests.
          for (j1 = state.pcount0; ; )
          {
            vbool5 = vbool4;
            vdouble74 = ld[lpx];
            vdouble75 = rd[rpx]; rpx+=rinc1; ipfnR = true;
            vbool76 = Num.qctcomp(vdouble74, vdouble75, ct) != 0;
            vbool1 = vbool76;
            vbool77 = vbool5;
            // ipfnR is set after each right read and cleared here once that read's comparison is
            // done, before it is folded into the running result.
            ipfnR = false;
            vbool4 = vbool1 && vbool77;
            // DATTN is polled once per stored bit. Returning here skips the write-back at the end,
            // so lfcs.px, rfcs.px and zfcs.px keep their entry values.
            if (--j1 <= 0) { zb[zpx] = vbool4; zpx+=zinc1; if (lapl.DATTN()) return; break; }
          }
          // rinc2 is added once per result on top of the per-read steps. For pcount0 >= 1 the
          // right cursor therefore moves (pcount0+1)*rinc1 + rinc2 per result.
          rpx += rinc2;
        }
        // Outer-level strides are applied after each pass; this is the only place lpx changes in
        // this kernel.
        lpx += linc3; rpx += rinc3; zpx += zinc2;
      }
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
    static internal void ScexFn795(ScexState state)
    {
      Apl lapl = state.Apl;
      double ct = lapl.QuadCT;
      ScexFcs@lfcs = state.lfcs;
      ScexFcs@rfcs = state.rfcs;
      ScexFcs@zfcs = state.zfcs;
      int lpx = lfcs.px;
      int rpx = rfcs.px;
      int zpx = zfcs.px;
      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
      int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      double[] ld = lfcs.d;
      BoolArray rb = rfcs.b;
      BoolArray zb = zfcs.b;
      double vdouble31, vdouble32;
      bool vbool33;
      int j1, j2;
      ref bool ipfnR = ref state.ipfnR;
      for (j2 = state.pcount2; j2-->0;)
      {
        for (j1 = state.pcount1; j1-->0;)
        {
          vdouble31 = ld[lpx]; lpx--;
          // In this kernel ipfnR is set after each right read and never cleared, so it stays true
          // once any element has been read.
          vdouble32 = Prim.ToDouble(rb[rpx]); rpx--; ipfnR = true;
          vbool33 = Num.qctcomp(vdouble31, vdouble32, ct) < 0;
          zb[zpx] = vbool33; zpx--;
          // A true DATTN result returns before the write-back, leaving the positions in state as
          // they were on entry.
          if (lapl.DATTN()) return;
          rpx += rinc2;
        }
        lpx += linc3; rpx += rinc3; zpx += zinc2;
      }
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
    /// <summary>
    /// Reducing form of ScexFn795. The left value is fixed for each outer pass, and each result is
    /// the AND of left-below-right tests over pcount0+1 Boolean right elements read backwards. The
    /// result cursor also moves back by one per stored bit.
    /// </summary>
    static internal void ScexFn796(ScexState state)
    {
      Apl lapl = state.Apl;
      double ct = lapl.QuadCT;
      ScexFcs@lfcs = state.lfcs;
      ScexFcs@rfcs = state.rfcs;
      ScexFcs@zfcs = state.zfcs;
      int lpx = lfcs.px;
      int rpx = rfcs.px;
      int zpx = zfcs.px;
      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
      int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      double[] ld = lfcs.d;
      BoolArray rb = rfcs.b;
      BoolArray zb = zfcs.b;
      double vdouble34, vdouble35;
      bool vbool36, vbool37;
      bool vbool38;
  double vdouble78, vdouble79;
  bool vbool80, vbool81;
      int j1, j2, j3;
      ref bool ipfnR = ref state.ipfnR;
      for (j3 = state.pcount2; j3-->0;)
      {
        for (j2 = state.pcount1; j2-->0;)
        {
          vdouble34 = ld[lpx];
          vdouble35 = Prim.ToDouble(rb[rpx]); rpx--; ipfnR = true;
          vbool36 = Num.qctcomp(vdouble34, vdouble35, ct) < 0;
          // As in ScexFn794, the exit test sits at the end of the body. pcount0 = 1 gives two
          // right reads per result, and pcount0 = 3 gives four.
          for (j1 = state.pcount0; ; )
          {
            vbool37 = vbool36;
            vdouble78 = ld[lpx];
            vdouble79 = Prim.ToDouble(rb[rpx]); rpx--; ipfnR = true;
            vbool80 = Num.qctcomp(vdouble78, vdouble79, ct) < 0;
            vbool38 = vbool80;
            vbool81 = vbool37;
            ipfnR = false;
            vbool36 = vbool38 && vbool81;
            if (--j1 <= 0) { zb[zpx] = vbool36; zpx--; if (lapl.DATTN()) return; break; }
          }
          rpx += rinc2;
        }
        lpx += linc3; rpx += rinc3; zpx += zinc2;
      }
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
    /// <summary>
    /// Like ScexFn795, but the right and result cursors step by inc1+1 instead of -1, while the
    /// left cursor still moves back one per element. With rfcs.inc1 = 0 and rinc2 = 0, the left
    /// values ld[9] and ld[8] meet rb[rpx] and rb[rpx+1].
    /// </summary>
    static internal void ScexFn797(ScexState state)
    {
      Apl lapl = state.Apl;
      double ct = lapl.QuadCT;
      ScexFcs@lfcs = state.lfcs;
      ScexFcs@rfcs = state.rfcs;
      ScexFcs@zfcs = state.zfcs;
      int lpx = lfcs.px;
      int rpx = rfcs.px;
      int zpx = zfcs.px;
      int rinc1 = rfcs.inc1+1, zinc1 = zfcs.inc1+1;
      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
      int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      double[] ld = lfcs.d;
      BoolArray rb = rfcs.b;
      BoolArray zb = zfcs.b;
      double vdouble42, vdouble43;
      bool vbool44;
      int j1, j2;
      ref bool ipfnR = ref state.ipfnR;
      for (j2 = state.pcount2; j2-->0;)
      {
        for (j1 = state.pcount1; j1-->0;)
        {
          vdouble42 = ld[lpx]; lpx--;
          vdouble43 = Prim.ToDouble(rb[rpx]); rpx+=rinc1; ipfnR = true;
          vbool44 = Num.qctcomp(vdouble42, vdouble43, ct) < 0;
          zb[zpx] = vbool44; zpx+=zinc1;
          if (lapl.DATTN()) return;
          rpx += rinc2;
        }
        lpx += linc3; rpx += rinc3; zpx += zinc2;
      }
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
    /// <summary>
    /// Reducing kernel over Boolean right elements stepped by inc1+1. A stored bit is true only if
    /// qctcomp is negative for the fixed left value against each of its pcount0+1 right values.
    /// </summary>
    static internal void ScexFn798(ScexState state)
    {
      Apl lapl = state.Apl;
      double ct = lapl.QuadCT;
      ScexFcs@lfcs = state.lfcs;
      ScexFcs@rfcs = state.rfcs;
      ScexFcs@zfcs = state.zfcs;
      int lpx = lfcs.px;
      int rpx = rfcs.px;
      int zpx = zfcs.px;
      int rinc1 = rfcs.inc1+1, zinc1 = zfcs.inc1+1;
      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
      int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      double[] ld = lfcs.d;
      BoolArray rb = rfcs.b;
      BoolArray zb = zfcs.b;
      bool vbool1;
      double vdouble45, vdouble46;
      bool vbool47, vbool48;
  double vdouble82, vdouble83;
  bool vbool84, vbool85;
      int j1, j2, j3;
      ref bool ipfnR = ref state.ipfnR;
      for (j3 = state.pcount2; j3-->0;)
      {
        for (j2 = state.pcount1; j2-->0;)
        {
          vdouble45 = ld[lpx];
          vdouble46 = Prim.ToDouble(rb[rpx]); rpx+=rinc1; ipfnR = true;
          // The AND chain has no early exit. All pcount0+1 right values are read and compared even
          // after a test fails, so the right cursor always ends at the same offset from its start.
          vbool47 = Num.qctcomp(vdouble45, vdouble46, ct) < 0;
          for (j1 = state.pcount0; ; )
          {
            vbool48 = vbool47;
            vdouble82 = ld[lpx];
            vdouble83 = Prim.ToDouble(rb[rpx]); rpx+=rinc1; ipfnR = true;
            vbool84 = Num.qctcomp(vdouble82, vdouble83, ct) < 0;
            vbool1 = vbool84;
            vbool85 = vbool48;
            ipfnR = false;
            vbool47 = vbool1 && vbool85;
            if (--j1 <= 0) { zb[zpx] = vbool47; zpx+=zinc1; if (lapl.DATTN()) return; break; }
          }
          rpx += rinc2;
        }
        lpx += linc3; rpx += rinc3; zpx += zinc2;
      }
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
    static internal void ScexFn799(ScexState state)
    {
      Apl lapl = state.Apl;
      double ct = lapl.QuadCT;
      ScexFcs@lfcs = state.lfcs;
      ScexFcs@rfcs = state.rfcs;
      ScexFcs@zfcs = state.zfcs;
      int lpx = lfcs.px;
      int rpx = rfcs.px;
      int zpx = zfcs.px;
      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
      int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      double[] ld = lfcs.d;
      int[] ri = rfcs.i;
      BoolArray zb = zfcs.b;
      double vdouble51, vdouble52;
      bool vbool53;
      int j1, j2;
      ref bool ipfnR = ref state.ipfnR;
      for (j2 = state.pcount2; j2-->0;)
      {
        for (j1 = state.pcount1; j1-->0;)
        {
          vdouble51 = ld[lpx]; lpx--;
          vdouble52 = Prim.ToDouble(ri[rpx]); rpx--; ipfnR = true;
          vbool53 = Num.qctcomp(vdouble51, vdouble52, ct) < 0;
          zb[zpx] = vbool53; zpx--;
          if (lapl.DATTN()) return;
          rpx += rinc2;
        }
        lpx += linc3; rpx += rinc3; zpx += zinc2;
      }
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
    /// <summary>
    /// Reducing kernel over int right elements read backwards. Each result bit is the AND of
    /// left-below-right tests over pcount0+1 reads against the left value held for the outer pass.
    /// </summary>
    static internal void ScexFn800(ScexState state)
    {
      Apl lapl = state.Apl;
      double ct = lapl.QuadCT;
      ScexFcs@lfcs = state.lfcs;
      ScexFcs@rfcs = state.rfcs;
      ScexFcs@zfcs = state.zfcs;
      int lpx = lfcs.px;
      int rpx = rfcs.px;
      int zpx = zfcs.px;
      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
      int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      double[] ld = lfcs.d;
      int[] ri = rfcs.i;
      BoolArray zb = zfcs.b;
      bool vbool1;
      double vdouble54, vdouble55;
      bool vbool56, vbool57;
  double vdouble86, vdouble87;
  bool vbool88, vbool89;
      int j1, j2, j3;
      ref bool ipfnR = ref state.ipfnR;
      for (j3 = state.pcount2; j3-->0;)
      {
        for (j2 = state.pcount1; j2-->0;)
        {
          vdouble54 = ld[lpx];
          vdouble55 = Prim.ToDouble(ri[rpx]); rpx--; ipfnR = true;
          vbool56 = Num.qctcomp(vdouble54, vdouble55, ct) < 0;
          for (j1 = state.pcount0; ; )
          {
            vbool57 = vbool56;
            vdouble86 = ld[lpx];
            vdouble87 = Prim.ToDouble(ri[rpx]); rpx--; ipfnR = true;
            vbool88 = Num.qctcomp(vdouble86, vdouble87, ct) < 0;
            vbool1 = vbool88;
            vbool89 = vbool57;
            ipfnR = false;
            vbool56 = vbool1 && vbool89;
            if (--j1 <= 0) { zb[zpx] = vbool56; zpx--; if (lapl.DATTN()) return; break; }
          }
          rpx += rinc2;
        }
        lpx += linc3; rpx += rinc3; zpx += zinc2;
      }
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
    /// <summary>
    /// ScexFn797 with int right elements. The left cursor moves back by one, the right and result
    /// cursors by inc1+1, and rinc2 is added to the right after each element.
    /// </summary>
    static internal void ScexFn801(ScexState state)
    {
      Apl lapl = state.Apl;
      double ct = lapl.QuadCT;
      ScexFcs@lfcs = state.lfcs;
      ScexFcs@rfcs = state.rfcs;
      ScexFcs@zfcs = state.zfcs;
      int lpx = lfcs.px;
      int rpx = rfcs.px;
      int zpx = zfcs.px;
      int rinc1 = rfcs.inc1+1, zinc1 = zfcs.inc1+1;
      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
      int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      double[] ld = lfcs.d;
      int[] ri = rfcs.i;
      BoolArray zb = zfcs.b;
      double vdouble60, vdouble61;
      bool vbool62;
      int j1, j2;
      ref bool ipfnR = ref state.ipfnR;
      for (j2 = state.pcount2; j2-->0;)
      {
        for (j1 = state.pcount1; j1-->0;)
        {
          vdouble60 = ld[lpx]; lpx--;
          vdouble61 = Prim.ToDouble(ri[rpx]); rpx+=rinc1; ipfnR = true;
          vbool62 = Num.qctcomp(vdouble60, vdouble61, ct) < 0;
          zb[zpx] = vbool62; zpx+=zinc1;
          if (lapl.DATTN()) return;
          rpx += rinc2;
        }
        lpx += linc3; rpx += rinc3; zpx += zinc2;
      }
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
    /// <summary>
    /// Reducing int kernel with right and result stepping by inc1+1. Worked example: pcount0 = 1,
    /// rinc1 = 2 and rpx = 4 compare the fixed left value with ri[4] and ri[6], leave rpx at 8
    /// before rinc2, and store one bit.
    /// </summary>
    static internal void ScexFn802(ScexState state)
    {
      Apl lapl = state.Apl;
      double ct = lapl.QuadCT;
      ScexFcs@lfcs = state.lfcs;
      ScexFcs@rfcs = state.rfcs;
      ScexFcs@zfcs = state.zfcs;
      int lpx = lfcs.px;
      int rpx = rfcs.px;
      int zpx = zfcs.px;
      int rinc1 = rfcs.inc1+1, zinc1 = zfcs.inc1+1;
      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
      int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      double[] ld = lfcs.d;
      int[] ri = rfcs.i;
      BoolArray zb = zfcs.b;
      bool vbool1;
      double vdouble63, vdouble64;
      bool vbool65, vbool66;
  double vdouble90, vdouble91;
  bool vbool92, vbool93;
      int j1, j2, j3;
      ref bool ipfnR = ref state.ipfnR;
      for (j3 = state.pcount2; j3-->0;)
      {
        for (j2 = state.pcount1; j2-->0;)
        {
          vdouble63 = ld[lpx];
          vdouble64 = Prim.ToDouble(ri[rpx]); rpx+=rinc1; ipfnR = true;
          vbool65 = Num.qctcomp(vdouble63, vdouble64, ct) < 0;
          for (j1 = state.pcount0; ; )
          {
            vbool66 = vbool65;
            vdouble90 = ld[lpx];
            vdouble91 = Prim.ToDouble(ri[rpx]); rpx+=rinc1; ipfnR = true;
            vbool92 = Num.qctcomp(vdouble90, vdouble91, ct) < 0;
            vbool1 = vbool92;
            vbool93 = vbool66;
            ipfnR = false;
            vbool65 = vbool1 && vbool93;
            if (--j1 <= 0) { zb[zpx] = vbool65; zpx+=zinc1; if (lapl.DATTN()) return; break; }
          }
          rpx += rinc2;
        }
        lpx += linc3; rpx += rinc3; zpx += zinc2;
      }
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
    /// <summary>
    /// Double-against-double less-than, non-reducing, with all three cursors moving back by one per
    /// element. Apart from the right operand type it follows ScexFn795.
    /// </summary>
    static internal void ScexFn803(ScexState state)
    {
      Apl lapl = state.Apl;
      double ct = lapl.QuadCT;
      ScexFcs@lfcs = state.lfcs;
      ScexFcs@rfcs = state.rfcs;
      ScexFcs@zfcs = state.zfcs;
      int lpx = lfcs.px;
      int rpx = rfcs.px;
      int zpx = zfcs.px;
      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
      int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      double[] ld = lfcs.d;
      double[] rd = rfcs.d;
      BoolArray zb = zfcs.b;
      double vdouble69, vdouble70;
      bool vbool71;
      int j1, j2;
      ref bool ipfnR = ref state.ipfnR;
      for (j2 = state.pcount2; j2-->0;)
      {
        for (j1 = state.pcount1; j1-->0;)
        {
          vdouble69 = ld[lpx]; lpx--;
          vdouble70 = rd[rpx]; rpx--; ipfnR = true;
          vbool71 = Num.qctcomp(vdouble69, vdouble70, ct) < 0;
          zb[zpx] = vbool71; zpx--;
          if (lapl.DATTN()) return;
          rpx += rinc2;
        }
        lpx += linc3; rpx += rinc3; zpx += zinc2;
      }
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
    /// <summary>
    /// Reducing double-against-double less-than with right and result moving back by one per read
    /// or store. It has the loop shape of ScexFn794, with a negative qctcomp test in place of the
    /// nonzero one.
    /// </summary>
    static internal void ScexFn804(ScexState state)
    {
      Apl lapl = state.Apl;
      double ct = lapl.QuadCT;
      ScexFcs@lfcs = state.lfcs;
      ScexFcs@rfcs = state.rfcs;
      ScexFcs@zfcs = state.zfcs;
      int lpx = lfcs.px;
      int rpx = rfcs.px;
      int zpx = zfcs.px;
      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
      int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      double[] ld = lfcs.d;
      double[] rd = rfcs.d;
      BoolArray zb = zfcs.b;
      bool vbool1;
      double vdouble72, vdouble73;
      bool vbool74, vbool75;
  double vdouble94, vdouble95;
  bool vbool96, vbool97;
      int j1, j2, j3;
      ref bool ipfnR = ref state.ipfnR;
      for (j3 = state.pcount2; j3-->0;)
      {
        for (j2 = state.pcount1; j2-->0;)
        {
          vdouble72 = ld[lpx];
          vdouble73 = rd[rpx]; rpx--; ipfnR = true;
          vbool74 = Num.qctcomp(vdouble72, vdouble73, ct) < 0;
          for (j1 = state.pcount0; ; )
          {
            vbool75 = vbool74;
            vdouble94 = ld[lpx];
            vdouble95 = rd[rpx]; rpx--; ipfnR = true;
            vbool96 = Num.qctcomp(vdouble94, vdouble95, ct) < 0;
            vbool1 = vbool96;
            vbool97 = vbool75;
            ipfnR = false;
            vbool74 = vbool1 && vbool97;
            if (--j1 <= 0) { zb[zpx] = vbool74; zpx--; if (lapl.DATTN()) return; break; }
          }
          rpx += rinc2;
        }
        lpx += linc3; rpx += rinc3; zpx += zinc2;
      }
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
    /// <summary>
    /// Double-against-double less-than with right and result stepping by inc1+1 and the left moving
    /// back by one per element. Each element ends with the rinc2 adjustment to the right cursor.
    /// </summary>
    static internal void ScexFn805(ScexState state)
    {
      Apl lapl = state.Apl;
      double ct = lapl.QuadCT;
      ScexFcs@lfcs = state.lfcs;
      ScexFcs@rfcs = state.rfcs;
      ScexFcs@zfcs = state.zfcs;
      int lpx = lfcs.px;
      int rpx = rfcs.px;
      int zpx = zfcs.px;
      int rinc1 = rfcs.inc1+1, zinc1 = zfcs.inc1+1;
      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
      int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      double[] ld = lfcs.d;
      double[] rd = rfcs.d;
      BoolArray zb = zfcs.b;
      double vdouble78, vdouble79;
      bool vbool80;
      int j1, j2;
      ref bool ipfnR = ref state.ipfnR;
      for (j2 = state.pcount2; j2-->0;)
      {
        for (j1 = state.pcount1; j1-->0;)
        {
          vdouble78 = ld[lpx]; lpx--;
          vdouble79 = rd[rpx]; rpx+=rinc1; ipfnR = true;
          vbool80 = Num.qctcomp(vdouble78, vdouble79, ct) < 0;
          zb[zpx] = vbool80; zpx+=zinc1;
          if (lapl.DATTN()) return;
          rpx += rinc2;
        }
        lpx += linc3; rpx += rinc3; zpx += zinc2;
      }
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
    /// <summary>
    /// Reducing double less-than with inc1+1 stepping. It has the same loop shape as ScexFn794 and
    /// stores true only when qctcomp is negative for the fixed left value against every right value
    /// in the run.
    /// </summary>
    static internal void ScexFn806(ScexState state)
    {
      Apl lapl = state.Apl;
      double ct = lapl.QuadCT;
      ScexFcs@lfcs = state.lfcs;
      ScexFcs@rfcs = state.rfcs;
      ScexFcs@zfcs = state.zfcs;
      int lpx = lfcs.px;
      int rpx = rfcs.px;
      int zpx = zfcs.px;
      int rinc1 = rfcs.inc1+1, zinc1 = zfcs.inc1+1;
      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
      int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      double[] ld = lfcs.d;
      double[] rd = rfcs.d;
      BoolArray zb = zfcs.b;
      bool vbool1;
      double vdouble81, vdouble82;
      bool vbool83, vbool84;
  double vdouble98, vdouble99;
  bool vbool100, vbool101;
      int j1, j2, j3;
      ref bool ipfnR = ref state.ipfnR;
      for (j3 = state.pcount2; j3-->0;)
      {
        for (j2 = state.pcount1; j2-->0;)
        {
          vdouble81 = ld[lpx];
          vdouble82 = rd[rpx]; rpx+=rinc1; ipfnR = true;
          vbool83 = Num.qctcomp(vdouble81, vdouble82, ct) < 0;
          for (j1 = state.pcount0; ; )
          {
            vbool84 = vbool83;
            vdouble98 = ld[lpx];
            vdouble99 = rd[rpx]; rpx+=rinc1; ipfnR = true;
            vbool100 = Num.qctcomp(vdouble98, vdouble99, ct) < 0;
            vbool1 = vbool100;
            vbool101 = vbool84;
            ipfnR = false;
            vbool83 = vbool1 && vbool101;
            if (--j1 <= 0) { zb[zpx] = vbool83; zpx+=zinc1; if (lapl.DATTN()) return; break; }
          }
          rpx += rinc2;
        }
        lpx += linc3; rpx += rinc3; zpx += zinc2;
      }
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
    static internal void ScexFn807(ScexState state)
    {
      Apl lapl = state.Apl;
      double ct = lapl.QuadCT;
      ScexFcs@lfcs = state.lfcs;
      ScexFcs@rfcs = state.rfcs;
      ScexFcs@zfcs = state.zfcs;
      int lpx = lfcs.px;
      int rpx = rfcs.px;
      int zpx = zfcs.px;
      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
      int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      double[] ld = lfcs.d;
      BoolArray rb = rfcs.b;
      BoolArray zb = zfcs.b;
      double vdouble87, vdouble88;
      bool vbool89;
      int j1, j2;
      ref bool ipfnR = ref state.ipfnR;
      for (j2 = state.pcount2; j2-->0;)
      {
        for (j1 = state.pcount1; j1-->0;)
        {
          vdouble87 = ld[lpx]; lpx--;
          vdouble88 = Prim.ToDouble(rb[rpx]); rpx--; ipfnR = true;
          vbool89 = Num.qctcomp(vdouble87, vdouble88, ct) > 0;
          zb[zpx] = vbool89; zpx--;
          if (lapl.DATTN()) return;
          rpx += rinc2;
        }
        lpx += linc3; rpx += rinc3; zpx += zinc2;
      }
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
    /// <summary>
    /// Reducing greater-than over Boolean right elements read backwards. It stores one bit per run
    /// of pcount0+1 reads, true only if qctcomp is positive for the fixed left value against each
    /// of them.
    /// </summary>
    static internal void ScexFn808(ScexState state)
    {
      Apl lapl = state.Apl;
      double ct = lapl.QuadCT;
      ScexFcs@lfcs = state.lfcs;
      ScexFcs@rfcs = state.rfcs;
      ScexFcs@zfcs = state.zfcs;
      int lpx = lfcs.px;
      int rpx = rfcs.px;
      int zpx = zfcs.px;
      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
      int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      double[] ld = lfcs.d;
      BoolArray rb = rfcs.b;
      BoolArray zb = zfcs.b;
      bool vbool1;
      double vdouble90, vdouble91;
      bool vbool92, vbool93;
  double vdouble102, vdouble103;
  bool vbool104, vbool105;
      int j1, j2, j3;
      ref bool ipfnR = ref state.ipfnR;
      for (j3 = state.pcount2; j3-->0;)
      {
        for (j2 = state.pcount1; j2-->0;)
        {
          vdouble90 = ld[lpx];
          vdouble91 = Prim.ToDouble(rb[rpx]); rpx--; ipfnR = true;
          vbool92 = Num.qctcomp(vdouble90, vdouble91, ct) > 0;
          for (j1 = state.pcount0; ; )
          {
            vbool93 = vbool92;
            vdouble102 = ld[lpx];
            vdouble103 = Prim.ToDouble(rb[rpx]); rpx--; ipfnR = true;
            vbool104 = Num.qctcomp(vdouble102, vdouble103, ct) > 0;
            vbool1 = vbool104;
            vbool105 = vbool93;
            ipfnR = false;
            vbool92 = vbool1 && vbool105;
            if (--j1 <= 0) { zb[zpx] = vbool92; zpx--; if (lapl.DATTN()) return; break; }
          }
          rpx += rinc2;
        }
        lpx += linc3; rpx += rinc3; zpx += zinc2;
      }
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
    /// <summary>
    /// Greater-than over Boolean right elements, with right and result stepping by inc1+1 and the
    /// left moving back by one. Each element ends with the rinc2 adjustment to the right cursor.
    /// </summary>
    static internal void ScexFn809(ScexState state)
    {
      Apl lapl = state.Apl;
      double ct = lapl.QuadCT;
      ScexFcs@lfcs = state.lfcs;
      ScexFcs@rfcs = state.rfcs;
      ScexFcs@zfcs = state.zfcs;
      int lpx = lfcs.px;
      int rpx = rfcs.px;
      int zpx = zfcs.px;
      int rinc1 = rfcs.inc1+1, zinc1 = zfcs.inc1+1;
      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
      int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      double[] ld = lfcs.d;
      BoolArray rb = rfcs.b;
      BoolArray zb = zfcs.b;
      double vdouble96, vdouble97;
      bool vbool98;
      int j1, j2;
      ref bool ipfnR = ref state.ipfnR;
      for (j2 = state.pcount2; j2-->0;)
      {
        for (j1 = state.pcount1; j1-->0;)
        {
          vdouble96 = ld[lpx]; lpx--;
          vdouble97 = Prim.ToDouble(rb[rpx]); rpx+=rinc1; ipfnR = true;
          vbool98 = Num.qctcomp(vdouble96, vdouble97, ct) > 0;
          zb[zpx] = vbool98; zpx+=zinc1;
          if (lapl.DATTN()) return;
          rpx += rinc2;
        }
        lpx += linc3; rpx += rinc3; zpx += zinc2;
      }
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
    /// <summary>
    /// Reducing greater-than over Boolean right elements stepped by inc1+1. As in the other
    /// reducing kernels, lpx changes only by linc3 after all pcount1 results of an outer pass.
    /// </summary>
    static internal void ScexFn810(ScexState state)
    {
      Apl lapl = state.Apl;
      double ct = lapl.QuadCT;
      ScexFcs@lfcs = state.lfcs;
      ScexFcs@rfcs = state.rfcs;
      ScexFcs@zfcs = state.zfcs;
      int lpx = lfcs.px;
      int rpx = rfcs.px;
      int zpx = zfcs.px;
      int rinc1 = rfcs.inc1+1, zinc1 = zfcs.inc1+1;
      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
      int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      double[] ld = lfcs.d;
      BoolArray rb = rfcs.b;
      BoolArray zb = zfcs.b;
      bool vbool1;
      double vdouble99, vdouble100;
      bool vbool101, vbool102;
  double vdouble106, vdouble107;
  bool vbool108, vbool109;
      int j1, j2, j3;
      ref bool ipfnR = ref state.ipfnR;
      for (j3 = state.pcount2; j3-->0;)
      {
        for (j2 = state.pcount1; j2-->0;)
        {
          vdouble99 = ld[lpx];
          vdouble100 = Prim.ToDouble(rb[rpx]); rpx+=rinc1; ipfnR = true;
          vbool101 = Num.qctcomp(vdouble99, vdouble100, ct) > 0;
          for (j1 = state.pcount0; ; )
          {
            vbool102 = vbool101;
            vdouble106 = ld[lpx];
            vdouble107 = Prim.ToDouble(rb[rpx]); rpx+=rinc1; ipfnR = true;
            vbool108 = Num.qctcomp(vdouble106, vdouble107, ct) > 0;
            vbool1 = vbool108;
            vbool109 = vbool102;
            ipfnR = false;
            vbool101 = vbool1 && vbool109;
            if (--j1 <= 0) { zb[zpx] = vbool101; zpx+=zinc1; if (lapl.DATTN()) return; break; }
          }
          rpx += rinc2;
        }
        lpx += linc3; rpx += rinc3; zpx += zinc2;
      }
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
    static internal void ScexFn811(ScexState state)
    {
      Apl lapl = state.Apl;
      double ct = lapl.QuadCT;
      ScexFcs@lfcs = state.lfcs;
      ScexFcs@rfcs = state.rfcs;
      ScexFcs@zfcs = state.zfcs;
      int lpx = lfcs.px;
      int rpx = rfcs.px;
      int zpx = zfcs.px;
      int rinc2 = rfcs.inc2, zinc2 = zfcs.inc2;
      int linc3 = lfcs.inc3, rinc3 = rfcs.inc3;
      double[] ld = lfcs.d;
      int[] ri = rfcs.i;
      BoolArray zb = zfcs.b;
      double vdouble105, vdouble106;
      bool vbool107;
      int j1, j2;
      ref bool ipfnR = ref state.ipfnR;
      for (j2 = state.pcount2; j2-->0;)
      {
        for (j1 = state.pcount1; j1-->0;)
        {
          // The left cursor moves down by one per element, so one outer pass covers pcount1
          // consecutive left values below its start before linc3 repositions it.
          vdouble105 = ld[lpx]; lpx--;
          vdouble106 = Prim.ToDouble(ri[rpx]); rpx--; ipfnR = true;
          vbool107 = Num.qctcomp(vdouble105, vdouble106, ct) > 0;
          zb[zpx] = vbool107; zpx--;
          if (lapl.DATTN()) return;
          rpx += rinc2;
        }
        lpx += linc3; rpx += rinc3; zpx += zinc2;
      }
      lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;
    }
  }
}
