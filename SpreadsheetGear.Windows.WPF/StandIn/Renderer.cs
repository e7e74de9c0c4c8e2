// Stand-in, written by hand: the engine's cell-text renderer base and its glyph span, which the absent engine holds and
// which SpreadsheetGear.Windows.WPF's WPF renderer derives from. The engine draws nothing here: the base keeps the font settings it is given.
#pragma warning disable
namespace SpreadsheetGear.Drawing
{
public class Renderer
{
	internal Renderer(global::SpreadsheetGear.GraphicsSettings settings, Rectangle clipRect, Size size) { }
	internal dynamic FontName { get; set; }
	internal dynamic FontSize { get; set; }
	internal dynamic Bold { get; set; }
	internal dynamic Italic { get; set; }
	internal dynamic UnderlineStyle { get; set; }
	internal dynamic DoubleUnderline { get; set; }
	internal dynamic FontManager { get; set; }
	internal virtual bool SupportsGlyphRendering { get { return false; } }
	internal virtual void DisposeImplementation() { }
	internal virtual void GetGlyphMetricsImplementation(int dpi, ref GlyphInfo glyph) { }
	internal void UpdateGlyphMetrics(int dpi, ref GlyphInfo glyph) { }
	internal virtual void DrawText(global::SpreadsheetGear.IGraphics graphics, TextLine text, ref TextLayout.GlyphSpan firstGlyph, double left, double baseline, double cellOriginLeft) { }
	internal void GetGlyphsInfo(TextLine text, ref TextLayout.GlyphSpan firstGlyph, global::System.Action<int, ushort, double> glyph) { }
	// The engine's access kind of a UI job; this type hides the stand-in's namespace of the same name, so it is kept here.
	public sealed class UIJobAccess { public static readonly UIJobAccess ReadWrite = new UIJobAccess(); public static implicit operator global::SpreadsheetGear.UIJobBase.UIJobType(UIJobAccess value) => default; }
	internal static double MakeIntegerIfClose(double value) { double whole = global::System.Math.Round(value); return global::System.Math.Abs(value - whole) < 1e-6 ? whole : value; }
}
public static class TextLayout
{
	public struct GlyphSpan
	{
		public int Count { get; set; }
		public object Color { get; set; }
	}
}
}
