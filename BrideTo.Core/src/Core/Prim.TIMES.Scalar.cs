/*
 * Computes dyadic × for bool, int and double scalar pairs: bools act as AND or as a keep-or-zero
 * selector, int×int is overflow-checked, and an Aval operand is handed to Prim.Dyadic.
 */
namespace BrideTo.Core;

using Data;
public partial class Prim
{
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static bool TIMESbbb(bool left, bool right)
    {
        if (left && right)
            return true;
        return false;
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static int TIMESbii(bool left, int right)
    {
        // The bool works as a selector: true keeps the other operand and false gives 0, with no
        // multiplication done.
        return left ? right : 0;
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static double TIMESbdd(bool left, double right)
    {
        return left ? right : 0;
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static Aval TIMESbaaA(bool left, Aval right, Apl apl)
    {
        // Aval.Const wraps the bool so Prim.Dyadic can multiply it with the Aval.
        return Dyadic(apl, DSF.TIMES, Aval.Const(left), right, true);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static int TIMESibi(int left, bool right)
    {
        return right ? left : 0;
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static int TIMESiii(int left, int right)
    {
        // The checked context makes a product outside int range throw OverflowException rather
        // than wrap, e.g. 65536 × 65536.
        return checked(left * right);
    }
}
