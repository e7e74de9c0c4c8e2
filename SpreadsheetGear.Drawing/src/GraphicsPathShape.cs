/*
 * Implements the path-shape operations on top of one GDI+ GraphicsPath. The add methods convert
 * internal points and rectangles, then append figures. The transform methods rewrite the path in
 * place, and hit tests are handed to GDI+. Static factories wrap either a new empty path or one
 * prebuilt by GeometryHelper.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal class GraphicsPathShape : PathShape {
    internal GraphicsPathShape(GraphicsPath graphicsPath) {
        path = graphicsPath;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal GraphicsPath GetPath() {
        return path;
    }
    internal override void AddPie2(int x, int y, int width, int height, float startAngle, float sweepAngle) {
        GetPath().AddPie(x, y, width, height, startAngle, sweepAngle);
    }
    internal override void AddPolygon2(辜[] points) {
        GetPath().AddPolygon(GeometryHelper.ToPoints(points, 0, points.Length));
    }
    internal override void AddLine2(辜 start, 辜 end) {
        GetPath().AddLine(new System.Drawing.Point(start.__nbc987b8a2ef6c371173c3c4c(), start.__nd4fe012e34da90638e4e5613()), new System.Drawing.Point(end.__nbc987b8a2ef6c371173c3c4c(), end.__nd4fe012e34da90638e4e5613()));
    }
    /// <summary>
    /// Adds the points as an open polyline.
    /// </summary>
    internal override void AddLines2(辜[] points) {
        AddPolyline(points, false);
    }
    /// <summary>
    /// When closed is true, CloseFigure adds a segment back to the start of the figure.
    /// </summary>
    internal override void AddPolyline(辜[] points, bool closed) {
        GetPath().AddLines(GeometryHelper.ToPoints(points, 0, points.Length));
        if (closed) { GetPath().CloseFigure(); }
    }
    internal override void AddRectangle2(鄀 rect) {
        GetPath().AddRectangle(GeometryHelper.ToRectangle(rect));
    }
    internal override void AddRectangleF(酙 rect) {
        GetPath().AddRectangle(GeometryHelper.ToRectangleF(rect));
    }
    internal override void AddEllipse2(鄀 rect) {
        GetPath().AddEllipse(GeometryHelper.ToRectangle(rect));
    }
    internal override void AddEllipseF(酙 rect) {
        GetPath().AddEllipse(GeometryHelper.ToRectangleF(rect));
    }
    /// <summary>
    /// Rotates the path's points about the given centre, in place.
    /// </summary>
    internal override void Rotate(double angle, double centerX, double centerY) {
        Matrix matrix = new Matrix();
        matrix.RotateAt((float)angle, new PointF((float)centerX, (float)centerY));
        GetPath().Transform(matrix);
    }
    internal override void Translate(double offsetX, double offsetY) {
        Matrix matrix = new Matrix();
        matrix.Translate((float)offsetX, (float)offsetY);
        GetPath().Transform(matrix);
    }
    internal override void ᶇ() {
        GetPath().Dispose();
    }
    internal override 酙 GetBounds2() {
        return GeometryHelper.ToFloatRect(GetPath().GetBounds());
    }
    /// <summary>
    /// Tests the point against the filled interior, using the path's current fill mode.
    /// </summary>
    internal override bool ḹ(int x, int y) {
        return GetPath().IsVisible(x, y);
    }
    /// <summary>
    /// Tests the point against the outline as a pen of the given width would draw it. The pen
    /// colour plays no part.
    /// </summary>
    internal override bool Ẓ(int x, int y, int width) {
        using (Pen pen = new Pen(System.Drawing.Color.Black, width)) { return GetPath().IsOutlineVisible(x, y, pen); }
    }
    /// <summary>
    /// Removes all figures. The fill mode is set after Reset because Reset restores GDI+'s default
    /// Alternate mode.
    /// </summary>
    internal override void ừ() {
        GetPath().Reset();
        GetPath().FillMode = System.Drawing.Drawing2D.FillMode.Winding;
    }
    internal static PathShape CreateEmpty() {
        return Wrap(new GraphicsPath());
    }
    internal static PathShape CreateFromAutoShape(SpreadsheetGear.Shapes.AutoShapeType shapeType) {
        return Wrap(GeometryHelper.CreateShapePath(shapeType));
    }
    /// <summary>
    /// For any type other than Arc, the wrapper holds a null path. CreateFromShapeType does the
    /// same for any type other than Line.
    /// </summary>
    internal static PathShape CreateFromAutoShapeOutline(SpreadsheetGear.Shapes.AutoShapeType shapeType, bool closed) {
        return Wrap(GeometryHelper.CreateArcPath(shapeType, closed));
    }
    internal static PathShape CreateFromShapeType(SpreadsheetGear.Shapes.ShapeType shapeType) {
        return Wrap(GeometryHelper.CreateLinePath(shapeType));
    }
    /// <summary>
    /// The wrapper keeps the given path as is, and disposing through ᶇ disposes that same path.
    /// </summary>
    internal static PathShape Wrap(GraphicsPath graphicsPath) {
        return new GraphicsPathShape(graphicsPath);
    }
    private readonly GraphicsPath path;
}
