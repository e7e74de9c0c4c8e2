/*
 * Lays out the subtype cells of one chart family as a grid and maps each cell index to a chart
 * type. ItemCount2 and ColumnsPerRow give each family's cell count and column count, and RowCount
 * derives the rows. Changing Family triggers Rebuild, and 淖 creates one ChartSubtypeItem per
 * index. 港 places square cells row by row and returns the total size. Each item calls ChartTypeAt
 * to learn which chart to preview, and 溈 keeps an index computed by 艙.aac inside the filled cells.
 */
using System.Collections.Generic;
using System.Drawing;
using SpreadsheetGear.Charts;

internal class ChartSubtypeLayout : PickerGridLayout<ChartSubtypeItem>
    {
      /// <summary>
      /// Starts on the Column family.
      /// </summary>
      private 纆 family = 纆.Column;

      internal ChartSubtypeLayout(PickerGridLayout<ChartSubtypeItem>.IRenderContextProvider provider)
        : base(provider)
      {
      }

      internal 纆 Family
      {
        get => this.family;
        set
        {
          // The new value is stored before Rebuild runs, so the rebuild sees the new family.
          this.family = value;
          this.Rebuild();
        }
      }

      internal int ItemCount2
      {
        get
        {
          // Families with 3 cells fill one row of three, while Line (6 cells) and XYScatter (5
          // cells) spill onto a second row.
          switch (this.Family)
          {
            case 纆.Column:
            case 纆.Bar:
            case 纆.Area:
            case 纆.Radar:
              return 3;
            case 纆.Line:
              return 6;
            case 纆.Pie:
              return 2;
            case 纆.XYScatter:
              return 5;
            case 纆.Stock:
              return 4;
            case 纆.Bubble:
              return 1;
            default:
              return 0;
          }
        }
      }

      internal int ColumnsPerRow
      {
        get
        {
          switch (this.Family)
          {
            case 纆.Column:
            case 纆.Line:
            case 纆.Bar:
            case 纆.Area:
            case 纆.XYScatter:
            case 纆.Radar:
              return 3;
            case 纆.Pie:
              return 2;
            case 纆.Stock:
              return 4;
            case 纆.Bubble:
              return 1;
            default:
              return 0;
          }
        }
      }

      internal int RowCount
      {
        get
        {
          // Ceiling of items over columns. XYScatter has 5 items in 3 columns: 5 / 3 = 1 with
          // remainder 2, giving 2 rows. Stock has 4 items in 4 columns, giving 1 row.
          int itemCount = this.ItemCount2;
          int columns = this.ColumnsPerRow;
          int rows = itemCount / columns;
          if (itemCount % columns > 0)
            ++rows;
          return rows;
        }
      }

      internal override List<ChartSubtypeItem> 淖()
      {
        // Items get indexes 0..n−1, which ChartTypeAt maps back to chart types.
        List<ChartSubtypeItem> items = new List<ChartSubtypeItem>(this.ItemCount2);
        for (int index = 0; index < this.ItemCount2; ++index)
          items.Add(new ChartSubtypeItem(this, index));
        return items;
      }

      internal override Size 港(舀 renderInfo)
      {
        // Each cell is placed at margin + column × cellSize, wrapping after ColumnsPerRow cells.
        // Every cached preview is dropped because its size was tied to the old bounds. The size
        // counts full rows even when the last row is partly empty: XYScatter with cellSize 50 and
        // margin 4 gives 3 × 50 + 8 = 158 by 2 × 50 + 8 = 108.
        int margin = renderInfo.zr();
        int cellSize = renderInfo.ⶒ();
        int left = margin;
        int top = margin;
        int column = 0;
        int columns = this.ColumnsPerRow;
        for (int index = 0; index < this.ItemCount(); ++index)
        {
          this.GetItems()[index].DisposeImage();
          this.GetItems()[index].Bounds(new Rectangle(left, top, cellSize, cellSize));
          left += cellSize;
          ++column;
          if (column >= columns)
          {
            column = 0;
            left = margin;
            top += cellSize;
          }
        }
        return new Size(cellSize * this.ColumnsPerRow + margin * 2, cellSize * this.RowCount + margin * 2);
      }

      internal ChartType ChartTypeAt(int index)
      {
        // Index 0, and any index not listed, gives the family's first type; any family not named
        // falls to the Column types. Line's order puts its three plain types on the first row and
        // their marker versions on the second, matching its three columns.
        switch (this.Family)
        {
          case 纆.Line:
            switch (index)
            {
              case 1:
                return ChartType.LineStacked;
              case 2:
                return ChartType.LineStacked100;
              case 3:
                return ChartType.LineMarkers;
              case 4:
                return ChartType.LineMarkersStacked;
              case 5:
                return ChartType.LineMarkersStacked100;
              default:
                return ChartType.Line;
            }
          case 纆.Pie:
            switch (index)
            {
              case 1:
                return ChartType.PieExploded;
              default:
                return ChartType.Pie;
            }
          case 纆.Bar:
            switch (index)
            {
              case 1:
                return ChartType.BarStacked;
              case 2:
                return ChartType.BarStacked100;
              default:
                return ChartType.BarClustered;
            }
          case 纆.Area:
            switch (index)
            {
              case 1:
                return ChartType.AreaStacked;
              case 2:
                return ChartType.AreaStacked100;
              default:
                return ChartType.Area;
            }
          case 纆.XYScatter:
            switch (index)
            {
              case 1:
                return ChartType.XYScatterLines;
              case 2:
                return ChartType.XYScatterLinesNoMarkers;
              case 3:
                return ChartType.XYScatterSmooth;
              case 4:
                return ChartType.XYScatterSmoothNoMarkers;
              default:
                return ChartType.XYScatter;
            }
          case 纆.Stock:
            switch (index)
            {
              case 1:
                return ChartType.StockOHLC;
              case 2:
                return ChartType.StockVHLC;
              case 3:
                return ChartType.StockVOHLC;
              default:
                return ChartType.StockHLC;
            }
          case 纆.Bubble:
            return ChartType.Bubble;
          case 纆.Radar:
            switch (index)
            {
              case 1:
                return ChartType.RadarMarkers;
              case 2:
                return ChartType.RadarFilled;
              default:
                return ChartType.Radar;
            }
          default:
            switch (index)
            {
              case 1:
                return ChartType.ColumnStacked;
              case 2:
                return ChartType.ColumnStacked100;
              default:
                return ChartType.ColumnClustered;
            }
        }
      }

      internal override int 溈(int index, bool byRow, bool wrap)
      {
        index = 艙.aac(index, this.RowCount, this.ColumnsPerRow, byRow, wrap);
        int lastIndex = this.ItemCount2 - 1;
        // When a grid has more slots than items, the computed index can land on an empty slot.
        // XYScatter has 6 slots and 5 items, so index 5 becomes 0 when wrapping and 4 otherwise.
        if (index > lastIndex)
          index = wrap ? 0 : lastIndex;
        return index;
      }
    }
