/*
 * Handles )CRASH by calling InterpFail with a fixed message and the current stack trace.
 */
namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Crash, "CodeBy: Dana", "CheckBy: Dana", "Done")]
        void OnCrash()
        {
            Apl.InterpFail("The )CRASH command caused an intentional failure",
                    System.Environment.StackTrace);
        }
    }
}
