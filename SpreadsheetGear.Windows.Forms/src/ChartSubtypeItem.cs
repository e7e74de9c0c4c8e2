/*
 * Renders one chart-subtype cell as a small preview of a real chart. On first paint,
 * GetPreviewImage builds a scratch workbook and fills it with sample data chosen by the cell's
 * chart type (FillSampleData). It binds that data column by column, rewires the series for scatter
 * and bubble types (AssignSeries) and removes the legend, title, ticks and gridlines
 * (FormatChart). It then renders the chart to a bitmap and disposes the workbook set. The bitmap
 * is cached and reused until DisposeImage clears it, which both the 産 override and the owning
 * layout's sizing pass do; the chart type itself always comes from the owner by this cell's index.
 */
using System;
using System.Drawing;
using SpreadsheetGear;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Shapes;

internal class ChartSubtypeItem : PickerGridCell
{
    /// <summary>
    /// Supplies the chart type for this cell's index through ChartTypeAt.
    /// </summary>
    private ChartSubtypeLayout owner;
    /// <summary>
    /// Cached preview bitmap: null before the first paint and again after DisposeImage.
    /// </summary>
    private System.Drawing.Image image;
    private const int ImageMargin = 2;

    internal ChartSubtypeItem(ChartSubtypeLayout owner, int index)
      : base(index)
    {
      this.owner = owner;
    }

    /// <summary>
    /// Looked up on each access rather than stored, so it follows whatever family the owner
    /// currently has.
    /// </summary>
    internal ChartType ChartKind => this.owner.ChartTypeAt(this.Index());

    internal override string 满() => 艙.aah(this.ChartKind);

    internal override void 産()
    {
      // The cached bitmap is released before the base implementation runs.
      this.DisposeImage();
      base.産();
    }

    internal void DisposeImage()
    {
      // Repeat calls do nothing, because the first call leaves the field null.
      if (this.image == null)
        return;
      this.image.Dispose();
      this.image = null;
    }

    internal override void 漺(議 context, Graphics graphics, 舀 renderInfo, Rectangle bounds, bool showLabel, bool highlighted)
    {
      // The clip is narrowed to the cell and restored in the finally block even if rendering
      // throws. Because of that, the border drawn afterwards and any later painting are not cut to
      // this cell.
      Region clip = graphics.Clip;
      try
      {
        graphics.IntersectClip(bounds);
        // The bitmap is 4 pixels wider and taller than the cell. Drawing it 2 pixels up and left
        // under the clip trims a 2-pixel margin from every side: a 60x60 cell gets a 64x64 bitmap
        // drawn at (X-2, Y-2), and only its inner 60x60 shows.
        graphics.DrawImage(this.GetPreviewImage(graphics, renderInfo, bounds), bounds.X - 2, bounds.Y - 2);
      }
      finally
      {
        graphics.Clip = clip;
      }
      this.DrawBorder(graphics, bounds, showLabel, highlighted);
    }

    private System.Drawing.Image GetPreviewImage(Graphics graphics, 舀 renderInfo, Rectangle bounds)
    {
      // The size is fixed by the bounds seen on the first paint, so a cell whose bounds change
      // needs DisposeImage before the next paint; the layout's sizing pass does this.
      if (this.image == null)
      {
        IWorkbook workbook = Factory.GetWorkbook();
        IWorksheet worksheet = workbook.Worksheets[0];
        int dpi = renderInfo.zg();
        double pixelWidth = (double) (bounds.Width + 4);
        double pixelHeight = (double) (bounds.Height + 4);
        // Chart sizes are in points, computed as pixels × 72 / dpi. At 96 dpi a 64-pixel target
        // becomes 48 points.
        double width = pixelWidth * 72.0 / (double) dpi;
        double height = pixelHeight * 72.0 / (double) dpi;
        IShape shape = worksheet.Shapes.AddChart(0.0, 0.0, width, height);
        ChartType chartType = this.ChartKind;
        IChart chart = shape.Chart;
        // Steps run in the order data, source, type, series, format. AssignSeries and FormatChart
        // index SeriesCollection, so the series built from the source range must exist before they
        // run.
        IRange sourceData = this.FillSampleData(worksheet, chartType);
        // RowCol.Columns makes each column of the sample range one series. Two-column ranges
        // therefore give two series, and the stock ranges give one series per column.
        chart.SetSourceData(sourceData, RowCol.Columns);
        chart.ChartType = chartType;
        this.AssignSeries(chart, sourceData, chartType);
        this.FormatChart(chart, chartType);
        Bitmap bitmap = new SpreadsheetGear.Drawing.Image(shape)
        {
          Dpi = (float) dpi,
          IsShowTrialWatermark = false
        }.GetBitmap();
        float dpiX = graphics.DpiX;
        // GDI+ DrawImage(image, x, y) scales a bitmap by its resolution relative to the device's.
        // Stamping the device's horizontal DPI on both axes makes the bitmap draw at its pixel
        // size.
        if ((double) dpi != (double) dpiX)
          bitmap.SetResolution(dpiX, dpiX);
        this.image = bitmap;
        ((IDisposable) workbook.WorkbookSet).Dispose();
      }
      return this.image;
    }

