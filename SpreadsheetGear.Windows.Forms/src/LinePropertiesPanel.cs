/*
 * Shows and edits the line format of the current shape selection: the line type (none, solid or
 * automatic) and, for a solid line, its color, transparency, dash style, weight and begin and end
 * arrowheads. BindSource must run first, because it stores the line source that every other method
 * reads. UpdateControls pulls the format from that source into the controls. Control events pass
 * their sender to RefreshValue, and ApplyChange uses the sender to decide which properties to flag
 * before it builds and executes a command from the source. UpdateControls fills initialSolidWeight
 * and allowClear, and later steps read them.
 */
using ArrowheadSizeIndex = ArrowheadSizeKind;
using ValueKind = SpreadsheetGear.Windows.Forms.NumericKind;
using ColorFormat = SpreadsheetGear.Shapes.ColorFormat;
using SpreadsheetGear.Windows.Forms;
using System;

internal partial class LinePropertiesPanel : PanelBase
{
    /// <summary>
    /// Wraps the weight box. UpdateControls writes the weight as text through it, and ApplyChange
    /// reads the number back with GetValue.
    /// </summary>
    private NumericValidator weightValidator;
    /// <summary>
    /// Filled by GetLineFormat on each UpdateControls. ApplyChange uses it as the weight when the
    /// Solid button raises the change, in place of the box's current value.
    /// </summary>
    private double initialSolidWeight;

    /// <summary>
    /// Also filled by GetLineFormat. It turns all eight arrowhead labels and pickers on or off
    /// together.
    /// </summary>
    private bool allowClear;

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelLineType;
    private DialogRadioButton radioButtonLineNoLine;
    private DialogRadioButton radioButtonLineSolid;
    private DialogRadioButton radioButtonLineAuto;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSolid;
    private System.Windows.Forms.TrackBar trackBarSolidTransparency;
    private System.Windows.Forms.Label labelSolidTransparency;
    private System.Windows.Forms.Label labelSolidColor;
    private LineLabel lineLabelSolidOptions;
    private ColorSwatchSource colorPickerSolid;
    private System.Windows.Forms.Label labelSolidWeight;
    private System.Windows.Forms.NumericUpDown numericUpDownSolidWeight;
    private DashStylePicker dashStylePicker;
    private System.Windows.Forms.Label labelDashStyle;
    private System.Windows.Forms.Label labelEndArrowheadSize;
    private System.Windows.Forms.Label labelBeginArrowheadArrowType;
    private System.Windows.Forms.Label labelBeginArrowheadSize;
    private System.Windows.Forms.Label labelEndArrowheadType;
    private ArrowheadStylePicker beginArrowheadStylePicker;
    private ArrowheadStylePicker endArrowheadStylePicker;
    private ArrowheadSizePicker beginArrowheadSizePicker;
    private ArrowheadSizePicker endArrowheadSizePicker;

    /// <summary>
    /// Passes a null context to the constructor below.
    /// </summary>
    public LinePropertiesPanel()
        : this(null)
    {
    }

    /// <summary>
    /// InitializeComponent must come first, because the later steps use the controls it creates.
    /// The weight validator is created last, once the numeric box exists.
    /// </summary>
    internal LinePropertiesPanel(DialogueContext context)
        : base(context)
    {
        InitializeComponent();
        InitializeComponentInternal();

        // The solid color picker is set to non-italic and without a no-color entry.
        colorPickerSolid.IsItalic = false;
        colorPickerSolid.SetAllowNoColor(false);

        // The weight box goes through this validator. The panel reads the weight from the
        // validator and writes it through the validator, not the control.
        weightValidator = CreateRangeBinding(numericUpDownSolidWeight, ValueKind.Decimal, 0d, 0d);
    }

    internal override void UpdateEnabledState()
    {
        // Requires BindSource to have run first, since lineSource is only set there.
        Enabled = lineSource.IsEditable();
    }

    /// <summary>
    /// Stores the source and then refreshes the panel, so a source with no Automatic support never
    /// shows that button, even for the first load.
    /// </summary>
    internal void BindSource(ShapeLineSource source)
    {
        lineSource = source;
        // The Automatic choice is hidden for sources that do not support it.
        radioButtonLineAuto.Visible = source.SupportsAutomatic();
        UpdatePanel();
    }

    /// <summary>
    /// Gives the arrowhead pickers a worksheet to draw against. It is null when the active
    /// validator reports no worksheet.
    /// </summary>
    private SpreadsheetGear.IWorksheet ActiveWorksheet
    {
        get
        {
            if (!GetActiveValidator().HasWorksheet())
                return null;
            return GetActiveValidator().GetWorksheet();
        }
    }

