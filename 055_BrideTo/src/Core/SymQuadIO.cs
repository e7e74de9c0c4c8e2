namespace BrideTo.Core;

using BrideTo.Data;
using System.Runtime.Serialization;

/// <summary>
/// ⎕IO: localizing saves the index origin.
/// </summary>
[Serializable]
[Ser]
internal class SymQuadIO : SymQuad
{
    protected SymQuadIO(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    #region Ser
    internal SymQuadIO(Ser ser)
        : base(ser)
    {
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
    }
    #endregion

    internal SymQuadIO(string name, SymDef def)
        : base(name, def)
    {
    }

    internal override SymDef Localize(Apl apl)
    {
        return new SymDefQuadLocalIO(this, apl.QuadIO);
    }
}
