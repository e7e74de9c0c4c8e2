/*
 * Edits the criteria part of a data-validation rule: its type, its operator, the ignore-blank and
 * in-cell dropdown flags, and up to two formulas. LoadSettings copies a settings object into the
 * controls, and SaveSettings copies the controls back. UpdateControls re-derives the labels, which
 * controls are shown and which are enabled. These decisions all come from GetFieldStates, which
 * parses the current combo-box text on each call, so no layout state is kept between calls. Every
 * input control's change event goes through OnControlChanged to the owning ValidationPanel.
 */
using System;
using 坙;

/// <summary>
/// Criteria half of the validation dialog. Every edit is forwarded to the owning ValidationPanel,
/// which asks for the refresh.
/// </summary>
internal partial class CriteriaPanel : PanelBase
{
	/// <summary>
	/// The owner gets every change notification and also supplies the context passed to the base
	/// constructor.
	/// </summary>
	private readonly ValidationPanel validationPanel;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCriteria;
	private System.Windows.Forms.Label labelType;
	private System.Windows.Forms.Label labelOperator;
	private System.Windows.Forms.Label labelFormula1;
	private System.Windows.Forms.Label labelFormula2;
	private System.Windows.Forms.TextBox textBoxFormula1;
	private System.Windows.Forms.TextBox textBoxFormula2;
	private System.Windows.Forms.ComboBox comboBoxType;
	private System.Windows.Forms.ComboBox comboBoxOperator;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCriteriaOptions;
	private 茋 checkBoxIgnoreBlank;
	private 茋 checkBoxInCellDropdown;

	internal CriteriaPanel(ValidationPanel A_0)
		: base(A_0.GetContext())
	{
		validationPanel = A_0;
		// This creates every control, so it must run before the combo boxes are filled below.
		InitializeComponent();
		this.鬈();
		艙.aah(comboBoxType, 艙.aac(艙.ValidationTypeList));
		// The drop-down height is set from the item count of the same list that filled the combo
		// box.
		SetMaxDropDownItems(comboBoxType, 艙.ValidationTypeList.Length);
		艙.aah(comboBoxOperator, 艙.aac(艙.ValidationOperatorList));
		SetMaxDropDownItems(comboBoxOperator, 艙.ValidationOperatorList.Length);
	}

	/// <summary>
	/// The operator and the two check boxes stay visible and are only disabled. The formula boxes
	/// and their labels are shown or hidden.
	/// </summary>
	internal void UpdateControls()
	{
		// Example: for type List, GetFieldStates returns the operator disabled, ignore-blank
		// enabled and in-cell dropdown enabled, with one box labelled "Input &source:" and the
		// second box hidden.
		GetFieldStates(out var A_, out var A_2, out var A_3, out var A_4, out var A_5, out var A_6, out var A_7);
		艙.SetVisibleEnabled(labelOperator, true, A_);
		艙.SetVisibleEnabled(comboBoxOperator, true, A_);
		艙.SetVisibleEnabled(checkBoxIgnoreBlank, true, A_2);
		艙.SetVisibleEnabled(checkBoxInCellDropdown, true, A_3);
		labelFormula1.Text = A_6;
		labelFormula2.Text = A_7;
		艙.SetVisibleEnabled(labelFormula1, A_4, true);
		艙.SetVisibleEnabled(textBoxFormula1, A_4, true);
		艙.SetVisibleEnabled(labelFormula2, A_5, true);
		艙.SetVisibleEnabled(textBoxFormula2, A_5, true);
	}

	internal void LoadSettings(囤.InputMessageSettings A_0)
	{
		// Setting these values can fire the controls' change events, so the owner may be asked to
		// refresh several times during one load.
		comboBoxType.Text = 艙.ValidationTypeToText(A_0.ValidationType);
		comboBoxOperator.Text = 艙.ValidationOperatorToText(A_0.ValidationOperator);
		艙.SetCheckBoxState(checkBoxIgnoreBlank, A_0.IgnoreBlank, true, true);
		艙.SetCheckBoxState(checkBoxInCellDropdown, A_0.InCellDropdown, true, true);
		textBoxFormula1.Text = A_0.Formula1;
		textBoxFormula2.Text = A_0.Formula2;
	}

