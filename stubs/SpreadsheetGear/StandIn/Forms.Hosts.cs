// Stand-in (hand-written from the WinForms part's calls): the hosts its settings panels are built for. The panels
// name their host by several names (the UI manager 爂, the explorer form, the spreadsheet control); each is the
// panel host the panels' base takes.
#pragma warning disable
partial class 爂 : global::SpreadsheetGear.Windows.Forms.IPanelHost, global::SpreadsheetGear.IWorkbookSet, global::SpreadsheetGear.Charts.IWinFormsServiceProvider
{
	// The shape panels take the UI manager as the workbook set they edit.
	global::SpreadsheetGear.IWorkbooks global::SpreadsheetGear.IWorkbookSet.Workbooks => default;
	void global::SpreadsheetGear.IWorkbookSet.GetLock() { }
	void global::SpreadsheetGear.IWorkbookSet.ReleaseLock() { }
}

namespace SpreadsheetGear
{
	partial class ExplorerForm : global::SpreadsheetGear.Windows.Forms.IPanelHost
	{
	}

	// A form control on the sheet hands a mouse press on to the view (which captures the mouse for it).
	partial class WorkbookView
	{
		public virtual dynamic Capture { get; set; }
		public virtual dynamic HandleMouseDown(object job, object e) => default;
	}
}

namespace SpreadsheetGear.Windows.Controls
{
	partial class SpreadsheetControl : global::SpreadsheetGear.Windows.Forms.IPanelHost
	{
	}
}

// A shape shown on a workbook view is built for the view's host, the shapes' geometry and its place in the z-order.
namespace SpreadsheetGear.Shapes
{
	partial class ShapeView
	{
		public ShapeView(global::WorkbookViewHost workbookViewHost, global::SpreadsheetGear.ShapeNode.ShapeGeometryFactory geometryFactory, int zOrder) { }
	}
}

// The view's host gives the workbook set of its view (the shape controls ask it for custom controls).
public static class WorkbookViewHostMembers
{
	public static dynamic GetWorkbookSet(this global::WorkbookViewHost host) => default;
}

// The designer's parts are built for their owner: the shape tool (毀) and the painter (澓) for the view, the window
// factory (牛, the commands' host 屴 of the view factories it makes) for the painter.
partial class 毀
{
	public 毀(object owner) { }
}

partial class 澓
{
	public 澓(object owner) { }
	// The painter's layers (the Windows part's layer type; an override names it).
	protected virtual object CreateCellLayer() => default;
	protected virtual object CreateHeaderLayer() => default;
	protected virtual object CreateOverlayLayer() => default;
}

partial class 牛 : global::SpreadsheetGear.Commands.屴
{
	public 牛(object owner) { }
	// The view factory (the Windows part's type; an override names it).
	internal virtual object 냯() => default;
}

// Waits in a job for a task of a known result type and gives its result.
partial class 㑹
{
	public static T0 __nd3d5aef8d9089b9a45e08a37<T0>(object job, object task) => default;
}
