internal abstract partial class PickerGridCell
{
  private int index;
  private bool selected;
  private bool focused;
  private bool visible = true;
  /// <summary>
  /// Empty until the layout's 港 assigns it; HitTest and Paint both work from this rectangle.
  /// </summary>
  private System.Drawing.Rectangle bounds = System.Drawing.Rectangle.Empty;

  internal abstract void 漺(
    議 context,
    System.Drawing.Graphics graphics,
    舀 metrics,
    System.Drawing.Rectangle bounds,
    bool drawBorder,
    bool showFocus);

  [System.Runtime.CompilerServices.SpecialName]
  internal abstract string 满();

  internal PickerGridCell(int index) => this.index = index;

  /// <summary>
  /// When true, Paint insets the drawing area and HitTest uses the exact bounds. When false, the
  /// painted frame grows a pixel on each side and the hit area grows a pixel to the left and top.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  internal virtual bool 痕() => true;

  [System.Runtime.CompilerServices.SpecialName]
  internal int Index() => this.index;

  [System.Runtime.CompilerServices.SpecialName]
  internal void Index(int value) => this.index = value;

  [System.Runtime.CompilerServices.SpecialName]
  internal bool Focused() => this.focused;

  [System.Runtime.CompilerServices.SpecialName]
  internal void Focused(bool value) => this.focused = value;

  internal virtual bool 괜() => true;

  [System.Runtime.CompilerServices.SpecialName]
  internal bool Selected() => this.selected;

  [System.Runtime.CompilerServices.SpecialName]
  internal void Selected(bool value) => this.selected = value;

  [System.Runtime.CompilerServices.SpecialName]
  internal bool Visible() => this.visible;

  [System.Runtime.CompilerServices.SpecialName]
  internal void Visible(bool value) => this.visible = value;

  /// <summary>
  /// Gates only the selection highlight in Paint; a focused cell still shows focus without it.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  internal virtual bool 곃() => true;

  [System.Runtime.CompilerServices.SpecialName]
  internal System.Drawing.Rectangle Bounds() => this.bounds;

  [System.Runtime.CompilerServices.SpecialName]
  internal void Bounds(System.Drawing.Rectangle value) => this.bounds = value;

  [System.Runtime.CompilerServices.SpecialName]
  internal int Left() => this.bounds.X;

  [System.Runtime.CompilerServices.SpecialName]
  internal void Left(int value) => this.bounds.X = value;

  [System.Runtime.CompilerServices.SpecialName]
  internal int Width() => this.bounds.Width;

  internal bool HitTest(int x, int y)
  {
    if (!this.Visible())
      return false;
    if (this.痕())
      return this.bounds.Contains(x, y);
    System.Drawing.Rectangle rectangle = this.bounds;
    // Moving X and Y back by one while adding one to the width and height grows the area only to
    // the left and top. Bounds (10, 10, 20, 20) then accept x from 9 to 29 instead of 10 to 29.
    --rectangle.X;
    --rectangle.Y;
    ++rectangle.Width;
    ++rectangle.Height;
    return rectangle.Contains(x, y);
  }

  /// <summary>
  /// The layout calls this on every cell just before it drops its list.
  /// </summary>
  internal virtual void 産()
  {
  }

  internal void Paint(
    議 context,
    System.Drawing.Graphics graphics,
    舀 metrics,
    bool showFocus)
  {
    if (!this.Visible())
      return;
    System.Drawing.Rectangle rect = this.bounds;
    if (this.痕())
    {
      // Shrinks the area by metrics.aaa(1) on each side, so the content and frame sit inside the
      // bounds.
      int inset = metrics.aaa(1);
      rect.Inflate(-inset, -inset);
    }
    // Passes false for drawBorder, so DrawBorder does nothing for cells painted this way, and the
    // ControlDark frame below serves as the border.
    this.漺(context, graphics, metrics, rect, false, showFocus);
    int left = rect.X;
    int top = rect.Y;
    // Right and Bottom lie one past the rectangle, so one is taken off to draw on its last pixel
    // column and row.
    int right = rect.Right - 1;
    int bottom = rect.Bottom - 1;
    int frameLeft = left;
    int frameTop = top;
    int frameRight = right;
    int frameBottom = bottom;
    if (!this.痕())
    {
      --frameLeft;
      --frameTop;
      ++frameRight;
      ++frameBottom;
    }
    graphics.DrawLine(System.Drawing.SystemPens.ControlDark, frameLeft, frameTop, frameLeft, frameBottom);
    graphics.DrawLine(System.Drawing.SystemPens.ControlDark, frameRight, frameTop, frameRight, frameBottom);
    graphics.DrawLine(System.Drawing.SystemPens.ControlDark, frameLeft, frameTop, frameRight, frameTop);
    graphics.DrawLine(System.Drawing.SystemPens.ControlDark, frameLeft, frameBottom, frameRight, frameBottom);
    // The highlight is drawn for a selected cell whose 곃() is true, or for the focused cell when
    // showFocus is set.
    if (!(this.Selected() && this.곃() || showFocus && this.Focused()))
      return;
    int innerLeft = left;
    int innerTop = top;
    int innerRight = right;
    int innerBottom = bottom;
    if (!this.痕())
    {
      ++innerLeft;
      ++innerTop;
      --innerRight;
      --innerBottom;
    }
    // Each 3-pixel WindowText stroke is later overdrawn along its middle by a 1-pixel Window line,
    // leaving a light line inside a dark band.
    using (System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.SystemColors.WindowText, 3f))
    {
      graphics.DrawLine(pen, innerLeft, innerTop - 1, innerLeft, innerBottom + 2);
      graphics.DrawLine(pen, innerRight, innerTop - 1, innerRight, innerBottom + 2);
      graphics.DrawLine(pen, innerLeft, innerTop, innerRight, innerTop);
      graphics.DrawLine(pen, innerLeft, innerBottom, innerRight, innerBottom);
    }
    graphics.DrawLine(System.Drawing.SystemPens.Window, innerLeft, innerTop, innerLeft, innerBottom);
    graphics.DrawLine(System.Drawing.SystemPens.Window, innerRight, innerTop, innerRight, innerBottom);
    graphics.DrawLine(System.Drawing.SystemPens.Window, innerLeft, innerTop, innerRight, innerTop);
    graphics.DrawLine(System.Drawing.SystemPens.Window, innerLeft, innerBottom, innerRight, innerBottom);
  }

  protected void DrawBorder(
    System.Drawing.Graphics graphics,
    System.Drawing.Rectangle rect,
    bool drawBorder,
    bool showFocus)
  {
    if (!drawBorder)
      return;
    // Graphics.DrawRectangle outlines one pixel beyond Width and Height, so both are reduced to
    // keep the outline inside rect.
    --rect.Width;
    --rect.Height;
    graphics.DrawRectangle(System.Drawing.SystemPens.ControlDark, rect);
  }
}
