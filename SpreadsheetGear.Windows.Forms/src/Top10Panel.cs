/*
 * Edits a Top10 conditional format through three controls: a top/bottom combo box, a rank text box
 * and a Percent check box. RefreshControls loads them from the condition the host supplies.
 * Changes to the combo and check box call RefreshValue with that control as sender. ApplyChange
 * turns an edit into one SetTop10Command and reverts the controls if it fails. The rank validator
 * takes its bounds from AdjustEditorRange, which depends on the Percent box. CreateCommand builds
 * a separate command that creates a new Top10 condition.
 */
using SpreadsheetGear.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Advanced.Cells;

internal partial class Top10Panel : PanelBase
{
	private ConditionHost conditionHost;

	private NumericValidator rankValidator;
	private IContainer components;
	private TableLayoutPanel tableLayoutPanelMain;
	private TextBox textBoxRank;
	private CheckBoxEx checkBoxPercent;
	private ComboBox comboBoxTopBottom;
	private Label labelTopBottom;
	public Top10Panel()
		: this((ConditionHost)null)
	{
	}

	/// <summary>
	/// The host may be null for the parameterless constructor, but FormatCondition dereferences it,
	/// so refresh and apply need a real host.
	/// </summary>
	internal Top10Panel(ConditionHost host)
		: base(host?.GetContext())
	{
		conditionHost = host;
		InitializeComponent();
		InitializePanel();
		UiHelper.FillList(comboBoxTopBottom, UiHelper.ToDisplayTexts(UiHelper.TopBottomList));
		SetMaxDropDownItems(comboBoxTopBottom, UiHelper.TopBottomList.Length);
		// The 0 to 0 range is a placeholder; AdjustEditorRange supplies the real bounds for the
		// rank box.
		rankValidator = CreateRangeBinding(textBoxRank, NumberKind.Integer, 0.0, 0.0);
		rankValidator.AttachLabel(labelTopBottom);
	}

	internal override void UpdateEnabledState()
	{
		// Enabled mirrors whether the active validator reports the view as editable, and
		// UpdateControlStates runs only while the panel is enabled.
		Enabled = GetActiveValidator().IsEditable();
		if (Enabled)
		{
			UpdateControlStates();
		}
	}

	internal override void RefreshControls()
	{
		// Controls are loaded from the condition's Top10 settings, not from what the user last
		// typed.
		UiHelper.SetSelectedText(comboBoxTopBottom, UiHelper.TopBottomToText(Top10.TopBottom), true);
		UiHelper.SetValueText(rankValidator, Top10.Rank.ToString());
		UiHelper.SetCheckBoxState(checkBoxPercent, Top10.Percent, true, true);
	}

	internal override void ApplyChange(object sender)
	{
		Command command = null;
		if (sender == comboBoxTopBottom || sender == textBoxRank || sender == checkBoxPercent)
		{
			// An invalid rank aborts the whole change, including a direction or Percent edit, and
			// skips Revert so the typed text stays for correction.
			if (rankValidator.IsValid())
			{
				// A fresh command is built for each change, bound to the active validator's
				// workbook view and to the condition the host currently returns.
				SetTop10Command setTop10Command = new SetTop10Command(GetActiveValidator().GetWorkbookView(), FormatCondition);
				if (sender == comboBoxTopBottom)
				{
					setTop10Command.SetOption(SelectedTopBottom);
				}
				else if (sender == checkBoxPercent)
				{
					setTop10Command.SetOption(checkBoxPercent.Checked);
				}
				// The rank is sent for every sender, so a direction or Percent change also carries
				// the current rank into the same command.
				setTop10Command.SetOption(rankValidator.GetValue());
				command = setTop10Command;
			}
			else
			{
				return;
			}
		}
		// Senders other than the three controls reach here with a null command; a failed execution
		// reloads the controls from the condition.
		if (!ExecuteCommand(command))
		{
			Revert();
		}
	}

	internal override void AdjustEditorRange(object sender, EditorEventArgs e)
	{
		// The event's own kind and bounds are the starting values, so other editors pass through
		// unchanged; all three are written back either way.
		NumberKind kind = e.GetKind();
		double minimum = e.GetMinimum();
		double maximum = e.GetMaximum();
		if (sender == textBoxRank)
		{
			minimum = 1.0;
			// The upper bound follows the Percent box at the moment of validation: 1 to 100 when
			// checked, 1 to 1000 otherwise, so a rank of 250 is valid only without Percent.
			maximum = (checkBoxPercent.Checked ? 100 : 1000);
		}
		e.SetKind(kind);
		e.SetMinimum(minimum);
		e.SetMaximum(maximum);
	}

