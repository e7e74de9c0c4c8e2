/*
 * Answers enablement and caption questions for workbook-view menu commands from a ValidatorState
 * snapshot. It also runs the matching commands for clearing, deleting, inserting, comments, shape
 * ordering, grouping and dialogs. Most predicates read one flag from the state, and the composite
 * ones combine those flags with the read-only check from the app info. Each async action first
 * fetches the active validator state through GetValidatorAsync, builds a command from the current
 * selection and runs it through ExecuteAsync. Insert actions pick a target shape collection and a
 * position from that same selection, and select the new shape only when execution reports success.
 */
using System;
using System.Threading.Tasks;
using SpreadsheetGear;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Commands;
using static SpreadsheetGear.Commands.CommandRange;
using SpreadsheetGear.Shapes;

/// <summary>
/// Helper for the cell, comment, chart and shape commands of a workbook view.
/// </summary>
internal class ShapeExecutorHelper
{
	/// <summary>
	/// The chart type handed to AddChart by InsertChartAsync.
	/// </summary>
	private const ChartType DefaultChartType = (ChartType)16;

	/// <summary>
	/// Supplies the command manager, edit controller, read-only flag, form-control sizes and dialog
	/// display; every member that needs the application goes through it.
	/// </summary>
	private readonly IExecutorAppInfo executorAppInfo;

	/// <summary>
	/// Create a new instance of ShapeExecutorHelper
	/// </summary>
	/// <param name="executorAppInfo"></param>
	internal ShapeExecutorHelper(IExecutorAppInfo executorAppInfo)
		=> this.executorAppInfo = executorAppInfo;

	/// <summary>
	/// Read through ExecutorAppInfo on every access rather than stored, so it always reflects the
	/// manager the app info exposes at that moment.
	/// </summary>
	internal CommandManager CommandManager
		=> this.ExecutorAppInfo.CommandManager;

	internal IEditController EditController
		=> this.ExecutorAppInfo.EditController;

	/// <summary>
	/// Calls IsReadOnly() on each access, so the Can... predicates see the current read-only state.
	/// </summary>
	internal bool IsReadOnly
		=> this.executorAppInfo.IsReadOnly();

	internal IExecutorAppInfo ExecutorAppInfo
		=> this.executorAppInfo;

	internal IChart GetCurrentSelectedChart(ValidatorState state)
		=> state.SelectedChart;

	/// <summary>
	/// Clearing needs a writable workbook and either a range or a shape selection; ClearAsync then
	/// chooses between deleting shapes and clearing cells.
	/// </summary>
	internal bool CanClear(ValidatorState state)
		=> !this.IsReadOnly && this.IsRangeOrShapeSelected(state);

	internal bool CanPaste(ValidatorState state)
		=> this.IsCommandReady(state) && this.HasClipboardData(state);

	/// <summary>
	/// Uses the same classification as IsDeleteCells and IsDeleteColumns, and falls back to the
	/// rows caption whenever neither holds.
	/// </summary>
	internal string GetDeleteCaption(ValidatorState state)
	{
		if (this.IsDeleteCells(state))
		{
			return "&Delete Cells...";
		}

		if (this.IsDeleteColumns(state))
		{
			return "&Delete Columns";
		}

		return "&Delete Rows";
	}

	/// <summary>
	/// Picks the permission flag that matches the caption chosen by GetDeleteCaption, so menu text
	/// and enablement agree.
	/// </summary>
	internal bool IsDeleteAvailable(ValidatorState state)
	{
		if (this.IsDeleteCells(state))
		{
			return state.CanDeleteCells;
		}

		if (this.IsDeleteColumns(state))
		{
			return state.CanDeleteColumns;
		}

		return state.CanDeleteRows;
	}

	internal bool IsWorksheetActive(ValidatorState state)
		=> state.IsWorksheetActive;

	internal bool CanUnprotectSheet(ValidatorState state)
		=> this.IsCommandReady(state) && this.IsSheetProtected(state) && this.IsWorksheetActive(state);

