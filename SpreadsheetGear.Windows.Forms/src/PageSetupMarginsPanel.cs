/*
 * Shows and edits one printable's page margins and centering options in a Windows Forms page setup
 * panel. SetPrintable stores the printable and refreshes. UpdateControls loads the six margins, or
 * fixed defaults, through one numeric validator per spin box, converting points into the user's
 * unit. OnSelectedChanged writes the edited control's value back in points to the IPageSetup
 * derived from the printable. OnShowing disables the panel when there is no printable and disables
 * the inner layout for charts. The print buttons hand the same printable to PrintItem. The
 * constructor must run InitializeComponent first, then InitializeMembers, then create the range
 * bindings.
 */
using SpreadsheetGear.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpreadsheetGear;

/// <summary>
/// Page setup dialog margins panel
/// </summary>
internal class PageSetupMarginsPanel : PanelBase
{
    /// <summary>
    /// Null until SetPrintable is called. Null means defaults are shown and edits are not stored.
    /// </summary>
    IPrintable printableObjectValue;

    /// <summary>
    /// Default constructor
    /// </summary>
    public PageSetupMarginsPanel() : this((ParentPanel)null)
    {
    }

    /// <summary>
    /// Constructor with a parent panel
    /// </summary>
    /// <param name="parent">The parent panel or null</param>
    internal PageSetupMarginsPanel(ParentPanel parent)
        : base(parent)
    {
        // The designer controls must exist before InitializeMembers and the range bindings use
        // them.
        InitializeComponent();
        this.InitializeMembers();
        // Each spin box gets its own validator. UpdateControls writes values only through SetValue
        // and OnSelectedChanged reads them only through GetValue, so all six bindings must exist
        // before UpdateControls first runs.
        this.validatorTopMargin = this.CreateRangeBinding(this.numericUpDownTopMargin, ValueValidator.RealPoint, 0d, 0d);
        this.validatorLeftMargin = this.CreateRangeBinding(this.numericUpDownLeftMargin, ValueValidator.RealPoint, 0d, 0d);
        this.validatorHeaderMargin = this.CreateRangeBinding(this.numericUpDownHeaderMargin, ValueValidator.RealPoint, 0d, 0d);
        this.validatorBottomMargin = this.CreateRangeBinding(this.numericUpDownBottomMargin, ValueValidator.RealPoint, 0d, 0d);
        this.validatorRightMargin = this.CreateRangeBinding(this.numericUpDownRightMargin, ValueValidator.RealPoint, 0d, 0d);
        this.validatorFooterMargin = this.CreateRangeBinding(this.numericUpDownFooterMargin, ValueValidator.RealPoint, 0d, 0d);
    }

    /// <summary>
    /// Called when panel is about to be shown
    /// </summary>
    internal override void OnShowing()
    {
        // The base call comes first so that base.Enabled holds the base class's decision before it
        // is combined with the printable checks below.
        base.OnShowing();
        // With no printable set the whole panel is disabled, whatever the base class decided.
        base.Enabled = base.Enabled && this.HasPageSetup();
        // The print buttons sit inside this layout panel, so for a chart they are disabled along
        // with the margin and centering controls.
        this.tableLayoutPanelMain.Enabled = base.Enabled && !(this.printableObjectValue is SpreadsheetGear.Charts.IChart);
    }

    /// <summary>
    /// Set the printable object we are controlling
    /// </summary>
    /// <param name="printable">The printable</param>
    internal void SetPrintable(IPrintable printable)
    {
        // Refreshes so the controls show the new object's values. Passing null falls back to the
        // default margins.
        this.printableObjectValue = printable;
        base.RefreshControls();
    }

