/*
 * Defines a symbol that carries a prepared definition for another symbol. SetTarget gives its own
 * Def and NoValue the target as owner. Localize installs that Def on the target and returns the
 * definition it replaced, so the caller can restore it later.
 */
namespace BrideTo.Core;

using BrideTo.Data;
using System.Runtime.Serialization;

[Serializable]
[Ser]
internal class SymInit : Sym
{
    private Sym? Target;

    protected SymInit(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    #region Ser
    internal SymInit(Ser ser)
        : base(ser)
    {
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
    }
    #endregion

    internal SymInit(Sym target, SymDef init)
        : base(target.Name, init)
    {
        SetTarget(target);
    }

    internal void SetTarget(Sym target)
    {
        Target = target;
        Def.SetOwner(target);
        NoValue.SetOwner(target);
    }

    internal override SymDef Localize(Apl apl)
    {
        var sym = Target!;
        var prior = sym.Def;
        sym.Def = Def;
        return prior;
    }

    internal override bool IsInit => true;

    public override string ToString()
    {
        return Name + "(Init:" + Def + ")";
    }
}
