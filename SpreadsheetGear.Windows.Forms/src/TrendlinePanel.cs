/*
 * Edits one chart trendline through a Windows Forms panel. The constructor builds the controls and
 * wraps each numeric or text input in a validator binding. SetTrendline stores the trendline and
 * refreshes the controls, and UpdateControlsForCommand copies its properties into them. The change
 * handlers pass the sender to RefreshValue. OnControlEvent turns the changed control into a
 * TrendlineCommand, runs it and then re-enables controls to match the trendline type. Every update
 * path reads m_trendline without a null check, so SetTrendline must be called before any of them.
 */
using SpreadsheetGear.Windows.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;

using SpreadsheetGear.Commands;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Drawing;

partial class TrendlinePanel : PanelBase
{
	#region Private - Instance Fields

	/// <summary>
	/// Trendline being edited. It is assigned only by SetTrendline and is read by
	/// UpdateControlsForCommand, OnControlEvent, UpdateControlStates and the _trendline cast.
	/// </summary>
	ITrendline m_trendline;

	/// <summary>
	/// Each validator wraps one designer control. OnControlEvent reads typed values through it, and
	/// UpdateControlsForCommand pushes text into it.
	/// </summary>
	NumericValidator m_maskedInt_PolynomialOrder;

	NumericValidator m_maskedInt_MovingAveragePeriod;

	NumericValidator m_maskedDouble_Forecast_Forward;

	NumericValidator m_maskedDouble_Forecast_Backward;

	NumericValidator m_maskedDouble_Intercept;

	/// <summary>
	/// Binding for the trendline name text box. OnControlEvent reads the manual name through it.
	/// </summary>
	ControlBinding m_cue;

	#endregion

	#region Public - Constructor(s)

	/// <summary>Default constructor</summary>
	public TrendlinePanel() : this(null) {}

	/// <summary>Internal constructor.</summary>
	internal TrendlinePanel(IWinFormsServiceProvider serviceProvider)
		: base(serviceProvider)
	{
		// Runs first because the bindings below receive controls that InitializeComponent creates;
		// before that call those fields are still null.
		this.InitializeComponent();
		this.InitializeCultureAwareNonControlMembers();
		
		// The bounds 2 to 6 match the Minimum and Maximum set on m_numericUpDownOrder in
		// InitializeComponent.
		m_maskedInt_PolynomialOrder = CreateRangeBinding( m_numericUpDownOrder, PnlTextMaskType.Int, 2, 6 );
		// The bounds 2 to 255 match the designer limits on m_numericUpDownPeriod. UpdateMaximums
		// and UpdateControlStates may later replace the upper bound with a value from the
		// trendline.
		m_maskedInt_MovingAveragePeriod = CreateRangeBinding( m_numericUpDownPeriod, PnlTextMaskType.Int, 2, 255 );
		m_maskedDouble_Forecast_Forward = CreateRangeBinding( m_textBoxForward, PnlTextMaskType.PositiveDouble, 0, 0);
		m_maskedDouble_Forecast_Backward = CreateRangeBinding( m_textBoxBackward, PnlTextMaskType.DoubleRange, 0, double.MaxValue);

		m_cue = CreateBinding( m_textBoxName, true );
		m_cue.SetChecked(true);

		m_maskedDouble_Intercept = CreateRangeBinding( m_textBoxIntercept, PnlTextMaskType.Double, 0, 0);
	}

	#endregion

	#region Private - Methods

	/// <summary>
	/// Supplies run-time upper bounds for the period up-down and the backward text box through
	/// args.SetValue. Any other control leaves args untouched. The integer maximum is cast to
	/// double because SetValue is given a double here.
	/// </summary>
	internal override void UpdateMaximums(object control, EditorEventArgs args)
	{
		if (control == this.m_numericUpDownPeriod)
			args.SetValue((double)_trendline.MaximumMaskedIntegerValueHack());
		else if (control == this.m_textBoxBackward)
			args.SetValue(_trendline.MaximumMaskedDoubleValueHack());
	}

	/// <summary>
	/// Applies the tool-level enabled flag to the whole panel, then refines each control's state by
	/// trendline type.
	/// </summary>
	internal override void UpdateEnabledState()
	{
		this.Enabled = ToolIsEnabled;
		UpdateControlStates();
	}

	/// <summary>
	/// Stores the trendline before refreshing, so the refresh and later events work on the new
	/// object.
	/// </summary>
	internal void SetTrendline(ITrendline trendline)
	{
		m_trendline = trendline;
		UpdateCultureAwareControls();
	}

	/// <summary>
	/// Copies the trendline's state into the controls. A type not listed in the switch leaves the
	/// type radio buttons as they were.
	/// </summary>
	internal override void UpdateControlsForCommand()
	{
		TrendlineType type = m_trendline.Type;
		switch(type)
		{
			case TrendlineType.Polynomial:
				m_radioButtonPolynomial.Checked = true;
				break;
			case TrendlineType.Linear:
				m_radioButtonLinear.Checked = true;
				break;
			case TrendlineType.Exponential:
				m_radioButtonExponential.Checked = true;
				break;
			case TrendlineType.Logarithmic:
				m_radioButtonLogarithmic.Checked = true;
				break;
			case TrendlineType.Power:
				m_radioButtonPower.Checked = true;
				break;
			case TrendlineType.MovingAverage:
				_radioButtonMovingAverage.Checked = true;
				break;
		}

		if(m_trendline.NameIsAuto)
		{
			m_radioButtonNameAuto.Checked = true;
		}
		else
		{
			m_radioButtonNameManual.Checked = true;
		}

		if(m_trendline.InterceptIsAuto)
		{
			m_radioButtonInterceptAuto.Checked = true;
		}
		else
		{
			m_radioButtonInterceptManual.Checked = true;
		}

		m_checkBoxDisplayEquation.Checked = m_trendline.DisplayEquation;
		m_checkBoxDisplayRSquared.Checked = m_trendline.DisplayRSquared;

		// Have the masked edits update their values.
		m_maskedInt_PolynomialOrder.SetText(m_trendline.Order.ToString());
		m_maskedInt_MovingAveragePeriod.SetText(m_trendline.Period.ToString());
		m_maskedDouble_Forecast_Forward.SetText(m_trendline.Forward.ToString());
		m_maskedDouble_Forecast_Backward.SetText(m_trendline.Backward.ToString());
		m_maskedDouble_Intercept.SetText(m_trendline.Intercept.ToString());
		m_cue.SetText(m_trendline.Name);

		// The four range fields and the name use ValidateStrict, while the intercept uses plain
		// Validate.
		m_maskedInt_PolynomialOrder.ValidateStrict();
		m_maskedInt_MovingAveragePeriod.ValidateStrict();
		m_maskedDouble_Forecast_Forward.ValidateStrict();
		m_maskedDouble_Forecast_Backward.ValidateStrict();
		m_maskedDouble_Intercept.Validate();

		m_cue.ValidateStrict();

	}

