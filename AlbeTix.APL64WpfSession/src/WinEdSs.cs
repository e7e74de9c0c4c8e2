/*
 * Shows an APL array in a SpreadsheetGear workbook view for editing, and writes edited sheets back
 * to the APL workspace as variables. The caller sets objName, obj, nRow, nCol, ProductName and the
 * option objects before the window appears. On first activation the window names the first
 * worksheet after the variable, copies the array into it cell by cell and wires the tab, zoom and
 * keyboard handlers. Menu, toolbar and shortcut handlers route to shared methods for saving back,
 * saving to files, importing sheets or APL variables, sorting, printing, deleting sheets and undo
 * or redo. Each workbook access is bracketed by GetLock and ReleaseLock on the workbook set, and
 * the userCancelled flag decides whether closing asks to save unsaved changes.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BrideTo.Core;
using BrideTo.Data;
using AlbeTix.SessionConfigOpts;
using AlbeTix.MaintWinState;
using SpreadsheetGear;
using SpreadsheetGear.Windows.Controls;
using AlbeTix.ObsvCollExtns;
using AlbeTix.WpfDataGridTools;
using System.Text;
using System.IO;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using AlbeTix.CseOptions;

namespace AlbeTix.APL64WpfSession;

/// <summary>
/// Interaction logic for WinEdSs.xaml
/// </summary>
public partial class WinEdSs : Window, INotifyPropertyChanged {
  #region globals

  /// <summary>
  /// Name of the APL variable being edited; it becomes the first worksheet's name and the default
  /// save target, and it appears in the title and tooltips.
  /// </summary>
  public string objName;
  /// <summary>
  /// The array whose items are read in row-major order, nRow times nCol of them, to fill the first
  /// worksheet on activation.
  /// </summary>
  public Aval obj;
  /// <summary>
  /// Dimensions used when copying obj into the sheet: nRow rows by nCol columns.
  /// </summary>
  public int nCol;
  public int nRow;
  /// <summary>
  /// Prefix used in the window title and in every message box and child dialog title.
  /// </summary>
  public string ProductName;
  /// <summary>
  /// Current zoom percentage. It starts at 100 on activation and is kept as a whole number in step
  /// with the slider.
  /// </summary>
  public int SheetZoom {get; set;}
  /// <summary>
  /// Workbook set of the view; it is refreshed from ssgWbv on tab changes and before the autofit
  /// commands run.
  /// </summary>
  private IWorkbookSet wbSet;
  /// <summary>
  /// The view's workbook; SortRows replaces it with the workbook the sort dialog hands back.
  /// </summary>
  public IWorkbook srcWb;
  /// <summary>
  /// Worksheet tied to the edited variable: the first sheet at activation, the target of Ctrl+S,
  /// Exit and the close prompt, left out of the delete list and reselected after deletions.
  /// </summary>
  private IWorksheet srcWs;

  /// <summary>
  /// Interpreter used by SaveWsDataAsAplVar to resolve the target name and assign the built array.
  /// </summary>
  internal Apl apl { get; set; }

  /// <summary>
  /// Window placement state; it is passed into every child dialog and taken back after the dialog
  /// closes, so changes made there are kept.
  /// </summary>
  public WinStates winStates { get; set; }

  private AplSessionOptions _aplSessionOptions;
  public AplSessionOptions aplSessionOptions
  {
    get => _aplSessionOptions;
    // Besides notifying bindings, the setter passes the new options to ToolTipBehavior for this
    // window.
    set
    {
      _aplSessionOptions = value;
      OnPropertyChanged();
      // Set tooltip behavior based on enableToolTip setting
      ToolTipBehavior.SetToolTipBehavior(this, value);
    }
  }

  private AplEditorOptions _aplEditorOptions;
  /// <summary>
  /// Editor options, read for the R1C1 column header style and for whether formulas or values are
  /// saved back.
  /// </summary>
  public AplEditorOptions aplEditorOptions
  {
    get => _aplEditorOptions;
    set
    {
      _aplEditorOptions = value;
      OnPropertyChanged();
    }
  }

  private string _UpdateToolTip;
  /// <summary>
  /// These bound texts are filled from objName on activation; each setter raises PropertyChanged so
  /// the labels and tooltips refresh.
  /// </summary>
  public string UpdateToolTip {
    get => _UpdateToolTip;
    set {
      _UpdateToolTip = value;
      OnPropertyChanged();
    }
  }

  private string _UpdateAplVariableLabelContent;
  public string UpdateAplVariableLabelContent {
    get => _UpdateAplVariableLabelContent;
    set {
      _UpdateAplVariableLabelContent = value;
      OnPropertyChanged();
    }
  }

  private string _UpdateAndExitToolTip;

  public string UpdateAndExitToolTip {
    get => _UpdateAndExitToolTip;
    set {
      _UpdateAndExitToolTip = value;
      OnPropertyChanged();
    }
  }

  private string _UpdateAplVariableAndExitLabelContent;

  public string UpdateAplVariableAndExitLabelContent {
    get => _UpdateAplVariableAndExitLabelContent;
    set {
      _UpdateAplVariableAndExitLabelContent = value;
      OnPropertyChanged();
    }
  }

  private string _DeleteToolTip;

  public string DeleteToolTip {
    get => _DeleteToolTip;
    set {
      _DeleteToolTip = value;
      OnPropertyChanged();
    }
  }

  // Other windows needed in WS_EditSheet

  private MainWindow mw;

  // error handling

  public int errCode = 1; // 0 => fail, 1 => succeed
  /// <summary>
  /// Message left by DataFromAplToSsg; it is emptied on success and describes the exception on
  /// failure.
  /// </summary>
  public string errMsg = "";

  #endregion globals

  public WinEdSs() {
    InitializeComponent();
  }

  /// <summary>
  /// Starts true. A successful Exit or a failed data load sets it false, and Quit sets it true
  /// again. While it is true and the workbook is modified, closing asks whether to save.
  /// </summary>
  private bool userCancelled = true;

  private void winEdss_Activated(object sender, EventArgs e) {
    // The handler removes itself first so that it runs once: later activations from switching
    // windows don't reconfigure the sheet or reload the array.
    winEdss.Activated -= winEdss_Activated;

    // Binds the XAML to this window's own properties, such as the tooltip texts and
    // CanUndo/CanRedo.
    DataContext = this;
    // Used later by ImportAplVariable_Click to fetch workspace variables; it is null when the
    // owner is not a MainWindow.
    mw = Owner as MainWindow;
    ToolTipBehavior.ResetToolTipBehavior(this);
    // Placement is initialised here, after Name is available, and written back in Closing.
    winStates = WinStates.Init_WinStates(winStates, this, Name);

    Title = $"{ProductName}: Editing APL Workspace Variable {objName}";
    UpdateToolTip = $"Update APL workspace variable: {objName} with the {objName} worksheet data";
    UpdateAplVariableLabelContent = $"_Update APL workspace Variable {objName}";

    UpdateAndExitToolTip = UpdateToolTip + " and Exit this dialog.";
    UpdateAplVariableAndExitLabelContent = $"Update APL workspace Variable {objName} and _Exit";

    DeleteToolTip = $"Display the Delete Worksheets dialog. " +
                    $"The worksheet associated with the APL workspace variable {objName} cannot be deleted.";

    // The lock is held while the sheet and view are configured and released before
    // DataFromAplToSsg, which takes the lock itself.
    wbSet = ssgWbv.ActiveWorkbookSet;
    srcWb = ssgWbv.ActiveWorkbook;
    wbSet.GetLock();

    // create default worksheet
    srcWs = srcWb.Worksheets[0];
    // The sheet takes the variable's name, so a later save back through srcWs.Name targets the
    // same variable.
    srcWs.Name = objName ?? "";

    SheetZoom = 100;
    // Setting the slider raises ValueChanged, which applies the 100 percent zoom to the view.
    sliderWbvZoom.Value = SheetZoom;

    PreviewMouseWheel += WinEdSs_PreviewMouseWheel;

    // Row heights are fitted and A1 is made the active, selected cell before the view options are
    // switched on.
    srcWs.Cells.Rows.AutoFit();
    srcWs.Range[0, 0].Select();
    ssgWbv.ActiveCell.Activate();
    ssgWbv.ActiveCell.Select();
    ssgWbv.AllowRangeExplorer = true;
    ssgWbv.AllowChartExplorer = true;
    ssgWbv.AllowEditCommands = true;
    ssgWbv.AllowShapeExplorer = true;
    ssgWbv.AllowWorkbookDesigner = true;
    ssgWbv.AllowWorkbookExplorer = true;
    ssgWbv.ActiveWorkbookWindowInfo.DisplayHorizontalScrollBar = true;
    ssgWbv.ActiveWorkbookWindowInfo.DisplayVerticalScrollBar = true;

    // With only one worksheet, the delete commands start disabled.
    EnableDisableDeleteWorksheets();

    // TabRatio sets how much of the bottom bar the sheet tabs take beside the horizontal scroll
    // bar.
    ssgWbv.ActiveWorkbookWindowInfo.TabRatio = 0.8;

    // The alternative header style comes from the window resources and applies only when the
    // editor option asks for R1C1 headers.
    if (aplEditorOptions.EdssColumnHeaderStyleIsR1C1) {
      ssgWbv.ColumnHeaderStyle = (Style)FindResource("WbvR1C1ColumnHeaderStyle");
    }

    wbSet.ReleaseLock();

    // fill the sheet with data
    if (DataFromAplToSsg(wbSet, srcWs, obj, objName, nRow, nCol, ref errMsg) == 0) {
      Close();
    }

    // From here on, switching sheets recolors the tabs and refreshes whether the delete commands
    // are enabled.
    ssgWbv.ActiveTabChanged += SsgWbv_ActiveTabChanged;
    // Set focus on the WorkbookView so our custom keyboard handling works
    SetFocusOnWorkBookView();
  }

  /// <summary>
  /// Ctrl plus the wheel moves the zoom slider by a tenth of the wheel delta: a standard notch of
  /// 120 adds 12 percent, or subtracts 12 when scrolled the other way. Shift, Alt and plain wheel
  /// turns are ignored here, and Handled is never set.
  /// </summary>
  private void WinEdSs_PreviewMouseWheel(object sender, MouseWheelEventArgs e) {
    if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)) {
      return;
    }
    if (Keyboard.Modifiers.HasFlag(ModifierKeys.Alt)) {
      return;
    }
    if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control)) {
      sliderWbvZoom.Value += e.Delta * .1;
    }
  }

  /// <summary>
  /// Refreshes whether delete is enabled, then paints the active sheet's tab light blue and every
  /// other tab light gray, so the current sheet is marked.
  /// </summary>
  private void SsgWbv_ActiveTabChanged(object sender, ActiveTabChangedEventArgs e)
  {
    EnableDisableDeleteWorksheets();
    // The cached set and workbook are re-read from the view before the lock is taken.
    wbSet = ssgWbv.ActiveWorkbookSet;
    srcWb = ssgWbv.ActiveWorkbook;
    wbSet.GetLock();
    var activeSheet = srcWb.ActiveSheet;
    for (var i = 0; i < srcWb.Sheets.Count; i++)
    {
      var ws = srcWb.Worksheets[i];
      if (ws == activeSheet)
      {
        ws.Tab.Color = SpreadsheetGear.Colors.LightBlue;
      }
      else
      {
        ws.Tab.Color = SpreadsheetGear.Colors.LightGray;
      }
    }
    wbSet.ReleaseLock();
    UpdateLayout();
  }

  private void SetFocusOnWorkBookView() {
    // Use Dispatcher to ensure the WorkbookView is fully loaded and ready to receive focus
    Dispatcher.Invoke(() => { ssgWbv.Focus(); });
  }

  //*************************************************************
  // make a sheet with data from an APL array
  // DataFromAplToSsg()
  //*************************************************************
  private int DataFromAplToSsg(IWorkbookSet wbSet, IWorksheet srcWs, Aval aval, string avalName, int nRow, int nCol, ref string errMsg) {
    // Copies nRow by nCol items of aval into the worksheet from A1, taking items in row-major
    // order: with nRow 2 and nCol 3, cell [1,0] receives item 3. Returns errCode, 1 on success or
    // 0 with errMsg set on failure; the finally block releases the lock either way.
    wbSet.GetLock();
    try {
      var n = -1;

      srcWs.Cells.Columns.AutoFit();

      var cells = srcWs.Cells;
      for (var i = 0; i < nRow; i++) {
        for (var j = 0; j < nCol; j++) {
          n++;
          var avalCell = aval.Pick(n);
          // Numeric and boolean items are written as doubles. Character items are written as text,
          // with wrapping turned on when they contain a control character. Nested items go through
          // PickString(0). Any other type leaves the cell as it was.
          switch (avalCell.Type) {
            case DT.Int: // APL integer number
            case DT.Double: // APL float number
            case DT.Bool: // APL complex number
              cells[i, j].Value = avalCell.GetDouble();
              break;
            case DT.Char: // APL char
            case DT.Zc:
            case DT.Ucs: {
              var s = avalCell.GetString();
              if (CheckCellWrap(s)) {
                cells[i, j].Style.WrapText = true;
              }
              cells[i, j].Value = s;
              break;
            }
            case DT.Aval: {
              var s = avalCell.PickString(0); // reduce nested to char and format
              if (CheckCellWrap(s)) {
                cells[i, j].Style.WrapText = true;
              }
              cells[i, j].Value = s;
              break;
            }
            default:
              break;
          }
        }
      }
      errMsg = "";
      // The errCode field is shared state: the first load and ImportAplVariable_Click both
      // overwrite it through this method.
      errCode = 1;
    } catch (Exception exc) {
      errMsg = $"⎕EDSS Failed: Moving APL array data to worksheet: {exc.Message}";
      // Clearing userCancelled on failure lets the window close without the unsaved-changes
      // prompt.
      userCancelled = false;
      errCode = 0;
    } finally {
      wbSet.ReleaseLock();
    }

    return errCode;
  }
  //***** end of DataFromAplToSsg() ****************************

  private bool CheckCellWrap(string s) {
    // Returns true when s contains any of the listed control characters, which decides whether the
    // cell gets WrapText: "a\nb" gives true, "ab" gives false.
    var unprintableChars = new List<char> {
      '\a', // bell
      '\b', // backspace
      (char)127, // delete
      '\x1b', // esc
      '\f', // formfeed
      '\t', // tab
      '\n', // newline
      '\r', // carriage return
      '\0' // null
    };

    for (var i = 0; i < unprintableChars.Count; i++) {
      if (s.Contains(unprintableChars[i])) {
        return true;
      }
    }
    return false;
  }

  private void winEdss_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
    // Placement is handed to winStates before any prompt, so it is recorded even when the close is
    // then cancelled.
    winStates.GetSet_WinState(Name, false, new WinState(this, Name));
    e.Cancel = false;
    // The prompt appears only while userCancelled is still true and the workbook reports
    // modifications. Yes saves the source sheet and keeps the window open if the save fails or the
    // naming dialog is abandoned. No closes without saving, and Cancel keeps the window open.
    if (userCancelled && srcWb.IsModified) {
      var r1 = MessageBox.Show("Unsaved changes may exist.\n\nSave Changes now?", $"{ProductName}: ⎕EDSS",
        MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation, MessageBoxResult.Yes);
      switch (r1) {
        case MessageBoxResult.Yes:
          e.Cancel = !SaveWsDataAsAplVar(srcWs, srcWs.Name);
          errCode = 1;
          return;
        case MessageBoxResult.No:
          e.Cancel = false;
          return;
        case MessageBoxResult.Cancel:
          e.Cancel = true;
          return;
      }
      return;
    }
  }

  /// <summary>
  /// Keeps the view 50 units narrower than the window and 50 units shorter than the space the menu,
  /// toolbar tray and button panel leave, but never under 150 in either direction: an 800-wide
  /// window gives a 750-wide view.
  /// </summary>
  private void winEdss_SizeChanged(object sender, SizeChangedEventArgs e)
  {
    ssgWbv.Width = Math.Max(150.0, (-50.0 + winEdss.ActualWidth));
    ssgWbv.Height = Math.Max(150.0, (-50.0 + winEdss.ActualHeight - (menuMain.ActualHeight + toolBarTray1.ActualHeight
                                                                    +
                                                                    stackPanelButtons.ActualHeight)));
    UpdateLayout();
  }

  /// <summary>
  /// Truncates the slider value to a whole percent and writes it back: 112.5 becomes 112, which
  /// raises ValueChanged once more with 112 and then settles.
  /// </summary>
  private void sliderWbvZoom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
  {
    SheetZoom = (int)e.NewValue;
    sliderWbvZoom.Value = SheetZoom;
    UpdateWorkbookviewZoom(SheetZoom);
  }

  /// <summary>
  /// Does nothing without an active workbook, and sets the zoom only when a worksheet is active.
  /// The parameter shadows the SheetZoom property.
  /// </summary>
  private void UpdateWorkbookviewZoom(int SheetZoom) {
    if (ssgWbv.ActiveWorkbook != null) {
      ssgWbv.ActiveWorkbook.WorkbookSet.GetLock();
      if (ssgWbv.ActiveWorkbook.ActiveWorksheet != null) {
        ssgWbv.ActiveWorksheetWindowInfo.Zoom = SheetZoom;
      }
      ssgWbv.ActiveWorkbook.WorkbookSet.ReleaseLock();
    }
  }

  /// <summary>
  /// Maps shortcuts to commands: Ctrl+E exit with save, Ctrl+Q quit, Ctrl+P print, Ctrl+Shift+G
  /// save the shown sheet, Ctrl+S save the source sheet, Ctrl+Shift+W save to file, Ctrl+R sort,
  /// Ctrl+W import worksheets, Ctrl+D delete worksheets, Ctrl+G import an APL variable. Each test
  /// demands an exact modifier set, so Ctrl+G and Ctrl+Shift+G reach different branches.
  /// </summary>
  private void winEdss_PreviewKeyDown(object sender, KeyEventArgs e) {
    if (e.Key is Key.System) {
      return; // F10 key, MenuBar slide label
    }
    // A lone modifier press falls through untouched, so it can combine with the next key.
    if (e.Key is Key.LeftAlt or Key.LeftCtrl or Key.LeftShift or Key.LWin
        or Key.RightAlt or Key.RightCtrl or Key.RightShift or Key.RWin) {
      return;
    }
    if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Windows)
        && e.Key == Key.E
        ) {
      e.Handled = Exit();
      return;
    }
    if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Windows)
        && e.Key == Key.Q
        ) {
      e.Handled = Quit();
      return;
    }
    if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Windows)
        && e.Key == Key.P
        ) {
      e.Handled = Print();
      return;
    }
    if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control)
        && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Windows)
        && e.Key == Key.G
        ) {
      SaveWsDataAsAplVar(ssgWbv.ActiveWorksheet, ssgWbv.ActiveWorksheet.Name);
      e.Handled = true;
      return;
    }
    if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Windows)
        && e.Key == Key.S
        ) {
      // Unlike the other shortcuts, this branch leaves Handled unset, so the key also reaches the
      // workbook view.
      SaveWsDataAsAplVar(srcWs, srcWs.Name);
      return;
    }
    if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control)
        && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Windows)
        && e.Key == Key.W
        ) {
      e.Handled = SaveAs();
      return;
    }
    if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Windows)
        && e.Key == Key.R
        ) {
      e.Handled = SortRows();
      return;
    }
    if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Windows)
        && e.Key == Key.W
        ) {
      e.Handled = ImportWorksheets();
      return;
    }
    if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Windows)
        && e.Key == Key.D
        ) {
      e.Handled = DeleteWorksheets();
      return;
    }
    if (!e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Windows)
        && e.Key == Key.F3
        ) {
      e.Handled = true; // hanled in WorkbookView
      return;
    }
    if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
        && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Windows)
        && e.Key == Key.G
        ) {
      ImportAplVariable_Click(null, null);
      e.Handled = true;
      return;
    }
  }

  private void winEdss_PreviewKeyUp(object sender, KeyEventArgs e)
  {
    // Undo and redo availability is read again after every key release and mouse release, so the
    // bound commands follow edits made directly in the view.
    UpdateCanUndoCanRedo();
  }

  private void winEdss_PreviewMouseUp(object sender, MouseButtonEventArgs e)
  {
    UpdateCanUndoCanRedo();
  }

  private void ExportWsDataAsAplVar_Click(object sender, RoutedEventArgs e) {
    // Saves the sheet currently shown, which need not be the source sheet, under that sheet's own
    // name.
    SaveWsDataAsAplVar(ssgWbv.ActiveWorksheet, ssgWbv.ActiveWorksheet.Name);
  }

  //
  // saveWsDataAsAplVar:  make an APL array from a sheet
  //
  private bool SaveWsDataAsAplVar(IWorksheet specifiedWs, string avalName) {
    // Reads the used range of specifiedWs into a heterogeneous APL array, assigns it to avalName
    // and renames the sheet to match. Returns false when the user abandons naming, the name
    // belongs to a non-variable, or an exception occurs. The finally block releases the lock on
    // the early returns too.
    ssgWbv.ActiveWorkbookSet.GetLock();
    try {
      ssgWbv.ActiveCell.Activate();
      Aval aval;
      // The used range does not have to start at A1. The loop below reads cells relative to the
      // used range's top-left corner.
      var nRow = specifiedWs.UsedRange.RowCount;
      var nCol = specifiedWs.UsedRange.ColumnCount;
      // A 1 by 1 range gives a scalar with an empty shape, a single row gives a vector of nCol
      // items, and anything else, even a single column, gives an nRow by nCol matrix: a 3 by 1
      // range yields shape 3 1.
      if (nRow == 1 && nCol == 1) {
        aval = new Aval(DT.Het, new int[0]); // special case: a scalar create named simple featureless array
      } else if (nRow == 1) {
        aval = new Aval(DT.Het, new[] { nCol }); // vector casd: a vector
      } else {
        aval = new Aval(DT.Het, new[] { nRow, nCol }); // general case: a matrix    
      }
      var cells = specifiedWs.UsedRange;
      // n counts cells row by row, matching APL's row-major ravel order for AvalValues.
      var n = -1;
      for (var i = 0; i < nRow; i++) {
        for (var j = 0; j < nCol; j++) {
          n++;
          var cellContent = cells[i, j].Formula.ToString().Trim();
          /*
           While considering the need of saving the content of a worksheet cell, 
           the preference should always be for the formula. Hence, the logic should first look for the formula,
           and if not present then use value and the type associated with it.
           The user has to be given preference though, to whether to consider formula or value,
           given for any cell which has both formula and value.
           */

          if (aplEditorOptions.EdssSaveValueOrFormula
              == AplEditorOptions.EdssSaveValueOrFormulaOpts.SaveFormula
              && cellContent.StartsWith("=")) {
            aval.AvalValues[n] = Aval.MakeChars(cellContent); // It has a formula
            continue;
          }

          // Don't have a formula or user wants value/type
          switch (cells[i, j].ValueType) {
            case SpreadsheetGear.ValueType.Empty:
              aval.AvalValues[n] = Aval.MakeChars(""); // arrays cannot have empty values
              break;
            case SpreadsheetGear.ValueType.Error:
              aval.AvalValues[n] = Aval.MakeChars(""); // arrays cannot have error values
              break;
            case SpreadsheetGear.ValueType.Logical:
              aval.AvalValues[n] = new Aval((bool)cells[i, j].Value);
              break;
            case SpreadsheetGear.ValueType.Number:
              aval.AvalValues[n] = new Aval((double)cells[i, j].Value);
              break;
            case SpreadsheetGear.ValueType.Text:
              aval.AvalValues[n] = Aval.MakeChars(cells[i, j].Text);
              break;
          }
        }
      }
      aval.IpDemote();

      // An invalid name opens a naming dialog that repeats until the name is valid and no
      // worksheet already has it; closing the dialog without OK abandons the save. A name that is
      // valid from the start skips the duplicate check.
      if (!ValidateAplVarName(avalName)) {
        do {
          var winEdssAplVarName = new WinEdSsAplVarName { varName = avalName, winStates = winStates, wsName = specifiedWs.Name, Owner = this };
          winEdssAplVarName.ShowDialog();
          winStates = winEdssAplVarName.winStates;
          avalName = winEdssAplVarName.varName;
          if (!winEdssAplVarName.userClickedOK) {
            return false;
          }
        } while (!ValidateAplVarName(avalName) || !ValidateNoDuplicateWorksheetNames(avalName));
      }


      // Resolves the name for assignment. An existing function or other non-variable is refused
      // with a message, while an unused name or an existing variable is overwritten.
      var sym = apl.ParseName(avalName, ParseNameFlags.AssignOp);
      if (sym.Def != null && sym.Def.Kind != SymKind.Var) {
        MessageBox.Show($"Cannot save worksheet data as the APL variable {avalName}\n because it exists in the workspace, but is not a variable",
     ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
        return false;
      }
      sym.SetAval(apl, aval);
      // The sheet is renamed to the name actually used, so the next save of this sheet targets the
      // same variable.
      specifiedWs.Name = avalName;
      return true;
    }
    catch (Exception exc) {
      MessageBox.Show(exc.Message, $"{ProductName}: Save Ws as Apl Var", MessageBoxButton.OK,
     MessageBoxImage.Error);
      return false;
    }
    finally {
      wbSet.ReleaseLock();
    }
  }
  //*, end of SaveWsDataAsAplVar()

  private bool ValidateNoDuplicateWorksheetNames(string newWsName) {
    // The comparison ignores case, so "Data" clashes with an existing "DATA". A clash shows a
    // warning and returns false.
    var noDuplicateNames = true;
    ssgWbv.ActiveWorkbookSet.GetLock();
    foreach (IWorksheet wsItem in ssgWbv.ActiveWorkbook.Sheets) {
      if (wsItem.Name.Equals(newWsName, StringComparison.InvariantCultureIgnoreCase)) {
        noDuplicateNames = false;
        break;
      }
    }
    ssgWbv.ActiveWorkbookSet.ReleaseLock();
    if (!noDuplicateNames) {
      MessageBox.Show("Duplicate worksheet names not supported: " + newWsName, $"{ProductName}: EDSS", MessageBoxButton.OK, MessageBoxImage.Warning);
    }
    return noDuplicateNames;
  }

  //
  // validateAplVarName
  //
  private bool ValidateAplVarName(string avalName, bool showMsgBox = true) {
    // Spaces, an empty name or a leading digit fail silently; only a disallowed character shows
    // the message, and only when showMsgBox is true.
    if (avalName.Contains(" ")) {
      return false;
    }
    if (avalName.Length == 0 || "01234567879".Contains(avalName[0])) {
      return false;
    }
    // Allowed characters are ASCII letters and digits, underscore, ⍙ and ∆: "A_1" passes, while
    // "A-1" fails here and "1A" fails above.
    var validChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_⍙∆";
    if (avalName.Any(elt => !validChars.Contains(elt))) {
      if (showMsgBox)
      {
        MessageBox.Show("Not a valid APL variable name: " + avalName, $"{ProductName}: EDSS", MessageBoxButton.OK,
        MessageBoxImage.Warning);
      }
      
      return false;
    }
    return true;
  }

  private bool Exit() {
    // Closes only when the save succeeds, and clears userCancelled first so Closing does not
    // prompt again. Always returns true, so Ctrl+E is always marked handled.
    if (SaveWsDataAsAplVar(srcWs, srcWs.Name)) {
      userCancelled = false;
      Close();
    }
    return true;
  }
  private void Exit_Click(object sender, RoutedEventArgs e) {
    Exit();
  }


  private void UpdateAplVariableInWorkspace_Click(object sender, RoutedEventArgs e) {
    // Saves the source sheet and leaves the window open.
    SaveWsDataAsAplVar(srcWs, srcWs.Name);
  }
  //
  // Quit: Quit edition without updating the APL array
  //
  private bool Quit() {
    // Quit closes with userCancelled true, so Closing still offers to save when the workbook is
    // modified.
    userCancelled = true;
    Close();
    return true;
  }
  private void Quit_Click(object sender, RoutedEventArgs e) {
    userCancelled = true;
    Close();
  }

  /// <summary>
  /// Writes chosen sheets to a new workbook file. The view's set stays locked throughout, including
  /// while dialogs are open, and the method always returns true.
  /// </summary>
  private bool SaveAs() {
    ssgWbv.ActiveWorkbookSet.GetLock();
    ssgWbv.ActiveCell.Activate();
    try {
      var fname = "";
      // create a save file dialog
      SaveFileDialog saveFileDialog = new() {
        RestoreDirectory = true,
        AddExtension = true,
        CheckFileExists = false, // will verify below
        CheckPathExists = true,
        DefaultExt = ".xlsx",
        FileName = fname,
        Filter = "xlsx File(*.xlsx)|*.xlsx|xlsm File(*.xlsm)|*.xlsm|xls File(*.xls)|*.xls|csv File(*.csv)|*.csv|Unicode Text Files(*.txt) | *.txt",
        FilterIndex = 1,
        InitialDirectory = "",
        Title = $"{ProductName}: Save as Xlsx/Xls/Csv/Unicode",
        OverwritePrompt = true
      };
      // FilterIndex is 1-based: 1 xlsx, 2 xlsm, 3 xls, 4 csv, 5 Unicode text.
      if (saveFileDialog.ShowDialog() is true) {
        fname = saveFileDialog.FileName;
        // Yes copies only the current selection of each saved sheet, No copies its used range, and
        // Cancel stops without writing.
        var r1 = MessageBox.Show("Save considering only selected portions of selected worksheet(s)?\nClick Yes to consider selections\nClick No to consider used range", $"{ProductName}: EDSS: Save", MessageBoxButton.YesNoCancel,
      MessageBoxImage.Question, MessageBoxResult.No);
        if (r1 is not MessageBoxResult.Cancel) {
          var partialSave = r1 == MessageBoxResult.Yes;
          var saveAsType = FileFormat.OpenXMLWorkbook;
          var saveAs = string.Empty;
          switch (saveFileDialog.FilterIndex) {
            case 1:
              saveAsType = FileFormat.OpenXMLWorkbook;
              saveAs = "To Save As Xlsx ";
              break;
            case 2:
              saveAsType = FileFormat.OpenXMLWorkbookMacroEnabled;
              saveAs = "To Save As Xlsm ";
              break;
            case 3:
              saveAsType = FileFormat.Excel8;
              saveAs = "To Save As Xls ";
              break;
            // CSV and text formats hold one sheet. With several worksheets the picker allows a
            // single choice, and choosing none leaves the name empty so no file is written. With
            // one worksheet the shown sheet is saved without asking.
            case 4:
            case 5:
              saveAs = saveFileDialog.FilterIndex == 4 ? "To Save As CSV " : "To Save As Unicode Text ";
              saveAsType = saveFileDialog.FilterIndex == 4 ? FileFormat.CSV : FileFormat.UnicodeText;
              var wsNameToBeSaved = ssgWbv.ActiveWorksheetWindowInfo.Worksheet.Name;
              if (srcWb.Worksheets.Count > 1) {
                var wsSelection = new ObservableCollection<EdSsWorksheetSelection>();
                for (var i = 0; i < srcWb.Worksheets.Count; i++) {
                  wsSelection.Add(new EdSsWorksheetSelection {
                    WorksheetName = srcWb.Worksheets[i].Name,
                    WorksheetSelected = false
                  });
                }
                var winEdSsSelectSheetsByName = new WinEdSsSelectSheetsByName {
                  ProductName = ProductName,
                  winStates = winStates,
                  titleSuffix = saveAs,
                  dataGridTitle = "Current Workbook",
                  WorksheetSelections = wsSelection,
                  SelectMultipleSheets = false,
                };
                winEdSsSelectSheetsByName.ShowDialog();
                winStates = winEdSsSelectSheetsByName.winStates;
                wsNameToBeSaved = string.Empty;
                if (winEdSsSelectSheetsByName.WorksheetSelections.Any(e => e.WorksheetSelected)) {
                  wsNameToBeSaved = winEdSsSelectSheetsByName.WorksheetSelections
                    .Where(e => e.WorksheetSelected)
                    .Select(e => e.WorksheetName).FirstOrDefault();
                }
              }
              if (!string.IsNullOrEmpty(wsNameToBeSaved)) {
                // The view's active sheet is switched to the chosen sheet so that RangeSelection
                // reads that sheet's selection, and is restored after the copy.
                var cachedActiveWs = ssgWbv.ActiveWorksheet;
                var selectedWs = ssgWbv.ActiveWorkbook.Worksheets[wsNameToBeSaved];
                var saveToWbSet = Factory.GetWorkbookSet();
                saveToWbSet.GetLock();
                var saveToWb = saveToWbSet.Workbooks.Add();
                var saveToWs = saveToWb.Worksheets[0];
                saveToWs.Name = wsNameToBeSaved;
                ssgWbv.ActiveWorksheet = selectedWs;
                var saveRange = selectedWs.UsedRange;
                if (partialSave) {
                  saveRange = ssgWbv.ActiveWorksheetWindowInfo.RangeSelection;
                }
                // Copying to the same address keeps cells in place: a selection at C3:D4 lands at
                // C3:D4 in the new sheet.
                saveRange.Copy(saveToWs.Cells[saveRange.Address]);
                ssgWbv.ActiveWorksheet = cachedActiveWs;
                saveToWb.SaveAs(fname, saveAsType);
                saveToWbSet.ReleaseLock();
              }
              break;
          }
          // Workbook formats can hold many sheets. The picker allows several choices, each chosen
          // sheet becomes one sheet of the new workbook in picker order, and selecting none writes
          // no file.
          if (saveAsType is not FileFormat.CSV and not FileFormat.UnicodeText) {
            List<string> wsNameSelection;
            if (srcWb.Worksheets.Count > 1) {
              var wsSelection = new ObservableCollection<EdSsWorksheetSelection>();
              for (var i = 0; i < srcWb.Worksheets.Count; i++) {
                wsSelection.Add(new EdSsWorksheetSelection {
                  WorksheetName = srcWb.Worksheets[i].Name,
                  WorksheetSelected = false
                });
              }
              var winEdSsSelectSheetsByName = new WinEdSsSelectSheetsByName {
                ProductName = ProductName,
                winStates = winStates,
                titleSuffix = saveAs,
                dataGridTitle = "Current Workbook",
                WorksheetSelections = wsSelection,
                SelectMultipleSheets = true,
              };
              winEdSsSelectSheetsByName.ShowDialog();
              winStates = winEdSsSelectSheetsByName.winStates;
              if (!winEdSsSelectSheetsByName.WorksheetSelections.Any(e => e.WorksheetSelected)) {
                wsNameSelection = new List<string>();
              } else {
                wsNameSelection = winEdSsSelectSheetsByName.WorksheetSelections.Where(e => e.WorksheetSelected)
                   .Select(e => e.WorksheetName).ToList();
              }
            } else {
              // With a single worksheet, the shown sheet is saved without a picker.
              wsNameSelection = new List<string> { ssgWbv.ActiveWorksheetWindowInfo.Worksheet.Name };
            }
            if (wsNameSelection.Count > 0) {
              var saveToWbSet = Factory.GetWorkbookSet();
              saveToWbSet.GetLock();
              var saveToWb = saveToWbSet.Workbooks.Add();
              var cachedActiveWs = ssgWbv.ActiveWorksheet;
              for (int i = 0; i < wsNameSelection.Count; i++) {
                var selectedWsToBeCopied = ssgWbv.ActiveWorkbook.Worksheets[wsNameSelection[i]];
                ssgWbv.ActiveWorksheet = selectedWsToBeCopied;
                var saveRange = selectedWsToBeCopied.UsedRange;
                if (partialSave) {
                  saveRange = ssgWbv.ActiveWorksheetWindowInfo.RangeSelection;
                }
                var saveToSheet = saveToWb.Worksheets[0];
                // The new workbook starts with one sheet, so only the second and later selections
                // add sheets.
                if(i>0) saveToSheet = saveToWb.Worksheets.Add();
                saveToSheet.Name = wsNameSelection[i];
                saveRange.Copy(saveToSheet.Cells[saveRange.Address]);
              }
              ssgWbv.ActiveWorksheet = cachedActiveWs;
              saveToWb.SaveAs(fname, saveAsType);
              saveToWbSet.ReleaseLock();
            }
          }
        }
      }
    }
    catch (Exception exc) {
      MessageBox.Show("Save As failed: " + exc.Message, $"{ProductName}", MessageBoxButton.OK,
      MessageBoxImage.Error);
    }
    finally {
      ssgWbv.ActiveWorkbookSet.ReleaseLock();
    }
    return true;
  }

  private void SaveAsWorksheet_Click(object sender, RoutedEventArgs e) {
    SaveAs();
  }

  /// <summary>
  ///   Print the current selection or the worksheet
  /// </summary>
  private bool Print() {
    // Asks whether to print the selection or the whole worksheet; Cancel returns without printing.
    // The print dialog opens while the lock is held.
    var r1 = MessageBox.Show(
      $"Click 'Yes' to Print Current Selection\nClick 'No' to Print Worksheet\nClick 'Cancel' to Not Print",
      $"{ProductName}: ⎕EDSS: Print", MessageBoxButton.YesNoCancel, MessageBoxImage.Question,
      MessageBoxResult.Yes);
    if (r1 == MessageBoxResult.Cancel) {
      return true;
    }
    srcWb.WorkbookSet.GetLock();
    if (r1 == MessageBoxResult.Yes) {
      ssgWbv.Print(SpreadsheetGear.Printing.PrintWhat.Selection, showPrintDialog: true);
    } else {
      ssgWbv.Print(SpreadsheetGear.Printing.PrintWhat.Worksheet, showPrintDialog: true);
    }
    srcWb.WorkbookSet.ReleaseLock();
    return true;
  }
  private void Print_Click(object sender, RoutedEventArgs e) {
    Print();
  }

  /// <summary>
  /// Copies chosen sheets from a workbook file into this one, after the sheet that was last when
  /// the import began. A name already present here, in any case, gets a suffix: importing "Data"
  /// when "Data" exists gives "Data_1", or "Data_2" if that exists too.
  /// </summary>
  private bool ImportWorksheets() {
    OpenFileDialog openFileDialog = new() {
      AddExtension = true,
      CheckFileExists = true,
      CheckPathExists = true,
      DefaultExt = ".xlsx",
      FilterIndex = 0,
      Multiselect = false,
      Title = $"{ProductName}: Import Worksheets",
      RestoreDirectory = true,
      Filter = "Open Workbook(*.xlsx) | *.xlsx;|Macro-enabled Open Workbook(*.xlsm)|*.xlsm|Proprietary-format Workbook(*.xls)|*.xls|Csv(Tab-delimited values(*.csv)|*.csv|Text(UTF8) (*.txt)|*.txt"
    };
    if (openFileDialog.ShowDialog() is true) {
      IWorkbook? impWb = null;
      srcWb.WorkbookSet.GetLock();
      try {
        // The file opens in its own workbook set, so both sets are locked during the copy and both
        // are released in finally.
        impWb = Factory.GetWorkbook(openFileDialog.FileName);
        impWb.WorkbookSet.GetLock();

        if (impWb.Worksheets.Count > 0) {
          var wsSelection = new ObservableCollection<EdSsWorksheetSelection>();
          for (var i = 0; i < impWb.Worksheets.Count; i++) {
            wsSelection.Add(new EdSsWorksheetSelection {
              WorksheetName = impWb.Worksheets[i].Name,
              WorksheetSelected = false
            });
          }

          var winEdSsSelectSheetsByName = new WinEdSsSelectSheetsByName {
            ProductName = ProductName,
            winStates = winStates,
            titleSuffix = "To Import ",
            dataGridTitle = $"Workbook: {openFileDialog.FileName}",
            WorksheetSelections = wsSelection,
            SelectMultipleSheets = true,
          };
          winEdSsSelectSheetsByName.ShowDialog();
          winStates = winEdSsSelectSheetsByName.winStates;

          var wsNameSelection = winEdSsSelectSheetsByName.WorksheetSelections.Where(e => e.WorksheetSelected)
            .Select(e => e.WorksheetName).ToList();

          // Only the names present before the import are checked for clashes.
          var wsNameAll = new List<string>();
          for (var i = 0; i < srcWb.Worksheets.Count; i++) {
            wsNameAll.Add(srcWb.Worksheets[i].Name);
          }

          for (var i = 0; i < wsNameSelection.Count; i++) {
            var name = wsNameSelection[i];
            var wsToCopy = impWb.Worksheets[name];
            var wsToCopyName = wsToCopy.Name;
            var wsNo = 1;
            while (wsNameAll.Any(elt => elt.Equals(wsToCopyName, StringComparison.InvariantCultureIgnoreCase))) {
              wsToCopyName = $"{wsToCopy.Name}_{wsNo}";
              wsNo++;
            }
            // The sheet is renamed inside the opened workbook before copying, so the copy can be
            // looked up by the unique name on the next line.
            wsToCopy.Name = wsToCopyName;
            wsToCopy.CopyAfter(srcWb.Worksheets[wsNameAll.Last()]);
            srcWb.Worksheets[wsToCopyName].Select();
          }
        }
      }
      catch (Exception exc) {
        MessageBox.Show("Import Worksheets failed:\n" + exc.Message, $"{ProductName}: Import Worksheets", MessageBoxButton.OK,
        MessageBoxImage.Error);
      }
      finally {
        if (impWb != null) {
          impWb.WorkbookSet.ReleaseLock();
        }
        srcWb.WorkbookSet.ReleaseLock();
        // Delete enablement is refreshed because the sheet count may have grown.
        EnableDisableDeleteWorksheets();
      }
    }
    return true;
  }

  private void ImportWorksheets_Click(object sender, RoutedEventArgs e) {
    ImportWorksheets();
  }

  #region Frequently used functions for command actions in Edit Sheet

  //
  // SortRows 
  //
  private void BtnSort_OnClick(object sender, RoutedEventArgs e) {
    e.Handled = SortRows();
  }

  /// <summary>
  /// Hands the view and workbook to the sort dialog while the lock is held, then takes back the
  /// view, workbook and window states it returns.
  /// </summary>
  private bool SortRows() {
    srcWb.WorkbookSet.GetLock();
    var winEdSsSort = new WinEdSsSort { ProductName = ProductName, winStates = winStates, ssgWbv = ssgWbv, srcWb = srcWb, Owner = this };
    winEdSsSort.ShowDialog();
    winStates = winEdSsSort.winStates;
    ssgWbv = winEdSsSort.ssgWbv;
    srcWb = winEdSsSort.srcWb;
    srcWb.WorkbookSet.ReleaseLock();
    return true;
  }

  private void SortRows_Click(object sender, RoutedEventArgs e) {
    e.Handled = SortRows();
  }

  /// <summary>
  /// Bound flags that enable Undo and Redo. UpdateCanUndoCanRedo refreshes them from the view's
  /// command manager.
  /// </summary>
  public bool CanUndo
  {
    get => _CanUndo;
    set
    {
      _CanUndo = value;
      OnPropertyChanged();
    }
  }

  private bool _CanUndo;

  private void Undo_Click(object sender, RoutedEventArgs e) {
    // Activates the current cell first, then undoes one command if any is available and refreshes
    // the flags.
    ssgWbv.ActiveWorkbookSet.GetLock();
    ssgWbv.ActiveCell.Activate();
    if (ssgWbv.ActiveCommandManager.CanUndo) {
      ssgWbv.ActiveCommandManager.Undo();
    }
    ssgWbv.ActiveWorkbookSet.ReleaseLock();
    UpdateCanUndoCanRedo();
  }

  public bool CanRedo
  {
    get => _CanRedo;
    set
    {
      _CanRedo = value;
      OnPropertyChanged();
    }
  }

  private bool _CanRedo;

  private void Redo_Click(object sender, RoutedEventArgs e) {
    ssgWbv.ActiveWorkbookSet.GetLock();
    ssgWbv.ActiveCell.Activate();
    if (ssgWbv.ActiveCommandManager.CanRedo) {
      ssgWbv.ActiveCommandManager.Redo();
    }
    ssgWbv.ActiveWorkbookSet.ReleaseLock();
    UpdateCanUndoCanRedo();
  }

  private void ssgWbv_CellBeginEdit(object sender, CellBeginEditEventArgs e) {
    // Both flags are cleared while a cell is being edited and read again when the edit ends or is
    // cancelled.
    CanUndo = false;
    CanRedo = false;
  }

  private void ssgWbv_CellEndEdit(object sender, CellEndEditEventArgs e) {
    UpdateCanUndoCanRedo();
  }

  private void ssgWbv_CellCancelEdit(object sender, CellCancelEditEventArgs e) {
    UpdateCanUndoCanRedo();
  }
  
  private void SsgWbv_OnRangeSelectionChanged(object sender, RangeSelectionChangedEventArgs e) {
    UpdateCanUndoCanRedo();
  }

  private void UpdateCanUndoCanRedo() {
    // The null check covers calls made before the view exists.
    if (ssgWbv != null) {
      ssgWbv.ActiveWorkbookSet.GetLock();
      CanUndo = ssgWbv.ActiveCommandManager.CanUndo;
      CanRedo = ssgWbv.ActiveCommandManager.CanRedo;
      ssgWbv.ActiveWorkbookSet.ReleaseLock();
    }
  }

  private void EnableDisableDeleteWorksheets() {
    srcWb.WorkbookSet.GetLock();
    // Delete is offered only when there is more than one worksheet, since the source sheet itself
    // can never be deleted.
    menuItemDeleteWorksheets.IsEnabled = tbButtonDeleteWorksheets.IsEnabled =
      ssgWbv.ActiveWorkbook.Worksheets.Count > 1;
    srcWb.WorkbookSet.ReleaseLock();
  }

  private bool DeleteWorksheets() {
    // Lists every sheet except the source sheet, compared without case, and deletes the ones
    // chosen. The finally block reselects the source sheet and refreshes delete enablement even if
    // a deletion failed.
    srcWb.WorkbookSet.GetLock();
    try {
      var wsSelection = new ObservableCollection<EdSsWorksheetSelection>();
      for (var i = 0; i < srcWb.Worksheets.Count; i++) {
        if (!srcWb.Worksheets[i].Name.Equals(srcWs.Name, StringComparison.InvariantCultureIgnoreCase)) {
          wsSelection.Add(new EdSsWorksheetSelection {
            WorksheetName = srcWb.Worksheets[i].Name,
            WorksheetSelected = false
          });
        }
      }

      var winEdSsSelectSheetsByName = new WinEdSsSelectSheetsByName {
        ProductName = ProductName,
        winStates = winStates,
        titleSuffix = "To Delete ",
        dataGridTitle = $"Workbook: {srcWb.Name}",
        WorksheetSelections = wsSelection,
        SelectMultipleSheets = true,
      };
      winEdSsSelectSheetsByName.ShowDialog();
      winStates = winEdSsSelectSheetsByName.winStates;

      var wsNameSelection = winEdSsSelectSheetsByName.WorksheetSelections.Where(e => e.WorksheetSelected)
        .Select(e => e.WorksheetName).ToList();

      for (var i = 0; i < wsNameSelection.Count; i++) {
        srcWb.Worksheets[wsNameSelection[i]].Delete();
      }
    }
    catch (Exception exc) {
      MessageBox.Show("Delete Worksheets failed:\n" + exc.Message, $"{ProductName}: Delete Worksheets", MessageBoxButton.OK,
      MessageBoxImage.Error);
    }
    finally {
      srcWs.Select();
      srcWb.WorkbookSet.ReleaseLock();
      EnableDisableDeleteWorksheets();
    }
    return true;
  }

  private void DeleteWorksheets_Click(object sender, RoutedEventArgs e) {
    DeleteWorksheets();
  }
  public event PropertyChangedEventHandler PropertyChanged;

  /// <summary>
  /// CallerMemberName supplies the calling property's name, so the setters call this without
  /// arguments.
  /// </summary>
  protected void OnPropertyChanged([CallerMemberName] string propertyName = null) {
    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
  }

  private void ImportAplVariable_Click(object sender, RoutedEventArgs e) {
    // Gets a variable name from MainWindow, then its value and dimensions, and writes it into a
    // worksheet named after the variable. A blank name or a failed fetch ends early with nothing
    // changed.
    var aplVarName = mw.EdssImportAplVarName();
    if (string.IsNullOrWhiteSpace(aplVarName)) {
      return;
    }
    Aval? aplValue = null;
    var rowCount = 0;
    var colCount = 0;
    if (!mw.EdssImportAval(aplVarName, out aplValue, out rowCount, out colCount, out var errMsg)) {
      MessageBox.Show($"Import APL variable {aplVarName} failed\n{errMsg}", $"{ProductName}: ⎕EDSS: Import APL Variable", MessageBoxButton.OK, MessageBoxImage.Error);
      return;
    }
    srcWb.WorkbookSet.GetLock();
    try {
      var wsName = aplVarName;
      var wsNames = new List<string>();
      for (var i = 0; i < srcWb.Worksheets.Count; i++) {
        wsNames.Add(srcWb.Worksheets[i].Name);
      }
      IWorksheet useWs;
      // When a sheet with that name exists, Yes clears and reuses it. No adds a new sheet with the
      // first free suffix starting at _0: X becomes X_0, or X_1 if X_0 exists. Cancel or closing
      // the box stops.
      if (wsNames.Any(n => n.Equals(wsName, StringComparison.InvariantCultureIgnoreCase))) {
        var sb = new StringBuilder();
        sb.AppendLine($"Worksheet ({wsName} exists for this APL variable");
        sb.AppendLine($" Click Yes to overwrite the existing worksheet data");
        sb.AppendLine($" Click No to create a new worksheet with the name {wsName}");
        sb.AppendLine($" Click Cancel to not Import the APL variable {wsName}");
        var response = MessageBox.Show(sb.ToString(),
          $"{ProductName}: ⎕EDSS: Import APL Variable", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);
        switch (response) {
          case MessageBoxResult.Yes:
            useWs = srcWb.Worksheets[wsName];
            useWs.Cells.Clear();
            break;
          case MessageBoxResult.No:
            var newWsName = wsName;
            var i = -1;
            do {
              i++;
              newWsName = $"{wsName}_{i}";
            } while (wsNames.Any(n => n.Equals(newWsName, StringComparison.InvariantCultureIgnoreCase)));
            wsName = newWsName;
            useWs = srcWb.Worksheets.Add();
            useWs.Name = wsName;
            break;
          case MessageBoxResult.Cancel:
          default:
            return;
        }
      } else {
        useWs = srcWb.Worksheets.Add();
        useWs.Name = wsName;
      }
      // A failed load is reported but the sheet is still activated. As in the first load, a
      // failure also sets errCode to 0 and clears userCancelled.
      if (DataFromAplToSsg(srcWb.WorkbookSet, useWs, aplValue, aplVarName, rowCount, colCount, ref errMsg) == 0) {
        MessageBox.Show($"Import APL variable {aplVarName} to worksheet {wsName} failed", $"{ProductName}: ⎕EDSS: Import APL Variable", MessageBoxButton.OK, MessageBoxImage.Error);
      }
      // The new or reused sheet becomes active, with A1 as the current cell.
      ssgWbv.ActiveWorkbook = srcWb;
      ssgWbv.ActiveWorksheet = useWs;
      useWs.Select();
      useWs.Range[0, 0].Activate();
      EnableDisableDeleteWorksheets();
    }
    catch (Exception exc) {
      MessageBox.Show($"Import APL variable {aplVarName} failed\n{exc.Message}", $"{ProductName}: ⎕EDSS: Import APL Variable", MessageBoxButton.OK, MessageBoxImage.Error);
    }
    finally {
      srcWb.WorkbookSet.ReleaseLock();
    }
  }

  private void menuItemImportAplVariable_Click(object sender, RoutedEventArgs e) {
    // The menu item shares the toolbar and Ctrl+G path.
    ImportAplVariable_Click(sender, e);
  }


  #endregion Frequently used functions for command actions in Edit Sheet

  private void menuItemAutoFitColumns_Click(object sender, RoutedEventArgs e) {
    // Autofit runs as an undoable command through the view's command manager, so it can be undone
    // like an edit; the undo and redo flags are refreshed afterwards.
    wbSet = ssgWbv.ActiveWorkbookSet;
    srcWb = ssgWbv.ActiveWorkbook;
    wbSet.GetLock();
    var undoableAutoFitColumns = new UndoableAutoFitCommand(ssgWbv.ActiveWorksheetWindowInfo.RangeSelection);
    ssgWbv.ActiveCommandManager.Execute(undoableAutoFitColumns);
    wbSet.ReleaseLock();
    UpdateCanUndoCanRedo();
  }

  private void menuItemAutoFitRows_Click(object sender, RoutedEventArgs e) {
    wbSet = ssgWbv.ActiveWorkbookSet;
    srcWb = ssgWbv.ActiveWorkbook;
    wbSet.GetLock();
    var rng = ssgWbv.ActiveWorksheetWindowInfo.RangeSelection;
    UndoableAutoFitRowsCommand undoableAutoFitRows = new(rng);
    ssgWbv.ActiveCommandManager.Execute(undoableAutoFitRows);
    // After the rows are fitted, the first cell of the selection becomes the active cell.
    rng.Cells[0, 0].Activate();
    wbSet.ReleaseLock();
    UpdateCanUndoCanRedo();
  }
}
