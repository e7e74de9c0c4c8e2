/*
 * Paints a WorkbookView. The sheet layer is kept in an off-screen Bitmap that RenderBitmap redraws
 * only when base.Ⳡ() reports it as needed. RenderAsync first draws that bitmap onto the frame,
 * then draws the grid, cells, shapes, selection and overlay layers over it in that order. Each
 * layer clears its dirty flag even when nothing is drawn. CreateRenderState fills a PaintState
 * with the theme brushes. The painter owns the bitmap and disposes it on replacement,
 * ReleaseBuffers and OnDetach.
 */
using WorkbookView = SpreadsheetGear.WorkbookView;
using SpreadsheetGear.Advanced.Ink;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;
using SpreadsheetGear.Windows.Forms;

internal partial class WorkbookPainter : 澓
{
	private Bitmap bitmap;

	internal WorkbookPainter(廣 owner)
		: base(owner)
	{
	}

	internal Bitmap GetBitmap()
	{
		return bitmap;
	}

	internal void SetBitmap(Bitmap value)
	{
		// The painter owns the buffer, so the old one is disposed before the new one is stored.
		if (bitmap != null)
		{
			bitmap.Dispose();
		}
		bitmap = value;
	}

	internal WorkbookView GetWorkbookView()
	{
		return (WorkbookView)(object)base.__nbc0b6466571a030ee443aeda();
	}

	internal override 議 RenderFrame()
	{
		Graphics graphics = GetWorkbookView().CreateGraphics();
		// Passes ownsGraphics true, while RenderBitmap passes false because its using block
		// disposes the graphics.
		return CreateRenderState(graphics, false, true);
	}

	internal PaintState CreateRenderState(Graphics graphics, bool reset, bool ownsGraphics)
	{
		if (reset)
		{
			base.__nf948e5fa7573f70eb0bf311f();
		}
		WorkbookView workbookView = GetWorkbookView();
		ThemeBrushes theme = workbookView.Theme;
		PaintState state = new PaintState();
		詥 layout = base.__n9585c29cb665133719204cff();
		state.__nd3d5aef8d9089b9a45e08a37(graphics, layout, false, false, ownsGraphics);
		state.__nd3d5aef8d9089b9a45e08a37((コ)workbookView);
		state.__nbc0b6466571a030ee443aeda(theme.BackgroundBrush());
		state.__n8ef59e451053c3625cb5d1c4(theme.HighlightBrush());
		state.__n9139585261fde91a8abefa0e(theme.FaceBrush());
		state.__n3dbd8a0ced0f8fcadc81d608(theme.ShadowBrush());
		state.__nbc987b8a2ef6c371173c3c4c(theme.LightBorderBrush());
		state.__n31bf2dd0fe11c38dfb1669b9(theme.SelectionTextBrush());
		state.__nf948e5fa7573f70eb0bf311f(theme.SelectionFillBrush());
		state.__nc7445d8d9791d5c6b618d16d(theme.DimTextBrush());
		state.__nb1fc52e581a17bb45e0b942f(theme.HeaderBrush());
		state.__nc2d5df78c1455fd4954029ed(theme.HeaderSelectionBrush());
		// Unlike the others, this brush comes from the view rather than the theme.
		state.__na51d692a2a39900fb89d01f7(workbookView.SheetExtraBrush);
		state.__n3acd49dc108b274cd968b1cf(theme.ButtonBrush());
		state.__n21c46a61a5a1bff62d72788a(theme.HoverBrush());
		state.__nbc987b8a2ef6c371173c3c4c(theme.HoverTextBrush());
		state.__nd4fe012e34da90638e4e5613(theme.WindowSolidBrush());
		state.__nd3d5aef8d9089b9a45e08a37(theme.WindowTextBrush());
		state.__nd3d5aef8d9089b9a45e08a37(true);
		return state;
	}

