/*
 * Builds a chart-type settings panel with a heading, a category list box and a type picker, laid
 * out in nested tables. When the panel is constructed with createListItems true, a
 * ChartTypeListBinder links the list box and picker, and ShowChartType updates the heading text
 * and the selection through it. Otherwise the heading and the chart-type table are hidden, and
 * ShowChartType does nothing because the binder stays null.
 */
using SpreadsheetGear.Windows.Controls;
using SpreadsheetGear.Windows.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;

internal partial class ChartTypePanel : PanelBase
{
	private ChartTypeListBinder _chartTypeListBinder;
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
	private System.Windows.Forms.Label labelCategory;
	private System.Windows.Forms.ListBox listBoxCategory;
	private System.Windows.Forms.Label labelType;
	private ChartTypePicker chartTypePicker;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelChartType;
	private LineLabel lineLabelChartType;

	public ChartTypePanel() : this(null, true)
	{
	}

	internal ChartTypePanel(SpreadsheetControl spreadsheetControl, bool createListItems) : base(spreadsheetControl)
	{
		InitializeComponent();
		InitializePanel();

		// The binder is created after InitializeComponent, so the list box and picker passed to it
		// already exist.
		if (createListItems)
			this._chartTypeListBinder = new ChartTypeListBinder(GetContext(), this, this.listBoxCategory, this.chartTypePicker);
		else
		{
			this.lineLabelChartType.Visible = false;
			this.tableLayoutPanelChartType.Visible = false;
		}
	}

	internal void ShowChartType(ChartTypeChoice chartTypeChoice)
	{
		if (this._chartTypeListBinder != null)
		{
			this.lineLabelChartType.Text = chartTypeChoice.GetTitle();
			this._chartTypeListBinder.SetSelection(chartTypeChoice);
		}
	}

	override internal string HelpText { get { return "Select chart type options"; } }

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Component Designer generated code

	private void InitializeComponent()
	{
		this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
		this.lineLabelChartType = new LineLabel();
		this.tableLayoutPanelChartType = new System.Windows.Forms.TableLayoutPanel();
		this.listBoxCategory = new System.Windows.Forms.ListBox();
		this.labelType = new System.Windows.Forms.Label();
		this.labelCategory = new System.Windows.Forms.Label();
		this.chartTypePicker = new ChartTypePicker();
		this.tableLayoutPanelMain.SuspendLayout();
		this.tableLayoutPanelChartType.SuspendLayout();
		this.SuspendLayout();
		//
		// tableLayoutPanelMain
		//
		this.tableLayoutPanelMain.ColumnCount = 1;
		this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelMain.Controls.Add(this.lineLabelChartType, 0, 0);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelChartType, 0, 2);
		this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
		this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
		this.tableLayoutPanelMain.RowCount = 3;
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.TabIndex = 0;
		//
		// lineLabelChartType
		//
		this.lineLabelChartType.Dock = System.Windows.Forms.DockStyle.Top;
		this.lineLabelChartType.Location = new System.Drawing.Point(11, 8);
		this.lineLabelChartType.Name = "lineLabelChartType";
		this.lineLabelChartType.Size = new System.Drawing.Size(458, 15);
		this.lineLabelChartType.TabIndex = 4;
		this.lineLabelChartType.TabStop = false;
		this.lineLabelChartType.Text = "Chart type";
		//
		// tableLayoutPanelChartType
		//
		this.tableLayoutPanelChartType.AutoSize = true;
		this.tableLayoutPanelChartType.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelChartType.ColumnCount = 2;
		this.tableLayoutPanelChartType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelChartType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelChartType.Controls.Add(this.listBoxCategory, 0, 1);
		this.tableLayoutPanelChartType.Controls.Add(this.labelType, 1, 0);
		this.tableLayoutPanelChartType.Controls.Add(this.labelCategory, 0, 0);
		this.tableLayoutPanelChartType.Controls.Add(this.chartTypePicker, 1, 1);
		this.tableLayoutPanelChartType.Location = new System.Drawing.Point(11, 34);
		this.tableLayoutPanelChartType.Name = "tableLayoutPanelChartType";
		this.tableLayoutPanelChartType.RowCount = 2;
		this.tableLayoutPanelChartType.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelChartType.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelChartType.Size = new System.Drawing.Size(296, 140);
		this.tableLayoutPanelChartType.TabIndex = 5;
		//
		// listBoxCategory
		//
		this.listBoxCategory.FormattingEnabled = true;
		this.listBoxCategory.Location = new System.Drawing.Point(3, 16);
		this.listBoxCategory.Name = "listBoxCategory";
		this.listBoxCategory.Size = new System.Drawing.Size(94, 121);
		this.listBoxCategory.TabIndex = 1;
		//
		// labelType
		//
		this.labelType.AutoSize = true;
		this.labelType.Location = new System.Drawing.Point(103, 0);
		this.labelType.Name = "labelType";
		this.labelType.Size = new System.Drawing.Size(34, 13);
		this.labelType.TabIndex = 2;
		this.labelType.Text = "&Type:";
		//
		// labelCategory
		//
		this.labelCategory.AutoSize = true;
		this.labelCategory.Location = new System.Drawing.Point(3, 0);
		this.labelCategory.Name = "labelCategory";
		this.labelCategory.Size = new System.Drawing.Size(52, 13);
		this.labelCategory.TabIndex = 0;
		this.labelCategory.Text = "&Category:";
		//
		// chartTypePicker
		//
		this.chartTypePicker.Location = new System.Drawing.Point(103, 16);
		this.chartTypePicker.Name = "chartTypePicker";
		this.chartTypePicker.Size = new System.Drawing.Size(190, 66);
		this.chartTypePicker.TabIndex = 3;
		this.chartTypePicker.Text = "chartTypePicker";
		//
		// PanelChartType
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.tableLayoutPanelMain);
		this.Name = "PanelChartType";
		this.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.ResumeLayout(false);
		this.tableLayoutPanelMain.PerformLayout();
		this.tableLayoutPanelChartType.ResumeLayout(false);
		this.tableLayoutPanelChartType.PerformLayout();
		this.ResumeLayout(false);
	}

	#endregion
}
