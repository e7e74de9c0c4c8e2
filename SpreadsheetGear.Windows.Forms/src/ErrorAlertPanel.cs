/*
 * Edits the error-alert part of a validation rule: whether to show the alert, plus its style,
 * title and message. LoadSettings fills the controls from a settings object, and SaveSettings
 * writes them back. UpdateControls enables the other fields only while the show-error box is
 * checked. Each input's change event is passed through OnControlChanged to the owning
 * ValidationPanel.
 */
using System;
using 坙;

/// <summary>
/// Error-alert half of the validation dialog. Each change is reported to the owning
/// ValidationPanel.
/// </summary>
internal partial class ErrorAlertPanel : PanelBase
{
	private readonly ValidationPanel validationPanel;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelErrorAlert;
	private 茋 checkBoxShowError;
	private System.Windows.Forms.Label labelAlertStyle;
	private System.Windows.Forms.ComboBox comboBoxAlertStyle;
	private System.Windows.Forms.Label labelErrorTitle;
	private System.Windows.Forms.TextBox textBoxErrorTitle;
	private System.Windows.Forms.Label labelErrorMessage;
	private System.Windows.Forms.TextBox textBoxErrorMessage;

	internal ErrorAlertPanel(ValidationPanel A_0)
		: base(A_0.GetContext())
	{
		validationPanel = A_0;
		// This creates the controls, so it must run before the alert-style combo is filled.
		InitializeComponent();
		this.鬈();
		艙.aah(comboBoxAlertStyle, 艙.aac(艙.ValidationAlertStyleList));
		SetMaxDropDownItems(comboBoxAlertStyle, 艙.ValidationAlertStyleList.Length);
	}

	internal void UpdateControls()
	{
		// With the alert off, the fields stay visible but disabled.
		bool @checked = checkBoxShowError.Checked;
		// The check box itself is not disabled here, so the alert can always be switched back on.
		艙.SetVisibleEnabled(labelAlertStyle, true, @checked);
		艙.SetVisibleEnabled(labelErrorTitle, true, @checked);
		艙.SetVisibleEnabled(labelErrorMessage, true, @checked);
		艙.SetVisibleEnabled(comboBoxAlertStyle, true, @checked);
		艙.SetVisibleEnabled(textBoxErrorTitle, true, @checked);
		艙.SetVisibleEnabled(textBoxErrorMessage, true, @checked);
	}

	internal void LoadSettings(囤.InputMessageSettings A_0)
	{
		// Setting these values can fire change events, so the owner may be asked to refresh during
		// loading.
		comboBoxAlertStyle.Text = 艙.ValidationAlertStyleToText(A_0.AlertStyle);
		艙.SetCheckBoxState(checkBoxShowError, A_0.ShowError, true, true);
		textBoxErrorTitle.Text = A_0.ErrorTitle;
		textBoxErrorMessage.Text = A_0.ErrorMessage;
	}

	internal void SaveSettings(囤.InputMessageSettings A_0)
	{
		// Style, title and message are saved even when ShowError is off. Turning the alert back on
		// keeps the typed values.
		A_0.AlertStyle = 艙.ParseValidationAlertStyle(comboBoxAlertStyle.Text);
		A_0.ShowError = checkBoxShowError.Checked;
		A_0.ErrorTitle = 艙.aac(textBoxErrorTitle, true);
		A_0.ErrorMessage = 艙.aac(textBoxErrorMessage, true);
	}

