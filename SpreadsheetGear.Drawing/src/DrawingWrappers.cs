/// <summary>
/// Wraps System.Drawing (GDI+) objects so a shared, backend-neutral renderer can draw pictures,
/// gradient fills, strokes and text. GdiRenderer is the entry point: it builds GdiPicture wrappers
/// from picture formats or graphics, creates TextRun objects for text, and hands out path shapes
/// and a single static GdiImageServices instance. Pens and brushes come from GdiResourceCache,
/// which keeps each created object until its Dispose runs. Fills and strokes draw through
/// renderer.Canvas(). TransformState builds a fresh Matrix on each GetMatrix call and disposes the
/// one it built before, so a caller must finish with a matrix before asking for the next.
/// </summary>
internal class GdiPicture : 谢 {

  private readonly System.Drawing.Image image;

  internal GdiPicture(
    System.Drawing.Image image)
  {
    this.image = image;
  }

  internal System.Drawing.Image Image() {
    return this.image;
  }

  /// <summary>
  /// The wrapper owns the image passed to its constructor, so disposing the wrapper disposes that
  /// image too.
  /// </summary>
  internal override void Dispose3() {
    this.Image().Dispose();
  }

  /// <summary>
  /// Returns null rather than an empty wrapper when no image comes back for the format, so callers
  /// must check for null before drawing.
  /// </summary>
  internal static 谢 FromPictureFormat(SpreadsheetGear.Shapes.IPictureFormat pictureFormat) {
    System.Drawing.Image image = SpreadsheetGear.Drawing.Image.GetImage(pictureFormat);
    if (image == null) {
      return null;
    }
    return new GdiPicture(image);
  }

  internal static 谢 FromGraphic(SpreadsheetGear.Printing.IGraphic graphic) {
    System.Drawing.Image image = SpreadsheetGear.Drawing.Image.GetImage(graphic);
    if (image == null) {
      return null;
    }
    return new GdiPicture(image);
  }
}

internal class GdiImageServices : ImageServices {
  /// <summary>
  /// A value of 2 is ignored and the orientation stays as it was. Every other value is passed to
  /// the base implementation.
  /// </summary>
  internal override void SetOrientation(Shapes2.__n21c46a61a5a1bff62d72788a value) {
    if (value != (Shapes2.__n21c46a61a5a1bff62d72788a) 2) {
      base.SetOrientation(value);
    }
  }

  /// <summary>
  /// The out values come straight from GeometryHelper.TryGetMetafileBounds, and its result tells
  /// whether they were read.
  /// </summary>
  internal override bool TryReadMargins(byte[] data, out double left, out double top, out double right, out double bottom, out double width, out double height) {
    return GeometryHelper.TryGetMetafileBounds(data, out left, out top, out right, out bottom, out width, out height);
  }

  internal override void GetPictureBounds(SpreadsheetGear.Shapes.IPictureFormat pictureFormat, out double left, out double top, out double right, out double bottom) {
    GeometryHelper.GetPictureSize(pictureFormat, out left, out top, out right, out bottom);
  }

  /// <summary>
  /// The bytes are not converted here. The call is passed to GeometryHelper.ConvertToPng and its
  /// result is returned as is.
  /// </summary>
  internal override byte[] ToBytes(byte[] data) {
    return GeometryHelper.ConvertToPng(data);
  }
}

internal partial class LinearGradientFill : GradientBrushBase {
  /// <summary>
  /// The fill owns this brush. Dispose4 disposes it, and the matrix methods read and write its
  /// Transform.
  /// </summary>
  private readonly System.Drawing.Drawing2D.LinearGradientBrush gradientBrush;

  private LinearGradientFill(
    System.Drawing.Drawing2D.LinearGradientBrush brush,
    観 context)
    : base(context)
  {
    this.gradientBrush = brush;
  }

  protected override System.Drawing.Drawing2D.Matrix GetMatrix() {
    return this.gradientBrush.Transform;
  }

  protected override void SetMatrix(System.Drawing.Drawing2D.Matrix matrix) {
    this.gradientBrush.Transform = matrix;
  }

