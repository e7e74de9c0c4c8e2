namespace BrideTo.Core;

using BrideTo.Data;
using System.Runtime.Serialization;

/// <summary>
/// ⎕PP: localizing saves the print precision.
/// </summary>
[Serializable]
[Ser]
internal class SymQuadPP : SymQuad
{
    protected SymQuadPP(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    #region Ser
    internal SymQuadPP(Ser ser)
        : base(ser)
    {
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
    }
    #endregion

    internal SymQuadPP(string name, SymDef def)
        : base(name, def)
    {
    }

    internal override SymDef Localize(Apl apl)
    {
        return new SymDefQuadLocalPP(this, apl.QuadPP);
    }
}
