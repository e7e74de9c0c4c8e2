/*
 * Builds a panel of three auto shape pickers, for basic shapes, arrows and flowchart, laid out in
 * a grid by InitializeComponent. The constructor styles each picker for its group and then wraps
 * it in its own AutoShapeTypeBinder that shares the panel's context. EnableDisableChildControls
 * refreshes all three binders together.
 */
using SpreadsheetGear;
using System.Windows.Forms;

internal partial class AutoShapeRangePanel : PanelBase
{
    AutoShapeTypeBinder groupPickerBasicShapes;
    AutoShapeTypeBinder groupPickerArrows;
    AutoShapeTypeBinder groupPickerFlowchart;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
    private System.Windows.Forms.Label labelBasicShapes;
    private AutoShapePicker autoShapePickerBasicShapes;
    private AutoShapePicker autoShapePickerFlowchart;
    private System.Windows.Forms.Label labelFlowchart;
    private System.Windows.Forms.Label labelArrows;
    private AutoShapePicker autoShapePickerArrows;

    public AutoShapeRangePanel() : this(null)
    {
    }

    /// <summary>
    /// If a non-null workbook set does not implement IPanelHost, this cast throws
    /// InvalidCastException. A null argument passes through the cast unchanged.
    /// </summary>
    internal AutoShapeRangePanel(IWorkbookSet workbookSet) : base((SpreadsheetGear.Windows.Forms.IPanelHost)workbookSet)
    {
        InitializeComponent();
        AdjustLayout();
        autoShapePickerBasicShapes.SetStyle(AutoShapeGroup.BasicShapes);
        autoShapePickerArrows.SetStyle(AutoShapeGroup.Arrows);
        autoShapePickerFlowchart.SetStyle(AutoShapeGroup.Flowchart);

        // The binders are created last because they take the pickers, and those fields stay null
        // until InitializeComponent has run.
        groupPickerBasicShapes = new AutoShapeTypeBinder(GetContext(), this, autoShapePickerBasicShapes);
        groupPickerArrows = new AutoShapeTypeBinder(GetContext(), this, autoShapePickerArrows);
        groupPickerFlowchart = new AutoShapeTypeBinder(GetContext(), this, autoShapePickerFlowchart);
    }

    internal override void EnableDisableChildControls()
    {
        groupPickerBasicShapes.Refresh();
        groupPickerArrows.Refresh();
        groupPickerFlowchart.Refresh();
    }

    internal override string AccessibleDescriptionPrivate { get { return "Select auto shape options"; } }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
                components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Three columns with a fixed 10-pixel gap in the middle, and five rows with a fixed 10-pixel
    /// gap at row 2, place basic shapes and arrows side by side above flowchart.
    /// </summary>
    private void InitializeComponent()
    {
        this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
        this.labelBasicShapes = new System.Windows.Forms.Label();
        this.autoShapePickerBasicShapes = new AutoShapePicker();
        this.labelFlowchart = new System.Windows.Forms.Label();
        this.autoShapePickerFlowchart = new AutoShapePicker();
        this.labelArrows = new System.Windows.Forms.Label();
        this.autoShapePickerArrows = new AutoShapePicker();
        this.tableLayoutPanelMain.SuspendLayout();
        this.SuspendLayout();
        //
        // tableLayoutPanelMain
        //
        this.tableLayoutPanelMain.AutoSize = true;
        this.tableLayoutPanelMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelMain.ColumnCount = 3;
        this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10f));
        this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelMain.Controls.Add(this.labelBasicShapes, 0, 0);
        this.tableLayoutPanelMain.Controls.Add(this.autoShapePickerBasicShapes, 0, 1);
        this.tableLayoutPanelMain.Controls.Add(this.labelArrows, 2, 0);
        this.tableLayoutPanelMain.Controls.Add(this.autoShapePickerArrows, 2, 1);
        this.tableLayoutPanelMain.Controls.Add(this.labelFlowchart, 0, 3);
        this.tableLayoutPanelMain.Controls.Add(this.autoShapePickerFlowchart, 0, 4);
        this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
        this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
        this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
        this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8);
        this.tableLayoutPanelMain.RowCount = 5;
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.Size = new System.Drawing.Size(334, 288);
        this.tableLayoutPanelMain.TabIndex = 0;
        //
        // labelBasicShapes
        //
        this.labelBasicShapes.AutoSize = true;
        this.labelBasicShapes.Location = new System.Drawing.Point(11, 8);
        this.labelBasicShapes.Name = "labelBasicShapes";
        this.labelBasicShapes.Size = new System.Drawing.Size(73, 13);
        this.labelBasicShapes.TabIndex = 0;
        this.labelBasicShapes.Text = "&Basic shapes:";
        //
        // autoShapePickerBasicShapes
        //
        this.autoShapePickerBasicShapes.Location = new System.Drawing.Point(11, 24);
        this.autoShapePickerBasicShapes.Name = "autoShapePickerBasicShapes";
        this.autoShapePickerBasicShapes.Size = new System.Drawing.Size(148, 112);
        this.autoShapePickerBasicShapes.TabIndex = 1;
        this.autoShapePickerBasicShapes.Text = "autoShapePickerBasicShapes1";
        //
        // labelArrows
        //
        this.labelArrows.AutoSize = true;
        this.labelArrows.Location = new System.Drawing.Point(175, 8);
        this.labelArrows.Name = "labelArrows";
        this.labelArrows.Size = new System.Drawing.Size(42, 13);
        this.labelArrows.TabIndex = 2;
        this.labelArrows.Text = "&Arrows:";
        //
        // autoShapePickerArrows
        //
        this.autoShapePickerArrows.Location = new System.Drawing.Point(175, 24);
        this.autoShapePickerArrows.Name = "autoShapePickerArrows";
        this.autoShapePickerArrows.Size = new System.Drawing.Size(148, 112);
        this.autoShapePickerArrows.TabIndex = 3;
        this.autoShapePickerArrows.Text = "autoShapePicker1";
        //
        // labelFlowchart
        //
        this.labelFlowchart.AutoSize = true;
        this.labelFlowchart.Location = new System.Drawing.Point(11, 149);
        this.labelFlowchart.Name = "labelFlowchart";
        this.labelFlowchart.Size = new System.Drawing.Size(56, 13);
        this.labelFlowchart.TabIndex = 4;
        this.labelFlowchart.Text = "&Flowchart:";
        //
        // autoShapePickerFlowchart
        //
        this.autoShapePickerFlowchart.Location = new System.Drawing.Point(11, 165);
        this.autoShapePickerFlowchart.Name = "autoShapePickerFlowchart";
        this.autoShapePickerFlowchart.Size = new System.Drawing.Size(148, 112);
        this.autoShapePickerFlowchart.TabIndex = 5;
        this.autoShapePickerFlowchart.Text = "autoShapePicker1";
        //
        // PanelShapeRangeAutoShape
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.tableLayoutPanelMain);
        this.Name = "PanelShapeRangeAutoShape";
        this.Size = new System.Drawing.Size(480, 480);
        this.tableLayoutPanelMain.ResumeLayout(false);
        this.tableLayoutPanelMain.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
}
