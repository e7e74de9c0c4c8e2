/*
 * Marks a localized quad symbol whose feature is deprecated. It stores nothing beyond the base
 * SymDef data, restoring does nothing, and reading the value always throws DeprecatedFeature with
 * the owner's name. IsDeprecated is the only flag that sets it apart from the other local quad
 * definitions here.
 */
namespace BrideTo.Core;

using System.Runtime.Serialization;
using BrideTo.Data;

[Serializable]
[Ser]
internal class SymDefQuadLocalDEPRECATED : SymDef
{
    protected SymDefQuadLocalDEPRECATED(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    public override void GetObjectDef(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectDef(info, context);
    }

    #region Ser
    internal SymDefQuadLocalDEPRECATED(Ser ser)
        : base(ser)
    {
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
    }
    #endregion

    internal SymDefQuadLocalDEPRECATED(Sym owner)
        : base(owner)
    {
    }

    internal override void UnLocalize(Apl apl)
    {
    }

    internal override SymKind Kind => SymKind.Var;

    internal override bool IsDeprecated => true;

    internal override bool IsVar => true;

    internal override bool IsQuad => true;

    internal override bool IsConst => true;

    internal override bool HasValue => true;

    internal override bool CanErase => false;

    /// <summary>
    /// Owner must be set before this is read, since its Name feeds the exception.
    /// </summary>
    internal override Aval GetAval(Apl apl)
    {
        throw new DeprecatedFeature(Owner!.Name);
    }

    public override string ToString()
    {
        return Owner!.Name + "(DEPRECATED)";
    }
}
