/*
 * Renders either a worksheet range or a shape or chart into a WPF bitmap, and also paints a
 * fixed-size icon into a menu item's header canvas. GetBitmap stores the pixel format, then
 * GetBitmapImpl checks the workbook set's lock, prepares it, and calls Start to create the core
 * and canvas graphics. It then sizes a Canvas and paints the range or shape onto it. An
 * AfterPaintAction callback lays out that canvas and renders it into a RenderTargetBitmap, and
 * Finish releases the graphics. The _graphicsCore and _graphicsUI fields are only set between
 * Start and Finish, so any size or paint call must happen inside that bracket.
 */
namespace SpreadsheetGear.Windows.Media
{
  public sealed partial class Image : SpreadsheetGear.Advanced.Viewing.IPaintContext
  {
    /// <summary>
    /// The private constructor runs first and creates the white canvas; the range is then stored
    /// and validated. With _range set, Worksheet and Paint take the range path.
    /// </summary>
    public Image(SpreadsheetGear.IRange range) : this ()
    {
      this._range = SpreadsheetGear.Validation.RequireNonNull(range, "range");
      this._range.Validate();
    }
    
    /// <summary>
    /// Only the shape is stored and Range stays null, so Worksheet comes from the shape and Paint
    /// takes the shape branch.
    /// </summary>
    public Image(SpreadsheetGear.Shapes.IShape shape) : this ()
    {
      this._shape = SpreadsheetGear.Validation.RequireNonNull(shape, "shape");
    }
    
    public Image(SpreadsheetGear.Charts.IChart chart) : this ()
    {
      // A chart is painted through its owning shape, so after this constructor the instance
      // behaves like one built from that shape.
      SpreadsheetGear.Charts.Advanced.IChartImpl chartImpl = SpreadsheetGear.Validation.RequireNonNull(chart, "chart");
      this._shape = chartImpl.GetShape();
    }
    
    /// <summary>
    /// Reads and writes the canvas background directly; the private constructor sets it to white,
    /// and HasBackGroundBrush treats null as having no background.
    /// </summary>
    public System.Windows.Media.Brush BackgroundBrush
    {
      get => this.Canvas.Background;
      set => this.Canvas.Background = value;
    }
    
    private bool HasBackGroundBrush => this.BackgroundBrush != null;
    
    private SpreadsheetGear.Advanced.Ink.FakeGraphics GraphicsCore
    {
      get => this._graphicsCore;
    }
    
    private SpreadsheetGear.Advanced.Ink.GraphicsUI GraphicsUI
    {
      get => this._graphicsUI;
    }
    
    private SpreadsheetGear.Worksheet.RangeImpl Range
    {
      get => this._range;
    }
    
    private SpreadsheetGear.Shapes.Advanced.ShapeImpl Shape
    {
      get => this._shape;
    }
    
    private SpreadsheetGear.IWorksheetWindowInfo WindowInfo
    {
      get => this.Worksheet.GetWindowInfo();
    }
    
    private SpreadsheetGear.IWorkbook Workbook
    {
      get => this.Worksheet.GetWorkbook();
    }
    
    private SpreadsheetGear.WorkbookSet WorkbookSet
    {
      get => this.Worksheet.GetWorkbookSet();
    }
    
    /// <summary>
    /// The range takes precedence; the shape's worksheet is used only when no range was given.
    /// </summary>
    private SpreadsheetGear.Worksheet Worksheet
    {
      get
      {
        if (this.Range == null)
        {
          return this.Shape.GetWorksheet();
        }
        return this.Range.GetWorksheet();
      }
    }
    
    private void CheckLock()
    {
      this.WorkbookSet.CheckNotLocked();
    }
    
    /// <summary>
    /// Recomputes the size with GetSizeImpl and throws unless destRect has exactly that width and
    /// height, so it needs the graphics created by Start.
    /// </summary>
    private void CheckSize(global::System.Drawing.Rectangle destRect)
    {
      global::System.Drawing.Size size = this.GetSizeImpl();
      if (size.Width != destRect.Width || size.Height != destRect.Height)
      {
        throw new System.ArgumentOutOfRangeException("Width and Height of destRect must match size returned by Image.GetSize()");
      }
    }
    
