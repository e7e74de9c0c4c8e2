// Stand-in (generated from the compiler's errors over the spreadsheet fragments, then mended by hand): the engine is absent;
// these types and members only let the fragments compile and run: properties store what is set, methods return default.
#pragma warning disable
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("SpreadsheetGear.Windows.Forms.Integration")]
/// <summary>
/// Item list for the arrowhead size picker, built on PickerItemList. Neither constructor stores
/// anything, so all three dynamic properties stay null until a caller assigns them.
/// </summary>
internal class ArrowheadSizeItemList : global::PickerItemList<global::ArrowheadSizeItem>
{
	public ArrowheadSizeItemList() { }
	/// <summary>
	/// The argument is accepted and discarded, so an instance built this way is the same as one
	/// from the parameterless constructor.
	/// </summary>
	public ArrowheadSizeItemList(object p0) { }
	/// <summary>
	/// The property keeps whatever is assigned. Because it is typed dynamic, member access on the
	/// stored value is bound at run time, and a wrong member name fails only when that line runs.
	/// </summary>
	public virtual dynamic HeadStyle { get; set; }
	public virtual dynamic LineColor { get; set; }
	public virtual dynamic Worksheet { get; set; }
}
/// <summary>
/// Chart type picker controller over ChartTypeItem, built on ItemListController, so it inherits the
/// lazy item cache there. Its only additions are the two Family overloads.
/// </summary>
internal class ChartTypePickerMode : global::ItemListController<global::ChartTypeItem>
{
	public ChartTypePickerMode() { }
	public ChartTypePickerMode(object p0) { }
	/// <summary>
	/// Both Family overloads return null. A call with no argument binds this one, and a call with
	/// one argument of any type binds the next.
	/// </summary>
	public virtual dynamic Family() => default;
	public virtual dynamic Family(object p0) => default;
}
/// <summary>
/// Panel for font options, derived from PanelBase. Every PanelBase hook it inherits is a no-op or
/// returns a default value.
/// </summary>
internal class FontOptionsPanel : global::PanelBase
{
	public FontOptionsPanel() { }
	public FontOptionsPanel(object p0) { }
	/// <summary>
	/// Ignores its argument and returns null. A caller that chains a member onto the result gets a
	/// RuntimeBinderException at run time, because null dynamic values cannot be bound.
	/// </summary>
	public virtual dynamic ApplyOptions(object p0) => default;
}
/// <summary>
/// Control that owns a GalleryModel made by CreateModel. It implements the model's nested
/// IRenderContextProvider interface, which has no members, so implementing it adds no obligations.
/// </summary>
internal class GalleryControl<T0> : global::System.Windows.Forms.Control, global::GalleryModel<T0>.IRenderContextProvider
{
	public GalleryControl() { }
	/// <summary>
	/// Returns null unless a derived control overrides it to supply its own model.
	/// </summary>
	internal virtual global::GalleryModel<T0> CreateModel() => default;
	/// <summary>
	/// Returns default(T0): null when T0 is a reference type, and a zero-filled value when it is a
	/// value type.
	/// </summary>
	internal T0 GetSelectedItem() => default;
	/// <summary>
	/// Accepts the predicate without calling it, so no item's hovered state changes.
	/// </summary>
	internal void SetHoveredWhere(global::System.Predicate<T0> match) { }
}
/// <summary>
/// Holds a gallery's item list and its layout and navigation hooks. GetItems builds the list once
/// through CreateItems and caches it, ItemCount reads that cache, and Rebuild clears it so the next
/// read builds again.
/// </summary>
internal class GalleryModel<T0>
{
	public GalleryModel() { }
	/// <summary>
	/// Typed renderer factory; returns null. With a Graphics and a GalleryMetrics argument this
	/// overload beats the object overload below, because identity conversions rank above
	/// conversions to object.
	/// </summary>
	internal virtual global::SpreadsheetGear.ItemRenderer CreateRenderer(global::System.Drawing.Graphics A_0, global::GalleryMetrics A_1) => default;
	/// <summary>
	/// Returns null. A call like CreateRenderContext(g, metrics) with statically typed arguments
	/// binds here, while dynamic arguments defer the choice to run time and the runtime types
	/// decide.
	/// </summary>
	internal virtual global::SpreadsheetGear.RenderContext CreateRenderContext(global::System.Drawing.Graphics graphics, global::GalleryMetrics metrics) => default;
	/// <summary>
	/// Returns null in this class. A derived model overrides it to supply the item list that
	/// GetItems caches.
	/// </summary>
	internal virtual global::System.Collections.Generic.List<T0> CreateItems() => default;
	/// <summary>
	/// Returns Size.Empty, so callers that size themselves from this result get a width and height
	/// of 0.
	/// </summary>
	internal virtual global::System.Drawing.Size ArrangeItems(global::GalleryMetrics metrics) => default;
	internal virtual global::System.Drawing.Size LayoutItems(global::GalleryMetrics A_0) => default;
	/// <summary>
	/// Returns 0 whatever the index and flags, so navigation always lands on the first item. For
	/// example, GetNextIndex(5, true, false) yields 0.
	/// </summary>
	internal virtual int GetNextIndex(int A_0, bool A_1, bool A_2) => default;
	/// <summary>
	/// Also returns 0 for any input. MoveSelection(3, false, true) gives index 0.
	/// </summary>
	internal virtual int MoveSelection(int index, bool vertical, bool wrap) => default;
	/// <summary>
	/// Discards its argument, like the parameterless constructor.
	/// </summary>
	public GalleryModel(object p0) { }
	/// <summary>
	/// Untyped overload. It binds only when an argument's static type does not convert to Graphics
	/// or GalleryMetrics, or when the call is dynamic and the runtime types fail the typed
	/// overload.
	/// </summary>
	public virtual dynamic CreateRenderContext(object p0, object p1) => default;
	public virtual dynamic CreateRenderer(object p0, object p1) => default;
	/// <summary>
	/// Cached item list. Null means "not built yet", which is also what Rebuild restores.
	/// </summary>
	private global::System.Collections.Generic.List<T0> items;
	/// <summary>
	/// Builds on first use. If CreateItems returns a list of 3 items, the list is stored and later
	/// calls return that same list without calling CreateItems again. If CreateItems returns null,
	/// ??= stores null, so every call tries CreateItems again.
	/// </summary>
	internal global::System.Collections.Generic.List<T0> GetItems() => items ??= CreateItems();
	/// <summary>
	/// Null-safe count. With the base CreateItems returning null, ?.Count gives null and ?? turns
	/// it into 0. With a cached 3-item list the result is 3.
	/// </summary>
	internal int ItemCount() => GetItems()?.Count ?? 0;
	/// <summary>
	/// Drops the cached list, so the next GetItems or ItemCount call runs CreateItems again and
	/// picks up any changed source.
	/// </summary>
	internal void Rebuild() => items = null;
	/// <summary>
	/// Lower-case property that stores what is assigned.
	/// </summary>
	public virtual dynamic worksheet { get; set; }
/// <summary>
/// Empty marker interface nested in a generic class. GalleryModel&lt;int&gt;.IRenderContextProvider
/// and GalleryModel&lt;string&gt;.IRenderContextProvider are therefore distinct types, and a
/// control matches only the one for its own T0.
/// </summary>
public interface IRenderContextProvider
{
}
}
/// <summary>
/// Item list controller with the same lazy cache as GalleryModel but no Rebuild. Once a non-null
/// list is cached, it stays for the life of the instance.
/// </summary>
internal class ItemListController<T0>
{
	public ItemListController() { }
	internal virtual global::System.Collections.Generic.List<T0> CreateItems() => default;
	/// <summary>
	/// Returns Size.Empty whatever item mapper is passed.
	/// </summary>
	internal virtual global::System.Drawing.Size Layout(global::ItemMapper itemMapper) => default;
	/// <summary>
	/// Returns 0 for any index and direction, so GetNeighborIndex(4, true, true) yields 0.
	/// </summary>
	internal virtual int GetNeighborIndex(int index, bool vertical, bool forward) => default;
	public ItemListController(object p0) { }
	private global::System.Collections.Generic.List<T0> items;
	/// <summary>
	/// Caches the first non-null list from CreateItems. A null result is retried on every call.
	/// </summary>
	internal global::System.Collections.Generic.List<T0> GetItems() => items ??= CreateItems();
	/// <summary>
	/// Returns 0 while the list is null, otherwise the cached list's count.
	/// </summary>
	internal int ItemCount() => GetItems()?.Count ?? 0;
/// <summary>
/// Empty nested marker interface, distinct for each T0, just like GalleryModel's.
/// </summary>
public interface IRenderContextProvider
{
}
}
/// <summary>
/// Combo box control over an ItemListController. Like GalleryControl, it implements the
/// controller's empty provider interface and leaves selection and hover as no-ops.
/// </summary>
internal class ItemListVirtualComboBox<T0> : global::System.Windows.Forms.Control, global::ItemListController<T0>.IRenderContextProvider
{
	public ItemListVirtualComboBox() { }
	/// <summary>
	/// Returns null unless overridden, so a derived combo box must supply its own controller.
	/// </summary>
	internal virtual global::ItemListController<T0> CreateItemListController() => default;
	internal T0 GetSelectedItem() => default;
	internal void SetHoveredWhere(global::System.Predicate<T0> match) { }
}
/// <summary>
/// Picker grid control whose cell type must derive from PickerGridCell, which guarantees every T0
/// has the Text property declared later.
/// </summary>
internal class PickerGrid<T0> : global::System.Windows.Forms.Control, global::PickerGridLayout<T0>.IRenderContextProvider where T0 : global::PickerGridCell
{
	public PickerGrid() { }
	/// <summary>
	/// Returns null. Being virtual, a derived grid can return its own PickerGridLayout&lt;T0&gt;.
	/// </summary>
	internal virtual global::PickerGridLayout<T0> 泋() => default;
	/// <summary>
	/// Returns default(T0). The PickerGridCell constraint makes T0 a class, so the result is null.
	/// </summary>
	internal T0 GetSelectedItem() => default;
	/// <summary>
	/// No-op; no repaint is requested.
	/// </summary>
	internal void InvalidateAll() { }
	internal void InvalidateDropDown() { }
	internal void SetHoveredWhere(global::System.Predicate<T0> match) { }
	/// <summary>
	/// Explicit interface implementation. It is reachable only through a
	/// PickerGridLayout&lt;T0&gt;.IRenderContextProvider reference, not through a PickerGrid
	/// variable, and it returns null.
	/// </summary>
	global::舀 global::PickerGridLayout<T0>.IRenderContextProvider.CreateContext() => default;
}
/// <summary>
/// Drop-down control over PickerGrid cells of the same constrained type T0.
/// </summary>
internal class PickerGridDropDown<T0> : global::System.Windows.Forms.Control where T0 : global::PickerGridCell
{
	public PickerGridDropDown() { }
	/// <summary>
	/// Returns null; T0 is a class under the PickerGridCell constraint.
	/// </summary>
	internal virtual T0 肜() => default;
	/// <summary>
	/// Returns false.
	/// </summary>
	internal virtual bool 腎() => default;
	/// <summary>
	/// Returns null, so code that reaches the grid through this call gets no grid.
	/// </summary>
	internal virtual global::PickerGrid<T0> 洤() => default;
	/// <summary>
	/// Paints nothing for any rectangle or highlight flag.
	/// </summary>
	internal virtual void 膧(global::System.Drawing.Graphics graphics, global::舀 style, global::System.Drawing.Rectangle rect, bool highlighted) { }
}
/// <summary>
/// Extension methods that give instance-call syntax to types lacking these members. Each one
/// returns null.
/// </summary>
internal static class FormsStandInExtensions
{
	/// <summary>
	/// Extension methods are static calls, so a null receiver reaches the body without a
	/// NullReferenceException. All three arguments are ignored.
	/// </summary>
	public static dynamic Execute(this global::SpreadsheetGear.SheetCommands.SheetProtectionCommand? self, object p0, object p1, object p2) => default;
	/// <summary>
	/// Lets callers write errorProvider.BeginInit() directly. The body touches nothing on the
	/// ErrorProvider.
	/// </summary>
	public static dynamic BeginInit(this global::System.Windows.Forms.ErrorProvider self) => default;
	/// <summary>
	/// Counterpart of BeginInit; returns null and leaves the provider as it was.
	/// </summary>
	public static dynamic EndInit(this global::System.Windows.Forms.ErrorProvider self) => default;
}
partial class AboveAveragePanel { 
	/// <summary>
	/// Returns null without changing any control size.
	/// </summary>
	public dynamic InitializeScaling() => default;
} 
partial class AbstractRangeExplorerNode { 
	/// <summary>
	/// Returns false, so deletion reads as disabled for every range explorer node that does not
	/// override it.
	/// </summary>
	internal virtual bool IsDeleteEnabled() => default;
	/// <summary>
	/// Returns null; no default child node is chosen.
	/// </summary>
	internal virtual global::ExplorerNode GetDefaultNode() => default;
	/// <summary>
	/// Returns null for any item.
	/// </summary>
	internal virtual global::ExplorerNode GetNodeFor(object item) => default;
	/// <summary>
	/// Returns null whatever panel collection is passed.
	/// </summary>
	internal virtual global::PanelBase GetPanel(global::PanelCollection panels) => default;
	/// <summary>
	/// Returns null as the key.
	/// </summary>
	internal virtual string GetKey() => default;
	/// <summary>
	/// No-op on delete.
	/// </summary>
	internal virtual void OnDelete() { }
} 
partial class AbstractRangeExplorerNode { partial class AlignmentNode { 
	/// <summary>
	/// Backing settings object for the alignment node. It holds whatever is assigned, and the
	/// sibling nodes below follow the same pattern.
	/// </summary>
	public dynamic alignmentSettings { get; set; }
} } 
partial class AbstractRangeExplorerNode { partial class BordersEdgeNode { 
	public dynamic borderSettings { get; set; }
} } 
partial class AbstractRangeExplorerNode { partial class BordersNode { 
	public dynamic borderSettings { get; set; }
} } 
partial class AbstractRangeExplorerNode { partial class FontNode { 
	public dynamic fontSettings { get; set; }
} } 
partial class AbstractRangeExplorerNode { partial class InteriorNode { 
	public dynamic interiorSettings { get; set; }
} } 
partial class AbstractRangeExplorerNode { partial class NumberFormatNode { 
	public dynamic numberFormatSettings { get; set; }
} } 
partial class ArrowheadSizeItem { 
	/// <summary>
	/// Draws nothing and returns null; the four arguments are ignored.
	/// </summary>
	public dynamic DrawBorder(object p0, object p1, object p2, object p3) => default;
} 
partial class ArrowheadSizePicker { 
	/// <summary>
	/// Returns null without keeping the handler, so no change notification is ever raised to it.
	/// </summary>
	public dynamic AddChanged(object p0) => default;
} 
partial class AutoFilterButton { partial class FilterDropDown { 
	/// <summary>
	/// Returns null and adds no controls.
	/// </summary>
	public dynamic AddHostedControls() => default;
	/// <summary>
	/// Returns null for any text, image, handler or tag arguments, so callers get no menu item to
	/// insert.
	/// </summary>
	public dynamic CreateMenuItem(object p0, object p1, object p2, object p3) => default;
	/// <summary>
	/// Returns null; no tree node is created.
	/// </summary>
	public dynamic CreateNode(object p0, object p1, object p2) => default;
	/// <summary>
	/// Returns null instead of a separator.
	/// </summary>
	public dynamic CreateSeparator() => default;
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic GetTree() => default;
} } 
partial class AutoShapeRangePanel { 
	/// <summary>
	/// No layout change; returns null.
	/// </summary>
	public dynamic AdjustLayout() => default;
} 
partial class BordersView { 
	public dynamic InitializeScaling() => default;
	/// <summary>
	/// Ignores both arguments and returns null.
	/// </summary>
	public dynamic SetBorders(object p0, object p1) => default;
} 
partial class CellEditByValueHandler { 
	/// <summary>
	/// Returns null, not false, so an if (IsEditorActive()) test fails at run time because a null
	/// dynamic value cannot convert to bool.
	/// </summary>
	public dynamic IsEditorActive() => default;
} 
partial class CellEditByValueHandler { partial class CellEditor { 
	/// <summary>
	/// Holds whatever text box is assigned.
	/// </summary>
	public dynamic textBox { get; set; }
} } 
partial class CellEditController { 
	/// <summary>
	/// Returns null; the wheel event is not forwarded anywhere.
	/// </summary>
	public dynamic ForwardMouseWheel(object p0) => default;
	public dynamic GetInputHandler() => default;
	/// <summary>
	/// Takes three arguments and returns null; no edit is started.
	/// </summary>
	public dynamic HandleMouseDown(object p0, object p1, object p2) => default;
	/// <summary>
	/// Returns null, so using it as a condition needs a non-null value first.
	/// </summary>
	public dynamic IsEditing() => default;
	public dynamic OnEditorFocused(object p0) => default;
} 
partial class CellEditController { partial class RichCellEditorPanel { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic GetController() => default;
	public dynamic GetEditContext() => default;
	/// <summary>
	/// Returns null; the modified flag is not stored.
	/// </summary>
	public dynamic SetModified(object p0) => default;
} } 
partial class CellValuePanel { 
	public dynamic InitializeScaling() => default;
} 
partial class ChartAreaFormatPanel { 
	public dynamic InitializePanel() => default;
} 
partial class ChartAreaPanel { 
	public dynamic InitializePanel() => default;
} 
partial class ChartAxesPanel { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic 鬈() => default;
} 
partial class ChartAxisValuePanel { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic _InitializePanel() => default;
} 
partial class ChartDataPanel { 
	public dynamic ScaleControls() => default;
} 
partial class ChartNodeBase { 
	/// <summary>
	/// Returns false.
	/// </summary>
	internal virtual bool 蜷() => default;
	internal virtual bool 螐() => default;
	/// <summary>
	/// Returns null for any value.
	/// </summary>
	internal virtual global::ExplorerNode 蔡(object value) => default;
	internal virtual global::ExplorerNode 藓() => default;
	/// <summary>
	/// Takes a 鮺 collection and returns null; no panel is chosen.
	/// </summary>
	internal virtual global::PanelBase 蕺(global::鮺 panels) => default;
	/// <summary>
	/// Returns null.
	/// </summary>
	internal virtual object 蚅() => default;
	/// <summary>
	/// Returns null.
	/// </summary>
	internal virtual string 蓈() => default;
	/// <summary>
	/// No-op.
	/// </summary>
	internal virtual void 蟩() { }
} 
partial class ChartNodeBase { partial class AlignmentNode { 
	/// <summary>
	/// Stores what is assigned, as do the other lower-case members on the nested chart nodes below.
	/// </summary>
	public dynamic aws { get; set; }
} } 
partial class ChartNodeBase { partial class ChartRootNode { 
	public dynamic awc { get; set; }
	public dynamic awf { get; set; }
} } 
partial class ChartNodeBase { partial class FillNode { 
	public dynamic axj { get; set; }
} } 
partial class ChartNodeBase { partial class FontNode { 
	public dynamic axl { get; set; }
} } 
partial class ChartNodeBase { partial class LineNode { 
	public dynamic axo { get; set; }
} } 
partial class ChartNodeBase { partial class NumberFormatNode { 
	public dynamic axq { get; set; }
} } 
partial class ChartNodeBase { partial class SeriesChartTypeNode { 
	public dynamic ayl { get; set; }
} } 
partial class ChartSeriesPanel { 
	/// <summary>
	/// Returns null; no update runs.
	/// </summary>
	public dynamic PerformUpdate() => default;
} 
partial class ChartTitlePanel { 
	public dynamic 鬈() => default;
} 
partial class ChartTypePanel { 
	public dynamic InitializePanel() => default;
} 
partial class CheckableTreeNode { 
	/// <summary>
	/// Implicit conversion. The language allows it only when neither type derives from the other,
	/// and this one yields the default of MenuTreeNode for every input.
	/// </summary>
	public static implicit operator global::SpreadsheetGear.MenuTreeNode(global::CheckableTreeNode value) => default;
} 
partial class ColorItem { 
	/// <summary>
	/// Holds what is assigned.
	/// </summary>
	public dynamic dhx { get; set; }
} 
partial class ColorScaleRuleHost { 
	public dynamic InitializeScaling() => default;
	/// <summary>
	/// Three parameterless methods that each return null.
	/// </summary>
	public dynamic bia() => default;
	public dynamic bib() => default;
	public dynamic bic() => default;
} 
partial class ColorSelector { 
	/// <summary>
	/// Returns null without storing the handler.
	/// </summary>
	public dynamic AddChanged(object p0) => default;
	/// <summary>
	/// Returns null; the selection is unchanged.
	/// </summary>
	public dynamic ClearSelection() => default;
	/// <summary>
	/// Lets a ColorSelector be passed where a SelectionControl&lt;ColorItem&gt; is expected, but
	/// the conversion result is always the default, not the selector itself.
	/// </summary>
	public static implicit operator global::SelectionControl<global::ColorItem>(global::ColorSelector value) => default;
} 
partial class ColorSwatchSource { 
	/// <summary>
	/// Overload taking a delegate. A method group or lambda argument binds here, since neither
	/// converts to object, while any other argument binds the object overload.
	/// </summary>
	public dynamic AddChanged(global::System.EventHandler p0) => default;
	/// <summary>
	/// Object overload; returns null and keeps nothing.
	/// </summary>
	public dynamic AddChanged(object p0) => default;
	public dynamic ClearSelection() => default;
	/// <summary>
	/// Stored as a property, not a method. Assigning and reading it round-trips the value.
	/// </summary>
	public dynamic CreateAutomaticButton { get; set; }
	public dynamic CreateNoFillButton { get; set; }
	public dynamic GetColorSelector() => default;
	public dynamic GetColorSource() => default;
	/// <summary>
	/// Returns null, not a bool.
	/// </summary>
	public dynamic HasSelection() => default;
	/// <summary>
	/// Ignores both arguments and returns null; nothing is initialized.
	/// </summary>
	public dynamic Initialize(object p0, object p1) => default;
	public dynamic InitializeColor(object p0) => default;
	/// <summary>
	/// Returns null; neither argument is stored.
	/// </summary>
	public dynamic InitializeEmptyColorIsAuto(object p0, object p1) => default;
	public dynamic InitializeEmptyColorIsEmpty(object p0) => default;
	/// <summary>
	/// Returns null; nothing is redrawn.
	/// </summary>
	public dynamic Refresh(object p0) => default;
	public dynamic SetAllowNoColor(object p0) => default;
	public dynamic SetAllowNone(object p0) => default;
	/// <summary>
	/// Returns null; the color is not kept, so a later GetColorSource or HasSelection does not
	/// reflect it.
	/// </summary>
	public dynamic SetColor(object p0) => default;
	public dynamic SetFont(object p0) => default;
	/// <summary>
	/// Two-argument overload of SetFont; with one argument the preceding overload binds instead.
	/// </summary>
	public dynamic SetFont(object p0, object p1) => default;
	public dynamic SetItalic(object p0) => default;
	public dynamic SetShowAutomatic(object p0) => default;
	public dynamic SetShowNone(object p0) => default;
	public dynamic SetWorkbook(object p0, object p1) => default;
	/// <summary>
	/// Three overloads of dit taking zero, one or two arguments, chosen by argument count. All
	/// return null.
	/// </summary>
	public dynamic dit() => default;
	public dynamic dit(object p0) => default;
	public dynamic dit(object p0, object p1) => default;
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic nm(object p0) => default;
} 
partial class ConditionHost { 
	/// <summary>
	/// Returns null, so no format condition is read back even after SetCondition.
	/// </summary>
	public dynamic GetFormatCondition() => default;
	public dynamic InitializePanel() => default;
	/// <summary>
	/// Ignores the condition and returns null.
	/// </summary>
	public dynamic SetCondition(object p0) => default;
} 
partial class ConditionalFormatsPanel { 
	/// <summary>
	/// Returns null; no text changes.
	/// </summary>
	public dynamic Localize() => default;
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic ResetPanel() => default;
} 
partial class CriteriaPanel { 
	/// <summary>
	/// Returns null; no field's enabled state changes.
	/// </summary>
	public dynamic EnableInputFields() => default;
	public dynamic 鬈() => default;
} 
partial class CustomPropertiesPanel { 
	public dynamic Localize() => default;
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic UpdateUIInternal() => default;
} 
partial class CustomPropertyPanel { 
	public dynamic Localize() => default;
	public dynamic UpdateUIInternal() => default;
} 
partial class DataBarPanel { 
	public dynamic InitializePanel() => default;
} 
partial class DateAxisPanel { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic LocalizeComponent() => default;
	public dynamic OnInitialize() => default;
} 
partial class DefinedNameFormulaPanel { 
	/// <summary>
	/// Returns null; no pairing with another call is needed because nothing is tracked.
	/// </summary>
	public dynamic BeginInit() => default;
	public dynamic InvokeShow() => default;
} 
partial class DefinedNamesHelpPanel { 
	public dynamic BeginInit() => default;
	public dynamic InvokeShow() => default;
} 
partial class DialogService { 
	/// <summary>
	/// Converts the library's DialogService into this namespace-less DialogService, two distinct
	/// types with the same simple name. The result is always the target's default.
	/// </summary>
	public static implicit operator global::DialogService(global::SpreadsheetGear.DialogService value) => default;
} 
partial class DocumentPropertiesPanel { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic LocalizeForms() => default;
} 
partial class DocumentStatisticsPanel { 
	public dynamic LocalizeForms() => default;
} 
partial class ErrorAlertPanel { 
	public dynamic EnableInputFields() => default;
	public dynamic 鬈() => default;
} 
partial class ErrorBarPanel { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic UpdateAllControls() => default;
	public dynamic _initControls() => default;
} 
partial class ExplorerNode { 
	/// <summary>
	/// Accepts a panel and keeps no reference to it.
	/// </summary>
	internal virtual void BindPanel(global::PanelBase panel) { }
	/// <summary>
	/// No-op for any panel.
	/// </summary>
	internal virtual void 葯(global::PanelBase panel) { }
	/// <summary>
	/// Returns null rather than a bool.
	/// </summary>
	public dynamic CanDeleteObject() => default;
	/// <summary>
	/// Ignores the dragged object and returns null.
	/// </summary>
	public dynamic CanDragObject(object p0) => default;
	/// <summary>
	/// Ignores both arguments and returns null.
	/// </summary>
	public dynamic CanDropObject(object p0, object p1) => default;
	public dynamic CanModifyObject() => default;
	public dynamic CanRenameObject() => default;
	/// <summary>
	/// Returns null; nothing is deleted.
	/// </summary>
	public dynamic Delete() => default;
	public dynamic DeleteObject() => default;
	public dynamic DoCmdDelete() => default;
	/// <summary>
	/// Returns null; the dropped object is not placed.
	/// </summary>
	public dynamic DropObject(object p0, object p1) => default;
	public dynamic GetActivationNode() => default;
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic GetObject() => default;
	/// <summary>
	/// Ignores the new name and returns null.
	/// </summary>
	public dynamic RenameObject(object p0) => default;
	/// <summary>
	/// Returns null without storing the panel.
	/// </summary>
	public dynamic SetPanel(object p0) => default;
} 
partial class FormatBinding { partial class AlignmentBinding { 
	/// <summary>
	/// Holds what is assigned, like the other lower-case members of the nested binding classes.
	/// </summary>
	public dynamic ahx { get; set; }
} } 
partial class FormatBinding { partial class BorderBinding { 
	public dynamic ait { get; set; }
} } 
partial class FormatBinding { partial class EnumFilterGroup { 
	/// <summary>
	/// Two independent stored values.
	/// </summary>
	public dynamic akk { get; set; }
	public dynamic aku { get; set; }
} } 
partial class FormatBinding { partial class FillBinding { 
	public dynamic akc { get; set; }
} } 
partial class FormatBinding { partial class FontBinding { 
	public dynamic ajf { get; set; }
} } 
partial class FormatOptionsPanel { 
	/// <summary>
	/// Four stored values, each kept as assigned.
	/// </summary>
	public dynamic cug { get; set; }
	public dynamic cuh { get; set; }
	public dynamic cui { get; set; }
	public dynamic cuj { get; set; }
	public dynamic 鬈() => default;
} 
partial class GradientVariantLayout { 
	/// <summary>
	/// Two stored values.
	/// </summary>
	public dynamic ark { get; set; }
	public dynamic arl { get; set; }
} 
partial class InputMessagePanel { 
	public dynamic InitializePanel() => default;
} 
partial class LinePropertiesPanel { 
	public dynamic UpdatePanel() => default;
	/// <summary>
	/// Holds whatever line source is assigned.
	/// </summary>
	public dynamic lineSource { get; set; }
} 
partial class NumberFormatView { 
	public dynamic BeginInit() => default;
	/// <summary>
	/// Ignores the source and returns null.
	/// </summary>
	public dynamic SetSource(object p0) => default;
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic cnn(object p0) => default;
} 
partial class OutlineOptionsPanel { 
	public dynamic BeginInit() => default;
	public dynamic InvokeShow() => default;
} 
partial class PageSetupChartPanel { 
	public dynamic InitializePanel() => default;
} 
partial class PageSetupFooterPanel { 
	public dynamic InitializePanel() => default;
} 
partial class PageSetupHeaderPanel { 
	public dynamic SetControlSizes() => default;
} 
partial class PanelBase { 
	/// <summary>
	/// Returns false, so any code that proceeds only after a successful apply stops here unless a
	/// derived panel overrides it.
	/// </summary>
	internal virtual bool ApplyChanges(object state) => default;
	/// <summary>
	/// Returns false for every sender.
	/// </summary>
	internal virtual bool CanExecute(object sender) => default;
	internal virtual bool ControlRequestsInfo(object control) => default;
	/// <summary>
	/// Returns false, so the panel reads as unavailable unless overridden.
	/// </summary>
	internal virtual bool IsAvailable(object sender) => default;
	internal virtual bool IsControlValid(object sender) => default;
	/// <summary>
	/// Returns false for every sender.
	/// </summary>
	internal virtual bool IsValueValid(object sender) => default;
	internal virtual bool OnFormulaInput(object input) => default;
	internal virtual bool ProcessInputEvent(object sender) => default;
	internal virtual bool SatisfiesVisibilety(object obj) => default;
	internal virtual bool ValidateControl(object control) => default;
	/// <summary>
	/// Returns false, so validation of the dialog does not pass through this base method.
	/// </summary>
	internal virtual bool ValidateDialog(object sender) => default;
	/// <summary>
	/// Returns false.
	/// </summary>
	internal virtual bool 鱬(object A_0) => default;
	/// <summary>
	/// Returns null; no state snapshot is made.
	/// </summary>
	internal virtual global::SpreadsheetGear.ControlPanelState CreateStateData() => default;
	/// <summary>
	/// No-op for any state object, including null.
	/// </summary>
	internal virtual void RestoreStateData(global::SpreadsheetGear.ControlPanelState data) { }
	/// <summary>
	/// Stored value that GetWindowContentType reads back.
	/// </summary>
	internal virtual global::SpreadsheetGear.Windows.Forms.LayoutPanelType PanelType { get; set; }
	/// <summary>
	/// Returns null.
	/// </summary>
	internal virtual global::SpreadsheetGear.ControlPanelState SaveState() => default;
	/// <summary>
	/// Stored panel id.
	/// </summary>
	internal virtual global::SpreadsheetGear.PanelId Id { get; set; }
	/// <summary>
	/// Stored default button; null until assigned.
	/// </summary>
	internal virtual global::System.Windows.Forms.IButtonControl DefaultButton { get; set; }
	internal virtual string AccessibleDescriptionPrivate { get; set; }
	internal virtual string AccessibleNameInternal { get; set; }
	internal virtual string ActionsHelp { get; set; }
	/// <summary>
	/// String properties from here on start as null and keep what is assigned.
	/// </summary>
	internal virtual string Description { get; set; }
	internal virtual string FormattedName { get; set; }
	/// <summary>
	/// Returns null.
	/// </summary>
	internal virtual string GetPanelDescription() => default;
	internal virtual string GetStatusText() => default;
	internal virtual string HelpString { get; set; }
	internal virtual string HelpText { get; set; }
	internal virtual string InstructionText { get; set; }
	internal virtual string LabelHelp { get; set; }
	internal virtual string StatusText { get; set; }
	internal virtual string Title { get; set; }
	internal virtual string ToolName { get; set; }
	/// <summary>
	/// Returns null.
	/// </summary>
	internal virtual string _GetDescription() => default;
	/// <summary>
	/// Returns null.
	/// </summary>
	internal virtual string 骯() => default;
	/// <summary>
	/// No-op; the editor's range is left unchanged.
	/// </summary>
	internal virtual void AdjustEditorRange(object sender, global::SpreadsheetGear.Windows.Forms.EditorEventArgs e) { }
	/// <summary>
	/// The void hooks from here on do nothing, so a derived panel sees base behavior only as a
	/// no-op.
	/// </summary>
	internal virtual void Apply(object sender) { }
	internal virtual void ApplyChange(object sender) { }
	internal virtual void ApplyControlChange(object sender) { }
	internal virtual void DialogValuesUpdatedToObject(object sender) { }
	internal virtual void EnableControls() { }
	internal virtual void EnableDisableChildControls() { }
	internal virtual void HandleChange(object sender) { }
	internal virtual void HandleOKClick(object sender) { }
	internal virtual void InitControls() { }
	internal virtual void InitializePanel() { }
	internal virtual void InvalidateControls() { }
	internal virtual void LoadValues() { }
	internal virtual void OnClicked(object sender) { }
	internal virtual void OnComponentBehaviorChanged() { }
	internal virtual void OnControlChanged(object sender) { }
	internal virtual void OnControlEvent(object control) { }
	internal virtual void OnControlValueChanged(object sender) { }
	internal virtual void OnDefaultButtonPressed(object state) { }
	internal virtual void OnEnabledChanged() { }
	internal virtual void OnEvent(object sender) { }
	internal virtual void OnPanelChanged(object sender) { }
	internal virtual void OnSelectedChanged(object value) { }
	internal virtual void OnSelectionUpdated() { }
	internal virtual void OnSheetChanged() { }
	internal virtual void OnShow() { }
	internal virtual void OnShowing() { }
	internal virtual void OnUpdateFromUI(object sender) { }
	internal virtual void OnUpdateUI() { }
	internal virtual void OnUserInterfaceChanged(object obj) { }
	internal virtual void ProcessGetFormText(object sender) { }
	internal virtual void RefreshControls() { }
	internal virtual void RefreshEnabled() { }
	internal virtual void RefreshState() { }
	internal virtual void RefreshText() { }
	/// <summary>
	/// Typed overload. An argument whose static type is ControlPanelState binds here and returns
	/// nothing, while any other static type binds the dynamic RestoreState(object) below.
	/// </summary>
	internal virtual void RestoreState(global::SpreadsheetGear.ControlPanelState A_0) { }
	internal virtual void SaveValue(object control) { }
	internal virtual void StoreValue(object A_0) { }
	internal virtual void UpdateAllInDialog() { }
	internal virtual void UpdateControls() { }
	internal virtual void UpdateControlsEnabledState() { }
	internal virtual void UpdateControlsForCommand() { }
	internal virtual void UpdateControlsFromModel() { }
	internal virtual void UpdateData() { }
	internal virtual void UpdateEnabledState() { }
	internal virtual void UpdateFromControl(object sender) { }
	internal virtual void UpdateFromModel() { }
	internal virtual void UpdateFromWorkbook() { }
	/// <summary>
	/// No-op; neither the control nor the args change.
	/// </summary>
	internal virtual void UpdateMaximums(object control, global::SpreadsheetGear.Windows.Forms.EditorEventArgs args) { }
	internal virtual void UpdateModel() { }
	internal virtual void UpdateState() { }
	internal virtual void UpdateUI() { }
	internal virtual void UpdateView() { }
	internal virtual void _CommandWillBeExecuted(object cmd) { }
	internal virtual void _EndEditControlValueChanged(object sender, global::SpreadsheetGear.Windows.Forms.EditorEventArgs e) { }
	internal virtual void _UpdateAxisInfo() { }
	internal virtual void _UpdateEnabled() { }
	internal virtual void 魡() { }
	internal virtual void 鮺() { }
	internal virtual void 鰓(object A_0) { }
	internal virtual void 鸩() { }
	/// <summary>
	/// Protected virtual layout and initialization hooks, each empty, for derived panels to
	/// override.
	/// </summary>
	protected virtual void AdjustLayout() { }
	protected virtual void ApplyLayout() { }
	protected virtual void InitializeComponentInternal() { }
	protected virtual void InitializeComponentReference() { }
	protected virtual void InitializeControls() { }
	protected virtual void InitializeCultureAwareNonControlMembers() { }
	protected virtual void InitializeMembers() { }
	protected virtual void InitializeUI() { }
	protected virtual void 鬈() { }
	/// <summary>
	/// Reads PanelType back. After PanelType = value, this returns that same value; before any
	/// assignment it returns the enum's zero value.
	/// </summary>
	internal global::SpreadsheetGear.Windows.Forms.LayoutPanelType GetWindowContentType() => PanelType;
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic RefreshUserInterface() => default;
	public dynamic RefreshView() => default;
	public dynamic ResetPanel() => default;
	/// <summary>
	/// Object overload of RestoreState. It returns null and binds only when the argument is not
	/// statically a ControlPanelState.
	/// </summary>
	public dynamic RestoreState(object p0) => default;
	public dynamic UpdateManual() => default;
	public dynamic _RefreshPanel() => default;
	/// <summary>
	/// Conversions from panel types into PanelBase. The language allows each only when the source
	/// type is not related to PanelBase by inheritance. Each yields null, not the source panel.
	/// </summary>
	public static implicit operator global::PanelBase(global::SpreadsheetGear.FillLinePanel value) => default;
	public static implicit operator global::PanelBase(global::SpreadsheetGear.IconSetPanel value) => default;
	public static implicit operator global::PanelBase(global::SpreadsheetGear.PanelCFExpression value) => default;
	public static implicit operator global::PanelBase(global::SpreadsheetGear.ProtectionPanel value) => default;
	public static implicit operator global::PanelBase(global::SpreadsheetGear.TextStringPanel value) => default;
	public static implicit operator global::PanelBase(global::SpreadsheetGear.TimePeriodPanel value) => default;
	/// <summary>
	/// Same conversion as above, for a source type named by two letters.
	/// </summary>
	public static implicit operator global::PanelBase(global::SpreadsheetGear.Windows.Forms.gq value) => default;
	public static implicit operator global::PanelBase(global::SpreadsheetGear.Windows.Forms.z value) => default;
	public static implicit operator global::PanelBase(global::SpreadsheetGear.Windows.Forms.鬈 value) => default;
	public static implicit operator global::PanelBase(global::SpreadsheetGear.Windows.Forms.魡 value) => default;
} 
partial class PanelCFColorScaleCriterion { 
	public dynamic 鬈() => default;
	public dynamic 鸩() => default;
} 
partial class PanelChartSeriesCollection { 
	public dynamic InitializeBehavior() => default;
} 
partial class PanelChartSeriesData { 
	public dynamic InitializeBehavior() => default;
} 
partial class PanelChartTrendlines { 
	public dynamic InitializePanel() => default;
} 
partial class PanelFill { 
	public dynamic UpdateManual() => default;
	public dynamic gradientStops { get; set; }
	public dynamic propertyPageData { get; set; }
} 
partial class PanelHyperlink { 
	public dynamic InitializePanel() => default;
	public dynamic panelHyperlinkState { get; set; }
} 
partial class PanelInterior { 
	public dynamic UpdatePanel() => default;
	public dynamic fillSource { get; set; }
	public dynamic gradientStops { get; set; }
} 
partial class PanelPageSetupSheet { 
	public dynamic Init() => default;
} 
partial class PasswordDialog { 
	/// <summary>
	/// Property named the same as its type. It stores what is assigned.
	/// </summary>
	public global::爂 爂 { get; set; }
} 
partial class PatternDropDown { 
	/// <summary>
	/// Returns null; nothing is invalidated.
	/// </summary>
	public dynamic Invalidate() => default;
} 
partial class PatternGrid { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic GetSelectedItem() => default;
	public dynamic Invalidate() => default;
} 
partial class PopupButton { 
	/// <summary>
	/// Holds the workbook view that is assigned.
	/// </summary>
	public dynamic _workbookView { get; set; }
} 
partial class RichCellEditor { 
	/// <summary>
	/// Three parameterless methods, each returning null.
	/// </summary>
	public dynamic __na51d692a2a39900fb89d01f7() => default;
	public dynamic __nbc0b6466571a030ee443aeda() => default;
	public dynamic __nbcf23ff3fc4f10c0ccc7715e() => default;
} 
partial class RichCellEditor { partial class RichCellEditorPanel { 
	/// <summary>
	/// Holds what is assigned.
	/// </summary>
	public dynamic aee { get; set; }
} } 
partial class SelectionHost<T0> { 
	/// <summary>
	/// Returns null unless a derived host overrides it to supply the selection control.
	/// </summary>
	internal virtual global::SelectionControl<global::ColorItem> CreateSelectionControl() => default;
} 
partial class ShapeActionTool { 
	public dynamic ⶒ() => default;
	public dynamic ㅥ() => default;
} 
partial class ShapeControl { 
	/// <summary>
	/// Stored flag; false until set.
	/// </summary>
	internal virtual bool AllowsSelection { get; set; }
	/// <summary>
	/// Returns false; no drop-down is shown.
	/// </summary>
	internal virtual bool ShowDropDown() => default;
	/// <summary>
	/// Returns a null Task. Awaiting a null Task throws NullReferenceException.
	/// </summary>
	internal virtual global::System.Threading.Tasks.Task PostExceptionAsync(global::UiJob job, global::System.Exception exception) => default;
	/// <summary>
	/// Stored hosting control; null until set.
	/// </summary>
	internal virtual global::System.Windows.Forms.Control Control { get; set; }
	/// <summary>
	/// Returns null for any argument.
	/// </summary>
	public dynamic CommitUpdatesAsync(object p0) => default;
	public dynamic GetCore() => default;
	public dynamic GetShapeImpl() => default;
	/// <summary>
	/// Both offsets are 0, so positions computed from them are not shifted.
	/// </summary>
	public int GetXOffset() => default;
	public int GetYOffset() => default;
	public dynamic GetZoomContext() => default;
	public dynamic IsInEditMode() => default;
	public dynamic IsLocked() => default;
	public dynamic IsSelected() => default;
	/// <summary>
	/// Stored value, not computed from Shape.
	/// </summary>
	public dynamic IsShapeSet { get; set; }
	public dynamic OwnerView { get; set; }
	/// <summary>
	/// The action's parameter is dynamic, so a lambda passed here binds its member access at run
	/// time. The action is never invoked.
	/// </summary>
	public dynamic QueueShapeUpdate(object p0, global::System.Action<dynamic> p1) => default;
	public dynamic Shape { get; set; }
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic ShapeHeight() => default;
	public dynamic ShapeWidth() => default;
} 
partial class ShapeControl { partial class ButtonShape { 
	/// <summary>
	/// Nested control shapes. Members of each nested class are separate from the outer ShapeControl
	/// members with the same name.
	/// </summary>
	public dynamic GetShapeImpl() => default;
	/// <summary>
	/// Takes an Action&lt;UiJob&gt;, so a lambda passed here gets a statically typed job. The
	/// action is not run.
	/// </summary>
	public dynamic QueueShapeUpdate(object p0, global::System.Action<global::UiJob> p1) => default;
} } 
partial class ShapeControl { partial class CheckBoxShape { 
	public dynamic QueueShapeUpdate(object p0, global::System.Action<dynamic> p1) => default;
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic ShapeValue() => default;
	/// <summary>
	/// Ignores both arguments and returns null.
	/// </summary>
	public dynamic UserInterfaceUpdateValue(object p0, object p1) => default;
} } 
partial class ShapeControl { partial class ComboBoxShape { 
	public dynamic GetCore() => default;
	public dynamic QueueShapeUpdate(object p0, global::System.Action<global::UiJob> p1) => default;
	/// <summary>
	/// Returns null, not an index.
	/// </summary>
	public dynamic ShapeListIndex() => default;
	/// <summary>
	/// Ignores the index and source and returns null.
	/// </summary>
	public dynamic UserInterfaceUpdateSelectedIndex(object p0, object p1) => default;
} } 
partial class ShapeControl { partial class DropDownButtonShape { 
	/// <summary>
	/// The ref argument is left unchanged. Because it is ref, the caller must assign it before the
	/// call.
	/// </summary>
	public dynamic GetCellBounds(object p0, ref int p1) => default;
} } 
partial class ShapeControl { partial class DropDownListShape { 
	/// <summary>
	/// The ref argument is left unchanged here too.
	/// </summary>
	public dynamic GetCellBounds(object p0, ref int p1) => default;
	public dynamic GetCore() => default;
	public dynamic QueueShapeUpdate(object p0, global::System.Action<global::UiJob> p1) => default;
	public dynamic ShapeListIndex() => default;
	public dynamic UserInterfaceUpdateSelectedIndex(object p0, object p1) => default;
} } 
partial class ShapeControl { partial class GroupBoxShape { 
	public dynamic GetCore() => default;
} } 
partial class ShapeControl { partial class LabelShape { 
	public dynamic QueueShapeUpdate(object p0, global::System.Action<global::UiJob> p1) => default;
} } 
partial class ShapeControl { partial class ListBoxShape { 
	public dynamic GetCore() => default;
	public dynamic QueueShapeUpdate(object p0, global::System.Action<global::UiJob> p1) => default;
	public dynamic ShapeListIndex() => default;
	public dynamic UserInterfaceUpdateSelectedIndex(object p0, object p1) => default;
} } 
partial class ShapeControl { partial class RadioButtonShape { 
	public dynamic QueueShapeUpdate(object p0, global::System.Action<dynamic> p1) => default;
	public dynamic ShapeValue() => default;
	public dynamic UserInterfaceUpdateValue(object p0, object p1) => default;
} } 
partial class ShapeControl { partial class ScrollBarShape { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic CommitUpdatesAsync(object p0) => default;
	/// <summary>
	/// Ignores both arguments and returns null.
	/// </summary>
	public dynamic HandleExceptionAsync(object p0, object p1) => default;
	public dynamic QueueShapeUpdate(object p0, global::System.Action<global::UiJob> p1) => default;
	/// <summary>
	/// The range getters return null, so arithmetic such as max minus min on them binds at run time
	/// and yields null.
	/// </summary>
	public dynamic ShapeMax() => default;
	public dynamic ShapeMin() => default;
	public dynamic ShapePageIncrement() => default;
	public dynamic ShapeSmallIncrement() => default;
	public dynamic ShapeValue() => default;
	public dynamic UserInterfaceUpdateValue(object p0, object p1) => default;
} } 
partial class ShapeControl { partial class SpinnerShape { 
	public dynamic QueueShapeUpdate(object p0, global::System.Action<global::UiJob> p1) => default;
	public dynamic ShapeMax() => default;
	public dynamic ShapeMin() => default;
	public dynamic ShapeSmallIncrement() => default;
	public dynamic ShapeValue() => default;
	public dynamic UserInterfaceUpdateValue(object p0, object p1) => default;
} } 
partial class ShapeDropDownButton { partial class ShapeDropDown { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic GetListBox() => default;
} } 
partial class ShapeEditController { 
	/// <summary>
	/// Returns null; no change scope opens, so pairing it with EndChange has no effect.
	/// </summary>
	public dynamic BeginChange() => default;
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic EndChange() => default;
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic GetContentHost() => default;
	public dynamic GetInputHandler() => default;
	public dynamic IsEditing() => default;
} 
partial class ShapeEditController { partial class CellEditor { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic GetOwner() => default;
	public dynamic GetOwnerContext() => default;
} } 
partial class ShapeExplorerNode { 
	/// <summary>
	/// Returns null for any value.
	/// </summary>
	internal virtual global::ExplorerNode 蔡(object value) => default;
	internal virtual global::ExplorerNode 藓() => default;
	/// <summary>
	/// Takes a 鮺 collection and returns null.
	/// </summary>
	internal virtual global::PanelBase 蕺(global::鮺 panels) => default;
	/// <summary>
	/// Returns null.
	/// </summary>
	internal virtual string 蓈() => default;
} 
partial class ShapeExplorerNode { partial class AlignmentNode { 
	/// <summary>
	/// Holds what is assigned, like its sibling nodes.
	/// </summary>
	public dynamic bbh { get; set; }
} } 
partial class ShapeExplorerNode { partial class FillNode { 
	public dynamic bbl { get; set; }
} } 
partial class ShapeExplorerNode { partial class FontNode { 
	public dynamic bbn { get; set; }
} } 
partial class ShapeExplorerNode { partial class LineNode { 
	public dynamic bbp { get; set; }
} } 
partial class ShapeInfoPanel { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic InvalidateControls() => default;
} 
partial class ShapeRangeProtectionPanel { 
	public dynamic 鬈() => default;
} 
partial class Shared { 
	/// <summary>
	/// Static properties, so each value is shared by all code in the application domain. Assigning
	/// one here changes what every reader sees.
	/// </summary>
	public static dynamic GradientTypeListShapes { get; set; }
	public static dynamic HAlignList { get; set; }
	public static dynamic UnderlineStyleList { get; set; }
	public static dynamic VAlignList { get; set; }
} 
partial class SortExplorerNode { 
	/// <summary>
	/// Returns false.
	/// </summary>
	internal virtual bool 蜷() => default;
	internal virtual bool 螐() => default;
	/// <summary>
	/// Returns null for any collection.
	/// </summary>
	internal virtual global::PanelBase 蕺(global::鮺 panels) => default;
	internal virtual string 蓈() => default;
	/// <summary>
	/// No-op.
	/// </summary>
	internal virtual void 葯(global::PanelBase panel) { }
	/// <summary>
	/// No-op.
	/// </summary>
	internal virtual void 蟩() { }
} 
partial class SortKeyPanel { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic Localize() => default;
} 
partial class SortOptionsPanel { 
	public dynamic 鬈() => default;
} 
partial class Top10Panel { 
	public dynamic InitializePanel() => default;
	/// <summary>
	/// Returns null; no value is restored.
	/// </summary>
	public dynamic Revert() => default;
} 
partial class TrendlinePanel { 
	public dynamic UpdateCultureAwareControls() => default;
	/// <summary>
	/// Ignores its argument and returns null.
	/// </summary>
	public dynamic cbx(object p0) => default;
} 
partial class UniqueValuesPanel { 
	public dynamic InitializePanel() => default;
	public dynamic Revert() => default;
} 
partial class ValidationPanel { 
	public dynamic Localize() => default;
	/// <summary>
	/// Holds what is assigned.
	/// </summary>
	public dynamic extraState { get; set; }
} 
partial class WorkbookPainter { 
	/// <summary>
	/// Ignores the buffer and returns null.
	/// </summary>
	public dynamic ReleaseBuffer(object p0) => default;
} 
partial class WorkbookPanel { 
	public dynamic InitializePanel() => default;
	public dynamic RefreshControls() => default;
} 
partial class WorkbookSetOptionsPanel { 
	public dynamic InitializeText() => default;
} 
partial class WorkbookTreeNode { 
	/// <summary>
	/// Returns false for every effect, so no drag starts from the base node.
	/// </summary>
	internal virtual bool CanDrag(global::System.Windows.Forms.DragDropEffects effects) => default;
	/// <summary>
	/// Capability flags from here on are stored and read back as assigned, false until set.
	/// </summary>
	internal virtual bool IsCloseEnabled { get; set; }
	internal virtual bool IsDeleteEnabled { get; set; }
	internal virtual bool IsRenameEnabled { get; set; }
	internal virtual bool IsSaveEnabled { get; set; }
	/// <summary>
	/// Returns false for any name, so a rename through the base node reports failure.
	/// </summary>
	internal virtual bool Rename(string newName) => default;
	internal virtual bool SupportsClose { get; set; }
	internal virtual bool SupportsDelete { get; set; }
	internal virtual bool SupportsRename { get; set; }
	internal virtual bool SupportsSave { get; set; }
	/// <summary>
	/// Returns null whatever panel cache is passed.
	/// </summary>
	internal virtual global::PanelBase GetPanel(global::RENNOTIA.Windows.Forms.PanelCache panels) => default;
	internal virtual object GetPropertiesObject() => default;
	/// <summary>
	/// Stored type name; null until set.
	/// </summary>
	internal virtual string NodeType { get; set; }
	/// <summary>
	/// No-op.
	/// </summary>
	internal virtual void Close() { }
	internal virtual void Delete() { }
	internal virtual void InitializePanel(global::PanelBase panel) { }
	/// <summary>
	/// Typed overload. Two bool arguments bind here, and any other arguments bind the dynamic
	/// Save(object, object) below.
	/// </summary>
	internal virtual void Save(bool saveAs, bool prompt) { }
	/// <summary>
	/// Returns null; nothing is added.
	/// </summary>
	public dynamic AddCustomDocumentProperty() => default;
	public dynamic AddDefinedName() => default;
	public dynamic AddWorkbook() => default;
	public dynamic AddWorksheet() => default;
	/// <summary>
	/// The Is… and Can… flags below are stored values, null until set, so testing one before
	/// assignment fails at run time.
	/// </summary>
	public dynamic CanCollapseAll { get; set; }
	public dynamic CanExpandAll { get; set; }
	public dynamic Hide() => default;
	public dynamic InsertWorksheet() => default;
	public dynamic IsAddCustomPropertyEnabled { get; set; }
	public dynamic IsAddCustomPropertyVisible { get; set; }
	public dynamic IsAddDefinedNameEnabled { get; set; }
	public dynamic IsAddDefinedNameVisible { get; set; }
	public dynamic IsAddWorkbookEnabled { get; set; }
	public dynamic IsAddWorkbookVisible { get; set; }
	public dynamic IsAddWorksheetEnabled { get; set; }
	public dynamic IsAddWorksheetVisible { get; set; }
	public dynamic IsCloseVisible { get; set; }
	public dynamic IsCopySheetVisible { get; set; }
	public dynamic IsDeleteVisible { get; set; }
	public dynamic IsHideEnabled { get; set; }
	public dynamic IsHideVisible { get; set; }
	public dynamic IsInsertWorksheetEnabled { get; set; }
	public dynamic IsInsertWorksheetVisible { get; set; }
	public dynamic IsMakeVeryHiddenEnabled { get; set; }
	public dynamic IsMakeVeryHiddenVisible { get; set; }
	public dynamic IsOpenWorkbookVisible { get; set; }
	public dynamic IsRenameVisible { get; set; }
	public dynamic IsSaveVisible { get; set; }
	public dynamic IsShowInDesignerEnabled { get; set; }
	public dynamic IsShowInDesignerVisible { get; set; }
	public dynamic IsUnHideEnabled { get; set; }
	public dynamic IsUnHideVisible { get; set; }
	public dynamic MakeVeryHidden() => default;
	/// <summary>
	/// Object overload of Save; returns null.
	/// </summary>
	public dynamic Save(object p0, object p1) => default;
	public dynamic UnHide() => default;
} 
partial class WorkbookViewToolTips { 
	/// <summary>
	/// Holds the assigned tooltip component.
	/// </summary>
	public dynamic toolTips { get; set; }
	/// <summary>
	/// Holds the assigned view.
	/// </summary>
	public dynamic view { get; set; }
} 
partial class WorkbookWindow { 
	/// <summary>
	/// Converts into WorkbookWindowBase. This is legal only because WorkbookWindow does not inherit
	/// from it, and it always yields the target's default.
	/// </summary>
	public static implicit operator global::SpreadsheetGear.WorkbookWindowBase(global::WorkbookWindow value) => default;
} 
partial class PickerGridCell { 
	/// <summary>
	/// Stored cell text, readable on any PickerGrid cell type through the T0 : PickerGridCell
	/// constraint.
	/// </summary>
	internal virtual string Text { get; set; }
} 
namespace RENNOTIA.Windows.Forms
{
partial class AutoFilterCustomDialog { 
	/// <summary>
	/// Ignores both arguments and returns null.
	/// </summary>
	public dynamic CheckStateSet(object p0, object p1) => default;
	/// <summary>
	/// Returns null; the drop-down width is not changed.
	/// </summary>
	public dynamic ResizeComboBoxDropDownListWidth(object p0, object p1) => default;
} 
partial class AutoFilterTop10Dialog { 
	/// <summary>
	/// Returns null; no validator is attached.
	/// </summary>
	public dynamic AddNumericValidator(object p0, object p1, object p2, object p3) => default;
	/// <summary>
	/// Returns null for any pair of arguments.
	/// </summary>
	public dynamic Apply(object p0, object p1) => default;
	/// <summary>
	/// Returns null; no command runs.
	/// </summary>
	public dynamic ExecuteCommand(object p0) => default;
} 
partial class DataSeriesDialog { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic CreateDecimalValidator(object p0, object p1, object p2, object p3) => default;
	public dynamic Set(object p0, object p1) => default;
	/// <summary>
	/// Returns null; the command is not stored.
	/// </summary>
	public dynamic SetCommand(object p0) => default;
} 
partial class Dialog { 
	/// <summary>
	/// Four CheckStateChange overloads, chosen by the argument's static type. Each returns false,
	/// so no state change is reported.
	/// </summary>
	internal virtual bool CheckStateChange(global::RENNOTIA.Windows.Forms.Dialog.StateChangeEventArgs e) => default;
	internal virtual bool CheckStateChange(global::SpreadsheetGear.CommandState state) => default;
	internal virtual bool CheckStateChange(global::SpreadsheetGear.Commands.StateEventArgs e) => default;
	internal virtual bool CheckStateChange(global::SpreadsheetGear.StateChangeInfo e) => default;
	/// <summary>
	/// Property named like its type; stores what is assigned.
	/// </summary>
	public global::爂 爂 { get; set; }
	/// <summary>
	/// Converts a 爂 to a Dialog. The result is the default, null, for every input.
	/// </summary>
	public static implicit operator global::RENNOTIA.Windows.Forms.Dialog(global::爂 value) => default;
/// <summary>
/// Event args derived from 㓟 with no fields. GetKind returns null, not a Kind value.
/// </summary>
public class StateChangeEventArgs : global::㓟
{
	public StateChangeEventArgs() { }
	public virtual dynamic GetKind() => default;
/// <summary>
/// ActiveCellOrRangeSelection is 0 and WorkbookEdited is 1, so a zero-initialized Kind reads as
/// ActiveCellOrRangeSelection.
/// </summary>
public enum Kind { ActiveCellOrRangeSelection, WorkbookEdited }
}
} 
partial class ExplorerBase { 
	/// <summary>
	/// Ignores the event; no node is updated.
	/// </summary>
	internal virtual void OnStateChange(global::SpreadsheetGear.Windows.Forms.StateChangeEvent e) { }
} 
partial class FindReplaceDialog { 
	/// <summary>
	/// Returns null; no lock is taken, so ReleaseLock has nothing to undo.
	/// </summary>
	public dynamic GetLock() => default;
	public dynamic ReleaseLock() => default;
	/// <summary>
	/// Returns null without running the command.
	/// </summary>
	public dynamic RunCommand(object p0) => default;
} 
partial class GoalSeekDialog { 
	/// <summary>
	/// Two AddValidator overloads, taking two or four arguments. Both return null.
	/// </summary>
	public dynamic AddValidator(object p0, object p1) => default;
	public dynamic AddValidator(object p0, object p1, object p2, object p3) => default;
	/// <summary>
	/// Returns null, as does StartValidationAutoAppend.
	/// </summary>
	public dynamic EndValidationAutoAppend() => default;
	public dynamic ExecuteCommand(object p0) => default;
	public dynamic StartValidationAutoAppend() => default;
	/// <summary>
	/// Fields of the goal seek dialog, kept as stored properties that hold whatever is assigned and
	/// start as null.
	/// </summary>
	public dynamic _command { get; set; }
	public dynamic _goalSeeker { get; set; }
	public dynamic _statusTimer { get; set; }
	public dynamic _updateControls { get; set; }
	public dynamic _updateCurrentValue { get; set; }
	public dynamic _validatorChangingCell { get; set; }
	public dynamic _validatorTargetCell { get; set; }
	public dynamic _validatorTargetValue { get; set; }
	public dynamic buttonClose { get; set; }
	public dynamic buttonStartStop { get; set; }
	public dynamic components { get; set; }
	public dynamic labelChangingCell { get; set; }
	public dynamic labelCurrentValue { get; set; }
	public dynamic labelCurrentValueInfo { get; set; }
	public dynamic labelStatus { get; set; }
	public dynamic labelStatusInfo { get; set; }
	public dynamic labelTargetCell { get; set; }
	public dynamic labelTargetValue { get; set; }
	public dynamic tableLayoutPanelButtons { get; set; }
	public dynamic tableLayoutPanelMain { get; set; }
	public dynamic textBoxChangingCell { get; set; }
	public dynamic textBoxTargetCell { get; set; }
	public dynamic textBoxTargetValue { get; set; }
} 
partial class GoalSeekDialog { partial class GoalSeeker { 
	/// <summary>
	/// Holds the assigned form.
	/// </summary>
	public dynamic form { get; set; }
} } 
partial class PasteSpecialDialog { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic Set(object p0, object p1) => default;
} 
partial class StandardWidthDialog { 
	public dynamic Apply(object p0, object p1) => default;
	/// <summary>
	/// Ignores all five arguments and returns null.
	/// </summary>
	public dynamic CreateValidator(object p0, object p1, object p2, object p3, object p4) => default;
} 
partial class UngroupDialog { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic Apply(object p0, object p1) => default;
} 
partial class WorksheetOptionsPanel { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic RefreshUI() => default;
} 
}
namespace SpreadsheetGear
{
/// <summary>
/// Panel for an axis view, derived from PanelBase. SetCondition returns null.
/// </summary>
internal class AxisView : global::PanelBase
{
	public AxisView() { }
	public AxisView(object p0) { }
	/// <summary>
	/// Ignores the condition.
	/// </summary>
	public virtual dynamic SetCondition(object p0) => default;
}
internal class DefinedNamePanel : global::PanelBase
{
	public DefinedNamePanel() { }
	public DefinedNamePanel(object p0) { }
	/// <summary>
	/// Ignores the name and returns null.
	/// </summary>
	public virtual dynamic SetName(object p0) => default;
}
internal class DefinedNamesPanel : global::PanelBase
{
	public DefinedNamesPanel() { }
	public DefinedNamesPanel(object p0) { }
	/// <summary>
	/// Ignores the names and returns null.
	/// </summary>
	public virtual dynamic SetNames(object p0) => default;
}
internal class OutlinePanel : global::PanelBase
{
	public OutlinePanel() { }
	public OutlinePanel(object p0) { }
	/// <summary>
	/// Ignores the worksheet and returns null.
	/// </summary>
	public virtual dynamic SetWorksheet(object p0) => default;
}
/// <summary>
/// UI manager for the designer, derived from UIManagerBase and implementing IUIManager. Its members
/// return default values, and it converts implicitly to UIManager and to 爂.
/// </summary>
public class DesignerUIManager : global::SpreadsheetGear.Shapes.UIManagerBase, global::SpreadsheetGear.Advanced.IUIManager
{
	public DesignerUIManager() { }
	/// <summary>
	/// Static factory that returns null, so Create(x).Member fails at run time.
	/// </summary>
	public static dynamic Create(object p0) => default;
	/// <summary>
	/// Returns null; no setup happens.
	/// </summary>
	public static dynamic EnsureInitialized() => default;
	/// <summary>
	/// Conversion into UIManager. It always yields the default, not a wrapper around this manager.
	/// </summary>
	public static implicit operator global::SpreadsheetGear.Windows.Forms.UIManager(global::SpreadsheetGear.DesignerUIManager value) => default;
	public static implicit operator global::爂(global::SpreadsheetGear.DesignerUIManager value) => default;
	/// <summary>
	/// Ignores its three arguments and returns null.
	/// </summary>
	public virtual dynamic ActivateView(object p0, object p1, object p2) => default;
	public virtual dynamic CanPerformCommandHelpBuyNow() => default;
	public virtual dynamic GetCommandManager() => default;
	public virtual dynamic GetDialogManager() => default;
	public virtual dynamic GetScreenRectDIPs(object p0, object p1, object p2) => default;
	public virtual dynamic GetSelectionManager() => default;
	public virtual dynamic InDesigner() => default;
	public virtual dynamic IsFormAvailable() => default;
	/// <summary>
	/// Stored flag; null until set.
	/// </summary>
	public virtual dynamic IsUIUserInteractive { get; set; }
	/// <summary>
	/// The out parameter is set to false before returning null, as C# requires every out parameter
	/// to be assigned.
	/// </summary>
	public virtual dynamic NewWorkbook(object p0, out bool p1) { p1 = default; return default; }
	public virtual dynamic PerformCommandClose(object p0) => default;
	/// <summary>
	/// Same pattern: p1 is false and the result is null.
	/// </summary>
	public virtual dynamic PerformCommandOpenFile(object p0, out bool p1) { p1 = default; return default; }
	/// <summary>
	/// The callback is a Func over dynamic values and is never invoked, so its side effects do not
	/// happen.
	/// </summary>
	public virtual dynamic Post(object p0, global::System.Func<dynamic, dynamic> p1) => default;
	public virtual dynamic QueryCloseWorkbook(object p0) => default;
	public virtual dynamic RaiseInitialized(object p0) => default;
	public virtual dynamic Save(object p0, object p1, object p2) => default;
	public virtual dynamic SetActiveDesigner(object p0) => default;
	public virtual dynamic SetApplication(object p0) => default;
	/// <summary>
	/// Two ShowDialog overloads, taking two or three arguments. Both return null and show nothing.
	/// </summary>
	public virtual dynamic ShowDialog(object p0, object p1) => default;
	public virtual dynamic ShowDialog(object p0, object p1, object p2) => default;
	/// <summary>
	/// The three Show…Explorer methods each take five arguments and return null.
	/// </summary>
	public virtual dynamic ShowRangeExplorer(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic ShowShapeExplorer(object p0, object p1, object p2, object p3, object p4) => default;
	public virtual dynamic ShowWorkbookExplorer(object p0, object p1, object p2, object p3, object p4) => default;
}
/// <summary>
/// Designer host interface whose members all have default bodies, so a class implementing it
/// compiles without providing any of them.
/// </summary>
public interface IWorkbookDesignerHost
{
	/// <summary>
	/// Default getter returns null unless an implementing class supplies its own.
	/// </summary>
	global::SpreadsheetGear.ActiveValidator ActiveValidator { get => default; }
	global::SpreadsheetGear.WorkbookWindowBase ActiveWindow { get => default; }
	global::SpreadsheetGear.IDialogManagerDelegate DialogManagerDelegate { get => default; }
	/// <summary>
	/// The default setter discards the value, so a later read through the default getter still
	/// returns the enum's zero value.
	/// </summary>
	global::SpreadsheetGear.ControlKind ControlType { get => default; set { } }
	global::SpreadsheetGear.WorkbookViewBase ActiveWorkbookView { get => default; }
	global::SpreadsheetGear.Windows.Forms.UIManager UIManager { get => default; }
	/// <summary>
	/// Returns null, not an empty list; iterating the result with foreach throws
	/// NullReferenceException.
	/// </summary>
	global::System.Collections.Generic.List<global::SpreadsheetGear.WorkbookWindowBase> GetWindows() => default;
	/// <summary>
	/// Getter and setter default bodies. The setter keeps nothing, and the getter returns the zero
	/// value.
	/// </summary>
	global::System.Windows.Forms.FormWindowState WindowState { get => default; set { } }
	/// <summary>
	/// Default body does nothing with the view.
	/// </summary>
	void Activate(global::SpreadsheetGear.WorkbookViewBase workbookView) { }
	/// <summary>
	/// Default body ignores the file name.
	/// </summary>
	void AddFileToMRU(string filename) { }
	void LayoutMdi(global::System.Windows.Forms.MdiLayout state) { }
	void NewWindow() { }
	void NewWorkbook(string filename) { }
	/// <summary>
	/// Default body; no lock is touched.
	/// </summary>
	void RemoveLock() { }
	/// <summary>
	/// Default body ignores the status text.
	/// </summary>
	void StatusInfoChange(string status) { }
}
}
namespace SpreadsheetGear.Themes
{
// The picker grid PickerGridLayout under the names the colour palette uses: each of its steps hands on to the grid's own.
internal class GeneralGrid<T0> : global::PickerGridLayout<T0> where T0 : global::PickerGridCell
{
	/// <summary>
	/// Passes the provider to the PickerGridLayout&lt;T0&gt; base constructor unchanged.
	/// </summary>
	public GeneralGrid(global::PickerGridLayout<T0>.IRenderContextProvider provider) : base(provider) { }
	/// <summary>
	/// Returns null unless overridden. 淖 returns whatever this returns.
	/// </summary>
	internal virtual global::System.Collections.Generic.List<T0> GenerateSwatches() => default;
	/// <summary>
	/// Returns Size.Empty unless overridden.
	/// </summary>
	internal virtual global::System.Drawing.Size GetSwatchLayouts(global::SpreadsheetGear.RenderContext context) => default;
	/// <summary>
	/// Returns 0 unless overridden.
	/// </summary>
	internal virtual int AdjustSelectedSwatchIndex(int index, bool reverse, bool wrap) => default;
	/// <summary>
	/// Forwards to the base grid's 畼. A context that is not a 舀 becomes null through as. Since 畼
	/// below passes a 舀 here, the as recovers that same object, and calling base avoids looping
	/// back into the override.
	/// </summary>
	internal virtual void Draw(global::System.Drawing.Graphics g, global::SpreadsheetGear.RenderContext context, bool ffc) => base.畼(g, context as global::舀, ffc);
	/// <summary>
	/// Base-facing hook routed to GenerateSwatches.
	/// </summary>
	internal override global::System.Collections.Generic.List<T0> 淖() => GenerateSwatches();
	/// <summary>
	/// Passes the 舀 on where a RenderContext is expected.
	/// </summary>
	internal override global::System.Drawing.Size 港(global::舀 metrics) => GetSwatchLayouts(metrics);
	/// <summary>
	/// Arguments pass by position, so horizontal arrives as reverse and forward arrives as wrap.
	/// For example, 溈(2, true, false) calls AdjustSelectedSwatchIndex(2, true, false).
	/// </summary>
	internal override int 溈(int index, bool horizontal, bool forward) => AdjustSelectedSwatchIndex(index, horizontal, forward);
	/// <summary>
	/// Routes to Draw, which calls base.畼 directly. The chain 畼, Draw, base 畼 therefore ends after
	/// one round.
	/// </summary>
	internal override void 畼(global::System.Drawing.Graphics graphics, global::舀 metrics, bool showFocus) => Draw(graphics, metrics, showFocus);
}
}
namespace SpreadsheetGear.Windows.Forms
{
/// <summary>
/// Panel with one method that returns null.
/// </summary>
internal class AxisTitlePanel : global::PanelBase
{
	public AxisTitlePanel() { }
	public AxisTitlePanel(object p0) { }
	/// <summary>
	/// Ignores its argument.
	/// </summary>
	public virtual dynamic bso(object p0) => default;
}
internal class ChartPageSetupMarginsPanel : global::PanelBase
{
	public ChartPageSetupMarginsPanel() { }
	public ChartPageSetupMarginsPanel(object p0) { }
	/// <summary>
	/// Ignores its argument and returns null.
	/// </summary>
	public virtual dynamic crt(object p0) => default;
}
internal class ExplorerChartTypePanel : global::PanelBase
{
	public ExplorerChartTypePanel() { }
	/// <summary>
	/// Both arguments are discarded.
	/// </summary>
	public ExplorerChartTypePanel(object p0, object p1) { }
	public virtual dynamic ccq(object p0) => default;
}
partial class ActiveTabChangingEventArgs { 
	/// <summary>
	/// Fields of the event args class, kept as stored dynamic properties.
	/// </summary>
	public dynamic _activeTabIndex { get; set; }
	public dynamic _cancel { get; set; }
	public dynamic _sheet { get; set; }
} 
partial class CellBeginEditEventArgs { 
	/// <summary>
	/// Stored fields; _cancel holds whatever is assigned, null until then.
	/// </summary>
	public dynamic _cancel { get; set; }
	public dynamic _entry { get; set; }
	public dynamic _reason { get; set; }
} 
partial class CellCancelEditEventArgs { 
	/// <summary>
	/// Stored fields; _cancel starts null.
	/// </summary>
	public dynamic _activeCell { get; set; }
	public dynamic _cancel { get; set; }
	public dynamic _entry { get; set; }
	public dynamic _rangeSelection { get; set; }
} 
partial class CellEndEditEventArgs { 
	/// <summary>
	/// Stored fields of the end-edit args.
	/// </summary>
	public dynamic _activeCell { get; set; }
	public dynamic _cancel { get; set; }
	public dynamic _entry { get; set; }
	public dynamic _rangeSelection { get; set; }
} 
partial class ChartExplorer { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic CheckSelectedNode() => default;
	public dynamic CollapseAll() => default;
	/// <summary>
	/// Returns null; no lock count changes, so EnterLock and ExitLock need not be paired.
	/// </summary>
	public dynamic EnterLock() => default;
	public dynamic ExitLock() => default;
	public dynamic ExpandAll() => default;
	public dynamic InvalidateAllTextNodeTexts() => default;
	public dynamic RefreshSelectedPanel() => default;
	/// <summary>
	/// Returns null; nothing is laid out again.
	/// </summary>
	public dynamic RelayOut() => default;
	/// <summary>
	/// Ignores its argument; no nodes are removed.
	/// </summary>
	public dynamic RemoveNodes(object p0) => default;
} 
partial class CloseRequest { 
	/// <summary>
	/// Returns null even after SetVisibleText, because the text is not stored.
	/// </summary>
	public dynamic GetVisibleText() => default;
	public dynamic Refresh() => default;
	public dynamic SetVisibleText(object p0) => default;
	public dynamic dmd() => default;
	public dynamic dmf() => default;
	public dynamic dmg() => default;
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic Ⳡ() => default;
} 
partial class ControlBinding { 
	public dynamic AddLinkedControl(object p0) => default;
	/// <summary>
	/// Stored value; null until set.
	/// </summary>
	public dynamic AllowSelect { get; set; }
	public dynamic GetRefText() => default;
	public dynamic InitializeInputControl() => default;
	/// <summary>
	/// Returns null rather than a bool.
	/// </summary>
	public dynamic IsValid() => default;
	public dynamic MoveCursorToEnd() => default;
	public dynamic RePerformValidating() => default;
	public dynamic Reset() => default;
	public dynamic RestoreValueNoError() => default;
	/// <summary>
	/// Ignores its argument and returns null.
	/// </summary>
	public dynamic SetChecked(object p0) => default;
	public dynamic SetMandatory(object p0) => default;
	public dynamic SetOriginalText() => default;
	public dynamic SetRefText(object p0) => default;
	public dynamic SetText() => default;
	public dynamic Update() => default;
	/// <summary>
	/// Two Validate overloads, taking zero or one argument. Both return null.
	/// </summary>
	public dynamic Validate() => default;
	public dynamic Validate(object p0) => default;
	public dynamic ValidateStrict() => default;
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic dlx(object p0) => default;
	public dynamic dlz() => default;
	public dynamic dmf(object p0) => default;
} 
partial class EditorEventArgs { 
	/// <summary>
	/// Returns null even after SetKind, because the kind is not kept.
	/// </summary>
	public dynamic GetKind() => default;
	public dynamic SetKind(object p0) => default;
	/// <summary>
	/// Ignores the value and returns null.
	/// </summary>
	public dynamic SetValue(object p0) => default;
} 
partial class FactoryImpl { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic GetICellEditHost(object p0) => default;
	/// <summary>
	/// Returns null, so a caller passing the result as a dialog owner passes null.
	/// </summary>
	public dynamic GetIWin32Window(object p0) => default;
	public dynamic IsTopLevelControl(object p0) => default;
	/// <summary>
	/// The out message string is set to null before returning null.
	/// </summary>
	public dynamic LoadImageFile(object p0, object p1, object p2, object p3, object p4, out string p5) { p5 = default; return default; }
	/// <summary>
	/// Returns null; no dialog appears.
	/// </summary>
	public dynamic ShowFontDialog(object p0) => default;
	public dynamic ShowModalDialog(object p0) => default;
	/// <summary>
	/// Takes seven arguments and returns null; no designer opens.
	/// </summary>
	public dynamic ShowWorkbookDesigner(object p0, object p1, object p2, object p3, object p4, object p5, object p6) => default;
} 
partial class NumericValidator { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic AcceptValue() => default;
	public dynamic AcceptsFormulasAndHasFormula() => default;
	public dynamic AddComboBox(object p0) => default;
	public dynamic AttachLabel(object p0) => default;
	public dynamic ClearErrorText() => default;
	public dynamic ClearIsModified() => default;
	public dynamic Evaluate() => default;
	/// <summary>
	/// Getters from here return null, not a number, so arithmetic on them binds at run time and
	/// yields null.
	/// </summary>
	public dynamic GetDouble() => default;
	public dynamic GetDoubleValue() => default;
	public dynamic GetInt32() => default;
	public dynamic GetIntValue() => default;
	public dynamic GetInteger() => default;
	public dynamic GetValue() => default;
	public dynamic IsValid() => default;
	public dynamic ParseText() => default;
	public dynamic RefreshUI() => default;
	/// <summary>
	/// Two SetAll overloads, taking zero or one argument. Both return null.
	/// </summary>
	public dynamic SetAll() => default;
	public dynamic SetAll(object p0) => default;
	public dynamic SetAllowEmpty(object p0) => default;
	/// <summary>
	/// Ignores the value; a later GetDouble still returns null.
	/// </summary>
	public dynamic SetDouble(object p0) => default;
	public dynamic SetRefText(object p0) => default;
	public dynamic SetValue(object p0) => default;
	public dynamic StoreValue() => default;
	public dynamic Update() => default;
	public dynamic UpdateControl() => default;
	public dynamic UpdateData() => default;
	public dynamic UpdateText() => default;
	public dynamic UpdateValue() => default;
	public dynamic Validate() => default;
	public dynamic ValidateStrict() => default;
	/// <summary>
	/// Stored value, separate from SetValue, which keeps nothing. Only assignments to Value are
	/// read back through Value.
	/// </summary>
	public dynamic Value { get; set; }
	public dynamic dlz() => default;
	/// <summary>
	/// Three dmf forms across the nested classes, all returning null.
	/// </summary>
	public dynamic dmf() => default;
	public dynamic dmf(object p0) => default;
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic dmz() => default;
} 
partial class NumericValidator2 { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic GetControl() => default;
	public dynamic GetValue() => default;
	public dynamic Reset() => default;
	/// <summary>
	/// Ignores its argument.
	/// </summary>
	public dynamic SetActive(object p0) => default;
} 
partial class PanelChartAxisCategory { 
	public dynamic Localize() => default;
} 
partial class RangeChangedEventArgs { 
	/// <summary>
	/// Stored range; null until set.
	/// </summary>
	public dynamic _range { get; set; }
} 
partial class RangeExplorer { 
	/// <summary>
	/// Returns null; nothing tracks the update, so EndTreeUpdate needs no matching call.
	/// </summary>
	public dynamic BeginTreeUpdate() => default;
	public dynamic CheckLayoutPanel() => default;
	public dynamic CollapseAll() => default;
	public dynamic EndTreeUpdate() => default;
	public dynamic ExpandAll() => default;
	public dynamic InvalidateCategoryFlags() => default;
	public dynamic UpdateCategoryFlags() => default;
	/// <summary>
	/// Ignores its argument and returns null.
	/// </summary>
	public dynamic UpdateRangeExplorerNodes(object p0) => default;
	public dynamic UpdateStatus() => default;
	/// <summary>
	/// Two stored values.
	/// </summary>
	public dynamic _propsHyperlink { get; set; }
	public dynamic _propsValidation { get; set; }
} 
partial class RangeSelectionChangedEventArgs { 
	public dynamic _range { get; set; }
} 
partial class RangeSelectionChangingEventArgs { 
	/// <summary>
	/// Stored fields; _cancel starts null.
	/// </summary>
	public dynamic _cancel { get; set; }
	public dynamic _range { get; set; }
} 
partial class ShapeActionEventArgs { 
	/// <summary>
	/// Stored fields of the shape action args.
	/// </summary>
	public dynamic _control { get; set; }
	public dynamic _shape { get; set; }
	public dynamic _shapeActionType { get; set; }
} 
partial class ShapeSelectionChangedEventArgs { 
	public dynamic _shapeRange { get; set; }
} 
partial class ShapeSelectionChangingEventArgs { 
	/// <summary>
	/// Stored fields; _cancel starts null.
	/// </summary>
	public dynamic _cancel { get; set; }
	public dynamic _shapeRange { get; set; }
} 
partial class ShowErrorEventArgs { 
	/// <summary>
	/// Stored caption, handled flag and message.
	/// </summary>
	public dynamic _caption { get; set; }
	public dynamic _handled { get; set; }
	public dynamic _message { get; set; }
} 
partial class UIManager { 
	/// <summary>
	/// Stored value; null until set.
	/// </summary>
	public dynamic ActiveWorkbookView { get; set; }
	/// <summary>
	/// Two Execute overloads, taking two or three arguments. Both return null, so no command runs.
	/// </summary>
	public dynamic Execute(object p0, object p1) => default;
	public dynamic Execute(object p0, object p1, object p2) => default;
	public dynamic GetCommandManager() => default;
	public dynamic GetDialogManager() => default;
	/// <summary>
	/// Returns null for any argument.
	/// </summary>
	public dynamic GetUIManager(object p0) => default;
	public dynamic IsLayoutInProgress { get; set; }
	public dynamic IsUnrestricted { get; set; }
	public dynamic RunningWithYieldHandler { get; set; }
	/// <summary>
	/// Returns null; nothing is subscribed, so StopListeningActiveCellChange has nothing to remove.
	/// </summary>
	public dynamic StartListeningActiveCellChange() => default;
	public dynamic StopListeningActiveCellChange() => default;
	public dynamic WorkbookDesigner { get; set; }
	public dynamic _uiManager { get; set; }
	/// <summary>
	/// Property named like its type; stores what is assigned.
	/// </summary>
	public global::爂 爂 { get; set; }
} 
partial class WindowListDialog { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic SelectedForm() => default;
} 
partial class WorkbookDesigner { 
	/// <summary>
	/// Stored control type; null until set.
	/// </summary>
	public dynamic ControlType { get; set; }
	/// <summary>
	/// Designer fields kept as stored dynamic properties, null until assigned.
	/// </summary>
	public dynamic _dialogManagerDelegate { get; set; }
	public dynamic _filenames { get; set; }
	public dynamic _formLoaded { get; set; }
	public dynamic _formShown { get; set; }
	public dynamic _integration { get; set; }
	public dynamic _mdiChildBounds { get; set; }
	public dynamic _mdiChildMaximized { get; set; }
	public dynamic _mdiChildMaximizedRestoreBounds { get; set; }
	public dynamic _mdiClientOldSize { get; set; }
	public dynamic _menuCommandsInvalid { get; set; }
	public dynamic _menuOpenedCount { get; set; }
	public dynamic _recentFileList { get; set; }
	public dynamic _startUpWorkbook { get; set; }
	public dynamic _toolbarCommandsInvalid { get; set; }
	public dynamic _uiManager { get; set; }
	public dynamic _undoCommandInvalid { get; set; }
	public dynamic _windowsInvalid { get; set; }
	public dynamic components { get; set; }
	/// <summary>
	/// The one statically typed field here; it holds the assigned MdiClient or null.
	/// </summary>
	public global::System.Windows.Forms.MdiClient MdiClient { get; set; }
/// <summary>
/// Nested class with only a parameterless constructor and no members.
/// </summary>
public class WorkbookDesignerForm
{
	public WorkbookDesignerForm() { }
}
} 
partial class WorkbookExplorer { 
	/// <summary>
	/// Returns null.
	/// </summary>
	public dynamic CheckLayoutSelectedObject() => default;
	public dynamic CollapseAll() => default;
	public dynamic ExpandAll() => default;
	public dynamic RaiseAfterLayoutEvent() => default;
	/// <summary>
	/// Ignores its argument and returns null.
	/// </summary>
	public dynamic RenameChildNode(object p0) => default;
	public dynamic ResumeExplorerLayout() => default;
	public dynamic SelectFoundDefinedName(object p0) => default;
	public dynamic ShowInDesigner(object p0) => default;
	/// <summary>
	/// Returns null; nothing is suspended, so ResumeExplorerLayout needs no pairing.
	/// </summary>
	public dynamic SuspendExplorerLayout() => default;
} 
}

namespace SpreadsheetGear.CustomFunctions
{
/// <summary>
/// Empty type whose only effect is that its namespace exists, so a using directive naming the
/// namespace resolves. Each NamespaceMarker below does the same for its own namespace.
/// </summary>
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace SpreadsheetGear.Deployment
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace SpreadsheetGear.Diagrams.Charts
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace SpreadsheetGear.Dialogs
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
/// <summary>
/// Empty public class with only a parameterless constructor.
/// </summary>
public class ShowMessageAsync
{
	public ShowMessageAsync() { }
}
}
namespace SpreadsheetGear.Drawing.Display
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace SpreadsheetGear.EMF
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace SpreadsheetGear.Functions
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace SpreadsheetGear.Geometry
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace SpreadsheetGear.HtmlRendering
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace SpreadsheetGear.Interfaces
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace SpreadsheetGear.Odf
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace SpreadsheetGear.Rendering
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace SpreadsheetGear.Shapes.Geometry
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace SpreadsheetGear.Shapes.VML
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace SpreadsheetGear.Xaml
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace SpreadsheetGear.Xaml.NumberFormatControl
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace SpreadsheetGear.Xps
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 㒂
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 㔅
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 㗁
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 㩁
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 䊩
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 䤋
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 䥞
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 厌
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 厹
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 扃
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 掯
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 昆
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 秊
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 罀
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 聀
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 苐
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 蕣.襭
{
/// <summary>
/// Marker for a nested namespace, which makes both the outer and inner namespace names exist.
/// </summary>
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 觰.蓄
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 谠.覸.__n69a56b7e
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 賴
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 钭
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 閔
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace 陱
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
namespace ꌛ
{
internal class NamespaceMarker
{
	public NamespaceMarker() { }
}
}
/// <summary>
/// Button control with a drop-down. Its hooks return default values, and it holds two nested
/// drop-down types.
/// </summary>
public class DropDownButton : global::System.Windows.Forms.Control
{
	public DropDownButton() { }
	/// <summary>
	/// Returns null, so no drop-down exists unless a derived button overrides this.
	/// </summary>
	protected virtual global::System.Windows.Forms.ToolStripDropDown CreateDropDown() => default;
	/// <summary>
	/// Paints nothing for any bounds.
	/// </summary>
	protected virtual void PaintContent(global::System.Drawing.Graphics g, global::System.Drawing.Rectangle bounds) { }
	/// <summary>
	/// Returns false, so the drop-down reads as disabled unless overridden.
	/// </summary>
	protected virtual bool IsDropDownEnabled() => default;
	/// <summary>
	/// Returns false; no update begins.
	/// </summary>
	protected virtual bool TryBeginUpdate() => default;
	/// <summary>
	/// No-op.
	/// </summary>
	protected virtual void OnDropDownShow() { }
	/// <summary>
	/// Both arguments are discarded.
	/// </summary>
	public DropDownButton(object p0, object p1) { }
	/// <summary>
	/// Declares its own Events, which hides the inherited protected Component.Events list wherever
	/// the static type is DropDownButton or derived. Reads there get this stored dynamic value
	/// instead.
	/// </summary>
	public virtual dynamic Events { get; set; }
	/// <summary>
	/// Stored value; null until set.
	/// </summary>
	public virtual dynamic Filter { get; set; }
	public virtual dynamic GetDropDown() => default;
	public virtual dynamic GetWorkbookContext() => default;
	public virtual dynamic GetWorksheet() => default;
	public virtual dynamic IsDropDownVisible() => default;
	public virtual dynamic IsFiltered { get; set; }
	public virtual dynamic RefreshWorkbook() => default;
/// <summary>
/// Drop-down menu derived from ToolStripDropDown, nested in DropDownButton. Its hooks do nothing or
/// return default values.
/// </summary>
public class CheckTreeMenu : global::System.Windows.Forms.ToolStripDropDown
{
	public CheckTreeMenu() { }
	/// <summary>
	/// Paints nothing for the item.
	/// </summary>
	protected virtual void PaintMenuItem(global::System.Drawing.Graphics g, global::System.Windows.Forms.ToolStripMenuItem item) { }
	/// <summary>
	/// Returns a null Task, which throws NullReferenceException if awaited.
	/// </summary>
	protected virtual global::System.Threading.Tasks.Task ExecuteItemAsync(global::UiJob job, object item) => default;
	protected virtual void OnBeforeShow() { }
	public CheckTreeMenu(object p0) { }
	public virtual dynamic CloseEditor() => default;
	public virtual dynamic GetWorksheet() => default;
	// The color swatch a menu item paints: set up with the item's color and bounds, rendered into the paint state.
	public class ColorSwatch : global::IRenderable
	{
		/// <summary>
		/// Ignores the color and leaves the ref bounds unchanged, so the caller's rectangle comes
		/// back as passed.
		/// </summary>
		public virtual void Setup(object color, ref global::PixelRectangle bounds) { }
	}
	/// <summary>
	/// Returns null without acting on the item.
	/// </summary>
	public virtual dynamic ExecuteItemAction(object p0) => default;
	public virtual dynamic GetEditor() => default;
	public virtual dynamic GetLayout() => default;
	public virtual dynamic IsRebuilding() => default;
	/// <summary>
	/// Ignores its argument.
	/// </summary>
	public virtual dynamic SetDividerVisible(object p0) => default;
}
/// <summary>
/// Drop-down for a list, derived from ToolStripDropDown, with a nested list box type.
/// </summary>
public class ListDropDown : global::System.Windows.Forms.ToolStripDropDown
{
	public ListDropDown() { }
	public ListDropDown(object p0) { }
/// <summary>
/// Nested list box class with one method.
/// </summary>
public class DropDownListBox
{
	public DropDownListBox() { }
	/// <summary>
	/// Returns null rather than a width.
	/// </summary>
	public virtual dynamic GetMinWidth() => default;
}
}
}
