/*
 * Provides an MDI spreadsheet designer form whose child windows each show a workbook from one
 * shared workbook set. All public constructors funnel into the private one, which builds the form,
 * takes the MdiClient from the Controls collection and then calls Init under the workbook-set lock
 * to create the UI manager and the helper objects. Active cell, sheet, workbook and selection are
 * all read from whichever MDI child is active, and return null when there is none. Menu handlers
 * either build commands from ActiveValidator addresses and pass them to Execute, open dialogs
 * through ShowDialog, or run selection-manager work through WithUIJobAndLock.
 */
using IUIManager = SpreadsheetGear.Advanced.IUIManager;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Security.Principal;
using SpreadsheetGear;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Printing;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Windows.Forms.Properties;

namespace SpreadsheetGear.Windows.Forms
{
  /// <summary>
  /// The WorkbookDesigner class provides a highly capable spreadsheet designer.
  /// </summary>
  public partial class WorkbookDesigner : Form, IWorkbookDesignerHost, IWorkbookDesignerCommands, IDesignerSurface, IFocusTarget
  {
    /// <summary>
    /// Returns true when a MdiClient has been assigned from the Controls collection.
    /// </summary>
    internal bool HasMdiClient 
    { 
      // Non-null only after the private constructor has taken the MdiClient from Controls.
      get { return this.MdiClient != null; }
    }

    /// <summary>
    /// Returns <c>true</c> once the MdiClient has been assigned.
    /// </summary>
    internal bool IsInitializedComponent
    { 
      // Uses the same test as HasMdiClient, so both turn true together once the constructor has
      // assigned MdiClient.
      get { return this.MdiClient != null; }
    }

    /// <summary>
    /// Default constructor for the WorkbookDesigner class. A workbook set will be 
    /// created for use by this WorkbookDesigner.
    /// </summary>
    public WorkbookDesigner()
      : this(null as IWorkbookSet, null as string[])
    {
    }

    /// <summary>
    /// Constructor for the WorkbookDesigner class. A workbook set will be
    /// created for use by this WorkbookDesigner.
    /// </summary>
    /// <param name="filenames">
    /// An array of strings corresponding to the full path to one or more files to be
    /// opened.</param>
    public WorkbookDesigner(string[] filenames)
      : this(null as IWorkbookSet, filenames)
    {
    }

    /// <summary>
    /// Constructor for the WorkbookDesigner class.  This WorkbookDesigner
    /// will display the Workbooks in the WorkbookSet specified by the 
    /// workbookSet parameter when it is opened.
    /// </summary>
    /// <param name="workbookSet">
    /// The WorkbookSet containing the Workbooks to be displayed when the 
    /// WorkbookDesigner is opened.
    /// </param>
    public WorkbookDesigner(IWorkbookSet workbookSet)
      : this(workbookSet, null as string[])
    {
    }

    /// <summary>
    /// Reuses the workbook set of an existing view; after the chained constructor has run, the
    /// view's control type is copied onto this designer.
    /// </summary>
    internal WorkbookDesigner(WorkbookViewBase workbookView)
      : this((IWorkbookSet)workbookView.GetWorkbookSet(), null as string[])
    {
      this.ControlType = workbookView.GetControlType();
    }

    private WorkbookDesigner(IWorkbookSet workbookSet, string[] filenames)
    {
      // Shared constructor: only the workbookSet argument decides whether a new set is created and
      // whether Init runs in application mode.
      this.RelativeStartLocation = Point.Empty;
      Factory.CheckFramework();
      
      // Only a non-null array, even an empty one, marks files as specified in StartupOptions.
      if (filenames != null)
        StartupOptions.FilesSpecified = true;

      // The list must exist before AddFiles, and before Init, which calls AddFiles again and reads
      // _filenames.Count.
      _filenames = new List<string>();
      this.AddFiles(filenames);

      // InitializeComponent must run first, because the next steps use menuStrip, formulaBar and
      // the Controls collection that it populates.
      InitializeComponent();
      InitializeHighDpi();
   
      menuStrip.Renderer = new ColorMenuRenderer(this);

      // The cast assumes that the last control added to Controls is the MdiClient; any other type
      // there makes the cast throw.
      this.MdiClient = (MdiClient)this.Controls[this.Controls.Count - 1];
      // Hooks DPI change notifications on the MdiClient before ResizeToolStripIcons runs.
      this.MdiClient.DpiChangedBeforeParent += MdiClient_DpiChangedBeforeParent;
      this.MdiClient.DpiChangedAfterParent += MdiClient_DpiChangedAfterParent;
      this.ResizeToolStripIcons();

      this.MdiClient.Dock = DockStyle.None;
      this.MdiClient.Anchor = AnchorStyles.None;

      // With no set supplied, a set for the current culture is created and Init runs in
      // application mode (true); a caller's set runs with false.
      if (workbookSet == null)
      {
        workbookSet = Factory.GetWorkbookSet(CultureInfo.CurrentCulture);
        Init(workbookSet, true);
      }
      else
        Init(workbookSet, false);
    }

