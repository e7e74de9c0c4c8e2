/*
 * Implements the host-side interfaces of WorkbookView (EditorHost, EditorWindow and
 * TaskDispatcher) by forwarding calls to WPF element APIs, the dispatcher and the scroll bar
 * template parts. The WorkbookDesign property carries a small string command protocol: a command
 * string written to it is handled in its change callback, which writes a status string back into
 * the same property. Each scroll bar member first checks that the matching presenter exists and
 * otherwise returns a default. The private methods ending in X wrap async operations and Verified
 * properties so that synchronous callers can use them, and block on each task through
 * TaskSync.Wait.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using SpreadsheetGear.Windows.Media;

namespace SpreadsheetGear.Windows.Controls
{
	/// <summary>
	/// Represents an Excel 2007 workbook control that may be added to any WPF application.
	/// <para>
	/// The WorkbookView object is a convenient integration of all of the Object Model, Editor* and Calculation Engine library code you would need to create Excel 2007 workbooks in a WPF application.
	/// </para>
	/// </summary>
	[TemplatePart(Name="SheetPresenter", Type=typeof(SheetPresenter))]
	[TemplatePart(Name="HorizontalScrollbarsPresenter", Type=typeof(HorizontalScrollbarsPresenter))]
	[TemplatePart(Name="VerticalScrollbarsPresenter", Type=typeof(VerticalScrollbarsPresenter))]
	[TemplateVisualState(Name="Normal", GroupName="CommonStates")]
	[TemplateVisualState(Name="Disabled", GroupName="CommonStates")]
	[StyleTypedProperty(Property="ColumnHeaderStyle", StyleTargetType=typeof(ColumnHeader))]
	[StyleTypedProperty(Property="RowHeaderStyle", StyleTargetType=typeof(RowHeader))]
	[StyleTypedProperty(Property="SheetTabStyle", StyleTargetType=typeof(SheetTab))]
	[StyleTypedProperty(Property="SheetTabScrollButtonStyle", StyleTargetType=typeof(SheetTabScrollButton))]
	public partial class WorkbookView : Control, EditorWindow, EditorControl, TaskDispatcher, EditorHost, System.IDisposable
	{
		/// <summary>
		/// Acts only when the view has a UI manager, is in design mode and the new value is a
		/// non-empty string. Writing a status string back re-enters this callback, but no status
		/// string equals any command compared below, so that nested call does nothing.
		/// </summary>
		private static void OnWorkbookDesignPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			WorkbookView workbookView = d as WorkbookView;
			string newValueString = e.NewValue as string;
			if (workbookView != null && workbookView._uiManager != null && workbookView.IsDesignMode && !string.IsNullOrEmpty(newValueString))
			{
				UIManager manager = workbookView.ActiveUIManagerInternal;

				if (newValueString == "SG Designer Show")
				{
					try
					{
						// Read before the designer is shown, so the status reports whether the
						// manager was already active.
						bool active = manager.Active;
						((UIManagerInternal)manager).UIController.ShowWorkbookDesigner(null, workbookView, workbookView, null, false, true, false);
						// Stores the controller's modification count as the baseline that later
						// "SG WorkbookSetState" commands compare against.
						workbookView.Modified = ((UIManagerInternal)manager).UIController.ModificationCount;
						workbookView.SetValue(WorkbookView.WorkbookDesignProperty, active ? "SG DESIGNER ACTIVATED" : "SG DESIGNER LOADED");
					}
					catch
					{
						// Any exception from showing the designer becomes a status value and does
						// not propagate to the property setter.
						workbookView.SetValue(WorkbookView.WorkbookDesignProperty, "SG DESIGNER FAIL");
					}
				}
				else if (newValueString == "SG Designer Close")
				{
					// When the manager is not active, nothing is closed and no status is written.
					if (manager.Active)
					{
						manager.DesignerHandlerInternal.CloseDesigner();
						workbookView.SetValue(WorkbookView.WorkbookDesignProperty, "SG DESIGNER CLOSED");
					}
				}
				else if (newValueString == "SG WorkbookSetState")
				{
					// A disposed view and an inactive manager both answer with the same stop
					// status.
					if (workbookView.IsDisposedView)
						workbookView.SetValue(WorkbookView.WorkbookDesignProperty, "SG STATE STOP");
					else if (!manager.Active)
						workbookView.SetValue(WorkbookView.WorkbookDesignProperty, "SG STATE STOP");
					else
					{
						long setStateModified = ((UIManagerInternal)manager).UIController.ModificationCount;
						// Example: if the baseline is 5 and the controller reports 7, Modified
						// becomes 7, the set state is pushed and the status is MODIFIED. A second
						// query at 7 then reports UNMODIFIED.
						if (workbookView.Modified == setStateModified)
							workbookView.SetValue(WorkbookView.WorkbookDesignProperty, "SG STATE UNMODIFIED");
						else
						{
							workbookView.Modified = setStateModified;
							// Stays true until an "SG Finish" command arrives. It is set before
							// WorkbookSetStateProperty is assigned so that the assignment below
							// already sees it.
							workbookView.IgnoreWorkbookSetState = true;
							workbookView.SetValue(WorkbookView.WorkbookSetStateProperty, workbookView.WorkbookSetState);
							workbookView.SetValue(WorkbookView.WorkbookDesignProperty, "SG STATE MODIFIED");
						}
					}
				}
				else if (newValueString == "SG Finish")
				{
					workbookView.IgnoreWorkbookSetState = false;
				}
			}
		}
		
		/// <summary>
		/// Disposes this WorkbookView.
		/// </summary>
		public void Dispose()
		{
			// Repeated calls do nothing once the view reports itself disposed. The shared teardown
			// is awaited synchronously before the painter is released and the template part
			// references are cleared.
			if (!IsDisposedView)
			{
				TaskSync.Wait(DisposeShared());
				_editorPainter.Dispose(); _editorPainter = null;
				_sheetPresenter = null; _horizontalScrollbarsPresenter = null; _verticalScrollbarsPresenter = null;
			}
		}
		bool EditorHost.AutomationPeerEnabled { get { return WpfHelper.GetAutomationPeerEnabled(this); } }
		bool EditorHost.AutomationPeersLoaded { get { return WpfHelper.GetAutomationPeersLoaded(this); } }

		SpreadsheetGear.Drawing.SizeF EditorHost.ActualSize
		{
			get
			{
				// Narrows WPF's double layout size to the float size type used by the editor.
				return new SpreadsheetGear.Drawing.SizeF((float)this.ActualWidth, (float)this.ActualHeight); 
			}

			set
			{
				// A NaN float becomes double.NaN, which WPF treats as automatic sizing for Width
				// and Height.
				this.Width = float.IsNaN(value.Width) ? double.NaN : value.Width;
				this.Height = float.IsNaN(value.Height) ? double.NaN : value.Height;
			}
		}

		// TaskDispatcher methods and properties.
		internal bool InvokeRequired { get { return this._uiThreadId != System.Threading.Thread.CurrentThread.ManagedThreadId; } }
		/// <summary>
		/// True whenever the calling thread's managed id differs from the id stored in _uiThreadId.
		/// </summary>
		bool TaskDispatcher.InvokeRequired { get { return InvokeRequired; } }
		bool TaskDispatcher.CanInvoke { get { return CanInvoke; } }
		private bool CanInvoke { get { return true; } }
		/// <summary>
		/// Queues the delegate on the dispatcher and returns without waiting for it to run.
		/// </summary>
		void TaskDispatcher.BeginInvoke(Delegate method, object[] args) { this.SafeDispatcher.BeginInvoke(method, args); }

		void EditorHost.SetKeyboardFocus() { SetKeyboardFocus(); }

		// WindowMode: UserControl
		WindowMode EditorWindow.WindowModeObject
		{
			get
			{
				return WindowMode.UserControl;
			}
		}

		bool EditorWindow.IsMouseCaptured { get { return _mouseCaptured; } }
		void EditorWindow.SetMouseCapture(bool value) { this.CaptureMouseEx(); }
		bool EditorWindow.AllowDragDrop { get { return true; } }

		/// <summary>
		/// Gets or sets the UseLayoutRounding property.
		/// </summary>
		bool EditorWindow.UseLayoutRounding { get { return ElementUtil.GetUseLayoutRounding(this); } set { ElementUtil.SetUseLayoutRounding(this, value); } }

		/// <summary>
		/// The result is cached only once it is non-null, so a failed lookup is retried on the next
		/// call. Exceptions from the Integration fallback are swallowed, which leaves the field
		/// null.
		/// </summary>
		FormulaBar EditorWindow.GetFormulaBar()
		{
			if (_formulaBar == null)
			{
				_formulaBar = WpfHelper.GetFormulaBar((DependencyObject)this);
				try
				{
					if (_formulaBar == null)
						_formulaBar = Integration.FindFormulaBar(OwnerElementHost);
				}
				catch
				{
				}
			}
			return _formulaBar;
		}
		void EditorWindow.InitMetrics() { SpreadsheetGear.Windows.Media.Image.InitImageMetrics(); }
		/// <summary>
		/// Each corner is converted on its own and the rectangle is rebuilt from the two results.
		/// PointFromScreen throws when the element is not connected to a presentation source.
		/// </summary>
		SpreadsheetGear.Drawing.RectangleF EditorWindow.ScreenPointsToClient(SpreadsheetGear.Drawing.RectangleF rect) 
		{
			SpreadsheetGear.Drawing.PointF p1 = ElementUtil.ToPointF(((Visual)this).PointFromScreen((new Point(rect.Left, rect.Top))));
			SpreadsheetGear.Drawing.PointF p2 = ElementUtil.ToPointF(((Visual)this).PointFromScreen((new Point(rect.Right, rect.Bottom))));
			return SpreadsheetGear.Drawing.RectangleF.FromLTRB(p1.X, p1.Y, p2.X, p2.Y);
		}

		SpreadsheetGear.Drawing.RectangleF EditorWindow.ClientPointsToScreen(SpreadsheetGear.Drawing.RectangleF rect)
		{
			SpreadsheetGear.Drawing.PointF p1 = ElementUtil.ToPointF(((Visual)this).PointToScreen(new Point(rect.Left, rect.Top)));
			SpreadsheetGear.Drawing.PointF p2 = ElementUtil.ToPointF(((Visual)this).PointToScreen(new Point(rect.Right, rect.Bottom)));
			return SpreadsheetGear.Drawing.RectangleF.FromLTRB(p1.X, p1.Y, p2.X, p2.Y);
		}
		/// <summary>
		/// Screen rectangle of the whole control, from its origin to its ActualWidth and
		/// ActualHeight.
		/// </summary>
		SpreadsheetGear.Drawing.RectangleF EditorWindow.GetScreenPoints() 
		{
			SpreadsheetGear.Drawing.PointF p1 = ElementUtil.ToPointF(((Visual)this).PointToScreen(new Point(0,0)));
			SpreadsheetGear.Drawing.PointF p2 = ElementUtil.ToPointF(((Visual)this).PointToScreen(new Point(this.ActualWidth,this.ActualHeight)));
			return SpreadsheetGear.Drawing.RectangleF.FromLTRB(p1.X, p1.Y, p2.X, p2.Y);
		}
		/// <summary>
		/// Blocks the caller despite returning a Task. ExitFrame is queued at Render priority, and
		/// a nested frame is pumped until ExitFrame stops it. Earlier queued work at that priority
		/// or higher therefore runs before the method returns an already completed task.
		/// </summary>
		System.Threading.Tasks.Task EditorWindow.WaitForRenderAsync() 
		{
			DispatcherFrame frame = new DispatcherFrame();
			this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new DispatcherOperationCallback(this.ExitFrame), frame);
			Dispatcher.PushFrame(frame);
			return TaskHelper.CompletedTask;
		}
		/// <summary>
		/// A change in DPI forces any in-cell edit to end after the base class has handled the
		/// change.
		/// </summary>
		protected override void OnDpiChanged(DpiScale oldDpi, DpiScale newDpi)
		{
			base.OnDpiChanged(oldDpi, newDpi);
			this.EndEditForced();
		}

		/// <summary>
		/// Only marks the painter, layout and sheet arrange as invalid. Redrawing happens on a
		/// later layout pass.
		/// </summary>
		System.Threading.Tasks.Task EditorWindow.ForceDrawingUpdateAsync() 
		{
			InvalidateSheetPainter();
			InvalidateLayout(false, true, false, false);
			this.SheetPresenterElement.InvalidateArrange();
			return TaskHelper.CompletedTask;
		}
		/// <summary>
		/// Ends the nested frame pushed by WaitForRenderAsync and then brings layout up to date. An
		/// argument that is not a DispatcherFrame is ignored, and null is returned because the
		/// callback signature requires an object.
		/// </summary>
		internal object ExitFrame(object f)
		{
			DispatcherFrame frame = f as DispatcherFrame;
			if (frame != null)
			{
				frame.Continue = false;
				try
				{
					this.CheckUpdateLayout();
				}
				catch (Exception)
				{
					throw;
				}
			}
			return null;
		}
		private void CheckUpdateLayout()
		{
			// UpdateLayout runs only when the refresh flag says layout is stale.
			if (this.IsRefreshLayoutInvalid)
				this.UpdateLayout();
		}
		/// <summary>
		/// Returns null when the requested presenter is not present in the template.
		/// </summary>
		ScrollBarInfo EditorWindow.GetScrollBarInfo(bool main, bool vertical) 
		{
			if (HasScrollBarsPresenter(vertical))
			{
				if (vertical)
					return this.VerticalScrollbarsPresenterElement.GetScrollBarInfo(main);
				else
					return this.HorizontalScrollbarsPresenterElement.GetScrollBarInfo(main);
			}
			return null;
		}
		bool EditorWindow.IsScrollBarVisible(bool main, bool vertical) 
		{
			if (HasScrollBarsPresenter(vertical))
			{
				if (vertical) 
					return this.VerticalScrollbarsPresenterElement.IsScrollbarVisible(main);
				else
					return this.HorizontalScrollbarsPresenterElement.IsScrollbarVisible(main);
			}
			return false;
		}
		/// <summary>
		/// Of the coordinates, only x1, y1, width and height reach the presenter.
		/// </summary>
		void EditorWindow.SetScrollBarBounds(bool main, bool vertical, bool visible, bool splitBoth, int x1, int x2, int y1, int y2, int width, int height) 
		{
			if (HasScrollBarsPresenter(vertical))
			{
				if (vertical)
					this.VerticalScrollbarsPresenterElement.SetScrollbarBounds(main, visible, x1, y1, width, height);
				else
					this.HorizontalScrollbarsPresenterElement.SetScrollbarBounds(main, visible, x1, y1, width, height);
			}
		}
		void EditorWindow.SetScrollBarValues(bool main, bool vertical, int minimum, int maximum, int smallChange, int largeChange, int value) 
		{
			// Brackets the programmatic update so that value-changed handlers can tell it apart
			// from user scrolling. The flag is reset even if the setter throws.
			// Like the other scroll bar members, this one checks that the presenter
			// exists.
			if (!HasScrollBarsPresenter(vertical))
				return;
			this._settingScrollbarValue = true;
			try
			{
				if (vertical)
					this.VerticalScrollbarsPresenterElement.SetScrollbarValues(main, minimum, maximum, smallChange, largeChange, value);
				else
					this.HorizontalScrollbarsPresenterElement.SetScrollbarValues(main, minimum, maximum, smallChange, largeChange, value);
			}
			finally
			{
				this._settingScrollbarValue = false;
			}
		}
		/// <summary>
		/// The tab bar is hosted by the horizontal presenter, so only that presenter is checked.
		/// </summary>
		void EditorWindow.SetTabBarBounds(bool visible, int x, int y, int width, int height) 
		{
			if (HasScrollBarsPresenter(false))
				this.HorizontalScrollbarsPresenterElement.SetTabBarBounds(visible, x, y, width, height);
		}
		private bool HasScrollBarsPresenter(bool vertical)
		{
			return vertical ? this.HasVerticalScrollbarsPresenter : this.HasHorizontalScrollbarsPresenter;
		}
		/// <summary>
		/// Both members are intentionally empty for this control.
		/// </summary>
		void EditorWindow.Petition(AppManipulationState manipulationState) { }
		void EditorWindow.ShowTrialSplashScreen(bool first) { }
		/// <summary>
		/// Raises ScrollPositionChanged while holding an exclusive UI job lock. The
		/// _scrollPositionChangedInvoked flag is cleared only after the locked job completes
		/// normally. Because the method is async void, exceptions surface on the dispatcher rather
		/// than reaching any caller.
		/// </summary>
		private async void _NotifyScrollPositionChangedInvoked()
		{
			await WithUIJobAndLockAsync(IJob.LockKind.Exclusive, uiJob =>
			{
				ScrollPositionChangedEventArgs e = new ScrollPositionChangedEventArgs();
				OnScrollPositionChanged(e);
				return;
			});
			this._scrollPositionChangedInvoked = false;
		}

		/// <summary>
		/// Raises the same event without taking a lock, relying on the job supplied by the caller.
		/// </summary>
		private void _NotifyScrollPositionChangedInvokedX(IJob uiJob)
		{
			ScrollPositionChangedEventArgs e = new ScrollPositionChangedEventArgs();
			OnScrollPositionChanged(e);
		}

		/// <summary>
		/// Each getter ending in VerifiedX returns its matching Verified property unchanged.
		/// </summary>
		private IRange _GetActiveCellVerifiedX()
		{
			return ActiveCellVerified;
		}

		private IChartSheet _GetActiveChartSheetVerifiedX()
		{
			return ActiveChartSheetVerified;
		}

		private SpreadsheetGear.Commands.CommandManager _GetActiveCommandManagerVerifiedX()
		{
			return ActiveCommandManagerVerified;
		}

		private ISheet _GetActiveSheetVerifiedX()
		{
			return ActiveSheetVerified;
		}

		private int _GetActiveTabIndexVerifiedX()
		{
			return ActiveTabIndexVerified;
		}

		private SpreadsheetGear.Workbook _GetActiveWorkbookVerifiedX()
		{
			return ActiveWorkbookVerified;
		}

		private IWorkbookWindowInfo _GetActiveWorkbookWindowInfoVerifiedX()
		{
			return ActiveWorkbookWindowInfoVerified;
		}

		private IWorksheet _GetActiveWorksheetVerifiedX()
		{
			return ActiveWorksheetVerified;
		}

		private IWorksheetWindowInfo _GetActiveWorksheetWindowInfoVerifiedX()
		{
			return ActiveWorksheetWindowInfoVerified;
		}

		private bool _GetIsEditingInternalX()
		{
			return IsEditingInternal;
		}

		private IRange _GetRangeSelectionVerifiedX()
		{
			return RangeSelectionVerified;
		}

		private SpreadsheetGear.Shapes.IShapeRange _GetShapeSelectionVerifiedX()
		{
			return ShapeSelectionVerified;
		}

		/// <summary>
		/// The job is cast to the concrete UIJob type, so passing any other IJob implementation
		/// throws InvalidCastException. TaskSync.Wait blocks until the edit operation finishes.
		/// </summary>
		private void _BeginEditAsyncX(IJob uiJob)
		{
			TaskSync.Wait(uiJob, BeginEditAsync((SpreadsheetGear.UIJob)uiJob));
		}

		private void _CancelEditAsyncX(IJob uiJob)
		{
			TaskSync.Wait(uiJob, CancelEditAsync((SpreadsheetGear.UIJob)uiJob));
		}

		/// <summary>
		/// Waits for the bool result without returning it, and does not pass the job to the wait.
		/// </summary>
		private void _GetIsInCellEditAsyncX(IJob uiJob)
		{
			TaskSync.Wait<bool>(EditManager.GetIsInCellEditAsync(uiJob));
		}

		/// <summary>
		/// Cut and Copy cast to the IUIJob interface, whereas Paste and the edit wrappers cast to
		/// the UIJob class.
		/// </summary>
		private void _CutAsyncX(IJob uiJob)
		{
			TaskSync.Wait(uiJob, CutAsync((SpreadsheetGear.IUIJob)uiJob));
		}

		private void _CopyAsyncX(IJob uiJob)
		{
			TaskSync.Wait(uiJob, CopyAsync((SpreadsheetGear.IUIJob)uiJob));
		}

		private void _PasteAsyncX(IJob uiJob)
		{
			TaskSync.Wait(uiJob, PasteAsync((SpreadsheetGear.UIJob)uiJob));
		}

		/// <summary>
		/// DebuggerHidden lets the debugger step over these thin forwards to the base class
		/// implementations.
		/// </summary>
		[DebuggerHidden]
		private Size _ArrangeOverrideTW(Size arrangeBounds)
		{
			return base.ArrangeOverride(arrangeBounds);
		}

		[DebuggerHidden]
		private void _OnContextMenuOpeningTW(ContextMenuEventArgs e)
		{
			base.OnContextMenuOpening(e);
		}

		/// <summary>
		/// Waits for activation with false as its flag, then starts FinishEditCacheAsync without
		/// waiting for it to finish.
		/// </summary>
		private void _ActivateWithoutActiveHandlingAsyncX(IJob uiJob)
		{
			TaskSync.Wait(ActivateAsync(uiJob, false));
			EditManager.FinishEditCacheAsync();
		}

		/// <summary>
		/// Builds the locked handler check and sends it synchronously with empty event arguments,
		/// blocking until it completes.
		/// </summary>
		private void _CheckActiveMouseHandlerAsyncX(IJob uiJob)
		{
			TaskSync.Wait(CheckActiveMouseHandlerWithLock(uiJob).SendSync(uiJob, EventArgs.Empty));
		}
	}
}
