/*
 * Holds mutable per-node bookkeeping: an owner node index and flags that default to ntFunc. It
 * also keeps first, catch and final statement indices, a pop count and a depth, all starting at
 * zero.
 */
using System;

namespace BrideTo.Core
{
    internal class FnNode
    {
        internal int OwnerNode { get; set; }
        internal FnNodeFlags Flags { get; set; } = FnNodeFlags.ntFunc;
        internal int FirstStmt { get; set; } = 0;
        internal int CatchStmt { get; set; } = 0;
        internal int FinalStmt { get; set; } = 0;
        internal int PopCount { get; set; } = 0;
        internal int Depth { get; set; } = 0;

        public FnNode()
        {
        }
    }
}
