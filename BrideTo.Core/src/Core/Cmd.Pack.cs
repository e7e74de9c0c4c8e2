using System;
using System.Runtime;

using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Pack, "CodeBy: Robin", "CheckBy: Dana", "Done")]
        void OnPack()
        {
            // Clear the pool so that the release of memory above has a chance to move to the LargeObjectHeap.
            // Which can subsequently be compacted down.
            GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
            // The pool is purged first, so pooled arrays become garbage that this collection can
            // reclaim.
            Aval.PurgePool();
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
        }
    }
}