    /// <summary>
    /// Works out one line type from the format. Only the Solid case loads the detail pickers, so
    /// for the other types they keep whatever they held before, hidden with the solid options.
    /// </summary>
    internal override void UpdateControls()
    {
        LineChoice type = LineChoice.Unknown;
        SpreadsheetGear.Shapes.ILineFormat lineFormat = default(SpreadsheetGear.Shapes.ILineFormat);
        bool isAutomatic = default(bool), supportsAppearance = default(bool);

        if (lineSource.HasSelection())
        {
            // Fills lineFormat, initialSolidWeight and allowClear by reference. initialSolidWeight
            // is later used when the user switches to Solid.
            lineSource.GetLineFormat(ref lineFormat, ref initialSolidWeight, ref isAutomatic, ref supportsAppearance, ref allowClear);
            // Without appearance support, or without a selection, the type stays Unknown and every
            // radio button is disabled.
            if (supportsAppearance)
            {
                // Automatic is tested before Visible, so an automatic line counts as Automatic
                // even when it is visible.
                if (isAutomatic)
                    type = LineChoice.Automatic;
                else if (lineFormat.Visible)
                {
                    type = LineChoice.Solid;

                    // The foreground color is unwrapped from its adapter so the color picker
                    // receives a ColorFormat. The scheme-color flag decides between selecting it
                    // and clearing the picker.
                    var sc = lineFormat.ForeColor;
                    var color = ((ColorFormatAdapter)sc).GetColorFormat();
                    bool schemeColorDefined = sc.SchemeColorDefined;
                    var dashStyle = lineFormat.DashStyle;
                    // Dash style is always treated as defined here, so the picker always gets the
                    // line's style.
                    bool dashStyleDefined = true;
                    var transparency = lineFormat.Transparency;
                    bool transparencyDefined = lineFormat.TransparencyDefined;
                    var weight = lineFormat.Weight;
                    bool weightDefined = lineFormat.WeightDefined;


                    // Setup controls
                    HandleSetColorFormatColor(this.colorPickerSolid, color , schemeColorDefined );
                    HandleSetLineDashStyle(dashStylePicker, dashStyle, dashStyleDefined);
                    // As with dash style, arrowhead styles and sizes are always treated as
                    // defined.
                    bool arrowStylesDefined = true;
                    HandleSetArrowheadStyle(beginArrowheadStylePicker, lineFormat.BeginArrowheadStyle, arrowStylesDefined);
                    HandleSetArrowheadStyle(endArrowheadStylePicker, lineFormat.EndArrowheadStyle, arrowStylesDefined);
                    bool arrowSizesDefined = true;
                    HandleSetArrowheadSize(beginArrowheadSizePicker, lineFormat.BeginArrowheadStyle, lineFormat.BeginArrowheadLength, lineFormat.BeginArrowheadWidth, arrowSizesDefined);
                    HandleSetArrowheadSize(endArrowheadSizePicker, lineFormat.EndArrowheadStyle, lineFormat.EndArrowheadLength, lineFormat.EndArrowheadWidth, arrowSizesDefined);                       
                    HandleSetTrackBarLevel(trackBarSolidTransparency, transparency, transparencyDefined);
                    // The weight goes in as text through the validator. UpdateControl then runs
                    // once that text has been set.
                    HandleSetNumericUpDownLevel(weightValidator, weight, weightDefined);
                    weightValidator.UpdateControl();
                }
                else
                    type = LineChoice.NoLine;
            }
        }

        // All three radio buttons are set before the layout update, because that update reads
        // SelectedChoice to show or hide the solid options.
        bool enabled = type != LineChoice.Unknown;
        DialogHelper.SetRadioChecked(radioButtonLineNoLine, type == LineChoice.NoLine, enabled);
        DialogHelper.SetRadioChecked(radioButtonLineSolid, type == LineChoice.Solid, enabled);
        DialogHelper.SetRadioChecked(radioButtonLineAuto, type == LineChoice.Automatic, enabled);
        HandleSetRadioButtonsEnabledState();
        // Runs after the pickers are loaded so the dash and arrowhead previews use the current
        // line color.
        HandleSetComboBoxColors();
    }

