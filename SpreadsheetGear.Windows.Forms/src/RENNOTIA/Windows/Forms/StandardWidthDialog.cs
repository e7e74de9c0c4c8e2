/*
 * Lets the user view and change the active worksheet's standard column width. The constructor
 * builds the layout, applies high-DPI sizing and attaches a decimal validator to the width box.
 * ValidateStateEx reloads that box from the worksheet and enables the controls only when a
 * worksheet exists. OK and Set Width hand the validator to the base class Apply. SetEx turns the
 * validated number into a SetStandardWidthCommand and executes it.
 */
using SpreadsheetGear.Windows.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SC=SpreadsheetGear.Commands;

#pragma warning disable

namespace RENNOTIA.Windows.Forms
{
	internal partial class StandardWidthDialog : Dialog
	{
		/// <summary>
		/// Wraps the width text box and its label. SetEx reads the parsed number from it, and
		/// ValidateStateEx resets it after reloading the box.
		/// </summary>
		private NumericValidator2 _validator;

		internal StandardWidthDialog(SpreadsheetGear.IWorkbookSet workbookSet) : base(workbookSet)
		{
			this.InitializeComponent();
			// Must follow InitializeComponent, because the override passes textBoxColWidth to
			// FixWidth and that field is null until InitializeComponent creates it.
			this.InitializeHighDpi();
			// Width accepts decimals from 0 to 255 inclusive, so fractional widths such as 8.43
			// pass.
			_validator = CreateValidator(textBoxColWidth, labelColWidth, NumericKind.Decimal, 0.0, 255.0);
			_validator.SetActive(true);
		}

		internal override void InitEx()
		{
		}

		internal override void SetEx(object sender)
		{
			// Runs only when the sender is the width box's control; any other sender does nothing.
			if (sender == _validator.GetControl())
				Execute(new SetStandardWidthCommand(Worksheet, _validator.GetValue()));
		}

		internal override void ValidateStateEx()
		{
			bool valid = ActiveValidator.HasWorksheet();
			// Reloads the sheet's current width on every state check, replacing any unapplied
			// entry; empty when no worksheet is active.
			textBoxColWidth.Text = valid ? Worksheet.StandardWidth.ToString() : "";
			_validator.Reset();
			labelColWidth.Enabled = valid;
			textBoxColWidth.Enabled = valid;
			buttonOK.Enabled = valid;
			buttonSet.Enabled = valid;
		}

		private void OK_Click(object sender, EventArgs e)
		{
			Apply(_validator, true);
		}

