/*
 * Edits an above-average conditional format through a single combo whose items each stand for an
 * above/below choice paired with a standard-deviation count. The constructor fills the combo from
 * a shared list, and LoadValues selects the item that matches the host's current condition. When
 * the selection changes, the handler passes the combo to the base RefreshValue. ApplyChange turns
 * the chosen text into an AboveAverageCommand and runs it against the active validator's command
 * target. The condition is read from the host on every call rather than kept by the panel.
 */
using DialogUtils = Shared;
#nullable disable

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal partial class AboveAveragePanel : PanelBase
{
	/// <summary>
	/// Source of the condition being edited; FormatCondition reads it on each call instead of
	/// caching it.
	/// </summary>
	private ConditionHost conditionHost;

	private IContainer components;

	private TableLayoutPanel tableLayoutPanelMain;

	private Label labelAboveAverage;

	private ComboBox comboBoxAboveAverage;

	/// <summary>
	/// Passes a null host, so the base receives a null context through the ?. operator.
	/// </summary>
	public AboveAveragePanel()
		: this(null)
	{
	}

	internal AboveAveragePanel(ConditionHost host)
		: base(host?.GetContext())
	{
		conditionHost = host;
		InitializeComponent();
		this.InitializeScaling();
		DialogUtils.FillItems(comboBoxAboveAverage, DialogUtils.ToTextList(DialogUtils.AboveAverageList));
		SetMaxDropDownItems(comboBoxAboveAverage, DialogUtils.AboveAverageList.Length);
	}

	internal override void UpdateState()
	{
		// Disabled when the active validator reports the target as not editable; layout is
		// refreshed only while enabled.
		base.Enabled = GetActiveValidator().IsEditable();
		if (base.Enabled)
		{
			UpdateLayout();
		}
	}

	internal override void LoadValues()
	{
		// One combo item stands for a pair of values: above or below, plus a standard-deviation
		// count.
		DialogUtils.SelectItem(comboBoxAboveAverage, DialogUtils.AboveAverageToText(AboveAverage().AboveBelow, AboveAverage().NumStdDev), true);
	}

	internal override void ApplyChange(object sender)
	{
		// Stays null for any sender other than the combo, and is still passed to ExecuteCommand.
		SpreadsheetGear.Commands.Command command = null;
		if (sender == comboBoxAboveAverage)
		{
			SpreadsheetGear.AboveBelow aboveBelow;
			int numStdDev;
			// Splits the selected text back into that pair; both values go on one command so they
			// change together.
			DialogUtils.ParseAboveAverage(comboBoxAboveAverage.Text, out aboveBelow, out numStdDev);
			AboveAverageCommand aboveAverageCommand = new AboveAverageCommand(GetActiveValidator().GetCommandTarget(), FormatCondition());
			aboveAverageCommand.SetAboveBelow(aboveBelow);
			aboveAverageCommand.SetNumStdDev(numStdDev);
			command = aboveAverageCommand;
		}
		// When execution fails, the panel is refreshed so the combo shows the condition's values
		// again.
		if (!ExecuteCommand(command))
		{
			this.RefreshPanel();
		}
	}

	/// <summary>
	/// Unlike ApplyChange, this sets neither the above/below value nor the deviation count on the
	/// command.
	/// </summary>
	internal SpreadsheetGear.Commands.Command CreateCommand()
	{
		// Creates a new condition of the above-average type on the current command target.
		return new CreateConditionCommand(GetActiveValidator().GetCommandTarget(), FormatCondition(), SpreadsheetGear.FormatConditionType.AboveAverage);
	}

	[SpecialName]
	private SpreadsheetGear.IAboveAverage AboveAverage()
	{
		return FormatCondition().AboveAverage;
	}

	[SpecialName]
	private SpreadsheetGear.IFormatCondition FormatCondition()
	{
		return conditionHost.Condition;
	}

	private void UpdateLayout()
	{
	}

	/// <summary>
	/// Wired only to the combo's SelectedIndexChanged in InitializeComponent.
	/// </summary>
	private void OnControlValueChanged(object sender, EventArgs e)
	{
		RefreshValue(sender);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		tableLayoutPanelMain = new TableLayoutPanel();
		labelAboveAverage = new Label();
		comboBoxAboveAverage = new ComboBox();
		tableLayoutPanelMain.SuspendLayout();
		SuspendLayout();
		tableLayoutPanelMain.AutoSize = true;
		tableLayoutPanelMain.ColumnCount = 1;
		tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		tableLayoutPanelMain.Controls.Add(labelAboveAverage, 0, 1);
		tableLayoutPanelMain.Controls.Add(comboBoxAboveAverage, 0, 2);
		tableLayoutPanelMain.Dock = DockStyle.Top;
		tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		tableLayoutPanelMain.Margin = new Padding(0);
		tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		tableLayoutPanelMain.RowCount = 3;
		tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		tableLayoutPanelMain.Size = new System.Drawing.Size(480, 50);
		tableLayoutPanelMain.TabIndex = 0;
		labelAboveAverage.Anchor = AnchorStyles.Left;
		labelAboveAverage.AutoSize = true;
		labelAboveAverage.Location = new System.Drawing.Point(3, 10);
		labelAboveAverage.Name = "labelAboveAverage";
		labelAboveAverage.Size = new System.Drawing.Size(76, 13);
		labelAboveAverage.TabIndex = 0;
		labelAboveAverage.Text = "&Format values:";
		comboBoxAboveAverage.DropDownStyle = ComboBoxStyle.DropDownList;
		comboBoxAboveAverage.FormattingEnabled = true;
		comboBoxAboveAverage.Location = new System.Drawing.Point(3, 26);
		comboBoxAboveAverage.Name = "comboBoxAboveAverage";
		comboBoxAboveAverage.Size = new System.Drawing.Size(124, 21);
		comboBoxAboveAverage.TabIndex = 1;
		comboBoxAboveAverage.SelectedIndexChanged += OnControlValueChanged;
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		AutoSize = true;
		Controls.Add(tableLayoutPanelMain);
		Margin = new Padding(0);
		Name = "PanelCFAboveAverage";
		Size = new System.Drawing.Size(480, 480);
		tableLayoutPanelMain.ResumeLayout(false);
		tableLayoutPanelMain.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
