// Members the fill classes of FillStyle.cs use that no file of this part declares.
using System.Drawing;
using System.Drawing.Drawing2D;

partial class LinearGradientFill
{
	// A gradient brush draws no text, as in GradientBrushFiller.
	internal override void DrawString2(string text, Font font, GdiRenderer2 renderer, RectangleF layoutRectangle, StringFormat format) { throw new System.NotSupportedException(); }
	internal override void DrawStringAt(string text, Font font, GdiRenderer2 renderer, double x, double y, StringFormat format) { throw new System.NotSupportedException(); }
}

partial class PathGradientFill
{
	internal partial class PathGradientFactory
	{
		private static readonly GraphicsPath PathGraphicsStatic;
	}
}

partial class PathGradientAlternateFill
{
	internal partial class ShapePathGradientFactory
	{
		private readonly GraphicsPath PathGraphics;
	}
}