	/// <summary>
	/// Builds one command per event and calls only the setter tied to the changed control. A
	/// control that matches no branch still reaches ExecuteCommand with no setter called.
	/// </summary>
	internal override void OnControlEvent(object control)
	{
		TrendlineCommand cmd = new TrendlineCommand(Chart, m_trendline);

		// The new type is read from whichever type button is checked, not from the sender. If none
		// of the first five is checked, the chain falls through to Power.
		if( control == m_radioButtonLinear || control == m_radioButtonExponential || control == m_radioButtonLogarithmic || control == _radioButtonMovingAverage || control == m_radioButtonPolynomial || control == m_radioButtonPower )
		{
			TrendlineType type;
			if(m_radioButtonExponential.Checked)
			{
				type = TrendlineType.Exponential;
			}
			else if(m_radioButtonLinear.Checked)
			{
				type = TrendlineType.Linear;
			}
			else if(m_radioButtonLogarithmic.Checked)
			{
				type = TrendlineType.Logarithmic;
			}
			else if(_radioButtonMovingAverage.Checked)
			{
				type = TrendlineType.MovingAverage;
			}
			else if(m_radioButtonPolynomial.Checked)
			{
				type = TrendlineType.Polynomial;
			}
			else
			{
				type = TrendlineType.Power;
			}
			cmd.SetType(type);
		}
		else if(control == m_numericUpDownOrder)
		{
			cmd.SetOrder(m_maskedInt_PolynomialOrder.GetInt32());
		}
		else if(control == m_numericUpDownPeriod)
		{
			cmd.SetPeriod(m_maskedInt_MovingAveragePeriod.GetInt32());
		}
		else if(control == m_textBoxForward)
		{
			cmd.SetForward(m_maskedDouble_Forecast_Forward.GetDouble());
		}
		else if(control == m_textBoxBackward)
		{
			cmd.SetBackward(m_maskedDouble_Forecast_Backward.GetDouble());
		}
		else if(control == m_radioButtonNameAuto || control == m_radioButtonNameManual || control == m_textBoxName)
		{
			Boolean autoName = m_radioButtonNameAuto.Checked;
			// In auto mode the command gets an empty name, so the text box contents are ignored.
			String name = autoName ? "" : m_cue.GetText();

			cmd.SetName(name, autoName);
		}
		else if(control == m_radioButtonInterceptAuto || control == m_radioButtonInterceptManual || control == m_textBoxIntercept)
		{
			Boolean interceptIsAuto = m_radioButtonInterceptAuto.Checked;
			// In auto mode the intercept is sent as 0, and the text box is not parsed.
			double intercept = interceptIsAuto ? 0 : m_maskedDouble_Intercept.GetDouble();
			cmd.SetIntercept(intercept, interceptIsAuto);
		}			
		else if(control == m_checkBoxDisplayEquation)
		{
			cmd.SetDisplayEquation(m_checkBoxDisplayEquation.Checked);
		}
		else if(control == m_checkBoxDisplayRSquared)
		{
			cmd.SetDisplayRSquared( m_checkBoxDisplayRSquared.Checked);
		}

		// UpdateControlStates reads m_trendline.Type, so it runs after ExecuteCommand and can
		// reflect any change the command made.
		ExecuteCommand(cmd);
		UpdateControlStates();
	}

	/// <summary>
	/// Returns true for every control, whichever is passed.
	/// </summary>
	internal override bool ControlRequestsInfo(object control)
	{
		return true;
	}

	#endregion
	#region Private - Properties

	internal override string ToolName
	{
		get
		{
			return "Select trendline options";
		}
	}

	/// <summary>
	/// Resolved through GetActiveValidator on each access rather than cached.
	/// </summary>
	IChart Chart
	{
		get
		{
			return GetActiveValidator().GetChart();
		}
	}

	Boolean ToolIsEnabled
	{
		get
		{
			return GetActiveValidator().IsToolEnabled();
		}
	}

	/// <summary>
	/// The cast through object compiles for any ITrendline. At run time it throws
	/// InvalidCastException unless m_trendline is a TrendlineData.
	/// </summary>
	TrendlineData _trendline
	{
		get
		{
			return ((TrendlineData)(object)m_trendline);
		}
	}

