/*
 * Handles )CHECK, which reports or switches the EnableCheck bit of the interpreter's FlowState.
 * With no argument it prints IS ON or IS OFF. With ON or OFF (trimmed, any case) it needs the
 * stack at FNEOS, prints WAS and NOW, and passes the new flags to ReflowWs. Any other word gives
 * INCORRECT COMMAND and changes nothing.
 */
namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Check, "CodeBy: Dana", "Done")]
        private void OnCheck()
        {
            var old = Apl.FlowState;
            string oldValue = (old & FlowState.EnableCheck) != 0 ? "ON" : "OFF";
            string value = Args.ToString().Trim().ToLower();

            if (value.Length == 0)
            {
                Apl.OnOutput($"IS {oldValue}");
                return;
            }
            if (Apl.Si.Type != SiType.FNEOS)
            {
                Error("Execute )RESET before running )CHECK command");
                return;
            }
            if (value == "on")
            {
                old |= FlowState.EnableCheck;
            }
            else if (value == "off")
            {
                old &= ~FlowState.EnableCheck;
            }
            else
            {
                IncorrectCommand();
                return;
            }

            Apl.OnOutput($"WAS {oldValue}");
            string newValue = (old & FlowState.EnableCheck) != 0 ? "ON" : "OFF";
            Apl.OnOutput($"NOW {newValue}");
            // The flags were edited on a local copy, so the change takes effect only here, after
            // WAS and NOW are printed.
            Apl.ReflowWs(old);
        }
    }
}
