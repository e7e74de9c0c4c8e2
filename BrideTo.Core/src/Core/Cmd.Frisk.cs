/*
 * Handles )FRISK. With no argument it runs Frisker.Frisk over the workspace and prints either No
 * problems detected or Errors detected: followed by its text. REPAIR in any case throws
 * NonceError, and any other argument gives INCORRECT COMMAND.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Frisk, "CodeBy: Dana", "Need to resolve some **FIXME** item(s)")]
        void OnFrisk()
        {
            string input = Args.ToString().Trim().ToLower();
            bool repair = input == "repair";
            if (input.Length > 0 && ! repair)
            {
                IncorrectCommand();     // Only repair allowed as arg.
                return;
            }
            if (repair)
            {
                throw new NonceError("The )FRISK REPAIR command is not yet functional");
            }

            string result = Frisker.Frisk(Apl);
            if (result.Length == 0)
            {
                Out("No problems detected");
                return;
            }
            Out("Errors detected:" + result);
        }
    }
}