    /// <summary>
    /// Runs once per type before any instance is built, so DesignerUIManager is initialized before
    /// Init calls DesignerUIManager.Create.
    /// </summary>
    static WorkbookDesigner()
    {
      DesignerUIManager.EnsureInitialized();
    }

    /// <summary>
    /// All setup runs while holding the workbook-set lock; the finally block releases it even if a
    /// step throws.
    /// </summary>
    private void Init(IWorkbookSet workbookSet, bool application)
    {
      workbookSet.GetLock();
      try
      {
        // Must come first: UIManager, ActiveWorkbookSet and AltStartupPath all go through
        // _uiManager and would fail before it is assigned.
        _uiManager = DesignerUIManager.Create(workbookSet);
        this.UIManager.SetApplication(application);

        _recentFileList = new RecentFileMenu(RecentFile_Click, fileMenu);
        _integration = new DialogService();
        _dialogManagerDelegate = new WorkbookDesignerDialogDelegate(this);

        // Settings are loaded before the alternate startup path is read, and that path's files are
        // added after the constructor's own files.
        this.LoadSettings();
        this.AddFiles(this.AltStartupPath);
      
        // A blank startup workbook is added only in application mode when no file has been queued.
        // For example, a designer built with no set and no filenames gets one.
        if (application && _filenames.Count == 0)
          _startUpWorkbook = workbookSet.Workbooks.Add();

        formulaBar.Border = false;
        // Refreshes command, window and undo state once the UI manager and the settings are in
        // place, before RaiseInitialized reports the designer to listeners.
        this.InvalidateCommands();
        this.InvalidateWindows();
        this.InvalidateUndo();

        this.UIManager.RaiseInitialized(this);
        _menuOpenedCount = 0;
      }
      finally
      {
        workbookSet.ReleaseLock();
      }
    }

    /// <summary>
    /// The currently active cell (if any).
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IRange ActiveCell
    {
      // Null when no MDI child is active; otherwise taken from the active window.
      get
      {
        var window = this.ActiveWindow;
        return window == null ? null : window.GetActiveCell();
      }
    }

    /// <summary>
    /// The sheet of the active window (if any)
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ISheet ActiveSheet
    {
      get
      {
        var window = this.ActiveWindow;
        return window == null ? null : window.GetActiveSheet();
      }
    }

    /// <summary>
    /// The workbook of the active window (if any).
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IWorkbook ActiveWorkbook
    {
      get
      {
        var window = this.ActiveWindow;
        return window == null ? null : window.GetActiveWorkbook();
      }
    }

    /// <summary>The workbook set for this designer.</summary>    
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IWorkbookSet ActiveWorkbookSet
    {
      // Always comes from the UI manager, so it is valid only after Init has assigned _uiManager.
      get { return ((IUIManager)this.UIManager).ActiveWorkbookSet; }
    }

    /// <summary>
    /// The worksheet of the active window (if any)
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IWorksheet ActiveWorksheet
    {
      get
      {
        var window = this.ActiveWindow;
        return window == null ? null : window.GetActiveWorksheet();
      }
    }

    /// <summary>
    /// The range selection of the active window (if any).
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IRange RangeSelection
    {
      get
      {
        var window = this.ActiveWindow;
        return window == null ? null : window.GetRangeSelection();
      }
    }

    /// <summary>
    /// The shape selection of the active window (if any).
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IShapeRange ShapeSelection
    {
      get
      {
        var window = this.ActiveWindow;
        return window == null ? null : window.GetShapeSelection();
      }
    }

    internal CommandValidator ActiveValidator
    {
      // Many handlers use this validator to get the current workbook, sheet and range address that
      // they turn into commands.
      get { return this.CommandManager.ActiveValidator; }
    }

    internal WorkbookWindowBase ActiveWindow
    {
      // Cast of ActiveMdiChild; null when no child is active, and an invalid cast if the active
      // child is not a WorkbookWindowBase.
      get { return (WorkbookWindowBase)this.ActiveMdiChild; }
    }

