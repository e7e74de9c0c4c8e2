namespace BrideTo.Core;

using BrideTo.Data;
using System.Runtime.Serialization;

/// <summary>
/// ⎕RL: localizing saves the state of the random number generator.
/// </summary>
[Serializable]
[Ser]
internal class SymQuadRL : SymQuad
{
    protected SymQuadRL(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    #region Ser
    internal SymQuadRL(Ser ser)
        : base(ser)
    {
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
    }
    #endregion

    internal SymQuadRL(string name, SymDef def)
        : base(name, def)
    {
    }

    internal override SymDef Localize(Apl apl)
    {
        return new SymDefQuadLocalRL(this, apl.PseudorandomGen);
    }
}
