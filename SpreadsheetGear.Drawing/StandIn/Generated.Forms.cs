// Stand-in (generated from the compiler's errors over the spreadsheet fragments, then mended by hand): the engine is absent;
// these types and members only let the fragments compile and run: properties store what is set, methods return default.
#pragma warning disable
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("SpreadsheetGear.Windows.Forms")]
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("SpreadsheetGear.Windows.Forms.Integration")]
partial class GeometryHelper { 
	/// <summary>
	/// Every static helper here reads none of its arguments and returns default of dynamic, which
	/// is null. Any input, null included, gives null, and binding a member on that result at run
	/// time throws RuntimeBinderException.
	/// </summary>
	public static dynamic CreateFont(object p0, object p1) => default;
	public static dynamic DrawAsShape(object p0, object p1, object p2, object p3, object p4) => default;
	public static dynamic FitToBounds(object p0, object p1, object p2, object p3, object p4) => default;
	public static dynamic GetClosedPath(object p0, object p1) => default;
	public static dynamic ToPixelRect(object p0) => default;
	public static dynamic ToRect(object p0) => default;
	/// <summary>
	/// These two take no arguments and return null, not false. Converting that null to bool at run
	/// time raises RuntimeBinderException.
	/// </summary>
	public static dynamic UseCustomCheck() => default;
	public static dynamic VisualStylesOSIntegrationEnabled() => default;
} 
partial class 緡 { 
	/// <summary>
	/// Both instance methods return null for every instance of 緡. The constructor is in the other
	/// half of this partial class, in Generated.cs.
	/// </summary>
	public dynamic __n21c46a61a5a1bff62d72788a() => default;
	public dynamic __nbc987b8a2ef6c371173c3c4c() => default;
	/// <summary>
	/// 㓟 is static, so every 緡 and every thread shares one value. It starts null, holds whatever
	/// was set last, and has no locking.
	/// </summary>
	public static dynamic 㓟 { get; set; }
} 
partial class 蛫 { 
	/// <summary>
	/// Each of these static properties is one shared slot that stays null until set. The static
	/// methods of 蛫 in Generated.cs neither read nor write them.
	/// </summary>
	public static dynamic __n31bf2dd0fe11c38dfb1669b9 { get; set; }
	public static dynamic __n8ef59e451053c3625cb5d1c4 { get; set; }
	public static dynamic __nbc0b6466571a030ee443aeda { get; set; }
} 
public class BorderStylePicker : global::System.Windows.Forms.Control
{
	public BorderStylePicker() { }
}
public class CheckableMenuItem : global::System.Windows.Forms.ToolStripMenuItem
{
	public CheckableMenuItem() { }
	/// <summary>
	/// IsChecked returns null unless a subclass overrides it. ToolStripMenuItem's own Checked
	/// property is neither read nor set here.
	/// </summary>
	public virtual dynamic IsChecked() => default;
}
public class DialogCheckBox : global::System.Windows.Forms.CheckBox
{
	public DialogCheckBox() { }
}
public class GalleryItem
{
	public GalleryItem() { }
	/// <summary>
	/// ToolTip starts null and changes only when set. A subclass override returns its own value
	/// instead of the stored one.
	/// </summary>
	internal virtual string ToolTip { get; set; }
	/// <summary>
	/// DrawItem draws nothing. Graphics, bounds and the hovered and selected flags are ignored, so
	/// an item shows only what an override paints.
	/// </summary>
	internal virtual void DrawItem(global::SpreadsheetGear.RenderContext context, global::System.Drawing.Graphics graphics, global::GalleryMetrics metrics, global::System.Drawing.Rectangle bounds, bool hovered, bool selected) { }
	/// <summary>
	/// The object constructor ignores its argument, so new GalleryItem(x) starts in the same state
	/// as new GalleryItem().
	/// </summary>
	public GalleryItem(object p0) { }
	/// <summary>
	/// Bounds is Rectangle.Empty (0, 0, 0, 0) until it is set.
	/// </summary>
	internal global::System.Drawing.Rectangle Bounds { get; set; }
	public virtual dynamic DrawBorder(object p0, object p1, object p2, object p3) => default;
}
public class HorizontalLine : global::System.Windows.Forms.Control
{
	public HorizontalLine() { }
}
public class ItemListBoxItem
{
	public ItemListBoxItem() { }
	internal virtual string Text { get; set; }
	internal virtual void DrawItem(global::ItemListRenderer renderer, global::System.Drawing.Graphics g, global::ItemMapper itemMapper, global::System.Drawing.Rectangle r, bool comboBoxItemsHaveFocusRectangle, bool drawItemsWithDisabledForeColor) { }
	/// <summary>
	/// Only the int constructor sets index; the parameterless one leaves 0. For example, new
	/// ItemListBoxItem(3).Index() gives 3, while new ItemListBoxItem().Index() gives 0, so two
	/// items can report the same index.
	/// </summary>
	private readonly int index;
	public ItemListBoxItem(int index) { this.index = index; }
	internal int Index() => index;
	/// <summary>
	/// Visible and Bounds take a value but store nothing, and there is no getter, so a value passed
	/// to them cannot be read back.
	/// </summary>
	internal void Visible(bool value) { }
	internal void Bounds(global::System.Drawing.Rectangle value) { }
	/// <summary>
	/// DrawBorder ignores the focus and disabled flags and draws nothing on g.
	/// </summary>
	internal void DrawBorder(global::System.Drawing.Graphics g, global::System.Drawing.Rectangle r, bool focusRectangle, bool disabled) { }
}
public class Line : global::System.Windows.Forms.Control
{
	public Line() { }
}
public class PickerItem
{
	public PickerItem() { }
	internal virtual string ToolTipText { get; set; }
	internal virtual void Render(global::SpreadsheetGear.RenderContext context, global::System.Drawing.Graphics graphics, global::PickerLayout layout, global::System.Drawing.Rectangle bounds, bool inButton, bool enabled) { }
	/// <summary>
	/// Index has no setter, so this constructor is the only place it gets a value. The
	/// parameterless constructor leaves it 0.
	/// </summary>
	public PickerItem(int index) { Index = index; }
	// The item's place in its list, the cell the layout gave it, and its focus and selection marks.
	internal int Index { get; }
	/// <summary>
	/// Bounds stays Rectangle.Empty until a layout sets it. HitTest tests against it, so an item
	/// that is never positioned is never hit.
	/// </summary>
	internal global::System.Drawing.Rectangle Bounds { get; set; }
	internal bool Focused { get; set; }
	internal bool Selected { get; set; }
	/// <summary>
	/// IsSelectable is true here; only an override can make an item unselectable.
	/// </summary>
	internal virtual bool IsSelectable => true;
	/// <summary>
	/// Rectangle.Contains counts the left and top edges but not the right and bottom ones. With
	/// Bounds at x 10, y 20, width 30, height 40, HitTest(10, 20) and HitTest(39, 59) are true,
	/// while HitTest(40, 20) and HitTest(10, 60) are false. With empty Bounds every point misses.
	/// </summary>
	internal bool HitTest(int x, int y) => Bounds.Contains(x, y);
}
public class 茋 : global::System.Windows.Forms.CheckBox
{
	public 茋() { }
}
public class 荤 : global::System.Windows.Forms.Control
{
	public 荤() { }
	/// <summary>
	/// Checked and UseVisualStyleBackColor only store what is set. Setting Checked runs no other
	/// code in this class.
	/// </summary>
	public virtual dynamic Checked { get; set; }
	public virtual dynamic UseVisualStyleBackColor { get; set; }
	public virtual event global::System.EventHandler CheckedChanged;
}
public class 錉 : global::System.Windows.Forms.Control
{
	public 錉() { }
}
public class 鳅 : global::System.Windows.Forms.Control
{
	public 鳅() { }
	/// <summary>
	/// Grid and the three setters return null and store nothing. A colour or selection passed in
	/// changes neither BackColor, ForeColor nor any state of the control.
	/// </summary>
	public virtual dynamic Grid() => default;
	public virtual dynamic SetBackColor(object p0) => default;
	public virtual dynamic SetForeColor(object p0) => default;
	public virtual dynamic SetSelected(object p0) => default;
}
namespace RENNOTIA.Windows.Forms
{
public class AboutDialog : global::System.Windows.Forms.Form
{
	public AboutDialog() { }
	public AboutDialog(object p0) { }
}
public class CheckBox : global::System.Windows.Forms.CheckBox
{
	public CheckBox() { }
}
public class DesignerMenuItem : global::System.Windows.Forms.ToolStripMenuItem
{
	public DesignerMenuItem() { }
}
public class RadioButton : global::System.Windows.Forms.RadioButton
{
	public RadioButton() { }
}
}
namespace SpreadsheetGear
{
public class AutoShapePicker : global::System.Windows.Forms.Control
{
	public AutoShapePicker() { }
	/// <summary>
	/// AddChanged does not keep the handler it is given, so this class has nothing to invoke later.
	/// GetShapeType and SetStyle return null.
	/// </summary>
	public virtual dynamic AddChanged(global::System.EventHandler p0) => default;
	public virtual dynamic GetShapeType() => default;
	public virtual dynamic SetStyle(object p0) => default;
}
public class AutosizingCheckBox : global::System.Windows.Forms.CheckBox
{
	public AutosizingCheckBox() { }
}
public class AutosizingRadioButton : global::System.Windows.Forms.RadioButton
{
	public AutosizingRadioButton() { }
}
public class CheckBoxWithThreeStates : global::System.Windows.Forms.CheckBox
{
	public CheckBoxWithThreeStates() { }
}
public class ColorPicker : global::System.Windows.Forms.Control, global::SpreadsheetGear.IColorPicker
{
	public ColorPicker() { }
	/// <summary>
	/// AddChanged, SetBorder and SetWorksheet each return null and hold nothing, so a worksheet
	/// passed in is not kept.
	/// </summary>
	public virtual dynamic AddChanged(object p0) => default;
	public virtual dynamic SetBorder(object p0) => default;
	public virtual dynamic SetWorksheet(object p0) => default;
}
public class DropDownButtonControl : global::System.Windows.Forms.Control
{
	public DropDownButtonControl() { }
	public DropDownButtonControl(object p0, object p1) { }
	/// <summary>
	/// Unlike most members here, GetDropDown is typed as ToolStripDropDown, so calls to it are
	/// checked at compile time. Its result is null.
	/// </summary>
	public virtual global::System.Windows.Forms.ToolStripDropDown GetDropDown() => default;
	public virtual dynamic GetModel() => default;
}
public class DropDownListControl : global::System.Windows.Forms.Control
{
	public DropDownListControl() { }
	public DropDownListControl(object p0, object p1) { }
	/// <summary>
	/// GetDropDown here is dynamic. SetDropDownVisible stores nothing, so GetDropDown and
	/// GetLayout2 return null whatever was set.
	/// </summary>
	public virtual dynamic GetDropDown() => default;
	public virtual dynamic GetLayout2() => default;
	public virtual dynamic SetDropDownVisible(object p0) => default;
}
public class ExtendedCheckBox : global::System.Windows.Forms.CheckBox
{
	public ExtendedCheckBox() { }
}
public class IconPicker : global::System.Windows.Forms.Control, global::SpreadsheetGear.IIconPicker
{
	public IconPicker() { }
	/// <summary>
	/// These three members behave as in ColorPicker: each returns null and keeps nothing.
	/// </summary>
	public virtual dynamic AddChanged(object p0) => default;
	public virtual dynamic SetBorder(object p0) => default;
	public virtual dynamic SetWorksheet(object p0) => default;
}
public class MenuButton : global::System.Windows.Forms.Control
{
	public MenuButton() { }
}
public class MenuTreeNode : global::System.Windows.Forms.TreeNode
{
	public MenuTreeNode() { }
}
public class NoSelectionTextBox : global::System.Windows.Forms.Control
{
	public NoSelectionTextBox() { }
}
public class PanelLineLabel : global::System.Windows.Forms.Control
{
	public PanelLineLabel() { }
}
public class PanelWorksheetCheckbox : global::System.Windows.Forms.CheckBox
{
	public PanelWorksheetCheckbox() { }
}
public class PanelWorksheetColorPickerDropDown : global::System.Windows.Forms.Control
{
	public PanelWorksheetColorPickerDropDown() { }
	/// <summary>
	/// AddChanged does not keep its handler. HasSelection returns null without looking at
	/// ColorIndex, an independent auto-property that starts null.
	/// </summary>
	public virtual dynamic AddChanged(object p0) => default;
	public virtual dynamic ColorIndex { get; set; }
	public virtual dynamic HasSelection() => default;
	public virtual dynamic SetColors(object p0) => default;
}
public class PanelWorksheetRadioButton : global::System.Windows.Forms.RadioButton
{
	public PanelWorksheetRadioButton() { }
}
public class PopupMenuItem : global::SpreadsheetGear.PopupMenuEntry
{
	public PopupMenuItem() { }
	/// <summary>
	/// Each property is a virtual dynamic auto-property that is null until set, so Enabled starts
	/// null rather than true.
	/// </summary>
	public virtual dynamic Enabled { get; set; }
	public virtual dynamic Image { get; set; }
	public virtual dynamic ImageTransparentColor { get; set; }
	public virtual dynamic Name { get; set; }
	public virtual dynamic Text { get; set; }
	/// <summary>
	/// Click and Paint are field-like events, so only code inside PopupMenuItem can raise them.
	/// Paint carries PaintEventArgs through the generic EventHandler.
	/// </summary>
	public virtual event global::System.EventHandler Click;
	public virtual event global::System.EventHandler<global::System.Windows.Forms.PaintEventArgs> Paint;
}
public class RadioButtonCore : global::System.Windows.Forms.Control
{
	public RadioButtonCore() { }
	public virtual dynamic UseVisualStyleBackColor { get; set; }
}
public class RightLine : global::System.Windows.Forms.Control
{
	public RightLine() { }
}
public class ThemeCheckBox : global::System.Windows.Forms.CheckBox
{
	public ThemeCheckBox() { }
}
public class ThemeLineLabel : global::System.Windows.Forms.Control
{
	public ThemeLineLabel() { }
}
public class ThemeRadioButton : global::System.Windows.Forms.RadioButton
{
	public ThemeRadioButton() { }
}
public class ToolBoxCheckBox : global::System.Windows.Forms.CheckBox
{
	public ToolBoxCheckBox() { }
}
public class ToolBoxRadioButton : global::System.Windows.Forms.RadioButton
{
	public ToolBoxRadioButton() { }
}
public class WorkbookWindowBase : global::System.Windows.Forms.Form, global::SpreadsheetGear.徕
{
	public WorkbookWindowBase() { }
	/// <summary>
	/// Each Activate, Close, Get and Is member of this window returns null unless a subclass
	/// overrides it.
	/// </summary>
	public virtual dynamic ActivateQuit() => default;
	public virtual dynamic ActivateWindow() => default;
	public virtual dynamic CloseWindow() => default;
	public virtual dynamic GetActiveCell() => default;
	public virtual dynamic GetActiveSheet() => default;
	public virtual dynamic GetActiveWorkbook() => default;
	/// <summary>
	/// MyWorkbook forwards to GetActiveWorkbook and converts the dynamic result to IWorkbook at run
	/// time. A null result passes through as null. If an override returns something that is not an
	/// IWorkbook, MyWorkbook throws RuntimeBinderException.
	/// </summary>
	public virtual global::SpreadsheetGear.IWorkbook MyWorkbook => GetActiveWorkbook();
	public virtual dynamic GetActiveWorksheet() => default;
	public virtual dynamic GetRangeSelection() => default;
	public virtual dynamic GetShapeSelection() => default;
	public virtual dynamic GetWorkbookView() => default;
	public virtual dynamic IsReportPreview() => default;
}
}
namespace SpreadsheetGear.Advanced.Ranges
{
partial class WorkbookImpl { 
	/// <summary>
	/// Date1904 only stores its value. DateTimeToNumber and NumberToDateTime never read it and
	/// return null for every input.
	/// </summary>
	public dynamic Date1904 { get; set; }
	public dynamic DateTimeToNumber(object p0) => default;
	public dynamic GetCustomProperties() => default;
	public dynamic GetExcelFile() => default;
	public dynamic NumberToDateTime(object p0) => default;
} 
}
namespace SpreadsheetGear.Charts
{
public class PnlCheckBox : global::System.Windows.Forms.CheckBox
{
	public PnlCheckBox() { }
}
public class PnlLineLabel : global::System.Windows.Forms.Control
{
	public PnlLineLabel() { }
}
public class PnlRadioButton : global::System.Windows.Forms.RadioButton
{
	public PnlRadioButton() { }
}
public class SectionTitleLabel : global::System.Windows.Forms.Control
{
	public SectionTitleLabel() { }
}
}
namespace SpreadsheetGear.Drawing
{
public class GradientDirectionPicker : global::System.Windows.Forms.Control
{
	public GradientDirectionPicker() { }
	public virtual dynamic AddChanged(object p0) => default;
	public virtual dynamic ClearSelection() => default;
	public virtual dynamic GetLayoutMode() => default;
	public virtual dynamic GetRotation() => default;
	public virtual dynamic GetZoom() => default;
	/// <summary>
	/// SetRotation and SetZoom store nothing, so GetRotation and GetZoom return null even after a
	/// set. Update ignores all four of its arguments.
	/// </summary>
	public virtual dynamic SetRotation(object p0) => default;
	public virtual dynamic SetZoom(object p0) => default;
	public virtual dynamic Update(object p0, object p1, object p2, object p3) => default;
}
public class GradientPresetPicker : global::System.Windows.Forms.Control
{
	public GradientPresetPicker() { }
	public virtual dynamic AddChanged(object p0) => default;
	public virtual dynamic ClearSelection() => default;
	public virtual dynamic GetGradientType() => default;
	public virtual dynamic SetGradientType(object p0) => default;
	/// <summary>
	/// SetGradientType and SetWorkbook keep nothing, so GetGradientType returns null after either
	/// call.
	/// </summary>
	public virtual dynamic SetWorkbook(object p0) => default;
}
public class PatternPicker : global::System.Windows.Forms.Control
{
	public PatternPicker() { }
	public virtual dynamic Grid() => default;
}
}
namespace SpreadsheetGear.Shapes
{
public class FormButton : global::System.Windows.Forms.Control
{
	public FormButton() { }
}
// The same picker under the name the shape panels use.
public class GradientDirectionPickerDropDown : global::SpreadsheetGear.Drawing.GradientDirectionPicker
{
}
// The same picker under the name the shape panels use.
public class GradientPresetPickerDropDown : global::SpreadsheetGear.Drawing.GradientPresetPicker
{
}
public class RibbonRadioButton : global::System.Windows.Forms.RadioButton
{
	public RibbonRadioButton() { }
}
}
namespace SpreadsheetGear.Windows
{
}
namespace SpreadsheetGear.Windows.Forms
{
public class ArrowheadStylePicker : global::System.Windows.Forms.Control
{
	public ArrowheadStylePicker() { }
	public virtual dynamic AddChanged(object p0) => default;
	public virtual dynamic ClearSelection() => default;
	/// <summary>
	/// Color, HeadStyle and Worksheet are independent auto-properties. GetSelectedItem does not
	/// derive its result from them and returns null, and ClearSelection leaves them as set.
	/// </summary>
	public virtual dynamic Color { get; set; }
	public virtual dynamic GetSelectedItem() => default;
	public virtual dynamic HeadStyle { get; set; }
	public virtual dynamic Worksheet { get; set; }
}
public class CheckBoxEx : global::System.Windows.Forms.CheckBox
{
	public CheckBoxEx() { }
}
public class DashStylePicker : global::System.Windows.Forms.Control
{
	public DashStylePicker() { }
	public virtual dynamic AddChanged(object p0) => default;
	public virtual dynamic ClearSelection() => default;
	public virtual dynamic HasSelection() => default;
	/// <summary>
	/// HasSelection returns null whatever SelectedLineDashStyle and SelectedPenColor hold, and
	/// ClearSelection does not reset either property.
	/// </summary>
	public virtual dynamic SelectedLineDashStyle { get; set; }
	public virtual dynamic SelectedPenColor { get; set; }
}
public class DialogRadioButton : global::System.Windows.Forms.RadioButton
{
	public DialogRadioButton() { }
}
public class ExplorerCheckBox : global::System.Windows.Forms.CheckBox
{
	public ExplorerCheckBox() { }
}
public class ExplorerRadioButton : global::System.Windows.Forms.RadioButton
{
	public ExplorerRadioButton() { }
}
public class FormulaBar : global::System.Windows.Forms.Control
{
	public FormulaBar() { }
	/// <summary>
	/// Border and FixedHeight only store values. The Handle methods read neither, act on no key,
	/// mouse or text input, and return null.
	/// </summary>
	public virtual dynamic Border { get; set; }
	public virtual dynamic CheckActivateWorkbookView() => default;
	public virtual dynamic FixedHeight { get; set; }
	public virtual dynamic HandleGotFocus() => default;
	public virtual dynamic HandleKeyDown(object p0, object p1, object p2) => default;
	public virtual dynamic HandleKeyPress(object p0, object p1) => default;
	public virtual dynamic HandleKeyUp(object p0, object p1, object p2) => default;
	public virtual dynamic HandleLostFocus() => default;
	public virtual dynamic HandleMouseDown(object p0, object p1) => default;
	public virtual dynamic HandleTextChanged(object p0) => default;
}
public class LineLabel : global::System.Windows.Forms.Control
{
	public LineLabel() { }
}
public class OptionButton : global::System.Windows.Forms.RadioButton
{
	public OptionButton() { }
}
public class OptionCheckBox : global::System.Windows.Forms.CheckBox
{
	public OptionCheckBox() { }
}
public class OptionRadioButton : global::System.Windows.Forms.RadioButton
{
	public OptionRadioButton() { }
}
public class PanelCheckBox : global::System.Windows.Forms.CheckBox
{
	public PanelCheckBox() { }
}
public class PanelRadioButton : global::System.Windows.Forms.RadioButton
{
	public PanelRadioButton() { }
}
public class RadioButtonMac : global::System.Windows.Forms.RadioButton
{
	public RadioButtonMac() { }
}
public class RangeExplorerNode : global::System.Windows.Forms.TreeNode
{
	/// <summary>
	/// The new modifier hides TreeNode's IsExpanded and IsVisible properties with methods. A call
	/// through a RangeExplorerNode reference reaches these methods and gets null; the same node
	/// seen as a TreeNode reports the base properties.
	/// </summary>
	public new dynamic IsExpanded() => default;
	public new dynamic IsVisible() => default;
	public RangeExplorerNode() { }
	/// <summary>
	/// The Cmd, Do, Is, Has and On members return null unless overridden.
	/// </summary>
	public virtual dynamic CmdCanAddConditionalFormat() => default;
	public virtual dynamic CmdCanDelete() => default;
	public virtual dynamic CmdWillAddConditionalFormat() => default;
	public virtual dynamic CmdWillCollapseAll() => default;
	public virtual dynamic CmdWillDelete() => default;
	public virtual dynamic DoCmdAddConditionalFormat() => default;
	public virtual dynamic HasChildren() => default;
	public virtual dynamic IsDirty() => default;
	public virtual dynamic IsSelectable() => default;
	public virtual dynamic OnActivate() => default;
	public virtual dynamic OnRefresh() => default;
/// <summary>
/// RangeSelectionNode is nested in RangeExplorerNode, so outside code names it
/// RangeExplorerNode.RangeSelectionNode. It is not a TreeNode, and its object constructor ignores
/// its argument.
/// </summary>
public class RangeSelectionNode
{
	public RangeSelectionNode() { }
	public RangeSelectionNode(object p0) { }
	public virtual dynamic HasConditionalFormats() => default;
	public virtual dynamic RefreshConditionalFormats() => default;
}
}
/// <summary>
/// WorkbookView implements 廣, the type FactoryImpl.InitWorkbookView hands out through its out
/// parameter. The object constructor ignores its argument.
/// </summary>
public class WorkbookView : global::System.Windows.Forms.Control, global::廣
{
	public WorkbookView() { }
	public WorkbookView(object p0) { }
	public virtual dynamic HandleMouseWheel(object p0) => default;
	/// <summary>
	/// OwnerElementHost and OwnerWindow only store what is set. HandleMouseWheel reads neither and
	/// returns null.
	/// </summary>
	public virtual dynamic OwnerElementHost { get; set; }
	public virtual dynamic OwnerWindow { get; set; }
}
}
