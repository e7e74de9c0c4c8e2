/*
 * Hosts a ColorSelector created by CreateSelectionControl and exposes its selection and options as
 * properties; until that call runs, selector is null and every accessor throws.
 */
using ColorFormat = SpreadsheetGear.Shapes.ColorFormat;
/// <summary>
/// A selection host containing a <see cref="ColorSelector">ColorSelector</see>.
/// </summary>
internal partial class ColorSwatchSource : SelectionHost<ColorItem>
{
    ColorSelector selector;

    public ColorSwatchSource()
    {
    }

    internal override SelectionControl<ColorItem> CreateSelectionControl()
    {
        // Assigning and returning in one step keeps the field and the host's control as the same
        // instance.
        return selector = new ColorSelector();
    }

    internal ColorFormat Fill { get { return selector.SelectedSpreadsheetColor(); } set { selector.SetSelectedSpreadsheetColor(value); } }
    internal ColorChoice Outline { get { return selector.SelectedColorValue(); } set { selector.SetSelectedValue(value); } }
    internal bool IsBold { get { return selector.ShowAutomatic(); } set { selector.SetShowNone(value); } }
    internal bool IsItalic { get { return selector.ShowNone(); } set { selector.SetShowMore(value); } }
    internal ColorSelector Selector { get { return selector; } }

    internal void SetSelectedColor(ThemeSource source, bool flag) { selector.SetSelectedColor(source, flag); }
}
