/*
 * Supplies scalar kernels for reciprocal and for equality, plus one boolean case of FLOOR, each
 * tagged with VectorPrim to name the primitive and the argument kinds it accepts. Pairs of plain
 * scalars are decided on the spot. Byte, char and uint compare only with one another, after
 * conversion to a common type. Strings compare only with strings, and bool, int and double compare
 * numerically. A character-kind value against a numeric-kind value yields false without reading
 * either value. When either side is an Aval, the scalar side is wrapped in an Aval and both go to
 * Dyadic or Monadic for the general path.
 */
namespace BrideTo.Core;

using static Prim.MSF;
using static Prim.DSF;

using Data;
using static Data.Num;

using System;
using System.Runtime.CompilerServices;
using static System.Math;

public partial class Prim
{
    #region Monadic

    /// <summary>
    /// Reciprocal of an int, computed in double: 4 gives 1.0 / 4.0 = 0.25, which passes through
    /// Num.Check before it is returned. Zero never reaches the division and raises DomainError
    /// instead.
    /// </summary>
    [VectorPrim(MSF.DIVIDE, Arg.Int), MethodImpl(AggressiveInlining)]
    internal static double DIVIDEid(int right) {
        if (right != 0) {
            return Num.Check(1.0 / ToDouble(right));
        } 
        // The message is empty, so a caller that catches this error gets no text from it.
        throw new DomainError("");
    }

    [VectorPrim(MSF.DIVIDE, Arg.Double), MethodImpl(AggressiveInlining)]
    internal static double DIVIDEdd(double right) {
        // Under IEEE comparison, -0.0 != 0.0 is false, so negative zero is rejected like zero. NaN
        // passes this test, and 1 / NaN goes on to Num.Check.
        if (right != 0.0) {
            return Num.Check(1 / right);
        }

        throw new DomainError("");
    }

    /// <summary>
    /// An array or otherwise general argument is not handled here. It goes to the shared Monadic
    /// path under the same DIVIDE code.
    /// </summary>
    [VectorPrim(MSF.DIVIDE, Arg.anyA_RA), MethodImpl(AggressiveInlining)]
    internal static Aval DIVIDEaaA(Aval right, Apl apl) 
        => Monadic(apl, MSF.DIVIDE, right);

    #endregion

