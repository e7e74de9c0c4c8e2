/*
 * Builds the designer's main MDI window: a menu bar with nine drop-down menus, a standard toolbar,
 * a formula bar and a status strip, all created, wired and laid out in InitializeComponent. Each
 * menu item and toolbar button sends its Click to a handler method of this partial class. Several
 * toolbar buttons reuse the handler of their matching menu item, so a change to that handler
 * affects both. The nine top-level menus share one set of opening, opened and closed handlers.
 * Form events for load, show, activation, resize, move, closing and MDI child activation are
 * hooked at the end. Layout stays suspended on the strips and on the form until every item has
 * been added.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SpreadsheetGear.Windows.Forms;

public partial class WorkbookDesigner : Form, IDesignerSurface, IFocusTarget
{
	/// <summary>
	/// Top-level menu bar. It is set as the form's MainMenuStrip, and its MdiWindowListItem is
	/// windowsMenu, so open MDI child windows are listed under that menu.
	/// </summary>
	private MenuStrip menuStrip = null;

	/// <summary>
	/// First of the nine top-level menus. Like the other eight, it sends its drop-down opening,
	/// opened and closed events to the shared MainMenuItem_ handlers.
	/// </summary>
	private ToolStripMenuItem fileMenu = null;

	private ToolStripMenuItem fileNewMenuItem = null;

	private ToolStripMenuItem fileOpenMenuItem = null;

	/// <summary>
	/// Bound to Ctrl+W, with ShowShortcutKeys set to true explicitly.
	/// </summary>
	private ToolStripMenuItem fileCloseMenuItem = null;

	private ToolStripSeparator toolStripSeparator3 = null;

	private ToolStripMenuItem fileSaveMenuItem = null;

	/// <summary>
	/// Bound to F12, but ShowShortcutKeys is false, so the key works without being shown beside the
	/// caption.
	/// </summary>
	private ToolStripMenuItem fileSaveAsMenuItem = null;

	private ToolStripSeparator toolStripSeparator8 = null;

	private ToolStripMenuItem filePageSetupMenuItem = null;

	/// <summary>
	/// Submenu with no Click handler of its own. It holds set and clear pairs for the print area,
	/// print title rows and print title columns, split by two separators.
	/// </summary>
	private ToolStripMenuItem filePrintAreaMenu = null;

	private ToolStripMenuItem fileSetPrintAreaMenuItem = null;

	private ToolStripMenuItem fileClearPrintAreaMenuItem = null;

	private ToolStripSeparator toolStripSeparator12 = null;

	private ToolStripMenuItem fileSetPrintTitleRowsMenuItem = null;

	private ToolStripMenuItem fileClearPrintTitleRowsMenuItem = null;

	private ToolStripSeparator toolStripSeparator16 = null;

	private ToolStripMenuItem fileSetPrintTitleColumnsMenuItem = null;

	private ToolStripMenuItem fileClearPrintTitleColumnsMenuItem = null;

	/// <summary>
	/// Submenu only. The toolbar print-preview button skips it and calls PrintPreviewSheet_Click
	/// directly, the same handler as the Sheet entry.
	/// </summary>
	private ToolStripMenuItem filePrintPreviewMenu = null;

	private ToolStripMenuItem filePrintPreviewSheetMenuItem = null;

	private ToolStripMenuItem filePrintPreviewWorkbookMenuItem = null;

	private ToolStripMenuItem filePrintPreviewSelectionMenuItem = null;

	/// <summary>
	/// Submenu only. Ctrl+P sits on its Sheet entry, and the toolbar print button also goes to
	/// PrintSheet_Click.
	/// </summary>
	private ToolStripMenuItem filePrintMenu = null;

	private ToolStripMenuItem filePrintSheetMenuItem = null;

	private ToolStripMenuItem filePrintWorkbookMenuItem = null;

	private ToolStripMenuItem filePrintSelectionMenuItem = null;

	private ToolStripSeparator toolStripSeparator5 = null;

	private ToolStripMenuItem fileExitMenuItem = null;

	private ToolStripMenuItem editMenu = null;

	/// <summary>
	/// Bound to Ctrl+Z and shares Undo_Click with the toolbar undo button. The redo item does the
	/// same with Ctrl+Y and Redo_Click.
	/// </summary>
	private ToolStripMenuItem editUndoMenuItem = null;

	private ToolStripMenuItem editRedoMenuItem = null;

	private ToolStripSeparator toolStripSeparator6 = null;

	private ToolStripMenuItem editCutMenuItem = null;

	private ToolStripMenuItem editCopyMenuItem = null;

	private ToolStripMenuItem editPasteMenuItem = null;

	private ToolStripMenuItem editPasteSpecialMenuItem = null;

	private ToolStripSeparator toolStripSeparator7 = null;

	/// <summary>
	/// Down and Right carry Ctrl+D and Ctrl+R. Up and Left have no shortcut.
	/// </summary>
	private ToolStripMenuItem editFillMenu = null;

	private ToolStripMenuItem editFillDownMenuItem = null;

	private ToolStripMenuItem editFillRightMenuItem = null;

	private ToolStripMenuItem editFillUpMenuItem = null;

	private ToolStripMenuItem editFillLeftMenuItem = null;

	private ToolStripSeparator toolStripSeparator24 = null;

	private ToolStripMenuItem editFillDataSeriesMenuItem = null;

	private ToolStripMenuItem editClearMenu = null;

	private ToolStripMenuItem editClearAllMenuItem = null;

	/// <summary>
	/// Bound to the Delete key with no modifier.
	/// </summary>
	private ToolStripMenuItem editClearContentsMenuItem = null;

	private ToolStripMenuItem editClearFormatsMenuItem = null;

	private ToolStripMenuItem editClearCommentsMenuItem = null;

	private ToolStripMenuItem editCopySheetMenuItem = null;

	private ToolStripMenuItem editDeleteSheetMenuItem = null;

	private ToolStripMenuItem editDeleteMenuItem = null;

	private ToolStripSeparator toolStripSeparator9 = null;

	private ToolStripMenuItem editFindMenuItem = null;

	private ToolStripMenuItem editReplaceMenuItem = null;

	private ToolStripMenuItem editGoToMenuItem = null;

	private ToolStripMenuItem viewMenu = null;

	private ToolStripMenuItem viewWorkbookExplorerMenuItem = null;

	private ToolStripMenuItem viewRangeExplorerMenuItem = null;

	private ToolStripMenuItem viewChartExplorerMenuItem = null;

	private ToolStripMenuItem viewShapeExplorerMenuItem = null;

	private ToolStripSeparator toolStripSeparator10 = null;

	/// <summary>
	/// Holds a single entry, the Standard toolbar toggle.
	/// </summary>
	private ToolStripMenuItem viewToolbarsMenu = null;

	/// <summary>
	/// Starts checked, as do the formula bar and status bar entries, since all three controls are
	/// added to the form visible.
	/// </summary>
	private ToolStripMenuItem viewToolbarStandardMenuItem = null;

	private ToolStripMenuItem viewFormulaBarMenuItem = null;

	private ToolStripMenuItem viewStatusBarMenuItem = null;

	private ToolStripSeparator toolStripSeparator1 = null;

	private ToolStripMenuItem viewZoomMenuItem = null;

	private ToolStripMenuItem insertMenu = null;

	private ToolStripMenuItem insertCellsMenuItem = null;

	private ToolStripMenuItem insertRowsMenuItem = null;

	private ToolStripMenuItem insertColumnsMenuItem = null;

	private ToolStripMenuItem insertWorksheetMenuItem = null;

	private ToolStripSeparator toolStripSeparatorChart = null;

	/// <summary>
	/// Display order comes from the AddRange array, so Chart is listed above Chart Sheet even
	/// though its properties are set after Chart Sheet's.
	/// </summary>
	private ToolStripMenuItem insertChartMenuItem = null;

	private ToolStripMenuItem insertChartSheetMenuItem = null;

	private ToolStripSeparator toolStripSeparator17 = null;

	private ToolStripMenuItem pageBreakMenuItem = null;

	private ToolStripMenuItem insertDefinedNameMenu = null;

	private ToolStripMenuItem insertDefinedNameSheetMenuItem = null;

	private ToolStripMenuItem insertDefinedNameWorkbookMenuItem = null;

	private ToolStripMenuItem insertCommentMenuItem = null;

	private ToolStripSeparator toolStripSeparator19 = null;

	private ToolStripMenuItem insertPictureMenuItem = null;

	private ToolStripMenuItem insertTextBoxMenuItem = null;

	/// <summary>
	/// Submenu listing nine form-control kinds, each with its own Click handler.
	/// </summary>
	private ToolStripMenuItem insertFormControlMenu = null;

	private ToolStripMenuItem insertFormControlButtonMenuItem = null;

	private ToolStripMenuItem insertFormControlCheckBoxMenuItem = null;

	private ToolStripMenuItem insertFormControlComboBoxMenuItem = null;

	private ToolStripMenuItem insertFormControlGroupBoxMenuItem = null;

	private ToolStripMenuItem insertFormControlLabelMenuItem = null;

	private ToolStripMenuItem insertFormControlListBoxMenuItem = null;

	private ToolStripMenuItem insertFormControlOptionButtonMenuItem = null;

	private ToolStripMenuItem insertFormControlScrollBarMenuItem = null;

	private ToolStripMenuItem insertFormControlSpinnerMenuItem = null;

	private ToolStripMenuItem insertShapeMenu = null;

	private ToolStripMenuItem insertLineMenuItem = null;

	private ToolStripMenuItem insertAutoShapeMenuItem = null;

	private ToolStripSeparator toolStripSeparator20 = null;

	private ToolStripMenuItem insertHyperlinkMenuItem = null;

	private ToolStripMenuItem formatMenu = null;

	/// <summary>
	/// Bound to Ctrl+1; Keys.D1 is the top-row digit key, not the numeric keypad.
	/// </summary>
	private ToolStripMenuItem formatSelectionMenuItem = null;

	private ToolStripMenuItem formatRowMenu = null;

	private ToolStripMenuItem formatRowHeightMenuItem = null;

	private ToolStripMenuItem formatRowAutoFitMenuItem = null;

	private ToolStripMenuItem formatRowHideMenuItem = null;

	private ToolStripMenuItem formatRowUnhideMenuItem = null;

	private ToolStripMenuItem formatColumnMenu = null;

	private ToolStripMenuItem formatColumnWidthMenuItem = null;

	private ToolStripMenuItem formatColumnAutoFitMenuItem = null;

	private ToolStripMenuItem formatColumnHideMenuItem = null;

	private ToolStripMenuItem formatColumnUnhideMenuItem = null;

	private ToolStripMenuItem formatColumnStandardWidthMenuItem = null;

	private ToolStripMenuItem formatSheetMenu = null;

	private ToolStripMenuItem formatSheetRenameMenuItem = null;

	private ToolStripMenuItem formatSheetHideMenuItem = null;

	private ToolStripMenuItem formatSheetUnhideMenuItem = null;

	private ToolStripSeparator toolStripSeparator23 = null;

	private ToolStripMenuItem formatConditionalMenuItem = null;

	private ToolStripMenuItem toolsMenu = null;

	private ToolStripMenuItem toolsProtectionMenu = null;

	private ToolStripMenuItem toolsProtectSheetMenuItem = null;

	private ToolStripMenuItem toolsProtectWorkbookMenuItem = null;

	private ToolStripSeparator toolStripSeparator15 = null;

	private ToolStripMenuItem toolsCalcOptionsMenuItem = null;

	private ToolStripMenuItem toolsWorkbookOptionsMenuItem = null;

	private ToolStripMenuItem toolsSheetOptionsMenuItem = null;

	private ToolStripSeparator toolStripSeparator18 = null;

	private ToolStripMenuItem toolsOptionsMenuItem = null;

	private ToolStripMenuItem toolsResetSettingsMenuItem = null;

	private ToolStripMenuItem dataMenu = null;

	private ToolStripMenuItem dataSortMenuItem = null;

	private ToolStripMenuItem dataFilterMenu = null;

	/// <summary>
	/// Starts checked, and its caption is the same as that of its parent Filter submenu.
	/// </summary>
	private ToolStripMenuItem dataFilterMenuItem = null;

	private ToolStripMenuItem dataFilterClearMenuItem = null;

	private ToolStripMenuItem dataFilterApplyMenuItem = null;

	private ToolStripSeparator toolStripSeparator25 = null;

	private ToolStripMenuItem dataValidationMenuItem = null;

	private ToolStripMenuItem dataGoalSeekMenuItem = null;

	private ToolStripSeparator toolStripSeparator21 = null;

	private ToolStripMenuItem dataOutlineMenu = null;

	private ToolStripMenuItem dataOutlineGroupMenuItem = null;

	private ToolStripMenuItem dataOutlineUngroupMenuItem = null;

	private ToolStripMenuItem dataOutlineShowDetailMenuItem = null;

	private ToolStripMenuItem dataOutlineHideDetailMenuItem = null;

	private ToolStripSeparator toolStripSeparator22 = null;

	private ToolStripMenuItem dataOutlineClearMenuItem = null;

	private ToolStripMenuItem dataOutlineSettingsMenuItem = null;

	/// <summary>
	/// Also serves as the MDI window list, so WinForms appends an entry for each child form below
	/// the fixed items here.
	/// </summary>
	private ToolStripMenuItem windowsMenu = null;

	private ToolStripMenuItem windowsNewWindowMenuItem = null;

	private ToolStripSeparator toolStripSeparator4 = null;

	private ToolStripMenuItem windowsCascadeMenuItem = null;

	private ToolStripMenuItem windowsTileVertMenuItem = null;

	private ToolStripMenuItem windowsTileHorzMenuItem = null;

	private ToolStripMenuItem windowsArrangeIconsMenuItem = null;

	private ToolStripSeparator toolStripSeparator11 = null;

	private ToolStripMenuItem windowsSplitMenuItem = null;

	private ToolStripMenuItem windowsFreezePanesMenuItem = null;

	private ToolStripMenuItem helpMenu = null;

	private ToolStripMenuItem helpContentsMenuItem = null;

	private ToolStripMenuItem helpIndexMenuItem = null;

	private ToolStripMenuItem helpSearchMenuItem = null;

	private ToolStripMenuItem helpBuyNowMenuItem = null;

	private ToolStripMenuItem helpAboutMenuItem = null;

	/// <summary>
	/// Placed at y=24, directly under the 24-pixel-high menu strip. Its buttons use DisplayStyle
	/// Image, so their Text is not drawn beside the icon.
	/// </summary>
	private ToolStrip toolStripStandard = null;

	private ToolStripButton newToolStripButton = null;

	private ToolStripButton openToolStripButton = null;

	private ToolStripButton saveToolStripButton = null;

	private ToolStripSeparator toolStripSeparatorPrint = null;

	private ToolStripButton printToolStripButton = null;

	private ToolStripButton printPreviewToolStripButton = null;

	private ToolStripSeparator toolStripSeparator13 = null;

	private ToolStripButton cutToolStripButton = null;

	private ToolStripButton copyToolStripButton = null;

	private ToolStripButton pasteToolStripButton = null;

	private ToolStripSeparator toolStripSeparator2 = null;

	private ToolStripButton undoToolStripButton = null;

	private ToolStripButton redoToolStripButton = null;

	private ToolStripSeparator toolStripSeparator14 = null;

	/// <summary>
	/// Unlike the other toolbar buttons, it has no Click handler attached in InitializeComponent.
	/// </summary>
	private ToolStripButton helpToolStripButton = null;

	private StatusStrip statusStrip = null;

	/// <summary>
	/// Starts with the text "Ready".
	/// </summary>
	private ToolStripStatusLabel toolStripStatusLabel = null;

	/// <summary>
	/// Public, and created with the components container, so it is disposed together with that
	/// container.
	/// </summary>
	public ToolTip ToolTip = null;

	/// <summary>
	/// Docked to the top with TabStop false, so tabbing does not move focus into it. Because it is
	/// added to Controls before the toolbar and menu, docking places it below both.
	/// </summary>
	private FormulaBar formulaBar = null;

	/// <summary>
	/// Declared and created last, but its position in the File menu comes from the AddRange array,
	/// right after Save As.
	/// </summary>
	private ToolStripMenuItem fileSavePasswordMenuItem = null;

	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		menuStrip = new System.Windows.Forms.MenuStrip();
		fileMenu = new System.Windows.Forms.ToolStripMenuItem();
		fileNewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		fileOpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		fileCloseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
		fileSaveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		fileSaveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
		filePageSetupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		filePrintAreaMenu = new System.Windows.Forms.ToolStripMenuItem();
		fileSetPrintAreaMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		fileClearPrintAreaMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
		fileSetPrintTitleRowsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		fileClearPrintTitleRowsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
		fileSetPrintTitleColumnsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		fileClearPrintTitleColumnsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		filePrintPreviewMenu = new System.Windows.Forms.ToolStripMenuItem();
		filePrintPreviewSheetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		filePrintPreviewWorkbookMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		filePrintPreviewSelectionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		filePrintMenu = new System.Windows.Forms.ToolStripMenuItem();
		filePrintSheetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		filePrintWorkbookMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		filePrintSelectionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
		fileExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		editMenu = new System.Windows.Forms.ToolStripMenuItem();
		editUndoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		editRedoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
		editCutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		editCopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		editPasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		editPasteSpecialMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
		editFillMenu = new System.Windows.Forms.ToolStripMenuItem();
		editFillDownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		editFillRightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		editFillUpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		editFillLeftMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
		editFillDataSeriesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		editClearMenu = new System.Windows.Forms.ToolStripMenuItem();
		editClearAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		editClearContentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		editClearFormatsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		editClearCommentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		editCopySheetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		editDeleteSheetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		editDeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
		editFindMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		editReplaceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		editGoToMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		viewMenu = new System.Windows.Forms.ToolStripMenuItem();
		viewWorkbookExplorerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		viewRangeExplorerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		viewChartExplorerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		viewShapeExplorerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
		viewToolbarsMenu = new System.Windows.Forms.ToolStripMenuItem();
		viewToolbarStandardMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		viewFormulaBarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		viewStatusBarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		viewZoomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertMenu = new System.Windows.Forms.ToolStripMenuItem();
		insertCellsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertRowsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertColumnsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertWorksheetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparatorChart = new System.Windows.Forms.ToolStripSeparator();
		insertChartMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertChartSheetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
		pageBreakMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertDefinedNameMenu = new System.Windows.Forms.ToolStripMenuItem();
		insertDefinedNameSheetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertDefinedNameWorkbookMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertCommentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
		insertPictureMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertTextBoxMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertFormControlMenu = new System.Windows.Forms.ToolStripMenuItem();
		insertFormControlButtonMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertFormControlCheckBoxMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertFormControlComboBoxMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertFormControlGroupBoxMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertFormControlLabelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertFormControlListBoxMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertFormControlOptionButtonMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertFormControlScrollBarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertFormControlSpinnerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertShapeMenu = new System.Windows.Forms.ToolStripMenuItem();
		insertLineMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		insertAutoShapeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
		insertHyperlinkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		formatMenu = new System.Windows.Forms.ToolStripMenuItem();
		formatSelectionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		formatRowMenu = new System.Windows.Forms.ToolStripMenuItem();
		formatRowHeightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		formatRowAutoFitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		formatRowHideMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		formatRowUnhideMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		formatColumnMenu = new System.Windows.Forms.ToolStripMenuItem();
		formatColumnWidthMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		formatColumnAutoFitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		formatColumnHideMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		formatColumnUnhideMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		formatColumnStandardWidthMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		formatSheetMenu = new System.Windows.Forms.ToolStripMenuItem();
		formatSheetRenameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		formatSheetHideMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		formatSheetUnhideMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
		formatConditionalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolsMenu = new System.Windows.Forms.ToolStripMenuItem();
		toolsProtectionMenu = new System.Windows.Forms.ToolStripMenuItem();
		toolsProtectSheetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolsProtectWorkbookMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
		toolsCalcOptionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolsWorkbookOptionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolsSheetOptionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
		toolsOptionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolsResetSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		dataMenu = new System.Windows.Forms.ToolStripMenuItem();
		dataSortMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		dataFilterMenu = new System.Windows.Forms.ToolStripMenuItem();
		dataFilterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		dataFilterClearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		dataFilterApplyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
		dataValidationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		dataGoalSeekMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
		dataOutlineMenu = new System.Windows.Forms.ToolStripMenuItem();
		dataOutlineGroupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		dataOutlineUngroupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		dataOutlineShowDetailMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		dataOutlineHideDetailMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
		dataOutlineClearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		dataOutlineSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		windowsMenu = new System.Windows.Forms.ToolStripMenuItem();
		windowsNewWindowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
		windowsCascadeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		windowsTileVertMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		windowsTileHorzMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		windowsArrangeIconsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
		windowsSplitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		windowsFreezePanesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		helpMenu = new System.Windows.Forms.ToolStripMenuItem();
		helpContentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		helpIndexMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		helpSearchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		helpBuyNowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		helpAboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		toolStripStandard = new System.Windows.Forms.ToolStrip();
		newToolStripButton = new System.Windows.Forms.ToolStripButton();
		openToolStripButton = new System.Windows.Forms.ToolStripButton();
		saveToolStripButton = new System.Windows.Forms.ToolStripButton();
		toolStripSeparatorPrint = new System.Windows.Forms.ToolStripSeparator();
		printToolStripButton = new System.Windows.Forms.ToolStripButton();
		printPreviewToolStripButton = new System.Windows.Forms.ToolStripButton();
		toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
		cutToolStripButton = new System.Windows.Forms.ToolStripButton();
		copyToolStripButton = new System.Windows.Forms.ToolStripButton();
		pasteToolStripButton = new System.Windows.Forms.ToolStripButton();
		toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		undoToolStripButton = new System.Windows.Forms.ToolStripButton();
		redoToolStripButton = new System.Windows.Forms.ToolStripButton();
		toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
		helpToolStripButton = new System.Windows.Forms.ToolStripButton();
		statusStrip = new System.Windows.Forms.StatusStrip();
		toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
		ToolTip = new System.Windows.Forms.ToolTip(components);
		formulaBar = new SpreadsheetGear.Windows.Forms.FormulaBar();
		fileSavePasswordMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		menuStrip.SuspendLayout();
		toolStripStandard.SuspendLayout();
		statusStrip.SuspendLayout();
		SuspendLayout();
		menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[9] { fileMenu, editMenu, viewMenu, insertMenu, formatMenu, toolsMenu, dataMenu, windowsMenu, helpMenu });
		menuStrip.Location = new System.Drawing.Point(0, 0);
		menuStrip.MdiWindowListItem = windowsMenu;
		menuStrip.Name = "menuStrip";
		menuStrip.Size = new System.Drawing.Size(632, 24);
		menuStrip.TabIndex = 0;
		menuStrip.Text = "MenuStrip";
		fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[14] { fileNewMenuItem, fileOpenMenuItem, fileCloseMenuItem, toolStripSeparator3, fileSaveMenuItem, fileSaveAsMenuItem, fileSavePasswordMenuItem, toolStripSeparator8, filePageSetupMenuItem, filePrintAreaMenu, filePrintPreviewMenu, filePrintMenu, toolStripSeparator5, fileExitMenuItem });
		fileMenu.ImageTransparentColor = System.Drawing.SystemColors.ActiveBorder;
		fileMenu.Name = "fileMenu";
		fileMenu.Size = new System.Drawing.Size(35, 20);
		fileMenu.Text = "&File";
		fileMenu.DropDownOpening += new System.EventHandler(MainMenuItem_Opening);
		fileMenu.DropDownOpened += new System.EventHandler(MainMenuItem_Opened);
		fileMenu.DropDownClosed += new System.EventHandler(MainMenuItem_Closed);
		fileNewMenuItem.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.fileNew_Image;
		fileNewMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
		fileNewMenuItem.Name = "fileNewMenuItem";
		fileNewMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
		fileNewMenuItem.Size = new System.Drawing.Size(179, 22);
		fileNewMenuItem.Text = "&New";
		fileNewMenuItem.Click += new System.EventHandler(New_Click);
		fileOpenMenuItem.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.fileOpen_Image;
		fileOpenMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
		fileOpenMenuItem.Name = "fileOpenMenuItem";
		fileOpenMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
		fileOpenMenuItem.Size = new System.Drawing.Size(179, 22);
		fileOpenMenuItem.Text = "&Open...";
		fileOpenMenuItem.Click += new System.EventHandler(Open_Click);
		fileCloseMenuItem.Name = "fileCloseMenuItem";
		fileCloseMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W;
		fileCloseMenuItem.ShowShortcutKeys = true;
		fileCloseMenuItem.Size = new System.Drawing.Size(179, 22);
		fileCloseMenuItem.Text = "&Close";
		fileCloseMenuItem.Click += new System.EventHandler(Close_Click);
		toolStripSeparator3.Name = "toolStripSeparator3";
		toolStripSeparator3.Size = new System.Drawing.Size(176, 6);
		fileSaveMenuItem.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.fileSave_Image;
		fileSaveMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
		fileSaveMenuItem.Name = "fileSaveMenuItem";
		fileSaveMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
		fileSaveMenuItem.Size = new System.Drawing.Size(179, 22);
		fileSaveMenuItem.Text = "&Save";
		fileSaveMenuItem.Click += new System.EventHandler(Save_Click);
		fileSaveAsMenuItem.Name = "fileSaveAsMenuItem";
		fileSaveAsMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
		fileSaveAsMenuItem.ShowShortcutKeys = false;
		fileSaveAsMenuItem.Size = new System.Drawing.Size(179, 22);
		fileSaveAsMenuItem.Text = "Save &As...";
		fileSaveAsMenuItem.Click += new System.EventHandler(SaveAs_Click);
		toolStripSeparator8.Name = "toolStripSeparator8";
		toolStripSeparator8.Size = new System.Drawing.Size(176, 6);
		filePageSetupMenuItem.Name = "filePageSetupMenuItem";
		filePageSetupMenuItem.Size = new System.Drawing.Size(179, 22);
		filePageSetupMenuItem.Text = "Page Set&up...";
		filePageSetupMenuItem.Click += new System.EventHandler(PageSetup_Click);
		filePrintAreaMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[8] { fileSetPrintAreaMenuItem, fileClearPrintAreaMenuItem, toolStripSeparator12, fileSetPrintTitleRowsMenuItem, fileClearPrintTitleRowsMenuItem, toolStripSeparator16, fileSetPrintTitleColumnsMenuItem, fileClearPrintTitleColumnsMenuItem });
		filePrintAreaMenu.Name = "filePrintAreaMenu";
		filePrintAreaMenu.Size = new System.Drawing.Size(179, 22);
		filePrintAreaMenu.Text = "Prin&t Area";
		fileSetPrintAreaMenuItem.Name = "fileSetPrintAreaMenuItem";
		fileSetPrintAreaMenuItem.Size = new System.Drawing.Size(188, 22);
		fileSetPrintAreaMenuItem.Text = "&Set Print Area";
		fileSetPrintAreaMenuItem.Click += new System.EventHandler(SetPrintArea_Click);
		fileClearPrintAreaMenuItem.Name = "fileClearPrintAreaMenuItem";
		fileClearPrintAreaMenuItem.Size = new System.Drawing.Size(188, 22);
		fileClearPrintAreaMenuItem.Text = "&Clear Print Area";
		fileClearPrintAreaMenuItem.Click += new System.EventHandler(ClearPrintArea_Click);
		toolStripSeparator12.Name = "toolStripSeparator12";
		toolStripSeparator12.Size = new System.Drawing.Size(185, 6);
		fileSetPrintTitleRowsMenuItem.Name = "fileSetPrintTitleRowsMenuItem";
		fileSetPrintTitleRowsMenuItem.Size = new System.Drawing.Size(188, 22);
		fileSetPrintTitleRowsMenuItem.Text = "Se&t Print Title Rows";
		fileSetPrintTitleRowsMenuItem.Click += new System.EventHandler(SetPrintTitleRows_Click);
		fileClearPrintTitleRowsMenuItem.Name = "fileClearPrintTitleRowsMenuItem";
		fileClearPrintTitleRowsMenuItem.Size = new System.Drawing.Size(188, 22);
		fileClearPrintTitleRowsMenuItem.Text = "Cl&ear Print Title Rows";
		fileClearPrintTitleRowsMenuItem.Click += new System.EventHandler(ClearPrintTitleRows_Click);
		toolStripSeparator16.Name = "toolStripSeparator16";
		toolStripSeparator16.Size = new System.Drawing.Size(185, 6);
		fileSetPrintTitleColumnsMenuItem.Name = "fileSetPrintTitleColumnsMenuItem";
		fileSetPrintTitleColumnsMenuItem.Size = new System.Drawing.Size(188, 22);
		fileSetPrintTitleColumnsMenuItem.Text = "Set Pri&nt Title Columns";
		fileSetPrintTitleColumnsMenuItem.Click += new System.EventHandler(SetPrintTitleCols_Click);
		fileClearPrintTitleColumnsMenuItem.Name = "fileClearPrintTitleColumnsMenuItem";
		fileClearPrintTitleColumnsMenuItem.Size = new System.Drawing.Size(188, 22);
		fileClearPrintTitleColumnsMenuItem.Text = "Clear Print Title Colu&mns";
		fileClearPrintTitleColumnsMenuItem.Click += new System.EventHandler(ClearPrintTitleCols_Click);
		filePrintPreviewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[3] { filePrintPreviewSheetMenuItem, filePrintPreviewWorkbookMenuItem, filePrintPreviewSelectionMenuItem });
		filePrintPreviewMenu.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.filePrintPreview_Image;
		filePrintPreviewMenu.ImageTransparentColor = System.Drawing.Color.Black;
		filePrintPreviewMenu.Name = "filePrintPreviewMenu";
		filePrintPreviewMenu.Size = new System.Drawing.Size(179, 22);
		filePrintPreviewMenu.Text = "Print Pre&view";
		filePrintPreviewSheetMenuItem.Name = "filePrintPreviewSheetMenuItem";
		filePrintPreviewSheetMenuItem.Size = new System.Drawing.Size(152, 22);
		filePrintPreviewSheetMenuItem.Text = "&Sheet...";
		filePrintPreviewSheetMenuItem.Click += new System.EventHandler(PrintPreviewSheet_Click);
		filePrintPreviewWorkbookMenuItem.Name = "filePrintPreviewWorkbookMenuItem";
		filePrintPreviewWorkbookMenuItem.Size = new System.Drawing.Size(152, 22);
		filePrintPreviewWorkbookMenuItem.Text = "&Workbook...";
		filePrintPreviewWorkbookMenuItem.Click += new System.EventHandler(PrintPreviewWorkbook_Click);
		filePrintPreviewSelectionMenuItem.Name = "filePrintPreviewSelectionMenuItem";
		filePrintPreviewSelectionMenuItem.Size = new System.Drawing.Size(152, 22);
		filePrintPreviewSelectionMenuItem.Text = "S&election...";
		filePrintPreviewSelectionMenuItem.Click += new System.EventHandler(PrintPreviewSelection_Click);
		filePrintMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[3] { filePrintSheetMenuItem, filePrintWorkbookMenuItem, filePrintSelectionMenuItem });
		filePrintMenu.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.filePrint_Image;
		filePrintMenu.ImageTransparentColor = System.Drawing.Color.Black;
		filePrintMenu.Name = "filePrintMenu";
		filePrintMenu.Size = new System.Drawing.Size(179, 22);
		filePrintMenu.Text = "&Print";
		filePrintSheetMenuItem.Name = "filePrintSheetMenuItem";
		filePrintSheetMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P;
		filePrintSheetMenuItem.Size = new System.Drawing.Size(146, 22);
		filePrintSheetMenuItem.Text = "&Sheet...";
		filePrintSheetMenuItem.Click += new System.EventHandler(PrintSheet_Click);
		filePrintWorkbookMenuItem.Name = "filePrintWorkbookMenuItem";
		filePrintWorkbookMenuItem.Size = new System.Drawing.Size(146, 22);
		filePrintWorkbookMenuItem.Text = "&Workbook...";
		filePrintWorkbookMenuItem.Click += new System.EventHandler(PrintWorkbook_Click);
		filePrintSelectionMenuItem.Name = "filePrintSelectionMenuItem";
		filePrintSelectionMenuItem.Size = new System.Drawing.Size(146, 22);
		filePrintSelectionMenuItem.Text = "S&election...";
		filePrintSelectionMenuItem.Click += new System.EventHandler(PrintSelection_Click);
		toolStripSeparator5.Name = "toolStripSeparator5";
		toolStripSeparator5.Size = new System.Drawing.Size(176, 6);
		fileExitMenuItem.Name = "fileExitMenuItem";
		fileExitMenuItem.Size = new System.Drawing.Size(179, 22);
		fileExitMenuItem.Text = "E&xit";
		fileExitMenuItem.Click += new System.EventHandler(Exit_Click);
		editMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[17]
		{
			editUndoMenuItem, editRedoMenuItem, toolStripSeparator6, editCutMenuItem, editCopyMenuItem, editPasteMenuItem, editPasteSpecialMenuItem, toolStripSeparator7, editFillMenu, editClearMenu,
			editCopySheetMenuItem, editDeleteSheetMenuItem, editDeleteMenuItem, toolStripSeparator9, editFindMenuItem, editReplaceMenuItem, editGoToMenuItem
		});
		editMenu.Name = "editMenu";
		editMenu.Size = new System.Drawing.Size(37, 20);
		editMenu.Text = "&Edit";
		editMenu.DropDownOpening += new System.EventHandler(MainMenuItem_Opening);
		editMenu.DropDownOpened += new System.EventHandler(MainMenuItem_Opened);
		editMenu.DropDownClosed += new System.EventHandler(MainMenuItem_Closed);
		editUndoMenuItem.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.editUndo_Image;
		editUndoMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
		editUndoMenuItem.Name = "editUndoMenuItem";
		editUndoMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z;
		editUndoMenuItem.Size = new System.Drawing.Size(159, 22);
		editUndoMenuItem.Text = "&Undo";
		editUndoMenuItem.Click += new System.EventHandler(Undo_Click);
		editRedoMenuItem.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.editRedo_Image;
		editRedoMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
		editRedoMenuItem.Name = "editRedoMenuItem";
		editRedoMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y;
		editRedoMenuItem.Size = new System.Drawing.Size(159, 22);
		editRedoMenuItem.Text = "&Redo";
		editRedoMenuItem.Click += new System.EventHandler(Redo_Click);
		toolStripSeparator6.Name = "toolStripSeparator6";
		toolStripSeparator6.Size = new System.Drawing.Size(156, 6);
		editCutMenuItem.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.editCut_Image;
		editCutMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
		editCutMenuItem.Name = "editCutMenuItem";
		editCutMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X;
		editCutMenuItem.Size = new System.Drawing.Size(159, 22);
		editCutMenuItem.Text = "Cu&t";
		editCutMenuItem.Click += new System.EventHandler(Cut_Click);
		editCopyMenuItem.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.editCopy_Image;
		editCopyMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
		editCopyMenuItem.Name = "editCopyMenuItem";
		editCopyMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
		editCopyMenuItem.Size = new System.Drawing.Size(159, 22);
		editCopyMenuItem.Text = "&Copy";
		editCopyMenuItem.Click += new System.EventHandler(Copy_Click);
		editPasteMenuItem.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.editPaste_Image;
		editPasteMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
		editPasteMenuItem.Name = "editPasteMenuItem";
		editPasteMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V;
		editPasteMenuItem.Size = new System.Drawing.Size(159, 22);
		editPasteMenuItem.Text = "&Paste";
		editPasteMenuItem.Click += new System.EventHandler(Paste_Click);
		editPasteSpecialMenuItem.Name = "editPasteSpecialMenuItem";
		editPasteSpecialMenuItem.Size = new System.Drawing.Size(159, 22);
		editPasteSpecialMenuItem.Text = "Paste &Special...";
		editPasteSpecialMenuItem.Click += new System.EventHandler(PasteSpecial_Click);
		toolStripSeparator7.Name = "toolStripSeparator7";
		toolStripSeparator7.Size = new System.Drawing.Size(156, 6);
		editFillMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[6] { editFillDownMenuItem, editFillRightMenuItem, editFillUpMenuItem, editFillLeftMenuItem, toolStripSeparator24, editFillDataSeriesMenuItem });
		editFillMenu.Name = "editFillMenu";
		editFillMenu.Size = new System.Drawing.Size(159, 22);
		editFillMenu.Text = "F&ill";
		editFillDownMenuItem.Name = "editFillDownMenuItem";
		editFillDownMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D;
		editFillDownMenuItem.Size = new System.Drawing.Size(152, 22);
		editFillDownMenuItem.Text = "&Down";
		editFillDownMenuItem.Click += new System.EventHandler(FillDown_Click);
		editFillRightMenuItem.Name = "editFillRightMenuItem";
		editFillRightMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R;
		editFillRightMenuItem.Size = new System.Drawing.Size(152, 22);
		editFillRightMenuItem.Text = "&Right";
		editFillRightMenuItem.Click += new System.EventHandler(FillRight_Click);
		editFillUpMenuItem.Name = "editFillUpMenuItem";
		editFillUpMenuItem.Size = new System.Drawing.Size(152, 22);
		editFillUpMenuItem.Text = "&Up";
		editFillUpMenuItem.Click += new System.EventHandler(FillUp_Click);
		editFillLeftMenuItem.Name = "editFillLeftMenuItem";
		editFillLeftMenuItem.Size = new System.Drawing.Size(152, 22);
		editFillLeftMenuItem.Text = "&Left";
		editFillLeftMenuItem.Click += new System.EventHandler(FillLeft_Click);
		toolStripSeparator24.Name = "toolStripSeparator24";
		toolStripSeparator24.Size = new System.Drawing.Size(149, 6);
		editFillDataSeriesMenuItem.Name = "editFillDataSeriesMenuItem";
		editFillDataSeriesMenuItem.Size = new System.Drawing.Size(152, 22);
		editFillDataSeriesMenuItem.Text = "Data &Series...";
		editFillDataSeriesMenuItem.Click += new System.EventHandler(FillDataSeries_Click);
		editClearMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[4] { editClearAllMenuItem, editClearContentsMenuItem, editClearFormatsMenuItem, editClearCommentsMenuItem });
		editClearMenu.Name = "editClearMenu";
		editClearMenu.Size = new System.Drawing.Size(159, 22);
		editClearMenu.Text = "Cle&ar";
		editClearAllMenuItem.Name = "editClearAllMenuItem";
		editClearAllMenuItem.Size = new System.Drawing.Size(152, 22);
		editClearAllMenuItem.Text = "&All";
		editClearAllMenuItem.Click += new System.EventHandler(ClearAll_Click);
		editClearContentsMenuItem.Name = "editClearContentsMenuItem";
		editClearContentsMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
		editClearContentsMenuItem.Size = new System.Drawing.Size(152, 22);
		editClearContentsMenuItem.Text = "&Contents";
		editClearContentsMenuItem.Click += new System.EventHandler(ClearContents_Click);
		editClearFormatsMenuItem.Name = "editClearFormatsMenuItem";
		editClearFormatsMenuItem.Size = new System.Drawing.Size(152, 22);
		editClearFormatsMenuItem.Text = "&Formats";
		editClearFormatsMenuItem.Click += new System.EventHandler(ClearFormats_Click);
		editClearCommentsMenuItem.Name = "editClearCommentsMenuItem";
		editClearCommentsMenuItem.Size = new System.Drawing.Size(152, 22);
		editClearCommentsMenuItem.Text = "Co&mments";
		editClearCommentsMenuItem.Click += new System.EventHandler(ClearComments_Click);
		editCopySheetMenuItem.Name = "editCopySheetMenuItem";
		editCopySheetMenuItem.Size = new System.Drawing.Size(159, 22);
		editCopySheetMenuItem.Text = "Copy S&heet";
		editCopySheetMenuItem.Click += new System.EventHandler(CopySheet_Click);
		editDeleteSheetMenuItem.Name = "editDeleteSheetMenuItem";
		editDeleteSheetMenuItem.Size = new System.Drawing.Size(159, 22);
		editDeleteSheetMenuItem.Text = "De&lete Sheet";
		editDeleteSheetMenuItem.Click += new System.EventHandler(DeleteSheet_Click);
		editDeleteMenuItem.Name = "editDeleteMenuItem";
		editDeleteMenuItem.Size = new System.Drawing.Size(159, 22);
		editDeleteMenuItem.Text = "&Delete Cells...";
		editDeleteMenuItem.Click += new System.EventHandler(Delete_Click);
		toolStripSeparator9.Name = "toolStripSeparator9";
		toolStripSeparator9.Size = new System.Drawing.Size(156, 6);
		editFindMenuItem.Name = "editFindMenuItem";
		editFindMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F;
		editFindMenuItem.Size = new System.Drawing.Size(159, 22);
		editFindMenuItem.Text = "&Find...";
		editFindMenuItem.Click += new System.EventHandler(Find_Click);
		editReplaceMenuItem.Name = "editReplaceMenuItem";
		editReplaceMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H;
		editReplaceMenuItem.Size = new System.Drawing.Size(159, 22);
		editReplaceMenuItem.Text = "R&eplace...";
		editReplaceMenuItem.Click += new System.EventHandler(Replace_Click);
		editGoToMenuItem.Name = "editGoToMenuItem";
		editGoToMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G;
		editGoToMenuItem.Size = new System.Drawing.Size(159, 22);
		editGoToMenuItem.Text = "&Go To...";
		editGoToMenuItem.Click += new System.EventHandler(GoTo_Click);
		viewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[10] { viewWorkbookExplorerMenuItem, viewRangeExplorerMenuItem, viewChartExplorerMenuItem, viewShapeExplorerMenuItem, toolStripSeparator10, viewToolbarsMenu, viewFormulaBarMenuItem, viewStatusBarMenuItem, toolStripSeparator1, viewZoomMenuItem });
		viewMenu.Name = "viewMenu";
		viewMenu.Size = new System.Drawing.Size(42, 20);
		viewMenu.Text = "&View";
		viewMenu.DropDownOpening += new System.EventHandler(MainMenuItem_Opening);
		viewMenu.DropDownOpened += new System.EventHandler(MainMenuItem_Opened);
		viewMenu.DropDownClosed += new System.EventHandler(MainMenuItem_Closed);
		viewWorkbookExplorerMenuItem.Name = "viewWorkbookExplorerMenuItem";
		viewWorkbookExplorerMenuItem.Size = new System.Drawing.Size(165, 22);
		viewWorkbookExplorerMenuItem.Text = "&Workbook Explorer";
		viewWorkbookExplorerMenuItem.Click += new System.EventHandler(WorkbookExplorer_Click);
		viewRangeExplorerMenuItem.Name = "viewRangeExplorerMenuItem";
		viewRangeExplorerMenuItem.Size = new System.Drawing.Size(165, 22);
		viewRangeExplorerMenuItem.Text = "&Range Explorer";
		viewRangeExplorerMenuItem.Click += new System.EventHandler(RangeExplorer_Click);
		viewChartExplorerMenuItem.Name = "viewChartExplorerMenuItem";
		viewChartExplorerMenuItem.Size = new System.Drawing.Size(165, 22);
		viewChartExplorerMenuItem.Text = "&Chart Explorer";
		viewChartExplorerMenuItem.Click += new System.EventHandler(ChartExplorer_Click);
		viewShapeExplorerMenuItem.Name = "viewShapeExplorerMenuItem";
		viewShapeExplorerMenuItem.Size = new System.Drawing.Size(165, 22);
		viewShapeExplorerMenuItem.Text = "S&hape Explorer";
		viewShapeExplorerMenuItem.Click += new System.EventHandler(ShapeExplorer_Click);
		toolStripSeparator10.Name = "toolStripSeparator10";
		toolStripSeparator10.Size = new System.Drawing.Size(162, 6);
		viewToolbarsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[1] { viewToolbarStandardMenuItem });
		viewToolbarsMenu.Name = "viewToolbarsMenu";
		viewToolbarsMenu.Size = new System.Drawing.Size(165, 22);
		viewToolbarsMenu.Text = "&Toolbars";
		viewToolbarStandardMenuItem.Checked = true;
		viewToolbarStandardMenuItem.Name = "viewToolbarStandardMenuItem";
		viewToolbarStandardMenuItem.Size = new System.Drawing.Size(152, 22);
		viewToolbarStandardMenuItem.Text = "&Standard";
		viewToolbarStandardMenuItem.Click += new System.EventHandler(ViewToolStripStandard_Click);
		viewFormulaBarMenuItem.Checked = true;
		viewFormulaBarMenuItem.Name = "viewFormulaBarMenuItem";
		viewFormulaBarMenuItem.Size = new System.Drawing.Size(165, 22);
		viewFormulaBarMenuItem.Text = "&Formula Bar";
		viewFormulaBarMenuItem.Click += new System.EventHandler(ViewFormulaBar_Click);
		viewStatusBarMenuItem.Checked = true;
		viewStatusBarMenuItem.Name = "viewStatusBarMenuItem";
		viewStatusBarMenuItem.Size = new System.Drawing.Size(165, 22);
		viewStatusBarMenuItem.Text = "&Status Bar";
		viewStatusBarMenuItem.Click += new System.EventHandler(ViewStatusStrip_Click);
		toolStripSeparator1.Name = "toolStripSeparator1";
		toolStripSeparator1.Size = new System.Drawing.Size(162, 6);
		viewZoomMenuItem.Name = "viewZoomMenuItem";
		viewZoomMenuItem.Size = new System.Drawing.Size(165, 22);
		viewZoomMenuItem.Text = "&Zoom...";
		viewZoomMenuItem.Click += new System.EventHandler(ViewZoom_Click);
		insertMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[18]
		{
			insertCellsMenuItem, insertRowsMenuItem, insertColumnsMenuItem, insertWorksheetMenuItem, toolStripSeparatorChart, insertChartMenuItem, insertChartSheetMenuItem, toolStripSeparator17, pageBreakMenuItem, insertDefinedNameMenu,
			insertCommentMenuItem, toolStripSeparator19, insertPictureMenuItem, insertTextBoxMenuItem, insertFormControlMenu, insertShapeMenu, toolStripSeparator20, insertHyperlinkMenuItem
		});
		insertMenu.Name = "insertMenu";
		insertMenu.Size = new System.Drawing.Size(45, 20);
		insertMenu.Text = "&Insert";
		insertMenu.DropDownOpening += new System.EventHandler(MainMenuItem_Opening);
		insertMenu.DropDownOpened += new System.EventHandler(MainMenuItem_Opened);
		insertMenu.DropDownClosed += new System.EventHandler(MainMenuItem_Closed);
		insertCellsMenuItem.Name = "insertCellsMenuItem";
		insertCellsMenuItem.Size = new System.Drawing.Size(162, 22);
		insertCellsMenuItem.Text = "C&ells...";
		insertCellsMenuItem.Click += new System.EventHandler(InsertCells_Click);
		insertRowsMenuItem.Name = "insertRowsMenuItem";
		insertRowsMenuItem.Size = new System.Drawing.Size(162, 22);
		insertRowsMenuItem.Text = "&Rows";
		insertRowsMenuItem.Click += new System.EventHandler(InsertRows_Click);
		insertColumnsMenuItem.Name = "insertColumnsMenuItem";
		insertColumnsMenuItem.Size = new System.Drawing.Size(162, 22);
		insertColumnsMenuItem.Text = "&Columns";
		insertColumnsMenuItem.Click += new System.EventHandler(InsertColumns_Click);
		insertWorksheetMenuItem.Name = "insertWorksheetMenuItem";
		insertWorksheetMenuItem.Size = new System.Drawing.Size(162, 22);
		insertWorksheetMenuItem.Text = "&Worksheet";
		insertWorksheetMenuItem.Click += new System.EventHandler(InsertWorksheet_Click);
		toolStripSeparatorChart.Name = "toolStripSeparatorChart";
		toolStripSeparatorChart.Size = new System.Drawing.Size(159, 6);
		insertChartSheetMenuItem.Name = "insertChartSheetMenuItem";
		insertChartSheetMenuItem.Size = new System.Drawing.Size(162, 22);
		insertChartSheetMenuItem.Text = "Char&t Sheet";
		insertChartSheetMenuItem.Click += new System.EventHandler(InsertChartSheet_Click);
		insertChartMenuItem.Name = "insertChartMenuItem";
		insertChartMenuItem.Size = new System.Drawing.Size(162, 22);
		insertChartMenuItem.Text = "C&hart";
		insertChartMenuItem.Click += new System.EventHandler(InsertChart_Click);
		toolStripSeparator17.Name = "toolStripSeparator17";
		toolStripSeparator17.Size = new System.Drawing.Size(159, 6);
		pageBreakMenuItem.Name = "pageBreakMenuItem";
		pageBreakMenuItem.Size = new System.Drawing.Size(162, 22);
		pageBreakMenuItem.Text = "Page &Break";
		pageBreakMenuItem.Click += new System.EventHandler(PageBreak_Click);
		insertDefinedNameMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[2] { insertDefinedNameSheetMenuItem, insertDefinedNameWorkbookMenuItem });
		insertDefinedNameMenu.Name = "insertDefinedNameMenu";
		insertDefinedNameMenu.Size = new System.Drawing.Size(162, 22);
		insertDefinedNameMenu.Text = "Defined &Name";
		insertDefinedNameSheetMenuItem.Name = "insertDefinedNameSheetMenuItem";
		insertDefinedNameSheetMenuItem.Size = new System.Drawing.Size(152, 22);
		insertDefinedNameSheetMenuItem.Text = "&Sheet...";
		insertDefinedNameSheetMenuItem.Click += new System.EventHandler(DefinedNameSheet_Click);
		insertDefinedNameWorkbookMenuItem.Name = "insertDefinedNameWorkbookMenuItem";
		insertDefinedNameWorkbookMenuItem.Size = new System.Drawing.Size(152, 22);
		insertDefinedNameWorkbookMenuItem.Text = "&Workbook...";
		insertDefinedNameWorkbookMenuItem.Click += new System.EventHandler(DefinedNameWorkbook_Click);
		insertCommentMenuItem.Name = "insertCommentMenuItem";
		insertCommentMenuItem.Size = new System.Drawing.Size(162, 22);
		insertCommentMenuItem.Text = "Co&mment";
		insertCommentMenuItem.Click += new System.EventHandler(InsertComment_Click);
		toolStripSeparator19.Name = "toolStripSeparator19";
		toolStripSeparator19.Size = new System.Drawing.Size(159, 6);
		insertPictureMenuItem.Name = "insertPictureMenuItem";
		insertPictureMenuItem.Size = new System.Drawing.Size(162, 22);
		insertPictureMenuItem.Text = "&Picture...";
		insertPictureMenuItem.Click += new System.EventHandler(InsertPicture_Click);
		insertTextBoxMenuItem.Name = "insertTextBoxMenuItem";
		insertTextBoxMenuItem.Size = new System.Drawing.Size(162, 22);
		insertTextBoxMenuItem.Text = "&Text Box";
		insertTextBoxMenuItem.Click += new System.EventHandler(InsertTextBox_Click);
		insertFormControlMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[9] { insertFormControlButtonMenuItem, insertFormControlCheckBoxMenuItem, insertFormControlComboBoxMenuItem, insertFormControlGroupBoxMenuItem, insertFormControlLabelMenuItem, insertFormControlListBoxMenuItem, insertFormControlOptionButtonMenuItem, insertFormControlScrollBarMenuItem, insertFormControlSpinnerMenuItem });
		insertFormControlMenu.Name = "insertFormControlMenu";
		insertFormControlMenu.Size = new System.Drawing.Size(162, 22);
		insertFormControlMenu.Text = "F&orm Control";
		insertFormControlButtonMenuItem.Name = "insertFormControlButtonMenuItem";
		insertFormControlButtonMenuItem.Size = new System.Drawing.Size(152, 22);
		insertFormControlButtonMenuItem.Text = "&Button";
		insertFormControlButtonMenuItem.Click += new System.EventHandler(InsertFormControlButton_Click);
		insertFormControlCheckBoxMenuItem.Name = "insertFormControlCheckBoxMenuItem";
		insertFormControlCheckBoxMenuItem.Size = new System.Drawing.Size(152, 22);
		insertFormControlCheckBoxMenuItem.Text = "&Check Box";
		insertFormControlCheckBoxMenuItem.Click += new System.EventHandler(InsertFormControlCheckBox_Click);
		insertFormControlComboBoxMenuItem.Name = "insertFormControlComboBoxMenuItem";
		insertFormControlComboBoxMenuItem.Size = new System.Drawing.Size(152, 22);
		insertFormControlComboBoxMenuItem.Text = "Co&mbo Box";
		insertFormControlComboBoxMenuItem.Click += new System.EventHandler(InsertFormControlComboBox_Click);
		insertFormControlGroupBoxMenuItem.Name = "insertFormControlGroupBoxMenuItem";
		insertFormControlGroupBoxMenuItem.Size = new System.Drawing.Size(152, 22);
		insertFormControlGroupBoxMenuItem.Text = "&Group Box";
		insertFormControlGroupBoxMenuItem.Click += new System.EventHandler(InsertFormControlGroupBox_Click);
		insertFormControlLabelMenuItem.Name = "insertFormControlLabelMenuItem";
		insertFormControlLabelMenuItem.Size = new System.Drawing.Size(152, 22);
		insertFormControlLabelMenuItem.Text = "&Label";
		insertFormControlLabelMenuItem.Click += new System.EventHandler(InsertFormControlLabel_Click);
		insertFormControlListBoxMenuItem.Name = "insertFormControlListBoxMenuItem";
		insertFormControlListBoxMenuItem.Size = new System.Drawing.Size(152, 22);
		insertFormControlListBoxMenuItem.Text = "L&ist Box";
		insertFormControlListBoxMenuItem.Click += new System.EventHandler(InsertFormControlListBox_Click);
		insertFormControlOptionButtonMenuItem.Name = "insertFormControlOptionButtonMenuItem";
		insertFormControlOptionButtonMenuItem.Size = new System.Drawing.Size(152, 22);
		insertFormControlOptionButtonMenuItem.Text = "&Option Button";
		insertFormControlOptionButtonMenuItem.Click += new System.EventHandler(InsertFormControlOptionButton_Click);
		insertFormControlScrollBarMenuItem.Name = "insertFormControlScrollBarMenuItem";
		insertFormControlScrollBarMenuItem.Size = new System.Drawing.Size(152, 22);
		insertFormControlScrollBarMenuItem.Text = "&Scroll Bar";
		insertFormControlScrollBarMenuItem.Click += new System.EventHandler(InsertFormControlScrollBar_Click);
		insertFormControlSpinnerMenuItem.Name = "insertFormControlSpinnerMenuItem";
		insertFormControlSpinnerMenuItem.Size = new System.Drawing.Size(152, 22);
		insertFormControlSpinnerMenuItem.Text = "Spi&nner";
		insertFormControlSpinnerMenuItem.Click += new System.EventHandler(InsertFormControlSpinner_Click);
		insertShapeMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[2] { insertLineMenuItem, insertAutoShapeMenuItem });
		insertShapeMenu.Name = "insertShapeMenu";
		insertShapeMenu.Size = new System.Drawing.Size(162, 22);
		insertShapeMenu.Text = "&Shape";
		insertLineMenuItem.Name = "insertLineMenuItem";
		insertLineMenuItem.Size = new System.Drawing.Size(152, 22);
		insertLineMenuItem.Text = "&Line";
		insertLineMenuItem.Click += new System.EventHandler(InsertLine_Click);
		insertAutoShapeMenuItem.Name = "insertAutoShapeMenuItem";
		insertAutoShapeMenuItem.Size = new System.Drawing.Size(152, 22);
		insertAutoShapeMenuItem.Text = "&Auto Shape...";
		insertAutoShapeMenuItem.Click += new System.EventHandler(InsertAutoShape_Click);
		toolStripSeparator20.Name = "toolStripSeparator20";
		toolStripSeparator20.Size = new System.Drawing.Size(159, 6);
		insertHyperlinkMenuItem.Name = "insertHyperlinkMenuItem";
		insertHyperlinkMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.K;
		insertHyperlinkMenuItem.Size = new System.Drawing.Size(162, 22);
		insertHyperlinkMenuItem.Text = "Hyperl&ink...";
		insertHyperlinkMenuItem.Click += new System.EventHandler(InsertHyperlink_Click);
		formatMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[6] { formatSelectionMenuItem, formatRowMenu, formatColumnMenu, formatSheetMenu, toolStripSeparator23, formatConditionalMenuItem });
		formatMenu.Name = "formatMenu";
		formatMenu.Size = new System.Drawing.Size(51, 20);
		formatMenu.Text = "F&ormat";
		formatMenu.DropDownOpening += new System.EventHandler(MainMenuItem_Opening);
		formatMenu.DropDownOpened += new System.EventHandler(MainMenuItem_Opened);
		formatMenu.DropDownClosed += new System.EventHandler(MainMenuItem_Closed);
		formatSelectionMenuItem.Name = "formatSelectionMenuItem";
		formatSelectionMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D1;
		formatSelectionMenuItem.Size = new System.Drawing.Size(152, 22);
		formatSelectionMenuItem.Text = "Format...";
		formatSelectionMenuItem.Click += new System.EventHandler(FormatSelection_Click);
		formatRowMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[4] { formatRowHeightMenuItem, formatRowAutoFitMenuItem, formatRowHideMenuItem, formatRowUnhideMenuItem });
		formatRowMenu.Name = "formatRowMenu";
		formatRowMenu.Size = new System.Drawing.Size(152, 22);
		formatRowMenu.Text = "&Row";
		formatRowHeightMenuItem.Name = "formatRowHeightMenuItem";
		formatRowHeightMenuItem.Size = new System.Drawing.Size(152, 22);
		formatRowHeightMenuItem.Text = "H&eight...";
		formatRowHeightMenuItem.Click += new System.EventHandler(RowHeight_Click);
		formatRowAutoFitMenuItem.Name = "formatRowAutoFitMenuItem";
		formatRowAutoFitMenuItem.Size = new System.Drawing.Size(152, 22);
		formatRowAutoFitMenuItem.Text = "&AutoFit";
		formatRowAutoFitMenuItem.Click += new System.EventHandler(RowAutoFit_Click);
		formatRowHideMenuItem.Name = "formatRowHideMenuItem";
		formatRowHideMenuItem.Size = new System.Drawing.Size(152, 22);
		formatRowHideMenuItem.Text = "&Hide";
		formatRowHideMenuItem.Click += new System.EventHandler(RowHide_Click);
		formatRowUnhideMenuItem.Name = "formatRowUnhideMenuItem";
		formatRowUnhideMenuItem.Size = new System.Drawing.Size(152, 22);
		formatRowUnhideMenuItem.Text = "&Unhide";
		formatRowUnhideMenuItem.Click += new System.EventHandler(RowUnhide_Click);
		formatColumnMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[5] { formatColumnWidthMenuItem, formatColumnAutoFitMenuItem, formatColumnHideMenuItem, formatColumnUnhideMenuItem, formatColumnStandardWidthMenuItem });
		formatColumnMenu.Name = "formatColumnMenu";
		formatColumnMenu.Size = new System.Drawing.Size(152, 22);
		formatColumnMenu.Text = "&Column";
		formatColumnWidthMenuItem.Name = "formatColumnWidthMenuItem";
		formatColumnWidthMenuItem.Size = new System.Drawing.Size(157, 22);
		formatColumnWidthMenuItem.Text = "&Width...";
		formatColumnWidthMenuItem.Click += new System.EventHandler(ColWidth_Click);
		formatColumnAutoFitMenuItem.Name = "formatColumnAutoFitMenuItem";
		formatColumnAutoFitMenuItem.Size = new System.Drawing.Size(157, 22);
		formatColumnAutoFitMenuItem.Text = "&AutoFit";
		formatColumnAutoFitMenuItem.Click += new System.EventHandler(ColAutoFit_Click);
		formatColumnHideMenuItem.Name = "formatColumnHideMenuItem";
		formatColumnHideMenuItem.Size = new System.Drawing.Size(157, 22);
		formatColumnHideMenuItem.Text = "&Hide";
		formatColumnHideMenuItem.Click += new System.EventHandler(ColHide_Click);
		formatColumnUnhideMenuItem.Name = "formatColumnUnhideMenuItem";
		formatColumnUnhideMenuItem.Size = new System.Drawing.Size(157, 22);
		formatColumnUnhideMenuItem.Text = "&Unhide";
		formatColumnUnhideMenuItem.Click += new System.EventHandler(ColUnhide_Click);
		formatColumnStandardWidthMenuItem.Name = "formatColumnStandardWidthMenuItem";
		formatColumnStandardWidthMenuItem.Size = new System.Drawing.Size(157, 22);
		formatColumnStandardWidthMenuItem.Text = "&Standard Width...";
		formatColumnStandardWidthMenuItem.Click += new System.EventHandler(ColStandardWidth_Click);
		formatSheetMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[3] { formatSheetRenameMenuItem, formatSheetHideMenuItem, formatSheetUnhideMenuItem });
		formatSheetMenu.Name = "formatSheetMenu";
		formatSheetMenu.Size = new System.Drawing.Size(152, 22);
		formatSheetMenu.Text = "S&heet";
		formatSheetRenameMenuItem.Name = "formatSheetRenameMenuItem";
		formatSheetRenameMenuItem.Size = new System.Drawing.Size(152, 22);
		formatSheetRenameMenuItem.Text = "&Rename...";
		formatSheetRenameMenuItem.Click += new System.EventHandler(SheetRename_Click);
		formatSheetHideMenuItem.Name = "formatSheetHideMenuItem";
		formatSheetHideMenuItem.Size = new System.Drawing.Size(152, 22);
		formatSheetHideMenuItem.Text = "&Hide";
		formatSheetHideMenuItem.Click += new System.EventHandler(SheetHide_Click);
		formatSheetUnhideMenuItem.Name = "formatSheetUnhideMenuItem";
		formatSheetUnhideMenuItem.Size = new System.Drawing.Size(152, 22);
		formatSheetUnhideMenuItem.Text = "&Unhide";
		formatSheetUnhideMenuItem.Click += new System.EventHandler(SheetUnhide_Click);
		toolStripSeparator23.Name = "toolStripSeparator23";
		toolStripSeparator23.Size = new System.Drawing.Size(149, 6);
		formatConditionalMenuItem.Name = "formatConditionalMenuItem";
		formatConditionalMenuItem.Size = new System.Drawing.Size(152, 22);
		formatConditionalMenuItem.Text = "Con&ditional...";
		formatConditionalMenuItem.Click += new System.EventHandler(FormatConditional_Click);
		toolsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[8] { toolsProtectionMenu, toolStripSeparator15, toolsCalcOptionsMenuItem, toolsWorkbookOptionsMenuItem, toolsSheetOptionsMenuItem, toolStripSeparator18, toolsOptionsMenuItem, toolsResetSettingsMenuItem });
		toolsMenu.Name = "toolsMenu";
		toolsMenu.Size = new System.Drawing.Size(45, 20);
		toolsMenu.Text = "&Tools";
		toolsMenu.DropDownOpening += new System.EventHandler(MainMenuItem_Opening);
		toolsMenu.DropDownOpened += new System.EventHandler(MainMenuItem_Opened);
		toolsMenu.DropDownClosed += new System.EventHandler(MainMenuItem_Closed);
		toolsProtectionMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[2] { toolsProtectSheetMenuItem, toolsProtectWorkbookMenuItem });
		toolsProtectionMenu.Name = "toolsProtectionMenu";
		toolsProtectionMenu.Size = new System.Drawing.Size(204, 22);
		toolsProtectionMenu.Text = "&Protection";
		toolsProtectSheetMenuItem.Name = "toolsProtectSheetMenuItem";
		toolsProtectSheetMenuItem.Size = new System.Drawing.Size(152, 22);
		toolsProtectSheetMenuItem.Text = "&Sheet...";
		toolsProtectSheetMenuItem.Click += new System.EventHandler(ProtectSheet_Click);
		toolsProtectWorkbookMenuItem.Name = "toolsProtectWorkbookMenuItem";
		toolsProtectWorkbookMenuItem.Size = new System.Drawing.Size(152, 22);
		toolsProtectWorkbookMenuItem.Text = "&Workbook...";
		toolsProtectWorkbookMenuItem.Click += new System.EventHandler(ProtectWorkbook_Click);
		toolStripSeparator15.Name = "toolStripSeparator15";
		toolStripSeparator15.Size = new System.Drawing.Size(201, 6);
		toolsCalcOptionsMenuItem.Name = "toolsCalcOptionsMenuItem";
		toolsCalcOptionsMenuItem.Size = new System.Drawing.Size(204, 22);
		toolsCalcOptionsMenuItem.Text = "&Calculation Options...";
		toolsCalcOptionsMenuItem.Click += new System.EventHandler(ToolsCalcOptions_Click);
		toolsWorkbookOptionsMenuItem.Name = "toolsWorkbookOptionsMenuItem";
		toolsWorkbookOptionsMenuItem.Size = new System.Drawing.Size(204, 22);
		toolsWorkbookOptionsMenuItem.Text = "&Workbook Options...";
		toolsWorkbookOptionsMenuItem.Click += new System.EventHandler(ToolsWorkbookOptions_Click);
		toolsSheetOptionsMenuItem.Name = "toolsSheetOptionsMenuItem";
		toolsSheetOptionsMenuItem.Size = new System.Drawing.Size(204, 22);
		toolsSheetOptionsMenuItem.Text = "&Sheet Options...";
		toolsSheetOptionsMenuItem.Click += new System.EventHandler(ToolsSheetOptions_Click);
		toolStripSeparator18.Name = "toolStripSeparator18";
		toolStripSeparator18.Size = new System.Drawing.Size(201, 6);
		toolsOptionsMenuItem.Name = "toolsOptionsMenuItem";
		toolsOptionsMenuItem.Size = new System.Drawing.Size(204, 22);
		toolsOptionsMenuItem.Text = "&Options...";
		toolsOptionsMenuItem.Click += new System.EventHandler(ToolsOptions_Click);
		toolsResetSettingsMenuItem.Name = "toolsResetSettingsMenuItem";
		toolsResetSettingsMenuItem.Size = new System.Drawing.Size(204, 22);
		toolsResetSettingsMenuItem.Text = "&Reset All Settings (DEBUG)";
		toolsResetSettingsMenuItem.Click += new System.EventHandler(ToolsResetSettings_Click);
		dataMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[7] { dataSortMenuItem, dataFilterMenu, toolStripSeparator25, dataValidationMenuItem, dataGoalSeekMenuItem, toolStripSeparator21, dataOutlineMenu });
		dataMenu.Name = "dataMenu";
		dataMenu.Size = new System.Drawing.Size(42, 20);
		dataMenu.Text = "&Data";
		dataMenu.DropDownOpening += new System.EventHandler(MainMenuItem_Opening);
		dataMenu.DropDownOpened += new System.EventHandler(MainMenuItem_Opened);
		dataMenu.DropDownClosed += new System.EventHandler(MainMenuItem_Closed);
		dataSortMenuItem.Name = "dataSortMenuItem";
		dataSortMenuItem.Size = new System.Drawing.Size(152, 22);
		dataSortMenuItem.Text = "&Sort...";
		dataSortMenuItem.Click += new System.EventHandler(DataSort_Click);
		dataFilterMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[3] { dataFilterMenuItem, dataFilterClearMenuItem, dataFilterApplyMenuItem });
		dataFilterMenu.Name = "dataFilterMenu";
		dataFilterMenu.Size = new System.Drawing.Size(152, 22);
		dataFilterMenu.Text = "&Filter";
		dataFilterMenuItem.Checked = true;
		dataFilterMenuItem.Name = "dataFilterMenuItem";
		dataFilterMenuItem.Size = new System.Drawing.Size(152, 22);
		dataFilterMenuItem.Text = "&Filter";
		dataFilterMenuItem.Click += new System.EventHandler(DataFilter_Click);
		dataFilterClearMenuItem.Name = "dataFilterClearMenuItem";
		dataFilterClearMenuItem.Size = new System.Drawing.Size(152, 22);
		dataFilterClearMenuItem.Text = "&Clear";
		dataFilterClearMenuItem.Click += new System.EventHandler(DataFilterClear_Click);
		dataFilterApplyMenuItem.Name = "dataFilterApplyMenuItem";
		dataFilterApplyMenuItem.Size = new System.Drawing.Size(152, 22);
		dataFilterApplyMenuItem.Text = "&Apply";
		dataFilterApplyMenuItem.Click += new System.EventHandler(DataFilterApply_Click);
		toolStripSeparator25.Name = "toolStripSeparator25";
		toolStripSeparator25.Size = new System.Drawing.Size(149, 6);
		dataValidationMenuItem.Name = "dataValidationMenuItem";
		dataValidationMenuItem.Size = new System.Drawing.Size(152, 22);
		dataValidationMenuItem.Text = "&Validation...";
		dataValidationMenuItem.Click += new System.EventHandler(DataValidation_Click);
		dataGoalSeekMenuItem.Name = "dataGoalSeekMenuItem";
		dataGoalSeekMenuItem.Size = new System.Drawing.Size(152, 22);
		dataGoalSeekMenuItem.Text = "&Goal Seek...";
		dataGoalSeekMenuItem.Click += new System.EventHandler(DataGoalSeek_Click);
		toolStripSeparator21.Name = "toolStripSeparator21";
		toolStripSeparator21.Size = new System.Drawing.Size(149, 6);
		dataOutlineMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[7] { dataOutlineGroupMenuItem, dataOutlineUngroupMenuItem, dataOutlineShowDetailMenuItem, dataOutlineHideDetailMenuItem, toolStripSeparator22, dataOutlineClearMenuItem, dataOutlineSettingsMenuItem });
		dataOutlineMenu.Name = "dataOutlineMenu";
		dataOutlineMenu.Size = new System.Drawing.Size(152, 22);
		dataOutlineMenu.Text = "&Outline";
		dataOutlineGroupMenuItem.Name = "dataOutlineGroupMenuItem";
		dataOutlineGroupMenuItem.Size = new System.Drawing.Size(152, 22);
		dataOutlineGroupMenuItem.Text = "&Group";
		dataOutlineGroupMenuItem.Click += new System.EventHandler(OutlineGroup_Click);
		dataOutlineUngroupMenuItem.Name = "dataOutlineUngroupMenuItem";
		dataOutlineUngroupMenuItem.Size = new System.Drawing.Size(152, 22);
		dataOutlineUngroupMenuItem.Text = "&Ungroup";
		dataOutlineUngroupMenuItem.Click += new System.EventHandler(OutlineUngroup_Click);
		dataOutlineShowDetailMenuItem.Name = "dataOutlineShowDetailMenuItem";
		dataOutlineShowDetailMenuItem.Size = new System.Drawing.Size(152, 22);
		dataOutlineShowDetailMenuItem.Text = "&Show Detail";
		dataOutlineShowDetailMenuItem.Click += new System.EventHandler(OutlineShowDetail_Click);
		dataOutlineHideDetailMenuItem.Name = "dataOutlineHideDetailMenuItem";
		dataOutlineHideDetailMenuItem.Size = new System.Drawing.Size(152, 22);
		dataOutlineHideDetailMenuItem.Text = "&Hide Detail";
		dataOutlineHideDetailMenuItem.Click += new System.EventHandler(OutlineHideDetail_Click);
		toolStripSeparator22.Name = "toolStripSeparator22";
		toolStripSeparator22.Size = new System.Drawing.Size(149, 6);
		dataOutlineClearMenuItem.Name = "dataOutlineClearMenuItem";
		dataOutlineClearMenuItem.Size = new System.Drawing.Size(152, 22);
		dataOutlineClearMenuItem.Text = "&Clear";
		dataOutlineClearMenuItem.Click += new System.EventHandler(OutlineClear_Click);
		dataOutlineSettingsMenuItem.Name = "dataOutlineSettingsMenuItem";
		dataOutlineSettingsMenuItem.Size = new System.Drawing.Size(152, 22);
		dataOutlineSettingsMenuItem.Text = "S&ettings...";
		dataOutlineSettingsMenuItem.Click += new System.EventHandler(OutlineSettings_Click);
		windowsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[9] { windowsNewWindowMenuItem, toolStripSeparator4, windowsCascadeMenuItem, windowsTileVertMenuItem, windowsTileHorzMenuItem, windowsArrangeIconsMenuItem, toolStripSeparator11, windowsSplitMenuItem, windowsFreezePanesMenuItem });
		windowsMenu.Name = "windowsMenu";
		windowsMenu.Size = new System.Drawing.Size(63, 20);
		windowsMenu.Text = "&Windows";
		windowsMenu.DropDownOpening += new System.EventHandler(MainMenuItem_Opening);
		windowsMenu.DropDownOpened += new System.EventHandler(MainMenuItem_Opened);
		windowsMenu.DropDownClosed += new System.EventHandler(MainMenuItem_Closed);
		windowsNewWindowMenuItem.Name = "windowsNewWindowMenuItem";
		windowsNewWindowMenuItem.Size = new System.Drawing.Size(152, 22);
		windowsNewWindowMenuItem.Text = "&New Window";
		windowsNewWindowMenuItem.Click += new System.EventHandler(NewWindow_Click);
		toolStripSeparator4.Name = "toolStripSeparator4";
		toolStripSeparator4.Size = new System.Drawing.Size(149, 6);
		windowsCascadeMenuItem.Name = "windowsCascadeMenuItem";
		windowsCascadeMenuItem.Size = new System.Drawing.Size(152, 22);
		windowsCascadeMenuItem.Text = "&Cascade";
		windowsCascadeMenuItem.Click += new System.EventHandler(Cascade_Click);
		windowsTileVertMenuItem.Name = "windowsTileVertMenuItem";
		windowsTileVertMenuItem.Size = new System.Drawing.Size(152, 22);
		windowsTileVertMenuItem.Text = "Tile &Vertical";
		windowsTileVertMenuItem.Click += new System.EventHandler(TileVertical_Click);
		windowsTileHorzMenuItem.Name = "windowsTileHorzMenuItem";
		windowsTileHorzMenuItem.Size = new System.Drawing.Size(152, 22);
		windowsTileHorzMenuItem.Text = "Tile &Horizontal";
		windowsTileHorzMenuItem.Click += new System.EventHandler(TileHorizontal_Click);
		windowsArrangeIconsMenuItem.Name = "windowsArrangeIconsMenuItem";
		windowsArrangeIconsMenuItem.Size = new System.Drawing.Size(152, 22);
		windowsArrangeIconsMenuItem.Text = "&Arrange Icons";
		windowsArrangeIconsMenuItem.Click += new System.EventHandler(ArrangeIcons_Click);
		toolStripSeparator11.Name = "toolStripSeparator11";
		toolStripSeparator11.Size = new System.Drawing.Size(149, 6);
		windowsSplitMenuItem.Name = "windowsSplitMenuItem";
		windowsSplitMenuItem.Size = new System.Drawing.Size(152, 22);
		windowsSplitMenuItem.Text = "&Split";
		windowsSplitMenuItem.Click += new System.EventHandler(Split_Click);
		windowsFreezePanesMenuItem.Name = "windowsFreezePanesMenuItem";
		windowsFreezePanesMenuItem.Size = new System.Drawing.Size(152, 22);
		windowsFreezePanesMenuItem.Text = "&Freeze Panes";
		windowsFreezePanesMenuItem.Click += new System.EventHandler(FreezePanes_Click);
		helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[5] { helpContentsMenuItem, helpIndexMenuItem, helpSearchMenuItem, helpBuyNowMenuItem, helpAboutMenuItem });
		helpMenu.Name = "helpMenu";
		helpMenu.Size = new System.Drawing.Size(41, 20);
		helpMenu.Text = "&Help";
		helpMenu.DropDownOpening += new System.EventHandler(MainMenuItem_Opening);
		helpMenu.DropDownOpened += new System.EventHandler(MainMenuItem_Opened);
		helpMenu.DropDownClosed += new System.EventHandler(MainMenuItem_Closed);
		helpContentsMenuItem.Name = "helpContentsMenuItem";
		helpContentsMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1;
		helpContentsMenuItem.Size = new System.Drawing.Size(197, 22);
		helpContentsMenuItem.Text = "&Contents";
		helpContentsMenuItem.Click += new System.EventHandler(HelpContents_Click);
		helpIndexMenuItem.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.helpIndex_Image;
		helpIndexMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
		helpIndexMenuItem.Name = "helpIndexMenuItem";
		helpIndexMenuItem.Size = new System.Drawing.Size(197, 22);
		helpIndexMenuItem.Text = "&Index";
		helpIndexMenuItem.Click += new System.EventHandler(HelpIndex_Click);
		helpSearchMenuItem.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.helpSearch_Image;
		helpSearchMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
		helpSearchMenuItem.Name = "helpSearchMenuItem";
		helpSearchMenuItem.Size = new System.Drawing.Size(197, 22);
		helpSearchMenuItem.Text = "&Search";
		helpSearchMenuItem.Click += new System.EventHandler(HelpSearch_Click);
		helpBuyNowMenuItem.Name = "helpBuyNowMenuItem";
		helpBuyNowMenuItem.Size = new System.Drawing.Size(197, 22);
		helpBuyNowMenuItem.Text = "&Buy Now...";
		helpBuyNowMenuItem.Click += new System.EventHandler(HelpBuyNow_Click);
		helpAboutMenuItem.Name = "helpAboutMenuItem";
		helpAboutMenuItem.Size = new System.Drawing.Size(197, 22);
		helpAboutMenuItem.Text = "&About SpreadsheetGear...";
		helpAboutMenuItem.Click += new System.EventHandler(HelpAbout_Click);
		toolStripStandard.Items.AddRange(new System.Windows.Forms.ToolStripItem[15]
		{
			newToolStripButton, openToolStripButton, saveToolStripButton, toolStripSeparatorPrint, printToolStripButton, printPreviewToolStripButton, toolStripSeparator13, cutToolStripButton, copyToolStripButton, pasteToolStripButton,
			toolStripSeparator2, undoToolStripButton, redoToolStripButton, toolStripSeparator14, helpToolStripButton
		});
		toolStripStandard.Location = new System.Drawing.Point(0, 24);
		toolStripStandard.Name = "toolStripStandard";
		toolStripStandard.Size = new System.Drawing.Size(632, 25);
		toolStripStandard.TabIndex = 1;
		toolStripStandard.Text = "ToolStrip";
		newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		newToolStripButton.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.fileNew_Image;
		newToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
		newToolStripButton.Name = "newToolStripButton";
		newToolStripButton.Size = new System.Drawing.Size(23, 22);
		newToolStripButton.Text = "New";
		newToolStripButton.Click += new System.EventHandler(New_Click);
		openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		openToolStripButton.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.fileOpen_Image;
		openToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
		openToolStripButton.Name = "openToolStripButton";
		openToolStripButton.Size = new System.Drawing.Size(23, 22);
		openToolStripButton.Text = "Open";
		openToolStripButton.Click += new System.EventHandler(Open_Click);
		saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		saveToolStripButton.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.fileSave_Image;
		saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
		saveToolStripButton.Name = "saveToolStripButton";
		saveToolStripButton.Size = new System.Drawing.Size(23, 22);
		saveToolStripButton.Text = "Save";
		saveToolStripButton.Click += new System.EventHandler(Save_Click);
		toolStripSeparatorPrint.Name = "toolStripSeparatorPrint";
		toolStripSeparatorPrint.Size = new System.Drawing.Size(6, 25);
		printToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		printToolStripButton.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.filePrint_Image;
		printToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
		printToolStripButton.Name = "printToolStripButton";
		printToolStripButton.Size = new System.Drawing.Size(23, 22);
		printToolStripButton.Text = "Print";
		printToolStripButton.Click += new System.EventHandler(PrintSheet_Click);
		printPreviewToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		printPreviewToolStripButton.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.filePrintPreview_Image;
		printPreviewToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
		printPreviewToolStripButton.Name = "printPreviewToolStripButton";
		printPreviewToolStripButton.Size = new System.Drawing.Size(23, 22);
		printPreviewToolStripButton.Text = "Print Preview";
		printPreviewToolStripButton.Click += new System.EventHandler(PrintPreviewSheet_Click);
		toolStripSeparator13.Name = "toolStripSeparator13";
		toolStripSeparator13.Size = new System.Drawing.Size(6, 25);
		cutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		cutToolStripButton.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.editCut_Image;
		cutToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
		cutToolStripButton.Name = "cutToolStripButton";
		cutToolStripButton.Size = new System.Drawing.Size(23, 22);
		cutToolStripButton.Text = "Cut";
		cutToolStripButton.Click += new System.EventHandler(Cut_Click);
		copyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		copyToolStripButton.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.editCopy_Image;
		copyToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
		copyToolStripButton.Name = "copyToolStripButton";
		copyToolStripButton.Size = new System.Drawing.Size(23, 22);
		copyToolStripButton.Text = "Copy";
		copyToolStripButton.Click += new System.EventHandler(Copy_Click);
		pasteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		pasteToolStripButton.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.editPaste_Image;
		pasteToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
		pasteToolStripButton.Name = "pasteToolStripButton";
		pasteToolStripButton.Size = new System.Drawing.Size(23, 22);
		pasteToolStripButton.Text = "Paste";
		pasteToolStripButton.Click += new System.EventHandler(Paste_Click);
		toolStripSeparator2.Name = "toolStripSeparator2";
		toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
		undoToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		undoToolStripButton.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.editUndo_Image;
		undoToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
		undoToolStripButton.Name = "undoToolStripButton";
		undoToolStripButton.Size = new System.Drawing.Size(23, 22);
		undoToolStripButton.Text = "Undo";
		undoToolStripButton.Click += new System.EventHandler(Undo_Click);
		redoToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		redoToolStripButton.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.editRedo_Image;
		redoToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
		redoToolStripButton.Name = "redoToolStripButton";
		redoToolStripButton.Size = new System.Drawing.Size(23, 22);
		redoToolStripButton.Text = "Redo";
		redoToolStripButton.Click += new System.EventHandler(Redo_Click);
		toolStripSeparator14.Name = "toolStripSeparator14";
		toolStripSeparator14.Size = new System.Drawing.Size(6, 25);
		helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		helpToolStripButton.Image = (System.Drawing.Image)SpreadsheetGear.Windows.Forms.Properties.Resources.help_Image;
		helpToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
		helpToolStripButton.Name = "helpToolStripButton";
		helpToolStripButton.Size = new System.Drawing.Size(23, 22);
		helpToolStripButton.Text = "Help";
		statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[1] { toolStripStatusLabel });
		statusStrip.Location = new System.Drawing.Point(0, 429);
		statusStrip.Name = "statusStrip";
		statusStrip.Size = new System.Drawing.Size(632, 22);
		statusStrip.TabIndex = 4;
		statusStrip.Text = "StatusStrip";
		toolStripStatusLabel.Name = "toolStripStatusLabel";
		toolStripStatusLabel.Size = new System.Drawing.Size(38, 17);
		toolStripStatusLabel.Text = "Ready";
		formulaBar.Dock = System.Windows.Forms.DockStyle.Top;
		formulaBar.Location = new System.Drawing.Point(0, 74);
		formulaBar.Name = "formulaBar";
		formulaBar.Size = new System.Drawing.Size(632, 27);
		formulaBar.TabIndex = 3;
		formulaBar.TabStop = false;
		fileSavePasswordMenuItem.Name = "fileSavePasswordMenuItem";
		fileSavePasswordMenuItem.Size = new System.Drawing.Size(179, 22);
		fileSavePasswordMenuItem.Text = "Save &with Password...";
		fileSavePasswordMenuItem.Click += new System.EventHandler(SavePassword_Click);
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(632, 451);
		base.Controls.Add(statusStrip);
		base.Controls.Add(formulaBar);
		base.Controls.Add(toolStripStandard);
		base.Controls.Add(menuStrip);
		base.IsMdiContainer = true;
		base.Icon = SpreadsheetGear.Windows.Forms.Properties.Resources.SpreadsheetGear_Icon;
		base.MainMenuStrip = menuStrip;
		base.Name = "WorkbookDesigner";
		base.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		Text = "SpreadsheetGear Workbook Designer";
		base.Load += new System.EventHandler(Form_Load);
		base.SizeChanged += new System.EventHandler(Form_SizeChanged);
		base.Shown += new System.EventHandler(Form_Shown);
		base.Activated += new System.EventHandler(Form_Activated);
		base.FormClosed += new System.Windows.Forms.FormClosedEventHandler(Form_Closed);
		base.MdiChildActivate += new System.EventHandler(Form_MDIChildActivate);
		base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(Form_Closing);
		base.LocationChanged += new System.EventHandler(Form_LocationChanged);
		menuStrip.ResumeLayout(false);
		menuStrip.PerformLayout();
		toolStripStandard.ResumeLayout(false);
		toolStripStandard.PerformLayout();
		statusStrip.ResumeLayout(false);
		statusStrip.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
