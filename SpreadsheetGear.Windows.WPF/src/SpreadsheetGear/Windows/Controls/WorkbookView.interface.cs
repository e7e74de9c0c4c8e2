using SpreadsheetGear.Advanced;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace SpreadsheetGear.Windows.Controls
{
#region WorkbookView : Control, IWorkbookView, IWorkbookViewInternal

public partial class WorkbookView
{
	#region Instance Properties
	/// <summary>Returns the active <see cref="T:SpreadsheetGear.Windows.Controls.FormulaBar"/> for this object.</summary>
	/// <value>The active <see cref="T:SpreadsheetGear.Windows.Controls.FormulaBar"/> for this object.</value>
	FormulaBar IWorkbookView.FormulaBar { get { return _formulaBar; } }

	/// <summary>Returns the active <see cref="T:SpreadsheetGear.Windows.Controls.Tab"/> for this object.</summary>
	/// <value>The active <see cref="T:SpreadsheetGear.Windows.Controls.Tab"/> for this object.</value>
	Tab IWorkbookView.ActiveTab { get { return ActiveTabInternal; } }

	/// <summary>Returns the active <see cref="T:SpreadsheetGear.ISheet"/> for this object.</summary>
	/// <value>The active <see cref="T:SpreadsheetGear.ISheet"/> for this object.</value>
	ISheet IWorkbookView.ActiveSheet { get { return ActiveSheetVerified; } }

	/// <summary>Returns the active <see cref="T:SpreadsheetGear.IWorkbook"/> for this object.</summary>
	/// <value>The active <see cref="T:SpreadsheetGear.IWorkbook"/> for this object.</value>
	IWorkbook IWorkbookView.ActiveWorkbook { get { return ActiveWorkbookVerified; } }

	/// <summary>Returns the active <see cref="T:SpreadsheetGear.IWorksheetWindowInfo"/> for this object.</summary>
	/// <value>The active <see cref="T:SpreadsheetGear.IWorksheetWindowInfo"/> for this object.</value>
	IWorksheetWindowInfo IWorkbookView.ActiveWorksheetWindowInfo { get { return ActiveWorksheetWindowInfoVerified; } }

	/// <summary>Returns the active <see cref="T:SpreadsheetGear.IRange"/> for this object.</summary>
	/// <value>The active <see cref="T:SpreadsheetGear.IRange"/> for this object.</value>
	IRange IWorkbookView.ActiveCell { get { return ActiveCellVerified; } }

	/// <summary>Returns the active <see cref="T:SpreadsheetGear.IChartSheet"/> for this object.</summary>
	/// <value>The active <see cref="T:SpreadsheetGear.IChartSheet"/> for this object.</value>
	IChartSheet IWorkbookView.ActiveChartSheet { get { return ActiveChartSheetVerified; } }

	/// <summary>Returns the active <see cref="T:SpreadsheetGear.IChartSheetWindowInfo"/> for this object.</summary>
	/// <value>The active <see cref="T:SpreadsheetGear.IChartSheetWindowInfo"/> for this object.</value>
	IChartSheetWindowInfo IWorkbookView.ActiveChartSheetWindowInfo { get { return ActiveChartSheetWindowInfoVerified; } }

	/// <summary>Returns the active <see cref="T:SpreadsheetGear.Windows.Controls.IKeyHandler"/> for this object.</summary>
	/// <value>The active <see cref="T:SpreadsheetGear.Windows.Controls.IKeyHandler"/> for this object.</value>
	IKeyHandler IWorkbookViewInternal.ActiveKeyHandler { get { return ActiveKeyHandlerVerified; } }

	/// <summary>Returns the active <see cref="T:SpreadsheetGear.Windows.Controls.IMouseHandler"/> for this object.</summary>
	/// <value>The active <see cref="T:SpreadsheetGear.Windows.Controls.IMouseHandler"/> for this object.</value>
	IMouseHandler IWorkbookViewInternal.ActiveMouseHandler { get { return ActiveMouseHandlerVerified; } }

	/// <summary>Returns the active <see cref="!:SpreadsheetGear.Windows.Controls.IMouseHandler"/> for this object.</summary>
	/// <returns>The active <see cref="!:SpreadsheetGear.Windows.Controls.IMouseHandler"/> for this object.</returns>
	Task<IMouseHandler> IWorkbookViewInternal.GetActiveMouseHandlerAsync(IUIJob uiJob) { return CheckActiveMouseHandlerAsync(uiJob); }

	/// <summary>
	/// Unverified lookup, used internally without forcing layout.
	/// </summary>
	private SheetPainter ActiveSheetPainterChecked { get { return CheckActiveSheetPainter; } }
	SheetPainter IWorkbookViewInternal.ActiveSheetPainter { get { return ActiveSheetPainterVerified; } }

	/// <summary>Returns the active tab for this object.</summary>
	/// <value>The active tab for this object.</value>
	Tab IWorkbookViewInternal.ActiveTabVerified { get { return CheckActiveTab; } }

	/// <summary>Returns the <see cref="IWorkbookWindowInfo"/> object for the active workbook.</summary>
	/// <value>Returns the <see cref="IWorkbookWindowInfo"/> object for the active workbook.</value>
	IWorkbookWindowInfo IWorkbookViewInternal.ActiveWorkbookWindowInfoVerified { get { return CheckActiveWorkbookWindowInfo; } }

	/// <summary>Returns the active worksheet for this object.</summary>
	/// <value>The active worksheet for this object.</value>
	IWorksheet IWorkbookView.ActiveWorksheet { get { return ActiveWorksheetVerified; } }

	/// <summary>Returns whether or not the specified sheet is the sheet of the current sheet tab.</summary>
	/// <param name="sheet">The sheet to check.</param>
	bool IWorkbookViewInternal.IsActiveSheetSheetTab(ISheet sheet) { return ReferenceEquals(sheet, _tabs?.CurrentSheetTab?.Worksheet); }

	/// <summary>Returns the active <see cref="!:SpreadsheetGear.Windows.Controls.IChartSheetPainter"/> for this object.</summary>
	/// <value>The active <see cref="!:SpreadsheetGear.Windows.Controls.IChartSheetPainter"/> for this object.</value>
	IChartSheetPainter IWorkbookViewInternal.ActiveChartSheetPainter { get { return ActiveChartSheetPainterVerified; } }

	/// <summary>Returns the active <see cref="!:SpreadsheetGear.Windows.Controls.IWorksheetPainter"/> for this object.</summary>
	/// <value>The active <see cref="!:SpreadsheetGear.Windows.Controls.IWorksheetPainter"/> for this object.</value>
	IWorksheetPainter IWorkbookViewInternal.ActiveWorksheetPainter { get { return ActiveWorksheetPainterVerified; } }

	/// <summary>Returns the active worksheet painter without verifying it.</summary>
	/// <value>Returns the active worksheet painter without verifying it.</value>
	IWorksheetPainter IWorkbookViewInternal.ActiveWorksheetPainterInternal { get { return ActiveWorksheetPainterInternal; } }

	/// <summary>Returns the checked active worksheet painter.</summary>
	/// <value>Returns the checked active worksheet painter.</value>
	IWorksheetPainter IWorkbookViewInternal.ActiveWorksheetPainterInternalVerified { get { return CheckActiveWorksheetPainter; } }

	/// <summary>Returns the current active <see cref="T:SpreadsheetGear.IRange"/> selection for this view or null.</summary>
	/// <value>The current active <see cref="T:SpreadsheetGear.IRange"/> selection for this view or null.</value>
	IRange IWorkbookView.RangeSelection { get { return RangeSelectionVerified; } }

	/// <summary>Returns the current active <see cref="!:SpreadsheetGear.Shapes.IShapeRange"/> selection for this view or null.</summary>
	/// <value>The current active <see cref="!:SpreadsheetGear.Shapes.IShapeRange"/> selection for this view or null.</value>
	SpreadsheetGear.Shapes.IShapeRange IWorkbookView.ShapeSelection { get { return ShapeSelectionVerified; } }

	/// <summary>Returns the <see cref="!:SpreadsheetGear.Commands.ICommandManager"/> for the WorkbookView.</summary>
	/// <value>The <see cref="!:SpreadsheetGear.Commands.ICommandManager"/> for the WorkbookView.</value>
	Commands.ICommandManager IWorkbookViewInternal.CommandManagerDelegate { get { return CommandManagerDelegate; } }

	/// <summary>Returns whether or not the WorkbookView automatically creates default workbooks (and workbook sets).</summary>
	/// <value>Returns whether or not the WorkbookView automatically creates default workbooks (and workbook sets).</value>
	bool IWorkbookViewInternal.CreateDefaultWorkbook { get { return CreateDefaultWorkbook; } }

	/// <summary>Returns the device type for which this view is drawing.</summary>
	/// <value>Returns the <see cref="!:SpreadsheetGear.Windows.Controls.DeviceType"/>.</value>
	DeviceType IWorkbookViewInternal.DeviceType { get { return DeviceType; } }

	/// <summary>Returns the <see cref="!:SpreadsheetGear.Windows.Controls.WorkbookViewDialogManager"/> for the WorkbookView.</summary>
	/// <value>The <see cref="!:SpreadsheetGear.Windows.Controls.WorkbookViewDialogManager"/> for the WorkbookView.</value>
	dynamic IWorkbookViewInternal.DialogManagerDelegate { get { return DialogManagerDelegate; } }

	/// <summary>Returns whether or not horizontal scroll bars are displayed for this object.</summary>
	/// <value>Returns whether or not horizontal scroll bars are displayed for this object.</value>
	bool IWorkbookViewInternal.DisplayHorizontalScrollBar { get { return DisplayHorizontalScrollBar; } }

	/// <summary>Returns whether or not the vertical scroll bar is displayed for this object.</summary>
	/// <value>Returns whether or not the vertical scroll bar is displayed for this object.</value>
	bool IWorkbookViewInternal.DisplayVerticalScrollBar { get { return DisplayVerticalScrollBar; } }

	/// <summary>Returns whether or not worksheet tabs are displayed for this object.</summary>
	/// <value>Returns whether or not worksheet tabs are displayed for this object.</value>
	bool IWorkbookViewInternal.DisplayWorkbookTabs { get { return DisplayWorkbookTabs; } }

	/// <summary>Gets or sets the reference that specifies the tabs displayed for this <see cref="T:SpreadsheetGear.Windows.Controls.WorkbookView"/> object.</summary>
	/// <value><para>Null or empty to show tabs for the workbook, or a reference to named sheets, defined ranges and cell ranges to be shown as tabs.</para>
	/// <para>Specifying:
	/// <code><![CDATA[
	/// workbookView.DisplayReference = "'Sheet1'!$A$1,'Sheet1'!$A$1:$B$3"
	/// ]]></code></para>
	/// <para>will cause one tab to be displayed for each range.</para>
	/// </value>
	string IWorkbookViewInternal.DisplayReference { get { return DisplayReference; } set { DisplayReference = value; } }

	/// <summary>Gets or sets the reference whose values are used as the names of the tabs defined by the display reference.</summary>
	/// <value>A reference to the tab names, or null or an empty string to disable this feature.</value>
	string IWorkbookViewInternal.DisplayReferenceName { get { return DisplayReferenceName; } set { DisplayReferenceName = value; } }

	#endregion

}

#endregion
}
