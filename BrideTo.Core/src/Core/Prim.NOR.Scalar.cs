/*
 * Computes the scalar NOR primitive, which is true only when both operands are false, for pairs of
 * bool, int and double. Numeric operands become bools through Prim.ToBool before the logic runs.
 * An overload with an Aval operand converts its scalar side to a bool, wraps it with Aval.Const
 * and passes both sides to Dyadic with DSF.NOR.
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
        [PrimAttribute(37)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NORbbb(bool left, bool right)
        {
            return !(left || right);
        }

        /// <summary>
        /// Written as !left &amp;&amp; !ToBool(right), which by De Morgan equals !(left ||
        /// ToBool(right)). Because &amp;&amp; short-circuits, ToBool(right) runs only when left is
        /// false.
        /// </summary>
        [PrimAttribute(43)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NORbib(bool left, int right)
        {
            return !left && !Prim.ToBool(right);
        }

        [PrimAttribute(49)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NORbdb(bool left, double right)
        {
            return !left && !Prim.ToBool(right);
        }

        [PrimAttribute(55)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval NORbaaA(bool left, Aval right, Apl apl)
        {
            return Dyadic(apl, DSF.NOR, Aval.Const(left), right, true);
        }

        /// <summary>
        /// The negated-OR form gives the same truth table. The bool on the right is read only when
        /// ToBool(left) returns false.
        /// </summary>
        [PrimAttribute(63)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NORibb(int left, bool right)
        {
            return !(Prim.ToBool(left) || right);
        }

        [PrimAttribute(69)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NORiib(int left, int right)
        {
            return !Prim.ToBool(left) && !Prim.ToBool(right);
        }

        [PrimAttribute(75)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NORidb(int left, double right)
        {
            return !Prim.ToBool(left) && !Prim.ToBool(right);
        }

        /// <summary>
        /// Unlike the int overload in the NEQUAL file, the int is reduced to a bool before
        /// Aval.Const, so Dyadic always receives a boolean scalar on this side.
        /// </summary>
        [PrimAttribute(81)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval NORiaaA(int left, Aval right, Apl apl)
        {
            return Dyadic(apl, DSF.NOR, Aval.Const(Prim.ToBool(left)), right, true);
        }

        [PrimAttribute(89)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NORdbb(double left, bool right)
        {
            return !(ToBool(left) || right);
        }

        [PrimAttribute(95)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NORdib(double left, int right)
        {
            // Both conversions may run, but ToBool(right) is skipped whenever ToBool(left) is
            // true.
            return !Prim.ToBool(left) && 
                !Prim.ToBool(right);
        }

        [PrimAttribute(101)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static bool NORddb(double left, double right)
        {
            return !Prim.ToBool(left) && !Prim.ToBool(right);
        }

        [PrimAttribute(107)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval NORdaaA(double left, Aval right, Apl apl)
        {
            return Dyadic(apl, DSF.NOR, Aval.Const(Prim.ToBool(left)), right, true);
        }




        /// <summary>
        /// These overloads mirror the scalar-left ones. The right scalar is reduced with ToBool,
        /// except a bool, which is wrapped directly.
        /// </summary>
        [PrimAttribute(115)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval NORabaA(Aval left, bool right, Apl apl)
        {
            return Dyadic(apl, DSF.NOR, left, Aval.Const(right), true);
        }

       

        [PrimAttribute(121)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval NORaiaA(Aval left, int right, Apl apl)
        {
            return Dyadic(apl, DSF.NOR, left, Aval.Const(Prim.ToBool(right)), true);
        }

        [PrimAttribute(127)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval NORadaA(Aval left, double right, Apl apl)
        {
            return Dyadic(apl, DSF.NOR, left, Aval.Const(Prim.ToBool(right)), true);
        }

        /// <summary>
        /// Both sides are already Avals, so they are passed straight to Dyadic.
        /// </summary>
        [PrimAttribute(133)] [MethodImpl(MethodImplOptions.AggressiveInlining)] internal static Aval NORaaaA(Aval left, Aval right, Apl apl)
        {
            return Dyadic(apl, DSF.NOR, left, right, true);
        }
    }
}
