/*
 * Handles )PORTS by throwing DeprecatedFeature with an empty message, so no listing is produced.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Ports, "CodeBy: Robin", "CheckBy: Dana", "Done")]
        #region )PORTS  - list workspaces which are by default in APL-WSPATH
        void OnPorts()
        {
            //
            // )PORTS has been replaced by )LIBS.
            //
            throw new DeprecatedFeature("");
        }
        #endregion
    }
}
