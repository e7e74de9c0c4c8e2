/*
 * Handles )CLEAR: it calls CheckNotQuadInput first, then empties both the execute cache and the
 * callback cache, and then has a new WsMgr clear the workspace.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
#pragma warning disable CS0612 // Type or member is obsolete
        [DevStatus(SysCmd.Clear, "CodeBy: Dana", "Done")]
        #region )CLEAR - clear all symbols
        internal void OnClear()
        {
            Apl.CheckNotQuadInput();
            Apl.ExecuteCache.ClearExecuteCache();
            Apl.CallbackCache.ClearExecuteCache();

            new WsMgr(Apl).Clear();
        }
        #endregion
#pragma warning restore CS0612 // Type or member is obsolete
    }
}
