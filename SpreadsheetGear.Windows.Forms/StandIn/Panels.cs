// Stand-in (hand-written): the engine is absent; these types and members only let this part's files compile and run:
// properties store what is set, methods return default.
#pragma warning disable

// The engine's cell style base of ColorCellStyle; its hit test takes the Drawing part's shape job, so it lives here.
internal class CellStyleBase
{
	internal CellStyleBase(廣 owner) { }
	internal virtual bool IsHidden() => default;
	internal virtual double DefaultHeight() => default;
	internal virtual 攥 CreateNextCell(bool last) => default;
	internal virtual bool ꚁ(㗪.__nd3d5aef8d9089b9a45e08a37 job, 詥 layout, int x, int y) => default;
	internal dynamic Ⱞ() => default;
}

// Engine types whose static members PanelCFColorScaleCriterion.cs imports.
namespace 觰.蓄
{
	internal class __nffa4be3189efb4fb { internal class 扃 { internal class 噓 { } } }
}
namespace 谠.覸.__n69a56b7e
{
	internal class 䭃 { internal class 擠 { } }
}
namespace 䊩
{
	internal class 䭃 { }
}
namespace 览.扃350.__n7f25836669a72ae325f00e8b
{
	internal class __nc45d35926db3fd1c44b0ae71 { }
}

// The panels set a chart command's options through Set methods; the Windows part's chart commands take the same
// options as properties (each marks its option as changed).
internal static class ChartCommandOptions
{
	internal static void SetHasAxis(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.AxisOptions2Command c, bool value) => c.IsVisible = value;
	internal static void SetHasMajorGridlines(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.AxisOptions2Command c, bool value) => c.HasMajorGridlines = value;
	internal static void SetHasMinorGridlines(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.AxisOptions2Command c, bool value) => c.HasMinorGridlines = value;
	internal static void SetReversePlotOrder(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.AxisOptions2Command c, bool value) => c.ReversePlotOrder = value;
	internal static void SetMajorTickMark(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.AxisOptions2Command c, global::SpreadsheetGear.Charts.TickMark value) => c.MajorTickMark = value;
	internal static void SetMinorTickMark(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.AxisOptions2Command c, global::SpreadsheetGear.Charts.TickMark value) => c.MinorTickMark = value;
	internal static void SetTickLabelPosition(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.AxisOptions2Command c, global::SpreadsheetGear.Charts.TickLabelPosition value) => c.TickLabelPosition = value;
	internal static void SetOverlap(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.GroupOptionsCommand c, double value) => c.Overlap = value;
	internal static void SetGapWidth(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.GroupOptionsCommand c, double value) => c.GapWidth = value;
	internal static void SetGapDepth(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.GroupOptionsCommand c, double value) => c.GapDepth = value;
	internal static void SetFirstSliceAngle(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.GroupOptionsCommand c, double value) => c.FirstSliceAngle = value;
	internal static void SetDoughnutHoleSize(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.GroupOptionsCommand c, double value) => c.DoughnutHoleSize = value;
	internal static void SetBubbleScale(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.GroupOptionsCommand c, double value) => c.BubbleScale = value;
	internal static void SetHasDropLines(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.GroupOptionsCommand c, bool value) => c.HasDropLines = value;
	internal static void SetHasHiLoLines(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.GroupOptionsCommand c, bool value) => c.HasHiLoLines = value;
	internal static void SetHasUpDownBars(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.GroupOptionsCommand c, bool value) => c.HasUpDownBars = value;
	internal static void SetHasRadarAxisLabels(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.GroupOptionsCommand c, bool value) => c.HasRadarAxisLabels = value;
	internal static void SetVaryByCategories(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.GroupOptionsCommand c, bool value) => c.VaryByCategories = value;
	internal static void SetShowNegativeBubbles(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.GroupOptionsCommand c, bool value) => c.ShowNegativeBubbles = value;
	internal static void SetSizeRepresents(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.GroupOptionsCommand c, global::SpreadsheetGear.Charts.SizeRepresents value) => c.SizeRepresents = value;
	internal static void SetExplosion(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.SeriesOptionsCommand c, double value) => c.Explosion = value;
	internal static void SetSmooth(this global::SpreadsheetGear.Commands.Charts.SetChartCommand.SeriesOptionsCommand c, bool value) => c.Smooth = value;
}

