using SpreadsheetGear.Advanced.Ranges;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using SpreadsheetGear.Shapes;

namespace SpreadsheetGear.Drawing
{
	/// <summary>
	/// Creates a bitmap from a range, shape or chart, or draws it to a Graphics object.
	/// </summary>
	public sealed partial class Image : IGridPainter
	{
		#region Private members

		private void Start(Graphics systemGraphics)
		{
			var worksheet = Worksheet;
			var wi = WindowInfo;
			var zoom = wi.Zoom;
			var displayFormulas = wi.DisplayFormulas;

			// With no caller Graphics, a 1x1 bitmap at Dpi gives a device to measure against. Only
			// the core graphics built over that bitmap is disposed in Finish; one built over a
			// caller's Graphics is dropped without disposal.
			if(systemGraphics == null)
			{
				_bitmap = new Bitmap(1, 1);
				_bitmap.SetResolution(Dpi, Dpi);
				systemGraphics = Graphics.FromImage(_bitmap);
				var graphicsCore = GeometryHelper.RenderSheet(systemGraphics, worksheet, displayFormulas, zoom);
				IsDisposeCoreGraphics = true;
				_graphicsCore = graphicsCore;
			}
			else
			{
				var graphicsCore = GeometryHelper.RenderSheet(systemGraphics, worksheet, displayFormulas, zoom);
				IsDisposeCoreGraphics = false;
				_graphicsCore = graphicsCore;
			}
			var ui = new GdiRenderer2();
			ui.BeginRender(systemGraphics, _graphicsCore, IsPrinting, false, false);
			_graphicsUI = ui;
		}

		private void Finish()
		{
			// Renderers are released before the bitmap they were created over is disposed.
			FinishShared();
			if(_bitmap != null)
			{
				_bitmap.Dispose();
				_bitmap = null;
			}
		}

		private void FinishShared()
		{
			if(_graphicsUI != null)
			{
				_graphicsUI.Dispose();
				_graphicsUI = null;
			}
			if(_graphicsCore != null)
			{
				if(IsDisposeCoreGraphics)
					_graphicsCore.Dispose();
				_graphicsCore = null;
			}
		}

		private WorksheetImpl.RangeImpl Range { get { return _range; } }
		private Shapes2.ShapeImpl Shape { get { return _shape; } }
		/// <summary>
		/// The range is checked first; each constructor sets only one of _range and _shape.
		/// </summary>
		private WorksheetImpl Worksheet { get { return Range != null ? Range.Worksheet : Shape.Worksheet; } }
		private WorkbookImpl Workbook { get { return Worksheet.Workbook; } }
		private WorkbookSetImpl WorkbookSet { get { return Worksheet.WorkbookSet; } }
		private WorksheetImpl.WindowInfoView WindowInfo { get { return Worksheet.WindowInfo; } }
		private void CheckLock()
		{
			WorkbookSet.CheckLock();
		}

		private bool HasBackGroundBrush { get { return BackgroundBrush != null; } }
		private IGraphicsCore GraphicsCore { get { return _graphicsCore; } }
		private IGraphicsUI GraphicsUI { get { return _graphicsUI; } }

		/// <summary>
		/// Draw needs destRect to match GetSizeImpl exactly; otherwise it throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void CheckSize(IntRect destRect)
		{
			var size = GetSizeImpl();
			if(size.Width != destRect.Width || size.Height != destRect.Height)
				throw new ArgumentOutOfRangeException("Width and Height of destRect must match size returned by Image.GetSize()");
		}

		/// <summary>
		/// For a shape, points are converted to pixels at the renderer's resolution and the window
		/// zoom, then the line width is added. A 144-point-wide shape at 96 dpi and 100% zoom gives
		/// 144 * 96 / 72 = 192 pixels, plus a 1-pixel line makes 193. This needs Start to have run,
		/// since it reads GraphicsCore and GraphicsUI.
		/// </summary>
		private IntSize GetSizeImpl()
		{
			int width, height;
			if(Shape != null)
			{
				double z = WindowInfo.Zoom / 100.0;
				width = (int)Math.Round(Shape.Width * (GraphicsUI.HorizontalResolution / 72.0) * z);
				height = (int)Math.Round(Shape.Height * (GraphicsUI.VerticalResolution / 72.0) * z);
				int lineWidth = GetLineWidth(Shape);
				width += lineWidth;
				height += lineWidth;
			}
			else
			{
				width = Worksheet.GetColumnLeft(GraphicsCore, Range.Column, Range.Column + Range.ColumnCount - 1) + 1;
				height = Worksheet.GetRowTop(GraphicsCore, Range.Row, Range.Row + Range.RowCount - 1) + 1;
			}
			return new IntSize(width, height);
		}

