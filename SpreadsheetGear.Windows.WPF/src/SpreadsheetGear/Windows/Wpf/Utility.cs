/*
 * Converts between SpreadsheetGear's drawing, font, color, geometry and image types and their WPF
 * counterparts, and pushes those values onto WPF elements. Most setters read the element's current
 * value and write only when it differs, so repeated layout passes leave unchanged dependency
 * properties alone. Text flows in both directions: cell fonts and formatted-text lines are
 * resolved into either a WpfFont or a RichFont and applied to runs, text blocks and controls. In
 * the other direction, edited WPF runs and text boxes are read back into formatted text through
 * the same font-size and flag conversions. Shape paths are built in a coordinate square from -1 to
 * 1, and point and rectangle helpers truncate or clamp values to fit each side's rules.
 */
using SpreadsheetGear.Shapes.Advanced;
using SpreadsheetGear.Drawing;
using PageOrientation = System.Printing.PageOrientation;
using PaperSize = System.Drawing.Printing.PaperSize;
using Size = System.Windows.Size;
using Geometry = System.Windows.Media.Geometry;
using Rectangle = System.Drawing.Rectangle;
using Point = System.Windows.Point;
using System;
using System.IO;

using SpreadsheetGear;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Printing;

using Colors = SpreadsheetGear.Colors;
using Color = SpreadsheetGear.Color;

namespace SpreadsheetGear.Windows.Wpf
{
	/// <summary>
	/// Utility methods for converting between Drawing and WPF types.
	/// </summary>
	internal partial class Utility : MathUtil
	{
		/// <summary>
		/// Unwraps the public workbook set with ImplUtil.ToImpl and forwards to the implementation
		/// overload, so both entry points produce the same CellFont.
		/// </summary>
		internal static ICellFont CreateCellFont(IWorkbookSet wbs, CellFormat cellFormat, bool cloneForStyle, int dpi)
		{
			return CreateCellFont(ImplUtil.ToImpl(wbs), cellFormat, cloneForStyle, dpi);
		}

		/// <summary>
		/// Creates a fresh CellFont for every call and initializes it from the given cell format;
		/// cloneForStyle and dpi are passed through unchanged to Initialize.
		/// </summary>
		internal static ICellFont CreateCellFont(IWorkbookSetImpl wbs, CellFormat cellFormat, bool cloneForStyle, int dpi)
		{
			ICellFont cellFont = new CellFont();
			cellFont.Initialize(wbs, cellFormat, cloneForStyle, dpi);
			return cellFont;
		}

		/// <summary>
		/// Unwraps the public worksheet and forwards, so the font comes from the sheet defaults
		/// rather than from a particular cell format.
		/// </summary>
		internal static ICellFont CreateCellFont(IWorksheet worksheet, bool cloneForStyle, int dpi)
		{
			return CreateCellFont(ImplUtil.ToImpl(worksheet), cloneForStyle, dpi);
		}

		internal static ICellFont CreateCellFont(WorksheetImpl worksheet, bool cloneForStyle, int dpi)
		{
			ICellFont cellFont = new CellFont();
			cellFont.InitializeForSheetDefaults(worksheet, cloneForStyle, dpi);
			return cellFont;
		}

		/// <summary>
		/// Only Arc yields a path; every other type returns null, so callers must check. The figure
		/// starts at (-1,-1) and sweeps clockwise to (1,1) with a radius of 2 and no large arc.
		/// When middlePoint is set, lines to (-1,1) and back to the start close it into a wedge;
		/// otherwise it stays an open curve.
		/// </summary>
		internal static System.Windows.Shapes.Path CreatePath(AutoShapeType autoShapeType, bool middlePoint)
		{
			System.Windows.Shapes.Path path;
			if (autoShapeType == AutoShapeType.Arc)
			{
				path = new System.Windows.Shapes.Path();
				System.Windows.Media.PathGeometry pathGeometry = new System.Windows.Media.PathGeometry();
				System.Windows.Media.PathFigure pathFigure = new System.Windows.Media.PathFigure();
				System.Windows.Media.PathSegmentCollection pathSegmentCollection = pathFigure.Segments;
				System.Windows.Point startPoint = new System.Windows.Point(-1.0, -1.0);
				pathFigure.StartPoint = startPoint;
				System.Windows.Media.ArcSegment arcSegment = new System.Windows.Media.ArcSegment();
				arcSegment.Point = new System.Windows.Point(1.0, 1.0);
				arcSegment.Size = new System.Windows.Size(2.0, 2.0);
				arcSegment.RotationAngle = 0.0;
				arcSegment.IsLargeArc = false;
				arcSegment.SweepDirection = System.Windows.Media.SweepDirection.Clockwise;
				pathSegmentCollection.Add(arcSegment);
				if (middlePoint)
				{
					System.Windows.Media.LineSegment lineSegment = new System.Windows.Media.LineSegment();
					lineSegment.Point = new System.Windows.Point(-1.0, 1.0);
					pathSegmentCollection.Add(lineSegment);

					lineSegment = new System.Windows.Media.LineSegment();
					lineSegment.Point = startPoint;
					pathSegmentCollection.Add(lineSegment);
				}
				pathGeometry.Figures.Add(pathFigure);
				path.Data = pathGeometry;
			}
			else
				path = null;
			return path;
		}

		/// <summary>
		/// Oval and FlowchartConnector become an ellipse of radius 1 centred on the origin, filling
		/// the same -1 to 1 square as the arc. Every other type becomes a polygon from
		/// AutoShapeGeometry.GetPoints, which must return at least one point because points[0] is
		/// read unconditionally.
		/// </summary>
		internal static System.Windows.Shapes.Path CreatePath(AutoShapeType autoShapeType)
		{
			System.Windows.Shapes.Path path;
			if (autoShapeType == AutoShapeType.Oval || autoShapeType == AutoShapeType.FlowchartConnector)
			{
				path = new System.Windows.Shapes.Path();
				System.Windows.Media.EllipseGeometry ellipseGeometry = new System.Windows.Media.EllipseGeometry();
				ellipseGeometry.Center = new System.Windows.Point(0, 0);
				ellipseGeometry.RadiusX = 1;
				ellipseGeometry.RadiusY = 1;
				path.Data = ellipseGeometry;
			}
			else
			{
				PointF[] points = AutoShapeGeometry.GetPoints(autoShapeType);
				path = new System.Windows.Shapes.Path();
				System.Windows.Media.PathGeometry pathGeometry = new System.Windows.Media.PathGeometry();
				System.Windows.Media.PathFigure pathFigure = new System.Windows.Media.PathFigure();
				System.Windows.Media.PathSegmentCollection pathSegmentCollection = pathFigure.Segments;
				System.Windows.Point startPoint = new System.Windows.Point(points[0].X, points[0].Y);
				pathFigure.StartPoint = startPoint;
				// Each later point becomes one line segment, so n points give n-1 segments before
				// the closing segment below.
				for (int i = 1; i < points.Length; i++)
				{
					System.Windows.Point p = new System.Windows.Point(points[i].X, points[i].Y);
					System.Windows.Media.LineSegment lineSegment = new System.Windows.Media.LineSegment();
					lineSegment.Point = p;
					pathSegmentCollection.Add(lineSegment);
				}
				// A final segment back to the start point closes the outline explicitly. The
				// figure's IsClosed flag is left at its default.
				System.Windows.Media.LineSegment lineSegment2 = new System.Windows.Media.LineSegment();
				lineSegment2.Point = startPoint;
				pathSegmentCollection.Add(lineSegment2);
				pathGeometry.Figures.Add(pathFigure);
				path.Data = pathGeometry;
			}
			return path;
		}

		/// <summary>
		/// Only ShapeType.Line yields a path, a diagonal from (-1,-1) to (1,1); any other shape
		/// type returns null.
		/// </summary>
		internal static System.Windows.Shapes.Path CreatePath(ShapeType shapeType)
		{
			System.Windows.Shapes.Path path;
			if (shapeType == ShapeType.Line)
			{
				path = new System.Windows.Shapes.Path();
				System.Windows.Media.LineGeometry lineGeometry = new System.Windows.Media.LineGeometry();
				lineGeometry.StartPoint = new System.Windows.Point(-1, -1);
				lineGeometry.EndPoint = new System.Windows.Point(1, 1);
				path.Data = lineGeometry;
			}
			else
				path = null;
			return path;
		}

		/// <summary>
		/// Counts as equal when both references are the same, including both null. Otherwise both
		/// must be non-null and the brush's own Equals decides.
		/// </summary>
		internal static bool Equals(System.Windows.Media.Brush a, System.Windows.Media.Brush b)
		{
			return a == b || (a != null && b != null && a.Equals(b));
		}

		/// <summary>
		/// Compares dash arrays element by element with exact double equality. For example, {2,1}
		/// and {2,1.0000001} differ, and a null collection equals only another null.
		/// </summary>
		internal static bool Equals(System.Windows.Media.DoubleCollection a, System.Windows.Media.DoubleCollection b)
		{
			if (a == b)
				return true;

			if (a == null || b == null)
				return false;

			if (a.Count != b.Count)
				return false;
			
			for (int i = 0; i < a.Count; i++)
			{
				if (a[i] != b[i])
					return false;
			}
			return true;
		}

		/// <summary>
		/// Two empty decoration collections count as equal even when they are distinct instances,
		/// which is the case ToStrikethroughUnderline(false, false) produces. Non-empty collections
		/// fall back to Equals.
		/// </summary>
		internal static bool Equals(System.Windows.TextDecorationCollection a, System.Windows.TextDecorationCollection b)
		{
			return a == b || (a != null && b != null && ((a.Count == 0 && b.Count == 0) || a.Equals(b)));
		}

		/// <summary>
		/// Compares by packing the WPF color with ToArgb and comparing that integer with the
		/// SpreadsheetGear color's own ToArgb.
		/// </summary>
		internal static bool Equals(System.Windows.Media.Color a, SpreadsheetGear.Color b)
		{
			return Utility.ToArgb(a) == b.ToArgb();
		}

