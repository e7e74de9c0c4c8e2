/*
 * Handles )SAVE and its variants by mapping the command name to WsMgr.SaveOpts and printing the
 * text that WsMgr.Save returns. The C forms first strip DceasInfo from every function's code
 * block. The OVER forms overwrite, SAVEUP adds Upgrade to Overwrite, PSAVE saves protected, and
 * RSAVE throws DeprecatedFeature.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
#pragma warning disable CS0612 // Type or member is obsolete
        [DevStatus(SysCmd.Save, "CodeBy: Dana", "Done")]
        #region )SAVE - save workspace
        void OnSave()
        {
            WsMgr.SaveOpts opts;
            switch (CmdName)
            {
                case "csave":

                    // This runs before the path is read or any save is attempted. The stripped
                    // info is therefore gone from the live workspace even if the save later fails.
                    RemoveFnEdHist();
                    opts = WsMgr.SaveOpts.Normal;
                    break;

                case "csaveover":
                    RemoveFnEdHist();
                    opts = WsMgr.SaveOpts.Overwrite;
                    break;

                case "save":
                    opts = WsMgr.SaveOpts.Normal;
                    break;

                case "psave":
                    opts = WsMgr.SaveOpts.Protected;
                    break;

                case "saveover":
                    opts = WsMgr.SaveOpts.Overwrite;
                    break;

                case "saveup":
                    // Upgrade is always combined with Overwrite.
                    opts = WsMgr.SaveOpts.Overwrite | WsMgr.SaveOpts.Upgrade;
                    break;

                case "rsave":
                    throw new DeprecatedFeature("");

                default:
                    IncorrectCommand();
                    return;
            }
            //
            // If paths are not case sensitive, leading/trailing blanks are trimmed.
            //
            string savePath = Args.Substring(0);
            if (!Apl.aplSysState.PathCase)
            {
                savePath = savePath.Trim();
            }

            var writer = new WsMgr(Apl);
            string result = writer.Save(savePath, opts);

            Apl.OnOutput(result);
        }

        /// <summary>
        /// Walks the whole symbol table. Only symbols with code whose block carries DceasInfo are
        /// touched, and each such block is written back through SetCodeBlock after its field is set
        /// to null.
        /// </summary>
        private void RemoveFnEdHist()
        {
            foreach (var entry in Apl.SymTab.Table)
            {
                var sym = entry.Value;
                if (sym.HasCode)
                {
                    var cb = sym.GetCodeBlock();
                    if (cb != null && cb.DceasInfo != null)
                    {
                        cb.DceasInfo = null;
                        sym.SetCodeBlock(cb);
                    }
                }
            }
        }
        #endregion
#pragma warning restore CS0612 // Type or member is obsolete
    }
}
