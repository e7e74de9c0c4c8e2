/*
 * Edits whether a conditional format applies to duplicate or unique values through a single combo
 * box. RefreshControls selects the text matching the host condition's stored setting. A selection
 * change calls RefreshValue with the combo box as sender. ApplyChange turns the parsed choice into
 * a SetUniqueValuesCommand and reverts on failure. The condition is fetched from the host on every
 * access, not cached.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Advanced.Cells;

internal partial class UniqueValuesPanel : PanelBase
{
	private ConditionHost conditionHost;

	private IContainer components;
	private TableLayoutPanel tableLayoutPanelMain;
	private Label labelDupeUnique;
	private ComboBox comboBoxDupeUnique;
	public UniqueValuesPanel()
		: this((ConditionHost)null)
	{
	}

	/// <summary>
	/// A null host is accepted here, yet FormatCondition dereferences it, so refreshing or applying
	/// requires a real host.
	/// </summary>
	internal UniqueValuesPanel(ConditionHost host)
		: base(host?.GetContext())
	{
		conditionHost = host;
		InitializeComponent();
		InitializePanel();
		// The list holds the display texts of DupeUniqueList, and SelectedDupeUnique parses those
		// same texts back, so the two conversions must round-trip.
		UiHelper.FillList(comboBoxDupeUnique, UiHelper.ToDisplayTexts(UiHelper.DupeUniqueList));
		SetMaxDropDownItems(comboBoxDupeUnique, UiHelper.DupeUniqueList.Length);
	}

	internal override void UpdateEnabledState()
	{
		// The panel is disabled whenever the active validator reports the view as not editable.
		Enabled = GetActiveValidator().IsEditable();
		if (Enabled)
		{
			UpdateControlStates();
		}
	}

	internal override void RefreshControls()
	{
		// The selection is driven by the condition's stored duplicate or unique setting.
		UiHelper.SetSelectedText(comboBoxDupeUnique, UiHelper.DupeUniqueToText(UniqueValues.DupeUnique), true);
	}

	internal override void ApplyChange(object sender)
	{
		Command command = null;
		// Only the combo box yields a command; any other sender passes null to ExecuteCommand.
		if (sender == comboBoxDupeUnique)
		{
			// The command binds the active validator's workbook view to the host's current
			// condition and carries only the parsed combo selection.
			SetUniqueValuesCommand setUniqueValuesCommand = new SetUniqueValuesCommand(GetActiveValidator().GetWorkbookView(), FormatCondition);
			setUniqueValuesCommand.SetOption(SelectedDupeUnique);
			command = setUniqueValuesCommand;
		}
		// When the command fails, Revert reloads the combo box so it matches the stored condition
		// again.
		if (!ExecuteCommand(command))
		{
			Revert();
		}
	}

	private SpreadsheetGear.IFormatCondition FormatCondition
	{
		get
		{
			return conditionHost.GetFormatCondition();
		}
	}

	private SpreadsheetGear.DupeUnique SelectedDupeUnique
	{
		get
		{
			return UiHelper.ParseDupeUnique(comboBoxDupeUnique.Text);
		}
	}

	private SpreadsheetGear.IUniqueValues UniqueValues
	{
		get
		{
			return FormatCondition.UniqueValues;
		}
	}

	private void UpdateControlStates()
	{
	}

	private void comboBoxDupeUnique_SelectedIndexChanged(object sender, EventArgs e)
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
	/// Row 0 is a fixed 10-pixel spacer above the label in row 1 and the combo box in row 2.
	/// </summary>
	private void InitializeComponent()
	{
		tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
		labelDupeUnique = new System.Windows.Forms.Label();
		comboBoxDupeUnique = new System.Windows.Forms.ComboBox();
		tableLayoutPanelMain.SuspendLayout();
		SuspendLayout();
		tableLayoutPanelMain.AutoSize = true;
		tableLayoutPanelMain.ColumnCount = 1;
		tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
		tableLayoutPanelMain.Controls.Add(labelDupeUnique, 0, 1);
		tableLayoutPanelMain.Controls.Add(comboBoxDupeUnique, 0, 2);
		tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Top;
		tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
		tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		tableLayoutPanelMain.RowCount = 3;
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10f));
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
		tableLayoutPanelMain.Size = new System.Drawing.Size(480, 50);
		tableLayoutPanelMain.TabIndex = 0;
		labelDupeUnique.Anchor = System.Windows.Forms.AnchorStyles.Left;
		labelDupeUnique.AutoSize = true;
		labelDupeUnique.Location = new System.Drawing.Point(3, 10);
		labelDupeUnique.Name = "labelDupeUnique";
		labelDupeUnique.Size = new System.Drawing.Size(55, 13);
		labelDupeUnique.TabIndex = 0;
		labelDupeUnique.Text = "&Format all:";
		comboBoxDupeUnique.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		comboBoxDupeUnique.FormattingEnabled = true;
		comboBoxDupeUnique.Location = new System.Drawing.Point(3, 26);
		comboBoxDupeUnique.Name = "comboBoxDupeUnique";
		comboBoxDupeUnique.Size = new System.Drawing.Size(124, 21);
		comboBoxDupeUnique.TabIndex = 1;
		comboBoxDupeUnique.SelectedIndexChanged += new System.EventHandler(comboBoxDupeUnique_SelectedIndexChanged);
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		AutoSize = true;
		base.Controls.Add(tableLayoutPanelMain);
		base.Margin = new System.Windows.Forms.Padding(0);
		base.Name = "PanelCFUniqueValues";
		base.Size = new System.Drawing.Size(480, 480);
		tableLayoutPanelMain.ResumeLayout(false);
		tableLayoutPanelMain.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
