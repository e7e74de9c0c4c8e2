/*
 * Opens the spreadsheet UI's dialogs and designer windows for a 爂 instance that SetUiManager
 * stores. SetUiManager has to run before any member that reads UIManager, CommandManager or
 * WorkbookSet, because each of those reads through the stored field. FindHost and GetOwnerWindow
 * climb the Control parent chain, one to find a 孩 child and the other to find an owner window.
 * ShowSaveAs hands OnSaveAsFileOk to 艙.aac as a CancelEventHandler, and that handler builds and
 * runs a SaveWorkbookAsCommand. The other Show methods create a PasswordDialog, AboutDialog or
 * WorkbookDesigner, show it and return its outcome.
 */
using 床 = SpreadsheetGear.Shapes.床;
using System.Windows.Forms;
using SpreadsheetGear;

#nullable disable

internal partial class DialogService
{
  /// <summary>
  /// Null until SetUiManager assigns it, and every private property at the end of the class
  /// dereferences it.
  /// </summary>
  private 爂 uiManager;

  internal void SetUiManager(爂 uiManager) => this.uiManager = uiManager;

  /// <summary>
  /// Each dialog and explorer type is passed once to ComponentRegistry, in the static constructor, before any
  /// instance exists.
  /// </summary>
  static DialogService()
  {
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (RENNOTIA.Windows.Forms.AboutDialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (RENNOTIA.Windows.Forms.AutoFilterCustomDialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (RENNOTIA.Windows.Forms.AutoFilterTop10Dialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (AutoShapeDialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (RENNOTIA.Windows.Forms.ColumnWidthDialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (RENNOTIA.Windows.Forms.DataSeriesDialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (RENNOTIA.Windows.Forms.DeleteCellsDialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (RENNOTIA.Windows.Forms.FindReplaceDialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (RENNOTIA.Windows.Forms.GoalSeekDialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (RENNOTIA.Windows.Forms.GotoDialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (RENNOTIA.Windows.Forms.GroupDialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (RENNOTIA.Windows.Forms.InsertCellsDialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (RENNOTIA.Windows.Forms.OptionsDialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (PasswordDialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (RENNOTIA.Windows.Forms.PasteSpecialDialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (RENNOTIA.Windows.Forms.RowHeightDialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (RENNOTIA.Windows.Forms.SheetProtectionDialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (RENNOTIA.Windows.Forms.StandardWidthDialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (rz));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (RENNOTIA.Windows.Forms.UngroupDialog));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (SpreadsheetGear.Windows.Forms.RangeExplorer));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (SpreadsheetGear.Windows.Forms.ChartExplorer));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (SpreadsheetGear.Windows.Forms.ShapeExplorer));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (RENNOTIA.Windows.Forms.SortExplorer));
    ComponentRegistry.__nbc987b8a2ef6c371173c3c4c(typeof (SpreadsheetGear.Windows.Forms.WorkbookExplorer));
  }

  /// <summary>
  /// Searches only the direct children of obj and returns the first child that is a 孩; if none is
  /// found it repeats on the parent, so the search climbs toward the top. It returns null once obj
  /// is not a Control, and that includes the null Parent reached above the root.
  /// </summary>
  internal 孩 FindHost(object obj)
  {
    if (obj is Control control)
    {
      Control.ControlCollection controls = control.Controls;
      for (int index = 0; index < controls.Count; ++index)
      {
        Control control1 = controls[index];
        if ((object) control1 is 孩)
          return (孩) (object) control1;
      }
      return this.FindHost((object) control.Parent);
    }
    return (孩) null;
  }

  /// <summary>
  /// Null input gives null. For a Control the top-level control is preferred. Any other object is
  /// used directly if it implements IWin32Window; otherwise it is passed to the UI manager's 뇺, and
  /// the result is null when 뇺 does not return an IWin32Window.
  /// </summary>
  internal IWin32Window GetOwnerWindow(object o)
  {
    IWin32Window win32Window = (IWin32Window) null;
    if (o != null)
    {
      if (o is Control control)
      {
        win32Window = (IWin32Window) control.TopLevelControl;
        if (win32Window == null)
        {
          // The loop stops at the first WorkbookView, which can be the starting control itself, or
          // at the root. A control that is not inside any top-level control therefore gets its
          // nearest enclosing view, or its root, as owner.
          for (; !(control is SpreadsheetGear.Windows.Forms.WorkbookView) && control.Parent != null; control = control.Parent)
          {
          }
          win32Window = (IWin32Window) control;
        }
      }
      else
      {
        win32Window = o as IWin32Window;
        if (win32Window == null)
          win32Window = this.UIManager.__n8ef59e451053c3625cb5d1c4().뇺(o) as IWin32Window;
      }
    }
    return win32Window;
  }

  /// <summary>
  /// The workbook's current Name and FileFormat seed the call. wsh is passed as the last argument
  /// because OnSaveAsFileOk expects to find it in the dialog's Tag.
  /// </summary>
  internal ㅥ ShowSaveAs(㒆 wsh)
  {
    IWorkbook workbook = wsh.__nd3d5aef8d9089b9a45e08a37();
    string name = workbook.Name;
    FileFormat fileFormat = workbook.FileFormat;
    return 艙.aac(new System.ComponentModel.CancelEventHandler(this.OnSaveAsFileOk), name, fileFormat, (object) wsh);
  }

  /// <summary>
  /// Expects sender to be a SaveFileDialog whose Tag holds a 㒆. With any other sender or Tag, the
  /// casts or the call that follows them fail.
  /// </summary>
  private void OnSaveAsFileOk(object sender, System.ComponentModel.CancelEventArgs saveFileDialogCancelEventArgs)
  {
    SaveFileDialog saveFileDialog = (SaveFileDialog) sender;
    㒆 tag = (㒆) ((CommonDialog) saveFileDialog).Tag;
    IWorkbook workbook1 = tag.__nd3d5aef8d9089b9a45e08a37();
    // The file format comes only from the 1-based FilterIndex, so the filter entry the user picked
    // decides the format, not the extension typed into FileName.
    FileFormat filterIndex = 伾.__nd3d5aef8d9089b9a45e08a37(((FileDialog) saveFileDialog).FilterIndex);
    string fileName = ((FileDialog) saveFileDialog).FileName;
    bool keepOpenAfterSaveAs = tag.__nd4fe012e34da90638e4e5613();
    SpreadsheetGear.Commands.Command command = (SpreadsheetGear.Commands.Command) new 㩢.SaveWorkbookAsCommand(workbook1, filterIndex, fileName, keepOpenAfterSaveAs);
    // When Execute returns false, Cancel is set to true, which tells the dialog not to accept the
    // chosen file.
    if (!this.CommandManager.Execute(command))
      saveFileDialogCancelEventArgs.Cancel = true;
  }

  /// <summary>
  /// Returns true only when the DialogResult returned by 艙.aac is OK; every other result gives
  /// false.
  /// </summary>
  internal bool ShowAbout(object parentWin)
  {
    RENNOTIA.Windows.Forms.AboutDialog aboutDialog = new RENNOTIA.Windows.Forms.AboutDialog(this.WorkbookSet);
    return 艙.aac(this.UIManager, parentWin, (Form) aboutDialog) == DialogResult.OK;
  }

  /// <summary>
  /// Always shows a PasswordDialog. title becomes its label, showRecalcCtrl sets whether the
  /// confirm field is visible, and changeType with pid adds a validator. The result comes from
  /// GetDialogResult, not from the ignored return value of 艙.aac. returnValue is null whenever
  /// HasPasswordText is false.
  /// </summary>
  internal ㅥ ShowDialogWithResult(UiJob pid, object dialogParent, 㴪 changeType, string title, bool showRecalcCtrl, out string returnValue)
  {
    PasswordDialog passwordDialog = new PasswordDialog(((㙃) this.UIManager).__nd3d5aef8d9089b9a45e08a37);
    passwordDialog.SetPasswordLabelText(title);
    passwordDialog.SetConfirmVisible(showRecalcCtrl);
    passwordDialog.AddValidator(changeType, pid);
    艙.aac(this.UIManager, dialogParent, (Form) passwordDialog);
    ㅥ dialogResult = (ㅥ)passwordDialog.GetDialogResult();
    returnValue = passwordDialog.HasPasswordText() ? passwordDialog.GetPassword() : (string) null;
    // Runs only after the password has been copied into returnValue, so the dialog keeps no
    // password once this method returns.
    passwordDialog.ClearPasswords();
    return dialogResult;
  }

  /// <summary>
  /// Reuses the designer that 敾 returns when there is one. Only a newly created designer gets a
  /// start location, a ControlType and a Show call, so modal and showInTaskbar have no effect on a
  /// reused designer. A new modal designer returns as soon as ShowDialog ends, so obj is ignored in
  /// that case. In every other case obj decides which window, if any, is activated.
  /// </summary>
  internal 床 ShowWorkbookDesigner(
    UiJob pid,
    廣 viewType,
    object dialogParent,
    object obj,
    bool modal = false,
    bool showInTaskbar = true,
    bool inShowWorkbookDesigner = false)
  {
    SpreadsheetGear.Windows.Forms.WorkbookDesigner workbookDesigner = (SpreadsheetGear.Windows.Forms.WorkbookDesigner) (object) ((㙃) this.UIManager).敾();
    徕 window = (徕) null;
    if (workbookDesigner == null)
    {
      workbookDesigner = new SpreadsheetGear.Windows.Forms.WorkbookDesigner(this.WorkbookSet);
      鄀 sizeSubset = viewType.帾();
      workbookDesigner.SetRelativeStartLocation(sizeSubset.__nc7445d8d9791d5c6b618d16d(), sizeSubset.__nb1fc52e581a17bb45e0b942f());
      workbookDesigner.ControlType = viewType.冺();
      // If dialogParent is not an IWin32Window, the designer is shown without an owner.
      IWin32Window win32Window = dialogParent as IWin32Window;
      if (modal)
      {
        if (workbookDesigner.ShowInTaskbar != showInTaskbar)
          workbookDesigner.ShowInTaskbar = showInTaskbar;
        if (win32Window == null)
          workbookDesigner.ShowDialog();
        else
          ((Form) workbookDesigner).ShowDialog(win32Window);
        return (床) workbookDesigner;
      }
      if (win32Window == null)
        ((Control) workbookDesigner).Show();
      else
        workbookDesigner.Show(win32Window);
    }
    if (obj is ISheet sheet)
    {
      bool flag = true;
      // A hidden sheet is made visible only if the user answers OK. On Cancel, window stays null
      // and nothing is activated.
      if (sheet.Visible == SheetVisibility.Hidden)
      {
        flag = this.UIManager.__nd3d5aef8d9089b9a45e08a37("The sheet will be unhidden in order to display it in the Workbook Designer.", __n26105a95c99d4febb64daa02.OKCancel) == ㅥ.OK;
        if (flag)
          sheet.Visible = SheetVisibility.Visible;
      }
      if (flag)
      {
        // The scan takes the first window whose workbook's Sheets contain the sheet and stops
        // there. That window's view is called with (pid, sheet, true), and the result goes to 㑹
        // before the window is remembered.
        System.Collections.Generic.List<徕> windows = [.. workbookDesigner.GetWindows(sheet.Workbook)];
        for (int index = 0; index < windows.Count; ++index)
        {
          徕 candidate = windows[index];
          if (candidate.__nbc987b8a2ef6c371173c3c4c.Sheets.Contains(sheet))
          {
            㑹.__nd3d5aef8d9089b9a45e08a37(pid, ((コ) candidate.__nb1fc52e581a17bb45e0b942f).䄊().__nd3d5aef8d9089b9a45e08a37(pid, sheet, true));
            window = candidate;
            break;
          }
        }
      }
    }
    else if (obj is IWorkbook)
      window = workbookDesigner.GetFirstWindow(obj as IWorkbook);
    // The designer form is activated before the child window. The child's
    // __nc7445d8d9791d5c6b618d16d is the member WorkbookWindow implements as Activate.
    if (window != null)
    {
      workbookDesigner.Activate();
      window.__nc7445d8d9791d5c6b618d16d();
    }
    return (床) workbookDesigner;
  }

  /// <summary>
  /// Sets the static 緡.㓟 to true, then loads filename into a new workbook set that uses the current
  /// culture. The lock is released in finally, so a failed load does not leave the set locked, but
  /// the exception still escapes and no designer is shown. The returned designer has already been
  /// closed, because ShowDialog returns only after the form closes.
  /// </summary>
  internal 床 OpenWorkbookDesigner(string filename)
  {
    緡.㓟 = true;
    IWorkbookSet workbookSet = SpreadsheetGear.Factory.GetWorkbookSet(System.Globalization.CultureInfo.CurrentCulture);
    俰 loader = new 俰(workbookSet);
    workbookSet.GetLock();
    try
    {
      loader.__nd3d5aef8d9089b9a45e08a37(filename);
    }
    finally
    {
      workbookSet.ReleaseLock();
    }
    SpreadsheetGear.Windows.Forms.WorkbookDesigner workbookDesigner = new SpreadsheetGear.Windows.Forms.WorkbookDesigner(workbookSet)
    {
      ControlType = ControlKind.Custom,
      ShowInTaskbar = false
    };
    workbookDesigner.ShowDialog();
    return (床) workbookDesigner;
  }

  /// <summary>
  /// CommandManager and WorkbookSet both come from the stored UI manager. WorkbookSet also needs
  /// that manager to be a 㙃, or the cast throws.
  /// </summary>
  private SpreadsheetGear.Commands.CommandManager CommandManager { get => this.UIManager.㙃(); }

  private 爂 UIManager { get => this.uiManager; }

  private IWorkbookSet WorkbookSet { get => ((㙃) this.UIManager).__nd3d5aef8d9089b9a45e08a37; }
}
#nullable restore
