/*
 * Implements the scalar CIRCLE primitive: with one argument it multiplies by pi, and with two the
 * left argument picks a circular, hyperbolic or Pythagorean function to apply to the right.
 * Overloads with plain bool, int or double operands convert the left to int and the right to
 * double, then call CIRCLE. CIRCLE's switch selects the function and passes the result through
 * Num.CheckDomain. Overloads taking an Aval hand both operands, wrapped as Aval where needed, to
 * Dyadic or Monadic with the CIRCLE code. Atanh, Acosh and Asinh check their argument with
 * apl.Comp before calling the Math functions.
 */
using System;
using System.Runtime.CompilerServices;
using BrideTo.Data;

namespace BrideTo.Core;

public partial class Prim {
    /// <summary>
    /// Raises the DomainError used by the inverse hyperbolic checks and by an unknown selector in
    /// CIRCLE.
    /// </summary>
    static void ThrowDomainError() => throw new DomainError("");

    /// <summary>
    /// The argument must be tolerantly less than 1 in magnitude; at 1 the result would be
    /// infinite.
    /// </summary>
    internal static double Atanh(Apl apl, double x)
    {
        int c;

        // Comp returns -1, 0 or 1, as the switch in Asinh also relies on; 0 or 1 here means |x| is
        // at least 1 within tolerance, so 1 and -1 are rejected while 0.5 passes.
        c = apl.Comp(Math.Abs(x), 1);
        if (c == 0 || c == 1) ThrowDomainError();

        return Math.Atanh(x);
    }

    /// <summary>
    /// Only arguments tolerantly below 1 are rejected, so a value a hair under 1 passes and
    /// Math.Acosh gives NaN for it.
    /// </summary>
    internal static double Acosh(Apl apl, double x)
    {
        if (-1 == apl.Comp(x, 1)) ThrowDomainError();

        return Math.Acosh(x);
    }

