/*
 * Overrides only Localize, which leaves the current def in place and returns a def built from
 * apl.QuadSa rather than from GetAval.
 */
namespace BrideTo.Core;

using BrideTo.Data;

/// <summary>
/// ⎕SA: localizing saves the stop action.
/// </summary>
[Serializable]
[Ser]
internal class SymQuadSA : SymQuad
{
    internal SymQuadSA(Ser ser)
        : base(ser)
    {
    }

    internal SymQuadSA(string name, SymDef def)
        : base(name, def)
    {
    }

    internal override SymDef Localize(Apl apl)
    {
        return new SymDefQuadLocalSA(this, apl.QuadSa);
    }
}
