/*
 * Computes the scalar not-equal primitive for many pairs of operand types, and tags each overload
 * with a PrimAttribute number. Pairs of bool and int are compared exactly after ToInt. Pairs that
 * involve a double go through apl.Comp, or through Num.qctcomp with an explicit ct, and any
 * nonzero result counts as unequal. An overload with an Aval operand wraps the scalar side into an
 * Aval and hands both sides to Dyadic with DSF.NEQUAL. Several mixed-type overloads return true
 * without reading their arguments.
 */
using BrideTo.Data;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Runtime;
using System.Runtime.CompilerServices;
using static BrideTo.Core.Prim;

namespace BrideTo.Core
{
    public partial class Prim
    {
        /// <summary>
        /// Returns true without reading either argument, so a bool and a string always compare
        /// unequal here.
        /// </summary>
        [PrimAttribute(271)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NEQUALbsb(bool left, string right)
        {
            return true;
        }
        
        [PrimAttribute(277)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NEQUALbbb(bool left, bool right)
        {
            return left != right;
        }

        /// <summary>
        /// The bool is turned into an int by ToInt and compared exactly, because both sides are
        /// then integral and no tolerance is involved.
        /// </summary>
        [PrimAttribute(283)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NEQUALbib(bool left, int right)
        {
            return ToInt(left)!=right;
        }

        /// <summary>
        /// The bool is widened to double and passed to apl.Comp, where 0 means equal. A nonzero
        /// result of either sign means unequal, so the Apl instance's comparison decides equality
        /// rather than an exact ==.
        /// </summary>
        [PrimAttribute(289)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NEQUALbdbA(bool left, double right, Apl apl)
        {
            return apl.Comp(ToDouble(left), right)!=0;
        }

        /// <summary>
        /// The bool is wrapped with Aval.Const, unlike the int and double overloads, which build
        /// their scalar with new Aval before calling Dyadic.
        /// </summary>
        [PrimAttribute(295)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval NEQUALbaaA(bool left, Aval right, Apl apl)
        {
            return Dyadic(apl, DSF.NEQUAL, Aval.Const(left), right, true);
        }

        [PrimAttribute(305)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NEQUALizb(int left, byte right)
        {
            return true;
        }
        
        [PrimAttribute(311)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NEQUALicb(int left, char right)
        {
            return true;
        }

        [PrimAttribute(317)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NEQUALiub(int left, uint right)
        {
            return true;
        }


        /// <summary>
        /// As in the bool and string case, the result is true whatever the values are.
        /// </summary>
        [PrimAttribute(323)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NEQUALisb(int left, string right)
        {
            return true;
        }

        /// <summary>
        /// Mirrors the bool and int overload with the operands swapped. ToInt is applied to the
        /// right side, so the comparison stays exact.
        /// </summary>
        [PrimAttribute(329)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NEQUALibb(int left, bool right)
        {
            return left!=ToInt(right);
        }

        [PrimAttribute(335)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NEQUALiib(int left, int right)
        {
            return left!=right;
        }
        
         
        
        [PrimAttribute(341)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NEQUALidbA(int left, double right, Apl apl)
        {
            return apl.Comp(ToDouble(left), right)!=0;
        }

        [PrimAttribute(347)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval NEQUALiaaA(int left, Aval right, Apl apl)
        {
            return Dyadic(apl, DSF.NEQUAL, new Aval(left), right, true);
        }

        [PrimAttribute(357)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NEQUALdzb(double left, byte right)
        {
            return true;
        }

        [PrimAttribute(363)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NEQUALdcb(double left, char right)
        {
            return true;
        }

        [PrimAttribute(369)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NEQUALdub(double left, uint right)
        {
            return true;
        }

        [PrimAttribute(375)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NEQUALdsb(double left, string right)
        {
            return true;
        } 

        /// <summary>
        /// The double stays on the left of apl.Comp and the bool is converted on the right, so the
        /// operand order of the call is kept.
        /// </summary>
        [PrimAttribute(381)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NEQUALdbbA(double left, bool right, Apl apl)
        {
            return apl.Comp(left, ToDouble(right))!=0;
        }

        [PrimAttribute(387)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NEQUALdibA(double left, int right, Apl apl)
        {
            return apl.Comp(left, ToDouble(right))!=0;
        }

        /// <summary>
        /// Both operands are already doubles, so the tolerance ct arrives as an argument and goes
        /// to Num.qctcomp without an Apl instance. A nonzero result counts as unequal.
        /// </summary>
        [PrimAttribute(393)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NEQUALddbT(double left, double right, double ct)
        {
            return Num.qctcomp(left,right, ct)!=0;
        }

        /// <summary>
        /// Wraps the double with new Aval and delegates to Dyadic. The trailing true argument is
        /// the same in every Dyadic call in this file.
        /// </summary>
        [PrimAttribute(405)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval NEQUALdaaA(double left, Aval right, Apl apl)
        {
            return Dyadic(apl, DSF.NEQUAL, new Aval(left), right, true);
        }




        /// <summary>
        /// An overload with an Aval on the left wraps the right scalar instead: a bool through
        /// Aval.Const and every other type through new Aval. Left and right keep their positions
        /// for Dyadic.
        /// </summary>
        [PrimAttribute(415)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval NEQUALazaA(Aval left, byte right, Apl apl)
        {
            return Dyadic(apl, DSF.NEQUAL, left, new Aval(right), true);
        }

        [PrimAttribute(421)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval NEQUALacaA(Aval left, char right, Apl apl)
        {
            return Dyadic(apl, DSF.NEQUAL, left, new Aval(right), true);
        }

        [PrimAttribute(427)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval NEQUALauaA(Aval left, uint right, Apl apl)
        {
            return Dyadic(apl, DSF.NEQUAL, left, new Aval(right), true);
        }

        [PrimAttribute(433)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval NEQUALasaA(Aval left, string right, Apl apl)
        {
            return Dyadic(apl, DSF.NEQUAL, left, new Aval(right), true);
        }


        [PrimAttribute(439)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval NEQUALabaA(Aval left, bool right, Apl apl)
        {
            return Dyadic(apl, DSF.NEQUAL, left, Aval.Const(right), true);
        }

        [PrimAttribute(445)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval NEQUALaiaA(Aval left, int right, Apl apl)
        {
            return Dyadic(apl, DSF.NEQUAL, left, new Aval(right), true);
        }

        [PrimAttribute(451)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval NEQUALadaA(Aval left, double right, Apl apl)
        {
            return Dyadic(apl, DSF.NEQUAL, left, new Aval(right), true);
        }

        /// <summary>
        /// Both sides are already Avals, so they go to Dyadic unchanged.
        /// </summary>
        [PrimAttribute(457)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval NEQUALaaaA(Aval left, Aval right, Apl apl)
        {
            return Dyadic(apl, DSF.NEQUAL, left, right, true);
        }

    }
}
