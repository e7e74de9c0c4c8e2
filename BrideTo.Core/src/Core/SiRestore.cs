namespace BrideTo.Core;

/// <summary>
/// Remembers the top of the state indicator; disposing pops every frame pushed above it since,
/// also when the code in between threw.
/// </summary>
internal class SiRestore : IDisposable
{
    private readonly Apl _apl;
    private readonly Si _si;

    internal SiRestore(Apl apl)
    {
        _apl = apl;
        _si = apl.Si;
    }

    public void Dispose()
    {
        while (_apl.Si != _si && _apl.Si.Type != SiType.FNEOS)
        {
            _apl.PopSi();
        }
    }
}
