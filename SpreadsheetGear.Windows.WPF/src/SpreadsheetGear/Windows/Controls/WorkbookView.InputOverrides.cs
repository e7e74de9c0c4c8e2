/*
 * Routes WPF input and template events into the spreadsheet view. Most handlers convert the WPF
 * args with ToArgs and run the matching handler inside WithUIJobAndLock, blocking on it with
 * AsyncHelper.Wait, then copy results back with FromArgs. UseEvent filters out events that the
 * in-cell editor should handle. An Alt key-down is held in _altKeyDownEvent and replayed or
 * discarded when the next key arrives. OnApplyTemplate attaches the template's presenters, and
 * InvalidateGUI and the property-changed callbacks use them to refresh layout, brushes and styles.
 */
using UIElement = System.Windows.UIElement;
using Control = System.Windows.Controls.Control;
using SpreadsheetGear.Advanced;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using SpreadsheetGear;
using SpreadsheetGear.Shapes;

namespace SpreadsheetGear.Windows.Controls
{
	using Brush = System.Windows.Media.Brush;
	/// <summary>
	/// The <see cref="SpreadsheetGear.Windows.Controls.WorkbookView"/> control is used to display
	/// spreadsheet data within an application. This control provides scrolling, header,
	/// selection, editing and other basic functionality.
	/// </summary>
	public partial class WorkbookView : Control, IDisposable, IWorkbookView, ICoreControlInfo
	{
		#region Public Properties
		/// <summary>
		/// The Style for the SheetTab controls within the display.
		/// </summary>
		public Style SheetTabStyle
		{
			get { return GetValue(SheetTabStyleProperty) as Style; }
			set { SetValue(SheetTabStyleProperty, value); }
		}
		public Style SheetTabScrollButtonStyle
		{
			get { return GetValue(SheetTabScrollButtonStyleProperty) as Style; }
			set { SetValue(SheetTabScrollButtonStyleProperty, value); }
		}
		/// <summary>
		/// The 'as' cast yields null when the stored value is not a SolidColorBrush;
		/// CheckDefaultSystemColors reads this brush and WindowTextBrush through ToSystemColor.
		/// </summary>
		public SolidColorBrush WindowBrush
		{
			get { return GetValue(WindowBrushProperty) as SolidColorBrush; }
			set { SetValue(WindowBrushProperty, value); }
		}
		public SolidColorBrush WindowTextBrush
		{
			get { return GetValue(WindowTextBrushProperty) as SolidColorBrush; }
			set { SetValue(WindowTextBrushProperty, value); }
		}
		#endregion
		#region Public Methods
		public override void OnApplyTemplate()
		{
			// A disposed view skips all setup, but base.OnApplyTemplate is still called.
			if (!IsDisposedView)
			{
				// Layout and painter state are invalidated before the template parts are looked
				// up, so the new presenters are laid out and painted from scratch.
				InvalidateUpdateFlags(
					(SpreadsheetGear.Advanced.WVUpdateFlags)(UpdateFlags.Layout | 
					UpdateFlags.Painter)
					);
				InvalidateLayoutAll();

				StyleInfo.EnsureStyleInfo();

				// GetTemplateChild with 'as' gives null when a part is missing or of another type;
				// the Has*Presenter properties guard every later use. Each setter detaches the old
				// presenter and attaches the new one.
				SheetPresenterElement = GetTemplateChild("SheetPresenter") as SheetPresenter;
				HorizontalScrollbarsPresenterElement = GetTemplateChild("HorizontalScrollbarsPresenter") as HorizontalScrollbarsPresenter;
				VerticalScrollbarsPresenterElement = GetTemplateChild("VerticalScrollbarsPresenter") as VerticalScrollbarsPresenter;
			
				// Sets the initial Normal or Disabled state without transitions; later changes in
				// IsEnabled animate through WorkbookView_IsEnabledChanged.
				ChangeStates(false);
			}

			base.OnApplyTemplate();
		}
		
