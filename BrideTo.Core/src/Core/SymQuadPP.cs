/*
 * Overrides only Localize, which leaves the current def in place and returns a def built from
 * apl.QuadPP rather than from GetAval.
 */
namespace BrideTo.Core;

using BrideTo.Data;

/// <summary>
/// ⎕PP: localizing saves the print precision.
/// </summary>
[Serializable]
[Ser]
internal class SymQuadPP : SymQuad
{
    internal SymQuadPP(Ser ser)
        : base(ser)
    {
    }

    internal SymQuadPP(string name, SymDef def)
        : base(name, def)
    {
    }

    internal override SymDef Localize(Apl apl)
    {
        return new SymDefQuadLocalPP(this, apl.QuadPP);
    }
}
