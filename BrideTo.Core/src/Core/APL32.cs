using System;
using System.Runtime.InteropServices;
using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// The 32-bit interpreter helper process (BrideTo32.exe, Windows only) that serves the ⎕-names of
    /// Q32, reached through the shared-memory hub MmfHub (apl.A32).
    /// </summary>
    internal class APL32
    {
        private readonly Apl Apl;
        internal MmfHub Hub { get; }

        /// <summary>Starts the helper; off Windows it refuses with its Apl32Error.</summary>
        internal APL32(Apl apl)
        {
            Apl = apl;
            if (!OperatingSystem.IsWindows()) throw Unported();
            Hub = new MmfHub(apl);
            Hub.Start();
        }

        internal Aval QuadGet(Q32 qnum) => throw Unported();

        internal void QuadSet(Q32 qnum, Aval value) => throw Unported();

        internal Aval QuadCall(Q32 qnum, Aval right, Aval left = null) => throw Unported();

        /// <summary>The helper's call stack, one text per frame, for )SI.</summary>
        internal Aval GetApxStack() => throw Unported();

        /// <summary>The SI text of the helper's frame that made the callback or call with this sequence.</summary>
        internal string GetApxFrame(long sequence) => throw Unported();

        /// <summary>Tells the helper that its callback with this sequence has ended.</summary>
        internal void OnDone(long sequence) => throw Unported();

        internal void ReleaseRootFrame() => throw Unported();

        internal void EnableMessages(bool enable) => Hub.EnableMessages(enable);

        /// <summary>Hands the hub the wait counts of ⎕WC.</summary>
        internal void SetWC()
        {
            Hub.WcInnerLoopCount = Apl.WcInnerLoopCount;
            Hub.WcOuterLoopCount = Apl.WcOuterLoopCount;
            Hub.WcAfterLoopCount = Apl.WcAfterLoopCount;
        }

        /// <summary>The requests to the helper are not served: they report an APL32 ERROR.</summary>
        private static Apl32Error Unported()
            => new($"The 32-bit helper's requests are not available in the {RuntimeInformation.OSDescription} operating system");
    }
}