  /// <summary>
  /// Clears the transform that SetMatrix applied, so the next paint starts from identity rather
  /// than from the last shape's matrix.
  /// </summary>
  protected override void EndPaint() {
    this.gradientBrush.ResetTransform();
  }

  internal override void Dispose4() {
    this.gradientBrush.Dispose();
  }

  /// <summary>
  /// Each fill method passes the bounds of the area it fills to the base, together with a delegate
  /// that performs the actual GDI+ fill with this brush.
  /// </summary>
  internal override void FillEllipse(GdiRenderer2 renderer, System.Drawing.Rectangle bounds) {
    base.PaintWithRect(bounds, () => renderer.Canvas().FillEllipse(this.gradientBrush, bounds));
  }

  internal override void FillPath(GdiRenderer2 renderer, System.Drawing.Drawing2D.GraphicsPath path) {
    // GetBounds gives the rectangle around the path's points, which is used as the area the
    // gradient spans.
    base.PaintWithRect(path.GetBounds(), () => renderer.Canvas().FillPath(this.gradientBrush, path));
  }

  internal override void FillPie(
    GdiRenderer2 renderer,
    int x,
    int y,
    int width,
    int height,
    double startAngle,
    double sweepAngle)
  {
    // Angles go through the same conversion as the other float arguments before reaching FillPie.
    // The integer box is widened to float for both the base rectangle and the call.
    base.PaintWithTransform(new 酙((float) x, (float) y, (float) width, (float) height), () => renderer.Canvas().FillPie(this.gradientBrush, (float) x, (float) y, (float) width, (float) height, 蛫.__nd4fe012e34da90638e4e5613(startAngle), 蛫.__nd4fe012e34da90638e4e5613(sweepAngle)));
  }

  internal override void FillPolygon(GdiRenderer2 renderer, System.Drawing.Point[] points) {
    // The integer point overload computes its bounds with GetBoundingRect, and the PointF overload
    // below uses GetBoundingRectF.
    base.PaintWithRect(GeometryHelper.GetBoundingRect(points), () => renderer.Canvas().FillPolygon(this.gradientBrush, points));
  }

  internal override void FillPolygon(GdiRenderer2 renderer, System.Drawing.PointF[] points) {
    base.PaintWithRect(GeometryHelper.GetBoundingRectF(points), () => renderer.Canvas().FillPolygon(this.gradientBrush, points));
  }

  internal override void FillRectangle(GdiRenderer2 renderer, System.Drawing.Rectangle rectangle) {
    base.PaintWithRect(rectangle, () => renderer.Canvas().FillRectangle(this.gradientBrush, rectangle));
  }

  internal override void FillRectangle(GdiRenderer2 renderer, System.Drawing.RectangleF rectangle) {
    base.PaintWithRect(rectangle, () => renderer.Canvas().FillRectangle(this.gradientBrush, rectangle));
  }

  internal override void FillRectangle(
    GdiRenderer2 renderer,
    int x,
    int y,
    int width,
    int height)
  {
    // Unlike the Rectangle overloads, which use PaintWithRect, the x, y, width, height overloads
    // use PaintWithTransform with a float rectangle built from the same values.
    base.PaintWithTransform(new 酙((float) x, (float) y, (float) width, (float) height), () => renderer.Canvas().FillRectangle(this.gradientBrush, x, y, width, height));
  }

  internal override void FillEllipseAt(
    GdiRenderer2 renderer,
    int x,
    int y,
    int width,
    int height)
  {
    base.PaintWithTransform(new 酙((float) x, (float) y, (float) width, (float) height), () => renderer.Canvas().FillEllipse(this.gradientBrush, x, y, width, height));
  }
}

