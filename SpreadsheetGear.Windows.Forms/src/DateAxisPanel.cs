/*
 * Shows the date axis settings of a chart in a panel and turns each edit into one undoable
 * command. UpdateControlsFromModel copies the axis into the controls, converting serial date
 * numbers to dates through the chart's workbook. Control events pass their sender to RefreshValue.
 * OnControlValueChanged sorts the sender into one of three groups (display options, date scale or
 * crossing) and runs the matching command. UpdateTimeUnitControlsEnabledState then decides which
 * value controls are editable from the Auto, Manual and Custom radios. All of this reads through
 * the one axis field, so SetAxis must run before any of it.
 */
using WorkbookImpl = SpreadsheetGear.Advanced.Ranges.WorkbookImpl;
using IntRange = SpreadsheetGear.Windows.Forms.NumberType;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpreadsheetGear;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Windows.Forms;

internal partial class DateAxisPanel : PanelBase
{
    #region Instance Fields

    /// <summary>
    /// The axis being edited, set only by SetAxis. Until then it is null, and every property below
    /// that reads through it fails.
    /// </summary>
    private IAxis axis;
    /// <summary>
    /// Validates the major unit text against the 1 to 999999999 range. It holds both a stored value
    /// and a value pulled from the text box, and the code below keeps them apart with StoreValue
    /// and UpdateValue.
    /// </summary>
    private NumericValidator majorUnitHelper;
    private NumericValidator minorUnitHelper;

    private IContainer components;
    private TableLayoutPanel tableLayoutPanelMain;

    private TableLayoutPanel tableLayoutPanelScale;
    private RadioButtonEx radioButtonBaseAuto;

    private TableLayoutPanel tableLayoutPanelDisplayOptions;
    private RadioButtonEx radioButtonCrossesAuto;
    private RadioButtonEx radioButtonCrossesMin;

    private RadioButtonEx radioButtonCrossesMax;
    private RadioButtonEx radioButtonCrossesCustom;

    private DateTimePicker dateTimeCrosses;
    private TableLayoutPanel tableLayoutPanelOptions;
    private CheckBoxEx checkBoxHasAxis;
    private CheckBoxEx checkBoxHasMajorGridlines;
    private CheckBoxEx checkBoxReversed;
    private CheckBoxEx checkBoxHasMinorGridlines;
    private TableLayoutPanel tableLayoutPanelOptions2;
    private Label labelMajorTickMark;
    private Label labelMinorTickMark;
    private Label labelTickLabelPosition;
    private ComboBox comboBoxMajorTickMark;
    private ComboBox comboBoxMinorTickMark;
    private ComboBox comboBoxTickLabelPosition;
    private TableLayoutPanel tableLayoutPanelCrosses;
    private CheckBoxEx checkBoxCrossBetween;
    private DateTimePicker dateTimeMax;
    private RadioButtonEx radioButtonMaxManual;
    private RadioButtonEx radioButtonMaxAuto;
    private TableLayoutPanel tableLayoutPanelMax;
    private DateTimePicker dateTimeMin;
    private RadioButtonEx radioButtonMinManual;
    private RadioButtonEx radioButtonMinAuto;
    private TableLayoutPanel tableLayoutPanelMin;
    private Label labelMax;
    private Label labelMin;
    private Label labelBase;
    private Label labelMajor;
    private Label labelMinor;
    private TableLayoutPanel tableLayoutPanelBase;
    private RadioButtonEx radioButtonBaseManual;
    private ComboBox comboBoxBase;
    private TableLayoutPanel tableLayoutPanelMinor;
    private TextBox textBoxMinor;
    private RadioButtonEx radioButtonMinorManual;
    private RadioButtonEx radioButtonMinorAuto;
    private ComboBox comboBoxMinor;
    private TableLayoutPanel tableLayoutPanelMajor;
    private RadioButtonEx radioButtonMajorAuto;
    private RadioButtonEx radioButtonMajorManual;
    private TextBox textBoxMajor;
    private ComboBox comboBoxMajor;
    private LineLabel lineLabelDisplayOptions;
    private LineLabel lineLabelScale;
    private LineLabel lineLabelCrosses;

    #endregion

    #region Constructors

    /// <summary>
    /// Builds the panel with no host.
    /// </summary>
    public DateAxisPanel()
        : this(null)
    {
    }

    /// <summary>
    /// The validators need the text boxes, so they are built after InitializeComponent.
    /// </summary>
    internal DateAxisPanel(PanelHost parent)
        : base(parent)
    {
        // Must run first, because the validator setup below needs textBoxMajor and textBoxMinor,
        // which stay null until InitializeComponent creates them.
        InitializeComponent();
        LocalizeComponent();

        // Major and minor units accept only whole numbers from 1 to 999999999. The combo box is
        // tied to the same validator so the unit and its time scale are checked together.
        majorUnitHelper = CreateRangeBinding(
            textBoxMajor, IntRange.PositiveIntegers, 1.0, 999999999.0);

        majorUnitHelper.AddComboBox(comboBoxMajor);

        minorUnitHelper = CreateRangeBinding(
            textBoxMinor, IntRange.PositiveIntegers, 1.0, 999999999.0);

        minorUnitHelper.AddComboBox(comboBoxMinor);
    }

    #endregion

    #region Instance Properties

    /// <summary>
    /// A fixed prompt that does not depend on the axis or its state.
    /// </summary>
    internal override string Description
    {
        get { return "Select or enter date axis options"; }
    }

    private IAxis Axis
    {
        get { return axis; }
    }

    /// <summary>
    /// Casting to ChartAxisImpl means any IAxis handed to SetAxis must be that type, or this throws
    /// InvalidCastException.
    /// </summary>
    private ChartAxisImpl CategoryAxis
    {
        get { return (ChartAxisImpl)axis; }
    }

    private IChart Chart
    {
        get { return InternalChart; }
    }

    /// <summary>
    /// Reached through the cast in CategoryAxis, so Chart and Workbook fail the same way when the
    /// axis is not a ChartAxisImpl.
    /// </summary>
    private ChartImpl InternalChart
    {
        get { return CategoryAxis.Chart; }
    }

    private bool EnableChartAndAxisUI
    {
        // Read again from the active validator on every access rather than cached, so each refresh
        // sees the current permission.
        get { return GetActiveValidator().EnableChartAndAxisUI; }
    }

    private bool IsSecondaryCategoryAxis
    {
        // True only for an axis in the secondary group whose crossing axis is also a category
        // axis. Only then is the between-categories check box shown and loaded.
        get { return CategoryAxis.AxisGroup.IsSecondary && CategoryAxis.GetCrossAxis(false).IsCategoryAxis; }
    }

    private WorkbookImpl Workbook
    {
        get { return InternalChart.Workbook; }
    }

    #endregion

    #region Instance Methods

    /// <summary>
    /// Runs in two passes. The panel-wide Enabled flag goes first, then the per-control rules,
    /// which also use the same permission.
    /// </summary>
    internal override void UpdateControlsEnabledState()
    {
        // Disabling the whole panel covers every control at once. The per-control pass below then
        // sets visibility and the Manual-only rules.
        Enabled = EnableChartAndAxisUI;
        UpdateTimeUnitControlsEnabledState();
    }

    internal void SetAxis(IAxis axis)
    {
        this.axis = axis;
        // The axis must be set before OnInitialize, because every property here reads through it.
        OnInitialize();
    }