	/// <summary>
	/// Starts from defaults (forecast, name and display on; order, period and intercept off) and
	/// overrides them per type. For example, MovingAverage turns period on and forecast and display
	/// off. Logarithmic and Power keep the defaults. Every result is also ANDed with ToolIsEnabled.
	/// </summary>
	private void UpdateControlStates()
	{
		Boolean toolIsEnabled = ToolIsEnabled;

		bool orderEnabled     = false;
		bool periodEnabled    = false;
		bool forecastEnabled  = true;
		bool nameEnabled      = true;
		bool interceptEnabled = false;
		bool displayEnabled   = true;
		switch(m_trendline.Type)
		{
			case TrendlineType.Exponential:
			{
				interceptEnabled = true;
				break;
			}
			case TrendlineType.Linear:
			{
				interceptEnabled = true;
				break;
			}
			case TrendlineType.MovingAverage:
			{
				periodEnabled = true;
				forecastEnabled = false;
				displayEnabled = false;
				break;
			}
			case TrendlineType.Polynomial:
			{
				orderEnabled = true;
				interceptEnabled = true;
				break;
			}
		}
		this.m_labelOrder.Enabled = this.m_numericUpDownOrder.Enabled = toolIsEnabled && orderEnabled;
		this.m_labelPeriod.Enabled = this.m_numericUpDownPeriod.Enabled = toolIsEnabled && periodEnabled;
		// The period maximum is refreshed from the trendline only while that control is usable.
		if (toolIsEnabled && periodEnabled) this.m_numericUpDownPeriod.Maximum = (decimal)_trendline.MaximumMaskedIntegerValueHack();
		this.m_labelForward.Enabled = this.m_textBoxForward.Enabled = toolIsEnabled && forecastEnabled;
		this.m_labelBackward.Enabled = this.m_textBoxBackward.Enabled = toolIsEnabled && forecastEnabled;
		this.m_labelName.Enabled = this.m_radioButtonNameAuto.Enabled = this.m_radioButtonNameManual.Enabled = toolIsEnabled && nameEnabled;
		// The name text box also needs the Manual radio button checked, so auto mode leaves it
		// disabled.
		this.m_textBoxName.Enabled = toolIsEnabled && nameEnabled && m_radioButtonNameManual.Checked;
		this.m_labelIntercept.Enabled = this.m_radioButtonInterceptAuto.Enabled = this.m_radioButtonInterceptManual.Enabled = toolIsEnabled && interceptEnabled;
		// Follows the same rule as the name box: the intercept value is editable only when Manual
		// is checked.
		this.m_textBoxIntercept.Enabled = toolIsEnabled && interceptEnabled && m_radioButtonInterceptManual.Checked;
		this.m_checkBoxDisplayEquation.Enabled = this.m_checkBoxDisplayRSquared.Enabled = toolIsEnabled && displayEnabled;
	}

	#endregion
	#region Private - Event Handlers

	private void EventCtrlChanged(object sender, EventArgs e)
	{
		RefreshValue(sender);
	}

	/// <summary>
	/// A switch inside a radio group raises CheckedChanged on both buttons. Returning on the
	/// unchecked one means only the newly checked button reaches RefreshValue.
	/// </summary>
	private void m_radioButton_CheckedChanged(object sender, EventArgs e)
	{
		if (((PnlRadioButton)sender).Checked == false) return;
		RefreshValue(sender);
	}

	#endregion

	#region Component - Initialization

	/// <summary>
	/// Gives both numeric up-downs a uniform margin of 3 after the base members are set up.
	/// </summary>
	protected override void InitializeCultureAwareNonControlMembers()
	{
		base.InitializeCultureAwareNonControlMembers();
		System.Windows.Forms.Padding m_numericUpDownMargins = new System.Windows.Forms.Padding(3);
		SetMargin(m_numericUpDownOrder, m_numericUpDownMargins);
		SetMargin(m_numericUpDownPeriod, m_numericUpDownMargins);
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		// Disposes the component container only on explicit disposal and only when it exists, then
		// lets the base class finish.
		if(disposing && (m_components != null))
		{
			m_components.Dispose();
		}

		base.Dispose( disposing );
	}


