/*
 * Edits the data bar settings of a single conditional format: the minimum and maximum points with
 * their value types, the fill and border types, and the colors for positive and negative bars. The
 * constructor fills every combo box from FormHelper lists and wraps the two text boxes in
 * bindings. LoadValues copies the current data bar into the controls. A control change goes
 * through OnSelectionChanged or OnColorChanged to RefreshValue, and ApplyValue then builds one
 * command chosen by the sending control and runs it. If the command fails, the controls are
 * restored. RefreshState enables the panel and then disables the inputs that the current choices
 * make irrelevant.
 */
using SpreadsheetGear.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FormatConditionCommands;
using SpreadsheetGear;
using SpreadsheetGear.Commands;

internal partial class DataBarPanel : PanelBase
{
    /// <summary>
    /// May be null when the parameterless constructor is used; DatabarFormatCondition dereferences
    /// it unchecked, so loading, applying or refreshing control states needs a host.
    /// </summary>
    private ConditionHost panelCommon;

    /// <summary>
    /// Created in the constructor around textBoxMinimum; LoadValues writes the minimum text through
    /// this binding rather than through the text box itself.
    /// </summary>
    private ControlBinding textBoxMinimumInternal;

    private ControlBinding textBoxMaximumInternal;

    /// <summary>
    /// Dispose releases this container only when it has been set.
    /// </summary>
    private IContainer components;

    private TableLayoutPanel tableLayoutPanelMain;

    private TextBox textBoxMinimum;

    private ComboBox comboBoxMinimumType;

    private Label labelMinimum;

    private Label labelMaximum;

    private ComboBox comboBoxMaximumType;

    private TextBox textBoxMaximum;

    private LineLabel lineLabelBarFormat;

    private TableLayoutPanel tableLayoutPanelBarFormat;

    private Label labelFillType;

    private ComboBox comboBoxFillType;

    private Label labelFillColor;

    private ColorSwatchSource colorPickerFillColor;

    private Label labelBorderType;

    private ComboBox comboBoxBorderType;

    private Label labelBorderColor;

    private ColorSwatchSource colorPickerBorderColor;

    private TableLayoutPanel tableLayoutPanelNegativeFormat;

    private Label labelNegativeBorderType;

    private Label labelNegativeFillType;

    private ComboBox comboBoxNegativeColorType;

    private Label labelNegativeFillColor;

    private ColorSwatchSource colorPickerNegativeFillColor;

    private ComboBox comboBoxNegativeBorderColorType;

    private Label labelNegativeBorderColor;

    private ColorSwatchSource colorPickerNegativeBorderColor;

    private LineLabel lineLabelNegativeFormat;

    public DataBarPanel()
        : this(null)
    {
    }

    /// <summary>
    /// The parameterless constructor passes a null host, and the base then receives a default
    /// context.
    /// </summary>
    internal DataBarPanel(ConditionHost host)
        : base(host != null ? host.GetContext() : default)
    {
        panelCommon = host;
        // Must run before the list setup below, because the combo boxes and text boxes exist only
        // after this call.
        InitializeComponent();
        InitializePanel();
        // Each combo box gets its list's text entries, and its drop-down height is set to the list
        // length so every entry shows at once.
        FormHelper.SetListItems(comboBoxMinimumType, FormHelper.ToTextList(FormHelper.ConditionValueDataBarMinTypesList));
        SetMaxDropDownItems(comboBoxMinimumType, FormHelper.ConditionValueDataBarMinTypesList.Length);
        FormHelper.SetListItems(comboBoxMaximumType, FormHelper.ToTextList(FormHelper.ConditionValueDataBarMaxTypesList));
        SetMaxDropDownItems(comboBoxMaximumType, FormHelper.ConditionValueDataBarMaxTypesList.Length);
        FormHelper.SetListItems(comboBoxFillType, FormHelper.ToTextList(FormHelper.DataBarFillTypeList));
        SetMaxDropDownItems(comboBoxFillType, FormHelper.DataBarFillTypeList.Length);
        FormHelper.SetListItems(comboBoxBorderType, FormHelper.ToTextList(FormHelper.DataBarBorderTypeList));
        SetMaxDropDownItems(comboBoxBorderType, FormHelper.DataBarBorderTypeList.Length);
        FormHelper.SetListItems(comboBoxNegativeColorType, FormHelper.ToTextList(FormHelper.DataBarNegativeColorTypeList));
        SetMaxDropDownItems(comboBoxNegativeColorType, FormHelper.DataBarNegativeColorTypeList.Length);
        // The negative border combo uses the same list as the negative fill combo, so both offer
        // the same choices.
        FormHelper.SetListItems(comboBoxNegativeBorderColorType, FormHelper.ToTextList(FormHelper.DataBarNegativeColorTypeList));
        SetMaxDropDownItems(comboBoxNegativeBorderColorType, FormHelper.DataBarNegativeColorTypeList.Length);
        textBoxMinimumInternal = CreateBinding(textBoxMinimum, true);
        textBoxMaximumInternal = CreateBinding(textBoxMaximum, true);
    }

