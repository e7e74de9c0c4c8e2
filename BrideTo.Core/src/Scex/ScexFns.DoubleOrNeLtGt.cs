namespace BrideTo.Scex
{
 using BrideTo.Data;
 using BrideTo.Core;
 using BrideTo.Core.Scex;

 public partial class ScexFns
 {
  /// <summary>
  /// OR over each minor cell of a tolerant not-equal between one numeric left element and a run of
  /// numeric right elements. One boolean per cell goes to zb.
  /// </summary>
  internal static void ScexFn866(ScexState state)
  {
   var a = state.Apl;
   var QCT = a.QuadCT;
   var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
   int lp = lfcs.px;            int rp = rfcs.px;                   int zp = zfcs.px;
   // ro is one more than inc1. With inc1 = 0, ro = 1, so successive elements of a cell sit next to
   // each other in rd.
   int ro = rfcs.inc1 + 1;                                          int zo = zfcs.inc1 + 1;
   int ro1 = rfcs.inc2;                                             int zo1 = zfcs.inc2;
   int lo = lfcs.inc3;                                              int ro2 = rfcs.inc3;
   var ld = lfcs.d;             var rd = rfcs.d;        var zb = zfcs.b;

   bool z1;
   double l;
   bool z2;
   double r;
   bool b;
   bool y;
   int cd;
   int d;
   int x;
   // ipfnR aliases state.ipfnR, so every assignment below is seen through state at once, including
   // while qctcomp and DATTN run.
   ref bool ipfnR = ref state.ipfnR;
   // Parameterize.
   for (x = state.pcount2; x > 0; x--)  // for each major cell...
   {
    for (d = state.pcount1; d > 0; d--)  // for each minor cell...
    {
     // lp does not move inside the cell, so one left element is compared against every right
     // element of the cell. Only the major step lo advances it.
     l = ld[lp]; r = rd[rp]; rp += ro; ipfnR = true;
     // Not-equal is taken as any nonzero sign from qctcomp under the tolerance QCT.
     y = Num.qctcomp(l, r, QCT) != 0;
     cd = state.pcount0;
     // Get next cell.
     Cont0: // ***** CONTINUATION POINT *****
     b = y;  // accumulate last results
     l = ld[lp]; r = rd[rp]; rp += ro; ipfnR = true;
     y = Num.qctcomp(l, r, QCT) != 0;
     z1 = y;
     z2 = b;
     // In the reducing loops the flag is cleared between comparisons. The non-reducing loops leave
     // it true after the store.
     ipfnR = false;
     // Once any comparison in the cell is true, y stays true. Results F, T, F give T.
     y = z1 | z2;
     // The goto makes this a do-while. The body has already run once before cd is tested, so a
     // cell always takes at least two comparisons, or pcount0 + 1 when pcount0 is 1 or more. With
     // pcount0 = 3 the cell reads 4 right elements.
     if (--cd > 0) goto Cont0; // ***** END OF CONTINUATION POINT *****
     // The cell's result is stored before the attention check, so an interrupt leaves it written.
     // Returning here also skips the write-back at the end, so the fcs positions keep their entry
     // values.
     zb[zp] = y;  zp += zo;  if (a.DATTN()) return; 
     // The between-cell step is added on top of the ro already applied after the last element of
     // the cell.
     rp += ro1; // ***** CHECK FOR ATTENTION INTERRUPTS *****
    }  // next function minor cell
    lp += lo; rp += ro2; zp += zo1; 
   } // for each function major cell

   // With pcount2 or pcount1 zero, nothing is read and the positions are stored back unchanged.
   lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;  // Update fcs
  }


  /// <summary>
  /// Non-reducing tolerant less-than of a numeric left against a boolean right, one result per
  /// minor cell, with all three positions walking backward.
  /// </summary>
  internal static void ScexFn867(ScexState state)
  {
   var a = state.Apl;
   var QCT = a.QuadCT;
   var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
   int lp = lfcs.px;            int rp = rfcs.px;                   int zp = zfcs.px;
   int ro = rfcs.inc2;                                              int zo = zfcs.inc2;
   int lo = lfcs.inc3;                                              int ro1 = rfcs.inc3;
   var ld = lfcs.d;              var rb = rfcs.b;         var zb = zfcs.b;
   double lrp, rrp;
   bool b1;
   int d;
   int x;
   ref bool ipfnR = ref state.ipfnR;
   // Parameterize.
   for (x = state.pcount2; x > 0; x--)  // for each major cell...
   {
    for (d = state.pcount1; d > 0; d--)  // for each minor cell...
    {
     // Left, right and result each step back by one per cell. The inc2 and inc3 steps added
     // afterwards are applied on top of that backward walk.
     lrp = ld[lp]; lp--;
     // Booleans are widened to double so the same tolerant compare serves every right type.
     rrp = Prim.ToDouble(rb[rp--]);
     ipfnR = true;
     // Less-than is a negative qctcomp sign.
     b1 = Num.qctcomp(lrp, rrp, QCT) < 0;
     // zp-- runs after the store, so the first result lands at the entry position.
     zb[zp--] = b1;  if (a.DATTN()) return; 
     rp += ro; // ***** CHECK FOR ATTENTION INTERRUPTS *****
    }  // next function minor cell
    lp += lo; rp += ro1; zp += zo;
   } // for each function major cell

   lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;  // Update fcs
  }


  /// <summary>
  /// OR over each cell of tolerant less-than, numeric left against boolean right, with right and
  /// result walking backward.
  /// </summary>
  internal static void ScexFn868(ScexState state)
  {
   var a = state.Apl;
   var QCT = a.QuadCT;
   var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
   int lp = lfcs.px;            int rp = rfcs.px;                   int zp = zfcs.px;
   int ro = rfcs.inc2;                                              int zo = zfcs.inc2;
   int lo = lfcs.inc3;                                              int ro1 = rfcs.inc3;
   var ld = lfcs.d;              var rb = rfcs.b;         var zb = zfcs.b;

   bool z2;
   double rrp;    bool z3;  bool b;  bool y;
   double lrp;

   int cd, d;
   int x;
   ref bool ipfnR = ref state.ipfnR;
   // Parameterize.
   for (x = state.pcount2; x > 0; x--)  // for each major cell...
   {
    for (d = state.pcount1; d > 0; d--)  // for each minor cell...
    {
     // Only rp moves back through the cell. lp stays fixed until the major step lo.
     lrp = ld[lp];
     rrp = Prim.ToDouble(rb[rp]);
     rp--;
     ipfnR = true;
     y = Num.qctcomp(lrp, rrp, QCT) < 0;
     cd = state.pcount0;
     // Get next cell.
     Cont0: // ***** CONTINUATION POINT *****
     b = y;  // accumulate last results
     lrp = ld[lp];
     rrp = Prim.ToDouble(rb[rp]);
     rp--;
     ipfnR = true;
     y = Num.qctcomp(lrp, rrp, QCT) < 0;
     z3 = y;
     z2 = b;
     ipfnR = false;
     y = z3 | z2;
     // This has the same do-while shape as the not-equal loop: at least two right elements per
     // cell, or pcount0 + 1 when pcount0 is 1 or more.
     if (--cd > 0) goto Cont0; // ***** END OF CONTINUATION POINT *****
     // As above, the stored result survives an interrupt, and the positions are not written back.
     zb[zp] = y; zp--; if (a.DATTN()) return; 
     rp += ro; // ***** CHECK FOR ATTENTION INTERRUPTS *****
    }  // next function minor cell
    lp += lo; rp += ro1; zp += zo;
   } // for each function major cell

   lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;  // Update fcs
  }



  /// <summary>
  /// Non-reducing less-than. The left walks backward by one per cell, while right and result step
  /// forward by ro and zo.
  /// </summary>
  internal static void ScexFn869(ScexState state)
  {
   var a = state.Apl;
   var QCT = a.QuadCT;
   var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
   int lp = lfcs.px;            int rp = rfcs.px;                   int zp = zfcs.px;
   int ro = rfcs.inc1 + 1;                                          int zo = zfcs.inc1 + 1;
   int ro1 = rfcs.inc2;                                             int zo1 = zfcs.inc2;
   int lo = lfcs.inc3;                                              int ro2 = rfcs.inc3;
   var ld = lfcs.d;             var rb = rfcs.b;        var zb = zfcs.b;

   double lrp, rrp;
   bool b1;
   int d;
   int x;
   ref bool ipfnR = ref state.ipfnR;
   // Parameterize.
   for (x = state.pcount2; x > 0; x--)  // for each major cell...
   {
    for (d = state.pcount1; d > 0; d--)  // for each minor cell...
    {
     lrp = ld[lp]; lp--;
     rrp = Prim.ToDouble(rb[rp]);
     // ro is applied before ro1, so the right position moves by ro + ro1 per cell.
     rp += ro;
     ipfnR = true;
     b1 = Num.qctcomp(lrp, rrp, QCT) < 0;
     zb[zp] = b1;  zp += zo; if (a.DATTN()) return; 
     rp += ro1;  // ***** CHECK FOR ATTENTION INTERRUPTS *****
    }  // next function minor cell
    lp += lo; rp += ro2; zp += zo1;
   } // for each function major cell

   lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;  // Update fcs
  }


  /// <summary>
  /// OR over each cell of tolerant less-than, with the boolean right read forward by ro and lp held
  /// for the whole cell.
  /// </summary>
  internal static void ScexFn870(ScexState state)
  {
   var a = state.Apl;
   var QCT = a.QuadCT;
   var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
   int lp = lfcs.px;            int rp = rfcs.px;                   int zp = zfcs.px;
   int ro = rfcs.inc1 + 1;                                          int zo = zfcs.inc1 + 1;
   int ro1 = rfcs.inc2;                                             int zo1 = zfcs.inc2;
   int lo = lfcs.inc3;                                              int ro2 = rfcs.inc3;
   var ld = lfcs.d;             var rb = rfcs.b;        var zb = zfcs.b;

   double lrp;    double rrp;
   bool y;
   bool b; bool z2; bool z3;

   int cd, d;
   int x;
   ref bool ipfnR = ref state.ipfnR;
   // Parameterize.
   for (x = state.pcount2; x > 0; x--)  // for each major cell...
   {
    for (d = state.pcount1; d > 0; d--)  // for each minor cell...
    {
     lrp = ld[lp];    rrp = Prim.ToDouble(rb[rp]);    rp += ro;    ipfnR = true;
     y = Num.qctcomp(lrp, rrp, QCT) < 0;
     cd = state.pcount0;
     // Get next cell.
     Cont0: // ***** CONTINUATION POINT *****
     b = y;  // accumulate last results
     lrp = ld[lp];    rrp = Prim.ToDouble(rb[rp]);    rp += ro;    ipfnR = true;
     // The new comparison goes straight into z3. y only carries the running OR from here on.
     z3 = Num.qctcomp(lrp, rrp, QCT) < 0;
     z2 = b;
     ipfnR = false;
     y = z3 | z2;
     if (--cd > 0) goto Cont0; // ***** END OF CONTINUATION POINT *****
     zb[zp] = y;  zp += zo;  if (a.DATTN()) return; 
     rp += ro1; // ***** CHECK FOR ATTENTION INTERRUPTS *****
    }  // next function minor cell
    lp += lo; rp += ro2; zp += zo1; 
   } // for each function major cell

   lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;  // Update fcs
  }


  /// <summary>
  /// Backward non-reducing less-than, with an integer right converted to double.
  /// </summary>
  internal static void ScexFn871(ScexState state)
  {
   var a = state.Apl;
   var QCT = a.QuadCT;
   var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
   int lp = lfcs.px;            int rp = rfcs.px;                   int zp = zfcs.px;
   int ro = rfcs.inc2;                                              int zo = zfcs.inc2;
   int lo = lfcs.inc3;                                              int ro1 = rfcs.inc3;
   var ld = lfcs.d;              var ri = rfcs.i;         var zb = zfcs.b;
   double lrp, rrp;
   bool b1;
   int d;
   int x;
   ref bool ipfnR = ref state.ipfnR;
   // Parameterize.
   for (x = state.pcount2; x > 0; x--)  // for each major cell...
   {
    for (d = state.pcount1; d > 0; d--)  // for each minor cell...
    {
     lrp = ld[lp]; lp--;  rrp = Prim.ToDouble(ri[rp--]);  ipfnR = true;
     b1 = Num.qctcomp(lrp, rrp, QCT) < 0;
     zb[zp--] = b1;  if (a.DATTN()) return; 
     rp += ro; // ***** CHECK FOR ATTENTION INTERRUPTS *****
    }  // next function minor cell
    lp += lo; rp += ro1; zp += zo;
   } // for each function major cell

   lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;  // Update fcs
  }


  /// <summary>
  /// Backward OR-reduced less-than with an integer right. lp is held for the whole cell.
  /// </summary>
  internal static void ScexFn872(ScexState state)
  {
   var a = state.Apl;
   var QCT = a.QuadCT;
   var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
   int lp = lfcs.px;            int rp = rfcs.px;                   int zp = zfcs.px;
   int ro = rfcs.inc2;                                              int zo = zfcs.inc2;
   int lo = lfcs.inc3;                                              int ro1 = rfcs.inc3;
   var ld = lfcs.d;              var ri = rfcs.i;         var zb = zfcs.b;

   double lrp;
   double rrp;
   bool y;
   bool b;
   bool z2;
   bool z3;

   int cd, d;
   int x;
   ref bool ipfnR = ref state.ipfnR;
   // Parameterize.
   for (x = state.pcount2; x > 0; x--)  // for each major cell...
   {
    for (d = state.pcount1; d > 0; d--)  // for each minor cell...
    {
     lrp = ld[lp];    rrp = Prim.ToDouble(ri[rp]);    rp--;
     ipfnR = true;
     y = Num.qctcomp(lrp, rrp, QCT) < 0;
     cd = state.pcount0;
     // Get next cell.
     Cont0: // ***** CONTINUATION POINT *****
     b = y;  // accumulate last results
     lrp = ld[lp];  rrp = Prim.ToDouble(ri[rp]); rp--;
     ipfnR = true;
     z3 = Num.qctcomp(lrp, rrp, QCT) < 0;
     z2 = b;
     ipfnR = false;
     y = z3 | z2;
     if (--cd > 0) goto Cont0; // ***** END OF CONTINUATION POINT *****
     zb[zp] = y;  zp--;  if (a.DATTN()) return; 
     rp += ro; // ***** CHECK FOR ATTENTION INTERRUPTS *****
    }  // next function minor cell
    lp += lo; rp += ro1; zp += zo;
   } // for each function major cell

   lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;  // Update fcs
  }


  /// <summary>
  /// Forward less-than with an integer right, while the left still moves back by one per cell.
  /// </summary>
  internal static void ScexFn873(ScexState state)
  {
   var a = state.Apl;
   var QCT = a.QuadCT;
   var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
   int lp = lfcs.px;            int rp = rfcs.px;                   int zp = zfcs.px;
   int ro = rfcs.inc1 + 1;                                          int zo = zfcs.inc1 + 1;
   int ro1 = rfcs.inc2;                                             int zo1 = zfcs.inc2;
   int lo = lfcs.inc3;                                              int ro2 = rfcs.inc3;
   var ld = lfcs.d;              var ri = rfcs.i;         var zb = zfcs.b;
   double lrp, rrp;
   bool b1;
   int d;
   int x;
   ref bool ipfnR = ref state.ipfnR;
   // Parameterize.
   for (x = state.pcount2; x > 0; x--)  // for each major cell...
   {
    for (d = state.pcount1; d > 0; d--)  // for each minor cell...
    {
     lrp = ld[lp]; lp--; rrp = Prim.ToDouble(ri[rp]);
     rp += ro;
     ipfnR = true;
     b1 = Num.qctcomp(lrp, rrp, QCT) < 0;
     zb[zp] = b1;  zp += zo;  if (a.DATTN()) return;
     rp += ro1;  // ***** CHECK FOR ATTENTION INTERRUPTS *****
    }  // next function minor cell
    lp += lo; rp += ro2; zp += zo1;
   } // for each function major cell

   lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;  // Update fcs
  }


  /// <summary>
  /// Forward OR-reduced less-than with an integer right. Each cell reads at least two right
  /// elements.
  /// </summary>
  internal static void ScexFn874(ScexState state)
  {
   var a = state.Apl;
   var QCT = a.QuadCT;
   var lfcs = state.lfcs;   var rfcs = state.rfcs;   var zfcs = state.zfcs;
   int lp = lfcs.px;           int rp = rfcs.px;                   int zp = zfcs.px;
   int ro = rfcs.inc1 + 1;                                             int zo = zfcs.inc1 + 1;
   int ro1 = rfcs.inc2;                                               int zo1 = zfcs.inc2;
   int lo = lfcs.inc3;                                                 int ro2 = rfcs.inc3;
   var ld = lfcs.d;           var ri = rfcs.i;          var zb = zfcs.b;


   double lrp;   double rrp;
   bool y;  bool b;  bool z2;  bool z3;

   int cd, d;
   int x;
   ref bool ipfnR = ref state.ipfnR;
   // Parameterize.
   for (x = state.pcount2; x > 0; x--)  // for each major cell...
   {
    for (d = state.pcount1; d > 0; d--)  // for each minor cell...
    {
     lrp = ld[lp];     rrp = Prim.ToDouble(ri[rp]);     rp += ro;     ipfnR = true;
     y = Num.qctcomp(lrp, rrp, QCT) < 0;
     cd = state.pcount0;
     // Get next cell.
     Cont0: // ***** CONTINUATION POINT *****
     b = y;  // accumulate last results
     lrp = ld[lp];     rrp = Prim.ToDouble(ri[rp]);     rp += ro;     ipfnR = true;
     z3 = Num.qctcomp(lrp, rrp, QCT) < 0;
     z2 = b;
     ipfnR = false;
     y = z3 | z2;
     if (--cd > 0) goto Cont0; // ***** END OF CONTINUATION POINT *****
     zb[zp] = y;  zp += zo;  if (a.DATTN()) return;
     rp += ro1; // ***** CHECK FOR ATTENTION INTERRUPTS *****
    }  // next function minor cell
    lp += lo; rp += ro2; zp += zo1;
   } // for each function major cell

   lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;  // Update fcs
  }


  /// <summary>
  /// Backward non-reducing less-than with both arguments numeric, so no conversion is needed.
  /// </summary>
  internal static void ScexFn875(ScexState state)
  {
   var a = state.Apl;
   var QCT = a.QuadCT;
   var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
   int lp = lfcs.px;            int rp = rfcs.px;                   int zp = zfcs.px;
   int ro = rfcs.inc2;                                              int zo = zfcs.inc2;
   int lo = lfcs.inc3;                                              int ro1 = rfcs.inc3;
   var ld = lfcs.d;              var rd = rfcs.d;         var zb = zfcs.b;
   double lrp, rrp;
   bool b1;
   int d;
   int x;
   ref bool ipfnR = ref state.ipfnR;
   // Parameterize.
   for (x = state.pcount2; x > 0; x--)  // for each major cell...
   {
    for (d = state.pcount1; d > 0; d--)  // for each minor cell...
    {
     lrp = ld[lp]; lp--; rrp = rd[rp--];  ipfnR = true;
     b1 = Num.qctcomp(lrp, rrp, QCT) < 0;
     zb[zp--] = b1;  if (a.DATTN()) return; 
     rp += ro; // ***** CHECK FOR ATTENTION INTERRUPTS *****
    }  // next function minor cell
    lp += lo; rp += ro1; zp += zo;
   } // for each function major cell

   lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;  // Update fcs
  }


  /// <summary>
  /// Backward OR-reduced less-than with a numeric right. lp is held for the whole cell.
  /// </summary>
  internal static void ScexFn876(ScexState state)
  {
   var a = state.Apl;
   var QCT = a.QuadCT;
   var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
   int lp = lfcs.px;            int rp = rfcs.px;                   int zp = zfcs.px;
   int ro = rfcs.inc2;                                              int zo = zfcs.inc2;
   int lo = lfcs.inc3;                                              int ro1 = rfcs.inc3;
   var ld = lfcs.d;              var rd = rfcs.d;         var zb = zfcs.b;

   double lrp;
   double rrp; 
   bool y;  bool b;  bool z2;   bool z3;

   int cd, d;
   int x;
   ref bool ipfnR = ref state.ipfnR;
   // Parameterize.
   for (x = state.pcount2; x > 0; x--)  // for each major cell...
   {
    for (d = state.pcount1; d > 0; d--)  // for each minor cell...
    {
     lrp = ld[lp];
     rrp = rd[rp];
     rp--;
     ipfnR = true;
     y = Num.qctcomp(lrp, rrp, QCT) < 0;
     cd = state.pcount0;
     // Get next cell.
     Cont0: // ***** CONTINUATION POINT *****
     b = y;  // accumulate last results
     lrp = ld[lp];
     rrp = rd[rp];
     rp--;
     ipfnR = true;
     z3 = Num.qctcomp(lrp, rrp, QCT) < 0;
     z2 = b;
     ipfnR = false;
     y = z3 | z2;
     if (--cd > 0) goto Cont0; // ***** END OF CONTINUATION POINT *****
     zb[zp] = y;  zp--;  if (a.DATTN()) return; 
     rp += ro; // ***** CHECK FOR ATTENTION INTERRUPTS *****
    }  // next function minor cell
    lp += lo; rp += ro1; zp += zo;
   } // for each function major cell

   lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;  // Update fcs
  }


  /// <summary>
  /// Forward non-reducing less-than with a numeric right. The left moves back by one per cell, and
  /// the right by ro + ro1.
  /// </summary>
  internal static void ScexFn877(ScexState state)
  {
   var a = state.Apl;
   var QCT = a.QuadCT;
   var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
   int lp = lfcs.px;            int rp = rfcs.px;                   int zp = zfcs.px;
   int ro = rfcs.inc1 + 1;                                              int zo = zfcs.inc1 + 1;
   int ro1 = rfcs.inc2;                                               int zo1 = zfcs.inc2;
   int lo = lfcs.inc3;                                                 int ro2 = rfcs.inc3;
   var ld = lfcs.d;              var rd = rfcs.d;         var zb = zfcs.b;

   double lrp, rrp;
   bool b1;
   int d;
   int x;
   ref bool ipfnR = ref state.ipfnR;
   // Parameterize.
   for (x = state.pcount2; x > 0; x--)  // for each major cell...
   {
    for (d = state.pcount1; d > 0; d--)  // for each minor cell...
    {
     lrp = ld[lp]; lp--; rrp = rd[rp];
     rp += ro;
     ipfnR = true;
     b1 = Num.qctcomp(lrp, rrp, QCT) < 0;
     zb[zp] = b1;  zp += zo;  if (a.DATTN()) return;
     rp += ro1;  // ***** CHECK FOR ATTENTION INTERRUPTS *****
    }  // next function minor cell
    lp += lo; rp += ro2; zp += zo1;
   } // for each function major cell

   lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;  // Update fcs
  }


  /// <summary>
  /// Forward OR-reduced less-than with a numeric right.
  /// </summary>
  internal static void ScexFn878(ScexState state)
  {
   var a = state.Apl;
   var QCT = a.QuadCT;
   var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
   int lp = lfcs.px;            int rp = rfcs.px;                   int zp = zfcs.px;
   int ro = rfcs.inc1 + 1;                                          int zo = zfcs.inc1 + 1;
   int ro1 = rfcs.inc2;                                             int zo1 = zfcs.inc2;
   int lo = lfcs.inc3;                                              int ro2 = rfcs.inc3;
   var ld = lfcs.d;              var rd = rfcs.d;         var zb = zfcs.b;
   double lrp;
   double rrp;

   bool y;
   bool b;   bool z2;  bool z3;

   int cd, d;
   int x;
   ref bool ipfnR = ref state.ipfnR;
   // Parameterize.
   for (x = state.pcount2; x > 0; x--)  // for each major cell...
   {
    for (d = state.pcount1; d > 0; d--)  // for each minor cell...
    {
     lrp = ld[lp];    rrp = rd[rp];    rp += ro;
     ipfnR = true;
     y = Num.qctcomp(lrp, rrp, QCT) < 0;
     cd = state.pcount0;
     // Get next cell.
     Cont0:  // ***** CONTINUATION POINT *****
     b = y;  // accumulate last results
     lrp = ld[lp]; rrp = rd[rp]; rp += ro;
     ipfnR = true;
     z3 = Num.qctcomp(lrp, rrp, QCT) < 0;
     z2 = b;
     ipfnR = false;
     y = z3 | z2;
     if (--cd > 0) goto Cont0; // ***** END OF CONTINUATION POINT *****
     zb[zp] = y;  zp += zo;  if (a.DATTN()) return;
     rp += ro1; // ***** CHECK FOR ATTENTION INTERRUPTS *****
    }  // next function minor cell
    lp += lo; rp += ro2; zp += zo1;
   } // for each function major cell

   lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;  // Update fcs
  }


  /// <summary>
  /// Backward non-reducing greater-than with a boolean right.
  /// </summary>
  internal static void ScexFn879(ScexState state)
  {
   var a = state.Apl;
   var QCT = a.QuadCT;
   var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
   int lp = lfcs.px;            int rp = rfcs.px;                   int zp = zfcs.px;
   int ro = rfcs.inc2;                                              int zo = zfcs.inc2;
   int lo = lfcs.inc3;                                              int ro1 = rfcs.inc3;
   var ld = lfcs.d;              var rb = rfcs.b;         var zb = zfcs.b;
   double lrp, rrp;
   bool b1;
   int d;
   int x;
   ref bool ipfnR = ref state.ipfnR;
   // Parameterize.
   for (x = state.pcount2; x > 0; x--)  // for each major cell...
   {
    for (d = state.pcount1; d > 0; d--)  // for each minor cell...
    {
     lrp = ld[lp]; lp--;
     rrp = Prim.ToDouble(rb[rp--]);
     ipfnR = true;
     // Greater-than is a positive qctcomp sign. Tolerantly equal values give false here, as they
     // do for less-than.
     b1 = Num.qctcomp(lrp, rrp, QCT) > 0;
     zb[zp--] = b1;  if (a.DATTN()) return; 
     rp += ro; // ***** CHECK FOR ATTENTION INTERRUPTS *****
    }  // next function minor cell
    lp += lo; rp += ro1; zp += zo;
   } // for each function major cell

   lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;  // Update fcs
  }


  /// <summary>
  /// Backward OR-reduced greater-than with a boolean right.
  /// </summary>
  internal static void ScexFn880(ScexState state)
  {
   var a = state.Apl;
   var QCT = a.QuadCT;
   var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
   int lp = lfcs.px;            int rp = rfcs.px;                   int zp = zfcs.px;
   int ro = rfcs.inc2;                                              int zo = zfcs.inc2;
   int lo = lfcs.inc3;                                              int ro1 = rfcs.inc3;
   var ld = lfcs.d;              var rb = rfcs.b;         var zb = zfcs.b;

   double lrp;
   double rrp;
   bool y;
   bool b; 
   bool z2;
   bool z3;

   int cd, d;
   int x;
   ref bool ipfnR = ref state.ipfnR;
   // Parameterize.
   for (x = state.pcount2; x > 0; x--)  // for each major cell...
   {
    for (d = state.pcount1; d > 0; d--)  // for each minor cell...
    {
     lrp = ld[lp];
     rrp = Prim.ToDouble(rb[rp]);
     rp--;
     ipfnR = true;
     y = Num.qctcomp(lrp, rrp, QCT) > 0;
     cd = state.pcount0;
     // Get next cell.
     Cont0: // ***** CONTINUATION POINT *****
     b = y;  // accumulate last results
     lrp = ld[lp];
     rrp = Prim.ToDouble(rb[rp]);
     rp--;
     ipfnR = true;
     z3 = Num.qctcomp(lrp, rrp, QCT) > 0;
     z2 = b;
     ipfnR = false;
     y = z3 | z2;
     if (--cd > 0) goto Cont0; // ***** END OF CONTINUATION POINT *****
     zb[zp] = y; zp--; if (a.DATTN()) return; 
     rp += ro; // ***** CHECK FOR ATTENTION INTERRUPTS *****
    }  // next function minor cell
    lp += lo; rp += ro1; zp += zo;
   } // for each function major cell

   lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;  // Update fcs
  }



  /// <summary>
  /// Forward non-reducing greater-than with a boolean right, while the left steps back by one per
  /// cell.
  /// </summary>
  internal static void ScexFn881(ScexState state)
  {
   var a = state.Apl;
   var QCT = a.QuadCT;
   var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
   int lp = lfcs.px;            int rp = rfcs.px;                   int zp = zfcs.px;
   int ro = rfcs.inc1 + 1;                                          int zo = zfcs.inc1 + 1;
   int ro1 = rfcs.inc2;                                             int zo1 = zfcs.inc2;
   int lo = lfcs.inc3;                                              int ro2 = rfcs.inc3;
   var ld = lfcs.d;              var rb = rfcs.b;         var zb = zfcs.b;

   double lrp, rrp;
   bool b1;
   int d;
   int x;
   ref bool ipfnR = ref state.ipfnR;
   // Parameterize.
   for (x = state.pcount2; x > 0; x--)  // for each major cell...
   {
    for (d = state.pcount1; d > 0; d--)  // for each minor cell...
    {
     lrp = ld[lp]; lp--; rrp = Prim.ToDouble(rb[rp]);
     rp += ro;
     ipfnR = true;
     b1 = Num.qctcomp(lrp, rrp, QCT) > 0;
     zb[zp] = b1;  zp += zo; if (a.DATTN()) return;
     rp += ro1;  // ***** CHECK FOR ATTENTION INTERRUPTS *****
    }  // next function minor cell
    lp += lo; rp += ro2; zp += zo1;
   } // for each function major cell

   lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;  // Update fcs
  }


  /// <summary>
  /// Forward OR-reduced greater-than with a boolean right. Only the declaration order differs: lp,
  /// rp and zp still start from their fcs positions.
  /// </summary>
  internal static void ScexFn882(ScexState state)
  {
   var a = state.Apl;
   var QCT = a.QuadCT;
   var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
   int zp = zfcs.px;
   int ro = rfcs.inc1 + 1;                                          int zo = zfcs.inc1 + 1;
   int ro1 = rfcs.inc2;                                             int zo1 = zfcs.inc2;
   int lo = lfcs.inc3;           int rp = rfcs.px;          int lp = lfcs.px;
   int ro2 = rfcs.inc3;
   var ld = lfcs.d;              var rb = rfcs.b;         var zb = zfcs.b;

   double lrp;
   double rrp;  
   bool y;  bool b;
   bool z2;
   bool z3;

   int cd, d;
   int x;
   ref bool ipfnR = ref state.ipfnR;
   // Parameterize.
   for (x = state.pcount2; x > 0; x--)  // for each major cell...
   {
    for (d = state.pcount1; d > 0; d--)  // for each minor cell...
    {
     lrp = ld[lp];    rrp = Prim.ToDouble(rb[rp]);    rp += ro;    ipfnR = true;
     y = Num.qctcomp(lrp, rrp, QCT) > 0;
     cd = state.pcount0;
     // Get next cell.
     Cont0: // ***** CONTINUATION POINT *****
     b = y;  // accumulate last results
     lrp = ld[lp]; rrp = Prim.ToDouble(rb[rp]); rp += ro; ipfnR = true;
     z3 = Num.qctcomp(lrp, rrp, QCT) > 0;
     z2 = b;
     ipfnR = false;
     y = z3 | z2;
     if (--cd > 0) goto Cont0; // ***** END OF CONTINUATION POINT *****
     zb[zp] = y;  zp += zo;  if (a.DATTN()) return;
     rp += ro1; // ***** CHECK FOR ATTENTION INTERRUPTS *****
    }  // next function minor cell
    lp += lo; rp += ro2; zp += zo1;
   } // for each function major cell

   lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;  // Update fcs
  }


  /// <summary>
  /// Backward non-reducing greater-than with an integer right converted to double.
  /// </summary>
  internal static void ScexFn883(ScexState state)
  {
   var a = state.Apl;
   var QCT = a.QuadCT;
   var lfcs = state.lfcs; var rfcs = state.rfcs; var zfcs = state.zfcs;
   int lp = lfcs.px;            int rp = rfcs.px;                   int zp = zfcs.px;
   int ro = rfcs.inc2;                                              int zo = zfcs.inc2;
   int lo = lfcs.inc3;                                              int ro1 = rfcs.inc3;
   var ld = lfcs.d;              var ri = rfcs.i;         var zb = zfcs.b;

   double lrp, rrp;
   bool b1;
   int d;
   int x;
   ref bool ipfnR = ref state.ipfnR;
   // Parameterize.
   for (x = state.pcount2; x > 0; x--)  // for each major cell...
   {
    for (d = state.pcount1; d > 0; d--)  // for each minor cell...
    {
     lrp = ld[lp]; lp--;
     rrp = Prim.ToDouble(ri[rp--]);
     ipfnR = true;
     b1 = Num.qctcomp(lrp, rrp, QCT) > 0;
     // As in the other backward loops, the result is stored before the attention check, and zp
     // moves only after the store.
     zb[zp--] = b1;  if (a.DATTN()) return; 
     rp += ro; // ***** CHECK FOR ATTENTION INTERRUPTS *****
    }  // next function minor cell
    lp += lo; rp += ro1; zp += zo;
   } // for each function major cell

   lfcs.px = lp; rfcs.px = rp; zfcs.px = zp;  // Update fcs
  }
 } // Class ScexFns
} //Namespace BrideTo.Scex
