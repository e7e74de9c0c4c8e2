/// <summary>
/// Overrides three creation hooks, building a DefaultSheetSurface, a 釾 and a 鑭 from base-class
/// values.
/// </summary>
internal class ElementFactory : 漺
{
    internal ElementFactory(澓 painter)
        : base(painter)
    {
    }

    internal override 汲 琘()
    {
        return new DefaultSheetSurface(base.Ⳡ());
    }

    internal override 忮 CreateGeometry()
    {
        return new 釾(base.__n40a026786c1a62c84ba842b8());
    }

    internal override 攥 CreateTheme()
    {
        return new 鑭(base.ⶒ());
    }
}
