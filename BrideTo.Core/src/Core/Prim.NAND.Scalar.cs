/*
 * Computes logical nand over bool, int and double scalars and over Aval arrays, with one method
 * per pairing of operand types. Scalar kernels return the negated logical and, first converting
 * any int or double input to bool with ToBool. Overloads that take an Aval convert a numeric
 * scalar with ToBool, wrap it with Aval.Const and forward both operands to Dyadic with the nand
 * code. For two bools, only true with true gives false.
 */
using BrideTo.Data;
using static System.Runtime.CompilerServices.MethodImplOptions;

namespace BrideTo.Core;

public partial class Prim
{
    #region SN:Nand

    #region NAND Dyadic
    /// <summary>
    /// The non-short-circuit &amp; is applied to two bools and then negated: true and true give
    /// false, and any false input gives true.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(36, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNAND.cs")]
    internal static bool NANDbbb(bool left, bool right) => !(left & right);

    /// <summary>
    /// The code uses the De Morgan form !left || !right. Because || short-circuits, ToBool(right)
    /// runs only when left is true.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(42, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNAND.cs")]
    internal static bool NANDbib(bool left, int right) => !left || !ToBool(right);

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(48, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNAND.cs")]
    internal static bool NANDbdb(bool left, double right) => !left || !ToBool(right);

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(54, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNAND.cs")]
    internal static Aval NANDbaaA(bool left, Aval right, Apl apl) => Dyadic(apl, DSF.NAND, Data.Aval.Const(left), right, true);

    /// <summary>
    /// Here &amp; evaluates both sides, so ToBool(left) runs even when right is false. This differs
    /// from the || forms, which can skip a conversion.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(62, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNAND.cs")]
    internal static bool NANDibb(int left, bool right) => !(ToBool(left) & right);

    /// <summary>
    /// With || on both sides, the right ToBool is skipped whenever the left one yields false. The
    /// same pattern is used for the int and double mixes that follow.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(68, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNAND.cs")]
    internal static bool NANDiib(int left, int right) => !ToBool(left) || !ToBool(right);

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(74, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNAND.cs")]
    internal static bool NANDidb(int left, double right) => !ToBool(left) || !ToBool(right);

    /// <summary>
    /// The int is reduced to a bool before wrapping, so Dyadic receives a boolean constant rather
    /// than the int itself.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(80, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNAND.cs")]
    internal static Aval NANDiaaA(int left, Aval right, Apl apl) => Dyadic(apl, DSF.NAND, Data.Aval.Const(ToBool(left)), right, true);

    /// <summary>
    /// This matches NANDibb with a double on the left: ToBool(left) always runs, and the bool is
    /// combined with &amp;.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(88, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNAND.cs")]
    internal static bool NANDdbb(double left, bool right) => !(ToBool(left) & right);

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(94, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNAND.cs")]
    internal static bool NANDdib(double left, int right) => !ToBool(left) || !ToBool(right);

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(100, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNAND.cs")]
    internal static bool NANDddb(double left, double right) => !ToBool(left) || !ToBool(right);

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(106, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNAND.cs")]
    internal static Aval NANDdaaA(double left, Aval right, Apl apl) => Dyadic(apl, DSF.NAND, Data.Aval.Const(ToBool(left)), right, true);

    /// <summary>
    /// A bool right operand needs no conversion and is wrapped directly with Aval.Const.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(114, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNAND.cs")]
    internal static Aval NANDabaA(Aval left, bool right, Apl apl) => Dyadic(apl, DSF.NAND, left, Data.Aval.Const(right), true);

    /// <summary>
    /// The right-hand int or double is converted with ToBool before wrapping, mirroring the
    /// left-scalar overloads.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(120, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNAND.cs")]
    internal static Aval NANDaiaA(Aval left, int right, Apl apl) => Dyadic(apl, DSF.NAND, left, Data.Aval.Const(ToBool(right)), true);

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(126, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNAND.cs")]
    internal static Aval NANDadaA(Aval left, double right, Apl apl) => Dyadic(apl, DSF.NAND, left, Data.Aval.Const(ToBool(right)), true);

    /// <summary>
    /// Both arrays go to Dyadic as given, with no ToBool applied at this level.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(132, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNAND.cs")]
    internal static Aval NANDaaaA(Aval left, Aval right, Apl apl) => Dyadic(apl, DSF.NAND, left, right, true);
    #endregion
    #endregion
}