    #region Dyadic
    #region EQUAL
    /// <summary>
    /// Byte, char and uint form one family that only matches itself. Within it, each mixed pair
    /// first converts one side: to char with ToChar, or to uint with ToUcs.
    /// </summary>
    [VectorPrim(EQUAL, Arg.byte_LA, Arg.byte_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALzzb(byte left, byte right) => left == right;

    /// <summary>
    /// The byte is turned into a char before comparing, so the result depends on how ToChar maps
    /// byte values.
    /// </summary>
    [VectorPrim(EQUAL, Arg.byte_LA, Arg.char_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALzcb(byte left, char right) => ToChar(left) == right;

    [VectorPrim(EQUAL, Arg.byte_LA, Arg.uint_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALzub(byte left, uint right) => ToUcs(left) == right;

    /// <summary>
    /// A byte never equals a string, a bool, an int or a double. These pairs return false without
    /// looking at the values, so a byte holding a digit value does not match the number.
    /// </summary>
    [VectorPrim(EQUAL, Arg.byte_LA, Arg.string_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALzsb(byte left, string right) => false;

    [VectorPrim(EQUAL, Arg.byte_LA, Arg.bool_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALzbb(byte left, bool right) => false;

    [VectorPrim(EQUAL, Arg.byte_LA, Arg.int_RA), MethodImpl(AggressiveInlining)]  
    internal static bool EQUALzib(byte left, int right) => false; 

    [VectorPrim(EQUAL, Arg.byte_LA, Arg.double_RA), MethodImpl(AggressiveInlining)]  
    internal static bool EQUALzdb(byte left, double right) => false; 

    /// <summary>
    /// The scalar byte is wrapped in a new Aval so that Dyadic sees two Avals in the original left
    /// and right order.
    /// </summary>
    [VectorPrim(EQUAL, Arg.byte_LA, Arg.any_RA), MethodImpl(AggressiveInlining)]
    internal static Aval EQUALzaaA(byte left, Aval right, Apl apl)
        => Dyadic(apl, EQUAL, new Aval(left), right, true);

    /// <summary>
    /// This mirrors the byte-and-char case with the conversion applied to the right side, so
    /// swapping the operands gives the same answer.
    /// </summary>
    [VectorPrim(EQUAL, Arg.char_LA, Arg.byte_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALczb(char left, byte right) => left == ToChar(right);

    [VectorPrim(EQUAL, Arg.char_LA, Arg.char_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALccb(char left, char right) => left == right;

    [VectorPrim(EQUAL, Arg.char_LA, Arg.uint_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALcub(char left, uint right) => ToUcs(left) == right;

    [VectorPrim(EQUAL, Arg.char_LA, Arg.string_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALcsb(char left, string right) => false;

    [VectorPrim(EQUAL, Arg.char_LA, Arg.bool_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALcbb(char left, bool right) => false;

    [VectorPrim(EQUAL, Arg.char_LA, Arg.int_RA), MethodImpl(AggressiveInlining)]  
    internal static bool EQUALcib(char left, int right) => false;

    [VectorPrim(EQUAL, Arg.char_LA, Arg.double_RA), MethodImpl(AggressiveInlining)]  
    internal static bool EQUALcdb(char left, double right) => false; 

    [VectorPrim(EQUAL, Arg.char_LA, Arg.any_RA), MethodImpl(AggressiveInlining)]
    internal static Aval EQUALcaaA(char left, Aval right, Apl apl)
        => Dyadic(apl, EQUAL, new Aval(left), right, true);

    /// <summary>
    /// A uint compares with a byte or char only after ToUcs widens the other side to uint.
    /// </summary>
    [VectorPrim(EQUAL, Arg.uint_LA, Arg.byte_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALuzb(uint left, byte right) => left == ToUcs(right);

    [VectorPrim(EQUAL, Arg.uint_LA, Arg.char_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALucb(uint left, char right) => left == ToUcs(right);

    [VectorPrim(EQUAL, Arg.uint_LA, Arg.uint_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALuub(uint left, uint right) => left == right;

    [VectorPrim(EQUAL, Arg.uint_LA, Arg.string_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALusb(uint left, string right) => false;

    [VectorPrim(EQUAL, Arg.uint_LA, Arg.bool_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALubb(uint left, bool right) => false;

    [VectorPrim(EQUAL, Arg.uint_LA, Arg.int_RA), MethodImpl(AggressiveInlining)]  
    internal static bool EQUALuib(uint left, int right) => false; 

    [VectorPrim(EQUAL, Arg.uint_LA, Arg.double_RA), MethodImpl(AggressiveInlining)]  
    internal static bool EQUALudb(uint left, double right) => false; 

    [VectorPrim(EQUAL, Arg.uint_LA, Arg.any_RA), MethodImpl(AggressiveInlining)]
    internal static Aval EQUALuaaA(uint left, Aval right, Apl apl)
        => Dyadic(apl, EQUAL, new Aval(left), right, true);

    /// <summary>
    /// A string matches nothing but another string; even a one-character string does not equal the
    /// same char.
    /// </summary>
    [VectorPrim(EQUAL, Arg.string_LA, Arg.byte_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALszb(string left, byte right) => false;
    
    [VectorPrim(EQUAL, Arg.string_LA, Arg.char_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALscb(string left, char right) => false;

    [VectorPrim(EQUAL, Arg.string_LA, Arg.uint_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALsub(string left, uint right) => false;


    /// <summary>
    /// The C# string == compares contents, not references, so two distinct string objects with the
    /// same characters are equal.
    /// </summary>
    [VectorPrim(EQUAL, Arg.string_LA, Arg.string_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALssb(string left, string right) => left == right;

    [VectorPrim(EQUAL, Arg.string_LA, Arg.bool_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALsbb(string left, bool right) => false;

    [VectorPrim(EQUAL, Arg.string_LA, Arg.int_RA), MethodImpl(AggressiveInlining)]  
    internal static bool EQUALsib(string left, int right) => false; 

    [VectorPrim(EQUAL, Arg.string_LA, Arg.double_RA), MethodImpl(AggressiveInlining)]  
    internal static bool EQUALsdb(string left, double right) => false; 

    [VectorPrim(EQUAL, Arg.string_LA, Arg.any_RA), MethodImpl(AggressiveInlining)]
    internal static Aval EQUALsaaA(string left, Aval right, Apl apl)
        => Dyadic(apl, EQUAL, new Aval(left), right, true);

    /// <summary>
    /// Bool belongs to the numeric family, so against byte, char, uint or string it is always
    /// false.
    /// </summary>
    [VectorPrim(EQUAL, Arg.bool_LA, Arg.byte_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALbzb(bool left, byte right) => false;

    [VectorPrim(EQUAL, Arg.bool_LA, Arg.char_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALbcb(bool left, char right) => false;

    [VectorPrim(EQUAL, Arg.bool_LA, Arg.uint_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALbub(bool left, uint right) => false;

    [VectorPrim(EQUAL, Arg.bool_LA, Arg.string_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALbsb(bool left, string right) => false;

    [VectorPrim(EQUAL, Arg.bool_LA, Arg.bool_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALbbb(bool left, bool right) => left == right;

    /// <summary>
    /// Bool against int compares after ToInt converts the bool, so the result hinges on the integer
    /// ToInt yields for true and false.
    /// </summary>
    [VectorPrim(EQUAL, Arg.bool_LA, Arg.int_RA), MethodImpl(AggressiveInlining)]  
    static bool EQUALbib(bool left, int right) => ToInt(left) == right; 

    /// <summary>
    /// Once a double is involved, both sides go to apl.Comp as doubles, and only a result of zero
    /// counts as equal. Any tolerance therefore comes from the Apl instance, not from an argument
    /// here.
    /// </summary>
    [VectorPrim(EQUAL, Arg.bool_LA, Arg.double_RA), MethodImpl(AggressiveInlining)]  
    internal static bool EQUALbdbA(bool left, double right, Apl apl)
       => apl.Comp(ToDouble(left), right) == 0;

    /// <summary>
    /// A bool is wrapped with Aval.Const rather than new Aval, unlike every other scalar kind in
    /// this file.
    /// </summary>
    [VectorPrim(EQUAL, Arg.bool_LA, Arg.any_RA), MethodImpl(AggressiveInlining)]
    internal static Aval EQUALbaaA(bool left, Aval right, Apl apl)
        => Dyadic(apl, EQUAL, Aval.Const(left), right, true);

    /// <summary>
    /// Int has no match in the character family or with strings, so each such pair is false.
    /// </summary>
    [VectorPrim(EQUAL, Arg.int_LA, Arg.byte_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALizb(int left, byte right) => false;

    [VectorPrim(EQUAL, Arg.int_LA, Arg.char_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALicb(int left, char right) => false;

    [VectorPrim(EQUAL, Arg.int_LA, Arg.uint_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALiub(int left, uint right) => false;

    [VectorPrim(EQUAL, Arg.int_LA, Arg.string_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALisb(int left, string right) => false;

    /// <summary>
    /// This is the mirror of the bool-and-int case: the bool on the right is converted with ToInt,
    /// and then plain integer equality decides.
    /// </summary>
    [VectorPrim(EQUAL, Arg.int_LA, Arg.bool_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALibb(int left, bool right) => left == ToInt(right);

    [VectorPrim(EQUAL, Arg.int_LA, Arg.int_RA), MethodImpl(AggressiveInlining)]  
    internal static bool EQUALiib(int left, int right) => left == right; 

    [VectorPrim(EQUAL, Arg.int_LA, Arg.double_RA), MethodImpl(AggressiveInlining)]  
    internal static bool EQUALidbA(int left, double right, Apl apl)
       => apl.Comp(ToDouble(left), right) == 0;

    [VectorPrim(EQUAL, Arg.int_LA, Arg.any_RA), MethodImpl(AggressiveInlining)]
    internal static Aval EQUALiaaA(int left, Aval right, Apl apl)
        => Dyadic(apl, EQUAL, new Aval(left), right, true);

    /// <summary>
    /// A double never equals a byte, char, uint or string.
    /// </summary>
    [VectorPrim(EQUAL, Arg.double_LA, Arg.byte_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALdzb(double left, byte right) => false;

    [VectorPrim(EQUAL, Arg.double_LA, Arg.char_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALdcb(double left, char right) => false;

    [VectorPrim(EQUAL, Arg.double_LA, Arg.uint_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALdub(double left, uint right) => false;

    [VectorPrim(EQUAL, Arg.double_LA, Arg.string_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALdsb(double left, string right) => false;

    [VectorPrim(EQUAL, Arg.double_LA, Arg.bool_RA), MethodImpl(AggressiveInlining)]
    internal static bool EQUALdbbA(double left, bool right, Apl apl)
        => apl.Comp(left, ToDouble(right) ) == 0;

    [VectorPrim(EQUAL, Arg.double_LA, Arg.int_RA), MethodImpl(AggressiveInlining)]  
    internal static bool EQUALdibA(double left, int right, Apl apl)
       => apl.Comp(left, ToDouble(right) ) == 0;

    /// <summary>
    /// Only the double-and-double case receives ct directly and calls qctcomp instead of going
    /// through an Apl instance. A zero result from qctcomp means equal.
    /// </summary>
    [VectorPrim(EQUAL, Arg.double_LA, Arg.double_RA), MethodImpl(AggressiveInlining)]  
    internal static bool EQUALddbT(double left, double right, double ct)
       => qctcomp(left, right, ct) == 0;

    [VectorPrim(EQUAL, Arg.double_LA, Arg.any_RA), MethodImpl(AggressiveInlining)]
    internal static Aval EQUALdaaA(double left, Aval right, Apl apl)
        => Dyadic(apl, EQUAL, new Aval(left), right, true);
    

    /// <summary>
    /// An Aval on the left with a scalar on the right wraps the right side, keeping the operand
    /// order that Dyadic receives.
    /// </summary>
    [VectorPrim(EQUAL, Arg.any_LA, Arg.byte_RA), MethodImpl(AggressiveInlining)]
    internal static Aval EQUALazaA(Aval left, byte right, Apl apl)
        => Dyadic(apl, EQUAL, left, new Aval(right), true);

    [VectorPrim(EQUAL, Arg.any_LA, Arg.char_RA), MethodImpl(AggressiveInlining)]
    internal static Aval EQUALacaA(Aval left, char right, Apl apl)
        => Dyadic(apl, EQUAL, left, new Aval(right), true);

    [VectorPrim(EQUAL, Arg.any_LA, Arg.uint_RA), MethodImpl(AggressiveInlining)]
    internal static Aval EQUALauaA(Aval left, uint right, Apl apl)
        => Dyadic(apl, EQUAL, left, new Aval(right), true);

    [VectorPrim(EQUAL, Arg.any_LA, Arg.string_RA), MethodImpl(AggressiveInlining)]
    internal static Aval EQUALasaA(Aval left, string right, Apl apl)
        => Dyadic(apl, EQUAL, left, new Aval(right), true);

    /// <summary>
    /// As with a bool on the left, a bool on the right is wrapped with Aval.Const.
    /// </summary>
    [VectorPrim(EQUAL, Arg.any_LA, Arg.bool_RA), MethodImpl(AggressiveInlining)]
    internal static Aval EQUALabaA(Aval left, bool right, Apl apl)
        => Dyadic(apl, EQUAL, left, Aval.Const(right), true);

    [VectorPrim(EQUAL, Arg.any_LA, Arg.int_RA), MethodImpl(AggressiveInlining)]  
    internal static Aval EQUALaiaA(Aval left, int right, Apl apl)
        => Dyadic(apl, EQUAL, left, new Aval(right), true);

    [VectorPrim(EQUAL, Arg.any_LA, Arg.double_RA), MethodImpl(AggressiveInlining)]  
    internal static Aval EQUALadaA(Aval left, double right, Apl apl)
        => Dyadic(apl, EQUAL, left, new Aval(right), true);

    /// <summary>
    /// When both sides are already Avals, nothing is wrapped and Dyadic handles the whole
    /// comparison.
    /// </summary>
    [VectorPrim(EQUAL, Arg.any_LA, Arg.any_RA), MethodImpl(AggressiveInlining)]
    internal static Aval EQUALaaaA(Aval left, Aval right, Apl apl)
        => Dyadic(apl, EQUAL, left, right, true);
    #endregion

    #region FLOOR
    /// <summary>
    /// For two booleans, &amp;&amp; returns true only when both are true. If true ranks above
    /// false, that is the smaller of the two: FLOOR(true, false) gives false, and FLOOR(true, true)
    /// gives true.
    /// </summary>
    [VectorPrim(DSF.FLOOR, Arg.bool_LA, Arg.bool_RA), MethodImpl(AggressiveInlining)]
    internal static bool FLOORbbb(bool left, bool right) => left && right;
    #endregion
    #endregion
}
