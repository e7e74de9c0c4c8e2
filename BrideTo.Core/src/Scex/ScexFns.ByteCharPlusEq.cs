/*
 * Compares items of two operands for equality after turning each item into an int with Z2I or C2I.
 * Each result is either one bool per pair, or a checked int sum of the ToInt values over a run of
 * pairs. Every ScexFn method takes its arrays, step sizes and start positions from the three
 * ScexFcs objects on the ScexState. It walks them in nested loops sized by pcount2 and pcount1,
 * plus pcount0 for runs, and writes the final positions back so a later call can continue from
 * there. The methods differ only in which arrays they read and in whether each cursor moves down
 * by one, moves by inc1 + 1, or stays put. apl.DATTN() is polled after every stored result, and
 * state.ipfnR is updated through a ref as pairs are read and sums taken.
 */
#pragma warning disable CS1591

using BrideTo.Core;
using BrideTo.Core.Scex;
using static BrideTo.Core.Prim;


namespace BrideTo.Scex;

public partial class ScexFns {
  /// <summary>
  /// Int sums over runs: one left item stays at lpx for the whole I2 block and is compared with a
  /// run of right items read downward. Each sum goes to z[zpx], then zpx drops by one. A run reads
  /// 1 + max(pcount0, 1) pairs because the do-while body always runs once; with pcount0 = 2 and rpx
  /// = 9 it reads r[9], r[8], r[7] and leaves rpx at 6 before rpx2 is added.
  /// </summary>
  internal static void ScexFn1136(ScexState state) {
    Apl apl    = state.Apl;
    ScexFcs lfcs = state.lfcs; var l = lfcs.z; var lpx3 = lfcs.inc3; int lpx = lfcs.px;
    ScexFcs rfcs = state.rfcs; var r = rfcs.z; var rpx2 = rfcs.inc2; var rpx3 = rfcs.inc3; int rpx = rfcs.px;
    ScexFcs zfcs = state.zfcs; var z = zfcs.i; var zpx2 = zfcs.inc2; int zpx = zfcs.px;

    // ipfnR aliases state.ipfnR, so each assignment lands on the shared state at once, including
    // the value left behind when DATTN or an overflow ends the method early.
    int N; int N0; bool N1; int N2; int N3; ref var ipfnR = ref state.ipfnR;
    for(int I2 = state.pcount2; I2 > 0; --I2) {
    for(int I1 = state.pcount1; I1 > 0; --I1) {
      // The first pair seeds the running value, so the loop below only adds later pairs to it.
      N =          Z2I (l[lpx]) ; N0 =            Z2I (r[rpx]) ; --rpx; ipfnR = true;
      N1 =           N == N0        ; N2 = ToInt (N1) ;
      int I0 = state.pcount0;
      do {
        // N3 keeps the total so far while N2 is reused for the new comparison.
        N3 = N2; N =          Z2I (l[lpx]) ; N0 =            Z2I (r[rpx]) ; --rpx; ipfnR = true;
        N1 =           N == N0        ; N2 =        ToInt (N1) ;
        // ipfnR is cleared before the addition. The long sum cannot overflow, but the checked cast
        // to int throws OverflowException instead of wrapping if the total leaves the int range.
        N = N2; N0 = N3; ipfnR = false;
        N2 = checked((int)((long)(N) + (long)(N0)));
      } while(--I0 > 0);

      // One int is stored per run, not per pair.
      z[zpx] = N2;                      --zpx;
      // An early return skips the write-back below, so lfcs.px, rfcs.px and zfcs.px keep the
      // values they had on entry.
      if(apl.DATTN()) return;

      // rpx2 is added after each run, and rpx3, lpx3 and zpx2 after each I2 block. lpx has no
      // per-read step here, which is what holds the left item fixed.
      rpx += rpx2; } lpx += lpx3; rpx += rpx3; zpx += zpx2; }
    // Writing the cursors back lets a later call on the same ScexFcs objects start where this one
    // stopped. If pcount2 or pcount1 is zero or less, nothing is read and the cursors go back
    // unchanged.
    lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;}
  /// <summary>
  /// Item-wise compare with no runs, so pcount0 plays no part. Left items are read downward, right
  /// items are stepped by inc1 + 1, and each bool goes to z[zpx] with zpx also stepped by inc1 + 1.
  /// With inc1 = 0 both r and z move forward by one per item; with inc1 = -2 they move back by one.
  /// </summary>
  internal static void ScexFn1137(ScexState state) {
    Apl apl    = state.Apl;
    ScexFcs lfcs = state.lfcs; var l = lfcs.z; var lpx3 = lfcs.inc3; int lpx = lfcs.px;
    ScexFcs rfcs = state.rfcs; var r = rfcs.z; var rpx1 = rfcs.inc1 + 1; var rpx2 = rfcs.inc2; var rpx3 = rfcs.inc3; int rpx = rfcs.px;
    ScexFcs zfcs = state.zfcs; var z = zfcs.b; var zpx1 = zfcs.inc1 + 1; var zpx2 = zfcs.inc2; int zpx = zfcs.px;

    int N; int N0; bool N1; ref var ipfnR = ref state.ipfnR;
    for(int I2 = state.pcount2; I2 > 0; --I2) {
    for(int I1 = state.pcount1; I1 > 0; --I1) {
      // Each pair is read and compared once, and rpx2 is still added after every item on top of
      // the inc1 + 1 step.
      N =          Z2I (l[lpx]) ; --lpx; N0 =            Z2I (r[rpx]) ; rpx += rpx1; ipfnR = true;
      // z here is zfcs.b, so the bool N1 is stored as it is, without ToInt.
      N1 =           N == N0        ; z[zpx] = N1; zpx += zpx1;
      if(apl.DATTN()) return;

      rpx += rpx2; } lpx += lpx3; rpx += rpx3; zpx += zpx2; }
    lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;}
  /// <summary>
  /// Same run sums as ScexFn1136, but the right and result cursors step by inc1 + 1 instead of
  /// dropping by one. The left item again stays fixed for the whole I2 block.
  /// </summary>
  internal static void ScexFn1138(ScexState state) {
    Apl apl    = state.Apl;
    ScexFcs lfcs = state.lfcs; var l = lfcs.z; var lpx3 = lfcs.inc3; int lpx = lfcs.px;
    ScexFcs rfcs = state.rfcs; var r = rfcs.z; var rpx1 = rfcs.inc1 + 1; var rpx2 = rfcs.inc2; var rpx3 = rfcs.inc3; int rpx = rfcs.px;
    ScexFcs zfcs = state.zfcs; var z = zfcs.i; var zpx1 = zfcs.inc1 + 1; var zpx2 = zfcs.inc2; int zpx = zfcs.px;

    int N; int N0; bool N1; int N2; int N3; ref var ipfnR = ref state.ipfnR;
    for(int I2 = state.pcount2; I2 > 0; --I2) {
    for(int I1 = state.pcount1; I1 > 0; --I1) {
      // Each right read steps rpx by rpx1: with pcount0 = 3 and inc1 = 1, a run visits rpx, rpx +
      // 2, rpx + 4 and rpx + 6.
      N =          Z2I (l[lpx]) ; N0 =            Z2I (r[rpx]) ; rpx += rpx1; ipfnR = true;
      N1 =           N == N0        ; N2 = ToInt (N1) ;
      int I0 = state.pcount0;
      do {
        N3 = N2; N =          Z2I (l[lpx]) ; N0 =            Z2I (r[rpx]) ; rpx += rpx1; ipfnR = true;
        N1 =           N == N0        ; N2 =        ToInt (N1) ;
        N = N2; N0 = N3; ipfnR = false;
        N2 = checked((int)((long)(N) + (long)(N0)));
      } while(--I0 > 0);

      z[zpx] = N2;                      zpx += zpx1;
      if(apl.DATTN()) return;

      rpx += rpx2; } lpx += lpx3; rpx += rpx3; zpx += zpx2; }
    lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;}
  /// <summary>
  /// Same walk as ScexFn1136, except that right items come from rfcs.c through C2I. A Z2I value on
  /// the left is therefore compared with a C2I value on the right.
  /// </summary>
  internal static void ScexFn1139(ScexState state) {
    Apl apl    = state.Apl;
    ScexFcs lfcs = state.lfcs; var l = lfcs.z; var lpx3 = lfcs.inc3; int lpx = lfcs.px;
    ScexFcs rfcs = state.rfcs; var r = rfcs.c; var rpx2 = rfcs.inc2; var rpx3 = rfcs.inc3; int rpx = rfcs.px;
    ScexFcs zfcs = state.zfcs; var z = zfcs.i; var zpx2 = zfcs.inc2; int zpx = zfcs.px;

    int N; int N0; bool N1; int N2; int N3; ref var ipfnR = ref state.ipfnR;
    for(int I2 = state.pcount2; I2 > 0; --I2) {
    for(int I1 = state.pcount1; I1 > 0; --I1) {
      N =          Z2I (l[lpx]) ; N0 =            C2I (r[rpx]) ; --rpx; ipfnR = true;
      // Equality is tested on the converted ints, so two items match whenever their conversions
      // give the same int.
      N1 =           N == N0        ; N2 = ToInt (N1) ;
      int I0 = state.pcount0;
      do {
        N3 = N2; N =          Z2I (l[lpx]) ; N0 =            C2I (r[rpx]) ; --rpx; ipfnR = true;
        N1 =           N == N0        ; N2 =        ToInt (N1) ;
        N = N2; N0 = N3; ipfnR = false;
        N2 = checked((int)((long)(N) + (long)(N0)));
      } while(--I0 > 0);

      z[zpx] = N2;                      --zpx;
      if(apl.DATTN()) return;

      rpx += rpx2; } lpx += lpx3; rpx += rpx3; zpx += zpx2; }
    lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;}
  /// <summary>
  /// Item-wise bool compare in which the left, right and result cursors all move down by one per
  /// item. The right side is read from rfcs.c through C2I.
  /// </summary>
  internal static void ScexFn1140(ScexState state) {
    Apl apl    = state.Apl;
    ScexFcs lfcs = state.lfcs; var l = lfcs.z; var lpx3 = lfcs.inc3; int lpx = lfcs.px;
    ScexFcs rfcs = state.rfcs; var r = rfcs.c; var rpx2 = rfcs.inc2; var rpx3 = rfcs.inc3; int rpx = rfcs.px;
    ScexFcs zfcs = state.zfcs; var z = zfcs.b; var zpx2 = zfcs.inc2; int zpx = zfcs.px;

    int N; int N0; bool N1; ref var ipfnR = ref state.ipfnR;
    for(int I2 = state.pcount2; I2 > 0; --I2) {
    for(int I1 = state.pcount1; I1 > 0; --I1) {
      N =          Z2I (l[lpx]) ; --lpx; N0 =            C2I (r[rpx]) ; --rpx; ipfnR = true;
      N1 =           N == N0        ; z[zpx] = N1; --zpx;
      if(apl.DATTN()) return;

      rpx += rpx2; } lpx += lpx3; rpx += rpx3; zpx += zpx2; }
    lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;}
  /// <summary>
  /// Item-wise bool compare like ScexFn1137, with the right side taken from rfcs.c. The left cursor
  /// drops by one, while the right and result cursors step by inc1 + 1.
  /// </summary>
  internal static void ScexFn1141(ScexState state) {
    Apl apl    = state.Apl;
    ScexFcs lfcs = state.lfcs; var l = lfcs.z; var lpx3 = lfcs.inc3; int lpx = lfcs.px;
    ScexFcs rfcs = state.rfcs; var r = rfcs.c; var rpx1 = rfcs.inc1 + 1; var rpx2 = rfcs.inc2; var rpx3 = rfcs.inc3; int rpx = rfcs.px;
    ScexFcs zfcs = state.zfcs; var z = zfcs.b; var zpx1 = zfcs.inc1 + 1; var zpx2 = zfcs.inc2; int zpx = zfcs.px;

    int N; int N0; bool N1; ref var ipfnR = ref state.ipfnR;
    for(int I2 = state.pcount2; I2 > 0; --I2) {
    for(int I1 = state.pcount1; I1 > 0; --I1) {
      N =          Z2I (l[lpx]) ; --lpx; N0 =            C2I (r[rpx]) ; rpx += rpx1; ipfnR = true;
      N1 =           N == N0        ; z[zpx] = N1; zpx += zpx1;
      if(apl.DATTN()) return;

      rpx += rpx2; } lpx += lpx3; rpx += rpx3; zpx += zpx2; }
    lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;}
  /// <summary>
  /// Run sums like ScexFn1138, with the right side read from rfcs.c: the left item is fixed, and
  /// the right and result cursors step by inc1 + 1.
  /// </summary>
  internal static void ScexFn1142(ScexState state) {
    Apl apl    = state.Apl;
    ScexFcs lfcs = state.lfcs; var l = lfcs.z; var lpx3 = lfcs.inc3; int lpx = lfcs.px;
    ScexFcs rfcs = state.rfcs; var r = rfcs.c; var rpx1 = rfcs.inc1 + 1; var rpx2 = rfcs.inc2; var rpx3 = rfcs.inc3; int rpx = rfcs.px;
    ScexFcs zfcs = state.zfcs; var z = zfcs.i; var zpx1 = zfcs.inc1 + 1; var zpx2 = zfcs.inc2; int zpx = zfcs.px;

    int N; int N0; bool N1; int N2; int N3; ref var ipfnR = ref state.ipfnR;
    for(int I2 = state.pcount2; I2 > 0; --I2) {
    for(int I1 = state.pcount1; I1 > 0; --I1) {
      N =          Z2I (l[lpx]) ; N0 =            C2I (r[rpx]) ; rpx += rpx1; ipfnR = true;
      N1 =           N == N0        ; N2 = ToInt (N1) ;
      int I0 = state.pcount0;
      do {
        N3 = N2; N =          Z2I (l[lpx]) ; N0 =            C2I (r[rpx]) ; rpx += rpx1; ipfnR = true;
        N1 =           N == N0        ; N2 =        ToInt (N1) ;
        N = N2; N0 = N3; ipfnR = false;
        N2 = checked((int)((long)(N) + (long)(N0)));
      } while(--I0 > 0);

      z[zpx] = N2;                      zpx += zpx1;
      if(apl.DATTN()) return;

      rpx += rpx2; } lpx += lpx3; rpx += rpx3; zpx += zpx2; }
    lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;}
  /// <summary>
  /// Mirror of ScexFn1136: the right item stays fixed at rpx for the run and the left items are
  /// read downward, so rpx moves only through rpx2 and rpx3.
  /// </summary>
  internal static void ScexFn1143(ScexState state) {
    Apl apl    = state.Apl;
    ScexFcs lfcs = state.lfcs; var l = lfcs.z; var lpx3 = lfcs.inc3; int lpx = lfcs.px;
    ScexFcs rfcs = state.rfcs; var r = rfcs.z; var rpx2 = rfcs.inc2; var rpx3 = rfcs.inc3; int rpx = rfcs.px;
    ScexFcs zfcs = state.zfcs; var z = zfcs.i; var zpx2 = zfcs.inc2; int zpx = zfcs.px;

    int N; int N0; bool N1; int N2; int N3; ref var ipfnR = ref state.ipfnR;
    for(int I2 = state.pcount2; I2 > 0; --I2) {
    for(int I1 = state.pcount1; I1 > 0; --I1) {
      // rpx is not touched per read, so every pair in the run uses the same right item.
      N =          Z2I (l[lpx]) ; --lpx; N0 =            Z2I (r[rpx]) ; ipfnR = true;
      N1 =           N == N0        ; N2 = ToInt (N1) ;
      int I0 = state.pcount0;
      do {
        N3 = N2; N =          Z2I (l[lpx]) ; --lpx; N0 =            Z2I (r[rpx]) ; ipfnR = true;
        N1 =           N == N0        ; N2 =        ToInt (N1) ;
        N = N2; N0 = N3; ipfnR = false;
        N2 = checked((int)((long)(N) + (long)(N0)));
      } while(--I0 > 0);

      z[zpx] = N2;                      --zpx;
      if(apl.DATTN()) return;

      rpx += rpx2; } lpx += lpx3; rpx += rpx3; zpx += zpx2; }
    lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;}
  /// <summary>
  /// Run sums with both cursors moving down together, pairing l[lpx - k] with r[rpx - k] for k from
  /// 0 up to the run length minus one. One int result per run is written downward.
  /// </summary>
  internal static void ScexFn1144(ScexState state) {
    Apl apl    = state.Apl;
    ScexFcs lfcs = state.lfcs; var l = lfcs.z; var lpx3 = lfcs.inc3; int lpx = lfcs.px;
    ScexFcs rfcs = state.rfcs; var r = rfcs.z; var rpx2 = rfcs.inc2; var rpx3 = rfcs.inc3; int rpx = rfcs.px;
    ScexFcs zfcs = state.zfcs; var z = zfcs.i; var zpx2 = zfcs.inc2; int zpx = zfcs.px;

    int N; int N0; bool N1; int N2; int N3; ref var ipfnR = ref state.ipfnR;
    for(int I2 = state.pcount2; I2 > 0; --I2) {
    for(int I1 = state.pcount1; I1 > 0; --I1) {
      N =          Z2I (l[lpx]) ; --lpx; N0 =            Z2I (r[rpx]) ; --rpx; ipfnR = true;
      N1 =           N == N0        ; N2 = ToInt (N1) ;
      int I0 = state.pcount0;
      do {
        N3 = N2; N =          Z2I (l[lpx]) ; --lpx; N0 =            Z2I (r[rpx]) ; --rpx; ipfnR = true;
        N1 =           N == N0        ; N2 =        ToInt (N1) ;
        N = N2; N0 = N3; ipfnR = false;
        N2 = checked((int)((long)(N) + (long)(N0)));
      } while(--I0 > 0);

      z[zpx] = N2;                      --zpx;
      if(apl.DATTN()) return;

      rpx += rpx2; } lpx += lpx3; rpx += rpx3; zpx += zpx2; }
    lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;}
  /// <summary>
  /// Run sums with left items read downward and right items stepped by inc1 + 1, so with inc1 = 0
  /// the left side goes down while the right goes up. Results move by inc1 + 1 as well.
  /// </summary>
  internal static void ScexFn1145(ScexState state) {
    Apl apl    = state.Apl;
    ScexFcs lfcs = state.lfcs; var l = lfcs.z; var lpx3 = lfcs.inc3; int lpx = lfcs.px;
    ScexFcs rfcs = state.rfcs; var r = rfcs.z; var rpx1 = rfcs.inc1 + 1; var rpx2 = rfcs.inc2; var rpx3 = rfcs.inc3; int rpx = rfcs.px;
    ScexFcs zfcs = state.zfcs; var z = zfcs.i; var zpx1 = zfcs.inc1 + 1; var zpx2 = zfcs.inc2; int zpx = zfcs.px;

    int N; int N0; bool N1; int N2; int N3; ref var ipfnR = ref state.ipfnR;
    for(int I2 = state.pcount2; I2 > 0; --I2) {
    for(int I1 = state.pcount1; I1 > 0; --I1) {
      N =          Z2I (l[lpx]) ; --lpx; N0 =            Z2I (r[rpx]) ; rpx += rpx1; ipfnR = true;
      N1 =           N == N0        ; N2 = ToInt (N1) ;
      int I0 = state.pcount0;
      do {
        N3 = N2; N =          Z2I (l[lpx]) ; --lpx; N0 =            Z2I (r[rpx]) ; rpx += rpx1; ipfnR = true;
        N1 =           N == N0        ; N2 =        ToInt (N1) ;
        N = N2; N0 = N3; ipfnR = false;
        N2 = checked((int)((long)(N) + (long)(N0)));
      } while(--I0 > 0);

      z[zpx] = N2;                      zpx += zpx1;
      if(apl.DATTN()) return;

      rpx += rpx2; } lpx += lpx3; rpx += rpx3; zpx += zpx2; }
    lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;}
  /// <summary>
  /// Same paired downward walk as ScexFn1144, with the right side read from rfcs.c through C2I.
  /// </summary>
  internal static void ScexFn1146(ScexState state) {
    Apl apl    = state.Apl;
    ScexFcs lfcs = state.lfcs; var l = lfcs.z; var lpx3 = lfcs.inc3; int lpx = lfcs.px;
    ScexFcs rfcs = state.rfcs; var r = rfcs.c; var rpx2 = rfcs.inc2; var rpx3 = rfcs.inc3; int rpx = rfcs.px;
    ScexFcs zfcs = state.zfcs; var z = zfcs.i; var zpx2 = zfcs.inc2; int zpx = zfcs.px;

    int N; int N0; bool N1; int N2; int N3; ref var ipfnR = ref state.ipfnR;
    for(int I2 = state.pcount2; I2 > 0; --I2) {
    for(int I1 = state.pcount1; I1 > 0; --I1) {
      N =          Z2I (l[lpx]) ; --lpx; N0 =            C2I (r[rpx]) ; --rpx; ipfnR = true;
      N1 =           N == N0        ; N2 = ToInt (N1) ;
      int I0 = state.pcount0;
      do {
        N3 = N2; N =          Z2I (l[lpx]) ; --lpx; N0 =            C2I (r[rpx]) ; --rpx; ipfnR = true;
        N1 =           N == N0        ; N2 =        ToInt (N1) ;
        N = N2; N0 = N3; ipfnR = false;
        N2 = checked((int)((long)(N) + (long)(N0)));
      } while(--I0 > 0);

      z[zpx] = N2;                      --zpx;
      if(apl.DATTN()) return;

      rpx += rpx2; } lpx += lpx3; rpx += rpx3; zpx += zpx2; }
    lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;}
  /// <summary>
  /// Same as ScexFn1143, with the fixed right item taken from rfcs.c through C2I. A single C2I
  /// value is compared against a downward run of Z2I values.
  /// </summary>
  internal static void ScexFn1147(ScexState state) {
    Apl apl    = state.Apl;
    ScexFcs lfcs = state.lfcs; var l = lfcs.z; var lpx3 = lfcs.inc3; int lpx = lfcs.px;
    ScexFcs rfcs = state.rfcs; var r = rfcs.c; var rpx2 = rfcs.inc2; var rpx3 = rfcs.inc3; int rpx = rfcs.px;
    ScexFcs zfcs = state.zfcs; var z = zfcs.i; var zpx2 = zfcs.inc2; int zpx = zfcs.px;

    int N; int N0; bool N1; int N2; int N3; ref var ipfnR = ref state.ipfnR;
    for(int I2 = state.pcount2; I2 > 0; --I2) {
    for(int I1 = state.pcount1; I1 > 0; --I1) {
      N =          Z2I (l[lpx]) ; --lpx; N0 =            C2I (r[rpx]) ; ipfnR = true;
      N1 =           N == N0        ; N2 = ToInt (N1) ;
      int I0 = state.pcount0;
      do {
        N3 = N2; N =          Z2I (l[lpx]) ; --lpx; N0 =            C2I (r[rpx]) ; ipfnR = true;
        N1 =           N == N0        ; N2 =        ToInt (N1) ;
        N = N2; N0 = N3; ipfnR = false;
        N2 = checked((int)((long)(N) + (long)(N0)));
      } while(--I0 > 0);

      z[zpx] = N2;                      --zpx;
      if(apl.DATTN()) return;

      rpx += rpx2; } lpx += lpx3; rpx += rpx3; zpx += zpx2; }
    lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;}
  /// <summary>
  /// Same as ScexFn1145, with the right side read from rfcs.c through C2I.
  /// </summary>
  internal static void ScexFn1148(ScexState state) {
    Apl apl    = state.Apl;
    ScexFcs lfcs = state.lfcs; var l = lfcs.z; var lpx3 = lfcs.inc3; int lpx = lfcs.px;
    ScexFcs rfcs = state.rfcs; var r = rfcs.c; var rpx1 = rfcs.inc1 + 1; var rpx2 = rfcs.inc2; var rpx3 = rfcs.inc3; int rpx = rfcs.px;
    ScexFcs zfcs = state.zfcs; var z = zfcs.i; var zpx1 = zfcs.inc1 + 1; var zpx2 = zfcs.inc2; int zpx = zfcs.px;

    int N; int N0; bool N1; int N2; int N3; ref var ipfnR = ref state.ipfnR;
    for(int I2 = state.pcount2; I2 > 0; --I2) {
    for(int I1 = state.pcount1; I1 > 0; --I1) {
      N =          Z2I (l[lpx]) ; --lpx; N0 =            C2I (r[rpx]) ; rpx += rpx1; ipfnR = true;
      N1 =           N == N0        ; N2 = ToInt (N1) ;
      int I0 = state.pcount0;
      do {
        N3 = N2; N =          Z2I (l[lpx]) ; --lpx; N0 =            C2I (r[rpx]) ; rpx += rpx1; ipfnR = true;
        N1 =           N == N0        ; N2 =        ToInt (N1) ;
        N = N2; N0 = N3; ipfnR = false;
        N2 = checked((int)((long)(N) + (long)(N0)));
      } while(--I0 > 0);

      z[zpx] = N2;                      zpx += zpx1;
      if(apl.DATTN()) return;

      rpx += rpx2; } lpx += lpx3; rpx += rpx3; zpx += zpx2; }
    lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;}
  /// <summary>
  /// Left side read from lfcs.c through C2I and right side from rfcs.z through Z2I. As in
  /// ScexFn1143, the right item is fixed and the left items are read downward.
  /// </summary>
  internal static void ScexFn1149(ScexState state) {
    Apl apl    = state.Apl;
    ScexFcs lfcs = state.lfcs; var l = lfcs.c; var lpx3 = lfcs.inc3; int lpx = lfcs.px;
    ScexFcs rfcs = state.rfcs; var r = rfcs.z; var rpx2 = rfcs.inc2; var rpx3 = rfcs.inc3; int rpx = rfcs.px;
    ScexFcs zfcs = state.zfcs; var z = zfcs.i; var zpx2 = zfcs.inc2; int zpx = zfcs.px;

    int N; int N0; bool N1; int N2; int N3; ref var ipfnR = ref state.ipfnR;
    for(int I2 = state.pcount2; I2 > 0; --I2) {
    for(int I1 = state.pcount1; I1 > 0; --I1) {
      N =          C2I (l[lpx]) ; --lpx; N0 =            Z2I (r[rpx]) ; ipfnR = true;
      N1 =           N == N0        ; N2 = ToInt (N1) ;
      int I0 = state.pcount0;
      do {
        N3 = N2; N =          C2I (l[lpx]) ; --lpx; N0 =            Z2I (r[rpx]) ; ipfnR = true;
        N1 =           N == N0        ; N2 =        ToInt (N1) ;
        N = N2; N0 = N3; ipfnR = false;
        N2 = checked((int)((long)(N) + (long)(N0)));
      } while(--I0 > 0);

      // Results still go down one slot per run, as in the z-on-the-left variants.
      z[zpx] = N2;                      --zpx;
      if(apl.DATTN()) return;

      rpx += rpx2; } lpx += lpx3; rpx += rpx3; zpx += zpx2; }
    lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;}
  /// <summary>
  /// Paired downward walk as in ScexFn1144, with the conversions swapped: C2I on the left and Z2I
  /// on the right.
  /// </summary>
  internal static void ScexFn1150(ScexState state) {
    Apl apl    = state.Apl;
    ScexFcs lfcs = state.lfcs; var l = lfcs.c; var lpx3 = lfcs.inc3; int lpx = lfcs.px;
    ScexFcs rfcs = state.rfcs; var r = rfcs.z; var rpx2 = rfcs.inc2; var rpx3 = rfcs.inc3; int rpx = rfcs.px;
    ScexFcs zfcs = state.zfcs; var z = zfcs.i; var zpx2 = zfcs.inc2; int zpx = zfcs.px;

    int N; int N0; bool N1; int N2; int N3; ref var ipfnR = ref state.ipfnR;
    for(int I2 = state.pcount2; I2 > 0; --I2) {
    for(int I1 = state.pcount1; I1 > 0; --I1) {
      N =          C2I (l[lpx]) ; --lpx; N0 =            Z2I (r[rpx]) ; --rpx; ipfnR = true;
      N1 =           N == N0        ; N2 = ToInt (N1) ;
      int I0 = state.pcount0;
      do {
        N3 = N2; N =          C2I (l[lpx]) ; --lpx; N0 =            Z2I (r[rpx]) ; --rpx; ipfnR = true;
        N1 =           N == N0        ; N2 =        ToInt (N1) ;
        N = N2; N0 = N3; ipfnR = false;
        N2 = checked((int)((long)(N) + (long)(N0)));
      } while(--I0 > 0);

      z[zpx] = N2;                      --zpx;
      if(apl.DATTN()) return;

      rpx += rpx2; } lpx += lpx3; rpx += rpx3; zpx += zpx2; }
    lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;}
  /// <summary>
  /// As ScexFn1145, but with C2I on the left and Z2I on the right; the right and result cursors
  /// step by inc1 + 1.
  /// </summary>
  internal static void ScexFn1151(ScexState state) {
    Apl apl    = state.Apl;
    ScexFcs lfcs = state.lfcs; var l = lfcs.c; var lpx3 = lfcs.inc3; int lpx = lfcs.px;
    ScexFcs rfcs = state.rfcs; var r = rfcs.z; var rpx1 = rfcs.inc1 + 1; var rpx2 = rfcs.inc2; var rpx3 = rfcs.inc3; int rpx = rfcs.px;
    ScexFcs zfcs = state.zfcs; var z = zfcs.i; var zpx1 = zfcs.inc1 + 1; var zpx2 = zfcs.inc2; int zpx = zfcs.px;

    int N; int N0; bool N1; int N2; int N3; ref var ipfnR = ref state.ipfnR;
    for(int I2 = state.pcount2; I2 > 0; --I2) {
    for(int I1 = state.pcount1; I1 > 0; --I1) {
      N =          C2I (l[lpx]) ; --lpx; N0 =            Z2I (r[rpx]) ; rpx += rpx1; ipfnR = true;
      N1 =           N == N0        ; N2 = ToInt (N1) ;
      int I0 = state.pcount0;
      do {
        N3 = N2; N =          C2I (l[lpx]) ; --lpx; N0 =            Z2I (r[rpx]) ; rpx += rpx1; ipfnR = true;
        N1 =           N == N0        ; N2 =        ToInt (N1) ;
        N = N2; N0 = N3; ipfnR = false;
        N2 = checked((int)((long)(N) + (long)(N0)));
      } while(--I0 > 0);

      z[zpx] = N2;                      zpx += zpx1;
      if(apl.DATTN()) return;

      rpx += rpx2; } lpx += lpx3; rpx += rpx3; zpx += zpx2; }
    lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;}
  /// <summary>
  /// Both operands come from the c arrays through C2I. Both cursors move down together, and each
  /// run's checked sum is stored downward into zfcs.i.
  /// </summary>
  internal static void ScexFn1152(ScexState state) {
    Apl apl    = state.Apl;
    ScexFcs lfcs = state.lfcs; var l = lfcs.c; var lpx3 = lfcs.inc3; int lpx = lfcs.px;
    ScexFcs rfcs = state.rfcs; var r = rfcs.c; var rpx2 = rfcs.inc2; var rpx3 = rfcs.inc3; int rpx = rfcs.px;
    ScexFcs zfcs = state.zfcs; var z = zfcs.i; var zpx2 = zfcs.inc2; int zpx = zfcs.px;

    int N; int N0; bool N1; int N2; int N3; ref var ipfnR = ref state.ipfnR;
    for(int I2 = state.pcount2; I2 > 0; --I2) {
    for(int I1 = state.pcount1; I1 > 0; --I1) {
      N =          C2I (l[lpx]) ; --lpx; N0 =            C2I (r[rpx]) ; --rpx; ipfnR = true;
      N1 =           N == N0        ; N2 = ToInt (N1) ;
      int I0 = state.pcount0;
      do {
        N3 = N2; N =          C2I (l[lpx]) ; --lpx; N0 =            C2I (r[rpx]) ; --rpx; ipfnR = true;
        N1 =           N == N0        ; N2 =        ToInt (N1) ;
        N = N2; N0 = N3; ipfnR = false;
        // As in every run variant, the sum over a run of 1 + max(pcount0, 1) pairs throws on int
        // overflow and leaves the cursors unwritten.
        N2 = checked((int)((long)(N) + (long)(N0)));
      } while(--I0 > 0);

      z[zpx] = N2;                      --zpx;
      if(apl.DATTN()) return;

      rpx += rpx2; } lpx += lpx3; rpx += rpx3; zpx += zpx2; }
    // The write-back runs only when all pcount2 × pcount1 results were produced without DATTN
    // returning true.
    lfcs.px = lpx; rfcs.px = rpx; zfcs.px = zpx;}
}
