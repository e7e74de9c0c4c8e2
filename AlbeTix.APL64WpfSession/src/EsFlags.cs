/*
 * Defines the debug event stop options as flags, one bit each, so any set of options is held and
 * tested as a single integer.
 */
using System;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// The debug event stop options as one flag word (AplDebugEventStopsOptions.DebugEventStopsFlag):
    /// one bit per option of the event stops dialog.
    /// </summary>
    [Flags]
    public enum EsFlags
    {
        None = 0,
        EnableEventStops = 0x1,
        STOP_SUPPRESS_ERRHANDLE_AT_SUSPEND = 0x2,
        /// <summary>
        /// Each of the immediate, local, remote and callback groups has a base stop bit followed by
        /// three error bits; for example, EnableEventStops | STOP_LOCAL gives 0x41.
        /// </summary>
        STOP_IMMEDIATE = 0x4,
        STOP_IMMEDIATE_ERR_BEFORE_HANDLING = 0x8,
        STOP_IMMEDIATE_ERR_BEFORE_EXIT_TO_SIGNAL = 0x10,
        STOP_IMMEDIATE_ERR_BEFORE_BRANCH = 0x20,
        STOP_LOCAL = 0x40,
        STOP_LOCAL_ERR_BEFORE_HANDLING = 0x80,
        STOP_LOCAL_ERR_BEFORE_EXIT_TO_SIGNAL = 0x100,
        STOP_LOCAL_ERR_BEFORE_BRANCH = 0x200,
        STOP_REMOTE = 0x400,
        STOP_REMOTE_ERR_BEFORE_HANDLING = 0x800,
        STOP_REMOTE_ERR_BEFORE_EXIT_TO_SIGNAL = 0x1000,
        STOP_REMOTE_ERR_BEFORE_BRANCH = 0x2000,
        STOP_CALLBACK = 0x4000,
        STOP_CALLBACK_ERR_BEFORE_HANDLING = 0x8000,
        STOP_CALLBACK_ERR_BEFORE_EXIT_TO_SIGNAL = 0x10000,
        STOP_CALLBACK_ERR_BEFORE_BRANCH = 0x20000,
        DebugEventStops_LineChanged = 0x40000
    }
}
