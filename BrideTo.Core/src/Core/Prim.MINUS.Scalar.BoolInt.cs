/*
 * Subtracts scalar bool and int operands. Int results are checked for overflow, and the arithmetic
 * is done in double when either operand is a double or the declared result is double.
 */
using Microsoft.Extensions.Logging;
using BrideTo.Data;
using BrideTo.WreTools;
namespace BrideTo.Core;
public partial class Prim
{
    /// <summary>
    /// checked makes an int overflow throw OverflowException instead of wrapping around; both bool
    /// operands first pass through ToInt.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(56)]
    internal static int MINUSbbi(bool left, bool right)
    { return checked(ToInt(left) - ToInt(right)); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(61)]
    internal static int MINUSbii(bool left, int right)
    { return checked(ToInt(left) - right); }
    /// <summary>
    /// No conversion call is needed: a true left gives 1 - right and a false left gives -right. For
    /// example, true with 0.25 gives 0.75.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(66)]
    internal static double MINUSbdd(bool left, double right)
    { return left ? 1 - right : -right; }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(72)]
    internal static Aval MINUSbaaA(bool left, Aval right, Apl apl)
    { return Dyadic(apl, Prim.DSF.MINUS, Aval.Const(left), right, true); }
    /// <summary>
    /// The difference is taken in double, so this overload cannot overflow even when right is
    /// int.MinValue.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(77)]
    internal static double MINUSbid(bool left, int right)
    { return ToDouble(left) - ToDouble(right); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(88)]
    internal static int MINUSibi(int left, bool right)
    { return checked(left - ToInt(right)); }
    /// <summary>
    /// Example: int.MinValue - 1 throws OverflowException rather than returning int.MaxValue.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(93)]
    internal static int MINUSiii(int left, int right)
    { return checked(left - right); }
}
