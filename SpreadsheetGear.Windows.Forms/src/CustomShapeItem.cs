/*
 * One cell of the shape picker grid, drawn as the outline of an AutoShape. The item stores only
 * its index. Its shape type is looked up from the owning controller's current style on each call,
 * so a style change relabels the same items.
 */
#pragma warning disable CS1591

using System.Windows.Forms;
using SG = SpreadsheetGear;
using System.Drawing;

internal partial class CustomShapeItem : ItemListBoxItem
{
  private CustomShapePickerMode mode;

  internal CustomShapeItem(CustomShapePickerMode mode, int index)
    : base(index)
  {
    this.mode = mode;
  }

  internal SG.Shapes.AutoShapeType GetShapeType()
  {
    return this.mode.GetShapeType(this.Index());
  }

  internal override string Text
  {
    // The label is the enum name of the current shape type.
    get { return this.GetShapeType().ToString(); }
  }

  /// <summary>
  /// Shrinks r by 18% of its width on every side, using integer math, before fitting the path. For
  /// a width of 50, spacing is 9, so X and Y move by 9 and the width and height each drop by 19.
  /// </summary>
  internal override void DrawItem(ItemListRenderer renderer, Graphics g, ItemMapper itemMapper, Rectangle r, bool comboBoxItemsHaveFocusRectangle, bool drawItemsWithDisabledForeColor)
  {
    int spacing = r.Width * 18 / 100;
    int spacing2 = spacing * 2 + 1;
    r.X += spacing;
    r.Y += spacing;
    r.Width -= spacing2;
    r.Height -= spacing2;
    using (System.Drawing.Drawing2D.GraphicsPath path = ShapeTypeInfo.IsOnlyClosed(this.GetShapeType())
      ? GeometryHelper.GetClosedPath(this.GetShapeType(), false)
      : GeometryHelper.GetPath(this.GetShapeType()))
    {
      GeometryHelper.FitToBounds(path, r, 0d, false, false);
      // System pens are shared objects, so this pen is not disposed. The disabled state uses the
      // darker control color.
      System.Drawing.Pen pen = (drawItemsWithDisabledForeColor ? SystemPens.ControlDark : SystemPens.ControlText);
      g.DrawPath(pen, path);
    }
    // The border is drawn around the already shrunk rectangle.
    this.DrawBorder(g, r, comboBoxItemsHaveFocusRectangle, drawItemsWithDisabledForeColor);
  }
}

#pragma warning restore CS1591
