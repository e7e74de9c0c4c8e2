/*
 * Shows each worksheet form-control shape as a real Windows Forms control inside a transparent
 * host panel placed on the workbook view. The two static factories choose a subclass from the
 * shape's form-control type, or wrap an application-supplied control. SetMainShape adds the
 * control to the panel and the panel to the view, and routes mouse events from both back to the
 * workbook view in zoomed sheet coordinates. Whenever the bounds change, UpdateFencepost clips the
 * panel to the overlap of the old and new bounds and shifts the control inside it. Subclasses copy
 * shape state into their control when they are told of XForm changes. User edits are queued as UI
 * jobs that write the value back and fire a shape action only when the value really changed.
 */
using ShapeInfo = SpreadsheetGear.Commands.ShapeInfo;
using ICharacters = SpreadsheetGear.Drawing.ICharacters;
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using SpreadsheetGear;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Windows.Forms;
using DropDownControlBase = PopupButton;
using WorkbookView = SpreadsheetGear.WorkbookView;

internal abstract partial class ShapeControl : ShapeView {
	/// <summary>
	/// The host panel exists from construction, but it and the subclass's Control only join the
	/// view's control tree in SetMainShape.
	/// </summary>
	internal ShapeControl(WorkbookViewHost workbookViewHost, ShapeNode.ShapeGeometryFactory geometryFactory, int zOrder) : base(workbookViewHost, geometryFactory, zOrder) {
		hostPanel = new ShapeHostPanel();
	}
	/// <summary>
	/// Returns a wrapper only when a host is given, the shape is not internal, the workbook set's
	/// UI manager is the Windows Forms one and GetCustomControl returns something. Otherwise it
	/// returns null. The explicit cast throws if the returned object is not a Control.
	/// </summary>
	internal static ShapeControl CreateCustomControlShape(WorkbookViewHost workbookViewHost, ShapeNode.ShapeGeometryFactory geometryFactory, IShape shape, int zOrder) {
		if (workbookViewHost != null && !ShapeInfo.IsInternal(shape) && workbookViewHost.GetWorkbookSet().GetUIManager() is SpreadsheetGear.Windows.Forms.UIManager) {
			Control control = (Control)workbookViewHost.GetWorkbookSet().GetCustomControl(shape);
			if (control != null)
				return new ExistingControlShape(workbookViewHost, geometryFactory, control, zOrder);
		}
		return null;
	}
	/// <summary>
	/// Internal drop-downs become a button or a list shape by their internal kind. Every other
	/// drop-down, including an internal one of any other kind, falls through to ComboBoxShape. An
	/// unrecognised form-control type yields null.
	/// </summary>
	internal static ShapeControl CreateFormControlShape(WorkbookViewHost workbookViewHost, ShapeNode.ShapeGeometryFactory geometryFactory, IShape shape, int zOrder) {
		switch (shape.FormControlType) {
		case FormControlType.Button: return new ButtonShape(workbookViewHost, geometryFactory, zOrder);
		case FormControlType.CheckBox: return new CheckBoxShape(workbookViewHost, geometryFactory, zOrder);
		case FormControlType.DropDown:
			if (ShapeInfo.IsInternal(shape)) {
				switch (ShapeInfo.GetInternalKind(shape)) {
				case InternalShape.Kind.DropDownButton: return new DropDownButtonShape(workbookViewHost, geometryFactory, zOrder);
				case InternalShape.Kind.DropDownList: return new DropDownListShape(workbookViewHost, geometryFactory, zOrder);
				}
			}
			return new ComboBoxShape(workbookViewHost, geometryFactory, zOrder);
		case FormControlType.GroupBox: return new GroupBoxShape(workbookViewHost, geometryFactory, zOrder);
		case FormControlType.Label: return new LabelShape(workbookViewHost, geometryFactory, zOrder);
		case FormControlType.ListBox: return new ListBoxShape(workbookViewHost, geometryFactory, zOrder);
		case FormControlType.OptionButton: return new RadioButtonShape(workbookViewHost, geometryFactory, zOrder);
		case FormControlType.ScrollBar: return new ScrollBarShape(workbookViewHost, geometryFactory, zOrder);
		case FormControlType.Spinner: return new SpinnerShape(workbookViewHost, geometryFactory, zOrder);
		default: return null;
		}
	}
	/// <summary>
	/// Child index given to the host panel in the owner view's Controls collection. With 0, the
	/// panel is placed at the front of the z-order.
	/// </summary>
	internal virtual int ValuePlacementTop => 0;
	/// <summary>
	/// -1 means UpdateFencepost uses the shape's own size plus one. Note that in UpdateFencepost
	/// this value replaces the control height, and HorizontalScrollBarHeight replaces the width.
	/// </summary>
	internal virtual int VerticalScrollBarWidth => -1;
	internal virtual int HorizontalScrollBarHeight => -1;
	/// <summary>
	/// Applies the same cursor to the control and to its host panel, and assigns only when it
	/// differs, so unchanged cursors cause no property set.
	/// </summary>
	internal override CursorKind ShapeCursor {
		set {
			Cursor cursor = Conversions.CursorKindToCursor(value);
			if (Control.Cursor != cursor)
				Control.Cursor = cursor;
			if (HostPanel.Cursor != cursor)
				HostPanel.Cursor = cursor;
		}
	}
	/// <summary>
	/// When true, a left mouse-down on an unselected shape is not forwarded to the workbook view
	/// (see control_MouseDown).
	/// </summary>
	internal virtual bool IsScroller => true;
	/// <summary>
	/// When false, control_MouseMove forwards moves to the sheet's mouse handler. Among the classes
	/// here, only GroupBoxShape returns false.
	/// </summary>
	internal virtual bool CanAcceptScrollerMouseWheel => true;
	/// <summary>
	/// When true, wheel events stay with the control instead of scrolling the workbook view.
	/// </summary>
	internal virtual bool ControlHasFocus => false;
	/// <summary>
	/// The owner view is read before base.Destroy and used for the removals after it. Control and
	/// panel are detached only if that view existed, but both are disposed either way, including a
	/// control supplied through ExistingControlShape. Nulling hostPanel makes a repeated call skip
	/// this block.
	/// </summary>
	internal override void Destroy() {
		WorkbookView wookbookView = OwnerWorkbookView;
		base.Destroy();
		if (HostPanel != null) {
			if (wookbookView != null) {
				HostPanel.Controls.Remove(Control);
				wookbookView.Controls.Remove(HostPanel);
			}
			Control.Dispose();
			HostPanel.Dispose();
			hostPanel = null;
		}
	}
	/// <summary>
	/// Passes the native control along with the shape so the view's shape action carries it.
	/// </summary>
	internal virtual void FireShapeAction2(ShapeActionType shapeActionType) => OwnerWorkbookView.FireShapeAction(Shape, shapeActionType, Control);
	/// <summary>
	/// Base runs first so IsShapeSet reflects the new shape. Subclasses that build their control in
	/// SetMainShape must do so before calling here, or a null would be added. Panel and control
	/// share the same mouse handlers, so clicks on the panel's margin act like clicks on the
	/// control.
	/// </summary>
	internal override void SetMainShape(IShape shape) {
		base.SetMainShape(shape);
		if (IsShapeSet) {
			HostPanel.Controls.Add(Control);
			OwnerWorkbookView.Controls.Add(HostPanel);
			OwnerWorkbookView.Controls.SetChildIndex(HostPanel, ValuePlacementTop);
			Control.MouseDown += control_MouseDown;
			Control.MouseMove += control_MouseMove;
			Control.MouseUp += control_MouseUp;
			Control.MouseWheel += control_MouseWheel;
			HostPanel.MouseDown += control_MouseDown;
			HostPanel.MouseMove += control_MouseMove;
			HostPanel.MouseUp += control_MouseUp;
			HostPanel.MouseWheel += control_MouseWheel;
		}
	}
	internal override void OnAppearanceChanged(ShapeUpdateContext context, ShapeViewChanges shapeViewChanges) {
		base.OnAppearanceChanged(context, shapeViewChanges);
	}
	/// <summary>
	/// Placement is driven only through OnBoundsChanged and UpdateFencepost, so transform and
	/// position notifications are ignored.
	/// </summary>
	internal override void XForm(ShapeUpdateContext context) { /*do nothing */ }
	internal override void OnPositionChanged(ShapeUpdateContext context) { /* do nothing */ }
	/// <summary>
	/// Only X and Y are converted to zoomed coordinates; width and height pass through unchanged.
	/// </summary>
	internal override void OnBoundsChanged(ShapeViewDef bounds) {
		base.OnBoundsChanged(bounds);
		ZoomedXYWH(ref bounds);
		UpdateFencepost(bounds);
	}
	/// <summary>
	/// Makes the panel the overlap of the prior bounds and the new bounds. The control is offset
	/// negatively inside it when the new origin lies left of or above the prior one, so the part
	/// outside is clipped. Example: prior X=10, Right=110; new X=5, ShapeWidth 100, no override
	/// gives wAdjusted 101, xNew 10, rightNew min(110,106)=106, wNew 96, offset -5. The control
	/// then spans 5..106 absolute, and the panel shows 10..106.
	/// </summary>
	protected virtual void UpdateFencepost(ShapeViewDef bounds) {
		ShapeViewDef shapeViewPrior = GetCore().GetBounds(ShapeViewBounds.NoZoom);
		ZoomedXYWH(ref shapeViewPrior);
		var x = shapeViewPrior.X;
		var y = shapeViewPrior.Y;
		var right = shapeViewPrior.Right;
		var bottom = shapeViewPrior.Bottom;
		var xx = bounds.X;
		var yy = bounds.Y;
		var xNew = Math.Max(x, xx);
		var yNew = Math.Max(y, yy);
		var hsbh = HorizontalScrollBarHeight;
		// A zero or negative shape width gives a zero-wide control. Otherwise the width is
		// ShapeWidth+1, or the subclass's fixed size when it overrides the -1 default.
		var wAdjusted = ShapeWidth() > 0 ? (hsbh == -1 ? ShapeWidth() + 1 : hsbh) : 0;
		var rightNew = Math.Min(right, xx + wAdjusted);
		var vsbw = VerticalScrollBarWidth;
		var hAdjusted = ShapeHeight() > 0 ? (vsbw == -1 ? ShapeHeight() + 1 : vsbw) : 0;
		var bottomNew = Math.Min(bottom, yy + hAdjusted);
		var wNew = rightNew - xNew;
		var hNew = bottomNew - yNew;
		// Never positive: the control is shifted left only when the new X is left of the prior X,
		// and otherwise sits at the panel's origin.
		var fencepostWidthAdjust = Math.Min(0, xx - x);
		var fencepostHeightAdjust = Math.Min(0, yy - y);
		Control.SetBounds(fencepostWidthAdjust, fencepostHeightAdjust, wAdjusted, hAdjusted);
		HostPanel.SetBounds(xNew, yNew, wNew, hNew);
	}
	/// <summary>
	/// Maps a point through the sheet view using this shape and its zoom context, changing x and y
	/// in place.
	/// </summary>
	void ZoomedXYWH(ref int x, ref int y) => GetShapeImpl().GetSheetView().ZoomPoint(this, GetZoomContext(), ref x, ref y);
	/// <summary>
	/// Zooms only the origin of a bounds value; the size fields are left as they were.
	/// </summary>
	void ZoomedXYWH(ref ShapeViewDef shapeViewDef) {
		var x = shapeViewDef.X;
		var y = shapeViewDef.Y;
		ZoomedXYWH(ref x, ref y);
		shapeViewDef.X = x;
		shapeViewDef.Y = y;
	}
	/// <summary>
	/// Copies the chosen parts of the shape's text frame onto the control. The cast to
	/// CharactersImpl throws for any other ICharacters implementation. The view is unlocked in
	/// finally, so the unlock also runs if font creation throws. The control receives a clone,
	/// giving it its own Font instance.
	/// </summary>
	protected void UpdateAppearance(bool textBoxText, bool font, bool fontColor) {
		ICharacters characters = Shape.TextFrame.Characters;
		if (textBoxText)
			Control.Text = characters.Text;
		if (font) {
			var fontInfo = ((CharactersImpl)characters).GetFontInfo();
			var workbookSetView = GetCore().GetWorkbookSetView();
			var indirectView = workbookSetView.GetIndirectView();
			try {
				Font font1 = GeometryHelper.CreateFont(indirectView, fontInfo);
				Control.Font = font1.Clone() as Font;
			}
			finally {
				workbookSetView.UnlockView();
			}
		}
		if (fontColor) {
			IFont font0 = characters.Font;
			Control.ForeColor = SpreadsheetGear.Drawing.Color.GetDrawingColor(ColorConversions.FontColor(font0));
		}
	}
	/// <summary>
	/// Work is queued as a UI job. Pending updates are committed first, and the job stops if that
	/// wait reports false. Locked shapes forward nothing. A left click on an unselected scroller
	/// stays with the native control alone. Otherwise the point is turned into sheet coordinates,
	/// the view captures the mouse so later moves and the release reach it, and focus moves to the
	/// view.
	/// </summary>
	void control_MouseDown(object sender, MouseEventArgs mouseEventArgs) {
		QueueShapeUpdate(UiJob.Kind.MouseDown, job => {
			if (!JobSync.Wait<bool>(job, CommitUpdatesAsync(job)))
				return;
			if (!IsLocked()) {
				if (!IsScroller || IsSelected() || mouseEventArgs.Button == MouseButtons.Right) {
					mouseEventArgs = ZoomedMouseEventArgs(mouseEventArgs);
					OwnerWorkbookView.Capture = true;
					OwnerWorkbookView.HandleMouseDown(job, mouseEventArgs);
					OwnerWorkbookView.Focus();
				}
			}
		});
	}
	/// <summary>
	/// The IsInEditMode result is not used. Moves are forwarded only for shapes that return false
	/// from CanAcceptScrollerMouseWheel, and are converted to zoomed coordinates first.
	/// </summary>
	void control_MouseMove(object sender, MouseEventArgs mouseEventArgs) {
		IsInEditMode();
		if (!CanAcceptScrollerMouseWheel)
			QueueShapeUpdate(UiJob.Kind.MouseMove, job => {
				mouseEventArgs = ZoomedMouseEventArgs(mouseEventArgs);
				var mouseHandler = OwnerView.GetMouseHandler(job);
				JobSync.Wait(job, mouseHandler.HandleMouseMove(job, Conversions.ToMouseInfo(mouseEventArgs)));
			});
	}
	/// <summary>
	/// Mouse-up is wired but takes no action here.
	/// </summary>
	void control_MouseUp(object sender, MouseEventArgs mouseEventArgs) { }
	/// <summary>
	/// Without focus in the control, the wheel scrolls the workbook view and is marked handled so
	/// the control does not also react. The cast throws if the args are not HandledMouseEventArgs.
	/// </summary>
	void control_MouseWheel(object sender, MouseEventArgs mouseEventArgs) {
		if (!ControlHasFocus) {
			OwnerWorkbookView.HandleMouseWheel(mouseEventArgs);
			((HandledMouseEventArgs)mouseEventArgs).Handled = true;
		}
	}
	/// <summary>
	/// Shifts the control-relative point by the shape's offsets before zooming. For example, (4,6)
	/// with offsets (100,50) becomes (104,56), which is then zoomed. Button, click count and delta
	/// are kept.
	/// </summary>
	MouseEventArgs ZoomedMouseEventArgs(MouseEventArgs mouseEventArgs) {
		var x = mouseEventArgs.X + GetXOffset();
		var y = mouseEventArgs.Y + GetYOffset();
		ZoomedXYWH(ref x, ref y);
		return new MouseEventArgs(mouseEventArgs.Button, mouseEventArgs.Clicks, x, y, mouseEventArgs.Delta);
	}
	Control HostPanel => hostPanel;
	WorkbookView OwnerWorkbookView => (WorkbookView)OwnerView;
	/// <summary>
	/// Hands focus back to the workbook view after an interaction, but only outside edit mode, with
	/// a shape set, and while this control still holds focus, so focus moved elsewhere is left
	/// alone.
	/// </summary>
	void RestoreWorkbookFocus() {
		if (!IsInEditMode() && IsShapeSet && Control.Focused)
			OwnerWorkbookView.Focus();
	}
	ShapeHostPanel hostPanel;

