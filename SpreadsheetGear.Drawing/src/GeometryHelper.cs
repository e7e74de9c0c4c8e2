/*
 * Converts SpreadsheetGear's internal geometry, colour and style values to and from System.Drawing
 * types, and builds the GDI+ paths, pens and transforms the renderer draws with. Shape paths are
 * built inside a box from -1 to 1. ApplyTransform later maps them onto a shape's bounds by
 * scaling, flipping, rotating and moving them. Other helpers re-encode images as PNG, read
 * metafile and picture sizes, copy the default printer's settings into a page setup, and compute
 * bounding rectangles. Apart from an empty constructor, every member is static.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;

internal partial class GeometryHelper : 蛫 {
    /// <summary>
    /// MeasureTrailingSpaces makes measured string widths include trailing blanks. The format is
    /// created once for the type.
    /// </summary>
    static GeometryHelper() {
        DefaultStringFormat = new StringFormat();
        DefaultStringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
    }
    public GeometryHelper() {
    }
    /// <summary>
    /// Every caller shares this one instance, so changing its flags affects every later
    /// measurement.
    /// </summary>
    internal static readonly StringFormat DefaultStringFormat;
    /// <summary>
    /// Convenience overload that passes an offset of 0.
    /// </summary>
    internal static 詥 RenderSheet(Graphics graphics, SpreadsheetGear.IWorksheet worksheet, bool flag, int index) {
        return RenderSheet(graphics, 煝.__nd3d5aef8d9089b9a45e08a37(worksheet), flag, index, 0);
    }
    internal static 詥 RenderSheet(Graphics graphics, SpreadsheetGear.IWorksheet worksheet, bool flag, int index, int offset) {
        return RenderSheet(graphics, 煝.__nd3d5aef8d9089b9a45e08a37(worksheet), flag, index, offset);
    }
    /// <summary>
    /// Creates a new renderer, draws the requested page into the given Graphics, and returns that
    /// renderer to the caller.
    /// </summary>
    private static 詥 RenderSheet(Graphics graphics, 匞 sheet, bool flag, int index, int offset) {
        GdiRenderer proxyGraphics = new GdiRenderer();
        proxyGraphics.DrawPage(sheet, graphics, flag, index);
        return proxyGraphics;
    }
    /// <summary>
    /// Only Arc produces a path; every other type returns null. The ellipse rectangle (-3,-1,4,4)
    /// has centre (-1,1) and radius 2. A 90-degree sweep starting at -90 degrees therefore runs
    /// from (-1,-1) to (1,1), filling the same -1..1 box as the other shape paths. When closed, the
    /// pie adds both radii back to that centre.
    /// </summary>
    internal static GraphicsPath CreateArcPath(SpreadsheetGear.Shapes.AutoShapeType shapeType, bool closed) {
        if (shapeType == SpreadsheetGear.Shapes.AutoShapeType.Arc) {
            GraphicsPath graphicsPath = new GraphicsPath();
            if (closed) { graphicsPath.AddPie(-3, -1, 4, 4, -90f, 90f); }
            else { graphicsPath.AddArc(-3, -1, 4, 4, -90f, 90f); }
            return graphicsPath;
        } else { return null; }
    }
    /// <summary>
    /// Ovals and flowchart connectors become an ellipse inscribed in the -1..1 box. Every other
    /// type becomes a single polygon built from the point list returned for that type.
    /// </summary>
    internal static GraphicsPath CreateShapePath(SpreadsheetGear.Shapes.AutoShapeType shapeType) {
        if (shapeType == SpreadsheetGear.Shapes.AutoShapeType.Oval || shapeType == SpreadsheetGear.Shapes.AutoShapeType.FlowchartConnector) {
            GraphicsPath graphicsPath = new GraphicsPath();
            graphicsPath.AddEllipse(-1, -1, 2, 2);
            return graphicsPath;
        } else {
            迵[] pts = 韴.__nbc987b8a2ef6c371173c3c4c(shapeType);
            GraphicsPath graphicsPath = new GraphicsPath();
            graphicsPath.AddPolygon(ToPointsF(pts, 0, pts.Length));
            return graphicsPath;
        }
    }
    /// <summary>
    /// Only Line gives a path: a diagonal from (-1,-1) to (1,1), which ApplyTransform later
    /// stretches across the bounds. Other types return null.
    /// </summary>
    internal static GraphicsPath CreateLinePath(SpreadsheetGear.Shapes.ShapeType shapeType) {
        if (shapeType == SpreadsheetGear.Shapes.ShapeType.Line) {
            GraphicsPath graphicsPath = new GraphicsPath();
            graphicsPath.AddLine(-1, -1, 1, 1);
            return graphicsPath;
        } else { return null; }
    }
    /// <summary>
    /// Decodes any image format GDI+ can read and re-encodes it as PNG. Data that cannot be decoded
    /// makes Image.FromStream throw.
    /// </summary>
    internal static byte[] ConvertToPng(byte[] data) {
        using (Image image = System.Drawing.Image.FromStream(new MemoryStream(data))) {
            MemoryStream memoryStream = new MemoryStream();
            image.Save(memoryStream, ImageFormat.Png);
            return memoryStream.ToArray();
        }
    }
    /// <summary>
    /// Reads the metafile's bounds in GDI+ display units, plus its horizontal and vertical DPI. On
    /// any exception, such as data that is not a metafile, it returns false and sets every output
    /// to zero.
    /// </summary>
    internal static bool TryGetMetafileBounds(byte[] data, out double x, out double y, out double width, out double height, out double horizontalResolution, out double verticalResolution
    ) {
        bool flag;
        try {
        using (MemoryStream memoryStream = new MemoryStream(data)) {
            using (Metafile metafile = new Metafile(memoryStream)) {
                GraphicsUnit graphicsUnit = GraphicsUnit.Display;
                RectangleF bounds = metafile.GetBounds(ref graphicsUnit);
                x = bounds.X;
                y = bounds.Y;
                width = bounds.Width;
                height = bounds.Height;
                horizontalResolution = metafile.HorizontalResolution;
                verticalResolution = metafile.VerticalResolution;
                flag = true;
            }
        }
        } catch (System.Exception) {
            x = y = width = height = horizontalResolution = verticalResolution = 0;
            flag = false;
        }
        return flag;
    }
    /// <summary>
    /// The image is disposed once its pixel size and DPI have been read.
    /// </summary>
    internal static void GetPictureSize(SpreadsheetGear.Shapes.IPictureFormat pictureFormat, out double width, out double height, out double horizontalResolution, out double verticalResolution) {
        using (Image image = SpreadsheetGear.Drawing.Image.GetImage(pictureFormat)) {
            width = image.Width;
            height = image.Height;
            horizontalResolution = image.HorizontalResolution;
            verticalResolution = image.VerticalResolution;
        }
    }
    /// <summary>
    /// Copies orientation, paper kind and resolution from the default printer's page settings.
    /// pageSetup must be of the cast type; otherwise the as-cast gives null and the first member
    /// call throws NullReferenceException.
    /// </summary>
    internal static void ApplyPrinterSettings(SpreadsheetGear.IPageSetup pageSetup) {
        匞.__nc4a40ea8fe35627476f7f8cb worksheetPageSetup = pageSetup as 匞.__nc4a40ea8fe35627476f7f8cb;
        using (PrintDocument printDocument = new PrintDocument()) {
            PageSettings defaultPageSettings = printDocument.DefaultPageSettings;
            worksheetPageSetup.__nd3d5aef8d9089b9a45e08a37(defaultPageSettings.Landscape ? SpreadsheetGear.PageOrientation.Landscape : SpreadsheetGear.PageOrientation.Portrait);
            worksheetPageSetup.ⲇ = defaultPageSettings.PaperSize.Kind;
            PrinterResolution printerResolution = defaultPageSettings.PrinterResolution;
            worksheetPageSetup.__n9585c29cb665133719204cff = (ushort)printerResolution.X;
            // The second resolution is written only when the printer's vertical DPI differs from
            // its horizontal DPI. Both values are truncated to ushort.
            if (printerResolution.X != printerResolution.Y) {
                worksheetPageSetup.__n40a026786c1a62c84ba842b8 = (ushort)printerResolution.Y;
            }
        }
    }
    /// <summary>
    /// Needs at least one point, since an empty array throws IndexOutOfRangeException. Minimum and
    /// maximum both start at the first point, so no point can fall below one and above the other,
    /// and the else-if never skips an update. Example: (3,5), (1,8) and (4,2) give min (1,2) and
    /// max (4,8), so the rectangle is (1,2,3,6).
    /// </summary>
    internal static RectangleF GetBoundingRect(System.Drawing.Point[] points) {
        System.Drawing.Point point = points[0];
        int num = point.X;
        int num2 = point.Y;
        int num3 = num;
        int num4 = num2;
        for (int i = 1; i < points.Length; i++) {
            point = points[i];
            if (point.X < num) { num = point.X; }
            else if (point.X > num3) { num3 = point.X; }
            if (point.Y < num2) { num2 = point.Y; }
            else if (point.Y > num4) { num4 = point.Y; }
        }
        return new RectangleF((float)num, (float)num2, (float)num3 - num, (float)num4 - num2);
    }
    /// <summary>
    /// Uses the same min/max scan for floating-point points and also needs a non-empty array.
    /// </summary>
    internal static System.Drawing.RectangleF GetBoundingRectF(PointF[] points) {
        PointF pointF = points[0];
        float num = pointF.X;
        float num2 = pointF.Y;
        float num3 = num;
        float num4 = num2;
        for (int i = 1; i < points.Length; i++) {
            pointF = points[i];
            if (pointF.X < num) { num = pointF.X; }
            else if (pointF.X > num3) { num3 = pointF.X; }
            if (pointF.Y < num2) { num2 = pointF.Y; }
            else if (pointF.Y > num4) { num4 = pointF.Y; }
        }
        return new RectangleF(num, num2, num3 - num, num4 - num2);
    }
    /// <summary>
    /// The object returned for this font must be a TextRun; otherwise the as-cast gives null and
    /// the Font call throws.
    /// </summary>
    internal static Font GetFont(詥 graphics, 我 font) {
        return (graphics.__nd3d5aef8d9089b9a45e08a37(font) as TextRun).Font();
    }
    /// <summary>
    /// Both line ends get the same cap. A dash pattern is set only when the dash lookup returns
    /// one. Dashes get round caps only when the line cap is Round, and flat caps otherwise.
    /// </summary>
    internal static Pen CreatePen(System.Drawing.Color color, double width, LineCap lineCap, LineJoin lineJoin, SpreadsheetGear.Shapes.LineDashStyle lineDashStyle) {
        Pen pen = new Pen(color, (float)width);
        pen.StartCap = lineCap;
        pen.EndCap = lineCap;
        pen.LineJoin = lineJoin;
        DashStyle dashStyle;
        float[] array;
        GetDashStyle(lineDashStyle, out dashStyle, out array);
        pen.DashStyle = dashStyle;
        if (dashStyle == DashStyle.Custom) {
            pen.DashCap = lineCap == LineCap.Round ? DashCap.Round : DashCap.Flat;
            pen.DashPattern = array;
        }
        return pen;
    }
    /// <summary>
    /// This cast, and the ones below it, throw InvalidCastException when the argument is not the
    /// GDI+-based implementation.
    /// </summary>
    internal static ShapeFiller AsPaint(翷 paint) {
        return (ShapeFiller)paint;
    }
    internal static き AsStroke(谢 stroke) {
        return (き)stroke;
    }
    /// <summary>
    /// A null shape gives a null path; any other shape must be a GraphicsPathShape.
    /// </summary>
    internal static GraphicsPath GetPath(PathShape shape) {
        if (shape == null) { return null; }
        return ((GraphicsPathShape)shape).GetPath();
    }
    internal static Pen GetPen(Stroke stroke) {
        return AsPen(stroke).Pen();
    }
    internal static PenStroke AsPen(Stroke stroke) {
        return (PenStroke)stroke;
    }
    internal static System.Drawing.Point ToPoint(辜 point) {
        return new System.Drawing.Point(point.__nbc987b8a2ef6c371173c3c4c(), point.__nd4fe012e34da90638e4e5613());
    }
    internal static PointF ToPointF(迵 point) {
        return new PointF(point.__nbc987b8a2ef6c371173c3c4c(), point.__nd4fe012e34da90638e4e5613());
    }
    /// <summary>
    /// Copies count points beginning at start, so start + count must not exceed the source length.
    /// </summary>
    internal static System.Drawing.Point[] ToPoints(辜[] points, int start, int count) {
        System.Drawing.Point[] array = new System.Drawing.Point[count];
        for (int i = 0; i < array.Length; i++) { array[i] = new System.Drawing.Point(points[start + i].__nbc987b8a2ef6c371173c3c4c(), points[start + i].__nd4fe012e34da90638e4e5613()); }
        return array;
    }
    internal static System.Drawing.PointF[] ToPointsF(迵[] points, int start, int count) {
        System.Drawing.PointF[] array = new System.Drawing.PointF[count];
        for (int i = 0; i < array.Length; i++) { array[i] = new System.Drawing.PointF(points[start + i].__nbc987b8a2ef6c371173c3c4c(), points[start + i].__nd4fe012e34da90638e4e5613()); }
        return array;
    }
    /// <summary>
    /// Loops over the target's length, so source needs at least that many points.
    /// </summary>
    internal static void CopyPoints(System.Drawing.PointF[] source, 迵[] target) {
        for (int i = 0; i < target.Length; i++) {
            target[i].__nd4fe012e34da90638e4e5613(source[i].X);
            target[i].__nd3d5aef8d9089b9a45e08a37(source[i].Y);
        }
    }
    internal static System.Drawing.Rectangle ToRectangle(鄀 rect) {
        return new System.Drawing.Rectangle(rect.__nc7445d8d9791d5c6b618d16d(), rect.__nb1fc52e581a17bb45e0b942f(), rect.__nc2d5df78c1455fd4954029ed(), rect.__na51d692a2a39900fb89d01f7());
    }
    internal static System.Drawing.RectangleF ToRectangleF(酙 rect) {
        return new System.Drawing.RectangleF(rect.__nb1fc52e581a17bb45e0b942f(), rect.__nc2d5df78c1455fd4954029ed(), rect.__na51d692a2a39900fb89d01f7(), rect.__n3acd49dc108b274cd968b1cf());
    }
    internal static 鄀 ToIntRect(Rectangle rect) {
        return new 鄀(rect.Left, rect.Top, rect.Width, rect.Height);
    }
    internal static 酙 ToFloatRect(RectangleF rect) {
        return new 酙(rect.Left, rect.Top, rect.Width, rect.Height);
    }
    internal static Size ToSize(鏈 size) {
        return new Size(size.__nbc987b8a2ef6c371173c3c4c(), size.__nd4fe012e34da90638e4e5613());
    }
    /// <summary>
    /// Only AntiAlias maps to anti-aliasing; None and any other value give SmoothingMode.None.
    /// </summary>
    internal static System.Drawing.Drawing2D.SmoothingMode ToSmoothingMode(葼 mode) {
        switch (mode) {
            case 葼.None: break;
            case 葼.AntiAlias: return System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        }
        return System.Drawing.Drawing2D.SmoothingMode.None;
    }
    /// <summary>
    /// A null pattern from the lookup means a solid line. Any returned pattern becomes a custom
    /// dash.
    /// </summary>
    internal static void GetDashStyle(SpreadsheetGear.Shapes.LineDashStyle lineDashStyle, out DashStyle dashStyle, out float[] pattern) {
        pattern = 蛫.__nd3d5aef8d9089b9a45e08a37(lineDashStyle);
        dashStyle = pattern == null ? DashStyle.Solid : DashStyle.Custom;
    }
    /// <summary>
    /// The default label sits among the cases but still catches only kinds with no case of their
    /// own. All such kinds map to Percent25.
    /// </summary>
    internal static HatchStyle ToHatchStyle(HatchKind kind) {
        HatchStyle result;
        switch (kind) {
            case HatchKind.Percent5: result = HatchStyle.Percent05; break;
            case HatchKind.Percent10: result = HatchStyle.Percent10; break;
            case HatchKind.Percent20: result = HatchStyle.Percent20; break;
            default: result = HatchStyle.Percent25; break;
            case HatchKind.Percent30: result = HatchStyle.Percent30; break;
            case HatchKind.Percent40: result = HatchStyle.Percent40; break;
            case HatchKind.Percent50: result = HatchStyle.Percent50; break;
            case HatchKind.Percent60: result = HatchStyle.Percent60; break;
            case HatchKind.Percent70: result = HatchStyle.Percent70; break;
            case HatchKind.Percent75: result = HatchStyle.Percent75; break;
            case HatchKind.Percent80: result = HatchStyle.Percent80; break;
            case HatchKind.Percent90: result = HatchStyle.Percent90; break;
            case HatchKind.DarkHorizontal: result = HatchStyle.DarkHorizontal; break;
            case HatchKind.DarkVertical: result = HatchStyle.DarkVertical; break;
            case HatchKind.DarkDownwardDiagonal: result = HatchStyle.DarkDownwardDiagonal; break;
            case HatchKind.DarkUpwardDiagonal: result = HatchStyle.DarkUpwardDiagonal; break;
            case HatchKind.SmallCheck: result = HatchStyle.SmallCheckerBoard; break;
            case HatchKind.Trellis: result = HatchStyle.Trellis; break;
            case HatchKind.LightHorizontal: result = HatchStyle.LightHorizontal; break;
            case HatchKind.LightVertical: result = HatchStyle.LightVertical; break;
            case HatchKind.LightDownwardDiagonal: result = HatchStyle.LightDownwardDiagonal; break;
            case HatchKind.LightUpwardDiagonal: result = HatchStyle.LightUpwardDiagonal; break;
            case HatchKind.NarrowHorizontal: result = HatchStyle.NarrowHorizontal; break;
            case HatchKind.NarrowVertical: result = HatchStyle.NarrowVertical; break;
            case HatchKind.SmallGrid: result = HatchStyle.SmallGrid; break;
            case HatchKind.OpenDiamond: result = HatchStyle.OutlinedDiamond; break;
            case HatchKind.Horizontal: result = HatchStyle.Horizontal; break;
            case HatchKind.Vertical: result = HatchStyle.Vertical; break;
        }
        return result;
    }
    /// <summary>
    /// Any cap kind other than Round or Square becomes Flat.
    /// </summary>
    internal static LineCap ToLineCap(LineCapKind cap) {
        switch (cap) {
            case LineCapKind.Round: return LineCap.Round;
            case LineCapKind.Square: return LineCap.Square;
            default: return LineCap.Flat;
        }
    }
    /// <summary>
    /// Any join kind other than Miter or Round becomes Bevel.
    /// </summary>
    internal static LineJoin ToLineJoin(LineJoinKind join) {
        switch (join) {
            case LineJoinKind.Miter: return LineJoin.Miter;
            case LineJoinKind.Round: return LineJoin.Round;
            default: return LineJoin.Bevel;
        }
    }
    /// <summary>
    /// Compares only red, green and blue; alpha is ignored.
    /// </summary>
    internal static bool IsWindowColorBlack() {
        return System.Drawing.SystemColors.Window.R == 0 && System.Drawing.SystemColors.Window.G == 0
             && System.Drawing.SystemColors.Window.B == 0;
    }
    /// <summary>
    /// Converts the integer bounds and transforms the shape's underlying path in place.
    /// </summary>
    internal static void ApplyTransform(PathShape shape, 鄀 bounds, double rotation, bool flipHorizontal, bool flipVertical) {
        ApplyTransform(GetPath(shape), ToRectangle(bounds), rotation, flipHorizontal, flipVertical);
    }
    /// <summary>
    /// Expects the path inside the -1..1 box. Scaling by half the size, flipping and rotating all
    /// happen about the origin, which is the shape's centre, and only the last step moves it to the
    /// bounds centre. Example: bounds (10,20,100,50) scale by (50,25) and move by (60,45), so with
    /// no rotation (1,1) lands on (110,70), the bottom-right corner.
    /// </summary>
    internal static void ApplyTransform(GraphicsPath path, System.Drawing.Rectangle bounds, double rotation, bool flipHorizontal, bool flipVertical) {
        using (Matrix matrix = new Matrix()) {
            double num = bounds.Width * 0.5;
            double num2 = bounds.Height * 0.5;
            double num3 = (bounds.X + bounds.Right) * 0.5;
            double num4 = (bounds.Y + bounds.Bottom) * 0.5;
            matrix.Scale((float)num, (float)num2, MatrixOrder.Append);
            // The flips negate x or y about the centre. They come before the rotation, so the
            // rotation turns the mirrored shape.
            if (flipHorizontal) {
                using (Matrix matrix2 = new Matrix(-1f, 0f, 0f, 1f, 0f, 0f)) { matrix.Multiply(matrix2, MatrixOrder.Append); }
            }
            if (flipVertical) {
                using (Matrix matrix3 = new Matrix(1f, 0f, 0f, -1f, 0f, 0f)) { matrix.Multiply(matrix3, MatrixOrder.Append); }
            }
            matrix.Rotate((float)rotation, MatrixOrder.Append);
            matrix.Translate((float)num3, (float)num4, MatrixOrder.Append);
            path.Transform(matrix);
        }
    }
}
