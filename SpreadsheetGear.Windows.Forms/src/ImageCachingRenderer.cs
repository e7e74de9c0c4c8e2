/*
 * Renders a sheet through an off-screen buffer that has the same size as the workbook painter's
 * bitmap. BeginRender(true) creates the buffer and its Graphics, and DrawImage copies regions of
 * that bitmap into the buffer. EndRender frees both, renders the sheet and marks the render state
 * complete, so DrawImage relies on BeginRender having run with true.
 */
using RenderRequest = SpreadsheetGear.RenderRequest;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

internal partial class ImageCachingRenderer : CachingRendererBase {
	internal ImageCachingRenderer(RenderTarget A_0) : base(A_0) {
	}
	internal override void BeginRender(bool A_0) {
		if (A_0) {
			WorkbookPainter painter = GetWorkbookPainter();
			Bitmap bitmap = painter.GetBitmap();
			cachedImage = painter.CreateBuffer(bitmap.Width, bitmap.Height);
			cachedGraphics = Graphics.FromImage(cachedImage);
		}
	}
	internal override void DrawImage(PixelRectangle A_0, PixelRectangle A_1) {
		// Both rectangles move from painter coordinates into bitmap coordinates by subtracting the
		// painter's offsets; with offset X 100, a left of 130 becomes 30.
		A_1.SetLeft(A_1.GetLeft() - GetPainter().GetOffsetX());
		A_1.SetTop(A_1.GetTop() - GetPainter().GetOffsetY());
		A_0.SetLeft(A_0.GetLeft() - GetPainter().GetOffsetX());
		A_0.SetTop(A_0.GetTop() - GetPainter().GetOffsetY());

		Bitmap bitmap = GetWorkbookPainter().GetBitmap();
		// SourceCopy overwrites buffer pixels, alpha included, instead of blending them; the mode
		// is set back to SourceOver right after the copy.
		cachedGraphics.CompositingMode = CompositingMode.SourceCopy;
		cachedGraphics.DrawImage(bitmap, A_0.GetLeft(), A_0.GetTop(), GeometryHelper.ToRectangle(A_1), GraphicsUnit.Pixel);
		cachedGraphics.CompositingMode = CompositingMode.SourceOver;
	}
	internal override Task EndRender(UiJob A_0, RenderRequest A_1) {
		if (cachedGraphics != null) {
			cachedGraphics.Dispose();
			cachedGraphics = null;
		}
		if (cachedImage != null) {
			// The Graphics is disposed first because it draws onto this buffer; the buffer is
			// handed back to the painter rather than disposed here.
			GetWorkbookPainter().ReleaseBuffer(cachedImage);
			cachedImage = null;
		}

		GetWorkbookPainter().RenderSheet(A_0);

		if (NeedsRefresh()) {
			A_1.SetRepaintNeeded(true);
			PostCommand(CommandId.Invalidate);
		}
		GetRenderState().SetComplete(true);
		return CompletedTask.Instance;
	}
	internal override Task Save(UiJob A_0) {
		GetWorkbookPainter().RenderLayers(A_0);
		return CompletedTask.Instance;
	}
	[SpecialName]
	private WorkbookPainter GetWorkbookPainter() {
		return (WorkbookPainter)GetPainter();
	}
}
