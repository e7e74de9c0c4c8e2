using BrideTo.Core;
using BrideTo.Data;
using System.Threading.Tasks;

namespace APL64.ClassLibraryServices;

/// <summary>
/// Calls the functions of the workspace that EngineFactory loads in the background; each call
/// waits until that load has ended.
/// </summary>
internal class AplCaller : IAplCaller
{
    private Apl _apl;
    private Task _loadTask;

    public AplCaller(Apl apl, Task loadTask)
    {
        _apl = apl;
        _loadTask = loadTask;
    }

    public Aval CallMethod(string name, Aval arg)
    {
        _loadTask.Wait();
        return _apl.CallRes(name, null, arg, Who.WSEngine, si => $"[AplEngine].[{name}]");
    }

    public void Shutdown() => _apl.Shutdown();
}
