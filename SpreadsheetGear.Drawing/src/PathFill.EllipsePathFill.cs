/*
 * Gives path-gradient fills an elliptical path: every instance hands the one static circle to the
 * base class, and each brush the base builds is wrapped in a PathFill together with this fill's 観
 * value.
 */
using System.Drawing.Drawing2D;
using SpreadsheetGear.Shapes;

internal partial class PathFill : GradientBrushFiller
{
	internal class EllipsePathFill : GradientBrushFiller.PathGradientFillBase
	{
		/// <summary>
		/// The getter returns this shared object itself, not a copy; its 1 by 1 bounds keep
		/// CreateGradientPath from adding its fallback rectangle to it.
		/// </summary>
		private static readonly GraphicsPath unitCircle;

		static EllipsePathFill()
		{
			unitCircle = new GraphicsPath();
			unitCircle.AddEllipse(-0.5f, -0.5f, 1.0f, 1.0f);
		}
		internal EllipsePathFill(IFillFormat fillFormat, bool convertProportion, 軪.__nd3d5aef8d9089b9a45e08a37 forceNonIndexedColorSchemeForAutomaticFill)
			: base(fillFormat, convertProportion, forceNonIndexedColorSchemeForAutomaticFill)
		{
		}

		// Ideal circle of radius 0.5 and center (0,0).
		protected override System.Drawing.Drawing2D.GraphicsPath PathForFillStyle
		{
			get { return unitCircle; }
		}

		protected override ShapeFiller CreateGradientBrushWrapper(System.Drawing.Drawing2D.PathGradientBrush brush)
		{
			return new PathFill(brush, base.__nd4fe012e34da90638e4e5613());
		}
	}
}
