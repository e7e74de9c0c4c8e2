// Stand-in (generated from the compiler's errors over the spreadsheet fragments, then mended by hand): the engine is absent;
// these types and members only let the fragments compile and run: properties store what is set, methods return default.
#pragma warning disable
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("SpreadsheetGear.Windows.WPF")]
internal partial class 㚏
{
	/// <summary>
	/// 㚏 can be built with no arguments or, at the end of the class, with two arguments that it
	/// drops; either way no member is set.
	/// </summary>
	public 㚏() { }
	/// <summary>
	/// The three internal virtual factories return null unless a derived class overrides them; 犴
	/// does not read its 䂤 argument.
	/// </summary>
	internal virtual global::忮 牛() => default;
	internal virtual global::攥 犴(global::SpreadsheetGear.Windows.Controls.䂤 A_0) => default;
	internal virtual global::SelectionController 猍() => default;
	/// <summary>
	/// The parameterless dynamic members return null on every call.
	/// </summary>
	public virtual dynamic __n21c46a61a5a1bff62d72788a() => default;
	public virtual dynamic __na51d692a2a39900fb89d01f7() => default;
	public virtual dynamic __nc2d5df78c1455fd4954029ed() => default;
	/// <summary>
	/// aad is overloaded only by argument count, one, three, four or six of any type; a statically
	/// typed call with two or five arguments matches none and does not compile, and every overload
	/// returns null.
	/// </summary>
	public virtual dynamic aad(object p0) => default;
	public virtual dynamic aad(object p0, object p1, object p2) => default;
	public virtual dynamic aad(object p0, object p1, object p2, object p3) => default;
	public virtual dynamic aad(object p0, object p1, object p2, object p3, object p4, object p5) => default;
	/// <summary>
	/// zv and zw return null.
	/// </summary>
	public virtual dynamic zv() => default;
	public virtual dynamic zw() => default;
	public 㚏(object p0, object p1) { }
}
/// <summary>
/// These extension methods let a plain List&lt;SheetView&gt; answer view-collection calls; each
/// ignores the list and its arguments and returns null, so HasViews on a list of three views is
/// null, not true. Extension methods are not found on a receiver typed dynamic, so they apply only
/// where the list is statically typed.
/// </summary>
internal static class WindowsStandInExtensions
{
	/// <summary>
	/// ActivateAsync, AttachAsync, CreateViewAsync and DetachAsync return a dynamic null, not a
	/// Task; awaiting it binds GetAwaiter on null at run time and throws.
	/// </summary>
	public static dynamic ActivateAsync(this global::System.Collections.Generic.List<global::SpreadsheetGear.SheetView> self, object p0, object p1) => default;
	public static dynamic AttachAsync(this global::System.Collections.Generic.List<global::SpreadsheetGear.SheetView> self, object p0, object p1) => default;
	public static dynamic CreateViewAsync(this global::System.Collections.Generic.List<global::SpreadsheetGear.SheetView> self, object p0, object p1) => default;
	public static dynamic DetachAsync(this global::System.Collections.Generic.List<global::SpreadsheetGear.SheetView> self, object p0, object p1) => default;
	/// <summary>
	/// GetActive and GetAll never look at the list, so neither returns one of its elements.
	/// </summary>
	public static dynamic GetActive(this global::System.Collections.Generic.List<global::SpreadsheetGear.SheetView> self) => default;
	public static dynamic GetAll(this global::System.Collections.Generic.List<global::SpreadsheetGear.SheetView> self) => default;
	public static dynamic GetFocusedControl(this global::System.Collections.Generic.List<global::SpreadsheetGear.SheetView> self) => default;
	public static dynamic HasViews(this global::System.Collections.Generic.List<global::SpreadsheetGear.SheetView> self) => default;
	public static dynamic OnStateChangeAsync(this global::System.Collections.Generic.List<global::SpreadsheetGear.SheetView> self, object p0, object p1, object p2) => default;
	/// <summary>
	/// Reset and SetActive change nothing: the list keeps its items and their order.
	/// </summary>
	public static dynamic Reset(this global::System.Collections.Generic.List<global::SpreadsheetGear.SheetView> self) => default;
	public static dynamic SetActive(this global::System.Collections.Generic.List<global::SpreadsheetGear.SheetView> self, object p0) => default;
	/// <summary>
	/// Extending object makes these three callable on any expression; a type with its own instance
	/// method of the same name and a fitting parameter list takes precedence, since instance
	/// members are preferred over extension methods.
	/// </summary>
	public static dynamic ProcessCommandKeyAsync(this object self, object p0, object p1) => default;
	public static dynamic ProcessFunctionKeyAsync(this object self, object p0, object p1) => default;
	public static dynamic ProcessPageKeyAsync(this object self, object p0, object p1) => default;
}
partial class CellSelectionHandler { 
	/// <summary>
	/// AllowsHover is virtual and gives false unless it is overridden.
	/// </summary>
	internal virtual bool AllowsHover() => default;
	/// <summary>
	/// Each accessor of the handler returns null; none reads the selection, grid or view.
	/// </summary>
	public dynamic Access() => default;
	public dynamic ActiveSelection() => default;
	public dynamic AllowsEditing() => default;
	public dynamic AllowsSelection() => default;
	public dynamic Book() => default;
	/// <summary>
	/// DragDistanceX and DragDistanceY give null, not a pixel count.
	/// </summary>
	public dynamic DragDistanceX() => default;
	public dynamic DragDistanceY() => default;
	public dynamic Editor() => default;
	public dynamic Grid() => default;
	public dynamic GridControl() => default;
	public dynamic Input() => default;
	public dynamic Layout() => default;
	public dynamic Pane() => default;
	public dynamic Selection() => default;
	public dynamic Services() => default;
	/// <summary>
	/// SetCursor and Translate discard their arguments.
	/// </summary>
	public dynamic SetCursor(object p0) => default;
	public dynamic SheetBounds() => default;
	public dynamic TipHost() => default;
	public dynamic Translate(object p0) => default;
	public dynamic View() => default;
	public dynamic Worksheet() => default;
} 
partial class CellSelectionHandler { partial class HeaderSelectionHandler { 
	/// <summary>
	/// A nested class does not inherit from the class that contains it, so these five members are
	/// separate from the outer handler's members of the same names; each returns null.
	/// </summary>
	public dynamic ActiveSelection() => default;
	public dynamic Grid() => default;
	public dynamic Header() => default;
	public dynamic Selection() => default;
	public dynamic SheetBounds() => default;
} } 
partial class CommandRunner { 
	/// <summary>
	/// Both are dynamic auto-properties: null until set, then the value last stored.
	/// </summary>
	public dynamic __n6e5d7e7008e69f84254b6691 { get; set; }
	public dynamic dyo { get; set; }
} 
partial class FormulaEntry { 
	public dynamic 㞧() => default;
	public dynamic 萣() => default;
} 
partial class IntegrationFactory { 
	/// <summary>
	/// Besides returning null, 늬 must assign both out parameters: p3 gets the default of 廣 and p4
	/// null, whatever p0 to p2 hold.
	/// </summary>
	public dynamic 늬(object p0, object p1, object p2, out global::廣 p3, out object p4) { p3 = default; p4 = default; return default; }
} 
partial class MouseDragHandler { 
	public dynamic __n6e5d7e7008e69f84254b6691 { get; set; }
	public dynamic dzq { get; set; }
} 
partial class ShapeKeyboardMode { 
	/// <summary>
	/// dor is overloaded for zero, one and three arguments, and the first method takes two; all of
	/// them return null.
	/// </summary>
	public dynamic __n31bf2dd0fe11c38dfb1669b9(object p0, object p1) => default;
	public dynamic dor() => default;
	public dynamic dor(object p0) => default;
	public dynamic dor(object p0, object p1, object p2) => default;
	public dynamic dou() => default;
	public dynamic dox() => default;
} 
partial class ShapeResizeTracker { 
	/// <summary>
	/// IsDraggable is a virtual auto-property that stays false until set; an override replaces its
	/// storage entirely.
	/// </summary>
	internal virtual bool IsDraggable { get; set; }
} 
partial class SheetCommand { 
	/// <summary>
	/// DoWorkAsync returns a null Task&lt;bool&gt;, not a completed one, and reads neither uiJob
	/// nor redo.
	/// </summary>
	internal virtual global::System.Threading.Tasks.Task<bool> DoWorkAsync(global::SpreadsheetGear.UIJob uiJob, bool redo) => default;
} 
partial class WorkbookSetUI { 
	/// <summary>
	/// The query methods return null, so HasPendingWork, IsDisposing and IsInContext give null
	/// rather than false; TaskObserver stores whatever is set.
	/// </summary>
	public dynamic GetMessages() => default;
	public dynamic GetPrimaryControl() => default;
	public dynamic GotoAsync(object p0, object p1, object p2, object p3) => default;
	public dynamic HasPendingWork() => default;
	public dynamic IsDisposing() => default;
	public dynamic IsInContext() => default;
	public dynamic TaskObserver { get; set; }
	/// <summary>
	/// Converting a WorkbookSetUI to _UIManager yields null whatever the source.
	/// </summary>
	public static implicit operator global::SpreadsheetGear._UIManager(global::WorkbookSetUI value) => default;
} 
partial class WorksheetPane { partial class PaneList { 
	/// <summary>
	/// The params indexer accepts any number of indices of any type: panes[0] and panes["A", 2]
	/// both read null, and assignments through it are discarded.
	/// </summary>
	public dynamic this[params object[] index] { get => default; set { } }
} } 
partial class LinkedObjectHolder { 
	public dynamic cos { get; set; }
} 
partial class ComponentRegistry { 
	public dynamic __n6e5d7e7008e69f84254b6691 { get; set; }
} 
partial class CellEditor { 
	public dynamic __n6e5d7e7008e69f84254b6691 { get; set; }
	public dynamic cpj { get; set; }
	/// <summary>
	/// 矫 returns a null ICellEditorTextBox unless a subclass overrides it.
	/// </summary>
	internal virtual global::SpreadsheetGear.ICellEditorTextBox 矫() => default;
} 
partial class CellEditor { partial class gp { 
	public dynamic __n6e5d7e7008e69f84254b6691 { get; set; }
	/// <summary>
	/// The two 㘶 overloads differ only in the element type of the out array; the type of the
	/// caller's variable picks one, and both set that array to null and return null.
	/// </summary>
	public dynamic 㘶(out dynamic[] p0) { p0 = default; return default; }
	public dynamic 㘶(out global::SpreadsheetGear.硑.__nd3d5aef8d9089b9a45e08a37[] p0) { p0 = default; return default; }
} } 
partial class 哎 { partial class FillChanges { 
	/// <summary>
	/// The four FillChanges properties are independent stores, each null until assigned.
	/// </summary>
	public dynamic dex { get; set; }
	public dynamic dfb { get; set; }
	public dynamic dfc { get; set; }
	public dynamic dfd { get; set; }
} } 
partial class MouseTracker { 
	public dynamic __n6e5d7e7008e69f84254b6691 { get; set; }
	public dynamic esn { get; set; }
} 
partial class SelectionController { 
	/// <summary>
	/// These three are auto-properties in this class; on the 墡 interface the same names discard
	/// what is set.
	/// </summary>
	public dynamic __n6e5d7e7008e69f84254b6691 { get; set; }
	public dynamic fmi { get; set; }
	public dynamic fmk { get; set; }
	public dynamic fmr { get; set; }
	/// <summary>
	/// fne takes five arguments, fnq one, fns none or one; all of them return null.
	/// </summary>
	public dynamic fne(object p0, object p1, object p2, object p3, object p4) => default;
	public dynamic fnf() => default;
	public dynamic fng() => default;
	public dynamic fni() => default;
	public dynamic fnq(object p0) => default;
	public dynamic fns() => default;
	public dynamic fns(object p0) => default;
	public dynamic ㅥ() => default;
	public dynamic ꅊ() => default;
	/// <summary>
	/// A 뷌 converted implicitly to SelectionController becomes null.
	/// </summary>
	public static implicit operator global::SelectionController(global::SpreadsheetGear.Windows.Controls.뷌 value) => default;
} 
partial class PaneViewBase { 
	/// <summary>
	/// Both methods ignore their arguments, and the conversions from 牛 and 漺 produce null.
	/// </summary>
	public dynamic __n0f2e93d0abc8becb5d4f6357(object p0) => default;
	public dynamic __na6bc8b73adba120563242f72(object p0, object p1) => default;
	public static implicit operator global::PaneViewBase(global::牛 value) => default;
	public static implicit operator global::PaneViewBase(global::漺 value) => default;
} 
/// <summary>
/// The class derives from 딨 and adds two virtual methods that return null.
/// </summary>
public class __n5025587e3e1976e895d409cb : global::딨
{
	public __n5025587e3e1976e895d409cb() { }
	public virtual dynamic __n9139585261fde91a8abefa0e() => default;
	public virtual dynamic ㆾ() => default;
}
public partial class 㟳
{
	/// <summary>
	/// This part of 㟳 is public; a part with no modifier elsewhere is accepted because C# lets
	/// parts omit the accessibility that another part states.
	/// </summary>
	public 㟳() { }
public class be
{
	public be() { }
	public be(object p0, object p1) { }
	/// <summary>
	/// be and bf are built alike: two constructors that keep nothing, a conversion to Command that
	/// yields null, and one virtual method returning null.
	/// </summary>
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::㟳.be value) => default;
	public virtual dynamic atw() => default;
}
public class bf
{
	public bf() { }
	public bf(object p0, object p1) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::㟳.bf value) => default;
	public virtual dynamic atz() => default;
}
}
public partial class 㢥
{
	/// <summary>
	/// Each class nested in 㢥 has constructors that store nothing, an implicit conversion that
	/// makes it usable as a Command but yields null, and a virtual member returning null.
	/// </summary>
	public 㢥() { }
public class ck
{
	public ck() { }
	public ck(object p0, object p1) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::㢥.ck value) => default;
	public virtual dynamic bae() => default;
}
public class dd
{
	public dd() { }
	public dd(object p0, object p1) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::㢥.dd value) => default;
	public virtual dynamic bgf() => default;
}
public class df
{
	public df() { }
	public df(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::㢥.df value) => default;
	public virtual dynamic bgk() => default;
}
public class 㐭
{
	public 㐭() { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::㢥.㐭 value) => default;
	public virtual dynamic bgp() => default;
	/// <summary>
	/// This one-argument constructor comes after the other members; its position has no effect.
	/// </summary>
	public 㐭(object p0) { }
}
public class 㡙
{
	public 㡙() { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::㢥.㡙 value) => default;
	/// <summary>
	/// ReselectOnUndoRedo is an auto-property that the four-argument constructor below does not
	/// set, so it reads null until assigned.
	/// </summary>
	public virtual dynamic ReselectOnUndoRedo { get; set; }
	public 㡙(object p0, object p1, object p2, object p3) { }
}
}
/// <summary>
/// Unlike 㟳 and 㢥, 㥗 is not partial and is declared once; dm has nothing beyond its constructors
/// and its conversion.
/// </summary>
public class 㥗
{
	public 㥗() { }
public class dm
{
	public dm() { }
	public dm(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::㥗.dm value) => default;
}
public class dv
{
	public dv() { }
	public dv(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::㥗.dv value) => default;
	public virtual dynamic bkh() => default;
}
public class dw
{
	public dw() { }
	public dw(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::㥗.dw value) => default;
	public virtual dynamic bkj() => default;
}
}
/// <summary>
/// 㪻 holds only fw, which converts to a null Command.
/// </summary>
public class 㪻
{
	public 㪻() { }
public class fw
{
	public fw() { }
	public fw(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::㪻.fw value) => default;
	public virtual dynamic btw() => default;
}
}
/// <summary>
/// Every member of 墡 has a body, so ControlsFactory, which lists 墡 as a base, compiles without
/// implementing any of them; these bodies are reached only through a 墡-typed reference.
/// </summary>
public interface 墡
{
	bool __nf948e5fa7573f70eb0bf311f(global::㰟 area) => default;
	/// <summary>
	/// These are not auto-properties: an interface holds no instance state, so each setter drops
	/// its value and each getter returns null; setting fmi to 5 and reading it back gives null.
	/// </summary>
	dynamic __n6e5d7e7008e69f84254b6691 { get => default; set { } }
	dynamic __nd7c2d6609dfc1f24263e80b6 { get => default; set { } }
	dynamic __ne2c4a7e98e584d0e1f7442a7 { get => default; set { } }
	dynamic fmi { get => default; set { } }
	dynamic fmk { get => default; set { } }
	dynamic fmr { get => default; set { } }
	dynamic ꅊ() => default;
	global::SpreadsheetGear.Shapes.IShapeRange __nf948e5fa7573f70eb0bf311f() => default;
	/// <summary>
	/// The Task-returning members give null tasks and do no work for the session.
	/// </summary>
	global::System.Threading.Tasks.Task __n31bf2dd0fe11c38dfb1669b9(global::ᡐ session) => default;
	global::System.Threading.Tasks.Task __n3dbd8a0ced0f8fcadc81d608(global::ᡐ session) => default;
	global::System.Threading.Tasks.Task __nc7445d8d9791d5c6b618d16d(global::ᡐ session) => default;
	/// <summary>
	/// global:: names the top-level type here, not the property of the same name declared above on
	/// 墡.
	/// </summary>
	global::System.Threading.Tasks.Task __nc7445d8d9791d5c6b618d16d(global::ᡐ session, global::__nd7c2d6609dfc1f24263e80b6 refresh) => default;
	/// <summary>
	/// The members of this name are told apart by their parameters alone, since C# does not
	/// overload on return type; the five-argument one returns a null Task, not a tuple holding
	/// false.
	/// </summary>
	global::System.Threading.Tasks.Task<bool> __nc7445d8d9791d5c6b618d16d(global::ᡐ session, global::鳒 chart) => default;
	global::System.Threading.Tasks.Task<bool> __nf948e5fa7573f70eb0bf311f(global::ᡐ session) => default;
	global::System.Threading.Tasks.Task<global::System.Tuple<bool, global::攥>> __nc7445d8d9791d5c6b618d16d(global::ᡐ session, global::鳒 chart, global::㰟 area, global::攥 handler, bool formatting) => default;
	/// <summary>
	/// Passing an area returns null, not the area itself.
	/// </summary>
	global::㰟 __nc7445d8d9791d5c6b618d16d(global::㰟 area) => default;
	global::詥 __nc7445d8d9791d5c6b618d16d() => default;
	/// <summary>
	/// The index is not checked: -1 and 1000 both give null.
	/// </summary>
	global::鳒 __nc7445d8d9791d5c6b618d16d(global::ᡐ session, int index) => default;
	void __n31bf2dd0fe11c38dfb1669b9() { }
	void __nc7445d8d9791d5c6b618d16d(global::SpreadsheetGear.Shapes.IShapeRange range) { }
}
namespace Editing
{
partial class EditSession { 
	/// <summary>
	/// The EditSession flags are separate dynamic auto-properties, so setting committing does not
	/// clear starting or editMode.
	/// </summary>
	public dynamic cancelling { get; set; }
	public dynamic committing { get; set; }
	public dynamic editMode { get; set; }
	public dynamic editingEnabled { get; set; }
	public dynamic editor { get; set; }
	public dynamic externalEdit { get; set; }
	public dynamic host { get; set; }
	public dynamic starting { get; set; }
} 
}
namespace RENNOTIA.Drawing.Xaml
{
/// <summary>
/// 蔮 returns false and 蓕 null; being internal virtual, they can be overridden only where the
/// internals are visible.
/// </summary>
public class 蟶
{
	public 蟶() { }
	internal virtual bool 蔮(global::詥 A_0, bool A_1, int A_2, global::我 A_3) => default;
	internal virtual global::詥 蓕() => default;
}
/// <summary>
/// 짷 adds only a constructor to 詥.
/// </summary>
public class 짷 : global::詥
{
	public 짷() { }
}
}
namespace SpreadsheetGear
{
partial class BoundsEater { 
	/// <summary>
	/// _view is a public auto-property despite its field-style name, as is _props below.
	/// </summary>
	public dynamic _view { get; set; }
} 
partial class EditSelection_Range { 
	public dynamic _props { get; set; }
} 
partial class SelectionGripperLayout { 
	public dynamic __n6e5d7e7008e69f84254b6691 { get; set; }
	public dynamic fvu { get; set; }
} 
partial class ViewUpdateScope { 
	/// <summary>
	/// The method returns null, and the two properties store what is set.
	/// </summary>
	public dynamic __n31bf2dd0fe11c38dfb1669b9() => default;
	public dynamic __nbc987b8a2ef6c371173c3c4c { get; set; }
	public dynamic __nd3d5aef8d9089b9a45e08a37 { get; set; }
} 
/// <summary>
/// Freeze and IsEqualTo return null; IsEqualTo(b) gives null even when b is this brush.
/// </summary>
public class Brush
{
	public Brush() { }
	public virtual dynamic Freeze() => default;
	public virtual dynamic IsEqualTo(object p0) => default;
/// <summary>
/// This nested List is unrelated to System.Collections.Generic.List&lt;T&gt;, which has a type
/// parameter; GetBrush ignores its argument, and First is null until set.
/// </summary>
public class List
{
	public List() { }
	public virtual dynamic First { get; set; }
	public virtual dynamic GetBrush(object p0) => default;
}
}
public class CellCommands
{
	public CellCommands() { }
/// <summary>
/// Both number-format commands convert to a null Command; NumberFormatInfo keeps what is assigned,
/// and nothing here reads it.
/// </summary>
public class FormatConditionNumber
{
	public FormatConditionNumber() { }
	public FormatConditionNumber(object p0, object p1) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.CellCommands.FormatConditionNumber value) => default;
	public virtual dynamic NumberFormatInfo { get; set; }
}
public class FormatNumber
{
	public FormatNumber() { }
	public FormatNumber(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.CellCommands.FormatNumber value) => default;
	public virtual dynamic NumberFormatInfo { get; set; }
}
}
/// <summary>
/// FillDown and FillRight convert to Command, but FormatCells, ReapplyAutoFilter and
/// ToggleAutoFilter have no such conversion, so passing one of those where a Command is required
/// does not compile.
/// </summary>
public class EditCommands
{
	public EditCommands() { }
public class FillDown
{
	public FillDown() { }
	public FillDown(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.EditCommands.FillDown value) => default;
}
public class FillRight
{
	public FillRight() { }
	public FillRight(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.EditCommands.FillRight value) => default;
}
public class FormatCells
{
	public FormatCells() { }
	public FormatCells(object p0) { }
	public virtual dynamic Font { get; set; }
}
public class ReapplyAutoFilter
{
	public ReapplyAutoFilter() { }
	public ReapplyAutoFilter(object p0, object p1) { }
}
public class ToggleAutoFilter
{
	public ToggleAutoFilter() { }
	public ToggleAutoFilter(object p0, object p1) { }
}
}
/// <summary>
/// HasBlankWorkbook, IsFileMissing and IsOpened return null, and the two constructor arguments are
/// not stored.
/// </summary>
public class FileCommands
{
	public FileCommands() { }
public class Open
{
	public Open() { }
	public Open(object p0, object p1) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.FileCommands.Open value) => default;
	public virtual dynamic HasBlankWorkbook() => default;
	public virtual dynamic IsFileMissing() => default;
	public virtual dynamic IsOpened() => default;
}
}
/// <summary>
/// Each insert command takes four to seven constructor arguments and keeps none of them; Shape
/// stays null until it is set, so it is never derived from those arguments.
/// </summary>
public class InsertShapeCommands
{
	public InsertShapeCommands() { }
public class AddAutoShape
{
	public AddAutoShape() { }
	public AddAutoShape(object p0, object p1, object p2, object p3, object p4, object p5) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.InsertShapeCommands.AddAutoShape value) => default;
	public virtual dynamic Shape { get; set; }
}
public class AddChart
{
	public AddChart() { }
	public AddChart(object p0, object p1, object p2, object p3, object p4, object p5, object p6) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.InsertShapeCommands.AddChart value) => default;
	public virtual dynamic Shape { get; set; }
}
public class AddFormControl
{
	public AddFormControl() { }
	public AddFormControl(object p0, object p1, object p2, object p3, object p4, object p5) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.InsertShapeCommands.AddFormControl value) => default;
	public virtual dynamic Shape { get; set; }
}
public class AddLine
{
	public AddLine() { }
	public AddLine(object p0, object p1, object p2, object p3, object p4) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.InsertShapeCommands.AddLine value) => default;
	public virtual dynamic Shape { get; set; }
}
public class AddPicture
{
	public AddPicture() { }
	public AddPicture(object p0, object p1, object p2, object p3) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.InsertShapeCommands.AddPicture value) => default;
	public virtual dynamic Shape { get; set; }
}
public class AddTextBox
{
	public AddTextBox() { }
	public AddTextBox(object p0, object p1, object p2, object p3, object p4) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.InsertShapeCommands.AddTextBox value) => default;
	public virtual dynamic Shape { get; set; }
}
}
/// <summary>
/// AssignMacro keeps neither argument and converts to a null Command.
/// </summary>
public class MacroCommands
{
	public MacroCommands() { }
public class AssignMacro
{
	public AssignMacro() { }
	public AssignMacro(object p0, object p1) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.MacroCommands.AssignMacro value) => default;
}
}
/// <summary>
/// The three format commands of RangeCommands expose CommandProperties, an auto-property that reads
/// back what was stored.
/// </summary>
public class RangeCommands
{
	public RangeCommands() { }
public class AddComment
{
	public AddComment() { }
	public AddComment(object p0, object p1) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.RangeCommands.AddComment value) => default;
}
public class DeleteComments
{
	public DeleteComments() { }
	public DeleteComments(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.RangeCommands.DeleteComments value) => default;
}
public class FormatAlignmentCommand
{
	public FormatAlignmentCommand() { }
	public FormatAlignmentCommand(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.RangeCommands.FormatAlignmentCommand value) => default;
	public virtual dynamic CommandProperties { get; set; }
}
public class FormatBordersCommand
{
	public FormatBordersCommand() { }
	public FormatBordersCommand(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.RangeCommands.FormatBordersCommand value) => default;
	public virtual dynamic CommandProperties { get; set; }
}
public class FormatFormatConditionBordersCommand
{
	public FormatFormatConditionBordersCommand() { }
	public FormatFormatConditionBordersCommand(object p0, object p1) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.RangeCommands.FormatFormatConditionBordersCommand value) => default;
	public virtual dynamic CommandProperties { get; set; }
}
}
/// <summary>
/// IsValid returns null, not false, and the constructor keeps neither argument.
/// </summary>
public class RangeState
{
	public RangeState() { }
	public RangeState(object p0, object p1) { }
	public virtual dynamic IsValid() => default;
public class Flags
{
	public Flags() { }
	/// <summary>
	/// Converting a CommandRangeUndoFlags to RangeState.Flags yields null.
	/// </summary>
	public static implicit operator global::SpreadsheetGear.RangeState.Flags(global::SpreadsheetGear.Commands.CommandRangeUndoFlags value) => default;
}
}
/// <summary>
/// The sheet delete and insert commands both convert to a null Command.
/// </summary>
public class SheetDeleteCommand
{
	public SheetDeleteCommand() { }
	public SheetDeleteCommand(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.SheetDeleteCommand value) => default;
}
public class SheetInsertCommand
{
	public SheetInsertCommand() { }
	public SheetInsertCommand(object p0, object p1) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.SheetInsertCommand value) => default;
}
/// <summary>
/// SheetView derives from WorksheetView, and WorkbookViewBase below derives from SheetView, so
/// every member here is also on the workbook view; the internal virtual members have typed
/// signatures and the public ones are dynamic.
/// </summary>
public class SheetView : global::SpreadsheetGear.WorksheetView
{
	public SheetView() { }
	/// <summary>
	/// HasPendingShapeWork is false until set.
	/// </summary>
	internal virtual bool HasPendingShapeWork { get; set; }
	/// <summary>
	/// ResetOverflowAt(10, 20, out frozen) returns false and sets frozen to false; x and y are not
	/// used.
	/// </summary>
	internal virtual bool ResetOverflowAt(int x, int y, out bool frozenRows) { frozenRows = default; return default; }
	/// <summary>
	/// GetAnchorRange returns null and sets both out flags to false.
	/// </summary>
	internal virtual global::SpreadsheetGear.IRange GetAnchorRange(out bool entireRows, out bool entireColumns) { entireRows = default; entireColumns = default; return default; }
	internal virtual global::SpreadsheetGear.IRange GetEdgeRange(global::SpreadsheetGear.Controls.PaneCellLayout.Visibility visibility) => default;
	internal virtual global::SpreadsheetGear.IRange GetRangeAt(int x, int y) => default;
	internal virtual global::SpreadsheetGear.IWorksheetWindowInfo WindowInfoCore { get; set; }
	/// <summary>
	/// The Task-returning members give null tasks and ignore context, change, animate and point.
	/// </summary>
	internal virtual global::System.Threading.Tasks.Task ApplyViewChangeAsync(global::SpreadsheetGear.UiContext context, global::SpreadsheetGear.Shapes.ViewChange change, bool animate) => default;
	internal virtual global::System.Threading.Tasks.Task ShowRequestedRangeAsync(global::SpreadsheetGear.UiContext context) => default;
	internal virtual global::System.Threading.Tasks.Task<global::SpreadsheetGear.Controls.CursorInfo> GetCursorAsync(global::SpreadsheetGear.UiContext context) => default;
	internal virtual global::System.Threading.Tasks.Task<global::SpreadsheetGear.Controls.HitTarget> HitTestAsync(global::SpreadsheetGear.UiContext context, global::SpreadsheetGear.Controls.PointerInfo point) => default;
	internal virtual string AddressText { get; set; }
	internal virtual string NameBoxText { get; set; }
	/// <summary>
	/// Arrange has this internal overload, taking ArrangeContext and PixelRect, and a public one
	/// taking two objects; where internals are visible, typed arguments make this one the better
	/// match, while other callers see only the object overload.
	/// </summary>
	internal virtual void Arrange(global::SpreadsheetGear.Controls.ArrangeContext context, global::SpreadsheetGear.Shapes.PixelRect bounds) { }
	/// <summary>
	/// CellToPoint(2.5, 3, out x, out y, flags) sets x and y to 0, and PointToCell likewise sets
	/// row and column to 0.
	/// </summary>
	internal virtual void CellToPoint(double row, double column, out double x, out double y, global::SpreadsheetGear.Controls.RangeLocationFlags flags) { x = default; y = default; }
	internal virtual void ClearPaneCaches() { }
	internal virtual void HideInputMessage() { }
	internal virtual void Invalidate(global::SpreadsheetGear.Controls.DirtyFlags flags) { }
	/// <summary>
	/// The invalidate, refresh and overflow methods do nothing, whatever range or flags are passed.
	/// </summary>
	internal virtual void InvalidateCells(int firstRow, int firstColumn, int lastRow, int lastColumn, bool force, bool rowsOnly) { }
	internal virtual void InvalidateShapes(global::SpreadsheetGear.Controls.LayoutParts layout, global::SpreadsheetGear.Controls.ShapeParts parts, global::SpreadsheetGear.Controls.ShapeChanges changes) { }
	internal virtual void InvalidateTextOverflow() { }
	internal virtual void OnOutlineChanged() { }
	internal virtual void OnShapesChanged() { }
	internal virtual void PointToCell(double x, double y, out double row, out double column, global::SpreadsheetGear.Controls.RangeLocationFlags flags) { row = default; column = default; }
	internal virtual void Refresh(global::SpreadsheetGear.Shapes.ViewChange change) { }
	internal virtual void ResetModelCaches() { }
	internal virtual void UpdateTextOverflow() { }
	/// <summary>
	/// This constructor drops its argument; both constructors leave every property null or false.
	/// </summary>
	public SheetView(object p0) { }
	/// <summary>
	/// AcquireLock and ReleaseLock hold no lock and return null, so calls in any order or number
	/// have the same effect as none.
	/// </summary>
	public virtual dynamic AcquireLock() => default;
	public virtual dynamic AllPanes { get; set; }
	public virtual dynamic Arrange(object p0, object p1) => default;
	/// <summary>
	/// The clamp methods return null rather than a clamped value: ClampMaxRow(70000) gives null,
	/// not a row index.
	/// </summary>
	public virtual dynamic ClampMaxColumn(object p0) => default;
	public virtual dynamic ClampMaxRow(object p0) => default;
	public virtual dynamic ClampMinColumn(object p0) => default;
	public virtual dynamic ClampMinRow(object p0) => default;
	public virtual dynamic CreateDefaultCursor() => default;
	public virtual dynamic CreateHitTarget(object p0) => default;
	public virtual dynamic CreateObjectSelection() => default;
	public virtual dynamic CreatePane() => default;
	/// <summary>
	/// The public view properties are independent auto-properties; setting SplitRow does not change
	/// HasRowSplit or IsFrozen.
	/// </summary>
	public virtual dynamic CurrentPane { get; set; }
	public virtual dynamic GetActiveShapeText() => default;
	public virtual dynamic GetSelectionInfo() => default;
	public virtual dynamic GetSheet() => default;
	public virtual dynamic GetSheetViews() => default;
	public virtual dynamic HasColumnSplit { get; set; }
	public virtual dynamic HasFrozenColumns { get; set; }
	public virtual dynamic HasFrozenRows { get; set; }
	public virtual dynamic HasRowSplit { get; set; }
	public virtual dynamic Host { get; set; }
	public virtual dynamic HostControl() => default;
	public virtual dynamic HotPane { get; set; }
	public virtual dynamic IsFrozen { get; set; }
	public virtual dynamic Layout { get; set; }
	public virtual dynamic Left { get; set; }
	public virtual dynamic Limits { get; set; }
	public virtual dynamic Notifier { get; set; }
	public virtual dynamic Panes { get; set; }
	public virtual dynamic ParentView() => default;
	/// <summary>
	/// Post neither queues nor runs anything.
	/// </summary>
	public virtual dynamic Post(object p0, object p1) => default;
	public virtual dynamic ReleaseLock() => default;
	public virtual dynamic SelectionMode { get; set; }
	public virtual dynamic Sheet() => default;
	public virtual dynamic SplitColumn { get; set; }
	public virtual dynamic SplitRow { get; set; }
	public virtual dynamic Splitter { get; set; }
	public virtual dynamic Top { get; set; }
	public virtual dynamic Width { get; set; }
	public virtual dynamic WindowInfo { get; set; }
	public virtual dynamic Worksheet { get; set; }
}
public partial class WorkbookCommands
{
	/// <summary>
	/// Close and Save keep none of their arguments and convert to a null Command.
	/// </summary>
	public WorkbookCommands() { }
public class Close
{
	public Close() { }
	public Close(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.WorkbookCommands.Close value) => default;
}
public class Save
{
	public Save() { }
	public Save(object p0, object p1, object p2, object p3) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.WorkbookCommands.Save value) => default;
}
}
public partial class WorkbookViewBase : global::SpreadsheetGear.SheetView
{
	/// <summary>
	/// WorkbookViewBase inherits every SheetView member and adds these plus those of its other
	/// part; this constructor implicitly calls SheetView's parameterless one.
	/// </summary>
	public WorkbookViewBase() { }
	public virtual dynamic AllowWorkbookDesigner { get; set; }
	public virtual dynamic ApplyActivation(object p0) => default;
	public virtual dynamic GetActiveSheetView() => default;
	public virtual dynamic GetDialogService() => default;
	public virtual dynamic GetFreezeSelection() => default;
	public virtual dynamic GetFreezeUpdates() => default;
	public virtual dynamic GetOptions() => default;
	public virtual dynamic GetState() => default;
	public virtual dynamic GetToolWindow() => default;
	/// <summary>
	/// InvokeAsync never calls the Func it is given, so the delegate's body does not run, and the
	/// result is null.
	/// </summary>
	public virtual dynamic InvokeAsync(object p0, global::System.Func<dynamic, dynamic> p1) => default;
	public virtual dynamic Refresh() => default;
	/// <summary>
	/// Setting and getting freeze state are not linked: SetFreezeSelection(true) followed by
	/// GetFreezeSelection() returns null.
	/// </summary>
	public virtual dynamic SetFreezeSelection(object p0) => default;
	public virtual dynamic SetFreezeUpdates(object p0) => default;
}
/// <summary>
/// WpfBrush derives from SpreadsheetGear.Brush, not from a WPF brush; its Brush property only
/// stores a value, and Matches returns null for any argument.
/// </summary>
public class WpfBrush : global::SpreadsheetGear.Brush
{
	public WpfBrush() { }
	public virtual dynamic Brush { get; set; }
	public virtual dynamic Matches(object p0) => default;
}
public partial class 孩
{
	/// <summary>
	/// This part of 孩 is public and adds a parameterless method that returns null; the other part's
	/// members are separate from it.
	/// </summary>
	public 孩() { }
	public virtual dynamic __nbc987b8a2ef6c371173c3c4c() => default;
}
}
namespace SpreadsheetGear.Advanced.Cells
{
/// <summary>
/// SetCellTextCommand keeps none of its four constructor arguments; HasError and Error are plain
/// stores, so the command reports no error unless one is assigned.
/// </summary>
public class SetCellTextCommand
{
	public SetCellTextCommand() { }
	public SetCellTextCommand(object p0, object p1, object p2, object p3) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Advanced.Cells.SetCellTextCommand value) => default;
	public virtual dynamic DisplayException { get; set; }
	public virtual dynamic Error { get; set; }
	public virtual dynamic HasError { get; set; }
	/// <summary>
	/// SetInteractive and SetRichText discard their argument and return null.
	/// </summary>
	public virtual dynamic SetInteractive(object p0) => default;
	public virtual dynamic SetRichText(object p0) => default;
}
}
namespace SpreadsheetGear.Commands
{
partial class Command { 
	/// <summary>
	/// BeforeExecuteAsync and BeforeUndoAsync return null tasks and ignore the job and the redo
	/// flag.
	/// </summary>
	internal virtual global::System.Threading.Tasks.Task BeforeExecuteAsync(global::SpreadsheetGear.UIJob uiJob, bool redo) => default;
	internal virtual global::System.Threading.Tasks.Task BeforeUndoAsync(global::SpreadsheetGear.UIJob uiJob) => default;
} 
partial class CommandRange { 
	/// <summary>
	/// CommandRange and its nested Delete, Insert and PasteSpecial each declare their own
	/// _rangeState, so each class's property is a separate store.
	/// </summary>
	internal virtual global::System.Threading.Tasks.Task<bool> DoWorkAsync(global::SpreadsheetGear.UIJob uiJob, bool redo) => default;
	public dynamic _rangeState { get; set; }
} 
partial class CommandRange { partial class Delete { 
	public dynamic _rangeState { get; set; }
} } 
partial class CommandRange { partial class Insert { 
	public dynamic _rangeState { get; set; }
} } 
partial class CommandRange { partial class PasteSpecial { 
	public dynamic _rangeState { get; set; }
} } 
public partial class ChartCommands
{
	/// <summary>
	/// Each chart format command keeps neither constructor argument and converts to a null Command.
	/// </summary>
	public ChartCommands() { }
public class FormatAlignmentCommand
{
	public FormatAlignmentCommand() { }
	public FormatAlignmentCommand(object p0, object p1) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Commands.ChartCommands.FormatAlignmentCommand value) => default;
	public virtual dynamic CommandProperties { get; set; }
}
public class FormatChartTypeCommand
{
	public FormatChartTypeCommand() { }
	public FormatChartTypeCommand(object p0, object p1) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Commands.ChartCommands.FormatChartTypeCommand value) => default;
	/// <summary>
	/// AddSeries ignores its argument and adds nothing.
	/// </summary>
	public virtual dynamic AddSeries(object p0) => default;
}
public class FormatLine
{
	public FormatLine() { }
	public FormatLine(object p0, object p1) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Commands.ChartCommands.FormatLine value) => default;
	public virtual dynamic LineInfo { get; set; }
}
public class FormatNumber
{
	public FormatNumber() { }
	public FormatNumber(object p0, object p1) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Commands.ChartCommands.FormatNumber value) => default;
	public virtual dynamic NumberFormatInfo { get; set; }
}
}
/// <summary>
/// ClearContents converts to a null Command.
/// </summary>
public class ClearCommands
{
	public ClearCommands() { }
public class ClearContents
{
	public ClearContents() { }
	public ClearContents(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Commands.ClearCommands.ClearContents value) => default;
}
}
/// <summary>
/// gg takes three constructor arguments and keeps none of them.
/// </summary>
public class 㬔
{
	public 㬔() { }
public class gg
{
	public gg() { }
	public gg(object p0, object p1, object p2) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Commands.㬔.gg value) => default;
}
}
}
namespace SpreadsheetGear.Commands.Charts
{
partial class SetChartCommand { 
	/// <summary>
	/// SetChartCommand.DoWorkAsync returns a null Task&lt;bool&gt; and ignores the job and redo.
	/// </summary>
	internal virtual global::System.Threading.Tasks.Task<bool> DoWorkAsync(global::SpreadsheetGear.UIJob uiJob, bool redo) => default;
} 
}
namespace SpreadsheetGear.Commands.Implementation
{
partial class Command { 
	/// <summary>
	/// This Command belongs to Commands.Implementation and is a separate type from
	/// SpreadsheetGear.Commands.Command.
	/// </summary>
	internal virtual global::System.Threading.Tasks.Task<bool> DoWorkAsync(global::SpreadsheetGear.UIJob uiJob, bool redo) => default;
} 
}
namespace SpreadsheetGear.Drawing
{
/// <summary>
/// This Canvas is SpreadsheetGear.Drawing.Canvas, not the WPF panel; its drawing calls return null
/// and draw nothing, and its layout properties only store values.
/// </summary>
public class Canvas
{
	public Canvas() { }
	public virtual dynamic Arrange(object p0) => default;
	public virtual dynamic Background { get; set; }
	public virtual dynamic Children { get; set; }
	public virtual dynamic Context { get; set; }
	public virtual dynamic DrawEatenBounds(object p0, object p1, object p2) => default;
	public virtual dynamic DrawRectangle(object p0, object p1) => default;
	public virtual dynamic FillRectangle(object p0, object p1) => default;
	public virtual dynamic GetBrush(object p0) => default;
	public virtual dynamic GetPen(object p0) => default;
	public virtual dynamic HorizontalAlignment { get; set; }
	public virtual dynamic Measure(object p0) => default;
	public virtual dynamic Name { get; set; }
	public virtual dynamic SetBounds(object p0) => default;
	public virtual dynamic SetClip(object p0) => default;
	public virtual dynamic SnapsToDevicePixels { get; set; }
	public virtual dynamic Translate(object p0, object p1) => default;
	public virtual dynamic UseLayoutRounding { get; set; }
	public virtual dynamic VerticalAlignment { get; set; }
}
}
namespace SpreadsheetGear.Ribbon
{
partial class ContextMenuImpl { 
	/// <summary>
	/// _application is an auto-property despite its field-style name.
	/// </summary>
	public dynamic _application { get; set; }
} 
}
namespace SpreadsheetGear.Shapes
{
partial class ShapeCommands { 
/// <summary>
/// Each shape command converts to a null Command; Group.GroupShape and Ungroup.Shapes stay null
/// until set.
/// </summary>
public class BringForward
{
	public BringForward() { }
	public BringForward(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Shapes.ShapeCommands.BringForward value) => default;
}
public class BringToFront
{
	public BringToFront() { }
	public BringToFront(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Shapes.ShapeCommands.BringToFront value) => default;
}
public class FormatAlignmentCommand
{
	public FormatAlignmentCommand() { }
	public FormatAlignmentCommand(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Shapes.ShapeCommands.FormatAlignmentCommand value) => default;
	public virtual dynamic CommandProperties { get; set; }
}
public class FormatLine
{
	public FormatLine() { }
	public FormatLine(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Shapes.ShapeCommands.FormatLine value) => default;
	public virtual dynamic LineInfo { get; set; }
}
public class Group
{
	public Group() { }
	public Group(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Shapes.ShapeCommands.Group value) => default;
	public virtual dynamic GroupShape { get; set; }
}
public class SendBackward
{
	public SendBackward() { }
	public SendBackward(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Shapes.ShapeCommands.SendBackward value) => default;
}
public class SendToBack
{
	public SendToBack() { }
	public SendToBack(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Shapes.ShapeCommands.SendToBack value) => default;
}
/// <summary>
/// SetTextCommand keeps none of its three constructor arguments.
/// </summary>
public class SetTextCommand
{
	public SetTextCommand() { }
	public SetTextCommand(object p0, object p1, object p2) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Shapes.ShapeCommands.SetTextCommand value) => default;
	public virtual dynamic DisplayException { get; set; }
}
public class Ungroup
{
	public Ungroup() { }
	public Ungroup(object p0) { }
	public static implicit operator global::SpreadsheetGear.Commands.Command(global::SpreadsheetGear.Shapes.ShapeCommands.Ungroup value) => default;
	public virtual dynamic Shapes { get; set; }
}
} 
/// <summary>
/// ShapeEditor pairs typed internal members with dynamic public ones; HandleCellRefEvent exists as
/// a two-parameter internal void and a three-parameter public dynamic, told apart by argument
/// count.
/// </summary>
public class ShapeEditor
{
	public ShapeEditor() { }
	/// <summary>
	/// CreationFlags holds the default of EditorCreationFlags until set.
	/// </summary>
	internal virtual global::SpreadsheetGear.Shapes.EditorCreationFlags CreationFlags { get; set; }
	internal virtual global::System.Threading.Tasks.Task HandleCellRefEventArgsAsync(global::SpreadsheetGear.Windows.Controls.Shapes.Control owner, object sender, global::SpreadsheetGear.Shapes.CellRefEventArgs e) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> EndEditingAsync(global::SpreadsheetGear.Windows.Controls.Shapes.Control owner, global::SpreadsheetGear.Shapes.CommitOptions options) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> ValidateForEditingAsync(global::SpreadsheetGear.Windows.Controls.Shapes.Control owner, global::SpreadsheetGear.Shapes.ShapeState state) => default;
	/// <summary>
	/// The async editing members return null tasks regardless of owner, mode or options.
	/// </summary>
	internal virtual global::System.Threading.Tasks.Task<global::SpreadsheetGear.Shapes.ValidationResult> CommitAsync(global::SpreadsheetGear.Windows.Controls.Shapes.Control owner, global::SpreadsheetGear.EditMode mode, global::SpreadsheetGear.Shapes.CommitOptions options) => default;
	internal virtual void HandleCellRefEvent(object sender, global::SpreadsheetGear.Shapes.CellRefEventArgs e) { }
	/// <summary>
	/// This constructor keeps nothing; CurrentEditState, IsEditing and State are separate stores,
	/// so SetState(x) does not change State.
	/// </summary>
	public ShapeEditor(object p0) { }
	public virtual dynamic ActivateAsync(object p0) => default;
	public virtual dynamic CurrentEditState { get; set; }
	public virtual dynamic DeactivateAsync(object p0) => default;
	public virtual dynamic HandleCellRefEvent(object p0, object p1, object p2) => default;
	public virtual dynamic IsEditing { get; set; }
	public virtual dynamic OnEditingEnded() => default;
	public virtual dynamic SetState(object p0) => default;
	public virtual dynamic State { get; set; }
}
}
namespace SpreadsheetGear.Themes.Generic
{
partial class EditModeCell { 
	public global::SpreadsheetGear.Commands.CommandManager CommandManager { get; set; }
} 
partial class EditModeCell { partial class EditRectangle { 
	/// <summary>
	/// EditLayout and IsFormula store values, and both RefreshAsync overloads return null.
	/// </summary>
	public dynamic EditLayout { get; set; }
	public dynamic IsFormula { get; set; }
	public dynamic RefreshAsync(object p0) => default;
	public dynamic RefreshAsync(object p0, object p1) => default;
} } 
}
namespace SpreadsheetGear.Windows
{
partial class Edit { 
	/// <summary>
	/// Edit's methods return null whatever their arguments, and ern and ero store values.
	/// </summary>
	public dynamic eca(object p0, object p1, object p2) => default;
	public dynamic ecf() => default;
	public dynamic ecg() => default;
	public dynamic ecl() => default;
	public dynamic eiu() => default;
	public dynamic eiw() => default;
	public dynamic eix() => default;
	public dynamic eje() => default;
	public dynamic ejf() => default;
	public dynamic ejh() => default;
	public dynamic eji() => default;
	public dynamic ern { get; set; }
	public dynamic ero { get; set; }
} 
}
namespace SpreadsheetGear.Windows.Commands
{
partial class WorkbookSetCommand { 
	/// <summary>
	/// WorkbookSetCommand's hooks take IUIJob rather than UIJob and return null tasks.
	/// </summary>
	internal virtual global::System.Threading.Tasks.Task BeforeExecuteAsync(global::SpreadsheetGear.IUIJob uiJob, bool redo) => default;
	internal virtual global::System.Threading.Tasks.Task BeforeUndoAsync(global::SpreadsheetGear.IUIJob uiJob) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> DoWorkAsync(global::SpreadsheetGear.IUIJob uiJob, bool redo) => default;
} 
partial class WorksheetCommand { 
	internal virtual global::System.Threading.Tasks.Task<bool> DoWorkAsync(global::SpreadsheetGear.IUIJob uiJob, bool redo) => default;
} 
}
namespace SpreadsheetGear.Windows.Controls
{
partial class BaseState { 
	/// <summary>
	/// CanInteract is false until set, and GetCursor returns the default of ViewCursor.
	/// </summary>
	internal virtual bool CanInteract { get; set; }
	internal virtual global::SpreadsheetGear.ViewCursor GetCursor(global::SpreadsheetGear.ViewInputArgs args) => default;
	internal virtual global::System.Threading.Tasks.Task DeactivateAsync(global::SpreadsheetGear.InputContext context, bool keepSelection) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> CanBeginInputAsync(global::SpreadsheetGear.InputContext context, global::SpreadsheetGear.ViewInputArgs args) => default;
	/// <summary>
	/// MouseDownAsync and MouseUpAsync each have a typed internal overload and an object overload;
	/// called with an InputContext and a ViewInputArgs, overload resolution takes the typed one as
	/// more specific, and all four return null.
	/// </summary>
	internal virtual global::System.Threading.Tasks.Task<global::SpreadsheetGear.State> MouseDownAsync(global::SpreadsheetGear.InputContext context, global::SpreadsheetGear.ViewInputArgs args) => default;
	internal virtual global::System.Threading.Tasks.Task<global::SpreadsheetGear.State> MouseUpAsync(global::SpreadsheetGear.InputContext context, global::SpreadsheetGear.ViewInputArgs args) => default;
	public dynamic MouseDownAsync(object p0, object p1) => default;
	public dynamic MouseUpAsync(object p0, object p1) => default;
} 
partial class BaseStateCell { 
	/// <summary>
	/// The five BaseStateCell members return null; ShowExplorer discards its argument.
	/// </summary>
	public dynamic AllowsChartInteraction() => default;
	public dynamic AllowsShapeActivation() => default;
	public dynamic EditController() => default;
	public dynamic GetOwner() => default;
	public dynamic ShowExplorer(object p0) => default;
} 
partial class NavigationListener { 
	/// <summary>
	/// The NavigationListener methods return null; none shows a dialog or runs a command.
	/// </summary>
	public dynamic EnsureActiveCellVisible(object p0) => default;
	public dynamic ExecuteCommandAsync(object p0, object p1, object p2) => default;
	public dynamic GetPermissionsAsync(object p0) => default;
	public dynamic ProcessImeKeyAsync(object p0, object p1) => default;
	public dynamic ShowDialog(object p0) => default;
} 
partial class RangeSelectorControl : global::SpreadsheetGear.Controls.IPaneHost { 
	/// <summary>
	/// AcquireMeasureContext and ReleaseMeasureContext each return null, and neither keeps any
	/// state.
	/// </summary>
	public dynamic AcquireMeasureContext() => default;
	public dynamic Dirty() => default;
	public dynamic Editing() => default;
	public dynamic Editor() => default;
	public dynamic Input() => default;
	public dynamic IsInteractive() => default;
	public dynamic Navigator() => default;
	public dynamic OwnerView() => default;
	public dynamic ReleaseMeasureContext() => default;
	public dynamic RenderSurface() => default;
	public dynamic RequestUpdate(object p0) => default;
	public dynamic RequestUpdate(object p0, object p1) => default;
	public dynamic ScrollState() => default;
	public dynamic Sheet() => default;
	/// <summary>
	/// ToViewX and ToViewY return null for any coordinate, and the View bound members return null
	/// rather than numbers.
	/// </summary>
	public dynamic ToViewX(object p0) => default;
	public dynamic ToViewY(object p0) => default;
	public dynamic ViewBottom() => default;
	public dynamic ViewHeight() => default;
	public dynamic ViewLeft() => default;
	public dynamic ViewRight() => default;
	public dynamic ViewTop() => default;
	public dynamic ViewWidth() => default;
	/// <summary>
	/// The lower-case members are auto-properties, each an independent store that is null until
	/// set.
	/// </summary>
	public dynamic adjusterSelectionState { get; set; }
	public dynamic capturedPane { get; set; }
	public dynamic cellTarget { get; set; }
	public dynamic columnHeaderTarget { get; set; }
	public dynamic cornerTarget { get; set; }
	public dynamic defaultCursor { get; set; }
	public dynamic freezePanes { get; set; }
	public dynamic hoverPane { get; set; }
	public dynamic objectSelection { get; set; }
	public dynamic outlineTarget { get; set; }
	public dynamic panes { get; set; }
	public dynamic rowHeaderLength { get; set; }
	public dynamic rowHeaderTarget { get; set; }
	public dynamic rowHeaderWidth { get; set; }
	public dynamic selectFlags { get; set; }
	public dynamic selectMode { get; set; }
	public dynamic selectionAdjuster { get; set; }
	public dynamic selectionState { get; set; }
	public dynamic selectionTarget { get; set; }
	public dynamic splitBars { get; set; }
	public dynamic splitsColumns { get; set; }
	public dynamic splitsRows { get; set; }
	public dynamic touchColumnHeaderTarget { get; set; }
	public dynamic touchOutlineTarget { get; set; }
	public dynamic touchRowHeaderTarget { get; set; }
	public dynamic touchSelectionTarget { get; set; }
} 
partial class SimpleSheetLayout { 
	/// <summary>
	/// Bounds holds the default of Bounds until set, as does the one on WorksheetLayout below.
	/// </summary>
	public global::SpreadsheetGear.Bounds Bounds { get; set; }
} 
partial class WorksheetLayout { 
	/// <summary>
	/// AnimateScrollAsync ignores the panes and the change flags and returns a null task.
	/// </summary>
	internal virtual global::System.Threading.Tasks.Task AnimateScrollAsync(global::SpreadsheetGear.AsyncContext context, global::SpreadsheetGear.Windows.Controls.Pane.PaneCollection panes, global::System.Collections.Generic.List<global::SpreadsheetGear.Windows.Controls.Pane> scrollPanes, bool rowsChanged, bool columnsChanged, bool sizeChanged) => default;
	public global::SpreadsheetGear.Bounds Bounds { get; set; }
} 
/// <summary>
/// Loki only groups four nested interfaces, and Core declares nothing.
/// </summary>
public class Loki
{
	public Loki() { }
public interface Core
{
}
/// <summary>
/// IControl's members have default bodies: IsLayoutActiveInvalid is always false, UIJob's setter
/// discards the job and its getter returns null, and both CheckLayoutActive forms do nothing.
/// </summary>
public interface IControl
{
	bool IsLayoutActiveInvalid { get => default; }
	global::SpreadsheetGear.UIJob UIJob { get => default; set { } }
	global::System.Threading.Tasks.Task CheckLayoutActiveAsync(global::SpreadsheetGear.UIJob uiJob) => default;
	void CheckLayoutActive() { }
}
/// <summary>
/// The ICore properties that have setters keep nothing: assigning ActiveSheet or RangeSelection
/// through ICore and reading it back gives null.
/// </summary>
public interface ICore
{
	global::SpreadsheetGear.Commands.CommandManager ActiveCommandManager { get => default; }
	global::SpreadsheetGear.Commands.CommandManager ActiveCommandManagerVerified { get => default; }
	global::SpreadsheetGear.IRange ActiveCell { get => default; }
	global::SpreadsheetGear.IRange LocationToRange(int x, int y) => default;
	global::SpreadsheetGear.IRange RangeSelection { get => default; set { } }
	global::SpreadsheetGear.ISheet ActiveSheet { get => default; set { } }
	global::SpreadsheetGear.IWorkbook ActiveWorkbook { get => default; set { } }
	global::SpreadsheetGear.IWorkbookWindowInfo ActiveWorkbookWindowInfo { get => default; }
	global::SpreadsheetGear.IWorksheet ActiveWorksheet { get => default; set { } }
	global::SpreadsheetGear.IWorksheetWindowInfo ActiveWorksheetWindowInfo { get => default; }
	global::SpreadsheetGear.Shapes.IShapeRange ShapeSelection { get => default; set { } }
	/// <summary>
	/// Copy, Cut, Paste and PasteSpecial return null tasks, and PasteSpecial never reads its type,
	/// operation or flags.
	/// </summary>
	global::System.Threading.Tasks.Task Copy(global::SpreadsheetGear.UIJob uiJob) => default;
	global::System.Threading.Tasks.Task Cut(global::SpreadsheetGear.UIJob uiJob) => default;
	global::System.Threading.Tasks.Task Paste(global::SpreadsheetGear.UIJob uiJob) => default;
	global::System.Threading.Tasks.Task PasteSpecial(global::SpreadsheetGear.UIJob uiJob, global::SpreadsheetGear.PasteType pasteType, global::SpreadsheetGear.PasteOperation pasteOperation, bool skipBlanks, bool transpose) => default;
	global::System.Threading.Tasks.Task SetActiveTabIndex(global::SpreadsheetGear.UIJob uiJob, int activeTabIndex) => default;
	/// <summary>
	/// The location conversions return a null tuple, not (0, 0): LocationToRangeAsync(job, 10.0,
	/// 20.0) gives null with or without flags.
	/// </summary>
	global::System.Threading.Tasks.Task<global::System.Tuple<double, double>> LocationToRangeAsync(global::SpreadsheetGear.UIJob uiJob, double x, double y) => default;
	global::System.Threading.Tasks.Task<global::System.Tuple<double, double>> LocationToRangeAsync(global::SpreadsheetGear.UIJob uiJob, double x, double y, global::SpreadsheetGear.Controls.RangeLocationFlags flags) => default;
	global::System.Threading.Tasks.Task<global::System.Tuple<double, double>> RangeToLocationAsync(global::SpreadsheetGear.UIJob uiJob, double x, double y) => default;
	global::System.Threading.Tasks.Task<global::System.Tuple<double, double>> RangeToLocationAsync(global::SpreadsheetGear.UIJob uiJob, double x, double y, global::SpreadsheetGear.Controls.RangeLocationFlags flags) => default;
	/// <summary>
	/// Setting ActiveTabIndex to 3 and reading it back gives 0, the default of int.
	/// </summary>
	int ActiveTabIndex { get => default; set { } }
	/// <summary>
	/// BeginUpdate and EndUpdate keep no count, so unmatched calls have no effect.
	/// </summary>
	void BeginUpdate() { }
	void EndUpdate() { }
}
public interface IEditor
{
	/// <summary>
	/// EndEditAsync returns null.
	/// </summary>
	dynamic EndEditAsync(object p0, object p1) => default;
}
}
/// <summary>
/// The internal virtual factories of 㛨 return null, and 瑱 and 瓊 ignore both arguments.
/// </summary>
public class 㛨
{
	public 㛨() { }
	internal virtual global::SpreadsheetGear.Windows.Controls.額 瑱(global::骼.__nd3d5aef8d9089b9a45e08a37 A_0, global::SpreadsheetGear.Shapes.IShape A_1) => default;
	internal virtual global::SpreadsheetGear.Windows.Controls.額 瓊(global::骼.__nd3d5aef8d9089b9a45e08a37 A_0, global::SpreadsheetGear.Shapes.IShape A_1) => default;
	internal virtual global::㚏 獦() => default;
	internal virtual global::攥 玿() => default;
	internal virtual global::汲 琘() => default;
	public virtual dynamic __n796d19cfee394d00c0e2d24e() => default;
	public virtual dynamic Ⱞ() => default;
	public virtual dynamic Ⳡ() => default;
	public virtual dynamic ⶒ() => default;
	public 㛨(object p0) { }
}
/// <summary>
/// Every member of IWorkbookViewInternal has a body, so an implementing class needs none; through
/// the interface, bool members give false, FocusCount 0, references null, and setters drop their
/// values.
/// </summary>
public interface IWorkbookViewInternal
{
	bool CreateDefaultWorkbook { get => default; }
	bool DisplayHorizontalScrollBar { get => default; }
	bool DisplayReferenceSupported { get => default; set { } }
	bool DisplayVerticalScrollBar { get => default; }
	bool DisplayWorkbookTabs { get => default; }
	/// <summary>
	/// Execute returns false for any command, and ExecuteAsync returns a null task.
	/// </summary>
	bool Execute(global::SpreadsheetGear.Commands.Command command) => default;
	bool HollowSelection { get => default; set { } }
	/// <summary>
	/// No counter is kept: after two increments the increment call still returns false,
	/// IsDecrementMouseMoveHandlerWithoutLockCount reads false, and the decrement does nothing.
	/// </summary>
	bool IncrementMouseMoveHandlerWithoutLockCount() => default;
	bool InflateSelection { get => default; set { } }
	bool IsActiveSheetSheetTab(global::SpreadsheetGear.ISheet sheet) => default;
	bool IsAsyncAndInvokeRequired { get => default; }
	bool IsDecrementMouseMoveHandlerWithoutLockCount { get => default; }
	bool IsSubClassed { get => default; }
	dynamic DialogManagerDelegate { get => default; }
	global::SpreadsheetGear.Advanced.IChartSheetPainter ActiveChartSheetPainter { get => default; }
	global::SpreadsheetGear.Advanced.IWorksheetPainter ActiveWorksheetPainter { get => default; }
	global::SpreadsheetGear.Advanced.IWorksheetPainter ActiveWorksheetPainterInternal { get => default; }
	global::SpreadsheetGear.Advanced.IWorksheetPainter ActiveWorksheetPainterInternalVerified { get => default; }
	global::SpreadsheetGear.Advanced.SheetPainter ActiveSheetPainter { get => default; }
	global::SpreadsheetGear.Advanced.Tab ActiveTabVerified { get => default; }
	global::SpreadsheetGear.Commands.IActiveUIManager ActiveUIManagerInternal { get => default; }
	global::SpreadsheetGear.Commands.IScrollHandler ScrollHandler { get => default; }
	global::SpreadsheetGear.Commands.ISheetPanel SheetPanel { get => default; }
	global::SpreadsheetGear.Commands.ISheetTabBar TabBar { get => default; }
	global::SpreadsheetGear.Commands.IToolTipManager ToolTipManager { get => default; }
	global::SpreadsheetGear.IMouseHandler ActiveMouseHandler { get => default; }
	global::SpreadsheetGear.IMouseHandler MouseHandler { get => default; }
	global::SpreadsheetGear.IWorkbookWindowInfo ActiveWorkbookWindowInfoVerified { get => default; }
	global::SpreadsheetGear.Windows.Commands.ICommandManager CommandManagerDelegate { get => default; }
	global::SpreadsheetGear.Windows.Controls.DeviceType DeviceType { get => default; }
	global::SpreadsheetGear.Windows.Controls.IEditManager EditManagerDelegate { get => default; }
	global::SpreadsheetGear.Windows.Controls.IKeyHandler ActiveKeyHandler { get => default; }
	global::SpreadsheetGear.Windows.Controls.IKeyHandler KeyHandler { get => default; }
	/// <summary>
	/// SelectRangeAsync and SelectShapeAsync return null tasks without selecting anything.
	/// </summary>
	global::System.Threading.Tasks.Task SelectRangeAsync(global::SpreadsheetGear.UIJob uiJob, global::SpreadsheetGear.IRange range, global::SpreadsheetGear.SelectionState state, bool activateSheet, bool wasShiftKeyDown) => default;
	global::System.Threading.Tasks.Task SelectShapeAsync(global::SpreadsheetGear.UIJob uiJob, global::SpreadsheetGear.Shapes.IShapeRange shapeRange, global::SpreadsheetGear.Commands.ModifyShapeState state) => default;
	global::System.Threading.Tasks.Task<bool> ExecuteAsync(global::SpreadsheetGear.UIJob uiJob, global::SpreadsheetGear.Commands.Command command) => default;
	global::System.Threading.Tasks.Task<bool> OnRangeSelectionChangingAsync(global::SpreadsheetGear.UIJob uiJob, global::SpreadsheetGear.IRange range) => default;
	global::System.Threading.Tasks.Task<bool> OnShapeSelectionChangingAsync(global::SpreadsheetGear.UIJob uiJob, global::SpreadsheetGear.Shapes.IShapeRange shapeRange) => default;
	global::System.Threading.Tasks.Task<global::SpreadsheetGear.IMouseHandler> GetActiveMouseHandlerAsync(global::SpreadsheetGear.IUIJob uiJob) => default;
	global::System.Threading.Tasks.Task<global::SpreadsheetGear.IRange> LocationToRangeAsync(global::SpreadsheetGear.UIJob uiJob, int x, int y) => default;
	/// <summary>
	/// The three cell-edit hooks return a null tuple rather than one holding false and the entry,
	/// so the entry is not handed back.
	/// </summary>
	global::System.Threading.Tasks.Task<global::System.Tuple<bool, string>> OnCellBeginEditAsync(global::SpreadsheetGear.UIJob uiJob, global::SpreadsheetGear.Commands.EditReason editReason, string entry) => default;
	global::System.Threading.Tasks.Task<global::System.Tuple<bool, string>> OnCellCancelEditAsync(global::SpreadsheetGear.UIJob uiJob, global::SpreadsheetGear.IRange rangeSelection, global::SpreadsheetGear.IRange activeCell, string entry) => default;
	global::System.Threading.Tasks.Task<global::System.Tuple<bool, string>> OnCellEndEditAsync(global::SpreadsheetGear.UIJob uiJob, global::SpreadsheetGear.IRange rangeSelection, global::SpreadsheetGear.IRange activeCell, string entry) => default;
	int FocusCount { get => default; }
	object OwnerWindow { get => default; }
	/// <summary>
	/// DisplayReference, DisplayReferenceName and WorkbookSetState read null after any set.
	/// </summary>
	string DisplayReference { get => default; set { } }
	string DisplayReferenceName { get => default; set { } }
	string WorkbookSetState { get => default; set { } }
	void DecrementMouseMoveHandlerWithoutLockCount(bool hasLock) { }
	/// <summary>
	/// GetLock and ReleaseLock take and free no lock.
	/// </summary>
	void GetLock() { }
	/// <summary>
	/// InvalidateGUI and ScrollPositionChanged do nothing.
	/// </summary>
	void InvalidateGUI(global::SpreadsheetGear.Commands.IRect rect, global::SpreadsheetGear.Layout.ActionType type, global::SpreadsheetGear.Commands.InvalidateFlags flags) { }
	void ReleaseLock() { }
	void ScrollPositionChanged(global::SpreadsheetGear.Commands.UIStateChangeCause cause) { }
}
}
namespace SpreadsheetGear.Windows.Controls.Shapes
{
partial class TextBoxEditor { 
	public global::SpreadsheetGear.Commands.CommandManager CommandManager { get; set; }
} 
partial class TextBoxState { 
	/// <summary>
	/// ExitAsync names its parameters stateOwner and context, while the Init methods take a p0; all
	/// four return null.
	/// </summary>
	public dynamic ExitAsync(object stateOwner, object context) => default;
	public dynamic InitEditState(object p0) => default;
	public dynamic InitOptions(object p0) => default;
	public dynamic InitOriginalValue(object p0) => default;
} 
/// <summary>
/// This Control is a plain class, not a WPF Control: its dependency-property names are ordinary
/// dynamic properties, and SetValue followed by GetValue returns null.
/// </summary>
public class Control
{
	public Control() { }
	/// <summary>
	/// Converting a Control to _UIJob yields null.
	/// </summary>
	public static implicit operator global::SpreadsheetGear._UIJob(global::SpreadsheetGear.Windows.Controls.Shapes.Control value) => default;
	public virtual dynamic Background { get; set; }
	public virtual dynamic BackgroundProperty { get; set; }
	public virtual dynamic BorderBrush { get; set; }
	public virtual dynamic BorderBrushProperty { get; set; }
	/// <summary>
	/// CaptureMouse and ReleaseMouseCapture do nothing except return null.
	/// </summary>
	public virtual dynamic CaptureMouse() => default;
	public virtual dynamic DefaultStyleKey { get; set; }
	public virtual dynamic Dispatcher { get; set; }
	public virtual dynamic GetTemplateChild(object p0) => default;
	public virtual dynamic GetValue(object p0) => default;
	public virtual dynamic HeightProperty { get; set; }
	public virtual dynamic InvalidateArrange() => default;
	public virtual dynamic InvalidateMeasure() => default;
	public virtual dynamic IsEnabled { get; set; }
	public virtual dynamic ReleaseMouseCapture() => default;
	public virtual dynamic SetValue(object p0, object p1) => default;
	public virtual dynamic WidthProperty { get; set; }
}
}
namespace SpreadsheetGear.Windows.RowColumn
{
partial class Track { 
	/// <summary>
	/// Track's GetCursor returns the default of CursorType, and ApplyAsync and HitTestAsync return
	/// null tasks whether or not autoFit is set.
	/// </summary>
	internal virtual global::SpreadsheetGear.CursorType GetCursor(global::SpreadsheetGear.InputEventArgs e) => default;
	internal virtual global::System.Threading.Tasks.Task<bool> ApplyAsync(global::SpreadsheetGear.InputContext context, bool autoFit) => default;
	internal virtual global::System.Threading.Tasks.Task<global::SpreadsheetGear.TrackHit> HitTestAsync(global::SpreadsheetGear.InputContext context, global::SpreadsheetGear.InputEventArgs e) => default;
	/// <summary>
	/// UpdateTrackPosition does nothing.
	/// </summary>
	internal virtual void UpdateTrackPosition() { }
} 
}
namespace SpreadsheetGear.Windows.Shapes
{
partial class ShapeMouseHandler { 
	/// <summary>
	/// 參 returns false, and eej and eem return null.
	/// </summary>
	internal virtual bool 參() => default;
	public dynamic eej() => default;
	public dynamic eem(object p0, object p1) => default;
	/// <summary>
	/// The conversion from 攥 is explicit, so it needs a cast and yields null; as and is ignore
	/// user-defined conversions and never use it.
	/// </summary>
	public static explicit operator global::SpreadsheetGear.Windows.Shapes.ShapeMouseHandler(global::攥 value) => default;
} 
}
namespace SpreadsheetGear.Windows.UI.Commands
{
partial class ShapeCommand { 
	/// <summary>
	/// ShapeCommand.DoWorkAsync returns a null task.
	/// </summary>
	internal virtual global::System.Threading.Tasks.Task<bool> DoWorkAsync(global::SpreadsheetGear.UIJob uiJob, bool redo) => default;
} 
}