	/// <summary>
	/// Builds the nested table layouts, labels and inputs and wires their change events. Layout is
	/// suspended while the controls are added and resumed at the end, and the up-downs are
	/// bracketed by BeginInit and EndInit so their Minimum, Maximum and Value are applied together.
	/// </summary>
	private void InitializeComponent()
	{
		this.m_tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
		this.m_tableLayoutPanelOptions = new System.Windows.Forms.TableLayoutPanel();
		this.m_labelIntercept = new System.Windows.Forms.Label();
		this.m_labelName = new System.Windows.Forms.Label();
		this.m_tableLayoutPanelName = new System.Windows.Forms.TableLayoutPanel();
		this.m_radioButtonNameAuto = new PnlRadioButton();
		this.m_radioButtonNameManual = new PnlRadioButton();
		this.m_textBoxName = new System.Windows.Forms.TextBox();
		this.m_tableLayoutPanelIntercept = new System.Windows.Forms.TableLayoutPanel();
		this.m_radioButtonInterceptAuto = new PnlRadioButton();
		this.m_radioButtonInterceptManual = new PnlRadioButton();
		this.m_textBoxIntercept = new System.Windows.Forms.TextBox();
		this.m_tableLayoutPanelDisplay = new System.Windows.Forms.TableLayoutPanel();
		this.m_checkBoxDisplayEquation = new PnlCheckBox();
		this.m_checkBoxDisplayRSquared = new PnlCheckBox();
		this.m_lineLabelTrendlineType = new PnlLineLabel();
		this.m_tableLayoutPanelTrendlineType = new System.Windows.Forms.TableLayoutPanel();
		this.m_radioButtonExponential = new PnlRadioButton();
		this.m_radioButtonLinear = new PnlRadioButton();
		this.m_radioButtonLogarithmic = new PnlRadioButton();
		this.m_radioButtonPower = new PnlRadioButton();
		this.m_radioButtonPolynomial = new PnlRadioButton();
		this._radioButtonMovingAverage = new PnlRadioButton();
		this.m_labelOrder = new System.Windows.Forms.Label();
		this.m_labelPeriod = new System.Windows.Forms.Label();
		this.m_numericUpDownOrder = new System.Windows.Forms.NumericUpDown();
		this.m_numericUpDownPeriod = new System.Windows.Forms.NumericUpDown();
		this.m_lineLabelForecast = new PnlLineLabel();
		this.m_tableLayoutPanelForecast = new System.Windows.Forms.TableLayoutPanel();
		this.m_labelForward = new System.Windows.Forms.Label();
		this.m_textBoxForward = new System.Windows.Forms.TextBox();
		this.m_labelBackward = new System.Windows.Forms.Label();
		this.m_textBoxBackward = new System.Windows.Forms.TextBox();
		this._lineLabelOptions = new PnlLineLabel();
		this.m_tableLayoutPanelMain.SuspendLayout();
		this.m_tableLayoutPanelOptions.SuspendLayout();
		this.m_tableLayoutPanelName.SuspendLayout();
		this.m_tableLayoutPanelIntercept.SuspendLayout();
		this.m_tableLayoutPanelDisplay.SuspendLayout();
		this.m_tableLayoutPanelTrendlineType.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownOrder)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownPeriod)).BeginInit();
		this.m_tableLayoutPanelForecast.SuspendLayout();
		this.SuspendLayout();
		// 
		// m_tableLayoutPanelMain
		// 
		this.m_tableLayoutPanelMain.ColumnCount = 1;
		this.m_tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.m_tableLayoutPanelMain.Controls.Add(this.m_tableLayoutPanelOptions, 0, 7);
		this.m_tableLayoutPanelMain.Controls.Add(this.m_lineLabelTrendlineType, 0, 0);
		this.m_tableLayoutPanelMain.Controls.Add(this.m_tableLayoutPanelTrendlineType, 0, 1);
		this.m_tableLayoutPanelMain.Controls.Add(this.m_lineLabelForecast, 0, 3);
		this.m_tableLayoutPanelMain.Controls.Add(this.m_tableLayoutPanelForecast, 0, 4);
		this.m_tableLayoutPanelMain.Controls.Add(this._lineLabelOptions, 0, 6);
		this.m_tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
		this.m_tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		this.m_tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
		this.m_tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		this.m_tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
		this.m_tableLayoutPanelMain.RowCount = 8;
		this.m_tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
		this.m_tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
		this.m_tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
		this.m_tableLayoutPanelMain.TabIndex = 0;
		// 
		// m_tableLayoutPanelOptions
		// 
		this.m_tableLayoutPanelOptions.AutoSize = true;
		this.m_tableLayoutPanelOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.m_tableLayoutPanelOptions.ColumnCount = 2;
		this.m_tableLayoutPanelOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.m_tableLayoutPanelOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.m_tableLayoutPanelOptions.Controls.Add(this.m_labelIntercept, 0, 1);
		this.m_tableLayoutPanelOptions.Controls.Add(this.m_labelName, 0, 0);
		this.m_tableLayoutPanelOptions.Controls.Add(this.m_tableLayoutPanelName, 1, 0);
		this.m_tableLayoutPanelOptions.Controls.Add(this.m_tableLayoutPanelIntercept, 1, 1);
		this.m_tableLayoutPanelOptions.Controls.Add(this.m_tableLayoutPanelDisplay, 0, 3);
		this.m_tableLayoutPanelOptions.Location = new System.Drawing.Point(11, 260);
		this.m_tableLayoutPanelOptions.Name = "tableLayoutPanelOptions";
		this.m_tableLayoutPanelOptions.RowCount = 4;
		this.m_tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
		this.m_tableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelOptions.Size = new System.Drawing.Size(400, 81);
		this.m_tableLayoutPanelOptions.TabIndex = 5;
		// 
		// m_labelIntercept
		// 
		this.m_labelIntercept.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.m_labelIntercept.AutoSize = true;
		this.m_labelIntercept.Location = new System.Drawing.Point(3, 28);
		this.m_labelIntercept.Name = "labelIntercept";
		this.m_labelIntercept.Size = new System.Drawing.Size(52, 13);
		this.m_labelIntercept.TabIndex = 2;
		this.m_labelIntercept.Text = "Intercept:";
		// 
		// m_labelName
		// 
		this.m_labelName.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.m_labelName.AutoSize = true;
		this.m_labelName.Location = new System.Drawing.Point(3, 5);
		this.m_labelName.Name = "labelName";
		this.m_labelName.Size = new System.Drawing.Size(38, 13);
		this.m_labelName.TabIndex = 0;
		this.m_labelName.Text = "Name:";
		// 
		// m_tableLayoutPanelName
		// 
		this.m_tableLayoutPanelName.AutoSize = true;
		this.m_tableLayoutPanelName.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.m_tableLayoutPanelName.ColumnCount = 4;
		this.m_tableLayoutPanelName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.m_tableLayoutPanelName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.m_tableLayoutPanelName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.m_tableLayoutPanelName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
		this.m_tableLayoutPanelName.Controls.Add(this.m_radioButtonNameAuto, 0, 0);
		this.m_tableLayoutPanelName.Controls.Add(this.m_radioButtonNameManual, 1, 0);
		this.m_tableLayoutPanelName.Controls.Add(this.m_textBoxName, 2, 0);
		this.m_tableLayoutPanelName.Location = new System.Drawing.Point(58, 0);
		this.m_tableLayoutPanelName.Margin = new System.Windows.Forms.Padding(0);
		this.m_tableLayoutPanelName.Name = "tableLayoutPanelName";
		this.m_tableLayoutPanelName.RowCount = 1;
		this.m_tableLayoutPanelName.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelName.Size = new System.Drawing.Size(342, 23);
		this.m_tableLayoutPanelName.TabIndex = 1;
		// 
		// m_radioButtonNameAuto
		// 
		this.m_radioButtonNameAuto.AutoSize = true;
		this.m_radioButtonNameAuto.Location = new System.Drawing.Point(3, 3);
		this.m_radioButtonNameAuto.Name = "radioButtonNameAuto";
		this.m_radioButtonNameAuto.Size = new System.Drawing.Size(47, 17);
		this.m_radioButtonNameAuto.TabIndex = 0;
		this.m_radioButtonNameAuto.TabStop = true;
		this.m_radioButtonNameAuto.Text = "A&uto";
		this.m_radioButtonNameAuto.UseVisualStyleBackColor = true;
		this.m_radioButtonNameAuto.CheckedChanged += new System.EventHandler(this.m_radioButton_CheckedChanged);
		// 
		// m_radioButtonNameManual
		// 
		this.m_radioButtonNameManual.AutoSize = true;
		this.m_radioButtonNameManual.Location = new System.Drawing.Point(56, 3);
		this.m_radioButtonNameManual.Name = "radioButtonNameManual";
		this.m_radioButtonNameManual.Size = new System.Drawing.Size(60, 17);
		this.m_radioButtonNameManual.TabIndex = 1;
		this.m_radioButtonNameManual.TabStop = true;
		this.m_radioButtonNameManual.Text = "Ma&nual";
		this.m_radioButtonNameManual.UseVisualStyleBackColor = true;
		this.m_radioButtonNameManual.CheckedChanged += new System.EventHandler(this.m_radioButton_CheckedChanged);
		// 
		// m_textBoxName
		// 
		this.m_textBoxName.Location = new System.Drawing.Point(122, 0);
		this.m_textBoxName.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
		this.m_textBoxName.Name = "textBoxName";
		this.m_textBoxName.Size = new System.Drawing.Size(180, 20);
		this.m_textBoxName.TabIndex = 2;
		// 
		// m_tableLayoutPanelIntercept
		// 
		this.m_tableLayoutPanelIntercept.AutoSize = true;
		this.m_tableLayoutPanelIntercept.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.m_tableLayoutPanelIntercept.ColumnCount = 4;
		this.m_tableLayoutPanelIntercept.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.m_tableLayoutPanelIntercept.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.m_tableLayoutPanelIntercept.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.m_tableLayoutPanelIntercept.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
		this.m_tableLayoutPanelIntercept.Controls.Add(this.m_radioButtonInterceptAuto, 0, 0);
		this.m_tableLayoutPanelIntercept.Controls.Add(this.m_radioButtonInterceptManual, 1, 0);
		this.m_tableLayoutPanelIntercept.Controls.Add(this.m_textBoxIntercept, 2, 0);
		this.m_tableLayoutPanelIntercept.Location = new System.Drawing.Point(58, 23);
		this.m_tableLayoutPanelIntercept.Margin = new System.Windows.Forms.Padding(0);
		this.m_tableLayoutPanelIntercept.Name = "tableLayoutPanelIntercept";
		this.m_tableLayoutPanelIntercept.RowCount = 1;
		this.m_tableLayoutPanelIntercept.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelIntercept.Size = new System.Drawing.Size(222, 23);
		this.m_tableLayoutPanelIntercept.TabIndex = 3;
		// 
		// m_radioButtonInterceptAuto
		// 
		this.m_radioButtonInterceptAuto.AutoSize = true;
		this.m_radioButtonInterceptAuto.Location = new System.Drawing.Point(3, 3);
		this.m_radioButtonInterceptAuto.Name = "radioButtonInterceptAuto";
		this.m_radioButtonInterceptAuto.Size = new System.Drawing.Size(47, 17);
		this.m_radioButtonInterceptAuto.TabIndex = 0;
		this.m_radioButtonInterceptAuto.TabStop = true;
		this.m_radioButtonInterceptAuto.Text = "Au&to";
		this.m_radioButtonInterceptAuto.UseVisualStyleBackColor = true;
		this.m_radioButtonInterceptAuto.CheckedChanged += new System.EventHandler(this.m_radioButton_CheckedChanged);
		// 
		// m_radioButtonInterceptManual
		// 
		this.m_radioButtonInterceptManual.AutoSize = true;
		this.m_radioButtonInterceptManual.Location = new System.Drawing.Point(56, 3);
		this.m_radioButtonInterceptManual.Name = "radioButtonInterceptManual";
		this.m_radioButtonInterceptManual.Size = new System.Drawing.Size(60, 17);
		this.m_radioButtonInterceptManual.TabIndex = 1;
		this.m_radioButtonInterceptManual.TabStop = true;
		this.m_radioButtonInterceptManual.Text = "M&anual";
		this.m_radioButtonInterceptManual.UseVisualStyleBackColor = true;
		this.m_radioButtonInterceptManual.CheckedChanged += new System.EventHandler(this.m_radioButton_CheckedChanged);
		// 
		// m_textBoxIntercept
		// 
		this.m_textBoxIntercept.Location = new System.Drawing.Point(122, 0);
		this.m_textBoxIntercept.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
		this.m_textBoxIntercept.Name = "textBoxIntercept";
		this.m_textBoxIntercept.Size = new System.Drawing.Size(60, 20);
		this.m_textBoxIntercept.TabIndex = 2;
		// 
		// m_tableLayoutPanelDisplay
		// 
		this.m_tableLayoutPanelDisplay.AutoSize = true;
		this.m_tableLayoutPanelDisplay.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.m_tableLayoutPanelDisplay.ColumnCount = 2;
		this.m_tableLayoutPanelOptions.SetColumnSpan(this.m_tableLayoutPanelDisplay, 2);
		this.m_tableLayoutPanelDisplay.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.m_tableLayoutPanelDisplay.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.m_tableLayoutPanelDisplay.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.m_tableLayoutPanelDisplay.Controls.Add(this.m_checkBoxDisplayEquation, 0, 0);
		this.m_tableLayoutPanelDisplay.Controls.Add(this.m_checkBoxDisplayRSquared, 1, 0);
		this.m_tableLayoutPanelDisplay.Location = new System.Drawing.Point(3, 55);
		this.m_tableLayoutPanelDisplay.Name = "tableLayoutPanelDisplay";
		this.m_tableLayoutPanelDisplay.RowCount = 1;
		this.m_tableLayoutPanelDisplay.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelDisplay.Size = new System.Drawing.Size(252, 23);
		this.m_tableLayoutPanelDisplay.TabIndex = 4;
		// 
		// m_checkBoxDisplayEquation
		// 
		this.m_checkBoxDisplayEquation.AutoSize = true;
		this.m_checkBoxDisplayEquation.Location = new System.Drawing.Point(3, 3);
		this.m_checkBoxDisplayEquation.Name = "checkBoxDisplayEquation";
		this.m_checkBoxDisplayEquation.Size = new System.Drawing.Size(104, 17);
		this.m_checkBoxDisplayEquation.TabIndex = 0;
		this.m_checkBoxDisplayEquation.Text = "Display &equation";
		this.m_checkBoxDisplayEquation.UseVisualStyleBackColor = true;
		this.m_checkBoxDisplayEquation.CheckedChanged += new System.EventHandler(this.EventCtrlChanged);
		// 
		// m_checkBoxDisplayRSquared
		// 
		this.m_checkBoxDisplayRSquared.AutoSize = true;
		this.m_checkBoxDisplayRSquared.Location = new System.Drawing.Point(113, 3);
		this.m_checkBoxDisplayRSquared.Name = "checkBoxDisplayRSquared";
		this.m_checkBoxDisplayRSquared.Size = new System.Drawing.Size(136, 17);
		this.m_checkBoxDisplayRSquared.TabIndex = 1;
		this.m_checkBoxDisplayRSquared.Text = "Display &r-squared value";
		this.m_checkBoxDisplayRSquared.UseVisualStyleBackColor = true;
		this.m_checkBoxDisplayRSquared.CheckedChanged += new System.EventHandler(this.EventCtrlChanged);
		// 
		// m_lineLabelTrendlineType
		// 
		this.m_lineLabelTrendlineType.Dock = System.Windows.Forms.DockStyle.Top;
		this.m_lineLabelTrendlineType.Location = new System.Drawing.Point(11, 8);
		this.m_lineLabelTrendlineType.Name = "lineLabelTrendlineType";
		this.m_lineLabelTrendlineType.Size = new System.Drawing.Size(458, 15);
		this.m_lineLabelTrendlineType.TabIndex = 0;
		this.m_lineLabelTrendlineType.TabStop = false;
		this.m_lineLabelTrendlineType.Text = "Trendline type";
		// 
		// m_tableLayoutPanelTrendlineType
		// 
		this.m_tableLayoutPanelTrendlineType.AutoSize = true;
		this.m_tableLayoutPanelTrendlineType.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.m_tableLayoutPanelTrendlineType.ColumnCount = 5;
		this.m_tableLayoutPanelTrendlineType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.m_tableLayoutPanelTrendlineType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		this.m_tableLayoutPanelTrendlineType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.m_tableLayoutPanelTrendlineType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.m_tableLayoutPanelTrendlineType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.m_tableLayoutPanelTrendlineType.Controls.Add(this.m_radioButtonExponential, 0, 0);
		this.m_tableLayoutPanelTrendlineType.Controls.Add(this.m_radioButtonLinear, 0, 1);
		this.m_tableLayoutPanelTrendlineType.Controls.Add(this.m_radioButtonLogarithmic, 0, 2);
		this.m_tableLayoutPanelTrendlineType.Controls.Add(this.m_radioButtonPower, 0, 3);
		this.m_tableLayoutPanelTrendlineType.Controls.Add(this.m_radioButtonPolynomial, 0, 4);
		this.m_tableLayoutPanelTrendlineType.Controls.Add(this._radioButtonMovingAverage, 0, 5);
		this.m_tableLayoutPanelTrendlineType.Controls.Add(this.m_labelOrder, 2, 4);
		this.m_tableLayoutPanelTrendlineType.Controls.Add(this.m_labelPeriod, 2, 5);
		this.m_tableLayoutPanelTrendlineType.Controls.Add(this.m_numericUpDownOrder, 3, 4);
		this.m_tableLayoutPanelTrendlineType.Controls.Add(this.m_numericUpDownPeriod, 3, 5);
		this.m_tableLayoutPanelTrendlineType.Location = new System.Drawing.Point(11, 29);
		this.m_tableLayoutPanelTrendlineType.Name = "tableLayoutPanelTrendlineType";
		this.m_tableLayoutPanelTrendlineType.RowCount = 6;
		this.m_tableLayoutPanelTrendlineType.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelTrendlineType.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelTrendlineType.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelTrendlineType.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelTrendlineType.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelTrendlineType.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelTrendlineType.Size = new System.Drawing.Size(251, 141);
		this.m_tableLayoutPanelTrendlineType.TabIndex = 1;
		// 
		// m_radioButtonExponential
		// 
		this.m_radioButtonExponential.AutoSize = true;
		this.m_radioButtonExponential.Location = new System.Drawing.Point(3, 3);
		this.m_radioButtonExponential.Name = "radioButtonExponential";
		this.m_radioButtonExponential.Size = new System.Drawing.Size(80, 17);
		this.m_radioButtonExponential.TabIndex = 0;
		this.m_radioButtonExponential.TabStop = true;
		this.m_radioButtonExponential.Text = "E&xponential";
		this.m_radioButtonExponential.UseVisualStyleBackColor = true;
		this.m_radioButtonExponential.CheckedChanged += new System.EventHandler(this.m_radioButton_CheckedChanged);
		// 
		// m_radioButtonLinear
		// 
		this.m_radioButtonLinear.AutoSize = true;
		this.m_radioButtonLinear.Location = new System.Drawing.Point(3, 26);
		this.m_radioButtonLinear.Name = "radioButtonLinear";
		this.m_radioButtonLinear.Size = new System.Drawing.Size(54, 17);
		this.m_radioButtonLinear.TabIndex = 1;
		this.m_radioButtonLinear.TabStop = true;
		this.m_radioButtonLinear.Text = "&Linear";
		this.m_radioButtonLinear.UseVisualStyleBackColor = true;
		this.m_radioButtonLinear.CheckedChanged += new System.EventHandler(this.m_radioButton_CheckedChanged);
		// 
		// m_radioButtonLogarithmic
		// 
		this.m_radioButtonLogarithmic.AutoSize = true;
		this.m_radioButtonLogarithmic.Location = new System.Drawing.Point(3, 49);
		this.m_radioButtonLogarithmic.Name = "radioButtonLogarithmic";
		this.m_radioButtonLogarithmic.Size = new System.Drawing.Size(79, 17);
		this.m_radioButtonLogarithmic.TabIndex = 2;
		this.m_radioButtonLogarithmic.TabStop = true;
		this.m_radioButtonLogarithmic.Text = "L&ogarithmic";
		this.m_radioButtonLogarithmic.UseVisualStyleBackColor = true;
		this.m_radioButtonLogarithmic.CheckedChanged += new System.EventHandler(this.m_radioButton_CheckedChanged);
		// 
		// m_radioButtonPower
		// 
		this.m_radioButtonPower.AutoSize = true;
		this.m_radioButtonPower.Location = new System.Drawing.Point(3, 72);
		this.m_radioButtonPower.Name = "radioButtonPower";
		this.m_radioButtonPower.Size = new System.Drawing.Size(55, 17);
		this.m_radioButtonPower.TabIndex = 3;
		this.m_radioButtonPower.TabStop = true;
		this.m_radioButtonPower.Text = "Po&wer";
		this.m_radioButtonPower.UseVisualStyleBackColor = true;
		this.m_radioButtonPower.CheckedChanged += new System.EventHandler(this.m_radioButton_CheckedChanged);
		// 
		// m_radioButtonPolynomial
		// 
		this.m_radioButtonPolynomial.AutoSize = true;
		this.m_radioButtonPolynomial.Location = new System.Drawing.Point(3, 95);
		this.m_radioButtonPolynomial.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
		this.m_radioButtonPolynomial.Name = "radioButtonPolynomial";
		this.m_radioButtonPolynomial.Size = new System.Drawing.Size(75, 17);
		this.m_radioButtonPolynomial.TabIndex = 4;
		this.m_radioButtonPolynomial.TabStop = true;
		this.m_radioButtonPolynomial.Text = "&Polynomial";
		this.m_radioButtonPolynomial.UseVisualStyleBackColor = true;
		this.m_radioButtonPolynomial.CheckedChanged += new System.EventHandler(this.m_radioButton_CheckedChanged);
		// 
		// _radioButtonMovingAverage
		// 
		this._radioButtonMovingAverage.AutoSize = true;
		this._radioButtonMovingAverage.Location = new System.Drawing.Point(3, 118);
		this._radioButtonMovingAverage.Name = "radioButtonMovingAverage";
		this._radioButtonMovingAverage.Size = new System.Drawing.Size(103, 17);
		this._radioButtonMovingAverage.TabIndex = 7;
		this._radioButtonMovingAverage.TabStop = true;
		this._radioButtonMovingAverage.Text = "&Moving Average";
		this._radioButtonMovingAverage.UseVisualStyleBackColor = true;
		this._radioButtonMovingAverage.CheckedChanged += new System.EventHandler(this.m_radioButton_CheckedChanged);
		// 
		// m_labelOrder
		// 
		this.m_labelOrder.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.m_labelOrder.AutoSize = true;
		this.m_labelOrder.Location = new System.Drawing.Point(122, 97);
		this.m_labelOrder.Name = "labelOrder";
		this.m_labelOrder.Size = new System.Drawing.Size(36, 13);
		this.m_labelOrder.TabIndex = 5;
		this.m_labelOrder.Text = "Or&der:";
		// 
		// m_labelPeriod
		// 
		this.m_labelPeriod.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.m_labelPeriod.AutoSize = true;
		this.m_labelPeriod.Location = new System.Drawing.Point(122, 121);
		this.m_labelPeriod.Name = "labelPeriod";
		this.m_labelPeriod.Size = new System.Drawing.Size(40, 13);
		this.m_labelPeriod.TabIndex = 8;
		this.m_labelPeriod.Text = "P&eriod:";
		// 
		// m_numericUpDownOrder
		// 
		this.m_numericUpDownOrder.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.m_numericUpDownOrder.Location = new System.Drawing.Point(168, 95);
		this.m_numericUpDownOrder.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
		this.m_numericUpDownOrder.Maximum = new decimal(new int[] {
        6,
        0,
        0,
        0});
		this.m_numericUpDownOrder.Minimum = new decimal(new int[] {
        2,
        0,
        0,
        0});
		this.m_numericUpDownOrder.Name = "numericUpDownOrder";
		this.m_numericUpDownOrder.Size = new System.Drawing.Size(60, 20);
		this.m_numericUpDownOrder.TabIndex = 6;
		this.m_numericUpDownOrder.Value = new decimal(new int[] {
        2,
        0,
        0,
        0});
		// 
		// m_numericUpDownPeriod
		// 
		this.m_numericUpDownPeriod.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.m_numericUpDownPeriod.Location = new System.Drawing.Point(168, 118);
		this.m_numericUpDownPeriod.Maximum = new decimal(new int[] {
        255,
        0,
        0,
        0});
		this.m_numericUpDownPeriod.Minimum = new decimal(new int[] {
        2,
        0,
        0,
        0});
		this.m_numericUpDownPeriod.Name = "numericUpDownPeriod";
		this.m_numericUpDownPeriod.Size = new System.Drawing.Size(60, 20);
		this.m_numericUpDownPeriod.TabIndex = 9;
		this.m_numericUpDownPeriod.Value = new decimal(new int[] {
        2,
        0,
        0,
        0});
		// 
		// m_lineLabelForecast
		// 
		this.m_lineLabelForecast.Dock = System.Windows.Forms.DockStyle.Top;
		this.m_lineLabelForecast.Location = new System.Drawing.Point(11, 181);
		this.m_lineLabelForecast.Name = "lineLabelForecast";
		this.m_lineLabelForecast.Size = new System.Drawing.Size(458, 15);
		this.m_lineLabelForecast.TabIndex = 2;
		this.m_lineLabelForecast.Text = "Forecast";
		// 
		// m_tableLayoutPanelForecast
		// 
		this.m_tableLayoutPanelForecast.AutoSize = true;
		this.m_tableLayoutPanelForecast.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.m_tableLayoutPanelForecast.ColumnCount = 6;
		this.m_tableLayoutPanelForecast.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.m_tableLayoutPanelForecast.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.m_tableLayoutPanelForecast.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
		this.m_tableLayoutPanelForecast.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.m_tableLayoutPanelForecast.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.m_tableLayoutPanelForecast.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.m_tableLayoutPanelForecast.Controls.Add(this.m_labelForward, 0, 0);
		this.m_tableLayoutPanelForecast.Controls.Add(this.m_textBoxForward, 1, 0);
		this.m_tableLayoutPanelForecast.Controls.Add(this.m_labelBackward, 3, 0);
		this.m_tableLayoutPanelForecast.Controls.Add(this.m_textBoxBackward, 4, 0);
		this.m_tableLayoutPanelForecast.Location = new System.Drawing.Point(11, 202);
		this.m_tableLayoutPanelForecast.Name = "tableLayoutPanelForecast";
		this.m_tableLayoutPanelForecast.RowCount = 1;
		this.m_tableLayoutPanelForecast.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.m_tableLayoutPanelForecast.Size = new System.Drawing.Size(282, 26);
		this.m_tableLayoutPanelForecast.TabIndex = 3;
		// 
		// m_labelForward
		// 
		this.m_labelForward.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.m_labelForward.AutoSize = true;
		this.m_labelForward.Location = new System.Drawing.Point(3, 6);
		this.m_labelForward.Name = "labelForward";
		this.m_labelForward.Size = new System.Drawing.Size(48, 13);
		this.m_labelForward.TabIndex = 0;
		this.m_labelForward.Text = "&Forward:";
		// 
		// m_textBoxForward
		// 
		this.m_textBoxForward.Location = new System.Drawing.Point(57, 3);
		this.m_textBoxForward.Name = "textBoxForward";
		this.m_textBoxForward.Size = new System.Drawing.Size(60, 20);
		this.m_textBoxForward.TabIndex = 1;
		// 
		// m_labelBackward
		// 
		this.m_labelBackward.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.m_labelBackward.AutoSize = true;
		this.m_labelBackward.Location = new System.Drawing.Point(138, 6);
		this.m_labelBackward.Name = "labelBackward";
		this.m_labelBackward.Size = new System.Drawing.Size(55, 13);
		this.m_labelBackward.TabIndex = 2;
		this.m_labelBackward.Text = "&Backward";
		// 
		// m_textBoxBackward
		// 
		this.m_textBoxBackward.Location = new System.Drawing.Point(199, 3);
		this.m_textBoxBackward.Name = "textBoxBackward";
		this.m_textBoxBackward.Size = new System.Drawing.Size(60, 20);
		this.m_textBoxBackward.TabIndex = 3;
		// 
		// _lineLabelOptions
		// 
		this._lineLabelOptions.Dock = System.Windows.Forms.DockStyle.Top;
		this._lineLabelOptions.Location = new System.Drawing.Point(11, 239);
		this._lineLabelOptions.Name = "lineLabelOptions";
		this._lineLabelOptions.Size = new System.Drawing.Size(458, 15);
		this._lineLabelOptions.TabIndex = 4;
		this._lineLabelOptions.Text = "Options";
		// 
		// TrendlinePanel
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.m_tableLayoutPanelMain);
		this.Name = "PanelChartTrendline";
		this.Size = new System.Drawing.Size(480, 480);
		this.m_tableLayoutPanelMain.ResumeLayout(false);
		this.m_tableLayoutPanelMain.PerformLayout();
		this.m_tableLayoutPanelOptions.ResumeLayout(false);
		this.m_tableLayoutPanelOptions.PerformLayout();
		this.m_tableLayoutPanelName.ResumeLayout(false);
		this.m_tableLayoutPanelName.PerformLayout();
		this.m_tableLayoutPanelIntercept.ResumeLayout(false);
		this.m_tableLayoutPanelIntercept.PerformLayout();
		this.m_tableLayoutPanelDisplay.ResumeLayout(false);
		this.m_tableLayoutPanelDisplay.PerformLayout();
		this.m_tableLayoutPanelTrendlineType.ResumeLayout(false);
		this.m_tableLayoutPanelTrendlineType.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownOrder)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownPeriod)).EndInit();
		this.m_tableLayoutPanelForecast.ResumeLayout(false);
		this.m_tableLayoutPanelForecast.PerformLayout();
		this.ResumeLayout(false);
	}

	#endregion
	#region Private - Instance Fields

	private System.ComponentModel.IContainer m_components;

	private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanelMain;
	private PnlLineLabel m_lineLabelTrendlineType;
	private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanelTrendlineType;
	private PnlRadioButton m_radioButtonExponential;
	private PnlRadioButton m_radioButtonLinear;
	private PnlRadioButton m_radioButtonLogarithmic;
	private PnlRadioButton m_radioButtonPower;
	private PnlRadioButton m_radioButtonPolynomial;
	private PnlRadioButton _radioButtonMovingAverage;
	private System.Windows.Forms.Label m_labelOrder;
	private System.Windows.Forms.Label m_labelPeriod;
	private System.Windows.Forms.NumericUpDown m_numericUpDownOrder;
	private System.Windows.Forms.NumericUpDown m_numericUpDownPeriod;
	private PnlLineLabel m_lineLabelForecast;
	private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanelForecast;
	private System.Windows.Forms.Label m_labelForward;
	private System.Windows.Forms.TextBox m_textBoxForward;
	private System.Windows.Forms.Label m_labelBackward;
	private System.Windows.Forms.TextBox m_textBoxBackward;
	private PnlLineLabel _lineLabelOptions;
	private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanelOptions;
	private System.Windows.Forms.Label m_labelIntercept;
	private System.Windows.Forms.Label m_labelName;
	private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanelName;
	private PnlRadioButton m_radioButtonNameAuto;
	private PnlRadioButton m_radioButtonNameManual;
	private System.Windows.Forms.TextBox m_textBoxName;
	private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanelIntercept;
	private PnlRadioButton m_radioButtonInterceptAuto;
	private PnlRadioButton m_radioButtonInterceptManual;
	private System.Windows.Forms.TextBox m_textBoxIntercept;
	private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanelDisplay;
	private PnlCheckBox m_checkBoxDisplayEquation;
	private PnlCheckBox m_checkBoxDisplayRSquared;
	#endregion
}
