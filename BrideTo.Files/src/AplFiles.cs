/*
 * Gives its subclasses the session's IAplSysState, resolved from the service locator when the
 * object is built, and a FileTie table of their own that is created on first read of TieTable.
 */
using AlbeTix.Common.Modularity;
using AlbeTix.Common.Session;

namespace BrideTo.Files;

public abstract class AplFiles
{
    private FileTie _tieTable;

    public IAplSysState AplSysState { get; internal set; }


    public AplFiles()
    {
        AplSysState = ServiceLocator.Instance.Resolve<IAplSysState>();
    }

    public FileTie TieTable
    {
        get
        {
            if (_tieTable == null)
                _tieTable = new FileTie();
            return _tieTable;
        }
    }
}
