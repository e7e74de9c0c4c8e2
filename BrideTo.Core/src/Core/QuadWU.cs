/*
 * Reports ⎕WU as the managed heap size, read without forcing a collection, minus Aval.PoolSize(),
 * returned as a double.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.WU, "CodeBy: Avery", "Done")]
        internal static Aval WU(Apl apl) { return new Aval((double)GetWU()); }

        internal static long GetWU()
        {
            return System.GC.GetTotalMemory(false) - Aval.PoolSize();
        }
    }
}
