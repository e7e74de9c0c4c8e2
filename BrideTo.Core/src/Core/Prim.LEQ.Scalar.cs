using Microsoft.Extensions.Logging;
using BrideTo.Data;
using BrideTo.WreTools;
namespace BrideTo.Core;
public partial class Prim
{
    /// <summary>
    /// The bool is compared as an int with the plain &lt;= operator, so this overload takes no Apl
    /// argument.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(59)]
    internal static bool LEQbib(bool left, int right)
    { return ToInt(left) <= right; }
    /// <summary>
    /// Both sides are converted to double and apl.Comp decides; a negative result counts as true,
    /// and so does zero, which means equal by Comp's rule.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(65)]
    internal static bool LEQbdbA(bool left, double right, Apl apl)
    { return apl.Comp(ToDouble(left), right) <= 0; }
    /// <summary>
    /// The bool is wrapped with Aval.Const rather than new Aval, and the trailing true is passed to
    /// Dyadic as in every other Aval overload in this file.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(71)]
    internal static Aval LEQbaaA(bool left, Aval right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LEQ, Aval.Const(left), right, true); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(81)]
    internal static bool LEQibb(int left, bool right)
    { return left <= ToInt(right); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(87)]
    internal static bool LEQiib(int left, int right)
    { return left <= right; }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(93)]
    internal static bool LEQidbA(int left, double right, Apl apl)
    { return apl.Comp(ToDouble(left), right) <= 0; }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(99)]
    internal static Aval LEQiaaA(int left, Aval right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LEQ, new Aval(left), right, true); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(109)]
    internal static bool LEQdbbA(double left, bool right, Apl apl)
    { return apl.Comp(left, ToDouble(right)) <= 0; }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(115)]
    internal static bool LEQdibA(double left, int right, Apl apl)
    { return apl.Comp(left, ToDouble(right)) <= 0; }
    /// <summary>
    /// Only the sign of apl.Comp matters here, negative or zero giving true and positive giving
    /// false, so any tolerance in the comparison is applied inside Comp.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(121)]
    internal static bool LEQddbA(double left, double right, Apl apl)
    { return apl.Comp(left, right) <= 0; }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(127)]
    internal static Aval LEQdaaA(double left, Aval right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LEQ, new Aval(left), right, true); }
    /// <summary>
    /// The string is boxed with new Aval, so how a string compares under LEQ is decided by Dyadic,
    /// not in this file.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(137)]
    internal static Aval LEQasaA(Aval left, string right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LEQ, left, new Aval(right), true); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(143)]
    internal static Aval LEQabaA(Aval left, bool right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LEQ, left, Aval.Const(right), true); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(149)]
    internal static Aval LEQaiaA(Aval left, int right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LEQ, left, new Aval(right), true); }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(155)]
    internal static Aval LEQadaA(Aval left, double right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LEQ, left, new Aval(right), true); }
    /// <summary>
    /// Both operands are already Avals, so this passes them straight to Dyadic with the same flag
    /// the mixed overloads use.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute(161)]
    internal static Aval LEQaaaA(Aval left, Aval right, Apl apl)
    { return Dyadic(apl, Prim.DSF.LEQ, left, right, true); }

}
