using System;
using System.Drawing;
using System.Windows.Forms;

partial class PageSetupFooterPanel
{
	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}

	#region Component Designer generated code

	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
		this.textBoxLeft= new System.Windows.Forms.TextBox();
		this.labelLeft = new System.Windows.Forms.Label();
		this.labelCenter = new System.Windows.Forms.Label();
		this.textBoxRight = new System.Windows.Forms.TextBox();
		this.textBoxCenter = new System.Windows.Forms.TextBox();
		this.labelRight = new System.Windows.Forms.Label();
		this.tableLayoutPanelPrint = new System.Windows.Forms.TableLayoutPanel();
		this.buttonPrintPreview = new System.Windows.Forms.Button();
		this.buttonPrint = new System.Windows.Forms.Button();
		this.buttonInsertPicture = new System.Windows.Forms.Button();
		this.tableLayoutPanelMain.SuspendLayout();
		this.tableLayoutPanelPrint.SuspendLayout();
		this.SuspendLayout();
		// 
		// tableLayoutPanelMain
		// 
		this.tableLayoutPanelMain.ColumnCount = 3;
		this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
		this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelMain.Controls.Add(this.textBoxLeft, 0, 1);
		this.tableLayoutPanelMain.Controls.Add(this.labelLeft, 0, 0);
		this.tableLayoutPanelMain.Controls.Add(this.labelCenter, 0, 3);
		this.tableLayoutPanelMain.Controls.Add(this.textBoxRight, 0, 7);
		this.tableLayoutPanelMain.Controls.Add(this.textBoxCenter, 0, 4);
		this.tableLayoutPanelMain.Controls.Add(this.labelRight, 0, 6);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelPrint, 2, 0);
		this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
		this.tableLayoutPanelMain.MinimumSize = new System.Drawing.Size(320, 220);
		this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8);
		this.tableLayoutPanelMain.RowCount = 7;
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
		this.tableLayoutPanelMain.Size = new System.Drawing.Size(490, 480);
		this.tableLayoutPanelMain.TabIndex = 0;
		// 
		// textBoxLeft
		// 
		this.textBoxLeft.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxLeft.Location = new System.Drawing.Point(11, 24);
		this.textBoxLeft.Multiline = true;
		this.textBoxLeft.Name = "textBoxLeft";
		this.textBoxLeft.Size = new System.Drawing.Size(361, 132);
		this.textBoxLeft.TabIndex = 1;
		// 
		// labelLeft
		// 
		this.labelLeft.AutoSize = true;
		this.labelLeft.Location = new System.Drawing.Point(11, 8);
		this.labelLeft.Name = "labelLeft";
		this.labelLeft.Size = new System.Drawing.Size(58, 13);
		this.labelLeft.TabIndex = 0;
		this.labelLeft.Text = "&Left Footer";
		// 
		// labelCenter
		// 
		this.labelCenter.AutoSize = true;
		this.labelCenter.Location = new System.Drawing.Point(11, 164);
		this.labelCenter.Name = "labelCenter";
		this.labelCenter.Size = new System.Drawing.Size(71, 13);
		this.labelCenter.TabIndex = 2;
		this.labelCenter.Text = "&Center Footer";
		// 
		// textBoxRight
		// 
		this.textBoxRight.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxRight.Location = new System.Drawing.Point(11, 336);
		this.textBoxRight.Multiline = true;
		this.textBoxRight.Name = "textBoxRight";
		this.textBoxRight.Size = new System.Drawing.Size(361, 133);
		this.textBoxRight.TabIndex = 5;
		// 
		// textBoxCenter
		// 
		this.textBoxCenter.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxCenter.Location = new System.Drawing.Point(11, 180);
		this.textBoxCenter.Multiline = true;
		this.textBoxCenter.Name = "textBoxCenter";
		this.textBoxCenter.Size = new System.Drawing.Size(361, 132);
		this.textBoxCenter.TabIndex = 3;
		// 
		// labelRight
		// 
		this.labelRight.AutoSize = true;
		this.labelRight.Location = new System.Drawing.Point(11, 320);
		this.labelRight.Name = "labelRight";
		this.labelRight.Size = new System.Drawing.Size(65, 13);
		this.labelRight.TabIndex = 4;
		this.labelRight.Text = "&Right Footer";
		// 
		// tableLayoutPanelPrint
		// 
		this.tableLayoutPanelPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.tableLayoutPanelPrint.AutoSize = true;
		this.tableLayoutPanelPrint.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelPrint.ColumnCount = 1;
		this.tableLayoutPanelPrint.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelPrint.Controls.Add(this.buttonPrintPreview, 0, 2);
		this.tableLayoutPanelPrint.Controls.Add(this.buttonPrint, 0, 0);
		this.tableLayoutPanelPrint.Controls.Add(this.buttonInsertPicture, 0, 4);
		this.tableLayoutPanelPrint.Location = new System.Drawing.Point(383, 11);
		this.tableLayoutPanelPrint.Name = "tableLayoutPanelPrint";
		this.tableLayoutPanelPrint.RowCount = 5;
		this.tableLayoutPanelMain.SetRowSpan(this.tableLayoutPanelPrint, 6);
		this.tableLayoutPanelPrint.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelPrint.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
		this.tableLayoutPanelPrint.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelPrint.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
		this.tableLayoutPanelPrint.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelPrint.Size = new System.Drawing.Size(96, 97);
		this.tableLayoutPanelPrint.TabIndex = 6;
		// 
		// buttonPrintPreview
		// 
		this.buttonPrintPreview.AutoSize = true;
		this.buttonPrintPreview.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.buttonPrintPreview.Location = new System.Drawing.Point(3, 37);
		this.buttonPrintPreview.MinimumSize = new System.Drawing.Size(90, 0);
		this.buttonPrintPreview.Name = "buttonPrintPreview";
		this.buttonPrintPreview.Size = new System.Drawing.Size(90, 23);
		this.buttonPrintPreview.TabIndex = 1;
		this.buttonPrintPreview.Text = "Print Previe&w";
		this.buttonPrintPreview.UseVisualStyleBackColor = true;
		this.buttonPrintPreview.Click += new System.EventHandler(this.OnClickPrintPreview);
		// 
		// buttonPrint
		// 
		this.buttonPrint.AutoSize = true;
		this.buttonPrint.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.buttonPrint.Location = new System.Drawing.Point(3, 3);
		this.buttonPrint.MinimumSize = new System.Drawing.Size(90, 0);
		this.buttonPrint.Name = "buttonPrint";
		this.buttonPrint.Size = new System.Drawing.Size(90, 23);
		this.buttonPrint.TabIndex = 0;
		this.buttonPrint.Text = "&Print...";
		this.buttonPrint.UseVisualStyleBackColor = true;
		this.buttonPrint.Click += new System.EventHandler(this.OnClickPrint);
		// 
		// buttonInsertPicture
		// 
		this.buttonInsertPicture.AutoSize = true;
		this.buttonInsertPicture.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.buttonInsertPicture.Enabled = false;
		this.buttonInsertPicture.Location = new System.Drawing.Point(3, 71);
		this.buttonInsertPicture.MinimumSize = new System.Drawing.Size(90, 0);
		this.buttonInsertPicture.Name = "buttonInsertPicture";
		this.buttonInsertPicture.Size = new System.Drawing.Size(90, 23);
		this.buttonInsertPicture.TabIndex = 2;
		this.buttonInsertPicture.Text = "Insert Picture...";
		this.buttonInsertPicture.UseVisualStyleBackColor = true;
		this.buttonInsertPicture.Click += new System.EventHandler(this.OnClickInsertPicture);
		// 
		// PageSetupFooterPanel
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.tableLayoutPanelMain);
		this.Name = "PanelPageSetupFooter";
		this.Size = new System.Drawing.Size(490, 480);
		this.tableLayoutPanelMain.ResumeLayout(false);
		this.tableLayoutPanelMain.PerformLayout();
		this.tableLayoutPanelPrint.ResumeLayout(false);
		this.tableLayoutPanelPrint.PerformLayout();
		this.ResumeLayout(false);

	}

	#endregion

	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
	private System.Windows.Forms.TextBox textBoxLeft;
	private System.Windows.Forms.Label labelLeft;
	private System.Windows.Forms.TextBox textBoxRight;
	private System.Windows.Forms.TextBox textBoxCenter;
	private System.Windows.Forms.Label labelRight;
	private System.Windows.Forms.Label labelCenter;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPrint;
	private System.Windows.Forms.Button buttonPrint;
	private System.Windows.Forms.Button buttonPrintPreview;
	private System.Windows.Forms.Button buttonInsertPicture;
}