	/// <summary>
	/// Transparent, double-buffered parent that clips the hosted control to the fencepost bounds.
	/// </summary>
	internal class ShapeHostPanel : Control {
		internal ShapeHostPanel() {
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			BackColor = System.Drawing.Color.Transparent;
			DoubleBuffered = true;
		}
	}
	internal partial class DropDownButtonShape : ShapeControl {
		/// <summary>
		/// The control does not exist until SetMainShape, so Control is null before then. Both size
		/// overrides return buttonSize, making the control a square.
		/// </summary>
		internal DropDownButtonShape(WorkbookViewHost workbookViewHost, ShapeNode.ShapeGeometryFactory geometryFactory, int zOrder) : base(workbookViewHost, geometryFactory, zOrder) { }
		internal DropDownButtonControl DropDown => dropDownButton;
		internal DropDownModel DropDownState => DropDown.GetModel();
		internal override Control Control => dropDownButton;
		internal override int VerticalScrollBarWidth => buttonSize;
		internal override int HorizontalScrollBarHeight => buttonSize;
		internal override bool AllowsSelection => false;
		/// <summary>
		/// The control is created and its drop-down's Closed event wired before base.SetMainShape
		/// adds it to the panel.
		/// </summary>
		internal override void SetMainShape(IShape shape) {
			dropDownButton = new DropDownButtonControl(this, shape);
			dropDownButton.GetDropDown().Closed += dropDown_Closed;
			base.SetMainShape(shape);
		}
		/// <summary>
		/// XForm changes refresh the drop-down's model; General changes only repaint the button.
		/// </summary>
		internal override void OnAppearanceChanged(ShapeUpdateContext context, ShapeViewChanges shapeViewChanges) {
			base.OnAppearanceChanged(context, shapeViewChanges);
			if ((shapeViewChanges & ShapeViewChanges.XForm) != 0)
				RefreshDropDownState();
			if ((shapeViewChanges & ShapeViewChanges.General) != 0)
				dropDownButton.Invalidate();
		}
		/// <summary>
		/// Guards against being called before SetMainShape has created the button.
		/// </summary>
		void RefreshDropDownState() {
			if (dropDownButton != null)
				DropDownState.Refresh();
		}
		/// <summary>
		/// GetCellBounds also fills buttonSize by reference. The square sits at the cell's
		/// bottom-right with a one-pixel inset, but never left of or above the cell's origin.
		/// Example: cell X=100, Right=180, size 16 gives x=max(100,163)=163.
		/// </summary>
		protected override void UpdateFencepost(ShapeViewDef bounds) {
			ShapeViewDef cellBounds = GetCellBounds(true, ref buttonSize);
			var w = buttonSize;
			var h = buttonSize;
			var x = Math.Max(cellBounds.X, cellBounds.Right - w - 1);
			var y = Math.Max(cellBounds.Y, cellBounds.Bottom - h - 1);
			base.UpdateFencepost(new ShapeViewDef(x, y, w, h));
		}
		void dropDown_Closed(object sender, EventArgs e) => RestoreWorkbookFocus();
		DropDownButtonControl dropDownButton;
		/// <summary>
		/// Button edge length, written by GetCellBounds in UpdateFencepost and read by both size
		/// overrides.
		/// </summary>
		int buttonSize;
	}
	internal partial class ButtonShape : ShapeControl {
		/// <summary>
		/// Colors are fixed to system button colors. Clicks are handled as queued UI jobs rather
		/// than directly in the event.
		/// </summary>
		internal ButtonShape(WorkbookViewHost workbookViewHost, ShapeNode.ShapeGeometryFactory geometryFactory, int zOrder) : base(workbookViewHost, geometryFactory, zOrder) {
			button = new Button();
			button.AutoSize = false;
			button.BackColor = SystemColors.Control;
			button.ForeColor = SystemColors.ControlText;
			button.Click += button_Click;
		}
		internal override Control Control => button;
		/// <summary>
		/// On General changes the button takes the shape's text, font, font color and alignment.
		/// GetShapeImpl is passed as the text frame.
		/// </summary>
		internal override void OnAppearanceChanged(ShapeUpdateContext context, ShapeViewChanges shapeViewChanges) {
			base.OnAppearanceChanged(context, shapeViewChanges);
			if ((shapeViewChanges & ShapeViewChanges.General) != 0) {
				UpdateAppearance(textBoxText: true, font: true, fontColor: true);
				button.TextAlign = ButtonContentAlignment(GetShapeImpl());
			}
		}
		/// <summary>
		/// Combines vertical and horizontal alignment into one of nine ContentAlignment values. Any
		/// vertical value other than Top or Bottom maps to Middle, and any horizontal value other
		/// than Left or Right maps to Center.
		/// </summary>
		ContentAlignment ButtonContentAlignment(ITextFrame textFrame) {
			HAlign hAlign = textFrame.HorizontalAlignment;
			switch (textFrame.VerticalAlignment) {
			case VAlign.Top: switch (hAlign) { case HAlign.Left: return ContentAlignment.TopLeft; case HAlign.Right: return ContentAlignment.TopRight; default: return ContentAlignment.TopCenter; }
			case VAlign.Bottom: switch (hAlign) { case HAlign.Left: return ContentAlignment.BottomLeft; case HAlign.Right: return ContentAlignment.BottomRight; default: return ContentAlignment.BottomCenter; }
			default: switch (hAlign) { case HAlign.Left: return ContentAlignment.MiddleLeft; case HAlign.Right: return ContentAlignment.MiddleRight; default: return ContentAlignment.MiddleCenter; }
			}
		}
		void button_Click(object sender, EventArgs e) => QueueShapeUpdate(UiJob.Kind.Click, ButtonClick);
		/// <summary>
		/// The Click action is fired before focus is handed back to the workbook view.
		/// </summary>
		void ButtonClick(UiJob job) {
			FireShapeAction2(ShapeActionType.Click);
			RestoreWorkbookFocus();
		}
		Button button;
	}
	internal partial class CheckBoxShape : ShapeControl {
		/// <summary>
		/// The transparent back color set here is replaced by the shape's fill color on every
		/// appearance change.
		/// </summary>
		internal CheckBoxShape(WorkbookViewHost workbookViewHost, ShapeNode.ShapeGeometryFactory geometryFactory, int zOrder) : base(workbookViewHost, geometryFactory, zOrder) {
			checkBox = new CheckBox();
			checkBox.AutoSize = false;
			checkBox.BackColor = System.Drawing.Color.Transparent;
			checkBox.Padding = new Padding(5, 0, 0, 0); // indent text from box
		}
		internal override Control Control => checkBox;
		/// <summary>
		/// The shape value is read as an integer check state. Indeterminate switches the box to
		/// three-state. The change handler is attached only after this initial state is set, so
		/// setup does not queue a write-back.
		/// </summary>
		internal override void SetMainShape(IShape shape) {
			base.SetMainShape(shape);
			lastCheckState = (int)ShapeValue();
			checkBox.Checked = lastCheckState == (int)CheckState.Checked;
			if (lastCheckState == (int)CheckState.Indeterminate) {
				checkBox.ThreeState = true;
				checkBox.CheckState = CheckState.Indeterminate;
			}
			checkBox.CheckStateChanged += checkBox_CheckStateChanged;
		}
		internal override void OnAppearanceChanged(ShapeUpdateContext context, ShapeViewChanges shapeViewChanges) {
			base.OnAppearanceChanged(context, shapeViewChanges);
			// The fill color is applied on every appearance change, whatever the flags.
			Control.BackColor = SpreadsheetGear.Drawing.Color.GetDrawingColor(ColorConversions.FillColor(Shape.Fill));
			if ((shapeViewChanges & ShapeViewChanges.General) != 0)
				UpdateAppearance(textBoxText: true, font: true, fontColor: false);
			if ((shapeViewChanges & ShapeViewChanges.XForm) != 0)
				UpdateCheckState();
		}
		/// <summary>
		/// Checked and Indeterminate each map to their own flags. Unchecked and any other value map
		/// to unchecked with auto-check on. Indeterminate turns auto-check off.
		/// </summary>
		void UpdateCheckState() {
			bool isChecked;
			bool autoCheck;
			switch ((CheckState)(int)ShapeValue()) {
			case CheckState.Checked: isChecked = true; autoCheck = true; break;
			case CheckState.Unchecked:
			default: isChecked = false; autoCheck = true; break;
			case CheckState.Indeterminate: isChecked = false; autoCheck = false; break;
			}
			Conversions.SetCheckBoxState(checkBox, isChecked, autoCheck, true);
		}
		/// <summary>
		/// The new state is captured before queueing, so the job uses the state from when the event
		/// fired. The value is always written. The action fires and focus returns only when the
		/// state differs from lastCheckState, so repeated identical states notify once.
		/// </summary>
		void checkBox_CheckStateChanged(object sender, EventArgs e) {
			int newState;
			switch (checkBox.CheckState) {
			case CheckState.Checked: newState = (int)CheckState.Checked; break;
			case CheckState.Unchecked:
			default: newState = (int)CheckState.Unchecked; break;
			case CheckState.Indeterminate: newState = (int)CheckState.Indeterminate; break;
			}
			QueueShapeUpdate(UiJob.Kind.CheckChanged, job => {
				JobSync.Wait(job, UserInterfaceUpdateValue(job, newState));
				if (lastCheckState != newState) {
					lastCheckState = newState;
					FireShapeAction2(ShapeActionType.CheckStateChanged);
					RestoreWorkbookFocus();
				}
			});
		}
		CheckBox checkBox;
		/// <summary>
		/// Last state reported through a shape action, seeded from the shape value in SetMainShape.
		/// </summary>
		int lastCheckState;
	}
	/// <summary>
	/// Wraps an application-supplied control. It cannot be selected, and Destroy disposes it with
	/// the panel.
	/// </summary>
	internal class ExistingControlShape : ShapeControl {
		internal ExistingControlShape(WorkbookViewHost workbookViewHost, ShapeNode.ShapeGeometryFactory geometryFactory, Control control, int zOrder) : base(workbookViewHost, geometryFactory, zOrder) {
			existingControl = control;
		}
		internal override Control Control => existingControl;
		internal override bool AllowsSelection => false;
		Control existingControl;
	}
	internal partial class DropDownListShape : ShapeControl {
		/// <summary>
		/// No control exists until SetMainShape builds it from the shape.
		/// </summary>
		internal DropDownListShape(WorkbookViewHost workbookViewHost, ShapeNode.ShapeGeometryFactory geometryFactory, int zOrder) : base(workbookViewHost, geometryFactory, zOrder) {
			_updating = true;
		}
		internal override Control Control => dropDownList;
		internal override int VerticalScrollBarWidth => buttonSize;
		internal override int HorizontalScrollBarHeight => buttonSize;
		internal DropDownControlBase.ListDropDown.DropDownListBox ListBoxControl => dropDownList.GetLayout2();
		internal override bool AllowsSelection => false;
		/// <summary>
		/// The list index is read from the shape's control format before the control is built. Both
		/// handlers are wired before base.SetMainShape adds the control to the view.
		/// </summary>
		internal override void SetMainShape(IShape shape) {
			lastSelectedIndex = ((ShapesCore.ShapeImpl)shape).GetControlFormat().ListIndex;
			dropDownList = new DropDownListControl(this, shape);
			dropDownList.GetDropDown().Closed += dropDown_Closed;
			dropDownList.GetLayout2().SelectedIndexChanged += listBox_SelectedIndexChanged;
			base.SetMainShape(shape);
		}
		/// <summary>
		/// The drop-down list box is a separate control, so it is given the same font explicitly.
		/// </summary>
		internal override void OnAppearanceChanged(ShapeUpdateContext context, ShapeViewChanges shapeViewChanges) {
			base.OnAppearanceChanged(context, shapeViewChanges);
			if ((shapeViewChanges & ShapeViewChanges.General) != 0) {
				UpdateAppearance(textBoxText: false, font: true, fontColor: false);
				ListBoxControl.Font = Control.Font;
			}
			if ((shapeViewChanges & ShapeViewChanges.XForm) != 0)
				ListIndexChanged();
		}
		/// <summary>
		/// _updating is false while shape data is copied in, so the selection handler skips writing
		/// the index back. The finally block restores the flag even if a step throws. Items are
		/// reset on every call. DropDownLines is clamped between 1 and 100. The selection is set
		/// only when it differs.
		/// </summary>
		void ListIndexChanged() {
			_updating = false;
			try {
				var listBox = ListBoxControl;
				listBox.SetItems(GetCore().List);
				var dropDownLines = GetCore().DropDownLines;
				dropDownLines = Utilities.Clamp(1, dropDownLines, 100);
				if (listBox.GetMaxVisibleItems() != dropDownLines)
					listBox.SetMaxVisibleItems(dropDownLines);
				int newSelectedIndex = ShapeListIndex();
				if (listBox.SelectedIndex != newSelectedIndex)
					listBox.SelectedIndex = newSelectedIndex;
			}
			finally {
				_updating = true;
			}
		}
		/// <summary>
		/// The button square is placed just right of the cell, with its bottom one pixel above the
		/// cell's bottom. The list's minimum width spans from the cell's left edge to the button's
		/// right edge. Example: cell X=100, Right=180, size 16 gives x=181 and a minimum width of
		/// 97.
		/// </summary>
		protected override void UpdateFencepost(ShapeViewDef bounds) {
			ShapeViewDef cellBounds = GetCellBounds(true, ref buttonSize);
			var w = buttonSize;
			var h = buttonSize;
			var x = cellBounds.Right + 1;
			var y = Math.Max(cellBounds.Y, cellBounds.Bottom - h - 1);
			ShapeViewDef buttonBounds = new ShapeViewDef(x, y, w, h);
			var minWidth = Math.Max(buttonBounds.Right - cellBounds.X, 0);
			ListBoxControl.SetMinWidth(minWidth);
			base.UpdateFencepost(buttonBounds);
		}
		/// <summary>
		/// Opens the list and reports the request as handled.
		/// </summary>
		internal override bool ShowDropDown() {
			dropDownList.SetDropDownVisible(true);
			return true;
		}
		void dropDown_Closed(object sender, EventArgs e) => RestoreWorkbookFocus();
		void listBox_SelectedIndexChanged(object sender, EventArgs e) => QueueShapeUpdate(UiJob.Kind.SelectionChanged, ListBoxSelectedIndexChanged);
		/// <summary>
		/// Writes the index back only when _updating is true. The last index is updated whenever it
		/// differs.
		/// </summary>
		void ListBoxSelectedIndexChanged(UiJob job) {
			int newSelectedIndex = ListBoxControl.SelectedIndex;
			if (_updating)
				JobSync.Wait(job, UserInterfaceUpdateSelectedIndex(job, newSelectedIndex));
			if (lastSelectedIndex != newSelectedIndex)
				lastSelectedIndex = newSelectedIndex;
		}
		DropDownListControl dropDownList;
		int buttonSize;
		int lastSelectedIndex;
		/// <summary>
		/// Starts true. It is false only while ListIndexChanged copies shape data into the list.
		/// </summary>
		bool _updating;
	}
	internal partial class ComboBoxShape : ShapeControl {
		/// <summary>
		/// DropDownList style allows no typed text. IntegralHeight false keeps the height from
		/// snapping to whole item rows.
		/// </summary>
		internal ComboBoxShape(WorkbookViewHost workbookViewHost, ShapeNode.ShapeGeometryFactory geometryFactory, int zOrder) : base(workbookViewHost, geometryFactory, zOrder) {
			comboBox = new ComboBox();
			comboBox.AutoSize = false;
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox.IntegralHeight = false;
			_firstDropDown = true;
			_updating = true;
		}
		internal override Control Control => comboBox;
		/// <summary>
		/// The control height follows the combo box's preferred height rather than the shape
		/// height.
		/// </summary>
		internal override int VerticalScrollBarWidth => comboBox.PreferredHeight;
		/// <summary>
		/// The wheel stays with the combo box only while it has focus and its list is open.
		/// </summary>
		internal override bool ControlHasFocus => comboBox.ContainsFocus && comboBox.DroppedDown;
		/// <summary>
		/// Handlers are attached after lastSelectedIndex is seeded, so only later changes are
		/// compared with it.
		/// </summary>
		internal override void SetMainShape(IShape shape) {
			base.SetMainShape(shape);
			lastSelectedIndex = ShapeListIndex();
			comboBox.DropDown += comboBox_DropDown;
			comboBox.DropDownClosed += comboBox_DropDownClosed;
			comboBox.SelectedIndexChanged += comboBox_SelectedIndexChanged;
		}
		internal override void OnAppearanceChanged(ShapeUpdateContext context, ShapeViewChanges shapeViewChanges) {
			base.OnAppearanceChanged(context, shapeViewChanges);
			if ((shapeViewChanges & ShapeViewChanges.General) != 0)
				UpdateAppearance(textBoxText: false, font: true, fontColor: false);
			if ((shapeViewChanges & ShapeViewChanges.XForm) != 0)
				ListIndexChanged();
		}
		/// <summary>
		/// Any open list is closed whenever the bounds change, before the control is laid out
		/// again.
		/// </summary>
		protected override void UpdateFencepost(ShapeViewDef bounds) {
			comboBox.DroppedDown = false;
			base.UpdateFencepost(bounds);
		}
		/// <summary>
		/// Items are replaced only when the shape's list differs from the current items. A
		/// replacement resets _firstDropDown so the next open runs the first-open step again.
		/// DropDownLines is clamped between 1 and 100. _updating is false throughout and restored
		/// in finally.
		/// </summary>
		void ListIndexChanged() {
			_updating = false;
			try {
				string[] newItems = GetCore().List;
				if (!Utilities.ListEquals(newItems, comboBox.Items)) {
					_firstDropDown = true;
					comboBox.BeginUpdate();
					comboBox.Items.Clear();
					comboBox.Items.AddRange(newItems);
					comboBox.EndUpdate();
				}
				var dropDownLines = GetCore().DropDownLines;
				dropDownLines = Utilities.Clamp(1, dropDownLines, 100);
				if (comboBox.MaxDropDownItems != dropDownLines)
					comboBox.MaxDropDownItems = dropDownLines;
				int newSelectedIndex = ShapeListIndex();
				if (comboBox.SelectedIndex != newSelectedIndex)
					comboBox.SelectedIndex = newSelectedIndex;
			}
			finally {
				_updating = true;
			}
		}
		/// <summary>
		/// Runs the Conversions.SetListItemsIfChanged step only on the first open after the items
		/// were loaded.
		/// </summary>
		void comboBox_DropDown(object sender, EventArgs e) {
			if (_firstDropDown) {
				Conversions.SetListItemsIfChanged(sender as ComboBox, null);
				_firstDropDown = false;
			}
		}
		void comboBox_DropDownClosed(object sender, EventArgs e) => RestoreWorkbookFocus();
		void comboBox_SelectedIndexChanged(object sender, EventArgs e) => QueueShapeUpdate(UiJob.Kind.SelectionChanged, ComboBoxSelectedIndexChanged);
		/// <summary>
		/// The index is written back only outside ListIndexChanged. SelectedIndexChanged fires only
		/// when the index differs from the last one seen.
		/// </summary>
		void ComboBoxSelectedIndexChanged(UiJob job) {
			int newSelectedIndex = comboBox.SelectedIndex;
			if (_updating)
				JobSync.Wait(job, UserInterfaceUpdateSelectedIndex(job, newSelectedIndex));
			if (lastSelectedIndex != newSelectedIndex) {
				lastSelectedIndex = newSelectedIndex;
				FireShapeAction2(ShapeActionType.SelectedIndexChanged);
			}
		}
		ComboBox comboBox;
		int lastSelectedIndex;
		/// <summary>
		/// _firstDropDown is true until the first open after an item load; _updating works as in
		/// the other list shapes.
		/// </summary>
		bool _firstDropDown, _updating;
	}
	internal partial class GroupBoxShape : ShapeControl {
		internal GroupBoxShape(WorkbookViewHost workbookViewHost, ShapeNode.ShapeGeometryFactory geometryFactory, int zOrder) : base(workbookViewHost, geometryFactory, zOrder) {
			groupBox = new GroupBoxControl();
			groupBox.AutoSize = false;
		}
		/// <summary>
		/// A larger index than the default 0 puts the group box's panel further back in the view's
		/// z-order, so earlier-placed shape panels draw over it.
		/// </summary>
		internal override int ValuePlacementTop => GetCore().GetChildCount() - GetCore().GetChildOffset();
		internal override Control Control => groupBox;
		internal override bool AllowsSelection => false;
		/// <summary>
		/// As a non-scroller, a left mouse-down is always forwarded to the workbook view. With
		/// CanAcceptScrollerMouseWheel false, mouse moves over it are forwarded too.
		/// </summary>
		internal override bool IsScroller => false;
		internal override bool CanAcceptScrollerMouseWheel => false;
		internal override void OnAppearanceChanged(ShapeUpdateContext context, ShapeViewChanges shapeViewChanges) {
			base.OnAppearanceChanged(context, shapeViewChanges);
			if ((shapeViewChanges & ShapeViewChanges.General) != 0)
				UpdateAppearance(textBoxText: true, font: true, fontColor: false);
		}
		GroupBoxControl groupBox;

