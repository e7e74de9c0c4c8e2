/*
 * Provides WPF-specific graphics helpers that pass picture measurements and aspect-preserving
 * resizing through to WpfUtilsInternal.
 */
using System.Windows;
using System.Windows.Media;
using SpreadsheetGear.Shapes;

namespace SpreadsheetGear.Windows.Wpf.Drawing
{
	class WpfDrawingGraphicsInternal : GraphicsInternal
	{
		internal override void GetImageSizeRotationClip(IPictureFormat format, out double actualWidthInPoints, out double actualHeightInPoints, out double rotationInDegrees, out double clipPcnt)
		{
			// Format must be a PictureFormatImpl, or the cast throws. GetShape and GetImageData
			// are resolved at run time through dynamic. The shape's image data is passed to
			// SetImageData before the measurements are read.
			SetImageData(((dynamic)(SpreadsheetGear.Shapes.Advanced.ShapeImpl.PictureFormatImpl)format).GetShape().GetImageData());
			WpfUtilsInternal.GetImageSizeRotationClip(format, out actualWidthInPoints, out actualHeightInPoints, out rotationInDegrees, out clipPcnt);
		}

		internal override byte[] ResizePicturePreservingAspectRatio(byte[] bytes)
		{
			return WpfUtilsInternal.ResizePicturePreservingAspectRatio(bytes);
		}
	}
}
