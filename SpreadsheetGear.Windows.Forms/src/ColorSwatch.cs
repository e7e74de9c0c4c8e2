/*
 * Draws one color swatch cell in a gallery. When a render context is given, a pattern fill
 * renderer paints the swatch's fill into the item bounds. The hover and selection border is drawn
 * on the graphics in either case. Swatches show no tooltip text.
 */
using RenderContext = SpreadsheetGear.RenderContext;
using System.Drawing;

internal partial class ColorSwatch : GalleryItem
{
	private ColorSwatchModel model;
	private PatternFillInfo color;

	internal ColorSwatch(ColorSwatchModel model, int index, PatternFillInfo color) : base(index)
	{
		this.model = model;
		this.color = color;
	}

	internal PatternFillInfo GetColor()
	{
		return color;
	}

	internal override string ToolTip
	{
		get { return string.Empty; }
	}

	internal override void DrawItem(RenderContext context, Graphics graphics, GalleryMetrics metrics, Rectangle bounds, bool hovered, bool selected)
	{
		if (context != null)
		{
			PatternFillRenderer renderer = new PatternFillRenderer();
			DrawingRect rect = GeometryHelper.ToRect(bounds);
			renderer.Draw(GetColor(), ref rect);
			((IRenderable)renderer).Render(context);
		}
		DrawBorder(graphics, bounds, hovered, selected);
	}
}
