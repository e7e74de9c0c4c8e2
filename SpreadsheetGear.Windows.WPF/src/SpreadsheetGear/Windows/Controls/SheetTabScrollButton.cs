/*
 * Provides a sheet-tab scroll button. Its template shows four glyph grids, and only the one
 * matching its 萣 Type is passed true. Its visual state follows the pressed and mouse-over status.
 * Init sets the WorkbookView that EnsureStyle and OnApplyTemplate consult. Without a view, the
 * style falls back to null and any cursor stays on the button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace SpreadsheetGear.Windows.Controls
{
	/// <summary>
	/// SheetTabScrollButton.
	/// </summary>
	#pragma warning disable 1591 // Missing XML comment
	[TemplateVisualState(Name="MouseOver", GroupName="CommonStates")]
	[TemplateVisualState(Name="Pressed", GroupName="CommonStates")]
	[TemplateVisualState(Name="Normal", GroupName="CommonStates")]
	public partial class SheetTabScrollButton : ContentControl
	{
		private 萣 _type = default(萣);
		private bool _pressed = false;

		/// <summary>
		/// Constructs a new SheetTabScrollButton.
		/// </summary>
		public SheetTabScrollButton()
		{
			this.DefaultStyleKey = typeof(SheetTabScrollButton);
		}

		/// <summary>
		/// OnApplyTemplate.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			CheckDisplayType();
			// Passing false applies the state without transitions, because the template has only
			// just been built.
			ChangeStates(false);

			// A Cursor set on the button is moved to the view's SheetTabScrollButtonCursor and
			// then cleared on the button.
			if (HasWorkbookView && Cursor != null)
			{
				this.WorkbookView.SheetTabScrollButtonCursor = Cursor;
				Cursor = null;
			}
		}

		/// <summary>
		/// Overrides OnMouseEnter.
		/// </summary>
		/// <param name="e">The MouseEventArgs.</param>
		protected override void OnMouseEnter(MouseEventArgs e)
		{
			base.OnMouseEnter(e);
			ChangeStates(true);
		}

		/// <summary>
		/// Overrides OnMouseLeave.
		/// </summary>
		/// <param name="e">The MouseEventArgs.</param>
		protected override void OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave(e);
			// Leaving also calls ChangeStates, which reads IsMouseOver and so drops back to
			// Pressed or Normal.
			ChangeStates(true);
		}
		
		internal bool HasWorkbookView
		{
			get { return this.WorkbookView != null; }
		}
		
		internal bool IsPressed
		{
			get { return this._pressed; }
			set
			{
				if (this._pressed != value)
				{
					this._pressed = value;
					ChangeStates(true);
				}
			}
		}

		internal void EnsureStyle(Style previousStyle)
		{
			// The style is replaced only when none is set, when it is the view's current style, or
			// when it equals previousStyle. Any other style set on the button is kept.
			if (Style == null || HasWorkbookView && Style == WorkbookView.SheetTabScrollButtonStyle || Style == previousStyle)
			{
				Style style = null; 
				
				if (HasWorkbookView)
					style = WorkbookView.SheetTabScrollButtonStyle;
				
				꼲.gb(this, style);
			}
		}
			
		internal void Init(WorkbookView workbookView, 萣 type)
		{
			// WorkbookView is set before EnsureStyle so that the view's style is picked up.
			this.WorkbookView = workbookView;
			Type = type;
			EnsureStyle(null);
			this.Content = new TextBlock();
		}

		private 萣 Type
		{
			get { return this._type;  }
			set { this._type = value; }
		}

		private void ChangeStates(bool useTransitions)
		{
			// Pressed is checked before mouse-over, so a held button that the pointer has left
			// stays Pressed until IsPressed is cleared.
			if (IsPressed)
				꼲.gb(this, useTransitions, "Pressed", "Normal");
			else if (IsMouseOver)
				꼲.gb(this, useTransitions, "MouseOver", "Normal");
			else
				꼲.gb(this, useTransitions, "Normal");
		}

		private void CheckDisplayType()
		{
			CheckDisplayType("FirstSheetGlyph", 萣.곬靐);
			CheckDisplayType("PreviousSheetGlyph", 萣.뽾溶);
			CheckDisplayType("NextSheetGlyph", 萣.뿕铷);
			CheckDisplayType("LastSheetGlyph", 萣.쌎湪);
		}

		private void CheckDisplayType(string name, 萣 desiredType)
		{
			// A template that lacks the named Grid is skipped. Otherwise the grid is passed true
			// only when its type equals Type.
			if (GetTemplateChild(name) is Grid grid)
				쉑.sw(grid, desiredType == Type);
		}
	}
	#pragma warning restore 1591
}
