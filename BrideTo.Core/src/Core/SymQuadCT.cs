/*
 * Overrides only Localize, which leaves the current def in place and returns a def built from
 * apl.QuadCT rather than from GetAval.
 */
namespace BrideTo.Core;

using BrideTo.Data;

/// <summary>
/// ⎕CT: localizing saves the comparison tolerance.
/// </summary>
[Serializable]
[Ser]
internal class SymQuadCT : SymQuad
{
    internal SymQuadCT(Ser ser)
        : base(ser)
    {
    }

    internal SymQuadCT(string name, SymDef def)
        : base(name, def)
    {
    }

    internal override SymDef Localize(Apl apl)
    {
        return new SymDefQuadLocalCT(this, apl.QuadCT);
    }
}
