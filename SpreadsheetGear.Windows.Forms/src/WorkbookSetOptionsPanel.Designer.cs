using SpreadsheetGear.Windows.Forms;
using System;
using System.Windows.Forms;

/// <summary>
/// Panel class for working with WorkbookSet options.
/// </summary>
partial class WorkbookSetOptionsPanel
{
	private SpreadsheetGear.IWorkbookSet _workbookSet = null;
	private NumericValidator _numericMaxIterations;
	private NumericValidator _numericMaxChange;
	private System.ComponentModel.IContainer components = null;

	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCalculation;
	private OptionButton radioButtonCalcAutomatic;
	private OptionButton radioButtonCalcSemiAutomatic;
	private OptionButton radioButtonCalcManual;
	private OptionCheckBox checkBoxIteration;
	private System.Windows.Forms.Label labelMaxIterations;
	private System.Windows.Forms.Label labelMaxChange;
	private System.Windows.Forms.TextBox textBoxMaxIterations;
	private System.Windows.Forms.TextBox textBoxMaxChange;
	private LineLabel lineLabelCalculation;
	private LineLabel lineLabelIteration;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelIteration;
	private OptionCheckBox checkBoxCalcBeforeSave;

	#region internal void SetWorkbookSet(IWorkbookSet workbookSet)
	internal void SetWorkbookSet(SpreadsheetGear.IWorkbookSet workbookSet)
	{
		_workbookSet = workbookSet;
		base.RefreshUserInterface();
	}
	#endregion

	#region internal void UpdateUI()
	internal override void UpdateUI()
	{
		// Calculation...
		checkBoxCalcBeforeSave.Checked = _workbookSet.CalculateBeforeSave;
		// Iteration...
		checkBoxIteration.Checked = _workbookSet.Iteration;
		textBoxMaxIterations.Text = _workbookSet.MaxIterations.ToString();
		textBoxMaxChange.Text = _workbookSet.MaxChange.ToString();
		// Set Calculation controls...
		switch (_workbookSet.Calculation)
		{
			case SpreadsheetGear.Calculation.Automatic: radioButtonCalcAutomatic.Checked = true; break;
			case SpreadsheetGear.Calculation.Manual: radioButtonCalcManual.Checked = true; break;
			case SpreadsheetGear.Calculation.SemiAutomatic: radioButtonCalcSemiAutomatic.Checked = true; break;
		}
		// Ensure validation appropriate for the various controls...
		_numericMaxIterations.RefreshUI();
		_numericMaxChange.RefreshUI();
	}
	#endregion

	#region internal override void OnUserInterfaceChanged(object obj)
	internal override void OnUserInterfaceChanged(object obj)
	{
		// Calculation...
		if (obj == checkBoxCalcBeforeSave)
			_workbookSet.CalculateBeforeSave = checkBoxCalcBeforeSave.Checked;
		// Iteration...
		else if (obj == checkBoxIteration)
			_workbookSet.Iteration = checkBoxIteration.Checked;
		else if (obj == textBoxMaxIterations)
			_workbookSet.MaxIterations = _numericMaxIterations.GetInteger();
		else if (obj == textBoxMaxChange)
			_workbookSet.MaxChange = _numericMaxChange.GetDouble();
		else if (obj == radioButtonCalcAutomatic || obj == radioButtonCalcSemiAutomatic || obj == radioButtonCalcManual)
		{
			if (radioButtonCalcAutomatic.Checked)
				_workbookSet.Calculation = SpreadsheetGear.Calculation.Automatic;
			else if (radioButtonCalcManual.Checked)
				_workbookSet.Calculation = SpreadsheetGear.Calculation.Manual;
			else if (radioButtonCalcSemiAutomatic.Checked)
				_workbookSet.Calculation = SpreadsheetGear.Calculation.SemiAutomatic;
		}
	}
	#endregion

	#region internal override string StatusText
	internal override string StatusText
	{
		get { return "Select or enter workbook set options, or right click WorkbookSet for available actions"; }
	}
	#endregion

	#region private void OnControlChanged(object sender, EventArgs e)
	private void OnControlChanged(object sender, EventArgs e)
	{
		RefreshValue(sender);
	}
	#endregion

