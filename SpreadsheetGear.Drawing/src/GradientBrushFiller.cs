/*
 * Fills shapes with a GDI+ path gradient brush. Each fill method passes the shape's bounds and a
 * callback that paints with the brush to PaintWithRect or PaintWithTransform. The three transform
 * overrides let that painting code read and replace the brush's Transform, then reset it
 * afterwards. The filler keeps the brush from construction until Dispose2 disposes it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

abstract partial class GradientBrushFiller : GradientBrushBase
{
  /// <summary>
  /// Set once in the constructor and disposed by Dispose2. No fill may run after Dispose2, because
  /// every fill paints with this brush.
  /// </summary>
  readonly PathGradientBrush brush;

  protected GradientBrushFiller(PathGradientBrush brush, GradientDefinition gradient) : base(gradient)
  {
    this.brush = brush;
  }

  #region Properties
  #region Transform
  protected override Matrix GetMatrix() { return this.brush.Transform; }
  protected override void SetMatrix(Matrix value) { this.brush.Transform = value; }
  /// <summary>
  /// ResetTransform returns the brush to the identity matrix, so a transform set through SetMatrix
  /// for one shape does not carry into the next fill.
  /// </summary>
  protected override void EndPaint() { this.brush.ResetTransform(); }
  #endregion
  #endregion

  #region Methods

  internal override void Dispose2()
  {
    this.brush.Dispose();
  }
  #endregion

  #region Graphics Implementation Methods

  /// <summary>
  /// Rectangles, paths and point arrays pass their bounding box to PaintWithRect. The path case
  /// takes it from GraphicsPath.GetBounds, and the polygons take it from GeometryHelper.
  /// </summary>
  internal override void FillRectangle(GdiRenderer2 renderer, Rectangle rect) { this.PaintWithRect(rect, () => { renderer.Canvas().FillRectangle(this.brush, rect); }); }
  internal override void FillRectangle(GdiRenderer2 renderer, RectangleF rect) { this.PaintWithRect(rect, () => { renderer.Canvas().FillRectangle(this.brush, rect); }); }
  /// <summary>
  /// The integer-coordinate overloads build a FloatRect from x, y, width and height and go through
  /// PaintWithTransform instead.
  /// </summary>
  internal override void FillRectangle(GdiRenderer2 renderer, int x, int y, int width, int height) { this.PaintWithTransform(new FloatRect(x, y, width, height), () => { renderer.Canvas().FillRectangle(this.brush, x, y, width, height); }); }
  /// <summary>
  /// This filler cannot draw text; both string methods throw NotSupportedException.
  /// </summary>
  internal override void DrawString2(string text, System.Drawing.Font font, GdiRenderer2 renderer, RectangleF layoutRectangle, StringFormat format) { throw new NotSupportedException(); }
  internal override void DrawStringAt(string text, System.Drawing.Font font, GdiRenderer2 renderer, double x, double y, StringFormat format) { throw new NotSupportedException(); }
  internal override void FillEllipse(GdiRenderer2 renderer, Rectangle rect) { this.PaintWithRect(rect, () => { renderer.Canvas().FillEllipse(this.brush, rect); }); }
  internal override void FillEllipseAt(GdiRenderer2 renderer, int x, int y, int width, int height) { this.PaintWithTransform(new FloatRect(x, y, width, height), () => { renderer.Canvas().FillEllipse(this.brush, x, y, width, height); }); }
  internal override void FillPath(GdiRenderer2 renderer, GraphicsPath path) { this.PaintWithRect(path.GetBounds(), () => { renderer.Canvas().FillPath(this.brush, path); }); }
  /// <summary>
  /// The coordinates are cast to float and the double angles are converted with Utils.ToFloat, so
  /// that the float overload of Graphics.FillPie is used. GDI+ reads the angles in degrees.
  /// </summary>
  internal override void FillPie(GdiRenderer2 renderer, int x, int y, int width, int height, double startAngle, double sweepAngle) { this.PaintWithTransform(new FloatRect(x, y, width, height), () => { renderer.Canvas().FillPie(this.brush, (float)x, (float)y, (float)width, (float)height, Utils.ToFloat(startAngle), Utils.ToFloat(sweepAngle)); }); }
  internal override void FillPolygon(GdiRenderer2 renderer, Point[] points) { this.PaintWithRect(GeometryHelper.GetBoundingRect(points), () => { renderer.Canvas().FillPolygon(this.brush, points); }); }
  internal override void FillPolygon(GdiRenderer2 renderer, PointF[] points) { this.PaintWithRect(GeometryHelper.GetBoundingRectF(points), () => { renderer.Canvas().FillPolygon(this.brush, points); }); }

  #endregion
}