		/// <summary>
		/// The result is never below 1: an invisible line counts as 1 pixel, and a visible one is
		/// raised to at least 1. Charts use the chart area border instead of the shape line.
		/// </summary>
		private int GetLineWidth(IShape shape)
		{
			int lineWidth = 1;
			ILineFormat lf;
			if(Shape.HasChart)
				lf = Shape.Chart.ChartArea.Format.Line;
			else
				lf = Shape.Line;
			if(lf.Visible)
			{
				double w = lf.Weight;
				lineWidth = GraphicsCore.ConvertToPixels(w);
				lineWidth = Math.Max(lineWidth, 1);
			}
			return lineWidth;
		}

		#region void Paint(IntRect destRect) methods

		private void Paint(IntRect destRect)
		{
			// The inner overload sets disposeAction as soon as a painter exists, so the painter is
			// released on success and on failure.
			Action disposeAction = null;
			try
			{
				Paint(destRect, out disposeAction);
			}
			finally
			{
				if(disposeAction != null)
					disposeAction();
			}
		}

		private void Paint(IntRect destRect, out Action disposeAction)
		{
			if(Shape != null)
			{
				var shapePainter = new ShapePainter(Shape);
				// Assigned before any painting so the caller's finally can dispose the painter
				// even when painting throws.
				disposeAction = delegate { shapePainter.Dispose(); };
				var shapesRect = new IntRect(0, 0, destRect.Width, destRect.Height);

				// Adjust rects to adjust for shape line width.
				var outerRect = shapesRect;
				var lineWidth = GetLineWidth(Shape);
				// Odd line widths take one pixel off the outer size, and every width shifts the
				// outer rectangle up and left by half of it. A width of 3 shrinks it by 1 and
				// moves it by (-1,-1); a width of 2 keeps its size and moves it by (-1,-1).
				var mod = lineWidth % 2;
				var div = lineWidth / 2;
				outerRect.Width -= mod;
				outerRect.Height -= mod;
				outerRect.Offset(-div, -div);

				// Painters draw from (0,0); this moves that origin to destRect. The opposite call
				// restores it before AfterPaintAction and the watermark run.
				GraphicsUI.SetTransform(destRect.Left, destRect.Top);
				shapePainter.Paint(GraphicsUI, shapesRect, outerRect);
				GraphicsUI.SetTransform(-destRect.Left, -destRect.Top);
				AfterPaintAction?.Invoke(shapePainter);
			}
			else
			{
				var rangePainter = new RangePainter(this);
				disposeAction = delegate { rangePainter.Dispose(GraphicsUI); };

				rangePainter.Initialize(destRect, 0, 0, 0, 0);
				rangePainter.Categories.Reset();
				rangePainter.ViewportRectPainter.SetInvariants(ColumnCategoryTypes.All, RowCategoryTypes.All, CategoryOptions.All);

				GraphicsUI.SetTransform(destRect.Left, destRect.Top);

				Verify.NotNull(rangePainter.Draw((CellRef)null, GraphicsUI));
				// Frozen panes are drawn only when not printing; IsPrinting defaults to true, so
				// by default they are skipped.
				if(!IsPrinting)
					Verify.NotNull(rangePainter.DrawFrozenPanes((CellRef)null, GraphicsUI));

				GraphicsUI.SetTransform(-destRect.Left, -destRect.Top);
				AfterPaintAction?.Invoke(rangePainter);
			}

			// Painted only when both the flag and the workbook set's trial state are set; the flag
			// defaults to true.
			if(IsShowTrialWatermark && WorkbookSet.IsTrial)
			{
				var watermark = new TextFrame.WatermarkStyle();
				var layoutCache = new TextLayoutCache();
				ITextStyle watermarkStyle = watermark;
				ITextBounds watermarkBounds = watermark;
				watermarkStyle.Color = SpreadsheetGear.Color.FromArgb(0x7F7F7F7F);  // Gray with alpha of 127.
				watermarkStyle.FontName = "Arial";
				watermarkStyle.Size = 10;
				watermarkStyle.Bold = true;
				watermarkStyle.Text = "SpreadsheetGear\r\nEvaluation";
				var oldSize = watermarkStyle.Size;
				// Steps the size one point at a time from 10. It grows while the text is narrower
				// than 87.5% of the width and no taller than 87.5% of the height, and shrinks
				// while it is not. It stops once a grow step first overflows, or when the size
				// reaches 72 or 4. For a 400-pixel-wide target the text must stay under 350
				// pixels.
				for(;;)
				{
					var prevSize = watermarkStyle.Size;
					watermarkBounds.SetRect(destRect);
					watermark.Layout(GraphicsUI, layoutCache);
					int textWidth = watermarkBounds.TextWidth;
					int textHeight = watermarkBounds.TextHeight;
					if(textWidth >= (destRect.Width * 0.875) || textHeight > (destRect.Height * 0.875))
					{
						if(watermarkStyle.Size > oldSize)
							break;
						--watermarkStyle.Size;
					}
					else
						++watermarkStyle.Size;
					if(watermarkStyle.Size >= 72.0 || watermarkStyle.Size <= 4.0) break;
					// oldSize trails one step behind, so a size above it means the last step was a
					// grow.
					oldSize = prevSize;
				}
				// Lays out again at the final size so the centring below uses that size's text
				// extents.
				watermarkBounds.SetRect(destRect);
				watermark.Layout(GraphicsUI, layoutCache);
				watermarkBounds.SetLeft((destRect.Width - watermarkBounds.TextWidth) / 2);
				watermarkBounds.SetTop((destRect.Height - watermarkBounds.TextHeight) / 2);
				watermark.Paint(GraphicsUI, layoutCache);
			}
		}

