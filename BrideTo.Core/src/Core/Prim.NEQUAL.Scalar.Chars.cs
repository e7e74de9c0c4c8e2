/*
 * Computes not-equal for scalars where at least one side is a byte, char, uint or string, plus
 * bool on the left against the first three. When two character kinds of different width meet, the
 * byte or char side is converted to the other side's type with ToChar or ToUcs before the ==
 * comparison, and the result is then negated. A character kind paired with a string, bool, int or
 * double, and a string paired with any non-string, returns true without reading either argument.
 * Overloads that take an Aval wrap the scalar with new Aval, keep it on the left, and forward both
 * operands to Dyadic with the not-equal code.
 */
using BrideTo.Data;
using static System.Runtime.CompilerServices.MethodImplOptions;

namespace BrideTo.Core;
public partial class Prim
{
    #region SN:NotEqual

    #region NEQUAL Dyadic
    /// <summary>
    /// Bytes are compared directly: two equal bytes give false, and any difference gives true.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(45, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALzzb(byte left, byte right) => !(left == right);

    /// <summary>
    /// ToChar converts the byte, so both sides are compared as char values. The byte is always the
    /// side that is converted.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(51, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALzcb(byte left, char right) => !(ToChar(left) == right);

    /// <summary>
    /// ToUcs converts the byte so that it is compared against the uint directly.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(57, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALzub(byte left, uint right) => !(ToUcs(left) == right);

    /// <summary>
    /// A byte and a string are different kinds, so the result is fixed at true. Neither argument is
    /// read, so a null string makes no difference.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(63, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALzsb(byte left, string right) => true;

    /// <summary>
    /// The same fixed true applies to a byte against a bool, an int or a double.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(69, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALzbb(byte left, bool right) => true;

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(75, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALzib(byte left, int right) => true;

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(81, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALzdb(byte left, double right) => true;

    /// <summary>
    /// The byte is wrapped with new Aval on the left, and Dyadic performs the comparison against
    /// the array.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(87, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static Aval NEQUALzaaA(byte left, Aval right, Apl apl) => Dyadic(apl, DSF.NEQUAL, new Aval(left), right, true);

    /// <summary>
    /// This mirrors NEQUALzcb: the byte, now on the right, is still the side passed through ToChar.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(97, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALczb(char left, byte right) => !(left == ToChar(right));

    /// <summary>
    /// The == on two chars compares their UTF-16 code unit values.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(103, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALccb(char left, char right) => !(left == right);

    /// <summary>
    /// ToUcs converts the char so that it can be compared with the uint.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(109, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALcub(char left, uint right) => !(ToUcs(left) == right);

    /// <summary>
    /// A char against a string always gives true, even when the string holds exactly that one
    /// character, because the string is never inspected.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(115, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALcsb(char left, string right) => true;

    /// <summary>
    /// A char against a bool, an int or a double likewise returns true unconditionally.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(121, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALcbb(char left, bool right) => true;

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(127, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALcib(char left, int right) => true;

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(133, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALcdb(char left, double right) => true;

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(139, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static Aval NEQUALcaaA(char left, Aval right, Apl apl) => Dyadic(apl, DSF.NEQUAL, new Aval(left), right, true);

    /// <summary>
    /// With a uint on the left, both byte and char right operands go through ToUcs, so the
    /// comparison is always between two values of the uint's type.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(149, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALuzb(uint left, byte right) => !(left == ToUcs(right));

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(155, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALucb(uint left, char right) => !(left == ToUcs(right));

    /// <summary>
    /// Two equal uints give false, and any difference gives true.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(161, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALuub(uint left, uint right) => !(left == right);

    /// <summary>
    /// A uint against a string, bool, int or double always returns true.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(167, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALusb(uint left, string right) => true;

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(173, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALubb(uint left, bool right) => true;

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(179, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALuib(uint left, int right) => true;

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(185, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALudb(uint left, double right) => true;

    /// <summary>
    /// This forwards in the same way as the byte and char forms, with the uint wrapped by new Aval.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(191, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static Aval NEQUALuaaA(uint left, Aval right, Apl apl) => Dyadic(apl, DSF.NEQUAL, new Aval(left), right, true);

    /// <summary>
    /// A string on the left is unequal to every byte, char, uint, bool, int and double, so each of
    /// these kernels returns true.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(201, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALszb(string left, byte right) => true;

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(207, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALscb(string left, char right) => true;

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(213, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALsub(string left, uint right) => true;

    /// <summary>
    /// C# string != compares contents ordinally, not references. So "ab" and "ab" give false, and
    /// "ab" and "AB" give true. Two nulls give false, and a null against a non-null string gives
    /// true.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(219, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALssb(string left, string right) => left != right;

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(225, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALsbb(string left, bool right) => true;

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(231, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALsib(string left, int right) => true;

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(237, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALsdb(string left, double right) => true;

    /// <summary>
    /// The whole string is wrapped as one Aval and sent to Dyadic as the left operand.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(243, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static Aval NEQUALsaaA(string left, Aval right, Apl apl) => Dyadic(apl, DSF.NEQUAL, new Aval(left), right, true);

    /// <summary>
    /// A bool on the left never equals a byte, char or uint, so these final three kernels return
    /// true without reading either argument.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(253, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALbzb(bool left, byte right) => true;

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(259, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALbcb(bool left, char right) => true;

    [System.Runtime.CompilerServices.MethodImpl(AggressiveInlining)]
    [Prim(265, "C:\\Users\\builder\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexNEQUAL.cs")]
    internal static bool NEQUALbub(bool left, uint right) => true;
    #endregion

    #endregion
}