	internal override void ReleaseBuffers()
	{
		base.ReleaseBuffers();
		DisposeBitmap();
	}

	internal override Task RenderAsync(UiJob job, 議 context)
	{
		PaintState state = (PaintState)context;
		base.__nf948e5fa7573f70eb0bf311f();
		㑹.__nd3d5aef8d9089b9a45e08a37(job, base.__nd4fe012e34da90638e4e5613(job));
		RenderBitmap(job, state);
		// Computed once and passed to every layer, so hidden layers skip drawing but still clear
		// their flags.
		bool visible = context.鉤(base.ず());
		if (visible)
		{
			Bitmap image = GetBitmap();
			Graphics graphics = state.__nc2d5df78c1455fd4954029ed();
			// SourceCopy makes bitmap pixels replace the frame's pixels instead of blending.
			// SourceOver is restored afterwards so the later layers blend.
			graphics.CompositingMode = CompositingMode.SourceCopy;
			float horizontalResolution = image.HorizontalResolution;
			float dpiX = graphics.DpiX;
			// DrawImage at a point scales by the ratio of device DPI to bitmap resolution. A 96
			// dpi bitmap on a 144 dpi surface would be drawn 1.5 times larger, so the resolution
			// is matched temporarily to draw pixel for pixel.
			if (dpiX != horizontalResolution)
			{
				image.SetResolution(dpiX, dpiX);
			}
			graphics.DrawImage(image, base.__nc4a40ea8fe35627476f7f8cb(), base.__nbcf23ff3fc4f10c0ccc7715e());
			if (dpiX != horizontalResolution)
			{
				// Restores the resolution CreateBuffer gave the buffer.
				image.SetResolution(horizontalResolution, horizontalResolution);
			}
			graphics.CompositingMode = CompositingMode.SourceOver;
		}
		RenderGridLayer(job, context, visible);
		RenderCellsLayer(job, context, visible);
		RenderShapesLayer(job, context, visible);
		RenderSelectionLayer(job, context, visible);
		RenderOverlayLayer(job, context, visible);
		base.__nbc0b6466571a030ee443aeda().奠().__nd4fe012e34da90638e4e5613();
		㑹.__nd3d5aef8d9089b9a45e08a37(job, base.__nd3d5aef8d9089b9a45e08a37(job));
		return CompletedTask.__nd3d5aef8d9089b9a45e08a37;
	}

	internal void RenderSheet(UiJob job)
	{
		base.__nc2d5df78c1455fd4954029ed();
		RenderLayers(job);
	}

	internal void RenderLayers(UiJob job)
	{
		// A null state makes RenderBitmap build and dispose a state of its own.
		RenderBitmap(job, null);
	}

	protected override PaneViewBase CreateCellLayer()
	{
		return new 穚(this);
	}

	protected override PaneViewBase CreateHeaderLayer()
	{
		return new ElementFactory(this);
	}

	protected override PaneViewBase CreateOverlayLayer()
	{
		return new WorkbookWindowFactory(this);
	}

	protected override void OnDetach()
	{
		base.OnDetach();
		DisposeBitmap();
	}

	internal void DisposeBitmap()
	{
		if (bitmap != null)
		{
			bitmap.Dispose();
			bitmap = null;
		}
	}