    internal override void UpdateControlsFromModel()
    {
        // GetAxisUI returns bit flags, so one axis can allow several optional controls at once.
        // Each capability is tested with a bitwise AND.
        AxisUI uiEnableFlags = ControlHelper.GetAxisUI(Axis);

        // HasAxis is read through the ChartAxisImpl cast. The other display values come through
        // the plain IAxis.
        checkBoxHasAxis.Checked = CategoryAxis.HasAxis;
        checkBoxHasMajorGridlines.Checked = Axis.HasMajorGridlines;
        checkBoxHasMinorGridlines.Checked = Axis.HasMinorGridlines;

        // The combo index is the enum value cast to int, so the item lists built in
        // InitializeComponent must keep the same order as TickMark, TickLabelPosition and
        // TimeUnit.
        comboBoxMajorTickMark.SelectedIndex = (int)Axis.MajorTickMark;
        comboBoxMinorTickMark.SelectedIndex = (int)Axis.MinorTickMark;

        // Reverse order is loaded only when the axis supports it. Otherwise the check box keeps
        // its old state and stays hidden.
        if ((uiEnableFlags & AxisUI.HasReversePlotOrder) != 0)
        {
            checkBoxReversed.Checked = Axis.ReversePlotOrder;
        }

        // Tick label position is enabled only for axes that have tick labels.
        if ((uiEnableFlags & AxisUI.HasTickLabelPosition) != 0)
        {
            comboBoxTickLabelPosition.SelectedIndex = (int)Axis.TickLabelPosition;
        }

        // Min and max are stored as serial numbers, so the conversion goes through the chart's
        // workbook. OnControlValueChanged uses the reverse DateTimeToNumber when writing back.
        InitializeDateTimePickerHelper(dateTimeMin, radioButtonMinAuto, radioButtonMinManual
            , Axis.MinimumScale, Axis.MinimumScaleIsAuto);

        InitializeDateTimePickerHelper(dateTimeMax, radioButtonMaxAuto, radioButtonMaxManual
            , Axis.MaximumScale, Axis.MaximumScaleIsAuto);

        // Example: major unit 3 on a Months scale, not auto, gives the text "3", comboBoxMajor at
        // index 1 ("Months") and Manual checked. The text comes from double.ToString, which uses
        // the current culture.
        Initialize(majorUnitHelper, comboBoxMajor, radioButtonMajorAuto, radioButtonMajorManual
            , Axis.MajorUnitScale, Axis.MajorUnit, Axis.MajorUnitIsAuto);

        Initialize(minorUnitHelper, comboBoxMinor, radioButtonMinorAuto, radioButtonMinorManual
            , Axis.MinorUnitScale, Axis.MinorUnit, Axis.MinorUnitIsAuto);

        // The base unit has no text box, so no validator is passed and the 0.0 value is never
        // read.
        Initialize(null, comboBoxBase, radioButtonBaseAuto, radioButtonBaseManual
            , Axis.BaseUnit, 0.0, Axis.BaseUnitIsAuto);

        // The crossing date is loaded whatever the crossing mode is, so the picker already holds
        // the model's date when the user switches to Custom.
        dateTimeCrosses.Value = Workbook.NumberToDateTime(Axis.CrossesAt);

        // A Crosses value other than these four leaves all four radios as they were.
        switch (Axis.Crosses)
        {
        case AxisCrosses.Automatic:
            radioButtonCrossesAuto.Checked = true;

            break;

        case AxisCrosses.Minimum:
            radioButtonCrossesMin.Checked = true;

            break;

        case AxisCrosses.Maximum:
            radioButtonCrossesMax.Checked = true;

            break;

        case AxisCrosses.Custom:
            radioButtonCrossesCustom.Checked = true;

            break;
        }

        if (IsSecondaryCategoryAxis)
        {
            // Loaded only for a secondary category axis, which matches when the check box is made
            // visible.
            checkBoxCrossBetween.Checked = Axis.AxisBetweenCategories;
        }

        // Load the validators' stored values last, after the text boxes were set from the model,
        // so later edits are compared against the model's units.
        majorUnitHelper.StoreValue();
        minorUnitHelper.StoreValue();
    }

    /// <summary>
    /// Every boolean below tests the sender against one group of controls. A sender that matches
    /// none of them runs no command at all.
    /// </summary>
    internal override void OnControlValueChanged(object sender)
    {
        // Display options.

        bool hasAxis            = sender == checkBoxHasAxis;
        bool hasMajorGridlines  = sender == checkBoxHasMajorGridlines;
        bool hasMinorGridlines  = sender == checkBoxHasMinorGridlines;
        bool reversed           = sender == checkBoxReversed;
        bool majorTickMark      = sender == comboBoxMajorTickMark;
        bool minorTickMark      = sender == comboBoxMinorTickMark;
        bool tickLabelPosition  = sender == comboBoxTickLabelPosition;

        // Both radios and the picker count as a minimum change, so switching mode and picking a
        // date send the same pair of values: the date and the Auto flag.
        bool minValue  = sender == radioButtonMinAuto
            || sender == radioButtonMinManual
            || sender == dateTimeMin;

        bool maxValue  = sender == radioButtonMaxAuto
            || sender == radioButtonMaxManual
            || sender == dateTimeMax;

        bool majorUnit = sender == radioButtonMajorAuto
            || sender == radioButtonMajorManual
            || sender == textBoxMajor        || sender == comboBoxMajor;

        bool minorUnit = sender == radioButtonMinorAuto
            || sender == radioButtonMinorManual
            || sender == textBoxMinor        || sender == comboBoxMinor;

        bool baseUnit = sender == radioButtonBaseAuto
            || sender == radioButtonBaseManual
            || sender == comboBoxBase;

        bool crosses  = sender == radioButtonCrossesAuto
            || sender == radioButtonCrossesMin
            || sender == radioButtonCrossesMax
            || sender == radioButtonCrossesCustom
            || sender == dateTimeCrosses;

        bool crossBetween = sender == checkBoxCrossBetween;

        // One event has one sender, so only one of these branches runs and each change becomes a
        // single undoable command.
        if (hasAxis || hasMajorGridlines || hasMinorGridlines
            || reversed || majorTickMark || minorTickMark || tickLabelPosition)
        {
            // Only the Modify call for the sender is made, so the other display settings are left
            // out of the command.
            AxisOptionCommand command = new(Chart, Axis);

            if (hasAxis)
                command.ModifyAxisHasAxis(checkBoxHasAxis.Checked);
            if (hasMajorGridlines)
                command.ModifyHasMajorGridlines(checkBoxHasMajorGridlines.Checked);
            if (hasMinorGridlines)
                command.ModifyHasMinorGridlines(checkBoxHasMinorGridlines.Checked);

            // Example: choosing "Outside" sets index 2, which is cast to (TickMark)2.
            if (majorTickMark)
                command.ModifyMajorTickMark((TickMark)comboBoxMajorTickMark.SelectedIndex);
            if (minorTickMark)
                command.ModifyMinorTickMark((TickMark)comboBoxMinorTickMark.SelectedIndex);

            if (tickLabelPosition)
                command.ModifyTickLabelPosition((TickLabelPosition)comboBoxTickLabelPosition.SelectedIndex);

            if (reversed)
                command.ModifyReversePlotOrder(checkBoxReversed.Checked);

            ExecuteCommand(command);
        }
        else if (minValue || maxValue || majorUnit || minorUnit || baseUnit)
        {
            // Each Modify call sends a value together with its row's Auto flag. Switching a row to
            // Auto therefore still carries the current picker date or unit.
            AxisDateScaleCommand command = new(Chart, Axis);

            // The picker's date goes back to a serial number through the same workbook that loaded
            // it.
            if (minValue)
                command.ModifyMinimum(Workbook.DateTimeToNumber(dateTimeMin.Value), radioButtonMinAuto.Checked);
            if (maxValue)
                command.ModifyMaximum(Workbook.DateTimeToNumber(dateTimeMax.Value), radioButtonMaxAuto.Checked);

            if (majorUnit)
            {
                // Pull the text into the validator before reading Value, so the command gets what
                // was just typed and not the last stored number.
                majorUnitHelper.UpdateValue();
                // The combo index becomes the time unit. Index 2 ("Years") gives (TimeUnit)2, the
                // number comes from the validator and the flag from the Auto radio.
                command.ModifyMajorUnit((TimeUnit)comboBoxMajor.SelectedIndex, majorUnitHelper.Value
                    , radioButtonMajorAuto.Checked);
            }

            if (minorUnit)
            {
                minorUnitHelper.UpdateValue();
                command.ModifyMinorUnit((TimeUnit)comboBoxMinor.SelectedIndex, minorUnitHelper.Value
                    , radioButtonMinorAuto.Checked);
            }

            // The base unit has no number, so only its time unit and Auto flag are sent.
            if (baseUnit)
                command.ModifyBaseUnit((TimeUnit)comboBoxBase.SelectedIndex, radioButtonBaseAuto.Checked);

            ExecuteCommand(command);

            // Switching a radio between Auto and Manual changes which pickers, text boxes and
            // combo boxes may be edited, so the enabled state is refreshed after the command runs.
            UpdateTimeUnitControlsEnabledState();
        }
        else if (crosses || crossBetween)
        {
            // The mode is rebuilt from the radios on every crossing change, including when only
            // the between-categories check box changed.
            AxisCrosses axisCrosses;

            // With no other crosses radio checked, Custom is the fallback.
            if (radioButtonCrossesAuto.Checked)
                axisCrosses = AxisCrosses.Automatic;
            else if (radioButtonCrossesMax.Checked)
                axisCrosses = AxisCrosses.Maximum;
            else if (radioButtonCrossesMin.Checked)
                axisCrosses = AxisCrosses.Minimum;
            else
                axisCrosses = AxisCrosses.Custom;

            // The picker date is converted through the workbook, matching how
            // UpdateControlsFromModel loaded it.
            double value = Workbook.DateTimeToNumber(dateTimeCrosses.Value);

            // The crossing date goes with the command whatever mode is chosen. It only matters
            // when Custom is checked, but the picker always holds a value.
            AxisCrossesCommand command = new(Chart, Axis, axisCrosses, value);

            // A crossing radio or date change leaves AxisBetweenCategories out of the command.
            // Only the check box itself modifies it.
            if (crossBetween)
                command.ModifyAxisBetweenCategories(checkBoxCrossBetween.Checked);

            ExecuteCommand(command);

            // Refreshes the crossing picker so it is editable only while Custom is checked.
            UpdateTimeUnitControlsEnabledState();
        }
    }

