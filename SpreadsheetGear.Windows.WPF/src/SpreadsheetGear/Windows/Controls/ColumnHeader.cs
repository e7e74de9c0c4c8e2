/*
 * A templated header for one column of a WorkbookView that tracks its column index and whether it
 * is selected, and switches visual states on mouse movement and selection changes. Init binds it
 * to a view, applies the view's header style and gives it a TextBlock as content. Changes to
 * ColumnIndex are announced through PropertyChanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace SpreadsheetGear.Windows.Controls
{
	[TemplateVisualState(GroupName = "CommonStates", Name = "MouseOver")]
	[TemplateVisualState(GroupName = "CommonStates", Name = "Normal")]
	[TemplateVisualState(GroupName = "SelectionStates", Name = "Selected")]
	[TemplateVisualState(GroupName = "SelectionStates", Name = "Unselected")]
	public partial class ColumnHeader: ContentControl, INotifyPropertyChanged
	{
        #region Constructors
		public ColumnHeader()
		{
			// Makes WPF look up the default theme style keyed to this type.
			DefaultStyleKey = typeof(ColumnHeader);
		}
        #endregion

        #region public Properties

		public int ColumnIndex { get { return this._index; } }

		public bool IsSelected
		{
			get { return (bool)GetValue(IsSelectedProperty); }
			internal set { SetValue(IsSelectedProperty, value); }
		}

		public static readonly DependencyProperty IsSelectedProperty =
			DependencyProperty.Register("IsSelected", typeof(bool), typeof(ColumnHeader),
			new PropertyMetadata(new PropertyChangedCallback(OnIsSelectedPropertyChanged)));

		public WorkbookView WorkbookView { get { return this._workbookView; } }

		#endregion

		#region Overrides
		/// <summary>
		/// A cursor set by the template moves to the view's ColumnHeaderCursor and is cleared here,
		/// so the view owns the header cursor. Without a view the cursor stays.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			ChangeStates(false);

			if (this.HasWorkbookView && this.Cursor != null)
			{
				this.WorkbookView.ColumnHeaderCursor = this.Cursor;
				this.Cursor = null;
			}
		}

		protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
		{
			base.OnMouseEnter(e);
			ChangeStates(true);
		}

		protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
		{
			base.OnMouseLeave(e);
			ChangeStates(true);
		}
		#endregion

		#region Internal Properties

		internal bool HasWorkbookView { get { return this.WorkbookView != null; } }

		internal TextBlock TextBlockContent { get { return this.Content as TextBlock; } }

		#endregion

		#region Internal Methods

		/// <summary>
		/// A style set by hand is kept: the method returns early when a style is present that is
		/// neither the view's ColumnHeaderStyle nor previousStyle. Otherwise it applies the view's
		/// style, or null when there is no view. For example, Init passes null, so an unset style
		/// becomes the view's style while a custom one survives.
		/// </summary>
		internal void EnsureStyle(Style previousStyle)
		{
			if (this.Style != null && (!this.HasWorkbookView || this.Style != this.WorkbookView.ColumnHeaderStyle) && this.Style != previousStyle)
				return;
			Style style = null;
			if(this.HasWorkbookView)
				style = this.WorkbookView.ColumnHeaderStyle;
			ControlUtils.SetStyle(this, style);
		}

		internal void Init(WorkbookView workbookView)
		{
			// The view is stored before EnsureStyle runs, because EnsureStyle reads it.
			this._workbookView = workbookView;
			this.EnsureStyle(null);
			this.Content = new TextBlock();
		}

		internal void SetColumnIndex(int index)
		{
			// PropertyChanged fires only when the index really changes.
			if (this._index != index)
			{
				this._index = index;
				if (this.PropertyChanged != null)
					this.PropertyChanged(this, new PropertyChangedEventArgs("ColumnIndex"));
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// The common group is updated only while the header is unselected, so a selected header
		/// keeps its last common state. The selection group is updated on every call.
		/// </summary>
		private void ChangeStates(bool useTransitions)
		{
			if (!IsSelected)
			{
				if (this.IsMouseOver)
					ControlUtils.GoToState(this, useTransitions, "MouseOver", "Normal");
				else
					ControlUtils.GoToState(this, useTransitions, "Normal");
			}

			if (IsSelected)
				ControlUtils.GoToState(this, useTransitions, "Selected", "Unselected");
			else
				ControlUtils.GoToState(this, useTransitions, "Unselected");
		}

		/// <summary>
		/// States refresh with transitions only when the boolean actually flips.
		/// </summary>
		private static void OnIsSelectedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ColumnHeader columnHeader = d as ColumnHeader;
			if (columnHeader != null)
			{
				bool oldIsSelected = (bool)e.OldValue;
				bool newIsSelected = (bool)e.NewValue;
				if (oldIsSelected != newIsSelected)
					columnHeader.ChangeStates(true);
			}
		}
		#endregion

		#region Instance Fields
		private int _index;
		#endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
