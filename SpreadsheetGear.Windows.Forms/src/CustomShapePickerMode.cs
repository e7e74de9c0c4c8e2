/*
 * Supplies twelve shape items laid out in a 4×3 grid and maps each index to an AutoShape for the
 * current style group (Basic, FlowChart or Arrows). Items hold no shape themselves. GetShapeType
 * is called with their index, so changing the style changes every item at once without rebuilding
 * the list. Keyboard navigation uses the same 3-row, 4-column grid.
 */
#pragma warning disable CS1591

using System.Collections.Generic;
using System.Drawing;
using SG = SpreadsheetGear;

internal partial class CustomShapePickerMode : ItemListController<CustomShapeItem>
{
  /// <summary>
  /// Current style group, Basic by default.
  /// </summary>
  private CustomShapeType mode = CustomShapeType.Basic;

  internal CustomShapePickerMode(ItemListController<CustomShapeItem>.IRenderContextProvider itemListParent)
    : base(itemListParent)
  {
  }

  internal CustomShapeType GetStyle()
  {
    return this.mode;
  }

  internal void SetStyle(CustomShapeType value)
  {
    this.mode = value;
  }

  /// <summary>
  /// Twelve items fill the 4×3 grid exactly.
  /// </summary>
  internal override List<CustomShapeItem> CreateItems()
  {
    int count = 12;
    List<CustomShapeItem> items = new List<CustomShapeItem>(count);
    for (int i = 0; i < count; i++)
    {
      items.Add(new CustomShapeItem(this, i));
    }
    return items;
  }

  private const int _actionButtonColumns = 4;
  private const int _actionButtonRows = 3;
  /// <summary>
  /// Lays out square cells of MaxItemBounds, four per row, starting at (gap, gap). With gap 3 and
  /// maxBounds 30, item 4 starts the second row at (3,33), and the returned size is 126 by 96.
  /// </summary>
  internal override System.Drawing.Size Layout(ItemMapper itemMapper)
  {
    int gap = itemMapper.ItemGap;
    int maxBounds = itemMapper.MaxItemBounds;
    int x = gap;
    int y = gap;
    int row = 0;
    int col = 0;
    for (int i = 0; i < this.ItemCount(); i++)
    {
      this.GetItems()[i].Bounds(new System.Drawing.Rectangle(x, y, maxBounds, maxBounds));
      x += maxBounds;
      if (++col >= _actionButtonColumns)
      {
        col = 0;
        x = gap;
        y += maxBounds;
        row++;
      }
    }
    return new Size(maxBounds * _actionButtonColumns + gap * 2, maxBounds * _actionButtonRows + gap * 2);
  }

  /// <summary>
  /// Index 0, and any index without a case, gets the group's default shape: Rectangle,
  /// FlowchartManualInput or RightArrow. An unlisted style falls into the Basic table.
  /// </summary>
  internal SG.Shapes.AutoShapeType GetShapeType(int index)
  {
    switch (this.mode)
    {
      case CustomShapeType.Basic:
      default:
        switch (index)
        {
          case 1: return SpreadsheetGear.Shapes.AutoShapeType.Parallelogram;
          case 2: return SpreadsheetGear.Shapes.AutoShapeType.Trapezoid;
          case 3: return SpreadsheetGear.Shapes.AutoShapeType.Diamond;
          case 4: return SpreadsheetGear.Shapes.AutoShapeType.Oval;
          case 5: return SpreadsheetGear.Shapes.AutoShapeType.Arc;
          case 6: return SpreadsheetGear.Shapes.AutoShapeType.IsoscelesTriangle;
          case 7: return SpreadsheetGear.Shapes.AutoShapeType.RightTriangle;
          case 8: return SpreadsheetGear.Shapes.AutoShapeType.Octagon;
          case 9: return SpreadsheetGear.Shapes.AutoShapeType.Hexagon;
          case 10: return SpreadsheetGear.Shapes.AutoShapeType.RegularPentagon;
          case 11: return SpreadsheetGear.Shapes.AutoShapeType.Cross;
          default: return SpreadsheetGear.Shapes.AutoShapeType.Rectangle;
        }
      case CustomShapeType.FlowChart:
        switch (index)
        {
          case 1: return SpreadsheetGear.Shapes.AutoShapeType.FlowchartOffpageConnector;
          case 2: return SpreadsheetGear.Shapes.AutoShapeType.FlowchartPreparation;
          case 3: return SpreadsheetGear.Shapes.AutoShapeType.FlowchartConnector;
          case 4: return SpreadsheetGear.Shapes.AutoShapeType.FlowchartProcess;
          case 5: return SpreadsheetGear.Shapes.AutoShapeType.FlowchartDecision;
          case 6: return SpreadsheetGear.Shapes.AutoShapeType.FlowchartData;
          case 7: return SpreadsheetGear.Shapes.AutoShapeType.FlowchartManualOperation;
          case 8: return SpreadsheetGear.Shapes.AutoShapeType.FlowchartExtract;
          case 9: return SpreadsheetGear.Shapes.AutoShapeType.FlowchartMerge;
          case 10: return SpreadsheetGear.Shapes.AutoShapeType.FlowchartCollate;
          case 11: return SpreadsheetGear.Shapes.AutoShapeType.FlowchartSort;
          default: return SpreadsheetGear.Shapes.AutoShapeType.FlowchartManualInput;
        }
      case CustomShapeType.Arrows:
        switch (index)
        {
          case 1: return SpreadsheetGear.Shapes.AutoShapeType.LeftArrow;
          case 2: return SpreadsheetGear.Shapes.AutoShapeType.UpArrow;
          case 3: return SpreadsheetGear.Shapes.AutoShapeType.DownArrow;
          case 4: return SpreadsheetGear.Shapes.AutoShapeType.LeftRightArrow;
          case 5: return SpreadsheetGear.Shapes.AutoShapeType.UpDownArrow;
          case 6: return SpreadsheetGear.Shapes.AutoShapeType.RightArrowCallout;
          case 7: return SpreadsheetGear.Shapes.AutoShapeType.LeftArrowCallout;
          case 8: return SpreadsheetGear.Shapes.AutoShapeType.UpArrowCallout;
          case 9: return SpreadsheetGear.Shapes.AutoShapeType.DownArrowCallout;
          case 10: return SpreadsheetGear.Shapes.AutoShapeType.LeftRightArrowCallout;
          case 11: return SpreadsheetGear.Shapes.AutoShapeType.UpDownArrowCallout;
          default: return SpreadsheetGear.Shapes.AutoShapeType.RightArrow;
        }
    }
  }

  internal override int GetNeighborIndex(int index, bool vertical, bool forward)
  {
    // Rows and columns are passed in the same order as in LineDashStyleMode.
    return ControlUtil.GetGridNeighborIndex(index, _actionButtonRows, _actionButtonColumns, vertical, forward);
  }
}

#pragma warning restore CS1591
