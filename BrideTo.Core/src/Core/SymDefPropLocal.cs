namespace BrideTo.Core;

using BrideTo.Data;
using System.Runtime.Serialization;

/// <summary>
/// The value a passthru name had when the function started; restoring it undoes what the
/// function assigned to the name.
/// </summary>
[Serializable]
[Ser]
internal class SymDefPropLocal : SymDefVar
{
    protected SymDefPropLocal(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    #region Ser
    internal SymDefPropLocal(Ser ser)
        : base(ser)
    {
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
    }
    #endregion

    internal SymDefPropLocal(Sym owner, Aval? av)
        : base(owner, av)
    {
    }

    /// <summary>
    /// A name that had no value gets its NoValue back.
    /// </summary>
    internal override void UnLocalize(Apl apl)
    {
        if (Value != null)
        {
            base.UnLocalize(apl);
        }
        else
        {
            Owner.Def.ReleaseRef();
            Owner.Def = Owner.NoValue;
        }
    }

    public override string ToString()
    {
        return "Prop:" + base.ToString();
    }
}