	internal void SaveSettings(囤.InputMessageSettings A_0)
	{
		// The outputs are bound in a different order than in UpdateControls. Here A_ and A_2 are
		// the formula-visible flags, not operator and ignore-blank.
		GetFieldStates(out var A_3, out var A_4, out var A_5, out var A_, out var A_2, out var A_6, out var A_7);
		// Type and operator are parsed from the combo text, the same way GetFieldStates reads
		// them.
		A_0.ValidationType = 艙.ParseValidationType(comboBoxType.Text);
		A_0.ValidationOperator = 艙.ParseValidationOperator(comboBoxOperator.Text);
		// A hidden formula is saved as null, not as leftover text. Switching from a two-limit
		// operator to Equal therefore drops Formula2.
		A_0.Formula1 = (A_ ? 艙.aac(textBoxFormula1, true) : null);
		A_0.Formula2 = (A_2 ? 艙.aac(textBoxFormula2, true) : null);
		// Both flags are stored whether or not their check boxes are enabled.
		A_0.IgnoreBlank = checkBoxIgnoreBlank.Checked;
		A_0.InCellDropdown = checkBoxInCellDropdown.Checked;
	}

	/// <summary>
	/// Outputs in order: operator enabled, ignore-blank enabled, in-cell dropdown enabled, formula
	/// 1 shown, formula 2 shown, and the two label texts.
	/// </summary>
	private void GetFieldStates(out bool A_, out bool A_2, out bool A_3, out bool A_4, out bool A_5, out string A_6, out string A_7)
	{
		SpreadsheetGear.ValidationType A_8 = 艙.ParseValidationType(comboBoxType.Text);
		SpreadsheetGear.ValidationOperator A_9 = 艙.ParseValidationOperator(comboBoxOperator.Text);
		// Defaults before the switch are operator and ignore-blank enabled, in-cell dropdown
		// disabled and both labels empty, so each case sets only what differs.
		A_ = (A_2 = true);
		A_3 = false;
		A_6 = "";
		A_7 = "";
		switch (A_8)
		{
		// Types without a case show no formula box and disable the operator and ignore-blank.
		default:
			A_ = false;
			A_2 = false;
			break;
		// Example: WholeNumber with a two-limit operator gives "&Minimum:" and "Ma&ximum:", so
		// both boxes show. With Greater, only "&Value:" is set and the second box hides.
		case SpreadsheetGear.ValidationType.WholeNumber:
		case SpreadsheetGear.ValidationType.Decimal:
		case SpreadsheetGear.ValidationType.TextLength:
			// Any operator outside IsSingleValueOperator's list takes two limits and shows both
			// boxes.
			if (IsSingleValueOperator(A_9))
			{
				A_6 = "&Value:";
			}
			else
			{
				A_6 = "&Minimum:";
				A_7 = "Ma&ximum:";
			}
			break;
		// This is the only case that enables the in-cell dropdown. It disables the operator but
		// keeps ignore-blank enabled.
		case SpreadsheetGear.ValidationType.List:
			A_ = false;
			A_6 = "Input &source:";
			A_3 = true;
			break;
		case SpreadsheetGear.ValidationType.Date:
			if (IsSingleValueOperator(A_9))
			{
				A_6 = "&Date:";
			}
			else
			{
				A_6 = "B&egin date:";
				A_7 = "E&nd date:";
			}
			break;
		case SpreadsheetGear.ValidationType.Time:
			if (IsSingleValueOperator(A_9))
			{
				A_6 = "Ti&me:";
			}
			else
			{
				A_6 = "B&egin time:";
				A_7 = "E&nd time:";
			}
			break;
		// Custom takes no operator and shows one formula box, and ignore-blank stays enabled.
		case SpreadsheetGear.ValidationType.Custom:
			A_ = false;
			A_6 = "&Formula:";
			break;
		}
		// Visibility follows the label text, so a new case must set a label for its box to appear.
		A_4 = A_6.Length > 0;
		A_5 = A_7.Length > 0;
	}

	/// <summary>
	/// Returns true for six comparisons against one value. Every other operator is treated as
	/// needing a pair of limits.
	/// </summary>
	private static bool IsSingleValueOperator(SpreadsheetGear.ValidationOperator A_0)
	{
		switch (A_0)
		{
		case SpreadsheetGear.ValidationOperator.Equal:
		case SpreadsheetGear.ValidationOperator.NotEqual:
		case SpreadsheetGear.ValidationOperator.Greater:
		case SpreadsheetGear.ValidationOperator.Less:
		case SpreadsheetGear.ValidationOperator.GreaterEqual:
		case SpreadsheetGear.ValidationOperator.LessEqual:
			return true;
		default:
			return false;
		}
	}

