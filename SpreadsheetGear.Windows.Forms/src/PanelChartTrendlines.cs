/*
 * Shows a fixed trendlines panel with a heading and a static note on adding a trendline from the
 * right-click menu. It has no editable controls, so UpdateControls and OnControlChanged are empty.
 * The panel supplies only its layout and help text.
 */
using SpreadsheetGear.Windows.Controls;
using SpreadsheetGear.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms;

internal partial class PanelChartTrendlines : PanelBase
{
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
	private Label labelNotes;
	private LineLabel lineLabelTrendlines;

	public PanelChartTrendlines() : this(null)
	{
	}

	internal PanelChartTrendlines(SpreadsheetControl spreadsheetControl) : base(spreadsheetControl)
	{
		InitializeComponent();
		InitializePanel();
	}

	override internal void UpdateControls() {}

	override internal void OnControlChanged(object sender) {}

	override internal string HelpText { get { return "Right click Trendlines for available actions"; } }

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
		this.labelNotes = new System.Windows.Forms.Label();
		this.lineLabelTrendlines = new LineLabel();
		this.tableLayoutPanelMain.SuspendLayout();
		this.SuspendLayout();
		//
		// tableLayoutPanelMain
		//
		this.tableLayoutPanelMain.ColumnCount = 1;
		this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelMain.Controls.Add(this.labelNotes, 0, 1);
		this.tableLayoutPanelMain.Controls.Add(this.lineLabelTrendlines, 0, 0);
		this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
		this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
		this.tableLayoutPanelMain.RowCount = 2;
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.TabIndex = 0;
		//
		// labelNotes
		//
		this.labelNotes.AutoSize = true;
		this.labelNotes.Location = new System.Drawing.Point(11, 29);
		this.labelNotes.Margin = new System.Windows.Forms.Padding(3);
		this.labelNotes.Name = "labelNotes";
		this.labelNotes.Size = new System.Drawing.Size(172, 91);
		this.labelNotes.TabIndex = 1;
		this.labelNotes.Text = "To Add a Trendline:\r\n\r\n  Right click on \"Trendlines\",\r\n\r\n  Choose \"New Trendline\"." +
			"\r\n\r\n  Set trendline options.";
		//
		// lineLabelTrendlines
		//
		this.lineLabelTrendlines.Dock = System.Windows.Forms.DockStyle.Top;
		this.lineLabelTrendlines.Location = new System.Drawing.Point(11, 8);
		this.lineLabelTrendlines.Name = "lineLabelTrendlines";
		this.lineLabelTrendlines.Size = new System.Drawing.Size(458, 15);
		this.lineLabelTrendlines.TabIndex = 0;
		this.lineLabelTrendlines.TabStop = false;
		this.lineLabelTrendlines.Text = "Trendlines";
		//
		// PanelChartTrendlines
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.tableLayoutPanelMain);
		this.Name = "PanelChartTrendlines";
		this.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.ResumeLayout(false);
		this.tableLayoutPanelMain.PerformLayout();
		this.ResumeLayout(false);
	}

	#endregion
}
