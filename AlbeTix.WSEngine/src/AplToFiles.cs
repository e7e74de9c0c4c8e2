/*
 * Gives IAplToFiles callers two readings of one attached interpreter: SetApl must run first, then
 * Dattn calls DATTN and FileSync reads SysOpts[1].
 */
namespace AlbeTix.WSEngine
{
    public class AplToFiles : BrideTo.Base.IAplToFiles
    {
        private BrideTo.Core.Apl _apl;

        public AplToFiles()
        {
        }

        internal void SetApl(BrideTo.Core.Apl apl)
        {
            _apl = apl;
        }

        public bool Dattn
        {
            get { return _apl.DATTN(); }
        }

        public int FileSync
        {
            // Engine.StartApl fills this slot from the configured ComponentFileCommitSync setting.
            get { return _apl.SysOpts[1].val; }
        }
    }
}
