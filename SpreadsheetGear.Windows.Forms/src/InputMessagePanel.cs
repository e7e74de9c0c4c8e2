/*
 * A Windows Forms page for editing an input message: a checkbox, a title box and a multiline
 * message box in a one-column table. LoadSettings copies an InputMessageSettings object into the
 * controls, and SaveSettings copies the control values back into one. Every checkbox or text
 * change is passed to the owning ValidationPanel. EnableInputFields enables or disables the fields
 * to match the checkbox, but nothing in this class calls it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal partial class InputMessagePanel : PanelBase
{
	/// <summary>
	/// Keeps the owning validation panel so edits on this page can be forwarded to it; the context
	/// passed to the base comes from that same panel.
	/// </summary>
	internal InputMessagePanel(ValidationPanel A_0) : base(A_0.GetContext())
	{
		// Set before InitializeComponent, which wires up the change handlers that use this field.
		this.validationPanel = A_0;
		this.InitializeComponent();
		this.InitializePanel();
	}

	/// <summary>
	/// Fields stay visible and only their enabled state follows the checkbox, so a saved title and
	/// message stay shown while switched off.
	/// </summary>
	internal void EnableInputFields()
	{
		DialogHelper.SetVisibleEnabled(this.labelInputTitle, true, this.checkBoxShowInputMessage.Checked);
		DialogHelper.SetVisibleEnabled(this.labelInputMessage, true, this.checkBoxShowInputMessage.Checked);
		DialogHelper.SetVisibleEnabled(this.textBoxInputTitle, true, this.checkBoxShowInputMessage.Checked);
		DialogHelper.SetVisibleEnabled(this.textBoxInputMessage, true, this.checkBoxShowInputMessage.Checked);
	}

	internal void LoadSettings(InputMessageSettings A_0)
	{
		DialogHelper.SetCheckBoxState(this.checkBoxShowInputMessage, A_0.ShowInputMessage, true, true);
		// Assigning Text raises TextChanged when the value differs, so loading settings also sends
		// refresh requests to the validation panel.
		this.textBoxInputTitle.Text = A_0.InputTitle;
		this.textBoxInputMessage.Text = A_0.InputMessage;
	}

	internal void SaveSettings(InputMessageSettings A_0)
	{
		// Title and message are saved even when the checkbox is cleared.
		A_0.ShowInputMessage = this.checkBoxShowInputMessage.Checked;
		A_0.InputTitle = DialogHelper.GetText(this.textBoxInputTitle, true);
		A_0.InputMessage = DialogHelper.GetText(this.textBoxInputMessage, true);
	}

	private void OnInputChanged(object A_0, EventArgs A_1)
	{
		// Checkbox toggles and every keystroke in either text box come through here.
		this.validationPanel.OnRefreshRequested(A_0, A_1);
	}

	/// <summary>
	/// Nothing in this class fills components, so it stays null and only the base dispose runs.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.tableLayoutPanelInputMessage = new TableLayoutPanel();
		this.checkBoxShowInputMessage = new DialogCheckBox();
		this.labelInputTitle = new Label();
		this.textBoxInputTitle = new TextBox();
		this.labelInputMessage = new Label();
		this.textBoxInputMessage = new TextBox();
		this.tableLayoutPanelInputMessage.SuspendLayout();
		base.SuspendLayout();
		this.tableLayoutPanelInputMessage.AutoSize = true;
		this.tableLayoutPanelInputMessage.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelInputMessage.ColumnCount = 1;
		this.tableLayoutPanelInputMessage.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		this.tableLayoutPanelInputMessage.Controls.Add(this.checkBoxShowInputMessage, 0, 0);
		this.tableLayoutPanelInputMessage.Controls.Add(this.labelInputTitle, 0, 2);
		this.tableLayoutPanelInputMessage.Controls.Add(this.textBoxInputTitle, 0, 3);
		this.tableLayoutPanelInputMessage.Controls.Add(this.labelInputMessage, 0, 5);
		this.tableLayoutPanelInputMessage.Controls.Add(this.textBoxInputMessage, 0, 6);
		this.tableLayoutPanelInputMessage.Dock = DockStyle.Fill;
		this.tableLayoutPanelInputMessage.Location = new Point(0, 0);
		this.tableLayoutPanelInputMessage.Name = "tableLayoutPanelInputMessage";
		this.tableLayoutPanelInputMessage.Padding = new Padding(8);
		this.tableLayoutPanelInputMessage.RowCount = 7;
		this.tableLayoutPanelInputMessage.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		this.tableLayoutPanelInputMessage.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
		this.tableLayoutPanelInputMessage.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		this.tableLayoutPanelInputMessage.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		this.tableLayoutPanelInputMessage.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
		this.tableLayoutPanelInputMessage.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		this.tableLayoutPanelInputMessage.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
		this.tableLayoutPanelInputMessage.Size = new Size(480, 480);
		this.tableLayoutPanelInputMessage.TabIndex = 1;
		this.checkBoxShowInputMessage.AutoSize = true;
		this.checkBoxShowInputMessage.Location = new Point(11, 11);
		this.checkBoxShowInputMessage.Name = "checkBoxShowInputMessage";
		this.checkBoxShowInputMessage.Size = new Size(214, 17);
		this.checkBoxShowInputMessage.TabIndex = 0;
		this.checkBoxShowInputMessage.Text = "&Show input message when cell is active";
		this.checkBoxShowInputMessage.UseVisualStyleBackColor = true;
		this.checkBoxShowInputMessage.CheckedChanged += this.OnInputChanged;
		this.labelInputTitle.AutoSize = true;
		this.labelInputTitle.Location = new Point(11, 41);
		this.labelInputTitle.Name = "labelInputTitle";
		this.labelInputTitle.Size = new Size(30, 13);
		this.labelInputTitle.TabIndex = 1;
		this.labelInputTitle.Text = "&Title:";
		this.textBoxInputTitle.Dock = DockStyle.Fill;
		this.textBoxInputTitle.Location = new Point(11, 57);
		this.textBoxInputTitle.Name = "textBoxInputTitle";
		this.textBoxInputTitle.Size = new Size(458, 20);
		this.textBoxInputTitle.TabIndex = 2;
		this.textBoxInputTitle.TextChanged += this.OnInputChanged;
		this.labelInputMessage.AutoSize = true;
		this.labelInputMessage.Location = new Point(11, 85);
		this.labelInputMessage.Name = "labelInputMessage";
		this.labelInputMessage.Size = new Size(50, 13);
		this.labelInputMessage.TabIndex = 3;
		this.labelInputMessage.Text = "&Message";
		this.textBoxInputMessage.AcceptsReturn = true;
		this.textBoxInputMessage.Dock = DockStyle.Fill;
		this.textBoxInputMessage.Location = new Point(11, 101);
		this.textBoxInputMessage.Multiline = true;
		this.textBoxInputMessage.Name = "textBoxInputMessage";
		this.textBoxInputMessage.ScrollBars = ScrollBars.Vertical;
		this.textBoxInputMessage.Size = new Size(458, 368);
		this.textBoxInputMessage.TabIndex = 4;
		this.textBoxInputMessage.TextChanged += this.OnInputChanged;
		this.AutoScaleDimensions = new SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.tableLayoutPanelInputMessage);
		this.Name = "PanelValidationInputMessage";
		this.Size = new Size(480, 480);
		this.tableLayoutPanelInputMessage.ResumeLayout(false);
		this.tableLayoutPanelInputMessage.PerformLayout();
		base.ResumeLayout(false);
		base.PerformLayout();
	}

	private readonly ValidationPanel validationPanel;

	private IContainer components = null;

	private TableLayoutPanel tableLayoutPanelInputMessage;

	private DialogCheckBox checkBoxShowInputMessage;

	private Label labelInputTitle;

	private TextBox textBoxInputTitle;

	private Label labelInputMessage;

	private TextBox textBoxInputMessage;
}