    internal WorkbookViewBase ActiveWorkbookView
    {
      get
      {
        var window = this.ActiveWindow;
        return window == null ? null : window.GetWorkbookView();
      }
    }

    internal string AltStartupPath
    {
      get { return this.ActiveWorkbookSet.AltStartupPath; }
      set { this.ActiveWorkbookSet.AltStartupPath = value; }
    }

    internal SpreadsheetGear.Commands.CommandManager CommandManager
    {
      get { return this.UIManager.GetCommandManager(); }
    }

    internal string DefaultFontName
    {
      get { return Settings.Default.DefaultFontName; }
      // "Default" is stored in settings but not pushed to the workbook set; any other name is
      // stored and also applied to the set.
      set
      {
        Settings.Default.DefaultFontName = value;
        if (!value.Equals("Default"))
          this.ActiveWorkbookSet.DefaultFontName = value;
      }
    }

    internal string DefaultFontSize
    {
      get { return Settings.Default.DefaultFontSize; }
      // "Default" is stored as is. Other text is stored and applied only if it parses as a number
      // under the UI manager's locale; text that does not parse leaves both values unchanged. For
      // example, "11" sets the set's size to 11.0.
      set
      {
        if (value.Equals("Default"))
          Settings.Default.DefaultFontSize = value;
        else
        {
          double size;
          if (UserInterface.TryParseDouble(this.Locale, value, out size))
          {
            Settings.Default.DefaultFontSize = value;
            this.ActiveWorkbookSet.DefaultFontSize = size;
          }
        }
      }
    }

    internal DesignerDialogManager DialogManager
    {
      get { return this.UIManager.GetDialogManager(); }
    }

    internal IDialogManagerDelegate DialogManagerDelegate { get { return _dialogManagerDelegate; } }

    /// <summary>
    /// Each read reattaches the current UI manager to the shared DialogService before returning it.
    /// </summary>
    internal DialogService Integration
    {
      get
      {
        _integration.SetUiManager(this.UIManager);
        return _integration;
      }
    }

    internal RecentFileMenu RecentFileList
    {
      get { return _recentFileList; }
    }

    internal int RecentFileListMaxEntries
    {
      // Forwards to the recent-file menu that Init creates.
      get { return this.RecentFileList.GetMaxCount(); }
      set { this.RecentFileList.SetMaxCount(value); }
    }

    internal DesignerSelectionManager SelectionManager
    {
      get { return this.UIManager.GetSelectionManager(); }
    }

    internal int SheetsInNewWorkbook
    {
      get { return this.ActiveWorkbookSet.SheetsInNewWorkbook; }
      set { this.ActiveWorkbookSet.SheetsInNewWorkbook = value; }
    }

    internal DesignerUIManager UIManager { get { return _uiManager; } }

    internal LocaleInfo Locale
    {
      get { return ((IUIManager)this.UIManager).GetLocale(); }
    }

    internal int UndoLimit
    {
      get { return this.CommandManager.UndoLimit; }
      set { this.CommandManager.UndoLimit = value; }
    }

    /// <summary>
    /// Paired with ReleaseLock in try/finally blocks in this class, so the workbook-set lock is
    /// released even when the guarded code throws.
    /// </summary>
    internal void GetLock()
    {
      this.ActiveWorkbookSet.GetLock();
    }

    internal void ReleaseLock()
    {
      this.ActiveWorkbookSet.ReleaseLock();
    }

    /// <summary>
    /// Returns the MDI children in MdiChildren order, leaving out report preview windows.
    /// </summary>
    internal List<WorkbookWindowBase> GetWindows()
    {
      List<WorkbookWindowBase> windows = new List<WorkbookWindowBase>();

      foreach (WorkbookWindowBase window in this.MdiChildren)
      {
        if (!window.IsReportPreview())
          windows.Add(window);
      }

      return windows;
    }

    /// <summary>
    /// Null workbook yields an empty list; otherwise only non-preview windows whose active workbook
    /// is that exact instance are kept.
    /// </summary>
    internal List<WorkbookWindowBase> GetWindows(IWorkbook workbook)
    {
      List<WorkbookWindowBase> windows = new List<WorkbookWindowBase>();

      if (workbook != null)
      {
        foreach (WorkbookWindowBase window in this.MdiChildren)
        {
          if (!window.IsReportPreview() && window.GetActiveWorkbook() == workbook)
            windows.Add(window);
        }
      }

      return windows;
    }

