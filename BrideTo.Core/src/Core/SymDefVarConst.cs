/*
 * Defines a variable whose value cannot change. Both setters throw ConstError, and ReleaseRef does
 * nothing, so the value keeps its references. The constructor marks the Aval shared. Because
 * IsConst is true, the inherited CanErase returns false.
 */
namespace BrideTo.Core;

using BrideTo.Data;
using System.Runtime.Serialization;

[Serializable]
[Ser]
class SymDefVarConst : SymDefVar
{
    protected SymDefVarConst(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    #region Ser
    internal SymDefVarConst(Ser ser)
        : base(ser)
    {
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
    }
    #endregion

    internal SymDefVarConst(Sym owner, Aval av)
        : base(owner, av)
    {
        // SetShared runs after the base constructor has already taken a reference on av.
        av.SetShared();
    }

    internal override void SetAval(Apl apl, Aval av)
    {
        throw new ConstError("Constant value cannot be modified");
    }

    internal override void SetAval(Aval av)
    {
        throw new ConstError("Constant value cannot be modified");
    }

    internal override void ReleaseRef()
    {
    }

    internal override bool IsConst => true;

    public override string ToString()
    {
        return "Const:" + base.ToString();
    }
}
