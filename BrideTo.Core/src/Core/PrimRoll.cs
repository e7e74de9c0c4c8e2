using BrideTo.Data;
using System;
using System.Runtime.CompilerServices;

namespace BrideTo.Core
{
    /// <summary>
    /// Primitive implementations. A Primitive work on items (Avals). It has no
    /// knowledge of the stack, nor tokens. It has no knowledge of nets.
    /// </summary>
    partial class Prim
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DevStatus(MSF.QUERY, "CodeBy: Casey", "Done", "TestBy: Morgan", "TestBy: Riley", "TestBy: Quinn")]
        internal static int RollInt(Apl apl, int right)
        {
            // The result is an integer from QuadIO to right - 1 + QuadIO. A zero argument throws
            // OverflowException, and a negative one throws DomainError.
            if(right > 0)
            {
                return apl.PseudorandomGen.GenInt(right) + apl.QuadIO;
            }
            else
            if(right == 0)
            {
                throw new OverflowException();
            }
            else throw new DomainError("");
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static double RollDouble(Apl apl, double right)
        {
            // Only near-integer values are accepted, and the argument is replaced by its rounded
            // value. Zero gives a value with no index-origin offset added.
            if(Num.neardint(right, out right))
            {
                if(right == 0d)
                {
                    return apl.PseudorandomGen.GenDouble(right, true);
                }
                else return apl.PseudorandomGen.GenDouble(right, false) + apl.QuadIO;
            }
            else throw new DomainError("");
        }
    }
}