    /// <summary>
    /// Writes small sample values, chosen per chart type, into the worksheet's top-left cells and
    /// returns the range written. Every type ChartTypeAt can return has a case here; any other type
    /// leaves range null.
    /// </summary>
    private IRange FillSampleData(IWorksheet worksheet, ChartType chartType)
    {
      IRange range = null;
      switch (chartType)
      {
        // Bar and column types get two series of two points in A1:B2; the first series is 1 and 3.
        case ChartType.BarClustered:
        case ChartType.BarStacked:
        case ChartType.BarStacked100:
        case ChartType.ColumnClustered:
        case ChartType.ColumnStacked:
        case ChartType.ColumnStacked100:
          (range = worksheet.Cells["A1:B2"])[0, 0].Value = (object) 1;
          range[1, 0].Value = (object) 3;
          range[0, 1].Value = (object) 2.5;
          range[1, 1].Value = (object) 2;
          break;
        case ChartType.Line:
        case ChartType.LineMarkers:
        case ChartType.LineMarkersStacked:
        case ChartType.LineMarkersStacked100:
        case ChartType.LineStacked:
        case ChartType.LineStacked100:
          (range = worksheet.Cells["A1:B4"])[0, 0].Value = (object) 1;
          range[1, 0].Value = (object) 3;
          range[2, 0].Value = (object) 2;
          range[3, 0].Value = (object) 4;
          range[0, 1].Value = (object) 3;
          range[1, 1].Value = (object) 2;
          range[2, 1].Value = (object) 1;
          range[3, 1].Value = (object) 2;
          break;
        // A single column yields one series of two slices, 1 and 2.
        case ChartType.Pie:
        case ChartType.PieExploded:
          (range = worksheet.Cells["A1:A2"])[0, 0].Value = (object) 1;
          range[1, 0].Value = (object) 2;
          break;
        case ChartType.Area:
        case ChartType.AreaStacked:
        case ChartType.AreaStacked100:
          (range = worksheet.Cells["A1:B4"])[0, 0].Value = (object) 1;
          range[1, 0].Value = (object) 3;
          range[2, 0].Value = (object) 1;
          range[3, 0].Value = (object) 4;
          range[0, 1].Value = (object) 2;
          range[1, 1].Value = (object) 1;
          range[2, 1].Value = (object) 3;
          range[3, 1].Value = (object) 1;
          break;
        case ChartType.XYScatter:
        case ChartType.XYScatterLines:
        case ChartType.XYScatterLinesNoMarkers:
        case ChartType.XYScatterSmooth:
        case ChartType.XYScatterSmoothNoMarkers:
          (range = worksheet.Cells["A1:B4"])[0, 0].Value = (object) 0.5;
          range[1, 0].Value = (object) 3.5;
          range[2, 0].Value = (object) 2.5;
          range[3, 0].Value = (object) 1.5;
          range[0, 1].Value = (object) 2;
          range[1, 1].Value = (object) 0.5;
          range[2, 1].Value = (object) 3.5;
          range[3, 1].Value = (object) 1.0;
          break;
        case ChartType.StockHLC:
          (range = worksheet.Cells["A1:C5"])[0, 0].Value = (object) 7;
          range[1, 0].Value = (object) 8;
          range[2, 0].Value = (object) 9;
          range[3, 0].Value = (object) 7;
          range[4, 0].Value = (object) 10;
          range[0, 1].Value = (object) 3;
          range[1, 1].Value = (object) 4;
          range[2, 1].Value = (object) 5;
          range[3, 1].Value = (object) 3;
          range[4, 1].Value = (object) 6;
          range[0, 2].Value = (object) 5;
          range[1, 2].Value = (object) 6;
          range[2, 2].Value = (object) 7;
          range[3, 2].Value = (object) 6;
          range[4, 2].Value = (object) 8;
          break;
        case ChartType.StockOHLC:
          (range = worksheet.Cells["A1:D5"])[0, 0].Value = (object) 7;
          range[1, 0].Value = (object) 7;
          range[2, 0].Value = (object) 5;
          range[3, 0].Value = (object) 7;
          range[4, 0].Value = (object) 6;
          range[0, 1].Value = (object) 7;
          range[1, 1].Value = (object) 8;
          range[2, 1].Value = (object) 9;
          range[3, 1].Value = (object) 7;
          range[4, 1].Value = (object) 10;
          range[0, 2].Value = (object) 3;
          range[1, 2].Value = (object) 4;
          range[2, 2].Value = (object) 5;
          range[3, 2].Value = (object) 3;
          range[4, 2].Value = (object) 6;
          range[0, 3].Value = (object) 5;
          range[1, 3].Value = (object) 6;
          range[2, 3].Value = (object) 7;
          range[3, 3].Value = (object) 6;
          range[4, 3].Value = (object) 8;
          break;
        case ChartType.StockVHLC:
          (range = worksheet.Cells["A1:D4"])[0, 0].Value = (object) 7;
          range[1, 0].Value = (object) 10;
          range[2, 0].Value = (object) 5;
          range[3, 0].Value = (object) 9;
          range[0, 1].Value = (object) 7;
          range[1, 1].Value = (object) 5;
          range[2, 1].Value = (object) 8;
          range[3, 1].Value = (object) 6;
          range[0, 2].Value = (object) 4;
          range[1, 2].Value = (object) 2;
          range[2, 2].Value = (object) 3;
          range[3, 2].Value = (object) 1;
          range[0, 3].Value = (object) 5;
          range[1, 3].Value = (object) 3;
          range[2, 3].Value = (object) 6;
          range[3, 3].Value = (object) 3;
          break;
        case ChartType.StockVOHLC:
          (range = worksheet.Cells["A1:E4"])[0, 0].Value = (object) 8;
          range[1, 0].Value = (object) 5;
          range[2, 0].Value = (object) 4;
          range[3, 0].Value = (object) 10;
          range[0, 1].Value = (object) 7;
          range[1, 1].Value = (object) 5;
          range[2, 1].Value = (object) 7;
          range[3, 1].Value = (object) 6;
          range[0, 2].Value = (object) 8;
          range[1, 2].Value = (object) 9;
          range[2, 2].Value = (object) 7;
          range[3, 2].Value = (object) 10;
          range[0, 3].Value = (object) 4;
          range[1, 3].Value = (object) 5;
          range[2, 3].Value = (object) 3;
          range[3, 3].Value = (object) 6;
          range[0, 4].Value = (object) 6;
          range[1, 4].Value = (object) 7;
          range[2, 4].Value = (object) 6;
          range[3, 4].Value = (object) 8;
          break;
        case ChartType.Bubble:
          (range = worksheet.Cells["A1:C4"])[0, 0].Value = (object) 1;
          range[1, 0].Value = (object) 3;
          range[2, 0].Value = (object) 2.75;
          range[3, 0].Value = (object) 1.3;
          range[0, 1].Value = (object) 1.25;
          range[1, 1].Value = (object) 1;
          range[2, 1].Value = (object) 2.5;
          range[3, 1].Value = (object) 3;
          range[0, 2].Value = (object) 5;
          range[1, 2].Value = (object) 3.25;
          range[2, 2].Value = (object) 4;
          range[3, 2].Value = (object) 2.5;
          break;
        case ChartType.Radar:
        case ChartType.RadarFilled:
        case ChartType.RadarMarkers:
          (range = worksheet.Cells["A1:B5"])[0, 0].Value = (object) 3;
          range[1, 0].Value = (object) 2.5;
          range[2, 0].Value = (object) 2.5;
          range[3, 0].Value = (object) 3;
          range[4, 0].Value = (object) 3;
          range[0, 1].Value = (object) 1;
          range[1, 1].Value = (object) 3.5;
          range[2, 1].Value = (object) 3.5;
          range[3, 1].Value = (object) 2;
          range[4, 1].Value = (object) 2;
          break;
      }
      return range;
    }

