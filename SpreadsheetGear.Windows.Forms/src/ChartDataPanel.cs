/*
 * The panel edits a chart's source range, its series orientation, how empty cells are plotted and
 * whether only visible cells are plotted. RefreshPanel copies the active chart's state into the
 * controls and falls back to defaults when there is no chart. Control events call RefreshValue
 * with the sender, and ApplyChange picks a command from that sender and hands it to
 * ExecuteCommand. The formula box is tied to a ControlBinding whose validity, decided by
 * ValidateControl, gates the range command. Chart access goes through GetActiveValidator.
 */
using SetDataRangeCommand = SpreadsheetGear.Commands.Charts.SetChartCommand.ChartSourceCommand;
using SetDisplayOptionsCommand = SpreadsheetGear.Commands.Charts.SetChartCommand.ChartDataOptionsCommand;
using SpreadsheetGear.Windows.Forms;
using SpreadsheetGear;
using SpreadsheetGear.Charts;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal partial class ChartDataPanel : PanelBase
{
	private ControlBinding formulaBinding;

	private IContainer components;

	private TableLayoutPanel tableLayoutPanelMain;

	private LineLabel lineLabelDataSource;

	private TableLayoutPanel tableLayoutPanelDataSource;

	private Label labelFormula;

	private TextBox textBoxFormula;

	private Label labelPlotBy;

	private TableLayoutPanel tableLayoutPanelPlotBy;

	private ToolBoxRadioButton radioButtonPlotByRows;

	private ToolBoxRadioButton radioButtonPlotByColumns;

	private LineLabel lineLabelDataOptions;

	private TableLayoutPanel tableLayoutPanelDataOptions;

	private ToolBoxRadioButton radioButtonDispBlanksInterpolated;

	private Label labelDisplayBlanksAs;

	private ToolBoxCheckBox checkBoxPlotVisibleOnly;

	private ToolBoxRadioButton radioButtonDispBlanksNotPlotted;

	private ToolBoxRadioButton radioButtonDispBlanksZero;

	public ChartDataPanel()
		: this(null)
	{
	}

	internal ChartDataPanel(ChartToolBoxContext context)
		: base(context)
	{
		InitializeComponent();
		ScaleControls();
		// The binding is made after InitializeComponent because it needs textBoxFormula to exist.
		formulaBinding = CreateBinding(textBoxFormula, true);
		formulaBinding.Validate(true);
	}

	internal override void UpdateEnabled()
	{
		Enabled = GetActiveValidator().IsEditable();
	}

	internal override void RefreshPanel()
	{
		// These are the defaults when no chart is active. Both option flags are set so the data
		// options section stays visible, blanks show as Zero, plot visible only is off, and the
		// data controls are disabled.
		ChartDataOptions options = ChartDataOptions.DisplayBlanksAs | ChartDataOptions.PlotVisibleOnly;
		DisplayBlanksAs displayBlanksAs = DisplayBlanksAs.Zero;
		bool plotVisibleOnly = false;
		bool clearText = true;
		bool enableData = false;
		if (HasChart())
		{
			options = GetChartImpl().GetDataOptions();
			// A property is read only when the chart reports supporting it; otherwise the default
			// above is kept.
			if ((options & ChartDataOptions.DisplayBlanksAs) != 0)
			{
				displayBlanksAs = GetChart().DisplayBlanksAs;
			}
			if ((options & ChartDataOptions.PlotVisibleOnly) != 0)
			{
				plotVisibleOnly = GetChart().PlotVisibleOnly;
			}
			clearText = false;
			// Protected data disables the range box and the plot-by buttons.
			enableData = !GetChart().ProtectData;
		}
		switch (displayBlanksAs)
		{
		case DisplayBlanksAs.Interpolated:
			radioButtonDispBlanksInterpolated.Checked = true;
			break;
		case DisplayBlanksAs.NotPlotted:
			radioButtonDispBlanksNotPlotted.Checked = true;
			break;
		case DisplayBlanksAs.Zero:
			radioButtonDispBlanksZero.Checked = true;
			break;
		}
		checkBoxPlotVisibleOnly.Checked = plotVisibleOnly;
		// With a chart, the typed text is left as it is; it is cleared only when no chart is
		// active.
		if (clearText)
		{
			textBoxFormula.Text = "";
		}
		// Reset runs after the text is set, so the binding starts from the text now shown.
		formulaBinding.Reset();
		UpdateControlStates(options, enableData);
	}

	internal override void ApplyChange(object sender)
	{
		if (sender == textBoxFormula || sender == radioButtonPlotByRows || sender == radioButtonPlotByColumns)
		{
			// A plot-by change does not validate the text box itself, so the current text is
			// checked here before the command reads it.
			if (sender != textBoxFormula)
			{
				formulaBinding.Validate();
			}
			if (formulaBinding.IsValid() && !GetChart().ProtectData)
			{
				string text = textBoxFormula.Text;
				IRange range = EvaluateRange(text);
				// Columns is used unless Rows is checked.
				SpreadsheetGear.Charts.RowCol plotBy = ((!radioButtonPlotByRows.Checked) ? SpreadsheetGear.Charts.RowCol.Columns : SpreadsheetGear.Charts.RowCol.Rows);
				SetDataRangeCommand command = new SetDataRangeCommand(GetChart(), range, plotBy);
				ExecuteCommand(command);
			}
		}
		else if (sender == radioButtonDispBlanksInterpolated || sender == radioButtonDispBlanksNotPlotted || sender == radioButtonDispBlanksZero || sender == checkBoxPlotVisibleOnly)
		{
			// Interpolated wins if it is checked, then NotPlotted, otherwise Zero. Both settings
			// go in one command, so changing one resends the other as shown.
			DisplayBlanksAs displayBlanks = ((!radioButtonDispBlanksInterpolated.Checked) ? (radioButtonDispBlanksNotPlotted.Checked ? DisplayBlanksAs.NotPlotted : DisplayBlanksAs.Zero) : DisplayBlanksAs.Interpolated);
			bool plotVisibleOnly = checkBoxPlotVisibleOnly.Checked;
			SetDisplayOptionsCommand command = new SetDisplayOptionsCommand(GetChart(), displayBlanks, plotVisibleOnly);
			ExecuteCommand(command);
		}
	}

	internal override bool ValidateControl(object sender)
	{
		bool isValid = true;
		try
		{
			// A sender that is not a TextBox leaves control null, so reading Text throws and the
			// catch returns false.
			Control control = sender as System.Windows.Forms.TextBox;
			string text = control.Text;
			// With no chart, or with protected data, any text counts as valid.
			if (control == textBoxFormula && HasChart() && !GetChart().ProtectData)
			{
				isValid = textBoxFormula.TextLength > 0;
				if (isValid)
				{
					// Text that does not evaluate to a range, or that makes EvaluateRange throw,
					// is invalid.
					isValid = EvaluateRange(text) != null;
				}
			}
		}
		catch (global::System.Exception)
		{
			isValid = false;
		}
		return isValid;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	internal override string GetDescription()
	{
		return "Select or enter chart data options";
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	private bool HasChart()
	{
		return GetActiveValidator().HasChart();
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	private IChart GetChart()
	{
		return GetActiveValidator().GetChart();
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	private ChartImpl GetChartImpl()
	{
		return (ChartImpl)GetChart();
	}

	private IRange EvaluateRange(string formula)
	{
		// Only one leading equals sign is dropped, so "=A1:B5" is evaluated as "A1:B5" on the
		// chart's sheet.
		if (formula.StartsWith("="))
		{
			formula = formula.Remove(0, 1);
		}
		return GetChart().Sheet.EvaluateRange(formula);
	}

	private void UpdateControlStates(ChartDataOptions options, bool enableData)
	{
		tableLayoutPanelMain.SuspendLayout();
		bool editable = GetActiveValidator().IsEditable();
		// The data source controls stay visible and are only enabled or disabled.
		FormsHelper.SetVisibleEnabled(textBoxFormula, true, enableData);
		FormsHelper.SetVisibleEnabled(radioButtonPlotByRows, true, enableData);
		FormsHelper.SetVisibleEnabled(radioButtonPlotByColumns, true, enableData);
		bool hasDisplayBlanks = (options & ChartDataOptions.DisplayBlanksAs) != 0;
		bool hasPlotVisible = (options & ChartDataOptions.PlotVisibleOnly) != 0;
		// The options section is hidden when the chart supports neither option.
		bool showOptions = hasDisplayBlanks || hasPlotVisible;
		FormsHelper.SetVisibleEnabled(lineLabelDataOptions, showOptions, editable);
		FormsHelper.SetVisibleEnabled(tableLayoutPanelDataOptions, showOptions, editable);
		tableLayoutPanelMain.ResumeLayout();
	}

	private void checkBox_CheckedChanged(object sender, System.EventArgs e)
	{
		RefreshValue(sender);
	}

	private void radioButton_CheckedChanged(object sender, System.EventArgs e)
	{
		// A radio button raises CheckedChanged both when it is cleared and when it is set. Only
		// the newly checked one is forwarded, so one switch gives one RefreshValue call.
		if (((ToolBoxRadioButton)sender).Checked)
		{
			RefreshValue(sender);
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Plot by Columns starts checked, and every option control is wired to the change handlers
	/// above.
	/// </summary>
	private void InitializeComponent()
	{
		tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
		tableLayoutPanelDataOptions = new System.Windows.Forms.TableLayoutPanel();
		radioButtonDispBlanksInterpolated = new ToolBoxRadioButton();
		labelDisplayBlanksAs = new System.Windows.Forms.Label();
		checkBoxPlotVisibleOnly = new ToolBoxCheckBox();
		radioButtonDispBlanksNotPlotted = new ToolBoxRadioButton();
		radioButtonDispBlanksZero = new ToolBoxRadioButton();
		lineLabelDataOptions = new LineLabel();
		lineLabelDataSource = new LineLabel();
		tableLayoutPanelDataSource = new System.Windows.Forms.TableLayoutPanel();
		tableLayoutPanelPlotBy = new System.Windows.Forms.TableLayoutPanel();
		radioButtonPlotByRows = new ToolBoxRadioButton();
		radioButtonPlotByColumns = new ToolBoxRadioButton();
		labelFormula = new System.Windows.Forms.Label();
		textBoxFormula = new System.Windows.Forms.TextBox();
		labelPlotBy = new System.Windows.Forms.Label();
		tableLayoutPanelMain.SuspendLayout();
		tableLayoutPanelDataOptions.SuspendLayout();
		tableLayoutPanelDataSource.SuspendLayout();
		tableLayoutPanelPlotBy.SuspendLayout();
		SuspendLayout();
		tableLayoutPanelMain.ColumnCount = 1;
		tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
		tableLayoutPanelMain.Controls.Add(tableLayoutPanelDataOptions, 0, 4);
		tableLayoutPanelMain.Controls.Add(lineLabelDataOptions, 0, 3);
		tableLayoutPanelMain.Controls.Add(lineLabelDataSource, 0, 0);
		tableLayoutPanelMain.Controls.Add(tableLayoutPanelDataSource, 0, 1);
		tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
		tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
		tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
		tableLayoutPanelMain.RowCount = 5;
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10f));
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
		tableLayoutPanelMain.TabIndex = 0;
		tableLayoutPanelDataOptions.AutoSize = true;
		tableLayoutPanelDataOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		tableLayoutPanelDataOptions.ColumnCount = 2;
		tableLayoutPanelDataOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelDataOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelDataOptions.Controls.Add(radioButtonDispBlanksInterpolated, 1, 2);
		tableLayoutPanelDataOptions.Controls.Add(labelDisplayBlanksAs, 0, 0);
		tableLayoutPanelDataOptions.Controls.Add(checkBoxPlotVisibleOnly, 0, 4);
		tableLayoutPanelDataOptions.Controls.Add(radioButtonDispBlanksNotPlotted, 1, 1);
		tableLayoutPanelDataOptions.Controls.Add(radioButtonDispBlanksZero, 1, 0);
		tableLayoutPanelDataOptions.Location = new System.Drawing.Point(11, 121);
		tableLayoutPanelDataOptions.Name = "tableLayoutPanelDataOptions";
		tableLayoutPanelDataOptions.RowCount = 5;
		tableLayoutPanelDataOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelDataOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelDataOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelDataOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10f));
		tableLayoutPanelDataOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelDataOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
		tableLayoutPanelDataOptions.Size = new System.Drawing.Size(242, 102);
		tableLayoutPanelDataOptions.TabIndex = 3;
		radioButtonDispBlanksInterpolated.AutoSize = true;
		radioButtonDispBlanksInterpolated.Location = new System.Drawing.Point(158, 49);
		radioButtonDispBlanksInterpolated.Name = "radioButtonDispBlanksInterpolated";
		radioButtonDispBlanksInterpolated.Size = new System.Drawing.Size(81, 17);
		radioButtonDispBlanksInterpolated.TabIndex = 3;
		radioButtonDispBlanksInterpolated.TabStop = true;
		radioButtonDispBlanksInterpolated.Text = "&Interpolated";
		radioButtonDispBlanksInterpolated.UseVisualStyleBackColor = true;
		radioButtonDispBlanksInterpolated.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
		labelDisplayBlanksAs.Anchor = System.Windows.Forms.AnchorStyles.Left;
		labelDisplayBlanksAs.AutoSize = true;
		labelDisplayBlanksAs.Location = new System.Drawing.Point(3, 5);
		labelDisplayBlanksAs.Name = "labelDisplayBlanksAs";
		labelDisplayBlanksAs.Size = new System.Drawing.Size(149, 13);
		labelDisplayBlanksAs.TabIndex = 0;
		labelDisplayBlanksAs.Text = "Plot empty worksheet cells as:";
		checkBoxPlotVisibleOnly.AutoSize = true;
		tableLayoutPanelDataOptions.SetColumnSpan(checkBoxPlotVisibleOnly, 2);
		checkBoxPlotVisibleOnly.Location = new System.Drawing.Point(3, 82);
		checkBoxPlotVisibleOnly.Name = "checkBoxPlotVisibleOnly";
		checkBoxPlotVisibleOnly.Size = new System.Drawing.Size(174, 17);
		checkBoxPlotVisibleOnly.TabIndex = 4;
		checkBoxPlotVisibleOnly.Text = "Plot &visible worksheet cells only";
		checkBoxPlotVisibleOnly.UseVisualStyleBackColor = true;
		checkBoxPlotVisibleOnly.CheckedChanged += new System.EventHandler(checkBox_CheckedChanged);
		radioButtonDispBlanksNotPlotted.AutoSize = true;
		radioButtonDispBlanksNotPlotted.Location = new System.Drawing.Point(158, 26);
		radioButtonDispBlanksNotPlotted.Name = "radioButtonDispBlanksNotPlotted";
		radioButtonDispBlanksNotPlotted.Size = new System.Drawing.Size(77, 17);
		radioButtonDispBlanksNotPlotted.TabIndex = 2;
		radioButtonDispBlanksNotPlotted.TabStop = true;
		radioButtonDispBlanksNotPlotted.Text = "&Not plotted";
		radioButtonDispBlanksNotPlotted.UseVisualStyleBackColor = true;
		radioButtonDispBlanksNotPlotted.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
		radioButtonDispBlanksZero.AutoSize = true;
		radioButtonDispBlanksZero.Location = new System.Drawing.Point(158, 3);
		radioButtonDispBlanksZero.Name = "radioButtonDispBlanksZero";
		radioButtonDispBlanksZero.Size = new System.Drawing.Size(47, 17);
		radioButtonDispBlanksZero.TabIndex = 1;
		radioButtonDispBlanksZero.TabStop = true;
		radioButtonDispBlanksZero.Text = "&Zero";
		radioButtonDispBlanksZero.UseVisualStyleBackColor = true;
		radioButtonDispBlanksZero.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
		lineLabelDataOptions.Dock = System.Windows.Forms.DockStyle.Top;
		lineLabelDataOptions.Location = new System.Drawing.Point(11, 100);
		lineLabelDataOptions.Name = "lineLabelDataOptions";
		lineLabelDataOptions.Size = new System.Drawing.Size(458, 15);
		lineLabelDataOptions.TabIndex = 2;
		lineLabelDataOptions.TabStop = false;
		lineLabelDataOptions.Text = "Data options";
		lineLabelDataSource.Dock = System.Windows.Forms.DockStyle.Top;
		lineLabelDataSource.Location = new System.Drawing.Point(11, 8);
		lineLabelDataSource.Name = "lineLabelDataSource";
		lineLabelDataSource.Size = new System.Drawing.Size(458, 15);
		lineLabelDataSource.TabIndex = 0;
		lineLabelDataSource.TabStop = false;
		lineLabelDataSource.Text = "Chart data";
		tableLayoutPanelDataSource.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		tableLayoutPanelDataSource.AutoSize = true;
		tableLayoutPanelDataSource.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		tableLayoutPanelDataSource.ColumnCount = 3;
		tableLayoutPanelDataSource.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelDataSource.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
		tableLayoutPanelDataSource.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15f));
		tableLayoutPanelDataSource.Controls.Add(tableLayoutPanelPlotBy, 1, 1);
		tableLayoutPanelDataSource.Controls.Add(labelFormula, 0, 0);
		tableLayoutPanelDataSource.Controls.Add(textBoxFormula, 1, 0);
		tableLayoutPanelDataSource.Controls.Add(labelPlotBy, 0, 1);
		tableLayoutPanelDataSource.Location = new System.Drawing.Point(11, 29);
		tableLayoutPanelDataSource.Name = "tableLayoutPanelDataSource";
		tableLayoutPanelDataSource.RowCount = 2;
		tableLayoutPanelDataSource.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelDataSource.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelDataSource.Size = new System.Drawing.Size(458, 55);
		tableLayoutPanelDataSource.TabIndex = 1;
		tableLayoutPanelPlotBy.AutoSize = true;
		tableLayoutPanelPlotBy.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		tableLayoutPanelPlotBy.ColumnCount = 2;
		tableLayoutPanelPlotBy.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelPlotBy.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelPlotBy.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
		tableLayoutPanelPlotBy.Controls.Add(radioButtonPlotByRows, 0, 0);
		tableLayoutPanelPlotBy.Controls.Add(radioButtonPlotByColumns, 1, 0);
		tableLayoutPanelPlotBy.Location = new System.Drawing.Point(95, 29);
		tableLayoutPanelPlotBy.Name = "tableLayoutPanelPlotBy";
		tableLayoutPanelPlotBy.RowCount = 1;
		tableLayoutPanelPlotBy.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelPlotBy.Size = new System.Drawing.Size(129, 23);
		tableLayoutPanelPlotBy.TabIndex = 3;
		radioButtonPlotByRows.AutoSize = true;
		radioButtonPlotByRows.Location = new System.Drawing.Point(3, 3);
		radioButtonPlotByRows.Name = "radioButtonPlotByRows";
		radioButtonPlotByRows.Size = new System.Drawing.Size(52, 17);
		radioButtonPlotByRows.TabIndex = 0;
		radioButtonPlotByRows.Text = "&Rows";
		radioButtonPlotByRows.UseVisualStyleBackColor = true;
		radioButtonPlotByRows.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
		radioButtonPlotByColumns.AutoSize = true;
		radioButtonPlotByColumns.Checked = true;
		radioButtonPlotByColumns.Location = new System.Drawing.Point(61, 3);
		radioButtonPlotByColumns.Name = "radioButtonPlotByColumns";
		radioButtonPlotByColumns.Size = new System.Drawing.Size(65, 17);
		radioButtonPlotByColumns.TabIndex = 1;
		radioButtonPlotByColumns.TabStop = true;
		radioButtonPlotByColumns.Text = "&Columns";
		radioButtonPlotByColumns.UseVisualStyleBackColor = true;
		radioButtonPlotByColumns.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
		labelFormula.Anchor = System.Windows.Forms.AnchorStyles.Left;
		labelFormula.AutoSize = true;
		labelFormula.Location = new System.Drawing.Point(3, 6);
		labelFormula.Name = "labelFormula";
		labelFormula.Size = new System.Drawing.Size(86, 13);
		labelFormula.TabIndex = 0;
		labelFormula.Text = "&New data range:";
		textBoxFormula.Dock = System.Windows.Forms.DockStyle.Fill;
		textBoxFormula.Location = new System.Drawing.Point(95, 3);
		textBoxFormula.Name = "textBoxFormula";
		textBoxFormula.Size = new System.Drawing.Size(345, 20);
		textBoxFormula.TabIndex = 1;
		labelPlotBy.Anchor = System.Windows.Forms.AnchorStyles.Left;
		labelPlotBy.AutoSize = true;
		labelPlotBy.Location = new System.Drawing.Point(3, 34);
		labelPlotBy.Name = "labelPlotBy";
		labelPlotBy.Size = new System.Drawing.Size(72, 13);
		labelPlotBy.TabIndex = 2;
		labelPlotBy.Text = "&Plot series by:";
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.Controls.Add(tableLayoutPanelMain);
		base.Name = "PanelChartData";
		base.Size = new System.Drawing.Size(480, 480);
		tableLayoutPanelMain.ResumeLayout(false);
		tableLayoutPanelMain.PerformLayout();
		tableLayoutPanelDataOptions.ResumeLayout(false);
		tableLayoutPanelDataOptions.PerformLayout();
		tableLayoutPanelDataSource.ResumeLayout(false);
		tableLayoutPanelDataSource.PerformLayout();
		tableLayoutPanelPlotBy.ResumeLayout(false);
		tableLayoutPanelPlotBy.PerformLayout();
		ResumeLayout(false);
	}
}