/// <summary>
/// Reuses GDI+ pens and brushes across drawing calls, so identical requests return the same object
/// instead of allocating a new one. Everything it creates stays alive until Dispose.
/// </summary>
internal class GdiResourceCache : System.IDisposable
{
  private GdiRenderer2 renderer;
  private System.Collections.Generic.List<System.Drawing.Pen> pens;
  private System.Collections.Generic.Dictionary<诉, 翷> brushes;
  private System.Collections.Generic.List<BrushPaint> hatchBrushes;
  private System.Collections.Generic.List<BrushPaint> solidBrushes;
  /// <summary>
  /// The most recently returned object of each kind is checked before any list is searched. A run
  /// of identical requests then costs one comparison each.
  /// </summary>
  private System.Drawing.Pen lastPen;
  private BrushPaint lastHatchBrush;
  private BrushPaint lastSolidBrush;

  internal GdiResourceCache(GdiRenderer2 renderer)
  {
    this.renderer = renderer;
    this.pens = new System.Collections.Generic.List<System.Drawing.Pen>();
    this.brushes = new System.Collections.Generic.Dictionary<诉, 翷>();
    this.hatchBrushes = new System.Collections.Generic.List<BrushPaint>();
    this.solidBrushes = new System.Collections.Generic.List<BrushPaint>();
  }

  /// <summary>
  /// Checks lastPen first, then searches the list, and creates a new pen only when nothing matches.
  /// For example, two calls in a row with the same color and width return the same Pen without
  /// searching, and a call with a new width adds a second pen to the list.
  /// </summary>
  internal System.Drawing.Pen GetPen(
    System.Drawing.Color color,
    double width,
    System.Drawing.Drawing2D.LineCap cap,
    System.Drawing.Drawing2D.LineJoin join,
    SpreadsheetGear.Shapes.LineDashStyle dashStyle)
  {
    if (!this.PenMatches(this.lastPen, color, width, cap, join, dashStyle)) {
      for (int index = 0; index < this.pens.Count; ++index) {
        System.Drawing.Pen pen = this.pens[index];
        if (this.PenMatches(pen, color, width, cap, join, dashStyle)) {
          return this.lastPen = pen;
        }
      }
      this.lastPen = GeometryHelper.CreatePen(color, width, cap, join, dashStyle);
      this.pens.Add(this.lastPen);
    }
    return this.lastPen;
  }

