namespace BrideTo.Core;

using BrideTo.Data;
using System.Runtime.Serialization;

/// <summary>
/// ⎕PW: localizing saves the print width.
/// </summary>
[Serializable]
[Ser]
internal class SymQuadPW : SymQuad
{
    protected SymQuadPW(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    #region Ser
    internal SymQuadPW(Ser ser)
        : base(ser)
    {
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
    }
    #endregion

    internal SymQuadPW(string name, SymDef def)
        : base(name, def)
    {
    }

    internal override SymDef Localize(Apl apl)
    {
        return new SymDefQuadLocalPW(this, apl.QuadPW);
    }
}