    /// <summary>
    /// Disposes the canvas graphics every time, but the core graphics only when
    /// IsDisposeCoreGraphics is set. Both fields are nulled, so a later size or paint call needs a
    /// fresh Start.
    /// </summary>
    private void FinishShared()
    {
      if (this._graphicsUI != null)
      {
        this._graphicsUI.Dispose();
        this._graphicsUI = null;
      }
      if (this._graphicsCore != null)
      {
        if (this.IsDisposeCoreGraphics)
        {
          this._graphicsCore.Dispose();
        }
        this._graphicsCore = null;
      }
    }
    
    /// <summary>
    /// Line width in pixels: for a chart shape the chart area's line is used, otherwise the shape's
    /// own line. A hidden line counts as 1 pixel, and a visible one is converted from points and
    /// clamped to at least 1.
    /// </summary>
    private int GetLineWidth(SpreadsheetGear.Shapes.IShape shape)
    {
      int result = 1;
      SpreadsheetGear.Shapes.ILineFormat line;
      if (this.Shape.HasChart)
      {
        line = this.Shape.Chart.ChartArea.Format.Line;
      }
      else
      {
        line = this.Shape.Line;
      }
      if (line.Visible)
      {
        double weight = line.Weight;
        result = this.GraphicsCore.ConvertPointsToPixels(weight);
        result = System.Math.Max(result, 1);
      }
      return result;
    }
    
    /// <summary>
    /// For a shape, page units are scaled as points (72 per inch) by the logical DPI and zoom, then
    /// grown by the line width. Example: 144 units at 96 DPI and zoom 100 gives 144 × 96 / 72 × 1 =
    /// 192, plus a 1-pixel line gives 193. For a range, the minimum pixel widths of its columns and
    /// heights of its rows are summed, plus one.
    /// </summary>
    private global::System.Drawing.Size GetSizeImpl()
    {
      int num;
      int num2;
      if (this.Shape != null)
      {
        double num3 = (double) this.WindowInfo.Zoom / 100;
        num = (int) System.Math.Round((double) this.Shape.HorizontalPageUnits * ((double) this.GraphicsUI.LogicalDpiX / (double) 72f) * num3);
        num2 = (int) System.Math.Round((double) this.Shape.VerticalPageUnits * ((double) this.GraphicsUI.LogicalDpiY / (double) 72f) * num3);
        int lineWidth = this.GetLineWidth(this.Shape);
        num += lineWidth;
        num2 += lineWidth;
      }
      else
      {
        num = this.Worksheet.GetMinimumColumnWidthPixels(this.GraphicsCore, this.Range.Column, this.Range.Column + this.Range.ColumnCount - 1) + 1;
        num2 = this.Worksheet.GetMinimumRowHeightPixels(this.GraphicsCore, this.Range.Row, this.Range.Row + this.Range.RowCount - 1) + 1;
      }
      return new global::System.Drawing.Size(num, num2);
    }
    
    /// <summary>
    /// IsPrinting starts as true, so Paint skips range outlines; the watermark flag is also turned
    /// on before the component kind is registered.
    /// </summary>
    private void Init()
    {
      this.IsPrinting = true;
      this.IsShowTrialWatermark = true;
      SpreadsheetGear.WorkbookSet.Initialize(typeof (SpreadsheetGear.Windows.Media.Image), SpreadsheetGear.ComponentKind.Image);
    }
    
    /// <summary>
    /// The painter's release action comes back through the out parameter as soon as the painter
    /// exists, so the finally block releases it even if painting throws later.
    /// </summary>
    private void Paint(global::System.Drawing.Rectangle destRect)
    {
      System.Action d = null;
      try
      {
        this.Paint(destRect, out d);
      }
      finally
      {
        if (d != null)
        {
          d.Invoke();
        }
      }
    }
    
