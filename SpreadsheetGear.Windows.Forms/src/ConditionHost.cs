/*
 * Edits one conditional-format rule. A type combo box, an applies-to range text box and a
 * stop-if-true check box sit above a slot in row 1 of the main table, and that slot holds a
 * sub-panel for the chosen type. SetFormatCondition stores the rule and refreshes. UpdateControls
 * copies the rule's type, flag and address into the controls and refreshes the matching sub-panel,
 * while UpdateEnabledState swaps in the sub-panel for the type shown in the combo box. User edits
 * reach OnControlChanged, which builds a command to create a new rule on a type change or to edit
 * the flag or range. If that command does not execute, the panel is refreshed.
 */
using Tool = Shared;
using SpreadsheetGear.Windows.Controls;
using SpreadsheetGear.Windows.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;

using SpreadsheetGear;
using SpreadsheetGear.Commands;

internal partial class ConditionHost : PanelBase
{
	/// <summary>
	/// UpdateControls dereferences this without a null check, so SetFormatCondition must run before
	/// any refresh.
	/// </summary>
	private IFormatCondition _formatCondition;

	/// <summary>
	/// Each sub-panel field is filled on first use by its Get method and then reused; at most one
	/// of them sits in the row 1 slot at a time.
	/// </summary>
	private CellValuePanel cellValuePanel;

	private PanelCFExpression expressionPanel;

	private TextStringPanel textStringPanel;

	private TimePeriodPanel timePeriodPanel;

	private AboveAveragePanel aboveAveragePanel;

	private Top10Panel top10Panel;

	private UniqueValuesPanel uniqueValuesPanel;

	private IconSetPanel iconSetPanel;

	private DataBarPanel dataBarPanel;

	private ColorScaleRuleHost colorScalePanel;

	/// <summary>
	/// Pairs the applies-to text box with its label; UpdateControls pushes the rule's address into
	/// it through this binding.
	/// </summary>
	private ControlBinding _appliesToBinding;

	private System.ComponentModel.IContainer components = null;

	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;

	private System.Windows.Forms.Label labelType;

	private System.Windows.Forms.ComboBox comboBoxType;

	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOptions;

	private System.Windows.Forms.TextBox textBoxAppliesTo;

	private System.Windows.Forms.Label labelAppliesTo;

	private CheckBoxWithThreeStates checkBoxStopIfTrue;

	public ConditionHost()
		: this(null)
	{
	}

	internal ConditionHost(SpreadsheetControl spreadsheetControl)
		: base(spreadsheetControl)
	{
		InitializeComponent();
		InitializePanel();
		// SelectedConditionType parses the combo text back into a type, so the text produced here
		// and that parsing must stay in step.
		Tool.SetListItems(comboBoxType, Tool.FormatConditionTypesToText(Tool.FormatConditionTypeList));
		SetMaxDropDownItems(comboBoxType, Tool.FormatConditionTypeList.Length);
		_appliesToBinding = CreateLinkedBinding(textBoxAppliesTo, labelAppliesTo, true);
	}

	internal override void UpdateEnabledState()
	{
		// The sub-panel slot is only rearranged while the panel is enabled.
		base.Enabled = GetActiveValidator().IsEditable();
		if (base.Enabled)
		{
			UpdateOptionsPanel();
		}
	}

	internal void SetFormatCondition(IFormatCondition formatCondition)
	{
		_formatCondition = formatCondition;
		base.RefreshPanel();
	}

