using SpreadsheetGear.Windows.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;

partial class PageSetupChartPanel
{
	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;

	#region Windows Form Designer generated code

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}

	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
		this.lineLabelPrintOptions = new LineLabel();
		this.tableLayoutPanelPrint = new System.Windows.Forms.TableLayoutPanel();
		this.buttonPrint = new System.Windows.Forms.Button();
		this.buttonPrintPreview = new System.Windows.Forms.Button();
		this.tableLayoutPanelPrintOptions = new System.Windows.Forms.TableLayoutPanel();
		this.checkBoxBlackWhite = new DialogCheckBox();
		this.tableLayoutPanelMain.SuspendLayout();
		this.tableLayoutPanelPrint.SuspendLayout();
		this.tableLayoutPanelPrintOptions.SuspendLayout();
		this.SuspendLayout();
		// 
		// tableLayoutPanelMain
		// 
		this.tableLayoutPanelMain.ColumnCount = 3;
		this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
		this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelMain.Controls.Add(this.lineLabelPrintOptions, 0, 0);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelPrint, 2, 0);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelPrintOptions, 0, 1);
		this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
		this.tableLayoutPanelMain.MinimumSize = new System.Drawing.Size(320, 220);
		this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
		this.tableLayoutPanelMain.RowCount = 2;
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.TabIndex = 0;
		// 
		// lineLabelPrintOptions
		// 
		this.lineLabelPrintOptions.Dock = System.Windows.Forms.DockStyle.Top;
		this.lineLabelPrintOptions.Location = new System.Drawing.Point(11, 8);
		this.lineLabelPrintOptions.Name = "lineLabelPrintOptions";
		this.lineLabelPrintOptions.Size = new System.Drawing.Size(361, 15);
		this.lineLabelPrintOptions.TabIndex = 2;
		this.lineLabelPrintOptions.TabStop = false;
		this.lineLabelPrintOptions.Text = "Print options";
		// 
		// tableLayoutPanelPrint
		// 
		this.tableLayoutPanelPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.tableLayoutPanelPrint.AutoSize = true;
		this.tableLayoutPanelPrint.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelPrint.ColumnCount = 1;
		this.tableLayoutPanelPrint.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelPrint.Controls.Add(this.buttonPrint, 0, 0);
		this.tableLayoutPanelPrint.Controls.Add(this.buttonPrintPreview, 0, 2);
		this.tableLayoutPanelPrint.Location = new System.Drawing.Point(383, 8);
		this.tableLayoutPanelPrint.Name = "tableLayoutPanelPrint";
		this.tableLayoutPanelPrint.RowCount = 3;
		this.tableLayoutPanelMain.SetRowSpan(this.tableLayoutPanelPrint, 2);
		this.tableLayoutPanelPrint.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelPrint.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
		this.tableLayoutPanelPrint.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelPrint.Size = new System.Drawing.Size(86, 63);
		this.tableLayoutPanelPrint.TabIndex = 7;
		// 
		// buttonPrint
		// 
		this.buttonPrint.AutoSize = true;
		this.buttonPrint.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.buttonPrint.Location = new System.Drawing.Point(3, 3);
		this.buttonPrint.MinimumSize = new System.Drawing.Size(80, 0);
		this.buttonPrint.Name = "buttonPrint";
		this.buttonPrint.Size = new System.Drawing.Size(80, 23);
		this.buttonPrint.TabIndex = 0;
		this.buttonPrint.Text = "&Print...";
		this.buttonPrint.UseVisualStyleBackColor = true;
		this.buttonPrint.Click += new System.EventHandler(this.OnClickPrint);
		// 
		// buttonPrintPreview
		// 
		this.buttonPrintPreview.AutoSize = true;
		this.buttonPrintPreview.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.buttonPrintPreview.Location = new System.Drawing.Point(3, 37);
		this.buttonPrintPreview.MinimumSize = new System.Drawing.Size(80, 0);
		this.buttonPrintPreview.Name = "buttonPrintPreview";
		this.buttonPrintPreview.Size = new System.Drawing.Size(80, 23);
		this.buttonPrintPreview.TabIndex = 1;
		this.buttonPrintPreview.Text = "Print Previe&w";
		this.buttonPrintPreview.UseVisualStyleBackColor = true;
		this.buttonPrintPreview.Click += new System.EventHandler(this.OnClickPrintPreview);
		// 
		// tableLayoutPanelPrintOptions
		// 
		this.tableLayoutPanelPrintOptions.AutoSize = true;
		this.tableLayoutPanelPrintOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelPrintOptions.ColumnCount = 1;
		this.tableLayoutPanelPrintOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelPrintOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelPrintOptions.Controls.Add(this.checkBoxBlackWhite, 0, 0);
		this.tableLayoutPanelPrintOptions.Location = new System.Drawing.Point(11, 29);
		this.tableLayoutPanelPrintOptions.Name = "tableLayoutPanelPrintOptions";
		this.tableLayoutPanelPrintOptions.RowCount = 1;
		this.tableLayoutPanelPrintOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelPrintOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
		this.tableLayoutPanelPrintOptions.Size = new System.Drawing.Size(108, 23);
		this.tableLayoutPanelPrintOptions.TabIndex = 3;
		// 
		// checkBoxBlackWhite
		// 
		this.checkBoxBlackWhite.AutoSize = true;
		this.checkBoxBlackWhite.Location = new System.Drawing.Point(3, 3);
		this.checkBoxBlackWhite.Name = "checkBoxBlackWhite";
		this.checkBoxBlackWhite.Size = new System.Drawing.Size(102, 17);
		this.checkBoxBlackWhite.TabIndex = 1;
		this.checkBoxBlackWhite.Text = "&Black and white";
		this.checkBoxBlackWhite.UseVisualStyleBackColor = true;
		this.checkBoxBlackWhite.CheckedChanged += new System.EventHandler(this.OnCheckedChangedBlackWhite);
		// 
		// PageSetupChartPanel
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.tableLayoutPanelMain);
		this.Name = "PanelPageSetupChart";
		this.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.ResumeLayout(false);
		this.tableLayoutPanelMain.PerformLayout();
		this.tableLayoutPanelPrint.ResumeLayout(false);
		this.tableLayoutPanelPrint.PerformLayout();
		this.tableLayoutPanelPrintOptions.ResumeLayout(false);
		this.tableLayoutPanelPrintOptions.PerformLayout();
		this.ResumeLayout(false);

	}

	#endregion

	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
	private LineLabel lineLabelPrintOptions;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPrint;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPrintOptions;
	private System.Windows.Forms.Button buttonPrint;
	private System.Windows.Forms.Button buttonPrintPreview;
	private DialogCheckBox checkBoxBlackWhite;
}
