/*
 * Wraps a WPF ImageSource as the ImageInternal the drawing layer works with. The static factories
 * build a bitmap from a picture format or a printing graphic and wrap it.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using SpreadsheetGear.Drawing;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Printing;

namespace SpreadsheetGear.Windows.Wpf.DataSources
{
	class InternalImageSource : ImageInternal
	{
		readonly ImageSource _source;

		internal InternalImageSource(ImageSource source)
		{
			this._source = source;
		}

		internal ImageSource Source { get { return _source; } }

		/// <summary>
		/// Nothing is released here. The wrapped image source is left as it is and stays reachable
		/// through Source.
		/// </summary>
		internal override void Dispose()
		{
		}

		/// <summary>
		/// Returns null, not an empty wrapper, when no bitmap can be created for the picture
		/// format, so callers must handle a null result.
		/// </summary>
		internal static ImageInternal GetInternalImageSource(SpreadsheetGear.Shapes.IPictureFormat format)
		{
			BitmapSource bmp = WpfUtilsInternal.CreateBitmapSource(format);
			return bmp == null ? null : new SpreadsheetGear.Windows.Wpf.DataSources.InternalImageSource(bmp);
		}

		/// <summary>
		/// Follows the same path as the picture-format overload but starts from a printing graphic,
		/// and it also returns null when no bitmap is produced.
		/// </summary>
		internal static ImageInternal GetInternalImageSource(SpreadsheetGear.Printing.IGraphic graphic)
		{
			BitmapSource bmp = WpfUtilsInternal.CreateBitmapSource(graphic);
			return bmp == null ? null : new SpreadsheetGear.Windows.Wpf.DataSources.InternalImageSource(bmp);
		}
	}
}
