/*
 * Handles )HELP by printing Not yet implemented and then INCORRECT COMMAND.
 */
namespace BrideTo.Core
{
    partial class Cmd
    {
        #region )HELP -- send a help file to the Apl Host
        [DevStatus(SysCmd.Help, "CodeBy: Robin", "Done")]
        internal void OnHelp()
        {
            Out("Not yet implemented");
            IncorrectCommand();
        }
        #endregion
    }
}
