/*
 * Builds a panel of formatting controls for alignment, font, interior fill and number format, and
 * connects each group to the host's context through a binding object. The constructor lays out the
 * controls and then calls 鬈. It then takes one of two paths: with every category requested, it
 * creates the four option objects and their bindings; otherwise it hides all four groups. Later
 * calls to 鸩 push each option object into its binding.
 */
using 參 = SpreadsheetGear.參;
using 嚋 = SpreadsheetGear.嚋;
internal partial class FormatOptionsPanel : PanelBase {
    /// <summary>
    /// This field and the other three binding fields stay null when the constructor hides the
    /// groups, which is why 鸩 tests each one for null.
    /// </summary>
    private 袛.AlignmentBinding alignmentBinding;

    private 袛.FontBinding fontBinding;

    private 袛.FillBinding fillBinding;

    private 袛.EnumFilterGroup numberFormatBinding;

    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelAlignment;

    private System.Windows.Forms.ComboBox comboBoxHorizontal;

    private System.Windows.Forms.Label labelHorizontal;

    private System.Windows.Forms.Label labelVertical;

    private System.Windows.Forms.ComboBox comboBoxVertical;

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelFont;

    private System.Windows.Forms.ComboBox comboBoxFontSize;

    private System.Windows.Forms.Label labelFontSize;

    private System.Windows.Forms.ComboBox comboBoxFontStyle;

    private System.Windows.Forms.Label labelFontStyle;

    private System.Windows.Forms.Label labelFontName;

    private System.Windows.Forms.ComboBox comboBoxFontName;

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelInterior;

    private System.Windows.Forms.Label labelInteriorPattern;

    private System.Windows.Forms.Label labelInteriorPatternColor;

    private System.Windows.Forms.Label labelInteriorColor;

    private 鳅 patternPickerInterior;

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelNumberFormat;

    private System.Windows.Forms.Label labelFormatCategory;

    private System.Windows.Forms.Label labelFormat;

    private System.Windows.Forms.ComboBox comboBoxNumberFormatCategory;

    private System.Windows.Forms.ListBox listBoxFormat;

    private 錉 lineLabelAlignment;

    private 錉 lineLabelFont;

    private 錉 lineLabelInterior;

    private 錉 lineLabelNumberFormat;

    private ColorSwatchSource colorPickerInteriorColor;

    private ColorSwatchSource colorPickerInteriorPatternColor;

    /// <summary>
    /// Passes a null host and All, so a panel built this way shows and binds all four groups.
    /// </summary>
    public FormatOptionsPanel()
        : this(null, SpreadsheetGear.Windows.Forms.RangeExplorerCategoryFlags.All)
    { }

