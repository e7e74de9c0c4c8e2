/*
 * Draws one color-gallery cell in one of three forms: an "Automatic" cell, a "None" cell, or a
 * plain swatch of ItemColor. The branch tests, index and text all come from static
 * ColorPickerLayout calls.
 */
using System.Drawing;

internal class ColorPickerItem :PickerGridCell
{
    /// <summary>
    /// Stays Color.Empty until a colour is assigned.
    /// </summary>
    private Color color = Color.Empty;

    internal ColorPickerItem(int index)
      : base(index)
    {
      
    }

    internal Color ItemColor
    {
      get => this.color;
      set => this.color = value;
    }

    internal int Index2 => ColorPickerLayout.vm(this);

    internal override string 满() => ColorPickerLayout.vl(this);

    internal override bool 痕() => false;

    internal override void 漺(議 context, Graphics graphics, 舀 renderInfo, Rectangle bounds, bool showLabel, bool highlighted)
    {
      if (ColorPickerLayout.vn(this))
      {
        // With a label, the text "Automatic" is drawn; without one, the cell is cleared to the
        // window colour and a bold "A" is drawn.
        if (showLabel)
        {
          艙.aac(graphics, renderInfo, FontStyle.Regular, bounds, "Automatic", highlighted, -1);
        }
        else
        {
          graphics.FillRectangle(SystemBrushes.Window, bounds);
          艙.aac(graphics, renderInfo, FontStyle.Bold, bounds, "A", highlighted, -1);
        }
      }
      else if (ColorPickerLayout.vj(this))
      {
        if (showLabel)
        {
          艙.aac(graphics, renderInfo, FontStyle.Regular, bounds, "None", highlighted, -1);
        }
        else
        {
          // The compact "None" cell is a red 2-pixel stroke from bottom-left to top-right across a
          // window-coloured cell.
          graphics.FillRectangle(SystemBrushes.Window, bounds);
          using (Pen pen = new Pen(Color.Red, 2f))
            graphics.DrawLine(pen, bounds.X, bounds.Bottom - 1, bounds.Right - 1, bounds.Top);
        }
      }
      else
      {
        // Swatch cells fill the bounds with ItemColor and then call DrawBorder, which the other
        // two forms skip.
        using (SolidBrush solidBrush = new SolidBrush(this.ItemColor))
          graphics.FillRectangle((System.Drawing.Brush) solidBrush, bounds);
        this.DrawBorder(graphics, bounds, showLabel, highlighted);
      }
    }
}
