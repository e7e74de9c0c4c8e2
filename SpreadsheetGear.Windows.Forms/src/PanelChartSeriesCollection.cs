/*
 * Shows a heading line and a notes label with the steps for adding a series, placed in a
 * two-column-free table inside the host dialog given to the base class. InitializePanel and
 * OnPanelChanged are empty, so panel refreshes leave the designed controls unchanged.
 */
using SpreadsheetGear.Windows.Forms;
using System.Windows.Forms;

/// <summary>
/// Panel that only tells the user how to add a series; it has no inputs, so initializing and change
/// handling do nothing.
/// </summary>
partial class PanelChartSeriesCollection : PanelBase
{
	/// <summary>
	/// Chains to the internal constructor with no host dialog.
	/// </summary>
	public PanelChartSeriesCollection() : this(null) {}
	internal PanelChartSeriesCollection(AGoIPanelDialog panelHost) : base(panelHost)
	{
		InitializeComponent();
		// Runs after InitializeComponent, so the controls it may reach already exist.
		this.InitializeBehavior();
	}

	internal override void InitializePanel() {}
	internal override void OnPanelChanged(object sender) {}
	#region General Help: [PanelChartSeriesCollection.cs - General Help]
	/// <summary>
	/// Help text points at the context menu on the Series node, matching the steps shown in the
	/// notes label.
	/// </summary>
	internal override string LabelHelp { get { return @"Right click Series for available actions"; } }
	#endregion General Help: [PanelChartSeriesCollection.cs - General Help]

	protected override void Dispose( bool disposing )
	{
		// The designer container may stay null when no components were added to it.
		if( disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose( disposing );
	}

	#region Designer Methods (don't edit)
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
		this.labelNotes = new System.Windows.Forms.Label();
		this.lineLabelSeriesCollection = new LineLabel();
		this.tableLayoutPanelMain.SuspendLayout();
		this.SuspendLayout();
		// 
		// tableLayoutPanelMain
		// 
		this.tableLayoutPanelMain.ColumnCount = 1;
		this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelMain.Controls.Add(this.labelNotes, 0, 1);
		this.tableLayoutPanelMain.Controls.Add(this.lineLabelSeriesCollection, 0, 0);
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
		this.labelNotes.Text = "To Add a Series:\r\n\r\n  Right click on \"Series\",\r\n\r\n  Choose \"New Series\".\r\n\r\n  Set series options.";
		// 
		// lineLabelSeriesCollection
		// 
		this.lineLabelSeriesCollection.Dock = System.Windows.Forms.DockStyle.Top;
		this.lineLabelSeriesCollection.Location = new System.Drawing.Point(11, 8);
		this.lineLabelSeriesCollection.Name = "lineLabelSeriesCollection";
		this.lineLabelSeriesCollection.Size = new System.Drawing.Size(458, 15);
		this.lineLabelSeriesCollection.TabIndex = 0;
		this.lineLabelSeriesCollection.TabStop = false;
		this.lineLabelSeriesCollection.Text = "Series collection";
		// 
		// PanelChartSeriesCollection
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.tableLayoutPanelMain);
		this.Name = "PanelChartSeriesCollection";
		this.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.ResumeLayout(false);
		this.tableLayoutPanelMain.PerformLayout();
		this.ResumeLayout(false);

	}
	#endregion Designer Methods (don't edit)

	/// <summary>
	/// Stays null unless the designer adds components to it, which Dispose checks for.
	/// </summary>
	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
	private System.Windows.Forms.Label labelNotes;
	private LineLabel lineLabelSeriesCollection;
}