    internal static double Asinh(Apl apl, double xx)
    {
        double x;
        int neg;

        // An argument tolerantly equal to zero is returned as given; otherwise Math.Asinh runs on
        // the magnitude and neg restores the sign, so -2 gives -Math.Asinh(2).
        switch (apl.Comp(xx, 0))
        {
            case -1:
                neg = -1;
                x = -xx;
                break;
            case 0:
                return xx;
            default:
                neg = 1;
                x = xx;
                break;
        }

        return neg * Math.Asinh(x);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x82)]
    internal static double CIRCLEbbdA(bool left, bool right, Apl apl) =>
        CIRCLE(ToInt(left), ToDouble(right), apl);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x88)]
    internal static double CIRCLEbidA(bool left, int right, Apl apl) =>
        CIRCLE(ToInt(left), ToDouble(right), apl);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x8E)]
    internal static double CIRCLEbddA(bool left, double right, Apl apl) =>
        CIRCLE(ToInt(left), right, apl);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x94)]
    internal static Aval CIRCLEbaaA(bool left, Aval right, Apl apl) =>
        Dyadic(apl, DSF.CIRCLE, Aval.Const(left), right, true);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x9e)]
    internal static double CIRCLEibdA(int left, bool right, Apl apl) =>
        CIRCLE(left, ToDouble(right), apl);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xa4)]
    internal static double CIRCLEiidA(int left, int right, Apl apl) =>
        CIRCLE(left, ToDouble(right), apl);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xaa)]
    internal static double CIRCLEiddA(int left, double right, Apl apl) =>
        CIRCLE(left, right, apl);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xb0)]
    internal static Aval CIRCLEiaaA(int left, Aval right, Apl apl) =>
        Dyadic(apl, DSF.CIRCLE, new Aval(left), right, true);

    /// <summary>
    /// The (int) cast truncates toward zero, so a left argument of 2.9 selects case 2 (cosine) and
    /// -1.5 selects case -1.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xba)]
    internal static double CIRCLEdbdA(double left, bool right, Apl apl) =>
        CIRCLE((int)left, ToDouble(right), apl);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xc0)]
    internal static double CIRCLEdidA(double left, int right, Apl apl) =>
        CIRCLE((int)left, ToDouble(right), apl);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xc8)]
    internal static double CIRCLEdddA(double left, double right, Apl apl) =>
        CIRCLE((int)left, right, apl);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xd0)]
    internal static Aval CIRCLEdaaA(double left, Aval right, Apl apl) =>
        Dyadic(apl, DSF.CIRCLE, new Aval(left), right, true);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xda)]
    internal static Aval CIRCLEabaA(Aval left, bool right, Apl apl) =>
        Dyadic(apl, DSF.CIRCLE, left, Aval.Const(right), true);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xe1)]
    internal static Aval CIRCLEaiaA(Aval left, int right, Apl apl) =>
        Dyadic(apl, DSF.CIRCLE, left, new Aval(right), true);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xe8)]
    internal static Aval CIRCLEadaA(Aval left, double right, Apl apl) =>
        Dyadic(apl, DSF.CIRCLE, left, new Aval(right), true);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xee)]
    internal static Aval CIRCLEaaaA(Aval left, Aval right, Apl apl) =>
        Dyadic(apl, DSF.CIRCLE, left, right, true);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xfb)]
    internal static double CIRCLEbd(bool right) =>
        Math.PI * ToDouble(right);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x101)]
    internal static double CIRCLEid(int right) =>
        Math.PI * ToDouble(right);

    /// <summary>
    /// Only this double form checks its product with Num.Check; an int or bool times pi stays far
    /// inside the double range.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x107)]
    internal static double CIRCLEdd(double right) =>
        Num.Check(Math.PI * right);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x10D)]
    internal static Aval CIRCLEaaA(Aval right, Apl apl) =>
        Monadic(apl, MSF.CIRCLE, right);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static double CIRCLE(int left, double right, Apl apl)
    {
        double res;

        // The left argument selects the function: -1 to -3 are the inverse circular functions and
        // -5 to -7 the inverse hyperbolic ones, matching 1 to 3 and 5 to 7.
        switch (left)
        {
            case -8:
                res = right < 0
                    ? Math.Pow(-1 - Math.Pow(right, 2), 0.5)
                    : -Math.Pow(-1 - Math.Pow(right, 2), 0.5);
                break;
            case -7:
                res = Atanh(apl, right);
                break;
            case -6:
                res = Acosh(apl, right);
                break;
            case -5:
                res = Asinh(apl, right);
                break;
            case -4:
                // Gives sqrt(x² - 1) carrying the sign of right, so -2 yields -sqrt(3), about
                // -1.732; for |x| below 1, Math.Pow of a negative base to 0.5 is NaN.
                res = right < 0
                    ? -Math.Pow(-1 + Math.Pow(right, 2), 0.5)
                    : Math.Pow(-1 + Math.Pow(right, 2), 0.5);
                break;
            case -3:
                res = Math.Atan(right);
                break;
            case -2:
                res = Math.Acos(right);
                break;
            case -1:
                res = Math.Asin(right);
                break;
            case 0:
                // Gives sqrt(1 - x²), the cosine of an angle whose sine is right; 0.6 yields 0.8.
                res = Math.Pow(1 - Math.Pow(right, 2), 0.5);
                break;
            case 1:
                res = Math.Sin(right);
                break;
            case 2:
                res = Math.Cos(right);
                break;
            case 3:
                res = Math.Tan(right);
                break;
            case 4:
                // Gives sqrt(1 + x²); 0.75 yields 1.25.
                res = Math.Pow(1 + Math.Pow(right, 2), 0.5);
                break;
            case 5:
                res = Math.Sinh(right);
                break;
            case 6:
                res = Math.Cosh(right);
                break;
            case 7:
                res = Math.Tanh(right);
                break;
            case 8:
                res = right < 0
                    ? -Math.Pow(-1 - Math.Pow(right, 2), 0.5)
                    : Math.Pow(-1 - Math.Pow(right, 2), 0.5);
                break;
            default:
                // ThrowDomainError always throws, but the compiler cannot see that, so res is
                // still assigned to satisfy definite assignment.
                ThrowDomainError();
                res = 0;
                break;
        }

        return Num.CheckDomain(res);
    }
}
