/*
 * Handles )SI and )SINL, which both build output lines through SiBuilder within ⎕PW. )SI asks for
 * ShowImm and ShowCode, while )SINL asks for ShowNames and passes an extra true. The lines are
 * joined with the platform newline and printed only when there is at least one.
 */
using System;

namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Si, "CodeBy: Dana", "Done")]
        private void OnSi()
        {
            string[] output;

            if (CmdName == "si")
            {
                var builder = new SiBuilder(Apl);
                output = builder.Build(SiMode.ShowImm | SiMode.ShowCode, 0, 0, Apl.QuadPW);
            }
            else if (CmdName == "sinl")
            {
                var builder = new SiBuilder(Apl);
                output = builder.Build(SiMode.ShowNames, 0, 0, Apl.QuadPW, true);
            }
            else
            {
                IncorrectCommand();
                return;
            }
            if (output.Length > 0)
            {
                Apl.OnOutput(string.Join(Environment.NewLine, output));
            }
        }
    }
}