		/// <summary>
		/// Hard cast: any Brush that is not a WpfBrush throws InvalidCastException rather than
		/// returning null.
		/// </summary>
		internal static WpfBrush AsWpfBrush(Brush wpfFill)
		{
			return (WpfBrush)wpfFill;
		}

		/// <summary>
		/// A null fill maps to a null WPF brush, which WPF treats as no fill.
		/// </summary>
		internal static System.Windows.Media.Brush AsWpfBrushOrNull(Brush wpfFill)
		{
			if (wpfFill != null)
				return Utility.AsWpfBrush(wpfFill).Brush;
			return null;
		}

		internal static System.Windows.Media.DoubleCollection AsWpfDashPattern(System.Windows.Media.DoubleCollection wpfDashPattern)
		{
			return wpfDashPattern;  // No conversion needed - Wpf supports 0.0 based dash patterns.
		}

		/// <summary>
		/// The name is passed straight to the FontFamily constructor, so GetFamilyName reading
		/// Source gives back this same string.
		/// </summary>
		internal static System.Windows.Media.FontFamily CreateFontFamily(string sgFontName)
		{
			return new System.Windows.Media.FontFamily(sgFontName);
		}

		internal static string GetFamilyName(System.Windows.Media.FontFamily fontFamily)
		{
			// Prefer Source over FamilyName which buggers itself up with "Times New Roman Cyrillic" etc...
			return fontFamily.Source;
		}

		/// <summary>
		/// Converts WPF pixels at 96 per inch into points at 72 per inch and divides out a
		/// percentage zoom, then rounds with MathUtil.Round. For example, 16 pixels at zoom 100
		/// gives 16 * 72 / 96 / 1 = 12. At zoom 200 the same 16 pixels gives 6.
		/// </summary>
		internal static double ToGdiFontSize(double wpfFontSize, double zoom)
		{
			double gdiFontSize = wpfFontSize * 72.0 / 96.0 / (zoom * 0.01);
			return MathUtil.Round(gdiFontSize);
		}

		internal static System.Windows.FontStyle ToWpfFontStyle(bool sgBoolean)
		{
			return sgBoolean ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
		}

		/// <summary>
		/// Builds the flag set additively, starting from no flags. Only exactly Italic and exactly
		/// Bold count, so Oblique, SemiBold or Black set nothing. Underline and strikethrough
		/// decorations set their flags, and any other location, such as Overline or Baseline, is
		/// ignored. Repeated decorations just OR in the same bit again.
		/// </summary>
		internal static CellFontFlags ToSGCellFontFromWpf(System.Windows.FontStyle wpfFontStyle, System.Windows.FontWeight wpfFontWeight, System.Windows.TextDecorationCollection wpfTextDecorations)
		{
			CellFontFlags sgCellFontFlags = 0;
			if (wpfFontStyle == System.Windows.FontStyles.Italic)
				sgCellFontFlags |= CellFontFlags.Italic;

			if (wpfFontWeight == System.Windows.FontWeights.Bold)
				sgCellFontFlags |= CellFontFlags.Bold;

			if (wpfTextDecorations != null)
			{
				for (int i = 0; i < wpfTextDecorations.Count; i++)
				{
					switch (wpfTextDecorations[i].Location)
					{
						case System.Windows.TextDecorationLocation.Underline:
							sgCellFontFlags |= CellFontFlags.Underline;
							break;

						case System.Windows.TextDecorationLocation.Strikethrough:
							sgCellFontFlags |= CellFontFlags.Strikethrough;
							break;
					}
				}
			}
			return sgCellFontFlags;
		}

		internal static System.Windows.FontWeight ToWpfFontWeight(bool sgBoolean)
		{
			return sgBoolean ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal;
		}

		/// <summary>
		/// Only solid brushes carry a single color. Gradients, image brushes and null all fall
		/// through to Colors.Empty.
		/// </summary>
		internal static Color ToSGColor(System.Windows.Media.Brush wpfBrush)
		{
			return Utility.ToSGColor(wpfBrush as System.Windows.Media.SolidColorBrush);
		}

		internal static Color ToSGColor(System.Windows.Media.SolidColorBrush wpfSolidColorBrush)
		{
			if (wpfSolidColorBrush != null)
				return Utility.ToSGColor(wpfSolidColorBrush.Color);
			return Colors.Empty;
		}

		/// <summary>
		/// An empty color becomes Transparent. A known color is resolved through the KnownColor
		/// switch, so system colors follow the current theme. Anything else is rebuilt from its
		/// channels, each cast to byte.
		/// </summary>
		internal static System.Windows.Media.Color ToWpfColor(Color sgColor)
		{
			if (sgColor.IsEmpty)
				return System.Windows.Media.Colors.Transparent;

			if (sgColor.IsKnownColor)
				return Utility.ToWpfColor(sgColor.KnownColorValue);

			return System.Windows.Media.Color.FromArgb((byte)sgColor.A, (byte)sgColor.R, (byte)sgColor.G, (byte)sgColor.B);
		}

		/// <summary>
		/// Copies alpha, red, green and blue unchanged; no known-color lookup happens, so the
		/// result is never a KnownColor even when the WPF color matches one.
		/// </summary>
		internal static Color ToSGColor(System.Windows.Media.Color wpfColor)
		{
			return Color.FromArgb(wpfColor.A, wpfColor.R, wpfColor.G, wpfColor.B);
        }

		/// <summary>
		/// The named colors map to fixed WPF colors. The system entries read SystemColors each time
		/// this runs, so they reflect the current OS theme rather than a cached value.
		/// GradientActiveCaption, GradientInactiveCaption and ControlLightLight reuse the Control
		/// family of colors as shown. Any unlisted value returns Transparent.
		/// </summary>
		internal static System.Windows.Media.Color ToWpfColor(Color.KnownColor c)
		{
			switch (c)
			{
                case Color.KnownColor.Black:
					return System.Windows.Media.Colors.Black;

                case Color.KnownColor.Blue:
					return System.Windows.Media.Colors.Blue;

                case Color.KnownColor.Brown:
					return System.Windows.Media.Colors.Brown;

                case Color.KnownColor.Cyan:
					return System.Windows.Media.Colors.Cyan;

                case Color.KnownColor.DarkGray:
					return System.Windows.Media.Colors.DarkGray;

                case Color.KnownColor.Gray:
					return System.Windows.Media.Colors.Gray;

                case Color.KnownColor.Green:
					return System.Windows.Media.Colors.Green;

                case Color.KnownColor.LightGray:
					return System.Windows.Media.Colors.LightGray;

                case Color.KnownColor.Lime:
					return System.Windows.Media.Colors.Lime;

                case Color.KnownColor.Magenta:
					return System.Windows.Media.Colors.Magenta;

                case Color.KnownColor.Orange:
					return System.Windows.Media.Colors.Orange;

                case Color.KnownColor.Purple:
					return System.Windows.Media.Colors.Purple;

                case Color.KnownColor.Red:
					return System.Windows.Media.Colors.Red;

                case Color.KnownColor.White:
					return System.Windows.Media.Colors.White;

                case Color.KnownColor.Yellow:
					return System.Windows.Media.Colors.Yellow;

				case Color.KnownColor.ActiveCaption:
					return System.Windows.SystemColors.ActiveCaptionColor;

				case Color.KnownColor.ActiveCaptionText:
					return System.Windows.SystemColors.ActiveCaptionTextColor;

				case Color.KnownColor.Control:
					return System.Windows.SystemColors.ControlColor;

				case Color.KnownColor.ControlLight:
					return System.Windows.SystemColors.ControlLightColor;

				case Color.KnownColor.ControlDark:
					return System.Windows.SystemColors.ControlDarkColor;

				case Color.KnownColor.GradientActiveCaption:
					return System.Windows.SystemColors.ControlColor;

				case Color.KnownColor.GradientInactiveCaption:
					return System.Windows.SystemColors.ControlDarkColor;

				case Color.KnownColor.ControlLightLight:
					return System.Windows.SystemColors.ControlLightColor;

				case Color.KnownColor.ControlLightestLight:
					return System.Windows.SystemColors.ControlLightLightColor;

				case Color.KnownColor.ControlText:
					return System.Windows.SystemColors.ControlTextColor;

				case Color.KnownColor.GrayText:
					return System.Windows.SystemColors.GrayTextColor;

				case Color.KnownColor.Highlight:
					return System.Windows.SystemColors.HighlightColor;

				case Color.KnownColor.HighlightText:
					return System.Windows.SystemColors.HighlightTextColor;

				case Color.KnownColor.InactiveCaption:
					return System.Windows.SystemColors.InactiveCaptionColor;

				case Color.KnownColor.InactiveCaptionText:
					return System.Windows.SystemColors.InactiveCaptionTextColor;

				case Color.KnownColor.Info:
					return System.Windows.SystemColors.InfoColor;

				case Color.KnownColor.InfoText:
					return System.Windows.SystemColors.InfoTextColor;

				case Color.KnownColor.Menu:
					return System.Windows.SystemColors.MenuColor;

				case Color.KnownColor.MenuText:
					return System.Windows.SystemColors.MenuTextColor;

				case Color.KnownColor.ScrollBar:
					return System.Windows.SystemColors.ScrollBarColor;

				case Color.KnownColor.Window:
					return System.Windows.SystemColors.WindowColor;

				case Color.KnownColor.WindowFrame:
					return System.Windows.SystemColors.WindowFrameColor;

				case Color.KnownColor.WindowText:
					return System.Windows.SystemColors.WindowTextColor;

				default:
					return System.Windows.Media.Colors.Transparent;
			}
		}

		/// <summary>
		/// Always returns a new collection, empty when both flags are false. Strikethrough is added
		/// before underline when both are set.
		/// </summary>
		internal static System.Windows.TextDecorationCollection ToStrikethroughUnderline(bool strikethru, bool underline)
		{
			System.Windows.TextDecorationCollection textDecorations = new System.Windows.TextDecorationCollection();
			if (strikethru)
				textDecorations.Add(System.Windows.TextDecorations.Strikethrough);
			if (underline)
				textDecorations.Add(System.Windows.TextDecorations.Underline);
			return textDecorations;
		}