		/// <summary>
		/// Painted entirely by this class, double-buffered and redrawn on resize. OnPaint uses only
		/// Text and Font, in the Normal state.
		/// </summary>
		internal class GroupBoxControl : System.Windows.Forms.GroupBox {
			internal GroupBoxControl() {
				DoubleBuffered = true;
				SetStyle(ControlStyles.AllPaintingInWmPaint, true);
				SetStyle(ControlStyles.UserPaint, true);
				SetStyle(ControlStyles.ResizeRedraw, true);
			}
			protected override void OnPaint(PaintEventArgs e) => GroupBoxRenderer.DrawGroupBox(e.Graphics, ClientRectangle, Text, Font, System.Windows.Forms.VisualStyles.GroupBoxState.Normal);
		}
	}
	internal partial class LabelShape : ShapeControl {
		/// <summary>
		/// Label clicks are queued and fire a Click action. No focus restore follows.
		/// </summary>
		internal LabelShape(WorkbookViewHost workbookViewHost, ShapeNode.ShapeGeometryFactory geometryFactory, int zOrder) : base(workbookViewHost, geometryFactory, zOrder) {
			label = new Label();
			label.AutoSize = false;
			label.Click += label_Click;
		}
		internal override Control Control => label;
		internal override void OnAppearanceChanged(ShapeUpdateContext context, ShapeViewChanges shapeViewChanges) {
			base.OnAppearanceChanged(context, shapeViewChanges);
			if ((shapeViewChanges & ShapeViewChanges.General) != 0)
				UpdateAppearance(textBoxText: true, font: true, fontColor: false);
		}
		void label_Click(object sender, EventArgs e) => QueueShapeUpdate(UiJob.Kind.Click, LabelClick);
		void LabelClick(UiJob job) {
			FireShapeAction2(ShapeActionType.Click);
		}
		Label label;
	}
	internal partial class ListBoxShape : ShapeControl {
		/// <summary>
		/// IntegralHeight false lets the list fill the exact shape height; the scroll bar is always
		/// shown.
		/// </summary>
		internal ListBoxShape(WorkbookViewHost workbookViewHost, ShapeNode.ShapeGeometryFactory geometryFactory, int zOrder) : base(workbookViewHost, geometryFactory, zOrder) {
			listBox = new ListBox();
			listBox.AutoSize = false;
			listBox.IntegralHeight = false;
			listBox.ScrollAlwaysVisible = true;
			_updating = true;
		}
		internal override Control Control => listBox;
		/// <summary>
		/// The wheel stays with the list box whenever it contains focus.
		/// </summary>
		internal override bool ControlHasFocus => listBox.ContainsFocus;
		internal override void SetMainShape(IShape shape) {
			base.SetMainShape(shape);
			lastSelectedIndex = ShapeListIndex();
			listBox.SelectedIndexChanged += listBox_SelectedIndexChanged;
		}
		internal override void OnAppearanceChanged(ShapeUpdateContext context, ShapeViewChanges shapeViewChanges) {
			base.OnAppearanceChanged(context, shapeViewChanges);
			if ((shapeViewChanges & ShapeViewChanges.General) != 0)
				UpdateAppearance(textBoxText: false, font: true, fontColor: false);
			if ((shapeViewChanges & ShapeViewChanges.XForm) != 0)
				SelectedIndexChanged();
		}
		/// <summary>
		/// Copies the shape's list and index into the control with _updating false, so the change
		/// handler does not write back. Items are replaced only when they differ, and the flag is
		/// restored in finally.
		/// </summary>
		void SelectedIndexChanged() {
			_updating = false;
			try {
				string[] newItems = GetCore().List;
				if (!Utilities.ListEquals(newItems, listBox.Items)) {
					listBox.BeginUpdate();
					listBox.Items.Clear();
					listBox.Items.AddRange(newItems);
					listBox.EndUpdate();
				}
				int newSelectedIndex = ShapeListIndex();
				if (listBox.SelectedIndex != newSelectedIndex)
					listBox.SelectedIndex = newSelectedIndex;
			}
			finally {
				_updating = true;
			}
		}
		void listBox_SelectedIndexChanged(object sender, EventArgs e) => QueueShapeUpdate(UiJob.Kind.SelectionChanged, ListBoxSelectedIndexChanged);
		/// <summary>
		/// Writes the index back only when not syncing, and fires SelectedIndexChanged only for an
		/// index that differs from the last one seen.
		/// </summary>
		void ListBoxSelectedIndexChanged(UiJob job) {
			int newSelectedIndex = listBox.SelectedIndex;
			if (_updating)
				JobSync.Wait(job, UserInterfaceUpdateSelectedIndex(job, newSelectedIndex));
			if (lastSelectedIndex != newSelectedIndex) {
				lastSelectedIndex = newSelectedIndex;
				FireShapeAction2(ShapeActionType.SelectedIndexChanged);
			}
		}
		ListBox listBox;
		int lastSelectedIndex;
		bool _updating;
	}
	internal partial class RadioButtonShape : ShapeControl {
		/// <summary>
		/// Like the check box, it starts transparent and takes the shape's fill color on each
		/// appearance change.
		/// </summary>
		internal RadioButtonShape(WorkbookViewHost workbookViewHost, ShapeNode.ShapeGeometryFactory geometryFactory, int zOrder) : base(workbookViewHost, geometryFactory, zOrder) {
			radioButton = new RadioButton();
			radioButton.AutoSize = false;
			radioButton.BackColor = System.Drawing.Color.Transparent;
			radioButton.Padding = new Padding(5, 0, 0, 0); // indent text from box
		}
		internal override Control Control => radioButton;
		/// <summary>
		/// Only the Checked value maps to checked. The handler is wired after the initial
		/// assignment, so setup queues nothing.
		/// </summary>
		internal override void SetMainShape(IShape shape) {
			base.SetMainShape(shape);
			lastCheckState = (int)ShapeValue();
			radioButton.Checked = lastCheckState == (int)CheckState.Checked;
			radioButton.CheckedChanged += radioButton_CheckedChanged;
		}
		internal override void OnAppearanceChanged(ShapeUpdateContext context, ShapeViewChanges shapeViewChanges) {
			base.OnAppearanceChanged(context, shapeViewChanges);
			Control.BackColor = SpreadsheetGear.Drawing.Color.GetDrawingColor(ColorConversions.FillColor(Shape.Fill));
			if ((shapeViewChanges & ShapeViewChanges.General) != 0)
				UpdateAppearance(textBoxText: true, font: true, fontColor: false);
			if ((shapeViewChanges & ShapeViewChanges.XForm) != 0)
				UpdateCheckState();
		}
		/// <summary>
		/// Passes whether the shape value equals the Checked state to Conversions.SetRadioChecked.
		/// </summary>
		void UpdateCheckState() => Conversions.SetRadioChecked(radioButton, (int)ShapeValue() == (int)CheckState.Checked, true);
		/// <summary>
		/// Maps the radio to Checked or Unchecked, writes it back, and fires CheckStateChanged and
		/// restores focus only for a state that differs from lastCheckState.
		/// </summary>
		void radioButton_CheckedChanged(object sender, EventArgs e) {
			int newState = radioButton.Checked ? (int)CheckState.Checked : (int)CheckState.Unchecked;
			QueueShapeUpdate(UiJob.Kind.CheckChanged, job => {
				JobSync.Wait(job, UserInterfaceUpdateValue(job, newState));
				if (lastCheckState != newState) {
					lastCheckState = newState;
					FireShapeAction2(ShapeActionType.CheckStateChanged);
					RestoreWorkbookFocus();
				}
			});
		}
		RadioButton radioButton;
		int lastCheckState;
	}
	internal partial class ScrollBarShape : ShapeControl {
		/// <summary>
		/// _updating starts true, so user changes are written back except while SetScrollBarRange
		/// runs.
		/// </summary>
		internal ScrollBarShape(WorkbookViewHost workbookViewHost, ShapeNode.ShapeGeometryFactory geometryFactory, int zOrder) : base(workbookViewHost, geometryFactory, zOrder) {
			scrollBar = new ScrollBarControl();
			_updating = true;
		}
		internal override Control Control => scrollBar;
		/// <summary>
		/// lastValue is seeded before the handlers are attached, so only later changes fire
		/// actions.
		/// </summary>
		internal override void SetMainShape(IShape shape) {
			base.SetMainShape(shape);
			lastValue = ShapeValue();
			scrollBar.Scroll += scrollBar_Scroll;
			scrollBar.ValueChanged += scrollBar_ValueChanged;
		}
		internal override void OnAppearanceChanged(ShapeUpdateContext context, ShapeViewChanges shapeViewChanges) {
			base.OnAppearanceChanged(context, shapeViewChanges);
			if ((shapeViewChanges & ShapeViewChanges.XForm) != 0)
				SetScrollBarRange();
		}
		/// <summary>
		/// The shape's limits are truncated to int. A Windows Forms scroll bar's highest reachable
		/// value is Maximum-LargeChange+1, so the page size minus one is added to the maximum.
		/// Example: max 100, page 10 gives Maximum 109, whose top reachable value is 100. _updating
		/// is false during these sets and restored in finally.
		/// </summary>
		void SetScrollBarRange() {
			_updating = false;
			try {
				int max = (int)ShapeMax();
				int min = (int)ShapeMin();
				int smallChange = (int)ShapeSmallIncrement();
				int largeChange = (int)ShapePageIncrement();
				max += largeChange - 1;
				if (scrollBar.Maximum != max)
					scrollBar.Maximum = max;
				if (scrollBar.Minimum != min)
					scrollBar.Minimum = min;
				if (scrollBar.SmallChange != smallChange)
					scrollBar.SmallChange = smallChange;
				if (scrollBar.LargeChange != largeChange)
					scrollBar.LargeChange = largeChange;
				int value = (int)ShapeValue();
				if (scrollBar.Value != value)
					scrollBar.Value = value;
			}
			finally {
				_updating = true;
			}
		}
		/// <summary>
		/// Exceptions raised during the scroll are stored instead of reported, and handled when the
		/// scroll ends.
		/// </summary>
		internal override Task PostExceptionAsync(UiJob job, Exception exception) {
			_exception = exception;
			return CompletedTask.Instance;
		}
		/// <summary>
		/// Only the end of a scroll gesture queues the commit step; the intermediate scroll events
		/// do nothing here.
		/// </summary>
		void scrollBar_Scroll(object sender, ScrollEventArgs eventArgs) {
			if (eventArgs.Type == ScrollEventType.EndScroll) {
				QueueShapeUpdate(UiJob.Kind.EndScroll, ScrollBarScroll);
			}
		}
		void scrollBar_ValueChanged(object sender, EventArgs e) => QueueShapeUpdate(UiJob.Kind.ValueChanged, ScrollBarValueChanged);
		/// <summary>
		/// Commits pending updates, then reports and clears any exception stored during the scroll.
		/// </summary>
		void ScrollBarScroll(UiJob job) {
			JobSync.Wait<bool>(job, CommitUpdatesAsync(job));
			if (_exception != null) {
				JobSync.Wait(job, HandleExceptionAsync(job, _exception));
				_exception = null;
			}
		}
		/// <summary>
		/// Writes the value back outside SetScrollBarRange, and fires ValueChanged only for a value
		/// that differs from lastValue.
		/// </summary>
		void ScrollBarValueChanged(UiJob job) {
			double newValue = scrollBar.Value;
			if (_updating)
				JobSync.Wait(job, UserInterfaceUpdateValue(job, newValue));
			if (lastValue != newValue) {
				lastValue = newValue;
				FireShapeAction2(ShapeActionType.ValueChanged);
			}
		}
		ScrollBarControl scrollBar;
		double lastValue;
		Exception _exception;
		bool _updating;

