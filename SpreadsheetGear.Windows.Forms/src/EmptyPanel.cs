/// <summary>
/// A PanelBase subclass with no controls or behavior; its constructor does nothing.
/// </summary>
internal class EmptyPanel : PanelBase
{
    public EmptyPanel()
    { }
}
