/*
 * Edits the error bars of one chart series in one direction, as a Windows Forms panel. SetSeries
 * stores the series and direction, then UpdateAllInDialog copies the current settings into the
 * radio buttons, the cap check box and the text bindings. Control events go to RefreshValue.
 * DialogValuesUpdatedToObject and ValidateDialog turn the control state into an ErrorBarCommand in
 * UpdateWithConditionalValidation and run it through ExecuteCommand. UpdateControlsAvailablity
 * enables only the inputs that fit the chosen include and type.
 */
using NumericInputKind = SpreadsheetGear.Windows.Forms.NumberType;
using ErrorBarCommand = SpreadsheetGear.Commands.Charts.SetChartCommand.sErrorBarsFormatCommand;
using ChartSeries = SpreadsheetGear.Advanced.Cells.ChartSeries;
using SpreadsheetGear.Windows.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Commands;

#pragma warning disable 1591

partial class ErrorBarPanel : PanelBase
{
	private System.ComponentModel.IContainer components;
	/// <summary>
	/// Set by SetSeries. All reads and writes go through it, so it must be set before any refresh;
	/// GetSeriesDynamic casts it to ChartSeries.
	/// </summary>
	private ISeries _series;
	private ErrorBarDirection _errorBarDirection;
	/// <summary>
	/// Bindings for the fixed, percent and standard-deviation boxes, created in the constructor;
	/// UpdateWithConditionalValidation reads the one matching the selected type.
	/// </summary>
	private NumericValidator _refElFixed;
	private NumericValidator _refElPercent;
	private NumericValidator _refElStDev;
	/// <summary>
	/// Bindings for the custom plus and minus text boxes, both marked mandatory.
	/// </summary>
	private ControlBinding _ctrlRefTextCustomPlus;
	private ControlBinding _ctrlRefTextCustomMinus;

	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
	private SectionTitleLabel lineLabelDisplayOptions;
	private SectionTitleLabel lineLabelErrorValue;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDisplayOptions;
	private System.Windows.Forms.RadioButton radioButtonNone;
	private System.Windows.Forms.RadioButton radioButtonPlus;
	private System.Windows.Forms.RadioButton radioButtonMinus;
	private System.Windows.Forms.RadioButton radioButtonBoth;
	private System.Windows.Forms.CheckBox checkBoxShowCap;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelErrorValue;
	private System.Windows.Forms.TextBox textBoxStDev;
	private System.Windows.Forms.RadioButton radioButtonStError;
	private System.Windows.Forms.RadioButton radioButtonStDev;
	private System.Windows.Forms.TextBox textBoxPercent;
	private System.Windows.Forms.RadioButton radioButtonPercent;
	private System.Windows.Forms.TextBox textBoxFixedValue;
	private System.Windows.Forms.RadioButton radioButtonFixedValue;
	private System.Windows.Forms.RadioButton radioButtonCustom;
	private System.Windows.Forms.TextBox textBoxCustomPlus;
	private System.Windows.Forms.TextBox textBoxCustomMinus;
	private System.Windows.Forms.Label labelCustomPlus;
	private System.Windows.Forms.Label labelCustomMinus;


	public ErrorBarPanel()
		: this(null)
	{
	}

	internal ErrorBarPanel(SpreadsheetGearBaseForm form)
		: base(form)
	{
		// This must run first, because the bindings below wrap text boxes that InitializeComponent
		// creates.
		this.InitializeComponent();

		this._initControls();

		this._refElFixed = this.CreateRangeBinding(this.textBoxFixedValue, NumericInputKind.Double, 0, 0);
		this._refElPercent = this.CreateRangeBinding(this.textBoxPercent, NumericInputKind.Double, 0, 0);
		this._refElStDev = this.CreateRangeBinding(this.textBoxStDev, NumericInputKind.Double, 0, 0);
		this._ctrlRefTextCustomPlus = this.CreateBinding(this.textBoxCustomPlus, true);
		this._ctrlRefTextCustomPlus.SetMandatory(true);
		this._ctrlRefTextCustomMinus = this.CreateBinding(this.textBoxCustomMinus, true);
		this._ctrlRefTextCustomMinus.SetMandatory(true);
	}

	internal override void InitControls()
	{
		// The whole panel is disabled when the active validator reports that its buttons are
		// unavailable.
		this.Enabled = this.PropertyValidMember();

		this.UpdateControlsAvailablity();
	}