    /// <summary>
    /// The first match in MdiChildren order, or null when the workbook has no window.
    /// </summary>
    internal WorkbookWindowBase GetFirstWindow(IWorkbook workbook)
    {
      List<WorkbookWindowBase> windows = this.GetWindows(workbook);
      return windows.Count > 0 ? windows[0] : null;
    }

    /// <summary>
    /// Linear search over the non-preview windows for the one whose view is this exact instance;
    /// null if none matches.
    /// </summary>
    internal WorkbookWindowBase GetWindow(WorkbookViewBase workbookView)
    {
      List<WorkbookWindowBase> windows = this.GetWindows();
      for (int i = 0; i < windows.Count; i++)
      {
        WorkbookWindowBase window = windows[i];
        if (windows[i].GetWorkbookView() == workbookView)
          return window;
      }

      return null;
    }

    internal void Activate(WorkbookViewBase workbookView)
    {
      WorkbookWindowBase window = this.GetWindow(workbookView);
      if (window != null)
        window.ActivateWindow();
    }

    /// <summary>
    /// If the file already has a window, that window is activated, the name is added to the recent
    /// list and null is returned; otherwise the UI manager opens the workbook and its command is
    /// returned.
    /// </summary>
    internal WorkbookCommands.OpenWorkbook NewWorkbook(string filename)
    {
      WorkbookWindowBase window = this.GetFirstWindow(filename);
      if (window == null)
      {
        bool ignore;
        return this.UIManager.NewWorkbook(filename, out ignore);
      }
      else
      {
        window.ActivateWindow();
        this.RecentFileList.AddFile(filename);
        return null;
      }
    }

    /// <summary>
    /// The new window is numbered after the active workbook's existing windows. For example, with 2
    /// windows it calls NewWindow(workbook, 2, 3) and creates window 3.
    /// </summary>
    internal void NewWindow()
    {
      this.GetLock();
      try
      {
        IWorkbook workbook = this.ActiveWorkbook;
        var windows = this.GetWindows(workbook);
        this.NewWindow(workbook, windows.Count, windows.Count + 1);
        this.InvalidateWindows();
        this.ValidateWindows();
      }
      finally
      {
        this.ReleaseLock();
      }
    }

    /// <summary>
    /// Creates windows numbered currentCount+1 through newCount and returns the first one; if
    /// currentCount is already at or past newCount, it creates none and returns null.
    /// </summary>
    internal WorkbookWindowBase NewWindow(IWorkbook workbook, int currentCount, int newCount)
    {
      // Workbooks from another set are rejected with InvalidOperationException before any window
      // is created.
      if (workbook.WorkbookSet != this.ActiveWorkbookSet)
        throw new InvalidOperationException("New Workbooks must be in the same WorkbookSet.");

      IUIManager mgr = this.UIManager;

      if (mgr.IsEvaluationVersion())
        this.Text = "SpreadsheetGear Evaluation Version";

      // Every new window gets the window state saved in settings; the same value is written back
      // afterwards.
      FormWindowState windowState = Settings.Default.WorkbookWindowWindowState;
      WorkbookWindow firstWindow = null;

      // Pre-increment: with currentCount 0 and newCount 2 the loop body runs for 1 and 2.
      while (++currentCount <= newCount)
      {
        WorkbookWindow window = new WorkbookWindow(this, workbook, currentCount, newCount);
        window.WindowState = windowState;
        window.Show();
        if (firstWindow == null)
          firstWindow = window;
      }

      Settings.Default.WorkbookWindowWindowState = windowState;
      return firstWindow;
    }

    /// <summary>
    /// Finds the open workbook with that full name while holding the lock, then returns its first
    /// window.
    /// </summary>
    private WorkbookWindowBase GetFirstWindow(string fullname)
    {
      this.GetLock();
      try
      {
        IWorkbook workbook = WorkbookLookup.Find(this.Workbooks, fullname, true);
        return GetFirstWindow(workbook);
      }
      finally
      {
        this.ReleaseLock();
      }
    }

    /// <summary>
    /// Copies the workbooks into a new list by index, so later changes to the collection do not
    /// alter the list that is returned.
    /// </summary>
    private List<IWorkbook> GetWorkbooks()
    {
      var workbooks = new List<IWorkbook>();
      for (int i = 0; i < this.Workbooks.Count; i++)
        workbooks.Add(this.Workbooks[i]);
      return workbooks;
    }

    private IWorksheetWindowInfo ActiveWorksheetWindowInfo
    {
      get
      {
        var workbookView = this.ActiveWorkbookView;
        return workbookView == null ? null : workbookView.GetActiveWindowInfo();
      }
    }