    internal override void RefreshState()
    {
        // Child control states are recomputed only while the panel is enabled; a disabled panel
        // keeps whatever child states it last had.
        base.Enabled = GetActiveValidator().IsEnabled();
        if (base.Enabled)
        {
            UpdateControlStates();
        }
    }

    internal override void LoadValues()
    {
        // Reads the data bar once, together with its points, border and negative format, then
        // pushes each value into its control.
        IDatabar databar = DataBar;
        IConditionValue minPoint = databar.MinPoint;
        IConditionValue maxPoint = databar.MaxPoint;
        IDataBarBorder barBorder = databar.BarBorder;
        INegativeBarFormat negativeBarFormat = databar.NegativeBarFormat;
        FormHelper.SelectItem(comboBoxMinimumType, FormHelper.ConditionValueTypeToText(minPoint.Type), true);
        FormHelper.SelectItem(comboBoxMaximumType, FormHelper.ConditionValueTypeToText(maxPoint.Type), true);
        FormHelper.SelectItem(comboBoxFillType, FormHelper.DataBarFillTypeToText(databar.BarFillType), true);
        FormHelper.SelectItem(comboBoxBorderType, FormHelper.DataBarBorderTypeToText(barBorder.Type), true);
        FormHelper.SelectItem(comboBoxNegativeColorType, FormHelper.DataBarNegativeColorToText(negativeBarFormat.ColorType), true);
        FormHelper.SelectItem(comboBoxNegativeBorderColorType, FormHelper.DataBarNegativeColorToText(negativeBarFormat.BorderColorType), true);
        // CurrentWorkbook is null when the validator has no active sheet; the swatches then
        // receive a null workbook.
        FormHelper.SetSwatchColor(colorPickerFillColor, databar.BarColor, CurrentWorkbook);
        FormHelper.SetSwatchColor(colorPickerBorderColor, barBorder.Color, CurrentWorkbook);
        FormHelper.SetSwatchColor(colorPickerNegativeFillColor, negativeBarFormat.Color, CurrentWorkbook);
        FormHelper.SetSwatchColor(colorPickerNegativeBorderColor, negativeBarFormat.BorderColor, CurrentWorkbook);
        // Points are formatted with the document options, the same ones ApplyValue uses to parse
        // the text back.
        FormHelper.SetBindingText(textBoxMinimumInternal, FormHelper.ConditionValueToText(GetDocumentOptions(), minPoint));
        FormHelper.SetBindingText(textBoxMaximumInternal, FormHelper.ConditionValueToText(GetDocumentOptions(), maxPoint));
    }

