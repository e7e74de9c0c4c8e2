/*
 * Implements the APL floor primitive for scalars. The dyadic forms return the smaller operand
 * through submin, first widening a bool or int to the other side's type. The monadic forms round
 * down toward negative infinity through Floorsub, using a comparison tolerance ct. An overload
 * with an Aval operand wraps any scalar into an Aval and passes the job to Dyadic or Monadic with
 * DSF.FLOOR or MSF.FLOOR.
 */
#nullable disable

using System.Collections.Concurrent;
using BrideTo.Data;
using MathNet.Numerics;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.Intrinsics;
using System.Runtime.Intrinsics.X86;
using Microsoft.VisualBasic;

namespace BrideTo.Core
{
    public partial class Prim
    {
        /********************************************************************/
        /*================================================================SCEX*/
        /********************************************************************/
        #region SCEXPRIMS
        //
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(43, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal int FLOORbii(bool left, int right) => submin(ToInt(left), right);
        /// <summary>
        /// A bool paired with a double is widened to double, so the minimum is taken in double
        /// arithmetic and the result stays double.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(49, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal double FLOORbdd(bool left, double right) => submin(ToDouble(left), right);
        /// <summary>
        /// Bool scalars are wrapped with Aval.Const, while int and double use the Aval constructor;
        /// the array-level Dyadic routine then does the work.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(55, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal Aval FLOORbaaA(bool left, Aval right, Apl apl) => Dyadic(apl, DSF.FLOOR, Aval.Const(left), right,true);
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(64, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal int FLOORibi(int left, bool right) => submin(left, ToInt(right));
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(70, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal int FLOORiii(int left, int right) => submin(left, right);
        /// <summary>
        /// Mixed int and double resolve to double, so 3 and 2.5 give 2.5 as a double.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(76, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal double FLOORidd(int left, double right) => submin(ToDouble(left), right);
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(82, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal Aval FLOORiaaA(int left, Aval right, Apl apl) => Dyadic(apl, DSF.FLOOR, new Aval(left), right,true);
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(91, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal double FLOORdbd(double left, bool right) => submin(left, ToDouble(right));
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(97, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal double FLOORdid(double left, int right) => submin(left, ToDouble(right));
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(103, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal double FLOORddd(double left, double right) => submin(left, right);
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(109, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal Aval FLOORdaaA(double left, Aval right, Apl apl) => Dyadic(apl, DSF.FLOOR, new Aval(left), right,true);
        /// <summary>
        /// The Aval-left overloads mirror the scalar-left ones and pass the same true flag to
        /// Dyadic.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(118, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal Aval FLOORabaA(Aval left, bool right, Apl apl) => Dyadic(apl, DSF.FLOOR, left, Aval.Const(right),true);
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(124, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal Aval FLOORaiaA(Aval left, int right, Apl apl) => Dyadic(apl, DSF.FLOOR, left, new Aval(right),true);
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(130, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal Aval FLOORadaA(Aval left, double right, Apl apl) => Dyadic(apl, DSF.FLOOR, left, new Aval(right),true);
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(136, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal Aval FLOORaaaA(Aval left, Aval right, Apl apl) => Dyadic(apl, DSF.FLOOR, left, right,true);
        
        /// <summary>
        /// The monadic floor of a bool or an int is the value itself, since both are already whole.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(164, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal bool FLOORbb(bool right) => right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(173, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal int FLOORii(int right) => right;
        /// <summary>
        /// Floors in double and rejects results outside the int range before the cast, so 3e9
        /// raises an overflow instead of wrapping.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(182, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal int FLOORdiT(double right, double ct) { var ndouble = Floorsub(right,ct); if (ndouble < int.MinValue || ndouble > int.MaxValue) ThrowOverflowException(); return (int) ndouble; }
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(198, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal double FLOORddT(double right, double ct) => Floorsub(right, ct);
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(207, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexFLOOR.cs")] static internal Aval FLOORaaA(Aval right, Apl apl) => Monadic(apl, MSF.FLOOR, right);

        #endregion SCEXPRIMS

        /********************************************************************/
        /*==============================================================PRIMS*/
        /********************************************************************/
        #region PRIMS
        [MethodImpl(MethodImplOptions.AggressiveInlining)] static int submin(int a, int b) => (a < b ? a : b);
        /// <summary>
        /// Returns b whenever a &lt; b is false. On ties, and whenever either double is NaN, the
        /// right operand is the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)] static double submin(double a, double b) => (a < b ? a : b);

        /// <summary>
        /// Tolerant floor: rounds r to the nearest whole n, then steps down one only when r lies
        /// more than quadct times |n| below n.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        static internal double Floorsub(double r, double quadct)
        {
            double n = 0.0;
            // From 2^52 up every double is whole, and r + 0.5 could round up past it.
            if (r >= 4503599627370496.0 || r <= -4503599627370496.0) return r;
            // Adding 0.5 before taking the whole part rounds to the nearest whole number.
            // Negatives are mirrored through 0.5 - r, so -2.3 gives 2.8, whole part 2, and n = -2.
            if (r >= 0.0) Num.modf(r + 0.5, out n);
            else { Num.modf(0.5 - r, out n); n = -n; }
            // t is n minus quadct times |n|, the lowest value still treated as equal to n. When n
            // is 0 the scale is 1, which gives -quadct.
            double t = n > 0 ? n - n * quadct : n < 0 ? n + n * quadct : -quadct;
            // With quadct = 1e-13, 2.7 rounds to 3 and lies below t, so it becomes 2. The value
            // 2.9999999999999996 stays above t and floors to 3. For -2.3, n = -2 and r < t, so the
            // result is -3.
            if (r < t) --n;
            return n;
        }
        #endregion PRIMS
    }
}