		private IntRect RectToOurSpace(IntRect rect, ClipType clipType)
		{
			return rect;
		}

		#endregion

		#region IGridPainter Members

		IGraphicsCore IGridPainter.GetGraphicsCore()
		{
			return GraphicsCore;
		}

		void IGridPainter.Invalidate()
		{
		}

		bool IGridPainter.DisplayFormulas { get { return WindowInfo.DisplayFormulas; } }
		bool IGridPainter.DisplayZeros { get { return WindowInfo.DisplayZeros; } }
		/// <summary>
		/// The viewport is pinned to the range's top-left cell, and assignments are ignored, so
		/// painting never scrolls away from the range.
		/// </summary>
		int IGridPainter.ViewportLeft { get { return Range.Column; } set {} }
		int IGridPainter.ViewportTop { get { return Range.Row; } set {} }
		bool IGridPainter.CanChangeViewportBoundaries { get { return true; } }
		int IGridPainter.MaxViewportColumn { get { return Range.Column + Range.ColumnCount - 1; } }
		int IGridPainter.MaxViewportRow { get { return Range.Row + Range.RowCount - 1; } }
		int IGridPainter.RangeLeft { get { return Range.Column; } }
		int IGridPainter.RangeTop { get { return Range.Row; } }
		LeftToRightStyle IGridPainter.LeftToRightStyle { get { return LeftToRightStyle.FormulasOnly; } }
		IDisplayCanvas IGridPainter.DisplayCanvas { get { return null; } }

		IGridPainterCore IGridPainter.GridPainterCore { get { return null; } }

		int IGridPainter.ViewportWidth(bool useViewTransform)
		{
			return 0;
		}

		int IGridPainter.ViewportHeight(bool useViewTransform)
		{
			return 0;
		}

		int IGridPainter.ViewportWidthUpperBound { get { return 0; } }
		int IGridPainter.ViewportHeightUpperBound { get { return 0; } }
		void IGridPainter.InvalidateCategories() { }
		void IGridPainter.InvalidateTextLayouts() { }