    /// <summary>
    /// Returns without a command when nothing is selected. With no radio button checked, the type
    /// is Unknown: no case in the switch runs, but the command is still created and executed.
    /// </summary>
    internal override void ApplyChange(object sender)
    {
        if (!lineSource.HasSelection())
            return;

        SpreadsheetGear.Commands.Command command;
        LineCommandBatch operation;
        lineSource.CreateCommand(out command, out operation);

        var choiceType = SelectedChoice;

        switch (choiceType)
        {
            case LineChoice.Automatic:
                operation.SetAutomatic();
                break;
            case LineChoice.NoLine:
                operation.SetNoLine();
                break;
            case LineChoice.Solid:
                // Starts with no flags. Each branch below adds only the flags for the properties
                // this change is meant to write.
                var originalChangeState = ContextChanges.None;
                // The color comes from the picker's Fill. HandleSetComboBoxColors uses the same
                // picker's Outline for the previews.
                ColorFormat originalColor = colorPickerSolid.Fill;
                var dashStyle = dashStylePicker.SelectedLineDashStyle;
                // The track bar runs from 0 to 100, so 40 becomes a transparency of 0.4.
                var transparency = (double)trackBarSolidTransparency.Value / 100;
                // Read from the validator, so the value is whatever it parsed from the box rather
                // than the control's own Value.
                var weight = weightValidator.GetValue();

                var beginArrowheadStyle = beginArrowheadStylePicker.HeadStyle;
                var endArrowheadStyle = endArrowheadStylePicker.HeadStyle;
                var beginArrowheadSize = beginArrowheadSizePicker.ArrowheadSize;
                var endArrowheadSize = endArrowheadSizePicker.ArrowheadSize;
                // Choosing Solid resets transparency to 0 and weight to the weight read from the
                // line, and marks color and dash only when those pickers hold a selection. Any
                // other sender marks just the one property it edits.
                if (sender == radioButtonLineSolid)
                {
                    transparency = 0;
                    weight = initialSolidWeight;
                    originalChangeState |= ContextChanges.SetTransparency | ContextChanges.SetWeight;
                    if (colorPickerSolid.HasSelection())
                        originalChangeState |= ContextChanges.SetColor;
                    if (dashStylePicker.HasSelection())
                        originalChangeState |= ContextChanges.SetLineDash;
                }
                else if (sender == colorPickerSolid)
                    originalChangeState |= ContextChanges.SetColor;
                else if (sender == dashStylePicker)
                    originalChangeState |= ContextChanges.SetLineDash;
                else if (sender == trackBarSolidTransparency)
                    originalChangeState |= ContextChanges.SetTransparency;
                else if (sender == numericUpDownSolidWeight)
                    originalChangeState |= ContextChanges.SetWeight;
                else if (sender == beginArrowheadStylePicker)
                    originalChangeState |= ContextChanges.SetBeginArrowheadStyle;
                else if (sender == beginArrowheadSizePicker)
                    originalChangeState |= ContextChanges.SetBeginArrowheadSize;
                else if (sender == endArrowheadStylePicker)
                    originalChangeState |= ContextChanges.SetEndArrowheadStyle;
                else if (sender == endArrowheadSizePicker)
                    originalChangeState |= ContextChanges.SetEndArrowheadSize;

                // Only the properties flagged in originalChangeState are meant to change. The
                // other values are passed along but carry no change flag.
                operation.Apply(originalChangeState, originalColor, dashStyle, transparency, weight);
                // Arrowhead style and size are always passed, whatever control raised the change.
                operation.Apply(beginArrowheadStyle, beginArrowheadSize, endArrowheadStyle, endArrowheadSize);

                break;
        }

        // When the command is not executed, the panel is reloaded so the controls match the line
        // again.
        if (!ExecuteCommand(command))
            UpdatePanel();
    }

    internal override string Description
    {
        get { return "Select line options"; }
    }

    /// <summary>
    /// Checks the buttons in a fixed order: None, then Solid, then Automatic. The first checked one
    /// wins, and Unknown comes back when none is checked.
    /// </summary>
    private LineChoice SelectedChoice
    {
        get
        {
            if (radioButtonLineNoLine.Checked)
                return LineChoice.NoLine;
            if (radioButtonLineSolid.Checked)
                return LineChoice.Solid;
            if (radioButtonLineAuto.Checked)
                return LineChoice.Automatic;
            return LineChoice.Unknown;
        }
    }

    /// <summary>
    /// Shows the solid options only while Solid is checked, and sets the arrowhead controls from
    /// allowClear. The radio buttons themselves are not touched here.
    /// </summary>
    private void HandleSetRadioButtonsEnabledState()
    {
        // Layout is suspended so the visibility and enabled changes cause only one relayout.
        tableLayoutPanelMain.SuspendLayout();
        tableLayoutPanelSolid.Visible = SelectedChoice == LineChoice.Solid;
        // The arrowhead controls follow allowClear as reported by the line source, independent of
        // the line type.
        labelBeginArrowheadArrowType.Enabled = allowClear;
        labelBeginArrowheadSize.Enabled = allowClear;
        labelEndArrowheadType.Enabled = allowClear;
        labelEndArrowheadSize.Enabled = allowClear;
        beginArrowheadStylePicker.Enabled = allowClear;
        beginArrowheadSizePicker.Enabled = allowClear;
        endArrowheadStylePicker.Enabled = allowClear;
        endArrowheadSizePicker.Enabled = allowClear;
        tableLayoutPanelMain.ResumeLayout();
    }