	internal void SetSeries(ISeries series, ErrorBarDirection errorBarDirection)
	{
		this._series = series;
		this._errorBarDirection = errorBarDirection;
		
		// Reloads every control from the newly stored series and direction.
		this.UpdateAllControls();
	}

	internal override void UpdateAllInDialog()
	{
		ErrorBarInclude include = default;
		ErrorBarType type = default;
		double errorBarValue = default;
		EndStyleCap endCap = default;
		String errorBarPlus = null, errorBarMinus = null;
		// GetErrorBars fills these locals by ref; any value it does not set keeps the default
		// given above.
		this.GetSeriesDynamic().GetErrorBars(this._errorBarDirection, ref include,
			ref type, ref endCap, ref errorBarValue, ref errorBarPlus, ref errorBarMinus);

		// An include value with no matching case leaves the display radio buttons as they were.
		switch (include)
		{
			case ErrorBarInclude.None:
				this.radioButtonNone.Checked = true;
				break;

			case ErrorBarInclude.Minus:
				this.radioButtonMinus.Checked = true;
				break;

			case ErrorBarInclude.Plus:
				this.radioButtonPlus.Checked = true;
				break;

			case ErrorBarInclude.Both:
				this.radioButtonBoth.Checked = true;
				break;
		}

		// Only EndStyleCap.Cap checks the box; every other value clears it.
		this.checkBoxShowCap.Checked = (endCap == EndStyleCap.Cap);

		// Both custom boxes are reset to empty unless the type is Custom, so showing a non-custom
		// series blanks them.
		String plusText = "";
		String minusText = "";

		switch (type)
		{
			case ErrorBarType.Fixed:
				this.radioButtonFixedValue.Checked = true;
				this._refElFixed.SetRefText(errorBarValue.ToString());
				break;

			case ErrorBarType.Percentage:
				this.radioButtonPercent.Checked = true;
				this._refElPercent.SetRefText(errorBarValue.ToString());
				break;

			case ErrorBarType.StandardDeviation:
				this.radioButtonStDev.Checked = true;
				this._refElStDev.SetRefText(errorBarValue.ToString());
				break;

			case ErrorBarType.StandardError:
				this.radioButtonStError.Checked = true;
				break;

			case ErrorBarType.Custom:
				this.radioButtonCustom.Checked = true;
				if (errorBarPlus != null)
					plusText = errorBarPlus;

				if (errorBarMinus != null)
					minusText = errorBarMinus;
				break;
		}

		this._ctrlRefTextCustomPlus.SetRefText(plusText);
		this._ctrlRefTextCustomMinus.SetRefText(minusText);

		// Each binding is updated after all texts are set, including those of unselected types.
		this._refElFixed.Update();
		this._refElPercent.Update();
		this._refElStDev.Update();
		this._ctrlRefTextCustomPlus.Update();
		this._ctrlRefTextCustomMinus.Update();
	}

	#region Save form data in dialog to series object

	internal override void DialogValuesUpdatedToObject(object sender)
	{
		// In Custom mode, edits to the custom text boxes return early: no command runs and
		// availability is not recomputed. For other senders, Plus or Both restores the plus
		// binding, Minus restores the minus binding, and None applies the settings.
		if (this.GetErrorBarType() == ErrorBarType.Custom)
		{
			if (sender == this.textBoxCustomPlus ||
				sender == this.textBoxCustomMinus)
				return;

			switch (this.GetErrorBarInclude())
			{
				case ErrorBarInclude.Plus:
				case ErrorBarInclude.Both:
					this._ctrlRefTextCustomPlus.RestoreValueNoError();
					break;

				case ErrorBarInclude.Minus:
					this._ctrlRefTextCustomMinus.RestoreValueNoError();
					break;

				case ErrorBarInclude.None:
					UpdateWithConditionalValidation(false);
					break;
			}
		}
		else
		{
			// Any non-custom type applies the settings at once, with exception display left on.
			UpdateWithConditionalValidation(false);
		}

		// Refreshes enabled states, since the include or type choice may have changed.
		this.UpdateControlsAvailablity();
	}
	#endregion

	#region Perform Validation
	internal override bool ValidateDialog(object sender)
	{		
		bool ret = true;
		try
		{
			// The flag passed here only turns off exception display; the command still goes
			// through ExecuteCommand. Any exception is reported as a failed validation.
			ret = this.UpdateWithConditionalValidation(true);
		}
		catch (Exception)
		{
			ret = false;
		}
		return ret;
	}
	#endregion

