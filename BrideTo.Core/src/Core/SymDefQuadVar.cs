/*
 * Acts as the live definition of a quad variable. Every read and write with an Apl context goes
 * straight to the QDef's Get and Set, so the value lives wherever the QDef keeps it, not in this
 * object. The owner is passed as null and the kind is fixed to SymKind.Var.
 */
namespace BrideTo.Core;

using BrideTo.Data;
using System.Runtime.Serialization;

[Serializable]
[Ser]
internal class SymDefQuadVar : SymDefQuad
{
    protected SymDefQuadVar(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    #region Ser
    internal SymDefQuadVar(Ser ser)
        : base(ser)
    {
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
    }
    #endregion

    internal SymDefQuadVar(QDef qdef)
        : base(null!, qdef, SymKind.Var)
    {
    }

    internal override bool IsVar => true;

    internal override Aval? GetAval(Apl apl)
    {
        return GetQDef().Get(apl);
    }

    internal override void SetAval(Apl apl, Aval av)
    {
        GetQDef().Set(apl, av);
    }

    internal override void SetAval(Aval av)
    {
        throw new SystemError($"{nameof(SymDefQuadVar)}.{nameof(SetAval)} called with Apl context");
    }

    public override string ToString()
    {
        return "QuadVar()";
    }
}
