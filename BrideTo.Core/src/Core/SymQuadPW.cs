/*
 * Overrides only Localize, which leaves the current def in place and returns a def built from
 * apl.QuadPW rather than from GetAval.
 */
namespace BrideTo.Core;

using BrideTo.Data;

/// <summary>
/// ⎕PW: localizing saves the print width.
/// </summary>
[Serializable]
[Ser]
internal class SymQuadPW : SymQuad
{
    internal SymQuadPW(Ser ser)
        : base(ser)
    {
    }

    internal SymQuadPW(string name, SymDef def)
        : base(name, def)
    {
    }

    internal override SymDef Localize(Apl apl)
    {
        return new SymDefQuadLocalPW(this, apl.QuadPW);
    }
}
