/*
 * A PanelBase page for chart area options. Its only child is an empty table layout docked to fill
 * it, and it supplies an instruction text. InitializeComponent runs before InitializePanel, so the
 * layout already exists when base setup begins.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Advanced.Cells;

/// <summary>
/// Chart area panel with no controls of its own; refresh and apply do nothing.
/// </summary>
internal partial class ChartAreaPanel : PanelBase
{
	private IContainer components;
	private TableLayoutPanel tableLayoutPanelMain;
	public ChartAreaPanel()
		: this((PanelContext)null)
	{
	}

	/// <summary>
	/// The context may be null when built through the parameterless constructor.
	/// </summary>
	internal ChartAreaPanel(PanelContext context)
		: base(context)
	{
		InitializeComponent();
		InitializePanel();
	}

	internal override void RefreshControls()
	{
	}

	internal override void ApplyChange(object sender)
	{
	}

	internal override string InstructionText
	{
		get
		{
			return "Select chart area options";
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The 8, 5, 8, 8 padding insets the table from the panel's left, top, right and bottom edges.
	/// </summary>
	private void InitializeComponent()
	{
		tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
		SuspendLayout();
		tableLayoutPanelMain.ColumnCount = 1;
		tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
		tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
		tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
		tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
		tableLayoutPanelMain.RowCount = 1;
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
		tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
		tableLayoutPanelMain.TabIndex = 0;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.Controls.Add(tableLayoutPanelMain);
		base.Name = "PanelChartArea";
		base.Size = new System.Drawing.Size(480, 480);
		ResumeLayout(false);
	}
}
