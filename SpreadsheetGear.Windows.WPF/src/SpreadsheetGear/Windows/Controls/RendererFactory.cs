/*
 * Supplies the WPF implementations behind the shared drawing layer. Renderers, matrices, pictures,
 * shape paths, known colors, shape transforms and page setup defaults are each created or handled
 * by WPF helpers. One static chart renderer is shared by every factory and can be registered
 * globally through InitializeChartRenderer.
 */
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using SpreadsheetGear;
using SpreadsheetGear.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Threading;
using SpreadsheetGear.Windows.Media;
using SpreadsheetGear.Drawing.Charts;
using SpreadsheetGear.Drawing.Charts.CellValues;
using SpreadsheetGear.Windows.Drawing.Charts;

namespace SpreadsheetGear.Windows.Controls
{
	internal partial class RendererFactory : SpreadsheetGear.Drawing.RendererFactory
	{
		internal RendererFactory() : base(SpreadsheetGear.Drawing.RendererType.Wpf) { }

		/// <summary>
		/// The factory itself serves as the renderer's graphics settings. The clip rectangle and
		/// size are passed on to the renderer.
		/// </summary>
		internal override dynamic NewRenderer(SpreadsheetGear.Drawing.Rectangle clipRect, SpreadsheetGear.Drawing.Size size, bool printing)
		{
			return new SpreadsheetGearRenderer(this, clipRect, size);
		}

		internal override SpreadsheetGear.Drawing.IMatrix NewMatrix() { return new WpfMatrix(); }
		internal override int KnownColorToArgb(SpreadsheetGear.Color.KnownColor knownColor) { return WpfUtils.KnownColorToArgb(knownColor); }
		internal override SpreadsheetGear.Drawing.Picture NewPicture(SpreadsheetGear.Shapes.IPictureFormat pictureFormat) { return WpfPicture.Create(pictureFormat); }
		internal override SpreadsheetGear.Drawing.Picture NewPicture(SpreadsheetGear.Printing.IGraphic graphic) { return WpfPicture.Create(graphic); }
		internal override SpreadsheetGear.Drawing.ShapePath NewShapePath() { return WpfShapePath.Create(); }
		internal override SpreadsheetGear.Drawing.ShapePath NewShapePath(SpreadsheetGear.Shapes.AutoShapeType autoShapeType) { return WpfShapePath.Create(autoShapeType); }
		internal override SpreadsheetGear.Drawing.ShapePath NewShapePath(SpreadsheetGear.Shapes.AutoShapeType autoShapeType, bool flag) { return WpfShapePath.Create(autoShapeType, flag); }
		internal override SpreadsheetGear.Drawing.ShapePath NewShapePath(SpreadsheetGear.Shapes.ShapeType shapeType) { return WpfShapePath.Create(shapeType); }
		internal override SpreadsheetGear.Drawing.ChartRenderer ChartRenderer() { return _chartRenderer; }

		/// <summary>
		/// Hands GraphicsSettings the same shared instance that ChartRenderer() returns.
		/// </summary>
		internal static void InitializeChartRenderer()
		{
			GraphicsSettings.SetChartRenderer(_chartRenderer);
		}

		internal override void InitializePageSetup(SpreadsheetGear.IPageSetup pageSetup) { WpfUtils.InitializePageSetup(pageSetup); }

		internal override void TransformShapePath(SpreadsheetGear.Drawing.ShapePath path, RectF bounds, double rotation, bool flipHorizontal, bool flipVertical)
		{
			WpfUtils.TransformShapePath(path, bounds, rotation, flipHorizontal, flipVertical);
		}

		/// <summary>
		/// This field is static, so all factories return this one chart renderer instance.
		/// </summary>
		private static readonly SpreadsheetGear.Drawing.ChartRenderer _chartRenderer = new Windows.ChartRenderer();
	}
}