	private void RenderBitmap(UiJob job, PaintState state)
	{
		// When this check is false, the bitmap from the previous frame is reused as it is.
		if (base.Ⳡ().__nddb00664ff8c7c4d4cb34d6e())
		{
			if (bitmap == null)
			{
				// A Bitmap cannot have a zero size, so each side is at least 1.
				int width = Math.Max(base.__n796d19cfee394d00c0e2d24e(), 1);
				int height = Math.Max(base.__nb41abe4c845720c436dd2e2b(), 1);
				bitmap = CreateBuffer(width, height);
			}
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				// Shifts by the negative offsets, so an offset of (100, 40) maps that point to the
				// bitmap origin. RenderAsync later draws the bitmap back at the same offsets.
				graphics.TranslateTransform((float)(-base.__nc4a40ea8fe35627476f7f8cb()), (float)(-base.__nbcf23ff3fc4f10c0ccc7715e()));
				bool ownsState = state == null;
				// The caller's graphics is saved because RenderAsync reuses state right afterwards
				// to draw onto the frame. Leaving it pointing at this soon-disposed bitmap
				// graphics would break that draw.
				Graphics previousGraphics = ownsState ? null : state.__nc2d5df78c1455fd4954029ed();
				try
				{
					if (ownsState)
					{
						state = CreateRenderState(graphics, true, false);
					}
					else
					{
						state.__nd3d5aef8d9089b9a45e08a37(graphics);
					}
					㑹.__nd3d5aef8d9089b9a45e08a37(job, base.__nd3d5aef8d9089b9a45e08a37(job, (議)state, 䬒.Sheet, true));
				}
				finally
				{
					if (ownsState)
					{
						((議)state).Dispose();
					}
					else
					{
						state.__nd3d5aef8d9089b9a45e08a37(previousGraphics);
					}
				}
			}
			// Cleared only after a redraw, so a skipped redraw leaves the flag as it was.
			base.Ⳡ().__nd4fe012e34da90638e4e5613(RenderFlags.SheetDirty);
		}
	}

	internal Bitmap CreateBuffer(int width, int height)
	{
		Bitmap buffer = new Bitmap(width, height);
		// The buffer takes its resolution from the layout value. RenderAsync compares this against
		// the device DPI.
		float resolution = (float)base.__n9585c29cb665133719204cff().__n3dbd8a0ced0f8fcadc81d608();
		buffer.SetResolution(resolution, resolution);
		return buffer;
	}

	private void RenderGridLayer(UiJob job, 議 context, bool visible)
	{
		if (visible)
		{
			㑹.__nd3d5aef8d9089b9a45e08a37(job, base.__nd3d5aef8d9089b9a45e08a37(job, context, 䬒.Grid, true));
		}
		// Cleared even when not visible, so the layer is not left marked as pending.
		base.Ⳡ().__nd4fe012e34da90638e4e5613(RenderFlags.GridDirty);
	}

	private void RenderOverlayLayer(UiJob job, 議 context, bool visible)
	{
		if (visible)
		{
			㑹.__nd3d5aef8d9089b9a45e08a37(job, base.__nd3d5aef8d9089b9a45e08a37(job, context, 䬒.Overlay, true));
		}
		base.Ⳡ().__nd4fe012e34da90638e4e5613(RenderFlags.OverlayDirty);
	}

	private void RenderCellsLayer(UiJob job, 議 context, bool visible)
	{
		if (visible)
		{
			㑹.__nd3d5aef8d9089b9a45e08a37(job, base.__nd3d5aef8d9089b9a45e08a37(job, context, 䬒.Cells, true));
		}
		base.Ⳡ().__nd4fe012e34da90638e4e5613(RenderFlags.CellsDirty);
	}

	private void RenderShapesLayer(UiJob job, 議 context, bool visible)
	{
		if (visible)
		{
			㑹.__nd3d5aef8d9089b9a45e08a37(job, base.__nd3d5aef8d9089b9a45e08a37(job, context, 䬒.Shapes, true));
		}
		base.Ⳡ().__nd4fe012e34da90638e4e5613(RenderFlags.ShapesDirty);
	}

	private void RenderSelectionLayer(UiJob job, 議 context, bool visible)
	{
		if (visible)
		{
			㑹.__nd3d5aef8d9089b9a45e08a37(job, base.__nd3d5aef8d9089b9a45e08a37(job, context, 䬒.Selection, true));
		}
		base.Ⳡ().__nd4fe012e34da90638e4e5613(RenderFlags.SelectionDirty);
	}
}
