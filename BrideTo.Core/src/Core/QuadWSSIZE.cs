/*
 * Reports as ⎕WSSIZE the total memory, in bytes, that the .NET garbage collector considers
 * available, converted to a double.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.WSSIZE, "CodeBy: Avery", "Done")]
        internal static Aval WSSIZE(Apl apl) { return new Aval((double)GetWSSIZE()); }

        internal static long GetWSSIZE()
        {
            return System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
        }
    }
}