    private IWorkbooks Workbooks
    {
      get { return this.ActiveWorkbookSet.Workbooks; }
    }

    /// <summary>
    /// The visible state is read from the menu item's check mark. The setter returns early when the
    /// value is unchanged, and otherwise changes the bar and the check mark together.
    /// </summary>
    bool DisplayFormulaBar
    {
      get { return this.IsMenuItemChecked(viewFormulaBarMenuItem); }
      set
      {
        if (this.DisplayFormulaBar == value)
          return;
        formulaBar.Visible = value;
        this.SetMenuItemChecked(viewFormulaBarMenuItem, value);
      }
    }

    bool DisplayStatusStrip
    {
      get { return this.IsMenuItemChecked(viewStatusBarMenuItem); }
      set
      {
        if (this.DisplayStatusStrip == value)
          return;
        statusStrip.Visible = value;
        this.SetMenuItemChecked(viewStatusBarMenuItem, value);
      }
    }

    bool DisplayToolStripStandard
    {
      get { return this.IsMenuItemChecked(viewToolbarStandardMenuItem); }
      set
      {
        if (this.DisplayToolStripStandard == value)
          return;
        toolStripStandard.Visible = value;
        this.SetMenuItemChecked(viewToolbarStandardMenuItem, value);
      }
    }

    private void New_Click(object sender, EventArgs e)
    {
      this.NewWorkbook(null);
    }

    /// <summary>
    /// Keeps showing the open dialog until the user cancels, a file that was already open is
    /// activated (null command), or an open command finishes without an exception.
    /// </summary>
    private void Open_Click(object sender, EventArgs e)
    {
      for (;;)
      {
        string filename = UserInterface.ShowOpenFileDialog();
        if (filename == null)
          break;
        var cmd = this.NewWorkbook(filename);
        if (cmd == null || !cmd.HasException)
          break;
      }
    }

    private void Close_Click(object sender, EventArgs e)
    {
      this.ActiveWindow.CloseWindow();
    }

    private void Save_Click(object sender, EventArgs e)
    {
      // The three save handlers differ only in the two flags they pass; CommandRunner.Wait blocks
      // until the save command finishes.
      var command = this.UIManager.Save(this.ActiveValidator.Workbook(), false, false);
      CommandRunner.Wait<bool>(command);
    }

    private void SaveAs_Click(object sender, EventArgs e)
    {
      var command = this.UIManager.Save(this.ActiveValidator.Workbook(), true, false);
      CommandRunner.Wait<bool>(command);
    }

    private void SavePassword_Click(object sender, EventArgs e)
    {
      var command = this.UIManager.Save(this.ActiveValidator.Workbook(), true, true);
      CommandRunner.Wait<bool>(command);
    }

    private void PageSetup_Click(object sender, EventArgs e)
    {
      SelectionManager.PageSetup(this);
    }

    private void SetPrintArea_Click(object sender, EventArgs e)
    {
      // The set and clear print handlers build the same command type; the clear variants pass an
      // empty address in place of the current selection.
      this.Execute(new PageSetupCommands.SetPrintArea(this.ActiveValidator.CurrentSheet(), this.ActiveValidator.RangeAddress()));
    }

    private void ClearPrintArea_Click(object sender, EventArgs e)
    {
      this.Execute(new PageSetupCommands.SetPrintArea(this.ActiveValidator.CurrentSheet(), ""));
    }

    private void SetPrintTitleRows_Click(object sender, EventArgs e)
    {
      this.Execute(new PageSetupCommands.SetPrintTitles(this.ActiveValidator.CurrentSheet(), this.ActiveValidator.RangeAddress(), true));
    }

    private void ClearPrintTitleRows_Click(object sender, EventArgs e)
    {
      this.Execute(new PageSetupCommands.SetPrintTitles(this.ActiveValidator.CurrentSheet(), "", true));
    }

    private void SetPrintTitleCols_Click(object sender, EventArgs e)
    {
      this.Execute(new PageSetupCommands.SetPrintTitles(this.ActiveValidator.CurrentSheet(), this.ActiveValidator.RangeAddress(), false));
    }

    private void ClearPrintTitleCols_Click(object sender, EventArgs e)
    {
      this.Execute(new PageSetupCommands.SetPrintTitles(this.ActiveValidator.CurrentSheet(), "", false));
    }

    private void PrintPreviewSelection_Click(object sender, EventArgs e)
    {
      this.ActiveWorkbookView.PrintPreview(PrintWhat.Selection);
    }

