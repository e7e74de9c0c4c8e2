/*
 * Edits a cell-value conditional format using an operator combo and one or two formula text boxes.
 * LoadValues copies the condition's operator and formulas into the controls, and loads Formula2
 * only for operators 1 and 2. UpdateLayout relabels the boxes and shows or hides the second one
 * based on the operator currently selected in the combo. A change to the combo or to either box
 * rebuilds the whole condition through CreateCommand. If that command fails, the panel reloads.
 */
using DialogUtils = Shared;
using SpreadsheetGear.Windows.Forms;
#nullable disable

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal partial class CellValuePanel : PanelBase
{
	private ConditionHost conditionHost;

	/// <summary>
	/// Each binding pairs a formula text box with its label and is created in the constructor.
	/// LoadValues writes formula text through the bindings rather than into the boxes directly.
	/// </summary>
	private ControlBinding formula1Binding;

	private ControlBinding formula2Binding;

	private IContainer components;

	private TableLayoutPanel tableLayoutPanelMain;

	private Label labelOperator;

	private TextBox textBoxFormula1;

	private Label labelFormula2;

	private TextBox textBoxFormula2;

	private Label labelFormula1;

	private ComboBox comboBoxOperator;

	public CellValuePanel()
		: this(null)
	{
	}

	internal CellValuePanel(ConditionHost host)
		: base(host?.GetContext())
	{
		conditionHost = host;
		InitializeComponent();
		this.InitializeScaling();
		DialogUtils.FillItems(comboBoxOperator, DialogUtils.FormatConditionOperatorsToText(DialogUtils.FormatConditionOperatorList));
		SetMaxDropDownItems(comboBoxOperator, DialogUtils.FormatConditionOperatorList.Length);
		formula1Binding = CreateLinkedBinding(textBoxFormula1, labelFormula1, true);
		formula2Binding = CreateLinkedBinding(textBoxFormula2, labelFormula2, true);
	}

	internal override void UpdateState()
	{
		base.Enabled = GetActiveValidator().IsEditable();
		if (base.Enabled)
		{
			UpdateLayout();
		}
	}

	internal override void LoadValues()
	{
		DialogUtils.SelectItem(comboBoxOperator, DialogUtils.FormatConditionOperatorToText(FormatCondition().Operator), true);
		DialogUtils.SetBindingText(formula1Binding, FormatCondition().Formula1);
		SpreadsheetGear.FormatConditionOperator formatConditionOperator = FormatCondition().Operator;
		// The unsigned cast makes this test pass only for operators 1 and 2, which take a second
		// formula. For example, 0 - 1 wraps to 4294967295 and 3 - 1 = 2, so both fail.
		if ((uint)(formatConditionOperator - 1) <= 1u)
		{
			DialogUtils.SetBindingText(formula2Binding, FormatCondition().Formula2);
		}
	}

	internal override void ApplyChange(object sender)
	{
		SpreadsheetGear.Commands.Command command = null;
		// A change to any of the three inputs rebuilds the whole condition from the current
		// control values instead of changing one field.
		if (sender == comboBoxOperator || sender == textBoxFormula1 || sender == textBoxFormula2)
		{
			command = CreateCommand();
		}
		if (!ExecuteCommand(command))
		{
			this.RefreshPanel();
		}
	}

	internal override bool ValidateControl(object control)
	{
		// Every control is accepted here.
		return true;
	}

	internal SpreadsheetGear.Commands.Command CreateCommand()
	{
		CreateConditionCommand command = new CreateConditionCommand(GetActiveValidator().GetCommandTarget(), FormatCondition(), SpreadsheetGear.FormatConditionType.CellValue);
		// The operator test below reads the operator back from the command, so it uses the value
		// parsed from the combo text. For example, if the combo parses to operator 2, both
		// formulas are set. If it parses to 3, only Formula1 is set.
		command.SetOperator(SelectedOperator());
		command.SetFormula1(textBoxFormula1.Text);
		SpreadsheetGear.FormatConditionOperator formatConditionOperator = command.GetOperator();
		// Formula2 is sent only for the two-formula operators. For the others, the hidden second
		// box is ignored even if it holds text.
		if ((uint)(formatConditionOperator - 1) <= 1u)
		{
			command.SetFormula2(textBoxFormula2.Text);
		}
		return command;
	}

	[SpecialName]
	private SpreadsheetGear.IFormatCondition FormatCondition()
	{
		return conditionHost.Condition;
	}

	[SpecialName]
	private SpreadsheetGear.FormatConditionOperator SelectedOperator()
	{
		return DialogUtils.ParseFormatConditionOperator(comboBoxOperator.Text);
	}

	/// <summary>
	/// Runs from UpdateState only while the panel is enabled.
	/// </summary>
	private void UpdateLayout()
	{
		tableLayoutPanelMain.SuspendLayout();
		// Reads the operator from the combo text rather than from the condition, so the labels
		// follow the user's choice before it is applied.
		SpreadsheetGear.FormatConditionOperator formatConditionOperator = SelectedOperator();
		if ((uint)(formatConditionOperator - 1) <= 1u)
		{
			// The ampersands set the access keys, V for the first box and l for the second.
			labelFormula1.Text = "&Value 1:";
			labelFormula2.Text = "Va&lue 2:";
			labelFormula2.Visible = true;
			textBoxFormula2.Visible = true;
		}
		else
		{
			labelFormula1.Text = "&Value:";
			// Only the second box and its label are hidden, and Formula2's text stays in the box.
			labelFormula2.Visible = false;
			textBoxFormula2.Visible = false;
		}
		tableLayoutPanelMain.ResumeLayout();
	}

	/// <summary>
	/// Wired only to the operator combo in InitializeComponent.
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
		labelOperator = new Label();
		textBoxFormula1 = new TextBox();
		labelFormula2 = new Label();
		textBoxFormula2 = new TextBox();
		labelFormula1 = new Label();
		comboBoxOperator = new ComboBox();
		tableLayoutPanelMain.SuspendLayout();
		SuspendLayout();
		tableLayoutPanelMain.AutoSize = true;
		tableLayoutPanelMain.ColumnCount = 1;
		tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		tableLayoutPanelMain.Controls.Add(labelOperator, 0, 1);
		tableLayoutPanelMain.Controls.Add(textBoxFormula1, 0, 5);
		tableLayoutPanelMain.Controls.Add(labelFormula2, 0, 7);
		tableLayoutPanelMain.Controls.Add(textBoxFormula2, 0, 8);
		tableLayoutPanelMain.Controls.Add(labelFormula1, 0, 4);
		tableLayoutPanelMain.Controls.Add(comboBoxOperator, 0, 2);
		tableLayoutPanelMain.Dock = DockStyle.Top;
		tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		tableLayoutPanelMain.Margin = new Padding(0);
		tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		tableLayoutPanelMain.RowCount = 9;
		tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.Size = new System.Drawing.Size(480, 148);
		tableLayoutPanelMain.TabIndex = 0;
		labelOperator.Anchor = AnchorStyles.Left;
		labelOperator.AutoSize = true;
		labelOperator.Location = new System.Drawing.Point(3, 10);
		labelOperator.Name = "labelOperator";
		labelOperator.Size = new System.Drawing.Size(51, 13);
		labelOperator.TabIndex = 0;
		labelOperator.Text = "&Operator:";
		textBoxFormula1.Dock = DockStyle.Fill;
		textBoxFormula1.Location = new System.Drawing.Point(3, 76);
		textBoxFormula1.Name = "textBoxFormula1";
		textBoxFormula1.Size = new System.Drawing.Size(474, 20);
		textBoxFormula1.TabIndex = 3;
		labelFormula2.AutoSize = true;
		labelFormula2.Location = new System.Drawing.Point(3, 109);
		labelFormula2.Name = "labelFormula2";
		labelFormula2.Size = new System.Drawing.Size(71, 13);
		labelFormula2.TabIndex = 4;
		labelFormula2.Text = "Formula Two:";
		textBoxFormula2.Dock = DockStyle.Fill;
		textBoxFormula2.Location = new System.Drawing.Point(3, 125);
		textBoxFormula2.Name = "textBoxFormula2";
		textBoxFormula2.Size = new System.Drawing.Size(474, 20);
		textBoxFormula2.TabIndex = 5;
		labelFormula1.AutoSize = true;
		labelFormula1.Location = new System.Drawing.Point(3, 60);
		labelFormula1.Name = "labelFormula1";
		labelFormula1.Size = new System.Drawing.Size(70, 13);
		labelFormula1.TabIndex = 2;
		labelFormula1.Text = "Formula One:";
		comboBoxOperator.DropDownStyle = ComboBoxStyle.DropDownList;
		comboBoxOperator.FormattingEnabled = true;
		comboBoxOperator.Location = new System.Drawing.Point(3, 26);
		comboBoxOperator.Name = "comboBoxOperator";
		comboBoxOperator.Size = new System.Drawing.Size(124, 21);
		comboBoxOperator.TabIndex = 1;
		comboBoxOperator.SelectedIndexChanged += OnControlValueChanged;
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		AutoSize = true;
		Controls.Add(tableLayoutPanelMain);
		Margin = new Padding(0);
		Name = "PanelCFCellValue";
		Size = new System.Drawing.Size(480, 480);
		tableLayoutPanelMain.ResumeLayout(false);
		tableLayoutPanelMain.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
