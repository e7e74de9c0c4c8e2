/*
 * Holds a saved Aval for a quad-named symbol that was localized, and puts it back through the
 * symbol's QDef when the local scope ends. The saved value is reference counted. Every
 * constructor, including both deserializing ones, takes a reference, and UnLocalize and ReleaseRef
 * drop it and clear the field. GetQDef follows Owner.Def, so the owner's current definition must
 * supply the QDef at restore time.
 */
namespace BrideTo.Core;

using System.Runtime.Serialization;
using BrideTo.Data;
using BrideTo.Data.Extensions;

[Serializable]
[Ser]
internal class SymDefQuadLocal : SymDef
{
    protected SymDefQuadLocal(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        Value = info.GetAval("Value");
        Value?.AddRef();
    }

    public override void GetObjectDef(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectDef(info, context);
        info.AddValue("Value", Value);
    }

    #region Ser
    internal SymDefQuadLocal(Ser ser)
        : base(ser)
    {
        Value = ser.GetAval("Value");
        Value?.AddRef();
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
        ser.AddValue("Value", Value);
    }
    #endregion

    internal Aval? Value { get; private set; }

    internal SymDefQuadLocal(Sym owner, Aval? av)
        : base(owner)
    {
        if (av != null)
        {
            Value = av.AddRef();
        }
    }

    internal override QDef GetQDef()
    {
        return Owner.Def.GetQDef();
    }

    /// <summary>
    /// Restores the saved value through qdef.Set. If Set throws, the saved reference is still
    /// released and the QDef's UnLocDef value is set instead. With no UnLocDef, the original
    /// exception is rethrown after the reference is dropped.
    /// </summary>
    internal override void UnLocalize(Apl apl)
    {
        var qdef = GetQDef();

        try
        {
            qdef.Set(apl, Value!);
            Value?.ReleaseRef();
            Value = null;
        }
        catch
        {
            Value?.ReleaseRef();
            Value = null;
            if (qdef.UnLocDef != null)
            {
                qdef.Set(apl, qdef.UnLocDef());
            }
            else
            {
                throw;
            }
        }
    }

    internal override SymKind Kind => SymKind.Var;

    internal override bool IsVar => true;

    internal override bool IsQuad => true;

    internal override bool IsConst => true;

    internal override bool HasValue => true;

    internal override bool CanErase => false;

    internal override void AddRef()
    {
        Value?.AddRef();
    }

    /// <summary>
    /// Clearing Value after the release means a second ReleaseRef or a later UnLocalize does not
    /// release the same Aval twice.
    /// </summary>
    internal override void ReleaseRef()
    {
        Value?.ReleaseRef();
        Value = null;
    }

    internal override Aval? GetAval(Apl apl)
    {
        return Value;
    }

    public override string ToString()
    {
        return $"{Owner!.Name}({Value})";
    }
}
