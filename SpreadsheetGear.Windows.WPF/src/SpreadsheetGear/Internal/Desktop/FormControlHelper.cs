/*
 * Builds and drives the WPF controls that stand in for worksheet form-control shapes inside a
 * WorkbookView. A factory picks one helper per shape, by its FormControlType (or by a UI manager's
 * own element), and each helper exposes its WPF control through FormControl. The base class hooks
 * mouse events, routes them through CheckAccess, moves focus back to the view and maps text, font
 * and alignment from the shape. On OnUpdate the Update.Text flag refreshes captions and fonts and
 * the Update.Data flag reloads values, lists and selections. User changes flow back through
 * FormControlValueChanged and FireShapeAction, with per-helper fields holding the last seen value
 * so an action fires only on a real change. Helpers that create their control in OnCreateUIElement
 * have no FormControl until that call has run.
 */
using Control = System.Windows.Controls.Control;
using UIElement = System.Windows.UIElement;
using System;
using System.Collections.Generic;
using System.Linq;
using SpreadsheetGear.Shapes;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using SpreadsheetGear.Windows.Controls;
using SpreadsheetGear.Drawing;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows;

namespace SpreadsheetGear.Internal.Desktop
{
	#region AbstractFormControlHelper

	abstract partial class AbstractFormControlHelper : AbstractShapeHelper
	{
		internal AbstractFormControlHelper(WorkbookView workbookView, FormControlShapesManager manager, int zIndex)
			: base(workbookView, manager, zIndex)
		{
		}

		/// <summary>
		/// Returns a helper wrapping a caller-supplied element, or null when there is no view, the
		/// shape is a dynamic DrawingML control, the view's UIManager is not a UIManager (derived
		/// types pass the is test), or the UI context yields no FrameworkElement for the shape.
		/// </summary>
		internal static AbstractFormControlHelper CreateUIManagerFormControlHelper(WorkbookView workbookView, FormControlShapesManager manager, IShape shape, int zIndex)
		{
			if ((null != workbookView) && !UIHelper.IsDynamicExcelDrawingML(shape))
			{
				if (!(workbookView.UIContext.UIManager is UIManager))
					return null;

				FrameworkElement el = workbookView.UIContext.GetUIElementFromShape(shape) as FrameworkElement;
				if (null != el)
					return new UIManagerFormControlShapeHelper(workbookView, manager, el, zIndex);
			}
			return null;
		}

		internal static AbstractFormControlHelper CreateFormControlHelper(WorkbookView workbookView, FormControlShapesManager manager, IShape shape, int zIndex)
		{
			// Maps the shape's form-control kind to a helper; unknown kinds return null. DropDown
			// is split: dynamic DrawingML shapes get a drop-down button or a combo box by their
			// DrawingML type (other types give null), and all other drop-downs get a plain
			// ComboBox-based list helper.
			switch (shape.FormControlType)
			{
				case FormControlType.Button: return new FormControlButtonHelper(workbookView, manager, zIndex);
				case FormControlType.CheckBox: return new FormControlCheckBoxHelper(workbookView, manager, zIndex);
				case FormControlType.DropDown: 
					if (UIHelper.IsDynamicExcelDrawingML(shape))
						switch (UIHelper.GetExcelDrawingMLType(shape))
						{
							case ExcelDrawingMLType.Dropdown: return new FormControlDropDownButtonHelper(workbookView, manager, zIndex);
							case ExcelDrawingMLType.Combo: return new FormControlComboBoxHelper(workbookView, manager, zIndex);
							default: return null;
						}
					return new FormControlListBoxHelper.Dropdown(workbookView, manager, zIndex);
				case FormControlType.GroupBox: return new FormControlGroupBoxHelper(workbookView, manager, zIndex);
				case FormControlType.Label: return new FormControlLabelHelper(workbookView, manager, zIndex);
				case FormControlType.ListBox: return new FormControlListBoxHelper.ListView(workbookView, manager, zIndex);
				case FormControlType.OptionButton: return new FormControlToggleButtonHelper.OptionButton(workbookView, manager, zIndex);
				case FormControlType.ScrollBar: return new FormControlRangeHelper.ScrollBar(workbookView, manager, zIndex);
				case FormControlType.Spinner: return new FormControlRangeHelper.Spinner(workbookView, manager, zIndex);
				default: return null;
			}
		}

		/// <summary>
		/// Non-null only when FormControlDrawingPanel is a Panel; IsDetachedDrawing is derived from
		/// it.
		/// </summary>
		internal Panel DetachedDrawingPanel { get { return FormControlDrawingPanel as Panel; } }

		internal override MouseWorkbookCursor Cursor
		{
			set
			{
				// Converts the workbook cursor to a WPF cursor against the parent view; each
				// target is written only when its cursor differs, and the detached panel gets the
				// same cursor so the pointer looks the same over the whole drawing.
				System.Windows.Input.Cursor cursor = UIElementHelper.GetWpfCursor(ParentCursorView, value);
				if (FormControl.Cursor != cursor)
					FormControl.Cursor = cursor;
				if (IsDetachedDrawing && (DetachedDrawingPanel.Cursor != cursor))
					DetachedDrawingPanel.Cursor = cursor;
			}
		}

		internal bool IsDetachedDrawing { get { return null != DetachedDrawingPanel; } }

		internal SpreadsheetGear.Windows.Controls.WorkbookView ParentCursorView { get { return (SpreadsheetGear.Windows.Controls.WorkbookView)CursorView; } }

