/*
 * A label def keeps all the constant-variable behaviour of its base, with the line number as its
 * value, and adds only IsLabel and a prefixed ToString.
 */
namespace BrideTo.Core;

using BrideTo.Data;
using System.Runtime.Serialization;

/// <summary>
/// A label of a function: a constant variable holding its line number.
/// </summary>
[Serializable]
[Ser]
internal class SymDefLabel : SymDefVarConst
{
    protected SymDefLabel(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    #region Ser
    internal SymDefLabel(Ser ser)
        : base(ser)
    {
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
    }
    #endregion

    internal SymDefLabel(Sym owner, Aval lineNo)
        : base(owner, lineNo)
    {
    }

    /// <summary>
    /// NameList tests IsLabel before HasCode or IsVar, so a label is listed only when labels are
    /// asked for.
    /// </summary>
    internal override bool IsLabel => true;

    public override string ToString()
    {
        return "Label:" + base.ToString();
    }
}
