/*
 * Right-to-left reductions that collapse a run of operand elements into one value. Each method
 * handles one primitive for one pair of element types: boolean, int or double in, and boolean, int
 * or double out. Every method copies the read cursor of state.lfcs and the write cursor of
 * state.zfcs into locals. It then reads elements downward from the read cursor, combining each new
 * left element with the running right-hand value, appends the one result at the write cursor, and
 * only then stores both cursors back. Each primitive comes as a pair: one method consumes exactly
 * two elements, and the looping method consumes state.pcount0 + 1 elements when pcount0 is at
 * least 1. Methods that need comparison tolerance read QuadCT from state.Apl once, before the
 * loop.
 */
#pragma warning disable IDE0005
using static BrideTo.Core.Apl;
using static BrideTo.Core.Prim;
using static BrideTo.Data.Num;
using BrideTo.Core;
using BrideTo.Core.Fs;
using BrideTo.Core.Scex;
using BrideTo.Data;
using BrideTo.Extensions;
using BrideTo.Files;
using RDotNet;
using System.Data.Common;
using System.Data.Odbc;
using System.IO.Compression;
using System.Linq.Expressions;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

namespace BrideTo.Scex;

public partial class ScexFns {
/// <summary>
/// Works over int elements and gives a double result. The rightmost element seeds the accumulator.
/// Each element to its left goes through Num.CheckInt and becomes the left argument of CIRCLEiddA,
/// with the accumulator on the right. With pcount0 = 2 over elements a b c, the result is
/// CIRCLEiddA(a, CIRCLEiddA(b, c)), with those checks applied.
/// </summary>
internal static void ScexFn1994(ScexState state) {
  Apl apl = state.Apl;
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  int[] la = lfcs.i;
  double[] za = zfcs.d;

  int pcount = state.pcount0;
  double fplr, fplrn;
  fplr = la[lpx--];
  // A do-while runs its body before testing, so with pcount0 at 0 or below it still reads a second
  // element. The buffer must hold at least two elements at and below the read cursor.
  do {
                  // The previous result becomes the right operand, so the result nests to the
                  // right, as an APL reduction does.
                  fplrn = fplr;
    fplr = la[lpx--];
    fplr = CIRCLEiddA(Num.CheckInt(fplr), fplrn, apl);
  } while (--pcount > 0);

  za[zpx++] = fplr;
  // The cursors are stored back only here, so if a callee throws, lfcs.px and zfcs.px keep their
  // values from entry.
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Two-element form over doubles. It takes la[px] as the right operand and la[px-1] as the left,
/// writes one double, moves the read cursor down by two and moves the write cursor up by one.
/// </summary>
internal static void ScexFn1995(ScexState state) {
  Apl apl = state.Apl;
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  double[] la = lfcs.d, za = zfcs.d;

  double fplr = la[lpx--];
  double fplrn = fplr;
  fplr = la[lpx--];
  fplr = CIRCLEiddA(Num.CheckInt(fplr), fplrn, apl);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping form of the double circle reduction. Num.CheckInt here receives a double element rather
/// than one already read from an int array.
/// </summary>
internal static void ScexFn1996(ScexState state) {
  Apl apl = state.Apl;
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  double[] la = lfcs.d, za = zfcs.d;

  int pcount = state.pcount0;
  double fplr, fplrn;
  fplr = la[lpx--];
  do {
                  fplrn = fplr;
    fplr = la[lpx--];
    fplr = CIRCLEiddA(Num.CheckInt(fplr), fplrn, apl);
  } while (--pcount > 0);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
internal static void ScexFn1997(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  BoolArray la = lfcs.b;
  double[] za = zfcs.d;

  double fplr = ToDouble(la[lpx--]);
  double fplrn = fplr;
  fplr = ToDouble(la[lpx--]);
  fplr = LOGddd(fplr, fplrn);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping boolean form of the LOGddd reduction. Every intermediate result stays a double, so only
/// the elements read from la are limited to 0 or 1.
/// </summary>
internal static void ScexFn1998(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  BoolArray la = lfcs.b;
  double[] za = zfcs.d;

  int pcount = state.pcount0;
  double fplr, fplrn;
  fplr = ToDouble(la[lpx--]);
  do {
                  fplrn = fplr;
    fplr = ToDouble(la[lpx--]);
    fplr = LOGddd(fplr, fplrn);
  } while (--pcount > 0);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
internal static void ScexFn1999(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  int[] la = lfcs.i;
  double[] za = zfcs.d;

  // The explicit cast and the implicit int-to-double conversion on the next read yield the same
  // value; every int is exact in a double.
  double fplr = (double)la[lpx--];
  double fplrn = fplr;
  fplr = la[lpx--];
  fplr = LOGddd(fplr, fplrn);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping int form. The ints become doubles on assignment to fplr, so LOGddd always works in
/// doubles here.
/// </summary>
internal static void ScexFn2000(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  int[] la = lfcs.i;
  double[] za = zfcs.d;

  int pcount = state.pcount0;
  double fplr, fplrn;
  fplr = la[lpx--];
  do {
                  fplrn = fplr;
    fplr = la[lpx--];
    fplr = LOGddd(fplr, fplrn);
  } while (--pcount > 0);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Two-element double form of LOGddd, with the lower-index element as the left argument.
/// </summary>
internal static void ScexFn2001(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  double[] la = lfcs.d, za = zfcs.d;

  double fplr = la[lpx--];
  double fplrn = fplr;
  fplr = la[lpx--];
  fplr = LOGddd(fplr, fplrn);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping double form of LOGddd, with each element to the left applied to the accumulated result.
/// </summary>
internal static void ScexFn2002(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  double[] la = lfcs.d, za = zfcs.d;

  int pcount = state.pcount0;
  double fplr, fplrn;
  fplr = la[lpx--];
  do {
                  fplrn = fplr;
    fplr = la[lpx--];
    fplr = LOGddd(fplr, fplrn);
  } while (--pcount > 0);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// For a boolean pair, the result is true only when the left element is false and the right element
/// is true.
/// </summary>
internal static void ScexFn2003(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  BoolArray la = lfcs.b, za = zfcs.b;

  bool fplr = la[lpx--];
  bool fplrn = fplr;
  fplr = la[lpx--];
  fplr = !fplr & fplrn;

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping form of the same rule. For elements 1 0 1, the accumulator starts at 1, then !0 &amp; 1
/// gives 1, then !1 &amp; 1 gives 0, so false is written.
/// </summary>
internal static void ScexFn2004(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  BoolArray la = lfcs.b, za = zfcs.b;

  int pcount = state.pcount0;
  bool fplr, fplrn;
  fplr = la[lpx--];
  do {
                  fplrn = fplr;
    fplr = la[lpx--];
    fplr = !fplr & fplrn;
  } while (--pcount > 0);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Integer pair passed to RESIDUEiii as (left, right), with the lower-index element on the left.
/// The result stays int.
/// </summary>
internal static void ScexFn2005(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  int[] la = lfcs.i, za = zfcs.i;

  int fplr = la[lpx--];
  int fplrn = fplr;
  fplr = la[lpx--];
  fplr = RESIDUEiii(fplr, fplrn);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping int form. Each left element is applied to the previous RESIDUEiii result.
/// </summary>
internal static void ScexFn2006(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  int[] la = lfcs.i, za = zfcs.i;

  int pcount = state.pcount0;
  int fplr, fplrn;
  fplr = la[lpx--];
  do {
                  fplrn = fplr;
    fplr = la[lpx--];
    fplr = RESIDUEiii(fplr, fplrn);
  } while (--pcount > 0);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Double form that passes the comparison tolerance qct, taken from apl.QuadCT, as the third
/// argument to RESIDUEdddT.
/// </summary>
internal static void ScexFn2007(ScexState state) {
  Apl apl = state.Apl;
  double qct = apl.QuadCT;
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  double[] la = lfcs.d, za = zfcs.d;

  double fplr = la[lpx--];
  double fplrn = fplr;
  fplr = la[lpx--];
  fplr = RESIDUEdddT(fplr, fplrn, qct);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// qct is read once before the loop, so every step of this reduction uses the same tolerance.
/// </summary>
internal static void ScexFn2008(ScexState state) {
  Apl apl = state.Apl;
  double qct = apl.QuadCT;
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  double[] la = lfcs.d, za = zfcs.d;

  int pcount = state.pcount0;
  double fplr, fplrn;
  fplr = la[lpx--];
  do {
                  fplrn = fplr;
    fplr = la[lpx--];
    fplr = RESIDUEdddT(fplr, fplrn, qct);
  } while (--pcount > 0);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Boolean AND of two elements.
/// </summary>
internal static void ScexFn2009(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  BoolArray la = lfcs.b, za = zfcs.b;

  bool fplr = la[lpx--];
  bool fplrn = fplr;
  fplr = la[lpx--];
  fplr = fplr & fplrn;

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping AND. The result is true only if every consumed element is true.
/// </summary>
internal static void ScexFn2010(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  BoolArray la = lfcs.b, za = zfcs.b;

  int pcount = state.pcount0;
  bool fplr, fplrn;
  fplr = la[lpx--];
  do {
                  fplrn = fplr;
    fplr = la[lpx--];
    fplr = fplr & fplrn;
  } while (--pcount > 0);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Smaller of two ints. When the two are equal, the comparison is false and the right value is
/// kept, which is the same number.
/// </summary>
internal static void ScexFn2011(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  int[] la = lfcs.i, za = zfcs.i;

  int fplr = la[lpx--];
  int fplrn = fplr;
  fplr = la[lpx--];
  fplr = ((fplr) < (fplrn) ? (fplr) : (fplrn));

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping int minimum over pcount0 + 1 elements. For 4 9 2, the accumulator starts at 2, then 9
/// &lt; 2 keeps 2, then 4 &lt; 2 keeps 2.
/// </summary>
internal static void ScexFn2012(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  int[] la = lfcs.i, za = zfcs.i;

  int pcount = state.pcount0;
  int fplr, fplrn;
  fplr = la[lpx--];
  do {
                  fplrn = fplr;
    fplr = la[lpx--];
    fplr = ((fplr) < (fplrn) ? (fplr) : (fplrn));
  } while (--pcount > 0);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Double minimum. If either value is NaN, the &lt; test is false and the right-hand (accumulated)
/// value is returned.
/// </summary>
internal static void ScexFn2013(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  double[] la = lfcs.d, za = zfcs.d;

  double fplr = la[lpx--];
  double fplrn = fplr;
  fplr = la[lpx--];
  fplr = ((fplr) < (fplrn) ? (fplr) : (fplrn));

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping double minimum with the same NaN rule, so a NaN on the left never replaces the
/// accumulator. A NaN that seeds the accumulator is replaced by the first left element.
/// </summary>
internal static void ScexFn2014(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  double[] la = lfcs.d, za = zfcs.d;

  int pcount = state.pcount0;
  double fplr, fplrn;
  fplr = la[lpx--];
  do {
                  fplrn = fplr;
    fplr = la[lpx--];
    fplr = ((fplr) < (fplrn) ? (fplr) : (fplrn));
  } while (--pcount > 0);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Boolean OR of two elements.
/// </summary>
internal static void ScexFn2015(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  BoolArray la = lfcs.b, za = zfcs.b;

  bool fplr = la[lpx--];
  bool fplrn = fplr;
  fplr = la[lpx--];
  fplr = fplr | fplrn;

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping OR. The result is true if any consumed element is true.
/// </summary>
internal static void ScexFn2016(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  BoolArray la = lfcs.b, za = zfcs.b;

  int pcount = state.pcount0;
  bool fplr, fplrn;
  fplr = la[lpx--];
  do {
                  fplrn = fplr;
    fplr = la[lpx--];
    fplr = fplr | fplrn;
  } while (--pcount > 0);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Larger of two ints. Ties keep the right value.
/// </summary>
internal static void ScexFn2017(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  int[] la = lfcs.i, za = zfcs.i;

  int fplr = la[lpx--];
  int fplrn = fplr;
  fplr = la[lpx--];
  fplr = ((fplr) > (fplrn) ? (fplr) : (fplrn));

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping int maximum, which keeps the accumulated value whenever the left element is not strictly
/// greater.
/// </summary>
internal static void ScexFn2018(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  int[] la = lfcs.i, za = zfcs.i;

  int pcount = state.pcount0;
  int fplr, fplrn;
  fplr = la[lpx--];
  do {
                  fplrn = fplr;
    fplr = la[lpx--];
    fplr = ((fplr) > (fplrn) ? (fplr) : (fplrn));
  } while (--pcount > 0);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Double maximum. A NaN on either side makes &gt; false, so the accumulated right value is
/// returned.
/// </summary>
internal static void ScexFn2019(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  double[] la = lfcs.d, za = zfcs.d;

  double fplr = la[lpx--];
  double fplrn = fplr;
  fplr = la[lpx--];
  fplr = ((fplr) > (fplrn) ? (fplr) : (fplrn));

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping double maximum, with the same handling of ties and NaN as the two-element form.
/// </summary>
internal static void ScexFn2020(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  double[] la = lfcs.d, za = zfcs.d;

  int pcount = state.pcount0;
  double fplr, fplrn;
  fplr = la[lpx--];
  do {
                  fplrn = fplr;
    fplr = la[lpx--];
    fplr = ((fplr) > (fplrn) ? (fplr) : (fplrn));
  } while (--pcount > 0);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// For a boolean pair, the result is false only when the left element is true and the right element
/// is false.
/// </summary>
internal static void ScexFn2021(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  BoolArray la = lfcs.b, za = zfcs.b;

  bool fplr = la[lpx--];
  bool fplrn = fplr;
  fplr = la[lpx--];
  fplr = !fplr | fplrn;

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping form. For elements 1 1 0, the accumulator starts at 0, then !1 | 0 gives 0, then !1 | 0
/// gives 0 again, so false is written.
/// </summary>
internal static void ScexFn2022(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  BoolArray la = lfcs.b, za = zfcs.b;

  int pcount = state.pcount0;
  bool fplr, fplrn;
  fplr = la[lpx--];
  do {
                  fplrn = fplr;
    fplr = la[lpx--];
    fplr = !fplr | fplrn;
  } while (--pcount > 0);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Double pair passed to SHRIEKdddA as (left, right) together with the Apl instance.
/// </summary>
internal static void ScexFn2031(ScexState state) {
  Apl apl = state.Apl;
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  double[] la = lfcs.d, za = zfcs.d;

  double fplr = la[lpx--];
  double fplrn = fplr;
  fplr = la[lpx--];
  fplr = SHRIEKdddA(fplr, fplrn, apl);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping form, in which each left element is applied to the previous SHRIEKdddA result.
/// </summary>
internal static void ScexFn2032(ScexState state) {
  Apl apl = state.Apl;
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  double[] la = lfcs.d, za = zfcs.d;

  int pcount = state.pcount0;
  double fplr, fplrn;
  fplr = la[lpx--];
  do {
                  fplrn = fplr;
    fplr = la[lpx--];
    fplr = SHRIEKdddA(fplr, fplrn, apl);
  } while (--pcount > 0);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Boolean equality of two elements.
/// </summary>
internal static void ScexFn2033(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  BoolArray la = lfcs.b, za = zfcs.b;

  bool fplr = la[lpx--];
  bool fplrn = fplr;
  fplr = la[lpx--];
  fplr = fplr == fplrn;

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping boolean equality. For elements 1 0 0, the accumulator starts at 0, then 0 == 0 gives
/// true, then 1 == true gives true.
/// </summary>
internal static void ScexFn2034(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  BoolArray la = lfcs.b, za = zfcs.b;

  int pcount = state.pcount0;
  bool fplr, fplrn;
  fplr = la[lpx--];
  do {
                  fplrn = fplr;
    fplr = la[lpx--];
    fplr = fplr == fplrn;
  } while (--pcount > 0);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Compares two ints exactly and writes a boolean, so the input and output buffers hold different
/// types.
/// </summary>
internal static void ScexFn2035(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  int[] la = lfcs.i;
  BoolArray za = zfcs.b;

  int fplr = la[lpx--];
  int fplrn = fplr;
  fplr = la[lpx--];
  bool bfpl = (fplr == fplrn);

  za[zpx++] = bfpl;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping equality over ints. After the first step, the accumulator is 0 or 1, so each later
/// element is compared against the previous result, not against its neighbour.
/// </summary>
internal static void ScexFn2036(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  int[] la = lfcs.i;
  BoolArray za = zfcs.b;

  int pcount = state.pcount0;
  int fplr, fplrn;
  bool bfpl;
  int ifpl;
  fplr = la[lpx--];
  // ifpl starts as the raw rightmost int, so the first comparison uses a real element.
  ifpl = fplr;
  do {
                  fplrn = ifpl;
    fplr = la[lpx--];
    bfpl = (fplr == fplrn);
    // Turning the boolean back into 0 or 1 feeds the next comparison. For 3 3 1, 3 == 1 gives 0,
    // then 3 == 0 gives false.
    ifpl = ToInt(bfpl);
  } while (--pcount > 0);

  za[zpx++] = bfpl;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Tolerant equality: qctcomp with QuadCT returns 0 when the two doubles count as equal.
/// </summary>
internal static void ScexFn2037(ScexState state) {
  Apl apl = state.Apl;
  double qct = apl.QuadCT;
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  double[] la = lfcs.d;
  BoolArray za = zfcs.b;

  double fplr = la[lpx--];
  double fplrn = fplr;
  fplr = la[lpx--];
  bool bfpl = qctcomp(fplr, fplrn, qct) == 0;

  za[zpx++] = bfpl;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping tolerant equality. As with the int form, each result is turned into 0.0 or 1.0 and
/// becomes the right operand of the next qctcomp.
/// </summary>
internal static void ScexFn2038(ScexState state) {
  Apl apl = state.Apl;
  double qct = apl.QuadCT;
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  double[] la = lfcs.d;
  BoolArray za = zfcs.b;

  int pcount = state.pcount0;
  double fplr, fplrn;
  bool bfpl;
  double dfpl;
  fplr = la[lpx--];
  dfpl = fplr;
  do {
                  fplrn = dfpl;
    fplr = la[lpx--];
    bfpl = qctcomp(fplr, fplrn, qct) == 0;
    dfpl = ToDouble(bfpl);
  } while (--pcount > 0);

  za[zpx++] = bfpl;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Boolean exclusive-or of two elements.
/// </summary>
internal static void ScexFn2039(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  BoolArray la = lfcs.b, za = zfcs.b;

  bool fplr = la[lpx--];
  bool fplrn = fplr;
  fplr = la[lpx--];
  fplr = fplr ^ fplrn;

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping exclusive-or. The result is true when an odd number of the consumed elements are true.
/// </summary>
internal static void ScexFn2040(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  BoolArray la = lfcs.b, za = zfcs.b;

  int pcount = state.pcount0;
  bool fplr, fplrn;
  fplr = la[lpx--];
  do {
                  fplrn = fplr;
    fplr = la[lpx--];
    fplr = fplr ^ fplrn;
  } while (--pcount > 0);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Exact int inequality, giving a boolean.
/// </summary>
internal static void ScexFn2041(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  int[] la = lfcs.i;
  BoolArray za = zfcs.b;

  int fplr = la[lpx--];
  int fplrn = fplr;
  fplr = la[lpx--];
  bool bfpl = !(fplr == fplrn);

  za[zpx++] = bfpl;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping int inequality, where later steps compare against 0 or 1. For 5 2 7, 2 != 7 gives 1,
/// then 5 != 1 gives true.
/// </summary>
internal static void ScexFn2042(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  int[] la = lfcs.i;
  BoolArray za = zfcs.b;

  int pcount = state.pcount0;
  int fplr, fplrn;
  bool bfpl;
  int ifpl;
  fplr = la[lpx--];
  ifpl = fplr;
  do {
                  fplrn = ifpl;
    fplr = la[lpx--];
    bfpl = !(fplr == fplrn);
    ifpl = ToInt(bfpl);
  } while (--pcount > 0);

  za[zpx++] = bfpl;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Tolerant inequality: any nonzero qctcomp result under QuadCT counts as not equal.
/// </summary>
internal static void ScexFn2043(ScexState state) {
  Apl apl = state.Apl;
  double qct = apl.QuadCT;
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  double[] la = lfcs.d;
  BoolArray za = zfcs.b;

  double fplr = la[lpx--];
  double fplrn = fplr;
  fplr = la[lpx--];
  bool bfpl = qctcomp(fplr, fplrn, qct) != 0;

  za[zpx++] = bfpl;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping tolerant inequality, in which each boolean result becomes 0.0 or 1.0 for the next
/// comparison.
/// </summary>
internal static void ScexFn2044(ScexState state) {
  Apl apl = state.Apl;
  double qct = apl.QuadCT;
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  double[] la = lfcs.d;
  BoolArray za = zfcs.b;

  int pcount = state.pcount0;
  double fplr, fplrn;
  bool bfpl;
  double dfpl;
  fplr = la[lpx--];
  dfpl = fplr;
  do {
                  fplrn = dfpl;
    fplr = la[lpx--];
    bfpl = qctcomp(fplr, fplrn, qct) != 0;
    dfpl = ToDouble(bfpl);
  } while (--pcount > 0);

  za[zpx++] = bfpl;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Same rule as the earlier boolean pair: true only when the left element is false and the right
/// element is true.
/// </summary>
internal static void ScexFn2045(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  BoolArray la = lfcs.b, za = zfcs.b;

  bool fplr = la[lpx--];
  bool fplrn = fplr;
  fplr = la[lpx--];
  fplr = !fplr & fplrn;

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping form of that rule, in which each left element is applied to the previous boolean result.
/// </summary>
internal static void ScexFn2046(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  BoolArray la = lfcs.b, za = zfcs.b;

  int pcount = state.pcount0;
  bool fplr, fplrn;
  fplr = la[lpx--];
  do {
                  fplrn = fplr;
    fplr = la[lpx--];
    fplr = !fplr & fplrn;
  } while (--pcount > 0);

  za[zpx++] = fplr;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Exact int less-than, with the lower-index element on the left.
/// </summary>
internal static void ScexFn2047(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  int[] la = lfcs.i;
  BoolArray za = zfcs.b;

  int fplr = la[lpx--];
  int fplrn = fplr;
  fplr = la[lpx--];
  bool bfpl = (fplr < fplrn);

  za[zpx++] = bfpl;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping less-than, where later steps compare against 0 or 1. For 0 1 2, 1 &lt; 2 gives 1, then 0
/// &lt; 1 gives true.
/// </summary>
internal static void ScexFn2048(ScexState state) {
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  int[] la = lfcs.i;
  BoolArray za = zfcs.b;

  int pcount = state.pcount0;
  int fplr, fplrn;
  bool bfpl;
  int ifpl;
  fplr = la[lpx--];
  ifpl = fplr;
  do {
                  fplrn = ifpl;
    fplr = la[lpx--];
    bfpl = (fplr < fplrn);
    ifpl = ToInt(bfpl);
  } while (--pcount > 0);

  za[zpx++] = bfpl;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Tolerant less-than: a negative qctcomp result under QuadCT counts as strictly less.
/// </summary>
internal static void ScexFn2049(ScexState state) {
  Apl apl = state.Apl;
  double qct = apl.QuadCT;
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  double[] la = lfcs.d;
  BoolArray za = zfcs.b;

  double fplr = la[lpx--];
  double fplrn = fplr;
  fplr = la[lpx--];
  bool bfpl = qctcomp(fplr, fplrn, qct) < 0;

  za[zpx++] = bfpl;
  lfcs.px = lpx; zfcs.px = zpx;
}
/// <summary>
/// Looping tolerant less-than. Each result is turned into 0.0 or 1.0, so each step after the first
/// compares a left element with the previous result.
/// </summary>
internal static void ScexFn2050(ScexState state) {
  Apl apl = state.Apl;
  double qct = apl.QuadCT;
  ScexFcs lfcs = state.lfcs, zfcs = state.zfcs;
  int lpx = lfcs.px, zpx = zfcs.px;
  double[] la = lfcs.d;
  BoolArray za = zfcs.b;

  int pcount = state.pcount0;
  double fplr, fplrn;
  bool bfpl;
  double dfpl;
  fplr = la[lpx--];
  dfpl = fplr;
  do {
                  fplrn = dfpl;
    fplr = la[lpx--];
    bfpl = qctcomp(fplr, fplrn, qct) < 0;
    dfpl = ToDouble(bfpl);
  } while (--pcount > 0);

  za[zpx++] = bfpl;
  lfcs.px = lpx; zfcs.px = zpx;
}
}
