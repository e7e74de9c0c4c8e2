// Stand-in (generated from the compiler's errors over the spreadsheet fragments, then mended by hand): the engine is absent;
// these types and members only let the fragments compile and run: properties store what is set, methods return default.
#pragma warning disable
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("SpreadsheetGear.Windows")]
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("SpreadsheetGear.Drawing")]
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("SpreadsheetGear.Windows.WPF")]
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("SpreadsheetGear.Windows.Forms")]
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("SpreadsheetGear.Windows.Forms.Integration")]
partial class __n26105a95c99d4febb64daa02 { 
	public static dynamic OKCancel { get; set; }
} 
partial class 㑹 { 
} 
partial class 㒆 { 
	public dynamic __nd3d5aef8d9089b9a45e08a37() => default;
	public dynamic __nd4fe012e34da90638e4e5613() => default;
	public static implicit operator global::㒆(global::SpreadsheetGear.SaveAsRequest value) => default;
} 
partial class 㓟 { 
	public dynamic __nc7445d8d9791d5c6b618d16d() => default;
	public dynamic __nddb00664ff8c7c4d4cb34d6e() => default;
} 
partial class 㙃 { 
	public dynamic __n3acd49dc108b274cd968b1cf() => default;
	public dynamic __na51d692a2a39900fb89d01f7() => default;
	public dynamic 敾() => default;
} 
partial class 㞚 { 
	public dynamic Enabled { get; set; }
	public dynamic GetRange() => default;
	public dynamic GetSelectedRange() => default;
	public dynamic HasRangeSelection() => default;
	public dynamic HasValidActiveCell { get; set; }
	public dynamic HasValidRange() => default;
	public dynamic HasWorksheet() => default;
	public dynamic IsValidRange() => default;
	public dynamic IsValidated { get; set; }
	public dynamic Range { get; set; }
	public dynamic Valid { get; set; }
	public dynamic __n26105a95c99d4febb64daa02() => default;
	public dynamic __nb41abe4c845720c436dd2e2b() => default;
	public dynamic __nbc0b6466571a030ee443aeda() => default;
	public dynamic __nddb00664ff8c7c4d4cb34d6e() => default;
	public dynamic ⲇ() => default;
	public dynamic 䚚() => default;
	public dynamic 䟾() => default;
	public dynamic 佋() => default;
} 
partial class 㴪 { 
	public static explicit operator global::㴪(global::System.Delegate value) => default;
	public static implicit operator global::System.Delegate(global::㴪 value) => default;
} 
partial class 㶃 { 
	public dynamic Cancel { get; set; }
	public dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
} 
partial class 伾 { 
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
} 
partial class 匑 { 
	public dynamic __na51d692a2a39900fb89d01f7() => default;
	public dynamic __nd4fe012e34da90638e4e5613() => default;
} 
partial class ColorChoice { 
	public dynamic __n3acd49dc108b274cd968b1cf(object p0, object p1) => default;
	public dynamic __n3dbd8a0ced0f8fcadc81d608() => default;
	public dynamic __nc7445d8d9791d5c6b618d16d() => default;
	public static dynamic __nd3d5aef8d9089b9a45e08a37 { get; set; }
	public static dynamic __nd4fe012e34da90638e4e5613 { get; set; }
} 
partial class 枡 { 
	public dynamic __nbc987b8a2ef6c371173c3c4c() => default;
} 
partial class 椅 { 
	public dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
} 
partial class 毀 { 
	internal virtual global::SpreadsheetGear.Windows.Controls.額 黛(global::骼.ShapeGeometryFactory mouse, global::SpreadsheetGear.Shapes.IShape shape) => default;
	internal virtual global::SpreadsheetGear.Windows.Controls.額 鼴(global::骼.ShapeGeometryFactory mouse, global::SpreadsheetGear.Shapes.IShape shape) => default;
	public dynamic コ() => default;
	public dynamic 㦽() => default;
	public dynamic 㨖() => default;
} 
partial class 汲 { 
} 
partial class 澓 { 
	internal virtual global::System.Threading.Tasks.Task RenderAsync(global::UiJob job, global::議 context) => default;
	internal virtual global::議 RenderFrame() => default;
	internal virtual void ReleaseBuffers() { }
	protected virtual void OnDetach() { }
	public dynamic __n796d19cfee394d00c0e2d24e() => default;
	public dynamic __n9585c29cb665133719204cff() => default;
	public dynamic __nb41abe4c845720c436dd2e2b() => default;
	public dynamic __nbc0b6466571a030ee443aeda() => default;
	public dynamic __nbcf23ff3fc4f10c0ccc7715e() => default;
	public dynamic __nc2d5df78c1455fd4954029ed() => default;
	public dynamic __nc4a40ea8fe35627476f7f8cb() => default;
	public dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1, object p2, object p3) => default;
	public dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
	public dynamic __nf948e5fa7573f70eb0bf311f() => default;
	public dynamic ず() => default;
} 
partial class 爂 { 
	public dynamic ActivateView(object p0, object p1, object p2) => default;
	public dynamic ActiveView { get; set; }
	public dynamic CloseWorkbook(object p0) => default;
	public dynamic CreateWorkbook(object p0, out bool p1) { p1 = default; return default; }
	public dynamic MainManager { get; set; }
	public dynamic PostTask(object p0, global::System.Action<dynamic> p1) => default;
	public dynamic SaveWorkbook(object p0, object p1, object p2) => default;
	public dynamic __n31bf2dd0fe11c38dfb1669b9() => default;
	public dynamic __n796d19cfee394d00c0e2d24e() => default;
	public dynamic __n8ef59e451053c3625cb5d1c4() => default;
	public dynamic __nc4a40ea8fe35627476f7f8cb() => default;
	public static implicit operator global::System.ComponentModel.Container(global::爂 value) => default;
} 
partial class 牛 { 
	internal virtual global::忮 꿤() => default;
	internal virtual global::攥 뀽(global::以 commandIdEnum) => default;
	internal virtual global::毀 낖() => default;
	internal virtual global::汲 琘() => default;
	public dynamic __n40a026786c1a62c84ba842b8() => default;
	public dynamic __nbc0b6466571a030ee443aeda() => default;
	public dynamic Ⱞ() => default;
	public dynamic Ⳡ() => default;
	public dynamic ⶒ() => default;
} 
partial class 皔 { 
	public dynamic __n21c46a61a5a1bff62d72788a(object p0) => default;
	public dynamic __na51d692a2a39900fb89d01f7(object p0) => default;
	public dynamic __nbc987b8a2ef6c371173c3c4c(object p0) => default;
} 
partial class PathShape { 
	public static implicit operator global::PathShape(global::SpreadsheetGear.Shapes.AutoShapeType value) => default;
} 
partial class 議 { 
	public static implicit operator global::議(global::SpreadsheetGear.Advanced.Ink.PaintState value) => default;
} 
partial class 阷 { 
	public dynamic __na51d692a2a39900fb89d01f7(object p0) => default;
	public static explicit operator global::阷(global::RENNOTIA.Windows.Xaml.罅 value) => default;
} 
partial class 骼 { 
public class ShapeGeometryFactory
{
	public ShapeGeometryFactory() { }
}
} 
partial class SheetGrid { 
	public dynamic __nd4fe012e34da90638e4e5613(object p0, object p1) => default;
	public dynamic __nd8d2aadf63aa358978a23c34() => default;
	public dynamic 㐭() => default;
	public dynamic 㗪() => default;
	public dynamic 㙃() => default;
} 
partial class 쿭 { 
	public static dynamic Axis { get; set; }
	public static dynamic AxisTitle { get; set; }
	public static dynamic ChartArea { get; set; }
	public static dynamic ChartTitle { get; set; }
	public static dynamic DownBars { get; set; }
	public static dynamic DropLines { get; set; }
	public static dynamic HiLoLines { get; set; }
	public static dynamic Legend { get; set; }
	public static dynamic MajorGridlines { get; set; }
	public static dynamic MinorGridlines { get; set; }
	public static dynamic PlotArea { get; set; }
	public static dynamic RadarAxisLabels { get; set; }
	public static dynamic Series { get; set; }
	public static dynamic Trendline { get; set; }
	public static dynamic UpBars { get; set; }
	public static dynamic XErrorBars { get; set; }
	public static dynamic YErrorBars { get; set; }
} 
partial class 힓 { 
	public static dynamic __nd4fe012e34da90638e4e5613(object p0, object p1) => default;
} 
partial interface コ { 
	dynamic 䄊() => default;
} 
partial interface 尛 { 
	bool Ⱞ() => default;
	bool ⲇ() => default;
	object Ⳡ() => default;
	void Ⱞ(bool P_0) { }
	void Ⱞ(object P_0) { }
	void ⲇ(bool P_0) { }
} 
partial interface 廣 { 
	dynamic AllowWorkbookDesigner { get => default; set { } }
	dynamic 㠀(object p0) => default;
	void 㢲(global::UiJob.__nd3d5aef8d9089b9a45e08a37 p0, global::System.Action<global::UiJob> p1) { }
	dynamic 䫆() => default;
	dynamic 䯑() => default;
	dynamic 䲃() => default;
	dynamic 䴵() => default;
	dynamic 冺() => default;
	dynamic 备() => default;
	dynamic 妹() => default;
	dynamic 帾() => default;
} 
public class ArrowLine
{
	public ArrowLine() { }
	public ArrowLine(object p0, object p1, object p2, object p3, object p4) { }
	public virtual dynamic Draw(object p0, object p1, object p2) => default;
	public virtual dynamic SetEndpoints(object p0, object p1) => default;
}
public class ArrowheadMetrics
{
	public ArrowheadMetrics() { }
	public static dynamic LineCommandBatch { get; set; }
}
public class BorderBinding
{
	public BorderBinding() { }
	public BorderBinding(object p0, object p1, object p2, object p3) { }
	public virtual dynamic OnBordersChanged(object p0, object p1) => default;
}
public class BorderPart
{
	public BorderPart() { }
}
public class BorderSource
{
	public BorderSource() { }
public class ConditionBorders : global::BorderSource
{
	public ConditionBorders() { }
	public ConditionBorders(object p0, object p1) { }
}
public class RangeBorders : global::BorderSource
{
	public RangeBorders() { }
	public RangeBorders(object p0) { }
}
}
public class CachingRendererBase : global::汲
{
	public CachingRendererBase() { }
	internal virtual global::System.Threading.Tasks.Task EndRender(global::UiJob A_0, global::SpreadsheetGear.RenderRequest A_1) => default;
	internal virtual global::System.Threading.Tasks.Task Save(global::UiJob A_0) => default;
	internal virtual void BeginRender(bool A_0) { }
	internal virtual void DrawImage(global::PixelRectangle A_0, global::PixelRectangle A_1) { }
	public CachingRendererBase(object p0) { }
	public virtual dynamic GetPainter() => default;
	public virtual dynamic GetRenderState() => default;
	public virtual dynamic NeedsRefresh() => default;
	public virtual dynamic PostCommand(object p0) => default;
	public virtual dynamic cachedGraphics { get; set; }
	public virtual dynamic cachedImage { get; set; }
}
public class ChartTypeItem
{
	public ChartTypeItem() { }
	public virtual dynamic ChartKind() => default;
}
public class ColorScaleSpecific
{
	public ColorScaleSpecific() { }
	public virtual dynamic GetScaleType() => default;
}
public class CompletedTask
{
	public CompletedTask() { }
	public static dynamic Default { get; set; }
	public static dynamic FromResult<T0>(object p0) => default;
	public static dynamic Instance { get; set; }
	public static dynamic RemoveCommandExceptionPrefix(object p0) => default;
	public static dynamic Value { get; set; }
	public static dynamic __nd3d5aef8d9089b9a45e08a37 { get; set; }
	public static dynamic __nd4fe012e34da90638e4e5613(object p0, object p1) => default;
}
public class ControlUtil
{
	public ControlUtil() { }
	public static dynamic DrawItemText(object p0, object p1, object p2, object p3, object p4, object p5, object p6) => default;
	public static dynamic GetGridNeighborIndex(object p0, object p1, object p2, object p3, object p4) => default;
	public static dynamic GetTextBoxTextTrim(object p0, object p1) => default;
	public static dynamic SetVisibleEnabled(object p0, object p1, object p2) => default;
}
public class CreateConditionCommand
{
	public CreateConditionCommand() { }
	public CreateConditionCommand(object p0, object p1, object p2) { }
	public virtual dynamic GetOperator() => default;
	public virtual dynamic SetFormula1(object p0) => default;
	public virtual dynamic SetFormula2(object p0) => default;
	public virtual dynamic SetOperator(object p0) => default;
}
public class DefaultColors : global::SpreadsheetGear.Color
{
	public DefaultColors() { }
	public static dynamic Automatic { get; set; }
	public static dynamic LineColor { get; set; }
}
public class DialogHelper
{
	public DialogHelper() { }
	public static dynamic GetText(object p0, object p1) => default;
	public static dynamic SetCheckBoxState(object p0, object p1, object p2, object p3) => default;
	public static dynamic SetRadioChecked(object p0, object p1, object p2) => default;
	public static dynamic SetVisibleEnabled(object p0, object p1, object p2) => default;
}
public class DialogueContext : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
	public DialogueContext() { }
	public static implicit operator global::DialogueContext(global::爂 value) => default;
}
public class DrawingRect
{
	public DrawingRect() { }
}
public class EditFontInfo
{
	public EditFontInfo() { }
}
public class EditText
{
	public EditText() { }
	public virtual dynamic GetCaretPosition() => default;
	public virtual dynamic GetText() => default;
	public virtual dynamic HasCaretPosition() => default;
}
public class EnumFilterGroup
{
	public EnumFilterGroup() { }
	public EnumFilterGroup(object p0, object p1, object p2, object p3, object p4, object p5, object p6) { }
	public virtual dynamic SetFormatState(object p0) => default;
}
public class ExplorerWindow : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
	public ExplorerWindow() { }
	public static implicit operator global::ExplorerWindow(global::爂 value) => default;
}
public class FormsHelper
{
	public FormsHelper() { }
	public static dynamic DrawFilterButton(object p0, object p1, object p2, object p3) => default;
	public static dynamic DrawFunnel(object p0, object p1, object p2) => default;
	public static dynamic DrawHeaderBackground(object p0, object p1) => default;
	public static dynamic DrawText(object p0, object p1, object p2, object p3, object p4, object p5, object p6) => default;
	public static dynamic GetNextGridIndex(object p0, object p1, object p2, object p3, object p4) => default;
	public static dynamic SetVisibleEnabled(object p0, object p1, object p2) => default;
	public static dynamic ShowAlert(object p0) => default;
	public static dynamic ShowErrorMessage(object p0, object p1) => default;
	public static dynamic ShowMessageBox(object p0, object p1, object p2) => default;
	public static dynamic TryParseBoolean(object p0, object p1, out bool p2) { p2 = default; return default; }
	public static dynamic TryParseDateTime(object p0, object p1, out global::System.DateTime p2) { p2 = default; return default; }
	public static dynamic TryParseDouble(object p0, object p1, out double p2) { p2 = default; return default; }
}
public class GalleryMetrics
{
	public GalleryMetrics() { }
	public virtual dynamic CreateIconSetRenderer(object p0, object p1) => default;
	public virtual dynamic CreateRenderContext(object p0, object p1) => default;
	public virtual dynamic GetBorder() => default;
	public virtual dynamic GetCellHeight() => default;
	public virtual dynamic GetCellWidth() => default;
	public virtual dynamic GetItemHeight() => default;
	public virtual dynamic GetItemWidth() => default;
	public virtual dynamic GetPadding() => default;
}
public class GradientStop
{
	public GradientStop() { }
	public static dynamic Create(object p0, object p1, object p2) => default;
}
public class HyperlinkDialog
{
	public HyperlinkDialog() { }
public class Hyperlink2
{
	public Hyperlink2() { }
}
}
public class InputHandler
{
	public InputHandler() { }
	public virtual dynamic GetDispatcher() => default;
	public virtual dynamic KeyDown(object p0, object p1, object p2) => default;
	public virtual dynamic RunJob(object p0, object p1) => default;
}
public class InputMessageSettings
{
	public InputMessageSettings() { }
	public static implicit operator global::坙.囤.InputMessageSettings(global::InputMessageSettings value) => default;
	public virtual dynamic InputMessage { get; set; }
	public virtual dynamic InputTitle { get; set; }
	public virtual dynamic ShowInputMessage { get; set; }
}
public class ItemListRenderer
{
	public ItemListRenderer() { }
}
public class ItemMapper
{
	public ItemMapper() { }
	public virtual dynamic ItemGap { get; set; }
	public virtual dynamic ItemHeight { get; set; }
	public virtual dynamic ItemWidth { get; set; }
	public virtual dynamic MaxItemBounds { get; set; }
}
public class JobResult
{
	public JobResult() { }
	public static dynamic SetResult(object p0, object p1) => default;
}
public class KeyPressInfo
{
	public KeyPressInfo() { }
	public KeyPressInfo(object p0, object p1, object p2, object p3, object p4) { }
	public virtual dynamic Handled { get; set; }
	public virtual dynamic KeyChar { get; set; }
}
public class KeyShortcut
{
	public KeyShortcut() { }
	public KeyShortcut(object p0, object p1, object p2, object p3, object p4, object p5) { }
	public virtual dynamic Handled { get; set; }
	public virtual dynamic SuppressKeyPress { get; set; }
}
public class NumberFormatParser
{
	public NumberFormatParser() { }
public enum NumberFormatKind { All, General }
}
public class NumberFormatSource
{
	public NumberFormatSource() { }
	public virtual dynamic LinkToSource { get; set; }
public class ConditionNumberFormat : global::NumberFormatSource
{
	public ConditionNumberFormat() { }
	public ConditionNumberFormat(object p0, object p1) { }
}
public class __nd3d5aef8d9089b9a45e08a37 : global::NumberFormatSource
{
	public __nd3d5aef8d9089b9a45e08a37() { }
	public __nd3d5aef8d9089b9a45e08a37(object p0, object p1) { }
}
}
public class PanelContext : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
	public PanelContext() { }
	public static implicit operator global::PanelContext(global::爂 value) => default;
}
public class PanelHost : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
	public PanelHost() { }
	public static implicit operator global::PanelHost(global::爂 value) => default;
	public virtual dynamic BeginUpdate() => default;
	public virtual dynamic EndUpdate() => default;
	public virtual dynamic GetDocumentOptions() => default;
	public virtual dynamic IsLocked() => default;
}
public class PanelOwner : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
	public PanelOwner() { }
	public static implicit operator global::PanelOwner(global::爂 value) => default;
}
public class PatternFillInfo
{
	public PatternFillInfo() { }
	public PatternFillInfo(object p0) { }
	public PatternFillInfo(object p0, object p1, object p2, object p3) { }
	public virtual dynamic IsSameFill(object p0) => default;
}
public class PatternFillRenderer
{
	public PatternFillRenderer() { }
	public virtual dynamic Draw(object p0, ref global::DrawingRect p1) => default;
}
public class PickerItemList<T0>
{
	public PickerItemList() { }
	public virtual dynamic CreateRenderContext(object p0, object p1) => default;
	public virtual dynamic Detach() => default;
	public virtual dynamic Draw(object p0, object p1, object p2) => default;
	public virtual dynamic GetItems() => default;
	public virtual dynamic GetSelectedItem() => default;
	public virtual dynamic GetSize(object p0) => default;
	public virtual dynamic NextIndex(object p0, object p1, object p2) => default;
	public virtual dynamic ResetSize() => default;
public interface IRenderContextProvider
{
	global::PickerLayout CreateContext() => default;
}
}
public class PickerLayout
{
	public PickerLayout() { }
	public static dynamic Update(object p0, ref global::PickerLayout p1) => default;
	public virtual dynamic Inset { get; set; }
	public virtual dynamic ItemHeight { get; set; }
	public virtual dynamic PreferredHeight { get; set; }
	public virtual dynamic PreferredWidth { get; set; }
	public virtual dynamic Scale(object p0) => default;
}
public class PixelRectangle : global::鄀
{
	public PixelRectangle() { }
	public PixelRectangle(object p0, object p1, object p2, object p3) { }
	public virtual dynamic GetLeft() => default;
	public virtual dynamic GetTop() => default;
	public virtual dynamic SetLeft(object p0) => default;
	public virtual dynamic SetTop(object p0) => default;
}
public class RenderBrush
{
	public RenderBrush() { }
}
public class RenderPen
{
	public RenderPen() { }
}
public class RenderPoint
{
	public RenderPoint() { }
	public RenderPoint(object p0, object p1) { }
}
public class RenderTarget
{
	public RenderTarget() { }
}
public class SelectionControl<T0>
{
	public SelectionControl() { }
}
public class ShapeLineSource
{
	public ShapeLineSource() { }
	public virtual dynamic SupportsAutomatic() => default;
public class __nd3d5aef8d9089b9a45e08a37 : global::ShapeLineSource
{
	public __nd3d5aef8d9089b9a45e08a37() { }
	public __nd3d5aef8d9089b9a45e08a37(object p0, object p1) { }
}
}
public class ShapeLockBinder
{
	public ShapeLockBinder() { }
	public ShapeLockBinder(object p0, object p1, object p2, object p3) { }
	public virtual dynamic Refresh() => default;
}
public class ShapeTypeInfo
{
	public ShapeTypeInfo() { }
	public static dynamic IsOnlyClosed(object p0) => default;
}
public class ThemeSource : global::SpreadsheetGear.勅
{
	public ThemeSource() { }
	public virtual dynamic GetColorScheme() => default;
}
public class UiHelper
{
	public UiHelper() { }
	public static dynamic AdjustWrappedIndex(object p0, object p1, object p2, object p3, object p4) => default;
	public static dynamic ApplyKeyPressInfo(object p0, object p1) => default;
	public static dynamic ApplyKeyShortcut(object p0, object p1) => default;
	public static dynamic DrawCheckBackground(object p0, object p1, object p2) => default;
	public static dynamic DrawCheckMark(object p0, object p1) => default;
	public static dynamic DrawTextRun(object p0, object p1, object p2, object p3, object p4, object p5, object p6) => default;
	public static dynamic DupeUniqueToText(object p0) => default;
	public static dynamic FillList(object p0, object p1) => default;
	public static dynamic MoveGridIndex(object p0, object p1, object p2, object p3, object p4) => default;
	public static dynamic ParseDupeUnique(object p0) => default;
	public static dynamic ParseTopBottom(object p0) => default;
	public static dynamic SetCheckBoxState(object p0, object p1, object p2, object p3) => default;
	public static dynamic SetSelectedText(object p0, object p1, object p2) => default;
	public static dynamic SetValueText(object p0, object p1) => default;
	public static dynamic ThemeColorNames { get; set; }
	public static dynamic ToDisplayTexts(object p0) => default;
	public static dynamic ToKeyPressInfo(object p0) => default;
	public static dynamic ToKeyShortcut(object p0) => default;
	public static dynamic ToMouseInfo(object p0) => default;
	public static dynamic TopBottomToText(object p0) => default;
	public static readonly global::SpreadsheetGear.DupeUnique[] DupeUniqueList = { global::SpreadsheetGear.DupeUnique.Dupe, global::SpreadsheetGear.DupeUnique.Unique };
	public static readonly global::SpreadsheetGear.TopBottom[] TopBottomList = { global::SpreadsheetGear.TopBottom.Top, global::SpreadsheetGear.TopBottom.Bottom };
}
public partial class UiJob
{
	public UiJob() { }
public enum __nd3d5aef8d9089b9a45e08a37 { Immediate, Normal, ContextMenuOpening }
	public virtual dynamic ObservedWorkbookView { get; set; }
	public virtual dynamic Resume(object p0) => default;
	public virtual dynamic SetResult(object p0) => default;
public enum EventFiringMode { Immediate }
public enum JobKind { Event, KeyDown, KeyPress, MouseDown, Modify }
public enum JobState { Suspended }
public enum Kind { MouseDown, MouseMove, ValueChanged, CheckChanged, EndScroll, Click, SelectionChanged, MenuCommand, Queued }
public enum Level { Three }
public enum Mode { ReadOnly }
public enum Priority { Layout }
}
public class ValidationDialog
{
	public ValidationDialog() { }
public class InputMessageSettings
{
	public InputMessageSettings() { }
}
}
public class global
{
	public global() { }
}
public class 㤋
{
	public 㤋() { }
}
public class 侗
{
	public 侗() { }
	protected virtual void 龍() { }
	public virtual dynamic __na51d692a2a39900fb89d01f7() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public 侗(object p0) { }
}
public class 嘲
{
	public 嘲() { }
	public static dynamic LineCommandBatch { get; set; }
public class ShapeLineSource
{
	public ShapeLineSource() { }
public class __nd4fe012e34da90638e4e5613
{
	public __nd4fe012e34da90638e4e5613() { }
	public __nd4fe012e34da90638e4e5613(object p0) { }
}
}
}
public class 恇
{
	public 恇() { }
	public 恇(object p0, object p1) { }
}
public class 悠
{
	public 悠() { }
	public 悠(object p0) { }
}
public class 惹
{
	public 惹() { }
	public 惹(object p0, object p1) { }
}
public class 慒
{
	public 慒() { }
	public 慒(object p0, object p1) { }
}
public class 旗
{
	public 旗() { }
	public 旗(object p0, object p1) { }
}
public class 昰
{
	public 昰() { }
	public 昰(object p0) { }
}
public class 朻
{
	public 朻() { }
	public 朻(object p0, object p1) { }
}
public class 柭
{
	public 柭() { }
	public 柭(object p0) { }
}
public class 棸
{
	public 棸() { }
	public 棸(object p0, object p1) { }
}
public class 楑
{
	public 楑() { }
	public 楑(object p0, object p1) { }
}
public class 樃
{
	public 樃() { }
	public 樃(object p0, object p1) { }
}
public class 橜
{
	public 橜() { }
	public 橜(object p0, object p1) { }
}
public class 檵
{
	public 檵() { }
	public 檵(object p0, object p1) { }
}
public class 泋 : global::汲
{
	public 泋() { }
	public 泋(object p0) { }
}
public class 漺
{
	public 漺() { }
	internal virtual global::忮 CreateGeometry() => default;
	internal virtual global::攥 CreateTheme() => default;
	internal virtual global::汲 琘() => default;
	public virtual dynamic __n40a026786c1a62c84ba842b8() => default;
	public virtual dynamic Ⳡ() => default;
	public virtual dynamic ⶒ() => default;
	public 漺(object p0) { }
}
public class 濬 : global::SpreadsheetGear.SortExtraState
{
	public 濬() { }
	public virtual dynamic __n31bf2dd0fe11c38dfb1669b9() => default;
	public virtual dynamic __n3acd49dc108b274cd968b1cf() => default;
	public virtual dynamic __nc7445d8d9791d5c6b618d16d() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
	public virtual dynamic __nf948e5fa7573f70eb0bf311f() => default;
}
public class 灅
{
	public 灅() { }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
}
public class 稁
{
	public 稁() { }
	public 稁(object p0, object p1) { }
}
public enum 羑 { Angle, Orientation }
public class 羞
{
	public 羞() { }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1, object p2) => default;
	public virtual dynamic __nd4fe012e34da90638e4e5613(object p0, object p1) => default;
	public 羞(object p0, object p1, object p2, object p3, object p4) { }
}
public class 舀 : global::SpreadsheetGear.RenderContext
{
	public 舀() { }
	public static dynamic aab(object p0, ref global::舀 p1) => default;
	public virtual dynamic aaa() => default;
	public virtual dynamic aaa(object p0) => default;
	public virtual dynamic aab(object p0, object p1) => default;
	public virtual dynamic zg() => default;
	public virtual dynamic zi() => default;
	public virtual dynamic zr() => default;
	public virtual dynamic zu() => default;
	public virtual dynamic zv() => default;
	public virtual dynamic zw() => default;
	public virtual dynamic zx() => default;
	public virtual dynamic ⲇ() => default;
	public virtual dynamic Ⳡ() => default;
	public virtual dynamic ⶒ() => default;
}
public class 艙
{
	public 艙() { }
	public static dynamic ConditionValueColorScaleMaxTypesList { get; set; }
	public static dynamic ConditionValueColorScaleMidTypesList { get; set; }
	public static dynamic ConditionValueColorScaleMinTypesList { get; set; }
	public static dynamic CursorKindToCursor(object p0) => default;
	public static dynamic FontNames { get; set; }
	public static dynamic FontSizes { get; set; }
	public static dynamic GradientAngleToText(object p0) => default;
	public static dynamic HAlignToText(object p0) => default;
	public static dynamic ParseHAlign(object p0) => default;
	public static dynamic ParseUnderlineStyle(object p0) => default;
	public static dynamic ParseVAlign(object p0) => default;
	public static dynamic ParseValidationAlertStyle(object p0) => default;
	public static dynamic ParseValidationOperator(object p0) => default;
	public static dynamic ParseValidationType(object p0) => default;
	public static dynamic SetCheckBoxState(object p0, object p1, object p2, object p3) => default;
	public static dynamic SetListItemsIfChanged(object p0, object p1) => default;
	public static dynamic SetRadioChecked(object p0, object p1, object p2) => default;
	public static dynamic SetVisibleEnabled(object p0, object p1, object p2) => default;
	public static dynamic ToKeyPressInfo(object p0) => default;
	public static dynamic ToKeyShortcut(object p0) => default;
	public static dynamic ToMouseInfo(object p0) => default;
	public static dynamic UnderlineStyleToText(object p0) => default;
	public static dynamic VAlignToText(object p0) => default;
	public static dynamic ValidationAlertStyleToText(object p0) => default;
	public static dynamic ValidationOperatorToText(object p0) => default;
	public static dynamic ValidationTypeToText(object p0) => default;
	public static dynamic aac(object p0) => default;
	public static dynamic aac(object p0, object p1) => default;
	public static dynamic aac(object p0, object p1, object p2) => default;
	public static dynamic aac(object p0, object p1, object p2, object p3) => default;
	public static dynamic aac(object p0, object p1, object p2, object p3, object p4) => default;
	public static dynamic aac(object p0, object p1, object p2, object p3, object p4, object p5, object p6) => default;
	public static dynamic aac(object p0, object p1, out double p2) { p2 = default; return default; }
	public static dynamic aac(object p0, out bool p1, out bool p2) { p1 = default; p2 = default; return default; }
	public static dynamic aac(object p0, out global::SpreadsheetGear.Windows.Forms.쓍 p1, out global::SpreadsheetGear.Windows.Forms.옱 p2, out dynamic p3) { p1 = default; p2 = default; p3 = default; return default; }
	public static dynamic aah(object p0) => default;
	public static dynamic aah(object p0, object p1) => default;
	public static global::System.Collections.Generic.List<string> FontStyles { get; set; }
	public static global::SpreadsheetGear.ValidationAlertStyle[] ValidationAlertStyleList { get; set; }
	public static global::SpreadsheetGear.ValidationOperator[] ValidationOperatorList { get; set; }
	public static global::SpreadsheetGear.ValidationType[] ValidationTypeList { get; set; }
}
public class 袛
{
	public 袛() { }
public class AlignmentBinding
{
	public AlignmentBinding() { }
	public AlignmentBinding(object p0, object p1, object p2, object p3, object p4, object p5, object p6, object p7, object p8, object p9, object p10, object p11, object p12) { }
	public virtual dynamic SetAlignmentState(object p0) => default;
}
public class EnumFilterGroup
{
	public EnumFilterGroup() { }
	public EnumFilterGroup(object p0, object p1, object p2, object p3, object p4, object p5, object p6) { }
	public virtual dynamic SetFormatState(object p0) => default;
}
public class FillBinding
{
	public FillBinding() { }
	public FillBinding(object p0, object p1, object p2, object p3, object p4, object p5) { }
	public virtual dynamic SetFillState(object p0) => default;
}
public class FontBinding
{
	public FontBinding() { }
	public FontBinding(object p0, object p1, object p2, object p3, object p4, object p5, object p6, object p7, object p8, object p9, object p10, object p11) { }
	public virtual dynamic SetFontState(object p0) => default;
}
}
public class 釾 : global::忮
{
	public 釾() { }
	public 釾(object p0) { }
}
public class 鉗 : global::忮
{
	public 鉗() { }
	public 鉗(object p0, object p1) { }
}
public class 銰 : global::忮
{
	public 銰() { }
	public 銰(object p0, object p1) { }
}
public class 鑭 : global::攥
{
	public 鑭() { }
	public 鑭(object p0) { }
}
public class 铆 : global::攥
{
	public 铆() { }
	public 铆(object p0, object p1) { }
}
public class 锟 : global::攥
{
	public 锟() { }
	public 锟(object p0, object p1) { }
}
public class 镸 : global::攥
{
	public 镸() { }
	public 镸(object p0, object p1) { }
}
public class 闑 : global::攥
{
	public 闑() { }
	public 闑(object p0) { }
}
public class 阪 : global::攥
{
	public 阪() { }
	public 阪(object p0, object p1) { }
}
public class 隃 : global::攥
{
	public 隃() { }
	public 隃(object p0, object p1) { }
}
public class 雜 : global::攥
{
	public 雜() { }
	public 雜(object p0, object p1) { }
}
public class 霵 : global::攥
{
	public 霵() { }
	public 霵(object p0, object p1) { }
}
public class 鞎 : global::攥
{
	public 鞎() { }
	public 鞎(object p0, object p1) { }
}
public class 鮺
{
	public 鮺() { }
	public virtual dynamic Add(object p0) => default;
	public virtual dynamic FindPanel(object p0) => default;
}
public class 鰓 : global::毀
{
	public 鰓() { }
	public 鰓(object p0) { }
}
public class 뭪
{
	public 뭪() { }
	public virtual dynamic CategoryType { get; set; }
	public virtual dynamic HasMajorGridlines { get; set; }
	public virtual dynamic HasMinorGridlines { get; set; }
	public virtual dynamic __n21c46a61a5a1bff62d72788a(object p0) => default;
	public virtual dynamic __n3dbd8a0ced0f8fcadc81d608() => default;
	public virtual dynamic __n8ef59e451053c3625cb5d1c4() => default;
	public virtual dynamic ⲇ() => default;
}
public class 볎
{
	public 볎() { }
	public virtual dynamic HasDropLines { get; set; }
	public virtual dynamic HasHiLoLines { get; set; }
	public virtual dynamic HasRadarAxisLabels { get; set; }
	public virtual dynamic HasUpDownBars { get; set; }
	public virtual dynamic ず() => default;
	public virtual dynamic 㚜() => default;
}
public enum ArrowheadSizeKind { Medium }
public enum BorderLineStyle { None, Double, Hairline, Medium, Thick, Thin, DashDot, DashDotDot, Dashed, Dotted, MediumDashDot, MediumDashDotDot, MediumDashed, SlantDashDot }
public enum ColorScaleType { Color2, Color3 }
public enum CommandId { Activate, Invalidate, FormatList, FormatOutline, FormatWorksheetTabColor, FindReplace, WorkbookCreateNew, WorkbookView, WorkbookNames, WorkbookProperties, WorkbookWorksheetProperties, WorkbookWorksheetUnhide, WorksheetProperties, WorksheetShowHideParams, WorkbookClose }
public enum CustomShapeType { Basic, FlowChart, Arrows }
public enum EditorFocusKind { ShapeText, CellText }
public enum FocusMode { Default }
public enum GradientColor { FromCenter, FromCornerUpperRight, FromCornerUpperLeft, FromCornerLowerRight, FromCornerLowerLeft }
public enum GradientKind { Linear, Rectangular, Radial, Path }
public static class NumericFormat { public const global::SpreadsheetGear.Windows.Forms.NumberType Integer = global::SpreadsheetGear.Windows.Forms.NumberType.Int32, Double = global::SpreadsheetGear.Windows.Forms.NumberType.Double; }
public class PanelState { }
public enum 㸵 { NarrowShort, NarrowMedium, NarrowLong, MediumShort, MediumMedium, MediumLong, WideShort, WideMedium, WideLong }
public enum 以 { NewWindow, ArrangeWindows, HideWindow, UnhideWindow, SwitchWindow }
public interface IColorSwatchPicker
{
	global::PatternFillInfo SelectedColor { get => default; set { } }
	global::System.Collections.Generic.List<global::PatternFillInfo> Colors { get => default; set { } }
	string Name { get => default; set { } }
}
public interface IControlPrivate
{
	string Name { get => default; set { } }
}
public interface IFillModel
{
	dynamic AllowAutomaticFill() => default;
	dynamic AllowFillGradient() => default;
public class __nd3d5aef8d9089b9a45e08a37 : global::IFillModel
{
	public __nd3d5aef8d9089b9a45e08a37() { }
	public __nd3d5aef8d9089b9a45e08a37(object p0, object p1) { }
}
}
public interface IFocusTarget
{
	bool ContainsFocus { get => default; }
	bool Focused { get => default; }
	bool 㠀() => default;
	bool 㡙() => default;
	dynamic HasFocus() => default;
	dynamic RestoreFocus() => default;
	global::FocusMode FocusMode { get => default; set { } }
	global::SpreadsheetGear.FloatSize Size { get => default; set { } }
	global::SpreadsheetGear.鑺 㢲() => default;
	void Focus() { }
	void SetFocus() { }
	void 㠀(global::SpreadsheetGear.鑺 mode) { }
	void 㤋() { }
}
public interface IRenderable
{
	dynamic Render(object p0) => default;
	dynamic Reset() => default;
}
public interface IShapeImage
{
	dynamic ClearImage() => default;
	dynamic GetImageSize() => default;
	dynamic ResetImage() => default;
}
public interface IToolTipHost
{
	dynamic toolTips { get => default; set { } }
	dynamic view { get => default; set { } }
}
public interface ITreeNode
{
	bool Checked { get => default; set { } }
	bool Expanded { get => default; set { } }
	global::ITreeNode GetNode(int index) => default;
	global::ITreeNode Parent { get => default; }
	int Count { get => default; }
	object Tag { get => default; set { } }
	string Text { get => default; set { } }
	void AddNode(global::ITreeNode node) { }
}
namespace FormatConditionCommands
{
public class ConditionValueCommand
{
	public ConditionValueCommand() { }
	public ConditionValueCommand(object p0, object p1, object p2) { }
	public virtual dynamic SetValue(object p0) => default;
	public virtual dynamic SetValueType(object p0) => default;
}
}
namespace RENNOTIA.Windows.Forms
{
public class ApplyFilterCommand
{
	public ApplyFilterCommand() { }
	public ApplyFilterCommand(object p0, object p1) { }
}
public class AutoFilterToggleCommand
{
	public AutoFilterToggleCommand() { }
	public AutoFilterToggleCommand(object p0, object p1) { }
}
public class AutoFitColumnCommand
{
	public AutoFitColumnCommand() { }
	public AutoFitColumnCommand(object p0, object p1, object p2) { }
}
public class ClearOutlineCommand
{
	public ClearOutlineCommand() { }
	public ClearOutlineCommand(object p0) { }
}
public class ColumnWidthDialog
{
	public ColumnWidthDialog() { }
}
public class DeleteCellsDialog
{
	public DeleteCellsDialog() { }
}
public class DialogJob
{
	public DialogJob() { }
}
public class DpiAndBoundsInfo
{
	public DpiAndBoundsInfo() { }
	public static dynamic Create(object p0) => default;
}
public class EnumDetail<T0>
{
	public EnumDetail() { }
	public EnumDetail(string text, T0 value) { Text = text; Value = value; }
	// The text shown for the enum value and the value itself.
	public string Text { get; }
	public T0 Value { get; }
}
public class GotoDialog
{
	public GotoDialog() { }
}
public class GroupCommand
{
	public GroupCommand() { }
	public GroupCommand(object p0, object p1) { }
}
public class GroupDialog
{
	public GroupDialog() { }
}
public class InsertCellsDialog
{
	public InsertCellsDialog() { }
}
public class OptionsDialog
{
	public OptionsDialog() { }
}
public class OptionsDialogManager
{
	public OptionsDialogManager() { }
	public static dynamic Create(object p0, object p1, object p2, object p3, object p4, object p5) => default;
}
public class PanelCache : global::鮺
{
	public PanelCache() { }
	public PanelCache(object p0) { }
	public virtual dynamic Add(object p0) => default;
	public virtual dynamic DisposeAll() => default;
	public virtual dynamic DisposeAndClear() => default;
	public virtual dynamic FindPanel(object p0) => default;
}
public class RowHeightCommand
{
	public RowHeightCommand() { }
	public RowHeightCommand(object p0, object p1, object p2) { }
}
public class RowHeightDialog
{
	public RowHeightDialog() { }
}
public class RowHideCommand
{
	public RowHideCommand() { }
	public RowHideCommand(object p0, object p1) { }
}
public class RowUnhideCommand
{
	public RowUnhideCommand() { }
	public RowUnhideCommand(object p0, object p1) { }
}
public class SheetProtectionDialog
{
	public SheetProtectionDialog() { }
	public virtual bool GetChartSheetInfo(out string p0, out global::SpreadsheetGear.Permission p1) { p0 = default; p1 = default; return default; }
	public virtual dynamic GetWorksheetInfo(out string p0, out global::SpreadsheetGear.SheetProtection p1, out global::SpreadsheetGear.EnableSelection p2) { p0 = default; p1 = default; p2 = default; return default; }
}
public class SortExplorer
{
	public SortExplorer() { }
	public virtual dynamic InvalidateFlagSortKeyNodes(object p0) => default;
}
public class UiJobAwaiter
{
	public UiJobAwaiter() { }
	public static dynamic Result<T0>(object p0) => default;
	public static dynamic Run(object p0, object p1) => default;
}
public class UngroupCommand
{
	public UngroupCommand() { }
	public UngroupCommand(object p0, object p1) { }
}
public class WebLinks
{
	public WebLinks() { }
	public static dynamic OpenBuyNow() => default;
}
public class WindowUtil
{
	public WindowUtil() { }
	public static dynamic CenterFormOnScreen(object p0) => default;
	public static dynamic ConvertToShapeExplorerList(object p0) => default;
	public static dynamic ScaleSizeUp(object p0, object p1) => default;
	public static dynamic SetDropDownImageScalingSize(object p0) => default;
	public static dynamic SetFormLocationAndSize(object p0, object p1, object p2, object p3, object p4, object p5, object p6) => default;
	public static dynamic ShowDialog(object p0, object p1, object p2) => default;
	public static dynamic ToStringCollection(object p0) => default;
}
public class 胵
{
	public 胵() { }
	public static bool operator !=(global::RENNOTIA.Windows.Forms.胵 a, int b) => default;
	public static bool operator ==(global::RENNOTIA.Windows.Forms.胵 a, int b) => default;
	public static explicit operator global::RENNOTIA.Windows.Forms.胵(int value) => default;
	public static global::RENNOTIA.Windows.Forms.胵 operator &(global::RENNOTIA.Windows.Forms.胵 a, global::RENNOTIA.Windows.Forms.胵 b) => default;
}
public class 靂
{
	public 靂() { }
	public static explicit operator global::RENNOTIA.Windows.Forms.靂(int value) => default;
	public static explicit operator uint(global::RENNOTIA.Windows.Forms.靂 value) => default;
}
public interface IWorkbookDesigner
{
}
}
namespace RENNOTIA.Windows.Forms.Integration
{
public class FontMetricsImpl
{
	public FontMetricsImpl() { }
	public FontMetricsImpl(object p0, object p1, object p2, object p3, object p4, object p5, object p6, object p7, object p8, object p9, object p10) { }
}
public class FontMetricsProvider
{
	public FontMetricsProvider() { }
}
public class FontUtil
{
	public FontUtil() { }
	public static dynamic GetFontStyle(object p0) => default;
	public static dynamic GetFontWeight(object p0) => default;
}
public interface IFontKey
{
	dynamic FontFamilyName { get => default; set { } }
	global::RENNOTIA.Windows.Forms.FontStyles FontStyles { get => default; set { } }
}
}
namespace SpreadsheetGear
{
partial class ActiveValidator { 
	public dynamic CanDoCommandFreezePanes() => default;
	public dynamic CanDoCommandSplit() => default;
	public dynamic CanPerformCommandClear() => default;
	public dynamic CanPerformCommandColumnWidth() => default;
	public dynamic CanPerformCommandConditionalFormat() => default;
	public dynamic CanPerformCommandCopy() => default;
	public dynamic CanPerformCommandCopySheet() => default;
	public dynamic CanPerformCommandCreatePageBreak() => default;
	public dynamic CanPerformCommandCut() => default;
	public dynamic CanPerformCommandDataValidation() => default;
	public dynamic CanPerformCommandDeletePageBreak() => default;
	public dynamic CanPerformCommandDeleteSheet() => default;
	public dynamic CanPerformCommandGoTo() => default;
	public dynamic CanPerformCommandGoalSeek() => default;
	public dynamic CanPerformCommandHideSheet() => default;
	public dynamic CanPerformCommandInsert() => default;
	public dynamic CanPerformCommandInsertChartSheet() => default;
	public dynamic CanPerformCommandInsertColumns() => default;
	public dynamic CanPerformCommandInsertDefinedName() => default;
	public dynamic CanPerformCommandInsertRows() => default;
	public dynamic CanPerformCommandInsertWorksheet() => default;
	public dynamic CanPerformCommandNormalSort() => default;
	public dynamic CanPerformCommandOutlineCommand() => default;
	public dynamic CanPerformCommandPaste() => default;
	public dynamic CanPerformCommandPasteSpecial() => default;
	public dynamic CanPerformCommandPrint(object p0) => default;
	public dynamic CanPerformCommandRenameSheet() => default;
	public dynamic CanPerformCommandResetPrintAreaOnCurrentSheet() => default;
	public dynamic CanPerformCommandRowHeight() => default;
	public dynamic CanPerformCommandSetPrintAreaOnCurrentSheet() => default;
	public dynamic CanPerformCommandSetPrintTitleColumnsOnCurrentSheet() => default;
	public dynamic CanPerformCommandSetPrintTitleRowsOnCurrentSheet() => default;
	public dynamic CanPerformCommandShowCellExplorer() => default;
	public dynamic CanPerformCommandShowShapeExplorer() => default;
	public dynamic CanPerformCommandSplit() => default;
	public dynamic CanPerformCommandToggleAutoFilter() => default;
	public dynamic CanPerformCommandToggleProtectionSheet() => default;
	public dynamic CanPerformCommandToggleProtectionWorkbook() => default;
	public dynamic CanPerformCommandUnhideSheet() => default;
	public dynamic CanPerformCommandZoom() => default;
	public dynamic CanPerformFilterClear() => default;
	public dynamic CanShowAdvancedFilterSetup() => default;
	public dynamic CanUndoCommandFreezePanes() => default;
	public dynamic CanUndoCommandSplit() => default;
	public dynamic ControlAwareOutlineGroupDisplayText() => default;
	public dynamic ControlAwareOutlineUngroupDisplayText() => default;
	public dynamic HasFilterApplied() => default;
	public dynamic IsCreatePageBreakCommand() => default;
	public dynamic IsFreezePanesCommand() => default;
	public dynamic MyActiveSheet { get; set; }
	public dynamic Workbook { get; set; }
	public static implicit operator global::SpreadsheetGear.ActiveValidator(global::SpreadsheetGear.Charts.CommandValidator value) => default;
} 
partial class Application { 
	public static dynamic DoEvents() => default;
} 
partial class CellBounds { 
	public dynamic BottomRow { get; set; }
	public dynamic LeftColumn { get; set; }
	public dynamic RightColumn { get; set; }
	public dynamic TopRow { get; set; }
} 
partial class Color { 
	/// <summary>
	/// This stub's FromArgb returns null whatever it is given. SpreadsheetGear's Color.FromArgb
	/// builds a color from its alpha and base color arguments.
	/// </summary>
	public static dynamic FromArgb(object p0, object p1) => default;
} 
partial class ControlHelper { 
	public static dynamic DrawBorder(object p0, object p1, object p2) => default;
	public static dynamic DrawDropDownArrow(object p0, object p1, object p2, object p3) => default;
	public static dynamic GetAxisFeatures(object p0) => default;
	public static dynamic GetAxisFlags(object p0) => default;
	public static dynamic GetAxisUI(object p0) => default;
	public static dynamic SetListItemsIfChanged(object p0, object p1) => default;
	public static dynamic SetVisibleEnabled(object p0, object p1, object p2) => default;
} 
partial class ExplorerForm { 
	public static implicit operator global::SpreadsheetGear.ExplorerForm(global::爂 value) => default;
} 
partial class Factory { 
	public static dynamic CheckFramework() => default;
	/// <summary>
	/// GetWorkbookSet returns null here, so nothing built from its result ever has a workbook set.
	/// SpreadsheetGear's Factory.GetWorkbookSet creates a new, empty workbook set each time it is
	/// called.
	/// </summary>
	public static dynamic GetWorkbookSet(object p0) => default;
} 
partial class RangeHelper { 
	public static dynamic Contains(object p0, object p1) => default;
	public static dynamic EmptyRange(object p0) => default;
	public static dynamic IndexOf(object p0, object p1) => default;
} 
partial class RenderContext { 
	public dynamic CreateBrush(object p0, object p1) => default;
	public dynamic CreatePen(object p0, object p1) => default;
	public dynamic GetCellSize() => default;
	public dynamic IsReady(object p0) => default;
	public dynamic Scale(object p0) => default;
	public static dynamic GetOrCreate(object p0, ref global::SpreadsheetGear.RenderContext p1) => default;
} 
partial class RenderRequest { 
	public dynamic SetRepaintNeeded(object p0) => default;
} 
partial class TaskHelper { 
	public static dynamic Forget(object p0) => default;
	public static dynamic GetResult<T0>(object p0) => default;
	public static dynamic GetResult<T0>(object p0, object p1) => default;
	public static dynamic Result<T0>(object p0, object p1) => default;
} 
partial class UiContext { 
	public dynamic IsEditing() => default;
	public dynamic Styles { get; set; }
} 
partial class UiTask { 
	public static dynamic Wait(object p0, object p1) => default;
	public static dynamic Wait<T0>(object p0, object p1) => default;
} 
partial class ValueList<T0> { 
	public dynamic Initialize(object p0) => default;
} 
partial class Workbook { 
	public static implicit operator global::SpreadsheetGear.Windows.Controls.Workbook(global::SpreadsheetGear.Workbook value) => default;
} 
partial class WorkbookView { 
	public dynamic ActiveUIManagerInternal { get; set; }
	public dynamic Controls { get; set; }
	public dynamic CreateGraphics() => default;
	public dynamic Cursor { get; set; }
	public dynamic FireShowErrorAsync(object p0, object p1, object p2) => default;
	public dynamic Focus() => default;
	public dynamic GetRenderContext() => default;
	public dynamic GetWindowInfo() => default;
	public dynamic Integration { get; set; }
	public dynamic OwnerWindow { get; set; }
	public dynamic SheetExtraBrush { get; set; }
	public dynamic Theme { get; set; }
	public dynamic WithUIJobAndLock<T0>(object p0, object p1) => default;
} 
partial class WorksheetImpl { 
	public dynamic IsDisposed { get; set; }
} 
partial class 㯆 { 
	public dynamic __nbc987b8a2ef6c371173c3c4c() => default;
	public dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
} 
partial class 勅 { 
	public dynamic 㛵() => default;
	public dynamic 㴷() => default;
} 
partial class 瘻 { 
	public dynamic __nb1fc52e581a17bb45e0b942f() => default;
	public dynamic __nbc987b8a2ef6c371173c3c4c() => default;
} 
partial interface IChartSheet { 
	dynamic ProtectContents { get => default; set { } }
	dynamic ProtectDrawingObjects { get => default; set { } }
	dynamic WindowInfo { get => default; set { } }
	dynamic WindowInfos { get => default; set { } }
} 
partial interface IChartSheetWindowInfo { 
	dynamic ZoomToFit { get => default; set { } }
} 
partial interface IFindReplaceDialog { 
	void ClearReplaceAndFocusFind() { }
	void FocusFind() { }
} 
partial interface IFormatCondition { 
	/// <summary>
	/// Each property in this interface is a default interface member. A class that implements
	/// IFormatCondition without declaring the property gets this body, which reads null and drops
	/// any value set. The property is also reachable only through the interface type.
	/// </summary>
	dynamic AboveAverage { get => default; set { } }
	/// <summary>
	/// AppliesTo reads null here and ignores a new range. In SpreadsheetGear,
	/// IFormatCondition.AppliesTo gives the range the condition formats.
	/// </summary>
	global::SpreadsheetGear.IRange AppliesTo { get => default; set { } }
	dynamic ColorScale { get => default; set { } }
	dynamic Databar { get => default; set { } }
	/// <summary>
	/// Formula1, and Formula2 below, read null and drop what is set. SpreadsheetGear's
	/// IFormatCondition returns the condition's formula text and keeps a new formula when one is
	/// set.
	/// </summary>
	string Formula1 { get => default; set { } }
	string Formula2 { get => default; set { } }
	/// <summary>
	/// Operator reads as the enum's default, Between, and ignores assignment. SpreadsheetGear gives
	/// the comparison operator the condition was created with.
	/// </summary>
	global::SpreadsheetGear.FormatConditionOperator Operator { get => default; set { } }
	bool StopIfTrue { get => default; set { } }
	dynamic Top10 { get => default; set { } }
	dynamic Type { get => default; set { } }
	dynamic UniqueValues { get => default; set { } }
} 
partial interface IInterior { 
	dynamic ColorDefined { get => default; set { } }
	dynamic GradientDefined { get => default; set { } }
	dynamic PatternColorDefined { get => default; set { } }
	dynamic PatternDefined { get => default; set { } }
} 
partial interface IName { 
	/// <summary>
	/// RefersTo reads null and drops what is set. SpreadsheetGear's IName.RefersTo gives the name's
	/// formula and changes what the name refers to when set.
	/// </summary>
	dynamic RefersTo { get => default; set { } }
} 
partial interface INames { 
	dynamic Contains(object p0) => default;
} 
partial interface IPageSetup { 
	/// <summary>
	/// Every page setup property in this interface reads null and ignores what is set, so a page
	/// setup dialog built on it never shows saved values. In SpreadsheetGear's IPageSetup, margins,
	/// headers, footers, centering, fit-to-pages, print order, gridlines, headings and zoom keep
	/// the value last set and read it back.
	/// </summary>
	dynamic BottomMargin { get => default; set { } }
	dynamic CenterFooter { get => default; set { } }
	dynamic CenterFooterPicture { get => default; set { } }
	dynamic CenterHeader { get => default; set { } }
	dynamic CenterHeaderPicture { get => default; set { } }
	dynamic CenterHorizontally { get => default; set { } }
	dynamic CenterVertically { get => default; set { } }
	dynamic FirstPageNumber { get => default; set { } }
	dynamic FitToPages { get => default; set { } }
	dynamic FitToPagesTall { get => default; set { } }
	dynamic FitToPagesWide { get => default; set { } }
	dynamic FooterMargin { get => default; set { } }
	dynamic HeaderMargin { get => default; set { } }
	dynamic LeftFooter { get => default; set { } }
	dynamic LeftFooterPicture { get => default; set { } }
	dynamic LeftHeader { get => default; set { } }
	dynamic LeftHeaderPicture { get => default; set { } }
	dynamic LeftMargin { get => default; set { } }
	dynamic Order { get => default; set { } }
	dynamic PrintComments { get => default; set { } }
	dynamic PrintGridlines { get => default; set { } }
	dynamic PrintHeadings { get => default; set { } }
	dynamic RightFooter { get => default; set { } }
	dynamic RightFooterPicture { get => default; set { } }
	dynamic RightHeader { get => default; set { } }
	dynamic RightHeaderPicture { get => default; set { } }
	dynamic RightMargin { get => default; set { } }
	dynamic TopMargin { get => default; set { } }
	dynamic Zoom { get => default; set { } }
} 
partial interface IRange { 
	dynamic AreaCount { get => default; set { } }
	dynamic CellCount { get => default; set { } }
	/// <summary>
	/// FormatConditions reads null here. SpreadsheetGear's IRange.FormatConditions gives the
	/// conditional formats collection of the range.
	/// </summary>
	dynamic FormatConditions { get => default; set { } }
	/// <summary>
	/// HasFormula reads null and ignores assignment. SpreadsheetGear's IRange.HasFormula tells
	/// whether the range's cells hold formulas.
	/// </summary>
	dynamic HasFormula { get => default; set { } }
	dynamic LockedDefined { get => default; set { } }
	dynamic ValidationDefined { get => default; set { } }
} 
partial interface ISheet { 
	dynamic EvaluateRange(object p0) => default;
} 
partial interface ITextEditor { 
	bool IsRichText { get => default; }
	global::SpreadsheetGear.IFont SelectionFont { get => default; }
	void FormatCharacters(int start, int length) { }
	void SetEditText(global::EditText editText) { }
} 
partial interface IWorkbook { 
	dynamic BuiltinDocumentProperties { get => default; set { } }
	/// <summary>
	/// Colors reads null and drops what is set. SpreadsheetGear's IWorkbook.Colors gives the
	/// workbook's color palette.
	/// </summary>
	dynamic Colors { get => default; set { } }
	dynamic DisplayDrawingObjects { get => default; set { } }
	/// <summary>
	/// FileFormat reads null here. SpreadsheetGear's IWorkbook.FileFormat gives the format the
	/// workbook was opened or saved in.
	/// </summary>
	dynamic FileFormat { get => default; set { } }
	dynamic IconSets { get => default; set { } }
	dynamic SaveLinkValues { get => default; set { } }
	/// <summary>
	/// WindowInfo, and WindowInfos below, read null. SpreadsheetGear's IWorkbook.WindowInfo gives
	/// the window settings of the workbook, such as whether its tabs are shown.
	/// </summary>
	dynamic WindowInfo { get => default; set { } }
	dynamic WindowInfos { get => default; set { } }
} 
partial interface IWorkbookSet { 
	/// <summary>
	/// Every workbook set setting in this interface reads null and ignores what is set. In
	/// SpreadsheetGear's IWorkbookSet, settings such as Calculation, Iteration, MaxIterations,
	/// MaxChange, ReferenceStyle, DefaultFontName and DefaultFontSize keep the value last set. They
	/// also govern how every workbook in the set calculates and displays.
	/// </summary>
	dynamic AltStartupPath { get => default; set { } }
	dynamic CalculateBeforeSave { get => default; set { } }
	/// <summary>
	/// Calculation is typed dynamic and reads null, not a member of the Calculation enum.
	/// SpreadsheetGear's IWorkbookSet.Calculation gives and switches the set's calculation mode
	/// (automatic, manual or semi-automatic).
	/// </summary>
	dynamic Calculation { get => default; set { } }
	dynamic CalculationOnDemand { get => default; set { } }
	dynamic DefaultFontName { get => default; set { } }
	dynamic DefaultFontSize { get => default; set { } }
	dynamic GetAddress(object p0, object p1) => default;
	dynamic Iteration { get => default; set { } }
	dynamic LibraryPath { get => default; set { } }
	dynamic MaxChange { get => default; set { } }
	dynamic MaxIterations { get => default; set { } }
	dynamic NeverRecalc { get => default; set { } }
	dynamic ReferenceStyle { get => default; set { } }
	dynamic SheetsInNewWorkbook { get => default; set { } }
	dynamic StartupPath { get => default; set { } }
} 
partial interface IWorkbookWindowInfo { 
	/// <summary>
	/// DisplayWorkbookTabs reads null and drops what is set. SpreadsheetGear's
	/// IWorkbookWindowInfo.DisplayWorkbookTabs shows or hides the sheet tabs and keeps the setting.
	/// </summary>
	dynamic DisplayWorkbookTabs { get => default; set { } }
} 
partial interface IWorkbooks { 
	/// <summary>
	/// The enumerator yields nothing, so a foreach over the workbooks never runs its body and a
	/// count taken this way is always zero. SpreadsheetGear's IWorkbooks enumerates each open
	/// workbook of the set.
	/// </summary>
	global::System.Collections.Generic.IEnumerator<dynamic> GetEnumerator() { yield break; }
} 
partial interface IWorksheet { 
	/// <summary>
	/// Index reads null here. SpreadsheetGear's IWorksheet.Index gives the sheet's position in the
	/// workbook's sheets.
	/// </summary>
	dynamic Index { get => default; set { } }
	dynamic IsDisposed { get => default; set { } }
	/// <summary>
	/// Names reads null, so a lookup on it fails at run time. SpreadsheetGear's IWorksheet.Names
	/// gives the names defined at worksheet scope.
	/// </summary>
	dynamic Names { get => default; set { } }
	dynamic Protection { get => default; set { } }
	/// <summary>
	/// Visible reads null and ignores assignment, so hiding a sheet through it has no effect.
	/// SpreadsheetGear's IWorksheet.Visible gives and sets whether the sheet is visible, hidden or
	/// very hidden.
	/// </summary>
	dynamic Visible { get => default; set { } }
	/// <summary>
	/// WindowInfo reads null. SpreadsheetGear's IWorksheet.WindowInfo gives the sheet's window
	/// settings, such as zoom, gridlines and frozen panes.
	/// </summary>
	dynamic WindowInfo { get => default; set { } }
	dynamic WindowInfos { get => default; set { } }
} 
public class ActivationInfo
{
	public ActivationInfo() { }
	public static dynamic Create(object p0, object p1, object p2, object p3, object p4, object p5) => default;
}
public class ActiveCellLayout
{
	public ActiveCellLayout() { }
	public virtual dynamic GetCellBounds() => default;
}
public class AddConditionCommand
{
	public AddConditionCommand() { }
	public AddConditionCommand(object p0, object p1, object p2, object p3, object p4, object p5) { }
}
public class AddHyperlinkCommand
{
	public AddHyperlinkCommand() { }
	public AddHyperlinkCommand(object p0) { }
}
public class AddNameCommand
{
	public AddNameCommand() { }
	public AddNameCommand(object p0, object p1, object p2) { }
}
public class AddWorksheetCommand
{
	public AddWorksheetCommand() { }
	public AddWorksheetCommand(object p0, object p1) { }
}
public class ApplicationOptions : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
	public ApplicationOptions() { }
	public static implicit operator global::SpreadsheetGear.ApplicationOptions(global::爂 value) => default;
}
public class ArrayEx
{
	public ArrayEx() { }
	public static dynamic CheckChildren(object p0) => default;
	public static dynamic CheckParents(object p0) => default;
}
public class AutoFilterDialogInfo
{
	public AutoFilterDialogInfo() { }
	public virtual dynamic GetCriteria() => default;
	public virtual dynamic GetDefaultCriteria() => default;
	public virtual dynamic GetDefaultOperator() => default;
	public virtual dynamic GetFieldIndex() => default;
	public virtual dynamic GetFieldName() => default;
	public virtual dynamic GetOperator() => default;
}
public class AutoShapeTypeBinder
{
	public AutoShapeTypeBinder() { }
	public AutoShapeTypeBinder(object p0, object p1, object p2) { }
	public virtual dynamic Refresh() => default;
}
public class AxisDateScaleCommand
{
	public AxisDateScaleCommand() { }
	public AxisDateScaleCommand(object p0, object p1) { }
	public virtual dynamic ModifyBaseUnit(object p0, object p1) => default;
	public virtual dynamic ModifyMajorUnit(object p0, object p1, object p2) => default;
	public virtual dynamic ModifyMaximum(object p0, object p1) => default;
	public virtual dynamic ModifyMinimum(object p0, object p1) => default;
	public virtual dynamic ModifyMinorUnit(object p0, object p1, object p2) => default;
}
public class AxisScaleCommand
{
	public AxisScaleCommand() { }
	public AxisScaleCommand(object p0, object p1) { }
	public virtual dynamic SetTickLabelSpacing(object p0, object p1) => default;
	public virtual dynamic SetTickMarkSpacing(object p0) => default;
}
public class BaseItemRangeOverlay : global::SpreadsheetGear.ActiveCellLayout
{
	public BaseItemRangeOverlay() { }
	public virtual dynamic GetEditBounds() => default;
}
public class BordersIndex
{
	public BordersIndex() { }
	public static dynamic EdgeBottom { get; set; }
	public static dynamic EdgeLeft { get; set; }
	public static dynamic EdgeRight { get; set; }
	public static dynamic EdgeTop { get; set; }
	public static dynamic InsideHorizontal { get; set; }
	public static dynamic InsideVertical { get; set; }
	public static explicit operator global::SpreadsheetGear.BordersIndex(int value) => default;
}
public class BuiltinDocumentPropertiesImpl
{
	public BuiltinDocumentPropertiesImpl() { }
	public virtual dynamic TryLoadFromDocument(object p0, object p1) => default;
}
public class CellEditHandler
{
	public CellEditHandler() { }
	internal virtual global::SpreadsheetGear.EditState GetEditState() => default;
	internal virtual global::SpreadsheetGear.IEditControl GetEditControl() => default;
	internal virtual global::System.Threading.Tasks.Task BeginEditAsync(global::UiJob job) => default;
	internal virtual global::System.Threading.Tasks.Task PrepareAsync(global::UiJob job) => default;
	internal virtual void Attach(global::SpreadsheetGear.ScreenOverlays.ActiveCellOverlay activeCellOverlay) { }
	internal virtual void Detach() { }
	internal virtual void OnScreenUpdate(object sender, global::SpreadsheetGear.ActiveCellLayout layout) { }
	internal virtual void Release() { }
	internal virtual void UpdateVisibility(bool scheduleLayout) { }
	public CellEditHandler(object p0) { }
	public virtual dynamic Attach(object p0) => default;
	public virtual dynamic BeginEditAsync(object p0) => default;
	public virtual dynamic GetContext() => default;
	public virtual dynamic GetControl() => default;
	public virtual dynamic GetView() => default;
	public virtual dynamic IsEditorVisible() => default;
	public virtual dynamic IsIgnoredSender(object p0) => default;
public class EditContext
{
	public EditContext() { }
	public virtual dynamic GetLayout(object p0, object p1, object p2) => default;
}
}
public class CellMetrics
{
	public CellMetrics() { }
	public virtual dynamic CellRect(object p0, object p1, object p2) => default;
	public virtual dynamic FindScrollColumn(object p0, object p1, object p2) => default;
	public virtual dynamic FindScrollRow(object p0, object p1, object p2) => default;
public enum RectMode { Full }
}
public class CellReferenceUtility
{
	public CellReferenceUtility() { }
	public static dynamic ColumnTextFromIndex(object p0, object p1) => default;
}
public class CellTextBox : global::SpreadsheetGear.IEditControl
{
	public CellTextBox() { }
	public CellTextBox(object p0) { }
}
public class CellsCellEditor : global::SpreadsheetGear.EditorView
{
	public CellsCellEditor() { }
	public CellsCellEditor(object p0, object p1) { }
}
public class CellsEditor : global::SpreadsheetGear.EditorView
{
	public CellsEditor() { }
	public CellsEditor(object p0) { }
}
public class CellsRowColumnView : global::SpreadsheetGear.RowColumnView
{
	public CellsRowColumnView() { }
	public CellsRowColumnView(object p0, object p1) { }
}
public class CellsSelectionView : global::SpreadsheetGear.SelectionView
{
	public CellsSelectionView() { }
	public CellsSelectionView(object p0) { }
}
public class CharactersImpl
{
	public CharactersImpl() { }
	public virtual dynamic GetFontInfo() => default;
}
public class Chart : global::SpreadsheetGear.Charts.IChart
{
	public Chart() { }
}
public class ChartAxis
{
	public ChartAxis() { }
	public virtual dynamic AxisInfo { get; set; }
	public virtual dynamic Chart { get; set; }
	public virtual dynamic GetCrossingAxis(object p0) => default;
	public virtual dynamic HasAxis() => default;
}
public class ChartAxisImpl
{
	public ChartAxisImpl() { }
	public virtual dynamic AxisGroup { get; set; }
	public virtual dynamic Chart { get; set; }
	public virtual dynamic GetCrossAxis(object p0) => default;
	public virtual dynamic HasAxis { get; set; }
}
public class ChartHelper
{
	public ChartHelper() { }
	public static dynamic GetGroup(object p0) => default;
	public static dynamic IsReference(object p0) => default;
}
public class ChartRootNode
{
	public ChartRootNode() { }
	public ChartRootNode(object p0) { }
	public virtual dynamic UpdateAxes() => default;
	public virtual dynamic UpdateSeries() => default;
	public virtual dynamic UpdateSeriesValues() => default;
}
public class ChartToolBoxContext : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
	public ChartToolBoxContext() { }
	public static implicit operator global::SpreadsheetGear.ChartToolBoxContext(global::爂 value) => default;
}
public class ClearValidationCommand
{
	public ClearValidationCommand() { }
	public ClearValidationCommand(object p0) { }
}
public class ColorConversions
{
	public ColorConversions() { }
	public static dynamic FillColor(object p0) => default;
	public static dynamic FontColor(object p0) => default;
}
public class ColorMenuTag
{
	public ColorMenuTag() { }
	public virtual dynamic GetColor() => default;
}
public class CommandBars
{
	public CommandBars() { }
	public static dynamic IsLast(object p0) => default;
	public static dynamic PostRouteCommandBarEvents(object p0) => default;
}
public class CommandState
{
	public CommandState() { }
	public virtual dynamic CommandId { get; set; }
	public virtual dynamic OutlineChangeState { get; set; }
	public virtual dynamic TabColorChangeState { get; set; }
	public virtual dynamic WorkbookCloseState { get; set; }
	public virtual dynamic WorkbookCreateNewState { get; set; }
}
public class CommandTarget : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
	public CommandTarget() { }
	public static implicit operator global::SpreadsheetGear.CommandTarget(global::爂 value) => default;
}
public class ConditionCommand
{
	public ConditionCommand() { }
	public ConditionCommand(object p0, object p1) { }
}
public class ConditionalFormatTagType
{
	public ConditionalFormatTagType() { }
public class __nbc987b8a2ef6c371173c3c4c
{
	public __nbc987b8a2ef6c371173c3c4c() { }
}
}
public class ContainerPanel : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
	public ContainerPanel() { }
	public static implicit operator global::SpreadsheetGear.ContainerPanel(global::爂 value) => default;
}
public class ControlFormatBinder
{
	public ControlFormatBinder() { }
	public ControlFormatBinder(object p0, object p1, object p2, object p3, object p4, object p5, object p6, object p7, object p8, object p9, object p10, object p11) { }
	public virtual dynamic Refresh() => default;
}
public partial class ControlPanelState : global::PanelState
{
	public ControlPanelState() { }
	public virtual dynamic SelectedIndex() => default;
	public virtual dynamic SetSelectedIndex(object p0) => default;
	public virtual dynamic SetValidationProperties(object p0) => default;
	public virtual dynamic ValidationProperties() => default;
}
public class ControlUtility
{
	public ControlUtility() { }
	public static dynamic SetBounds(object p0, object p1, object p2, object p3, object p4) => default;
	public static dynamic SetVisibleEnabled(object p0, object p1, object p2) => default;
}
public class Conversions
{
	public Conversions() { }
	public static dynamic CursorKindToCursor(object p0) => default;
	public static dynamic SetCheckBoxState(object p0, object p1, object p2, object p3) => default;
	public static dynamic SetListItemsIfChanged(object p0, object p1) => default;
	public static dynamic SetRadioChecked(object p0, object p1, object p2) => default;
	public static dynamic ToMouseInfo(object p0) => default;
}
public class CopySheetCommand
{
	public CopySheetCommand() { }
	public CopySheetCommand(object p0, object p1, object p2) { }
}
public class CursorKind
{
	public CursorKind() { }
}
public class CustomPropertiesImpl
{
	public CustomPropertiesImpl() { }
	public virtual dynamic Contains(object p0) => default;
	public virtual dynamic GetCount() => default;
	public virtual dynamic GetItem(object p0) => default;
}
public class CustomPropertyImpl
{
	public CustomPropertyImpl() { }
	public virtual dynamic GetName() => default;
	public virtual dynamic GetOwner() => default;
}
public class DataBarColorCommand
{
	public DataBarColorCommand() { }
	public DataBarColorCommand(object p0, object p1) { }
	public virtual dynamic SetBarColor(object p0) => default;
	public virtual dynamic SetBorderColor(object p0) => default;
	public virtual dynamic SetNegativeBorderColor(object p0) => default;
	public virtual dynamic SetNegativeColor(object p0) => default;
}
public class DataBarOptionCommand
{
	public DataBarOptionCommand() { }
	public DataBarOptionCommand(object p0, object p1) { }
	public virtual dynamic SetBorderType(object p0) => default;
	public virtual dynamic SetFillType(object p0) => default;
	public virtual dynamic SetNegativeBorderColorType(object p0) => default;
	public virtual dynamic SetNegativeColorType(object p0) => default;
}
public class DataSeriesCommand
{
	public DataSeriesCommand() { }
	public DataSeriesCommand(object p0, object p1, object p2, object p3, object p4, object p5, object p6) { }
}
public class DateSerial
{
	public DateSerial() { }
	public static dynamic IsValid(object p0, object p1) => default;
	public static dynamic ToTicks(object p0, object p1) => default;
}
public class DateTimeUtility
{
	public DateTimeUtility() { }
	public static dynamic AdjustDateTimeToDate1904(object p0, object p1) => default;
	public static dynamic IsDateInTimeSpanRange(object p0, object p1) => default;
}
public class DeleteCustomPropertyCommand
{
	public DeleteCustomPropertyCommand() { }
	public DeleteCustomPropertyCommand(object p0, object p1) { }
}
public class DeleteNameCommand
{
	public DeleteNameCommand() { }
	public DeleteNameCommand(object p0, object p1) { }
}
public class DeleteSheetCommand
{
	public DeleteSheetCommand() { }
	public DeleteSheetCommand(object p0) { }
}
public class Designer : global::爂
{
	public Designer() { }
	public virtual dynamic ActivateMainWindow() => default;
	public virtual dynamic GetFormManager() => default;
	public virtual dynamic GetSession() => default;
}
public class DesignerBase : global::SpreadsheetGear.Designer
{
	public DesignerBase() { }
	public virtual dynamic SyncRoot { get; set; }
}
public class DesignerDialogManager
{
	public DesignerDialogManager() { }
	public virtual dynamic CloseDialogs() => default;
	public virtual dynamic Execute(object p0, object p1) => default;
	public virtual dynamic GetDialogs() => default;
}
public class DesignerSelectionManager : global::SpreadsheetGear.SelectionManager
{
	public DesignerSelectionManager() { }
	public virtual dynamic AddShape(object p0, object p1) => default;
	public virtual dynamic CreateChart(object p0, object p1) => default;
	public virtual dynamic Delete(object p0) => default;
	public virtual dynamic DeleteNotes(object p0) => default;
	public virtual dynamic DeleteSelection(object p0, object p1) => default;
	public virtual dynamic GetCenterButton(object p0) => default;
	public virtual dynamic GetContext(object p0, object p1) => default;
	public virtual dynamic GetFormControl(object p0, object p1) => default;
	public virtual dynamic GetFormulaAutoCorrectButton(object p0) => default;
	public virtual dynamic GetRangeHeader(object p0) => default;
	public virtual dynamic GetRangeHeaderColumn(object p0) => default;
	public virtual dynamic GetTopBorder(object p0) => default;
	public virtual dynamic GetWorksheetTab(object p0, object p1) => default;
	public virtual dynamic InsertComment(object p0) => default;
	public virtual dynamic InsertPicture(object p0, object p1) => default;
	public virtual dynamic InsertTextBox(object p0) => default;
	public virtual dynamic PageSetup(object p0) => default;
	public virtual dynamic RequestFormatSelection(object p0) => default;
	public virtual dynamic RequestHyperlinkManipulation(object p0) => default;
	public virtual dynamic SelectPerformCreateAutoShape(object p0, object p1) => default;
	public virtual dynamic SelectPerformCreateFormControl(object p0, object p1) => default;
	public virtual dynamic SelectPerformCreateLine(object p0) => default;
}
public class DialogCommands
{
	public DialogCommands() { }
public class ReplaceCommand
{
	public ReplaceCommand() { }
	public ReplaceCommand(object p0, object p1, object p2, object p3, object p4, object p5, object p6, object p7) { }
}
}
public class DialogUtil
{
	public DialogUtil() { }
	public static dynamic GetPageSetup(object p0) => default;
	public static dynamic SelectPictureFile() => default;
}
public class DocumentProperty
{
	public DocumentProperty() { }
	public static dynamic ValidateValue(ref object p0, object p1, object p2) => default;
	public static dynamic cxDefaultDate { get; set; }
	public static dynamic cxMaxDate { get; set; }
	public static dynamic cxMinDate { get; set; }
	public virtual dynamic NameEx { get; set; }
	public virtual dynamic Value { get; set; }
	public virtual dynamic Workbook { get; set; }
}
public class DrawingMode
{
	public DrawingMode() { }
}
public class DrawingModeHandler
{
	public DrawingModeHandler() { }
	public static dynamic CreateDrawingMode(object p0, object p1, object p2, object p3) => default;
	public static dynamic CreateShapeEditMode(object p0, object p1, object p2, object p3) => default;
}
public class DropDownModel
{
	public DropDownModel() { }
	public virtual dynamic Refresh() => default;
}
public class EditorSelection
{
	public EditorSelection() { }
	public virtual dynamic __n31bf2dd0fe11c38dfb1669b9() => default;
	public virtual dynamic __n3acd49dc108b274cd968b1cf() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(ref global::SpreadsheetGear.HAlign p0, ref global::SpreadsheetGear.VAlign p1, ref bool p2) => default;
}
public class EditorView
{
	public EditorView() { }
}
public class ExcelFile
{
	public ExcelFile() { }
}
public class ExcelValue
{
	public ExcelValue() { }
	public virtual dynamic ErrorType { get; set; }
	public virtual dynamic Value { get; set; }
}
public class ExceptionEventArgs
{
	public ExceptionEventArgs() { }
	public virtual dynamic Buttons { get; set; }
	public virtual dynamic Caption { get; set; }
	public virtual dynamic DefaultButton { get; set; }
	public virtual dynamic DialogResult { get; set; }
	public virtual dynamic Icon { get; set; }
}
public class ExplorerActivateInfo
{
	public ExplorerActivateInfo() { }
	public static dynamic Create(object p0, object p1, object p2, object p3, object p4, object p5) => default;
}
public class ExplorerContext
{
	public ExplorerContext() { }
	public virtual dynamic WorkbookSet { get; set; }
}
public class ExtensionMethods
{
	public ExtensionMethods() { }
	public static dynamic GetPageSetup(object p0) => default;
}
public class FillCommands
{
	public FillCommands() { }
public class Down
{
	public Down() { }
	public Down(object p0) { }
}
public class Left
{
	public Left() { }
	public Left(object p0) { }
}
public class Right
{
	public Right() { }
	public Right(object p0) { }
}
public class Up
{
	public Up() { }
	public Up(object p0) { }
}
}
public class FillLinePanel
{
	public FillLinePanel() { }
	public FillLinePanel(object p0) { }
}
public class FillNode
{
	public FillNode() { }
	public FillNode(object p0, object p1) { }
	public static implicit operator string(global::SpreadsheetGear.FillNode value) => default;
}
public class FloatSize
{
	public FloatSize() { }
	public FloatSize(object p0, object p1) { }
	public virtual dynamic Height { get; set; }
	public virtual dynamic Width { get; set; }
}
public class FontOptions : global::SpreadsheetGear.Windows.Forms.FontPanelOptions
{
	public FontOptions() { }
	public FontOptions(object p0) { }
}
public class FormEventArgs
{
	public FormEventArgs() { }
}
public class FormHelper
{
	public FormHelper() { }
	public static dynamic ConditionValueToText(object p0, object p1) => default;
	public static dynamic ConditionValueTypeToText(object p0) => default;
	public static dynamic DataBarBorderTypeToText(object p0) => default;
	public static dynamic DataBarFillTypeToText(object p0) => default;
	public static dynamic DataBarNegativeColorToText(object p0) => default;
	public static dynamic ParseConditionValue(object p0, object p1, object p2) => default;
	public static dynamic ParseConditionValueType(object p0, object p1) => default;
	public static dynamic ParseDataBarBorderType(object p0) => default;
	public static dynamic ParseDataBarFillType(object p0) => default;
	public static dynamic ParseDataBarNegativeColor(object p0) => default;
	public static dynamic SelectItem(object p0, object p1, object p2) => default;
	public static dynamic SetBindingText(object p0, object p1) => default;
	public static dynamic SetListItems(object p0, object p1) => default;
	public static dynamic SetSwatchColor(object p0, object p1, object p2) => default;
	public static dynamic ToTextList(object p0) => default;
	public static global::SpreadsheetGear.ConditionValueTypes[] ConditionValueDataBarMaxTypesList { get; set; }
	public static global::SpreadsheetGear.ConditionValueTypes[] ConditionValueDataBarMinTypesList { get; set; }
	public static global::SpreadsheetGear.DataBarBorderType[] DataBarBorderTypeList { get; set; }
	public static global::SpreadsheetGear.DataBarFillType[] DataBarFillTypeList { get; set; }
	public static global::SpreadsheetGear.DataBarNegativeColorType[] DataBarNegativeColorTypeList { get; set; }
}
public class FormOptions
{
	public FormOptions() { }
	public virtual dynamic IsModal() => default;
}
public class FormatColor
{
	public FormatColor() { }
	public virtual dynamic GetColor() => default;
}
public class FormatCondition : global::SpreadsheetGear.IFormatCondition
{
	public FormatCondition() { }
	public virtual dynamic GetTag() => default;
}
public class FormatOverlay : global::SpreadsheetGear.ActiveCellLayout
{
	public FormatOverlay() { }
	public virtual dynamic GetEffectiveHAlign() => default;
	public virtual dynamic GetIsRightToLeft() => default;
}
public class GraphicsScaling
{
	public GraphicsScaling() { }
	public static dynamic Get(object p0) => default;
	public virtual dynamic GetDropDownPadding() => default;
	public virtual dynamic GetMaxDropDownWidth() => default;
	public virtual dynamic GetScaledDimension(object p0) => default;
	public virtual dynamic GetScrollBarWidth() => default;
	public virtual dynamic GetUnscaledDimension(object p0) => default;
}
public class Hyperlink2
{
	public Hyperlink2() { }
	public virtual dynamic Address { get; set; }
	public virtual dynamic EmailSubject { get; set; }
	public virtual dynamic HasHyperlink { get; set; }
	public virtual dynamic IsSameAs(object p0) => default;
	public virtual dynamic LinkType { get; set; }
	public virtual dynamic ScreenTip { get; set; }
	public virtual dynamic SubAddress { get; set; }
	public virtual dynamic TextToDisplay { get; set; }
}
public class IconMenuTag
{
	public IconMenuTag() { }
	public virtual dynamic GetIcon() => default;
}
public class IconSetGalleryItem
{
	public IconSetGalleryItem() { }
	public IconSetGalleryItem(object p0, object p1, object p2) { }
	private global::System.Drawing.Rectangle bounds;
	public void Bounds(global::System.Drawing.Rectangle value) => bounds = value;
}
public class IconSetPanel
{
	public IconSetPanel() { }
	public IconSetPanel(object p0) { }
	public virtual dynamic RefreshPanel() => default;
}
public class ImportExportUtil
{
	public ImportExportUtil() { }
	public static dynamic EnsureAbsoluteMailTo(object p0, object p1) => default;
	public static dynamic EnsureUri(object p0) => default;
	public static dynamic RemoveMailto(object p0) => default;
}
public class InteriorOptions : global::SpreadsheetGear.Windows.Forms.IFillSource
{
	public InteriorOptions() { }
	public InteriorOptions(object p0) { }
}
public class InternalShape
{
	public InternalShape() { }
public enum Kind { DropDownButton, DropDownList }
}
public class ItemPainter : global::阷
{
	public ItemPainter() { }
	public ItemPainter(object p0) { }
	public virtual dynamic Setup(object p0, object p1, object p2) => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1, object p2) => default;
