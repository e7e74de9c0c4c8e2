/*
 * Computes APL residue (dyadic |) and magnitude (monadic |) over bool, int, double and Aval
 * operands. Int pairs use the C# remainder and then move it onto the sign of left. The double
 * forms first return early for zero operands, tolerantly equal operands and quotients near a whole
 * number. They then take right − left × floor(right/left) and snap a remainder within the
 * tolerance to 0, where the tolerance is apl.QuadCT, or the ct argument in RESIDUEdddT. A bool
 * right counts as 0 or 1, and any Aval operand sends the pair to Prim.Dyadic or Prim.Monadic with
 * the scalar side wrapped in an Aval.
 */
namespace BrideTo.Core;

using Data;
public partial class Prim
{
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static int RESIDUEibi(int left, bool right)
    {
        // A false right stands for 0, and anything residue 0 is 0; 1 residue 1 is also 0.
        // Otherwise the call goes on with right as the int 1, e.g. 3|1 gives 1 and ¯3|1 gives ¯2.
        if (!right || left == 1)
            return 0;
        return RESIDUEiii(left, 1);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    public static int RESIDUEiii(int left, int right)
    {
        // A zero left hands back right unchanged rather than dividing by zero.
        if (left == 0)
        {
            return right;
        }
        else if (left == -1)
        {
            // Every integer is a multiple of ¯1. Returning here also keeps right % -1 from
            // running, which throws OverflowException in .NET when right is int.MinValue.
            return 0;
        }
        else
        {
            // C# % takes the sign of right, so a nonzero result with the other sign is shifted by
            // left. For 3|¯7, ¯7 % 3 is ¯1 and adding 3 gives 2; for ¯3|7, 7 % ¯3 is 1 and adding
            // ¯3 gives ¯2.
            int result = right % left;

            if ((left > 0 && result < 0)
             || (left < 0 && result > 0)
                )
            {
                result += left;
            }

            return result;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static double RESIDUEiddA(int left, double right, Apl apl)
    {
        // Zero right gives 0, and zero left returns right unchanged so the division below never
        // sees a zero divisor. Operands that apl.Comp treats as equal also give 0.
        if (right == 0)
            return 0;
        if (left == 0)
            return right;
        if (apl.Comp(left, right) == 0)
            return 0;
        // A quotient within tolerance of a whole number gives 0, as resfff does (3|8.999999999999998).
        if (BrideTo.Data.Num.qctcomp(System.Math.Round(right / left), right / left, apl.QuadCT) == 0) return 0;
        // Floored division keeps the remainder on left's side: for 3|7.5 the quotient 2.5 floors
        // to 2 and the result is 7.5 − 6 = 1.5. A remainder within apl.QuadCT of zero becomes 0,
        // and one whose sign disagrees with left is negated.
        double result = right - (double)left * System.Math.Floor(right / left);

        if (System.Math.Abs(result) <= apl.QuadCT) result = 0.0;

        if ((left > 0.0 && result < 0.0)
         || (left < 0.0 && result > 0.0)
            )
        {
            result = -result;
        }

        return result;
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static Aval RESIDUEiaaA(int left, Aval right, Apl apl)
    {
        // The int is wrapped in an Aval so Prim.Dyadic can apply RESIDUE against the Aval right
        // side; the other Aval forms below follow the same pattern.
        return Prim.Dyadic(apl, DSF.RESIDUE, new Aval(left), right, true);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static double RESIDUEdbdA(double left, bool right, Apl apl)
    {
        // Same bool shortcut as RESIDUEibi, continuing in the double form with a right of 1.
        if (!right || left == 1)
            return 0;
        return RESIDUEdidA(left, 1, apl);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static double RESIDUEdidA(double left, int right, Apl apl)
    {
        // Same steps as RESIDUEiddA with the int and double sides swapped; right / left is a
        // double division because left is a double.
        if (right == 0)
        {
            return 0d;
        }

        if (left == 0)
        {
            return right;
        }

        if (apl.Comp(left, right) == 0)
        {
            return 0;
        }
        // A quotient within tolerance of a whole number gives 0, as resfff does (1.1|33).
        if (BrideTo.Data.Num.qctcomp(System.Math.Round(right / left), right / left, apl.QuadCT) == 0) return 0;

        double result = right - left * System.Math.Floor(right / left);

        if (System.Math.Abs(result) <= apl.QuadCT) result = 0;

        if ((left > 0 && result < 0)
         || (left < 0 && result > 0)
            )
        {
            result = -result;
        }

        return result;
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    public static double RESIDUEdddT(double left, double right, double ct)
    {
        // Unlike the forms taking an Apl, this one uses ct for tolerance and Num.qctcomp for
        // equality, returns 0 at once for a near-zero remainder, and passes the result through
        // Num.Check.
        if (right == 0)
            return 0;
        if (left == 0)
            return right;
        if (BrideTo.Data.Num.qctcomp(left, right, ct) == 0)
            return 0;
        // A quotient within tolerance of a whole number gives 0, as resfff does (0.1|0.3).
        if (BrideTo.Data.Num.qctcomp(System.Math.Round(right / left), right / left, ct) == 0) return 0;
        double result = right - left * System.Math.Floor(right / left);

        if (System.Math.Abs(result) <= ct) return 0.0;

        if ((left > 0 && result < 0)
         || (left < 0 && result > 0)
        )
        {
            result = -result;
        }

        return BrideTo.Data.Num.Check(result);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static Aval RESIDUEdaaA(double left, Aval right, Apl apl)
    {
        return Prim.Dyadic(apl, DSF.RESIDUE, new Aval(left), right, true);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static Aval RESIDUEabaA(Aval left, bool right, Apl apl)
    {
        return Prim.Dyadic(apl, DSF.RESIDUE, left, Aval.Const(right), true);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static Aval RESIDUEaiaA(Aval left, int right, Apl apl)
    {
        return Prim.Dyadic(apl, DSF.RESIDUE, left, new Aval(right), true);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static Aval RESIDUEadaA(Aval left, double right, Apl apl)
    {
        return Prim.Dyadic(apl, DSF.RESIDUE, left, new Aval(right), true);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static Aval RESIDUEaaaA(Aval left, Aval right, Apl apl)
    {
        return Prim.Dyadic(apl, DSF.RESIDUE, left, right, true);
    }

    // Monadic

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static bool RESIDUEbb(bool right)
    {
        // The magnitude of a bool is the bool itself.
        return right;
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static int RESIDUEii(int right)
    {
        // Math.Abs throws OverflowException for int.MinValue, whose magnitude has no int form;
        // RESIDUEid widens to double first and gets 2147483648.
        return System.Math.Abs(right);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static double RESIDUEid(int right)
    {
        return System.Math.Abs((double)right);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static double RESIDUEdd(double right)
    {
        return System.Math.Abs(right);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static Aval RESIDUEaaA(Aval right, Apl apl)
    {
        return Prim.Monadic(apl, MSF.RESIDUE, right);
    }
}