  /// <summary>
  /// Tries font constructions in order until one succeeds without throwing. Any exception is
  /// swallowed and the next attempt is tried, and null is returned if every attempt fails.
  /// </summary>
  internal static System.Drawing.Font GetFont(
    string name,
    System.Drawing.FontStyle style,
    double size,
    byte charSet)
  {
    System.Drawing.Font font = (System.Drawing.Font) null;
    for (int index = 0; font == null && index <= 4; ++index) {
      try {
        switch (index) {
          case 0:
            // First attempt: the requested face and style, in pixel units.
            font = new System.Drawing.Font(name, 蛫.__nd4fe012e34da90638e4e5613(size), style, System.Drawing.GraphicsUnit.Pixel, charSet);
            break;
          case 1:
            // Reached only if the first attempt threw. For the four listed faces the size is kept
            // and Italic replaces the requested style. Any other name leaves font null and moves
            // on.
            string upper = name.ToUpper();
            if (upper == "BERLIN SANS FB DEMI" || upper == "BRUSH SCRIPT MT" || upper == "PALACE SCRIPT MT" || upper == "MONOTYPE CORSIVA") {
              font = new System.Drawing.Font(name, 蛫.__nd4fe012e34da90638e4e5613(size), System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel, charSet);
              break;
            }
            break;
          case 2:
            // Third attempt swaps the face for Arial, then the fourth uses the generic serif
            // family, both keeping the requested style.
            font = new System.Drawing.Font("Arial", 蛫.__nd4fe012e34da90638e4e5613(size), style, System.Drawing.GraphicsUnit.Pixel, charSet);
            break;
          case 3:
            font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 蛫.__nd4fe012e34da90638e4e5613(size), style, System.Drawing.GraphicsUnit.Pixel, charSet);
            break;
        }
      }
      catch (System.Exception) {
      }
    }
    return font;
  }

  /// <summary>
  /// Uses the same last-used, then search, then create pattern as GetPen. A match needs equal
  /// foreground ARGB, background ARGB and hatch style.
  /// </summary>
  internal 翷 GetHatchBrush(
    System.Drawing.Drawing2D.HatchStyle hatchStyle,
    System.Drawing.Color foreColor,
    System.Drawing.Color backColor)
  {
    if (!this.HatchBrushMatches(this.lastHatchBrush, hatchStyle, foreColor, backColor)) {
      for (int index = 0; index < this.hatchBrushes.Count; ++index) {
        BrushPaint brush = this.hatchBrushes[index];
        if (this.HatchBrushMatches(brush, hatchStyle, foreColor, backColor)) {
          return this.lastHatchBrush = brush;
        }
      }
      this.lastHatchBrush = new BrushPaint(new System.Drawing.Drawing2D.HatchBrush(hatchStyle, foreColor, backColor));
      this.hatchBrushes.Add(this.lastHatchBrush);
    }
    return this.lastHatchBrush;
  }

  /// <summary>
  /// A fill is keyed by itself in the dictionary only when its first method reports true. On a hit
  /// the cached brush is handed back to the fill. Otherwise the fill creates the brush, and it is
  /// stored only if cacheable.
  /// </summary>
  internal 翷 GetBrush(诉 fill) {
    bool cacheable = fill.__nd4fe012e34da90638e4e5613();
    翷 brush;
    if (cacheable && this.brushes.TryGetValue(fill, out brush)) {
      fill.__nd4fe012e34da90638e4e5613(brush);
    }
    else {
      brush = fill.__nbc987b8a2ef6c371173c3c4c();
      if (cacheable) {
        // Add cannot meet a duplicate key here, because this branch runs only after TryGetValue
        // missed for a cacheable fill.
        this.brushes.Add(fill, brush);
      }
    }
    return brush;
  }

  /// <summary>
  /// Solid brushes match on ARGB alone, so colors that have the same ARGB but differ in name share
  /// one brush.
  /// </summary>
  internal 翷 GetSolidBrush(System.Drawing.Color color) {
    if (!this.SolidBrushMatches(this.lastSolidBrush, color)) {
      for (int index = 0; index < this.solidBrushes.Count; ++index) {
        BrushPaint brush = this.solidBrushes[index];
        if (this.SolidBrushMatches(brush, color)) {
          return this.lastSolidBrush = brush;
        }
      }
      this.lastSolidBrush = new BrushPaint(new System.Drawing.SolidBrush(color));
      this.solidBrushes.Add(this.lastSolidBrush);
    }
    return this.lastSolidBrush;
  }

  private bool PenMatches(
    System.Drawing.Pen pen,
    System.Drawing.Color color,
    double width,
    System.Drawing.Drawing2D.LineCap cap,
    System.Drawing.Drawing2D.LineJoin join,
    SpreadsheetGear.Shapes.LineDashStyle lineDashStyle)
  {
    // Width is compared for exact equality after widening the pen's float width to double. Both
    // start and end caps must equal the single requested cap.
    bool matches = pen != null && pen.Color.ToArgb() == color.ToArgb() && (double) pen.Width == width && pen.StartCap == cap && pen.EndCap == cap && pen.LineJoin == join;
    if (matches) {
      System.Drawing.Drawing2D.DashStyle dashStyle;
      float[] dashPattern;
      GeometryHelper.GetDashStyle(lineDashStyle, out dashStyle, out dashPattern);
      matches = pen.DashStyle == dashStyle;
      // Dash patterns are compared only for Custom styles, because the preset styles are fully
      // described by DashStyle alone.
      if (matches && dashStyle == System.Drawing.Drawing2D.DashStyle.Custom) {
        matches = 蛫.__nd3d5aef8d9089b9a45e08a37(pen.DashPattern, dashPattern);
      }
    }
    return matches;
  }

  private bool HatchBrushMatches(
    BrushPaint brush,
    System.Drawing.Drawing2D.HatchStyle hatchStyle,
    System.Drawing.Color foreColor,
    System.Drawing.Color backColor)
  {
    // Colors are compared by ARGB value rather than Color equality, so a named color and an ARGB
    // color with the same channels count as a match.
    if (brush != null && brush.GetHatchBrush().ForegroundColor.ToArgb() == foreColor.ToArgb() && brush.GetHatchBrush().BackgroundColor.ToArgb() == backColor.ToArgb())
      return brush.GetHatchBrush().HatchStyle == hatchStyle;
    return false;
  }

  private bool SolidBrushMatches(BrushPaint brush, System.Drawing.Color color) {
    if (brush != null)
      return brush.GetSolidBrush().Color.ToArgb() == color.ToArgb();
    return false;
  }

  /// <summary>
  /// Disposes every pen and brush the cache created and empties the lists, so the cache stays
  /// usable afterwards and will simply create new resources. The last-used fields are cleared as
  /// well.
  /// </summary>
  public void Dispose() {
    // Pens, hatch brushes and solid brushes are disposed directly. Brushes in the dictionary are
    // released through their own ᝅ method instead.
    for (int index = 0; index < this.pens.Count; ++index) {
      this.pens[index].Dispose();
    }
    foreach (System.Collections.Generic.KeyValuePair<诉, 翷> keyValuePair in this.brushes) {
      keyValuePair.Value.ᝅ();
    }
    for (int index = 0; index < this.hatchBrushes.Count; ++index) {
      this.hatchBrushes[index].Dispose();
    }
    for (int index = 0; index < this.solidBrushes.Count; ++index) {
      this.solidBrushes[index].Dispose();
    }
    this.pens.Clear();
    this.brushes.Clear();
    this.hatchBrushes.Clear();
    this.solidBrushes.Clear();
    this.lastPen = null;
    this.lastHatchBrush = null;
    this.lastSolidBrush = null;
  }
}