    internal FormatOptionsPanel(爂 host, SpreadsheetGear.Windows.Forms.RangeExplorerCategoryFlags categories)
        : base(host)
    {
        this.InitializeComponent();
        this.鬈();
        // Only the exact value All enables the groups. Any other value, including a partial set of
        // flags, hides all four sections rather than a subset.
        if (categories == SpreadsheetGear.Windows.Forms.RangeExplorerCategoryFlags.All)
        {
            this.cug = new 參.AlignmentOptions.__nbc987b8a2ef6c371173c3c4c(this.GetContext());
            this.cuh = new 唧.FontPanelOptions.FontOptions(this.GetContext());
            this.cui = new 嗙.IFillSource.InteriorOptions(this.GetContext());
            this.cuj = new 嚋.NumberFormatSource.NumberFormatOptions(this.GetContext());
            // The extra controls created inline here are not placed in this panel's layout; only
            // the combo boxes declared as fields appear on screen.
            this.alignmentBinding = new 袛.AlignmentBinding(this.GetContext(), this, this.GetErrorProvider(), this.comboBoxHorizontal, this.comboBoxVertical, new 荤(), new 荤(), new 荤(), new 荤(), new System.Windows.Forms.NumericUpDown(), new 茋(), new 茋(), new 茋());
            this.fontBinding = new 袛.FontBinding(this.GetContext(), this, this.labelFontName, this.labelFontSize, this.comboBoxFontName, this.comboBoxFontStyle, this.comboBoxFontSize, new System.Windows.Forms.ComboBox(), new ColorSwatchSource(), new 茋(), new 茋(), new 茋());
            this.fillBinding = new 袛.FillBinding(this.GetContext(), this, this.colorPickerInteriorColor.dit(), this.colorPickerInteriorPatternColor.dit(), this.patternPickerInterior.Grid(), true);
            this.numberFormatBinding = new 袛.EnumFilterGroup(this.GetContext(), this, this.GetErrorProvider(), this.comboBoxNumberFormatCategory, this.listBoxFormat, new System.Windows.Forms.TextBox(), new 茋());
            // Returning here skips the hiding steps below.
            return;
        }

        // Both the heading label and the table of each group are hidden, so no section remains
        // visible.
        this.lineLabelAlignment.Visible = false;
        this.lineLabelFont.Visible = false;
        this.lineLabelInterior.Visible = false;
        this.lineLabelNumberFormat.Visible = false;
        this.tableLayoutPanelAlignment.Visible = false;
        this.tableLayoutPanelFont.Visible = false;
        this.tableLayoutPanelInterior.Visible = false;
        this.tableLayoutPanelNumberFormat.Visible = false;
    }

