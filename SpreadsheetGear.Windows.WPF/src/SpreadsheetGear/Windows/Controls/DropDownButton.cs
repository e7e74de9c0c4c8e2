/*
 * Provides a clickable content control, used for range filtering, that shows a canvas and maps two
 * flags onto template visual states: IsFiltered onto the DataStates group and IsPressed onto the
 * CommonStates group. Init must run before the members that read the UI manager, worksheet or form
 * control, because it fills those fields from the sheet and form control passed in. A left click
 * toggles IsDropDownOpen. In this class that property is never open and ignores writes, so a
 * subclass has to supply the real drop-down and call UpdateDropDownOpenState to copy its open
 * state back into the pressed look.
 */
using CommandManager = SpreadsheetGear.Commands.CommandManager;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SpreadsheetGear.Advanced.Cells;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Windows.Controls.Formulas;

namespace SpreadsheetGear.Windows.Controls
{
	/// <summary>
	/// Button used by RangeFiltering.
	/// </summary>
	[TemplateVisualState(GroupName = "CommonStates", Name = "Pressed")]
	[TemplateVisualState(GroupName = "CommonStates", Name = "Normal")]
	[TemplateVisualState(GroupName = "DataStates", Name = "Filtered")]
	[TemplateVisualState(GroupName = "DataStates", Name = "Unfiltered")]
	public partial class DropDownButton : ContentControl
	{
		private IWorksheet _worksheet;
		private UIManager _uiManager;
		private Point _mouseDownPosition;
		private bool _pressed;
		private bool _filtered;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public DropDownButton()
			: base()
		{
			// Makes the default template be looked up by this type rather than by ContentControl.
			this.DefaultStyleKey = typeof(DropDownButton);
		}

		/// <summary>
		/// Overloaded. See base class documentation.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// States are applied without transitions here so the freshly applied template shows
			// the current flags at once instead of animating into them.
			ChangeStates(false);
		}

		internal Canvas CanvasContent
		{
			get;
			set;
		}

		internal CommandManager CommandManager
		{
			get { return this.UIManager.CommandManager; }
		}

		internal virtual bool IsDropDownEnabled
		{
			get { return true; }
		}

		/// <summary>
		/// Base behaviour is always closed, and the setter discards the value, so a click on a
		/// plain DropDownButton changes nothing visible.
		/// </summary>
		internal virtual bool IsDropDownOpen
		{
			get { return false; }
			set { }
		}

		internal bool IsFiltered
		{
			get
			{
				return _filtered;
			}
			set
			{
				// Assigning the current value does nothing; only a real change re-runs
				// ChangeStates, with transitions.
				if (_filtered != value)
				{
					_filtered = value;
					ChangeStates(true);
				}
			}
		}

		internal bool IsPressed
		{
			get
			{
				return _pressed;
			}
			set
			{
				if (_pressed != value)
				{
					_pressed = value;
					ChangeStates(true);
				}
			}
		}

		internal Point MouseDownPosition
		{
			get { return _mouseDownPosition; }
		}

		internal UIManager UIManager
		{
			get { return _uiManager; }
		}

		internal FormControl FormControl
		{
			get { return _formControl; }
		}

		internal object OwnerWindow
		{
			get
			{
				object window = this.WorkbookView.OwnerWindow;
				// Falls back to the button itself when the workbook view reports no owner window.
				return window ?? (this);
			}
		}

		internal WorkbookView WorkbookView
		{
			// A direct cast, so it throws if Init was given a form control that is not a
			// WorkbookView.
			get { return (WorkbookView)this.FormControl; }
		}

		internal IWorksheet Worksheet
		{
			get { return _worksheet; }
		}


		/// <summary>
		/// GetLock and ReleaseLock pass straight to the UI manager, so each GetLock needs a
		/// matching ReleaseLock.
		/// </summary>
		internal void GetLock()
		{
			this.UIManager.GetLock();
		}

		internal void ReleaseLock()
		{
			this.UIManager.ReleaseLock();
		}

		internal virtual void Init(FormControl formControl, ISheet sheet)
		{
			_formControl = formControl;
			// The worksheet stays null when the sheet is not an IWorksheet, while the UI manager
			// is still found from the sheet's workbook set.
			_worksheet = sheet as IWorksheet;
			_uiManager = UIManager.Find(sheet.WorkbookSet);
			this.Cursor = Cursors.Arrow;
			this.CanvasContent = new Canvas();
			// With a null background the canvas is not hit-testable over its empty areas.
			this.CanvasContent.Background = null;
			this.CanvasContent.HorizontalAlignment = HorizontalAlignment.Left;
			this.CanvasContent.VerticalAlignment = VerticalAlignment.Top;
			this.Content = this.CanvasContent;
		}

		internal void UpdateDropDownOpenState()
		{
			// Pressed simply mirrors open. Focus returns to the button only once the drop-down has
			// closed.
			this.IsPressed = this.IsDropDownOpen;
			if (!this.IsDropDownOpen)
				this.Focus();
		}

		#region Events

		/// <summary>
		/// Overloaded. See <see cref="Control.OnMouseLeftButtonDown"/> for more information.
		/// </summary>
		/// <param name="e">A <see cref="MouseButtonEventArgs"/> that contains the event data.</param>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			// Records the click point relative to the button and marks the event handled only when
			// the button and its drop-down are both enabled, but the base handler runs in either
			// case.
			if (this.IsEnabled && this.IsDropDownEnabled)
			{
				_mouseDownPosition = e.GetPosition(this);
				this.IsDropDownOpen = !this.IsDropDownOpen;
				e.Handled = true;
			}
			base.OnMouseLeftButtonDown(e);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Each call sets one state from the DataStates group and one from the CommonStates group,
		/// so the two groups change independently.
		/// </summary>
		private void ChangeStates(bool useTransitions)
		{
			if (this.IsFiltered)
			{
				VSM.GoToState(this, useTransitions, "Filtered", "Unfiltered");
			}
			else
			{
				VSM.GoToState(this, useTransitions, "Unfiltered");
			}

			if (this.IsPressed)
			{
				VSM.GoToState(this, useTransitions, "Pressed", "Normal");
			}
			else
			{
				VSM.GoToState(this, useTransitions, "Normal");
			}
		}

		#endregion
	}
}
