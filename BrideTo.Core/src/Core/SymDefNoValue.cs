namespace BrideTo.Core;

using BrideTo.Data;
using System.Runtime.Serialization;

/// <summary>
/// Def of a name without a value; assigning to it makes the owner a variable.
/// </summary>
[Serializable]
[Ser]
internal class SymDefNoValue : SymDef
{
    protected SymDefNoValue(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    #region Ser
    internal SymDefNoValue(Ser ser)
        : base(ser)
    {
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
    }
    #endregion

    internal SymDefNoValue(Sym owner)
        : base(owner)
    {
    }

    internal override bool IsVar => true;

    internal override bool HasValue => false;

    public override string ToString()
    {
        return $"{base.ToString()}(NoValue)";
    }
}
