/*
 * Edits the options of one chart value axis through the controls built in InitializeComponent.
 * BindAxis stores the axis and asks the base panel to refresh; _UpdateAxisInfo copies the axis
 * state into the controls, and _UpdateEnabledState shows or hides each group according to the
 * features the axis reports. Control events pass their sender to RefreshValue, and
 * _CommandWillBeExecuted matches a control by reference to build one of three chart commands from
 * the current control values. _EndEditControlValueChanged changes how the numeric boxes treat
 * negative values depending on whether the Logarithmic box is checked.
 */
using enumAllowNegativeValuesFlag = SpreadsheetGear.Windows.Forms.NumberType;
using AxisOptionCommand = SpreadsheetGear.Commands.Charts.SetChartCommand.AxisOptions2Command;
using AxisScaleCommand2 = SpreadsheetGear.Commands.Charts.SetChartCommand.AxisOptions3Command;
using AxisCrossesCommand = SpreadsheetGear.Commands.Charts.SetChartCommand.AxisCrossesCommand;
using ControlHelper = SpreadsheetGear.ControlHelper;
using SpreadsheetGear.Windows.Forms;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Commands;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

internal partial class ChartAxisValuePanel : PanelBase
{
  /// <summary>
  /// Set only by BindAxis; every getter below reads it, and _GetAxis2 casts it to IPrivateAxis.
  /// </summary>
  private IAxis _axis;
  /// <summary>
  /// One validator per numeric text box, created in the constructor and refilled by
  /// _UpdateAxisInfo.
  /// </summary>
  private NumericValidator _MinValue;
  private NumericValidator _MaxValue;
  private NumericValidator _MajorValue;
  private NumericValidator _MinorValue;
  private NumericValidator _LogBase;
  private NumericValidator _CrossesValue;

  #region Constructors and Destructor

  public ChartAxisValuePanel() : this(null)
  {
  }

  internal ChartAxisValuePanel(PanelChart panelChart) : base(panelChart)
  {
    // InitializeComponent must run first so the text boxes exist before the bindings below are
    // created from them.
    InitializeComponent();
    _InitializePanel();
    _MinValue = CreateRangeBinding(_textBoxMin, enumAllowNegativeValuesFlag.LeaveValuesAsIs, 0.0, 0.0);
    _MaxValue = CreateRangeBinding(_textBoxMax, enumAllowNegativeValuesFlag.LeaveValuesAsIs, 0.0, 0.0);
    _MajorValue = CreateRangeBinding(_textBoxMajor, enumAllowNegativeValuesFlag.SuppressNegatives, 0.0, 0.0);
    _MinorValue = CreateRangeBinding(_textBoxMinor, enumAllowNegativeValuesFlag.SuppressNegatives, 0.0, 0.0);
    // The log base box is the only binding given real bounds, 2 to 1000, together with
    // ClampToRange; the others pass 0 for both bounds.
    _LogBase = CreateRangeBinding(_textBoxLogBase, enumAllowNegativeValuesFlag.ClampToRange, 2.0, 1000.0);
    _CrossesValue = CreateRangeBinding(_textBoxCrosses, enumAllowNegativeValuesFlag.LeaveValuesAsIs, 0.0, 0.0);
  }

  #endregion