    private void Paint(global::System.Drawing.Rectangle destRect, out System.Action disposeAction)
    {
      if (this.Shape != null)
      {
        SpreadsheetGear.Advanced.Shapes.ShapesPainter shapePainter = new SpreadsheetGear.Advanced.Shapes.ShapesPainter((SpreadsheetGear.Shapes.IShape) this.Shape);
        disposeAction = () => 
        {
          shapePainter.Dispose();
        };
        // The full rectangle is the paint area, and the second one is the shape body inset for the
        // border. For a line width of 3, num is 1 and num2 is 1, so a 193×193 area gives a 192×192
        // body offset to (-1, -1).
        global::System.Drawing.Rectangle rectangle = new global::System.Drawing.Rectangle(0, 0, destRect.Width, destRect.Height);
        global::System.Drawing.Rectangle rectangle2 = rectangle;
        int lineWidth = this.GetLineWidth(this.Shape);
        int num = lineWidth % 2;
        int num2 = lineWidth / 2;
        rectangle2.Width = rectangle2.Width - num;
        rectangle2.Height = rectangle2.Height - num;
        rectangle2.Offset(-num2, -num2);
        // The viewport origin is moved to destRect's corner for painting, then moved back by the
        // same amount; the two calls must stay paired.
        this.GraphicsUI.SetViewportOrgEx((double) destRect.Left, (double) destRect.Top);
        shapePainter.PaintHighQuality(this.GraphicsUI, rectangle, rectangle2);
        this.GraphicsUI.SetViewportOrgEx((double) -destRect.Left, (double) -destRect.Top);
        // The callback receives the painter after its content is drawn; GetBitmapImpl uses it to
        // lay out the canvas and render the bitmap.
        this.AfterPaintAction?.Invoke(shapePainter);
      }
      else
      {
        // The range painter reads its row and column bounds, zoom and window settings back through
        // this instance's IPaintContext members.
        SpreadsheetGear.Advanced.Ranges.RangePainter rangePainter = new SpreadsheetGear.Advanced.Ranges.RangePainter((SpreadsheetGear.Advanced.Viewing.IPaintContext) this);
        disposeAction = () => 
        {
          rangePainter.UnInit(this.GraphicsUI);
        };
        rangePainter.Init(destRect, 0, 0, 0, 0);
        rangePainter.GetPaintOptions().Reset();
        rangePainter.GetPaintRowsCols().SetInfo(SpreadsheetGear.Advanced.Ranges.RowParts.All, SpreadsheetGear.Advanced.Ranges.ColumnParts.All, SpreadsheetGear.Advanced.Ranges.PaintParts.All);
        this.GraphicsUI.SetViewportOrgEx((double) destRect.Left, (double) destRect.Top);
        SpreadsheetGear.Advanced.Ranges.PaintResult.Verify(rangePainter.PaintCells(null, this.GraphicsUI));
        // Outlines are painted only when not printing, and Init turns printing on.
        if (!this.IsPrinting)
        {
          SpreadsheetGear.Advanced.Ranges.PaintResult.Verify(rangePainter.PaintOutlines(null, this.GraphicsUI));
        }
        this.GraphicsUI.SetViewportOrgEx((double) -destRect.Left, (double) -destRect.Top);
        this.AfterPaintAction?.Invoke(rangePainter);
      }
      // A centered watermark is drawn when enabled and the workbook set reports trial mode.
      if (this.IsShowTrialWatermark && this.WorkbookSet.IsTrial)
      {
        SpreadsheetGear.Windows.Wpf.Utility.FormattedText formattedText = new SpreadsheetGear.Windows.Wpf.Utility.FormattedText();
        SpreadsheetGear.Advanced.Viewing.TextMeasureState measureState = new SpreadsheetGear.Advanced.Viewing.TextMeasureState();
        formattedText.SetForeColor(SpreadsheetGear.Color.FromArgb(2139062143));
        formattedText.SetTypeface("Arial");
        formattedText.FontSize = 10;
        formattedText.SetBold(true);
        formattedText.SetText("SpreadsheetGear\r\nEvaluation");
        // fontSize holds the size tried in the previous pass. The size grows by 1 while the text
        // fits and shrinks by 1 while it does not. The loop stops when a size that was just
        // increased stops fitting, or when the size reaches 72 or 4.
        double fontSize = formattedText.FontSize;
        while (true)
        {
          double fontSize2 = formattedText.FontSize;
          formattedText.SetPaintBounds(destRect);
          formattedText.Measure(this.GraphicsUI, measureState);
          int width = formattedText.PaintWidth;
          int height = formattedText.PaintHeight;
          // The text must stay under seven eighths of the target; for a 200-pixel-wide target, the
          // width limit is 175.
          if (width >= destRect.Width * 0.875 || height > destRect.Height * 0.875)
          {
            if (formattedText.FontSize > fontSize)
            {
              break;
            }
            formattedText.FontSize = formattedText.FontSize - 1;
          }
          else
          {
            formattedText.FontSize = formattedText.FontSize + 1;
          }
          if (formattedText.FontSize >= 72 || formattedText.FontSize <= 4)
          {
            break;
          }
          fontSize = fontSize2;
        }
        formattedText.SetPaintBounds(destRect);
        formattedText.Measure(this.GraphicsUI, measureState);
        // Centered with integer division: a 100-pixel-wide text in a 200-pixel-wide target is
        // placed at x = 50.
        formattedText.PaintX = (destRect.Width - formattedText.PaintWidth) / 2;
        formattedText.PaintY = (destRect.Height - formattedText.PaintHeight) / 2;
        formattedText.Draw(this.GraphicsUI, measureState);
      }
    }
    
