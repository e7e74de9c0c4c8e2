/*
 * Combo box for picking an AutoShape from a style group. It owns the CustomShapePickerMode
 * controller, which maps each item index to a shape for the current group.
 */
#pragma warning disable CS1591

using System.Windows.Forms;

internal partial class CustomShapePicker : ItemListVirtualComboBox<CustomShapeItem>
{
  private CustomShapePickerMode mode;

  public CustomShapePicker() { }

  internal override ItemListController<CustomShapeItem> CreateItemListController()
  {
    return this.mode = new CustomShapePickerMode(this);
  }

  internal CustomShapeType GetStyle()
  {
    return this.mode.GetStyle();
  }

  /// <summary>
  /// Always repaints, even when the style is unchanged, because each item's shape depends on the
  /// style.
  /// </summary>
  internal void SetStyle(CustomShapeType value)
  {
    this.mode.SetStyle(value);
    this.Invalidate();
  }

  internal SpreadsheetGear.Shapes.AutoShapeType GetShapeType()
  {
    CustomShapeItem item = this.SelectedItem;
    // Returns Mixed when nothing is selected.
    return item == null ? SpreadsheetGear.Shapes.AutoShapeType.Mixed : item.GetShapeType();
  }

  internal void SetShapeType(SpreadsheetGear.Shapes.AutoShapeType value)
  {
    this.SetHoveredWhere(delegate(CustomShapeItem item) { return item.GetShapeType() == value; });
  }

  private CustomShapeItem SelectedItem
  {
    get { return this.GetSelectedItem(); }
  }
}

#pragma warning restore CS1591