	[System.Runtime.CompilerServices.SpecialName]
	internal override string GetPanelDescription()
	{
		return "Select or enter series error bar options";
	}

	[System.Runtime.CompilerServices.SpecialName]
	private bool PropertyValidMember()
	{
		return this.GetActiveValidator().ButtonsAvailable();
	}

	[System.Runtime.CompilerServices.SpecialName]
	private IChart GetChart()
	{
		return this.GetChartSeries().Chart;
	}

	[System.Runtime.CompilerServices.SpecialName]
	private IChartSeries GetChartSeries()
	{
		return this.GetSeriesDynamic().GetChartSeries();
	}

	[System.Runtime.CompilerServices.SpecialName]
	private bool IsShowMinusAccess()
	{
		// True for Minus or Both, the two choices that draw a minus bar.
		ErrorBarInclude errorBarInclude = this.GetErrorBarInclude();
		if (errorBarInclude == ErrorBarInclude.Minus || errorBarInclude == ErrorBarInclude.Both)
			return true;
		else
			return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	private bool IsShowPlusAccess()
	{
		// True for Plus or Both, the two choices that draw a plus bar.
		ErrorBarInclude errorBarInclude = this.GetErrorBarInclude();
		if (errorBarInclude == ErrorBarInclude.Plus || errorBarInclude == ErrorBarInclude.Both)
			return true;
		else
			return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	private EndStyleCap GetEndCap()
	{
		if (this.checkBoxShowCap.Checked == false)
			return EndStyleCap.NoCap;
		else
			return EndStyleCap.Cap;
	}

	[System.Runtime.CompilerServices.SpecialName]
	private ErrorBarInclude GetErrorBarInclude()
	{
		// Both is tested first. If no radio button is checked, the result is None.
		if (this.radioButtonBoth.Checked == true)
			return ErrorBarInclude.Both;
		if (this.radioButtonPlus.Checked == true)
			return ErrorBarInclude.Plus;
		if (this.radioButtonMinus.Checked == true)
			return ErrorBarInclude.Minus;
		return ErrorBarInclude.None;
	}

	[System.Runtime.CompilerServices.SpecialName]
	private ErrorBarType GetErrorBarType()
	{
		// Fixed is the fallback, so it is also returned when no type radio button is checked.
		if (this.radioButtonPercent.Checked == true)
			return ErrorBarType.Percentage;
		if (this.radioButtonStDev.Checked == true)
			return ErrorBarType.StandardDeviation;
		if (this.radioButtonStError.Checked == true)
			return ErrorBarType.StandardError;
		if (this.radioButtonCustom.Checked == true)
			return ErrorBarType.Custom;
		return ErrorBarType.Fixed;
	}

	[System.Runtime.CompilerServices.SpecialName]
	private ISeries GetBaseSeries()
	{
		return this._series;
	}

	[System.Runtime.CompilerServices.SpecialName]
	private ChartSeries GetSeriesDynamic()
	{
		// Throws InvalidCastException if the stored series is not a ChartSeries.
		return (ChartSeries)this._series;
	}

	private void UpdateControlsAvailablity()
	{
		// With None selected, or when the validator blocks the buttons, every type control, text
		// box and the cap box are disabled.
		bool enab = this.PropertyValidMember() && !this.radioButtonNone.Checked;
		
		this.checkBoxShowCap.Enabled = enab;

		this.radioButtonFixedValue.Enabled = enab;
		this.radioButtonPercent.Enabled = enab;
		this.radioButtonStDev.Enabled = enab;			
		this.radioButtonCustom.Enabled = enab;
		this.radioButtonStError.Enabled = enab;

		// A value box is enabled only when its own radio button is checked and the panel is
		// active.
		this.textBoxFixedValue.Enabled = this.radioButtonFixedValue.Checked & enab;
		this.textBoxPercent.Enabled = this.radioButtonPercent.Checked & enab;
		this.textBoxStDev.Enabled = this.radioButtonStDev.Checked & enab;

		// A custom side is enabled only for Custom and a matching include. For example, Custom
		// with Minus enables only the minus label and box.
		this.labelCustomPlus.Enabled = this.radioButtonCustom.Checked && this.IsShowPlusAccess() && enab;
		this.textBoxCustomPlus.Enabled = this.labelCustomPlus.Enabled;


		this.labelCustomMinus.Enabled = this.radioButtonCustom.Checked && this.IsShowMinusAccess() && enab;
		this.textBoxCustomMinus.Enabled = this.labelCustomMinus.Enabled;
	}

	/// <summary>
	/// Builds one ErrorBarCommand from the current control state and returns ExecuteCommand's
	/// result. For None, percent stays 0, both texts stay null and the type is passed through
	/// unchanged.
	/// </summary>
	private bool UpdateWithConditionalValidation(bool bValidateOnly)
	{
		ErrorBarInclude errorBarInclude = this.GetErrorBarInclude();
		ErrorBarType errorBarType = this.GetErrorBarType();
		EndStyleCap endCap = this.GetEndCap();
		double percent = 0;
		String errorPlus = null;
		String errorMinus = null;

		if (errorBarInclude != ErrorBarInclude.None)
		{
			switch (errorBarType)
			{
				case ErrorBarType.Fixed:
				default:
					// The default label routes any unknown type here and normalises it to Fixed.
					errorBarType = ErrorBarType.Fixed;
					this._refElFixed.Evaluate();
					// Evaluate runs before the test. The binding's value is used only when
					// AcceptsFormulasAndHasFormula is true; otherwise Fixed falls back to 1.
					percent = this._refElFixed.AcceptsFormulasAndHasFormula() ? this._refElFixed.GetValue() : 1;
					break;

				case ErrorBarType.Percentage:
					errorBarType = ErrorBarType.Percentage;
					this._refElPercent.Evaluate();
					// Same pattern with a fallback of 5. For example, Percent with a false test
					// sends 5.
					percent = this._refElPercent.AcceptsFormulasAndHasFormula() ? this._refElPercent.GetValue() : 5;
					break;

				case ErrorBarType.StandardDeviation:
					errorBarType = ErrorBarType.StandardDeviation;
					this._refElStDev.Evaluate();
					// Standard deviation falls back to 1.
					percent = this._refElStDev.AcceptsFormulasAndHasFormula() ? this._refElStDev.GetValue() : 1;
					break;


				case ErrorBarType.StandardError:
					// Standard error carries no amount, so percent stays 0.
					errorBarType = ErrorBarType.StandardError;
					break;

				case ErrorBarType.Custom:
					errorBarType = ErrorBarType.Custom;
					// Only the sides that are drawn get text. An empty entry becomes the formula
					// ={1}, and the undrawn side stays null.
					if (this.IsShowMinusAccess())
					{
						errorMinus = this._ctrlRefTextCustomMinus.GetRefText();

						if (string.IsNullOrEmpty(errorMinus))
							errorMinus = "={1}";
					}

					if (this.IsShowPlusAccess())
					{
						errorPlus = this._ctrlRefTextCustomPlus.GetRefText();

						if (string.IsNullOrEmpty(errorPlus))
							errorPlus = "={1}";
					}
					break;
			}
		}

		// The chart comes from the series through GetChartSeries, so the series must be set first.
		Command command = new ErrorBarCommand(
			this.GetChart(), this.GetBaseSeries(), this._errorBarDirection, errorBarInclude,
			errorBarType, endCap, percent, errorPlus, errorMinus);

		if (bValidateOnly)
			command.DisplayException = false;

		return this.ExecuteCommand(command);
	}

	private void GeneralControlHandler(object sender, EventArgs e)
	{
		// Used by the cap check box, which refreshes on every change.
		this.RefreshValue(sender);
	}

	private void ControlErrorBarHandler(object sender, EventArgs e)
	{
		// CheckedChanged fires on both the button being cleared and the one being set. Acting only
		// on the checked one gives a single refresh per change.
		if (((RadioButton)sender).Checked == true)
		{
			this.RefreshValue(sender);
		}
	}

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		// The components container is disposed only when disposing and non-null; base disposal
		// always runs.
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Code generated by the Designer

	/// <summary>
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
		this.lineLabelErrorValue = new SectionTitleLabel();
		this.lineLabelDisplayOptions = new SectionTitleLabel();
		this.tableLayoutPanelDisplayOptions = new System.Windows.Forms.TableLayoutPanel();
		this.radioButtonNone = new System.Windows.Forms.RadioButton();
		this.radioButtonPlus = new System.Windows.Forms.RadioButton();
		this.radioButtonMinus = new System.Windows.Forms.RadioButton();
		this.radioButtonBoth = new System.Windows.Forms.RadioButton();
		this.checkBoxShowCap = new System.Windows.Forms.CheckBox();
		this.tableLayoutPanelErrorValue = new System.Windows.Forms.TableLayoutPanel();
		this.textBoxStDev = new System.Windows.Forms.TextBox();
		this.radioButtonStError = new System.Windows.Forms.RadioButton();
		this.radioButtonStDev = new System.Windows.Forms.RadioButton();
		this.textBoxPercent = new System.Windows.Forms.TextBox();
		this.radioButtonPercent = new System.Windows.Forms.RadioButton();
		this.textBoxFixedValue = new System.Windows.Forms.TextBox();
		this.radioButtonFixedValue = new System.Windows.Forms.RadioButton();
		this.radioButtonCustom = new System.Windows.Forms.RadioButton();
		this.labelCustomPlus = new System.Windows.Forms.Label();
		this.textBoxCustomPlus = new System.Windows.Forms.TextBox();
		this.labelCustomMinus = new System.Windows.Forms.Label();
		this.textBoxCustomMinus = new System.Windows.Forms.TextBox();
		this.tableLayoutPanelMain.SuspendLayout();
		this.tableLayoutPanelDisplayOptions.SuspendLayout();
		this.tableLayoutPanelErrorValue.SuspendLayout();
		this.SuspendLayout();
		// 
		// tableLayoutPanelMain
		// 
		this.tableLayoutPanelMain.ColumnCount = 1;
		this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelMain.Controls.Add(this.lineLabelErrorValue, 0, 3);
		this.tableLayoutPanelMain.Controls.Add(this.lineLabelDisplayOptions, 0, 0);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelDisplayOptions, 0, 1);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelErrorValue, 0, 4);
		this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
		this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
		this.tableLayoutPanelMain.RowCount = 5;
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.TabIndex = 0;
		// 
		// lineLabelErrorValue
		// 
		this.lineLabelErrorValue.Dock = System.Windows.Forms.DockStyle.Top;
		this.lineLabelErrorValue.Location = new System.Drawing.Point(11, 167);
		this.lineLabelErrorValue.Name = "lineLabelErrorValue";
		this.lineLabelErrorValue.Size = new System.Drawing.Size(458, 15);
		this.lineLabelErrorValue.TabIndex = 2;
		this.lineLabelErrorValue.TabStop = false;
		this.lineLabelErrorValue.Text = "Error value";
		// 
		// lineLabelDisplayOptions
		// 
		this.lineLabelDisplayOptions.Dock = System.Windows.Forms.DockStyle.Top;
		this.lineLabelDisplayOptions.Location = new System.Drawing.Point(11, 8);
		this.lineLabelDisplayOptions.Name = "lineLabelDisplayOptions";
		this.lineLabelDisplayOptions.Size = new System.Drawing.Size(458, 15);
		this.lineLabelDisplayOptions.TabIndex = 0;
		this.lineLabelDisplayOptions.TabStop = false;
		this.lineLabelDisplayOptions.Text = "Display options";
		// 
		// tableLayoutPanelDisplayOptions
		// 
		this.tableLayoutPanelDisplayOptions.AutoSize = true;
		this.tableLayoutPanelDisplayOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelDisplayOptions.ColumnCount = 1;
		this.tableLayoutPanelDisplayOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelDisplayOptions.Controls.Add(this.radioButtonNone, 0, 0);
		this.tableLayoutPanelDisplayOptions.Controls.Add(this.radioButtonPlus, 0, 1);
		this.tableLayoutPanelDisplayOptions.Controls.Add(this.radioButtonMinus, 0, 2);
		this.tableLayoutPanelDisplayOptions.Controls.Add(this.radioButtonBoth, 0, 3);
		this.tableLayoutPanelDisplayOptions.Controls.Add(this.checkBoxShowCap, 0, 5);
		this.tableLayoutPanelDisplayOptions.Location = new System.Drawing.Point(11, 29);
		this.tableLayoutPanelDisplayOptions.Name = "tableLayoutPanelDisplayOptions";
		this.tableLayoutPanelDisplayOptions.RowCount = 6;
		this.tableLayoutPanelDisplayOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelDisplayOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelDisplayOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelDisplayOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelDisplayOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
		this.tableLayoutPanelDisplayOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelDisplayOptions.Size = new System.Drawing.Size(180, 122);
		this.tableLayoutPanelDisplayOptions.TabIndex = 1;
		// 
		// radioButtonNone
		// 
		this.radioButtonNone.AutoSize = true;
		this.radioButtonNone.Location = new System.Drawing.Point(3, 3);
		this.radioButtonNone.Name = "radioButtonNone";
		this.radioButtonNone.Size = new System.Drawing.Size(51, 17);
		this.radioButtonNone.TabIndex = 0;
		this.radioButtonNone.TabStop = true;
		this.radioButtonNone.Text = "&None";
		this.radioButtonNone.UseVisualStyleBackColor = true;
		this.radioButtonNone.CheckedChanged += new System.EventHandler(this.ControlErrorBarHandler);
		// 
		// radioButtonPlus
		// 
		this.radioButtonPlus.AutoSize = true;
		this.radioButtonPlus.Location = new System.Drawing.Point(3, 26);
		this.radioButtonPlus.Name = "radioButtonPlus";
		this.radioButtonPlus.Size = new System.Drawing.Size(45, 17);
		this.radioButtonPlus.TabIndex = 1;
		this.radioButtonPlus.TabStop = true;
		this.radioButtonPlus.Text = "P&lus";
		this.radioButtonPlus.UseVisualStyleBackColor = true;
		this.radioButtonPlus.CheckedChanged += new System.EventHandler(this.ControlErrorBarHandler);
		// 
		// radioButtonMinus
		// 
		this.radioButtonMinus.AutoSize = true;
		this.radioButtonMinus.Location = new System.Drawing.Point(3, 49);
		this.radioButtonMinus.Name = "radioButtonMinus";
		this.radioButtonMinus.Size = new System.Drawing.Size(53, 17);
		this.radioButtonMinus.TabIndex = 2;
		this.radioButtonMinus.TabStop = true;
		this.radioButtonMinus.Text = "&Minus";
		this.radioButtonMinus.UseVisualStyleBackColor = true;
		this.radioButtonMinus.CheckedChanged += new System.EventHandler(this.ControlErrorBarHandler);
		// 
		// radioButtonBoth
		// 
		this.radioButtonBoth.AutoSize = true;
		this.radioButtonBoth.Location = new System.Drawing.Point(3, 72);
		this.radioButtonBoth.Name = "radioButtonBoth";
		this.radioButtonBoth.Size = new System.Drawing.Size(47, 17);
		this.radioButtonBoth.TabIndex = 3;
		this.radioButtonBoth.TabStop = true;
		this.radioButtonBoth.Text = "&Both";
		this.radioButtonBoth.UseVisualStyleBackColor = true;
		this.radioButtonBoth.CheckedChanged += new System.EventHandler(this.ControlErrorBarHandler);
		// 
		// checkBoxShowCap
		// 
		this.checkBoxShowCap.AutoSize = true;
		this.checkBoxShowCap.Location = new System.Drawing.Point(3, 102);
		this.checkBoxShowCap.Name = "checkBoxShowCap";
		this.checkBoxShowCap.Size = new System.Drawing.Size(174, 17);
		this.checkBoxShowCap.TabIndex = 4;
		this.checkBoxShowCap.Text = "S&how caps on end of error bars";
		this.checkBoxShowCap.UseVisualStyleBackColor = true;
		this.checkBoxShowCap.CheckedChanged += new System.EventHandler(this.GeneralControlHandler);
		// 
		// tableLayoutPanelErrorValue
		// 
		this.tableLayoutPanelErrorValue.AutoSize = true;
		this.tableLayoutPanelErrorValue.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelErrorValue.ColumnCount = 4;
		this.tableLayoutPanelErrorValue.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelErrorValue.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanelErrorValue.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelErrorValue.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
		this.tableLayoutPanelErrorValue.Controls.Add(this.textBoxStDev, 2, 2);
		this.tableLayoutPanelErrorValue.Controls.Add(this.radioButtonStError, 0, 3);
		this.tableLayoutPanelErrorValue.Controls.Add(this.radioButtonStDev, 0, 2);
		this.tableLayoutPanelErrorValue.Controls.Add(this.textBoxPercent, 2, 1);
		this.tableLayoutPanelErrorValue.Controls.Add(this.radioButtonPercent, 0, 1);
		this.tableLayoutPanelErrorValue.Controls.Add(this.textBoxFixedValue, 2, 0);
		this.tableLayoutPanelErrorValue.Controls.Add(this.radioButtonFixedValue, 0, 0);
		this.tableLayoutPanelErrorValue.Controls.Add(this.radioButtonCustom, 0, 5);
		this.tableLayoutPanelErrorValue.Controls.Add(this.textBoxCustomPlus, 2, 5);
		this.tableLayoutPanelErrorValue.Controls.Add(this.labelCustomPlus, 1, 5);
		this.tableLayoutPanelErrorValue.Controls.Add(this.labelCustomMinus, 1, 6);
		this.tableLayoutPanelErrorValue.Controls.Add(this.textBoxCustomMinus, 2, 6);
		this.tableLayoutPanelErrorValue.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanelErrorValue.Location = new System.Drawing.Point(11, 188);
		this.tableLayoutPanelErrorValue.Name = "tableLayoutPanelErrorValue";
		this.tableLayoutPanelErrorValue.RowCount = 8;
		this.tableLayoutPanelErrorValue.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelErrorValue.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelErrorValue.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelErrorValue.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelErrorValue.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
		this.tableLayoutPanelErrorValue.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelErrorValue.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelErrorValue.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelErrorValue.Size = new System.Drawing.Size(458, 281);
		this.tableLayoutPanelErrorValue.TabIndex = 3;
		// 
		// textBoxStDev
		// 
		this.textBoxStDev.Location = new System.Drawing.Point(137, 46);
		this.textBoxStDev.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
		this.textBoxStDev.Name = "textBoxStDev";
		this.textBoxStDev.Size = new System.Drawing.Size(74, 20);
		this.textBoxStDev.TabIndex = 5;
		// 
		// radioButtonStError
		// 
		this.radioButtonStError.AutoSize = true;
		this.tableLayoutPanelErrorValue.SetColumnSpan(this.radioButtonStError, 2);
		this.radioButtonStError.Location = new System.Drawing.Point(3, 72);
		this.radioButtonStError.Name = "radioButtonStError";
		this.radioButtonStError.Size = new System.Drawing.Size(92, 17);
		this.radioButtonStError.TabIndex = 6;
		this.radioButtonStError.TabStop = true;
		this.radioButtonStError.Text = "Standard &error";
		this.radioButtonStError.UseVisualStyleBackColor = true;
		this.radioButtonStError.CheckedChanged += new System.EventHandler(this.ControlErrorBarHandler);
		// 
		// radioButtonStDev
		// 
		this.radioButtonStDev.AutoSize = true;
		this.tableLayoutPanelErrorValue.SetColumnSpan(this.radioButtonStDev, 2);
		this.radioButtonStDev.Location = new System.Drawing.Point(3, 49);
		this.radioButtonStDev.Name = "radioButtonStDev";
		this.radioButtonStDev.Size = new System.Drawing.Size(128, 17);
		this.radioButtonStDev.TabIndex = 4;
		this.radioButtonStDev.TabStop = true;
		this.radioButtonStDev.Text = "&Standard deviation(s):";
		this.radioButtonStDev.UseVisualStyleBackColor = true;
		this.radioButtonStDev.CheckedChanged += new System.EventHandler(this.ControlErrorBarHandler);
		// 
		// textBoxPercent
		// 
		this.textBoxPercent.Location = new System.Drawing.Point(137, 23);
		this.textBoxPercent.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
		this.textBoxPercent.Name = "textBoxPercent";
		this.textBoxPercent.Size = new System.Drawing.Size(74, 20);
		this.textBoxPercent.TabIndex = 3;
		// 
		// radioButtonPercent
		// 
		this.radioButtonPercent.AutoSize = true;
		this.tableLayoutPanelErrorValue.SetColumnSpan(this.radioButtonPercent, 2);
		this.radioButtonPercent.Location = new System.Drawing.Point(3, 26);
		this.radioButtonPercent.Name = "radioButtonPercent";
		this.radioButtonPercent.Size = new System.Drawing.Size(65, 17);
		this.radioButtonPercent.TabIndex = 2;
		this.radioButtonPercent.TabStop = true;
		this.radioButtonPercent.Text = "&Percent:";
		this.radioButtonPercent.UseVisualStyleBackColor = true;
		this.radioButtonPercent.CheckedChanged += new System.EventHandler(this.ControlErrorBarHandler);
		// 
		// textBoxFixedValue
		// 
		this.textBoxFixedValue.Location = new System.Drawing.Point(137, 0);
		this.textBoxFixedValue.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
		this.textBoxFixedValue.Name = "textBoxFixedValue";
		this.textBoxFixedValue.Size = new System.Drawing.Size(74, 20);
		this.textBoxFixedValue.TabIndex = 1;
		// 
		// radioButtonFixedValue
		// 
		this.radioButtonFixedValue.AutoSize = true;
		this.tableLayoutPanelErrorValue.SetColumnSpan(this.radioButtonFixedValue, 2);
		this.radioButtonFixedValue.Location = new System.Drawing.Point(3, 3);
		this.radioButtonFixedValue.Name = "radioButtonFixedValue";
		this.radioButtonFixedValue.Size = new System.Drawing.Size(53, 17);
		this.radioButtonFixedValue.TabIndex = 0;
		this.radioButtonFixedValue.TabStop = true;
		this.radioButtonFixedValue.Text = "&Fixed:";
		this.radioButtonFixedValue.UseVisualStyleBackColor = true;
		this.radioButtonFixedValue.CheckedChanged += new System.EventHandler(this.ControlErrorBarHandler);
		// 
		// radioButtonCustom
		// 
		this.radioButtonCustom.AutoSize = true;
		this.radioButtonCustom.Location = new System.Drawing.Point(3, 102);
		this.radioButtonCustom.Name = "radioButtonCustom";
		this.radioButtonCustom.Size = new System.Drawing.Size(60, 17);
		this.radioButtonCustom.TabIndex = 7;
		this.radioButtonCustom.TabStop = true;
		this.radioButtonCustom.Text = "&Custom";
		this.radioButtonCustom.UseVisualStyleBackColor = true;
		this.radioButtonCustom.CheckedChanged += new System.EventHandler(this.ControlErrorBarHandler);
		// 
		// labelCustomPlus
		// 
		this.labelCustomPlus.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.labelCustomPlus.AutoSize = true;
		this.labelCustomPlus.Location = new System.Drawing.Point(90, 104);
		this.labelCustomPlus.Margin = new System.Windows.Forms.Padding(24, 0, 3, 0);
		this.labelCustomPlus.Name = "labelCustomPlus";
		this.labelCustomPlus.Size = new System.Drawing.Size(30, 13);
		this.labelCustomPlus.TabIndex = 8;
		this.labelCustomPlus.Text = "Pl&us:";
		// 
		// textBoxCustomPlus
		// 
		this.textBoxCustomPlus.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxCustomPlus.Location = new System.Drawing.Point(137, 99);
		this.textBoxCustomPlus.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
		this.textBoxCustomPlus.Name = "textBoxCustomPlus";
		this.textBoxCustomPlus.Size = new System.Drawing.Size(281, 20);
		this.textBoxCustomPlus.TabIndex = 9;
		// 
		// labelCustomMinus
		// 
		this.labelCustomMinus.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.labelCustomMinus.AutoSize = true;
		this.labelCustomMinus.Location = new System.Drawing.Point(90, 125);
		this.labelCustomMinus.Margin = new System.Windows.Forms.Padding(24, 0, 3, 0);
		this.labelCustomMinus.Name = "labelCustomMinus";
		this.labelCustomMinus.Size = new System.Drawing.Size(38, 13);
		this.labelCustomMinus.TabIndex = 10;
		this.labelCustomMinus.Text = "M&inus:";
		// 
		// textBoxCustomMinus
		// 
		this.textBoxCustomMinus.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxCustomMinus.Location = new System.Drawing.Point(137, 122);
		this.textBoxCustomMinus.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
		this.textBoxCustomMinus.Name = "textBoxCustomMinus";
		this.textBoxCustomMinus.Size = new System.Drawing.Size(281, 20);
		this.textBoxCustomMinus.TabIndex = 11;
		// 
		// ErrorBarPanel
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.tableLayoutPanelMain);
		this.Name = "PanelChartSeriesErrorBars";
		this.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.ResumeLayout(false);
		this.tableLayoutPanelMain.PerformLayout();
		this.tableLayoutPanelDisplayOptions.ResumeLayout(false);
		this.tableLayoutPanelDisplayOptions.PerformLayout();
		this.tableLayoutPanelErrorValue.ResumeLayout(false);
		this.tableLayoutPanelErrorValue.PerformLayout();
		this.ResumeLayout(false);

	}

    #endregion
}
