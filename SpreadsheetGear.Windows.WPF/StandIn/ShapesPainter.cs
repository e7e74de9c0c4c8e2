// Stand-in, written by hand: the engine's painter of one shape, which the absent engine holds; SpreadsheetGear.Windows.WPF's WPF shape control
// creates it, paints through it and disposes it. Without the engine it paints nothing.
#pragma warning disable
namespace SpreadsheetGear.Advanced.Shapes
{
public class ShapesPainter : global::System.IDisposable
{
	public ShapesPainter(global::SpreadsheetGear.Shapes.IShape shape) { Shape = shape; }
	public global::SpreadsheetGear.Shapes.IShape Shape { get; }
	public void PaintHighQuality(object graphics, global::System.Drawing.Rectangle rectangle, global::System.Drawing.Rectangle shapeRectangle) { }
	public void Dispose() { }
}
}
