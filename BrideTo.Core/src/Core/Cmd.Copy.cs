using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
#pragma warning disable CS0612 // Type or member is obsolete
        [DevStatus(SysCmd.Copy, "CodeBy: Dana", "Done", "CheckBy: Dana")]
        #region )COPY, )PCOPY, )WCOPY and )WPCOPY - copy all objects from ws to cur env without overXose

        /// <summary>
        /// Execute )COPY system command (copy all objects from library to cur env)
        /// </summary>
        void OnCopy()
        {
            Apl.CheckNotQuadInput();
            bool doCopy = true;
            WsMgr.CopyOpts opts;

            // "copy" and "pcopy" copy objects; the w forms pass doCopy as false, with the same
            // protection options.
            switch (CmdName)
            {
                case "copy":                         // read only if variable does not exist
                    opts = WsMgr.CopyOpts.Normal;
                    break;

                case "pcopy":                        // read protected using same rules as copy
                    opts = WsMgr.CopyOpts.Protected;
                    break;

                case "wcopy":                        // read always
                    doCopy = false;
                    opts = WsMgr.CopyOpts.Normal;
                    break;

                case "wpcopy":                       // read protected always
                    doCopy = false;
                    opts = WsMgr.CopyOpts.Protected;
                    break;

                default:
                    IncorrectCommand();
                    return;
            }

            //
            // If paths are not case sensitive, leading/trailing blanks are trimmed.
            //
            string savePath = Args.Substring(0);
            // The trim happens only when paths are case-insensitive, so a case-sensitive path
            // keeps its blanks.
            if (!Apl.aplSysState.PathCase)
            {
                savePath = savePath.Trim();
            }

            var reader = new WsMgr(Apl);
            // Q.Undefined and null are passed for the remaining Copy arguments; the result text is
            // printed unchanged.
            string result = reader.Copy(savePath, opts, Q.Undefined, null, doCopy);

            Apl.OnOutput(result);
        }
        #endregion
#pragma warning restore CS0612 // Type or member is obsolete
    }
}
