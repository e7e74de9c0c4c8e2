/*
 * Edits a color-scale conditional format with a scale-type combo and three criterion sub-panels,
 * each built with this host and its own index. LoadValues selects the scale type read from the
 * typed color scale and then refreshes every criterion panel. UpdateLayout puts the criterion
 * panels into table rows the first time it runs and then shows the middle panel only for
 * three-criteria scales. Changing the combo sends a ColorScaleCommand that carries only the new
 * scale type. The criterion panels get the condition through the internal FormatCondition,
 * ColorScale and TypedColorScale methods.
 */
using DialogUtils = Shared;
#nullable disable

using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal partial class ColorScaleRuleHost : PanelBase
{
	private ConditionHost conditionHost;

	/// <summary>
	/// The list position equals the index passed to each panel and sets its row in UpdateLayout:
	/// index 0 goes to row 5 and index 2 to row 7.
	/// </summary>
	private List<PanelCFColorScaleCriterion> criterionPanels;

	private const int MaxCriteria = 3;

	private IContainer components;

	private TableLayoutPanel tableLayoutPanelMain;

	private Label labelScaleType;

	private ComboBox comboBoxScaleType;

	private Label labelCriteria;

	public ColorScaleRuleHost()
		: this(null)
	{
	}

	internal ColorScaleRuleHost(ConditionHost host)
		: base(host?.GetContext())
	{
		conditionHost = host;
		InitializeComponent();
		this.InitializeScaling();
		DialogUtils.FillItems(comboBoxScaleType, DialogUtils.ToTextList(DialogUtils.ColorScaleTypeList));
		SetMaxDropDownItems(comboBoxScaleType, DialogUtils.ColorScaleTypeList.Length);
		// All three criterion panels are made once, each with its index. UpdateLayout only shows
		// them, hides them or places them.
		criterionPanels = new List<PanelCFColorScaleCriterion>(3);
		for (int index = 0; index < 3; index++)
		{
			criterionPanels.Add(new PanelCFColorScaleCriterion(this, index));
		}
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
		// The scale type comes from TypedColorScale as an integer cast to ColorScaleType.
		DialogUtils.SelectItem(comboBoxScaleType, DialogUtils.ColorScaleTypeToText((ColorScaleType)TypedColorScale().GetScaleType()), true);
		_ = ColorScale().ColorScaleCriteria.Count;
		// All three are refreshed, including one that may be hidden.
		for (int index = 0; index < 3; index++)
		{
			criterionPanels[index].RefreshPanel();
		}
	}

	internal override void ApplyChange(object sender)
	{
		SpreadsheetGear.Commands.Command command = null;
		if (sender == comboBoxScaleType)
		{
			ColorScaleCommand colorScaleCommand = new ColorScaleCommand(GetActiveValidator().GetCommandTarget(), FormatCondition());
			// The selected scale type goes to the command as its integer value.
			colorScaleCommand.SetScaleType((int)SelectedScaleType());
			command = colorScaleCommand;
		}
		if (!ExecuteCommand(command))
		{
			this.RefreshPanel();
		}
	}

	[SpecialName]
	internal SpreadsheetGear.IFormatCondition FormatCondition()
	{
		return conditionHost.Condition;
	}

	[SpecialName]
	internal SpreadsheetGear.IColorScale ColorScale()
	{
		return FormatCondition().ColorScale;
	}

	[SpecialName]
	internal ColorScaleSpecific TypedColorScale()
	{
		// The as-cast yields null when the scale is not a ColorScaleSpecific, and LoadValues calls
		// GetScaleType on the result without a check.
		return ColorScale() as ColorScaleSpecific;
	}

	[SpecialName]
	private ColorScaleType SelectedScaleType()
	{
		return DialogUtils.ParseColorScaleType(comboBoxScaleType.Text);
	}

	private void UpdateLayout()
	{
		tableLayoutPanelMain.SuspendLayout();
		// Read once per pass, so all three visibility decisions use the same count. With a count
		// of 2, indexes 0 and 2 are shown and index 1 is hidden.
		int criteriaCount = ColorScale().ColorScaleCriteria.Count;
		for (int index = 0; index < 3; index++)
		{
			PanelCFColorScaleCriterion criterionPanel = criterionPanels[index];
			// The middle criterion (index 1) appears only when the scale has three criteria. With
			// two criteria, only the first and last are shown.
			bool visible = criteriaCount == 3 || index != 1;
			// Properties are set only when their values differ, so repeated layout passes leave
			// the controls unchanged.
			if (criterionPanel.Visible != visible)
			{
				criterionPanel.Visible = visible;
			}
			// Criterion panels take rows 5 to 7, below the criteria label in row 4, and the tab
			// order follows the row.
			int row = 5 + index;
			if (criterionPanel.TabIndex != row)
			{
				criterionPanel.TabIndex = row;
			}
			// A panel is added only if its row is empty. The first pass places the panels, and
			// later passes leave them where they are.
			if (tableLayoutPanelMain.GetControlFromPosition(0, row) == null)
			{
				if (criterionPanel.Dock != DockStyle.Fill)
				{
					criterionPanel.Dock = DockStyle.Fill;
				}
				// The column span is set before the panel is added to its row.
				tableLayoutPanelMain.SetColumnSpan(criterionPanel, 3);
				tableLayoutPanelMain.Controls.Add(criterionPanel, 0, row);
			}
		}
		tableLayoutPanelMain.ResumeLayout();
	}

	/// <summary>
	/// Wired only to the scale-type combo's SelectedIndexChanged.
	/// </summary>
	private void OnControlValueChanged(object sender, System.EventArgs e)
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
		labelScaleType = new Label();
		comboBoxScaleType = new ComboBox();
		labelCriteria = new Label();
		tableLayoutPanelMain.SuspendLayout();
		SuspendLayout();
		tableLayoutPanelMain.AutoSize = true;
		tableLayoutPanelMain.ColumnCount = 1;
		tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
		tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
		tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
		tableLayoutPanelMain.Controls.Add(labelScaleType, 0, 1);
		tableLayoutPanelMain.Controls.Add(comboBoxScaleType, 0, 2);
		tableLayoutPanelMain.Controls.Add(labelCriteria, 0, 4);
		tableLayoutPanelMain.Dock = DockStyle.Top;
		tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		tableLayoutPanelMain.Margin = new Padding(0);
		tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		tableLayoutPanelMain.RowCount = 8;
		tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		tableLayoutPanelMain.Size = new System.Drawing.Size(480, 73);
		tableLayoutPanelMain.TabIndex = 0;
		labelScaleType.Anchor = AnchorStyles.Left;
		labelScaleType.AutoSize = true;
		labelScaleType.Location = new System.Drawing.Point(3, 10);
		labelScaleType.Name = "labelScaleType";
		labelScaleType.Size = new System.Drawing.Size(60, 13);
		labelScaleType.TabIndex = 0;
		labelScaleType.Text = "&Scale type:";
		comboBoxScaleType.DropDownStyle = ComboBoxStyle.DropDownList;
		comboBoxScaleType.Location = new System.Drawing.Point(3, 26);
		comboBoxScaleType.Name = "comboBoxScaleType";
		comboBoxScaleType.Size = new System.Drawing.Size(124, 21);
		comboBoxScaleType.TabIndex = 1;
		comboBoxScaleType.SelectedIndexChanged += OnControlValueChanged;
		labelCriteria.Anchor = AnchorStyles.Left;
		labelCriteria.AutoSize = true;
		labelCriteria.Location = new System.Drawing.Point(3, 60);
		labelCriteria.Name = "labelCriteria";
		labelCriteria.Size = new System.Drawing.Size(68, 13);
		labelCriteria.TabIndex = 2;
		labelCriteria.Text = "Color &criteria:";
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		AutoSize = true;
		Controls.Add(tableLayoutPanelMain);
		Margin = new Padding(0);
		Name = "PanelCFColorScale";
		Size = new System.Drawing.Size(480, 480);
		tableLayoutPanelMain.ResumeLayout(false);
		tableLayoutPanelMain.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