		internal bool CheckAccessEx()
		{
			// True only when a form-control drawing exists and the parent view's own access check
			// passes; callers use it before touching WPF state.
			return HasFormControlDrawing && ParentCursorView.CheckAccessEx();
		}

		internal void FocusControl()
		{
			FocusControl(true);
		}

		/// <summary>
		/// Returns keyboard focus to the parent WorkbookView. With onlyIfParentHasFocus true the
		/// move happens only when keyboard focus is currently inside FormControl, so a click on
		/// another element is not pulled back to the view; false forces the move, as the drop-down
		/// close handlers do.
		/// </summary>
		internal void FocusControl(bool onlyIfParentHasFocus)
		{
			if (IsDeleted)
				return;
			if (HasFormControlDrawing)
			{
				if (!onlyIfParentHasFocus || UIElementHelper.IsUIElementAncestorOfKeyboardFocus(FormControl))
					ParentCursorView.Focus();
			}
		}

		internal void FireShapeAction(ShapeActionType action)
		{
			// Raises the shape action on the parent view, passing the shape and the WPF element
			// that produced it.
			ParentCursorView.FireShapeAction(Shape, action, FormControl);
		}

		/// <summary>
		/// Reads caption text, font, font color, foreground brush and alignment from the shape's
		/// text frame. The font is converted against the feedback's base font and the brush comes
		/// from the feedback, so every subclass renders text the same way. The cast to Characters
		/// requires the text frame's characters to be that concrete type.
		/// </summary>
		internal void GetTextInfo(FormulaUpdateFeedback feedback, out string text, out InternalShapeFont font, out InternalColor fontColor, out InternalBrush foreground, out HorizontalAlignment horizAlign, out VerticalAlignment vertAlign)
		{
			ITextFrame tf = Shape.TextFrame;
			ICharacters ch = tf.Characters;
			Characters characters = (Characters)ch;
			IFont shapeFont = ch.Font;
			InternalFont internalFont = characters.DangerousGetFont();

			SpreadsheetGear.Color color = ColorHelper.GetFontColor(shapeFont);
			text = ch.Text;
			DesktopHelper.ShapeFontToInternalShapeFont(feedback.GetBaseFont(), internalFont, out font, out fontColor);
			foreground = feedback.GetFormControlBrush(color, true);
			horizAlign = DesktopHelper.GetHorizontalAlignment(tf.HorizontalAlignment);
			vertAlign = DesktopHelper.GetVerticalAlignment(tf.VerticalAlignment);
		}

		/// <summary>
		/// Mouse handlers are attached only when a form-control drawing exists; subclasses that
		/// build their control here must do so before calling this base method.
		/// </summary>
		internal override void OnCreateUIElement(IShape newShape)
		{
			base.OnCreateUIElement(newShape);

			if (HasFormControlDrawing)
			{
				FormControl.MouseMove += new MouseEventHandler(OnMouseMove);
				FormControl.MouseDown += new MouseButtonEventHandler(OnMouseDown);
				FormControl.PreviewMouseDown += new MouseButtonEventHandler(OnPreviewMouseDown);
			}
		}

		internal override void OnUpdate(FormulaUpdateFeedback feedback, Update updateFeedback)
		{
			base.OnUpdate(feedback, updateFeedback);
		}

		/// <summary>
		/// A control with no visual parent is handed to the update feedback to be placed, and gets
		/// a MouseDown handler at that point; a control already parented is left alone.
		/// </summary>
		internal override void OnInitAndUpdate(FormulaUpdateFeedback feedback)
		{
			if (null == FormControl.Parent)
			{
				(feedback as FormControlFormulaUpdateFeedback).AddFormControl(FormControl);
				FormControl.MouseDown += new MouseButtonEventHandler(OnMouseDown);
			}
		}

		internal override void OnUpdateUIElement(InternalRectangle bounds)
		{
			base.OnUpdateUIElement(bounds);

			PositionUIElement();
		}

		/// <summary>
		/// Fills the canvas cell with the control; the +1 makes the control cover both edge pixels
		/// of the shape, e.g. Width 80 gives an 81-unit-wide control.
		/// </summary>
		internal virtual void PositionUIElement()
		{
			DesktopHelper.SetCanvasBounds(FormControl, 0, 0, Width + 1, Height + 1);
		}

		void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (IsDeleted)
				return;
			OnMouseMove();
		}