/// <summary>
/// A stroke that draws lines, paths and rectangles on the renderer's canvas with one GDI+ pen.
/// </summary>
internal class PenStroke : Stroke
{
  private System.Drawing.Pen pen;
  /// <summary>
  /// True only for the pen this class created from a brush. A pen passed in directly is never
  /// disposed here.
  /// </summary>
  private bool ownsPen;

  internal PenStroke(System.Drawing.Pen pen)
    : base()
  {
    this.pen = pen;
  }

  internal PenStroke(System.Drawing.Brush brush, double width)
    : base()
  {
    // This pen is created here and is released by Dispose. The pen passed to the other constructor
    // is left to its owner, such as the cache.
    this.pen = new System.Drawing.Pen(brush, 蛫.__nd4fe012e34da90638e4e5613(width));
    this.ownsPen = true;
  }

  internal override SpreadsheetGear.Color Color() {
    // Returns the empty color rather than the pen's color.
    return SpreadsheetGear.Colors.Empty;
  }

  internal System.Drawing.Pen Pen() {
    return this.pen;
  }

  internal override float __nfc41353bf854edaa82a9c178() {
    return this.pen.Width;
  }

  internal void DrawLine2(GdiRenderer2 renderer, int x1, int y1, int x2, int y2) {
    renderer.Canvas().DrawLine(this.pen, x1, y1, x2, y2);
  }

  internal void DrawLine3(GdiRenderer2 renderer, 鉤 line) {
    // The line's four components are passed in the order DrawLine expects its two end points.
    renderer.Canvas().DrawLine(this.pen, line.__n21c46a61a5a1bff62d72788a(), line.__nd4fe012e34da90638e4e5613(), line.__nbc987b8a2ef6c371173c3c4c(), line.__nd3d5aef8d9089b9a45e08a37());
  }

  internal void DrawPath2(GdiRenderer2 renderer, System.Drawing.Drawing2D.GraphicsPath path) {
    renderer.Canvas().DrawPath(this.pen, path);
  }

  internal void DrawRectangle3(GdiRenderer2 renderer, System.Drawing.Rectangle rectangle) {
    renderer.Canvas().DrawRectangle(this.pen, rectangle);
  }

