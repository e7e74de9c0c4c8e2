/*
 * Handles )MKDIR and )MD by passing the argument text to Quad.MKDIR.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.MkDir, "CodeBy: Robin", "Done")]
        void OnMkDir()
        {
            Quad.MKDIR(Apl, null, new Aval(Args.ToString()));
        }
    }
}