	internal override void UpdateControls()
	{
		FormatConditionType formatConditionType = _formatCondition.Type;
		Tool.SelectListItem(comboBoxType, Tool.FormatConditionTypeToText(formatConditionType), true);
		Tool.SetCheckBoxState(checkBoxStopIfTrue, _formatCondition.StopIfTrue, true, true);
		Tool.SetBindingText(_appliesToBinding, _formatCondition.AppliesTo.Address);
		// Types with no case here, such as blanks or errors, refresh no sub-panel.
		switch (formatConditionType)
		{
		case FormatConditionType.CellValue:
			GetCellValuePanel().RefreshPanel();
			break;
		case FormatConditionType.Expression:
			GetExpressionPanel().RefreshPanel();
			break;
		case FormatConditionType.TextString:
			GetTextStringPanel().RefreshPanel();
			break;
		case FormatConditionType.TimePeriod:
			GetTimePeriodPanel().RefreshPanel();
			break;
		case FormatConditionType.AboveAverageCondition:
			GetAboveAveragePanel().RefreshPanel();
			break;
		case FormatConditionType.Top10:
			GetTop10Panel().RefreshPanel();
			break;
		case FormatConditionType.UniqueValues:
			GetUniqueValuesPanel().RefreshPanel();
			break;
		case FormatConditionType.IconSets:
			GetIconSetPanel().RefreshPanel();
			break;
		case FormatConditionType.DataBar:
			GetDataBarPanel().RefreshPanel();
			break;
		case FormatConditionType.ColorScale:
			GetColorScalePanel().RefreshPanel();
			break;
		}
	}

	internal override void OnControlChanged(object sender)
	{
		// Stays null when the sender is none of the three controls or the parsed type matches no
		// case below.
		Command command = null;
		if (sender == comboBoxType)
		{
			// A type change replaces the rule. The four types with their own criteria ask their
			// sub-panel for the creation command, and the rest pass only the type to
			// CreateCommand.
			switch (SelectedConditionType)
			{
			case FormatConditionType.CellValue:
				command = GetCellValuePanel().CreateCommand();
				break;
			case FormatConditionType.Expression:
				command = GetExpressionPanel().CreateCommand();
				break;
			case FormatConditionType.TextString:
				command = GetTextStringPanel().CreateCommand();
				break;
			case FormatConditionType.TimePeriod:
				command = GetTimePeriodPanel().CreateCommand();
				break;
			case FormatConditionType.ColorScale:
			case FormatConditionType.DataBar:
			case FormatConditionType.Top10:
			case FormatConditionType.IconSets:
			case FormatConditionType.UniqueValues:
			case FormatConditionType.BlanksCondition:
			case FormatConditionType.AboveAverageCondition:
			case FormatConditionType.NoBlanksCondition:
			case FormatConditionType.ErrorsCondition:
			case FormatConditionType.NoErrorsCondition:
				command = CreateCommand();
				break;
			}
		}
		else if (sender == checkBoxStopIfTrue || sender == textBoxAppliesTo)
		{
			// Flag and range edits change the existing rule through one ConditionEditCommand,
			// which carries either the bool or the parsed range.
			ConditionEditCommand editCommand = new ConditionEditCommand(GetActiveValidator().GetCommandTarget(), Condition);
			if (sender == checkBoxStopIfTrue)
			{
				editCommand.SetValue(checkBoxStopIfTrue.Checked);
			}
			else if (sender == textBoxAppliesTo)
			{
				editCommand.SetValue(this.GetAppliesToRange());
			}
			command = editCommand;
		}
		// When ExecuteCommand reports false, the controls are reloaded from the stored rule.
		if (!ExecuteCommand(command))
		{
			this.RefreshPanel();
		}
	}

	internal override bool IsControlValid(object sender)
	{
		// Only the applies-to text is checked: it must be non-empty and yield a range from the
		// active sheet.
		if (sender == textBoxAppliesTo)
		{
			return this.GetAppliesToRange() != null;
		}
		return true;
	}

	private SpreadsheetGear.IRange GetAppliesToRange()
	{
		// A leading "=" is dropped before evaluation, so "=A1:B5" is evaluated as "A1:B5". Empty
		// text returns null, which IsControlValid treats as invalid.
		string text = textBoxAppliesTo.Text;
		if (text.Length > 0)
		{
			if (text.StartsWith("="))
			{
				text = text.Remove(0, 1);
			}
			return GetActiveValidator().GetActiveSheet().EvaluateRange(text);
		}
		return null;
	}