  internal void DrawRectangle2(
    GdiRenderer2 renderer,
    int x,
    int y,
    int width,
    int height)
  {
    renderer.Canvas().DrawRectangle(this.pen, x, y, width, height);
  }

  internal override bool IsEquivalentTo(Stroke other) {
    // Casts without a type check, so passing a stroke of another type throws InvalidCastException.
    // Equivalence is reference equality of the pens, so two strokes holding the same cached pen
    // are equivalent.
    return ((PenStroke) other).Pen() == this.Pen();
  }

  internal override void Dispose() {
    // After the first call the pen is null, so calling Dispose again does nothing.
    if (this.pen == null)
      return;
    if (this.ownsPen)
      this.pen.Dispose();
    this.pen = (System.Drawing.Pen) null;
  }

  internal override void Finish() {
  }
}

internal partial class PathGradientFill : GradientBrushFiller {

  private PathGradientFill(
    System.Drawing.Drawing2D.PathGradientBrush brush,
    観 context)
    : base(brush, context)
  {
  }
}

internal partial class PathGradientAlternateFill : GradientBrushFiller {

  private PathGradientAlternateFill(
    System.Drawing.Drawing2D.PathGradientBrush brush,
    観 context)
    : base(brush, context)
  {
  }
}

/// <summary>
/// Renders one run of text with a GDI+ font, either as one string or glyph by glyph.
/// </summary>
internal class TextRun : TextRunBase {
  private System.Drawing.Font font;
  private readonly double ascent;
  private readonly bool drawPerGlyph;
  /// <summary>
  /// A text buffer kept as a field and reused for every draw of this run.
  /// </summary>
  private 硑 text;

