/*
 * Builds and places the pattern picker's cells: eighteen items in three rows of six, laid out left
 * to right and wrapped after every sixth. It also holds the fore and back colors and the worksheet
 * that the cells read while painting, and passes 溈's direction handling to 艙.aac together with the
 * grid's dimensions.
 */
using System.Drawing;
using System.Collections.Generic;
using Color = SpreadsheetGear.Color;

internal class PatternLayout : PickerGridLayout<PatternItem>
{
  internal PatternLayout(PickerGridLayout<PatternItem>.IRenderContextProvider control)
    : base(control)
  {
    this.foreColor = 蛫.__n8ef59e451053c3625cb5d1c4;
    this.backColor = 蛫.__nbc0b6466571a030ee443aeda;
  }

  private const int patternsPerColumn = 3;
  private const int patternsPerRow = 6;
  private SpreadsheetGear.IWorksheet worksheet;
  private Color foreColor;
  private Color backColor;

  internal override 議 浽(Graphics g, 舀 metrics)
  {
    // A worksheet-specific context is used only when a worksheet is set and has a WorkbookSet;
    // otherwise the base implementation supplies it.
    return (this.GetWorksheet() != null && this.GetWorksheet().WorkbookSet != null) ? metrics.aab(g, this.GetWorksheet()) : base.浽(g, metrics);
  }

  internal override List<PatternItem> 淖()
  {
    int numberOfPatterns = patternsPerColumn * patternsPerRow;
    List<PatternItem> list = new List<PatternItem>(numberOfPatterns);
    for( int index = 0; index < numberOfPatterns; ++index ) 
      list.Add(new PatternItem(this, index, (SpreadsheetGear.Pattern)(index + 1)));
    return list;
  }

  internal override Size 港(舀 metrics)
  {
    int offsetXY = metrics.zr();
    int imageWH = metrics.zx();
    int x = offsetXY;
    int y = offsetXY;
    int n = 0;
    // With offset 2 and cell size 16, items 0 to 5 sit at x = 2, 18, 34, 50, 66 and 82; item 6
    // wraps to (2, 18), and the size returned is 6*16+4 = 100 by 3*16+4 = 52, taken from the
    // constants rather than ItemCount.
    for (int i = 0; i < this.ItemCount(); ++i)
    {
      this.GetItems()[i].Bounds(new Rectangle(x, y, imageWH, imageWH));
      x += imageWH;
      ++n;
      if (n >= patternsPerRow)
      {
        n = 0;
        x = offsetXY;
        y += imageWH;
      }
    }
    return new Size(imageWH * patternsPerRow + offsetXY * 2, imageWH * patternsPerColumn + offsetXY * 2);
  }

  [global::System.Runtime.CompilerServices.SpecialName]
  internal Color GetForeColor() { return this.foreColor; }
  [global::System.Runtime.CompilerServices.SpecialName]
  internal void SetForeColor(Color value) { this.foreColor = value; }
  [global::System.Runtime.CompilerServices.SpecialName]
  internal Color GetBackColor() { return this.backColor; }
  [global::System.Runtime.CompilerServices.SpecialName]
  internal void SetBackColor(Color value) { this.backColor = value; }
  [global::System.Runtime.CompilerServices.SpecialName]
  internal SpreadsheetGear.IWorksheet GetWorksheet() { return this.worksheet; }
  [global::System.Runtime.CompilerServices.SpecialName]
  internal void SetWorksheet(SpreadsheetGear.IWorksheet value) { this.worksheet = value; }
  internal override int 溈(int direction, bool wasWrapped, bool colOnlyIndex)
  {
    return 艙.aac(direction, patternsPerColumn, patternsPerRow, wasWrapped, colOnlyIndex);
  }
}
