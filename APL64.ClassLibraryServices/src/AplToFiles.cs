/*
 * Exposes the interpreter's attention check and one system option, read from the wrapped
 * interpreter on each access.
 */
using BrideTo.Base;
using BrideTo.Core;

namespace APL64.ClassLibraryServices;

internal class AplToFiles : IAplToFiles
{
    private Apl _apl;

    public AplToFiles(Apl apl)
    {
        _apl = apl;
    }

    public bool Dattn
    {
        get { return _apl.DATTN(); }
    }

    public int FileSync
    {
        get { return _apl.SysOpts[1].val; }
    }
}