// Conditional format commands of the engine (absent): the panels build and run them as commands.
internal abstract class ConditionCommandBase : global::SpreadsheetGear.Commands.Command
{
	public override string DisplayText => default;
	public override global::SpreadsheetGear.Commands.CommandUndoSupport UndoSupport => default;
}
internal class AboveAverageCommand : ConditionCommandBase
{
	public AboveAverageCommand(object target, object condition) { }
	public virtual dynamic SetAboveBelow(object p0) => default;
	public virtual dynamic SetNumStdDev(object p0) => default;
}
internal class ColorScaleCommand : ConditionCommandBase
{
	public ColorScaleCommand(object target, object condition) { }
	public virtual dynamic SetScaleType(object p0) => default;
}
namespace SpreadsheetGear
{
	internal class ConditionEditCommand : global::ConditionCommandBase
	{
		public ConditionEditCommand(object target, object condition) { }
		public virtual dynamic SetValue(object p0) => default;
	}
}

// DialogUtils and Tool: the conditional-format pages' names for this part's Shared helpers (their lists and parsers
// are Shared's); these give Shared's helpers the names those pages call them by.
internal static class SharedPageNames
{
	extension(global::Shared)
	{
		internal static void FillItems(global::System.Windows.Forms.ListControl control, global::System.Collections.Generic.List<string> items) => global::Shared.SetList(control, items);
		internal static void SetListItems(global::System.Windows.Forms.ListControl control, global::System.Collections.Generic.List<string> items) => global::Shared.SetList(control, items);
		internal static void SelectItem(global::System.Windows.Forms.ListControl control, string text, bool enabled) => global::Shared.SetListBoxText(control, text, enabled);
		internal static void SelectListItem(global::System.Windows.Forms.ListControl control, string text, bool enabled) => global::Shared.SetListBoxText(control, text, enabled);
		internal static void SetBindingText(global::SpreadsheetGear.Windows.Forms.ControlBinding binding, string text) => global::Shared.SetTextBoxText((global::System.Windows.Forms.TextBox)binding.GetTargetControl(), text);
		internal static global::System.Collections.Generic.List<string> ToTextList(global::Shared.AboveAverageType[] list) => global::Shared.ToString(list);
		internal static global::System.Collections.Generic.List<string> ToTextList(global::ColorScaleType[] list) => global::Shared.ToString(list);
		internal static global::System.Collections.Generic.List<string> FormatConditionOperatorsToText(global::SpreadsheetGear.FormatConditionOperator[] list) => global::Shared.ToString(list);
		internal static global::System.Collections.Generic.List<string> FormatConditionTypesToText(global::SpreadsheetGear.FormatConditionType[] list) => global::Shared.ToString(list);
		internal static string AboveAverageToText(global::SpreadsheetGear.AboveBelow aboveBelow, int stdDev) => global::Shared.ToString(aboveBelow, stdDev);
		internal static string ColorScaleTypeToText(global::ColorScaleType type) => global::Shared.ToString(type);
		internal static void ParseAboveAverage(string text, out global::SpreadsheetGear.AboveBelow aboveBelow, out int stdDev) => global::Shared.ToAS(text, out aboveBelow, out stdDev);
		internal static global::ColorScaleType ParseColorScaleType(string text) => global::Shared.ToColorScaleType(text);
	}
}

// Adds the menu items and tree nodes the filter menu's model builds to the drop-down's item and node lists.
internal static class CollectionHelper
{
	internal static void AddRange<T>(global::System.Collections.IList list, T[] items)
	{
		foreach (T item in items)
			list.Add(item);
	}
}

// The editors the editor factory builds over the view's edit manager (their files hold only their text boxes).
partial class CellEditController
{
	internal CellEditController(global::SpreadsheetGear.Windows.Forms.EditManagerCore editManager) : base(editManager, null) { }
}
partial class ShapeEditController
{
	internal ShapeEditController(global::SpreadsheetGear.Windows.Forms.EditManagerCore editManager) { }
}

namespace SpreadsheetGear.Windows.Forms
{
	// The value axis page reads and adjusts the edit's kind and bounds as AllowNegativeValuesFlag, MinValue and MaxValue.
	partial class EditorEventArgs
	{
		internal NumberType AllowNegativeValuesFlag { get => GetRangeKind(); set => SetRangeKind(value); }
		internal double MinValue { get => GetMinimum(); set => SetMinimum(value); }
		internal double MaxValue { get => GetMaximum(); set => SetMaximum(value); }
	}
}