		/// <summary>
		/// WPF has no fill, justify or distributed alignment, so those collapse onto Left or Center
		/// as grouped below. Any value not listed, including values outside the cases, falls to
		/// Left.
		/// </summary>
		internal static System.Windows.HorizontalAlignment ToWpfHorizontalAlignment(HAlign sgHAlign)
		{
			switch (sgHAlign)
			{
				case HAlign.Left:
				case HAlign.Fill:
				case HAlign.Justify:
					return System.Windows.HorizontalAlignment.Left;

				case HAlign.Center:
				case HAlign.CenterAcrossSelection:
				case HAlign.Distributed:
					return System.Windows.HorizontalAlignment.Center;

				case HAlign.Right:
					return System.Windows.HorizontalAlignment.Right;
			}
			return System.Windows.HorizontalAlignment.Left;
		}

		/// <summary>
		/// Top and Justify map to Top, and Center and Distributed map to Center. Everything else,
		/// including Bottom and any unlisted value, maps to Bottom.
		/// </summary>
		internal static System.Windows.VerticalAlignment ToWpfVerticalAlignment(VAlign sgVAlign)
		{
			switch (sgVAlign)
			{
				case VAlign.Top:
				case VAlign.Justify:
					return System.Windows.VerticalAlignment.Top;

				case VAlign.Center:
				case VAlign.Distributed:
					return System.Windows.VerticalAlignment.Center;

				default:
					return System.Windows.VerticalAlignment.Bottom;
			}
		}

		/// <summary>
		/// Hard cast; a workbook set that is not a WpfWorkbookSet throws.
		/// </summary>
		internal static WpfWorkbookSet AsWpfWorkbookSetBase(WorkbookSetBase workbookSet)
		{
			return (WpfWorkbookSet)workbookSet;
		}

		/// <summary>
		/// Null image data and EMF or WMF metafiles are rejected here, so ToBitmapSource returns
		/// null for them instead of trying to decode them. Every other data type is accepted.
		/// </summary>
		internal static bool CanRead(ImageData imageData)
		{
			if (imageData == null)
				return false;

			ImageDataType imageDataType = imageData.GetDataType();
			if (imageDataType == ImageDataType.Emf || imageDataType == ImageDataType.Wmf)
				return false;

			return true;
		}

		/// <summary>
		/// Requires the PictureFormatImpl implementation, because the as-cast result is used
		/// without a null check. Update runs before GetImageData so the image data is read after
		/// the picture format has been updated.
		/// </summary>
		internal static System.Windows.Media.Imaging.BitmapSource ToBitmapSource(IPictureFormat pictureFormat)
		{
			ShapeImpl.PictureFormatImpl pictureFormatImpl = pictureFormat as ShapeImpl.PictureFormatImpl;
			pictureFormatImpl.Update();
			return Utility.ToBitmapSource(pictureFormatImpl.GetImageData());
		}

		/// <summary>
		/// Same pattern as the picture overload: requires GraphicImpl and calls Update before
		/// reading the image data.
		/// </summary>
		internal static System.Windows.Media.Imaging.BitmapSource ToBitmapSource(IGraphic graphic)
		{
			ShapeImpl.GraphicImpl graphicImpl = graphic as ShapeImpl.GraphicImpl;
			graphicImpl.Update();
			return Utility.ToBitmapSource(graphicImpl.GetImageData());
		}

