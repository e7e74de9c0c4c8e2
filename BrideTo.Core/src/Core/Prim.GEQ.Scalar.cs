/*
 * Implements APL greater-than-or-equal for scalar pairs of string, bool, int and double, and
 * passes to Dyadic with DSF.GEQ whenever either side is an Aval. Strings are ordered by
 * String.CompareTo, which is culture-sensitive, and a null right string counts as smaller. Pairs
 * made only of bools and ints compare exactly through ToInt. Any pair with a double is widened to
 * double and decided by the sign of apl.Comp, so those overloads need the Apl instance.
 */
#nullable disable

using System.Runtime.CompilerServices;
using System.Runtime.Intrinsics;
using System.Runtime.Intrinsics.X86;
using BrideTo.Data;
using AlbeTix.Collections;
using Microsoft.VisualBasic;

namespace BrideTo.Core
{
    public partial class Prim
    {
        /********************************************************************/
        /*================================================================SCEX*/
        /********************************************************************/
        #region SCEXPRIMS

        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(38, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal bool GEQssb(string left, string right) => left.CompareTo(right) >= 0;
        /// <summary>
        /// A string against an Aval is wrapped with new Aval and left to Dyadic.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(44, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal Aval GEQsaaA(string left, Aval right, Apl apl) => Dyadic(apl, DSF.GEQ, new Aval(left), right,true);
        /// <summary>
        /// Bools are compared through ToInt because C# defines no ordering operators on bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(54, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal bool GEQbbb(bool left, bool right) => ToInt(left) >= ToInt(right);
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(60, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal bool GEQbib(bool left, int right) => ToInt(left) >= right;
        /// <summary>
        /// With a double involved, the decision comes from apl.Comp's three-way result tested
        /// against zero, not from the &gt;= operator. Whatever rule Comp applies to doubles
        /// therefore decides ties.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(66, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal bool GEQbdbA(bool left, double right, Apl apl) => apl.Comp(ToDouble(left), right) >= 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(72, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal Aval GEQbaaA(bool left, Aval right, Apl apl) => Dyadic(apl, DSF.GEQ, Aval.Const(left), right,true);
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(82, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal bool GEQibb(int left, bool right) => left >= ToInt(right);
        /// <summary>
        /// Int against int is exact and needs no Apl instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(88, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal bool GEQiib(int left, int right) => left >= right;
        /// <summary>
        /// The int is widened to double so it can go to apl.Comp alongside the double.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(94, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal bool GEQidbA(int left, double right, Apl apl) => apl.Comp(ToDouble(left), right) >= 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(100, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal Aval GEQiaaA(int left, Aval right, Apl apl) => Dyadic(apl, DSF.GEQ, new Aval(left), right,true);
        /// <summary>
        /// The right bool or int is widened to double before apl.Comp, and the result is still a
        /// plain bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(110, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal bool GEQdbbA(double left, bool right, Apl apl) => apl.Comp(left, ToDouble(right)) >= 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(116, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal bool GEQdibA(double left, int right, Apl apl) => apl.Comp(left, ToDouble(right)) >= 0;
        /// <summary>
        /// Two doubles also go through apl.Comp and never through the &gt;= operator.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(122, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal bool GEQddbA(double left, double right, Apl apl) => apl.Comp(left, right) >= 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(128, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal Aval GEQdaaA(double left, Aval right, Apl apl) => Dyadic(apl, DSF.GEQ, new Aval(left), right,true);
        /// <summary>
        /// In the Aval-left overloads, bool uses Aval.Const while string, int and double use new
        /// Aval.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(138, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal Aval GEQasaA(Aval left, string right, Apl apl) => Dyadic(apl, DSF.GEQ, left, new Aval(right),true);
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(144, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal Aval GEQabaA(Aval left, bool right, Apl apl) => Dyadic(apl, DSF.GEQ, left, Aval.Const(right),true);
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(150, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal Aval GEQaiaA(Aval left, int right, Apl apl) => Dyadic(apl, DSF.GEQ, left, new Aval(right),true);
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(156, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal Aval GEQadaA(Aval left, double right, Apl apl) => Dyadic(apl, DSF.GEQ, left, new Aval(right),true);
        /// <summary>
        /// Both operands are already Avals, so only the routine and the function code are added.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(162, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGEQ.cs")] static internal Aval GEQaaaA(Aval left, Aval right, Apl apl) => Dyadic(apl, DSF.GEQ, left, right,true);
        #endregion SCEXPRIMS
    }
}