    private global::System.Drawing.Rectangle GetExportRect(global::System.Drawing.Rectangle rect, SpreadsheetGear.Shapes.Advanced.ShapeImpl.ExportRectType clipType)
    {
      return rect;
    }
    
    /// <summary>
    /// The painter draws and measures with the core graphics created by Start.
    /// </summary>
    SpreadsheetGear.Advanced.Ink.FakeGraphics SpreadsheetGear.Advanced.Viewing.IPaintContext.GetFakeGraphics() => this.GraphicsCore;
    
    void SpreadsheetGear.Advanced.Viewing.IPaintContext.Reinit()
    {
    }
    
    private bool DisplayFormulas => this.WindowInfo.DisplayFormulas;
    
    private bool DisplayZeros => this.WindowInfo.DisplayZeros;
    
    /// <summary>
    /// Frozen and visible bounds are taken from the range's first and last rows and columns, so the
    /// range painter covers exactly the range. The setters discard their values.
    /// </summary>
    private int FrozenColumnX1
    {
      get => this.Range.Column;
      set {}
    }
    
    private int FrozenRowY1
    {
      get => this.Range.Row;
      set {}
    }
    
    private bool RowsColsFrozen => true;
    
    private int VisibleColumnX2 => this.Range.Column + this.Range.ColumnCount - 1;
    
    private int VisibleRowY2 => this.Range.Row + this.Range.RowCount - 1;
    
    private int VisibleColumnX1 => this.Range.Column;
    
    private int VisibleRowY1 => this.Range.Row;
    
    private SpreadsheetGear.Advanced.Viewing.Zooming ZoomImpl => SpreadsheetGear.Advanced.Viewing.Zooming.Fixed;
    
    private SpreadsheetGear.Advanced.Viewing.FloatState FloatState => null;
    
    SpreadsheetGear.Advanced.Viewing.Border SpreadsheetGear.Advanced.Viewing.IPaintContext.Selection => null;
    
    private int ConvertTwipsToDocPixels(bool useViewTransform) => 0;
    
    private int ConvertTwipsToDocPixelsVertical(bool useViewTransform) => 0;
    
    int SpreadsheetGear.Advanced.Viewing.IPaintContext.FirstXInWorld => 0;
    
    int SpreadsheetGear.Advanced.Viewing.IPaintContext.FirstYInWorld => 0;
    
    void SpreadsheetGear.Advanced.Viewing.IPaintContext.SetWindowInfo()
    {
    }
    