	private void OnControlChanged(object A_0, EventArgs A_1)
	{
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
	/// Lays out nine rows with fixed spacer rows between them. The last row takes the remaining
	/// height, so the multiline message box fills it, and AcceptsReturn lets Enter add a line break
	/// in that box.
	/// </summary>
	private void InitializeComponent()
	{
		tableLayoutPanelErrorAlert = new System.Windows.Forms.TableLayoutPanel();
		checkBoxShowError = new 茋();
		labelAlertStyle = new System.Windows.Forms.Label();
		comboBoxAlertStyle = new System.Windows.Forms.ComboBox();
		labelErrorTitle = new System.Windows.Forms.Label();
		textBoxErrorTitle = new System.Windows.Forms.TextBox();
		labelErrorMessage = new System.Windows.Forms.Label();
		textBoxErrorMessage = new System.Windows.Forms.TextBox();
		tableLayoutPanelErrorAlert.SuspendLayout();
		SuspendLayout();
		tableLayoutPanelErrorAlert.AutoSize = true;
		tableLayoutPanelErrorAlert.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		tableLayoutPanelErrorAlert.ColumnCount = 2;
		tableLayoutPanelErrorAlert.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelErrorAlert.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
		tableLayoutPanelErrorAlert.Controls.Add(checkBoxShowError, 0, 0);
		tableLayoutPanelErrorAlert.Controls.Add(labelAlertStyle, 0, 2);
		tableLayoutPanelErrorAlert.Controls.Add(comboBoxAlertStyle, 1, 2);
		tableLayoutPanelErrorAlert.Controls.Add(labelErrorTitle, 0, 4);
		tableLayoutPanelErrorAlert.Controls.Add(textBoxErrorTitle, 0, 5);
		tableLayoutPanelErrorAlert.Controls.Add(labelErrorMessage, 0, 7);
		tableLayoutPanelErrorAlert.Controls.Add(textBoxErrorMessage, 0, 8);
		tableLayoutPanelErrorAlert.Dock = System.Windows.Forms.DockStyle.Fill;
		tableLayoutPanelErrorAlert.Location = new System.Drawing.Point(0, 0);
		tableLayoutPanelErrorAlert.Name = "tableLayoutPanelErrorAlert";
		tableLayoutPanelErrorAlert.Padding = new System.Windows.Forms.Padding(8);
		tableLayoutPanelErrorAlert.RowCount = 9;
		tableLayoutPanelErrorAlert.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelErrorAlert.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10f));
		tableLayoutPanelErrorAlert.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelErrorAlert.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10f));
		tableLayoutPanelErrorAlert.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelErrorAlert.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelErrorAlert.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5f));
		tableLayoutPanelErrorAlert.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelErrorAlert.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
		tableLayoutPanelErrorAlert.Size = new System.Drawing.Size(480, 480);
		tableLayoutPanelErrorAlert.TabIndex = 1;
		checkBoxShowError.AutoSize = true;
		tableLayoutPanelErrorAlert.SetColumnSpan(checkBoxShowError, 2);
		checkBoxShowError.Location = new System.Drawing.Point(11, 11);
		checkBoxShowError.Name = "checkBoxShowError";
		checkBoxShowError.Size = new System.Drawing.Size(198, 17);
		checkBoxShowError.TabIndex = 0;
		checkBoxShowError.Text = "&Show error alert when validation fails";
		checkBoxShowError.UseVisualStyleBackColor = true;
		checkBoxShowError.CheckedChanged += new System.EventHandler(OnControlChanged);
		labelAlertStyle.Anchor = System.Windows.Forms.AnchorStyles.Left;
		labelAlertStyle.AutoSize = true;
		labelAlertStyle.Location = new System.Drawing.Point(11, 48);
		labelAlertStyle.Name = "labelAlertStyle";
		labelAlertStyle.Size = new System.Drawing.Size(55, 13);
		labelAlertStyle.TabIndex = 1;
		labelAlertStyle.Text = "Al&ert style:";
		comboBoxAlertStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		comboBoxAlertStyle.FormattingEnabled = true;
		comboBoxAlertStyle.Location = new System.Drawing.Point(72, 44);
		comboBoxAlertStyle.Name = "comboBoxAlertStyle";
		comboBoxAlertStyle.Size = new System.Drawing.Size(137, 21);
		comboBoxAlertStyle.TabIndex = 2;
		comboBoxAlertStyle.SelectedIndexChanged += new System.EventHandler(OnControlChanged);
		labelErrorTitle.AutoSize = true;
		tableLayoutPanelErrorAlert.SetColumnSpan(labelErrorTitle, 2);
		labelErrorTitle.Location = new System.Drawing.Point(11, 78);
		labelErrorTitle.Name = "labelErrorTitle";
		labelErrorTitle.Size = new System.Drawing.Size(30, 13);
		labelErrorTitle.TabIndex = 3;
		labelErrorTitle.Text = "&Title:";
		tableLayoutPanelErrorAlert.SetColumnSpan(textBoxErrorTitle, 2);
		textBoxErrorTitle.Dock = System.Windows.Forms.DockStyle.Fill;
		textBoxErrorTitle.Location = new System.Drawing.Point(11, 94);
		textBoxErrorTitle.Name = "textBoxErrorTitle";
		textBoxErrorTitle.Size = new System.Drawing.Size(458, 20);
		textBoxErrorTitle.TabIndex = 4;
		textBoxErrorTitle.TextChanged += new System.EventHandler(OnControlChanged);
		labelErrorMessage.AutoSize = true;
		tableLayoutPanelErrorAlert.SetColumnSpan(labelErrorMessage, 2);
		labelErrorMessage.Location = new System.Drawing.Point(11, 122);
		labelErrorMessage.Name = "labelErrorMessage";
		labelErrorMessage.Size = new System.Drawing.Size(53, 13);
		labelErrorMessage.TabIndex = 5;
		labelErrorMessage.Text = "&Message:";
		textBoxErrorMessage.AcceptsReturn = true;
		tableLayoutPanelErrorAlert.SetColumnSpan(textBoxErrorMessage, 2);
		textBoxErrorMessage.Dock = System.Windows.Forms.DockStyle.Fill;
		textBoxErrorMessage.Location = new System.Drawing.Point(11, 138);
		textBoxErrorMessage.Multiline = true;
		textBoxErrorMessage.Name = "textBoxErrorMessage";
		textBoxErrorMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		textBoxErrorMessage.Size = new System.Drawing.Size(458, 331);
		textBoxErrorMessage.TabIndex = 6;
		textBoxErrorMessage.TextChanged += new System.EventHandler(OnControlChanged);
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.Controls.Add(tableLayoutPanelErrorAlert);
		base.Name = "PanelValidationErrorAlert";
		base.Size = new System.Drawing.Size(480, 480);
		tableLayoutPanelErrorAlert.ResumeLayout(false);
		tableLayoutPanelErrorAlert.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
