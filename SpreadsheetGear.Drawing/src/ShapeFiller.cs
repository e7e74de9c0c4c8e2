/*
 * Declares the fill and text operations that every concrete filler must supply. Each operation
 * takes the GdiRenderer2 it paints on.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

/// <summary>
/// Abstract base class for paint objects which fill shapes on the
/// System.Drawing.Graphics instance of a renderer.
/// </summary>
abstract partial class ShapeFiller : 翷
{
  /// <summary>
  /// Dispose is empty at this level; GradientBrushFiller releases its brush through Dispose2
  /// instead.
  /// </summary>
  internal override void Dispose()
  {
  }

  /// <summary>
  /// Implementations may refuse text: GradientBrushFiller throws NotSupportedException from both
  /// string methods.
  /// </summary>
  internal abstract void DrawString2(string text, Font font, GdiRenderer2 renderer, RectangleF layoutRectangle, StringFormat format);
  internal abstract void DrawStringAt(string text, Font font, GdiRenderer2 renderer, double x, double y, StringFormat format);
  internal abstract void FillEllipse(GdiRenderer2 renderer, Rectangle rect);
  internal abstract void FillEllipseAt(GdiRenderer2 renderer, int x, int y, int width, int height);
  internal abstract void FillPath(GdiRenderer2 renderer, GraphicsPath path);
  internal abstract void FillPie(GdiRenderer2 renderer, int x, int y, int width, int height, double startAngle, double sweepAngle);
  internal abstract void FillPolygon(GdiRenderer2 renderer, Point[] points);
  internal abstract void FillPolygon(GdiRenderer2 renderer, PointF[] points);
  internal abstract void FillRectangle(GdiRenderer2 renderer, Rectangle rect);
  internal abstract void FillRectangle(GdiRenderer2 renderer, RectangleF rect);
  internal abstract void FillRectangle(GdiRenderer2 renderer, int x, int y, int width, int height);
}
