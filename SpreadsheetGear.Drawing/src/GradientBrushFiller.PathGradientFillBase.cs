using System.Drawing;
using System.Drawing.Drawing2D;
using SpreadsheetGear.Shapes;

internal abstract partial class GradientBrushFiller : GradientBrushBase
{
	internal abstract partial class PathGradientFillBase : GradientBrushBase.GradientStopsFill
	{
		internal PathGradientFillBase(IFillFormat fillFormat, bool convertProportion, 軪.__nd3d5aef8d9089b9a45e08a37 forceNonIndexedColorSchemeForAutomaticFill)
			: base(fillFormat, convertProportion ? 艦.絃 : 艦.魧, forceNonIndexedColorSchemeForAutomaticFill) {}

		internal PathGradientFillBase(訌[] stops, 観 rect, 軪.__nd3d5aef8d9089b9a45e08a37 forceNonIndexedColorSchemeForAutomaticFill)
			: base(stops, rect, forceNonIndexedColorSchemeForAutomaticFill) {}

		protected abstract System.Drawing.Drawing2D.GraphicsPath PathForFillStyle { get; }

		protected abstract ShapeFiller CreateGradientBrushWrapper(System.Drawing.Drawing2D.PathGradientBrush brush);

		protected override ShapeFiller CreatePathBrush(System.Drawing.Drawing2D.ColorBlend colorBlend, WrapMode wrapMode)
		{
			// A multi-stop gradient follows the shape's path outline using interpolated colours.
			System.Drawing.Drawing2D.PathGradientBrush brush = new System.Drawing.Drawing2D.PathGradientBrush(CreateGradientPath())
				{InterpolationColors = colorBlend, WrapMode = wrapMode};

			// 10225 - AUTOMATIC fill gets priced incorrectly because we draw it without a center and 
			// focus point.  I'm pretty sure that if the Rect cover the entire shape, we can set the center 
			// and focus to make it a square, and if not, we will have to go back to being worse than Excel 
			// (which is good enough for now).
			if (base.__nd4fe012e34da90638e4e5613().__nc2d5df78c1455fd4954029ed())
			{
				brush.CenterPoint = GeometryHelper.ToPointF(base.__nd4fe012e34da90638e4e5613().__nd4fe012e34da90638e4e5613());
				brush.FocusScales = GeometryHelper.ToPointF(base.__nd4fe012e34da90638e4e5613().__nd3d5aef8d9089b9a45e08a37());
			}
			return CreateGradientBrushWrapper(brush);
		}

		protected override ShapeFiller CreateRadialBrush(System.Drawing.Color surround, System.Drawing.Color center, System.Drawing.Drawing2D.Blend blend, WrapMode wrapMode)
		{
			System.Drawing.Drawing2D.PathGradientBrush brush;
			{
				// A two-colour radial fill: one surround colour, a centre colour, and a Blend
				// shaping the fade.
				System.Drawing.Drawing2D.PathGradientBrush pathBrush = new System.Drawing.Drawing2D.PathGradientBrush(CreateGradientPath());
				pathBrush.SurroundColors = new System.Drawing.Color[] {surround};
				pathBrush.CenterColor = center;
				pathBrush.Blend = blend;
				pathBrush.WrapMode = wrapMode;
				brush = pathBrush;
			}
			return CreateGradientBrushWrapper(brush);
		}

		private System.Drawing.Drawing2D.GraphicsPath CreateGradientPath()
		{
			System.Drawing.Drawing2D.GraphicsPath path = PathForFillStyle;
			System.Drawing.RectangleF bounds = path.GetBounds();
			// A path with zero width or height would make a degenerate brush; a unit square is
			// added first.
			if (bounds.Width == 0 || bounds.Height == 0)
				path.AddRectangle(new System.Drawing.RectangleF(0, 0, 1, 1));
			return path;
		}
	}
}
