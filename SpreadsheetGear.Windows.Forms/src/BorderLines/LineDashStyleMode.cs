/*
 * Builds and arranges the items of the border line style list. CreateItems makes fourteen items.
 * Only indexes 0 to 5 stay visible: None, Medium, Hairline, Thick, Thin and Double. Layout places
 * items two per row. GetNeighborIndex handles keyboard movement across the visible 2×3 grid. The
 * controller also holds the stroke color that every item reads when it paints.
 */
#pragma warning disable CS1591

using System.Collections.Generic;
using System.Drawing;
namespace BorderLines;

internal partial class LineDashStyleMode : ItemListController<LineDashStyleItem>
{
  private const int _borderStyleItems = 7;
  private const int _borderStyleItemsPerRow = 2;
  private const int _borderStyleItemsPerColumn = 3;
  /// <summary>
  /// Highest index left visible; items past it are hidden and excluded from grid navigation.
  /// </summary>
  private const int _lastVisibleItem = 5;

  internal LineDashStyleMode(ItemListController<LineDashStyleItem>.IRenderContextProvider itemListParent) 
    : base(itemListParent) 
  {
    // Starts with the default line color. SetColor replaces it later.
    this.color = SpreadsheetGear.Drawing.Color.GetDrawingColor(DefaultColors.LineColor);
  }
  private Color color;

  /// <summary>
  /// The switch fixes the order of the list. Index 0, and any index without a case, becomes None.
  /// </summary>
  internal override List<LineDashStyleItem> CreateItems()
  {
    int count = 14;
    List<LineDashStyleItem> items = new List<LineDashStyleItem>(count);
    for (int i = 0; i < count; i++)
    {
      BorderLineStyle borderStyle;
      switch (i)
      {
        case 1: borderStyle = BorderLineStyle.Medium; break;
        case 2: borderStyle = BorderLineStyle.Hairline; break;
        case 3: borderStyle = BorderLineStyle.Thick; break;
        case 4: borderStyle = BorderLineStyle.Thin; break;
        case 5: borderStyle = BorderLineStyle.Double; break;
        case 6: borderStyle = BorderLineStyle.DashDot; break;
        case 7: borderStyle = BorderLineStyle.DashDotDot; break;
        case 8: borderStyle = BorderLineStyle.Dashed; break;
        case 9: borderStyle = BorderLineStyle.Dotted; break;
        case 10: borderStyle = BorderLineStyle.MediumDashDot; break;
        case 11: borderStyle = BorderLineStyle.MediumDashDotDot; break;
        case 12: borderStyle = BorderLineStyle.MediumDashed; break;
        case 13: borderStyle = BorderLineStyle.SlantDashDot; break;
        default: borderStyle = BorderLineStyle.None; break;
      }
      LineDashStyleItem item = new LineDashStyleItem(this, i, borderStyle);
      if (i > _lastVisibleItem)
        item.Visible(false);
      items.Add(item);
    }
    return items;
  }

  /// <summary>
  /// Places items in reading order, two per row, starting at (gap, gap). With gap 2, width 40 and
  /// height 20, item 0 is at (2,2), item 1 at (42,2) and item 2 at (2,22). The returned size covers
  /// three rows, 84 by 64 in that example.
  /// </summary>
  internal override System.Drawing.Size Layout(ItemMapper itemMapper)
  {
    int gap = itemMapper.ItemGap;
    int width = itemMapper.ItemWidth;
    int height = itemMapper.ItemHeight;
    int x = gap;
    int y = gap;
    int row = 0;
    int col = 0;
    for (int i = 0; i < this.ItemCount(); i++)
    {
      this.GetItems()[i].Bounds(new System.Drawing.Rectangle(x, y, width, height));
      x += width;
      if (++col >= _borderStyleItemsPerRow)
      {
        col = 0;
        x = gap;
        y += height;
        row++;
      }
    }
    return new Size(width * _borderStyleItemsPerRow + gap * 2, height * _borderStyleItemsPerColumn + gap * 2);
  }

  internal Color GetColor()
  {
    return this.color;
  }

  internal void SetColor(Color value)
  {
    this.color = value;
  }

  /// <summary>
  /// Any hidden index sends navigation back to item 0. Visible indexes go to the grid helper with 3
  /// rows and 2 columns.
  /// </summary>
  internal override int GetNeighborIndex(int index, bool vertical, bool forward)
  {
    if (index > _lastVisibleItem)
      return 0;
    return ControlUtil.GetGridNeighborIndex(index, _borderStyleItemsPerColumn, _borderStyleItemsPerRow, vertical, forward);
  }
}

#pragma warning restore CS1591
