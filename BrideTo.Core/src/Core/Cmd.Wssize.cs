/*
 * Handles )WSSIZE by printing IS followed by the value from Quad.GetWSSIZE.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Wssize, "CodeBy: Dana", "Done")]
        void OnWssize()
        {
            Apl.OnOutput($"IS {Quad.GetWSSIZE()}");
        }
    }
}