	internal Command CreateCommand() { return new CreateConditionCommand(GetActiveValidator().GetCommandTarget(), Condition, SelectedConditionType); }

	internal IFormatCondition Condition
	{
		get { return _formatCondition; }
	}

	/// <summary>
	/// Read from the combo box text, not from the rule, so it reflects the user's pending choice.
	/// </summary>
	private FormatConditionType SelectedConditionType
	{
		get { return Tool.ParseFormatConditionType(comboBoxType.Text); }
	}

	/// <summary>
	/// Both handlers pass the changed control itself as sender, and OnControlChanged and
	/// IsControlValid identify controls by comparing sender to these fields.
	/// </summary>
	private void OnStopIfTrueCheckStateChanged(object sender, EventArgs e)
	{
		RefreshValue(sender);
	}

	private void OnTypeSelectedIndexChanged(object sender, EventArgs e)
	{
		RefreshValue(sender);
	}

	override internal string HelpText { get { return "Select or enter conditional format options"; } }

	/// <summary>
	/// Icon sets, data bars and color scales disable stop-if-true, and a type with no case leaves
	/// panel null, which empties the slot. For example, switching from CellValue to DataBar removes
	/// the cell-value panel, adds the data-bar panel and disables the check box.
	/// </summary>
	private void UpdateOptionsPanel()
	{
		bool appliesToEnabled = true;
		bool stopIfTrueEnabled = true;
		PanelBase panel = null;
		switch (SelectedConditionType)
		{
		case FormatConditionType.CellValue:
			panel = GetCellValuePanel();
			break;
		case FormatConditionType.Expression:
			panel = GetExpressionPanel();
			break;
		case FormatConditionType.TextString:
			panel = GetTextStringPanel();
			break;
		case FormatConditionType.TimePeriod:
			panel = GetTimePeriodPanel();
			break;
		case FormatConditionType.AboveAverageCondition:
			panel = GetAboveAveragePanel();
			break;
		case FormatConditionType.Top10:
			panel = GetTop10Panel();
			break;
		case FormatConditionType.UniqueValues:
			panel = GetUniqueValuesPanel();
			break;
		case FormatConditionType.IconSets:
			stopIfTrueEnabled = false;
			panel = GetIconSetPanel();
			break;
		case FormatConditionType.DataBar:
			stopIfTrueEnabled = false;
			panel = GetDataBarPanel();
			break;
		case FormatConditionType.ColorScale:
			stopIfTrueEnabled = false;
			panel = GetColorScalePanel();
			break;
		}
		// Row 1 is the sub-panel slot. Controls are swapped only when a different panel is needed,
		// and the swap happens inside SuspendLayout/ResumeLayout so only one layout pass runs.
		Control controlFromPosition = tableLayoutPanelMain.GetControlFromPosition(0, 1);
		if (controlFromPosition != panel)
		{
			tableLayoutPanelMain.SuspendLayout();
			if (controlFromPosition != null)
			{
				tableLayoutPanelMain.Controls.Remove(controlFromPosition);
			}
			if (panel != null)
			{
				if (panel.Dock != DockStyle.Fill)
				{
					panel.Dock = DockStyle.Fill;
				}
				// Puts the sub-panel right after the options table in tab order; an options
				// TabIndex of 0 gives the sub-panel 1.
				int num = tableLayoutPanelOptions.TabIndex + 1;
				if (panel.TabIndex != num)
				{
					panel.TabIndex = num;
				}
				tableLayoutPanelMain.Controls.Add(panel, 0, 1);
			}
			tableLayoutPanelMain.ResumeLayout();
		}
		// Properties are assigned only when they differ. appliesToEnabled is true on every path
		// shown, so this re-enables the text box if it was disabled.
		if (textBoxAppliesTo.Enabled != appliesToEnabled)
		{
			textBoxAppliesTo.Enabled = appliesToEnabled;
		}
		if (checkBoxStopIfTrue.Enabled != stopIfTrueEnabled)
		{
			checkBoxStopIfTrue.Enabled = stopIfTrueEnabled;
		}
	}

