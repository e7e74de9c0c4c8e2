/*
 * Handles )EDIT and )ED by passing the argument text, taken through GetRest, to Apl.OnEdit with
 * false and null.
 */
using BrideTo.Base;

namespace BrideTo.Core
{
    partial class Cmd
    {
#pragma warning disable CS0618
        [DevStatus(SysCmd.Edit, "CodeBy: Dana", "Done")]
        #region )EDIT - call platform specific edit function in external process
        void OnEdit()
        {
            Apl.OnEdit(GetRest(), false, null);
        }
        #endregion
#pragma warning restore CS0618
    }
}
