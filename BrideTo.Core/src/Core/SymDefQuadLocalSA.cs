/*
 * Remembers apl.QuadSa as an int when the symbol is localized and casts it back to the QuadSa enum
 * in UnLocalize. Storing an int lets both serialization paths use GetInt32 and AddValue directly.
 */
namespace BrideTo.Core;

using System.Runtime.Serialization;
using BrideTo.Data;

[Serializable]
[Ser]
internal class SymDefQuadLocalSA : SymDef
{
    internal readonly int Value;

    protected SymDefQuadLocalSA(SerializationInfo info, StreamingContext context)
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
    internal SymDefQuadLocalSA(Ser ser)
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
    /// The cast keeps the enum's underlying number, which the reverse cast in UnLocalize turns back
    /// into the same member.
    /// </summary>
    internal SymDefQuadLocalSA(Sym owner, QuadSa sa)
        : base(owner)
    {
        Value = (int)sa;
    }
        
    internal override void UnLocalize(Apl apl)
    {
        apl.QuadSa = (QuadSa)Value;
    }

    internal override SymKind Kind => SymKind.Var;

    internal override bool IsVar => true;

    internal override bool IsQuad => true;

    internal override bool IsConst => true;

    internal override bool HasValue => true;

    internal override bool CanErase => false;

    /// <summary>
    /// GetAval formats with the second argument true and ToString with false, so the two can render
    /// the same setting differently.
    /// </summary>
    internal override Aval GetAval(Apl apl)
    {
        return Quad.FormatQuadSa((QuadSa)Value, true);
    }

    public override string ToString()
    {
        return $"{Owner!.Name}({Quad.FormatQuadSa((QuadSa)Value, false)})";
    }
}
