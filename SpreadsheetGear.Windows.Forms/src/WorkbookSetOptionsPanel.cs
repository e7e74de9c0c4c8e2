/*
 * Builds the workbook set options panel, then binds the two iteration text boxes to numeric
 * validators that UpdateUI refreshes and OnUserInterfaceChanged reads values through.
 */
using ExplorerForm = SpreadsheetGear.ExplorerForm;
using System;
using System.Windows.Forms;

/// <summary>
/// Panel class for working with WorkbookSet options.
/// </summary>
partial class WorkbookSetOptionsPanel : PanelBase
{
	#region Constructors
	public WorkbookSetOptionsPanel() : this(null) { }
	internal WorkbookSetOptionsPanel(ExplorerForm owner) : base(owner)
	{
		// Must run first, since it creates the text boxes the bindings below take.
		InitializeComponent();
		InitializeText();
		// Max iterations is read as an integer, with bounds 1 and 32767.
		_numericMaxIterations = CreateRangeBinding(textBoxMaxIterations, NumericFormat.Integer, 1d, 32767d);
		_numericMaxChange = CreateRangeBinding(textBoxMaxChange, NumericFormat.Double, 0d, 0d);
	}
	#endregion
}