public interface IPaintItem
{
	global::PixelRectangle GetIconBounds() => default;
	global::SpreadsheetGear.HAlign GetHorizontalAlignment() => default;
	global::SpreadsheetGear.HAlign __n3acd49dc108b274cd968b1cf() => default;
	global::SpreadsheetGear.ItemPainter.IconPaintHandle GetIconHandle() => default;
	global::SpreadsheetGear.ItemPainter.IconPaintHandle __nbc987b8a2ef6c371173c3c4c() => default;
	global::SpreadsheetGear.VAlign GetVerticalAlignment() => default;
	global::SpreadsheetGear.VAlign __na51d692a2a39900fb89d01f7() => default;
	global::鄀 __n21c46a61a5a1bff62d72788a() => default;
}
public enum IconPaintHandle { None }
}
public class ItemRange
{
	public ItemRange() { }
	public virtual dynamic GetHeight() => default;
	public virtual dynamic GetLeft() => default;
	public virtual dynamic GetTop() => default;
	public virtual dynamic GetWidth() => default;
}
public class ItemRenderer
{
	public ItemRenderer() { }
}
public class JobAccess
{
	public JobAccess() { }
	public static dynamic Resolve<T0>(object p0, object p1) => default;
}
public class JobSync
{
	public JobSync() { }
	public static dynamic Wait(object p0, object p1) => default;
	public static dynamic Wait<T0>(object p0, object p1) => default;
}
public class LayoutContext
{
	public LayoutContext() { }
}
public class LocaleInfo
{
	public LocaleInfo() { }
}
public class MenuItemStyle
{
	public MenuItemStyle() { }
}
public class MenuUtils
{
	public MenuUtils() { }
	public static dynamic RemoveFocusRectangles(object p0) => default;
	public static dynamic RequiresLayout(object p0) => default;
}
public class MouseInfo
{
	public MouseInfo() { }
	public MouseInfo(object p0, object p1, object p2, object p3, object p4, object p5, object p6, object p7) { }
}
public class MoveSheetCommand
{
	public MoveSheetCommand() { }
	public MoveSheetCommand(object p0, object p1, object p2) { }
}
public class NumberChecker
{
	public NumberChecker() { }
	public static dynamic IsValid(ref double p0) => default;
}
public class NumberFormatOptions : global::NumberFormatSource
{
	public NumberFormatOptions() { }
	public NumberFormatOptions(object p0) { }
}
public class NumberUtils
{
	public NumberUtils() { }
	public static dynamic TryParse(object p0, out int p1) { p1 = default; return default; }
}
public class ObjectWrapper
{
	public ObjectWrapper() { }
	public virtual dynamic FreezePanes(object p0, object p1, object p2) => default;
	public virtual dynamic Owner { get; set; }
}
public class PageSetupHelper
{
	public PageSetupHelper() { }
	public static dynamic GetPageSetup(object p0) => default;
	public static dynamic SelectPicturePath() => default;
}
public class PageSetupImpl
{
	public PageSetupImpl() { }
	public virtual dynamic SetUsed(object p0) => default;
}
public class PanelCFExpression
{
	public PanelCFExpression() { }
	public PanelCFExpression(object p0) { }
	public virtual dynamic CreateCommand() => default;
	public virtual dynamic RefreshPanel() => default;
}
public class PanelPageSetup : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
	public PanelPageSetup() { }
	public static implicit operator global::SpreadsheetGear.PanelPageSetup(global::爂 value) => default;
}
public class ParentPanel : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
	public ParentPanel() { }
	public static implicit operator global::SpreadsheetGear.ParentPanel(global::爂 value) => default;
}
public class PasswordDialogParams
{
	public PasswordDialogParams() { }
	public static dynamic Create(object p0, object p1, object p2, object p3, object p4, object p5) => default;
}
public class PopupMenuEntry
{
	public PopupMenuEntry() { }
}
public class PopupMenuSeparator : global::SpreadsheetGear.PopupMenuEntry
{
	public PopupMenuSeparator() { }
}
public class PrecisionCommand
{
	public PrecisionCommand() { }
	public PrecisionCommand(object p0, object p1) { }
}
public class ProtectCommand
{
	public ProtectCommand() { }
	public ProtectCommand(object p0, object p1, object p2, object p3) { }
}
public class ProtectSheetCommand
{
	public ProtectSheetCommand() { }
	public ProtectSheetCommand(object p0) { }
	public virtual dynamic ExecuteEditAction(object p0, object p1, object p2, object p3) => default;
}
public class ProtectionPanel
{
	public ProtectionPanel() { }
	public ProtectionPanel(object p0) { }
}
public class RangeReference
{
	public RangeReference() { }
	public static dynamic Resolve(object p0, object p1) => default;
}
public class RangeValidationCommand
{
	public RangeValidationCommand() { }
	public RangeValidationCommand(object p0) { }
	public virtual dynamic Validation { get; set; }
}
public class RecentFileMenu
{
	public RecentFileMenu() { }
	public RecentFileMenu(global::System.EventHandler p0, object p1) { }
	public virtual dynamic Add(object p0) => default;
	public virtual dynamic AddFile(object p0) => default;
	public virtual dynamic FileList { get; set; }
	public virtual dynamic GetMaxCount() => default;
	public virtual dynamic SetEnabled(object p0) => default;
	public virtual dynamic SetMaxCount(object p0) => default;
}
public class RenameCustomPropertyCommand
{
	public RenameCustomPropertyCommand() { }
	public RenameCustomPropertyCommand(object p0, object p1, object p2) { }
}
public class RenameNameCommand
{
	public RenameNameCommand() { }
	public RenameNameCommand(object p0, object p1, object p2) { }
}
public class RenameSheetCommand
{
	public RenameSheetCommand() { }
	public RenameSheetCommand(object p0, object p1) { }
}
public class RendererHelpers
{
	public RendererHelpers() { }
	public static dynamic AutoScaleForm(object p0) => default;
	public static dynamic AutoScaleForm(object p0, object p1, object p2) => default;
	public static dynamic ComputeSizeForStrings(object p0, object p1, object p2, object p3) => default;
	public static dynamic PaintDivider(object p0, object p1, object p2) => default;
	public static dynamic PaintToolStripDropDownButton(object p0, object p1, object p2, object p3) => default;
}
public class ReportController
{
	public ReportController() { }
public enum PreviewMode { Cell }
}
public class RichCellTextBox : global::SpreadsheetGear.ICellEditorTextBox
{
	public RichCellTextBox() { }
	public RichCellTextBox(object p0) { }
}
public class RowColumnView
{
	public RowColumnView() { }
}
public class SRResources
{
	public SRResources() { }
	public static dynamic PointsToUnit(object p0, object p1) => default;
	public static dynamic ToPageSetup(object p0) => default;
	public static dynamic UnitToPoints(object p0) => default;
}
public class ScreenOverlays
{
	public ScreenOverlays() { }
public class ActiveCellOverlay : global::SpreadsheetGear.CellEditHandler.EditContext
{
	public ActiveCellOverlay() { }
	public virtual dynamic GetCurrentLayout() => default;
	public virtual dynamic GetDispatcher() => default;
	public virtual dynamic Update(object p0) => default;
}
}
public class ScrollInfo
{
	public ScrollInfo() { }
	public ScrollInfo(object p0, object p1) { }
}
public class SelectionManager
{
	public SelectionManager() { }
	public virtual dynamic CanPerformCommandDelete(object p0) => default;
	public virtual dynamic CanPerformCommandInsert(object p0, object p1) => default;
	public virtual dynamic CanPerformCommandPageSetup(object p0) => default;
	public virtual dynamic CanShowClearAllMenuItem(object p0) => default;
	public virtual dynamic CanShowClearCommentsMenuItem(object p0) => default;
	public virtual dynamic CanShowHyperlinkMenuItem(object p0) => default;
	public virtual dynamic CanShowInsertCommentMenuItem(object p0) => default;
	public virtual dynamic CanShowInsertFormatMenuItem(object p0) => default;
	public virtual dynamic ControlAwareDeleteDisplayText(object p0) => default;
	public virtual dynamic InsertFormatDisplayText(object p0) => default;
}
public class SelectionView
{
	public SelectionView() { }
}
public class SeriesArray
{
	public SeriesArray() { }
}
public class SeriesArrayIndex
{
	public SeriesArrayIndex() { }
}
public class SeriesArrays
{
	public SeriesArrays() { }
	public virtual dynamic GetAddressType() => default;
	public virtual dynamic GetArray(object p0) => default;
	public virtual dynamic GetArrayValueCount(object p0) => default;
	public virtual dynamic GetSingleArray() => default;
}
public class SeriesValueCount
{
	public SeriesValueCount() { }
}
public class SeriesValues
{
	public SeriesValues() { }
}
public class SetHyperlinkCommand
{
	public SetHyperlinkCommand() { }
	public SetHyperlinkCommand(object p0) { }
	public virtual dynamic GetHyperlink() => default;
}
public class Shape
{
	public Shape() { }
	public virtual dynamic Stroke { get; set; }
	public virtual dynamic StrokeDashArray { get; set; }
	public virtual dynamic StrokeDashCap { get; set; }
	public virtual dynamic StrokeDashOffset { get; set; }
	public virtual dynamic StrokeEndLineCap { get; set; }
	public virtual dynamic StrokeLineJoin { get; set; }
	public virtual dynamic StrokeMiterLimit { get; set; }
	public virtual dynamic StrokeStartLineCap { get; set; }
	public virtual dynamic StrokeThickness { get; set; }
}
public class ShapeNode
{
	public ShapeNode() { }
public class ShapeGeometryFactory
{
	public ShapeGeometryFactory() { }
}
}
public class ShapeRendering
{
	public ShapeRendering() { }
public class ShapeGeometryFactory
{
	public ShapeGeometryFactory() { }
}
}
public class ShapeUpdateContext
{
	public ShapeUpdateContext() { }
}
public struct ShapeViewDef
{
	private int width, height;
	public ShapeViewDef(int x, int y, int width, int height) { X = x; Y = y; this.width = width; this.height = height; }
	public int X { get; set; }
	public int Y { get; set; }
	public int Right => X + width;
	public int Bottom => Y + height;
}
public class ShapesCore
{
	public ShapesCore() { }
public class ShapeImpl
{
	public ShapeImpl() { }
	public virtual dynamic GetControlFormat() => default;
}
}
public class SharedParser
{
	public SharedParser() { }
	public SharedParser(object p0, object p1) { }
	public virtual dynamic AtEnd() => default;
	public virtual dynamic TryGetBool(out bool p0) { p0 = default; return default; }
	public virtual dynamic TryGetDate(ref double p0, ref int p1, object p2, object p3, object p4) => default;
	public virtual dynamic TryGetDouble(ref double p0) => default;
	public virtual dynamic TryMatch(object p0) => default;
}
public class SheetProtectionDialogProperties
{
	public SheetProtectionDialogProperties() { }
	public static dynamic Create(object p0, object p1, object p2, object p3, object p4, object p5) => default;
}
public class SheetTabColorCommand
{
	public SheetTabColorCommand() { }
	public SheetTabColorCommand(object p0, object p1) { }
}
public class SheetTabImpl
{
	public SheetTabImpl() { }
	public virtual dynamic GetFont() => default;
}
public class SizeHelper
{
	public SizeHelper() { }
	public static dynamic GetCachedInstance(object p0, ref global::SpreadsheetGear.SizeHelper p1) => default;
	public virtual dynamic MaxToolbarColumnWidth() => default;
	public virtual dynamic Scale(object p0) => default;
	public virtual dynamic ScrollBarWidth() => default;
	public virtual dynamic TextPaddingWidth() => default;
}
public class SortCommand
{
	public SortCommand() { }
	public virtual dynamic UpdateKeysThreaded(object p0) => default;
}
public class SortExtraState
{
	public SortExtraState() { }
	public virtual dynamic Orientation { get; set; }
	public virtual dynamic SortKeys { get; set; }
	public virtual dynamic SortPane { get; set; }
}
public class SortPane
{
	public SortPane() { }
	public virtual dynamic FirstColumn { get; set; }
	public virtual dynamic FirstRow { get; set; }
	public virtual dynamic LastColumn { get; set; }
	public virtual dynamic LastRow { get; set; }
}
public class StartupOptions
{
	public StartupOptions() { }
	public static dynamic FilesSpecified { get; set; }
}
public class StateChangeInfo
{
	public StateChangeInfo() { }
}
public class SummaryColumn
{
	public SummaryColumn() { }
	public static dynamic Left { get; set; }
	public static dynamic Right { get; set; }
}
public class SummaryRow
{
	public SummaryRow() { }
	public static dynamic Above { get; set; }
	public static dynamic Below { get; set; }
}
public class TabImpl
{
	public TabImpl() { }
	public virtual dynamic GetColor() => default;
}
public class TaskHelpers
{
	public TaskHelpers() { }
	public static dynamic Forget(object p0) => default;
}
public class TextFormatter
{
	public TextFormatter() { }
	public virtual dynamic Builder { get; set; }
}
public class TextStringPanel
{
	public TextStringPanel() { }
	public TextStringPanel(object p0) { }
	public virtual dynamic CreateCommand() => default;
	public virtual dynamic RefreshPanel() => default;
}
public class TimePeriodPanel
{
	public TimePeriodPanel() { }
	public TimePeriodPanel(object p0) { }
	public virtual dynamic CreateCommand() => default;
	public virtual dynamic RefreshPanel() => default;
}
public class UIHelpers
{
	public UIHelpers() { }
	public static dynamic GetOpenFileName() => default;
}
public class UiAction
{
	public UiAction() { }
}
public class UiActionOptions
{
	public UiActionOptions() { }
}
public class UiHelpers
{
	public UiHelpers() { }
	public static dynamic ShowDialog(object p0, object p1, object p2) => default;
}
public class UserInterface
{
	public UserInterface() { }
	public static dynamic ShowOpenFileDialog() => default;
	public static dynamic ShowOpenPictureDialog() => default;
	public static dynamic TryParseDouble(object p0, object p1, out double p2) { p2 = default; return default; }
}
public class Utilities
{
	public Utilities() { }
	public static dynamic Clamp(object p0, object p1, object p2) => default;
	public static dynamic ListEquals(object p0, object p1) => default;
}
public class UtilityMethods
{
	public UtilityMethods() { }
	public static dynamic EnsureFormMinimumSize(object p0, object p1) => default;
	public static dynamic GetItems(object p0) => default;
	public static dynamic MoveItemToTop(object p0, object p1) => default;
	public static dynamic SetItems(object p0, object p1, object p2) => default;
}
public class ValidatingEventArgs
{
	public ValidatingEventArgs() { }
	public virtual dynamic Cancel { get; set; }
	public virtual dynamic GetText() => default;
}
public class ValidatingHandler : global::㴪
{
	public ValidatingHandler() { }
	public ValidatingHandler(global::System.Func<global::UiJob, object, global::SpreadsheetGear.ValidatingEventArgs, global::System.Threading.Tasks.Task> p0) { }
}
public class WorkbookCommand
{
	public WorkbookCommand() { }
}
public class WorkbookContext
{
	public WorkbookContext() { }
	public static dynamic Get(object p0) => default;
	public virtual dynamic BeginUpdate() => default;
	public virtual dynamic GetCommandManager() => default;
	public virtual dynamic GetViewRegistry() => default;
	public virtual dynamic RefreshWorkbook() => default;
	public virtual dynamic ReportException(object p0) => default;
	public virtual dynamic RunJob(object p0, object p1, global::System.Func<dynamic, dynamic> p2) => default;
	public virtual dynamic WorkbookSet { get; set; }
}
public class WorkbookDesignerDialogDelegate
{
	public WorkbookDesignerDialogDelegate() { }
	public WorkbookDesignerDialogDelegate(object p0) { }
}
public class WorkbookInternal
{
	public WorkbookInternal() { }
	public virtual dynamic GetPassword() => default;
	public virtual dynamic SetPassword(object p0, object p1) => default;
	public virtual dynamic WorkbookSet { get; set; }
}
public class WorkbookLookup
{
	public WorkbookLookup() { }
	public static dynamic Find(object p0, object p1, object p2) => default;
}
public class WorkbookModel
{
	public WorkbookModel() { }
	public virtual dynamic Date1904 { get; set; }
	public virtual dynamic GetFormatProvider() => default;
	public virtual dynamic TextFormatter { get; set; }
}
public class WorkbookPassword
{
	public WorkbookPassword() { }
	public WorkbookPassword(object p0) { }
	public static dynamic Differs(object p0, object p1) => default;
}
public class WorksheetChange
{
	public WorksheetChange() { }
}
public class WorksheetDialog
{
	public WorksheetDialog() { }
	public virtual dynamic WorksheetWindowInfo { get; set; }
}
public class WorksheetHost
{
	public WorksheetHost() { }
}
public class _Shared
{
	public _Shared() { }
	public static dynamic GetDropDownWidth(object p0, object p1, object p2) => default;
	public static dynamic GetOSSafeDiskFileName(object p0) => default;
	public static dynamic GradientTypeListCells { get; set; }
	public static dynamic GradientTypeListShapes { get; set; }
	public static dynamic ItemsEqual(object p0, object p1) => default;
	public static dynamic NormalizeText(object p0, object p1) => default;
	public static dynamic ToFileFormat(object p0, ref string p1) => default;
	public static dynamic ToFilterIndex(object p0) => default;
}
public class rz
{
	public rz() { }
}
public class 㚜
{
	public 㚜() { }
	public virtual dynamic IsLinked { get; set; }
}
[global::System.Flags] public enum 䁋 { }
public class 俰
{
	public 俰() { }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public 俰(object p0) { }
}
public class 參
{
	public 參() { }
public class AlignmentOptions
{
	public AlignmentOptions() { }
public class __nbc987b8a2ef6c371173c3c4c : global::SpreadsheetGear.參.AlignmentOptions
{
	public __nbc987b8a2ef6c371173c3c4c(object p0) { }
}
}
public class __nd4fe012e34da90638e4e5613
{
	public __nd4fe012e34da90638e4e5613() { }
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c(object p0) => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
}
}
public class 吜
{
	public 吜() { }
public class BorderSource
{
	public BorderSource() { }
}
public class __nd4fe012e34da90638e4e5613
{
	public __nd4fe012e34da90638e4e5613() { }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
}
}
public enum 嘿 { }
public class 嚋
{
	public 嚋() { }
public class NumberFormatSource
{
	public NumberFormatSource() { }
	public class NumberFormatOptions : global::SpreadsheetGear.嚋.NumberFormatSource
	{
		public NumberFormatOptions(object context) { }
	}
}
public class __nd4fe012e34da90638e4e5613
{
	public __nd4fe012e34da90638e4e5613() { }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
}
}
public class 嚘
{
	public 嚘() { }
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1) => default;
	public static dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
}
public class 扪
{
	public 扪() { }
	public virtual dynamic __n21c46a61a5a1bff62d72788a() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
public class NumberFormatKind
{
	public NumberFormatKind() { }
	public static explicit operator global::SpreadsheetGear.扪.NumberFormatKind(int value) => default;
	public static implicit operator global::NumberFormatParser.NumberFormatKind(global::SpreadsheetGear.扪.NumberFormatKind value) => default;
}
public class NumberFormatSet
{
	public NumberFormatSet() { }
	public virtual dynamic __n21c46a61a5a1bff62d72788a() => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c(object p0) => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
}
}
public class 曯
{
	public 曯() { }
	public virtual dynamic 㽍() => default;
}
public class 杈
{
	public 杈() { }
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c() => default;
}
public class 梬
{
	public 梬() { }
	public virtual dynamic 䂱() => default;
	public virtual dynamic 䅣() => default;
}
public class 灒
{
	public 灒() { }
}
public class 碝
{
	public 碝() { }
	public virtual dynamic AddChanged(object p0) => default;
	public virtual dynamic ClearSelection() => default;
	public virtual dynamic Enabled { get; set; }
	public virtual dynamic GetBorderStyle() => default;
	public virtual dynamic SetBorderStyle(object p0) => default;
	public virtual dynamic SetColor(object p0) => default;
}
public class 鍢 : global::尛
{
	public 鍢() { }
	public virtual dynamic Image { get; set; }
	public virtual dynamic ImageTransparentColor { get; set; }
	public virtual dynamic Name { get; set; }
	public virtual dynamic Text { get; set; }
	public virtual event global::System.EventHandler Click;
}
public class 鎻 : global::尛
{
	public 鎻() { }
}
public class 鱬
{
	public 鱬() { }
	public virtual dynamic AddChanged(object p0) => default;
	public virtual dynamic ClearSelection() => default;
	public virtual dynamic GetDropDown() => default;
	public virtual dynamic GetPattern() => default;
	public virtual dynamic HasDropDown() => default;
	public virtual dynamic SetBackColor(object p0) => default;
	public virtual dynamic SetForeColor(object p0) => default;
	public virtual dynamic SetPattern(object p0) => default;
	public virtual dynamic SetWorksheet(object p0) => default;
}
public enum AboveBelow { Above, Below, EqualOrAbove, EqualOrBelow, StdDev, StdDevBelow }
public enum AutoFilterOperator { Bottom10Percent, Bottom10Items, Top10Items, Top10Percent, Or, None, And }
public enum AutoShapeGroup { BasicShapes, Arrows, Flowchart }
public enum AutoShapePickerStyle { BasicShapes, Arrows, Flowchart }
public enum AxisFlags { ReversePlotOrder, TickLabelPosition, TickLabelSpacing }
public enum AxisScaleKind { Category, Value, Date }
public enum AxisUI { HasReversePlotOrder, HasTickLabelPosition }
public enum AxisVisibility { None }
public enum ChartDataOptions { DisplayBlanksAs, PlotVisibleOnly }
public enum ChartExplorerLayoutFlags { None, AxesNodes, SeriesNodes, All, CurrentPanel, TrendlineNodes }
public enum ChartTypeCategory { Column, Line, Pie, Bar, Area, Scatter, Stock, Bubble, Radar, None, Doughnut, Surface }
public enum ChartTypeGroup { Area, Area3D, Bar, Bar3D, Column, Column3D, Doughnut, Line, Line3D, Pie, Pie3D, Radar, Scatter, Surface }
public static class ClipboardFormats { public const string WorkbookData = "WorkbookData"; public const string SourceInfo = "SourceInfo"; }
public enum ConditionValueTypes { LowestValue, HighestValue, AutomaticMin, AutomaticMax, AutomaticMinimum, AutomaticMaximum, Number, Percent, Formula, Percentile }
public enum ContainsOperator { Contains, DoesNotContain, BeginsWith, EndsWith }
public enum ControlKind { Custom, Standard }
public enum CursorID { Null, Arrow, Default, Hand, IBeam, SizeAll, SizeNeSw, SizeNS, SizeNwSe, SizeWE, AutoFill, Cross, DownArrow, ResizeWE, ResizeNS, RightArrow, DragMove, DragCopy, CellSelect, UnhideWE, UnhideNS }
public enum DataBarBorderType { None, Solid }
public enum DataBarFillType { Solid, Gradient }
public enum DataBarNegativeColorType { SameAsPositive, Color, SpecifyColor }
public enum DataLabelsFormatProperty { Visible }
public enum DataLabelsRangeProperty { Show }
public enum DataSeriesDate { Month, Weekday, Year, Day }
public enum DataSeriesType { Chronological, Growth, Linear, AutoFill }
public enum DisplayDrawingObjects { DisplayShapes, Placeholders, Hide }
public enum DupeUnique { Dupe, Unique }
public enum ExcelErrorType { NotApplicable }
public enum FillFormatProperty { FillType, Visible, ForeColor, BackColor }
public enum FormatConditionOperator { Between, NotBetween, Equal, NotEqual, GreaterThan, LessThan, GreaterThanOrEqual, LessThanOrEqual }
public enum FormatConditionType { CellValue, Top10, AboveAverage, Expression, UniqueValues, TextString, BlanksCondition, TimePeriod, AboveAverageCondition, NoBlanksCondition, ErrorsCondition, NoErrorsCondition, ColorScale, IconSets, DataBar, IconSet, Blanks, NoBlanks, Errors, NoErrors }
public enum FormatWorksheetTabColorChangeState { TabColor, Rename }
public enum IconSet { ThreeTrafficLights1, ThreeTrafficLights2, ThreeSymbols2, FourCRV, FiveCRV, ThreeArrows, ThreeArrowsGray, ThreeSigns, ThreeTriangles, ThreeSymbols, ThreeFlags, ThreeStars, FourArrows, FourArrowsGray, FourTrafficLights, FourRedToBlack, FourRating, FiveRating, FiveArrows, FiveArrowsGray, FiveQuarters, FiveBoxes }
public enum LayoutFlags { WorkbookNodes, SheetNodes, DefinedNameNodes, DocumentPropertyNodes, CurrentPanel, PageSetupImageNodes, None, ConditionalFormatNodes, Panel, HyperlinkButtons, ValidationButtons }
public enum MenuItemFlags { Clickable }
public static class NumericStyle { public const global::SpreadsheetGear.Windows.Forms.NumberType Percent = global::SpreadsheetGear.Windows.Forms.NumberType.Int32; }
public enum NumericValidatorKind { Double }
public enum ObjectAction { ShapeAdded, ShapeRemoved, ShapeChanged, ChartChanged, NameChanged }
public enum Order { DownThenOver, OverThenDown }
public enum OutlineChangeState { Style, Group, Ungroup, ShowDetail }
public enum PaneArea { Cells }
public enum PanelHyperlinkLinkType { None, EmailAddress, ExistingFile, CurrentWorkbook, WebAddress }
public enum PanelId { InsertHyperlink }
public enum Permission { None }
public enum PrintLocation { NoComments, SheetEnd, InPlace }
public enum RangeAction { ValueChanged, FormulaChanged, FormatChanged, Cleared }
public enum RangeSelectionKind { ActiveCell }
public enum ShapeRangeProperty { AutoShapeType }
public enum ShapeViewBounds { NoZoom }
public enum ShapeViewChanges { General, XForm }
public enum SheetAction { Moved, Removed, PageSetupChanged, NameChanged, VisibilityChanged, TabColorChanged }
public enum SheetProtection { None }
public enum StateChange { WorkbookSet_ActiveWorkbookChanged, WorkbookSet_WorkbooksCollectionChanged, WorkbookSet_EndUpdate, Sheet_Changed, Workbook_NameChanged, Workbook_Changed, WorkbookSet_WorkbookClosed, Workbook_StateChange, Range_Changed, Object_Changed, Workbook_ImplicitStylesChanged, Name_DefaultsChanged, Name_ValuesChanged, Workbook_WindowChanged }
public enum StateChangeAction { ViewStateChange, ChartElementChange, FillFormatInternalPropertyChange, ChartDone, ShapeRangeInternalPropertyChange, DataLabelsFormatRectInternalPropertyChange, DataLabelsRangeFormatRectInternalPropertyChange, DisplayUnitLabelFormatInternalPropertyChange, TrendlineLabelInternalPropertyChange, ChartApplyChartTemplate, ChartSetSourceData, ChartSetDefaultChartFormat, DisplayUnit }
public enum TControlPanel { Text, LinkedCell, ListFillRange, DropDownLines, Scroll, LargeChange, CheckedValue, IndeterminateValue }
public enum TimePeriods { Yesterday, Today, Tomorrow, Last7days, LastWeek, ThisWeek, NextWeek, LastMonth, ThisMonth, NextMonth }
public enum TopBottom { Top, Bottom }
public static class ValueValidator { public const global::SpreadsheetGear.Windows.Forms.NumberType RealPoint = global::SpreadsheetGear.Windows.Forms.NumberType.DoubleNonNegative; }
public enum WorkbookCloseState { Close }
public enum WorkbookCreateNewState { Create, Load, Insert }
public enum WorkbookStateChange { Saving, SaveComplete }
public enum WorkbooksCollectionAction { Add, Remove, Replace }
[global::System.Flags] public enum XlBorderFlags { XlTop = 1, XlBottom = 2, XlLeft = 4, XlRight = 8, XlInsideVertical = 16, XlInsideHorizontal = 32, XlAny = 63 }
public enum 㺎 { Editing }
public enum 鑺 { __nbc987b8a2ef6c371173c3c4c }
public interface IAboveAverage
{
	global::SpreadsheetGear.AboveBelow AboveBelow { get => default; set { } }
	int NumStdDev { get => default; set { } }
}
public interface IBorder
{
	dynamic ColorDefined { get => default; set { } }
	dynamic LineStyle { get => default; set { } }
	dynamic LineStyleDefined { get => default; set { } }
	dynamic Weight { get => default; set { } }
	dynamic WeightDefined { get => default; set { } }
}
public interface IBuiltinDocumentProperties
{
	dynamic Author { get => default; set { } }
	dynamic Category { get => default; set { } }
	dynamic Comments { get => default; set { } }
	dynamic CreationDate { get => default; set { } }
	dynamic Keywords { get => default; set { } }
	dynamic LastAuthor { get => default; set { } }
	dynamic LastPrintDate { get => default; set { } }
	dynamic LastSaveTime { get => default; set { } }
	dynamic RevisionNumber { get => default; set { } }
	dynamic Subject { get => default; set { } }
	dynamic Title { get => default; set { } }
}
public interface ICellSizes
{
	dynamic ColumnWidth(object p0, object p1) => default;
	dynamic ColumnsWidth(object p0, object p1, object p2) => default;
	dynamic RowHeight(object p0, object p1) => default;
	dynamic RowsHeight(object p0, object p1, object p2) => default;
}
public interface ICheckableMenuItem
{
	dynamic CheckBoxVisible { get => default; set { } }
}
public interface IColorPicker
{
}
public interface IColorScale
{
	dynamic ColorScaleCriteria { get => default; set { } }
}
public interface IColorScaleCriterion
{
	dynamic FormatColor { get => default; set { } }
	dynamic Type { get => default; set { } }
	dynamic Value { get => default; set { } }
}
public interface IConditionValue
{
	dynamic Type { get => default; set { } }
	dynamic Value { get => default; set { } }
}
public interface IDataBarBorder
{
	dynamic Color { get => default; set { } }
	dynamic Type { get => default; set { } }
}
public interface IDatabar
{
	dynamic BarBorder { get => default; set { } }
	dynamic BarColor { get => default; set { } }
	dynamic BarFillType { get => default; set { } }
	dynamic MaxPoint { get => default; set { } }
	dynamic MinPoint { get => default; set { } }
	dynamic NegativeBarFormat { get => default; set { } }
}
public interface IDesignerSurface
{
	bool CanInvoke { get => default; }
	bool InvokeRequired { get => default; }
	void BeginInvoke(global::System.Delegate method, object[] args) { }
}
public interface IDialogManagerDelegate
{
}
public interface IDocumentProperties
{
}
public interface IEditControl
{
}
public interface IFindReplace
{
	dynamic DoFind() => default;
	dynamic DoReplace() => default;
}
public interface IFormDesignerBase
{
	void Close() { }
	void SetBounds(int x, int y, int width, int height) { }
	void Show() { }
}
public interface IFormatColor
{
}
public interface IFormatConditions
{
	/// <summary>
	/// Count reads null and the indexer always gives null. SpreadsheetGear's IFormatConditions
	/// gives the number of conditions and each condition by index.
	/// </summary>
	dynamic Count { get => default; set { } }
	dynamic this[params object[] index] { get => default; set { } }
}
public interface IIconCriterion
{
	dynamic Type { get => default; set { } }
	dynamic Value { get => default; set { } }
}
public interface IIconPicker
{
}
public interface IIconSet
{
	dynamic Count { get => default; set { } }
	dynamic this[params object[] index] { get => default; set { } }
}
public interface IIconSets
{
	global::SpreadsheetGear.IIconSet this[global::SpreadsheetGear.IconSet iconSet] { get => default; }
}
public interface ILayoutSource
{
	dynamic BeginLayout() => default;
	dynamic EndLayout() => default;
}
public interface INegativeBarFormat
{
	dynamic BorderColor { get => default; set { } }
	dynamic BorderColorType { get => default; set { } }
	dynamic Color { get => default; set { } }
	dynamic ColorType { get => default; set { } }
}
public interface IPaneView
{
	dynamic CellBounds { get => default; set { } }
	dynamic ClientRect { get => default; set { } }
	dynamic Metrics { get => default; set { } }
}
public interface IPersistentForm
{
	dynamic GetPlacement(out int p0, out int p1, out int p2, out int p3, out int p4, out int p5, out bool p6) { p0 = default; p1 = default; p2 = default; p3 = default; p4 = default; p5 = default; p6 = default; return default; }
	dynamic PlacementRestored() => default;
	dynamic SaveSize(object p0, object p1) => default;
}
public interface IReadOnlyMode
{
	dynamic IsReadOnly() => default;
}
public interface IRenderTarget
{
	dynamic GetScaler() => default;
}
public interface ISheets
{
	dynamic Contains(object p0) => default;
	/// <summary>
	/// Count reads null and the indexer gives null for any index or name. SpreadsheetGear's ISheets
	/// gives the number of sheets and the sheet at an index or with a name.
	/// </summary>
	dynamic Count { get => default; set { } }
	dynamic this[params object[] index] { get => default; set { } }
}
public interface ITop10
{
	dynamic Percent { get => default; set { } }
	dynamic Rank { get => default; set { } }
	dynamic TopBottom { get => default; set { } }
}
public interface IUITab
{
	dynamic Activate(object p0, object p1) => default;
	dynamic Cells { get => default; set { } }
	dynamic Owner { get => default; set { } }
	dynamic Tabs { get => default; set { } }
	dynamic Workbook { get => default; set { } }
}
public interface IUITabs
{
	dynamic Count { get => default; set { } }
	dynamic IndexOf(object p0) => default;
	dynamic this[params object[] index] { get => default; set { } }
}
public interface IUIView
{
	dynamic ActiveTab { get => default; set { } }
	dynamic ClientToScreen(object p0) => default;
	dynamic ScreenToClient(object p0) => default;
	dynamic Window { get => default; set { } }
}
public interface IUndoObserver
{
	void OnRedoAppend() { }
}
public interface IUniqueValues
{
	dynamic DupeUnique { get => default; set { } }
}
public interface IViewHost
{
}
public interface IWorkbookDesignerCommands
{
}
public interface IWorkbookWindow
{
	dynamic CellSizes { get => default; set { } }
	dynamic Panes { get => default; set { } }
	dynamic UsesWindowInfo { get => default; set { } }
	dynamic WindowInfo { get => default; set { } }
}
public interface IWorksheetControl
{
}
public partial interface ICellEditorTextBox
{
	bool 䋇() => default;
	dynamic 㠀(object p0) => default;
	global::SpreadsheetGear.IFont 䌠() => default;
	int SelectionLength { get => default; }
	int 䍹() => default;
	void 㠀(global::匑 state) { }
	void 㠀(int start, int length) { }
	void 㡙(int start, int length) { }
	void 䏒() { }
	void 䐫() { }
	void 䒄() { }
	void 䓝() { }
	void 䔶() { }
}
public interface 徕
{
	bool Ⳡ { get => default; }
	global::SpreadsheetGear.IRange __n3dbd8a0ced0f8fcadc81d608 { get => default; }
	global::SpreadsheetGear.IRange Ⱞ { get => default; }
	global::SpreadsheetGear.ISheet __n9139585261fde91a8abefa0e { get => default; }
	global::SpreadsheetGear.IWorkbook __nbc987b8a2ef6c371173c3c4c { get => default; }
	global::SpreadsheetGear.IWorksheet __nbc0b6466571a030ee443aeda { get => default; }
	global::SpreadsheetGear.Shapes.IShapeRange ⲇ { get => default; }
	global::廣 __nb1fc52e581a17bb45e0b942f { get => default; }
	void __n9585c29cb665133719204cff() { }
	void __nc7445d8d9791d5c6b618d16d() { }
}
public interface 莽
{
	global::舀 __nd3d5aef8d9089b9a45e08a37() => default;
}
}
namespace SpreadsheetGear.Advanced
{
partial interface IUIManager { 
	dynamic ActiveWorkbookSet { get => default; set { } }
	dynamic ExecuteEnd() => default;
	dynamic ExecuteStart() => default;
	dynamic GetApplicationController() => default;
	dynamic GetLocale() => default;
	dynamic IsEvaluation() => default;
	dynamic IsEvaluationVersion() => default;
	dynamic WorkbookSet { get => default; set { } }
} 
}
namespace SpreadsheetGear.Advanced.Cells
{
partial class ChartSeries { 
	public dynamic GetChartSeries() => default;
	public dynamic GetErrorBars(object p0, ref global::SpreadsheetGear.Charts.ErrorBarInclude p1, ref global::SpreadsheetGear.Charts.ErrorBarType p2, ref global::SpreadsheetGear.Charts.EndStyleCap p3, ref double p4, ref string p5, ref string p6) => default;
} 
partial class Messages { 
	public static dynamic dialogPurchaseMessage { get; set; }
} 
partial class Window { 
	public dynamic Close() => default;
	public dynamic MyWorkbook { get; set; }
	public dynamic Text { get; set; }
} 
partial interface IValidator { 
	dynamic ButtonsAvailable() => default;
	dynamic CanEdit { get => default; set { } }
	dynamic CanValidate() => default;
	dynamic EnableChartAndAxisUI { get => default; set { } }
	dynamic GetActiveSheet() => default;
	dynamic GetActiveWorksheet() => default;
	dynamic GetChart() => default;
	dynamic GetColorScheme() => default;
	dynamic GetCommandTarget() => default;
	dynamic GetRange() => default;
	dynamic GetSelectedControlFields() => default;
	dynamic GetSelectedItem() => default;
	dynamic GetSelectedRange() => default;
	dynamic GetWorkbookView() => default;
	dynamic GetWorksheet() => default;
	dynamic HasActiveSheet() => default;
	dynamic HasActiveWorksheet() => default;
	dynamic HasChart() => default;
	dynamic HasEditableRange() => default;
	dynamic HasSelectedControl() => default;
	dynamic HasSelectedRange() => default;
	dynamic HasWorksheet() => default;
	dynamic IsActive { get => default; set { } }
	dynamic IsEditable() => default;
	dynamic IsEnabled() => default;
	dynamic IsOpen { get => default; set { } }
	dynamic IsToolEnabled() => default;
	dynamic Validator() => default;
	dynamic _IsEnabled() => default;
	dynamic __n26105a95c99d4febb64daa02() => default;
	dynamic __nbc0b6466571a030ee443aeda() => default;
	dynamic 㡙() => default;
	dynamic 㯓() => default;
	dynamic 㾦() => default;
	dynamic 䚚() => default;
	dynamic 䟾() => default;
	dynamic 䰪() => default;
} 
public class SetTop10Command
{
	public SetTop10Command() { }
	public SetTop10Command(object p0, object p1) { }
	public virtual dynamic SetOption(object p0) => default;
}
public class SetUniqueValuesCommand
{
	public SetUniqueValuesCommand() { }
	public SetUniqueValuesCommand(object p0, object p1) { }
	public virtual dynamic SetOption(object p0) => default;
}
}
namespace SpreadsheetGear.Advanced.Ink
{
partial class PaintState { 
	public dynamic __n21c46a61a5a1bff62d72788a(object p0) => default;
	public dynamic __n31bf2dd0fe11c38dfb1669b9(object p0) => default;
	public dynamic __n3acd49dc108b274cd968b1cf(object p0) => default;
	public dynamic __n3dbd8a0ced0f8fcadc81d608(object p0) => default;
	public dynamic __n8ef59e451053c3625cb5d1c4(object p0) => default;
	public dynamic __n9139585261fde91a8abefa0e(object p0) => default;
	public dynamic __na51d692a2a39900fb89d01f7(object p0) => default;
	public dynamic __nb1fc52e581a17bb45e0b942f(object p0) => default;
	public dynamic __nbc0b6466571a030ee443aeda(object p0) => default;
	public dynamic __nbc987b8a2ef6c371173c3c4c(object p0) => default;
	public dynamic __nc2d5df78c1455fd4954029ed() => default;
	public dynamic __nc2d5df78c1455fd4954029ed(object p0) => default;
	public dynamic __nc7445d8d9791d5c6b618d16d(object p0) => default;
	public dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
	public dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1, object p2, object p3, object p4) => default;
	public dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
	public dynamic __nf948e5fa7573f70eb0bf311f(object p0) => default;
	public static explicit operator global::SpreadsheetGear.Advanced.Ink.PaintState(global::議 value) => default;
} 
public class 穚
{
	public 穚() { }
	public 穚(object p0) { }
}
public enum RenderFlags { SheetDirty, GridDirty, OverlayDirty, CellsDirty, ShapesDirty, SelectionDirty }
}
namespace SpreadsheetGear.Charts
{
partial class ChartImpl { 
	public dynamic GetDataOptions() => default;
	public dynamic Workbook { get; set; }
} 
partial class CommandValidator { 
	public dynamic ActiveSheet() => default;
	public dynamic ActiveViewIsWorksheet() => default;
	public dynamic ActiveWorksheet() => default;
	public dynamic CurrentSheet() => default;
	public dynamic IsCellRange() => default;
	public dynamic IsShapeRange() => default;
	public dynamic NotSplitOrFrozen() => default;
	public dynamic PageBreakColumns() => default;
	public dynamic PageBreakRows() => default;
	public dynamic RangeAddress() => default;
	public dynamic SelectedSheet() => default;
	public dynamic Selection() => default;
	public dynamic SelectionContainsCols() => default;
	public dynamic SelectionContainsRows() => default;
	public dynamic Sheets() => default;
	public dynamic Workbook() => default;
	public dynamic WorkbookView() => default;
	public dynamic WorksheetWindowInfo() => default;
} 
partial class EndStyleCap { 
	/// <summary>
	/// Cap and NoCap are settable static properties here, null until something sets them, so two
	/// reads compare equal only by chance. In SpreadsheetGear, EndStyleCap is an enum whose Cap and
	/// NoCap values are fixed.
	/// </summary>
	public static dynamic Cap { get; set; }
	public static dynamic NoCap { get; set; }
} 
partial class TickLabelPosition { 
	/// <summary>
	/// None is a settable static property here and reads null until set. In SpreadsheetGear,
	/// TickLabelPosition is an enum with a fixed None value among its positions.
	/// </summary>
	public static dynamic None { get; set; }
	/// <summary>
	/// Casting an int gives null here, whatever the number. In SpreadsheetGear, TickLabelPosition
	/// is an enum, so the cast gives the member with that value.
	/// </summary>
	public static explicit operator global::SpreadsheetGear.Charts.TickLabelPosition(int value) => default;
} 
partial class TickMark { 
	/// <summary>
	/// None is a settable static property, null until set. SpreadsheetGear's TickMark is an enum
	/// whose None value is fixed.
	/// </summary>
	public static dynamic None { get; set; }
	/// <summary>
	/// The int cast gives null for any number here. For SpreadsheetGear's TickMark enum, the cast
	/// gives the member with that value.
	/// </summary>
	public static explicit operator global::SpreadsheetGear.Charts.TickMark(int value) => default;
} 
partial class TimeUnit { 
	/// <summary>
	/// Both casts return defaults here: int to TimeUnit gives null, and TimeUnit to int gives 0, so
	/// a value sent through both casts does not come back. SpreadsheetGear's TimeUnit is an enum,
	/// so the two casts give each other's value back.
	/// </summary>
	public static explicit operator global::SpreadsheetGear.Charts.TimeUnit(int value) => default;
	public static explicit operator int(global::SpreadsheetGear.Charts.TimeUnit value) => default;
} 
partial interface IChart { 
	/// <summary>
	/// ChartGroups reads null here. SpreadsheetGear's IChart.ChartGroups gives the chart's groups
	/// of series that share a chart type.
	/// </summary>
	dynamic ChartGroups { get => default; set { } }
	dynamic ProtectData { get => default; set { } }
} 
partial interface ISeries { 
	/// <summary>
	/// Every series property in this interface reads null and drops what is set. In
	/// SpreadsheetGear's ISeries, BubbleSizes, Values, XValues and Name give the series' data and
	/// name, and setting one of them changes the plotted data.
	/// </summary>
	dynamic BubbleSizes { get => default; set { } }
	dynamic Format { get => default; set { } }
	/// <summary>
	/// MarkerSize reads null and ignores assignment. SpreadsheetGear's ISeries.MarkerSize gives and
	/// sets the size of the series' markers.
	/// </summary>
	dynamic MarkerSize { get => default; set { } }
	dynamic Name { get => default; set { } }
	dynamic Values { get => default; set { } }
	dynamic XValues { get => default; set { } }
} 
partial interface ITrendline { 
	/// <summary>
	/// Index and Type read null and drop what is set. SpreadsheetGear's ITrendline gives the
	/// trendline's position in its collection and its kind, such as linear or polynomial.
	/// </summary>
	dynamic Index { get => default; set { } }
	dynamic Type { get => default; set { } }
} 
public class Axis
{
	public Axis() { }
	public virtual dynamic GetActualScaleType() => default;
	public virtual dynamic GetDefaultAxisType() => default;
	public virtual dynamic GetTickMarksVisibility(object p0) => default;
}
public class AxisCrossesCommand
{
	public AxisCrossesCommand() { }
	public AxisCrossesCommand(object p0, object p1, object p2, object p3) { }
	public virtual dynamic ModifyAxisBetweenCategories(object p0) => default;
	public virtual dynamic SetAxisBetweenCategories(object p0) => default;
}
public class AxisOptionCommand
{
	public AxisOptionCommand() { }
	public AxisOptionCommand(object p0, object p1) { }
	public virtual dynamic ModifyAxisHasAxis(object p0) => default;
	public virtual dynamic ModifyHasMajorGridlines(object p0) => default;
	public virtual dynamic ModifyHasMinorGridlines(object p0) => default;
	public virtual dynamic ModifyMajorTickMark(object p0) => default;
	public virtual dynamic ModifyMinorTickMark(object p0) => default;
	public virtual dynamic ModifyReversePlotOrder(object p0) => default;
	public virtual dynamic ModifyTickLabelPosition(object p0) => default;
	public virtual dynamic SetHasAxis(object p0) => default;
	public virtual dynamic SetHasMajorGridlines(object p0) => default;
	public virtual dynamic SetHasMinorGridlines(object p0) => default;
	public virtual dynamic SetMajorTickMark(object p0) => default;
	public virtual dynamic SetMinorTickMark(object p0) => default;
	public virtual dynamic SetReversePlotOrder(object p0) => default;
	public virtual dynamic SetTickLabelPosition(object p0) => default;
}
public class ChartTitleProxy
{
	public ChartTitleProxy() { }
	public virtual dynamic __n21c46a61a5a1bff62d72788a() => default;
}
public class PanelChart : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
	public PanelChart() { }
	public static implicit operator global::SpreadsheetGear.Charts.PanelChart(global::爂 value) => default;
}
public class PrivateChart : global::SpreadsheetGear.Charts.IChart
{
	public PrivateChart() { }
}
public class SeriesDesign
{
	public SeriesDesign() { }
	public virtual dynamic BubbleSizes { get; set; }
	public virtual dynamic ComponentBehavior { get; set; }
	public virtual dynamic Name { get; set; }
	public virtual dynamic Values { get; set; }
	public virtual dynamic XValues { get; set; }
}
public class SpreadsheetGearBaseForm : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
	public SpreadsheetGearBaseForm() { }
	public static implicit operator global::SpreadsheetGear.Charts.SpreadsheetGearBaseForm(global::爂 value) => default;
}
public class TrendlineCommand
{
	public TrendlineCommand() { }
	public TrendlineCommand(object p0, object p1) { }
	public virtual dynamic SetBackward(object p0) => default;
	public virtual dynamic SetDisplayEquation(object p0) => default;
	public virtual dynamic SetDisplayRSquared(object p0) => default;
	public virtual dynamic SetForward(object p0) => default;
	public virtual dynamic SetIntercept(object p0, object p1) => default;
	public virtual dynamic SetName(object p0, object p1) => default;
	public virtual dynamic SetOrder(object p0) => default;
	public virtual dynamic SetPeriod(object p0) => default;
	public virtual dynamic SetType(object p0) => default;
}
public class TrendlineData
{
	public TrendlineData() { }
	public virtual dynamic MaximumMaskedDoubleValueHack() => default;
	public virtual dynamic MaximumMaskedIntegerValueHack() => default;
}
public enum AxisFeature { ReversePlotOrder, TickLabelPosition, MinimumMaximumScale, MajorMinorUnit, LogScale }
public enum IpInfo { Smooth, Explosion }
public enum IsInfo { SizeRepresents, HasDropLines, HasHiLoLines, HasUpDownBars, HasRadarAxisLabels, VaryByCategories, Overlap, GapWidth, GapDepth, FirstSliceAngle, DoughnutHoleSize }
public static class PnlTextMaskType { public const global::SpreadsheetGear.Windows.Forms.NumberType Int = global::SpreadsheetGear.Windows.Forms.NumberType.Int32, PositiveDouble = global::SpreadsheetGear.Windows.Forms.NumberType.DoubleGreaterThanZero, DoubleRange = global::SpreadsheetGear.Windows.Forms.NumberType.DoubleGreaterThan, Double = global::SpreadsheetGear.Windows.Forms.NumberType.Double; }
public enum RowCol { Columns, Rows }
public enum 纆 { Column, Bar, Area, Radar, Line, Pie, XYScatter, Stock, Bubble }
public interface IChartComponentBehavior
{
	dynamic Chart { get => default; set { } }
	dynamic IsBubbleType { get => default; set { } }
	dynamic IsType3D { get => default; set { } }
}
public interface IChartSeries
{
	dynamic Chart { get => default; set { } }
}
public interface IChartTitle
{
	/// <summary>
	/// IncludeInLayout reads null and ignores assignment. SpreadsheetGear's
	/// IChartTitle.IncludeInLayout tells whether the plot area leaves room for the title.
	/// </summary>
	dynamic IncludeInLayout { get => default; set { } }
}
public interface IPrivateAxis
{
	dynamic _GetChart() => default;
	dynamic _GetCrosses() => default;
	dynamic _GetHasAxis() => default;
}
public interface ISeriesCollection
{
	/// <summary>
	/// Count reads null and the indexer gives null for every index. SpreadsheetGear's
	/// ISeriesCollection gives the number of series in the chart and each series by index.
	/// </summary>
	dynamic Count { get => default; set { } }
	dynamic this[params object[] index] { get => default; set { } }
}
public interface ITrendlines
{
	/// <summary>
	/// Count reads null and the indexer gives null. SpreadsheetGear's ITrendlines gives how many
	/// trendlines a series has and each one by index.
	/// </summary>
	dynamic Count { get => default; set { } }
	dynamic this[params object[] index] { get => default; set { } }
}
public interface IWinFormsServiceProvider : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
}
}
namespace SpreadsheetGear.Charts.Renderers
{
public class CriterionCommand
{
	public CriterionCommand() { }
	public CriterionCommand(object p0, object p1, object p2) { }
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
}
}
namespace SpreadsheetGear.Collections.Generic
{
public enum 统 { 近 }
}
namespace SpreadsheetGear.Commands
{
partial class ShapeInfo { 
	public static dynamic GetInternalKind(object p0) => default;
	public static dynamic IsInternal(object p0) => default;
} 
partial class 屴 { 
} 
partial interface IOutline { 
	dynamic SummaryColumn { get => default; set { } }
	dynamic SummaryRow { get => default; set { } }
} 
public class AutoFilterInfo
{
	public AutoFilterInfo() { }
	public virtual dynamic AutoFilterMode { get; set; }
	public virtual dynamic Criterea1 { get; set; }
	public virtual dynamic Criterea2 { get; set; }
	public virtual dynamic DefaultOp1 { get; set; }
	public virtual dynamic DefaultOp2 { get; set; }
	public virtual dynamic HeaderColumnOrCaptionText { get; set; }
	public virtual dynamic IsTop10 { get; set; }
	public virtual dynamic Op1 { get; set; }
	public virtual dynamic Op2 { get; set; }
	public virtual dynamic Operator { get; set; }
	public virtual dynamic VisibleValues { get; set; }
}
public class AutoFilterValues
{
	public AutoFilterValues() { }
public class StringList
{
	public StringList() { }
	public virtual dynamic Count { get; set; }
	public virtual dynamic this[params object[] index] { get => default; set { } }
}
}
public class DocumentOptions
{
	public DocumentOptions() { }
}
public class DpiScaler
{
	public DpiScaler() { }
	public static dynamic GetOrCreate(object p0, ref global::SpreadsheetGear.Commands.DpiScaler p1) => default;
	public virtual dynamic Scale(object p0) => default;
}
public class OperatorHelpers
{
	public OperatorHelpers() { }
	public static dynamic AllOperators { get; set; }
	public static dynamic ComparisonOperatorFromOperatorText(object p0) => default;
	public static dynamic ToOperatorText(object p0) => default;
}
public class PanelSettings
{
	public PanelSettings() { }
	public virtual dynamic IsEnabled(object p0) => default;
}
public class StateEventArgs
{
	public StateEventArgs() { }
}
public class Util
{
	public Util() { }
	public static dynamic FillComboBox(object p0, object p1) => default;
}
public enum ComparisonOperator { None, Equals, EqualsBegins, EqualsEnds, EqualsBeginsAndEnds, NotEqual, NotEqualBegins, NotEqualEnds, NotEqualBeginsAndEnds, Greater, GreaterOrEqual, Less, LessOrEqual }
public enum PanelKind { Default }
public interface IScaleProvider
{
	global::SpreadsheetGear.Commands.DpiScaler GetScaler() => default;
}
}
namespace SpreadsheetGear.Drawing
{
partial class UIHelper { 
	public static dynamic FromDisplayUnits(object p0) => default;
	public static dynamic ToDisplayUnits(object p0, object p1) => default;
} 
public class FillBinding
{
	public FillBinding() { }
	public FillBinding(object p0, object p1, object p2, object p3, object p4, object p5) { }
	public virtual dynamic SetFillState(object p0) => default;
}
public class FillCommandBuilder
{
	public FillCommandBuilder() { }
	public virtual dynamic GetCommandKind() => default;
	public virtual dynamic GetStopIndex() => default;
	public virtual dynamic SetGradient(object p0) => default;
	public virtual dynamic SetGradient(object p0, object p1) => default;
	public virtual dynamic SetGradient(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic SetGradient(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public virtual dynamic SetNone() => default;
	public virtual dynamic SetPattern() => default;
}
public class FormUtil
{
	public FormUtil() { }
	public static dynamic GetItemTexts(object p0) => default;
	public static dynamic GradientKindToText(object p0) => default;
	public static dynamic GradientTypeListCells { get; set; }
	public static dynamic ParseGradientKind(object p0) => default;
	public static dynamic SetListItems(object p0, object p1) => default;
	public static dynamic SetListItemsIfChanged(object p0, object p1) => default;
	public static dynamic SetRadioChecked(object p0, object p1, object p2) => default;
}
public class GoalSeekerBase
{
	public GoalSeekerBase() { }
	internal virtual bool Next() => default;
	public GoalSeekerBase(object p0, object p1, object p2, object p3) { }
	public virtual dynamic IsTerminated { get; set; }
	public virtual dynamic Succeeded { get; set; }
public class IGoalSeekIterator
{
	public IGoalSeekIterator() { }
}
}
public class GradientPresetFactory
{
	public GradientPresetFactory() { }
	public static dynamic FromStops(object p0) => default;
}
public class GradientSource
{
	public GradientSource() { }
	public virtual dynamic GetAngle() => default;
	public virtual dynamic GetGradientColor() => default;
	public virtual dynamic GetStopColor(object p0) => default;
	public virtual dynamic GetStopPosition(object p0) => default;
	public virtual dynamic GetStops(object p0) => default;
}
public class InteriorImpl
{
	public InteriorImpl() { }
	public virtual dynamic GetGradient() => default;
}
public class InternalRange
{
	public InternalRange() { }
	public static dynamic FromRange(object p0) => default;
}
public class SwatchColor
{
	public SwatchColor() { }
}
public enum GradientChange { None, Kind, Stops, Angle, Rotation, StopPosition, StopColor }
public enum GradientCommandKind { Gradient, DefaultGradient, Preset, Properties, AddStop, DeleteStop, ModifyStop }
public enum GradientDirectionMode { Angle, Preset }
public enum ValidatorValueKind { Number }
public interface IWorkbookSetLock
{
	dynamic BackgroundCalculation { get => default; set { } }
	dynamic Calculation { get => default; set { } }
	dynamic DependencyManager { get => default; set { } }
	dynamic GetLock() => default;
	dynamic GoalSeeker { get => default; set { } }
	dynamic ReleaseLock() => default;
}
}
namespace SpreadsheetGear.Printing
{
partial interface IGraphic { 
	dynamic Add(object p0) => default;
	dynamic CropBottom { get => default; set { } }
	dynamic CropLeft { get => default; set { } }
	dynamic CropRight { get => default; set { } }
	dynamic CropTop { get => default; set { } }
	dynamic Delete() => default;
	dynamic Height { get => default; set { } }
	dynamic Width { get => default; set { } }
} 
public class AddCustomPropertyCommand
{
	public AddCustomPropertyCommand() { }
	public AddCustomPropertyCommand(object p0, object p1, object p2) { }
}
}
namespace SpreadsheetGear.Shapes
{
partial class ArrowheadStyle { 
	/// <summary>
	/// Each arrowhead style is a settable static property here, null until set, so a style compared
	/// against one of them matches only when both are null. In SpreadsheetGear, ArrowheadStyle is
	/// an enum with fixed values for None, Triangle, Open, Stealth, Diamond, Oval and Mixed.
	/// </summary>
	public static dynamic Diamond { get; set; }
	public static dynamic Mixed { get; set; }
	public static dynamic None { get; set; }
	public static dynamic Open { get; set; }
	public static dynamic Oval { get; set; }
	public static dynamic Stealth { get; set; }
	public static dynamic Triangle { get; set; }
} 
partial class ColorFormat { 
	public ColorFormat(object p0) { }
	public dynamic GetKind() => default;
	public dynamic GetSchemeIndex() => default;
	public dynamic GetTransformCount() => default;
	public dynamic GetTransformType(object p0) => default;
	public dynamic GetTransformValue(object p0) => default;
	public dynamic HasTransforms() => default;
	public dynamic ToColor(object p0) => default;
	public dynamic __n21c46a61a5a1bff62d72788a(object p0) => default;
	public global::System.Collections.Generic.IList<global::SpreadsheetGear.Shapes.ColorFormat.__nbc987b8a2ef6c371173c3c4c> ⲇ() => default;
	public static dynamic ColorKind { get; set; }
public class Builder
{
	public Builder() { }
	public Builder(object p0) { }
	public virtual dynamic AddTransform(object p0) => default;
	public virtual dynamic Build() => default;
}
public class Transform
{
	public Transform() { }
	public Transform(object p0, object p1) { }
public enum TransformType { LuminanceModulation, LuminanceOffset }
}
public class __nbc987b8a2ef6c371173c3c4c
{
	public __nbc987b8a2ef6c371173c3c4c() { }
	public virtual dynamic __nd4fe012e34da90638e4e5613() => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37() => default;
}
} 
partial class PixelRect { 
	public dynamic Contains(object p0) => default;
	public dynamic Height { get; set; }
	public dynamic IntersectsWith(object p0) => default;
	public dynamic Width { get; set; }
	public dynamic X { get; set; }
	public dynamic Y { get; set; }
} 
partial class ShapeView { 
	internal virtual global::SpreadsheetGear.CursorKind ShapeCursor { get; set; }
	internal virtual void Destroy() { }
	internal virtual void OnAppearanceChanged(global::SpreadsheetGear.ShapeUpdateContext context, global::SpreadsheetGear.ShapeViewChanges shapeViewChanges) { }
	internal virtual void OnBoundsChanged(global::SpreadsheetGear.ShapeViewDef bounds) { }
	internal virtual void OnPositionChanged(global::SpreadsheetGear.ShapeUpdateContext context) { }
	internal virtual void SetMainShape(global::SpreadsheetGear.Shapes.IShape shape) { }
	internal virtual void XForm(global::SpreadsheetGear.ShapeUpdateContext context) { }
	public dynamic OnAppearanceChanged(object p0, object p1) => default;
	public dynamic OnBoundsChanged(object p0) => default;
	public dynamic SetMainShape(object p0) => default;
} 
partial interface IFillFormat { 
	dynamic PresetGradientType { get => default; set { } }
	dynamic TransparencyDefined { get => default; set { } }
} 
partial interface IGradientStops { 
	dynamic Count { get => default; set { } }
} 
partial interface ILineFormat { 
	dynamic TransparencyDefined { get => default; set { } }
	dynamic WeightDefined { get => default; set { } }
} 
public class AlertRequest
{
	public AlertRequest() { }
}
public interface DesignerResult
{
}
public class DialogKind : global::㴪
{
	public DialogKind() { }
}
public class DialogOutcome
{
	public DialogOutcome() { }
	public static implicit operator global::SpreadsheetGear.Shapes.DialogOutcome(global::ㅥ value) => default;
}
public class DlgType : global::SpreadsheetGear.勅
{
	public DlgType() { }
}
public class EnumHelpers
{
	public EnumHelpers() { }
	public static dynamic GetEnum(object p0) => default;
	public static dynamic GetString(object p0) => default;
	public static dynamic GradientKindsToText(object p0) => default;
	public static dynamic GradientTypeListShapes { get; set; }
	public static dynamic SetListItems(object p0, object p1) => default;
	public static dynamic SetListItemsIfChanged(object p0, object p1) => default;
	public static dynamic SetRadioChecked(object p0, object p1, object p2) => default;
}
public class FillFormatAdapter
{
	public FillFormatAdapter() { }
	public virtual dynamic GetGradientAngle() => default;
	public virtual dynamic GetGradientKind() => default;
	public virtual dynamic GetGradientVariant() => default;
	public virtual dynamic HasGradient() => default;
	public virtual dynamic HasGradientStops() => default;
}
public class PropertyPages : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
	public PropertyPages() { }
	public static implicit operator global::SpreadsheetGear.Shapes.PropertyPages(global::爂 value) => default;
}
public class StyleDefaults
{
	public StyleDefaults() { }
	public virtual dynamic DefaultFontName { get; set; }
	public virtual dynamic DefaultFontSize { get; set; }
	public virtual dynamic GetFontName() => default;
	public virtual dynamic GetFontSize() => default;
}
public class UIManagerBase : global::SpreadsheetGear.UiContext
{
	public UIManagerBase() { }
}
public class 觿
{
	public 觿() { }
	public static dynamic anr(object p0, object p1, object p2, object p3) => default;
	public static dynamic ans(object p0, object p1, object p2, object p3) => default;
}
public enum FillKind { Mixed, None, Pattern, Gradient, Indeterminate, Automatic, Solid, NoFill }
public enum FillProperty { Color, Transparency, GradientType, Angle, Direction, Position }
public enum GradientChangeType { Restore, Default, Preset, Options, AddStop, RemoveStop, UpdateStop }
public static class InputKind { public const global::SpreadsheetGear.Windows.Forms.NumberType Number = global::SpreadsheetGear.Windows.Forms.NumberType.Int32; }
public enum MsoGradientStyle { Linear, Radial }
public interface IColorFormat
{
	dynamic SchemeColorDefined { get => default; set { } }
}
public interface IDropDownOwner
{
}
public interface IFillCommandSink
{
	dynamic Apply(object p0) => default;
	dynamic Apply(object p0, object p1) => default;
	dynamic Apply(object p0, object p1, object p2) => default;
	dynamic Apply(object p0, object p1, object p2, object p3, object p4) => default;
	dynamic Apply(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	dynamic RemoveFill() => default;
	dynamic SetAutomatic() => default;
}
public interface IUiJobControl
{
	dynamic SetState(object p0) => default;
}
public interface IUiService
{
	global::SpreadsheetGear.Shapes.DesignerResult ShowWorkbookDesigner(global::UiJob job, object owner, object workbook) => default;
	global::SpreadsheetGear.Shapes.DesignerResult ShowWorkbookDesigner(global::UiJob job, object workbook) => default;
	global::SpreadsheetGear.Shapes.DialogOutcome ShowAlert(global::SpreadsheetGear.Shapes.AlertRequest alert) => default;
	global::SpreadsheetGear.Shapes.DialogOutcome ShowMessage(string message, global::SpreadsheetGear.MessageButtons buttons) => default;
	global::System.Threading.Tasks.Task ShowErrorAsync(global::UiJob job, string message) => default;
	global::System.Threading.Tasks.Task<global::SpreadsheetGear.Shapes.DialogOutcome> ShowAlertAsync(global::SpreadsheetGear.Shapes.AlertRequest alert) => default;
	global::System.Threading.Tasks.Task<global::SpreadsheetGear.Shapes.DialogOutcome> ShowMessageAsync(global::UiJob job, string message, global::SpreadsheetGear.MessageButtons buttons) => default;
	global::System.Threading.Tasks.Task<global::SpreadsheetGear.Shapes.DialogOutcome> ShowSaveAsAsync(global::UiJob job, global::SpreadsheetGear.SaveAsRequest request) => default;
	global::System.Threading.Tasks.Task<global::System.Tuple<global::SpreadsheetGear.Shapes.DialogOutcome, string>> ShowDialogWithResultAsync(global::UiJob job, object owner, global::SpreadsheetGear.Shapes.DialogKind kind, string text, bool option) => default;
	void GetDefaultControlSize(global::SpreadsheetGear.Shapes.FormControlType controlType, out double width, out double height) { width = default; height = default; }
	void ShowAbout(object owner) { }
	void ShowError(string message) { }
}
}
namespace SpreadsheetGear.Themes
{
public class ThemeColorScheme : global::㤋
{
	public ThemeColorScheme() { }
	public virtual dynamic GetColor(object p0) => default;
}
}
namespace SpreadsheetGear.Windows
{
partial class WorkbookViewHost { 
	public dynamic GetWorkbookSet() => default;
} 
partial interface IPane { 
	dynamic Scroller { get => default; set { } }
	dynamic View { get => default; set { } }
} 
}
namespace SpreadsheetGear.Windows.Controls
{
partial class ControlUtils { 
	public static dynamic SetTextIfChanged(object p0, object p1) => default;
} 
partial class SpreadsheetControl { 
	public static implicit operator global::SpreadsheetGear.Windows.Controls.SpreadsheetControl(global::爂 value) => default;
} 
partial class ContextMenuBase { 
	internal virtual void 瘮() { }
	public global::廣 __nd4fe012e34da90638e4e5613() => default;
} 
public class ChartTypeChoice
{
	public ChartTypeChoice() { }
	public virtual dynamic GetTitle() => default;
}
public class ChartTypeListBinder
{
	public ChartTypeListBinder() { }
	public ChartTypeListBinder(object p0, object p1, object p2, object p3) { }
	public virtual dynamic SetSelection(object p0) => default;
}
public class Images
{
	public Images() { }
public interface ICanvasImage
{
}
}
public class WinExt
{
	public WinExt() { }
public class Rect
{
	public Rect() { }
	public static dynamic GetInstance(object p0, object p1, object p2, object p3) => default;
}
}
public class Workbook : global::SpreadsheetGear.IWorkbook
{
	public Workbook() { }
	/// <summary>
	/// DateTimeToNumber gives 0 for any date here. SpreadsheetGear's IWorkbook.DateTimeToNumber
	/// turns a date into the workbook's serial date number, following its 1900 or 1904 date system.
	/// </summary>
	double global::SpreadsheetGear.IWorkbook.DateTimeToNumber(global::System.DateTime dateTime) => default;
	/// <summary>
	/// Worksheets reads null, so code that walks this workbook's worksheets fails at run time.
	/// SpreadsheetGear's IWorkbook.Worksheets gives the workbook's worksheets collection.
	/// </summary>
	global::SpreadsheetGear.IWorksheets global::SpreadsheetGear.IWorkbook.Worksheets { get => default; }
	/// <summary>
	/// NumberToDateTime gives DateTime.MinValue for any serial number here. SpreadsheetGear's
	/// IWorkbook.NumberToDateTime turns a serial date number into the matching date.
	/// </summary>
	global::System.DateTime global::SpreadsheetGear.IWorkbook.NumberToDateTime(double serialDate) => default;
	public static dynamic DefaultFontMetricsProvider { get; set; }
	public static implicit operator global::SpreadsheetGear.Windows.Controls.Workbook(global::SpreadsheetGear.勅 value) => default;
	public virtual dynamic ActiveSheet { get; set; }
	public virtual dynamic Sheets { get; set; }
	public virtual dynamic WorkbookSet { get; set; }
	/// <summary>
	/// SaveAs writes nothing and reports no failure, so the file named is neither created nor
	/// changed. SpreadsheetGear's IWorkbook.SaveAs writes the workbook to that file in the given
	/// format.
	/// </summary>
	void global::SpreadsheetGear.IWorkbook.SaveAs(string filename, global::SpreadsheetGear.FileFormat fileFormat) { }
}
public enum WorkbookViewType { WindowsForms }
public interface IModalDialog
{
}
public interface IUIThreadMarshal
{
}
}
namespace SpreadsheetGear.Windows.Forms
{
public class AGoIPanelDialog : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
	public AGoIPanelDialog() { }
	public static implicit operator global::SpreadsheetGear.Windows.Forms.AGoIPanelDialog(global::爂 value) => default;
}
public class ActivateInfoFactory
{
	public ActivateInfoFactory() { }
	public static dynamic Create(object p0, object p1, object p2, object p3, object p4, object p5) => default;
}
public class ActiveInfo
{
	public ActiveInfo() { }
	public static dynamic Create(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	public virtual dynamic GetBeginEdit() => default;
	public virtual dynamic GetExpand() => default;
	public virtual dynamic GetGetContentControlName() => default;
	public virtual dynamic GetObject() => default;
	public virtual dynamic GetTreeViewState() => default;
	public virtual dynamic GetTreeViewStateAlreadyApplied() => default;
	public virtual dynamic SetTreeViewState(object p0) => default;
}
public class AlignmentBinding
{
	public AlignmentBinding() { }
	public AlignmentBinding(object p0, object p1, object p2, object p3, object p4, object p5, object p6, object p7, object p8, object p9, object p10, object p11, object p12) { }
	public virtual dynamic SetAlignmentState(object p0) => default;
}
public class AlignmentOptions
{
	public AlignmentOptions() { }
	public AlignmentOptions(object p0) { }
	public virtual dynamic ShowAlignment() => default;
	public virtual dynamic ShowAutoSize() => default;
	public virtual dynamic ShowCustomAngle() => default;
	public virtual dynamic ShowMergeCells() => default;
	public virtual dynamic ShowOrientation() => default;
	public virtual dynamic ShowWrapText() => default;
public class __nd3d5aef8d9089b9a45e08a37 : global::SpreadsheetGear.Windows.Forms.AlignmentOptions
{
	public __nd3d5aef8d9089b9a45e08a37() { }
	public __nd3d5aef8d9089b9a45e08a37(object p0, object p1) { }
}
}
public class ApplicationState : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
	public ApplicationState() { }
	public static implicit operator global::SpreadsheetGear.Windows.Forms.ApplicationState(global::爂 value) => default;
}
public class AutoFilterCommand
{
	public AutoFilterCommand() { }
	public AutoFilterCommand(object p0, object p1, object p2, object p3, object p4) { }
}
public class ChartElementNode
{
	public ChartElementNode() { }
public class DownBarsNode
{
	public DownBarsNode() { }
	public DownBarsNode(object p0, object p1, object p2) { }
	public static implicit operator string(global::SpreadsheetGear.Windows.Forms.ChartElementNode.DownBarsNode value) => default;
}
public class PlotAreaBorderNode
{
	public PlotAreaBorderNode() { }
	public PlotAreaBorderNode(object p0, object p1, object p2) { }
	public static implicit operator string(global::SpreadsheetGear.Windows.Forms.ChartElementNode.PlotAreaBorderNode value) => default;
}
public class PlotAreaFillNode
{
	public PlotAreaFillNode() { }
	public PlotAreaFillNode(object p0, object p1, object p2) { }
}
}
public class ChartGroupImpl
{
	public ChartGroupImpl() { }
	public virtual dynamic Irregular { get; set; }
}
public class ColorFormatAdapter
{
	public ColorFormatAdapter() { }
	public virtual dynamic GetColorFormat() => default;
}
public class ColorScheme
{
	public ColorScheme() { }
}
public class ControlHost : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
	public ControlHost() { }
	public static implicit operator global::SpreadsheetGear.Windows.Forms.ControlHost(global::爂 value) => default;
}
public class DialogManager
{
	public DialogManager() { }
	public virtual dynamic Register(object p0) => default;
}
public class EditManagerCore : global::EditorHost
{
	public EditManagerCore() { }
}
public class FontPanelOptions
{
	public FontPanelOptions() { }
public class ConditionFont : global::SpreadsheetGear.Windows.Forms.FontPanelOptions
{
	public ConditionFont() { }
	public ConditionFont(object p0, object p1) { }
}
public class __nd3d5aef8d9089b9a45e08a37 : global::SpreadsheetGear.Windows.Forms.FontPanelOptions
{
	public __nd3d5aef8d9089b9a45e08a37() { }
	public __nd3d5aef8d9089b9a45e08a37(object p0, object p1) { }
}
}
public class LineCommandBatch
{
	public LineCommandBatch() { }
	public virtual dynamic Apply(object p0, object p1, object p2, object p3) => default;
	public virtual dynamic Apply(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic SetAutomatic() => default;
	public virtual dynamic SetNoLine() => default;
}
public class PageSetupForm : global::SpreadsheetGear.Windows.Forms.IPanelHost
{
	public PageSetupForm() { }
	public static implicit operator global::SpreadsheetGear.Windows.Forms.PageSetupForm(global::爂 value) => default;
}
public class PictureCropBinder
{
	public PictureCropBinder() { }
	public PictureCropBinder(object p0, object p1, object p2, object p3, object p4, object p5, object p6, object p7, object p8, object p9, object p10, object p11) { }
	public virtual dynamic Refresh() => default;
	public virtual dynamic ResetAll(object p0) => default;
}
public class PlacementBinder
{
	public PlacementBinder() { }
	public PlacementBinder(object p0, object p1, object p2, object p3) { }
	public virtual dynamic Refresh() => default;
}
public class SGWF
{
	public SGWF() { }
	public static dynamic Services { get; set; }
public interface SpreadsheetGear
{
	public static dynamic FromWorkbookSet(object p0) => default;
	dynamic ShowHelpfulMessage(object p0) => default;
}
}
public class SP
{
	public SP() { }
	public static dynamic Settings { get; set; }
}
public class SelectionTooltip
{
	public SelectionTooltip() { }
	public SelectionTooltip(object p0, object p1) { }
	public static dynamic Default { get; set; }
}
public class Series
{
	public Series() { }
	public virtual dynamic ChartGroup { get; set; }
	public virtual dynamic GetArrays() => default;
	public virtual dynamic GetSeriesValues(object p0, object p1) => default;
}
public class Services
{
	public Services() { }
	public static dynamic SetDlgIcon(object p0) => default;
	public static dynamic SetSelectionTooltip(object p0, object p1, object p2) => default;
}
public class SettingRestorer
{
	public SettingRestorer() { }
	public static dynamic Create(object p0, ref global::SpreadsheetGear.Windows.Forms.SettingRestorer p1) => default;
	public virtual dynamic DeviceToLogical(object p0) => default;
	public virtual dynamic LogicalToDevice(object p0) => default;
}
public class ShapeEditorBase
{
	public ShapeEditorBase() { }
public class ShapeEditContext
{
	public ShapeEditContext() { }
	public virtual dynamic GetBackColor() => default;
	public virtual dynamic GetFontInfo() => default;
	public virtual dynamic GetForeColor() => default;
	public virtual dynamic GetShape() => default;
	public virtual dynamic GetText() => default;
	public virtual dynamic GetZoom() => default;
	public virtual dynamic ReleaseFontInfo() => default;
}
}
public class ShapeExplorer
{
	public ShapeExplorer() { }
	public virtual dynamic CategoryFlags { get; set; }
}
public class ShapeImageSize
{
	public ShapeImageSize() { }
	public virtual dynamic GetHorizontalScale() => default;
	public virtual dynamic GetVerticalScale() => default;
	public virtual dynamic ScaleHorizontal(object p0) => default;
	public virtual dynamic ScaleVertical(object p0) => default;
}
public class SpreadsheetGearDemoUtility
{
	public SpreadsheetGearDemoUtility() { }
	public static dynamic GetInfo(object p0, out global::SpreadsheetGear.Charts.IsInfo p1, out global::SpreadsheetGear.Charts.IpInfo p2, out bool p3) { p1 = default; p2 = default; p3 = default; return default; }
	public static dynamic SetVisibleEnabled(object p0, object p1, object p2) => default;
}
public class StateChangeEvent
{
	public StateChangeEvent() { }
	public virtual dynamic GetCode() => default;
	public virtual dynamic GetRangeFormatChangeType() => default;
	public virtual dynamic GetWorkbookInsertType() => default;
	public virtual dynamic GetWorkbookModifyType() => default;
	public virtual dynamic GetWorkbookRemoveType() => default;
}
public class StateChangeEventArgs
{
	public StateChangeEventArgs() { }
	public virtual dynamic GetAction() => default;
	public virtual dynamic GetChartElement() => default;
	public virtual dynamic GetDataLabelsFormatProperty() => default;
	public virtual dynamic GetDataLabelsRangeProperty() => default;
	public virtual dynamic GetFillFormatProperty() => default;
	public virtual dynamic GetShapeRangeProperty() => default;
	public virtual dynamic Object { get; set; }
	public virtual dynamic ObjectAction { get; set; }
	public virtual dynamic Range { get; set; }
	public virtual dynamic RangeAction { get; set; }
	public virtual dynamic Sheet { get; set; }
	public virtual dynamic SheetAction { get; set; }
	public virtual dynamic SourceWorkbook { get; set; }
	public virtual dynamic StateChange { get; set; }
	public virtual dynamic Workbook { get; set; }
	public virtual dynamic WorkbookAction { get; set; }
	public virtual dynamic WorkbookStateChange { get; set; }
	public virtual dynamic WorkbooksCollectionAction { get; set; }
}
public class StatusInfo
{
	public StatusInfo() { }
	public StatusInfo(object p0, object p1) { }
	public virtual dynamic GetText() => default;
}
public class TreeViewState
{
	public TreeViewState() { }
	public static dynamic Deserialize(object p0) => default;
	public virtual dynamic Apply(object p0) => default;
	public virtual dynamic Initialize(object p0) => default;
	public virtual dynamic SelectedTreeNode() => default;
	public virtual dynamic Serialize() => default;
}
public class UIUtil
{
	public UIUtil() { }
	public static dynamic HasRangeDelete(object p0) => default;
	public static dynamic UpdateButtonLocations(object p0) => default;
}
public class Utility
{
	public Utility() { }
	public static dynamic CenterFormOnScreen(object p0) => default;
	public static dynamic FillRectangle(object p0, object p1, object p2) => default;
	public static dynamic FirePrepareWindowContent(object p0, object p1, object p2) => default;
	public static dynamic InitializeHighDpi(object p0) => default;
	public static dynamic ShowExplorer(object p0, object p1, object p2, object p3) => default;
}
public class gq
{
	public gq() { }
	public gq(object p0) { }
}
public class z
{
	public z() { }
	public z(object p0) { }
}
public class 帱 : global::爂
{
	public 帱() { }
}
public class 鬈
{
	public 鬈() { }
	public 鬈(object p0) { }
}
public class 魡
{
	public 魡() { }
	public 魡(object p0) { }
}
public class ퟬ
{
	public ퟬ() { }
	public virtual dynamic __nc4a40ea8fe35627476f7f8cb() => default;
	public virtual dynamic ⴹ() => default;
}
public enum ContextChanges { None, SetTransparency, SetWeight, SetColor, SetLineDash, SetBeginArrowheadStyle, SetBeginArrowheadSize, SetEndArrowheadStyle, SetEndArrowheadSize }
public enum LayoutPanelType { Unknown, Workbook, Hyperlink, Validation }
public enum LineChoice { Unknown, Automatic, Solid, NoLine }
public enum NumberType { Double, DoubleGreaterThan, DoubleGreaterThanZero, DoubleNonNegative, UInt32, Int32, Integer = Int32, Positive = DoubleGreaterThanZero, Any = Double, Number = Double, PositiveIntegers = UInt32, LeaveValuesAsIs = Double, SuppressNegatives = DoubleNonNegative, BounceNegativesToValue = DoubleGreaterThan, ClampToRange = 6 }
public static class NumericKind { public const global::SpreadsheetGear.Windows.Forms.NumberType Decimal = global::SpreadsheetGear.Windows.Forms.NumberType.Double; public const global::SpreadsheetGear.Windows.Forms.NumberType Percent = global::SpreadsheetGear.Windows.Forms.NumberType.Int32; }
public enum RangeFormatChangeType { All }
public enum SelectionTooltipIcon { None }
public enum StateChangeCode { CategoryChange, NodeInsertInto, NodeRemoveFrom, RangeInsertInto, RangeRemoveFrom, LabelChange, AreaChange, ConditionalFormatFormulaChange, ConditionalFormatSummaryChange, ConditionalFormatModify, CategoryFlagsChange, WorkbookModify, WorkbookViewChange, WorkbookInsert, WorkbookRemove, RangeFormatChange, SheetInsert, RangeCopy, RangeValuesChange, RangeFormulaChange, RangeModify, ValidationChange, RangeHorizontalAlignmentChange }
public enum StatusLevel { Default }
public enum WorkbookInsertType { First }
public enum WorkbookModifyType { ActiveCellChange, HorizontalSplitChange, VerticalSplitChange, None, ActiveSheetChange, ModifyWorkbookName, ModifyOpen, ModifyClose, CalcSettingsChange, ModifyFileFormat, ModifyNames }
public enum WorkbookRemoveType { Last }
public enum 부 { Line, Scatter }
public enum 쓍 { DropLines, HiLoLines, UpDownBars, RadarAxisLabels }
public enum 옱 { Trendlines, ErrorBars }
public enum 쾔 { Category, TimeScale }
public interface IApplicationController
{
}
public interface IDialog
{
	int Bottom { get => default; }
	int Height { get => default; set { } }
	int Left { get => default; set { } }
	int Right { get => default; }
	int Top { get => default; set { } }
	int Width { get => default; set { } }
	string SettingsName { get => default; }
	void Close() { }
	void GetPlacement(out int x, out int y, out int width, out int height, out int defaultWidth, out int defaultHeight, out bool scaleDPI) { x = default; y = default; width = default; height = default; defaultWidth = default; defaultHeight = default; scaleDPI = default; }
	void LoadSettings() { }
	void RestoreAndActivate() { }
	void SaveSettings(int width, int height) { }
	void Show() { }
	void Show(object owner) { }
}
public interface IExplorer
{
	global::SpreadsheetGear.Windows.Forms.ActiveInfo ActivateInfo { get => default; set { } }
	int SelectedNodeChildCount { get => default; }
	string SelectedNodeName { get => default; }
	string SelectedNodeText { get => default; }
	void HandleStateChange(global::UiJob uiJob, object sender, global::SpreadsheetGear.Windows.Forms.StateChangeEventArgs e) { }
	void HandleStatusInfoChange(object sender, global::SpreadsheetGear.Windows.Forms.StatusInfo e) { }
	void SelectAllNodes(int sleepTime) { }
}
public interface IFillSource
{
public class ConditionFill : global::SpreadsheetGear.Windows.Forms.IFillSource
{
	public ConditionFill() { }
	public ConditionFill(object p0, object p1) { }
}
}
public interface IPanelHost : global::SpreadsheetGear.Windows.Forms.SGWF.SpreadsheetGear
{
	dynamic Command { get => default; set { } }
	dynamic GetCommandManager() => default;
	dynamic GetSettings() => default;
	dynamic GetWorksheetDialog(object p0) => default;
	dynamic HandleException(object p0) => default;
	dynamic RunJob<T0>(object p0, global::System.Func<global::UiJob, global::SpreadsheetGear.IWorkbookWindowInfo> p1) => default;
	dynamic Show(object p0, object p1, object p2) => default;
	dynamic ShowDialog(object p0, object p1, object p2) => default;
	dynamic WorkbookSet { get => default; set { } }
	dynamic __n31bf2dd0fe11c38dfb1669b9() => default;
}
}
namespace 冻
{
public class __n67b2eb72b17853bf
{
	public __n67b2eb72b17853bf() { }
public class __n42e5bb1e779e785c
{
	public __n42e5bb1e779e785c() { }
public class __nac9c0c32311bb0b7
{
	public __nac9c0c32311bb0b7() { }
}
}
}
}
namespace 击
{
public class __n0da1f5c13e95f5d2
{
	public __n0da1f5c13e95f5d2() { }
}
}
namespace 匍
{
public class 屭
{
	public 屭() { }
}
}
namespace 坙
{
public class 囤
{
	public 囤() { }
public class InputMessageSettings
{
	public InputMessageSettings() { }
	public virtual dynamic AlertStyle { get; set; }
	public virtual dynamic ErrorMessage { get; set; }
	public virtual dynamic ErrorTitle { get; set; }
	public virtual dynamic Formula1 { get; set; }
	public virtual dynamic Formula2 { get; set; }
	public virtual dynamic IgnoreBlank { get; set; }
	public virtual dynamic InCellDropdown { get; set; }
	public virtual dynamic ShowError { get; set; }
	public virtual dynamic ValidationOperator { get; set; }
	public virtual dynamic ValidationType { get; set; }
}
}
}
namespace 觰
{
public class __nffa4be3189efb4fb
{
	public __nffa4be3189efb4fb() { }
}
}
namespace 钻.誯
{
public class 䭃
{
	public 䭃() { }
public class 扃
{
	public 扃() { }
}
public class 擠
{
	public 擠() { }
public class 替
{
	public 替() { }
public class 玡
{
	public 玡() { }
public class 䒘
{
	public 䒘() { }
}
}
}
}
}
}
