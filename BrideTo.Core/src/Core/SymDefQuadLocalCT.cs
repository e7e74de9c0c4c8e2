/*
 * Remembers the double that apl.QuadCT held when the symbol was localized and writes it back in
 * UnLocalize. The value is a plain readonly double, so both serialization paths store it directly
 * under "Value" and no reference counting is needed.
 */
namespace BrideTo.Core;

using System.Runtime.Serialization;
using BrideTo.Data;

[Serializable]
[Ser]
internal class SymDefQuadLocalCT : SymDef
{
    internal readonly double Value;

    protected SymDefQuadLocalCT(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        Value = info.GetDouble("Value");
    }

    public override void GetObjectDef(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectDef(info, context);
        info.AddValue("Value", Value);
    }

    #region Ser
    internal SymDefQuadLocalCT(Ser ser)
        : base(ser)
    {
        Value = ser.GetDouble("Value");
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
        ser.AddValue("Value", Value);
    }
    #endregion

    internal SymDefQuadLocalCT(Sym owner, double ct)
        : base(owner)
    {
        Value = ct;
    }

    /// <summary>
    /// The restore is a direct property assignment, unlike SymDefQuadLocal, which goes through a
    /// QDef and can fall back when Set throws.
    /// </summary>
    internal override void UnLocalize(Apl apl)
    {
        apl.QuadCT = Value;
    }

    internal override SymKind Kind => SymKind.Var;

    internal override bool IsVar => true;

    internal override bool IsQuad => true;

    internal override bool IsConst => true;

    internal override bool HasValue => true;

    internal override bool CanErase => false;

    /// <summary>
    /// Wraps the saved double in a fresh Aval on every call, so each caller gets its own object.
    /// </summary>
    internal override Aval GetAval(Apl apl)
    {
        return new Aval(Value);
    }

    public override string ToString()
    {
        return $"{Owner!.Name}({new Aval(Value)})";
    }
}
