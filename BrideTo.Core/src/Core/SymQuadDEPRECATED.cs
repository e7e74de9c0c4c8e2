/*
 * A system name that reports itself deprecated and, when localized, gives a local def holding only
 * the symbol, so nothing of the interpreter is saved or restored.
 */
namespace BrideTo.Core;

using BrideTo.Data;
using System.Runtime.Serialization;

/// <summary>
/// A deprecated system name: localizing it saves nothing.
/// </summary>
[Serializable]
[Ser]
internal class SymQuadDEPRECATED : SymQuad
{
    protected SymQuadDEPRECATED(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    #region Ser
    internal SymQuadDEPRECATED(Ser ser)
        : base(ser)
    {
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
    }
    #endregion

    internal SymQuadDEPRECATED(string name, SymDef def)
        : base(name, def)
    {
    }

    internal override bool IsDeprecated => true;

    internal override SymDef Localize(Apl apl)
    {
        // Unlike SymQuadRL, which passes apl.PseudorandomGen, only the symbol is captured.
        return new SymDefQuadLocalDEPRECATED(this);
    }
}
