namespace BrideTo.Core;

using BrideTo.Data;

/// <summary>
/// Def of a niladic system function: it reads like a variable through its QDef's Get but cannot be
/// assigned or localized.
/// </summary>
internal class SymDefQuadFn0 : SymDefQuad
{
    internal SymDefQuadFn0(QDef qdef)
        : base(null!, qdef, SymKind.Var)
    {
    }

    internal override Aval? GetAval(Apl apl)
    {
        return GetQDef().Get(apl);
    }

    public override string ToString()
    {
        return "QuadFn0()";
    }
}
