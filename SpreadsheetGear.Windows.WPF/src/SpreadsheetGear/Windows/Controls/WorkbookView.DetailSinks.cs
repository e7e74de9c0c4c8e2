/*
 * Handles printing, first-show setup, mouse-handler lookup, selection-change events, a
 * cached-state refresh loop and the binding of sheet tabs to workbook data for the WPF workbook
 * view. Both print methods wait for an active layout, require an active sheet, build a print
 * command and run it through the UI job. Selection events fire only when the selection differs
 * from the one last fired. Tab binding builds tabs from a workbook or from evaluated
 * display-reference values, then initializes the workbook, fully activates the layout and selects
 * the first tab when the tab count changed.
 */
using SpreadsheetGear.Printing;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using SpreadsheetGear;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Commands;

namespace SpreadsheetGear.Windows.Controls
{
	/// <summary>
	/// A WPF read/write worksheet viewer and editor that displays a full rendering of a 
	/// worksheet including cell value formatting, cell borders, column headers, row headers, 
	/// sheet tabs and charts.
	/// </summary>
	[TemplatePart(Name = "SheetPresenter", Type = typeof(SheetPresenter))]
	[TemplatePart(Name = "VerticalScrollbarsPresenter", Type = typeof(VerticalScrollbarsPresenter))]
	[TemplatePart(Name = "HorizontalScrollbarsPresenter", Type = typeof(HorizontalScrollbarsPresenter))]
	[TemplateVisualState(GroupName = "CommonStates", Name = "Normal")]
	[TemplateVisualState(GroupName = "CommonStates", Name = "Disabled")]
	[StyleTypedProperty(Property = "ColumnHeaderStyle", StyleTargetType = typeof(ColumnHeader))]
	[StyleTypedProperty(Property = "RowHeaderStyle", StyleTargetType = typeof(RowHeader))]
	[StyleTypedProperty(Property = "SheetTabStyle", StyleTargetType = typeof(SheetTab))]
	[StyleTypedProperty(Property = "SheetTabScrollButtonStyle", StyleTargetType = typeof(SheetTabScrollButton))]
	public partial class WorkbookView : System.Windows.Controls.Control, IComputeDetailEventSink, IEditDetailEventSink, IZoomDetailSink, IPrintDetailSink, IDisposable
	{
		#region Implementation

		#region Printing

		/// <summary>
		/// Prints the active sheet, optionally showing the print dialog first.
		/// </summary>
		async Task PrintActiveSheetAsync(IUIJob uiJob, PrintWhat printWhat, bool showPrintDialog)
		{
			// The layout must be active before the active sheet is read; with no active sheet the
			// call throws instead of printing.
			await CheckLayoutActiveAsync(uiJob);
			ISheet sheet = ActiveSheetVerified;
			if (sheet == null)
				throw new InvalidOperationException("Nothing to print.");
			// The third argument is false here, while the background variant passes true; the
			// dialog flag comes from the caller.
			Command command = ActiveCommandManagerVerified.CreateCommandPrint(sheet, printWhat, false, showPrintDialog);
			await ExecuteAsync(uiJob, command);
		}

		/// <summary>
		/// Prints the active sheet asynchronously without showing the print dialog.
		/// </summary>
		async Task PrintActiveSheetInBackgroundAsync(IUIJob uiJob, PrintWhat printWhat)
		{
			await CheckLayoutActiveAsync(uiJob);
			ISheet sheet = ActiveSheetVerified;
			if (sheet == null)
				throw new InvalidOperationException("Nothing to print.");
			// Same as the foreground path, except the third argument is true and the print dialog
			// is never shown.
			Command command = ActiveCommandManagerVerified.CreateCommandPrint(sheet, printWhat, true, false);
			await ExecuteAsync(uiJob, command);
		}

		#endregion

		#region Compute Detail

		/// <summary>
		/// Anything that is changed approximately One Time for any given LayoutDetail should be initailization here.
		/// </summary>
		[UIThreadOnly]
		async Task InitializeForInitialShow(IUIJob uiJob, bool foceCenter)
		{
			// After activation, any edit in progress is cancelled and range selection state is
			// reset, so the first show starts without a pending edit.
			await ActivateAsync(uiJob, false);

			await EditManager.TryCancelAsync(uiJob, EditCancelMode.Default);
			EditManager.ResetRangeSelectionState();
		}

		#region Thread Policies

		async Task<IMouseHandler> GetMouseHandler(IUIJob uiJob)
		{
			await CheckLayoutActiveAsync(uiJob);
			return ActiveMouseHandlerVerified;
		}

		/// <summary>
		/// Waits with the locking layout check and returns MouseHandler instead of
		/// ActiveMouseHandlerVerified.
		/// </summary>
		async Task<IMouseHandler> GetMouseHandlerWithLock(IUIJob uiJob)
		{
			await CheckLayoutActiveWithLockAsync(uiJob);
			return MouseHandler;
		}

		#endregion

		#region Activate