    private void PrintPreviewSheet_Click(object sender, EventArgs e)
    {
      this.ActiveWorkbookView.PrintPreview(PrintWhat.Sheet);
    }

    private void PrintPreviewWorkbook_Click(object sender, EventArgs e)
    {
      this.ActiveWorkbookView.PrintPreview(PrintWhat.Workbook);
    }

    private void PrintSelection_Click(object sender, EventArgs e)
    {
      this.ActiveWorkbookView.Print(PrintWhat.Selection, true);
    }

    private void PrintSheet_Click(object sender, EventArgs e)
    {
      this.ActiveWorkbookView.Print(PrintWhat.Sheet, true);
    }

    private void PrintWorkbook_Click(object sender, EventArgs e)
    {
      this.ActiveWorkbookView.Print(PrintWhat.Workbook, true);
    }

    private void RecentFile_Click(object sender, EventArgs e)
    {
      // The menu item's Tag holds the file name; it goes through NewWorkbook, so a file that is
      // already open is activated rather than reopened.
      string filename = (string)((ToolStripMenuItem)sender).Tag;
      this.NewWorkbook(filename);
    }

    private void Exit_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void Undo_Click(object sender, EventArgs e)
    {
      this.CommandManager.Undo();
    }
    
    private void Redo_Click(object sender, EventArgs e)
    {
      this.CommandManager.Redo();
    }

    private void Cut_Click(object sender, EventArgs e)
    {
      this.ActiveWorkbookView.Cut();
    }

    private void Copy_Click(object sender, EventArgs e)
    {
      this.ActiveWorkbookView.Copy();
    }

    private void Paste_Click(object sender, EventArgs e)
    {
      this.ActiveWorkbookView.Paste();
    }

    private void PasteSpecial_Click(object sender, EventArgs e)
    {
      this.ShowDialog(typeof(RENNOTIA.Windows.Forms.PasteSpecialDialog));
    }

    private void FillDown_Click(object sender, EventArgs e)
    {
      this.Execute(new FillCommands.Down(this.ActiveValidator.RangeAddress()));
    }

    private void FillRight_Click(object sender, EventArgs e)
    {
      this.Execute(new FillCommands.Right(this.ActiveValidator.RangeAddress()));
    }

    private void FillUp_Click(object sender, EventArgs e)
    {
      this.Execute(new FillCommands.Up(this.ActiveValidator.RangeAddress()));
    }

    private void FillLeft_Click(object sender, EventArgs e)
    {
      this.Execute(new FillCommands.Left(this.ActiveValidator.RangeAddress()));
    }

    private void FillDataSeries_Click(object sender, EventArgs e)
    {
      this.ShowDialog(typeof(RENNOTIA.Windows.Forms.DataSeriesDialog));
    }

    private void ClearAll_Click(object sender, EventArgs e)
    {
      // Clearing everything and clearing comments go through the selection manager inside a UI
      // job; clearing contents and formats build range commands instead.
      this.WithUIJobAndLock(delegate(UiJob uiJob)
        { CommandRunner.Run(uiJob, this.SelectionManager.Delete(uiJob)); });
    }

    private void ClearContents_Click(object sender, EventArgs e)
    {
      this.Execute(this.CommandManager.CreateCommandClearContents(this.ActiveValidator.RangeAddress()));
    }

    private void ClearFormats_Click(object sender, EventArgs e)
    {
      this.Execute(this.CommandManager.CreateCommandClearFormats(this.ActiveValidator.RangeAddress()));
    }

    private void ClearComments_Click(object sender, EventArgs e)
    {
      this.WithUIJobAndLock(delegate(UiJob uiJob)
        { CommandRunner.Run(uiJob, this.SelectionManager.DeleteNotes(uiJob)); });
    }

    private void CopySheet_Click(object sender, EventArgs e)
    {
      // Passes the selected sheet both as the sheet to copy and as the position argument.
      ISheet currentSheet = this.ActiveValidator.SelectedSheet();
      this.Execute(new SheetCommands.Copy(currentSheet, currentSheet, false));
    }

    private void Delete_Click(object sender, EventArgs e)
    {
      this.WithUIJobAndLock(
        delegate(UiJob uiJob)
        {
          CommandRunner.Run(uiJob, this.SelectionManager.DeleteSelection(uiJob, this));
        }
      );
    }

    private void DeleteSheet_Click(object sender, EventArgs e)
    {
      this.Execute(new SheetCommands.Delete(this.ActiveValidator.SelectedSheet()));
    }

