/*
 * Reacts to workbook set events for this view by invalidating its layout, sheet painter, update
 * flags and theme colors, and by raising range, tab and selection notifications. It then forwards
 * every event to the sheet panel. Most event kinds raised by an application object are ignored
 * unless that object is this view. The static helpers raise the cell begin, cancel and end edit
 * events and the range selection changing event. Each one waits for the event args to complete
 * before reading Cancel and Entry, and treats any exception as letting the operation proceed.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using SpreadsheetGear;

namespace SpreadsheetGear.Windows.Controls
{
[StyleTypedProperty(Property = "ColumnHeaderStyle", StyleTargetType = typeof(ColumnHeader))]
[StyleTypedProperty(Property = "RowHeaderStyle", StyleTargetType = typeof(RowHeader))]
[StyleTypedProperty(Property = "SheetTabStyle", StyleTargetType = typeof(SheetTab))]
[StyleTypedProperty(Property = "SheetTabScrollButtonStyle", StyleTargetType = typeof(SheetTabScrollButton))]
[TemplatePart(Name = "HorizontalScrollbarsPresenter", Type = typeof(HorizontalScrollbarsPresenter))]
[TemplatePart(Name = "VerticalScrollbarsPresenter", Type = typeof(VerticalScrollbarsPresenter))]
[TemplatePart(Name = "SheetPresenter", Type = typeof(SheetPresenter))]
[TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
[TemplateVisualState(Name = "Disabled", GroupName = "CommonStates")]
public partial class WorkbookView : Control
	, IEditHost
	, IWorkbookSetWatcher
	, ICalculationListener
	, ICommandTarget
	, IDisposable
{
  /// <summary>
  /// Async void dispatcher on e.Kind. Each awaited notification is passed to UIJobTasks.Track with
  /// the UI job before it is awaited, so the steps after it, including the forward to SheetPanel,
  /// run only once it finishes. Unmatched kinds fall through to that forward.
  /// </summary>
  async void IWorkbookSetWatcher.EventHandler(IUIJob uiJob, object sender, WorkbookSetEvent e)
	{
		switch (e.Kind)
		{
			case WorkbookSetEventKind.ScreenUpdating:
				// Screen updating sets the event flag and rebuilds only the custom tab layout, not
				// the whole layout.
				this.InvalidateEventFlag(true);
				this.InvalidateLayoutCustomTabs();
				break;

			case WorkbookSetEventKind.LayoutChanged:
				this.InvalidateLayoutAll();
				break;

			case WorkbookSetEventKind.RangeChanged:
				// The range-changed notification completes before the component flag is
				// invalidated.
				await UIJobTasks.Track(uiJob, this.FireRangeChangedAsync(uiJob, e.Range));
				this.InvalidateComponentFlagChanged();
				break;

			case WorkbookSetEventKind.LockingUIChanged:
				// Order matters here: the locking message is checked first, then flags are
				// validated, then the GUI is invalidated for the layout flag on lock release.
				this.CheckHideLockingMessage();
				await UIJobTasks.Track(uiJob, this.ValidateFlagsAsync(uiJob));
				this.CheckInvalidateGUIOnReleaseLock((SpreadsheetGear.Advanced.ReentrantFlags)SheetViewFlags.Layout);
				break;

			case WorkbookSetEventKind.WorkbookSetUpdate:
				switch (e.UpdateKind)
				{
					case WorkbookSetUpdateKind.Application:
						// An application-level update refreshes only the SheetInfo update flags.
						this.InvalidateUpdateFlags((SpreadsheetGear.Advanced.WVUpdateFlags)Flags.SheetInfo);
						break;

					case WorkbookSetUpdateKind.ActiveTab:
						// The painter is invalidated only when the standard tab layout reports
						// that it changed.
						if (this.InvalidateLayoutStandardTabs(e.ChangedSheet.Workbook))
							this.InvalidateSheetPainter();
						break;

					case WorkbookSetUpdateKind.ActiveSheet:
						// With a display reference, all four layout parts and the painter are
						// invalidated; without one, only the second layout argument is set.
						if (this.HasDisplayReference)
						{
						  this.InvalidateSheetPainter();
							this.InvalidateLayout(e.ChangedSheet.Workbook, true, true, true, true);
						}
						else
							this.InvalidateLayout(e.ChangedSheet.Workbook, false, true, false, false);
						break;

					case WorkbookSetUpdateKind.Workbook:
						this.InvalidateLayout(e.ChangedSheet.Workbook, false, true, false, false);
						break;
				}
				// Runs for every WorkbookSetUpdate, including update kinds not matched above.
				this.InvalidateComponentFlagChanged();
				break;

			case WorkbookSetEventKind.UpAndRunning:
				this.InvalidateComponentFlagChanged();
				break;

			case WorkbookSetEventKind.DisplayReferenceChanged:
				// When display references are unsupported, the event is dropped before the
				// component flag is touched.
				if (!this.DisplayReferenceSupported)
					break;
				this.InvalidateLayoutAll();
				this.InvalidateComponentFlagChanged();
				break;

			case WorkbookSetEventKind.Workbook:
				switch (e.WorkbookAction)
				{
					// Changed also refreshes DocInfo flags; Reloaded only repaints and re-lays out
					// the workbook.
					case WorkbookAction.Changed:
						this.InvalidateUpdateFlags((SpreadsheetGear.Advanced.WVUpdateFlags)Flags.DocInfo);
						this.InvalidateSheetPainter();
						this.InvalidateLayout(e.ChangedWorkbook, true, true, true, true);
						break;

					case WorkbookAction.Reloaded:
						this.InvalidateSheetPainter();
						this.InvalidateLayout(e.ChangedWorkbook, true, true, true, true);
						break;
				}
				this.InvalidateComponentFlagChanged();
				break;

			case WorkbookSetEventKind.WorkbookRemoved:
				// The cached workbook is cleared only when the removed one is the active workbook,
				// and before the layout is rebuilt.
				if (this.ActiveWorkbookInternal == e.ChangedWorkbook)
					this._workbook = null;

				this.InvalidateLayoutAll();
				this.InvalidateComponentFlagChanged();
				break;

			case WorkbookSetEventKind.WorkbookSetChanged:
				this.InvalidateComponentFlagChanged();
				break;

			case WorkbookSetEventKind.WorkbookWindow:
				switch (e.WorkbookWindowAction)
				{
					case WorkbookWindowAction.Opened:
					case WorkbookWindowAction.Closed:
						this.InvalidateLayout(e.ChangedWorkbookWindowInfo, false, true, true, false);
						break;

					case WorkbookWindowAction.Repositioned:
						// Repositioning matters only for the active workbook window, and repaints
						// only if the standard tabs changed.
						if (this.IsActiveWorkbookWindowInfo(e.ChangedWorkbookWindowInfo)
						    && this.InvalidateLayoutStandardTabs(e.ChangedWorkbookWindowInfo.Workbook))
							this.InvalidateSheetPainter();
						break;
				}
				this.InvalidateComponentFlagChanged();
				break;

			case WorkbookSetEventKind.WorksheetWindow:
				switch (e.WorksheetWindowAction)
				{
					case WorksheetWindowAction.DisplayHeadings:
						if (this.IsActiveWorksheetWindowInfo(e.ChangedWorksheetWindowInfo))
							this.InvalidateLayout(false, false, true, false);
						break;

					case WorksheetWindowAction.DisplayGridlines:
						if (this.IsActiveWorksheetWindowInfo(e.ChangedWorksheetWindowInfo))
							this.InvalidateLayout(false, false, false, true);
						break;

					// Selection notifications fire only for the active worksheet window, but the
					// formula bar is refreshed whenever a cell is being edited, whichever window
					// changed.
					case WorksheetWindowAction.Selection:
						{
							IWorksheetWindowInfo window = e.ChangedWorksheetWindowInfo;
							if (this.IsActiveWorksheetWindowInfo(window))
							{
								await UIJobTasks.Track(uiJob, this.CheckFireSelectionChangedAsync(uiJob, window.RangeSelection, window.ShapeSelection));
							}
						}
						if (this.IsEditingInternal)
							await UIJobTasks.Track(uiJob, this.EditManager.UpdateFormulaBarAsync(uiJob, this));
						break;

					case WorksheetWindowAction.ViewArea:
						{
							// Chart sheets are checked against the active chart sheet window;
							// other sheets are checked against the active worksheet window.
							WorksheetWindowInfo info = e.ChangedWorksheetWindowInfo as WorksheetWindowInfo;
							if (info.WorkbookWindowInfo.ActiveSheet.Type == SheetType.Chart)
							{
								if (this.IsActiveChartSheetWindowInfo(info))
									this.InvalidateLayout(false, false, false, true);
							}
							else if (this.IsActiveWorksheetWindowInfo(info))
							{
								// A window with more than one pane, for example 2, rebuilds the
								// whole layout; a single pane invalidates only the fourth layout
								// part.
								if (info.Panes.Count > 1)
									this.InvalidateLayoutAll();
								else
									this.InvalidateLayout(false, false, false, true);
							}
						}
						break;

					case WorksheetWindowAction.DisplayFormulas:
						{
							IWorksheetWindowInfo windowInfo = e.ChangedWorksheetWindowInfo;
							// Skipped when the window's DisplayFormulas already equals the
							// graphics core override, because the shown result would not change.
							if (this.IsActiveWorksheetWindowInfo(windowInfo)
							    && windowInfo.DisplayFormulas != this.GraphicsCoreImpl.DisplayFormulasWindowInfoOverride)
								this.InvalidateLayout(false, false, false, true);
						}
						break;
				}
				this.InvalidateComponentFlagChanged();
				break;

			case WorkbookSetEventKind.ShapeTypeMorph:
				// This and the following application-scoped kinds act only when this view raised
				// the event.
				if (e.ChangedApplication != this)
					break;
				this.InvalidateLayout(false, true, true, true);
				this.InvalidateSheetPainter();
				// After a shape morph the active tab notification fires before the selection
				// check.
				await UIJobTasks.Track(uiJob, this.FireActiveTabChangedAsync(uiJob, this.ActiveSheetInternal, this.ActiveTabIndexInternal));
				await UIJobTasks.Track(uiJob, this.CheckFireSelectionChangedAsync(uiJob, this.RangeSelectionInternal, this.ShapeSelectionInternal));
				break;

			case WorkbookSetEventKind.ActiveCell:
				if (e.ChangedApplication != this)
					break;
				this.InvalidateLayoutAll();
				this.InvalidateComponentFlagChanged();
				break;

			case WorkbookSetEventKind.RangeSelection:
				if (e.ChangedApplication != this)
					break;
				// Range selection changes only mark all layout-detail regions dirty; no component
				// flag is invalidated.
				this.LayoutDetail.InvalidateRegions(LayoutRegions.All);
				break;

			case WorkbookSetEventKind.ShapesDeleted:
				if (e.ChangedApplication != this)
					break;
				await UIJobTasks.Track(uiJob, this.CheckFireSelectionChangedAsync(uiJob, this.RangeSelectionInternal, this.ShapeSelectionInternal));
				break;

			case WorkbookSetEventKind.ShapeSelection:
				if (e.ChangedApplication != this)
					break;
				await UIJobTasks.Track(uiJob, this.CheckFireSelectionChangedAsync(uiJob, this.RangeSelectionInternal, this.ShapeSelectionInternal));
				break;

			case WorkbookSetEventKind.SheetPainterChanged:
				if (e.ChangedApplication != this)
					break;
				this.InvalidateSheetPainter();
				// The sheet painter is reset before the panel's z-order is recomputed.
				this.SheetPanel.InvalidateZIndex();
				break;

			case WorkbookSetEventKind.ChartSheetRefresh:
				if (e.ChangedApplication != this)
					break;
				this.InvalidateLayout(false, true, true, false);
				this.TabBar.InvalidateArrange();
				break;

			case WorkbookSetEventKind.ThemeChanged:
				if (e.ChangedApplication != this)
					break;
				this.InvalidateThemeColors();
				this.InvalidateLayoutAll();
				break;

			case WorkbookSetEventKind.Refresh:
				this.InvalidateLayoutAll();
				break;
		}

    // The sheet panel sees every event, including ones dropped by the switch above.
    this.SheetPanel.IWorkbookSetWatcher_EventHandler(sender, e);

    // When an undo or redo renames the active sheet while a cell on that worksheet is being
    // edited, every header panel under the sheet presenter is fully invalidated.
    if (e.Kind == WorkbookSetEventKind.ActiveSheetRenamed)
      if (e.ActionFlags == ActionFlags.Undo || e.ActionFlags == ActionFlags.Redo)
        if (this.EditManager.IsEditing && e.ActionTarget.ActiveSheet == this.ActiveWorksheetInternal)
          foreach (HeaderPanel header in FindVisualChildren<HeaderPanel>(this.SheetPresenterElement))
            header.Invalidate(true);
	}

  /// <summary>
  /// Returns (proceed, entry). Without a subclass or handler it returns (true, entry) unchanged. If
  /// OnCellBeginEdit throws, the finally block still waits and reads the args before the exception
  /// is swallowed. If the wait itself throws, the result stays (true, original entry).
  /// </summary>
  static async Task<Tuple<bool, string>> CellBeginEditAsync(IUIJob uiJob, WorkbookView view, EditInteractionKind editReason, string entry)
  {
    bool proceed = true;
    if (view.IsSubClassed || view.CellBeginEdit != null)
      using (CellBeginEditEventArgs args = new CellBeginEditEventArgs((SpreadsheetGear.UIJob)uiJob, view, GetCellBeginEditReason(editReason)))
      {
        // Entry is seeded so handlers can read and replace the pending text.
        args.Entry = entry;
        try
        {
          try
          {
            view.OnCellBeginEdit(args);
          }
          finally
          {
            await args.WaitForCompletionAsync();
            // A handler that sets Cancel to true makes proceed false.
            proceed = !args.Cancel;
            entry = args.Entry;
          }
        }
        catch (Exception)
        {
          // Keep going on errors.
        }
      }
    // Item1 is proceed and Item2 is the possibly replaced entry.
    return new Tuple<bool, string>(proceed, entry);
  }

  static async Task<Tuple<bool, string>> CellCancelEditAsync(IUIJob uiJob, WorkbookView view, IRange rangeSelection, ICell activeCell, string entry)
  {
    bool proceed = true;
    // Unlike begin edit, the event is skipped when the selection range is already disposed, giving
    // (true, entry).
    if ((view.IsSubClassed || view.CellCancelEdit != null) && !rangeSelection.IsDisposed)
      using (CellCancelEditEventArgs args = new CellCancelEditEventArgs((SpreadsheetGear.UIJob)uiJob, view, rangeSelection, (SpreadsheetGear.IRange)activeCell))
      {
        args.Entry = entry;
        try
        {
          try
          {
            view.OnCellCancelEdit(args);
          }
          finally
          {
            // The wait runs in finally so a throwing handler still has its Cancel and Entry values
            // applied.
            await args.WaitForCompletionAsync();
            proceed = !args.Cancel;
            entry = args.Entry;
          }
        }
        catch (Exception)
        {
          // Keep going on errors.
        }
      }
    return new Tuple<bool, string>(proceed, entry);
  }

  static async Task<Tuple<bool, string>> CellEndEditAsync(IUIJob uiJob, WorkbookView view, IRange rangeSelection, ICell activeCell, string entry)
  {
    bool proceed = true;
    // Same pattern as cancel edit: no event when there is no subclass, no handler, or a disposed
    // selection.
    if ((view.IsSubClassed || view.CellEndEdit != null) && !rangeSelection.IsDisposed)
      using (CellEndEditEventArgs args = new CellEndEditEventArgs((SpreadsheetGear.UIJob)uiJob, view, rangeSelection, (SpreadsheetGear.IRange)activeCell))
      {
        args.Entry = entry;
        try
        {
          try
          {
            view.OnCellEndEdit(args);
          }
          finally
          {
            await args.WaitForCompletionAsync();
            // For example, Cancel set to true with Entry set to "x" returns (false, "x").
            proceed = !args.Cancel;
            entry = args.Entry;
          }
        }
        catch (Exception)
        {
          // Keep going on errors.
        }
      }
    return new Tuple<bool, string>(proceed, entry);
  }

  static async Task<bool> RangeSelectionChangingAsync(IUIJob uiJob, WorkbookView view, IRange range)
  {
    bool proceed = true;
    // Not raised while a cell is being edited, so selection moves during editing always return
    // true.
    if (!view.IsEditingInternal && (view.IsSubClassed || view.RangeSelectionChanging != null) && !range.IsDisposed)
      using (RangeSelectionChangingEventArgs args = new RangeSelectionChangingEventArgs((SpreadsheetGear.UIJob)uiJob, view, range))
      {
        try
        {
          try
          {
            view.OnRangeSelectionChanging(args);
          }
          finally
          {
            await args.WaitForCompletionAsync();
            // Only Cancel is read, because this event carries no entry text.
            proceed = !args.Cancel;
          }
        }
        catch (Exception)
        {
          // Keep going on errors.
        }
      }
    return proceed;
  }
}
}
