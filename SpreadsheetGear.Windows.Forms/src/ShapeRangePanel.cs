/*
 * Lays out placement, print, size and crop controls for a shape selection and hands them to two
 * binders that keep them in step. The binders exist only when the panel is built with
 * ShapeExplorerCategoryFlags.All. For any other flags every section is hidden and both binder
 * fields stay null. InvalidateControls refreshes whichever binders exist, and the Reset all button
 * forwards to the crop binder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SpreadsheetGear.Windows.Forms;

internal class ShapeRangePanel : PanelBase
{
    private PlacementBinder placementThingy;
    private PictureCropBinder sizeThingy;
    private System.ComponentModel.IContainer components;
    private TableLayoutPanel tableLayoutPanelMain;
    private LineLabel lineLabelPlacement;
    private TableLayoutPanel tableLayoutPanelPlacement;
    private ExplorerRadioButton radioButtonMove;
    private ExplorerRadioButton radioButtonMoveAndSize;
    private ExplorerRadioButton radioButtonFreeFloating;
    private LineLabel lineLabelOptions;
    private TableLayoutPanel tableLayoutPanelOptions;
    private ExplorerCheckBox checkBoxPrintObject;
    private LineLabel lineLabelSize;
    private TableLayoutPanel tableLayoutPanelSize;
    private Label labelWidth;
    private Label labelHeight;
    private NumericUpDown numericUpDownWidth;
    private NumericUpDown numericUpDownHeight;
    private LineLabel lineLabelCrop;
    private TableLayoutPanel tableLayoutPanelCrop;
    private NumericUpDown numericUpDownCropLeft;
    private Label labelCropLeft;
    private NumericUpDown numericUpDownCropTop;
    private Label labelCropTop;
    private NumericUpDown numericUpDownCropRight;
    private NumericUpDown numericUpDownCropBottom;
    private Label labelCropRight;
    private Label labelCropBottom;
    private Button buttonResetAll;

    public ShapeRangePanel()
        : this(null, ShapeExplorerCategoryFlags.All)
    {
    }

    /// <summary>
    /// InitializeComponent must run first, because ApplyLayout and the binders use the controls it
    /// creates.
    /// </summary>
    internal ShapeRangePanel(ExplorerWindow hWnd, ShapeExplorerCategoryFlags flags)
        : base(hWnd)
    {
        InitializeComponent();
        this.ApplyLayout();

        // Only the exact All value builds the binders. A partial flag set does not show a subset;
        // it hides all eight section labels and tables.
        if(flags == ShapeExplorerCategoryFlags.All)
        {
            // The move, move-and-size and free-floating buttons are passed as one list of three,
            // in that order, together with the print check box.
            List<ExplorerRadioButton> placementButtons = new List<ExplorerRadioButton>(3);
            placementButtons.Add(this.radioButtonMove);
            placementButtons.Add(this.radioButtonMoveAndSize);
            placementButtons.Add(this.radioButtonFreeFloating);
            this.placementThingy = new PlacementBinder(GetContext(), this, placementButtons, this.checkBoxPrintObject);

            this.sizeThingy = new PictureCropBinder(
                GetContext(),
                this,
                GetErrorProvider(),
                this.numericUpDownWidth,
                this.numericUpDownHeight,
                this.numericUpDownCropTop,
                this.numericUpDownCropBottom,
                this.numericUpDownCropLeft,
                this.numericUpDownCropRight,
                this.buttonResetAll,
                this.lineLabelCrop,
                this.tableLayoutPanelCrop);
        }
        else
        {
            this.lineLabelSize.Visible = false;
            this.tableLayoutPanelSize.Visible = false;
            this.lineLabelOptions.Visible = false;
            this.lineLabelPlacement.Visible = false;
            this.tableLayoutPanelPlacement.Visible = false;
            this.tableLayoutPanelCrop.Visible = false;
            this.tableLayoutPanelOptions.Visible = false;
            this.lineLabelCrop.Visible = false;
        }
    }

    internal override void InvalidateControls()
    {
        // Each binder is null-checked because neither one is created unless the flags are All.
        if(this.placementThingy != null)
            this.placementThingy.Refresh();

        if(this.sizeThingy != null)
            this.sizeThingy.Refresh();
    }

    internal override string Description
    {
        get
        {
            return "Select or enter formatting options";
        }
    }

    private void buttonResetAll_Click(object sender, EventArgs e)
    {
        // sizeThingy is null when the flags are not All, but then this button sits inside the
        // hidden crop table and cannot be clicked.
        this.sizeThingy.ResetAll(sender);
    }

    protected override void ApplyLayout()
    {
        // Runs after base.ApplyLayout, then gives all six numeric boxes a 3-pixel margin.
        base.ApplyLayout();
        System.Windows.Forms.Padding padding = new System.Windows.Forms.Padding(3);
        SetMargin(this.numericUpDownWidth, padding);
        SetMargin(this.numericUpDownHeight, padding);
        SetMargin(this.numericUpDownCropLeft, padding);
        SetMargin(this.numericUpDownCropTop, padding);
        SetMargin(this.numericUpDownCropRight, padding);
        SetMargin(this.numericUpDownCropBottom, padding);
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
    /// Main table rows: placement 0-1, size 3-4, crop 6-7, options 9-10, with 5-pixel spacers at
    /// rows 2, 5 and 8. The decimal int arrays give steps of 0.10 (value 10, scale 2) and, for
    /// height, 0.1 (value 1, scale 1). The sign bit in the crop minimums lets each crop box range
    /// from -2348 to 2348, while width and height keep the default minimum of 0.
    /// </summary>
    private void InitializeComponent()
    {
        this.tableLayoutPanelMain = new TableLayoutPanel();
        this.tableLayoutPanelCrop = new TableLayoutPanel();
        this.numericUpDownCropLeft = new NumericUpDown();
        this.labelCropLeft = new Label();
        this.numericUpDownCropTop = new NumericUpDown();
        this.labelCropTop = new Label();
        this.numericUpDownCropRight = new NumericUpDown();
        this.numericUpDownCropBottom = new NumericUpDown();
        this.labelCropRight = new Label();
        this.labelCropBottom = new Label();
        this.buttonResetAll = new Button();
        this.lineLabelCrop = new LineLabel();
        this.lineLabelPlacement = new LineLabel();
        this.tableLayoutPanelPlacement = new TableLayoutPanel();
        this.radioButtonMove = new ExplorerRadioButton();
        this.radioButtonMoveAndSize = new ExplorerRadioButton();
        this.radioButtonFreeFloating = new ExplorerRadioButton();
        this.lineLabelOptions = new LineLabel();
        this.tableLayoutPanelOptions = new TableLayoutPanel();
        this.checkBoxPrintObject = new ExplorerCheckBox();
        this.lineLabelSize = new LineLabel();
        this.tableLayoutPanelSize = new TableLayoutPanel();
        this.numericUpDownWidth = new NumericUpDown();
        this.labelWidth = new Label();
        this.numericUpDownHeight = new NumericUpDown();
        this.labelHeight = new Label();
        this.tableLayoutPanelMain.SuspendLayout();
        this.tableLayoutPanelCrop.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCropLeft)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCropTop)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCropRight)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCropBottom)).BeginInit();
        this.tableLayoutPanelPlacement.SuspendLayout();
        this.tableLayoutPanelOptions.SuspendLayout();
        this.tableLayoutPanelSize.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).BeginInit();
        this.SuspendLayout();

        this.tableLayoutPanelMain.ColumnCount = 1;
        this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelCrop, 0, 7);
        this.tableLayoutPanelMain.Controls.Add(this.lineLabelCrop, 0, 6);
        this.tableLayoutPanelMain.Controls.Add(this.lineLabelPlacement, 0, 0);
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelPlacement, 0, 1);
        this.tableLayoutPanelMain.Controls.Add(this.lineLabelOptions, 0, 9);
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelOptions, 0, 10);
        this.tableLayoutPanelMain.Controls.Add(this.lineLabelSize, 0, 3);
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelSize, 0, 4);
        this.tableLayoutPanelMain.Dock = DockStyle.Fill;
        this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
        this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
        this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
        this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
        this.tableLayoutPanelMain.RowCount = 11;
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
        this.tableLayoutPanelMain.TabIndex = 0;

        this.tableLayoutPanelCrop.AutoSize = true;
        this.tableLayoutPanelCrop.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelCrop.ColumnCount = 7;
        this.tableLayoutPanelCrop.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelCrop.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelCrop.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15F));
        this.tableLayoutPanelCrop.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelCrop.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelCrop.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15F));
        this.tableLayoutPanelCrop.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelCrop.Controls.Add(this.numericUpDownCropLeft, 0, 0);
        this.tableLayoutPanelCrop.Controls.Add(this.labelCropLeft, 0, 0);
        this.tableLayoutPanelCrop.Controls.Add(this.numericUpDownCropTop, 4, 0);
        this.tableLayoutPanelCrop.Controls.Add(this.labelCropTop, 3, 0);
        this.tableLayoutPanelCrop.Controls.Add(this.numericUpDownCropRight, 1, 1);
        this.tableLayoutPanelCrop.Controls.Add(this.numericUpDownCropBottom, 4, 1);
        this.tableLayoutPanelCrop.Controls.Add(this.labelCropRight, 0, 1);
        this.tableLayoutPanelCrop.Controls.Add(this.labelCropBottom, 3, 1);
        this.tableLayoutPanelCrop.Controls.Add(this.buttonResetAll, 6, 0);
        this.tableLayoutPanelCrop.Location = new System.Drawing.Point(11, 188);
        this.tableLayoutPanelCrop.Name = "tableLayoutPanelCrop";
        this.tableLayoutPanelCrop.RowCount = 2;
        this.tableLayoutPanelCrop.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelCrop.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelCrop.Size = new System.Drawing.Size(327, 55);
        this.tableLayoutPanelCrop.TabIndex = 7;

        this.numericUpDownCropLeft.DecimalPlaces = 2;
        this.numericUpDownCropLeft.Increment = new decimal(new int[] { 10, 0, 0, 131072 });
        this.numericUpDownCropLeft.Location = new System.Drawing.Point(41, 3);
        this.numericUpDownCropLeft.Maximum = new decimal(new int[] { 2348, 0, 0, 0 });
        this.numericUpDownCropLeft.Minimum = new decimal(new int[] { 2348, 0, 0, -2147483648 });
        this.numericUpDownCropLeft.Name = "numericUpDownCropLeft";
        this.numericUpDownCropLeft.Size = new System.Drawing.Size(60, 20);
        this.numericUpDownCropLeft.TabIndex = 1;

        this.labelCropLeft.Anchor = AnchorStyles.Left;
        this.labelCropLeft.AutoSize = true;
        this.labelCropLeft.Location = new System.Drawing.Point(3, 8);
        this.labelCropLeft.Name = "labelCropLeft";
        this.labelCropLeft.Size = new System.Drawing.Size(25, 13);
        this.labelCropLeft.TabIndex = 0;
        this.labelCropLeft.Text = "&Left";

        this.numericUpDownCropTop.DecimalPlaces = 2;
        this.numericUpDownCropTop.Increment = new decimal(new int[] { 10, 0, 0, 131072 });
        this.numericUpDownCropTop.Location = new System.Drawing.Point(168, 3);
        this.numericUpDownCropTop.Maximum = new decimal(new int[] { 2348, 0, 0, 0 });
        this.numericUpDownCropTop.Minimum = new decimal(new int[] { 2348, 0, 0, -2147483648 });
        this.numericUpDownCropTop.Name = "numericUpDownCropTop";
        this.numericUpDownCropTop.Size = new System.Drawing.Size(60, 20);
        this.numericUpDownCropTop.TabIndex = 3;

        this.labelCropTop.Anchor = AnchorStyles.Left;
        this.labelCropTop.AutoSize = true;
        this.labelCropTop.Location = new System.Drawing.Point(122, 8);
        this.labelCropTop.Name = "labelCropTop";
        this.labelCropTop.Size = new System.Drawing.Size(26, 13);
        this.labelCropTop.TabIndex = 2;
        this.labelCropTop.Text = "&Top";

        this.numericUpDownCropRight.DecimalPlaces = 2;
        this.numericUpDownCropRight.Increment = new decimal(new int[] { 10, 0, 0, 131072 });
        this.numericUpDownCropRight.Location = new System.Drawing.Point(41, 32);
        this.numericUpDownCropRight.Maximum = new decimal(new int[] { 2348, 0, 0, 0 });
        this.numericUpDownCropRight.Minimum = new decimal(new int[] { 2348, 0, 0, -2147483648 });
        this.numericUpDownCropRight.Name = "numericUpDownCropRight";
        this.numericUpDownCropRight.Size = new System.Drawing.Size(60, 20);
        this.numericUpDownCropRight.TabIndex = 5;

        this.numericUpDownCropBottom.DecimalPlaces = 2;
        this.numericUpDownCropBottom.Increment = new decimal(new int[] { 10, 0, 0, 131072 });
        this.numericUpDownCropBottom.Location = new System.Drawing.Point(168, 32);
        this.numericUpDownCropBottom.Maximum = new decimal(new int[] { 2348, 0, 0, 0 });
        this.numericUpDownCropBottom.Minimum = new decimal(new int[] { 2348, 0, 0, -2147483648 });
        this.numericUpDownCropBottom.Name = "numericUpDownCropBottom";
        this.numericUpDownCropBottom.Size = new System.Drawing.Size(60, 20);
        this.numericUpDownCropBottom.TabIndex = 6;

        this.labelCropRight.AutoSize = true;
        this.labelCropRight.Location = new System.Drawing.Point(3, 33);
        this.labelCropRight.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
        this.labelCropRight.Name = "labelCropRight";
        this.labelCropRight.Size = new System.Drawing.Size(32, 13);
        this.labelCropRight.TabIndex = 4;
        this.labelCropRight.Text = "&Right";

        this.labelCropBottom.AutoSize = true;
        this.labelCropBottom.Location = new System.Drawing.Point(122, 33);
        this.labelCropBottom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
        this.labelCropBottom.Name = "labelCropBottom";
        this.labelCropBottom.Size = new System.Drawing.Size(40, 13);
        this.labelCropBottom.TabIndex = 7;
        this.labelCropBottom.Text = "&Bottom";
        this.labelCropBottom.TextAlign = System.Drawing.ContentAlignment.BottomRight;

        this.buttonResetAll.AutoSize = true;
        this.buttonResetAll.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.buttonResetAll.Location = new System.Drawing.Point(249, 3);
        this.buttonResetAll.MinimumSize = new System.Drawing.Size(75, 0);
        this.buttonResetAll.Name = "buttonResetAll";
        this.buttonResetAll.Size = new System.Drawing.Size(75, 23);
        this.buttonResetAll.TabIndex = 8;
        this.buttonResetAll.Text = "Reset all";
        this.buttonResetAll.UseVisualStyleBackColor = true;
        this.buttonResetAll.Click += new EventHandler(this.buttonResetAll_Click);

        this.lineLabelCrop.Dock = DockStyle.Top;
        this.lineLabelCrop.Location = new System.Drawing.Point(11, 167);
        this.lineLabelCrop.Name = "lineLabelCrop";
        this.lineLabelCrop.Size = new System.Drawing.Size(458, 15);
        this.lineLabelCrop.TabIndex = 6;
        this.lineLabelCrop.TabStop = false;
        this.lineLabelCrop.Text = "Picture crop from";

        this.lineLabelPlacement.Dock = DockStyle.Top;
        this.lineLabelPlacement.Location = new System.Drawing.Point(11, 8);
        this.lineLabelPlacement.Name = "lineLabelPlacement";
        this.lineLabelPlacement.Size = new System.Drawing.Size(458, 15);
        this.lineLabelPlacement.TabIndex = 0;
        this.lineLabelPlacement.TabStop = false;
        this.lineLabelPlacement.Text = "Placement";

        this.tableLayoutPanelPlacement.AutoSize = true;
        this.tableLayoutPanelPlacement.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelPlacement.ColumnCount = 1;
        this.tableLayoutPanelPlacement.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelPlacement.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
        this.tableLayoutPanelPlacement.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
        this.tableLayoutPanelPlacement.Controls.Add(this.radioButtonMove, 0, 0);
        this.tableLayoutPanelPlacement.Controls.Add(this.radioButtonMoveAndSize, 0, 1);
        this.tableLayoutPanelPlacement.Controls.Add(this.radioButtonFreeFloating, 0, 2);
        this.tableLayoutPanelPlacement.Location = new System.Drawing.Point(11, 29);
        this.tableLayoutPanelPlacement.Name = "tableLayoutPanelPlacement";
        this.tableLayoutPanelPlacement.RowCount = 3;
        this.tableLayoutPanelPlacement.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelPlacement.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelPlacement.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelPlacement.Size = new System.Drawing.Size(171, 69);
        this.tableLayoutPanelPlacement.TabIndex = 1;

        this.radioButtonMove.AutoSize = true;
        this.radioButtonMove.Location = new System.Drawing.Point(3, 3);
        this.radioButtonMove.Name = "radioButtonMove";
        this.radioButtonMove.Size = new System.Drawing.Size(98, 17);
        this.radioButtonMove.TabIndex = 0;
        this.radioButtonMove.TabStop = true;
        this.radioButtonMove.Text = "&Move with cells";
        this.radioButtonMove.UseVisualStyleBackColor = true;

        this.radioButtonMoveAndSize.AutoSize = true;
        this.radioButtonMoveAndSize.Location = new System.Drawing.Point(3, 26);
        this.radioButtonMoveAndSize.Name = "radioButtonMoveAndSize";
        this.radioButtonMoveAndSize.Size = new System.Drawing.Size(140, 17);
        this.radioButtonMoveAndSize.TabIndex = 1;
        this.radioButtonMoveAndSize.TabStop = true;
        this.radioButtonMoveAndSize.Text = "Move and &size with cells";
        this.radioButtonMoveAndSize.UseVisualStyleBackColor = true;

        this.radioButtonFreeFloating.AutoSize = true;
        this.radioButtonFreeFloating.Location = new System.Drawing.Point(3, 49);
        this.radioButtonFreeFloating.Name = "radioButtonFreeFloating";
        this.radioButtonFreeFloating.Size = new System.Drawing.Size(165, 17);
        this.radioButtonFreeFloating.TabIndex = 2;
        this.radioButtonFreeFloating.TabStop = true;
        this.radioButtonFreeFloating.Text = "&Do not move or size with cells";
        this.radioButtonFreeFloating.UseVisualStyleBackColor = true;

        this.lineLabelOptions.Dock = DockStyle.Top;
        this.lineLabelOptions.Location = new System.Drawing.Point(11, 254);
        this.lineLabelOptions.Name = "lineLabelOptions";
        this.lineLabelOptions.Size = new System.Drawing.Size(458, 15);
        this.lineLabelOptions.TabIndex = 4;
        this.lineLabelOptions.TabStop = false;
        this.lineLabelOptions.Text = "Options";

        this.tableLayoutPanelOptions.AutoSize = true;
        this.tableLayoutPanelOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelOptions.ColumnCount = 1;
        this.tableLayoutPanelOptions.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelOptions.Controls.Add(this.checkBoxPrintObject, 0, 0);
        this.tableLayoutPanelOptions.Location = new System.Drawing.Point(11, 275);
        this.tableLayoutPanelOptions.Name = "tableLayoutPanelOptions";
        this.tableLayoutPanelOptions.RowCount = 1;
        this.tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelOptions.Size = new System.Drawing.Size(85, 23);
        this.tableLayoutPanelOptions.TabIndex = 5;

        this.checkBoxPrintObject.AutoSize = true;
        this.checkBoxPrintObject.Location = new System.Drawing.Point(3, 3);
        this.checkBoxPrintObject.Name = "checkBoxPrintObject";
        this.checkBoxPrintObject.Size = new System.Drawing.Size(79, 17);
        this.checkBoxPrintObject.TabIndex = 0;
        this.checkBoxPrintObject.Text = "&Print object";
        this.checkBoxPrintObject.UseVisualStyleBackColor = true;

        this.lineLabelSize.Dock = DockStyle.Top;
        this.lineLabelSize.Location = new System.Drawing.Point(11, 109);
        this.lineLabelSize.Name = "lineLabelSize";
        this.lineLabelSize.Size = new System.Drawing.Size(458, 15);
        this.lineLabelSize.TabIndex = 2;
        this.lineLabelSize.TabStop = false;
        this.lineLabelSize.Text = "Size";

        this.tableLayoutPanelSize.AutoSize = true;
        this.tableLayoutPanelSize.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelSize.ColumnCount = 5;
        this.tableLayoutPanelSize.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelSize.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelSize.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15F));
        this.tableLayoutPanelSize.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelSize.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelSize.Controls.Add(this.numericUpDownWidth, 0, 0);
        this.tableLayoutPanelSize.Controls.Add(this.labelWidth, 0, 0);
        this.tableLayoutPanelSize.Controls.Add(this.numericUpDownHeight, 4, 0);
        this.tableLayoutPanelSize.Controls.Add(this.labelHeight, 3, 0);
        this.tableLayoutPanelSize.Location = new System.Drawing.Point(11, 130);
        this.tableLayoutPanelSize.Name = "tableLayoutPanelSize";
        this.tableLayoutPanelSize.RowCount = 1;
        this.tableLayoutPanelSize.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelSize.Size = new System.Drawing.Size(232, 26);
        this.tableLayoutPanelSize.TabIndex = 3;

        this.numericUpDownWidth.DecimalPlaces = 2;
        this.numericUpDownWidth.Increment = new decimal(new int[] { 10, 0, 0, 131072 });
        this.numericUpDownWidth.Location = new System.Drawing.Point(44, 3);
        this.numericUpDownWidth.Maximum = new decimal(new int[] { 2348, 0, 0, 0 });
        this.numericUpDownWidth.Name = "numericUpDownWidth";
        this.numericUpDownWidth.Size = new System.Drawing.Size(60, 20);
        this.numericUpDownWidth.TabIndex = 1;

        this.labelWidth.Anchor = AnchorStyles.Left;
        this.labelWidth.AutoSize = true;
        this.labelWidth.Location = new System.Drawing.Point(3, 6);
        this.labelWidth.Name = "labelWidth";
        this.labelWidth.Size = new System.Drawing.Size(35, 13);
        this.labelWidth.TabIndex = 0;
        this.labelWidth.Text = "&Width";

        this.numericUpDownHeight.DecimalPlaces = 2;
        this.numericUpDownHeight.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        this.numericUpDownHeight.Location = new System.Drawing.Point(169, 3);
        this.numericUpDownHeight.Maximum = new decimal(new int[] { 2348, 0, 0, 0 });
        this.numericUpDownHeight.Name = "numericUpDownHeight";
        this.numericUpDownHeight.Size = new System.Drawing.Size(60, 20);
        this.numericUpDownHeight.TabIndex = 3;

        this.labelHeight.Anchor = AnchorStyles.Left;
        this.labelHeight.AutoSize = true;
        this.labelHeight.Location = new System.Drawing.Point(125, 6);
        this.labelHeight.Name = "labelHeight";
        this.labelHeight.Size = new System.Drawing.Size(38, 13);
        this.labelHeight.TabIndex = 2;
        this.labelHeight.Text = "&Height";

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.tableLayoutPanelMain);
        this.Name = "PanelShapeRange";
        this.Size = new System.Drawing.Size(480, 480);
        this.tableLayoutPanelMain.ResumeLayout(false);
        this.tableLayoutPanelMain.PerformLayout();
        this.tableLayoutPanelCrop.ResumeLayout(false);
        this.tableLayoutPanelCrop.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCropLeft)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCropTop)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCropRight)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCropBottom)).EndInit();
        this.tableLayoutPanelPlacement.ResumeLayout(false);
        this.tableLayoutPanelPlacement.PerformLayout();
        this.tableLayoutPanelOptions.ResumeLayout(false);
        this.tableLayoutPanelOptions.PerformLayout();
        this.tableLayoutPanelSize.ResumeLayout(false);
        this.tableLayoutPanelSize.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).EndInit();
        this.ResumeLayout(false);
    }
}