		private void Set_Click(object sender, EventArgs e)
		{
			// Passes false so the width is applied while the dialog stays open, unlike OK.
			Apply(_validator, false);
		}
		private void Close_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		protected override void InitializeHighDpi()
		{
			base.InitializeHighDpi();
			FixWidth(this.textBoxColWidth, 176);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.tableLayoutPanelMain = new TableLayoutPanel();
			this.tableLayoutPanelButtons = new TableLayoutPanel();
			this.buttonClose = new Button();
			this.buttonSet = new Button();
			this.buttonOK = new Button();
			this.labelColWidth = new Label();
			this.textBoxColWidth = new TextBox();
			this.tableLayoutPanelMain.SuspendLayout();
			this.tableLayoutPanelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanelMain
			// 
			this.tableLayoutPanelMain.AutoSize = true;
			this.tableLayoutPanelMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanelMain.ColumnCount = 2;
			this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelButtons, 1, 0);
			this.tableLayoutPanelMain.Controls.Add(this.labelColWidth, 0, 0);
			this.tableLayoutPanelMain.Controls.Add(this.textBoxColWidth, 0, 1);
			this.tableLayoutPanelMain.Location = new System.Drawing.Point(10, 10);
			this.tableLayoutPanelMain.Margin = new Padding(10);
			this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
			this.tableLayoutPanelMain.RowCount = 2;
			this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelMain.Size = new System.Drawing.Size(210, 93);
			this.tableLayoutPanelMain.TabIndex = 0;
			// 
			// tableLayoutPanelButtons
			// 
			this.tableLayoutPanelButtons.AutoSize = true;
			this.tableLayoutPanelButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanelButtons.ColumnCount = 1;
			this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20));
			this.tableLayoutPanelButtons.Controls.Add(this.buttonClose, 0, 2);
			this.tableLayoutPanelButtons.Controls.Add(this.buttonSet, 0, 1);
			this.tableLayoutPanelButtons.Controls.Add(this.buttonOK, 0, 0);
			this.tableLayoutPanelButtons.Location = new System.Drawing.Point(126, 3);
			this.tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
			this.tableLayoutPanelButtons.RowCount = 3;
			this.tableLayoutPanelMain.SetRowSpan(this.tableLayoutPanelButtons, 2);
			this.tableLayoutPanelButtons.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelButtons.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelButtons.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelButtons.Size = new System.Drawing.Size(81, 87);
			this.tableLayoutPanelButtons.TabIndex = 2;
			// 
			// buttonClose
			// 
			this.buttonClose.AutoSize = true;
			this.buttonClose.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.buttonClose.DialogResult = DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(3, 61);
			this.buttonClose.MinimumSize = new System.Drawing.Size(75, 0);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 2;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new EventHandler(this.Close_Click);
			// 
			// buttonSet
			// 
			this.buttonSet.AutoSize = true;
			this.buttonSet.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.buttonSet.Location = new System.Drawing.Point(3, 32);
			this.buttonSet.MinimumSize = new System.Drawing.Size(75, 0);
			this.buttonSet.Name = "buttonSet";
			this.buttonSet.Size = new System.Drawing.Size(75, 23);
			this.buttonSet.TabIndex = 1;
			this.buttonSet.Text = "Set &Width";
			this.buttonSet.UseVisualStyleBackColor = true;
			this.buttonSet.Click += new EventHandler(this.Set_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.AutoSize = true;
			this.buttonOK.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.buttonOK.Location = new System.Drawing.Point(3, 3);
			this.buttonOK.MinimumSize = new System.Drawing.Size(75, 0);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new EventHandler(this.OK_Click);
			// 
			// labelColWidth
			// 
			this.labelColWidth.AutoSize = true;
			this.labelColWidth.Location = new System.Drawing.Point(3, 3);
			this.labelColWidth.Margin = new Padding(3, 3, 3, 0);
			this.labelColWidth.Name = "labelColWidth";
			this.labelColWidth.Size = new System.Drawing.Size(81, 13);
			this.labelColWidth.TabIndex = 0;
			this.labelColWidth.Text = "&Standard width:";
			// 
			// textBoxColWidth
			// 
			this.textBoxColWidth.Location = new System.Drawing.Point(3, 19);
			this.textBoxColWidth.Margin = new Padding(3, 3, 10, 3);
			this.textBoxColWidth.Name = "textBoxColWidth";
			this.textBoxColWidth.Size = new System.Drawing.Size(110, 20);
			this.textBoxColWidth.TabIndex = 1;
			// 
			// StandardWidthDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(252, 137);
			this.Controls.Add(this.tableLayoutPanelMain);
			this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default, "StandardWidthDialogLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Location = global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.StandardWidthDialogLocation;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StandardWidthDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "Standard Column Width";
			this.tableLayoutPanelMain.ResumeLayout(false);
			this.tableLayoutPanelMain.PerformLayout();
			this.tableLayoutPanelButtons.ResumeLayout(false);
			this.tableLayoutPanelButtons.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private IContainer components;
		private TableLayoutPanel tableLayoutPanelMain;
		private TableLayoutPanel tableLayoutPanelButtons;
		private Button buttonOK;
		private Button buttonClose;
		private Label labelColWidth;
		private TextBox textBoxColWidth;
		private Button buttonSet;

	}
}
