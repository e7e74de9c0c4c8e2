/*
 * Holds a system name's QDef and a kind given at construction, which can differ from the QDef's
 * own, as SymDefQuadFn0 passes Var. CanErase is false, so Sym.Erase leaves a system name bound,
 * and IsQuad makes Sym.SetCodeBlock reject it.
 */
namespace BrideTo.Core;

using BrideTo.Data;
using System.Runtime.Serialization;

/// <summary>
/// Def of a system name, bound to its QDef. The QDef is written as its number and looked up in
/// the parser's table when read.
/// </summary>
[Serializable]
[Ser]
internal class SymDefQuad : SymDef
{
    private readonly QDef _qdef;
    private readonly SymKind _kind;

    protected SymDefQuad(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // Reading works only if qnum still indexes the same entry of Parser.qtab that it did when
        // the def was written.
        _qdef = Parser.qtab[info.GetInt32("QNum")];
        _kind = (SymKind)info.GetInt32("Kind");
    }

    public override void GetObjectDef(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectDef(info, context);
        // The kind is written next to the number because it is chosen by the subclass and is not
        // taken from the QDef.
        info.AddValue("QNum", (int)_qdef.qnum);
        info.AddValue("Kind", (int)_kind);
    }

    #region Ser
    internal SymDefQuad(Ser ser)
        : base(ser)
    {
        _qdef = Parser.qtab[ser.GetInt32("QNum")];
        _kind = (SymKind)ser.GetInt32("Kind");
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
        ser.AddInt32("QNum", (int)_qdef.qnum);
        ser.AddInt32("Kind", (int)_kind);
    }
    #endregion

    internal SymDefQuad(Sym owner, QDef qdef, SymKind kind)
        : base(owner)
    {
        _qdef = qdef;
        _kind = kind;
    }

    internal override SymKind Kind => _kind;

    internal override bool IsQuad => true;

    internal override bool CanErase => false;

    internal override QDef GetQDef()
    {
        return _qdef;
    }

    public override string ToString()
    {
        return $"Quad({_qdef})";
    }
}
