using CommandManager = SpreadsheetGear.Commands.CommandManager;
using Control = System.Windows.Controls.Control;
using Utility = SpreadsheetGear.Windows.Wpf.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Interop;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Drawing;
using SpreadsheetGear.Layout;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Shapes.Layout;
using SpreadsheetGear.Windows.Integration;
using SpreadsheetGear.Shapes.ModifyUIWrappers;

namespace SpreadsheetGear.Windows.Controls
{
	#region WorkbookView

	/// <summary>
	/// Displays a workbook
	/// </summary>
	[StyleTypedProperty(Property="ColumnHeaderStyle", StyleTargetType=typeof(ColumnHeader))]
	[StyleTypedProperty(Property="RowHeaderStyle", StyleTargetType=typeof(RowHeader))]
	[StyleTypedProperty(Property="SheetTabScrollButtonStyle", StyleTargetType=typeof(SheetTabScrollButton))]
	[StyleTypedProperty(Property="SheetTabStyle", StyleTargetType=typeof(SheetTab))]
	[TemplatePart(Name="HorizontalScrollbarsPresenter", Type=typeof(HorizontalScrollbarsPresenter) )]
	[TemplatePart(Name="SheetPresenter", Type=typeof(SheetPresenter) )]
	[TemplatePart(Name="VerticalScrollbarsPresenter", Type=typeof(VerticalScrollbarsPresenter) )]
	[TemplateVisualState(Name="Disabled", GroupName="CommonStates")]
	[TemplateVisualState(Name="Normal", GroupName="CommonStates")]
	public partial class WorkbookView : Control, IWorkbookViewInternal, IWorkbookViewInternal2, IWorkbookViewInternal3, IWorkbookViewInternal4, IDisposable
	{
		#region Private/Internal Members

		#region GraphicsCoreImpl

		/// <summary>
		/// Rebuilds the cached graphics core only when the dpi, display-formulas flag, zoom or
		/// autofit cache differ from what it was built with. It then always flags a view change for
		/// layout.
		/// </summary>
		private void UpdateCoreGraphics()
		{
			WorkbookSet workbookSet = ActiveWorkbookSetRaw;
			bool displayReference = false;
			// These defaults apply when no worksheet or chart sheet is active. Chart sheets supply
			// only zoom, so for them the formula display stays false.
			int zoom = 100;
			SpreadsheetGear.Data.AutofitCached autofitCached = null;
			IWorksheetWindowInfo worksheetWindowInfo = ActiveWorksheetWindowInfoInternal;
			if (worksheetWindowInfo != null)
			{
				autofitCached = worksheetWindowInfo.Worksheet.Workbook.WorkbookSet.AutofitCache;
				displayReference = worksheetWindowInfo.DisplayFormulas;
				zoom = worksheetWindowInfo.Zoom;
			}
			else
			{
				IChartSheetWindowInfo chartSheetWindowInfo =  ActiveChartSheetWindowInfoInternal;
				if (chartSheetWindowInfo != null)
				{
					autofitCached = chartSheetWindowInfo.ChartSheet.Workbook.WorkbookSet.AutofitCache;
					zoom = chartSheetWindowInfo.Zoom;
				}
			}
			// If neither sheet kind is active, a fresh autofit cache is built for the workbook
			// set, so the core always receives a non-null cache.
			if (autofitCached == null)
				autofitCached = new SpreadsheetGear.Data.AutofitCached(workbookSet);

			int dpi = DeviceDpi;

			// The same dpi is passed for both X and Y, so only the X value needs comparing.
			if (dpi != _graphicsCoreImpl.DeviceDpiX ||
				!_graphicsCoreImpl.IsValid(displayReference, zoom, autofitCached))
			{
				_graphicsCoreImpl.Set(workbookSet, autofitCached, displayReference, zoom, dpi, dpi);
			}
			LayoutDetail.SetFlag(LayoutDetail.Flags.LayoutWorkbookViewChange);
		}

		/// <summary>
		/// Runs only in DEBUG builds. Calls to it are removed entirely from release builds.
		/// </summary>
		[Conditional("DEBUG")]
		internal void AssertValidCoreGraphics()
		{
			WorkbookSet workbookSet = ActiveWorkbookSetRaw;
			SpreadsheetGear.Data.AutofitCached autofitCached = null;
			IWorksheetWindowInfo worksheetWindowInfo = ActiveWorksheetWindowInfoInternal;
			if (worksheetWindowInfo != null)
			{
				autofitCached = worksheetWindowInfo.Worksheet.Workbook.WorkbookSet.AutofitCache;
				bool displayReference = worksheetWindowInfo.DisplayFormulas;
				int zoom = worksheetWindowInfo.Zoom;
			}
			else
			{
				IChartSheetWindowInfo chartSheetWindowInfo =  ActiveChartSheetWindowInfoInternal;
				if (chartSheetWindowInfo != null)
				{
					autofitCached = chartSheetWindowInfo.ChartSheet.Workbook.WorkbookSet.AutofitCache;
					int zoom = chartSheetWindowInfo.Zoom;
				}
			}
			if (autofitCached == null)
				autofitCached = new SpreadsheetGear.Data.AutofitCached(workbookSet);
			// A dpi mismatch is tolerated while a device-dpi change is still recursing through
			// this view.
			Debug.Assert(SpreadsheetGear.Windows.Controls.WorkbookView.GetIsDeviceDpiChangeRecursion(this) ||
				 DeviceDpi == _graphicsCoreImpl.DeviceDpiX, "Incorrect dpi.");
			Debug.Assert(_graphicsCoreImpl.IsValid(),
				 "GraphicsCore is not valid.");
		}

