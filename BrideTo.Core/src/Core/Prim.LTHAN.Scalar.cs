using Microsoft.Extensions.Logging;
using BrideTo.Data;

namespace BrideTo.Core;
public partial class Prim
{
    /// <summary>
    /// string.CompareTo orders strings by the current culture rather than by ordinal code values,
    /// so the result can differ between cultures. A null left operand throws
    /// NullReferenceException. A null right operand makes CompareTo return a positive value, so the
    /// result is false. Example: "apple" against "banana" gives a negative value, so the result is
    /// true.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(40)]
    internal static bool LTHANssb(string left, string right)
    { return 0 > left.CompareTo(right); }
    /// <summary>
    /// The string on the left is boxed with new Aval, so Dyadic handles it against whatever the
    /// right Aval holds.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(46)]
    internal static Aval LTHANsaaA(string left, Aval right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LTHAN, new Aval(left), right, true); }
    /// <summary>
    /// Both bools are compared as ints, and because &lt; is strict, two equal bools always give
    /// false.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(56)]
    internal static bool LTHANbbb(bool left, bool right)
    { return ToInt(left) < ToInt(right); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(62)]
    internal static bool LTHANbib(bool left, int right)
    { return ToInt(left) < right; }
    /// <summary>
    /// Unlike the LEQ version, only a negative apl.Comp result counts as true, so values that Comp
    /// treats as equal give false.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(68)]
    internal static bool LTHANbdbA(bool left, double right, Apl apl)
    { return apl.Comp(ToDouble(left), right) < 0; }
    /// <summary>
    /// The bool goes through Aval.Const, as in the LEQ overloads, while int and double scalars use
    /// new Aval.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(74)]
    internal static Aval LTHANbaaA(bool left, Aval right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LTHAN, Aval.Const(left), right, true); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(84)]
    internal static bool LTHANibb(int left, bool right)
    { return left < ToInt(right); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(90)]
    internal static bool LTHANiib(int left, int right)
    { return left < right; }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(96)]
    internal static bool LTHANidbA(int left, double right, Apl apl)
    { return apl.Comp(ToDouble(left), right) < 0; }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(102)]
    internal static Aval LTHANiaaA(int left, Aval right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LTHAN, new Aval(left), right, true); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(112)]
    internal static bool LTHANdbbA(double left, bool right, Apl apl)
    { return apl.Comp(left, ToDouble(right)) < 0; }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(118)]
    internal static bool LTHANdibA(double left, int right, Apl apl)
    { return apl.Comp(left, ToDouble(right)) < 0; }
    /// <summary>
    /// Both operands are already double, so no conversion comes before apl.Comp.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(124)]
    internal static bool LTHANddbA(double left, double right, Apl apl)
    { return apl.Comp(left, right) < 0; }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(130)]
    internal static Aval LTHANdaaA(double left, Aval right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LTHAN, new Aval(left), right, true); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(140)]
    internal static Aval LTHANasaA(Aval left, string right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LTHAN, left, new Aval(right), true); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(146)]
    internal static Aval LTHANabaA(Aval left, bool right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LTHAN, left, Aval.Const(right), true); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(152)]
    internal static Aval LTHANaiaA(Aval left, int right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LTHAN, left, new Aval(right), true); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(158)]
    internal static Aval LTHANadaA(Aval left, double right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LTHAN, left, new Aval(right), true); }
    /// <summary>
    /// Both Avals reach Dyadic unchanged, with the same true flag as every other Aval overload
    /// here.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(164)]
    internal static Aval LTHANaaaA(Aval left, Aval right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LTHAN, left, right, true); }
}