    /// <summary>
    /// Update controls
    /// </summary>
    internal override void UpdateControls()
    {
        // Both branches below fill these locals, so the unit conversion and control updates after
        // the if block are shared by the real and the default values.
        double top;
        double left;
        double header;
        double bottom;
        double right;
        double footer;
        bool center_horiz;
        bool center_vert;
        if (this.HasPageSetup())
        {
            // Each read goes through the PageSetup property, which converts the printable again,
            // so this branch performs eight separate conversions of the same object.
            top = this.PageSetup.TopMargin;
            left = this.PageSetup.LeftMargin;
            header = this.PageSetup.HeaderMargin;
            bottom = this.PageSetup.BottomMargin;
            right = this.PageSetup.RightMargin;
            footer = this.PageSetup.FooterMargin;
            center_horiz = this.PageSetup.CenterHorizontally;
            center_vert = this.PageSetup.CenterVertically;
        }
        else
        {
            // Fallback when no printable is set, in points at 72 per inch: 54 is 0.75 inch top and
            // bottom, 50.4 is 0.7 inch left and right, and 21.6 is 0.3 inch for header and footer.
            top = bottom = 54;
            left = right = 50.4;
            header = footer = 21.6;
            center_horiz = center_vert = false;
        }
        // Margins are kept in points and shown in the user's chosen unit, so every value is
        // converted here. OnSelectedChanged converts the entered value back to points.
        this.validatorTopMargin.SetValue(SRResources.PointsToUnit(this.GetDocumentOptions(), top));
        // The document options are fetched again for every value, so all six boxes use whatever
        // unit the options hold at the moment of this refresh.
        this.validatorLeftMargin.SetValue(SRResources.PointsToUnit(this.GetDocumentOptions(), left));
        this.validatorHeaderMargin.SetValue(SRResources.PointsToUnit(this.GetDocumentOptions(), header));
        this.validatorBottomMargin.SetValue(SRResources.PointsToUnit(this.GetDocumentOptions(), bottom));
        this.validatorRightMargin.SetValue(SRResources.PointsToUnit(this.GetDocumentOptions(), right));
        this.validatorFooterMargin.SetValue(SRResources.PointsToUnit(this.GetDocumentOptions(), footer));
        // Setting Checked raises CheckedChanged when the value changes, so loading values also
        // runs checkBox_CheckedChanged.
        this.checkBoxCenterHorizontal.Checked = center_horiz;
        this.checkBoxCenterVertical.Checked = center_vert;
    }

    /// <summary>
    /// Called when value changed
    /// </summary>
    /// <param name="value">New value</param>
    internal override void OnSelectedChanged(object value)
    {
        // With no printable set, edits are dropped. The changed control is matched by reference,
        // so a control that is not listed below changes nothing.
        if (this.HasPageSetup())
        {
            // The margin branches read through the validator rather than the spin box and convert
            // back to points. The center options copy the checkbox state unchanged.
            if (value == this.numericUpDownTopMargin)
                this.PageSetup.TopMargin = this.UnitToPointsWithOptions(this.validatorTopMargin.GetValue());
            else if (value == this.numericUpDownLeftMargin)
                this.PageSetup.LeftMargin = this.UnitToPointsWithOptions(this.validatorLeftMargin.GetValue());
            else if (value == this.numericUpDownHeaderMargin)
                this.PageSetup.HeaderMargin = this.UnitToPointsWithOptions(this.validatorHeaderMargin.GetValue());
            else if (value == this.numericUpDownBottomMargin)
                this.PageSetup.BottomMargin = this.UnitToPointsWithOptions(this.validatorBottomMargin.GetValue());
            else if (value == this.numericUpDownRightMargin)
                this.PageSetup.RightMargin = this.UnitToPointsWithOptions(this.validatorRightMargin.GetValue());
            else if (value == this.numericUpDownFooterMargin)
                this.PageSetup.FooterMargin = this.UnitToPointsWithOptions(this.validatorFooterMargin.GetValue());
            else if (value == this.checkBoxCenterHorizontal)
                this.PageSetup.CenterHorizontally = this.checkBoxCenterHorizontal.Checked;
            else if (value == this.checkBoxCenterVertical)
                this.PageSetup.CenterVertically = this.checkBoxCenterVertical.Checked;
        }
    }

    /// <summary>
    /// Help text shown for this panel
    /// </summary>
    internal override string HelpText
    {
        get { return "Select or enter page setup options"; }
    }