    /// <summary>
    /// Releases components only on an explicit dispose. The base call then handles the panel and
    /// its child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();

        base.Dispose(disposing);
    }

    /// <summary>
    /// Recomputes visibility and enabled state from the current radio states, the axis flags and
    /// the UI permission. It is called after date scale and crossing commands but not after display
    /// option commands, whose controls do not depend on those radios.
    /// </summary>
    private void UpdateTimeUnitControlsEnabledState()
    {
        bool allowedInUI = EnableChartAndAxisUI;

        AxisUI uiEnableFlags = ControlHelper.GetAxisUI(Axis);

        bool hasReversePlotOrder     = (uiEnableFlags & AxisUI.HasReversePlotOrder) != 0;
        bool hasTickLabelPositionMenu = (uiEnableFlags & AxisUI.HasTickLabelPosition) != 0;
        bool isSecondaryCategoryAxis = IsSecondaryCategoryAxis;

        // Reverse scale and tick label position are shown only when the axis flags allow them.
        // Where they are shown, they follow only the UI permission.
        ControlHelper.SetVisibleEnabled(checkBoxReversed, hasReversePlotOrder, allowedInUI);

        ControlHelper.SetVisibleEnabled(labelTickLabelPosition, hasTickLabelPositionMenu, allowedInUI);
        ControlHelper.SetVisibleEnabled(comboBoxTickLabelPosition, hasTickLabelPositionMenu, allowedInUI);

        // Each value control is always visible but editable only while its Manual or Custom radio
        // is checked and the chart allows axis edits.
        ControlHelper.SetVisibleEnabled(dateTimeMin
            , true, radioButtonMinManual.Checked && allowedInUI);

        ControlHelper.SetVisibleEnabled(dateTimeMax
            , true, radioButtonMaxManual.Checked && allowedInUI);

        ControlHelper.SetVisibleEnabled(textBoxMajor
            ,    true, radioButtonMajorManual.Checked && allowedInUI);

        ControlHelper.SetVisibleEnabled(comboBoxMajor
            ,    true, radioButtonMajorManual.Checked && allowedInUI);

        ControlHelper.SetVisibleEnabled(textBoxMinor
            , true, radioButtonMinorManual.Checked && allowedInUI);

        ControlHelper.SetVisibleEnabled(comboBoxMinor
            , true, radioButtonMinorManual.Checked && allowedInUI);

        ControlHelper.SetVisibleEnabled(comboBoxBase
            , true, radioButtonBaseManual.Checked && allowedInUI);

        ControlHelper.SetVisibleEnabled(dateTimeCrosses
            , true, radioButtonCrossesCustom.Checked && allowedInUI);

        // Unlike the value controls, this check box is hidden, not just disabled, when the axis is
        // not a secondary category axis.
        ControlHelper.SetVisibleEnabled(checkBoxCrossBetween
            , isSecondaryCategoryAxis, allowedInUI);
    }

    /// <summary>
    /// Fills one limit row: the picker date and the Auto or Manual radio.
    /// </summary>
    private void InitializeDateTimePickerHelper(DateTimePicker limitPicker,
        RadioButtonEx radioAuto, RadioButtonEx radioManual, double limitValue, bool isAuto)
    {
        // The model's serial number is turned into a date for the picker. The pickers set MinDate
        // to 1 January 1900, and DateTimePicker throws if Value is set below MinDate.
        limitPicker.Value = Workbook.NumberToDateTime(limitValue);

        // Exactly one radio of the pair is set. Radios that share a container uncheck each other,
        // so setting one clears the other.
        if (isAuto)
            radioAuto.Checked = true;
        else
            radioManual.Checked = true;
    }

    /// <summary>
    /// Fills one unit row: the optional numeric text, the time unit combo box and the Auto or
    /// Manual radio.
    /// </summary>
    private void Initialize(NumericValidator numericTextBoxHelper, ComboBox comboBox,
        RadioButtonEx radioAuto, RadioButtonEx radioManual, TimeUnit timeUnit,
        double value, bool isAuto)
    {
        // A null validator means the row has no number, as with the base unit, and the value
        // argument is ignored.
        if (numericTextBoxHelper != null)
            numericTextBoxHelper.SetValue(value.ToString());

        // The enum value becomes the combo index, which relies on the Days, Months, Years item
        // order set in InitializeComponent.
        comboBox.SelectedIndex = (int)timeUnit;

        if (isAuto)
            radioAuto.Checked = true;
        else
            radioManual.Checked = true;
    }

    /// <summary>
    /// Wired to CheckedChanged, not Click. It therefore also fires when code sets Checked, as
    /// UpdateControlsFromModel does.
    /// </summary>
    private void OnCheckBox_Click(object sender, EventArgs e)
    {
        RefreshValue(sender);
    }

    private void OnRadioButton_CheckedChanged(object sender, EventArgs e)
    {
        // CheckedChanged fires on both the button being cleared and the one being set, so only the
        // newly checked button sends a change. Switching a group then yields one command, not two.
        if (((RadioButtonEx)sender).Checked)
            RefreshValue(sender);
    }

    /// <summary>
    /// Despite its name, this handler is shared by all six combo boxes: the three time unit combos
    /// and the three tick and label combos.
    /// </summary>
    private void OnMaxMinUnitComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        RefreshValue(sender);
    }

    /// <summary>
    /// Shared by the minimum, maximum and crossing pickers. It fires on every value change,
    /// including ones set from code.
    /// </summary>
    private void OnDateTimePicker_ValueChanged(object sender, System.EventArgs e)
    {
        RefreshValue(sender);
    }

    /// <summary>
    /// Builds the layout as an eight-row table. Rows 0 and 1 hold the display options, rows 3 and 4
    /// the date scale, and rows 6 and 7 the crossing options, with 5-pixel spacer rows between
    /// groups. Each picker's MinDate and initial Value are both 1 January 1900. The tick mark,
    /// label position and time unit item lists must stay in enum order, because selection indices
    /// are cast straight to TickMark, TickLabelPosition and TimeUnit.
    /// </summary>
    private void InitializeComponent()
    {
        this.tableLayoutPanelMain = new TableLayoutPanel();
        this.tableLayoutPanelCrosses = new TableLayoutPanel();
        this.radioButtonCrossesAuto = new RadioButtonEx();
        this.checkBoxCrossBetween = new CheckBoxEx();
        this.radioButtonCrossesMin = new RadioButtonEx();
        this.radioButtonCrossesMax = new RadioButtonEx();
        this.radioButtonCrossesCustom = new RadioButtonEx();
        this.dateTimeCrosses = new DateTimePicker();
        this.lineLabelCrosses = new LineLabel();
        this.tableLayoutPanelScale = new TableLayoutPanel();
        this.labelBase = new Label();
        this.labelMajor = new Label();
        this.labelMax = new Label();
        this.labelMin = new Label();
        this.labelMinor = new Label();
        this.tableLayoutPanelMin = new TableLayoutPanel();
        this.radioButtonMinAuto = new RadioButtonEx();
        this.radioButtonMinManual = new RadioButtonEx();
        this.dateTimeMin = new DateTimePicker();
        this.tableLayoutPanelMax = new TableLayoutPanel();
        this.radioButtonMaxAuto = new RadioButtonEx();
        this.radioButtonMaxManual = new RadioButtonEx();
        this.dateTimeMax = new DateTimePicker();
        this.tableLayoutPanelMajor = new TableLayoutPanel();
        this.radioButtonMajorAuto = new RadioButtonEx();
        this.radioButtonMajorManual = new RadioButtonEx();
        this.textBoxMajor = new TextBox();
        this.comboBoxMajor = new ComboBox();
        this.tableLayoutPanelMinor = new TableLayoutPanel();
        this.textBoxMinor = new TextBox();
        this.radioButtonMinorManual = new RadioButtonEx();
        this.radioButtonMinorAuto = new RadioButtonEx();
        this.comboBoxMinor = new ComboBox();
        this.tableLayoutPanelBase = new TableLayoutPanel();
        this.radioButtonBaseManual = new RadioButtonEx();
        this.radioButtonBaseAuto = new RadioButtonEx();
        this.comboBoxBase = new ComboBox();
        this.lineLabelScale = new LineLabel();
        this.lineLabelDisplayOptions = new LineLabel();
        this.tableLayoutPanelDisplayOptions = new TableLayoutPanel();
        this.tableLayoutPanelOptions = new TableLayoutPanel();
        this.checkBoxHasAxis = new CheckBoxEx();
        this.checkBoxHasMajorGridlines = new CheckBoxEx();
        this.checkBoxReversed = new CheckBoxEx();
        this.checkBoxHasMinorGridlines = new CheckBoxEx();
        this.tableLayoutPanelOptions2 = new TableLayoutPanel();
        this.comboBoxMinorTickMark = new ComboBox();
        this.comboBoxTickLabelPosition = new ComboBox();
        this.comboBoxMajorTickMark = new ComboBox();
        this.labelTickLabelPosition = new Label();
        this.labelMajorTickMark = new Label();
        this.labelMinorTickMark = new Label();
        this.tableLayoutPanelMain.SuspendLayout();
        this.tableLayoutPanelCrosses.SuspendLayout();
        this.tableLayoutPanelScale.SuspendLayout();
        this.tableLayoutPanelMin.SuspendLayout();
        this.tableLayoutPanelMax.SuspendLayout();
        this.tableLayoutPanelMajor.SuspendLayout();
        this.tableLayoutPanelMinor.SuspendLayout();
        this.tableLayoutPanelBase.SuspendLayout();
        this.tableLayoutPanelDisplayOptions.SuspendLayout();
        this.tableLayoutPanelOptions.SuspendLayout();
        this.tableLayoutPanelOptions2.SuspendLayout();
        this.SuspendLayout();

        this.tableLayoutPanelMain.ColumnCount = 1;
        this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelCrosses, 0, 7);
        this.tableLayoutPanelMain.Controls.Add(this.lineLabelCrosses, 0, 6);
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelScale, 0, 4);
        this.tableLayoutPanelMain.Controls.Add(this.lineLabelScale, 0, 3);
        this.tableLayoutPanelMain.Controls.Add(this.lineLabelDisplayOptions, 0, 0);
        this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelDisplayOptions, 0, 1);
        this.tableLayoutPanelMain.Dock = DockStyle.Fill;
        this.tableLayoutPanelMain.Location = new Point(0, 0);
        this.tableLayoutPanelMain.Margin = new Padding(0);
        this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
        this.tableLayoutPanelMain.Padding = new Padding(8, 5, 8, 8);
        this.tableLayoutPanelMain.RowCount = 8;
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMain.Size = new Size(480, 480);
        this.tableLayoutPanelMain.TabIndex = 0;

        this.tableLayoutPanelCrosses.AutoSize = true;
        this.tableLayoutPanelCrosses.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelCrosses.ColumnCount = 6;
        this.tableLayoutPanelCrosses.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelCrosses.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelCrosses.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelCrosses.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelCrosses.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelCrosses.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
        this.tableLayoutPanelCrosses.Controls.Add(this.radioButtonCrossesAuto, 0, 0);
        this.tableLayoutPanelCrosses.Controls.Add(this.checkBoxCrossBetween, 0, 1);
        this.tableLayoutPanelCrosses.Controls.Add(this.radioButtonCrossesMin, 1, 0);
        this.tableLayoutPanelCrosses.Controls.Add(this.radioButtonCrossesMax, 2, 0);
        this.tableLayoutPanelCrosses.Controls.Add(this.radioButtonCrossesCustom, 3, 0);
        this.tableLayoutPanelCrosses.Controls.Add(this.dateTimeCrosses, 4, 0);
        this.tableLayoutPanelCrosses.Location = new Point(11, 300);
        this.tableLayoutPanelCrosses.Name = "tableLayoutPanelCrosses";
        this.tableLayoutPanelCrosses.RowCount = 2;
        this.tableLayoutPanelCrosses.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelCrosses.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelCrosses.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        this.tableLayoutPanelCrosses.Size = new Size(409, 46);
        this.tableLayoutPanelCrosses.TabIndex = 6;

        this.radioButtonCrossesAuto.AutoSize = true;
        this.radioButtonCrossesAuto.Location = new Point(3, 3);
        this.radioButtonCrossesAuto.Name = "radioButtonCrossesAuto";
        this.radioButtonCrossesAuto.Size = new Size(47, 17);
        this.radioButtonCrossesAuto.TabIndex = 0;
        this.radioButtonCrossesAuto.TabStop = true;
        this.radioButtonCrossesAuto.Text = "Aut&o";
        this.radioButtonCrossesAuto.UseVisualStyleBackColor = true;
        this.radioButtonCrossesAuto.CheckedChanged += new EventHandler(this.OnRadioButton_CheckedChanged);

        this.checkBoxCrossBetween.AutoSize = true;
        this.tableLayoutPanelCrosses.SetColumnSpan(this.checkBoxCrossBetween, 5);
        this.checkBoxCrossBetween.Location = new Point(3, 26);
        this.checkBoxCrossBetween.Name = "checkBoxCrossBetween";
        this.checkBoxCrossBetween.Size = new Size(180, 17);
        this.checkBoxCrossBetween.TabIndex = 5;
        this.checkBoxCrossBetween.Text = "Axis crosses &between categories";
        this.checkBoxCrossBetween.UseVisualStyleBackColor = true;
        this.checkBoxCrossBetween.CheckedChanged += new EventHandler(this.OnCheckBox_Click);

        this.radioButtonCrossesMin.AutoSize = true;
        this.radioButtonCrossesMin.Location = new Point(56, 3);
        this.radioButtonCrossesMin.Name = "radioButtonCrossesMin";
        this.radioButtonCrossesMin.Size = new Size(66, 17);
        this.radioButtonCrossesMin.TabIndex = 1;
        this.radioButtonCrossesMin.TabStop = true;
        this.radioButtonCrossesMin.Text = "M&inimum";
        this.radioButtonCrossesMin.UseVisualStyleBackColor = true;
        this.radioButtonCrossesMin.CheckedChanged += new EventHandler(this.OnRadioButton_CheckedChanged);

        this.radioButtonCrossesMax.AutoSize = true;
        this.radioButtonCrossesMax.Location = new Point(128, 3);
        this.radioButtonCrossesMax.Name = "radioButtonCrossesMax";
        this.radioButtonCrossesMax.Size = new Size(69, 17);
        this.radioButtonCrossesMax.TabIndex = 2;
        this.radioButtonCrossesMax.TabStop = true;
        this.radioButtonCrossesMax.Text = "Ma&ximum";
        this.radioButtonCrossesMax.UseVisualStyleBackColor = true;
        this.radioButtonCrossesMax.CheckedChanged += new EventHandler(this.OnRadioButton_CheckedChanged);

        this.radioButtonCrossesCustom.AutoSize = true;
        this.radioButtonCrossesCustom.Location = new Point(203, 3);
        this.radioButtonCrossesCustom.Name = "radioButtonCrossesCustom";
        this.radioButtonCrossesCustom.Size = new Size(60, 17);
        this.radioButtonCrossesCustom.TabIndex = 3;
        this.radioButtonCrossesCustom.TabStop = true;
        this.radioButtonCrossesCustom.Text = "&Custom";
        this.radioButtonCrossesCustom.UseVisualStyleBackColor = true;
        this.radioButtonCrossesCustom.CheckedChanged += new EventHandler(this.OnRadioButton_CheckedChanged);

        this.dateTimeCrosses.CustomFormat = "";
        this.dateTimeCrosses.Format = DateTimePickerFormat.Short;
        this.dateTimeCrosses.Location = new Point(269, 0);
        this.dateTimeCrosses.Margin = new Padding(3, 0, 0, 0);
        this.dateTimeCrosses.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
        this.dateTimeCrosses.Name = "dateTimeCrosses";
        this.dateTimeCrosses.Size = new Size(100, 20);
        this.dateTimeCrosses.TabIndex = 6;
        this.dateTimeCrosses.Value = new DateTime(1900, 1, 1, 0, 0, 0, 0);
        this.dateTimeCrosses.ValueChanged += new EventHandler(this.OnDateTimePicker_ValueChanged);

        this.lineLabelCrosses.Dock = DockStyle.Top;
        this.lineLabelCrosses.Location = new Point(11, 279);
        this.lineLabelCrosses.Name = "lineLabelCrosses";
        this.lineLabelCrosses.Size = new Size(458, 15);
        this.lineLabelCrosses.TabIndex = 5;
        this.lineLabelCrosses.TabStop = false;
        this.lineLabelCrosses.Text = "Axis crosses";

        this.tableLayoutPanelScale.AutoSize = true;
        this.tableLayoutPanelScale.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelScale.ColumnCount = 2;
        this.tableLayoutPanelScale.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelScale.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelScale.Controls.Add(this.labelBase, 0, 4);
        this.tableLayoutPanelScale.Controls.Add(this.labelMajor, 0, 2);
        this.tableLayoutPanelScale.Controls.Add(this.labelMax, 0, 1);
        this.tableLayoutPanelScale.Controls.Add(this.labelMin, 0, 0);
        this.tableLayoutPanelScale.Controls.Add(this.labelMinor, 0, 3);
        this.tableLayoutPanelScale.Controls.Add(this.tableLayoutPanelMin, 1, 0);
        this.tableLayoutPanelScale.Controls.Add(this.tableLayoutPanelMax, 1, 1);
        this.tableLayoutPanelScale.Controls.Add(this.tableLayoutPanelMajor, 1, 2);
        this.tableLayoutPanelScale.Controls.Add(this.tableLayoutPanelMinor, 1, 3);
        this.tableLayoutPanelScale.Controls.Add(this.tableLayoutPanelBase, 1, 4);
        this.tableLayoutPanelScale.Location = new Point(11, 153);
        this.tableLayoutPanelScale.Name = "tableLayoutPanelScale";
        this.tableLayoutPanelScale.RowCount = 5;
        this.tableLayoutPanelScale.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelScale.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelScale.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelScale.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelScale.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelScale.Size = new Size(375, 115);
        this.tableLayoutPanelScale.TabIndex = 4;

        this.labelBase.Anchor = AnchorStyles.Left;
        this.labelBase.AutoSize = true;
        this.labelBase.Location = new Point(3, 97);
        this.labelBase.Name = "labelBase";
        this.labelBase.Size = new Size(54, 13);
        this.labelBase.TabIndex = 8;
        this.labelBase.Text = "Base unit:";

        this.labelMajor.Anchor = AnchorStyles.Left;
        this.labelMajor.AutoSize = true;
        this.labelMajor.Location = new Point(3, 51);
        this.labelMajor.Name = "labelMajor";
        this.labelMajor.Size = new Size(56, 13);
        this.labelMajor.TabIndex = 4;
        this.labelMajor.Text = "Major unit:";

        this.labelMax.Anchor = AnchorStyles.Left;
        this.labelMax.AutoSize = true;
        this.labelMax.Location = new Point(3, 28);
        this.labelMax.Name = "labelMax";
        this.labelMax.Size = new Size(54, 13);
        this.labelMax.TabIndex = 2;
        this.labelMax.Text = "Maximum:";

        this.labelMin.Anchor = AnchorStyles.Left;
        this.labelMin.AutoSize = true;
        this.labelMin.Location = new Point(3, 5);
        this.labelMin.Name = "labelMin";
        this.labelMin.Size = new Size(51, 13);
        this.labelMin.TabIndex = 0;
        this.labelMin.Text = "Minimum:";

        this.labelMinor.Anchor = AnchorStyles.Left;
        this.labelMinor.AutoSize = true;
        this.labelMinor.Location = new Point(3, 74);
        this.labelMinor.Name = "labelMinor";
        this.labelMinor.Size = new Size(56, 13);
        this.labelMinor.TabIndex = 6;
        this.labelMinor.Text = "Minor unit:";

        this.tableLayoutPanelMin.AutoSize = true;
        this.tableLayoutPanelMin.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelMin.ColumnCount = 4;
        this.tableLayoutPanelMin.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelMin.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelMin.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelMin.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
        this.tableLayoutPanelMin.Controls.Add(this.radioButtonMinAuto, 0, 0);
        this.tableLayoutPanelMin.Controls.Add(this.radioButtonMinManual, 1, 0);
        this.tableLayoutPanelMin.Controls.Add(this.dateTimeMin, 2, 0);
        this.tableLayoutPanelMin.Location = new Point(62, 0);
        this.tableLayoutPanelMin.Margin = new Padding(0);
        this.tableLayoutPanelMin.Name = "tableLayoutPanelMin";
        this.tableLayoutPanelMin.RowCount = 1;
        this.tableLayoutPanelMin.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMin.Size = new Size(262, 23);
        this.tableLayoutPanelMin.TabIndex = 1;

        this.radioButtonMinAuto.AutoSize = true;
        this.radioButtonMinAuto.Location = new Point(3, 3);
        this.radioButtonMinAuto.Name = "radioButtonMinAuto";
        this.radioButtonMinAuto.Size = new Size(47, 17);
        this.radioButtonMinAuto.TabIndex = 0;
        this.radioButtonMinAuto.TabStop = true;
        this.radioButtonMinAuto.Text = "&Auto";
        this.radioButtonMinAuto.UseVisualStyleBackColor = true;
        this.radioButtonMinAuto.CheckedChanged += new EventHandler(this.OnRadioButton_CheckedChanged);

        this.radioButtonMinManual.AutoSize = true;
        this.radioButtonMinManual.Location = new Point(56, 3);
        this.radioButtonMinManual.Name = "radioButtonMinManual";
        this.radioButtonMinManual.Size = new Size(60, 17);
        this.radioButtonMinManual.TabIndex = 1;
        this.radioButtonMinManual.TabStop = true;
        this.radioButtonMinManual.Text = "&Manual";
        this.radioButtonMinManual.UseVisualStyleBackColor = true;
        this.radioButtonMinManual.CheckedChanged += new EventHandler(this.OnRadioButton_CheckedChanged);

        this.dateTimeMin.CustomFormat = "";
        this.dateTimeMin.Format = DateTimePickerFormat.Short;
        this.dateTimeMin.Location = new Point(122, 0);
        this.dateTimeMin.Margin = new Padding(3, 0, 0, 0);
        this.dateTimeMin.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
        this.dateTimeMin.Name = "dateTimeMin";
        this.dateTimeMin.Size = new Size(100, 20);
        this.dateTimeMin.TabIndex = 2;
        this.dateTimeMin.Value = new DateTime(1900, 1, 1, 0, 0, 0, 0);
        this.dateTimeMin.ValueChanged += new EventHandler(this.OnDateTimePicker_ValueChanged);

        this.tableLayoutPanelMax.AutoSize = true;
        this.tableLayoutPanelMax.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelMax.ColumnCount = 4;
        this.tableLayoutPanelMax.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelMax.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelMax.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelMax.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
        this.tableLayoutPanelMax.Controls.Add(this.radioButtonMaxAuto, 0, 0);
        this.tableLayoutPanelMax.Controls.Add(this.radioButtonMaxManual, 1, 0);
        this.tableLayoutPanelMax.Controls.Add(this.dateTimeMax, 2, 0);
        this.tableLayoutPanelMax.Location = new Point(62, 23);
        this.tableLayoutPanelMax.Margin = new Padding(0);
        this.tableLayoutPanelMax.Name = "tableLayoutPanelMax";
        this.tableLayoutPanelMax.RowCount = 1;
        this.tableLayoutPanelMax.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMax.Size = new Size(262, 23);
        this.tableLayoutPanelMax.TabIndex = 3;

        this.radioButtonMaxAuto.AutoSize = true;
        this.radioButtonMaxAuto.Location = new Point(3, 3);
        this.radioButtonMaxAuto.Name = "radioButtonMaxAuto";
        this.radioButtonMaxAuto.Size = new Size(47, 17);
        this.radioButtonMaxAuto.TabIndex = 0;
        this.radioButtonMaxAuto.TabStop = true;
        this.radioButtonMaxAuto.Text = "A&uto";
        this.radioButtonMaxAuto.UseVisualStyleBackColor = true;
        this.radioButtonMaxAuto.CheckedChanged += new EventHandler(this.OnRadioButton_CheckedChanged);

        this.radioButtonMaxManual.AutoSize = true;
        this.radioButtonMaxManual.Location = new Point(56, 3);
        this.radioButtonMaxManual.Name = "radioButtonMaxManual";
        this.radioButtonMaxManual.Size = new Size(60, 17);
        this.radioButtonMaxManual.TabIndex = 1;
        this.radioButtonMaxManual.TabStop = true;
        this.radioButtonMaxManual.Text = "Ma&nual";
        this.radioButtonMaxManual.UseVisualStyleBackColor = true;
        this.radioButtonMaxManual.CheckedChanged += new EventHandler(this.OnRadioButton_CheckedChanged);

        this.dateTimeMax.Format = DateTimePickerFormat.Short;
        this.dateTimeMax.Location = new Point(122, 0);
        this.dateTimeMax.Margin = new Padding(3, 0, 0, 0);
        this.dateTimeMax.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
        this.dateTimeMax.Name = "dateTimeMax";
        this.dateTimeMax.Size = new Size(100, 20);
        this.dateTimeMax.TabIndex = 2;
        this.dateTimeMax.Value = new DateTime(1900, 1, 1, 0, 0, 0, 0);
        this.dateTimeMax.ValueChanged += new EventHandler(this.OnDateTimePicker_ValueChanged);

        this.tableLayoutPanelMajor.AutoSize = true;
        this.tableLayoutPanelMajor.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelMajor.ColumnCount = 6;
        this.tableLayoutPanelMajor.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelMajor.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelMajor.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelMajor.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
        this.tableLayoutPanelMajor.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelMajor.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
        this.tableLayoutPanelMajor.Controls.Add(this.radioButtonMajorAuto, 0, 0);
        this.tableLayoutPanelMajor.Controls.Add(this.radioButtonMajorManual, 1, 0);
        this.tableLayoutPanelMajor.Controls.Add(this.textBoxMajor, 2, 0);
        this.tableLayoutPanelMajor.Controls.Add(this.comboBoxMajor, 4, 0);
        this.tableLayoutPanelMajor.Location = new Point(62, 46);
        this.tableLayoutPanelMajor.Margin = new Padding(0);
        this.tableLayoutPanelMajor.Name = "tableLayoutPanelMajor";
        this.tableLayoutPanelMajor.RowCount = 1;
        this.tableLayoutPanelMajor.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMajor.Size = new Size(313, 23);
        this.tableLayoutPanelMajor.TabIndex = 5;

        this.radioButtonMajorAuto.AutoSize = true;
        this.radioButtonMajorAuto.Location = new Point(3, 3);
        this.radioButtonMajorAuto.Name = "radioButtonMajorAuto";
        this.radioButtonMajorAuto.Size = new Size(47, 17);
        this.radioButtonMajorAuto.TabIndex = 0;
        this.radioButtonMajorAuto.TabStop = true;
        this.radioButtonMajorAuto.Text = "Au&to";
        this.radioButtonMajorAuto.UseVisualStyleBackColor = true;
        this.radioButtonMajorAuto.CheckedChanged += new EventHandler(this.OnRadioButton_CheckedChanged);

        this.radioButtonMajorManual.AutoSize = true;
        this.radioButtonMajorManual.Location = new Point(56, 3);
        this.radioButtonMajorManual.Name = "radioButtonMajorManual";
        this.radioButtonMajorManual.Size = new Size(60, 17);
        this.radioButtonMajorManual.TabIndex = 1;
        this.radioButtonMajorManual.TabStop = true;
        this.radioButtonMajorManual.Text = "Man&ual";
        this.radioButtonMajorManual.UseVisualStyleBackColor = true;
        this.radioButtonMajorManual.CheckedChanged += new EventHandler(this.OnRadioButton_CheckedChanged);

        this.textBoxMajor.Location = new Point(122, 0);
        this.textBoxMajor.Margin = new Padding(3, 0, 0, 0);
        this.textBoxMajor.Name = "textBoxMajor";
        this.textBoxMajor.Size = new Size(75, 20);
        this.textBoxMajor.TabIndex = 2;

        this.comboBoxMajor.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBoxMajor.FormattingEnabled = true;
        this.comboBoxMajor.Items.AddRange(new object[] { "Days", "Months", "Years" });
        this.comboBoxMajor.Location = new Point(205, 0);
        this.comboBoxMajor.Margin = new Padding(3, 0, 0, 0);
        this.comboBoxMajor.Name = "comboBoxMajor";
        this.comboBoxMajor.Size = new Size(68, 21);
        this.comboBoxMajor.TabIndex = 3;
        this.comboBoxMajor.SelectedIndexChanged += new EventHandler(this.OnMaxMinUnitComboBox_SelectedIndexChanged);

        this.tableLayoutPanelMinor.AutoSize = true;
        this.tableLayoutPanelMinor.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelMinor.ColumnCount = 6;
        this.tableLayoutPanelMinor.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelMinor.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelMinor.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelMinor.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
        this.tableLayoutPanelMinor.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelMinor.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
        this.tableLayoutPanelMinor.Controls.Add(this.textBoxMinor, 2, 0);
        this.tableLayoutPanelMinor.Controls.Add(this.radioButtonMinorManual, 1, 0);
        this.tableLayoutPanelMinor.Controls.Add(this.radioButtonMinorAuto, 0, 0);
        this.tableLayoutPanelMinor.Controls.Add(this.comboBoxMinor, 4, 0);
        this.tableLayoutPanelMinor.Location = new Point(62, 69);
        this.tableLayoutPanelMinor.Margin = new Padding(0);
        this.tableLayoutPanelMinor.Name = "tableLayoutPanelMinor";
        this.tableLayoutPanelMinor.RowCount = 1;
        this.tableLayoutPanelMinor.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelMinor.Size = new Size(313, 23);
        this.tableLayoutPanelMinor.TabIndex = 7;

        this.textBoxMinor.Location = new Point(122, 0);
        this.textBoxMinor.Margin = new Padding(3, 0, 0, 0);
        this.textBoxMinor.Name = "textBoxMinor";
        this.textBoxMinor.Size = new Size(75, 20);
        this.textBoxMinor.TabIndex = 2;

        this.radioButtonMinorManual.AutoSize = true;
        this.radioButtonMinorManual.Location = new Point(56, 3);
        this.radioButtonMinorManual.Name = "radioButtonMinorManual";
        this.radioButtonMinorManual.Size = new Size(60, 17);
        this.radioButtonMinorManual.TabIndex = 1;
        this.radioButtonMinorManual.TabStop = true;
        this.radioButtonMinorManual.Text = "Man&ual";
        this.radioButtonMinorManual.UseVisualStyleBackColor = true;
        this.radioButtonMinorManual.CheckedChanged += new EventHandler(this.OnRadioButton_CheckedChanged);

        this.radioButtonMinorAuto.AutoSize = true;
        this.radioButtonMinorAuto.Location = new Point(3, 3);
        this.radioButtonMinorAuto.Name = "radioButtonMinorAuto";
        this.radioButtonMinorAuto.Size = new Size(47, 17);
        this.radioButtonMinorAuto.TabIndex = 0;
        this.radioButtonMinorAuto.TabStop = true;
        this.radioButtonMinorAuto.Text = "Aut&o";
        this.radioButtonMinorAuto.UseVisualStyleBackColor = true;
        this.radioButtonMinorAuto.CheckedChanged += new EventHandler(this.OnRadioButton_CheckedChanged);

        this.comboBoxMinor.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBoxMinor.FormattingEnabled = true;
        this.comboBoxMinor.Items.AddRange(new object[] { "Days", "Months", "Years" });
        this.comboBoxMinor.Location = new Point(205, 0);
        this.comboBoxMinor.Margin = new Padding(3, 0, 0, 0);
        this.comboBoxMinor.Name = "comboBoxMinor";
        this.comboBoxMinor.Size = new Size(68, 21);
        this.comboBoxMinor.TabIndex = 3;
        this.comboBoxMinor.SelectedIndexChanged += new EventHandler(this.OnMaxMinUnitComboBox_SelectedIndexChanged);

        this.tableLayoutPanelBase.AutoSize = true;
        this.tableLayoutPanelBase.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelBase.ColumnCount = 4;
        this.tableLayoutPanelBase.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelBase.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelBase.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelBase.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
        this.tableLayoutPanelBase.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
        this.tableLayoutPanelBase.Controls.Add(this.radioButtonBaseManual, 1, 0);
        this.tableLayoutPanelBase.Controls.Add(this.radioButtonBaseAuto, 0, 0);
        this.tableLayoutPanelBase.Controls.Add(this.comboBoxBase, 2, 0);
        this.tableLayoutPanelBase.Location = new Point(62, 92);
        this.tableLayoutPanelBase.Margin = new Padding(0);
        this.tableLayoutPanelBase.Name = "tableLayoutPanelBase";
        this.tableLayoutPanelBase.RowCount = 1;
        this.tableLayoutPanelBase.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelBase.Size = new Size(230, 23);
        this.tableLayoutPanelBase.TabIndex = 9;

        this.radioButtonBaseManual.AutoSize = true;
        this.radioButtonBaseManual.Location = new Point(56, 3);
        this.radioButtonBaseManual.Name = "radioButtonBaseManual";
        this.radioButtonBaseManual.Size = new Size(60, 17);
        this.radioButtonBaseManual.TabIndex = 1;
        this.radioButtonBaseManual.TabStop = true;
        this.radioButtonBaseManual.Text = "Man&ual";
        this.radioButtonBaseManual.UseVisualStyleBackColor = true;
        this.radioButtonBaseManual.CheckedChanged += new EventHandler(this.OnRadioButton_CheckedChanged);

        this.radioButtonBaseAuto.AutoSize = true;
        this.radioButtonBaseAuto.Location = new Point(3, 3);
        this.radioButtonBaseAuto.Name = "radioButtonBaseAuto";
        this.radioButtonBaseAuto.Size = new Size(47, 17);
        this.radioButtonBaseAuto.TabIndex = 0;
        this.radioButtonBaseAuto.TabStop = true;
        this.radioButtonBaseAuto.Text = "Aut&o";
        this.radioButtonBaseAuto.UseVisualStyleBackColor = true;
        this.radioButtonBaseAuto.CheckedChanged += new EventHandler(this.OnRadioButton_CheckedChanged);

        this.comboBoxBase.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBoxBase.FormattingEnabled = true;
        this.comboBoxBase.Items.AddRange(new object[] { "Days", "Months", "Years" });
        this.comboBoxBase.Location = new Point(122, 0);
        this.comboBoxBase.Margin = new Padding(3, 0, 0, 0);
        this.comboBoxBase.Name = "comboBoxBase";
        this.comboBoxBase.Size = new Size(68, 21);
        this.comboBoxBase.TabIndex = 3;
        this.comboBoxBase.SelectedIndexChanged += new EventHandler(this.OnMaxMinUnitComboBox_SelectedIndexChanged);

        this.lineLabelScale.Dock = DockStyle.Top;
        this.lineLabelScale.Location = new Point(11, 132);
        this.lineLabelScale.Name = "lineLabelScale";
        this.lineLabelScale.Size = new Size(458, 15);
        this.lineLabelScale.TabIndex = 3;
        this.lineLabelScale.TabStop = false;
        this.lineLabelScale.Text = "Date scale";

        this.lineLabelDisplayOptions.Dock = DockStyle.Top;
        this.lineLabelDisplayOptions.Location = new Point(11, 8);
        this.lineLabelDisplayOptions.Name = "lineLabelDisplayOptions";
        this.lineLabelDisplayOptions.Size = new Size(458, 15);
        this.lineLabelDisplayOptions.TabIndex = 0;
        this.lineLabelDisplayOptions.TabStop = false;
        this.lineLabelDisplayOptions.Text = "Display options";

        this.tableLayoutPanelDisplayOptions.AutoSize = true;
        this.tableLayoutPanelDisplayOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelDisplayOptions.ColumnCount = 2;
        this.tableLayoutPanelDisplayOptions.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelDisplayOptions.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelDisplayOptions.Controls.Add(this.tableLayoutPanelOptions, 0, 0);
        this.tableLayoutPanelDisplayOptions.Controls.Add(this.tableLayoutPanelOptions2, 1, 0);
        this.tableLayoutPanelDisplayOptions.Location = new Point(8, 26);
        this.tableLayoutPanelDisplayOptions.Margin = new Padding(0);
        this.tableLayoutPanelDisplayOptions.Name = "tableLayoutPanelDisplayOptions";
        this.tableLayoutPanelDisplayOptions.RowCount = 1;
        this.tableLayoutPanelDisplayOptions.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelDisplayOptions.Size = new Size(319, 98);
        this.tableLayoutPanelDisplayOptions.TabIndex = 1;

        this.tableLayoutPanelOptions.AutoSize = true;
        this.tableLayoutPanelOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelOptions.ColumnCount = 1;
        this.tableLayoutPanelOptions.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelOptions.Controls.Add(this.checkBoxHasAxis, 0, 0);
        this.tableLayoutPanelOptions.Controls.Add(this.checkBoxHasMajorGridlines, 0, 1);
        this.tableLayoutPanelOptions.Controls.Add(this.checkBoxReversed, 0, 3);
        this.tableLayoutPanelOptions.Controls.Add(this.checkBoxHasMinorGridlines, 0, 2);
        this.tableLayoutPanelOptions.Location = new Point(3, 3);
        this.tableLayoutPanelOptions.Name = "tableLayoutPanelOptions";
        this.tableLayoutPanelOptions.RowCount = 4;
        this.tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelOptions.Size = new Size(100, 92);
        this.tableLayoutPanelOptions.TabIndex = 0;

        this.checkBoxHasAxis.AutoSize = true;
        this.checkBoxHasAxis.Location = new Point(3, 3);
        this.checkBoxHasAxis.Name = "checkBoxHasAxis";
        this.checkBoxHasAxis.Size = new Size(74, 17);
        this.checkBoxHasAxis.TabIndex = 0;
        this.checkBoxHasAxis.Text = "&Show axis";
        this.checkBoxHasAxis.UseVisualStyleBackColor = true;
        this.checkBoxHasAxis.CheckedChanged += new EventHandler(this.OnCheckBox_Click);

        this.checkBoxHasMajorGridlines.AutoSize = true;
        this.checkBoxHasMajorGridlines.Location = new Point(3, 26);
        this.checkBoxHasMajorGridlines.Name = "checkBoxHasMajorGridlines";
        this.checkBoxHasMajorGridlines.Size = new Size(93, 17);
        this.checkBoxHasMajorGridlines.TabIndex = 1;
        this.checkBoxHasMajorGridlines.Text = "Major gridlin&es";
        this.checkBoxHasMajorGridlines.UseVisualStyleBackColor = true;
        this.checkBoxHasMajorGridlines.CheckedChanged += new EventHandler(this.OnCheckBox_Click);

        this.checkBoxReversed.AutoSize = true;
        this.checkBoxReversed.Location = new Point(3, 72);
        this.checkBoxReversed.Name = "checkBoxReversed";
        this.checkBoxReversed.Size = new Size(94, 17);
        this.checkBoxReversed.TabIndex = 3;
        this.checkBoxReversed.Text = "&Reverse scale";
        this.checkBoxReversed.UseVisualStyleBackColor = true;
        this.checkBoxReversed.CheckedChanged += new EventHandler(this.OnCheckBox_Click);

        this.checkBoxHasMinorGridlines.AutoSize = true;
        this.checkBoxHasMinorGridlines.Location = new Point(3, 49);
        this.checkBoxHasMinorGridlines.Name = "checkBoxHasMinorGridlines";
        this.checkBoxHasMinorGridlines.Size = new Size(93, 17);
        this.checkBoxHasMinorGridlines.TabIndex = 2;
        this.checkBoxHasMinorGridlines.Text = "Minor gri&dlines";
        this.checkBoxHasMinorGridlines.UseVisualStyleBackColor = true;
        this.checkBoxHasMinorGridlines.CheckedChanged += new EventHandler(this.OnCheckBox_Click);

        this.tableLayoutPanelOptions2.AutoSize = true;
        this.tableLayoutPanelOptions2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanelOptions2.ColumnCount = 2;
        this.tableLayoutPanelOptions2.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelOptions2.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanelOptions2.Controls.Add(this.comboBoxMinorTickMark, 1, 1);
        this.tableLayoutPanelOptions2.Controls.Add(this.comboBoxTickLabelPosition, 1, 2);
        this.tableLayoutPanelOptions2.Controls.Add(this.comboBoxMajorTickMark, 1, 0);
        this.tableLayoutPanelOptions2.Controls.Add(this.labelTickLabelPosition, 0, 2);
        this.tableLayoutPanelOptions2.Controls.Add(this.labelMajorTickMark, 0, 0);
        this.tableLayoutPanelOptions2.Controls.Add(this.labelMinorTickMark, 0, 1);
        this.tableLayoutPanelOptions2.Location = new Point(109, 3);
        this.tableLayoutPanelOptions2.Name = "tableLayoutPanelOptions2";
        this.tableLayoutPanelOptions2.RowCount = 3;
        this.tableLayoutPanelOptions2.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelOptions2.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelOptions2.RowStyles.Add(new RowStyle());
        this.tableLayoutPanelOptions2.Size = new Size(207, 81);
        this.tableLayoutPanelOptions2.TabIndex = 1;

        this.comboBoxMinorTickMark.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBoxMinorTickMark.FormattingEnabled = true;
        this.comboBoxMinorTickMark.Items.AddRange(new object[] { "None", "Inside", "Outside", "Cross" });
        this.comboBoxMinorTickMark.Location = new Point(104, 30);
        this.comboBoxMinorTickMark.Name = "comboBoxMinorTickMark";
        this.comboBoxMinorTickMark.Size = new Size(100, 21);
        this.comboBoxMinorTickMark.TabIndex = 3;
        this.comboBoxMinorTickMark.SelectedIndexChanged += new EventHandler(this.OnMaxMinUnitComboBox_SelectedIndexChanged);

        this.comboBoxTickLabelPosition.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBoxTickLabelPosition.FormattingEnabled = true;
        this.comboBoxTickLabelPosition.Items.AddRange(new object[] { "None", "Low", "High", "Next to Axis" });
        this.comboBoxTickLabelPosition.Location = new Point(104, 57);
        this.comboBoxTickLabelPosition.Name = "comboBoxTickLabelPosition";
        this.comboBoxTickLabelPosition.Size = new Size(100, 21);
        this.comboBoxTickLabelPosition.TabIndex = 5;
        this.comboBoxTickLabelPosition.SelectedIndexChanged += new EventHandler(this.OnMaxMinUnitComboBox_SelectedIndexChanged);

        this.comboBoxMajorTickMark.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBoxMajorTickMark.FormattingEnabled = true;
        this.comboBoxMajorTickMark.Items.AddRange(new object[] { "None", "Inside", "Outside", "Cross" });
        this.comboBoxMajorTickMark.Location = new Point(104, 3);
        this.comboBoxMajorTickMark.Name = "comboBoxMajorTickMark";
        this.comboBoxMajorTickMark.Size = new Size(100, 21);
        this.comboBoxMajorTickMark.TabIndex = 1;
        this.comboBoxMajorTickMark.SelectedIndexChanged += new EventHandler(this.OnMaxMinUnitComboBox_SelectedIndexChanged);

        this.labelTickLabelPosition.Anchor = AnchorStyles.Left;
        this.labelTickLabelPosition.AutoSize = true;
        this.labelTickLabelPosition.Location = new Point(3, 61);
        this.labelTickLabelPosition.Name = "labelTickLabelPosition";
        this.labelTickLabelPosition.Size = new Size(95, 13);
        this.labelTickLabelPosition.TabIndex = 4;
        this.labelTickLabelPosition.Text = "Tick label &position:";

        this.labelMajorTickMark.Anchor = AnchorStyles.Left;
        this.labelMajorTickMark.AutoSize = true;
        this.labelMajorTickMark.Location = new Point(3, 7);
        this.labelMajorTickMark.Name = "labelMajorTickMark";
        this.labelMajorTickMark.Size = new Size(87, 13);
        this.labelMajorTickMark.TabIndex = 0;
        this.labelMajorTickMark.Text = "Major tic&k marks:";

        this.labelMinorTickMark.Anchor = AnchorStyles.Left;
        this.labelMinorTickMark.AutoSize = true;
        this.labelMinorTickMark.Location = new Point(3, 34);
        this.labelMinorTickMark.Name = "labelMinorTickMark";
        this.labelMinorTickMark.Size = new Size(87, 13);
        this.labelMinorTickMark.TabIndex = 2;
        this.labelMinorTickMark.Text = "Minor tic&k marks:";

        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.tableLayoutPanelMain);
        this.Name = "PanelChartAxisDate";
        this.Size = new Size(480, 480);
        this.tableLayoutPanelMain.ResumeLayout(false);
        this.tableLayoutPanelMain.PerformLayout();
        this.tableLayoutPanelCrosses.ResumeLayout(false);
        this.tableLayoutPanelCrosses.PerformLayout();
        this.tableLayoutPanelScale.ResumeLayout(false);
        this.tableLayoutPanelScale.PerformLayout();
        this.tableLayoutPanelMin.ResumeLayout(false);
        this.tableLayoutPanelMin.PerformLayout();
        this.tableLayoutPanelMax.ResumeLayout(false);
        this.tableLayoutPanelMax.PerformLayout();
        this.tableLayoutPanelMajor.ResumeLayout(false);
        this.tableLayoutPanelMajor.PerformLayout();
        this.tableLayoutPanelMinor.ResumeLayout(false);
        this.tableLayoutPanelMinor.PerformLayout();
        this.tableLayoutPanelBase.ResumeLayout(false);
        this.tableLayoutPanelBase.PerformLayout();
        this.tableLayoutPanelDisplayOptions.ResumeLayout(false);
        this.tableLayoutPanelDisplayOptions.PerformLayout();
        this.tableLayoutPanelOptions.ResumeLayout(false);
        this.tableLayoutPanelOptions.PerformLayout();
        this.tableLayoutPanelOptions2.ResumeLayout(false);
        this.tableLayoutPanelOptions2.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion
}
