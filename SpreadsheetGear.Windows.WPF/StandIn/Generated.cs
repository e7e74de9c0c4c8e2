// Stand-in (generated from the compiler's errors over the spreadsheet fragments, then mended by hand): the engine is absent;
// these types and members only let the fragments compile and run: properties store what is set, methods return default.
#pragma warning disable
internal static class WpfStandInExtensions
{
	/// <summary>
	/// Each extension method here ignores its receiver and arguments and returns default, which for
	/// dynamic is null. Any member then called on that result is bound at run time and throws a
	/// RuntimeBinderException. Because these are extension methods, an accessible instance method
	/// on the receiver type with a matching signature would be chosen first.
	/// </summary>
	public static dynamic RunSynchronouslyInCurrentContext(this global::SpreadsheetGear.UIJobBase self, object p0) => default;
	public static dynamic UpdateUIJobDependency(this global::SpreadsheetGear.UIJobBase self, object p0) => default;
	/// <summary>
	/// SetBounds drops its argument. The Canvas keeps the Width, Height and attached Left and Top
	/// values it already had.
	/// </summary>
	public static dynamic SetBounds(this global::System.Windows.Controls.Canvas self, object p0) => default;
	/// <summary>
	/// SetScrollBarInfo and SetVisible leave the ScrollBar's Minimum, Maximum, Value and Visibility
	/// as WPF already holds them. Reading those properties back after the call gives the old
	/// values.
	/// </summary>
	public static dynamic SetScrollBarInfo(this global::System.Windows.Controls.Primitives.ScrollBar self, object p0, object p1) => default;
	public static dynamic SetVisible(this global::System.Windows.Controls.Primitives.ScrollBar self, object p0) => default;
	/// <summary>
	/// The overload is picked by the static type of the event-args receiver. For example, a
	/// KeyEventArgs binds the parameterless ToArgs, while a MouseButtonEventArgs needs the
	/// one-argument form. Every overload yields null.
	/// </summary>
	public static dynamic ToArgs(this global::System.Windows.Controls.Primitives.ScrollEventArgs self) => default;
	public static dynamic FromArgs(this global::System.Windows.Input.KeyEventArgs self, object p0) => default;
	public static dynamic ToArgs(this global::System.Windows.Input.KeyEventArgs self) => default;
	public static dynamic FromArgs(this global::System.Windows.Input.MouseButtonEventArgs self, object p0) => default;
	public static dynamic ToArgs(this global::System.Windows.Input.MouseButtonEventArgs self, object p0) => default;
	public static dynamic FromArgs(this global::System.Windows.Input.MouseEventArgs self, object p0) => default;
	public static dynamic ToArgs(this global::System.Windows.Input.MouseEventArgs self, object p0) => default;
	public static dynamic FromArgs(this global::System.Windows.Input.MouseWheelEventArgs self, object p0) => default;
	public static dynamic ToArgs(this global::System.Windows.Input.MouseWheelEventArgs self, object p0) => default;
	public static dynamic FromArgs(this global::System.Windows.Input.TextCompositionEventArgs self, object p0) => default;
	public static dynamic ToArgs(this global::System.Windows.Input.TextCompositionEventArgs self) => default;
	/// <summary>
	/// IsEqualTo yields null rather than a bool. Code such as if (brush.IsEqualTo(other)) makes a
	/// dynamic conversion of null to bool, and that conversion throws at run time.
	/// </summary>
	public static dynamic IsEqualTo(this global::System.Windows.Media.Brush self, object p0) => default;
	public static dynamic ToSystemColor(this global::System.Windows.Media.SolidColorBrush self) => default;
	/// <summary>
	/// Nothing is rounded here. A Rect of (0.4, 0.6, 10.2, 5.5) yields null, not a pixel-aligned
	/// Rect.
	/// </summary>
	public static dynamic ToPixelAlignedRect(this global::System.Windows.Rect self) => default;
	/// <summary>
	/// These extension blocks add Left and Top properties to Rectangle. Reads give null and writes
	/// are dropped, so after rect.Left = 10 a read of rect.Left still gives null. Neither property
	/// touches the Canvas.Left or Canvas.Top attached values.
	/// </summary>
	extension(global::System.Windows.Shapes.Rectangle self) { public dynamic Left { get => default; set { } } }
	extension(global::System.Windows.Shapes.Rectangle self) { public dynamic Top { get => default; set { } } }
}
partial class WpfFontMetrics { 
	/// <summary>
	/// Plain auto-property: it stores and returns whatever is assigned, and reads as null before
	/// any assignment. The other get/set auto-properties in the partial declarations below work the
	/// same way.
	/// </summary>
	public dynamic __nd3d5aef8d9089b9a45e08a37 { get; set; }
} 
partial class WpfRenderer { 
	/// <summary>
	/// Returns null and changes no state on the renderer.
	/// </summary>
	public dynamic __na51d692a2a39900fb89d01f7() => default;
} 
partial class SheetElementLayout { 
	/// <summary>
	/// The property has the same name as its type 踸. It stores the reference assigned and is null
	/// until set.
	/// </summary>
	public global::踸 踸 { get; set; }
} 
partial interface IContextMenu { 
	/// <summary>
	/// These default interface members are reachable only through an IContextMenu reference. The
	/// empty setters drop writes, so setting IsOpen to true and reading it back gives false. Both
	/// offsets always read 0.0.
	/// </summary>
	bool IsOpen { get => default; set { } }
	double HorizontalOffset { get => default; set { } }
	double VerticalOffset { get => default; set { } }
} 
partial interface ITreeView { 
	/// <summary>
	/// As with IContextMenu, writes through ITreeView are not kept. Assigning Width = 120 and
	/// reading it back gives 0.0.
	/// </summary>
	double Height { get => default; set { } }
	double Width { get => default; set { } }
} 
/// <summary>
/// 늬 is a FrameworkElement with a public parameterless constructor. Each of its virtual methods
/// returns null and has no other effect; a subclass can override them to return something else. ij
/// takes three arguments and ignores all of them.
/// </summary>
public class 늬 : global::System.Windows.FrameworkElement
{
	public 늬() { }
	public virtual dynamic ig() => default;
	public virtual dynamic ii() => default;
	public virtual dynamic ij(object p0, object p1, object p2) => default;
	public virtual dynamic ik() => default;
	public virtual dynamic il() => default;
	public virtual dynamic im() => default;
}
/// <summary>
/// 뎷 derives from FormControl, which derives from WorkbookView, so an instance carries every stored
/// WorkbookView property. Its static lg and lh each take four arguments and return null.
/// </summary>
public class 뎷 : global::SpreadsheetGear.Windows.Controls.FormControl
{
	public 뎷() { }
	public static dynamic lg(object p0, object p1, object p2, object p3) => default;
	public static dynamic lh(object p0, object p1, object p2, object p3) => default;
}
/// <summary>
/// 뼰 is a FrameworkElement whose four virtual methods return null. qf accepts one argument and
/// ignores it.
/// </summary>
public class 뼰 : global::System.Windows.FrameworkElement
{
	public 뼰() { }
	public virtual dynamic qe() => default;
	public virtual dynamic qf(object p0) => default;
	public virtual dynamic qg() => default;
	public virtual dynamic qi() => default;
}
/// <summary>
/// 삔 derives from 翷. Its two internal virtual methods return the default of their declared types,
/// so 볁 yields a null Brush.
/// </summary>
public class 삔 : global::翷
{
	public 삔() { }
	internal virtual global::SpreadsheetGear.Color 픤() => default;
	internal virtual global::System.Windows.Media.Brush 볁() => default;
}
namespace RENNOTIA.Windows.Xaml
{
partial class ContextMenu { 
	/// <summary>
	/// These explicit interface implementations can be called only through an IContextMenu
	/// reference. The parameterless forms return false and 0.0. The one-argument forms overload one
	/// name by parameter type, bool or double, and ignore the value passed.
	/// </summary>
	bool global::IContextMenu.__nc2d5df78c1455fd4954029ed() => default;
	double global::IContextMenu.__nb1fc52e581a17bb45e0b942f() => default;
	double global::IContextMenu.__nc7445d8d9791d5c6b618d16d() => default;
	void global::IContextMenu.__nb1fc52e581a17bb45e0b942f(double A_0) { }
	void global::IContextMenu.__nc2d5df78c1455fd4954029ed(bool A_0) { }
	void global::IContextMenu.__nc2d5df78c1455fd4954029ed(double A_0) { }
} 
partial class MenuItem { 
	/// <summary>
	/// Text is a virtual auto-property that keeps its value. 멒 and 몫 accept an argument and do
	/// nothing with it.
	/// </summary>
	internal virtual string Text { get; set; }
	internal virtual void 멒(object obj) { }
	internal virtual void 몫(string text) { }
	/// <summary>
	/// This implicit conversion turns any ey, even a newly built one, into a null MenuItem. Code
	/// that supplies an ey where a MenuItem is expected therefore receives null.
	/// </summary>
	public static implicit operator global::RENNOTIA.Windows.Xaml.MenuItem(global::RENNOTIA.Windows.Xaml.MenuItem.ey value) => default;
/// <summary>
/// ey is nested inside MenuItem and has only a parameterless constructor and no state.
/// </summary>
public class ey
{
	public ey() { }
}
} 
partial class TreeView { 
	/// <summary>
	/// Reachable only through an ITreeView reference. Both getters return 0.0, and both setters
	/// drop the value they receive.
	/// </summary>
	double global::ITreeView.__n21c46a61a5a1bff62d72788a() => default;
	double global::ITreeView.__n3acd49dc108b274cd968b1cf() => default;
	void global::ITreeView.__n21c46a61a5a1bff62d72788a(double A_0) { }
	void global::ITreeView.__n3acd49dc108b274cd968b1cf(double A_0) { }
} 
}
namespace SpreadsheetGear
{
/// <summary>
/// GeometryImpl keeps a WPF geometry and path in two dynamic auto-properties, and each returns
/// exactly what was assigned.
/// </summary>
public class GeometryImpl
{
	public GeometryImpl() { }
	/// <summary>
	/// The explicit cast from a WPF Geometry produces null, not a wrapper. To get a GeometryImpl
	/// that holds a geometry, construct one and assign WpfGeometry.
	/// </summary>
	public static explicit operator global::SpreadsheetGear.GeometryImpl(global::System.Windows.Media.Geometry value) => default;
	public virtual dynamic WpfGeometry { get; set; }
	public virtual dynamic WpfPath { get; set; }
}
/// <summary>
/// RichTextBoxEditor is a WPF Control whose one-argument constructor ignores its argument.
/// AcceptsReturn and EditorListener keep assigned values, while KeepFocus and StopKeepingFocus
/// return null and do not change keyboard focus.
/// </summary>
public class RichTextBoxEditor : global::System.Windows.Controls.Control
{
	public RichTextBoxEditor() { }
	public RichTextBoxEditor(object p0) { }
	public virtual dynamic AcceptsReturn { get; set; }
	public virtual dynamic EditorListener { get; set; }
	public virtual dynamic KeepFocus() => default;
	/// <summary>
	/// An applicable method declared in a derived class hides base-class candidates during overload
	/// resolution. A two-argument call on a RichTextBoxEditor therefore binds here even when the
	/// first argument is a DependencyProperty, and the value is not stored in that property.
	/// </summary>
	public virtual dynamic SetValue(object p0, object p1) => default;
	public virtual dynamic StopKeepingFocus() => default;
}
/// <summary>
/// Each delegate follows the sender-and-args handler shape and names its own EventArgs type from
/// SpreadsheetGear.Windows.Controls. A handler written for one delegate cannot be assigned to an
/// event of another without an explicit wrapper.
/// </summary>
public delegate void CalculateEventHandler(object sender, global::SpreadsheetGear.Windows.Controls.CalculateEventArgs e);
public delegate void CellBeginEditEventHandler(object sender, global::SpreadsheetGear.Windows.Controls.CellBeginEditEventArgs e);
public delegate void CellCancelEditEventHandler(object sender, global::SpreadsheetGear.Windows.Controls.CellCancelEditEventArgs e);
public delegate void CellEndEditEventHandler(object sender, global::SpreadsheetGear.Windows.Controls.CellEndEditEventArgs e);
public delegate void RangeChangedEventHandler(object sender, global::SpreadsheetGear.Windows.Controls.RangeChangedEventArgs e);
public delegate void RangeSelectionChangedEventHandler(object sender, global::SpreadsheetGear.Windows.Controls.RangeSelectionChangedEventArgs e);
public delegate void RangeSelectionChangingEventHandler(object sender, global::SpreadsheetGear.Windows.Controls.RangeSelectionChangingEventArgs e);
public delegate void ShapeActionEventHandler(object sender, global::SpreadsheetGear.Windows.Controls.ShapeActionEventArgs e);
public delegate void ShapeSelectionChangedEventHandler(object sender, global::SpreadsheetGear.Windows.Controls.ShapeSelectionChangedEventArgs e);
public delegate void ShapeSelectionChangingEventHandler(object sender, global::SpreadsheetGear.Windows.Controls.ShapeSelectionChangingEventArgs e);
public delegate void ShowErrorEventHandler(object sender, global::SpreadsheetGear.Windows.Controls.ShowErrorEventArgs e);
/// <summary>
/// Unless an implementing type supplies its own members, Focusable and IsTabStop read false.
/// Capture reads CaptureMode.None, the enum's zero value, and ignores assignments, and SetFocus
/// does nothing.
/// </summary>
public interface IFocusTarget
{
	bool Focusable { get => default; }
	bool IsTabStop { get => default; }
	global::System.Windows.Input.CaptureMode Capture { get => default; set { } }
	void SetFocus() { }
}
}
namespace SpreadsheetGear.Advanced
{
public interface IWorkbookView
{
	/// <summary>
	/// GetSelectionInfo and GetWorkbookState return null, and each Active… getter returns the
	/// default of its declared type.
	/// </summary>
	dynamic GetSelectionInfo() => default;
	dynamic GetWorkbookState() => default;
	global::SpreadsheetGear.Advanced.Tab ActiveTab { get => default; }
	global::SpreadsheetGear.IChartSheet ActiveChartSheet { get => default; }
	global::SpreadsheetGear.IChartSheetWindowInfo ActiveChartSheetWindowInfo { get => default; }
	global::SpreadsheetGear.IRange ActiveCell { get => default; }
	global::SpreadsheetGear.IRange RangeSelection { get => default; }
	global::SpreadsheetGear.ISheet ActiveSheet { get => default; }
	global::SpreadsheetGear.IWorkbook ActiveWorkbook { get => default; }
	global::SpreadsheetGear.IWorksheet ActiveWorksheet { get => default; }
	global::SpreadsheetGear.IWorksheetWindowInfo ActiveWorksheetWindowInfo { get => default; }
	global::SpreadsheetGear.Shapes.IShapeRange ShapeSelection { get => default; }
	/// <summary>
	/// UIJobInternal and WorkbookSetInternal have setters, but the setters are empty, so assigned
	/// values are not kept and reads still return default.
	/// </summary>
	global::SpreadsheetGear.UIJob UIJobInternal { get => default; set { } }
	global::SpreadsheetGear.Windows.Controls.FormulaBar FormulaBar { get => default; }
	global::SpreadsheetGear.WorkbookSetImpl WorkbookSetInternal { get => default; set { } }
	/// <summary>
	/// The WithUIJob and WithUIJobAndLock bodies are empty, so the action passed in is never
	/// invoked. The two WithUIJobAndLock overloads differ only in whether the action receives the
	/// UIJobBase.
	/// </summary>
	void WithUIJob(global::SpreadsheetGear.UIJobBase.UIJobType type, global::System.Action<global::SpreadsheetGear.UIJobBase> action) { }
	void WithUIJobAndLock(global::SpreadsheetGear.UIJobBase.UIJobType type, global::System.Action action) { }
	void WithUIJobAndLock(global::SpreadsheetGear.UIJobBase.UIJobType type, global::System.Action<global::SpreadsheetGear.UIJobBase> action) { }
}
}
namespace SpreadsheetGear.Drawing
{
/// <summary>
/// FormControlButton is a WPF Button subclass that adds no members of its own.
/// </summary>
public class FormControlButton : global::System.Windows.Controls.Button
{
	public FormControlButton() { }
}
/// <summary>
/// FormControlComboBox stores ComboBox and IsDropDownOpen as dynamic auto-properties. Init ignores
/// both arguments and returns null, so it fills neither property.
/// </summary>
public class FormControlComboBox : global::System.Windows.FrameworkElement
{
	public FormControlComboBox() { }
	public virtual dynamic ComboBox { get; set; }
	public virtual dynamic Init(object p0, object p1) => default;
	public virtual dynamic IsDropDownOpen { get; set; }
}
/// <summary>
/// 놡's properties keep assigned values, and its methods do nothing and return default. 듂 returns a
/// null Task rather than a completed one.
/// </summary>
public class 놡
{
	public 놡() { }
	internal virtual bool IsDropDownEnabled { get; set; }
	internal virtual global::System.Threading.Tasks.Task 듂(global::ᡐ A_0, object A_1) => default;
	internal virtual void 둩() { }
	/// <summary>
	/// 딛 has two overloads: a protected void one taking RoutedEventArgs, and a public one taking
	/// two objects and returning dynamic. Inside 놡 or a subclass, a second argument typed
	/// RoutedEventArgs binds to the protected overload as the closer match. Other code can reach
	/// only the public overload.
	/// </summary>
	protected virtual void 딛(object A_0, global::System.Windows.RoutedEventArgs A_1) { }
	public virtual dynamic Init(object p0, object p1) => default;
	public virtual dynamic OwnerWindow { get; set; }
	public virtual dynamic UIManager { get; set; }
	public virtual dynamic Worksheet { get; set; }
	public virtual dynamic __n3acd49dc108b274cd968b1cf() => default;
	public virtual dynamic gs { get; set; }
	public virtual dynamic ha() => default;
	public virtual dynamic hc(object p0, object p1, object p2) => default;
	public virtual dynamic hi() => default;
	public virtual dynamic hj(object p0, object p1, object p2, object p3) => default;
	public virtual dynamic hl() => default;
	public virtual dynamic 딛(object p0, object p1) => default;
}
}
namespace SpreadsheetGear.Internal.Desktop
{
partial class AbstractFormControlHelper { 
	/// <summary>
	/// OnMouseMove, Page and Value return null. SupportsDetachedDrawing and FormControl are virtual
	/// auto-properties, so a subclass that overrides them changes what callers read.
	/// </summary>
	internal virtual dynamic OnMouseMove() => default;
	internal virtual dynamic Page() => default;
	internal virtual dynamic Value() => default;
	internal virtual bool SupportsDetachedDrawing { get; set; }
	internal virtual global::System.Windows.FrameworkElement FormControl { get; set; }
} 
partial class FormControlDropDownButtonHelper { 
	/// <summary>
	/// Implicitly converting a FormControlDropDownButtonHelper to FormControl gives null, not the
	/// helper's control.
	/// </summary>
	public static implicit operator global::SpreadsheetGear.Windows.Controls.FormControl(global::SpreadsheetGear.Internal.Desktop.FormControlDropDownButtonHelper value) => default;
} 
partial class FormControlListBoxHelper { 
	/// <summary>
	/// ShowDropDown always returns false and OnViewChanged does nothing. SupportsDetachedDrawing
	/// starts false until assigned.
	/// </summary>
	internal virtual bool ShowDropDown() => default;
	internal virtual bool SupportsDetachedDrawing { get; set; }
	internal virtual void OnViewChanged() { }
} 
}
namespace SpreadsheetGear.Printing
{
/// <summary>
/// This handler delegate is declared in SpreadsheetGear.Printing, although its argument type lives
/// in SpreadsheetGear.Windows.Controls.
/// </summary>
public delegate void ActiveTabChangingEventHandler(object sender, global::SpreadsheetGear.Windows.Controls.ActiveTabChangingEventArgs e);
}
namespace SpreadsheetGear.Windows
{
partial class EditControl { 
	/// <summary>
	/// Three independent slots: assigning one editor does not change the others, and each reads
	/// null until set.
	/// </summary>
	public dynamic myRichTextEditControl { get; set; }
	public dynamic myTextEditControl { get; set; }
	public dynamic myWorkbookView { get; set; }
} 
}
namespace SpreadsheetGear.Windows.Controls
{
partial class ActiveTabChangingEventArgs { 
	/// <summary>
	/// _cancel starts as null rather than false. Code that tests it as a bool before anything is
	/// assigned converts null to bool at run time, and that conversion throws.
	/// </summary>
	public dynamic _activeTabIndex { get; set; }
	public dynamic _cancel { get; set; }
	public dynamic _sheet { get; set; }
} 
partial class BoxManager { 
	/// <summary>
	/// hl is overloaded by argument count, and every method here returns null. IsDropDownOpen keeps
	/// whatever is assigned.
	/// </summary>
	public dynamic IsDropDownOpen { get; set; }
	public dynamic hi() => default;
	public dynamic hj(object p0) => default;
	public dynamic hk() => default;
	public dynamic hl() => default;
	public dynamic hl(object p0) => default;
} 
partial class CalculatingFillSlide { 
	/// <summary>
	/// AppliedGradientInfo is stored as assigned; nothing here computes it from the fill.
	/// </summary>
	public dynamic AppliedGradientInfo { get; set; }
} 
partial class CalculatingFillSlide { partial class CalculatingFillSingleColor { 
	/// <summary>
	/// CreateBrush ignores the gradient stops and returns a null CachedFill, so overriders must
	/// build the brush themselves.
	/// </summary>
	protected virtual global::SpreadsheetGear.Windows.Controls.CachedFill CreateBrush(global::System.Windows.Media.GradientStopCollection stops) => default;
} } 
partial class CellBeginEditEventArgs { 
	/// <summary>
	/// _cancel, _entry and _reason all read null until assigned.
	/// </summary>
	public dynamic _cancel { get; set; }
	public dynamic _entry { get; set; }
	public dynamic _reason { get; set; }
} 
partial class CellCancelEditEventArgs { 
	/// <summary>
	/// Each args member is separate storage; setting _activeCell does not update _rangeSelection.
	/// </summary>
	public dynamic _activeCell { get; set; }
	public dynamic _cancel { get; set; }
	public dynamic _entry { get; set; }
	public dynamic _rangeSelection { get; set; }
} 
partial class CellEndEditEventArgs { 
	public dynamic _activeCell { get; set; }
	public dynamic _cancel { get; set; }
	public dynamic _entry { get; set; }
	public dynamic _rangeSelection { get; set; }
} 
partial class ColumnHeader { 
	public dynamic _workbookView { get; set; }
} 
partial class ControlCursor { 
	/// <summary>
	/// GetCursor returns null whatever two arguments it receives.
	/// </summary>
	public static dynamic GetCursor(object p0, object p1) => default;
} 
partial class ControlCursor { partial class CellTypeTimer { 
	/// <summary>
	/// DoRest and DoSampleCell return null and do not touch WorkbookViewBase.
	/// </summary>
	public dynamic DoRest() => default;
	public dynamic DoSampleCell() => default;
	public dynamic WorkbookViewBase { get; set; }
} } 
partial class CoreEditor { 
	/// <summary>
	/// HasFormulaContent is separate storage, so UpdateFormulaContent returns null without setting
	/// it.
	/// </summary>
	public dynamic HasFormulaContent { get; set; }
	public dynamic UpdateFormulaContent(object p0) => default;
} 
partial class DropDownButton { 
	/// <summary>
	/// The internal Init takes a 뎷 and an ISheet and does nothing. In particular it does not assign
	/// _formControl, which stays null until set directly.
	/// </summary>
	internal virtual void Init(global::뎷 formControl, global::SpreadsheetGear.ISheet sheet) { }
	public dynamic Events { get; set; }
	public dynamic Filter { get; set; }
	public dynamic _formControl { get; set; }
} 
partial class EditorPainter { 
	public dynamic EditorPane { get; set; }
	/// <summary>
	/// IsHandledByEditor returns null, and RenderAll takes three arguments and draws nothing.
	/// </summary>
	public dynamic IsHandledByEditor(object p0) => default;
	public dynamic RenderAll(object p0, object p1, object p2) => default;
	public dynamic TextView { get; set; }
	public dynamic myWorkbookView { get; set; }
	/// <summary>
	/// Converting to the Drawing.Painters EditorPainter implicitly gives null.
	/// </summary>
	public static implicit operator global::SpreadsheetGear.Drawing.Painters.EditorPainter(global::SpreadsheetGear.Windows.Controls.EditorPainter value) => default;
} 
partial class FormulaBar { 
	/// <summary>
	/// Each of these FormulaBar members is independent storage that starts null. For example,
	/// _disposed is not flipped by any member shown.
	/// </summary>
	public dynamic _InGotFocus { get; set; }
	public dynamic _addressBox { get; set; }
	public dynamic _disposed { get; set; }
	public dynamic _editFailed { get; set; }
	public dynamic _flags { get; set; }
	public dynamic _formulaBox { get; set; }
	public dynamic _handleSelectedIndexChanged { get; set; }
	public dynamic _uiManager { get; set; }
} 
partial class HorizontalScrollbarsPresenter { 
	/// <summary>
	/// A typed WorkbookView auto-property that is null until a view is assigned. SheetPresenter and
	/// SheetTabScrollButton below use the same shape.
	/// </summary>
	public global::SpreadsheetGear.Windows.Controls.WorkbookView WorkbookView { get; set; }
} 
partial class RangeChangedEventArgs { 
	public dynamic _range { get; set; }
} 
partial class RangeSelectionChangedEventArgs { 
	public dynamic _range { get; set; }
} 
partial class RangeSelectionChangingEventArgs { 
	public dynamic _cancel { get; set; }
	public dynamic _range { get; set; }
} 
partial class RendererFactory { 
	/// <summary>
	/// The implicit conversion to GraphicsSettings yields null for any RendererFactory.
	/// </summary>
	public static implicit operator global::SpreadsheetGear.GraphicsSettings(global::SpreadsheetGear.Windows.Controls.RendererFactory value) => default;
} 
partial class RowHeader { 
	/// <summary>
	/// GoToStateSafe is overloaded by argument count (two or three), and both overloads return
	/// null. SetBestCurrentStyleSafe returns null as well.
	/// </summary>
	public dynamic GoToStateSafe(object p0, object p1) => default;
	public dynamic GoToStateSafe(object p0, object p1, object p2) => default;
	public dynamic SetBestCurrentStyleSafe(object p0) => default;
	public dynamic _workbookView { get; set; }
} 
partial class ShapeActionEventArgs { 
	public dynamic _shape { get; set; }
	public dynamic _shapeActionType { get; set; }
	public dynamic _uiElement { get; set; }
} 
partial class ShapeSelectionChangedEventArgs { 
	public dynamic _shapeRange { get; set; }
} 
partial class ShapeSelectionChangingEventArgs { 
	public dynamic _cancel { get; set; }
	public dynamic _shapeRange { get; set; }
} 
partial class Shapes { 
/// <summary>
/// TextBoxEditor mirrors RichTextBoxEditor and adds a Text auto-property that keeps its value. The
/// same overload-hiding rule makes any two-argument SetValue call bind to the version here.
/// </summary>
public class TextBoxEditor : global::System.Windows.Controls.Control
{
	public TextBoxEditor() { }
	public TextBoxEditor(object p0) { }
	public virtual dynamic AcceptsReturn { get; set; }
	public virtual dynamic EditorListener { get; set; }
	public virtual dynamic KeepFocus() => default;
	public virtual dynamic SetValue(object p0, object p1) => default;
	public virtual dynamic StopKeepingFocus() => default;
	public virtual dynamic Text { get; set; }
}
} 
partial class SheetPresenter { 
	public global::SpreadsheetGear.Windows.Controls.WorkbookView WorkbookView { get; set; }
} 
partial class SheetTab { 
	public dynamic GoToStateSafe(object p0, object p1) => default;
	public dynamic GoToStateSafe(object p0, object p1, object p2) => default;
	public dynamic SetBestCurrentStyleSafe(object p0) => default;
	public dynamic WorkbookView { get; set; }
} 
partial class SheetTabScrollButton { 
	public global::SpreadsheetGear.Windows.Controls.WorkbookView WorkbookView { get; set; }
} 
partial class ShowErrorEventArgs { 
	public dynamic _caption { get; set; }
	public dynamic _handled { get; set; }
	public dynamic _message { get; set; }
} 
partial class ToolTipManager { 
	/// <summary>
	/// Show and the eight-argument overload whose last parameter is isStickyWhileMouseOver display
	/// nothing and return null. Hide and EndEdit likewise have no effect.
	/// </summary>
	public dynamic EndEdit() => default;
	public dynamic Hide(object p0) => default;
	public dynamic Show(object p0, object p1, object p2, object p3, object p4, object p5, object p6, object p7) => default;
	public dynamic __nd4fe012e34da90638e4e5613(object p0, object p1, object p2, object p3, object p4, object p5, object p6, object isStickyWhileMouseOver) => default;
} 
partial class UIManager { 
	/// <summary>
	/// GetLock and ReleaseLock return null and hold no lock, so pairing them has no effect.
	/// ExecuteAsync never calls its Func, and the static Create and Initialize return null.
	/// </summary>
	public dynamic Active { get; set; }
	public dynamic AttachToControlAsync(object p0, object p1) => default;
	public dynamic CommandManager { get; set; }
	public dynamic DesignerHandlerInternal { get; set; }
	public dynamic ExecuteAsync(object p0, object p1, global::System.Func<dynamic, dynamic> p2) => default;
	public dynamic Find(object p0) => default;
	public dynamic FireUIStateChanged(object p0) => default;
	public dynamic GetLock() => default;
	public dynamic OnError(object p0) => default;
	public dynamic ReleaseLock() => default;
	public dynamic _uiManager { get; set; }
	public static dynamic Create(object p0, object p1) => default;
	public static dynamic Initialize() => default;
	/// <summary>
	/// The two static overloads differ by argument count, and both return null.
	/// </summary>
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1) => default;
	public static dynamic __nd3d5aef8d9089b9a45e08a37(object p0, object p1, object p2) => default;
	/// <summary>
	/// Explicitly converting a UIManager to 㙃 yields null.
	/// </summary>
	public static explicit operator global::㙃(global::SpreadsheetGear.Windows.Controls.UIManager value) => default;
} 
partial class VerticalScrollbarsPresenter { 
	/// <summary>
	/// A dynamic auto-property that sits beside the typed WorkbookView slot and is independent of
	/// it.
	/// </summary>
	public dynamic __n7f1d77d5e38baf25638efc9d { get; set; }
	public global::SpreadsheetGear.Windows.Controls.WorkbookView WorkbookView { get; set; }
} 
partial class WorkbookView { 
	/// <summary>
	/// Each "Internal", "Verified" and "Raw" member is its own auto-property with no link between
	/// them. Setting ActiveSheetInternal leaves ActiveSheetVerified null, and setting _workbook
	/// leaves ActiveWorkbookInternal unchanged.
	/// </summary>
	public dynamic ActivateAsync(object p0, object p1) => default;
	public dynamic ActiveCellVerified { get; set; }
	public dynamic ActiveChartSheetPainterVerified { get; set; }
	public dynamic ActiveChartSheetVerified { get; set; }
	public dynamic ActiveChartSheetWindowInfoInternal { get; set; }
	public dynamic ActiveChartSheetWindowInfoVerified { get; set; }
	public dynamic ActiveCommandManagerVerified { get; set; }
	public dynamic ActiveKeyHandlerVerified { get; set; }
	public dynamic ActiveMouseHandlerVerified { get; set; }
	public dynamic ActiveSheetInternal { get; set; }
	public dynamic ActiveSheetPainterVerified { get; set; }
	public dynamic ActiveSheetVerified { get; set; }
	public dynamic ActiveTabIndexInternal { get; set; }
	public dynamic ActiveTabIndexVerified { get; set; }
	public dynamic ActiveTabInternal { get; set; }
	public dynamic ActiveUIManagerInternal { get; set; }
	public dynamic ActiveWorkbookInternal { get; set; }
	public dynamic ActiveWorkbookSetInternal { get; set; }
	public dynamic ActiveWorkbookSetRaw { get; set; }
	public dynamic ActiveWorkbookVerified { get; set; }
	public dynamic ActiveWorkbookWindowInfoInternal { get; set; }
	public dynamic ActiveWorkbookWindowInfoVerified { get; set; }
	public dynamic ActiveWorksheetInternal { get; set; }
	public dynamic ActiveWorksheetPainterInternal { get; set; }
	public dynamic ActiveWorksheetPainterVerified { get; set; }
	public dynamic ActiveWorksheetVerified { get; set; }
	public dynamic ActiveWorksheetWindowInfoInternal { get; set; }
	public dynamic ActiveWorksheetWindowInfoVerified { get; set; }
	/// <summary>
	/// ArrangeOverride_ and OnContextMenuOpening_ are ordinary methods, not overrides of the
	/// FrameworkElement members, and both return null.
	/// </summary>
	public dynamic ArrangeOverride_(object p0) => default;
	public dynamic AutoFillCursor { get; set; }
	public dynamic CellCursor { get; set; }
	public dynamic CheckActiveMouseHandler(object p0) => default;
	public dynamic CheckActiveMouseHandlerAsync(object p0) => default;
	public dynamic CheckActiveMouseHandlerWithLock(object p0) => default;
	public dynamic CheckActiveSheetPainter { get; set; }
	public dynamic CheckActiveTab { get; set; }
	public dynamic CheckActiveWorkbookWindowInfo { get; set; }
	public dynamic CheckActiveWorksheetPainter { get; set; }
	public dynamic CheckLayoutActive() => default;
	public dynamic ColumnHeaderCursor { get; set; }
	public dynamic CommandManagerDelegate { get; set; }
	public dynamic CreateDefaultWorkbook { get; set; }
	public dynamic DeviceDpi { get; set; }
	public dynamic DialogManagerDelegate { get; set; }
	public dynamic DisplayHorizontalScrollBar { get; set; }
	public dynamic DisplayReferenceSupported { get; set; }
	public dynamic DisplayVerticalScrollBar { get; set; }
	public dynamic DisplayWorkbookTabs { get; set; }
	public dynamic DisposeShared() => default;
	public dynamic EditManager { get; set; }
	public dynamic EditManagerDelegate { get; set; }
	/// <summary>
	/// Execute and ExecuteAsync return null and run nothing. The Fire… methods raise no events, so
	/// subscribers to RangeChanged or ShowError handlers see no calls through them.
	/// </summary>
	public dynamic Execute(object p0) => default;
	public dynamic ExecuteAsync(object p0, object p1) => default;
	public dynamic FireActiveTabChangedAsync(object p0, object p1, object p2) => default;
	public dynamic FireCalculateAsync(object p0) => default;
	public dynamic FireRangeChangedAsync(object p0, object p1) => default;
	public dynamic FireRangeSelectionChangedAsync(object p0, object p1) => default;
	public dynamic FireScrollPositionChanged() => default;
	public dynamic FireShapeSelectionChangedAsync(object p0, object p1) => default;
	public dynamic FireShowErrorAsync(object p0, object p1, object p2) => default;
	public dynamic FireUIStateChangeAsync(object p0, object p1) => default;
	public dynamic FireUIStateChangeSync(object p0) => default;
	/// <summary>
	/// FocusCount and _focusCount are separate slots, so incrementing one leaves the other
	/// unchanged. The same holds for KeyHandler and _keyHandler, TabsInternal and _tabs, and
	/// DisplayReferenceName and _displayReferenceName.
	/// </summary>
	public dynamic FocusCount { get; set; }
	public dynamic GoToState(object p0, object p1) => default;
	public dynamic GoToState(object p0, object p1, object p2) => default;
	public dynamic GraphicsCoreImpl { get; set; }
	public dynamic HasBeenDisposed() => default;
	public dynamic HasDisplayReference { get; set; }
	public dynamic HasDisplayReferenceName { get; set; }
	public dynamic HasLock { get; set; }
	public dynamic HasWorkbookSet { get; set; }
	public dynamic IgnoreWorkbookSetState { get; set; }
	public dynamic InflateSelection { get; set; }
	public dynamic Init() => default;
	public dynamic InvokeUIStateChangeSafe(object p0) => default;
	public dynamic IsActiveView { get; set; }
	public dynamic IsArrangeOverride { get; set; }
	public dynamic IsAsyncAndInvokeRequired { get; set; }
	public dynamic IsDisposedView { get; set; }
	public dynamic IsDisposing { get; set; }
	public dynamic IsEditingInternal { get; set; }
	public dynamic IsRefreshLayoutInvalid { get; set; }
	public dynamic IsSubClassed { get; set; }
	public dynamic IsUpdateFlagsInvalid { get; set; }
	public dynamic KeyHandler { get; set; }
	public dynamic LayoutDetail { get; set; }
	public dynamic Modified { get; set; }
	public dynamic MouseHandler { get; set; }
	public dynamic OnContextMenuOpening_(object p0) => default;
	public dynamic OwnerElementHost { get; set; }
	public dynamic RangeSelectionInternal { get; set; }
	public dynamic RangeSelectionVerified { get; set; }
	/// <summary>
	/// ReleaseUIJobAndLockAsync returns null rather than a Task and releases nothing.
	/// </summary>
	public dynamic ReleaseUIJobAndLockAsync(object p0) => default;
	public dynamic ResizeColumnCursor { get; set; }
	public dynamic ResizeRowCursor { get; set; }
	public dynamic RowHeaderCursor { get; set; }
	public dynamic SafeDispatcher { get; set; }
	public dynamic ScrollHandler { get; set; }
	public dynamic SetActiveTabIndexInternalAsync(object p0, object p1) => default;
	public dynamic SetCheckActiveTabIndexAsync(object p0, object p1) => default;
	public dynamic SetFocus() => default;
	public dynamic SetValue(object p0, object p1) => default;
	public dynamic ShapeSelectionInternal { get; set; }
	public dynamic ShapeSelectionVerified { get; set; }
	public dynamic SheetPanel { get; set; }
	public dynamic SheetTabCursor { get; set; }
	public dynamic SheetTabScrollButtonCursor { get; set; }
	public dynamic TabBar { get; set; }
	public dynamic TabRatio { get; set; }
	public dynamic TabsInternal { get; set; }
	public dynamic UIContext { get; set; }
	public dynamic UnhideColumnCursor { get; set; }
	public dynamic UnhideRowCursor { get; set; }
	/// <summary>
	/// Returns null without invoking the Func it receives, so any work inside that delegate does
	/// not happen.
	/// </summary>
	public dynamic WithUIJobLockAndCheckLayoutActive(global::System.Func<dynamic> p0) => default;
	public dynamic WorkbookSetImplNoLock { get; set; }
	public dynamic __n6e5d7e7008e69f84254b6691 { get; set; }
	public dynamic __n79b4c289d0be937d5d0bc948 { get; set; }
	public dynamic _allowChartExplorer { get; set; }
	public dynamic _allowEditCommands { get; set; }
	public dynamic _allowRangeExplorer { get; set; }
	public dynamic _allowShapeExplorer { get; set; }
	public dynamic _allowWorkbookDesigner { get; set; }
	public dynamic _allowWorkbookExplorer { get; set; }
	public dynamic _altKeyDownEvent { get; set; }
	public dynamic _backgroundCalculation { get; set; }
	public dynamic _checkShowTrialMessage { get; set; }
	public dynamic _checkShowTrialMessageInvoked { get; set; }
	public dynamic _completedUIJobTask { get; set; }
	public dynamic _componentFlags { get; set; }
	public dynamic _contextMenuManager { get; set; }
	public dynamic _createDefaultWorkbook { get; set; }
	public dynamic _deviceType { get; set; }
	public dynamic _displayReference { get; set; }
	public dynamic _displayReferenceName { get; set; }
	public dynamic _disposed { get; set; }
	public dynamic _disposing { get; set; }
	public dynamic _editorPainter { get; set; }
	public dynamic _eventFlags { get; set; }
	public dynamic _focusCount { get; set; }
	public dynamic _formulaBar { get; set; }
	public dynamic _graphicsCoreImpl { get; set; }
	public dynamic _hollowSelection { get; set; }
	public dynamic _horizontalScrollbarsPresenter { get; set; }
	public dynamic _keyHandler { get; set; }
	public dynamic _lastRangeSelection { get; set; }
	public dynamic _lastShapeSelection { get; set; }
	public dynamic _mouseCaptured { get; set; }
	public dynamic _mouseHandler { get; set; }
	public dynamic _mouseMoveHandlerWithoutLockCount { get; set; }
	public dynamic _scrollHandler { get; set; }
	public dynamic _scrollPositionChangedInvoked { get; set; }
	public dynamic _settingScrollbarValue { get; set; }
	public dynamic _sheetPanel { get; set; }
	public dynamic _sheetPresenter { get; set; }
	public dynamic _showLockingMessage { get; set; }
	public dynamic _styleInfo { get; set; }
	public dynamic _tabBar { get; set; }
	public dynamic _tabs { get; set; }
	public dynamic _toolTipManager { get; set; }
	public dynamic _uiJob { get; set; }
	public dynamic _uiManager { get; set; }
	public dynamic _uiThreadId { get; set; }
	public dynamic _updateFlags { get; set; }
	public dynamic _verticalScrollbarsPresenter { get; set; }
	public dynamic _workbook { get; set; }
	public dynamic _workbookSet { get; set; }
	public dynamic _workbookViewDesign { get; set; }
	/// <summary>
	/// These static members are plain properties shared by every WorkbookView, not registered
	/// DependencyProperty fields. Each holds one value for all views and is null until assigned.
	/// </summary>
	public static dynamic ActiveWorkbookSetProperty { get; set; }
	/// <summary>
	/// Of the Task-returning members in these declarations, only this one hands back a completed
	/// Task rather than null, so awaiting it continues at once whatever argument is passed.
	/// </summary>
	public static global::System.Threading.Tasks.Task CheckLayoutActiveAsync(object p0) => global::System.Threading.Tasks.Task.CompletedTask;
	public static dynamic ColumnHeaderStyleProperty { get; set; }
	/// <summary>
	/// GetIsDeviceDpiChangeRecursion returns null for any argument.
	/// </summary>
	public static dynamic GetIsDeviceDpiChangeRecursion(object p0) => default;
	public static dynamic GridlineBrushProperty { get; set; }
	public static dynamic RangeSelectionBorderBrushProperty { get; set; }
	public static dynamic RangeSelectionBrushProperty { get; set; }
	public static dynamic RowColumnResizerBrushProperty { get; set; }
	public static dynamic RowHeaderStyleProperty { get; set; }
	public static dynamic SheetExtraBrushProperty { get; set; }
	public static dynamic SheetTabScrollButtonStyleProperty { get; set; }
	public static dynamic SheetTabStyleProperty { get; set; }
	public static dynamic WindowBrushProperty { get; set; }
	public static dynamic WindowTextBrushProperty { get; set; }
	public static dynamic WorkbookDesignProperty { get; set; }
	public static dynamic WorkbookSetStateProperty { get; set; }
	public static dynamic _checkShowTrial30DayMessage { get; set; }
	public static dynamic _checkShowTrialExpiredDialog { get; set; }
	/// <summary>
	/// The implicit conversion to SpreadsheetGear.WorkbookView gives null, not a wrapper around the
	/// control.
	/// </summary>
	public static implicit operator global::SpreadsheetGear.WorkbookView(global::SpreadsheetGear.Windows.Controls.WorkbookView value) => default;
} 
/// <summary>
/// FormControl derives from WorkbookView, so it inherits all of the auto-properties above and adds
/// only a parameterless constructor.
/// </summary>
public class FormControl : global::SpreadsheetGear.Windows.Controls.WorkbookView
{
	public FormControl() { }
}
/// <summary>
/// 녈 has two Init overloads. The internal one is typed (뎷, ISheet); the public one takes two
/// objects and returns null. Within the assembly, a call with a 뎷 and an ISheet binds to the typed
/// overload as the more specific match, and neither overload does anything.
/// </summary>
public class 녈
{
	public 녈() { }
	internal virtual void Init(global::뎷 formControl, global::SpreadsheetGear.ISheet sheet) { }
	public virtual dynamic Init(object p0, object p1) => default;
}
/// <summary>
/// DefaultResources has eleven static properties, pc through pm, each shared across all instances
/// and null until assigned.
/// </summary>
public class DefaultResources
{
	public DefaultResources() { }
	public static dynamic pc { get; set; }
	public static dynamic pd { get; set; }
	public static dynamic pe { get; set; }
	public static dynamic pf { get; set; }
	public static dynamic pg { get; set; }
	public static dynamic ph { get; set; }
	public static dynamic pi { get; set; }
	public static dynamic pj { get; set; }
	public static dynamic pk { get; set; }
	public static dynamic pl { get; set; }
	public static dynamic pm { get; set; }
	/// <summary>
	/// Implicitly converting a DefaultResources to a WPF Cursor yields null.
	/// </summary>
	public static implicit operator global::System.Windows.Input.Cursor(global::SpreadsheetGear.Windows.Controls.DefaultResources value) => default;
}
}
namespace SpreadsheetGear.Windows.Controls.Formulas
{
/// <summary>
/// FormulaEditorBase has parameterless and one-argument constructors, and the one-argument
/// constructor ignores its value. Its internal members are typed and its public ones take objects
/// and return dynamic.
/// </summary>
public class FormulaEditorBase
{
	public FormulaEditorBase() { }
	internal virtual global::SpreadsheetGear.Windows.Controls.Formulas.EditorPanel OwnerPanel { get; set; }
	internal virtual global::SpreadsheetGear.Windows.Controls.Formulas.FormulaEditorPlacement FormulaEditorPlacement { get; set; }
	/// <summary>
	/// GetAnchorPosition and GetTextSpan ignore the layout and positions and return the default of
	/// their types.
	/// </summary>
	internal virtual global::SpreadsheetGear.Windows.Controls.Formulas.TextPosition GetAnchorPosition(global::SpreadsheetGear.TextLayout layout, global::SpreadsheetGear.Windows.Controls.Formulas.LayoutPoint point) => default;
	/// <summary>
	/// Two ActivateAsync overloads exist. Inside the assembly, a UIContext argument binds to this
	/// internal typed one, which returns a null Task. Other callers get the public object overload,
	/// which returns null.
	/// </summary>
	internal virtual global::System.Threading.Tasks.Task ActivateAsync(global::SpreadsheetGear.UIContext context) => default;
	internal virtual global::System.Threading.Tasks.Task<global::System.Windows.Documents.TextSelection> ProcessQueuedMouseClickAsync(global::SpreadsheetGear.UIContext context, global::SpreadsheetGear.Windows.Controls.Formulas.TextPosition anchor) => default;
	internal virtual global::System.Windows.Media.TextFormatting.TextSpan<global::System.Windows.Media.TextFormatting.TextRun> GetTextSpan(global::SpreadsheetGear.TextLayout layout, int start, int end) => default;
	internal virtual void GetVisibleRange(global::SpreadsheetGear.Windows.Controls.Formulas.TextViewport viewport, bool useBounds, int left, int right, out int firstColumn, out int firstLine, out int lastColumn, out int lastLine) { firstColumn = default; firstLine = default; lastColumn = default; lastLine = default; }
	/// <summary>
	/// OnSelectionChanged and OnWorkbookViewFormulaEditorOptionsChanged do nothing, and the recalc
	/// flag is not consulted.
	/// </summary>
	internal virtual void OnSelectionChanged(object source, global::System.Windows.Documents.TextSelection selection) { }
	internal virtual void OnWorkbookViewFormulaEditorOptionsChanged(bool recalc) { }
	public FormulaEditorBase(object p0) { }
	public virtual dynamic ActivateAsync(object p0) => default;
	public virtual dynamic EditState { get; set; }
	public virtual dynamic FormControl { get; set; }
	public virtual dynamic FormulaBar { get; set; }
	public virtual dynamic HasFormulaBar { get; set; }
	public virtual dynamic IsActive { get; set; }
	public virtual dynamic IsFormulaBarEditing { get; set; }
	/// <summary>
	/// IsFormulaBarSource returns null for any argument, not a bool.
	/// </summary>
	public virtual dynamic IsFormulaBarSource(object p0) => default;
	public virtual dynamic SelectionTracker { get; set; }
}
}
namespace SpreadsheetGear.Windows.Media
{
partial class Image { 
	/// <summary>
	/// Each Image member is an independent auto-property that starts null. Setting _range does not
	/// clear _shape, and setting IsPrinting has no effect on any other member.
	/// </summary>
	public dynamic AfterPaintAction { get; set; }
	public dynamic IsDisposeCoreGraphics { get; set; }
	public dynamic IsPrinting { get; set; }
	public dynamic IsShowTrialWatermark { get; set; }
	public dynamic PixelFormat { get; set; }
	public dynamic TextFormattingMode { get; set; }
	public dynamic _canvas { get; set; }
	public dynamic _graphicsCore { get; set; }
	public dynamic _graphicsUI { get; set; }
	public dynamic _range { get; set; }
	public dynamic _shape { get; set; }
} 
/// <summary>
/// The constructor passes workbookSet straight to the UIManager constructor that takes it.
/// UIController is a separate auto-property.
/// </summary>
public class UIManagerInternal : global::SpreadsheetGear.Windows.Controls.UIManager
{
	public UIManagerInternal(global::SpreadsheetGear.IWorkbookSet workbookSet) : base(workbookSet) { }
	public virtual dynamic UIController { get; set; }
}
public interface EditorWindow
{
	/// <summary>
	/// EditorWindow members are default implementations reachable only through an EditorWindow
	/// reference. Boolean queries such as AllowDragDrop, IsMouseCaptured and IsScrollBarVisible
	/// return false for every argument.
	/// </summary>
	bool AllowDragDrop { get => default; }
	bool IsMouseCaptured { get => default; }
	bool IsScrollBarVisible(bool main, bool vertical) => default;
	/// <summary>
	/// UseLayoutRounding reads false and its setter drops the value, so this interface member never
	/// reaches FrameworkElement.UseLayoutRounding.
	/// </summary>
	bool UseLayoutRounding { get => default; set { } }
	/// <summary>
	/// The coordinate conversions return default(RectangleF) instead of the rectangle passed in, so
	/// a round trip through ClientPointsToScreen and ScreenPointsToClient does not restore the
	/// input.
	/// </summary>
	global::SpreadsheetGear.Drawing.RectangleF ClientPointsToScreen(global::SpreadsheetGear.Drawing.RectangleF rect) => default;
	global::SpreadsheetGear.Drawing.RectangleF GetScreenPoints() => default;
	global::SpreadsheetGear.Drawing.RectangleF ScreenPointsToClient(global::SpreadsheetGear.Drawing.RectangleF rect) => default;
	global::SpreadsheetGear.ScrollBarInfo GetScrollBarInfo(bool main, bool vertical) => default;
	global::SpreadsheetGear.Windows.Controls.FormulaBar GetFormulaBar() => default;
	global::SpreadsheetGear.Windows.Media.WindowMode WindowModeObject { get => default; }
	/// <summary>
	/// ForceDrawingUpdateAsync and WaitForRenderAsync return a null Task, not a completed one.
	/// </summary>
	global::System.Threading.Tasks.Task ForceDrawingUpdateAsync() => default;
	global::System.Threading.Tasks.Task WaitForRenderAsync() => default;
	void InitMetrics() { }
	void Petition(global::SpreadsheetGear.Windows.Media.AppManipulationState manipulationState) { }
	void SetMouseCapture(bool value) { }
	/// <summary>
	/// The scroll-bar and tab-bar setters ignore all of their arguments. For example,
	/// SetScrollBarValues with minimum 0, maximum 100 and value 50 leaves GetScrollBarInfo
	/// returning default.
	/// </summary>
	void SetScrollBarBounds(bool main, bool vertical, bool visible, bool splitBoth, int x1, int x2, int y1, int y2, int width, int height) { }
	void SetScrollBarValues(bool main, bool vertical, int minimum, int maximum, int smallChange, int largeChange, int value) { }
	void SetTabBarBounds(bool visible, int x, int y, int width, int height) { }
	void ShowTrialSplashScreen(bool first) { }
}
}
namespace SpreadsheetGear.Windows.Wpf
{
partial class Utility { 
	/// <summary>
	/// ExceptionIfNull returns null and throws nothing, even when p0 is null. The generic variant
	/// does not use T0 to check the argument's type.
	/// </summary>
	public static dynamic ExceptionIfNull(object p0, object p1) => default;
	public static dynamic ExceptionIfNullOrNotOfDocumentType<T0>(object p0, object p1) => default;
} 
}
namespace SpreadsheetGear.Windows.Wpf.Drawing
{
partial class SolidColorBrushInternalWindowsWpf { 
	/// <summary>
	/// Initialize returns null and sets no state on the brush.
	/// </summary>
	public dynamic Initialize() => default;
} 
}