// The engine's axis group of a chart (its axes of one group), as this part's helpers read it; its Primary and
// Secondary are the chart API's axis groups, which the panels name through it.
internal class AxisGroup
{
	internal const global::SpreadsheetGear.Charts.AxisGroup Primary = global::SpreadsheetGear.Charts.AxisGroup.Primary;
	internal const global::SpreadsheetGear.Charts.AxisGroup Secondary = global::SpreadsheetGear.Charts.AxisGroup.Secondary;
	internal dynamic GetAxis(object axisType) => default;
	internal dynamic GetAxisTypes() => default;
	internal class Collection
	{
		internal int GetCount() => default;
		internal AxisGroup GetItem(int index) => default;
	}
}

// The chart type models the chart explorer hands its type panel: one for the chart, one for a series of it.
namespace 呵.__nd3d5aef8d9089b9a45e08a37
{
	internal class ChartTypeModel { internal ChartTypeModel(object uiManager) { } }
	internal class SeriesChartTypeModel { internal SeriesChartTypeModel(object uiManager, object series) { } }
}

namespace SpreadsheetGear
{
	// The save-as dialog's command: the Windows part's save-workbook command.
	internal class 㩢
	{
		internal class SaveWorkbookAsCommand : global::SpreadsheetGear.Commands.Implementation.Command.SaveWorkbook
		{
			internal SaveWorkbookAsCommand(IWorkbook workbook, FileFormat fileFormat, string fileName, bool keepOpenAfterSaveAs) : base(workbook, fileFormat, fileName, keepOpenAfterSaveAs) { }
		}
	}
}

namespace SpreadsheetGear.Windows.Forms
{
	// The designer form is the engine's workbook designer the dialog service hands back.
	partial class WorkbookDesigner : global::SpreadsheetGear.Shapes.床 { }
}

// The engine's common worksheet control and window, which this part's cell control and window extend: the window's
// view factory is the Windows part's view factory base (SelectionController).
namespace SpreadsheetGear
{
	internal class CommonCellsWorksheetControl : global::SpreadsheetGear.IWorksheetControl
	{
		public CommonCellsWorksheetControl() { }
		internal virtual global::SpreadsheetGear.CommonCellsWorksheetWindow CreateWorksheetWindow() => default;
		internal virtual global::SpreadsheetGear.DrawingMode CreateDrawingMode(global::SpreadsheetGear.ShapeRendering.ShapeGeometryFactory geometryFactory, global::SpreadsheetGear.Shapes.IShape initialShape) => default;
		internal virtual global::SpreadsheetGear.DrawingMode CreateShapeEditMode(global::SpreadsheetGear.ShapeRendering.ShapeGeometryFactory geometryFactory, global::SpreadsheetGear.Shapes.IShape initialShape) => default;
		internal virtual global::SpreadsheetGear.EditorView CreateEditor() => default;
		internal virtual global::SpreadsheetGear.SelectionView CreateSelectionView() => default;
		internal virtual void OnWorksheetChanged(global::SpreadsheetGear.WorksheetChange change) { }
		public CommonCellsWorksheetControl(object p0) { }
		public virtual dynamic GetEditorContext() => default;
		public virtual dynamic GetEditorState() => default;
		public virtual dynamic GetHost() => default;
		public virtual dynamic GetSelectionContext() => default;
		public virtual dynamic GetWorksheetWindow() => default;
		public virtual dynamic IsActive() => default;
		public virtual dynamic OnWorksheetChanged(object p0) => default;
	}
	internal class CommonCellsWorksheetWindow : global::SpreadsheetGear.Commands.屴
	{
		public CommonCellsWorksheetWindow() { }
		internal virtual global::SpreadsheetGear.EditorView CreateCellEditor(global::SpreadsheetGear.EditorKind kind) => default;
		internal virtual global::SpreadsheetGear.RowColumnView CreateRowColumn() => default;
		internal virtual global::SelectionController CreateViewFactory() => default;
		public CommonCellsWorksheetWindow(object p0, object p1) { }
		public virtual dynamic GetCellEditorContext() => default;
		public virtual dynamic GetRowColumnContext() => default;
		public virtual dynamic GetViewFactoryContext() => default;
	}
}
