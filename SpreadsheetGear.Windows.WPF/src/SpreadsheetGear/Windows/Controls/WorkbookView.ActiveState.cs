/*
 * Sets which workbook set, workbook, sheet and selection the view shows, and can show an
 * evaluation notice. SetActiveStateAsync gets a uiJob from SetActiveWorkbookSetInternalAsync,
 * applies at most one narrower target, checks layout, and releases the job in a finally block. The
 * Apply methods use a uiJob the caller already holds. They activate the target's sheet, check
 * layout, store the selection in the active window info, and end with
 * CheckFireCachedStateChangesAsync.
 */
using Control = System.Windows.Controls.Control;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using SpreadsheetGear;
using SpreadsheetGear.Shapes;
#nullable disable

#region SpreadsheetGear.WPF.WorkbookView
namespace SpreadsheetGear.Windows.Controls;

[TemplatePart(Name = "HorizontalScrollbarsPresenter", Type = typeof(HorizontalScrollbarsPresenter))]
[TemplatePart(Name = "VerticalScrollbarsPresenter", Type = typeof(VerticalScrollbarsPresenter))]
[TemplatePart(Name = "SheetPresenter", Type = typeof(SheetPresenter))]
[TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
[TemplateVisualState(Name = "Disabled", GroupName = "CommonStates")]
[StyleTypedProperty(Property = "ColumnHeaderStyle", StyleTargetType = typeof(ColumnHeader))]
[StyleTypedProperty(Property = "RowHeaderStyle", StyleTargetType = typeof(RowHeader))]
[StyleTypedProperty(Property = "SheetTabStyle", StyleTargetType = typeof(SheetTab))]
[StyleTypedProperty(Property = "SheetTabScrollButtonStyle", StyleTargetType = typeof(SheetTabScrollButton))]
public partial class WorkbookView : Control, 廣, コ, __nbcf23ff3fc4f10c0ccc7715e, __nb41abe4c845720c436dd2e2b, IDisposable
{
	internal async Task SetActiveStateAsync(IWorkbookSet workbookSet, IWorkbook workbook, ISheet sheet, IRange rangeSelection, IShapeRange shapeSelection)
	{
		// The workbook set is set first because every later step runs under the uiJob it returns.
		// Each `as` cast yields null when the argument is not of that type.
		熩 uiJob = await SetActiveWorkbookSetInternalAsync(workbookSet as 緡, false, false);
		try
		{
			// Only the first non-null argument, in the order workbook, sheet, rangeSelection,
			// shapeSelection, is applied. For example, passing both a sheet and a range activates
			// the sheet and ignores the range.
			if (workbook != null)
			{
				await SetActiveWorkbookInternalAsync(uiJob, workbook as 勅, false);
			}
			else if (sheet != null)
			{
				await SetActiveSheetInternalAsync(uiJob, sheet);
			}
			else if (rangeSelection != null)
			{
				await SetRangeSelectionInternalAsync(uiJob, rangeSelection);
			}
			else if (shapeSelection != null)
			{
				await SetShapeSelectionInternalAsync(uiJob, shapeSelection);
			}
			// This runs even when all four arguments are null, so a change to the workbook set
			// alone still gets a layout check.
			await CheckLayoutActiveAsync(uiJob);
		}
		finally
		{
			// The job and lock are released even if any step above throws.
			await ReleaseUIJobAndLockAsync(uiJob);
		}
	}

	internal async Task ApplyActiveTabIndexAsync(熩 uiJob, int activeTabIndex)
	{
		await CheckLayoutActiveWithLockAsync(uiJob);
		await SetActiveTabIndexInternalAsync(uiJob, activeTabIndex);
	}

	internal async Task ApplyRangeSelectionAsync(熩 uiJob, IRange rangeSelection)
	{
		// The range's worksheet is made active first, so the window info read below belongs to the
		// sheet just activated.
		await SetActiveSheetInternalAsync(uiJob, rangeSelection.Worksheet);
		await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(uiJob, CheckLayoutActiveAsync(uiJob));
		IWorksheetWindowInfo activeWorksheetWindowInfoVerified = ActiveWorksheetWindowInfoVerified;
		// With no verified worksheet window info, the selection is dropped, but cached state
		// changes are still checked.
		if (activeWorksheetWindowInfoVerified != null)
		{
			activeWorksheetWindowInfoVerified.RangeSelection = rangeSelection;
		}
		await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(uiJob, CheckFireCachedStateChangesAsync(uiJob));
	}

	internal async Task ApplyShapeSelectionAsync(熩 uiJob, IShapeRange shapeSelection)
	{
		await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(uiJob, SetActiveSheetInternalAsync(uiJob, shapeSelection.Sheet));
		await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(uiJob, CheckLayoutActiveAsync(uiJob));
		IWorksheetWindowInfo activeWorksheetWindowInfoVerified = ActiveWorksheetWindowInfoVerified;
		// The worksheet window info takes priority. The chart sheet window info is consulted only
		// when there is no worksheet window info, and if neither exists the selection is dropped.
		if (activeWorksheetWindowInfoVerified != null)
		{
			activeWorksheetWindowInfoVerified.ShapeSelection = shapeSelection;
		}
		else
		{
			IChartSheetWindowInfo activeChartSheetWindowInfoVerified = ActiveChartSheetWindowInfoVerified;
			if (activeChartSheetWindowInfoVerified != null)
			{
				activeChartSheetWindowInfoVerified.ShapeSelection = shapeSelection;
			}
		}
		await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(uiJob, CheckFireCachedStateChangesAsync(uiJob));
	}

	private async Task FireCachedEventsAsync(熩 uiJob)
	{
		// Only the Calculate flag fires an event. Every other flag is cleared without firing.
		if ((_eventFlags & 丳.Calculate) != 丳.None)
		{
			await FireCalculateAsync(uiJob);
		}
		// This step is reached only after the await, so if FireCalculateAsync throws, the flags
		// stay set.
		_eventFlags = 丳.None;
	}

	private async Task CheckShowTrialMessageAsync(熩 uiJob)
	{
		// The flag stays set while the view is inactive, so a later call retries. It is cleared
		// once the manager check fails or the notice is about to be shown.
		if (!_checkShowTrialMessage || IsDisposedView)
		{
			return;
		}
		await CheckLayoutActiveWithLockAsync(uiJob);
		爂 activeUIManagerInternal = ActiveUIManagerInternal;
		if (!((㙃)activeUIManagerInternal).__nb1fc52e581a17bb45e0b942f())
		{
			_checkShowTrialMessage = false;
			return;
		}
		if (!IsActiveView)
		{
			return;
		}
		_checkShowTrialMessage = false;
		string text = "SpreadsheetGear Evaluation Version";
		try
		{
			// Any exception here leaves the base text unchanged.
			text = string.Concat(text, " ", __n79b4c289d0be937d5d0bc948<WorkbookView>.__nbc987b8a2ef6c371173c3c4c.ToString());
		}
		catch (Exception)
		{
		}
		if (((㙃)activeUIManagerInternal).__nc2d5df78c1455fd4954029ed())
		{
			if (_checkShowTrialExpiredDialog)
			{
				_checkShowTrialExpiredDialog = false;
				뿢 expiredDialog = new 뿢();
				// The dialog is centered on the hosting window when there is one, and on the
				// screen otherwise.
				Window window = Window.GetWindow(this);
				if (window != null)
				{
					expiredDialog.Owner = window;
					expiredDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
				}
				else
				{
					expiredDialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				}
				expiredDialog.Title = text;
				expiredDialog.ShowDialog();
				// The early return means no tooltip follows the dialog. Later calls also show
				// nothing, because _checkShowTrialMessage is already false.
				return;
			}
			ToolTipManager.__nd4fe012e34da90638e4e5613(䰝.Notification, 䯄.Information, text, 緡.㗪, 64, 32, 15000, isStickyWhileMouseOver: true);
		}
		else if (_checkShowTrial30DayMessage)
		{
			ToolTipManager.__nd4fe012e34da90638e4e5613(䰝.Notification, 䯄.Information, text, "Please contact SpreadsheetGear LLC to license SpreadsheetGear for .NET.", 64, 32, 4000, isStickyWhileMouseOver: true);
		}
	}
}
#endregion
