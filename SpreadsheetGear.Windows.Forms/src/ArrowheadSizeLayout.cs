/// <summary>
/// Builds the nine cells of a three-by-three size picker, one per 㸵 value: Narrow, Medium and Wide
/// rows, each holding Short, Medium and Long. The base layout calls 淖 to build the cell list and 港
/// to place the cells, then paints with the context from 浽. Line color, head style and worksheet
/// are stored here through the accessors, and 浽 uses the worksheet to pick the render context.
/// </summary>
internal class ArrowheadSizeLayout
: PickerGridLayout<ArrowheadSizeCell>
{
  internal ArrowheadSizeLayout(PickerGridLayout<ArrowheadSizeCell>.IRenderContextProvider provider)
    : base(provider)
  {
  }

  internal override 議 浽(System.Drawing.Graphics graphics, 舀 metrics)
  {
    // A worksheet context is used only when a worksheet with a workbook set is attached; otherwise
    // the base returns null and the cells draw without a context.
    if (this.Worksheet() != null && this.Worksheet().WorkbookSet != null)
      return metrics.aab(graphics, this.Worksheet());
    return base.浽(graphics, metrics);
  }

  internal override System.Collections.Generic.List<ArrowheadSizeCell> 淖()
  {
    // Nine sizes fill the three-by-three grid that 港 lays out.
    int capacity = 9;
    System.Collections.Generic.List<ArrowheadSizeCell> items = new System.Collections.Generic.List<ArrowheadSizeCell>(capacity);
    for (int index = 0; index < capacity; ++index)
    {
      㸵 size;
      switch (index)
      {
        case 0:
          size = 㸵.NarrowShort;
          break;
        case 1:
          size = 㸵.NarrowMedium;
          break;
        case 2:
          size = 㸵.NarrowLong;
          break;
        case 3:
          size = 㸵.MediumShort;
          break;
        case 4:
          size = 㸵.MediumMedium;
          break;
        // The default case sits before cases 6 to 8, but in this loop only index 5 reaches it, so
        // index 5 gets MediumLong.
        default:
          size = 㸵.MediumLong;
          break;
        case 6:
          size = 㸵.WideShort;
          break;
        case 7:
          size = 㸵.WideMedium;
          break;
        case 8:
          size = 㸵.WideLong;
          break;
      }
      items.Add(new ArrowheadSizeCell(this, index, size));
    }
    return items;
  }

  internal override System.Drawing.Size 港(舀 metrics)
  {
    // Cells advance left to right by zi() from an offset of zr() and wrap after the third column.
    // With zr() 4 and zi() 20, index 4 lands at (24, 24) and the returned size is 68 by 68.
    int margin = metrics.zr();
    int cellSize = metrics.zi();
    int x = margin;
    int y = margin;
    int column = 0;
    int row = 0;
    for (int index = 0; index < this.ItemCount(); ++index)
    {
      this.GetItems()[index].Bounds(new System.Drawing.Rectangle(x, y, cellSize, cellSize));
      x += cellSize;
      ++column;
      if (column >= 3)
      {
        column = 0;
        x = margin;
        y += cellSize;
        ++row;
      }
    }
    return new System.Drawing.Size(cellSize * 3 + margin * 2, cellSize * 3 + margin * 2);
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal SpreadsheetGear.Color LineColor() => this.lineColor;

  [System.Runtime.CompilerServices.SpecialName]
  internal void LineColor(SpreadsheetGear.Color value) => this.lineColor = value;

  [System.Runtime.CompilerServices.SpecialName]
  internal SpreadsheetGear.Shapes.ArrowheadStyle HeadStyle() => this.headStyle;

  [System.Runtime.CompilerServices.SpecialName]
  internal void HeadStyle(SpreadsheetGear.Shapes.ArrowheadStyle value) => this.headStyle = value;

  [System.Runtime.CompilerServices.SpecialName]
  internal SpreadsheetGear.IWorksheet Worksheet() => this.worksheet;

  [System.Runtime.CompilerServices.SpecialName]
  internal void Worksheet(SpreadsheetGear.IWorksheet value) => this.worksheet = value;

  private const int ColumnCount = 3;
  private const int RowCount = 3;
  private SpreadsheetGear.IWorksheet worksheet;
  private SpreadsheetGear.Color lineColor = SpreadsheetGear.SystemColors.WindowText;
  private SpreadsheetGear.Shapes.ArrowheadStyle headStyle = SpreadsheetGear.Shapes.ArrowheadStyle.Triangle;

  internal override int 溈(int index, bool horizontal, bool forward) => 艙.aac(index, 3, 3, horizontal, forward);
}