	/// <summary>
	/// Font editing comes first: while a cell or shape text is being edited the caption is the font
	/// one, even if a chart is selected. Otherwise a selected chart, then any other shape, then
	/// cells decide the caption.
	/// </summary>
	internal string GetFormatCaption(ValidatorState state)
	{
		if (this.IsFontEditing(state))
		{
			return "&Font...";
		}

		if (this.IsShapeSelected(state))
		{
			if (this.IsChartSelected(state))
			{
				return "Ch&art...";
			}

			return "Shap&e...";
		}

		return "C&ells...";
	}

	/// <summary>
	/// When writable, a ready command state or a formattable selection is enough; when read-only,
	/// only an active cell or shape-text edit enables formatting.
	/// </summary>
	internal bool CanFormat(ValidatorState state)
	{
		if (!this.IsReadOnly)
		{
			return this.IsCommandReady(state) || this.HasFormattableSelection(state);
		}

		return this.IsFontEditing(state);
	}

	internal bool IsFontEditing(ValidatorState state)
		=> this.IsCellEditing(state) || this.IsShapeTextEditing(state);

	internal bool CanEditComment(ValidatorState state)
		=> this.IsCommandReady(state) && state.HasComment;

	internal bool IsCommandReady(ValidatorState state)
		=> state.IsCommandReady;

	internal bool IsCellEditing(ValidatorState state)
		=> state.IsCellEditing;

	internal bool HasFormattableSelection(ValidatorState state)
		=> state.HasFormattableSelection;

	internal bool IsShapeTextEditing(ValidatorState state)
		=> state.IsShapeTextEditing;

	internal bool HasHyperlink(ValidatorState state)
		=> state.HasHyperlink;

	internal bool IsSheetProtected(ValidatorState state)
		=> state.IsSheetProtected;

	internal bool IsChartSelected(ValidatorState state)
		=> state.IsChartSelected;

	internal bool IsChartSheet(ValidatorState state)
		=> state.IsChartSheet;

	internal bool HasClipboardData(ValidatorState state)
		=> state.HasClipboardData;

	internal bool IsGroupSelected(ValidatorState state)
		=> state.IsGroupSelected;

	internal bool CanGroupShapes(ValidatorState state)
		=> state.CanGroupShapes;

	internal bool IsRangeSelected(ValidatorState state)
		=> state.IsRangeSelected;

	internal bool IsRangeOrShapeSelected(ValidatorState state)
		=> this.IsRangeSelected(state) || this.IsShapeSelected(state);

	internal bool IsShapeSelected(ValidatorState state)
		=> state.IsShapeSelected;

	internal bool CanMoveForward(ValidatorState state)
		=> state.CanMoveForward;

	internal bool CanMoveBackward(ValidatorState state)
		=> state.CanMoveBackward;

	internal bool HasShapes(ValidatorState state)
		=> state.HasShapes;

	/// <summary>
	/// Depends only on the state's CanGroupShapes flag and an active worksheet.
	/// </summary>
	internal bool CanGroup(ValidatorState state)
		=> this.CanGroupShapes(state) && this.IsWorksheetActive(state);

	/// <summary>
	/// Requires a writable workbook, no edit in progress, an active worksheet and the state's
	/// CanMoveForward flag; CanSendBackward applies the same tests with CanMoveBackward.
	/// </summary>
	internal bool CanBringForward(ValidatorState state)
		=> !this.IsReadOnly && !state.IsEditing && this.IsWorksheetActive(state) && this.CanMoveForward(state);

	internal bool CanSendBackward(ValidatorState state)
		=> !this.IsReadOnly && !state.IsEditing && this.IsWorksheetActive(state) && this.CanMoveBackward(state);

	/// <summary>
	/// Mirrors GetDeleteCaption using the insert predicates, which apply the same tests as the
	/// delete ones.
	/// </summary>
	internal string GetInsertCaption(ValidatorState state)
	{
		if (this.IsInsertCells(state))
		{
			return "&Insert Cells...";
		}

		if (this.IsInsertColumns(state))
		{
			return "&Insert Columns";
		}

		return "&Insert Rows";
	}