	/// <summary>
	/// Each sub-panel is constructed with this host and kept in its field, so switching back to a
	/// type reuses the same instance.
	/// </summary>
	private CellValuePanel GetCellValuePanel()
	{
		if (cellValuePanel == null)
		{
			cellValuePanel = new CellValuePanel(this);
		}
		return cellValuePanel;
	}

	private PanelCFExpression GetExpressionPanel()
	{
		if (expressionPanel == null)
		{
			expressionPanel = new PanelCFExpression(this);
		}
		return expressionPanel;
	}

	private TextStringPanel GetTextStringPanel()
	{
		if (textStringPanel == null)
		{
			textStringPanel = new TextStringPanel(this);
		}
		return textStringPanel;
	}

	private TimePeriodPanel GetTimePeriodPanel()
	{
		if (timePeriodPanel == null)
		{
			timePeriodPanel = new TimePeriodPanel(this);
		}
		return timePeriodPanel;
	}

	private AboveAveragePanel GetAboveAveragePanel()
	{
		if (aboveAveragePanel == null)
		{
			aboveAveragePanel = new AboveAveragePanel(this);
		}
		return aboveAveragePanel;
	}

	private Top10Panel GetTop10Panel()
	{
		if (top10Panel == null)
		{
			top10Panel = new Top10Panel(this);
		}
		return top10Panel;
	}

	private UniqueValuesPanel GetUniqueValuesPanel()
	{
		if (uniqueValuesPanel == null)
		{
			uniqueValuesPanel = new UniqueValuesPanel(this);
		}
		return uniqueValuesPanel;
	}

	private IconSetPanel GetIconSetPanel()
	{
		if (iconSetPanel == null)
		{
			iconSetPanel = new IconSetPanel(this);
		}
		return iconSetPanel;
	}

	private DataBarPanel GetDataBarPanel()
	{
		if (dataBarPanel == null)
		{
			dataBarPanel = new DataBarPanel(this);
		}
		return dataBarPanel;
	}

