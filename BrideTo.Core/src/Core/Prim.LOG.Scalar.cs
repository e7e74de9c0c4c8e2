/*
 * Computes logarithms of scalar operands. The dyadic overloads take the left value as the base and
 * the right value as the argument, and the monadic ones take the natural logarithm. Scalar
 * overloads convert their operands to double and call one of the two SubLog helpers. Overloads
 * involving an Aval turn bool or int scalars into a double Aval and delegate to Dyadic with
 * Prim.DSF.LOG or to Monadic with Prim.MSF.LOG. The dyadic SubLog keeps the last base and its
 * logarithm in static fields, so repeated calls with the same base skip one Math.Log.
 */
using Microsoft.Extensions.Logging;
using BrideTo.Data;
using BrideTo.WreTools;

namespace BrideTo.Core;
public partial class Prim
{
    /// <summary>
    /// The result is double even for bool and int inputs, because it is a quotient of two
    /// logarithms.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(37)]
    internal static double LOGbbd(bool left, bool right)
    { return SubLog(ToDouble(left), ToDouble(right)); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(44)]
    internal static double LOGbid(bool left, int right)
    { return SubLog(ToDouble(left), ToDouble(right)); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(51)]
    internal static double LOGbdd(bool left, double right)
    { return SubLog(ToDouble(left), right); }
    /// <summary>
    /// The bool becomes a double before wrapping, so Dyadic receives a numeric Aval rather than a
    /// boolean constant.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(58)]
    internal static Aval LOGbaaA(bool left, Aval right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LOG, new Aval(ToDouble(left)), right, true); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(67)]
    internal static double LOGibd(int left, bool right)
    { return SubLog(ToDouble(left), ToDouble(right)); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(74)]
    internal static double LOGiid(int left, int right)
    { return SubLog(ToDouble(left), ToDouble(right)); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(81)]
    internal static double LOGidd(int left, double right)
    { return SubLog(ToDouble(left), right); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(88)]
    internal static Aval LOGiaaA(int left, Aval right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LOG, new Aval(ToDouble(left)), right, true); }
    [PrimAttribute(97)]
    internal static double LOGdbd(double left, bool right)
    { return SubLog(left, ToDouble(right)); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(103)]
    internal static double LOGdid(double left, int right)
    { return SubLog(left, ToDouble(right)); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(110)]
    internal static double LOGddd(double left, double right)
    { return SubLog(left, right); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(117)]
    internal static Aval LOGdaaA(double left, Aval right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LOG, new Aval(left), right, true); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(126)]
    internal static Aval LOGabaA(Aval left, bool right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LOG, left, new Aval(ToDouble(right)), true); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(133)]
    internal static Aval LOGaiaA(Aval left, int right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LOG, left, new Aval(ToDouble(right)), true); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(140)]
    internal static Aval LOGadaA(Aval left, double right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LOG, left, new Aval(right), true); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(147)]
    internal static Aval LOGaaaA(Aval left, Aval right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LOG, left, right, true); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(173)]
    internal static double LOGbd(bool right)
    { return SubLog(ToDouble(right)); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(182)]
    internal static double LOGid(int right)
    { return SubLog(ToDouble(right)); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(191)]
    internal static double LOGdd(double right)
    { return SubLog(right); }
    /// <summary>
    /// The monadic path sends the Aval to Monadic with Prim.MSF.LOG, which takes no trailing flag,
    /// unlike the Dyadic calls above.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(200)]
    internal static Aval LOGaaA(Aval right, Apl apl)
    { return Monadic(apl, Prim.MSF.LOG, right); }


    /// <summary>
    /// The checks run in order. Any nonpositive operand calls ThrowDomainError. A base of 1 with an
    /// argument of 1 returns 1. A base of 1 with any other argument calls ThrowDomainError, since
    /// log 1 is 0 and would be the divisor. Otherwise the result is log(right) / log(left). When
    /// left equals _lacache, log(left) comes from _lvcache; when it does not, log(left) is
    /// recomputed and stored first, and only then is the base stored. Example: base 2 and argument
    /// 8 give about 3, and a following call with base 2 and argument 32 reuses the cached log 2 and
    /// gives about 5.
    /// </summary>
    private static double SubLog(double lvri_ff, double rvri_ff)
    { if (lvri_ff <= 0 || rvri_ff <= 0) ThrowDomainError(); if (lvri_ff == 1 && rvri_ff == 1) return 1; if (lvri_ff == 1) ThrowDomainError(); if (lvri_ff != _lacache) { try { _lvcache = Math.Log(lvri_ff); } catch { ThrowDomainError(); } _lacache = lvri_ff; } double ret_ff = _lvcache; try { ret_ff = Math.Log(rvri_ff) / ret_ff; } catch { ThrowDomainError(); } return ret_ff; }
    /// <summary>
    /// Takes the natural logarithm of the argument. Zero or negative input calls ThrowDomainError,
    /// and a failure inside Math.Log is reported as a LimitError with an empty message. Example: an
    /// argument of 1 gives 0.
    /// </summary>
    private static double SubLog(double rvri_ff)
    { if (rvri_ff <= 0) ThrowDomainError(); double ret_ff; try { ret_ff = Math.Log(rvri_ff); } catch { throw new LimitError(""); } return ret_ff; }
}