	#region Other Methods
	[System.Diagnostics.Conditional("DEBUG")]
	void DebugWorkbookSet()
	{
		string s = 
		" AltStartupPath=" + _workbookSet.AltStartupPath + 
		"\r\n CalculateBeforeSave=" + _workbookSet.CalculateBeforeSave + 
		"\r\n Calculation=" + _workbookSet.Calculation + 
		"\r\n CalculationOnDemand=" + _workbookSet.CalculationOnDemand + 
		"\r\n Iteration=" + _workbookSet.Iteration + 
		"\r\n LibraryPath=" + _workbookSet.LibraryPath + 
		"\r\n MaxChange=" + _workbookSet.MaxChange + 
		"\r\n MaxIterations=" + _workbookSet.MaxIterations + 
		"\r\n NeverRecalc=" + _workbookSet.NeverRecalc + 
		"\r\n ReferenceStyle=" + _workbookSet.ReferenceStyle + 
		"\r\n SheetsInNewWorkbook=" + _workbookSet.SheetsInNewWorkbook + 
		"\r\n StartupPath=" + _workbookSet.StartupPath;
	}
	#endregion

	#region protected override void Dispose( bool disposing )
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	#endregion

	#region Component Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
		this.tableLayoutPanelCalculation = new System.Windows.Forms.TableLayoutPanel();
		this.radioButtonCalcAutomatic = new OptionButton();
		this.radioButtonCalcSemiAutomatic = new OptionButton();
		this.radioButtonCalcManual = new OptionButton();
		this.checkBoxCalcBeforeSave = new OptionCheckBox();
		this.lineLabelCalculation = new LineLabel();
		this.lineLabelIteration = new LineLabel();
		this.tableLayoutPanelIteration = new System.Windows.Forms.TableLayoutPanel();
		this.checkBoxIteration = new OptionCheckBox();
		this.labelMaxIterations = new System.Windows.Forms.Label();
		this.textBoxMaxIterations = new System.Windows.Forms.TextBox();
		this.textBoxMaxChange = new System.Windows.Forms.TextBox();
		this.labelMaxChange = new System.Windows.Forms.Label();
		this.tableLayoutPanelMain.SuspendLayout();
		this.tableLayoutPanelCalculation.SuspendLayout();
		this.tableLayoutPanelIteration.SuspendLayout();
		this.SuspendLayout();
		// 
		// tableLayoutPanelMain
		// 
		this.tableLayoutPanelMain.ColumnCount = 1;
		this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelCalculation, 0, 1);
		this.tableLayoutPanelMain.Controls.Add(this.lineLabelCalculation, 0, 0);
		this.tableLayoutPanelMain.Controls.Add(this.lineLabelIteration, 0, 2);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelIteration, 0, 3);
		this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
		this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
		this.tableLayoutPanelMain.RowCount = 4;
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.TabIndex = 0;
		// 
		// tableLayoutPanelCalculation
		// 
		this.tableLayoutPanelCalculation.AutoSize = true;
		this.tableLayoutPanelCalculation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelCalculation.ColumnCount = 3;
		this.tableLayoutPanelCalculation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelCalculation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelCalculation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelCalculation.Controls.Add(this.radioButtonCalcAutomatic, 0, 0);
		this.tableLayoutPanelCalculation.Controls.Add(this.radioButtonCalcSemiAutomatic, 0, 1);
		this.tableLayoutPanelCalculation.Controls.Add(this.radioButtonCalcManual, 0, 2);
		this.tableLayoutPanelCalculation.Controls.Add(this.checkBoxCalcBeforeSave, 2, 2);
		this.tableLayoutPanelCalculation.Location = new System.Drawing.Point(11, 29);
		this.tableLayoutPanelCalculation.Name = "tableLayoutPanelCalculation";
		this.tableLayoutPanelCalculation.RowCount = 3;
		this.tableLayoutPanelCalculation.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelCalculation.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelCalculation.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelCalculation.Size = new System.Drawing.Size(258, 69);
		this.tableLayoutPanelCalculation.TabIndex = 1;
		// 
		// radioButtonCalcAutomatic
		// 
		this.radioButtonCalcAutomatic.AutoSize = true;
		this.radioButtonCalcAutomatic.Location = new System.Drawing.Point(3, 3);
		this.radioButtonCalcAutomatic.Name = "radioButtonCalcAutomatic";
		this.radioButtonCalcAutomatic.Size = new System.Drawing.Size(72, 17);
		this.radioButtonCalcAutomatic.TabIndex = 0;
		this.radioButtonCalcAutomatic.TabStop = true;
		this.radioButtonCalcAutomatic.Text = "&Automatic";
		this.radioButtonCalcAutomatic.UseVisualStyleBackColor = true;
		this.radioButtonCalcAutomatic.CheckedChanged += new System.EventHandler(OnControlChanged);
		// 
		// radioButtonCalcSemiAutomatic
		// 
		this.radioButtonCalcSemiAutomatic.AutoSize = true;
		this.radioButtonCalcSemiAutomatic.Location = new System.Drawing.Point(3, 26);
		this.radioButtonCalcSemiAutomatic.Name = "radioButtonCalcSemiAutomatic";
		this.radioButtonCalcSemiAutomatic.Size = new System.Drawing.Size(97, 17);
		this.radioButtonCalcSemiAutomatic.TabIndex = 1;
		this.radioButtonCalcSemiAutomatic.TabStop = true;
		this.radioButtonCalcSemiAutomatic.Text = "&Semi-automatic";
		this.radioButtonCalcSemiAutomatic.UseVisualStyleBackColor = true;
		this.radioButtonCalcSemiAutomatic.CheckedChanged += new System.EventHandler(OnControlChanged);
		// 
		// radioButtonCalcManual
		// 
		this.radioButtonCalcManual.AutoSize = true;
		this.radioButtonCalcManual.Location = new System.Drawing.Point(3, 49);
		this.radioButtonCalcManual.Name = "radioButtonCalcManual";
		this.radioButtonCalcManual.Size = new System.Drawing.Size(60, 17);
		this.radioButtonCalcManual.TabIndex = 2;
		this.radioButtonCalcManual.TabStop = true;
		this.radioButtonCalcManual.Text = "&Manual";
		this.radioButtonCalcManual.UseVisualStyleBackColor = true;
		this.radioButtonCalcManual.CheckedChanged += new System.EventHandler(OnControlChanged);
		// 
		// checkBoxCalcBeforeSave
		// 
		this.checkBoxCalcBeforeSave.AutoSize = true;
		this.checkBoxCalcBeforeSave.Location = new System.Drawing.Point(126, 49);
		this.checkBoxCalcBeforeSave.Name = "checkBoxCalcBeforeSave";
		this.checkBoxCalcBeforeSave.Size = new System.Drawing.Size(129, 17);
		this.checkBoxCalcBeforeSave.TabIndex = 3;
		this.checkBoxCalcBeforeSave.Text = "Calc&ulate before save";
		this.checkBoxCalcBeforeSave.UseVisualStyleBackColor = true;
		this.checkBoxCalcBeforeSave.CheckedChanged += new System.EventHandler(OnControlChanged);
		// 
		// lineLabelCalculation
		// 
		this.lineLabelCalculation.Dock = System.Windows.Forms.DockStyle.Top;
		this.lineLabelCalculation.Location = new System.Drawing.Point(11, 8);
		this.lineLabelCalculation.Name = "lineLabelCalculation";
		this.lineLabelCalculation.Size = new System.Drawing.Size(458, 15);
		this.lineLabelCalculation.TabIndex = 0;
		this.lineLabelCalculation.TabStop = false;
		this.lineLabelCalculation.Text = "Calculation";
		// 
		// lineLabelIteration
		// 
		this.lineLabelIteration.Dock = System.Windows.Forms.DockStyle.Top;
		this.lineLabelIteration.Location = new System.Drawing.Point(11, 104);
		this.lineLabelIteration.Name = "lineLabelIteration";
		this.lineLabelIteration.Size = new System.Drawing.Size(458, 15);
		this.lineLabelIteration.TabIndex = 2;
		this.lineLabelIteration.TabStop = false;
		// 
		// tableLayoutPanelIteration
		// 
		this.tableLayoutPanelIteration.AutoSize = true;
		this.tableLayoutPanelIteration.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelIteration.ColumnCount = 4;
		this.tableLayoutPanelIteration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelIteration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelIteration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelIteration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelIteration.Controls.Add(this.checkBoxIteration, 0, 0);
		this.tableLayoutPanelIteration.Controls.Add(this.labelMaxIterations, 0, 1);
		this.tableLayoutPanelIteration.Controls.Add(this.textBoxMaxIterations, 1, 1);
		this.tableLayoutPanelIteration.Controls.Add(this.textBoxMaxChange, 3, 1);
		this.tableLayoutPanelIteration.Controls.Add(this.labelMaxChange, 2, 1);
		this.tableLayoutPanelIteration.Location = new System.Drawing.Point(11, 125);
		this.tableLayoutPanelIteration.Name = "tableLayoutPanelIteration";
		this.tableLayoutPanelIteration.RowCount = 2;
		this.tableLayoutPanelIteration.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelIteration.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelIteration.Size = new System.Drawing.Size(319, 49);
		this.tableLayoutPanelIteration.TabIndex = 3;
		// 
		// checkBoxIteration
		// 
		this.checkBoxIteration.AutoSize = true;
		this.checkBoxIteration.Location = new System.Drawing.Point(3, 3);
		this.checkBoxIteration.Name = "checkBoxIteration";
		this.checkBoxIteration.Size = new System.Drawing.Size(64, 17);
		this.checkBoxIteration.TabIndex = 0;
		this.checkBoxIteration.Text = "&Iteration";
		this.checkBoxIteration.UseVisualStyleBackColor = true;
		this.checkBoxIteration.CheckedChanged += new System.EventHandler(OnControlChanged);
		// 
		// labelMaxIterations
		// 
		this.labelMaxIterations.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.labelMaxIterations.AutoSize = true;
		this.labelMaxIterations.Location = new System.Drawing.Point(20, 29);
		this.labelMaxIterations.Margin = new System.Windows.Forms.Padding(20, 0, 3, 0);
		this.labelMaxIterations.Name = "labelMaxIterations";
		this.labelMaxIterations.Size = new System.Drawing.Size(75, 13);
		this.labelMaxIterations.TabIndex = 1;
		this.labelMaxIterations.Text = "Max it&erations:";
		// 
		// textBoxMaxIterations
		// 
		this.textBoxMaxIterations.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.textBoxMaxIterations.Location = new System.Drawing.Point(101, 26);
		this.textBoxMaxIterations.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
		this.textBoxMaxIterations.Name = "textBoxMaxIterations";
		this.textBoxMaxIterations.Size = new System.Drawing.Size(50, 20);
		this.textBoxMaxIterations.TabIndex = 2;
		// 
		// textBoxMaxChange
		// 
		this.textBoxMaxChange.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.textBoxMaxChange.Location = new System.Drawing.Point(249, 26);
		this.textBoxMaxChange.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
		this.textBoxMaxChange.Name = "textBoxMaxChange";
		this.textBoxMaxChange.Size = new System.Drawing.Size(50, 20);
		this.textBoxMaxChange.TabIndex = 4;
		// 
		// labelMaxChange
		// 
		this.labelMaxChange.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.labelMaxChange.AutoSize = true;
		this.labelMaxChange.Location = new System.Drawing.Point(174, 29);
		this.labelMaxChange.Name = "labelMaxChange";
		this.labelMaxChange.Size = new System.Drawing.Size(69, 13);
		this.labelMaxChange.TabIndex = 3;
		this.labelMaxChange.Text = "Max &change:";
		// 
		// PanelWorkbookSet
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.tableLayoutPanelMain);
		this.Name = "PanelWorkbookSet";
		this.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.ResumeLayout(false);
		this.tableLayoutPanelMain.PerformLayout();
		this.tableLayoutPanelCalculation.ResumeLayout(false);
		this.tableLayoutPanelCalculation.PerformLayout();
		this.tableLayoutPanelIteration.ResumeLayout(false);
		this.tableLayoutPanelIteration.PerformLayout();
		this.ResumeLayout(false);
	}
	#endregion
}