    void SpreadsheetGear.Advanced.Viewing.IPaintContext.SetZoomAndDisplayMode()
    {
    }
    
    SpreadsheetGear.IWorksheet SpreadsheetGear.Advanced.Viewing.IPaintContext.ActiveSheet => this.Worksheet;
    
    SpreadsheetGear.IWorksheetWindowInfo SpreadsheetGear.Advanced.Viewing.IPaintContext.ActiveWindowInfo => this.WindowInfo;
    
    int SpreadsheetGear.Advanced.Viewing.IPaintContext.Zoom => this.WindowInfo.Zoom;
    
    private void AfterFontSize(object ctrl)
    {
    }
    
    private void OnGotFocus(object ctrl)
    {
    }
    
    private SpreadsheetGear.HyperlinkImpl ShapeCanBeHyperlinked(SpreadsheetGear.Advanced.Shapes.ShapesPainter shapesPainter, SpreadsheetGear.Shapes.IShape shape)
    {
      return null;
    }
    
    private SpreadsheetGear.HyperlinkImpl ShapeCanHaveHyperlink(SpreadsheetGear.Advanced.Shapes.ShapesPainter shapesPainter, SpreadsheetGear.Shapes.IShape shape)
    {
      return null;
    }
    
    private bool ShapesGetHasHyperlink(SpreadsheetGear.Shapes.IShape shape) => false;
    
    private void DoBeginClick(ref SpreadsheetGear.Advanced.Ink.PointD rcrc, SpreadsheetGear.NeedsViewport rectType)
    {
    }
    
    /// <summary>
    /// Gridline color, color index and visibility all come from the worksheet's window info.
    /// </summary>
    private void GetGridlineInfo(out SpreadsheetGear.Color color, out int colorIndex, out bool display)
    {
      SpreadsheetGear.IWorksheetWindowInfo worksheetWindowInfo = this.WindowInfo;
      color = worksheetWindowInfo.GridlineColor;
      colorIndex = worksheetWindowInfo.GridlineColorIndex;
      display = worksheetWindowInfo.DisplayGridlines;
    }
    
    /// <summary>
    /// Defaults to premultiplied 32-bit BGRA.
    /// </summary>
    public System.Windows.Media.Imaging.BitmapSource GetBitmap()
    {
      return this.GetBitmap(System.Windows.Media.PixelFormats.Pbgra32);
    }
    
    /// <summary>
    /// The format is stored because the render callback in GetBitmapImpl reads it when it creates
    /// the bitmap.
    /// </summary>
    public System.Windows.Media.Imaging.BitmapSource GetBitmap(System.Windows.Media.PixelFormat pixelFormat)
    {
      this.PixelFormat = pixelFormat;
      return this.GetBitmapImpl();
    }
    
    /// <summary>
    /// Computing the size needs the graphics, so it is bracketed by Start and Finish.
    /// </summary>
    public System.Windows.Size GetSize()
    {
      this.Start();
      try
      {
        return global::SpreadsheetGear.Wpf.WpfHelpers.ToWpf(this.GetSizeImpl());
      }
      finally
      {
        this.Finish();
      }
    }
    
    /// <summary>
    /// Also run once by the static constructor before any instance is created.
    /// </summary>
    public static void InitImageMetrics()
    {
      global::SpreadsheetGear.Builtin.ImageMetrics.Initialize();
    }
    
    private System.Windows.Controls.Canvas Canvas
    {
      get => this._canvas;
    }
    