    private void AssignSeries(IChart chart, IRange sourceData, ChartType chartType)
    {
      // Only scatter and bubble types are rewired; every other type keeps the series that
      // SetSourceData produced.
      switch (chartType)
      {
        case ChartType.XYScatter:
        case ChartType.XYScatterLines:
        case ChartType.XYScatterLinesNoMarkers:
        case ChartType.XYScatterSmooth:
        case ChartType.XYScatterSmoothNoMarkers:
          // Both series use the same two columns with their roles swapped, so each point of the
          // second series is the first series' point mirrored across y = x. The first row gives (x
          // 2, y 0.5) in series 0 and (x 0.5, y 2) in series 1.
          int lastRow = sourceData.RowCount - 1;
          IRange firstColumn = sourceData[0, 0, lastRow, 0];
          IRange secondColumn = sourceData[0, 1, lastRow, 1];
          chart.SeriesCollection[0].Values = (object) firstColumn;
          chart.SeriesCollection[0].XValues = (object) secondColumn;
          chart.SeriesCollection[1].Values = (object) secondColumn;
          chart.SeriesCollection[1].XValues = (object) firstColumn;
          break;
        case ChartType.Bubble:
          ISeries firstSeries = chart.SeriesCollection[0];
          ISeries secondSeries = chart.SeriesCollection[1];
          // Rows 0–1 feed the first series and rows 2–3 the second. Each takes X from column 0, Y
          // from column 1 and size from column 2, so the first bubble sits at (1, 1.25) with size
          // 5.
          firstSeries.XValues = (object) sourceData[0, 0, 1, 0];
          firstSeries.Values = (object) sourceData[0, 1, 1, 1];
          firstSeries.BubbleSizes = (object) sourceData[0, 2, 1, 2];
          secondSeries.XValues = (object) sourceData[2, 0, 3, 0];
          secondSeries.Values = (object) sourceData[2, 1, 3, 1];
          secondSeries.BubbleSizes = (object) sourceData[2, 2, 3, 2];
          // Removes the series at index 2, leaving only the two series built above.
          chart.SeriesCollection[2].Delete();
          break;
      }
    }

