namespace BrideTo.Core;

using BrideTo.Data;
using System.Runtime.Serialization;

/// <summary>
/// Base of the definitions a symbol can hold: a variable, a function, a label, a system name, or
/// a saved def waiting in a frame's locals to be restored. A def without a value overrides
/// HasValue.
/// </summary>
[Serializable]
[Ser]
internal class SymDef : ISerializable
{
    protected SymDef(SerializationInfo info, StreamingContext context)
    {
        Owner = (Sym)info.GetValue("Owner", typeof(Sym))!;
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        GetObjectDef(info, context);
    }

    public virtual void GetObjectDef(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("Owner", Owner);
    }

    #region Ser
    internal SymDef(Ser ser)
    {
        Owner = (Sym)ser.GetValue("Owner", typeof(Sym))!;
    }

    internal virtual void GetObjectData(Ser ser)
    {
        ser.AddValue("Owner", Owner);
    }
    #endregion

    internal SymDef(Sym owner)
    {
        Owner = owner;
    }

    internal Sym Owner { get; private set; }

    internal void SetOwner(Sym? owner)
    {
        Owner = owner!;
    }

    internal virtual SymKind Kind => SymKind.Var;

    internal virtual bool IsVar => false;

    internal virtual bool IsQuad => false;

    internal virtual bool IsConst => false;

    internal virtual bool IsLabel => false;

    internal virtual bool IsDeprecated => false;

    internal virtual bool IsDamaged => false;

    internal virtual bool HasValue => true;

    internal virtual bool HasCode => false;

    internal virtual bool CanErase => true;

    internal virtual void AddRef()
    {
    }

    internal virtual void ReleaseRef()
    {
    }

    internal virtual Aval? GetAval(Apl apl)
    {
        return null;
    }

    /// <summary>
    /// Assigning to a def that holds no variable makes the owner a variable with that value.
    /// </summary>
    internal virtual void SetAval(Apl apl, Aval av)
    {
        SetAval(av);
    }

    internal virtual void SetAval(Aval av)
    {
        ReleaseRef();
        Owner.Def = new SymDefVar(Owner, av);
    }

    internal virtual CodeBlock? GetCodeBlock()
    {
        throw new TypeCheckError(Owner?.Name, "Function");
    }

    internal virtual QDef GetQDef()
    {
        throw new SystemError($"{GetType().Name}.{nameof(GetQDef)} called for {Owner?.Name}, which is not a system name");
    }

    /// <summary>
    /// Puts this saved def back on its owner when the frame that localized the owner ends; the
    /// local def it replaces is released.
    /// </summary>
    internal virtual void UnLocalize(Apl apl)
    {
        var local = Owner.Def;
        if (local != this)
        {
            local.ReleaseRef();
            Owner.Def = this;
        }
    }

    internal virtual void Patch(Apl apl)
    {
    }

    internal virtual void RemapSym(SymTab symTab)
    {
    }

    public override string ToString()
    {
        return Owner?.Name ?? "";
    }
}