		/// <summary>
		/// The core is rebuilt lazily here when a view change is pending, so callers always get a
		/// core that matches the current sheet, zoom and dpi.
		/// </summary>
		internal GraphicsCoreImpl GetCoreGraphics()
		{
			if (LayoutDetail.IsLayoutWorkbookViewChange)
				UpdateCoreGraphics();
			return _graphicsCoreImpl;
		}

		GraphicsCoreImpl IWorkbookViewInternal2.GetCoreGraphics()
		{
			return GetCoreGraphics();
		}

		void IWorkbookViewInternal2.ForceRepaintInternal()
		{
			SheetPanel.ForceRepaintInternal();
		}

		#endregion

		#region Command Handling

		bool IWorkbookViewInternal.Execute(Command command)
		{
			return Execute(command);
		}

		Task<bool> IWorkbookViewInternal.ExecuteAsync(UIJob uiJob, Command command)
		{
			return ExecuteAsync(uiJob, command);
		}

		#endregion

		#region Component Call Wrappers

		#region ActivateTabBegin Handling

		// Called by UI Thread.
		async Task<bool> IWorkbookViewInternal2.OnActivateTabBeginAsync(UIJob uiJob, ISheet sheet, int activeTabIndex)
		{
			// The result defaults to true, which allows the tab change. It stays true while a cell
			// is being edited, with no subscriber and no subclass, or when the sheet is already
			// disposed.
			bool returnValue = true;
			
			if (!IsEditingInternal)
			{	
				if (IsSubClassed || ActiveTabChanging != null)
				{
					// ISSUE:
					// This could happen if the user hits enter in a cell before we get this event,
					// which will cause the activate tab index not to change (i.e. this event doesn't 
					// get fired because the sheet isn't actually being activated).
					// Test Steps - 520
					// -------------------
					// (1) Edit A1, type enter
					// (2) Edit A1, type enter
					// END RESULT: Crash
					if (!sheet.IsDisposed)
					{
						using (ActiveTabChangingEventArgs e = new ActiveTabChangingEventArgs(uiJob, this, sheet, activeTabIndex))
						{
							// Exceptions from the handler or the wait are dropped here. The result
							// is then the Cancel value read in the finally block, or true if the
							// failure came before that read.
							try
							{
								try
								{
									OnActiveTabChanging(e);
								}
								finally
								{
									// This wait sits in the finally block, so handlers that finish
									// asynchronously are awaited even when OnActiveTabChanging
									// throws. Cancel is read only after that wait.
									await e.WaitForCompletionAsync();
									returnValue = !e.Cancel;
								}
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
			return returnValue;
		}

		#endregion

		#region EditCell Handling

		async Task<Tuple<bool, string>> IWorkbookViewInternal.OnCellBeginEditAsync(UIJob uiJob, EditReason editReason, string entry)
		{
			bool returnValue = true;
			
			if (IsSubClassed || CellBeginEdit != null)
			{
				using (CellBeginEditEventArgs e = new CellBeginEditEventArgs(uiJob, this, GetCellBeginEditReason(editReason)))
				{
					// Handlers receive the proposed entry and may replace it. The returned tuple
					// carries the possibly changed text along with whether the edit may go on.
					e.Entry = entry;
					try
					{
						try
						{
							OnCellBeginEdit(e);
						}
						finally
						{
							// Cancel and Entry are read only after the handler's asynchronous work
							// completes, so a handler may change either one before it finishes.
							await e.WaitForCompletionAsync();
							returnValue = !e.Cancel;
							entry = e.Entry;
						}
					}
					catch (Exception)
					{
					}
				}
			}
			// With no handler, or when the handler throws before the finally block, the entry
			// passed in is returned unchanged with true.
			return new Tuple<bool, string>(returnValue, entry);
		}

		/// <summary>
		/// Any edit reason not listed, including values added later, is reported as API.
		/// </summary>
		static CellBeginEditReason GetCellBeginEditReason(EditReason editReason)
		{
			switch (editReason)
			{
				case EditReason.FormulaBar: return CellBeginEditReason.FormulaBar;
				case EditReason.KeyEvent: return CellBeginEditReason.KeyEvent;
				case EditReason.MouseEvent: return CellBeginEditReason.MouseEvent;
			}
			return CellBeginEditReason.API;
		}

		async Task<Tuple<bool, string>> IWorkbookViewInternal.OnCellCancelEditAsync(UIJob uiJob, IRange rangeSelection, IRange activeCell, string entry)
		{
			bool returnValue = true;
			
			if (IsSubClassed || CellCancelEdit != null)
			{
				// Test Steps - 42
				// -----------------
				// Hit Escape while editing a cell after a chart is deleted
				if (!rangeSelection.IsDisposed)
				{
					using (CellCancelEditEventArgs e = new CellCancelEditEventArgs(uiJob, this, rangeSelection, activeCell))
					{
						e.Entry = entry;
						try
						{
							try
							{
								OnCellCancelEdit(e);
							}
							finally
							{
								await e.WaitForCompletionAsync();
								returnValue = !e.Cancel;
								entry = e.Entry;
							}
						}
						catch (Exception)
						{
						}
					}
				}
			}
			return new Tuple<bool, string>(returnValue, entry);
		}
		async Task<Tuple<bool, string>> IWorkbookViewInternal.OnCellEndEditAsync(UIJob uiJob, IRange rangeSelection, IRange activeCell, string entry)
		{
			bool returnValue = true;
			
			if (IsSubClassed || CellEndEdit != null)
			{
				// Test Steps - 42
				// -----------------
				// Hit Enter while editing a cell after a chart is deleted
				if (!rangeSelection.IsDisposed)
				{
					using (CellEndEditEventArgs e = new CellEndEditEventArgs(uiJob, this, rangeSelection, activeCell))
					{
						e.Entry = entry;
						try
						{
							try
							{
								OnCellEndEdit(e);
							}
							finally
							{
								await e.WaitForCompletionAsync();
								returnValue = !e.Cancel;
								entry = e.Entry;
							}
						}
						catch (Exception)
						{
						}
					}
				}
			}
			return new Tuple<bool, string>(returnValue, entry);
		}

		#endregion

		#region Range/ShapeSelection Handling

		async Task<bool> IWorkbookViewInternal.OnRangeSelectionChangingAsync(UIJob uiJob, IRange range)
		{
			bool returnValue = true;
			// Selection-changing events are not raised while a cell is being edited. The selection
			// change is then always allowed.
			if (!IsEditingInternal)
			{
				if (IsSubClassed || RangeSelectionChanging != null)
				{
					// Test Steps - 34
					// -----------------
					// ADD MESSAGE BOX SHOW TO EVENT HANDLER
					// (2) Select a range
					// (3) Go to another cell
					//
					// Select special (blanks)
					// type some stuff
					//
					// Test Steps - 41
					// -----------------
					// ADD MESSAGE BOX SHOW TO EVENT HANDLER
					// (1) Copy a range -> paste special to somewhere else
					// (2) Paste over the copy range selection
					// (3) Delete all contents of the worksheet
					// (4) Sizing the wpf client
					if (!range.IsDisposed)
					{
						using (RangeSelectionChangingEventArgs e = new RangeSelectionChangingEventArgs(uiJob, this, range))
						{
							try
							{
								try
								{
									OnRangeSelectionChanging(e);
								}
								finally
								{
									await e.WaitForCompletionAsync();
									returnValue = !e.Cancel;
								}
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
			return returnValue;
		}

		async Task<bool> IWorkbookViewInternal.OnShapeSelectionChangingAsync(UIJob uiJob, SpreadsheetGear.Shapes.IShapeRange shapeRange)
		{
			bool returnValue = true;
			if (IsSubClassed || ShapeSelectionChanging != null)
			{
				// NOTE: This can be called when the shapeRange is null as well
				// Since null is basically passed in to go back to the
				// 'Normal' state of 'No shape selected'
				if (shapeRange == null || !shapeRange.IsDisposed)
				{
					using (ShapeSelectionChangingEventArgs e = new ShapeSelectionChangingEventArgs(uiJob, this, shapeRange))
					{
						try
						{
							try
							{
								OnShapeSelectionChanging(e);
							}
							finally
							{
								await e.WaitForCompletionAsync();
								returnValue = !e.Cancel;
							}
						}
						catch (Exception)
						{
						}
					}
				}
			}
			return returnValue;
		}

		#endregion

		#region UIStateChange Handling

		void IWorkbookViewInternal2.FireUIStateChange(UIStateChangeCause cause)
		{
			FireUIStateChangeSync(cause);
		}

		Task IWorkbookViewInternal2.FireUIStateChangeAsync(UIJob uiJob, SourceType cause)
		{
			return FireUIStateChangeAsync(uiJob, cause);
		}

		#endregion

		#region InvalidateGUI Handling

		void IWorkbookViewInternal.InvalidateGUI(IRect rect, ActionType type, InvalidateFlags flags)
		{
			InvalidateGUI((SpreadsheetGear.IntRect)rect, type, flags);
		}

		#endregion

		#region HitTesting

		Task<IRange> IWorkbookViewInternal.LocationToRangeAsync(UIJob uiJob, int x, int y)
		{
			return LocationToRangeAsync(uiJob, x, y);
		}

		#endregion
		#region ReleaseUIJobAndLock/ReAcquireUIJobAndLock Handling

		async Task IWorkbookViewInternal2.ReleaseUIJobAndLock(UIJob uiJob)
		{
			InvalidateUpdateFlags((SpreadsheetGear.Advanced.WVUpdateFlags)UpdateFlags.Layout_CheckLayout);
			// The layout check is flagged first and then awaited, so layout state is settled
			// before the UI job and lock are given up.
			await uiJob.WaitAsync(CheckLayoutActiveAsync(uiJob));
			// Clear any layout flags that may have been set during
			// the layout check...  This is because of performance
			// we need to minimize layout cycles...  Deleting thousands
			// of columns at a time usually puts all the flag bits
			// internally, but that really is only an issue when
			// displayReferences is on are there are thousands of columns
			// to delete...
			TabsInternal.ClearFlags();
			// The painter wait comes last, after the layout check and the cleared tab flags, so
			// painting resumes only against a finished layout.
			await uiJob.WaitAsync(ActiveSheetPainterVerified.WaitAsync(uiJob));
		}

		async Task IWorkbookViewInternal2.ReAcquireUIJobAndLock(UIJob uiJob)
		{
			if (!IsDisposing)
			{
				// Layout is rechecked before the painter is pulsed, because the workbook may have
				// changed while the lock was released. A view that is disposing does neither step.
				await CheckLayoutActiveAsync(uiJob);
				ActiveSheetPainterVerified.Pulse();
			}
		}
		#endregion

		#region ReleaseLock/GetLock

		void IWorkbookViewInternal.ReleaseLock()
		{
			ReleaseLock();
		}

		void IWorkbookViewInternal.GetLock()
		{
			GetLock();
		}

		#endregion

		#region Range/ShapeSelection Handling

		Task IWorkbookViewInternal.SelectRangeAsync(UIJob uiJob, IRange range, SelectionState state, bool activateSheet, bool wasShiftKeyDown)
		{
			return SelectRangeAsync(uiJob, range, state, activateSheet, wasShiftKeyDown);
		}

		Task IWorkbookViewInternal.SelectShapeAsync(UIJob uiJob, SpreadsheetGear.Shapes.IShapeRange shapeRange, ModifyShapeState state)
		{
			return SelectShapeAsync(uiJob, shapeRange, state);
		}

		#endregion

		#region ZoomTo Handling

		void IWorkbookViewInternal2.ZoomTo(ISheet sheet)
		{
			TabBarElement.EnsureSheetStateVisible(sheet, DisplayState.Zoomed);
		}

		#endregion

		#endregion
		
		/// <summary>
		/// Walks the visual tree depth-first and yields matches in pre-order, so a matching parent
		/// comes before its matching children. A null root yields nothing.
		/// </summary>
		internal static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
		{
			if (depObj != null)
			{
				for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
				{
					var child = VisualTreeHelper.GetChild(depObj, i);

					if (child != null && child is T)
						yield return (T)child;

					// Children of a match are still searched, so nested matches are also returned.
					foreach (var childOfChild in FindVisualChildren<T>(child)) yield return childOfChild;
				}
			}
		}

		#region Component Event Handling

		#region ScrollPositionChange Handling

		void IWorkbookViewInternal.ScrollPositionChanged(UIStateChangeCause cause)
		{
			// The scroll event is raised here only for scroll-handler causes. Worksheet window
			// scrolls raise it from the source event handler instead.
			if (UIStateChangeCause.ScrollHandler == cause)
				FireScrollPositionChanged();
		}

		#endregion
		#region SourceEvent Handling

		// Called by UI Thread.
		async Task IWorkbookViewInternal2.OnSourceEventAsync(UIJob uiJob, object sender, SourceEventArgs e)
		{
			SourceType sourceType = e.SourceType;
			switch (sourceType)
			{
				case SourceType.BindingCancelEdit:
					InvalidateEventFlag(true);
					InvalidateLayoutCustomTabs();
					break;
				case SourceType.DataChanged:
					InvalidateLayoutAll();
					break;
				case SourceType.RangeChanged:
					// Invalidate the current sheet (and optionally especially
					// called out tabs to invalidate).
					await uiJob.WaitAsync(FireRangeChangedAsync(uiJob, e.Range));
					InvalidateComponentFlagChanged();
					break;
				case SourceType.CalculationStateChanged:
					CheckHideLockingMessage();
					// Flags are validated after the locking message check and before the grid is
					// invalidated, so the repaint uses the updated flags.
					await uiJob.WaitAsync(ValidateFlagsAsync(uiJob));
					// HACK - Now that we are done calculating, and we might not
					// have repainted everything the user may have changed, since
					// we got a call before these Excel API: (BeforeAllCellValuesChangedAfterEvaluate, etc.)
					// we need to invalidate and hide the locking message...
					CheckInvalidateGUIOnReleaseLock((SpreadsheetGear.Advanced.ReentrantFlags)InvalidateFlags.Grid);
					break;
				case SourceType.WorkbookSetProperty:
					switch (e.WorkbookSetChangedType)
					{
						case WorkbookSetChangedType.None:
							InvalidateUpdateFlags((SpreadsheetGear.Advanced.WVUpdateFlags)UpdateFlags.Layout_WorkbookSetChanged);
							break;
						case WorkbookSetChangedType.AutoFilterChanged:
							if (InvalidateLayoutStandardTabs(e.WorkbookSetChanged.Workbook))
								InvalidateSheetPainter();
							break;
						case WorkbookSetChangedType.CustomPropertyChanged:
							// With display references on, the custom property change can alter
							// what cells show, so the painter and the full layout are invalidated.
							// Otherwise only the second layout part is.
							if (HasDisplayReference)
							{
								InvalidateSheetPainter();
								InvalidateLayout(e.WorkbookSetChanged.Workbook, true, true, true, true);
							}
							else
								InvalidateLayout(e.WorkbookSetChanged.Workbook, false, true, false, false);
							break;
						case WorkbookSetChangedType.FunctionRegistered:
							InvalidateLayout(e.WorkbookSetChanged.Workbook, false, true, false, false);
							break;
					}
					InvalidateComponentFlagChanged();
					break;
				case SourceType.SelectedTemplateChanged:
					InvalidateComponentFlagChanged();
					break;
				case SourceType.DisplayReferenceSupportedChanged:
					if (DisplayReferenceSupported)
					{
						InvalidateLayoutAll();
						InvalidateComponentFlagChanged();
					}
					break;
				case SourceType.WorkbookProperty:
					WorkbookChangedType workbookChangedType = e.WorkbookChangedType;
					switch (workbookChangedType)
					{
						case WorkbookChangedType.None:
							InvalidateUpdateFlags((SpreadsheetGear.Advanced.WVUpdateFlags)UpdateFlags.Layout_WorkbookChanged);
							InvalidateSheetPainter();
							InvalidateLayout(e.Workbook, true, true, true, true);
							break;
						case WorkbookChangedType.DisplayReference:
							InvalidateSheetPainter();
							InvalidateLayout(e.Workbook, true, true, true, true);
							break;
					}
					InvalidateComponentFlagChanged();
					break;
				case SourceType.WorkbookClosed:
					// The cached workbook is dropped only when the closed workbook is the active
					// one. Full layout is invalidated in either case.
					if (ActiveWorkbookInternal == e.Workbook)
						_workbook = null;
					InvalidateLayoutAll();
					InvalidateComponentFlagChanged();
					break;
				case SourceType.WorkbookOpened:
					InvalidateComponentFlagChanged();
					break;
				case SourceType.WorkbookWindowInfoProperty:
					WindowInfoChangedType windowInfoChangedType = e.WindowInfoChangedType;
					switch (windowInfoChangedType)
					{
						case WindowInfoChangedType.None:
							if (IsActiveWorkbookWindowInfo(e.WindowInfo) &&
								InvalidateLayoutStandardTabs(e.WindowInfo.Workbook))
							{
								InvalidateSheetPainter();
							}
							break;
						case WindowInfoChangedType.TabColor:
						case WindowInfoChangedType.TabVisible:
							InvalidateLayout(e.WindowInfo, false, true, true, false);
							break;
					}
					InvalidateComponentFlagChanged();
					break;
				case SourceType.WorksheetWindowInfoProperty:
					WorksheetWindowInfoChangedType wsChangedType = e.WorksheetWindowInfoChangedType;
					switch (wsChangedType)
					{
						case WorksheetWindowInfoChangedType.AddedRemovedRows:
							if (IsActiveWorksheetWindowInfo(e.WorksheetWindowInfo))
								InvalidateLayout(false, false, true, false);
							break;
						case WorksheetWindowInfoChangedType.Scroll:
							if (IsActiveWorksheetWindowInfo(e.WorksheetWindowInfo))
								FireScrollPositionChanged();
							break;
						case WorksheetWindowInfoChangedType.Selection:
							{
								IWorksheetWindowInfo windowInfo = e.WorksheetWindowInfo;
								if (IsActiveWorksheetWindowInfo(windowInfo))
									await uiJob.WaitAsync(CheckFireSelectionChangedAsync(uiJob, windowInfo.RangeSelection, windowInfo.ShapeSelection));
								if (IsEditingInternal)
									await uiJob.WaitAsync(EditManager.NotifyExternalAsync(uiJob, this));
							}
							break;
						case WorksheetWindowInfoChangedType.Pane:
							{
								IWorksheetWindowInfoInternal windowInfo = e.WorksheetWindowInfo as IWorksheetWindowInfoInternal;
								// The as cast assumes every pane change comes with an internal
								// window info. Chart sheets and worksheets are then checked
								// against different active infos.
								if (windowInfo.Worksheet.TypeInternal == SheetType.ChartSheet)
								{
									if (IsActiveChartSheetWindowInfo((SpreadsheetGear.IWorksheetWindowInfo)windowInfo))
										InvalidateLayout(false, false, false, true);
								}
								else if (IsActiveWorksheetWindowInfo((SpreadsheetGear.IWorksheetWindowInfo)windowInfo))
								{
									// With more than one pane, everything is laid out again. With
									// a single pane, only the last layout part is invalidated.
									if (windowInfo.Panes.Count > 1)
										InvalidateLayoutAll();
									else
										InvalidateLayout(false, false, false, true);
								}
							}
							break;
						case WorksheetWindowInfoChangedType.DisplayReference:
						{
							IWorksheetWindowInfo windowInfo = e.WorksheetWindowInfo;
							// Layout is invalidated only when the formula display really differs
							// from what the graphics core was built with, so repeated
							// notifications do not rebuild it.
							if (IsActiveWorksheetWindowInfo(windowInfo) &&
								windowInfo.DisplayFormulas != _graphicsCoreImpl.GetDisplayReference())
							{
								InvalidateLayout(false, false, false, true);
							}
							break;
						}
					}
					InvalidateComponentFlagChanged();
					break;
				case SourceType.WindowInfoChanged:
					// These events come from the external API. They are handled only when this
					// view raised them, so other views sharing the workbook set ignore them.
					if (e.Sender == this)
					{
						InvalidateLayoutAll();
						InvalidateComponentFlagChanged();
					}
					break;
				case SourceType.ExcelFormulaTypeChanged:
					if (e.Sender == this)
						LayoutDetail.SetFlag(LayoutDetail.Flags.LayoutExcelFormulaTypeChange);
					break;

				// From External API (WPF/UI Thread)...
				case SourceType.RangeSelectionChanged:
					if (e.Sender == this)
						await uiJob.WaitAsync(CheckFireSelectionChangedAsync(uiJob, RangeSelectionInternal, ShapeSelectionInternal));
					break;
				case SourceType.ShapeSelectionChanged:
					if (e.Sender == this)
						await uiJob.WaitAsync(CheckFireSelectionChangedAsync(uiJob, RangeSelectionInternal, ShapeSelectionInternal));
					break;
				case SourceType.ActiveSheetChanged:
					if (e.Sender == this)
					{
						// Layout and painter are invalidated before the events fire, so
						// tab-changed and selection-changed handlers see the new sheet's state.
						InvalidateLayout(false, true, true, true);
						InvalidateSheetPainter();
						await uiJob.WaitAsync(FireActiveTabChangedAsync(uiJob, ActiveSheetInternal, ActiveTabIndexInternal));
						await uiJob.WaitAsync(CheckFireSelectionChangedAsync(uiJob, RangeSelectionInternal, ShapeSelectionInternal));
					}
					break;
				case SourceType.DisplayReferenceChanged:
					if (e.Sender == this)
					{
						InvalidateSheetPainter();
						SheetPanel.InvalidateArrange();
					}
					break;
				case SourceType.SheetStateChanged:
					if (e.Sender == this)
					{
						InvalidateLayout(false, true, true, false);
						TabBar.InvalidateArrange();
					}
					break;
				case SourceType.ThemeColorsChanged:
					if (e.Sender == this)
					{
						InvalidateThemeColors();
						InvalidateLayoutAll();
					}
					break;
				case SourceType.ApplyTemplate:
					InvalidateLayoutAll();
					break;
			}
			// Every source event, handled above or not, is forwarded to the sheet panel.
			SheetPanel.OnSourceEvent(sender, e);
			// Sheet controls are refreshed only while editing, and only when the event's active
			// sheet is this view's active worksheet, so the edit text is kept after format-only or
			// UI-only value changes.
			if (e.SourceType == SourceType.AfterAllCellValuesChangedAfterEvaluate)
				if (e.AllCellValuesChangedType == AllCellValuesChangedType.CellFormatAndControlType ||
					e.AllCellValuesChangedType == AllCellValuesChangedType.UIChangeOnly)
					if (EditManager.IsEditingInternal && e.WorkbookSet.ActiveWorkbook.ActiveSheetInternal == ActiveWorksheetInternal)
						foreach (ControlPresenter controlPresenter in FindVisualChildren<ControlPresenter>(SheetPresenterElement))
							controlPresenter.TryRefreshSheetControl(true);
		}

		#endregion

		#endregion
		#endregion

		#region IWorkbookViewInternal2 Implementation

		#region Fields

		bool IWorkbookViewInternal.DisplayReferenceSupported
		{
			get { return DisplayReferenceSupported; }
			set { DisplayReferenceSupported = value; }
		}

		IEditManager IWorkbookViewInternal.EditManagerDelegate
		{
			get { return EditManagerDelegate; }
		}

		int IWorkbookViewInternal.FocusCount
		{
			get { return FocusCount; }
		}

		bool IWorkbookViewInternal2.HasLock
		{
			get { return HasLock; }
		}

		bool IWorkbookViewInternal2.HasWorkbookSet
		{
			get { return HasWorkbookSet; }
		}

		/// <summary>
		/// Returns true when the lock is already held, and then the count is left alone. The caller
		/// must pass that same value to DecrementMouseMoveHandlerWithoutLockCount so that
		/// increments and decrements stay paired.
		/// </summary>
		bool IWorkbookViewInternal.IncrementMouseMoveHandlerWithoutLockCount()
		{
			if (HasLock)
				return true;
			_mouseMoveHandlerWithoutLockCount++;
			return false;
		}

		void IWorkbookViewInternal.DecrementMouseMoveHandlerWithoutLockCount(bool hasLock)
		{
			if (!hasLock)
				_mouseMoveHandlerWithoutLockCount--;
		}

		bool IWorkbookViewInternal.IsDecrementMouseMoveHandlerWithoutLockCount
		{
			// This is true while any mouse-move handler is running without the lock.
			get { return _mouseMoveHandlerWithoutLockCount != 0; }
		}

		bool IWorkbookViewInternal2.IsActiveView
		{
			get { return IsActiveView; }
		}

		bool IWorkbookViewInternal.IsAsyncAndInvokeRequired
		{
			get { return IsAsyncAndInvokeRequired; }
		}

		bool IWorkbookViewInternal2.IsDesignMode
		{
			get { return IsDesignMode; }
		}

		bool IWorkbookViewInternal2.IsDisposing
		{
			get { return IsDisposing; }
		}

		bool IWorkbookViewInternal2.IsDisposedView
		{
			get { return IsDisposedView; }
		}

		bool IWorkbookViewInternal.HollowSelection
		{
			get { return HollowSelection; }
			set { HollowSelection = value; }
		}

		bool IWorkbookViewInternal.InflateSelection
		{
			get { return InflateSelection; }
			set { InflateSelection = value; }
		}

		bool IWorkbookViewInternal.IsSubClassed
		{
			get { return IsSubClassed; }
		}

		IKeyHandler IWorkbookViewInternal.KeyHandler
		{
			get { return KeyHandler; }
		}

		ILayoutDetail IWorkbookViewInternal2.LayoutDetail
		{
			get { return LayoutDetail; }
		}

		IMouseHandler IWorkbookViewInternal.MouseHandler
		{
			get { return MouseHandler; }
		}

		object IWorkbookViewInternal.OwnerWindow
		{
			get { return OwnerWindow; }
		}

		IScrollHandler IWorkbookViewInternal.ScrollHandler
		{
			get { return ScrollHandler; }
		}

		ISheetPanel IWorkbookViewInternal.SheetPanel
		{
			get { return SheetPanel; }
		}

		ISheetTabBar IWorkbookViewInternal.TabBar
		{
			get { return TabBar; }
		}

		ISheetTabInternalCollectionWpf IWorkbookViewInternal2.TabsInternal
		{
			get { return TabsInternal; }
		}

		IToolTipManager IWorkbookViewInternal.ToolTipManager
		{
			get { return ToolTipManager; }
		}

		IActiveUIManagerWpf IWorkbookViewInternal2.ActiveUIManagerInternal
		{
			get { return ActiveUIManagerInternal; }
		}

		IActiveUIManager IWorkbookViewInternal.ActiveUIManagerInternal
		{
			get { return ActiveUIManagerInternal; }
		}

		string IWorkbookViewInternal.WorkbookSetState
		{
			get { return WorkbookSetState; }
			set { WorkbookSetState = value; }
		}

		#endregion

		Task IWorkbookViewInternal2.ActivateAsync(UIJob uiJob, bool activateDesignerWindow)
		{
			return ActivateAsync(uiJob, activateDesignerWindow); 
		}
		#endregion
		#region IWorkbookView Implementation

		#region Functions

		#endregion
		#region Properties

		#region Public Properties

		// ActiveCell/Range
		/// <summary>
		/// Gets the current active cell or null if there is no active cell (no active sheet).
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IRange ActiveCell
		{
			// Every public getter takes the UI job and lock and checks layout first, so it returns
			// a value consistent with the current layout.
			get { return WithUIJobLockAndCheckLayoutActive(() => ActiveCellVerified); }
		}


		// ActiveChartSheet
		/// <summary>
		/// Gets or sets the active chart sheet.
		/// </summary>
		/// <remarks>
		/// <para><b>Note:</b> The workbook set in this WorkbookView's <see cref="IWorkbookViewInternal.WorkbookSet"/>
		/// property will also be made the active workbook set.</para>
		/// </remarks>
		/// <value>The active chart sheet</value>
		/// <exception cref="ArgumentNullException"><i>value</i> is null.</exception>
		/// <exception cref="ArgumentException"><i>value</i> does not belong
		/// to this view's <see cref="IWorkbookViewInternal.WorkbookSet"/>.</exception>
		/// <seealso cref="IWorkbookViewInternal.WorkbookSet"/>
		/// <seealso cref="IWorkbookViewInternal.ActiveWorkbookSet"/>
		/// <seealso cref="ActiveSheet"/>
		/// <seealso cref="ActiveTabIndex"/>
		/// <seealso cref="ActiveWorkbook"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IChartSheet ActiveChartSheet
		{
			get { return WithUIJobLockAndCheckLayoutActive(() => ActiveChartSheetVerified); }
			set
			{
				CheckDisposedAndUIThread();
				// A null value or a chart sheet of another document type throws before any state
				// changes.
				IChartSheetInternal chartSheetInternal = Utility.ExceptionIfNullOrNotOfDocumentType<IChartSheetInternal>(value, "ActiveChartSheet");
				// Avoids the need to read/write locks...
				SetActiveWorkbookSetPlusInternalAsync(((IChartSheetInternal)chartSheetInternal).WorkbookSet,
										  null, (SpreadsheetGear.ISheet)(IChartSheetInternal)chartSheetInternal, null, null).RunSynchronouslyInCurrentContext();
			}
		}

		private Task SetActiveChartSheetAsync(UIJob uiJob, IChartSheet chartSheet)
		{
			return SetActiveSheetInternalAsync(uiJob, chartSheet);
		}

		// ActiveCommandManager
		/// <summary>
		/// Gets the <see cref="CommandManager"/> for the current active worksheet (or null if there is no active worksheet).
		/// </summary>
		/// <remarks>
		/// The <b>CommandManager</b> provides events to handle command (like Cut, Paste, Clear, etc.)
		/// handling that can be executed on worksheets and chart sheets.
		/// </remarks>
		/// <value>The <b>CommandManager</b> property gets the <see cref="CommandManager"/> for 
		/// the current active worksheet (or null if there is no active worksheet).</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CommandManager ActiveCommandManager
		{
			get { return WithUIJobLockAndCheckLayoutActive(() => ActiveCommandManagerVerified); }
		}

		// ActiveSheet
		/// <summary>
		/// Gets or sets the active sheet (either a <see cref="SpreadsheetGear.IWorksheet"/> or <see cref="IChartSheet "/>).
		/// </summary>
		/// <value>The active sheet, or <b>null</b> if the <see cref="IWorkbook.Sheets"/> collection does not contain any sheets.</value>
		/// <exception cref="ArgumentNullException"><i>value</i> is null.</exception>
		/// <exception cref="ArgumentException"><i>value</i> does not belong
		/// to this view's <see cref="IWorkbookViewInternal.WorkbookSet"/>.</exception>
		/// <seealso cref="IWorkbookViewInternal.WorkbookSet"/>
		/// <seealso cref="IWorkbookViewInternal.ActiveWorkbookSet"/>
		/// <seealso cref="ActiveChartSheet"/>
		/// <seealso cref="ActiveTabIndex"/>
		/// <seealso cref="ActiveWorkbook"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ISheet ActiveSheet
		{
			get { return WithUIJobLockAndCheckLayoutActive(() => ActiveSheetVerified); }
			set
			{
				CheckDisposedAndUIThread();
				// A null value throws. The active workbook set is taken from the sheet itself, so
				// setting a sheet can also switch the workbook set.
				Utility.ExceptionIfNull(value, "ActiveSheet");
				// Avoids the need to read/write locks...
				SetActiveWorkbookSetPlusInternalAsync(value.WorkbookSet,
										  null, value, null, null).RunSynchronouslyInCurrentContext();
			}
		}

		// ActiveTabIndex
		/// <summary>
		/// Gets or sets the active tab index.  The active tab index applies to the <see cref="IWorkbook"/>
		/// of the current <see cref="ActiveSheet"/>.
		/// </summary>
		/// <value>The active tab index in the range of 0 to the value of (<see cref="IWorkbook.Sheets.Count"/> - 1) of the
		/// visible tabs that belong to the workbook for the current <see cref="ActiveSheet"/>, or -1 if there are 
		/// no sheets in the current workbook.</value>
		/// <exception cref="ArgumentOutOfRangeException"><i>value</i> is out of range.</exception>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ActiveTabIndex
		{
			get { return WithUIJobLockAndCheckLayoutActive(() => ActiveTabIndexVerified); }
			set
			{
				CheckDisposedAndUIThread();
				// The tab change runs synchronously inside a UI job that holds the lock. The valid
				// range of 0 to the visible sheet count minus 1 is checked by
				// SetCheckActiveTabIndexAsync.
				WithUIJobAndLock(UIJob.Execute, uiJob =>
				{
					uiJob.RunSynchronouslyInCurrentContext(SetActiveTabIndexAsync((SpreadsheetGear.UIJob)uiJob, value));
				});
			}
		}

		private Task SetActiveTabIndexAsync(UIJob uiJob, int activeTabIndex)
		{
			return SetCheckActiveTabIndexAsync(uiJob, activeTabIndex);
		}

		// ActiveWorkbook
		/// <summary>
		/// Gets or sets the active workbook.
		/// </summary>
		/// <value>The active <see cref="IWorkbook"/>, which could be <b>null</b> if there are no workbooks in the <see cref="IWorkbookViewInternal.WorkbookSet"/></value>
		/// <exception cref="ArgumentNullException"><i>value</i> is null.</exception>
		/// <exception cref="ArgumentException"><i>value</i> does not belong
		/// to this view's <see cref="IWorkbookViewInternal.WorkbookSet"/>.</exception>
		/// <seealso cref="IWorkbookViewInternal.WorkbookSet"/>
		/// <seealso cref="IWorkbookViewInternal.ActiveWorkbookSet"/>
		/// <seealso cref="ActiveSheet"/>
		/// <seealso cref="ActiveTabIndex"/>
		/// <seealso cref="ActiveChartSheet"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IWorkbook ActiveWorkbook
		{
			get { return WithUIJobLockAndCheckLayoutActive(() => ActiveWorkbookVerified); }
			set
			{
				CheckDisposedAndUIThread();
				Workbook workbook = Utility.ExceptionIfNullOrNotOfDocumentType<Workbook>(value, "ActiveWorkbook");
				// Avoids the need to read/write locks...
				SetActiveWorkbookSetPlusInternalAsync(workbook.WorkbookSet,
										  workbook, null, null, null).RunSynchronouslyInCurrentContext();
			}
		}
		#endregion

		Task IWorkbookViewInternal2.SetActiveWorkbookInternalAsync(UIJob uiJob, IWorkbook workbook)
		{
			// An IWorkbook that is not a Workbook is passed on as null.
			return SetActiveWorkbookInternalAsync(uiJob, workbook as Workbook, true);
		}

		#endregion

		WorkbookSet IWorkbookViewInternal2.CheckActiveWorkbookSetOfInternal
		{
			get
			{
			    CheckDisposedAndUIThread();
			    // Requires an undisposed view on the UI thread. The false argument is passed on to
			    // CheckActiveWorkbookSet.
			    return CheckActiveWorkbookSet(false);
			}
		}

		#endregion
	}

	#endregion
}
