/*
 * Defines one entry in the border line style list, drawing a short sample line for its style. Each
 * item keeps the list controller that created it and reads the stroke color from it at paint time,
 * so a color change on the controller shows up on the next repaint. The item's style is fixed when
 * it is constructed.
 */
#pragma warning disable CS1591

using System.Windows.Forms;
using System.Drawing;
namespace BorderLines;

internal partial class LineDashStyleItem : ItemListBoxItem
{
  /// <summary>
  /// Owning controller; DrawItem reads the current line color from it each time it paints.
  /// </summary>
  private LineDashStyleMode mode;
  private BorderLineStyle borderStyle;

  internal LineDashStyleItem(LineDashStyleMode mode, int index, BorderLineStyle borderStyle)
    : base(index)
  {
    this.mode = mode;
    this.borderStyle = borderStyle;
  }

  internal BorderLineStyle GetBorderStyle()
  {
    return this.borderStyle;
  }

  /// <summary>
  /// Label for the item. Only the six named styles get their own word; any other style keeps the
  /// fallback "Border Style".
  /// </summary>
  internal override string Text
  {
    get
    {
      string text = "Border Style";
      switch (this.GetBorderStyle())
      {
        case BorderLineStyle.Double: text = "Double"; break;
        case BorderLineStyle.Hairline: text = "Hairline"; break;
        case BorderLineStyle.Medium: text = "Medium"; break;
        case BorderLineStyle.None: text = "None"; break;
        case BorderLineStyle.Thick: text = "Thick"; break;
        case BorderLineStyle.Thin: text = "Thin"; break;
      }
      return text;
    }
  }

  /// <summary>
  /// Draws a sample stroke across the middle of r, inset 7 pixels on the left and 8 on the right.
  /// For r = (0, 0, 60, 20) the line runs from x 7 to x 52 at y 10. Each case disposes its pen
  /// through a using block.
  /// </summary>
  internal override void DrawItem(ItemListRenderer renderer, System.Drawing.Graphics g, ItemMapper itemMapper, Rectangle r, bool comboBoxItemsHaveFocusRectangle, bool drawItemsWithDisabledForeColor)
  {
    Color color = this.mode.GetColor();
    int left = r.X + 7;
    int right = r.Right - 8;
    int y = r.Y + (r.Height / 2);

    BorderLineStyle lineDashStyle = this.GetBorderStyle();
    switch (lineDashStyle)
    {
      // Two 1-pixel lines at y-1 and y+1 leave one blank row between them, so the pair reads as a
      // double border.
      case BorderLineStyle.Double:
        using (Pen pen = new Pen(color, 1))
        {
          g.DrawLine(pen, left, y - 1, right, y - 1);
          g.DrawLine(pen, left, y + 1, right, y + 1);
        }
        break;

      case BorderLineStyle.Hairline:
        using (Pen pen = new Pen(color, 1))
        {
          // With GDI+, dash lengths are multiples of the pen width, so {1, 1} on a 1-pixel pen
          // gives alternating 1-pixel dashes and gaps.
          pen.DashPattern = _dashPattern;
          g.DrawLine(pen, left, y + 0, right, y + 0);
        }
        break;

      case BorderLineStyle.Medium:
        using (Pen pen = new Pen(color, 2))
          g.DrawLine(pen, left, y + 0, right + 1, y + 0);
        break;

      case BorderLineStyle.None:
        // None has no stroke to show, so the item draws the word instead.
        ControlUtil.DrawItemText(g, itemMapper, FontStyle.Regular, r, "None", drawItemsWithDisabledForeColor, -1);
        break;

      case BorderLineStyle.Thick:
        using (Pen pen = new Pen(color, 3))
          g.DrawLine(pen, left, y + 0, right + 1, y + 0);
        break;

      case BorderLineStyle.Thin:
        using (Pen pen = new Pen(color, 1))
          g.DrawLine(pen, left, y + 0, right, y + 0);
        break;
    }
  }

  /// <summary>
  /// Shared dash pattern applied to every hairline pen.
  /// </summary>
  static readonly float[] _dashPattern = new float[] { 1, 1 };
}

#pragma warning restore CS1591
