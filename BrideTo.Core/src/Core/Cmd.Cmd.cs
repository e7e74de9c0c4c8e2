/*
 * Handles )CMD and )CMDA by running the argument text through Quad.DosCmd, with the A form passing
 * admin as true. The run happens inside Apl.Wait with a status label and a second callback that
 * cancels the token given to DosCmd. The cancellation source is disposed when the method returns.
 */
using BrideTo.Base;

namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Cmd, "CodeBy: Robin", "CodeBy: Dana", "Done")]
        #region )CMD  - Process command
        void OnCmd()
        {
            bool admin = false;

            switch (CmdName)
            {
                case "cmd":
                    break;

                case "cmda":

                    admin = true;
                    break;

                default:
                    IncorrectCommand();
                    return;
            }

            using var cancellationSource = new System.Threading.CancellationTokenSource();
            var cancellationToken = cancellationSource.Token;

            Apl.Wait(Who.User, Who.Any,
                si => "<[⎕CMD]",
                () =>
                {
                    Quad.DosCmd(Args.ToString(), 0, admin, Apl, cancellationToken);
                },
                () =>
                {
                    cancellationSource.Cancel();
                });
        }
        #endregion
    }
}