    /// <summary>
    /// Returns true if dialog has a IPageSetup
    /// </summary>
    /// <returns>True if has IPageSetup</returns>
    private bool HasPageSetup()
    {
        // Only null is tested, so a chart printable counts as having a page setup here. Edits are
        // then still written back, even though OnShowing disables the inner layout for charts.
        return this.printableObjectValue != null;
    }

    /// <summary>
    /// Converts a value in the document options unit back to points
    /// </summary>
    /// <param name="value">Value in the chosen unit</param>
    /// <returns>Value in points</returns>
    private double UnitToPointsWithOptions(double value)
    {
        // The conversion is treated as a pure scale factor, so the inverse is a division by the
        // factor for one point. For example, if PointsToUnit gives 1/72 for one point, an entered
        // 0.75 becomes 0.75 / (1/72) = 54 points.
        return value / SRResources.PointsToUnit(this.GetDocumentOptions(), 1d);
    }

    /// <summary>
    /// Returns IPageSetup
    /// </summary>
    private IPageSetup PageSetup
    {
        // Converted again on each access. This is only used after HasPageSetup has returned true.
        get { return SRResources.ToPageSetup(this.printableObjectValue); }
    }

    /// <summary>
    /// Called when a check box changed
    /// </summary>
    /// <param name="sender">Sending object</param>
    /// <param name="e">Event arguments</param>
    private void checkBox_CheckedChanged(object sender, EventArgs e)
    {
        // The checkbox that changed is passed on as sender, and OnSelectedChanged identifies the
        // two center options by this same reference.
        this.RefreshValue(sender);
    }

    /// <summary>
    /// Called when print preview button clicked
    /// </summary>
    /// <param name="sender">Sending object</param>
    /// <param name="e">Event arguments</param>
    private void buttonPrintPreview_Click(object sender, EventArgs e)
    {
        // Preview and print differ only in the two flags passed to PrintItem. The printable may be
        // null here, though OnShowing disables these buttons in that case because they sit in the
        // main layout.
        this.PrintItem(this.printableObjectValue, true, false);
    }

    /// <summary>
    /// Called when print button clicked
    /// </summary>
    /// <param name="sender">Sending object</param>
    /// <param name="e">Event arguments</param>
    private void buttonPrint_Click(object sender, System.EventArgs e)
    {
        this.PrintItem(this.printableObjectValue, false, true);
    }

    /// <summary>
    /// Gives all six margin spin boxes the same 3 pixel margin. This is called from the constructor
    /// after InitializeComponent.
    /// </summary>
    protected override void InitializeMembers()
    {
        // The base initialization runs first, so the margins set below are applied after it and
        // take precedence.
        base.InitializeMembers();
        // Padding is a struct, so each SetMargin call receives its own copy of this 3 pixel value.
        System.Windows.Forms.Padding @padding = new System.Windows.Forms.Padding(3);
        this.SetMargin(this.numericUpDownTopMargin, @padding);
        this.SetMargin(this.numericUpDownLeftMargin, @padding);
        this.SetMargin(this.numericUpDownHeaderMargin, @padding);
        this.SetMargin(this.numericUpDownBottomMargin, @padding);
        this.SetMargin(this.numericUpDownRightMargin, @padding);
        this.SetMargin(this.numericUpDownFooterMargin, @padding);
    }

