/*
 * Kernels that pair each left element with a run of right elements and write one result per pair,
 * one kernel per operand type combination and scalar operation. Each kernel copies the left, right
 * and result cursors from the ScexFcs objects in ScexState into locals. It then runs an outer loop
 * of pcount0 left elements and an inner loop of pcount1 right elements, and stores the advanced
 * cursors back so a later call resumes where this one ended. The first kernels compare or combine
 * booleans into boolean results, and the last group adds or subtracts into int or double storage.
 */
using System.Runtime.CompilerServices;

using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex;

public partial class ScexFns {

  /// <summary>
  /// Boolean by boolean kernel whose result is true only for a false left and a true right, which
  /// is left less than right on 0 and 1: with left 0 and right 0 1 the row written is 0 1.
  /// </summary>
  internal static unsafe void ScexFn1220(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    // The cursors are worked in locals and written back only after both loops finish, so an early
    // return leaves the px fields of lfcs, rfcs and zfcs at their values on entry.
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    // inc2 is added to the right cursor after every left element, so it decides whether each row
    // reads new right data or rereads the same run: with pcount1 3 and inc2 -3 the right cursor
    // reads 0,1,2 and then returns to 0 for the next row.
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.b;
    var zz = zfcs.b;

    bool zx;
    bool lx;
    bool rx;

    // Both loops test their counters after the body, so a pcount0 or pcount1 of zero or less still
    // runs the body once; exact counts need values of at least 1. The number of results written is
    // pcount0 times pcount1, e.g. 2 rows by 3 gives 6.
    for (int i0 = state.pcount0; true;) {

      // The left value is read once per row and reused against all pcount1 right values.
      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++];

        zx = !lx && rx;
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      // Attention is polled once per row, not per element; on true the rows already computed stay
      // in zfcs.b but the advanced cursors are not stored.
      if (Apl.DATTN()) return;
      // The stride is applied only after the attention check, so a row that ends in a return never
      // adds inc2.
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Boolean left against int right, less than: the left boolean is turned into an int once per row
  /// and compared exactly, so left 1 against right 0 1 2 gives 0 0 1.
  /// </summary>
  internal static unsafe void ScexFn1221(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.i;
    var zz = zfcs.b;

    int lx;
    int rx;
    bool zx;

    for (int i0 = state.pcount0; true;) {

      // Converted once per row instead of per element, since lx does not change inside the inner
      // loop.
      lx = lz[lpx++].ToInt();
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++];

        zx = lx < rx;
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Boolean left against double right, less than, decided by Num.qctcomp rather than by the plain
  /// operator; a pair is true only where qctcomp returns a negative number.
  /// </summary>
  internal static unsafe void ScexFn1222(ScexState state) {
    Apl Apl = state.Apl;
    // The tolerance is read once per call and passed unchanged to every comparison.
    double qct = Apl.QuadCT;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.d;
    var zz = zfcs.b;

    double lx;
    double rx;
    bool zx;

    for (int i0 = state.pcount0; true;) {

      // The left boolean becomes a double so both arguments to qctcomp have the same type.
      lx = lz[lpx++].ToDouble();
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++];

        zx = Num.qctcomp(lx, rx, qct) < 0;
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Boolean by boolean less or equal: not left or right is false only for left 1 and right 0, so
  /// left 1 against right 0 1 gives 0 1.
  /// </summary>
  internal static unsafe void ScexFn1223(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.b;
    var zz = zfcs.b;

    bool zx;
    bool lx;
    bool rx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++];

        zx = !lx || rx;
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Boolean left against int right, less or equal, compared exactly after the left boolean is
  /// turned into an int once per row.
  /// </summary>
  internal static unsafe void ScexFn1224(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.i;
    var zz = zfcs.b;

    int lx;
    int rx;
    bool zx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++].ToInt();
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++];

        zx = lx <= rx;
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Boolean left against double right, less or equal; a zero from qctcomp counts as true here, so
  /// pairs that qctcomp treats as equal under the tolerance give 1.
  /// </summary>
  internal static unsafe void ScexFn1225(ScexState state) {
    Apl Apl = state.Apl;
    double qct = Apl.QuadCT;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.d;
    var zz = zfcs.b;

    double lx;
    double rx;
    bool zx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++].ToDouble();
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++];

        zx = Num.qctcomp(lx, rx, qct) <= 0;
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Boolean by boolean greater than: left and not right is true only for left 1 and right 0, so
  /// left 1 against right 0 1 gives 1 0.
  /// </summary>
  internal static unsafe void ScexFn1226(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.b;
    var zz = zfcs.b;

    bool zx;
    bool lx;
    bool rx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++];

        zx = lx && !rx;
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Boolean left against int right, greater than, on the int form of the left value; left 0
  /// against right -1 0 gives 1 0.
  /// </summary>
  internal static unsafe void ScexFn1227(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.i;
    var zz = zfcs.b;

    int lx;
    int rx;
    bool zx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++].ToInt();
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++];

