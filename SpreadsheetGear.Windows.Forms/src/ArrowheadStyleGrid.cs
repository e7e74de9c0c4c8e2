internal partial class ArrowheadStyleGrid : PickerGrid<ArrowheadStyleItem>
{
  private ArrowheadStyleLayout grid;

  public ArrowheadStyleGrid()
  {
  }

  /// <summary>
  /// Passes this grid to the layout as its render context provider. The layout builds its six cells
  /// inside its own constructor, before grid is assigned.
  /// </summary>
  internal override PickerGridLayout<ArrowheadStyleItem> 泋() => this.grid = new ArrowheadStyleLayout(this);

  [System.Runtime.CompilerServices.SpecialName]
  internal SpreadsheetGear.Color Color() => this.grid.Color();

  [System.Runtime.CompilerServices.SpecialName]
  internal void Color(SpreadsheetGear.Color value)
  {
    // Repaints only on a change; the cells read this color from the layout when they draw.
    if (!(this.grid.Color() != value))
      return;
    this.grid.Color(value);
    this.Invalidate();
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal SpreadsheetGear.IWorksheet Worksheet() => this.grid.Worksheet();

  [System.Runtime.CompilerServices.SpecialName]
  internal void Worksheet(SpreadsheetGear.IWorksheet value)
  {
    if (this.Worksheet() == value)
      return;
    this.grid.Worksheet(value);
    this.Invalidate();
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal SpreadsheetGear.Shapes.ArrowheadStyle HeadStyle()
  {
    ArrowheadStyleItem item = this.SelectedStyleItem();
    // None comes back both when no cell is selected and when the None cell itself is selected.
    return item == null ? SpreadsheetGear.Shapes.ArrowheadStyle.None : item.Style();
  }

  /// <summary>
  /// Looks for the cell whose style equals value, passing StyleMatcher.Matches to SetHoveredWhere
  /// as the predicate.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  internal void HeadStyle(SpreadsheetGear.Shapes.ArrowheadStyle value) => this.SetHoveredWhere(new System.Predicate<ArrowheadStyleItem>(new ArrowheadStyleGrid.StyleMatcher()
  {
    Style = value
  }.Matches));

  [System.Runtime.CompilerServices.SpecialName]
  private ArrowheadStyleItem SelectedStyleItem() => this.GetSelectedItem();

  /// <summary>
  /// Holds the wanted style for Matches.
  /// </summary>
  private sealed class StyleMatcher
  {
    public SpreadsheetGear.Shapes.ArrowheadStyle Style;

    public StyleMatcher()
    {
    }

    internal bool Matches(ArrowheadStyleItem item) => item.Style() == this.Style;
  }
}
