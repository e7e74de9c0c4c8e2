/*
 * Supplies the typed scalar entry points for CEILING: with two arguments it gives the larger of
 * the pair, and with one it rounds up. Mixed int and double pairs are widened to double and sent
 * through Submax. Overloads taking an Aval pass both operands to Dyadic or Monadic with the
 * CEILING code, wrapping plain scalars in Aval first. Monadic bool and int arguments are already
 * whole and come back unchanged, while doubles are rounded by Floorsub with the given ct.
 */
using System;
using System.Runtime.CompilerServices;
using BrideTo.Data;

namespace BrideTo.Core;

public partial class Prim {
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x4C)]
    internal static double CEILINGidd(int left, double right) =>
        Submax(ToDouble(left), right);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x52)]
    internal static Aval CEILINGiaaA(int left, Aval right, Apl apl) =>
        Dyadic(apl, DSF.CEILING, new Aval(left), right, true);

    [Prim(0x5b)]
    internal static double CEILINGdbd(double left, bool right) =>
        Submax(left, ToDouble(right));

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x60)]
    internal static double CEILINGdid(double left, int right) =>
        Submax(left, ToDouble(right));

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x66)]
    internal static double CEILINGddd(double left, double right) =>
        Submax(left, right);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x6C)]
    internal static Aval CEILINGdaaA(double left, Aval right, Apl apl) =>
        Dyadic(apl, DSF.CEILING, new Aval(left), right, true);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x75)]
    internal static Aval CEILINGabaA(Aval left, bool right, Apl apl) =>
        Dyadic(apl, DSF.CEILING, left, Aval.Const(right), true);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x7B)]
    internal static Aval CEILINGaiaA(Aval left, int right, Apl apl) =>
        Dyadic(apl, DSF.CEILING, left, new Aval(right), true);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x81)]
    internal static Aval CEILINGadaA(Aval left, double right, Apl apl) =>
        Dyadic(apl, DSF.CEILING, left, new Aval(right), true);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(135)]
    internal static Aval CEILINGaaaA(Aval left, Aval right, Apl apl) =>
        Dyadic(apl, DSF.CEILING, left, right, true);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xa2)]
    internal static bool CEILINGbb(bool right) => right;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xab)]
    internal static int CEILINGii(int right) => right;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xb4)]
    internal static int CEILINGdiT(double right, double ct)
    {
        // Uses ceiling(x) = -floor(-x), so Floorsub with ct does the rounding; for 2.3, the floor
        // of -2.3 is -3, and negating that gives 3.
        double dsub = -Floorsub(-right, ct);

        // Casting an out-of-range double to int gives no usable value, so a result beyond the
        // Int32 limits raises an overflow exception before the cast.
        if (dsub < Int32.MinValue || dsub > Int32.MaxValue)
            ThrowOverflowException();

        return (int)dsub;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xc4)]
    internal static double CEILINGddT(double right, double ct) =>
        -Floorsub(-right, ct);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xcd)]
    internal static Aval CEILINGaaA(Aval right, Apl apl) =>
        Monadic(apl, MSF.CEILING, right);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    static int Submax(int a, int b) => a > b ? a : b;

    /// <summary>
    /// Returns b whenever a &gt; b is false, so a tie, or any comparison involving NaN, yields b.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    static double Submax(double a, double b) => a > b ? a : b;
}