  internal TextRun(
    詥 renderer,
    袨 source,
    뛥 format,
    bool perGlyph)
    : base(renderer, source, format)
  {
    this.text = 硑.__nd4fe012e34da90638e4e5613;
    string face = base.Ⱞ();
    float size = 蛫.__nd4fe012e34da90638e4e5613(base.__n8ef59e451053c3625cb5d1c4());
    // Only the Bold and Italic bits survive the mask, so underline and strikeout from the format
    // never reach the font.
    System.Drawing.FontStyle style = (System.Drawing.FontStyle) (int) base.__nbc0b6466571a030ee443aeda() & (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
    this.font = new System.Drawing.Font(face, size, style, System.Drawing.GraphicsUnit.Point, (byte) 0);
    // GDI+ substitutes another family when the face is unavailable. If neither the font name nor
    // the family name matches the requested face, the font is dropped and the run reports it has
    // no font. In that case ascent stays 0 and per-glyph drawing stays off.
    if (!string.Equals(this.font.Name, face) && !string.Equals(this.font.FontFamily.GetName(爏.咂.__nb1fc52e581a17bb45e0b942f()), face)) {
      this.font.Dispose();
      this.font = (System.Drawing.Font) null;
    }
    else {
      // Per-glyph runs take the ascent from the base. Otherwise it comes from the family's cell
      // ascent for this style, passed through a base method.
      this.ascent = perGlyph ? base.Ⳡ() : base.__nd3d5aef8d9089b9a45e08a37((double) this.font.FontFamily.GetCellAscent(style));
      this.drawPerGlyph = perGlyph;
    }
  }

  internal System.Drawing.Font Font() {
    return this.font;
  }

  internal override bool __n9733e5459979b2cefbe8145b() {
    return this.font != null;
  }

  internal override void __n4cabc66ffe9963c04b98cfa1() {
    base.__n4cabc66ffe9963c04b98cfa1();
    if (this.font == null)
      return;
    this.font.Dispose();
    this.font = (System.Drawing.Font) null;
  }

  internal override void __nccbee46cde2f93869e565b3e(
    議 target,
    뗚 glyphs,
    ref 딨.__nbc987b8a2ef6c371173c3c4c line,
    double left,
    double top,
    double height)
  {
    GdiRenderer2 renderer = target as GdiRenderer2;
    // The cast with as yields null for a target that is not a GdiRenderer2.
    翷 brush = renderer.邧(line.__n8ef59e451053c3625cb5d1c4(), true);
    double x = left;
    // Moves the draw origin up from the bottom of the line by the ascent. For example, top 10,
    // height 20 and ascent 15 give y = 15.
    double y = top + height - this.ascent;
    int start = line.ⲇ();
    int count = line.Ⱞ();
    bool hasEllipsis = line.__n3dbd8a0ced0f8fcadc81d608();
    int glyph = 0;
    double advance = 0.0;
    // In per-glyph mode each glyph is drawn as its own string, and x moves by that glyph's
    // advance. With advances 6, 7 and 5 starting at x = 0, the glyphs land at 0, 6 and 13.
    if (this.drawPerGlyph) {
      for (int index = 0; index < count; ++index) {
        glyphs.__nbc0b6466571a030ee443aeda(index + start, ref glyph, ref advance);
        this.text.__n3dbd8a0ced0f8fcadc81d608(0);
        둶.__nd3d5aef8d9089b9a45e08a37(glyph, ref this.text);
        renderer.DrawStringXY(this.text.ToString(), this.font, brush, x, y, System.Drawing.StringFormat.GenericTypographic);
        x += advance;
      }
      if (hasEllipsis) {
        둶 ellipsis = default(둶);
        base.__nd3d5aef8d9089b9a45e08a37(ref ellipsis);
        this.text.__n3dbd8a0ced0f8fcadc81d608(0);
        둶.__nd3d5aef8d9089b9a45e08a37(ellipsis.__nd4fe012e34da90638e4e5613, ref this.text);
        float ellipsisAdvance = ellipsis.__nbc987b8a2ef6c371173c3c4c;
        string ellipsisText = this.text.ToString();
        // The ellipsis is drawn as three separate copies of its glyph, each moved on by the
        // ellipsis glyph's own advance.
        for (int index = 0; index < 3; ++index) {
          renderer.DrawStringXY(ellipsisText, this.font, brush, x, y, System.Drawing.StringFormat.GenericTypographic);
          x += ellipsisAdvance;
        }
      }
      return;
    }
    // In the other mode all glyphs, plus three ellipsis glyphs when needed, go into one string
    // drawn once at left. GDI+ then does the spacing instead of the stored advances.
    this.text.__n3dbd8a0ced0f8fcadc81d608(0);
    for (int index = 0; index < count; ++index) {
      glyphs.__nbc0b6466571a030ee443aeda(index + start, ref glyph, ref advance);
      둶.__nd3d5aef8d9089b9a45e08a37(glyph, ref this.text);
    }
    if (hasEllipsis) {
      둶 ellipsis = default(둶);
      base.__nd3d5aef8d9089b9a45e08a37(ref ellipsis);
      int ellipsisGlyph = ellipsis.__nd4fe012e34da90638e4e5613;
      for (int index = 0; index < 3; ++index) {
        둶.__nd3d5aef8d9089b9a45e08a37(ellipsisGlyph, ref this.text);
      }
    }
    renderer.DrawStringXY(this.text.ToString(), this.font, brush, x, y, System.Drawing.StringFormat.GenericTypographic);
  }
}

/// <summary>
/// The GDI+ renderer. It supplies pictures, text runs, path shapes and image services, and draws
/// pages onto a Graphics.
/// </summary>
internal class GdiRenderer : GdiRendererBase {
  internal GdiRenderer()
    : base((됝) 2) {
  }

  internal override TextRunBase CreateText(
    袨 source,
    뛥 format,
    bool perGlyph)
  {
    return new TextRun(this, source, format, perGlyph);
  }

  internal override 躑 鰠() {
    return new TransformState();
  }

  internal override void 鱹() {
    base.鱹();
  }

  internal override int GetArgb(SpreadsheetGear.Color.KnownColor knownColor) {
    return SpreadsheetGear.Drawing.Color.GetDrawingColor(knownColor).ToArgb();
  }

  internal override 谢 鷝(SpreadsheetGear.Shapes.IPictureFormat pictureFormat) {
    return GdiPicture.FromPictureFormat(pictureFormat);
  }

