/*
 * Handles the workspace load commands. )LOAD and )XLOAD differ by RunLx versus NoLx, and the W
 * forms pass doLoad as false to WsMgr.Load. The spellings laod and xlaod are accepted as aliases.
 * The execute cache is cleared before WsMgr.Load is called with the argument text as the path.
 */
using BrideTo.Base;
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
#pragma warning disable CS0612 // Type or member is obsolete
        [DevStatus(SysCmd.Load, "CodeBy: Dana", "Done")]
        #region )LOAD, )XLOAD and )WLOAD - dump symbol table on output

        /// <summary>
        /// Execute system loading commands )LOAD, )XLOAD and )WLOAD
        /// </summary>
        void OnLoad()
        {
            // This check comes before any state is touched, so a refused load leaves the caches
            // intact.
            Apl.CheckNotQuadInput();
            bool doLoad = true;
            WsMgr.LoadOpts opts;

            switch (CmdName)
            {
                case "load":
                case "laod":
                    opts = WsMgr.LoadOpts.RunLx;
                    break;

                case "wload":
                    doLoad = false;
                    opts = WsMgr.LoadOpts.RunLx;
                    break;

                case "xload":
                case "xlaod":
                    opts = WsMgr.LoadOpts.NoLx;
                    break;

                case "wxload":
                    doLoad = false;
                    opts = WsMgr.LoadOpts.NoLx;
                    break;

                default:
                    IncorrectCommand();
                    return;
            }

            //
            // If paths are not case sensitive, leading/trailing blanks are trimmed.
            //
            string loadPath = Args.Substring(0);
            if (!Apl.aplSysState.PathCase)
            {
                loadPath = loadPath.Trim();
            }

            // The cache is emptied before loading, so no cached execute entries survive into the
            // loaded workspace.
            Apl.ClearExecuteCache();

            var reader = new WsMgr(Apl);
            // The version and the second out value are discarded, and this method prints nothing
            // of its own.
            reader.Load(loadPath, opts, out SerVersion _, out _, doLoad);
        }
        #endregion
#pragma warning restore CS0612 // Type or member is obsolete
    }
}