	internal bool IsInsertAvailable(ValidatorState state)
	{
		if (this.IsInsertCells(state))
		{
			return state.CanInsertCells;
		}

		if (this.IsInsertColumns(state))
		{
			return state.CanInsertColumns;
		}

		return state.CanInsertRows;
	}

	internal bool CanProtectSheet(ValidatorState state)
		=> this.IsCommandReady(state) && !this.IsSheetProtected(state) && this.IsWorksheetActive(state);

	/// <summary>
	/// Read-only mode, an edit in progress or a non-worksheet view refuse at once. On a chart sheet
	/// the type must be allowed there and a chart or shape must be selected; with a chart selected
	/// elsewhere only the generally allowed types pass.
	/// </summary>
	internal bool CanInsertShape(ValidatorState state, ShapeType shapeType)
	{
		if (this.IsReadOnly || state.IsEditing || !this.IsWorksheetActive(state))
		{
			return false;
		}

		if (this.IsChartSheet(state))
		{
			return this.IsInsertableShapeType(shapeType, true) && (this.IsChartSelected(state) || this.IsShapeSelected(state));
		}

		if (this.IsChartSelected(state))
		{
			return this.IsInsertableShapeType(shapeType, false);
		}

		if (this.IsShapeSelected(state))
		{
			// If the selected shapes sit inside a container whose kind is not None, any shape type
			// is accepted; otherwise only types IsInsertableShapeType allows.
			return ImplAccessor.Get(this.GetSelectedShapes(state)).GetContainer().Kind != ContainerKind.None
				|| this.IsInsertableShapeType(shapeType, false);
		}

		// With no chart or shape selected, any shape type may be inserted as long as a range is
		// selected.
		return this.IsRangeSelected(state);
	}

	private bool IsInsertableShapeType(ShapeType shapeType, bool onChartSheet)
	{
		// Four values are accepted everywhere, one more only when onChartSheet is true, and every
		// other shape type is refused.
		switch (shapeType)
		{
			case (ShapeType)0:
			case (ShapeType)10:
			case (ShapeType)15:
			case (ShapeType)20:
				return true;

			case (ShapeType)7:
				return onChartSheet;

			default:
				return false;
		}
	}

	/// <summary>
	/// Worked cases: a plain block such as B2:C3 has both entire flags false and, when not
	/// row-oriented, takes the cells path. Whole columns only give IsDeleteColumns; whole rows
	/// only, or a row-oriented selection without whole columns, give IsDeleteRows. Both entire
	/// flags true and not row-oriented also take the cells path.
	/// </summary>
	internal bool IsDeleteCells(ValidatorState state)
		=> state.IsEntireColumnSelected == state.IsEntireRowSelected && !state.IsRowOriented;

	internal bool IsDeleteColumns(ValidatorState state)
		=> state.IsEntireColumnSelected && !state.IsEntireRowSelected;

	internal bool IsDeleteRows(ValidatorState state)
		=> (state.IsEntireRowSelected || state.IsRowOriented) && !state.IsEntireColumnSelected;

	/// <summary>
	/// The insert predicates use exactly the same tests as the delete predicates, so InsertAsync
	/// and DeleteAsync classify a selection identically.
	/// </summary>
	internal bool IsInsertCells(ValidatorState state)
		=> state.IsEntireColumnSelected == state.IsEntireRowSelected && !state.IsRowOriented;

	internal bool IsInsertColumns(ValidatorState state)
		=> state.IsEntireColumnSelected && !state.IsEntireRowSelected;

	internal bool IsInsertRows(ValidatorState state)
		=> (state.IsEntireRowSelected || state.IsRowOriented) && !state.IsEntireColumnSelected;

	/// <summary>
	/// GetSelectedShape reads index 0, so the single-shape and not-a-chart requirements here
	/// describe exactly the shape AssignMacroAsync will use.
	/// </summary>
	internal bool CanAssignMacro(ValidatorState state)
		=> !this.IsReadOnly && this.IsShapeSelected(state) && state.IsSingleShapeSelected && !this.IsChartSelected(state);

