/*
 * Computes subtraction and negation for each combination of operand types. The letters after MINUS
 * follow the parameter types in order and then the result type: i is int, d is double, b is bool
 * and a is Aval, and a trailing A marks overloads that also take an Apl. Purely scalar overloads
 * compute in place, mostly after widening to double so integer inputs cannot wrap. Any overload
 * involving an Aval wraps its scalar side as an Aval and hands both operands to Dyadic, or to
 * Monadic for negation, together with the minus code.
 */
using BrideTo.Data;

namespace BrideTo.Core;
public partial class Prim
{
    #region SM:Minus

    #region MINUS Dyadic
    /// <summary>
    /// The int converts implicitly to double in the subtraction, so 3 and 0.5 give 2.5.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [Prim(98, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexMINUS.cs")]
    internal static double MINUSidd(int left, double right) => left - right;

    /// <summary>
    /// The int is wrapped in a new Aval and stays on the left, so Dyadic receives the operands in
    /// their original order. Every Aval overload here passes the same true flag.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [Prim(103, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexMINUS.cs")]
    internal static Aval MINUSiaaA(int left, Aval right, Apl apl) => Dyadic(apl, DSF.MINUS, new Aval(left), right, true);

    /// <summary>
    /// A true right operand subtracts one and false subtracts nothing, so 5 and true give 4.0, and
    /// 5 and false give 5.0.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [Prim(108, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexMINUS.cs")]
    internal static double MINUSibd(int left, bool right) => right ? ToDouble(left) - 1 : ToDouble(left);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [Prim(114, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexMINUS.cs")]
    internal static double MINUSiid(int left, int right) => ToDouble(left) - ToDouble(right);

    /// <summary>
    /// This uses the same bool rule as the int form: 2.5 and true give 1.5, and false leaves 2.5
    /// unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [Prim(123, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexMINUS.cs")]
    internal static double MINUSdbd(double left, bool right) => right ? left - 1 : left;

    /// <summary>
    /// Only the int side needs converting here: 7.5 and 2 give 5.5.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [Prim(129, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexMINUS.cs")]
    internal static double MINUSdid(double left, int right) => left - ToDouble(right);

    /// <summary>
    /// This is the only public kernel in the group. The raw difference passes through Num.Check
    /// before it is returned, and this matters because double subtraction can leave the finite
    /// range: 1e308 minus -1e308 gives infinity.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [Prim(134, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexMINUS.cs")]
    public static double MINUSddd(double left, double right) =>  Num.Check( left - right );

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [Prim(139, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexMINUS.cs")]
    internal static Aval MINUSdaaA(double left, Aval right, Apl apl) => Dyadic(apl, DSF.MINUS, new Aval(left), right, true);

    /// <summary>
    /// The bool is wrapped with Aval.Const, whereas int and double scalars go through the Aval
    /// constructor.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [Prim(148, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexMINUS.cs")]
    internal static Aval MINUSabaA(Aval left, bool right, Apl apl) => Dyadic(apl, DSF.MINUS, left, Data.Aval.Const(right), true);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [Prim(153, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexMINUS.cs")]
    internal static Aval MINUSaiaA(Aval left, int right, Apl apl) => Dyadic(apl, DSF.MINUS, left, new Aval(right), true);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [Prim(158, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexMINUS.cs")]
    internal static Aval MINUSadaA(Aval left, double right, Apl apl) => Dyadic(apl, DSF.MINUS, left, new Aval(right), true);

    /// <summary>
    /// Both operands are already Aval values, so they reach Dyadic unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [Prim(163, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexMINUS.cs")]
    internal static Aval MINUSaaaA(Aval left, Aval right, Apl apl) => Dyadic(apl, DSF.MINUS, left, right, true);
    #endregion
    #region MINUS Monadic
    /// <summary>
    /// The bool goes through ToInt and is negated in int arithmetic, so the result stays integral
    /// instead of becoming a double.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [Prim(177, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexMINUS.cs")]
    internal static int MINUSbi(Boolean right) => -ToInt(right);

    /// <summary>
    /// checked makes int.MinValue, the one int with no positive counterpart, throw
    /// OverflowException instead of wrapping back to itself. Every other int negates exactly, for
    /// example 5 gives -5.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [Prim(182, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexMINUS.cs")]
    internal static int MINUSii(int right) => checked(0 - right);

    /// <summary>
    /// This is plain IEEE negation: 0.0 becomes -0.0 and NaN stays NaN.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [Prim(187, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexMINUS.cs")]
    internal static double MINUSdd(double right) => -right;

    /// <summary>
    /// An Aval operand goes to Monadic with the MSF minus code; the dyadic overloads use Dyadic
    /// instead.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [Prim(193, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexMINUS.cs")]
    internal static Aval MINUSaaA(Aval right, Apl apl) => Monadic(apl, MSF.MINUS, right);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [Prim(198, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexMINUS.cs")]
    internal static double MINUSid(int right) => -ToDouble(right);
    #endregion
    #endregion
}
