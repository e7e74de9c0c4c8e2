/*
 * Handles )RESET (alias )SIC) and )WRESET (alias )WSIC), and both end in Apl.CmdReset. )RESET
 * takes an optional positive count, using -1 when it is absent, and clears any ResetAction.
 * )WRESET takes no argument, calls ResetA32, and installs a ResetAction that calls ClearA32Damage
 * and prints a message.
 */
namespace BrideTo.Core
{
    partial class Cmd
    {
        #region )RESET - Clear the stack (Was CLEAR WS in legacy)
        [DevStatus(SysCmd.Reset, "CodeBy: Dana", "Done")]
        void OnReset()
        {
            Apl.CheckNotQuadInput();

            if (GetNum(out int depth))
            {
                // A zero or negative count, as in )RESET 0, is refused.
                if (depth <= 0)
                {
                    IncorrectCommand();
                    return;
                }
            }
            else
            {
                // A non-numeric token is not consumed, so IsMore below finds it; for example,
                // )RESET X gives INCORRECT COMMAND.
                depth = -1;
            }

            if (IsMore)
            {
                IncorrectCommand();
                return;
            }
            Apl.ResetAction = null;
            Apl.CmdReset(depth);
        }

        [DevStatus(SysCmd.WReset, "CodeBy: Dana", "Done")]
        void OnWReset()
        {
            if (IsMore)
            {
                IncorrectCommand();
                return;
            }
            Apl.ResetA32();
            // The action is stored before CmdReset is called.
            Apl.ResetAction = () => 
                {
                    Apl.ClearA32Damage();
                    Apl.OnOutput("Windows subsystem has been reset");
                };
            Apl.CmdReset(-1);
        }

        #endregion
    }
}