        zx = lx > rx;
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Boolean left against double right, greater than; true only where qctcomp returns a positive
  /// number, so values it treats as equal give 0.
  /// </summary>
  internal static unsafe void ScexFn1228(ScexState state) {
    Apl Apl = state.Apl;
    double qct = Apl.QuadCT;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.d;
    var zz = zfcs.b;

    double lx;
    double rx;
    bool zx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++].ToDouble();
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++];

        zx = Num.qctcomp(lx, rx, qct) > 0;
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Boolean by boolean greater or equal: left or not right is false only for left 0 and right 1,
  /// so left 0 against right 0 1 gives 1 0.
  /// </summary>
  internal static unsafe void ScexFn1229(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.b;
    var zz = zfcs.b;

    bool zx;
    bool lx;
    bool rx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++];

        zx = lx || !rx;
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Boolean left against int right, greater or equal, compared exactly after the left boolean is
  /// turned into an int once per row.
  /// </summary>
  internal static unsafe void ScexFn1230(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.i;
    var zz = zfcs.b;

    int lx;
    int rx;
    bool zx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++].ToInt();
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++];

        zx = lx >= rx;
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Boolean left against double right, greater or equal; a zero or positive qctcomp result gives
  /// 1.
  /// </summary>
  internal static unsafe void ScexFn1231(ScexState state) {
    Apl Apl = state.Apl;
    double qct = Apl.QuadCT;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.d;
    var zz = zfcs.b;

    double lx;
    double rx;
    bool zx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++].ToDouble();
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++];

        zx = Num.qctcomp(lx, rx, qct) >= 0;
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Logical and of two boolean arrays: left 1 against right 0 1 gives 0 1, and a false left gives
  /// a row of zeros.
  /// </summary>
  internal static unsafe void ScexFn1232(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.b;
    var zz = zfcs.b;

    bool zx;
    bool lx;
    bool rx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++];

        zx = lx && rx;
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Logical and with an int right side; each right value is reduced by ToBool before it is
  /// combined, while the left is used as stored.
  /// </summary>
  internal static unsafe void ScexFn1233(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.i;
    var zz = zfcs.b;

    bool zx;
    bool lx;
    bool rx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        // ToBool runs on every right element, since each inner iteration reads a new right value.
        rx = rz[rpx++].ToBool();

        zx = lx && rx;
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Logical and with a double right side, each right value reduced by ToBool before it is combined
  /// with the boolean left.
  /// </summary>
  internal static unsafe void ScexFn1234(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.d;
    var zz = zfcs.b;

    bool zx;
    bool lx;
    bool rx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++].ToBool();

        zx = lx && rx;
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Logical or of two boolean arrays: a true left gives a row of ones whatever the right values
  /// are.
  /// </summary>
  internal static unsafe void ScexFn1235(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.b;
    var zz = zfcs.b;

    bool zx;
    bool lx;
    bool rx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++];

        zx = lx || rx;
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Logical or with an int right side, each right value reduced by ToBool first.
  /// </summary>
  internal static unsafe void ScexFn1236(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.i;
    var zz = zfcs.b;

    bool zx;
    bool lx;
    bool rx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++].ToBool();

        zx = lx || rx;
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Logical or with a double right side, each right value reduced by ToBool first.
  /// </summary>
  internal static unsafe void ScexFn1237(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.d;
    var zz = zfcs.b;

    bool zx;
    bool lx;
    bool rx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++].ToBool();

        zx = lx || rx;
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Not-and of two boolean arrays: false only when both sides are true, so left 1 against right 0
  /// 1 gives 1 0.
  /// </summary>
  internal static unsafe void ScexFn1238(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.b;
    var zz = zfcs.b;

    bool zx;
    bool lx;
    bool rx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++];

        zx = !(lx && rx);
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Not-and with an int right side, each right value reduced by ToBool before the and is negated.
  /// </summary>
  internal static unsafe void ScexFn1239(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.i;
    var zz = zfcs.b;

    bool zx;
    bool lx;
    bool rx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++].ToBool();

        zx = !(lx && rx);
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Not-and with a double right side, each right value reduced by ToBool before the and is
  /// negated.
  /// </summary>
  internal static unsafe void ScexFn1240(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.d;
    var zz = zfcs.b;

    bool zx;
    bool lx;
    bool rx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++].ToBool();

        zx = !(lx && rx);
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Not-or of two boolean arrays: true only when both sides are false, so left 0 against right 0 1
  /// gives 1 0.
  /// </summary>
  internal static unsafe void ScexFn1241(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.b;
    var zz = zfcs.b;

    bool zx;
    bool lx;
    bool rx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++];

        zx = !(lx || rx);
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Not-or with an int right side, each right value reduced by ToBool before the or is negated.
  /// </summary>
  internal static unsafe void ScexFn1242(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.i;
    var zz = zfcs.b;

    bool zx;
    bool lx;
    bool rx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++].ToBool();

        zx = !(lx || rx);
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Not-or with a double right side, each right value reduced by ToBool before the or is negated.
  /// </summary>
  internal static unsafe void ScexFn1243(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.b;
    var rz = rfcs.d;
    var zz = zfcs.b;

    bool zx;
    bool lx;
    bool rx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++].ToBool();

        zx = !(lx || rx);
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Int left plus boolean right into int results, with the right boolean turned into an int per
  /// element.
  /// </summary>
  internal static unsafe void ScexFn1426(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.i;
    var rz = rfcs.b;
    var zz = zfcs.i;

    int lx;
    int rx;
    int zx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++].ToInt();

        // checked makes a sum outside int range throw OverflowException inside the loop, e.g.
        // int.MaxValue plus 1; results already written stay in zfcs.i and the cursors are not
        // stored.
        zx = checked(lx + rx);
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Int left plus boolean right again, but both sides become doubles before the addition and the
  /// sum goes to zfcs.d, so int range puts no limit on the sum.
  /// </summary>
  internal static unsafe void ScexFn1427(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.i;
    var rz = rfcs.b;
    var zz = zfcs.d;

    double lx;
    double rx;
    double zx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++].ToDouble();
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++].ToDouble();

        // Each double sum passes through Num.Check before it is stored.
        zx = Num.Check(lx + rx);
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Int plus int into int results; the checked sum throws on overflow instead of wrapping, so
  /// 2147483647 plus 1 raises OverflowException rather than giving -2147483648.
  /// </summary>
  internal static unsafe void ScexFn1428(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.i;
    var rz = rfcs.i;
    var zz = zfcs.i;

    int lx;
    int rx;
    int zx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++];

        zx = checked(lx + rx);
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Int plus int done in double and stored in zfcs.d: 2147483647 plus 1 gives 2147483648 exactly,
  /// where the int kernel would throw.
  /// </summary>
  internal static unsafe void ScexFn1429(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.i;
    var rz = rfcs.i;
    var zz = zfcs.d;

    double lx;
    double rx;
    double zx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++].ToDouble();
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++].ToDouble();

        zx = Num.Check(lx + rx);
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Int left plus double right into double results; only the left side needs converting, once per
  /// row.
  /// </summary>
  internal static unsafe void ScexFn1430(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.i;
    var rz = rfcs.d;
    var zz = zfcs.d;

    double lx;
    double rx;
    double zx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++].ToDouble();
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++];

        zx = Num.Check(lx + rx);
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Int left minus boolean right into int results; the checked difference throws OverflowException
  /// below int range, e.g. int.MinValue minus 1, leaving the cursors unstored.
  /// </summary>
  internal static unsafe void ScexFn1431(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.i;
    var rz = rfcs.b;
    var zz = zfcs.i;

    int lx;
    int rx;
    int zx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++];
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++].ToInt();

        zx = checked(lx - rx);
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }

  /// <summary>
  /// Int left minus boolean right done in double and stored in zfcs.d, with each difference passed
  /// through Num.Check; int.MinValue minus 1 gives -2147483649.
  /// </summary>
  internal static unsafe void ScexFn1432(ScexState state) {
    Apl Apl = state.Apl;
    ScexFcs lfcs = state.lfcs;
    ScexFcs rfcs = state.rfcs;
    ScexFcs zfcs = state.zfcs;
    int lpx = lfcs.px;
    int rpx = rfcs.px;
    int zpx = zfcs.px;
    int inc2 = rfcs.inc2;
    var lz = lfcs.i;
    var rz = rfcs.b;
    var zz = zfcs.d;

    double lx;
    double rx;
    double zx;

    for (int i0 = state.pcount0; true;) {

      lx = lz[lpx++].ToDouble();
      for (int i1 = state.pcount1; true;) {
        rx = rz[rpx++].ToDouble();

        zx = Num.Check(lx - rx);
        zz[zpx++] = zx;

        if (--i1 <= 0) break;
      }

      if (Apl.DATTN()) return;
      rpx += inc2;
      if (--i0 <= 0) break;
    }

    lfcs.px = lpx;
    rfcs.px = rpx;
    zfcs.px = zpx;
  }
}