		/// <summary>
		/// Runs the virtual handler under CheckAccess with the thread assert it supplies.
		/// </summary>
		internal void OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			CheckAccess(ThreadAssert.Source.FormControlMouseDown, z => OnMouseDown(z, e));
		}

		void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			// The hot spot is taken before CheckAccess runs; the override may set its Handled
			// flag, and SetHandled then carries that result back onto the WPF event.
			HotSpotArgs hotSpot = UIElementHelper.GetHotSpot(e, FormControl);
			CheckAccess(ThreadAssert.Source.FormControlPreviewMouseDown, z =>
			{
				OnPreviewMouseDown(z, e, hotSpot);
				UIElementHelper.SetHandled(e, hotSpot);
			});
		}

		/// <summary>
		/// Default marks every mouse-down handled so it does not bubble up to the workbook view.
		/// </summary>
		internal virtual void OnMouseDown(ThreadAssert threadAssert, MouseButtonEventArgs e)
		{
			e.Handled = true;
		}

		internal virtual void OnPreviewMouseDown(ThreadAssert threadAssert, MouseButtonEventArgs e, HotSpotArgs sourceHotSpot)
		{
			// A deleted shape, or a view that refuses shape events, swallows the press without
			// further processing.
			if (IsDeleted || !ThreadAssertHelper.GetValue<bool>(AllowShapeEvents(threadAssert)))
			{
				sourceHotSpot.Handled = true;
				return;
			}

			if (!IsMouseCaptured)
			{
				// For editable shapes or a double-click hot spot, the press is taken over by the
				// view: the hot spot is recomputed relative to the view, the view captures the
				// mouse so later moves and the release go to it, and the hot spot becomes the
				// active one in the shape dictionary.
				if (IsEditable || sourceHotSpot.HotSpot == HOTSPOT.DoubleClick)
				{
					HotSpotArgs hotSpot = UIElementHelper.GetHotSpot(e, ParentCursorView, sourceHotSpot.HotSpot);
					ParentCursorView.CaptureMouseEx();
					sourceHotSpot.Handled = true;
					ThreadAssertHelper.SetData(threadAssert, ThreadAssertHelper.GetValue<ShapeDictionary>(threadAssert, CursorView.GetDictionary(threadAssert)).SetActiveHotSpot(threadAssert, hotSpot));
				}
			}
		}
	}
	#endregion

	#region FormControlDropDownButtonHelper

	partial class FormControlDropDownButtonHelper : AbstractFormControlHelper
	{
		/// <summary>
		/// Helper for an auto-filter style drop-down button; the button itself is created in
		/// OnCreateUIElement, so Filter, Events and FormControl are unusable before that call.
		/// </summary>
		internal FormControlDropDownButtonHelper(WorkbookView workbookView, FormControlShapesManager manager, int zIndex)
			: base(workbookView, manager, zIndex)
		{
		}

		internal AutoFilterState Filter { get { return DropDownButton.Filter; } }

		internal DropDownButtonEvents Events { get { return DropDownButton.Events; } }

		internal override FrameworkElement FormControl { get { return DropDownButton; } }

		internal DropDownButton DropDownButton { get { return dropDownButton; } }

		internal override bool SupportsDetachedDrawing { get { return false; } }

		internal override void OnCreateUIElement(IShape newShape)
		{
			// Created before the base call so the base can attach mouse handlers to it; the click
			// handler replaces any earlier one.
			dropDownButton = new DropDownButton();
			dropDownButton.Init(this, newShape.Sheet);
			Events.ReplaceClickHandler(null, new RoutedEventHandler(OnButtonClick));
			base.OnCreateUIElement(newShape);
		}

		internal override void OnUpdate(FormulaUpdateFeedback feedback, Update updateFeedback)
		{
			base.OnUpdate(feedback, updateFeedback);
			// Data changes refresh the filter state; text changes then copy its filtered flag to
			// the button so its look follows the filter.
			if (0 != (updateFeedback & Update.Data))
				RefreshFilter();
			if (0 != (updateFeedback & Update.Text))
				DropDownButton.IsFiltered = Filter.IsFiltered;
		}

		void RefreshFilter()
		{
			if (null != dropDownButton)
				Filter.Refresh();
		}

		internal override void OnUpdateUIElement(InternalRectangle bounds)
		{
			// GetCellBounds receives buttonSize by reference and the value it holds afterwards
			// sizes the square button. The button sits in the cell's bottom-right corner, clamped
			// to the cell's top-left: left 100, top 40, right 180, bottom 60, size 16 gives x =
			// max(100, 163) = 163 and y = max(40, 43) = 43.
			InternalRectangle cellBounds = GetCellBounds(false, ref buttonSize);
			int left = cellBounds.Left;
			int top = cellBounds.Top;
			int right = cellBounds.Right;
			int bottom = cellBounds.Bottom;
			int width = buttonSize;
			int height = buttonSize;
			int x = Math.Max(left, right - width - 1);
			int y = Math.Max(top, bottom - height - 1);
			InternalRectangle buttonBounds = new InternalRectangle(x, y, width, height);
			base.OnUpdateUIElement(buttonBounds);
		}

		/// <summary>
		/// Overrides the base sizing so the button is square at buttonSize rather than following
		/// the shape's size.
		/// </summary>
		internal override void PositionUIElement()
		{
			DesktopHelper.SetCanvasBounds(FormControl, 0, 0, buttonSize, buttonSize);
		}

		/// <summary>
		/// Focus is forced to the view (false) whatever currently holds it.
		/// </summary>
		void OnButtonClick(object sender, RoutedEventArgs e)
		{
			FocusControl(false);
		}

		DropDownButton dropDownButton;
		int buttonSize;
	}

	#endregion

	#region FormControlButtonHelper

	/// <summary>
	/// Push button helper: clicks fire a Click shape action, and text updates set caption, font,
	/// foreground and alignment.
	/// </summary>
	class FormControlButtonHelper : AbstractFormControlHelper
	{
		internal FormControlButtonHelper(WorkbookView workbookView, FormControlShapesManager manager, int zIndex)
			: base(workbookView, manager, zIndex)
		{
			button = new FormControlButton();
			button.Click += new RoutedEventHandler(OnButtonClick);
		}

		FormControlButton Button() { return button; }

		internal override FrameworkElement FormControl
		{
			get { return Button(); }
		}

		internal override void OnUpdate(FormulaUpdateFeedback feedback, Update updateFeedback)
		{
			base.OnUpdate(feedback, updateFeedback);
			if ((0 != (updateFeedback & Update.Text)))
			{
				string text;
				InternalShapeFont font;
				InternalColor fontColor;
				InternalBrush foreground;
				HorizontalAlignment horizAlign;
				VerticalAlignment vertAlign;
				GetTextInfo(feedback, out text, out font, out fontColor, out foreground, out horizAlign, out vertAlign);

				Button().Content = UIElementHelper.CreateContent(text);
				DesktopHelper.SetFont(font, fontColor, (System.Windows.Controls.Control)Button(), null);
				DesktopHelper.SetForegroundChecked((Control)Button(), foreground);
				DesktopHelper.SetAlignment((Control)Button(), horizAlign, vertAlign);
			}
		}

		void OnButtonClick(object sender, RoutedEventArgs e)
		{
			// The action is fired before focus returns to the view, both inside the access check.
			CheckAccess(ThreadAssert.Source.FormControlButtonClick, z =>
			{
				FireShapeAction(ShapeActionType.Click);
				FocusControl();
			});
		}

		FormControlButton button;
	}

	#endregion

	#region UIManagerFormControlShapeHelper

	/// <summary>
	/// Wraps an element supplied by the view's UI manager; positioning and mouse handling come from
	/// the base class.
	/// </summary>
	class UIManagerFormControlShapeHelper : AbstractFormControlHelper
	{
		internal UIManagerFormControlShapeHelper(WorkbookView workbookView, FormControlShapesManager manager, FrameworkElement userUIElement, int zIndex)
			: base(workbookView, manager, zIndex)
		{
			this.userUIElement = userUIElement;
		}

		internal override FrameworkElement FormControl
		{
			get { return UserUIElement(); }
		}

		internal FrameworkElement UserUIElement()
		{
			return userUIElement;
		}

		internal override bool SupportsDetachedDrawing { get { return false; } }

		FrameworkElement userUIElement;
	}

	#endregion

	#region FormControlToggleButtonHelper

	/// <summary>
	/// Base for check boxes and option buttons. GetCheckBox is the visible control;
	/// OptionalCheckBox receives the same text and font and is only measured to size the visible
	/// one. Check states are 0 unchecked, 1 checked and 2 indeterminate.
	/// </summary>
	abstract class FormControlToggleButtonHelper : AbstractFormControlHelper
	{
		internal FormControlToggleButtonHelper(WorkbookView workbookView, FormControlShapesManager manager, int zIndex)
			: base(workbookView, manager, zIndex)
		{
			background = new FormControlBackground();
		}

		internal abstract ToggleButton GetCheckBox();

		internal abstract ToggleButton OptionalCheckBox();

		internal override FrameworkElement FormControl
		{
			get { return GetCheckBox(); }
		}

		internal bool HasBackgroundElement { get { return null != BackgroundElement(); } }

		internal FormControlBackground Background() { return background; }

		internal UIElement BackgroundElement()
		{
			return ((FormControlBackgroundBase)Background()).UIElement as UIElement;
		}

		internal override void OnMouseDown(ThreadAssert threadAssert, MouseButtonEventArgs e)
		{
			// A press on the detached panel or the background, rather than the toggle itself,
			// flips the check state; a null (indeterminate) state reads as false and becomes
			// checked. The base call then marks the event handled.
			if (e.OriginalSource == DetachedDrawingPanel || e.OriginalSource == BackgroundElement())
			{
				if (GetCheckBox().IsChecked.GetValueOrDefault())
					GetCheckBox().IsChecked = false;
				else
					GetCheckBox().IsChecked = true;
			}

			base.OnMouseDown(threadAssert, e);
		}

		internal override void OnCreateUIElement(IShape newShape)
		{
			base.OnCreateUIElement(newShape);
			// lastCBState is taken from the shape's value before the handlers are attached, so the
			// initial state does not count as a change.
			lastCBState = (int)Value();
			GetCheckBox().Checked += new RoutedEventHandler(OnCheckBoxChecked);
			GetCheckBox().Indeterminate += new RoutedEventHandler(OnCheckBoxIndeterminate);
			GetCheckBox().Unchecked += new RoutedEventHandler(OnCheckBoxUnchecked);
		}

		internal override void OnUpdate(FormulaUpdateFeedback feedback, Update updateFeedback)
		{
			base.OnUpdate(feedback, updateFeedback);
			if (0 != (updateFeedback & Update.Text))
			{
				// Both toggles receive text and font so the measured one matches the visible one.
				UpdateCheckBox(feedback, GetCheckBox());
				UpdateCheckBox(feedback, OptionalCheckBox());
			}
			if (0 != (updateFeedback & Update.Data))
				UpdateChecked();
		}

		internal override void OnInitAndUpdate(FormulaUpdateFeedback feedback)
		{
			// Fill and line of the shape are applied to the background element on every
			// init-and-update.
			SpreadsheetGear.Color fillColor = ColorHelper.GetFillColor(Shape.Fill);
			InternalBrush fillBrush = feedback.GetFormControlBrush(fillColor, false);
			InternalPen linePen = feedback.GetLinePen(Shape.Line);
			((FormControlBackgroundBase)Background()).SetFormControlStyle(feedback, fillBrush, linePen);

			// The hacked flag ensures the background's MouseDown handler is attached once, even
			// though this method runs repeatedly.
			if (HasBackgroundElement && !hacked)
			{
				BackgroundElement().MouseDown += new MouseButtonEventHandler(OnMouseDown);
				hacked = true;
			}

			base.OnInitAndUpdate(feedback);
		}

		internal override void PositionUIElement()
		{
			// The background covers the whole shape. The toggle starts 5 units in and is centered
			// vertically by the measured height: Width 20, Height 20 and a measured height of 15
			// give width 21, height 21, top (21 − 15) / 2 = 3, width 16 and a height argument of
			// 21 − 3 = 18.
			Background().SetBounds(Bounds());
			int width = Width + 1;
			int height = Height + 1;
			System.Windows.Size size = new System.Windows.Size(width, height);
			OptionalCheckBox().Measure(size);
			System.Windows.Size desiredSize = OptionalCheckBox().DesiredSize;
			double h = desiredSize.Height;
			int checkBoxLeft = 5;
			double minCheckBoxY = (height - h) / 2d;
			int checkBoxWidth = width - checkBoxLeft;
			double checkBoxY = height - minCheckBoxY;
			DesktopHelper.SetCanvasBounds(FormControl, checkBoxLeft, minCheckBoxY, checkBoxWidth, checkBoxY);
		}

		void OnCheckBoxChecked(object obj, RoutedEventArgs e)
		{
			OnCheckBoxChecked(1);
		}

		void OnCheckBoxIndeterminate(object obj, RoutedEventArgs e)
		{
			OnCheckBoxChecked(2);
		}

		void OnCheckBoxUnchecked(object sender, RoutedEventArgs e)
		{
			OnCheckBoxChecked(0);
		}

		/// <summary>
		/// The new state is written to the sheet on every event; the CheckStateChanged action and
		/// the focus move happen only when it differs from lastCBState, which is then updated.
		/// </summary>
		void OnCheckBoxChecked(int newCheckState)
		{
			CheckAccess(ThreadAssert.Source.FormControlCheckStateChanged, z =>
			{
				ThreadAssertHelper.SetData(z, FormControlValueChanged(z, (double)newCheckState));
				if (lastCBState != newCheckState)
				{
					lastCBState = newCheckState;
					FireShapeAction(ShapeActionType.CheckStateChanged);
					FocusControl();
				}
			});
		}

		void UpdateChecked()
		{
			bool cb1_On, cb1_Determined;

			// The value is truncated to int: 1 is checked, 2 is indeterminate, and anything else,
			// such as 0, 3, −1 or 0.9, is unchecked; 1.7 truncates to 1 and shows as checked.
			switch ((int)Value())
			{
				case 1: cb1_On = true; cb1_Determined = true; break;
				case 0:
				default: cb1_On = false; cb1_Determined = true; break;
				case 2: cb1_On = false; cb1_Determined = false; break;
			}

			UIElementHelper.SetToggleButtonSettings(GetCheckBox(), cb1_On, cb1_Determined, true);
		}

		/// <summary>
		/// Only caption and font are copied; alignment and foreground from GetTextInfo are not
		/// applied to toggles.
		/// </summary>
		void UpdateCheckBox(FormulaUpdateFeedback feedback, ToggleButton tb)
		{
			string text;
			InternalShapeFont font;
			InternalColor fontColor;
			InternalBrush foreground;
			HorizontalAlignment horizAlign;
			VerticalAlignment vertAlign;
			GetTextInfo(feedback, out text, out font, out fontColor, out foreground, out horizAlign, out vertAlign);

			tb.Content = UIElementHelper.CreateContent(text);
			DesktopHelper.SetFont(font, fontColor, (Control)tb, null);
		}

		FormControlBackground background;
		int lastCBState;
		bool hacked;

		internal class OptionButton : FormControlToggleButtonHelper
		{
			internal OptionButton(WorkbookView workbookView, FormControlShapesManager manager, int zIndex)
				: base(workbookView, manager, zIndex)
			{
				// The visible button gets a transparent background so the separate background
				// element shows through.
				checkBox = new RadioButton();
				checkBox.Background = System.Windows.Media.Brushes.Transparent;
				optionCheckBox = new RadioButton();
			}

			internal override ToggleButton GetCheckBox()
			{
				return checkBox;
			}
			internal override ToggleButton OptionalCheckBox()
			{
				return optionCheckBox;
			}

			RadioButton checkBox;
			RadioButton optionCheckBox;
		}
	}

	class FormControlCheckBoxHelper : FormControlToggleButtonHelper
	{
		internal FormControlCheckBoxHelper(WorkbookView workbookView, FormControlShapesManager manager, int zIndex)
			: base(workbookView, manager, zIndex)
		{
			// Transparent background lets the separate background element show through;
			// optionalCheckBox is the measuring copy.
			checkBox = new CheckBox();
			checkBox.Background = System.Windows.Media.Brushes.Transparent;
			optionalCheckBox = new CheckBox();
		}

		internal override ToggleButton GetCheckBox()
		{
			return checkBox;
		}

		internal override ToggleButton OptionalCheckBox()
		{
			return optionalCheckBox;
		}

		CheckBox checkBox;
		CheckBox optionalCheckBox;
	}

	#endregion

	#region FormControlListBoxHelper

	/// <summary>
	/// Combo box variant for dynamic DrawingML drop-downs: a square button next to the cell, with
	/// the combo box list anchored to it.
	/// </summary>
	class FormControlComboBoxHelper : FormControlListBoxHelper
	{
		internal FormControlComboBoxHelper(WorkbookView workbookView, FormControlShapesManager manager, int zIndex)
			: base(workbookView, manager, zIndex)
		{
		}

		internal ComboBox ComboBox() { return ComboBoxControl().ComboBox; }
		internal override FrameworkElement FormControl { get { return ComboBoxControl(); } }

		internal FormControlComboBox ComboBoxControl() { return comboBox; }

		internal override Selector Selector { get { return ComboBox(); } }

		internal override bool SupportsDetachedDrawing { get { return false; } }

		internal override void OnViewChanged()
		{
			// An open drop-down is closed whenever the view changes, provided the drawing exists
			// and access is allowed.
			if (CheckAccessEx())
				ComboBoxControl().IsDropDownOpen = false;
			base.OnViewChanged();
		}

		internal override void OnCreateUIElement(IShape newShape)
		{
			// Built before the base call so Selector and FormControl are valid when the base hooks
			// events and reads the selected index.
			comboBox = new FormControlComboBox();
			comboBox.Init(this, newShape.Sheet);

			ComboBox().DropDownClosed += new EventHandler(OnDropDownClosed);

			base.OnCreateUIElement(newShape);
		}

		internal override void UpdateData()
		{
			// Items are reloaded before the selected index is applied, since the index refers to
			// the new item list.
			GetListSource();
			OnDropDownClosed();
			UpdateSelectedIndex();
		}

		internal override void OnUpdateUIElement(InternalRectangle bounds)
		{
			// The button is placed just right of the cell (x = right + 1), bottom-aligned as for
			// the drop-down button. Left 100, right 180, size 16 give x = 181, button right 197
			// and comboWidth 97.
			InternalRectangle cellBounds = GetCellBounds(false, ref buttonSize);
			int left = cellBounds.Left;
			int top = cellBounds.Top;
			int right = cellBounds.Right;
			int bottom = cellBounds.Bottom;
			int width = buttonSize;
			int height = buttonSize;
			int x = right + 1;
			int y = Math.Max(top, bottom - height - 1);
			InternalRectangle buttonBounds = new InternalRectangle(x, y, width, height);
			int comboWidth = Math.Max(buttonBounds.Right - left, 0);

			// Offsets are relative to the button: with the numbers above the combo starts at 16 −
			// 97 − 1 = −82, i.e. at 181 − 82 = 99, one unit left of the cell, and lies along the
			// button's bottom edge with zero height so only its drop-down list shows.
			DesktopHelper.SetCanvasBounds(ComboBox(), buttonSize - comboWidth - 1, buttonSize - 1, comboWidth, 0);
			base.OnUpdateUIElement(buttonBounds);
		}

		internal override void PositionUIElement()
		{
			DesktopHelper.SetCanvasBounds(FormControl, 0, 0, buttonSize, buttonSize);
		}

		/// <summary>
		/// Opens the list and reports success to the caller.
		/// </summary>
		internal override bool ShowDropDown()
		{
			ComboBoxControl().IsDropDownOpen = true;
			return true;
		}

		void OnDropDownClosed(object sender, EventArgs e)
		{
			// Closing the list returns focus to the view regardless of where focus is.
			FocusControl(false);
		}

		void OnDropDownClosed()
		{
		}

		FormControlComboBox comboBox;
		int buttonSize;
	}

	abstract partial class FormControlListBoxHelper : AbstractFormControlHelper
	{
		/// <summary>
		/// Base for list and drop-down helpers; the WPF Selector's index is the shape's value.
		/// propagateSelection starts true so user selections are written back.
		/// </summary>
		internal FormControlListBoxHelper(WorkbookView workbookView, FormControlShapesManager manager, int zIndex)
			: base(workbookView, manager, zIndex)
		{
			propagateSelection = true;
		}

		internal abstract Selector Selector { get; }

		internal abstract void UpdateData();

		internal override FrameworkElement FormControl { get { return Selector; } }

		internal override void OnCreateUIElement(IShape newShape)
		{
			base.OnCreateUIElement(newShape);
			// dataZindex is read before the handler is attached so the starting selection does not
			// fire an action.
			dataZindex = GetSelectedIndex();
			Selector.SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
		}

		internal override void OnUpdate(FormulaUpdateFeedback feedback, Update updateFeedback)
		{
			base.OnUpdate(feedback, updateFeedback);
			if (0 != (updateFeedback & Update.Text))
			{
				string text;
				InternalShapeFont font;
				InternalColor fontColor;
				InternalBrush foreground;
				HorizontalAlignment horizAlign;
				VerticalAlignment vertAlign;
				GetTextInfo(feedback, out text, out font, out fontColor, out foreground, out horizAlign, out vertAlign);

				DesktopHelper.SetFont(font, fontColor, (Control)Selector, null);
			}
			if (0 != (updateFeedback & Update.Data))
			{
				// While UpdateData runs, selection changes it causes are not written back to the
				// sheet; the finally block restores writing even if UpdateData throws.
				propagateSelection = false;
				try
				{
					UpdateData();
				}
				finally
				{
					propagateSelection = true;
				}
			}
		}

		/// <summary>
		/// Writes the index to the sheet when propagation is on. The SelectedIndexChanged action
		/// fires only for an index different from dataZindex and not while the view is in an
		/// update, but dataZindex is updated either way.
		/// </summary>
		void SelectedIndex(int i)
		{
			CheckAccess(ThreadAssert.Source.FormControlSelectionChanged, z =>
			{
				if (propagateSelection)
					ThreadAssertHelper.SetData(z, FormControlValueChanged(z, i));
				if (dataZindex != i)
				{
					dataZindex = i;
					if (!IsInUpdate)
						FireShapeAction(ShapeActionType.SelectedIndexChanged);
				}
			});
		}

		internal void GetListSource()
		{
			// Replaces the selector's items with the list from the shape's list source.
			UIElementHelper.FillItems(ListSource().List, Selector.Items);
		}

		internal void UpdateSelectedIndex()
		{
			int newSelectedIndex = GetSelectedIndex();
			if (Selector.SelectedIndex != newSelectedIndex)
			{
				// If the selector does not end up with the requested index, SelectionChanged gives
				// no matching value, so SelectedIndex is called directly to keep dataZindex and
				// the action in step with the data.
				Selector.SelectedIndex = newSelectedIndex;
				if (Selector.SelectedIndex != newSelectedIndex)
					SelectedIndex(newSelectedIndex);
			}
		}

		void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Reads the index from the selector rather than from the event's added and removed
			// items.
			SelectedIndex(Selector.SelectedIndex);
		}

		bool propagateSelection;
		int dataZindex;

		/// <summary>
		/// Plain ComboBox drop-down used for non-DrawingML drop-down shapes.
		/// </summary>
		internal class Dropdown : FormControlListBoxHelper
		{
			internal Dropdown(WorkbookView workbookView, FormControlShapesManager manager, int zIndex)
				: base(workbookView, manager, zIndex)
			{
				combo = new ComboBox();
			}

			internal ComboBox Combo() { return combo; }

			internal override Selector Selector
			{
				get { return Combo(); }
			}

			internal override void OnCreateUIElement(IShape newShape)
			{
				base.OnCreateUIElement(newShape);
				Combo().DropDownClosed += new EventHandler(OnDropDownClosed);
			}

			/// <summary>
			/// Items first, then the selected index, as the index depends on the loaded items.
			/// </summary>
			internal override void UpdateData()
			{
				GetListSource();
				OnDropDownClosed();
				UpdateSelectedIndex();
			}

			/// <summary>
			/// Closing the list returns focus to the view whatever held focus.
			/// </summary>
			void OnDropDownClosed(object sender, EventArgs e)
			{
				FocusControl(false);
			}

			void OnDropDownClosed()
			{
			}

			ComboBox combo;
		}

		/// <summary>
		/// List box helper; its vertical scroll bar is always shown, even when all items fit.
		/// </summary>
		internal class ListView : FormControlListBoxHelper
		{
			internal ListView(WorkbookView workbookView, FormControlShapesManager manager, int zIndex)
				: base(workbookView, manager, zIndex)
			{
				list = new System.Windows.Controls.ListBox();
				System.Windows.Controls.ScrollViewer.SetVerticalScrollBarVisibility(list, System.Windows.Controls.ScrollBarVisibility.Visible);
			}

			internal System.Windows.Controls.ListBox ListBox() { return list; }
			internal override Selector Selector { get { return ListBox(); } }

			/// <summary>
			/// Reloads items and then the selected index.
			/// </summary>
			internal override void UpdateData()
			{
				GetListSource();
				UpdateSelectedIndex();
			}

			System.Windows.Controls.ListBox list;
		}
	}

	#endregion

	#region FormControlGroupBoxHelper

	/// <summary>
	/// Group box helper: the caption becomes the header and the font is applied; it has no value or
	/// click handling.
	/// </summary>
	class FormControlGroupBoxHelper : AbstractFormControlHelper
	{
		internal FormControlGroupBoxHelper(WorkbookView workbookView, FormControlShapesManager manager, int zIndex)
			: base(workbookView, manager, zIndex)
		{
			groupBox = new GroupBox();
		}

		internal override FrameworkElement FormControl { get { return groupBox; } }

		internal override bool SupportsDetachedDrawing { get { return false; } }

		internal override void OnUpdate(FormulaUpdateFeedback feedback, Update updateFeedback)
		{
			base.OnUpdate(feedback, updateFeedback);
			if ((0 != (updateFeedback & Update.Text)))
			{
				string text;
				InternalShapeFont font;
				InternalColor fontColor;
				InternalBrush foreground;
				HorizontalAlignment horizAlign;
				VerticalAlignment vertAlign;
				GetTextInfo(feedback, out text, out font, out fontColor, out foreground, out horizAlign, out vertAlign);

				groupBox.Header = text;
				DesktopHelper.SetFont(font, fontColor, (System.Windows.Controls.Control)groupBox, null);
			}
		}

		GroupBox groupBox;
	}

	#endregion

	#region FormControlLabelHelper

	class FormControlLabelHelper : AbstractFormControlHelper
	{
		internal FormControlLabelHelper(WorkbookView workbookView, FormControlShapesManager manager, int zIndex)
			: base(workbookView, manager, zIndex)
		{
			// Caching is turned on for the label's text block when it is created.
			textBlock = new TextBlock();
			DesktopHelper.SetCachingForFormControl(textBlock, true);
		}

		internal override FrameworkElement FormControl { get { return TextBlock(); } }

		internal TextBlock TextBlock() { return textBlock; }

		internal override void OnUpdate(FormulaUpdateFeedback feedback, Update updateFeedback)
		{
			base.OnUpdate(feedback, updateFeedback);
			if ((0 != (updateFeedback & Update.Text)))
			{
				string text;
				InternalShapeFont font;
				InternalColor fontColor;
				InternalBrush foreground;
				HorizontalAlignment horizAlign;
				VerticalAlignment vertAlign;
				GetTextInfo(feedback, out text, out font, out fontColor, out foreground, out horizAlign, out vertAlign);

				TextBlock().Text = text;
				DesktopHelper.SetFont(font, fontColor, TextBlock());
			}
		}

		/// <summary>
		/// After the base handling, an unhandled press on the text hot spot fires a Click action
		/// and is marked handled.
		/// </summary>
		internal override void OnPreviewMouseDown(ThreadAssert threadAssert, MouseButtonEventArgs e, HotSpotArgs sourceHotSpot)
		{
			base.OnPreviewMouseDown(threadAssert, e, sourceHotSpot);
			if (!sourceHotSpot.Handled)
			{
				if (HOTSPOT.Text == sourceHotSpot.HotSpot)
				{
					OnMouseDoubleClick();
					sourceHotSpot.Handled = true;
				}
			}
		}

		void OnMouseDoubleClick()
		{
			FireShapeAction(ShapeActionType.Click);
		}

		TextBlock textBlock;
	}

	#endregion

	#region FormControlRangeHelper

	/// <summary>
	/// Base for scroll bar and spinner helpers, mapping the shape's min, max, increment and value
	/// onto a WPF RangeBase.
	/// </summary>
	abstract class FormControlRangeHelper : AbstractFormControlHelper
	{
		internal FormControlRangeHelper(WorkbookView workbookView, FormControlShapesManager manager, int zIndex)
			: base(workbookView, manager, zIndex)
		{
		}

		internal abstract RangeBase RangeBase { get; }

		internal abstract void UpdateValueParametersUI();

		internal override FrameworkElement FormControl
		{
			get { return RangeBase; }
		}

		internal override void OnCreateUIElement(IShape newShape)
		{
			base.OnCreateUIElement(newShape);
			// dataZIndex starts at the shape's value before the handler is attached, so the
			// starting value fires no action.
			dataZIndex = Value();
			RangeBase.ValueChanged += new RoutedPropertyChangedEventHandler<double>(OnValueChange);
		}

		internal override void OnUpdate(FormulaUpdateFeedback feedback, Update updateFeedback)
		{
			base.OnUpdate(feedback, updateFeedback);
			if ((0 != (updateFeedback & Update.Data)))
			{
				// During UpdateValueParametersUI the flag is false, so value changes it causes are
				// not written back to the sheet; it becomes true again in finally, even on
				// failure.
				ignoreValueChanged = false;
				try
				{
					UpdateValueParametersUI();
				}
				finally
				{
					ignoreValueChanged = true;
				}
			}
		}

		void OnValueChange(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			CheckAccess(ThreadAssert.Source.FormControlValueChanged, z =>
			{
				// The current control value is read directly; it is written to the sheet only when
				// the flag is true, and ValueChanged fires only when it differs from dataZIndex.
				double newDouble = RangeBase.Value;

				if (ignoreValueChanged)
				{
					ThreadAssertHelper.SetData(z, FormControlValueChanged(z, newDouble));
				}

				if (dataZIndex != newDouble)
				{
					dataZIndex = newDouble;
					FireShapeAction(ShapeActionType.ValueChanged);
				}
			});
		}

		bool ignoreValueChanged;
		double dataZIndex;

		internal class ScrollBar : FormControlRangeHelper
		{
			internal ScrollBar(WorkbookView workbookView, FormControlShapesManager manager, int zIndex)
				: base(workbookView, manager, zIndex)
			{
				scrollBar = new System.Windows.Controls.Primitives.ScrollBar();
				// Zero minimum sizes let the scroll bar shrink to small shapes.
				scrollBar.MinWidth = 0;
				scrollBar.MinHeight = 0;
			}

			internal override RangeBase RangeBase { get { return ScrollBarControl(); } }
			internal System.Windows.Controls.Primitives.ScrollBar ScrollBarControl() { return scrollBar; }

			internal override void UpdateValueParametersUI()
			{
				// Each parameter is truncated to int, so 2.9 becomes 2; pageMax is set to the page
				// size.
				int min = (int)Min();
				int max = (int)Max();
				int inc = (int)Inc();
				int page = (int)Page();
				int value = (int)Value();
				int pageMax = page;

				DesktopHelper.SetValueParamsChecked(ScrollBarControl(), min, max, inc, page, value, pageMax);
			}

			internal override void PositionUIElement()
			{
				base.PositionUIElement();

				// Wider than tall gives a horizontal bar; a square or taller shape gives a
				// vertical one.
				if (FormControl.Width > FormControl.Height)
					UIElementHelper.SetOrientationChecked(ScrollBarControl(), System.Windows.Controls.Orientation.Horizontal);
				else
					UIElementHelper.SetOrientationChecked(ScrollBarControl(), System.Windows.Controls.Orientation.Vertical);
			}

			System.Windows.Controls.Primitives.ScrollBar scrollBar;
		}

		internal class Spinner : FormControlRangeHelper
		{
			internal Spinner(WorkbookView workbookView, FormControlShapesManager manager, int zIndex)
				: base(workbookView, manager, zIndex)
			{
				spinner = new global::SpreadsheetGear.Windows.Controls.Spinner();
			}

			internal override RangeBase RangeBase { get { return SpinnerControl(); } }
			internal SpreadsheetGear.Windows.Controls.Spinner SpinnerControl() { return spinner; }

			internal override void UpdateValueParametersUI()
			{
				// Values are truncated to int; the increment is passed for both the small and the
				// large step, so a spinner has no separate page step.
				int min = (int)Min();
				int max = (int)Max();
				int inc = (int)Inc();
				int value = (int)Value();

				DesktopHelper.SetValueParamsChecked((RangeBase)SpinnerControl(), min, max, inc, inc, value);
			}

			SpreadsheetGear.Windows.Controls.Spinner spinner;
		}
	}
	#endregion
}