    /// <summary>
    /// autoOverride carries the "defined" flag. When it is false, the picker is left with no
    /// selection.
    /// </summary>
    private void HandleSetColorFormatColor(ColorSwatchSource colorPicker, ColorFormat color, bool autoOverride)
    {
        var colorSelector = colorPicker.GetColorSelector();
        // The scheme is loaded before choosing a color, so scheme colors can be matched. An
        // undefined color clears the selection instead.
        colorSelector.SetSelectedColor((ColorScheme)GetActiveValidator().GetColorScheme(), true);
        if (autoOverride)
            colorSelector.SetSelectedSpreadsheetColor(color);
        else
            colorSelector.ClearSelection();
    }

    private void HandleSetLineDashStyle(DashStylePicker picker, SpreadsheetGear.Shapes.LineDashStyle dashStyle, bool autoOverride)
    {
        if (autoOverride)
            picker.SelectedLineDashStyle = dashStyle;
        else
            picker.ClearSelection();
    }

    /// <summary>
    /// autoOverride false clears the picker rather than choosing a default style.
    /// </summary>
    private void HandleSetArrowheadStyle(ArrowheadStylePicker picker, SpreadsheetGear.Shapes.ArrowheadStyle style, bool autoOverride)
    {
        // Set before the style so the preview draws against the current worksheet, which may be
        // null.
        picker.Worksheet = ActiveWorksheet;
        if (autoOverride)
            picker.HeadStyle = style;
        else
            picker.ClearSelection();
    }

    private void HandleSetArrowheadSize(ArrowheadSizePicker picker, SpreadsheetGear.Shapes.ArrowheadStyle style, SpreadsheetGear.Shapes.ArrowheadLength length, SpreadsheetGear.Shapes.ArrowheadWidth width, bool autoOverride)
    {
        // Set first, as in HandleSetArrowheadStyle, so the size preview has the current worksheet.
        picker.Worksheet = ActiveWorksheet;
        var index = (int)length;
        // Packs length and width into one picker index: length plus three per width step above the
        // first. With width 2 and length 3 the index is 3 + (2 - 1) * 3 = 6.
        index += ((int)width - 1) * 3;
        if (autoOverride)
            picker.ArrowheadSize = (ArrowheadSizeIndex)index;
        else
            picker.ClearSelection();
    }

    /// <summary>
    /// The level must be between 0 and 1. The bar's range is 0 to 100, and TrackBar.Value throws
    /// ArgumentOutOfRangeException outside it. The cast truncates, so 0.359 becomes 35.
    /// </summary>
    private void HandleSetTrackBarLevel(System.Windows.Forms.TrackBar trackBar, double level, bool autoOverride)
    {
        // Transparency 0.35 sets the track bar to 35. When the value is undefined the bar shows
        // the midpoint, 50.
        if (autoOverride)
            trackBar.Value = (int)(level * 100);
        else
            trackBar.Value = 50;
    }

    /// <summary>
    /// ToString uses the current culture, so a weight of 1.5 becomes "1,5" where the decimal
    /// separator is a comma. The validator must parse it the same way.
    /// </summary>
    private void HandleSetNumericUpDownLevel(NumericValidator validator, double level, bool autoOverride)
    {
        // An undefined weight leaves the box empty rather than showing zero.
        if (autoOverride)
            validator.SetText(level.ToString());
        else
            validator.SetText("");
    }

    /// <summary>
    /// Brings every dash and arrowhead preview into line with the chosen color. It must run after
    /// the pickers are loaded, because it reads their selections.
    /// </summary>
    private void HandleSetComboBoxColors()
    {
        // First set the colors in the drop downs.
        var foregroundSchemeColor = (ColorScheme)GetActiveValidator().GetColorScheme();
        // Falls back to the window text color when there is no scheme or the color is empty.
        // Otherwise the alpha is forced to 255, so transparency never fades the previews.
        var color = foregroundSchemeColor == null ? SpreadsheetGear.Colors.Empty : colorPickerSolid.Outline.GetColor(foregroundSchemeColor, true);
        if (color.IsEmpty)
            color = SpreadsheetGear.SystemColors.WindowText;
        else
            color = SpreadsheetGear.Color.FromArgb(255, color);
        // The dash picker takes a System.Drawing color, so the color is rebuilt from its red,
        // green and blue at full alpha.
        dashStylePicker.SelectedPenColor = System.Drawing.Color.FromArgb(255, color.R, color.G, color.B);
        beginArrowheadSizePicker.LineColor = color;
        endArrowheadSizePicker.LineColor = color;
        beginArrowheadStylePicker.Color = color;
        endArrowheadStylePicker.Color = color;
        // When an arrowhead style is selected, its own color overrides the line color in the
        // matching size preview.
        if (beginArrowheadStylePicker.GetSelectedItem() != null)
            beginArrowheadSizePicker.LineColor = beginArrowheadStylePicker.GetSelectedItem().GetColor();
        if (endArrowheadStylePicker.GetSelectedItem() != null)
            endArrowheadSizePicker.LineColor = endArrowheadStylePicker.GetSelectedItem().GetColor();
    }