    /// <summary>
    /// The switch only collects per-type flags and values; they are applied once after it. A value
    /// of −1 means the gap width or bubble scale is left at the library default. Legend and title
    /// are turned off for every type.
    /// </summary>
    private void FormatChart(IChart chart, ChartType chartType)
    {
      IChartGroup chartGroup = chart.ChartGroups[0];
      볎 internalGroup = (볎) chartGroup;
      IAxis categoryAxis = chart.Axes[AxisType.Category];
      IAxis valueAxis = chart.Axes[AxisType.Value];
      IAxis secondaryValueAxis = chart.Axes[AxisType.Value, AxisGroup.Secondary];
      bool plotOnTickMarks = false;
      bool scaleCategoryAxis = false;
      bool scaleValueAxis = false;
      bool styleSeries = false;
      bool hideRadarLabels = false;
      double gapWidth = -1.0;
      double secondaryGapWidth = -1.0;
      double bubbleScale = -1.0;
      switch (chartType)
      {
        case ChartType.BarClustered:
        case ChartType.ColumnClustered:
          gapWidth = 100.0;
          scaleValueAxis = true;
          break;
        case ChartType.BarStacked:
        case ChartType.BarStacked100:
        case ChartType.ColumnStacked:
        case ChartType.ColumnStacked100:
          gapWidth = 75.0;
          break;
        case ChartType.Line:
        case ChartType.LineMarkers:
        case ChartType.LineMarkersStacked:
        case ChartType.LineMarkersStacked100:
        case ChartType.LineStacked:
        case ChartType.LineStacked100:
          plotOnTickMarks = true;
          scaleValueAxis = true;
          styleSeries = true;
          break;
        case ChartType.Area:
        case ChartType.AreaStacked:
        case ChartType.AreaStacked100:
          plotOnTickMarks = true;
          scaleValueAxis = true;
          break;
        case ChartType.XYScatter:
        case ChartType.XYScatterLines:
        case ChartType.XYScatterLinesNoMarkers:
        case ChartType.XYScatterSmooth:
        case ChartType.XYScatterSmoothNoMarkers:
          scaleCategoryAxis = true;
          scaleValueAxis = true;
          styleSeries = true;
          break;
        case ChartType.Bubble:
          bubbleScale = 250.0;
          scaleCategoryAxis = true;
          scaleValueAxis = true;
          break;
        case ChartType.StockOHLC:
          gapWidth = 100.0;
          break;
        case ChartType.StockVHLC:
          gapWidth = 75.0;
          break;
        case ChartType.StockVOHLC:
          gapWidth = 75.0;
          secondaryGapWidth = 100.0;
          break;
        case ChartType.Radar:
        case ChartType.RadarFilled:
        case ChartType.RadarMarkers:
          hideRadarLabels = true;
          scaleValueAxis = true;
          styleSeries = true;
          // Radar series get swapped accent colours: the first series Accent2 and the second
          // Accent1.
          ISeries firstSeries = chart.SeriesCollection[0];
          ISeries secondSeries = chart.SeriesCollection[1];
          firstSeries.Format.Fill.ForeColor.ThemeColor = SpreadsheetGear.Themes.ColorSchemeIndex.Accent2;
          secondSeries.Format.Fill.ForeColor.ThemeColor = SpreadsheetGear.Themes.ColorSchemeIndex.Accent1;
          break;
      }
      chart.HasLegend = false;
      chart.HasTitle = false;
      if (hideRadarLabels)
        chartGroup.HasRadarAxisLabels = false;
      if (gapWidth != -1.0)
        chartGroup.GapWidth = gapWidth;
      // Only StockVOHLC sets a secondary gap width, and it applies to ChartGroups[1].
      if (secondaryGapWidth != -1.0)
        chart.ChartGroups[1].GapWidth = secondaryGapWidth;
      if (bubbleScale != -1.0)
        chartGroup.BubbleScale = bubbleScale;
      if (styleSeries)
      {
        // Each series gets marker size 3 and line weight 0.75.
        for (int index = 0; index < chart.SeriesCollection.Count; ++index)
        {
          ISeries series = chart.SeriesCollection[index];
          series.MarkerSize = 3.0;
          series.Format.Line.Weight = 0.75;
        }
      }
      // Axis lookups may return null, as these checks allow, and any missing axis is skipped.
      if (categoryAxis != null)
      {
        this.HideAxisDecorations(categoryAxis);
        if (plotOnTickMarks)
          categoryAxis.AxisBetweenCategories = false;
        if (scaleCategoryAxis && !internalGroup.ず())
          this.SetFixedScale(categoryAxis);
      }
      if (valueAxis != null)
      {
        this.HideAxisDecorations(valueAxis);
        if (scaleValueAxis && !internalGroup.ず())
          this.SetFixedScale(valueAxis);
      }
      // The secondary value axis only has its decorations hidden; it never gets a fixed scale.
      if (secondaryValueAxis == null)
        return;
      this.HideAxisDecorations(secondaryValueAxis);
    }

    private void HideAxisDecorations(IAxis axis)
    {
      axis.MajorTickMark = TickMark.None;
      axis.MinorTickMark = TickMark.None;
      axis.HasMajorGridlines = false;
      axis.HasMinorGridlines = false;
      axis.TickLabelPosition = TickLabelPosition.None;
    }

    /// <summary>
    /// Pins the axis to 0–4 with major and minor units both 4, so the whole axis is a single
    /// interval. The individual sample values for every type that uses this lie within it; the
    /// largest is 4.
    /// </summary>
    private void SetFixedScale(IAxis axis)
    {
      axis.MinimumScale = 0.0;
      axis.MaximumScale = 4.0;
      axis.MajorUnit = 4.0;
      axis.MinorUnit = 4.0;
    }
}