    internal override void ApplyValue(object sender)
    {
        // Stays null if the sender is none of the controls checked below.
        Command command = null;
        // A text box and its type combo share a branch, so changing either one resends both the
        // value and the type for that end. The boolean passed to the command is false here and
        // true for the maximum.
        if (sender == textBoxMinimum || sender == comboBoxMinimumType)
        {
            ConditionValueCommand minimumCommand = new ConditionValueCommand(GetActiveValidator().GetCommandTarget(), DatabarFormatCondition, false);
            // The text is parsed according to the type currently selected in the combo, so the
            // same text can be read differently after a type change.
            minimumCommand.SetValue(FormHelper.ParseConditionValue(GetDocumentOptions(), textBoxMinimum, MinimumValueType));
            minimumCommand.SetValueType(MinimumValueType);
            command = minimumCommand;
        }
        else if (sender == textBoxMaximum || sender == comboBoxMaximumType)
        {
            ConditionValueCommand maximumCommand = new ConditionValueCommand(GetActiveValidator().GetCommandTarget(), DatabarFormatCondition, true);
            maximumCommand.SetValue(FormHelper.ParseConditionValue(GetDocumentOptions(), textBoxMaximum, MaximumValueType));
            maximumCommand.SetValueType(MaximumValueType);
            command = maximumCommand;
        }
        else if (sender == comboBoxFillType || sender == comboBoxBorderType || sender == comboBoxNegativeColorType || sender == comboBoxNegativeBorderColorType)
        {
            // One command sets only the option that belongs to the sending combo box; the other
            // options are left unset.
            DataBarOptionCommand optionCommand = new DataBarOptionCommand(GetActiveValidator().GetCommandTarget(), DatabarFormatCondition);
            if (sender == comboBoxFillType)
            {
                optionCommand.SetFillType(SelectedFillType);
            }
            else if (sender == comboBoxBorderType)
            {
                optionCommand.SetBorderType(SelectedBorderType);
            }
            else if (sender == comboBoxNegativeColorType)
            {
                optionCommand.SetNegativeColorType(SelectedNegativeColorType);
            }
            else if (sender == comboBoxNegativeBorderColorType)
            {
                optionCommand.SetNegativeBorderColorType(SelectedNegativeBorderColorType);
            }
            command = optionCommand;
        }
        else if (sender == colorPickerFillColor || sender == colorPickerBorderColor || sender == colorPickerNegativeFillColor || sender == colorPickerNegativeBorderColor)
        {
            // The color comes from the sending swatch's Outline, and only that one color is set on
            // the command.
            DataBarColorCommand colorCommand = new DataBarColorCommand(GetActiveValidator().GetCommandTarget(), DatabarFormatCondition);
            if (sender == colorPickerFillColor)
            {
                colorCommand.SetBarColor(colorPickerFillColor.Outline);
            }
            else if (sender == colorPickerBorderColor)
            {
                colorCommand.SetBorderColor(colorPickerBorderColor.Outline);
            }
            else if (sender == colorPickerNegativeFillColor)
            {
                colorCommand.SetNegativeColor(colorPickerNegativeFillColor.Outline);
            }
            else if (sender == colorPickerNegativeBorderColor)
            {
                colorCommand.SetNegativeBorderColor(colorPickerNegativeBorderColor.Outline);
            }
            command = colorCommand;
        }
        // A failed command reloads the stored values, so the controls never show a setting that
        // was not applied.
        if (!ExecuteCommand(command))
        {
            RestoreValues();
        }
    }