		/// <summary>
		/// Wheel input is ignored unless the scroll bar holds focus, so the wheel over an unfocused
		/// bar leaves its value unchanged.
		/// </summary>
		internal class ScrollBarControl : VScrollBar {
			protected override void OnMouseWheel(MouseEventArgs e) {
				if (ContainsFocus)
					base.OnMouseWheel(e);
			}
		}
	}
	internal partial class SpinnerShape : ShapeControl {
		/// <summary>
		/// A NumericUpDown stands in for the spin button; its height follows its preferred height.
		/// </summary>
		internal SpinnerShape(WorkbookViewHost workbookViewHost, ShapeNode.ShapeGeometryFactory geometryFactory, int zOrder) : base(workbookViewHost, geometryFactory, zOrder) {
			spinner = new NumericUpDown();
			spinner.AutoSize = false;
		}
		internal override Control Control => spinner;
		internal override int VerticalScrollBarWidth => spinner.PreferredHeight;
		internal override void SetMainShape(IShape shape) {
			base.SetMainShape(shape);
			lastValue = ShapeValue();
			spinner.ValueChanged += spinner_ValueChanged;
		}
		internal override void OnAppearanceChanged(ShapeUpdateContext context, ShapeViewChanges shapeViewChanges) {
			base.OnAppearanceChanged(context, shapeViewChanges);
			if ((shapeViewChanges & ShapeViewChanges.General) != 0)
				UpdateAppearance(textBoxText: false, font: true, fontColor: false);
			if ((shapeViewChanges & ShapeViewChanges.XForm) != 0)
				SetSpinnderRange();
		}
		/// <summary>
		/// Sets the maximum, minimum and increment before the value, so the value is assigned
		/// against the new range. Each cast from double to decimal throws OverflowException for
		/// NaN, infinity or out-of-range values. _updating is false during the sets and restored in
		/// finally.
		/// </summary>
		void SetSpinnderRange() {
			_updating = false;
			try {
				decimal max = (decimal)ShapeMax();
				if (spinner.Maximum != max)
					spinner.Maximum = max;
				decimal min = (decimal)ShapeMin();
				if (spinner.Minimum != min)
					spinner.Minimum = min;
				decimal increment = (decimal)ShapeSmallIncrement();
				if (spinner.Increment != increment)
					spinner.Increment = increment;
				decimal value = (decimal)ShapeValue();
				if (spinner.Value != value)
					spinner.Value = value;
			}
			finally {
				_updating = true;
			}
		}
		/// <summary>
		/// The flag is checked here, before queueing, so value changes made inside SetSpinnderRange
		/// never queue a job.
		/// </summary>
		void spinner_ValueChanged(object sender, EventArgs e) {
			if (_updating)
				QueueShapeUpdate(UiJob.Kind.ValueChanged, SpinnerValueChanged);
		}
		/// <summary>
		/// Writes the value back, then fires ValueChanged and restores focus only for a value that
		/// differs from lastValue.
		/// </summary>
		void SpinnerValueChanged(UiJob job) {
			double newValue = (double)spinner.Value;
			JobSync.Wait(job, UserInterfaceUpdateValue(job, newValue));
			if (lastValue != newValue) {
				lastValue = newValue;
				FireShapeAction2(ShapeActionType.ValueChanged);
				RestoreWorkbookFocus();
			}
		}
		NumericUpDown spinner;
		double lastValue;
		bool _updating;
	}
}
