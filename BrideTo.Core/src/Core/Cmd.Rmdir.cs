/*
 * Handles )RMDIR and )RD by passing the argument text to Quad.RMDIR.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.RmDir, "CodeBy: Robin", "Done")]
        void OnRmDir()
        {
            Quad.RMDIR(Apl, null, new Aval(Args.ToString()));
        }
    }
}
