internal partial class ArrowheadStyleDropDown : PickerGridDropDown<ArrowheadStyleItem>
{
  private ArrowheadStyleGrid picker;

  public ArrowheadStyleDropDown()
  {
  }

  /// <summary>
  /// Scales the base size to half the width and five quarters of the height using integer math, so
  /// 200 by 80 becomes 100 by 100.
  /// </summary>
  public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize)
  {
    System.Drawing.Size preferredSize = base.GetPreferredSize(proposedSize);
    preferredSize.Width = preferredSize.Width * 50 / 100;
    preferredSize.Height = preferredSize.Height * 125 / 100;
    return preferredSize;
  }

  /// <summary>
  /// Stores the new grid in picker, which every accessor below reaches through Picker().
  /// </summary>
  internal override PickerGrid<ArrowheadStyleItem> 洤() => this.picker = new ArrowheadStyleGrid();

  [System.Runtime.CompilerServices.SpecialName]
  internal ArrowheadStyleGrid Picker() => this.picker;

  [System.Runtime.CompilerServices.SpecialName]
  internal SpreadsheetGear.Color Color() => this.Picker().Color();

  [System.Runtime.CompilerServices.SpecialName]
  internal void Color(SpreadsheetGear.Color value)
  {
    // An equal color returns early, so only a real change updates the grid and repaints.
    if (!(this.Picker().Color() != value))
      return;
    this.Picker().Color(value);
    this.Invalidate();
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal SpreadsheetGear.Shapes.ArrowheadStyle HeadStyle() => this.Picker().HeadStyle();

  /// <summary>
  /// Forwards to the grid, which looks for the cell with a matching style; unlike the Color and
  /// Worksheet setters, it requests no repaint here.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  internal void HeadStyle(SpreadsheetGear.Shapes.ArrowheadStyle value) => this.Picker().HeadStyle(value);

  [System.Runtime.CompilerServices.SpecialName]
  internal SpreadsheetGear.IWorksheet Worksheet() => this.Picker().Worksheet();

  [System.Runtime.CompilerServices.SpecialName]
  internal void Worksheet(SpreadsheetGear.IWorksheet value)
  {
    // Interface operands compare by reference, so setting the same worksheet object again does not
    // repaint.
    if (this.Worksheet() == value)
      return;
    this.Picker().Worksheet(value);
    this.Invalidate();
  }
}