  #region Protected Methods
  /// <summary>
  /// Runs when a numeric box finishes editing and rewrites the event's negative-value rule and
  /// lower bound for the sending box. For a sender not listed below, the incoming values are
  /// written back unchanged. MaxValue always passes through untouched.
  /// </summary>
  internal override void _EndEditControlValueChanged(object sender, EditorEventArgs e)
  {
    enumAllowNegativeValuesFlag enumAllowNegativeValuesFlag = e.AllowNegativeValuesFlag;
    double minValue = e.MinValue;
    double maxValue = e.MaxValue;
    bool flag = _checkBoxLogarithmic.Checked;
    // On a log axis, minimum, maximum and crossing values lose the right to go negative; on a
    // linear axis any sign is kept.
    if (sender == _textBoxMin || sender == _textBoxMax || sender == _textBoxCrosses)
    {
      // These values can be negative, except on a log axis.
      if (flag)
        enumAllowNegativeValuesFlag = enumAllowNegativeValuesFlag.SuppressNegatives;
      else
        enumAllowNegativeValuesFlag = enumAllowNegativeValuesFlag.LeaveValuesAsIs;
    }

    else if (sender == _textBoxMajor || sender == _textBoxMinor)
    {
      // These values cannot be negative; on a log axis they are bounced to the log base.
      if (flag)
      {
        // For example, with Logarithmic checked and a base of 10, a major or minor unit box gets
        // BounceNegativesToValue with MinValue 10.
        enumAllowNegativeValuesFlag = enumAllowNegativeValuesFlag.BounceNegativesToValue;
        minValue = _LogBase.GetValue();
      }
      else
      {
        // On a linear axis the units fall back to SuppressNegatives with a lower bound of 0.
        enumAllowNegativeValuesFlag = enumAllowNegativeValuesFlag.SuppressNegatives;
        minValue = 0.0;
      }
    }

    e.AllowNegativeValuesFlag = enumAllowNegativeValuesFlag;
    e.MinValue = minValue;
    e.MaxValue = maxValue;
  }

  internal override void _UpdateEnabled()
  {
    // The whole panel is enabled from the active validator first; _UpdateEnabledState then works
    // on individual controls.
    Enabled = _GetAxisEnabled();
    _UpdateEnabledState();
  }

  internal override string _GetDescription()
  {
    return "Select or enter value axis options";
  }

  #endregion

  #region Internal Methods
  internal void BindAxis(IAxis axis)
  {
    this._axis = axis;
    // _RefreshPanel is called after the field is set so that the refresh sees the new axis.
    base._RefreshPanel();
  }

  internal override void _UpdateAxisInfo()
  {
    // Reload all local UI values from the current axis.
    AxisFeature axisFeatures = ControlHelper.GetAxisFeatures(_GetAxis());
    // Setting Checked or SelectedIndex here raises the CheckedChanged and SelectedIndexChanged
    // handlers wired in InitializeComponent.
    _checkBoxHasAxis.Checked = _GetAxis2()._GetHasAxis();
    _checkBoxHasMajorGridlines.Checked = _GetAxis().HasMajorGridlines;
    _checkBoxHasMinorGridlines.Checked = _GetAxis().HasMinorGridlines;
    // The enum value is used as the item index, so the combo items (None, Inside, Outside, Cross)
    // must stay in the same order as the enum's integer values.
    _comboBoxMajorTickMark.SelectedIndex = (int)_GetAxis().MajorTickMark;
    _comboBoxMinorTickMark.SelectedIndex = (int)_GetAxis().MinorTickMark;
    // Optional parts are loaded only when the axis reports the feature; otherwise the control
    // keeps its previous state.
    if ((axisFeatures & AxisFeature.ReversePlotOrder) != 0)
      _checkBoxReversed.Checked = _GetAxis().ReversePlotOrder;

    if ((axisFeatures & AxisFeature.TickLabelPosition) != 0)
      _comboBoxTickLabelPosition.SelectedIndex = (int)_GetAxis().TickLabelPosition;

    if ((axisFeatures & AxisFeature.MinimumMaximumScale) != 0)
    {
      _UpdateTextBoxAndSelection(
          _MinValue,
          _radioButtonMinAuto,
          _radioButtonMinManual,
          _GetAxis().MinimumScale,
          _GetAxis().MinimumScaleIsAuto);

      _UpdateTextBoxAndSelection(
          _MaxValue,
          _radioButtonMaxAuto,
          _radioButtonMaxManual,
          _GetAxis().MaximumScale,
          _GetAxis().MaximumScaleIsAuto);
    }

    if ((axisFeatures & AxisFeature.MajorMinorUnit) != 0)
    {
      _UpdateTextBoxAndSelection(
          _MajorValue,
          _radioButtonMajorAuto,
          _radioButtonMajorManual,
          _GetAxis().MajorUnit,
          _GetAxis().MajorUnitIsAuto);

      _UpdateTextBoxAndSelection(
          _MinorValue,
          _radioButtonMinorAuto,
          _radioButtonMinorManual,
          _GetAxis().MinorUnit,
          _GetAxis().MinorUnitIsAuto);
    }

    if ((axisFeatures & AxisFeature.LogScale) != 0)
    {
      bool logarithmic = _GetAxis().ScaleType == ScaleType.Logarithmic;
      // A linear axis shows 10 in the base box, so turning Logarithmic on starts from base 10.
      double logBase = logarithmic ? _GetAxis().LogBase : 10.0;
      // The base is set before the checkbox, whose CheckedChanged may read the box.
      _LogBase.SetValue(logBase.ToString());
      _checkBoxLogarithmic.Checked = logarithmic;
    }

    if (_GetAxisCrossesIsSupported())
    {
      // CrossesAt is loaded even when a non-custom mode is chosen, so the box already holds a
      // value if Custom is selected later.
      _CrossesValue.SetValue(_GetAxis().CrossesAt.ToString());
      // The switch has no default, so a Crosses value outside these four leaves the radio buttons
      // as they were.
      switch (_GetAxis().Crosses)
      {
        case AxisCrosses.Automatic: _radioButtonCrossesAuto.Checked = true; break;
        case AxisCrosses.Maximum: _radioButtonCrossesMax.Checked = true; break;
        case AxisCrosses.Minimum: _radioButtonCrossesMin.Checked = true; break;
        case AxisCrosses.Custom: _radioButtonCrossesCustom.Checked = true; break;
      }
    }

    // Be sure to clear IsModified...
    _MinValue.ClearIsModified();
    // SetValue ran on every validator above, so each modified flag is reset after the load.
    _MaxValue.ClearIsModified();
    _MajorValue.ClearIsModified();
    _MinorValue.ClearIsModified();
    _LogBase.ClearIsModified();
    _CrossesValue.ClearIsModified();
  }

