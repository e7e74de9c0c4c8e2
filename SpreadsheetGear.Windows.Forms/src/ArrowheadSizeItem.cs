/*
 * Draws one entry of the arrowhead size picker: a horizontal line across the middle half of the
 * entry's bounds, ending in an arrowhead whose width and length come from the entry's size kind.
 * Head style and line color are read from the shared item list at draw time, so changing them
 * there changes the preview of every entry. Each entry also reports its size kind to the picker
 * and gives a tooltip with the kind's numeric value.
 */
using RenderContext = SpreadsheetGear.RenderContext;
using System.Drawing;

internal partial class ArrowheadSizeItem : PickerItem
{
    /// <summary>
    /// Shared list that this entry reads its head style and line color from while rendering.
    /// </summary>
    private ArrowheadSizeItemList itemList;
    private ArrowheadSizeKind size;

    internal ArrowheadSizeItem(ArrowheadSizeItemList itemList, int index, ArrowheadSizeKind size)
        : base(index)
    {
        this.itemList = itemList;
        this.size = size;
    }

    internal ArrowheadSizeKind GetArrowheadSize()
    {
        return this.size;
    }

    internal override string ToolTipText
    {
        get
        {
            // Uses the enum's underlying number, not its name, so a kind whose value is 3 reads
            // "Arrowhead size 3".
            return "Arrowhead size " + ((int)this.size).ToString();
        }
    }

    internal override void Render(RenderContext context, Graphics graphics, PickerLayout layout, Rectangle bounds, bool inButton, bool enabled)
    {
        if (context != null)
        {
            // Leaves a quarter of the width blank on each side. For bounds at X 10 with width 40,
            // the inset is 10 and the line runs from X 20 to X 40 at the vertical middle.
            int inset = bounds.Width * 25 / 100;
            int left = bounds.X + inset;
            int right = bounds.Right - inset;
            int middle = bounds.Y + bounds.Height / 2;
            SpreadsheetGear.Shapes.ArrowheadStyle style = this.itemList.HeadStyle;
            // With None or Mixed as the shared style, the preview still draws a triangle head so
            // that the size stays visible.
            if (style == SpreadsheetGear.Shapes.ArrowheadStyle.None || style == SpreadsheetGear.Shapes.ArrowheadStyle.Mixed)
            {
                style = SpreadsheetGear.Shapes.ArrowheadStyle.Triangle;
            }
            SpreadsheetGear.Shapes.ArrowheadWidth width = default(SpreadsheetGear.Shapes.ArrowheadWidth);
            SpreadsheetGear.Shapes.ArrowheadLength length = default(SpreadsheetGear.Shapes.ArrowheadLength);
            // Converts the size kind into separate head width and length values, which the call
            // fills in through ref.
            ArrowheadMetrics.LineCommandBatch.GetDimensions(this.GetArrowheadSize(), ref width, ref length);
            SpreadsheetGear.Color color = this.itemList.LineColor;
            int lineWidth = layout.Scale(3);
            RenderPen pen = context.CreatePen(color, lineWidth);
            RenderBrush brush = context.CreateBrush(color, false);
            ArrowLine line = new ArrowLine(style, width, length, true, false);
            line.SetEndpoints(new RenderPoint(left, middle), new RenderPoint(right, middle));
            line.Draw(context, brush, pen);
        }
        // The border is drawn even when no render context was supplied, so the entry's frame
        // appears without its preview.
        this.DrawBorder(graphics, bounds, inButton, enabled);
    }
}