    /// <summary>
    /// Copies each option object into its binding; a binding that is null is skipped, so this does
    /// nothing after the hidden path.
    /// </summary>
    internal override void 鸩()
    {
        if (this.alignmentBinding != null)
            this.alignmentBinding.SetAlignmentState(this.cug);
        if (this.fontBinding != null)
            this.fontBinding.SetFontState(this.cuh);
        if (this.fillBinding != null)
            this.fillBinding.SetFillState(this.cui);
        if (this.numberFormatBinding != null)
            this.numberFormatBinding.SetFormatState(this.cuj);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override string 骯()
        => "Select formatting options";

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// The main table has three columns: 50%, a 5-pixel gap and 50%. The left column stacks
    /// alignment (rows 0–1), font (3–4) and interior (6–7), with 5-pixel spacer rows at 2 and 5.
    /// Number format takes the right column, and its table spans rows 1–8. The last row is 100% and
    /// absorbs the spare height. Layout is suspended on every table while properties are set and
    /// resumed at the end, so the controls are not re-laid-out after each assignment.
    /// </summary>
    private void InitializeComponent()
    {
        this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
        this.lineLabelAlignment = new 錉();
        this.tableLayoutPanelAlignment = new System.Windows.Forms.TableLayoutPanel();
        this.labelHorizontal = new System.Windows.Forms.Label();
        this.labelVertical = new System.Windows.Forms.Label();
        this.comboBoxHorizontal = new System.Windows.Forms.ComboBox();
        this.comboBoxVertical = new System.Windows.Forms.ComboBox();
        this.lineLabelFont = new 錉();
        this.tableLayoutPanelFont = new System.Windows.Forms.TableLayoutPanel();
        this.comboBoxFontStyle = new System.Windows.Forms.ComboBox();
        this.labelFontName = new System.Windows.Forms.Label();
        this.labelFontStyle = new System.Windows.Forms.Label();
        this.comboBoxFontName = new System.Windows.Forms.ComboBox();
        this.labelFontSize = new System.Windows.Forms.Label();
        this.comboBoxFontSize = new System.Windows.Forms.ComboBox();
        this.tableLayoutPanelInterior = new System.Windows.Forms.TableLayoutPanel();
        this.labelInteriorColor = new System.Windows.Forms.Label();
        this.labelInteriorPatternColor = new System.Windows.Forms.Label();
        this.labelInteriorPattern = new System.Windows.Forms.Label();
        this.patternPickerInterior = new 鳅();
        this.colorPickerInteriorColor = new ColorSwatchSource();
        this.colorPickerInteriorPatternColor = new ColorSwatchSource();
        this.lineLabelInterior = new 錉();
        this.lineLabelNumberFormat = new 錉();
        this.tableLayoutPanelNumberFormat = new System.Windows.Forms.TableLayoutPanel();
        this.listBoxFormat = new System.Windows.Forms.ListBox();
        this.labelFormatCategory = new System.Windows.Forms.Label();
        this.labelFormat = new System.Windows.Forms.Label();
        this.comboBoxNumberFormatCategory = new System.Windows.Forms.ComboBox();
        this.tableLayoutPanelMain.SuspendLayout();
        this.tableLayoutPanelAlignment.SuspendLayout();
        this.tableLayoutPanelFont.SuspendLayout();
        this.tableLayoutPanelInterior.SuspendLayout();
        this.tableLayoutPanelNumberFormat.SuspendLayout();
        this.SuspendLayout();
        this.tableLayoutPanelMain.ColumnCount = 3;
        this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50f));
        this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5f));
        this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50f));
        this.tableLayoutPanelMain.Controls.Add(this.lineLabelAlignment, 0, 0);
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelAlignment, 0, 1);
        this.tableLayoutPanelMain.Controls.Add(this.lineLabelFont, 0, 3);
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelFont, 0, 4);
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelInterior, 0, 7);
        this.tableLayoutPanelMain.Controls.Add(this.lineLabelInterior, 0, 6);
        this.tableLayoutPanelMain.Controls.Add(this.lineLabelNumberFormat, 2, 0);
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelNumberFormat, 2, 1);
        this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
        this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
        this.tableLayoutPanelMain.MinimumSize = new System.Drawing.Size(280, 220);
        this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
        this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
        this.tableLayoutPanelMain.RowCount = 9;
        this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5f));
        this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5f));
        this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
        this.tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
        this.tableLayoutPanelMain.TabIndex = 0;
        this.lineLabelAlignment.Dock = System.Windows.Forms.DockStyle.Top;
        this.lineLabelAlignment.Location = new System.Drawing.Point(11, 8);
        this.lineLabelAlignment.Name = "lineLabelAlignment";
        this.lineLabelAlignment.Size = new System.Drawing.Size(223, 15);
        this.lineLabelAlignment.TabIndex = 0;
        this.lineLabelAlignment.TabStop = false;
        this.lineLabelAlignment.Text = "Alignment";
        this.tableLayoutPanelAlignment.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.tableLayoutPanelAlignment.AutoSize = true;
        this.tableLayoutPanelAlignment.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelAlignment.ColumnCount = 2;
        this.tableLayoutPanelAlignment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanelAlignment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
        this.tableLayoutPanelAlignment.Controls.Add(this.labelHorizontal, 0, 0);
        this.tableLayoutPanelAlignment.Controls.Add(this.labelVertical, 0, 1);
        this.tableLayoutPanelAlignment.Controls.Add(this.comboBoxHorizontal, 1, 0);
        this.tableLayoutPanelAlignment.Controls.Add(this.comboBoxVertical, 1, 1);
        this.tableLayoutPanelAlignment.Location = new System.Drawing.Point(11, 29);
        this.tableLayoutPanelAlignment.Name = "tableLayoutPanelAlignment";
        this.tableLayoutPanelAlignment.RowCount = 2;
        this.tableLayoutPanelAlignment.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelAlignment.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelAlignment.Size = new System.Drawing.Size(223, 54);
        this.tableLayoutPanelAlignment.TabIndex = 1;
        this.labelHorizontal.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelHorizontal.AutoSize = true;
        this.labelHorizontal.Location = new System.Drawing.Point(3, 7);
        this.labelHorizontal.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
        this.labelHorizontal.Name = "labelHorizontal";
        this.labelHorizontal.Size = new System.Drawing.Size(57, 13);
        this.labelHorizontal.TabIndex = 0;
        this.labelHorizontal.Text = "&Horizontal:";
        this.labelVertical.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelVertical.AutoSize = true;
        this.labelVertical.Location = new System.Drawing.Point(3, 34);
        this.labelVertical.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
        this.labelVertical.Name = "labelVertical";
        this.labelVertical.Size = new System.Drawing.Size(45, 13);
        this.labelVertical.TabIndex = 2;
        this.labelVertical.Text = "&Vertical:";
        this.comboBoxHorizontal.Dock = System.Windows.Forms.DockStyle.Fill;
        this.comboBoxHorizontal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxHorizontal.FormattingEnabled = true;
        this.comboBoxHorizontal.Location = new System.Drawing.Point(63, 3);
        this.comboBoxHorizontal.Name = "comboBoxHorizontal";
        this.comboBoxHorizontal.Size = new System.Drawing.Size(157, 21);
        this.comboBoxHorizontal.TabIndex = 1;
        this.comboBoxVertical.Dock = System.Windows.Forms.DockStyle.Fill;
        this.comboBoxVertical.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxVertical.FormattingEnabled = true;
        this.comboBoxVertical.Location = new System.Drawing.Point(63, 30);
        this.comboBoxVertical.Name = "comboBoxVertical";
        this.comboBoxVertical.Size = new System.Drawing.Size(157, 21);
        this.comboBoxVertical.TabIndex = 3;
        this.lineLabelFont.Dock = System.Windows.Forms.DockStyle.Top;
        this.lineLabelFont.Location = new System.Drawing.Point(11, 94);
        this.lineLabelFont.Name = "lineLabelFont";
        this.lineLabelFont.Size = new System.Drawing.Size(223, 15);
        this.lineLabelFont.TabIndex = 1;
        this.lineLabelFont.TabStop = false;
        this.lineLabelFont.Text = "Font";
        this.tableLayoutPanelFont.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.tableLayoutPanelFont.AutoSize = true;
        this.tableLayoutPanelFont.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelFont.ColumnCount = 3;
        this.tableLayoutPanelFont.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanelFont.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60f));
        this.tableLayoutPanelFont.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40f));
        this.tableLayoutPanelFont.Controls.Add(this.comboBoxFontStyle, 1, 1);
        this.tableLayoutPanelFont.Controls.Add(this.labelFontName, 0, 0);
        this.tableLayoutPanelFont.Controls.Add(this.labelFontStyle, 0, 1);
        this.tableLayoutPanelFont.Controls.Add(this.comboBoxFontName, 1, 0);
        this.tableLayoutPanelFont.Controls.Add(this.labelFontSize, 0, 2);
        this.tableLayoutPanelFont.Controls.Add(this.comboBoxFontSize, 1, 2);
        this.tableLayoutPanelFont.Location = new System.Drawing.Point(11, 115);
        this.tableLayoutPanelFont.Name = "tableLayoutPanelFont";
        this.tableLayoutPanelFont.RowCount = 3;
        this.tableLayoutPanelFont.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelFont.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelFont.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelFont.Size = new System.Drawing.Size(223, 81);
        this.tableLayoutPanelFont.TabIndex = 2;
        this.comboBoxFontStyle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.comboBoxFontStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxFontStyle.FormattingEnabled = true;
        this.comboBoxFontStyle.Location = new System.Drawing.Point(44, 30);
        this.comboBoxFontStyle.Name = "comboBoxFontStyle";
        this.comboBoxFontStyle.Size = new System.Drawing.Size(103, 21);
        this.comboBoxFontStyle.TabIndex = 3;
        this.labelFontName.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelFontName.AutoSize = true;
        this.labelFontName.Location = new System.Drawing.Point(3, 7);
        this.labelFontName.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
        this.labelFontName.Name = "labelFontName";
        this.labelFontName.Size = new System.Drawing.Size(38, 13);
        this.labelFontName.TabIndex = 0;
        this.labelFontName.Text = "&Name:";
        this.labelFontStyle.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelFontStyle.AutoSize = true;
        this.labelFontStyle.Location = new System.Drawing.Point(3, 34);
        this.labelFontStyle.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
        this.labelFontStyle.Name = "labelFontStyle";
        this.labelFontStyle.Size = new System.Drawing.Size(33, 13);
        this.labelFontStyle.TabIndex = 2;
        this.labelFontStyle.Text = "S&tyle:";
        this.tableLayoutPanelFont.SetColumnSpan(this.comboBoxFontName, 2);
        this.comboBoxFontName.Dock = System.Windows.Forms.DockStyle.Fill;
        this.comboBoxFontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxFontName.FormattingEnabled = true;
        this.comboBoxFontName.Location = new System.Drawing.Point(44, 3);
        this.comboBoxFontName.Name = "comboBoxFontName";
        this.comboBoxFontName.Size = new System.Drawing.Size(176, 21);
        this.comboBoxFontName.TabIndex = 1;
        this.labelFontSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelFontSize.AutoSize = true;
        this.labelFontSize.Location = new System.Drawing.Point(3, 61);
        this.labelFontSize.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
        this.labelFontSize.Name = "labelFontSize";
        this.labelFontSize.Size = new System.Drawing.Size(30, 13);
        this.labelFontSize.TabIndex = 4;
        this.labelFontSize.Text = "&Size:";
        this.comboBoxFontSize.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.comboBoxFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxFontSize.FormattingEnabled = true;
        this.comboBoxFontSize.Location = new System.Drawing.Point(44, 57);
        this.comboBoxFontSize.Name = "comboBoxFontSize";
        this.comboBoxFontSize.Size = new System.Drawing.Size(103, 21);
        this.comboBoxFontSize.TabIndex = 5;
        this.tableLayoutPanelInterior.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.tableLayoutPanelInterior.AutoSize = true;
        this.tableLayoutPanelInterior.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelInterior.ColumnCount = 2;
        this.tableLayoutPanelInterior.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanelInterior.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
        this.tableLayoutPanelInterior.Controls.Add(this.labelInteriorColor, 0, 0);
        this.tableLayoutPanelInterior.Controls.Add(this.labelInteriorPatternColor, 0, 1);
        this.tableLayoutPanelInterior.Controls.Add(this.labelInteriorPattern, 0, 2);
        this.tableLayoutPanelInterior.Controls.Add(this.patternPickerInterior, 1, 2);
        this.tableLayoutPanelInterior.Controls.Add(this.colorPickerInteriorColor, 1, 0);
        this.tableLayoutPanelInterior.Controls.Add(this.colorPickerInteriorPatternColor, 1, 1);
        this.tableLayoutPanelInterior.Location = new System.Drawing.Point(11, 228);
        this.tableLayoutPanelInterior.Name = "tableLayoutPanelInterior";
        this.tableLayoutPanelInterior.RowCount = 3;
        this.tableLayoutPanelInterior.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelInterior.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelInterior.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelInterior.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
        this.tableLayoutPanelInterior.Size = new System.Drawing.Size(223, 81);
        this.tableLayoutPanelInterior.TabIndex = 4;
        this.labelInteriorColor.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelInteriorColor.AutoSize = true;
        this.labelInteriorColor.Location = new System.Drawing.Point(3, 7);
        this.labelInteriorColor.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
        this.labelInteriorColor.Name = "labelInteriorColor";
        this.labelInteriorColor.Size = new System.Drawing.Size(34, 13);
        this.labelInteriorColor.TabIndex = 0;
        this.labelInteriorColor.Text = "&Color:";
        this.labelInteriorPatternColor.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelInteriorPatternColor.AutoSize = true;
        this.labelInteriorPatternColor.Location = new System.Drawing.Point(3, 34);
        this.labelInteriorPatternColor.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
        this.labelInteriorPatternColor.Name = "labelInteriorPatternColor";
        this.labelInteriorPatternColor.Size = new System.Drawing.Size(70, 13);
        this.labelInteriorPatternColor.TabIndex = 2;
        this.labelInteriorPatternColor.Text = "Pattern c&olor:";
        this.labelInteriorPattern.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelInteriorPattern.AutoSize = true;
        this.labelInteriorPattern.Location = new System.Drawing.Point(3, 61);
        this.labelInteriorPattern.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
        this.labelInteriorPattern.Name = "labelInteriorPattern";
        this.labelInteriorPattern.Size = new System.Drawing.Size(44, 13);
        this.labelInteriorPattern.TabIndex = 4;
        this.labelInteriorPattern.Text = "&Pattern:";
        this.patternPickerInterior.Location = new System.Drawing.Point(76, 57);
        this.patternPickerInterior.MinimumSize = new System.Drawing.Size(80, 21);
        this.patternPickerInterior.Name = "patternPickerInterior";
        this.patternPickerInterior.Size = new System.Drawing.Size(120, 21);
        this.patternPickerInterior.TabIndex = 5;
        this.colorPickerInteriorColor.Location = new System.Drawing.Point(76, 3);
        this.colorPickerInteriorColor.MinimumSize = new System.Drawing.Size(80, 21);
        this.colorPickerInteriorColor.Name = "colorPickerInteriorColor";
        this.colorPickerInteriorColor.Size = new System.Drawing.Size(120, 21);
        this.colorPickerInteriorColor.TabIndex = 1;
        this.colorPickerInteriorColor.Text = "themeColorPickerDropDown1";
        this.colorPickerInteriorPatternColor.Location = new System.Drawing.Point(76, 30);
        this.colorPickerInteriorPatternColor.MinimumSize = new System.Drawing.Size(80, 21);
        this.colorPickerInteriorPatternColor.Name = "colorPickerInteriorPatternColor";
        this.colorPickerInteriorPatternColor.Size = new System.Drawing.Size(120, 21);
        this.colorPickerInteriorPatternColor.TabIndex = 3;
        this.colorPickerInteriorPatternColor.Text = "themeColorPickerDropDown1";
        this.lineLabelInterior.Dock = System.Windows.Forms.DockStyle.Top;
        this.lineLabelInterior.Location = new System.Drawing.Point(11, 207);
        this.lineLabelInterior.Name = "lineLabelInterior";
        this.lineLabelInterior.Size = new System.Drawing.Size(223, 15);
        this.lineLabelInterior.TabIndex = 3;
        this.lineLabelInterior.TabStop = false;
        this.lineLabelInterior.Text = "Interior";
        this.lineLabelNumberFormat.Dock = System.Windows.Forms.DockStyle.Top;
        this.lineLabelNumberFormat.Location = new System.Drawing.Point(245, 8);
        this.lineLabelNumberFormat.Name = "lineLabelNumberFormat";
        this.lineLabelNumberFormat.Size = new System.Drawing.Size(224, 15);
        this.lineLabelNumberFormat.TabIndex = 5;
        this.lineLabelNumberFormat.TabStop = false;
        this.lineLabelNumberFormat.Text = "Number Format";
        this.tableLayoutPanelNumberFormat.ColumnCount = 2;
        this.tableLayoutPanelNumberFormat.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanelNumberFormat.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
        this.tableLayoutPanelNumberFormat.Controls.Add(this.listBoxFormat, 0, 2);
        this.tableLayoutPanelNumberFormat.Controls.Add(this.labelFormatCategory, 0, 0);
        this.tableLayoutPanelNumberFormat.Controls.Add(this.labelFormat, 0, 1);
        this.tableLayoutPanelNumberFormat.Controls.Add(this.comboBoxNumberFormatCategory, 1, 0);
        this.tableLayoutPanelNumberFormat.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanelNumberFormat.Location = new System.Drawing.Point(245, 29);
        this.tableLayoutPanelNumberFormat.Name = "tableLayoutPanelNumberFormat";
        this.tableLayoutPanelNumberFormat.RowCount = 3;
        this.tableLayoutPanelMain.SetRowSpan(this.tableLayoutPanelNumberFormat, 8);
        this.tableLayoutPanelNumberFormat.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelNumberFormat.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelNumberFormat.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
        this.tableLayoutPanelNumberFormat.Size = new System.Drawing.Size(224, 440);
        this.tableLayoutPanelNumberFormat.TabIndex = 6;
        this.tableLayoutPanelNumberFormat.SetColumnSpan(this.listBoxFormat, 2);
        this.listBoxFormat.Dock = System.Windows.Forms.DockStyle.Fill;
        this.listBoxFormat.FormattingEnabled = true;
        this.listBoxFormat.IntegralHeight = false;
        this.listBoxFormat.Location = new System.Drawing.Point(3, 49);
        this.listBoxFormat.Name = "listBoxFormat";
        this.listBoxFormat.ScrollAlwaysVisible = true;
        this.listBoxFormat.Size = new System.Drawing.Size(218, 388);
        this.listBoxFormat.TabIndex = 3;
        this.labelFormatCategory.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelFormatCategory.AutoSize = true;
        this.labelFormatCategory.Location = new System.Drawing.Point(3, 7);
        this.labelFormatCategory.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
        this.labelFormatCategory.Name = "labelFormatCategory";
        this.labelFormatCategory.Size = new System.Drawing.Size(52, 13);
        this.labelFormatCategory.TabIndex = 0;
        this.labelFormatCategory.Text = "C&ategory:";
        this.labelFormat.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelFormat.AutoSize = true;
        this.tableLayoutPanelNumberFormat.SetColumnSpan(this.labelFormat, 2);
        this.labelFormat.Location = new System.Drawing.Point(3, 33);
        this.labelFormat.Margin = new System.Windows.Forms.Padding(3, 6, 0, 0);
        this.labelFormat.Name = "labelFormat";
        this.labelFormat.Size = new System.Drawing.Size(42, 13);
        this.labelFormat.TabIndex = 2;
        this.labelFormat.Text = "&Format:";
        this.comboBoxNumberFormatCategory.Dock = System.Windows.Forms.DockStyle.Fill;
        this.comboBoxNumberFormatCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxNumberFormatCategory.FormattingEnabled = true;
        this.comboBoxNumberFormatCategory.Location = new System.Drawing.Point(58, 3);
        this.comboBoxNumberFormatCategory.Name = "comboBoxNumberFormatCategory";
        this.comboBoxNumberFormatCategory.Size = new System.Drawing.Size(163, 21);
        this.comboBoxNumberFormatCategory.TabIndex = 1;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.tableLayoutPanelMain);
        this.Name = "PanelRange";
        this.Size = new System.Drawing.Size(480, 480);
        this.tableLayoutPanelMain.ResumeLayout(false);
        this.tableLayoutPanelMain.PerformLayout();
        this.tableLayoutPanelAlignment.ResumeLayout(false);
        this.tableLayoutPanelAlignment.PerformLayout();
        this.tableLayoutPanelFont.ResumeLayout(false);
        this.tableLayoutPanelFont.PerformLayout();
        this.tableLayoutPanelInterior.ResumeLayout(false);
        this.tableLayoutPanelInterior.PerformLayout();
        this.tableLayoutPanelNumberFormat.ResumeLayout(false);
        this.tableLayoutPanelNumberFormat.PerformLayout();
        this.ResumeLayout(false);
    }
}
