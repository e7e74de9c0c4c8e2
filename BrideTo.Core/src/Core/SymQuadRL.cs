namespace BrideTo.Core;

using BrideTo.Data;

/// <summary>
/// ⎕RL: localizing saves the state of the random number generator.
/// </summary>
[Serializable]
[Ser]
internal class SymQuadRL : SymQuad
{
    internal SymQuadRL(Ser ser)
        : base(ser)
    {
    }

    internal SymQuadRL(string name, SymDef def)
        : base(name, def)
    {
    }

    internal override SymDef Localize(Apl apl)
    {
        return new SymDefQuadLocalRL(this, apl.PseudorandomGen);
    }
}
