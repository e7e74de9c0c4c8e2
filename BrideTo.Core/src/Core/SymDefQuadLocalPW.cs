/*
 * Keeps the int that apl.QuadPW held at localization and assigns it back to apl.QuadPW in
 * UnLocalize. The int is serialized under "Value" by both paths, and each GetAval call returns a
 * new Aval built from it, so no references are counted.
 */
namespace BrideTo.Core;

using System.Runtime.Serialization;
using BrideTo.Data;

[Serializable]
[Ser]
internal class SymDefQuadLocalPW : SymDef
{
    internal readonly int Value;

    protected SymDefQuadLocalPW(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        Value = info.GetInt32("Value");
    }

    public override void GetObjectDef(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectDef(info, context);
        info.AddValue("Value", Value);
    }

    #region Ser
    internal SymDefQuadLocalPW(Ser ser)
        : base(ser)
    {
        Value = ser.GetInt32("Value");
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
        ser.AddValue("Value", Value);
    }
    #endregion

    /// <summary>
    /// The pw argument is stored unchecked, so whatever the caller captured is exactly what
    /// UnLocalize restores.
    /// </summary>
    internal SymDefQuadLocalPW(Sym owner, int pw)
        : base(owner)
    {
        Value = pw;
    }

    internal override void UnLocalize(Apl apl)
    {
        apl.QuadPW = Value;
    }

    internal override SymKind Kind => SymKind.Var;

    internal override bool IsVar => true;

    internal override bool IsQuad => true;

    internal override bool IsConst => true;

    internal override bool HasValue => true;

    internal override bool CanErase => false;

    internal override Aval GetAval(Apl apl)
    {
        return new Aval(Value);
    }

    public override string ToString()
    {
        return $"{Owner!.Name}({new Aval(Value)})";
    }
}
