/*
 * Handles )DROP by passing the argument text to Quad.DROP and printing the string it returns.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {

        [DevStatus(SysCmd.Drop, "CodeBy: Jordan", "Done", "CheckBy: Robin")]
        void OnDrop()
        {
            Apl.OnOutput(Quad.DROP(Apl, null, new Aval(Args.ToString())).GetString());
        }
    }
}