	/// <summary>
	/// Shape selection is offered when the sheet has shapes or is a chart sheet, and never in
	/// read-only mode.
	/// </summary>
	internal bool CanSelectShapes(ValidatorState state)
		=> !this.IsReadOnly && (this.HasShapes(state) || this.IsChartSheet(state));

	internal IRange GetRangeSelection(ValidatorState state)
		=> state.RangeSelection;

	internal ActiveView GetActiveView(ValidatorState state)
		=> state.ActiveView;

	internal IShapeRange GetSelectedShapes(ValidatorState state)
		=> state.SelectedShapes;

	/// <summary>
	/// Assumes at least one shape is selected and returns the first.
	/// </summary>
	internal IShape GetSelectedShape(ValidatorState state)
		=> this.GetSelectedShapes(state)[0];

	internal bool CanUngroup(ValidatorState state)
		=> this.IsGroupSelected(state) && this.IsWorksheetActive(state);

	internal IWorksheet GetActiveWorksheet(ValidatorState state)
		=> state.ActiveWorksheet;

	internal IWorksheetWindowInfo GetWorksheetWindowInfo(ValidatorState state)
		=> state.WorksheetWindowInfo;

	/// <summary>
	/// A shape selection takes precedence: selected shapes are deleted, otherwise the range
	/// selection is cleared.
	/// </summary>
	internal async Task ClearAsync(CommandContext context)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		Command command = this.IsShapeSelected(state)
			? new ShapeCommands.DeleteShapes(this.GetSelectedShapes(state))
			: this.CommandManager.CreateCommandClear(this.GetRangeSelection(state));
		await this.ExecuteAsync(context, command);
	}

	internal async Task DeleteCommentsAsync(CommandContext context)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		var command = new RangeCommands.DeleteComments(this.GetRangeSelection(state));
		await this.ExecuteAsync(context, command);
	}

	/// <summary>
	/// Plain cell blocks open the named dialog instead of running a command, while whole columns or
	/// rows are deleted directly. If none of the three predicates holds, nothing runs.
	/// </summary>
	internal async Task DeleteAsync(CommandContext context, object owner)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		if (this.IsDeleteCells(state))
		{
			this.ShowDialog(owner, "DeleteCellsDialog");
		}
		else if (this.IsDeleteColumns(state))
		{
			await this.DeleteColumnsAsync(context, this.GetRangeSelection(state));
		}
		else if (this.IsDeleteRows(state))
		{
			await this.DeleteRowsAsync(context, this.GetRangeSelection(state));
		}
	}

	internal async Task DeleteRowsAsync(CommandContext context, IRange range)
	{
		// Deletes the whole rows spanned by the range and sets ReselectRange to the original,
		// narrower range rather than the entire-row range.
		var command = (Delete)this.CommandManager.CreateCommandDelete(range.EntireRow);
		if (command != null)
		{
			command.ReselectRange = range;
		}

		await this.ExecuteAsync(context, command);
	}

	internal async Task DeleteColumnsAsync(CommandContext context, IRange range)
	{
		// Same as DeleteRowsAsync, but over the entire columns of the range.
		var command = (Delete)this.CommandManager.CreateCommandDelete(range.EntireColumn);
		if (command != null)
		{
			command.ReselectRange = range;
		}

		await this.ExecuteAsync(context, command);
	}

	internal async Task EditCommentAsync(CommandContext context)
	{
		// Updates are deferred for the whole sequence, and the finally block ensures
		// EndUpdateAsync runs even if reading the comment or starting the edit throws.
		await ContextTask.Track(context, context.BeginUpdateAsync(UpdateMode.Deferred));
		try
		{
			IComment comment = (await this.GetValidatorAsync(context)).ActiveComment;
			// The comment is put into editing display and its shape selected before shape-text
			// editing begins.
			CommentHelper.SetDisplayMode(comment, CommentDisplayMode.Editing);
			comment.Shape.Select(true);
			await ContextTask.Track(context, this.EditController.BeginEditAsync(context, EditMode.ShapeText));
		}
		finally
		{
			await ContextTask.Track(context, context.EndUpdateAsync());
		}
	}

	/// <summary>
	/// Every action calls this at its start, so each one reads a fresh snapshot of the active
	/// validator.
	/// </summary>
	internal async Task<ValidatorState> GetValidatorAsync(CommandContext context)
		=> await this.CommandManager.GetActiveValidatorAsync(context);

	/// <summary>
	/// Same structure as DeleteAsync: plain blocks open the insert dialog, while whole columns or
	/// rows are inserted directly.
	/// </summary>
	internal async Task InsertAsync(CommandContext context, object owner)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		if (this.IsInsertCells(state))
		{
			this.ShowDialog(owner, "InsertCellsDialog");
		}
		else if (this.IsInsertColumns(state))
		{
			await this.InsertColumnsAsync(context, this.GetRangeSelection(state));
		}
		else if (this.IsInsertRows(state))
		{
			await this.InsertRowsAsync(context, this.GetRangeSelection(state));
		}
	}

	internal async Task InsertRowsAsync(CommandContext context, IRange range)
	{
		// Inserts whole rows over the range's span and sets ReselectRange to the original range
		// passed in.
		var command = (Insert)this.CommandManager.CreateCommandInsert(range.EntireRow);
		if (command != null)
		{
			command.ReselectRange = range;
		}

		await this.ExecuteAsync(context, command);
	}

	internal async Task InsertColumnsAsync(CommandContext context, IRange range)
	{
		var command = (Insert)this.CommandManager.CreateCommandInsert(range.EntireColumn);
		if (command != null)
		{
			command.ReselectRange = range;
		}

		await this.ExecuteAsync(context, command);
	}

	internal async Task InsertAutoShapeAsync(CommandContext context, AutoShapeType autoShapeType)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		// An offset of 5 places the shape 5 points right of and below the active cell's corner
		// when a range is selected; width and height are fixed at 72 points each.
		var (left, top) = await this.GetShapeLocationAsync(context, 5);
		double width = 72.0;
		double height = 72.0;

		var command = new InsertShapeCommands.AddAutoShape(this.GetTargetShapes(state), autoShapeType, left, top, width, height);
		// The new shape is selected only when ExecuteAsync reports success.
		if (await ContextTask.Track(context, this.ExecuteAsync(context, command)))
		{
			command.Shape.Select(true);
		}
	}

	internal async Task InsertChartAsync(CommandContext context, IRange visibleRange)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		IWorksheetWindowInfo windowInfo = this.GetWorksheetWindowInfo(state);
		IWorksheet worksheet = this.GetActiveWorksheet(state);
		// The chart's data comes from the window's current range selection, while visibleRange
		// only drives placement.
		IRange dataRange = windowInfo.RangeSelection;

		int firstRow = visibleRange.Row;
		int firstColumn = visibleRange.Column;
		// Example: a visible range starting at row 10 with 30 rows gives lastRow 39.
		int lastRow = visibleRange.Row + visibleRange.RowCount - 1;
		int lastColumn = visibleRange.Column + visibleRange.ColumnCount - 1;

		// Center the chart in the visible part of the window when it fits.
		double visibleLeft = windowInfo.ColumnToPoints(windowInfo.ScrollColumn);
		double visibleTop = windowInfo.RowToPoints(windowInfo.ScrollRow);
		// Measured as the point distance between the first and last visible column positions; the
		// height uses rows the same way.
		double visibleWidth = windowInfo.ColumnToPoints(lastColumn) - windowInfo.ColumnToPoints(firstColumn);
		double visibleHeight = windowInfo.RowToPoints(lastRow) - windowInfo.RowToPoints(firstRow);
		double visibleRight = visibleLeft + visibleWidth;
		double visibleBottom = visibleTop + visibleHeight;

		double width = 360.0;
		double height = 216.0;
		// Worked example: with 600 points of visible width, (600 - 360) / 2 = 120, so the chart
		// sits 120 points in. With only 300 points, the result -30 is raised to the 10-point
		// margin.
		double offsetLeft = Math.Max(10.0, (visibleWidth - width) / 2.0);
		double offsetTop = Math.Max(10.0, (visibleHeight - height) / 2.0);
		double left = visibleLeft + offsetLeft;
		double top = visibleTop + offsetTop;

		// Continuing the 300-point case: visibleLeft + 10 + 360 exceeds visibleLeft + 300, so the
		// chart is pinned to the left edge of the view. The same rule applies vertically.
		if (left + width > visibleRight)
		{
			left = visibleLeft;
		}

		if (top + height > visibleBottom)
		{
			top = visibleTop;
		}

		// Charts always go into the active worksheet's shapes rather than GetTargetShapes, so a
		// selected chart or group never receives the new chart.
		var command = new InsertShapeCommands.AddChart(worksheet.Shapes, dataRange, DefaultChartType, left, top, width, height);
		if (await ContextTask.Track(context, this.ExecuteAsync(context, command)))
		{
			command.Shape.Select(true);
		}
	}

	internal async Task InsertCommentAsync(CommandContext context)
	{
		// Adds a comment with empty text to the active cell and then opens it for editing;
		// EditCommentAsync fetches a new validator state and reads ActiveComment from it.
		var command = new RangeCommands.AddComment((await this.GetValidatorAsync(context)).ActiveCell, "");
		await ContextTask.Track(context, this.ExecuteAsync(context, command));
		await ContextTask.Track(context, this.EditCommentAsync(context));
	}

	internal async Task InsertFormControlAsync(CommandContext context, FormControlType formControlType)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		// Form controls use a smaller 3-point offset, and their size is the default for the given
		// control type.
		var (left, top) = await this.GetShapeLocationAsync(context, 3);
		this.ExecutorAppInfo.FormControlSizes.GetDefaultSize(formControlType, out double width, out double height);

		var command = new InsertShapeCommands.AddFormControl(this.GetTargetShapes(state), formControlType, left, top, width, height);
		if (await ContextTask.Track(context, this.ExecuteAsync(context, command)))
		{
			command.Shape.Select(true);
		}
	}

	internal async Task InsertLineAsync(CommandContext context)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		// The line ends 96 points right of and 72 points below its start; for example, a start of
		// (53, 20) ends at (149, 92).
		var (beginX, beginY) = await this.GetShapeLocationAsync(context, 5);
		double endX = beginX + 96.0;
		double endY = beginY + 72.0;

		var command = new InsertShapeCommands.AddLine(this.GetTargetShapes(state), beginX, beginY, endX, endY);
		if (await ContextTask.Track(context, this.ExecuteAsync(context, command)))
		{
			command.Shape.Select(true);
		}
	}

	internal async Task<bool> InsertPictureAsync(CommandContext context, string fileName)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		var (left, top) = await this.GetShapeLocationAsync(context, 5);

		// Pictures get no explicit size; only the position is passed along with the file name. The
		// success flag is returned so callers can react when execution fails.
		var command = new InsertShapeCommands.AddPicture(this.GetTargetShapes(state), fileName, left, top);
		bool result = await ContextTask.Track(context, this.ExecuteAsync(context, command));
		if (result)
		{
			command.Shape.Select(true);
		}

		return result;
	}

	internal async Task InsertTextBoxAsync(CommandContext context)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		var (left, top) = await this.GetShapeLocationAsync(context, 5);
		double width = 96.0;
		double height = 72.0;

		var command = new InsertShapeCommands.AddTextBox(this.GetTargetShapes(state), left, top, width, height);
		// After a successful insert, the text box is selected and shape-text editing starts
		// immediately.
		if (await ContextTask.Track(context, this.ExecuteAsync(context, command)))
		{
			command.Shape.Select(true);
			await ContextTask.Track(context, this.EditController.BeginEditAsync(context, EditMode.ShapeText));
		}
	}

	internal async Task<bool> GroupAsync(CommandContext context)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		// On success the group shape produced by the command is selected.
		var command = new ShapeCommands.Group(this.GetSelectedShapes(state));
		bool result = await ContextTask.Track(context, this.ExecuteAsync(context, command));
		if (result)
		{
			command.GroupShape.Select(true);
		}

		return result;
	}

	internal async Task<bool> UngroupAsync(CommandContext context)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		// On success the shapes that came out of the group are selected together.
		var command = new ShapeCommands.Ungroup(this.GetSelectedShapes(state));
		bool result = await ContextTask.Track(context, this.ExecuteAsync(context, command));
		if (result)
		{
			command.Shapes.Select(true);
		}

		return result;
	}

	/// <summary>
	/// Ordering actions return the execution result and leave the selection untouched.
	/// </summary>
	internal async Task<bool> BringToFrontAsync(CommandContext context)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		var command = new ShapeCommands.BringToFront(this.GetSelectedShapes(state));
		return await ContextTask.Track(context, this.ExecuteAsync(context, command));
	}

	internal async Task<bool> SendToBackAsync(CommandContext context)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		var command = new ShapeCommands.SendToBack(this.GetSelectedShapes(state));
		return await ContextTask.Track(context, this.ExecuteAsync(context, command));
	}

	internal async Task<bool> BringForwardAsync(CommandContext context)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		var command = new ShapeCommands.BringForward(this.GetSelectedShapes(state));
		return await ContextTask.Track(context, this.ExecuteAsync(context, command));
	}

	internal async Task<bool> SendBackwardAsync(CommandContext context)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		var command = new ShapeCommands.SendBackward(this.GetSelectedShapes(state));
		return await ContextTask.Track(context, this.ExecuteAsync(context, command));
	}

	/// <summary>
	/// With a range selected, the result is the active cell's top-left in points plus offset; for
	/// example, a cell at (48, 15) with offset 5 gives (53, 20). With a chart selected it is a
	/// fixed (4, 4), the same case in which GetTargetShapes targets the chart's own shapes.
	/// Otherwise it is the smallest Left and smallest Top over the selected shapes plus 10; shapes
	/// at (100, 50) and (80, 70) give (90, 60).
	/// </summary>
	private async Task<Tuple<double, double>> GetShapeLocationAsync(CommandContext context, int offset)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		double left, top;
		if (this.IsRangeSelected(state))
		{
			// Place the shape at the active cell.
			IWorksheetWindowInfo windowInfo = this.GetWorksheetWindowInfo(state);
			IRange activeCell = state.ActiveCell;
			left = windowInfo.ColumnToPoints(activeCell.Column);
			top = windowInfo.RowToPoints(activeCell.Row);
			left += offset;
			top += offset;
		}
		else if (this.IsChartSelected(state))
		{
			left = top = 4.0;
		}
		else
		{
			// Place the shape next to the top left of the selected shapes.
			IShapeRange selectedShapes = this.GetSelectedShapes(state);
			// Seeding with MaxValue lets the first shape's coordinates replace the seed through
			// Math.Min.
			left = double.MaxValue;
			top = double.MaxValue;
			for (int i = 0; i < selectedShapes.Count; i++)
			{
				IShape shape = selectedShapes[i];
				left = Math.Min(left, shape.Left);
				top = Math.Min(top, shape.Top);
			}

			left += 10.0;
			top += 10.0;
		}

		return new Tuple<double, double>(left, top);
	}

	/// <summary>
	/// Chooses where new shapes are added: the selected chart's shapes first, then the container of
	/// the selected shapes when it is a ShapeContainer, else the active worksheet's shapes.
	/// </summary>
	private IShapes GetTargetShapes(ValidatorState state)
	{
		if (this.IsChartSelected(state))
		{
			return this.GetCurrentSelectedChart(state).Shapes;
		}

		if (this.IsShapeSelected(state)
			&& ImplAccessor.Get(this.GetSelectedShapes(state)).GetContainer() is ShapeContainer container)
		{
			return container.Shapes;
		}

		return this.GetActiveWorksheet(state).Shapes;
	}

	internal async Task ShowCommentsAsync(CommandContext context, bool visible)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		// Changes comment visibility directly on the range implementation, without building a
		// command or going through ExecuteAsync.
		ImplAccessor.Get(this.GetRangeSelection(state)).SetCommentsVisible(visible);
	}

	internal async Task AssignMacroAsync(CommandContext context, string macroName)
	{
		ValidatorState state = await this.GetValidatorAsync(context);
		// Binds the macro name to the first selected shape.
		var command = new MacroCommands.AssignMacro(this.GetSelectedShape(state), macroName);
		await ContextTask.Track(context, this.ExecuteAsync(context, command));
	}

	internal void DisplayHyperlinkDialog(object owner)
	{
		// DisplayDialog routes the hyperlink dialog according to the current selection.
		this.DisplayDialog(owner, "Hyperlink", null, false, false);
	}

	internal void DisplayFormatDialog(object owner)
	{
		// Uses the synchronous ActiveValidator rather than GetValidatorAsync. The shape selection
		// is checked first (text editing, then chart, then other shape), followed by cell editing,
		// and finally the range explorer.
		ValidatorState state = this.CommandManager.ActiveValidator;
		if (this.IsShapeSelected(state))
		{
			if (this.IsShapeTextEditing(state))
			{
				this.DisplayDialog(owner, "Font", null, false, false);
				return;
			}

			if (this.IsChartSelected(state))
			{
				this.ShowDialog(owner, "ChartExplorer");
				return;
			}

			this.ShowDialog(owner, "ShapeExplorer");
			return;
		}

		if (this.IsCellEditing(state))
		{
			this.DisplayDialog(owner, "Font", null, false, false);
			return;
		}

		this.ShowDialog(owner, "RangeExplorer");
	}

	/// <summary>
	/// Routes to the app info's chart, shape or range display method based on the selection;
	/// caption, modal and modeless pass through unchanged.
	/// </summary>
	internal void DisplayDialog(object owner, object dialog, string? caption, bool modal, bool modeless)
	{
		ValidatorState state = this.CommandManager.ActiveValidator;
		if (this.IsShapeSelected(state))
		{
			if (this.IsChartSelected(state))
			{
				this.ExecutorAppInfo.ShowChartDialog(owner, dialog, caption, modal, modeless);
				return;
			}

			this.ExecutorAppInfo.ShowShapeDialog(owner, dialog, caption, modal, modeless);
			return;
		}

		this.ExecutorAppInfo.ShowRangeDialog(owner, dialog, caption, modal, modeless);
	}

	/// <summary>
	/// Page Setup for the selected chart or the active worksheet.
	/// </summary>
	/// <param name="owner"></param>
	internal void DisplayPageSetupDialog(object owner)
	{
		ValidatorState state = this.CommandManager.ActiveValidator;
		if (this.IsChartSelected(state))
		{
			// Page setup is shown modal, with the chart's PageSetup object as the dialog; the
			// worksheet branch below does the same with its own PageSetup.
			this.ExecutorAppInfo.ShowChartDialog(owner, this.GetCurrentSelectedChart(state).PageSetup, null, true, false);
			return;
		}

		this.ExecutorAppInfo.ShowWorksheetDialog(owner, this.GetActiveWorksheet(state).PageSetup, null, true, false);
	}

	/// <summary>
	/// Every command runs through the command manager with the same context; callers use the
	/// returned bool to decide whether to select the new shape.
	/// </summary>
	private Task<bool> ExecuteAsync(CommandContext context, Command command)
		=> ContextTask.Track(context, this.CommandManager.ExecuteAsync(context, command));

	/// <summary>
	/// Named dialogs always go to the worksheet dialog method, whatever the selection.
	/// </summary>
	private ICommandDialog ShowDialog(object owner, string dialogName)
		=> this.ExecutorAppInfo.ShowWorksheetDialog(owner, dialogName);
}
