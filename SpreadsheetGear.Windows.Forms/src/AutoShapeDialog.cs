/*
 * Shows a fixed-size dialog of auto shape types in three groups: basic shapes, arrows and
 * flowchart. Each picker gets its style and the same change handler. That handler stores the
 * chosen type and sets DialogResult to OK, which closes the dialog when it is shown modally.
 * Cancel or Escape closes it with Cancel instead. Callers read the choice afterwards through
 * GetSelectedShape or HasSelectedShape.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpreadsheetGear;
using SpreadsheetGear.Shapes;

/// <summary>
/// Use this dialog for user selection of an AutoShapeType constant.
/// </summary>
class AutoShapeDialog : Form
{
    private WorkbookContext _context;
    private AutoShapeType _autoShapeType;
    private IContainer components;
    private TableLayoutPanel tableLayoutPanelMain;
    private Label labelBasicShapes;
    private Label labelFlowchart;
    private AutoShapePicker autoShapePickerBasicShapes;
    private AutoShapePicker autoShapePickerFlowchart;
    private Button buttonCancel;
    private AutoShapePicker autoShapePickerArrows;
    private Label labelArrows;

    internal AutoShapeDialog(IWorkbookSet workbookSet)
    {
        _context = WorkbookContext.Get(workbookSet);
        InitializeComponent();

        RendererHelpers.AutoScaleForm(this);
        // Mixed marks "no choice", so HasSelectedShape stays false until a picker reports a
        // change, as after Cancel.
        _autoShapeType = AutoShapeType.Mixed;

        autoShapePickerBasicShapes.SetStyle(AutoShapePickerStyle.BasicShapes);
        autoShapePickerBasicShapes.AddChanged(autoShapePicker_Changed);

        autoShapePickerArrows.SetStyle(AutoShapePickerStyle.Arrows);
        autoShapePickerArrows.AddChanged(autoShapePicker_Changed);

        autoShapePickerFlowchart.SetStyle(AutoShapePickerStyle.Flowchart);
        autoShapePickerFlowchart.AddChanged(autoShapePicker_Changed);
    }

    internal AutoShapeType GetSelectedShape() { return _autoShapeType; }
    internal bool HasSelectedShape() { return GetSelectedShape() != AutoShapeType.Mixed; }
    private WorkbookContext Context { get { return _context; } }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        RendererHelpers.AutoScaleForm(Context, this, true);
    }

    private void autoShapePicker_Changed(object sender, EventArgs e)
    {
        // The sender is one of the three pickers, since this handler is registered only on them.
        var autoShapePicker = sender as AutoShapePicker;
        _autoShapeType = autoShapePicker.GetShapeType();
        // Only picker changes set OK, so an OK result means this handler ran and stored a type.
        this.DialogResult = System.Windows.Forms.DialogResult.OK;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        tableLayoutPanelMain = new TableLayoutPanel();
        buttonCancel = new Button();
        labelBasicShapes = new Label();
        autoShapePickerBasicShapes = new AutoShapePicker();
        labelArrows = new Label();
        autoShapePickerArrows = new AutoShapePicker();
        labelFlowchart = new Label();
        autoShapePickerFlowchart = new AutoShapePicker();
        tableLayoutPanelMain.SuspendLayout();
        SuspendLayout();
        //
        // tableLayoutPanelMain
        //
        tableLayoutPanelMain.AutoSize = true;
        tableLayoutPanelMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        tableLayoutPanelMain.ColumnCount = 3;
        tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10f));
        tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelMain.Controls.Add(buttonCancel, 2, 4);
        tableLayoutPanelMain.Controls.Add(labelBasicShapes, 0, 0);
        tableLayoutPanelMain.Controls.Add(autoShapePickerBasicShapes, 0, 1);
        tableLayoutPanelMain.Controls.Add(labelArrows, 2, 0);
        tableLayoutPanelMain.Controls.Add(autoShapePickerArrows, 2, 1);
        tableLayoutPanelMain.Controls.Add(labelFlowchart, 0, 3);
        tableLayoutPanelMain.Controls.Add(autoShapePickerFlowchart, 0, 4);
        tableLayoutPanelMain.Location = new Point(10, 10);
        tableLayoutPanelMain.Margin = new Padding(10);
        tableLayoutPanelMain.Name = "tableLayoutPanelMain";
        tableLayoutPanelMain.RowCount = 5;
        tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
        tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
        tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
        tableLayoutPanelMain.Size = new Size(318, 272);
        tableLayoutPanelMain.TabIndex = 0;
        //
        // buttonCancel
        //
        buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        buttonCancel.AutoSize = true;
        buttonCancel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        buttonCancel.Location = new Point(240, 246);
        buttonCancel.MinimumSize = new Size(75, 0);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new Size(75, 23);
        buttonCancel.TabIndex = 0;
        buttonCancel.Text = "Cancel";
        buttonCancel.UseVisualStyleBackColor = true;
        //
        // labelBasicShapes
        //
        labelBasicShapes.AutoSize = true;
        labelBasicShapes.Location = new Point(3, 0);
        labelBasicShapes.Name = "labelBasicShapes";
        labelBasicShapes.Size = new Size(73, 13);
        labelBasicShapes.TabIndex = 0;
        labelBasicShapes.Text = "&Basic shapes:";
        //
        // autoShapePickerBasicShapes
        //
        autoShapePickerBasicShapes.Location = new Point(3, 16);
        autoShapePickerBasicShapes.Name = "autoShapePickerBasicShapes";
        autoShapePickerBasicShapes.Size = new Size(148, 112);
        autoShapePickerBasicShapes.TabIndex = 1;
        autoShapePickerBasicShapes.Text = "autoShapePicker1";
        //
        // labelArrows
        //
        labelArrows.AutoSize = true;
        labelArrows.Location = new Point(167, 0);
        labelArrows.Name = "labelArrows";
        labelArrows.Size = new Size(42, 13);
        labelArrows.TabIndex = 2;
        labelArrows.Text = "&Arrows:";
        //
        // autoShapePickerArrows
        //
        autoShapePickerArrows.Location = new Point(167, 16);
        autoShapePickerArrows.Name = "autoShapePickerArrows";
        autoShapePickerArrows.Size = new Size(148, 112);
        autoShapePickerArrows.TabIndex = 3;
        autoShapePickerArrows.Text = "autoShapePicker1";
        //
        // labelFlowchart
        //
        labelFlowchart.AutoSize = true;
        labelFlowchart.Location = new Point(3, 141);
        labelFlowchart.Name = "labelFlowchart";
        labelFlowchart.Size = new Size(56, 13);
        labelFlowchart.TabIndex = 4;
        labelFlowchart.Text = "&Flowchart:";
        //
        // autoShapePickerFlowchart
        //
        autoShapePickerFlowchart.Location = new Point(3, 157);
        autoShapePickerFlowchart.Name = "autoShapePickerFlowchart";
        autoShapePickerFlowchart.Size = new Size(148, 112);
        autoShapePickerFlowchart.TabIndex = 5;
        autoShapePickerFlowchart.Text = "autoShapePicker2";
        //
        // AutoShapeDialog
        //
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        AutoSize = true;
        AutoSizeMode = AutoSizeMode.GrowAndShrink;
        CancelButton = buttonCancel;
        ClientSize = new Size(352, 315);
        Controls.Add(tableLayoutPanelMain);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "AutoShapeDialog";
        ShowIcon = false;
        ShowInTaskbar = false;
        Text = "Insert AutoShape";
        tableLayoutPanelMain.ResumeLayout(false);
        tableLayoutPanelMain.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
