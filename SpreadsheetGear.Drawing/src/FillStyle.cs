/*
 * Builds GDI+ gradient brushes for shape fills and wraps each brush in a filler object. The linear
 * factory makes a LinearGradientBrush over a unit square centred on the origin. The two
 * path-gradient factories differ only in the outline they supply to their base. One uses a shared
 * rectangle, and the other uses a path built from the shape's own geometry.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using SpreadsheetGear.Shapes;

#region class ShapeGradientFillStyle 

partial class LinearGradientFill : GradientBrushBase
{
	internal class LinearGradientFactory : GradientBrushBase.GradientStopsFill
	{
		/// <summary>
		/// The interior flag picks which of two 艦 values goes to the base constructor.
		/// </summary>
		internal LinearGradientFactory(IFillFormat fill, bool interior, 軪.__nd3d5aef8d9089b9a45e08a37 paintContext)
			: base(fill, interior ? 艦.絃 : 艦.魧, paintContext)
		{
		}

		internal LinearGradientFactory(SpreadsheetGear.Shapes.訌[] gradientStops, FillContext fillContext, 軪.__nd3d5aef8d9089b9a45e08a37 paintContext)
			: base(gradientStops, fillContext, paintContext)
		{
		}

		protected override ShapeFiller CreatePathBrush(ColorBlend colorBlend, WrapMode wrapMode)
		{
			var interpolationColors = colorBlend.Colors;
			var start = interpolationColors[0];
			// Colors needs at least one entry; with exactly one, start and end are the same color.
			var end = interpolationColors[interpolationColors.Length - 1];
			// The constructor requires two end colors, but setting InterpolationColors on the next
			// line replaces them with the full multi-stop blend.
			var brush = new LinearGradientBrush(new RectangleF(-.5f, -.5f, 1, 1), start, end, 0f);
			brush.InterpolationColors = colorBlend;
			brush.WrapMode = wrapMode;
			return new LinearGradientFill(brush, GetFillContext());
		}

		/// <summary>
		/// Makes a plain two-color linear brush, and its Blend factors set how the change from
		/// color1 to color2 is spread.
		/// </summary>
		protected override ShapeFiller CreateRadialBrush(Color color1, Color color2, Blend blend, WrapMode wrapMode)
		{
			var brush = new LinearGradientBrush(new RectangleF(-.5f, -.5f, 1, 1), color1, color2, 0f);
			brush.Blend = blend;
			brush.WrapMode = wrapMode;
			return new LinearGradientFill(brush, GetFillContext());
		}
	}
}

#endregion

#region class PathGradientFill

partial class PathGradientFill : GradientBrushFiller
{
	internal partial class PathGradientFactory : GradientBrushFiller.PathGradientFillBase
	{
		/// <summary>
		/// Runs once for the type, so every instance shares this one rectangle path.
		/// </summary>
		static PathGradientFactory()
		{
			PathGraphicsStatic = new GraphicsPath();
			PathGraphicsStatic.AddRectangle(new RectangleF(-.5f, -.5f, 1f, 1f));
		}

		internal PathGradientFactory(IFillFormat fill, bool interior, 軪.__nd3d5aef8d9089b9a45e08a37 paintContext)
			: base(fill, interior, paintContext)
		{
		}

		internal PathGradientFactory(SpreadsheetGear.Shapes.訌[] gradientStops, FillContext fillContext, 軪.__nd3d5aef8d9089b9a45e08a37 paintContext)
			: base(gradientStops, fillContext, paintContext)
		{
		}

		protected override GraphicsPath PathForFillStyle
		{
			get { return PathGraphicsStatic; }
		}

		protected override ShapeFiller CreateGradientBrushWrapper(PathGradientBrush brush)
		{
			return new PathGradientFill(brush, GetFillContext());
		}
	}
}

#endregion

#region class PathGradientAlternateFill

partial class PathGradientAlternateFill : GradientBrushFiller
{
	internal partial class ShapePathGradientFactory : GradientBrushFiller.PathGradientFillBase
	{
		internal ShapePathGradientFactory(IGraphicsCore graphicsCore, IFillFormat fill, bool interior, 軪.__nd3d5aef8d9089b9a45e08a37 paintContext)
			: base(fill, interior, paintContext)
		{
			// Each instance builds its own path from paintContext, so the gradient follows the
			// shape's outline.
			SpreadsheetGear.Drawing.ShapePath path = paintContext.CreatePath(graphicsCore);
			PathGraphics = GeometryHelper.GetPath(path);
		}

		internal override bool IsCustomGradient() { return false; }

		protected override GraphicsPath PathForFillStyle { get { return PathGraphics; } }
		/// <summary>
		/// Wraps the brush with FillContext.Empty instead of GetFillContext().
		/// </summary>
		protected override ShapeFiller CreateGradientBrushWrapper(PathGradientBrush brush) { return new PathGradientAlternateFill(brush, FillContext.Empty); }
	}
}

#endregion
