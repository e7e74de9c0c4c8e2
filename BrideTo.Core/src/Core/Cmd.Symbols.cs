namespace BrideTo.Core
{
    partial class Cmd
    {
        #region )SYMBOLS -- Similar to '⎕NL'

        /// <summary>
        /// Display the number of symbols that are defined in the global symbol
        /// table
        /// </summary>
        [DevStatus(SysCmd.Symbols, "CodeBy: Robin", "Done")]
        private void OnSymbols()
        {
            Apl arg = Apl;
            string wsName = Apl.WsName;
            int i = 0;

            // The first non-blank character chooses the form: '@' for a saved workspace, nothing
            // for the current one, or digits.
            char ch = Args.SkipWhite(ref i);
            if (ch == '@')
            {
                wsName = Apl.NormalizeWsName(Args.Substring(++i), true, false);

                if (wsName.Length > 0)
                {
                    // With an empty name after '@' the current workspace is counted.
                    arg = WsMgr.Read(wsName);
                }
            }
            else if (ch != 0)
            {
                int depth = 0;
                i = 0;
                while (Parser.IsDig(Args[i])) depth = depth * 10 + (Args[i++] & 0xf);

                // Only digits are accepted; the number is parsed but then ignored, because any
                // valid depth is at least 0.
                if (i < Args.Length || depth < 0)
                {
                    IncorrectCommand();
                    return;
                }

                if (depth >= 0)
                {
                    Out("OBSOLETE COMMAND. IGNORED.");
                    return;
                }
            }

            // Apl instance was read in from a file or if a null string was passed as the 
            // arg, the instance is the current.
            int count = arg.SymTab.Count;

            // Output names the workspace only when it was read from a file.
            if (arg == Apl)
            {
                Out($"IS {count}");
            }
            else
            {
                Out($"IS {count} @ {wsName}");
            }
        }
        #endregion
    }
}
