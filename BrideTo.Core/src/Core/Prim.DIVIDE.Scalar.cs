/*
 * Implements scalar DIVIDE for every pairing of bool, int, double and Aval operands, plus monadic
 * forms. Most plain overloads divide in double and pass the quotient through Num.Check. Overloads
 * taking an Aval hand both operands, wrapped as Aval where needed, to Dyadic with the DIVIDE code.
 * A zero divisor follows one rule in the plain dyadic forms: zero divided by zero gives 1, and any
 * other dividend raises DomainError.
 */
using System.Runtime.CompilerServices;
using BrideTo.Data;

namespace BrideTo.Core;

public partial class Prim {
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x34)]
    internal static double DIVIDEbbd(bool left, bool right)
    {
        // A true divisor is 1, so the quotient is left itself and needs no Num.Check; with false,
        // 0 over 0 gives 1 and 1 over 0 raises DomainError.
        if (right) return ToDouble(left);

        if (left) throw new DomainError("");

        return 1;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x45)]
    internal static double DIVIDEbid(bool left, int right)
    {
        if (right != 0) return Num.Check(ToDouble(left) / ToDouble(right));

        if (left) throw new DomainError("");

        return 1;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x55)]
    internal static double DIVIDEbdd(bool left, double right)
    {
        if (right != 0) return Num.Check(ToDouble(left) / right);

        if (left) throw new DomainError("");

        return 1;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x65)]
    internal static Aval DIVIDEbaaA(bool left, Aval right, Apl apl) =>
        Dyadic(apl, DSF.DIVIDE, Aval.Const(left), right, true);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x6F)]
    internal static double DIVIDEibd(int left, bool right)
    {
        if (right) return Num.Check(ToDouble(left) / ToDouble(right));

        if (left != 0) throw new DomainError("");

        return 1;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x7F)]
    public static double DIVIDEiid(int left, int right)
    {
        // Both ints are widened before dividing, so the quotient is never truncated: 6 and 4 give
        // 1.5, 0 and 0 give 1, and 3 and 0 raise DomainError.
        if (right != 0) return Num.Check(ToDouble(left) / ToDouble(right));

        if (left != 0) throw new DomainError("");

        return 1;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x8F)]
    public static double DIVIDEidd(int left, double right)
    {
        if (right != 0) return Num.Check(ToDouble(left) / right);

        if (left != 0) throw new DomainError("");

        return 1;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x9F)]
    internal static Aval DIVIDEiaaA(int left, Aval right, Apl apl) =>
        Dyadic(apl, DSF.DIVIDE, new Aval(left), right, true);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xa9)]
    internal static double DIVIDEdbd(double left, bool right)
    {
        // Dividing by 1 returns left unchanged, so this path skips Num.Check.
        if (right) return left;

        if (left != 0) throw new DomainError("");

        return 1;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xb9)]
    public static double DIVIDEdid(double left, int right)
    {
        if (right != 0) return Num.Check(left / ToDouble(right));

        if (left != 0) throw new DomainError("");

        return 1;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xc9)]
    public static double DIVIDEddd(double left, double right)
    {
        // The divisor is tested with exact != 0, so a tiny nonzero value such as 1e-300 still
        // divides, and its result goes through Num.Check.
        if (right != 0) return Num.Check(left / right);

        if (left != 0) throw new DomainError("");

        return 1;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xd9)]
    internal static Aval DIVIDEdaaA(double left, Aval right, Apl apl) =>
        Dyadic(apl, DSF.DIVIDE, new Aval(left), right, true);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xe3)]
    internal static Aval DIVIDEabaA(Aval left, bool right, Apl apl) =>
        Dyadic(apl, DSF.DIVIDE, left, Aval.Const(right), true);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xe9)]
    internal static Aval DIVIDEaiaA(Aval left, int right, Apl apl) =>
        Dyadic(apl, DSF.DIVIDE, left, new Aval(right), true);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xef)]
    internal static Aval DIVIDEadaA(Aval left, double right, Apl apl) =>
        Dyadic(apl, DSF.DIVIDE, left, new Aval(right), true);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0xf5)]
    internal static Aval DIVIDEaaaA(Aval left, Aval right, Apl apl) =>
        Dyadic(apl, DSF.DIVIDE, left, right, true);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(0x103)]
    internal static double DIVIDEbd(bool right)
    {
        // The monadic form is the reciprocal: true gives 1, and false, being a zero divisor,
        // raises DomainError.
        if (right) return Num.Check(1 / ToDouble(right));
        throw new DomainError("");
    }
}