	private void OnControlChanged(object A_0, EventArgs A_1)
	{
		// The sender and event arguments are passed on unchanged.
		validationPanel.OnRefreshRequested(A_0, A_1);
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
	/// Builds an 11-row, 2-column table that pairs each label row with a control row, with fixed 5-
	/// and 10-pixel spacer rows between groups. The check-box table sits in column 1 and spans rows
	/// 1 to 4, beside the type and operator combos. Each formula label and box spans both columns,
	/// and every input control is wired to OnControlChanged.
	/// </summary>
	private void InitializeComponent()
	{
		tableLayoutPanelCriteria = new System.Windows.Forms.TableLayoutPanel();
		labelType = new System.Windows.Forms.Label();
		labelOperator = new System.Windows.Forms.Label();
		labelFormula1 = new System.Windows.Forms.Label();
		labelFormula2 = new System.Windows.Forms.Label();
		textBoxFormula1 = new System.Windows.Forms.TextBox();
		textBoxFormula2 = new System.Windows.Forms.TextBox();
		comboBoxType = new System.Windows.Forms.ComboBox();
		comboBoxOperator = new System.Windows.Forms.ComboBox();
		tableLayoutPanelCriteriaOptions = new System.Windows.Forms.TableLayoutPanel();
		checkBoxIgnoreBlank = new 茋();
		checkBoxInCellDropdown = new 茋();
		tableLayoutPanelCriteria.SuspendLayout();
		tableLayoutPanelCriteriaOptions.SuspendLayout();
		SuspendLayout();
		tableLayoutPanelCriteria.AutoSize = true;
		tableLayoutPanelCriteria.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		tableLayoutPanelCriteria.ColumnCount = 2;
		tableLayoutPanelCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
		tableLayoutPanelCriteria.Controls.Add(labelType, 0, 0);
		tableLayoutPanelCriteria.Controls.Add(labelOperator, 0, 3);
		tableLayoutPanelCriteria.Controls.Add(labelFormula1, 0, 6);
		tableLayoutPanelCriteria.Controls.Add(labelFormula2, 0, 9);
		tableLayoutPanelCriteria.Controls.Add(textBoxFormula1, 0, 7);
		tableLayoutPanelCriteria.Controls.Add(textBoxFormula2, 0, 10);
		tableLayoutPanelCriteria.Controls.Add(comboBoxType, 0, 1);
		tableLayoutPanelCriteria.Controls.Add(comboBoxOperator, 0, 4);
		tableLayoutPanelCriteria.Controls.Add(tableLayoutPanelCriteriaOptions, 1, 1);
		tableLayoutPanelCriteria.Dock = System.Windows.Forms.DockStyle.Fill;
		tableLayoutPanelCriteria.Location = new System.Drawing.Point(0, 0);
		tableLayoutPanelCriteria.Name = "tableLayoutPanelCriteria";
		tableLayoutPanelCriteria.Padding = new System.Windows.Forms.Padding(8);
		tableLayoutPanelCriteria.RowCount = 11;
		tableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5f));
		tableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10f));
		tableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5f));
		tableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelCriteria.Size = new System.Drawing.Size(480, 480);
		tableLayoutPanelCriteria.TabIndex = 1;
		labelType.Anchor = System.Windows.Forms.AnchorStyles.Left;
		labelType.AutoSize = true;
		labelType.Location = new System.Drawing.Point(11, 8);
		labelType.Name = "labelType";
		labelType.Size = new System.Drawing.Size(34, 13);
		labelType.TabIndex = 0;
		labelType.Text = "&Type:";
		labelOperator.Anchor = System.Windows.Forms.AnchorStyles.Left;
		labelOperator.AutoSize = true;
		labelOperator.Location = new System.Drawing.Point(11, 53);
		labelOperator.Name = "labelOperator";
		labelOperator.Size = new System.Drawing.Size(51, 13);
		labelOperator.TabIndex = 2;
		labelOperator.Text = "&Operator:";
		labelFormula1.AutoSize = true;
		tableLayoutPanelCriteria.SetColumnSpan(labelFormula1, 2);
		labelFormula1.Location = new System.Drawing.Point(11, 103);
		labelFormula1.Name = "labelFormula1";
		labelFormula1.Size = new System.Drawing.Size(70, 13);
		labelFormula1.TabIndex = 4;
		labelFormula1.Text = "Formula One:";
		labelFormula2.AutoSize = true;
		tableLayoutPanelCriteria.SetColumnSpan(labelFormula2, 2);
		labelFormula2.Location = new System.Drawing.Point(11, 147);
		labelFormula2.Name = "labelFormula2";
		labelFormula2.Size = new System.Drawing.Size(71, 13);
		labelFormula2.TabIndex = 6;
		labelFormula2.Text = "Formula Two:";
		tableLayoutPanelCriteria.SetColumnSpan(textBoxFormula1, 2);
		textBoxFormula1.Dock = System.Windows.Forms.DockStyle.Fill;
		textBoxFormula1.Location = new System.Drawing.Point(11, 119);
		textBoxFormula1.Name = "textBoxFormula1";
		textBoxFormula1.Size = new System.Drawing.Size(458, 20);
		textBoxFormula1.TabIndex = 5;
		textBoxFormula1.TextChanged += new System.EventHandler(OnControlChanged);
		tableLayoutPanelCriteria.SetColumnSpan(textBoxFormula2, 2);
		textBoxFormula2.Dock = System.Windows.Forms.DockStyle.Fill;
		textBoxFormula2.Location = new System.Drawing.Point(11, 163);
		textBoxFormula2.Name = "textBoxFormula2";
		textBoxFormula2.Size = new System.Drawing.Size(458, 20);
		textBoxFormula2.TabIndex = 7;
		textBoxFormula2.TextChanged += new System.EventHandler(OnControlChanged);
		comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		comboBoxType.FormattingEnabled = true;
		comboBoxType.Location = new System.Drawing.Point(11, 24);
		comboBoxType.Name = "comboBoxType";
		comboBoxType.Size = new System.Drawing.Size(160, 21);
		comboBoxType.TabIndex = 1;
		comboBoxType.SelectedIndexChanged += new System.EventHandler(OnControlChanged);
		comboBoxOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		comboBoxOperator.FormattingEnabled = true;
		comboBoxOperator.Location = new System.Drawing.Point(11, 69);
		comboBoxOperator.Name = "comboBoxOperator";
		comboBoxOperator.Size = new System.Drawing.Size(160, 21);
		comboBoxOperator.TabIndex = 3;
		comboBoxOperator.SelectedIndexChanged += new System.EventHandler(OnControlChanged);
		tableLayoutPanelCriteriaOptions.AutoSize = true;
		tableLayoutPanelCriteriaOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		tableLayoutPanelCriteriaOptions.ColumnCount = 2;
		tableLayoutPanelCriteriaOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
		tableLayoutPanelCriteriaOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelCriteriaOptions.Controls.Add(checkBoxIgnoreBlank, 1, 0);
		tableLayoutPanelCriteriaOptions.Controls.Add(checkBoxInCellDropdown, 1, 1);
		tableLayoutPanelCriteriaOptions.Location = new System.Drawing.Point(177, 24);
		tableLayoutPanelCriteriaOptions.Name = "tableLayoutPanelCriteriaOptions";
		tableLayoutPanelCriteriaOptions.RowCount = 2;
		tableLayoutPanelCriteria.SetRowSpan(tableLayoutPanelCriteriaOptions, 4);
		tableLayoutPanelCriteriaOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelCriteriaOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelCriteriaOptions.Size = new System.Drawing.Size(130, 46);
		tableLayoutPanelCriteriaOptions.TabIndex = 8;
		checkBoxIgnoreBlank.AutoSize = true;
		checkBoxIgnoreBlank.Location = new System.Drawing.Point(23, 3);
		checkBoxIgnoreBlank.Name = "checkBoxIgnoreBlank";
		checkBoxIgnoreBlank.Size = new System.Drawing.Size(85, 17);
		checkBoxIgnoreBlank.TabIndex = 0;
		checkBoxIgnoreBlank.Text = "Ignore &blank";
		checkBoxIgnoreBlank.UseVisualStyleBackColor = true;
		checkBoxIgnoreBlank.CheckedChanged += new System.EventHandler(OnControlChanged);
		checkBoxInCellDropdown.AutoSize = true;
		checkBoxInCellDropdown.Location = new System.Drawing.Point(23, 26);
		checkBoxInCellDropdown.Name = "checkBoxInCellDropdown";
		checkBoxInCellDropdown.Size = new System.Drawing.Size(104, 17);
		checkBoxInCellDropdown.TabIndex = 1;
		checkBoxInCellDropdown.Text = "&In-cell dropdown";
		checkBoxInCellDropdown.UseVisualStyleBackColor = true;
		checkBoxInCellDropdown.CheckedChanged += new System.EventHandler(OnControlChanged);
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.Controls.Add(tableLayoutPanelCriteria);
		base.Name = "PanelValidationCriteria";
		base.Size = new System.Drawing.Size(480, 480);
		tableLayoutPanelCriteria.ResumeLayout(false);
		tableLayoutPanelCriteria.PerformLayout();
		tableLayoutPanelCriteriaOptions.ResumeLayout(false);
		tableLayoutPanelCriteriaOptions.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