		async Task FireSelectionChangesAsync(IUIJob uiJob, IRange range, IShapeRange shapeRange)
		{
			// Interface references are compared by identity, so a distinct but equal range still
			// fires. The cache is updated only after the event completes, so an event that throws
			// fires again on the next call.
			if (_lastRangeSelection != range)
			{
				await Synchronization.ContinueOnUI(uiJob, FireRangeSelectionChangedAsync(uiJob, range));
				_lastRangeSelection = range;
			}
			if (_lastShapeSelection != shapeRange)
			{
				await Synchronization.ContinueOnUI(uiJob, FireShapeSelectionChangedAsync(uiJob, shapeRange));
				_lastShapeSelection = shapeRange;
			}
		}

		async Task CheckFireCachedStateChanges(IUIJob uiJob)
		{
			// Each pass runs every step at least once, and the whole sequence repeats while
			// ShouldFireCachedStateChanges is still true afterwards.
			do
			{
				await CheckFireCachedStateChangesAsync(uiJob);
				CheckCreateDefaultWorkbook();
				await Synchronization.ContinueOnUI(uiJob, CheckLayoutDisplayAsync(uiJob));
				CheckUpdateFlags();
				SheetPanel.CheckUpdateLayout();
				TabBar.CheckUpdateLayout();
			}
			while (ShouldFireCachedStateChanges);
		}

		#endregion

		async Task InitializeProjectDataBindings(IUIJob uiJob, IWorkbook workbook)
		{
			// Nothing is bound while the layout detail is invalid.
			if (LayoutDetail.IsValid)
			{
				// Saved so a change in tab count can be detected after rebinding.
				int previousTabCount = TabsInternal.Count;
				ActiveWorkbookSetInternal projectWorkbookSet = ActiveWorkbookSetInternal;
				IWorkbook bindWorkbook = null;
				if (HasDisplayReference)
				{
					// A display reference naming a workbook in the set builds tabs from that
					// workbook; otherwise the reference is evaluated as ranges.
					bindWorkbook = projectWorkbookSet.FindWorkbook(_displayReference);
					if (bindWorkbook == null)
					{
						// Fallback order is the assigned workbook, then the first workbook in the
						// set, and evaluation uses its first sheet; with neither, values stays
						// null and a rebind happens.
						bindWorkbook = _workbook;
						if (bindWorkbook == null && projectWorkbookSet.Count > 0)
							bindWorkbook = projectWorkbookSet[0];
						object[] values = null;
						if (bindWorkbook != null)
							values = bindWorkbook.Sheets[0].EvaluateRanges(_displayReference);

						bool mustRebind = true;
						// Example: 3 tabs and 3 values that differ at index 1 force a rebind,
						// while 3 matching values skip it.
						if (values != null && TabsInternal.Items.Count == values.Length)
						{
							mustRebind = false;
							for (int i = 0; i < values.Length; i++)
								if (!TabsInternal.ValueEquals(TabsInternal.Items[i].Value, values[i]))
								{
									mustRebind = true;
									break;
								}
						}
						if (mustRebind)
						{
							// Any pending edit is committed before the tab values are replaced.
							await Synchronization.ContinueOnUIWithResult(uiJob, ((IEditDetail)EditManager).TryCommitEditAsync(uiJob, (IEditDetailEventSink)this));
							TabsInternal.InitializeValuesFromWorkbookSet(values);
						}
					}
					else
					{
						await TabsInternal.InitializeWorkbookInfoListEx(uiJob, bindWorkbook, (IEditDetail)EditManager);
					}

					if (HasDisplayReferenceName && TabsInternal.Count > 0)
					{
						object[] values = bindWorkbook.ActiveSheet.EvaluateValues(_displayReferenceName);
						TabsInternal.InitializeValuesFromWorkbookSetSerialized((IWorkbookSet)projectWorkbookSet, values);
					}
				}
				else
				{
					bindWorkbook = _workbook;
					// Without a display reference, the first workbook in the set is used only when
					// DisplayReferenceSupported is true.
					if (bindWorkbook == null && DisplayReferenceSupported && projectWorkbookSet.Count > 0)
						bindWorkbook = projectWorkbookSet[0];
					await TabsInternal.InitializeWorkbookInfoListEx(uiJob, bindWorkbook, (IEditDetail)EditManager);
				}

				InitWorkbook((SpreadsheetGear.Workbook)bindWorkbook);
				LayoutDetail.Activate(LayoutActivation.Full);
				await TabsInternal.InitializeWorkbook(uiJob);
				int tabCount = TabsInternal.Count;
				// Example: going from 0 tabs to 2 selects tab 0; an unchanged count leaves the
				// selection alone.
				if (previousTabCount != tabCount && tabCount > 0)
				{
					((ISheetTabSelectionHost)TabBar).SelectionController.TrySelectSheetTab(0, RangeSelectionChangedReason.RangeEditor);
				}
			}
		}

		#endregion

		#endregion
	}
}
