/*
 * Implements an MDI child form of a WorkbookDesigner that hosts one workbook view and exposes the
 * view's active and selected sheet, range and shapes through 徕. The view is a custom control
 * obtained through the designer's UI manager, or a default WorkbookView. Closing checks the UI
 * manager before going ahead. When one of several windows on a workbook closes, the designer's
 * windows are refreshed once the form has closed. OnLayout keeps a maximized child borderless at
 * the origin, restores saved bounds when it returns to Normal, and sizes the view to the client
 * area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SpreadsheetGear;

#nullable disable

internal partial class WorkbookWindow : Form, 徕
{
  private SpreadsheetGear.Windows.Forms.WorkbookDesigner designer;
  private 廣 view;
  private Control viewControl;
  private bool windowsNeedRefresh;
  private bool closed;
  private bool active;
  private Rectangle savedBounds;
  /// <summary>
  /// Example: FullName "Book1.xlsx" with index 2 and totalSheetCount 3 gives "Book1.xlsx:2". A
  /// count of 1 or less drops the suffix whatever the index is.
  /// </summary>
  internal static string BuildTitle(IWorkbook workbook, int startSheetIndexWhenSingle, int totalSheetCount) => 
    workbook.FullName + (totalSheetCount > 1 ? (":" + startSheetIndexWhenSingle.ToString()) : "");

  /// <summary>
  /// Layout is suspended while InitializeView adds the view to the zero-sized form.
  /// ResumeLayout(false) then skips the immediate layout pass.
  /// </summary>
  internal WorkbookWindow(
    SpreadsheetGear.Windows.Forms.WorkbookDesigner parentWorkbookDesigner,
    IWorkbook workbook,
    int startSheetIndexWhenSingle,
    int totalSheetCount)
  {
    this.designer = parentWorkbookDesigner;
    this.Name = "WorkbookWindow";
    this.MdiParent = (Form) parentWorkbookDesigner;
    this.Text = WorkbookWindow.BuildTitle(workbook, startSheetIndexWhenSingle, totalSheetCount);
    this.SuspendLayout();
    this.Size = new Size(0, 0);
    this.Icon = System.Drawing.Icon.FromHandle(SpreadsheetGear.Windows.Forms.Properties.Resources.document_Image.GetHicon());
    this.InitializeView(workbook);
    this.ResumeLayout(false);
  }

  internal IRange ActiveRange { get => this.View.䫆(); }

  internal ISheet ActiveSheet { get => this.View.䯑(); }

  internal IWorkbook Workbook { get => this.View.䲃(); }

  internal IWorksheet ActiveWorksheet { get => this.View.䴵(); }

  internal IRange SelectedRange { get => this.View.备(); }

  internal SpreadsheetGear.Shapes.IShapeRange SelectedShapes { get => this.View.妹(); }

  internal 廣 View { get => this.view; }

  protected override void Dispose(bool disposing) => base.Dispose(disposing);

  /// <summary>
  /// True when the view object is itself the hosted control, as it is for the default WorkbookView.
  /// </summary>
  private bool ViewIsControl { get => (object) this.View == (object) this.ViewControl; }

  private Control ViewControl { get => this.viewControl; }

  private 爂 UIManager { get => this.designer.UIManager; }

  /// <summary>
  /// Only ControlKind.Custom asks the UI manager's 늬 to fill view and obj. If that call throws, the
  /// designer's ControlType becomes Standard, so windows created later skip the custom path. If obj
  /// is still null, a new WorkbookView serves as both the view and the control and replaces any
  /// view 늬 may have set.
  /// </summary>
  private void InitializeView(IWorkbook workbook)
  {
    object obj = (object) null;
    try
    {
      ControlKind controlType = this.designer.ControlType;
      if (controlType == ControlKind.Custom)
        this.UIManager.__n8ef59e451053c3625cb5d1c4().늬(controlType, true, workbook, ref this.view, ref obj);
    }
    catch
    {
      this.designer.ControlType = ControlKind.Standard;
    }
    if (obj == null)
    {
      SpreadsheetGear.Windows.Forms.WorkbookView workbookView = new SpreadsheetGear.Windows.Forms.WorkbookView(workbook);
      this.view = (廣) workbookView;
      obj = (object) workbookView;
    }
    this.viewControl = obj as Control;
    this.ViewControl.Name = "workbookView";
    this.ViewControl.TabIndex = 0;
    this.View.AllowWorkbookDesigner = false;
    this.View.㠀(false);
    this.Controls.Add(this.ViewControl);
  }

  /// <summary>
  /// active is read by OnLayout, so only the window that currently has focus writes its state into
  /// settings.
  /// </summary>
  protected override void OnActivated(EventArgs e)
  {
    base.OnActivated(e);
    this.active = true;
  }

  protected override void OnDeactivate(EventArgs e)
  {
    base.OnDeactivate(e);
    this.active = false;
  }

  /// <summary>
  /// For a user close or a close caused by the MDI parent, and only when the UI manager's
  /// __nc7445d8d9791d5c6b618d16d returns true, a job is queued whose callback sets Cancel. The
  /// check that follows sees that Cancel only if the callback ran before QueueCloseJob returned.
  /// </summary>
  protected override void OnFormClosing(FormClosingEventArgs e)
  {
    CloseReason closeReason = e.CloseReason;
    if ((closeReason == CloseReason.MdiFormClosing || closeReason == CloseReason.UserClosing) && ((㙃) this.UIManager).__nc7445d8d9791d5c6b618d16d())
    {
      this.QueueCloseJob(job => e.Cancel = !㑹.__nd3d5aef8d9089b9a45e08a37<bool>(job, this.UIManager.__nc4a40ea8fe35627476f7f8cb().__nbc987b8a2ef6c371173c3c4c(job)));
    }
    // MDI-parent closes skip this check. Otherwise, the only window on its workbook is cancelled
    // unless the UI manager call on the workbook yields true, and one of several windows only
    // marks the windows for refresh in OnFormClosed.
    if (!e.Cancel && e.CloseReason != CloseReason.MdiFormClosing)
    {
      IWorkbook workbook = this.Workbook;
      var windows = this.designer.GetWindows(workbook);
      if (windows.Count == 1)
        e.Cancel = !㑹.__nd3d5aef8d9089b9a45e08a37<bool>(this.UIManager.__nd3d5aef8d9089b9a45e08a37(workbook));
      else if (windows.Count > 1)
        this.windowsNeedRefresh = true;
    }
    base.OnFormClosing(e);
  }

  /// <summary>
  /// closed is set after the base call, so 徕.Ⳡ reports true from here on. The designer's windows
  /// are invalidated, then validated, while the designer lock is held, and finally releases the
  /// lock even if validation throws.
  /// </summary>
  protected override void OnFormClosed(FormClosedEventArgs e)
  {
    base.OnFormClosed(e);
    this.closed = true;
    if (!this.windowsNeedRefresh)
      return;
    this.windowsNeedRefresh = false;
    this.designer.GetLock();
    try
    {
      this.designer.InvalidateWindows();
      this.designer.ValidateWindows();
    }
    finally
    {
      this.designer.ReleaseLock();
    }
  }

  protected override void OnShown(EventArgs e)
  {
    base.OnShown(e);
    ((IFocusTarget) this.View).㤋();
  }

  internal Rectangle SavedBounds { get => this.savedBounds; set => this.savedBounds = value; }

  protected override void OnLayout(LayoutEventArgs levent)
  {
    base.OnLayout(levent);
    FormWindowState windowState = this.WindowState;
    if (windowState == FormWindowState.Normal)
    {
      if (this.FormBorderStyle != FormBorderStyle.Sizable)
        this.FormBorderStyle = FormBorderStyle.Sizable;
      if (!this.SavedBounds.IsEmpty)
      {
        this.Bounds = this.SavedBounds;
        this.SavedBounds = Rectangle.Empty;
      }
    }
    else if (windowState == FormWindowState.Maximized)
    {
      // RestoreBounds is saved on maximize so that the Normal branch can apply it once and then
      // clear it. An empty SavedBounds means there is nothing to restore.
      this.SavedBounds = this.RestoreBounds;
      if (this.FormBorderStyle != FormBorderStyle.None)
        this.FormBorderStyle = FormBorderStyle.None;
      // A maximized child that is not at (0,0) is briefly set to Normal, moved to the origin and
      // maximized again.
      if (this.Location != Point.Empty)
      {
        this.WindowState = FormWindowState.Normal;
        this.Location = Point.Empty;
        this.WindowState = FormWindowState.Maximized;
      }
    }
    else if (this.FormBorderStyle != FormBorderStyle.Sizable)
      this.FormBorderStyle = FormBorderStyle.Sizable;
    if (this.ViewControl != null)
      this.ViewControl.Size = this.ClientRectangle.Size;
    // Only the active window writes WindowState into Settings.Default, so inactive children being
    // laid out do not overwrite it.
    if (!this.active)
      return;
    SpreadsheetGear.Windows.Forms.Properties.Settings.Default.WorkbookWindowWindowState = this.WindowState;
  }

  private void QueueCloseJob(Action<UiJob> callback) => this.View.㢲(UiJob.__nd3d5aef8d9089b9a45e08a37.Immediate, callback);

  IRange 徕.__n3dbd8a0ced0f8fcadc81d608 { get => this.ActiveRange; }

  ISheet 徕.__n9139585261fde91a8abefa0e { get => this.ActiveSheet; }

  IWorkbook 徕.__nbc987b8a2ef6c371173c3c4c { get => this.Workbook; }

  IWorksheet 徕.__nbc0b6466571a030ee443aeda { get => this.ActiveWorksheet; }

  IRange 徕.Ⱞ { get => this.SelectedRange; }

  SpreadsheetGear.Shapes.IShapeRange 徕.ⲇ { get => this.SelectedShapes; }

  bool 徕.Ⳡ { get => this.closed; }

  廣 徕.__nb1fc52e581a17bb45e0b942f { get => this.View; }

  void 徕.__nc7445d8d9791d5c6b618d16d() => this.Activate();

  void 徕.__n9585c29cb665133719204cff() => this.Close();
}
#nullable restore
