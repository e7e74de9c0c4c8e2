/*
 * Implements APL less-than-or-equal for a string pair and a bool pair, and passes a string-Aval
 * pair to Dyadic with DSF.LEQ. The string test holds when CompareTo returns zero or less, that is,
 * when left sorts at or before right.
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

        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(37, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexLEQ.cs")] static internal bool LEQssb(string left, string right) => 0 >= left.CompareTo(right);
        /// <summary>
        /// A string against an Aval is wrapped with new Aval and decided by the array-level Dyadic
        /// routine.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(43, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexLEQ.cs")] static internal Aval LEQsaaA(string left, Aval right, Apl apl) => Dyadic(apl, DSF.LEQ, new Aval(left), right,true);
        /// <summary>
        /// Bools go through ToInt because C# has no ordering on bool; the test is exact and needs
        /// no Apl instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)][Prim(53, "C:\\Users\\dev\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Prim\\ScexLEQ.cs")] static internal bool LEQbbb(bool left, bool right) => ToInt(left) <= ToInt(right);


        #endregion SCEXPRIMS
    }
}