    private void Find_Click(object sender, EventArgs e)
    {
      ((IFindReplace)this.ShowDialog(typeof(RENNOTIA.Windows.Forms.FindReplaceDialog))).DoFind();
    }

    private void Replace_Click(object sender, EventArgs e)
    {
      ((IFindReplace)this.ShowDialog(typeof(RENNOTIA.Windows.Forms.FindReplaceDialog))).DoReplace();
    }

    private void GoTo_Click(object sender, EventArgs e)
    {
      this.ShowDialog(typeof(RENNOTIA.Windows.Forms.GotoDialog));
    }

    private void WorkbookExplorer_Click(object sender, EventArgs e)
    {
      this.ShowDialog(typeof(WorkbookExplorer));
    }

    private void RangeExplorer_Click(object sender, EventArgs e)
    {
      // For a cell-range selection the range explorer is opened with the "Font" argument;
      // otherwise the explorer opens as a plain dialog.
      if (this.ActiveValidator.IsCellRange())
        this.ShowRangeExplorer("Font", null, false, false);
      else
        this.ShowDialog(typeof(SpreadsheetGear.Windows.Forms.RangeExplorer));
    }

    private void ChartExplorer_Click(object sender, EventArgs e)
    {
      this.ShowDialog(typeof(SpreadsheetGear.Windows.Forms.ChartExplorer));
    }

    private void ShapeExplorer_Click(object sender, EventArgs e)
    {
      if (this.ActiveValidator.IsShapeRange())
        this.ShowShapeExplorer("Font", null, false, false);
      else
        this.ShowDialog(typeof(SpreadsheetGear.Windows.Forms.ShapeExplorer));
    }

    /// <summary>
    /// Each view toggle flips its matching Display property, whose setter keeps the tool strip and
    /// the menu check mark in step.
    /// </summary>
    private void ViewToolStripStandard_Click(object sender, EventArgs e)
    {
      this.DisplayToolStripStandard = !this.DisplayToolStripStandard;
    }

    private void ViewFormulaBar_Click(object sender, EventArgs e)
    {
      this.DisplayFormulaBar = !this.DisplayFormulaBar;
    }

    private void ViewStatusStrip_Click(object sender, EventArgs e)
    {
      this.DisplayStatusStrip = !this.DisplayStatusStrip;
    }

    private void ViewZoom_Click(object sender, EventArgs e)
    {
      this.ShowWorkbookExplorer(this.ActiveValidator.SelectedSheet(), "numericUpDownZoom", false, false);
    }

    private void InsertCells_Click(object sender, EventArgs e)
    {
      this.ShowDialog(typeof(RENNOTIA.Windows.Forms.InsertCellsDialog));
    }

    private void InsertRows_Click(object sender, EventArgs e)
    {
      var range = this.ActiveValidator.RangeAddress();
      // The created insert command is cast to CommandRange.Insert; when it is not null, the
      // original selection address becomes its ReselectRange before it runs.
      var cmd = (SpreadsheetGear.Commands.CommandRange.Insert)this.CommandManager.CreateCommandInsert(range.EntireRow);
      if (cmd != null)
        cmd.ReselectRange = range;
      this.Execute(cmd);
    }

    private void InsertColumns_Click(object sender, EventArgs e)
    {
      var range = this.ActiveValidator.RangeAddress();
      var cmd = (SpreadsheetGear.Commands.CommandRange.Insert)this.CommandManager.CreateCommandInsert(range.EntireColumn);
      if (cmd != null)
        cmd.ReselectRange = range;
      this.Execute(cmd);
    }

    private void InsertWorksheet_Click(object sender, EventArgs e)
    {
      this.Execute(new SheetInsertCommands.InsertWorksheet(this.ActiveValidator.Workbook(), this.ActiveValidator.SelectedSheet()));
    }

    private void InsertChartSheet_Click(object sender, EventArgs e)
    {
      // Builds a chart sheet from the selected range, placed relative to the selected sheet, using
      // chart type value 16.
      this.Execute(new SheetInsertCommands.InsertChartSheet(this.ActiveValidator.Workbook(), this.ActiveValidator.SelectedSheet(), this.ActiveValidator.RangeAddress(), (ChartType)16));
    }

    private void InsertChart_Click(object sender, EventArgs e)
    {
      this.WithUIJobAndLock(
        delegate(UiJob uiJob)
        {
          // The chart's source range comes from the active view's report controller in Cell
          // preview mode, and is computed inside the same UI job.
          IRange range = this.ActiveWorkbookView.GetReportController().DefineDesignerRange(ReportController.PreviewMode.Cell);
          CommandRunner.Run(uiJob, this.SelectionManager.CreateChart(uiJob, range));
        }
      );
    }