  internal override 谢 鸶(SpreadsheetGear.Printing.IGraphic graphic) {
    return GdiPicture.FromGraphic(graphic);
  }

  internal override PathShape 麏() {
    return GraphicsPathShape.CreateEmpty();
  }

  internal override PathShape 黨(
    SpreadsheetGear.Shapes.AutoShapeType autoShapeType)
  {
    return GraphicsPathShape.CreateFromAutoShape(autoShapeType);
  }

  internal override PathShape 齁(
    SpreadsheetGear.Shapes.AutoShapeType autoShapeType,
    bool outline)
  {
    return GraphicsPathShape.CreateFromAutoShapeOutline(autoShapeType, outline);
  }

  internal override PathShape 龚(
    SpreadsheetGear.Shapes.ShapeType shapeType)
  {
    return GraphicsPathShape.CreateFromShapeType(shapeType);
  }

  internal override ImageServices __n6a5abaa672b663831646373f() {
    return imageServices;
  }

  internal static void ReleaseSharedPageSetup() {
    詥.__nd3d5aef8d9089b9a45e08a37(imageServices);
  }

  internal override void 鿳(SpreadsheetGear.IPageSetup pageSetup) {
    GeometryHelper.ApplyPrinterSettings(pageSetup);
  }

  internal void DrawPage(
    緡 layout,
    我 settings,
    System.Drawing.Graphics graphics,
    bool flag,
    int number)
  {
    // Anti-aliased text is set on the Graphics before the base draws the page, and the device DPI
    // is passed so the base can scale to it.
    graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
    base.__nd3d5aef8d9089b9a45e08a37(layout, settings, flag, number, (double) graphics.DpiX, (double) graphics.DpiY);
  }

  internal void DrawPage(
    匞 page,
    System.Drawing.Graphics graphics,
    bool flag,
    int number)
  {
    // Throws InvalidCastException if page is not a 埼. After the page is drawn, the page receives
    // this renderer.
    this.DrawPage(((埼) page).__nd4fe012e34da90638e4e5613, ((埼) page).__n21c46a61a5a1bff62d72788a.㤋(), graphics, flag, number);
    page.__nd3d5aef8d9089b9a45e08a37((詥) this);
  }

  internal override void Flush(딨 value) {
  }

  internal override void RenderShape(
    PathShape path,
    鄀 bounds,
    double rotation,
    bool flipHorizontal,
    bool flipVertical)
  {
    GeometryHelper.ApplyTransform(path, bounds, rotation, flipHorizontal, flipVertical);
  }

  /// <summary>
  /// A single GdiImageServices is shared by every GdiRenderer. ReleaseSharedPageSetup passes this
  /// same instance to a static method on 詥.
  /// </summary>
  private static readonly ImageServices imageServices = new GdiImageServices();
}

/// <summary>
/// Turns the base transform's six values into a GDI+ Matrix and owns that matrix.
/// </summary>
internal class TransformState : TransformStateBase {
  private System.Drawing.Drawing2D.Matrix matrix;

  internal override void 蘹() {
    base.蘹();
    this.DisposeMatrix();
  }

  internal System.Drawing.Drawing2D.Matrix GetMatrix() {
    this.DisposeMatrix();
    // The six values are given in Matrix constructor order (m11, m12, m21, m22, dx, dy). Any
    // matrix returned earlier is disposed first, so callers must not keep it across calls.
    return this.matrix = new System.Drawing.Drawing2D.Matrix(base.__nc2d5df78c1455fd4954029ed(), base.__na51d692a2a39900fb89d01f7(), base.__n3acd49dc108b274cd968b1cf(), base.__n21c46a61a5a1bff62d72788a(), base.__nbc987b8a2ef6c371173c3c4c(), base.__nd4fe012e34da90638e4e5613());
  }

  private void DisposeMatrix() {
    // The null check lets DisposeMatrix run before the first GetMatrix and be called repeatedly.
    if (this.matrix == null)
      return;
    this.matrix.Dispose();
    this.matrix = (System.Drawing.Drawing2D.Matrix) null;
  }
}
