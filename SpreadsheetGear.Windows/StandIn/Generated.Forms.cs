// Stand-in (generated from the compiler's errors over the spreadsheet fragments, then mended by hand): the engine is absent;
// these types and members only let the fragments compile and run: properties store what is set, methods return default.
#pragma warning disable
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("SpreadsheetGear.Windows.WPF")]
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("SpreadsheetGear.Windows.Forms")]
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("SpreadsheetGear.Windows.Forms.Integration")]
partial class CommandRunner { 
	/// <summary>
	/// Both Run overloads ignore their two arguments and return null typed as dynamic; since a
	/// dynamic result is bound at run time, reading any member of it throws a
	/// RuntimeBinderException, while a caller that discards it goes on as though the run had
	/// finished.
	/// </summary>
	public static dynamic Run(object p0, object p1) => default;
	/// <summary>
	/// T0 only has to be named at the call, as in Run&lt;SomeCommand&gt;(a, b); the body never uses
	/// it, so every type argument gives the same null.
	/// </summary>
	public static dynamic Run<T0>(object p0, object p1) => default;
	/// <summary>
	/// Wait&lt;T0&gt; returns null at once, without blocking or looking at its argument, so code
	/// after the call runs immediately.
	/// </summary>
	public static dynamic Wait<T0>(object p0) => default;
} 
partial class 㚏 { 
	/// <summary>
	/// The conversion ignores the 稁 it is given: assigning any 稁, null or not, to a 㚏 variable
	/// leaves that variable null.
	/// </summary>
	public static implicit operator global::㚏(global::稁 value) => default;
} 
partial class 㟳 { 
// The chart explorer's chart commands: this part's chart commands (SetChartCommand's) under the engine's names.
internal class ChartTitleLayoutCommand : global::SpreadsheetGear.Commands.Charts.SetChartCommand.ChartTitleLayoutCommand
{
	/// <summary>
	/// Each constructor in 㟳 passes its arguments, unchanged and in the same order, to the
	/// same-named nested class of SetChartCommand; the derived classes add no members, so they
	/// behave exactly as their bases.
	/// </summary>
	internal ChartTitleLayoutCommand(global::SpreadsheetGear.Charts.IChart chart, bool includeInLayout) : base(chart, includeInLayout) { }
}
internal class AddSeriesCommand : global::SpreadsheetGear.Commands.Charts.SetChartCommand.AddSeriesCommand
{
	internal AddSeriesCommand(global::SpreadsheetGear.Charts.IChart chart) : base(chart) { }
}
internal class AddTrendlineCommand : global::SpreadsheetGear.Commands.Charts.SetChartCommand.AddTrendlineCommand
{
	/// <summary>
	/// The chart comes first and the series second, the order the base constructor declares.
	/// </summary>
	internal AddTrendlineCommand(global::SpreadsheetGear.Charts.IChart chart, global::SpreadsheetGear.Charts.ISeries series) : base(chart, series) { }
}
internal class SeriesDeleteCommand : global::SpreadsheetGear.Commands.Charts.SetChartCommand.SeriesDeleteCommand
{
	internal SeriesDeleteCommand(global::SpreadsheetGear.Charts.IChart chart, global::SpreadsheetGear.Charts.ISeries series) : base(chart, series) { }
}
internal class TrendlineDeleteCommand : global::SpreadsheetGear.Commands.Charts.SetChartCommand.TrendlineDeleteCommand
{
	internal TrendlineDeleteCommand(global::SpreadsheetGear.Charts.IChart chart, global::SpreadsheetGear.Charts.ITrendline trendline) : base(chart, trendline) { }
}
} 
partial class 㢥 { 
/// <summary>
/// 㢲 has a parameterless constructor and a two-argument one that drops both values, so no instance
/// carries state.
/// </summary>
public class 㢲
{
	public 㢲() { }
	public 㢲(object p0, object p1) { }
	/// <summary>
	/// Converting a 㢲 to Command yields null, so a 㢲 handed to a method that takes a Command
	/// arrives as a null command.
	/// </summary>
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::㢥.㢲 value) => default;
}
} 
partial class ComponentOptions { 
	/// <summary>
	/// GetData returns null; Selection is an auto-property that gives null until it is set and the
	/// value last assigned afterwards.
	/// </summary>
	public dynamic GetData() => default;
	public dynamic Selection { get; set; }
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1, object p2, object p3, object p4, object p5) => default;
} 
partial class ComponentRegistry { 
	/// <summary>
	/// Neither this instance member nor the static one below touches the registry: each drops its
	/// single argument and returns null.
	/// </summary>
	public dynamic __nd4fe012e34da90638e4e5613(object p0) => default;
	public static dynamic __nbc987b8a2ef6c371173c3c4c(object p0) => default;
} 
partial class 哎 { 
/// <summary>
/// A class nested inside an interface, allowed since C# 8, is named through the interface; nesting
/// it adds nothing that an implementer of IFillModel must supply.
/// </summary>
public interface IFillModel
{
public class __nd4fe012e34da90638e4e5613
{
	public __nd4fe012e34da90638e4e5613() { }
	public __nd4fe012e34da90638e4e5613(object p0) { }
}
}
} 
partial class 唧 { 
/// <summary>
/// FontPanelOptions has only a parameterless constructor; each of its two nested classes also has a
/// one-argument constructor that discards its value.
/// </summary>
public class FontPanelOptions
{
	public FontPanelOptions() { }
public class FontOptions
{
	public FontOptions() { }
	public FontOptions(object p0) { }
}
public class __n21c46a61a5a1bff62d72788a
{
	public __n21c46a61a5a1bff62d72788a() { }
	public __n21c46a61a5a1bff62d72788a(object p0) { }
}
}
/// <summary>
/// All four virtual members take one argument and return null; any other behaviour comes only from
/// a subclass that overrides them.
/// </summary>
public class __nd4fe012e34da90638e4e5613
{
	public __nd4fe012e34da90638e4e5613() { }
	public virtual dynamic __n21c46a61a5a1bff62d72788a(object p0) => default;
	public virtual dynamic __n3acd49dc108b274cd968b1cf(object p0) => default;
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c(object p0) => default;
	public virtual dynamic __nd3d5aef8d9089b9a45e08a37(object p0) => default;
}
} 
partial class 嗙 { 
public interface IFillSource
{
public class InteriorOptions
{
	public InteriorOptions() { }
	public InteriorOptions(object p0) { }
}
}
} 
partial class MouseTracker { 
	public dynamic __na51d692a2a39900fb89d01f7() => default;
	public dynamic __nb1fc52e581a17bb45e0b942f() => default;
	public dynamic __nc2d5df78c1455fd4954029ed() => default;
} 
partial class SelectionController { 
	/// <summary>
	/// The three internal factories are virtual and return null, so a caller gets a context, a
	/// secondary context or a styled handler only from a derived controller that overrides them;
	/// CreateStyled never reads its style argument.
	/// </summary>
	internal virtual global::㚏 CreateContext() => default;
	internal virtual global::忮 CreateSecondaryContext() => default;
	internal virtual global::攥 CreateStyled(global::SpreadsheetGear.Commands.䨇 style) => default;
	public dynamic __n31bf2dd0fe11c38dfb1669b9() => default;
	public dynamic __nb41abe4c845720c436dd2e2b() => default;
	public dynamic __nddb00664ff8c7c4d4cb34d6e() => default;
} 
partial class PaneViewBase { 
	public static implicit operator global::PaneViewBase(global::SpreadsheetGear.Advanced.Ink.穚 value) => default;
} 
namespace SpreadsheetGear
{
partial class WorkbookCommands { 
/// <summary>
/// HasException is a virtual auto-property: null before it is set, then the value last stored, with
/// no link to whether any workbook was opened.
/// </summary>
public class OpenWorkbook
{
	public OpenWorkbook() { }
	public virtual dynamic HasException { get; set; }
}
} 
partial class WorkbookViewBase { 
	/// <summary>
	/// The clipboard, print and job methods all return null and change nothing on the view; Print,
	/// PrintPreview and RunJob discard their arguments.
	/// </summary>
	public dynamic Copy() => default;
	public dynamic Cut() => default;
	public dynamic GetActiveWindowInfo() => default;
	public dynamic GetControlType() => default;
	public dynamic GetReportController() => default;
	public dynamic GetSelection() => default;
	public dynamic GetWorkbookSet() => default;
	public dynamic Paste() => default;
	public dynamic Print(object p0, object p1) => default;
	public dynamic PrintPreview(object p0) => default;
	public dynamic RunJob(object p0, object p1) => default;
} 
/// <summary>
/// Every member has a body, so a class implementing IPlatformServices compiles without defining any
/// of them; calls made through an IPlatformServices reference reach these bodies, but default
/// interface members are not visible through a reference of the implementing class's own type.
/// </summary>
public interface IPlatformServices
{
	/// <summary>
	/// Without overrides, IsClipboardLocked, IsLocal and IsRemote all give false, so a service
	/// reports being neither local nor remote.
	/// </summary>
	bool IsClipboardLocked() => default;
	bool IsLocal() => default;
	bool IsRemote() => default;
	/// <summary>
	/// The GetClipboardDataAsync overload is chosen at compile time: a string argument picks the
	/// Task&lt;object&gt; overload below, any other argument picks this one; both return null.
	/// </summary>
	dynamic GetClipboardDataAsync(object p0) => default;
	global::SpreadsheetGear.Commands.Command CreatePrintCommand(global::SpreadsheetGear.ISheet sheet, global::SpreadsheetGear.Printing.PrintWhat printWhat, bool showDialog, bool isPreview) => default;
	global::SpreadsheetGear.Commands.Command CreatePrintCommand(global::System.Collections.Generic.ICollection<global::SpreadsheetGear.IPrintable> printables, bool showDialog, bool isPreview) => default;
	global::System.Threading.Tasks.Task<object> GetClipboardDataAsync(string format) => default;
	global::System.Threading.Tasks.Task<string> GetClipboardTextAsync() => default;
	object GetClipboardData(string format) => default;
	/// <summary>
	/// LockClipboard, SetClipboardData and UnlockClipboard do nothing, so after LockClipboard the
	/// default IsClipboardLocked still answers false.
	/// </summary>
	void LockClipboard() { }
	void SetClipboardData(object data, string text, string source) { }
	void UnlockClipboard() { }
}
}
namespace SpreadsheetGear.Advanced.Ink
{
/// <summary>
/// All seven virtual methods return null, and neither constructor keeps its argument, so
/// Initialize, Populate and ExecuteAsync have no model to work on.
/// </summary>
internal class AutoFilterMenuModel
{
	public AutoFilterMenuModel() { }
	public AutoFilterMenuModel(object p0) { }
	public virtual dynamic ExecuteAsync(object p0, object p1) => default;
	public virtual dynamic HasDivider() => default;
	public virtual dynamic Initialize(object p0) => default;
	public virtual dynamic IsFiltered() => default;
	public virtual dynamic OnMenuClosed() => default;
	public virtual dynamic Populate() => default;
	public virtual dynamic Prepare() => default;
public interface IHost
{
	/// <summary>
	/// The Create members of IHost return null by default, and AddMenuItems and AddTreeNodes
	/// discard the arrays they are given.
	/// </summary>
	global::IMenuItem CreateMenuItem(global::SpreadsheetGear.Windows.Controls.MenuItemKind kind, global::SpreadsheetGear.MenuItemStyle style, string name, string text) => default;
	global::IMenuItem CreateSeparator() => default;
	global::ITreeNode CreateNode(object value, string text, bool isChecked) => default;
	global::SpreadsheetGear.UiAction CreateAction(string name) => default;
	global::SpreadsheetGear.UiAction CreateAction(string name, global::SpreadsheetGear.UiActionOptions options) => default;
	void AddMenuItems(global::IMenuItem[] items) { }
	void AddTreeNodes(global::ITreeNode[] nodes) { }
	/// <summary>
	/// BuildSubMenu and BuildSubPanel must assign their out values and set both to defaults: called
	/// with itemCount 12, the caller still gets limit 0 and a null picker.
	/// </summary>
	void BuildSubMenu(global::IMenuItem item, int itemCount, out int limit, out global::SpreadsheetGear.IColorPicker picker) { limit = default; picker = default; }
	void BuildSubPanel(global::IMenuItem item, int itemCount, out int limit, out global::SpreadsheetGear.IIconPicker picker) { limit = default; picker = default; }
}
}
}
namespace SpreadsheetGear.Commands
{
partial class ChartCommands { 
/// <summary>
/// SetSeriesData keeps neither constructor argument; its five virtual properties hold only what is
/// assigned later, and converting it to Command yields null.
/// </summary>
public class SetSeriesData
{
	public SetSeriesData() { }
	public SetSeriesData(object p0, object p1) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Commands.ChartCommands.SetSeriesData value) => default;
	public virtual dynamic DisplayException { get; set; }
	public virtual dynamic NewBubbleSizes { get; set; }
	public virtual dynamic NewName { get; set; }
	public virtual dynamic NewValues { get; set; }
	public virtual dynamic NewXValues { get; set; }
}
} 
partial class Command { 
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.AddHyperlinkCommand value) => default;
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.SetHyperlinkCommand value) => default;
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Advanced.Cells.SetTop10Command value) => default;
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Advanced.Cells.SetUniqueValuesCommand value) => default;
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::CreateConditionCommand value) => default;
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Charts.Renderers.CriterionCommand value) => default;
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Charts.TrendlineCommand value) => default;
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.ClearValidationCommand value) => default;
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.RangeValidationCommand value) => default;
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.ConditionCommand value) => default;
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.AddConditionCommand value) => default;
} 
}
namespace SpreadsheetGear.Drawing
{
public class GoalSeekCommand
{
	public GoalSeekCommand() { }
	public GoalSeekCommand(object p0, object p1, object p2) { }
	/// <summary>
	/// Both operators return false, so for any Command c and GoalSeekCommand g, c == g and c != g
	/// are both false; C# requires the two operators to be declared as a pair.
	/// </summary>
	public static bool operator !=(global::SpreadsheetGear.Commands.Command a, global::SpreadsheetGear.Drawing.GoalSeekCommand b) => default;
	public static bool operator ==(global::SpreadsheetGear.Commands.Command a, global::SpreadsheetGear.Drawing.GoalSeekCommand b) => default;
	public virtual dynamic GetActiveCell() => default;
	public virtual dynamic GetWorkbookSelection() => default;
	public virtual dynamic SelectChangingCell() => default;
public interface IGoalSeekHost
{
}
}
}
namespace SpreadsheetGear.Shapes
{
}
namespace SpreadsheetGear.Windows.Controls
{
partial class DisplayScale { 
	/// <summary>
	/// Every DisplayScale member returns null: GetDpi gives null rather than a number, Scale(96)
	/// gives null, and FromControl ignores the control.
	/// </summary>
	public dynamic CreatePaintState(object p0, object p1) => default;
	public dynamic GetDefaultHeight() => default;
	public dynamic GetDefaultWidth() => default;
	public dynamic GetDpi() => default;
	public dynamic Scale(object p0) => default;
	public static dynamic FromControl(object p0) => default;
} 
}
namespace SpreadsheetGear.Windows.Forms
{
/// <summary>
/// Both factory members have default bodies that return null, so an implementer that overrides
/// neither yields no shape editor and no cell editor.
/// </summary>
internal interface IEditorFactory
{
	global::SpreadsheetGear.Windows.Forms.ShapeEditorBase CreateShapeEditor() => default;
	global::SpreadsheetGearImpl.Shared.Editing.CellEditorBase CreateCellEditor() => default;
}
}
namespace SpreadsheetGear.Windows.Shapes
{
partial class ShapeMouseHandler { 
	public dynamic __nd3d5aef8d9089b9a45e08a37() => default;
} 
}
namespace SpreadsheetGearImpl.Shared.Editing
{
partial class CellEditorBase { 
/// <summary>
/// All six getters of CellEditContext return null, so GetZoom gives null rather than a zoom factor,
/// and GetFontInfo hands ReleaseFontInfo nothing to release.
/// </summary>
public class CellEditContext
{
	public CellEditContext() { }
	public virtual dynamic GetBackColor() => default;
	public virtual dynamic GetEditText() => default;
	public virtual dynamic GetFontInfo() => default;
	public virtual dynamic GetForeColor() => default;
	public virtual dynamic GetZoom() => default;
	public virtual dynamic ReleaseFontInfo() => default;
}
} 
}