    /// <summary>
    /// Release resources
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // The designer code never assigns components, so it can be null here.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        // This runs whether or not disposing is true, so the base class always gets its own
        // disposal pass.
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
        this.tableLayoutPanelPrint = new System.Windows.Forms.TableLayoutPanel();
        this.buttonPrint = new System.Windows.Forms.Button();
        this.buttonPrintPreview = new System.Windows.Forms.Button();
        this.lineLabelMargins = new RightLine();
        this.lineLabelCenterOnPage = new RightLine();
        this.tableLayoutPanelMargins = new System.Windows.Forms.TableLayoutPanel();
        this.labelTop = new System.Windows.Forms.Label();
        this.labelLeft = new System.Windows.Forms.Label();
        this.labelRight = new System.Windows.Forms.Label();
        this.labelFooter = new System.Windows.Forms.Label();
        this.numericUpDownTopMargin = new System.Windows.Forms.NumericUpDown();
        this.numericUpDownLeftMargin = new System.Windows.Forms.NumericUpDown();
        this.numericUpDownRightMargin = new System.Windows.Forms.NumericUpDown();
        this.numericUpDownFooterMargin = new System.Windows.Forms.NumericUpDown();
        this.labelHeader = new System.Windows.Forms.Label();
        this.numericUpDownHeaderMargin = new System.Windows.Forms.NumericUpDown();
        this.labelBottom = new System.Windows.Forms.Label();
        this.numericUpDownBottomMargin = new System.Windows.Forms.NumericUpDown();
        this.tableLayoutPanelCenterOnPage = new System.Windows.Forms.TableLayoutPanel();
        this.checkBoxCenterHorizontal = new ExtendedCheckBox();
        this.checkBoxCenterVertical = new ExtendedCheckBox();
        this.tableLayoutPanelMain.SuspendLayout();
        this.tableLayoutPanelPrint.SuspendLayout();
        this.tableLayoutPanelMargins.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTopMargin)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLeftMargin)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRightMargin)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFooterMargin)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeaderMargin)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBottomMargin)).BeginInit();
        this.tableLayoutPanelCenterOnPage.SuspendLayout();
        this.SuspendLayout();
        // 
        // tableLayoutPanelMain
        // 
        this.tableLayoutPanelMain.ColumnCount = 3;
        this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
        this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelPrint, 2, 0);
        this.tableLayoutPanelMain.Controls.Add(this.lineLabelMargins, 0, 0);
        this.tableLayoutPanelMain.Controls.Add(this.lineLabelCenterOnPage, 0, 3);
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelMargins, 0, 1);
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelCenterOnPage, 0, 4);
        this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
        this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
        this.tableLayoutPanelMain.MinimumSize = new System.Drawing.Size(320, 220);
        this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
        this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
        this.tableLayoutPanelMain.RowCount = 5;
        this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
        this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
        this.tableLayoutPanelMain.TabIndex = 0;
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
        this.tableLayoutPanelMain.SetRowSpan(this.tableLayoutPanelPrint, 5);
        this.tableLayoutPanelPrint.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelPrint.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
        this.tableLayoutPanelPrint.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelPrint.Size = new System.Drawing.Size(86, 63);
        this.tableLayoutPanelPrint.TabIndex = 4;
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
        this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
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
        this.buttonPrintPreview.Click += new System.EventHandler(this.buttonPrintPreview_Click);
        // 
        // lineLabelMargins
        // 
        this.lineLabelMargins.Dock = System.Windows.Forms.DockStyle.Top;
        this.lineLabelMargins.Location = new System.Drawing.Point(11, 8);
        this.lineLabelMargins.Name = "lineLabelMargins";
        this.lineLabelMargins.Size = new System.Drawing.Size(361, 15);
        this.lineLabelMargins.TabIndex = 0;
        this.lineLabelMargins.TabStop = false;
        this.lineLabelMargins.Text = "Margins";
        // 
        // lineLabelCenterOnPage
        // 
        this.lineLabelCenterOnPage.Dock = System.Windows.Forms.DockStyle.Top;
        this.lineLabelCenterOnPage.Location = new System.Drawing.Point(11, 123);
        this.lineLabelCenterOnPage.Name = "lineLabelCenterOnPage";
        this.lineLabelCenterOnPage.Size = new System.Drawing.Size(361, 15);
        this.lineLabelCenterOnPage.TabIndex = 2;
        this.lineLabelCenterOnPage.TabStop = false;
        this.lineLabelCenterOnPage.Text = "Center printed pages";
        // 
        // tableLayoutPanelMargins
        // 
        this.tableLayoutPanelMargins.AutoSize = true;
        this.tableLayoutPanelMargins.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelMargins.ColumnCount = 5;
        this.tableLayoutPanelMargins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanelMargins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanelMargins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
        this.tableLayoutPanelMargins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanelMargins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanelMargins.Controls.Add(this.labelTop, 0, 0);
        this.tableLayoutPanelMargins.Controls.Add(this.labelLeft, 0, 1);
        this.tableLayoutPanelMargins.Controls.Add(this.labelRight, 3, 1);
        this.tableLayoutPanelMargins.Controls.Add(this.labelFooter, 3, 2);
        this.tableLayoutPanelMargins.Controls.Add(this.numericUpDownTopMargin, 1, 0);
        this.tableLayoutPanelMargins.Controls.Add(this.numericUpDownLeftMargin, 1, 1);
        this.tableLayoutPanelMargins.Controls.Add(this.numericUpDownRightMargin, 4, 1);
        this.tableLayoutPanelMargins.Controls.Add(this.numericUpDownFooterMargin, 4, 2);
        this.tableLayoutPanelMargins.Controls.Add(this.labelHeader, 3, 0);
        this.tableLayoutPanelMargins.Controls.Add(this.numericUpDownHeaderMargin, 4, 0);
        this.tableLayoutPanelMargins.Controls.Add(this.labelBottom, 0, 2);
        this.tableLayoutPanelMargins.Controls.Add(this.numericUpDownBottomMargin, 1, 2);
        this.tableLayoutPanelMargins.Location = new System.Drawing.Point(11, 29);
        this.tableLayoutPanelMargins.Name = "tableLayoutPanelMargins";
        this.tableLayoutPanelMargins.RowCount = 3;
        this.tableLayoutPanelMargins.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelMargins.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelMargins.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelMargins.Size = new System.Drawing.Size(241, 78);
        this.tableLayoutPanelMargins.TabIndex = 1;
        // 
        // labelTop
        // 
        this.labelTop.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelTop.AutoSize = true;
        this.labelTop.Location = new System.Drawing.Point(3, 6);
        this.labelTop.Name = "labelTop";
        this.labelTop.Size = new System.Drawing.Size(26, 13);
        this.labelTop.TabIndex = 0;
        this.labelTop.Text = "&Top";
        // 
        // labelLeft
        // 
        this.labelLeft.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelLeft.AutoSize = true;
        this.labelLeft.Location = new System.Drawing.Point(3, 32);
        this.labelLeft.Name = "labelLeft";
        this.labelLeft.Size = new System.Drawing.Size(25, 13);
        this.labelLeft.TabIndex = 4;
        this.labelLeft.Text = "&Left";
        // 
        // labelRight
        // 
        this.labelRight.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelRight.AutoSize = true;
        this.labelRight.Location = new System.Drawing.Point(130, 32);
        this.labelRight.Name = "labelRight";
        this.labelRight.Size = new System.Drawing.Size(32, 13);
        this.labelRight.TabIndex = 6;
        this.labelRight.Text = "&Right";
        // 
        // labelFooter
        // 
        this.labelFooter.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelFooter.AutoSize = true;
        this.labelFooter.Location = new System.Drawing.Point(130, 58);
        this.labelFooter.Name = "labelFooter";
        this.labelFooter.Size = new System.Drawing.Size(37, 13);
        this.labelFooter.TabIndex = 10;
        this.labelFooter.Text = "&Footer";
        // 
        // numericUpDownTopMargin
        // 
        this.numericUpDownTopMargin.DecimalPlaces = 2;
        this.numericUpDownTopMargin.Increment = new decimal(new int[] {
        25,
        0,
        0,
        131072});
        this.numericUpDownTopMargin.Location = new System.Drawing.Point(49, 3);
        this.numericUpDownTopMargin.Name = "numericUpDownTopMargin";
        this.numericUpDownTopMargin.Size = new System.Drawing.Size(60, 20);
        this.numericUpDownTopMargin.TabIndex = 1;
        // 
        // numericUpDownLeftMargin
        // 
        this.numericUpDownLeftMargin.DecimalPlaces = 2;
        this.numericUpDownLeftMargin.Increment = new decimal(new int[] {
        25,
        0,
        0,
        131072});
        this.numericUpDownLeftMargin.Location = new System.Drawing.Point(49, 29);
        this.numericUpDownLeftMargin.Name = "numericUpDownLeftMargin";
        this.numericUpDownLeftMargin.Size = new System.Drawing.Size(60, 20);
        this.numericUpDownLeftMargin.TabIndex = 5;
        // 
        // numericUpDownRightMargin
        // 
        this.numericUpDownRightMargin.DecimalPlaces = 2;
        this.numericUpDownRightMargin.Increment = new decimal(new int[] {
        25,
        0,
        0,
        131072});
        this.numericUpDownRightMargin.Location = new System.Drawing.Point(178, 29);
        this.numericUpDownRightMargin.Name = "numericUpDownRightMargin";
        this.numericUpDownRightMargin.Size = new System.Drawing.Size(60, 20);
        this.numericUpDownRightMargin.TabIndex = 7;
        // 
        // numericUpDownFooterMargin
        // 
        this.numericUpDownFooterMargin.DecimalPlaces = 2;
        this.numericUpDownFooterMargin.Increment = new decimal(new int[] {
        25,
        0,
        0,
        131072});
        this.numericUpDownFooterMargin.Location = new System.Drawing.Point(178, 55);
        this.numericUpDownFooterMargin.Name = "numericUpDownFooterMargin";
        this.numericUpDownFooterMargin.Size = new System.Drawing.Size(60, 20);
        this.numericUpDownFooterMargin.TabIndex = 11;
        // 
        // labelHeader
        // 
        this.labelHeader.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelHeader.AutoSize = true;
        this.labelHeader.Location = new System.Drawing.Point(130, 6);
        this.labelHeader.Name = "labelHeader";
        this.labelHeader.Size = new System.Drawing.Size(42, 13);
        this.labelHeader.TabIndex = 2;
        this.labelHeader.Text = "He&ader";
        // 
        // numericUpDownHeaderMargin
        // 
        this.numericUpDownHeaderMargin.DecimalPlaces = 2;
        this.numericUpDownHeaderMargin.Increment = new decimal(new int[] {
        25,
        0,
        0,
        131072});
        this.numericUpDownHeaderMargin.Location = new System.Drawing.Point(178, 3);
        this.numericUpDownHeaderMargin.Name = "numericUpDownHeaderMargin";
        this.numericUpDownHeaderMargin.Size = new System.Drawing.Size(60, 20);
        this.numericUpDownHeaderMargin.TabIndex = 3;
        // 
        // labelBottom
        // 
        this.labelBottom.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelBottom.AutoSize = true;
        this.labelBottom.Location = new System.Drawing.Point(3, 58);
        this.labelBottom.Name = "labelBottom";
        this.labelBottom.Size = new System.Drawing.Size(40, 13);
        this.labelBottom.TabIndex = 8;
        this.labelBottom.Text = "&Bottom";
        // 
        // numericUpDownBottomMargin
        // 
        this.numericUpDownBottomMargin.DecimalPlaces = 2;
        this.numericUpDownBottomMargin.Increment = new decimal(new int[] {
        25,
        0,
        0,
        131072});
        this.numericUpDownBottomMargin.Location = new System.Drawing.Point(49, 55);
        this.numericUpDownBottomMargin.Name = "numericUpDownBottomMargin";
        this.numericUpDownBottomMargin.Size = new System.Drawing.Size(60, 20);
        this.numericUpDownBottomMargin.TabIndex = 9;
        // 
        // tableLayoutPanelCenterOnPage
        // 
        this.tableLayoutPanelCenterOnPage.AutoSize = true;
        this.tableLayoutPanelCenterOnPage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelCenterOnPage.ColumnCount = 3;
        this.tableLayoutPanelCenterOnPage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanelCenterOnPage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.tableLayoutPanelCenterOnPage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanelCenterOnPage.Controls.Add(this.checkBoxCenterHorizontal, 0, 0);
        this.tableLayoutPanelCenterOnPage.Controls.Add(this.checkBoxCenterVertical, 2, 0);
        this.tableLayoutPanelCenterOnPage.Location = new System.Drawing.Point(11, 144);
        this.tableLayoutPanelCenterOnPage.Name = "tableLayoutPanelCenterOnPage";
        this.tableLayoutPanelCenterOnPage.RowCount = 1;
        this.tableLayoutPanelCenterOnPage.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelCenterOnPage.Size = new System.Drawing.Size(180, 23);
        this.tableLayoutPanelCenterOnPage.TabIndex = 3;
        // 
        // checkBoxCenterHorizontal
        // 
        this.checkBoxCenterHorizontal.AutoSize = true;
        this.checkBoxCenterHorizontal.Location = new System.Drawing.Point(3, 3);
        this.checkBoxCenterHorizontal.Name = "checkBoxCenterHorizontal";
        this.checkBoxCenterHorizontal.Size = new System.Drawing.Size(80, 17);
        this.checkBoxCenterHorizontal.TabIndex = 0;
        this.checkBoxCenterHorizontal.Text = "Hori&zontally";
        this.checkBoxCenterHorizontal.UseVisualStyleBackColor = true;
        this.checkBoxCenterHorizontal.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
        // 
        // checkBoxCenterVertical
        // 
        this.checkBoxCenterVertical.AutoSize = true;
        this.checkBoxCenterVertical.Location = new System.Drawing.Point(109, 3);
        this.checkBoxCenterVertical.Name = "checkBoxCenterVertical";
        this.checkBoxCenterVertical.Size = new System.Drawing.Size(68, 17);
        this.checkBoxCenterVertical.TabIndex = 1;
        this.checkBoxCenterVertical.Text = "&Vertically";
        this.checkBoxCenterVertical.UseVisualStyleBackColor = true;
        this.checkBoxCenterVertical.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
        // 
        // PageSetupMarginsPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.tableLayoutPanelMain);
        this.Name = "PanelPageSetupMargins";
        this.Size = new System.Drawing.Size(480, 480);
        this.tableLayoutPanelMain.ResumeLayout(false);
        this.tableLayoutPanelMain.PerformLayout();
        this.tableLayoutPanelPrint.ResumeLayout(false);
        this.tableLayoutPanelPrint.PerformLayout();
        this.tableLayoutPanelMargins.ResumeLayout(false);
        this.tableLayoutPanelMargins.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTopMargin)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLeftMargin)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRightMargin)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFooterMargin)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeaderMargin)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBottomMargin)).EndInit();
        this.tableLayoutPanelCenterOnPage.ResumeLayout(false);
        this.tableLayoutPanelCenterOnPage.PerformLayout();
        this.ResumeLayout(false);

    }
    #endregion

    private IContainer components;
    private TableLayoutPanel tableLayoutPanelMain;
    private RightLine lineLabelMargins;
    private RightLine lineLabelCenterOnPage;
    private TableLayoutPanel tableLayoutPanelPrint;
    private Button buttonPrint;
    private Button buttonPrintPreview;
    private TableLayoutPanel tableLayoutPanelMargins;
    private Label labelTop;
    private Label labelLeft;
    private Label labelRight;
    private Label labelFooter;
    /// <summary>
    /// Each margin spin box has two decimal places and steps by 0.25 in the displayed unit. Its
    /// value is read and written through the matching validator field below rather than directly.
    /// </summary>
    private NumericUpDown numericUpDownTopMargin;
    private NumericUpDown numericUpDownLeftMargin;
    private NumericUpDown numericUpDownRightMargin;
    private NumericUpDown numericUpDownFooterMargin;
    private Label labelHeader;
    private NumericUpDown numericUpDownHeaderMargin;
    private Label labelBottom;
    private NumericUpDown numericUpDownBottomMargin;
    private TableLayoutPanel tableLayoutPanelCenterOnPage;
    /// <summary>
    /// These validators are created in the constructor, not in InitializeComponent, and are the
    /// only path through which margin values move between the spin boxes and the page setup.
    /// </summary>
    private NumericValidator validatorTopMargin;
    private NumericValidator validatorLeftMargin;
    private NumericValidator validatorHeaderMargin;
    private NumericValidator validatorBottomMargin;
    private NumericValidator validatorRightMargin;
    private NumericValidator validatorFooterMargin;
    /// <summary>
    /// Both center checkboxes share one CheckedChanged handler, which is also raised when
    /// UpdateControls changes their state while loading values.
    /// </summary>
    private ExtendedCheckBox checkBoxCenterHorizontal;
    private ExtendedCheckBox checkBoxCenterVertical;
}
