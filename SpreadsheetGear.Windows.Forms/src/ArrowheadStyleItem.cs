/// <summary>
/// Draws one choice in the arrowhead style picker: a horizontal line with its style's arrowhead, in
/// the owning layout's color, inside the cell's bounds. The layout creates one cell per style and
/// passes itself in, and 满 yields text such as "Arrowhead type Triangle".
/// </summary>
internal class ArrowheadStyleItem : PickerGridCell
{
  private ArrowheadStyleLayout grid;
  private SpreadsheetGear.Shapes.ArrowheadStyle style;

  public ArrowheadStyleItem(ArrowheadStyleLayout grid, int index, SpreadsheetGear.Shapes.ArrowheadStyle style)
    : base(index)
  {
    this.grid = grid;
    this.style = style;
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal SpreadsheetGear.Shapes.ArrowheadStyle Style() => this.style;

  [System.Runtime.CompilerServices.SpecialName]
  internal override string 满() => "Arrowhead type " + this.style.ToString();

  internal override void 漺(
    議 context,
    System.Drawing.Graphics graphics,
    舀 metrics,
    System.Drawing.Rectangle bounds,
    bool drawBorder,
    bool showFocus)
  {
    SpreadsheetGear.Shapes.ArrowheadWidth width = default;
    SpreadsheetGear.Shapes.ArrowheadLength length = default;
    // With no render context, as when the layout has no worksheet with a workbook set, only
    // DrawBorder runs.
    if (context != null)
    {
      // A quarter of the width is left on each side, so bounds at X 0 with width 40 and height 40
      // give a line from (10, 20) to (30, 20).
      int margin = bounds.Width * 25 / 100;
      int x = bounds.X + margin;
      int right = bounds.Right - margin;
      int y = bounds.Y + bounds.Height / 2;
      嘲.LineCommandBatch.__nd3d5aef8d9089b9a45e08a37(㸵.MediumMedium, ref width, ref length);
      SpreadsheetGear.Color lineColor = this.grid.Color();
      int lineWidth = metrics.aaa(3);
      Stroke pen = context.轃(lineColor, (double) lineWidth);
      翷 brush = context.邧(lineColor, false);
      羞 arrow = new 羞(this.Style(), width, length, true, false);
      arrow.__nd4fe012e34da90638e4e5613(new 辜(x, y), new 辜(right, y));
      arrow.__nd3d5aef8d9089b9a45e08a37(context, brush, pen);
    }
    this.DrawBorder(graphics, bounds, drawBorder, showFocus);
  }
}