    private void OnLineTypeChanged(object sender, EventArgs e)
    {
        // Each radio change raises two events, one for the button turning off and one for the
        // button turning on. Only the button that becomes checked triggers an apply.
        if (((DialogRadioButton)sender).Checked)
            RefreshValue(sender);
    }
    
    /// <summary>
    /// Shared by the color, dash and four arrowhead pickers. The sender it forwards is what
    /// ApplyChange matches to pick the change flag.
    /// </summary>
    private void OnSelectionChanged(object sender, EventArgs e)
    {
        RefreshValue(sender);
    }

    /// <summary>
    /// Wired to the transparency bar. Its sender leads ApplyChange to flag only transparency.
    /// </summary>
    private void OnValueChanged(object sender, EventArgs e)
    {
        RefreshValue(sender);
    }

    /// <summary>
    /// Runs after InitializeComponent, in the constructor. The base setup comes first, then a
    /// 3-pixel margin on the weight box. Turning off AutoSize keeps the track bar at its set size
    /// instead of its automatic height.
    /// </summary>
    protected override void InitializeComponentInternal()
    {
        base.InitializeComponentInternal();
        var padding = new System.Windows.Forms.Padding(3);
        SetMargin(numericUpDownSolidWeight, padding);
        trackBarSolidTransparency.AutoSize = false;
    }