  /// <summary>
  /// cmd is compared by reference with each control, so at most one of these flags is true; if none
  /// matches, the method returns without executing anything.
  /// </summary>
  internal override void _CommandWillBeExecuted(object cmd)
  {
    bool 
      smallChange = (cmd == _checkBoxHasAxis),
      largeChange = (cmd == _checkBoxHasMajorGridlines),
      minorSmallChange = (cmd == _checkBoxHasMinorGridlines),
      reversedOrder = (cmd == _checkBoxReversed),
      majorTickMark = (cmd == _comboBoxMajorTickMark),
      minorTickMark = (cmd == _comboBoxMinorTickMark),
      tickLabelPosition = (cmd == _comboBoxTickLabelPosition),

      setMin = (cmd == _radioButtonMinAuto || cmd == _radioButtonMinManual || cmd == _textBoxMin),
      setMax = (cmd == _radioButtonMaxAuto || cmd == _radioButtonMaxManual || cmd == _textBoxMax),
      setMajor = (cmd == _radioButtonMajorAuto || cmd == _radioButtonMajorManual || cmd == _textBoxMajor),
      setMinor = (cmd == _radioButtonMinorAuto || cmd == _radioButtonMinorManual || cmd == _textBoxMinor),
      setLogarithmic = (cmd == _checkBoxLogarithmic || cmd == _textBoxLogBase),
      setCrosses = (cmd == _radioButtonCrossesAuto || cmd == _radioButtonCrossesMin ||
                    cmd == _radioButtonCrossesMax || cmd == _radioButtonCrossesCustom || cmd == _textBoxCrosses);

    // The display options share one command type, and the else-if chain applies only the single
    // setting that belongs to the sending control.
    if (smallChange | largeChange | minorSmallChange | reversedOrder | majorTickMark | minorTickMark | tickLabelPosition)
    {
      AxisOptionCommand dlg = new AxisOptionCommand(_GetChart(), _GetAxis());
      if (smallChange)
        dlg.SetHasAxis(_checkBoxHasAxis.Checked);
      
      else if (largeChange)
        dlg.SetHasMajorGridlines(_checkBoxHasMajorGridlines.Checked);
      
      else if (minorSmallChange)
        dlg.SetHasMinorGridlines(_checkBoxHasMinorGridlines.Checked);
      
      else if (reversedOrder)
        dlg.SetReversePlotOrder(_checkBoxReversed.Checked);
      
      else if (majorTickMark)
        dlg.SetMajorTickMark((TickMark)_comboBoxMajorTickMark.SelectedIndex);
      
      else if (minorTickMark)
        dlg.SetMinorTickMark((TickMark)_comboBoxMinorTickMark.SelectedIndex);
      
      else if (tickLabelPosition)
        dlg.SetTickLabelPosition((TickLabelPosition)_comboBoxTickLabelPosition.SelectedIndex);

      // This branch returns without calling _UpdateEnabledState, because none of these controls
      // changes which text boxes are enabled.
      ExecuteCommand(dlg);
      return;
    }

    // The scale settings share a second command type; the Auto radio's state is passed with each
    // value, so choosing Auto still sends whatever number the box holds.
    if (setMin | setMax | setMajor | setMinor | setLogarithmic)
    {
      AxisScaleCommand2 dlg = new AxisScaleCommand2(_GetChart(), _GetAxis());
      if (setMin)
      {
        // ParseText is called before GetValue so that the command gets the text as currently typed
        // rather than the last parsed value.
        _MinValue.ParseText();
        dlg.SetMinimumScale(_MinValue.GetValue(), _radioButtonMinAuto.Checked);
      }

      if (setMax)
      {
        _MaxValue.ParseText();
        dlg.SetMaximumScale(_MaxValue.GetValue(), _radioButtonMaxAuto.Checked);
      }

      if (setMajor)
      {
        _MajorValue.ParseText();
        dlg.SetMajorUnit(_MajorValue.GetValue(), _radioButtonMajorAuto.Checked);
      }

      if (setMinor)
      {
        _MinorValue.ParseText();
        dlg.SetMinorUnit(_MinorValue.GetValue(), _radioButtonMinorAuto.Checked);
      }

      if (setLogarithmic)
      {
        _LogBase.ParseText();
        // The base is sent even when Linear is chosen, together with the scale type.
        dlg.SetScaleType(_checkBoxLogarithmic.Checked ? ScaleType.Logarithmic : ScaleType.Linear,
                         _LogBase.GetValue());
      }

      ExecuteCommand(dlg);
      // A new Auto/Manual or Logarithmic state changes which text boxes are enabled, so the states
      // are recomputed after the command runs.
      _UpdateEnabledState();
      return;
    }

    if (setCrosses)
    {
      _CrossesValue.ParseText();
      AxisCrosses crosses;
      // Custom is the fallback when none of the first three radio buttons is checked.
      if (_radioButtonCrossesAuto.Checked)
        crosses = AxisCrosses.Automatic;
      else if (_radioButtonCrossesMin.Checked)
        crosses = AxisCrosses.Minimum;
      else if (_radioButtonCrossesMax.Checked)
        crosses = AxisCrosses.Maximum;
      else
        crosses = AxisCrosses.Custom;
      double crossesValue = _CrossesValue.GetValue();
      AxisCrossesCommand dlg = new AxisCrossesCommand(_GetChart(), _GetAxis(), crosses, crossesValue);
      ExecuteCommand(dlg);
      _UpdateEnabledState();
    }
  }
  #endregion

