using System;

namespace BrideTo.Core
{
    /// <summary>
    /// Apl: ⎕PROFILE, the ⎕MF monitor and the timers. Profiling is off (NoProfile) until ⎕PROFILE
    /// turns it on; the first time, ProfileCodes is made (ProfileInit).
    /// </summary>
    public partial class Apl
    {
        internal bool NoProfile { get; set; } = true;
        internal bool ProfileInit { get; set; } = true;
        internal ProfileItem[] ProfileCodes { get; set; }
        internal ProfileItem ProfileLoaded { get; set; }
        internal long ProfileTime { get; set; }
        internal long ProfileGcPause { get; set; }
        internal long ProfileGcPauseStart { get; set; }
        internal long ProfileGcPauseEnd { get; set; }

        // ⎕MF: the clock, its milliseconds per tick and mode, and whether monitoring is on.
        internal bool MfEnabled { get; set; }
        internal bool MfExtended { get; set; }
        internal MfTimeProc MfGetTime { get; set; } = GetTickCount;
        internal double MfMsPerTick { get; set; } = 1;
        internal int MfTimeMode { get; set; } = 1;

        // ⎕WC: the wait counts of the 32-bit helper's message loop.
        internal int WcInnerLoopCount { get; set; }
        internal int WcOuterLoopCount { get; set; }
        internal int WcAfterLoopCount { get; set; }

        /// <summary>⎕IT64 'TuneDS': above this count of functions the fast method cache is used.</summary>
        internal int tuneDS { get; set; }

        internal static long GetTickCount() => Environment.TickCount64;

        /// <summary>A time stamp as the session shows it, in local time.</summary>
        internal string FormatTs(DateTime ts) => ts.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
    }
}