		IWorksheet IGridPainter.Worksheet { get { return Worksheet; } }
		IWorksheetWindowInfo IGridPainter.WindowInfo { get {return WindowInfo; } }
		int IGridPainter.ZoomPercent { get { return WindowInfo.Zoom; } }

		void IGridPainter.ShowControl(object ctrl)
		{
		}

		void IGridPainter.HideControl(object ctrl)
		{
		}

		IShapePainter IGridPainter.CreateShapePainter(ShapeLayer.IShapesPainter shapesPainter, IShape shape)
		{
			return null;
		}

		IShapePainter IGridPainter.CreateShapePainterForCell(ShapeLayer.IShapesPainter shapesPainter, IShape shape)
		{
			return null;
		}

		bool IGridPainter.ShapeNeedsToBeStreched(IShape shape)
		{
			return false;
		}

		void IGridPainter.MapRect(ref WinRect rcrc, RectMapping.RectType rectType)
		{
		}

		void IGridPainter.GetGridlineInfo(out SpreadsheetGear.Color color, out int colorIndex, out bool display)
		{
			IWorksheetWindowInfo windowInfo = WindowInfo;
			color = windowInfo.GridlineColor;
			colorIndex = windowInfo.GridlineColorIndex;
			display = windowInfo.DisplayGridlines;
		}

		#endregion

		#endregion

		#region Public interface

		/// <summary>
		/// Gets or sets the Dpi (dots per inch) used when creating a Bitmap with
		/// GetBitmap().  The default is 96, and you should only
		/// change this when you know what you are doing.
		/// </summary>
		public float Dpi
		{
			// Also sets the resolution of the 1x1 measuring bitmap, so GetSize() without a
			// Graphics measures at this Dpi. A caller's Graphics keeps its own resolution.
			get { return _dpi; }
			set { _dpi = value; }
		}

		/// <summary>
		/// Has the same effect as GetBitmap(PixelFormat.Format32bppArgb)
		/// </summary>
		/// <returns>The new 32bppArgb Bitmap with SpreadsheetGear content drawn on it.</returns>
		public Bitmap GetBitmap()
		{
			return GetBitmap(PixelFormat.Format32bppArgb);
		}

		/// <summary>
		/// Renders content into the image and returns the image as a newly
		/// constructed Bitmap.
		/// </summary>
		/// <param name="pixelFormat">
		/// The Bitmap PixelFormat to use.
		/// </param>
		/// <returns>The bitmap generated.</returns>
		public Bitmap GetBitmap(PixelFormat pixelFormat)
		{
			// The size is measured at Dpi and the new bitmap gets the same Dpi, so measuring and
			// drawing use the same resolution.
			Size size = GetSize();
			int width = size.Width, height = size.Height;
			Bitmap bitmap = null;
			try
			{
				bitmap = new Bitmap(width, height, pixelFormat);
				bitmap.SetResolution(Dpi, Dpi);
				using(var gr = Graphics.FromImage(bitmap))
					Draw(gr, new Rectangle(0, 0, width, height));
				return bitmap;
			}
			catch
			{
				// On any failure the partly built bitmap is disposed; only a finished bitmap
				// passes to the caller, who then owns it.
				if(bitmap != null)
					bitmap.Dispose();
				throw;
			}
		}

		/// <summary>
		/// Gets the size in pixels (width and height) of the Range
		/// or Shape specified in the constructor given the current Workbook state
		/// without rendering any content.
		/// </summary>
		/// <returns>The size of the image if it were to be rendered.</returns>
		public Size GetSize()
		{
			return GetSize(null);
		}

		/// <summary>
		/// Gets the size in pixels (width and height) of the Range
		/// or Shape specified in the constructor given the current Workbook state
		/// without rendering any content.  Allows the specification of the Graphics object
		/// which will be used to render.  
		/// </summary>
		/// <param name="graphics">Graphics object to use rendering.</param>
		/// <returns>The size of the image if it were to be rendered.</returns>
		public Size GetSize(Graphics graphics)
		{
			Start(graphics);
			try
			{
				return GeometryHelper.ToSize(GetSizeImpl());
			}
			finally
			{
				Finish();
			}
		}

