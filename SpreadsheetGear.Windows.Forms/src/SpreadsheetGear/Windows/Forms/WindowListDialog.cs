/*
 * Dialog that lists the titles of the given forms so the user can pick one to activate. The list
 * is filled in the same order as the forms array, so GetSelectedWindow maps the chosen list index
 * straight back to its form. OK, Enter or a double-click close it with DialogResult.OK, and the
 * caller then reads the choice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SGWF=SpreadsheetGear.Windows.Forms;

namespace SpreadsheetGear.Windows.Forms
{
	internal partial class WindowListDialog : Form
	{
		private readonly SGWF.SpreadsheetGear swf=null;
		private readonly Form[] forms=null;
		private IContainer components = null;
		private TableLayoutPanel tableLayoutPanelMain;
		private Label labelBasicShapes;
		private Button buttonCancel;
		private ListBox listBoxWindow;
		private TableLayoutPanel tableLayoutPanelButtons;
		private Button buttonOK;

		internal WindowListDialog(global::SpreadsheetGear.IWorkbookSet workbookSet, Form[] forms, Form selectedForm)
		{
			this.swf = SGWF.SpreadsheetGear.FromWorkbookSet(workbookSet);
			this.forms = forms;
			this.InitializeComponent();
			SGWF.Services.SetDlgIcon(this);

			foreach (Form form in forms)
				this.listBoxWindow.Items.Add(form.Text);

			// Selection matches by title text, so with duplicate titles the first matching entry
			// is selected; selectedForm is dereferenced and must not be null.
			this.listBoxWindow.SelectedItem = selectedForm.Text;
		}

		internal Form GetSelectedWindow() { return forms[this.listBoxWindow.SelectedIndex]; }

		private SGWF.SpreadsheetGear SpreadsheetGear
		{
			get { return this.swf; }
		}
		
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			SGWF.Services.RestoreDlgBounds(this.SpreadsheetGear, this, true);
			// Scrolls so the selected entry sits up to nine rows below the top: index 15 gives
			// TopIndex 6, and Math.Max keeps early entries, or no selection (-1), at 0.
			this.listBoxWindow.TopIndex = Math.Max(0, listBoxWindow.SelectedIndex - 9);
		}

		private void listBoxWindow_DoubleClick(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes a modal dialog, so a double-click acts like OK.
			this.DialogResult = DialogResult.OK;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
			this.labelBasicShapes = new System.Windows.Forms.Label();
			this.listBoxWindow = new System.Windows.Forms.ListBox();
			this.tableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.tableLayoutPanelMain.SuspendLayout();
			this.tableLayoutPanelButtons.SuspendLayout();
			this.SuspendLayout();
			this.tableLayoutPanelMain.AutoSize = true;
			this.tableLayoutPanelMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanelMain.ColumnCount = 1;
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelMain.Controls.Add(this.labelBasicShapes, 0, 0);
			this.tableLayoutPanelMain.Controls.Add(this.listBoxWindow, 0, 1);
			this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelButtons, 0, 3);
			this.tableLayoutPanelMain.Location = new System.Drawing.Point(10, 10);
			this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(10);
			this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
			this.tableLayoutPanelMain.RowCount = 4;
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanelMain.Size = new System.Drawing.Size(301, 198);
			this.tableLayoutPanelMain.TabIndex = 0;
			this.labelBasicShapes.AutoSize = true;
			this.labelBasicShapes.Location = new System.Drawing.Point(3, 0);
			this.labelBasicShapes.Name = "labelBasicShapes";
			this.labelBasicShapes.Size = new System.Drawing.Size(129, 13);
			this.labelBasicShapes.TabIndex = 0;
			this.labelBasicShapes.Text = "&Select window to activate";
			this.listBoxWindow.FormattingEnabled = true;
			this.listBoxWindow.Location = new System.Drawing.Point(3, 16);
			this.listBoxWindow.Name = "listBoxWindow";
			this.listBoxWindow.Size = new System.Drawing.Size(295, 134);
			this.listBoxWindow.TabIndex = 1;
			this.listBoxWindow.DoubleClick += new System.EventHandler(this.listBoxWindow_DoubleClick);
			this.tableLayoutPanelButtons.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.tableLayoutPanelButtons.AutoSize = true;
			this.tableLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanelButtons.ColumnCount = 2;
			this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelButtons.Controls.Add(this.buttonCancel, 1, 0);
			this.tableLayoutPanelButtons.Controls.Add(this.buttonOK, 0, 0);
			this.tableLayoutPanelButtons.Location = new System.Drawing.Point(136, 166);
			this.tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
			this.tableLayoutPanelButtons.RowCount = 1;
			this.tableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelButtons.Size = new System.Drawing.Size(162, 29);
			this.tableLayoutPanelButtons.TabIndex = 2;
			this.buttonCancel.AutoSize = true;
			this.buttonCancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(84, 3);
			this.buttonCancel.MinimumSize = new System.Drawing.Size(75, 0);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonOK.AutoSize = true;
			this.buttonOK.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.buttonOK.Location = new System.Drawing.Point(3, 3);
			this.buttonOK.MinimumSize = new System.Drawing.Size(75, 0);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(330, 235);
			this.Controls.Add(this.tableLayoutPanelMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WindowsDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Windows";
			this.tableLayoutPanelMain.ResumeLayout(false);
			this.tableLayoutPanelMain.PerformLayout();
			this.tableLayoutPanelButtons.ResumeLayout(false);
			this.tableLayoutPanelButtons.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
