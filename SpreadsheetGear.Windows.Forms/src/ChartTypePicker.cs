/*
 * Combo box for picking a chart type within a chart category. The category is stored on
 * ChartTypePickerMode, which this control creates and keeps, and the chosen type comes from the
 * selected item.
 */
#pragma warning disable CS1591

using System.Windows.Forms;

internal partial class ChartTypePicker : ItemListVirtualComboBox<ChartTypeItem>
{
  private ChartTypePickerMode mode;

  public ChartTypePicker() { }

  internal override ItemListController<ChartTypeItem> CreateItemListController()
  {
    return this.mode = new ChartTypePickerMode(this);
  }

  internal ChartCategory GetStyle()
  {
    return this.mode.Family();
  }

  /// <summary>
  /// A category change resets the control to its default size and repaints. Setting the same
  /// category does nothing.
  /// </summary>
  internal void SetStyle(ChartCategory value)
  {
    if (this.mode.Family() != value)
    {
      this.mode.Family(value);
      this.Size = this.DefaultSize;
      this.Invalidate();
    }
  }

  internal SpreadsheetGear.Charts.ChartType GetChartType()
  {
    ChartTypeItem item = this.SelectedItem;
    // Returns Combination when no item is selected.
    return item == null ? SpreadsheetGear.Charts.ChartType.Combination : item.ChartKind();
  }

  internal void SetChartType(SpreadsheetGear.Charts.ChartType value)
  {
    this.SetHoveredWhere(delegate(ChartTypeItem item) { return item.ChartKind() == value; });
  }

  private ChartTypeItem SelectedItem
  {
    get { return this.GetSelectedItem(); }
  }
}

#pragma warning restore CS1591
