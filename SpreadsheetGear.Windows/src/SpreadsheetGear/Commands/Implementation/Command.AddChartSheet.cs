/*
 * Adds a chart sheet, either before a given sheet or at the end when no sheet is given, sets its
 * chart type, and binds its chart to a source range. The series orientation is picked from the
 * shape of that range.
 */
namespace SpreadsheetGear.Commands.Implementation;

using SpreadsheetGear.Charts;
using SpreadsheetGear.Commands;

partial class Command
{
  internal class AddChartSheet : Command
  {
    /// <summary>
    /// Holds the chart sheet created by the last Execute. It stays null until Execute runs.
    /// </summary>
    private IChartSheet chart;
    private ISheet sheet;
    private IRange sourceRef;
    private ChartType chartType;

    internal AddChartSheet( IWorkbook workbook, ISheet sheet, IRange sourceRef, ChartType chartType ) :
      base( workbook )
    {
      this.sheet = sheet;
      this.sourceRef = sourceRef;
      this.chartType = chartType;
    }

    //----------------------------------------------------------------------
    // Overrides
    //----------------------------------------------------------------------

    public override string DisplayText => "Add Chart Sheet";

    public override CommandUndoSupport UndoSupport => CommandUndoSupport.Ignore;

    protected override bool Execute()
    {
      // The source range is checked before any chart sheet is added.
      WorkbookUtil.VerifyNonMultiSelect(this.sourceRef);

      // Create the ChartSheet
      this.chart = (this.sheet != null)
        ? Workbook.ChartSheets.AddBefore( this.sheet )
        : Workbook.ChartSheets.Add();
      IChart chart = this.chart.Chart;

      chart.ChartType = this.chartType;

      // Determine whether the rows or the cols seem to contain the series names.
      RowCol rowCol = (this.sourceRef.RowCount > this.sourceRef.ColumnCount) 
        ? RowCol.Columns
        : RowCol.Rows;

      // Worked example: a 10-row by 3-column range has more rows than columns, so RowCol.Columns
      // is passed. A 3 by 3 range is a tie and gets RowCol.Rows.
      chart.SetSourceData( this.sourceRef, rowCol );

      return true;
    }
  }
}
