namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Off, "CodeBy: Dana", "Done")]
        #region )OFF - sign off(I)
        /// <summary>
        /// Execute the )OFF system command
        /// Syntax:  )OFF
        ///    or    )OFF NO
        ///    or    )OFF YES
        /// Without YES the session is first asked whether it may stop.
        /// )OFF YES stops the session without asking.
        /// </summary>
        private void OnOff()
        {
            Apl.CheckNotQuadInput();
            string input = Args.ToString().ToLower();
            // Only exact "yes" stops unconditionally; "no" or nothing asks first and stops only if
            // the session agrees.
            if (input == "yes")
            {
                Apl.SessToApl?.FireOnStop(SessionStopFlags.eDoStop);
            }
            else if (input.Length == 0 || input == "no")
            {
                // With no session attached, the query counts as refused and nothing stops.
                if (Apl.SessToApl?.FireOnStop(SessionStopFlags.eQueryStop) ?? false)
                {
                    Apl.SessToApl.FireOnStop(SessionStopFlags.eDoStop);
                }
            }
            else
            {
                IncorrectCommand();
            }
        }
        #endregion
    }
}
