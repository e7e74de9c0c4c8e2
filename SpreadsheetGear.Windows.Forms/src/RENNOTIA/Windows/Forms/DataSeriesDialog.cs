/*
 * Collects fill direction, series type, date unit, trend flag, step and stop for the current range
 * selection and turns them into a DataSeriesCommand. The constructor builds the controls and
 * numeric validators, and InitEx sets the starting choices. The type radio buttons and the trend
 * box have change handlers that keep each other consistent and end in ValidateStateEx, which
 * enables only the groups that apply. OK and Fill go through SetAndValidate, which checks step and
 * stop only when they apply before handing the sender to the base Set.
 */
using SpreadsheetGear.Windows.Forms;
using System;
using System.Windows.Forms;
using SpreadsheetGear;
using SpreadsheetGear.Windows.Forms.Properties;

namespace RENNOTIA.Windows.Forms
{
	internal partial class DataSeriesDialog : Dialog
	{
		/// <summary>
		/// InitializeComponent has to run before the validators are made, because the text boxes
		/// they attach to are null until then.
		/// </summary>
		internal DataSeriesDialog(IWorkbookSet workbookSet)
			: base(workbookSet)
		{
			InitializeComponent();
			InitializeHighDpi();
			// Both boxes accept any double and may be empty; an empty value is given a default by
			// Step and Stop.
			_validatorStep = CreateDecimalValidator(textBoxStep, NumericValidatorKind.Double, 0d, 0d);
			_validatorStep.SetAllowEmpty(true);
			_validatorStop = CreateDecimalValidator(textBoxStop, NumericValidatorKind.Double, 0d, 0d);
			_validatorStop.SetAllowEmpty(true);
		}
		/// <summary>
		/// Setting Linear raises DataSeriesTypeChanged when its state changes, which refreshes the
		/// enabled groups; the step text of 1 matches the fallback in Step.
		/// </summary>
		internal override void InitEx()
		{
			InitFillBy();
			radioButtonTypeLinear.Checked = true;
			radioButtonDateDay.Checked = true;
			_validatorStep.SetText("1");
		}
		/// <summary>
		/// For example, one area of 2 rows by 5 columns fills across, while 5 by 5 fills down
		/// because the test is strictly less than.
		/// </summary>
		private void InitFillBy()
		{
			// A single area wider than it is tall defaults to filling across; anything else,
			// including several areas, fills down.
			if (ActiveValidator.HasValidRange() &&
				RangeSelection.AreaCount == 1 &&
				RangeSelection.RowCount < RangeSelection.ColumnCount)
			{
				radioButtonFillAcross.Checked = true;
			}
			else
				radioButtonFillDown.Checked = true;
		}
		internal override void SetEx(object sender)
		{
			// Only OK and Fill build a command; OK then closes the dialog, while Fill leaves it
			// open.
			if (sender == buttonOK || sender == buttonFill)
			{
				SetCommand(new DataSeriesCommand(RangeSelection, SelectedDataSeriesType, SelectedDataSeriesDate, IsFillDown, IsTrend, Step, Stop));
			}
		}
		/// <summary>
		/// An invalid range disables every group and both action buttons; the date group also needs
		/// Chronological, and step and stop also need UsesStepStop.
		/// </summary>
		internal override void ValidateStateEx()
		{
			bool valid = ActiveValidator.IsValidRange();
			bool useDate = valid && UsesDate;
			bool useStepStop = valid && UsesStepStop;
			lineLabelFillDirection.Enabled = valid;
			lineLabelType.Enabled = valid;
			lineLabelOptions.Enabled = valid;
			lineLabelDate.Enabled = useDate;
			tableLayoutPanelFillBy.Enabled = valid;
			tableLayoutPanelType.Enabled = valid;
			tableLayoutPanelDate.Enabled = useDate;
			tableLayoutPanelStepStop.Enabled = useStepStop;
			checkBoxTrend.Enabled = valid;
			buttonOK.Enabled = valid;
			buttonFill.Enabled = valid;
			// Error marks on the step and stop boxes are cleared once they stop applying, so no
			// stale errors show on disabled fields.
			if (!UsesStepStop)
			{
				_validatorStep.ClearErrorText();
				_validatorStop.ClearErrorText();
			}
		}
		private bool IsFillDown
		{
			get { return radioButtonFillDown.Checked; }
		}
		private bool IsTrend
		{
			get { return checkBoxTrend.Checked; }
		}
		private bool IsValidStep
		{
			get { return _validatorStep.IsValid(); }
		}
		private bool IsValidStop
		{
			get { return _validatorStop.IsValid(); }
		}
		/// <summary>
		/// The radio buttons are tested in a fixed order, and AutoFill is returned when none of the
		/// other three is checked.
		/// </summary>
		private DataSeriesType SelectedDataSeriesType
		{
			get
			{
				if (radioButtonTypeChronological.Checked)
					return DataSeriesType.Chronological;
				if (radioButtonTypeGrowth.Checked)
					return DataSeriesType.Growth;
				if (radioButtonTypeLinear.Checked)
					return DataSeriesType.Linear;
				return DataSeriesType.AutoFill;
			}
		}
		/// <summary>
		/// Day is returned when month, weekday and year are all unchecked.
		/// </summary>
		private DataSeriesDate SelectedDataSeriesDate
		{
			get
			{
				if (radioButtonDateMonth.Checked)
					return DataSeriesDate.Month;
				if (radioButtonDateWeekday.Checked)
					return DataSeriesDate.Weekday;
				if (radioButtonDateYear.Checked)
					return DataSeriesDate.Year;
				return DataSeriesDate.Day;
			}
		}
		private double Step
		{
			get
			{
				if (UsesStepStop && IsValidStep)
				{
					if (_validatorStep.IsEmpty())
						return 1d;// Default value.
					return _validatorStep.GetDoubleValue();
				}

				// Step falls back to 1 whenever it does not apply or the text is invalid, so the
				// command never gets a zero default.
				return 1d;
			}
		}
		/// <summary>
		/// Stop reads Step, so an invalid step text makes Step return 1 and an empty stop then
		/// gives double.MaxValue.
		/// </summary>
		private double Stop
		{
			get
			{
				if (UsesStepStop && IsValidStop)
				{
					if (_validatorStop.IsEmpty())
					{
						// An empty stop means no limit: the sentinel takes the step's sign, so a
						// negative step runs toward double.MinValue and a positive or zero step
						// toward double.MaxValue.
						if (Step < 0d)
							return double.MinValue;
						else
							return double.MaxValue;
					}
					return _validatorStop.GetDoubleValue();
				}
				// NaN is passed when step and stop do not apply (auto fill or trend), so the
				// command gets no stop value.
				return double.NaN;
			}
		}
		private bool UsesDate
		{
			get { return SelectedDataSeriesType == DataSeriesType.Chronological; }
		}
		private bool UsesStepStop
		{
			get
			{
				// Trend fitting takes its step from the selection, so step and stop are only used
				// for non-auto-fill series without trend.
				return SelectedDataSeriesType != DataSeriesType.AutoFill &&
					!IsTrend;
			}
		}
		/// <summary>
		/// Only Linear and Growth allow trend; AutoFill and Chronological return false, which the
		/// change handlers use to clear the trend box or switch the type.
		/// </summary>
		private bool UsesTrend
		{
			get
			{
				switch (SelectedDataSeriesType)
				{
					case DataSeriesType.Linear:
					case DataSeriesType.Growth:
						return true;
				}

				return false;
			}
		}
		/// <summary>
		/// OK passes true, so the dialog closes after the command is set.
		/// </summary>
		private void OK_Click(object sender, EventArgs e)
		{
			SetAndValidate(sender, true);
		}
		/// <summary>
		/// Fill passes false, so the dialog stays open for another fill.
		/// </summary>
		private void Fill_Click(object sender, EventArgs e)
		{
			SetAndValidate(sender, false);
		}
		private void Close_Click(object sender, EventArgs e)
		{
			Close();
		}
		private void TrendOptionChanged(object sender, EventArgs e)
		{
			// Trend only works with linear or growth, so checking it switches the type to Linear;
			// that radio change raises DataSeriesTypeChanged, which revalidates.
			if (IsTrend && !UsesTrend)
				radioButtonTypeLinear.Checked = true;
			else
				ValidateStateEx();
		}
		private void DataSeriesTypeChanged(object sender, EventArgs e)
		{
			DialogRadioButton radioButton = (DialogRadioButton)sender;
			// CheckedChanged fires for both the button being cleared and the one being set; only
			// the newly checked one is acted on, so the handler runs once per switch.
			if (radioButton.Checked)
			{
				// Picking auto fill or chronological clears the trend box instead; its change
				// event revalidates, so ValidateStateEx is called here only when nothing else
				// changes.
				if (IsTrend && !UsesTrend)
					checkBoxTrend.Checked = false;
				else
					ValidateStateEx();
			}
		}
		/// <summary>
		/// Both validators run before either result is read, so each box is checked even when the
		/// first one fails.
		/// </summary>
		private void SetAndValidate(object sender, bool close)
		{
			bool valid = true;
			// Step and stop are validated only when they apply, so a bad value left in a disabled
			// box never blocks Fill or OK.
			if (UsesStepStop)
			{
				_validatorStep.Validate();
				_validatorStop.Validate();
				valid = IsValidStep && IsValidStop;
			}
			if (valid)
			{
				Set(sender, close);
			}
		}

