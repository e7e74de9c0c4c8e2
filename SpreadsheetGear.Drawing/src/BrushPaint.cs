/*
 * Wraps one GDI+ brush as a shape filler and passes each fill and text call to the renderer's
 * canvas with that brush. This object owns the brush and releases it in Dispose. If GDI+ fails on
 * a very long string, text drawing retries with the first 32000 characters, and a process-wide
 * flag remembers that truncation was needed.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal class BrushPaint : ShapeFiller {
    internal BrushPaint(Brush fillBrush) {
        brush = fillBrush;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal Brush GetBrush() {
        return brush;
    }
    /// <summary>
    /// Only solid brushes report a colour, converted to a SpreadsheetGear colour. Hatch, gradient
    /// and any other brush give Colors.Empty.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal override SpreadsheetGear.Color 픤() {
        if (GetBrush() is SolidBrush) { return SpreadsheetGear.Drawing.Color.GetSpreadsheetGearColor((GetBrush() as SolidBrush).Color); }
        return SpreadsheetGear.Colors.Empty;
    }
    /// <summary>
    /// This is a hard cast, so it throws InvalidCastException when the wrapped brush is not a
    /// HatchBrush. GetSolidBrush behaves the same way for SolidBrush.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal HatchBrush GetHatchBrush() {
        return (HatchBrush)brush;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal SolidBrush GetSolidBrush() {
        return (SolidBrush)brush;
    }
    internal override void FillEllipse(GdiRenderer2 renderer, Rectangle bounds) {
        renderer.Canvas().FillEllipse(brush, bounds);
    }
    internal override void FillPath(GdiRenderer2 renderer, GraphicsPath path) {
        renderer.Canvas().FillPath(brush, path);
    }
    internal override void FillPie(GdiRenderer2 renderer, int x, int y, int width, int height, double startAngle, double sweepAngle) {
        renderer.Canvas().FillPie(brush, x, y, width, height, (float)startAngle, (float)sweepAngle);
    }
    internal override void FillPolygon(GdiRenderer2 renderer, System.Drawing.Point[] points) {
        renderer.Canvas().FillPolygon(brush, points);
    }
    internal override void FillPolygon(GdiRenderer2 renderer, PointF[] points) {
        renderer.Canvas().FillPolygon(brush, points);
    }
    internal override void FillRectangle(GdiRenderer2 renderer, Rectangle bounds) {
        renderer.Canvas().FillRectangle(brush, bounds);
    }
    internal override void FillRectangle(GdiRenderer2 renderer, RectangleF bounds) {
        renderer.Canvas().FillRectangle(brush, bounds);
    }
    internal override void FillRectangle(GdiRenderer2 renderer, int x, int y, int width, int height) {
        renderer.Canvas().FillRectangle(brush, x, y, width, height);
    }
    /// <summary>
    /// Disposes the wrapped brush, so nothing may draw through this filler afterwards.
    /// </summary>
    internal override void Dispose() {
        brush.Dispose();
    }
    /// <summary>
    /// Example: a 50000-character string with the flag clear is first drawn in full. If GDI+
    /// throws, the text is cut to 32000 characters, the static flag is set and the loop tries once
    /// more. While the flag is set, later strings longer than 32000 characters skip the full
    /// attempt and are cut first. A failure on 32000 characters or fewer is swallowed and draws
    /// nothing.
    /// </summary>
    internal override void DrawString2(string text, Font font, GdiRenderer2 renderer, RectangleF layout, StringFormat format) {
        while (true) {
            try {
                if ((!truncateLongText || text.Length <= 32000)) {
                    renderer.Canvas().DrawString(text, font, brush, layout, format);
                    break;
                }
            } catch {
                if (text.Length <= 32000) { break; }
            }
            text = text.Substring(0, 32000);
            truncateLongText = true;
        }
    }
    /// <summary>
    /// Any drawing exception is swallowed, leaving the canvas unchanged.
    /// </summary>
    internal override void DrawStringAt(string text, Font font, GdiRenderer2 renderer, double x, double y, StringFormat format) {
        try { renderer.Canvas().DrawString(text, font, brush, (float)x, (float)y, format); }
        catch { }
    }
    internal override void FillEllipseAt(GdiRenderer2 renderer, int x, int y, int width, int height) {
        renderer.Canvas().FillEllipse(brush, x, y, width, height);
    }
    private Brush brush;
    /// <summary>
    /// This is static, so every instance shares it, and nothing here clears it once set.
    /// </summary>
    private static bool truncateLongText;
}