    private void PageBreak_Click(object sender, EventArgs e)
    {
      // Page breaks are taken from the validator's row and column break lists for the current
      // sheet.
      this.Execute(new PageSetupCommands.SetPageBreaks(this.ActiveValidator.CurrentSheet(), this.ActiveValidator.PageBreakRows(), this.ActiveValidator.PageBreakColumns()));
    }

    private void DefinedNameSheet_Click(object sender, EventArgs e)
    {
      // Opens the workbook explorer on the sheet's names and then starts adding a defined name;
      // the workbook variant uses the workbook's names.
      this.ShowWorkbookExplorer(this.ActiveValidator.CurrentSheet().Names, null, true, false).AddDefinedName();
    }

    private void DefinedNameWorkbook_Click(object sender, EventArgs e)
    {
      this.ShowWorkbookExplorer(this.ActiveValidator.Workbook().Names, null, true, false).AddDefinedName();
    }

    /// <summary>
    /// Does nothing when no workbook view is active; otherwise runs the action through the view's
    /// RunJob as a Modify job.
    /// </summary>
    private void WithUIJobAndLock(Action<UiJob> action)
    {
      var workbookView = this.ActiveWorkbookView;
      if (workbookView != null)
        workbookView.RunJob(UiJob.JobKind.Modify, action);
    }

    private void InsertComment_Click(object sender, EventArgs e)
    {
      this.WithUIJobAndLock(
        delegate(UiJob uiJob)
        {
          CommandRunner.Run(uiJob, this.SelectionManager.InsertComment(uiJob));
        }
      );
    }

    private void InsertPicture_Click(object sender, EventArgs e)
    {
      // Keeps asking for a picture until the user cancels or the insert command returns true.
      bool finished = false;
      
      while (!finished)
      {
        string filename = UserInterface.ShowOpenPictureDialog();
        if (filename == null)
          break;

        // The delegate captures finished and filename, so the loop sees the result that the job
        // sets.
        this.WithUIJobAndLock(
          delegate(UiJob uiJob)
          { finished = CommandRunner.Run<bool>(uiJob, this.SelectionManager.InsertPicture(uiJob, filename)); }
        );
      }
    }

    private void InsertTextBox_Click(object sender, EventArgs e)
    {
      this.WithUIJobAndLock(
        delegate(UiJob uiJob)
        {
          CommandRunner.Run(uiJob, this.SelectionManager.InsertTextBox(uiJob));
        }
      );
    }

    /// <summary>
    /// The form-control handlers differ only in the FormControlType that they pass to the selection
    /// manager's AddShape.
    /// </summary>
    void InsertFormControlButton_Click(object sender, EventArgs e)
    {
      this.WithUIJobAndLock(
        delegate(UiJob uiJob)
        {
          CommandRunner.Run(uiJob, this.SelectionManager.AddShape(uiJob, FormControlType.Button));
        }
      );
    }

    void InsertFormControlCheckBox_Click(object sender, EventArgs e)
    {
      this.WithUIJobAndLock(
        delegate(UiJob uiJob)
        {
          CommandRunner.Run(uiJob, this.SelectionManager.AddShape(uiJob, FormControlType.CheckBox));
        }
      );
    }

    void InsertFormControlComboBox_Click(object sender, EventArgs e)
    {
      this.WithUIJobAndLock(
        delegate(UiJob uiJob)
        {
          CommandRunner.Run(uiJob, this.SelectionManager.AddShape(uiJob, FormControlType.DropDown));
        }
      );
    }

    void InsertFormControlGroupBox_Click(object sender, EventArgs e)
    {
      this.WithUIJobAndLock(
        delegate(UiJob uiJob)
        {
          CommandRunner.Run(uiJob, this.SelectionManager.AddShape(uiJob, FormControlType.GroupBox));
        }
      );
    }

    void InsertFormControlLabel_Click(object sender, EventArgs e)
    {
      this.WithUIJobAndLock(
        delegate(UiJob uiJob)
        {
          CommandRunner.Run(uiJob, this.SelectionManager.AddShape(uiJob, FormControlType.Label));
        }
      );
    }

    void InsertFormControlListBox_Click(object sender, EventArgs e)
    {
      this.WithUIJobAndLock(
        delegate(UiJob uiJob)
        {
          CommandRunner.Run(uiJob, this.SelectionManager.AddShape(uiJob, FormControlType.ListBox));
        }
      );
    }
  }
}
