/*
 * Defines a symbol that forwards to a target. On Localize it reads the target's current value and
 * returns a new SymDefPropLocal for the target holding that value, without assigning the target's
 * Def itself. SetTarget gives its Def and NoValue the target as owner.
 */
namespace BrideTo.Core;

using BrideTo.Data;
using System.Runtime.Serialization;

[Serializable]
[Ser]
class SymPassthru : Sym
{
    private Sym? Target;

    protected SymPassthru(SerializationInfo info, StreamingContext context)
       : base(info, context)
    {
    }

    #region Ser
    internal SymPassthru(Ser ser)
        : base(ser)
    {
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
    }
    #endregion

    internal SymPassthru(Sym target)
        : base(target.Name)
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
        return new SymDefPropLocal(Target!, Target!.GetAval(apl)!);
    }

    public override string ToString()
    {
        return Name + "(Passthru:" + Def + ")";
    }
}
