/*
 * Ungroups the rows or the columns of the current range selection. ValidateStateEx disables both
 * options and the OK and Ungroup buttons when nothing is selected. Each of those buttons passes
 * itself to the base class Apply, OK with true and Ungroup with false. SetEx then builds an
 * UngroupCommand from the selection and the Rows option. Rows starts checked, so by default rows
 * are ungrouped.
 */
using SpreadsheetGear.Windows.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SC=SpreadsheetGear.Commands;

#pragma warning disable

namespace RENNOTIA.Windows.Forms
{
	internal partial class UngroupDialog : Dialog
	{
		internal UngroupDialog(SpreadsheetGear.IWorkbookSet workbookSet) : base(workbookSet)
		{
			this.InitializeComponent();
			// Runs after InitializeComponent because the override passes lineLabelUngroup to
			// FixWidth, and that field is null before then.
			this.InitializeHighDpi();
		}

		internal override void InitEx()
		{
		}

		internal override void SetEx(object sender)
		{
			// OK and Ungroup build the same command; a checked Rows option ungroups rows,
			// otherwise columns.
			if (sender == buttonOK || sender == buttonUngroup)
				Execute(new UngroupCommand(RangeSelection, radioButtonRows.Checked));
		}

		internal override void ValidateStateEx()
		{
			// Without a range selection, both options and both apply buttons are disabled.
			bool valid = ActiveValidator.HasRangeSelection();
			radioButtonRows.Enabled = valid;
			radioButtonColumns.Enabled = valid;
			buttonOK.Enabled = valid;
			buttonUngroup.Enabled = valid;
		}

