// Stand-in (generated from the compiler's errors over the spreadsheet fragments, then mended by hand): the engine is absent;
// these types and members only let the fragments compile and run: properties store what is set, methods return default.
#pragma warning disable
internal class 埼 : global::匞
{
	/// <summary>
	/// 埼 derives from 匞, so it also carries 匞's instance method __nd3d5aef8d9089b9a45e08a37. Its
	/// two own auto-properties start null.
	/// </summary>
	public 埼() { }
	public virtual dynamic __n21c46a61a5a1bff62d72788a { get; set; }
	public virtual dynamic __nd4fe012e34da90638e4e5613 { get; set; }
}
partial class GeometryHelper { 
	/// <summary>
	/// aw ignores all four arguments and returns null.
	/// </summary>
	public static dynamic aw(object p0, object p1, object p2, object p3) => default;
} 
partial class GradientBrushBase { 
	/// <summary>
	/// Both methods have empty bodies, so calling them on a GradientBrushBase releases nothing;
	/// only overrides in derived brushes do any work.
	/// </summary>
	internal virtual void Dispose2() { }
	internal virtual void Dispose4() { }
} 
partial class GradientBrushBase { partial class GradientStopsFill { 
	public dynamic __nd4fe012e34da90638e4e5613() => default;
} } 
partial class GradientBrushFiller { partial class PathGradientFillBase { 
	public dynamic __nd4fe012e34da90638e4e5613() => default;
} } 
partial class ShapeFiller { 
	/// <summary>
	/// 픤 returns default of SpreadsheetGear.Color for every filler unless it is overridden.
	/// </summary>
	internal virtual global::SpreadsheetGear.Color 픤() => default;
} 
partial class 㗪 { 
/// <summary>
/// Inside 㗪 this name is a class deriving from 阷, the base that 邧 in Members.cs also uses.
/// Elsewhere the same name is a method, and the two do not clash because they belong to different
/// types.
/// </summary>
public class __nd3d5aef8d9089b9a45e08a37 : global::阷
{
	public __nd3d5aef8d9089b9a45e08a37() { }
}
} 
partial class 㗪 { partial class __n21c46a61a5a1bff62d72788a { 
	public dynamic __na51d692a2a39900fb89d01f7() => default;
	public dynamic __nd4fe012e34da90638e4e5613() => default;
} } 
partial class 匞 { 
	/// <summary>
	/// On a 匞 instance this name is a method that returns null. The nested class below does not
	/// derive from 匞, so its method of the same name is independent of this one.
	/// </summary>
	public dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
public class __nc4a40ea8fe35627476f7f8cb
{
	public __nc4a40ea8fe35627476f7f8cb() { }
	public virtual dynamic __n40a026786c1a62c84ba842b8 { get; set; }
	public virtual dynamic __n9585c29cb665133719204cff { get; set; }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public virtual dynamic ⲇ { get; set; }
}
} 
partial class TransformStateBase { 
	/// <summary>
	/// 蘹 does nothing, and the six methods after it return null.
	/// </summary>
	internal virtual void 蘹() { }
	public dynamic __n21c46a61a5a1bff62d72788a() => default;
	public dynamic __n3acd49dc108b274cd968b1cf() => default;
	public dynamic __na51d692a2a39900fb89d01f7() => default;
	public dynamic __nbc987b8a2ef6c371173c3c4c() => default;
	public dynamic __nc2d5df78c1455fd4954029ed() => default;
	public dynamic __nd4fe012e34da90638e4e5613() => default;
} 
partial class GdiRendererBase { 
	/// <summary>
	/// Each PathShape factory returns null whatever shape type or outline flag it gets. RenderShape
	/// ignores its path, bounds, rotation and flips.
	/// </summary>
	internal virtual global::PathShape 麏() => default;
	internal virtual global::PathShape 黨(global::SpreadsheetGear.Shapes.AutoShapeType autoShapeType) => default;
	internal virtual global::PathShape 齁(global::SpreadsheetGear.Shapes.AutoShapeType autoShapeType, bool outline) => default;
	internal virtual global::PathShape 龚(global::SpreadsheetGear.Shapes.ShapeType shapeType) => default;
	internal virtual global::谢 鷝(global::SpreadsheetGear.Shapes.IPictureFormat pictureFormat) => default;
	internal virtual global::谢 鸶(global::SpreadsheetGear.Printing.IGraphic graphic) => default;
	internal virtual global::ImageServices __n6a5abaa672b663831646373f() => default;
	internal virtual global::躑 鰠() => default;
	/// <summary>
	/// CreateText returns null for any source and format, with or without perGlyph.
	/// </summary>
	internal virtual global::TextRunBase CreateText(global::袨 source, global::뛥 format, bool perGlyph) => default;
	/// <summary>
	/// GetArgb returns 0 for every known colour; as an ARGB value that means alpha 0 with red,
	/// green and blue 0.
	/// </summary>
	internal virtual int GetArgb(global::SpreadsheetGear.Color.KnownColor knownColor) => default;
	internal virtual void Flush(global::딨 value) { }
	internal virtual void RenderShape(global::PathShape path, global::鄀 bounds, double rotation, bool flipHorizontal, bool flipVertical) { }
	internal virtual void 鱹() { }
	internal virtual void 鿳(global::SpreadsheetGear.IPageSetup pageSetup) { }
	public dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1, object p2, object p3, object p4, object p5) => default;
} 
/// <summary>
/// き derives from 谢 and so inherits its empty virtual Dispose3.
/// </summary>
public class き : global::谢
{
	public き() { }
}
public class 煝
{
	public 煝() { }
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
}
public class 爏
{
	public 爏() { }
	/// <summary>
	/// 咂 is one static slot shared by the whole process and stays null until set.
	/// </summary>
	public static dynamic 咂 { get; set; }
}
public class 硑
{
	public 硑() { }
	public static dynamic __nd4fe012e34da90638e4e5613 { get; set; }
	public virtual dynamic __n3dbd8a0ced0f8fcadc81d608(object p0) => default;
}
public partial class 緡
{
	public 緡() { }
}
public partial class 蛫
{
	public 蛫() { }
	/// <summary>
	/// The three overloads share one name and are told apart by argument count: one argument picks
	/// the first, two pick the second, and three with the last passed by ref pick the third. The
	/// ref 迵 is never assigned, so the caller's variable keeps its value.
	/// </summary>
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1) => default;
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1, ref global::迵 p2) => default;
	public static dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
}
public class 袨
{
	public 袨() { }
}
public class 谢
{
	public 谢() { }
	internal virtual void Dispose3() { }
}
public class ImageServices
{
	public ImageServices() { }
	/// <summary>
	/// TryReadMargins returns false for every input, null or empty data included, and sets all six
	/// outputs to 0.
	/// </summary>
	internal virtual bool TryReadMargins(byte[] data, out double left, out double top, out double right, out double bottom, out double width, out double height) { left = default; top = default; right = default; bottom = default; width = default; height = default; return default; }
	/// <summary>
	/// ToBytes returns null for any data, and GetPictureBounds sets all four bounds to 0.
	/// </summary>
	internal virtual byte[] ToBytes(byte[] data) => default;
	internal virtual void GetPictureBounds(global::SpreadsheetGear.Shapes.IPictureFormat pictureFormat, out double left, out double top, out double right, out double bottom) { left = default; top = default; right = default; bottom = default; }
	/// <summary>
	/// An argument statically typed as Shapes2.__n21c46a61a5a1bff62d72788a binds to this more
	/// specific void overload, which does nothing. Any other argument binds to the object overload,
	/// which returns null.
	/// </summary>
	internal virtual void SetOrientation(global::Shapes2.__n21c46a61a5a1bff62d72788a value) { }
	public virtual dynamic SetOrientation(object p0) => default;
}
public class 둶
{
	public 둶() { }
	/// <summary>
	/// The ref 硑 parameter is never assigned, so the caller's variable is left as passed. The
	/// method returns null.
	/// </summary>
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0, ref global::硑 p1) => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c { get; set; }
	public virtual dynamic __nd4fe012e34da90638e4e5613 { get; set; }
}
public class TextRunBase
{
	public TextRunBase() { }
	internal virtual bool __n9733e5459979b2cefbe8145b() => default;
	internal virtual void __n4cabc66ffe9963c04b98cfa1() { }
	/// <summary>
	/// The ref line is left untouched, and the method draws nothing onto target.
	/// </summary>
	internal virtual void __nccbee46cde2f93869e565b3e(global::議 target, global::뗚 glyphs, ref global::딨.__nbc987b8a2ef6c371173c3c4c line, double left, double top, double height) { }
	public virtual dynamic __n8ef59e451053c3625cb5d1c4() => default;
	public virtual dynamic __nbc0b6466571a030ee443aeda() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	/// <summary>
	/// Passing a 둶 variable with ref selects this overload; without ref, the object overload is
	/// chosen.
	/// </summary>
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(ref global::둶 p0) => default;
	public virtual dynamic Ⱞ() => default;
	public virtual dynamic Ⳡ() => default;
	public TextRunBase(object p0, object p1, object p2) { }
}
namespace SpreadsheetGear
{
}
namespace SpreadsheetGear.Advanced.Ranges
{
public class ShapeLayer
{
	public ShapeLayer() { }
/// <summary>
/// IShapesPainter is nested in ShapeLayer and has no members, so any class can implement it just by
/// naming it. IGridPainter refers to it as ShapeLayer.IShapesPainter.
/// </summary>
public interface IShapesPainter
{
}
}
public partial class WorkbookImpl
{
	public WorkbookImpl() { }
}
/// <summary>
/// Every member of IGridPainter has a default body, so a class can implement the interface without
/// members of its own. Those bodies give false, 0 or null, and their setters discard values. They
/// are reachable only through an IGridPainter reference, and a public class member with the same
/// name and type replaces them.
/// </summary>
public interface IGridPainter
{
	bool CanChangeViewportBoundaries { get => default; }
	bool DisplayFormulas { get => default; }
	bool DisplayZeros { get => default; }
	/// <summary>
	/// ShapeNeedsToBeStreched returns false for every shape.
	/// </summary>
	bool ShapeNeedsToBeStreched(global::SpreadsheetGear.Shapes.IShape shape) => default;
	dynamic AfterPaintAction { get => default; set { } }
	dynamic BackgroundBrush { get => default; set { } }
	dynamic IsDisposeCoreGraphics { get => default; set { } }
	dynamic IsPrinting { get => default; set { } }
	dynamic IsShowTrialWatermark { get => default; set { } }
	dynamic _bitmap { get => default; set { } }
	dynamic _dpi { get => default; set { } }
	dynamic _graphicsCore { get => default; set { } }
	dynamic _graphicsUI { get => default; set { } }
	dynamic _range { get => default; set { } }
	dynamic _shape { get => default; set { } }
	global::SpreadsheetGear.Advanced.Ranges.IDisplayCanvas DisplayCanvas { get => default; }
	global::SpreadsheetGear.Advanced.Ranges.IGridPainterCore GridPainterCore { get => default; }
	global::SpreadsheetGear.Advanced.Ranges.IShapePainter CreateShapePainter(global::SpreadsheetGear.Advanced.Ranges.ShapeLayer.IShapesPainter shapesPainter, global::SpreadsheetGear.Shapes.IShape shape) => default;
	global::SpreadsheetGear.Advanced.Ranges.IShapePainter CreateShapePainterForCell(global::SpreadsheetGear.Advanced.Ranges.ShapeLayer.IShapesPainter shapesPainter, global::SpreadsheetGear.Shapes.IShape shape) => default;
	global::SpreadsheetGear.Advanced.Ranges.LeftToRightStyle LeftToRightStyle { get => default; }
	global::SpreadsheetGear.IWorksheet Worksheet { get => default; }
	global::SpreadsheetGear.IWorksheetWindowInfo WindowInfo { get => default; }
	global::SpreadsheetGear.Shapes.IGraphicsCore GetGraphicsCore() => default;
	int MaxViewportColumn { get => default; }
	int MaxViewportRow { get => default; }
	int RangeLeft { get => default; }
	int RangeTop { get => default; }
	/// <summary>
	/// ViewportHeight and ViewportWidth return 0 whether useViewTransform is true or false.
	/// </summary>
	int ViewportHeight(bool useViewTransform) => default;
	int ViewportHeightUpperBound { get => default; }
	int ViewportLeft { get => default; set { } }
	int ViewportTop { get => default; set { } }
	int ViewportWidth(bool useViewTransform) => default;
	int ViewportWidthUpperBound { get => default; }
	int ZoomPercent { get => default; }
	/// <summary>
	/// GetGridlineInfo gives the default Color, colorIndex 0 and display false.
	/// </summary>
	void GetGridlineInfo(out global::SpreadsheetGear.Color color, out int colorIndex, out bool display) { color = default; colorIndex = default; display = default; }
	void HideControl(object ctrl) { }
	void Invalidate() { }
	void InvalidateCategories() { }
	void InvalidateTextLayouts() { }
	/// <summary>
	/// MapRect leaves rcrc unchanged for every rect type.
	/// </summary>
	void MapRect(ref global::SpreadsheetGear.Advanced.Ranges.WinRect rcrc, global::SpreadsheetGear.Advanced.Ranges.RectMapping.RectType rectType) { }
	void ShowControl(object ctrl) { }
}
}
namespace SpreadsheetGear.Drawing
{
partial class Image { 
	/// <summary>
	/// These properties have the same names and dynamic type as IGridPainter's settable members.
	/// Unlike those default bodies, they keep what is set; each starts null.
	/// </summary>
	public dynamic AfterPaintAction { get; set; }
	public dynamic BackgroundBrush { get; set; }
	public dynamic IsDisposeCoreGraphics { get; set; }
	public dynamic IsPrinting { get; set; }
	public dynamic IsShowTrialWatermark { get; set; }
	public dynamic _bitmap { get; set; }
	public dynamic _dpi { get; set; }
	public dynamic _graphicsCore { get; set; }
	public dynamic _graphicsUI { get; set; }
	public dynamic _range { get; set; }
	public dynamic _shape { get; set; }
} 
}
namespace SpreadsheetGear.Drawing.Printing
{
}
namespace SpreadsheetGear.Printing
{
}
namespace SpreadsheetGear.Shapes
{
partial class PictureShape { 
	/// <summary>
	/// Both methods return null for every picture shape.
	/// </summary>
	public dynamic __n21c46a61a5a1bff62d72788a() => default;
	public dynamic __na51d692a2a39900fb89d01f7() => default;
} 
}