		/// <summary>
		/// Draw the Image to the Graphics specified filling up the specified rectangle.
		/// You can obtain the corresponding width and height required by a workbook
		/// state using the GetSize method.
		/// </summary>
		/// <param name="graphics">Graphics object to use for drawing.</param>
		/// <param name="destRect">Size of the rendered image.  Must be precisely
		/// the same width/height returned by GetSize.</param>
		public void Draw(Graphics graphics, Rectangle destRect)
		{
			CheckLock();

			WorkbookSet.ReleaseCheckLock();

			Start(graphics);
			try
			{
				var rd = GeometryHelper.ToIntRect(destRect);
				// Thrown inside the try so Finish still releases the renderers.
				CheckSize(rd);

				// The background goes onto the caller's Graphics before the content, so the
				// content draws over it. Setting BackgroundBrush to null skips the fill.
				if(HasBackGroundBrush)
					graphics.FillRectangle(BackgroundBrush, destRect);

				Paint(rd);
			}
			finally
			{
				Finish();
			}
		}

		#region void InitImageMetrics()

		/// <summary>
		/// Initializes the image metrics.  This is also called by the static constructor.
		/// </summary>
		public static void InitImageMetrics()
		{
			GdiRenderer.ReleaseSharedPageSetup();
		}

		#endregion

		#region static SpreadsheetGear.Drawing.Image GetImage(IPictureFormat pictureFormat) methods

		/// <summary>
		/// Gets the cached System.Drawing.Image for the picture or OLE object.
		/// </summary>
		/// <param name="pictureFormat">The IPictureFormat.</param>
		/// <returns>The image, or null if it cannot be loaded.</returns>
		public static System.Drawing.Image GetImage(IPictureFormat pictureFormat)
		{
			// pictureFormat must be a PictureFormatImpl for the cast to give a usable object. Any
			// failure to decompress or decode returns null rather than throwing.
			var pf = pictureFormat as Shapes2.ShapeImpl.PictureFormatImpl;
			pf.CheckPictureData();
			try
			{
				var stream = GzipCompression.Decompress(pf.PictureData);
				if(stream != null)
					return System.Drawing.Image.FromStream(stream);
			}
			catch
			{
				// Ignore.
			}
			return null;
		}

		internal static System.Drawing.Image GetImage(SpreadsheetGear.Printing.IGraphic graphic)
		{
			var pf = graphic as Shapes2.ShapeImpl.GraphicShape;
			pf.CheckPictureData();
			try
			{
				var stream = GzipCompression.Decompress(pf.PictureData);
				if(stream != null)
					return System.Drawing.Image.FromStream(stream);
			}
			catch
			{
				// Ignore.
			}
			return null;
		}

		#endregion

		#region Image (...)

		/// <summary>
		/// Defaults shared by every public constructor: 96 Dpi, printing mode, watermark enabled,
		/// white background.
		/// </summary>
		private Image()
		{
			_dpi = 96.0f;
			Init();
			BackgroundBrush = Brushes.White;
		}

		/// <summary>
		/// Runs InitImageMetrics once before the type is first used.
		/// </summary>
		static Image()
		{
			InitImageMetrics();
		}

		/// <summary>
		/// Constructor using a range.
		/// </summary>
		/// <param name="range">The IRange used to get the content.</param>
		public Image(IRange range) : this()
		{
			_range = Val.CheckNonNull(range, "range");
			_range.CheckRange();
		}

		/// <summary>
		/// Constructor using a shape.
		/// </summary>
		/// <param name="shape">The shape used to get the content.</param>
		public Image(IShape shape) : this()
		{
			_shape = Val.CheckNonNull(shape, "shape");
		}

		/// <summary>
		/// Constructor using a chart.
		/// </summary>
		/// <param name="chart">The chart used to get the content.</param>
		public Image(SpreadsheetGear.Charts.IChart chart) : this()
		{
			var chartImpl = Val.CheckNonNull(chart, "chart");
			// A chart is rendered through its containing shape, so sizing and painting follow the
			// shape path.
			_shape = chartImpl.ShapeImpl;
		}

		#endregion

		#region private void Init()

		private void Init()
		{
			IsPrinting = true;
			IsShowTrialWatermark = true;
			WorkbookSetImpl.IncUsage(typeof(Image), UsageTypes.Image);
		}

		#endregion

		#endregion
	}
}