		protected override Size ArrangeOverride(Size arrangeBounds)
		{
			WithUIJobAndLock(UIJob.BeginBlockLockType.ArrangeOverride, ui =>
			{
				// While this flag is set, InvalidateGUI ignores every request, so layout work done
				// during arrange cannot re-invalidate measure or arrange from inside this pass.
				IsArrangeOverride = true;
				try
				{
					// The active layout and the resize handling must finish before
					// ArrangeOverride_ computes the final size.
					AsyncHelper.Wait(CheckLayoutActiveAsync(ui));
					AsyncHelper.Wait(ActiveUIManagerInternal.OnResizeControlAsync(ui));
						
					arrangeBounds = ArrangeOverride_(arrangeBounds);
				}
				finally
				{
					// Reset in finally so an exception cannot leave InvalidateGUI permanently
					// disabled.
					IsArrangeOverride = false;
				}
			});
	
			return arrangeBounds;
		}

		protected override void OnContextMenuOpening(ContextMenuEventArgs e)
		{
			WithUIJobAndLock(UIJob.BeginBlockLockType.ContextMenuOpening, ui =>
			{
				// When the manager's task returns false, Handled is set to true, which stops WPF
				// from opening the menu.
				e.Handled = !AsyncHelper.Wait(ContextMenuManager.OnContextMenuOpeningAsync(ui));
				OnContextMenuOpening_(e);
			});
		}

		protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnGotKeyboardFocus(e);

			if (IsDisposedView || !UseEvent(e))
				return;

			// The counter is increased on both gaining and losing focus, so it counts focus
			// transitions rather than focused periods.
			_focusCount++;

			WithUIJobAndLock(UIJob.BeginBlockLockType.GotKeyboardFocus, ui =>
			{
				// The view is activated before EndEdit runs.
				AsyncHelper.Wait(ActivateAsync(ui, false));
				EditManager.EndEdit();
			});
		}

		protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnLostKeyboardFocus(e);

			if (IsDisposedView || !UseEvent(e))
				return;

			_focusCount++;

