/*
 * Handles )EVLEVEL. With no argument it prints the current level as a number. Otherwise it needs
 * the stack at FNEOS and accepts only 0, 1 or 2, printing WAS and NOW and then reflowing with the
 * unchanged FlowState.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Evlevel, "CodeBy: Robin", "Done")]
        private void OnEvlevel()
        {
            if (Args.Length == 0)
            {
                Out($"IS {(int)Apl.EvLevel}");
                return;
            }
            if (Apl.Si.Type != SiType.FNEOS)
            {
                Error("Execute )RESET before running )EVLEVEL command");
                return;
            }
            // Text that isn't an integer, such as )EVLEVEL X, becomes -1. It therefore fails the
            // range test and throws ArgumentError before anything changes.
            var success = int.TryParse(Args.ToString(), out int level);
            if (!success)
                level = -1;     // invalid

            if (level >= 0 && level < 3)
            {
                Out($"WAS {(int)Apl.EvLevel}");

                Apl.EvLevel = (EvLevel)level;
                Out($"NOW {(int)Apl.EvLevel}");
            }
            else
                throw new ArgumentError("");

            Apl.ReflowWs(Apl.FlowState);
        }
    }
}