		/// <summary>
		/// The null check guards components, since the dialog may have no container of components
		/// to dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Lays out a five-column main table with fixed 10-pixel gaps: fill direction, type and
		/// date sit side by side on top, with options, step and stop, and the buttons spanning all
		/// columns below. Only the type radio buttons and the trend box get change handlers; the
		/// date and fill radio buttons are read only when the command is built. The form location
		/// is bound to a saved setting with a manual start position, so the dialog reopens where it
		/// was last moved.
		/// </summary>
		private void InitializeComponent()
		{
			tableLayoutPanelMain = new TableLayoutPanel();
			tableLayoutPanelType = new TableLayoutPanel();
			radioButtonTypeAutoFill = new DialogRadioButton();
			radioButtonTypeChronological = new DialogRadioButton();
			radioButtonTypeLinear = new DialogRadioButton();
			radioButtonTypeGrowth = new DialogRadioButton();
			lineLabelType = new LineLabel();
			lineLabelOptions = new LineLabel();
			tableLayoutPanelOptions = new TableLayoutPanel();
			checkBoxTrend = new DialogCheckBox();
			tableLayoutPanelStepStop = new TableLayoutPanel();
			labelStep = new Label();
			labelStop = new Label();
			textBoxStep = new TextBox();
			textBoxStop = new TextBox();
			tableLayoutPanelButtons = new TableLayoutPanel();
			buttonFill = new Button();
			buttonOK = new Button();
			buttonClose = new Button();
			lineLabelDate = new LineLabel();
			tableLayoutPanelDate = new TableLayoutPanel();
			radioButtonDateDay = new DialogRadioButton();
			radioButtonDateMonth = new DialogRadioButton();
			radioButtonDateYear = new DialogRadioButton();
			radioButtonDateWeekday = new DialogRadioButton();
			tableLayoutPanelFillBy = new TableLayoutPanel();
			radioButtonFillDown = new DialogRadioButton();
			radioButtonFillAcross = new DialogRadioButton();
			lineLabelFillDirection = new LineLabel();
			tableLayoutPanelMain.SuspendLayout();
			tableLayoutPanelType.SuspendLayout();
			tableLayoutPanelOptions.SuspendLayout();
			tableLayoutPanelStepStop.SuspendLayout();
			tableLayoutPanelButtons.SuspendLayout();
			tableLayoutPanelDate.SuspendLayout();
			tableLayoutPanelFillBy.SuspendLayout();
			SuspendLayout();
			// 
			// tableLayoutPanelMain
			// 
			tableLayoutPanelMain.AutoSize = true;
			tableLayoutPanelMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableLayoutPanelMain.ColumnCount = 5;
			tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
			tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
			tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelMain.Controls.Add(tableLayoutPanelType, 2, 1);
			tableLayoutPanelMain.Controls.Add(lineLabelType, 2, 0);
			tableLayoutPanelMain.Controls.Add(lineLabelOptions, 0, 3);
			tableLayoutPanelMain.Controls.Add(tableLayoutPanelOptions, 0, 6);
			tableLayoutPanelMain.Controls.Add(tableLayoutPanelStepStop, 0, 4);
			tableLayoutPanelMain.Controls.Add(tableLayoutPanelButtons, 0, 8);
			tableLayoutPanelMain.Controls.Add(lineLabelDate, 4, 0);
			tableLayoutPanelMain.Controls.Add(tableLayoutPanelDate, 4, 1);
			tableLayoutPanelMain.Controls.Add(tableLayoutPanelFillBy, 0, 1);
			tableLayoutPanelMain.Controls.Add(lineLabelFillDirection, 0, 0);
			tableLayoutPanelMain.Location = new System.Drawing.Point(10, 10);
			tableLayoutPanelMain.Margin = new Padding(10);
			tableLayoutPanelMain.Name = "tableLayoutPanelMain";
			tableLayoutPanelMain.RowCount = 9;
			tableLayoutPanelMain.RowStyles.Add(new RowStyle());
			tableLayoutPanelMain.RowStyles.Add(new RowStyle());
			tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
			tableLayoutPanelMain.RowStyles.Add(new RowStyle());
			tableLayoutPanelMain.RowStyles.Add(new RowStyle());
			tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 6F));
			tableLayoutPanelMain.RowStyles.Add(new RowStyle());
			tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
			tableLayoutPanelMain.RowStyles.Add(new RowStyle());
			tableLayoutPanelMain.Size = new System.Drawing.Size(346, 262);
			tableLayoutPanelMain.TabIndex = 0;
			// 
			// tableLayoutPanelType
			// 
			tableLayoutPanelType.AutoSize = true;
			tableLayoutPanelType.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableLayoutPanelType.ColumnCount = 1;
			tableLayoutPanelType.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelType.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			tableLayoutPanelType.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			tableLayoutPanelType.Controls.Add(radioButtonTypeAutoFill, 0, 0);
			tableLayoutPanelType.Controls.Add(radioButtonTypeChronological, 0, 1);
			tableLayoutPanelType.Controls.Add(radioButtonTypeLinear, 0, 2);
			tableLayoutPanelType.Controls.Add(radioButtonTypeGrowth, 0, 3);
			tableLayoutPanelType.Location = new System.Drawing.Point(119, 24);
			tableLayoutPanelType.Name = "tableLayoutPanelType";
			tableLayoutPanelType.RowCount = 4;
			tableLayoutPanelType.RowStyles.Add(new RowStyle());
			tableLayoutPanelType.RowStyles.Add(new RowStyle());
			tableLayoutPanelType.RowStyles.Add(new RowStyle());
			tableLayoutPanelType.RowStyles.Add(new RowStyle());
			tableLayoutPanelType.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanelType.Size = new System.Drawing.Size(95, 92);
			tableLayoutPanelType.TabIndex = 3;
			// 
			// radioButtonTypeAutoFill
			// 
			radioButtonTypeAutoFill.AutoSize = true;
			radioButtonTypeAutoFill.Location = new System.Drawing.Point(3, 3);
			radioButtonTypeAutoFill.Name = "radioButtonTypeAutoFill";
			radioButtonTypeAutoFill.Size = new System.Drawing.Size(62, 17);
			radioButtonTypeAutoFill.TabIndex = 0;
			radioButtonTypeAutoFill.TabStop = true;
			radioButtonTypeAutoFill.Text = "Auto &Fill";
			radioButtonTypeAutoFill.UseVisualStyleBackColor = true;
			radioButtonTypeAutoFill.CheckedChanged += DataSeriesTypeChanged;
			// 
			// radioButtonTypeChronological
			// 
			radioButtonTypeChronological.AutoSize = true;
			radioButtonTypeChronological.Location = new System.Drawing.Point(3, 26);
			radioButtonTypeChronological.Name = "radioButtonTypeChronological";
			radioButtonTypeChronological.Size = new System.Drawing.Size(89, 17);
			radioButtonTypeChronological.TabIndex = 1;
			radioButtonTypeChronological.TabStop = true;
			radioButtonTypeChronological.Text = "C&hronological";
			radioButtonTypeChronological.UseVisualStyleBackColor = true;
			radioButtonTypeChronological.CheckedChanged += DataSeriesTypeChanged;
			// 
			// radioButtonTypeLinear
			// 
			radioButtonTypeLinear.AutoSize = true;
			radioButtonTypeLinear.Location = new System.Drawing.Point(3, 49);
			radioButtonTypeLinear.Name = "radioButtonTypeLinear";
			radioButtonTypeLinear.Size = new System.Drawing.Size(54, 17);
			radioButtonTypeLinear.TabIndex = 2;
			radioButtonTypeLinear.TabStop = true;
			radioButtonTypeLinear.Text = "&Linear";
			radioButtonTypeLinear.UseVisualStyleBackColor = true;
			radioButtonTypeLinear.CheckedChanged += DataSeriesTypeChanged;
			// 
			// radioButtonTypeGrowth
			// 
			radioButtonTypeGrowth.AutoSize = true;
			radioButtonTypeGrowth.Location = new System.Drawing.Point(3, 72);
			radioButtonTypeGrowth.Name = "radioButtonTypeGrowth";
			radioButtonTypeGrowth.Size = new System.Drawing.Size(59, 17);
			radioButtonTypeGrowth.TabIndex = 3;
			radioButtonTypeGrowth.TabStop = true;
			radioButtonTypeGrowth.Text = "&Growth";
			radioButtonTypeGrowth.UseVisualStyleBackColor = true;
			radioButtonTypeGrowth.CheckedChanged += DataSeriesTypeChanged;
			// 
			// lineLabelType
			// 
			lineLabelType.Dock = DockStyle.Top;
			lineLabelType.Location = new System.Drawing.Point(119, 3);
			lineLabelType.Name = "lineLabelType";
			lineLabelType.Size = new System.Drawing.Size(100, 15);
			lineLabelType.TabIndex = 2;
			lineLabelType.TabStop = false;
			lineLabelType.Text = "Type";
			// 
			// lineLabelOptions
			// 
			tableLayoutPanelMain.SetColumnSpan(lineLabelOptions, 5);
			lineLabelOptions.Dock = DockStyle.Top;
			lineLabelOptions.Location = new System.Drawing.Point(3, 132);
			lineLabelOptions.Name = "lineLabelOptions";
			lineLabelOptions.Size = new System.Drawing.Size(340, 15);
			lineLabelOptions.TabIndex = 6;
			lineLabelOptions.TabStop = false;
			lineLabelOptions.Text = "Options";
			// 
			// tableLayoutPanelOptions
			// 
			tableLayoutPanelOptions.AutoSize = true;
			tableLayoutPanelOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableLayoutPanelOptions.ColumnCount = 2;
			tableLayoutPanelMain.SetColumnSpan(tableLayoutPanelOptions, 5);
			tableLayoutPanelOptions.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
			tableLayoutPanelOptions.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelOptions.Controls.Add(checkBoxTrend, 1, 0);
			tableLayoutPanelOptions.Location = new System.Drawing.Point(3, 191);
			tableLayoutPanelOptions.Name = "tableLayoutPanelOptions";
			tableLayoutPanelOptions.RowCount = 1;
			tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
			tableLayoutPanelOptions.Size = new System.Drawing.Size(167, 23);
			tableLayoutPanelOptions.TabIndex = 8;
			// 
			// checkBoxTrend
			// 
			checkBoxTrend.AutoSize = true;
			checkBoxTrend.Location = new System.Drawing.Point(8, 3);
			checkBoxTrend.Name = "checkBoxTrend";
			checkBoxTrend.Size = new System.Drawing.Size(156, 17);
			checkBoxTrend.TabIndex = 0;
			checkBoxTrend.Text = "Linear &trend or growth trend";
			checkBoxTrend.UseVisualStyleBackColor = true;
			checkBoxTrend.CheckedChanged += TrendOptionChanged;
			// 
			// tableLayoutPanelStepStop
			// 
			tableLayoutPanelStepStop.AutoSize = true;
			tableLayoutPanelStepStop.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableLayoutPanelStepStop.ColumnCount = 6;
			tableLayoutPanelMain.SetColumnSpan(tableLayoutPanelStepStop, 5);
			tableLayoutPanelStepStop.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelStepStop.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelStepStop.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			tableLayoutPanelStepStop.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelStepStop.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelStepStop.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			tableLayoutPanelStepStop.Controls.Add(labelStep, 0, 0);
			tableLayoutPanelStepStop.Controls.Add(labelStop, 3, 0);
			tableLayoutPanelStepStop.Controls.Add(textBoxStep, 1, 0);
			tableLayoutPanelStepStop.Controls.Add(textBoxStop, 4, 0);
			tableLayoutPanelStepStop.Location = new System.Drawing.Point(3, 153);
			tableLayoutPanelStepStop.Name = "tableLayoutPanelStepStop";
			tableLayoutPanelStepStop.RowCount = 1;
			tableLayoutPanelStepStop.RowStyles.Add(new RowStyle());
			tableLayoutPanelStepStop.Size = new System.Drawing.Size(288, 26);
			tableLayoutPanelStepStop.TabIndex = 7;
			// 
			// labelStep
			// 
			labelStep.Anchor = AnchorStyles.Left;
			labelStep.AutoSize = true;
			labelStep.Location = new System.Drawing.Point(3, 6);
			labelStep.Name = "labelStep";
			labelStep.Size = new System.Drawing.Size(32, 13);
			labelStep.TabIndex = 0;
			labelStep.Text = "&Step:";
			// 
			// labelStop
			// 
			labelStop.Anchor = AnchorStyles.Left;
			labelStop.AutoSize = true;
			labelStop.Location = new System.Drawing.Point(147, 6);
			labelStop.Name = "labelStop";
			labelStop.Size = new System.Drawing.Size(32, 13);
			labelStop.TabIndex = 2;
			labelStop.Text = "St&op:";
			// 
			// textBoxStep
			// 
			textBoxStep.Location = new System.Drawing.Point(41, 3);
			textBoxStep.Name = "textBoxStep";
			textBoxStep.Size = new System.Drawing.Size(80, 20);
			textBoxStep.TabIndex = 1;
			// 
			// textBoxStop
			// 
			textBoxStop.Location = new System.Drawing.Point(185, 3);
			textBoxStop.Name = "textBoxStop";
			textBoxStop.Size = new System.Drawing.Size(80, 20);
			textBoxStop.TabIndex = 3;
			// 
			// tableLayoutPanelButtons
			// 
			tableLayoutPanelButtons.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			tableLayoutPanelButtons.AutoSize = true;
			tableLayoutPanelButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableLayoutPanelButtons.ColumnCount = 3;
			tableLayoutPanelMain.SetColumnSpan(tableLayoutPanelButtons, 5);
			tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelButtons.Controls.Add(buttonFill, 0, 0);
			tableLayoutPanelButtons.Controls.Add(buttonOK, 0, 0);
			tableLayoutPanelButtons.Controls.Add(buttonClose, 2, 0);
			tableLayoutPanelButtons.Location = new System.Drawing.Point(103, 230);
			tableLayoutPanelButtons.Margin = new Padding(3, 3, 0, 3);
			tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
			tableLayoutPanelButtons.RowCount = 1;
			tableLayoutPanelButtons.RowStyles.Add(new RowStyle());
			tableLayoutPanelButtons.Size = new System.Drawing.Size(243, 29);
			tableLayoutPanelButtons.TabIndex = 9;
			// 
			// buttonFill
			// 
			buttonFill.AutoSize = true;
			buttonFill.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			buttonFill.Location = new System.Drawing.Point(84, 3);
			buttonFill.MinimumSize = new System.Drawing.Size(75, 0);
			buttonFill.Name = "buttonFill";
			buttonFill.Size = new System.Drawing.Size(75, 23);
			buttonFill.TabIndex = 1;
			buttonFill.Text = "F&ill";
			buttonFill.UseVisualStyleBackColor = true;
			buttonFill.Click += Fill_Click;
			// 
			// buttonOK
			// 
			buttonOK.AutoSize = true;
			buttonOK.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			buttonOK.Location = new System.Drawing.Point(3, 3);
			buttonOK.MinimumSize = new System.Drawing.Size(75, 0);
			buttonOK.Name = "buttonOK";
			buttonOK.Size = new System.Drawing.Size(75, 23);
			buttonOK.TabIndex = 0;
			buttonOK.Text = "OK";
			buttonOK.UseVisualStyleBackColor = true;
			buttonOK.Click += OK_Click;
			// 
			// buttonClose
			// 
			buttonClose.AutoSize = true;
			buttonClose.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			buttonClose.DialogResult = DialogResult.Cancel;
			buttonClose.Location = new System.Drawing.Point(165, 3);
			buttonClose.MinimumSize = new System.Drawing.Size(75, 0);
			buttonClose.Name = "buttonClose";
			buttonClose.Size = new System.Drawing.Size(75, 23);
			buttonClose.TabIndex = 2;
			buttonClose.Text = "Close";
			buttonClose.UseVisualStyleBackColor = true;
			buttonClose.Click += Close_Click;
			// 
			// lineLabelDate
			// 
			lineLabelDate.Dock = DockStyle.Top;
			lineLabelDate.Location = new System.Drawing.Point(235, 3);
			lineLabelDate.Name = "lineLabelDate";
			lineLabelDate.Size = new System.Drawing.Size(108, 15);
			lineLabelDate.TabIndex = 4;
			lineLabelDate.Text = "Date";
			// 
			// tableLayoutPanelDate
			// 
			tableLayoutPanelDate.AutoSize = true;
			tableLayoutPanelDate.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableLayoutPanelDate.ColumnCount = 1;
			tableLayoutPanelDate.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelDate.Controls.Add(radioButtonDateDay, 0, 0);
			tableLayoutPanelDate.Controls.Add(radioButtonDateMonth, 0, 2);
			tableLayoutPanelDate.Controls.Add(radioButtonDateYear, 0, 3);
			tableLayoutPanelDate.Controls.Add(radioButtonDateWeekday, 0, 1);
			tableLayoutPanelDate.Location = new System.Drawing.Point(235, 24);
			tableLayoutPanelDate.Name = "tableLayoutPanelDate";
			tableLayoutPanelDate.RowCount = 4;
			tableLayoutPanelDate.RowStyles.Add(new RowStyle());
			tableLayoutPanelDate.RowStyles.Add(new RowStyle());
			tableLayoutPanelDate.RowStyles.Add(new RowStyle());
			tableLayoutPanelDate.RowStyles.Add(new RowStyle());
			tableLayoutPanelDate.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanelDate.Size = new System.Drawing.Size(77, 92);
			tableLayoutPanelDate.TabIndex = 5;
			// 
			// radioButtonDateDay
			// 
			radioButtonDateDay.AutoSize = true;
			radioButtonDateDay.Location = new System.Drawing.Point(3, 3);
			radioButtonDateDay.Name = "radioButtonDateDay";
			radioButtonDateDay.Size = new System.Drawing.Size(44, 17);
			radioButtonDateDay.TabIndex = 0;
			radioButtonDateDay.TabStop = true;
			radioButtonDateDay.Text = "D&ay";
			radioButtonDateDay.UseVisualStyleBackColor = true;
			// 
			// radioButtonDateMonth
			// 
			radioButtonDateMonth.AutoSize = true;
			radioButtonDateMonth.Location = new System.Drawing.Point(3, 49);
			radioButtonDateMonth.Name = "radioButtonDateMonth";
			radioButtonDateMonth.Size = new System.Drawing.Size(55, 17);
			radioButtonDateMonth.TabIndex = 2;
			radioButtonDateMonth.TabStop = true;
			radioButtonDateMonth.Text = "&Month";
			radioButtonDateMonth.UseVisualStyleBackColor = true;
			// 
			// radioButtonDateYear
			// 
			radioButtonDateYear.AutoSize = true;
			radioButtonDateYear.Location = new System.Drawing.Point(3, 72);
			radioButtonDateYear.Name = "radioButtonDateYear";
			radioButtonDateYear.Size = new System.Drawing.Size(47, 17);
			radioButtonDateYear.TabIndex = 3;
			radioButtonDateYear.TabStop = true;
			radioButtonDateYear.Text = "&Year";
			radioButtonDateYear.UseVisualStyleBackColor = true;
			// 
			// radioButtonDateWeekday
			// 
			radioButtonDateWeekday.AutoSize = true;
			radioButtonDateWeekday.Location = new System.Drawing.Point(3, 26);
			radioButtonDateWeekday.Name = "radioButtonDateWeekday";
			radioButtonDateWeekday.Size = new System.Drawing.Size(71, 17);
			radioButtonDateWeekday.TabIndex = 1;
			radioButtonDateWeekday.TabStop = true;
			radioButtonDateWeekday.Text = "&Weekday";
			radioButtonDateWeekday.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanelFillBy
			// 
			tableLayoutPanelFillBy.AutoSize = true;
			tableLayoutPanelFillBy.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableLayoutPanelFillBy.ColumnCount = 1;
			tableLayoutPanelFillBy.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelFillBy.Controls.Add(radioButtonFillDown, 0, 0);
			tableLayoutPanelFillBy.Controls.Add(radioButtonFillAcross, 0, 1);
			tableLayoutPanelFillBy.Location = new System.Drawing.Point(3, 24);
			tableLayoutPanelFillBy.Name = "tableLayoutPanelFillBy";
			tableLayoutPanelFillBy.RowCount = 2;
			tableLayoutPanelFillBy.RowStyles.Add(new RowStyle());
			tableLayoutPanelFillBy.RowStyles.Add(new RowStyle());
			tableLayoutPanelFillBy.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanelFillBy.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanelFillBy.Size = new System.Drawing.Size(63, 46);
			tableLayoutPanelFillBy.TabIndex = 1;
			// 
			// radioButtonFillDown
			// 
			radioButtonFillDown.AutoSize = true;
			radioButtonFillDown.Location = new System.Drawing.Point(3, 3);
			radioButtonFillDown.Name = "radioButtonFillDown";
			radioButtonFillDown.Size = new System.Drawing.Size(53, 17);
			radioButtonFillDown.TabIndex = 0;
			radioButtonFillDown.TabStop = true;
			radioButtonFillDown.Text = "Dow&n";
			radioButtonFillDown.UseVisualStyleBackColor = true;
			// 
			// radioButtonFillAcross
			// 
			radioButtonFillAcross.AutoSize = true;
			radioButtonFillAcross.Location = new System.Drawing.Point(3, 26);
			radioButtonFillAcross.Name = "radioButtonFillAcross";
			radioButtonFillAcross.Size = new System.Drawing.Size(57, 17);
			radioButtonFillAcross.TabIndex = 1;
			radioButtonFillAcross.TabStop = true;
			radioButtonFillAcross.Text = "A&cross";
			radioButtonFillAcross.UseVisualStyleBackColor = true;
			// 
			// lineLabelFillDirection
			// 
			lineLabelFillDirection.Dock = DockStyle.Top;
			lineLabelFillDirection.Location = new System.Drawing.Point(3, 3);
			lineLabelFillDirection.Name = "lineLabelFillDirection";
			lineLabelFillDirection.Size = new System.Drawing.Size(100, 15);
			lineLabelFillDirection.TabIndex = 0;
			lineLabelFillDirection.Text = "Fill direction";
			// 
			// DataSeriesDialog
			// 
			AcceptButton = buttonOK;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			CancelButton = buttonClose;
			ClientSize = new System.Drawing.Size(379, 300);
			Controls.Add(tableLayoutPanelMain);
			DataBindings.Add(new System.Windows.Forms.Binding("Location", Settings.Default, "DataSeriesDialogLocation", true, DataSourceUpdateMode.OnPropertyChanged));
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Location = Settings.Default.DataSeriesDialogLocation;
			Margin = new Padding(2);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "DataSeriesDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Text = "Data Series";
			tableLayoutPanelMain.ResumeLayout(false);
			tableLayoutPanelMain.PerformLayout();
			tableLayoutPanelType.ResumeLayout(false);
			tableLayoutPanelType.PerformLayout();
			tableLayoutPanelOptions.ResumeLayout(false);
			tableLayoutPanelOptions.PerformLayout();
			tableLayoutPanelStepStop.ResumeLayout(false);
			tableLayoutPanelStepStop.PerformLayout();
			tableLayoutPanelButtons.ResumeLayout(false);
			tableLayoutPanelButtons.PerformLayout();
			tableLayoutPanelDate.ResumeLayout(false);
			tableLayoutPanelDate.PerformLayout();
			tableLayoutPanelFillBy.ResumeLayout(false);
			tableLayoutPanelFillBy.PerformLayout();
			ResumeLayout(false);
			PerformLayout();

		}

		/// <summary>
		/// Created in the constructor; they parse the step and stop boxes and track whether each is
		/// empty or valid.
		/// </summary>
		private NumericValidator _validatorStep;
		private NumericValidator _validatorStop;
		private System.ComponentModel.IContainer components;
		private TableLayoutPanel tableLayoutPanelMain;
		private TableLayoutPanel tableLayoutPanelType;
		private DialogRadioButton radioButtonTypeAutoFill;
		private DialogRadioButton radioButtonTypeChronological;
		private DialogRadioButton radioButtonTypeLinear;
		private DialogRadioButton radioButtonTypeGrowth;
		private LineLabel lineLabelType;
		private TableLayoutPanel tableLayoutPanelOptions;
		private DialogCheckBox checkBoxTrend;
		private TableLayoutPanel tableLayoutPanelButtons;
		private Button buttonFill;
		private Button buttonOK;
		private Button buttonClose;
		private TableLayoutPanel tableLayoutPanelStepStop;
		private Label labelStep;
		private LineLabel lineLabelOptions;
		private LineLabel lineLabelDate;
		private Label labelStop;
		private TextBox textBoxStep;
		private TextBox textBoxStop;
		private TableLayoutPanel tableLayoutPanelDate;
		private DialogRadioButton radioButtonDateDay;
		private DialogRadioButton radioButtonDateMonth;
		private DialogRadioButton radioButtonDateWeekday;
		private DialogRadioButton radioButtonDateYear;
		private TableLayoutPanel tableLayoutPanelFillBy;
		private DialogRadioButton radioButtonFillDown;
		private DialogRadioButton radioButtonFillAcross;
		private LineLabel lineLabelFillDirection;
	}
}
