/*
 * Handles )BREAK by calling Debugger.Break, which signals an attached debugger; any arguments are
 * ignored.
 */
using System.Diagnostics;

namespace BrideTo.Core
{
    internal partial class Cmd
    {
        [DevStatus(SysCmd.Break, "CodeBy: Dana", "Done")]
        #region )BREAK - trigger the debugger
        void OnBreak()
        {
            Debugger.Break();
        }
        #endregion
    }
}
