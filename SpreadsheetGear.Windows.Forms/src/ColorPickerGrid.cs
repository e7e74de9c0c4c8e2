/*
 * Exposes the color gallery's selection and palette as properties that forward to the
 * ColorPickerLayout it creates, and repaints when the palette changes.
 */
using System;
using System.Drawing;

/// <summary>
/// Color picker gallery whose state is kept in its ColorPickerLayout item collection, which is created by 泋.
/// </summary>
internal partial class ColorPickerGrid :PickerGrid<ColorPickerItem>
{
    /// <summary>
    /// Assigned only inside 泋, and read by every property below.
    /// </summary>
    private ColorPickerLayout colorItems;

    public ColorPickerGrid()
    {
      
    }

    internal override PickerGridLayout<ColorPickerItem> 泋() => (PickerGridLayout<ColorPickerItem>) (this.colorItems = new ColorPickerLayout(this));

    internal Color SelectedColor
    {
      get => this.colorItems.vi();
      set => this.colorItems.vj(value);
    }

    internal SpreadsheetGear.IColors Colors
    {
      get => this.colorItems.vk();
      set
      {
        // Assigning the same palette object returns early and skips the repaint.
        if (this.Colors == value)
          return;
        this.colorItems.vh(value);
        this.Invalidate();
      }
    }

    internal Color SelectedItemColor
    {
      get
      {
        ColorPickerItem selectedItem = this.SelectedItem;
        // Color.Empty stands for no selection.
        if (selectedItem == null)
          return Color.Empty;
        return selectedItem.ItemColor;
      }
    }

    internal int SelectedItemIndex
    {
      get
      {
        ColorPickerItem selectedItem = this.SelectedItem;
        // -100 stands for no selection.
        if (selectedItem == null)
          return -100;
        return selectedItem.Index2;
      }
      // Passes the base class a predicate that matches the item whose Index2 equals the new value.
      set => this.SetHoveredWhere((Predicate<ColorPickerItem>) (item => item.Index2 == value));
    }

    internal bool IsAutomaticSelected
    {
      get => this.colorItems.vl();
      set => this.colorItems.vh(value);
    }

    internal bool IsNoneSelected
    {
      get => this.colorItems.vm();
      set => this.colorItems.vj(value);
    }

    private ColorPickerItem SelectedItem => this.GetSelectedItem();
}
