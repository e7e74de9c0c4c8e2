/*
 * Overrides only Localize, which leaves the current def in place and returns a def built from
 * apl.QuadIO rather than from GetAval.
 */
namespace BrideTo.Core;

using BrideTo.Data;

/// <summary>
/// ⎕IO: localizing saves the index origin.
/// </summary>
[Serializable]
[Ser]
internal class SymQuadIO : SymQuad
{
    internal SymQuadIO(Ser ser)
        : base(ser)
    {
    }

    internal SymQuadIO(string name, SymDef def)
        : base(name, def)
    {
    }

    internal override SymDef Localize(Apl apl)
    {
        return new SymDefQuadLocalIO(this, apl.QuadIO);
    }
}