		private void OK_Click(object sender, EventArgs e)
		{
			// Passes the clicked button as sender, which SetEx must match against buttonOK or
			// buttonUngroup.
			Apply(sender, true);
		}
		private void Ungroup_Click(object sender, EventArgs e)
		{
			Apply(sender, false);
		}
		private void Close_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		protected override void InitializeHighDpi()
		{
			base.InitializeHighDpi();
			FixWidth(this.lineLabelUngroup, 176);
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
			this.tableLayoutPanelUngroup = new TableLayoutPanel();
			this.radioButtonColumns = new DialogRadioButton();
			this.radioButtonRows = new DialogRadioButton();
			this.lineLabelUngroup = new LineLabel();
			this.tableLayoutPanelButtons = new TableLayoutPanel();
			this.buttonClose = new Button();
			this.buttonUngroup = new Button();
			this.buttonOK = new Button();
			this.tableLayoutPanelMain.SuspendLayout();
			this.tableLayoutPanelUngroup.SuspendLayout();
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
			this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelUngroup, 0, 0);
			this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelButtons, 1, 0);
			this.tableLayoutPanelMain.Location = new System.Drawing.Point(10, 10);
			this.tableLayoutPanelMain.Margin = new Padding(10);
			this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
			this.tableLayoutPanelMain.RowCount = 1;
			this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelMain.Size = new System.Drawing.Size(219, 93);
			this.tableLayoutPanelMain.TabIndex = 0;
			// 
			// tableLayoutPanelUngroup
			// 
			this.tableLayoutPanelUngroup.AutoSize = true;
			this.tableLayoutPanelUngroup.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanelUngroup.ColumnCount = 1;
			this.tableLayoutPanelUngroup.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelUngroup.Controls.Add(this.radioButtonColumns, 0, 2);
			this.tableLayoutPanelUngroup.Controls.Add(this.radioButtonRows, 0, 1);
			this.tableLayoutPanelUngroup.Controls.Add(this.lineLabelUngroup, 0, 0);
			this.tableLayoutPanelUngroup.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanelUngroup.Name = "tableLayoutPanelUngroup";
			this.tableLayoutPanelUngroup.RowCount = 3;
			this.tableLayoutPanelUngroup.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelUngroup.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelUngroup.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelUngroup.RowStyles.Add(new RowStyle(SizeType.Percent, 20));
			this.tableLayoutPanelUngroup.RowStyles.Add(new RowStyle(SizeType.Percent, 20));
			this.tableLayoutPanelUngroup.Size = new System.Drawing.Size(126, 67);
			this.tableLayoutPanelUngroup.TabIndex = 0;
			// 
			// radioButtonColumns
			// 
			this.radioButtonColumns.AutoSize = true;
			this.radioButtonColumns.Location = new System.Drawing.Point(3, 47);
			this.radioButtonColumns.Name = "radioButtonColumns";
			this.radioButtonColumns.Size = new System.Drawing.Size(65, 17);
			this.radioButtonColumns.TabIndex = 2;
			this.radioButtonColumns.Text = "&Columns";
			this.radioButtonColumns.UseVisualStyleBackColor = true;
			// 
			// radioButtonRows
			// 
			this.radioButtonRows.AutoSize = true;
			this.radioButtonRows.Checked = true;
			this.radioButtonRows.Location = new System.Drawing.Point(3, 24);
			this.radioButtonRows.Name = "radioButtonRows";
			this.radioButtonRows.Size = new System.Drawing.Size(52, 17);
			this.radioButtonRows.TabIndex = 1;
			this.radioButtonRows.TabStop = true;
			this.radioButtonRows.Text = "&Rows";
			this.radioButtonRows.UseVisualStyleBackColor = true;
			// 
			// lineLabelUngroup
			// 
			this.lineLabelUngroup.Dock = DockStyle.Fill;
			this.lineLabelUngroup.Location = new System.Drawing.Point(3, 3);
			this.lineLabelUngroup.Name = "lineLabelUngroup";
			this.lineLabelUngroup.Size = new System.Drawing.Size(120, 15);
			this.lineLabelUngroup.TabIndex = 0;
			this.lineLabelUngroup.TabStop = false;
			this.lineLabelUngroup.Text = "Ungroup";
			// 
			// tableLayoutPanelButtons
			// 
			this.tableLayoutPanelButtons.AutoSize = true;
			this.tableLayoutPanelButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanelButtons.ColumnCount = 1;
			this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanelButtons.Controls.Add(this.buttonClose, 0, 2);
			this.tableLayoutPanelButtons.Controls.Add(this.buttonUngroup, 0, 1);
			this.tableLayoutPanelButtons.Controls.Add(this.buttonOK, 0, 0);
			this.tableLayoutPanelButtons.Location = new System.Drawing.Point(135, 3);
			this.tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
			this.tableLayoutPanelButtons.RowCount = 3;
			this.tableLayoutPanelButtons.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelButtons.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelButtons.RowStyles.Add(new RowStyle());
			this.tableLayoutPanelButtons.Size = new System.Drawing.Size(81, 87);
			this.tableLayoutPanelButtons.TabIndex = 1;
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
			// buttonUngroup
			// 
			this.buttonUngroup.AutoSize = true;
			this.buttonUngroup.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.buttonUngroup.DialogResult = DialogResult.Cancel;
			this.buttonUngroup.Location = new System.Drawing.Point(3, 32);
			this.buttonUngroup.MinimumSize = new System.Drawing.Size(75, 0);
			this.buttonUngroup.Name = "buttonUngroup";
			this.buttonUngroup.Size = new System.Drawing.Size(75, 23);
			this.buttonUngroup.TabIndex = 1;
			this.buttonUngroup.Text = "&Ungroup";
			this.buttonUngroup.UseVisualStyleBackColor = true;
			this.buttonUngroup.Click += new EventHandler(this.Ungroup_Click);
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
			// UngroupDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(255, 138);
			this.Controls.Add(this.tableLayoutPanelMain);
			this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default, "UngroupDialogLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Location = global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.UngroupDialogLocation;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UngroupDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "Ungroup";
			this.tableLayoutPanelMain.ResumeLayout(false);
			this.tableLayoutPanelMain.PerformLayout();
			this.tableLayoutPanelUngroup.ResumeLayout(false);
			this.tableLayoutPanelUngroup.PerformLayout();
			this.tableLayoutPanelButtons.ResumeLayout(false);
			this.tableLayoutPanelButtons.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private IContainer components;
		private TableLayoutPanel tableLayoutPanelMain;
		private TableLayoutPanel tableLayoutPanelUngroup;
		/// <summary>
		/// Only this button's Checked state chooses between rows and columns; radioButtonColumns is
		/// only enabled or disabled and never read.
		/// </summary>
		private DialogRadioButton radioButtonRows;
		private DialogRadioButton radioButtonColumns;
		private Button buttonClose;
		private Button buttonOK;
		private Button buttonUngroup;
		private TableLayoutPanel tableLayoutPanelButtons;
		private LineLabel lineLabelUngroup;
	}
}
