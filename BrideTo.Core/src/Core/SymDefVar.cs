/*
 * Holds the value of an ordinary variable as a reference-counted Aval. Setters take a reference on
 * the new value before releasing the old one, and AddRef and ReleaseRef forward to whatever value
 * is held. A null Value marks the definition as damaged. A failed deserialization leaves Value
 * null because both reading constructors swallow errors.
 */
namespace BrideTo.Core;

using BrideTo.Data;
using BrideTo.Data.Extensions;
using System.Runtime.Serialization;

[Serializable]
[Ser]
internal class SymDefVar : SymDef
{
    protected SymDefVar(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        try
        {
            Value = info.GetAval("Value")!;
            Value.AddRef();
        }
        catch
        {
        }
    }

    public override void GetObjectDef(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectDef(info, context);
        info.AddValue("Value", Value);
    }

    #region Ser
    internal SymDefVar(Ser ser)
        : base(ser)
    {
        try
        {
            Value = ser.GetAval("Value")!;
        }
        catch
        {
        }
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
        ser.AddValue("Value", Value);
    }
    #endregion

    internal Aval? Value { get; private set; }

    internal SymDefVar (Sym owner)
        : base(owner)
    {
    }

    internal SymDefVar(Sym owner, Aval? av)
        : base(owner)
    {
        if (av != null)
        {
            Value = av.AddRef();
        }
    }

    internal override SymKind Kind => SymKind.Var;

    internal override bool IsVar => true;

    internal override bool IsDamaged => Value == null;

    internal override void AddRef()
    {
        Value?.AddRef();
    }

    internal override void ReleaseRef()
    {
        Value?.ReleaseRef();
    }

    /// <summary>
    /// SymDefVarConst reports IsConst as true, so a constant variable cannot be erased.
    /// </summary>
    internal override bool CanErase => !IsConst;

    internal override Aval? GetAval(Apl apl)
    {
        return Value;
    }

    internal override void SetAval(Apl apl, Aval av)
    {
        // Adding the reference first keeps the value alive when av is the object already held.
        // Releasing first could free it before it is stored again.
        av.AddRef();
        Value?.ReleaseRef();
        Value = av;
    }

    internal override void SetAval(Aval av)
    {
        av.AddRef();
        Value?.ReleaseRef();
        Value = av;
    }

    public override string ToString()
    {
        return $"{base.ToString()}({Value})";
    }
}
