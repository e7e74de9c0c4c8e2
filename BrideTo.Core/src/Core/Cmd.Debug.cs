/*
 * Handles )DEBUG, which reports or switches the EnableDebug bit of the interpreter's FlowState.
 * With no argument it prints IS ON or IS OFF. With ON or OFF (trimmed, any case) it needs the
 * stack at FNEOS, prints WAS and NOW, and passes the new flags to ReflowWs. Any other word gives
 * INCORRECT COMMAND.
 */
namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Debug, "CodeBy: Dana", "Done")]
        private void OnDebug()
        {
            var old = Apl.FlowState;
            string oldValue = (old & FlowState.EnableDebug) != 0 ? "ON" : "OFF";
            string value = Args.ToString().Trim().ToLower();

            if (value.Length == 0)
            {
                Apl.OnOutput($"IS {oldValue}");
                return;
            }
            if (Apl.Si.Type != SiType.FNEOS)
            {
                Error("Execute )RESET before running )DEBUG command");
                return;
            }
            if (value == "on")
            {
                old |= FlowState.EnableDebug;
            }
            else if (value == "off")
            {
                old &= ~FlowState.EnableDebug;
            }
            else
            {
                IncorrectCommand();
                return;
            }

            Apl.OnOutput($"WAS {oldValue}");
            string newValue = (old & FlowState.EnableDebug) != 0 ? "ON" : "OFF";
            Apl.OnOutput($"NOW {newValue}");
            // The flags were changed only on the local copy, so ReflowWs is what applies them; an
            // early return leaves FlowState as it was.
            Apl.ReflowWs(old);
        }
    }
}
