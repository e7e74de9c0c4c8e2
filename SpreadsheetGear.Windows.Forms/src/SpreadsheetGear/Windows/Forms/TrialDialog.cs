/*
 * Shows a fixed-size dialog with a purchase message, a Buy Now button and a Continue button. The
 * constructor gets the SpreadsheetGear instance for the workbook set, builds the controls, then
 * fills in the message text. OnLoad later passes that instance to the bounds restore.
 */
using Messages = SpreadsheetGear.Advanced.Cells.Messages;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SGWF=SpreadsheetGear.Windows.Forms;

namespace SpreadsheetGear.Windows.Forms
{
	/// <summary>
	/// Continue is both CancelButton and DialogResult.Cancel, so Esc or Continue closes the dialog.
	/// </summary>
	internal class TrialDialog : Form
	{
		private SGWF.SpreadsheetGear swf = null;
		private IContainer components = null;
		private TableLayoutPanel tableLayoutPanelMain;
		private TableLayoutPanel tableLayoutPanelButtons;
		private Button buttonBuyNow;
		private Button buttonContinue;
		private Label labelEvalMessage;

		internal TrialDialog(global::SpreadsheetGear.IWorkbookSet workbookSet)
		{
			// Stored before the controls are built because OnLoad reads it through the
			// SpreadsheetGear property to restore the saved bounds.
			this.swf = SGWF.SpreadsheetGear.FromWorkbookSet(workbookSet);
			this.InitializeComponent();
			// Must follow InitializeComponent, which sets the placeholder text "Eval Message Here"
			// that this line replaces.
			this.labelEvalMessage.Text = Messages.dialogPurchaseMessage;
			Services.SetDlgIcon(this);
		}

		private SGWF.SpreadsheetGear SpreadsheetGear
		{
			get { return this.swf; }
		}

		/// <summary>
		/// Bounds are restored after the base load, so they override the layout sizes set in
		/// InitializeComponent.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			SGWF.Services.RestoreDlgBounds(this.SpreadsheetGear, this, true);
		}

		/// <summary>
		/// Buy Now is the AcceptButton, so Enter also lands here; it sets no DialogResult, so the
		/// dialog stays open.
		/// </summary>
		private void buttonBuyNow_Click(object sender, System.EventArgs e)
		{
			SGWF.Services.ShowHelpTopic(null);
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
			this.tableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
			this.buttonBuyNow = new System.Windows.Forms.Button();
			this.buttonContinue = new System.Windows.Forms.Button();
			this.labelEvalMessage = new System.Windows.Forms.Label();
			this.tableLayoutPanelMain.SuspendLayout();
			this.tableLayoutPanelButtons.SuspendLayout();
			this.SuspendLayout();
			this.tableLayoutPanelMain.AutoSize = true;
			this.tableLayoutPanelMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanelMain.ColumnCount = 1;
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelButtons, 0, 1);
			this.tableLayoutPanelMain.Controls.Add(this.labelEvalMessage, 0, 0);
			this.tableLayoutPanelMain.Location = new System.Drawing.Point(10, 10);
			this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(10);
			this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
			this.tableLayoutPanelMain.RowCount = 2;
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelMain.Size = new System.Drawing.Size(165, 68);
			this.tableLayoutPanelMain.TabIndex = 0;
			this.tableLayoutPanelButtons.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.tableLayoutPanelButtons.AutoSize = true;
			this.tableLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanelButtons.ColumnCount = 3;
			this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelButtons.Controls.Add(this.buttonBuyNow, 0, 0);
			this.tableLayoutPanelButtons.Controls.Add(this.buttonContinue, 2, 0);
			this.tableLayoutPanelButtons.Location = new System.Drawing.Point(3, 36);
			this.tableLayoutPanelButtons.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
			this.tableLayoutPanelButtons.RowCount = 1;
			this.tableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelButtons.Size = new System.Drawing.Size(162, 29);
			this.tableLayoutPanelButtons.TabIndex = 1;
			this.buttonBuyNow.AutoSize = true;
			this.buttonBuyNow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.buttonBuyNow.Location = new System.Drawing.Point(3, 3);
			this.buttonBuyNow.MinimumSize = new System.Drawing.Size(75, 0);
			this.buttonBuyNow.Name = "buttonBuyNow";
			this.buttonBuyNow.Size = new System.Drawing.Size(75, 23);
			this.buttonBuyNow.TabIndex = 0;
			this.buttonBuyNow.Text = "&Buy Now";
			this.buttonBuyNow.UseVisualStyleBackColor = true;
			this.buttonBuyNow.Click += new System.EventHandler(this.buttonBuyNow_Click);
			this.buttonContinue.AutoSize = true;
			this.buttonContinue.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.buttonContinue.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonContinue.Location = new System.Drawing.Point(84, 3);
			this.buttonContinue.MinimumSize = new System.Drawing.Size(75, 0);
			this.buttonContinue.Name = "buttonContinue";
			this.buttonContinue.Size = new System.Drawing.Size(75, 23);
			this.buttonContinue.TabIndex = 1;
			this.buttonContinue.Text = "&Continue";
			this.buttonContinue.UseVisualStyleBackColor = true;
			this.labelEvalMessage.AutoSize = true;
			this.labelEvalMessage.Location = new System.Drawing.Point(3, 10);
			this.labelEvalMessage.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.labelEvalMessage.Name = "labelEvalMessage";
			this.labelEvalMessage.Size = new System.Drawing.Size(100, 13);
			this.labelEvalMessage.TabIndex = 0;
			this.labelEvalMessage.Text = "Eval Message Here";
			this.AcceptButton = this.buttonBuyNow;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.buttonContinue;
			this.ClientSize = new System.Drawing.Size(321, 206);
			this.Controls.Add(this.tableLayoutPanelMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TrialDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "SpreadsheetGear Evaluation Version";
			this.tableLayoutPanelMain.ResumeLayout(false);
			this.tableLayoutPanelMain.PerformLayout();
			this.tableLayoutPanelButtons.ResumeLayout(false);
			this.tableLayoutPanelButtons.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