	internal Command CreateCommand()
	{
		// Only constructs the command from the host's current condition; nothing here executes it.
		return new CreateConditionCommand(GetActiveValidator().GetWorkbookView(), FormatCondition, SpreadsheetGear.FormatConditionType.Top10);
	}

	private SpreadsheetGear.IFormatCondition FormatCondition
	{
		get
		{
			// Read from the host on every access rather than cached, so each refresh and apply
			// uses whatever condition the host holds at that moment.
			return conditionHost.GetFormatCondition();
		}
	}

	private SpreadsheetGear.TopBottom SelectedTopBottom
	{
		get
		{
			// The selection is parsed back from its display text, so the texts filled from
			// TopBottomList must be ones ParseTopBottom accepts.
			return UiHelper.ParseTopBottom(comboBoxTopBottom.Text);
		}
	}

	private SpreadsheetGear.ITop10 Top10
	{
		get
		{
			return FormatCondition.Top10;
		}
	}

	private void UpdateControlStates()
	{
	}

	private void checkBoxPercent_CheckStateChanged(object sender, EventArgs e)
	{
		RefreshValue(sender);
	}

	private void comboBoxTopBottom_SelectedIndexChanged(object sender, EventArgs e)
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

	/// <summary>
	/// Row 0 is a fixed 10-pixel spacer, the label sits in row 1, and row 2 holds the combo box,
	/// rank box and Percent box from left to right.
	/// </summary>
	private void InitializeComponent()
	{
		tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
		textBoxRank = new System.Windows.Forms.TextBox();
		checkBoxPercent = new CheckBoxEx();
		comboBoxTopBottom = new System.Windows.Forms.ComboBox();
		labelTopBottom = new System.Windows.Forms.Label();
		tableLayoutPanelMain.SuspendLayout();
		SuspendLayout();
		tableLayoutPanelMain.AutoSize = true;
		tableLayoutPanelMain.ColumnCount = 3;
		tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelMain.Controls.Add(textBoxRank, 1, 2);
		tableLayoutPanelMain.Controls.Add(checkBoxPercent, 2, 2);
		tableLayoutPanelMain.Controls.Add(comboBoxTopBottom, 0, 2);
		tableLayoutPanelMain.Controls.Add(labelTopBottom, 0, 1);
		tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Top;
		tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
		tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		tableLayoutPanelMain.RowCount = 3;
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10f));
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelMain.Size = new System.Drawing.Size(480, 50);
		tableLayoutPanelMain.TabIndex = 0;
		textBoxRank.Dock = System.Windows.Forms.DockStyle.Fill;
		textBoxRank.Location = new System.Drawing.Point(140, 26);
		textBoxRank.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
		textBoxRank.Name = "textBoxRank";
		textBoxRank.Size = new System.Drawing.Size(108, 20);
		textBoxRank.TabIndex = 2;
		checkBoxPercent.AutoSize = true;
		checkBoxPercent.Location = new System.Drawing.Point(261, 28);
		checkBoxPercent.Margin = new System.Windows.Forms.Padding(10, 5, 3, 3);
		checkBoxPercent.Name = "checkBoxPercent";
		checkBoxPercent.Size = new System.Drawing.Size(63, 17);
		checkBoxPercent.TabIndex = 3;
		checkBoxPercent.Text = "Percent";
		checkBoxPercent.UseVisualStyleBackColor = true;
		checkBoxPercent.CheckStateChanged += new System.EventHandler(checkBoxPercent_CheckStateChanged);
		comboBoxTopBottom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		comboBoxTopBottom.FormattingEnabled = true;
		comboBoxTopBottom.Location = new System.Drawing.Point(3, 26);
		comboBoxTopBottom.Name = "comboBoxTopBottom";
		comboBoxTopBottom.Size = new System.Drawing.Size(124, 21);
		comboBoxTopBottom.TabIndex = 1;
		comboBoxTopBottom.SelectedIndexChanged += new System.EventHandler(comboBoxTopBottom_SelectedIndexChanged);
		labelTopBottom.Anchor = System.Windows.Forms.AnchorStyles.Left;
		labelTopBottom.AutoSize = true;
		labelTopBottom.Location = new System.Drawing.Point(3, 10);
		labelTopBottom.Name = "labelTopBottom";
		labelTopBottom.Size = new System.Drawing.Size(80, 13);
		labelTopBottom.TabIndex = 0;
		labelTopBottom.Text = "&Format by rank:";
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		AutoSize = true;
		base.Controls.Add(tableLayoutPanelMain);
		base.Margin = new System.Windows.Forms.Padding(0);
		base.Name = "PanelCFTop10";
		base.Size = new System.Drawing.Size(480, 480);
		tableLayoutPanelMain.ResumeLayout(false);
		tableLayoutPanelMain.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
