/*
 * Combo box that lets the user pick a border line style. It creates the LineDashStyleMode
 * controller and keeps a reference to it. Color and style requests are routed through that
 * controller and the selected item.
 */
#pragma warning disable CS1591

using System.Windows.Forms;
namespace BorderLines;

internal partial class LineDashStylePicker : ItemListVirtualComboBox<LineDashStyleItem>
{
  private LineDashStyleMode mode;

  public LineDashStylePicker() { }

  /// <summary>
  /// The only place mode is assigned. GetColor and SetColor depend on this having run first.
  /// </summary>
  internal override ItemListController<LineDashStyleItem> CreateItemListController()
  {
    return this.mode = new LineDashStyleMode(this);
  }

  internal System.Drawing.Color GetColor()
  {
    return this.mode.GetColor();
  }

  /// <summary>
  /// Repaints only when the color actually changes.
  /// </summary>
  internal void SetColor(System.Drawing.Color value)
  {
    if (this.mode.GetColor() != value)
    {
      this.mode.SetColor(value);
      this.Invalidate();
    }
  }

  internal BorderLineStyle GetBorderStyle()
  {
    LineDashStyleItem item = this.SelectedItem;
    // Returns None when nothing is selected.
    return item == null ? BorderLineStyle.None : item.GetBorderStyle();
  }

  internal void SetBorderStyle(BorderLineStyle value)
  {
    // Passes a predicate that matches items whose style equals value. The lambda captures value.
    this.SetHoveredWhere(delegate(LineDashStyleItem item) { return item.GetBorderStyle() == value; });
  }

  private LineDashStyleItem SelectedItem
  {
    get { return this.GetSelectedItem(); }
  }
}

#pragma warning restore CS1591
