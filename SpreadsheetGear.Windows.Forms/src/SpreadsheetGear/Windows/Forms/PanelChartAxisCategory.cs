/*
 * Shows the category settings of one chart axis and turns each user edit into a single chart
 * command. SetAxis stores the axis and asks the base class to refresh. UpdateControls copies the
 * axis state into the controls, and UpdateEnabled shows or hides the optional groups according to
 * what the axis supports. The control event handlers pass their sender to RefreshValue.
 * ApplyChange sorts a changed control into the options, scale or crossing group and builds and
 * executes the matching command. Every axis-derived property dereferences the stored axis, so
 * SetAxis must be called before any refresh or edit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpreadsheetGear;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Commands;

namespace SpreadsheetGear.Windows.Forms;

/// <summary>
/// Settings page for a category axis. Options the chart type does not support are hidden, and every
/// edit is applied as one command through ExecuteCommand.
/// </summary>
internal partial class PanelChartAxisCategory : PanelBase
{
	// Fields
	private IAxis axis;
	/// <summary>
	/// Numeric validators bound to the spacing and crossing text boxes. The controls and the axis
	/// exchange values through them, as text on the way in and as int or double on the way out.
	/// </summary>
	private NumericValidator dataLinkTickMarkSpacing;
	private NumericValidator dataLinkTickLabelSpacing;
	private NumericValidator dataLinkCrosses;
	private IContainer components;
	private TableLayoutPanel tableLayoutPanelMain;
	private LineLabel lineLabelDisplayOptions;
	private TableLayoutPanel tableLayoutPanelOptions2;
	private CheckBox checkBoxHasAxis;
	private CheckBox checkBoxHasMajorGridlines;
	private CheckBox checkBoxReversed;
	private LineLabel lineLabelScale;
	private Label labelMajorTickMark;
	private Label labelTickLabelPosition;
	private ComboBox comboBoxMajorTickMark;
	private ComboBox comboBoxTickLabelPosition;
	private Label labelTickMarkSpacing;
	private Label labelTickLabelSpacing;
	private RadioButton radioButtonTickLabelSpacingAuto;
	private RadioButton radioButtonTickLabelSpacingManual;
	private TextBox textBoxTickMarkSpacing;
	private TextBox textBoxTickLabelSpacing;
	private TableLayoutPanel tableLayoutPanelCrosses;
	private RadioButton radioButtonCrossesAuto;
	private RadioButton radioButtonCrossesMax;
	private RadioButton radioButtonCrossesCustom;
	private TextBox textBoxCrosses;
	private LineLabel lineLabelCrosses;
	private TableLayoutPanel tableLayoutPanelOptions;
	private TableLayoutPanel tableLayoutPanelDisplayOptions;
	private TableLayoutPanel tableLayoutPanelTickLabelSpacing;
	private TableLayoutPanel tableLayoutPanelScale;
	private CheckBox checkBoxCrossBetween;
	private RadioButton radioButtonCrossesMin;
	private CheckBox checkBoxHasMinorGridlines;
	private ComboBox comboBoxMinorTickMark;
	private Label labelMinorTickMark;

	// Constructors
	public PanelChartAxisCategory() : this((CommandTarget)null)
	{
	}

	/// <summary>
	/// InitializeComponent has to run before the bindings are created, because it creates the text
	/// boxes that CreateRangeBinding receives.
	/// </summary>
	internal PanelChartAxisCategory(CommandTarget commandTarget) : base(commandTarget)
	{
		InitializeComponent();
		Localize();
		double minimum = 1.0;
		// Spacing accepts whole numbers from 1 to int.MaxValue - 1. The crossing value uses the
		// same range but allows fractions, so a custom crossing below 1 is rejected.
		double maximum = int.MaxValue - 1;
		dataLinkTickMarkSpacing = CreateRangeBinding(textBoxTickMarkSpacing, NumberKind.Integer, minimum, maximum);
		dataLinkTickLabelSpacing = CreateRangeBinding(textBoxTickLabelSpacing, NumberKind.Integer, minimum, maximum);
		dataLinkCrosses = CreateRangeBinding(textBoxCrosses, NumberKind.Number, minimum, maximum);
	}

	// Methods
	internal override void OnEnabledChanged()
	{
		// Editability comes from the active validator rather than from the value that was passed
		// in, so the panel stays disabled whenever editing is not allowed.
		base.Enabled = IsEditable;
		// Per-control visibility and enabled state are recomputed after the panel itself is
		// enabled or disabled, so manual-only and custom-only text boxes keep their extra
		// condition.
		UpdateEnabled();
	}

	internal void SetAxis(IAxis axis)
	{
		// The axis must be a ChartAxis, because ChartAxis, Chart and the Can* checks cast it
		// directly.
		this.axis = axis;
		// The field is assigned before the base refresh, so that refresh reads the new axis.
		base.RefreshControls();
	}

	internal override void UpdateControls()
	{
		// The flags are read once, and each optional block below is read only when its bit is set.
		AxisFlags value = ControlHelper.GetAxisFlags(Axis);
		checkBoxHasAxis.Checked = ChartAxis.HasAxis();
		checkBoxHasMajorGridlines.Checked = Axis.HasMajorGridlines;
		checkBoxHasMinorGridlines.Checked = Axis.HasMinorGridlines;
		// These index assignments need the enum values to fall within the four combo items. A
		// value outside 0..3 would make SelectedIndex throw.
		comboBoxMajorTickMark.SelectedIndex = (int)Axis.MajorTickMark;
		comboBoxMinorTickMark.SelectedIndex = (int)Axis.MinorTickMark;
		// Each unsupported option keeps whatever the control last showed. UpdateEnabled hides
		// these controls, so the stale values are not seen.
		if ((value & AxisFlags.ReversePlotOrder) != 0)
		{
			checkBoxReversed.Checked = Axis.ReversePlotOrder;
		}
		if ((value & AxisFlags.TickLabelPosition) != 0)
		{
			comboBoxTickLabelPosition.SelectedIndex = (int)Axis.TickLabelPosition;
		}
		if ((value & AxisFlags.TickLabelSpacing) != 0)
		{
			// Values pass through their string form, so a spacing of 2 reaches the validator as
			// "2" and is shown only after UpdateControl below.
			dataLinkTickMarkSpacing.SetDouble(Axis.TickMarkSpacing.ToString());
			dataLinkTickLabelSpacing.SetDouble(Axis.TickLabelSpacing.ToString());
			if (Axis.TickLabelSpacingIsAuto)
			{
				radioButtonTickLabelSpacingAuto.Checked = true;
			}
			else
			{
				radioButtonTickLabelSpacingManual.Checked = true;
			}
		}
		if (CanSetCrosses)
		{
			dataLinkCrosses.SetDouble(Axis.CrossesAt.ToString());
			// There is no default case, so an AxisCrosses value not listed here leaves the radio
			// buttons as they were.
			switch (Axis.Crosses)
			{
			case AxisCrosses.Automatic:
				radioButtonCrossesAuto.Checked = true;
				break;
			case AxisCrosses.Maximum:
				radioButtonCrossesMax.Checked = true;
				break;
			case AxisCrosses.Minimum:
				radioButtonCrossesMin.Checked = true;
				break;
			case AxisCrosses.Custom:
				radioButtonCrossesCustom.Checked = true;
				break;
			}
		}
		if (CanCrossBetween)
		{
			checkBoxCrossBetween.Checked = Axis.AxisBetweenCategories;
		}
		// This pushes the values stored by SetDouble into the text boxes. It runs even for blocks
		// that were skipped.
		dataLinkTickMarkSpacing.UpdateControl();
		dataLinkTickLabelSpacing.UpdateControl();
		dataLinkCrosses.UpdateControl();
	}

	/// <summary>
	/// Maps the control that changed to one of three command kinds and executes exactly one
	/// command. A control that matches none of the flags, such as a label, produces no command.
	/// </summary>
	internal override void ApplyChange(object control)
	{
		bool flag = control == checkBoxHasAxis;
		bool flag2 = control == checkBoxHasMajorGridlines;
		bool flag3 = control == checkBoxHasMinorGridlines;
		bool flag4 = control == checkBoxReversed;
		bool flag5 = control == comboBoxMajorTickMark;
		bool flag6 = control == comboBoxMinorTickMark;
		bool flag7 = control == comboBoxTickLabelPosition;
		bool flag8 = control == textBoxTickMarkSpacing;
		bool flag9 = control == radioButtonTickLabelSpacingAuto || control == radioButtonTickLabelSpacingManual || control == textBoxTickLabelSpacing;
		bool flag10 = control == radioButtonCrossesAuto || control == radioButtonCrossesMax || control == radioButtonCrossesMin || control == radioButtonCrossesCustom || control == textBoxCrosses;
		bool flag11 = control == checkBoxCrossBetween;
		// Each command in this group carries only the single setting whose control changed. The
		// else-if chain ensures one setter is called.
		if (flag || flag2 || flag3 || flag4 || flag5 || flag6 || flag7)
		{
			AxisOptionCommand axisOptionCommand = new AxisOptionCommand(Chart, Axis);
			if (flag)
			{
				axisOptionCommand.SetHasAxis(checkBoxHasAxis.Checked);
			}
			else if (flag2)
			{
				axisOptionCommand.SetHasMajorGridlines(checkBoxHasMajorGridlines.Checked);
			}
			else if (flag3)
			{
				axisOptionCommand.SetHasMinorGridlines(checkBoxHasMinorGridlines.Checked);
			}
			else if (flag4)
			{
				axisOptionCommand.SetReversePlotOrder(checkBoxReversed.Checked);
			}
			else if (flag5)
			{
				// The cast relies on the combo items ("None", "Inside", "Outside", "Cross") being
				// in the same order as the TickMark values. Reordering or localizing the item list
				// without keeping that order would set the wrong tick mark.
				axisOptionCommand.SetMajorTickMark((TickMark)comboBoxMajorTickMark.SelectedIndex);
			}
			else if (flag6)
			{
				axisOptionCommand.SetMinorTickMark((TickMark)comboBoxMinorTickMark.SelectedIndex);
			}
			else if (flag7)
			{
				// The item order "None", "Low", "High", "Next to Axis" must match the
				// TickLabelPosition values, because the index is cast directly.
				axisOptionCommand.SetTickLabelPosition((TickLabelPosition)comboBoxTickLabelPosition.SelectedIndex);
			}
			ExecuteCommand(axisOptionCommand);
		}
		else if (flag8 || flag9)
		{
			AxisScaleCommand axisScaleCommand = new AxisScaleCommand(Chart, Axis);
			if (flag8)
			{
				// UpdateData pulls the typed text into the validator before its value is read.
				// Without it, the previous value would be sent.
				dataLinkTickMarkSpacing.UpdateData();
				axisScaleCommand.SetTickMarkSpacing(dataLinkTickMarkSpacing.GetInteger());
			}
			if (flag9)
			{
				dataLinkTickLabelSpacing.UpdateData();
				// The typed number is sent along with the Auto state, so switching to Auto still
				// passes whatever the text box currently holds.
				axisScaleCommand.SetTickLabelSpacing(dataLinkTickLabelSpacing.GetInteger(), radioButtonTickLabelSpacingAuto.Checked);
			}
			ExecuteCommand(axisScaleCommand);
			// The tick label spacing text box is enabled only while Manual is checked, so the
			// enabled state must be refreshed after a radio change.
			UpdateEnabled();
		}
		else if (flag10 || flag11)
		{
			// The crosses mode and value are always rebuilt from every radio button and the text
			// box. Toggling only "between categories" therefore also re-sends the current crossing
			// settings in the same command.
			dataLinkCrosses.UpdateData();
			AxisCrosses crosses;
			// The radios are tested in the order Automatic, Maximum, Minimum. If none is checked,
			// the chain falls through to Custom.
			if (radioButtonCrossesAuto.Checked)
			{
				crosses = AxisCrosses.Automatic;
			}
			else if (radioButtonCrossesMax.Checked)
			{
				crosses = AxisCrosses.Maximum;
			}
			else if (radioButtonCrossesMin.Checked)
			{
				crosses = AxisCrosses.Minimum;
			}
			else
			{
				crosses = AxisCrosses.Custom;
			}
			// The crossing value is read in every mode, not only Custom. For example, with
			// Automatic selected, the text box's current number still goes into the command.
			double value = dataLinkCrosses.GetDouble();
			AxisCrossesCommand axisCrossesCommand = new AxisCrossesCommand(Chart, Axis, crosses, value);
			if (flag11)
			{
				// The between-categories setting is added to the command only when that check box
				// raised the change. A radio or text change leaves it out.
				axisCrossesCommand.SetAxisBetweenCategories(checkBoxCrossBetween.Checked);
			}
			ExecuteCommand(axisCrossesCommand);
			// The custom crossing text box is enabled only while Custom is checked.
			UpdateEnabled();
		}
	}

	/// <summary>
	/// Prompt text supplied to the base panel for this page.
	/// </summary>
	internal override string HelpText => "Select or enter category axis options";

	private IAxis Axis => axis;

	/// <summary>
	/// An explicit cast, so an axis that is not a ChartAxis throws InvalidCastException here.
	/// </summary>
	private ChartAxis ChartAxis => (ChartAxis)axis;

	private IChart Chart => InternalChart;

	private Chart InternalChart => ChartAxis.Chart;

	/// <summary>
	/// Editability is decided by the active validator returned by the base class, not by the
	/// panel's Enabled property.
	/// </summary>
	private bool IsEditable => GetActiveValidator().CanEdit;

	private bool CanSetCrosses => ChartAxis.AxisInfo.SupportsCrosses();

	/// <summary>
	/// Crossing between categories is offered only if the chart type supports it and the crossing
	/// axis is itself a category axis.
	/// </summary>
	private bool CanCrossBetween => ChartAxis.AxisInfo.SupportsCrossBetween() && ChartAxis.GetCrossingAxis(false).IsCategoryAxis();

	/// <summary>
	/// Only the optional controls are adjusted here. The axis, gridline and tick mark controls are
	/// always visible and follow the panel's own Enabled state.
	/// </summary>
	private void UpdateEnabled()
	{
		bool flag = IsEditable;
		AxisFlags flags = ControlHelper.GetAxisFlags(Axis);
		bool flag2 = (flags & AxisFlags.ReversePlotOrder) != 0;
		bool flag3 = (flags & AxisFlags.TickLabelPosition) != 0;
		bool flag4 = (flags & AxisFlags.TickLabelSpacing) != 0;
		bool flag5 = CanSetCrosses;
		bool flag6 = CanCrossBetween;
		// The first flag decides visibility from chart-type support. The second decides enabled
		// state from editability.
		ControlHelper.SetVisibleEnabled(checkBoxReversed, flag2, flag);
		ControlHelper.SetVisibleEnabled(labelTickLabelPosition, flag3, flag);
		ControlHelper.SetVisibleEnabled(comboBoxTickLabelPosition, flag3, flag);
		ControlHelper.SetVisibleEnabled(lineLabelScale, flag4, flag);
		ControlHelper.SetVisibleEnabled(tableLayoutPanelScale, flag4, flag);
		// The text box needs both editability and Manual. For example, an editable panel with Auto
		// checked shows the box but disables it.
		ControlHelper.SetVisibleEnabled(textBoxTickLabelSpacing, flag4, flag && radioButtonTickLabelSpacingManual.Checked);
		ControlHelper.SetVisibleEnabled(lineLabelCrosses, flag5, flag);
		ControlHelper.SetVisibleEnabled(tableLayoutPanelCrosses, flag5, flag);
		ControlHelper.SetVisibleEnabled(textBoxCrosses, flag5, flag && radioButtonCrossesCustom.Checked);
		ControlHelper.SetVisibleEnabled(checkBoxCrossBetween, flag6, flag);
	}

	/// <summary>
	/// Check box changes go straight to the base refresh with the control as sender, and
	/// ApplyChange later tells the boxes apart by reference.
	/// </summary>
	private void checkBox_CheckedChanged(object sender, EventArgs e)
	{
		RefreshValue(sender);
	}

	private void radioButton_CheckedChanged(object sender, EventArgs e)
	{
		// A radio switch raises CheckedChanged twice: once on the button losing its check and once
		// on the one gaining it. Acting only on the checked button sends a single change.
		if (((RadioButton)sender).Checked)
		{
			RefreshValue(sender);
		}
	}

	/// <summary>
	/// Selection changes on the tick mark and label position lists follow the same path as check
	/// boxes.
	/// </summary>
	private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
	{
		RefreshValue(sender);
	}

	/// <summary>
	/// Disposes the designer component container if one exists, then lets the base class release
	/// the rest.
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
	/// Builds the layout. The main table has eight rows: sections sit in rows 0, 1, 3, 4, 6 and 7,
	/// and rows 2 and 5 are fixed 5-pixel spacers. All check boxes, radio buttons and combo boxes
	/// are wired to the three shared handlers above. The text boxes get no handler here and are
	/// tied in through the validators created in the constructor.
	/// </summary>
	private void InitializeComponent()
	{
		tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
		tableLayoutPanelCrosses = new System.Windows.Forms.TableLayoutPanel();
		radioButtonCrossesAuto = new System.Windows.Forms.RadioButton();
		checkBoxCrossBetween = new System.Windows.Forms.CheckBox();
		radioButtonCrossesMin = new System.Windows.Forms.RadioButton();
		radioButtonCrossesMax = new System.Windows.Forms.RadioButton();
		radioButtonCrossesCustom = new System.Windows.Forms.RadioButton();
		textBoxCrosses = new System.Windows.Forms.TextBox();
		lineLabelCrosses = new SpreadsheetGear.Windows.Forms.LineLabel();
		lineLabelScale = new SpreadsheetGear.Windows.Forms.LineLabel();
		lineLabelDisplayOptions = new SpreadsheetGear.Windows.Forms.LineLabel();
		tableLayoutPanelDisplayOptions = new System.Windows.Forms.TableLayoutPanel();
		tableLayoutPanelOptions = new System.Windows.Forms.TableLayoutPanel();
		checkBoxHasAxis = new System.Windows.Forms.CheckBox();
		checkBoxHasMajorGridlines = new System.Windows.Forms.CheckBox();
		checkBoxReversed = new System.Windows.Forms.CheckBox();
		checkBoxHasMinorGridlines = new System.Windows.Forms.CheckBox();
		tableLayoutPanelOptions2 = new System.Windows.Forms.TableLayoutPanel();
		comboBoxMinorTickMark = new System.Windows.Forms.ComboBox();
		comboBoxTickLabelPosition = new System.Windows.Forms.ComboBox();
		comboBoxMajorTickMark = new System.Windows.Forms.ComboBox();
		labelTickLabelPosition = new System.Windows.Forms.Label();
		labelMajorTickMark = new System.Windows.Forms.Label();
		labelMinorTickMark = new System.Windows.Forms.Label();
		tableLayoutPanelScale = new System.Windows.Forms.TableLayoutPanel();
		labelTickMarkSpacing = new System.Windows.Forms.Label();
		labelTickLabelSpacing = new System.Windows.Forms.Label();
		textBoxTickMarkSpacing = new System.Windows.Forms.TextBox();
		tableLayoutPanelTickLabelSpacing = new System.Windows.Forms.TableLayoutPanel();
		radioButtonTickLabelSpacingAuto = new System.Windows.Forms.RadioButton();
		radioButtonTickLabelSpacingManual = new System.Windows.Forms.RadioButton();
		textBoxTickLabelSpacing = new System.Windows.Forms.TextBox();
		tableLayoutPanelMain.SuspendLayout();
		tableLayoutPanelCrosses.SuspendLayout();
		tableLayoutPanelDisplayOptions.SuspendLayout();
		tableLayoutPanelOptions.SuspendLayout();
		tableLayoutPanelOptions2.SuspendLayout();
		tableLayoutPanelScale.SuspendLayout();
		tableLayoutPanelTickLabelSpacing.SuspendLayout();
		SuspendLayout();
		tableLayoutPanelMain.ColumnCount = 1;
		tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
		tableLayoutPanelMain.Controls.Add(tableLayoutPanelCrosses, 0, 7);
		tableLayoutPanelMain.Controls.Add(lineLabelCrosses, 0, 6);
		tableLayoutPanelMain.Controls.Add(lineLabelScale, 0, 3);
		tableLayoutPanelMain.Controls.Add(lineLabelDisplayOptions, 0, 0);
		tableLayoutPanelMain.Controls.Add(tableLayoutPanelDisplayOptions, 0, 1);
		tableLayoutPanelMain.Controls.Add(tableLayoutPanelScale, 0, 4);
		tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
		tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
		tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
		tableLayoutPanelMain.RowCount = 8;
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5f));
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5f));
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
		tableLayoutPanelMain.TabIndex = 0;
		tableLayoutPanelCrosses.AutoSize = true;
		tableLayoutPanelCrosses.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		tableLayoutPanelCrosses.ColumnCount = 6;
		tableLayoutPanelCrosses.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelCrosses.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelCrosses.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelCrosses.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelCrosses.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelCrosses.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40f));
		tableLayoutPanelCrosses.Controls.Add(radioButtonCrossesAuto, 0, 0);
		tableLayoutPanelCrosses.Controls.Add(checkBoxCrossBetween, 0, 1);
		tableLayoutPanelCrosses.Controls.Add(radioButtonCrossesMin, 1, 0);
		tableLayoutPanelCrosses.Controls.Add(radioButtonCrossesMax, 2, 0);
		tableLayoutPanelCrosses.Controls.Add(radioButtonCrossesCustom, 3, 0);
		tableLayoutPanelCrosses.Controls.Add(textBoxCrosses, 4, 0);
		tableLayoutPanelCrosses.Location = new System.Drawing.Point(11, 237);
		tableLayoutPanelCrosses.Name = "tableLayoutPanelCrosses";
		tableLayoutPanelCrosses.RowCount = 2;
		tableLayoutPanelCrosses.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelCrosses.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelCrosses.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
		tableLayoutPanelCrosses.Size = new System.Drawing.Size(387, 49);
		tableLayoutPanelCrosses.TabIndex = 5;
		radioButtonCrossesAuto.AutoSize = true;
		radioButtonCrossesAuto.Location = new System.Drawing.Point(3, 3);
		radioButtonCrossesAuto.Name = "radioButtonCrossesAuto";
		radioButtonCrossesAuto.Size = new System.Drawing.Size(47, 17);
		radioButtonCrossesAuto.TabIndex = 0;
		radioButtonCrossesAuto.TabStop = true;
		radioButtonCrossesAuto.Text = "Aut&o";
		radioButtonCrossesAuto.UseVisualStyleBackColor = true;
		radioButtonCrossesAuto.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
		checkBoxCrossBetween.AutoSize = true;
		tableLayoutPanelCrosses.SetColumnSpan(checkBoxCrossBetween, 5);
		checkBoxCrossBetween.Location = new System.Drawing.Point(3, 29);
		checkBoxCrossBetween.Name = "checkBoxCrossBetween";
		checkBoxCrossBetween.Size = new System.Drawing.Size(180, 17);
		checkBoxCrossBetween.TabIndex = 5;
		checkBoxCrossBetween.Text = "Axis crosses &between categories";
		checkBoxCrossBetween.UseVisualStyleBackColor = true;
		checkBoxCrossBetween.CheckedChanged += new System.EventHandler(checkBox_CheckedChanged);
		radioButtonCrossesMin.AutoSize = true;
		radioButtonCrossesMin.Location = new System.Drawing.Point(56, 3);
		radioButtonCrossesMin.Name = "radioButtonCrossesMin";
		radioButtonCrossesMin.Size = new System.Drawing.Size(66, 17);
		radioButtonCrossesMin.TabIndex = 1;
		radioButtonCrossesMin.TabStop = true;
		radioButtonCrossesMin.Text = "M&inimum";
		radioButtonCrossesMin.UseVisualStyleBackColor = true;
		radioButtonCrossesMin.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
		radioButtonCrossesMax.AutoSize = true;
		radioButtonCrossesMax.Location = new System.Drawing.Point(128, 3);
		radioButtonCrossesMax.Name = "radioButtonCrossesMax";
		radioButtonCrossesMax.Size = new System.Drawing.Size(69, 17);
		radioButtonCrossesMax.TabIndex = 2;
		radioButtonCrossesMax.TabStop = true;
		radioButtonCrossesMax.Text = "Ma&ximum";
		radioButtonCrossesMax.UseVisualStyleBackColor = true;
		radioButtonCrossesMax.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
		radioButtonCrossesCustom.AutoSize = true;
		radioButtonCrossesCustom.Location = new System.Drawing.Point(203, 3);
		radioButtonCrossesCustom.Name = "radioButtonCrossesCustom";
		radioButtonCrossesCustom.Size = new System.Drawing.Size(60, 17);
		radioButtonCrossesCustom.TabIndex = 3;
		radioButtonCrossesCustom.TabStop = true;
		radioButtonCrossesCustom.Text = "&Custom";
		radioButtonCrossesCustom.UseVisualStyleBackColor = true;
		radioButtonCrossesCustom.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
		textBoxCrosses.Location = new System.Drawing.Point(269, 3);
		textBoxCrosses.Name = "textBoxCrosses";
		textBoxCrosses.Size = new System.Drawing.Size(75, 20);
		textBoxCrosses.TabIndex = 4;
		lineLabelCrosses.Dock = System.Windows.Forms.DockStyle.Top;
		lineLabelCrosses.Location = new System.Drawing.Point(11, 216);
		lineLabelCrosses.Name = "lineLabelCrosses";
		lineLabelCrosses.Size = new System.Drawing.Size(458, 15);
		lineLabelCrosses.TabIndex = 4;
		lineLabelCrosses.TabStop = false;
		lineLabelCrosses.Text = "Axis crosses";
		lineLabelScale.Dock = System.Windows.Forms.DockStyle.Top;
		lineLabelScale.Location = new System.Drawing.Point(11, 132);
		lineLabelScale.Name = "lineLabelScale";
		lineLabelScale.Size = new System.Drawing.Size(458, 15);
		lineLabelScale.TabIndex = 2;
		lineLabelScale.TabStop = false;
		lineLabelScale.Text = "Category scale";
		lineLabelDisplayOptions.Dock = System.Windows.Forms.DockStyle.Top;
		lineLabelDisplayOptions.Location = new System.Drawing.Point(11, 8);
		lineLabelDisplayOptions.Name = "lineLabelDisplayOptions";
		lineLabelDisplayOptions.Size = new System.Drawing.Size(458, 15);
		lineLabelDisplayOptions.TabIndex = 0;
		lineLabelDisplayOptions.TabStop = false;
		lineLabelDisplayOptions.Text = "Display options";
		tableLayoutPanelDisplayOptions.AutoSize = true;
		tableLayoutPanelDisplayOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		tableLayoutPanelDisplayOptions.ColumnCount = 2;
		tableLayoutPanelDisplayOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelDisplayOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelDisplayOptions.Controls.Add(tableLayoutPanelOptions, 0, 0);
		tableLayoutPanelDisplayOptions.Controls.Add(tableLayoutPanelOptions2, 1, 0);
		tableLayoutPanelDisplayOptions.Location = new System.Drawing.Point(8, 26);
		tableLayoutPanelDisplayOptions.Margin = new System.Windows.Forms.Padding(0);
		tableLayoutPanelDisplayOptions.Name = "tableLayoutPanelDisplayOptions";
		tableLayoutPanelDisplayOptions.RowCount = 1;
		tableLayoutPanelDisplayOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelDisplayOptions.Size = new System.Drawing.Size(319, 98);
		tableLayoutPanelDisplayOptions.TabIndex = 1;
		tableLayoutPanelOptions.AutoSize = true;
		tableLayoutPanelOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		tableLayoutPanelOptions.ColumnCount = 1;
		tableLayoutPanelOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelOptions.Controls.Add(checkBoxHasAxis, 0, 0);
		tableLayoutPanelOptions.Controls.Add(checkBoxHasMajorGridlines, 0, 1);
		tableLayoutPanelOptions.Controls.Add(checkBoxReversed, 0, 3);
		tableLayoutPanelOptions.Controls.Add(checkBoxHasMinorGridlines, 0, 2);
		tableLayoutPanelOptions.Location = new System.Drawing.Point(3, 3);
		tableLayoutPanelOptions.Name = "tableLayoutPanelOptions";
		tableLayoutPanelOptions.RowCount = 4;
		tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelOptions.Size = new System.Drawing.Size(100, 92);
		tableLayoutPanelOptions.TabIndex = 0;
		checkBoxHasAxis.AutoSize = true;
		checkBoxHasAxis.Location = new System.Drawing.Point(3, 3);
		checkBoxHasAxis.Name = "checkBoxHasAxis";
		checkBoxHasAxis.Size = new System.Drawing.Size(74, 17);
		checkBoxHasAxis.TabIndex = 0;
		checkBoxHasAxis.Text = "&Show axis";
		checkBoxHasAxis.UseVisualStyleBackColor = true;
		checkBoxHasAxis.CheckedChanged += new System.EventHandler(checkBox_CheckedChanged);
		checkBoxHasMajorGridlines.AutoSize = true;
		checkBoxHasMajorGridlines.Location = new System.Drawing.Point(3, 26);
		checkBoxHasMajorGridlines.Name = "checkBoxHasMajorGridlines";
		checkBoxHasMajorGridlines.Size = new System.Drawing.Size(93, 17);
		checkBoxHasMajorGridlines.TabIndex = 1;
		checkBoxHasMajorGridlines.Text = "Major gridlin&es";
		checkBoxHasMajorGridlines.UseVisualStyleBackColor = true;
		checkBoxHasMajorGridlines.CheckedChanged += new System.EventHandler(checkBox_CheckedChanged);
		checkBoxReversed.AutoSize = true;
		checkBoxReversed.Location = new System.Drawing.Point(3, 72);
		checkBoxReversed.Name = "checkBoxReversed";
		checkBoxReversed.Size = new System.Drawing.Size(94, 17);
		checkBoxReversed.TabIndex = 3;
		checkBoxReversed.Text = "&Reverse scale";
		checkBoxReversed.UseVisualStyleBackColor = true;
		checkBoxReversed.CheckedChanged += new System.EventHandler(checkBox_CheckedChanged);
		checkBoxHasMinorGridlines.AutoSize = true;
		checkBoxHasMinorGridlines.Location = new System.Drawing.Point(3, 49);
		checkBoxHasMinorGridlines.Name = "checkBoxHasMinorGridlines";
		checkBoxHasMinorGridlines.Size = new System.Drawing.Size(93, 17);
		checkBoxHasMinorGridlines.TabIndex = 2;
		checkBoxHasMinorGridlines.Text = "Minor gri&dlines";
		checkBoxHasMinorGridlines.UseVisualStyleBackColor = true;
		checkBoxHasMinorGridlines.CheckedChanged += new System.EventHandler(checkBox_CheckedChanged);
		tableLayoutPanelOptions2.AutoSize = true;
		tableLayoutPanelOptions2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		tableLayoutPanelOptions2.ColumnCount = 2;
		tableLayoutPanelOptions2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelOptions2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelOptions2.Controls.Add(comboBoxMinorTickMark, 1, 1);
		tableLayoutPanelOptions2.Controls.Add(comboBoxTickLabelPosition, 1, 2);
		tableLayoutPanelOptions2.Controls.Add(comboBoxMajorTickMark, 1, 0);
		tableLayoutPanelOptions2.Controls.Add(labelTickLabelPosition, 0, 2);
		tableLayoutPanelOptions2.Controls.Add(labelMajorTickMark, 0, 0);
		tableLayoutPanelOptions2.Controls.Add(labelMinorTickMark, 0, 1);
		tableLayoutPanelOptions2.Location = new System.Drawing.Point(109, 3);
		tableLayoutPanelOptions2.Name = "tableLayoutPanelOptions2";
		tableLayoutPanelOptions2.RowCount = 3;
		tableLayoutPanelOptions2.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelOptions2.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelOptions2.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelOptions2.Size = new System.Drawing.Size(207, 81);
		tableLayoutPanelOptions2.TabIndex = 1;
		comboBoxMinorTickMark.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		comboBoxMinorTickMark.FormattingEnabled = true;
		comboBoxMinorTickMark.Items.AddRange(new object[4] { "None", "Inside", "Outside", "Cross" });
		comboBoxMinorTickMark.Location = new System.Drawing.Point(104, 30);
		comboBoxMinorTickMark.Name = "comboBoxMinorTickMark";
		comboBoxMinorTickMark.Size = new System.Drawing.Size(100, 21);
		comboBoxMinorTickMark.TabIndex = 3;
		comboBoxMinorTickMark.SelectedIndexChanged += new System.EventHandler(comboBox_SelectedIndexChanged);
		comboBoxTickLabelPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		comboBoxTickLabelPosition.FormattingEnabled = true;
		comboBoxTickLabelPosition.Items.AddRange(new object[4] { "None", "Low", "High", "Next to Axis" });
		comboBoxTickLabelPosition.Location = new System.Drawing.Point(104, 57);
		comboBoxTickLabelPosition.Name = "comboBoxTickLabelPosition";
		comboBoxTickLabelPosition.Size = new System.Drawing.Size(100, 21);
		comboBoxTickLabelPosition.TabIndex = 5;
		comboBoxTickLabelPosition.SelectedIndexChanged += new System.EventHandler(comboBox_SelectedIndexChanged);
		comboBoxMajorTickMark.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		comboBoxMajorTickMark.FormattingEnabled = true;
		comboBoxMajorTickMark.Items.AddRange(new object[4] { "None", "Inside", "Outside", "Cross" });
		comboBoxMajorTickMark.Location = new System.Drawing.Point(104, 3);
		comboBoxMajorTickMark.Name = "comboBoxMajorTickMark";
		comboBoxMajorTickMark.Size = new System.Drawing.Size(100, 21);
		comboBoxMajorTickMark.TabIndex = 1;
		comboBoxMajorTickMark.SelectedIndexChanged += new System.EventHandler(comboBox_SelectedIndexChanged);
		labelTickLabelPosition.Anchor = System.Windows.Forms.AnchorStyles.Left;
		labelTickLabelPosition.AutoSize = true;
		labelTickLabelPosition.Location = new System.Drawing.Point(3, 61);
		labelTickLabelPosition.Name = "labelTickLabelPosition";
		labelTickLabelPosition.Size = new System.Drawing.Size(95, 13);
		labelTickLabelPosition.TabIndex = 4;
		labelTickLabelPosition.Text = "Tick label &position:";
		labelMajorTickMark.Anchor = System.Windows.Forms.AnchorStyles.Left;
		labelMajorTickMark.AutoSize = true;
		labelMajorTickMark.Location = new System.Drawing.Point(3, 7);
		labelMajorTickMark.Name = "labelMajorTickMark";
		labelMajorTickMark.Size = new System.Drawing.Size(87, 13);
		labelMajorTickMark.TabIndex = 0;
		labelMajorTickMark.Text = "Major tic&k marks:";
		labelMinorTickMark.Anchor = System.Windows.Forms.AnchorStyles.Left;
		labelMinorTickMark.AutoSize = true;
		labelMinorTickMark.Location = new System.Drawing.Point(3, 34);
		labelMinorTickMark.Name = "labelMinorTickMark";
		labelMinorTickMark.Size = new System.Drawing.Size(87, 13);
		labelMinorTickMark.TabIndex = 2;
		labelMinorTickMark.Text = "Minor tic&k marks:";
		tableLayoutPanelScale.AutoSize = true;
		tableLayoutPanelScale.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		tableLayoutPanelScale.ColumnCount = 2;
		tableLayoutPanelScale.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelScale.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelScale.Controls.Add(labelTickMarkSpacing, 0, 0);
		tableLayoutPanelScale.Controls.Add(labelTickLabelSpacing, 0, 1);
		tableLayoutPanelScale.Controls.Add(textBoxTickMarkSpacing, 1, 0);
		tableLayoutPanelScale.Controls.Add(tableLayoutPanelTickLabelSpacing, 1, 1);
		tableLayoutPanelScale.Location = new System.Drawing.Point(11, 153);
		tableLayoutPanelScale.Name = "tableLayoutPanelScale";
		tableLayoutPanelScale.RowCount = 2;
		tableLayoutPanelScale.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelScale.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelScale.Size = new System.Drawing.Size(353, 52);
		tableLayoutPanelScale.TabIndex = 3;
		labelTickMarkSpacing.Anchor = System.Windows.Forms.AnchorStyles.Left;
		labelTickMarkSpacing.AutoSize = true;
		labelTickMarkSpacing.Location = new System.Drawing.Point(3, 6);
		labelTickMarkSpacing.Name = "labelTickMarkSpacing";
		labelTickMarkSpacing.Size = new System.Drawing.Size(107, 13);
		labelTickMarkSpacing.TabIndex = 0;
		labelTickMarkSpacing.Text = "Tick mark &frequency:";
		labelTickLabelSpacing.Anchor = System.Windows.Forms.AnchorStyles.Left;
		labelTickLabelSpacing.AutoSize = true;
		labelTickLabelSpacing.Location = new System.Drawing.Point(3, 32);
		labelTickLabelSpacing.Name = "labelTickLabelSpacing";
		labelTickLabelSpacing.Size = new System.Drawing.Size(106, 13);
		labelTickLabelSpacing.TabIndex = 2;
		labelTickLabelSpacing.Text = "Tick label frequency:";
		textBoxTickMarkSpacing.Location = new System.Drawing.Point(116, 3);
		textBoxTickMarkSpacing.Name = "textBoxTickMarkSpacing";
		textBoxTickMarkSpacing.Size = new System.Drawing.Size(75, 20);
		textBoxTickMarkSpacing.TabIndex = 1;
		tableLayoutPanelTickLabelSpacing.AutoSize = true;
		tableLayoutPanelTickLabelSpacing.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		tableLayoutPanelTickLabelSpacing.ColumnCount = 4;
		tableLayoutPanelTickLabelSpacing.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelTickLabelSpacing.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelTickLabelSpacing.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelTickLabelSpacing.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40f));
		tableLayoutPanelTickLabelSpacing.Controls.Add(radioButtonTickLabelSpacingAuto, 0, 0);
		tableLayoutPanelTickLabelSpacing.Controls.Add(radioButtonTickLabelSpacingManual, 1, 0);
		tableLayoutPanelTickLabelSpacing.Controls.Add(textBoxTickLabelSpacing, 2, 0);
		tableLayoutPanelTickLabelSpacing.Location = new System.Drawing.Point(113, 26);
		tableLayoutPanelTickLabelSpacing.Margin = new System.Windows.Forms.Padding(0);
		tableLayoutPanelTickLabelSpacing.Name = "tableLayoutPanelTickLabelSpacing";
		tableLayoutPanelTickLabelSpacing.RowCount = 1;
		tableLayoutPanelTickLabelSpacing.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelTickLabelSpacing.Size = new System.Drawing.Size(240, 26);
		tableLayoutPanelTickLabelSpacing.TabIndex = 3;
		radioButtonTickLabelSpacingAuto.AutoSize = true;
		radioButtonTickLabelSpacingAuto.Location = new System.Drawing.Point(3, 3);
		radioButtonTickLabelSpacingAuto.Name = "radioButtonTickLabelSpacingAuto";
		radioButtonTickLabelSpacingAuto.Size = new System.Drawing.Size(47, 17);
		radioButtonTickLabelSpacingAuto.TabIndex = 0;
		radioButtonTickLabelSpacingAuto.TabStop = true;
		radioButtonTickLabelSpacingAuto.Text = "&Auto";
		radioButtonTickLabelSpacingAuto.UseVisualStyleBackColor = true;
		radioButtonTickLabelSpacingAuto.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
		radioButtonTickLabelSpacingManual.AutoSize = true;
		radioButtonTickLabelSpacingManual.Location = new System.Drawing.Point(56, 3);
		radioButtonTickLabelSpacingManual.Name = "radioButtonTickLabelSpacingManual";
		radioButtonTickLabelSpacingManual.Size = new System.Drawing.Size(60, 17);
		radioButtonTickLabelSpacingManual.TabIndex = 1;
		radioButtonTickLabelSpacingManual.TabStop = true;
		radioButtonTickLabelSpacingManual.Text = "&Manual";
		radioButtonTickLabelSpacingManual.UseVisualStyleBackColor = true;
		radioButtonTickLabelSpacingManual.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
		textBoxTickLabelSpacing.Location = new System.Drawing.Point(122, 3);
		textBoxTickLabelSpacing.Name = "textBoxTickLabelSpacing";
		textBoxTickLabelSpacing.Size = new System.Drawing.Size(75, 20);
		textBoxTickLabelSpacing.TabIndex = 2;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.Controls.Add(tableLayoutPanelMain);
		base.Name = "PanelChartAxisCategory";
		base.Size = new System.Drawing.Size(480, 480);
		tableLayoutPanelMain.ResumeLayout(false);
		tableLayoutPanelMain.PerformLayout();
		tableLayoutPanelCrosses.ResumeLayout(false);
		tableLayoutPanelCrosses.PerformLayout();
		tableLayoutPanelDisplayOptions.ResumeLayout(false);
		tableLayoutPanelDisplayOptions.PerformLayout();
		tableLayoutPanelOptions.ResumeLayout(false);
		tableLayoutPanelOptions.PerformLayout();
		tableLayoutPanelOptions2.ResumeLayout(false);
		tableLayoutPanelOptions2.PerformLayout();
		tableLayoutPanelScale.ResumeLayout(false);
		tableLayoutPanelScale.PerformLayout();
		tableLayoutPanelTickLabelSpacing.ResumeLayout(false);
		tableLayoutPanelTickLabelSpacing.PerformLayout();
		ResumeLayout(false);
	}
}
