namespace BrideTo.Core;

using BrideTo.Data;
using System.Runtime.Serialization;

/// <summary>
/// Symbol of a system name. Localizing it keeps its def and value; the def returned saves the
/// value so that it can be set back through the QDef.
/// </summary>
[Serializable]
[Ser]
internal class SymQuad : Sym
{
    protected SymQuad(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        Bind();
    }

    #region Ser
    internal SymQuad(Ser ser)
        : base(ser)
    {
        Bind();
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
    }
    #endregion

    internal SymQuad(string name, SymDef def)
        : base(name, def)
    {
    }

    /// <summary>
    /// A symbol read back takes the def of the system name of the same name.
    /// </summary>
    private void Bind()
    {
        var def = Parser.LookupQname(Name.Substring(1))?.sym?.Def;
        if (def != null)
        {
            Def = def;
        }
    }

    internal override bool IsQuad => true;

    internal override SymDef Localize(Apl apl)
    {
        return new SymDefQuadLocal(this, GetAval(apl));
    }
}