			ToolTipManager.EndEdit();
			CheckShowTrialMessageReset();
		}

		/// <summary>
		/// Callers must first check that _altKeyDownEvent is set, because the stored event is read
		/// here without a null check. The stored Alt key-down reaches base only while Alt is still
		/// held and the event was not marked handled. The current event is then forwarded to base
		/// as a KeyDown or a KeyUp.
		/// </summary>
		void FlushAltKeyDownEvent(KeyEventArgs e, bool fromKeyDown)
		{
			// If the the _altKeyDownEvent wasn't handled, then simulate
			// the SystemKeyDown event here before continuing on with the
			// original KeyUp or KeyDown events.
			KeyEventArgs eAltKeyDown = _altKeyDownEvent;
			// Cleared before replaying, so a later key event cannot replay the same Alt press
			// twice.
			_altKeyDownEvent = null;
			if ((Keyboard.Modifiers & ModifierKeys.Alt) != 0 &&
				!eAltKeyDown.Handled)
				base.OnKeyDown(eAltKeyDown);

			if (fromKeyDown)
				base.OnKeyDown(e);
			else
				base.OnKeyUp(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// WPF reports Alt combinations as Key.System and puts the real key in SystemKey.
			if (e.Key == Key.System)
			{
				switch (e.SystemKey)
				{
					case Key.Enter:
					case Key.PageUp:
					case Key.PageDown:
						// Mark the stored Alt KeyDown event as handled if Enter, PageUp or PageDown
						if (_altKeyDownEvent != null)
							_altKeyDownEvent.Handled = true;
						break;
					case Key.LeftAlt:
					case Key.RightAlt:
						//	Store LeftAlt/RightAlt KeyDown events so they can get flushed in OnKeyUp.	
						_altKeyDownEvent = e;
						// The Alt key-down goes to neither base nor the key handlers for now; a
						// later key decides whether it is replayed.
						return;
					default:
						// For example, Alt then F replays the held Alt key-down to base before the
						// F key-down is handled.
						if (_altKeyDownEvent != null)
						{
							// Flush and emulate the original _altKeyDownEvent events.
							FlushAltKeyDownEvent(e, true);
						}
						break;
				}
			}
			else
			{
				// A key that is not a system key drops the pending Alt event without replaying it.
				if ( _altKeyDownEvent != null )
				{
					_altKeyDownEvent = null;
				}
			}

			base.OnKeyDown(e);
			// The args are converted outside the job, and the handler's results are written back
			// into the WPF event afterwards.
			KeyArgs args = e.ToArgs();
			WithUIJobAndLock(UIJob.BeginBlockLockType.KeyDown, ui =>
			{
				if (!UseEvent(e))
					return;
				AsyncHelper.Wait(CheckLayoutActiveAsync(ui));
				// Key handlers run only when this view is active after the layout check; the trial
				// and locking checks run either way.
				if (IsActiveView)
				{
					AsyncHelper.Wait(ActiveKeyHandlerVerified.HandleKeyDownAsync(ui, args));
					e.FromArgs(args);
				}
				AsyncHelper.Wait(CheckShowTrialMessageAsync(ui));
				CheckShowLockingMessage(ui);
			});
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// A pending Alt event here means Alt was pressed and released with no other key in
			// between. The flush forwards only to base, and the return keeps this key-up away from
			// the internal key handler.
			if (_altKeyDownEvent != null)
			{
				// Flush and emulate the original _altKeyDownEvent events.
				FlushAltKeyDownEvent(e, false);
				return;
			}
			base.OnKeyUp(e);

			KeyArgs args = e.ToArgs();
			WithUIJobAndLock(UIJob.BeginBlockLockType.KeyUp, ui =>
			{
				if (!UseEvent(e))
					return;
				AsyncHelper.Wait(CheckLayoutActiveAsync(ui));
				if (IsActiveView)
				{
					AsyncHelper.Wait(ActiveKeyHandlerVerified.HandleKeyUpAsync(ui, args));
					e.FromArgs(args);
				}
				AsyncHelper.Wait(CheckShowTrialMessageAsync(ui));
				CheckShowLockingMessage(ui);
			});
		}

		/// <summary>
		/// Records whether the capture succeeded in _mouseCaptured, which OnLostMouseCapture
		/// clears.
		/// </summary>
		internal bool CaptureMouseEx()
		{
			return (_mouseCaptured = CaptureMouse());
		}

		protected override void OnLostMouseCapture(MouseEventArgs e)
		{
			_mouseCaptured = false;
			base.OnLostMouseCapture(e);
		}

		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			base.OnMouseDown(e);
			// The work is split into an overload so the handler's changes to args can be copied
			// back into e afterwards.
			MouseArgs args = e.ToArgs(this);
			OnMouseDown(e, args);
			e.FromArgs(args);
		}

		void OnMouseDown(MouseButtonEventArgs e, MouseArgs args)
		{
			if (IsDisposedView || !UseEvent(e))
				return;

			WithUIJobAndLock(UIJob.BeginBlockLockType.MouseDown, ui =>
			{
				// The mouse is captured first so a drag keeps receiving moves outside the control.
				// Focus is taken only when the edit manager reports another view as active.
				CaptureMouseEx();
				if (EditManager.GetActiveWorkbookView() != this)
					SetKeyboardFocus();
				AsyncHelper.Wait(CheckActiveMouseHandler(ui).HandleMouseDownAsync(ui, args));
				// After the ordinary mouse-down handler, a click kind of 1 also dispatches a
				// double-click and a kind of 2 a right-button-up; any other kind gets nothing
				// more.
				switch (args.GetClickKind())
				{
					case 1:
						AsyncHelper.Wait(CheckActiveMouseHandler(ui).HandleMouseDoubleClickAsync(ui, args));
						break;
					case 2:
						AsyncHelper.Wait(CheckActiveMouseHandler(ui).HandleRightMouseUpAsync(ui, args));
						break;
				}
				AsyncHelper.Wait(CheckShowTrialMessageAsync(ui));
				CheckShowLockingMessage(ui);
			});
		}

		protected override void OnMouseEnter(MouseEventArgs e)
		{
			base.OnMouseEnter(e);
			// Enter, leave and move run under WithUIJob instead of WithUIJobAndLock; leave and
			// move obtain their handler through CheckActiveMouseHandlerWithLock.
			WithUIJob(UIJob.BeginBlockLockType.MouseEnter, ui =>
			{
				if (!UseEvent(e))
					return;
				AsyncHelper.Wait(CheckShowTrialMessageAsync(ui));
			});
		}

		protected override void OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave(e);
			// Unlike the enter handler, UseEvent is checked here before the job starts.
			if (!UseEvent(e))
				return;
			WithUIJob(UIJob.BeginBlockLockType.MouseLeave, ui =>
			{
				AsyncHelper.Wait(CheckActiveMouseHandlerWithLock(ui).HandleMouseLeaveAsync(ui, EventArgs.Empty));
			});
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			MouseArgs args = e.ToArgs(this);
			WithUIJob(UIJob.BeginBlockLockType.MouseMove, ui =>
			{
				if (!UseEvent(e))
					return;
				AsyncHelper.Wait(CheckActiveMouseHandlerWithLock(ui).HandleMouseMoveAsync(ui, args));
				e.FromArgs(args);
				CheckShowLockingMessage(ui);
			});
		}

		protected override void OnMouseUp(MouseButtonEventArgs e)
		{
			base.OnMouseUp(e);
			MouseArgs args = e.ToArgs(this);
			OnMouseUp(e, args);
			e.FromArgs(args);
		}

		void OnMouseUp(MouseButtonEventArgs e, MouseArgs args)
		{
			WithUIJobAndLock(UIJob.BeginBlockLockType.MouseUp, ui =>
			{
				if (!UseEvent(e))
					return;
				AsyncHelper.Wait(CheckActiveMouseHandler(ui).HandleMouseUpAsync(ui, args));
				AsyncHelper.Wait(CheckShowTrialMessageAsync(ui));
				CheckShowLockingMessage(ui);
				// Capture is released only after the handlers have run, so the whole mouse-up is
				// seen as part of the drag.
				ReleaseMouseCapture();
			});
		}

		protected override void OnMouseWheel(MouseWheelEventArgs e)
		{
			base.OnMouseWheel(e);

			if (IsDisposedView || !UseEvent(e))
				return;

			// HandleMouseWheel is the shared path, and the disposed and UseEvent checks are made
			// only here.
			HandleMouseWheel(e);
		}
        
		protected override void OnTextInput(TextCompositionEventArgs e)
		{
			base.OnTextInput(e);

			if (IsDisposedView || !UseEvent(e))
				return;

			// Ignore the control characters that get sent for ctrl+c, ctrl+v or ctrl+x.
			string text = e.Text;
			// Only single-character input is checked. Adding 64 maps a control code to its letter,
			// for example Ctrl+C sends 3, and 3 + 64 = 67 = 'C'; such input is dropped before it
			// reaches the key handler.
			if (text != null)
			{
				switch (text.Length)
				{
					case 1:
						switch (text[0] + 64)
						{
							case 67: // C
							case 86: // V
							case 88: // X
								return;
						}
						break;
				}
			}

			// Unlike the key handlers, text input triggers no trial or locking message checks.
			TextCompositionArgs args = e.ToArgs();
			WithUIJobAndLock(UIJob.BeginBlockLockType.TextInput, ui =>
			{
				AsyncHelper.Wait(CheckLayoutActiveAsync(ui));
				if (IsActiveView)
				{
					AsyncHelper.Wait(ActiveKeyHandlerVerified.HandleTextInputAsync(ui, args));
					e.FromArgs(args);
				}
			});
		}

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			DependencyProperty property = e.Property;

			// Text rendering options and size affect how cells are drawn, so they force the sheet
			// painter to rebuild; base is called last.
			if (property == TextOptions.TextFormattingModeProperty ||
				property == TextOptions.TextHintingModeProperty ||
				property == TextOptions.TextRenderingModeProperty ||
				property == WidthProperty ||
				property == HeightProperty)
			{
				InvalidateSheetPainter();
			}
			else if (property == BackgroundProperty || property == BorderBrushProperty)
				BrushChanged(this, e);

			base.OnPropertyChanged(e);
		}
		#endregion
		#region Internal Properties
		internal bool IsDesignMode
		{
			get
			{
				// Any exception from the designer query, including one on a disposed view, gives
				// false.
				try
				{					
					return !IsDisposedView && DesignerProperties.GetIsInDesignMode(this);					
				}
				catch
				{					
					return false;
				}
			}
		}

		internal Brush ControlBrush
		{
			get { return Background; }
		}
		internal Brush ControlBorderBrush
		{
			get { return BorderBrush; }
		}

		internal EditorPainter EditorPainter
		{
			// Editing
			get { return _editorPainter;	}
		}

		internal bool HasHorizontalScrollbarsPresenter
		{
			get { return HorizontalScrollbarsPresenterElement != null; }
		}

		internal bool HasSheetPresenter
		{
			get { return SheetPresenterElement != null; }
		}

		internal bool HasVerticalScrollbarsPresenter
		{
			get { return VerticalScrollbarsPresenterElement != null; }
		}

		/// <summary>
		/// Assigning the same instance does nothing, so reapplying the template does not rebuild
		/// the elements. The old presenter's UI elements are cleared before it is replaced, and the
		/// new one is bound to this view before its elements are checked. The sheet and vertical
		/// presenters follow the same rule.
		/// </summary>
		internal HorizontalScrollbarsPresenter HorizontalScrollbarsPresenterElement
		{
			get { return _horizontalScrollbarsPresenter; }
			set
			{
				if (_horizontalScrollbarsPresenter == value)
					return;

				if (HasHorizontalScrollbarsPresenter)
					_horizontalScrollbarsPresenter.ClearUIElements();

				_horizontalScrollbarsPresenter = value;

				if (HasHorizontalScrollbarsPresenter)
				{
					_horizontalScrollbarsPresenter.WorkbookView = this;
					_horizontalScrollbarsPresenter.CheckUIElements();
				}
			}
		}

		internal UIIntegration Integration
		{
			get { return ActiveUIManagerInternal.GetIntegration(); }
		}

		/// <summary>
		/// OwnerElementHost takes priority. Otherwise the visual tree is walked to its root, and
		/// the topmost ancestor is returned; the result is null when the control has no visual
		/// parent.
		/// </summary>
		internal object OwnerWindow
		{
			[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification="ownerWindow.Owner is of interest, not createn here.")]
			get
			{
				if (OwnerElementHost != null)
					return OwnerElementHost;

				DependencyObject visual = this;
				DependencyObject ownerWindow = null;
				while ((visual = VisualTreeHelper.GetParent(visual)) != null)
					ownerWindow = visual;

				return ownerWindow;
			}
		}

		internal SheetPresenter SheetPresenterElement
		{
			get { return _sheetPresenter; }
			set
			{
				if (_sheetPresenter == value)
					return;
					
				if (HasSheetPresenter)
					_sheetPresenter.ClearUIElements();
					
				_sheetPresenter = value;
				if (HasSheetPresenter)
				{
					_sheetPresenter.WorkbookView = this;
					_sheetPresenter.CheckUIElements();
				}
			}
		}
		
		internal StyleInfo StyleInfo
		{
			get { return _styleInfo; }
		}

		internal VerticalScrollbarsPresenter VerticalScrollbarsPresenterElement
		{
			get { return _verticalScrollbarsPresenter; }
			set
			{
				if (_verticalScrollbarsPresenter == value)
					return;

				if (HasVerticalScrollbarsPresenter)
					_verticalScrollbarsPresenter.ClearUIElements();

				_verticalScrollbarsPresenter = value;
				if (HasVerticalScrollbarsPresenter)
				{
					_verticalScrollbarsPresenter.WorkbookView = this;
					_verticalScrollbarsPresenter.CheckUIElements();
				}
			}
		}
		#endregion
		#region Internal Methods
		internal bool CheckAccessEx()
		{
			// True when the calling thread needs no marshalling to reach this control.
			return !InvokeRequired;
		}

		internal void CheckLayoutControls()
		{
			// This runs only while the layout detail requests control layout. A missing presenter
			// counts as 0, and sizes are truncated to whole numbers, so a width of 17.6 becomes
			// 17. The layout is then marked Complete.
			if (LayoutDetail.GetLayoutControls())
			{
				// Figure out how much room is now available if we were to show/hide the various components.
				bool displayWorkbookTabs = DisplayWorkbookTabs;
				bool displayHorizontalScrollBar = DisplayHorizontalScrollBar;
				bool displayVerticalScrollBar = DisplayVerticalScrollBar;

				double horizontalScrollbarsPresenterHeight = 0;
				double verticalScrollbarsPresenterWidth = 0;

				if (HasHorizontalScrollbarsPresenter)
					horizontalScrollbarsPresenterHeight = HorizontalScrollbarsPresenterElement.FinalSize.Height;

				if (HasVerticalScrollbarsPresenter)
					verticalScrollbarsPresenterWidth = VerticalScrollbarsPresenterElement.FinalSize.Width;

				ScrollHandler.Layout(
					TabRatio,
					(int)verticalScrollbarsPresenterWidth,
					(int)horizontalScrollbarsPresenterHeight,
					displayWorkbookTabs,
					displayHorizontalScrollBar,
					displayVerticalScrollBar
					);

				LayoutDetail.Set(LayoutDetailState.Complete);
			}
		}

		internal void FireShapeAction(IShape shape, ShapeActionType shapeActionType, UIElement uiElement)
		{
			// The event is built only when it can be observed, through a subclass or an attached
			// handler, and only for a shape that is not disposed.
			if (IsSubClassed || ShapeAction != null)
				if (!shape.IsDisposed)
					using (ShapeActionEventArgs e = new ShapeActionEventArgs(UIJob, this, shape, shapeActionType, uiElement))
					{
						try
						{
							OnShapeAction(e);
						}
						catch (Exception)
						{ }
					}
		}

		internal void HandleMouseWheel(MouseWheelEventArgs e)
		{
			MouseArgs args = e.ToArgs(this);
			WithUIJobAndLock(UIJob.BeginBlockLockType.MouseWheel, ui =>
			{
				AsyncHelper.Wait(CheckActiveMouseHandler(ui).HandleMouseWheelAsync(ui, args));
				e.FromArgs(args);
			});
		}

		internal void InvalidateGUI(IntRect rect, InvalidateGUIType type, InvalidateGUIFlags flags)
		{
			// The whole method is ignored during ArrangeOverride, and unknown types are ignored as
			// well.
			if (!IsArrangeOverride)
			{
				switch (type)
				{
					case InvalidateGUIType.InvalidateAll:
						// A full invalidation needs the sheet presenter and a pending control
						// layout; it refreshes both scrollbar presenters fully and then requests a
						// new measure and arrange.
						if (HasSheetPresenter && LayoutDetail.GetLayoutControls())
						{
							if (HasVerticalScrollbarsPresenter)
								VerticalScrollbarsPresenterElement.InvalidateGUI(true);
							if (HasHorizontalScrollbarsPresenter)
								HorizontalScrollbarsPresenterElement.InvalidateGUI(true);
							InvalidateMeasure();
							InvalidateArrange();
						}
						break;

					case InvalidateGUIType.ActiveSheetChanged:
						if (HasSheetPresenter)
						{
							SheetPresenterElement.InvalidateGUI();
							// The scrollbar presenters, which hold the sheet tabs, are refreshed
							// only when the tab area is flagged.
							if (LayoutDetail.GetInvalidateTab())
							{
								if (HasVerticalScrollbarsPresenter)
									VerticalScrollbarsPresenterElement.InvalidateGUI(false);
								if (HasHorizontalScrollbarsPresenter)
									HorizontalScrollbarsPresenterElement.InvalidateGUI(false);
							}
						}
						break;

					// A change to the vertical scrollbar refreshes only the horizontal presenter.
					case InvalidateGUIType.VerticalScrollbarChanged:
						if (HasHorizontalScrollbarsPresenter)
							HorizontalScrollbarsPresenterElement.InvalidateGUI(false);
						break;
				}
			}
		}

		internal void Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e, bool main, bool vertical)
		{
			// Scroll events raised while _settingScrollbarValue is true are ignored, so setting a
			// scrollbar value from code is not handled as a user scroll. 'main' and 'vertical'
			// pick which scrollbar is meant.
			if (!_settingScrollbarValue)
				WithUIJobAndLock(UIJob.BeginBlockLockType.Scroll, ui =>
				{
					ScrollArgs args = e.ToArgs();
					AsyncHelper.Wait(CheckActiveScrollHandler.OnScrollAsync(ui, sender, args, main, vertical));
					ArgsExtensions.FromArgs(sender, e, args);
				});
		}

		#endregion

		#region Private Methods - CheckDefaultSystemColors
		void CheckDefaultSystemColors()
		{
			// Only the active view with a sheet presenter copies its brushes into the shared
			// DefaultSystemColors.
			if (HasSheetPresenter && IsActiveView)
			{
				DefaultSystemColors.Window = WindowBrush.ToSystemColor();
				DefaultSystemColors.WindowText = WindowTextBrush.ToSystemColor();
			}
		}
		#endregion
		#region Private Methods - ChangeStates
		private void ChangeStates(bool useTransitions)
		{
			if (IsEnabled)
			{
				this.GoToState(useTransitions, "Normal");
			}
			else
			{
				// "Normal" is a fallback state name for when "Disabled" cannot be applied.
				this.GoToState(useTransitions, "Disabled", "Normal");
			}
		}
		#endregion
		#region Private Methods - CheckLayout
		internal Task CheckLayoutAsync(UIJob uiJob)
		{
			// Completes the layout check synchronously and returns a completed task, so callers
			// that await it never resume later.
			AsyncHelper.Wait(CheckLayoutActiveAsync(uiJob));
			return TaskCache.Completed;
		}
		#endregion
		#region Private Methods - FocusManager
		private void SetKeyboardFocus()
		{
			this.SetFocus();
		}
		#endregion
		#region NotUsed Methods
		private void SetLockingMessageTimer(bool start)
		{
		}
		#endregion NotUsed Methods
		#region Private Methods - UseEvent
		private bool UseEvent(RoutedEventArgs e)
		{
			// An event is handled here when it comes from the control itself, when no edit is
			// running, or when the editor painter does not claim it. During an edit, events from
			// editor elements that the editor handles are left to the editor.
			return e.OriginalSource == this ||
				!IsEditingInternal ||
				!EditorPainter.IsHandledByEditor(e);
		}
		#endregion
		#region Private Methods - Property Changed
		private static void OnColumnHeaderStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SheetStyleChanged(d, e);
		}

		private static void OnGridlineBrushPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BrushChanged(d, e);
		}

		private static void OnRangeSelectionBorderBrushPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BrushChanged(d, e);
		}

		private static void OnRangeSelectionBrushPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BrushChanged(d, e);
		}

		private static void OnRowColumnResizerBrushPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BrushChanged(d, e);
		}

		private static void OnRowHeaderStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SheetStyleChanged(d, e);
		}

		private static void OnSheetExtraBrushPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BrushChanged(d, e);
		}

		private static void OnSheetTabStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SheetTabStyleChanged(d, e);
		}

		private static void OnSheetTabScrollButtonStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SheetTabStyleChanged(d, e);
		}

		private static void OnWindowBrushPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BrushChanged(d, e);
		}

		private static void OnWindowTextBrushPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BrushChanged(d, e);
		}

		private static void OnActiveWorkbookSetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			WorkbookView workbookView = d as WorkbookView;
			if (workbookView != null)
			{
				// The new value is converted to the internal workbook set, with the property name
				// passed for reporting, and applied synchronously.
				InternalWorkbookSet workbookSet = WorkbookSetUtility.GetInternal(e.NewValue as IWorkbookSet, "ActiveWorkbookSet");
				AsyncHelper.Wait(workbookView.SetActiveWorkbookSetInternalAsync(workbookSet, true, true));
			}
		}

		private static void OnWorkbookSetStatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			WorkbookView workbookView = d as WorkbookView;
			// IgnoreWorkbookSetState stops the property callback from writing back into
			// WorkbookSetState while it is set.
			if (workbookView != null && !workbookView.IgnoreWorkbookSetState)
				workbookView.WorkbookSetState = e.NewValue as string;
		}
		#endregion
		#region Private Methods - Event Handlers
		private void Scroll_Horizontal(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
		{
			Scroll(sender, e, true, false);
		}

		private void Scroll_HorizontalSecondary(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
		{
			Scroll(sender, e, false, false);
		}

		private void WorkbookView_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			ChangeStates(true);
		}
		#endregion
		#region Private Methods - Style and Brush Changes
		private static void BrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			WorkbookView workbookView = d as WorkbookView;
			if (workbookView != null)
			{
				Brush oldBrush = e.OldValue as Brush;
				Brush newBrush = e.NewValue as Brush;
				// A refresh is skipped both when the same instance is assigned and when IsEqualTo
				// finds the brushes equal, so an equivalent new brush causes no redraw.
				if (oldBrush != newBrush && !oldBrush.IsEqualTo(newBrush))
					workbookView.InvokeUIStateChangeSafe(UIStateChange.Brush);
			}
		}

		private static void SheetStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			WorkbookView workbookView = d as WorkbookView;
			if (workbookView != null)
			{
				Style oldStyle = e.OldValue as Style;
				Style newStyle = e.NewValue as Style;
				// Styles are compared by reference only, and the refresh happens only when a sheet
				// presenter exists to use the rebuilt StyleInfo.
				if (oldStyle != newStyle && workbookView.HasSheetPresenter)
				{
					workbookView.StyleInfo.EnsureStyleInfo();
					workbookView.InvokeUIStateChangeSafe(UIStateChange.SheetStyle);
				}
			}
		}

		private static void SheetTabStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			WorkbookView workbookView = d as WorkbookView;
			if (workbookView != null)
			{
				Style oldStyle = e.OldValue as Style;
				Style newStyle = e.NewValue as Style;
				// Sheet tab styles are refreshed only when a horizontal scrollbars presenter
				// exists.
				if (oldStyle != newStyle && workbookView.HasHorizontalScrollbarsPresenter)
				{
					workbookView.StyleInfo.EnsureStyleInfo();
					workbookView.InvokeUIStateChangeSafe(UIStateChange.SheetTabStyle);
				}
			}
		}
		#endregion
	}
}
