namespace BrideTo.Core
{
    partial class Cmd
    {
#pragma warning disable CS0612 // Type or member is obsolete
        [DevStatus(SysCmd.Store, "CodeBy: Dana", "Done", "Need to resolve some **FIXME** item(s)")]
        #region )STORE, )PSTORE - store/overwrite one object(s)
        /// <summary>
        /// Execute )STORE and )PSTORE system command (copy all objects from library
        /// to cur env)
        /// </summary>
        void OnStore()
        {
            WsMgr.CopyOpts opts;

            switch (CmdName)
            {
                // Same options as )COPY, but Store is used and no doCopy flag is given.
                case "store":                         // read only if variable does not exist
                    opts = WsMgr.CopyOpts.Normal;
                    break;

                case "pstore":                        // read protected using same rules as copy
                    opts = WsMgr.CopyOpts.Protected;
                    break;

                default:
                    IncorrectCommand();
                    return;
            }

            //
            // If paths are not case sensitive, leading/trailing blanks are trimmed.
            //
            string storePath = Args.Substring(0);
            if (!Apl.aplSysState.PathCase)
            {
                storePath = storePath.Trim();
            }

            var reader = new WsMgr(Apl);
            string result = reader.Store(storePath, opts);

            Apl.OnOutput(result);
        }
        #endregion
#pragma warning restore CS0612 // Type or member is obsolete
    }
}