		/// <summary>
		/// Returns null in three cases: CanRead rejects the data, MathUtil.ToPngStream returns no
		/// stream, or decoding throws. The empty catch turns every exception into that null result.
		/// The image is built with the BeginInit/EndInit pair, and StreamSource must be set between
		/// them for WPF to decode it.
		/// </summary>
		private static System.Windows.Media.Imaging.BitmapSource ToBitmapSource(ImageData imageData)
		{
			try
			{
				if (Utility.CanRead(imageData))
				{
					Stream stream2 = MathUtil.ToPngStream(imageData);
					if (stream2 != null)
					{
						System.Windows.Media.Imaging.BitmapImage bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
						bitmapImage.BeginInit();
						bitmapImage.StreamSource = stream2;
						bitmapImage.EndInit();
						return bitmapImage;
					}
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Width and Height of a BitmapSource are in WPF device-independent units of 1/96 inch, so
		/// both DPI outputs are reported as a fixed 96 to match.
		/// </summary>
		internal static void GetPhysicalSize(IPictureFormat pictureFormat, out double width, out double height, out double horizontalDpi, out double verticalDpi)
		{
			System.Windows.Media.Imaging.BitmapSource bitmapSource = Utility.ToBitmapSource(pictureFormat);
			width = bitmapSource.Width;
			height = bitmapSource.Height;
			horizontalDpi = verticalDpi = 96;
		}

		/// <summary>
		/// Decodes the bytes with BitmapFrame.Create and re-encodes that single frame as PNG. Both
		/// streams are disposed in the finally block whether encoding succeeds or throws, and any
		/// decode or encode exception propagates to the caller. ToArray runs before disposal, so
		/// the returned bytes are already copied out.
		/// </summary>
		internal static byte[] ToPNG(byte[] imageData)
		{
			MemoryStream memoryStream = new MemoryStream(imageData);
			MemoryStream memoryStream2 = new MemoryStream();
			try
			{
				System.Windows.Media.Imaging.BitmapFrame item = System.Windows.Media.Imaging.BitmapFrame.Create(memoryStream);
				System.Windows.Media.Imaging.PngBitmapEncoder pngBitmapEncoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
				pngBitmapEncoder.Frames.Add(item);
				pngBitmapEncoder.Save(memoryStream2);
				return memoryStream2.ToArray();
			}
			finally
			{
				memoryStream.Dispose();
				memoryStream2.Dispose();
			}
		}

		/// <summary>
		/// Reads the default print queue's ticket into the page setup, which must be a
		/// PageSetupImpl because the as-cast is not checked. Any orientation other than Landscape,
		/// including an unset one, becomes Portrait.
		/// </summary>
		internal static void ConfigureDefaultLocalPagePageSetup(IPageSetup pageSetup)
		{
			WorksheetImpl.PageSetupImpl wpsi = pageSetup as WorksheetImpl.PageSetupImpl;
			System.Printing.PrintQueue printQueue = System.Printing.LocalPrintServer.GetDefaultPrintQueue();

			if (printQueue.DefaultPrintTicket.PageOrientation == System.Printing.PageOrientation.Landscape)
				wpsi.SetOrientation(PageOrientation.Landscape);
			else
				wpsi.SetOrientation(PageOrientation.Portrait);

			try
			{
				// PageMediaSizeName is nullable, so .Value throws when the ticket has no named
				// size. The catch then falls back to Letter, while a named size missing from the
				// PaperSizes table gets default(PaperSize) instead.
				System.Printing.PageMediaSizeName pageMediaSizeName = printQueue.DefaultPrintTicket.PageMediaSize.PageMediaSizeName.Value;
				if (WpfCellFont.Shared.PaperSizes.ContainsKey(pageMediaSizeName))
					wpsi.PaperSize = WpfCellFont.Shared.PaperSizes[pageMediaSizeName];
				else
					wpsi.PaperSize = default(PaperSize);
			}
			catch (System.Exception)
			{
				wpsi.PaperSize = PaperSize.Letter;
			}

			// Print quality is written only when horizontal and vertical resolution differ, using
			// the vertical value. When they are equal, the existing setting is left unchanged.
			if (printQueue.DefaultPrintTicket.PageResolution.X != printQueue.DefaultPrintTicket.PageResolution.Y)
				wpsi.PrintQuality = (ushort)printQueue.DefaultPrintTicket.PageResolution.Y;
		}

		/// <summary>
		/// Round and Square map across directly, and every other end cap, including unlisted
		/// values, becomes Flat.
		/// </summary>
		internal static System.Windows.Media.PenLineCap ToWpfPenLineCap(GeometryEndCap sgEndCap)
		{
			switch (sgEndCap)
			{
                case GeometryEndCap.Round:
					return System.Windows.Media.PenLineCap.Round;

                case GeometryEndCap.Square:
					return System.Windows.Media.PenLineCap.Square;

                default:
					return System.Windows.Media.PenLineCap.Flat;
			}
		}

		/// <summary>
		/// Miter and Round map across directly, and every other join becomes Bevel.
		/// </summary>
		internal static System.Windows.Media.PenLineJoin ToWpfPenLineJoin(GeometryJoin sgLineJoin)
		{
			switch (sgLineJoin)
			{
                case GeometryJoin.Miter:
					return System.Windows.Media.PenLineJoin.Miter;

                case GeometryJoin.Round:
					return System.Windows.Media.PenLineJoin.Round;

                default:
					return System.Windows.Media.PenLineJoin.Bevel;
			}
		}

		/// <summary>
		/// Requires a GeometryImpl; a null geometry returns null, but any other implementation
		/// throws on the cast.
		/// </summary>
		internal static System.Windows.Shapes.Path AsWpfPath(Geometry geometry)
		{
			if (geometry == null)
				return null;

			return ((GeometryImpl)geometry).WpfPath;
		}

		internal static System.Windows.Media.Geometry AsWpfGeometry(Geometry geometry)
		{
			if (geometry != null)
			{
				System.Windows.Media.Geometry wpfGeometry = ((GeometryImpl)geometry).WpfGeometry;
				wpfGeometry.Freeze();		// Required to avoid cross thread frozen exceptions when the same GeometryImpl is used from a different thread.
				return wpfGeometry;
			}
			return null;
		}

		/// <summary>
		/// Passes Length - 1 as the count because the ranged overload treats count as the number of
		/// points after the first. A 4-point array gives index 0 and count 3, so points 0 through 3
		/// are all used. The array must be non-empty.
		/// </summary>
		internal static System.Windows.Media.PathGeometry AsWpfGeometry(Point[] drawPoints, bool closed)
		{
			return Utility.AsWpfGeometry(drawPoints, 0, drawPoints.Length - 1, closed);
		}

		/// <summary>
		/// last = index + count and the loop is inclusive, so count + 1 points are read. For
		/// example, index 2 and count 3 use points 2, 3, 4 and 5. This differs from ToWpfPoints,
		/// where count is the total number of points.
		/// </summary>
		internal static System.Windows.Media.PathGeometry AsWpfGeometry(Point[] drawPoints, int index, int count, bool closed)
		{
			int first = index;
			int last = first + count;
			System.Windows.Media.PathGeometry pathGeometry = new System.Windows.Media.PathGeometry();
			System.Windows.Media.PathFigure pathFigure = new System.Windows.Media.PathFigure();
			System.Windows.Media.PathSegmentCollection pathSegmentCollection = pathFigure.Segments;
			System.Windows.Point startPoint = new System.Windows.Point(drawPoints[first].X, drawPoints[first].Y);
			pathFigure.StartPoint = startPoint;
			for (int i = first + 1; i <= last; i++)
			{
				System.Windows.Point p = new System.Windows.Point(drawPoints[i].X, drawPoints[i].Y);
				System.Windows.Media.LineSegment lineSegment = new System.Windows.Media.LineSegment();
				lineSegment.Point = p;
				pathSegmentCollection.Add(lineSegment);
			}
			if (closed)
			{
				System.Windows.Media.LineSegment lineSegment2 = new System.Windows.Media.LineSegment();
				lineSegment2.Point = startPoint;
				pathSegmentCollection.Add(lineSegment2);
			}
			pathGeometry.Figures.Add(pathFigure);
			// The geometry is frozen before it is returned, so callers cannot change it
			// afterwards, including its Transform; it can then be shared across threads.
			pathGeometry.Freeze();
			return pathGeometry;
		}

		/// <summary>
		/// Hard cast, so a pen that is not a WpfPen throws. AsWpfPen2 and AsWpfPenOrNull both go
		/// through this cast.
		/// </summary>
		internal static WpfPen AsWpfPen(IPen pen)
		{
			return (WpfPen)pen;
		}

		internal static WpfPen2 AsWpfPen2(IPen pen)
		{
			return Utility.AsWpfPen(pen).Pen;
		}

		internal static System.Windows.Media.Pen AsWpfPenOrNull(IPen pen)
		{
			if (pen != null)
				return Utility.AsWpfPen(pen).MediaPen;
			return null;
		}

		internal static System.Windows.Point ToWpfPoint(Point p)
		{
			return new System.Windows.Point(p.X, p.Y);
		}

		internal static System.Windows.Point ToWpfPoint(PointF p)
		{
			return new System.Windows.Point(p.X, p.Y);
		}

		/// <summary>
		/// The casts truncate toward zero, so 2.7 becomes 2 and -2.7 becomes -2, rather than
		/// rounding.
		/// </summary>
		internal static Point ToSGPoint(System.Windows.Point p)
		{
			return new Point((int)p.X, (int)p.Y);
		}

		internal static PointF ToSGPointF(System.Windows.Point p)
		{
			return new PointF(MathUtil.ToSingle(p.X), MathUtil.ToSingle(p.Y));
		}

		/// <summary>
		/// Here count is the total number of points, unlike AsWpfGeometry's ranged overload. The
		/// collection is created with that capacity and filled from startIndex onward.
		/// </summary>
		internal static System.Windows.Media.PointCollection ToWpfPoints(Point[] points, int startIndex, int count)
		{
			System.Windows.Media.PointCollection wpfPoints = new System.Windows.Media.PointCollection(count);
			for (int i = 0; i < count; i++)
				wpfPoints.Add(new System.Windows.Point(points[startIndex+i].X, points[startIndex+i].Y));
			return wpfPoints;
		}

		/// <summary>
		/// Uses points.Items with points.Count, so only the filled part of the list's backing array
		/// is converted.
		/// </summary>
		internal static System.Windows.Media.PointCollection ToWpfPoints(ValueList<Point> points)
		{
			return Utility.ToWpfPoints(points.Items, 0, points.Count);
		}

		/// <summary>
		/// Every field is truncated toward zero with an int cast, so a rect at 1.9 by 1.9 becomes
		/// one at 1 by 1.
		/// </summary>
		internal static Rectangle ToSGRect(System.Windows.Rect r)
		{
			return new Rectangle((int)r.X, (int)r.Y, (int)r.Width, (int)r.Height);
		}
		
		internal static RectangleF ToSGRectF(System.Windows.Rect r)
		{
			return new RectangleF(MathUtil.ToSingle(r.X), MathUtil.ToSingle(r.Y), MathUtil.ToSingle(r.Width), MathUtil.ToSingle(r.Height));
		}

		internal static System.Windows.Rect ToEmptyRect()
		{
			return new System.Windows.Rect();
		}

		/// <summary>
		/// WPF's Rect constructor rejects negative sizes, so width and height are clamped to zero
		/// first. A width of -5 gives a zero-width rect instead of an exception.
		/// </summary>
		internal static System.Windows.Rect ToWpfRect(Rectangle r)
		{
			int width = Math.Max(0, r.Width);
			int height = Math.Max(0, r.Height);
			return new System.Windows.Rect(r.Left, r.Top, width, height);
		}

		internal static System.Windows.Rect ToWpfRect(RectangleF r)
		{
			float width = Math.Max(0f, r.Width);
			float height = Math.Max(0f, r.Height);
			return new System.Windows.Rect(r.Left, r.Top, width, height);
		}

		internal static System.Windows.Rect ToWpfRect(double left, double top, double width, double height)
		{
			width = Math.Max(0, width);
			height = Math.Max(0, height);
			return new System.Windows.Rect(left, top, width, height);
		}

		/// <summary>
		/// Each dimension is truncated to int and then clamped at zero, so 3.9 becomes 3 and -1.5
		/// becomes 0.
		/// </summary>
		internal static System.Windows.Size ToWpfSize(Size s)
		{
			int width = Math.Max(0, (int)s.Width);
			int height = Math.Max(0, (int)s.Height);
			return new System.Windows.Size(width, height);
		}

		internal static System.Windows.Thickness ToWpfThickness(Padding padding)
		{
			return new System.Windows.Thickness(padding.Left, padding.Top, padding.Right, padding.Bottom);
		}

		internal static System.Windows.TextWrapping ToWpfTextWrapping(bool sgWrapText)
		{
			return sgWrapText ? System.Windows.TextWrapping.Wrap : System.Windows.TextWrapping.NoWrap;
		}

		/// <summary>
		/// Compares only red, green and blue against zero, so alpha is ignored. The color is read
		/// from SystemColors on every call, so it reflects the current theme.
		/// </summary>
		internal static bool SystemWindowColorIsBlack()
		{
			return System.Windows.SystemColors.WindowColor.R == 0 && System.Windows.SystemColors.WindowColor.G == 0 && System.Windows.SystemColors.WindowColor.B == 0;
		}

		/// <summary>
		/// Only Visible counts; Hidden and Collapsed both return false. The element's ancestors are
		/// not consulted.
		/// </summary>
		internal static bool IsVisible(System.Windows.UIElement uiElement)
		{
			return uiElement.Visibility == System.Windows.Visibility.Visible;
		}

		/// <summary>
		/// All four coordinates are compared first, and they are written only when at least one
		/// differs.
		/// </summary>
		internal static void SetPositionAndSize(System.Windows.Shapes.Line line, double x1, double y1, double x2, double y2)
		{
			double oldX1 = line.X1;
			double oldY1 = line.Y1;
			double oldX2 = line.X2;
			double oldY2 = line.Y2;
			if (x1 != oldX1 || y1 != oldY1 || x2 != oldX2 || y2 != oldY2)
			{
				line.X1 = x1;
				line.Y1 = y1;
				line.X2 = x2;
				line.Y2 = y2;
			}
		}

		internal static void SetPoints(System.Windows.Shapes.Polygon polygon, ValueList<Point> points)
		{
			Utility.SetPoints(polygon, points.Items, 0, points.Count);
		}

		/// <summary>
		/// When the existing collection has the same count, changed points are overwritten in place
		/// and equal ones are skipped. A different count, or no collection, replaces it with a new
		/// one from ToWpfPoints.
		/// </summary>
		internal static void SetPoints(System.Windows.Shapes.Polygon polygon, Point[] points, int index, int count)
		{
			System.Windows.Media.PointCollection wpfPoints = polygon.Points;
			if (wpfPoints != null && wpfPoints.Count == count)
			{
				// Same count - just replace individual points if different...
				for (int i = 0; i < count; i++)
				{
					System.Windows.Point p = new System.Windows.Point(points[index + i].X, points[index + i].Y);
					if (p != wpfPoints[i])
						wpfPoints[i] = p;
				}
			}
			else
				polygon.Points = Utility.ToWpfPoints(points, index, count);
		}

		/// <summary>
		/// Same in-place or replace rule as the polygon overload, applied to a polyline's points.
		/// </summary>
		internal static void SetPoints(System.Windows.Shapes.Polyline polyline, Point[] points, int index, int count)
		{
			System.Windows.Media.PointCollection wpfPoints = polyline.Points;
			if (wpfPoints != null && wpfPoints.Count == count)
			{
				// Same count - just replace individual points if different...
				for (int i = 0; i < count; i++)
				{
					System.Windows.Point p = new System.Windows.Point(points[index + i].X, points[index + i].Y);
					if (p != wpfPoints[i])
						wpfPoints[i] = p;
				}
			}
			else
				polyline.Points = Utility.ToWpfPoints(points, index, count);
		}

		internal static void SetAlignment(System.Windows.FrameworkElement element, System.Windows.HorizontalAlignment halign, System.Windows.VerticalAlignment valign)
		{
			if (element.HorizontalAlignment != halign)
				element.HorizontalAlignment = halign;
			if (element.VerticalAlignment != valign)
				element.VerticalAlignment = valign;
		}
		/// <summary>
		/// Sets content alignment, meaning where the control places its content, not the control's
		/// own alignment within its parent.
		/// </summary>
		internal static void SetAlignment(System.Windows.Controls.Control element, System.Windows.HorizontalAlignment halign, System.Windows.VerticalAlignment valign)
		{
			if (element.HorizontalContentAlignment != halign)
				element.HorizontalContentAlignment = halign;
			if (element.VerticalContentAlignment != valign)
				element.VerticalContentAlignment = valign;
		}

		/// <summary>
		/// The cast selects the FrameworkElement overload for the element's own alignment. The
		/// three-argument overload then sets text alignment inside the block.
		/// </summary>
		internal static void SetAlignment(System.Windows.Controls.TextBlock textBlock, System.Windows.HorizontalAlignment halign, System.Windows.VerticalAlignment valign, System.Windows.TextAlignment textAlignment)
		{
			Utility.SetAlignment((System.Windows.FrameworkElement)textBlock, halign, valign);
			Utility.SetAlignment(textBlock, textAlignment);
		}

		internal static void SetAlignment(System.Windows.Controls.TextBox textBox, System.Windows.HorizontalAlignment halign, System.Windows.VerticalAlignment valign, System.Windows.TextAlignment textAlignment)
		{
			Utility.SetAlignment((System.Windows.FrameworkElement)textBox, halign, valign);
			Utility.SetAlignment(textBox, textAlignment);
		}

		internal static void SetPositionAndSize(System.Windows.FrameworkElement element, Rectangle rect)
		{
			Utility.SetPositionAndSize(element, rect.Left, rect.Top, rect.Width, rect.Height);
		}

		/// <summary>
		/// Negative sizes are clamped to zero, which WPF requires for Width and Height.
		/// Canvas.GetLeft, GetTop, Width and Height all read NaN when unset, and NaN never equals
		/// anything, so the first call on a fresh element always writes and returns true. The
		/// return value reports whether a write happened; SetScrollBar uses it to decide whether to
		/// re-arrange.
		/// </summary>
		internal static bool SetPositionAndSize(System.Windows.FrameworkElement element, double x, double y, double width, double height)
		{
			width = Math.Max(0, width);
			height = Math.Max(0, height);
			double oldX = System.Windows.Controls.Canvas.GetLeft(element);
			double oldY = System.Windows.Controls.Canvas.GetTop(element);
			double oldWidth = element.Width;
			double oldHeight = element.Height;
			if (x != oldX || y != oldY || width != oldWidth || height != oldHeight)
			{
				System.Windows.Controls.Canvas.SetLeft(element, x);
				System.Windows.Controls.Canvas.SetTop(element, y);
				element.Width = width;
				element.Height = height;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Rectangle.Empty gives position 0,0 and size 0 by 0, so the element shrinks to nothing at
		/// the canvas origin.
		/// </summary>
		internal static void ResetPositionAndSize(System.Windows.FrameworkElement element)
		{
			Utility.SetPositionAndSize(element, Rectangle.Empty);
		}

		internal static void SetPosition(System.Windows.FrameworkElement element, double x, double y)
		{
			double oldX = System.Windows.Controls.Canvas.GetLeft(element);
			double oldY = System.Windows.Controls.Canvas.GetTop(element);
			if (x != oldX || y != oldY)
			{
				System.Windows.Controls.Canvas.SetLeft(element, x);
				System.Windows.Controls.Canvas.SetTop(element, y);
			}
		}

		/// <summary>
		/// Adds the offset to the current Canvas position, so the element should already have Left
		/// and Top set. An unset position reads NaN, and the sum stays NaN.
		/// </summary>
		internal static void OffsetPosition(System.Windows.FrameworkElement element, double x, double y)
		{
			double oldX = System.Windows.Controls.Canvas.GetLeft(element);
			double oldY = System.Windows.Controls.Canvas.GetTop(element);
			Utility.SetPosition(element, oldX + x, oldY + y);
		}

		internal static void ClearClip(System.Windows.UIElement uiElement)
		{
			// Null is written only when a clip exists.
			if (uiElement.Clip != null)
				uiElement.Clip = null;
		}

		internal static void SetClip(System.Windows.UIElement uiElement, double width, double height)
		{
			Utility.SetClip(uiElement, 0, 0, width, height);
		}

		internal static void SetClip(System.Windows.UIElement uiElement, double x, double y, double width, double height)
		{
			Utility.SetClip(uiElement, Utility.ToWpfRect(x, y, width, height));
		}

		internal static void SetClip(System.Windows.UIElement uiElement, Rectangle rect)
		{
			Utility.SetClip(uiElement, Utility.ToWpfRect(rect));
		}

		internal static void SetClip(System.Windows.UIElement uiElement, RectangleF rect)
		{
			Utility.SetClip(uiElement, Utility.ToWpfRect(rect));
		}

		/// <summary>
		/// Reuses an existing RectangleGeometry clip and changes only its Rect when it differs. A
		/// missing clip, or one of another geometry type, is replaced by a new RectangleGeometry.
		/// </summary>
		internal static void SetClip(System.Windows.UIElement uiElement, System.Windows.Rect rect)
		{
			System.Windows.Media.RectangleGeometry wpfRectGeometry = uiElement.Clip as System.Windows.Media.RectangleGeometry;
			if (wpfRectGeometry == null)
				uiElement.Clip = wpfRectGeometry = new System.Windows.Media.RectangleGeometry();
			if (wpfRectGeometry.Rect != rect)
			{
				wpfRectGeometry.Rect = rect;
			}
		}

		internal static void FormattedTextToRichTextBox(IFormattedText formattedText, System.Windows.Controls.RichTextBox richTextBox, int dpi)
		{
			Utility.FormattedTextToRichTextBox(formattedText.GetIterator(), richTextBox, dpi);
		}

		/// <summary>
		/// Walks the document's top-level blocks in order and handles only Paragraphs; lists,
		/// tables and other blocks are skipped. Before each paragraph, MoveToNextLine is called on
		/// the cursor only when the iterator already holds lines, and then the paragraph's runs are
		/// copied into the current line.
		/// </summary>
		internal static void FormattedTextToRichTextBox(FormattedTextImpl.Iterator iter, System.Windows.Controls.RichTextBox richTextBox, int dpi)
		{
			System.Windows.Documents.BlockCollection blocks = richTextBox.Document.Blocks;
			iter.MoveToFirstLine();
			foreach (System.Windows.Documents.Block block in blocks)
			{
				System.Windows.Documents.Paragraph wpfPara = block as System.Windows.Documents.Paragraph;
				if (wpfPara != null)
				{
					if (iter.LineCount > 0)
						iter.Cursor.MoveToNextLine();
					Utility.FormattedTextToWpfInlines(iter, wpfPara.Inlines, dpi);
				}
			}
			if (iter.LineCount == 0)
				iter.Char = 1;	// Always need at least one char set...
		}

		/// <summary>
		/// Only Run inlines are read; line breaks, spans and other inline kinds are skipped. Each
		/// run is passed in document order to FormattedTextToWpfRun with iter.Current.
		/// </summary>
		internal static void FormattedTextToWpfInlines(FormattedTextImpl.Iterator iter, System.Windows.Documents.InlineCollection inlines, int dpi)
		{
			foreach (System.Windows.Documents.Inline inline in inlines)
			{
				System.Windows.Documents.Run run = inline as System.Windows.Documents.Run;
				if (run != null)
					Utility.FormattedTextToWpfRun(iter.Current, run, dpi);
			}
		}

		/// <summary>
		/// Reads the family via Source, converts size with ToGdiFontSize, and folds style, weight
		/// and decorations into CellFontFlags. A foreground that is not a solid brush becomes
		/// Colors.Empty.
		/// </summary>
		internal static void FormattedTextToWpfRun(FormattedTextImpl formattedText, System.Windows.Documents.Run run, int dpi)
		{
			formattedText.CharFontFamily = Utility.GetFamilyName(run.FontFamily);
			formattedText.CharSize = Utility.ToGdiFontSize(run.FontSize, dpi);
			formattedText.CharCellFontFlags = Utility.ToSGCellFontFromWpf(run.FontStyle, run.FontWeight, run.TextDecorations);
			formattedText.CharString = run.Text;
			formattedText.CharColor = Utility.ToSGColor(run.Foreground);
		}

		/// <summary>
		/// Same mapping as the Run overload, but for a whole TextBox, which carries a single set of
		/// font properties for all its text.
		/// </summary>
		internal static void FormattedTextToTextBox(FormattedTextImpl formattedText, System.Windows.Controls.TextBox textBox, int dpi)
		{
			System.Windows.TextDecorationCollection textDecorations = textBox.TextDecorations;
			formattedText.CharFontFamily = Utility.GetFamilyName(textBox.FontFamily);
			formattedText.CharSize = Utility.ToGdiFontSize(textBox.FontSize, dpi);
			formattedText.CharCellFontFlags = Utility.ToSGCellFontFromWpf(textBox.FontStyle, textBox.FontWeight, textDecorations);
			formattedText.CharString = textBox.Text;
			formattedText.CharColor = Utility.ToSGColor(textBox.Foreground);
		}

		/// <summary>
		/// Exactly one output is non-null. A cell font that uses rich fonts yields a RichFont;
		/// otherwise it must be a WpfCellFont, because the cast is unchecked.
		/// </summary>
		internal static void GetFonts(ICellFont cellFont, CellFormat cellFormat, out WpfFont wpfFont, out RichFont richFont)
		{
			if (cellFont.UsesRichFont)
			{
				wpfFont = null;
				richFont = cellFont.GetRichFont(cellFormat);
				return;
			}
			wpfFont = ((WpfCellFont)cellFont).GetWpfFont(cellFormat);
			richFont = null;
		}

		/// <summary>
		/// Same split as the CellFormat overload, resolving fonts from formatted text instead of a
		/// cell format.
		/// </summary>
		internal static void GetFonts(ICellFont cellFont, FormattedTextImpl formattedText, out WpfFont wpfFont, out RichFont richFont)
		{
			if (cellFont.UsesRichFont)
			{
				wpfFont = null;
				richFont = cellFont.GetRichFont(formattedText);
				return;
			}
			wpfFont = ((WpfCellFont)cellFont).GetWpfFont(formattedText);
			richFont = null;
		}

		internal static void ApplyFont(ICellFont cellFont, FormattedTextImpl formattedText, System.Windows.Documents.Run run, FontUpdateOptions options)
		{
			WpfFont wpfFont;
			RichFont richFont;
			Utility.GetFonts(cellFont, formattedText, out wpfFont, out richFont);
			Utility.ApplyFont(wpfFont, richFont, run, options);
		}

		/// <summary>
		/// A RichFont takes precedence when present; otherwise the WpfFont is used, and it must
		/// then be non-null.
		/// </summary>
		internal static void ApplyFont(WpfFont wpfFont, RichFont richFont, System.Windows.Documents.Run run, FontUpdateOptions options)
		{
			if (richFont != null)
			{
				Utility.ApplyFont(richFont, run, options);
				return;
			}
			Utility.ApplyFont(wpfFont, run, options);
		}

		/// <summary>
		/// Family, size, style and weight go through the shared run overload, which honors
		/// ForceUpdate. Decorations are compared with the collection-aware Equals and are written
		/// only when that check fails, even when ForceUpdate is set.
		/// </summary>
		internal static void ApplyFont(WpfFont wpfFont, System.Windows.Documents.Run run, FontUpdateOptions options)
		{
			Utility.ApplyFont(wpfFont.FontFamily, wpfFont.FontSize, wpfFont.FontStyle, wpfFont.FontWeight, run, options);
			System.Windows.TextDecorationCollection textDecorations = wpfFont.TextDecorations;
			if (!Utility.Equals(run.TextDecorations, textDecorations))
				run.TextDecorations = textDecorations;
		}

		internal static void ApplyFont(RichFont richFont, System.Windows.Documents.Run run, FontUpdateOptions options)
		{
			// Requires a RichFontImpl, since the as-cast is not checked. Decorations are handled
			// the same way as in the WpfFont overload.
			RichFontImpl richFontImpl = richFont as RichFontImpl;
			Utility.ApplyFont(richFontImpl.FontFamily, richFontImpl.FontSize, richFontImpl.FontStyle, richFontImpl.FontWeight, run, options);
			System.Windows.TextDecorationCollection textDecorations = richFontImpl.TextDecorations;
			if (!Utility.Equals(run.TextDecorations, textDecorations))
				run.TextDecorations = textDecorations;
		}

		/// <summary>
		/// A null options object means no forcing. With ForceUpdate set, every property is
		/// reassigned even when already equal; otherwise each is written only on a difference.
		/// </summary>
		internal static void ApplyFont(System.Windows.Media.FontFamily fontFamily, double fontSize, System.Windows.FontStyle fontStyle, System.Windows.FontWeight fontWeight, System.Windows.Documents.Run run, FontUpdateOptions options)
		{
			bool force = options != null && options.ForceUpdate;
			if (force || !run.FontFamily.Equals(fontFamily))
				run.FontFamily = fontFamily;
			if (force || run.FontSize != fontSize)
				run.FontSize = fontSize;
			if (force || run.FontStyle != fontStyle)
				run.FontStyle = fontStyle;
			if (force || run.FontWeight != fontWeight)
				run.FontWeight = fontWeight;
		}

		internal static void ApplyFont(ICellFont cellFont, FormattedTextImpl formattedText, System.Windows.Controls.TextBlock textBlock)
		{
			WpfFont wpfFont;
			RichFont richFont;
			Utility.GetFonts(cellFont, formattedText, out wpfFont, out richFont);
			Utility.ApplyFont(wpfFont, richFont, textBlock);
		}

		internal static void ApplyFont(WpfFont wpfFont, RichFont richFont, System.Windows.Controls.TextBlock textBlock)
		{
			if (richFont != null)
			{
				Utility.ApplyFont(richFont, textBlock);
				return;
			}
			Utility.ApplyFont(wpfFont, textBlock);
		}

		internal static void ApplyFont(WpfFont wpfFont, System.Windows.Controls.TextBlock textBlock)
		{
			Utility.ApplyFont(wpfFont.FontFamily, wpfFont.FontSize, wpfFont.FontStyle, wpfFont.FontWeight, textBlock);
			System.Windows.TextDecorationCollection textDecorations = wpfFont.TextDecorations;
			if (!Utility.Equals(textBlock.TextDecorations, textDecorations))
				textBlock.TextDecorations = textDecorations;
		}

		internal static void ApplyFont(RichFont richFont, System.Windows.Controls.TextBlock textBlock)
		{
			RichFontImpl richFontImpl = richFont as RichFontImpl;
			Utility.ApplyFont(richFontImpl.FontFamily, richFontImpl.FontSize, richFontImpl.FontStyle, richFontImpl.FontWeight, textBlock);
			System.Windows.TextDecorationCollection textDecorations = richFontImpl.TextDecorations;
			if (!Utility.Equals(textBlock.TextDecorations, textDecorations))
				textBlock.TextDecorations = textDecorations;
		}

		/// <summary>
		/// Each font property is written only when it differs, and there is no force option for
		/// TextBlocks. Kerning is then switched off whenever the attached Typography.Kerning value
		/// is not already false, including when it is unset or not a bool.
		/// </summary>
		internal static void ApplyFont(System.Windows.Media.FontFamily fontFamily, double fontSize, System.Windows.FontStyle fontStyle, System.Windows.FontWeight fontWeight, System.Windows.Controls.TextBlock textBlock)
		{
			if (!textBlock.FontFamily.Equals(fontFamily))
				textBlock.FontFamily = fontFamily;
			if (textBlock.FontSize != fontSize)
				textBlock.FontSize = fontSize;
			if (textBlock.FontStyle != fontStyle)
				textBlock.FontStyle = fontStyle;
			if (textBlock.FontWeight != fontWeight)
				textBlock.FontWeight = fontWeight;
			object kerning = textBlock.GetValue(System.Windows.Documents.Typography.KerningProperty);
			if (!(kerning is bool) || (bool)kerning)
				textBlock.SetValue(System.Windows.Documents.Typography.KerningProperty, false);
		}

		/// <summary>
		/// A TextBox is a Control, so the font goes through the Control overload and honors its
		/// skip flags. Control has no TextDecorations, so decorations are applied separately here,
		/// from whichever font was chosen, and the skip flags do not affect them.
		/// </summary>
		internal static void ApplyFont(ICellFont cellFont, FormattedTextImpl formattedText, System.Windows.Controls.TextBox textBox, FontUpdateOptions options)
		{
			WpfFont wpfFont;
			RichFont richFont;
			Utility.GetFonts(cellFont, formattedText, out wpfFont, out richFont);
			Utility.ApplyFont(wpfFont, richFont, textBox, options);
			if (richFont != null)
			{
				System.Windows.TextDecorationCollection richTextDecorations = (richFont as RichFontImpl).TextDecorations;
				if (!Utility.Equals(textBox.TextDecorations, richTextDecorations))
					textBox.TextDecorations = richTextDecorations;
				return;
			}
			System.Windows.TextDecorationCollection textDecorations = wpfFont.TextDecorations;
			if (!Utility.Equals(textBox.TextDecorations, textDecorations))
				textBox.TextDecorations = textDecorations;
		}

		internal static void ApplyFont(ICellFont cellFont, FormattedTextImpl formattedText, System.Windows.Controls.Control control, FontUpdateOptions options)
		{
			WpfFont wpfFont;
			RichFont richFont;
			Utility.GetFonts(cellFont, formattedText, out wpfFont, out richFont);
			Utility.ApplyFont(wpfFont, richFont, control, options);
		}

		internal static void ApplyFont(WpfFont wpfFont, RichFont richFont, System.Windows.Controls.Control control, FontUpdateOptions options)
		{
			if (richFont != null)
			{
				RichFontImpl richFontImpl = richFont as RichFontImpl;
				Utility.ApplyFont(richFontImpl.FontFamily, richFontImpl.FontSize, richFontImpl.FontStyle, richFontImpl.FontWeight, control, options);
				return;
			}
			Utility.ApplyFont(wpfFont.FontFamily, wpfFont.FontSize, wpfFont.FontStyle, wpfFont.FontWeight, control, options);
		}

		/// <summary>
		/// Null options means nothing is skipped and nothing is forced. A skip flag wins over
		/// ForceUpdate: a skipped property is never touched, even when forcing.
		/// </summary>
		internal static void ApplyFont(System.Windows.Media.FontFamily fontFamily, double fontSize, System.Windows.FontStyle fontStyle, System.Windows.FontWeight fontWeight, System.Windows.Controls.Control control, FontUpdateOptions options)
		{
			bool skipFontFamily, skipFontSize, skipFontStyle, skipFontWeight, force;
			if (options != null)
			{
				skipFontFamily = options.SkipFontFamily;
				skipFontSize = options.SkipFontSize;
				skipFontStyle = options.SkipFontStyle;
				skipFontWeight = options.SkipFontWeight;
				force = options.ForceUpdate;
			}
			else
			{
				skipFontFamily = false;
				skipFontSize = false;
				skipFontStyle = false;
				skipFontWeight = false;
				force = false;
			}
			if (!skipFontFamily)
			{
				if (force || !control.FontFamily.Equals(fontFamily))
					control.FontFamily = fontFamily;
			}
			if (!skipFontSize)
			{
				if (force || control.FontSize != fontSize)
					control.FontSize = fontSize;
			}
			if (!skipFontStyle)
			{
				if (force || control.FontStyle != fontStyle)
					control.FontStyle = fontStyle;
			}
			if (!skipFontWeight)
			{
				if (force || control.FontWeight != fontWeight)
					control.FontWeight = fontWeight;
			}
		}

		/// <summary>
		/// The font is always applied, but a null text leaves the existing Text unchanged. When
		/// formatText is set, the text goes through cellFont.FormatText with false as its last
		/// argument before being assigned.
		/// </summary>
		internal static void SetText(ICellFont cellFont, WpfFont wpfFont, string text, bool formatText, System.Windows.Controls.TextBlock textBlock)
		{
			Utility.ApplyFont(wpfFont, textBlock);
			if (text != null)
			{
				if (formatText)
					text = cellFont.FormatText(text, text.Length, false);
				textBlock.Text = text;
			}
		}

		/// <summary>
		/// Applies the formatted-text font and the foreground first, then the text under the same
		/// null and formatting rules as the WpfFont overload.
		/// </summary>
		internal static void SetText(ICellFont cellFont, FormattedTextImpl formattedText, Brush foreground, string text, bool formatText, System.Windows.Controls.TextBlock textBlock)
		{
			Utility.ApplyFont(cellFont, formattedText, textBlock);
			Utility.SetForeground(textBlock, foreground);
			if (text != null)
			{
				if (formatText)
					text = cellFont.FormatText(text, text.Length, false);
				textBlock.Text = text;
			}
		}

		/// <summary>
		/// The block-level font, and the foreground when no font list is given, come from the last
		/// line. SetInlines then rebuilds one run per line, so each run overrides the block values
		/// with its own line's formatting.
		/// </summary>
		internal static void SetText(ICellFont cellFont, FormattedTextImpl.Iterator iter, WpfFont.List wpfFonts, Brush.List foregrounds, bool formatText, System.Windows.Controls.TextBlock textBlock)
		{
			int last = iter.LineCount - 1;
			if (wpfFonts != null)
				Utility.SetText(cellFont, wpfFonts.GetFont(last), null, formatText, textBlock);
			else
				Utility.SetText(cellFont, iter.GetLine(last), foregrounds.GetBrush(last), null, formatText, textBlock);
			Utility.SetInlines(cellFont, iter, wpfFonts, foregrounds, formatText, textBlock.Inlines, null);
		}

		internal static void SetText(ICellFont cellFont, FormattedTextImpl formattedText, Brush foreground, string text, bool formatText, System.Windows.Controls.TextBox textBox, FontUpdateOptions options)
		{
			Utility.ApplyFont(cellFont, formattedText, textBox, options);
			Utility.SetForeground(textBox, foreground);
			if (text != null)
			{
				if (formatText)
					text = cellFont.FormatText(text, text.Length, false);
				textBox.Text = text;
			}
		}

		/// <summary>
		/// A TextBox shows one formatting, so only the first line's font and the first foreground
		/// are used, together with the iterator's full Text.
		/// </summary>
		internal static void SetText(ICellFont cellFont, FormattedTextImpl.Iterator iter, Brush.List foregrounds, bool formatText, System.Windows.Controls.TextBox textBox, FontUpdateOptions options)
		{
			Utility.SetText(cellFont, iter.First, foregrounds.First, iter.Text, formatText, textBox, options);
		}

		/// <summary>
		/// Discards the whole document and builds a single new paragraph. The paragraph is filled
		/// before it is added, and fonts come from the cell font per line because no WpfFont list
		/// is passed.
		/// </summary>
		internal static void SetText(ICellFont cellFont, FormattedTextImpl.Iterator iter, Brush.List foregrounds, bool formatText, System.Windows.Controls.RichTextBox richTextBox, FontUpdateOptions options)
		{
			System.Windows.Documents.BlockCollection blocks = richTextBox.Document.Blocks;
			blocks.Clear();
			System.Windows.Documents.Paragraph paragraph = new System.Windows.Documents.Paragraph();
			Utility.SetInlines(cellFont, iter, null, foregrounds, formatText, paragraph.Inlines, options);
			blocks.Add(paragraph);
		}

		/// <summary>
		/// Clears the collection and adds one Run per line; each run is added before its font is
		/// set. With a WpfFont list, fonts come from that list and foregrounds are not set.
		/// Otherwise each line's own font and brush are applied. FormatText receives true for every
		/// line except the last, so three lines give true, true, false.
		/// </summary>
		internal static void SetInlines(ICellFont cellFont, FormattedTextImpl.Iterator iter, WpfFont.List wpfFonts, Brush.List foregrounds, bool formatText, System.Windows.Documents.InlineCollection inlines, FontUpdateOptions options)
		{
			int count = iter.LineCount;
			int last = count - 1;
			inlines.Clear();
			for (int i = 0; i < count; i++)
			{
				System.Windows.Documents.Run run = new System.Windows.Documents.Run();
				FormattedTextImpl line = iter.GetLine(i);
				inlines.Add(run);
				if (wpfFonts != null)
					Utility.ApplyFont(wpfFonts.GetFont(i), run, options);
				else
				{
					Utility.ApplyFont(cellFont, line, run, options);
					Utility.SetForeground(run, foregrounds.GetBrush(i));
				}
				string text = line.Text;
				if (formatText)
					text = cellFont.FormatText(text, text.Length, i != last);
				run.Text = text;
			}
		}

		/// <summary>
		/// A null brush leaves the current background alone. WpfBrush.Matches decides whether the
		/// existing brush already matches, and only a mismatch writes a new one.
		/// </summary>
		internal static void SetBackground(System.Windows.Controls.Border border, Brush background)
		{
			if (background != null)
			{
				WpfBrush wpfBrush = Utility.AsWpfBrush(background);
				if (!wpfBrush.Matches(border.Background))
					border.Background = wpfBrush.Brush;
			}
		}

		/// <summary>
		/// A null brush leaves the run's foreground unchanged; otherwise Matches guards the write,
		/// as for backgrounds.
		/// </summary>
		internal static void SetForeground(System.Windows.Documents.Run run, Brush foreground)
		{
			if (foreground != null)
			{
				WpfBrush wpfBrush = Utility.AsWpfBrush(foreground);
				if (!wpfBrush.Matches(run.Foreground))
					run.Foreground = wpfBrush.Brush;
			}
		}

		internal static void SetForeground(System.Windows.Controls.TextBlock textBlock, Brush foreground)
		{
			if (foreground != null)
			{
				WpfBrush wpfBrush = Utility.AsWpfBrush(foreground);
				if (!wpfBrush.Matches(textBlock.Foreground))
					textBlock.Foreground = wpfBrush.Brush;
			}
		}

		internal static void SetForeground(System.Windows.Controls.Control control, Brush foreground)
		{
			if (foreground != null)
			{
				WpfBrush wpfBrush = Utility.AsWpfBrush(foreground);
				if (!wpfBrush.Matches(control.Foreground))
					control.Foreground = wpfBrush.Brush;
			}
		}

		/// <summary>
		/// The padding is converted to a Thickness first, and the margin is written only when the
		/// result differs.
		/// </summary>
		internal static void SetMargin(System.Windows.FrameworkElement element, Padding margin)
		{
			System.Windows.Thickness thickness = Utility.ToWpfThickness(margin);
			if (element.Margin != thickness)
				element.Margin = thickness;
		}

		internal static void SetPadding(System.Windows.Controls.TextBlock textBlock, Padding padding)
		{
			System.Windows.Thickness thickness = Utility.ToWpfThickness(padding);
			if (textBlock.Padding != thickness)
				textBlock.Padding = thickness;
		}

		internal static void SetPadding(System.Windows.Controls.Control control, Padding padding)
		{
			System.Windows.Thickness thickness = Utility.ToWpfThickness(padding);
			if (control.Padding != thickness)
				control.Padding = thickness;
		}

		internal static void SetRenderTransform(System.Windows.UIElement uiElement, System.Windows.Media.Transform transform)
		{
			uiElement.RenderTransform = transform;
		}

		/// <summary>
		/// Compares by reference with the shared Transform.Identity, so a different identity-valued
		/// transform instance is still replaced.
		/// </summary>
		internal static void ClearRenderTransform(System.Windows.UIElement uiElement)
		{
			if (uiElement.RenderTransform != System.Windows.Media.Transform.Identity)
				uiElement.RenderTransform = System.Windows.Media.Transform.Identity;
		}

		/// <summary>
		/// Value is written last so it is coerced against the new Minimum and Maximum rather than
		/// the old ones.
		/// </summary>
		internal static void SetRange(System.Windows.Controls.Primitives.RangeBase rangeBase, double minimum, double maximum, double smallChange, double largeChange, double value)
		{
			if (rangeBase.Minimum != minimum)
				rangeBase.Minimum = minimum;
			if (rangeBase.Maximum != maximum)
				rangeBase.Maximum = maximum;
			if (rangeBase.SmallChange != smallChange)
				rangeBase.SmallChange = smallChange;
			if (rangeBase.LargeChange != largeChange)
				rangeBase.LargeChange = largeChange;
			if (rangeBase.Value != value)
				rangeBase.Value = value;
		}

		/// <summary>
		/// Visibility and position change only when updateLayout is set. The range is refreshed on
		/// every call while the bar is visible. Arrange runs only when SetPositionAndSize reports a
		/// change, and it uses a rect at the origin with the new size. A hidden bar keeps its old
		/// range.
		/// </summary>
		internal static void SetScrollBar(System.Windows.Controls.Primitives.ScrollBar scrollBar, ScrollBarInfo info, bool updateLayout)
		{
			if (updateLayout)
				Utility.SetVisibility(scrollBar, info.Visible);
			if (info.Visible)
			{
				if (updateLayout)
				{
					double x = info.Left;
					double y = info.Top;
					double width = info.Width;
					double height = info.Height;
					if (Utility.SetPositionAndSize(scrollBar, x, y, width, height))
						scrollBar.Arrange(new System.Windows.Rect(0, 0, width, height));
				}
				double maximum = info.Maximum + 0.001;
				Utility.SetRange(scrollBar, info.Minimum, maximum, info.SmallChange, info.LargeChange, info.Value, info.ViewportSize);
			}
		}

		/// <summary>
		/// Applies the RangeBase values first, then ViewportSize, which only ScrollBar has, writing
		/// it only when it differs.
		/// </summary>
		internal static void SetRange(System.Windows.Controls.Primitives.ScrollBar scrollBar, double minimum, double maximum, double smallChange, double largeChange, double value, double viewportSize)
		{
			Utility.SetRange((System.Windows.Controls.Primitives.RangeBase)scrollBar, minimum, maximum, smallChange, largeChange, value);
			if (scrollBar.ViewportSize != viewportSize)
				scrollBar.ViewportSize = viewportSize;
		}

		/// <summary>
		/// NaN is WPF's automatic size, so this hands width and height back to layout.
		/// </summary>
		internal static void ClearSize(System.Windows.FrameworkElement element)
		{
			if (!double.IsNaN(element.Width))
				element.Width = double.NaN;
			if (!double.IsNaN(element.Height))
				element.Height = double.NaN;
		}

		/// <summary>
		/// Unlike SetWidth, no clamping happens here, so the caller must pass non-negative values.
		/// </summary>
		internal static void SetSize(System.Windows.FrameworkElement element, double width, double height)
		{
			if (element.Width != width)
				element.Width = width;
			if (element.Height != height)
				element.Height = height;
		}

		internal static void SetAlignment(System.Windows.Controls.TextBlock textBlock, System.Windows.TextAlignment textAlignment)
		{
			if (textBlock.TextAlignment != textAlignment)
				textBlock.TextAlignment = textAlignment;
		}

		internal static void SetAlignment(System.Windows.Controls.TextBox textBox, System.Windows.TextAlignment textAlignment)
		{
			if (textBox.TextAlignment != textAlignment)
				textBox.TextAlignment = textAlignment;
		}

		internal static void SetAlignment(System.Windows.Controls.RichTextBox richTextBox, System.Windows.TextAlignment textAlignment)
		{
			if (richTextBox.Document.TextAlignment != textAlignment)
				richTextBox.Document.TextAlignment = textAlignment;
		}

		/// <summary>
		/// Applies all five font attributes to the same character range, from start for count
		/// characters, leaving the rest of the formatted text as it was.
		/// </summary>
		internal static void SetWpfFormattedTextFont(System.Windows.Media.FormattedText wpfFormattedText, WpfFont wpfFont, int start, int count)
		{
			wpfFormattedText.SetFontFamily(wpfFont.FontFamily, start, count);
			wpfFormattedText.SetFontSize(wpfFont.FontSize, start, count);
			wpfFormattedText.SetFontStyle(wpfFont.FontStyle, start, count);
			wpfFormattedText.SetFontWeight(wpfFont.FontWeight, start, count);
			wpfFormattedText.SetTextDecorations(wpfFont.TextDecorations, start, count);
		}

		/// <summary>
		/// A null brush leaves the range's existing foreground unchanged.
		/// </summary>
		internal static void SetWpfFormattedTextForeground(System.Windows.Media.FormattedText wpfFormattedText, System.Windows.Media.Brush wpfBrush, int start, int count)
		{
			if (wpfBrush != null)
				wpfFormattedText.SetForegroundBrush(wpfBrush, start, count);
		}

		internal static void SizeFormattedText(System.Windows.Media.FormattedText wpfFormattedText, double maxTextWidth, double maxTextHeight)
		{
			// WPF rejects a negative MaxTextWidth, so the width is clamped to zero.
			maxTextWidth = Math.Max(0, maxTextWidth);
			if (maxTextHeight < double.MaxValue) maxTextHeight = double.MaxValue;
			// Both limits are assigned together, and only when either differs.
			if (maxTextWidth != wpfFormattedText.MaxTextWidth || maxTextHeight != wpfFormattedText.MaxTextHeight)
			{
				wpfFormattedText.MaxTextWidth = maxTextWidth;
				wpfFormattedText.MaxTextHeight = maxTextHeight;
			}
		}

		internal static void FormattedTextHAlignToWpf(System.Windows.Media.FormattedText wpfFormattedText, System.Windows.TextAlignment wpfTextAlignment)
		{
			if (wpfFormattedText.TextAlignment != wpfTextAlignment)
				wpfFormattedText.TextAlignment = wpfTextAlignment;
		}

		/// <summary>
		/// True maps to WordEllipsis, which trims at word boundaries and appends an ellipsis; false
		/// disables trimming.
		/// </summary>
		internal static void FormattedTextAutotrimToWpf(System.Windows.Media.FormattedText wpfFormattedText, bool autoTrim)
		{
			System.Windows.TextTrimming newWpfAutoTrim = autoTrim ? System.Windows.TextTrimming.WordEllipsis : System.Windows.TextTrimming.None;
			FormattedTextAutotrimToWpf(wpfFormattedText, newWpfAutoTrim);
		}

		internal static void FormattedTextAutotrimToWpf(System.Windows.Media.FormattedText wpfFormattedText, System.Windows.TextTrimming wpfAutoTrim)
		{
			if (wpfFormattedText.Trimming != wpfAutoTrim)
				wpfFormattedText.Trimming = wpfAutoTrim;
		}

		internal static void FormattedTextAutotrimToWpf(System.Windows.Controls.TextBlock wpfTextBlock, bool autoTrim)
		{
			System.Windows.TextTrimming newWpfAutoTrim = autoTrim ? System.Windows.TextTrimming.WordEllipsis : System.Windows.TextTrimming.None;
			FormattedTextAutotrimToWpf(wpfTextBlock, newWpfAutoTrim);
		}

		internal static void FormattedTextAutotrimToWpf(System.Windows.Controls.TextBlock wpfTextBlock, System.Windows.TextTrimming wpfAutoTrim)
		{
			if (wpfTextBlock.TextTrimming != wpfAutoTrim)
				wpfTextBlock.TextTrimming = wpfAutoTrim;
		}

		internal static void FormattedTextWordWrapToWpf(System.Windows.Controls.TextBlock wpfTextBlock, bool wordWrap)
		{
			System.Windows.TextWrapping newWpfWordWrap = Utility.ToWpfTextWrapping(wordWrap);
			Utility.FormattedTextWordWrapToWpf(wpfTextBlock, newWpfWordWrap);
		}

		internal static void FormattedTextWordWrapToWpf(System.Windows.Controls.TextBlock wpfTextBlock, System.Windows.TextWrapping wpfWordWrap)
		{
			if (wpfTextBlock.TextWrapping != wpfWordWrap)
				wpfTextBlock.TextWrapping = wpfWordWrap;
		}

		internal static void FormattedTextWordWrapToWpf(System.Windows.Controls.TextBox wpfTextBox, bool wordWrap)
		{
			System.Windows.TextWrapping newWpfWordWrap = Utility.ToWpfTextWrapping(wordWrap);
			Utility.FormattedTextWordWrapToWpf(wpfTextBox, newWpfWordWrap);
		}

		internal static void FormattedTextWordWrapToWpf(System.Windows.Controls.TextBox wpfTextBox, System.Windows.TextWrapping wpfWordWrap)
		{
			if (wpfTextBox.TextWrapping != wpfWordWrap)
				wpfTextBox.TextWrapping = wpfWordWrap;
		}

		internal static void FormattedTextWordWrapToWpf(System.Windows.Controls.RichTextBox wpfRichTextBox, bool wordWrap)
		{
			System.Windows.TextWrapping newWpfWordWrap = Utility.ToWpfTextWrapping(wordWrap);
			Utility.FormattedTextWordWrapToWpf(wpfRichTextBox, newWpfWordWrap);
		}

		internal static void FormattedTextWordWrapToWpf(System.Windows.Controls.RichTextBox wpfRichTextBox, System.Windows.TextWrapping wpfWordWrap)
		{
		}

		/// <summary>
		/// False maps to Collapsed, not Hidden, so a hidden element takes no layout space.
		/// </summary>
		internal static void SetVisibility(System.Windows.UIElement uiElement, bool visible)
		{
			Utility.SetVisibility(uiElement, visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
		}

		internal static void SetVisibility(System.Windows.UIElement uiElement, System.Windows.Visibility visibility)
		{
			if (uiElement.Visibility != visibility)
				uiElement.Visibility = visibility;
		}

		/// <summary>
		/// The width is clamped to zero, because WPF rejects a negative Width, and written only
		/// when it differs.
		/// </summary>
		internal static void SetWidth(System.Windows.FrameworkElement element, double width)
		{
			width = Math.Max(0, width);
			if (element.Width != width)
				element.Width = width;
		}

		/// <summary>
		/// Packs the channels as 0xAARRGGBB in a signed int. Any alpha of 128 or more sets the sign
		/// bit, so opaque colors give negative values; opaque red is 0xFFFF0000.
		/// </summary>
		internal static int ToArgb(System.Windows.Media.Color c)
		{
			return (c.A << 24) | (c.R << 16) | (c.G << 8) | c.B;
		}

		/// <summary>
		/// Resolves the known color through the same switch as ToWpfColor, so system colors pack
		/// their current theme value and unlisted values pack Transparent.
		/// </summary>
		internal static int ToArgb(Color.KnownColor knownColor)
		{
			return Utility.ToArgb(Utility.ToWpfColor(knownColor));
		}

		internal static void SetFlipShadow(Geometry geometry, Rectangle rect, double shadowWidth, bool flipX, bool flipY)
		{
			Utility.SetFlipShadow(Utility.AsWpfPath(geometry), Utility.ToWpfRect(rect), shadowWidth, flipX, flipY);
		}

		/// <summary>
		/// The half-extents and centre are computed as value * 100 / 200; a 40 by 20 rect at
		/// (10,10) gives halves of 20 and 10 and a centre of (30,20). The Transformer is seeded
		/// with the half-extents, mirrored per flag, scaled by shadowWidth and translated to the
		/// centre. Its result replaces the path geometry's Transform, so the geometry must not be
		/// frozen.
		/// </summary>
		internal static void SetFlipShadow(System.Windows.Shapes.Path wpfPath, System.Windows.Rect rect, double shadowWidth, bool flipX, bool flipY)
		{
			double cxDiv2 = rect.Width * 100.0 / 200.0;
			double cyDiv2 = rect.Height * 100.0 / 200.0;
			double centerX = (rect.X + rect.Right) * 100.0 / 200.0;
			double centerY = (rect.Y + rect.Bottom) * 100.0 / 200.0;
			Transformer t = new Transformer();
			t.Identity(cxDiv2, cyDiv2);
			if (flipX)
				t.Multiply(new System.Windows.Media.Matrix(-1, 0, 0, 1, 0, 0));
			if (flipY)
				t.Multiply(new System.Windows.Media.Matrix(1, 0, 0, -1, 0, 0));
			t.Scale(shadowWidth);
			t.Translate(centerX, centerY);
			wpfPath.Data.Transform = t.ToTransform();
		}
	}
}
