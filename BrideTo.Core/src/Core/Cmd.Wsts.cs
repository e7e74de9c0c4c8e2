using System;

using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Wsts, "CodeBy: Dana", "Done")]
        void OnWsts()
        {
            Apl arg = Apl;
            string wsName = Apl.WsName;
            int i = 0;

            char ch = Args.SkipWhite(ref i);
            if (ch == '@')
            {
                wsName = Apl.NormalizeWsName(Args.Substring(++i), true, false);
                if (wsName.Length > 0)
                {
                    arg = WsMgr.Read(wsName);
                }
            } else if (ch != 0)
            {
                // Any argument other than "@ path" is rejected.
                throw new ArgumentError("");
            }

            // Apl instance was read in from a file or if a null string was passed as the 
            // arg, the instance is the current.
            DateTime ts = arg.WsTs;

            if (arg == Apl)
            {
                // The timestamp is formatted by the workspace it belongs to.
                Out($"IS {arg.FormatTs(ts)}");
            }
            else
            {
                Out($"IS {arg.FormatTs(ts)} @ {wsName}");
            }
        }
    }
}
