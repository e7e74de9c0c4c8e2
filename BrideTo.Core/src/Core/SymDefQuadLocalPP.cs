/*
 * Keeps the int that apl.QuadPP held at localization and assigns it back to apl.QuadPP in
 * UnLocalize. The int is serialized under "Value" by both paths, and each GetAval call returns a
 * new Aval built from it, so no references are counted.
 */
namespace BrideTo.Core;

using System.Runtime.Serialization;
using BrideTo.Data;

[Serializable]
[Ser]
internal class SymDefQuadLocalPP : SymDef
{
    internal readonly int Value;
        
    protected SymDefQuadLocalPP(SerializationInfo info, StreamingContext context)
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
    internal SymDefQuadLocalPP(Ser ser)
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
    /// The pp argument is stored unchecked, so whatever the caller captured is exactly what
    /// UnLocalize restores.
    /// </summary>
    internal SymDefQuadLocalPP(Sym owner, int pp)
        : base(owner)
    {
        Value = pp;
    }

    internal override void UnLocalize(Apl apl)
    {
        apl.QuadPP = Value;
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