    /// <summary>
    /// The designer container is disposed only when disposing is true, while the base Dispose
    /// always runs.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        if( disposing )
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
        this.tableLayoutPanelLineType = new System.Windows.Forms.TableLayoutPanel();
        this.radioButtonLineNoLine = new DialogRadioButton();
        this.radioButtonLineSolid = new DialogRadioButton();
        this.radioButtonLineAuto = new DialogRadioButton();
        this.tableLayoutPanelSolid = new System.Windows.Forms.TableLayoutPanel();
        this.labelEndArrowheadSize = new System.Windows.Forms.Label();
        this.trackBarSolidTransparency = new System.Windows.Forms.TrackBar();
        this.labelSolidTransparency = new System.Windows.Forms.Label();
        this.labelSolidColor = new System.Windows.Forms.Label();
        this.lineLabelSolidOptions = new LineLabel();
        this.colorPickerSolid = new ColorSwatchSource();
        this.labelSolidWeight = new System.Windows.Forms.Label();
        this.numericUpDownSolidWeight = new System.Windows.Forms.NumericUpDown();
        this.dashStylePicker = new DashStylePicker();
        this.labelDashStyle = new System.Windows.Forms.Label();
        this.labelBeginArrowheadArrowType = new System.Windows.Forms.Label();
        this.labelBeginArrowheadSize = new System.Windows.Forms.Label();
        this.labelEndArrowheadType = new System.Windows.Forms.Label();
        this.beginArrowheadStylePicker = new ArrowheadStylePicker();
        this.endArrowheadStylePicker = new ArrowheadStylePicker();
        this.beginArrowheadSizePicker = new ArrowheadSizePicker();
        this.endArrowheadSizePicker = new ArrowheadSizePicker();
        this.tableLayoutPanelMain.SuspendLayout();
        this.tableLayoutPanelLineType.SuspendLayout();
        this.tableLayoutPanelSolid.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.trackBarSolidTransparency)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSolidWeight)).BeginInit();
        this.SuspendLayout();
        // 
        // tableLayoutPanelMain
        // 
        this.tableLayoutPanelMain.ColumnCount = 2;
        this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelLineType, 0, 0);
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelSolid, 1, 0);
        this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
        this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
        this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
        this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
        this.tableLayoutPanelMain.RowCount = 1;
        this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
        this.tableLayoutPanelMain.TabIndex = 0;
        // 
        // tableLayoutPanelLineType
        // 
        this.tableLayoutPanelLineType.AutoSize = true;
        this.tableLayoutPanelLineType.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelLineType.ColumnCount = 1;
        this.tableLayoutPanelLineType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanelLineType.Controls.Add(this.radioButtonLineNoLine, 0, 0);
        this.tableLayoutPanelLineType.Controls.Add(this.radioButtonLineSolid, 0, 1);
        this.tableLayoutPanelLineType.Controls.Add(this.radioButtonLineAuto, 0, 2);
        this.tableLayoutPanelLineType.Location = new System.Drawing.Point(11, 8);
        this.tableLayoutPanelLineType.Name = "tableLayoutPanelLineType";
        this.tableLayoutPanelLineType.RowCount = 3;
        this.tableLayoutPanelLineType.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelLineType.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelLineType.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelLineType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.tableLayoutPanelLineType.Size = new System.Drawing.Size(78, 69);
        this.tableLayoutPanelLineType.TabIndex = 0;
        // 
        // radioButtonLineNoLine
        // 
        this.radioButtonLineNoLine.AutoSize = true;
        this.radioButtonLineNoLine.Location = new System.Drawing.Point(3, 3);
        this.radioButtonLineNoLine.Name = "radioButtonLineNoLine";
        this.radioButtonLineNoLine.Size = new System.Drawing.Size(51, 17);
        this.radioButtonLineNoLine.TabIndex = 0;
        this.radioButtonLineNoLine.TabStop = true;
        this.radioButtonLineNoLine.Text = "&None";
        this.radioButtonLineNoLine.UseVisualStyleBackColor = true;
        this.radioButtonLineNoLine.CheckedChanged += new System.EventHandler(this.OnLineTypeChanged);
        // 
        // radioButtonLineSolid
        // 
        this.radioButtonLineSolid.AutoSize = true;
        this.radioButtonLineSolid.Location = new System.Drawing.Point(3, 26);
        this.radioButtonLineSolid.Name = "radioButtonLineSolid";
        this.radioButtonLineSolid.Size = new System.Drawing.Size(48, 17);
        this.radioButtonLineSolid.TabIndex = 1;
        this.radioButtonLineSolid.TabStop = true;
        this.radioButtonLineSolid.Text = "&Solid";
        this.radioButtonLineSolid.UseVisualStyleBackColor = true;
        this.radioButtonLineSolid.CheckedChanged += new System.EventHandler(this.OnLineTypeChanged);
        // 
        // radioButtonLineAuto
        // 
        this.radioButtonLineAuto.AutoSize = true;
        this.radioButtonLineAuto.Location = new System.Drawing.Point(3, 49);
        this.radioButtonLineAuto.Name = "radioButtonLineAuto";
        this.radioButtonLineAuto.Size = new System.Drawing.Size(72, 17);
        this.radioButtonLineAuto.TabIndex = 2;
        this.radioButtonLineAuto.TabStop = true;
        this.radioButtonLineAuto.Text = "A&utomatic";
        this.radioButtonLineAuto.UseVisualStyleBackColor = true;
        this.radioButtonLineAuto.CheckedChanged += new System.EventHandler(this.OnLineTypeChanged);
        // 
        // tableLayoutPanelSolid
        // 
        this.tableLayoutPanelSolid.ColumnCount = 4;
        this.tableLayoutPanelSolid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanelSolid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
        this.tableLayoutPanelSolid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanelSolid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelSolid.Controls.Add(this.labelEndArrowheadSize, 0, 15);
        this.tableLayoutPanelSolid.Controls.Add(this.trackBarSolidTransparency, 2, 4);
        this.tableLayoutPanelSolid.Controls.Add(this.labelSolidTransparency, 0, 4);
        this.tableLayoutPanelSolid.Controls.Add(this.labelSolidColor, 0, 2);
        this.tableLayoutPanelSolid.Controls.Add(this.lineLabelSolidOptions, 0, 0);
        this.tableLayoutPanelSolid.Controls.Add(this.colorPickerSolid, 2, 2);
        this.tableLayoutPanelSolid.Controls.Add(this.labelSolidWeight, 0, 7);
        this.tableLayoutPanelSolid.Controls.Add(this.numericUpDownSolidWeight, 2, 7);
        this.tableLayoutPanelSolid.Controls.Add(this.dashStylePicker, 2, 5);
        this.tableLayoutPanelSolid.Controls.Add(this.labelDashStyle, 0, 5);
        this.tableLayoutPanelSolid.Controls.Add(this.labelBeginArrowheadArrowType, 0, 9);
        this.tableLayoutPanelSolid.Controls.Add(this.labelBeginArrowheadSize, 0, 11);
        this.tableLayoutPanelSolid.Controls.Add(this.labelEndArrowheadType, 0, 13);
        this.tableLayoutPanelSolid.Controls.Add(this.beginArrowheadStylePicker, 2, 9);
        this.tableLayoutPanelSolid.Controls.Add(this.endArrowheadStylePicker, 2, 13);
        this.tableLayoutPanelSolid.Controls.Add(this.beginArrowheadSizePicker, 2, 11);
        this.tableLayoutPanelSolid.Controls.Add(this.endArrowheadSizePicker, 2, 15);
        this.tableLayoutPanelSolid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanelSolid.Location = new System.Drawing.Point(95, 8);
        this.tableLayoutPanelSolid.Name = "tableLayoutPanelSolid";
        this.tableLayoutPanelSolid.RowCount = 17;
        this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
        this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
        this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
        this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
        this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
        this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
        this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
        this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanelSolid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanelSolid.Size = new System.Drawing.Size(374, 461);
        this.tableLayoutPanelSolid.TabIndex = 1;
        // 
        // labelEndArrowheadSize
        // 
        this.labelEndArrowheadSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelEndArrowheadSize.AutoSize = true;
        this.labelEndArrowheadSize.Location = new System.Drawing.Point(3, 297);
        this.labelEndArrowheadSize.Name = "labelEndArrowheadSize";
        this.labelEndArrowheadSize.Size = new System.Drawing.Size(80, 13);
        this.labelEndArrowheadSize.TabIndex = 15;
        this.labelEndArrowheadSize.Text = "End Arrow si&ze:";
        // 
        // trackBarSolidTransparency
        // 
        this.trackBarSolidTransparency.Location = new System.Drawing.Point(107, 66);
        this.trackBarSolidTransparency.Maximum = 100;
        this.trackBarSolidTransparency.Name = "trackBarSolidTransparency";
        this.trackBarSolidTransparency.Size = new System.Drawing.Size(160, 45);
        this.trackBarSolidTransparency.TabIndex = 4;
        this.trackBarSolidTransparency.TickFrequency = 10;
        this.trackBarSolidTransparency.ValueChanged += new System.EventHandler(this.OnValueChanged);
        // 
        // labelSolidTransparency
        // 
        this.labelSolidTransparency.AutoSize = true;
        this.labelSolidTransparency.Location = new System.Drawing.Point(3, 71);
        this.labelSolidTransparency.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
        this.labelSolidTransparency.Name = "labelSolidTransparency";
        this.labelSolidTransparency.Size = new System.Drawing.Size(75, 13);
        this.labelSolidTransparency.TabIndex = 3;
        this.labelSolidTransparency.Text = "&Transparency:";
        // 
        // labelSolidColor
        // 
        this.labelSolidColor.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelSolidColor.AutoSize = true;
        this.labelSolidColor.Location = new System.Drawing.Point(3, 33);
        this.labelSolidColor.Name = "labelSolidColor";
        this.labelSolidColor.Size = new System.Drawing.Size(34, 13);
        this.labelSolidColor.TabIndex = 1;
        this.labelSolidColor.Text = "&Color:";
        // 
        // lineLabelSolidOptions
        // 
        this.tableLayoutPanelSolid.SetColumnSpan(this.lineLabelSolidOptions, 4);
        this.lineLabelSolidOptions.Dock = System.Windows.Forms.DockStyle.Top;
        this.lineLabelSolidOptions.Location = new System.Drawing.Point(3, 3);
        this.lineLabelSolidOptions.Name = "lineLabelSolidOptions";
        this.lineLabelSolidOptions.Size = new System.Drawing.Size(368, 15);
        this.lineLabelSolidOptions.TabIndex = 0;
        this.lineLabelSolidOptions.Text = "Line options";
        // 
        // colorPickerSolid
        // 
        this.colorPickerSolid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.colorPickerSolid.Location = new System.Drawing.Point(107, 29);
        this.colorPickerSolid.Name = "colorPickerSolid";
        this.colorPickerSolid.Size = new System.Drawing.Size(160, 21);
        this.colorPickerSolid.TabIndex = 2;
        this.colorPickerSolid.Text = "colorPickerSolid";
        this.colorPickerSolid.AddChanged(new System.EventHandler(this.OnSelectionChanged));
        // 
        // labelSolidWeight
        // 
        this.labelSolidWeight.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelSolidWeight.AutoSize = true;
        this.labelSolidWeight.Location = new System.Drawing.Point(3, 152);
        this.labelSolidWeight.Name = "labelSolidWeight";
        this.labelSolidWeight.Size = new System.Drawing.Size(44, 13);
        this.labelSolidWeight.TabIndex = 7;
        this.labelSolidWeight.Text = "&Weight:";
        // 
        // numericUpDownSolidWeight
        // 
        this.numericUpDownSolidWeight.DecimalPlaces = 2;
        this.numericUpDownSolidWeight.Increment = new decimal(new int[] {
        25,
        0,
        0,
        131072});
        this.numericUpDownSolidWeight.Location = new System.Drawing.Point(107, 149);
        this.numericUpDownSolidWeight.Maximum = new decimal(new int[] {
        1584,
        0,
        0,
        0});
        this.numericUpDownSolidWeight.Name = "numericUpDownSolidWeight";
        this.numericUpDownSolidWeight.Size = new System.Drawing.Size(60, 20);
        this.numericUpDownSolidWeight.TabIndex = 8;
        // 
        // dashStylePicker
        // 
        this.dashStylePicker.Location = new System.Drawing.Point(107, 117);
        this.dashStylePicker.Name = "dashStylePicker";
        this.dashStylePicker.Size = new System.Drawing.Size(120, 21);
        this.dashStylePicker.TabIndex = 6;
        this.dashStylePicker.Text = "dashStylePicker";
        this.dashStylePicker.AddChanged(new System.EventHandler(this.OnSelectionChanged));
        // 
        // labelDashStyle
        // 
        this.labelDashStyle.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelDashStyle.AutoSize = true;
        this.labelDashStyle.Location = new System.Drawing.Point(3, 121);
        this.labelDashStyle.Name = "labelDashStyle";
        this.labelDashStyle.Size = new System.Drawing.Size(59, 13);
        this.labelDashStyle.TabIndex = 5;
        this.labelDashStyle.Text = "&Dash style:";
        // 
        // labelBeginArrowheadArrowType
        // 
        this.labelBeginArrowheadArrowType.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelBeginArrowheadArrowType.AutoSize = true;
        this.labelBeginArrowheadArrowType.Location = new System.Drawing.Point(3, 186);
        this.labelBeginArrowheadArrowType.Name = "labelBeginArrowheadArrowType";
        this.labelBeginArrowheadArrowType.Size = new System.Drawing.Size(90, 13);
        this.labelBeginArrowheadArrowType.TabIndex = 9;
        this.labelBeginArrowheadArrowType.Text = "&Begin Arrow type:";
        // 
        // labelBeginArrowheadSize
        // 
        this.labelBeginArrowheadSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelBeginArrowheadSize.AutoSize = true;
        this.labelBeginArrowheadSize.Location = new System.Drawing.Point(3, 223);
        this.labelBeginArrowheadSize.Name = "labelBeginArrowheadSize";
        this.labelBeginArrowheadSize.Size = new System.Drawing.Size(88, 13);
        this.labelBeginArrowheadSize.TabIndex = 11;
        this.labelBeginArrowheadSize.Text = "Begin &Arrow size:";
        // 
        // labelEndArrowheadType
        // 
        this.labelEndArrowheadType.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.labelEndArrowheadType.AutoSize = true;
        this.labelEndArrowheadType.Location = new System.Drawing.Point(3, 260);
        this.labelEndArrowheadType.Name = "labelEndArrowheadType";
        this.labelEndArrowheadType.Size = new System.Drawing.Size(82, 13);
        this.labelEndArrowheadType.TabIndex = 13;
        this.labelEndArrowheadType.Text = "&End Arrow type:";
        // 
        // beginArrowheadStylePicker
        // 
        this.beginArrowheadStylePicker.Location = new System.Drawing.Point(107, 180);
        this.beginArrowheadStylePicker.Name = "beginArrowheadStylePicker";
        this.beginArrowheadStylePicker.Size = new System.Drawing.Size(60, 26);
        this.beginArrowheadStylePicker.TabIndex = 10;
        this.beginArrowheadStylePicker.Text = "arrowheadStylePickerDropDown1";
        this.beginArrowheadStylePicker.AddChanged(new System.EventHandler(this.OnSelectionChanged));
        // 
        // endArrowheadStylePicker
        // 
        this.endArrowheadStylePicker.Location = new System.Drawing.Point(107, 254);
        this.endArrowheadStylePicker.Name = "endArrowheadStylePicker";
        this.endArrowheadStylePicker.Size = new System.Drawing.Size(60, 26);
        this.endArrowheadStylePicker.TabIndex = 14;
        this.endArrowheadStylePicker.Text = "arrowheadStylePickerDropDown1";
        this.endArrowheadStylePicker.AddChanged(new System.EventHandler(this.OnSelectionChanged));
        // 
        // beginArrowheadSizePicker
        // 
        this.beginArrowheadSizePicker.Location = new System.Drawing.Point(107, 217);
        this.beginArrowheadSizePicker.Name = "beginArrowheadSizePicker";
        this.beginArrowheadSizePicker.Size = new System.Drawing.Size(60, 26);
        this.beginArrowheadSizePicker.TabIndex = 12;
        this.beginArrowheadSizePicker.Text = "arrowheadSizePickerDropDown1";
        this.beginArrowheadSizePicker.AddChanged(new System.EventHandler(this.OnSelectionChanged));
        // 
        // endArrowheadSizePicker
        // 
        this.endArrowheadSizePicker.Location = new System.Drawing.Point(107, 291);
        this.endArrowheadSizePicker.Name = "endArrowheadSizePicker";
        this.endArrowheadSizePicker.Size = new System.Drawing.Size(60, 26);
        this.endArrowheadSizePicker.TabIndex = 16;
        this.endArrowheadSizePicker.Text = "arrowheadSizePickerDropDown1";
        this.endArrowheadSizePicker.AddChanged(new System.EventHandler(this.OnSelectionChanged));
        // 
        // PanelLine
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.tableLayoutPanelMain);
        this.Name = "PanelLine";
        this.Size = new System.Drawing.Size(480, 480);
        this.tableLayoutPanelMain.ResumeLayout(false);
        this.tableLayoutPanelMain.PerformLayout();
        this.tableLayoutPanelLineType.ResumeLayout(false);
        this.tableLayoutPanelLineType.PerformLayout();
        this.tableLayoutPanelSolid.ResumeLayout(false);
        this.tableLayoutPanelSolid.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.trackBarSolidTransparency)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSolidWeight)).EndInit();
        this.ResumeLayout(false);

    }
    #endregion
}
