/*
 * Keeps the form's MDI windows, menus, toolbar and undo buttons in step with the open workbooks
 * and the current command state by using dirty flags. The Invalidate methods only set a flag, and
 * the matching Validate method clears it and rebuilds the affected controls in one pass. Most
 * Validate methods wait until the form has loaded or been shown. File paths are queued into
 * _filenames from an array or a directory and are then opened one at a time by LoadFiles, while
 * SaveSettings writes the form's options to application settings. The interface regions forward
 * host, undo observer, designer surface and focus target members to the form's own members.
 */
using Window = SpreadsheetGear.WorkbookWindowBase;
using IWorkbookView = SpreadsheetGear.WorkbookViewBase;
using DialogManagerDelegate = SpreadsheetGear.IDialogManagerDelegate;
using SpreadsheetGear.Advanced;
#nullable disable
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
    
using SpreadsheetGear;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Drawing;
using SpreadsheetGear.Printing;
using SpreadsheetGear.Windows.Forms.Properties;
                
namespace SpreadsheetGear.Windows.Forms
{
    /// <summary>
    /// WorkbookDesigner provides a Form class that may be used to design and edit IWorkbook spreadsheets.
    /// </summary>
    public partial class WorkbookDesigner : System.Windows.Forms.Form, 
        IFocusTarget, IDesignerSurface, IWorkbookDesignerHost, IUndoObserver
    {
    	#region Private Methods
    	
		/// <summary>
		/// Copies ten form properties into the application settings and then saves them. Any
		/// exception, whether from reading a property or from Save, is swallowed, so a settings
		/// failure never reaches the caller.
		/// </summary>
		void SaveSettings()
		{
			try
			{ 
				Settings.Default.WorkbookDesignerWindowState = WindowState; 
				// The enum is stored as its integer value, so whatever reads this setting back
				// must cast it to the control kind again.
				Settings.Default.WorkbookDesignerControlType = (int)ControlType; 
				Settings.Default.RecentFileList = RecentFileList.FileList; 
				Settings.Default.RecentFileListMaxEntries = RecentFileListMaxEntries; 
				Settings.Default.DisplayFormulaStrip = DisplayFormulaBar;
				Settings.Default.DisplayStatusStrip = DisplayStatusStrip;
				Settings.Default.DisplayToolStripStandard = DisplayToolStripStandard;
				Settings.Default.UndoLimit = UndoLimit;
				Settings.Default.AltStartupPath = AltStartupPath;
				Settings.Default.SheetsInNewWorkbook = SheetsInNewWorkbook;
				// Save is what writes the assigned values to the settings store; without it, the
				// assignments above last only for this run of the process.
				Properties.Settings.Default.Save(); 
			}
			catch {}
		}
		
		/// <summary>
		/// Appends each non-null entry of the array to _filenames in array order, and a null array
		/// adds nothing. Duplicates are not filtered out, so a path listed twice is queued twice
		/// for LoadFiles.
		/// </summary>
		void AddFiles(string[] filelist)
		{
			if (filelist != null)
			{
				for (int i = 0; i < filelist.Length; i++)
				{
					if (filelist[i] != null)
						_filenames.Add(filelist[i]); 
				}
			}
		}
		
		/// <summary>
		/// Queues the files in the top level of the directory that match "*.xls*". For example,
		/// "a.xlsx" and "b.xls" are queued but "c.csv" is not. Nothing happens when the UI is not
		/// user-interactive or the path is null or empty, and directory errors such as a missing
		/// folder are swallowed, so nothing is added.
		/// </summary>
		void AddFiles(string path)
		{
			if (UIManager.IsUIUserInteractive && path != null && path.Length > 0)
			{
				try
				{
					AddFiles(Directory.GetFiles(path, "*.xls*"));
				}
				catch (System.Exception)
				{
				}
			}
		}

		/// <summary>
		/// Opens every queued path in queue order through the UI manager. DoEvents runs before each
		/// open so that pending window messages are handled between files. The password-abort
		/// result is ignored, and an exception from one file is swallowed so that the remaining
		/// files still load. The queue is not cleared here.
		/// </summary>
		void LoadFiles()
		{
			for (int i = 0; i < _filenames.Count; i++)
			{
				try
				{
					System.Windows.Forms.Application.DoEvents();
					bool abortedPassword;
					UIManager.PerformCommandOpenFile(_filenames[i], out abortedPassword);
				}
				catch (System.Exception)
				{
				}
			}
		}

		/// <summary>
		/// Only marks the windows as stale. The actual window sync is deferred to ValidateWindows,
		/// so several workbook changes in a row cost a single resync.
		/// </summary>
		internal void InvalidateWindows()
		{
			_windowsInvalid = true;
		}

		/// <summary>
		/// Syncs only after the form has loaded. The flag is cleared before SyncWindows runs, so an
		/// invalidation raised during the sync stays set for the next call instead of being lost.
		/// </summary>
		internal void ValidateWindows()
		{
			if (_formLoaded & _windowsInvalid)
			{
				_windowsInvalid = false;
				SyncWindows();
			}
		}
		
		/// <summary>
		/// Works in two passes. The first pass closes each window whose workbook is null or no
		/// longer in Workbooks. The second pass gives each workbook with no window a new one and
		/// retitles the windows of the other workbooks with a 1-based index and the total count.
		/// For example, a workbook with two windows gets titles built from (workbook, 1, 2) and
		/// (workbook, 2, 2). The close pass runs first so that closed windows are not counted when
		/// titles are built.
		/// </summary>
		void SyncWindows()
		{
			List<Window> windows = GetWindows();
			for (int i = 0; i < windows.Count; i++)
			{
				Window window = windows[i];
				IWorkbook workbook = window.MyWorkbook;
				if (workbook == null || !Workbooks.Contains(workbook))
				{
					Activate();
					window.Close();
				}
			}
			for (int i = 0; i < Workbooks.Count; i++)
			{
				IWorkbook workbook = Workbooks[i];
				// Windows are fetched again for each workbook so the list reflects any closes made
				// by the first pass.
				windows = GetWindows(workbook);
				if (windows.Count == 0)
					NewWindow(workbook, 0, workbook.WindowInfos.Count);
				else
					for (int j = 0; j < windows.Count; j++)
						windows[j].Text = WorkbookWindow.BuildTitle(workbook, j+1, windows.Count);
			}
		}

		[Conditional("DEBUG")]
		private void AssertValid()
		{
			List<Window> windows = GetWindows();
			foreach (Window window in windows)
			{
			}
			
			foreach (IWorkbook workbook in Workbooks)
			{
				windows = GetWindows(workbook);
				if (windows.Count != 1)
				{
					foreach (Window window in windows)
					{ }
				}
			}
		}

		[Conditional("DEBUG")]
		private void AssertValidCommand(object sender)
		{
			if (!(sender is System.Windows.Forms.ToolStripMenuItem))
			{
			}
		}

		/// <summary>
		/// Marks both the menus and the toolbar as stale; each is rebuilt separately by
		/// ValidateMenuCommands and ValidateToolbarCommands.
		/// </summary>
		void InvalidateCommands()
		{
			_menuCommandsInvalid = true;
			_toolbarCommandsInvalid = true;
		}

		/// <summary>
		/// Status text is written only after the form has been shown. Earlier updates are dropped
		/// rather than queued.
		/// </summary>
		void StatusInfoChange(string status)
		{
			if (_formShown)
				toolStripStatusLabel.Text = status;
		}

		/// <summary>
		/// Recomputes the enabled state, visibility, text and check state of the menu items in one
		/// pass, once the form is shown and the menus are flagged. Most items ask ActiveValidator
		/// or SelectionManager whether their command can run. The three manager properties are read
		/// once into locals.
		/// </summary>
		void ValidateMenuCommands()
		{
			if (_formShown & _menuCommandsInvalid)
			{
				_menuCommandsInvalid = false;
				UIManager uiManager = UIManager;
				ActiveValidator activeValidator = ActiveValidator;
				SelectionManager selectionManager = SelectionManager;
				
				IWorkbookView activeWindow = uiManager.ActiveWorkbookView;
				IWorkbook activeWorkbook = activeValidator.Workbook;
				ISheet activeSheet = activeValidator.MyActiveSheet;

				bool haveActiveWindow = activeWindow != null;
				bool haveActiveWorkbook = activeWorkbook != null;
				bool haveActiveSheet = activeSheet != null;
				// noWait is false while the UI manager runs with a yield handler. In that state,
				// New, Open, Exit and the options commands are disabled, and so is every command
				// that also needs a workbook or sheet.
				bool noWait = !uiManager.RunningWithYieldHandler;

				// File
				bool fileEnabled = haveActiveWorkbook && noWait;
				// fileEnabled needs both an active workbook and no yield handler running, and
				// sheetEnabled needs an active sheet under the same condition.
				bool sheetEnabled = haveActiveSheet && noWait;
				// The && short-circuit means SupportsPrintPreview is called only when there is an
				// active view. When preview is unsupported, the preview submenu is hidden rather
				// than disabled.
				bool canPrintPreview = haveActiveWindow && activeWindow.SupportsPrintPreview();
				fileNewMenuItem.Enabled = noWait;
				fileOpenMenuItem.Enabled = noWait;
				fileCloseMenuItem.Enabled = fileEnabled;
				fileSaveMenuItem.Enabled = fileEnabled;
				fileSaveAsMenuItem.Enabled = fileEnabled;
				fileSavePasswordMenuItem.Enabled = fileEnabled;
				// The save-with-password item is kept hidden whatever the state, although its
				// enabled state is still updated.
				fileSavePasswordMenuItem.Visible = false;
				filePageSetupMenuItem.Enabled = selectionManager.CanPerformCommandPageSetup(activeValidator);
				fileSetPrintAreaMenuItem.Enabled = activeValidator.CanPerformCommandSetPrintAreaOnCurrentSheet();
				fileClearPrintAreaMenuItem.Enabled = activeValidator.CanPerformCommandResetPrintAreaOnCurrentSheet();
				fileSetPrintTitleRowsMenuItem.Enabled = activeValidator.CanPerformCommandSetPrintTitleRowsOnCurrentSheet();
				fileClearPrintTitleRowsMenuItem.Enabled = activeValidator.CanPerformCommandResetPrintAreaOnCurrentSheet();
				fileSetPrintTitleColumnsMenuItem.Enabled = activeValidator.CanPerformCommandSetPrintTitleColumnsOnCurrentSheet();
				fileClearPrintTitleColumnsMenuItem.Enabled = activeValidator.CanPerformCommandResetPrintAreaOnCurrentSheet();
				filePrintPreviewSelectionMenuItem.Enabled = activeValidator.CanPerformCommandPrint(PrintWhat.CurrentSelection);
				filePrintPreviewSheetMenuItem.Enabled = activeValidator.CanPerformCommandPrint(PrintWhat.ActiveSheet);
				filePrintPreviewWorkbookMenuItem.Enabled = activeValidator.CanPerformCommandPrint(PrintWhat.EntireWorkbook);
				filePrintPreviewMenu.Visible = canPrintPreview;
				filePrintSelectionMenuItem.Enabled = activeValidator.CanPerformCommandPrint(PrintWhat.CurrentSelection);
				filePrintSheetMenuItem.Enabled = activeValidator.CanPerformCommandPrint(PrintWhat.ActiveSheet);
				filePrintWorkbookMenuItem.Enabled = activeValidator.CanPerformCommandPrint(PrintWhat.EntireWorkbook);
				fileExitMenuItem.Enabled = noWait;
				
				// Edit
				editCutMenuItem.Enabled = activeValidator.CanPerformCommandCut();
				editCopyMenuItem.Enabled = activeValidator.CanPerformCommandCopy();
				editPasteMenuItem.Enabled = activeValidator.CanPerformCommandPaste();
				editPasteSpecialMenuItem.Enabled = activeValidator.CanPerformCommandPasteSpecial();
				editClearAllMenuItem.Enabled = selectionManager.CanShowClearAllMenuItem(activeValidator);
				editClearContentsMenuItem.Enabled = activeValidator.CanPerformCommandClear();
				editClearFormatsMenuItem.Enabled = activeValidator.CanPerformCommandClear();
				editClearCommentsMenuItem.Enabled = selectionManager.CanShowClearCommentsMenuItem(activeValidator);
				editFillDownMenuItem.Enabled = activeValidator.CanPerformCommandClear();
				editFillRightMenuItem.Enabled = activeValidator.CanPerformCommandClear();
				editFillUpMenuItem.Enabled = activeValidator.CanPerformCommandClear();
				editFillLeftMenuItem.Enabled = activeValidator.CanPerformCommandClear();
				editFillDataSeriesMenuItem.Enabled = activeValidator.CanPerformCommandClear();
				editCopySheetMenuItem.Enabled = activeValidator.CanPerformCommandCopySheet();
				editDeleteMenuItem.Enabled = selectionManager.CanPerformCommandDelete(activeValidator);
				// The Delete item's label is recomputed from the current selection, so it can
				// differ depending on what is selected.
				editDeleteMenuItem.Text = selectionManager.ControlAwareDeleteDisplayText(activeValidator);
				editDeleteSheetMenuItem.Enabled = activeValidator.CanPerformCommandDeleteSheet();
				editFindMenuItem.Enabled = activeValidator.CanPerformCommandClear();
				editReplaceMenuItem.Enabled = activeValidator.CanPerformCommandClear();
				editGoToMenuItem.Enabled = activeValidator.CanPerformCommandGoTo();
				
				// View
				viewWorkbookExplorerMenuItem.Enabled = noWait;
				// The range explorer is enabled whenever no yield handler is running. While one is
				// running, it stays enabled only if the validator allows showing it. The shape
				// explorer two lines below follows the same rule.
				viewRangeExplorerMenuItem.Enabled = noWait || activeValidator.CanPerformCommandShowCellExplorer();
				viewChartExplorerMenuItem.Enabled = noWait;
				viewShapeExplorerMenuItem.Enabled = noWait || activeValidator.CanPerformCommandShowShapeExplorer();
				viewToolbarStandardMenuItem.Enabled = true;
				viewFormulaBarMenuItem.Enabled = true;
				viewStatusBarMenuItem.Enabled = true;
				viewZoomMenuItem.Enabled = activeValidator.CanPerformCommandZoom();
				
				// Insert
				insertCellsMenuItem.Enabled = activeValidator.CanPerformCommandInsert();
				insertRowsMenuItem.Enabled = activeValidator.CanPerformCommandInsertRows();
				insertColumnsMenuItem.Enabled = activeValidator.CanPerformCommandInsertColumns();
				insertWorksheetMenuItem.Enabled = activeValidator.CanPerformCommandInsertWorksheet();
				insertChartSheetMenuItem.Enabled = activeValidator.CanPerformCommandInsertChartSheet();
				insertChartMenuItem.Enabled = selectionManager.CanPerformCommandInsert(activeValidator, ShapeType.Chart);

				// The page break item toggles between create and remove. Its text and its enabling
				// check both follow IsCreatePageBreakCommand, so the label matches the command it
				// enables.
				if (activeValidator.IsCreatePageBreakCommand())
				{
					pageBreakMenuItem.Text = "Page &Break";
					pageBreakMenuItem.Enabled = activeValidator.CanPerformCommandCreatePageBreak();
				}
				else
				{
					pageBreakMenuItem.Text = "Remove Page &Break";
					pageBreakMenuItem.Enabled = activeValidator.CanPerformCommandDeletePageBreak();
				}

				insertDefinedNameSheetMenuItem.Enabled = activeValidator.CanPerformCommandInsertDefinedName();
				insertDefinedNameWorkbookMenuItem.Enabled = activeValidator.CanPerformCommandInsertDefinedName();
				insertCommentMenuItem.Enabled = selectionManager.CanShowInsertCommentMenuItem(activeValidator);
				insertPictureMenuItem.Enabled = selectionManager.CanPerformCommandInsert(activeValidator, ShapeType.Picture);
				insertTextBoxMenuItem.Enabled = selectionManager.CanPerformCommandInsert(activeValidator, ShapeType.TextBox);
				// All nine form control items share the FormControl check, so they are enabled or
				// disabled together.
				insertFormControlButtonMenuItem.Enabled = selectionManager.CanPerformCommandInsert(activeValidator, ShapeType.FormControl);
				insertFormControlCheckBoxMenuItem.Enabled = selectionManager.CanPerformCommandInsert(activeValidator, ShapeType.FormControl);
				insertFormControlComboBoxMenuItem.Enabled = selectionManager.CanPerformCommandInsert(activeValidator, ShapeType.FormControl);
				insertFormControlGroupBoxMenuItem.Enabled = selectionManager.CanPerformCommandInsert(activeValidator, ShapeType.FormControl);
				insertFormControlLabelMenuItem.Enabled = selectionManager.CanPerformCommandInsert(activeValidator, ShapeType.FormControl);
				insertFormControlListBoxMenuItem.Enabled = selectionManager.CanPerformCommandInsert(activeValidator, ShapeType.FormControl);
				insertFormControlOptionButtonMenuItem.Enabled = selectionManager.CanPerformCommandInsert(activeValidator, ShapeType.FormControl);
				insertFormControlScrollBarMenuItem.Enabled = selectionManager.CanPerformCommandInsert(activeValidator, ShapeType.FormControl);
				insertFormControlSpinnerMenuItem.Enabled = selectionManager.CanPerformCommandInsert(activeValidator, ShapeType.FormControl);
				insertLineMenuItem.Enabled = selectionManager.CanPerformCommandInsert(activeValidator, ShapeType.Line);
				insertAutoShapeMenuItem.Enabled = selectionManager.CanPerformCommandInsert(activeValidator, ShapeType.AutoShape);
				insertHyperlinkMenuItem.Enabled = selectionManager.CanShowHyperlinkMenuItem(activeValidator);
				
				// Format
				formatSelectionMenuItem.Enabled = selectionManager.CanShowInsertFormatMenuItem(activeValidator);
				// The format item's text, like its enabled state, comes from the selection manager
				// and changes with what is selected.
				formatSelectionMenuItem.Text = selectionManager.InsertFormatDisplayText(activeValidator);
				formatRowHeightMenuItem.Enabled = activeValidator.CanPerformCommandRowHeight();
				formatRowAutoFitMenuItem.Enabled = activeValidator.CanPerformCommandRowHeight();
				formatRowHideMenuItem.Enabled = activeValidator.CanPerformCommandRowHeight();
				formatRowUnhideMenuItem.Enabled = activeValidator.CanPerformCommandRowHeight();
				formatColumnWidthMenuItem.Enabled = activeValidator.CanPerformCommandColumnWidth();
				formatColumnAutoFitMenuItem.Enabled = activeValidator.CanPerformCommandColumnWidth();
				formatColumnHideMenuItem.Enabled = activeValidator.CanPerformCommandColumnWidth();
				formatColumnUnhideMenuItem.Enabled = activeValidator.CanPerformCommandColumnWidth();
				formatColumnStandardWidthMenuItem.Enabled = activeValidator.CanPerformCommandColumnWidth();
				formatSheetRenameMenuItem.Enabled = activeValidator.CanPerformCommandRenameSheet();
				formatSheetHideMenuItem.Enabled = activeValidator.CanPerformCommandHideSheet();
				formatSheetUnhideMenuItem.Enabled = activeValidator.CanPerformCommandUnhideSheet();
				formatConditionalMenuItem.Enabled = activeValidator.CanPerformCommandConditionalFormat();
				
				// Tools
				toolsProtectSheetMenuItem.Enabled = activeValidator.CanPerformCommandToggleProtectionSheet();
				toolsProtectWorkbookMenuItem.Enabled = activeValidator.CanPerformCommandToggleProtectionWorkbook();
				toolsCalcOptionsMenuItem.Enabled = noWait;
				toolsWorkbookOptionsMenuItem.Enabled = fileEnabled;
				toolsSheetOptionsMenuItem.Enabled = sheetEnabled;
				toolsOptionsMenuItem.Enabled = noWait;
				toolsResetSettingsMenuItem.Visible = false;
				
				// Data
				dataSortMenuItem.Enabled = activeValidator.CanPerformCommandNormalSort();
				// Filter is enabled when either AutoFilter can be toggled or advanced filter setup
				// can be shown. Its check mark shows whether a filter is applied and is written
				// through SetMenuItemChecked, because this item is replaced by a checkable item in
				// InitializeHighDpi.
				dataFilterMenuItem.Enabled = activeValidator.CanPerformCommandToggleAutoFilter() || activeValidator.CanShowAdvancedFilterSetup();
				SetMenuItemChecked(dataFilterMenuItem, activeValidator.HasFilterApplied());
				dataFilterClearMenuItem.Enabled = activeValidator.CanPerformFilterClear();
				dataFilterApplyMenuItem.Enabled = activeValidator.CanPerformFilterClear();
				dataValidationMenuItem.Enabled = activeValidator.CanPerformCommandDataValidation();
				dataGoalSeekMenuItem.Enabled = activeValidator.CanPerformCommandGoalSeek();
				dataOutlineGroupMenuItem.Enabled = activeValidator.CanPerformCommandOutlineCommand();
				dataOutlineGroupMenuItem.Text = activeValidator.ControlAwareOutlineGroupDisplayText();
				dataOutlineUngroupMenuItem.Enabled = activeValidator.CanPerformCommandOutlineCommand();
				dataOutlineUngroupMenuItem.Text = activeValidator.ControlAwareOutlineUngroupDisplayText();
				dataOutlineShowDetailMenuItem.Enabled = activeValidator.CanPerformCommandOutlineCommand();
				// The show-detail and hide-detail outline items are kept hidden, while their
				// enabled state follows the outline check.
				dataOutlineShowDetailMenuItem.Visible = false;
				dataOutlineHideDetailMenuItem.Enabled = activeValidator.CanPerformCommandOutlineCommand();
				dataOutlineHideDetailMenuItem.Visible = false;
				dataOutlineClearMenuItem.Enabled = activeValidator.CanPerformCommandOutlineCommand();
				dataOutlineSettingsMenuItem.Enabled = activeValidator.CanPerformCommandOutlineCommand();

				// Window
				windowsNewWindowMenuItem.Enabled = fileEnabled;
				windowsCascadeMenuItem.Enabled = haveActiveWindow;
				windowsTileHorzMenuItem.Enabled = haveActiveWindow;
				windowsTileVertMenuItem.Enabled = haveActiveWindow;
				windowsArrangeIconsMenuItem.Enabled = haveActiveWindow;
				
				// When a split can be undone, the item reads "Remove &Split" and is enabled by
				// that same check. Otherwise it reads "&Split" and is enabled only if a split can
				// be made. The & marks the access-key letter.
				if (!activeValidator.CanUndoCommandSplit())
				{
					windowsSplitMenuItem.Text = "&Split";
					windowsSplitMenuItem.Enabled = activeValidator.CanDoCommandSplit();
				}
				else
				{
					windowsSplitMenuItem.Text = "Remove &Split";
					windowsSplitMenuItem.Enabled = activeValidator.CanUndoCommandSplit();
				}

				// Freeze panes follows the same toggle pattern. IsFreezePanesCommand chooses the
				// label, and the matching do or undo check sets the enabled state.
				if (activeValidator.IsFreezePanesCommand())
				{
					windowsFreezePanesMenuItem.Text = "&Freeze Panes";
					windowsFreezePanesMenuItem.Enabled = activeValidator.CanDoCommandFreezePanes();
				}
				else
				{
					windowsFreezePanesMenuItem.Text = "Un&freeze Panes";
					windowsFreezePanesMenuItem.Enabled = activeValidator.CanUndoCommandFreezePanes();
				}

				// Help
				helpContentsMenuItem.Visible = false;
				// The help contents, index and search items are hidden. Buy Now is shown only when
				// the UI manager allows that command.
				helpIndexMenuItem.Visible = false;
				helpSearchMenuItem.Visible = false;
				helpBuyNowMenuItem.Visible = UIManager.CanPerformCommandHelpBuyNow();
				helpAboutMenuItem.Enabled = true;
			}
		}

		/// <summary>
		/// Toolbar counterpart of ValidateMenuCommands, with the same shown-and-flagged gating. The
		/// formula bar is enabled whenever a workbook is active, even while a yield handler runs.
		/// The print and preview buttons act on the active sheet only, and the help button is
		/// always disabled.
		/// </summary>
		void ValidateToolbarCommands()
		{
			if (_formShown && _toolbarCommandsInvalid)
			{
				_toolbarCommandsInvalid = false;
				UIManager uiManager = UIManager;
				ActiveValidator activeValidator = ActiveValidator;
				
				IWorkbookView activeWindow = uiManager.ActiveWorkbookView;
				IWorkbook activeWorkbook = activeValidator.Workbook;

				bool haveActiveWindow = activeWindow != null;
				bool haveActiveWorkbook = activeWorkbook != null;
				bool noWait = !uiManager.RunningWithYieldHandler;
				bool fileEnabled = haveActiveWorkbook && noWait;
				bool canPrintPreview = haveActiveWindow && activeWindow.SupportsPrintPreview();
				
				formulaBar.Enabled = haveActiveWorkbook;
				newToolStripButton.Enabled = noWait;
				openToolStripButton.Enabled = noWait;
				saveToolStripButton.Enabled = fileEnabled;
				printToolStripButton.Enabled = 
					activeValidator.CanPerformCommandPrint(PrintWhat.ActiveSheet);
				// The preview button is hidden when the active view cannot preview, but its
				// enabled state still follows the active-sheet print check.
				printPreviewToolStripButton.Visible = canPrintPreview;
				printPreviewToolStripButton.Enabled = 
					activeValidator.CanPerformCommandPrint(PrintWhat.ActiveSheet);
				cutToolStripButton.Enabled = activeValidator.CanPerformCommandCut();
				copyToolStripButton.Enabled = activeValidator.CanPerformCommandCopy();
				pasteToolStripButton.Enabled = activeValidator.CanPerformCommandPaste();
				helpToolStripButton.Enabled = false;
			}
		}

		/// <summary>
		/// Only marks the undo state as stale; the refresh happens at the next ValidateUndo.
		/// </summary>
		internal void InvalidateUndo()
		{
			_undoCommandInvalid = true;
		}

		/// <summary>
		/// Unlike the menu and toolbar validation, this runs whether or not the form has been
		/// shown. The menu items take both the enabled state and the display text from the command
		/// manager, while the toolbar buttons take only the enabled state.
		/// </summary>
		internal void ValidateUndo()
		{
			if (_undoCommandInvalid)
			{
				_undoCommandInvalid = false;
				SpreadsheetGear.Commands.CommandManager cm = CommandManager;
				editRedoMenuItem.Enabled = cm.RedoEnabled;
				editRedoMenuItem.Text = cm.RedoDisplayText;
				editUndoMenuItem.Enabled = cm.UndoEnabled;
				editUndoMenuItem.Text = cm.UndoDisplayText;
				redoToolStripButton.Enabled = cm.RedoEnabled;
				undoToolStripButton.Enabled = cm.UndoEnabled;
			}
		}
        #endregion
		
        /// <summary>
        /// Swaps the formula bar, status bar, standard toolbar and filter items for checkable items
        /// and rewires their click handlers. Each field is reassigned to the new item so that later
        /// code, such as ValidateMenuCommands, updates the item actually shown in the menu.
        /// </summary>
        void InitializeHighDpi()
        {
            viewFormulaBarMenuItem = ReplaceMenuItem(viewMenu, viewFormulaBarMenuItem, 
                new EventHandler(ViewFormulaBar_Click));
            viewStatusBarMenuItem = ReplaceMenuItem(viewMenu, viewStatusBarMenuItem, 
                new EventHandler(ViewStatusStrip_Click));
            viewToolbarStandardMenuItem = ReplaceMenuItem(viewToolbarsMenu, viewToolbarStandardMenuItem, 
                new EventHandler(ViewToolStripStandard_Click));
            dataFilterMenuItem = ReplaceMenuItem(dataFilterMenu, dataFilterMenuItem, 
                new EventHandler(DataFilter_Click));
        }

        /// <summary>
        /// Builds a CheckableMenuItem at the same position in parent's drop-down and carries over
        /// only the name, text and check state, plus the given click handler. Other properties and
        /// handlers of the old item are not copied. menuItem must be a direct child of parent,
        /// because IndexOf returns -1 otherwise.
        /// </summary>
        System.Windows.Forms.ToolStripMenuItem ReplaceMenuItem(
            System.Windows.Forms.ToolStripMenuItem parent, 
            System.Windows.Forms.ToolStripMenuItem menuItem, 
            EventHandler clickHandler)
        {
            ToolStripItemCollection items = parent.DropDownItems;
            int index = items.IndexOf(menuItem);
            string name = menuItem.Name;
            string text = menuItem.Text;
            bool isChecked = menuItem.Checked;
            // The name, text and check state are captured before the old item is removed and
            // disposed. Removing it first means inserting at the saved index puts the new item
            // exactly where the old one was.
            items.Remove(menuItem);
            menuItem.Dispose();
            menuItem = new CheckableMenuItem();
            // The check state is applied through SetMenuItemChecked, so on the new checkable item
            // it is stored as CheckBoxVisible.
            SetMenuItemChecked(menuItem, isChecked);
            menuItem.Name = name;
            menuItem.Text = text;
            menuItem.Click += clickHandler;
            items.Insert(index, menuItem);
            return menuItem;
        }

        /// <summary>
        /// For items implementing ICheckableMenuItem, the check state is held in CheckBoxVisible;
        /// for plain items it is held in Checked.
        /// </summary>
        bool IsMenuItemChecked(System.Windows.Forms.ToolStripMenuItem menuItem)
        {
            if (menuItem is ICheckableMenuItem)
                return ((ICheckableMenuItem)menuItem).CheckBoxVisible;
            else
                return menuItem.Checked;
        }

        /// <summary>
        /// Pairs with IsMenuItemChecked. On a plain item, Checked is assigned only when the value
        /// actually changes.
        /// </summary>
        void SetMenuItemChecked(System.Windows.Forms.ToolStripMenuItem menuItem, bool b)
        {
            if (menuItem is ICheckableMenuItem)
                ((ICheckableMenuItem)menuItem).CheckBoxVisible = b;
            else if (menuItem.Checked != b)
                menuItem.Checked = b;
        }

        #region IWorkbookDesignerHost Members

        /// <summary>
        /// These explicit interface members forward the host interface to the form's own properties
        /// and methods.
        /// </summary>
        UIManager IWorkbookDesignerHost.UIManager { get { return this.UIManager; } }

        ActiveValidator IWorkbookDesignerHost.ActiveValidator { get { return ActiveValidator; } }

        void IWorkbookDesignerHost.Activate(IWorkbookView workbookView) { Activate(workbookView); }

        Window IWorkbookDesignerHost.ActiveWindow { get { return ActiveWindow; } }

        IWorkbookView IWorkbookDesignerHost.ActiveWorkbookView { get { return ActiveWorkbookView; } }

        ControlKind IWorkbookDesignerHost.ControlType 
        { 
            get { return ControlType; } 
            set { ControlType = value; } 
        }

        DialogManagerDelegate IWorkbookDesignerHost.DialogManagerDelegate { get { return DialogManagerDelegate; } }

        /// <summary>
        /// Reads and writes the Form's own WindowState through base.
        /// </summary>
        FormWindowState IWorkbookDesignerHost.WindowState 
        {
            get { return base.WindowState; }
            set { base.WindowState = value; }
        }

        /// <summary>
        /// Closes the startup workbook if it is still open and unmodified, while holding the lock.
        /// The finally block releases the lock even if the close throws. _startUpWorkbook is then
        /// cleared even when a modified workbook is left open, so later calls do nothing.
        /// </summary>
        void IWorkbookDesignerHost.RemoveLock()
        {
            if (_startUpWorkbook != null)
            {
                GetLock();
                try
                {
                    if (Workbooks.Contains(_startUpWorkbook) && !_startUpWorkbook.IsModified)
                        UIManager.PerformCommandClose(_startUpWorkbook);
                    _startUpWorkbook = null;
                }
                finally
                {
                    ReleaseLock();
                }
            }
        }

        List<Window> IWorkbookDesignerHost.GetWindows() { return GetWindows(); }

        #endregion

        #region IUndoObserver Members

        /// <summary>
        /// Appending a redo entry only marks the undo state as stale; the undo and redo items
        /// refresh at the next ValidateUndo.
        /// </summary>
        void IUndoObserver.OnRedoAppend()
        {
            InvalidateUndo();
        }

        void IWorkbookDesignerHost.LayoutMdi(MdiLayout state) { base.LayoutMdi(state); }

        void IWorkbookDesignerHost.NewWindow() { NewWindow(); }
        void IWorkbookDesignerHost.NewWorkbook(string filename) { NewWorkbook(filename); }
        /// <summary>
        /// Adds the file to the recent file list, whose FileList SaveSettings persists.
        /// </summary>
        void IWorkbookDesignerHost.AddFileToMRU(string filename) { RecentFileList.Add(filename); }
        void IWorkbookDesignerHost.StatusInfoChange(string status) { StatusInfoChange(status); }

        #endregion

        #region IFocusTarget Members

        /// <summary>
        /// Converting to the form's integer Size truncates each dimension, so a requested size of
        /// 100.7 by 50.2 becomes 100 by 50.
        /// </summary>
        FloatSize IFocusTarget.Size
        {
            get { return new FloatSize((float)Width, (float)Height); }
            set { Size = new System.Drawing.Size((int)value.Width, (int)value.Height); }
        }

        bool IDesignerSurface.InvokeRequired { get { return base.InvokeRequired; } }
        /// <summary>
        /// BeginInvoke on a Windows Forms control needs a created window handle, so this reports
        /// whether the form can take posted calls yet.
        /// </summary>
        bool CanInvoke { get { return base.IsHandleCreated; } }
        bool IDesignerSurface.CanInvoke { get { return CanInvoke; } }

        /// <summary>
        /// Posts the delegate to the form's UI thread and returns without waiting. The IAsyncResult
        /// from the call is discarded.
        /// </summary>
        void IDesignerSurface.BeginInvoke(Delegate method, object[] args)
        {
            base.BeginInvoke(method, args);
        }

        /// <summary>
        /// Forwards to the form's own Focus; its return value is not passed on.
        /// </summary>
        void IFocusTarget.Focus()
        {
            base.Focus();
        }

        bool IFocusTarget.ContainsFocus { get { return base.ContainsFocus; } }

        bool IFocusTarget.Focused { get { return this.Focused; } }

        #endregion
    }
}
