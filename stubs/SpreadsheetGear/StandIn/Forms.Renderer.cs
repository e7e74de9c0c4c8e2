// Stand-in (hand-written): the engine's renderer (詥), used by the Windows part, the Drawing part (whose
// GdiRenderer derives from it) and this part's cell styles; one type here, so no part sees two of that name.
#pragma warning disable
public partial class 詥
{
	public 詥() { }
	internal virtual bool ꊻ() => default;
	internal virtual global::SpreadsheetGear.谢 鷝(global::SpreadsheetGear.Shapes.IPictureFormat pictureFormat) => default;
	internal virtual global::SpreadsheetGear.谢 鸶(global::SpreadsheetGear.Printing.IGraphic graphic) => default;
	internal virtual global::SpreadsheetGear.ImageServices __n6a5abaa672b663831646373f() => default;
	internal virtual global::躑 鰠() => default;
	internal virtual global::PathShape 麏() => default;
	internal virtual global::PathShape 黨(global::SpreadsheetGear.Shapes.AutoShapeType autoShapeType) => default;
	internal virtual global::PathShape 齁(global::SpreadsheetGear.Shapes.AutoShapeType autoShapeType, bool noText) => default;
	internal virtual global::PathShape 龚(global::SpreadsheetGear.Shapes.ShapeType type) => default;
	internal virtual int __ne43308f9eb04022f2d19cbb3(global::SpreadsheetGear.Color.KnownColor kc) => default;
	internal virtual int 鶄(global::蚒 mode, global::我 font) => default;
	internal virtual void 鱹() { }
	internal virtual void 鿳(global::SpreadsheetGear.IPageSetup pageSetup) { }
	internal virtual void ꁌ(global::SpreadsheetGear.緡 isr, global::我 font, bool autoFit, int colSpan) { }
	internal virtual void ꂥ(global::SpreadsheetGear.Charts.IChart chart) { }
	internal virtual void ꃾ(global::蚒 mode, string str, global::我 font, out double width, out double height) { width = default; height = default; }
	internal virtual void ꅗ(global::蚒 mode, string str, global::我 font, double maxWidth, out double width, out double height) { width = default; height = default; }
	internal virtual void ꆰ(global::蚒 mode, global::SpreadsheetGear.硑.__nd3d5aef8d9089b9a45e08a37[] genAlign, ref global::SpreadsheetGear.硑 ct, global::我 font, int merges, double indentSize, out double width, out double height) { width = default; height = default; }
	internal virtual void ꈉ(global::딨 wpaMeas) { }
	internal virtual void ꉢ(global::蚒 mode, string str, global::我 font, out double width, out double height) { width = default; height = default; }
	internal virtual void ꌔ(global::PathShape graphic, global::鄀 layout, double zoom, bool horzFlip, bool vertFlip) { }
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public virtual dynamic __n3acd49dc108b274cd968b1cf { get; set; }
	public virtual dynamic __na51d692a2a39900fb89d01f7() => default;
	public virtual dynamic __na51d692a2a39900fb89d01f7(object p0) => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c() => default;
	public virtual dynamic __nc2d5df78c1455fd4954029ed(object p0) => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1, object p2) => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public virtual dynamic tk { get; set; }
	public 詥(object p0) { }
	internal virtual object __nd3d5aef8d9089b9a45e08a37(global::我 font) => default;
	internal virtual object __n3dbd8a0ced0f8fcadc81d608() => default;
	internal virtual object __n31bf2dd0fe11c38dfb1669b9() => default;
}

namespace SpreadsheetGear
{
	// The hyperlink page keeps its dialog state in the panel state too.
	public partial class ControlPanelState
	{
		private Hyperlink2 hyperlinkProperties;
		internal Hyperlink2 HyperlinkProperties() => hyperlinkProperties;
		internal void HyperlinkProperties(Hyperlink2 value) => hyperlinkProperties = value;
	}
}

namespace SpreadsheetGear.Advanced.Ink
{
	// The paint state a menu item paints into is disposed after the item is painted.
	public partial class PaintState : global::System.IDisposable
	{
		public void Dispose() { }
	}
}

// The color palette's items resolve a color against a key with the color's method of the same name as its nested
// transform type; C# holds no member beside a nested type of one name, so the call goes through this extension.
public static class ColorFormatClashes
{
	public static dynamic __nbc987b8a2ef6c371173c3c4c(this global::SpreadsheetGear.Shapes.ColorFormat self, object key) => default;
}

// The engine's color value (a swatch's color choice): the palette pages take its automatic and no-color
// values and its resolved color from it.
public partial class ColorChoice
{
	public static dynamic Automatic { get; set; }
	public static dynamic None { get; set; }
	public static implicit operator global::SpreadsheetGear.Drawing.SwatchColor(global::ColorChoice value) => default;
	public virtual dynamic GetColor(object p0, object p1) => default;
}

namespace SpreadsheetGear
{
	// A picker's render context is disposed after each paint.
	public partial class RenderContext : global::System.IDisposable
	{
		public void Dispose() { }
	}
}

// The alignment page's command builder sets one option through a method named as its own class, which C# does not
// allow as a member, so the call goes through this extension.
public static class AlignmentCommandClashes
{
	public static dynamic __nd4fe012e34da90638e4e5613(this global::SpreadsheetGear.參.__nd4fe012e34da90638e4e5613 self, object value) => default;
}
