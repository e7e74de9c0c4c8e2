namespace BrideTo.Core;

using BrideTo.Data;

/// <summary>
/// Def of a system function; it is called through the Mon/Dy delegates of its QDef.
/// </summary>
internal class SymDefQuadFunc : SymDefQuad
{
    internal SymDefQuadFunc(QDef qdef)
        : base(null!, qdef, qdef.Kind)
    {
    }

    public override string ToString()
    {
        return "QuadFunc()";
    }
}
