/*
 * Handles )PRO and )PROFILE by passing the argument text to Quad.PROFILE and printing the result
 * as a string.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Profile, "CodeBy: Dana", "Done")]
        private void OnProfile()
        {
            Aval result = Quad.PROFILE(Apl, null, new Aval(Args.ToString()));
            Out(result.GetString());
        }
    }
}