    /// <summary>
    /// Only an empty minimum or maximum text is rejected. For example, an empty textBoxMinimum
    /// returns false, while comboBoxFillType or any other sender always returns true.
    /// </summary>
    internal override bool IsValueValid(object sender)
    {
        if (sender == textBoxMinimum)
        {
            if (string.IsNullOrEmpty(textBoxMinimum.Text))
            {
                return false;
            }
        }
        else if (sender == textBoxMaximum && string.IsNullOrEmpty(textBoxMaximum.Text))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Fetched from the host on every access rather than cached, so each read sees the host's
    /// current condition.
    /// </summary>
    private IFormatCondition DatabarFormatCondition => panelCommon.GetFormatCondition();

    private IDatabar DataBar => DatabarFormatCondition.Databar;

    /// <summary>
    /// Parses the combo's display text back into its value; the text must match an entry produced
    /// by FormHelper.
    /// </summary>
    private DataBarBorderType SelectedBorderType => FormHelper.ParseDataBarBorderType(comboBoxBorderType.Text);

    private DataBarFillType SelectedFillType => FormHelper.ParseDataBarFillType(comboBoxFillType.Text);

    private DataBarNegativeColorType SelectedNegativeColorType => FormHelper.ParseDataBarNegativeColor(comboBoxNegativeColorType.Text);

    private DataBarNegativeColorType SelectedNegativeBorderColorType => FormHelper.ParseDataBarNegativeColor(comboBoxNegativeBorderColorType.Text);

    /// <summary>
    /// Parses against the same list that filled comboBoxMinimumType in the constructor.
    /// </summary>
    private ConditionValueTypes MinimumValueType => FormHelper.ParseConditionValueType(FormHelper.ConditionValueDataBarMinTypesList, comboBoxMinimumType.Text);

    private ConditionValueTypes MaximumValueType => FormHelper.ParseConditionValueType(FormHelper.ConditionValueDataBarMaxTypesList, comboBoxMaximumType.Text);

    private IWorkbook CurrentWorkbook
    {
        get
        {
            if (!GetActiveValidator().HasActiveSheet())
            {
                return null;
            }
            return GetActiveValidator().GetActiveSheet().Workbook;
        }
    }

    /// <summary>
    /// Works out which inputs apply. The minimum text is off for LowestValue or AutomaticMinimum,
    /// and the maximum text is off for HighestValue or AutomaticMaximum. The border color needs a
    /// Solid border, and the negative fill color needs the Color type. The negative border color
    /// needs both a Solid border and the Color type. For example, Solid with Color gives flag4
    /// true, while a non-solid border gives false whatever the negative border type.
    /// </summary>
    private void UpdateControlStates()
    {
        bool flag = true;
        bool enabled = true;
        bool flag2 = false;
        bool flag3 = false;
        bool flag4 = false;
        switch (MinimumValueType)
        {
            case ConditionValueTypes.LowestValue:
            case ConditionValueTypes.AutomaticMinimum:
                flag = false;
                break;
        }
        switch (MaximumValueType)
        {
            case ConditionValueTypes.HighestValue:
            case ConditionValueTypes.AutomaticMaximum:
                enabled = false;
                break;
        }
        if (SelectedBorderType == DataBarBorderType.Solid)
        {
            flag2 = true;
        }
        if (SelectedNegativeColorType == DataBarNegativeColorType.Color)
        {
            flag3 = true;
        }
        if (flag2 && SelectedNegativeBorderColorType == DataBarNegativeColorType.Color)
        {
            flag4 = true;
        }
        // Enabled is written only when it differs, which avoids needless enable changes on each
        // refresh.
        if (textBoxMinimum.Enabled != flag)
        {
            textBoxMinimum.Enabled = flag;
        }
        if (textBoxMaximum.Enabled != enabled)
        {
            textBoxMaximum.Enabled = enabled;
        }
        // labelBorderColor's Enabled value stands for the whole group of four; all four must be
        // toggled together, or this comparison stops reflecting the others.
        if (labelBorderColor.Enabled != flag2)
        {
            labelBorderColor.Enabled = flag2;
            colorPickerBorderColor.Enabled = flag2;
            // The negative border type combo depends on the positive border being Solid, not on
            // any negative setting.
            labelNegativeBorderType.Enabled = flag2;
            comboBoxNegativeBorderColorType.Enabled = flag2;
        }
        if (labelNegativeFillColor.Enabled != flag3)
        {
            labelNegativeFillColor.Enabled = flag3;
            colorPickerNegativeFillColor.Enabled = flag3;
        }
        if (labelNegativeBorderColor.Enabled != flag4)
        {
            labelNegativeBorderColor.Enabled = flag4;
            colorPickerNegativeBorderColor.Enabled = flag4;
        }
    }

    /// <summary>
    /// The sender is passed on unchanged because ApplyValue and IsValueValid both branch on which
    /// control it is.
    /// </summary>
    private void OnSelectionChanged(object sender, EventArgs e)
    {
        RefreshValue(sender);
    }

    private void OnColorChanged(object sender, EventArgs e)
    {
        RefreshValue(sender);
    }

    /// <summary>
    /// Disposes the designer container when disposing is true, then lets the base release the rest.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out a four-column main table with ten rows, where rows 0, 2, 4 and 7 are 5-pixel
    /// spacers. The minimum inputs sit in row 1, the maximum inputs in row 3, the bar format
    /// heading and table in rows 5 and 6, and the negative format heading and table in rows 8 and
    /// 9. Every combo box's SelectedIndexChanged and every swatch's change are wired to the
    /// handlers. The text boxes get no handler here; the constructor wraps them with CreateBinding.
    /// </summary>
    private void InitializeComponent()
    {
        tableLayoutPanelMain = new TableLayoutPanel();
        lineLabelNegativeFormat = new LineLabel();
        tableLayoutPanelNegativeFormat = new TableLayoutPanel();
        labelNegativeBorderType = new Label();
        labelNegativeFillType = new Label();
        comboBoxNegativeColorType = new ComboBox();
        labelNegativeFillColor = new Label();
        colorPickerNegativeFillColor = new ColorSwatchSource();
        comboBoxNegativeBorderColorType = new ComboBox();
        labelNegativeBorderColor = new Label();
        colorPickerNegativeBorderColor = new ColorSwatchSource();
        lineLabelBarFormat = new LineLabel();
        textBoxMinimum = new TextBox();
        comboBoxMinimumType = new ComboBox();
        labelMinimum = new Label();
        labelMaximum = new Label();
        comboBoxMaximumType = new ComboBox();
        textBoxMaximum = new TextBox();
        tableLayoutPanelBarFormat = new TableLayoutPanel();
        labelBorderType = new Label();
        labelFillType = new Label();
        comboBoxFillType = new ComboBox();
        labelFillColor = new Label();
        colorPickerFillColor = new ColorSwatchSource();
        comboBoxBorderType = new ComboBox();
        labelBorderColor = new Label();
        colorPickerBorderColor = new ColorSwatchSource();
        tableLayoutPanelMain.SuspendLayout();
        tableLayoutPanelNegativeFormat.SuspendLayout();
        tableLayoutPanelBarFormat.SuspendLayout();
        SuspendLayout();
        tableLayoutPanelMain.AutoSize = true;
        tableLayoutPanelMain.ColumnCount = 4;
        tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 88f));
        tableLayoutPanelMain.Controls.Add(lineLabelNegativeFormat, 0, 8);
        tableLayoutPanelMain.Controls.Add(tableLayoutPanelNegativeFormat, 0, 9);
        tableLayoutPanelMain.Controls.Add(lineLabelBarFormat, 0, 5);
        tableLayoutPanelMain.Controls.Add(textBoxMinimum, 1, 1);
        tableLayoutPanelMain.Controls.Add(comboBoxMinimumType, 2, 1);
        tableLayoutPanelMain.Controls.Add(labelMinimum, 0, 1);
        tableLayoutPanelMain.Controls.Add(labelMaximum, 0, 3);
        tableLayoutPanelMain.Controls.Add(comboBoxMaximumType, 2, 3);
        tableLayoutPanelMain.Controls.Add(textBoxMaximum, 1, 3);
        tableLayoutPanelMain.Controls.Add(tableLayoutPanelBarFormat, 0, 6);
        tableLayoutPanelMain.Dock = DockStyle.Top;
        tableLayoutPanelMain.Location = new Point(0, 0);
        tableLayoutPanelMain.Margin = new Padding(0);
        tableLayoutPanelMain.Name = "tableLayoutPanelMain";
        tableLayoutPanelMain.RowCount = 10;
        tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
        tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
        tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
        tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
        tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        tableLayoutPanelMain.Size = new Size(480, 256);
        tableLayoutPanelMain.TabIndex = 0;
        tableLayoutPanelMain.SetColumnSpan(lineLabelNegativeFormat, 4);
        lineLabelNegativeFormat.Dock = DockStyle.Top;
        lineLabelNegativeFormat.Location = new Point(3, 168);
        lineLabelNegativeFormat.Name = "lineLabelNegativeFormat";
        lineLabelNegativeFormat.Size = new Size(474, 15);
        lineLabelNegativeFormat.TabIndex = 9;
        lineLabelNegativeFormat.TabStop = false;
        lineLabelNegativeFormat.Text = "Negative bar format";
        tableLayoutPanelNegativeFormat.AutoSize = true;
        tableLayoutPanelNegativeFormat.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        tableLayoutPanelNegativeFormat.ColumnCount = 4;
        tableLayoutPanelMain.SetColumnSpan(tableLayoutPanelNegativeFormat, 4);
        tableLayoutPanelNegativeFormat.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelNegativeFormat.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelNegativeFormat.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelNegativeFormat.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelNegativeFormat.Controls.Add(labelNegativeBorderType, 0, 3);
        tableLayoutPanelNegativeFormat.Controls.Add(labelNegativeFillType, 0, 1);
        tableLayoutPanelNegativeFormat.Controls.Add(comboBoxNegativeColorType, 1, 1);
        tableLayoutPanelNegativeFormat.Controls.Add(labelNegativeFillColor, 2, 1);
        tableLayoutPanelNegativeFormat.Controls.Add(colorPickerNegativeFillColor, 3, 1);
        tableLayoutPanelNegativeFormat.Controls.Add(comboBoxNegativeBorderColorType, 1, 3);
        tableLayoutPanelNegativeFormat.Controls.Add(labelNegativeBorderColor, 2, 3);
        tableLayoutPanelNegativeFormat.Controls.Add(colorPickerNegativeBorderColor, 3, 3);
        tableLayoutPanelNegativeFormat.Location = new Point(3, 189);
        tableLayoutPanelNegativeFormat.Name = "tableLayoutPanelNegativeFormat";
        tableLayoutPanelNegativeFormat.RowCount = 4;
        tableLayoutPanelNegativeFormat.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
        tableLayoutPanelNegativeFormat.RowStyles.Add(new RowStyle());
        tableLayoutPanelNegativeFormat.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
        tableLayoutPanelNegativeFormat.RowStyles.Add(new RowStyle());
        tableLayoutPanelNegativeFormat.Size = new Size(328, 64);
        tableLayoutPanelNegativeFormat.TabIndex = 8;
        labelNegativeBorderType.Anchor = AnchorStyles.Left;
        labelNegativeBorderType.AutoSize = true;
        labelNegativeBorderType.Location = new Point(3, 44);
        labelNegativeBorderType.Margin = new Padding(3, 0, 0, 0);
        labelNegativeBorderType.Name = "labelNegativeBorderType";
        labelNegativeBorderType.Size = new Size(41, 13);
        labelNegativeBorderType.TabIndex = 4;
        labelNegativeBorderType.Text = "&Border:";
        labelNegativeFillType.Anchor = AnchorStyles.Left;
        labelNegativeFillType.AutoSize = true;
        labelNegativeFillType.Location = new Point(3, 12);
        labelNegativeFillType.Margin = new Padding(3, 0, 0, 0);
        labelNegativeFillType.Name = "labelNegativeFillType";
        labelNegativeFillType.Size = new Size(22, 13);
        labelNegativeFillType.TabIndex = 0;
        labelNegativeFillType.Text = "&Fill:";
        comboBoxNegativeColorType.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxNegativeColorType.FormattingEnabled = true;
        comboBoxNegativeColorType.Location = new Point(47, 8);
        comboBoxNegativeColorType.Name = "comboBoxNegativeColorType";
        comboBoxNegativeColorType.Size = new Size(108, 21);
        comboBoxNegativeColorType.TabIndex = 1;
        comboBoxNegativeColorType.SelectedIndexChanged += OnSelectionChanged;
        labelNegativeFillColor.Anchor = AnchorStyles.Left;
        labelNegativeFillColor.AutoSize = true;
        labelNegativeFillColor.Location = new Point(168, 12);
        labelNegativeFillColor.Margin = new Padding(10, 0, 0, 0);
        labelNegativeFillColor.Name = "labelNegativeFillColor";
        labelNegativeFillColor.Size = new Size(34, 13);
        labelNegativeFillColor.TabIndex = 2;
        labelNegativeFillColor.Text = "&Color:";
        colorPickerNegativeFillColor.Location = new Point(205, 8);
        colorPickerNegativeFillColor.Name = "colorPickerNegativeFillColor";
        colorPickerNegativeFillColor.Size = new Size(120, 21);
        colorPickerNegativeFillColor.TabIndex = 3;
        colorPickerNegativeFillColor.Text = "themeColorPickerDropDown1";
        colorPickerNegativeFillColor.AddChanged(OnColorChanged);
        comboBoxNegativeBorderColorType.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxNegativeBorderColorType.FormattingEnabled = true;
        comboBoxNegativeBorderColorType.Location = new Point(47, 40);
        comboBoxNegativeBorderColorType.Name = "comboBoxNegativeBorderColorType";
        comboBoxNegativeBorderColorType.Size = new Size(108, 21);
        comboBoxNegativeBorderColorType.TabIndex = 5;
        comboBoxNegativeBorderColorType.SelectedIndexChanged += OnSelectionChanged;
        labelNegativeBorderColor.Anchor = AnchorStyles.Left;
        labelNegativeBorderColor.AutoSize = true;
        labelNegativeBorderColor.Location = new Point(168, 44);
        labelNegativeBorderColor.Margin = new Padding(10, 0, 0, 0);
        labelNegativeBorderColor.Name = "labelNegativeBorderColor";
        labelNegativeBorderColor.Size = new Size(34, 13);
        labelNegativeBorderColor.TabIndex = 6;
        labelNegativeBorderColor.Text = "&Color:";
        colorPickerNegativeBorderColor.Location = new Point(205, 40);
        colorPickerNegativeBorderColor.Name = "colorPickerNegativeBorderColor";
        colorPickerNegativeBorderColor.Size = new Size(120, 21);
        colorPickerNegativeBorderColor.TabIndex = 7;
        colorPickerNegativeBorderColor.Text = "themeColorPickerDropDown1";
        colorPickerNegativeBorderColor.AddChanged(OnColorChanged);
        tableLayoutPanelMain.SetColumnSpan(lineLabelBarFormat, 4);
        lineLabelBarFormat.Dock = DockStyle.Top;
        lineLabelBarFormat.Location = new Point(3, 72);
        lineLabelBarFormat.Name = "lineLabelBarFormat";
        lineLabelBarFormat.Size = new Size(474, 15);
        lineLabelBarFormat.TabIndex = 6;
        lineLabelBarFormat.TabStop = false;
        lineLabelBarFormat.Text = "Bar format";
        textBoxMinimum.Dock = DockStyle.Fill;
        textBoxMinimum.Location = new Point(60, 8);
        textBoxMinimum.Name = "textBoxMinimum";
        textBoxMinimum.Size = new Size(216, 20);
        textBoxMinimum.TabIndex = 1;
        comboBoxMinimumType.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxMinimumType.FormattingEnabled = true;
        comboBoxMinimumType.Location = new Point(289, 8);
        comboBoxMinimumType.Margin = new Padding(10, 3, 3, 3);
        comboBoxMinimumType.Name = "comboBoxMinimumType";
        comboBoxMinimumType.Size = new Size(100, 21);
        comboBoxMinimumType.TabIndex = 2;
        comboBoxMinimumType.SelectedIndexChanged += OnSelectionChanged;
        labelMinimum.Anchor = AnchorStyles.Left;
        labelMinimum.AutoSize = true;
        labelMinimum.Location = new Point(3, 12);
        labelMinimum.Margin = new Padding(3, 0, 0, 0);
        labelMinimum.Name = "labelMinimum";
        labelMinimum.Size = new Size(51, 13);
        labelMinimum.TabIndex = 0;
        labelMinimum.Text = "M&inimum:";
        labelMaximum.Anchor = AnchorStyles.Left;
        labelMaximum.AutoSize = true;
        labelMaximum.Location = new Point(3, 44);
        labelMaximum.Margin = new Padding(3, 0, 0, 0);
        labelMaximum.Name = "labelMaximum";
        labelMaximum.Size = new Size(54, 13);
        labelMaximum.TabIndex = 3;
        labelMaximum.Text = "M&aximum:";
        comboBoxMaximumType.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxMaximumType.FormattingEnabled = true;
        comboBoxMaximumType.Location = new Point(289, 40);
        comboBoxMaximumType.Margin = new Padding(10, 3, 3, 3);
        comboBoxMaximumType.Name = "comboBoxMaximumType";
        comboBoxMaximumType.Size = new Size(100, 21);
        comboBoxMaximumType.TabIndex = 5;
        comboBoxMaximumType.SelectedIndexChanged += OnSelectionChanged;
        textBoxMaximum.Dock = DockStyle.Fill;
        textBoxMaximum.Location = new Point(60, 40);
        textBoxMaximum.Name = "textBoxMaximum";
        textBoxMaximum.Size = new Size(216, 20);
        textBoxMaximum.TabIndex = 4;
        tableLayoutPanelBarFormat.AutoSize = true;
        tableLayoutPanelBarFormat.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        tableLayoutPanelBarFormat.ColumnCount = 4;
        tableLayoutPanelMain.SetColumnSpan(tableLayoutPanelBarFormat, 4);
        tableLayoutPanelBarFormat.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelBarFormat.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelBarFormat.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelBarFormat.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanelBarFormat.Controls.Add(labelBorderType, 0, 3);
        tableLayoutPanelBarFormat.Controls.Add(labelFillType, 0, 1);
        tableLayoutPanelBarFormat.Controls.Add(comboBoxFillType, 1, 1);
        tableLayoutPanelBarFormat.Controls.Add(labelFillColor, 2, 1);
        tableLayoutPanelBarFormat.Controls.Add(colorPickerFillColor, 3, 1);
        tableLayoutPanelBarFormat.Controls.Add(comboBoxBorderType, 1, 3);
        tableLayoutPanelBarFormat.Controls.Add(labelBorderColor, 2, 3);
        tableLayoutPanelBarFormat.Controls.Add(colorPickerBorderColor, 3, 3);
        tableLayoutPanelBarFormat.Location = new Point(3, 93);
        tableLayoutPanelBarFormat.Name = "tableLayoutPanelBarFormat";
        tableLayoutPanelBarFormat.RowCount = 4;
        tableLayoutPanelBarFormat.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
        tableLayoutPanelBarFormat.RowStyles.Add(new RowStyle());
        tableLayoutPanelBarFormat.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
        tableLayoutPanelBarFormat.RowStyles.Add(new RowStyle());
        tableLayoutPanelBarFormat.Size = new Size(328, 64);
        tableLayoutPanelBarFormat.TabIndex = 7;
        labelBorderType.Anchor = AnchorStyles.Left;
        labelBorderType.AutoSize = true;
        labelBorderType.Location = new Point(3, 44);
        labelBorderType.Margin = new Padding(3, 0, 0, 0);
        labelBorderType.Name = "labelBorderType";
        labelBorderType.Size = new Size(41, 13);
        labelBorderType.TabIndex = 4;
        labelBorderType.Text = "&Border:";
        labelFillType.Anchor = AnchorStyles.Left;
        labelFillType.AutoSize = true;
        labelFillType.Location = new Point(3, 12);
        labelFillType.Margin = new Padding(3, 0, 0, 0);
        labelFillType.Name = "labelFillType";
        labelFillType.Size = new Size(22, 13);
        labelFillType.TabIndex = 0;
        labelFillType.Text = "&Fill:";
        comboBoxFillType.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxFillType.FormattingEnabled = true;
        comboBoxFillType.Location = new Point(47, 8);
        comboBoxFillType.Name = "comboBoxFillType";
        comboBoxFillType.Size = new Size(108, 21);
        comboBoxFillType.TabIndex = 1;
        comboBoxFillType.SelectedIndexChanged += OnSelectionChanged;
        labelFillColor.Anchor = AnchorStyles.Left;
        labelFillColor.AutoSize = true;
        labelFillColor.Location = new Point(168, 12);
        labelFillColor.Margin = new Padding(10, 0, 0, 0);
        labelFillColor.Name = "labelFillColor";
        labelFillColor.Size = new Size(34, 13);
        labelFillColor.TabIndex = 2;
        labelFillColor.Text = "&Color:";
        colorPickerFillColor.Location = new Point(205, 8);
        colorPickerFillColor.Name = "colorPickerFillColor";
        colorPickerFillColor.Size = new Size(120, 21);
        colorPickerFillColor.TabIndex = 3;
        colorPickerFillColor.Text = "themeColorPickerDropDown1";
        colorPickerFillColor.AddChanged(OnColorChanged);
        comboBoxBorderType.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxBorderType.FormattingEnabled = true;
        comboBoxBorderType.Location = new Point(47, 40);
        comboBoxBorderType.Name = "comboBoxBorderType";
        comboBoxBorderType.Size = new Size(108, 21);
        comboBoxBorderType.TabIndex = 5;
        comboBoxBorderType.SelectedIndexChanged += OnSelectionChanged;
        labelBorderColor.Anchor = AnchorStyles.Left;
        labelBorderColor.AutoSize = true;
        labelBorderColor.Location = new Point(168, 44);
        labelBorderColor.Margin = new Padding(10, 0, 0, 0);
        labelBorderColor.Name = "labelBorderColor";
        labelBorderColor.Size = new Size(34, 13);
        labelBorderColor.TabIndex = 6;
        labelBorderColor.Text = "&Color:";
        colorPickerBorderColor.Location = new Point(205, 40);
        colorPickerBorderColor.Name = "colorPickerBorderColor";
        colorPickerBorderColor.Size = new Size(120, 21);
        colorPickerBorderColor.TabIndex = 7;
        colorPickerBorderColor.Text = "themeColorPickerDropDown1";
        colorPickerBorderColor.AddChanged(OnColorChanged);
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        AutoSize = true;
        base.Controls.Add(tableLayoutPanelMain);
        base.Margin = new Padding(0);
        base.Name = "PanelCFDatabar";
        base.Size = new Size(480, 480);
        tableLayoutPanelMain.ResumeLayout(performLayout: false);
        tableLayoutPanelMain.PerformLayout();
        tableLayoutPanelNegativeFormat.ResumeLayout(performLayout: false);
        tableLayoutPanelNegativeFormat.PerformLayout();
        tableLayoutPanelBarFormat.ResumeLayout(performLayout: false);
        tableLayoutPanelBarFormat.PerformLayout();
        ResumeLayout(performLayout: false);
        PerformLayout();
    }
}
