#nullable disable

using System.Runtime.CompilerServices;
using System.Runtime.Intrinsics;
using System.Runtime.Intrinsics.X86;
using BrideTo.Data;
using AlbeTix.Collections;

namespace BrideTo.Core
{
    public partial class Prim
    {
        /********************************************************************/
        /*================================================================SCEX*/
        /********************************************************************/
        #region SCEXPRIMS
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(38, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal bool GTHANssb(string left, string right) => 0 < left.CompareTo(right);
        /// <summary>
        /// The string is wrapped with new Aval and placed on the left, so Dyadic sees the same
        /// operand order as the caller gave.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(43, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal Aval GTHANsaaA(string left, Aval right, Apl apl) => Dyadic(apl, DSF.GTHAN, new Aval(left), right,true);
        /// <summary>
        /// Booleans are compared as 0 and 1, so only `1 &gt; 0` yields true.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(52, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal bool GTHANbbb(bool left, bool right) => ToInt(left) > ToInt(right);
        /// <summary>
        /// The bool becomes 0 or 1 and is compared exactly with the int. Example: true against 0
        /// gives 1 &gt; 0, true; true against 1 gives 1 &gt; 1, false.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(57, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal bool GTHANbib(bool left, int right) => ToInt(left) > right;
        /// <summary>
        /// When a double is involved, the result is `apl.Comp(...) &gt; 0`. Left and right that
        /// `apl.Comp` reports as equal therefore give false.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(62, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal bool GTHANbdbA(bool left, double right, Apl apl) => apl.Comp(ToDouble(left), right) > 0;
        /// <summary>
        /// A bool operand is wrapped through Aval.Const, while int, double and string operands use
        /// the Aval constructor; the same split appears in GTHANabaA.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(67, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal Aval GTHANbaaA(bool left, Aval right, Apl apl) => Dyadic(apl, DSF.GTHAN, Aval.Const(left), right,true);
        /// <summary>
        /// The bool on the right becomes 0 or 1 before an exact comparison. Example: 2 against true
        /// gives 2 &gt; 1, true; 0 against false gives 0 &gt; 0, false.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(76, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal bool GTHANibb(int left, bool right) => left > ToInt(right);
        /// <summary>
        /// An int with an int uses a plain exact `&gt;`. No tolerance applies, since both sides are
        /// whole numbers.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(81, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal bool GTHANiib(int left, int right) => left > right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(86, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal bool GTHANidbA(int left, double right, Apl apl) => apl.Comp(ToDouble(left), right) > 0;
        /// <summary>
        /// The int is wrapped as an Aval on the left and the pair is left to Dyadic, which handles
        /// any shape the array has.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(91, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal Aval GTHANiaaA(int left, Aval right, Apl apl) => Dyadic(apl, DSF.GTHAN, new Aval(left), right,true);
        /// <summary>
        /// The bool is widened to 0.0 or 1.0 so that it can be compared through `apl.Comp` with the
        /// double.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(100, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal bool GTHANdbbA(double left, bool right, Apl apl) => apl.Comp(left, ToDouble(right)) > 0;
        /// <summary>
        /// The int is widened to double on the right, so a pair that apl.Comp treats as equal, such
        /// as 2.0 against 2, gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(105, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal bool GTHANdibA(double left, int right, Apl apl) => apl.Comp(left, ToDouble(right)) > 0;
        /// <summary>
        /// Strictly greater requires a positive result from `apl.Comp`. A zero result counts as
        /// equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(110, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal bool GTHANddbA(double left, double right, Apl apl) => apl.Comp(left, right) > 0;
        /// <summary>
        /// The double is wrapped as an Aval on the left and the rest of the work goes to Dyadic.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(115, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal Aval GTHANdaaA(double left, Aval right, Apl apl) => Dyadic(apl, DSF.GTHAN, new Aval(left), right,true);
        /// <summary>
        /// A string paired with an array has no scalar path and is dispatched generally.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(124, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal Aval GTHANasaA(Aval left, string right, Apl apl) => Dyadic(apl, DSF.GTHAN, left, new Aval(right), true);
        /// <summary>
        /// Here the array is on the left and the bool, wrapped through Aval.Const, goes on the
        /// right, so the order of the comparison is kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(129, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal Aval GTHANabaA(Aval left, bool right, Apl apl) => Dyadic(apl, DSF.GTHAN, left, Aval.Const(right),true);
        /// <summary>
        /// The int is wrapped on the right, so this computes array &gt; int and not the reverse.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(134, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal Aval GTHANaiaA(Aval left, int right, Apl apl) => Dyadic(apl, DSF.GTHAN, left, new Aval(right),true);
        /// <summary>
        /// The double is wrapped on the right and passed with the array to Dyadic under DSF.GTHAN,
        /// like the other array wrappers here.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(139, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal Aval GTHANadaA(Aval left, double right, Apl apl) => Dyadic(apl, DSF.GTHAN, left, new Aval(right),true);
        /// <summary>
        /// When both arguments are arrays, they go straight to the general dyadic dispatcher.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(144, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexGTHAN.cs")] static internal Aval GTHANaaaA(Aval left, Aval right, Apl apl) => Dyadic(apl, DSF.GTHAN, left, right,true);
        #endregion SCEXPRIMS
    }
}