  #region Private Properties

  private IAxis _GetAxis()
  {
    return _axis;
  }

  private IPrivateAxis _GetAxis2()
  {
    // This cast throws if the bound axis does not implement IPrivateAxis, and it returns null when
    // no axis is bound.
    return (IPrivateAxis)_axis;
  }

  private IChart _GetChart()
  {
    return _GetChart2();
  }

  private PrivateChart _GetChart2()
  {
    // The chart is reached through the axis, so these getters need an axis to be bound.
    return _GetAxis2()._GetChart();
  }

  private bool _GetAxisEnabled()
  {
    return GetActiveValidator()._IsEnabled();
  }

  private bool _GetAxisCrossesIsSupported()
  {
    return _GetAxis2()._GetCrosses()._IsSupported();
  }

  #endregion

  #region Private Methods

  /// <summary>
  /// Each control is shown only when the axis reports the matching feature. Each text box is
  /// enabled only while its Manual or Custom radio button, or the Logarithmic box, is selected.
  /// </summary>
  private void _UpdateEnabledState()
  {
    bool enabled = _GetAxisEnabled();
    AxisFeature axisFeatures = ControlHelper.GetAxisFeatures(_GetAxis());
    bool reversedOrder = (axisFeatures & AxisFeature.ReversePlotOrder) != 0;
    bool tickLabelPosition = (axisFeatures & AxisFeature.TickLabelPosition) != 0;
    bool logarithmic = (axisFeatures & AxisFeature.LogScale) != 0;
    bool minimumMaximumScale = (axisFeatures & AxisFeature.MinimumMaximumScale) != 0;
    bool majorMinorUnit = (axisFeatures & AxisFeature.MajorMinorUnit) != 0;
    bool axisCrossesIsSupported = _GetAxisCrossesIsSupported();
    ControlHelper.SetVisibleEnabled(_checkBoxReversed, reversedOrder, enabled);
    ControlHelper.SetVisibleEnabled(_labelTickLabelPosition, tickLabelPosition, enabled);
    ControlHelper.SetVisibleEnabled(_comboBoxTickLabelPosition, tickLabelPosition, enabled);
    ControlHelper.SetVisibleEnabled(_tableLayoutPanelLogarithmic, logarithmic, enabled);
    // The base label and box stay visible when the axis supports a log scale but are greyed out
    // while Logarithmic is unchecked.
    ControlHelper.SetVisibleEnabled(_labelLogBase, logarithmic, enabled && _checkBoxLogarithmic.Checked);
    ControlHelper.SetVisibleEnabled(_textBoxLogBase, logarithmic, enabled && _checkBoxLogarithmic.Checked);
    ControlHelper.SetVisibleEnabled(_tableLayoutPanelMin, minimumMaximumScale, enabled);
    ControlHelper.SetVisibleEnabled(_labelMin, minimumMaximumScale, enabled);
    ControlHelper.SetVisibleEnabled(_textBoxMin, minimumMaximumScale, enabled && _radioButtonMinManual.Checked);
    ControlHelper.SetVisibleEnabled(_tableLayoutPanelMax, minimumMaximumScale, enabled);
    ControlHelper.SetVisibleEnabled(_labelMax, minimumMaximumScale, enabled);
    ControlHelper.SetVisibleEnabled(_textBoxMax, minimumMaximumScale, enabled && _radioButtonMaxManual.Checked);
    ControlHelper.SetVisibleEnabled(_tableLayoutPanelMajor, majorMinorUnit, enabled);
    ControlHelper.SetVisibleEnabled(_labelMajor, majorMinorUnit, enabled);
    ControlHelper.SetVisibleEnabled(_textBoxMajor, majorMinorUnit, enabled && _radioButtonMajorManual.Checked);
    ControlHelper.SetVisibleEnabled(_tableLayoutPanelMinor, majorMinorUnit, enabled);
    ControlHelper.SetVisibleEnabled(_labelMinor, majorMinorUnit, enabled);
    ControlHelper.SetVisibleEnabled(_textBoxMinor, majorMinorUnit, enabled && _radioButtonMinorManual.Checked);
    ControlHelper.SetVisibleEnabled(_tableLayoutPanelCrosses, axisCrossesIsSupported, enabled);
    ControlHelper.SetVisibleEnabled(_lineLabelCrosses, axisCrossesIsSupported, enabled);
    ControlHelper.SetVisibleEnabled(_textBoxCrosses, axisCrossesIsSupported, enabled && _radioButtonCrossesCustom.Checked);
  }

  private void _UpdateTextBoxAndSelection(
      NumericValidator textBoxCell,
      RadioButton radioButtonAuto,
      RadioButton radioButtonManual,
      double value,
      bool isAuto)
  {
    // The number is formatted with the current culture's ToString before the Auto or Manual radio
    // button is selected.
    textBoxCell.SetValue(value.ToString());
    if (isAuto)
      radioButtonAuto.Checked = true;
    else
      radioButtonManual.Checked = true;
  }

  private void _checkBox_CheckedChanged(object sender, EventArgs e)
  {
    RefreshValue(sender);
  }

  private void _radioButton_CheckedChanged(object sender, EventArgs e)
  {
    // Checking one radio button unchecks its partner, and both raise this event; only the button
    // that became checked is passed on, so each click yields one refresh.
    RadioButton radioButton = (RadioButton)sender;
    if (radioButton.Checked)
      RefreshValue(sender);
  }

  private void _comboBox_SelectedIndexChanged(object sender, EventArgs e)
  {
    RefreshValue(sender);
  }
  #endregion
}
