/// <summary>
/// Builds the six cells of the arrowhead style picker (None, Triangle, Open, Stealth, Diamond and
/// Oval, in index order) and lays them out three per row in two rows. The base layout builds the
/// list through 淖 when it is constructed, places the cells through 港 before drawing, and gets its
/// render context from 浽. Each ArrowheadStyleItem reads the color kept here when it draws its line.
/// </summary>
internal class ArrowheadStyleLayout : PickerGridLayout<ArrowheadStyleItem>
{
  private const int RowCount = 2;
  private const int ColumnCount = 3;
  private SpreadsheetGear.IWorksheet worksheet;
  private SpreadsheetGear.Color color = SpreadsheetGear.SystemColors.WindowText;

  internal ArrowheadStyleLayout(PickerGridLayout<ArrowheadStyleItem>.IRenderContextProvider provider)
    : base(provider)
  {
  }

  internal override 議 浽(System.Drawing.Graphics graphics, 舀 metrics)
  {
    // A worksheet context is made only when the worksheet and its workbook set are present;
    // otherwise the base returns null and the items skip drawing their arrows.
    if (this.Worksheet() != null && this.Worksheet().WorkbookSet != null)
      return metrics.aab(graphics, this.Worksheet());
    return base.浽(graphics, metrics);
  }

  internal override System.Collections.Generic.List<ArrowheadStyleItem> 淖()
  {
    int capacity = 6;
    System.Collections.Generic.List<ArrowheadStyleItem> items = new System.Collections.Generic.List<ArrowheadStyleItem>(capacity);
    for (int index = 0; index < capacity; ++index)
    {
      SpreadsheetGear.Shapes.ArrowheadStyle arrowheadStyle;
      switch (index)
      {
        case 0:
          arrowheadStyle = SpreadsheetGear.Shapes.ArrowheadStyle.None;
          break;
        case 1:
          arrowheadStyle = SpreadsheetGear.Shapes.ArrowheadStyle.Triangle;
          break;
        case 2:
          arrowheadStyle = SpreadsheetGear.Shapes.ArrowheadStyle.Open;
          break;
        case 3:
          arrowheadStyle = SpreadsheetGear.Shapes.ArrowheadStyle.Stealth;
          break;
        case 4:
          arrowheadStyle = SpreadsheetGear.Shapes.ArrowheadStyle.Diamond;
          break;
        // Only index 5 reaches the default case, which gives Oval.
        default:
          arrowheadStyle = SpreadsheetGear.Shapes.ArrowheadStyle.Oval;
          break;
      }
      items.Add(new ArrowheadStyleItem(this, index, arrowheadStyle));
    }
    return items;
  }

  internal override System.Drawing.Size 港(舀 metrics)
  {
    // Bounds advance by zi() from an offset of zr() and wrap after three columns. With zr() 4 and
    // zi() 20, index 5 lands at (44, 24), and the size is 68 wide by 48 high because the height
    // counts two rows.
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
    return new System.Drawing.Size(cellSize * 3 + margin * 2, cellSize * 2 + margin * 2);
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal SpreadsheetGear.Color Color() => this.color;

  [System.Runtime.CompilerServices.SpecialName]
  internal void Color(SpreadsheetGear.Color value) => this.color = value;

  [System.Runtime.CompilerServices.SpecialName]
  internal SpreadsheetGear.IWorksheet Worksheet() => this.worksheet;

  [System.Runtime.CompilerServices.SpecialName]
  internal void Worksheet(SpreadsheetGear.IWorksheet value) => this.worksheet = value;

  internal override int 溈(int index, bool horizontal, bool forward) => 艙.aac(index, 2, 3, horizontal, forward);
}