	private ColorScaleRuleHost GetColorScalePanel()
	{
		if (colorScalePanel == null)
		{
			colorScalePanel = new ColorScaleRuleHost(this);
		}
		return colorScalePanel;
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
	/// Row 1 of tableLayoutPanelMain is left empty for UpdateOptionsPanel to fill, and row 2 takes
	/// the remaining height at 100 percent.
	/// </summary>
	private void InitializeComponent()
	{
		this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
		this.tableLayoutPanelOptions = new System.Windows.Forms.TableLayoutPanel();
		this.textBoxAppliesTo = new System.Windows.Forms.TextBox();
		this.labelType = new System.Windows.Forms.Label();
		this.labelAppliesTo = new System.Windows.Forms.Label();
		this.comboBoxType = new System.Windows.Forms.ComboBox();
		this.checkBoxStopIfTrue = new CheckBoxWithThreeStates();
		this.tableLayoutPanelMain.SuspendLayout();
		this.tableLayoutPanelOptions.SuspendLayout();
		this.SuspendLayout();
		this.tableLayoutPanelMain.ColumnCount = 1;
		this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelOptions, 0, 0);
		this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
		this.tableLayoutPanelMain.MinimumSize = new System.Drawing.Size(320, 220);
		this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8);
		this.tableLayoutPanelMain.RowCount = 3;
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelMain.Size = new System.Drawing.Size(480, 840);
		this.tableLayoutPanelMain.TabIndex = 0;
		this.tableLayoutPanelOptions.AutoSize = true;
		this.tableLayoutPanelOptions.ColumnCount = 3;
		this.tableLayoutPanelOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelOptions.Controls.Add(this.textBoxAppliesTo, 1, 1);
		this.tableLayoutPanelOptions.Controls.Add(this.labelType, 0, 0);
		this.tableLayoutPanelOptions.Controls.Add(this.labelAppliesTo, 1, 0);
		this.tableLayoutPanelOptions.Controls.Add(this.comboBoxType, 0, 1);
		this.tableLayoutPanelOptions.Controls.Add(this.checkBoxStopIfTrue, 2, 1);
		this.tableLayoutPanelOptions.Dock = System.Windows.Forms.DockStyle.Top;
		this.tableLayoutPanelOptions.Location = new System.Drawing.Point(8, 8);
		this.tableLayoutPanelOptions.Margin = new System.Windows.Forms.Padding(0);
		this.tableLayoutPanelOptions.Name = "tableLayoutPanelOptions";
		this.tableLayoutPanelOptions.RowCount = 2;
		this.tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelOptions.Size = new System.Drawing.Size(464, 40);
		this.tableLayoutPanelOptions.TabIndex = 0;
		this.textBoxAppliesTo.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxAppliesTo.Location = new System.Drawing.Point(140, 16);
		this.textBoxAppliesTo.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
		this.textBoxAppliesTo.Name = "textBoxAppliesTo";
		this.textBoxAppliesTo.Size = new System.Drawing.Size(227, 20);
		this.textBoxAppliesTo.TabIndex = 3;
		this.labelType.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.labelType.AutoSize = true;
		this.labelType.Location = new System.Drawing.Point(3, 0);
		this.labelType.Name = "labelType";
		this.labelType.Size = new System.Drawing.Size(34, 13);
		this.labelType.TabIndex = 0;
		this.labelType.Text = "&Type:";
		this.labelAppliesTo.AutoSize = true;
		this.labelAppliesTo.Location = new System.Drawing.Point(140, 0);
		this.labelAppliesTo.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
		this.labelAppliesTo.Name = "labelAppliesTo";
		this.labelAppliesTo.Size = new System.Drawing.Size(56, 13);
		this.labelAppliesTo.TabIndex = 1;
		this.labelAppliesTo.Text = "&Applies to:";
		this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBoxType.FormattingEnabled = true;
		this.comboBoxType.Location = new System.Drawing.Point(3, 16);
		this.comboBoxType.Name = "comboBoxType";
		this.comboBoxType.Size = new System.Drawing.Size(124, 21);
		this.comboBoxType.TabIndex = 2;
		this.comboBoxType.SelectedIndexChanged += new System.EventHandler(OnTypeSelectedIndexChanged);
		this.checkBoxStopIfTrue.AutoSize = true;
		this.checkBoxStopIfTrue.Location = new System.Drawing.Point(380, 18);
		this.checkBoxStopIfTrue.Margin = new System.Windows.Forms.Padding(10, 5, 3, 3);
		this.checkBoxStopIfTrue.Name = "checkBoxStopIfTrue";
		this.checkBoxStopIfTrue.Size = new System.Drawing.Size(81, 17);
		this.checkBoxStopIfTrue.TabIndex = 4;
		this.checkBoxStopIfTrue.Text = "Stop if &True";
		this.checkBoxStopIfTrue.UseVisualStyleBackColor = true;
		this.checkBoxStopIfTrue.CheckStateChanged += new System.EventHandler(OnStopIfTrueCheckStateChanged);
		base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.Controls.Add(this.tableLayoutPanelMain);
		base.Name = "PanelConditionalFormat";
		base.Size = new System.Drawing.Size(480, 840);
		this.tableLayoutPanelMain.ResumeLayout(false);
		this.tableLayoutPanelMain.PerformLayout();
		this.tableLayoutPanelOptions.ResumeLayout(false);
		this.tableLayoutPanelOptions.PerformLayout();
		this.ResumeLayout(false);
	}
}