    /// <summary>
    /// The order matters: lock check, prepare, then Start, because sizing and painting need the
    /// graphics that Start creates.
    /// </summary>
    private System.Windows.Media.Imaging.BitmapSource GetBitmapImpl()
    {
      this.CheckLock();
      this.WorkbookSet.Prepare();
      this.Start();
      try
      {
        global::System.Drawing.Size sizeImpl = this.GetSizeImpl();
        // Negative sizes are clamped to zero before the bitmap bounds are built.
        int width = System.Math.Max(0, sizeImpl.Width);
        int height = System.Math.Max(0, sizeImpl.Height);
        System.Windows.Size availableSize = new System.Windows.Size((double) width, (double) height);
        System.Windows.Rect rect = SpreadsheetGear.Wpf.WpfHelpers.ToRect(0.0, 0.0, (double) width, (double) height);
        global::System.Drawing.Rectangle rectangle = SpreadsheetGear.Wpf.WpfHelpers.ToGdi(rect);
        this.CheckSize(rectangle);
        global::SpreadsheetGear.Wpf.WpfHelpers.SetBounds((System.Windows.FrameworkElement) this.Canvas, 0.0, 0.0, (double) width, (double) height);
        global::SpreadsheetGear.Wpf.WpfHelpers.SetBounds((System.Windows.UIElement) this.Canvas, rectangle);
        if (this.HasBackGroundBrush)
        {
          this.Canvas.Background = this.BackgroundBrush;
        }
        // The canvas becomes the drawing target, so everything painted ends up as its children.
        this.GraphicsUI.SetContent(this.Canvas);
        System.Windows.Media.Imaging.RenderTargetBitmap renderBitmap = null;
        // The canvas is measured, arranged and laid out so its drawn children have positions, then
        // rendered at 96 DPI, which makes pixel size equal to device-independent size.
        this.AfterPaintAction = (System.Action<object>) (rangePainter => 
        {
          this.Canvas.Measure(availableSize);
          this.Canvas.Arrange(rect);
          this.Canvas.UpdateLayout();
          renderBitmap = new System.Windows.Media.Imaging.RenderTargetBitmap(width, height, (double) 96, (double) 96, this.PixelFormat);
          renderBitmap.Render(this.Canvas);
        });
        this.Paint(rectangle);
        this.GraphicsUI.EndPaint();
        System.Windows.Media.Imaging.RenderTargetBitmap result = renderBitmap;
        return result;
      }
      finally
      {
        // The callback is cleared so the closure over this call's locals is not kept after it
        // returns.
        this.AfterPaintAction = null;
        this.Finish();
      }
    }
    
    private Image()
    {
      this.Init();
      global::System.Windows.Controls.Canvas canvas = new global::System.Windows.Controls.Canvas();
      this._canvas = canvas;
      this.Canvas.Background = new System.Windows.Media.SolidColorBrush(global::System.Windows.Media.Colors.White);
      this._canvas.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Left;
      this._canvas.VerticalAlignment = global::System.Windows.VerticalAlignment.Top;
      this.TextFormattingMode = global::System.Windows.Media.TextFormattingMode.Ideal;
    }
    
    /// <summary>
    /// Creates core graphics from the sheet's zoom and display-formulas setting, and applies the
    /// text formatting mode when glyph-run layout is off. The canvas graphics then begin painting
    /// in printing mode, and the canvas gets the same text formatting mode.
    /// </summary>
    private void Start()
    {
      global::SpreadsheetGear.Worksheet worksheet = this.Worksheet;
      global::SpreadsheetGear.IWorksheetWindowInfo windowInfo = this.WindowInfo;
      int zoom = windowInfo.Zoom;
      bool displayFormulas = windowInfo.DisplayFormulas;
      SpreadsheetGear.Advanced.Ink.FakeGraphics fakeGraphics = SpreadsheetGear.Wpf.WpfHelpers.CreateGraphics(worksheet, displayFormulas, zoom);
      if (!fakeGraphics.IsTextLayoutGlyphRuns)
      {
        ((SpreadsheetGear.Advanced.Ink.FakeGraphics2) fakeGraphics).SetTextFormattingMode(this.TextFormattingMode);
      }
      this.IsDisposeCoreGraphics = true;
      this._graphicsCore = fakeGraphics;
      this._graphicsUI = new SpreadsheetGear.Advanced.Ink.CanvasGraphicsUI();
      this._graphicsUI.BeginPaint(this._graphicsCore, this.IsPrinting, false);
      System.Windows.Media.TextOptions.SetTextFormattingMode(this._canvas, this.TextFormattingMode);
    }
    
    private void Finish()
    {
      this.FinishShared();
    }
    
    /// <summary>
    /// Image metrics are initialized once per type before any instance is used.
    /// </summary>
    static Image()
    {
      InitImageMetrics();
    }
  }
  
}
namespace RENNOTIA.Windows.Xaml
{
  internal partial class MenuItem : System.Windows.Controls.MenuItem, RENNOTIA.Windows.Controls.IKnowsMenuItem
  {
    /// <summary>
    /// The header is a canvas, and the icon is painted onto it whenever TagEx is assigned.
    /// </summary>
    internal class IconMenuItem : MenuItem, SpreadsheetGear.Wpf.IconPainter.IOwner
    {
      internal IconMenuItem()
      {
        this.IconCanvas = new global::System.Windows.Controls.Canvas();
        base.Header = this.IconCanvas;
      }
      
      internal System.Windows.Controls.Canvas IconCanvas
      {
        get;
        set;
      }
      
      /// <summary>
      /// The icon is drawn in fixed 68×15 bounds with an icon size equal to the height, 15. The
      /// paint state is saved and begun, the painter is reset, the icon is drawn and flushed, then
      /// the state is ended and painting closed, all inside the graphics' using block.
      /// </summary>
      internal override object TagEx
      {
        set
        {
          base.TagEx = value;
          global::RENNOTIA.Windows.Controls.TagEx tagEx = value as global::RENNOTIA.Windows.Controls.TagEx;
          using (SpreadsheetGear.Advanced.Ink.CanvasGraphicsUI graphics = new SpreadsheetGear.Advanced.Ink.CanvasGraphicsUI())
          {
            int left = 0;
            int top = 0;
            int width = 68;
            int height = 15;
            SpreadsheetGear.Icon icon = tagEx.GetIcon();
            SpreadsheetGear.Wpf.IconPainter iconPainter = new SpreadsheetGear.Wpf.IconPainter((SpreadsheetGear.Wpf.IconPainter.IOwner) this);
            int iconSize = height;
            this.IconBounds = new global::System.Drawing.Rectangle(left, top, width, height);
            SpreadsheetGear.Wpf.WpfHelpers.SetBounds((System.Windows.FrameworkElement) this.IconCanvas, this.IconBounds);
            graphics.SetContent(this.IconCanvas);
            SpreadsheetGear.Advanced.Ink.PaintState paintState = new SpreadsheetGear.Advanced.Ink.PaintState();
            ((SpreadsheetGear.Advanced.Ink.PainterBase.IPaintState) paintState).Save(graphics);
            ((SpreadsheetGear.Advanced.Ink.PainterBase.IPaintState) paintState).Begin(graphics, true);
            ((SpreadsheetGear.Advanced.Ink.PainterBase) iconPainter).Reset();
            iconPainter.DrawIcon(graphics, icon, iconSize);
            ((SpreadsheetGear.Advanced.Ink.PainterBase) iconPainter).Flush(graphics);
            ((SpreadsheetGear.Advanced.Ink.PainterBase.IPaintState) paintState).End(graphics, true);
            graphics.EndPaint();
          }
        }
      }
      
      private global::System.Drawing.Rectangle IconBounds
      {
        get;
        set;
      }
      
      /// <summary>
      /// IconPainter.IOwner values: normal mode, an icon centered both ways, and paint bounds equal
      /// to the last IconBounds set by TagEx.
      /// </summary>
      private SpreadsheetGear.Wpf.IconPainter.IconMode Mode => SpreadsheetGear.Wpf.IconPainter.IconMode.Normal;
      
      private global::System.Drawing.Rectangle PaintBounds => this.IconBounds;
      
      private SpreadsheetGear.HAlign IconHorizontalAlignment => SpreadsheetGear.HAlign.Center;
      
      private SpreadsheetGear.VAlign IconVerticalAlignment => SpreadsheetGear.VAlign.Center;
      
      /// <summary>
      /// The assigned value is discarded.
      /// </summary>
      internal override string Text
      {
        set
        {
        }
      }
    }
  }
}
